using System;

using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace VelmeTro.ApplicationWizard
{
	/// <summary>
	/// Summary description for StepPage.
	/// </summary>
	public class StepPage : BasePage
	{
		private System.ComponentModel.IContainer components=null;

		public StepPage()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				// components is only disposed on an explicit Dispose, not from a finalizer.
				if(components != null)
 				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// m_Title
			// 
			this.m_Title.Name = "m_Title";
			// 
			// m_Description
			// 
			this.m_Description.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_Description.Name = "m_Description";
			this.m_Description.Size = new System.Drawing.Size(800, 28);
			// 
			// m_overviewEntry
			// 
			this.m_overviewEntry.Name = "m_overviewEntry";
			// 
			// StepPage
			// 
			this.Name = "StepPage";
			this.ResumeLayout(false);
		}
		#endregion
	}

	/// <summary>
	/// CancelMessageArgs make it possible to fetch the StepIndex,FriendlyName
	/// and UniqueID for the current step and the step to move to.
	/// </summary>
	public class CancelStepChangeMessageArgs : System.ComponentModel.CancelEventArgs
	{
		/// <summary>
		/// The handler can set Cancel to stop the move from the current step to the next one.
		/// </summary>
		public int NextStepIndex;
		public object NextStepId;
		public string NextStepName;

		public int CurrentStepIndex;
		public object CurrentStepId;
		public string CurrentStepName;
	}

	/// <summary>
	/// StepChangeMessageArgs make it possible to fetch the StepIndex,
	/// FriendlyName and UniqueID for the step we now are on.
	/// </summary>
	public class StepChangeMessageArgs : System.EventArgs
	{
		/// <summary>
		/// ID is typed as object, so callers must cast it to the identifier type the wizard uses.
		/// </summary>
		public int		StepIndex;
		public object	ID;
		public string	StepName;
	}
}
