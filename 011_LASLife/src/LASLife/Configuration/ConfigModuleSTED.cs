/*
 * Builds the STED settings page of the configuration dialog and keeps it in step with the hardware
 * server's STED state nodes. The page has panels for up to two delay lines, the incoupling filter
 * wheel, beam alignment and the maximum pixel size. CreateControls builds the panels in a fixed
 * order, because later panels take their positions from earlier ones, and then fills every control
 * from the server nodes. User edits in trackbars, text boxes and the combo box are written
 * straight back to those nodes. The observer registered in the constructor calls OnUpdateObserver
 * when a watched node changes, and that handler re-reads the affected group. RelocateTabControls
 * then shows or hides the delay panels and centres all panels horizontally on the tab page.
 */
using SoftwarePatterns;
using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using ResLibrary;
using VelmeTro.GUI;
using VelmeTro.General;
using HWServerConnection;
using GUISubject;
using LASLife.Modules;

namespace LASLife.Configuration
{
    /// <summary>
    /// Configuration module for STED hardware; base-class members such as m_TabPageBlank,
    /// m_TabControl, m_Observer and the header labels come from ConfigBaseModule.
    /// </summary>
    public class ConfigModuleSTED : ConfigBaseModule
    {
        /// <summary>
        /// Controls of the first delay-line group: a trackbar and a text box that mirror each
        /// other, a unit label and a reset button, all inside m_PanelDelayTime.
        /// </summary>
        protected VelmeTro.GUI.LMSControlPanel m_PanelDelayTime;
        protected VelmeTro.GUI.LMSLabel m_LabelDescDelayTime;
        protected VelmeTro.GUI.LMSLabel m_LabelDelayTimeUnit;
        protected VelmeTro.GUI.RALVONOTextBox m_TBDelayTime;
        protected VelmeTro.GUI.RALVONOTrackBar m_TrackBarDelayTime;
        protected VelmeTro.GUI.LMSButton m_ButtonResetDelayTime;

        /// <summary>
        /// Same set of controls for the second delay line; its panel stays hidden unless the server
        /// reports support for a second delay line.
        /// </summary>
        protected VelmeTro.GUI.LMSControlPanel m_PanelDelayTime2;
        protected VelmeTro.GUI.LMSLabel m_LabelDescDelayTime2;
        protected VelmeTro.GUI.LMSLabel m_LabelDelayTime2Unit;
        protected VelmeTro.GUI.RALVONOTextBox m_TBDelayTime2;
        protected VelmeTro.GUI.RALVONOTrackBar m_TrackBarDelayTime2;
        protected VelmeTro.GUI.LMSButton m_ButtonResetDelayTime2;

        /// <summary>
        /// Alignment group with one button that floats the beam alignment panel and one that opens
        /// the beam routing alignment window.
        /// </summary>
        protected VelmeTro.GUI.LMSControlPanel m_PanelAlignment;
        protected VelmeTro.GUI.LMSButton m_ButtonBeamAlignment;
        protected VelmeTro.GUI.LMSButton m_ButtonBeamRoutingAlignment;

        protected VelmeTro.GUI.LMSControlPanel m_PanelFilters;
        protected VelmeTro.GUI.LMSComboBox m_ComboBoxIncouplingFilters;
        /// <summary>
        /// Built around the filter combo box in CreateFilterControls; OnUpdateObserver passes it
        /// the CanDoTurnSTEDFilteWheels flag through SetAdditionalEnableState.
        /// </summary>
        ScanDependentEnabler MFPScamDepEnabler;
        protected VelmeTro.GUI.LMSLabel m_LabelFilter;

        /// <summary>
        /// Pixel-size group; the trackbar range is fixed to 10..100 in CreatePixelSizeControls, and
        /// m_TBPixelSize_TextSubmitted validates against that same range.
        /// </summary>
        protected VelmeTro.GUI.LMSControlPanel m_PanelPixelSize;
        protected VelmeTro.GUI.RALVONOTextBox m_TBPixelSize;
        protected VelmeTro.GUI.RALVONOTrackBar m_TrackBarPixelSize;
        protected VelmeTro.GUI.LMSLabel m_LabelDescPixelSize;
        protected VelmeTro.GUI.LMSLabel m_LabelDescPixelSizeUnit;
                
        /// <summary>
        /// Thin vertical strip separating the left column (delay lines, pixel size) from the right
        /// column (filters, alignment).
        /// </summary>
        protected Panel m_PanelDivider;

        protected int m_nYPanelOffset = 0;

        /// <summary>
        /// Support flags read from the server in InitDelayLineControls; RelocateTabControls uses
        /// them to decide which delay panels are visible.
        /// </summary>
        protected bool m_bSupportFirstDelayLine = false;
        protected bool m_bSupportSecondDelayLine = false;
        /// <summary>
        /// Guards the one-time 120-pixel downward shift in RelocateTabControls, so repeated layout
        /// passes do not push the panels further down each time.
        /// </summary>
        protected bool m_bMovedForSecondDelayLineSupport = false;

