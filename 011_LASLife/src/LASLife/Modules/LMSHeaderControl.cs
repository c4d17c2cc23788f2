using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic; 
using TaldeVel;
using VelmeTro.GUI;

namespace LASLife.Modules
{
	#region LMSHeaderControl

    internal class LMSHeaderControl
    {
        // This nested class HeaderEventArgs
        // contains the properties we want to pass
        // along with the header events.
        public class HeaderEventArgs : EventArgs 
        {
            /// <summary>
            /// ItemIndex is the element's HeaderIndex at the time the event is raised.
            /// </summary>
            public int ItemIndex;
            public EnumHeaderType eHeaderType;
            public bool bSelected;
            public string text;
            /// <summary>
            /// Offset and ResizedWidth are filled only by the position events; other events leave
            /// them at zero.
            /// </summary>
            public int offset;
            public int ResizedWidth; // for recalculating the dimensions of the header
        }

        

        // The height of the cell which the header item will take up
        protected int m_nCellHeight;

        // The width of the cell
        protected int m_nCellWidth;

        // The list of elements in the header.
        protected ArrayList m_HeaderElementList;

        // The item which get selected
        LMSDataElement ItemSelected;
        
        // To indicate a horizontal header and vertical Header
        EnumHeaderType eHeaderType;

        #region Events

        // Event delegates 
        /// <summary>
        /// This Event is raised when user changes the edit text in the header.
        /// </summary>
        public event System.EventHandler HeaderTextChangedEventHandler;

              
        /// <summary>
        /// This Event is raised when a item is unselected in the header.
        /// </summary>
        public event System.EventHandler HeaderItemUnSelectedEventHandler;
        
        
        /// <summary>
        /// This Event is raised when a item is selected in the header.
        /// </summary>
        public event System.EventHandler HeaderItemSelectedEventHandler;


        /// <summary>
        /// This Event is raised while an item is being resized, before its final position is reached.
        /// </summary>
        public event System.EventHandler HeaderChangingItemPositionEventHandler;


        /// <summary>
        /// This Event is raised when the resize of an item is completed.
        /// </summary>
        public event System.EventHandler HeaderChangedItemPositionEventHandler;


        /// <summary>
        /// This Event is raised when an item is double clicked.
        /// </summary>
        public event System.EventHandler HeaderItemDoubleClickedEventHandler;

        
        #endregion 

        /// <summary>
        /// Parameterized constructor which will initialize the header control with the type desired for the header control.
        /// </summary>
        /// <param name="type">The type of the Header - Horizontal or Vertical </param>
        public LMSHeaderControl(EnumHeaderType type)
        {
            eHeaderType = type;
            m_HeaderElementList = new ArrayList();
            LMSDataElement newElement = new LMSDataElement();
            
        }

       

        /// <summary>
        /// Adds a new element to the header.
        /// </summary>
        /// <param name="NewElement">The new element to be added to the header.</param>
        internal void Add(LMSDataElement NewElement)
        {
            // This is bit messy only, because of the event proxy issue, when ever a item is added we have to do the registration
            // for the required events of every item , with the controlproxy.
            NewElement.ItemSelectedEventHandler += new System.EventHandler(this.OnItemSelectedEventHandler);
            NewElement.ItemUnSelectedEventHandler += new System.EventHandler(this.OnItemUnSelectedEventHandler);
            NewElement.PositionOrSizeChangedEventHandler += new System.EventHandler(this.OnChangedPositionEventHandler);
            NewElement.PositionOrSizeChangingEventHandler += new System.EventHandler(this.OnChangingPositionEventHandler);
            NewElement.TextChanged += new System.EventHandler(this.OnTextChangedEventHandler);
            NewElement.ItemSaveLocationEventHandler += new System.EventHandler(this.OnItemSaveLocationEventHandler);
            NewElement.DoubleClick += new System.EventHandler(this.OnItemDoubleClickedEventHandler);
            // HeaderIndex is the position the element takes in the list, so indices stay equal to
            // list positions as long as elements are only appended here.
            NewElement.HeaderIndex = m_HeaderElementList.Count;
            NewElement.HeaderType = this.HeaderType; // set the type
            m_HeaderElementList.Add(NewElement);
        }

