/*
 * Defines a control that is placed in a table cell for editing. It knows its cell position,
 * subitem and table, loads the cell's value, and, as CLTextBox does, writes it back on Unload.
 */
using System.Windows.Forms;
using TableControl.Items;

namespace TableControl.Controls
{
/// <summary>
/// Summary description for IEmbeddedControl.
/// </summary>
public interface IEmbeddedControl
{
	#region Properties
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
	CLSubItem	SubItem
	{
		get;
		set;
	}
	TableView	TableControl
	{
		get;
		set;
	}
	#endregion Properties

	string ReturnText();
	bool Load(int iRow, int iColumn, CLSubItem subItem, TableView TableControl);
	void Unload();
}
}
