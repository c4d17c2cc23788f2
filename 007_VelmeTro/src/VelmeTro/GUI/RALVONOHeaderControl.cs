using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections;

/*
 * Generic header control for separating programming logic from GUI - use attributes to get and set
 * the member variabel that are related to the visual layout.
 */
namespace VelmeTro.GUI
{
    /// <summary>
    /// Header control for containing several data elements in order to create a header for a specified control.
    /// </summary>
    internal class RALVONOHeaderControl
    {
        /* local member variables */
        #region private member variables
		/// <summary>Cell height</summary>
        protected int m_nCellHeight;
       
        /// <summary>Cell width</summary>
        protected int m_nCellWidth;

        /// <summary>The list containing all of the header elements.</summary>
        protected ArrayList m_HeaderElementList;
		
		/// <summary>
		/// The one element currently selected. It stays null until an element raises its selected
		/// event.
		/// </summary>
		private LMSDataElement ItemSelected;
		private EnumHeaderType eHeaderType;
        #endregion

        /// <summary>
        /// Every forwarded event fills ItemIndex, text, bSelected and eHeaderType. Only the
        /// position events set offset and ResizedWidth; elsewhere they stay 0.
        /// </summary>
        public class HeaderEventArgs : EventArgs
        {
            /// <summary>Index of header in element list</summary>
			public int		ItemIndex;
            /// <summary>Type of header</summary>
			public EnumHeaderType eHeaderType;
            /// <summary>Value of select state.</summary>
			public bool		bSelected;
            /// <summary>Value of the the text inside.</summary>
			public string	text;
            /// <summary>Value of offset if changed dynamically.</summary>
			public int		offset;
            /// <summary>Width of resized element containing header item.</summary>
			public int		ResizedWidth;
		}

		#region eventhandlers

        /// <summary> The TextChanged event handler passed to the include elements.</summary>
		public event EventHandler HeaderTextChangedEventHandler;

        /// <summary> The ItemUnSelectedEventHandler event handler passed to the include elements.</summary>
		public event EventHandler HeaderItemUnSelectedEventHandler;

        /// <summary> The ItemSelectedEventHandler event handler passed to the include elements.</summary>
		public event EventHandler HeaderItemSelectedEventHandler;

        /// <summary> The ItemChangingPositonEventHandler event handler passed to the include elements.</summary>
		public event EventHandler HeaderChangingItemPositionEventHandler;
		
        /// <summary> The ItemChangedPositonEventHandler event handler passed to the include elements.</summary>
		public event EventHandler	HeaderChangedItemPositionEventHandler;
		
        /// <summary> The DoubleClicked event handler passed to the include elements.</summary>
		public event EventHandler HeaderItemDoubleClickedEventHandler;
		
		#endregion
		
		/* public member functions */
		#region public member function
		/// <summary>
		/// The header control constructor, where the type of the header must be defined - elements
		/// that pass the type of elements Y or X will cause the include elements to arange themselves
		/// accordingly.
		/// </summary>
		/// <param name="type">The header type (X or Y).</param>
		public RALVONOHeaderControl(EnumHeaderType type)
		{
			eHeaderType		= type;
			m_HeaderElementList = new ArrayList();
            LMSDataElement newItem = new LMSDataElement();
		}
		#endregion

		/* member functions */
		#region private member functions


		/// <summary>
		/// Add a new element to the header.
		/// </summary>
		/// <param name="NewElement">Add the new RALVONODataElement to the header list ::background paint to the header control.</param>
		internal void Add(LMSDataElement NewElement)
		{			
			/* atach event to the new element that are added (selected or deselected) */
			NewElement.ItemSelectedEventHandler += new EventHandler(OnItemSelectedEventHandler);
			NewElement.ItemUnSelectedEventHandler += new EventHandler(OnItemUnSelectedEventHandler);
			NewElement.PositionOrSizeChangedEventHandler += new EventHandler(OnChangedPositionEventHandler);
			NewElement.PositionOrSizeChangingEventHandler += new EventHandler(OnChangingPositionEventHandler);
			NewElement.TextChanged += new EventHandler(OnTextChangedEventHandler);
			NewElement.ItemSaveLocationEventHandler += new EventHandler(OnItemSaveLocationEventHandler);
			NewElement.DoubleClick += new EventHandler(OnItemDoubleClickedEventHandler);

			/* index */
			NewElement.HeaderIndex = m_HeaderElementList.Count;
			// HeaderIndex takes the count before the add, so it equals the element's position in
			// the list. ResizeHeaderElements and the event arguments rely on that match. Elements
			// keep the header type they were given here.
			NewElement.HeaderType = HeaderType;
			
			/* add element to list */
			this.m_HeaderElementList.Add(NewElement);
		}
		
