/*
 * Implements IDialogCreateUserOpener by showing a new CreateUserForm modally, owned by the main
 * frame, and returning once the user closes it.
 */
using System.Windows.Forms;
using GUISubject.Interfaces;

using SoftwarePatterns;
using VelmeTro.GUI;
using ResLibrary;

namespace LASAF.Common
{
	class FormDialogCreateUserOpener : IDialogCreateUserOpener
	{
		#region IDialogCreateUserOpener Members

		public void ShowDialog()
		{
            LASLife.Forms.CreateUserForm dlg = new LASLife.Forms.CreateUserForm();
			
			dlg.Owner = LASLife.MainFrame.Instance;
			dlg.ShowDialog();
			
		}

		#endregion
	}
}
