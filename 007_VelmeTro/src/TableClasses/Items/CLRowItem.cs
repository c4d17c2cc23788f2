/*
 * Holds a table row's text, size, colours and selection plus its sub items, and raises
 * ChangedEvent for its own edits and for those of its sub items. Forwarded sub item events are
 * rewritten so that the row is the sender and is stored in the event's Item, unlike the column,
 * which passes them on as they came. Width and Height changes are copied onto each sub item, and
 * the events those assignments raise come back through the row.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using TableClasses;
using TableClasses.Events;

namespace TableClasses.Items
{
	/// <summary>
	/// Summary description for CLRowItem.
	/// </summary>
	[DesignTimeVisible(true), TypeConverter("TableClasses.Items.CLRowItemConverter")]
	public class CLRowItem: ItemInterface, IDisposable
	{
		#region Member Variables

		protected int				m_nHeight = 25;
		protected int				m_nWidth = 100;
		protected string			m_Text = "Row";
		private   CLSubItemCollection	m_SubItems;
		protected Color				m_ColorBack;
		protected Color				m_ColorBorder;
		protected object			m_Tag;
		private   object			m_Parent;
		protected Control			m_Control;
		protected bool				m_Selected;
		protected Rectangle			m_LastRectangle = new Rectangle(0, 0, 0, 0);


		#endregion

		#region Constructors

		public CLRowItem()
		{
			if(m_Parent != null)
				m_SubItems = new CLSubItemCollection(m_Parent);
			else
				m_SubItems = new CLSubItemCollection();
			m_SubItems.ChangedEvent += new ChangedEventHandler(SubItemCollection_Changed);
		}

		/// <summary>
		/// Setting the parent and handing it to the collection gives sub items added later this
		/// same parent.
		/// </summary>
		public CLRowItem(object Parent)
		{
			m_Parent = Parent;
			m_SubItems = new CLSubItemCollection(Parent);
			m_SubItems.ChangedEvent += new ChangedEventHandler(SubItemCollection_Changed);
		}

		#endregion

		#region Change Events
		
		public event ChangedEventHandler ChangedEvent;

		/// <summary>
		/// Tags the event with this row before passing it on, so a listener can tell which row a
		/// sub item edit belongs to; with no listener nothing is forwarded and Item is left as it
		/// was.
		/// </summary>
		private void SubItemCollection_Changed(object sender, ChangedEventArgs e)
		{
			if(ChangedEvent != null){
										e.Item = this;
										ChangedEvent(this, e);	
									}
		}

		/// <summary>
		/// The row passes itself in the event arguments, which lets listeners tell rows apart.
		/// </summary>
		private void OnItemChanged()
		{
			if(ChangedEvent != null)
					ChangedEvent(this, new ChangedEventArgs(ChangedTypes.RowItemChanged, null, this, null));
		}
		#endregion

		#region Methods
		private void OnWidthChanged()
		{
			foreach(CLSubItem subItem in SubItems)
				subItem.Width = this.Width;
		}

		private void OnHeightChanged()
		{
			foreach(CLSubItem subItem in SubItems)
				subItem.Height = this.Height;
		}
		#endregion

		#region Properties

		[Browsable(true),
		Category("Behavior"),
		Description("Sub Items of row"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		Editor(typeof(System.ComponentModel.Design.CollectionEditor), typeof(UITypeEditor))]
		public CLSubItemCollection SubItems
		{ 
			get{ return m_SubItems; }
		}

		public object Parent
		{
			get{ return m_Parent; }
			// Only the row's own field changes; the collection and its sub items keep the parent
			// given when the row was constructed.
			set{ m_Parent = value; }
		}

		public Control Control
		{
			get{ return m_Control; }
			set{ m_Control = value; }
		}

		public string Text
		{
			get{ return m_Text; }
			set{ m_Text = value;
				 OnItemChanged();}
		}
		
		
		public int Width
		{ 
			get{ return m_nWidth; }
			// The row's event fires first, then each sub item takes the new width and raises its
			// own event.
			set{ m_nWidth = value;
				 OnItemChanged();
				 OnWidthChanged();}
		}
		

		public int Height
		{ 
			get{ return m_nHeight; }
			set{ m_nHeight = value;
				foreach(CLSubItem subItem in m_SubItems)
					subItem.Height = this.Height;
				 OnHeightChanged();
				 OnItemChanged();
				}
		}


		public Color BackColor
		{
			get{ return m_ColorBack; }
			set{ m_ColorBack = value; 
				 OnItemChanged();}
		}


		public Color BorderColor
		{
			get{ return m_ColorBorder; }
			set{ m_ColorBorder = value; 
				 OnItemChanged();}
		}


		public object Tag
		{
			get{ return m_Tag; }
			set{ m_Tag = value; }
		}


		public new Rectangle LastRectangle
		{
			get{ return m_LastRectangle; }
			set{ m_LastRectangle = value; }
		}

		[ 
			Browsable(false),
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		]
		public bool Selected
		{
			get{ return m_Selected; } 
			// Events are raised only when the value actually flips.
			set{ if(m_Selected != value){
											 m_Selected = value;
											 OnItemChanged(); 
										   }
			   } 
		}
		
		#endregion

		#region IDisposable Members

		public void Dispose()
		{
		}

		#endregion
	}
}
