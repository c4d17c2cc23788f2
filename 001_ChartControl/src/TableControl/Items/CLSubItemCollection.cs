/*
 * Stores the cells of one row or column in a CollectionBase list, hands its parent to each cell,
 * and relays the cells' change events. Inserting a cell sets its parent and subscribes the
 * collection to it, then raises SubItemCollectionChanged. Removals clear the parent again and
 * raise the same notification. Cell notifications are passed on unchanged through SubItem_Changed.
 */
using System;
using System.Collections;
using System.ComponentModel;

using TableControl.Events;

namespace TableControl.Items
{
	public class CLSubItemCollection :CollectionBase
	{
		public CLSubItemCollection(object parent)
		{
			this.Parent = parent;
		}
		public CLSubItemCollection()
		{
		}


		private object m_Parent;
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object Parent
		{
			get {return m_Parent;}
			set
			{
				m_Parent = value;
				// Every cell already held takes the new parent, including null.
				foreach( CLSubItem oItem in this.List)
				{
					oItem.Parent = value;
				}
			}
		}

		public event ChangedEventHandler ChangedEvent;

		private void FireCollectionChanged()
		{
			if (ChangedEvent!=null)
				ChangedEvent(this, new ChangedEventArgs(ChangedTypes.SubItemCollectionChanged, 
					null, null, null));
		}

		public void SubItem_Changed(object source,ChangedEventArgs e)
		{
			if (ChangedEvent != null)
				ChangedEvent(source, e);
		}

		[Browsable(true),DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
		 Description("Sub Item Collection acess")]
		public CLSubItem this[int index]
		{
			get{return List[index] as CLSubItem;}		
		}

		public void AddRange(CLSubItem[] subItems)
		{
			lock( List.SyncRoot)
			{
				for(int i = 0; i < subItems.Length; i++)
					this.Add(subItems[i]);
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


		public int Insert(int index, CLSubItem subItem)
		{
			if( null != subItem)
			{
				subItem.Parent = this.m_Parent;
				subItem.ChangedEvent += new ChangedEventHandler(SubItem_Changed);

				// A negative index appends, so Add(item) on a list of two returns 2. A null item
				// adds nothing and returns the given index unchanged, for example -1.
				if (index < 0)
				{					
					index = this.List.Add(subItem);
					this.FireCollectionChanged();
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
			CLSubItem item = new CLSubItem();
			item.Text = strItemText;
			// The returned position is not passed back; callers get the cell itself.
			nIndex = this.Insert(nIndex, item);
			return item;
		}


		public void Remove(CLSubItem subItem)
		{
			this.List.Remove(subItem);
			this.SetParent(subItem, false);
			FireCollectionChanged();
		}

		public CLSubItem Remove(int index)
		{
			CLSubItem oSubItem = null;

			// An out-of-range index returns null without raising an event.
			if (index >= 0 && index < this.List.Count)
			{
				oSubItem = (CLSubItem)this.List[index];
				this.SetParent(oSubItem, false);
				this.List.RemoveAt(index);
				FireCollectionChanged();
			}
			return oSubItem;
		}

		public void ClearAll()
		{
			int nCount = this.List.Count;
			// Always takes element 0 because each Remove shifts the list. With three cells this
			// raises three change events and then a fourth after the loop.
			for(int i = 0; i < nCount; i ++)
			{
				CLSubItem oTest = (CLSubItem)this.List[0];
				this.Remove(oTest);
			}
			this.FireCollectionChanged();
		}


		private void SetParent(CLSubItem item, bool bSet)
		{
			// Nothing happens when the collection has no parent, so a cell removed from a
			// parentless collection keeps whatever parent it had.
			if ((this.Parent != null) && (item != null))
			{
				if (bSet)
				{
					item.Parent = this.Parent;
				}
				else
				{
					item.Parent = null;
				}
			}
		}
	}
}
