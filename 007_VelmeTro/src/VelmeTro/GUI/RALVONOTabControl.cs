/*
 * A Windows Forms tab control that paints its own tab strip over a rounded grey panel, with an
 * optional "+" button after the last tab. Tabs share the client width equally, and CalculateTabs
 * sets that width through ItemSize before each paint and after pages are added or removed. The
 * mouse handlers store the hovered tab in m_nMouseOver and repaint; the drawing methods read that
 * index to show hover colours. OnMouseDown sets m_nClickedTab only around the base call, so
 * OnSelecting can tell a mouse selection from a selection made by the program. Several base layout
 * properties are hidden and return fixed values.
 */
using System;
using System.Drawing;
using Drawing2D = System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;
using VelmeTro.Win32;
using VelmeTro.General;
using VelmeTro.Drawing;

namespace VelmeTro.GUI
{
	[ToolboxBitmap(typeof(RALVONOTabControl), "RALVONOTabControl.bmp")]
	[ToolboxItem(true)]
	public class RALVONOTabControl : System.Windows.Forms.TabControl
	{
		/// <summary>
		/// Colour painted behind and around the tabs. It starts transparent and follows the
		/// parent's BackColor once a parent is set.
		/// </summary>
		private System.Drawing.Color			m_BackColor;
		private System.ComponentModel.Component	components;
		/// <summary>
		/// Tab height in pixels. The constructor applies it through ItemSize, and CalculateTabs
		/// changes only the width.
		/// </summary>
		private int								m_nItemHeight		= 31;
		/// <summary>
		/// Index of the tab under the mouse, or -1 over nothing or over the "+" button. The drawing
		/// methods use it for hover colours, and MouseOverTab and ClickedIndex expose it.
		/// </summary>
		private int								m_nMouseOver		= -1;
		private bool							m_bAdditionalButton	= false;
		private bool							m_bEnableAdditionalButton = true;
		/// <summary>
		/// True from a left press on the enabled "+" button until any mouse button is released.
		/// While it is set, the button is drawn in pressed colours.
		/// </summary>
		private bool                            m_bAdditionalButtonMouseDown = false;
        private ToolTip                         m_ToolTip = new ToolTip();
        private bool                            m_bShowToolTips = false;
        /// <summary>
        /// Hit area of the "+" button. Only OnPaint sets it, so it stays empty until the first
        /// paint with the button shown.
        /// </summary>
        Rectangle                               m_rAdditionalButton;
        private RALVONOContextMenu                  m_ContextMenu;

		/// <summary>
		/// Raised on a left-button release over the enabled "+" button. The press does not have to
		/// start there.
		/// </summary>
		[Browsable(true)]
		[Description("Event fired when the additional button was clicked.")]
		[Category("Action")]
		public event EventHandler AdditionalButtonClicked;

        /// <summary>
        /// Raised for every left press over a tab, before the base mouse handling. This includes
        /// the tab that is already selected, and it fires even if a SelectedIndexChanging handler
        /// later cancels the change.
        /// </summary>
        [Browsable(true)]
        [Category("Behavior")]
        [Description("Event fired before the selected index changed event was raised.")]
        public event System.EventHandler BeforeSelectedIndexChanged;

		/// <summary>
		/// Raised before the user selects another tab with the mouse, with a CancelEventArgs;
		/// setting Cancel keeps the current tab. A selection made by the program raises nothing.
		/// </summary>
		public event EventHandler SelectedIndexChanging;

		/// <summary>
		/// Holds a tab index only while base.OnMouseDown runs, and is -1 at all other times.
		/// </summary>
		private int m_nClickedTab = -1;

		/// <summary>
		/// SelectedIndexChanging gets the same TabControlCancelEventArgs that base.OnSelecting
		/// passes on. Setting Cancel there therefore stops the change before Selecting handlers
		/// run.
		/// </summary>
		protected override void OnSelecting(TabControlCancelEventArgs e)
		{
			if (SelectedIndexChanging != null && ClickedTab != null)
				SelectedIndexChanging(this, e);
			base.OnSelecting(e);
		}

