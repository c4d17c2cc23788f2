/*
 * Runs a dialog where the user picks where an annotation docks (one of six positions), its text
 * colour, its background colour or a transparent background, and its font size. Public properties
 * push values into the controls, and the control event handlers write the user's choices back into
 * the same state. That state is m_annotationPosition, m_fontSize and the Color of the two colour
 * dialogs. AnnotationInfo bundles the four values in and out in one object. The constructor sets
 * the defaults: white text on black, font size 12, top-left position.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using VelmeTro.GUI;
using ImageConversion.Markers;
using GUISubject.ParameterSafes;

namespace LASLife.Forms
{
    public class FormConfigureMarkerEntry : LMSForm
    {
        private LMSButton lmsButton2;
        private LMSPictureBox ColourPatch;
        private System.ComponentModel.Container components;
        private LMSButton btnChooseColour;
        /// <summary>
        /// The Color of these two dialogs is the stored text and background colour, so the colour
        /// getters read them directly.
        /// </summary>
        private RALVONOColorDialog m_ColorDialog;
        private RALVONOColorDialog m_BackColorDialog;
        private RALVONOFrameLabel lmsFrameLabel1;
        private LMSRadioButton BottomRightPos;
        private LMSRadioButton BotomMiddlePos;
        private LMSRadioButton BottomLeftPos;
        private LMSRadioButton TopRightPos;
        private LMSRadioButton TopMiddlePos;
        private LMSRadioButton TopLeftPos;
        private LMSPictureBox BackgroundColorPatch;
        private LMSButton backgroundButton1;
        private LMSCheckBox boxTranspBackgr;
        private LMSComboBox m_ComboBoxDriveList;
        /// <summary>
        /// The font size is kept here because the combo box shows only even sizes from 8 to 400.
        /// </summary>
        private int m_fontSize;
        /// <summary>
        /// Holds the last opaque background colour (black at construction). Unchecking the
        /// transparency box restores it.
        /// </summary>
        private Color m_SaveBackGroundColor;
        private System.Windows.Forms.Label m_labelFontSize;

        /// <summary>
        /// use this colour in the setter, if you wnat also to set COntrol.BackColor
        /// </summary>
        public Color AnnotationColor
        {
            get { return m_ColorDialog.Color; }
            // The swatch is refreshed from the dialog after the dialog is assigned, so both always
            // show the same colour.
            set
            {
                m_ColorDialog.Color = value;
                ColourPatch.BackColor = m_ColorDialog.Color;
            }
        }

        public Color BackgroundColor
        {
            get
            {
                return m_BackColorDialog.Color;
            }
            // Only the transparent case touches the checkbox. Checking it runs
            // boxTranspBackgr_CheckedChanged, which sets Transparent again. An opaque value leaves
            // the checkbox and m_SaveBackGroundColor as they were.
            set
            {
                m_BackColorDialog.Color = value;
                BackgroundColorPatch.BackColor = m_BackColorDialog.Color;
                if (m_BackColorDialog.Color == Color.Transparent)
                {
                    boxTranspBackgr.Checked = true;
                }
            }
        }

        public int FontSize
        {
            get
            {
                return m_fontSize;
            }
            // Stores the raw value, then selects the matching combo entry. If selecting raises
            // SelectedIndexChanged, the handler overwrites m_fontSize with the listed even size,
            // so 13 becomes 12.
            set
            {
                m_fontSize = value;
                GetComboBoxIndexFromFontSize(value);
            }
        }
        private MarkerEntryDockingLocations m_annotationPosition;
        
        public MarkerEntryDockingLocations AnnotationPosition
        {
            get { return m_annotationPosition; }
            // Sets Checked on all six radio buttons so exactly the matching one is ticked. A value
            // outside the six leaves none ticked but is still stored.
            set
            {
                m_annotationPosition = value;
                BottomRightPos.Checked = (m_annotationPosition == MarkerEntryDockingLocations.BottomRight);
                BotomMiddlePos.Checked = (m_annotationPosition == MarkerEntryDockingLocations.BottomMiddle);
                BottomLeftPos.Checked = (m_annotationPosition == MarkerEntryDockingLocations.BottomLeft);
                TopRightPos.Checked = (m_annotationPosition == MarkerEntryDockingLocations.TopRight);
                TopMiddlePos.Checked = (m_annotationPosition == MarkerEntryDockingLocations.TopMiddle);
                TopLeftPos.Checked = (m_annotationPosition == MarkerEntryDockingLocations.TopLeft);
            }
        }
        /// <summary>
        /// Each read builds a new object from the current fields, with the first argument fixed to
        /// true. The setter goes through the individual property setters so the controls update
        /// too.
        /// </summary>
        public GUISubject.ParameterSafes.ParameterSafe_ImageExport.AnnotationInfo AnnotationInfo
        {
            get 
            { 
                return new GUISubject.ParameterSafes.ParameterSafe_ImageExport.AnnotationInfo(true, m_annotationPosition, m_ColorDialog.Color, m_BackColorDialog.Color,m_fontSize); 
            }
            set 
            {
                AnnotationColor = value.Color;
                AnnotationPosition = value.Position;
                BackgroundColor = value.BackColor;
                FontSize = value.FontSize;
            }
        }

        public FormConfigureMarkerEntry()
        {
       	
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // The combo must be filled before anything selects an index in it; index 2 maps to
            // size 12, matching the default set below.
            FillComboBoxWithFontSizes();
            m_BackColorDialog.Color = System.Drawing.Color.Black;
            BackgroundColorPatch.BackColor = m_BackColorDialog.Color;
            
            // InitializeComponent starts both dialogs at black; the text colour is overridden to
            // white here.
            m_ColorDialog.Color = System.Drawing.Color.White;
            ColourPatch.BackColor = m_ColorDialog.Color;
            m_SaveBackGroundColor = m_BackColorDialog.Color;
            

            m_fontSize = 12; // default
            this.StartPosition = FormStartPosition.CenterScreen;
            // Ticking this runs TopLeftPos_CheckedChanged, which sets m_annotationPosition to
            // TopLeft.
            TopLeftPos.Checked = true;
            // These replace the designer captions with localized strings.
            BottomRightPos.Text = ResLibrary.ResObj.Instance.GetString("ID_ExportAnnotateBotRight");
            BotomMiddlePos.Text = ResLibrary.ResObj.Instance.GetString("ID_ExportAnnotateBotMid");
            BottomLeftPos.Text = ResLibrary.ResObj.Instance.GetString("ID_ExportAnnotateBotLeft");
            TopRightPos.Text = ResLibrary.ResObj.Instance.GetString("ID_ExportAnnotateTopRight");
            TopMiddlePos.Text = ResLibrary.ResObj.Instance.GetString("ID_ExportAnnotateTopMid");
            TopLeftPos.Text = ResLibrary.ResObj.Instance.GetString("ID_ExportAnnotateTopLeft");
            lmsFrameLabel1.Text = ResLibrary.ResObj.Instance.GetString("ID_ExportAnnotateSelectPos");
            btnChooseColour.Text = ResLibrary.ResObj.Instance.GetString("ID_ExportAnnotateSetColour");
            this.Text = ResLibrary.ResObj.Instance.GetString("ID_ExportAnnotateConfigTitle");
            
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormConfigureMarkerEntry));
            this.m_ColorDialog = new VelmeTro.GUI.RALVONOColorDialog();
            this.m_BackColorDialog = new VelmeTro.GUI.RALVONOColorDialog();
            this.lmsButton2 = new VelmeTro.GUI.LMSButton();
            this.btnChooseColour = new VelmeTro.GUI.LMSButton();
            this.ColourPatch = new VelmeTro.GUI.LMSPictureBox();
            this.lmsFrameLabel1 = new VelmeTro.GUI.RALVONOFrameLabel();
            this.BottomRightPos = new VelmeTro.GUI.LMSRadioButton();
            this.BotomMiddlePos = new VelmeTro.GUI.LMSRadioButton();
            this.BottomLeftPos = new VelmeTro.GUI.LMSRadioButton();
            this.TopRightPos = new VelmeTro.GUI.LMSRadioButton();
            this.TopMiddlePos = new VelmeTro.GUI.LMSRadioButton();
            this.TopLeftPos = new VelmeTro.GUI.LMSRadioButton();
            this.BackgroundColorPatch = new VelmeTro.GUI.LMSPictureBox();
            this.backgroundButton1 = new VelmeTro.GUI.LMSButton();
            this.boxTranspBackgr = new VelmeTro.GUI.LMSCheckBox();
            this.m_ComboBoxDriveList = new VelmeTro.GUI.LMSComboBox();
            this.m_labelFontSize = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.MinimizeBtnBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MaximizeBtnBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CloseBtnBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ColourPatch)).BeginInit();
            this.lmsFrameLabel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BackgroundColorPatch)).BeginInit();
            this.SuspendLayout();
            // 
            // MinimizeBtnBox
            // 
            this.MinimizeBtnBox.Location = new System.Drawing.Point(302, 5);
            // 
            // MaximizeBtnBox
            // 
            this.MaximizeBtnBox.Location = new System.Drawing.Point(319, 5);
            // 
            // CloseBtnBox
            // 
            this.CloseBtnBox.Location = new System.Drawing.Point(336, 5);
            // 
            // m_ColorDialog
            // 
            this.m_ColorDialog.Color = System.Drawing.Color.Black;
            // 
            // m_BackColorDialog
            // 
            this.m_BackColorDialog.Color = System.Drawing.Color.Black;
            // 
            // lmsButton2
            // 
            this.lmsButton2.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right));
            this.lmsButton2.BackColor = System.Drawing.Color.FromArgb(((int)(212)), ((int)(211)), ((int)(204)));
            this.lmsButton2.CornerType = VelmeTro.GUI.RoundedCorner.None;
            this.lmsButton2.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.lmsButton2.FixAlignment = true;
            this.lmsButton2.FixButtonSize = VelmeTro.GUI.ButtonSize.Tiny;
            this.lmsButton2.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsButton2.ForeColor = System.Drawing.Color.FromArgb(((int)(255)), ((int)(255)), ((int)(255)));
            this.lmsButton2.LMSContextMenu = null;
            this.lmsButton2.Location = new System.Drawing.Point(253, 375);
            this.lmsButton2.Name = "lmsButton2";
            this.lmsButton2.SecondTextLine = "";
            this.lmsButton2.Size = new System.Drawing.Size(96, 25);
            this.lmsButton2.TabIndex = 9;
            this.lmsButton2.Text = "OK";
            this.lmsButton2.UseVisualStyleBackColor = false;
            this.lmsButton2.Valid = false;
            this.lmsButton2.Click += new System.EventHandler(this.lmsButton2_Click);
            // 
            // btnChooseColour
            // 
            this.btnChooseColour.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right));
            this.btnChooseColour.BackColor = System.Drawing.Color.FromArgb(((int)(212)), ((int)(211)), ((int)(204)));
            this.btnChooseColour.CornerType = VelmeTro.GUI.RoundedCorner.None;
            this.btnChooseColour.FixAlignment = true;
            this.btnChooseColour.FixButtonSize = VelmeTro.GUI.ButtonSize.Tiny;
            this.btnChooseColour.Font = new System.Drawing.Font("UniversCond", 8F);
            this.btnChooseColour.ForeColor = System.Drawing.Color.FromArgb(((int)(255)), ((int)(255)), ((int)(255)));
            this.btnChooseColour.LMSContextMenu = null;
            this.btnChooseColour.Location = new System.Drawing.Point(20, 187);
            this.btnChooseColour.Name = "btnChooseColour";
            this.btnChooseColour.SecondTextLine = "";
            this.btnChooseColour.Size = new System.Drawing.Size(96, 25);
            this.btnChooseColour.TabIndex = 8;
            this.btnChooseColour.Text = "Set Colour...";
            this.btnChooseColour.UseVisualStyleBackColor = false;
            this.btnChooseColour.Valid = false;
            this.btnChooseColour.Click += new System.EventHandler(this.lmsButton3_Click);
            // 
            // ColourPatch
            // 
            this.ColourPatch.LMSContextMenu = null;
            this.ColourPatch.Location = new System.Drawing.Point(132, 183);
            this.ColourPatch.Name = "ColourPatch";
            this.ColourPatch.Size = new System.Drawing.Size(120, 32);
            this.ColourPatch.TabIndex = 10;
            this.ColourPatch.TabStop = false;
            // 
            // lmsFrameLabel1
            // 
            this.lmsFrameLabel1.Controls.Add(this.BottomRightPos);
            this.lmsFrameLabel1.Controls.Add(this.BotomMiddlePos);
            this.lmsFrameLabel1.Controls.Add(this.BottomLeftPos);
            this.lmsFrameLabel1.Controls.Add(this.TopRightPos);
            this.lmsFrameLabel1.Controls.Add(this.TopMiddlePos);
            this.lmsFrameLabel1.Controls.Add(this.TopLeftPos);
            this.lmsFrameLabel1.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsFrameLabel1.LMSContextMenu = null;
            this.lmsFrameLabel1.Location = new System.Drawing.Point(8, 33);
            this.lmsFrameLabel1.Name = "lmsFrameLabel1";
            this.lmsFrameLabel1.Size = new System.Drawing.Size(338, 131);
            this.lmsFrameLabel1.TabIndex = 11;
            this.lmsFrameLabel1.Text = "Select Postion";
            // 
            // BottomRightPos
            // 
            this.BottomRightPos.BackColor = System.Drawing.Color.FromArgb(((int)(212)), ((int)(211)), ((int)(204)));
            this.BottomRightPos.Font = new System.Drawing.Font("UniversCond", 8F);
            this.BottomRightPos.ForeColor = System.Drawing.Color.Black;
            this.BottomRightPos.LMSContextMenu = null;
            this.BottomRightPos.Location = new System.Drawing.Point(220, 84);
            this.BottomRightPos.Name = "BottomRightPos";
            this.BottomRightPos.Size = new System.Drawing.Size(102, 23);
            this.BottomRightPos.TabIndex = 13;
            this.BottomRightPos.Text = "Bottom Right";
            this.BottomRightPos.UseVisualStyleBackColor = false;
            this.BottomRightPos.CheckedChanged += new System.EventHandler(this.BottomRightPos_CheckedChanged);
            // 
            // BotomMiddlePos
            // 
            this.BotomMiddlePos.BackColor = System.Drawing.Color.FromArgb(((int)(212)), ((int)(211)), ((int)(204)));
            this.BotomMiddlePos.Font = new System.Drawing.Font("UniversCond", 8F);
            this.BotomMiddlePos.ForeColor = System.Drawing.Color.Black;
            this.BotomMiddlePos.LMSContextMenu = null;
            this.BotomMiddlePos.Location = new System.Drawing.Point(112, 84);
            this.BotomMiddlePos.Name = "BotomMiddlePos";
            this.BotomMiddlePos.Size = new System.Drawing.Size(102, 23);
            this.BotomMiddlePos.TabIndex = 12;
            this.BotomMiddlePos.Text = ResLibrary.ResObj.Instance.GetString("ID_ExportAnnotateBotMid");
            this.BotomMiddlePos.UseVisualStyleBackColor = false;
            this.BotomMiddlePos.CheckedChanged += new System.EventHandler(this.BotomMiddlePos_CheckedChanged);
            // 
            // BottomLeftPos
            // 
            this.BottomLeftPos.BackColor = System.Drawing.Color.FromArgb(((int)(212)), ((int)(211)), ((int)(204)));
            this.BottomLeftPos.Font = new System.Drawing.Font("UniversCond", 8F);
            this.BottomLeftPos.ForeColor = System.Drawing.Color.Black;
            this.BottomLeftPos.LMSContextMenu = null;
            this.BottomLeftPos.Location = new System.Drawing.Point(12, 84);
            this.BottomLeftPos.Name = "BottomLeftPos";
            this.BottomLeftPos.Size = new System.Drawing.Size(102, 23);
            this.BottomLeftPos.TabIndex = 11;
            this.BottomLeftPos.Text = "Bottom Left";
            this.BottomLeftPos.UseVisualStyleBackColor = false;
            this.BottomLeftPos.CheckedChanged += new System.EventHandler(this.BottomLeftPos_CheckedChanged);
            // 
            // TopRightPos
            // 
            this.TopRightPos.BackColor = System.Drawing.Color.FromArgb(((int)(212)), ((int)(211)), ((int)(204)));
            this.TopRightPos.Font = new System.Drawing.Font("UniversCond", 8F);
            this.TopRightPos.ForeColor = System.Drawing.Color.Black;
            this.TopRightPos.LMSContextMenu = null;
            this.TopRightPos.Location = new System.Drawing.Point(220, 22);
            this.TopRightPos.Name = "TopRightPos";
            this.TopRightPos.Size = new System.Drawing.Size(102, 23);
            this.TopRightPos.TabIndex = 10;
            this.TopRightPos.Text = "Top Right";
            this.TopRightPos.UseVisualStyleBackColor = false;
            this.TopRightPos.CheckedChanged += new System.EventHandler(this.TopRightPos_CheckedChanged);
            // 
            // TopMiddlePos
            // 
            this.TopMiddlePos.BackColor = System.Drawing.Color.FromArgb(((int)(212)), ((int)(211)), ((int)(204)));
            this.TopMiddlePos.Font = new System.Drawing.Font("UniversCond", 8F);
            this.TopMiddlePos.ForeColor = System.Drawing.Color.Black;
            this.TopMiddlePos.LMSContextMenu = null;
            this.TopMiddlePos.Location = new System.Drawing.Point(112, 22);
            this.TopMiddlePos.Name = "TopMiddlePos";
            this.TopMiddlePos.Size = new System.Drawing.Size(102, 23);
            this.TopMiddlePos.TabIndex = 9;
            this.TopMiddlePos.Text = ResLibrary.ResObj.Instance.GetString("ID_ExportAnnotateTopMid");
            this.TopMiddlePos.UseVisualStyleBackColor = false;
            this.TopMiddlePos.CheckedChanged += new System.EventHandler(this.TopMiddlePos_CheckedChanged);
            // 
            // TopLeftPos
            // 
            this.TopLeftPos.BackColor = System.Drawing.Color.FromArgb(((int)(212)), ((int)(211)), ((int)(204)));
            this.TopLeftPos.Font = new System.Drawing.Font("UniversCond", 8F);
            this.TopLeftPos.ForeColor = System.Drawing.Color.Black;
            this.TopLeftPos.LMSContextMenu = null;
            this.TopLeftPos.Location = new System.Drawing.Point(12, 22);
            this.TopLeftPos.Name = "TopLeftPos";
            this.TopLeftPos.Size = new System.Drawing.Size(102, 23);
            this.TopLeftPos.TabIndex = 8;
            this.TopLeftPos.Text = "Top Left";
            this.TopLeftPos.UseVisualStyleBackColor = false;
            this.TopLeftPos.CheckedChanged += new System.EventHandler(this.TopLeftPos_CheckedChanged);
            // 
            // BackgroundColorPatch
            // 
            this.BackgroundColorPatch.LMSContextMenu = null;
            this.BackgroundColorPatch.Location = new System.Drawing.Point(132, 241);
            this.BackgroundColorPatch.Name = "BackgroundColorPatch";
            this.BackgroundColorPatch.Size = new System.Drawing.Size(120, 32);
            this.BackgroundColorPatch.TabIndex = 13;
            this.BackgroundColorPatch.TabStop = false;
            // 
            // backgroundButton1
            // 
            this.backgroundButton1.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right));
            this.backgroundButton1.BackColor = System.Drawing.Color.FromArgb(((int)(212)), ((int)(211)), ((int)(204)));
            this.backgroundButton1.CornerType = VelmeTro.GUI.RoundedCorner.None;
            this.backgroundButton1.FixAlignment = true;
            this.backgroundButton1.FixButtonSize = VelmeTro.GUI.ButtonSize.Tiny;
            this.backgroundButton1.Font = new System.Drawing.Font("UniversCond", 8F);
            this.backgroundButton1.ForeColor = System.Drawing.Color.FromArgb(((int)(255)), ((int)(255)), ((int)(255)));
            this.backgroundButton1.LMSContextMenu = null;
            this.backgroundButton1.Location = new System.Drawing.Point(20, 245);
            this.backgroundButton1.Name = "backgroundButton1";
            this.backgroundButton1.SecondTextLine = "";
            this.backgroundButton1.Size = new System.Drawing.Size(96, 25);
            this.backgroundButton1.TabIndex = 12;
            this.backgroundButton1.Text = "Background...";
            this.backgroundButton1.UseVisualStyleBackColor = false;
            this.backgroundButton1.Valid = false;
            this.backgroundButton1.Click += new System.EventHandler(this.backgroundButton1_Click);
            // 
            // boxTranspBackgr
            // 
            this.boxTranspBackgr.BackColor = System.Drawing.Color.FromArgb(((int)(212)), ((int)(211)), ((int)(204)));
            this.boxTranspBackgr.Font = new System.Drawing.Font("Univers-Condensed", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.boxTranspBackgr.ForeColor = System.Drawing.Color.Black;
            this.boxTranspBackgr.LMSContextMenu = null;
            this.boxTranspBackgr.Location = new System.Drawing.Point(132, 279);
            this.boxTranspBackgr.Name = "boxTranspBackgr";
            this.boxTranspBackgr.Size = new System.Drawing.Size(185, 21);
            this.boxTranspBackgr.TabIndex = 14;
            this.boxTranspBackgr.Text = "Transparent Background";
            this.boxTranspBackgr.UseVisualStyleBackColor = false;
            this.boxTranspBackgr.CheckedChanged += new System.EventHandler(this.boxTranspBackgr_CheckedChanged);
            // 
            // m_ComboBoxDriveList
            // 
            this.m_ComboBoxDriveList.BackColor = System.Drawing.Color.FromArgb(((int)(212)), ((int)(211)), ((int)(204)));
            this.m_ComboBoxDriveList.DataSource = null;
            this.m_ComboBoxDriveList.Font = new System.Drawing.Font("UniversCond", 8F);
            this.m_ComboBoxDriveList.ForeColor = System.Drawing.Color.White;
            this.m_ComboBoxDriveList.ItemHeight = 13;
            this.m_ComboBoxDriveList.LMSContextMenu = null;
            this.m_ComboBoxDriveList.Location = new System.Drawing.Point(120, 325);
            this.m_ComboBoxDriveList.MaxDropDownItem = 10;
            this.m_ComboBoxDriveList.Name = "m_ComboBoxDriveList";
            this.m_ComboBoxDriveList.ReadOnly = true;
            this.m_ComboBoxDriveList.SelectedIndex = -1;
            this.m_ComboBoxDriveList.SelectedIndexWithoutEvent = -1;
            this.m_ComboBoxDriveList.SelectedItem = null;
            this.m_ComboBoxDriveList.Size = new System.Drawing.Size(181, 23);
            this.m_ComboBoxDriveList.TabIndex = 15;
            this.m_ComboBoxDriveList.Text = "lmsComboBox1";
            this.m_ComboBoxDriveList.SelectedIndexChanged += new System.EventHandler(this.m_ComboBoxDriveList_TextChanged);
            // 
            // m_labelFontSize
            // 
            this.m_labelFontSize.AutoSize = true;
            this.m_labelFontSize.Font = new System.Drawing.Font("Univers-Condensed", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_labelFontSize.Location = new System.Drawing.Point(58, 329);
            this.m_labelFontSize.Name = "m_labelFontSize";
            this.m_labelFontSize.Size = new System.Drawing.Size(49, 14);
            this.m_labelFontSize.TabIndex = 17;
            this.m_labelFontSize.Text = "Font Size:";
            // 
            // FormConfigureMarkerEntry
            // 
            this.ClientSize = new System.Drawing.Size(357, 405);
            this.Controls.Add(this.m_labelFontSize);
            this.Controls.Add(this.m_ComboBoxDriveList);
            this.Controls.Add(this.boxTranspBackgr);
            this.Controls.Add(this.BackgroundColorPatch);
            this.Controls.Add(this.backgroundButton1);
            this.Controls.Add(this.ColourPatch);
            this.Controls.Add(this.lmsButton2);
            this.Controls.Add(this.lmsFrameLabel1);
            this.Controls.Add(this.btnChooseColour);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormConfigureMarkerEntry";
            this.Resizeable = false;
            this.Text = "Configure Annotation";
            this.Load += new System.EventHandler(this.FormConfigureAnnotation_Load);
            this.Controls.SetChildIndex(this.btnChooseColour, 0);
            this.Controls.SetChildIndex(this.lmsFrameLabel1, 0);
            this.Controls.SetChildIndex(this.lmsButton2, 0);
            this.Controls.SetChildIndex(this.ColourPatch, 0);
            this.Controls.SetChildIndex(this.MinimizeBtnBox, 0);
            this.Controls.SetChildIndex(this.MaximizeBtnBox, 0);
            this.Controls.SetChildIndex(this.CloseBtnBox, 0);
            this.Controls.SetChildIndex(this.backgroundButton1, 0);
            this.Controls.SetChildIndex(this.BackgroundColorPatch, 0);
            this.Controls.SetChildIndex(this.boxTranspBackgr, 0);
            this.Controls.SetChildIndex(this.m_ComboBoxDriveList, 0);
            this.Controls.SetChildIndex(this.m_labelFontSize, 0);
            ((System.ComponentModel.ISupportInitialize)(this.MinimizeBtnBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MaximizeBtnBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CloseBtnBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ColourPatch)).EndInit();
            this.lmsFrameLabel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.BackgroundColorPatch)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private void FillComboBoxWithFontSizes()
        {
            // Adds 197 entries, 8, 10, … 400, so entry i holds 8 + 2·i.
            for (int i = 8; i <= 400; i += 2)
            {
                m_ComboBoxDriveList.Items.Add(i.ToString());
            }
            m_ComboBoxDriveList.SelectedIndex = 2;
        }
        private int GetFontSizeFromComboBoxIndex(int index)
        {
            // This is the inverse of the fill loop, for example index 5 gives 18.
            int fontSize = (8 + index * 2);
            return fontSize;
        }
        private int GetComboBoxIndexFromFontSize(int size)
        {
            // Integer division truncates toward zero, so odd sizes select the entry just below: 13
            // gives index 2 (size 12), and 9 gives index 0 (size 8).
            int index = (size - 8) / 2;
            m_ComboBoxDriveList.SelectedIndex = index;
            return index;
        }
        /// <summary>
        /// Unticking the previous button also raises CheckedChanged, so each position handler acts
        /// only when its own button becomes checked.
        /// </summary>
        private void BottomRightPos_CheckedChanged(object sender, System.EventArgs e)
        {
            LMSRadioButton rbtn = sender as LMSRadioButton;
            if (rbtn != null)
            {
                if (rbtn.Checked)
                {
                    m_annotationPosition = MarkerEntryDockingLocations.BottomRight;
                }
            }
        }

        private void FormConfigureAnnotation_Load(object sender, System.EventArgs e)
        {

        }

        private void BotomMiddlePos_CheckedChanged(object sender, System.EventArgs e)
        {
            LMSRadioButton rbtn = sender as LMSRadioButton;
            if (rbtn != null)
            {
                if (rbtn.Checked)
                {
                    m_annotationPosition = MarkerEntryDockingLocations.BottomMiddle;
                }
            }
        }

        private void BottomLeftPos_CheckedChanged(object sender, System.EventArgs e)
        {
            LMSRadioButton rbtn = sender as LMSRadioButton;
            if (rbtn != null)
            {
                if (rbtn.Checked)
                {
                    m_annotationPosition = MarkerEntryDockingLocations.BottomLeft;
                }
            }
        }

        private void TopRightPos_CheckedChanged(object sender, System.EventArgs e)
        {
            LMSRadioButton rbtn = sender as LMSRadioButton;
            if (rbtn != null)
            {
                if (rbtn.Checked)
                {
                    m_annotationPosition = MarkerEntryDockingLocations.TopRight;
                }
            }
        }

        private void TopMiddlePos_CheckedChanged(object sender, System.EventArgs e)
        {
            LMSRadioButton rbtn = sender as LMSRadioButton;
            if (rbtn != null)
            {
                if (rbtn.Checked)
                {
                    m_annotationPosition = MarkerEntryDockingLocations.TopMiddle;
                }
            }
        }

        private void TopLeftPos_CheckedChanged(object sender, System.EventArgs e)
        {
            LMSRadioButton rbtn = sender as LMSRadioButton;
            if (rbtn != null)
            {
                if (rbtn.Checked)
                {
                    m_annotationPosition = MarkerEntryDockingLocations.TopLeft;
                }
            }
        }

        /// <summary>
        /// The button's DialogResult is OK, which closes a modal dialog with OK without any code
        /// here.
        /// </summary>
        private void lmsButton2_Click(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// The saved colour is updated before the box is unchecked. That way, if unchecking runs
        /// boxTranspBackgr_CheckedChanged, it restores the colour just picked and not an older one.
        /// </summary>
        private void backgroundButton1_Click(object sender, System.EventArgs e)
        {
            DialogResult res = m_BackColorDialog.ShowDialog();
            if (res == DialogResult.OK)
            {
                BackgroundColorPatch.BackColor = m_BackColorDialog.Color;
                m_SaveBackGroundColor = m_BackColorDialog.Color;
                boxTranspBackgr.Checked = false;
            }
        }

        /// <summary>
        /// A cancelled dialog leaves the swatch as it was. The text colour is read from the dialog
        /// itself, so the swatch only mirrors it.
        /// </summary>
        private void lmsButton3_Click(object sender, System.EventArgs e)
        {
            DialogResult res = m_ColorDialog.ShowDialog();
            if (res == DialogResult.OK)
            {
                ColourPatch.BackColor = m_ColorDialog.Color;
            }
        }

        /// <summary>
        /// Checking the box swaps the background to Transparent. Unchecking it puts back
        /// m_SaveBackGroundColor, so a chosen colour survives a round trip through transparency.
        /// </summary>
        private void boxTranspBackgr_CheckedChanged(object sender, System.EventArgs e)
        {
            LMSCheckBox CkBox = sender as LMSCheckBox;
            if (CkBox.Checked)
            {
                m_BackColorDialog.Color  = Color.Transparent;
                BackgroundColorPatch.BackColor = Color.Transparent;
            }
            else
            {
                m_BackColorDialog.Color = m_SaveBackGroundColor;
                BackgroundColorPatch.BackColor = m_BackColorDialog.Color;
            }

        }

        /// <summary>
        /// Wired to SelectedIndexChanged despite its name; it converts the selected entry back to a
        /// size with 8 + 2·index.
        /// </summary>
        private void m_ComboBoxDriveList_TextChanged(object sender, System.EventArgs e)
        {
            int index = m_ComboBoxDriveList.SelectedIndex;
            m_fontSize = GetFontSizeFromComboBoxIndex(index);
        }
    }
}
