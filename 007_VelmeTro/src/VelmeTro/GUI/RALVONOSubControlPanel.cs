using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.General;

namespace VelmeTro.GUI
{
	/// <summary>
	/// A panel with a caption line inside a larger control. A click on the caption folds the
	/// panel to its caption or unfolds it (Expanded); a Dragable panel is moved by its caption.
	/// With DockBelowControl it stays just below that control when the control moves or changes
	/// its size. RowCount, when set, makes the unfolded panel that many rows of controls high.
	/// </summary>
	[ToolboxItem(true)]
	public class RALVONOSubControlPanel : RALVONOPanel
	{
		#region Attributes
		/// <summary>The height of the caption line.</summary>
		private const int	CaptionHeight = 18;
		/// <summary>The height of one row of controls.</summary>
		private const int	RowHeight = 24;

		private string		m_Caption = string.Empty;
		private bool		m_bExpanded = true;
		private bool		m_bDragable = false;
		private int			m_nRowCount = 0;
		private int			m_nExpandedHeight = 0;
		private Control		m_DockBelowControl = null;
		private Point		m_DragStart = Point.Empty;
		private bool		m_bDragging = false;
		#endregion

		public RALVONOSubControlPanel()
		{
			this.SetStyle(ControlStyles.ResizeRedraw, true);
			this.Font = FontHelper.GetUnivers57Font(8, FontStyle.Bold);
		}

		#region Layout
		private void DockBelow(object sender, EventArgs e)
		{
			if (m_DockBelowControl != null)
				this.Location = new Point(this.Left, m_DockBelowControl.Bottom + 2);
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			if (m_bExpanded && this.Height > CaptionHeight)
				m_nExpandedHeight = this.Height;
		}
		#endregion

		#region Mouse
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (e.Button == MouseButtons.Left && e.Y < CaptionHeight)
			{
				m_DragStart = e.Location;
				m_bDragging = false;
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (!m_bDragable || e.Button != MouseButtons.Left || m_DragStart == Point.Empty)
				return;
			Size drag = SystemInformation.DragSize;
			if (m_bDragging || Math.Abs(e.X - m_DragStart.X) > drag.Width || Math.Abs(e.Y - m_DragStart.Y) > drag.Height)
			{
				m_bDragging = true;
				this.Location = new Point(this.Left + e.X - m_DragStart.X, this.Top + e.Y - m_DragStart.Y);
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (e.Button == MouseButtons.Left && m_DragStart != Point.Empty && !m_bDragging)
				Expanded = !m_bExpanded;
			m_DragStart = Point.Empty;
			m_bDragging = false;
		}
		#endregion

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			LMSColor colors = new LMSColor(this.Enabled);
			using (Brush text = new SolidBrush(colors.GetColor(this.ForeColor)))
			using (Pen line = new Pen(colors.GetColor(LMSColor.DustyGray)))
			{
				e.Graphics.DrawString(m_Caption, this.Font, text, 4, 2);
				e.Graphics.DrawLine(line, 2, CaptionHeight - 1, this.Width - 3, CaptionHeight - 1);
			}
		}

		#region Properties
		[Category("Appearance"), DefaultValue("")]
		public string Caption
		{
			get { return m_Caption; }
			set { m_Caption = value ?? string.Empty; Invalidate(); }
		}

		/// <summary>Whether the panel shows its controls (unfolded) or only its caption.</summary>
		[Category("Behavior"), DefaultValue(true)]
		public bool Expanded
		{
			get { return m_bExpanded; }
			set
			{
				if (value == m_bExpanded)
					return;
				if (!value)
					m_nExpandedHeight = this.Height;
				m_bExpanded = value;
				this.Height = value ? Math.Max(CaptionHeight, m_nExpandedHeight) : CaptionHeight;
			}
		}

		/// <summary>Whether the panel can be moved by dragging its caption.</summary>
		[Category("Behavior"), DefaultValue(false)]
		public bool Dragable
		{
			get { return m_bDragable; }
			set { m_bDragable = value; }
		}

		/// <summary>The number of rows of controls the unfolded panel is high; 0 keeps its height.</summary>
		[Category("Layout"), DefaultValue(0)]
		public int RowCount
		{
			get { return m_nRowCount; }
			set
			{
				m_nRowCount = Math.Max(0, value);
				if (m_nRowCount > 0)
				{
					m_nExpandedHeight = CaptionHeight + m_nRowCount * RowHeight;
					if (m_bExpanded)
						this.Height = m_nExpandedHeight;
				}
			}
		}

		/// <summary>The control the panel stays just below.</summary>
		[Category("Layout"), DefaultValue(null)]
		public Control DockBelowControl
		{
			get { return m_DockBelowControl; }
			set
			{
				if (m_DockBelowControl != null)
				{
					m_DockBelowControl.LocationChanged -= new EventHandler(DockBelow);
					m_DockBelowControl.SizeChanged -= new EventHandler(DockBelow);
				}
				m_DockBelowControl = value;
				if (m_DockBelowControl != null)
				{
					m_DockBelowControl.LocationChanged += new EventHandler(DockBelow);
					m_DockBelowControl.SizeChanged += new EventHandler(DockBelow);
					DockBelow(this, EventArgs.Empty);
				}
			}
		}
		#endregion
	}
}
