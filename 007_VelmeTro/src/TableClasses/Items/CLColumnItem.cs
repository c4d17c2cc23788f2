/*
 * Holds a table column's text, size, colours and selection together with a collection of sub
 * items, and reports edits through ChangedEvent. Edits made on the column itself raise a
 * ColumnItemChanged event. Events from sub items travel up through the collection's ChangedEvent
 * and are passed on here with their original sender and arguments. Setting Width or Height also
 * copies the value onto every sub item, so each of them raises its own change event too.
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
	/// Summary description for CLColumnItem.
	/// </summary>
	[DesignTimeVisible(true), TypeConverter("TableClasses.Items.CLColumnItemConverter")]
	public class CLColumnItem: ItemInterface, IDisposable
	{
		#region Member Variables

		protected int				m_nHeight = 25;
		protected int				m_nWidth = 100;
		protected string			m_Text = "Column";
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

		public CLColumnItem()
		{
			if(m_Parent != null)
				m_SubItems = new CLSubItemCollection(Parent);
			else
				m_SubItems = new CLSubItemCollection();
			// Hooking the collection's event is what lets sub item edits, and adds or removes in
			// the collection, reach listeners of this column.
			m_SubItems.ChangedEvent += new ChangedEventHandler(SubItemCollection_Changed);
		}

		/// <summary>
		/// The parent goes to both the column and its collection, so sub items added later take it
		/// as their Parent.
		/// </summary>
		public CLColumnItem(object Parent)
		{
			m_SubItems = new CLSubItemCollection(Parent);
			m_Parent = Parent;
			m_SubItems.ChangedEvent += new ChangedEventHandler(SubItemCollection_Changed);
		}

		#endregion

		#region Change Events

		public event ChangedEventHandler ChangedEvent;
	
		private void OnItemChanged()
		{
			if(ChangedEvent != null)
				ChangedEvent(this, new ChangedEventArgs(ChangedTypes.ColumnItemChanged, null, null, null));
		}

		/// <summary>
		/// Forwards without touching sender or arguments, so a listener sees the sub item or
		/// collection as sender, not the column.
		/// </summary>
		private void SubItemCollection_Changed(object sender, ChangedEventArgs e)
		{
			if(ChangedEvent != null)
				ChangedEvent(sender, e);
		}
		#endregion

		#region Methods

		/// <summary>
		/// Keeps every sub item as wide as the column; each assignment makes that sub item raise
		/// its own event, which comes back through the collection.
		/// </summary>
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

		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		Category("Behavior"),
		Description("Sub Items"),
		Editor(typeof(System.ComponentModel.Design.CollectionEditor), typeof(UITypeEditor)),
		Browsable(true)]
		public CLSubItemCollection SubItems
		{ 
			get{ return m_SubItems; }
		}

		public object Parent
		{
			get{ return m_Parent; }
			// Also hands the parent to the collection, which reassigns it on every sub item it
			// already holds.
			set{ m_Parent = value; m_SubItems.Parent = value; }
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
			// The column's event fires before the sub items get the new width, whereas Height
			// updates the sub items first and fires the column's event last.
			set{ m_nWidth = value;
				 OnItemChanged();
				 OnWidthChanged();}
		}
		

		public int Height
		{ 
			get{ return m_nHeight; }
			set{ m_nHeight = value;
				 OnHeightChanged();
				 OnItemChanged();}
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
			// Only a real change raises an event, so assigning the current value is silent.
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
