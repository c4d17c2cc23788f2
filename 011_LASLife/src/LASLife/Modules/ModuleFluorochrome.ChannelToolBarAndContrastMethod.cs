/*
 * Builds the child controls of the fluorochrome module and handles the events they raise. The
 * controls are the channel toolbar with its per-channel context menus, the fluorochrome name
 * controls, the lamp link, the settings file box, the contrast method box with its extension
 * panels, the TIRF and backpumping laser boxes, and the monochromator box. Most handlers turn a UI
 * action into a HWServerConnection command, or into a Set on a server state node of the active
 * channel, and then call m_Observer.Update() so the module redraws from server state. Channel
 * buttons and their menu entries carry a 1-based channel tag, and the handlers subtract one to get
 * the list index that commands expect. The Create methods must run before the Update methods and
 * handlers, which use the controls they create without null checks.
 */
namespace LASLife.Modules
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Windows.Forms;
	using System.Diagnostics;
	
	using SoftwarePatterns;
	using GUILogic;
	using VelmeTro.GUI;
	using VelmeTro.SubControls;
	using BRABETIX;
	using TaldeVel;
	using VelmeTro.Drawing;
	using LASAF.Forms;
	using LASAF.Modules;


	public partial class ModuleFluorochrome : System.Windows.Forms.Control
	{

		/// <summary>
		/// Gives a channel button its context menu; the Plus and Minus buttons get none. Every
		/// entry copies the button's tag so that its handler can find the channel again through
		/// GetChannelIndexOfMenuCommand. Save, Delete and Properties are always present. Remove and
		/// Move To appear only with more than one active channel, and the Z position entry appears
		/// only when the server allows relative focus correction.
		/// </summary>
		protected void CreateContextMenu(ToolBarBtn btn)
		{
			if (btn.Tag.ToString () != "Plus" && btn.Tag.ToString () != "Minus")
			{
				RALVONOContextMenu theContextMenu = new RALVONOContextMenu();
				MenuCommand theSaveFluochromeItem = new MenuCommand();
				theSaveFluochromeItem.Text = ResLibrary.ResObj.Instance.GetString("ID_Fluorochrome_ContextMenu_Save");
				theSaveFluochromeItem.Click += new System.EventHandler(this.OnSaveFluorochrome);
				theSaveFluochromeItem.Tag = btn.Tag;
				theContextMenu.MenuCommands.Add(theSaveFluochromeItem);
				MenuCommand theDeleteFluochromeItem = new MenuCommand();
				theDeleteFluochromeItem.Text = ResLibrary.ResObj.Instance.GetString("ID_Fluorochrome_ContextMenu_Delete");
				theDeleteFluochromeItem.Click += new System.EventHandler(this.OnDeleteFluorochrome);
				theDeleteFluochromeItem.Tag = btn.Tag;
				theContextMenu.MenuCommands.Add(theDeleteFluochromeItem);
				// With a single active channel, Remove and Move To are left out, so the menu can
				// never remove the last channel, just as the Minus handler cannot.
				if (this.GetActiveChannelCount() > 1)
				{
					MenuCommand theRemoveFluochromeItem = new MenuCommand();
					theRemoveFluochromeItem.Text = ResLibrary.ResObj.Instance.GetString("ID_Fluorochrome_ContextMenu_Remove");
					theRemoveFluochromeItem.Click += new System.EventHandler(this.OnRemoveFluorochrome);
					theRemoveFluochromeItem.Tag = btn.Tag;
					theContextMenu.MenuCommands.Add(theRemoveFluochromeItem);
					MenuCommand theMoveFluochromeItem = new MenuCommand();
					theMoveFluochromeItem.Text = ResLibrary.ResObj.Instance.GetString("ID_Fluorochrome_ContextMenu_MoveTo");
					theMoveFluochromeItem.Click += new System.EventHandler(this.OnMoveToFluorochrome);
					theMoveFluochromeItem.Tag = btn.Tag;
					theContextMenu.MenuCommands.Add(theMoveFluochromeItem);
				}
				MenuCommand theFluoPropertiesItem = new MenuCommand();
				theFluoPropertiesItem.Text = ResLibrary.ResObj.Instance.GetString("ID_Fluorochrome_ContextMenu_Properties");
				theFluoPropertiesItem.Click += new System.EventHandler(this.OnPropertiesFluorochrome);
				theFluoPropertiesItem.Tag = btn.Tag;
				theContextMenu.MenuCommands.Add(theFluoPropertiesItem);

				// Both server flags must be true for the Z position entry to be added; if either
				// is false, the menu keeps only the entries added so far.
				bool bFluoZPosIsOfflineForce = (bool)((ISubjectEntryReadOnly)HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.CanDoRelFocusCorrection).Get();
				bool bFluoZPosIsOfflineForceSupp = (bool)((ISubjectEntryReadOnly)HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.IsRelFocusCorrectionPossible).Get();
				if (bFluoZPosIsOfflineForce)
				{
					if (bFluoZPosIsOfflineForceSupp)
					{
						// Any failure while reading the channel state, such as a non-numeric tag,
						// an index beyond the channel list or a failed cast, is only traced. The
						// menu is then still assigned below, just without the Z entry.
						try
						{
							// The tag is the 1-based button position, so tag "3" becomes index 2,
							// the third entry of the channel list.
							int nIndex = Convert.ToInt32(btn.Tag);
							nIndex--;
							HWServerConnection.ServerStateNode_CameraChannel theSSNCC = (HWServerConnection.ServerStateNode_CameraChannel)HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList[nIndex];
							double nZPos = (double)((ISubjectEntryReadOnly)theSSNCC.RelFocusZPosition).Get();
							bool nRFCset = (bool)((ISubjectEntryReadOnly)theSSNCC.IsRFCSet).Get();

							string sZPos = ResLibrary.ResObj.Instance.GetString("ID_Fluorochrome_ContextMenu_ZPos"); 
							string sRFCsetFlag = ResLibrary.ResObj.Instance.GetString("ID_Fluorochrome_ContextMenu_RFCset"); 
							// The flag text switches to the "not set" resource when the channel's
							// IsRFCSet is false.
							if (!nRFCset)
							{
								sRFCsetFlag = ResLibrary.ResObj.Instance.GetString("ID_Fluorochrome_ContextMenu_RFCnotset"); 
							}

							MenuCommand theZPosition = new MenuCommand();
                            // The entry reads as caption, the current Z value in parentheses and
                            // the flag text; for example, a Z value of 1.5 gives "<caption> ( 1.5
                            // ), <flag>". The number is formatted with the current culture.
                            theZPosition.Text = sZPos + " ( " + nZPos.ToString() + " ), " + sRFCsetFlag;
							theZPosition.Click += new System.EventHandler(OnZPosFluorochrome);
							theZPosition.Tag = btn.Tag;
							theContextMenu.MenuCommands.Add(theZPosition);
						}
						catch (System.Exception exc)
						{
							DebugSystem.Trace(exc.ToString ());
						}
					}
				}

				// The menu is attached only here, after all entries are added; a button that
				// already had a menu gets the new one in its place.
				btn.LMSContextMenu = theContextMenu;
			}
		}

		/// <summary>
		/// Creates the fluorochrome name label, auto-sized and anchored to the top right; no text
		/// is given to it here.
		/// </summary>
		protected void CreateFluoNameControl()
		{

			this.m_LabelFluoName = new LMSLabel();
			this.m_LabelFluoName.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.m_LabelFluoName.BackColor = Color.Transparent;
			this.m_LabelFluoName.Name = "m_LabelFluoName";
			this.m_LabelFluoName.AutoSize = true;
			this.m_LabelFluoName.TextAlign = ContentAlignment.MiddleLeft;
			this.Controls.Add(this.m_LabelFluoName);

		}

		/// <summary>
		/// Visibility follows m_bIsFocusStabilizerSupported as it stands when this runs, so that
		/// field must be set before this call for the display to appear.
		/// </summary>
		protected void CreateAdaptiveFocusControlStatusControl()
		{
			this.m_ModuleAdaptiveFocusControlStatusDisplay = new ModuleFocusStabilizerStatusDisplay(2);

			this.m_ModuleAdaptiveFocusControlStatusDisplay.Size = new Size(140, 50);
			this.m_ModuleAdaptiveFocusControlStatusDisplay.BackColor = Color.Transparent;
			
			this.m_ModuleAdaptiveFocusControlStatusDisplay.Visible = this.m_bIsFocusStabilizerSupported;
			this.m_ModuleAdaptiveFocusControlStatusDisplay.CaptionText = "Adaptive Focus Control";
			
			this.m_ModuleAdaptiveFocusControlStatusDisplay.SetStatusTooltip("Adaptive Focus Control");
			this.Controls.Add(this.m_ModuleAdaptiveFocusControlStatusDisplay);
		}

		/// <summary>
		/// Places the lamp link label inside a rounded panel that fills a transparent background
		/// panel at (24, 24). Clicking the link opens the illumination settings as a floating
		/// panel.
		/// </summary>
		protected void CreateLampLabel()
		{
			this.m_LinkLabelLamp = new LMSLinkLabel();
			this.m_LinkLabelLamp.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			this.m_LinkLabelLamp.TextAlign = ContentAlignment.MiddleCenter;
			this.m_LinkLabelLamp.Size = new System.Drawing.Size( 70, 45 );
			this.m_LinkLabelLamp.Location = new System.Drawing.Point( 5, 5 );
			this.m_LinkLabelLamp.Name = "m_LinkLabelLamp";
			this.m_LinkLabelLamp.Text = ResLibrary.ResObj.Instance.GetString("ID_Module_FluoWF_Lamp");
			this.m_LinkLabelLamp.LinkClicked += new LinkLabelLinkClickedEventHandler(this.m_LinkLabelLamp_LinkClicked);

			this.m_BackgroundLampPanel = new TransparentBackgroundPanel();
			this.m_BackgroundLampPanel.Anchor =  AnchorStyles.Top | AnchorStyles.Left;
			this.m_BackgroundLampPanel.Location = new System.Drawing.Point( 24, 24 );
			this.m_BackgroundLampPanel.Name = "m_BackgroundLampPanel";
			this.m_BackgroundLampPanel.Size = new System.Drawing.Size(80, 55);
			this.m_BackgroundLampPanel.Visible = true;
			this.m_BackgroundLampPanel.BackColor = Color.Transparent;

			this.m_LampPanel = new LMSControlPanel();
			this.m_LampPanel.Anchor =  AnchorStyles.Top | AnchorStyles.Left;
			this.m_LampPanel.CaptionLine = false;
			this.m_LampPanel.PanelStyle = ControlPanelStyle.RoundedFill;
			this.m_LampPanel.Name = "m_LampPanel";
			this.m_LampPanel.PanelStyle = ControlPanelStyle.RoundedFill;
			this.m_LampPanel.Text = "";
			this.m_LampPanel.Dock = DockStyle.Fill;

			// The nesting order gives the background panel, then the rounded panel docked to fill
			// it, then the link label. Only the outermost panel is added to this control.
			this.m_BackgroundLampPanel.Controls.Add(this.m_LampPanel);
			this.m_LampPanel.Controls.Add(this.m_LinkLabelLamp);

			this.Controls.Add(this.m_BackgroundLampPanel);
		}
	
		/// <summary>
		/// Adds the settings file box at a fixed position and size, with no events wired here.
		/// </summary>
		protected void CreateSettingsControl() 
		{
			this.m_IPSFileHandling = new ModuleIPSFileHandling();
			this.m_IPSFileHandling.Location = new Point(50, 30);
			this.m_IPSFileHandling.Size = new Size(220, 100);
			this.Controls.Add(this.m_IPSFileHandling);
		}

		/// <summary>
		/// Nests the contrast method combo box in a captioned panel that fills a transparent
		/// background panel. It then creates the per-method extension panels and adds them as
		/// hidden siblings. Only the background panel is registered in m_ScanObservedControls; the
		/// extension panels are wrapped by their own enablers instead.
		/// </summary>
		protected void CreateComboContrastMethod()
		{
			bool bFastTIRFSwitchingPossible = (bool)((ISubjectEntryReadOnly)HWServerConnection.ServerStateNode_Root.Instance.Camera.CanDoFastTIRFIlluminationSwitching).Get();
			bool bFastTIRFSwitchingActive = (bool)((ISubjectEntryReadOnly)HWServerConnection.ServerStateNode_Root.Instance.Camera.IsTIRFFastIlluminationSwitchingActive).Get();
				
 			this.m_BackGroundContrastMethodPanel = new TransparentBackgroundPanel();
			this.m_BackGroundContrastMethodPanel.Anchor =  AnchorStyles.Top | AnchorStyles.Left;
			this.m_BackGroundContrastMethodPanel.Location = new System.Drawing.Point( 24, 24 );
			this.m_BackGroundContrastMethodPanel.Name = "m_BackGroundContrastMethodPanel";
			this.m_BackGroundContrastMethodPanel.Size = new System.Drawing.Size(200, 60);
			this.m_BackGroundContrastMethodPanel.BackColor = Color.Transparent;

			this.m_ContrastMethodPanel = new ContrastMethodControlPanel();
			this.m_ContrastMethodPanel.Anchor =  AnchorStyles.Top | AnchorStyles.Left;
			this.m_ContrastMethodPanel.CaptionLine = true;
			this.m_ContrastMethodPanel.CornerType = RoundedCorner.TopLeft | RoundedCorner.TopRight;
			this.m_ContrastMethodPanel.Name = "m_FilterCubePanel";
			this.m_ContrastMethodPanel.PanelStyle = ControlPanelStyle.RoundedFill;
			this.m_ContrastMethodPanel.Size = new System.Drawing.Size(200, 60);
			this.m_ContrastMethodPanel.Dock = DockStyle.Fill;
			this.m_ContrastMethodPanel.Text = "Contrast Method";
			// Button state changes of the panel go to
			// m_ContrastMethodPanel_ExtButtonStateChangedEvent, and list selections go to
			// m_ContrastMethodComboBox_SelectedIndexChanged, which writes the method to the active
			// channel.
			this.m_ContrastMethodPanel.ExtButtonStateChangedEvent += new ContrastMethodControlPanel.ChangedStateEventHandler(this.m_ContrastMethodPanel_ExtButtonStateChangedEvent);

			this.m_ContrastMethodComboBox = new LMSComboBox();
			this.m_ContrastMethodComboBox.Name = "m_ContrastMethodComboBox";
			this.m_ContrastMethodComboBox.ReadOnly = true;
			this.m_ContrastMethodComboBox.Location = new Point(8, 25);
			this.m_ContrastMethodComboBox.SelectedIndexChanged += new EventHandler(this.m_ContrastMethodComboBox_SelectedIndexChanged);


			this.m_BackGroundContrastMethodPanel.Controls.Add(this.m_ContrastMethodPanel);
			this.m_ContrastMethodPanel.Controls.Add(this.m_ContrastMethodComboBox);


			// m_dictCMExtPanels is filled here, so the loop below sees every panel this method
			// just created.
			CreateContrastMethodExtensionPanels();

			// All extension panels start hidden; none is shown until a contrast method selects
			// one.
			foreach (KeyValuePair<int, ContrastMethodExtensionPanel> vp in this.m_dictCMExtPanels)
			{
				vp.Value.Visible = false;
				this.Controls.Add(vp.Value);
			}
			this.Controls.Add(this.m_BackGroundContrastMethodPanel);
			
			this.m_ScanObservedControls.Add(this.m_BackGroundContrastMethodPanel);
		}


		/// <summary>
		/// Fills m_dictCMExtPanels with extension panels keyed by contrast method ID. Key 0 maps to
		/// the default panel, and keys 103 and 301 share one DIC panel. Key 206 maps to the TIRF
		/// panel and exists only when the server reports that fast TIRF illumination switching is
		/// possible. Dictionary.Add throws on a key that is already present, so this must run only
		/// once per module.
		/// </summary>
		protected void CreateContrastMethodExtensionPanels()
		{
			bool bFastTIRFSwitchingPossible = (bool)((ISubjectEntryReadOnly)HWServerConnection.ServerStateNode_Root.Instance.Camera.CanDoFastTIRFIlluminationSwitching).Get();

			ContrastMethodExtensionPanel_Default theECD = new ContrastMethodExtensionPanel_Default();
			if (theECD != null)
			{
				this.m_dictCMExtPanels.Add(0, theECD);
				// Each panel gets a ScanDependentEnabler. The default panel keeps the enabler's
				// default Continuous setting, while the DIC and TIRF enablers set it to false.
				this.enablerEmptyPanel =  new ScanDependentEnabler(theECD);
			}

			ContrastMethodExtensionPanel_DIC theECD_DIC = new ContrastMethodExtensionPanel_DIC();
			if (theECD_DIC != null)
			{
				// The DIC and TIRF panels raise ObserverUpdateRequested, and both share one
				// handler in this module.
				theECD_DIC.ObserverUpdateRequested += new System.EventHandler(this.theContrastMethodExtensionPanel_ObserverUpdateRequested);
				this.m_dictCMExtPanels.Add(103, theECD_DIC);
				this.m_dictCMExtPanels.Add(301, theECD_DIC);
				this.enablerCMExtDICPanel =  new ScanDependentEnabler(theECD_DIC);
				this.enablerCMExtDICPanel.Continuous = false;
			}

			if (bFastTIRFSwitchingPossible)
			{
				ContrastMethodExtensionPanel_TIRF theECD_TIRF = new ContrastMethodExtensionPanel_TIRF();
				if (theECD_TIRF != null)
				{
					theECD_TIRF.ObserverUpdateRequested += new System.EventHandler(this.theContrastMethodExtensionPanel_ObserverUpdateRequested);
					this.m_dictCMExtPanels.Add(206, theECD_TIRF);
					this.enablerCMExtTIRFPanel =  new ScanDependentEnabler(theECD_TIRF);
					this.enablerCMExtTIRFPanel.Continuous = false;
				}
			}
		}

		/// <summary>
		/// Builds three laser boxes. The first is the TIRF laser settings box with a wavelength
		/// combo box and a slider. The second is a TIRF module box with a visible label and a
		/// hidden link. The third is the backpumping box with a slider and an enable check box. All
		/// three background panels go to m_ScanObservedLaserControls rather than
		/// m_ScanObservedControls.
		/// </summary>
		private void CreateLaserControls()
		{
			this.m_BackGroundTIRFLaserPanel = new TransparentBackgroundPanel();
			this.m_BackGroundTIRFLaserPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			this.m_BackGroundTIRFLaserPanel.Location = new Point( 24, 24 );
			this.m_BackGroundTIRFLaserPanel.Name = "m_BackGroundTIRFLaserPanel";
			this.m_BackGroundTIRFLaserPanel.Size = new System.Drawing.Size(200, 60);
			this.m_BackGroundTIRFLaserPanel.BackColor = Color.Transparent;
		
			this.m_TIRFLaserSettingPanel = new LMSControlPanel();
			// The panel caption and the TIRF label text come from helper methods, so their text is
			// fixed at creation; UpdateGISTLaserLabels is called later to refresh it.
			this.m_TIRFLaserSettingPanel.Text = GetTIRFLaserSettingPanelText();
			this.m_TIRFLaserSettingPanel.Anchor =  AnchorStyles.Top | AnchorStyles.Left;
			this.m_TIRFLaserSettingPanel.Name = "m_TIRFLaserSettingPanel";
			this.m_TIRFLaserSettingPanel.Dock = DockStyle.Fill;
			this.m_TIRFLaserSettingPanel.Size = new System.Drawing.Size(140, 60);

			this.m_ComboBoxTIRFLaser = new LMSComboBox();
			this.m_ComboBoxTIRFLaser.Name = "m_ComboBoxTIRFLaser";
			this.m_ComboBoxTIRFLaser.ReadOnly = true;
			this.m_ComboBoxTIRFLaser.Location = new Point(8, 25);
			this.m_ComboBoxTIRFLaser.SelectedIndexChanged += new EventHandler(this.m_ComboBoxTIRFLaser_SelectedIndexChanged);

			this.m_LabelTIRF = new LMSLabel();
			this.m_LabelTIRF.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			this.m_LabelTIRF.TextAlign = ContentAlignment.MiddleCenter;
			this.m_LabelTIRF.Size = new System.Drawing.Size( 70, 45 );
			this.m_LabelTIRF.Location = new System.Drawing.Point( 5, 5 );
			this.m_LabelTIRF.Name = "m_LabelTIRF";
			this.m_LabelTIRF.Text = GetLabelTIRFText();
			this.m_LabelTIRF.Visible = true;

			this.m_LinkLabelTIRF = new LMSLinkLabel();
			this.m_LinkLabelTIRF.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			this.m_LinkLabelTIRF.TextAlign = ContentAlignment.MiddleCenter;
			this.m_LinkLabelTIRF.Size = new System.Drawing.Size( 70, 20 );
			this.m_LinkLabelTIRF.Location = new System.Drawing.Point( 5, 5 );
			this.m_LinkLabelTIRF.Name = "m_LinkLabelTIRF";
			this.m_LinkLabelTIRF.Text = ResLibrary.ResObj.Instance.GetString("ID_Module_FluoWF_LinkTIRF");
			this.m_LinkLabelTIRF.LinkClicked += new LinkLabelLinkClickedEventHandler(this.m_LinkLabel_Clicked);		
			// The TIRF link starts hidden while the label beside it is visible; the link's click
			// expands the main frame splitter.
			this.m_LinkLabelTIRF.Visible = false;

			this.m_TIRFLaserSlider = new ModuleTIRFLaserSlider();
			this.m_TIRFLaserSlider.Name = "m_TIRFLaserSlider";
			this.m_TIRFLaserSlider.Location = new System.Drawing.Point( 90, 25);

			//
			// TIRF LinkLabel
			//
			this.m_BackGroundTIRFModulePanel = new TransparentBackgroundPanel();
			this.m_BackGroundTIRFModulePanel.Anchor =  AnchorStyles.Top | AnchorStyles.Left;
			// The TIRF laser background panel was placed at y 24 with height 60, so its Bottom is
			// 84 here and this panel starts at y 134.
			this.m_BackGroundTIRFModulePanel.Location = new System.Drawing.Point( 24, m_BackGroundTIRFLaserPanel.Bottom + 50 );
			this.m_BackGroundTIRFModulePanel.Name = "m_BackGroundTIRFModulePanel";
			this.m_BackGroundTIRFModulePanel.Size = new System.Drawing.Size(200, 55);
			this.m_BackGroundTIRFModulePanel.BackColor = Color.Transparent;

			this.m_TIRFControlPanel = new LMSControlPanel();
			this.m_TIRFControlPanel.CaptionLine = false;
			this.m_TIRFControlPanel.CornerType = RoundedCorner.TopLeft| RoundedCorner.TopRight;
			this.m_TIRFControlPanel.Name = "m_TIRFControlPanel";
			this.m_TIRFControlPanel.PanelStyle = ControlPanelStyle.RoundedFill;
			this.m_TIRFControlPanel.Text = "";
			this.m_TIRFControlPanel.Dock = DockStyle.Fill;

			//
			// GIST Backpumping
			//
			this.m_BackGroundGISTBackpumpingLaserPanel = new TransparentBackgroundPanel();
			this.m_BackGroundGISTBackpumpingLaserPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			this.m_BackGroundGISTBackpumpingLaserPanel.Location = new Point( 24, 24 );
			this.m_BackGroundGISTBackpumpingLaserPanel.Name = "m_BackGroundGISTBackpumpingLaserPanel";
			this.m_BackGroundGISTBackpumpingLaserPanel.Size = new System.Drawing.Size(200, 60);
			this.m_BackGroundGISTBackpumpingLaserPanel.BackColor = Color.Transparent;
		
			this.m_GISTBackpumpingLaserSettingPanel = new LMSControlPanel();
			this.m_GISTBackpumpingLaserSettingPanel.Text = "Backpumping";
			this.m_GISTBackpumpingLaserSettingPanel.Anchor =  AnchorStyles.Top | AnchorStyles.Left;
			this.m_GISTBackpumpingLaserSettingPanel.Name = "m_GISTBackpumpingLaserSettingPanel";
			this.m_GISTBackpumpingLaserSettingPanel.Dock = DockStyle.Fill;
			this.m_GISTBackpumpingLaserSettingPanel.Size = new System.Drawing.Size(98, 60);

			this.m_GISTBackpumpingLaserSlider = new ModuleGISTBackpumpingLaserSlider();
			this.m_GISTBackpumpingLaserSlider.Name = "m_GISTBackpumpingLaserSlider";
			this.m_GISTBackpumpingLaserSlider.Location = new Point(50, 60);
			// The backpumping slider gets a fixed 405 nm wavelength, the matching display color
			// and an AOTF index of 50; none of these are read from the server here.
			this.m_GISTBackpumpingLaserSlider.Wavelength = 405;
			this.m_GISTBackpumpingLaserSlider.LaserColor = VelmeTro.Drawing.Draw.GetColorFromWaveLength(405);
			this.m_GISTBackpumpingLaserSlider.AOTFIndex = 50;

			this.m_GISTBackpumpingCheckBoxEnable = new LMSCheckBox();
			this.m_GISTBackpumpingCheckBoxEnable.Name = "m_GISTBackpumpingCheckBoxEnable";
			this.m_GISTBackpumpingCheckBoxEnable.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			this.m_GISTBackpumpingCheckBoxEnable.Text = "Enable";
			this.m_GISTBackpumpingCheckBoxEnable.Location = new Point(10, 25);
			this.m_GISTBackpumpingCheckBoxEnable.Size = new Size(70,25);
			// Toggling the check box enables or disables the backpumping slider and writes the new
			// state to the active channel.
			this.m_GISTBackpumpingCheckBoxEnable.CheckedChanged += new EventHandler(this.m_GISTBackpumpingCheckBoxEnable_CheckedChanged);



			// Controls are nested only after all of them are configured. The label and link go
			// into the TIRF control panel, and the combo box and slider go into the laser settings
			// panel. Each inner panel then goes into its transparent background panel.
			this.m_TIRFControlPanel.Controls.Add(this.m_LabelTIRF);
			this.m_TIRFControlPanel.Controls.Add(this.m_LinkLabelTIRF);
			this.m_TIRFLaserSettingPanel.Controls.Add(this.m_ComboBoxTIRFLaser);
			this.m_TIRFLaserSettingPanel.Controls.Add(this.m_TIRFLaserSlider);
			this.m_BackGroundTIRFLaserPanel.Controls.Add(this.m_TIRFLaserSettingPanel);
			this.m_BackGroundTIRFModulePanel.Controls.Add(this.m_TIRFControlPanel);

			this.m_GISTBackpumpingLaserSettingPanel.Controls.Add(this.m_GISTBackpumpingLaserSlider);
			this.m_GISTBackpumpingLaserSettingPanel.Controls.Add(this.m_GISTBackpumpingCheckBoxEnable);
			this.m_BackGroundGISTBackpumpingLaserPanel.Controls.Add(this.m_GISTBackpumpingLaserSettingPanel);

			this.Controls.Add(this.m_BackGroundTIRFLaserPanel);
			this.Controls.Add(this.m_BackGroundTIRFModulePanel);
			this.Controls.Add(this.m_BackGroundGISTBackpumpingLaserPanel);

			m_ScanObservedLaserControls.Add(m_BackGroundTIRFLaserPanel);
			m_ScanObservedLaserControls.Add(m_BackGroundTIRFModulePanel);
			m_ScanObservedLaserControls.Add(m_BackGroundGISTBackpumpingLaserPanel);
		}

		/// <summary>
		/// Wraps the monochromator module in a transparent background panel whose height is taken
		/// from the module.
		/// </summary>
		protected void CreateModuleMonochromator()
		{
			this.m_BackGroundMonochromatorPanel = new TransparentBackgroundPanel();
			this.m_BackGroundMonochromatorPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			this.m_BackGroundMonochromatorPanel.Location = new Point( 24, 24 );
			this.m_BackGroundMonochromatorPanel.Name = "m_BackGroundMonochromatorPanel";
			this.m_BackGroundMonochromatorPanel.BackColor = Color.Transparent;

			this.m_Monochromator = new ModuleMonochromator();
			// The background height is read from m_Monochromator.Height before the module is
			// docked to fill, so the module's own default height sets the panel size.
			this.m_BackGroundMonochromatorPanel.Size = new System.Drawing.Size(200, m_Monochromator.Height);
			this.m_Monochromator.Dock = DockStyle.Fill;


			this.m_BackGroundMonochromatorPanel.Controls.Add(this.m_Monochromator);
			
			this.Controls.Add(this.m_BackGroundMonochromatorPanel);
			// Shown only when the channel list reports that the wavelength can be set; the value
			// is read once, at creation.
			m_BackGroundMonochromatorPanel.Visible = (bool)((ISubjectEntryReadOnly)HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.CanDoWaveLength).Get(); 

			this.m_ScanObservedControls.Add(this.m_BackGroundMonochromatorPanel);
		}

		/// <summary>
		/// Creates the channel toolbar with only the Minus and Plus buttons in one column of six
		/// rows. It also creates a buffered panel that holds one hidden fluorochrome selection
		/// control per channel in the server's channel list at this moment.
		/// </summary>
		protected void CreateChannelToolBar()
		{
			ToolBarBtn btnMinus = new ToolBarBtn();
			ToolBarBtn btnPlus = new ToolBarBtn();

			m_ToolBarChannels = new LMSToolBar();
			m_ToolBarChannels.Name = "m_ToolBarChannels";
			m_ToolBarChannels.Buttons.AddRange(new ToolBarBtn[] {btnMinus, btnPlus});
			m_ToolBarChannels.Controls.AddRange(new ToolBarBtn[] { btnMinus, btnPlus});
			this.m_ToolBarChannels.Font = VelmeTro.General.FontHelper.GetUnivers57Font(9f, FontStyle.Bold);

			this.m_ToolBarChannels.Size = new Size(37,215);
			this.m_ToolBarChannels.Location = new Point(10, 30);
			// The row count is also stored in m_Rows so that the same value is kept outside the
			// toolbar.
			this.m_ToolBarChannels.Rows = this.m_Rows = 6;
			this.m_ToolBarChannels.Columns = 1;
			this.m_ToolBarChannels.ButtonClick += new System.EventHandler(this.m_ToolBarChannels_ButtonClick);
			// The whole toolbar is enabled or disabled through a non-continuous
			// ScanDependentEnabler.
			this.m_ChannelButtonsEnabler = new ScanDependentEnabler(this.m_ToolBarChannels);
			this.m_ChannelButtonsEnabler.Continuous = false;

			btnMinus.Style = ToolBarBtnStyle.ToolBarButton;
			btnMinus.Font = VelmeTro.General.FontHelper.GetUnivers57Font(18, FontStyle.Bold);
			btnMinus.Text = "-";
			btnMinus.Index = 0;
			// The string tags "Minus" and "Plus" are what CreateContextMenu and the click handler
			// test to tell these buttons apart from channel buttons, whose tags are numbers.
			btnMinus.Tag = "Minus";
			// Minus starts disabled; nothing in this method enables it.
			btnMinus.Enabled = false;

			btnPlus.Style = ToolBarBtnStyle.ToolBarButton;
			btnPlus.Font = VelmeTro.General.FontHelper.GetUnivers57Font(18, FontStyle.Bold);
			btnPlus.Text = "+";
			btnPlus.Index = 2;
			btnPlus.Tag = "Plus";

			this.m_BackGroundFluoNames = new LMSBufferedPanel();
			this.m_BackGroundFluoNames.Text="";
			this.m_BackGroundFluoNames.Paint += new System.Windows.Forms.PaintEventHandler(this.m_BackGroundFluoNames_Paint);

			ModuleFluorochromeSelection fluo;
			// The count is read once, so channels added to the server list later get no selection
			// control from this loop.
			for ( int i = 0; i < (int)HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.Count; i++)
			{
				fluo = new ModuleFluorochromeSelection();
				fluo.LUTChanged +=new EventHandler(this.fluo_LUTChanged);										   
				// Each selection control starts with the default EChannel value and hidden; the
				// refresh and delete handlers only touch visible ones.
				fluo.EChannel = default(EChannel);
				fluo.Visible = false;
				this.m_BackGroundFluoNames.Controls.Add(fluo);
			}

			this.Controls.Add(this.m_ToolBarChannels);
			this.Controls.Add(this.m_BackGroundFluoNames);
		}

		#region Channel toolbar and context menu handlers

		/// <summary>
		/// Plus adds a channel, Minus removes the active channel, and a channel button makes its
		/// channel the active one. Channel buttons carry their 1-based position in the channel
		/// list as tag.
		/// </summary>
		private void m_ToolBarChannels_ButtonClick(object sender, System.EventArgs e)
		{
			// The cast assumes the toolbar always raises this event with ToolBarBtnClickEventArgs;
			// other args would throw InvalidCastException.
			LMSToolBar.ToolBarBtnClickEventArgs args = (LMSToolBar.ToolBarBtnClickEventArgs)e;
			string sTag = args.Button.Tag.ToString();

			if (sTag == "Plus")
			{
				HWServerConnection.CommandSettings_AddChannel commandAddChannel = new HWServerConnection.CommandSettings_AddChannel();
				commandAddChannel.Do();
			}
			else if (sTag == "Minus")
			{
				// The last active channel is never removed.
				if (GetActiveChannelCount() > 1)
				{
					HWServerConnection.CommandSettings_RemoveChannel commandRemoveChannel = new HWServerConnection.CommandSettings_RemoveChannel();
					// The index node holds a boxed uint, so it is unboxed as uint before
					// converting to int; a direct (int) cast of the boxed value would throw
					// InvalidCastException.
					commandRemoveChannel.ChannelNumber = (int)(uint)HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Get();
					commandRemoveChannel.Do();
				}
			}
			else
			{
				// A tag of "2" gives index 1. A tag that does not resolve to a channel issues no
				// command.
				int nIndex = Convert.ToInt32(args.Button.Tag) - 1;
				if (GetChannelFromIndex(nIndex) != null)
				{
					HWServerConnection.CommandSettings_ChangeChannel commandChangeChannel = new HWServerConnection.CommandSettings_ChangeChannel();
					commandChangeChannel.ChannelNumber = nIndex;
					commandChangeChannel.Do();
				}
			}
			// The observer is updated after every button click, including a Minus click that
			// removed nothing.
			m_Observer.Update();
		}

		/// <summary>
		/// The channel list position of the channel a context menu entry was opened for; the
		/// entries carry the 1-based tag of their channel button.
		/// </summary>
		private int GetChannelIndexOfMenuCommand(object sender)
		{
			// Convert.ToInt32 parses the tag string, so tag "3" gives index 2; a tag that is not
			// numeric throws FormatException.
			return Convert.ToInt32(((MenuCommand)sender).Tag) - 1;
		}

		/// <summary>
		/// Full path of the fluorochrome settings file of a channel name.
		/// </summary>
		private string GetFluorochromeFileName(string sName)
		{
			// Joins the user settings folder, a backslash, the name and the fluorochrome
			// extension. For example, name "Dye1" becomes "<settings path>\Dye1" followed by the
			// extension.
			return CommonDataStructures.AppEnvironment.GetUserSettingsPath() + "\\" + sName + CommonDataStructures.AppEnvironment.FluorochromeDotExtension;
		}

		/// <summary>
		/// Re-reads the fluorochrome names in all name controls, after a settings file was written
		/// or deleted.
		/// </summary>
		private void RefreshFluoNames()
		{
			// Hidden selection controls are skipped, because only visible ones stand for a current
			// channel.
			foreach (Control component in m_BackGroundFluoNames.Controls)
			{
				ModuleFluorochromeSelection fluoSelection = component as ModuleFluorochromeSelection;
				if (fluoSelection != null && fluoSelection.Visible)
				{
					fluoSelection.UpdateFluoName();
				}
			}
		}

		/// <summary>
		/// Saves the settings of the channel under its name in the user settings folder, after
		/// asking before an existing file is replaced.
		/// </summary>
		private void OnSaveFluorochrome(object sender, System.EventArgs e)
		{
			int nIndex = GetChannelIndexOfMenuCommand(sender);
			HWServerConnection.ServerStateNode_CameraChannel channel = GetChannelFromIndex(nIndex);
			if (channel == null)
				return;

			// Trailing asterisks are trimmed from the name before it becomes the file name, so
			// "Dye1**" is saved as "Dye1".
			string sName = channel.UserDefName.Value.TrimEnd('*');
			string sFileName = GetFluorochromeFileName(sName);
			// The question is asked only when the file already exists; any answer other than Yes
			// cancels the save.
			if (System.IO.File.Exists(sFileName) &&
				RALVONOMessageBox.Show("The fluorochrome \"" + sName + "\" exists already. Do you want to replace it?", "Save Fluorochrome", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
			{
				return;
			}

			HWServerConnection.CommandSettings_SaveFluorochromSetting commandSave = new HWServerConnection.CommandSettings_SaveFluorochromSetting();
			commandSave.ChannelNumber = nIndex;
			commandSave.FileName = sFileName;
			commandSave.Do();
			m_Observer.Update();

			// The names are re-read only after the save command has run and the observer has
			// updated.
			RefreshFluoNames();
		}

		/// <summary>
		/// Deletes the settings file of the channel's fluorochrome after confirmation; the channel
		/// keeps its settings and its name is then shown as not saved.
		/// </summary>
		private void OnDeleteFluorochrome(object sender, System.EventArgs e)
		{
			int nIndex = GetChannelIndexOfMenuCommand(sender);
			// Nothing is asked or deleted unless ExistOnDisk reports a settings file for this
			// channel.
			if (!ExistOnDisk(nIndex))
				return;

			HWServerConnection.ServerStateNode_CameraChannel channel = GetChannelFromIndex(nIndex);
			string sName = channel.UserDefName.Value;
			if (RALVONOMessageBox.Show("Do you want to delete the fluorochrome \"" + sName + "\"?", "Delete Fluorochrome", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				return;

			// The file name here is built from UserDefName as it stands, without trimming
			// asterisks as the save handler does.
			System.IO.File.Delete(GetFluorochromeFileName(sName));

			RefreshFluoNames();
			// After all visible names are refreshed, only the selection control whose
			// ChannelNumber matches the channel's index gets the after-delete update.
			foreach (Control component in m_BackGroundFluoNames.Controls)
			{
				ModuleFluorochromeSelection fluoSelection = component as ModuleFluorochromeSelection;
				if (fluoSelection != null && fluoSelection.Visible && fluoSelection.ChannelNumber == nIndex)
				{
					fluoSelection.UpdateFluoNameAfterDeleting();
				}
			}
		}

		/// <summary>
		/// Removes the channel from the acquisition.
		/// </summary>
		private void OnRemoveFluorochrome(object sender, System.EventArgs e)
		{
			// No channel count is checked here; the context menu offers this entry only when more
			// than one channel is active.
			HWServerConnection.CommandSettings_RemoveChannel commandRemoveChannel = new HWServerConnection.CommandSettings_RemoveChannel();
			commandRemoveChannel.ChannelNumber = GetChannelIndexOfMenuCommand(sender);
			commandRemoveChannel.Do();
			m_Observer.Update();
		}

		/// <summary>
		/// Asks for the new position of the channel (1-based, as shown on the buttons) and moves
		/// it there.
		/// </summary>
		private void OnMoveToFluorochrome(object sender, System.EventArgs e)
		{
			int nIndex = GetChannelIndexOfMenuCommand(sender);

			LASLife.Forms.FormMoveFluorochrom formMove = new LASLife.Forms.FormMoveFluorochrom();
			// The form works in 1-based positions. Channel index 1 is shown as position 2, and a
			// chosen position 4 is sent as destination index 3. Choosing the current position, or
			// cancelling, sends no command.
			formMove.CurrentPosition = nIndex + 1;
			formMove.ChannelCount = GetActiveChannelCount();
			formMove.Text = "Move Fluorochrome To";

			if (formMove.ShowDialog() == DialogResult.OK && formMove.NewPosition != nIndex + 1)
			{
				HWServerConnection.CommandSettings_MoveChannel commandMoveChannel = new HWServerConnection.CommandSettings_MoveChannel();
				commandMoveChannel.ChannelNumber = nIndex;
				commandMoveChannel.DestChannelNumber = formMove.NewPosition - 1;
				commandMoveChannel.Do();
				m_Observer.Update();
			}
		}

		/// <summary>
		/// Shows the dye properties with the channel's fluorochrome selected; a dye chosen there
		/// becomes the channel's fluorochrome.
		/// </summary>
		private void OnPropertiesFluorochrome(object sender, System.EventArgs e)
		{
			HWServerConnection.ServerStateNode_CameraChannel channel = GetChannelFromIndex(GetChannelIndexOfMenuCommand(sender));
			if (channel == null)
				return;

			LASLife.Forms.FormFluorochromeProperties formProperties = new LASLife.Forms.FormFluorochromeProperties();
			formProperties.attemptToFind(channel.FluoChromeName.Value);
			// An empty selection or a cancelled dialog leaves the channel's fluorochrome
			// unchanged.
			if (formProperties.ShowDialog() == DialogResult.OK && formProperties.SelectedName != "")
			{
				channel.FluoChromeName.Set(formProperties.SelectedName);
				m_Observer.Update();
			}
		}

		/// <summary>
		/// Asks for the relative focus correction of the channel, starting from its present
		/// value, and sets it.
		/// </summary>
		private void OnZPosFluorochrome(object sender, System.EventArgs e)
		{
			int nIndex = GetChannelIndexOfMenuCommand(sender);
			HWServerConnection.ServerStateNode_CameraChannel channel = GetChannelFromIndex(nIndex);
			if (channel == null)
				return;

			LASLife.Forms.FormValueInput formValue = new LASLife.Forms.FormValueInput();
			formValue.Caption = ResLibrary.ResObj.Instance.GetString("ID_Fluorochrome_ContextMenu_ZPos");
			formValue.Value = channel.RelFocusZPosition.Value.ToString();
			if (formValue.ShowDialog() == DialogResult.OK)
			{
				try
				{
					HWServerConnection.CommandSettings_SetRFCzPosition commandSetRFC = new HWServerConnection.CommandSettings_SetRFCzPosition();
					commandSetRFC.ChannelNumber = nIndex;
					commandSetRFC.RFCzPos = Convert.ToDouble(formValue.Value);
					commandSetRFC.Do();
					m_Observer.Update();
				}
				catch (FormatException exc)
				{
					DebugSystem.Trace(exc.ToString());
				}
			}
		}

		#endregion

		#region Contrast method, TIRF laser and backpumping laser boxes

		/// <summary>
		/// Lists the contrast methods of the microscope and selects the method of the active
		/// channel; the names are mapped to their method IDs for the selection handler.
		/// </summary>
		private void UpdateContrastMethodControls()
		{
			// The name list and the ID list are read as parallel arrays: entry i of the names
			// belongs to entry i of the IDs. Only the first min(names, IDs) entries are used. A
			// repeated name keeps its first ID, so names [A, B, A] with IDs [1, 103, 2] give the
			// items A→1 and B→103. An active method of 2 then matches no item, and the selection
			// stays at -1. Without an active channel the method is -1, and nothing is selected
			// unless an ID is -1.
			m_ContrastMethodsNameList = (Array)HWServerConnection.ServerStateNode_Root.Instance.Microscope.ContrastingMethodNameList.Get();
			ContrastmethodsList = (Array)HWServerConnection.ServerStateNode_Root.Instance.Microscope.ContrastingMethodList.Get();

			HWServerConnection.ServerStateNode_CameraChannel channel = GetActiveChannel();
			int nContrastMethod = (channel != null) ? channel.ContrastingMethod.Value : -1;
			int nSelection = -1;

			m_DictonaryContrastMethods.Clear();
			m_ContrastMethodComboBox.Items.Clear();
			int nCount = Math.Min(m_ContrastMethodsNameList.Length, ContrastmethodsList.Length);
			for (int i = 0; i < nCount; i++)
			{
				string sName = Convert.ToString(m_ContrastMethodsNameList.GetValue(i));
				int nID = Convert.ToInt32(ContrastmethodsList.GetValue(i));
				if (m_DictonaryContrastMethods.ContainsKey(sName))
					continue;

				m_DictonaryContrastMethods.Add(sName, nID);
				m_ContrastMethodComboBox.Items.Add(sName);
				if (nID == nContrastMethod)
				{
					nSelection = m_ContrastMethodComboBox.Items.Count - 1;
				}
			}
			m_ContrastMethodComboBox.SelectedIndexWithoutEvent = nSelection;
		}

		/// <summary>
		/// The selected text is mapped back to its ID through the dictionary filled by
		/// UpdateContrastMethodControls. Without an active channel, a selection or a known name,
		/// nothing is written.
		/// </summary>
		private void m_ContrastMethodComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			HWServerConnection.ServerStateNode_CameraChannel channel = GetActiveChannel();
			int nID;
			if (channel != null && m_ContrastMethodComboBox.SelectedItem != null &&
				m_DictonaryContrastMethods.TryGetValue(m_ContrastMethodComboBox.SelectedItem.ToString(), out nID))
			{
				channel.ContrastingMethod.Set(nID);
				m_Observer.Update();
			}
		}

		/// <summary>
		/// Binds the TIRF laser slider to the active channel and refreshes the wavelength, the
		/// TIRF or GIST captions and the enabled state of the box.
		/// </summary>
		private void UpdateTIRFLaserBox()
		{
			// The slider is bound only when there is an active channel; the wavelength, labels and
			// enabled state are refreshed in every case.
			HWServerConnection.ServerStateNode_CameraChannel channel = GetActiveChannel();
			if (channel != null)
			{
				m_TIRFLaserSlider.RegisterObserver(channel);
			}
			UpdateWaveLength();
			UpdateGISTLaserLabels();
			SetTIRFLaserBoxControlsEnableState();
		}

		/// <summary>
		/// The TIRF laser can be set only on a calibrated TIRF whose application conditions
		/// (contrast method, objective, filter cube) are met; a GIST channel needs the GIST
		/// conditions instead.
		/// </summary>
		private void SetTIRFLaserBoxControlsEnableState()
		{
			// A channel whose contrast method equals GISTID uses the three GIST application
			// conditions. Every other channel, and the case with no active channel, uses the three
			// TIRF conditions.
			const int GISTID = 208;
			HWServerConnection.ServerStateNode_Camera camera = HWServerConnection.ServerStateNode_Root.Instance.Camera;
			HWServerConnection.ServerStateNode_CameraChannel channel = GetActiveChannel();

			bool bConditions;
			if (channel != null && channel.ContrastingMethod.Value == GISTID)
			{
				bConditions = camera.GISTAppConditionContrastMethod.Value && camera.GISTAppConditionObjective.Value && camera.GISTAppConditionFiltercube.Value;
			}
			else
			{
				bConditions = camera.TIRFAppConditionContrastMethod.Value && camera.TIRFAppConditionObjective.Value && camera.TIRFAppConditionFiltercube.Value;
			}

			// TIRF calibration is required in both cases. For example, a calibrated TIRF with the
			// contrast method and filter cube conditions met but the objective condition false
			// leaves the combo box and slider disabled.
			bool bEnable = camera.IsTIRFCalibrated.Value && bConditions;
			m_ComboBoxTIRFLaser.Enabled = bEnable;
			m_TIRFLaserSlider.Enabled = bEnable;
		}

		private void m_ComboBoxTIRFLaser_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			HWServerConnection.ServerStateNode_CameraChannel channel = GetActiveChannel();
			if (channel != null && m_ComboBoxTIRFLaser.SelectedItem != null)
			{
				// Items are wavelength numbers as text, so "488" becomes 488. A value equal to the
				// channel's current one writes nothing and skips the observer update.
				int nWaveLength = Convert.ToInt32(m_ComboBoxTIRFLaser.SelectedItem.ToString());
				if (channel.TIRFLaserWavelength.Value != nWaveLength)
				{
					channel.TIRFLaserWavelength.Set(nWaveLength);
					m_Observer.Update();
				}
			}
		}

		/// <summary>
		/// Binds the backpumping laser slider to the active channel and shows the channel's
		/// backpumping state.
		/// </summary>
		private void UpdateGISTBackpumpingLaserBox()
		{
			HWServerConnection.ServerStateNode_CameraChannel channel = GetActiveChannel();
			if (channel != null)
			{
				m_GISTBackpumpingLaserSlider.RegisterObserver(channel);
			}
			UpdateGISTBackpumpingSettings();
		}

		/// <summary>
		/// Switches backpumping of the active channel; only a change is written, so mirroring the
		/// server value into the check box does not write it back.
		/// </summary>
		private void m_GISTBackpumpingCheckBoxEnable_CheckedChanged(object sender, System.EventArgs e)
		{
			HWServerConnection.ServerStateNode_CameraChannel channel = GetActiveChannel();
			// The slider follows the check box even without an active channel, before anything is
			// written.
			m_GISTBackpumpingLaserSlider.Enabled = m_GISTBackpumpingCheckBoxEnable.Checked;
			if (channel != null && channel.IsGISTBackpumpingEnabled.Value != m_GISTBackpumpingCheckBoxEnable.Checked)
			{
				channel.IsGISTBackpumpingEnabled.Set(m_GISTBackpumpingCheckBoxEnable.Checked);
				m_Observer.Update();
			}
		}

		#endregion

		#region Link labels

		/// <summary>
		/// The TIRF and LED links stand in for their boxes in the compact layout: they expand the
		/// main frame's splitter, which gives room for the full light path with these boxes.
		/// </summary>
		private void m_LinkLabel_Clicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// Setting the splitter state to eBoth and calling SubjectManager.Update makes the
			// change visible to the subject's observers.
			GUISubject.GUISubjectNode.Instance.SplitterState.Set((int)GUISubject.GUISubjectNode.SplitterStateType.eBoth);
			SubjectManager.Update();
		}

		/// <summary>
		/// Opens the illumination settings of the light source as a floating panel.
		/// </summary>
		private void m_LinkLabelLamp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// Each click creates a new illumination module and floats it over the main frame.
			ModuleIlluminationWF moduleIllumination = new ModuleIlluminationWF();
			moduleIllumination.FloatPanel(LASLife.MainFrame.Instance, false);
		}

		#endregion
	}
}
