namespace GUISubject.Interfaces
{
	/// <summary>
	/// The matrix screener's settings, for code that cannot reference the matrix screener.
	/// </summary>
	public interface IMatrixScreener
	{
	}
}