		/// <summary>
		/// Returns the removed element, or null when index is out of range. It detaches exactly the
		/// handlers Add attached.
		/// </summary>
		internal LMSDataElement RemoveAt(int index)
		{
			LMSDataElement ret = null;
			if (index < this.ElementList.Count && index >=0)
			{
				LMSDataElement remove = (LMSDataElement)this.m_HeaderElementList[index];
				// A new delegate instance can unsubscribe because delegates to the same method on
				// the same instance compare equal.
				remove.ItemSelectedEventHandler -= new EventHandler(OnItemSelectedEventHandler);
				remove.ItemUnSelectedEventHandler -= new EventHandler(OnItemUnSelectedEventHandler);
				remove.PositionOrSizeChangedEventHandler -= new EventHandler(OnChangedPositionEventHandler);
				remove.PositionOrSizeChangingEventHandler -= new EventHandler(OnChangingPositionEventHandler);
				remove.TextChanged -= new EventHandler(OnTextChangedEventHandler);
				remove.ItemSaveLocationEventHandler -= new EventHandler(OnItemSaveLocationEventHandler);
				remove.DoubleClick -= new EventHandler(OnItemDoubleClickedEventHandler);
				ret = remove;

				this.m_HeaderElementList.Remove(remove);

				/* upadate headerindex of other elements */
				for (int i = 0; i <this.m_HeaderElementList.Count;i++)
				{
					// Renumber the remaining elements so HeaderIndex still equals list position.
					// For example, removing index 1 from four elements turns the old indices 2 and
					// 3 into 1 and 2.
					remove = (LMSDataElement)this.m_HeaderElementList[i];
					remove.HeaderIndex = i;
				}
			}
			return ret;
		}

        /// <summary>
        /// Adjust all elements after elements[iStart] with the offset.
        /// </summary>
        /// <param name="iStart">The start index.</param>
        /// <param name="offset">The offset to add.</param>		
        private void ResizeHeaderElements(int iStart, int offset)
        {
            /* adjust all elements starting from index iStart with increment iOffset */
            if (eHeaderType == EnumHeaderType.xHeader)
            {
                if (offset >= 0)
                {
                    for (int i = iStart; i < m_HeaderElementList.Count; i++)
                    {
                        LMSDataElement element = (LMSDataElement)m_HeaderElementList[i];
                        element.Location = new Point(element.LocationSaved.X + offset, element.Location.Y);
                    }
                }
                if (offset < 0)
                {
                    for (int i = m_HeaderElementList.Count - 1; i >= iStart; i--)
                    {
                        LMSDataElement element = (LMSDataElement)m_HeaderElementList[i];
                        element.Location = new Point(element.LocationSaved.X + offset, element.Location.Y);
                    }
                }
            }
            if (eHeaderType == EnumHeaderType.yHeader)
            {
                if (offset >= 0)
                {
                    for (int i = iStart; i < m_HeaderElementList.Count; i++)
                    {
                        LMSDataElement element = (LMSDataElement)m_HeaderElementList[i];
                        element.Location = new Point(element.Location.X, element.LocationSaved.Y + offset);
                    }
                }
                if (offset < 0)
                {
                    for (int i = m_HeaderElementList.Count - 1; i >= iStart; i--)
                    {
                        LMSDataElement element = (LMSDataElement)m_HeaderElementList[i];
                        element.Location = new Point(element.Location.X, element.LocationSaved.Y + offset);
                    }
                }
            }
        }
		/// <summary>
		/// Returns false and changes nothing when index is out of range. Invalidate makes the new
		/// text repaint.
		/// </summary>
		public bool SetTextAt(int index, string text)
		{
			bool ret = true;
			LMSDataElement c = GetCellControl(index);
			if (c!= null)
			{
				c.Text = text;
				c.Invalidate();
			}
			else
				ret = false;

			return ret;
		}

