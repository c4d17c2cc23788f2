using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using VelmeTro.GUI;
using VelmeTro.SubControls;

namespace VelmeTro.Collections
{
	/// <summary>
	/// A column of an LMSListView: its header text, width and alignment, whether its cells sort
	/// as numbers, and the editor a click on one of its cells opens.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class GLColumn
	{
		#region Attributes
		private string						m_Text = string.Empty;
		private string						m_Name = string.Empty;
		private int							m_nWidth = 100;
		private ContentAlignment			m_TextAlignment = ContentAlignment.MiddleLeft;
		private GLActivatedEmbeddedTypes	m_ActivatedEmbeddedType = GLActivatedEmbeddedTypes.None;
		private bool						m_bNumericSort = false;
		private bool						m_bCheckBoxes = false;
		private int							m_nImageIndex = -1;
		internal LMSListView				m_ListView = null;
		#endregion

		public GLColumn()
		{
		}

		public GLColumn(string strText)
		{
			m_Text = strText == null ? string.Empty : strText;
		}

		private void Changed()
		{
			if (m_ListView != null)
				m_ListView.Invalidate();
		}

		#region Properties
		/// <summary>The header text.</summary>
		public string Text
		{
			get { return m_Text; }
			set { m_Text = value == null ? string.Empty : value; Changed(); }
		}

		public string Name
		{
			get { return m_Name; }
			set { m_Name = value == null ? string.Empty : value; }
		}

		/// <summary>The width in pixels; never below 0.</summary>
		public int Width
		{
			get { return m_nWidth; }
			set { m_nWidth = Math.Max(0, value); Changed(); }
		}

		/// <summary>The alignment of the header text and of the cells below it.</summary>
		public ContentAlignment TextAlignment
		{
			get { return m_TextAlignment; }
			set { m_TextAlignment = value; Changed(); }
		}

		/// <summary>The editor a click on a cell of the column opens; None edits nothing.</summary>
		public GLActivatedEmbeddedTypes ActivatedEmbeddedType
		{
			get { return m_ActivatedEmbeddedType; }
			set { m_ActivatedEmbeddedType = value; }
		}

		/// <summary>Whether the cells sort by their numeric value instead of their text.</summary>
		public bool NumericSort
		{
			get { return m_bNumericSort; }
			set { m_bNumericSort = value; }
		}

		/// <summary>Whether the cells show a check box before their text.</summary>
		public bool CheckBoxes
		{
			get { return m_bCheckBoxes; }
			set { m_bCheckBoxes = value; Changed(); }
		}

		/// <summary>The picture of the list's ImageList drawn in the header; -1 for none.</summary>
		public int ImageIndex
		{
			get { return m_nImageIndex; }
			set { m_nImageIndex = value; Changed(); }
		}
		#endregion
	}

	/// <summary>
	/// A cell of a row: its text and back colour. A change raises ChangedEvent and is passed on
	/// to the row.
	/// </summary>
	public class GLSubItem
	{
		#region Attributes
		private string		m_Text = string.Empty;
		private Color		m_BackColor = Color.Empty;
		private bool		m_bChecked = false;
		internal GLItem		m_Item = null;
		#endregion

		/// <summary>Raised when the text changes or the cell is selected.</summary>
		public event ChangedEventHandler ChangedEvent;

		public GLSubItem()
		{
		}

		internal void OnChanged(ChangedTypes ctType)
		{
			ChangedEventArgs e = new ChangedEventArgs(ctType, null, m_Item, this);
			if (ChangedEvent != null)
				ChangedEvent(this, e);
			if (m_Item != null)
				m_Item.OnSubItemChanged(e);
		}

		/// <summary>Sets the text as typed by the user: raises TextInput instead of SubItemChanged.</summary>
		internal void SetTextInput(string strText)
		{
			m_Text = strText == null ? string.Empty : strText;
			OnChanged(ChangedTypes.TextInput);
		}

		#region Properties
		public string Text
		{
			get { return m_Text; }
			set
			{
				string strText = value == null ? string.Empty : value;
				if (strText == m_Text)
					return;
				m_Text = strText;
				OnChanged(ChangedTypes.SubItemChanged);
			}
		}

		/// <summary>The back colour of the cell; Color.Empty takes the row's.</summary>
		public Color BackColor
		{
			get { return m_BackColor; }
			set { m_BackColor = value; OnChanged(ChangedTypes.GeneralInvalidate); }
		}

		/// <summary>The state of the check box of a column with CheckBoxes.</summary>
		public bool Checked
		{
			get { return m_bChecked; }
			set { m_bChecked = value; OnChanged(ChangedTypes.SubItemChanged); }
		}
		#endregion
	}

	/// <summary>
	/// The cells of a row, first to last column.
	/// </summary>
	public class GLSubItemCollection : CollectionBase
	{
		private GLItem m_Item;

		public GLSubItemCollection(GLItem item)
		{
			m_Item = item;
		}

		public GLSubItem this[int index]
		{
			get { return (GLSubItem)List[index]; }
		}

		public int Add(GLSubItem subItem)		{ return List.Add(subItem); }
		public int IndexOf(GLSubItem subItem)	{ return List.IndexOf(subItem); }

		protected override void OnInsertComplete(int index, object value)
		{
			((GLSubItem)value).m_Item = m_Item;
			m_Item.OnSubItemChanged(new ChangedEventArgs(ChangedTypes.SubItemCollectionChanged, null, m_Item, (GLSubItem)value));
		}