		/// <summary>
		/// The tab being pressed with the left mouse button, or null.
		/// </summary>
		[Browsable(false)]
		public TabPage ClickedTab
		{
			// Returns null for the resting value -1 and for any index past the current pages.
			get { return m_nClickedTab >= 0 && m_nClickedTab < TabCount ? TabPages[m_nClickedTab] : null; }
		}
		
		/// <summary>
		/// UserPaint with double buffering hands all drawing to OnPaint. Fixed size mode makes
		/// every tab use the one ItemSize width that CalculateTabs computes.
		/// </summary>
		public RALVONOTabControl()
		{
			ResizeRedraw = true;
			SetStyle(ControlStyles.UserPaint | 
					 ControlStyles.AllPaintingInWmPaint |
					 ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);

			this.Font			= FontHelper.GetUnivers57Font(8, FontStyle.Bold);
			Font fUB			= FontHelper.GetUniversB67Font(8, FontStyle.Regular);
			m_BackColor			= Color.Transparent;
			SizeMode			= TabSizeMode.Fixed;
			// The initial width is only provisional; CalculateTabs replaces it with the per-tab
			// share.
			ItemSize			= new Size(ClientRectangle.Width,m_nItemHeight);
            m_ToolTip.InitialDelay = 1000;
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Copying the parent's colour makes the areas around the tabs blend into the parent.
		/// </summary>
		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged(e);
			if(Parent!=null)
			{
				m_BackColor=Parent.BackColor;
			}
		}

		protected override void OnParentBackColorChanged(EventArgs e)
		{
			base.OnParentBackColorChanged(e);
			if(Parent!=null)
			{
				m_BackColor=Parent.BackColor;
			}
		}
        
		/// <summary>
		/// Painting runs in this order: compute tab widths; fill the client area with the parent
		/// colour; draw the rounded grey panel; overpaint the header strip with the parent colour
		/// so only the tabs show there; draw each tab with its centred text; then draw the "+"
		/// button.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

			General.LMSColor	LC		= new VelmeTro.General.LMSColor(Enabled);

			CalculateTabs();
			Graphics g = e.Graphics;
			Brush Back = new SolidBrush(m_BackColor);
						
			g.FillRectangle(Back, ClientRectangle);

			VelmeTro.Drawing.Draw.FillRoundedRectangle(e.Graphics, LC.GetAgateGray(), ClientRectangle, new Size(25,25), true);			

            if(TabCount > 0)
            {
                g.SmoothingMode = Drawing2D.SmoothingMode.Default;
                // The strip is ItemSize.Height tall, so the panel's rounded top is hidden behind
                // the tabs.
                g.FillRectangle(Back, this.ClientRectangle.X, this.ClientRectangle.Y, this.ClientRectangle.Width, this.ItemSize.Height);
            }

			for (int nTab=0;nTab<TabCount;nTab++) 
			{
				if (SelectedIndex == nTab)
				{
					DrawActiveTab(g, GetTabRect(nTab), nTab);
				}
				else 
				{
					DrawNormalTab(g, GetTabRect(nTab), nTab);
				}
				
				g.TextRenderingHint = VelmeTro.General.ResourceObjects.Instance.TextRenderingHint;

				// Text colour comes from ForeColor through LMSColor, which was built from the
				// current Enabled state.
				VelmeTro.Drawing.Draw.CenterString(g, TabPages[nTab].Text, LC.GetColor(ForeColor), (Font)Font.Clone(), GetTabRect(nTab));

			}

