/*
 * Holds an ordered list of CLRowItem objects for a parent object and funnels change notifications
 * into one ChangedEvent. All add and insert paths end in Insert(int, CLRowItem), which hooks the
 * item's ChangedEvent, gives it the collection's Parent, stores it and raises
 * RowCollectionChanged. Row notifications are raised again with the row as source, so listeners on
 * the collection see both list changes and changes inside rows. Removal clears a row's Parent only
 * when the collection has a parent.
 */
using System;
using System.ComponentModel.Design.Serialization;
using System.Collections;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using TableClasses.Events;

namespace TableClasses.Items
{
	public class CLRowCollection: CollectionBase, IDisposable
	{
		/// <summary>
		/// Public field read by SetParent. Assigning it directly skips the step that pushes the
		/// parent onto existing rows, which the Parent setter performs.
		/// </summary>
		public object m_Parent;
		private TableClasses.Events.ChangedEventHandler fo;

		/// <summary>
		/// The Parent argument is stored as the collection's parent.
		/// </summary>
		public CLRowCollection ( object Parent ) 
		{
			m_Parent = Parent;
		}

		public CLRowCollection()
		{			
		}
	
		[Browsable(false), Description("Parent"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public object Parent
		{
			get{return m_Parent;}
			set{
				m_Parent = value;
				foreach (CLRowItem rowItem in List) rowItem.Parent = m_Parent;
			}
		}		

		public event ChangedEventHandler ChangedEvent
		{
			// The accessors lock on this instance, so handlers added and removed from different
			// threads are not lost.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add    {fo +=value;}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {fo -=value;}
		}
		
		private void FireCollectionChanged()		
		{
			if ( fo != null ){ 
				fo(this, new TableClasses.Events.ChangedEventArgs(ChangedTypes.RowCollectionChanged, null, null, null) );
			}
		}
		
		/// <summary>
		/// Forwards a row's own notification unchanged, with the row as source.
		/// </summary>
		private void RowItem_ChangedEvent(object source, ChangedEventArgs e)
		{
			if ( fo != null ){fo(source, e );}
		}


		protected override void OnInsertComplete(int index, object value)
		{
			base.OnInsertComplete(index, value);			
		}

		protected override void OnRemoveComplete(int index, object value)
		{
			base.OnRemoveComplete(index, value);		
		}

		[Browsable(true),
		DesignerSerializationVisibility ( DesignerSerializationVisibility.Visible ),
		Description("RowItem Item with Collection of row subitems")]
		public CLRowItem this[int index]
		{
			get{return List[index] as CLRowItem;}
			set{List[index] = value;}
		}

		public void AddRange(CLRowItem[] items)
		{
			// Each row is added through Add, raising one collection notification per row.
			lock( List.SyncRoot )
			{
				for (int i = 0; i < items.Length; i++) this.Add(items[i]);
			}
		}

		public int IndexOf(CLRowItem RowItem)
		{
			return List.IndexOf(RowItem);
		}
		

		public CLRowItem Insert(int index, string strItemText)
		{
			CLRowItem RowItem = new CLRowItem(Parent);
			RowItem.Text = strItemText;

			Insert(index, RowItem);
			return RowItem;
		}

		public CLRowItem Add(string strItemText)
		{
			return Insert(-1, strItemText);
		}

		public int Add(CLRowItem item)
		{			
			return Insert(-1, item);
		}

		public int Insert(int index, CLRowItem RowItem)
		{
			// A null row is skipped and the index passed in is returned, so Add(null) gives -1 and
			// nothing is raised.
			if (RowItem == null) return index;

			RowItem.ChangedEvent +=new ChangedEventHandler(RowItem_ChangedEvent);	
			RowItem.Parent = Parent;

			// A negative index, or one at or past the end, appends and returns the real position.
			if (index < 0 || index >= List.Count)	index = List.Add(RowItem);
			else
			{
				// Inserting shifts the row at index and those after it one place up. For example,
				// index 1 in a list of three puts the new row second.
				List.Insert(index, RowItem);					
			}

			FireCollectionChanged();
		
			return index;
		}

		public void Remove(CLRowItem item)
		{
			// The parent is cleared after the list removal, then the collection notification is
			// raised.
			List.Remove(item);
			SetParent(item, false);
			FireCollectionChanged();
		}		

		public CLRowItem Remove(int index)
		{
			CLRowItem item = null;

            // The index goes straight to the list. One outside 0..Count-1 throws
            // ArgumentOutOfRangeException before SetParent or the notification run.
            item = (CLRowItem)List[index];
			SetParent(item, false);			
			List.RemoveAt(index);

			FireCollectionChanged();
		
			return item;
		}

		
		private void SetParent(CLRowItem item, bool bSet)
		{
			// Rows are only touched when the collection has a parent; bSet false clears the row's
			// Parent.
			if (m_Parent == null || item == null) return;

			if (bSet) 
				item.Parent	= m_Parent;
			else 
				item.Parent	= null; 			
		}
		
		public void Dispose()
		{
			// Dispose only drops the parent reference; the rows and their handlers remain.
			m_Parent = null;
		}

	}
}
