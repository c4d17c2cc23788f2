/*
 * Keeps an ordered list of RALVONOThumbnail objects and tells subscribers about each change
 * through four events: single adds or inserts, range inserts, single removals and range removals.
 * Each event carries a ThumbCollectionEventArgs that names the action and the index or inclusive
 * index range involved. Add and InsertAt raise the position event, while AddRange and InsertRange
 * raise the range event. RemoveAt and both RemoveRange overloads take items out of the inner list
 * first, then hand them to subscribers, then dispose them, so handlers still see live thumbnails.
 * Clear runs through the index-based RemoveRange.
 */
using System;
using System.Collections;

using VelmeTro.GUI;

namespace VelmeTro.Collections
{
    /// <summary>
    /// Das hier ist eine Liste von Thumbnails.
    /// Ueber Events koennen z.B. die Umgebung ueber Aenderungen 
    /// an dieser Collection informiert werden.
    /// </summary>

    #region ThumbnailCollection

    public class ThumbnailCollection : CollectionWithEvents
    {
        #region private members
        /// <summary>
        /// Backing delegates for the four events. Each stays null until something subscribes, and
        /// every raising method checks for null before building event arguments.
        /// </summary>
        private System.EventHandler m_OnRemovedRangeEventHandler;
        private System.EventHandler m_OnAddedRangeEventHandler;
        private System.EventHandler m_OnRemovedAtPositionHandler;
        private System.EventHandler m_OnAddedAtPositionHandler;
        #endregion

        #region constructors
        public ThumbnailCollection() : base()
        {
        }
        #endregion

        #region events
        public event System.EventHandler RemovedRangeEventHandler
        {
            add
            {
                // Locking on the instance keeps concurrent subscribe and unsubscribe calls from
                // losing each other's Delegate.Combine results. The other three events use the
                // same pattern.
                lock (this)
                {
                    m_OnRemovedRangeEventHandler = (System.EventHandler)
                        System.Delegate.Combine(m_OnRemovedRangeEventHandler, value);
                }
            }
            remove
            {
                lock (this)
                {
                    m_OnRemovedRangeEventHandler = (System.EventHandler)
                        System.Delegate.Remove(m_OnRemovedRangeEventHandler, value);
                }
            }
        }
        public event System.EventHandler AddedRangeEventHandler
        {
            add
            {
                lock (this)
                {
                    m_OnAddedRangeEventHandler = (System.EventHandler)
                        System.Delegate.Combine(m_OnAddedRangeEventHandler, value);
                }
            }
            remove
            {
                lock (this)
                {
                    m_OnAddedRangeEventHandler = (System.EventHandler)
                        System.Delegate.Remove(m_OnAddedRangeEventHandler, value);
                }
            }
        }
        public event System.EventHandler RemovedAtPositionEventHandler
        {
            add
            {
                lock (this)
                {
                    m_OnRemovedAtPositionHandler = (System.EventHandler)
                        System.Delegate.Combine(m_OnRemovedAtPositionHandler, value);
                }
            }
            remove
            {
                lock (this)
                {
                    m_OnRemovedAtPositionHandler = (System.EventHandler)
                        System.Delegate.Remove(m_OnRemovedAtPositionHandler, value);
                }
            }
        }
        public event System.EventHandler AddedAtPositionEventHandler
        {
            add
            {
                lock (this)
                {
                    m_OnAddedAtPositionHandler = (System.EventHandler)
                        System.Delegate.Combine(m_OnAddedAtPositionHandler, value);
                }
            }
            remove
            {
                lock (this)
                {
                    m_OnAddedAtPositionHandler = (System.EventHandler)
                        System.Delegate.Remove(m_OnAddedAtPositionHandler, value);
                }
            }
        }
        #endregion

        #region Events Arg for the delegate handlers
        /// <summary>
        /// Carries the details of one collection change. nIndex is used by the single-position
        /// events, and nStartIndex/nEndIndex give an inclusive range for the range events. Unused
        /// fields keep their default of 0.
        /// </summary>
        public class ThumbCollectionEventArgs : System.EventArgs
        {
            public int nIndex;
            public int nStartIndex;
            public int nEndIndex;

