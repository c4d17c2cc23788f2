/*
 * Form base that sets a gray-white background and builds an LMSColor from the form's enabled state
 * when it is constructed.
 */
namespace VelmeTro.BaseControls
{
	using System.Windows.Forms;
	using System.ComponentModel;

	/// <summary>
	/// Summary description for BaseForm.
	/// </summary>
	[ToolboxItem(false)]
	public class BaseForm : Form
	{
		private VelmeTro.General.LMSColor ralvonoColor;

		public BaseForm()
		{
			this.BackColor = General.LMSColor.GrayWhite;
			ralvonoColor = new General.LMSColor(this.Enabled);
		}
	}
}
