/*
 * Shows an editing dialog for one ROI and writes the edits back to it when OK is clicked. The
 * constructor tests the ROI's type flags to decide what the dialog shows. For scale and distance
 * bars the name box holds the length; other ROIs show their name, and rectangles, ellipses,
 * polygons and lines also show two size fields. Sizes are multiplied by 1e6 to sit next to the µm
 * labels and divided by 1e6 when parsed back. The OK handler applies the color, then the name or
 * bar length, then the size fields, by rescaling the ROI's transformation. Cancel has no click
 * handler, so none of that write-back code runs.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;
using VelmeTro.GUI;
using TaldeVel;
using SoftwarePatterns;
using VelmeTro.General;
using CommonDataStructures.ROIs;
using LASLife.GUI;
using ResLibrary;
using GUISubject;

namespace LASLife.Forms
{
	/// <summary>
	/// Dialog for editing the properties of a ROI.
	/// </summary>
	public class FormROIProperties : LMSForm
	{

        private System.ComponentModel.Container components;

        /// <summary>
        /// Working copy of the ROI color; the constructor replaces this default with ROIColor, and
        /// it reaches the ROI only in the OK handler.
        /// </summary>
        private Color m_Color = Color.Red;
        private Font m_TextFont = new Font("Arial", 10);
        private ROI m_ROI;

        private System.Windows.Forms.FontDialog m_FontDialog;
        private RALVONOColorDialog m_ColorDialog;
        private LMSButton ralvonoButtonOK;
        private LMSButton ralvonoButtonCancel;
        private LMSButton ralvonoButtonFont;
        private RALVONOTextBox ralvonoTextBoxName;
        private LMSButton ralvonoButtonColor;
        private VelmeTro.GUI.LMSLabel ralvonoLabelUnit;
        private VelmeTro.GUI.LMSLabel ralvonoLabelName;
        private RALVONOTextBox ralvonoTextBoxHight;
        private VelmeTro.GUI.LMSLabel ralvonoLabelHightUnit;
        private VelmeTro.GUI.LMSLabel ralvonoLabelLengthWidthUnit;
        private VelmeTro.GUI.LMSLabel ralvonoLabelLengthWidthName;
        private RALVONOTextBox ralvonoTextBoxLengthWidth;
        private VelmeTro.GUI.LMSLabel ralvonoLabelHightName;

        /// <summary>
        /// Size texts exactly as first shown ("0.000" format); ResetWidthAndHight compares the
        /// boxes against them to tell which field was edited. They stay empty for types that do not
        /// fill the size fields.
        /// </summary>
        private string m_WidthLengthInitString = "";
        private string m_HeightInitString = "";

		#region Constructor

        public FormROIProperties(CommonDataStructures.ROIs.ROI roi)
		{
            m_ROI = roi;
			// The designer defaults set here (texts, "Width:", "Height:") are overwritten below
			// according to the ROI type.
			InitializeComponent();

            try
            {
                this.ralvonoButtonFont.Hide();
                this.ralvonoButtonCancel.Text = ResObj.Instance.GetString("ID_FormAnnDate_Cancel");
                this.ralvonoButtonOK.Text = ResObj.Instance.GetString("ID_FormAnnDate_OK");
                this.ralvonoButtonColor.Text = ResObj.Instance.GetString("ID_FormROIProperties_Color");
                this.ralvonoButtonFont.Text = ResObj.Instance.GetString("ID_FormROIProperties_Font");

                bool showWidthLength = false;
                bool showHeight = false;

                // Bit test: true if either the scale-bar or the distance-bar flag is set.
                if ((m_ROI.ROIType & (TaldeVel.EROIType.eROIScaleBar | TaldeVel.EROIType.eROIDistanceBar)) != 0)
                {
                    this.Text = ResObj.Instance.GetString("ID_FormROIProperties_ScalebarProperties");
                    this.ralvonoLabelName.Text = ResObj.Instance.GetString("ID_FormROIProperties_Length");
                    this.ralvonoLabelUnit.Text = ResObj.Instance.GetString("ID_FormROIProperties_Unit");
                    this.ralvonoTextBoxName.TextAlign = HorizontalAlignment.Right;
                    // Uses the default number format, not "0.000", so a 5e-6 length shows as "5".
                    this.ralvonoTextBoxName.Text = (CalculateROILength(m_ROI) * 1e6).ToString();
                    this.ralvonoButtonColor.Show();
                    
                }
                else
                {
                    this.Text = ResObj.Instance.GetString("ID_FormROIProperties_ROIProperties");
                    this.ralvonoLabelName.Text = ResObj.Instance.GetString("ID_FormROIProperties_Name");
                    this.ralvonoLabelUnit.Text = "";
                    this.ralvonoTextBoxName.TextAlign = HorizontalAlignment.Left;
                    this.ralvonoTextBoxName.Text = m_ROI.Name;

                    if ((m_ROI.ROIType & (TaldeVel.EROIType.eROIRectangle | TaldeVel.EROIType.eROIEllipse | TaldeVel.EROIType.eROIPolygon)) != 0)
                    {
                        showWidthLength = true;
                        showHeight = true;
                        double width = 0;
                        double height = 0;
                        // Example: initial x bounds spanning 2e-6 with XScale 1.25 give width
                        // 2.5e-6, shown as "2.500".
                        CalculateROIWidthAndHight(m_ROI, ref width, ref height);
                        m_WidthLengthInitString = (width * 1e6).ToString("0.000");
                        m_HeightInitString = (height * 1e6).ToString("0.000");
                        this.ralvonoTextBoxLengthWidth.Text = m_WidthLengthInitString;
                        this.ralvonoTextBoxHight.Text = m_HeightInitString;
                    }

                    // Not an else-if: if a line flag is set together with a shape flag, this block
                    // overwrites the shape values and relabels the fields.
                    if ((m_ROI.ROIType & (TaldeVel.EROIType.eROILine)) != 0)
                    {
                        showWidthLength = true;
                        showHeight = true;
                        m_WidthLengthInitString = (CalculateROILength(m_ROI) * 1e6).ToString("0.000");
                        // For lines the second box holds LineWidth, not a transformed height.
                        m_HeightInitString = (m_ROI.LineWidth * 1e6).ToString("0.000");
                        this.ralvonoTextBoxLengthWidth.Text = m_WidthLengthInitString;
                        this.ralvonoTextBoxHight.Text = m_HeightInitString;
                        this.ralvonoLabelLengthWidthName.Text = ResObj.Instance.GetString("ID_FormROIProperties_Length");
                        this.ralvonoLabelHightName.Text = ResObj.Instance.GetString("ID_FormROIProperties_Width");
                    }

                }

                // Fields stay hidden for scale bars and for types matching neither flag group.
                this.ralvonoTextBoxLengthWidth.Visible = showWidthLength;
                this.ralvonoLabelLengthWidthName.Visible = showWidthLength;
                this.ralvonoLabelLengthWidthUnit.Visible = showWidthLength;

                this.ralvonoTextBoxHight.Visible = showHeight;
                this.ralvonoLabelHightName.Visible = showHeight;
                this.ralvonoLabelHightUnit.Visible = showHeight;

			}
			catch (Exception e)
			{
                // A failure during setup is traced and the dialog still opens with whatever was
                // filled in before the exception.
                DebugTracer tracer = new DebugTracer();
				tracer.Write(e);	
				tracer.Trace();
			}


            this.ralvonoButtonFont.Enabled = false;
            // Read after the try block, so the color is initialised even when setup threw.
            m_Color = m_ROI.ROIColor;
        
		}
		#endregion

		#region Dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Child controls are released only on an explicit Dispose, not from the finalizer
			// path.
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

		#region Windows Form Designer generated code

        /// <summary>
        /// Lays out fixed positions and designer defaults; the constructor replaces the captions
        /// afterwards.
        /// </summary>
        private void InitializeComponent()
        {
            this.ralvonoTextBoxName = new VelmeTro.GUI.RALVONOTextBox();
            this.ralvonoButtonFont = new VelmeTro.GUI.LMSButton();
            this.ralvonoButtonColor = new VelmeTro.GUI.LMSButton();
            this.m_FontDialog = new System.Windows.Forms.FontDialog();
            this.m_ColorDialog = new VelmeTro.GUI.RALVONOColorDialog();
            this.ralvonoButtonOK = new VelmeTro.GUI.LMSButton();
            this.ralvonoButtonCancel = new VelmeTro.GUI.LMSButton();
            this.ralvonoLabelName = new VelmeTro.GUI.LMSLabel();
            this.ralvonoLabelUnit = new VelmeTro.GUI.LMSLabel();
            this.ralvonoLabelLengthWidthUnit = new VelmeTro.GUI.LMSLabel();
            this.ralvonoLabelLengthWidthName = new VelmeTro.GUI.LMSLabel();
            this.ralvonoTextBoxLengthWidth = new VelmeTro.GUI.RALVONOTextBox();
            this.ralvonoLabelHightUnit = new VelmeTro.GUI.LMSLabel();
            this.ralvonoLabelHightName = new VelmeTro.GUI.LMSLabel();
            this.ralvonoTextBoxHight = new VelmeTro.GUI.RALVONOTextBox();
            this.SuspendLayout();
            // 
            // MinimizeBtnBox
            // 
            this.MinimizeBtnBox.Location = new System.Drawing.Point(265, 5);
            this.MinimizeBtnBox.Name = "MinimizeBtnBox";
            // 
            // MaximizeBtnBox
            // 
            this.MaximizeBtnBox.Location = new System.Drawing.Point(282, 5);
            this.MaximizeBtnBox.Name = "MaximizeBtnBox";
            // 
            // CloseBtnBox
            // 
            this.CloseBtnBox.Location = new System.Drawing.Point(299, 5);
            this.CloseBtnBox.Name = "CloseBtnBox";
            // 
            // ralvonoTextBoxName
            // 
            this.ralvonoTextBoxName.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ralvonoTextBoxName.AutoSubmit = false;
            this.ralvonoTextBoxName.BackColor = System.Drawing.Color.White;
            this.ralvonoTextBoxName.Border = true;
            this.ralvonoTextBoxName.BorderColorBottom = System.Drawing.Color.FromArgb(((int) (((byte) (127)))), ((int) (((byte) (128)))), ((int) (((byte) (128)))));
            this.ralvonoTextBoxName.BorderColorTop = System.Drawing.Color.FromArgb(((int) (((byte) (35)))), ((int) (((byte) (39)))), ((int) (((byte) (46)))));
            this.ralvonoTextBoxName.Font = new System.Drawing.Font("Arial", 8F);
            this.ralvonoTextBoxName.ForeColor = System.Drawing.Color.Black;
            this.ralvonoTextBoxName.RALVONOContextMenu = null;
            this.ralvonoTextBoxName.Location = new System.Drawing.Point(72, 32);
            this.ralvonoTextBoxName.Name = "ralvonoTextBoxName";
            this.ralvonoTextBoxName.Size = new System.Drawing.Size(200, 20);
            this.ralvonoTextBoxName.SubmitInterval = 2000;
            this.ralvonoTextBoxName.TabIndex = 7;
            this.ralvonoTextBoxName.Text = "";
            // 
            // ralvonoButtonFont
            // 
            this.ralvonoButtonFont.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.ralvonoButtonFont.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (212)))), ((int) (((byte) (211)))), ((int) (((byte) (204)))));
            this.ralvonoButtonFont.CornerType = VelmeTro.GUI.RoundedCorner.Diag_Losung;
            this.ralvonoButtonFont.FixAlignment = true;
            this.ralvonoButtonFont.FixButtonSize = VelmeTro.GUI.ButtonSize.Small;
            this.ralvonoButtonFont.Font = new System.Drawing.Font("UniversCond", 8F);
            this.ralvonoButtonFont.ForeColor = System.Drawing.Color.FromArgb(((int) (((byte) (255)))), ((int) (((byte) (255)))), ((int) (((byte) (255)))));
            this.ralvonoButtonFont.RALVONOContextMenu = null;
            this.ralvonoButtonFont.Location = new System.Drawing.Point(176, 64);
            this.ralvonoButtonFont.Name = "ralvonoButtonFont";
            this.ralvonoButtonFont.SecondTextLine = "";
            this.ralvonoButtonFont.Size = new System.Drawing.Size(88, 25);
            this.ralvonoButtonFont.TabIndex = 8;
            this.ralvonoButtonFont.Text = "Font...";
            this.ralvonoButtonFont.Valid = false;
            this.ralvonoButtonFont.Click += new System.EventHandler(this.ralvonoButtonFont_Click);
            // 
            // ralvonoButtonColor
            // 
            this.ralvonoButtonColor.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.ralvonoButtonColor.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (212)))), ((int) (((byte) (211)))), ((int) (((byte) (204)))));
            this.ralvonoButtonColor.CornerType = VelmeTro.GUI.RoundedCorner.Diag_Losung;
            this.ralvonoButtonColor.FixAlignment = true;
            this.ralvonoButtonColor.FixButtonSize = VelmeTro.GUI.ButtonSize.Small;
            this.ralvonoButtonColor.Font = new System.Drawing.Font("UniversCond", 8F);
            this.ralvonoButtonColor.ForeColor = System.Drawing.Color.FromArgb(((int) (((byte) (255)))), ((int) (((byte) (255)))), ((int) (((byte) (255)))));
            this.ralvonoButtonColor.RALVONOContextMenu = null;
            this.ralvonoButtonColor.Location = new System.Drawing.Point(80, 64);
            this.ralvonoButtonColor.Name = "ralvonoButtonColor";
            this.ralvonoButtonColor.SecondTextLine = "";
            this.ralvonoButtonColor.Size = new System.Drawing.Size(88, 25);
            this.ralvonoButtonColor.TabIndex = 9;
            this.ralvonoButtonColor.Text = "Color...";
            this.ralvonoButtonColor.Valid = false;
            this.ralvonoButtonColor.Click += new System.EventHandler(this.ralvonoButtonColor_Click);
            // 
            // m_ColorDialog
            // 
            this.m_ColorDialog.Color = System.Drawing.Color.Black;
            // 
            // ralvonoButtonOK
            // 
            this.ralvonoButtonOK.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.ralvonoButtonOK.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (212)))), ((int) (((byte) (211)))), ((int) (((byte) (204)))));
            this.ralvonoButtonOK.CornerType = VelmeTro.GUI.RoundedCorner.Diag_Losung;
            this.ralvonoButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ralvonoButtonOK.FixAlignment = true;
            this.ralvonoButtonOK.FixButtonSize = VelmeTro.GUI.ButtonSize.Small;
            this.ralvonoButtonOK.Font = new System.Drawing.Font("UniversCond", 8F);
            this.ralvonoButtonOK.ForeColor = System.Drawing.Color.FromArgb(((int) (((byte) (255)))), ((int) (((byte) (255)))), ((int) (((byte) (255)))));
            this.ralvonoButtonOK.RALVONOContextMenu = null;
            this.ralvonoButtonOK.Location = new System.Drawing.Point(152, 192);
            this.ralvonoButtonOK.Name = "ralvonoButtonOK";
            this.ralvonoButtonOK.SecondTextLine = "";
            this.ralvonoButtonOK.Size = new System.Drawing.Size(73, 25);
            this.ralvonoButtonOK.TabIndex = 10;
            this.ralvonoButtonOK.Text = "OK";
            this.ralvonoButtonOK.Valid = false;
            this.ralvonoButtonOK.Click += new System.EventHandler(this.ralvonoButtonOK_Click);
            // 
            // ralvonoButtonCancel
            // 
            this.ralvonoButtonCancel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.ralvonoButtonCancel.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (212)))), ((int) (((byte) (211)))), ((int) (((byte) (204)))));
            this.ralvonoButtonCancel.CornerType = VelmeTro.GUI.RoundedCorner.Diag_Losung;
            this.ralvonoButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ralvonoButtonCancel.FixAlignment = true;
            this.ralvonoButtonCancel.FixButtonSize = VelmeTro.GUI.ButtonSize.Small;
            this.ralvonoButtonCancel.Font = new System.Drawing.Font("UniversCond", 8F);
            this.ralvonoButtonCancel.ForeColor = System.Drawing.Color.FromArgb(((int) (((byte) (255)))), ((int) (((byte) (255)))), ((int) (((byte) (255)))));
            this.ralvonoButtonCancel.RALVONOContextMenu = null;
            this.ralvonoButtonCancel.Location = new System.Drawing.Point(232, 192);
            this.ralvonoButtonCancel.Name = "ralvonoButtonCancel";
            this.ralvonoButtonCancel.SecondTextLine = "";
            this.ralvonoButtonCancel.Size = new System.Drawing.Size(73, 25);
            this.ralvonoButtonCancel.TabIndex = 11;
            this.ralvonoButtonCancel.Text = "Cancel";
            this.ralvonoButtonCancel.Valid = false;
            // 
            // ralvonoLabelName
            // 
            this.ralvonoLabelName.Font = new System.Drawing.Font("UniversCond", 8F);
            this.ralvonoLabelName.RALVONOContextMenu = null;
            this.ralvonoLabelName.Location = new System.Drawing.Point(16, 36);
            this.ralvonoLabelName.Name = "ralvonoLabelName";
            this.ralvonoLabelName.Size = new System.Drawing.Size(48, 16);
            this.ralvonoLabelName.TabIndex = 12;
            this.ralvonoLabelName.Text = "Name:";
            // 
            // ralvonoLabelUnit
            // 
            this.ralvonoLabelUnit.Font = new System.Drawing.Font("UniversCond", 8F);
            this.ralvonoLabelUnit.RALVONOContextMenu = null;
            this.ralvonoLabelUnit.Location = new System.Drawing.Point(280, 36);
            this.ralvonoLabelUnit.Name = "ralvonoLabelUnit";
            this.ralvonoLabelUnit.Size = new System.Drawing.Size(24, 16);
            this.ralvonoLabelUnit.TabIndex = 13;
            this.ralvonoLabelUnit.Text = "µm";
            // 
            // ralvonoLabelLengthWidthUnit
            // 
            this.ralvonoLabelLengthWidthUnit.Font = new System.Drawing.Font("UniversCond", 8F);
            this.ralvonoLabelLengthWidthUnit.RALVONOContextMenu = null;
            this.ralvonoLabelLengthWidthUnit.Location = new System.Drawing.Point(280, 112);
            this.ralvonoLabelLengthWidthUnit.Name = "ralvonoLabelLengthWidthUnit";
            this.ralvonoLabelLengthWidthUnit.Size = new System.Drawing.Size(24, 16);
            this.ralvonoLabelLengthWidthUnit.TabIndex = 16;
            this.ralvonoLabelLengthWidthUnit.Text = "µm";
            // 
            // ralvonoLabelLengthWidthName
            // 
            this.ralvonoLabelLengthWidthName.Font = new System.Drawing.Font("UniversCond", 8F);
            this.ralvonoLabelLengthWidthName.RALVONOContextMenu = null;
            this.ralvonoLabelLengthWidthName.Location = new System.Drawing.Point(160, 112);
            this.ralvonoLabelLengthWidthName.Name = "ralvonoLabelLengthWidthName";
            this.ralvonoLabelLengthWidthName.Size = new System.Drawing.Size(44, 16);
            this.ralvonoLabelLengthWidthName.TabIndex = 15;
            this.ralvonoLabelLengthWidthName.Text = "Width:";
            this.ralvonoLabelLengthWidthName.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // ralvonoTextBoxLengthWidth
            // 
            this.ralvonoTextBoxLengthWidth.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ralvonoTextBoxLengthWidth.AutoSubmit = false;
            this.ralvonoTextBoxLengthWidth.BackColor = System.Drawing.Color.White;
            this.ralvonoTextBoxLengthWidth.Border = true;
            this.ralvonoTextBoxLengthWidth.BorderColorBottom = System.Drawing.Color.FromArgb(((int) (((byte) (127)))), ((int) (((byte) (128)))), ((int) (((byte) (128)))));
            this.ralvonoTextBoxLengthWidth.BorderColorTop = System.Drawing.Color.FromArgb(((int) (((byte) (35)))), ((int) (((byte) (39)))), ((int) (((byte) (46)))));
            this.ralvonoTextBoxLengthWidth.Font = new System.Drawing.Font("Arial", 8F);
            this.ralvonoTextBoxLengthWidth.ForeColor = System.Drawing.Color.Black;
            this.ralvonoTextBoxLengthWidth.RALVONOContextMenu = null;
            this.ralvonoTextBoxLengthWidth.Location = new System.Drawing.Point(208, 108);
            this.ralvonoTextBoxLengthWidth.Name = "ralvonoTextBoxLengthWidth";
            this.ralvonoTextBoxLengthWidth.Size = new System.Drawing.Size(64, 20);
            this.ralvonoTextBoxLengthWidth.SubmitInterval = 2000;
            this.ralvonoTextBoxLengthWidth.TabIndex = 14;
            this.ralvonoTextBoxLengthWidth.Text = "";
            // 
            // ralvonoLabelHightUnit
            // 
            this.ralvonoLabelHightUnit.Font = new System.Drawing.Font("UniversCond", 8F);
            this.ralvonoLabelHightUnit.RALVONOContextMenu = null;
            this.ralvonoLabelHightUnit.Location = new System.Drawing.Point(280, 144);
            this.ralvonoLabelHightUnit.Name = "ralvonoLabelHightUnit";
            this.ralvonoLabelHightUnit.Size = new System.Drawing.Size(24, 16);
            this.ralvonoLabelHightUnit.TabIndex = 19;
            this.ralvonoLabelHightUnit.Text = "µm";
            // 
            // ralvonoLabelHightName
            // 
            this.ralvonoLabelHightName.Font = new System.Drawing.Font("UniversCond", 8F);
            this.ralvonoLabelHightName.RALVONOContextMenu = null;
            this.ralvonoLabelHightName.Location = new System.Drawing.Point(160, 144);
            this.ralvonoLabelHightName.Name = "ralvonoLabelHightName";
            this.ralvonoLabelHightName.Size = new System.Drawing.Size(44, 16);
            this.ralvonoLabelHightName.TabIndex = 18;
            this.ralvonoLabelHightName.Text = "Height:";
            this.ralvonoLabelHightName.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // ralvonoTextBoxHight
            // 
            this.ralvonoTextBoxHight.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ralvonoTextBoxHight.AutoSubmit = false;
            this.ralvonoTextBoxHight.BackColor = System.Drawing.Color.White;
            this.ralvonoTextBoxHight.Border = true;
            this.ralvonoTextBoxHight.BorderColorBottom = System.Drawing.Color.FromArgb(((int) (((byte) (127)))), ((int) (((byte) (128)))), ((int) (((byte) (128)))));
            this.ralvonoTextBoxHight.BorderColorTop = System.Drawing.Color.FromArgb(((int) (((byte) (35)))), ((int) (((byte) (39)))), ((int) (((byte) (46)))));
            this.ralvonoTextBoxHight.Font = new System.Drawing.Font("Arial", 8F);
            this.ralvonoTextBoxHight.ForeColor = System.Drawing.Color.Black;
            this.ralvonoTextBoxHight.RALVONOContextMenu = null;
            this.ralvonoTextBoxHight.Location = new System.Drawing.Point(208, 140);
            this.ralvonoTextBoxHight.Name = "ralvonoTextBoxHight";
            this.ralvonoTextBoxHight.Size = new System.Drawing.Size(64, 20);
            this.ralvonoTextBoxHight.SubmitInterval = 2000;
            this.ralvonoTextBoxHight.TabIndex = 17;
            this.ralvonoTextBoxHight.Text = "";
            // 
            // FormROIProperties
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(320, 236);
            this.Controls.Add(this.ralvonoLabelHightUnit);
            this.Controls.Add(this.ralvonoLabelHightName);
            this.Controls.Add(this.ralvonoTextBoxHight);
            this.Controls.Add(this.ralvonoLabelLengthWidthUnit);
            this.Controls.Add(this.ralvonoLabelLengthWidthName);
            this.Controls.Add(this.ralvonoTextBoxLengthWidth);
            this.Controls.Add(this.ralvonoLabelUnit);
            this.Controls.Add(this.ralvonoLabelName);
            this.Controls.Add(this.ralvonoButtonCancel);
            this.Controls.Add(this.ralvonoButtonOK);
            this.Controls.Add(this.ralvonoButtonColor);
            this.Controls.Add(this.ralvonoButtonFont);
            this.Controls.Add(this.ralvonoTextBoxName);
            this.FontCaption = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MaximizeBox = false;
            this.MaximizeButton = false;
            this.MinimizeBox = false;
            this.MinimizeButton = false;
            this.MinimumSize = new System.Drawing.Size(208, 152);
            this.Name = "FormROIProperties";
            this.Resizeable = false;
            this.Shadow = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ROI Properties";
            this.Controls.SetChildIndex(this.ralvonoTextBoxName, 0);
            this.Controls.SetChildIndex(this.MinimizeBtnBox, 0);
            this.Controls.SetChildIndex(this.MaximizeBtnBox, 0);
            this.Controls.SetChildIndex(this.ralvonoButtonFont, 0);
            this.Controls.SetChildIndex(this.ralvonoButtonColor, 0);
            this.Controls.SetChildIndex(this.ralvonoButtonOK, 0);
            this.Controls.SetChildIndex(this.ralvonoButtonCancel, 0);
            this.Controls.SetChildIndex(this.ralvonoLabelName, 0);
            this.Controls.SetChildIndex(this.ralvonoLabelUnit, 0);
            this.Controls.SetChildIndex(this.CloseBtnBox, 0);
            this.Controls.SetChildIndex(this.ralvonoTextBoxLengthWidth, 0);
            this.Controls.SetChildIndex(this.ralvonoLabelLengthWidthName, 0);
            this.Controls.SetChildIndex(this.ralvonoLabelLengthWidthUnit, 0);
            this.Controls.SetChildIndex(this.ralvonoTextBoxHight, 0);
            this.Controls.SetChildIndex(this.ralvonoLabelHightName, 0);
            this.Controls.SetChildIndex(this.ralvonoLabelHightUnit, 0);
            this.ResumeLayout(false);

        }

		#endregion

        private double CalculateROILength(ROI roi)
        {
            float length = 0;

            // Uses the bounding rectangle of the transformed ROI, so the length is its diagonal.
            // Example: 3e-6 by 4e-6 gives 5e-6. A rectangle with zero height or width takes the
            // other side directly.
            RectangleF boundingRect = roi.TransformedBounds.BoundingRect;
            if (boundingRect.Height == 0)
            {
                length = boundingRect.Width;
            }
            else if (boundingRect.Width == 0)
            {
                length = boundingRect.Height;
            }
            else
            {
                length = (float)System.Math.Sqrt(System.Math.Pow(boundingRect.Width, 2) + System.Math.Pow(boundingRect.Height, 2));
            }

            // Rounds to nine decimals by adding 0.5 and truncating; length * 1e9 must fit in an
            // int for this to hold.
            return (((int)(length * 1e9 + 0.5)) / 1e9);
        }

        /// <summary>
        /// Calculates length between two points.
        /// </summary>
        private double GetTransformedLength(ROI roi, PointF P1, PointF P2)
        {
            double ret;
            double xDif;
            double yDif;

            PointF[] points = new PointF[2];
            points[0] = P1;
            points[1] = P2;

            // The two points are mapped through the ROI's current transformation, so rotation and
            // scaling both affect the distance.
            Matrix matrix = roi.Transformation.CreateMatrix();
            matrix.TransformPoints(points);
            xDif = points[1].X - points[0].X;
            yDif = points[1].Y - points[0].Y;
            ret = System.Math.Sqrt(xDif * xDif + yDif * yDif);

            return ret;
        }

        /// <summary>
        /// Calculates the transformed width and height of the ROI.
        /// </summary>
        private void CalculateROIWidthAndHight(ROI roi, ref double Width, ref double Height)
        {
            // Width is measured along a segment from XBounds.Min to XBounds.Max on the x axis, and
            // height along one on the y axis, both in untransformed coordinates. Example: x bounds
            // -1 to 1 with XScale 2 give width 4.
            PointF P1 = new PointF(roi.InitialBounds.XBounds.Min, 0);
            PointF P2 = new PointF(roi.InitialBounds.XBounds.Max, 0);
            PointF P3 = new PointF(0, roi.InitialBounds.YBounds.Min);
            PointF P4 = new PointF(0, roi.InitialBounds.YBounds.Max);

            Width = GetTransformedLength(roi, P1, P2);
            Height = GetTransformedLength(roi, P3, P4);
        }

        private void ralvonoButtonColor_Click(object sender, System.EventArgs e)
        {
            // Seeds the picker with the current choice; a cancelled picker leaves m_Color as it
            // was.
            m_ColorDialog.Color = m_Color;
            if (m_ColorDialog.ShowDialog(GUISubjectNode.Instance.HelpURL) == DialogResult.OK)
            {
                m_Color = m_ColorDialog.Color;
            }
        }

        private void ralvonoButtonFont_Click(object sender, System.EventArgs e)
        {
            m_FontDialog.Font = m_TextFont;
            DialogResult result = m_FontDialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                m_TextFont = m_FontDialog.Font;
            }
        }

        private void ResetWidthAndHight()
        {
            try
            {
                
                // Plain text comparison. Retyping "2.500" as "2.5" counts as a change, but the
                // resulting ratio is about 1.
                bool resetWidth = (m_WidthLengthInitString.CompareTo(ralvonoTextBoxLengthWidth.Text) != 0);
                bool resetHeight = (m_HeightInitString.CompareTo(ralvonoTextBoxHight.Text) != 0);
                // Both boxes are parsed even if only one changed; a parse failure is caught below
                // and leaves the transformation as it was.
                if (!resetWidth && !resetHeight) return;
                double newWidth = (double.Parse(ralvonoTextBoxLengthWidth.Text) / 1e6);
                double newHeight = (double.Parse(ralvonoTextBoxHight.Text) / 1e6);

                double oldWidth = 0;
                double oldHeight = 0;
                CalculateROIWidthAndHight(m_ROI, ref oldWidth, ref oldHeight);

                double wedgedRatio = 1;
                double hightRatio = 1;

                // A zero old dimension keeps the ratio at 1, so it cannot divide by zero. Example:
                // old 2e-6, new text "3.000" give ratio 1.5 on XScale.
                if (oldWidth != 0)
                {
                    if (resetWidth)
                    {
                        wedgedRatio = newWidth / oldWidth;
                    }
                }

                if (oldHeight != 0)
                {
                    if (resetHeight)
                    {
                        hightRatio = newHeight / oldHeight;
                    }
                }

                // Only the two scale factors are changed, and the modified transformation is
                // assigned back to the ROI.
                TaldeVel.ROITransformation transformation = m_ROI.Transformation;
                transformation.Scaling.XScale *= (float)wedgedRatio;
                transformation.Scaling.YScale *= (float)hightRatio;
                m_ROI.Transformation = transformation;
            }
            catch (Exception e)
            {
                DebugTracer tracer = new DebugTracer();
                tracer.Write(e);
                tracer.Trace();
            }
        }

        private void ResetLength()
        {
            try
            {
                // Set before the length is parsed, so a bad length entry still leaves the new line
                // width applied.
                m_ROI.LineWidth = (float)(double.Parse(ralvonoTextBoxHight.Text) / 1e6);
                double oldLength = CalculateROILength(m_ROI);
                double newLength = 0;
                newLength = (double.Parse(ralvonoTextBoxLengthWidth.Text) / 1e6);

                // Unlike ResetWidthAndHight, this does not check for edits: the length is always
                // recomputed. A ratio near 1 results when the text is unchanged.
                double ratio = 1;
                if (oldLength != 0)
                {
                    ratio = newLength / oldLength;
                }

                TaldeVel.ROITransformation transformation = m_ROI.Transformation;
                // Both axes scale by the same ratio, so the line's direction is preserved.
                // Example: old 4e-6 and new "8.000" double XScale and YScale.
                transformation.Scaling.XScale *= (float)ratio;
                transformation.Scaling.YScale *= (float)ratio;
                m_ROI.Transformation = transformation;
            }
            catch (Exception e)
            {
                DebugTracer tracer = new DebugTracer();
                tracer.Write(e);
                tracer.Trace();
            }
        }

        private void ralvonoButtonOK_Click(object sender, System.EventArgs e)
        {
            // The color is applied first, whatever the ROI type.
            m_ROI.ROIColor = m_Color;
            
            if ((m_ROI.ROIType & (TaldeVel.EROIType.eROIScaleBar | TaldeVel.EROIType.eROIDistanceBar)) != 0)
            {
                double oldLength = CalculateROILength(m_ROI);
                double newLength = 0;                
                try
                {
                    // On a scale bar the name box holds the length in µm.
                    newLength = (double.Parse(ralvonoTextBoxName.Text) / 1e6);
                }
                catch
                {
                    string message = "Input string was not in a correct format.\r\n";
                    RALVONOMessageBox.Show(message);
                    // Invalid input falls back to the old length, which gives ratio 1, so only the
                    // color changes.
                    newLength = oldLength;
                }

                double ratio = 1;
                if (oldLength != 0)
                {
                    ratio = newLength / oldLength;
                }
                else
                {
                    ratio = 1;
                }
                TaldeVel.ROITransformation transformation = m_ROI.Transformation;
                transformation.Scaling.XScale *= (float)ratio;
                transformation.Scaling.YScale *= (float)ratio;
                // The transform type is set to SCALE before the rescaled transformation is
                // assigned.
                m_ROI.ROITransformType = EROITransformationType.SCALE;
                m_ROI.Transformation = transformation;
            }
            else
            {
                m_ROI.Name = ralvonoTextBoxName.Text;
            }

            // Runs after the name or length step; each flag group is tested on its own.
            if ((m_ROI.ROIType & (TaldeVel.EROIType.eROIRectangle | TaldeVel.EROIType.eROIEllipse | TaldeVel.EROIType.eROIPolygon)) != 0)
            {
                ResetWidthAndHight();
            }

            if ((m_ROI.ROIType & TaldeVel.EROIType.eROILine) != 0)
            {
                ResetLength();
            }           

            // Called once, after every write-back step above.
            SubjectManager.Update();
         }
	}
}
