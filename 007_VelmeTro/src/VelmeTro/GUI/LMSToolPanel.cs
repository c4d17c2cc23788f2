using System.ComponentModel;
using System.Windows.Forms;

namespace VelmeTro.GUI
{
	/// <summary>
	/// The panel at the side of the main window that holds the tool pages (acquisition, process,
	/// configuration, ...); the window shows one page in it at a time.
	/// </summary>
	[ToolboxItem(true)]
	public class LMSToolPanel : RALVONOPanel
	{
	}

	/// <summary>
	/// A panel that hosts the tab control of a work area and its pages.
	/// </summary>
	[ToolboxItem(true)]
	public class LMSTabPanel : RALVONOPanel
	{
	}
}
