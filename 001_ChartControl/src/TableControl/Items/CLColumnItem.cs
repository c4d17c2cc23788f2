/*
 * Holds one table column's size, text, colours and selection state, together with its sub-item
 * cells, and reports changes through ChangedEvent. Setting Text, Width, Height, BackColor or
 * BorderColor always raises a ColumnItemChanged notification, while Tag, LastRectangle and Control
 * change silently. Width and Height are copied down to every sub-item. The sub-items' own
 * notifications are forwarded through the collection to this item's subscribers, so one column
 * change can fan out into several events.
 */
using System;
using System.Drawing;
using System.ComponentModel.Design;
using System.ComponentModel;
using ResLibrary;
using System.Windows.Forms;
using TableControl.Events;

namespace TableControl.Items
{
	[TypeConverter("TableControl.Items.CLColumnItemConverter"),
	DesignTimeVisible(true)]
	public class CLColumnItem : ItemInterface,IDisposable
	{
		private CLSubItemCollection m_SubItems;
		protected int m_nHeight = 25;
		protected int m_nWidth = 100;
		protected string m_Text = ResObj.Instance.GetString("ID_ItemCollection_Column");
		protected Color m_ColorBack ;
		protected Color m_ColorBorder;
		protected object m_Tag;
		private object m_Parent;

		protected Rectangle m_LastRectangle = new Rectangle(0,0,0,0);
		protected Control	m_Control;

		protected bool m_Selected;

		#region item changed events
		public event ChangedEventHandler ChangedEvent;

		private void OnItemChanged()
		{
			if (ChangedEvent!=null)
				ChangedEvent(this, new ChangedEventArgs(ChangedTypes.ColumnItemChanged, 
					null, null, null));
		}

		/// <summary>
		/// Passes sub-item and collection notifications on unchanged, keeping the original sender
		/// and arguments rather than substituting the column.
		/// </summary>
		private void SubItemCollection_Changed(object sender, ChangedEventArgs e)
		{
			if (ChangedEvent != null)
				ChangedEvent(sender, e);
		}
		#endregion

		
		public CLColumnItem()
		{
			if (m_Parent != null)
			{
				m_SubItems = new CLSubItemCollection(this.Parent);
			}
			else
			{
				m_SubItems = new CLSubItemCollection();
			}
			m_SubItems.ChangedEvent += new ChangedEventHandler(SubItemCollection_Changed);
		}

		/// <summary>
		/// The collection is created with the parent, and the Parent setter then assigns it again,
		/// which also pushes it into the collection.
		/// </summary>
		public CLColumnItem(object Parent)
		{
			m_SubItems = new CLSubItemCollection(Parent);
			this.Parent = Parent;
			m_SubItems.ChangedEvent += new ChangedEventHandler(SubItemCollection_Changed);
		}

		/// <summary>
		/// Each assignment raises that sub-item's own change event, which reaches this column's
		/// subscribers through the collection.
		/// </summary>
		private void OnWidthChanged()
		{
			foreach (CLSubItem item in this.SubItems)
			{
				item.Width = this.Width;
			}
		}

		private void OnHeightChanged()
		{
			foreach (CLSubItem item in this.SubItems)
			{
				item.Height = this.Height;
			}
		}

		[Browsable(true),
		 Category("Behavior"),
		 Description("Sub Items"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		Editor(typeof(CollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public CLSubItemCollection SubItems
		{
			get
			{
				return m_SubItems;
			}
		}

		public object Parent
		{
			get
			{
				return m_Parent;
			}
			set
			{
				// Passed on to the collection, which in turn writes it into every sub-item it
				// already holds.
				m_Parent =  value;
				m_SubItems.Parent = value;
			}
		}

		public Control Control
		{
			get
			{
				return this.m_Control;
			}
			set
			{
				this.m_Control = value;
			}
		}
		
		public string Text
		{
			get{return m_Text;}
			set{m_Text = value; OnItemChanged();}
		}

		public int Width
		{
			get{return m_nWidth;}
			// Order matters to listeners. With three sub-items, setting Width raises one
			// ColumnItemChanged first and then three SubItemChanged events. Height, below, updates
			// the sub-items before notifying.
			set{m_nWidth = value;OnItemChanged(); OnWidthChanged();}
		}
		public int Height
		{
			get{return m_nHeight;}
			set{m_nHeight = value;OnHeightChanged();OnItemChanged();}
		}
		public Color BackColor
		{
			get{return m_ColorBack;}
			set{m_ColorBack = value;OnItemChanged();}
		}
		public Color BorderColor
		{
			get{return m_ColorBorder;}
			set{m_ColorBorder = value;OnItemChanged();}
		}
		public object Tag
		{
			get{return m_Tag;}
			set{m_Tag = value;}
		}
		public Rectangle LastRectangle
		{
			get{return m_LastRectangle;}
			set{m_LastRectangle = value;}
		}	
	
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public bool Selected
		{
			get
			{
				return  m_Selected;
			}
			set
			{
				// Notifies only on a real change, so selecting an already selected column raises
				// nothing.
				if (m_Selected != value)
				{
					m_Selected = value;
					OnItemChanged();

				}
			}
		}

		public void Dispose()
		{

		}
	}
}
