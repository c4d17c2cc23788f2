/*
 * Lays out a Windows Forms panel for setting up a ratio image calculation and applies a license
 * gate to it. The panel has four parts: a formula section where two combo boxes and background
 * offsets form a fraction, an image scaling and Rmin/Rmax section, a profile load/save/delete
 * section, and a Calculate button. Every input is a public field, and this code holds no event
 * logic of its own, so other code has to read the values and wire up the buttons. The license
 * check runs last, after the layout pass.
 */
using System.Drawing;

using System.Windows.Forms;

using ImageConversion;
using VelmeTro.General;
using VelmeTro.GUI;
using CommonDataStructures.License;
using ResLibrary;

namespace LASLife.Modules 
{
	public class PanelImageRatioCalculator : VelmeTro.GUI.RALVONOPanel
	{
		// Standard Member
		public VelmeTro.GUI.LMSButton lmsButtonCalculate;

		/// <summary>
		/// Read-only, and starts with no selection (index -1).
		/// </summary>
		public VelmeTro.GUI.LMSComboBox ComboBoxCalculationProfiles;
		public VelmeTro.GUI.LMSButton lmsButtonSave;
		public VelmeTro.GUI.LMSButton lmsButtonDelete;
		public VelmeTro.GUI.RALVONOFrameLabel lmsFrameLabel1;
		public VelmeTro.GUI.LMSLabel lmsLabelRoiSelect;
		public VelmeTro.GUI.LMSComboBox lmsComboBoxROISelect;
		public VelmeTro.GUI.LMSButton lmsButtonApplyRmin;
		public VelmeTro.GUI.LMSButton lmsButtonApplyRmax;
		public VelmeTro.GUI.RALVONOFrameLabel lmsFrameLabel2;
		public VelmeTro.GUI.LMSLabel lmsLabelImageScalingMin;
		public VelmeTro.GUI.LMSLabel lmsLabelImageScalingMax;
		public VelmeTro.GUI.RALVONOTextBox lmsTextBoxScaleMin;
		public VelmeTro.GUI.RALVONOTextBox lmsTextBoxScaleMax;
		public VelmeTro.GUI.LMSButton lmsButtonAutoScaling;
		private VelmeTro.GUI.LMSControlPanel ControlPanelSettings;
		private VelmeTro.GUI.LMSControlPanel ControlPanelFormula;
		public VelmeTro.GUI.LMSCheckBox lmsCheckBoxBackground;
		public VelmeTro.GUI.RALVONOPanel panel1;
		public VelmeTro.GUI.LMSLabel lmsLabel10;
		public VelmeTro.GUI.LMSLabel lmsLabel9;
		public VelmeTro.GUI.RALVONOPanel panelGrynkiewizFormula;
		public VelmeTro.GUI.RALVONOPanel panel2;
		public VelmeTro.GUI.LMSLabel lmsLabel2;
		public VelmeTro.GUI.LMSLabel lmsLabel3;
		public VelmeTro.GUI.RALVONOTextBox lmsTextBoxKD;
		/// <summary>
		/// The formula fields start at Rmin 0, Fo 0, Rmax 1 and Fs 1.
		/// </summary>
		public VelmeTro.GUI.RALVONOTextBox lmsTextBoxRmin;
		public VelmeTro.GUI.RALVONOTextBox lmsTextBoxFo;
		public VelmeTro.GUI.RALVONOTextBox lmsTextBoxRmax;
		public VelmeTro.GUI.RALVONOTextBox lmsTextBoxFs;
		public VelmeTro.GUI.LMSLabel lmsLabelRatioZ;
		public VelmeTro.GUI.LMSLabel lmsLabelRatioN;
		public VelmeTro.GUI.LMSLabel lmsLabelRmax;
		public VelmeTro.GUI.LMSLabel lmsLabelRmin;
		public VelmeTro.GUI.LMSLabel lmsLabelMinusZ;
		public VelmeTro.GUI.LMSLabel lmsLabel5;
		public VelmeTro.GUI.LMSLabel lmsLabel6;
		public VelmeTro.GUI.LMSLabel lmsLabel4;
		public VelmeTro.GUI.LMSLabel lmsLabel7;
		public VelmeTro.GUI.LMSLabel lmsLabel8;
		public VelmeTro.GUI.RALVONOPanel panel3;
		public VelmeTro.GUI.RALVONOTextBox lmsTextBoxBGNominator;
		public VelmeTro.GUI.RALVONOTextBox lmsTextBoxBGNumerator;
		public VelmeTro.GUI.LMSLabel lmsLabelBGNom;
		public VelmeTro.GUI.LMSLabel lmsLabelBGNum;
		public VelmeTro.GUI.LMSCheckBox lmsCheckBoxGrynkiewiz;
		/// <summary>
		/// Sits below the fraction bar panel1 (y 64), while lmsComboBoxRatioNumerator sits above
		/// it.
		/// </summary>
		public VelmeTro.GUI.LMSComboBox lmsComboBoxRatioNominator;
		public VelmeTro.GUI.LMSComboBox lmsComboBoxRatioNumerator;
		public VelmeTro.GUI.LMSLabel lmsLabelRatio;
		private VelmeTro.GUI.LMSControlPanel ControlPanelLoadSave;
        
