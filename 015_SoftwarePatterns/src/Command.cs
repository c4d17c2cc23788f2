/*
 * Runs commands with tracing around them. Do numbers each run from a shared static counter, traces
 * the command's info, calls the overridable DoCommand and traces whether it succeeded. PostDo
 * instead hands the command to CommandHandler, which wraps it in a posted message and calls Do
 * when that message's event is raised. CommandSequence runs its children in order, skips those
 * that say they are not needed, and stops at the first failure.
 */
using System.Collections;
using System.Windows.Forms;

namespace SoftwarePatterns
{
	/// <summary>
	/// Base class of a logged command.
	/// </summary>
	public class Command
	{
		public Command()
		{}

		public		bool	Do()
		{
			// The counter is static, so numbering is shared by all commands. A sequence with two
			// needed children logs 1 for itself, then 2 and 3 for the children, all inside its own
			// start and end lines.
			int		TheCount = ++m_DoCounter;
			
			DebugTracer	MyTrace = new DebugTracer();
			
			MyTrace.Write(TheCount.ToString()+". Do Command:");
			
			MyTrace.Write( GetLogFileTraceInfo());
			
			MyTrace.Trace();
			
			bool	bRet = DoCommand();
			
			MyTrace.Write(TheCount.ToString()+". Do Command - ");
			if (bRet)
				MyTrace.Write("ok");
			else
				MyTrace.Write("faild");
				
			MyTrace.Trace();
			
			return bRet;
		}
		
		public void	 PostDo()
		{
			DebugTracer	MyTrace = new DebugTracer();
			
			MyTrace.Write("Process Post Command...");
			MyTrace.Trace();

			CommandHandler.FirePostCommand(this);
		}

		/// <summary>
		/// The base version fails, so a Command that does not override this always reports failure.
		/// </summary>
		protected virtual bool	DoCommand()
		{
			return false;
		}
		
		static private int		m_DoCounter=0;
		
		public virtual	bool	IsCommandNeeded()
		{
			return true;
		}
		
		/// <summary>
		/// By default the trace shows the full name of the runtime type, for example
		/// SoftwarePatterns.CommandSequence.
		/// </summary>
		protected virtual string	GetLogFileTraceInfo()
		{
			return this.GetType().ToString();
		}
	}
	
	/// <summary>
	/// A Command sequene is a list of parameter safe commandlets
	/// </summary>
	public class	CommandSequence:Command
	{
		private	ArrayList		m_Sequence = new ArrayList();
		
		public CommandSequence():base()
		{
		}
		
		public void AddCommand(Command Com)
		{
			m_Sequence.Add(Com);
		}

		protected override bool	DoCommand()
		{
			// The first child that fails ends the loop, and later children are not run. An empty
			// sequence returns true.
			foreach(Command Com in m_Sequence)
			{
				if (Com.IsCommandNeeded())
					if (Com.Do()==false)
						return false;
			}
			
			return true;
		}
		
		public override bool	IsCommandNeeded()
		{
			// The sequence is needed if at least one child is needed, so an empty sequence reports
			// false.
			foreach(Command Com in m_Sequence)
			{
				if (Com.IsCommandNeeded())
					return true;
			}
			
			return false;
		}
		
		
	}
}
