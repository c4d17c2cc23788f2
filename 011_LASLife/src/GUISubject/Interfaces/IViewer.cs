namespace GUISubject.Interfaces
{
	/// <summary>
	/// A viewer of images, for code that cannot reference the viewer classes.
	/// </summary>
	public interface IViewer
	{
	}
}