			if(m_bAdditionalButton && TabCount > 0)
			{
				Rectangle LastTab			= GetTabRect(TabCount-1);
				// The button is 30 pixels wide, which matches the 30 pixels CalculateTabs reserves
				// (plus a 3-pixel gap).
				Rectangle rTab				= new Rectangle(LastTab.Right,LastTab.Y,30,LastTab.Height);
				// Passing TabCount as the index makes DrawNormalTab treat the button as the last
				// cell, because it counts the button as an extra slot; that gives the button the
				// top-right rounded corner.
				DrawNormalTab(g, rTab, TabCount);
					
				// The hit area runs to the right edge of the client area, so it also covers the
				// width left over by integer division in CalculateTabs.
				m_rAdditionalButton			= new Rectangle(rTab.X, rTab.Y, this.ClientRectangle.Right-rTab.X, rTab.Height);

				g.TextRenderingHint			= VelmeTro.General.ResourceObjects.Instance.TextRenderingHint;
				Color						ForeGr = LC.GetColor(ForeColor);

				if(m_bAdditionalButtonMouseDown)
				{
					ForeGr=LC.GetWhite();
				}
				// This check comes after the pressed check, so a disabled button is grey even
				// while pressed.
				if(!m_bEnableAdditionalButton)
				{
					ForeGr=General.LMSColor.T_10;
				}
				Draw.CenterString(g, "+", ForeGr, FontHelper.GetUnivers57Font(12, FontStyle.Bold), m_rAdditionalButton);
			}
			Back.Dispose();
		}

		/// <summary>
		/// Tabs do not overlap, so at most one tab matches. The button check runs afterwards and
		/// sets -1. Over something, the control repaints and updates the tooltip only when the
		/// hovered index changes. Over nothing, it repaints on every move.
		/// </summary>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			bool			bMouseOverSomething	= false;
			int				nOld				= m_nMouseOver;

            string info = "";

			for (int n=0;n<TabCount;n++) 
			{
				if(GetTabRect(n).Contains(e.X,e.Y))
				{
					Cursor.Current				= Cursors.Hand;
					m_nMouseOver				= n;
					bMouseOverSomething			= true;
                    // The tooltip text is the hovered tab's text, or empty when the mouse is over
                    // the "+" button.
                    info = TabPages[n].Text;
				}
			}

			if(m_rAdditionalButton.Contains(e.X,e.Y) && m_bEnableAdditionalButton)
			{		
				Cursor.Current					= Cursors.Hand;
				m_nMouseOver					= -1;
				bMouseOverSomething				= true;
			}

