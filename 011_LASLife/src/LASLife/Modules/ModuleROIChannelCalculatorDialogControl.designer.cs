namespace LASLife.Modules
{
    using System.Drawing;
    using System.Windows.Forms;
    using VelmeTro.GUI;
    using VelmeTro.General;
    public class ModuleROIChannelCalculatorDialogControl : System.Windows.Forms.UserControl
	{
        private LMSControlPanel ControlPanelFormula;
        public LMSButton ButtonCalculate;
        private LMSLabel lmsLabel10;
        public LMSLabel lmsLabel9;
        public LMSLabel lmsLabel6;
        public LMSLabel lmsLabel5;
        public LMSComboBox CB_NB;
        public LMSComboBox CB_ZB;
        public RALVONOTextBox TB_NA;
        public RALVONOTextBox TB_ZA;
        public RALVONOTextBox TB_NB;
        public RALVONOTextBox TB_ZB;
        public LMSLabel lmsLabel4;
        public LMSLabel lmsLabel3;
        public LMSLabel lmsLabel2;
        public LMSLabel lmsLabel1;
        public LMSComboBox CB_NA;
        public LMSComboBox CB_ZA;
        public RALVONOTextBox TBConst_V;
        public System.Windows.Forms.Panel panelSeparator;
        public LMSLabel lmsLabelGraph;
        private LMSControlPanel ControlPanelLoadSave;
        public LMSButton ButtonSave;
        public LMSButton ButtonDelete;
        public LMSComboBox ComboBoxCalculationProfiles;
        private System.ComponentModel.Container components = null;


        public ModuleROIChannelCalculatorDialogControl()
		{
			InitializeComponent();
		}
		protected override void OnResize(System.EventArgs e)
		{
			base.OnResize(e);
		}
		
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		private void InitializeComponent()
		{
            this.ControlPanelFormula = new LMSControlPanel();
            this.lmsLabel10 = new LMSLabel();
            this.lmsLabel9 = new LMSLabel();
            this.lmsLabel6 = new LMSLabel();
            this.lmsLabel5 = new LMSLabel();
            this.CB_NB = new LMSComboBox();
            this.CB_ZB = new LMSComboBox();
            this.TB_NA = new RALVONOTextBox();
            this.TB_ZA = new RALVONOTextBox();
            this.TB_NB = new RALVONOTextBox();
            this.TB_ZB = new RALVONOTextBox();
            this.lmsLabel4 = new LMSLabel();
            this.lmsLabel3 = new LMSLabel();
            this.lmsLabel2 = new LMSLabel();
            this.lmsLabel1 = new LMSLabel();
            this.CB_NA = new LMSComboBox();
            this.CB_ZA = new LMSComboBox();
            this.TBConst_V = new RALVONOTextBox();
            this.panelSeparator = new System.Windows.Forms.Panel();
            this.lmsLabelGraph = new LMSLabel();
            this.ButtonCalculate = new LMSButton();
            this.ControlPanelLoadSave = new LMSControlPanel();
            this.ButtonSave = new LMSButton();
            this.ButtonDelete = new LMSButton();
            this.ComboBoxCalculationProfiles = new LMSComboBox();
            this.ControlPanelFormula.SuspendLayout();
            this.ControlPanelLoadSave.SuspendLayout();
            this.SuspendLayout();
            // ControlPanelFormula
            this.ControlPanelFormula.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ControlPanelFormula.Animation = true;
            this.ControlPanelFormula.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.ControlPanelFormula.CaptionAsLink = false;
            this.ControlPanelFormula.CaptionLine = true;
            this.ControlPanelFormula.Controls.Add(this.lmsLabel10);
            this.ControlPanelFormula.Controls.Add(this.lmsLabel9);
            this.ControlPanelFormula.Controls.Add(this.lmsLabel6);
            this.ControlPanelFormula.Controls.Add(this.lmsLabel5);
            this.ControlPanelFormula.Controls.Add(this.CB_NB);
            this.ControlPanelFormula.Controls.Add(this.CB_ZB);
            this.ControlPanelFormula.Controls.Add(this.TB_NA);
            this.ControlPanelFormula.Controls.Add(this.TB_ZA);
            this.ControlPanelFormula.Controls.Add(this.TB_NB);
            this.ControlPanelFormula.Controls.Add(this.TB_ZB);
            this.ControlPanelFormula.Controls.Add(this.lmsLabel4);
            this.ControlPanelFormula.Controls.Add(this.lmsLabel3);
            this.ControlPanelFormula.Controls.Add(this.lmsLabel2);
            this.ControlPanelFormula.Controls.Add(this.lmsLabel1);
            this.ControlPanelFormula.Controls.Add(this.CB_NA);
            this.ControlPanelFormula.Controls.Add(this.CB_ZA);
            this.ControlPanelFormula.Controls.Add(this.TBConst_V);
            this.ControlPanelFormula.Controls.Add(this.panelSeparator);
            this.ControlPanelFormula.Controls.Add(this.lmsLabelGraph);
            this.ControlPanelFormula.CornerType = VelmeTro.GUI.RoundedCorner.Round;
            this.ControlPanelFormula.ExtendedHeight = 157;
            this.ControlPanelFormula.Floating = false;
            this.ControlPanelFormula.FloatingState = false;
            this.ControlPanelFormula.Font = new System.Drawing.Font("UniversCond", 8F);
            this.ControlPanelFormula.HelpIcon = false;
            this.ControlPanelFormula.LMSContextMenu = null;
            this.ControlPanelFormula.Location = new System.Drawing.Point(30, 15);
            this.ControlPanelFormula.MdiParent = null;
            this.ControlPanelFormula.Name = "ControlPanelFormula";
            this.ControlPanelFormula.Opacity = 0;
            this.ControlPanelFormula.Owner = null;
            this.ControlPanelFormula.PanelState = VelmeTro.GUI.ControlPanelState.User;
            this.ControlPanelFormula.PanelStyle = VelmeTro.GUI.ControlPanelStyle.Panel;
            this.ControlPanelFormula.ShowInTaskbar = false;
            this.ControlPanelFormula.Size = new System.Drawing.Size(784, 157);
            this.ControlPanelFormula.Steps = 3;
            this.ControlPanelFormula.TabIndex = 2;
            this.ControlPanelFormula.Text = ResLibrary.ResObj.Instance.GetString("ID_QuantificationRoiChannelCalculator_FormulaHeader");
            this.ControlPanelFormula.TopMost = false;
            this.ControlPanelFormula.UseBackColor = false;
            // lmsLabel10
            this.lmsLabel10.Font = new System.Drawing.Font(FontHelper.FontName, 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lmsLabel10.LMSContextMenu = null;
            this.lmsLabel10.Location = new System.Drawing.Point(163, 81);
            this.lmsLabel10.Name = "lmsLabel10";
            this.lmsLabel10.Size = new System.Drawing.Size(16, 16);
            this.lmsLabel10.TabIndex = 41;
            this.lmsLabel10.Text = "*";
            // lmsLabel9
            this.lmsLabel9.Font = new System.Drawing.Font(FontHelper.FontName, 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lmsLabel9.LMSContextMenu = null;
            this.lmsLabel9.Location = new System.Drawing.Point(77, 81);
            this.lmsLabel9.Name = "lmsLabel9";
            this.lmsLabel9.Size = new System.Drawing.Size(16, 16);
            this.lmsLabel9.TabIndex = 40;
            this.lmsLabel9.Text = "=";
            this.lmsLabel9.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // lmsLabel6
            this.lmsLabel6.Font = new System.Drawing.Font(FontHelper.FontName, 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lmsLabel6.LMSContextMenu = null;
            this.lmsLabel6.Location = new System.Drawing.Point(523, 105);
            this.lmsLabel6.Name = "lmsLabel6";
            this.lmsLabel6.Size = new System.Drawing.Size(16, 16);
            this.lmsLabel6.TabIndex = 39;
            this.lmsLabel6.Text = "*";
            // lmsLabel5
            this.lmsLabel5.Font = new System.Drawing.Font(FontHelper.FontName, 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lmsLabel5.LMSContextMenu = null;
            this.lmsLabel5.Location = new System.Drawing.Point(523, 57);
            this.lmsLabel5.Name = "lmsLabel5";
            this.lmsLabel5.Size = new System.Drawing.Size(16, 16);
            this.lmsLabel5.TabIndex = 38;
            this.lmsLabel5.Text = "*";
            // CB_NB
            this.CB_NB.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.CB_NB.DataSource = null;
            this.CB_NB.Font = new System.Drawing.Font("UniversCond", 8F);
            this.CB_NB.ForeColor = System.Drawing.Color.White;
            this.CB_NB.ItemHeight = 13;
            this.CB_NB.LMSContextMenu = null;
            this.CB_NB.Location = new System.Drawing.Point(547, 105);
            this.CB_NB.MaxDropDownItem = 10;
            this.CB_NB.Name = "CB_NB";
            this.CB_NB.ReadOnly = false;
            this.CB_NB.SelectedIndex = -1;
            this.CB_NB.SelectedIndexWithoutEvent = -1;
            this.CB_NB.SelectedItem = null;
            this.CB_NB.Size = new System.Drawing.Size(144, 23);
            this.CB_NB.TabIndex = 37;
            this.CB_NB.Text = "0";
            // CB_ZB
            this.CB_ZB.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.CB_ZB.DataSource = null;
            this.CB_ZB.Font = new System.Drawing.Font("UniversCond", 8F);
            this.CB_ZB.ForeColor = System.Drawing.Color.White;
            this.CB_ZB.ItemHeight = 13;
            this.CB_ZB.LMSContextMenu = null;
            this.CB_ZB.Location = new System.Drawing.Point(547, 49);
            this.CB_ZB.MaxDropDownItem = 10;
            this.CB_ZB.Name = "CB_ZB";
            this.CB_ZB.ReadOnly = false;
            this.CB_ZB.SelectedIndex = -1;
            this.CB_ZB.SelectedIndexWithoutEvent = -1;
            this.CB_ZB.SelectedItem = null;
            this.CB_ZB.Size = new System.Drawing.Size(144, 23);
            this.CB_ZB.TabIndex = 36;
            this.CB_ZB.Text = "0";
            // TB_NA
            this.TB_NA.AcceptsReturn = true;
            this.TB_NA.AutoSubmit = false;
            this.TB_NA.BackColor = System.Drawing.Color.White;
            this.TB_NA.Border = true;
            this.TB_NA.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.TB_NA.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
            this.TB_NA.ColorSignalIfSubmitted = true;
            this.TB_NA.Font = new System.Drawing.Font("Arial", 8F);
            this.TB_NA.ForeColor = System.Drawing.Color.Black;
            this.TB_NA.LMSContextMenu = null;
            this.TB_NA.Location = new System.Drawing.Point(195, 105);
            this.TB_NA.Name = "TB_NA";
            this.TB_NA.SignalColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(68)))), ((int)(((byte)(41)))));
            this.TB_NA.SignalInterval = 100;
            this.TB_NA.Size = new System.Drawing.Size(40, 20);
            this.TB_NA.SubmitInterval = 2000;
            this.TB_NA.TabIndex = 35;
            this.TB_NA.Text = "0";
            // TB_ZA
            this.TB_ZA.AcceptsReturn = true;
            this.TB_ZA.AutoSubmit = false;
            this.TB_ZA.BackColor = System.Drawing.Color.White;
            this.TB_ZA.Border = true;
            this.TB_ZA.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.TB_ZA.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
            this.TB_ZA.ColorSignalIfSubmitted = true;
            this.TB_ZA.Font = new System.Drawing.Font("Arial", 8F);
            this.TB_ZA.ForeColor = System.Drawing.Color.Black;
            this.TB_ZA.LMSContextMenu = null;
            this.TB_ZA.Location = new System.Drawing.Point(195, 57);
            this.TB_ZA.Name = "TB_ZA";
            this.TB_ZA.SignalColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(68)))), ((int)(((byte)(41)))));
            this.TB_ZA.SignalInterval = 100;
            this.TB_ZA.Size = new System.Drawing.Size(40, 20);
            this.TB_ZA.SubmitInterval = 2000;
            this.TB_ZA.TabIndex = 34;
            this.TB_ZA.Text = "0";
            // TB_NB
            this.TB_NB.AcceptsReturn = true;
            this.TB_NB.AutoSubmit = false;
            this.TB_NB.BackColor = System.Drawing.Color.White;
            this.TB_NB.Border = true;
            this.TB_NB.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.TB_NB.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
            this.TB_NB.ColorSignalIfSubmitted = true;
            this.TB_NB.Font = new System.Drawing.Font("Arial", 8F);
            this.TB_NB.ForeColor = System.Drawing.Color.Black;
            this.TB_NB.LMSContextMenu = null;
            this.TB_NB.Location = new System.Drawing.Point(475, 105);
            this.TB_NB.Name = "TB_NB";
            this.TB_NB.SignalColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(68)))), ((int)(((byte)(41)))));
            this.TB_NB.SignalInterval = 100;
            this.TB_NB.Size = new System.Drawing.Size(40, 20);
            this.TB_NB.SubmitInterval = 2000;
            this.TB_NB.TabIndex = 33;
            this.TB_NB.Text = "0";
            // TB_ZB
            this.TB_ZB.AcceptsReturn = true;
            this.TB_ZB.AutoSubmit = false;
            this.TB_ZB.BackColor = System.Drawing.Color.White;
            this.TB_ZB.Border = true;
            this.TB_ZB.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.TB_ZB.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
            this.TB_ZB.ColorSignalIfSubmitted = true;
            this.TB_ZB.Font = new System.Drawing.Font("Arial", 8F);
            this.TB_ZB.ForeColor = System.Drawing.Color.Black;
            this.TB_ZB.LMSContextMenu = null;
            this.TB_ZB.Location = new System.Drawing.Point(475, 57);
            this.TB_ZB.Name = "TB_ZB";
            this.TB_ZB.SignalColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(68)))), ((int)(((byte)(41)))));
            this.TB_ZB.SignalInterval = 100;
            this.TB_ZB.Size = new System.Drawing.Size(40, 20);
            this.TB_ZB.SubmitInterval = 2000;
            this.TB_ZB.TabIndex = 32;
            this.TB_ZB.Text = "0";
            // lmsLabel4
            this.lmsLabel4.Font = new System.Drawing.Font(FontHelper.FontName, 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lmsLabel4.LMSContextMenu = null;
            this.lmsLabel4.Location = new System.Drawing.Point(435, 105);
            this.lmsLabel4.Name = "lmsLabel4";
            this.lmsLabel4.Size = new System.Drawing.Size(16, 16);
            this.lmsLabel4.TabIndex = 31;
            this.lmsLabel4.Text = "--";
            this.lmsLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // lmsLabel3
            this.lmsLabel3.Font = new System.Drawing.Font(FontHelper.FontName, 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lmsLabel3.LMSContextMenu = null;
            this.lmsLabel3.Location = new System.Drawing.Point(435, 57);
            this.lmsLabel3.Name = "lmsLabel3";
            this.lmsLabel3.Size = new System.Drawing.Size(16, 16);
            this.lmsLabel3.TabIndex = 30;
            this.lmsLabel3.Text = "-";
            this.lmsLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // lmsLabel2
            this.lmsLabel2.Font = new System.Drawing.Font(FontHelper.FontName, 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lmsLabel2.LMSContextMenu = null;
            this.lmsLabel2.Location = new System.Drawing.Point(243, 105);
            this.lmsLabel2.Name = "lmsLabel2";
            this.lmsLabel2.Size = new System.Drawing.Size(16, 16);
            this.lmsLabel2.TabIndex = 29;
            this.lmsLabel2.Text = "*";
            // lmsLabel1
            this.lmsLabel1.Font = new System.Drawing.Font(FontHelper.FontName, 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lmsLabel1.LMSContextMenu = null;
            this.lmsLabel1.Location = new System.Drawing.Point(243, 57);
            this.lmsLabel1.Name = "lmsLabel1";
            this.lmsLabel1.Size = new System.Drawing.Size(16, 16);
            this.lmsLabel1.TabIndex = 28;
            this.lmsLabel1.Text = "*";
            // CB_NA
            this.CB_NA.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.CB_NA.DataSource = null;
            this.CB_NA.Font = new System.Drawing.Font("UniversCond", 8F);
            this.CB_NA.ForeColor = System.Drawing.Color.White;
            this.CB_NA.ItemHeight = 13;
            this.CB_NA.LMSContextMenu = null;
            this.CB_NA.Location = new System.Drawing.Point(267, 105);
            this.CB_NA.MaxDropDownItem = 10;
            this.CB_NA.Name = "CB_NA";
            this.CB_NA.ReadOnly = false;
            this.CB_NA.SelectedIndex = -1;
            this.CB_NA.SelectedIndexWithoutEvent = -1;
            this.CB_NA.SelectedItem = null;
            this.CB_NA.Size = new System.Drawing.Size(144, 23);
            this.CB_NA.TabIndex = 27;
            this.CB_NA.Text = "0";
            // CB_ZA
            this.CB_ZA.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.CB_ZA.DataSource = null;
            this.CB_ZA.Font = new System.Drawing.Font("UniversCond", 8F);
            this.CB_ZA.ForeColor = System.Drawing.Color.White;
            this.CB_ZA.ItemHeight = 13;
            this.CB_ZA.LMSContextMenu = null;
            this.CB_ZA.Location = new System.Drawing.Point(267, 49);
            this.CB_ZA.MaxDropDownItem = 10;
            this.CB_ZA.Name = "CB_ZA";
            this.CB_ZA.ReadOnly = false;
            this.CB_ZA.SelectedIndex = -1;
            this.CB_ZA.SelectedIndexWithoutEvent = -1;
            this.CB_ZA.SelectedItem = null;
            this.CB_ZA.Size = new System.Drawing.Size(144, 23);
            this.CB_ZA.TabIndex = 26;
            this.CB_ZA.Text = "0";
            // TBConst_V
            this.TBConst_V.AcceptsReturn = true;
            this.TBConst_V.AutoSubmit = false;
            this.TBConst_V.BackColor = System.Drawing.Color.White;
            this.TBConst_V.Border = true;
            this.TBConst_V.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.TBConst_V.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
            this.TBConst_V.ColorSignalIfSubmitted = true;
            this.TBConst_V.Font = new System.Drawing.Font("Arial", 8F);
            this.TBConst_V.ForeColor = System.Drawing.Color.Black;
            this.TBConst_V.LMSContextMenu = null;
            this.TBConst_V.Location = new System.Drawing.Point(115, 81);
            this.TBConst_V.Name = "TBConst_V";
            this.TBConst_V.SignalColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(68)))), ((int)(((byte)(41)))));
            this.TBConst_V.SignalInterval = 100;
            this.TBConst_V.Size = new System.Drawing.Size(40, 20);
            this.TBConst_V.SubmitInterval = 2000;
            this.TBConst_V.TabIndex = 25;
            this.TBConst_V.Text = "0";
            // panelSeparator
            this.panelSeparator.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.panelSeparator.Location = new System.Drawing.Point(195, 89);
            this.panelSeparator.Name = "panelSeparator";
            this.panelSeparator.Size = new System.Drawing.Size(496, 2);
            this.panelSeparator.TabIndex = 24;
            // lmsLabelGraph
            this.lmsLabelGraph.Font = new System.Drawing.Font(FontHelper.FontName, 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lmsLabelGraph.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lmsLabelGraph.LMSContextMenu = null;
            this.lmsLabelGraph.Location = new System.Drawing.Point(19, 79);
            this.lmsLabelGraph.Name = "lmsLabelGraph";
            this.lmsLabelGraph.Size = new System.Drawing.Size(48, 23);
            this.lmsLabelGraph.TabIndex = 23;
            this.lmsLabelGraph.Text = ResLibrary.ResObj.Instance.GetString("ID_QuantificationRoiChannelCalculator_Graph");
            this.lmsLabelGraph.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // ButtonCalculate
            this.ButtonCalculate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonCalculate.BackColor = System.Drawing.SystemColors.Control;
            this.ButtonCalculate.CornerType = VelmeTro.GUI.RoundedCorner.Round;
            this.ButtonCalculate.FixAlignment = true;
            this.ButtonCalculate.FixButtonSize = VelmeTro.GUI.ButtonSize.Medium;
            this.ButtonCalculate.Font = new System.Drawing.Font(FontHelper.FontName, 10F);
            this.ButtonCalculate.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ButtonCalculate.LMSContextMenu = null;
            this.ButtonCalculate.Location = new System.Drawing.Point(691, 347);
            this.ButtonCalculate.Name = "ButtonCalculate";
            this.ButtonCalculate.SecondTextLine = "";
            this.ButtonCalculate.Size = new System.Drawing.Size(135, 35);
            this.ButtonCalculate.TabIndex = 3;
            this.ButtonCalculate.Text = ResLibrary.ResObj.Instance.GetString("ID_QuantificationCalculator_Calculate");
            this.ButtonCalculate.UseVisualStyleBackColor = false;
            this.ButtonCalculate.Valid = false;
            // ControlPanelLoadSave
            this.ControlPanelLoadSave.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ControlPanelLoadSave.Animation = true;
            this.ControlPanelLoadSave.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.ControlPanelLoadSave.CaptionAsLink = false;
            this.ControlPanelLoadSave.CaptionLine = true;
            this.ControlPanelLoadSave.Controls.Add(this.ButtonSave);
            this.ControlPanelLoadSave.Controls.Add(this.ButtonDelete);
            this.ControlPanelLoadSave.Controls.Add(this.ComboBoxCalculationProfiles);
            this.ControlPanelLoadSave.CornerType = VelmeTro.GUI.RoundedCorner.Round;
            this.ControlPanelLoadSave.ExtendedHeight = 139;
            this.ControlPanelLoadSave.Floating = false;
            this.ControlPanelLoadSave.FloatingState = false;
            this.ControlPanelLoadSave.Font = new System.Drawing.Font("UniversCond", 8F);
            this.ControlPanelLoadSave.HelpIcon = false;
            this.ControlPanelLoadSave.LMSContextMenu = null;
            this.ControlPanelLoadSave.Location = new System.Drawing.Point(30, 192);
            this.ControlPanelLoadSave.MdiParent = null;
            this.ControlPanelLoadSave.Name = "ControlPanelLoadSave";
            this.ControlPanelLoadSave.Opacity = 0;
            this.ControlPanelLoadSave.Owner = null;
            this.ControlPanelLoadSave.PanelState = VelmeTro.GUI.ControlPanelState.User;
            this.ControlPanelLoadSave.PanelStyle = VelmeTro.GUI.ControlPanelStyle.Panel;
            this.ControlPanelLoadSave.ShowInTaskbar = false;
            this.ControlPanelLoadSave.Size = new System.Drawing.Size(784, 139);
            this.ControlPanelLoadSave.Steps = 3;
            this.ControlPanelLoadSave.TabIndex = 4;
            this.ControlPanelLoadSave.Text = ResLibrary.ResObj.Instance.GetString("ID_QuantificationCalculator_LoadSaveParamsHeader");
            this.ControlPanelLoadSave.TopMost = false;
            this.ControlPanelLoadSave.UseBackColor = false;
            // ButtonSave
            this.ButtonSave.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.ButtonSave.CornerType = VelmeTro.GUI.RoundedCorner.Round;
            this.ButtonSave.FixAlignment = true;
            this.ButtonSave.FixButtonSize = VelmeTro.GUI.ButtonSize.Small;
            this.ButtonSave.Font = new System.Drawing.Font("UniversCond", 8F);
            this.ButtonSave.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ButtonSave.LMSContextMenu = null;
            this.ButtonSave.Location = new System.Drawing.Point(191, 83);
            this.ButtonSave.Name = "ButtonSave";
            this.ButtonSave.SecondTextLine = "";
            this.ButtonSave.Size = new System.Drawing.Size(96, 25);
            this.ButtonSave.TabIndex = 54;
            this.ButtonSave.Text = ResLibrary.ResObj.Instance.GetString("ID_QuantificationCalculator_SaveParams");
            this.ButtonSave.UseVisualStyleBackColor = false;
            this.ButtonSave.Valid = false;
            // ButtonDelete
            this.ButtonDelete.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.ButtonDelete.CornerType = VelmeTro.GUI.RoundedCorner.Round;
            this.ButtonDelete.FixAlignment = true;
            this.ButtonDelete.FixButtonSize = VelmeTro.GUI.ButtonSize.Small;
            this.ButtonDelete.Font = new System.Drawing.Font("UniversCond", 8F);
            this.ButtonDelete.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ButtonDelete.LMSContextMenu = null;
            this.ButtonDelete.Location = new System.Drawing.Point(23, 83);
            this.ButtonDelete.Name = "ButtonDelete";
            this.ButtonDelete.SecondTextLine = "";
            this.ButtonDelete.Size = new System.Drawing.Size(96, 25);
            this.ButtonDelete.TabIndex = 53;
            this.ButtonDelete.Text = ResLibrary.ResObj.Instance.GetString("ID_QuantificationCalculator_DeleteParams");
            this.ButtonDelete.UseVisualStyleBackColor = false;
            this.ButtonDelete.Valid = false;
            // ComboBoxCalculationProfiles
            this.ComboBoxCalculationProfiles.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.ComboBoxCalculationProfiles.Cursor = System.Windows.Forms.Cursors.Default;
            this.ComboBoxCalculationProfiles.DataSource = null;
            this.ComboBoxCalculationProfiles.Font = new System.Drawing.Font("UniversCond", 8F);
            this.ComboBoxCalculationProfiles.ForeColor = System.Drawing.Color.White;
            this.ComboBoxCalculationProfiles.ItemHeight = 13;
            this.ComboBoxCalculationProfiles.LMSContextMenu = null;
            this.ComboBoxCalculationProfiles.Location = new System.Drawing.Point(23, 43);
            this.ComboBoxCalculationProfiles.MaxDropDownItem = 6;
            this.ComboBoxCalculationProfiles.Name = "ComboBoxCalculationProfiles";
            this.ComboBoxCalculationProfiles.ReadOnly = true;
            this.ComboBoxCalculationProfiles.SelectedIndex = -1;
            this.ComboBoxCalculationProfiles.SelectedIndexWithoutEvent = -1;
            this.ComboBoxCalculationProfiles.SelectedItem = null;
            this.ComboBoxCalculationProfiles.Size = new System.Drawing.Size(264, 23);
            this.ComboBoxCalculationProfiles.TabIndex = 52;
            // ModuleROIChannelCalculatorDialogControl
            this.Controls.Add(this.ControlPanelLoadSave);
            this.Controls.Add(this.ButtonCalculate);
            this.Controls.Add(this.ControlPanelFormula);
            this.Name = "ModuleROIChannelCalculatorDialogControl";
            this.Size = new System.Drawing.Size(843, 392);
            this.ControlPanelFormula.ResumeLayout(false);
            this.ControlPanelFormula.PerformLayout();
            this.ControlPanelLoadSave.ResumeLayout(false);
            this.ControlPanelLoadSave.PerformLayout();
            this.ResumeLayout(false);
        }
	}
}