        /// <summary>
        /// Removes a header element by index.
        /// </summary>
        /// <param name="index">The index of the item to e removed.</param>
        internal LMSDataElement RemoveAt(int index)
        {
           
            // Stays null unless the index is valid, which is how callers tell a failed removal.
            LMSDataElement item  = null;
            // remove
            if( index < ElementList.Count && index >= 0  )
            {
                LMSDataElement element = (LMSDataElement)m_HeaderElementList[index];
                // Each handler removed here matches one added in Add, so a removed element no
                // longer raises events on this header.
                element.ItemSelectedEventHandler -= new System.EventHandler(this.OnItemSelectedEventHandler);
                element.ItemUnSelectedEventHandler -= new System.EventHandler(this.OnItemUnSelectedEventHandler);
                element.PositionOrSizeChangedEventHandler -= new System.EventHandler(this.OnChangedPositionEventHandler);
                element.PositionOrSizeChangingEventHandler -= new System.EventHandler(this.OnChangingPositionEventHandler);
                element.TextChanged -= new System.EventHandler(this.OnTextChangedEventHandler);
                element.ItemSaveLocationEventHandler -= new System.EventHandler(this.OnItemSaveLocationEventHandler);
                element.DoubleClick -= new System.EventHandler(this.OnItemDoubleClickedEventHandler);
                
                item = element;
                if( ItemSelected == element )
                {
                    ItemSelected = null;
                }
                m_HeaderElementList.Remove(element);
                // After a removal every later element has moved down one slot, so all indices are
                // rewritten to keep HeaderIndex equal to the list position that the event args
                // report.
                for( int i = 0 ; i < m_HeaderElementList.Count ; ++i ) // refix the element indices 
                {
                    element = (LMSDataElement)m_HeaderElementList[i];
                    element.HeaderIndex = i; 
                }

            }

           
            // The removed element is returned with its events detached, so the caller decides what
            // happens to the control.
            return item;
        }


        #region helper functions
        // Helper function which will resize the header and its elements.
        private void ResizeHeaderElements(int iStart , int offset)
        {
            // move the left of the item to the final resize width 
            if( eHeaderType  == EnumHeaderType.Horizontal )
            {
                // Elements from iStart to the end are shifted by the same offset, so their spacing
                // is kept and only the gap after the resized item changes.
                if( offset >= 0 )
                {
                    for( int i = iStart ; i < m_HeaderElementList.Count ; ++i )
                    {
                        LMSDataElement elementMod = (LMSDataElement)m_HeaderElementList[i];
                        // Offset is added to LocationSaved, not to the current Location, so
                        // repeated changing events during one drag do not accumulate; with
                        // LocationSaved.X 100 and offset 20 the element sits at 120 however many
                        // times this runs.
                        elementMod.Location = new Point(elementMod.LocationSaved.X + offset , elementMod.Location.Y);
                    }
                }
                if( offset < 0 )
                {
                    // A negative offset walks the list from the last element back to iStart, the
                    // mirror of the forward walk used for growing.
                    for( int i = m_HeaderElementList.Count - 1 ; i >= iStart ; --i )
                    {
                       LMSDataElement elementMod = (LMSDataElement)m_HeaderElementList[i];
                       elementMod.Location = new Point(elementMod.LocationSaved.X + offset , elementMod.Location.Y);
                    }  
                }
            }
            if( eHeaderType == EnumHeaderType.Vertical )
            {
                if( offset >= 0)
                {
                    for( int i = iStart ; i < m_HeaderElementList.Count ; ++i )
                    {
                        LMSDataElement elementMod = (LMSDataElement)m_HeaderElementList[i];
                        elementMod.Location = new Point(elementMod.Location.X ,    elementMod.LocationSaved.Y + offset );
                    }
                }
                if( offset < 0 )
                {
                    for( int i = m_HeaderElementList.Count - 1 ; i >= iStart ; --i )
                    {
                        LMSDataElement elementMod = (LMSDataElement)m_HeaderElementList[i];
                        elementMod.Location = new Point(elementMod.Location.X ,    elementMod.LocationSaved.Y + offset );
                    }
                }

            }
        }
        #endregion

        #region interface

