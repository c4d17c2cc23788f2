/*
 * Wraps a modal color picker as a component. ShowDialog creates a SelectColorForm, seeds it with
 * the stored color and shows it. The picked color is kept only when the form returns OK, so Cancel
 * leaves Color unchanged.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using VelmeTro.SubControls;
using VelmeTro.Delegates;

namespace VelmeTro.GUI
{
	/// <summary>
	/// Summary description for RALVONOColorDialog.
    /// </summary>
    [ToolboxItem(true)]
    [ToolboxBitmap(typeof(RALVONOColorDialog), "RALVONOColorDialog.bmp")]
	public class RALVONOColorDialog : Component
	{
		#region members
		private Color				m_Color;
		#endregion
		
		#region constructor / destructor
		public RALVONOColorDialog()
		{
			// Black is the starting color when Color is not set before the first ShowDialog.
			this.m_Color		= Color.Black;
        }
		#endregion

		#region public methods
		public DialogResult ShowDialog()
		{
			return ShowDialog(LMSHelp.GetHelpPath());
		}

		public DialogResult ShowDialog(string sHelpURL)
		{
			SelectColorForm colorDlg = new SelectColorForm(sHelpURL);
			
			colorDlg.Color		= this.m_Color;
			
			DialogResult res	= colorDlg.ShowDialog();

			if(res==DialogResult.OK)
				this.m_Color	= colorDlg.Color;

			// The form is created on each call and disposed here after it closes, whatever result
			// it returned.
			colorDlg.Dispose();
			return res;
		}
		#endregion

		#region properties
		public Color Color
		{
			get {return this.m_Color;}
			set {this.m_Color = value;}
		}
		#endregion
	}
}
