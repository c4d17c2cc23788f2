namespace GUISubject.Interfaces
{
	/// <summary>
	/// The position of a viewer in the dimensions of its image.
	/// </summary>
	public interface IDimensionFrameIndex
	{
	}
}