            public EnumThumbnailCollectionAction eAction;
            public ThumbCollectionEventArgs()
            {
                nIndex = 0;
                nStartIndex = 0;
                nEndIndex = 0;
                eAction = EnumThumbnailCollectionAction.NoAction;
            }
        }
        #endregion
       
        #region methods

        #region Add methods
        public RALVONOThumbnail Add(RALVONOThumbnail value)
        {
            // The item is appended before the event fires, so handlers already find it in the
            // collection. For a list of 3 items, the reported nIndex is 3, the new last slot.
            InnerList.Add(value);
            if (m_OnAddedAtPositionHandler != null)
            {
                ThumbCollectionEventArgs e = new ThumbCollectionEventArgs();
                e.eAction = EnumThumbnailCollectionAction.ActionAddedAtPos;
                e.nIndex = InnerList.Count - 1;
                m_OnAddedAtPositionHandler(value, e);
            }
            return value;
        }

        public void AddRange(System.Collections.ICollection ThumbList)
        {
            // Appending is an insert at Count, so subscribers get AddedRange rather than
            // AddedAtPosition, and an empty input list raises nothing.
            InsertRange(InnerList.Count, ThumbList);
        }
        #endregion

        #region remove methods
        public void Remove(RALVONOThumbnail value)
        {
            // An item that is not in the list is ignored silently. For a present item, the index
            // lookup lets RemoveAt raise the position event and dispose it.
            if (InnerList.Contains(value))
            {
                int nIndex = InnerList.IndexOf(value);
                RemoveAt(nIndex);
            }
        }
        public void RemoveRange(int nStartIndex, int nCount)
        {
            ArrayList TempList = new ArrayList();
            // The range is accepted only if its last index is inside the list: with Count 5, start
            // 2 and count 3 give last index 4, which passes. For an empty list, Clear passes start
            // 0 and count 0, so the check is -1 < 0 and the event still fires with an empty list
            // and nEndIndex -1.
            if (nStartIndex >= 0 &&
                nStartIndex + nCount - 1 < InnerList.Count)
            {
                // Removed items are collected before removal, so they can be passed to handlers as
                // the event sender.
                for (int i = nStartIndex; i <= nStartIndex + nCount - 1; i++)
                {
                    RALVONOThumbnail thumb = this[i];
                    TempList.Add(thumb);
                }
                InnerList.RemoveRange(nStartIndex, nCount);
                if (m_OnRemovedRangeEventHandler != null)
                {

                    ThumbCollectionEventArgs e = new ThumbCollectionEventArgs();
                    e.eAction = EnumThumbnailCollectionAction.ActionRemovedRange;
                    e.nStartIndex = nStartIndex;
                    e.nEndIndex = nStartIndex + nCount - 1;
                    m_OnRemovedRangeEventHandler(TempList, e);
                    // Once handlers return, each removed thumbnail is taken out of the temporary
                    // list and disposed.
                    while (TempList.Count > 0)
                    {
                        RALVONOThumbnail thumb = (RALVONOThumbnail)(TempList[0]);
                        TempList.Remove(thumb);
                        thumb.Dispose();
                    }
                }
            }
        }
        public void RemoveRange(System.Collections.ICollection ThumbList)
        {
            // The argument must actually be an ArrayList, or this cast throws
            // InvalidCastException.
            ArrayList thumbArray = (ArrayList)ThumbList;
            ArrayList TempList = new ArrayList();
            // Starting value for the minimum search. If none of the given thumbnails is in the
            // collection, it is reported unchanged as nStartIndex.
            int nTempIndex = 1000000;
            for (int i = 0; i < thumbArray.Count; i++)
            {
                RALVONOThumbnail thumb = (RALVONOThumbnail)(thumbArray[i]);
                if (InnerList.Contains(thumb))
                {
                    TempList.Add(thumb);
                    // The index is read before the item is removed, so each value reflects the
                    // list after the earlier removals in this loop. nEndIndex is not set here and
                    // stays 0.
                    nTempIndex = System.Math.Min(nTempIndex, InnerList.IndexOf(thumb));
                    InnerList.Remove(thumb);
                }
            }
            if (m_OnRemovedRangeEventHandler != null)
            {
                ThumbCollectionEventArgs e = new ThumbCollectionEventArgs();
                e.eAction = EnumThumbnailCollectionAction.ActionRemovedRange;
                e.nStartIndex = nTempIndex;
                m_OnRemovedRangeEventHandler(TempList, e);
                while (TempList.Count > 0)
                {
                    RALVONOThumbnail thumb = (RALVONOThumbnail)(TempList[0]);
                    TempList.Remove(thumb);
                    thumb.Dispose();
                }
            }
        }
        public void RemoveAt(int nIndex)
        {
            RALVONOThumbnail thumb = null;
            // An out-of-range index leaves thumb null, and the Contains check below then guards
            // the removal.
            if (nIndex < InnerList.Count && nIndex >= 0)
            {
                thumb = this[nIndex];
            }
            if (InnerList.Contains(thumb))
            {

                InnerList.RemoveAt(nIndex);
                if (m_OnRemovedAtPositionHandler != null && thumb != null)
                {
                    ThumbCollectionEventArgs e = new ThumbCollectionEventArgs();
                    e.eAction = EnumThumbnailCollectionAction.ActionRemovedAtPos;
                    e.nIndex = nIndex;
                    m_OnRemovedAtPositionHandler(thumb, e);
                    // Disposal follows the handler call, so subscribers can still use the
                    // thumbnail inside the event.
                    thumb.Dispose();
                }
            }
        }
        #endregion
  
