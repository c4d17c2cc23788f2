namespace VelmeTro.BaseControls
{
	using System.Windows.Forms;

	/// <summary>
	/// Summary description for PopupCancelEventArgs.
	/// </summary>
	public delegate void PopupCancelEventHandler(object sender, PopupCancelEventArgs e);

	/// <summary>
	/// Summary description for PopupClosedEventArgs.
	/// </summary>
	public delegate void PopupClosedEventHandler(object sender, PopupClosedEventArgs e);
}
