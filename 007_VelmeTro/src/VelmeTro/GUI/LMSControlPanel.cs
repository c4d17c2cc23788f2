using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using VelmeTro.Drawing;
using VelmeTro.General;
using VelmeTro.SubControls;

namespace VelmeTro.GUI
{
	/// <summary>
	/// Panel with a caption bar that groups the controls of one task. A collapsible panel folds
	/// to its caption (SmallHeight) and unfolds to ExtendedHeight by a click on the toggle at the
	/// right of the caption, step by step when Animation is set; a RALVONOControlPanelContainer
	/// moves the panels below it along. A floating panel can be dragged out of its container by
	/// the caption. The help icon in the caption raises HelpClicked.
	/// </summary>
	[ToolboxItem(true)]
	public class LMSControlPanel : Panel
	{
		#region Nested types
		/// <summary>
		/// Sent with ExtendedChanged: the new state and the two heights of the panel.
		/// </summary>
		public class ExtendedChangedArgs : EventArgs
		{
			private bool	m_bIsExtended;
			private int		m_nExtendedHeight;
			private int		m_nSmallHeight;

			public ExtendedChangedArgs(bool bIsExtended, int nExtendedHeight, int nSmallHeight)
			{
				m_bIsExtended = bIsExtended;
				m_nExtendedHeight = nExtendedHeight;
				m_nSmallHeight = nSmallHeight;
			}

			public bool IsExtended		{ get { return m_bIsExtended; } }
			public int ExtendedHeight	{ get { return m_nExtendedHeight; } }
			public int SmallHeight		{ get { return m_nSmallHeight; } }
		}

		/// <summary>
		/// Sent with AnimationChanged: by how much one step changed the panel's height.
		/// </summary>
		public class AnimationArgs : EventArgs
		{
			private int m_nDifferenceHeight;

			public AnimationArgs(int nDifferenceHeight)
			{
				m_nDifferenceHeight = nDifferenceHeight;
			}

			public int DifferenceHeight { get { return m_nDifferenceHeight; } }
		}
		#endregion

		#region Layout of derived panels
		/// <summary>Left margin of the controls a derived panel places.</summary>
		protected const int ControlDistanceX = 10;
		/// <summary>Vertical gap between two lines of controls.</summary>
		protected const int ControlDistanceLine = 5;
		/// <summary>Width of a small control (a label or a box beside it).</summary>
		protected const int ControlWidthS = 80;
		/// <summary>Height of a line of controls.</summary>
		protected const int ControlHeightL = 20;
		#endregion

		#region Static
		/// <summary>
		/// Whether panels may animate at all; when false every panel changes its height in one
		/// step, whatever its Animation property says.
		/// </summary>
		public static bool AllowAnnimation = true;
		#endregion

		#region Protected attributes
		protected IContainer			components = null;
		/// <summary>Close box of the caption; shown while the panel floats, its window having no frame.</summary>
		protected PictureBox			CloseBtnBox;
		protected long					m_nID;
		protected int					m_nRadius = 10;
		protected int					m_CaptionHeight = 20;
		protected int					m_SmallHeight = 24;
		protected int					m_ExtendedHeight = 100;
		protected string				m_Text = string.Empty;
		protected ControlPanelState		m_PanelState = ControlPanelState.Expanded;
		protected ControlPanelStyle		m_PanelStyle = ControlPanelStyle.NonCollapsible;
		protected Region				m_CaptionRegion = new Region();
		protected Rectangle				m_ToggleRect = new Rectangle(0, 0, 0, 0);
		protected bool					m_bAnimation = true;
		protected int					m_nSteps = 3;
		protected Color					m_TransparentColor = Color.Transparent;
		protected bool					m_bFloating = false;
		protected bool					m_bIsFloating = false;
		/// <summary>True while the panel changes its height; derived panels skip their layout then.</summary>
		protected bool					m_bDoAnimation = false;
		#endregion

