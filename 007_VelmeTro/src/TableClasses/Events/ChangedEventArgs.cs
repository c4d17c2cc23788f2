/*
 * Carries the details of one change to an event handler: the kind of change as a ChangedTypes
 * value, and the column, row and sub item it affected. The kind is fixed when the object is built.
 * The three item references can be replaced later through their setters.
 */
using System;

using TableClasses.Items;

namespace TableClasses.Events
{
    /// <summary>
    /// Describes the ChangedEventArgs
    /// </summary>
    public class ChangedEventArgs : System.EventArgs
    {
        private CLColumnItem m_ColumnItem;
        private CLRowItem m_RowItem;
        private CLSubItem m_SubItem;
        private ChangedTypes m_ctType;

        /// <summary>
        /// Stores the arguments as given without checking them, so any item passed as null stays
        /// null.
        /// </summary>
        public ChangedEventArgs(ChangedTypes ctType, CLColumnItem columnItem, CLRowItem rowItem, CLSubItem subItem)
        {
            m_ColumnItem = columnItem;
            m_RowItem = rowItem;
            m_SubItem = subItem;
            m_ctType = ctType;
        }

#region Properties
        /// <summary>
        /// Represents the column item
        /// </summary>
        public CLColumnItem Column
        {
            get
            {
                return m_ColumnItem;
            }
            set
            {
                m_ColumnItem = value;
            }
        }

        /// <summary>
        /// Represents the row item
        /// </summary>
        public CLRowItem Item
        {
            get
            {
                return m_RowItem;
            }
            set
            {
                m_RowItem = value;
            }
        }

        /// <summary>
        /// Represents the sub item
        /// </summary>
        public CLSubItem SubItem
        {
            get
            {
                return m_SubItem;
            }
            set
            {
                m_SubItem = value;
            }
        }

        /// <summary>
        /// Represents the changed type
        /// </summary>
        public ChangedTypes ChangedType
        {
            // ChangedType has no setter, so a handler can't alter the change kind set in the
            // constructor, unlike Column, Item and SubItem.
            get
            {
                return m_ctType;
            }
        }
#endregion
    }
}
