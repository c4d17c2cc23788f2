using System;
using VelmeTro.SubControls;

namespace VelmeTro.Collections
{
	/// <summary>
	/// The positions of a rotary switch; the switch follows inserts and removals through the
	/// collection's events.
	/// </summary>
	public class RotaryItemCollection : CollectionWithEvents
	{
		public RotaryItem this[int index]
		{
			get { return (RotaryItem)List[index]; }
		}

		public int Add(RotaryItem item)
		{
			return List.Add(item);
		}

		public void Insert(int index, RotaryItem item)
		{
			List.Insert(index, item);
		}

		public void Remove(RotaryItem item)
		{
			List.Remove(item);
		}

		public bool Contains(RotaryItem item)
		{
			return List.Contains(item);
		}

		public int IndexOf(RotaryItem item)
		{
			return List.IndexOf(item);
		}
	}
}
