/*
 * Writes trace lines to one log file through a single static instance that Init creates. Until
 * Init runs, Trace and Flush do nothing. Before each line the file size is checked. Past 4 MB the
 * log is moved to a backup name in the same folder and a new empty log is started.
 */
using System;
using System.IO;

namespace SoftwarePatterns
{
	/// <summary>
	/// The simple debug System. It simply traces out to a log file
	/// </summary>
	public class DebugSystem
	{
		private static DebugSystem	s_Instance;
		StreamWriter					m_OutWriter;
		FileInfo						m_OutFile;
		/// <summary>
		/// The limit is 4 * 1024 * 1024 = 4,194,304 bytes. AppendText positions the stream at the
		/// end, so the writer's Position also counts bytes already in the file.
		/// </summary>
		int								m_MaxLength=1024*1024*4;

		private DebugSystem(string FileName)
		{
			m_OutFile = new FileInfo(FileName);
			
			// The ReadOnly bit is known to be set here, so XOR clears it and lets the file be
			// opened for writing.
			if (m_OutFile.Exists && ((m_OutFile.Attributes & FileAttributes.ReadOnly) != 0))
			{
				m_OutFile.Attributes = m_OutFile.Attributes ^ FileAttributes.ReadOnly;
			}

			if (m_OutFile.Exists)
				m_OutWriter = m_OutFile.AppendText();
			else
				m_OutWriter = m_OutFile.CreateText();
				
			m_OutWriter.AutoFlush = true;
			// Refresh updates the cached Exists value, so CheckSize also sees a file that
			// CreateText has just made.
			m_OutFile.Refresh();
			PrivateTrace("\r\n\r\n\r\n");
		}
		
		private void	CheckSize()
		{
			// Do size check once a time
			if (m_OutFile.Exists && m_OutWriter.BaseStream.Position > m_MaxLength)
			{
				m_OutWriter.Flush();
				m_OutWriter.Close();
				
				string	TheNewName = "";
				
				// Each of the ten backup names, NameOld.log and then NameOld1.log to NameOld9.log,
				// is deleted if it is present. TheNewName takes the first name that no longer
				// exists, which is normally NameOld.log. A later name is used only when deleting
				// an earlier one failed.
				for (int i=0;i<10;i++)
				{
					string	TheDir = m_OutFile.Directory.FullName;
					string	TheName = TheDir+"\\"+Path.GetFileNameWithoutExtension(m_OutFile.Name);
				
					if (i==0)
					{
						TheName += "Old.log";
					}
					else
					{
						TheName += "Old"+i.ToString()+".log";
					}
					
					if (File.Exists(TheName))
					{
						try
						{
							File.Delete(TheName);
						}
						catch 
						{
						}
					}

					if ((!File.Exists(TheName))&&(TheNewName.Length==0))
					{
						TheNewName = TheName;
					}
				}
				
				try
				{
					if (TheNewName.Length>0)
					{
						// If all ten deletions failed, or the move throws, the log stays where it
						// is. CreateText below then truncates it.
						File.Move(m_OutFile.FullName, TheNewName);
					}
				}
				catch
				{
				}
				
				m_OutWriter = m_OutFile.CreateText();				
				m_OutWriter.AutoFlush = true;
			}
		}
		
		private void	PrivateTrace(string Text)
		{
			lock(this)
			{
				// When Init has not succeeded there is no writer, so the text is dropped.
				if (m_OutWriter!=null)
				{
					CheckSize();
					
					try
					{
						m_OutWriter.WriteLine(Text);
					}
					catch(Exception ex)
					{
						// If writing the line throws, the exception text is written in its place.
						// A second failure is ignored.
						try
						{
							m_OutWriter.WriteLine(ex.ToString());
						}
						catch
						{
						}
					}
				}
			}
		}
		
		private void	PrivateFlush()
		{
			lock(this)
			{
				m_OutWriter.Flush();
			}
		}
		
		static public string	FileName
		{
			get
			{
				if (s_Instance == null)
					return "";
					
				return s_Instance.m_OutFile.FullName;
			}
		}
			
		static public void Init(string FileName)
		{
			s_Instance = new DebugSystem(FileName);
		}
		
		/// <summary>
		/// trace out if tracing was activated
		/// </summary>
		/// <param name="Text">the Text to trace out</param>
		static public void		Trace(string Text)
		{
			if (s_Instance != null)
				s_Instance.PrivateTrace(Text);
		}
		
		static public void		Trace(string format, params object[] args)
		{
			Trace(string.Format(format,args));
		}
		
		static public void Flush()
		{
			if (s_Instance!=null)
				s_Instance.PrivateFlush();
		
		}
	}
}
