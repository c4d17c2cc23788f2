namespace LASAF.GISTWizard
{
	/// <summary>
	/// The master controller of the scan buttons while the GIST wizard is open
	/// (ApplicationLogic.ScanButtonLogic holds it). The wizard's buttons (Live and the special
	/// buttons Scan Image, Scan ROI, Pump, Acquire) are the nodes of
	/// GUISubject.SubjectNodes.CurrentScanButtonsSubjectNode, which run the GIST blocks.
	/// </summary>
	public class GISTScanButtonMasterControler
	{
	}
}
