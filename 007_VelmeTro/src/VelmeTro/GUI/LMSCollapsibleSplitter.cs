using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.Drawing;
using VelmeTro.General;

namespace VelmeTro.GUI
{
	/// <summary>
	/// Whether the control beside a collapsible splitter is shown.
	/// </summary>
	public enum SplitterState
	{
		Collapsed,
		Expanded,
		// Other spellings: pushed to the left it hides the control; to the right, or locked,
		// the control stays shown.
		Left = Collapsed,
		Right = Expanded,
		Locked = Expanded
	}

	/// <summary>
	/// The look of the grip of a collapsible splitter.
	/// </summary>
	public enum VisualStyles
	{
		Default,
		Mozilla,
		XP,
		Win9x,
		OfficeXP,
		Encompass
	}

	/// <summary>
	/// Splitter with a grip in its middle: a click on the grip hides the control it splits off
	/// (ControlToHide) or shows it again, and SplitterStateChanged reports it. With
	/// ExpandParentForm the form grows and shrinks by the control's width instead of the other
	/// controls taking the room.
	/// </summary>
	[ToolboxItem(true)]
	[Designer(typeof(CollapsibleSplitterDesigner))]
	public class LMSCollapsibleSplitter : Splitter
	{
		#region Attributes
		private const int			m_nGripLength = 80;
		private Control				m_ControlToHide = null;
		private SplitterState		m_State = SplitterState.Expanded;
		private VisualStyles		m_VisualStyle = VisualStyles.Default;
		private bool				m_bExpandParentForm = false;
		private bool				m_bUseAnimations = false;
		private int					m_nAnimationDelay = 20;
		private int					m_nAnimationStep = 20;
		private bool				m_bBorderStyle3D = false;
		private bool				m_bScaling = false;
		private bool				m_bScalingWithoutControl = false;
		private RALVONOContextMenu	m_ContextMenu = null;
		#endregion

		/// <summary>Raised when the control was collapsed or expanded.</summary>
		public event EventHandler SplitterStateChanged;

		public LMSCollapsibleSplitter()
		{
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw, true);
		}

		#region Collapse and expand
		/// <summary>
		/// The area of the grip in the middle of the splitter.
		/// </summary>
		private Rectangle GripRectangle
		{
			get
			{
				bool bVertical = this.Dock == DockStyle.Left || this.Dock == DockStyle.Right;
				return bVertical
					? new Rectangle(0, (this.Height - m_nGripLength) / 2, this.Width, m_nGripLength)
					: new Rectangle((this.Width - m_nGripLength) / 2, 0, m_nGripLength, this.Height);
			}
		}

		/// <summary>
		/// Whether the mouse is over the grip, where a click collapses or expands.
		/// </summary>
		[Browsable(false)]
		public bool IsInCollapseRegion
		{
			get { return GripRectangle.Contains(this.PointToClient(Control.MousePosition)); }
		}

		/// <summary>
		/// Collapses the control if it is shown, shows it if it is collapsed.
		/// </summary>
		public void ToggleState()
		{
			State = m_State == SplitterState.Expanded ? SplitterState.Collapsed : SplitterState.Expanded;
		}

