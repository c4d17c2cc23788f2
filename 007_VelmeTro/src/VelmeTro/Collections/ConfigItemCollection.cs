/*
 * Keeps an ordered list of ConfigItem objects tied to one owning control and turns list changes
 * into events. Items entering through Add or Insert get the collection's Parent, and their
 * ChangedEvent is routed to SubItem_Changed, which passes it on to the collection's own
 * subscribers. Changes to the list raise ChangedEvent with no item attached, and single inserts
 * also raise AddedItem carrying the new item. Removal goes through SetParent, which detaches an
 * item only while the collection itself has a parent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using VelmeTro.SubControls;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Collections;
using VelmeTro.Delegates;

namespace VelmeTro.Collections
{
    public class ConfigItemCollection : CollectionWithEvents
    {
        /// <summary>
        /// Owning control; while it is null, adding an item sets that item's Parent to null and
        /// removing one leaves its Parent untouched.
        /// </summary>
        private Control m_Parent = null;

        public event ConfigItemChangedEventHandler ChangedEvent = null;
        public event EventHandler AddedItem = null;

        public ConfigItemCollection(Control parent)
        {
            Parent = parent;
        }

        public ConfigItemCollection()
        {
        }

        [
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public Control Parent 
        {
            // Only a non-null value is copied onto every item already held; setting null clears
            // the field but leaves the items' Parent as it was.
            set
            {
                m_Parent = value;
                if (m_Parent != null)
                {
                    foreach (ConfigItem configItem in List)
                    {
                        configItem.Parent = m_Parent;
                    }
                }
            }
            get 
            {
                return m_Parent;
            }
        }

        private void FireCollectionChanged()
        {
            // The null item in the arguments marks a change to the collection as a whole rather
            // than to one entry.
            if (ChangedEvent != null)
                ChangedEvent(this, new ConfigItemEventArgs(HardwareConfigChangedTypes.ConfigItemCollectionChanged, null));
        }


        private void OnItemAdded(ConfigItem NewItem)
        {
            if (AddedItem != null)
            {
                ConfigItemEventArgs e = new ConfigItemEventArgs(HardwareConfigChangedTypes.ConfigItemCollectionChanged, NewItem);
                AddedItem(this, e);
            }
        }

        /// <summary>
        /// Passes an item's change on with the item itself as sender, calling UpdateItem on it
        /// first; with no subscriber the item is not updated at all.
        /// </summary>
        public void SubItem_Changed(object source, ConfigItemEventArgs e)
        {
            if (ChangedEvent != null)
            {
                e.ConfigItem.UpdateItem();
                ChangedEvent(source, e);
            }
        }
        
        [
        Description("Sub Item Collection acess"),
        Browsable(true),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)
        ]
        public ConfigItem this[int index]
        {
            get {
                return List[index] as ConfigItem;
            }
        }

        /// <summary>
        /// The foreach casts each element to ConfigItem, so a non-ConfigItem entry throws; null
        /// entries are still stored but get no parent or handler. One ChangedEvent follows the
        /// whole batch and AddedItem is not raised.
        /// </summary>
        public void Add(ArrayList outList)
        {
            foreach (ConfigItem item in outList)
            {
                if (item != null)
                {
                    item.Parent = m_Parent;
                    item.ChangedEvent += new ConfigItemChangedEventHandler(SubItem_Changed);
                }
                List.Add(item);
            }
            FireCollectionChanged();
        }

        public void AddRange(ConfigItem[] subItems)
        {
            // The lock is held across all inserts, so every per-item AddedItem and ChangedEvent
            // handler runs inside it; three items mean three of each event.
            lock (List.SyncRoot)
            {
                for (int i = 0; i < subItems.Length; i++)
                {
                    Add(subItems[i]);
                }
            }
        }

        public ConfigItem Add(string strItemText)
        {
            return Insert(-1, strItemText);
        }

        public int Add(ConfigItem subItem)
        {
            return Insert(-1, subItem);
        }

        public int Insert(int index, ConfigItem subItem)
        {
            if (subItem!=null)
            {
                subItem.Parent = m_Parent;
                subItem.ChangedEvent +=new ConfigItemChangedEventHandler(SubItem_Changed);
                // A negative index appends and is replaced by the slot List.Add reports, e.g.
                // appending to two items returns 2; a null item is skipped and the index comes
                // back unchanged, so Add(null) returns -1.
                if (index < 0)
                {
                    index = List.Add(subItem);
                    OnItemAdded(subItem);
                    FireCollectionChanged();
                }
                else
                {
                    List.Insert(index, subItem);
                    OnItemAdded(subItem);
                    FireCollectionChanged();
                }
            }
            return index;
        }

        public ConfigItem Insert(int nIndex, string strItemText)
        {
            ConfigItem configItem = new ConfigItem();
            configItem.Text = strItemText;

            // The position is discarded; callers get the new item, whose Text is the given string.
            nIndex = Insert(nIndex, configItem);
            return configItem;
        }

        public void Remove(ConfigItem subItem)
        {
            // ChangedEvent fires and the parent is cleared even when the item was not in the list.
            if (List.Contains(subItem))
            {
                List.Remove(subItem);
            }
            SetParent(subItem, false);
            FireCollectionChanged();
        }

        public ConfigItem RemoveAt(int index)
        {
            ConfigItem subItem = null;
            // An out-of-range index returns null and raises no event.
            if (index >= 0 && index < List.Count)
            {
                subItem = (ConfigItem)List[index];
                SetParent(subItem, false);

                List.RemoveAt(index);
                FireCollectionChanged();
            }
            return subItem;
        }

        public bool Contains(ConfigItem value)
        {

            return List.Contains(value);
        }

        public void Clear()
        {
            // Every item loses its parent before the list is emptied, then a single ChangedEvent
            // reports the clear.
            for (int i = 0; i < List.Count; i++)
            {
                ConfigItem subItem = (ConfigItem)List[i];
                SetParent(subItem, false);
            }
            List.Clear();
            FireCollectionChanged();
        }

        public int IndexOf(ConfigItem item)
        {
            return List.IndexOf(item);
        }


        /// <summary>
        /// bSet true copies the collection's parent and false sets it to null; nothing happens
        /// while the collection has no parent or the item is null.
        /// </summary>
        private void SetParent(ConfigItem item, bool bSet)
        {
            if (m_Parent != null && item != null)
            {
                if (bSet)
                {
                    item.Parent = m_Parent;
                }
                else
                {
                    item.Parent = null;
                }
            }
        }
    }
}
