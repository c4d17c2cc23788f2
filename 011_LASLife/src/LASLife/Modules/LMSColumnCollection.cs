/*
 * Keeps an ordered list of LMSDataElement items in the inherited List and takes charge of their
 * lifetime. Each removal method here (RemoveAt, RemoveRange, RemoveIndexRange) ends in Remove,
 * which disposes the item after taking it out. Items can be found by position or by their Text.
 */
namespace LASLife.Modules
{
	using System;
	using VelmeTro.Collections;
	using VelmeTro.GUI;

    class LMSColumnCollection : CollectionWithEvents
    {
        public LMSColumnCollection()
        {
        }

        //---------------------------------------------------------------------
        public LMSDataElement Add(LMSDataElement value)
        {
            List.Add(value);
            return value;
        }

        //-------------------------------------------------------------------------
        public void AddRange(LMSDataElement[] values)
        {
            // Add each array element to this collection.
            foreach (LMSDataElement page in values)
            {
                this.Add(page);
            }
        }


        //---------------------------------------------------------------------
        public void Remove(LMSDataElement value)
        {            
            List.Remove(value);
            // The item is disposed once it leaves the list, so a caller must not reuse a removed
            // element.
            value.Dispose();
        }

        //-------------------------------------------------------------------------
        public void RemoveAt(int nIndex)
        {
            // The item is looked up first because Remove matches by reference, not by position.
            LMSDataElement item = this[nIndex];
            this.Remove(item);
        }

        //-------------------------------------------------------------------------
        public void RemoveIndexRange(int nStartIndex, int nEndIndex)
        {
            // Both ends count: indices 2 to 4 give a size of 3. The range is meant to lie inside
            // the collection, because slots for indices at or past Count stay null.
            int	nSIZE		=	nEndIndex - nStartIndex + 1;
            LMSDataElement[] pages = new LMSDataElement[nSIZE];
			// Items are gathered first and removed afterwards, because removing inside this loop
			// would shift later items down and change which ones the indices point at.
			for (int i = 0; i < this.Count; i++)
			{
				if (i >= nStartIndex && i <= nEndIndex)
				{
					pages[i - nStartIndex] = this[i];
				}
			}
			this.RemoveRange(pages);
        }

        //-------------------------------------------------------------------------
        public void RemoveRange(LMSDataElement[] values)
        {
            // Remove each array element from its owning collection.
            foreach (LMSDataElement page in values)
            {
                this.Remove(page);
            }
        }

        //---------------------------------------------------------------------
        public void Insert(int index, LMSDataElement value)
        {
            // Inserting shifts later items up by one, which changes what the int indexer and
            // RemoveIndexRange see at each position.
            List.Insert(index, value);
        }

        //-------------------------------------------------------------------------
        public bool Contains(LMSDataElement value)
        {
            return List.Contains(value);
        }

        //-------------------------------------------------------------------------
        public LMSDataElement this[int index]
        {
            // Yields null rather than throwing if the stored object is not an LMSDataElement.
            get { return List[index] as LMSDataElement; }
        }

        //-------------------------------------------------------------------------
        public LMSDataElement this[string text]
        {
            get
            {
                // Linear, case-sensitive search that returns the first element whose Text matches,
                // so with duplicate texts only the earliest is found; null when none matches.
                foreach (LMSDataElement page in List)
                {
                    if (page.Text == text)
                    {
                        return page;
                    }
                }
                return null;
            }
        }


        //-------------------------------------------------------------------------
        public int IndexOf(LMSDataElement value)
        {
            return List.IndexOf(value);
        }
    }
}
