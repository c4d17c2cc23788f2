/*
 * Builds the quality-setup controls of the XY scan module and adds them to this panel. They are
 * the image-dimension and pixel-size labels, a zoom-in check box, a section-thickness link, the
 * scan field rotation pair, the averaging and accumulation combo boxes, an autogain button and a
 * pinhole panel. Each Create method makes its controls, attaches handlers defined in other parts
 * of the class, and adds them to this panel or to the pinhole panel. Many positions are computed
 * from controls built by an earlier method, so CreateStateAndInputControls must run before
 * CreateAveraging, and CreateAveraging before CreateAutoGainButton and CreateComboAccu. The
 * averaging, accumulation and autogain controls read the hardware server's scanning-parameter
 * flags once, at creation, to decide whether they are visible.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PeldaRa;
using HWServerConnection;

using SoftwarePatterns;
using GUISubject;
using VelmeTro.GUI;


using BRABETIX;

namespace LASLife.Modules
{
    public partial class ModuleXYScan : LMSControlPanel
    {
        #region Setup Quality controls
        /// <summary>
        /// Creates the controls for setting the format, the zoom-in and the section thickness.
        /// </summary>
        protected void CreateStateAndInputControls()
        {
            // Image dimensions
            m_LabelImageDimensions = new LMSLabel();
            m_LabelImageDimensions.Name = "m_LabelImageDimensions";
            m_LabelImageDimensions.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            m_LabelImageDimensions.Location = new Point(0, 0);
            m_LabelImageDimensions.Size = new Size(0, 0);
            m_LabelImageDimensions.TextAlign = ContentAlignment.MiddleLeft;
            
            // Captions come from the resource library by ID key. Only the section-thickness link,
            // the pinhole description, the pinhole unit label and the unit combo items use fixed
            // strings.
            m_LabelImageDimensions.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleXYScan_ImageDimensions");
            
            m_LabelImageDimValue = new LMSLabel();
            m_LabelImageDimValue.Name = "m_LabelImageDimValue";
            m_LabelImageDimValue.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            m_LabelImageDimValue.Location = new Point(0, 0);
            m_LabelImageDimValue.Size = new Size(0, 0);
            m_LabelImageDimValue.TextAlign = ContentAlignment.MiddleLeft;                        
            
            // Pixel size
            m_LabelPixelSize = new LMSLabel();
            m_LabelPixelSize.Name = "m_LabelPixelSize";
            m_LabelPixelSize.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            m_LabelPixelSize.Location = new Point(0, 0);
            m_LabelPixelSize.Size = new Size(0, 0);
            m_LabelPixelSize.TextAlign = ContentAlignment.TopLeft;
            
            m_LabelPixelSize.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleXYScan_PixelSize");

            m_LabelPixelSizeValue = new LMSLabel();
            m_LabelPixelSizeValue.Name = "m_LabelPixelSizeValue";
            m_LabelPixelSizeValue.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            m_LabelPixelSizeValue.Location = new Point(0, 0);
            m_LabelPixelSizeValue.Size = new Size(0, 0);
            m_LabelPixelSizeValue.TextAlign = ContentAlignment.TopLeft;            
            
            // Zoom in checkbox
            m_CheckBoxZoomIn = new LMSCheckBox();
            m_CheckBoxZoomIn.Name = "m_CheckBoxZoomIn";
            m_CheckBoxZoomIn.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            // The pixel-size value label sits at (0, 0) with size 0, so its Bottom is 0. That
            // places the check box at (10, 10), with a Bottom of 35, and CreateAveraging builds
            // its first row from that Bottom.
            m_CheckBoxZoomIn.Location = new Point(10, m_LabelPixelSizeValue.Bottom + 10);
            m_CheckBoxZoomIn.Size = new Size(100, 25);
            
            m_CheckBoxZoomIn.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleXYScan_ZoomIn");
            
            // The check box starts unchecked and disabled.
            m_CheckBoxZoomIn.Checked = false;
            m_CheckBoxZoomIn.Enabled = false;            
            // The handler is attached to Click, so setting Checked in code does not run it.
            m_CheckBoxZoomIn.Click += new EventHandler(m_CheckBoxZoomIn_CheckedChanged);
            
            // Section thickness button
            m_LinkLabelSectionThickness = new LMSLinkLabel();
            m_LinkLabelSectionThickness.Name = "m_LinkLabelSectionThickness";
            m_LinkLabelSectionThickness.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            m_LinkLabelSectionThickness.Location = new Point(0, 0);
            m_LinkLabelSectionThickness.Size = new Size(200, 20);
            m_LinkLabelSectionThickness.Text = "Section Thickness";
            m_LinkLabelSectionThickness.Click += new EventHandler(m_LinkLabelSectionThickness_Click);
            m_LinkLabelSectionThickness.Visible = true;

            // The fields keep references to these controls, because later Create methods read
            // their Bottom and Right to place their own controls.
            this.Controls.Add(m_LabelImageDimensions);
            
            this.Controls.Add(m_LabelImageDimValue);
            
            this.Controls.Add(m_LabelPixelSize);
            
            this.Controls.Add(m_LabelPixelSizeValue);
            
            this.Controls.Add(m_CheckBoxZoomIn);
            
            this.Controls.Add(m_LinkLabelSectionThickness);
        }
        /// <summary>
        /// Creates the scan field rotation trackbar and numericupdown controls.
        /// </summary>
        protected void CreateScanFieldRotation()
        {
            // Scanfield rotation Trackbar and numup
            m_LabelRotation = new LMSLabel();
            m_LabelRotation.Name = "m_LabelRotation";
            m_LabelRotation.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            m_LabelRotation.Location = new Point(0, 0);
            m_LabelRotation.Size = new Size(62, 24);
            m_LabelRotation.TextAlign = ContentAlignment.MiddleLeft;
            
            m_LabelRotation.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleXYScan_ScanFieldRotation");
            
            m_TrackBarRotation = new RALVONOTrackBar();
            m_TrackBarRotation.Name = "m_TrackBarRotation";
            m_TrackBarRotation.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            m_TrackBarRotation.Location = new Point(10, 150);
            m_TrackBarRotation.Size = new Size(0, 0);
            m_TrackBarRotation.ValueChanged += new EventHandler(m_TrackBarRotation_ValueChanged);

            m_UpDownRotation = new LMSNumericUpDown();
            m_UpDownRotation.Name = "m_UpDownRotation";
            m_UpDownRotation.DecimalPlaces = 2;
            m_UpDownRotation.Hexadecimal = false;
            // Each spin step changes the angle by 0.03 and the value shows two decimals, for
            // example 1.00 to 1.03.
            m_UpDownRotation.Increment = .03M;
            // With InterceptArrowKeys off, the Up and Down keys do not spin the value.
            m_UpDownRotation.InterceptArrowKeys = false;
            m_UpDownRotation.LMSContextMenu = null;
            m_UpDownRotation.Location = new Point(0, 0);
            m_UpDownRotation.ReadOnly = false;
            m_UpDownRotation.Size = new Size(72, 23);
            m_UpDownRotation.ThousandsSeparator = false;
            m_UpDownRotation.ValueChanged += new EventHandler(m_UpDownRotation_ValueChanged);

            this.Controls.Add(m_LabelRotation);
            
            this.Controls.Add(m_TrackBarRotation);
            
            this.Controls.Add(m_UpDownRotation);
            
        }
        #endregion

        #region Averaging controls        
        /// <summary>
        /// Creates the averaging controls.
        /// </summary>
        protected void CreateAveraging()
        
        {
            bool IsQsrUnit = (bool)GUISubjectNode.Instance.IsQuasar.Get();
            
            m_LabelLineAvg = new LMSLabel();
            m_LabelLineAvg.Name = "m_LabelLineAvg";
            m_LabelLineAvg.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            // The line-averaging row sits 10 pixels below the zoom check box. With the check box
            // Bottom of 35, the label is at (8, 45) and the combo at x = 8 + 77 + 5 = 90.
            m_LabelLineAvg.Location = new Point(8, m_CheckBoxZoomIn.Bottom + 10);
            m_LabelLineAvg.Size = new Size(77, 23);
            m_LabelLineAvg.TextAlign = ContentAlignment.MiddleLeft;
            
            m_LabelLineAvg.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleSetupQuality_LineAverage");
            
            // LineAvg line averaging is not possible when Q-ATL is switched on
            m_LabelLineAvg.Visible = ((EATLUIMode)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Value != EATLUIMode.eATLUIModeOff) 
                && (bool)HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.CanDoAverageLine.Value;

            m_ComboBoxLineAvg = new LMSComboBox();
            m_ComboBoxLineAvg.MaxDropDownItem = 10;
            m_ComboBoxLineAvg.Name = "m_ComboBoxLineAvg";
            m_ComboBoxLineAvg.ReadOnly = true;
            // This uses m_CheckBoxZoomIn, so it throws a NullReferenceException if
            // CreateStateAndInputControls has not run.
            m_ComboBoxLineAvg.Location = new Point(m_LabelLineAvg.Right + 5, m_CheckBoxZoomIn.Bottom + 10);
            m_ComboBoxLineAvg.Size = new Size(80, 23);
            m_ComboBoxLineAvg.Text = "1";
            m_ComboBoxLineAvg.SelectedIndexChanged += new EventHandler(m_ComboBoxLineAvg_SelectedIndexChanged);

            // setting the nodes that govern the enabled state of this control pair
            m_EnablerLineAvg = new ScanDependentEnabler(m_ComboBoxLineAvg);
            // The combo copies the label's visibility, so both show or hide together. This must
            // follow the label's Visible assignment above.
            m_ComboBoxLineAvg.Visible = m_LabelLineAvg.Visible;
            
            m_LabelFrameAvg = new LMSLabel();
            m_LabelFrameAvg.Name = "m_LabelFrameAvg";
            m_LabelFrameAvg.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            // The frame-averaging row sits 3 pixels below the line-averaging combo. If the combo
            // keeps its 23-pixel height, that is y = 45 + 23 + 3 = 71.
            m_LabelFrameAvg.Location = new Point(8, m_ComboBoxLineAvg.Bottom + 3);
            m_LabelFrameAvg.Size = new Size(77, 23);
            m_LabelFrameAvg.TextAlign = ContentAlignment.MiddleLeft;
            
            m_LabelFrameAvg.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleSetupQuality_FrameAverage");
            
            // The label here and the combo further down read the same CanDoAverageFrame flag
            // separately. Both take its value at creation only.
            m_LabelFrameAvg.Visible = 
                (bool)HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.CanDoAverageFrame.Value;

            m_ComboBoxFrameAvg = new LMSComboBox();
            m_ComboBoxFrameAvg.MaxDropDownItem = 10;
            m_ComboBoxFrameAvg.Name = "m_ComboBoxFrameAvg";
            m_ComboBoxFrameAvg.ReadOnly = true;
            m_ComboBoxFrameAvg.Location = new Point(m_LabelFrameAvg.Right + 5, m_ComboBoxLineAvg.Bottom + 3);
            m_ComboBoxFrameAvg.Size = new Size(80, 23);
            m_ComboBoxFrameAvg.Text = "1";            
            m_ComboBoxFrameAvg.SelectedIndexChanged += new EventHandler(m_ComboBoxFrameAvg_SelectedIndexChanged);

            // setting the nodes that govern the enabled state of this control pair
            m_EnablerFrameAvg = new ScanDependentEnabler(m_ComboBoxFrameAvg);
            
            m_ComboBoxFrameAvg.Visible = (bool)HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.CanDoAverageFrame.Value;
            
            // Every control has an absolute location, so the order in which they are added does
            // not change the layout.
            this.Controls.Add(m_LabelFrameAvg);            
            
            this.Controls.Add(m_ComboBoxFrameAvg);

            this.Controls.Add(m_LabelLineAvg);

            this.Controls.Add(m_ComboBoxLineAvg);

        }
        #endregion

        #region Autogain
        /// <summary>
        /// Creates the autogain functionality.
        /// </summary>
        protected void CreateAutoGainButton()
        {
            m_ButtonAutoGain = new LMSButton();
            m_ButtonAutoGain.Name = "m_ButtonAutoGain";
            m_ButtonAutoGain.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            m_ButtonAutoGain.FixButtonSize = VelmeTro.GUI.ButtonSize.NoChange;
            m_ButtonAutoGain.Width = 80;
            m_ButtonAutoGain.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleSetupQuality_AutoGain");
            // The button goes to the right of the line-averaging combo, at x = 90 + 80 + 5 = 175,
            // level with the frame-averaging combo (y = 71 in the trace above). It needs
            // CreateAveraging to have run first.
            m_ButtonAutoGain.Location = new Point(m_ComboBoxLineAvg.Right + 5, m_ComboBoxFrameAvg.Top);
            // Visibility comes from the server's CanDoAutoGain flag, read once here.
            m_ButtonAutoGain.Visible = (bool)HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.CanDoAutoGain.Get();
            m_ButtonAutoGain.Click += new EventHandler(m_ButtonAutoGain_Click);                    
            
            m_EnablerAutoGain = new ScanDependentEnabler(m_ButtonAutoGain);

            this.Controls.Add(m_ButtonAutoGain);
        }
        #endregion

        #region Combo box accu
        /// <summary>
        /// Creates the combo boxes for frame and line accumulation.
        /// </summary>
        protected void CreateComboAccu()
        {
            // Frame accu Label
            m_LabelFrameAccu = new LMSLabel();
            m_LabelFrameAccu.Name = "m_LabelFrameAccu";
            m_LabelFrameAccu.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            // The frame-accumulation row sits 3 pixels below the frame-averaging combo. The label
            // is only 30 pixels wide, so the combo starts at x = 8 + 30 + 5 = 43.
            m_LabelFrameAccu.Location = new Point(8, m_ComboBoxFrameAvg.Bottom + 3);
            m_LabelFrameAccu.Size = new Size(30, 23);
            m_LabelFrameAccu.TextAlign = ContentAlignment.MiddleLeft;
            m_LabelFrameAccu.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleSetupQuality_FrameAccu");
             // The label and its combo both take their visibility from CanDoFrameAccu.
             m_LabelFrameAccu.Visible = (bool)HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.CanDoFrameAccu.Value; 

            // combo box for frame accu values  
            m_ComboBoxFrameAccu = new LMSComboBox();
            m_ComboBoxFrameAccu.MaxDropDownItem = 10;
            m_ComboBoxFrameAccu.Name = "m_ComboBoxFrameAccu";
            m_ComboBoxFrameAccu.ReadOnly = true;
            m_ComboBoxFrameAccu.Location = new Point(m_LabelFrameAccu.Right + 5, m_ComboBoxFrameAvg.Bottom + 3);
            m_ComboBoxFrameAccu.Size = new Size(80, 23);
            m_ComboBoxFrameAccu.Text = "1";
            m_ComboBoxFrameAccu.Visible = (bool)HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.CanDoFrameAccu.Value; 
            m_ComboBoxFrameAccu.SelectedIndexChanged += new EventHandler(m_ComboBoxAccu_SelectedIndexChanged);

            // setting the nodes that govern the enabled state of this control pair        
            m_EnablerFrameAccu = new ScanDependentEnabler(m_ComboBoxFrameAccu);

            // Line accu Label
            m_LabelLineAccu = new LMSLabel();
            m_LabelLineAccu.Name = "m_LabelLineAccu";
            m_LabelLineAccu.Visible = (bool)HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.CanDoLineAccu.Value; 
            m_LabelLineAccu.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            // The line-accumulation label goes on the line-averaging row, right of its combo, at x
            // = 90 + 80 + 5 = 175 and the same top as the line-averaging label.
            m_LabelLineAccu.Location = new Point(m_ComboBoxLineAvg.Right + 5, m_LabelLineAvg.Top);
            m_LabelLineAccu.Size = new Size(30, 23);
            m_LabelLineAccu.TextAlign = ContentAlignment.MiddleLeft;
            
            m_LabelLineAccu.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleSetupQuality_LineAccu");
            
            // combo box for line accu values
            m_ComboBoxLineAccu = new LMSComboBox();
            m_ComboBoxLineAccu.Visible = (bool)HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.CanDoLineAccu.Value;
            m_ComboBoxLineAccu.MaxDropDownItem = 10;
            m_ComboBoxLineAccu.Name = "m_ComboBoxLineAccu";
            m_ComboBoxLineAccu.ReadOnly = true;
            // The x position comes from m_LabelFrameAccu, so the frame-accumulation label must be
            // created earlier in this method. The y position comes from the line-averaging combo.
            m_ComboBoxLineAccu.Location = new Point(m_LabelFrameAccu.Right + 5, m_ComboBoxLineAvg.Top);
            m_ComboBoxLineAccu.Size = new Size(80, 23);
            m_ComboBoxLineAccu.Text = "1";
            m_ComboBoxLineAccu.SelectedIndexChanged += new EventHandler(m_ComboBoxLineAccu_SelectedIndexChanged);

            // setting the nodes that govern the enabled state of this control pair
            m_EnablerLineAccu = new ScanDependentEnabler(m_ComboBoxLineAccu);

            this.Controls.Add(m_LabelFrameAccu);
            
            this.Controls.Add(m_ComboBoxFrameAccu);              

            this.Controls.Add(m_LabelLineAccu);

            this.Controls.Add(m_ComboBoxLineAccu);

        }
        #endregion

        #region Pinhole
        /// <summary>
        /// Builds the pinhole panel from this control's Width at the moment of the call. Afterwards
        /// only the panel itself follows width changes, through its Right anchor; its children are
        /// anchored Top and Left.
        /// </summary>
        protected void CreateControlsPinhole ()
        {
            m_PanelPinhole = new RALVONOPanel();
            m_PanelPinhole.Name = "m_PanelPinhole";
            m_PanelPinhole.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            m_PanelPinhole.Location = new Point(0, 0);
            // For example, with a Width of 300 the panel is 280 wide and the track bar below is
            // 280 - 130 = 150 wide.
            m_PanelPinhole.Size = new Size(Width -20, 80);
            m_PanelPinhole.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleSetupQuality_Pinhole");
            m_PanelPinhole.Visible = true;

            m_PinholeDescription = new LMSLabel();
            m_PinholeDescription.Name = "m_PinholeDescription";
            m_PinholeDescription.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            m_PinholeDescription.Location = new Point(0, 5);
            m_PinholeDescription.Size = new Size(55, 23);
            m_PinholeDescription.TextAlign = ContentAlignment.MiddleLeft;
            m_PinholeDescription.Text = "Pinhole:";

            m_TrackBarPinhole = new RALVONOTrackBar();
            m_TrackBarPinhole.Name = "m_TrackBarPinhole";
            m_TrackBarPinhole.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            m_TrackBarPinhole.Location = new Point(m_PinholeDescription.Right+8, 5);
            m_TrackBarPinhole.Size = new Size(m_PanelPinhole.Width - 130, 32);
            m_TrackBarPinhole.Minimum = 0;
            m_TrackBarPinhole.Maximum = 100;
            m_TrackBarPinhole.TickFrequency = 10;
            // The initial value is set before the ValueChanged handler is attached. The range is 0
            // to 100 with a tick every 10, which gives 11 ticks.
            m_TrackBarPinhole.ValueWithoutEvent = 0;
            m_TrackBarPinhole.ValueChanged += new EventHandler(m_TrackBarPinhole_ValueChanged);

            m_TextBoxPinhole = new RALVONOTextBox();
            m_TextBoxPinhole.Name = "m_TextBoxPinhole";
            m_TextBoxPinhole.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            // The text box sits 8 pixels right of the track bar, and the unit label starts exactly
            // at the text box's Right edge.
            m_TextBoxPinhole.Location = new Point(m_TrackBarPinhole.Right+8, 5);
            m_TextBoxPinhole.Size = new Size(50, 8);
            m_TextBoxPinhole.TextAlign = HorizontalAlignment.Right;
            m_TextBoxPinhole.Text = "0";
            m_TextBoxPinhole.TextSubmitted += new EventHandler(m_TextBoxPinhole_TextSubmitted);

            m_LabelPinholeUnit = new LMSLabel();
            m_LabelPinholeUnit.Name = "m_LabelPinholeUnit";
            m_LabelPinholeUnit.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            m_LabelPinholeUnit.Location = new Point(m_TextBoxPinhole.Right, 5);
            m_LabelPinholeUnit.Size = new Size(20, 23);
            m_LabelPinholeUnit.TextAlign = ContentAlignment.MiddleLeft;
            m_LabelPinholeUnit.Text = "P AU";

            m_LabelUnit = new LMSLabel();
            m_LabelUnit.Name = "m_LabelUnit";
            m_LabelUnit.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            // The second row sits 5 pixels below the track bar. With the track bar at y = 5 and
            // height 32, that is y = 42.
            m_LabelUnit.Location = new Point(0, m_TrackBarPinhole.Bottom + 5);
            m_LabelUnit.Size = new Size(30, 23);
            m_LabelUnit.TextAlign = ContentAlignment.MiddleLeft;
            
            m_LabelUnit.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleSetupQuality_PinholeUnit");
            
            m_ComboBoxPinholeUnit = new LMSComboBox();
            m_ComboBoxPinholeUnit.Name = "m_ComboBoxPinholeUnit";
            m_ComboBoxPinholeUnit.ReadOnly = true;
            m_ComboBoxPinholeUnit.Location = new Point(m_LabelUnit.Right + 10, m_TrackBarPinhole.Bottom + 5);
            m_ComboBoxPinholeUnit.Size = new Size(100, 23);
            m_ComboBoxPinholeUnit.Text = "m";
            m_ComboBoxPinholeUnit.Enabled = true;
            // Each item pairs its display text with an EPinholeUnit value.
            m_ComboBoxPinholeUnit.Items.Add(new VelmeTro.GUI.ComboItem("µm", EPinholeUnit.eMeter));
            m_ComboBoxPinholeUnit.Items.Add(new VelmeTro.GUI.ComboItem("AU", EPinholeUnit.eAU));
            m_ComboBoxPinholeUnit.SelectedIndexChanged += new EventHandler(m_ComboBoxPinholeUnit_SelectedIndexChanged);

            m_ButtonAiry = new LMSButton();
            m_ButtonAiry.Name = "m_ButtonAiry";
            m_ButtonAiry.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            m_ButtonAiry.FixButtonSize = VelmeTro.GUI.ButtonSize.NoChange;
            // The Airy button takes the unit combo's width of 100 and sits 8 pixels to its right.
            m_ButtonAiry.Width = m_ComboBoxPinholeUnit.Width;
            m_ButtonAiry.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleSetupQuality_Airy");
            m_ButtonAiry.Location = new Point(m_ComboBoxPinholeUnit.Right + 8, m_TrackBarPinhole.Bottom + 5);
            m_ButtonAiry.Visible = true;
            m_ButtonAiry.Enabled = true;
            m_ButtonAiry.Click += new EventHandler(m_ButtonAiry_Click);


            m_PanelPinhole.Controls.Add(m_TrackBarPinhole);
            
            m_PanelPinhole.Controls.Add(m_TextBoxPinhole);
            
            m_PanelPinhole.Controls.Add(m_LabelPinholeUnit);
            
            m_PanelPinhole.Controls.Add(m_LabelUnit);
            
            m_PanelPinhole.Controls.Add(m_ComboBoxPinholeUnit);
            
            m_PanelPinhole.Controls.Add(m_ButtonAiry);
            
            m_PanelPinhole.Controls.Add(m_PinholeDescription);
            // The panel height is set only after every child is placed, so the panel ends exactly
            // at the Airy button's bottom edge.
            m_PanelPinhole.Height = m_ButtonAiry.Bottom;

            this.Controls.Add(m_PanelPinhole);
            
        }
        #endregion

    }
}
