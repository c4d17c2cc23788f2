#region Namespaces
using System.Windows.Forms;
using Microsoft.Win32;

using LASLife.EFICWizard;
using GUISubject.Interfaces;
#endregion Namespaces



namespace LASAF.Common
{
	/// <summary>
	/// Opens the EFIC wizard as a modal dialog.
	/// </summary>
	internal class FormDialogEFICWizardOpener : IDialogEFICWizardOpener
    {
		public void  ShowDialog()
		{
		  EFICWizardForm wiz = new EFICWizardForm();
		  // Blocks until the wizard closes.
		  wiz.ShowDialog();
		  // Frees the form's handles, which a modal dialog does not free on close.
		  wiz.Dispose();
		}
    }
}
