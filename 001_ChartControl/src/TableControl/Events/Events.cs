/*
 * Declares the handler signature for table change notifications, and the kinds of change reported,
 * from general invalidation to focus, selection and state changes.
 */
using TableControl.Items;

namespace TableControl.Events
{
	public delegate void ChangedEventHandler( object source, ChangedEventArgs e );

	public enum ChangedTypes
	{
		GeneralInvalidate		= 0,
		SubItemChanged			= 1,
		SubItemCollectionChanged= 2,
		RowItemChanged			= 3,
		RowCollectionChanged	= 4,
		ColumnItemChanged		= 5,
		ColumnCollectionChanged	= 6,
		FocusedChanged			= 7,
		SelectionChanged		= 8,
		ColumnStateChanged		= 9,
		RowStateChanged			= 10
	}
}
