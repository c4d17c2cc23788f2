using System;
using System.Collections;
using SoftwarePatterns;

namespace GUISubject.Commands
{
	/// <summary>
	/// One load or save operation of an experiment in the queue of the image I/O thread.
	/// </summary>
	public class IOInfo
	{
		public string ExperimentName;
		/// <summary> "Load" or "Save". </summary>
		public string Type;

		public IOInfo(string ExperimentName, string Type)
		{
			this.ExperimentName = ExperimentName;
			this.Type = Type;
		}
	}

	/// <summary>
	/// The image I/O thread, which loads and saves experiments in the background, as the
	/// application sees it: its state and whether an operation failed.
	/// </summary>
	public abstract class Command_ImageIO : Command
	{
		#region Nested Types

		/// <summary>
		/// State of the image I/O thread.
		/// </summary>
		public sealed class IOThreadNode : SubjectNode
		{
			/// <summary> Progress of the running operation, 0 to 1. </summary>
			public ITSubjectEntry<double> CurrentProgress;
			/// <summary> The IOInfo of the running and the waiting operations. </summary>
			public ITSubjectEntry<ArrayList> OperationQue;
			public ITSubjectEntry<bool> IsOperationInProgress;

			public IOThreadNode() : base("ImageIOThread")
			{
				// No operation is queued at start.
				CurrentProgress = m_Subject.CreateEntry<double>("CurrentProgress", 0.0);
				OperationQue = m_Subject.CreateEntry<ArrayList>("OperationQue", new ArrayList());
				IsOperationInProgress = m_Subject.CreateEntry<bool>("IsOperationInProgress", false);
			}
		}

		#endregion Nested Types

		#region Fields

		private static readonly IOThreadNode m_IOThreadSubjectNode = new IOThreadNode();
		private static bool m_bIOThreadErrorOccured = false;

		#endregion Fields

		#region Properties

		public static IOThreadNode IOThreadSubjectNode
		{
			get { return m_IOThreadSubjectNode; }
		}

		/// <summary>
		/// True while an experiment is loaded or saved in the background.
		/// </summary>
		public static bool IsIOThreadInProgress
		{
			get { return m_IOThreadSubjectNode.IsOperationInProgress.Value; }
		}

		/// <summary>
		/// True when an operation failed since the last ResetIOThreadErrorInfo.
		/// </summary>
		public static bool HasIOThreadErrorOccured
		{
			get { return m_bIOThreadErrorOccured; }
		}

		#endregion Properties

		/// <summary>
		/// Forgets the errors of earlier operations.
		/// </summary>
		public static void ResetIOThreadErrorInfo()
		{
			m_bIOThreadErrorOccured = false;
		}
	}
}
