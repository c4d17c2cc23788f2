/*
 * Builds a fixed-layout form of fit controls: result and function-type combo boxes, five rows each
 * with a label, a text box starting at "0" and a Fix check box, two read-only immobile text boxes,
 * an auto-fit check box and an Apply button that starts with Valid false. It wires no event
 * handlers, and label texts are looked up through ResObj at construction.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Text;

using VelmeTro.GUI;

using ResLibrary;

namespace LASLife.Modules
{
	/// <summary>
	/// Panel for Chart fittings.
	/// </summary>
	internal class PanelChartFit : RALVONOPanel
	{
		#region Construction

		public PanelChartFit()
		{
			// Every control field stays null until this call creates it.
			InitializeComponent();
		}

		#endregion

		/// <summary>
		/// The controls are public so code outside the panel can reach them.
		/// </summary>
		public LMSLabel lmsLabelAmplitude1;
		public LMSLabel lmsLabelTau1;
		public LMSLabel lmsLabelAmplitude2;
		public LMSLabel lmsLabelOffset;
		public RALVONOTextBox lmsTextBoxAmplitude1;
		public RALVONOTextBox lmsTextBoxTau1;
		public RALVONOTextBox lmsTextBoxAmplitude2;
		public RALVONOTextBox lmsTextBoxTau2;
		public RALVONOTextBox lmsTextBoxOffset;
		public LMSCheckBox lmsCheckBoxFixAmplitude1;
		public LMSCheckBox lmsCheckBoxFixTau1;
		public LMSCheckBox lmsCheckBoxFixAmplitude2;
		public LMSCheckBox lmsCheckBoxFixTau2;
		public LMSCheckBox lmsCheckBoxFixOffset;
		public LMSComboBox lmsComboBoxFunctionType;
		public LMSComboBox lmsComboBoxResultSelection;
		public LMSLabel lmsLabelSelectResult;
		public LMSLabel lmsLabelTau2;
		public LMSCheckBox lmsCheckBoxAutomaticFit;
		public LMSButton lmsButtonApply;
		public LMSLabel lmsLabelUnitTau1;
		public LMSLabel lmsLabelUnitTau2;
		public LMSLabel lmsLabelImobileFraction;
		public RALVONOTextBox lmsTextBoxImobileAmplitude;
		public RALVONOTextBox lmsTextBoxImmobileFraction;
		public LMSLabel lmsLabelImobileAmplitude;
		public LMSLabel lmsLabel1;

		#region Designer Code

		/// <summary>
		/// Layout is suspended while the controls are set up, then resumed without forcing an
		/// immediate relayout.
		/// </summary>
		private void InitializeComponent()
		{
			this.lmsLabelAmplitude1 = new VelmeTro.GUI.LMSLabel();
			this.lmsLabelTau1 = new VelmeTro.GUI.LMSLabel();
			this.lmsLabelAmplitude2 = new VelmeTro.GUI.LMSLabel();
			this.lmsLabelTau2 = new VelmeTro.GUI.LMSLabel();
			this.lmsLabelOffset = new VelmeTro.GUI.LMSLabel();
			this.lmsTextBoxAmplitude1 = new VelmeTro.GUI.RALVONOTextBox();
			this.lmsTextBoxTau1 = new VelmeTro.GUI.RALVONOTextBox();
			this.lmsTextBoxAmplitude2 = new VelmeTro.GUI.RALVONOTextBox();
			this.lmsTextBoxTau2 = new VelmeTro.GUI.RALVONOTextBox();
			this.lmsTextBoxOffset = new VelmeTro.GUI.RALVONOTextBox();
			this.lmsCheckBoxFixAmplitude1 = new VelmeTro.GUI.LMSCheckBox();
			this.lmsCheckBoxFixTau1 = new VelmeTro.GUI.LMSCheckBox();
			this.lmsCheckBoxFixAmplitude2 = new VelmeTro.GUI.LMSCheckBox();
			this.lmsCheckBoxFixTau2 = new VelmeTro.GUI.LMSCheckBox();
			this.lmsCheckBoxFixOffset = new VelmeTro.GUI.LMSCheckBox();
			this.lmsLabel1 = new VelmeTro.GUI.LMSLabel();
			this.lmsComboBoxFunctionType = new VelmeTro.GUI.LMSComboBox();
			this.lmsComboBoxResultSelection = new VelmeTro.GUI.LMSComboBox();
			this.lmsLabelSelectResult = new VelmeTro.GUI.LMSLabel();
			this.lmsCheckBoxAutomaticFit = new VelmeTro.GUI.LMSCheckBox();
			this.lmsButtonApply = new VelmeTro.GUI.LMSButton();
			this.lmsLabelUnitTau1 = new VelmeTro.GUI.LMSLabel();
			this.lmsLabelUnitTau2 = new VelmeTro.GUI.LMSLabel();
			this.lmsTextBoxImmobileFraction = new VelmeTro.GUI.RALVONOTextBox();
			this.lmsLabelImobileFraction = new VelmeTro.GUI.LMSLabel();
			this.lmsLabelImobileAmplitude = new VelmeTro.GUI.LMSLabel();
			this.lmsTextBoxImobileAmplitude = new VelmeTro.GUI.RALVONOTextBox();
			this.SuspendLayout();
			// 
			// lmsLabelAmplitude1
			// 
			this.lmsLabelAmplitude1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lmsLabelAmplitude1.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsLabelAmplitude1.LMSContextMenu = null;
			this.lmsLabelAmplitude1.Location = new System.Drawing.Point(8, 80);
			this.lmsLabelAmplitude1.Name = "lmsLabelAmplitude1";
			this.lmsLabelAmplitude1.Size = new System.Drawing.Size(64, 16);
			this.lmsLabelAmplitude1.TabIndex = 0;
			this.lmsLabelAmplitude1.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleQuantifyChartDataFit_Amplitude1");
			// 
			// lmsLabelTau1
			// 
			this.lmsLabelTau1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lmsLabelTau1.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsLabelTau1.LMSContextMenu = null;
			this.lmsLabelTau1.Location = new System.Drawing.Point(8, 104);
			this.lmsLabelTau1.Name = "lmsLabelTau1";
			this.lmsLabelTau1.Size = new System.Drawing.Size(64, 16);
			this.lmsLabelTau1.TabIndex = 1;
			this.lmsLabelTau1.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleQuantifyChartDataFit_Tau1");
			// 
			// lmsLabelAmplitude2
			// 
			this.lmsLabelAmplitude2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lmsLabelAmplitude2.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsLabelAmplitude2.LMSContextMenu = null;
			this.lmsLabelAmplitude2.Location = new System.Drawing.Point(8, 128);
			this.lmsLabelAmplitude2.Name = "lmsLabelAmplitude2";
			this.lmsLabelAmplitude2.Size = new System.Drawing.Size(64, 16);
			this.lmsLabelAmplitude2.TabIndex = 2;
			this.lmsLabelAmplitude2.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleQuantifyChartDataFit_Amplitude2");
			// 
			// lmsLabelTau2
			// 
			this.lmsLabelTau2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lmsLabelTau2.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsLabelTau2.LMSContextMenu = null;
			this.lmsLabelTau2.Location = new System.Drawing.Point(8, 152);
			this.lmsLabelTau2.Name = "lmsLabelTau2";
			this.lmsLabelTau2.Size = new System.Drawing.Size(64, 16);
			this.lmsLabelTau2.TabIndex = 3;
			this.lmsLabelTau2.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleQuantifyChartDataFit_Tau2");
			// 
			// lmsLabelOffset
			// 
			this.lmsLabelOffset.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lmsLabelOffset.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsLabelOffset.LMSContextMenu = null;
			this.lmsLabelOffset.Location = new System.Drawing.Point(8, 176);
			this.lmsLabelOffset.Name = "lmsLabelOffset";
			this.lmsLabelOffset.Size = new System.Drawing.Size(72, 16);
			this.lmsLabelOffset.TabIndex = 4;
			this.lmsLabelOffset.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleQuantifyChartDataFit_FinalVal");
			// 
			// lmsTextBoxAmplitude1
			// 
			this.lmsTextBoxAmplitude1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lmsTextBoxAmplitude1.AutoSubmit = false;
			this.lmsTextBoxAmplitude1.BackColor = System.Drawing.Color.White;
			this.lmsTextBoxAmplitude1.Border = true;
			this.lmsTextBoxAmplitude1.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
			this.lmsTextBoxAmplitude1.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
			this.lmsTextBoxAmplitude1.Font = new System.Drawing.Font("Arial", 8F);
			this.lmsTextBoxAmplitude1.ForeColor = System.Drawing.Color.Black;
			this.lmsTextBoxAmplitude1.LMSContextMenu = null;
			this.lmsTextBoxAmplitude1.Location = new System.Drawing.Point(104, 80);
			this.lmsTextBoxAmplitude1.Name = "lmsTextBoxAmplitude1";
			this.lmsTextBoxAmplitude1.Size = new System.Drawing.Size(104, 20);
			this.lmsTextBoxAmplitude1.SubmitInterval = 2000;
			this.lmsTextBoxAmplitude1.TabIndex = 5;
			this.lmsTextBoxAmplitude1.Text = "0";
			// 
			// lmsTextBoxTau1
			// 
			this.lmsTextBoxTau1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lmsTextBoxTau1.AutoSubmit = false;
			this.lmsTextBoxTau1.BackColor = System.Drawing.Color.White;
			this.lmsTextBoxTau1.Border = true;
			this.lmsTextBoxTau1.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
			this.lmsTextBoxTau1.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
			this.lmsTextBoxTau1.Font = new System.Drawing.Font("Arial", 8F);
			this.lmsTextBoxTau1.ForeColor = System.Drawing.Color.Black;
			this.lmsTextBoxTau1.LMSContextMenu = null;
			this.lmsTextBoxTau1.Location = new System.Drawing.Point(104, 104);
			this.lmsTextBoxTau1.Name = "lmsTextBoxTau1";
			this.lmsTextBoxTau1.Size = new System.Drawing.Size(104, 20);
			this.lmsTextBoxTau1.SubmitInterval = 2000;
			this.lmsTextBoxTau1.TabIndex = 6;
			this.lmsTextBoxTau1.Text = "0";
			// 
			// lmsTextBoxAmplitude2
			// 
			this.lmsTextBoxAmplitude2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lmsTextBoxAmplitude2.AutoSubmit = false;
			this.lmsTextBoxAmplitude2.BackColor = System.Drawing.Color.White;
			this.lmsTextBoxAmplitude2.Border = true;
			this.lmsTextBoxAmplitude2.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
			this.lmsTextBoxAmplitude2.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
			this.lmsTextBoxAmplitude2.Font = new System.Drawing.Font("Arial", 8F);
			this.lmsTextBoxAmplitude2.ForeColor = System.Drawing.Color.Black;
			this.lmsTextBoxAmplitude2.LMSContextMenu = null;
			this.lmsTextBoxAmplitude2.Location = new System.Drawing.Point(104, 128);
			this.lmsTextBoxAmplitude2.Name = "lmsTextBoxAmplitude2";
			this.lmsTextBoxAmplitude2.Size = new System.Drawing.Size(104, 20);
			this.lmsTextBoxAmplitude2.SubmitInterval = 2000;
			this.lmsTextBoxAmplitude2.TabIndex = 7;
			this.lmsTextBoxAmplitude2.Text = "0";
			// 
			// lmsTextBoxTau2
			// 
			this.lmsTextBoxTau2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lmsTextBoxTau2.AutoSubmit = false;
			this.lmsTextBoxTau2.BackColor = System.Drawing.Color.White;
			this.lmsTextBoxTau2.Border = true;
			this.lmsTextBoxTau2.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
			this.lmsTextBoxTau2.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
			this.lmsTextBoxTau2.Font = new System.Drawing.Font("Arial", 8F);
			this.lmsTextBoxTau2.ForeColor = System.Drawing.Color.Black;
			this.lmsTextBoxTau2.LMSContextMenu = null;
			this.lmsTextBoxTau2.Location = new System.Drawing.Point(104, 152);
			this.lmsTextBoxTau2.Name = "lmsTextBoxTau2";
			this.lmsTextBoxTau2.Size = new System.Drawing.Size(104, 20);
			this.lmsTextBoxTau2.SubmitInterval = 2000;
			this.lmsTextBoxTau2.TabIndex = 8;
			this.lmsTextBoxTau2.Text = "0";
			// 
			// lmsTextBoxOffset
			// 
			this.lmsTextBoxOffset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lmsTextBoxOffset.AutoSubmit = false;
			this.lmsTextBoxOffset.BackColor = System.Drawing.Color.White;
			this.lmsTextBoxOffset.Border = true;
			this.lmsTextBoxOffset.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
			this.lmsTextBoxOffset.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
			this.lmsTextBoxOffset.Font = new System.Drawing.Font("Arial", 8F);
			this.lmsTextBoxOffset.ForeColor = System.Drawing.Color.Black;
			this.lmsTextBoxOffset.LMSContextMenu = null;
			this.lmsTextBoxOffset.Location = new System.Drawing.Point(104, 176);
			this.lmsTextBoxOffset.Name = "lmsTextBoxOffset";
			this.lmsTextBoxOffset.Size = new System.Drawing.Size(104, 20);
			this.lmsTextBoxOffset.SubmitInterval = 2000;
			this.lmsTextBoxOffset.TabIndex = 9;
			this.lmsTextBoxOffset.Text = "0";
			// 
			// lmsCheckBoxFixAmplitude1
			// 
			this.lmsCheckBoxFixAmplitude1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lmsCheckBoxFixAmplitude1.BackColor = System.Drawing.SystemColors.Control;
			this.lmsCheckBoxFixAmplitude1.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsCheckBoxFixAmplitude1.ForeColor = System.Drawing.Color.Black;
			this.lmsCheckBoxFixAmplitude1.LMSContextMenu = null;
			this.lmsCheckBoxFixAmplitude1.Location = new System.Drawing.Point(232, 80);
			this.lmsCheckBoxFixAmplitude1.Name = "lmsCheckBoxFixAmplitude1";
			this.lmsCheckBoxFixAmplitude1.Size = new System.Drawing.Size(48, 21);
			this.lmsCheckBoxFixAmplitude1.TabIndex = 10;
			this.lmsCheckBoxFixAmplitude1.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleQuantifyChartDataFit_Fix");
			// 
			// lmsCheckBoxFixTau1
			// 
			this.lmsCheckBoxFixTau1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lmsCheckBoxFixTau1.BackColor = System.Drawing.SystemColors.Control;
			this.lmsCheckBoxFixTau1.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsCheckBoxFixTau1.ForeColor = System.Drawing.Color.Black;
			this.lmsCheckBoxFixTau1.LMSContextMenu = null;
			this.lmsCheckBoxFixTau1.Location = new System.Drawing.Point(232, 104);
			this.lmsCheckBoxFixTau1.Name = "lmsCheckBoxFixTau1";
			this.lmsCheckBoxFixTau1.Size = new System.Drawing.Size(48, 21);
			this.lmsCheckBoxFixTau1.TabIndex = 11;
			this.lmsCheckBoxFixTau1.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleQuantifyChartDataFit_Fix");
			// 
			// lmsCheckBoxFixAmplitude2
			// 
			this.lmsCheckBoxFixAmplitude2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lmsCheckBoxFixAmplitude2.BackColor = System.Drawing.SystemColors.Control;
			this.lmsCheckBoxFixAmplitude2.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsCheckBoxFixAmplitude2.ForeColor = System.Drawing.Color.Black;
			this.lmsCheckBoxFixAmplitude2.LMSContextMenu = null;
			this.lmsCheckBoxFixAmplitude2.Location = new System.Drawing.Point(232, 128);
			this.lmsCheckBoxFixAmplitude2.Name = "lmsCheckBoxFixAmplitude2";
			this.lmsCheckBoxFixAmplitude2.Size = new System.Drawing.Size(48, 21);
			this.lmsCheckBoxFixAmplitude2.TabIndex = 12;
			this.lmsCheckBoxFixAmplitude2.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleQuantifyChartDataFit_Fix");
			// 
			// lmsCheckBoxFixTau2
			// 
			this.lmsCheckBoxFixTau2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lmsCheckBoxFixTau2.BackColor = System.Drawing.SystemColors.Control;
			this.lmsCheckBoxFixTau2.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsCheckBoxFixTau2.ForeColor = System.Drawing.Color.Black;
			this.lmsCheckBoxFixTau2.LMSContextMenu = null;
			this.lmsCheckBoxFixTau2.Location = new System.Drawing.Point(232, 152);
			this.lmsCheckBoxFixTau2.Name = "lmsCheckBoxFixTau2";
			this.lmsCheckBoxFixTau2.Size = new System.Drawing.Size(48, 21);
			this.lmsCheckBoxFixTau2.TabIndex = 13;
			this.lmsCheckBoxFixTau2.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleQuantifyChartDataFit_Fix");
			// 
			// lmsCheckBoxFixOffset
			// 
			this.lmsCheckBoxFixOffset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lmsCheckBoxFixOffset.BackColor = System.Drawing.SystemColors.Control;
			this.lmsCheckBoxFixOffset.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsCheckBoxFixOffset.ForeColor = System.Drawing.Color.Black;
			this.lmsCheckBoxFixOffset.LMSContextMenu = null;
			this.lmsCheckBoxFixOffset.Location = new System.Drawing.Point(232, 176);
			this.lmsCheckBoxFixOffset.Name = "lmsCheckBoxFixOffset";
			this.lmsCheckBoxFixOffset.Size = new System.Drawing.Size(48, 21);
			this.lmsCheckBoxFixOffset.TabIndex = 14;
			this.lmsCheckBoxFixOffset.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleQuantifyChartDataFit_Fix");
			// 
			// lmsLabel1
			// 
			this.lmsLabel1.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsLabel1.LMSContextMenu = null;
			this.lmsLabel1.Location = new System.Drawing.Point(10, 44);
			this.lmsLabel1.Name = "lmsLabel1";
			this.lmsLabel1.Size = new System.Drawing.Size(72, 16);
			this.lmsLabel1.TabIndex = 16;
			this.lmsLabel1.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleQuantifyChartDataFit_FuncType");
			// 
			// lmsComboBoxFunctionType
			// 
			this.lmsComboBoxFunctionType.BackColor = System.Drawing.SystemColors.Control;
			this.lmsComboBoxFunctionType.DataSource = null;
			this.lmsComboBoxFunctionType.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsComboBoxFunctionType.ForeColor = System.Drawing.Color.White;
			this.lmsComboBoxFunctionType.ItemHeight = 13;
			this.lmsComboBoxFunctionType.LMSContextMenu = null;
			this.lmsComboBoxFunctionType.Location = new System.Drawing.Point(80, 40);
			this.lmsComboBoxFunctionType.MaxDropDownItem = 6;
			this.lmsComboBoxFunctionType.Name = "lmsComboBoxFunctionType";
			this.lmsComboBoxFunctionType.ReadOnly = true;
			this.lmsComboBoxFunctionType.SelectedIndex = -1;
			this.lmsComboBoxFunctionType.SelectedIndexWithoutEvent = -1;
			this.lmsComboBoxFunctionType.SelectedItem = null;
			this.lmsComboBoxFunctionType.Size = new System.Drawing.Size(136, 23);
			this.lmsComboBoxFunctionType.TabIndex = 17;
			this.lmsComboBoxFunctionType.Text = "Function Type";
			// 
			// lmsComboBoxResultSelection
			// 
			this.lmsComboBoxResultSelection.BackColor = System.Drawing.SystemColors.Control;
			this.lmsComboBoxResultSelection.DataSource = null;
			this.lmsComboBoxResultSelection.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsComboBoxResultSelection.ForeColor = System.Drawing.Color.White;
			this.lmsComboBoxResultSelection.ItemHeight = 13;
			this.lmsComboBoxResultSelection.LMSContextMenu = null;
			this.lmsComboBoxResultSelection.Location = new System.Drawing.Point(80, 8);
			this.lmsComboBoxResultSelection.MaxDropDownItem = 10;
			this.lmsComboBoxResultSelection.Name = "lmsComboBoxResultSelection";
			this.lmsComboBoxResultSelection.ReadOnly = true;
			this.lmsComboBoxResultSelection.SelectedIndex = -1;
			this.lmsComboBoxResultSelection.SelectedIndexWithoutEvent = -1;
			this.lmsComboBoxResultSelection.SelectedItem = null;
			this.lmsComboBoxResultSelection.Size = new System.Drawing.Size(136, 23);
			this.lmsComboBoxResultSelection.TabIndex = 18;
			this.lmsComboBoxResultSelection.Text = "Select Result";
			// 
			// lmsLabelSelectResult
			// 
			this.lmsLabelSelectResult.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsLabelSelectResult.LMSContextMenu = null;
			this.lmsLabelSelectResult.Location = new System.Drawing.Point(8, 12);
			this.lmsLabelSelectResult.Name = "lmsLabelSelectResult";
			this.lmsLabelSelectResult.Size = new System.Drawing.Size(64, 16);
			this.lmsLabelSelectResult.TabIndex = 19;
			this.lmsLabelSelectResult.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleQuantifyChartDataFit_SelectResult");
			// 
			// lmsCheckBoxAutomaticFit
			// 
			this.lmsCheckBoxAutomaticFit.BackColor = System.Drawing.SystemColors.Control;
			this.lmsCheckBoxAutomaticFit.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsCheckBoxAutomaticFit.ForeColor = System.Drawing.Color.Black;
			this.lmsCheckBoxAutomaticFit.LMSContextMenu = null;
			this.lmsCheckBoxAutomaticFit.Location = new System.Drawing.Point(8, 264);
			this.lmsCheckBoxAutomaticFit.Name = "lmsCheckBoxAutomaticFit";
			this.lmsCheckBoxAutomaticFit.Size = new System.Drawing.Size(104, 21);
			this.lmsCheckBoxAutomaticFit.TabIndex = 20;
			this.lmsCheckBoxAutomaticFit.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleQuantifyChartDataFit_AutoFit");
			// 
			// lmsButtonApply
			// 
			this.lmsButtonApply.BackColor = System.Drawing.SystemColors.Control;
			this.lmsButtonApply.CornerType = VelmeTro.GUI.RoundedCorner.Top;
			this.lmsButtonApply.FixAlignment = true;
			this.lmsButtonApply.FixButtonSize = VelmeTro.GUI.ButtonSize.Large;
			this.lmsButtonApply.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsButtonApply.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.lmsButtonApply.LMSContextMenu = null;
			this.lmsButtonApply.Location = new System.Drawing.Point(176, 264);
			this.lmsButtonApply.Name = "lmsButtonApply";
			this.lmsButtonApply.SecondTextLine = "";
			this.lmsButtonApply.Size = new System.Drawing.Size(72, 25);
			this.lmsButtonApply.TabIndex = 15;
			this.lmsButtonApply.Text = ResLibrary.ResObj.Instance.GetString("ID_Process_Apply");
			this.lmsButtonApply.Valid = false;
			// 
			// lmsLabelUnitTau1
			// 
			this.lmsLabelUnitTau1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lmsLabelUnitTau1.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsLabelUnitTau1.LMSContextMenu = null;
			this.lmsLabelUnitTau1.Location = new System.Drawing.Point(208, 104);
			this.lmsLabelUnitTau1.Name = "lmsLabelUnitTau1";
			this.lmsLabelUnitTau1.Size = new System.Drawing.Size(24, 16);
			this.lmsLabelUnitTau1.TabIndex = 21;
			this.lmsLabelUnitTau1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lmsLabelUnitTau2
			// 
			this.lmsLabelUnitTau2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lmsLabelUnitTau2.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsLabelUnitTau2.LMSContextMenu = null;
			this.lmsLabelUnitTau2.Location = new System.Drawing.Point(208, 152);
			this.lmsLabelUnitTau2.Name = "lmsLabelUnitTau2";
			this.lmsLabelUnitTau2.Size = new System.Drawing.Size(24, 16);
			this.lmsLabelUnitTau2.TabIndex = 22;
			this.lmsLabelUnitTau2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lmsTextBoxImmobileFraction
			// 
			this.lmsTextBoxImmobileFraction.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lmsTextBoxImmobileFraction.AutoSubmit = false;
			this.lmsTextBoxImmobileFraction.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(223)))), ((int)(((byte)(218)))));
			this.lmsTextBoxImmobileFraction.Border = true;
			this.lmsTextBoxImmobileFraction.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
			this.lmsTextBoxImmobileFraction.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
			this.lmsTextBoxImmobileFraction.Font = new System.Drawing.Font("Arial", 8F);
			this.lmsTextBoxImmobileFraction.ForeColor = System.Drawing.Color.Black;
			this.lmsTextBoxImmobileFraction.LMSContextMenu = null;
			this.lmsTextBoxImmobileFraction.Location = new System.Drawing.Point(104, 200);
			this.lmsTextBoxImmobileFraction.Name = "lmsTextBoxImmobileFraction";
			this.lmsTextBoxImmobileFraction.ReadOnly = true;
			this.lmsTextBoxImmobileFraction.Size = new System.Drawing.Size(104, 20);
			this.lmsTextBoxImmobileFraction.SubmitInterval = 2000;
			this.lmsTextBoxImmobileFraction.TabIndex = 23;
			this.lmsTextBoxImmobileFraction.Text = "";
			// 
			// lmsLabelImobileFraction
			// 
			this.lmsLabelImobileFraction.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lmsLabelImobileFraction.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsLabelImobileFraction.LMSContextMenu = null;
			this.lmsLabelImobileFraction.Location = new System.Drawing.Point(8, 200);
			this.lmsLabelImobileFraction.Name = "lmsLabelImobileFraction";
			this.lmsLabelImobileFraction.Size = new System.Drawing.Size(88, 16);
			this.lmsLabelImobileFraction.TabIndex = 24;
			this.lmsLabelImobileFraction.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleQuantifyChartDataFit_ImmobileFraction");
			// 
			// lmsLabelImobileAmplitude
			// 
			this.lmsLabelImobileAmplitude.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lmsLabelImobileAmplitude.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsLabelImobileAmplitude.LMSContextMenu = null;
			this.lmsLabelImobileAmplitude.Location = new System.Drawing.Point(8, 224);
			this.lmsLabelImobileAmplitude.Name = "lmsLabelImobileAmplitude";
			this.lmsLabelImobileAmplitude.Size = new System.Drawing.Size(96, 16);
			this.lmsLabelImobileAmplitude.TabIndex = 25;
			this.lmsLabelImobileAmplitude.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleQuantifyChartDataFit_ImmobileAmplitude");
			// 
			// lmsTextBoxImobileAmplitude
			// 
			this.lmsTextBoxImobileAmplitude.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lmsTextBoxImobileAmplitude.AutoSubmit = false;
			this.lmsTextBoxImobileAmplitude.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(223)))), ((int)(((byte)(218)))));
			this.lmsTextBoxImobileAmplitude.Border = true;
			this.lmsTextBoxImobileAmplitude.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
			this.lmsTextBoxImobileAmplitude.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
			this.lmsTextBoxImobileAmplitude.Font = new System.Drawing.Font("Arial", 8F);
			this.lmsTextBoxImobileAmplitude.ForeColor = System.Drawing.Color.Black;
			this.lmsTextBoxImobileAmplitude.LMSContextMenu = null;
			this.lmsTextBoxImobileAmplitude.Location = new System.Drawing.Point(104, 224);
			this.lmsTextBoxImobileAmplitude.Name = "lmsTextBoxImobileAmplitude";
			this.lmsTextBoxImobileAmplitude.ReadOnly = true;
			this.lmsTextBoxImobileAmplitude.Size = new System.Drawing.Size(104, 20);
			this.lmsTextBoxImobileAmplitude.SubmitInterval = 2000;
			this.lmsTextBoxImobileAmplitude.TabIndex = 26;
			this.lmsTextBoxImobileAmplitude.Text = "";
			// 
			// PanelChartFit
			// 
			this.Controls.Add(this.lmsTextBoxImobileAmplitude);
			this.Controls.Add(this.lmsLabelImobileAmplitude);
			this.Controls.Add(this.lmsLabelImobileFraction);
			this.Controls.Add(this.lmsTextBoxImmobileFraction);
			this.Controls.Add(this.lmsLabelUnitTau2);
			this.Controls.Add(this.lmsLabelUnitTau1);
			this.Controls.Add(this.lmsCheckBoxAutomaticFit);
			this.Controls.Add(this.lmsLabelSelectResult);
			this.Controls.Add(this.lmsComboBoxResultSelection);
			this.Controls.Add(this.lmsComboBoxFunctionType);
			this.Controls.Add(this.lmsLabel1);
			this.Controls.Add(this.lmsButtonApply);
			this.Controls.Add(this.lmsCheckBoxFixOffset);
			this.Controls.Add(this.lmsCheckBoxFixTau2);
			this.Controls.Add(this.lmsCheckBoxFixAmplitude2);
			this.Controls.Add(this.lmsCheckBoxFixTau1);
			this.Controls.Add(this.lmsCheckBoxFixAmplitude1);
			this.Controls.Add(this.lmsTextBoxOffset);
			this.Controls.Add(this.lmsTextBoxTau2);
			this.Controls.Add(this.lmsTextBoxAmplitude2);
			this.Controls.Add(this.lmsTextBoxTau1);
			this.Controls.Add(this.lmsTextBoxAmplitude1);
			this.Controls.Add(this.lmsLabelOffset);
			this.Controls.Add(this.lmsLabelTau2);
			this.Controls.Add(this.lmsLabelAmplitude2);
			this.Controls.Add(this.lmsLabelTau1);
			this.Controls.Add(this.lmsLabelAmplitude1);
			this.Name = "PanelChartFit";
			this.Size = new System.Drawing.Size(280, 296);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