        /// <summary>
        /// Sets text of the header element.
        /// </summary>
        public bool SetTextAt(int index , string text)
        {
            // Returns false with no change when the index has no element.
            bool success = true;
            // get the element
            LMSDataElement element = GetCellControl(index);
            if( element != null )
            {
                element.Text = text;
                element.Invalidate() ;
            }
            else
            {
                success = false;
            }


            return success;
        }

        
        /// <summary>
        /// Called to get the text of a element in the header.
        /// </summary>
        public bool GetTextAt(int index , ref string text)
        {
            // On an invalid index text is left as passed in and false is returned.
            bool success = true;
            // get the element
            LMSDataElement element = GetCellControl(index);
            if( element != null )
            {
                text  = element.Text;
            }
            else
            {
                success = false;
            }

            return success;
        }

        #endregion
        // Gets the cell control at the index
        // if index is invalid, function returns null
        private LMSDataElement GetCellControl(int index)
        {
            LMSDataElement element = null;
            // The null check covers ElementList being replaced through its public setter.
            if( ElementList != null && index >= 0 && index < ElementList.Count )
            {
                element = (LMSDataElement)ElementList[index];
            }
            return element;
        }
        #region Event Handlers

        private void OnItemSelectedEventHandler(object sender , System.EventArgs e )
        {
            HeaderEventArgs eventArgs = new HeaderEventArgs() ;
            LMSDataElement element = (LMSDataElement)sender;

            // Selecting another element deselects the previous one, keeping at most one selected
            // item; reselecting the same element leaves it alone.
            if( ItemSelected != null && ItemSelected != element )
            {
                // in a single selection scenario uncheck the previous element 
                // in a multiple selection scenario we can remove these lines
                ItemSelected.Selected = false;
            }
            
            {
                if( HeaderItemSelectedEventHandler != null)
                {
                    eventArgs.ItemIndex = element.HeaderIndex;
                    eventArgs.text = element.Text ;
                    eventArgs.bSelected = element.Selected ;
                    eventArgs.eHeaderType = eHeaderType;
                    HeaderItemSelectedEventHandler(this , eventArgs);
                }

            }
            // ItemSelected is set after the event is raised, so during
            // HeaderItemSelectedEventHandler SelectedItem still returns the previous item.
            ItemSelected = element;
        }

        private void OnItemUnSelectedEventHandler( object sender , System.EventArgs e ) 
        {
            HeaderEventArgs eventArgs = new HeaderEventArgs() ;
            LMSDataElement element = (LMSDataElement)sender;
            
            {
                if( HeaderItemUnSelectedEventHandler != null)
                {
                    eventArgs.ItemIndex = element.HeaderIndex;
                    eventArgs.text = element.Text ;
                    eventArgs.bSelected = element.Selected ;
                    eventArgs.eHeaderType = eHeaderType;
                    HeaderItemUnSelectedEventHandler(this , eventArgs);
                }
            }
           
        }

        private void OnTextChangedEventHandler( object sender , System.EventArgs e )
        {

            HeaderEventArgs eventArgs = new HeaderEventArgs() ;
            
            if( HeaderTextChangedEventHandler != null)
            {
                    LMSDataElement element = (LMSDataElement)sender;

                    eventArgs.ItemIndex = element.HeaderIndex ;
                    eventArgs.text =  element.Text ;
                    eventArgs.bSelected = element.Selected ;
                    eventArgs.eHeaderType = eHeaderType;
                
                    HeaderTextChangedEventHandler(this , eventArgs);
            }

            
        }

        private void OnChangingPositionEventHandler( object sender , System.EventArgs e ) 
        {
            HeaderEventArgs eventArgs = new HeaderEventArgs() ;
            LMSDataElement element = (LMSDataElement)sender;;
            // fill up the event args structure 
            eventArgs.ItemIndex = element.HeaderIndex;
            eventArgs.text = element.Text ;
            eventArgs.bSelected = element.Selected;
            eventArgs.eHeaderType = eHeaderType;
            eventArgs.offset = element.Offset;
            eventArgs.ResizedWidth = element.Width;
            
            // we need to move the all elements from (this index + 1(right) to end) 
            // by the offset, layout each element 
            ResizeHeaderElements( element.HeaderIndex + 1 , element.Offset );
            // Parent is used without a null check, so an element that raises this event must
            // already sit on a parent control.
            element.Parent.Refresh();
            // bubble up the event
            if( HeaderChangingItemPositionEventHandler != null )
            {
                HeaderChangingItemPositionEventHandler( this  , eventArgs );
            }

        }

