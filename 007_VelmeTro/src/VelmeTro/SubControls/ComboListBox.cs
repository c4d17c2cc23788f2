namespace VelmeTro.SubControls
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Windows.Forms;

	using VelmeTro.Drawing;
	using RALVONOControls = VelmeTro.GUI;
	using VelmeTro.General;

	/// <summary>
	/// Drop-down part of a combo box, hidden from the toolbox. It paints a rounded outline with a
	/// right-hand shadow and places the inner list box inside that outline.
	/// </summary>
	[ToolboxItem(false)]
	public class ComboListBox : VelmeTro.GUI.LMSListBox
	{
		/// <summary>
		/// Corner radius in pixels, used for both the outline and the last-item highlight; the
		/// inner clip region uses this value minus 2.
		/// </summary>
		private int m_nComboRadius = 18;
		/// <summary>
		/// Defaults to rounding the bottom corners, which suits a list that opens below its combo
		/// box.
		/// </summary>
		private VelmeTro.GUI.RoundedCorner m_CornerType = RALVONOControls.RoundedCorner.Bottom;

		public ComboListBox()
		{
			LMSColor EnabledColor = new LMSColor(this.Enabled);

			m_ListBox.BackColor = EnabledColor.GetBlackBlue();
			m_ListBox.ForeColor = EnabledColor.GetWhite();
			m_ListBox.SelectionColor = EnabledColor.GetCoralRed();
			m_ListBox.SelectionTextColor = EnabledColor.GetWhite();
		}

		/// <summary>
		/// receive the MouseWheel Event de on the ComboList and process it
		/// as it is the case on the original Listbox
		/// </summary>
		public void SendMouseWheelEvent(object sender, MouseEventArgs e)
		{
			// A positive delta means the wheel turned away from the user, so it scrolls up (0);
			// zero or negative scrolls down (1).
			if(e.Delta >0)
			{
				Scroll(0);
			} //if
			else
			{
				Scroll(1);
			}
		
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			LMSColor EnabledColor = new LMSColor(this.Enabled);

			Graphics g = e.Graphics;

			// Width and height are reduced by 3 to leave room on the right and bottom for the
			// shadow.
			Rectangle rOutter = new Rectangle(ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width - 3, ClientRectangle.Height - 3);

			// For bottom rounding the shadow path begins 10 pixels above the control and is 7
			// pixels taller, so its top corners fall outside the visible area. Only the rounded
			// bottom casts a visible shadow.
			Rectangle rShade = new Rectangle(ClientRectangle.X, -10, ClientRectangle.Width - 3, ClientRectangle.Height + 7);
			if (m_CornerType == VelmeTro.GUI.RoundedCorner.Top)
			{
				rOutter = new Rectangle(ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width - 3, ClientRectangle.Height - 3);
				// With top rounding the shadow path starts at 0 instead, so its rounded top
				// corners stay visible.
				rShade = new Rectangle(ClientRectangle.X, 0, ClientRectangle.Width - 3, ClientRectangle.Height + 7);
			}
			
			GraphicsPath GP_Back = Draw.OutlinedRoundedRectangle(g, Color.Transparent, Color.Transparent, 
				rShade, new Size(m_nComboRadius , m_nComboRadius));
 

			// The shadow is rendered before anti-aliasing is switched on and before the outline,
			// so the outline is painted over it.
			Shadow shade = new Shadow(GP_Back, Shadow.ShadowStyle.Right);
			shade.Enabled = this.Enabled;
			shade.Render(g);

			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

			Draw.OutlinedSpecialRoundedRect(g, EnabledColor.GetBlackBlue(), EnabledColor.GetWhite(), 
				rOutter, new Size(m_nComboRadius, m_nComboRadius), m_CornerType);


			if (m_bScrollButtons) 
			{			
				DrawScrollButtons(g, rOutter);
			} 
			else 
			{
				// Without scroll buttons the hit regions are set to empty, so a click never lands
				// on a stale button area.
				m_rScrollUp = new Region(new Rectangle (0, 0, 0, 0));
				m_rScrollDown = new Region(new Rectangle (0, 0, 0, 0));
			} //if

		}

		/// <summary>
		/// Automatically called when the component has been resized
		/// When we're dealing with ScrollButton, we mus tkeep some space for buttons
		/// when not dealing with Scroll Buttons, then we just have to create the region
		/// according to the defined round type and all
		/// 
		/// the list box region represent the area where the text can be displayed
		/// </summary>
		protected override void OnResize(EventArgs e) 
		{
			SetAutoSize(); // We have to dynamically change our size

			if (m_bScrollButtons) 
			{
				// Restores the unclipped region, because a rounded region from an earlier resize
				// without buttons would otherwise still clip the list.
				m_ListBox.Region = m_rOriginalRegion;
				Rectangle rOuter = new Rectangle(ClientRectangle.X, ClientRectangle.Y,
													ClientRectangle.Width - 2, ClientRectangle.Height - 2);
                 
				// Leaves one item height free at the top for the up button. The list is two items
				// shorter than VisibleItems so the down button fits below it.
				m_ListBox.Location = new Point(rOuter.X + 1, rOuter.Y + (ItemHeight ));
				m_ListBox.Size = new Size(rOuter.Width - 2, ((VisibleItems - 2) * ItemHeight) + 1);

				CheckScrollEnableState();
			} 
			else 
			{
				Rectangle rOuter = new Rectangle(ClientRectangle.X, ClientRectangle.Y, 
					ClientRectangle.Width - 2, ClientRectangle.Height - 2);


                m_ListBox.Location = new Point(rOuter.X, rOuter.Y );
                m_ListBox.Size = new Size(rOuter.Width, rOuter.Height);
                // The clip path is inset by 1 pixel with a radius 2 smaller, so the list stays
                // inside the painted outline.
                rOuter.Inflate(-1,-1);
				Graphics G_ListBox = Graphics.FromHwnd(Handle);

				GraphicsPath GP_ListBox = Draw.OutlinedSpecialRoundedRect(G_ListBox, Color.Transparent, Color.Transparent, 
					rOuter, new Size(m_nComboRadius - 2, m_nComboRadius - 2), m_CornerType);


				Region R_ListBox = new Region(GP_ListBox);
				m_ListBox.Region = R_ListBox;

				// The Graphics from FromHwnd is used only to build the path and is released here.
				G_ListBox.Dispose();
			} //if

			m_ListBox.Invalidate();
			Invalidate();
		} //func: OnResize

		protected override void DrawListBoxItem(Graphics g, Rectangle bounds, int Index, bool selected, bool editSel)
		{
			LMSColor EnableColor = new LMSColor(this.Enabled);

			if(!m_bScrollButtons)
			{
				if(Index != -1)
				{
					Rectangle rOuter =  new Rectangle(ClientRectangle.X, ClientRectangle.Y, 
						ClientRectangle.Width - 3 , ClientRectangle.Height - 2);

					// Only the bottom item row is drawn here, at the outline's bottom edge, with
					// the rounded corner shape.
					Rectangle rItem = new Rectangle(rOuter.X, rOuter.Bottom - ItemHeight, rOuter.Right, ItemHeight );

					//this is used to when an item is selected and the control not focussed
					//we draw the selection color ( because it is the item under a control 
					if(selected && !editSel)
					{
						// Only the last item gets a rounded highlight, because only it touches the
						// rounded corners.
						if(Index == Items.Count - 1)
						{
							Draw.OutlinedSpecialRoundedRect(g, m_ListBox.SelectionColor, EnableColor.GetWhite(), rItem, 
								new Size(m_nComboRadius, m_nComboRadius), m_CornerType);
						} //if

					}
					else
					{
						if(Index == Items.Count - 1)
						{
							Draw.OutlinedSpecialRoundedRect(g, m_ListBox.BackColor, EnableColor.GetWhite(), rItem, 
								new Size(m_nComboRadius, m_nComboRadius),m_CornerType);
						} //if
					}
				}
			}
		}

		/// <summary>
		/// The new radius takes effect on the next resize or repaint.
		/// </summary>
		public int ComboRadius
		{
			set
			{
				m_nComboRadius = value;
			}
			get
			{
				return m_nComboRadius;
			}
		}

		public RALVONOControls.RoundedCorner Corner
		{
			set
			{
				m_CornerType = value;
			}
			get
			{
				return m_CornerType;
			}
		}
	}
}