        /// <summary>
        /// When this returns false, text is left as the caller passed it.
        /// </summary>
        public bool GetTextAt(int index, ref string text)
        {
            bool ret = true;

            LMSDataElement c = GetCellControl(index);
            if (c != null)
            {
                text = c.Text;
            }
            else
                ret = false;

            return ret;
        }

        /// <summary>
        /// Returns null for a null list or an index outside 0..Count-1.
        /// </summary>
        private LMSDataElement GetCellControl(int index)
        {
            LMSDataElement ret = null;
            if (this.ElementList != null)
            {
                if (index >= 0 && index < this.ElementList.Count)
                {
                    ret = (LMSDataElement)this.ElementList[index];
                }
            }
            return ret;
        }
		#endregion

		#region eventhandling private method
		/// <summary>
		/// Handle item selected event from one of the data elements.
		/// </summary>
		/// <param name="sender">The sender object.</param>
		/// <param name="e">The event arguments.</param>
		private void OnItemSelectedEventHandler(object sender, EventArgs e)
		{
			HeaderEventArgs evt = new HeaderEventArgs();
			LMSDataElement elem = (LMSDataElement)sender;
			
			//unselect current selected
			if (ItemSelected != null )
			{
				// Selecting the element that is already selected does not deselect it. Only one
				// element stays selected at a time.
				if (ItemSelected != elem)
					ItemSelected.Selected = false;
			}
			
			if (HeaderItemSelectedEventHandler != null)
			{
				evt.ItemIndex = elem.HeaderIndex;
				evt.text = elem.Text;
				evt.bSelected = elem.Selected;
				evt.eHeaderType = this.eHeaderType;
				// ItemSelected is updated only after this call, so handlers still see the previous
				// element in SelectedItem.
				HeaderItemSelectedEventHandler(this, evt);
			}
			
			/* save current selected */
			ItemSelected = elem;
		}

		/// <summary>
		/// Handle item unselected event from one of the data elements.
		/// </summary>
		/// <param name="sender">The sender object.</param>
		/// <param name="e">The event arguments.</param>
		private void OnItemUnSelectedEventHandler(object sender, EventArgs e)
		{
			HeaderEventArgs evt = new HeaderEventArgs();
			LMSDataElement elem = (LMSDataElement)sender;
			if (HeaderItemUnSelectedEventHandler != null)
			{
				evt.ItemIndex = elem.HeaderIndex;
				evt.text = elem.Text;
				evt.bSelected = elem.Selected;
				evt.eHeaderType = this.eHeaderType;
				HeaderItemUnSelectedEventHandler(this, evt);
			}
		}

		/// <summary>
		/// Handle text changed event from one of the data elements.
		/// </summary>
		/// <param name="sender">The sender object.</param>
		/// <param name="e">The event arguments.</param>
		private void OnTextChangedEventHandler(object sender, EventArgs e)
		{
			HeaderEventArgs evt = new HeaderEventArgs();
			if (HeaderTextChangedEventHandler != null)
			{
				LMSDataElement elem = (LMSDataElement)sender;
				evt.ItemIndex = elem.HeaderIndex;
				evt.text = elem.Text;
				evt.bSelected = elem.Selected;
				evt.eHeaderType = this.eHeaderType;
				HeaderTextChangedEventHandler(this, evt);
			}
		}

		/// <summary>
		/// Handle changing item position event from one of the data elements.
		/// </summary>
		/// <param name="sender">The sender object.</param>
		/// <param name="e">The event arguments.</param>
		private void OnChangingPositionEventHandler(object sender, EventArgs e)
		{		
			HeaderEventArgs evt = new HeaderEventArgs();
			LMSDataElement elem = (LMSDataElement)sender;
			evt.ItemIndex = elem.HeaderIndex;
			evt.text = elem.Text;
			evt.bSelected = elem.Selected;
			evt.eHeaderType = this.eHeaderType;
			evt.offset = elem.Offset;
			evt.ResizedWidth = elem.Width;

			// Only the elements after the sender shift by its Offset; the sender and earlier
			// elements stay put. The realignment runs even with no subscriber, and before
			// subscribers are told. The element must have a Parent, which is refreshed so the
			// vacated area is redrawn.
			ResizeHeaderElements(elem.HeaderIndex + 1,elem.Offset);
            elem.Parent.Refresh();

			if (HeaderChangingItemPositionEventHandler != null)
			{
				HeaderChangingItemPositionEventHandler(this, evt);
			}
		}