        private void OnChangedPositionEventHandler( object sender , System.EventArgs e ) 
        {
            HeaderEventArgs eventArgs = new HeaderEventArgs() ;
            
            if( HeaderChangedItemPositionEventHandler != null )
            {
                LMSDataElement element = (LMSDataElement)sender;
                // fill up the event args structure 
                eventArgs.ItemIndex = element.HeaderIndex;
                eventArgs.text = element.Text ;
                eventArgs.bSelected = element.Selected;
                eventArgs.eHeaderType = eHeaderType;
                eventArgs.offset = element.Offset;
                eventArgs.ResizedWidth = element.Width;
                // we need to move the all elements from (this index + 1(right) to end) 
                // by the offset, layout each element 
                ResizeHeaderElements( element.HeaderIndex + 1 , element.Offset );
                // bubble up the event
                
                HeaderChangedItemPositionEventHandler( this  , eventArgs );
                // The refresh runs after subscribers are notified, so any layout they change in
                // the handler is painted in the same pass.
                element.Parent.Refresh();
            }
        }

        private void OnItemSaveLocationEventHandler( object sender , System.EventArgs e )
        {
            // The cast assumes this event always carries ItemSaveStateArgs; any other EventArgs
            // type throws InvalidCastException here.
            LMSDataElement.ItemSaveStateArgs ignoreArgs = (LMSDataElement.ItemSaveStateArgs) e ;
            if( ignoreArgs.bSaveState )
            {
                // save the all the items in the header with its current position 
                for( int i = 0 ; i < ElementList.Count ; ++i )
                {
                    LMSDataElement element = (LMSDataElement)ElementList[i];
                    element.LocationSaved = element.Location;
                }
            }
        }


        private void OnItemDoubleClickedEventHandler( object sender , System.EventArgs e)
        {
            
            HeaderEventArgs eventArgs = new HeaderEventArgs() ;
            LMSDataElement element = (LMSDataElement)sender;
            if( HeaderItemDoubleClickedEventHandler != null)
            {
                // fill up the event args structure 
                eventArgs.ItemIndex = element.HeaderIndex;
                eventArgs.text = element.Text ;
                eventArgs.bSelected = element.Selected;
                eventArgs.eHeaderType = eHeaderType;
                
                // bubble up the event
                
                HeaderItemDoubleClickedEventHandler( this  , eventArgs );
            }

        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the selected item on the header.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public LMSDataElement SelectedItem
        {
            get
            {
                return ItemSelected;
            }
        }
       

        /// <summary>
        /// Gets or sets the type of the header Horoizontal or Vertical.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public EnumHeaderType HeaderType
        {
            get
            {
                return eHeaderType;
            }
            set
            {
                eHeaderType = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the width of the cells in the header.
        /// </summary>
        [Category("Appearance")]
        [Description(" The width of the cells in header")]
        [Browsable(true)]
        public int WidthCell
        {
            get
            {
                return m_nCellWidth;
            }
            set
            {
                m_nCellWidth = value;
            }
        }
        

        /// <summary>
        /// Gets or sets the height of the cells in the header.
        /// </summary>
        [Category("Appearance")]
        [Browsable(true)]
        [Description(" The height of the cells in header")]
        public int HeightCell
        {
            get
            {
                return m_nCellHeight;
            }
            set
            {
                m_nCellHeight = value ;
            }
        }

        /// <summary>
        /// Gets or sets the list of header elements.
        /// </summary>
        [Browsable(true)]
        [Category("Data")]
        [Description("A list of header elements")]
        public ArrayList ElementList
        {
            get
            {
                return m_HeaderElementList;
            }
            set
            {
                // A list set here replaces the one Add and RemoveAt work on; its items must be
                // LMSDataElement or the casts throw.
                m_HeaderElementList = value;
            }
        }

       

        #endregion
    }

	#endregion

}
