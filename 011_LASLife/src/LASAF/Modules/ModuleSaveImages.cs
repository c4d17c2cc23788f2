/*
 * Shows the image I/O thread's progress and operation queue in a dialog, and closes the dialog
 * once the operation ends. The constructor registers an observer on three I/O thread subject
 * nodes, hooks OnUpdateObserver, then fills the UI from the current values. Each update redraws
 * only the entries the observer reports as changed.
 */
using System;
using System.Windows.Forms;

using VelmeTro.GUI;

using VelmeTro.GUI;


namespace LASAF.Modules
{
	public class ModuleSaveImages : ModuleSaveImagesDesigner
	{
		private SoftwarePatterns.IObserver Observer;

		public ModuleSaveImages()
			: base()
		{
			// The observer lives as long as the form and is released in Dispose.
			Observer = SoftwarePatterns.SubjectManager.CreateObserver("ModuleSaveImages");

			// Declaring interest in some events...
			Observer.Register(GUISubject.Commands.Command_ImageIO.IOThreadSubjectNode.CurrentProgress);
			Observer.Register(GUISubject.Commands.Command_ImageIO.IOThreadSubjectNode.OperationQue);
			Observer.Register(GUISubject.Commands.Command_ImageIO.IOThreadSubjectNode.IsOperationInProgress);

			// Defining event handler...
			Observer.UpdateEvent += new SoftwarePatterns.ObserverUpdateHandler(OnUpdateObserver);

			// Initializing UI...
			this.UpdateProgressState((int)(GUISubject.Commands.
				Command_ImageIO.IOThreadSubjectNode.CurrentProgress.Value * 100.0));

			// Filling the list here shows the queue before the first change is reported.
			this.BuildExperimentList(
				GUISubject.Commands.Command_ImageIO.IOThreadSubjectNode.OperationQue.Value);
		}

		/// <summary>
		/// Occurs when an observed value has been updated by a scheduled event
		/// </summary>
		private void OnUpdateObserver(object sender, EventArgs e)
		{ 
			if(Observer.HasEntryChanged(GUISubject.Commands.
				Command_ImageIO.IOThreadSubjectNode.CurrentProgress))
			{
				// Progress is a fraction scaled to percent, and the cast truncates, so 0.427
				// becomes 42.
				UpdateProgressState((int)(GUISubject.Commands.
					Command_ImageIO.IOThreadSubjectNode.CurrentProgress.Value * 100.0));
			}
			if(Observer.HasEntryChanged(GUISubject.Commands.
				Command_ImageIO.IOThreadSubjectNode.OperationQue))
			{
				BuildExperimentList(
					GUISubject.Commands.Command_ImageIO.IOThreadSubjectNode.OperationQue.Value);
			}

			// Force dialog closing when the operation has finished
			if(Observer.HasEntryChanged(GUISubject.Commands.
				Command_ImageIO.IOThreadSubjectNode.IsOperationInProgress))
			{
				// Only a change to false closes the dialog; a change to true leaves it open.
				if (!GUISubject.Commands.Command_ImageIO.IOThreadSubjectNode.IsOperationInProgress.Value)
				{
					this.Close();
				}
			}
		}

    protected override void Dispose( bool disposing )
    {
      if( disposing && (Observer != null) ) {
        Observer.Dispose();
      }

      base.Dispose( disposing );
    }

	}
}
