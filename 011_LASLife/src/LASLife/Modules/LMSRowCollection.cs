/*
 * Holds the rows of a grid as LMSColumnCollection objects in the inherited List, with the same
 * add, remove and lookup pattern as the column collection. Removal differs: each removal method
 * funnels into Remove, which empties the row it takes out by calling Clear rather than disposing
 * it. Rows can only be found by position.
 */
namespace LASLife.Modules
{
	using System;
	using VelmeTro.Collections;
	using VelmeTro.GUI;

    class LMSRowCollection : CollectionWithEvents
    {
        public LMSRowCollection()
        {
        }

        //---------------------------------------------------------------------
        public LMSColumnCollection Add(LMSColumnCollection value)
        {
            List.Add(value);
            return value;
        }

        //-------------------------------------------------------------------------
        public void AddRange(LMSColumnCollection[] rows)
        {
            // Add each array element to this collection.
            foreach (LMSColumnCollection page in rows)
            {
                this.Add(page);
            }
        }


        //---------------------------------------------------------------------
        public void Remove(LMSColumnCollection value)
        {            
            List.Remove(value);
            // Clear is inherited and cannot reach LMSColumnCollection.Remove, so this step does
            // not dispose the row's elements.
            value.Clear();
        }

        //-------------------------------------------------------------------------
        public void RemoveAt(int nIndex)
        {
            // The row is looked up first because Remove matches by reference.
            LMSColumnCollection item = this[nIndex];
            this.Remove(item);
        }

        //-------------------------------------------------------------------------
        public void RemoveIndexRange(int nStartIndex, int nEndIndex)
        {
            // Inclusive range: indices 0 to 1 give an array of 2. Rows are collected before any
            // removal so that the shift caused by removing does not change which rows are taken.
            int	nSIZE		=	nEndIndex - nStartIndex + 1;
            LMSColumnCollection[] rows = new LMSColumnCollection[nSIZE];
			for (int i = 0; i < this.Count; i++)
			{
				if (i >= nStartIndex && i <= nEndIndex)
				{
					rows[i - nStartIndex] = this[i];
				}
			}
			this.RemoveRange(rows);
        }

        //-------------------------------------------------------------------------
        public void RemoveRange(LMSColumnCollection[] rows)
        {
            // Remove each array element from its owning collection.
            foreach (LMSColumnCollection page in rows)
            {
                this.Remove(page);
            }
        }

        //---------------------------------------------------------------------
        public void Insert(int index, LMSColumnCollection value)
        {
            List.Insert(index, value);
        }

        //-------------------------------------------------------------------------
        public bool Contains(LMSColumnCollection value)
        {
            return List.Contains(value);
        }

        //-------------------------------------------------------------------------
        public LMSColumnCollection this[int index]
        {
            // Returns null instead of throwing when the stored object is not an
            // LMSColumnCollection.
            get { return List[index] as LMSColumnCollection; }
        }

        //-------------------------------------------------------------------------
        public int IndexOf(LMSColumnCollection value)
        {
            return List.IndexOf(value);
        }
    }
}
