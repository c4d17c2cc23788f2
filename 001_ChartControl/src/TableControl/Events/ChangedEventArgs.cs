/*
 * Carries one change notification: the kind of change, plus the column, row and sub item it
 * concerns. Any of the three items may be null, as they are for collection-wide changes. The kind
 * is fixed at construction, while the items stay settable.
 */
using System;
using TableControl.Items;

namespace TableControl.Events
{
	public class ChangedEventArgs : EventArgs
	{
		private CLColumnItem  m_ColumnItem;
		private CLRowItem m_RowItem;
		private CLSubItem m_SubItem;
		private ChangedTypes m_ctType;

		public ChangedEventArgs(ChangedTypes ctType,
			   CLColumnItem columnItem,
		       CLRowItem rowItem,
			   CLSubItem subItem)
		{
			m_ColumnItem = columnItem;
			m_RowItem = rowItem;
			m_SubItem = subItem;
			m_ctType = ctType;
		}

		public CLColumnItem Column
		{
			get {return m_ColumnItem;}
			set {m_ColumnItem = value;}
		}
		
		public CLRowItem Item
		{
			get {return m_RowItem;}
			set {m_RowItem = value;}
		}

		public CLSubItem SubItem
		{
			get {return m_SubItem;}
			set {m_SubItem = value;}
		}

		public ChangedTypes ChangedType
		{
			get {return m_ctType;}
		}
	}
}
