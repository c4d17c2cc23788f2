/*
 * Hosts ConfigItem controls and keeps them laid out in a wrapping grid. Changes reach it through
 * the item collection's events: an insert adds the item as a child control and hooks its
 * SizeChanged, and a pre-removal detaches it. Each insert, removal, clear, own resize, item resize
 * or ConfigItemChanged notification reruns OrganizeIcons. Activation is exclusive: when an item
 * reports ActivStateChanged, every other item is switched off and ItemActivatedEvent carries the
 * active item's ID. An optional table of available IDs hides items whose ID is not a key; when it
 * is null every item is shown.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using System.ComponentModel;

using VelmeTro.Collections;
using VelmeTro.SubControls;
using VelmeTro.Delegates;

namespace VelmeTro.GUI
{
	/// <summary>
	/// Summary description for ConfigItemList.
	/// </summary>
    [ToolboxItem(true)]
    [Designer(typeof(ConfigItemControlDesigner))]
    public class RALVONOConfigItemContainer : LMSControlPanel
    {
        #region consts
        /// <summary>
        /// Pixel margins: the first cell's top-left corner, the column gap and the row gap.
        /// m_StartPosLeft also serves as the right margin in the wrap test.
        /// </summary>
        private const int m_StartPosTop = 36;
        private const int m_StartPosLeft = 16;
        private const int m_HorzSpace = 8;
        private const int m_VertSpace = 16;
        #endregion

        #region members
        private ConfigItemCollection m_ConfigItemList;

        /// <summary>
        /// Null turns filtering off, so IsAvailable reports every ID as available.
        /// </summary>
        private Hashtable m_tableOfAllAvailableItems = null;
        #endregion

        #region events
        public event ConfigItemActivatedEventHandler ItemActivatedEvent;
        #endregion

        #region Contructor and Destructor
        public RALVONOConfigItemContainer()
        {
            m_ConfigItemList = new ConfigItemCollection(this);
            m_ConfigItemList.ChangedEvent += new ConfigItemChangedEventHandler(m_ConfigItemList_ChangedEvent);
            m_ConfigItemList.Inserted += new CollectionWithEvents.CollectionChange(this.OnInsertedItem);
            m_ConfigItemList.Removed += new CollectionWithEvents.CollectionChange(this.OnRemovedItem);
            m_ConfigItemList.Removing += new CollectionWithEvents.CollectionChange(this.OnRemovingItem);
            m_ConfigItemList.Cleared += new CollectionWithEvents.CollectionClear(this.OnClearedItems);
        }

        protected override void Dispose( bool disposing)
        {
            base.Dispose (disposing);
        }
        #endregion

        #region ConfigItemList modifing events
        protected void OnInsertedItem( int index, Object sender )
        {
            ConfigItem item = m_ConfigItemList[index];

            // add new item control if necessary
            if (!this.Controls.Contains (item))
            {
                this.Controls.Add (item);
                // Hooked only when the control is first added, so an item already among Controls
                // is not subscribed twice.
                item.SizeChanged += new EventHandler(item_Resize);
            }
            OrganizeIcons();

            item.UpdateItem();
        }

        protected void OnRemovingItem( int index, Object sender )
        {
            // Handled before removal because the item is read from the collection by index; the
            // relayout waits for OnRemovedItem, when the item is gone.
            ConfigItem item = m_ConfigItemList[index];
          
            //remove this item control if necessary
            if (this.Controls.Contains (item))
            {
                this.Controls.Remove (item);
            }
        }

        protected void OnRemovedItem( int index, Object sender )
        {
            OrganizeIcons();
        }

        protected void OnClearedItems()
        {
            OrganizeIcons();
        }

        private void m_ConfigItemList_ChangedEvent(object source, ConfigItemEventArgs e)
        {
            if(e.ChangedType == HardwareConfigChangedTypes.ActivStateChanged)
            {
                ItemActivated(e.ConfigItem);
            }

            if(e.ChangedType == HardwareConfigChangedTypes.ConfigItemChanged)
            {
                OrganizeIcons();
            }

        }
        #endregion

        #region ConfigItemList modifing events
        private void item_Resize(object sender, EventArgs e)
        {
            OrganizeIcons();
        }

        protected override void OnResize( EventArgs e )
        {
            base.OnResize( e );
            OrganizeIcons();
        }
        #endregion

        #region public methods

        /// <summary>
        /// Makes active exactly the items whose ID equals sID and deactivates the rest, returning
        /// true if any matched. With IDs A, B and C and sID "B", only B stays active and the result
        /// is true. An empty sID changes no item and returns false.
        /// </summary>
        public bool CheckIconState( string sID )
        {
            bool bRes = false;
            if(sID != String.Empty)
            {
                foreach(ConfigItem item in this.ConfigItemCollection)
                {
                    item.Active = (item.ID == sID);
                    if(item.Active == true)
                        bRes = true;
                }
            }
            return bRes;
        }
        #endregion

        #region protected methods

        /// <summary>
        /// Lays icons out in a grid whose cell is the largest item size. Unavailable items are
        /// hidden and take no cell. For example, with Width 200 and a widest item of 50, items go
        /// at 16, 74 and 132, and the fourth wraps because 190 + 50 + 16 &gt; 200. A new row starts
        /// 16 below the lowest bottom of the previous row.
        /// </summary>
        protected void OrganizeIcons()
        {
            // The cell size is taken over all items, hidden ones included, so an unavailable large
            // item still widens every cell.
            Size sizeMaxItem = GetMaxSizeOfItems();

            int nLeft       = m_StartPosLeft;
            int nTop        = m_StartPosTop;
            int nOwnWidth   = 0;
            int nOwnHeight  = 0;
            int nBottomMax  = 0;
            
            foreach(ConfigItem item in this.m_ConfigItemList)
            {
                if(IsAvailable(item.ID))
                {
                    item.Visible = true;

                    item.Location = new Point(nLeft, nTop);
                
                    // The next column starts a full cell width plus the gap to the right, whatever
                    // this item's own width is.
                    nLeft = item.Left + sizeMaxItem.Width + m_HorzSpace;

                    if(nBottomMax < item.Bottom) 
                        nBottomMax = item.Bottom;

                    // Rows only move down, so the current row's lowest bottom is also the lowest
                    // bottom overall.
                    nOwnHeight = nBottomMax;

                    // The wrap test looks ahead at the next cell after placing this one, so a
                    // row's first item is always placed, even when the control is narrower than
                    // one cell.
                    if(nLeft + sizeMaxItem.Width + m_StartPosLeft > this.Width)
                    {
                        nLeft = m_StartPosLeft;
                        nTop = nBottomMax + m_VertSpace;
                        nBottomMax = 0;
                        nOwnWidth ++;
                    }
                }
                else
                {
                    item.Visible = false;
                }
            }

            // Height is the lowest bottom plus 16, with a floor of 50: a lowest bottom of 120
            // gives 136, and an empty or fully hidden list gives 50. Changing Height raises
            // Resize, which reruns this method; the second pass yields the same height, so it
            // stops there.
            this.Height = Math.Max(nOwnHeight + m_VertSpace, 50);
            this.SendSizeChangedEvent();
        }

        protected Size GetMaxSizeOfItems()
        {
            Size sizeMaxItem = new Size(0,0);
            
            foreach(ConfigItem item in this.m_ConfigItemList)
            {
                // Width and height maxima are tracked separately, so the cell can be wider than
                // one item and taller than another; an empty list gives 0 by 0.
                if(item.Size.Width > sizeMaxItem.Width) sizeMaxItem.Width = item.Size.Width;
                if(item.Size.Height > sizeMaxItem.Height) sizeMaxItem.Height = item.Size.Height;
            }

            return sizeMaxItem;
        }

        protected bool IsAvailable(string sID)
        {
            bool bAvailable = true;

            if(m_tableOfAllAvailableItems!=null)
            {
                // Only the keys are checked; the table's values play no part.
                bAvailable = m_tableOfAllAvailableItems.ContainsKey(sID);
            }

            return bAvailable;
        }

        protected void ItemActivated(ConfigItem activeItem)
        {
            foreach(ConfigItem item in this.m_ConfigItemList)
            {
                // The comparison is by reference, so only the exact control instance passed in
                // keeps its state, and this method never sets that state.
                if(item!=activeItem)
                {
                    item.Active = false;
                }
            }

			if(this.ItemActivatedEvent != null)
			{
				ConfigItemActivatedArgs newValue = new ConfigItemActivatedArgs(activeItem.ID, activeItem);
				ItemActivatedEvent(this, newValue);
			}
        }

        #endregion

        #region properties

        [Description("Get a record item at a specified index.")]
        [Browsable(false)]
        public ConfigItem this[int index]
        {
            get
            {
                return m_ConfigItemList[index];
            }
        }

        [Browsable(true)]
        [Description("The collection of config items.")]
        [Category("Collections")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ConfigItemCollection ConfigItemCollection
        {
            get
            {
                return m_ConfigItemList;
            }
            
            set
            {
                // Only the collection created in the constructor has the insert, remove, clear and
                // change handlers attached; an instance assigned here gets none of them.
                m_ConfigItemList = value;
            }
        }

        public Hashtable TableOfAllItemIDs
        {
            get
            {
                return m_tableOfAllAvailableItems;
            }

            set 
            {
                m_tableOfAllAvailableItems = value;
            }
        }

        #endregion
    }
}
