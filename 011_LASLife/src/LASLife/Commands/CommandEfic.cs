/*
 * Opens the EFIC wizard form as a modal dialog when the command runs, then disposes the form and
 * reports success.
 */
using System;
using SoftwarePatterns;

namespace GUISubject.Commands
{
	/// <summary>
	/// Command that shows the EFIC wizard.
	/// </summary>
	public class CommandEfic : SoftwarePatterns.Command
	{
		public CommandEfic()
		{
		}

		protected override bool DoCommand()
		{
			try
			{
				LASLife.EFICWizard.EFICWizardForm dlg = new LASLife.EFICWizard.EFICWizardForm( );
				dlg.ShowDialog();
				// A form shown with ShowDialog is not disposed when it closes, so it is released
				// here.
				dlg.Dispose();
			}
			catch( System.Exception ex )
			{
				throw( ex );
			}
			return true;
		}
	}
}
