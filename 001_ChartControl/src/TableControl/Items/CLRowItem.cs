/*
 * Holds one table row's size, text, colours and selection, together with its sub-item cells, and
 * publishes changes through ChangedEvent. The row's own property changes are reported as
 * RowItemChanged with the row as an argument. Notifications arriving from the sub-item collection
 * are re-sent with the row as sender and the row written into the arguments' Item. Width and
 * Height are pushed down to every sub-item, and each of those raises its own change event that
 * comes back through this path.
 */
using System;
using System.Drawing;

using System.ComponentModel.Design;
using System.ComponentModel;
using System.Windows.Forms;

using ResLibrary;
using TableControl.Events;

namespace TableControl.Items
{
	[TypeConverter("TableControl.Items.CLRowItemConverter"),
	DesignTimeVisible(true)]
	public class CLRowItem :ItemInterface,IDisposable
	{
		private CLSubItemCollection m_SubItems;

		protected int				 m_nHeight = 25;
		protected int				 m_nWidth = 100;
		protected string			 m_Text = ResObj.Instance.GetString("ID_ItemCollection_Row");

		protected Color				 m_ColorBack ;
		protected Color				 m_ColorBorder;

		protected object			 m_Tag;
		private object				 m_Parent;

		protected Rectangle			 m_LastRectangle = new Rectangle(0,0,0,0);
		protected Control			 m_Control;

		#region event handling item changed
		public event ChangedEventHandler ChangedEvent;
		
		/// <summary>
		/// Replaces the sender with this row and writes the row into Item, so a listener can tell
		/// which row a changed cell belongs to.
		/// </summary>
		private void SubItemCollection_Changed(object sender, ChangedEventArgs e)
		{
			if (ChangedEvent != null)
			{
				e.Item = this;
				ChangedEvent(this, e);
			}
		}

		private void OnItemChanged()
		{
			// The row goes in as the third constructor argument, and the other optional arguments
			// are null.
			if (ChangedEvent!=null)
				ChangedEvent(this, new ChangedEventArgs(ChangedTypes.RowItemChanged, 
					null, this, null));
		}
		#endregion

		protected bool m_Selected;

		public CLRowItem()
		{
			if (m_Parent != null)
			{
				m_SubItems = new CLSubItemCollection(m_Parent);
			}
			else
			{
				m_SubItems = new CLSubItemCollection();
			}
			m_SubItems.ChangedEvent += new ChangedEventHandler(SubItemCollection_Changed);
		}

		/// <summary>
		/// Unlike the Parent property setter, this constructor also gives the sub-item collection
		/// the same parent.
		/// </summary>
		public CLRowItem(object Parent)
		{
			m_Parent = Parent;
			m_SubItems = new CLSubItemCollection(Parent);
			m_SubItems.ChangedEvent += new ChangedEventHandler(SubItemCollection_Changed);
		}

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

		[Category("Behavior"),
		Description("Sub Items of row"), 
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		Browsable(true),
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
			get{return m_Parent;}
			set{m_Parent = value;}
		}

		public Control Control
		{
			get{return m_Control;}
			set{m_Control = value;}
		}
		
		public string Text
		{
			get{return m_Text;}
			set{m_Text = value; OnItemChanged();}
		}

		public int Width
		{
			get{return m_nWidth;}
			// Raises RowItemChanged before resizing the sub-items, so listeners see the row event
			// first and then one SubItemChanged per cell.
			set{m_nWidth = value;OnItemChanged(); OnWidthChanged();} 
		}
		public int Height
		{
			get{return m_nHeight;}
			set
			{
				m_nHeight = value;

				foreach (CLSubItem item in m_SubItems)
				{
					item.Height = this.Height;
				}
				OnHeightChanged();
				OnItemChanged();
			}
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

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(false)]
		public bool Selected
		{
			get
			{
				return  m_Selected;
			}
			set
			{
				// Notifies only when the selection state actually flips.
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
