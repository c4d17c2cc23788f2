using System;
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.General;

namespace VelmeTro.GUI
{
	/// <summary>
	/// Shows two views side by side, each under a caption, with three tool bar strips around them
	/// (left, right, bottom). The derived class builds its views in InitializeLeftView and
	/// InitializeRightView, hands them over through LeftView and RightView and places its tool bars
	/// in ToolBarRectLeft, ToolBarRectRight and ToolBarRectBottom.
	/// </summary>
	public abstract class LMSImageToolViewer : UserControl
	{
		#region Member
		private const int m_LeftSpace = 50;
		private const int m_TopSpace = 32;
		private const int m_BottomSpace = 32;
		private const int m_RightSpace = 74;
		/// <summary>Space between the two views in double mode.</summary>
		private const int m_ViewGap = 4;

		private Control m_LeftView = null;
		private Control m_RightView = null;
		private LMSLabel m_LeftViewLabel;
		private LMSLabel m_RightViewLabel;
		private EnumDisplayMode m_DisplayMode = EnumDisplayMode.eDouble;
		#endregion

		#region Constructor
		protected LMSImageToolViewer()
		{
			LMSColor color = new LMSColor(Enabled);
			BackColor = color.GetBlackBlue();
			m_LeftViewLabel = CreateLabel(color);
			m_RightViewLabel = CreateLabel(color);
			Controls.Add(m_LeftViewLabel);
			Controls.Add(m_RightViewLabel);
		}

		private static LMSLabel CreateLabel(LMSColor color)
		{
			LMSLabel label = new LMSLabel();
			label.TextAlign = ContentAlignment.MiddleCenter;
			label.BackColor = color.GetBlackBlue();
			label.ForeColor = color.GetWhite();
			return label;
		}
		#endregion

		#region Views
		/// <summary>Builds the left view and sets LeftView.</summary>
		protected abstract void InitializeLeftView();
		/// <summary>Builds the right view and sets RightView.</summary>
		protected abstract void InitializeRightView();
		/// <summary>Drops the derived class's references to the left view.</summary>
		protected abstract void DisposeOfLeftView();
		/// <summary>Drops the derived class's references to the right view.</summary>
		protected abstract void DisposeOfRightView();

		/// <summary>
		/// The control shown in the left view area; setting it replaces the former one.
		/// </summary>
		public Control LeftView
		{
			get { return m_LeftView; }
			set
			{
				m_LeftView = ReplaceView(m_LeftView, value);
				LayoutViews(true);
			}
		}

		/// <summary>
		/// The control shown in the right view area; setting it replaces the former one.
		/// </summary>
		public Control RightView
		{
			get { return m_RightView; }
			set
			{
				m_RightView = ReplaceView(m_RightView, value);
				LayoutViews(true);
			}
		}

		private Control ReplaceView(Control oldView, Control newView)
		{
			if (oldView != null && oldView != newView)
				Controls.Remove(oldView);
			if (newView != null && !Controls.Contains(newView))
				Controls.Add(newView);
			return newView;
		}

		/// <summary>The caption above the left view.</summary>
		public string LeftViewLabel
		{
			get { return m_LeftViewLabel.Text; }
			set { m_LeftViewLabel.Text = value; }
		}

		/// <summary>The caption above the right view.</summary>
		public string RightViewLabel
		{
			get { return m_RightViewLabel.Text; }
			set { m_RightViewLabel.Text = value; }
		}

		/// <summary>
		/// eSingleLeft shows only the left view over the whole area, eSingleRight only the right
		/// one, eDouble both side by side.
		/// </summary>
		public EnumDisplayMode DisplayMode
		{
			get { return m_DisplayMode; }
			set
			{
				m_DisplayMode = value;
				LayoutViews(true);
			}
		}
		#endregion

		#region Layout
		/// <summary>The area of both views, between the three strips and below the captions.</summary>
		private Rectangle ViewArea
		{
			get
			{
				return new Rectangle(m_LeftSpace, m_TopSpace,
					Math.Max(0, ClientSize.Width - m_LeftSpace - m_RightSpace),
					Math.Max(0, ClientSize.Height - m_TopSpace - m_BottomSpace));
			}
		}

		/// <summary>Client rectangle of the left tool bar strip.</summary>
		public Rectangle ToolBarRectLeft
		{
			get
			{
				Rectangle area = ViewArea;
				return new Rectangle(2, area.Top, m_LeftSpace - 2, area.Height);
			}
		}

		/// <summary>Client rectangle of the right tool bar strip.</summary>
		public Rectangle ToolBarRectRight
		{
			get
			{
				Rectangle area = ViewArea;
				return new Rectangle(area.Right + 1, area.Top, m_RightSpace - 1, Math.Max(0, area.Height - 1));
			}
		}

		/// <summary>Client rectangle of the bottom tool bar strip, as wide as the view area.</summary>
		public Rectangle ToolBarRectBottom
		{
			get
			{
				Rectangle area = ViewArea;
				return new Rectangle(area.Left, area.Bottom + 1, Math.Max(0, area.Width - 1), m_BottomSpace - 3);
			}
		}

		/// <summary>
		/// Places captions and views by DisplayMode; with bSetVisibility the views are shown or
		/// hidden by it too, else they keep the visibility the derived class gave them.
		/// </summary>
		private void LayoutViews(bool bSetVisibility)
		{
			Rectangle area = ViewArea;
			bool bLeft = (m_DisplayMode & (EnumDisplayMode.eSingleLeft | EnumDisplayMode.eDouble)) != 0;
			bool bRight = (m_DisplayMode & (EnumDisplayMode.eSingleRight | EnumDisplayMode.eDouble)) != 0;
			Rectangle leftRect = area;
			Rectangle rightRect = area;
			if (bLeft && bRight)
			{
				int half = Math.Max(0, (area.Width - m_ViewGap) / 2);
				leftRect = new Rectangle(area.Left, area.Top, half, area.Height);
				rightRect = new Rectangle(area.Right - half, area.Top, half, area.Height);
			}
			PlaceView(m_LeftView, m_LeftViewLabel, leftRect, bLeft, bSetVisibility);
			PlaceView(m_RightView, m_RightViewLabel, rightRect, bRight, bSetVisibility);
		}

		private void PlaceView(Control view, LMSLabel label, Rectangle rect, bool bShown, bool bSetVisibility)
		{
			label.Bounds = new Rectangle(rect.Left, 1, rect.Width, m_TopSpace - 2);
			label.Visible = bShown;
			if (view != null)
			{
				view.Bounds = rect;
				if (bSetVisibility || !bShown)
					view.Visible = bShown;
			}
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			LayoutViews(false);
		}
		#endregion
	}
}
