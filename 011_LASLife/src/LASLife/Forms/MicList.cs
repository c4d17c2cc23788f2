using System;

namespace LASLife.Forms
{
    /// <summary>
    /// One microscope stand the hardware server supports for a configuration: its name and
    /// whether it is the active stand. Lists of stands sort by name.
    /// </summary>
    public class MicList : IComparable {
        public string m_Name;
        public bool m_bIsActive;

        public MicList(string Name, bool IsActive) {
            m_Name = Name;
            m_bIsActive = IsActive;
        }

        /// <summary>
        /// Orders by stand name, ordinal and case-sensitive; any other object sorts first.
        /// </summary>
        public int CompareTo(object obj) {
            MicList other = obj as MicList;
            if (other == null) {
                return 1;
            }
            return string.CompareOrdinal(m_Name, other.m_Name);
        }
    }
}
