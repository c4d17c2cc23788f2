namespace GUISubject.Interfaces
{
	/// <summary>
	/// Opens the AVI export dialog, for code that cannot reference it.
	/// </summary>
	public interface IDialogExportAviOpener
	{
	}
}
