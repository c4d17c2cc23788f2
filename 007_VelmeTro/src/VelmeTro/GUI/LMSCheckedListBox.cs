using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.BaseControls;

namespace VelmeTro.GUI
{
	/// <summary>
	/// Checked list box of the library, VisibleItems rows high; its mouse moves are also passed
	/// on as InternalMouseMove, as the other list controls of the library do.
	/// </summary>
	[ToolboxItem(true)]
	public class LMSCheckedListBox : BaseCheckedListBox
	{
		private int					m_nVisibleItems = 8;
		private RALVONOContextMenu	m_ContextMenu = null;

		public event MouseEventHandler InternalMouseMove;

		public LMSCheckedListBox()
		{
			this.IntegralHeight = false;
		}

		/// <summary>
		/// Shows the text as the tip of the list through the tool tip.
		/// </summary>
		public void SetToolTip(ToolTip toolTip, string strText)
		{
			toolTip.SetToolTip(this, strText);
		}

		/// <summary>
		/// The tip the tool tip shows for the list.
		/// </summary>
		public string GetToolTip(ToolTip toolTip)
		{
			return toolTip.GetToolTip(this);
		}

		/// <summary>
		/// Sets the height to VisibleItems rows.
		/// </summary>
		public void UpdateAutoSize()
		{
			this.Height = m_nVisibleItems * this.ItemHeight + (this.Height - this.ClientSize.Height);
		}

		/// <summary>Number of rows the control is high.</summary>
		[Category("Behavior"), DefaultValue(8)]
		public int VisibleItems
		{
			get { return m_nVisibleItems; }
			set
			{
				m_nVisibleItems = Math.Max(1, value);
				UpdateAutoSize();
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (InternalMouseMove != null)
				InternalMouseMove(this, e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (e.Button == MouseButtons.Right && m_ContextMenu != null)
				m_ContextMenu.Show(this, new Point(e.X, e.Y));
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
	}
}