		protected override void OnRemoveComplete(int index, object value)
		{
			((GLSubItem)value).m_Item = null;
			m_Item.OnSubItemChanged(new ChangedEventArgs(ChangedTypes.SubItemCollectionChanged, null, m_Item, null));
		}
	}

	/// <summary>
	/// A row of an LMSListView: its cells, its selection and a free Tag. Changes of the row or
	/// of its cells raise ChangedEvent and reach the list's ItemChangedEvent.
	/// </summary>
	public class GLItem
	{
		#region Attributes
		private GLSubItemCollection	m_SubItems;
		private bool				m_bSelected = false;
		private Color				m_BackColor = Color.Empty;
		private object				m_Tag = null;
		internal LMSListView		m_ListView = null;
		#endregion

		/// <summary>Raised when the row is selected or deselected or one of its cells changes.</summary>
		public event ChangedEventHandler ChangedEvent;

		public GLItem()
		{
			m_SubItems = new GLSubItemCollection(this);
		}

		/// <summary>A row for the list view; it shows once it is added to the list's Items.</summary>
		public GLItem(LMSListView listView) : this()
		{
			m_ListView = listView;
		}

		internal void OnSubItemChanged(ChangedEventArgs e)
		{
			OnChanged(e);
		}

		private void OnChanged(ChangedEventArgs e)
		{
			if (ChangedEvent != null)
				ChangedEvent(this, e);
			if (m_ListView != null)
				m_ListView.OnItemChanged(e);
		}

		#region Properties
		/// <summary>The cells, one per column.</summary>
		public GLSubItemCollection SubItems
		{
			get { return m_SubItems; }
		}

		/// <summary>The text of the first cell; setting it on a row without cells adds one.</summary>
		public string Text
		{
			get { return m_SubItems.Count > 0 ? m_SubItems[0].Text : string.Empty; }
			set
			{
				if (m_SubItems.Count == 0)
					m_SubItems.Add(new GLSubItem());
				m_SubItems[0].Text = value;
			}
		}

		public bool Selected
		{
			get { return m_bSelected; }
			set
			{
				if (m_bSelected == value)
					return;
				m_bSelected = value;
				OnChanged(new ChangedEventArgs(ChangedTypes.SelectionChanged, null, this, null));
			}
		}

		/// <summary>The back colour of the row; Color.Empty takes the list's.</summary>
		public Color BackColor
		{
			get { return m_BackColor; }
			set { m_BackColor = value; OnChanged(new ChangedEventArgs(ChangedTypes.GeneralInvalidate, null, this, null)); }
		}

		public object Tag
		{
			get { return m_Tag; }
			set { m_Tag = value; }
		}
		#endregion
	}

	/// <summary>
	/// The columns of a list view.
	/// </summary>
	public class GLColumnCollection : CollectionBase
	{
		private LMSListView m_ListView;

		public GLColumnCollection(LMSListView listView)
		{
			m_ListView = listView;
		}

		public GLColumn this[int index]
		{
			get { return (GLColumn)List[index]; }
		}

		public int Add(GLColumn column)		{ return List.Add(column); }
		public int IndexOf(GLColumn column)	{ return List.IndexOf(column); }

		public void AddRange(GLColumn[] columns)
		{
			foreach (GLColumn column in columns)
				List.Add(column);
		}

		protected override void OnInsertComplete(int index, object value)
		{
			((GLColumn)value).m_ListView = m_ListView;
			m_ListView.Invalidate();
		}

		protected override void OnRemoveComplete(int index, object value)
		{
			((GLColumn)value).m_ListView = null;
			m_ListView.Invalidate();
		}
	}

	/// <summary>
	/// The rows of a list view, top to bottom.
	/// </summary>
	public class GLItemCollection : CollectionBase
	{
		private LMSListView m_ListView;

		public GLItemCollection(LMSListView listView)
		{
			m_ListView = listView;
		}

		public GLItem this[int index]
		{
			get { return (GLItem)List[index]; }
		}

		public int Add(GLItem item)					{ return List.Add(item); }

		/// <summary>Adds a row with one cell holding the text.</summary>
		public GLItem Add(string strText)
		{
			GLItem item = new GLItem(m_ListView);
			item.Text = strText;
			List.Add(item);
			return item;
		}

		public void Insert(int index, GLItem item)	{ List.Insert(index, item); }
		public void Remove(GLItem item)				{ List.Remove(item); }

		/// <summary>Removes the row at the index.</summary>
		public void Remove(int index)
		{
			RemoveAt(index);
		}

		/// <summary>The position of the row; -1 if it is not in the list.</summary>
		public int FindItemIndex(GLItem item)
		{
			return List.IndexOf(item);
		}

		/// <summary>Deselects every row.</summary>
		public void ClearSelection()
		{
			foreach (GLItem item in InnerList)
				item.Selected = false;
		}

		/// <summary>Puts the rows in the order given, without raising a change per row.</summary>
		internal void Reorder(GLItem[] items)
		{
			InnerList.Clear();
			InnerList.AddRange(items);
		}

		protected override void OnInsertComplete(int index, object value)
		{
			((GLItem)value).m_ListView = m_ListView;
			m_ListView.OnItemChanged(new ChangedEventArgs(ChangedTypes.ItemCollectionChanged, null, (GLItem)value, null));
		}

		protected override void OnRemoveComplete(int index, object value)
		{
			m_ListView.OnItemChanged(new ChangedEventArgs(ChangedTypes.ItemCollectionChanged, null, (GLItem)value, null));
		}

		protected override void OnClearComplete()
		{
			m_ListView.OnItemChanged(new ChangedEventArgs(ChangedTypes.ItemCollectionChanged, null, null, null));
		}
	}
}
