/*
 * Keeps an ordered list of ColumnCollection rows on top of CollectionWithEvents, with typed add,
 * insert, search and removal. Removing a row, whether singly, by index or by range, also clears
 * that row's contents, so every removed row is left empty.
 */
using System;
using VelmeTro.Collections;

namespace Quantification.GraphicsObjects
{
	////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Summary description for RowCollection.
	/// </summary>
	////////////////////////////////////////////////////////////////////////////////
	internal class RowCollection : CollectionWithEvents
	{
        public RowCollection() {}

        //member methods
        public ColumnCollection Add(ColumnCollection value)
        {
            List.Add(value);
            return value;
        }

        public void AddRange(ColumnCollection[] rows)
        {
            foreach (ColumnCollection c in rows)
                Add(c);
        }

        public void Remove(ColumnCollection value)
        {
            // The row is cleared after it leaves the list, so any other holder of the same
            // ColumnCollection sees it empty.
            List.Remove(value);
            value.Clear();
        }

        public void RemoveAt(int nIndex)
        {
            ColumnCollection nObject = this[nIndex];
            Remove(nObject);
        }

        /// <summary>
        /// Collects the rows first and removes them afterwards, because removing while walking by
        /// index would shift the later rows. For start 2 and end 4 it takes rows 2, 3 and 4;
        /// positions the collection does not have leave null slots in the array.
        /// </summary>
        public void RemoveIndexRange(int nStartIndex, int nEndIndex)
        {
            int nSize = nEndIndex - nStartIndex + 1;
            ColumnCollection[] nRowArray = new ColumnCollection[nSize];

            for(int i = 0; i < Count; i++)
            {
                if(i >= nStartIndex && i <= nEndIndex)
                {
                    nRowArray[i - nStartIndex] = this[i];
                }
            }

            RemoveRange(nRowArray);
        }

        public void RemoveRange(ColumnCollection[] rows)
        {
            foreach (ColumnCollection c in rows)
                Remove(c);
        }

        public void Insert(int index, ColumnCollection value)
        {
            List.Insert(index, value);
        }

        public bool Contains(ColumnCollection value)
        {
            return List.Contains(value);
        }

        public int IndexOf(ColumnCollection value)
        {
            return List.IndexOf(value);
        }

        //indexer
        public ColumnCollection this[int index]
        {
            // Elements that are not a ColumnCollection read as null through the as cast.
            get { return List[index] as ColumnCollection; }
        }
	}
}
