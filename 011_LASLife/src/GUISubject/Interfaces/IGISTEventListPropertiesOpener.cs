namespace GUISubject.Interfaces
{
	/// <summary>
	/// Opens the properties of a GIST event list, for code that cannot reference the dialog.
	/// </summary>
	public interface IGISTEventListPropertiesOpener
	{
	}
}
