/*
 * Keeps an ordered list of sub items for one row or column, giving each the collection's parent
 * and relaying their change events through its own ChangedEvent. Inserting hooks the item's event
 * and raises SubItemCollectionChanged; removing clears the item's parent and raises it too.
 * Changing Parent later pushes the new value onto every item already held.
 */
using System;
using TableClasses;
using TableClasses.Events;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Collections;

namespace TableClasses.Items
{
	/// <summary>
	/// Summary description for CLSubItemCollection.
	/// </summary>
	public class CLSubItemCollection: System.Collections.CollectionBase
	{
		private   object m_Parent;

		#region Constructors

		public CLSubItemCollection(object parent)
		{
			Parent = parent;
		}

		public CLSubItemCollection()
		{
		}

		#endregion

		#region Properties

		[Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object Parent
		{
			get{ return m_Parent; }
			set{ m_Parent = value;
				 foreach(CLSubItem subItem in this.List)
					 subItem.Parent = value;
			   }
		}

		#endregion

		#region ItemChanged Event

		public event ChangedEventHandler ChangedEvent;

		private void FireCollectionChanged()
		{
			if(ChangedEvent != null)
				ChangedEvent(this, new ChangedEventArgs(ChangedTypes.SubItemCollectionChanged, null, null, null));
		}

		public void SubItem_Changed(object source, ChangedEventArgs e)
		{
			if(ChangedEvent != null)
				ChangedEvent(source, e);
		}

		#endregion

		#region Methods
		
		[Browsable(true),
		Description("Sub Item Collection acess"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public CLSubItem this[int index]
		{
		    get { return this.List[index] as CLSubItem;}
		}

		/// <summary>
		/// A null array throws; null entries are skipped by Insert. Each added item raises its own
		/// collection event.
		/// </summary>
		public void AddRange(CLSubItem[] subItems)
		{
			lock(List.SyncRoot)
			{
				for(int rowIndex = 0;rowIndex<subItems.Length;rowIndex++)
				{
					Add(subItems[rowIndex]);
				}
			}
		}

		public CLSubItem Add(string strItemText)
		{
			return Insert(-1, strItemText);
		}
		public int Add(CLSubItem subItem)
		{
			return Insert(-1, subItem);
		}

		/// <summary>
		/// A negative index appends and returns the new position, e.g. -1 into a list of 3 items
		/// returns 3; otherwise the given index is used and returned. A null item adds nothing and
		/// returns the index unchanged.
		/// </summary>
		public int Insert(int index, CLSubItem subItem)
		{
			if(subItem != null)
			{
				subItem.Parent = m_Parent;
				subItem.ChangedEvent += new ChangedEventHandler(SubItem_Changed);

				if(index < 0)
				{
					index = this.List.Add(subItem);
					FireCollectionChanged();
				}
				else
				{
					this.List.Insert(index, subItem);
					FireCollectionChanged();
				}
			}
			return index;
		}

		public CLSubItem Insert(int nIndex, string strItemText)
		{
			CLSubItem subItem = new CLSubItem();
			subItem.Text = strItemText;
			// The text was set before the item was hooked, so that assignment raised no event;
			// only the collection event fires.
			nIndex = Insert(nIndex, subItem);
			return subItem;
		}

		public void Remove(CLSubItem subItem)
		{
			List.Remove(subItem);
			SetParent(subItem, false);
			FireCollectionChanged();
		}
		
		/// <summary>
		/// An out-of-range index returns null without raising any event.
		/// </summary>
		public CLSubItem Remove(int index)
		{
			CLSubItem m_subItem = null;

			if(index >= 0 && index < List.Count)
			{
			   m_subItem =(CLSubItem) List[index];
			   SetParent(m_subItem, false);
			   List.RemoveAt(index);
			   FireCollectionChanged();
			}
			return m_subItem;
		}
		
		public void ClearAll()
		{
			int nCount = List.Count;
			for(int i=0; i< nCount; i++)
			{
				// Always takes the first element, because each Remove shifts the rest down; with 3
				// items this gives three removal events plus the final one, four in all.
				CLSubItem subItem =(CLSubItem) List[0];
				Remove(subItem);
			}
			FireCollectionChanged();
		}

		/// <summary>
		/// Does nothing while the collection has no parent, so items removed from a parentless
		/// collection keep whatever Parent they had.
		/// </summary>
		private void SetParent(CLSubItem item, bool bSet)
		{
			if(m_Parent != null && item != null)
			{
				if(bSet)
					item.Parent = m_Parent;
				else
					item.Parent = null;
			}
		}
		#endregion Methods
	}
}
