/*
 * Holds the axis values of a stack profile as doubles, along with a unit, an optional expected
 * count, named attachments and a pause position. Min and max are computed only when needed: the
 * indexer setter and AddIndexRange set a dirty flag, and the Min and Max getters rescan the values
 * only while that flag is set.
 */
using CommonDataStructures;
using SoftwarePatterns;

namespace Quantification
{
	//
	//Axis_StackProfile
	//
	public class Axis_StackProfile : IAxis
	{
        private double m_Min;
		private double m_Max;
		
		/// <summary>
		/// Every write sets this flag. It is cleared only after a rescan has run on a non-empty
		/// list.
		/// </summary>
		private bool m_bAxisChanged = false;
		private uint m_ExpectedCount = 0;

        public int ExtraPauseIndex
        {
            get
            {
                return m_ExtraPauseIndex;
            }
            set
            {
                m_ExtraPauseIndex = value;
            }
        }

		private System.Collections.ArrayList m_Values = new System.Collections.ArrayList();
		private string m_Unit = "";
		private System.Collections.Hashtable m_Attachments = new System.Collections.Hashtable();

		/// <summary>
		/// -1 matches no index, so Graph_StackProfile.GetPhysValAt adds no extra pause until a
		/// caller sets a real position.
		/// </summary>
		private int m_ExtraPauseIndex = -1;

		//
		//Axis_StackProfile
		//
		public Axis_StackProfile()
		{
		}
		
		public double Min
		{
			get
			{
				CheckMinMax();
				return m_Min;
			}
		}
		
		public double Max
		{
			get
			{
				CheckMinMax();
				return m_Max;
			}
		}
		
		//
		//CheckMinMax
		//
		private void CheckMinMax()
		{
			if (!m_bAxisChanged)
                return;

			// With no values the flag stays set and the previous results are returned. Before any
			// scan those results are 0.
			if(m_Values.Count < 1)
				return;

			m_bAxisChanged = false;

			m_Min = m_Max = (double)m_Values[0];

			foreach(double d in m_Values)
			{
				if (d > m_Max)
					m_Max = d;
				if (d < m_Min)
					m_Min = d;
			}
		}

		public string Unit
		{
			get
			{
                return m_Unit;
            }
			set
			{
				m_Unit = value;
			}
		}
		
		public uint Count
		{
			get
			{
			    return (uint)m_Values.Count;
			}
		}
		
		public uint ExpectedCount
		{
			get
			{
				// Zero means unset, so the current number of values is reported instead.
				if (m_ExpectedCount == 0)
					return Count;

				return m_ExpectedCount;
			}
			set
			{
				m_ExpectedCount = value;
			}
		}
		
		public double this[uint index]
		{
			get 
			{
                return (double)m_Values[(int)index];
            }
			set 
			{
				m_bAxisChanged = true;
				m_Values[(int)index] = value;
			}
		}

		//
		//AddAttachment
		//
		public void AddAttachment(string Name, object Attachment)
		{
			m_Attachments[Name] = Attachment;
		}

		//
		//GetAttachment
		//
		public object GetAttachment(string Name)
		{
			if (!m_Attachments.Contains(Name))
				return null;

			return m_Attachments[Name];
		}
		
        //
        //AddIndexRange
        //
        public void AddIndexRange(int Number)
        {
            // New entries are 0.0. For example, AddIndexRange(3) on an empty axis gives three
            // zeros and a later Max of 0.0, while a Number of zero or less adds nothing.
            m_bAxisChanged = true;

            while (--Number >= 0)
                m_Values.Add(0.0);
        }
	}
}
