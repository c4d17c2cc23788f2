using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace VelmeTro.GUI
{
	/// <summary>
	/// A tree view in which several nodes can be selected: a click selects one node, a click
	/// with Ctrl adds a node to the selection or takes it out. Selections holds the selected
	/// nodes in the order they were selected; they are shown highlighted.
	/// </summary>
	[ToolboxItem(true)]
	public class LMSMultipleSelectTreeView : LMSTreeView
	{
		private ArrayList m_Selections = new ArrayList();

		protected override void OnAfterSelect(TreeViewEventArgs e)
		{
			if (e.Node != null)
			{
				bool bControl = (Control.ModifierKeys & Keys.Control) != 0;
				if (bControl)
				{
					if (m_Selections.Contains(e.Node))
						m_Selections.Remove(e.Node);
					else
						m_Selections.Add(e.Node);
				}
				else
				{
					foreach (TreeNode node in m_Selections)
						Highlight(node, false);
					m_Selections.Clear();
					m_Selections.Add(e.Node);
				}
				foreach (TreeNode node in m_Selections)
					Highlight(node, true);
				if (bControl && !m_Selections.Contains(e.Node))
					Highlight(e.Node, false);
			}
			base.OnAfterSelect(e);
		}

		private void Highlight(TreeNode node, bool bSelected)
		{
			node.BackColor = bSelected ? SystemColors.Highlight : this.BackColor;
			node.ForeColor = bSelected ? SystemColors.HighlightText : this.ForeColor;
		}

		/// <summary>The selected nodes, in the order they were selected.</summary>
		[Browsable(false)]
		public ArrayList Selections
		{
			get { return m_Selections; }
		}
	}
}
