using System;
using System.Collections;
using TableControl.Events;

namespace TableControl.Items
{
	/// <summary>
	/// Keeps row items bound to one owner object and forwards their change events, plus its own
	/// add/remove notices, through ChangedEvent.
	/// </summary>
	public class CLRowCollection : CollectionBase, IDisposable
	{
		#region Members

		public object m_Parent;

		#endregion

		#region Properties
		#endregion

		#region Event
		/// <summary>
		/// The Parent argument is stored as the owner given to rows added later.
		/// </summary>
		public CLRowCollection(object Parent) : this()
		{
			m_Parent = Parent;
		}

		public CLRowCollection() : base()
		{
		}

		[System.ComponentModel.Browsable(false)]
		[System.ComponentModel.Description("Parent")]
		[System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
		public object Parent					
		{
			get {return m_Parent;}
			set 
			{ 
				m_Parent = value;
				// Each row held is given the new owner, so owner and items stay in step.
				foreach (CLRowItem rowi in List)
				{
					rowi.Parent = m_Parent;
				}
			}
		}

		public event ChangedEventHandler ChangedEvent = null;

		private void FireCollectionChanged()
		{
			if (ChangedEvent != null)
				ChangedEvent(this, new ChangedEventArgs(ChangedTypes.RowCollectionChanged, null, null, null));
		}

		/// <summary>
		/// Relays a row's own change event unchanged, keeping the row as the sender.
		/// </summary>
		private void RowItem_ChangedEvent(object source, ChangedEventArgs e)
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

		/// <summary>
		/// Returns a CLRowItem from its index within the collection.
		/// </summary>
		[System.ComponentModel.Description("RowItem Item with Collection of row subitems")]
		[System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
		[System.ComponentModel.Browsable(true)]
		public CLRowItem this[ int index ]  
		{
			get  
			{
				return ( List[index] as CLRowItem ); 
			}
			set  
			{
				List[index] = value; 
			}
		}
				
		///<summary>
		/// Adds an array of CLRowItems to the end of the collection.
		///</summary>
		///<param name="items">An array of CLRowItems to add.</param>
		public void AddRange( CLRowItem[] items )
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
		/// The index of the given CLRowItem in the collection.
		/// </summary>
		public int IndexOf( CLRowItem RowItem )
		{
			return( List.IndexOf( RowItem ) );
		}

		/// <summary>
		/// Adds a new CLRowItem to the collection.
		/// </summary>
		/// <returns>The newly created CLRowItem.</returns>
		public CLRowItem Insert(int index, string strItemText)
		{
			CLRowItem RowItem;
			RowItem = new CLRowItem(Parent);
			RowItem.Text = strItemText;
			Insert(index, RowItem);
			return RowItem;
		}

		/// <summary>
		/// Adds a new CLRowItem to the end of the collection.
		/// </summary>
		/// <returns>The newly created CLRowItem.</returns>
		public CLRowItem Add(string strItemText)
		{
			return Insert(-1, strItemText);
		}

		/// <summary>
		/// Adds a new CLRowItem to the end of the collection.
		/// Returns the index at which the item was added.
		/// </summary>
		public int Add( CLRowItem item )
		{
			// Routed through Insert so that an added item is also subscribed and given the owner.
			return Insert(-1, item);
		}
		
		/// <summary>
		/// Adds a new CLRowItem to the collection.
		/// Returns the index at which the item was added.
		/// </summary>
		public int Insert(int index, CLRowItem RowItem )
		{
			// A null item is neither stored nor reported, and the index passed in comes back
			// unchanged.
			if(RowItem != null)
			{
				RowItem.ChangedEvent += new ChangedEventHandler(RowItem_ChangedEvent);
				RowItem.Parent = Parent;
				// A negative index, or one at or past the end, appends and returns the real position.
				if (index < 0 || index >= List.Count)
					index = List.Add(RowItem);
				else
					if (index >=0 && index < List.Count )
					List.Insert(index, RowItem );
				FireCollectionChanged();
			}
			return index;
		}
	
		public void Remove(CLRowItem item) 
		{
			// Removing an item that is not held still clears its owner and reports a change.
			List.Remove(item);
			SetParent(item, false);
			FireCollectionChanged();
		}


		public CLRowItem Remove( int index )
		{
			CLRowItem RowItem;

			// No range check here, unlike the column collection, so a bad index throws before
			// anything is reported.
			RowItem = (CLRowItem)List[index]; 
			SetParent(RowItem, false);
			List.RemoveAt( index ); 

			FireCollectionChanged();

			return RowItem;
		}
		
		/// <summary>
		/// Only clears or sets the owner when this collection has one.
		/// </summary>
		private void SetParent(CLRowItem item, bool bSet)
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

		public void Dispose()
		{
			m_Parent = null;
		}
	}
}
