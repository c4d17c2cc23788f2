/*
 * Panel that does all of its own painting with double buffering, set once in the constructor.
 */
using System.Windows.Forms;

namespace Quantification.GraphicsObjects
{
	[System.ComponentModel.ToolboxItem(false)]
	public class MyClientPanel : Panel
	{
		public MyClientPanel()
		{
			this.SetStyle(ControlStyles.UserPaint
			 | ControlStyles.AllPaintingInWmPaint
			 | ControlStyles.DoubleBuffer, true);
		}
	}
}
