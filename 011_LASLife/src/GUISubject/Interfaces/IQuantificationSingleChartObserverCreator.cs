namespace GUISubject.Interfaces
{
	/// <summary>
	/// Creates a quantification chart, for code that cannot reference the chart classes.
	/// </summary>
	public interface IQuantificationSingleChartObserverCreator
	{
	}
}
