namespace GUISubject.Interfaces
{
	/// <summary>
	/// All scan buttons of the application; the panels of the main window and of the wizards show
	/// the ones they need.
	/// </summary>
	public interface ICurrentScanButtonsSubjectNode
	{
		IScanButtonSubjectNode Live { get; }
		IScanButtonSubjectNode Capture { get; }
		IScanButtonSubjectNode SingleCapture { get; }
		IScanButtonSubjectNode StartSeries { get; }
		IScanButtonSubjectNode Pause { get; }
		IScanButtonSubjectNode Stop { get; }
		IScanButtonSubjectNode BestFocus { get; }
		IScanButtonSubjectNode Prepare { get; }
		IScanButtonSubjectNode Apply { get; }
		IScanButtonSubjectNode WizardSpecial1 { get; }
		IScanButtonSubjectNode WizardSpecial2 { get; }
		IScanButtonSubjectNode WizardSpecial3 { get; }
		IScanButtonSubjectNode WizardSpecial4 { get; }
		IScanPauseNode ScanPause { get; }
	}
}
