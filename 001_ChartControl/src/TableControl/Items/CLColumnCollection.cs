using System;
using System.Collections;
using TableControl.Events;
using TableControl.Items;

namespace TableControl.Items
{
	/// <summary>
	/// Keeps column items bound to one owner object and forwards their change events, plus its own
	/// add/remove notices, through ChangedEvent.
	/// </summary>
	public class CLColumnCollection : CollectionBase, IDisposable
	{
		#region Members

		private object m_Parent;

		#endregion

		#region Properties
		
		#endregion

		#region Events
		public CLColumnCollection(object Parent) : this()
		{
			// Assigned through the property so any columns already held take the same owner.
			this.Parent = Parent;
		}

		public CLColumnCollection() : base()
		{
		}

		[System.ComponentModel.Description("Parent")]
		[System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
		[System.ComponentModel.Browsable(false)]
		public  object Parent					
		{
			get 
			{ 
				return m_Parent; 
			}
			set 
			{ 
				m_Parent = value;
				// Each column held is given the new owner, so owner and items stay in step.
				foreach (CLColumnItem coli in List)
				{
					coli.Parent = m_Parent;
				}
			}
		}

		public event ChangedEventHandler ChangedEvent = null;
		private void FireCollectionChanged()
		{
			if (ChangedEvent != null)
				ChangedEvent(this, new ChangedEventArgs(ChangedTypes.ColumnCollectionChanged, null, null, null));
		}

		/// <summary>
		/// Relays a column's own change event unchanged, keeping the column as the sender rather
		/// than the collection.
		/// </summary>
		private void ColumnItem_ChangedEvent(object source, ChangedEventArgs e)
		{
			if (ChangedEvent != null)
				ChangedEvent(source, e);
		}

		#endregion

		#region CollectionBase overrides
		///<summary>
		///  Cleanup after a successful Insert operation.
		///</summary>
		///<param name="index">The zero-based index at which value can be found.</param>
		///<param name="value">The value of the element to insert.</param>
		protected override void OnInsertComplete(int index, Object value)
		{
			base.OnInsertComplete(index,value);
		}

		///<summary>
		///  Cleanup after a successful Remove operation.
		///</summary>
		///<param name="index">The zero-based index at which value can be found.</param>
		///<param name="value">The value of the element to remove.</param>
		protected override void OnRemoveComplete(int index, Object value)
		{
			base.OnRemoveComplete(index,value);
		}
		#endregion

		#region Indexers

		/// <summary>
		/// Returns a CLColumnItem from its index within the collection.
		/// </summary>
		[System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
		[System.ComponentModel.Description("Column Item with Collection of CLColumnItems")]
		[System.ComponentModel.Browsable(true)]
		public CLColumnItem this[ int index ]  
		{
			get  
			{
				return( List[index] as CLColumnItem ); 
			}
			set  
			{
				List[index] = value; 
			}
		}
		#endregion

		#region Methods

		///<summary>
		/// Adds an array of CLColumnItems to the end of the collection.
		///</summary>
		///<param name="items">An array of CLColumnItems to add.</param>
		public void AddRange( CLColumnItem[] items )
		{
			lock ( List.SyncRoot )
			{
				for ( int i=0; i < items.Length; i++ )
				{
					Add( items[i] );
				}
			}
		}

		/// <summary>
		/// The index of the given CLColumnItem in the collection.
		/// </summary>
		public int IndexOf( CLColumnItem ColumnItem )
		{
			return( List.IndexOf( ColumnItem ) );
		}

		/// <summary>
		/// Adds a new CLColumnItem to the collection.
		/// </summary>
		/// <returns>The newly created CLColumnItem.</returns>
		public CLColumnItem Insert(int index, string strItemText)
		{
			CLColumnItem ColItem;
			// The new column gets the owner at construction, and Insert below assigns it again.
			ColItem = new CLColumnItem(Parent);
			ColItem.Text = strItemText;
			Insert(index, ColItem);
			return ColItem;
		}

		/// <summary>
		/// Adds a new CLColumnItem to the end of the collection.
		/// </summary>
		/// <returns>The newly created CLColumnItem.</returns>
		public CLColumnItem Add(string strItemText)
		{
			// An index of -1 means append at the end.
			return Insert(-1, strItemText);
		}

		/// <summary>
		/// Adds a new CLColumnItem to the end of the collection.
		/// Returns the index at which the item was added.
		/// </summary>
		public int Add( CLColumnItem item )
		{
			// Routed through Insert so that an added item is also subscribed and given the owner.
			return Insert(-1, item);
		}
		
		/// <summary>
		/// Adds a new CLColumnItem to the collection.
		/// Returns the index at which the item was added.
		/// </summary>
		public int Insert(int index, CLColumnItem ColumnItem )
		{
			// A null item is neither stored nor reported, and the index passed in comes back
			// unchanged.
			if(ColumnItem != null)
			{
				// Subscribing before storing means a column added twice is subscribed twice and
				// relays each change twice.
				ColumnItem.ChangedEvent += new ChangedEventHandler(ColumnItem_ChangedEvent);
				ColumnItem.Parent = Parent;
				// A negative index appends, and the returned index becomes the real position;
				// otherwise List.Insert throws when the index is past Count.
				if (index < 0)
					index = List.Add(ColumnItem);
				else
					List.Insert(index, ColumnItem);
				FireCollectionChanged();
			}
			return index;
		}
	
		public void Remove(CLColumnItem item) 
		{
			// Removing an item that is not held does nothing to the list, yet it still loses its
			// owner and the change is still reported.
			List.Remove(item);
			SetParent(item, false);
			FireCollectionChanged();
		}


		public CLColumnItem Remove( int index )
		{
			CLColumnItem ColumnItem = null; 

			// An index out of range returns null but the collection change is still reported.
			if ( index >= 0 && index < List.Count )
			{
				ColumnItem = (CLColumnItem)List[index]; 
				SetParent(ColumnItem, false);
				List.RemoveAt( index ); 
			}
			FireCollectionChanged();
			return ColumnItem;
		}
		
		/// <summary>
		/// Only clears or sets the owner when this collection has one, so with no owner the item
		/// keeps whatever it had.
		/// </summary>
		private void SetParent(CLColumnItem item, bool bSet)
		{
			if (m_Parent != null)
				if (item != null)
				{
					if (bSet)
						item.Parent = m_Parent;
					else
						item.Parent = null;
				}
		}
		#endregion

		/// <summary>
		/// Only drops the owner reference; the items and their event subscriptions stay.
		/// </summary>
		public void Dispose()
		{
			m_Parent = null;
		}
	}
}
