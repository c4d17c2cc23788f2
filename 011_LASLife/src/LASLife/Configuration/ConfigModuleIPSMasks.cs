/*
 * Shows and edits one instrument setting mask at a time: a column of radio buttons picks the mask
 * type, a checked list box shows that mask's entries with their enable state, and Load, Save and
 * Reset buttons persist or restore the settings. CreateControls first creates the entry helper and
 * registers the shared m_Observer on the mask set. It then reads the stored mask type and builds
 * the panels and buttons, and finishes with CreateIPSList, which adds the radio buttons and lays
 * everything out. m_Observer_UpdateEvent rebuilds the radios when the mask count changes and
 * refills the list box when any tracked entry node changes. Ticking an item writes Enable back to
 * the matching entry and triggers m_Observer.Update. Persistence goes through m_IPSData, which
 * reads and writes XML files under the user data path.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using LASLife.Modules;
using ResLibrary;
using HWServerConnection;
using VelmeTro.GUI;
using CommonDataStructures;
using GUISubject;
using SoftwarePatterns;

namespace LASLife.Configuration
{
		internal class ConfigModuleIPSMasks : ConfigBaseModule
		{	
			#region Variables
			protected LMSControlPanel m_ModuleIPSMaskSettings;
			protected LMSCheckedListBox m_IPSCheckListBox;
			protected RALVONOFrameLabel m_FrameLabelMasks;
			protected RALVONOFrameLabel m_FrameLabelConfiguration;
			private LMSButton m_ButtonLoad;
			private LMSButton m_ButtonSave;
			private LMSButton m_ButtonReset;
			/// <summary>
			/// Index into IPSMasks for every lookup in this class; it is mirrored in
			/// GUISubjectNode.CurrentIPSMaskType so the choice is restored the next time the module
			/// is built.
			/// </summary>
			protected ServerStateNode_SetOfInstrumentSettingMasks.EIPSType m_CurrentMaskType;
			/// <summary>
			/// Tracks the nodes of every entry in the current mask; RegisterListEntries replaces
			/// that set whenever the mask type changes.
			/// </summary>
			private SubjectEntryListHelper m_ListEntryObserver;
			/// <summary>
			/// Load and Save overwrite FileName with the path picked in the dialog, so that path
			/// stays in use after the dialog closes.
			/// </summary>
			private ParameterSafeManager m_IPSData;
			#endregion Variables

			#region function	
			
			public ConfigModuleIPSMasks() : base()
			{
				m_IPSData = new ParameterSafeManager("IPSData", 1);
				m_IPSData.FileName = AppEnvironment.GetUserDataPath() + "\\IPSData.xml";
				m_IPSData.DefaultFileName = AppEnvironment.GetUserDataPath() + "\\DefaultIPSData.xml";
				// Load and Save on m_IPSData act on whatever this registered singleton holds.
				m_IPSData.RegisterParameterSafe(ParameterSafe_ConfigIPSCommands.Instance);
			}

		
			/// <summary>
			/// The two checks are independent, so a single update can rebuild the radio buttons and
			/// also refill the list box.
			/// </summary>
			private void m_Observer_UpdateEvent(object source, EventArgs e)
			{
				// Create new entries
				if(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.IPSMasks.CountEntry) == true)
				{
					// A changed count rebuilds every radio button, which also reruns the layout.
					CreateIPSList();
				}
			
				// Create new of updated list box contents  
				if(m_ListEntryObserver.HasOneEntryChanged() == true)
				{
					UpdateListBox(ServerStateNode_Root.Instance.Acquire.IPSMasks[m_CurrentMaskType]);
				}
			}

			/// <summary>
			/// Flattens four nodes per entry (Enable, Label, ISMParameter, Notify) into one list; a
			/// mask with 3 entries yields 12 nodes. Only these nodes are checked by
			/// HasOneEntryChanged. m_ListEntryObserver must already exist when this runs.
			/// </summary>
			private void RegisterListEntries()
			{
				ArrayList entries = new ArrayList();
				ServerStateNode_InstrumentSettingMask settingList = ServerStateNode_Root.Instance.Acquire.IPSMasks[m_CurrentMaskType];
				foreach(ServerStateNode_ISMValue isValue in settingList)
				{
					entries.Add(isValue.Enable);
					entries.Add(isValue.Label);
					entries.Add(isValue.ISMParameter);
					entries.Add(isValue.Notify);
				}
				m_ListEntryObserver.UpdateEntryList(entries);
			}

			protected void InitDescriptionControls()
			{
				BottomLine = false;
				m_PictureBox.Image = ResObj.Instance.GetBitmap("ID_Config_Parameters_enable");
				m_LabelHWIdentifier.Text = ResObj.Instance.GetString("ID_ConfigModuleIPSMasks");
				m_LabelHWDescription.Text = " ";
				m_LabelFWDescription.Text = "";
			}
		
			/// <summary>
			/// The null checks cover disposal of a module whose CreateControls never ran.
			/// </summary>
			protected override void Dispose( bool disposing )
			{
				if(m_Observer != null)
				{
					m_Observer.Dispose();
				}
				if(m_ListEntryObserver != null)
				{
					m_ListEntryObserver.Dispose();
				}
				base.Dispose( disposing );
			}

			/// <summary>
			/// The order matters. The helper must exist before InitPersistentParams registers
			/// entries, and the panel, list box, frames and buttons must exist before CreateIPSList
			/// sizes them.
			/// </summary>
			protected override void CreateControls()
			{
				m_ListEntryObserver = new SubjectEntryListHelper(m_Observer);

				m_Observer.Register(ServerStateNode_Root.Instance.Acquire.IPSMasks);
				m_Observer.UpdateEvent += new ObserverUpdateHandler(m_Observer_UpdateEvent);

				InitPersistentParams();
				
				InitDescriptionControls();
				CreatePanelIPSMask();
				CreateCheckListBox();
				CreateFramelLabelMasks();
				CreateFramelConfig();
				CreateButtonConfiguration();

				// Runs last because it sizes the controls created above and then calls
				// RelocateTabControls.
				CreateIPSList();
			}
                        
			/// <summary>
			/// Also used by Reset. It reloads the stored mask type, re-registers that mask's
			/// entries and sets Notify to true on each of them, then pushes an observer update.
			/// </summary>
			protected void InitPersistentParams()
			{
				m_CurrentMaskType = (ServerStateNode_SetOfInstrumentSettingMasks.EIPSType)GUISubjectNode.Instance.CurrentIPSMaskType.Get();
				RegisterListEntries();
				ServerStateNode_InstrumentSettingMask settingList = ServerStateNode_Root.Instance.Acquire.IPSMasks[m_CurrentMaskType];
				
				foreach(ServerStateNode_ISMValue isValue in settingList)
				{
					isValue.Notify.Set(true);
				}

				m_Observer.Update();
			}

			private void CreatePanelIPSMask()
			{
				// Create the containig panel control
				m_ModuleIPSMaskSettings = new LMSControlPanel();
				m_ModuleIPSMaskSettings.PanelStyle = ControlPanelStyle.LMSFrame;
				m_ModuleIPSMaskSettings.Floating = false;
				m_ModuleIPSMaskSettings.Text = ResObj.Instance.GetString("ID_ConfigModule_IPS_Mask");
				m_ModuleIPSMaskSettings.CaptionLine = true;
				m_TabPageBlank.Controls.Add(m_ModuleIPSMaskSettings);
			}

			private void CreateCheckListBox()
			{
				// Create CheckListBox for mask entries
				m_IPSCheckListBox = new LMSCheckedListBox();
				m_IPSCheckListBox.Name = "m_IPSCheckListBox";
				// Sets how many rows the box shows; its pixel size is overwritten in CreateIPSList
				// and its position in RelocateTabControls.
				m_IPSCheckListBox.VisibleItems = 26;
				m_IPSCheckListBox.SelectionMode = System.Windows.Forms.SelectionMode.One;
				m_IPSCheckListBox.Size = new Size(200,400);
				m_IPSCheckListBox.Location = new Point(100,30);
				m_IPSCheckListBox.SelectedIndexChanged +=new EventHandler(m_IPSCheckListBox_SelectedIndexChanged);
				m_IPSCheckListBox.CheckOnClick = true;
				m_ModuleIPSMaskSettings.Controls.Add(m_IPSCheckListBox);
			}
			
			private void CreateFramelLabelMasks()
			{
				m_FrameLabelMasks = new RALVONOFrameLabel();
				m_FrameLabelMasks.Name = "m_FrameLabelMasks";		
				m_FrameLabelMasks.Text = "Select IPS";
				m_ModuleIPSMaskSettings.Controls.Add( m_FrameLabelMasks);
			}
			private void CreateFramelConfig()
			{
				m_FrameLabelConfiguration = new RALVONOFrameLabel();
				m_FrameLabelConfiguration.Name = "m_FrameLabelConfiguration";		
				m_FrameLabelConfiguration.Text = "User IPS mask settings";
				m_ModuleIPSMaskSettings.Controls.Add( m_FrameLabelConfiguration);
			}
			/// <summary>
			/// The widths given here are provisional. CreateIPSList sets each button to 100 by 25,
			/// and RelocateTabControls then sets position and width. Each button is wrapped in a
			/// ScanDependentEnabler that is not kept in a field.
			/// </summary>
			protected void CreateButtonConfiguration()
			{
				m_ButtonSave = new LMSButton();
				m_ButtonSave.Name = "m_ButtonSave";		
				m_ButtonSave.Anchor = AnchorStyles.Top | AnchorStyles.Left;
				m_ButtonSave.FixButtonSize = ButtonSize.Big;
				m_ButtonSave.Width = 90;
				m_ButtonSave.Text = ResObj.Instance.GetString("ID_ModuleIPSFileHandling_Save");
				m_ButtonSave.Visible = true;
				m_ButtonSave.Click += new EventHandler(m_ButtonSave_Click);
				new ScanDependentEnabler(m_ButtonSave);

				m_ButtonLoad = new LMSButton();
				m_ButtonLoad.Name = "m_ButtonLoad";		
				m_ButtonLoad.Anchor = AnchorStyles.Top | AnchorStyles.Left;
				m_ButtonLoad.FixButtonSize = ButtonSize.Big;
				m_ButtonLoad.Width = 90;
				m_ButtonLoad.Text = "Load";
				m_ButtonLoad.Visible = true;
				m_ButtonLoad.Click += new EventHandler(m_ButtonLoad_Click);
				new ScanDependentEnabler(m_ButtonLoad);

				
				m_ButtonReset = new LMSButton();
				m_ButtonReset.Name = "m_ButtonReset";		
				m_ButtonReset.Anchor = AnchorStyles.Top | AnchorStyles.Left;
				m_ButtonReset.FixButtonSize = ButtonSize.Big;
				m_ButtonReset.Width = 90;
				m_ButtonReset.Text = "Reset to Default";
				m_ButtonReset.Visible = true;
				m_ButtonReset.Click += new EventHandler(m_ButtonReset_Click);
				new ScanDependentEnabler(m_ButtonReset);

				m_FrameLabelConfiguration.Controls.Add(m_ButtonLoad);
				m_FrameLabelConfiguration.Controls.Add(m_ButtonSave);
				m_FrameLabelConfiguration.Controls.Add(m_ButtonReset);
			}

			/// <summary>
			/// Restores the stored mask type and its entries first, then runs the reset command.
			/// Any exception is traced and shown in a message box.
			/// </summary>
			private void m_ButtonReset_Click(object sender, EventArgs e)
			{
				try
				{
					InitPersistentParams();
					CommandSettings_ResetIPSMasks command = new CommandSettings_ResetIPSMasks();
					command.Do();
				}
				catch(Exception ex)
				{
					DebugTracer trace = new DebugTracer();
					trace.Write(ex);
					trace.Trace();
					RALVONOMessageBox.Show("Error on reset!.\r\nDetails: " + ex.Message);
				}
			}

			/// <summary>
			/// Cancelling the dialog loads nothing. After a failure, the message depends on whether
			/// m_IPSData reports its current file as available.
			/// </summary>
			private void m_ButtonLoad_Click(object sender, EventArgs e)
			{
				try
				{
					OpenFileDialog loadDlg = new OpenFileDialog();
					loadDlg.CheckPathExists = true;
					loadDlg.FilterIndex = 1;
					loadDlg.RestoreDirectory = true;
					loadDlg.InitialDirectory = AppEnvironment.GetUserDataPath();
					loadDlg.Filter = m_OpenFileFilter;
					
					if(loadDlg.ShowDialog() == DialogResult.OK)
					{
						m_IPSData.FileName = loadDlg.FileName;
						m_IPSData.Load();
					}
				}
				catch(Exception ex)
				{
					DebugTracer trace = new DebugTracer();
					trace.Write(ex);
					trace.Trace();
					// FileName may already be the newly chosen path at this point, so the
					// missing-file text names that path.
					bool exists = m_IPSData.IsFileAvailable();
					string msgStr = "";
					if(!exists)
					{
						msgStr = "The file " + m_IPSData.FileName + " does not exist!";
					}
					else
					{
						msgStr = "Error on load!\r\nDetails: " + ex.Message;
					}
					RALVONOMessageBox.Show(msgStr);
				}
			}

			/// <summary>
			/// The dialog is built outside the try, so only errors from showing it or from saving
			/// are caught and reported.
			/// </summary>
			private void m_ButtonSave_Click(object sender, EventArgs e)
			{
				SaveFileDialog saveDlg = new SaveFileDialog();
				saveDlg.CheckPathExists = true;
				saveDlg.InitialDirectory = AppEnvironment.GetUserDataPath();
				saveDlg.Filter = m_SaveFileFilter;
			
				try
				{
					if(saveDlg.ShowDialog() == DialogResult.OK)
					{
						m_IPSData.FileName = saveDlg.FileName;
						m_IPSData.Save();
					}
				}
				catch(Exception ex)
				{
					DebugTracer trace = new DebugTracer();
					trace.Write(ex);
					trace.Trace();
					RALVONOMessageBox.Show("Error on save!.\r\nDetails: " + ex.Message);				
				}      
			}
			
			
			/// <summary>
			/// Items are cleared and then appended in entry order, so index always equals the
			/// item's position. For example, the third entry is added at index 2 and checked from
			/// its own Enable value.
			/// </summary>
			private void UpdateListBox(ServerStateNode_InstrumentSettingMask SettingList)
			{
				//delete all boxes
				m_IPSCheckListBox.Items.Clear();

				int index = 0;
				foreach(ServerStateNode_ISMValue isValue in SettingList)
				{
					string labelstr = (string)isValue.Label.Get();
					m_IPSCheckListBox.Items.Add(labelstr);
					bool enable = (bool) isValue.Enable.Get();
					m_IPSCheckListBox.SetItemChecked(index, enable);
					index++;
				}
				m_IPSCheckListBox.UpdateAutoSize();
			}
			
			/// <summary>
			/// This runs for every CheckedChanged, including when a button is unchecked. The type
			/// and the registered entries follow the sender either way, but the list box is only
			/// refilled for the button that became checked.
			/// </summary>
			private void OnRadioIPSCheckChanged(object sender, EventArgs e)
			{
				LMSRadioButton radio = (LMSRadioButton) sender;
				m_CurrentMaskType = (ServerStateNode_SetOfInstrumentSettingMasks.EIPSType)radio.Tag;
				GUISubjectNode.Instance.CurrentIPSMaskType.Set(m_CurrentMaskType);
				RegisterListEntries();
				if(radio.Checked == true)
				{
					UpdateListBox(ServerStateNode_Root.Instance.Acquire.IPSMasks[m_CurrentMaskType]);
				}
				RelocateTabControls();
			}

			/// <summary>
			/// All five flags are true, so all five radio buttons are added in a fixed order. Each
			/// one sits at x 10 and begins 10 pixels below the previous button's bottom, starting
			/// at y 20. The final yp gives the height of both the mask frame and the list box.
			/// Setting Checked after the handler is attached makes the matching button fire
			/// OnRadioIPSCheckChanged while it is built, which fills the list box.
			/// </summary>
			private void CreateIPSList()
			{
				bool confocalApply = true;
				bool camera = true;
				bool confocalAtl = true;
				bool confocalSequential = true;
				bool confocalLoad = true;
				int xp = 10;
				int yp = 20;

				int frameWidth = 240;

				// Removes the radios from any earlier build so that a rebuild does not stack
				// duplicates.
				m_FrameLabelMasks.Controls.Clear();

				if(confocalApply == true)
				{
					LMSRadioButton radioEntry = new LMSRadioButton();
					radioEntry.Text = "Confocal Apply";
					radioEntry.Width = frameWidth;
					radioEntry.Location = new System.Drawing.Point(xp, yp);
					radioEntry.Tag = ServerStateNode_Root.Instance.Acquire.IPSMasks.ConfocalApply.MaskType;
					radioEntry.CheckedChanged += new System.EventHandler(this.OnRadioIPSCheckChanged);
					radioEntry.Checked = (m_CurrentMaskType == ServerStateNode_SetOfInstrumentSettingMasks.EIPSType.ConfocalApply);
					m_FrameLabelMasks.Controls.Add(radioEntry);
					yp = radioEntry.Bottom + 10;
				}
				if(confocalAtl == true)
				{
					LMSRadioButton radioEntry = new LMSRadioButton();
					radioEntry.Text = "Confocal Live Data Mode";
					radioEntry.Width = frameWidth;
					radioEntry.Location = new System.Drawing.Point(xp, yp);
					radioEntry.Tag = ServerStateNode_Root.Instance.Acquire.IPSMasks.ConfocalATL.MaskType;
					radioEntry.CheckedChanged += new System.EventHandler(this.OnRadioIPSCheckChanged);
					radioEntry.Checked = (m_CurrentMaskType == ServerStateNode_SetOfInstrumentSettingMasks.EIPSType.ConfocalATL);
					m_FrameLabelMasks.Controls.Add(radioEntry);
					yp = radioEntry.Bottom + 10;
				}
				if(confocalLoad == true)
				{
					LMSRadioButton radioEntry = new LMSRadioButton();
					radioEntry.Text = "Confocal Load";
					radioEntry.Width = frameWidth;
					radioEntry.Location = new System.Drawing.Point(xp, yp);
					radioEntry.Tag = ServerStateNode_Root.Instance.Acquire.IPSMasks.ConfocalLoad.MaskType;
					radioEntry.CheckedChanged += new System.EventHandler(this.OnRadioIPSCheckChanged);
					radioEntry.Checked = (m_CurrentMaskType == ServerStateNode_SetOfInstrumentSettingMasks.EIPSType.ConfocalLoad);
					m_FrameLabelMasks.Controls.Add(radioEntry);
					yp = radioEntry.Bottom + 10;
				}
				if(confocalSequential == true)
				{
					LMSRadioButton radioEntry = new LMSRadioButton();
					radioEntry.Text = "Confocal Sequential Frame/Stack";
					radioEntry.Width = frameWidth;
					radioEntry.Location = new System.Drawing.Point(xp, yp);
					radioEntry.Tag = ServerStateNode_Root.Instance.Acquire.IPSMasks.ConfocalSequentialFrame.MaskType;
					radioEntry.CheckedChanged += new System.EventHandler(this.OnRadioIPSCheckChanged);
					radioEntry.Checked = (m_CurrentMaskType == ServerStateNode_SetOfInstrumentSettingMasks.EIPSType.ConfocalSequentialFrame);
					m_FrameLabelMasks.Controls.Add(radioEntry);
					yp = radioEntry.Bottom + 10;
				}
				if(camera == true)
				{
					LMSRadioButton radioEntry = new LMSRadioButton();
					radioEntry.Text = "Camera";
					radioEntry.Width = frameWidth;
					radioEntry.Location = new System.Drawing.Point(xp, yp);
					radioEntry.Tag = ServerStateNode_Root.Instance.Acquire.IPSMasks.Camera.MaskType;
					radioEntry.CheckedChanged += new System.EventHandler(this.OnRadioIPSCheckChanged);
					radioEntry.Checked = (m_CurrentMaskType == ServerStateNode_SetOfInstrumentSettingMasks.EIPSType.Camera);
					m_FrameLabelMasks.Controls.Add(radioEntry);
					yp = radioEntry.Bottom + 10;
				}
				// Resize frame label
				m_FrameLabelMasks.Size = new Size(frameWidth + 20, yp);
				// Resize check list
				m_IPSCheckListBox.Size = new Size(200, yp);


				// The configuration frame's height here is provisional, because
				// RelocateTabControls resets it from the bottom of the Reset button.
				yp = m_FrameLabelMasks.Bottom + 10;
				m_FrameLabelConfiguration.Size = new Size(frameWidth + 20, yp);

				// set size of load / save button controls
				m_ButtonLoad.Size = new Size(100,25);
				m_ButtonSave.Size = new Size(100,25);
				m_ButtonReset.Size = new Size(100,25);

				RelocateTabControls();
			}

			protected override void OnResize(EventArgs e)
			{
				base.OnResize (e);
				RelocateTabControls();
			}

			/// <summary>
			/// Returns the radio button whose Tag equals m_CurrentMaskType, or null when none
			/// matches.
			/// </summary>
			private LMSRadioButton GetButton()
			{
				LMSRadioButton button = null;
				foreach(Control ctl in m_FrameLabelMasks.Controls)
				{
					LMSRadioButton radio = ctl as LMSRadioButton;
					if(radio != null)
					{
						ServerStateNode_SetOfInstrumentSettingMasks.EIPSType type = (ServerStateNode_SetOfInstrumentSettingMasks.EIPSType)radio.Tag;
						if(type == m_CurrentMaskType)
						{
							button = radio;
							break;
						}
					}
				}
				return button;
			}

			/// <summary>
			/// Finds the first entry whose label equals the selected text and copies that item's
			/// checked state to its Enable node. When nothing is selected, no entry changes, but
			/// m_Observer.Update still runs.
			/// </summary>
			private void m_IPSCheckListBox_SelectedIndexChanged(object sender, System.EventArgs e)
			{
				bool itemfound = false;
				ServerStateNode_InstrumentSettingMask settingList = ServerStateNode_Root.Instance.Acquire.IPSMasks[m_CurrentMaskType];
				
				foreach(ServerStateNode_ISMValue isValue in settingList)
				{
					string labelstr = (string)isValue.Label.Get();
					string selectedValue = (string)m_IPSCheckListBox.SelectedItem;
					if(selectedValue != null && selectedValue.CompareTo(labelstr) == 0)
					{
						// IndexOf returns the first item with that text, so when labels are
						// duplicated the first item's check state is used.
						int index = m_IPSCheckListBox.Items.IndexOf(labelstr);
						bool enable = m_IPSCheckListBox.GetItemChecked(index);
						isValue.Enable.Set(enable);
						itemfound = true;
						break;
					}
				}

				m_Observer.Update();

			}
		
			/// <summary>
			/// Lays out every control from the current sizes. For example, a 260-wide configuration
			/// frame gives buttonwidth (260-20)/2 = 120 and startX (260-120)/2-10 = 60. With
			/// 25-pixel-high buttons, Load is at y 35, Save at 70 and Reset at 105. The frame
			/// height then becomes 130+25 = 155.
			/// </summary>
			protected override void RelocateTabControls()
			{
				// Set checks frame
				m_FrameLabelMasks.Location = new Point(10,30);


				// Set controlls
				m_IPSCheckListBox.Location = new Point(m_FrameLabelMasks.Right+25, 40);
				
				// set containing frame to right size
				m_ModuleIPSMaskSettings.Size = new Size(m_TabPageBlank.Width - 40, Math.Max(m_FrameLabelMasks.Bottom + 10,Math.Max(m_IPSCheckListBox.Bottom + 10, m_FrameLabelConfiguration.Bottom + 10)));
				// Centers the panel horizontally in the blank tab page at y 20.
				m_ModuleIPSMaskSettings.Location = new Point((m_TabPageBlank.Width - m_ModuleIPSMaskSettings.Width)/2, 20);

				// Set load/save frame
				m_FrameLabelConfiguration.Location = new Point(m_FrameLabelMasks.Left, m_FrameLabelMasks.Bottom + 10);
				int buttonwidth = (m_FrameLabelConfiguration.Width - 20)/2;
				int startX = (m_FrameLabelConfiguration.Width-buttonwidth)/2-10;
				m_ButtonLoad.Location = new Point(m_FrameLabelConfiguration.Left + startX, 35);
				m_ButtonLoad.Width = buttonwidth;
				m_ButtonSave.Location = new Point(m_ButtonLoad.Left, m_ButtonLoad.Bottom + 10);
				m_ButtonSave.Width = buttonwidth;
				m_ButtonReset.Location = new Point(m_ButtonSave.Left, m_ButtonSave.Bottom+10);
				m_ButtonReset.Width = buttonwidth;
				// Size frame
				m_FrameLabelConfiguration.Height = m_ButtonReset.Bottom + 25;

				
				// Set size of m_tabcontrols to maximum space
				if(m_TabControl.Height != m_ModuleIPSMaskSettings.Bottom+50)
				{
					// The panel bottom plus 50 sets the tab control height; the guard skips
					// setting an unchanged size.
					m_TabControl.Size = new Size(m_TabControl.Size.Width, m_ModuleIPSMaskSettings.Bottom+50);
				}
				
				// Set height of window
				if(this.Height != m_TabControl.Bottom + 40)
				{
					// Setting Height raises OnResize, which calls this method again. The
					// inequality check means the second pass leaves Height alone, so the calls do
					// not loop.
					this.Height = m_TabControl.Bottom + 40;
				}
			}
			#endregion function	
			

			/// <summary>
			/// Open and Save use the same filter, which offers only .xml files.
			/// </summary>
			static string m_OpenFileFilter = "xml files (*.xml)|*.xml";				
			static string m_SaveFileFilter = "xml files (*.xml)|*.xml";				
		}
}
