namespace GUISubject.Interfaces
{
	/// <summary>
	/// Opens the QuickTime export dialog, for code that cannot reference it.
	/// </summary>
	public interface IDialogExportQuickTimeOpener
	{
	}
}