		#region Private attributes
		private static long				s_nNextID = 1;
		private RoundedCorner			m_CornerType = RoundedCorner.All;
		private bool					m_bCaptionLine = true;
		private bool					m_bHelpIcon = false;
		private bool					m_bCaptionAsLink = false;
		private string					m_HelpLink = null;
		private string					m_HelpURL = null;
		private Rectangle				m_HelpRect = new Rectangle(0, 0, 0, 0);
		private bool					m_bUseBackColor = false;
		private Color					m_CustomBackColor = Color.Transparent;
		private bool					m_bTransparentBackColorForce = false;
		private int						m_nAdditionalHeight = 0;
		private int						m_nReportedHeight = -1;
		private int						m_nLastHeight = -1;
		private bool					m_bTopMost = false;
		private bool					m_bShowInTaskbar = false;
		private Form					m_MdiParent = null;
		private Form					m_Owner = null;
		private double					m_dOpacity = 1.0;
		private FloatingPanelForm		m_FloatingForm = null;
		private RALVONOContextMenu		m_ContextMenu = null;
		private Point					m_DragStart = Point.Empty;
		private bool					m_bDragging = false;
		private bool					m_bCanBeClosed = true;
		private bool					m_bShowLinkToolTip = false;
		private string					m_LinkToolTipText = string.Empty;
		private ToolTip					m_LinkToolTip = null;
		#endregion

		#region Events
		/// <summary>Raised once per animation step while the panel changes its height.</summary>
		public event EventHandler AnimationChanged;
		/// <summary>Raised when the panel has collapsed or expanded; sends ExtendedChangedArgs.</summary>
		public event EventHandler ExtendedChanged;
		/// <summary>Raised when the panel has finished expanding.</summary>
		public event EventHandler ExpandFinished;
		/// <summary>Raised when a floating panel is dragged out of its place by the caption.</summary>
		public event EventHandler StartFloating;
		/// <summary>Raised when the help icon or a linked caption is clicked.</summary>
		public event EventHandler HelpClicked;
		/// <summary>Raised when the height of the panel has changed, but not by its collapsing or expanding.</summary>
		public event EventHandler HeightChanged;
		/// <summary>Raised when the panel starts or stops floating in a window of its own.</summary>
		public event EventHandler FloatingStateChanged;
		/// <summary>Raised when the caption is clicked while it is shown as a link.</summary>
		public event LinkLabelLinkClickedEventHandler LinkClicked;
		/// <summary>Raised once, when the panel is first created on the screen.</summary>
		public event EventHandler Load;
		/// <summary>Raised when the panel is closed: its floating window closes, or SendCloseEvent hides a docked panel.</summary>
		public event EventHandler Close;
		#endregion

