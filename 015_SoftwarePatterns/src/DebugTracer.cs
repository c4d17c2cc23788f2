/*
 * Builds one trace line in memory from Write and WriteLine calls and sends it to DebugSystem when
 * Trace is called. The line is prefixed with the date, the time, both or neither, as EShow
 * chooses. Trace then empties the buffer so the same tracer can build the next line.
 */
using System;

namespace SoftwarePatterns
{
	/// <summary>
	/// Collects a trace line and writes it to the debug system.
	/// </summary>
	public class DebugTracer
	{
		/// <summary>
		/// These values are bit flags. ShowDateAndTime is ShowDate | ShowTime, so both tests in
		/// Trace pass for it.
		/// </summary>
		public enum	EShow {ShowNone=0,ShowDate=1,ShowTime=2,ShowDateAndTime=3};
		
		public DebugTracer()
		{
			m_ShowOption = EShow.ShowDateAndTime;
		}
		
		public DebugTracer(EShow ShowOption)
		{
			m_ShowOption = ShowOption;
		}
		
		public void	Trace()
		{
			string	s = "";
			
			DateTime	Now = DateTime.Now;
			
			
			if ((m_ShowOption & EShow.ShowDate)!=0)
			{
				// Fields are not zero-padded, so month 3 prints as 3 and minute 7 prints as 7.
				s = s + Now.Year.ToString()+"/";
				s = s + Now.Month.ToString()+"/";
				s = s + Now.Day.ToString()+" ";
			}
			
			if ((m_ShowOption & EShow.ShowTime)!=0)
			{
				s = s + Now.Hour.ToString()+":";
				s = s + Now.Minute.ToString()+":";
				s = s + Now.Second.ToString()+" ";
			}
						
			s = s + m_TraceString;
			DebugSystem.Trace(s);
			
			m_TraceString = "";
		}
		
		public void	Write(string String)
		{
			m_TraceString += String;
		}
		
		public void	Write(string format,params object[] args)
		{
			Write(string.Format(format,args));
		}
		
		/// <summary>
		/// For name b and bytes {1,2} this appends "byte[] b = {1,2};" plus a line break. An empty
		/// buffer gives "byte[] b = {};".
		/// </summary>
		public void WriteAsArray(string ArrayName,byte[] Buffer)
		{
			Write("byte[] "+ArrayName+" = {");
			for(int i=0;i<Buffer.Length;i++)
			{
				Write(Buffer[i].ToString());
				if (i<Buffer.Length-1)
				{
					Write(",");
				}
			}
			WriteLine("};");
		}
		
		public void WriteLine(string String)
		{
			// Adds CRLF inside the buffer. DebugSystem adds its own line break, so a buffer that
			// ends with WriteLine leaves an empty line in the log.
			m_TraceString = m_TraceString+String+"\r\n";
		}
		
		public void WriteLine(string format,params object[] args)
		{
			WriteLine(string.Format(format,args));
		}
		
		public void	Write(Exception Ex)
		{
			m_TraceString += Ex.ToString();
		}
		
		public string	CurrentString
		{
			get { return m_TraceString;}
		}
		
		private EShow		m_ShowOption;
		private	string		m_TraceString="";
	}
}
