namespace GUISubject.Interfaces
{
	/// <summary>
	/// Opens the properties of an image, for code that cannot reference the dialog.
	/// </summary>
	public interface IImagePropertiesOpener
	{
	}
}
