namespace GUISubject.Interfaces
{
	/// <summary>
	/// Opens the QuickTime export dialog, for code that cannot reference it.
	/// </summary>
	public interface IDialogExportQuickTimeOpener
	{
		System.Collections.ArrayList Annotations { get; }
		bool AnotationsAllowed { set; }
		bool ExportViews { get; }
		string ElementName { set; }
		string FileName { get; }
		double FrameRate { get; }
		bool HideOverlays { set; }
		bool UseCompression { get; }
		bool UseOverlays { get; }
		bool UseStoredAnnotations { get; }
		bool ViewsAvailable { set; }

		/// <summary>
		/// Shows the dialog; true when it is closed with OK.
		/// </summary>
		bool ShowDialog();
	}
}
