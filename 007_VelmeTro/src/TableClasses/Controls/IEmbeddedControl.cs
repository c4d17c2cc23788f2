/*
 * Declares what a cell editor must expose: the row, column, sub-item and TableView it is bound to,
 * plus methods to load it, return its text and unload it.
 */
using TableClasses.Items;
using TableClasses.TableControl;

namespace TableClasses.Controls
{
    public interface IEmbeddedControl
    {
        int RowIndex
        {
            get;
            set;
        }
        int ColumnIndex
        {
            get;
            set;
        }
        CLSubItem SubItem
        {
            get;
            set;
        }
        TableView TableControl
        {
            get;
            set;
        }
        string ReturnText();
        bool Load(int iRow, int iColumn, CLSubItem subItem, TableView TableControl);
        void Unload();
    }
}
