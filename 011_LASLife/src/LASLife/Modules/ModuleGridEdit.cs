/*
 * Lays one NumericTextBox over the grid as an in-place cell editor. When the selection becomes
 * exactly one cell, the editor is moved onto that cell, filled with its text, shown and focused.
 * Submitting the text writes it back into the first selected cell and hides the editor. The scroll
 * overrides keep the editor lined up with the selected cell. The input type and decimal places set
 * on the grid are passed through to the editor.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace LASLife.Modules
{
	public class ModuleGridEdit : LASLife.Modules.ModuleGridControl
	{
		#region Fields
		/// <summary>
		/// Kept in step with the editor's own setting by the InputType setter.
		/// </summary>
		private InputOptions m_InputType;
		// Description of Generic Input Types
		private int m_decPlaces; // Description of DecimalPlacesAllowed
		/// <summary>
		/// Created once and reused for every edit, rather than one editor per cell.
		/// </summary>
		private NumericTextBox lmstxtCellData = new NumericTextBox();
		#endregion Fields
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ModuleGridEdit()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.lmstxtCellData.TextSubmitted += new System.EventHandler(this.lmstxtCellData_TextSubmitted);
			
			// Hidden until a single cell is selected for editing.
			lmstxtCellData.Visible = false;

			VelmeTro.GUI.ClientPanel tmp = (VelmeTro.GUI.ClientPanel) this.ClientAreaPanel;


			// The editor is placed on the client area panel; the cast throws an
			// InvalidCastException if that panel is of another type.
			tmp.Controls.Add(this.lmstxtCellData);

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.SuspendLayout();
			// 
			// m_BottomRightControl
			// 
			this.m_BottomRightControl.Location = new System.Drawing.Point(17, 17);
			this.m_BottomRightControl.Name = "m_BottomRightControl";
			this.m_BottomRightControl.TabIndex = 2;
			// 
			// ModuleGridEditII
			// 
			this.CellSelectionChangedEventHandler += new System.EventHandler(this.ModuleGridEditII_CellSelectionChangedEventHandler);
			this.Controls.SetChildIndex(this.m_BottomRightControl, 0);
			this.ResumeLayout(false);

		}
		#endregion
	
		#region Events

		#region Overriden events handlers

		protected override  void  m_HScroll_ValueChanged(object sender, EventArgs e)
		{
			// A placeholder element so the variable is assigned when nothing is selected; it is
			// only read when the selection is not empty.
			LMSDataElement clickdCell = new LMSDataElement();

			if(m_SelectedItemList.Count >0)
			{
				clickdCell = (LMSDataElement)m_SelectedItemList[0];
			}
			

			base.m_HScroll_ValueChanged (sender, e);

			if(m_SelectedItemList.Count > 0)
			{
				// The cell's Left is read after the base handler has scrolled, so the editor
				// follows the position the cell has at that point.
				this.lmstxtCellData.Left = clickdCell.Left;
				this.lmstxtCellData.Refresh();

			}
		}

		protected override  void  m_VScroll_ValueChanged(object sender, EventArgs e)
		{
			
			LMSDataElement clickdCell = new LMSDataElement();

			if(m_SelectedItemList.Count > 0)
			{
				clickdCell = (LMSDataElement)m_SelectedItemList[0];
			}

			

			base.m_VScroll_ValueChanged (sender, e);

			if(m_SelectedItemList.Count > 0)
			{
				// As in the horizontal case, only Top changes; the editor keeps its column
				// position.
				this.lmstxtCellData.Top = clickdCell.Top;
				this.lmstxtCellData.Refresh();
			}
		}
		#endregion Overriden events handlers

		#region GridView Control Events Handlers
		private void lmstxtCellData_TextSubmitted(object sender, System.EventArgs e)
		{
			// The text goes to the selected cell only while one is selected; with an empty
			// selection no cell takes it and the editor stays as it is.
			if(m_SelectedItemList.Count >0)
			{
				LMSDataElement clickdCell = (LMSDataElement)this.m_SelectedItemList[0];
				clickdCell.Text = this.lmstxtCellData.Text;
				// Disabling and hiding the editor ends the edit; the next single-cell selection
				// turns it back on.
				this.lmstxtCellData.Enabled =false;
				this.lmstxtCellData.Visible = false;
			}
		}

		private void ModuleGridEditII_CellSelectionChangedEventHandler(object sender, System.EventArgs e)
		{
			// With zero or several cells selected, the editor is left as it is, visible or not.
			if(this.SelectedItemsList.Count == 1) //there must be only one cell selected !!!
			{
				LMSDataElement clickdCell = (LMSDataElement)this.SelectedItemsList[0];
				
				
				this.lmstxtCellData.Left = clickdCell.Left;
				this.lmstxtCellData.Top = clickdCell.Top;
				this.lmstxtCellData.Size = clickdCell.Size;
				this.lmstxtCellData.Text = clickdCell.Text;

				((TextBox)this.lmstxtCellData).TextAlign = HorizontalAlignment.Center;
		
				// Brought to the front so it sits above the cell it covers.
				this.lmstxtCellData.BringToFront();
				
				this.lmstxtCellData.Enabled = true;
				this.lmstxtCellData.Visible = true;

				// Focus lets the user type at once without first clicking the editor.
				lmstxtCellData.Focus();
			}
		}

		#endregion GridView Control Events Handlers
		#endregion Events

		#region Properties
		public int SelectedCellRow
		{
			get
			{
				if(this.SelectedItemsList.Count >0 )
				{
					LMSDataElement clickedCell = (LMSDataElement)m_SelectedItemList[0];
					return clickedCell.RowIndex;
				}
				// -1 signals an empty selection; otherwise the row comes from the first selected
				// cell.
				return -1;
			}
		}

		public int SelectedCellColumn
		{
			get
			{
				if(this.SelectedItemsList.Count >0 )
				{
					LMSDataElement clickedCell = (LMSDataElement)this.m_SelectedItemList[0];
					return clickedCell.ColumnIndex;
				}
				return -1;
			}
		}

		public InputOptions InputType
		{ 
			// Description of Generic Input Types
			get{ return m_InputType; }
			set
			{ 
				m_InputType = value; 
                // Forwarded so the editor applies the same input rules that the grid reports.
                lmstxtCellData.InputType = value; 
			}
		}
		
		public int DecimalPlacesAllowed
		{ 
			// Description of DecimalPlacesAllowed
			get{ return m_decPlaces; }
			set
			{ 
				m_decPlaces = value; 
                lmstxtCellData.DecimalPlacesAllowed = value; 
			}
		}

		#endregion
	}
}
