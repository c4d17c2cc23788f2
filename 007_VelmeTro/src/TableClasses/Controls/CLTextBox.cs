/*
 * Edits one table cell in place: Load records the cell's row, column, sub-item and owning table
 * and copies the sub-item's text into the box, and Unload writes the edited text back to that same
 * sub-item. Load must run before Unload, because Unload dereferences the sub-item stored by Load.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using TableClasses.Items;
using TableClasses.TableControl;

namespace TableClasses.Controls
{
	public class CLTextBox : System.Windows.Forms.TextBox, IEmbeddedControl
	{
		private System.ComponentModel.Container components = null;
		private int m_iRow;
		private int m_iColumn;
		private CLSubItem m_SubItem;
		private TableView m_TableControl;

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
			base.OnGotFocus(e);
		}

		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);
		}

		protected override void OnPaint(PaintEventArgs pe)
		{
			base.OnPaint(pe);
		}

		public int RowIndex
		{
			get {return m_iRow;}
			set {m_iRow = value;}
		}

		public int ColumnIndex
		{
			get {return m_iColumn;}
			set {m_iColumn = value;}
		}

		public CLSubItem SubItem
		{
			get {return m_SubItem;}
			set {m_SubItem = value;}
		}

		public TableView TableControl
		{
			get {return m_TableControl;}
			set {m_TableControl = value;}
		}
		
		public string ReturnText()
		{
			return this.Text;
		}

		/// <summary>
		/// Always returns true; subItem must be non-null, because its Text is read without a check.
		/// </summary>
		public bool Load(int iRow, int iColumn, CLSubItem subItem, TableView TableControl)
		{	
			this.BorderStyle = System.Windows.Forms.BorderStyle.None;
			// Turning AutoSize off lets the caller set any height, not only the one the font
			// implies.
			this.AutoSize = false;
			this.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;	

			RowIndex = iRow;
			ColumnIndex = iColumn;
			m_SubItem = subItem;
			m_TableControl = TableControl;
			this.Text = subItem.Text;

			return true;
		}

		public void Unload()
		{
			// Overwrites the sub-item's text even when nothing was edited.
			m_SubItem.Text = this.Text;
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.CLTextBox_KeyPress);
		}
		#endregion

		private void CLTextBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
		}
	}
}
