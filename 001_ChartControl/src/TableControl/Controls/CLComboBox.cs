/*
 * A combo box that edits one cell of a TableView through IEmbeddedControl. Load records the row,
 * column, sub-item and owning table, adds three fixed choices and copies the sub-item's text into
 * the box. Unload writes the current text back to the sub-item, so Load must come first to supply
 * m_SubItem. The focus and paint overrides only pass through to the base class.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using TableControl.Items;

namespace TableControl.Controls
{
	/// <summary>
	/// Combobox control to use to display data in the grid
	/// </summary>
	public class CLComboBox : ComboBox, IEmbeddedControl
	{
		#region Attributes

		private System.ComponentModel.Container components;
		private int m_iRow;
		private int m_iColumn;
		private CLSubItem m_SubItem;
		private TableView m_TableControl;

		#endregion

		#region Public Methods

		#endregion

		#region Constructor and Destructor

		public CLComboBox()
		{
		}
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed disposal releases the component container, and only if one exists; base
			// disposal runs in every case.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Miscellaneous Functions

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
			base.OnPaint (pe);
		}

		#endregion

		#region IEmbeddedControl Members

		public int RowIndex
		{
			get
			{
				return m_iRow;
			}
			set
			{
				m_iRow = value;
			}
		}

		public int ColumnIndex
		{
			get
			{
				return m_iColumn;
			}
			set
			{
				m_iColumn = value;
			}
		}

		public CLSubItem SubItem
		{
			get
			{
				return m_SubItem;
			}
			set
			{
				m_SubItem = value;
			}
		}

        public TableView TableControl
		{
			get
			{
				return m_TableControl;
			}
			set
			{
				m_TableControl = value;
			}
		}

		public string ReturnText()
		{
			return Text;
		}

		/// <summary>
		/// Each call appends the three choices again without clearing Items; it always returns
		/// true.
		/// </summary>
		public bool Load(int iRow, int iColumn, CLSubItem subItem, TableView TableControl)
		{
			RowIndex = iRow;
			ColumnIndex = iColumn;
			m_SubItem = subItem;
			m_TableControl = TableControl;

			Items.Add("choice 1");
			Items.Add("choice 2");
			Items.Add("choice 3");


			Text = subItem.Text;

			return true;
		}
        
		public void Unload()
		{
			// Whatever text is shown, selected or typed, becomes the sub-item's text.
			m_SubItem.Text = Text;
		}
		private void InitializeComponent()
		{
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.CLComboBox_KeyPress);
		}

		#endregion

		#region Event handlers
		#endregion

		private void CLComboBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
		
		}
	}
}
