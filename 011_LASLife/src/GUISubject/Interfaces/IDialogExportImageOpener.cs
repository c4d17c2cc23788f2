namespace GUISubject.Interfaces
{
	/// <summary>
	/// Opens the image export dialogs, for code that cannot reference them.
	/// </summary>
	public interface IDialogExportImageOpener
	{
	}
}
