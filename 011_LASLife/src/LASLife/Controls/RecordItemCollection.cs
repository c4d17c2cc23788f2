using System.Collections;
using System.Windows.Forms;

namespace LASLife.Controls
{
	/// <summary>
	/// The record items of a record pattern control, in display order. The items belong to the
	/// owning control; adding or clearing items reports RecordItemCollectionChanged.
	/// </summary>
	public class RecordItemCollection : CollectionBase
	{
		#region Members

		private Control m_Owner;

		#endregion

		#region Events

		public event ChangedEventHandler ChangedEvent;

		#endregion

		#region Construction

		public RecordItemCollection(Control Owner)
		{
			m_Owner = Owner;
		}

		#endregion

		#region Properties

		public RecordItem this[int index]
		{
			get { return (RecordItem)List[index]; }
		}

		#endregion

		#region Methods

		public int IndexOf(RecordItem Item)
		{
			return List.IndexOf(Item);
		}

		/// <summary>
		/// Appends the items in their order and makes the owning control their parent; the change
		/// is reported once for all of them.
		/// </summary>
		public void Add(ICollection Items)
		{
			foreach (RecordItem item in Items)
			{
				item.Parent = m_Owner;
				InnerList.Add(item);
			}
			FireCollectionChanged();
		}

		protected override void OnClearComplete()
		{
			base.OnClearComplete();
			FireCollectionChanged();
		}

		private void FireCollectionChanged()
		{
			if (ChangedEvent != null)
			{
				ChangedEvent(this, new ChangedEventArgs(ChangedTypes.RecordItemCollectionChanged, null));
			}
		}

		#endregion
	}
}
