using System;

using VelmeTro.Collections;

namespace Quantification.GraphicsObjects
{
	/// <summary>
	/// This class is used for the holding of Columns.
	/// </summary>
    internal class ColumnCollection : CollectionWithEvents
    {
        /// <summary>
        /// This method is the standard contructor for this class. 
        /// </summary>
        public ColumnCollection()
        {
        }

        /// <summary>
        /// This method adds the column into this class. 
        /// </summary>
        /// <param name="value">Column that needed to be added.</param>
        public CellElement Add(CellElement value)
        {
        	base.List.Add(value);
        	return value;
        }
        
        /// <summary>
        /// This method adds a series of column into this class. 
        /// </summary>
        /// <param name="values">An array of sections that need to be added.</param>
        public void AddRange(CellElement[] values)
        {			
        	foreach (CellElement elem in values)
        		Add(elem);
        }
        
        /// <summary>
        /// This method removes the specified column.
        /// </summary>
        /// <param name="value">Column that need to be removed.</param>
        public void Remove(CellElement value)
        {
        	// The cell is taken out of the list before it is released, so the list never holds a
        	// released cell.
        	base.List.Remove(value);
        	// The cell is released here, so callers must not use it after it has been removed.
        	value.Dispose();        	        
        }
                
        /// <summary>
        /// This method removes the Column at the specified index.
        /// </summary>
        /// <param name="nIndex">Index of column that need to be removed.</param>
        public void RemoveAt(int nIndex)
        {
            // Get the item at this index.
            CellElement elem = this[nIndex];
            // Call the other removevalue method.
            Remove(elem);
        }

        /// <summary>
        /// This method removes a series of columns in one go. 
        /// </summary>
        /// <param name="nStartIndex">The index of the column that will be start to remove.</param>
        /// <param name="nEndIndex">The index of the column that will stop to remove at.</param>
        public void RemoveIndexRange(int nStartIndex, int nEndIndex)
        {
        	// The range is inclusive at both ends, so a start of 2 and an end of 4 gives a length
        	// of 3.
        	int nLength = 0;
        	nLength = nEndIndex - nStartIndex + 1;
        	CellElement[] reelArray = new CellElement[nLength];
			// The cells are collected first and removed afterwards, because removing while walking
			// by index would shift the later cells down and skip some of them.
			for (int i=0; i<base.Count; i++)
			{
				if (i >= nStartIndex && i <= nEndIndex)
				{
					// The cell at the start index lands in slot 0 of the array.
					reelArray[i - nStartIndex] = this[i];
				}
			}
			// Each collected cell is removed and released through Remove.
			RemoveRange(reelArray);
        }
        
        /// <summary>
        /// This method removes a series of column in one go.
        /// </summary>
        /// <param name="values">An array of columns that need to be removed.</param>
        public void RemoveRange(CellElement[] values)
        {
        	// Cells are removed in array order, and each one is released after it leaves the list.
        	foreach (CellElement elem in values)
        		Remove(elem);
        }
                
        /// <summary>
        /// This method inserts a new Column.
        /// </summary>
        /// <param name="index">Index where the column is to be added.</param>
        /// <param name="value">The column that needs to be added.</param>
        public void Insert(int index, CellElement value)
        {
        	// Unlike the remove methods, inserting releases nothing, and the list keeps the cell
        	// until it is removed.
        	base.List.Insert(index, value);
        }
        
        /// <summary>
        /// This method check if the list contains a column for the specified object.
        /// </summary>
        /// <param name="value">The object to check for.</param>
        public bool Contains(CellElement value)
        {
        	return base.List.Contains(value);
        }
                
        /// <summary>
        /// This method gets the Column at the specified index.
        /// </summary>
        /// <param name="index">The index of the column to retrieve.</param>
        public CellElement this[int index]
        {
        	get
        	{
        		// The "as" cast gives null instead of throwing when the entry is not a
        		// CellElement.
        		return base.List[index] as CellElement;
        	}
        }
        /// <summary>
        /// This method gets the Column with the specified text.
        /// </summary>
        /// <param name="text">Text of the cell.</param>
        public CellElement this[string text]
        {
        	get
        	{
        		CellElement elem=null;
        		// The search is by caption text and stops at the first match in list order.
        		foreach (CellElement objElem in List)
        		{
        			if(objElem.Text == text)
        			{
	        			elem = objElem;
        				break;
        			}
        		}
        
        		// This is null when no cell has this text.
        		return elem;
        	}
        }
                
        /// <summary>
        /// This method gets the index of the specified column.
        /// </summary>
        /// <param name="value">Column whose index in the colletions needs to be retrieved</param>
        /// <returns>The index of the specified column.</returns>
        public int IndexOf(CellElement value)
        {
        	return base.List.IndexOf(value);
        }
    }
}
