using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace VelmeTro.GUI
{
	/// <summary>
	/// Horizontal scroll bar of the library; BackroundColor is the colour of its track.
	/// </summary>
	[ToolboxItem(true)]
	public class LMSHScrollBar : HScrollBar
	{
		private RALVONOContextMenu m_ContextMenu = null;

		[Category("Appearance")]
		public Color BackroundColor
		{
			get { return this.BackColor; }
			set { this.BackColor = value; }
		}

		[Browsable(false), DefaultValue(null)]
		public RALVONOContextMenu LMSContextMenu
		{
			get { return m_ContextMenu; }
			set { m_ContextMenu = value; }
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (e.Button == MouseButtons.Right && m_ContextMenu != null)
				m_ContextMenu.Show(this, new Point(e.X, e.Y));
		}
	}

	/// <summary>
	/// Vertical scroll bar of the library; BackroundColor is the colour of its track.
	/// </summary>
	[ToolboxItem(true)]
	public class LMSVScrollBar : VScrollBar
	{
		private RALVONOContextMenu m_ContextMenu = null;

		[Category("Appearance")]
		public Color BackroundColor
		{
			get { return this.BackColor; }
			set { this.BackColor = value; }
		}

		[Browsable(false), DefaultValue(null)]
		public RALVONOContextMenu LMSContextMenu
		{
			get { return m_ContextMenu; }
			set { m_ContextMenu = value; }
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (e.Button == MouseButtons.Right && m_ContextMenu != null)
				m_ContextMenu.Show(this, new Point(e.X, e.Y));
		}
	}
}
