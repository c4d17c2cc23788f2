/*
 * Provides a borderless, centre-aligned TextBox for editing a table cell in place through
 * IEmbeddedControl. Load records the cell's row, column, subitem and table, and copies the
 * subitem's text in. Unload writes the edited text back to the subitem. Load must come first,
 * because Unload uses the subitem it stored.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using TableControl.Items;

namespace TableControl.Controls
{
/// <summary>
/// Summary description for CLTextBox.
/// </summary>
public class CLTextBox : TextBox, IEmbeddedControl
{
	private Container components;
	int m_iRow;
	int m_iColumn;
	CLSubItem m_SubItem;
	TableView m_TableControl;

	public CLTextBox()
	{
	}

	protected override void Dispose( bool disposing )
	{
		if( disposing )
		{
			if(components != null)
			{
				components.Dispose();
			}
		}
		base.Dispose( disposing );
	}

	protected override void OnGotFocus(EventArgs e) 
	{
		base.OnGotFocus (e);
	}

	protected override void OnLostFocus(EventArgs e) 
	{
		base.OnLostFocus (e);
	}

	protected override void OnPaint(PaintEventArgs pe)
	{
		base.OnPaint (pe);
	}


	#region IEmbeddedControl Members

	public int RowIndex
	{
		get {return m_iRow;}
		set { m_iRow = value;}
	}
	public int ColumnIndex
	{
		get {return m_iColumn;}
		set { m_iColumn = value;}
	}
	public CLSubItem	SubItem
	{
		get { return m_SubItem;}
		set { m_SubItem = value;}
	}
	public TableView	TableControl
	{
		get { return m_TableControl;}
		set { m_TableControl = value;}
	}

	public string ReturnText()
	{
		return Text;
	}

	/// <summary>
	/// Always returns true. subItem must not be null, since its Text is read here.
	/// </summary>
	public bool Load (int iRow, int iColumn, CLSubItem subItem, TableView TableControl)
	{
		BorderStyle = BorderStyle.None;
		AutoSize = false;
		TextAlign = HorizontalAlignment.Center;
		RowIndex = iRow;
		ColumnIndex = iColumn;
		m_SubItem = subItem;
		m_TableControl = TableControl;
		Text = subItem.Text;

		return true;
	}

	public void Unload()
	{
		// Overwrites the subitem's text with the box's current text, whether or not it was edited.
		m_SubItem.Text = Text;
	}
	#endregion



	private void InitializeComponent()
	{
		this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.CLTextBox_KeyPress);
	}

	private void CLTextBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
	{
	}
}
}