		#region Construction
		public LMSControlPanel()
		{
			m_nID = s_nNextID++;
			this.ResizeRedraw = true;
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
			this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			this.Font = FontHelper.GetUnivers57Font(8, FontStyle.Regular);
			this.BackColor = LMSColor.B04;
			this.ForeColor = LMSColor.T_12;

			CloseBtnBox = new PictureBox();
			CloseBtnBox.Visible = false;
			CloseBtnBox.Click += delegate { SendCloseEvent(); };
			CloseBtnBox.Paint += new PaintEventHandler(CloseBtnBox_Paint);
			this.Controls.Add(CloseBtnBox);
			m_SmallHeight = m_CaptionHeight + 4;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (m_CaptionRegion != null)
				{
					m_CaptionRegion.Dispose();
					m_CaptionRegion = null;
				}
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Collapse and expand
		/// <summary>
		/// Folds a collapsible panel to its caption.
		/// </summary>
		public void Collapse()
		{
			if (m_PanelStyle != ControlPanelStyle.Collapsible || m_PanelState == ControlPanelState.Collapsed)
				return;
			m_PanelState = ControlPanelState.Collapsed;
			ChangeHeight(m_SmallHeight);
			OnExtendedChanged(new ExtendedChangedArgs(false, FullHeight, m_SmallHeight));
		}

		/// <summary>
		/// Unfolds a collapsed panel to its extended height.
		/// </summary>
		public void Expand()
		{
			if (m_PanelState == ControlPanelState.Expanded)
				return;
			m_PanelState = ControlPanelState.Expanded;
			ChangeHeight(FullHeight);
			OnExtendedChanged(new ExtendedChangedArgs(true, FullHeight, m_SmallHeight));
			if (ExpandFinished != null)
				ExpandFinished(this, EventArgs.Empty);
		}

		/// <summary>
		/// The height of the expanded panel: ExtendedHeight plus the height added by extensions.
		/// </summary>
		private int FullHeight
		{
			get { return m_ExtendedHeight + m_nAdditionalHeight; }
		}

		/// <summary>
		/// Sets the height, in Steps steps with AnimationChanged after each when the panel
		/// animates, else at once.
		/// </summary>
		private void ChangeHeight(int nNewHeight)
		{
			int nOldHeight = this.Height;
			if (nOldHeight == nNewHeight)
				return;
			m_bDoAnimation = true;
			if (AllowAnnimation && m_bAnimation && m_nSteps > 1)
			{
				for (int i = 1; i <= m_nSteps; i++)
				{
					int nStepHeight = nOldHeight + (nNewHeight - nOldHeight) * i / m_nSteps;
					int nDifference = nStepHeight - this.Height;
					this.Height = nStepHeight;
					OnAnimationChanged(new AnimationArgs(nDifference));
					if (this.IsHandleCreated)
						this.Refresh();
				}
			}
			else
			{
				this.Height = nNewHeight;
			}
			m_bDoAnimation = false;
			m_nReportedHeight = this.Height;
		}

		protected virtual void OnAnimationChanged(AnimationArgs e)
		{
			if (AnimationChanged != null)
				AnimationChanged(this, e);
		}

		protected virtual void OnExtendedChanged(ExtendedChangedArgs e)
		{
			if (ExtendedChanged != null)
				ExtendedChanged(this, e);
		}

		/// <summary>
		/// Tells the container that the panel changed its height by itself (for example after
		/// laying out its items), so the panels below it move by the difference.
		/// </summary>
		public void SendSizeChangedEvent()
		{
			int nOld = m_nReportedHeight < 0 ? this.Height : m_nReportedHeight;
			if (m_PanelState == ControlPanelState.Expanded)
				m_ExtendedHeight = this.Height - m_nAdditionalHeight;
			m_nReportedHeight = this.Height;
			if (this.Height != nOld)
				OnAnimationChanged(new AnimationArgs(this.Height - nOld));
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			// While expanded, a height set from outside (designer, layout) is the height the
			// panel returns to when expanded again. It is taken before the base raises Resize,
			// so a layout that sets AdditionalHeight from its Resize handler keeps this height.
			if (!m_bDoAnimation && m_PanelState == ControlPanelState.Expanded && this.Height > m_SmallHeight)
				m_ExtendedHeight = this.Height - m_nAdditionalHeight;
			base.OnSizeChanged(e);
			if (m_nReportedHeight < 0)
				m_nReportedHeight = this.Height;
			bool bHeightChanged = this.Height != m_nLastHeight;
			m_nLastHeight = this.Height;
			if (HeightChanged != null && bHeightChanged && !m_bDoAnimation)
				HeightChanged(this, EventArgs.Empty);
			// The window the panel floats in fills with it, so it follows the panel's size.
			if (m_FloatingForm != null && m_FloatingForm.ControlPanel == this)
				m_FloatingForm.ClientSize = this.Size;
		}
		#endregion

		#region Floating window
		/// <summary>
		/// Shows the panel in a window of its own, owned by the owner form and centred on it;
		/// with bModal the call returns when the window is closed.
		/// </summary>
		public void FloatPanel(Form owner, bool bModal)
		{
			Point location = Point.Empty;
			if (owner != null)
				location = new Point(owner.Left + (owner.Width - this.Width) / 2, owner.Top + (owner.Height - this.Height) / 2);
			FloatPanel(owner, bModal, location);
		}

		/// <summary>
		/// Shows the panel in a window of its own at the screen location, owned by the owner form.
		/// When the window is closed, a panel that was taken out of a parent goes back into it.
		/// </summary>
		public void FloatPanel(Form owner, bool bModal, Point location)
		{
			Control formerParent = this.Parent;
			Rectangle formerBounds = this.Bounds;
			DockStyle formerDock = this.Dock;
			FloatingPanelForm form = new FloatingPanelForm();
			form.ShowInTaskbar = m_bShowInTaskbar;
			form.TopMost = m_bTopMost;
			form.ControlPanel = this;
			m_bIsFloating = true;
			m_FloatingForm = form;
			form.Location = location;
			CloseBtnBox.Bounds = new Rectangle(this.Width - m_nRadius / 2 - 14, (m_CaptionHeight - 12) / 2, 12, 12);
			CloseBtnBox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			CloseBtnBox.Visible = true;
			CloseBtnBox.BringToFront();
			form.FormClosing += delegate(object sender, FormClosingEventArgs e)
			{
				// A panel that cannot be closed now keeps its window open.
				if (!m_bCanBeClosed && e.CloseReason == CloseReason.UserClosing)
					e.Cancel = true;
			};
			form.FormClosed += delegate
			{
				m_bIsFloating = false;
				m_FloatingForm = null;
				CloseBtnBox.Visible = false;
				// StopFloating takes the panel out first: it stays open.
				bool bClosed = (form.ControlPanel == this);
				if (bClosed && formerParent != null && !formerParent.IsDisposed)
				{
					form.ControlPanel = null;
					this.Dock = formerDock;
					this.Bounds = formerBounds;
					formerParent.Controls.Add(this);
				}
				OnFloatingStateChanged(EventArgs.Empty);
				if (bClosed && Close != null)
					Close(this, EventArgs.Empty);
			};
			OnFloatingStateChanged(EventArgs.Empty);
			if (bModal)
				form.ShowDialog(owner);
			else
				form.Show(owner);
		}

		/// <summary>
		/// Tells the panel it is done: the window the panel floats in is closed, a docked panel is
		/// hidden; either way Close is raised.
		/// </summary>
		public void SendCloseEvent()
		{
			if (!m_bCanBeClosed)
				return;
			if (m_FloatingForm != null)
				m_FloatingForm.Close();
			else
			{
				this.Visible = false;
				if (Close != null)
					Close(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Sets whether the panel may be closed now; while it may not, SendCloseEvent and the floating
		/// window's close are refused.
		/// </summary>
		public void SetCanBeClosedState(bool bCanBeClosed)
		{
			m_bCanBeClosed = bCanBeClosed;
		}

		/// <summary>
		/// Ends floating: the window the panel floats in is closed, the panel itself is kept.
		/// </summary>
		public void StopFloating()
		{
			FloatingPanelForm form = m_FloatingForm;
			if (form == null)
				return;
			form.ControlPanel = null;
			this.Dock = DockStyle.None;
			bool bCanBeClosed = m_bCanBeClosed;
			m_bCanBeClosed = true;
			form.Close();
			m_bCanBeClosed = bCanBeClosed;
		}

		/// <summary>
		/// Moves the window the panel floats in to the screen location.
		/// </summary>
		public void SetNewFloatingPosition(Point location)
		{
			if (m_FloatingForm != null)
				m_FloatingForm.Location = location;
		}

		/// <summary>
		/// Draws the close box as a cross.
		/// </summary>
		private void CloseBtnBox_Paint(object sender, PaintEventArgs e)
		{
			Rectangle border = new Rectangle(0, 0, CloseBtnBox.Width - 1, CloseBtnBox.Height - 1);
			using (Pen pen = new Pen(this.ForeColor, 2))
			{
				e.Graphics.DrawLine(pen, border.Left, border.Top, border.Right, border.Bottom);
				e.Graphics.DrawLine(pen, border.Left, border.Bottom, border.Right, border.Top);
			}
		}

		protected virtual void OnFloatingStateChanged(EventArgs e)
		{
			if (FloatingStateChanged != null)
				FloatingStateChanged(this, e);
		}

		protected override void OnCreateControl()
		{
			base.OnCreateControl();
			if (Load != null)
				Load(this, EventArgs.Empty);
		}
		#endregion

		#region Help
		/// <summary>
		/// Links the panel to a help page; the help icon is shown, and a click on it raises
		/// HelpClicked.
		/// </summary>
		public void LinkHelp(string strHelpLink)
		{
			m_HelpLink = strHelpLink;
			HelpIcon = true;
		}

		/// <summary>
		/// Links the panel to the page Navigator of the help file URL, as LMSForm.LinkHelp does: a
		/// click on the help icon opens that page.
		/// </summary>
		public void LinkHelp(string URL, string Navigator)
		{
			m_HelpURL = URL;
			LinkHelp(Navigator);
		}

		/// <summary>
		/// The help page given with LinkHelp, or null.
		/// </summary>
		[Browsable(false)]
		public string HelpLink
		{
			get { return m_HelpLink; }
		}

		protected virtual void OnHelpClicked(EventArgs e)
		{
			// A help file given with LinkHelp(URL, Navigator) is opened instead of raising HelpClicked.
			if (m_HelpURL != null)
			{
				Help.ShowHelp(null, m_HelpURL, m_HelpLink);
				return;
			}
			if (HelpClicked != null)
				HelpClicked(this, e);
		}
		#endregion

		#region Mouse
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (e.Button != MouseButtons.Left)
				return;
			if (m_bHelpIcon && m_HelpRect.Contains(e.X, e.Y))
			{
				OnHelpClicked(EventArgs.Empty);
				return;
			}
			if (m_PanelStyle == ControlPanelStyle.Collapsible && m_ToggleRect.Contains(e.X, e.Y))
			{
				PanelState = m_PanelState == ControlPanelState.Expanded ? ControlPanelState.Collapsed : ControlPanelState.Expanded;
				return;
			}
			if (e.Y < m_CaptionHeight)
			{
				if (m_bCaptionAsLink)
				{
					OnHelpClicked(EventArgs.Empty);
					if (LinkClicked != null)
						LinkClicked(this, new LinkLabelLinkClickedEventArgs(null, e.Button));
					return;
				}
				m_DragStart = e.Location;
				m_bDragging = m_bFloating && !m_bIsFloating;
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			// A floating panel leaves its place once the caption is dragged beyond the system's
			// drag distance.
			if (m_bDragging && e.Button == MouseButtons.Left)
			{
				Size drag = SystemInformation.DragSize;
				if (Math.Abs(e.X - m_DragStart.X) > drag.Width || Math.Abs(e.Y - m_DragStart.Y) > drag.Height)
				{
					m_bDragging = false;
					if (StartFloating != null)
						StartFloating(this, EventArgs.Empty);
				}
			}
			this.Cursor = ((m_bHelpIcon && m_HelpRect.Contains(e.X, e.Y)) || (m_bCaptionAsLink && e.Y < m_CaptionHeight)) ? Cursors.Hand : Cursors.Default;
			// The tip of the linked caption shows while the mouse is over the caption.
			if (m_bShowLinkToolTip && m_bCaptionAsLink)
			{
				if (m_LinkToolTip == null)
					m_LinkToolTip = new ToolTip();
				string strTip = e.Y < m_CaptionHeight ? m_LinkToolTipText : null;
				if (m_LinkToolTip.GetToolTip(this) != (strTip ?? string.Empty))
					m_LinkToolTip.SetToolTip(this, strTip);
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			m_bDragging = false;
			if (e.Button == MouseButtons.Right && m_ContextMenu != null)
				m_ContextMenu.Show(this, new Point(e.X, e.Y));
		}
		#endregion

		#region Painting
		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			LMSColor colors = new LMSColor(this.Enabled);
			Rectangle r = this.ClientRectangle;
			if (r.Width <= 1 || r.Height <= 1)
				return;

			// Outside the rounded body: transparent when forced, else the parent's colour.
			Color outside = m_bTransparentBackColorForce ? m_TransparentColor
				: (this.Parent != null ? this.Parent.BackColor : m_TransparentColor);
			using (Brush b = new SolidBrush(outside))
			{
				g.FillRectangle(b, r);
			}

			g.SmoothingMode = SmoothingMode.AntiAlias;
			Color body = colors.GetColor(m_bUseBackColor ? m_CustomBackColor : this.BackColor);
			Rectangle rBody = new Rectangle(r.X, r.Y, r.Width - 1, r.Height - 1);
			Size corner = new Size(m_nRadius, m_nRadius);
			using (GraphicsPath path = Regions.PathOfSpecialRoundedRect(rBody, corner, m_CornerType))
			using (Brush b = new SolidBrush(body))
			{
				g.FillPath(b, path);
			}

			// Caption
			Rectangle rCaption = new Rectangle(r.X, r.Y, r.Width - 1, m_CaptionHeight);
			if (m_CaptionRegion != null)
				m_CaptionRegion.Dispose();
			m_CaptionRegion = Regions.RegionOfSpecialRoundedRect(rCaption, corner, m_CornerType & RoundedCorner.Top);
			if (m_bCaptionLine)
			{
				using (Pen pen = new Pen(colors.GetColor(LMSColor.L_07)))
				{
					g.DrawLine(pen, r.X + m_nRadius / 2, m_CaptionHeight - 1, r.Right - m_nRadius / 2, m_CaptionHeight - 1);
				}
			}

			int nRight = r.Right - m_nRadius / 2;
			// Toggle arrow of a collapsible panel: down when collapsed, up when expanded.
			if (m_PanelStyle == ControlPanelStyle.Collapsible)
			{
				m_ToggleRect = new Rectangle(nRight - 12, (m_CaptionHeight - 8) / 2, 10, 8);
				Point[] arrow = m_PanelState == ControlPanelState.Expanded
					? new Point[] { new Point(m_ToggleRect.Left, m_ToggleRect.Bottom), new Point(m_ToggleRect.Right, m_ToggleRect.Bottom), new Point(m_ToggleRect.Left + m_ToggleRect.Width / 2, m_ToggleRect.Top) }
					: new Point[] { new Point(m_ToggleRect.Left, m_ToggleRect.Top), new Point(m_ToggleRect.Right, m_ToggleRect.Top), new Point(m_ToggleRect.Left + m_ToggleRect.Width / 2, m_ToggleRect.Bottom) };
				using (Brush b = new SolidBrush(colors.GetColor(this.ForeColor)))
				{
					g.FillPolygon(b, arrow);
				}
				nRight = m_ToggleRect.Left - 4;
			}
			else
			{
				m_ToggleRect = Rectangle.Empty;
			}

			// Help icon: a question mark in a circle.
			if (m_bHelpIcon)
			{
				m_HelpRect = new Rectangle(nRight - 12, (m_CaptionHeight - 12) / 2, 12, 12);
				using (Pen pen = new Pen(colors.GetColor(this.ForeColor)))
				using (Brush b = new SolidBrush(colors.GetColor(this.ForeColor)))
				using (StringFormat sf = new StringFormat())
				{
					sf.Alignment = StringAlignment.Center;
					sf.LineAlignment = StringAlignment.Center;
					g.DrawEllipse(pen, m_HelpRect);
					g.DrawString("?", this.Font, b, m_HelpRect, sf);
				}
				nRight = m_HelpRect.Left - 4;
			}
			else
			{
				m_HelpRect = Rectangle.Empty;
			}

			// Caption text, cut to the room left of the icons.
			int nLeft = r.X + m_nRadius / 2 + 2;
			Rectangle rText = new Rectangle(nLeft, r.Y, Math.Max(0, nRight - nLeft), m_CaptionHeight);
			Font font = m_bCaptionAsLink ? new Font(this.Font, FontStyle.Underline) : this.Font;
			using (Brush b = new SolidBrush(colors.GetColor(this.ForeColor)))
			using (StringFormat sf = new StringFormat())
			{
				sf.LineAlignment = StringAlignment.Center;
				sf.Alignment = StringAlignment.Near;
				g.TextRenderingHint = ResourceObjects.Instance.TextRenderingHint;
				g.DrawString(StringHelpers.TruncateString(this.Text, rText.Width, g, font), font, b, rText, sf);
			}
			if (font != this.Font)
				font.Dispose();
		}
		#endregion

		#region Properties
		/// <summary>
		/// Identifies the panel, and its placeholder while it floats.
		/// </summary>
		[Browsable(false)]
		public long ID
		{
			get { return m_nID; }
			set { m_nID = value; }
		}

		/// <summary>
		/// The caption text.
		/// </summary>
		[Browsable(true)]
		public override string Text
		{
			get { return m_Text; }
			set
			{
				m_Text = value == null ? string.Empty : value;
				base.Text = m_Text;
				this.Invalidate();
			}
		}

		[Category("Appearance"), DefaultValue(ControlPanelStyle.NonCollapsible)]
		[Description("Determines whether the panel can be collapsed to its caption.")]
		public ControlPanelStyle PanelStyle
		{
			get { return m_PanelStyle; }
			set
			{
				m_PanelStyle = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets whether the panel is collapsed; setting it collapses or expands the panel.
		/// </summary>
		[Category("Appearance"), DefaultValue(ControlPanelState.Expanded)]
		[Description("Collapsed or expanded state of the panel.")]
		public ControlPanelState PanelState
		{
			get { return m_PanelState; }
			set
			{
				if (value == ControlPanelState.Collapsed)
					Collapse();
				else
					Expand();
				this.Invalidate();
			}
		}

		/// <summary>
		/// The height of the expanded panel; an expanded panel takes it at once.
		/// </summary>
		[Category("Layout")]
		[Description("Height of the expanded panel.")]
		public virtual int ExtendedHeight
		{
			get { return m_ExtendedHeight; }
			set
			{
				m_ExtendedHeight = value;
				if (m_PanelState == ControlPanelState.Expanded)
					this.Height = FullHeight;
			}
		}

		/// <summary>
		/// Height added below the panel's own controls by extensions; it counts to the expanded
		/// height.
		/// </summary>
		[Browsable(false)]
		public int AdditionalHeight
		{
			get { return m_nAdditionalHeight; }
			set
			{
				m_nAdditionalHeight = value;
				if (m_PanelState == ControlPanelState.Expanded)
					this.Height = FullHeight;
			}
		}

		/// <summary>
		/// Height of the caption bar.
		/// </summary>
		[Category("Layout")]
		public int CaptionHeight
		{
			get { return m_CaptionHeight; }
			set
			{
				m_CaptionHeight = value;
				m_SmallHeight = m_CaptionHeight + 4;
				this.Invalidate();
			}
		}

		[Category("Behavior"), DefaultValue(true)]
		[Description("Determines whether the panel changes its height step by step.")]
		public bool Animation
		{
			get { return m_bAnimation; }
			set { m_bAnimation = value; }
		}

		[Category("Behavior"), DefaultValue(3)]
		[Description("Number of steps of an animated height change.")]
		public int Steps
		{
			get { return m_nSteps; }
			set { m_nSteps = Math.Max(1, value); }
		}

		[Category("Appearance"), DefaultValue(true)]
		[Description("Determines whether a line is drawn under the caption.")]
		public bool CaptionLine
		{
			get { return m_bCaptionLine; }
			set
			{
				m_bCaptionLine = value;
				this.Invalidate();
			}
		}

		[Category("Appearance")]
		[Description("The corners of the panel that are rounded.")]
		public RoundedCorner CornerType
		{
			get { return m_CornerType; }
			set
			{
				m_CornerType = value;
				this.Invalidate();
			}
		}

		[Category("Appearance"), DefaultValue(false)]
		[Description("Determines whether the help icon is shown in the caption.")]
		public bool HelpIcon
		{
			get { return m_bHelpIcon; }
			set
			{
				m_bHelpIcon = value;
				this.Invalidate();
			}
		}

		[Category("Behavior"), DefaultValue(false)]
		[Description("Determines whether the caption acts as a link to the help.")]
		public bool CaptionAsLink
		{
			get { return m_bCaptionAsLink; }
			set
			{
				m_bCaptionAsLink = value;
				this.Invalidate();
			}
		}

		[Category("Appearance"), DefaultValue(false)]
		[Description("Determines whether the body is painted in CustomBackColor instead of BackColor.")]
		public bool UseBackColor
		{
			get { return m_bUseBackColor; }
			set
			{
				m_bUseBackColor = value;
				this.Invalidate();
			}
		}

		[Category("Appearance")]
		[Description("Colour of the body when UseBackColor is set.")]
		public Color CustomBackColor
		{
			get { return m_CustomBackColor; }
			set
			{
				m_CustomBackColor = value;
				this.Invalidate();
			}
		}

		[Category("Appearance"), DefaultValue(false)]
		[Description("Determines whether the area outside the rounded corners stays transparent.")]
		public bool TransparentBackColorForce
		{
			get { return m_bTransparentBackColorForce; }
			set
			{
				m_bTransparentBackColorForce = value;
				this.Invalidate();
			}
		}

		[Category("Behavior"), DefaultValue(false)]
		[Description("Determines whether the panel can be dragged out of its container.")]
		public bool Floating
		{
			get { return m_bFloating; }
			set { m_bFloating = value; }
		}

		/// <summary>
		/// Whether the panel floats in its own window now.
		/// </summary>
		[Browsable(false)]
		public bool FloatingState
		{
			get { return m_bIsFloating; }
			set { m_bIsFloating = value; }
		}

		/// <summary>
		/// The window the panel floats in, while it floats.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public FloatingPanelForm FloatingForm
		{
			get { return m_FloatingForm; }
			set { m_FloatingForm = value; }
		}

		/// <summary>TopMost of the floating window.</summary>
		[Category("Floating"), DefaultValue(false)]
		public bool TopMost
		{
			get { return m_bTopMost; }
			set
			{
				m_bTopMost = value;
				if (m_FloatingForm != null)
					m_FloatingForm.TopMost = value;
			}
		}

		/// <summary>ShowInTaskbar of the floating window.</summary>
		[Category("Floating"), DefaultValue(false)]
		public bool ShowInTaskbar
		{
			get { return m_bShowInTaskbar; }
			set
			{
				m_bShowInTaskbar = value;
				if (m_FloatingForm != null)
					m_FloatingForm.ShowInTaskbar = value;
			}
		}

		/// <summary>MdiParent of the floating window.</summary>
		[Category("Floating"), DefaultValue(null)]
		public Form MdiParent
		{
			get { return m_MdiParent; }
			set { m_MdiParent = value; }
		}

		/// <summary>Owner of the floating window.</summary>
		[Category("Floating"), DefaultValue(null)]
		public Form Owner
		{
			get { return m_Owner; }
			set
			{
				m_Owner = value;
				if (m_FloatingForm != null)
					m_FloatingForm.Owner = value;
			}
		}

		/// <summary>Opacity of the floating window.</summary>
		[Category("Floating"), DefaultValue(1.0)]
		public double Opacity
		{
			get { return m_dOpacity; }
			set
			{
				m_dOpacity = value;
				if (m_FloatingForm != null)
					m_FloatingForm.Opacity = value;
			}
		}

		/// <summary>
		/// Gets or sets whether a tip is shown over the caption while it is a link.
		/// </summary>
		[Category("Behavior"), DefaultValue(false)]
		public bool ShowToolTipForLinkLabel
		{
			get { return m_bShowLinkToolTip; }
			set { m_bShowLinkToolTip = value; }
		}

		/// <summary>
		/// The tip shown over the linked caption.
		/// </summary>
		[Category("Behavior"), DefaultValue("")]
		public string ToolTipTextForLinkLabel
		{
			get { return m_LinkToolTipText; }
			set { m_LinkToolTipText = value == null ? string.Empty : value; }
		}

		/// <summary>
		/// The x position where the caption text ends, in the panel's coordinates.
		/// </summary>
		[Browsable(false)]
		public int TextEndPos
		{
			get
			{
				int nLeft = m_nRadius / 2 + 2;
				using (Graphics g = this.CreateGraphics())
				{
					return nLeft + (int)Math.Ceiling(g.MeasureString(this.Text, this.Font).Width);
				}
			}
		}

		/// <summary>
		/// Gets or sets the RALVONOContextMenu shown on a right click.
		/// </summary>
		[Browsable(false), Category("Behavior"), DefaultValue(null)]
		public RALVONOContextMenu LMSContextMenu
		{
			get { return m_ContextMenu; }
			set { m_ContextMenu = value; }
		}

		/// <summary>
		/// The same menu as LMSContextMenu, under the library's second prefix.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public RALVONOContextMenu RALVONOContextMenu
		{
			get { return m_ContextMenu; }
			set { m_ContextMenu = value; }
		}
		#endregion
	}
}
