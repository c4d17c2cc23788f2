/*
 * Lists the kinds of change a table can report, and the handler signature that receives the sender
 * and a ChangedEventArgs.
 */
namespace TableClasses.Events
{
    public enum ChangedTypes
    {
        GeneralInvalidate,
        SubItemChanged,
        SubItemCollectionChanged,
        RowItemChanged,
        RowCollectionChanged,
        ColumnItemChanged,
        ColumnCollectionChanged,
        FocusedChanged,
        SelectionChanged,
        ColumnStateChanged,
        RowStateChanged
    }

    public delegate void ChangedEventHandler(object source, ChangedEventArgs e);
}
