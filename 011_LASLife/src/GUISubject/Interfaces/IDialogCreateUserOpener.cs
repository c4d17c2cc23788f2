namespace GUISubject.Interfaces
{
	/// <summary>
	/// Opens the dialog that creates a user, for code that cannot reference the dialog.
	/// </summary>
	public interface IDialogCreateUserOpener
	{
		/// <summary> Shows the dialog modally. </summary>
		void ShowDialog();
	}
}
