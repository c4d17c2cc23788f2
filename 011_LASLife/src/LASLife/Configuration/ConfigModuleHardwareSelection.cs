/*
 * Builds the hardware-selection page of the configuration panel as a set of icon items, one per
 * configurable component. Each item is added, shown or enabled according to the capabilities the
 * server state tree reports, the acquisition data source and the license. The constructor
 * registers capability flags with the observer, and the update handler makes only two targeted
 * changes: the DAQ-dependent trigger label and the beam-path visibility. CreateIcons rebuilds the
 * whole collection from scratch, hands it to the base class to create the icons, and then makes an
 * available item active.
 */
using System;

using VelmeTro.SubControls;

using BRABETIX;

using SoftwarePatterns;
using GUISubject;

namespace LASLife.Configuration
{
	/// <summary>
	/// Summary description for ConfigModuleHardwareSelection.
	/// </summary>
	public class ConfigModuleHardwareSelection : LASLife.Configuration.ConfigBaseSelectionModule
	{
		protected System.Drawing.Bitmap m_Bitmap_help;

		/// <summary>
		/// Registers each capability flag the page depends on so that a change raises UpdateEvent;
		/// the handler subscribed at the end reacts only to the DAQ and MPDedicated entries.
		/// </summary>
		public ConfigModuleHardwareSelection()
		{
			// states
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Camera.CanDoCamera);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Stage.CanDoStage);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.PanelBox.CanDoPanelBox);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.ASIFilterWheel.CanDoASIFilterWheel);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.LaserList.CountEntry);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.AOBSList.CanDoAOBS);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.UVLensWheel.CanDoUVLensWheel);
			m_Observer.Register( HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.ExDetFW.CanDo );
			m_Observer.Register( HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.PolFW.CanDo );
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.CanDoSuperZ);
			m_Observer.Register(GUISubjectNode.Instance.IsProductCodeELF);
			m_Observer.Register(GUISubjectNode.Instance.IsAF6000EWithoutLicense);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.DAQConfiguration.CanDoDAQ);
			m_Observer.Register(GUISubjectNode.Instance.MPDedicated);
			m_Observer.UpdateEvent += m_Observer_UpdateEvent;
		}
		
		/// <summary>
		/// Applies targeted updates instead of a full rebuild: a DAQ change relabels the trigger
		/// item in place, and an MPDedicated change may reveal the beam-path item. Changes of the
		/// other registered flags do nothing in this handler.
		/// </summary>
		private void m_Observer_UpdateEvent(object source, System.EventArgs e)
		{
			if(m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.DAQConfiguration.CanDoDAQ))
				UpdateDAQAvailability();

			if(m_Observer.HasEntryChanged(GUISubjectNode.Instance.MPDedicated))
				UpdateBeamPathAvailability();
			
		}


		
		// disposing
		protected override void Dispose(bool disposing)
		{
			base.Dispose( disposing );
		}

		/// <summary>
		/// Sets the localized caption, enables the help icon and wires the help click handler. The
		/// Name assigned here is also the help identifier that the click handler publishes, so
		/// changing it changes the help target.
		/// </summary>
		protected override void InitControl()
		{

			this.Text = ResLibrary.ResObj.Instance.GetString("ID_ConfigModuleHardwareSelection_Caption");

			// set control name
			this.Name = "ConfigModuleHardwareSelection";
			
			this.HelpIcon = true;

			m_Bitmap_help = ResLibrary.ResObj.Instance.GetBitmap("ID_Bitmap_Chain");


			
			// HelpClicked
			this.HelpClicked += new System.EventHandler(this.ConfigModuleHardwareSelection_HelpClicked);

		}

		protected override void CreateIcons()
		{
			// Disposes and removes every item of a previous build first, so calling CreateIcons
			// again neither leaks nor duplicates items.
			foreach (ConfigItem item in ConfigItemCollection)
			{
				item.Dispose();
			}
			ConfigItemCollection.Clear();

			// The data source is read once at the start, so every confocal-only check in one build
			// (laser, beam path, parameter) sees the same value.
			BRABETIX.EDataSource source = (BRABETIX.EDataSource)HWServerConnection.ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentType.Value;
			// In the free version the microscope, dyes and parameter items stay listed but
			// disabled, while the EP, info and Raman items are left out entirely.
			bool isFreeVersion = CommonDataStructures.License.LicenseHelper.IsFreeVersion;

			#region "Microscope"
			ConfigItem microscope = new ConfigItem("Microscope-Embedded");
			microscope.Image_Enable = ResLibrary.ResObj.Instance.GetBitmap("ID_Config_Microscope_enable");
			microscope.Image_Active = ResLibrary.ResObj.Instance.GetBitmap("ID_Config_Microscope_active");
			microscope.Image_Disable = ResLibrary.ResObj.Instance.GetBitmap("ID_Config_Microscope_disable");
	
			microscope.ItemText = ResLibrary.ResObj.Instance.GetString("ID_ConfigModuleHardwareSelection_Microscope");
			microscope.Enabled = !isFreeVersion;
			this.ConfigItemCollection.Add(microscope);
			#endregion

			#region "Objective"
			ConfigItem objective = new ConfigItem("Objective-Embedded");
			objective.Image_Enable = ResLibrary.ResObj.Instance.GetBitmap("ID_Config_Objectives_enable");
			objective.Image_Active = ResLibrary.ResObj.Instance.GetBitmap("ID_Config_Objectives_active");
			objective.Image_Disable = ResLibrary.ResObj.Instance.GetBitmap("ID_Config_Objectives_disable");
	
			objective.ItemText = ResLibrary.ResObj.Instance.GetString("ID_ConfigModuleHardwareSelection_Objective");
			objective.Enabled = true;
			this.ConfigItemCollection.Add(objective);
			#endregion

			#region "Camera"
			// Camera, stage, panel box, filter wheel, SuperZ and STED items are added only when
			// the server reports the capability; an absent one leaves no disabled placeholder.
			if (HWServerConnection.ServerStateNode_Root.Instance.Camera.CanDoCamera.Get())
			{
				ConfigItem camera = new ConfigItem("Camera-Embedded");
				camera.Image_Enable = ResLibrary.ResObj.Instance.GetBitmap("ID_Config_Camera_enable");
				camera.Image_Active = ResLibrary.ResObj.Instance.GetBitmap("ID_Config_Camera_active");
				camera.Image_Disable = ResLibrary.ResObj.Instance.GetBitmap("ID_Config_Camera_disable");
	
				camera.ItemText = ResLibrary.ResObj.Instance.GetString("ID_ConfigModuleHardwareSelection_Camera");
				camera.Enabled = true;
				this.ConfigItemCollection.Add(camera);
			}
			#endregion

			#region "AF6000"
			ConfigItem AF6000 = new ConfigItem("AF6000-Embedded");
			AF6000.Image_Enable = ResLibrary.ResObj.Instance.GetBitmap("ID_Config_AF6000_enable");
			AF6000.Image_Active = ResLibrary.ResObj.Instance.GetBitmap("ID_Config_AF6000_active");
			AF6000.Image_Disable = ResLibrary.ResObj.Instance.GetBitmap("ID_Config_AF6000_disable");
			
			AF6000.ItemText = ResLibrary.ResObj.Instance.GetString("ID_ConfigModuleHardwareSelection_AF6000");
			// Always listed but never enabled, like the scanner item below.
			AF6000.Enabled = false;
			this.ConfigItemCollection.Add(AF6000);
			#endregion

			#region "Laser"
			// Needs both at least one laser entry and a confocal data source; for example, two
			// lasers with a camera data source still leave the item out.
			if ((int)HWServerConnection.ServerStateNode_Root.Instance.Confocal.LaserList.CountEntry.Get() > 0
				&& source == EDataSource.eDataSourceConfocal)
			{
				ConfigItem laser = new ConfigItem("Laser-Embedded");
				laser.Image_Enable = ResLibrary.ResObj.Instance.GetBitmap("ID_Config_Laser_enable");
				laser.Image_Active = ResLibrary.ResObj.Instance.GetBitmap("ID_Config_Laser_active");
				laser.Image_Disable = ResLibrary.ResObj.Instance.GetBitmap("ID_Config_Laser_disable");
	
				laser.ItemText = ResLibrary.ResObj.Instance.GetString("ID_ConfigModuleHardwareSelection_Laser");
				laser.Enabled = true;
				this.ConfigItemCollection.Add(laser);
			}
			#endregion

			#region "Scanner"
			ConfigItem scanner = new ConfigItem("Scanner-Embedded");
			scanner.Image_Enable = ResLibrary.ResObj.Instance.GetBitmap("ID_Config_Scanner_enable");
			scanner.Image_Active = ResLibrary.ResObj.Instance.GetBitmap("ID_Config_Scanner_active");
			scanner.Image_Disable = ResLibrary.ResObj.Instance.GetBitmap("ID_Config_Scanner_disable");
			
			scanner.ItemText = ResLibrary.ResObj.Instance.GetString("ID_ConfigModuleHardwareSelection_Scanner");
			scanner.Enabled = false;
			this.ConfigItemCollection.Add(scanner);
			#endregion

			#region "BeamPath"
			// Kept in a field, unlike the other items, because UpdateBeamPathAvailability changes
			// its visibility later. It starts hidden and is shown only when the condition below
			// holds.
			_beamPathIcon = new ConfigItem("BeamPath-Embedded");
			_beamPathIcon.Image_Enable = ResLibrary.ResObj.Instance.GetBitmap("ID_Config_BeamPath_enable");
			_beamPathIcon.Image_Active = ResLibrary.ResObj.Instance.GetBitmap("ID_Config_BeamPath_active");
			_beamPathIcon.Image_Disable = ResLibrary.ResObj.Instance.GetBitmap("ID_Config_BeamPath_disable");
			
			_beamPathIcon.ItemText = ResLibrary.ResObj.Instance.GetString("ID_ConfigModuleHardwareSelection_BeamPath");
			_beamPathIcon.Enabled = true;
			_beamPathIcon.Visible = false;
			ConfigItemCollection.Add(_beamPathIcon);
			
			bool canDoAOBS = HWServerConnection.ServerStateNode_Root.Instance.Confocal.AOBSList.CanDoAOBS.Get();
			bool canDoUVLensWheel = HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.UVLensWheel.CanDoUVLensWheel.Get();
			bool canDoPolFilter = HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.PolFW.CanDo.Get();
			bool canDoExDetFilterWheel = HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.ExDetFW.CanDo.Get();
			
			// && binds tighter than ||, so the four hardware flags count only with a confocal data
			// source, while filter-cube detection alone shows the item under any source. For
			// example, AOBS present with a camera source and no filter cube keeps the item hidden.
			if( (canDoAOBS || canDoUVLensWheel || canDoPolFilter || canDoExDetFilterWheel) 
				&& source == EDataSource.eDataSourceConfocal || IsFilterCubeDetectionAvailable() )
			{
				_beamPathIcon.Visible = true;
			}
			#endregion

			#region "Stage"
			if (HWServerConnection.ServerStateNode_Root.Instance.Stage.CanDoStage.Get())
			{
				ConfigItem stage = new ConfigItem("Stage-Embedded");
				stage.Image_Enable = ResLibrary.ResObj.Instance.GetBitmap("ID_Config_Stage_enable");
				stage.Image_Active = ResLibrary.ResObj.Instance.GetBitmap("ID_Config_Stage_active");
				stage.Image_Disable = ResLibrary.ResObj.Instance.GetBitmap("ID_Config_Stage_disable");
	
				stage.ItemText = ResLibrary.ResObj.Instance.GetString("ID_ConfigModuleHardwareSelection_Stage");
				stage.Enabled = true;
				this.ConfigItemCollection.Add(stage);
			}
			#endregion

			#region "Dyes"
			ConfigItem dyes = new ConfigItem("Dyes-Embedded");
			dyes.Image_Enable = ResLibrary.ResObj.Instance.GetBitmap("ID_Config_Dyes_enable");
			dyes.Image_Active = ResLibrary.ResObj.Instance.GetBitmap("ID_Config_Dyes_active");
			dyes.Image_Disable = ResLibrary.ResObj.Instance.GetBitmap("ID_Config_Dyes_disable");
			
			dyes.ItemText = ResLibrary.ResObj.Instance.GetString("ID_ConfigModuleHardwareSelection_Dyes");
			dyes.Enabled = !isFreeVersion;
			this.ConfigItemCollection.Add(dyes);
			#endregion

			#region "PanelBox"
			if (HWServerConnection.ServerStateNode_Root.Instance.Confocal.PanelBox.CanDoPanelBox.Get())
			{
				ConfigItem panel = new ConfigItem("PanelBox-Embedded");
				panel.Image_Enable = ResLibrary.ResObj.Instance.GetBitmap("ID_Config_ControlPanel_enable");
				panel.Image_Active = ResLibrary.ResObj.Instance.GetBitmap("ID_Config_ControlPanel_active");
				panel.Image_Disable = ResLibrary.ResObj.Instance.GetBitmap("ID_Config_ControlPanel_disable");
	
				panel.ItemText = ResLibrary.ResObj.Instance.GetString("ID_ConfigModuleHardwareSelection_ControlPanel");
				panel.Enabled = true;
				this.ConfigItemCollection.Add(panel);
			}
			#endregion

			#region "Filter"
			if (HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.ASIFilterWheel.CanDoASIFilterWheel.Get())
			{
				ConfigItem filter = new ConfigItem("Filter-Embedded");
				filter.Image_Enable = ResLibrary.ResObj.Instance.GetBitmap("ID_Config_Filter_enable");
				filter.Image_Active = ResLibrary.ResObj.Instance.GetBitmap("ID_Config_Filter_active");
				filter.Image_Disable = ResLibrary.ResObj.Instance.GetBitmap("ID_Config_Filter_disable");
	
				filter.ItemText = ResLibrary.ResObj.Instance.GetString("ID_ConfigModuleHardwareSelection_Filter");
				filter.Enabled = true;
				this.ConfigItemCollection.Add(filter);
			}
			#endregion

			#region "Display"
			ConfigItem display = new ConfigItem("System-Embedded");
			display.Image_Enable = ResLibrary.ResObj.Instance.GetBitmap("ID_Config_Display_enable");
			display.Image_Active = ResLibrary.ResObj.Instance.GetBitmap("ID_Config_Display_active");
			display.Image_Disable = ResLibrary.ResObj.Instance.GetBitmap("ID_Config_Display_disable");
	
			display.ItemText = ResLibrary.ResObj.Instance.GetString("ID_ConfigModuleHardwareSelection_System");
			display.Enabled = true;
			this.ConfigItemCollection.Add(display);
			#endregion

			#region "Parameter"
			if (source == EDataSource.eDataSourceConfocal)
			{
				ConfigItem parameter = new ConfigItem("Settings-Embedded");
				parameter.Image_Enable = ResLibrary.ResObj.Instance.GetBitmap("ID_Config_Parameters_enable");
				parameter.Image_Active = ResLibrary.ResObj.Instance.GetBitmap("ID_Config_Parameters_active");
				parameter.Image_Disable = ResLibrary.ResObj.Instance.GetBitmap("ID_Config_Parameters_disable");
	
				parameter.ItemText = ResLibrary.ResObj.Instance.GetString("ID_ConfigModuleHardwareSelection_Settings");
				parameter.Enabled = !isFreeVersion;
				this.ConfigItemCollection.Add(parameter);
			}
			#endregion

			#region "SuperZ"
			if (HWServerConnection.ServerStateNode_Root.Instance.Acquire.CanDoSuperZ.Get())
			{
				ConfigItem superZ = new ConfigItem("SuperZ-Embedded");
				superZ.Image_Enable = ResLibrary.ResObj.Instance.GetBitmap("ID_Config_SuperZ_enable");
				superZ.Image_Active = ResLibrary.ResObj.Instance.GetBitmap("ID_Config_SuperZ_active");
				superZ.Image_Disable = ResLibrary.ResObj.Instance.GetBitmap("ID_Config_SuperZ_disable");
	
				superZ.ItemText = ResLibrary.ResObj.Instance.GetString("ID_ConfigModuleHardwareSelection_SuperZ");
				superZ.Enabled = true;
				this.ConfigItemCollection.Add(superZ);
			}
			#endregion

			#region "STED"
			if (HWServerConnection.ServerStateNode_Root.Instance.Confocal.STEDDefinition.CanDoSTED.Get())
			{
				ConfigItem sted = new ConfigItem("STED-Embedded");
				sted.Image_Enable = ResLibrary.ResObj.Instance.GetBitmap("ID_Config_STED_enable");
				sted.Image_Active = ResLibrary.ResObj.Instance.GetBitmap("ID_Config_STED_active");
				sted.Image_Disable = ResLibrary.ResObj.Instance.GetBitmap("ID_Config_STED_disable");
	
				sted.ItemText = ResLibrary.ResObj.Instance.GetString("ID_ConfigModuleHardwareSelection_STED");
				sted.Enabled = true;
				this.ConfigItemCollection.Add(sted);
			}
			#endregion

			
			#region "EP"
			// The EP item appears only outside the free version and only in the two listed ATL
			// modes. Its text depends on DAQ availability, and UpdateDAQAvailability later matches
			// these literal strings, so both places must use the same labels.
			BRABETIX.EATLUIMode atlActive =(BRABETIX.EATLUIMode)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Get();
			if(!isFreeVersion)
				if(atlActive==BRABETIX.EATLUIMode.eATLUIModeElectroPhysiology||atlActive==BRABETIX.EATLUIMode.atlUIModeHIM)
				{
					ConfigItem EPStage = new ConfigItem("EP-Embedded");
					EPStage.Image_Enable = ResLibrary.ResObj.Instance.GetBitmap("ID_Config_Electrophysiologie_enable");
					EPStage.Image_Active = ResLibrary.ResObj.Instance.GetBitmap("ID_Config_Electrophysiologie_active");
					EPStage.Image_Disable = ResLibrary.ResObj.Instance.GetBitmap("ID_Config_Electrophysiologie_disable");

					if(HWServerConnection.ServerStateNode_Root.Instance.DAQConfiguration.CanDoDAQ.Value)
						EPStage.ItemText = "E-Phys/Trig";
					else
						EPStage.ItemText = "Triggers";

					EPStage.Enabled = true;
					this.ConfigItemCollection.Add(EPStage);
				}
			#endregion

			#region "Addition Info"
			if(!isFreeVersion)
			{
				ConfigItem infoIcon = new ConfigItem("IPSMasks-Embedded");
				infoIcon.Image_Enable = ResLibrary.ResObj.Instance.GetBitmap("ID_Config_Parameters_enable");
				infoIcon.Image_Active = ResLibrary.ResObj.Instance.GetBitmap("ID_Config_Parameters_active");
				infoIcon.Image_Disable = ResLibrary.ResObj.Instance.GetBitmap("ID_Config_Parameters_disable");

				infoIcon.ItemText = ResLibrary.ResObj.Instance.GetString("ID_ConfigModuleHardwareSelection_IPS_Mask");
				infoIcon.Enabled = true;
				this.ConfigItemCollection.Add(infoIcon);
			}
			#endregion

			#region " CARS database"
			// Scans every non-null laser entry and sets the flag when its type value equals 110;
			// the Raman item below depends on this flag and on the license.
			bool isCarsPresent= false;
			foreach (HWServerConnection.ServerStateNode_Laser serv in HWServerConnection.ServerStateNode_Root.Instance.Confocal.LaserList)
				if(serv != null)
				{
					int x=(int)serv.LaserType.Get();
					if(x==110)
						isCarsPresent=true;
				}
			if(!isFreeVersion)
				if(isCarsPresent)
				{
					ConfigItem infoIcon = new ConfigItem("CARSdataBase-Embedded");
					infoIcon.Image_Enable = ResLibrary.ResObj.Instance.GetBitmap("ID_Config_Parameters_enable");
					infoIcon.Image_Active = ResLibrary.ResObj.Instance.GetBitmap("ID_Config_Parameters_active");
					infoIcon.Image_Disable = ResLibrary.ResObj.Instance.GetBitmap("ID_Config_Parameters_disable");

					infoIcon.ItemText = "Raman Modes";
					infoIcon.Enabled = true;
					this.ConfigItemCollection.Add(infoIcon);
				}
			#endregion

			#region "GIST"
			// Reuses the laser bitmaps and caption under a separate ID, so two items can show the
			// same laser text when both this and the confocal laser condition hold.
			if (HWServerConnection.ServerStateNode_Root.Instance.Acquire.GIST.CanDoGIST.Value==true)
			{
				ConfigItem laser = new ConfigItem("GSDLaser-Embedded");
				laser.Image_Enable = ResLibrary.ResObj.Instance.GetBitmap("ID_Config_Laser_enable");
				laser.Image_Active = ResLibrary.ResObj.Instance.GetBitmap("ID_Config_Laser_active");
				laser.Image_Disable = ResLibrary.ResObj.Instance.GetBitmap("ID_Config_Laser_disable");
	
				laser.ItemText = ResLibrary.ResObj.Instance.GetString("ID_ConfigModuleHardwareSelection_Laser");
				laser.Enabled = true;
				this.ConfigItemCollection.Add(laser);
			}
			#endregion

			// IMPORTANT: set properties before creating icons
			base.CreateIcons();

			// When the stored configuration ID does not match a usable icon, the first available
			// item in collection order becomes active. The page therefore opens with a selection
			// whenever any item is available.
			if (!CheckIconState( GUISubjectNode.Instance.ConfigID.Get() ))
			{
				foreach (ConfigItem item in ConfigItemCollection)
				{
					if (IsAvailable( item.ID ))
					{
						item.Active = true;
						break;
					}
				}
			}
		}
		/// <summary>
		/// Returns true only when the system is MP-dedicated and at least one detector reports
		/// filter-cube capability; without MPDedicated the detector loop is skipped. It is static
		/// and needs no page instance.
		/// </summary>
		public static bool IsFilterCubeDetectionAvailable()
		{
			bool isMPDedicated = GUISubjectNode.Instance.MPDedicated.Value;
			bool isCubeDetectionAvailable = false;
			if( isMPDedicated )	
				foreach( HWServerConnection.ServerStateNode_Detector det in
					HWServerConnection.ServerStateNode_Root.Instance.Confocal.DetectorList)
					if( det.CanDoFilterCube.Value )	
					{
						isCubeDetectionAvailable = true;	
						break;
					}

			return isMPDedicated && isCubeDetectionAvailable;
		}
		#region "Private functions"
		/// <summary>
		/// Can only reveal the item, never hide it. It does nothing before the first CreateIcons,
		/// while the field is null, and an item that stops qualifying stays visible until the next
		/// rebuild.
		/// </summary>
		private void UpdateBeamPathAvailability()
		{
			if( _beamPathIcon != null && !_beamPathIcon.Visible )
				_beamPathIcon.Visible = IsFilterCubeDetectionAvailable();
		}
		/// <summary>
		/// Finds the first item whose text is either trigger label and renames it to match current
		/// DAQ availability. Items are matched by text, not ID, so changing a label in CreateIcons
		/// alone would stop them being found.
		/// </summary>
		protected void UpdateDAQAvailability()
		{
			foreach(ConfigItem ci in ConfigItemCollection)
			{
				if(ci.ItemText=="E-Phys/Trig" || ci.ItemText == "Triggers")
				{
					if(HWServerConnection.ServerStateNode_Root.Instance.DAQConfiguration.CanDoDAQ.Value)
					{
						ci.ItemText = "E-Phys/Trig";
						break;
					}
					else
					{
						ci.ItemText = "Triggers";
						break;
					}
				}
			}
		}


		#endregion

		#region "Event handling functions"
		/// <summary>
		/// Publishes the control name as the help ID and forces an observer update so that
		/// listeners see the new value.
		/// </summary>
		private void ConfigModuleHardwareSelection_HelpClicked(object sender, System.EventArgs e)
		{
			GUISubjectNode.Instance.HelpID.Set( this.Name );
			m_Observer.Update();
		}

		#endregion
		/// <summary>
		/// Null until CreateIcons first runs; each rebuild replaces it with a new item.
		/// </summary>
		private ConfigItem _beamPathIcon;
	}
}
