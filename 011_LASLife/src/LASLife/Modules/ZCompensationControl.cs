/*
 * Builds a fixed 500 by 240 layout in code: a method combo box framed at the upper left, a column
 * of action buttons under it, and a framed checkable point list on the right. All child controls
 * are public fields, so the owning code fills the list and combo box and attaches behaviour.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using VelmeTro.GUI;

namespace LASLife.Modules
{
	/// <summary>
	/// Panel that only lays out the method selector, the checkable point list and five buttons; no
	/// handlers are wired here, so button actions and list contents come from outside.
	/// </summary>
	public class ZCompensationControl : VelmeTro.GUI.RALVONOPanel
	{

		public VelmeTro.GUI.RALVONOFrameLabel ralvonoFrameLabelMethod;
		public VelmeTro.GUI.RALVONOFrameLabel ralvonoFrameLabelInterpolationPoints;
		public VelmeTro.GUI.LMSCheckedListBox ralvonoCheckedListBoxPoints;
		public VelmeTro.GUI.LMSButton ralvonoButtonAdd;
		public VelmeTro.GUI.LMSButton ralvonoButtonRemove;
		public VelmeTro.GUI.LMSButton ralvonoButtonRemoveAll;
		public VelmeTro.GUI.LMSButton ralvonoButtonMoveTo;
		public VelmeTro.GUI.LMSButton ralvonoButtonRestore;
	
		/// <summary>
		/// Starts read-only, with no data source and no selection (index -1).
		/// </summary>
		public VelmeTro.GUI.LMSComboBox ralvonoComboBox1;

		public ZCompensationControl()
		{
			// Every public control field stays null until this call creates it.
			InitializeComponent();
		}

		/// <summary>
		/// Frames suspend layout before children are added and resume after, so anchoring is
		/// computed once.
		/// </summary>
		private void InitializeComponent()
		{
			this.ralvonoFrameLabelMethod = new VelmeTro.GUI.RALVONOFrameLabel();
			this.ralvonoComboBox1 = new VelmeTro.GUI.LMSComboBox();
			this.ralvonoFrameLabelInterpolationPoints = new VelmeTro.GUI.RALVONOFrameLabel();
			this.ralvonoCheckedListBoxPoints = new VelmeTro.GUI.LMSCheckedListBox();
			this.ralvonoButtonAdd = new VelmeTro.GUI.LMSButton();
			this.ralvonoButtonRemove = new VelmeTro.GUI.LMSButton();
			this.ralvonoButtonRemoveAll = new VelmeTro.GUI.LMSButton();
			this.ralvonoButtonMoveTo = new VelmeTro.GUI.LMSButton();
			this.ralvonoButtonRestore = new VelmeTro.GUI.LMSButton();
			this.ralvonoFrameLabelMethod.SuspendLayout();
			this.ralvonoFrameLabelInterpolationPoints.SuspendLayout();
			this.SuspendLayout();
			// 
			// ralvonoFrameLabelMethod
			// 
			this.ralvonoFrameLabelMethod.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.ralvonoFrameLabelMethod.Controls.Add(this.ralvonoComboBox1);
			this.ralvonoFrameLabelMethod.Font = new System.Drawing.Font("UniversCond", 8F);
			this.ralvonoFrameLabelMethod.RALVONOContextMenu = null;
			this.ralvonoFrameLabelMethod.Location = new System.Drawing.Point(8, 8);
			this.ralvonoFrameLabelMethod.Name = "ralvonoFrameLabelMethod";
			this.ralvonoFrameLabelMethod.Size = new System.Drawing.Size(232, 64);
			this.ralvonoFrameLabelMethod.TabIndex = 0;
			this.ralvonoFrameLabelMethod.Text = "Method";
			// 
			// ralvonoComboBox1
			// 
			this.ralvonoComboBox1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.ralvonoComboBox1.BackColor = System.Drawing.SystemColors.Control;
			this.ralvonoComboBox1.DataSource = null;
			this.ralvonoComboBox1.Font = new System.Drawing.Font("UniversCond", 8F);
			this.ralvonoComboBox1.ForeColor = System.Drawing.Color.White;
			this.ralvonoComboBox1.ItemHeight = 13;
			this.ralvonoComboBox1.RALVONOContextMenu = null;
			this.ralvonoComboBox1.Location = new System.Drawing.Point(8, 24);
			this.ralvonoComboBox1.MaxDropDownItem = 6;
			this.ralvonoComboBox1.Name = "ralvonoComboBox1";
			this.ralvonoComboBox1.ReadOnly = true;
			this.ralvonoComboBox1.SelectedIndex = -1;
			this.ralvonoComboBox1.SelectedIndexWithoutEvent = -1;
			this.ralvonoComboBox1.SelectedItem = null;
			this.ralvonoComboBox1.Size = new System.Drawing.Size(216, 23);
			this.ralvonoComboBox1.TabIndex = 0;
			this.ralvonoComboBox1.Text = "ralvonoComboBox1";
			//
			// ralvonoFrameLabelInterpolationPoints
			// 
			this.ralvonoFrameLabelInterpolationPoints.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.ralvonoFrameLabelInterpolationPoints.Controls.Add(this.ralvonoCheckedListBoxPoints);
			this.ralvonoFrameLabelInterpolationPoints.Font = new System.Drawing.Font("UniversCond", 8F);
			this.ralvonoFrameLabelInterpolationPoints.RALVONOContextMenu = null;
			this.ralvonoFrameLabelInterpolationPoints.Location = new System.Drawing.Point(248, 8);
			this.ralvonoFrameLabelInterpolationPoints.Name = "ralvonoFrameLabelInterpolationPoints";
			this.ralvonoFrameLabelInterpolationPoints.Size = new System.Drawing.Size(240, 224);
			this.ralvonoFrameLabelInterpolationPoints.TabIndex = 1;
			this.ralvonoFrameLabelInterpolationPoints.Text = "Interpolation Points";
			// 
			// ralvonoCheckedListBoxPoints
			// 
			this.ralvonoCheckedListBoxPoints.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.ralvonoCheckedListBoxPoints.CheckOnClick = false;
			this.ralvonoCheckedListBoxPoints.ColumnWidth = 0;
			this.ralvonoCheckedListBoxPoints.ItemHeight = 18;
			this.ralvonoCheckedListBoxPoints.RALVONOContextMenu = null;
			this.ralvonoCheckedListBoxPoints.Location = new System.Drawing.Point(16, 24);
			this.ralvonoCheckedListBoxPoints.MultiColumn = false;
			this.ralvonoCheckedListBoxPoints.Name = "ralvonoCheckedListBoxPoints";
			this.ralvonoCheckedListBoxPoints.SelectedIndex = -1;
			this.ralvonoCheckedListBoxPoints.SelectedItem = null;
			this.ralvonoCheckedListBoxPoints.SelectedValue = null;
			this.ralvonoCheckedListBoxPoints.SelectionMode = System.Windows.Forms.SelectionMode.One;
			this.ralvonoCheckedListBoxPoints.Size = new System.Drawing.Size(212, 182);
			this.ralvonoCheckedListBoxPoints.Sorted = false;
			this.ralvonoCheckedListBoxPoints.TabIndex = 0;
			this.ralvonoCheckedListBoxPoints.TopIndex = 0;
			this.ralvonoCheckedListBoxPoints.ValueMember = "";
			this.ralvonoCheckedListBoxPoints.VisibleItems = 10;
			// 
			// ralvonoButtonAdd
			// 
			this.ralvonoButtonAdd.BackColor = System.Drawing.SystemColors.Control;
			this.ralvonoButtonAdd.CornerType = RoundedCorner.All;
			this.ralvonoButtonAdd.FixAlignment = true;
			this.ralvonoButtonAdd.FixButtonSize = ButtonSize.Normal;
			this.ralvonoButtonAdd.Font = new System.Drawing.Font("UniversCond", 8F);
			this.ralvonoButtonAdd.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
			this.ralvonoButtonAdd.RALVONOContextMenu = null;
			this.ralvonoButtonAdd.Location = new System.Drawing.Point(56, 80);
			this.ralvonoButtonAdd.Name = "ralvonoButtonAdd";
			this.ralvonoButtonAdd.SecondTextLine = "";
			this.ralvonoButtonAdd.Size = new System.Drawing.Size(144, 25);
			this.ralvonoButtonAdd.TabIndex = 2;
			this.ralvonoButtonAdd.Text = "Add";
			this.ralvonoButtonAdd.Valid = false;
			// 
			// ralvonoButtonRemove
			// 
			this.ralvonoButtonRemove.BackColor = System.Drawing.SystemColors.Control;
			this.ralvonoButtonRemove.CornerType = RoundedCorner.All;
			this.ralvonoButtonRemove.FixAlignment = true;
			this.ralvonoButtonRemove.FixButtonSize = ButtonSize.Normal;
			this.ralvonoButtonRemove.Font = new System.Drawing.Font("UniversCond", 8F);
			this.ralvonoButtonRemove.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
			this.ralvonoButtonRemove.RALVONOContextMenu = null;
			this.ralvonoButtonRemove.Location = new System.Drawing.Point(56, 112);
			this.ralvonoButtonRemove.Name = "ralvonoButtonRemove";
			this.ralvonoButtonRemove.SecondTextLine = "";
			this.ralvonoButtonRemove.Size = new System.Drawing.Size(144, 25);
			this.ralvonoButtonRemove.TabIndex = 3;
			this.ralvonoButtonRemove.Text = "Remove";
			this.ralvonoButtonRemove.Valid = false;
			// 
			// ralvonoButtonRemoveAll
			// 
			this.ralvonoButtonRemoveAll.BackColor = System.Drawing.SystemColors.Control;
			this.ralvonoButtonRemoveAll.CornerType = RoundedCorner.All;
			this.ralvonoButtonRemoveAll.FixAlignment = true;
			this.ralvonoButtonRemoveAll.FixButtonSize = ButtonSize.Normal;
			this.ralvonoButtonRemoveAll.Font = new System.Drawing.Font("UniversCond", 8F);
			this.ralvonoButtonRemoveAll.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
			this.ralvonoButtonRemoveAll.RALVONOContextMenu = null;
			this.ralvonoButtonRemoveAll.Location = new System.Drawing.Point(56, 144);
			this.ralvonoButtonRemoveAll.Name = "ralvonoButtonRemoveAll";
			this.ralvonoButtonRemoveAll.SecondTextLine = "";
			this.ralvonoButtonRemoveAll.Size = new System.Drawing.Size(144, 25);
			this.ralvonoButtonRemoveAll.TabIndex = 4;
			this.ralvonoButtonRemoveAll.Text = "Remove All";
			this.ralvonoButtonRemoveAll.Valid = false;
			// 
			// ralvonoButtonMoveTo
			// 
			this.ralvonoButtonMoveTo.BackColor = System.Drawing.SystemColors.Control;
			this.ralvonoButtonMoveTo.CornerType = RoundedCorner.All;
			this.ralvonoButtonMoveTo.FixAlignment = true;
			this.ralvonoButtonMoveTo.FixButtonSize = ButtonSize.Normal;
			this.ralvonoButtonMoveTo.Font = new System.Drawing.Font("UniversCond", 8F);
			this.ralvonoButtonMoveTo.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
			this.ralvonoButtonMoveTo.RALVONOContextMenu = null;
			this.ralvonoButtonMoveTo.Location = new System.Drawing.Point(56, 176);
			this.ralvonoButtonMoveTo.Name = "ralvonoButtonMoveTo";
			this.ralvonoButtonMoveTo.SecondTextLine = "";
			this.ralvonoButtonMoveTo.Size = new System.Drawing.Size(144, 25);
			this.ralvonoButtonMoveTo.TabIndex = 5;
			this.ralvonoButtonMoveTo.Text = "Move To";
			this.ralvonoButtonMoveTo.Valid = false;
			// 
			// ralvonoButtonRestore
			// 
			this.ralvonoButtonRestore.BackColor = System.Drawing.SystemColors.Control;
			this.ralvonoButtonRestore.CornerType = RoundedCorner.All;
			this.ralvonoButtonRestore.FixAlignment = true;
			this.ralvonoButtonRestore.FixButtonSize = ButtonSize.Normal;
			this.ralvonoButtonRestore.Font = new System.Drawing.Font("UniversCond", 8F);
			this.ralvonoButtonRestore.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
			this.ralvonoButtonRestore.RALVONOContextMenu = null;
			this.ralvonoButtonRestore.Location = new System.Drawing.Point(56, 208);
			this.ralvonoButtonRestore.Name = "ralvonoButtonRestore";
			this.ralvonoButtonRestore.SecondTextLine = "";
			this.ralvonoButtonRestore.Size = new System.Drawing.Size(144, 25);
			this.ralvonoButtonRestore.TabIndex = 6;
			this.ralvonoButtonRestore.Text = "Restore Settings";
			this.ralvonoButtonRestore.Valid = false;
			// 
			// ZCompensationControl
			// 
			this.Controls.Add(this.ralvonoButtonRestore);
			this.Controls.Add(this.ralvonoButtonMoveTo);
			this.Controls.Add(this.ralvonoButtonRemoveAll);
			this.Controls.Add(this.ralvonoButtonRemove);
			this.Controls.Add(this.ralvonoButtonAdd);
			this.Controls.Add(this.ralvonoFrameLabelInterpolationPoints);
			this.Controls.Add(this.ralvonoFrameLabelMethod);
			this.Name = "ZCompensationControl";
			this.Size = new System.Drawing.Size(500, 240);
			this.ralvonoFrameLabelMethod.ResumeLayout(false);
			this.ralvonoFrameLabelInterpolationPoints.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		
	}
}
