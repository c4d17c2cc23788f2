/*
 * Lays out a calcium-concentration calculation screen as a WinForms user control: the constructor
 * runs InitializeComponent, which creates every child, sets its fixed position and size, adds it
 * to one of three folding LMSControlPanels, and adds those panels plus ButtonCalculate to the
 * control. Layout is suspended on the three panels and the control until all children are placed,
 * then resumed in the same order. The formula panel draws dF(t) over F(0) on the left, then "=", K
 * and "*", and a fraction whose upper row holds F(t) and F0 and whose lower row holds F0 and Fb.
 * No event handlers are attached here; the inputs and buttons are public fields.
 */
using System;
using System.Windows.Forms;

using VelmeTro.GUI;

using ResLibrary;

namespace LASLife.Modules
{
	/// <summary>
	/// EP-CalciumConcentration
	/// Calcium Concentration Control. Arranges GUI components with inherited or creates individual folding ControlPanels.
	/// </summary>
	public class
		ModuleEPCalciumConcentrationControl : UserControl
	{
		/// <summary>
		/// Display form of the formula for the calcium calculation.
		/// </summary>
		public VelmeTro.GUI.LMSLabel lmsLabelGraph;

		/// <summary>
		/// Separates fraction of calcium calculation formula.
		/// </summary>
		public System.Windows.Forms.Panel panelSeparator;

		/// <summary>
		/// Constant factor of the calcium calculation.
		/// </summary>
		public VelmeTro.GUI.RALVONOTextBox TextBoxConstant;

		/// <summary>
		/// ComboBox for Ft calculation type.
		/// </summary>
		public VelmeTro.GUI.LMSComboBox ComboBoxFt;

		/// <summary>
		/// Operator sign in the numerator.
		/// </summary>
		public VelmeTro.GUI.LMSLabel lmsLabel3;

		/// <summary>
		/// Operator sign in the denominator.
		/// </summary>
		public VelmeTro.GUI.LMSLabel lmsLabel4;

		/// <summary>
		/// TextBox for f0_calc formula
		/// </summary>
		public VelmeTro.GUI.RALVONOTextBox TextBoxF0_Zaehler;

		/// <summary>
		/// Intensity of background.
		/// </summary>
		public VelmeTro.GUI.RALVONOTextBox TextBoxBackground;

		/// <summary>
		/// Equals sign of the formula.
		/// </summary>
		public VelmeTro.GUI.LMSLabel lmsLabel9;

		/// <summary>
		/// Shows "*" between the K input and the right-hand fraction.
		/// </summary>
		private VelmeTro.GUI.LMSLabel lmsLabel10;
		/// <summary>
		/// Shows "F(0)" under the left-hand bar, as the lower half of dF(t) over F(0).
		/// </summary>
		public VelmeTro.GUI.LMSLabel lmsLabel8;

		/// <summary>
		/// A 45 by 2 pixel dark bar at (17, 87) that acts as the fraction line between dF(t) and
		/// F(0).
		/// </summary>
		public System.Windows.Forms.Panel panel1;

		/// <summary>
		/// Shows "Fb:" in the lower row of the fraction, next to TextBoxBackground.
		/// </summary>
		private VelmeTro.GUI.LMSLabel lmsLabelBackground;

		/// <summary>
		/// Label for F0
		/// </summary>
		private VelmeTro.GUI.LMSLabel lmsLabelF0;

		/// <summary>
		/// Label for F0n
		/// </summary>
		private VelmeTro.GUI.LMSLabel lmsLabelF0n;

		/// <summary>
		/// Shows "F(t):" at the start of the upper row, next to ComboBoxFt.
		/// </summary>
		private VelmeTro.GUI.LMSLabel lmsLabelFt;

		/// <summary>
		/// TextBox for f0 formula
		/// </summary>
		public VelmeTro.GUI.RALVONOTextBox TextBoxF0_Nenner;

		/// <summary>
		/// Label for K0.
		/// </summary>
		private VelmeTro.GUI.LMSLabel lmsLabelK0;

		/// <summary>
		/// Start calculation of calcium concentration.
		/// </summary>
		public VelmeTro.GUI.LMSButton ButtonCalculate;

		/// <summary>
		/// Check to select/define ROI 0 ( Background)
		/// </summary>
		public VelmeTro.GUI.LMSCheckBox CheckBoxBackground;

		/// <summary>
		/// LMSControlPanel for ROI selection for F0 settings
		/// </summary>
		public LMSControlPanel lmsControlPanelSettings;

		/// <summary>
		/// LMSControlPanel with single-line formulas with options
		/// </summary>
		public LMSControlPanel lmsControlPanelFormula;

		/// <summary>
		/// Label for calcF0 Settings ROI Select
		/// </summary>
		public LMSLabel lmsLabelRoiSelect;

		/// <summary>
		/// ROI-Selection for calculation of F0
		/// </summary>
		public LMSComboBox ComboBoxROISelection_F0;

		/// <summary>
		/// TextBox for setting F0 model parameter
		/// </summary>
		public RALVONOTextBox TextBox_F0;

		/// <summary>
		/// Label for TextBox_F0
		/// </summary>
		public LMSLabel lmsLabelFo;

		/// <summary>
		/// Button to apply the new F0 settings.
		/// </summary>
		public LMSButton ButtonApplyParameterDefinitions;

		/// <summary>
		/// LMSControlPanel control for save- and load-calculation of quantification
		/// </summary>
		LMSControlPanel lControlPanelLoadSave;

		/// <summary>
		/// Button to save new calculation profile
		/// </summary>
		public LMSButton ButtonSave;

		/// <summary>
		/// Button to delete calculation profile
		/// </summary>
		public LMSButton ButtonDelete;

		/// <summary>
		/// ComboBox for loading different calcium calculation settings.
		/// </summary>
		public LMSComboBox ComboBoxCalculationProfiles;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container
			components = null;


		/// <summary>
		/// Class constructor
		/// </summary>
		public
			ModuleEPCalciumConcentrationControl( )
		{
			// Required designer call.
			InitializeComponent();
		}


		/// <summary>
		/// OnResize event.
		/// </summary>
		/// <param name="e">The default application event object.</param>
		protected override void OnResize(EventArgs e)
		{
			// Only the base behaviour runs; resizing is handled by the anchors: the panels stretch
			// with Top, Left and Right, and ButtonCalculate stays at the bottom-right corner.
			base.OnResize(e);
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources shall be released.</param>
		protected override void Dispose( bool disposing )
		{
			// disposing is true on an explicit Dispose call; from a finalizer only the base
			// cleanup runs.
			if ( disposing )
			{
				// The null check stops Dispose from throwing when no container was created.
				if (components != null) 
				{
					components.Dispose();
				}
			}
			// Runs in both cases; base disposal also disposes the child controls added in
			// InitializeComponent.
			base.Dispose( disposing );
		}


		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lmsLabelK0 = new VelmeTro.GUI.LMSLabel();
			this.lmsLabelF0n = new VelmeTro.GUI.LMSLabel();
			this.lmsLabelFt = new VelmeTro.GUI.LMSLabel();
			this.lmsLabelF0 = new VelmeTro.GUI.LMSLabel();
			this.lmsLabelBackground = new VelmeTro.GUI.LMSLabel();
			this.lmsLabel8 = new VelmeTro.GUI.LMSLabel();
			this.panel1 = new System.Windows.Forms.Panel();

			this.lmsLabel10 = new VelmeTro.GUI.LMSLabel();
			this.lmsLabel9 = new VelmeTro.GUI.LMSLabel();
			this.TextBoxF0_Nenner = new VelmeTro.GUI.RALVONOTextBox();
			this.TextBoxBackground = new VelmeTro.GUI.RALVONOTextBox();
			this.TextBoxF0_Zaehler = new VelmeTro.GUI.RALVONOTextBox();
			this.lmsLabel4 = new VelmeTro.GUI.LMSLabel();
			this.lmsLabel3 = new VelmeTro.GUI.LMSLabel();
			this.ComboBoxFt = new VelmeTro.GUI.LMSComboBox();
			this.TextBoxConstant = new VelmeTro.GUI.RALVONOTextBox();
			this.panelSeparator = new System.Windows.Forms.Panel();
			this.lmsLabelGraph = new VelmeTro.GUI.LMSLabel();
			this.CheckBoxBackground = new VelmeTro.GUI.LMSCheckBox();

			this.lmsControlPanelSettings = new VelmeTro.GUI.LMSControlPanel();
			this.ButtonApplyParameterDefinitions = new VelmeTro.GUI.LMSButton();
			this.TextBox_F0 = new VelmeTro.GUI.RALVONOTextBox();
			this.lmsLabelFo = new VelmeTro.GUI.LMSLabel();
			this.ComboBoxROISelection_F0 = new VelmeTro.GUI.LMSComboBox();
			this.lmsLabelRoiSelect = new VelmeTro.GUI.LMSLabel();

			this.ButtonCalculate = new VelmeTro.GUI.LMSButton();

			this.lmsControlPanelFormula = new VelmeTro.GUI.LMSControlPanel();


			this.lControlPanelLoadSave = new VelmeTro.GUI.LMSControlPanel();
			this.ButtonSave = new VelmeTro.GUI.LMSButton();
			this.ButtonDelete = new VelmeTro.GUI.LMSButton();
			this.ComboBoxCalculationProfiles = new VelmeTro.GUI.LMSComboBox();
			this.lmsControlPanelSettings.SuspendLayout();
			this.lmsControlPanelFormula.SuspendLayout();
			this.lControlPanelLoadSave.SuspendLayout();
			this.SuspendLayout();

			//
			// lmsLabelK0
			//
			this.lmsLabelK0.AutoSize = true;

			this.lmsLabelK0.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 9.749999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

			this.lmsLabelK0.LMSContextMenu = null;
			this.lmsLabelK0.Location = new System.Drawing.Point(106, 80);
			this.lmsLabelK0.Name = "lmsLabelK0";
			this.lmsLabelK0.Size = new System.Drawing.Size(18, 16);
			this.lmsLabelK0.TabIndex = 29;
			this.lmsLabelK0.Text = "K:";
			this.lmsLabelK0.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

			//
			// lmsLabelF0n
			//
			this.lmsLabelF0n.AutoSize = true;

			this.lmsLabelF0n.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 9.749999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

			this.lmsLabelF0n.LMSContextMenu = null;
			this.lmsLabelF0n.Location = new System.Drawing.Point(251, 99);
			this.lmsLabelF0n.Name = "lmsLabelF0n";
			this.lmsLabelF0n.Size = new System.Drawing.Size(23, 16);
			this.lmsLabelF0n.TabIndex = 28;
			this.lmsLabelF0n.Text = "F0:";
			this.lmsLabelF0n.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

			//
			// lmsLabelFt
			//
			this.lmsLabelFt.AutoSize = true;

			this.lmsLabelFt.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 9.749999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

			this.lmsLabelFt.LMSContextMenu = null;
			this.lmsLabelFt.Location = new System.Drawing.Point(251, 59);
			this.lmsLabelFt.Name = "lmsLabelFt";
			this.lmsLabelFt.Size = new System.Drawing.Size(29, 16);
			this.lmsLabelFt.TabIndex = 27;
			this.lmsLabelFt.Text = "F(t):";
			this.lmsLabelFt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

			//
			// lmsLabelF0
			//
			this.lmsLabelF0.AutoSize = true;

			this.lmsLabelF0.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 9.749999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

			this.lmsLabelF0.LMSContextMenu = null;
			this.lmsLabelF0.Location = new System.Drawing.Point(491, 59);
			this.lmsLabelF0.Name = "lmsLabelF0";
			this.lmsLabelF0.Size = new System.Drawing.Size(23, 16);
			this.lmsLabelF0.TabIndex = 26;
			this.lmsLabelF0.Text = "F0:";
			this.lmsLabelF0.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

			//
			// lmsLabelBackground
			//
			this.lmsLabelBackground.AutoSize = true;

			this.lmsLabelBackground.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 9.749999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

			this.lmsLabelBackground.LMSContextMenu = null;
			this.lmsLabelBackground.Location = new System.Drawing.Point(491, 99);
			this.lmsLabelBackground.Name = "lmsLabelBackground";
			this.lmsLabelBackground.Size = new System.Drawing.Size(24, 16);
			this.lmsLabelBackground.TabIndex = 25;
			this.lmsLabelBackground.Text = "Fb:";
			this.lmsLabelBackground.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

			//
			// lmsLabel8
			//
			this.lmsLabel8.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

			this.lmsLabel8.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lmsLabel8.LMSContextMenu = null;
			this.lmsLabel8.Location = new System.Drawing.Point(14, 96);
			this.lmsLabel8.Name = "lmsLabel8";
			this.lmsLabel8.Size = new System.Drawing.Size(48, 23);
			this.lmsLabel8.TabIndex = 24;
			this.lmsLabel8.Text = "F(0)";
			this.lmsLabel8.TextAlign = System.Drawing.ContentAlignment.TopCenter;

			//
			// panel1
			//
			this.panel1.BackColor = System.Drawing.SystemColors.ControlDarkDark;
			this.panel1.Location = new System.Drawing.Point( 17, 87 );
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size( 45, 2);
			this.panel1.TabIndex = 23;

			//
			// lmsLabel10
			//
			this.lmsLabel10.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

			this.lmsLabel10.LMSContextMenu = null;
			this.lmsLabel10.Location = new System.Drawing.Point(222, 78);
			this.lmsLabel10.Name = "lmsLabel10";
			this.lmsLabel10.Size = new System.Drawing.Size(16, 16);
			this.lmsLabel10.TabIndex = 22;
			this.lmsLabel10.Text = "*";

			//
			// lmsLabel9
			//
			this.lmsLabel9.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

			this.lmsLabel9.LMSContextMenu = null;
			this.lmsLabel9.Location = new System.Drawing.Point(76, 79);
			this.lmsLabel9.Name = "lmsLabel9";
			this.lmsLabel9.Size = new System.Drawing.Size(16, 16);
			this.lmsLabel9.TabIndex = 21;
			this.lmsLabel9.Text = "=";
			this.lmsLabel9.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

			//
			// TextBoxF0_Nenner
			//
			this.TextBoxF0_Nenner.AcceptsReturn = true;
			this.TextBoxF0_Nenner.AutoSubmit = false;
			this.TextBoxF0_Nenner.BackColor = System.Drawing.Color.White;
			this.TextBoxF0_Nenner.Border = true;
			this.TextBoxF0_Nenner.BorderColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.TextBoxF0_Nenner.BorderColorTop = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(39)), ((System.Byte)(46)));
			this.TextBoxF0_Nenner.ColorSignalIfSubmitted = true;
			this.TextBoxF0_Nenner.Font = new System.Drawing.Font("Arial", 8F);
			this.TextBoxF0_Nenner.ForeColor = System.Drawing.Color.Black;
			this.TextBoxF0_Nenner.LMSContextMenu = null;
			this.TextBoxF0_Nenner.Location = new System.Drawing.Point(318, 96);
			this.TextBoxF0_Nenner.Name = "TextBoxF0_Nenner";
			this.TextBoxF0_Nenner.SignalColor = System.Drawing.Color.FromArgb(((System.Byte)(166)), ((System.Byte)(68)), ((System.Byte)(41)));
			this.TextBoxF0_Nenner.SignalInterval = 100;
			this.TextBoxF0_Nenner.Size = new System.Drawing.Size(80, 20);
			this.TextBoxF0_Nenner.SubmitInterval = 2000;
			this.TextBoxF0_Nenner.TabIndex = 14;
			this.TextBoxF0_Nenner.Text = "1";

