namespace VelmeTro.GUI
{
	/// <summary>
	/// Marks a cell control of a grid: grids hand their cells out under this type, and callers
	/// cast them to the grid's own cell class.
	/// </summary>
	public interface ILMSDataElement
	{
	}
}