        #region Insert
        public void InsertAt(int index, RALVONOThumbnail value)
        {
            // Null values and indexes outside 0..Count are ignored without an exception. Index ==
            // Count appends.
            if (value != null && index >= 0 && index <= InnerList.Count)
            {
                InnerList.Insert(index, value);
                if (m_OnAddedAtPositionHandler != null)
                {
                    ThumbCollectionEventArgs e = new ThumbCollectionEventArgs();
                    e.eAction = EnumThumbnailCollectionAction.ActionAddedAtPos;
                    e.nIndex = index;
                    m_OnAddedAtPositionHandler(value, e);
                }
            }
        }
        public void InsertRange(int nStartIndex, System.Collections.ICollection ThumbList)
        {
            // An empty list or out-of-range start does nothing. For 3 items inserted at 2, the
            // event reports nStartIndex 2 and nEndIndex 4.
            if (ThumbList.Count > 0 && nStartIndex >= 0 && nStartIndex <= InnerList.Count)
            {
                InnerList.InsertRange(nStartIndex, ThumbList);
                if (m_OnAddedRangeEventHandler != null)
                {
                    ThumbCollectionEventArgs e = new ThumbCollectionEventArgs();
                    e.eAction = EnumThumbnailCollectionAction.ActionAddedRange;
                    e.nStartIndex = nStartIndex;
                    e.nEndIndex = nStartIndex + ThumbList.Count - 1;
                    m_OnAddedRangeEventHandler(ThumbList, e);
                }
            }
        }
        #endregion
   
        #region others
        public void Clear()
        {
            // Because this goes through RemoveRange, subscribers receive all the items and those
            // items are disposed as in any range removal.
            RemoveRange(0, InnerList.Count);
        }
        public System.Collections.ArrayList Clone()
        {
            // ArrayList.Clone makes a shallow copy, so the new list refers to the same thumbnail
            // objects.
            return (System.Collections.ArrayList)InnerList.Clone();
        }
        public bool Contains(RALVONOThumbnail value)
        {
            return InnerList.Contains(value);
        }
        #endregion
    
        #endregion

        #region properties

        #region Item
        public RALVONOThumbnail this[int index]
        {
            get
            {
                // An out-of-range index yields null instead of throwing.
                if (index >= 0 && index < InnerList.Count)
                {
                    return InnerList[index] as RALVONOThumbnail;
                }
                return null;
            }
        }
        public RALVONOThumbnail this[string text]
        {
            get
            {
                // Linear search that returns the first thumbnail whose Text matches exactly, or
                // null if none does.
                foreach (RALVONOThumbnail thumb in InnerList)
                {
                    if (thumb.Text == text)
                    {
                        return thumb;
                    }
                }
                return null;
            }
        }
        #endregion
        #endregion

        #region public methods

        public int IndexOf(RALVONOThumbnail value)
        {
            return InnerList.IndexOf(value);
        }
      
        #endregion
 
    }
    #endregion
}
