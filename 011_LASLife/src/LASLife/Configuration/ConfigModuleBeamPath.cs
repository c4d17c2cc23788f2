/*
 * Builds and drives the beam-path configuration page: an AOBS module, a filter panel with frames
 * for the UV lens wheel, the external detection filter wheel and the polarization wheel, and a
 * filter-cube panel with one combo box per detector. The constructor registers the observer on
 * server-state nodes, and OnUpdateObserver reacts to their changes by refilling combos, moving
 * selections or relaying out the page. The combo handlers write the chosen slot or filter back
 * into the server state and then call m_Observer.Update. The create methods fill the control
 * fields that RelocateTabControls, InitUVLens and InitExternalFW later read, so they must run
 * first. Heights cascade upward: the flow panel sizes the filter-cube panel, which sizes the tab
 * control, which sizes the module.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SoftwarePatterns;
using VelmeTro.GUI;
using ResLibrary;
using LASLife.Modules;
using GUISubject;
using HWServerConnection;

namespace LASLife.Configuration
{
	/// <summary>
	/// Configuration module for beam path.
	/// </summary>
	public class ConfigModuleBeamPath : ConfigBaseModule
	{
		private ModuleAOBS				m_AOBS;
		private LMSControlPanel			m_FilterPanel;
		private RALVONOFrameLabel			m_FrameLabelUVLens;
		private RALVONOFrameLabel			m_FrameLabelExternalFW;
		/// <summary>
		/// Not built here: CreateFilterModule takes it from a ModulePolarizationFilter, and this
		/// class only names, positions and sizes it.
		/// </summary>
		private RALVONOFrameLabel			m_FrameLabelPolWheel;

		/// <summary>
		/// Its visibility follows ConfigModuleHardwareSelection.IsFilterCubeDetectionAvailable, and
		/// its height follows the flow panel of detector combos inside it.
		/// </summary>
		private LMSControlPanel			m_FilterCubesPanel;

		private LMSComboBox				m_ComboBoxUVLens;
		private LMSComboBox				m_ComboBoxExternalFW;
		
		protected Bitmap				m_Bitmap_help;

		/// <summary>
		/// Each node registered here can raise OnUpdateObserver, which then asks HasEntryChanged
		/// for the nodes it acts on.
		/// </summary>
		public ConfigModuleBeamPath()
		{
			// Observe node changes from external libraries
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
			m_Observer.Register(GUISubjectNode.Instance.ConfigModuleDataList);

			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.AOBSList.CanDoAOBS);
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.HWParameter.UVLensWheel.CurrentSlotPosition);
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.HWParameter.UVLensWheel.CanDoUVLensWheel);
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.HWParameter.ExDetFW.CurrentSlotPosition);
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.HWParameter.ExDetFW.CanDo);
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.HWParameter.PolFW.CurrentSlotPosition);
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.HWParameter.PolFW.CanDo);
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.HWParameter.PolFW.FilterSpectrumPos);
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.HWParameter.PolFW.FilterSpectrumPosMax);
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.HWParameter.PolFW.FilterSpectrumPosMin);
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.HWParameter.PolFW.IsSpectrumTurnMode);

			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.DetectorList);

            m_Observer.Register(GUISubject.GUISubjectNode.Instance.MPDedicated);

			LinkHelp("DLG_configuration_beam_path_settings.html");
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose (disposing);
		}

		/// <summary>
		/// Each check is independent, so one notification can run several blocks. A change in a
		/// CanDo flag both reinitialises the matching combo and relays out the page.
		/// </summary>
		private void OnUpdateObserver(object sender, EventArgs e)
		{
			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.AOBSList.CanDoAOBS))
			{
				RelocateTabControls();
			}

			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.HWParameter.UVLensWheel.CanDoUVLensWheel))
			{
				InitUVLens();
				RelocateTabControls();
			}

			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.HWParameter.UVLensWheel.CurrentSlotPosition))
			{
				try
				{
					int currentPos = (int)ServerStateNode_Root.Instance.Confocal.HWParameter.UVLensWheel.CurrentSlotPosition.Get();
					// Setting SelectedIndex fires m_ComboBoxUVLens_SelectedIndexChanged. That
					// handler then finds the server position equal to the index and writes nothing
					// back, so no loop occurs. A position outside the item range throws, and the
					// catch traces it.
					m_ComboBoxUVLens.SelectedIndex = currentPos;
				}
				catch(Exception exc)
				{
					DebugSystem.Trace(exc.ToString());
				}
			}

			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.HWParameter.ExDetFW.CanDo))
			{
				InitExternalFW();
				RelocateTabControls();
			}

			if(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.HWParameter.ExDetFW.CurrentSlotPosition))
			{
				try
				{
					int currentPos = (int)ServerStateNode_Root.Instance.Confocal.HWParameter.ExDetFW.CurrentSlotPosition.Get();
					m_ComboBoxExternalFW.SelectedIndex = currentPos;
				}
				catch(Exception exc)
				{
					DebugSystem.Trace(exc.ToString());
				}
			}

			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.HWParameter.PolFW.CanDo))
			{									
				RelocateTabControls();
			}

			if(m_Observer.HasEntryChanged(GUISubjectNode.Instance.MPDedicated))
			{
				// Filter-cube visibility is re-evaluated whenever MPDedicated changes.
				m_FilterCubesPanel.Visible = ConfigModuleHardwareSelection.IsFilterCubeDetectionAvailable();
			}
		}

		/// <summary>
		/// Writes the new slot only when it differs from the server's current position and lies
		/// within SlotIndexMin..SlotIndexMax. For example, with min 0 and max 5, an index of -1
		/// from a cleared selection is rejected. Update then notifies the other observers.
		/// </summary>
		private void m_ComboBoxUVLens_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int currentPos = (int)ServerStateNode_Root.Instance.Confocal.HWParameter.UVLensWheel.CurrentSlotPosition.Get();
			int slotIndexMax = (int)ServerStateNode_Root.Instance.Confocal.HWParameter.UVLensWheel.SlotIndexMax.Get();
			int slotIndexMin = (int)ServerStateNode_Root.Instance.Confocal.HWParameter.UVLensWheel.SlotIndexMin.Get();
			
			if ((currentPos != m_ComboBoxUVLens.SelectedIndex) && (slotIndexMax >= m_ComboBoxUVLens.SelectedIndex) && (slotIndexMin <= m_ComboBoxUVLens.SelectedIndex))
			{
				ServerStateNode_Root.Instance.Confocal.HWParameter.UVLensWheel.CurrentSlotPosition.Set(m_ComboBoxUVLens.SelectedIndex);
				m_Observer.Update();
			}
		}

		/// <summary>
		/// Same guard as the UV lens handler, applied to the ExDetFW wheel: it writes only a
		/// changed, in-range slot index.
		/// </summary>
		private void m_ComboBoxExternalFW_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int currentPos = (int)ServerStateNode_Root.Instance.Confocal.HWParameter.ExDetFW.CurrentSlotPosition.Get();
			int slotIndexMax = (int)ServerStateNode_Root.Instance.Confocal.HWParameter.ExDetFW.SlotIndexMax.Get();
			int slotIndexMin = (int)ServerStateNode_Root.Instance.Confocal.HWParameter.ExDetFW.SlotIndexMin.Get();
			
			if ((currentPos != m_ComboBoxExternalFW.SelectedIndex) && (slotIndexMax >= m_ComboBoxExternalFW.SelectedIndex) && (slotIndexMin <= m_ComboBoxExternalFW.SelectedIndex))
			{
				ServerStateNode_Root.Instance.Confocal.HWParameter.ExDetFW.CurrentSlotPosition.Set(m_ComboBoxExternalFW.SelectedIndex);
				m_Observer.Update();
			}
		}
	
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
		}
		
		/// <summary>
		/// Stacks the controls top-down. The filter panel starts at 20 or 20 below the AOBS module
		/// when AOBS is available. Inside the panel, frames start at (20,30). With an external
		/// wheel, its frame sits under the UV lens frame and the polarization frame moves right of
		/// it. For example, UV at (20,30) height 80 gives the external frame at (20,118); at width
		/// 170 its Right is 190, so the polarization frame goes to (200,30). Without an external
		/// wheel, the polarization frame sits right of the UV frame, or at (20,30) if neither is
		/// present.
		/// </summary>
		protected override void RelocateTabControls()
		{
			base.RelocateTabControls();

			int currentTop = 20;

			bool canDo = (bool)ServerStateNode_Root.Instance.Confocal.AOBSList.CanDoAOBS.Get();
			m_AOBS.Visible = canDo;
			if (canDo == true)
			{
				m_AOBS.Width = m_TabControl.Width - 40;
				currentTop = m_AOBS.Bottom + 20;
			}

			// Re-layout the filter panel
			bool hasUVLens = (bool)ServerStateNode_Root.Instance.Confocal.HWParameter.UVLensWheel.CanDoUVLensWheel.Get();
			bool hasPolFW = (bool)ServerStateNode_Root.Instance.Confocal.HWParameter.PolFW.CanDo.Get();
			bool hasExDetFW = (bool)ServerStateNode_Root.Instance.Confocal.HWParameter.ExDetFW.CanDo.Get();

			m_FilterPanel.Visible = (hasUVLens || hasPolFW || hasExDetFW);
			m_FrameLabelUVLens.Visible = hasUVLens;
			m_FrameLabelExternalFW.Visible = hasExDetFW;
			m_FrameLabelPolWheel.Visible = hasPolFW;
			
			int currentLeft = 20;
			int frameTop = 30;
			int frameWidth = 170;
			int framePolWheelWidth = 380;
			int frameHeightPol = 260;

			m_FilterPanel.Width = m_TabControl.Width - 40;
			m_FilterPanel.Location = new System.Drawing.Point(20, currentTop);
			if(hasUVLens)
			{
				m_FrameLabelUVLens.Width = frameWidth;
				m_FrameLabelUVLens.Location = new Point(currentLeft, frameTop);
				currentLeft = 20;
				frameTop = m_FrameLabelUVLens.Bottom + 8;
			}
			if (hasExDetFW)
			{
				m_FrameLabelExternalFW.Width = frameWidth;
				m_FrameLabelExternalFW.Location = new Point(currentLeft, frameTop);
				currentLeft = m_FrameLabelExternalFW.Right + 10;
				frameTop = 30;
			}
			else
			{
				frameTop = 30;
				if(hasUVLens)
				{
					currentLeft = m_FrameLabelUVLens.Right + 10;
				}
			}

			m_FrameLabelPolWheel.Location = new Point(currentLeft, frameTop);
			m_FrameLabelPolWheel.Size = new Size(framePolWheelWidth,frameHeightPol);

			// The tab control is fitted to the filter panel only while filter-cube detection is
			// unavailable. Otherwise filterCubesControlPanel_Resize sets its height.
			if (m_TabControl.Height != (m_FilterPanel.Bottom + 40) && ConfigModuleHardwareSelection.IsFilterCubeDetectionAvailable() == false)
				m_TabControl.Size = new Size(m_TabControl.Size.Width, m_FilterPanel.Bottom + 40);

			// The module's own height tracks the tab control so that the page keeps a 40-pixel
			// margin below it.
			if (Height != m_TabControl.Bottom + 40)
				Height = m_TabControl.Bottom + 40;
		}

		/// <summary>
		/// Sets the caption, the control name and the help bitmap from resources.
		/// </summary>
		protected override void InitModule()
		{
			this.Text = ResObj.Instance.GetString("ID_ConfigModuleBeamPath_Caption");
			Name = "ConfigModuleBeamPath";
			m_Bitmap_help = ResObj.Instance.GetBitmap("ID_Bitmap_Chain");
		}

		/// <summary>
		/// Order matters. The filter panel must exist before InitUVLens and InitExternalFW fill its
		/// combos. The AOBS module must exist before its Bottom sets the initial tab height.
		/// </summary>
		protected override void CreateControls()
		{
			InitDescriptionControls();

			CreateAOBSModule();

			CreateFilterModule();

			CreateFilterCubesModule();
	
			InitUVLens();

			InitExternalFW();

			// Reset size of the control to ensure greatest possible visible area
			m_TabControl.Size = new Size(m_TabControl.Size.Width, m_AOBS.Bottom + 50);
		}

		/// <summary>
		/// m_FilterCubesPanel is assigned before the flow panel is made, because
		/// CreateFilterCubesFlowLayoutPanel reads its BackColor and Width.
		/// </summary>
		private void CreateFilterCubesModule()
		{
			m_FilterCubesPanel = CreateFilterCubesControlPanel();
			FlowLayoutPanel content = CreateFilterCubesFlowLayoutPanel();				
			
			foreach (ServerStateNode_Detector detector in ServerStateNode_Root.Instance.Confocal.DetectorList)
			{
				// Detectors that report no filter-cube capability get no combo.
				if (detector.CanDoFilterCube.Value == false) continue;

				Control panel = CreateFilterCubePanelFromDetector(detector);				
				content.Controls.Add(panel);
			}
			
			m_FilterCubesPanel.Controls.Add(content);
			m_TabPageBlank.Controls.Add(m_FilterCubesPanel);
		}

		/// <summary>
		/// Width is the tab page width minus 100. The Resize hook makes the tab control follow this
		/// panel's height.
		/// </summary>
		private LMSControlPanel CreateFilterCubesControlPanel()
		{
			LMSControlPanel controlPanel = new LMSControlPanel();
			controlPanel.Text = "Filter Cubes";
			controlPanel.Size = new Size(m_TabPageBlank.Width - 100, 180);
			controlPanel.Location = new Point(20, 20);
			controlPanel.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
			controlPanel.Visible = ConfigModuleHardwareSelection.IsFilterCubeDetectionAvailable();
			controlPanel.Resize += new EventHandler(filterCubesControlPanel_Resize);

			return controlPanel;
		}

		/// <summary>
		/// Keeps the tab control 50 pixels taller than the panel: a 180-high panel gives a 230-high
		/// tab control.
		/// </summary>
		private void filterCubesControlPanel_Resize(object sender, EventArgs e)
		{
			LMSControlPanel controlPanel = (LMSControlPanel)sender;
			m_TabControl.Height = controlPanel.Height + 50;
		}

		/// <summary>
		/// AutoSize with a starting height of 0 lets the panel grow as detector frames wrap left to
		/// right. Its width leaves 30 pixels on each side of the filter-cube panel.
		/// </summary>
		private FlowLayoutPanel CreateFilterCubesFlowLayoutPanel()
		{
			FlowLayoutPanel flow = new FlowLayoutPanel();
			flow.BackColor = m_FilterCubesPanel.BackColor;
			flow.AutoSize = true;
			flow.Size = new Size(m_FilterCubesPanel.Width - 60, 0);
			flow.Location = new Point(30, 30);
			flow.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
			flow.WrapContents = true;
			flow.FlowDirection = FlowDirection.LeftToRight;
			flow.Resize += new EventHandler(filterCubes_Resize);
			
			return flow;
		}

		/// <summary>
		/// Returns a frame labelled with the channel name that holds one combo box. The combo's Tag
		/// carries the detector, so the shared change handler knows which node to write.
		/// </summary>
		private Control CreateFilterCubePanelFromDetector(ServerStateNode_Detector detector)
		{
			// Create the RALVONOFrameLabel for this detector
			RALVONOFrameLabel label = new RALVONOFrameLabel();
			label.Size = new Size(160, 50);
			label.Text = detector.ChannelName.Value;

			// Create combo box and fill it with filters of the detector				
			LMSComboBox combobox = new LMSComboBox();
			combobox.Location = new Point(5, 20);
			combobox.Size = new Size(150, 25);			
			combobox.Tag = detector;
			combobox.MaxDropDownItem = 20;							
			label.Controls.Add(combobox);

			string selectedItem = detector.FilterCubeName.Value;
			foreach (ServerStateNode_Filter filter in detector)
			{
				string filterName = filter.FilterName.Value;
				combobox.Items.Add(filterName);

				// The match ignores case. If several names match, the last one stays selected; if
				// none match, the index stays -1.
				if (filterName.Equals(selectedItem, StringComparison.InvariantCultureIgnoreCase))
				{
					combobox.SelectedIndex = combobox.Items.Count - 1;
				}
			}

			// The handler is attached after filling, so the preselection above writes nothing back
			// to the detector.
			combobox.SelectedIndexChanged += new EventHandler(filtersComboBox_SelectedIndexChanged);
			return label;
		}

		/// <summary>
		/// A cleared selection (-1) is ignored. Otherwise the selected filter's text becomes the
		/// detector's FilterCubeName.
		/// </summary>
		private void filtersComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			LMSComboBox combobox = (LMSComboBox)sender;
			if (combobox.SelectedIndex != -1)
			{
				ServerStateNode_Detector detector = (ServerStateNode_Detector)combobox.Tag;
				detector.FilterCubeName.Value = combobox.SelectedItem.ToString();					
				m_Observer.Update();
			}
		}

		/// <summary>
		/// Panel height is the flow top plus flow height plus 30. For example, a flow at 30 with
		/// height 100 gives 160, which in turn triggers filterCubesControlPanel_Resize and makes
		/// the tab control 210.
		/// </summary>
		private void filterCubes_Resize(object sender, EventArgs e)
		{
			FlowLayoutPanel panel = (FlowLayoutPanel)sender;
			m_FilterCubesPanel.Height = panel.Top + panel.Height + 30;
		}

		/// <summary>
		/// Turns off the bottom line and loads the beam-path picture and the hardware description
		/// text.
		/// </summary>
		protected void InitDescriptionControls()
		{
			BottomLine = false;

			m_PictureBox.Image = ResObj.Instance.GetBitmap("ID_Config_BeamPath_enable");
			m_LabelHWDescription.Text = ResObj.Instance.GetString("ID_ConfigModuleBeampath_HWDescription");
		}

		/// <summary>
		/// Starts at (20,20). RelocateTabControls later sets its width and hides it when AOBS is
		/// unavailable.
		/// </summary>
		protected void CreateAOBSModule()
		{
			m_AOBS = new ModuleAOBS();
			m_AOBS.Name = "m_AOBS";
			m_AOBS.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
			m_AOBS.Location = new Point(20, 20);

			m_TabPageBlank.Controls.Add(m_AOBS);
		}

		/// <summary>
		/// The positions and sizes set here are provisional, and RelocateTabControls recomputes
		/// them from the available hardware.
		/// </summary>
		protected void CreateFilterModule()
		{
			m_FilterPanel = new LMSControlPanel();
			m_FilterPanel.Name = "m_FilterPanel";
			m_FilterPanel.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
			m_FilterPanel.Location = new Point(20, 20);
			m_FilterPanel.Text = ResObj.Instance.GetString("ID_ConfigModuleBeamPath_FilterPanel");

			// Create framelabel for UV lens
			m_FrameLabelUVLens = new RALVONOFrameLabel();
			m_FrameLabelUVLens.Name = "m_FrameLabelUVLens";
			m_FrameLabelUVLens.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
			m_FrameLabelUVLens.Text = ResObj.Instance.GetString("ID_ConfigModuleBeamPath_LabelUVLens");
			m_FrameLabelUVLens.Location = new Point(20, 30);
			m_FrameLabelUVLens.Size = new Size(120, 80);
			m_FilterPanel.Controls.Add(m_FrameLabelUVLens);

			// Create combobox for UV lens
			m_ComboBoxUVLens = new LMSComboBox();
			// ReadOnly limits the user to picking listed slots.
			m_ComboBoxUVLens.ReadOnly = true;
			m_ComboBoxUVLens.Location = new Point (10, 30);
			m_ComboBoxUVLens.Size = new Size(150, 23);
			m_ComboBoxUVLens.SelectedIndexChanged += new EventHandler(this.m_ComboBoxUVLens_SelectedIndexChanged);
			m_FrameLabelUVLens.Controls.Add(m_ComboBoxUVLens);
			
			// Create framelabel for external filter wheel
			m_FrameLabelExternalFW = new RALVONOFrameLabel();
			m_FrameLabelExternalFW.Name = "m_FrameLabelExternalFW";
			m_FrameLabelExternalFW.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
			m_FrameLabelExternalFW.Text = ResObj.Instance.GetString("ID_ConfigModuleBeamPath_LabelExtFW");
			m_FrameLabelExternalFW.Location = new Point(20, m_FrameLabelUVLens.Bottom + 8);
			m_FrameLabelExternalFW.Size = new Size(120, 80);
			m_FilterPanel.Controls.Add(m_FrameLabelExternalFW);

			// Recalculate the panel height
			m_FilterPanel.Height = m_FrameLabelExternalFW.Bottom + 100;

			// Create combobox for FW
			m_ComboBoxExternalFW = new LMSComboBox();			
			m_ComboBoxExternalFW.ReadOnly = true;
			m_ComboBoxExternalFW.Location = new Point (10, 30);
			m_ComboBoxExternalFW.Size = new Size(150, 23);
			m_ComboBoxExternalFW.SelectedIndexChanged += new EventHandler(this.m_ComboBoxExternalFW_SelectedIndexChanged);
			m_FrameLabelExternalFW.Controls.Add(m_ComboBoxExternalFW);
						
			// Adding this frame to m_FilterPanel below moves it out of the
			// ModulePolarizationFilter it came from.
			m_FrameLabelPolWheel = new ModulePolarizationFilter().FrameLabelPolWheel;
			m_FrameLabelPolWheel.Name = "m_FrameLabelPolWheel";
			m_FrameLabelPolWheel.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
			m_FrameLabelPolWheel.Text = ResObj.Instance.GetString("ID_ConfigModuleBeamPath_LabelPolWheel");			
			m_FrameLabelPolWheel.Location = new Point(m_FrameLabelUVLens.Right + 20, 30);

			m_FilterPanel.Controls.Add(m_FrameLabelPolWheel);

			m_TabPageBlank.Controls.Add(m_FilterPanel);			
		}


		/// <summary>
		/// When the wheel is present, appends each lens name in enumeration order and treats the
		/// combo index as the slot position. The frame is enabled only when the wheel is present.
		/// Any failure, such as a bad cast or an out-of-range slot, is traced, written to the
		/// console and shown in a message box.
		/// </summary>
		protected void InitUVLens()
		{
			try
			{
				bool canDo = (bool)ServerStateNode_Root.Instance.Confocal.HWParameter.UVLensWheel.CanDoUVLensWheel.Get();

				// Feed the combobox
				if(canDo)
				{
					int currentSlotPos = (int)ServerStateNode_Root.Instance.Confocal.HWParameter.UVLensWheel.CurrentSlotPosition.Get();
					foreach(ServerStateNode_UVLens wheelNode in ServerStateNode_Root.Instance.Confocal.HWParameter.UVLensWheel)
					{
						m_ComboBoxUVLens.Items.Add((string)wheelNode.LensName.Get());
					}
					// This fires the change handler, which finds the index equal to the server
					// position and writes nothing.
					m_ComboBoxUVLens.SelectedIndex = currentSlotPos;
				}
				
				// Enable Disable GUI Part
				m_FrameLabelUVLens.Enabled = canDo;
			}
			catch(Exception e)
			{
				DebugSystem.Trace(e.ToString());
				System.Console.WriteLine("Exception :"+e.Message);
				RALVONOMessageBox.Show(ResObj.Instance.GetString("ID_ConfigModuleBeamPath_MessageBox1"));
			}			
		}

		/// <summary>
		/// Mirrors InitUVLens for the external detection filter wheel. It lists filter names,
		/// selects the current slot, enables the frame only when the wheel is present, and reports
		/// failures the same way.
		/// </summary>
		protected void InitExternalFW()
		{
			try
			{
				bool canDo = (bool)ServerStateNode_Root.Instance.Confocal.HWParameter.ExDetFW.CanDo.Get();

				// Feed the combobox
				if(canDo)
				{
					int currentSlotPos = (int)ServerStateNode_Root.Instance.Confocal.HWParameter.ExDetFW.CurrentSlotPosition.Get();
					foreach(ServerStateNode_Filter wheelNode in ServerStateNode_Root.Instance.Confocal.HWParameter.ExDetFW)
					{
						m_ComboBoxExternalFW.Items.Add((string)wheelNode.FilterName.Get());
					}
					m_ComboBoxExternalFW.SelectedIndex = currentSlotPos;
				}
				
				// Enable Disable GUI Part
				m_FrameLabelExternalFW.Enabled = canDo;
			}
			catch(Exception e)
			{
				DebugSystem.Trace(e.ToString());
				System.Console.WriteLine("Exception :"+e.Message);
				RALVONOMessageBox.Show(ResObj.Instance.GetString("ID_ConfigModuleBeamPath_MessageBox2"));
			}
		}
	}
}