        /// <summary>
        /// Registers the observer on every node the page displays; the handler is attached before
        /// any node is registered. SupportSTEDFirstDelayLine, SupportSTEDSecondDelayLine,
        /// MaxPixelSizeUnit and CanDoSTEDBeamrouting are read in this class but not registered
        /// here, so they are only re-read when some other refresh runs.
        /// </summary>
        public ConfigModuleSTED()
            : base()
        {
            LinkHelp("DLG_configuration_sted_settings.html");

            m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
            m_Observer.Register(GUISubjectNode.Instance.ConfigModuleDataList);

            m_Observer.Register(ServerStateNode_Root.Instance.Confocal.STEDDefinition.DelayLine);
            m_Observer.Register(ServerStateNode_Root.Instance.Confocal.STEDDefinition.DelayLine2);
            m_Observer.Register(ServerStateNode_Root.Instance.Confocal.STEDDefinition.DelayLineUnit);
            m_Observer.Register(ServerStateNode_Root.Instance.Confocal.STEDDefinition.MaxDelayLine);
            m_Observer.Register(ServerStateNode_Root.Instance.Confocal.STEDDefinition.MinDelayLine);

            m_Observer.Register(ServerStateNode_Root.Instance.Confocal.STEDDefinition.IsSTEDActive);
            m_Observer.Register(ServerStateNode_Root.Instance.Confocal.STEDDefinition.MaxPixelSize);

            m_Observer.Register(ServerStateNode_Root.Instance.Confocal.STEDDefinition.CanDoTurnSTEDFilteWheels);

            m_Observer.Register(ServerStateNode_Root.Instance.Confocal.HWParameter.STEDIncoupling.CountEntry);

            // The STEDIncoupling node is used in two ways: it is cast to a filter-wheel node to
            // reach the slot properties, and InitFilterControls enumerates it as a collection of
            // filters.
            ServerStateNode_FilterWheel stateFW = ((ServerStateNode_FilterWheel)ServerStateNode_Root.Instance.Confocal.HWParameter.STEDIncoupling);
            m_Observer.Register(stateFW.CurrentSlotPosition);
            m_Observer.Register(stateFW.SlotIndexMin);
            m_Observer.Register(stateFW.SlotIndexMax);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        /// <summary>
        /// Handles changes of observed objects.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnUpdateObserver(object sender, EventArgs e)
        {
            // Each check re-reads only the group whose node changed. InitDelayLineControls
            // refreshes both delay lines together, so it may run twice when both values change in
            // one update. Changes to the min, max or unit nodes on their own do not trigger a
            // refresh in this handler.
            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.STEDDefinition.DelayLine))
            {
                InitDelayLineControls();
            }
            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.STEDDefinition.DelayLine2))
            {
                InitDelayLineControls();
            }
            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.STEDDefinition.MaxPixelSize))
            {
                InitPixelSizeControls();
            }

            bool bSTEDActive = m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.STEDDefinition.IsSTEDActive);

            // A change in the filter count or in the current slot rebuilds the whole combo box
            // list and re-applies the selection.
            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.HWParameter.STEDIncoupling.CountEntry))
            {
                InitFilterControls();
            }
            if (m_Observer.HasEntryChanged(((ServerStateNode_FilterWheel)ServerStateNode_Root.Instance.Confocal.HWParameter.STEDIncoupling).CurrentSlotPosition))
            {
                InitFilterControls();
            }

            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.STEDDefinition.CanDoTurnSTEDFilteWheels))
            {
                // The flag is passed to the enabler before the list is rebuilt, so the combo box's
                // enable state is set by the time InitFilterControls repopulates it.
                MFPScamDepEnabler.SetAdditionalEnableState((bool)ServerStateNode_Root.Instance.Confocal.STEDDefinition.CanDoTurnSTEDFilteWheels.Get());
                // Adapt the "enable" state
                InitFilterControls();
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
        }

        /// <summary>
        /// Runs after the base layout. The first delay panel is only hidden here and never shown
        /// again. When the second delay line is supported, its panel, which is created at the same
        /// (20,20) spot as the first, and the pixel-size panel below it are moved down once by 120
        /// pixels so the second panel clears the first.
        /// </summary>
        protected override void RelocateTabControls()
        {
            base.RelocateTabControls();
            if (!m_bSupportFirstDelayLine)
                m_PanelDelayTime.Visible = false;
            // apapted layout for second delay line support                
            if (m_bSupportSecondDelayLine)
            {
                if (!m_bMovedForSecondDelayLineSupport)
                {
                    int nDY = 120;
                    m_bMovedForSecondDelayLineSupport = true;
                    m_PanelDelayTime2.Location = new Point(m_PanelDelayTime2.Location.X, m_PanelDelayTime2.Location.Y + nDY);
                    m_PanelPixelSize.Location = new Point(m_PanelPixelSize.Location.X, m_PanelPixelSize.Location.Y + nDY);
                }
                m_PanelDelayTime2.Visible = true;
            }
            else
                m_PanelDelayTime2.Visible = false;

            // Centring: nMaxWidth is the span from the left edge of the delay panel to the right
            // edge of the filters panel, and the offset splits the remaining tab width equally.
            // Example: left 20, filters right 720, tab right 800 gives nMaxWidth 700 and offset
            // (800 - 40 - 700) / 2 = 30. The offset is added to each panel's current X.
            int nMaxWidth = m_PanelFilters.Right - m_PanelDelayTime.Left;
            int nCommonXOffset = (m_TabPageBlank.Right - m_PanelDelayTime.Left * 2 - nMaxWidth) / 2;

            m_PanelDelayTime.Location = new Point(m_PanelDelayTime.Location.X + nCommonXOffset, m_PanelDelayTime.Location.Y);
            m_PanelDelayTime2.Location = new Point(m_PanelDelayTime2.Location.X + nCommonXOffset, m_PanelDelayTime2.Location.Y);            

            m_PanelDivider.Location = new Point(m_PanelDivider.Location.X + nCommonXOffset, m_PanelDivider.Location.Y);

            m_PanelFilters.Location = new Point(m_PanelFilters.Location.X + nCommonXOffset, m_PanelFilters.Location.Y);

            m_PanelPixelSize.Location = new Point(m_PanelPixelSize.Location.X + nCommonXOffset, m_PanelPixelSize.Location.Y);

            m_PanelAlignment.Location = new Point(m_PanelFilters.Location.X + nCommonXOffset, m_PanelAlignment.Location.Y);

            // The tab control is resized to end 50 pixels below the pixel-size panel, which may
            // just have moved down for the second delay line. The size is only assigned when it
            // differs.
            if (m_TabControl.Height != (m_PanelPixelSize.Bottom + 50))
            {
                m_TabControl.Size = new Size(m_TabControl.Size.Width, m_PanelPixelSize.Bottom + 50);
            }            
        }

        /// <summary>
        /// Initializes the View.
        /// </summary>
        protected override void InitModule()
        {
            // Sets the localized caption and a fixed control name for the module.
            Text = ResObj.Instance.GetString("ID_ConfigModuleSTED_Caption");
            Name = "ConfigModuleSTED";
        }

        /// <summary>
        /// Create all controls of this module.
        /// </summary>    
        protected override void CreateControls()
        {
            // The order matters. The filter and divider positions are taken from m_PanelDelayTime,
            // alignment from the filters panel and divider, and pixel size from the bottom of the
            // delay panel. The Init calls come last because InitDelayLineControls writes to both
            // delay panels, so every control must already exist.
            InitDescriptionControls();
            CreateDelayTimeControls();
            CreateFilterControls();

            CreateDelayTime2Controls();
            
            CreateAlignmentControls();
            CreatePixelSizeControls();
            
            InitDelayLineControls();
            InitPixelSizeControls();
            InitFilterControls();

            // Initial sizing: the tab control reaches 50 pixels below the pixel-size panel, and
            // the module itself extends 40 pixels below the tab control.
            m_TabControl.Size = new Size(m_TabControl.Size.Width, m_PanelPixelSize.Bottom + 50);
            Height = m_TabControl.Bottom + 40;
        }

        /// <summary>
        /// Create controls.
        /// </summary>   
        protected void InitDescriptionControls()
        {
            // Fills the inherited header area (picture, hardware and firmware labels) from
            // resources and hides the hardware description label.
            TopLine = true;
            BottomLine = false;

            m_PictureBox.Image = ResObj.Instance.GetBitmap("ID_Config_STED_enable");
            m_LabelHWIdentifier.Text = ResObj.Instance.GetString("ID_Config_STED_Type");
            m_LabelHWDescription.Visible = false;
            m_LabelFWIdentifier.Text = ResObj.Instance.GetString("ID_Config_STED_Version");
            m_LabelFWDescription.Text = "";
        }

        /// <summary>
        /// Create controls.
        /// </summary>   
        protected void CreateDelayTimeControls()
        {
            // Lays out one row inside a 300-pixel group, each control 5 pixels right of the
            // previous one: label 5..45, trackbar 50..205, text box 210..260, unit label 265..295.
            // The reset button sits below the row.
            int nGroupboxWidth = 300;

            m_PanelDelayTime = new LMSControlPanel();
            m_PanelDelayTime.PanelStyle = ControlPanelStyle.Group;
            m_PanelDelayTime.Floating = false;
            m_PanelDelayTime.Text = ResObj.Instance.GetString("ID_ConfigModuleSTED_DelayTime_Caption");
            m_PanelDelayTime.CaptionLine = true;

            // ----------------------------------------------------
            m_LabelDescDelayTime = new LMSLabel();
            m_LabelDescDelayTime.Text = ResObj.Instance.GetString("ID_ConfigModuleSTED_DelayTime_Label");
            m_LabelDescDelayTime.TextAlign = ContentAlignment.MiddleLeft;
            m_LabelDescDelayTime.Size = new Size(40, 23);
            m_LabelDescDelayTime.Location = new Point(5, 35);

            // ----------------------------------------------------
            m_TrackBarDelayTime = new RALVONOTrackBar();
            m_TrackBarDelayTime.TickFrequency = 10;
            m_TrackBarDelayTime.Width = 155;
            m_TrackBarDelayTime.Location = new Point(m_LabelDescDelayTime.Right + 5, 35);
            // User moves of the trackbar write the delay to the server. InitDelayLineControls uses
            // ValueWithoutEvent so that its refreshes do not come back through this handler.
            m_TrackBarDelayTime.ValueChanged += new EventHandler(OnTrackBarDelayTimeChanged);

            // ----------------------------------------------------
            m_TBDelayTime = new RALVONOTextBox();
            m_TBDelayTime.Text = "0";
            m_TBDelayTime.Size = new Size(50, 23);
            m_TBDelayTime.Location = new Point(m_TrackBarDelayTime.Right + 5, 37);
            // The value is validated and applied only when the text is submitted, not on every
            // keystroke.
            m_TBDelayTime.TextSubmitted += new EventHandler(m_TBDelayTime_TextSubmitted);

            // ----------------------------------------------------
            m_LabelDelayTimeUnit = new LMSLabel();
            // Left empty here; InitDelayLineControls fills it from the server's DelayLineUnit
            // node.
            m_LabelDelayTimeUnit.Text = "";
            m_LabelDelayTimeUnit.TextAlign = ContentAlignment.MiddleLeft;
            m_LabelDelayTimeUnit.Size = new Size(30, 23);
            m_LabelDelayTimeUnit.Location = new Point(m_TBDelayTime.Right + 5, 35);

            // ----------------------------------------------------
            m_ButtonResetDelayTime = new LMSButton();
            m_ButtonResetDelayTime.Text = ResObj.Instance.GetString("ID_ConfigModuleSTED_DelayTime_ButtonText");
            // Placed near the right edge of the 300-pixel group, 10 pixels below the trackbar.
            m_ButtonResetDelayTime.Location = new Point(nGroupboxWidth - m_ButtonResetDelayTime.Width - 5, m_TrackBarDelayTime.Bottom + 10);
            m_ButtonResetDelayTime.Width = 120;
            m_ButtonResetDelayTime.Click += new EventHandler(m_ButtonResetDelayTime_Click);

            // ----------------------------------------------------
            m_PanelDelayTime.Location = new Point(20, 20);
            // The panel height follows the button's bottom plus 10, so the group wraps its
            // content.
            m_PanelDelayTime.Size = new Size(nGroupboxWidth, m_ButtonResetDelayTime.Bottom + 10);
            m_PanelDelayTime.Controls.Add(m_LabelDescDelayTime);
            m_PanelDelayTime.Controls.Add(m_TrackBarDelayTime);
            m_PanelDelayTime.Controls.Add(m_TBDelayTime);
            m_PanelDelayTime.Controls.Add(m_LabelDelayTimeUnit);
            m_PanelDelayTime.Controls.Add(m_ButtonResetDelayTime);
            m_TabPageBlank.Controls.Add(m_PanelDelayTime);
        }

        /// <summary>
        /// Create controls.
        /// </summary>   
        protected void CreateDelayTime2Controls()
        {
            // Same layout as CreateDelayTimeControls, wired to the DelayLine2 node and to reset
            // channel 1.
            int nGroupboxWidth = 300;

            m_PanelDelayTime2 = new LMSControlPanel();
            m_PanelDelayTime2.PanelStyle = ControlPanelStyle.Group;
            m_PanelDelayTime2.Floating = false;
            // Uses the same caption as the first panel; InitDelayLineControls adds " 1" and " 2"
            // when both lines are supported.
            m_PanelDelayTime2.Text = ResObj.Instance.GetString("ID_ConfigModuleSTED_DelayTime_Caption");
            m_PanelDelayTime2.CaptionLine = true;

            // ----------------------------------------------------
            m_LabelDescDelayTime2 = new LMSLabel();
            m_LabelDescDelayTime2.Text = ResObj.Instance.GetString("ID_ConfigModuleSTED_DelayTime_Label");
            m_LabelDescDelayTime2.TextAlign = ContentAlignment.MiddleLeft;
            m_LabelDescDelayTime2.Size = new Size(40, 23);
            m_LabelDescDelayTime2.Location = new Point(5, 35);

            // ----------------------------------------------------
            m_TrackBarDelayTime2 = new RALVONOTrackBar();
            m_TrackBarDelayTime2.TickFrequency = 10;
            m_TrackBarDelayTime2.Width = 155;
            m_TrackBarDelayTime2.Location = new Point(m_LabelDescDelayTime2.Right + 5, 35);
            m_TrackBarDelayTime2.ValueChanged += new EventHandler(OnTrackBarDelayTime2Changed);

            // ----------------------------------------------------
            m_TBDelayTime2 = new RALVONOTextBox();
            m_TBDelayTime2.Text = "0";
            m_TBDelayTime2.Size = new Size(50, 23);
            m_TBDelayTime2.Location = new Point(m_TrackBarDelayTime2.Right + 5, 37);
            m_TBDelayTime2.TextSubmitted += new EventHandler(m_TBDelayTime2_TextSubmitted);

            // ----------------------------------------------------
            m_LabelDelayTime2Unit = new LMSLabel();
            m_LabelDelayTime2Unit.Text = "";
            m_LabelDelayTime2Unit.TextAlign = ContentAlignment.MiddleLeft;
            m_LabelDelayTime2Unit.Size = new Size(30, 23);
            m_LabelDelayTime2Unit.Location = new Point(m_TBDelayTime2.Right + 5, 35);

            // ----------------------------------------------------
            m_ButtonResetDelayTime2 = new LMSButton();
            m_ButtonResetDelayTime2.Text = ResObj.Instance.GetString("ID_ConfigModuleSTED_DelayTime_ButtonText");
            m_ButtonResetDelayTime2.Location = new Point(nGroupboxWidth - m_ButtonResetDelayTime2.Width - 5, m_TrackBarDelayTime2.Bottom + 10);
            m_ButtonResetDelayTime2.Width = 120;
            m_ButtonResetDelayTime2.Click += new EventHandler(m_ButtonResetDelayTime2_Click);

            // ----------------------------------------------------
            m_PanelDelayTime2.Location = new Point(20, 20);
            m_PanelDelayTime2.Size = new Size(nGroupboxWidth, m_ButtonResetDelayTime2.Bottom + 10);
            m_PanelDelayTime2.Controls.Add(m_LabelDescDelayTime2);
            m_PanelDelayTime2.Controls.Add(m_TrackBarDelayTime2);
            m_PanelDelayTime2.Controls.Add(m_TBDelayTime2);
            m_PanelDelayTime2.Controls.Add(m_LabelDelayTime2Unit);
            m_PanelDelayTime2.Controls.Add(m_ButtonResetDelayTime2);

            // Starts hidden; RelocateTabControls makes it visible only when the second delay line
            // is supported.
            m_PanelDelayTime2.Visible = false;
            m_TabPageBlank.Controls.Add(m_PanelDelayTime2);
        }

        /// <summary>
        /// Create controls.
        /// </summary> 
        protected void CreateFilterControls()
        {
            // Depends on CreateDelayTimeControls having run: the divider is placed 40 pixels right
            // of the delay panel, and the filters panel 40 pixels right of the divider, with the
            // same size as the delay panel.
            m_PanelFilters = new LMSControlPanel();
            m_PanelFilters.PanelStyle = ControlPanelStyle.Group;
            m_PanelFilters.Floating = false;
            m_PanelFilters.Text = ResObj.Instance.GetString("ID_ConfigModuleSTED_IncouplingFilter_Caption");
            m_PanelFilters.CaptionLine = true;

            m_PanelDivider = new Panel();
            m_PanelDivider.BackColor = LMSColor.GrayWhite;
            m_PanelDivider.AutoScroll = false;
            // Anchored top and bottom so the divider stretches with the tab page height.
            m_PanelDivider.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left);

            // ---
            m_LabelFilter = new LMSLabel();
            m_LabelFilter.Name = "m_LabelFilter";
            m_LabelFilter.TextAlign = ContentAlignment.MiddleLeft;
            m_LabelFilter.Text = "Select Filter:";
            m_LabelFilter.Size = new Size(60, 23);
            m_LabelFilter.Location = new Point(5, 35);

            m_ComboBoxIncouplingFilters = new LMSComboBox();
            m_ComboBoxIncouplingFilters.Name = "m_ComboBoxIncouplingFilters";
            // Read-only so the user can only pick an existing filter name, whose index is then
            // used as the wheel slot.
            m_ComboBoxIncouplingFilters.ReadOnly = true;
            m_ComboBoxIncouplingFilters.SelectedIndexChanged += new EventHandler(m_ComboBoxIncouplingFilters_SelectedIndexChanged);
            // Created right after the combo box it controls, before any enable state is fed to it
            // from OnUpdateObserver.
            MFPScamDepEnabler = new ScanDependentEnabler(m_ComboBoxIncouplingFilters);

            m_PanelDivider.Location = new Point(m_PanelDelayTime.Right + 40, 5);
            // The divider is 3 pixels wide and runs from 5 pixels below the top of the tab page to
            // 5 pixels above its bottom.
            m_PanelDivider.Size = new Size(3, m_TabPageBlank.Height - 10);

            m_PanelFilters.Location = new Point(m_PanelDivider.Right + 40, 20);
            m_PanelFilters.Size = m_PanelDelayTime.Size;

            // ---
            m_ComboBoxIncouplingFilters.Location = new Point(m_LabelFilter.Right + 5, 35);
            m_ComboBoxIncouplingFilters.Size = new Size(160, m_ComboBoxIncouplingFilters.Size.Height);

            m_PanelFilters.Controls.Add(m_LabelFilter);
            m_PanelFilters.Controls.Add(m_ComboBoxIncouplingFilters);
            m_TabPageBlank.Controls.Add(m_PanelDivider);
            m_TabPageBlank.Controls.Add(m_PanelFilters);
        }
        /// <summary>
        /// Create controls.
        /// </summary>   
        protected void CreateAlignmentControls()
        {
            // Builds the alignment group in the right column, 25 pixels below the filters group,
            // so it must follow CreateFilterControls.
            m_PanelAlignment = new LMSControlPanel();
            m_PanelAlignment.PanelStyle = ControlPanelStyle.Group;
            m_PanelAlignment.Floating = false;
            m_PanelAlignment.Text = ResObj.Instance.GetString("ID_ConfigModuleSTED_Alignment_Caption");
            m_PanelAlignment.CaptionLine = true;

            // ---
            m_ButtonBeamAlignment = new LMSButton();
            m_ButtonBeamAlignment.Text = ResObj.Instance.GetString("ID_ConfigModuleSTED_Alignment_ButtonText");
            m_ButtonBeamAlignment.Width = 120;
            m_ButtonBeamAlignment.Location = new Point(10, 35);
            m_ButtonBeamAlignment.Click += new EventHandler(m_ButtonBeamAlignment_Click);

            m_ButtonBeamRoutingAlignment = new LMSButton();
            m_ButtonBeamRoutingAlignment.Text = ResObj.Instance.GetString("ID_ConfigModuleSTED_BeamAlignment_ButtonText");
            m_ButtonBeamRoutingAlignment.Width = 120;
            // Visibility comes from CanDoSTEDBeamrouting once, at creation; that node is not
            // observed, so later changes do not show or hide the button.
            m_ButtonBeamRoutingAlignment.Visible = (bool)ServerStateNode_Root.Instance.Confocal.STEDDefinition.CanDoSTEDBeamrouting.Get();
            m_ButtonBeamRoutingAlignment.Location = new Point(m_ButtonBeamAlignment.Right + 5, 35);
            m_ButtonBeamRoutingAlignment.Click += new EventHandler(m_ButtonBeamRoutingAlignment_Click);
            // ---

            m_PanelAlignment.Location = new Point(m_PanelDivider.Right + 40, m_PanelFilters.Bottom + 25);
            m_PanelAlignment.Size = new Size(300, m_ButtonBeamAlignment.Bottom + 10);
            m_PanelAlignment.Controls.Add(m_ButtonBeamAlignment);
            m_PanelAlignment.Controls.Add(m_ButtonBeamRoutingAlignment);
            m_TabPageBlank.Controls.Add(m_PanelAlignment);
        }

        /// <summary>
        /// Builds the pixel-size group 25 pixels below the first delay panel, using the same row
        /// layout as the delay-line groups.
        /// </summary>
        protected void CreatePixelSizeControls()
        {
            m_PanelPixelSize = new LMSControlPanel();
            m_PanelPixelSize.PanelStyle = ControlPanelStyle.Group;
            m_PanelPixelSize.Floating = false;
            m_PanelPixelSize.Text = ResObj.Instance.GetString("ID_ConfigModuleSTED_PixelSize_Caption");
            m_PanelPixelSize.CaptionLine = true;

            // ----------------------------------------------------
            m_LabelDescPixelSize = new LMSLabel();
            m_LabelDescPixelSize.Text = ResObj.Instance.GetString("ID_ConfigModuleSTED_PixelSize_LabelDesc");
            m_LabelDescPixelSize.TextAlign = ContentAlignment.MiddleLeft;
            m_LabelDescPixelSize.Size = new Size(40, 23);
            m_LabelDescPixelSize.Location = new Point(5, 35);

            // ----------------------------------------------------
            m_TrackBarPixelSize = new RALVONOTrackBar();
            m_TrackBarPixelSize.Name = "m_TrackBarPixelSize";
            // The fixed 10..100 range is also spelled out in the validation message of
            // m_TBPixelSize_TextSubmitted, so both places must change together.
            m_TrackBarPixelSize.Minimum = 10;
            m_TrackBarPixelSize.Maximum = 100;
            m_TrackBarPixelSize.TickFrequency = 10;
            m_TrackBarPixelSize.Width = 155;
            m_TrackBarPixelSize.Location = new Point(m_LabelDescPixelSize.Right + 5, 35);
            m_TrackBarPixelSize.ValueChanged += new EventHandler(m_TrackBarPixelSize_ValueChanged);

            // ----------------------------------------------------
            m_TBPixelSize = new RALVONOTextBox();
            m_TBPixelSize.Text = "0";
            m_TBPixelSize.Size = new Size(50, 23);
            m_TBPixelSize.Location = new Point(m_TrackBarPixelSize.Right + 5, 37);
            m_TBPixelSize.TextSubmitted += new EventHandler(m_TBPixelSize_TextSubmitted);

            // ----------------------------------------------------
            m_LabelDescPixelSizeUnit = new LMSLabel();
            m_LabelDescPixelSizeUnit.Text = ResObj.Instance.GetString("ID_ConfigModuleSTED_PixelSize_LabelUnit");
            m_LabelDescPixelSizeUnit.TextAlign = ContentAlignment.MiddleLeft;
            m_LabelDescPixelSizeUnit.Size = new Size(30, 23);
            m_LabelDescPixelSizeUnit.Location = new Point(m_TBPixelSize.Right + 5, 35);

            // ----------------------------------------------------
            m_PanelPixelSize.Controls.Add(m_LabelDescPixelSize);
            m_PanelPixelSize.Controls.Add(m_TrackBarPixelSize);
            m_PanelPixelSize.Controls.Add(m_TBPixelSize);
            m_PanelPixelSize.Controls.Add(m_LabelDescPixelSizeUnit);

            m_PanelPixelSize.Size = new Size(300, m_TrackBarPixelSize.Bottom + 10);
            m_PanelPixelSize.Location = new Point(20, m_PanelDelayTime.Bottom + 25);
            m_TabPageBlank.Controls.Add(m_PanelPixelSize);
        }

        /// <summary>
        /// Refreshes both delay-line groups from the server. It is called from CreateControls and
        /// whenever either delay value changes. The support flags updated here are what
        /// RelocateTabControls reads later.
        /// </summary>
        protected void InitDelayLineControls()
        {
            int nDelayLine = (int)ServerStateNode_Root.Instance.Confocal.STEDDefinition.DelayLine.Get();
            int nMinDelay = (int)ServerStateNode_Root.Instance.Confocal.STEDDefinition.MinDelayLine.Get();
            int nMaxDelay = (int)ServerStateNode_Root.Instance.Confocal.STEDDefinition.MaxDelayLine.Get();

            m_bSupportFirstDelayLine = (bool)ServerStateNode_Root.Instance.Confocal.STEDDefinition.SupportSTEDFirstDelayLine.Get();
            m_bSupportSecondDelayLine = (bool)ServerStateNode_Root.Instance.Confocal.STEDDefinition.SupportSTEDSecondDelayLine.Get();

            // Clamps the value into [min, max] before it reaches the trackbar. Example: min 0, max
            // 500, value 620 gives 500, and value -3 gives 0. If min exceeds max, the result is
            // max (min 10, max 5 gives 5).
            nDelayLine = Math.Max(nMinDelay, nDelayLine);
            nDelayLine = Math.Min(nDelayLine, nMaxDelay);

            m_TBDelayTime.Text = System.Convert.ToString(nDelayLine);
            m_TrackBarDelayTime.Minimum = nMinDelay;
            m_TrackBarDelayTime.Maximum = nMaxDelay;
            m_TrackBarDelayTime.TickFrequency = GetTickFrequency(nMinDelay, nMaxDelay);
            // Assigned without raising ValueChanged, so a refresh does not write the same value
            // back to the server.
            m_TrackBarDelayTime.ValueWithoutEvent = nDelayLine;

            string unit = (string)ServerStateNode_Root.Instance.Confocal.STEDDefinition.DelayLineUnit.Get();
            m_LabelDelayTimeUnit.Text = unit;

            // second delay line
            if (m_bSupportSecondDelayLine)
            {
                m_PanelDelayTime.Text = ResObj.Instance.GetString("ID_ConfigModuleSTED_DelayTime_Caption") + " 1";
                m_PanelDelayTime2.Text = ResObj.Instance.GetString("ID_ConfigModuleSTED_DelayTime_Caption") + " 2";

                nDelayLine = (int)ServerStateNode_Root.Instance.Confocal.STEDDefinition.DelayLine2.Get();
                nMinDelay = (int)ServerStateNode_Root.Instance.Confocal.STEDDefinition.MinDelayLine.Get();
                nMaxDelay = (int)ServerStateNode_Root.Instance.Confocal.STEDDefinition.MaxDelayLine.Get();

                nDelayLine = Math.Max(nMinDelay, nDelayLine);
                nDelayLine = Math.Min(nDelayLine, nMaxDelay);

                m_TBDelayTime2.Text = System.Convert.ToString(nDelayLine);
                m_TrackBarDelayTime2.Minimum = nMinDelay;
                m_TrackBarDelayTime2.Maximum = nMaxDelay;
                m_TrackBarDelayTime2.TickFrequency = GetTickFrequency(nMinDelay, nMaxDelay);
                m_TrackBarDelayTime2.ValueWithoutEvent = nDelayLine;

                unit = (string)ServerStateNode_Root.Instance.Confocal.STEDDefinition.DelayLineUnit.Get();
                m_LabelDelayTime2Unit.Text = unit;
            }
        }

        /// <summary>
        /// Copies MaxPixelSize and its unit into the text box, unit label and trackbar. Unlike the
        /// delay values, this value is not clamped before it goes to the trackbar, which has a
        /// fixed 10..100 range.
        /// </summary>
        protected void InitPixelSizeControls()
        {
            int value = (int)ServerStateNode_Root.Instance.Confocal.STEDDefinition.MaxPixelSize.Get();
            m_TBPixelSize.Text = System.Convert.ToString(value);
            string unit = (string)ServerStateNode_Root.Instance.Confocal.STEDDefinition.MaxPixelSizeUnit.Get();
            m_LabelDescPixelSizeUnit.Text = unit;
            m_TrackBarPixelSize.ValueWithoutEvent = value;
        }

        /// <summary>
        /// Rebuilds the combo box list in enumeration order, so item index i is the filter of slot
        /// i. The selection is then set from CurrentSlotPosition without raising
        /// SelectedIndexChanged, so the refresh does not move the wheel.
        /// </summary>
        protected void InitFilterControls()
        {
            m_ComboBoxIncouplingFilters.Items.Clear();
            foreach (ServerStateNode_Filter state_filter in ServerStateNode_Root.Instance.Confocal.HWParameter.STEDIncoupling)
            {
                m_ComboBoxIncouplingFilters.Items.Add((string)state_filter.FilterName.Get());
            }

            int nSel = (int)((ServerStateNode_FilterWheel)ServerStateNode_Root.Instance.Confocal.HWParameter.STEDIncoupling).CurrentSlotPosition.Get();
            // Only a valid item index is selected. Example: with four filters, slot 4 or -1 clears
            // both the selection and the text, leaving the box blank.
            if (nSel >= 0 && nSel < m_ComboBoxIncouplingFilters.Items.Count)
                m_ComboBoxIncouplingFilters.SelectedIndexWithoutEvent = nSel;
            else
            {
                m_ComboBoxIncouplingFilters.SelectedIndexWithoutEvent = -1;
                m_ComboBoxIncouplingFilters.Text = "";
            }
        }

        /// <summary>
        /// The bounds and the current server value are read before parsing, so an out-of-range
        /// entry can be reverted to the last accepted value.
        /// </summary>
        private void m_TBDelayTime_TextSubmitted(object sender, EventArgs e)
        {
            int nMin = (int)ServerStateNode_Root.Instance.Confocal.STEDDefinition.MinDelayLine.Get();
            int nMax = (int)ServerStateNode_Root.Instance.Confocal.STEDDefinition.MaxDelayLine.Get();
            int nCurrent = (int)ServerStateNode_Root.Instance.Confocal.STEDDefinition.DelayLine.Get();

            try
            {
                // Non-numeric or too-large text makes Convert.ToInt32 throw; the catch shows a
                // message box and leaves the typed text unchanged.
                int nValue = System.Convert.ToInt32(m_TBDelayTime.Text);
                // The range check is inclusive. The server is written first, and then the trackbar
                // is moved through Value rather than ValueWithoutEvent.
                if (nValue >= nMin && nValue <= nMax)
                {
                    ServerStateNode_Root.Instance.Confocal.STEDDefinition.DelayLine.Set(nValue);
                    this.m_TrackBarDelayTime.Value = System.Convert.ToInt32(m_TBDelayTime.Text);
                }
                else
                {
                    // Out of range: the text box is reset to the server's current value, and the
                    // validation message gives the limits, for example Part1 text, 0, Part2 text,
                    // 500.
                    m_TBDelayTime.Text = System.Convert.ToString(nCurrent);
                    string msg = string.Format(ResObj.Instance.GetString("ID_ConfigModuleSTED_MessageBox1_Part1") + "{0}" + ResObj.Instance.GetString("ID_ConfigModuleSTED_MessageBox1_Part2") + "{1}.", nMin, nMax);
                    m_TBDelayTime.ShowValidationMessage(msg);
                }
            }
            catch (Exception)
            {
                RALVONOMessageBox.Show(ResObj.Instance.GetString("ID_ConfigModuleSTED_MessageBox2"));
            }
        }

        /// <summary>
        /// Same flow as m_TBDelayTime_TextSubmitted, applied to the DelayLine2 node and the second
        /// group's controls. It still validates against the shared MinDelayLine and MaxDelayLine
        /// bounds.
        /// </summary>
        private void m_TBDelayTime2_TextSubmitted(object sender, EventArgs e)
        {
            int nMin = (int)ServerStateNode_Root.Instance.Confocal.STEDDefinition.MinDelayLine.Get();
            int nMax = (int)ServerStateNode_Root.Instance.Confocal.STEDDefinition.MaxDelayLine.Get();
            int nCurrent = (int)ServerStateNode_Root.Instance.Confocal.STEDDefinition.DelayLine2.Get();

            try
            {
                int nValue = System.Convert.ToInt32(m_TBDelayTime2.Text);
                if (nValue >= nMin && nValue <= nMax)
                {
                    ServerStateNode_Root.Instance.Confocal.STEDDefinition.DelayLine2.Set(nValue);
                    this.m_TrackBarDelayTime2.Value = System.Convert.ToInt32(m_TBDelayTime2.Text);
                }
                else
                {
                    m_TBDelayTime2.Text = System.Convert.ToString(nCurrent);
                    string msg = string.Format(ResObj.Instance.GetString("ID_ConfigModuleSTED_MessageBox1_Part1") + "{0}" + ResObj.Instance.GetString("ID_ConfigModuleSTED_MessageBox1_Part2") + "{1}.", nMin, nMax);
                    m_TBDelayTime2.ShowValidationMessage(msg);
                }
            }
            catch (Exception)
            {
                RALVONOMessageBox.Show(ResObj.Instance.GetString("ID_ConfigModuleSTED_MessageBox2"));
            }
        }

        /// <summary>
        /// Sends the default-delay command for channel 0. The controls are not changed here; they
        /// follow the DelayLine node through OnUpdateObserver.
        /// </summary>
        private void m_ButtonResetDelayTime_Click(object sender, EventArgs e)
        {
            CommandScanner_SetDefaultDelayTime cmd = new CommandScanner_SetDefaultDelayTime();
            cmd.nChannelID = 0;
            cmd.Do();
        }

        /// <summary>
        /// Same command for channel 1, which corresponds to the second delay line.
        /// </summary>
        private void m_ButtonResetDelayTime2_Click(object sender, EventArgs e)
        {
            CommandScanner_SetDefaultDelayTime cmd = new CommandScanner_SetDefaultDelayTime();
            cmd.nChannelID = 1;
            cmd.Do();
        }

        /// <summary>
        /// Each click creates a new beam alignment panel and floats it over the main frame at
        /// (100,100).
        /// </summary>
        private void m_ButtonBeamAlignment_Click(object sender, EventArgs e)
        {
            ModuleSTEDBeamAlignment beamAlignmentPanel = new ModuleSTEDBeamAlignment();
            beamAlignmentPanel.Location = new Point(100, 100);
            beamAlignmentPanel.FloatPanel(MainFrame.Instance, true);
        }

        /// <summary>
        /// Each click creates a new beam routing alignment window at (100,100). It is opened
        /// through ShowDialog with the main frame as owner, unlike the beam alignment panel, which
        /// is floated.
        /// </summary>
        private void m_ButtonBeamRoutingAlignment_Click(object sender, EventArgs e)
        {
            ModuleSTEDBeamRoutingAlignment frmBeamRouting = new ModuleSTEDBeamRoutingAlignment();
            frmBeamRouting.Location = new Point(100, 100);
            frmBeamRouting.ShowDialog(MainFrame.Instance);
        }

        #region TBPixelSize and TrackBarPixelSize

        /// <summary>
        /// Bounds come from the trackbar, which is 10..100. An out-of-range entry only shows the
        /// message with those fixed numbers; the text is not reverted, unlike the delay-line
        /// handlers. Parse failures are reported on the text box rather than in a message box.
        /// </summary>
        private void m_TBPixelSize_TextSubmitted(object sender, EventArgs e)
        {
            try
            {
                int nNewSize = System.Convert.ToInt32(m_TBPixelSize.Text);
                if (nNewSize >= m_TrackBarPixelSize.Minimum && nNewSize <= m_TrackBarPixelSize.Maximum)
                {
                    ServerStateNode_Root.Instance.Confocal.STEDDefinition.MaxPixelSize.Set(nNewSize);
                    m_TrackBarPixelSize.Value = nNewSize;
                }
                else
                {
                    m_TBPixelSize.ShowValidationMessage(ResObj.Instance.GetString("ID_ConfigModuleSTED_MessageBox1_Part1") + " 10 " + ResObj.Instance.GetString("ID_ConfigModuleSTED_MessageBox1_Part2") + "100.");
                }
            }
            catch (Exception)
            {
                m_TBPixelSize.ShowValidationMessage(ResObj.Instance.GetString("ID_ConfigModuleSTED_MessageBox2"));
            }
        }

        /// <summary>
        /// Each trackbar move writes MaxPixelSize to the server and mirrors the value into the text
        /// box. Control.Update repaints the text box at once, while the trackbar may still be
        /// dragging.
        /// </summary>
        private void m_TrackBarPixelSize_ValueChanged(object sender, EventArgs e)
        {
            int value = m_TrackBarPixelSize.Value;
            ServerStateNode_Root.Instance.Confocal.STEDDefinition.MaxPixelSize.Set(value);
            m_TBPixelSize.Text = System.Convert.ToString(value);
            m_TBPixelSize.Update();
            m_Observer.Update();
        }

        #endregion TBPixelSize and TrackBarPixelSize

        #region TrackBarDelayTime
        /// <summary>
        /// Each move writes the first delay line to the server and mirrors the value into the text
        /// box. This handler is not called by refreshes that use ValueWithoutEvent.
        /// </summary>
        private void OnTrackBarDelayTimeChanged(object sender, EventArgs e)
        {
            int value = m_TrackBarDelayTime.Value;
            ServerStateNode_Root.Instance.Confocal.STEDDefinition.DelayLine.Set(value);
            m_TBDelayTime.Text = System.Convert.ToString(value);
            m_TBDelayTime.Update();
            m_Observer.Update();
        }
        #endregion

        #region TrackBarDelayTime2
        /// <summary>
        /// Second delay-line counterpart of OnTrackBarDelayTimeChanged, writing to DelayLine2.
        /// </summary>
        private void OnTrackBarDelayTime2Changed(object sender, EventArgs e)
        {
            int value = m_TrackBarDelayTime2.Value;
            ServerStateNode_Root.Instance.Confocal.STEDDefinition.DelayLine2.Set(value);
            m_TBDelayTime2.Text = System.Convert.ToString(value);
            m_TBDelayTime2.Update();
            m_Observer.Update();
        }
        #endregion

        #region ComboBoxFilters
        /// <summary>
        /// Turns the combo box selection into a wheel slot, using the same item-index-equals-slot
        /// mapping as InitFilterControls.
        /// </summary>
        private void m_ComboBoxIncouplingFilters_SelectedIndexChanged(object sender, EventArgs e)
        {
            LMSComboBox combobox = (LMSComboBox)sender;

            int nIndex = combobox.SelectedIndex;

            // catch improper indices
            int nIndexMin = (int)((ServerStateNode_FilterWheel)ServerStateNode_Root.Instance.Confocal.HWParameter.STEDIncoupling).SlotIndexMin.Get();
            int nIndexMax = (int)((ServerStateNode_FilterWheel)ServerStateNode_Root.Instance.Confocal.HWParameter.STEDIncoupling).SlotIndexMax.Get();
            // Clamps the index into the wheel's slot range. Example: min 0, max 5 and no selection
            // (-1) gives slot 0, and an index of 7 gives 5.
            nIndex = Math.Min(Math.Max(nIndexMin, nIndex), nIndexMax);

            ((ServerStateNode_FilterWheel)ServerStateNode_Root.Instance.Confocal.HWParameter.STEDIncoupling).CurrentSlotPosition.Set(nIndex);
            // After the slot is written, SubjectManager.Update lets observers, including this
            // page, pick up the new CurrentSlotPosition.
            SubjectManager.Update();
        }
        #endregion

        #region Helper
        /// <summary>
        /// Returns about a tenth of the span between the bounds, rounded half up, whichever bound
        /// is larger. Examples: 0..1000 gives 100, 0..25 gives 2 with remainder 5 and so 3, 0..4
        /// gives 0, and 20..-5 (span 25) gives 3.
        /// </summary>
        private int GetTickFrequency(int Minimum, int Maximum)
        {
            int nRange = 0;
            if (Maximum >= Minimum)
            {
                nRange = (Maximum - Minimum) / 10;
                long nMod = (Maximum - Minimum) % 10;
                if (nMod >= 5)
                    nRange++;
            }
            else
            {
                nRange = (Minimum - Maximum) / 10;
                long nMod = (Minimum - Maximum) % 10;
                if (nMod >= 5)
                    nRange++;
            }
            return nRange;
        }
        #endregion
    }
}