		private void ApplyState()
		{
			if (m_ControlToHide == null)
				return;
			bool bVisible = m_State == SplitterState.Expanded;
			if (m_ControlToHide.Visible == bVisible)
				return;
			Form form = this.FindForm();
			bool bVertical = this.Dock == DockStyle.Left || this.Dock == DockStyle.Right;
			int nSize = bVertical ? m_ControlToHide.Width : m_ControlToHide.Height;
			m_ControlToHide.Visible = bVisible;
			if (m_bExpandParentForm && form != null && form.WindowState == FormWindowState.Normal)
			{
				if (bVertical)
					form.Width += bVisible ? nSize : -nSize;
				else
					form.Height += bVisible ? nSize : -nSize;
			}
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			Point pt = this.PointToClient(Control.MousePosition);
			if (m_ControlToHide != null && GripRectangle.Contains(pt))
				ToggleState();
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (e.Button == MouseButtons.Right && m_ContextMenu != null)
				m_ContextMenu.Show(this, new Point(e.X, e.Y));
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			LMSColor colors = new LMSColor(this.Enabled);
			using (Brush back = new SolidBrush(this.BackColor))
			{
				g.FillRectangle(back, this.ClientRectangle);
			}
			if (m_bBorderStyle3D)
				ControlPaint.DrawBorder3D(g, this.ClientRectangle, Border3DStyle.Etched);
			Rectangle rGrip = GripRectangle;
			using (Brush grip = new SolidBrush(colors.GetColor(LMSColor.DustyGray)))
			{
				g.FillRectangle(grip, rGrip);
			}
			// The arrow points the way the control goes on a click.
			bool bVertical = this.Dock == DockStyle.Left || this.Dock == DockStyle.Right;
			bool bTowardsControl = m_State == SplitterState.Collapsed;
			bool bLeftOrUp = (this.Dock == DockStyle.Left || this.Dock == DockStyle.Top) != bTowardsControl;
			int cx = rGrip.X + rGrip.Width / 2;
			int cy = rGrip.Y + rGrip.Height / 2;
			Point[] arrow = bVertical
				? (bLeftOrUp ? new Point[] { new Point(cx + 2, cy - 4), new Point(cx + 2, cy + 4), new Point(cx - 2, cy) }
							 : new Point[] { new Point(cx - 2, cy - 4), new Point(cx - 2, cy + 4), new Point(cx + 2, cy) })
				: (bLeftOrUp ? new Point[] { new Point(cx - 4, cy + 2), new Point(cx + 4, cy + 2), new Point(cx, cy - 2) }
							 : new Point[] { new Point(cx - 4, cy - 2), new Point(cx + 4, cy - 2), new Point(cx, cy + 2) });
			using (Brush b = new SolidBrush(colors.GetWhite()))
			{
				g.FillPolygon(b, arrow);
			}
		}
		#endregion

		#region Properties
		/// <summary>The control that is collapsed and expanded.</summary>
		[Category("Collapsing Options"), DefaultValue(null)]
		public Control ControlToHide
		{
			get { return m_ControlToHide; }
			set { m_ControlToHide = value; }
		}

		/// <summary>
		/// Gets or sets whether the control is shown; a change raises SplitterStateChanged.
		/// </summary>
		[Browsable(false)]
		public SplitterState State
		{
			get { return m_State; }
			set
			{
				if (m_State == value)
					return;
				m_State = value;
				ApplyState();
				this.Invalidate();
				if (SplitterStateChanged != null)
					SplitterStateChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>Whether the splitter is collapsed.</summary>
		[Browsable(false)]
		public bool IsCollapsed
		{
			get { return m_State == SplitterState.Collapsed; }
		}

		[Category("Collapsing Options"), DefaultValue(VisualStyles.Default)]
		public VisualStyles VisualStyle
		{
			get { return m_VisualStyle; }
			set { m_VisualStyle = value; Invalidate(); }
		}

		/// <summary>Whether the form grows and shrinks with the control.</summary>
		[Category("Collapsing Options"), DefaultValue(false)]
		public bool ExpandParentForm
		{
			get { return m_bExpandParentForm; }
			set { m_bExpandParentForm = value; }
		}

		[Category("Collapsing Options"), DefaultValue(false)]
		public bool UseAnimations
		{
			get { return m_bUseAnimations; }
			set { m_bUseAnimations = value; }
		}

		[Category("Collapsing Options"), DefaultValue(20)]
		public int AnimationDelay
		{
			get { return m_nAnimationDelay; }
			set { m_nAnimationDelay = value; }
		}

		[Category("Collapsing Options"), DefaultValue(20)]
		public int AnimationStep
		{
			get { return m_nAnimationStep; }
			set { m_nAnimationStep = value; }
		}

		/// <summary>Whether the splitter has an etched 3D border.</summary>
		[Category("Appearance"), DefaultValue(false)]
		public bool BorderStyle3D
		{
			get { return m_bBorderStyle3D; }
			set { m_bBorderStyle3D = value; Invalidate(); }
		}

		[Category("Collapsing Options"), DefaultValue(false)]
		public bool Scaling
		{
			get { return m_bScaling; }
			set { m_bScaling = value; }
		}

		[Category("Collapsing Options"), DefaultValue(false)]
		public bool ScalingWithoutControl
		{
			get { return m_bScalingWithoutControl; }
			set { m_bScalingWithoutControl = value; }
		}

		[Browsable(false), DefaultValue(null)]
		public RALVONOContextMenu LMSContextMenu
		{
			get { return m_ContextMenu; }
			set { m_ContextMenu = value; }
		}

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
