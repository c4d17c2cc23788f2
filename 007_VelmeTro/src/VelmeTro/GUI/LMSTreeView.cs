using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.General;
using VelmeTro.Win32;

namespace VelmeTro.GUI
{
	/// <summary>
	/// Tree view in the scheme's style. It can report a click on the selected node again as
	/// AfterSelect, keep its nodes from collapsing, scroll by whole rows on request, and passes
	/// its mouse events on as Internal... events for the combo box that hosts it.
	/// </summary>
	[ToolboxItem(true)]
	public class LMSTreeView : TreeView
	{
		#region Attributes
		private bool				m_bAllowAfterSelectIfSelected = true;
		private bool				m_bCollapsible = true;
		private int					m_nComboRadius = 18;
		private Color				m_BorderColor = LMSColor.DustyGray;
		private SystemImageList		m_SystemImageList = null;
		private RALVONOContextMenu	m_ContextMenu = null;
		#endregion

		#region Events
		public event MouseEventHandler InternalMouseDown;
		public event MouseEventHandler InternalMouseMove;
		public event MouseEventHandler InternalMouseWheel;
		#endregion

		public LMSTreeView()
		{
			this.Font = FontHelper.GetUnivers57Font(8, FontStyle.Regular);
		}

		#region Mouse
		protected override void OnMouseDown(MouseEventArgs e)
		{
			TreeNode selected = this.SelectedNode;
			base.OnMouseDown(e);
			// A click on the node that is already selected selects nothing new; report it anyway
			// when asked to.
			TreeNode node = this.GetNodeAt(e.X, e.Y);
			if (m_bAllowAfterSelectIfSelected && node != null && node == selected && e.Button == MouseButtons.Left)
				OnAfterSelect(new TreeViewEventArgs(node, TreeViewAction.ByMouse));
			if (InternalMouseDown != null)
				InternalMouseDown(this, e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (InternalMouseMove != null)
				InternalMouseMove(this, e);
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			if (InternalMouseWheel != null)
				InternalMouseWheel(this, e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (e.Button == MouseButtons.Right && m_ContextMenu != null)
				m_ContextMenu.Show(this, new Point(e.X, e.Y));
		}

		protected override void OnBeforeCollapse(TreeViewCancelEventArgs e)
		{
			if (!m_bCollapsible)
				e.Cancel = true;
			base.OnBeforeCollapse(e);
		}

		/// <summary>
		/// Scrolls by one row: up for a wheel turned away from the user, else down.
		/// </summary>
		public void SendMouseWheelEvent(object sender, MouseEventArgs e)
		{
			TreeNode top = this.TopNode;
			if (top == null)
				return;
			TreeNode next = e.Delta > 0 ? top.PrevVisibleNode : top.NextVisibleNode;
			if (next != null)
				this.TopNode = next;
		}
		#endregion

		#region Properties
		/// <summary>Whether a click on the selected node raises AfterSelect again.</summary>
		[Category("Behavior"), DefaultValue(true)]
		public bool AllowAfterSelectIfSelected
		{
			get { return m_bAllowAfterSelectIfSelected; }
			set { m_bAllowAfterSelectIfSelected = value; }
		}

		/// <summary>Whether nodes can be collapsed; a tree that cannot shows all its nodes.</summary>
		[Category("Behavior"), DefaultValue(true)]
		public bool Collapsible
		{
			get { return m_bCollapsible; }
			set { m_bCollapsible = value; if (!value) ExpandAll(); }
		}

		/// <summary>Whether the tree scrolls with a scroll bar.</summary>
		[Category("Appearance"), DefaultValue(true)]
		public bool IsVScrollVisible
		{
			get { return this.Scrollable; }
			set { this.Scrollable = value; }
		}

		/// <summary>Whether a node's full text shows as a tool tip.</summary>
		[Category("Behavior"), DefaultValue(false)]
		public bool UseDefaultToolTips
		{
			get { return this.ShowNodeToolTips; }
			set { this.ShowNodeToolTips = value; }
		}

		/// <summary>Corner radius of the drop-down frame of a hosting combo box.</summary>
		[Category("Appearance"), DefaultValue(18)]
		public int ComboRadius
		{
			get { return m_nComboRadius; }
			set { m_nComboRadius = value; }
		}

		/// <summary>Colour of the frame a hosting drop-down draws around the tree.</summary>
		[Category("Appearance")]
		public Color BorderColor
		{
			get { return m_BorderColor; }
			set { m_BorderColor = value; }
		}

		/// <summary>System icons for the nodes; their icons replace the ImageList.</summary>
		[Browsable(false)]
		public SystemImageList SystemImageList
		{
			get { return m_SystemImageList; }
			set
			{
				m_SystemImageList = value;
				if (value != null)
					this.ImageList = value.ImageList;
			}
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
