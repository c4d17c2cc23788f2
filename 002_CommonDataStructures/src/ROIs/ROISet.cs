/*
 * Keeps a list of ROI members and is itself an ROI, exposing the members as a non-generic IList.
 * Add, Insert and the indexer setter all pass new members through NewMember, which refuses nested
 * sets and a second member of a single set, then gives the member an index, a name and a colour.
 * Each removal path calls RemoveMember, which returns the member's index to a sorted free list for
 * reuse. Each insertion re-sorts the list by index, so a member's position follows its index
 * rather than where it was inserted.
 */
using System;
using System.Collections;
using TaldeVel;
using SoftwarePatterns;
using System.Drawing;

namespace CommonDataStructures.ROIs
{
	public class ROISet : ROI, IList
	{
		public EROISetType ROISetType;
		/// <summary>
		/// Raises a change on its subject entry each time a member is accepted or removed.
		/// </summary>
		protected ChangeHelper m_ChangeHelper_Members;

		/// <summary>
		/// SubjectEntry for data management purposes
		/// </summary>
		public ITSubjectEntry<ObjectChangeDescription> SubjectEntry_Members
		{ 
			get
			{
				return m_ChangeHelper_Members.SubjectEntry;
			}
		}

		#region Factory objects
		public ROISet(): this (EROIType.EEveryThingROI, EROIAction.EAllActions, EROITransformationType.ENoTransformation, EROISetType.EROISetMultiple,  true)
		{
		}

		protected System.Collections.ArrayList m_ROIList = new ArrayList();
		public Boolean TransformToRealWorld = true;
		
		/// <summary>
		/// Indices freed by removed members, kept sorted so element 0 is the smallest; it is
		/// cleared whenever the set becomes empty, so numbering restarts at 1.
		/// </summary>
		protected System.Collections.ArrayList m_IndexList = new ArrayList();

		internal ROISet(EROIType eRoiType, EROIAction eRoiAction, EROITransformationType eRoiTransform, EROISetType eROISetType, bool bTransformToRealWorld)
		{
			this.ROIType = eRoiType;
			this.ROITransformType = eRoiTransform;
			this.ROIAction = eRoiAction;
			this.ROISetType = eROISetType;
			this.TransformToRealWorld = bTransformToRealWorld;
			m_ChangeHelper_Members = new ChangeHelper(this);
		}
		#endregion

		#region IList implementation
		public ulong ID
		{
			get
			{
				return ((ISubjectEntryReadOnly)SubjectEntry).ID;
			}
		}
		private Boolean NameExists(string name)
		{
			Boolean result=false;
			foreach (ROI curr in m_ROIList)
			{
				if (curr.Name.Equals(name))
				{
					result=true;
					break;
				}
			}
			return result;
		}

		string GetValidName(string SuggestedName)
		{
			string result = "";

			if (NameExists(SuggestedName) == false)
			{
				result = SuggestedName;
			}
			else
			{
				string my_delimiter = "123456789";
				char [] my_delimiterchars = my_delimiter.ToCharArray();
				foreach (ROI currROI in m_ROIList)
				{
					string [] splitResult;
					splitResult = currROI.Name.Split(my_delimiterchars);
				}
			}
			return result;
		}

		/// <summary>
		/// Returns false, and the caller then skips the insertion, when a single set already holds
		/// a member; a refused member gets no index, name, colour or child link.
		/// </summary>
		protected virtual bool NewMember(object Member)
		{
			bool result=true;

			if (Member is ROISet)
				throw new Exception("Do not add ROISets to ROISets !!");

			if (
				(ROISetType == EROISetType.EROISetSingle) &&
				(m_ROIList.Count >= 1))
			{
				result = false;
			}
			if (result)
			{
				int ind=0;
				ROI mem = (ROI)Member;
				if (m_ROIList.Count == 0)
				{
					m_IndexList.Clear();
				}
				DMROISingle DMRSingle = null;
				if ((mem.DataManagerROI != null) && (mem.DataManagerROI is DMROISingle))
					DMRSingle = mem.DataManagerROI as DMROISingle;

				// With no free index the member gets Count+1 and its trailing digits are replaced:
				// in a set of two, "ROI7" becomes "ROI3"; an all-digit name leaves lastChar at -1
				// and becomes just the index.
				if (m_IndexList.Count == 0)
				{
					mem.index = ind = m_ROIList.Count+1;

					int lastChar;
					for (lastChar = mem.Name.Length-1; lastChar >=0; lastChar--)
					{
						char nameChar = mem.Name[lastChar];
						if(nameChar<'0' || nameChar>'9')
						{
							break;
						}
					}
					if (DMRSingle != null)
					{
						mem.Name = DMRSingle.Name;
					}
					else
					{
						string ns = mem.Name.Substring(0,lastChar+1);
						mem.Name = ns + ind.ToString();
					}
				}
				else
				{
					// Reuses the smallest freed index; here the index is appended to the existing
					// name without stripping its trailing digits.
					mem.index = ind = (int)m_IndexList[0];
					if (DMRSingle != null)
					{
						mem.Name = DMRSingle.Name;
					}
					else
					{
						mem.Name += ind.ToString();
					}
					// The free index is consumed whichever name the member gets.
					m_IndexList.RemoveAt(0);
				}
				if (DMRSingle != null)
					mem.ROIColor = System.Drawing.Color.FromArgb((int)DMRSingle.ROISingleDescription.Color);
				else
				{
					int r=0, g=0, b=0;
					// The value built from the index changes widely between neighbours: index 1
					// gives 133, index 2 gives 266, index 3 gives 39.
					ROIHSVColorCreator.Hsv2RgbConv(ref r, ref g, ref b, 
						360*(ind*37%100)/100,100,100,359,100,255);
					mem.ROIColor = System.Drawing.Color.FromArgb(r, g, b);
					// A white result is replaced by black.
					if (r==255 && g==255 && b==255)
					{
						DebugTracer trc = new DebugTracer();
						trc.Write("Roi is white");
						mem.ROIColor = System.Drawing.Color.FromArgb(0, 0, 0);
						trc.Trace();
					}
				}
				SetChild(mem, true);
				OnRoiChanged();

				m_ChangeHelper_Members.ChangeSubjectEntry();
			}
			return result;
			
		}

