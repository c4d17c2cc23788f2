using System;
using System.Collections;

namespace VelmeTro.Collections
{
	/// <summary>
	/// Collection that tells listeners about each change: Inserting and Inserted around an
	/// insert, Removing and Removed around a removal, Clearing and Cleared around Clear. Derived
	/// collections add their typed members on top of List and InnerList.
	/// </summary>
	public class CollectionWithEvents : CollectionBase
	{
		#region Delegates
		/// <summary>Handles Clearing and Cleared.</summary>
		public delegate void CollectionClear();
		/// <summary>Handles the insert and remove events: the index and the item concerned.</summary>
		public delegate void CollectionChange(int index, object value);
		#endregion

		#region Events
		public event CollectionClear Clearing;
		public event CollectionClear Cleared;
		public event CollectionChange Inserting;
		public event CollectionChange Inserted;
		public event CollectionChange Removing;
		public event CollectionChange Removed;
		#endregion

		#region Construction
		public CollectionWithEvents()
		{
		}
		#endregion

		#region CollectionBase overrides
		protected override void OnClear()
		{
			if (Clearing != null)
				Clearing();
		}

		protected override void OnClearComplete()
		{
			if (Cleared != null)
				Cleared();
		}

		protected override void OnInsert(int index, object value)
		{
			if (Inserting != null)
				Inserting(index, value);
		}

		protected override void OnInsertComplete(int index, object value)
		{
			if (Inserted != null)
				Inserted(index, value);
		}

		protected override void OnRemove(int index, object value)
		{
			if (Removing != null)
				Removing(index, value);
		}

		protected override void OnRemoveComplete(int index, object value)
		{
			if (Removed != null)
				Removed(index, value);
		}
		#endregion
	}
}
