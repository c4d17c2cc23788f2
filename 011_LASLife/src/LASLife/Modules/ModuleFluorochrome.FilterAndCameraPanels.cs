/*
 * Builds the WinForms sub-panels of the fluorochrome module and links their controls to the active
 * camera channel in the server state tree. The panels are the emission and excitation filter
 * wheels, filter cube, spinning disc, ASI filter, specimen strip and camera. Each Create method
 * nests a transparent background panel, a captioned control panel and the input controls, then
 * adds the result to this control; most also register it in m_ScanObservedControls. Init methods
 * fill the filter wheel combo boxes from server state. Update methods copy the active channel's
 * values into the combo boxes through SelectedIndexWithoutEvent, so the change handlers do not
 * fire. The change handlers write the user's choice back to the active channel and notify
 * m_FilterWheelObserver or m_Observer. The Create methods must run before any Init, Update or
 * handler, because those use the fields they assign. A filter wheel Update can only select an
 * entry that its Init has already listed.
 */
namespace LASLife.Modules
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    using HWServerConnection;
    using ResLibrary;

    public partial class ModuleFluorochrome : 
        System.Windows.Forms.Control
    {
#region FluorochromeWF Filter Selections

        /// <summary>
        /// Builds the emission filter box in three layers: a transparent background panel in this
        /// control, a captioned control panel docked to fill it, and a read-only combo box at (8,
        /// 25) below the caption. Because of the Fill dock, the control panel takes the background
        /// panel's size, which is also 140 by 60. The combo box starts empty.
        /// InitUIEmissionFilterWheel_1 fills it and UpdateEmissionFilterWheel_1 selects the active
        /// channel's position.
        /// </summary>
        protected void CreateEmissionFilterPanel()
        {
            #region Emission Panel
            m_BackGroundEmissionFilterPanel = new TransparentBackgroundPanel();
            m_BackGroundEmissionFilterPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            m_BackGroundEmissionFilterPanel.Location = new System.Drawing.Point(24, 24);
            m_BackGroundEmissionFilterPanel.Name = "m_BackGroundEmissionFilterPanel";
            m_BackGroundEmissionFilterPanel.Size = new System.Drawing.Size(140, 60);
            m_BackGroundEmissionFilterPanel.BackColor = Color.Transparent;

            m_ControlPanelEmissionFilter = new VelmeTro.GUI.LMSControlPanel();
            m_ControlPanelEmissionFilter.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            m_ControlPanelEmissionFilter.CaptionLine = true;
            m_ControlPanelEmissionFilter.CornerType =
                VelmeTro.GUI.RoundedCorner.Top_TopRight_BottomLeft_BottomRight;
            m_ControlPanelEmissionFilter.Name = "m_ControlPanelEmissionFilter";
            m_ControlPanelEmissionFilter.PanelStyle = VelmeTro.GUI.ControlPanelStyle.Test;
            m_ControlPanelEmissionFilter.Size = new System.Drawing.Size(140, 60);
            m_ControlPanelEmissionFilter.Location = new System.Drawing.Point(0, 0);
            m_ControlPanelEmissionFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            m_ControlPanelEmissionFilter.Text = ResObj.Instance.GetString("ID_ModuleFluorochromeWF_EmissionFilter");

            m_ComboBox_EmissionFilter = new VelmeTro.GUI.LMSComboBox();
            m_ComboBox_EmissionFilter.Name = "m_ComboBox_EmissionFilter";
            m_ComboBox_EmissionFilter.ReadOnly = true;
            m_ComboBox_EmissionFilter.Location = new System.Drawing.Point(8, 25);
            // User selections reach the active channel through this handler. Selections made in
            // code go through SelectedIndexWithoutEvent, which does not raise a change event, so
            // they do not write back here.
            m_ComboBox_EmissionFilter.SelectedIndexChanged += new System.EventHandler(this.m_ComboBox_EmissionFilter_SelectedIndexChanged);
            m_ControlPanelEmissionFilter.Controls.Add(m_ComboBox_EmissionFilter);

            this.m_BackGroundEmissionFilterPanel.Controls.Add(m_ControlPanelEmissionFilter);
            this.Controls.Add(this.m_BackGroundEmissionFilterPanel);

            // The outer background panel, with everything nested in it, is the entry registered in
            // m_ScanObservedControls.
            this.m_ScanObservedControls.Add(m_BackGroundEmissionFilterPanel);

            #endregion
        }

        /// <summary>
        /// Builds two excitation filter boxes with the same nesting as the emission box, one for
        /// each excitation wheel; the second starts 40 pixels lower, at (24, 64). Unlike the
        /// emission box, these control panels are not docked. Each keeps its own 140 by 60 at (0,
        /// 0), which matches its background panel. Both background panels also get a Paint handler
        /// that draws the light path line through them.
        /// </summary>
        protected void CreateExcitationFiltersPanel()
        {
            #region Exictation Panel_1
            m_BackGroundExictationFilter1Panel = new TransparentBackgroundPanel();
            m_BackGroundExictationFilter1Panel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            m_BackGroundExictationFilter1Panel.Location = new System.Drawing.Point(24, 24);
            m_BackGroundExictationFilter1Panel.Name = "m_BackGroundExictationFilter1Panel";
            m_BackGroundExictationFilter1Panel.Size = new System.Drawing.Size(140, 60);
            m_BackGroundExictationFilter1Panel.BackColor = Color.Transparent;
            m_BackGroundExictationFilter1Panel.Paint += new System.Windows.Forms.PaintEventHandler(this.m_BackGroundExictationFilter1Panel_Paint);

            m_BackGroundExictationFilter2Panel = new TransparentBackgroundPanel();
            m_BackGroundExictationFilter2Panel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            m_BackGroundExictationFilter2Panel.Location = new System.Drawing.Point(24, 64);
            m_BackGroundExictationFilter2Panel.Name = "m_BackGroundExictationFilter2Panel";
            m_BackGroundExictationFilter2Panel.Size = new System.Drawing.Size(140, 60);
            m_BackGroundExictationFilter2Panel.BackColor = Color.Transparent;
            // The second panel reuses the first panel's Paint handler. The handler reads the size
            // from the sender, so this one method draws the correct line for either panel.
            m_BackGroundExictationFilter2Panel.Paint += new System.Windows.Forms.PaintEventHandler(this.m_BackGroundExictationFilter1Panel_Paint);

            m_ComboBox_ExictationFilter1 = new VelmeTro.GUI.LMSComboBox();
            m_ComboBox_ExictationFilter1.Name = "m_ComboBox_ExictationFilter";
            m_ComboBox_ExictationFilter1.ReadOnly = true;
            m_ComboBox_ExictationFilter1.Location = new System.Drawing.Point(8, 25);
            m_ComboBox_ExictationFilter1.SelectedIndexChanged += new System.EventHandler(this.m_ComboBox_ExictationFilter1_SelectedIndexChanged);

            m_ControlPanelExictationFilter_1 = new VelmeTro.GUI.LMSControlPanel();
            m_ControlPanelExictationFilter_1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            m_ControlPanelExictationFilter_1.CaptionLine = true;
            m_ControlPanelExictationFilter_1.CornerType =
                VelmeTro.GUI.RoundedCorner.Top_TopRight_BottomLeft_BottomRight;
            m_ControlPanelExictationFilter_1.Name = "m_ControlPanelExictationFilter";
            m_ControlPanelExictationFilter_1.PanelStyle = VelmeTro.GUI.ControlPanelStyle.Test;
            m_ControlPanelExictationFilter_1.Size = new System.Drawing.Size(140, 60);
            m_ControlPanelExictationFilter_1.Location = new System.Drawing.Point(0, 0);
            m_ControlPanelExictationFilter_1.Text = ResObj.Instance.GetString("ID_ModuleFluorochromeWF_ExcitationFilter");

            m_ComboBox_ExictationFilter2 = new VelmeTro.GUI.LMSComboBox();
            m_ComboBox_ExictationFilter2.Name = "m_ComboBox_ExictationFilter2";
            m_ComboBox_ExictationFilter2.ReadOnly = true;
            m_ComboBox_ExictationFilter2.Location = new System.Drawing.Point(8, 25);
            m_ComboBox_ExictationFilter2.SelectedIndexChanged += new System.EventHandler(this.m_ComboBox_ExictationFilter2_SelectedIndexChanged);

            m_ControlPanelExictationFilter_2 = new VelmeTro.GUI.LMSControlPanel();
            m_ControlPanelExictationFilter_2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            m_ControlPanelExictationFilter_2.CaptionLine = true;
            m_ControlPanelExictationFilter_2.CornerType =
                VelmeTro.GUI.RoundedCorner.Top_TopRight_BottomLeft_BottomRight;
            m_ControlPanelExictationFilter_2.Name = "m_ControlPanelExictationFilter_2";
            m_ControlPanelExictationFilter_2.PanelStyle = VelmeTro.GUI.ControlPanelStyle.Test;
            m_ControlPanelExictationFilter_2.Size = new System.Drawing.Size(140, 60);
            m_ControlPanelExictationFilter_2.Location = new System.Drawing.Point(0, 0);
            m_ControlPanelExictationFilter_2.Text = ResObj.Instance.GetString("ID_ModuleFluorochromeWF_ExcitationFilter_2");


            // Each combo box goes into its control panel, and each control panel into its
            // background panel. Only the two background panels are then added to this control.
            m_ControlPanelExictationFilter_1.Controls.Add(m_ComboBox_ExictationFilter1);
            m_BackGroundExictationFilter1Panel.Controls.Add(m_ControlPanelExictationFilter_1);

            m_ControlPanelExictationFilter_2.Controls.Add(m_ComboBox_ExictationFilter2);
            m_BackGroundExictationFilter2Panel.Controls.Add(m_ControlPanelExictationFilter_2);
            #endregion

            this.Controls.Add(this.m_BackGroundExictationFilter1Panel);
            this.Controls.Add(this.m_BackGroundExictationFilter2Panel);

            // Both excitation background panels are registered in m_ScanObservedControls, as the
            // emission box is.
            this.m_ScanObservedControls.Add(m_BackGroundExictationFilter1Panel);
            this.m_ScanObservedControls.Add(m_BackGroundExictationFilter2Panel);
        }

    #endregion

        #region Filter Cube (DM1 Injected)

        /// <summary>
        /// Builds the filter cube box: a 200 by 90 transparent background panel holding a captioned
        /// control panel docked to fill it, with one read-only combo box. UpdateFilterCubeControls
        /// fills the entries and selects the active channel's cube. User choices go to
        /// m_FilterCubesComboBox_SelectedIndexChanged.
        /// </summary>
        protected void CreateFilterCubePanel()
        {
            m_BackGroundFilterCubesPanel = new TransparentBackgroundPanel();
            m_BackGroundFilterCubesPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            m_BackGroundFilterCubesPanel.Location = new System.Drawing.Point(24, 24);
            m_BackGroundFilterCubesPanel.Name = "m_BackGroundFilterCubesPanel";
            m_BackGroundFilterCubesPanel.Size = new System.Drawing.Size(200, 90);
            m_BackGroundFilterCubesPanel.BackColor = Color.Transparent;

            m_FilterCubePanel = new VelmeTro.GUI.LMSControlPanel();
            m_FilterCubePanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            m_FilterCubePanel.CaptionLine = true;
            m_FilterCubePanel.CornerType =
                VelmeTro.GUI.RoundedCorner.Top_TopRight_BottomLeft_BottomRight;
            m_FilterCubePanel.Name = "m_FilterCubePanel";
            m_FilterCubePanel.PanelStyle = VelmeTro.GUI.ControlPanelStyle.Test;
            m_FilterCubePanel.Size = new System.Drawing.Size(200, 80);
            m_FilterCubePanel.Text = ResObj.Instance.GetString("ID_ModuleFluorochromeWF_FilterCube");
            m_FilterCubePanel.Dock = System.Windows.Forms.DockStyle.Fill;
    
            m_FilterCubesComboBox = new VelmeTro.GUI.LMSComboBox();
            m_FilterCubesComboBox.Name = "m_FilterCubesComboBox";
            m_FilterCubesComboBox.ReadOnly = true;
            m_FilterCubesComboBox.Location = new System.Drawing.Point(8, 25);
            m_FilterCubesComboBox.SelectedIndexChanged += new System.EventHandler(this.m_FilterCubesComboBox_SelectedIndexChanged);

            m_FilterCubePanel.Controls.Add(m_FilterCubesComboBox);
            m_BackGroundFilterCubesPanel.Controls.Add(m_FilterCubePanel);

            this.Controls.Add(this.m_BackGroundFilterCubesPanel);
            m_ScanObservedControls.Add(m_FilterCubePanel);
        }

#endregion

        #region SpinDisk Panel (CS injected)

        /// <summary>
        /// Builds the spinning disc box with the same 200 by 90 nesting as the filter cube box. It
        /// holds a read-only filter set combo box and a check box for using the spinning disc.
        /// UpdateSpinDiskControls fills and selects the combo box. The check box handler turns the
        /// combo box on and off together with the channel's use flag.
        /// </summary>
        protected void CreateModuleSpinDisk()
        {
            m_BackgroundSpinDiskModulePanel = new TransparentBackgroundPanel();
            m_BackgroundSpinDiskModulePanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            m_BackgroundSpinDiskModulePanel.Location = new System.Drawing.Point(24, 24);
            m_BackgroundSpinDiskModulePanel.Name = "m_BackgroundSpinDiskModulePanel";
            m_BackgroundSpinDiskModulePanel.Size = new System.Drawing.Size(200, 90);
            m_BackgroundSpinDiskModulePanel.BackColor = Color.Transparent;

            m_SpinDiskPanel = new VelmeTro.GUI.LMSControlPanel();
            m_SpinDiskPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            m_SpinDiskPanel.CaptionLine = true;
            m_SpinDiskPanel.CornerType =
                VelmeTro.GUI.RoundedCorner.Top_TopRight_BottomLeft_BottomRight;
            m_SpinDiskPanel.Name = "m_SpinDiskPanel";
            m_SpinDiskPanel.PanelStyle = VelmeTro.GUI.ControlPanelStyle.Test;
            m_SpinDiskPanel.Size = new System.Drawing.Size(200, 80);
            m_SpinDiskPanel.Text = ResObj.Instance.GetString("ID_ModuleFluorochromeWF_SpinningDiscFilterSet");
            m_SpinDiskPanel.Dock = System.Windows.Forms.DockStyle.Fill;

            m_SpinDiskComboBox = new VelmeTro.GUI.LMSComboBox();
            m_SpinDiskComboBox.Name = "m_SpinDiskComboBox";
            m_SpinDiskComboBox.ReadOnly = true;
            m_SpinDiskComboBox.Location = new System.Drawing.Point(8, 25);
            m_SpinDiskComboBox.SelectedIndexChanged += new System.EventHandler(this.m_SpinDiskComboBox_SelectedIndexChanged);

            m_CheckBoxUseSpinDisk = new VelmeTro.GUI.LMSCheckBox();
            m_CheckBoxUseSpinDisk.Name = "m_CheckBoxUseSpinDisk";
            m_CheckBoxUseSpinDisk.Text = ResObj.Instance.GetString("ID_ModuleFluorochromeWF_UseSpinDisk");
            // Toggling the check box writes UseSpinDisk to the active channel only when the value
            // differs from the server value.
            m_CheckBoxUseSpinDisk.CheckedChanged += new System.EventHandler(this.m_CheckBoxUseSpinDisk_CheckedChanged);

            m_SpinDiskPanel.Controls.Add(m_SpinDiskComboBox);
            m_SpinDiskPanel.Controls.Add(m_CheckBoxUseSpinDisk);
            m_BackgroundSpinDiskModulePanel.Controls.Add(m_SpinDiskPanel);

            this.Controls.Add(this.m_BackgroundSpinDiskModulePanel);
            m_ScanObservedControls.Add(m_BackgroundSpinDiskModulePanel);
        }

        #endregion

        #region MP ASI Filter Test (MP injected)

        /// <summary>
        /// Builds the ASI filter box, a 140 by 60 nest like the emission box, with one read-only
        /// combo box. UpdateASIFilterWheel and the change handler use the combo box's index
        /// directly as the ASI filter wheel position, so the item order must match the wheel
        /// positions.
        /// </summary>
        protected void CreateASIFilterPanel()
        {
            m_BackGroundASIFilterPanel = new TransparentBackgroundPanel();
            m_BackGroundASIFilterPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            m_BackGroundASIFilterPanel.Location = new System.Drawing.Point(24, 24);
            m_BackGroundASIFilterPanel.Name = "m_BackGroundASIFilterPanel";
            m_BackGroundASIFilterPanel.Size = new System.Drawing.Size(140, 60);
            m_BackGroundASIFilterPanel.BackColor = Color.Transparent;

            m_ASIFilterPanel = new VelmeTro.GUI.LMSControlPanel();
            m_ASIFilterPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            m_ASIFilterPanel.CaptionLine = true;
            m_ASIFilterPanel.CornerType =
                VelmeTro.GUI.RoundedCorner.Top_TopRight_BottomLeft_BottomRight;
            m_ASIFilterPanel.Name = "m_ASIFilterPanel";
            m_ASIFilterPanel.PanelStyle = VelmeTro.GUI.ControlPanelStyle.Test;
            m_ASIFilterPanel.Size = new System.Drawing.Size(140, 60);
            m_ASIFilterPanel.Text = ResObj.Instance.GetString("ID_ModuleFluorochromeWF_ASIFilter");
            m_ASIFilterPanel.Dock = System.Windows.Forms.DockStyle.Fill;

            m_ComboBoxASIFilter = new VelmeTro.GUI.LMSComboBox();
            m_ComboBoxASIFilter.Name = "m_ComboBoxASIFilter";
            m_ComboBoxASIFilter.ReadOnly = true;
            m_ComboBoxASIFilter.Location = new System.Drawing.Point(8, 25);
            m_ComboBoxASIFilter.SelectedIndexChanged += new System.EventHandler(this.m_ComboBoxASIFilter_SelectedIndexChanged);

            m_ASIFilterPanel.Controls.Add(m_ComboBoxASIFilter);
            this.m_BackGroundASIFilterPanel.Controls.Add(m_ASIFilterPanel);

            this.Controls.Add(this.m_BackGroundASIFilterPanel);
            m_ScanObservedControls.Add(m_BackGroundASIFilterPanel);
        }

        #endregion

        #region Specimen Label and Dye
        /// <summary>
        /// Builds the specimen strip: a plain 200 by 37 panel in the module's gray-white colour,
        /// holding a centred caption label and a hidden "Dye" link at its top right. The strip is
        /// added to this control but not to m_ScanObservedControls.
        /// </summary>
        protected void CreateSpecimenLabel()
        {
            m_PanelSpecimen = new Panel();
            m_PanelSpecimen.BackColor = VelmeTro.General.LMSColor.GrayWhite;
            m_PanelSpecimen.Name = "m_LabelSpecimen";
            m_PanelSpecimen.Size = new System.Drawing.Size(200, 37);

            m_LinkLabelGISTDye = new VelmeTro.GUI.LMSLinkLabel();
            m_LinkLabelGISTDye.Text = "Dye";
            m_LinkLabelGISTDye.Size = new System.Drawing.Size(25, 20);
            // The link is right-aligned from its fixed width, so the panel and link sizes must be
            // set first. With 200 - 25, the link's left edge lands at x = 175, 2 pixels below the
            // top.
            m_LinkLabelGISTDye.Location = new System.Drawing.Point(m_PanelSpecimen.Width
                 - m_LinkLabelGISTDye.Width, 2);
            // The link starts hidden. Its clicks only reach m_LinkLabelGISTDye_Click after it is
            // made visible.
            m_LinkLabelGISTDye.Visible = false;
            m_LinkLabelGISTDye.Click += new System.EventHandler(m_LinkLabelGISTDye_Click);

            m_LabelSpecimen = new Label();
            m_LabelSpecimen.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            m_LabelSpecimen.BackColor = VelmeTro.General.LMSColor.GrayWhite;
            m_LabelSpecimen.Font = VelmeTro.General.FontHelper.GetUnivers57Font(9, FontStyle.Regular);
            m_LabelSpecimen.Name = "lblSpecimenText";
            m_LabelSpecimen.Size = new System.Drawing.Size(198, 20);
            m_LabelSpecimen.Text = ResObj.Instance.GetString("ID_ModuleFluorochromeWF_Specimen");
            m_LabelSpecimen.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // Centres the label vertically from the two heights: (37 - 20) / 2 = 8. With x = 1,
            // the 198 wide label leaves a 1 pixel border inside the 200 wide panel.
            m_LabelSpecimen.Location = new System.Drawing.Point(1, (m_PanelSpecimen.Height - m_LabelSpecimen.Height) / 2);

            // The link is added before the label, so it comes earlier in the Controls collection
            // and WinForms draws it in front. The two overlap at the right edge: the label spans x
            // 1 to 199 and the link spans 175 to 200.
            m_PanelSpecimen.Controls.Add(m_LinkLabelGISTDye);
            m_PanelSpecimen.Controls.Add(m_LabelSpecimen);
            this.Controls.Add(m_PanelSpecimen);
        }
        #endregion 

        #region Camera Panel
        /// <summary>
        /// Builds the camera box with configuration and calibration links and a camera picture.
        /// When online shading correction is supported, it also gets a shading icon with a state
        /// label. The background panel gets a ScanDependentEnabler rather than an entry in
        /// m_ScanObservedControls. Its height depends on whether the shading row is shown. The
        /// caption is the active camera's trimmed name when the server reports two-camera support,
        /// otherwise "Digital Camera".
        /// </summary>
        protected void CreateCameraLabel()
        {
            m_LLabelCamera = new VelmeTro.GUI.LMSLinkLabel();
            m_LLabelCamera.Name = "m_LLabelCamera";
            m_LLabelCamera.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            m_LLabelCamera.Text = "Configuration";
            m_LLabelCamera.AutoSize = true;
            m_LLabelCamera.Location = new System.Drawing.Point(60, 30);
            m_LLabelCamera.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(m_LLabelCamera_LinkClicked);

            m_LLabelCameraCalibration = new VelmeTro.GUI.LMSLinkLabel();
            m_LLabelCameraCalibration.Name = "m_LLabelCameraCalibration";
            m_LLabelCameraCalibration.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            m_LLabelCameraCalibration.Text = "Calibration";
            m_LLabelCameraCalibration.AutoSize = true;
            m_LLabelCameraCalibration.Location = new System.Drawing.Point(60, 50);
            m_LLabelCameraCalibration.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(m_LLabelCameraCalibration_LinkClicked);

            // The image is assigned and AutoSize is set before the shading controls are placed,
            // because their positions are read from this picture box's Bottom.
            m_PictureBoxCamera = new VelmeTro.GUI.LMSPictureBox();
            m_PictureBoxCamera.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            m_PictureBoxCamera.Image = ResObj.Instance.GetBitmap("ID_Config_Camera_enable");
            m_PictureBoxCamera.Location = new System.Drawing.Point(7, 22);
            m_PictureBoxCamera.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;

            // picture box camera shading
            m_PictureBoxCameraShading = new VelmeTro.GUI.LMSPictureBox();
            m_PictureBoxCameraShading.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            m_PictureBoxCameraShading.Image = ResObj.Instance.GetBitmap("ID_ICON_SHADINGCORRECTION_STATE_NOTACTIVE");
            // The shading icon goes 2 pixels below the camera picture, at x = 13. For example, if
            // the camera picture at y = 22 is 40 pixels high, its Bottom is 62 and the icon lands
            // at y = 64.
            m_PictureBoxCameraShading.Location = new System.Drawing.Point(13,
                                               m_PictureBoxCamera.Bottom + 2);
            m_PictureBoxCameraShading.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            m_PictureBoxCameraShading.Click += new System.EventHandler(m_PictureBoxCameraShading_Click);
            m_PictureBoxCameraShading.MouseEnter += new System.EventHandler(m_PictureBoxCameraShading_MouseEnter);
            m_PictureBoxCameraShading.MouseLeave += new System.EventHandler(m_PictureBoxCameraShading_MouseLeave);

            // label camera shading state
            m_LabelCameraShadingState = new VelmeTro.GUI.LMSLinkLabel();
            m_LabelCameraShadingState.Name = "m_LabelCamerShadingState";
            m_LabelCameraShadingState.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            m_LabelCameraShadingState.Text = "Shading Correction";
            m_LabelCameraShadingState.AutoSize = true;
            // The state label sits 5 pixels to the right of the shading icon on the same row. This
            // reads the icon's Right, so the icon's AutoSize width must already be applied.
            m_LabelCameraShadingState.Location = new System.Drawing.Point(m_PictureBoxCameraShading.Right + 5,
                                                 m_PictureBoxCamera.Bottom + 2);
            // The label shares the icon's click handler, so clicking the text and clicking the
            // icon do the same thing.
            m_LabelCameraShadingState.Click += new System.EventHandler(m_PictureBoxCameraShading_Click); //click at label sets it the same as click into picturebox

            m_BackgroundCameraPanel = new TransparentBackgroundPanel();
            m_BackgroundCameraPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            m_BackgroundCameraPanel.Location =
                    new System.Drawing.Point(24, 24);
            m_BackgroundCameraPanel.Name = "m_BackgroundCameraPanel";
            // The shading row adds 20 pixels to the background panel's height, 95 instead of 75;
            // the width stays 130 in both cases.
            if (m_bIsOnlineShadingCorrectionSupported)
            {
                m_BackgroundCameraPanel.Size = new System.Drawing.Size(130, 95);
            }
            else
            {
                m_BackgroundCameraPanel.Size = new System.Drawing.Size(130, 75);
            }
            m_BackgroundCameraPanel.BackColor = Color.Transparent;

            // set up an enabler for the camera panel
            enablerCameraPanel = new ScanDependentEnabler(m_BackgroundCameraPanel);

            m_CameraPanel = new VelmeTro.GUI.LMSControlPanel();
            m_CameraPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            m_CameraPanel.CaptionLine = true;
            m_CameraPanel.CornerType =
                VelmeTro.GUI.RoundedCorner.Top_TopRight_BottomLeft_BottomRight;
            m_CameraPanel.Name = "m_CameraPanel";
            m_CameraPanel.PanelStyle = VelmeTro.GUI.ControlPanelStyle.Test;
            // The camera name is used only when the server says two cameras are possible.
            if (HWServerConnection.ServerStateNode_Root.Instance.Camera.CanDo2Cameras.Get())
            {
                int iIndex = HWServerConnection.ServerStateNode_Root.Instance.Camera.ActiveCameraIndex.Get();
                // This check keeps the list access in bounds. When the active index is negative or
                // past the end of the list, no caption is set here.
                if (HWServerConnection.ServerStateNode_Root.Instance.Camera.CameraList.Count > iIndex && iIndex >= 0)
                {
                    ServerStateNode_CameraInfo camInfo = (ServerStateNode_CameraInfo)HWServerConnection.ServerStateNode_Root.Instance.Camera.CameraList[iIndex];
                    // Hyphens in the camera name become spaces before trimming, so TrimCameraName
                    // also treats them as word breaks. For example, "ABC-Cam" is shown as "ABC
                    // Cam".
                    m_CameraPanel.Text = HWServerConnection.ServerStateNode_Root.Instance.Camera.CanDo2Cameras.Get() ? TrimCameraName(camInfo.Name.Value.Replace('-', ' ')) : "Digital Camera";
                }
            }
            else
            {
                m_CameraPanel.Text = "Digital Camera";
            }
            m_CameraPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            
            // The control panel fills the background panel. The two links and the camera picture
            // are always added; the shading controls are added only in the branch below.
            m_BackgroundCameraPanel.Controls.Add(m_CameraPanel);
            m_CameraPanel.Controls.Add(m_LLabelCamera);
            m_CameraPanel.Controls.Add(m_LLabelCameraCalibration);
            m_CameraPanel.Controls.Add(m_PictureBoxCamera);

            // online shading control box
            if (m_bIsOnlineShadingCorrectionSupported)
            {
                // Without online shading support, the shading icon and label are still created and
                // positioned but never join the control tree. The click handler also checks the
                // same flag.
                m_CameraPanel.Controls.Add(m_PictureBoxCameraShading);
                m_CameraPanel.Controls.Add(m_LabelCameraShadingState);
                // One ToolTip gives the icon and the label the same text, and Active is set to
                // true so the tips are shown.
                m_tooltipOnlineShadingCorrection = new ToolTip();
                m_tooltipOnlineShadingCorrection.SetToolTip(m_PictureBoxCameraShading, "Online Shading Correction");
                m_tooltipOnlineShadingCorrection.SetToolTip(m_LabelCameraShadingState, "Online Shading Correction");
                m_tooltipOnlineShadingCorrection.Active = true;
            }

            this.Controls.Add(this.m_BackgroundCameraPanel);
        }

        /// <summary>
        /// Shortens a caption below 20 characters by dropping whole trailing words, and cuts hard
        /// at 19 characters only when no space is left. Example: "Camera Model XYZ 12345 Pro" (26
        /// characters) loses " Pro" and becomes 22 long, then loses " 12345" and becomes "Camera
        /// Model XYZ" (16), which is returned. A 22 character name with no spaces becomes its first
        /// 19 characters. Names under 20 characters are returned unchanged.
        /// </summary>
        private string TrimCameraName(string sCameraName)
        {
            if (sCameraName.Length >= 20)
            {
                do
                {
                    int iLastSpace = sCameraName.LastIndexOf(' ');
                    // Each pass removes the last space and everything after it. A trailing space
                    // removes only itself, and a space at index 0 leaves an empty string, which
                    // ends the loop.
                    sCameraName = iLastSpace >= 0 ? sCameraName.Substring(0, iLastSpace) : sCameraName.Substring(0, 19);
                }
                while (sCameraName.Length >= 20);
            }
            return sCameraName;
        }
        #endregion

        #region Filter wheel, filter cube, spinning disc and ASI selections

        /// <summary>
        /// Fills a filter wheel combo box with the named positions of the wheel that lie in its
        /// usable range; each entry keeps its wheel position as ID.
        /// </summary>
        private void InitUIFilterWheel(VelmeTro.GUI.LMSComboBox comboBox, ServerStateNode_FastFilterWheel filterWheel)
        {
            // Clearing first means a repeated call rebuilds the list instead of adding duplicate
            // entries.
            comboBox.Items.Clear();
            int nMinPos = filterWheel.FastFilterWheelMinPos.Value;
            int nMaxPos = filterWheel.FastFilterWheelMaxPos.Value;
            foreach (ServerStateNode_FastFilterWheelPos filterPos in filterWheel)
            {
                int nPosition = filterPos.Position.Value;
                // Only positions inside the wheel's inclusive range are listed. For example, with
                // a minimum of 1 and a maximum of 6, named entries at positions 0 or 7 are
                // skipped. The position is stored as the item ID and later written back to the
                // channel.
                if (nPosition >= nMinPos && nPosition <= nMaxPos)
                {
                    comboBox.Items.Add(new VelmeTro.GUI.ComboItem(filterPos.Name.Value, nPosition));
                }
            }
        }

        /// <summary>
        /// Selects the entry of the given wheel position without raising a change event; a
        /// position that is not listed clears the selection.
        /// </summary>
        private void SelectFilterWheelPosition(VelmeTro.GUI.LMSComboBox comboBox, int nPosition)
        {
            // Starting at -1 means a position with no matching entry, or an empty list, clears the
            // selection.
            int nSelection = -1;
            for (int i = 0; i < comboBox.Items.Count; i++)
            {
                VelmeTro.GUI.ComboItem item = comboBox.Items[i] as VelmeTro.GUI.ComboItem;
                // Entries that are not ComboItem are skipped. If two entries share a position, the
                // first one found is selected.
                if (item != null && (int)item.ID == nPosition)
                {
                    nSelection = i;
                    break;
                }
            }
            comboBox.SelectedIndexWithoutEvent = nSelection;
        }

        /// <summary>
        /// The camera channel currently selected, or null when there is none.
        /// </summary>
        private ServerStateNode_CameraChannel GetActiveChannel()
        {
            // The active index is read from the channel list and cast to int. GetChannelFromIndex
            // returns the channel, and callers must check the result for null.
            int nActiveChannelIndex = (int)ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Value;
            return GetChannelFromIndex(nActiveChannelIndex);
        }

        /// <summary>
        /// Each Init method binds one combo box to one wheel of the channel list and fills its
        /// entries. The matching Update method only reselects an entry and never refills the list.
        /// </summary>
        private void InitUIEmissionFilterWheel_1()
        {
            InitUIFilterWheel(m_ComboBox_EmissionFilter, ServerStateNode_Root.Instance.Camera.ChannelList.FastEmissionFilterWheel1);
        }

        private void InitUIExcitationFilterWheel_1()
        {
            InitUIFilterWheel(m_ComboBox_ExictationFilter1, ServerStateNode_Root.Instance.Camera.ChannelList.FastExcitationFilterWheel1);
        }

        private void InitUIExcitationFilterWheel_2()
        {
            InitUIFilterWheel(m_ComboBox_ExictationFilter2, ServerStateNode_Root.Instance.Camera.ChannelList.FastExcitationFilterWheel2);
        }

        /// <summary>
        /// With no active channel, the combo box keeps whatever selection it had. A position with
        /// no matching entry clears the selection instead.
        /// </summary>
        private void UpdateEmissionFilterWheel_1()
        {
            ServerStateNode_CameraChannel channel = GetActiveChannel();
            if (channel != null)
            {
                SelectFilterWheelPosition(m_ComboBox_EmissionFilter, channel.FastFilterWheelEmission1Position.Value);
            }
        }

        private void UpdateExcitationFilterWheel_1()
        {
            ServerStateNode_CameraChannel channel = GetActiveChannel();
            if (channel != null)
            {
                SelectFilterWheelPosition(m_ComboBox_ExictationFilter1, channel.FastFilterWheelExcitation1Position.Value);
            }
        }

        private void UpdateExcitationFilterWheel_2()
        {
            ServerStateNode_CameraChannel channel = GetActiveChannel();
            if (channel != null)
            {
                SelectFilterWheelPosition(m_ComboBox_ExictationFilter2, channel.FastFilterWheelExcitation2Position.Value);
            }
        }

        /// <summary>
        /// A cleared selection gives a null item, so nothing is written. The filter wheel handlers
        /// notify m_FilterWheelObserver only after the channel value is set, while the cube,
        /// spinning disc and ASI handlers notify m_Observer.
        /// </summary>
        private void m_ComboBox_EmissionFilter_SelectedIndexChanged(object sender, EventArgs e)
        {
            VelmeTro.GUI.ComboItem item = m_ComboBox_EmissionFilter.SelectedItem as VelmeTro.GUI.ComboItem;
            ServerStateNode_CameraChannel channel = GetActiveChannel();
            if (item != null && channel != null)
            {
                channel.FastFilterWheelEmission1Position.Set((int)item.ID);
                m_FilterWheelObserver.Update();
            }
        }

        /// <summary>
        /// Same flow as the emission handler, writing to the first excitation wheel position of the
        /// active channel.
        /// </summary>
        private void m_ComboBox_ExictationFilter1_SelectedIndexChanged(object sender, EventArgs e)
        {
            VelmeTro.GUI.ComboItem item = m_ComboBox_ExictationFilter1.SelectedItem as VelmeTro.GUI.ComboItem;
            ServerStateNode_CameraChannel channel = GetActiveChannel();
            if (item != null && channel != null)
            {
                channel.FastFilterWheelExcitation1Position.Set((int)item.ID);
                m_FilterWheelObserver.Update();
            }
        }

        /// <summary>
        /// Same flow again, for the second excitation wheel position.
        /// </summary>
        private void m_ComboBox_ExictationFilter2_SelectedIndexChanged(object sender, EventArgs e)
        {
            VelmeTro.GUI.ComboItem item = m_ComboBox_ExictationFilter2.SelectedItem as VelmeTro.GUI.ComboItem;
            ServerStateNode_CameraChannel channel = GetActiveChannel();
            if (item != null && channel != null)
            {
                channel.FastFilterWheelExcitation2Position.Set((int)item.ID);
                m_FilterWheelObserver.Update();
            }
        }

        /// <summary>
        /// Both excitation filter boxes sit in the light path: it is drawn through their middle,
        /// from top to bottom, in the light path colour.
        /// </summary>
        private void m_BackGroundExictationFilter1Panel_Paint(object sender, PaintEventArgs e)
        {
            // The sender is whichever excitation background panel is being painted. The 2 pixel
            // line runs at x = Width / 2, for example x = 70 on a 140 wide panel, from y = 0 to
            // the panel's height. The using block disposes the pen after each paint.
            Control panel = (Control)sender;
            using (Pen pen = new Pen(m_ColorLine, 2))
            {
                e.Graphics.DrawLine(pen, panel.Width / 2, 0, panel.Width / 2, panel.Height);
            }
        }

        /// <summary>
        /// The emission filter box is as high as its caption and combo box need, with a 12 pixel
        /// margin below the combo box.
        /// </summary>
        private int CalcHeightEmissionFilterPanel()
        {
            // Bottom is measured inside the control panel that holds the combo box. With the combo
            // box at y = 25 and, say, 21 pixels high, the result is 25 + 21 + 12 = 58.
            return m_ComboBox_EmissionFilter.Bottom + 12;
        }

        /// <summary>
        /// Lists the filter cubes of the microscope and selects the cube of the active channel.
        /// </summary>
        private void UpdateFilterCubeControls()
        {
            // The list is always rebuilt from the microscope's cube list. When there is no active
            // channel it is still filled, but nothing is selected.
            ServerStateNode_CameraChannel channel = GetActiveChannel();
            int nSelection = -1;

            m_FilterCubesComboBox.Items.Clear();
            foreach (ServerStateNode_FluoCube fluoCube in ServerStateNode_Root.Instance.Microscope.FluoCubesList)
            {
                m_FilterCubesComboBox.Items.Add(new VelmeTro.GUI.ComboItem(fluoCube.sName.Value, fluoCube.Position.Value));
                // The selection is overwritten on every match, so when several cubes share a
                // position the last one listed is selected.
                if (channel != null && fluoCube.Position.Value == channel.FluoCubePos.Value)
                {
                    nSelection = m_FilterCubesComboBox.Items.Count - 1;
                }
            }
            // Setting the selection without an event keeps
            // m_FilterCubesComboBox_SelectedIndexChanged from writing the channel's own cube
            // position back to it.
            m_FilterCubesComboBox.SelectedIndexWithoutEvent = nSelection;
        }

        /// <summary>
        /// Writes the chosen cube's position, taken from the item ID, to the active channel and
        /// then notifies m_Observer. A cleared selection or a missing channel does nothing.
        /// </summary>
        private void m_FilterCubesComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            VelmeTro.GUI.ComboItem item = m_FilterCubesComboBox.SelectedItem as VelmeTro.GUI.ComboItem;
            ServerStateNode_CameraChannel channel = GetActiveChannel();
            if (item != null && channel != null)
            {
                channel.FluoCubePos.Set((int)item.ID);
                m_Observer.Update();
            }
        }

        /// <summary>
        /// Lists the spinning disc filter sets and selects the set of the active channel.
        /// </summary>
        private void UpdateSpinDiskControls()
        {
            // Same pattern as UpdateFilterCubeControls: the list is always rebuilt, and an entry
            // is selected only when there is an active channel.
            ServerStateNode_CameraChannel channel = GetActiveChannel();
            int nSelection = -1;

            m_SpinDiskComboBox.Items.Clear();
            foreach (ServerStateNode_SpinDiskFilterSet filterSet in ServerStateNode_Root.Instance.Microscope.SpinDiskFilterSetList)
            {
                m_SpinDiskComboBox.Items.Add(new VelmeTro.GUI.ComboItem(filterSet.sName.Value, filterSet.Position.Value));
                // As with the cubes, if several filter sets share a position, the last one listed
                // is selected.
                if (channel != null && filterSet.Position.Value == channel.SpinDiskFilterSetPos.Value)
                {
                    nSelection = m_SpinDiskComboBox.Items.Count - 1;
                }
            }
            m_SpinDiskComboBox.SelectedIndexWithoutEvent = nSelection;
        }

        /// <summary>
        /// Writes the chosen filter set's position to the active channel and then notifies
        /// m_Observer. A cleared selection or a missing channel does nothing.
        /// </summary>
        private void m_SpinDiskComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            VelmeTro.GUI.ComboItem item = m_SpinDiskComboBox.SelectedItem as VelmeTro.GUI.ComboItem;
            ServerStateNode_CameraChannel channel = GetActiveChannel();
            if (item != null && channel != null)
            {
                channel.SpinDiskFilterSetPos.Set((int)item.ID);
                m_Observer.Update();
            }
        }

        /// <summary>
        /// Writes the use flag to the active channel only when it differs, so mirroring the
        /// server value into the check box does not write it back.
        /// </summary>
        private void m_CheckBoxUseSpinDisk_CheckedChanged(object sender, EventArgs e)
        {
            ServerStateNode_CameraChannel channel = GetActiveChannel();
            // The combo box follows the check box even when there is no active channel, so
            // unchecking always disables the filter set choice.
            m_SpinDiskComboBox.Enabled = m_CheckBoxUseSpinDisk.Checked;
            if (channel != null && channel.UseSpinDisk.Value != m_CheckBoxUseSpinDisk.Checked)
            {
                channel.UseSpinDisk.Set(m_CheckBoxUseSpinDisk.Checked);
                m_Observer.Update();
            }
        }

        /// <summary>
        /// Selects the ASI filter position of the active channel; the list holds the positions in
        /// order, so the position is the index.
        /// </summary>
        private void UpdateASIFilterWheel()
        {
            // Does nothing without an active channel, so the previous selection stays.
            ServerStateNode_CameraChannel channel = GetActiveChannel();
            if (channel != null)
            {
                int nPosition = channel.ASIFilterWheelPos.Value;
                // A position is selected only if it is a valid index. For example, with 3 items,
                // position 2 selects the third entry, while -1 or 3 clears the selection.
                m_ComboBoxASIFilter.SelectedIndexWithoutEvent = (nPosition >= 0 && nPosition < m_ComboBoxASIFilter.Items.Count) ? nPosition : -1;
            }
        }

        private void m_ComboBoxASIFilter_SelectedIndexChanged(object sender, EventArgs e)
        {
            ServerStateNode_CameraChannel channel = GetActiveChannel();
            // Writes only for a real selection that differs from the channel's value. A cleared
            // combo box (index -1), or a selection equal to the server value, leaves the channel
            // and m_Observer untouched.
            if (channel != null && m_ComboBoxASIFilter.SelectedIndex >= 0 && channel.ASIFilterWheelPos.Value != m_ComboBoxASIFilter.SelectedIndex)
            {
                channel.ASIFilterWheelPos.Set(m_ComboBoxASIFilter.SelectedIndex);
                m_Observer.Update();
            }
        }

        #endregion

        #region Camera panel links

        /// <summary>
        /// Opens the camera configuration as a modal floating panel.
        /// </summary>
        private void m_LLabelCamera_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Each click creates a new configuration module and floats it over MainFrame.Instance.
            LASLife.Configuration.ConfigModuleCamera configModuleCamera = new LASLife.Configuration.ConfigModuleCamera();
            configModuleCamera.FloatPanel(LASLife.MainFrame.Instance, true);
        }

        /// <summary>
        /// Opens the camera calibration dialog, once.
        /// </summary>
        private void m_LLabelCameraCalibration_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The static IsOpen check prevents a second calibration dialog while one is already
            // shown. The dialog is non-modal and is kept on top.
            if (!LASLife.Forms.FormCameraCalibrationDialog.IsOpen)
            {
                LASLife.Forms.FormCameraCalibrationDialog dialog = new LASLife.Forms.FormCameraCalibrationDialog();
                dialog.TopMost = true;
                dialog.Show();
            }
        }

        /// <summary>
        /// The shading icon and its label toggle the online shading correction wizard.
        /// </summary>
        private void m_PictureBoxCameraShading_Click(object sender, EventArgs e)
        {
            // Clicks do nothing unless online shading correction is supported. Otherwise the flag
            // is flipped first, because ShowOnlineShadingCorrectionWizard runs after it and sees
            // the new value.
            if (m_bIsOnlineShadingCorrectionSupported)
            {
                m_bShowOnlineShadingCorrectionWizard = !m_bShowOnlineShadingCorrectionWizard;
                ShowOnlineShadingCorrectionWizard();
            }
        }

        private void m_PictureBoxCameraShading_MouseEnter(object sender, EventArgs e)
        {
            // The hand cursor shows that the shading icon is clickable; MouseLeave puts the
            // default cursor back.
            m_PictureBoxCameraShading.Cursor = Cursors.Hand;
        }

        private void m_PictureBoxCameraShading_MouseLeave(object sender, EventArgs e)
        {
            m_PictureBoxCameraShading.Cursor = Cursors.Default;
        }

        #endregion
    }
}
