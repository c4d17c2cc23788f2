/*
 * Draws an 11×11 outline marker near the right edge of a label, either a rectangle or a circle,
 * chosen by the Shape string. The marker is redrawn right after each paint message the base label
 * handles, and again whenever Shape is assigned.
 */
using System.Windows.Forms;
using System.Drawing;
using VelmeTro.GUI;

namespace LASAF.Forms
{
	/// <summary>
	/// Label that draws a small shape marker at its right edge.
	/// </summary>
	public class RALVONOShapedTextBox : VelmeTro.GUI.LMSLabel
	{
		#region "properties"
		
		/// <summary>
		/// Only "RECT" and "CIRC" produce a marker; the empty default or any other value draws
		/// nothing.
		/// </summary>
		private string m_sShape="";

		public string Shape
		{
			set
			{
				m_sShape=value;
				MyPaintMethod();
			}
			get
			{
				return m_sShape;
			}
		}

		#endregion


		#region "private"
		private const int WM_PAINT = 0x000F;
		Pen myPen = new Pen(Color.Black,1);
		#endregion

		#region "overridden methids"

		protected override void WndProc (ref Message m)
		{
		
			// The base handling paints the label first, so the marker drawn afterwards ends up on
			// top and is not painted over.
			base.WndProc (ref m);
			switch (m.Msg)
			{
				case WM_PAINT:
					MyPaintMethod();
					break;
				default:
					break;
			}

		}

		#endregion

		private void MyPaintMethod()
		{
			Graphics gr=null;
			gr = this.CreateGraphics();
			if (gr!=null)
			{
				switch(m_sShape)
				{
					case "RECT":
						// The box sits 16 px in from the right edge and 3 px from the top; on a
						// label 100 px wide it spans x 84 to 95 and y 3 to 14.
						gr.DrawRectangle(myPen,this.Size.Width-16,3,11,11);
						break;
					case "CIRC":
						gr.DrawEllipse(myPen,this.Size.Width-16,3,11,11);
						break;
					default:
						break;
						
				}
				gr.Dispose();
			}

		}

		public RALVONOShapedTextBox()
		{
		}
	}
}