		/// <summary>
		/// Handle changed item position event from one of the data elements.
		/// </summary>
		/// <param name="sender">The sender object.</param>
		/// <param name="e">The event arguments.</param>
		private void OnChangedPositionEventHandler(object sender, EventArgs e)
		{		
			HeaderEventArgs evt = new HeaderEventArgs();
			if (HeaderChangedItemPositionEventHandler != null)
			{
				LMSDataElement elem = (LMSDataElement)sender;
				evt.ItemIndex = elem.HeaderIndex;
				evt.text = elem.Text;
				evt.bSelected = elem.Selected;
				evt.eHeaderType = this.eHeaderType;
				evt.offset = elem.Offset;
				evt.ResizedWidth = elem.Width;

				// In the changed event, realignment and refresh happen only inside the subscriber
				// check.
				ResizeHeaderElements(elem.HeaderIndex + 1,elem.Offset);

				HeaderChangedItemPositionEventHandler(this, evt);
				elem.Parent.Refresh();
			}
		}

		/// <summary>
		/// Save the  current position of each header element, so that it can be reset when somthing changed.
		/// </summary>
		/// <param name="sender">The object sending the event.</param>
		/// <param name="e">The event arguments.</param>
		private void OnItemSaveLocationEventHandler(object sender, EventArgs e)
		{
            // Cast to ArgsType
            LMSDataElement.ItemSaveStateArgs evt = (LMSDataElement.ItemSaveStateArgs)e;
            // Takes the snapshot that ResizeHeaderElements adds offsets to. It must arrive before
            // the changing events of a drag, or the offsets apply to an old baseline. A false
            // bSaveState is ignored.
            if (evt.bSaveState == true)
			{
				for (int i = 0; i <ElementList.Count;i++)
				{
					LMSDataElement elem = (LMSDataElement)ElementList[i];
					elem.LocationSaved = elem.Location;
				}
			}				
		}
			
		/// <summary>
		/// Handle double clicked event from one of the data elements.
		/// </summary>
		/// <param name="sender">The sender object.</param>
		/// <param name="e">The event arguments.</param>
		private void OnItemDoubleClickedEventHandler(object sender, EventArgs e)
		{
			HeaderEventArgs evt = new HeaderEventArgs();
			LMSDataElement elem = (LMSDataElement)sender;
			if (HeaderItemDoubleClickedEventHandler != null)
			{
				evt.ItemIndex = elem.HeaderIndex;
				evt.text = elem.Text;
				evt.bSelected = elem.Selected;
				evt.eHeaderType = this.eHeaderType;
				HeaderItemDoubleClickedEventHandler(this, evt);
			}
		}

		#endregion 

		#region properties
		[Browsable(false)]
		public LMSDataElement SelectedItem
		{
			get { return ItemSelected; }
		}

		/// <summary>
		/// Changing this later affects realignment direction and event arguments, but not the
		/// HeaderType already copied into added elements.
		/// </summary>
		[Browsable(false)]
		public EnumHeaderType HeaderType
		{
			get { return eHeaderType; }
			set { eHeaderType = value; }
		}

		/// <summary>
		/// Width and height are only stored; nothing in this class reads them.
		/// </summary>
		[Description(" The width of the cells in header")]
		[Browsable(true)]
		[Category("Appearance")]
		public int WidthCell
		{
			get { return m_nCellWidth; }
			set { m_nCellWidth = value; }
		}

		[Description(" The height of the cells in header")]
		[Category("Appearance")]
		[Browsable(true)]
		public int HeightCell
		{
			get { return m_nCellHeight; }
			set { m_nCellHeight = value; }
		}

		/// <summary>
		/// Assigning a list directly attaches no handlers and sets no HeaderIndex; only Add does
		/// that.
		/// </summary>
		[Browsable(true)]
		[Category("Data")]
		[Description("A list of header elements")]
		public ArrayList ElementList
		{
			get { return m_HeaderElementList; }
			set { m_HeaderElementList = value; }
		}
		#endregion
    }
}
