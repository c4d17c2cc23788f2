/*
 * Builds and runs the stage page of the configuration dialog. The page holds the stage delay
 * slider, the tile-scan overlap in micrometres and in percent, the axis flip, the merge settings,
 * the axis correction and the Mark & Find panel. CreateControls builds the panels in a fixed
 * order, because later panels copy sizes from earlier ones, and then fills them from the shared
 * state nodes. RelocateTabControls then places them in two columns. User edits are converted
 * (micrometres to metres or fractions, percent to fractions, seconds to milliseconds) and written
 * into StageSubjectNode, GUISubjectNode or ServerStateNode_Root entries, each followed by
 * m_Observer.Update(). OnUpdateObserver goes the other way: when a registered entry has changed,
 * it refreshes the matching controls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using GUISubject;
using GUILogic;
using ResLibrary;
using SoftwarePatterns;
using HWServerConnection;
using BRABETIX;

using VelmeTro.General;
using VelmeTro.GUI;

namespace LASLife.Configuration {
	/// <summary>
	/// Configuration module for the stage. Every read and write goes through the singleton nodes
	/// StageSubjectNode.Instance, GUISubjectNode.Instance and ServerStateNode_Root.Instance, so
	/// this page and any other observer of those entries share the same values.
	/// </summary>
	public class ConfigModuleStage : ConfigBaseModule {
		#region fields
		/// <summary>
		/// Singleton stage subject whose Config entry receives the stage delay as an integer number
		/// of milliseconds, e.g. 0.509 s is stored as 509.
		/// </summary>
		protected StageSubjectNode m_STAGESubject;
		/// <summary>
		/// Left-column panel with the delay slider, its text box and unit label; its size is the
		/// template for the overlap, axes and flip panels.
		/// </summary>
		protected LMSControlPanel m_PanelDelay;
		protected LMSLabel m_LabelStageDelayMouse;
		protected RALVONOTextBox m_TBXDelay;
		protected LMSLabel m_LabelStageDelayMouseUnit;
		protected RALVONOTrackBar m_SliderDelay;
		protected Panel m_PanelDivider;
		/// <summary>
		/// Right-column panel with two groups: absolute overlap in micrometres on the left, and
		/// percentage overlap ("DigitalZoom" parts) on the right.
		/// </summary>
		protected LMSControlPanel m_PanelTileScanOverlap;
		protected LMSLabel m_LabelOverlap;
		protected LMSNumericUpDown m_NumUpDownOverlapX;
		protected LMSNumericUpDown m_NumUpDownOverlapY;
		protected LMSLabel m_LabelStageOverlapXUnit;
		protected LMSLabel m_LabelStageOverlapYUnit;
		protected LMSLabel m_LabelStageOverlapX;
		protected LMSLabel m_LabelStageOverlapY;
		protected LMSLabel m_LabelOverlapAuto;
		protected LMSNumericUpDown m_NumUpDownOverlapPercX;
		protected LMSNumericUpDown m_NumUpDownOverlapPercY;
		protected LMSLabel m_LabelStageOverlapPercXUnit;
		protected LMSLabel m_LabelStageOverlapPercYUnit;
		protected LMSLabel m_LabelStageOverlapPercX;
		protected LMSLabel m_LabelStageOverlapPercY;

		/// <summary>
		/// Panel with the X/Y axis correction text boxes, shown in micrometres but stored in
		/// metres.
		/// </summary>
		protected LMSControlPanel m_PanelTileScanAxes;
		protected Panel m_PanelDivider2;
		protected RALVONOTextBox m_TBAxesX;
		protected RALVONOTextBox m_TBAxesY;
		protected LMSLabel m_LabelAxes;
		protected LMSLabel m_LabelStageAxesXUnit;
		protected LMSLabel m_LabelStageAxesYUnit;
		protected LMSLabel m_LabelStageAxesX;
		protected LMSLabel m_LabelStageAxesY;

		protected LMSControlPanel m_PanelTileScanMapOrder;
		protected LMSLabel m_LabelTileScanMapOrder;
		protected LMSRadioButton m_RButtonUniDirectional;
		protected LMSRadioButton m_RButtonBiDirectional;

		/// <summary>
		/// Panel with the X/Y flip check boxes, bound to GUISubjectNode.XaxesFlipState and
		/// YaxesFlipState.
		/// </summary>
		protected LMSControlPanel m_PanelFlipXY;
		protected LMSLabel m_LabelFlipXY;
		protected LMSCheckBox m_CheckBoxFlipX;
		protected LMSCheckBox m_CheckBoxFlipY;

		/// <summary>
		/// Panel choosing factory or custom merge settings; the three mirror/swap check boxes are
		/// enabled only when Factory is not selected.
		/// </summary>
		protected LMSControlPanel m_PanelMergeSettings;
		protected LMSLabel m_LabelFactoryMode;
		protected LMSRadioButton m_RButtonFactory;
		protected LMSRadioButton m_RButtonCustom;
		protected LMSCheckBox m_CheckBoxMirrorX;
		protected LMSCheckBox m_CheckBoxMirrorY;
		protected LMSCheckBox m_CheckBoxMirrorXY;

		/// <summary>
		/// Mark &amp; Find panel: a Restore Z-Wide check box plus two radio buttons selecting the
		/// stack definition mode.
		/// </summary>
		protected LMSControlPanel m_PanelRestoreZWide;
		protected LMSCheckBox m_CheckRestoreZWide;
		protected LMSRadioButton m_RadioStackDefBeginEndAsReferencePoint;
		protected LMSRadioButton m_RadioStackDefFocusAsReferencePoint;
		
		// local storage
		protected System.Drawing.Bitmap m_Bitmap_help;

		/// <summary>
		/// Delay range in seconds; all three values are set in InitCurrentValues (0.01 to 5.0,
		/// default 0.5) and Delay is the value last taken from the slider or the text box.
		/// </summary>
		private double DelayMin;
		private double DelayMax;
		private double Delay;
		/// <summary>
		/// Seconds per slider step, (DelayMax - DelayMin) / SliderDelayMaximum; with the values
		/// from InitCurrentValues it is 4.99 / 100 = 0.0499.
		/// </summary>
		private double DelayScale;
		/// <summary>
		/// Debounce timer that writes Delay into the stage subject 500 ms after the last slider
		/// movement; created in InitCurrentValues.
		/// </summary>
		private Timer timerDelay;

		/// <summary>
		/// Slider bounds in steps; step n maps to DelayMin + DelayScale * n, so step 1 is about
		/// 0.06 s and step 100 is 5.0 s.
		/// </summary>
		private int SliderDelayMinimum = 1;
		private int SliderDelayMaximum = 100;

		/// <summary>
		/// Last accepted text of the X and Y correction boxes, kept so that an out-of-range entry
		/// can be reverted to it.
		/// </summary>
		private string CurrentCorrXAxisValue = "";
		private string CurrentCorrYAxisValue = "";

		/// <summary>
		/// Converts metres to micrometres: image sizes and correction axes come from the server in
		/// metres, e.g. 0.0004 m times 1e6 gives 400 µm.
		/// </summary>
		public double MeterFactor = 1000000.0;
		#endregion fields

		#region constructor/destructor

		/// <summary>
		/// Constructor
		/// </summary>
		public ConfigModuleStage() {
			// store reference to the observed entry data
			m_STAGESubject = StageSubjectNode.Instance;
			
			// Subscribes before registering entries, so that any change to the entries registered
			// below reaches OnUpdateObserver.
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
			
			// register the needed data
			m_Observer.Register(m_STAGESubject.Config);
			LinkHelp("DLG_configuration_stage_configuration.html");

			m_Observer.Register(GUISubjectNode.Instance.XaxesFlipState);
			m_Observer.Register(GUISubjectNode.Instance.YaxesFlipState);

			m_Observer.Register(GUISubjectNode.Instance.MultiFrameSearch);

			m_Observer.Register(GUISubjectNode.Instance.AutoStiching);
			m_Observer.Register(GUISubjectNode.Instance.OverlapAbsX);
			m_Observer.Register(GUISubjectNode.Instance.OverlapAbsY);
			m_Observer.Register(GUISubjectNode.Instance.OverlapPercX);
			m_Observer.Register(GUISubjectNode.Instance.OverlapPercY);

			m_Observer.Register(GUISubjectNode.Instance.OverlapPercMax);

			m_Observer.Register(GUISubjectNode.Instance.MergeSettingsXaxes);
			m_Observer.Register(GUISubjectNode.Instance.MergeSettingsYaxes);
			m_Observer.Register(GUISubjectNode.Instance.MergeSettingsSwapXYaxes);

			// register the needed data
			m_Observer.Register(ServerStateNode_Root.Instance.Stage.TileScan.CorrectionAxisX);
			m_Observer.Register(ServerStateNode_Root.Instance.Stage.TileScan.CorrectionAxisY);

			m_Observer.Register(ServerStateNode_Root.Instance.Stage.TileScan.ImageSizeX);
			m_Observer.Register(ServerStateNode_Root.Instance.Stage.TileScan.ImageSizeY);

			m_Observer.Register(ServerStateNode_Root.Instance.Stage.TileScan.RunMapUnidirectional);

			m_Observer.Register(ServerStateNode_Root.Instance.Stage.TileScan.IsFactoryMergeSettings);
			m_Observer.Register(ServerStateNode_Root.Instance.Stage.TileScan.MergeSettingsXaxes);
			m_Observer.Register(ServerStateNode_Root.Instance.Stage.TileScan.MergeSettingsYaxes);
			m_Observer.Register(ServerStateNode_Root.Instance.Stage.TileScan.MergeSettingsSwapXYaxes);

			m_Observer.Register(ServerStateNode_Root.Instance.Stage.TileScan.IsUniformRandomSListActived);

			m_Observer.Register(ServerStateNode_Root.Instance.Stage.TileScan.MinimumPercentageOverlapX);
			m_Observer.Register(ServerStateNode_Root.Instance.Stage.TileScan.SetPercentageOverlapX);
			m_Observer.Register(ServerStateNode_Root.Instance.Stage.TileScan.MinimumPercentageOverlapY);
			m_Observer.Register(ServerStateNode_Root.Instance.Stage.TileScan.SetPercentageOverlapY);
			m_Observer.Register(ServerStateNode_Root.Instance.Stage.TileScan.SetOverlapXmanual);
			m_Observer.Register(ServerStateNode_Root.Instance.Stage.TileScan.SetOverlapYmanual);
			m_Observer.Register(ServerStateNode_Root.Instance.Stage.TileScan.CalculateMap);
			
			m_Observer.Register(ServerStateNode_Root.Instance.Stage.RestoringZWideAsSecondZDevice);
			m_Observer.Register(ServerStateNode_Root.Instance.Stage.StackDefinitionMode);

			// tell the stage subject
			int relVal = (int)(Delay * 1000.0);
			// Pushes Delay into the stage subject as milliseconds, using the value Delay holds at
			// this point in construction.
			m_STAGESubject.Config.Set(relVal);
		}

		/// <summary>
		/// Dispose of objects and deallocate memory
		/// </summary>
		/// <param name="disposing">true when objects need to be disposed of</param>
		protected override void Dispose(bool disposing) {
			// Nothing of its own to release; disposal is left entirely to the base module.
			base.Dispose(disposing);
		}
		#endregion constructor/destructor

		#region event handler

		/// <summary>
		/// Update observer handler
		/// </summary>
		private void OnUpdateObserver(object sender, EventArgs e) {
			// Each block below checks whether its group of entries has changed and refreshes only
			// the controls tied to that group, so one notification can trigger several updates in
			// this order.
			if(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Stage.TileScan.CorrectionAxisX) ||
			   m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Stage.TileScan.CorrectionAxisY)) {
				UpdateStageTileScanAxisControls();
			}

			if(m_Observer.HasEntryChanged(GUISubjectNode.Instance.XaxesFlipState) ||
			   m_Observer.HasEntryChanged(GUISubjectNode.Instance.YaxesFlipState)) {
				// Both flip boxes are re-read together, even when only one of the two states
				// changed.
				m_CheckBoxFlipX.Checked = (bool)GUISubjectNode.Instance.XaxesFlipState.Get();
				m_CheckBoxFlipY.Checked = (bool)GUISubjectNode.Instance.YaxesFlipState.Get();
			}

			// Switching between automatic and manual stitching does not only refresh controls;
			// AutoStichingStateChanged also writes overlap values back to the server.
			if(m_Observer.HasEntryChanged(GUISubjectNode.Instance.AutoStiching)) {
				AutoStichingStateChanged();
			}

			if(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Stage.TileScan.MergeSettingsXaxes) ||
				 m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Stage.TileScan.MergeSettingsYaxes) ||
				 m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Stage.TileScan.MergeSettingsSwapXYaxes) ||
				m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Stage.TileScan.IsFactoryMergeSettings)) {
				// Any change to one of the four merge entries redoes the whole merge panel,
				// including the enabled state of the check boxes.
				InitMergeSettingControls();
			}
			
			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Stage.StackDefinitionMode)) {
				UpdateRadioStackDefinition();
			}

			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Stage.RestoringZWideAsSecondZDevice)) {
				// Setting Checked here does not write back, because the check box writes to the
				// server only from its Click handler.
				m_CheckRestoreZWide.Checked = ServerStateNode_Root.Instance.Stage.RestoringZWideAsSecondZDevice.Value;
			}

			#region DigitalZoom
			 // Minimum-overlap changes adjust the percent control's lower bound and may raise its
			 // value (UpdateOverlapMinValueX/Y); changed set percentages are only copied into the
			 // controls.
			 if(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Stage.TileScan.MinimumPercentageOverlapX)) {
				UpdateOverlapMinValueX();
			}

			if(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Stage.TileScan.MinimumPercentageOverlapY)) {
				UpdateOverlapMinValueY();
			}

			if(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Stage.TileScan.SetPercentageOverlapX) ||
			   m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Stage.TileScan.SetPercentageOverlapY)) {
				UpdateOverlapValues();
			}
			#endregion DigitalZoom
		}

		/// <summary>
		/// Only forwards to the base; layout is done in RelocateTabControls, not here.
		/// </summary>
		protected override void OnResize(EventArgs e) {
			base.OnResize(e);
		}

		#endregion event handler

		#region methods
		/// <summary>
		/// Lays out two columns centred on the tab page: delay, flip and Mark &amp; Find on the
		/// left; overlap, merge settings and axes on the right, with m_PanelDivider between them.
		/// </summary>
		protected override void RelocateTabControls() {
			base.RelocateTabControls();

			// center stage controls
			int wstage = m_PanelTileScanOverlap.Right - m_PanelDelay.Left;
			// Left margin that centres both columns, computed with integer division. Example: tab
			// page right edge 800 and column span 500 give (800 - 500) / 2 = 150. The span is
			// measured from the current positions, before the panels are moved.
			int wdelta = (m_TabPageBlank.Right - wstage)/2;
			m_PanelDelay.Location = new System.Drawing.Point(wdelta, m_PanelDelay.Location.Y);

			m_PanelDivider.Location = new System.Drawing.Point(m_PanelDelay.Right + 10, m_PanelDivider.Location.Y);

			// The vertical gaps between stacked panels are 20 pixels; the divider and the right
			// column sit 10 pixels past the previous right edge.
			m_PanelFlipXY.Location = new System.Drawing.Point(m_PanelDelay.Left, m_PanelDelay.Bottom + 20);

			m_PanelTileScanOverlap.Location = new System.Drawing.Point(m_PanelDivider.Right + 10, m_PanelDelay.Top);
			m_PanelMergeSettings.Location = new System.Drawing.Point(m_PanelDivider.Right + 10, m_PanelTileScanOverlap.Bottom + 20);
			m_PanelTileScanAxes.Location = new System.Drawing.Point(m_PanelDivider.Right + 10, m_PanelMergeSettings.Bottom + 20);

			// The overlap and axes panels are forced to the delay panel's size; this replaces the
			// provisional size that CreateStageTileScanOverlap copied from the 3-pixel divider.
			m_PanelTileScanOverlap.Size = m_PanelDelay.Size;
			m_PanelTileScanAxes.Size = m_PanelTileScanOverlap.Size;

			m_PanelMergeSettings.Size = new System.Drawing.Size(m_PanelFlipXY.Size.Width, m_PanelMergeSettings.Size.Height);

			// relocate panel
			int wdeltaBottom = m_PanelTileScanAxes.Bottom;
			// The Mark & Find panel goes below the flip panel, and wdeltaBottom above is the axes
			// panel bottom, taken after the right column was placed.
			m_PanelRestoreZWide.Location = new System.Drawing.Point(m_PanelFlipXY.Left, m_PanelFlipXY.Bottom + 20);
			// The Mark & Find panel stretches down to the bottom of the axes panel, so both
			// columns end level.
			m_PanelRestoreZWide.Size = new System.Drawing.Size(m_PanelTileScanAxes.Size.Width, wdeltaBottom - m_PanelRestoreZWide.Top);

			// adapt control sizes to panel size
			ResizeValueControls();

			// adapt TabControl size if necessary
			if(m_TabControl.Height != (m_PanelMergeSettings.Bottom + 50)) {
				// Grows or shrinks the tab control to 50 pixels below the axes panel.
				m_TabControl.Size = new System.Drawing.Size(m_TabControl.Size.Width, wdeltaBottom + 50);
			}

			// Keeps the module 40 pixels taller than the tab control's bottom edge.
			if(Height != (m_TabControl.Bottom + 40))
				Height = m_TabControl.Bottom + 40;
		}

		/// <summary>
		/// Sets the caption from resources, the fixed control name "ConfigModuleStage" and the help
		/// bitmap.
		/// </summary>
		protected override void InitModule() {
			Text = ResObj.Instance.GetString("ID_ConfigModuleStage_Caption");
			Name = "ConfigModuleStage";
			m_Bitmap_help = ResObj.Instance.GetBitmap("ID_Bitmap_Chain");
		}
		#endregion methods

		#region control creation

		/// <summary>
		/// Create and size the host controls
		/// </summary>
		protected override void CreateControls() {
			// Order matters here: the delay panel must exist before the flip panel (width) and the
			// overlap panel (layout); the overlap panel must exist before the axes panel (size);
			// the flip panel must exist before the merge panel (size).
			InitDescriptionControls();

			// Stage delay
			CreateStageDelayControls();
			// CreateStageTileScanMapRunMethod is not called here, so the map order panel and its
			// radio buttons are never built by this method.
			CreateStageTileScanOverlap();
			CreateFlipAxes();
			CreateStageTileScanAxesCorrection();
			CreateMergeControls();
			
			CreateRestoreZWidePanel();

			// init the current values
			InitCurrentValues();
			// The initialisers run only after every panel exists, because they write into the
			// delay, axes, merge and percentage controls.
			InitMergeSettingControls();
			InitCurrentOverlapValues();

			// Size of LASTabModuleControl that was created in Base
			// the Module must fit into the tab control
			m_TabControl.Size = new System.Drawing.Size(m_TabControl.Size.Width, m_PanelDelay.Bottom + 40);

			// Set SizeParameters
			Height = m_TabControl.Bottom + 15;
		}

		/// <summary>
		/// Uses Click rather than CheckedChanged, so only a user click writes
		/// RestoringZWideAsSecondZDevice; the assignment in OnUpdateObserver does not echo back.
		/// </summary>
		private void m_CheckRestoreZWide_Click(object sender, EventArgs e)
		{
			ServerStateNode_Root.Instance.Stage.RestoringZWideAsSecondZDevice.Value = m_CheckRestoreZWide.Checked;
			m_Observer.Update();
		}

		/// <summary>
		/// Shared by both stack definition radio buttons. The mode comes from the button's Tag,
		/// which holds the EStackDefinitionModeForMarkAndFind value set in CreateRestoreZWidePanel.
		/// Any sender that is not an LMSRadioButton is ignored.
		/// </summary>
		private void RadioStackDefinitionClick(object sender, System.EventArgs e) {
			LMSRadioButton relRadioButton = sender as LMSRadioButton;

			if (relRadioButton != null) {
				ServerStateNode_Root.Instance.Stage.StackDefinitionMode.Value = (int)relRadioButton.Tag;
				m_Observer.Update();
			}
		}

		/// <summary>
		/// Checks the radio button whose enum value equals StackDefinitionMode; if the mode matches
		/// neither value, both buttons end up unchecked.
		/// </summary>
		protected void UpdateRadioStackDefinition() {
			m_RadioStackDefBeginEndAsReferencePoint.Checked = ServerStateNode_Root.Instance.Stage.StackDefinitionMode.Value == (int)EStackDefinitionModeForMarkAndFind.STACKDEFINITIONMARKANDFINDASSYMMETRIC;
			m_RadioStackDefFocusAsReferencePoint.Checked = ServerStateNode_Root.Instance.Stage.StackDefinitionMode.Value == (int)EStackDefinitionModeForMarkAndFind.STACKDEFINITIONMARKANDFIND;
		}
		
		/// <summary>creates a description for the selected item</summary>
		protected void InitDescriptionControls() {
			// Fills the inherited description area with the stage image and the hardware
			// identifier, and blanks the hardware and firmware description labels.
			BottomLine = false;

			// description for stage hw, with image and text
			// preassigned from util
			m_PictureBox.Image = ResObj.Instance.GetBitmap("ID_ConfigStage_enable");

			// device panel is inherited from a later base,
			// it should be done in a central method
			m_LabelHWIdentifier.Text = ResObj.Instance.GetString("ID_ConfigModuleStage_HWIdentifier");
			m_LabelHWDescription.Text = "";
			m_LabelFWIdentifier.Text = "";
			m_LabelFWDescription.Text = "";
		}



		/// <summary>
		/// Builds the delay panel: slider, numeric text box and unit label in one row under the
		/// caption, placed at 20,20 on the tab page.
		/// </summary>
		protected void CreateStageDelayControls() {
			// inherited panel
			m_PanelDelay = new LMSControlPanel();
			// Each panel in this class uses the same Caption style, non-floating with a caption
			// line, so the columns look alike.
			m_PanelDelay.PanelStyle = ControlPanelStyle.Caption;
			m_PanelDelay.Floating = false;
			m_PanelDelay.Text = ResObj.Instance.GetString("ID_ConfigModuleStage_LabelDelay");
			m_PanelDelay.CaptionLine = true;

			m_LabelStageDelayMouse = new LMSLabel();
			m_LabelStageDelayMouse.Name = "m_LabelStageDelayMouse";
			m_LabelStageDelayMouse.Font = FontHelper.GetUnivers57Font(9, FontStyle.Bold);
			m_LabelStageDelayMouse.AutoSize = true;
			m_LabelStageDelayMouse.Anchor = ((AnchorStyles.Top | AnchorStyles.Left));
			m_LabelStageDelayMouse.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_LabelStageDelayMouse.Text = ResObj.Instance.GetString("ID_ConfigModuleStage_LabelDelay");

			// Slider range is SliderDelayMinimum to SliderDelayMaximum (1 to 100); each step is
			// DelayScale seconds once InitCurrentValues has run.
			m_SliderDelay = new RALVONOTrackBar();
			m_SliderDelay.Name = "m_SliderDelay";
			m_SliderDelay.Anchor = ((AnchorStyles.Top | AnchorStyles.Left));
			m_SliderDelay.Size = new System.Drawing.Size(150, 40);
			m_SliderDelay.Minimum = SliderDelayMinimum;
			m_SliderDelay.Maximum = SliderDelayMaximum;
			m_SliderDelay.TickFrequency = 10;
			// Preset to 10, the same step InitCurrentValues computes for the default 0.5 s, so
			// that assignment does not raise ValueChanged before timerDelay exists.
			m_SliderDelay.Value = 10;
			// The handler updates the text box at once but delays the store through timerDelay.
			m_SliderDelay.ValueChanged += new EventHandler( this.m_SliderDelay_ValueChanged );
			// ScanDependentEnabler is attached to every editable control on this page; the
			// instance is not kept in a field.
			new LASLife.Modules.ScanDependentEnabler(m_SliderDelay);

			m_TBXDelay = new RALVONOTextBox();
			m_TBXDelay.Name = "m_TBXDelay";
			m_TBXDelay.Anchor = ((AnchorStyles.Top | AnchorStyles.Left));
			m_TBXDelay.Size = new System.Drawing.Size(50, 60);
			m_TBXDelay.TextAlign = HorizontalAlignment.Right;
			// The text box commits only on TextSubmitted, which clamps, stores immediately and
			// moves the slider.
			m_TBXDelay.TextSubmitted += new EventHandler( this.m_TBXDelay_TextSubmitted );
			new LASLife.Modules.ScanDependentEnabler(m_TBXDelay);

			m_LabelStageDelayMouseUnit = new LMSLabel();
			m_LabelStageDelayMouseUnit.Name = "m_LabelStageDelayMouseUnit";
			m_LabelStageDelayMouseUnit.Font = FontHelper.GetUnivers57Font(9, FontStyle.Bold);
			m_LabelStageDelayMouseUnit.AutoSize = true;
			m_LabelStageDelayMouseUnit.Anchor = ((AnchorStyles.Top | AnchorStyles.Left));
			m_LabelStageDelayMouseUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_LabelStageDelayMouseUnit.Text = ResObj.Instance.GetString("ID_ConfigModuleStage_LabelDelayUnit");

			m_PanelDelay.Location = new System.Drawing.Point(20, 20);
			// Positions the label from the text box's default Right, before the text box itself
			// has been placed.
			m_LabelStageDelayMouse.Location = new System.Drawing.Point(m_TBXDelay.Right + 20, 10);

			// tbx may no be overlapped from slider label
			m_SliderDelay.Location = new System.Drawing.Point(25, m_LabelStageDelayMouse.Bottom + 20);
			// Row layout: slider at x 25, then text box and unit label each 4 pixels to the right
			// of the previous control, all on the slider's top.
			m_TBXDelay.Location = new System.Drawing.Point(m_SliderDelay.Right + 4, m_SliderDelay.Top);
			m_LabelStageDelayMouseUnit.Location = new System.Drawing.Point(m_TBXDelay.Right+4,m_TBXDelay.Top);

			// Panel size leaves 40 pixels right of the unit label and below the slider; this size
			// is later copied to the overlap, axes and flip panels.
			m_PanelDelay.Size = new System.Drawing.Size(m_LabelStageDelayMouseUnit.Right + 40, m_SliderDelay.Bottom + 40);

			m_PanelDelay.Controls.Add(m_SliderDelay);
			m_PanelDelay.Controls.Add(m_TBXDelay);
			m_PanelDelay.Controls.Add(m_LabelStageDelayMouseUnit);

			// add the module to module specific ?
			m_TabPageBlank.Controls.Add(m_PanelDelay);
		}



		/// <summary>
		/// Builds a panel with unidirectional and bidirectional radio buttons, sized like the delay
		/// panel, and adds it to the tab page. No handler writes their state anywhere.
		/// </summary>
		protected void CreateStageTileScanMapRunMethod() {
			m_PanelTileScanMapOrder = new LMSControlPanel();
			m_PanelTileScanMapOrder.PanelStyle = ControlPanelStyle.Caption;
			m_PanelTileScanMapOrder.Floating = false;
			m_PanelTileScanMapOrder.Text = ResObj.Instance.GetString("ID_ConfigModuleStage_LabelTileScanMapOrder");
			m_PanelTileScanMapOrder.CaptionLine = true;

			m_PanelDivider2 = new Panel();
			m_PanelDivider2.BackColor = LMSColor.GrayWhite;
			m_PanelDivider2.AutoScroll = false;
			m_PanelDivider2.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left));

			m_LabelTileScanMapOrder = new LMSLabel();
			m_LabelTileScanMapOrder.Name = "m_LabelTileScanMapOrder";
			m_LabelTileScanMapOrder.Font = FontHelper.GetUnivers57Font(9, FontStyle.Bold);
			m_LabelTileScanMapOrder.AutoSize = true;
			m_LabelTileScanMapOrder.Anchor = ((AnchorStyles.Top | AnchorStyles.Left));
			m_LabelTileScanMapOrder.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_LabelTileScanMapOrder.Text = ResObj.Instance.GetString("ID_ConfigModuleStage_LabelTileScanMapOrder");			

			m_RButtonUniDirectional = new LMSRadioButton();
			m_RButtonUniDirectional.Name = "m_RButtonUniDirectional";
			m_RButtonUniDirectional.Anchor = ((AnchorStyles.Top | AnchorStyles.Left));
			m_RButtonUniDirectional.Text = ResObj.Instance.GetString("ID_ConfigModuleStage_RadioButtonUniDir");
			m_RButtonUniDirectional.Checked = false;
			new LASLife.Modules.ScanDependentEnabler(m_RButtonUniDirectional);

			m_RButtonBiDirectional = new LMSRadioButton();
			m_RButtonBiDirectional.Name = "m_RButtonBiDirectional";
			m_RButtonBiDirectional.Anchor = ((AnchorStyles.Top | AnchorStyles.Left));
			m_RButtonBiDirectional.Text = ResObj.Instance.GetString("ID_ConfigModuleStage_RadioButtonBiDir");
			m_RButtonBiDirectional.Checked = false;
			new LASLife.Modules.ScanDependentEnabler(m_RButtonBiDirectional);
			
			// relocate
			m_RButtonUniDirectional.Location = new System.Drawing.Point(m_LabelTileScanMapOrder.Left + 25, 30);
			m_RButtonUniDirectional.Size = new System.Drawing.Size(180,25);

			m_RButtonBiDirectional.Location = new System.Drawing.Point(m_LabelTileScanMapOrder.Left + 25, m_RButtonUniDirectional.Bottom + 10);
			m_RButtonBiDirectional.Size = new System.Drawing.Size(180,25);

			m_PanelTileScanMapOrder.Size = m_PanelDelay.Size;
			m_PanelTileScanMapOrder.Controls.Add(m_RButtonUniDirectional);
			m_PanelTileScanMapOrder.Controls.Add(m_RButtonBiDirectional);
			m_TabPageBlank.Controls.Add(m_PanelTileScanMapOrder);
		}
	
		/// <summary>
		/// Builds the overlap panel: micrometre up-downs bounded by half the image size, and
		/// percent up-downs bounded below by the server minimum.
		/// </summary>
		protected void CreateStageTileScanOverlap() {
			m_PanelTileScanOverlap = new LMSControlPanel();
			m_PanelTileScanOverlap.PanelStyle = ControlPanelStyle.Caption;
			m_PanelTileScanOverlap.Floating = false;
			m_PanelTileScanOverlap.Text = ResObj.Instance.GetString("ID_ConfigModuleStage_LabelTileScanOverlap");
			m_PanelTileScanOverlap.CaptionLine = true;


			m_PanelDivider = new Panel();
			m_PanelDivider.BackColor = LMSColor.GrayWhite;
			m_PanelDivider.AutoScroll = false;
			m_PanelDivider.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left));

			m_LabelOverlap = new LMSLabel();
			m_LabelOverlap.Name = "m_LabelOverlapX";
			m_LabelOverlap.Font = FontHelper.GetUnivers57Font(9, FontStyle.Regular);
			m_LabelOverlap.Anchor = ((AnchorStyles.Top | AnchorStyles.Left));
			m_LabelOverlap.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_LabelOverlap.Text = ResObj.Instance.GetString("ID_ConfigModuleStage_LabelOverlap");

			m_LabelStageOverlapX = new LMSLabel();
			m_LabelStageOverlapX.Name = "m_LabelStageOverlapX";
			m_LabelStageOverlapX.Font = FontHelper.GetUnivers57Font(9, FontStyle.Regular);
			m_LabelStageOverlapX.Anchor = ((AnchorStyles.Top | AnchorStyles.Left));
			m_LabelStageOverlapX.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_LabelStageOverlapX.Text = ResObj.Instance.GetString("ID_ConfigModuleStage_LabelStageOverlapX");

			m_LabelStageOverlapY = new LMSLabel();
			m_LabelStageOverlapY.Name = "m_LabelStageOverlapY";
			m_LabelStageOverlapY.Font = FontHelper.GetUnivers57Font(9, FontStyle.Regular);
			m_LabelStageOverlapY.Anchor = ((AnchorStyles.Top | AnchorStyles.Left));
			m_LabelStageOverlapY.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_LabelStageOverlapY.Text = ResObj.Instance.GetString("ID_ConfigModuleStage_LabelStageOverlapY");

			m_NumUpDownOverlapX = new LMSNumericUpDown();
			m_NumUpDownOverlapX.Name = "m_NumUpDownOverlapX";
			m_NumUpDownOverlapX.Hexadecimal = false;
			// decimal(int[]) takes lo, mid, hi and flags, with the scale in bits 16 to 23 of
			// flags; 65536 is scale 1, so the step is 0.1, matching DecimalPlaces = 1.
			m_NumUpDownOverlapX.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
			m_NumUpDownOverlapX.Minimum = new decimal(new int[] { 0, 0, 0, 0});
			// Maximum absolute overlap is half the image size in micrometres. Example: ImageSizeX
			// 0.0004 m gives 0.0004 * 1e6 / 2 = 200 µm.
			double oldImageSizeX = (double)ServerStateNode_Root.Instance.Stage.TileScan.ImageSizeX.Get();
			double imageSizeX = oldImageSizeX * MeterFactor / 2.0;
			m_NumUpDownOverlapX.Maximum = (decimal)imageSizeX;
			m_NumUpDownOverlapX.DecimalPlaces = 1;
			// TextSubmitted and ValueChanged share one handler; it always recomputes from the
			// current Value, so running twice for one edit writes the same result.
			m_NumUpDownOverlapX.TextSubmitted += new EventHandler( this.m_NumUpDownOverlapX_ValueChanged );
			m_NumUpDownOverlapX.ValueChanged += new EventHandler( this.m_NumUpDownOverlapX_ValueChanged );
			new LASLife.Modules.ScanDependentEnabler(m_NumUpDownOverlapX);

			m_NumUpDownOverlapY = new LMSNumericUpDown();
			m_NumUpDownOverlapY.Name = "m_NumUpDownOverlapY";
			m_NumUpDownOverlapY.Hexadecimal = false;
			m_NumUpDownOverlapY.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
			m_NumUpDownOverlapY.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
			double oldImageSizeY = (double)ServerStateNode_Root.Instance.Stage.TileScan.ImageSizeY.Get();
			double imageSizeY = oldImageSizeY * MeterFactor / 2.0;
			m_NumUpDownOverlapY.Maximum = (decimal)imageSizeY;
			m_NumUpDownOverlapY.DecimalPlaces = 1;
			m_NumUpDownOverlapY.TextSubmitted += new EventHandler( this.m_NumUpDownOverlapY_ValueChanged );
			m_NumUpDownOverlapY.ValueChanged += new EventHandler( this.m_NumUpDownOverlapY_ValueChanged );
			new LASLife.Modules.ScanDependentEnabler(m_NumUpDownOverlapY);

			m_LabelStageOverlapXUnit = new LMSLabel();
			m_LabelStageOverlapXUnit.Name = "m_LabelStageOverlapXUnit";
			m_LabelStageOverlapXUnit.AutoSize = true;
			m_LabelStageOverlapXUnit.Anchor = ((AnchorStyles.Top | AnchorStyles.Left));
			m_LabelStageOverlapXUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_LabelStageOverlapXUnit.Text = ResObj.Instance.GetString("ID_ConfigModuleStage_LabelStageOverlapUnit");

			m_LabelStageOverlapYUnit = new LMSLabel();
			m_LabelStageOverlapYUnit.Name = "m_LabelStageOverlapYUnit";
			m_LabelStageOverlapYUnit.AutoSize = true;
			m_LabelStageOverlapYUnit.Anchor = ((AnchorStyles.Top | AnchorStyles.Left));
			m_LabelStageOverlapYUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_LabelStageOverlapYUnit.Text = ResObj.Instance.GetString("ID_ConfigModuleStage_LabelStageOverlapUnit");

			//DigitalZoom
			m_LabelOverlapAuto = new LMSLabel();
			m_LabelOverlapAuto.Name = "m_LabelOverlapAuto";
			m_LabelOverlapAuto.Font = FontHelper.GetUnivers57Font(9, FontStyle.Regular);
			m_LabelOverlapAuto.Anchor = ((AnchorStyles.Top | AnchorStyles.Left));
			m_LabelOverlapAuto.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_LabelOverlapAuto.Text = ResObj.Instance.GetString("ID_ConfigModuleStage_LabelOverlapAuto");
	
			m_LabelStageOverlapPercX = new LMSLabel();
			m_LabelStageOverlapPercX.Name = "m_LabelStageOverlapPercX";
			m_LabelStageOverlapPercX.Font = FontHelper.GetUnivers57Font(9, FontStyle.Regular);
			m_LabelStageOverlapPercX.Anchor = ((AnchorStyles.Top | AnchorStyles.Left));
			m_LabelStageOverlapPercX.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_LabelStageOverlapPercX.Text = ResObj.Instance.GetString("ID_ConfigModuleStage_LabelStageOverlapX");

			m_LabelStageOverlapPercY = new LMSLabel();
			m_LabelStageOverlapPercY.Name = "m_LabelStageOverlapPercY";
			m_LabelStageOverlapPercY.Font = FontHelper.GetUnivers57Font(9, FontStyle.Regular);
			m_LabelStageOverlapPercY.Anchor = ((AnchorStyles.Top | AnchorStyles.Left));
			m_LabelStageOverlapPercY.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_LabelStageOverlapPercY.Text = ResObj.Instance.GetString("ID_ConfigModuleStage_LabelStageOverlapY");
			
			m_NumUpDownOverlapPercX = new LMSNumericUpDown();
			m_NumUpDownOverlapPercX.Name = "m_NumUpDownOverlapPercX";
			m_NumUpDownOverlapPercX.Hexadecimal = false;
			m_NumUpDownOverlapPercX.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
			// The server minimum is a fraction, so it is scaled to percent for the control, e.g.
			// 0.05 becomes a minimum of 5.0 %.
			double minOverlap = (double)ServerStateNode_Root.Instance.Stage.TileScan.MinimumPercentageOverlapX.Get()*100.0;
			m_NumUpDownOverlapPercX.Minimum = (decimal)minOverlap; 
			// A fixed 50 % upper bound; InitCurrentOverlapValues replaces it with OverlapPercMax
			// when the stage is available.
			m_NumUpDownOverlapPercX.Maximum = new decimal(new int[] {50,0,0,0});
			m_NumUpDownOverlapPercX.DecimalPlaces = 1;
			m_NumUpDownOverlapPercX.TextSubmitted += new EventHandler( this.m_NumUpDownOverlapPercX_ValueChanged );
			m_NumUpDownOverlapPercX.ValueChanged += new EventHandler( this.m_NumUpDownOverlapPercX_ValueChanged );
			new LASLife.Modules.ScanDependentEnabler(m_NumUpDownOverlapPercX);

			m_NumUpDownOverlapPercY = new LMSNumericUpDown();
			m_NumUpDownOverlapPercY.Name = "m_NumUpDownOverlapPercY";
			m_NumUpDownOverlapPercY.Hexadecimal = false;
			m_NumUpDownOverlapPercY.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
			double minOverlapY = (double)ServerStateNode_Root.Instance.Stage.TileScan.MinimumPercentageOverlapY.Get() * 100.0;
			m_NumUpDownOverlapPercY.Minimum = (decimal)minOverlapY;
			m_NumUpDownOverlapPercY.Maximum = new decimal(new int[] {50,0,0,0});
			m_NumUpDownOverlapPercY.DecimalPlaces = 1;
			m_NumUpDownOverlapPercY.TextSubmitted += new EventHandler( this.m_NumUpDownOverlapPercY_ValueChanged );
			m_NumUpDownOverlapPercY.ValueChanged += new EventHandler( this.m_NumUpDownOverlapPercY_ValueChanged );
			new LASLife.Modules.ScanDependentEnabler(m_NumUpDownOverlapPercY);

			m_LabelStageOverlapPercXUnit = new LMSLabel();
			m_LabelStageOverlapPercXUnit.Name = "m_LabelStageOverlapXUnit";
			m_LabelStageOverlapPercXUnit.AutoSize = true;
			m_LabelStageOverlapPercXUnit.Anchor = ((AnchorStyles.Top | AnchorStyles.Left));
			m_LabelStageOverlapPercXUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// The percent unit is a literal rather than a resource string, unlike the micrometre
			// unit labels.
			m_LabelStageOverlapPercXUnit.Text = "%";

			m_LabelStageOverlapPercYUnit = new LMSLabel();
			m_LabelStageOverlapPercYUnit.Name = "m_LabelStageOverlapYUnit";
			m_LabelStageOverlapPercYUnit.AutoSize = true;
			m_LabelStageOverlapPercYUnit.Anchor = ((AnchorStyles.Top | AnchorStyles.Left));
			m_LabelStageOverlapPercYUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_LabelStageOverlapPercYUnit.Text = "%";

			// relocate
			m_LabelOverlap.Size = new System.Drawing.Size(180, 25);
			m_LabelOverlap.Location = new System.Drawing.Point(20, 25);

			m_LabelStageOverlapX.Size = new System.Drawing.Size(30, 25);
			m_LabelStageOverlapX.Location = new System.Drawing.Point(m_LabelOverlap.Left, (m_LabelOverlap.Bottom+5));
			m_LabelStageOverlapY.Size = new System.Drawing.Size(30, 25);
			m_LabelStageOverlapY.Location = new System.Drawing.Point(m_LabelOverlap.Left, (m_LabelStageOverlapX.Bottom+5));


			m_NumUpDownOverlapX.Size = new System.Drawing.Size(60, 30);
			m_NumUpDownOverlapX.Location = new System.Drawing.Point(m_LabelStageOverlapX.Right + 1, m_LabelStageOverlapX.Top);

			m_NumUpDownOverlapY.Size = new System.Drawing.Size(60, 30);
			m_NumUpDownOverlapY.Location = new System.Drawing.Point(m_LabelStageOverlapY.Right + 1, m_LabelStageOverlapY.Top);

			m_LabelStageOverlapXUnit.Location = new System.Drawing.Point(m_NumUpDownOverlapX.Right + 5, m_NumUpDownOverlapX.Top);
			m_LabelStageOverlapYUnit.Location = new System.Drawing.Point(m_NumUpDownOverlapY.Right + 5, m_NumUpDownOverlapY.Top);

			
			m_LabelOverlapAuto.Size = new System.Drawing.Size(180, 25);
			m_LabelOverlapAuto.Location = new System.Drawing.Point(m_LabelOverlap.Right + 10, m_LabelOverlap.Top);

			m_LabelStageOverlapPercX.Size = new System.Drawing.Size(30, 25);
			m_LabelStageOverlapPercX.Location = new System.Drawing.Point(m_LabelOverlapAuto.Left, (m_LabelOverlapAuto.Bottom + 5));
			m_LabelStageOverlapPercY.Size = new System.Drawing.Size(30, 25);
			m_LabelStageOverlapPercY.Location = new System.Drawing.Point(m_LabelOverlapAuto.Left, (m_LabelStageOverlapPercX.Bottom + 5));

			m_NumUpDownOverlapPercX.Size = new System.Drawing.Size(60, 30);
			m_NumUpDownOverlapPercX.Location = new System.Drawing.Point(m_LabelStageOverlapPercX.Right + 1, m_LabelStageOverlapPercX.Top);

			m_NumUpDownOverlapPercY.Size = new System.Drawing.Size(60, 30);
			m_NumUpDownOverlapPercY.Location = new System.Drawing.Point(m_LabelStageOverlapPercY.Right + 1, m_LabelStageOverlapPercY.Top);

			m_LabelStageOverlapPercXUnit.Location = new System.Drawing.Point(m_NumUpDownOverlapPercX.Right + 5, m_NumUpDownOverlapPercX.Top);
			m_LabelStageOverlapPercYUnit.Location = new System.Drawing.Point(m_NumUpDownOverlapPercY.Right + 5, m_NumUpDownOverlapPercY.Top);

			// Provisional placement: the divider is positioned relative to its own default Right,
			// and RelocateTabControls later moves it next to the delay panel.
			m_PanelDivider.Location = new System.Drawing.Point(m_PanelDivider.Right + 10, 5);
			m_PanelDivider.Size = new System.Drawing.Size(3, m_TabPageBlank.Height + 50);

			// Provisional size copied from the 3-pixel-wide divider; RelocateTabControls resizes
			// the panel to the delay panel's size.
			m_PanelTileScanOverlap.Size = m_PanelDivider.Size;
			m_PanelTileScanOverlap.Location = new System.Drawing.Point(m_PanelDivider.Right + 10, 20);

			m_PanelTileScanOverlap.Controls.Add(m_LabelOverlap);
			m_PanelTileScanOverlap.Controls.Add(m_LabelStageOverlapX);
			m_PanelTileScanOverlap.Controls.Add(m_LabelStageOverlapY);
			m_PanelTileScanOverlap.Controls.Add(m_NumUpDownOverlapX);
			m_PanelTileScanOverlap.Controls.Add(m_NumUpDownOverlapY);
			m_PanelTileScanOverlap.Controls.Add(m_LabelStageOverlapXUnit);
			m_PanelTileScanOverlap.Controls.Add(m_LabelStageOverlapYUnit);

			//DigitalZoom
			m_PanelTileScanOverlap.Controls.Add(m_LabelOverlapAuto);
			m_PanelTileScanOverlap.Controls.Add(m_LabelStageOverlapPercX);
			m_PanelTileScanOverlap.Controls.Add(m_LabelStageOverlapPercY);
			m_PanelTileScanOverlap.Controls.Add(m_NumUpDownOverlapPercX);
			m_PanelTileScanOverlap.Controls.Add(m_NumUpDownOverlapPercY);
			m_PanelTileScanOverlap.Controls.Add(m_LabelStageOverlapPercXUnit);
			m_PanelTileScanOverlap.Controls.Add(m_LabelStageOverlapPercYUnit);

			m_TabPageBlank.Controls.Add(m_PanelDivider);
			m_TabPageBlank.Controls.Add(m_PanelTileScanOverlap);
		}

		/// <summary>
		/// Builds the Mark &amp; Find panel: a framed group with the two stack definition radio
		/// buttons and, to its right, the Restore Z-Wide check box.
		/// </summary>
		protected void CreateRestoreZWidePanel()
		{
			m_PanelRestoreZWide = new LMSControlPanel();
			m_PanelRestoreZWide.PanelStyle = ControlPanelStyle.Caption;
			m_PanelRestoreZWide.Floating = false;
			m_PanelRestoreZWide.Text = "Mark & Find:";
			m_PanelRestoreZWide.CaptionLine = true;

			m_CheckRestoreZWide = new LMSCheckBox();
			m_CheckRestoreZWide.Name = "m_CheckRestoreZWide";
			m_CheckRestoreZWide.Anchor = AnchorStyles.Left | AnchorStyles.Top;
			m_CheckRestoreZWide.Text = "Restore Z-Wide Position";
			// Starts from the server value; later changes reach it through OnUpdateObserver.
			m_CheckRestoreZWide.Checked = ServerStateNode_Root.Instance.Stage.RestoringZWideAsSecondZDevice.Value;
			m_CheckRestoreZWide.Visible = true;
			m_CheckRestoreZWide.Enabled = true;
			// Click, not CheckedChanged, so programmatic updates of Checked never write to the
			// server.
			m_CheckRestoreZWide.Click += new EventHandler(m_CheckRestoreZWide_Click);

			//
			//--- radio button asymmetric
			//
			this.m_RadioStackDefBeginEndAsReferencePoint = new LMSRadioButton();
			this.m_RadioStackDefBeginEndAsReferencePoint.Name = "m_RButtonColor";
			this.m_RadioStackDefBeginEndAsReferencePoint.Anchor = AnchorStyles.Left | AnchorStyles.Top;
			this.m_RadioStackDefBeginEndAsReferencePoint.Text = "Asymmetric";
			this.m_RadioStackDefBeginEndAsReferencePoint.Checked = false;
			this.m_RadioStackDefBeginEndAsReferencePoint.Click += new EventHandler(RadioStackDefinitionClick);
			// Tag carries the mode that RadioStackDefinitionClick writes; the Asymmetric button
			// maps to STACKDEFINITIONMARKANDFINDASSYMMETRIC.
			this.m_RadioStackDefBeginEndAsReferencePoint.Tag = EStackDefinitionModeForMarkAndFind.STACKDEFINITIONMARKANDFINDASSYMMETRIC;
			this.m_RadioStackDefBeginEndAsReferencePoint.Width = 120;


			//
			//--- radio button from focus
			//
			this.m_RadioStackDefFocusAsReferencePoint = new LMSRadioButton();
			this.m_RadioStackDefFocusAsReferencePoint.Name = "m_RButtonColor";
			this.m_RadioStackDefFocusAsReferencePoint.Anchor = AnchorStyles.Left | AnchorStyles.Top;
			this.m_RadioStackDefFocusAsReferencePoint.Text = "Symmetric";
			this.m_RadioStackDefFocusAsReferencePoint.Checked = false;
			this.m_RadioStackDefFocusAsReferencePoint.Click += new EventHandler(RadioStackDefinitionClick);
			this.m_RadioStackDefFocusAsReferencePoint.Tag = EStackDefinitionModeForMarkAndFind.STACKDEFINITIONMARKANDFIND;
			this.m_RadioStackDefFocusAsReferencePoint.Width = 120;

			new LASLife.Modules.ScanDependentEnabler(m_CheckRestoreZWide);
			new LASLife.Modules.ScanDependentEnabler(m_RadioStackDefBeginEndAsReferencePoint);
			new LASLife.Modules.ScanDependentEnabler(m_RadioStackDefFocusAsReferencePoint);

			//
			// Layout
			//
			RALVONOFrameLabel ralvoNoGroupBoxScans = new RALVONOFrameLabel();
			ralvoNoGroupBoxScans.Text = "Stack to focus position relation";
			ralvoNoGroupBoxScans.Location = new System.Drawing.Point(8, 25);
			// Frame height copies the panel's height at this point, before RelocateTabControls
			// stretches the panel down to the axes panel.
			ralvoNoGroupBoxScans.Size = new System.Drawing.Size(160, m_PanelRestoreZWide.Height);

			m_RadioStackDefBeginEndAsReferencePoint.Location = new System.Drawing.Point(10, 25);
			m_RadioStackDefFocusAsReferencePoint.Location = new System.Drawing.Point(10, m_RadioStackDefBeginEndAsReferencePoint.Bottom + 10);

			ralvoNoGroupBoxScans.Controls.Add(m_RadioStackDefBeginEndAsReferencePoint);
			ralvoNoGroupBoxScans.Controls.Add(m_RadioStackDefFocusAsReferencePoint);

			m_PanelRestoreZWide.Controls.Add(ralvoNoGroupBoxScans);

			// add the panel to the wrapping tabmodule
			m_TabPageBlank.Controls.Add(m_PanelRestoreZWide);

			// right to ralvoNoGroupBoxScans
			m_CheckRestoreZWide.Location = new System.Drawing.Point(ralvoNoGroupBoxScans.Right + 20, 30);
			m_PanelRestoreZWide.Controls.Add(m_CheckRestoreZWide);

			// Sets the initial radio state from StackDefinitionMode, since both buttons were
			// created unchecked.
			UpdateRadioStackDefinition();
		}

		/// <summary>
		/// Builds the axes correction panel: X and Y text boxes in micrometres, each with a unit
		/// label, sized like the overlap panel.
		/// </summary>
		protected void CreateStageTileScanAxesCorrection() {
			m_PanelTileScanAxes = new LMSControlPanel();
			m_PanelTileScanAxes.PanelStyle = ControlPanelStyle.Caption;
			m_PanelTileScanAxes.Floating = false;
			m_PanelTileScanAxes.Text = ResObj.Instance.GetString("ID_ConfigModuleStage_PanelTileScanAxes");
			m_PanelTileScanAxes.CaptionLine = true;


			m_PanelDivider2 = new Panel();
			m_PanelDivider2.BackColor = LMSColor.GrayWhite;
			m_PanelDivider2.AutoScroll = false;
			m_PanelDivider2.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left));

			m_LabelAxes = new LMSLabel();
			m_LabelAxes.Name = "m_LabelOverlapX";
			m_LabelAxes.Font = FontHelper.GetUnivers57Font(9, FontStyle.Bold);
			m_LabelAxes.AutoSize = true;
			m_LabelAxes.Anchor = ((AnchorStyles.Top | AnchorStyles.Left));
			m_LabelAxes.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_LabelAxes.Text = ResObj.Instance.GetString("ID_ConfigModuleStage_LabelAxes");

			m_TBAxesX = new RALVONOTextBox();
			m_TBAxesX.Name = "m_TBAxesX";
			m_TBAxesX.Anchor = ((AnchorStyles.Top | AnchorStyles.Left));
			m_TBAxesX.TextAlign = HorizontalAlignment.Right;
			m_TBAxesX.TextSubmitted += new EventHandler( this.m_TBAxesX_TextSubmitted );
			new LASLife.Modules.ScanDependentEnabler(m_TBAxesX);
	
			m_TBAxesY = new RALVONOTextBox();
			m_TBAxesY.Name = "m_TBAxesY";
			m_TBAxesY.Anchor = ((AnchorStyles.Top | AnchorStyles.Left));
			m_TBAxesY.TextAlign = HorizontalAlignment.Right;
			m_TBAxesY.TextSubmitted += new EventHandler( this.m_TBAxesY_TextSubmitted );
			new LASLife.Modules.ScanDependentEnabler(m_TBAxesY);

			m_LabelStageAxesX = new LMSLabel();
			m_LabelStageAxesX.Name = "m_LabelStageAxesX";
			m_LabelStageAxesX.Font = FontHelper.GetUnivers57Font(9, FontStyle.Regular);
			m_LabelStageAxesX.AutoSize = true;
			m_LabelStageAxesX.Anchor = ((AnchorStyles.Top | AnchorStyles.Left));
			m_LabelStageAxesX.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_LabelStageAxesX.Text = ResObj.Instance.GetString("ID_ConfigModuleStage_LabelStageOverlapX");

			m_LabelStageAxesY = new LMSLabel();
			m_LabelStageAxesY.Name = "m_LabelStageAxesY";
			m_LabelStageAxesY.Font = FontHelper.GetUnivers57Font(9, FontStyle.Regular);
			m_LabelStageAxesY.AutoSize = true;
			m_LabelStageAxesY.Anchor = ((AnchorStyles.Top | AnchorStyles.Left));
			m_LabelStageAxesY.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_LabelStageAxesY.Text = ResObj.Instance.GetString("ID_ConfigModuleStage_LabelStageOverlapY");

			m_LabelStageAxesXUnit = new LMSLabel();
			m_LabelStageAxesXUnit.Name = "m_LabelStageOverlapXUnit";
			m_LabelStageAxesXUnit.Font = FontHelper.GetUnivers57Font(9, FontStyle.Regular);
			m_LabelStageAxesXUnit.AutoSize = true;
			m_LabelStageAxesXUnit.Anchor = ((AnchorStyles.Top | AnchorStyles.Left));
			m_LabelStageAxesXUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_LabelStageAxesXUnit.Text = ResObj.Instance.GetString("ID_ConfigModuleStage_LabelStageOverlapUnit");

			m_LabelStageAxesYUnit = new LMSLabel();
			m_LabelStageAxesYUnit.Name = "m_LabelStageAxesYUnit";
			m_LabelStageAxesYUnit.Font = FontHelper.GetUnivers57Font(9, FontStyle.Regular);
			m_LabelStageAxesYUnit.AutoSize = true;
			m_LabelStageAxesYUnit.Anchor = ((AnchorStyles.Top | AnchorStyles.Left));
			m_LabelStageAxesYUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_LabelStageAxesYUnit.Text = ResObj.Instance.GetString("ID_ConfigModuleStage_LabelStageOverlapUnit");

			// relocate
			m_PanelTileScanAxes.Size = m_PanelTileScanOverlap.Size;

			// Fixed positions: caption label at 20,10; rows at x 25 starting at y 35; text boxes
			// 80 wide, 5 pixels right of their labels.
			m_LabelAxes.Location = new System.Drawing.Point(20, 10);
			m_TBAxesX.Size = new System.Drawing.Size(80, m_TBAxesX.Size.Height);
			m_TBAxesY.Size = new System.Drawing.Size(80, m_TBAxesY.Size.Height);

			m_LabelStageAxesX.Location = new System.Drawing.Point(25, 35);
			m_LabelStageAxesY.Location = new System.Drawing.Point(25, m_LabelStageAxesX.Bottom + 10);

			m_TBAxesX.Location = new System.Drawing.Point(m_LabelStageAxesX.Right + 5,m_LabelStageAxesX.Top);
			m_TBAxesY.Location = new System.Drawing.Point(m_LabelStageAxesY.Right + 5,m_LabelStageAxesY.Top);

			m_LabelStageAxesXUnit.Location = new System.Drawing.Point(m_TBAxesX.Right + 5, m_TBAxesX.Top);
			m_LabelStageAxesYUnit.Location = new System.Drawing.Point(m_TBAxesY.Right + 5, m_TBAxesY.Top);

			// m_PanelDivider2 is sized and placed here but never added to the tab page, so it is
			// not shown.
			m_PanelDivider2.Location = new System.Drawing.Point(m_PanelTileScanOverlap.Right + 10, 5);
			m_PanelDivider2.Size = new System.Drawing.Size(3, m_TabPageBlank.Height - 10);
			
			m_PanelTileScanAxes.Location = new System.Drawing.Point(m_PanelDivider2.Right + 10, 20);

			m_PanelTileScanAxes.Controls.Add(m_TBAxesX);
			m_PanelTileScanAxes.Controls.Add(m_TBAxesY);
			m_PanelTileScanAxes.Controls.Add(m_LabelStageAxesXUnit);
			m_PanelTileScanAxes.Controls.Add(m_LabelStageAxesYUnit);
			m_PanelTileScanAxes.Controls.Add(m_LabelStageAxesX);
			m_PanelTileScanAxes.Controls.Add(m_LabelStageAxesY);		
			m_TabPageBlank.Controls.Add(m_PanelTileScanAxes);
		}

		/// <summary>
		/// Builds the flip panel with X and Y check boxes bound to GUISubjectNode flip states.
		/// </summary>
		protected void CreateFlipAxes() {
			// inherited panel
			m_PanelFlipXY = new LMSControlPanel();
			m_PanelFlipXY.PanelStyle = ControlPanelStyle.Caption;
			m_PanelFlipXY.Floating = false;
			m_PanelFlipXY.Text = ResObj.Instance.GetString("ID_ConfigModuleStage_LabelFlipAxes");
			m_PanelFlipXY.CaptionLine = true;
			m_PanelFlipXY.Enabled = true;

			m_LabelFlipXY = new LMSLabel();
			m_LabelFlipXY.Name = "m_LabelColorMode";
			m_LabelFlipXY.Font = FontHelper.GetUnivers57Font(9, FontStyle.Bold);
			
			m_LabelFlipXY.AutoSize = true;
			m_LabelFlipXY.Anchor = ((AnchorStyles.Top | AnchorStyles.Left));
			m_LabelFlipXY.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_LabelFlipXY.Text = ResObj.Instance.GetString("ID_ConfigModuleStage_LabelFlipAxes");
			m_LabelFlipXY.Enabled = true;

			m_CheckBoxFlipX = new LMSCheckBox();
			m_CheckBoxFlipX.Name = "m_CheckBoxFlipX";
			m_CheckBoxFlipX.Anchor = ((AnchorStyles.Top | AnchorStyles.Left));
			m_CheckBoxFlipX.Text = ResObj.Instance.GetString("ID_ConfigModuleStage_LabelStageOverlapX");
			// Initial states come from GUISubjectNode; CheckedChanged then writes every later
			// change back to the same entries.
			m_CheckBoxFlipX.Checked = (bool)GUISubjectNode.Instance.XaxesFlipState.Get();
			m_CheckBoxFlipX.Visible = true;
			m_CheckBoxFlipX.Enabled = true;
			m_CheckBoxFlipX.CheckedChanged += new EventHandler( this.m_CheckBoxFlipX_CheckedChanged );
			new LASLife.Modules.ScanDependentEnabler(m_CheckBoxFlipX);

			m_CheckBoxFlipY = new LMSCheckBox();
			m_CheckBoxFlipY.Name = "m_CheckBoxFlipY";
			m_CheckBoxFlipY.Anchor = ((AnchorStyles.Top | AnchorStyles.Left));
			m_CheckBoxFlipY.Text = ResObj.Instance.GetString("ID_ConfigModuleStage_LabelStageOverlapY");
			m_CheckBoxFlipY.Checked = (bool)GUISubjectNode.Instance.YaxesFlipState.Get();
			m_CheckBoxFlipY.Visible = true;
			m_CheckBoxFlipY.Enabled = true;
			m_CheckBoxFlipY.CheckedChanged += new EventHandler( this.m_CheckBoxFlipY_CheckedChanged );
			new LASLife.Modules.ScanDependentEnabler(m_CheckBoxFlipY);

			m_CheckBoxFlipX.Location = new System.Drawing.Point(m_LabelFlipXY.Left + 25, 30);
			m_CheckBoxFlipX.Size = new System.Drawing.Size(60,25);
			
			m_CheckBoxFlipY.Location = new System.Drawing.Point(m_LabelFlipXY.Right + 50, 30);
			m_CheckBoxFlipY.Size = new System.Drawing.Size(60,25);

			// The panel is placed from the label's default position; RelocateTabControls moves it
			// to 20 pixels below the delay panel.
			m_PanelFlipXY.Location = new System.Drawing.Point(m_LabelFlipXY.Left, m_CheckBoxFlipY.Bottom + 20);
			m_PanelFlipXY.Size = new System.Drawing.Size(0, 0);
			// Width follows the delay panel so both left-column panels line up; height is fixed at
			// 65.
			m_PanelFlipXY.Size = new System.Drawing.Size(m_PanelDelay.Width, 65);

			m_PanelFlipXY.Controls.Add(m_CheckBoxFlipX);
			m_PanelFlipXY.Controls.Add(m_CheckBoxFlipY);


			// add the module to channel specific panel
			m_TabPageBlank.Controls.Add(m_PanelFlipXY);
		}				
	
		/// <summary>
		/// Builds the merge panel: Factory and Custom radio buttons, then three check boxes (Flip
		/// X, Flip Y, Swap XY) indented beneath Custom.
		/// </summary>
		protected void CreateMergeControls()
		{
			m_PanelMergeSettings = new LMSControlPanel();
			m_PanelMergeSettings.PanelStyle = ControlPanelStyle.Caption;
			m_PanelMergeSettings.Floating = false;
			m_PanelMergeSettings.Text = "Tile Scan: Set merge settings to";
			m_PanelMergeSettings.CaptionLine = true;
			m_PanelMergeSettings.Enabled = true;
			
			m_LabelFactoryMode = new LMSLabel();
			m_LabelFactoryMode.Name = "m_LabelFactoryMode";
			m_LabelFactoryMode.Font = FontHelper.GetUnivers57Font(9, FontStyle.Bold);
			
			m_LabelFactoryMode.AutoSize = true;
			m_LabelFactoryMode.Anchor = ((AnchorStyles.Top | AnchorStyles.Left));
			m_LabelFactoryMode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_LabelFactoryMode.Text = "Tile Scan: Set merge settings to";

			m_RButtonFactory = new LMSRadioButton();
			m_RButtonFactory.Name = "m_RButtonColor";
			m_RButtonFactory.Anchor = ((AnchorStyles.Top | AnchorStyles.Left));
			m_RButtonFactory.Text = "Factory";
			m_RButtonFactory.Checked = false;
			// Only Factory has a handler; it runs when Factory becomes checked and when it becomes
			// unchecked, so it covers both choices.
			m_RButtonFactory.CheckedChanged += new EventHandler( this.m_RButtonFactory_CheckedChanged );
			new LASLife.Modules.ScanDependentEnabler(m_RButtonFactory);

			m_RButtonCustom = new LMSRadioButton();
			m_RButtonCustom.Name = "m_RButtonCustom";
			m_RButtonCustom.Anchor = ((AnchorStyles.Top | AnchorStyles.Left));
			m_RButtonCustom.Text = "Custom";
			m_RButtonCustom.Checked = false;
			// No handler is attached to Custom.
			new LASLife.Modules.ScanDependentEnabler(m_RButtonCustom);

			m_RButtonFactory.Location = new System.Drawing.Point(m_LabelFactoryMode.Left + 25, 30);
			m_RButtonFactory.Size = new System.Drawing.Size(180,25);

			m_RButtonCustom.Location = new System.Drawing.Point(m_LabelFactoryMode.Left + 25, m_RButtonFactory.Bottom + 10);
			m_RButtonCustom.Size = new System.Drawing.Size(180,25);

			m_CheckBoxMirrorX = new LMSCheckBox();
			m_CheckBoxMirrorX.Name = "m_CheckBoxMirrorX";
			m_CheckBoxMirrorX.Anchor = ((AnchorStyles.Top | AnchorStyles.Left));
			m_CheckBoxMirrorX.Text = "Flip X";
			m_CheckBoxMirrorX.Checked = (bool)ServerStateNode_Root.Instance.Stage.TileScan.MergeSettingsXaxes.Get();
			m_CheckBoxMirrorX.Visible = true;
			// Enabled from Custom's state, which is still false here; InitMergeSettingControls
			// later sets the final enabled state from the server.
			m_CheckBoxMirrorX.Enabled = m_RButtonCustom.Checked;
			m_CheckBoxMirrorX.CheckedChanged += new EventHandler( this.m_CheckBoxMirrorX_CheckedChanged );
			new LASLife.Modules.ScanDependentEnabler(m_CheckBoxMirrorX);

			m_CheckBoxMirrorY = new LMSCheckBox();
			m_CheckBoxMirrorY.Name = "m_CheckBoxMirrorY";
			m_CheckBoxMirrorY.Anchor = ((AnchorStyles.Top | AnchorStyles.Left));
			m_CheckBoxMirrorY.Text = "Flip Y";
			m_CheckBoxMirrorY.Checked = (bool)ServerStateNode_Root.Instance.Stage.TileScan.MergeSettingsYaxes.Get();
			m_CheckBoxMirrorY.Visible = true;
			m_CheckBoxMirrorY.Enabled = m_RButtonCustom.Checked;
			m_CheckBoxMirrorY.CheckedChanged += new EventHandler( this.m_CheckBoxMirrorY_CheckedChanged );
			new LASLife.Modules.ScanDependentEnabler(m_CheckBoxMirrorY);

			m_CheckBoxMirrorXY = new LMSCheckBox();
			m_CheckBoxMirrorXY.Name = "m_CheckBoxMirrorY";
			m_CheckBoxMirrorXY.Anchor = ((AnchorStyles.Top | AnchorStyles.Left));
			m_CheckBoxMirrorXY.Text = "Swap XY";
			m_CheckBoxMirrorXY.Checked = (bool)ServerStateNode_Root.Instance.Stage.TileScan.MergeSettingsSwapXYaxes.Get();
			m_CheckBoxMirrorXY.Visible = true;
			m_CheckBoxMirrorXY.Enabled = m_RButtonCustom.Checked;
			m_CheckBoxMirrorXY.CheckedChanged += new EventHandler( this.m_CheckBoxMirrorXY_CheckedChanged );
			new LASLife.Modules.ScanDependentEnabler(m_CheckBoxMirrorXY);

			m_CheckBoxMirrorX.Location = new System.Drawing.Point(m_LabelFactoryMode.Left + 55, m_RButtonCustom.Bottom + 10);
			m_CheckBoxMirrorX.Size = new System.Drawing.Size(140, 25);

			m_CheckBoxMirrorY.Location = new System.Drawing.Point(m_LabelFactoryMode.Left + 55, m_CheckBoxMirrorX.Bottom + 10);
			m_CheckBoxMirrorY.Size = new System.Drawing.Size(140, 25);

			m_CheckBoxMirrorXY.Location = new System.Drawing.Point(m_LabelFactoryMode.Left + 55, m_CheckBoxMirrorY.Bottom + 10);
			m_CheckBoxMirrorXY.Size = new System.Drawing.Size(140, 25);

			m_PanelMergeSettings.Size = m_PanelFlipXY.Size;
			m_PanelMergeSettings.Location = new System.Drawing.Point(20, 20);
			// The first Size assignment is overwritten here: the final width is Custom's right
			// edge plus 10 and the height is 40 below Swap XY.
			m_PanelMergeSettings.Size = new System.Drawing.Size(m_RButtonCustom.Right + 10, m_CheckBoxMirrorXY.Bottom + 40);

			m_PanelMergeSettings.Controls.Add(m_RButtonFactory);
			m_PanelMergeSettings.Controls.Add(m_RButtonCustom);
			m_PanelMergeSettings.Controls.Add(m_CheckBoxMirrorX);
			m_PanelMergeSettings.Controls.Add(m_CheckBoxMirrorY);
			m_PanelMergeSettings.Controls.Add(m_CheckBoxMirrorXY);
			m_TabPageBlank.Controls.Add(m_PanelMergeSettings);
		}
		#endregion control creation

		/// <summary>
		/// Runs when GUISubjectNode.AutoStiching changes. In automatic mode it pushes the percent
		/// controls to the server as fractions; in manual mode it converts the micrometre controls
		/// to fractions of the image size and writes them as the manual overlaps.
		/// </summary>
		private void AutoStichingStateChanged() {
			bool autoStiching = (bool)GUISubjectNode.Instance.AutoStiching.Get();
			if(autoStiching == true) {//wechselt auf % Overlap.
				////Prozent - Overlap - Einstellung
				//Actualisiere Prozent - Part
				double newValuePercentX = Convert.ToDouble(m_NumUpDownOverlapPercX.ValueWithoutEvent) / 100;
				ServerStateNode_Root.Instance.Stage.TileScan.SetPercentageOverlapX.Set(newValuePercentX);

				double newValuePercentY = Convert.ToDouble(m_NumUpDownOverlapPercY.ValueWithoutEvent) / 100;
				ServerStateNode_Root.Instance.Stage.TileScan.SetPercentageOverlapY.Set(newValuePercentY);

				//Fange ggf. Ausbruch unter Minimum ab
				if (m_NumUpDownOverlapX.ValueWithoutEvent < m_NumUpDownOverlapX.Minimum) {
					double newPercentX = (double)ServerStateNode_Root.Instance.Stage.TileScan.MinimumPercentageOverlapX.Get() * 100;
					m_NumUpDownOverlapX.ValueWithoutEvent = Convert.ToDecimal(newPercentX);
					ServerStateNode_Root.Instance.Stage.TileScan.SetPercentageOverlapX.Set(newPercentX/100);
				}
				if (m_NumUpDownOverlapY.ValueWithoutEvent < m_NumUpDownOverlapY.Minimum) {
					double newPercentY = (double)ServerStateNode_Root.Instance.Stage.TileScan.MinimumPercentageOverlapY.Get() * 100;
					m_NumUpDownOverlapY.ValueWithoutEvent = Convert.ToDecimal(newPercentY);
					ServerStateNode_Root.Instance.Stage.TileScan.SetPercentageOverlapY.Set(newPercentY / 100);
				}

				// One Update after both axes are written, instead of one per write.
				m_Observer.Update();
			} else {//wechselt auf Absolut Overlap
				////Absolut - Overlap - Einstellung
				//Aktualisiere manuellen Overlap
				double newOverlapX = CalcOverlapXPercentageFromMicrometer((double)m_NumUpDownOverlapX.Value);
				// Example: 40 µm with an image of 400 µm gives 40 / 400 = 0.1 for
				// SetOverlapXmanual. An image size of 0 gives 0.
				ServerStateNode_Root.Instance.Stage.TileScan.SetOverlapXmanual.Set(newOverlapX);

				double newOverlapY = CalcOverlapYPercentageFromMicrometer((double)m_NumUpDownOverlapY.Value);
				ServerStateNode_Root.Instance.Stage.TileScan.SetOverlapYmanual.Set(newOverlapY);

				m_Observer.Update();
			}
		}

		/// <summary>
		/// Sets the delay range and default, shows the current correction axes and creates the
		/// debounce timer; must run after the delay and axes controls exist.
		/// </summary>
		protected void InitCurrentValues() {

			// Delay range is 0.01 to 5.0 seconds with a default of 0.5 s, shown rounded to one
			// decimal as "0.5".
			DelayMin = 0.01;
			DelayMax = 5.0;
			Delay = 0.5;

			// 4.99 / 100 = 0.0499 s per slider step.
			DelayScale = (DelayMax - DelayMin)/SliderDelayMaximum;
			m_TBXDelay.Text = Convert.ToString(System.Math.Round(Delay, 1));
			// Corr axis is in units of um = 1e-6 m
			double relValX=(double)ServerStateNode_Root.Instance.Stage.TileScan.CorrectionAxisX.Get()* MeterFactor;
			// Metres to micrometres, e.g. 1.5e-5 m shows as "15"; the shown text is kept as the
			// revert value for range checks.
			double relValY=(double)ServerStateNode_Root.Instance.Stage.TileScan.CorrectionAxisY.Get()* MeterFactor;
			m_TBAxesX.Text = Convert.ToString(System.Math.Round(relValX, 1));
			m_TBAxesY.Text = Convert.ToString(System.Math.Round(relValY, 1));
			CurrentCorrXAxisValue = m_TBAxesX.Text;
			CurrentCorrYAxisValue = m_TBAxesY.Text;
			// Delay is linear
			int relScale=(int)((Delay-DelayMin)/DelayScale+0.5);
			// (0.5 - 0.01) / 0.0499 + 0.5 = 10.32, truncated to 10. That equals the preset value,
			// so no ValueChanged fires here; that matters because the handler calls timerDelay,
			// which is created only below.
			m_SliderDelay.Value = relScale;
			m_SliderDelay.Update();

			// register the timer
			// this timer will store the value in the configuration if
			// it is activated. A move of the slider will cause
			// an activation of the timer. So instead of changing the
			// values in the config continously (causing to file system translations)
			// we will wait for some time
			timerDelay = new Timer();
			// Interval and Start are set in the slider handler; until then the timer stays idle.
			timerDelay.Tick += new EventHandler( this.timerDelay_Tick );
		}

		/// <summary>
		/// Copies the merge settings from the server into the radio buttons and check boxes,
		/// mirrors the check box states into GUISubjectNode, and reports any failure in a message
		/// box instead of throwing.
		/// </summary>
		protected void InitMergeSettingControls() {
			try {
				// Custom is always the inverse of Factory, so exactly one of the two buttons ends
				// up checked.
				bool useFactoryMergeSettings = (bool)ServerStateNode_Root.Instance.Stage.TileScan.IsFactoryMergeSettings.Get();
				m_RButtonFactory.Checked = useFactoryMergeSettings;
				m_RButtonCustom.Checked = !useFactoryMergeSettings;

				m_CheckBoxMirrorX.Checked = (bool)ServerStateNode_Root.Instance.Stage.TileScan.MergeSettingsXaxes.Get();
				m_CheckBoxMirrorY.Checked = (bool)ServerStateNode_Root.Instance.Stage.TileScan.MergeSettingsYaxes.Get();
				m_CheckBoxMirrorXY.Checked = (bool)ServerStateNode_Root.Instance.Stage.TileScan.MergeSettingsSwapXYaxes.Get();

				// With Factory selected, the three check boxes show the server values but cannot
				// be edited.
				m_CheckBoxMirrorX.Enabled = ! m_RButtonFactory.Checked;
				m_CheckBoxMirrorY.Enabled = ! m_RButtonFactory.Checked;
				m_CheckBoxMirrorXY.Enabled = ! m_RButtonFactory.Checked;

				// Keeps GUISubjectNode's merge entries equal to the server values just shown.
				GUISubjectNode.Instance.MergeSettingsXaxes.Set(m_CheckBoxMirrorX.Checked);
				GUISubjectNode.Instance.MergeSettingsYaxes.Set(m_CheckBoxMirrorY.Checked);
				GUISubjectNode.Instance.MergeSettingsSwapXYaxes.Set(m_CheckBoxMirrorXY.Checked);
			
				m_Observer.Update();
			} catch(Exception ex) {
				// On failure the exception is traced and printed, then a fixed English message is
				// shown; controls set before the failure keep their new state.
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :" + ex.Message);
				RALVONOMessageBox.Show("Can't initialize merge settings.");
			}
		}

		/// <summary>
		/// Starts the percent controls at the server minimum and sets their maximum from
		/// GUISubjectNode.OverlapPercMax; skipped entirely when CanDoStage is false.
		/// </summary>
		protected void InitCurrentOverlapValues() {
			//TILESCAN: For tilescan default settings.
			bool canDoStage = (bool)ServerStateNode_Root.Instance.Stage.CanDoStage.Get();
			// Without a stage, the percent controls keep the values and the fixed 50 % maximum
			// from creation.
			if(canDoStage == false) {
				return;
			}

			// Fraction to percent, e.g. 0.05 becomes 5.0. It is written through ValueWithoutEvent
			// instead of Value, which has the ValueChanged handler attached.
			double minOverlap = (double)ServerStateNode_Root.Instance.Stage.TileScan.MinimumPercentageOverlapX.Get() * 100;
			//DigitalZoom
			m_NumUpDownOverlapPercX.ValueWithoutEvent = Convert.ToDecimal(minOverlap);
			minOverlap = (double)ServerStateNode_Root.Instance.Stage.TileScan.MinimumPercentageOverlapY.Get() * 100;
			//DigitalZoom
			m_NumUpDownOverlapPercY.ValueWithoutEvent = Convert.ToDecimal(minOverlap);
			
			// OverlapPercMax is used as is, without the ×100 applied to the minima.
			double maxOverlap = (double)GUISubjectNode.Instance.OverlapPercMax.Get();
			m_NumUpDownOverlapPercX.Maximum = Convert.ToDecimal(maxOverlap);
			m_NumUpDownOverlapPercY.Maximum = Convert.ToDecimal(maxOverlap);
		}

		/// <summary>
		/// Update the percentage overlap controls.
		/// </summary>
		protected void UpdateOverlapValues() {
			// Refreshes the percent controls from the server's set percentages, only when the
			// stage exists and automatic stitching is on; in manual mode the controls keep their
			// shown values.
			bool canDoStage = (bool)ServerStateNode_Root.Instance.Stage.CanDoStage.Get();
			if (canDoStage == false) {
				return;
			}

			// Example: SetPercentageOverlapX 0.2 shows 20.0 in the X control.
			bool automatic = (bool)GUISubjectNode.Instance.AutoStiching.Get();
			if (automatic == true) {
				double percX = (double)ServerStateNode_Root.Instance.Stage.TileScan.SetPercentageOverlapX.Get() * 100;
				m_NumUpDownOverlapPercX.ValueWithoutEvent = Convert.ToDecimal(percX);
				double percY = (double)ServerStateNode_Root.Instance.Stage.TileScan.SetPercentageOverlapY.Get() * 100;
				m_NumUpDownOverlapPercY.ValueWithoutEvent = Convert.ToDecimal(percY);
			}
		}

		/// <summary>
		/// Empty; RelocateTabControls calls it after layout.
		/// </summary>
		protected void ResizeValueControls() {
		}

		#region eventhandler
		/// <summary>
		/// Slider step to seconds, then a restart of the 500 ms timer; the value reaches the stage
		/// subject only after the slider has been still for 500 ms.
		/// </summary>
		private void m_SliderDelay_ValueChanged(object sender, EventArgs e) {
			// Example: step 10 gives 0.01 + 0.0499 * 10 = 0.509 s, shown as "0.5"; step 100 gives
			// 5.0 s.
			Delay = DelayMin + DelayScale * m_SliderDelay.Value;

			m_TBXDelay.Text = Convert.ToString(System.Math.Round(Delay, 1));

			// as this line gets called very often, start a timer now
			timerDelay.Stop();
			// Stop then Start restarts the countdown, so each further movement postpones the store
			// by another 500 ms.
			timerDelay.Interval = 500;
			timerDelay.Start();
		}

		private void m_TBXDelay_TextSubmitted(object sender,EventArgs e) {
			Delay = System.Convert.ToDouble(m_TBXDelay.Text);
			// Clamp example: "7" becomes 5.0 and "0" becomes 0.01.
			Delay = System.Math.Max(DelayMin, Delay);
			Delay = System.Math.Min(DelayMax, Delay);
			m_TBXDelay.Text = Convert.ToString(System.Math.Round(Delay, 1));

			// store immediatly
			int relVal = (int)(Delay * 1000.0);
			// Stored in milliseconds, e.g. 5.0 s is 5000. The slider then moves to (Delay -
			// DelayMin) / DelayScale + 0.5, at least 1: 5.0 gives 100.5, truncated to 100. Delay
			// at exactly the minimum sets step 1 directly.
			m_STAGESubject.Config.Set(relVal);

			// update slider
			if (Delay - DelayMin != 0)
				m_SliderDelay.Value = System.Math.Max(SliderDelayMinimum, (int)((Delay - DelayMin) / DelayScale + 0.5));
			else
				m_SliderDelay.Value = 1;
			m_SliderDelay.Update();

			// we have to update directly
			// otherwise the focus changed event won't happen
			m_Observer.Update();
		}

		/// <summary>
		/// Fires once after the slider has rested for 500 ms; it stops itself so it stores only
		/// once per pause.
		/// </summary>
		private void timerDelay_Tick(object sender, EventArgs e) {
			// store the value
			timerDelay.Stop();
			// Same millisecond conversion as the text box path: 0.509 s becomes 509.
			int relVal = (int)(Delay * 1000.0);
			m_STAGESubject.Config.Set(relVal);

			// tell sender about change
			m_Observer.Update();
		}

		/// <summary>
		/// Applies a new server minimum to the X percent control in automatic mode: raises the
		/// control's lower bound, lifts the value if it is now below it, and writes the result back
		/// as a fraction.
		/// </summary>
		protected void UpdateOverlapMinValueX() {
			bool automatic = (bool)GUISubjectNode.Instance.AutoStiching.Get();
			if (automatic == true) {
				double minOverlap = (double)ServerStateNode_Root.Instance.Stage.TileScan.MinimumPercentageOverlapX.Get() * 100;
				//DigitalZoom
				m_NumUpDownOverlapPercX.Minimum = Convert.ToDecimal(minOverlap);

				// Example: new minimum 0.08 gives 8.0 %; a current 5.0 % is raised to 8.0 and 0.08
				// is written to SetPercentageOverlapX.
				m_NumUpDownOverlapPercX.ValueWithoutEvent
					= System.Math.Max(m_NumUpDownOverlapPercX.Minimum, m_NumUpDownOverlapPercX.ValueWithoutEvent);

				double newValuePercentX = Convert.ToDouble(m_NumUpDownOverlapPercX.ValueWithoutEvent) / 100;
				ServerStateNode_Root.Instance.Stage.TileScan.SetPercentageOverlapX.Set(newValuePercentX);

				m_Observer.Update();
			}
		}
		/// <summary>
		/// Y counterpart of UpdateOverlapMinValueX, using MinimumPercentageOverlapY and
		/// SetPercentageOverlapY.
		/// </summary>
		protected void UpdateOverlapMinValueY() {
			bool automatic = (bool)GUISubjectNode.Instance.AutoStiching.Get();
			if (automatic == true) {
				double minOverlap = (double)ServerStateNode_Root.Instance.Stage.TileScan.MinimumPercentageOverlapY.Get() * 100;
				//DigitalZoom
				m_NumUpDownOverlapPercY.Minimum = Convert.ToDecimal(minOverlap);

				m_NumUpDownOverlapPercY.ValueWithoutEvent
					= System.Math.Max(m_NumUpDownOverlapPercY.Minimum, m_NumUpDownOverlapPercY.ValueWithoutEvent);

				double newValuePercentY = Convert.ToDouble(m_NumUpDownOverlapPercY.ValueWithoutEvent) / 100;
				ServerStateNode_Root.Instance.Stage.TileScan.SetPercentageOverlapY.Set(newValuePercentY);

				m_Observer.Update();
			}
		}

		/// <summary>
		/// Reloads both correction boxes from the server in micrometres and resets the revert
		/// values, so a later rejected entry falls back to the latest server value.
		/// </summary>
		protected void UpdateStageTileScanAxisControls() {
			// Corr axis is in units of um = 1e-6 m
			double relValX = (double)ServerStateNode_Root.Instance.Stage.TileScan.CorrectionAxisX.Get() * MeterFactor;
			double relValY = (double)ServerStateNode_Root.Instance.Stage.TileScan.CorrectionAxisY.Get() * MeterFactor;
			m_TBAxesX.Text = Convert.ToString(System.Math.Round(relValX, 1));
			m_TBAxesY.Text = Convert.ToString(System.Math.Round(relValY, 1));
			CurrentCorrXAxisValue = m_TBAxesX.Text;
			CurrentCorrYAxisValue = m_TBAxesY.Text;
		}

		/// <summary>
		/// Manual X overlap: converts the micrometre value to a fraction of the image width and
		/// writes SetOverlapXmanual; failures are traced and shown instead of thrown.
		/// </summary>
		private void m_NumUpDownOverlapX_ValueChanged(object sender, EventArgs e) {
			try {
				double newValue = 0.0;
				// Example: 40 µm on a 400 µm image gives 0.1.
				newValue = CalcOverlapXPercentageFromMicrometer((double)m_NumUpDownOverlapX.Value);
				ServerStateNode_Root.Instance.Stage.TileScan.SetOverlapXmanual.Set(newValue);

				m_Observer.Update();
			} catch(Exception ex) {
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :" + ex.Message);
				RALVONOMessageBox.Show(ResObj.Instance.GetString("ID_ConfigModuleStage_MessageBox"));
			}
		}
		/// <summary>
		/// Y counterpart of the manual overlap handler, using ImageSizeY and SetOverlapYmanual.
		/// </summary>
		private void m_NumUpDownOverlapY_ValueChanged(object sender, EventArgs e) {
			try {
				double newValue = 0.0;
				newValue = CalcOverlapYPercentageFromMicrometer((double)m_NumUpDownOverlapY.Value);
				ServerStateNode_Root.Instance.Stage.TileScan.SetOverlapYmanual.Set(newValue);

				m_Observer.Update();
			} catch(Exception ex) {
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :" + ex.Message);
				RALVONOMessageBox.Show(ResObj.Instance.GetString("ID_ConfigModuleStage_MessageBox"));
			}
		}

		/// <summary>
		/// Percent to fraction for SetPercentageOverlapX, e.g. 12.5 becomes 0.125; shared by
		/// TextSubmitted and ValueChanged.
		/// </summary>
		private void m_NumUpDownOverlapPercX_ValueChanged(object sender, EventArgs e) {
			try {
				double newValuePercent = 0.0;
				newValuePercent = System.Convert.ToDouble(m_NumUpDownOverlapPercX.Value) / 100;
				ServerStateNode_Root.Instance.Stage.TileScan.SetPercentageOverlapX.Set(newValuePercent);

				m_Observer.Update();
			} catch(Exception ex) {
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :" + ex.Message);
				RALVONOMessageBox.Show(ResObj.Instance.GetString("ID_ConfigModuleStage_MessageBox"));
			}
		}
		/// <summary>
		/// Y counterpart of the percent handler, writing SetPercentageOverlapY.
		/// </summary>
		private void m_NumUpDownOverlapPercY_ValueChanged(object sender, EventArgs e) {
			try {
				double newValuePercent = 0.0;
				newValuePercent = System.Convert.ToDouble(m_NumUpDownOverlapPercY.Value) / 100;
				ServerStateNode_Root.Instance.Stage.TileScan.SetPercentageOverlapY.Set(newValuePercent);

				m_Observer.Update();
			} catch(Exception ex) {
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :" + ex.Message);
				RALVONOMessageBox.Show(ResObj.Instance.GetString("ID_ConfigModuleStage_MessageBox"));
			}
		}

		/// <summary>
		/// Returns dValue (µm) divided by ImageSizeX converted to µm, which is a fraction and not a
		/// percentage. Example: 40 / 400 = 0.1. It returns 0.0 when the image size is 0 or when
		/// reading it fails.
		/// </summary>
		private double CalcOverlapXPercentageFromMicrometer(double dValue) {
			double result = 0.0;

			try {
				double value = (double)ServerStateNode_Root.Instance.Stage.TileScan.ImageSizeX.Get();
				double imageSize = value * MeterFactor;
				if (imageSize != 0) {
					result = dValue / imageSize;
				}
			} catch (Exception ex) {
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :" + ex.Message);
				RALVONOMessageBox.Show(ResObj.Instance.GetString("ID_ConfigModuleStage_MessageBox"));
			}
			return result;
		}
		/// <summary>
		/// Same calculation as the X version, on ImageSizeY; also returns 0.0 for a zero image size
		/// or a failed read.
		/// </summary>
		private double CalcOverlapYPercentageFromMicrometer(double dValue) {
			double result = 0.0;
			try {
				double value = (double)ServerStateNode_Root.Instance.Stage.TileScan.ImageSizeY.Get();
				double imageSize = value * MeterFactor;
				if (imageSize != 0) {
					result = dValue / imageSize;
				}
			} catch (Exception ex) {
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :" + ex.Message);
				RALVONOMessageBox.Show(ResObj.Instance.GetString("ID_ConfigModuleStage_MessageBox"));
			}
			return result;
		}

		/// <summary>
		/// Validates a typed X correction in micrometres against the image width. An entry whose
		/// magnitude is at least the image size is reverted to the last accepted text with a range
		/// message; anything else is stored in metres.
		/// </summary>
		private void m_TBAxesX_TextSubmitted(object sender, EventArgs e) {
			try {
				// Corr axis is in units of um = 1e-6 m
				double thresh = (double)ServerStateNode_Root.Instance.Stage.TileScan.ImageSizeX.Get();
				// Micrometres to metres, e.g. "25" becomes 2.5e-5 m, which is compared with
				// ImageSizeX, also in metres.
				double oldVal=Convert.ToDouble(m_TBAxesX.Text)/MeterFactor;
				// The message shows the limit in micrometres, e.g. 0.0004 m appears as 400.
				double maxVal=thresh*MeterFactor;
				string rangen=ResObj.Instance.GetString("ID_ConfigModuleStage_MessageRange") + " " + 
										Convert.ToString(System.Math.Round(maxVal, 1)) + " " +
										ResObj.Instance.GetString("ID_ConfigModuleStage_LabelStageOverlapUnit");
				// Example with a 0.0004 m image: 500 µm (0.0005 m) is rejected and 25 µm is
				// accepted. The check uses the absolute value, so negative corrections pass if
				// small enough; the limit itself is rejected.
				if(System.Math.Abs(oldVal) >= thresh ) {
					m_TBAxesX.Text = CurrentCorrXAxisValue;
					m_TBAxesX.ShowValidationMessage(rangen);
				}
				else {
					ServerStateNode_Root.Instance.Stage.TileScan.CorrectionAxisX.Set(oldVal);
					m_Observer.Update();
					// The accepted text becomes the new revert value only after the server write
					// and Update succeed.
					CurrentCorrXAxisValue = m_TBAxesX.Text;
				}
			} catch(Exception ex) {
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :" + ex.Message);
				RALVONOMessageBox.Show(ResObj.Instance.GetString("ID_ConfigModuleStage_MessageBox"));
			}
		}

		/// <summary>
		/// Y counterpart of the axis correction handler, checked against ImageSizeY and stored in
		/// CorrectionAxisY.
		/// </summary>
		private void m_TBAxesY_TextSubmitted(object sender, EventArgs e) {
			try {
				// Corr axis is in units of um = 1e-6 m
				double thresh = (double)ServerStateNode_Root.Instance.Stage.TileScan.ImageSizeY.Get();
				double oldVal=Convert.ToDouble(m_TBAxesY.Text)/MeterFactor;
				double maxVal=thresh*MeterFactor;
				string rangen=ResObj.Instance.GetString("ID_ConfigModuleStage_MessageRange") + " " + 
					Convert.ToString(System.Math.Round(maxVal, 1)) + " " +
					ResObj.Instance.GetString("ID_ConfigModuleStage_LabelStageOverlapUnit");
				if(System.Math.Abs(oldVal) >= thresh ) {
					m_TBAxesY.Text = CurrentCorrYAxisValue;
					m_TBAxesY.ShowValidationMessage(rangen);
				}
				else {
					ServerStateNode_Root.Instance.Stage.TileScan.CorrectionAxisY.Set(oldVal);
					m_Observer.Update();
					CurrentCorrYAxisValue = m_TBAxesY.Text;
				}
			} catch(Exception ex) {
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :" + ex.Message);
				RALVONOMessageBox.Show(ResObj.Instance.GetString("ID_ConfigModuleStage_MessageBox"));
			}
		}
		
		/// <summary>
		/// Writes the flip state to GUISubjectNode on every Checked change, including the ones
		/// caused by OnUpdateObserver.
		/// </summary>
		private void m_CheckBoxFlipX_CheckedChanged(object sender, EventArgs e) {
			GUISubjectNode.Instance.XaxesFlipState.Set(m_CheckBoxFlipX.Checked);
			m_Observer.Update();
		}
		private void m_CheckBoxFlipY_CheckedChanged(object sender, EventArgs e) {
			GUISubjectNode.Instance.YaxesFlipState.Set(m_CheckBoxFlipY.Checked);
			m_Observer.Update();
		}

		/// <summary>
		/// Runs both when Factory becomes checked and when it becomes unchecked: the check boxes
		/// follow the opposite state, and IsFactoryMergeSettings receives the new value.
		/// </summary>
		private void m_RButtonFactory_CheckedChanged(object sender, EventArgs e) {
			m_CheckBoxMirrorX.Enabled = ! m_RButtonFactory.Checked;
			m_CheckBoxMirrorY.Enabled = ! m_RButtonFactory.Checked;
			m_CheckBoxMirrorXY.Enabled = ! m_RButtonFactory.Checked;

			ServerStateNode_Root.Instance.Stage.TileScan.IsFactoryMergeSettings.Set(m_RButtonFactory.Checked);

			m_Observer.Update();
		}

		/// <summary>
		/// Each mirror/swap box writes both GUISubjectNode and the server's TileScan entry, keeping
		/// the two copies equal, as InitMergeSettingControls does on load.
		/// </summary>
		private void m_CheckBoxMirrorX_CheckedChanged(object sender, EventArgs e) {
			GUISubjectNode.Instance.MergeSettingsXaxes.Set(m_CheckBoxMirrorX.Checked);
			ServerStateNode_Root.Instance.Stage.TileScan.MergeSettingsXaxes.Set(m_CheckBoxMirrorX.Checked);
			m_Observer.Update();
		}
		private void m_CheckBoxMirrorY_CheckedChanged(object sender, EventArgs e) {
			GUISubjectNode.Instance.MergeSettingsYaxes.Set(m_CheckBoxMirrorY.Checked);
			ServerStateNode_Root.Instance.Stage.TileScan.MergeSettingsYaxes.Set(m_CheckBoxMirrorY.Checked);
			m_Observer.Update();
		}
		private void m_CheckBoxMirrorXY_CheckedChanged(object sender, EventArgs e) {
			GUISubjectNode.Instance.MergeSettingsSwapXYaxes.Set(m_CheckBoxMirrorXY.Checked);
			ServerStateNode_Root.Instance.Stage.TileScan.MergeSettingsSwapXYaxes.Set(m_CheckBoxMirrorXY.Checked);
			m_Observer.Update();
		}
		#endregion //eventhandler

	} // EOC
} // EON
