/*
 * Keeps an ordered list of CLColumnItem objects for a parent object and sends all change
 * notifications through one ChangedEvent. Every add and insert path ends in Insert(int,
 * CLColumnItem). That method subscribes the collection to the item's ChangedEvent, copies the
 * collection's Parent onto the item, stores the item and raises a ColumnCollectionChanged
 * notification. Item notifications are raised again unchanged, with the item as source, so one
 * subscriber on the collection sees both membership changes and changes inside items. Removal
 * clears the item's Parent when the collection has one and raises the same collection
 * notification.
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
	public class CLColumnCollection: CollectionBase, IDisposable
	{
		/// <summary>
		/// Parent object handed to every item; Dispose sets it to null.
		/// </summary>
		private object m_Parent;
		private TableClasses.Events.ChangedEventHandler fn;
		
		public CLColumnCollection ( object Parent ) 
		{
			m_Parent = Parent;
		}

		public CLColumnCollection()
		{
		}

		[Browsable(false), Description("Parent"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public object Parent
		{
			get{return m_Parent;}
			// Assigning Parent also pushes the new value onto every item already in the list, so
			// items added earlier follow the change.
			set{
				m_Parent = value;
				foreach (CLColumnItem ColumnItem in List) ColumnItem.Parent = m_Parent;
			}
		}		

		public event ChangedEventHandler ChangedEvent
		{
			// Synchronized locks on this instance, so add and remove calls from different threads
			// do not lose handlers from fn.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add    {fn +=value;}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {fn -=value;}
		}
		
		private void FireCollectionChanged()		
		{
			if ( fn != null ){ 
				fn(this, new TableClasses.Events.ChangedEventArgs(ChangedTypes.ColumnCollectionChanged, null, null, null) );
			}
		}
		
		/// <summary>
		/// Forwards an item's own notification with the item as source and its original arguments.
		/// </summary>
		private void ColumnItem_ChangedEvent(object source, ChangedEventArgs e)
		{
			if ( fn != null ){fn(source, e );}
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
		Description("Column Item with Collection of CLColumnItems")]
		public CLColumnItem this[int index]
		{
			get{return List[index] as CLColumnItem;}
			set{List[index] = value;}
		}

		public void AddRange(CLColumnItem[] items)
		{
			// Each item goes through Add, so one collection notification is raised per item rather
			// than one for the whole range.
			lock( List.SyncRoot )
			{
				for (int i = 0; i < items.Length; i++) this.Add(items[i]);
			}
		}

		public int IndexOf(CLColumnItem ColumnItem)
		{
			return List.IndexOf(ColumnItem);
		}
		

		/// <summary>
		/// Creates the item with the collection's Parent and sets its text, then returns the item
		/// itself rather than its position.
		/// </summary>
		public CLColumnItem Insert(int index, string strItemText)
		{
			CLColumnItem ColumnItem = new CLColumnItem(Parent);
			ColumnItem.Text = strItemText;

			Insert(index, ColumnItem);

			return ColumnItem;
		}

		public CLColumnItem Add(string strItemText)
		{
			// Passing -1 makes Insert append at the end.
			return Insert(-1, strItemText);
		}

		public int Add(CLColumnItem item)
		{			
			return Insert(-1, item);
		}

		public int Insert(int index, CLColumnItem ColumnItem)
		{
			// A null item is ignored and the given index is returned unchanged, so Add(null)
			// returns -1 and raises nothing.
			if (ColumnItem == null) return index;

			ColumnItem.ChangedEvent +=new ChangedEventHandler(ColumnItem_ChangedEvent);			
			ColumnItem.Parent = this.Parent;

			// A negative index appends and returns the position List.Add reports, for example 3
			// when the list held three items. Any other index inserts at that position and is
			// returned as given.
			if (index < 0) index = List.Add(ColumnItem);
			else List.Insert(index, ColumnItem);

			FireCollectionChanged();
			
			return index;
		}

		public void Remove(CLColumnItem item)
		{
			// SetParent runs after the list removal, and the collection notification is raised
			// afterwards.
			List.Remove(item);
			SetParent(item, false);
			FireCollectionChanged();
		}		

		public CLColumnItem Remove(int index)
		{
			CLColumnItem item = null;

			// An index outside 0..Count-1 removes nothing and returns null, but the collection
			// notification is still raised.
			if (index >= 0 && index < List.Count) 
			{
                item = (CLColumnItem)List[index];
				// The item's parent is cleared before the item leaves the list.
				SetParent(item, false);				
				List.RemoveAt(index);
			}

			FireCollectionChanged();

			return item;
		}
		
		private void SetParent(CLColumnItem item, bool bSet)
		{
			// When the collection has no parent, items are left untouched, so removing them does
			// not clear their Parent.
			if (this.m_Parent == null || item == null) return;

			if (bSet) 
				item.Parent	= this.m_Parent;
			else 
				item.Parent	= null;
		}
		
		public void Dispose()
		{
			this.m_Parent = null; 			
		}

	}
}