		/// <summary>
		/// Only frees the index and unlinks the child; each caller removes the member from
		/// m_ROIList itself.
		/// </summary>
		private void RemoveMember(object Member)
		{
			ROI mem = (ROI)Member;
			m_IndexList.Add(mem.index);
			m_IndexList.Sort();

			SetChild(mem, false);
			OnRoiChanged();

			m_ChangeHelper_Members.ChangeSubjectEntry();
		}
		#region IList implementation
		public bool IsReadOnly
		{
			get
			{
				return false;
			}
		}

		public object this[int index]
		{
			get
			{
				return m_ROIList[index];
			}
			// The old member is released first, so its index is free and the new member can take
			// it; if NewMember refuses the value, the slot is simply removed.
			set
			{
				RemoveMember(m_ROIList[index]);
				m_ROIList.RemoveAt(index);
				if (NewMember(value))
					m_ROIList.Insert(index, value);
				SortROIList();
			}
		}

		public void RemoveAt(int index)
		{
			RemoveMember(m_ROIList[index]);
			m_ROIList.RemoveAt(index);
			if (m_ROIList.Count == 0)
			{
				m_IndexList.Clear();
			}
		}

		public void Insert(int index, object value)
		{
			if (NewMember(value))
				m_ROIList.Insert(index, value);
			SortROIList();
		}

		/// <summary>
		/// Routes removals started by the base ROI through Remove so the member's index is freed
		/// too.
		/// </summary>
		protected override void RemoveChild(ROI ChildRoi)
		{
			Remove(ChildRoi);
		}

		public void Remove(object value)
		{
			RemoveMember(value);
			m_ROIList.Remove(value);
			if (m_ROIList.Count == 0)
			{
				m_IndexList.Clear();
			}
		}

		public bool Contains(object value)
		{
			return m_ROIList.Contains(value);
		}

		/// <summary>
		/// Frees every member's index and then clears the free list, so the next member starts
		/// again at index 1.
		/// </summary>
		public void Clear()
		{
			foreach (ROI currROI in m_ROIList)
			{ 
				RemoveMember(currROI);
			}
			m_ROIList.Clear();
			m_IndexList.Clear();
		}

		public int IndexOf(object value)
		{
			return m_ROIList.IndexOf(value);
		}

		/// <summary>
		/// Returns 0 when the member is refused; otherwise returns the position ArrayList.Add
		/// chose, which the following sort may change.
		/// </summary>
		public int Add(object value)
		{
			if (NewMember(value))
			{
				int result = m_ROIList.Add(value);
				SortROIList();
				return result;
			}
			return 0;
		}

		#endregion

		public bool IsFixedSize
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Exchange sort into ascending index order: for each position i it swaps in any later
		/// member with a smaller index, e.g. indices 3,1,2 become 1,3,2 and then 1,2,3.
		/// </summary>
		private void SortROIList()
		{
			for (int i = 0; i < m_ROIList.Count; i++)
			{
				for (int j = m_ROIList.Count-1; j > i; j--)
				{
					ROI fIndex = (ROI)m_ROIList[i];
					ROI sIndex = (ROI)m_ROIList[j];
					if (fIndex.index > sIndex.index)
					{
						ROI tempIndex = fIndex;
						m_ROIList[i] = sIndex;
						m_ROIList[j] = tempIndex;
					}
				}
			}
		}
		#endregion
		#region ICollection implementation
		public bool IsSynchronized
		{
			get
			{
				return m_ROIList.IsSynchronized;
			}
		}

		public int Count
		{
			get
			{
				return m_ROIList.Count;
			}
		}

		public void CopyTo(Array array, int index)
		{
			m_ROIList.CopyTo(array, index);
		}

		public object SyncRoot
		{
			get
			{
				return null;
			}
		}
		#endregion

		#region IEnumerable implementation
		public IEnumerator GetEnumerator()
		{
			return m_ROIList.GetEnumerator();
		}
		#endregion
	}
}
