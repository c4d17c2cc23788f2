using System;
using VelmeTro.Collections;

namespace VelmeTro.SubControls
{
	/// <summary>
	/// What changed in a list view, its items, sub items or columns.
	/// </summary>
	public enum ChangedTypes
	{
		/// <summary>Requests a general redraw when the change is not tied to one item.</summary>
		GeneralInvalidate,
		SubItemChanged,
		SubItemCollectionChanged,
		ItemChanged,
		ItemCollectionChanged,
		ColumnChanged,
		ColumnCollectionChanged,
		FocusedChanged,
		SelectionChanged,
		/// <summary>The user typed a new text into a cell and submitted it.</summary>
		TextInput,
		// Other spellings of the selection change.
		Selected = SelectionChanged,
		IsSelected = SelectionChanged
	}

	/// <summary>
	/// Raised with one ChangedTypes value and the column, item and sub item concerned, any of
	/// which may be null.
	/// </summary>
	public delegate void ChangedEventHandler(object source, ChangedEventArgs e);

	/// <summary>
	/// The kind of a change and the column, item and sub item it concerns.
	/// </summary>
	public class ChangedEventArgs : EventArgs
	{
		private ChangedTypes	m_ctType;
		private GLColumn		m_Column;
		private GLItem			m_Item;
		private GLSubItem		m_SubItem;

		public ChangedEventArgs(ChangedTypes ctType, GLColumn column, GLItem item, GLSubItem subItem)
		{
			m_ctType = ctType;
			m_Column = column;
			m_Item = item;
			m_SubItem = subItem;
		}

		public ChangedTypes ChangedType	{ get { return m_ctType; } }
		public GLColumn Column			{ get { return m_Column; } }
		public GLItem Item				{ get { return m_Item; } }
		public GLSubItem SubItem		{ get { return m_SubItem; } }
	}

	/// <summary>
	/// A click on a cell of a list view: the row and the column clicked, -1 for none.
	/// </summary>
	public class ClickEventArgs : EventArgs
	{
		private int m_nItemIndex;
		private int m_nColumnIndex;

		public ClickEventArgs(int nItemIndex, int nColumnIndex)
		{
			m_nItemIndex = nItemIndex;
			m_nColumnIndex = nColumnIndex;
		}

		public int ItemIndex	{ get { return m_nItemIndex; } }
		public int ColumnIndex	{ get { return m_nColumnIndex; } }
	}
}
