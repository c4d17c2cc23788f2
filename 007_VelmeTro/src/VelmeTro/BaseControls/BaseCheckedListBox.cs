/*
 * Paints a checked list box itself, one row at a time. OnDrawItem first raises
 * DrawCheckedListBoxItem, then calls DrawListBoxItem, which fills the row, draws lines along its
 * top and bottom edges, draws a check image on checked rows and then draws the item text. Row
 * colours depend on whether the row is selected and the control is enabled. The selection colour
 * setters repaint the control.
 */
namespace VelmeTro.BaseControls
{
	using System;
	using System.Windows.Forms;
	using System.Drawing;
	using System.ComponentModel;

	/// <summary>
	/// Summary description for BaseCheckedListBox.
	/// </summary>
	[ToolboxItem(false)]
	public class BaseCheckedListBox : CheckedListBox
	{
		private Color m_ColorSelection;
		private Color m_ColorTextSelection;
		/// <summary>
		/// Backs ItemHeight and starts at 18; OnDrawItem uses it as the height of every painted
		/// row.
		/// </summary>
		private	int m_ItemHeight;
		/// <summary>
		/// Raised before the control's own painting, so anything a handler draws in the row is then
		/// painted over by DrawListBoxItem.
		/// </summary>
		public event System.Windows.Forms.DrawItemEventHandler DrawCheckedListBoxItem;

		public BaseCheckedListBox()
		{
			this.ResizeRedraw = true;
			// Owner drawing sends every row through OnDrawItem; ResizeRedraw repaints the whole
			// control when its size changes.
			this.DrawMode = DrawMode.OwnerDrawVariable;

			this.BackColor = General.LMSColor.GrayWhite;
			this.ForeColor = General.LMSColor.Black;

			SelectionColor = General.LMSColor.CoralRed;
			SelectionTextColor = General.LMSColor.White;

			this.BorderStyle = BorderStyle.None;
			m_ItemHeight = 18;
		}

		protected override CreateParams CreateParams 
		{
			get 
			{
				// Clears both scroll-bar style bits before the window handle is created, so the
				// native list shows neither bar.
				CreateParams cp = base.CreateParams; 

				// Turn off WS_VSCROLL
				cp.Style &= ~0x200000; 
				// Turn off WS_HSCROLL
				cp.Style &= ~0x00100000; 

				return cp;
			}
		}

		public override int ItemHeight 
		{
			get 
			{
				return m_ItemHeight;
			}
			set 
			{
				m_ItemHeight = value;
			}
		}

		protected override void OnDrawItem(DrawItemEventArgs e) 
		{
			if (DrawCheckedListBoxItem != null)
			{
				DrawCheckedListBoxItem(this, e);
			}

			Graphics g			= e.Graphics;
			// Takes the height from ItemHeight rather than e.Bounds, so each row is painted
			// m_ItemHeight tall whatever height the event passes in.
			Rectangle r			= new Rectangle(e.Bounds.X, e.Bounds.Y, e.Bounds.Width, ItemHeight);;
			bool selected		= ((e.State & DrawItemState.Selected) > 0);
			// A row is drawn as selected only when Selected is set and ComboBoxEdit is not.
			bool editSelected	= ((e.State & DrawItemState.ComboBoxEdit) > 0);
			DrawListBoxItem(g, r, e.Index, selected, editSelected);
		}

		protected void DrawListBoxItem(Graphics g, Rectangle bounds, int Index, bool selected, bool editSel) 
		{
			VelmeTro.General.LMSColor colors = new VelmeTro.General.LMSColor(this.Enabled);

			// An index of -1 means there is no item to paint, so nothing is drawn.
			if (Index != -1) 
			{
				Image img				= General.ResourceObjects.Instance.GetBitmap("Check_Enabled");
				
				Color fColor			= this.ForeColor;
				Color imgUnCheck		= colors.GetAgateGray();

				if (selected && !editSel) 
				{
					fColor			= SelectionTextColor;
					imgUnCheck		= colors.GetCoralRed();
					img				= General.ResourceObjects.Instance.GetBitmap("Check_Over");

					g.FillRectangle(new SolidBrush(colors.GetCoralRed()), bounds);
					g.DrawLine(new Pen(colors.GetColor(General.LMSColor.RedBrown)), bounds.X, bounds.Top, bounds.Right, bounds.Top);
					g.DrawLine(new Pen(colors.GetColor(General.LMSColor.RedBrown)), bounds.X, bounds.Bottom, bounds.Right, bounds.Bottom);
				}
				else
				{
					g.FillRectangle(new SolidBrush(this.BackColor), bounds);
					Color penColor = colors.GetAgateGray();  

					g.DrawLine(new Pen(penColor), bounds.X, bounds.Top, bounds.Right, bounds.Top);
					g.DrawLine(new Pen(penColor), bounds.X, bounds.Bottom, bounds.Right, bounds.Bottom);
				}

				// Only checked rows get an image; unchecked rows show text alone.
				if (CheckedIndices.Contains(Index))
				{
					Rectangle checkRec = new Rectangle(bounds.X + 10, bounds.Top, 10, bounds.Height);
					// Centres the image vertically with integer division: for a row 18 high and an
					// image 12 high, Y moves down (18 - 12) / 2 = 3 pixels.
					checkRec.Y = checkRec.Y + (bounds.Height - img.Height) / 2;

					if (this.Enabled)
					{
						g.DrawImage(img, checkRec.X, checkRec.Y);
					}
					else
					{
						// When the control is disabled, the image is drawn greyed against
						// imgUnCheck, which is coral red on selected rows and agate gray
						// elsewhere.
						ControlPaint.DrawImageDisabled(g, img, checkRec.X, checkRec.Y, imgUnCheck);
					}
				}

				string s = "" ;
				// Strings are shown as they are; other items use DisplayMember, read by reflection
				// as a property or a field, and fall back to ToString when no DisplayMember is
				// set.
				object item = Items[Index] ;
				if( item  is string)
				{	
					s = item.ToString();
				}
				else if(DisplayMember != String.Empty)
				{
					// get property or field by name
					object objValue = item.GetType().InvokeMember( DisplayMember, System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.GetField, 
						null, item, new Object[] {});
						s =	objValue.ToString() ;
				}
				else
				{
					s =  item.ToString() ;
				}
			
				Brush brush		= new SolidBrush(fColor);
												
				StringFormat stringFormat	= new StringFormat();
				stringFormat.LineAlignment	= StringAlignment.Center;
				stringFormat.Alignment		= StringAlignment.Near;

				// Moves the text 26 pixels in, clear of the image drawn 10 pixels from the left.
				bounds.X = bounds.X + 26;
				Rectangle r = new Rectangle(bounds.X, bounds.Top, bounds.Width, bounds.Height);

				g.TextRenderingHint = General.ResourceObjects.Instance.TextRenderingHint;
				g.DrawString(s, this.Font, brush, r, stringFormat);
			}
		}

		public Color SelectionColor
		{
			get { return m_ColorSelection; }
			set
			{
				m_ColorSelection = value;
				// Repaints the whole control so the new colour shows at once.
				Invalidate();
			}
		}

		public Color SelectionTextColor
		{
			get { return m_ColorTextSelection; }
			set
			{
				m_ColorTextSelection = value;
				Invalidate();
			}
		}
	}
}