			if(bMouseOverSomething)
			{
				if(m_nMouseOver!=nOld)
                {
                    if (m_bShowToolTips)
                    {
                        m_ToolTip.SetToolTip(this, info);
                    }
                    this.Invalidate();
                }
			}
			else
			{
				m_nMouseOver					= -1;
                this.Invalidate();
			}				
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			// Clearing the index when the mouse leaves stops a tab from keeping its hover
			// highlight.
			Cursor.Current					= Cursors.Default;	
			m_nMouseOver					= -1;
            this.Invalidate();
		}
		
		protected override void OnMouseUp(MouseEventArgs e)
		{
			// The pressed state ends on any button release, even one outside the button.
			base.OnMouseUp(e);
			m_bAdditionalButtonMouseDown	= false;

			if(e.Button == MouseButtons.Left && m_bAdditionalButton && TabCount > 0 && m_rAdditionalButton.Contains(e.X,e.Y) && m_bEnableAdditionalButton)
			{
				Cursor.Current				= Cursors.Hand;
				SendAdditionalButtonClickedEvent();		
				Invalidate(m_rAdditionalButton);
				// Update repaints the button before returning, so its unpressed look appears right
				// after the handlers run.
				Update();
			}
            // A right-button release shows the custom menu at the mouse position, whether or not
            // it is over a tab.
            if (e.Button == MouseButtons.Right && m_ContextMenu != null)
            {
                m_ContextMenu.Show(this, new Point(e.X, e.Y));
            }
		}

		/// <summary>
		/// BeforeSelectedIndexChanged fires and m_nClickedTab is set before base.OnMouseDown.
		/// SelectedIndexChanging fires only if the selection change reaches OnSelecting during that
		/// base call.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			bool			bMouseOverSomething	= false;
			int				nOld				= m_nMouseOver;
			if(e.Button == MouseButtons.Left)
			{
				for (int n=0;n<TabCount;n++) 
				{
                    if (GetTabRect(n).Contains(e.X, e.Y))
                    {
                        m_nMouseOver = n;
                        m_nClickedTab = n;
                        bMouseOverSomething = true;
                        SendBeforeSelectedIndexChangedEvent();
                    }
				}
			}

			base.OnMouseDown(e);
			m_nClickedTab = -1;

			if(e.Button == MouseButtons.Left && m_bAdditionalButton && TabCount > 0 && m_rAdditionalButton.Contains(e.X,e.Y) && m_bEnableAdditionalButton)
			{
				Cursor.Current				= Cursors.Hand;
				m_bAdditionalButtonMouseDown= true;
				Invalidate(m_rAdditionalButton);
				// The pressed colours are painted at once, rather than waiting for the next paint.
				Update();
			}

			// A right press never sets bMouseOverSomething, so it resets m_nMouseOver to -1.
			// ClickedIndex then reads -1 even when the press was over a tab.
			if(!bMouseOverSomething)
			{
				m_nMouseOver				= -1;
			}
		}
		
		/// <summary>
		/// Each page is given the panel grey so it matches the rounded panel drawn in OnPaint, and
		/// the tab widths are then redone for the new count.
		/// </summary>
		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded(e);
			LMSColor	LC		= new LMSColor(Enabled);

			for (int n=0;n<TabCount;n++) 
			{
				TabPage	T	= TabPages[n];
				T.BackColor=LC.GetAgateGray();
			}
			CalculateTabs();
			Invalidate();
		}

		protected override void OnControlRemoved(ControlEventArgs e)
		{
			base.OnControlRemoved(e);
			// Under Mono the selection still points past a removed last page here (it moves after
			// this call), and measuring the tabs would read that page; the next page added measures
			// them.
			if (SelectedIndex < TabCount)
				CalculateTabs();
			Invalidate();
		}

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged(e);
			Invalidate();
		}

		/// <summary>
		/// Repeats the page colouring and width calculation once the window handle exists.
		/// </summary>
		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			LMSColor	LC		= new LMSColor(Enabled);

			for (int n=0;n<TabCount;n++) 
			{
				TabPage	T	= TabPages[n];
				T.BackColor=LC.GetAgateGray();
			}

			CalculateTabs();
		}

		/// <summary>
		/// Only the selected page is recoloured here; the other pages keep the colour they were
		/// given when added.
		/// </summary>
		protected override void OnEnabledChanged(EventArgs e)
		{
			LMSColor	LC		= new LMSColor(Enabled);

			if(SelectedTab!=null)
				SelectedTab.BackColor=LC.GetAgateGray();

			base.OnEnabledChanged (e);
		}

		/// <summary>
		/// After the base handling, a WM_NCHITTEST reply is set to 1 (HTCLIENT), so every point
		/// counts as client area. Exceptions are traced together with the control's name and are
		/// not rethrown.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			try
			{
				base.WndProc (ref m);
				if(m.Msg==132) // WM_NCHITTEST
				{
					int xCur			= Tools.LoWord((int)m.LParam);
					int yCur			= Tools.HiWord((int)m.LParam);
		
					m.Result			= (System.IntPtr)1;
				}
			}
			catch(Exception ex)
			{
				Pattern.GUILibDebugTracer.Trace(ex.ToString());
				Pattern.GUILibDebugTracer.Trace(this.Name);			
			}
		}

		/// <summary>
		/// This property and the four after it have getters only and hide the base members. Code
		/// that holds the control as a plain TabControl still reaches the base properties.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new System.Windows.Forms.TabAlignment Alignment
		{
			get
			{
				return System.Windows.Forms.TabAlignment.Top;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new System.Windows.Forms.TabAppearance Appearance
		{
			get
			{
				return System.Windows.Forms.TabAppearance.Normal;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new System.Windows.Forms.TabDrawMode DrawMode
		{
			get
			{
				return System.Windows.Forms.TabDrawMode.Normal;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new bool Multiline
		{
			get
			{
				return false;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new System.Drawing.Size Padding
		{
			get
			{
				return new Size(0,0);
			}
		}

		/// <summary>
		/// Hidden in favour of RALVONOContextMenu, which is shown from OnMouseUp.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new ContextMenu ContextMenu
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Setting this repaints at once; on that paint, CalculateTabs reserves or frees 33 pixels
		/// for the button.
		/// </summary>
		public bool AdditionalButton
		{
			get
			{
				return m_bAdditionalButton;
			}
			set
			{
				m_bAdditionalButton = value;
				Invalidate();
				Update();
			}
		}

		/// <summary>
		/// When false, the "+" is drawn in grey and the mouse handlers ignore the button's area.
		/// </summary>
		public bool EnableAdditionalButton
		{
			get
			{
				return m_bEnableAdditionalButton;
			}
			set
			{
				m_bEnableAdditionalButton = value;
				Invalidate();
				Update();
			}
		}

        /// <summary>
        /// Write-only. It affects only the next change of hovered tab in OnMouseMove.
        /// </summary>
        public bool ShowToolTip
        {
            set
            {
                m_bShowToolTips = value;
            }
        }

		/// <summary>
		/// The tab under the mouse or last pressed; null over the "+" button or over nothing.
		/// </summary>
		public TabPage MouseOverTab
		{
			get
			{
				if (m_nMouseOver < 0 || m_nMouseOver >= this.TabPages.Count)
					return null;
				return this.TabPages[m_nMouseOver];
			}
		}

		/// <summary>
		/// Returns the raw hover index without the range check MouseOverTab applies, so it can be
		/// -1.
		/// </summary>
		public int ClickedIndex
		{
			get
			{
				return m_nMouseOver;
			}
		}

        [DefaultValue("")]
        [Description("Gets or sets the RALVONOContextMenu associated with the control.")]
        [Browsable(false)]
        [Category("Behavior")]
        public RALVONOContextMenu RALVONOContextMenu
        {
            get
            {
                return m_ContextMenu;
            }
            // The value is only stored; OnMouseUp shows it on a right-button release.
            set
            {
                m_ContextMenu = value;
            }
        }

        /// <summary>
        /// The same menu as RALVONOContextMenu, under the library's second prefix.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public RALVONOContextMenu LMSContextMenu
        {
        	get { return RALVONOContextMenu; }
        	set { RALVONOContextMenu = value; }
        }
				
		/// <summary>
		/// Example: client width 400, four tabs, button shown: (400 - 33) / 4 = 91 by integer
		/// division, minus a 3-pixel gap = 88. With ten or more tabs the gap is dropped. A negative
		/// result is clamped to 0, and ItemSize is assigned only when the width actually differs.
		/// </summary>
		private void CalculateTabs()
		{
			if(TabCount>0)
			{
				int nPaddingRight		= 0;

				if(m_bAdditionalButton)
				{
					nPaddingRight		= 30+3;
				}
				int nWidth				= Convert.ToInt32((ClientRectangle.Width-nPaddingRight)/TabCount);
				if(TabCount<10)
				{
					nWidth				= nWidth-3;
				}

				if(nWidth<0)
				{
					nWidth				= 0;
				}
				if(m_nItemHeight<0)
				{
					m_nItemHeight		= 0;
				}
				if(ItemSize.Width!=nWidth)
				{
					ItemSize			= new Size(nWidth,ItemSize.Height);
				}
			}
		}

		/// <summary>
		/// The "+" button counts as an extra slot. The only cell is rounded at both top corners and
		/// reaches the right edge; the first cell is rounded top-left and 6 pixels wider; the last
		/// cell is rounded top-right and reaches the right edge; middle cells are plain and 3
		/// pixels wider. Each body starts 4 pixels down and is 6 pixels short, with a dusty-grey
		/// bottom line. Hovered first, last and middle cells get a 2-pixel coral stripe along the
		/// top.
		/// </summary>
		private void DrawNormalTab(Graphics g, Rectangle r, int nIndex)
		{

			VelmeTro.General.LMSColor	LC		= new VelmeTro.General.LMSColor(Enabled);
			Brush		BackBrush			= new SolidBrush(m_BackColor);
			Brush		NormalBrush			= new SolidBrush(LC.GetAgateGray());
			Pen			DustyGrayPen		= new Pen(LC.GetDustyGray());

			g.SmoothingMode					= Drawing2D.SmoothingMode.Default;
			g.FillRectangle(BackBrush, r);
						
			int				nTabCount		= TabCount;
			if(m_bAdditionalButton)
			{
				nTabCount+=1;
			}

			// OnPaint draws tabs only when TabCount is above 0, so this case means one tab and no
			// "+" button.
			if(nIndex==0 && nTabCount==1)
			{
								
				Rectangle		rBlack		= new Rectangle(ClientRectangle.X,r.Y+4, ClientRectangle.Right-(r.X+2), r.Height-6);
				g.FillRectangle(BackBrush, new Rectangle(rBlack.X,r.Y,rBlack.Width,r.Height));
				Draw.SpecialFillRoundedRect(g, LC.GetAgateGray(), rBlack, new Size(25,25), RoundedCorner.Top, true);
				g.DrawLine(DustyGrayPen, rBlack.X,rBlack.Bottom-1,rBlack.Right-1,rBlack.Bottom-1);
			}
			else if(nIndex == 0 && nTabCount>1)
			{
				Rectangle		rBlack		= new Rectangle(ClientRectangle.X,r.Y+4, r.Width+6, r.Height-6);
				g.FillRectangle(BackBrush, new Rectangle(rBlack.X,r.Y,rBlack.Width,r.Height));
				Draw.SpecialFillRoundedRect(g, LC.GetAgateGray(), rBlack, new Size(25,25), RoundedCorner.TopLeft, true);
				g.DrawLine(DustyGrayPen, rBlack.X,rBlack.Bottom-1,rBlack.Right-1,rBlack.Bottom-1);

				if(m_nMouseOver==nIndex)
				{
					rBlack					= new Rectangle(rBlack.X+10, r.Y+4, rBlack.Width-4, 2);
					Draw.SpecialFillRoundedRect(g, LC.GetCoralRed(), rBlack, new Size(2,2), RoundedCorner.TopLeft, true);
				}
			}
			else if(nTabCount>1 && nIndex == nTabCount-1)
			{
				Rectangle		rBlack		= new Rectangle(r.X+2,r.Y+4, ClientRectangle.Right-(r.X+2), r.Height-6);
				g.FillRectangle(BackBrush, new Rectangle(rBlack.X,r.Y,rBlack.Width,r.Height));

				// The pressed flag is set only while the button is shown, and then this last cell
				// is the button itself.
				if(m_bAdditionalButtonMouseDown)
				{
					Draw.SpecialFillRoundedRect(g, LMSColor.CoralRed, rBlack, new Size(25,25), RoundedCorner.TopRight, true);
				}
				else
				{
					Draw.SpecialFillRoundedRect(g, LC.GetAgateGray(), rBlack, new Size(25,25), RoundedCorner.TopRight, true);
				}
				g.DrawLine(DustyGrayPen, rBlack.X,rBlack.Bottom-1,rBlack.Right-1,rBlack.Bottom-1);

				if(m_nMouseOver == nIndex)
				{
					rBlack				= new Rectangle(rBlack.X, r.Y+4, rBlack.Width-10,2);
					Draw.SpecialFillRoundedRect(g, LC.GetCoralRed(), rBlack, new Size(2,2), RoundedCorner.TopRight, true);
				}
			}
			else
			{
				Rectangle		rGray		= new Rectangle(r.X+2, r.Y+4, r.Width+3,r.Height-6);
				g.FillRectangle(BackBrush, new Rectangle(rGray.X,r.Y,rGray.Width,r.Height));
				g.FillRectangle(NormalBrush, rGray);			
				g.DrawLine(DustyGrayPen, rGray.X,rGray.Bottom-1,rGray.Right-1,rGray.Bottom-1);

				if(m_nMouseOver == nIndex)
				{
					rGray				= new Rectangle(rGray.X, r.Y+4, rGray.Width,2);
					g.FillRectangle(new SolidBrush(LC.GetCoralRed()), rGray);
				}
			}
			
			BackBrush.Dispose();
			NormalBrush.Dispose();
			DustyGrayPen.Dispose();
		}

		/// <summary>
		/// The selected tab's grey body is full height, starting 4 pixels down, with no bottom
		/// line, so it runs into the panel below. The 4-pixel strip above it becomes a coral bar
		/// with rounded top corners, or vermillion when hovered. A lone tab gets a full-width grey
		/// body and no bar.
		/// </summary>
		private void DrawActiveTab(Graphics g, Rectangle r, int nIndex)
		{
			VelmeTro.General.LMSColor	LC		= new VelmeTro.General.LMSColor(Enabled);
			Brush		BackBrush			= new SolidBrush(m_BackColor);
			Brush		NormalBrush			= new SolidBrush(LC.GetAgateGray());
			Pen			DustyGrayPen		= new Pen(LC.GetDustyGray());

			g.SmoothingMode					= Drawing2D.SmoothingMode.Default;
			g.FillRectangle(BackBrush, r);
						
			int				nTabCount		= TabCount;
			if(m_bAdditionalButton)
			{
				nTabCount+=1;
			}

			if(nIndex == 0 && nTabCount==1)
			{
				Rectangle		rAgateBack	= new Rectangle(ClientRectangle.X,r.Y+4, ClientRectangle.Right, r.Height);
				g.FillRectangle(BackBrush, new Rectangle(rAgateBack.X,r.Y,rAgateBack.Width,r.Height));
				Draw.SpecialFillRoundedRect(g, LC.GetAgateGray(), rAgateBack, new Size(25,25), RoundedCorner.Top, true);
			}
			else if(nIndex == 0 && nTabCount>1)
			{
				// The first tab's body starts 2 pixels left of its tab rectangle and is 6 pixels
				// wider, which covers the gap to its neighbour.
				Rectangle		rBlack		= new Rectangle(r.X-2,r.Y+4,r.Width+6,r.Height);
				g.FillRectangle(NormalBrush, rBlack);
				rBlack						= new Rectangle(r.X-2,r.Y,r.Width+2,4);
				g.FillRectangle(BackBrush, rBlack);
				
				Color colTab				= LC.GetCoralRed();

				if(m_nMouseOver == nIndex)
				{
					colTab					= General.LMSColor.Vermillion;
				}
					
				Draw.SpecialFillRoundedRect(g, colTab, rBlack, new Size(4,4), RoundedCorner.Top, true);
			}
			else if(nTabCount>1 && nIndex == nTabCount-1)
			{
						
				Rectangle		rBlack		= new Rectangle(r.X+2,r.Y+4, ClientRectangle.Right-(r.X+2), r.Height);
				g.FillRectangle(NormalBrush, rBlack);
				rBlack						= new Rectangle(r.X+2,r.Y,rBlack.Width,4);
				g.FillRectangle(BackBrush, rBlack);
				
				Color colTab				= LC.GetCoralRed();

				if(m_nMouseOver == nIndex)
				{
					colTab					= General.LMSColor.Vermillion;
				}
					
				Draw.SpecialFillRoundedRect(g, colTab, rBlack, new Size(4,4), RoundedCorner.Top, true);
			}
			else
			{
				Rectangle		rAgateBack	= new Rectangle(r.X+2,r.Y+4, r.Width+3,r.Height);
				g.FillRectangle(NormalBrush, rAgateBack);
				rAgateBack					= new Rectangle(r.X+2,r.Y,r.Width-2,4);
				g.FillRectangle(BackBrush, rAgateBack);
				
				Color colTab				= LC.GetCoralRed();

				if(m_nMouseOver == nIndex)
				{
					colTab					= General.LMSColor.Vermillion;
				}
					
				Draw.SpecialFillRoundedRect(g, colTab, rAgateBack, new Size(4,4), RoundedCorner.Top, true);
			}
			
			
			BackBrush.Dispose();
			NormalBrush.Dispose();
			DustyGrayPen.Dispose();
		}

		/// <summary>
		/// Both raise helpers send empty EventArgs, and only when a handler is attached.
		/// </summary>
		private void SendAdditionalButtonClickedEvent()
		{
			if (AdditionalButtonClicked != null)
			{
				EventArgs			e		= new EventArgs ();
				AdditionalButtonClicked		(this, e);
			}
		}

	    private void SendBeforeSelectedIndexChangedEvent()
	    {
		    if (BeforeSelectedIndexChanged != null)
		    {
			    EventArgs      e	= new EventArgs ();
			    BeforeSelectedIndexChanged	(this, e);
		    }
	    }
    }			
}