			//
			// TextBoxBackground
			//
			this.TextBoxBackground.AcceptsReturn = true;
			this.TextBoxBackground.AutoSubmit = false;
			this.TextBoxBackground.BackColor = System.Drawing.Color.White;
			this.TextBoxBackground.Border = true;
			this.TextBoxBackground.BorderColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.TextBoxBackground.BorderColorTop = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(39)), ((System.Byte)(46)));
			this.TextBoxBackground.ColorSignalIfSubmitted = true;
			this.TextBoxBackground.Font = new System.Drawing.Font("Arial", 8F);
			this.TextBoxBackground.ForeColor = System.Drawing.Color.Black;
			this.TextBoxBackground.LMSContextMenu = null;
			this.TextBoxBackground.Location = new System.Drawing.Point(521, 95);
			this.TextBoxBackground.Name = "TextBoxBackground";
			this.TextBoxBackground.SignalColor = System.Drawing.Color.FromArgb(((System.Byte)(166)), ((System.Byte)(68)), ((System.Byte)(41)));
			this.TextBoxBackground.SignalInterval = 100;
			this.TextBoxBackground.Size = new System.Drawing.Size(80, 20);
			this.TextBoxBackground.SubmitInterval = 2000;
			this.TextBoxBackground.TabIndex = 12;
			this.TextBoxBackground.Text = "0";

			//
			// TextBoxF0_Zaehler
			//
			this.TextBoxF0_Zaehler.AcceptsReturn = true;
			this.TextBoxF0_Zaehler.AutoSubmit = false;
			this.TextBoxF0_Zaehler.BackColor = System.Drawing.Color.White;
			this.TextBoxF0_Zaehler.Border = true;
			this.TextBoxF0_Zaehler.BorderColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.TextBoxF0_Zaehler.BorderColorTop = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(39)), ((System.Byte)(46)));
			this.TextBoxF0_Zaehler.ColorSignalIfSubmitted = true;
			this.TextBoxF0_Zaehler.Font = new System.Drawing.Font("Arial", 8F);
			this.TextBoxF0_Zaehler.ForeColor = System.Drawing.Color.Black;
			this.TextBoxF0_Zaehler.LMSContextMenu = null;
			this.TextBoxF0_Zaehler.Location = new System.Drawing.Point(521, 58);
			this.TextBoxF0_Zaehler.Name = "TextBoxF0_Zaehler";
			this.TextBoxF0_Zaehler.SignalColor = System.Drawing.Color.FromArgb(((System.Byte)(166)), ((System.Byte)(68)), ((System.Byte)(41)));
			this.TextBoxF0_Zaehler.SignalInterval = 100;
			this.TextBoxF0_Zaehler.Size = new System.Drawing.Size(80, 20);
			this.TextBoxF0_Zaehler.SubmitInterval = 2000;
			this.TextBoxF0_Zaehler.TabIndex = 11;
			this.TextBoxF0_Zaehler.Text = "1";

			//
			// lmsLabel4
			//
			this.lmsLabel4.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

			this.lmsLabel4.LMSContextMenu = null;
			this.lmsLabel4.Location = new System.Drawing.Point(454, 95);
			this.lmsLabel4.Name = "lmsLabel4";
			this.lmsLabel4.Size = new System.Drawing.Size(16, 16);
			this.lmsLabel4.TabIndex = 10;
			this.lmsLabel4.Text = "--";
			this.lmsLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

			//
			// lmsLabel3
			//
			this.lmsLabel3.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

			this.lmsLabel3.LMSContextMenu = null;
			this.lmsLabel3.Location = new System.Drawing.Point(454, 58);
			this.lmsLabel3.Name = "lmsLabel3";
			this.lmsLabel3.Size = new System.Drawing.Size(16, 16);
			this.lmsLabel3.TabIndex = 9;
			this.lmsLabel3.Text = "-";
			this.lmsLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

			//
			// ComboBoxFt
			//
			this.ComboBoxFt.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.ComboBoxFt.DataSource = null;
			this.ComboBoxFt.Font = new System.Drawing.Font("UniversCond", 8F);
			this.ComboBoxFt.ForeColor = System.Drawing.Color.White;
			this.ComboBoxFt.ItemHeight = 13;
			this.ComboBoxFt.LMSContextMenu = null;
			this.ComboBoxFt.Location = new System.Drawing.Point(286, 58);
			this.ComboBoxFt.MaxDropDownItem = 10;
			this.ComboBoxFt.Name = "ComboBoxFt";
			this.ComboBoxFt.ReadOnly = true;
			this.ComboBoxFt.SelectedIndex = -1;
			this.ComboBoxFt.SelectedIndexWithoutEvent = -1;
			this.ComboBoxFt.SelectedItem = null;
			this.ComboBoxFt.Size = new System.Drawing.Size(144, 23);
			this.ComboBoxFt.TabIndex = 5;
			this.ComboBoxFt.Text = "0";

			//
			// TextBoxConstant
			//
			this.TextBoxConstant.AcceptsReturn = true;
			this.TextBoxConstant.AutoSubmit = false;
			this.TextBoxConstant.BackColor = System.Drawing.Color.White;
			this.TextBoxConstant.Border = true;
			this.TextBoxConstant.BorderColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.TextBoxConstant.BorderColorTop = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(39)), ((System.Byte)(46)));
			this.TextBoxConstant.ColorSignalIfSubmitted = true;
			this.TextBoxConstant.Font = new System.Drawing.Font("Arial", 8F);
			this.TextBoxConstant.ForeColor = System.Drawing.Color.Black;
			this.TextBoxConstant.LMSContextMenu = null;
			this.TextBoxConstant.Location = new System.Drawing.Point(137, 79);
			this.TextBoxConstant.Name = "TextBoxConstant";
			this.TextBoxConstant.SignalColor = System.Drawing.Color.FromArgb(((System.Byte)(166)), ((System.Byte)(68)), ((System.Byte)(41)));
			this.TextBoxConstant.SignalInterval = 100;
			this.TextBoxConstant.Size = new System.Drawing.Size(80, 20);
			this.TextBoxConstant.SubmitInterval = 2000;
			this.TextBoxConstant.TabIndex = 2;
			this.TextBoxConstant.Text = "1";

			//
			// panelSeparator
			//
			this.panelSeparator.BackColor = System.Drawing.SystemColors.ControlDarkDark;
			this.panelSeparator.Location = new System.Drawing.Point(254, 87);
			this.panelSeparator.Name = "panelSeparator";
			this.panelSeparator.Size = new System.Drawing.Size(345, 2);
			this.panelSeparator.TabIndex = 1;

			//
			// lmsLabelGraph
			//
			this.lmsLabelGraph.Font = new System.Drawing.Font( VelmeTro.General.FontHelper.FontName, 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

			this.lmsLabelGraph.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lmsLabelGraph.LMSContextMenu = null;
			this.lmsLabelGraph.Location = new System.Drawing.Point(13, 58);
			this.lmsLabelGraph.Name = "lmsLabelGraph";
			this.lmsLabelGraph.Size = new System.Drawing.Size(48, 23);
			this.lmsLabelGraph.TabIndex = 0;
			this.lmsLabelGraph.Text = "dF(t)";
			this.lmsLabelGraph.TextAlign = System.Drawing.ContentAlignment.TopCenter;

			//
			// ButtonCalculate
			//
			this.ButtonCalculate.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.ButtonCalculate.BackColor = System.Drawing.SystemColors.Control;
			this.ButtonCalculate.CornerType = VelmeTro.GUI.RoundedCorner.All;
			this.ButtonCalculate.FixAlignment = true;
			this.ButtonCalculate.FixButtonSize = VelmeTro.GUI.ButtonSize.Big;
			this.ButtonCalculate.Font = new System.Drawing.Font( VelmeTro.General.FontHelper.FontName, 10F);
			this.ButtonCalculate.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.ButtonCalculate.LMSContextMenu = null;
			this.ButtonCalculate.Location = new System.Drawing.Point(692, 535);
			this.ButtonCalculate.Name = "ButtonCalculate";
			this.ButtonCalculate.SecondTextLine = "";
			this.ButtonCalculate.Size = new System.Drawing.Size(135, 35);
			this.ButtonCalculate.TabIndex = 2;
			this.ButtonCalculate.Text = ResLibrary.ResObj.Instance.GetString("ID_QuantificationCalculator_Calculate");
			this.ButtonCalculate.UseVisualStyleBackColor = false;
			this.ButtonCalculate.Valid = false;

			//
			// CheckBoxBackground
			//
			this.CheckBoxBackground.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.CheckBoxBackground.Font = new System.Drawing.Font("UniversCond", 8F);
			this.CheckBoxBackground.ForeColor = System.Drawing.Color.Black;
			this.CheckBoxBackground.LMSContextMenu = null;
			this.CheckBoxBackground.Location = new System.Drawing.Point(624, 78);
			this.CheckBoxBackground.Name = "CheckBoxBackground";
			this.CheckBoxBackground.Size = new System.Drawing.Size(104, 21);
			this.CheckBoxBackground.TabIndex = 3;
			this.CheckBoxBackground.Text = ResLibrary.ResObj.Instance.GetString("ID_QuantificationCalculator_SetBackgroundROI");
			this.CheckBoxBackground.UseVisualStyleBackColor = false;

			//
			// lmsControlPanelSettings
			//
			this.lmsControlPanelSettings.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
			this.lmsControlPanelSettings.Animation = true;
			this.lmsControlPanelSettings.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.lmsControlPanelSettings.CaptionAsLink = false;
			this.lmsControlPanelSettings.CaptionLine = true;
			this.lmsControlPanelSettings.Controls.Add(this.ButtonApplyParameterDefinitions);
			this.lmsControlPanelSettings.Controls.Add(this.TextBox_F0);
			this.lmsControlPanelSettings.Controls.Add(this.lmsLabelFo);
			this.lmsControlPanelSettings.Controls.Add(this.ComboBoxROISelection_F0);
			this.lmsControlPanelSettings.Controls.Add(this.lmsLabelRoiSelect);
			this.lmsControlPanelSettings.CornerType = VelmeTro.GUI.RoundedCorner.All;
			this.lmsControlPanelSettings.ExtendedHeight = 130;
			this.lmsControlPanelSettings.Floating = false;
			this.lmsControlPanelSettings.FloatingState = false;
			this.lmsControlPanelSettings.Font = new System.Drawing.Font( "UniversCond", 8F);
			this.lmsControlPanelSettings.HelpIcon = false;
			this.lmsControlPanelSettings.LMSContextMenu = null;
			this.lmsControlPanelSettings.Location = new System.Drawing.Point(30, 200);
			this.lmsControlPanelSettings.MdiParent = null;
			this.lmsControlPanelSettings.Name = "lmsControlPanelSettings";
			this.lmsControlPanelSettings.Opacity = 0;
			this.lmsControlPanelSettings.Owner = null;
			this.lmsControlPanelSettings.PanelState = VelmeTro.GUI.ControlPanelState.Unfolded;
			this.lmsControlPanelSettings.PanelStyle = VelmeTro.GUI.ControlPanelStyle.TotalWhite;
			this.lmsControlPanelSettings.ShowInTaskbar = false;
			this.lmsControlPanelSettings.Size = new System.Drawing.Size(780, 130);
			this.lmsControlPanelSettings.Steps = 3;
			this.lmsControlPanelSettings.TabIndex = 8;
			this.lmsControlPanelSettings.Text = ResLibrary.ResObj.Instance.GetString("ID_QuantificationCalciumConcentrationCalculator_DefF0") + " ";
			this.lmsControlPanelSettings.TopMost = false;
			this.lmsControlPanelSettings.UseBackColor = false;

			//
			// ButtonApplyParameterDefinitions
			//
			this.ButtonApplyParameterDefinitions.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.ButtonApplyParameterDefinitions.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.ButtonApplyParameterDefinitions.CornerType = VelmeTro.GUI.RoundedCorner.All;
			this.ButtonApplyParameterDefinitions.FixAlignment = true;
			this.ButtonApplyParameterDefinitions.FixButtonSize = VelmeTro.GUI.ButtonSize.Medium;
			this.ButtonApplyParameterDefinitions.Font = new System.Drawing.Font("UniversCond", 8F);
			this.ButtonApplyParameterDefinitions.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.ButtonApplyParameterDefinitions.LMSContextMenu = null;
			this.ButtonApplyParameterDefinitions.Location = new System.Drawing.Point(665, 95);
			this.ButtonApplyParameterDefinitions.Name = "ButtonApplyParameterDefinitions";
			this.ButtonApplyParameterDefinitions.SecondTextLine = "";
			this.ButtonApplyParameterDefinitions.Size = new System.Drawing.Size(100, 25);
			this.ButtonApplyParameterDefinitions.TabIndex = 12;
			this.ButtonApplyParameterDefinitions.Text = ResLibrary.ResObj.Instance.GetString("ID_QuantificationCalciumConcentrationCalculator_Apply");
			this.ButtonApplyParameterDefinitions.UseVisualStyleBackColor = false;
			this.ButtonApplyParameterDefinitions.Valid = false;

			//
			// TextBox_F0
			//
			this.TextBox_F0.AutoSubmit = false;
			this.TextBox_F0.BackColor = System.Drawing.Color.White;
			this.TextBox_F0.Border = true;
			this.TextBox_F0.BorderColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.TextBox_F0.BorderColorTop = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(39)), ((System.Byte)(46)));
			this.TextBox_F0.ColorSignalIfSubmitted = true;
			this.TextBox_F0.Font = new System.Drawing.Font("Arial", 8F);
			this.TextBox_F0.ForeColor = System.Drawing.Color.Black;
			this.TextBox_F0.LMSContextMenu = null;
			this.TextBox_F0.Location = new System.Drawing.Point(420, 34);
			this.TextBox_F0.Name = "TextBox_F0";
			this.TextBox_F0.SignalColor = System.Drawing.Color.FromArgb(((System.Byte)(166)), ((System.Byte)(68)), ((System.Byte)(41)));
			this.TextBox_F0.SignalInterval = 100;
			this.TextBox_F0.Size = new System.Drawing.Size(72, 20);
			this.TextBox_F0.SubmitInterval = 2000;
			this.TextBox_F0.TabIndex = 11;

			//
			// lmsLabelFo
			//
			this.lmsLabelFo.Font = new System.Drawing.Font( VelmeTro.General.FontHelper.FontName, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

			this.lmsLabelFo.LMSContextMenu = null;
			this.lmsLabelFo.Location = new System.Drawing.Point(337, 34);
			this.lmsLabelFo.Name = "lmsLabelFo";
			this.lmsLabelFo.Size = new System.Drawing.Size(77, 23);
			this.lmsLabelFo.TabIndex = 10;
			this.lmsLabelFo.Text = ResLibrary.ResObj.Instance.GetString("ID_QuantificationCalciumConcentrationCalculator_CalcF0") + ":";
			this.lmsLabelFo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

			//
			// ComboBoxROISelection_F0
			//
			this.ComboBoxROISelection_F0.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.ComboBoxROISelection_F0.DataSource = null;
			this.ComboBoxROISelection_F0.Font = new System.Drawing.Font("UniversCond", 8F);
			this.ComboBoxROISelection_F0.ForeColor = System.Drawing.Color.White;
			this.ComboBoxROISelection_F0.ItemHeight = 13;
			this.ComboBoxROISelection_F0.LMSContextMenu = null;
			this.ComboBoxROISelection_F0.Location = new System.Drawing.Point(154, 34);
			this.ComboBoxROISelection_F0.MaxDropDownItem = 6;
			this.ComboBoxROISelection_F0.Name = "ComboBoxROISelection_F0";
			this.ComboBoxROISelection_F0.ReadOnly = true;
			this.ComboBoxROISelection_F0.SelectedIndex = -1;
			this.ComboBoxROISelection_F0.SelectedIndexWithoutEvent = -1;
			this.ComboBoxROISelection_F0.SelectedItem = null;
			this.ComboBoxROISelection_F0.Size = new System.Drawing.Size(144, 23);
			this.ComboBoxROISelection_F0.TabIndex = 9;
			this.ComboBoxROISelection_F0.Text = "0";

			//
			// lmsLabelRoiSelect
			//
			this.lmsLabelRoiSelect.Font = new System.Drawing.Font( VelmeTro.General.FontHelper.FontName, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

			this.lmsLabelRoiSelect.LMSContextMenu = null;
			this.lmsLabelRoiSelect.Location = new System.Drawing.Point(14, 38);
			this.lmsLabelRoiSelect.Name = "lmsLabelRoiSelect";
			this.lmsLabelRoiSelect.Size = new System.Drawing.Size(134, 19);
			this.lmsLabelRoiSelect.TabIndex = 8;
			this.lmsLabelRoiSelect.Text = ResLibrary.ResObj.Instance.GetString("ID_QuantificationCalciumConcentrationCalculator_SelRoiF0") + ":";
			this.lmsLabelRoiSelect.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

			//
			// lmsControlPanelFormula
			//
			this.lmsControlPanelFormula.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
			this.lmsControlPanelFormula.Animation = true;
			this.lmsControlPanelFormula.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.lmsControlPanelFormula.CaptionAsLink = false;
			this.lmsControlPanelFormula.CaptionLine = true;
			this.lmsControlPanelFormula.Controls.Add(this.TextBoxBackground);
			this.lmsControlPanelFormula.Controls.Add(this.lmsLabel9);
			this.lmsControlPanelFormula.Controls.Add(this.ComboBoxFt);
			this.lmsControlPanelFormula.Controls.Add(this.TextBoxF0_Nenner);
			this.lmsControlPanelFormula.Controls.Add(this.lmsLabelK0);
			this.lmsControlPanelFormula.Controls.Add(this.lmsLabelF0n);
			this.lmsControlPanelFormula.Controls.Add(this.panelSeparator);
			this.lmsControlPanelFormula.Controls.Add(this.CheckBoxBackground);
			this.lmsControlPanelFormula.Controls.Add(this.lmsLabelFt);
			this.lmsControlPanelFormula.Controls.Add(this.lmsLabelGraph);
			this.lmsControlPanelFormula.Controls.Add(this.lmsLabelF0);
			this.lmsControlPanelFormula.Controls.Add(this.TextBoxConstant);
			this.lmsControlPanelFormula.Controls.Add(this.lmsLabelBackground);
			this.lmsControlPanelFormula.Controls.Add(this.TextBoxF0_Zaehler);
			this.lmsControlPanelFormula.Controls.Add(this.lmsLabel8);
			this.lmsControlPanelFormula.Controls.Add(this.lmsLabel3);
			this.lmsControlPanelFormula.Controls.Add(this.panel1);
			this.lmsControlPanelFormula.Controls.Add(this.lmsLabel4);
			this.lmsControlPanelFormula.Controls.Add(this.lmsLabel10);
			this.lmsControlPanelFormula.CornerType = VelmeTro.GUI.RoundedCorner.All;
			this.lmsControlPanelFormula.ExtendedHeight = 160;
			this.lmsControlPanelFormula.Floating = false;
			this.lmsControlPanelFormula.FloatingState = false;
			this.lmsControlPanelFormula.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsControlPanelFormula.HelpIcon = false;
			this.lmsControlPanelFormula.LMSContextMenu = null;
			this.lmsControlPanelFormula.Location = new System.Drawing.Point(30, 15);
			this.lmsControlPanelFormula.MdiParent = null;
			this.lmsControlPanelFormula.Name = "lmsControlPanelFormula";
			this.lmsControlPanelFormula.Opacity = 0;
			this.lmsControlPanelFormula.Owner = null;
			this.lmsControlPanelFormula.PanelState = VelmeTro.GUI.ControlPanelState.Unfolded;
			this.lmsControlPanelFormula.PanelStyle = VelmeTro.GUI.ControlPanelStyle.TotalWhite;
			this.lmsControlPanelFormula.ShowInTaskbar = false;
			this.lmsControlPanelFormula.Size = new System.Drawing.Size(780, 160);
			this.lmsControlPanelFormula.Steps = 3;
			this.lmsControlPanelFormula.TabIndex = 9;
			this.lmsControlPanelFormula.Text = ResLibrary.ResObj.Instance.GetString("ID_QuantificationCalciumConcentrationCalculator_FormulaHeader");
			this.lmsControlPanelFormula.TopMost = false;
			this.lmsControlPanelFormula.UseBackColor = false;

			//
			// lControlPanelLoadSave
			//
			this.lControlPanelLoadSave.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
			this.lControlPanelLoadSave.Animation = true;
			this.lControlPanelLoadSave.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.lControlPanelLoadSave.CaptionAsLink = false;
			this.lControlPanelLoadSave.CaptionLine = true;
			this.lControlPanelLoadSave.Controls.Add(this.ButtonSave);
			this.lControlPanelLoadSave.Controls.Add(this.ButtonDelete);
			this.lControlPanelLoadSave.Controls.Add(this.ComboBoxCalculationProfiles);
			this.lControlPanelLoadSave.CornerType = VelmeTro.GUI.RoundedCorner.All;
			this.lControlPanelLoadSave.ExtendedHeight = 131;
			this.lControlPanelLoadSave.Floating = false;
			this.lControlPanelLoadSave.FloatingState = false;
			this.lControlPanelLoadSave.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lControlPanelLoadSave.HelpIcon = false;
			this.lControlPanelLoadSave.LMSContextMenu = null;
			this.lControlPanelLoadSave.Location = new System.Drawing.Point(30, 355);
			this.lControlPanelLoadSave.MdiParent = null;
			this.lControlPanelLoadSave.Name = "lControlPanelLoadSave";
			this.lControlPanelLoadSave.Opacity = 0;
			this.lControlPanelLoadSave.Owner = null;
			this.lControlPanelLoadSave.PanelState = VelmeTro.GUI.ControlPanelState.Unfolded;
			this.lControlPanelLoadSave.PanelStyle = VelmeTro.GUI.ControlPanelStyle.TotalWhite;
			this.lControlPanelLoadSave.ShowInTaskbar = false;
			this.lControlPanelLoadSave.Size = new System.Drawing.Size(780, 131);
			this.lControlPanelLoadSave.Steps = 3;
			this.lControlPanelLoadSave.TabIndex = 10;
			this.lControlPanelLoadSave.Text = ResLibrary.ResObj.Instance.GetString("ID_QuantificationCalculator_LoadSaveParamsHeader") + " ";
			this.lControlPanelLoadSave.TopMost = false;
			this.lControlPanelLoadSave.UseBackColor = false;

			//
			// ButtonSave
			//
			this.ButtonSave.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.ButtonSave.CornerType = VelmeTro.GUI.RoundedCorner.All;
			this.ButtonSave.FixAlignment = true;
			this.ButtonSave.FixButtonSize = VelmeTro.GUI.ButtonSize.Medium;
			this.ButtonSave.Font = new System.Drawing.Font("UniversCond", 8F);
			this.ButtonSave.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.ButtonSave.LMSContextMenu = null;
			this.ButtonSave.Location = new System.Drawing.Point(185, 82);
			this.ButtonSave.Name = "ButtonSave";
			this.ButtonSave.SecondTextLine = "";
			this.ButtonSave.Size = new System.Drawing.Size(96, 25);
			this.ButtonSave.TabIndex = 57;
			this.ButtonSave.Text = ResLibrary.ResObj.Instance.GetString("ID_QuantificationCalculator_SaveParams");
			this.ButtonSave.UseVisualStyleBackColor = false;
			this.ButtonSave.Valid = false;

			//
			// ButtonDelete
			//
			this.ButtonDelete.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.ButtonDelete.CornerType = VelmeTro.GUI.RoundedCorner.All;
			this.ButtonDelete.FixAlignment = true;
			this.ButtonDelete.FixButtonSize = VelmeTro.GUI.ButtonSize.Medium;
			this.ButtonDelete.Font = new System.Drawing.Font("UniversCond", 8F);
			this.ButtonDelete.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.ButtonDelete.LMSContextMenu = null;
			this.ButtonDelete.Location = new System.Drawing.Point(17, 82);
			this.ButtonDelete.Name = "ButtonDelete";
			this.ButtonDelete.SecondTextLine = "";
			this.ButtonDelete.Size = new System.Drawing.Size(96, 25);
			this.ButtonDelete.TabIndex = 56;
			this.ButtonDelete.Text = ResLibrary.ResObj.Instance.GetString("ID_QuantificationCalculator_DeleteParams");
			this.ButtonDelete.UseVisualStyleBackColor = false;
			this.ButtonDelete.Valid = false;

			//
			// ComboBoxCalculationProfiles
			//
			this.ComboBoxCalculationProfiles.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.ComboBoxCalculationProfiles.Cursor = System.Windows.Forms.Cursors.Default;
			this.ComboBoxCalculationProfiles.DataSource = null;
			this.ComboBoxCalculationProfiles.Font = new System.Drawing.Font("UniversCond", 8F);
			this.ComboBoxCalculationProfiles.ForeColor = System.Drawing.Color.White;
			this.ComboBoxCalculationProfiles.ItemHeight = 13;
			this.ComboBoxCalculationProfiles.LMSContextMenu = null;
			this.ComboBoxCalculationProfiles.Location = new System.Drawing.Point(17, 42);
			this.ComboBoxCalculationProfiles.MaxDropDownItem = 6;
			this.ComboBoxCalculationProfiles.Name = "ComboBoxCalculationProfiles";
			this.ComboBoxCalculationProfiles.ReadOnly = true;
			this.ComboBoxCalculationProfiles.SelectedIndex = -1;
			this.ComboBoxCalculationProfiles.SelectedIndexWithoutEvent = -1;
			this.ComboBoxCalculationProfiles.SelectedItem = null;
			this.ComboBoxCalculationProfiles.Size = new System.Drawing.Size(264, 23);
			this.ComboBoxCalculationProfiles.TabIndex = 55;

			//
			// ModuleEPCalciumConcentrationControl
			//
			this.Controls.Add(this.lControlPanelLoadSave);
			this.Controls.Add(this.lmsControlPanelFormula);
			this.Controls.Add(this.lmsControlPanelSettings);
			this.Controls.Add(this.ButtonCalculate);
			this.Name = "ModuleEPCalciumConcentrationControl";
			this.Size = new System.Drawing.Size(836, 581);
			this.lmsControlPanelSettings.ResumeLayout(false);
			this.lmsControlPanelSettings.PerformLayout();
			this.lmsControlPanelFormula.ResumeLayout(false);
			this.lmsControlPanelFormula.PerformLayout();
			this.lControlPanelLoadSave.ResumeLayout(false);
			this.lControlPanelLoadSave.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