        /// <summary>
        /// The license check runs inside InitializeComponent, so the license state is fixed when
        /// the panel is built.
        /// </summary>
        public PanelImageRatioCalculator()
		{
			// Required by Designer
			InitializeComponent();            
		}

		
		// Required By Designer
		private void InitializeComponent()
		{
            this.lmsButtonCalculate = new VelmeTro.GUI.LMSButton();
            this.ComboBoxCalculationProfiles = new VelmeTro.GUI.LMSComboBox();
            this.lmsButtonSave = new VelmeTro.GUI.LMSButton();
            this.lmsButtonDelete = new VelmeTro.GUI.LMSButton();
            this.lmsFrameLabel1 = new VelmeTro.GUI.RALVONOFrameLabel();
            this.lmsButtonApplyRmax = new VelmeTro.GUI.LMSButton();
            this.lmsButtonApplyRmin = new VelmeTro.GUI.LMSButton();
            this.lmsComboBoxROISelect = new VelmeTro.GUI.LMSComboBox();
            this.lmsLabelRoiSelect = new VelmeTro.GUI.LMSLabel();
            this.lmsFrameLabel2 = new VelmeTro.GUI.RALVONOFrameLabel();
            this.lmsButtonAutoScaling = new VelmeTro.GUI.LMSButton();
            this.lmsTextBoxScaleMax = new VelmeTro.GUI.RALVONOTextBox();
            this.lmsTextBoxScaleMin = new VelmeTro.GUI.RALVONOTextBox();
            this.lmsLabelImageScalingMax = new VelmeTro.GUI.LMSLabel();
            this.lmsLabelImageScalingMin = new VelmeTro.GUI.LMSLabel();
            this.ControlPanelSettings = new VelmeTro.GUI.LMSControlPanel();
            this.ControlPanelLoadSave = new VelmeTro.GUI.LMSControlPanel();
            this.ControlPanelFormula = new VelmeTro.GUI.LMSControlPanel();
            this.lmsComboBoxRatioNominator = new VelmeTro.GUI.LMSComboBox();
            this.lmsCheckBoxBackground = new VelmeTro.GUI.LMSCheckBox();
            this.panelGrynkiewizFormula = new VelmeTro.GUI.RALVONOPanel();
            this.panel2 = new VelmeTro.GUI.RALVONOPanel();
            this.lmsLabel2 = new VelmeTro.GUI.LMSLabel();
            this.lmsLabel3 = new VelmeTro.GUI.LMSLabel();
            this.lmsTextBoxKD = new VelmeTro.GUI.RALVONOTextBox();
            this.lmsTextBoxRmin = new VelmeTro.GUI.RALVONOTextBox();
            this.lmsTextBoxFo = new VelmeTro.GUI.RALVONOTextBox();
            this.lmsTextBoxRmax = new VelmeTro.GUI.RALVONOTextBox();
            this.lmsTextBoxFs = new VelmeTro.GUI.RALVONOTextBox();
            this.lmsLabelRatioZ = new VelmeTro.GUI.LMSLabel();
            this.lmsLabelRatioN = new VelmeTro.GUI.LMSLabel();
            this.lmsLabelRmax = new VelmeTro.GUI.LMSLabel();
            this.lmsLabelRmin = new VelmeTro.GUI.LMSLabel();
            this.lmsLabelMinusZ = new VelmeTro.GUI.LMSLabel();
            this.lmsLabel5 = new VelmeTro.GUI.LMSLabel();
            this.lmsLabel6 = new VelmeTro.GUI.LMSLabel();
            this.lmsLabel4 = new VelmeTro.GUI.LMSLabel();
            this.lmsLabel7 = new VelmeTro.GUI.LMSLabel();
            this.lmsLabel8 = new VelmeTro.GUI.LMSLabel();
            this.panel3 = new VelmeTro.GUI.RALVONOPanel();
            this.panel1 = new VelmeTro.GUI.RALVONOPanel();
            this.lmsLabel10 = new VelmeTro.GUI.LMSLabel();
            this.lmsLabel9 = new VelmeTro.GUI.LMSLabel();
            this.lmsTextBoxBGNominator = new VelmeTro.GUI.RALVONOTextBox();
            this.lmsTextBoxBGNumerator = new VelmeTro.GUI.RALVONOTextBox();
            this.lmsLabelBGNom = new VelmeTro.GUI.LMSLabel();
            this.lmsLabelBGNum = new VelmeTro.GUI.LMSLabel();
            this.lmsComboBoxRatioNumerator = new VelmeTro.GUI.LMSComboBox();
            this.lmsLabelRatio = new VelmeTro.GUI.LMSLabel();
            this.lmsCheckBoxGrynkiewiz = new VelmeTro.GUI.LMSCheckBox();
            this.lmsFrameLabel1.SuspendLayout();
            this.lmsFrameLabel2.SuspendLayout();
            this.ControlPanelSettings.SuspendLayout();
            this.ControlPanelLoadSave.SuspendLayout();
            this.ControlPanelFormula.SuspendLayout();
            this.panelGrynkiewizFormula.SuspendLayout();
            this.SuspendLayout();
            // 
            // lmsButtonCalculate
            // 
            this.lmsButtonCalculate.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right));
            this.lmsButtonCalculate.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.lmsButtonCalculate.CornerType = VelmeTro.GUI.RoundedCorner.Center;
            this.lmsButtonCalculate.FixAlignment = true;
            this.lmsButtonCalculate.FixButtonSize = VelmeTro.GUI.ButtonSize.Flat;
            this.lmsButtonCalculate.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 10F);
            this.lmsButtonCalculate.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.lmsButtonCalculate.LMSContextMenu = null;
            this.lmsButtonCalculate.Location = new System.Drawing.Point(677, 690);
            this.lmsButtonCalculate.Name = "lmsButtonCalculate";
            this.lmsButtonCalculate.SecondTextLine = "";
            this.lmsButtonCalculate.Size = new System.Drawing.Size(135, 35);
            this.lmsButtonCalculate.TabIndex = 33;
            this.lmsButtonCalculate.Text = global::ResLibrary.ResObj.Instance.GetString("ID_QuantificationCalculator_Calculate");
            this.lmsButtonCalculate.UseVisualStyleBackColor = false;
            this.lmsButtonCalculate.Valid = false;
            // 
            // ComboBoxCalculationProfiles
            // 
            this.ComboBoxCalculationProfiles.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.ComboBoxCalculationProfiles.Cursor = System.Windows.Forms.Cursors.Default;
            this.ComboBoxCalculationProfiles.DataSource = null;
            this.ComboBoxCalculationProfiles.Font = new System.Drawing.Font("UniversCond", 8F);
            this.ComboBoxCalculationProfiles.ForeColor = System.Drawing.Color.White;
            this.ComboBoxCalculationProfiles.ItemHeight = 13;
            this.ComboBoxCalculationProfiles.LMSContextMenu = null;
            this.ComboBoxCalculationProfiles.Location = new System.Drawing.Point(22, 39);
            this.ComboBoxCalculationProfiles.MaxDropDownItem = 6;
            this.ComboBoxCalculationProfiles.Name = "ComboBoxCalculationProfiles";
            this.ComboBoxCalculationProfiles.ReadOnly = true;
            this.ComboBoxCalculationProfiles.SelectedIndex = -1;
            this.ComboBoxCalculationProfiles.SelectedIndexWithoutEvent = -1;
            this.ComboBoxCalculationProfiles.SelectedItem = null;
            this.ComboBoxCalculationProfiles.Size = new System.Drawing.Size(264, 23);
            this.ComboBoxCalculationProfiles.TabIndex = 49;
            // 
            // lmsButtonSave
            // 
            this.lmsButtonSave.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.lmsButtonSave.CornerType = VelmeTro.GUI.RoundedCorner.Center;
            this.lmsButtonSave.FixAlignment = true;
            this.lmsButtonSave.FixButtonSize = VelmeTro.GUI.ButtonSize.SemiFlat;
            this.lmsButtonSave.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsButtonSave.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.lmsButtonSave.LMSContextMenu = null;
            this.lmsButtonSave.Location = new System.Drawing.Point(190, 79);
            this.lmsButtonSave.Name = "lmsButtonSave";
            this.lmsButtonSave.SecondTextLine = "";
            this.lmsButtonSave.Size = new System.Drawing.Size(96, 25);
            this.lmsButtonSave.TabIndex = 51;
            this.lmsButtonSave.Text = global::ResLibrary.ResObj.Instance.GetString("ID_QuantificationCalculator_SaveParams");
            this.lmsButtonSave.UseVisualStyleBackColor = false;
            this.lmsButtonSave.Valid = false;
            // 
            // lmsButtonDelete
            // 
            this.lmsButtonDelete.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.lmsButtonDelete.CornerType = VelmeTro.GUI.RoundedCorner.Center;
            this.lmsButtonDelete.FixAlignment = true;
            this.lmsButtonDelete.FixButtonSize = VelmeTro.GUI.ButtonSize.SemiFlat;
            this.lmsButtonDelete.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsButtonDelete.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.lmsButtonDelete.LMSContextMenu = null;
            this.lmsButtonDelete.Location = new System.Drawing.Point(22, 79);
            this.lmsButtonDelete.Name = "lmsButtonDelete";
            this.lmsButtonDelete.SecondTextLine = "";
            this.lmsButtonDelete.Size = new System.Drawing.Size(96, 25);
            this.lmsButtonDelete.TabIndex = 50;
            this.lmsButtonDelete.Text = global::ResLibrary.ResObj.Instance.GetString("ID_QuantificationCalculator_DeleteParams");
            this.lmsButtonDelete.UseVisualStyleBackColor = false;
            this.lmsButtonDelete.Valid = false;
            // 
            // lmsFrameLabel1
            // 
            this.lmsFrameLabel1.Controls.Add(this.lmsButtonApplyRmax);
            this.lmsFrameLabel1.Controls.Add(this.lmsButtonApplyRmin);
            this.lmsFrameLabel1.Controls.Add(this.lmsComboBoxROISelect);
            this.lmsFrameLabel1.Controls.Add(this.lmsLabelRoiSelect);
            this.lmsFrameLabel1.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsFrameLabel1.LMSContextMenu = null;
            this.lmsFrameLabel1.Location = new System.Drawing.Point(358, 29);
            this.lmsFrameLabel1.Name = "lmsFrameLabel1";
            this.lmsFrameLabel1.Size = new System.Drawing.Size(359, 97);
            this.lmsFrameLabel1.TabIndex = 52;
            this.lmsFrameLabel1.Text = global::ResLibrary.ResObj.Instance.GetString("ID_QuantificationImageRatioCalculator_DefRminmax");
            // 
            // lmsButtonApplyRmax
            // 
            this.lmsButtonApplyRmax.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.lmsButtonApplyRmax.CornerType = VelmeTro.GUI.RoundedCorner.Center;
            this.lmsButtonApplyRmax.FixAlignment = true;
            this.lmsButtonApplyRmax.FixButtonSize = VelmeTro.GUI.ButtonSize.SemiFlat;
            this.lmsButtonApplyRmax.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsButtonApplyRmax.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.lmsButtonApplyRmax.LMSContextMenu = null;
            this.lmsButtonApplyRmax.Location = new System.Drawing.Point(233, 59);
            this.lmsButtonApplyRmax.Name = "lmsButtonApplyRmax";
            this.lmsButtonApplyRmax.SecondTextLine = "";
            this.lmsButtonApplyRmax.Size = new System.Drawing.Size(112, 25);
            this.lmsButtonApplyRmax.TabIndex = 3;
            this.lmsButtonApplyRmax.Text = global::ResLibrary.ResObj.Instance.GetString("ID_QuantificationImageRatioCalculator_ApplyRmax");
            this.lmsButtonApplyRmax.UseVisualStyleBackColor = false;
            this.lmsButtonApplyRmax.Valid = false;
            // 
            // lmsButtonApplyRmin
            // 
            this.lmsButtonApplyRmin.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.lmsButtonApplyRmin.CornerType = VelmeTro.GUI.RoundedCorner.Center;
            this.lmsButtonApplyRmin.FixAlignment = true;
            this.lmsButtonApplyRmin.FixButtonSize = VelmeTro.GUI.ButtonSize.SemiFlat;
            this.lmsButtonApplyRmin.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsButtonApplyRmin.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.lmsButtonApplyRmin.LMSContextMenu = null;
            this.lmsButtonApplyRmin.Location = new System.Drawing.Point(233, 24);
            this.lmsButtonApplyRmin.Name = "lmsButtonApplyRmin";
            this.lmsButtonApplyRmin.SecondTextLine = "";
            this.lmsButtonApplyRmin.Size = new System.Drawing.Size(112, 25);
            this.lmsButtonApplyRmin.TabIndex = 2;
            this.lmsButtonApplyRmin.Text = global::ResLibrary.ResObj.Instance.GetString("ID_QuantificationImageRatioCalculator_ApplyRmin");
            this.lmsButtonApplyRmin.UseVisualStyleBackColor = false;
            this.lmsButtonApplyRmin.Valid = false;
            // 
            // lmsComboBoxROISelect
            // 
            this.lmsComboBoxROISelect.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.lmsComboBoxROISelect.DataSource = null;
            this.lmsComboBoxROISelect.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsComboBoxROISelect.ForeColor = System.Drawing.Color.White;
            this.lmsComboBoxROISelect.ItemHeight = 13;
            this.lmsComboBoxROISelect.LMSContextMenu = null;
            this.lmsComboBoxROISelect.Location = new System.Drawing.Point(80, 24);
            this.lmsComboBoxROISelect.MaxDropDownItem = 6;
            this.lmsComboBoxROISelect.Name = "lmsComboBoxROISelect";
            this.lmsComboBoxROISelect.ReadOnly = true;
            this.lmsComboBoxROISelect.SelectedIndex = -1;
            this.lmsComboBoxROISelect.SelectedIndexWithoutEvent = -1;
            this.lmsComboBoxROISelect.SelectedItem = null;
            this.lmsComboBoxROISelect.Size = new System.Drawing.Size(134, 23);
            this.lmsComboBoxROISelect.TabIndex = 1;
            // 
            // lmsLabelRoiSelect
            // 
            this.lmsLabelRoiSelect.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsLabelRoiSelect.LMSContextMenu = null;
            this.lmsLabelRoiSelect.Location = new System.Drawing.Point(16, 24);
            this.lmsLabelRoiSelect.Name = "lmsLabelRoiSelect";
            this.lmsLabelRoiSelect.Size = new System.Drawing.Size(56, 23);
            this.lmsLabelRoiSelect.TabIndex = 0;
            this.lmsLabelRoiSelect.Text = global::ResLibrary.ResObj.Instance.GetString("ID_QuantificationImageRatioCalculator_SelectRoi") + ":";
            this.lmsLabelRoiSelect.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lmsFrameLabel2
            // 
            this.lmsFrameLabel2.Controls.Add(this.lmsButtonAutoScaling);
            this.lmsFrameLabel2.Controls.Add(this.lmsTextBoxScaleMax);
            this.lmsFrameLabel2.Controls.Add(this.lmsTextBoxScaleMin);
            this.lmsFrameLabel2.Controls.Add(this.lmsLabelImageScalingMax);
            this.lmsFrameLabel2.Controls.Add(this.lmsLabelImageScalingMin);
            this.lmsFrameLabel2.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsFrameLabel2.LMSContextMenu = null;
            this.lmsFrameLabel2.Location = new System.Drawing.Point(22, 29);
            this.lmsFrameLabel2.Name = "lmsFrameLabel2";
            this.lmsFrameLabel2.Size = new System.Drawing.Size(300, 97);
            this.lmsFrameLabel2.TabIndex = 53;
            this.lmsFrameLabel2.Text = global::ResLibrary.ResObj.Instance.GetString("ID_QuantificationImageRatioCalculator_ImageScaling");
            // 
            // lmsButtonAutoScaling
            // 
            this.lmsButtonAutoScaling.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.lmsButtonAutoScaling.CornerType = VelmeTro.GUI.RoundedCorner.Center;
            this.lmsButtonAutoScaling.FixAlignment = true;
            this.lmsButtonAutoScaling.FixButtonSize = VelmeTro.GUI.ButtonSize.SemiFlat;
            this.lmsButtonAutoScaling.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsButtonAutoScaling.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.lmsButtonAutoScaling.LMSContextMenu = null;
            this.lmsButtonAutoScaling.Location = new System.Drawing.Point(176, 59);
            this.lmsButtonAutoScaling.Name = "lmsButtonAutoScaling";
            this.lmsButtonAutoScaling.SecondTextLine = "";
            this.lmsButtonAutoScaling.Size = new System.Drawing.Size(104, 25);
            this.lmsButtonAutoScaling.TabIndex = 4;
            this.lmsButtonAutoScaling.Text = global::ResLibrary.ResObj.Instance.GetString("ID_QuantificationImageRatioCalculator_AutoScaling");
            this.lmsButtonAutoScaling.UseVisualStyleBackColor = false;
            this.lmsButtonAutoScaling.Valid = false;
            this.lmsButtonAutoScaling.Visible = false;
            // 
            // lmsTextBoxScaleMax
            // 
            this.lmsTextBoxScaleMax.AutoSubmit = false;
            this.lmsTextBoxScaleMax.BackColor = System.Drawing.Color.White;
            this.lmsTextBoxScaleMax.Border = true;
            this.lmsTextBoxScaleMax.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.lmsTextBoxScaleMax.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
            this.lmsTextBoxScaleMax.ColorSignalIfSubmitted = true;
            this.lmsTextBoxScaleMax.Font = new System.Drawing.Font("Arial", 8F);
            this.lmsTextBoxScaleMax.ForeColor = System.Drawing.Color.Black;
            this.lmsTextBoxScaleMax.LMSContextMenu = null;
            this.lmsTextBoxScaleMax.Location = new System.Drawing.Point(64, 64);
            this.lmsTextBoxScaleMax.Name = "lmsTextBoxScaleMax";
            this.lmsTextBoxScaleMax.SignalColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(68)))), ((int)(((byte)(41)))));
            this.lmsTextBoxScaleMax.SignalInterval = 100;
            this.lmsTextBoxScaleMax.Size = new System.Drawing.Size(64, 20);
            this.lmsTextBoxScaleMax.SubmitInterval = 2000;
            this.lmsTextBoxScaleMax.TabIndex = 3;
            this.lmsTextBoxScaleMax.Text = "1";
            // 
            // lmsTextBoxScaleMin
            // 
            this.lmsTextBoxScaleMin.AutoSubmit = false;
            this.lmsTextBoxScaleMin.BackColor = System.Drawing.Color.White;
            this.lmsTextBoxScaleMin.Border = true;
            this.lmsTextBoxScaleMin.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.lmsTextBoxScaleMin.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
            this.lmsTextBoxScaleMin.ColorSignalIfSubmitted = true;
            this.lmsTextBoxScaleMin.Font = new System.Drawing.Font("Arial", 8F);
            this.lmsTextBoxScaleMin.ForeColor = System.Drawing.Color.Black;
            this.lmsTextBoxScaleMin.LMSContextMenu = null;
            this.lmsTextBoxScaleMin.Location = new System.Drawing.Point(64, 32);
            this.lmsTextBoxScaleMin.Name = "lmsTextBoxScaleMin";
            this.lmsTextBoxScaleMin.SignalColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(68)))), ((int)(((byte)(41)))));
            this.lmsTextBoxScaleMin.SignalInterval = 100;
            this.lmsTextBoxScaleMin.Size = new System.Drawing.Size(64, 20);
            this.lmsTextBoxScaleMin.SubmitInterval = 2000;
            this.lmsTextBoxScaleMin.TabIndex = 2;
            this.lmsTextBoxScaleMin.Text = "0";
            // 
            // lmsLabelImageScalingMax
            // 
            this.lmsLabelImageScalingMax.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsLabelImageScalingMax.LMSContextMenu = null;
            this.lmsLabelImageScalingMax.Location = new System.Drawing.Point(16, 64);
            this.lmsLabelImageScalingMax.Name = "lmsLabelImageScalingMax";
            this.lmsLabelImageScalingMax.Size = new System.Drawing.Size(40, 23);
            this.lmsLabelImageScalingMax.TabIndex = 1;
            this.lmsLabelImageScalingMax.Text = global::ResLibrary.ResObj.Instance.GetString("ID_QuantificationImageRatioCalculator_ImageScalingMax") + ":";
            this.lmsLabelImageScalingMax.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lmsLabelImageScalingMin
            // 
            this.lmsLabelImageScalingMin.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsLabelImageScalingMin.LMSContextMenu = null;
            this.lmsLabelImageScalingMin.Location = new System.Drawing.Point(16, 32);
            this.lmsLabelImageScalingMin.Name = "lmsLabelImageScalingMin";
            this.lmsLabelImageScalingMin.Size = new System.Drawing.Size(40, 23);
            this.lmsLabelImageScalingMin.TabIndex = 0;
            this.lmsLabelImageScalingMin.Text = global::ResLibrary.ResObj.Instance.GetString("ID_QuantificationImageRatioCalculator_ImageScalingMin") + ":";
            this.lmsLabelImageScalingMin.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ControlPanelSettings
            // 
            this.ControlPanelSettings.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.ControlPanelSettings.Animation = true;
            this.ControlPanelSettings.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.ControlPanelSettings.CaptionAsLink = false;
            this.ControlPanelSettings.CaptionLine = true;
            this.ControlPanelSettings.Controls.Add(this.lmsFrameLabel1);
            this.ControlPanelSettings.Controls.Add(this.lmsFrameLabel2);
            this.ControlPanelSettings.CornerType = VelmeTro.GUI.RoundedCorner.Center;
            this.ControlPanelSettings.ExtendedHeight = 141;
            this.ControlPanelSettings.Floating = false;
            this.ControlPanelSettings.FloatingState = false;
            this.ControlPanelSettings.Font = new System.Drawing.Font("UniversCond", 8F);
            this.ControlPanelSettings.HelpIcon = false;
            this.ControlPanelSettings.LMSContextMenu = null;
            this.ControlPanelSettings.Location = new System.Drawing.Point(30, 247);
            this.ControlPanelSettings.MdiParent = null;
            this.ControlPanelSettings.Name = "ControlPanelSettings";
            this.ControlPanelSettings.Opacity = 0;
            this.ControlPanelSettings.Owner = null;
            this.ControlPanelSettings.PanelState = VelmeTro.GUI.ControlPanelState.Extended;
            this.ControlPanelSettings.PanelStyle = VelmeTro.GUI.ControlPanelStyle.Green;
            this.ControlPanelSettings.ShowInTaskbar = false;
            this.ControlPanelSettings.Size = new System.Drawing.Size(764, 141);
            this.ControlPanelSettings.Steps = 3;
            this.ControlPanelSettings.TabIndex = 54;
            this.ControlPanelSettings.Text = global::ResLibrary.ResObj.Instance.GetString("ID_QuantificationImageRatioCalculator_PanelParamsHeader");
            this.ControlPanelSettings.TopMost = false;
            this.ControlPanelSettings.UseBackColor = false;
            // 
            // ControlPanelLoadSave
            // 
            this.ControlPanelLoadSave.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.ControlPanelLoadSave.Animation = true;
            this.ControlPanelLoadSave.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.ControlPanelLoadSave.CaptionAsLink = false;
            this.ControlPanelLoadSave.CaptionLine = true;
            this.ControlPanelLoadSave.Controls.Add(this.lmsButtonSave);
            this.ControlPanelLoadSave.Controls.Add(this.lmsButtonDelete);
            this.ControlPanelLoadSave.Controls.Add(this.ComboBoxCalculationProfiles);
            this.ControlPanelLoadSave.CornerType = VelmeTro.GUI.RoundedCorner.Center;
            this.ControlPanelLoadSave.ExtendedHeight = 114;
            this.ControlPanelLoadSave.Floating = false;
            this.ControlPanelLoadSave.FloatingState = false;
            this.ControlPanelLoadSave.Font = new System.Drawing.Font("UniversCond", 8F);
            this.ControlPanelLoadSave.HelpIcon = false;
            this.ControlPanelLoadSave.LMSContextMenu = null;
            this.ControlPanelLoadSave.Location = new System.Drawing.Point(30, 405);
            this.ControlPanelLoadSave.MdiParent = null;
            this.ControlPanelLoadSave.Name = "ControlPanelLoadSave";
            this.ControlPanelLoadSave.Opacity = 0;
            this.ControlPanelLoadSave.Owner = null;
            this.ControlPanelLoadSave.PanelState = VelmeTro.GUI.ControlPanelState.Extended;
            this.ControlPanelLoadSave.PanelStyle = VelmeTro.GUI.ControlPanelStyle.Green;
            this.ControlPanelLoadSave.ShowInTaskbar = false;
            this.ControlPanelLoadSave.Size = new System.Drawing.Size(764, 114);
            this.ControlPanelLoadSave.Steps = 3;
            this.ControlPanelLoadSave.TabIndex = 55;
            this.ControlPanelLoadSave.Text = global::ResLibrary.ResObj.Instance.GetString("ID_QuantificationCalculator_LoadSaveParamsHeader") + " ";
            this.ControlPanelLoadSave.TopMost = false;
            this.ControlPanelLoadSave.UseBackColor = false;
            // 
            // ControlPanelFormula
            // 
            this.ControlPanelFormula.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.ControlPanelFormula.Animation = true;
            this.ControlPanelFormula.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.ControlPanelFormula.CaptionAsLink = false;
            this.ControlPanelFormula.CaptionLine = true;
            this.ControlPanelFormula.Controls.Add(this.lmsComboBoxRatioNominator);
            this.ControlPanelFormula.Controls.Add(this.lmsCheckBoxBackground);
            this.ControlPanelFormula.Controls.Add(this.panelGrynkiewizFormula);
            this.ControlPanelFormula.Controls.Add(this.panel1);
            this.ControlPanelFormula.Controls.Add(this.lmsLabel10);
            this.ControlPanelFormula.Controls.Add(this.lmsLabel9);
            this.ControlPanelFormula.Controls.Add(this.lmsTextBoxBGNominator);
            this.ControlPanelFormula.Controls.Add(this.lmsTextBoxBGNumerator);
            this.ControlPanelFormula.Controls.Add(this.lmsLabelBGNom);
            this.ControlPanelFormula.Controls.Add(this.lmsLabelBGNum);
            this.ControlPanelFormula.Controls.Add(this.lmsComboBoxRatioNumerator);
            this.ControlPanelFormula.Controls.Add(this.lmsLabelRatio);
            this.ControlPanelFormula.Controls.Add(this.lmsCheckBoxGrynkiewiz);
            this.ControlPanelFormula.CornerType = VelmeTro.GUI.RoundedCorner.Center;
            this.ControlPanelFormula.ExtendedHeight = 226;
            this.ControlPanelFormula.Floating = false;
            this.ControlPanelFormula.FloatingState = false;
            this.ControlPanelFormula.Font = new System.Drawing.Font("UniversCond", 8F);
            this.ControlPanelFormula.HelpIcon = false;
            this.ControlPanelFormula.LMSContextMenu = null;
            this.ControlPanelFormula.Location = new System.Drawing.Point(30, 5);
            this.ControlPanelFormula.MdiParent = null;
            this.ControlPanelFormula.Name = "ControlPanelFormula";
            this.ControlPanelFormula.Opacity = 0;
            this.ControlPanelFormula.Owner = null;
            this.ControlPanelFormula.PanelState = VelmeTro.GUI.ControlPanelState.Extended;
            this.ControlPanelFormula.PanelStyle = VelmeTro.GUI.ControlPanelStyle.Green;
            this.ControlPanelFormula.ShowInTaskbar = false;
            this.ControlPanelFormula.Size = new System.Drawing.Size(764, 226);
            this.ControlPanelFormula.Steps = 3;
            this.ControlPanelFormula.TabIndex = 56;
            this.ControlPanelFormula.Text = global::ResLibrary.ResObj.Instance.GetString("ID_QuantificationImageRatioCalculator_PanelFormulaHeader");
            this.ControlPanelFormula.TopMost = false;
            this.ControlPanelFormula.UseBackColor = false;
            this.ControlPanelFormula.Paint += new System.Windows.Forms.PaintEventHandler(this.lmsControlPanel1_Paint);
            // 
            // lmsComboBoxRatioNominator
            // 
            this.lmsComboBoxRatioNominator.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.lmsComboBoxRatioNominator.DataSource = null;
            this.lmsComboBoxRatioNominator.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsComboBoxRatioNominator.ForeColor = System.Drawing.Color.White;
            this.lmsComboBoxRatioNominator.ItemHeight = 13;
            this.lmsComboBoxRatioNominator.LMSContextMenu = null;
            this.lmsComboBoxRatioNominator.Location = new System.Drawing.Point(91, 80);
            this.lmsComboBoxRatioNominator.MaxDropDownItem = 6;
            this.lmsComboBoxRatioNominator.Name = "lmsComboBoxRatioNominator";
            this.lmsComboBoxRatioNominator.ReadOnly = true;
            this.lmsComboBoxRatioNominator.SelectedIndex = -1;
            this.lmsComboBoxRatioNominator.SelectedIndexWithoutEvent = -1;
            this.lmsComboBoxRatioNominator.SelectedItem = null;
            this.lmsComboBoxRatioNominator.Size = new System.Drawing.Size(184, 23);
            this.lmsComboBoxRatioNominator.TabIndex = 54;
            this.lmsComboBoxRatioNominator.Text = "0";
            // 
            // lmsCheckBoxBackground
            // 
            this.lmsCheckBoxBackground.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.lmsCheckBoxBackground.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsCheckBoxBackground.ForeColor = System.Drawing.Color.Black;
            this.lmsCheckBoxBackground.LMSContextMenu = null;
            this.lmsCheckBoxBackground.Location = new System.Drawing.Point(531, 56);
            this.lmsCheckBoxBackground.Name = "lmsCheckBoxBackground";
            this.lmsCheckBoxBackground.Size = new System.Drawing.Size(136, 21);
            this.lmsCheckBoxBackground.TabIndex = 64;
            this.lmsCheckBoxBackground.Text = global::ResLibrary.ResObj.Instance.GetString("ID_QuantificationCalculator_SetBackgroundROI");
            this.lmsCheckBoxBackground.UseVisualStyleBackColor = false;
            // 
            // panelGrynkiewizFormula
            // 
            this.panelGrynkiewizFormula.Controls.Add(this.panel2);
            this.panelGrynkiewizFormula.Controls.Add(this.lmsLabel2);
            this.panelGrynkiewizFormula.Controls.Add(this.lmsLabel3);
            this.panelGrynkiewizFormula.Controls.Add(this.lmsTextBoxKD);
            this.panelGrynkiewizFormula.Controls.Add(this.lmsTextBoxRmin);
            this.panelGrynkiewizFormula.Controls.Add(this.lmsTextBoxFo);
            this.panelGrynkiewizFormula.Controls.Add(this.lmsTextBoxRmax);
            this.panelGrynkiewizFormula.Controls.Add(this.lmsTextBoxFs);
            this.panelGrynkiewizFormula.Controls.Add(this.lmsLabelRatioZ);
            this.panelGrynkiewizFormula.Controls.Add(this.lmsLabelRatioN);
            this.panelGrynkiewizFormula.Controls.Add(this.lmsLabelRmax);
            this.panelGrynkiewizFormula.Controls.Add(this.lmsLabelRmin);
            this.panelGrynkiewizFormula.Controls.Add(this.lmsLabelMinusZ);
            this.panelGrynkiewizFormula.Controls.Add(this.lmsLabel5);
            this.panelGrynkiewizFormula.Controls.Add(this.lmsLabel6);
            this.panelGrynkiewizFormula.Controls.Add(this.lmsLabel4);
            this.panelGrynkiewizFormula.Controls.Add(this.lmsLabel7);
            this.panelGrynkiewizFormula.Controls.Add(this.lmsLabel8);
            this.panelGrynkiewizFormula.Controls.Add(this.panel3);
            this.panelGrynkiewizFormula.Enabled = false;
            this.panelGrynkiewizFormula.Location = new System.Drawing.Point(22, 146);
            this.panelGrynkiewizFormula.Name = "panelGrynkiewizFormula";
            this.panelGrynkiewizFormula.Size = new System.Drawing.Size(653, 74);
            this.panelGrynkiewizFormula.TabIndex = 56;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.SystemColors.ControlDark;
            this.panel2.Location = new System.Drawing.Point(240, 33);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(208, 2);
            this.panel2.TabIndex = 33;
            // 
            // lmsLabel2
            // 
            this.lmsLabel2.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lmsLabel2.LMSContextMenu = null;
            this.lmsLabel2.Location = new System.Drawing.Point(0, 25);
            this.lmsLabel2.Name = "lmsLabel2";
            this.lmsLabel2.Size = new System.Drawing.Size(56, 16);
            this.lmsLabel2.TabIndex = 13;
            this.lmsLabel2.Text = "[Ca2+] =";
            this.lmsLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lmsLabel3
            // 
            this.lmsLabel3.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lmsLabel3.LMSContextMenu = null;
            this.lmsLabel3.Location = new System.Drawing.Point(64, 25);
            this.lmsLabel3.Name = "lmsLabel3";
            this.lmsLabel3.Size = new System.Drawing.Size(48, 16);
            this.lmsLabel3.TabIndex = 14;
            this.lmsLabel3.Text = "Kd[nM]:";
            this.lmsLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lmsTextBoxKD
            // 
            this.lmsTextBoxKD.AutoSubmit = false;
            this.lmsTextBoxKD.BackColor = System.Drawing.Color.White;
            this.lmsTextBoxKD.Border = true;
            this.lmsTextBoxKD.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.lmsTextBoxKD.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
            this.lmsTextBoxKD.ColorSignalIfSubmitted = true;
            this.lmsTextBoxKD.Font = new System.Drawing.Font("Arial", 8F);
            this.lmsTextBoxKD.ForeColor = System.Drawing.Color.Black;
            this.lmsTextBoxKD.LMSContextMenu = null;
            this.lmsTextBoxKD.Location = new System.Drawing.Point(120, 23);
            this.lmsTextBoxKD.Name = "lmsTextBoxKD";
            this.lmsTextBoxKD.SignalColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(68)))), ((int)(((byte)(41)))));
            this.lmsTextBoxKD.SignalInterval = 100;
            this.lmsTextBoxKD.Size = new System.Drawing.Size(64, 20);
            this.lmsTextBoxKD.SubmitInterval = 2000;
            this.lmsTextBoxKD.TabIndex = 15;
            this.lmsTextBoxKD.Text = "0";
            // 
            // lmsTextBoxRmin
            // 
            this.lmsTextBoxRmin.AutoSubmit = false;
            this.lmsTextBoxRmin.BackColor = System.Drawing.Color.White;
            this.lmsTextBoxRmin.Border = true;
            this.lmsTextBoxRmin.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.lmsTextBoxRmin.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
            this.lmsTextBoxRmin.ColorSignalIfSubmitted = true;
            this.lmsTextBoxRmin.Font = new System.Drawing.Font("Arial", 8F);
            this.lmsTextBoxRmin.ForeColor = System.Drawing.Color.Black;
            this.lmsTextBoxRmin.LMSContextMenu = null;
            this.lmsTextBoxRmin.Location = new System.Drawing.Point(384, 9);
            this.lmsTextBoxRmin.Name = "lmsTextBoxRmin";
            this.lmsTextBoxRmin.SignalColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(68)))), ((int)(((byte)(41)))));
            this.lmsTextBoxRmin.SignalInterval = 100;
            this.lmsTextBoxRmin.Size = new System.Drawing.Size(64, 20);
            this.lmsTextBoxRmin.SubmitInterval = 2000;
            this.lmsTextBoxRmin.TabIndex = 17;
            this.lmsTextBoxRmin.Text = "0";
            // 
            // lmsTextBoxFo
            // 
            this.lmsTextBoxFo.AutoSubmit = false;
            this.lmsTextBoxFo.BackColor = System.Drawing.Color.White;
            this.lmsTextBoxFo.Border = true;
            this.lmsTextBoxFo.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.lmsTextBoxFo.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
            this.lmsTextBoxFo.ColorSignalIfSubmitted = true;
            this.lmsTextBoxFo.Font = new System.Drawing.Font("Arial", 8F);
            this.lmsTextBoxFo.ForeColor = System.Drawing.Color.Black;
            this.lmsTextBoxFo.LMSContextMenu = null;
            this.lmsTextBoxFo.Location = new System.Drawing.Point(544, 9);
            this.lmsTextBoxFo.Name = "lmsTextBoxFo";
            this.lmsTextBoxFo.SignalColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(68)))), ((int)(((byte)(41)))));
            this.lmsTextBoxFo.SignalInterval = 100;
            this.lmsTextBoxFo.Size = new System.Drawing.Size(64, 20);
            this.lmsTextBoxFo.SubmitInterval = 2000;
            this.lmsTextBoxFo.TabIndex = 18;
            this.lmsTextBoxFo.Text = "0";
            // 
            // lmsTextBoxRmax
            // 
            this.lmsTextBoxRmax.AutoSubmit = false;
            this.lmsTextBoxRmax.BackColor = System.Drawing.Color.White;
            this.lmsTextBoxRmax.Border = true;
            this.lmsTextBoxRmax.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.lmsTextBoxRmax.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
            this.lmsTextBoxRmax.ColorSignalIfSubmitted = true;
            this.lmsTextBoxRmax.Font = new System.Drawing.Font("Arial", 8F);
            this.lmsTextBoxRmax.ForeColor = System.Drawing.Color.Black;
            this.lmsTextBoxRmax.LMSContextMenu = null;
            this.lmsTextBoxRmax.Location = new System.Drawing.Point(288, 41);
            this.lmsTextBoxRmax.Name = "lmsTextBoxRmax";
            this.lmsTextBoxRmax.SignalColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(68)))), ((int)(((byte)(41)))));
            this.lmsTextBoxRmax.SignalInterval = 100;
            this.lmsTextBoxRmax.Size = new System.Drawing.Size(64, 20);
            this.lmsTextBoxRmax.SubmitInterval = 2000;
            this.lmsTextBoxRmax.TabIndex = 19;
            this.lmsTextBoxRmax.Text = "1";
            // 
            // lmsTextBoxFs
            // 
            this.lmsTextBoxFs.AutoSubmit = false;
            this.lmsTextBoxFs.BackColor = System.Drawing.Color.White;
            this.lmsTextBoxFs.Border = true;
            this.lmsTextBoxFs.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.lmsTextBoxFs.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
            this.lmsTextBoxFs.ColorSignalIfSubmitted = true;
            this.lmsTextBoxFs.Font = new System.Drawing.Font("Arial", 8F);
            this.lmsTextBoxFs.ForeColor = System.Drawing.Color.Black;
            this.lmsTextBoxFs.LMSContextMenu = null;
            this.lmsTextBoxFs.Location = new System.Drawing.Point(544, 41);
            this.lmsTextBoxFs.Name = "lmsTextBoxFs";
            this.lmsTextBoxFs.SignalColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(68)))), ((int)(((byte)(41)))));
            this.lmsTextBoxFs.SignalInterval = 100;
            this.lmsTextBoxFs.Size = new System.Drawing.Size(64, 20);
            this.lmsTextBoxFs.SubmitInterval = 2000;
            this.lmsTextBoxFs.TabIndex = 20;
            this.lmsTextBoxFs.Text = "1";
            // 
            // lmsLabelRatioZ
            // 
            this.lmsLabelRatioZ.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lmsLabelRatioZ.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.lmsLabelRatioZ.LMSContextMenu = null;
            this.lmsLabelRatioZ.Location = new System.Drawing.Point(240, 9);
            this.lmsLabelRatioZ.Name = "lmsLabelRatioZ";
            this.lmsLabelRatioZ.Size = new System.Drawing.Size(32, 16);
            this.lmsLabelRatioZ.TabIndex = 21;
            this.lmsLabelRatioZ.Text = global::ResLibrary.ResObj.Instance.GetString("ID_QuantificationImageRatioCalculator_Ratio");
            this.lmsLabelRatioZ.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lmsLabelRatioN
            // 
            this.lmsLabelRatioN.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lmsLabelRatioN.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.lmsLabelRatioN.LMSContextMenu = null;
            this.lmsLabelRatioN.Location = new System.Drawing.Point(400, 41);
            this.lmsLabelRatioN.Name = "lmsLabelRatioN";
            this.lmsLabelRatioN.Size = new System.Drawing.Size(40, 16);
            this.lmsLabelRatioN.TabIndex = 22;
            this.lmsLabelRatioN.Text = global::ResLibrary.ResObj.Instance.GetString("ID_QuantificationImageRatioCalculator_Ratio");
            this.lmsLabelRatioN.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lmsLabelRmax
            // 
            this.lmsLabelRmax.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lmsLabelRmax.LMSContextMenu = null;
            this.lmsLabelRmax.Location = new System.Drawing.Point(240, 41);
            this.lmsLabelRmax.Name = "lmsLabelRmax";
            this.lmsLabelRmax.Size = new System.Drawing.Size(40, 16);
            this.lmsLabelRmax.TabIndex = 23;
            this.lmsLabelRmax.Text = "Rmax:";
            this.lmsLabelRmax.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lmsLabelRmin
            // 
            this.lmsLabelRmin.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lmsLabelRmin.LMSContextMenu = null;
            this.lmsLabelRmin.Location = new System.Drawing.Point(336, 9);
            this.lmsLabelRmin.Name = "lmsLabelRmin";
            this.lmsLabelRmin.Size = new System.Drawing.Size(40, 16);
            this.lmsLabelRmin.TabIndex = 24;
            this.lmsLabelRmin.Text = "Rmin:";
            this.lmsLabelRmin.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lmsLabelMinusZ
            // 
            this.lmsLabelMinusZ.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lmsLabelMinusZ.LMSContextMenu = null;
            this.lmsLabelMinusZ.Location = new System.Drawing.Point(288, 9);
            this.lmsLabelMinusZ.Name = "lmsLabelMinusZ";
            this.lmsLabelMinusZ.Size = new System.Drawing.Size(32, 16);
            this.lmsLabelMinusZ.TabIndex = 25;
            this.lmsLabelMinusZ.Text = "-";
            this.lmsLabelMinusZ.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lmsLabel5
            // 
            this.lmsLabel5.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lmsLabel5.LMSContextMenu = null;
            this.lmsLabel5.Location = new System.Drawing.Point(472, 25);
            this.lmsLabel5.Name = "lmsLabel5";
            this.lmsLabel5.Size = new System.Drawing.Size(24, 24);
            this.lmsLabel5.TabIndex = 27;
            this.lmsLabel5.Text = "*";
            this.lmsLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lmsLabel6
            // 
            this.lmsLabel6.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lmsLabel6.LMSContextMenu = null;
            this.lmsLabel6.Location = new System.Drawing.Point(360, 41);
            this.lmsLabel6.Name = "lmsLabel6";
            this.lmsLabel6.Size = new System.Drawing.Size(32, 16);
            this.lmsLabel6.TabIndex = 28;
            this.lmsLabel6.Text = "-";
            this.lmsLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lmsLabel4
            // 
            this.lmsLabel4.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lmsLabel4.LMSContextMenu = null;
            this.lmsLabel4.Location = new System.Drawing.Point(200, 25);
            this.lmsLabel4.Name = "lmsLabel4";
            this.lmsLabel4.Size = new System.Drawing.Size(24, 24);
            this.lmsLabel4.TabIndex = 30;
            this.lmsLabel4.Text = "*";
            this.lmsLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lmsLabel7
            // 
            this.lmsLabel7.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lmsLabel7.LMSContextMenu = null;
            this.lmsLabel7.Location = new System.Drawing.Point(512, 9);
            this.lmsLabel7.Name = "lmsLabel7";
            this.lmsLabel7.Size = new System.Drawing.Size(24, 23);
            this.lmsLabel7.TabIndex = 31;
            this.lmsLabel7.Text = "Fo:";
            this.lmsLabel7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lmsLabel8
            // 
            this.lmsLabel8.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lmsLabel8.LMSContextMenu = null;
            this.lmsLabel8.Location = new System.Drawing.Point(512, 41);
            this.lmsLabel8.Name = "lmsLabel8";
            this.lmsLabel8.Size = new System.Drawing.Size(24, 23);
            this.lmsLabel8.TabIndex = 32;
            this.lmsLabel8.Text = "Fs:";
            this.lmsLabel8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.SystemColors.ControlDark;
            this.panel3.Location = new System.Drawing.Point(544, 33);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(64, 2);
            this.panel3.TabIndex = 45;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.ControlDark;
            this.panel1.Location = new System.Drawing.Point(91, 64);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(384, 2);
            this.panel1.TabIndex = 63;
            // 
            // lmsLabel10
            // 
            this.lmsLabel10.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lmsLabel10.LMSContextMenu = null;
            this.lmsLabel10.Location = new System.Drawing.Point(291, 80);
            this.lmsLabel10.Name = "lmsLabel10";
            this.lmsLabel10.Size = new System.Drawing.Size(32, 16);
            this.lmsLabel10.TabIndex = 62;
            this.lmsLabel10.Text = "-";
            this.lmsLabel10.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lmsLabel9
            // 
            this.lmsLabel9.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lmsLabel9.LMSContextMenu = null;
            this.lmsLabel9.Location = new System.Drawing.Point(291, 32);
            this.lmsLabel9.Name = "lmsLabel9";
            this.lmsLabel9.Size = new System.Drawing.Size(32, 16);
            this.lmsLabel9.TabIndex = 61;
            this.lmsLabel9.Text = "-";
            this.lmsLabel9.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lmsTextBoxBGNominator
            // 
            this.lmsTextBoxBGNominator.AutoSubmit = false;
            this.lmsTextBoxBGNominator.BackColor = System.Drawing.Color.White;
            this.lmsTextBoxBGNominator.Border = true;
            this.lmsTextBoxBGNominator.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.lmsTextBoxBGNominator.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
            this.lmsTextBoxBGNominator.ColorSignalIfSubmitted = true;
            this.lmsTextBoxBGNominator.Font = new System.Drawing.Font("Arial", 8F);
            this.lmsTextBoxBGNominator.ForeColor = System.Drawing.Color.Black;
            this.lmsTextBoxBGNominator.LMSContextMenu = null;
            this.lmsTextBoxBGNominator.Location = new System.Drawing.Point(411, 80);
            this.lmsTextBoxBGNominator.Name = "lmsTextBoxBGNominator";
            this.lmsTextBoxBGNominator.SignalColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(68)))), ((int)(((byte)(41)))));
            this.lmsTextBoxBGNominator.SignalInterval = 100;
            this.lmsTextBoxBGNominator.Size = new System.Drawing.Size(64, 20);
            this.lmsTextBoxBGNominator.SubmitInterval = 2000;
            this.lmsTextBoxBGNominator.TabIndex = 60;
            this.lmsTextBoxBGNominator.Text = "0";
            // 
            // lmsTextBoxBGNumerator
            // 
            this.lmsTextBoxBGNumerator.AutoSubmit = false;
            this.lmsTextBoxBGNumerator.BackColor = System.Drawing.Color.White;
            this.lmsTextBoxBGNumerator.Border = true;
            this.lmsTextBoxBGNumerator.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.lmsTextBoxBGNumerator.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
            this.lmsTextBoxBGNumerator.ColorSignalIfSubmitted = true;
            this.lmsTextBoxBGNumerator.Font = new System.Drawing.Font("Arial", 8F);
            this.lmsTextBoxBGNumerator.ForeColor = System.Drawing.Color.Black;
            this.lmsTextBoxBGNumerator.LMSContextMenu = null;
            this.lmsTextBoxBGNumerator.Location = new System.Drawing.Point(411, 32);
            this.lmsTextBoxBGNumerator.Name = "lmsTextBoxBGNumerator";
            this.lmsTextBoxBGNumerator.SignalColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(68)))), ((int)(((byte)(41)))));
            this.lmsTextBoxBGNumerator.SignalInterval = 100;
            this.lmsTextBoxBGNumerator.Size = new System.Drawing.Size(64, 20);
            this.lmsTextBoxBGNumerator.SubmitInterval = 2000;
            this.lmsTextBoxBGNumerator.TabIndex = 59;
            this.lmsTextBoxBGNumerator.Text = "0";
            // 
            // lmsLabelBGNom
            // 
            this.lmsLabelBGNom.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsLabelBGNom.LMSContextMenu = null;
            this.lmsLabelBGNom.Location = new System.Drawing.Point(339, 80);
            this.lmsLabelBGNom.Name = "lmsLabelBGNom";
            this.lmsLabelBGNom.Size = new System.Drawing.Size(64, 23);
            this.lmsLabelBGNom.TabIndex = 58;
            this.lmsLabelBGNom.Text = global::ResLibrary.ResObj.Instance.GetString("ID_QuantificationImageRatioCalculator_Background") + ":";
            this.lmsLabelBGNom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lmsLabelBGNum
            // 
            this.lmsLabelBGNum.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsLabelBGNum.LMSContextMenu = null;
            this.lmsLabelBGNum.Location = new System.Drawing.Point(339, 32);
            this.lmsLabelBGNum.Name = "lmsLabelBGNum";
            this.lmsLabelBGNum.Size = new System.Drawing.Size(64, 23);
            this.lmsLabelBGNum.TabIndex = 57;
            this.lmsLabelBGNum.Text = global::ResLibrary.ResObj.Instance.GetString("ID_QuantificationImageRatioCalculator_Background") + ":";
            this.lmsLabelBGNum.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lmsComboBoxRatioNumerator
            // 
            this.lmsComboBoxRatioNumerator.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.lmsComboBoxRatioNumerator.DataSource = null;
            this.lmsComboBoxRatioNumerator.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsComboBoxRatioNumerator.ForeColor = System.Drawing.Color.White;
            this.lmsComboBoxRatioNumerator.ItemHeight = 13;
            this.lmsComboBoxRatioNumerator.LMSContextMenu = null;
            this.lmsComboBoxRatioNumerator.Location = new System.Drawing.Point(91, 32);
            this.lmsComboBoxRatioNumerator.MaxDropDownItem = 6;
            this.lmsComboBoxRatioNumerator.Name = "lmsComboBoxRatioNumerator";
            this.lmsComboBoxRatioNumerator.ReadOnly = true;
            this.lmsComboBoxRatioNumerator.SelectedIndex = -1;
            this.lmsComboBoxRatioNumerator.SelectedIndexWithoutEvent = -1;
            this.lmsComboBoxRatioNumerator.SelectedItem = null;
            this.lmsComboBoxRatioNumerator.Size = new System.Drawing.Size(184, 23);
            this.lmsComboBoxRatioNumerator.TabIndex = 53;
            this.lmsComboBoxRatioNumerator.Text = "0";
            // 
            // lmsLabelRatio
            // 
            this.lmsLabelRatio.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lmsLabelRatio.ForeColor = System.Drawing.Color.DarkRed;
            this.lmsLabelRatio.LMSContextMenu = null;
            this.lmsLabelRatio.Location = new System.Drawing.Point(19, 56);
            this.lmsLabelRatio.Name = "lmsLabelRatio";
            this.lmsLabelRatio.Size = new System.Drawing.Size(64, 23);
            this.lmsLabelRatio.TabIndex = 52;
            this.lmsLabelRatio.Text = global::ResLibrary.ResObj.Instance.GetString("ID_QuantificationImageRatioCalculator_Ratio") + " = ";
            this.lmsLabelRatio.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lmsCheckBoxGrynkiewiz
            // 
            this.lmsCheckBoxGrynkiewiz.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.lmsCheckBoxGrynkiewiz.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lmsCheckBoxGrynkiewiz.ForeColor = System.Drawing.Color.Black;
            this.lmsCheckBoxGrynkiewiz.LMSContextMenu = null;
            this.lmsCheckBoxGrynkiewiz.Location = new System.Drawing.Point(91, 119);
            this.lmsCheckBoxGrynkiewiz.Name = "lmsCheckBoxGrynkiewiz";
            this.lmsCheckBoxGrynkiewiz.Size = new System.Drawing.Size(648, 21);
            this.lmsCheckBoxGrynkiewiz.TabIndex = 55;
            this.lmsCheckBoxGrynkiewiz.Text = global::ResLibrary.ResObj.Instance.GetString("ID_QuantificationImageRatioCalculator_GrynkiewizFormula") + ": [Ca2+] = Kd * (R - Rmin) / (Rmax -R) * Fo / Fs";
            this.lmsCheckBoxGrynkiewiz.UseVisualStyleBackColor = false;
            // 
            // PanelImageRatioCalculator
            // 
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.Controls.Add(this.ControlPanelFormula);
            this.Controls.Add(this.ControlPanelLoadSave);
            this.Controls.Add(this.ControlPanelSettings);
            this.Controls.Add(this.lmsButtonCalculate);
            this.Name = "PanelImageRatioCalculator";
            this.Size = new System.Drawing.Size(821, 730);
            this.lmsFrameLabel1.ResumeLayout(false);
            this.lmsFrameLabel2.ResumeLayout(false);
            this.lmsFrameLabel2.PerformLayout();
            this.ControlPanelSettings.ResumeLayout(false);
            this.ControlPanelSettings.PerformLayout();
            this.ControlPanelLoadSave.ResumeLayout(false);
            this.ControlPanelLoadSave.PerformLayout();
            this.ControlPanelFormula.ResumeLayout(false);
            this.ControlPanelFormula.PerformLayout();
            this.panelGrynkiewizFormula.ResumeLayout(false);
            this.panelGrynkiewizFormula.PerformLayout();
            this.ResumeLayout(false);

            bool hasLicense = CommonDataStructures.License.BaseLicenseHelper.HasRatioImgLicense();
			this.ControlPanelSettings.Enabled = hasLicense;
			this.ControlPanelLoadSave.Enabled = hasLicense;
			this.ControlPanelFormula.Enabled = hasLicense;
			this.panelGrynkiewizFormula.Enabled &= hasLicense;
			this.lmsButtonCalculate.Enabled = hasLicense;
            }

		/// <summary>
		/// Hooked to ControlPanelFormula.Paint, so removing it also means removing that
		/// subscription.
		/// </summary>
		private void lmsControlPanel1_Paint(object sender, PaintEventArgs e)
		{

        }		
	}
}
