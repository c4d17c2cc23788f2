/*
 * Holds a wizard's flow items in an event-raising list and keeps the owning flow bar in step with
 * its contents. Add, Insert, RemoveAt and Remove each change the list first. Each then has the
 * owner recompute its item regions and repaint.
 */
using System;

using VelmeTro.Collections;

namespace VelmeTro.ApplicationWizard
{
	/// <summary>
	/// Wizard Items 
	/// </summary>
	public class WizardItemCollection : CollectionWithEvents, IFlowItemCollection
	{
		/// <summary>
		/// The constructor sets this once, and every mutating member uses it after the list has
		/// already changed.
		/// </summary>
		private IFlowBar m_Owner = null;

		public WizardItemCollection(IFlowBar owner) : base()
		{
			m_Owner = owner;
		}

		/// <summary>
		/// Retrieves specified item from collection
		/// </summary>
		public WizardFlowItem this[int index]
		{
			get
			{
				// The indexer casts on read, so an IFlowItem added here that isn't a
				// WizardFlowItem makes this indexer throw InvalidCastException.
				return (WizardFlowItem) this.List[index];
			}
		}

        #region IFlowItemCollection Members

		/// <summary>
		/// Contains
		/// </summary>
		public bool Contains(IFlowItem item)
        {
            return List.Contains(item);
        }

        /// <summary>
		/// Add IFlowItem
		/// </summary>
		public int Add(IFlowItem item)
        {
			int result = List.Add(item);
			// Regions are recomputed before invalidating so the repaint uses the new layout.
			m_Owner.CalculateItemRegions();
			m_Owner.DoInvalidate();

			 return result;
         }

		/// <summary>
		/// Insert
		/// </summary>
		public void Insert(int index, IFlowItem item)
		{
			List.Insert(index, item);
			m_Owner.CalculateItemRegions();
			m_Owner.DoInvalidate();
		}
		/// <summary>
		/// RemoveAt
		/// </summary>
        public void RemoveAt(int index)
        {
		    List.RemoveAt(index);
			m_Owner.CalculateItemRegions();
			m_Owner.DoInvalidate();
        }
		/// <summary>
		/// Remove
		/// </summary>
        public void Remove(IFlowItem item)
        {
			List.Remove(item);			
			m_Owner.CalculateItemRegions();
			m_Owner.DoInvalidate();
        }

        #endregion
	}
}
