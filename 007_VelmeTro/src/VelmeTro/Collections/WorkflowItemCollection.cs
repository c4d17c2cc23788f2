using System;
using VelmeTro.GUI;
using VelmeTro.SubControls;

namespace VelmeTro.Collections
{
	/// <summary>
	/// The steps of a RALVONOWorkflowBar; the bar lays its items out again through the
	/// collection's events.
	/// </summary>
	public class WorkflowItemCollection : CollectionWithEvents
	{
		private RALVONOWorkflowBar m_Owner;

		public WorkflowItemCollection(RALVONOWorkflowBar owner)
		{
			m_Owner = owner;
		}

		/// <summary>The bar the items belong to.</summary>
		public RALVONOWorkflowBar Owner
		{
			get { return m_Owner; }
		}

		public WorkflowItem this[int index]
		{
			get { return (WorkflowItem)List[index]; }
		}

		public int Add(WorkflowItem item)
		{
			return List.Add(item);
		}

		public void AddRange(WorkflowItem[] items)
		{
			foreach (WorkflowItem item in items)
				List.Add(item);
		}

		public void Insert(int index, WorkflowItem item)
		{
			List.Insert(index, item);
		}

		public void Remove(WorkflowItem item)
		{
			List.Remove(item);
		}

		public bool Contains(WorkflowItem item)
		{
			return List.Contains(item);
		}

		public int IndexOf(WorkflowItem item)
		{
			return List.IndexOf(item);
		}
	}
}
