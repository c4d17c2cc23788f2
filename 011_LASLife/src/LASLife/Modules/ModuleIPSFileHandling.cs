/*
 * Lists saved acquisition settings from a factory folder and a user folder in a tree drop-down,
 * loads the chosen one, and saves or deletes user settings by running server commands. The global
 * load/save mode picks single or sequential handling, which sets both the file extension and the
 * command type used. ATL mode and FCS step decide which user folder is listed. The constructor
 * sets that folder before building the controls, and each later change (mode, path message, save,
 * delete) rebuilds the list through UpdateTreeComboSettings. Picking a node runs an
 * unsaved-changes check, posts a load, and remembers the last node whose file existed.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using VelmeTro.GUI;

using CommonDataStructures;
using GUISubject;
using ResLibrary;
using HWServerConnection;
using SoftwarePatterns;
using System.IO;
using System.Diagnostics;

namespace LASLife.Modules
{
	/// <summary>
	/// The Module to save/load Acquisition Settings
	/// </summary>
    public class ModuleIPSFileHandling : VelmeTro.GUI.LMSControlPanel
    {
        #region Members
        /// <summary>
        /// Observer for the scan state, load/save mode, FCS step and ATL mode nodes; its updates
        /// arrive in OnUpdateObserver and it is disposed in Dispose.
        /// </summary>
        private IObserver m_Observer = null;

        /// <summary>
        /// Index in m_ComboSettings where the user entries begin, or -1 when there are none; set by
        /// UpdateComboSettings and read by m_ComboSettings_SelectedIndexChanged to choose the
        /// folder.
        /// </summary>
        private int m_FirstIndexOfUserSettings = -1;

        /// <summary>
        /// Flat list of tagged names filled by UpdateComboSettings; it gets the same layout as the
        /// tree combo in OnResize.
        /// </summary>
        private LMSComboBox m_ComboSettings = null;

        /// <summary>
        /// Tree drop-down with two fixed root nodes, factory and user, whose children are rebuilt
        /// on each refresh.
        /// </summary>
        private LMSTreeComboBox m_TreeComboBox = null;
        private TreeNode m_TreeNodeUserSettings = null;
        private TreeNode m_TreeNodeAlrinorSettings = null;

        private LMSButton m_ButtonSave = null;
        private LMSButton m_ButtonDelete = null;
        /// <summary>
        /// Last node whose file was found after a load; selection goes back to it when the user
        /// declines to discard changes or when the chosen file is missing.
        /// </summary>
        private TreeNode m_LastValidNode = null;

        /// <summary>
        /// Enablers created around the tree combo and both buttons; the references are kept so they
        /// live as long as the panel.
        /// </summary>
        private ScanDependentEnabler enablerTreeComboBox = null;
        private ScanDependentEnabler enablerButtonSave = null;
        private ScanDependentEnabler enablerButtonDelete = null;

        /// <summary>
        /// Applied when the tree combo is created and again after each refresh.
        /// </summary>
        private int m_MaxDropDownItems = 15;
        /// <summary>
        /// Folder for user settings; swapped between the normal and the FCS folder by
        /// OnUpdateObserver, and used for listing, loading, saving and deleting user entries.
        /// </summary>
        private string m_IPSUserSettingsPath = "";
        #endregion Members

        #region Construction
        /// <summary>
        /// Constructor
        /// </summary>
        public ModuleIPSFileHandling()
            : base()
        {
            // Set before CreateControls, since the first tree refresh lists files from this
            // folder.
            m_IPSUserSettingsPath = AppEnvironment.GetUserSettingsPath();

            // Registration must come before CreateControls so that later node changes reach
            // OnUpdateObserver; the initial list is built directly by CreateControls.
            m_Observer = SubjectManager.CreateObserver("ModuleIPSFileHandling");
            m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanState);
            m_Observer.Register(GUISubjectNode.Instance.LoadSaveMode);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.CurrentFCSStep);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.ATLMode);

            // InitControl sets the header from the current mode, and CreateControls then builds
            // the combos and buttons and fills them.
            InitControl();
            CreateControls();

            // A change of user path message rebuilds the tree; the handler is detached again in
            // Dispose.
            PostMessage_ChangeUserPath.GetHandler().Event += UserPathChanged;
        }

        /// <summary>
        /// Creates the ImageList for the TreeView
        /// </summary>
        private void LoadTreeviewIcons()
        {
            // Images are added in a fixed order, so the index comments below are the image indices
            // that tree nodes would refer to.
            System.Windows.Forms.ImageList imageListTreeview = new System.Windows.Forms.ImageList();
            imageListTreeview.Images.Add(ResObj.Instance.GetBitmap("ID_IconExperiment")); // Index No. 0: Alrinor Settings for UserSetting
            imageListTreeview.Images.Add(ResObj.Instance.GetBitmap("ID_IconExperiment")); // Index No. 1: Alrinor Settings for TimeSequence
            imageListTreeview.Images.Add(ResObj.Instance.GetBitmap("ID_IconExperiment")); // Index No. 2: Alrinor For Simulators
            imageListTreeview.Images.Add(ResObj.Instance.GetBitmap("ID_IconImageMono")); // Index No. 3: Single Mono
            imageListTreeview.Images.Add(ResObj.Instance.GetBitmap("ID_IconImageColour")); // Index No. 4: Single Colour
            imageListTreeview.Images.Add(ResObj.Instance.GetBitmap("ID_IconTimeSeriesMono")); // Index No. 5: Xyt-Tdep Mono
            imageListTreeview.Images.Add(ResObj.Instance.GetBitmap("ID_IconTimeSeriesColour")); // Index No. 6: XYT-Tdep Colour
            imageListTreeview.Images.Add(ResObj.Instance.GetBitmap("ID_IconVolumeMono")); // Index No. 7: xyz Mono
            imageListTreeview.Images.Add(ResObj.Instance.GetBitmap("ID_IconVolumeColour")); // Index No. 8: xyz Colour
            imageListTreeview.Images.Add(ResObj.Instance.GetBitmap("ID_IconVolumeSeriesMono")); // Index No. 9: xyzt Mono
            imageListTreeview.Images.Add(ResObj.Instance.GetBitmap("ID_IconVolumeSeriesColour")); // Index No. 10: xyzt Colour
            imageListTreeview.Images.Add(ResObj.Instance.GetBitmap("ID_IconLambdaSeries")); // Index No. 11: Lambda
            imageListTreeview.Images.Add(ResObj.Instance.GetBitmap("ID_IconCheckDisabled")); // Index No. 12: Not Allowed

            // The combo's own image list is cleared and the list goes to its inner tree view, so
            // icons show only in the drop-down tree.
            m_TreeComboBox.ImageList = null;
            m_TreeComboBox.InternalTreeView.ImageList = imageListTreeview;
        }

		/// <summary>
		/// Release resources if needed
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing) 
		{
			// The observer is disposed on both paths, while the message handler is only detached
			// when disposing is true.
			if (m_Observer != null)
			{
				m_Observer.Dispose();
			}

            if (disposing)
                PostMessage_ChangeUserPath.GetHandler().Event -= UserPathChanged;
			base.Dispose(disposing);     
		}
		
		/// <summary>
		/// some private control events
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
        private void OnUpdateObserver(object sender, System.EventArgs e)
        {
            // A switch between single and sequential mode changes the header, help page, file
            // extension and command type, so the list is rebuilt for the new extension.
            if (m_Observer.HasEntryChanged(GUISubjectNode.Instance.LoadSaveMode))
            {
                SetModuleText();
                UpdateTreeComboSettings(string.Empty, false);
            }
            // Only ATL mode and FCS step changes choose the user folder; both are read fresh from
            // the server nodes instead of being cached.
            if ( (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.ATLMode)) || (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.CurrentFCSStep)) )
            {
                BRABETIX.EATLUIMode atlMode = (BRABETIX.EATLUIMode)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Value;
                BRABETIX.EFCS_Step fcsStep = (BRABETIX.EFCS_Step)HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.CurrentFCSStep.Value;
                bool bCanDoFCS = HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.CanDoFCS.Value;

                // The FCS folder is used only when all three conditions hold: the FCS step is at
                // or after FCS setup, FCS can be done, and the ATL UI mode is ATL; any other
                // combination falls back to the normal folder.
                if ( ((int)fcsStep >= (int)BRABETIX.EFCS_Step.eFCS_StepFCSSetup) && (bCanDoFCS!=false) && (atlMode == BRABETIX.EATLUIMode.eATLUIModeATL))
                {
                    m_IPSUserSettingsPath = AppEnvironment.GetUserSettingsPathFCS();
                }
                else
                {
                    m_IPSUserSettingsPath = AppEnvironment.GetUserSettingsPath();
                }
                UpdateTreeComboSettings(string.Empty, false);
            }
        }

        private void UserPathChanged(object source, SoftwarePatterns.PostMessageArgs e)
        {
            UpdateTreeComboSettings(string.Empty, false);
        }

        /// <summary>
        /// Turns a display name into the file name stem by dropping a trailing tag added by
        /// UpdateComboSettings; tree node tags carry no tag and pass through unchanged.
        /// </summary>
        private string GetPhysicalFileName(string TheName)
        {
            string sFileName = TheName;
            // For "Bob_User", LastIndexOf gives 3 and Remove(3, 5) yields "Bob"; a name that is
            // just "_User" gives position 0 and is left as it is.
            if (TheName.EndsWith("_User"))
            {
                int iPos = TheName.LastIndexOf("_User");
                if (iPos > 0)
                {
                    sFileName = TheName.Remove(iPos, 5);
                }
            }

            // The check runs on the original name, not on the result above, so only one tag is
            // handled per name.
            if (TheName.EndsWith("_Alrinor"))
            {
                int iPos = TheName.LastIndexOf("_Alrinor");
                if (iPos > 0)
                {
                    sFileName = TheName.Remove(iPos, 6);
                }
            }
            return sFileName;
        }
        #endregion Construction

        #region private slots
        /// <summary>
        /// Loads the setting picked in the flat combo: the index decides the folder, the entry text
        /// gives the file stem, and the mode gives the extension and the command.
        /// </summary>
        private void m_ComboSettings_SelectedIndexChanged(object sender, EventArgs e)
        {

            // The mode is read again on each selection, so a load always uses the extension and
            // command of the current mode.
            ELoadSaveMode currentMode = (ELoadSaveMode)(int)GUISubjectNode.Instance.LoadSaveMode.Get();
			string suffix = (string) HWServerConnection.ServerStateNode_Root.Instance.Acquire.FilterSettingsDotExtension.Get();
            string settingsPath = m_IPSUserSettingsPath;
			string alrinorSettingsPath = (string)HWServerConnection.ServerStateNode_Root.Instance.Acquire.AlrinorFilterSettingsPath.Get();

            if (currentMode == ELoadSaveMode.eLoadSaveSequentialSetting)
            {
                suffix = (string)HWServerConnection.ServerStateNode_Root.Instance.Acquire.SequentialDotExtension.Get();
            }

            // A negative index means nothing is selected, for example right after
            // UpdateComboSettings clears the list, and then nothing is loaded.
            int selectedSetting = m_ComboSettings.SelectedIndex;
            if (selectedSetting >= 0)
            {
                string filename = HWServerConnection.ServerInterface.Instance().GetSettingPath();
                // Entries below the user start index come from the server's setting path, the rest
                // from the user folder. With 3 factory and 2 user files the start index is 3, so
                // index 4 loads from the user folder.
                if ((m_FirstIndexOfUserSettings >= 0) && (selectedSetting >= m_FirstIndexOfUserSettings))
                    filename = settingsPath;

                // Combo entries carry the "_User" or "_Alrinor" tag, which GetPhysicalFileName
                // strips before the extension is appended.
                string _selfilename = (string)m_ComboSettings.Items[selectedSetting];
                _selfilename = GetPhysicalFileName(_selfilename);
                filename += @"\" + _selfilename + suffix;

                // The two modes are tested separately, so a mode that is neither posts no load.
                if (currentMode == ELoadSaveMode.eLoadSaveSingleSetting)
                {
                    CommandSettings_LoadIPSSetting cmd = new CommandSettings_LoadIPSSetting();
                    cmd.FileName = filename;
                    cmd.PostDo();
                }
                if (currentMode == ELoadSaveMode.eLoadSaveSequentialSetting)
                {
                    Command_ATL_Block_Load_From_XML cmd = new Command_ATL_Block_Load_From_XML
                    {
                        ID = (uint)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.BlockID.Get(),
                        FileName = filename
                    };
                    cmd.PostDo();
                }

                // The existence check runs after the load is posted; it decides only whether the
                // selection is kept or reverted.
                if (System.IO.File.Exists(filename))
                {
                    m_LastValidNode = m_TreeComboBox.SelectedNode;
                }
                else
                {
                    // Reverts to the last node whose file existed; this changes the tree combo,
                    // not the flat combo.
                    m_TreeComboBox.SelectedNode = m_LastValidNode;
                    m_TreeComboBox.Update();
                }
            }
        }

        /// <summary>
        /// Handles a pick in the tree: it first guards unsaved channel changes, then builds the
        /// file path from the node's parent and tag and posts a load for the current mode.
        /// </summary>
        private void m_TreeComboBox_SelectedNodeChanged(object sender, EventArgs e)
        {
            bool bDirtyFlagSet = false;

    			// Any camera channel with its change flag set counts as unsaved changes; the loop
    			// does not stop at the first one found.
    			IEnumerator enumChannel = HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.GetEnumerator();
			while (enumChannel.MoveNext())
			{
                HWServerConnection.ServerStateNode_CameraChannel channel=(HWServerConnection.ServerStateNode_CameraChannel)enumChannel.Current;
				if (channel.ChangeChannelConfFlag.Value==true)
				{
					bDirtyFlagSet = true;
				}			
			}

            // The wide-field channel's change flag of the autofocus channel counts only while that
            // channel is active.
            if ((bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.AutoFocusHSChannel.IsActive.Get())
            {
                if ((bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.AutoFocusHSChannel.WFChannel.ChangeChannelConfFlag.Get())
                {
                    bDirtyFlagSet = true;
                }
            }

            if (bDirtyFlagSet == true)
            {
			    // Answering No puts back the last valid node without raising this event again and
			    // skips the load; Yes goes on and loads over the changes.
			    if (RALVONOMessageBox.Show(ResObj.Instance.GetString("ID_ModuleInstrumentParamSettings_DiscardChanges"), Application.ProductName,System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.No)
			    {
				    m_TreeComboBox.SelectedNodeWithoutEvent = m_LastValidNode;
				    return;
			    }
            }

            
                ELoadSaveMode currentMode = (ELoadSaveMode)(int)GUISubjectNode.Instance.LoadSaveMode.Get();
                // Root nodes have no parent, so clicking the factory or user heading loads
                // nothing.
                if ((m_TreeComboBox.SelectedNode != null) && (m_TreeComboBox.SelectedNode.Parent != null))
                {
                    string suffix = (string)HWServerConnection.ServerStateNode_Root.Instance.Acquire.FilterSettingsDotExtension.Get();
                    string settingsPath = m_IPSUserSettingsPath;
					string alrinorSettingsPath = (string)HWServerConnection.ServerStateNode_Root.Instance.Acquire.AlrinorFilterSettingsPath.Get();

                    if (currentMode == ELoadSaveMode.eLoadSaveSequentialSetting)
                    {
						suffix = (string)HWServerConnection.ServerStateNode_Root.Instance.Acquire.SequentialDotExtension.Get();
                    }
                        // Factory entries load from the server's setting path; only a node under
                        // the user root switches to the user folder.
                        string filename = HWServerConnection.ServerInterface.Instance().GetSettingPath();
                        if (m_TreeComboBox.SelectedNode.Parent.Equals(m_TreeNodeUserSettings))
                            filename = settingsPath;

                        // The tag holds the file name without extension, as set by
                        // UpdateTreeComboSettings.
                        string _selfilename = (string)m_TreeComboBox.SelectedNode.Tag;
                        _selfilename = GetPhysicalFileName(_selfilename);
                        filename += @"\" + _selfilename + suffix;

                        if (currentMode == ELoadSaveMode.eLoadSaveSingleSetting)
                        {
                            CommandSettings_LoadIPSSetting cmd = new CommandSettings_LoadIPSSetting();
                            cmd.FileName = filename;
                            cmd.PostDo();
                        }
                        if (currentMode == ELoadSaveMode.eLoadSaveSequentialSetting)
                        {
                            Command_ATL_Block_Load_From_XML cmd = new Command_ATL_Block_Load_From_XML
                            {
                                ID = (uint)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.BlockID.Get(),
                                FileName = filename
                            };
                            cmd.PostDo();
                        }

                        // A file found after posting becomes the new fallback node; a missing one
                        // sends selection back to the previous fallback.
                        if (System.IO.File.Exists(filename))
                        {
                            m_LastValidNode = m_TreeComboBox.SelectedNode;
                        }
                        else
                        {
                            // Unlike the revert above, this uses SelectedNode rather than
                            // SelectedNodeWithoutEvent.
                            m_TreeComboBox.SelectedNode = m_LastValidNode;
                            m_TreeComboBox.Update();
                        }
                }
            
        }

        /// <summary>
        /// Deletes the selected user setting after confirmation and rebuilds the list; factory
        /// settings are refused with a message.
        /// </summary>
        private void m_ButtonDelete_Click(object sender, EventArgs e)
        {
            // Nothing happens when no node or a root node is selected.
            if ((m_TreeComboBox.SelectedNode != null) && (m_TreeComboBox.SelectedNode.Parent != null))
            {
                ELoadSaveMode currentMode = (ELoadSaveMode)(int)GUISubjectNode.Instance.LoadSaveMode.Get();
				string suffix = (string) HWServerConnection.ServerStateNode_Root.Instance.Acquire.FilterSettingsDotExtension.Get();
                string settingsPath = m_IPSUserSettingsPath;
				string alrinorSettingsPath = (string)HWServerConnection.ServerStateNode_Root.Instance.Acquire.AlrinorFilterSettingsPath.Get();

                if (currentMode == ELoadSaveMode.eLoadSaveSequentialSetting)
                {
                    suffix = (string)HWServerConnection.ServerStateNode_Root.Instance.Acquire.SequentialDotExtension.Get();
                }

                string _selfilename = (string)m_TreeComboBox.SelectedNode.Tag;
                _selfilename = GetPhysicalFileName(_selfilename);
                // Only children of the user root are deletable; the file path is built from the
                // user folder alone.
                if (m_TreeComboBox.SelectedNode.Parent.Equals(m_TreeNodeUserSettings))
                {
                    string filename = settingsPath;
                    filename += @"\" + _selfilename + suffix;
                    // Button2 makes No the default answer, so pressing Enter keeps the file.
                    if (RALVONOMessageBox.Show(@"Do you really want to delete the setting """ + _selfilename + @"""?", "Question", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.Yes)
                    {
                        if (currentMode == ELoadSaveMode.eLoadSaveSingleSetting)
                        {
						    CommandSettings_RemoveIPSSetting cmd = new CommandSettings_RemoveIPSSetting();
						    cmd.FileName = filename;
						    cmd.Do();
                        }
                        if (currentMode == ELoadSaveMode.eLoadSaveSequentialSetting)
                        {
                            Command_ATL_Block_Delete_File cmd = new Command_ATL_Block_Delete_File
                            {
                                ID = (uint)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.BlockID.Get(),
                                FileName = filename
                            };
						    cmd.Do();
                        }

                        // The list is rebuilt with no current name, so the selection goes back to
                        // the factory root.
                        UpdateTreeComboSettings(string.Empty, false);
                    }
                    
                }
                else
                {
                    // Any child of the factory root ends up here, whatever the mode.
                    RALVONOMessageBox.Show(@"The Alrinor Setting " + _selfilename + @" cannot be deleted or overwritten !");
                }
            }
        }

        /// <summary>
        /// Saves the current state under a name from a dialog into the user folder, asking before
        /// overwriting, then rebuilds the list with the new entry selected.
        /// </summary>
        private void m_ButtonSave_Click(object sender, EventArgs e)
        {
            try
            {
                // While the MPLaser dialog is shown, the click has no effect at all.
                if (GUISubjectNode.Instance.MPLaserDlg.Value)
                    return; // Don't do anything if the MPLaser Dialog is visible!

                ELoadSaveMode currentMode = (ELoadSaveMode)(int)GUISubjectNode.Instance.LoadSaveMode.Get();
                BRABETIX.EDataSource currentOpticalMode = (BRABETIX.EDataSource)(uint)HWServerConnection.ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentType.Get();

                // The dialog is seeded with the selected node's tag, or with a generated name when
                // nothing or nothing tagged is selected; with 4 user settings that is
                // "Default_Name_4".
                string currentName = null;
                if (m_TreeComboBox.SelectedNode != null)
                    currentName = (string)m_TreeComboBox.SelectedNode.Tag;
                if (currentName == null)
                    currentName = @"Default_Name_" + m_TreeNodeUserSettings.Nodes.Count.ToString(); ;
                currentName = GetPhysicalFileName(currentName);

                Forms.FormSaveIPS dlg = new Forms.FormSaveIPS();
                dlg.FluoName = currentName;
                // The title follows the data source: transmitted light always gets the light path
                // wording, while other sources get beam path wording, which sequential mode then
                // replaces.
                if (currentOpticalMode == BRABETIX.EDataSource.Transmitted)
                {
                    dlg.Text = "Save Light Path Setting";
                    dlg.LabelText = "New Light Path Setting Name :";
                    if (currentName == string.Empty)
                        dlg.FluoName = "Light Path Setting";
                }
                else
                {
                    dlg.Text = "Save Beam Path Setting";
                    dlg.LabelText = "New Beam Path Setting Name :";
                    if (currentName == string.Empty)
                        dlg.FluoName = "Beam Path Setting";

                    if (currentMode == ELoadSaveMode.eLoadSaveSequentialSetting)
                    {
                        dlg.Text = "Save Sequential Setting";
                        dlg.LabelText = "New Sequential Setting Name :";
                        if (currentName == string.Empty)
                            dlg.FluoName = "Sequential Setting";
                    }
                }

                // Cancelling the dialog leaves files and list untouched.
                if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    bool bDoSave = true;

					string suffix = (string) HWServerConnection.ServerStateNode_Root.Instance.Acquire.FilterSettingsDotExtension.Get();
					string settingsPath = m_IPSUserSettingsPath;
					string alrinorSettingsPath = (string)HWServerConnection.ServerStateNode_Root.Instance.Acquire.AlrinorFilterSettingsPath.Get();
                    string filename = settingsPath;

                    if (currentMode == ELoadSaveMode.eLoadSaveSequentialSetting)
                    {
                        suffix = (string)HWServerConnection.ServerStateNode_Root.Instance.Acquire.SequentialDotExtension.Get();
                    }

                    // The user folder is created on demand, since a new user or a fresh FCS folder
                    // may not exist yet.
                    if (!Directory.Exists(filename))
                    {
                        Directory.CreateDirectory(filename);
                    }

                    filename += @"\" + dlg.FluoName + suffix;

                    // An empty name leaves only the extension after the backslash, and the name
                    // without extension is then empty, so the save is refused.
                    if (Path.GetFileNameWithoutExtension(filename).Length == 0)
                    {
                        RALVONOMessageBox.Show(@"You cannot save an unnamed file", "Unnamed file", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                        return;
                    }

				    // bDoSave stays true only for a new file; for an existing file the user must
				    // confirm.
				    bDoSave &= !(System.IO.File.Exists(filename));
				    if (!bDoSave)
				    {
					    DialogResult result = RALVONOMessageBox.Show("Do you really want to overwrite the existing setting ?", "Question", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button2);
                        if (result == System.Windows.Forms.DialogResult.Yes)
					    {
						    // The old file is removed before the save command runs; if the user
						    // says No, nothing is saved.
						    System.IO.File.Delete(filename);
						    bDoSave = true;
					    }
				    }
				
				    if (bDoSave)
				    {
                        if (currentMode == ELoadSaveMode.eLoadSaveSingleSetting)
                        {
                            CommandSettings_SaveIPSSetting cmd = new CommandSettings_SaveIPSSetting();
                            cmd.FileName = filename;
                            cmd.Do();
                        }
                        if (currentMode == ELoadSaveMode.eLoadSaveSequentialSetting)
                        {
                            Command_ATL_Block_Save_From_XML cmd = new Command_ATL_Block_Save_From_XML
                            {
                                ID = (uint)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.BlockID.Get(),
                                FileName = filename
                            };
                            cmd.Do();
                        }

                        // Passing the saved name makes the refresh select the new node without
                        // raising the selection event, so no load is triggered.
                        UpdateTreeComboSettings(dlg.FluoName, false);
                    }
                }
            }
            catch (Exception exc)
            {
                // Any exception in the save path is traced and shown with its message instead of
                // leaving the handler.
                DebugTracer tracer = new DebugTracer();
                tracer.Write(exc);
                tracer.Trace();

                RALVONOMessageBox.Show(@"Error on save!." + "\r\n" + @"Details: " + exc.Message);
            }
        }

        #endregion private slots

        #region protected slots
        /// <summary>
        /// Custom layout
        /// </summary>
        /// <param name="e"></param>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            // Layout is skipped while the base panel animates.
            if (m_bDoAnimation == false)
            {
                m_ComboSettings.Location = new Point(8, 30);
                m_ComboSettings.Size = new Size(this.Width - 8 - 8, 23);

                m_TreeComboBox.Location = new Point(8, 30);
                m_TreeComboBox.Size = new Size(this.Width - 8 - 8, 23);

                // Both buttons share the width less margins: for a panel 220 wide each is 100,
                // Delete sits at x 8 and Save at x 112.
                int width = (int)(this.Width - 20) / 2;

                m_ButtonDelete.Location = new Point(8, m_ComboSettings.Bottom + 10);
                m_ButtonDelete.Width = width;

                m_ButtonSave.Location = new Point(this.m_ButtonDelete.Right + 4, m_ComboSettings.Bottom + 10);
                m_ButtonSave.Width = width;

                // The panel resizes itself to end 10 pixels below the buttons and reports a size
                // change only when the height differs, so repeated resizes do not send repeated
                // notifications.
                if (this.Height != m_ButtonSave.Bottom + 10)
                {
                    this.Height = m_ButtonSave.Bottom + 10;

                    this.SendSizeChangedEvent();
                }
            }
        }

        /// <summary>
        /// Custom processing when visibility changed
        /// </summary>
        /// <param name="e"></param>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
        }

        /// <summary>
        /// Sets the header and help link for the current mode and registers the panel with the GUI
        /// manager under its fixed name.
        /// </summary>
        protected void InitControl()
        {
            SetModuleText();

			Name = "ModuleIPSFileHandling";
            // Registration happens before the child controls exist, since the constructor calls
            // this before CreateControls.
            LASLife.GUI.GUIManager.Instance().RegisterGUIElement(this);
        }

        /// <summary>
        /// LMSGUISpecific
        /// </summary>
        protected void CreateControls()
        {
            // The flat combo is filled but not added to Controls here; only the tree combo and the
            // buttons are added.
            CreateComboSettings();
            CreateTreeComboBox();

            CreateButtonSave();
        }

        /// <summary>
        /// Builds the flat combo, hooks its selection handler, and fills it, raising the event if
        /// the empty current name matched an entry.
        /// </summary>
        protected void CreateComboSettings()
        {
            m_ComboSettings = new LMSComboBox();
            m_ComboSettings.Name = "m_ComboSettings";
            m_ComboSettings.ReadOnly = true;
            m_ComboSettings.Location = new Point(8, 25);

            AutoScroll = true;
            this.ScrollControlIntoView(this);

            m_ComboSettings.SelectedIndexChanged += new EventHandler(m_ComboSettings_SelectedIndexChanged);

            // With an empty current name no tagged entry can match, so nothing is selected on
            // creation.
            UpdateComboSettings(string.Empty,true);
        }

        /// <summary>
        /// Builds the tree combo with its factory and user root nodes and fills them for the first
        /// time.
        /// </summary>
        protected void CreateTreeComboBox()
        {
            m_TreeComboBox = new LMSTreeComboBox();
            m_TreeComboBox.Name = "m_TreeComboBox";
            m_TreeComboBox.ReadOnly = true;
            m_TreeComboBox.Location = new Point(8, 25);

            AutoScroll = true;
            this.ScrollControlIntoView(this);

            m_TreeComboBox.SelectedNodeChanged += new EventHandler(m_TreeComboBox_SelectedNodeChanged);

            // Root captions come from resource strings; their children are rebuilt on each
            // refresh.
            m_TreeNodeAlrinorSettings = new RALVONOTreeNode(ResObj.Instance.GetString("ID_ModuleLoadSaveDeleteSettings_AlrinorSettings"));
            m_TreeNodeUserSettings = new RALVONOTreeNode(ResObj.Instance.GetString("ID_ModuleLoadSaveDeleteSettings_UserSettings"));

            enablerTreeComboBox = new ScanDependentEnabler(m_TreeComboBox);

            m_TreeComboBox.MaxDropDownItem = m_MaxDropDownItems;
            // The factory root is added first, so it shows above the user root.
            m_TreeComboBox.Nodes.Add(m_TreeNodeAlrinorSettings);
            m_TreeComboBox.Nodes.Add(m_TreeNodeUserSettings);
            this.Controls.Add(m_TreeComboBox);

            // The first fill runs after the roots are in place, since the refresh clears and adds
            // to them.
            UpdateTreeComboSettings(string.Empty, true);
        }

        /// <summary>
        /// Rebuilds both roots from the files in the factory and user folders with the current
        /// mode's extension, selecting the entry named sCurrentSetting, with or without raising the
        /// selection event as bWithEvent says.
        /// </summary>
        protected void UpdateTreeComboSettings(string sCurrentSetting, bool bWithEvent)
        {
            // The roots are cleared before the license check, so in the free version both stay
            // empty.
            m_TreeNodeAlrinorSettings.Nodes.Clear();
            m_TreeNodeUserSettings.Nodes.Clear();

            if (CommonDataStructures.License.LicenseHelper.IsFreeVersion)
            {
				return;
			}
            // With no current name the factory root is selected quietly, which also drops any
            // previous leaf selection.
            if (sCurrentSetting == String.Empty)
                m_TreeComboBox.SelectedNodeWithoutEvent = m_TreeNodeAlrinorSettings;


			string suffix = (string) HWServerConnection.ServerStateNode_Root.Instance.Acquire.FilterSettingsDotExtension.Get();
            string settingsPath = m_IPSUserSettingsPath;
			string alrinorSettingsPath = (string)HWServerConnection.ServerStateNode_Root.Instance.Acquire.AlrinorFilterSettingsPath.Get();

            ELoadSaveMode currentMode = (ELoadSaveMode)(int)GUISubjectNode.Instance.LoadSaveMode.Get();
            if (currentMode == ELoadSaveMode.eLoadSaveSequentialSetting)
            {
				suffix = (string)HWServerConnection.ServerStateNode_Root.Instance.Acquire.SequentialDotExtension.Get();
            }

			// The server returns the file lists; each node's text and tag are the name without
			// extension.
			ArrayList alrinorFileList = HWServerConnection.ServerInterface.Instance().GetSettingFileNames(alrinorSettingsPath, suffix);
			ArrayList userFileList = HWServerConnection.ServerInterface.Instance().GetSettingFileNames(settingsPath,suffix);
            int iPos = 0;
                string name;
                TreeNode node;
            foreach (string file in alrinorFileList)
            {
                name = System.IO.Path.GetFileNameWithoutExtension(file);
                node = new TreeNode(name);
                node.Tag = name;
                m_TreeNodeAlrinorSettings.Nodes.Add(node);
                // If the same name exists in both folders, the user entry, added later, ends up
                // selected.
                if (name == sCurrentSetting)
                {
                    if (bWithEvent == true)
                        m_TreeComboBox.SelectedNode = node;
                    else
                        m_TreeComboBox.SelectedNodeWithoutEvent = node;
                }

                iPos++;
            }

            // User files go under the user root; this root is what the load and delete handlers
            // test to pick the user folder.
            foreach (string file in userFileList)
            {
                name = System.IO.Path.GetFileNameWithoutExtension(file);
                node = new TreeNode(name);
                node.Tag = name;
                m_TreeNodeUserSettings.Nodes.Add(node);
                if (name == sCurrentSetting)
                {
                    if (bWithEvent == true)
                        m_TreeComboBox.SelectedNode = node;
                    else
                        m_TreeComboBox.SelectedNodeWithoutEvent = node;
                }

                iPos++;
            }

            // Update the maximum drop down items just in case
            m_TreeComboBox.MaxDropDownItem = m_MaxDropDownItems;
        }

		/// <summary>
		/// Fills the flat combo with factory names followed by user names, each tagged with
		/// "_Alrinor" or "_User". It also records where the user entries start.
		/// </summary>
		protected void UpdateComboSettings(string sCurrentSetting, bool bWithEvent)
		{
			if (CommonDataStructures.License.LicenseHelper.IsFreeVersion)
            {
				return;
			}

			string suffix = (string) HWServerConnection.ServerStateNode_Root.Instance.Acquire.FilterSettingsDotExtension.Get();
			string settingsPath = m_IPSUserSettingsPath;
			string alrinorSettingsPath = (string)HWServerConnection.ServerStateNode_Root.Instance.Acquire.AlrinorFilterSettingsPath.Get();

			// The start index is reset first, so an empty user list leaves it at -1 and the
			// selection handler then loads every entry from the server's setting path.
			m_FirstIndexOfUserSettings = -1;            
			m_ComboSettings.SelectedIndexWithoutEvent = -1;
			m_ComboSettings.Text = "";
			m_ComboSettings.Items.Clear();
            ELoadSaveMode currentMode = (ELoadSaveMode)(int)GUISubjectNode.Instance.LoadSaveMode.Get();
            if (currentMode == ELoadSaveMode.eLoadSaveSequentialSetting)
            {
                suffix = (string)HWServerConnection.ServerStateNode_Root.Instance.Acquire.SequentialDotExtension.Get();
            }

			ArrayList alrinorFileList = HWServerConnection.ServerInterface.Instance().GetSettingFileNames(alrinorSettingsPath, suffix);
			ArrayList userFileList = HWServerConnection.ServerInterface.Instance().GetSettingFileNames(settingsPath,suffix);
            int iPos = 0;
            foreach (string file in alrinorFileList)
            {
                string name = System.IO.Path.GetFileNameWithoutExtension(file);
                name += @"_Alrinor";
                m_ComboSettings.Items.Add(name);
                if (name == sCurrentSetting)
                {
                    if (bWithEvent == true)
                        m_ComboSettings.SelectedIndex = iPos;
                    else
                        m_ComboSettings.SelectedIndexWithoutEvent = iPos;
                }

                iPos++;
            }

            // iPos now equals the number of factory entries, which is the index of the first user
            // entry; with 3 factory files it is 3.
            if (userFileList.Count > 0)
                m_FirstIndexOfUserSettings = iPos;			

			foreach (string file in userFileList)
			{
				string name = Path.GetFileNameWithoutExtension(file);
				name += @"_User";
				m_ComboSettings.Items.Add(name);
				if (name == sCurrentSetting)
				{
					if (bWithEvent == true)
						m_ComboSettings.SelectedIndex = iPos;
					else
						m_ComboSettings.SelectedIndexWithoutEvent = iPos;
				}

				iPos++;
			}
		}

		/// <summary>
		/// Creates the Save and Delete buttons with their click handlers and enablers; OnResize
		/// sets their positions and widths.
		/// </summary>
		protected void CreateButtonSave()
		{
			m_ButtonSave = new LMSButton();
			m_ButtonSave.Name = "m_ButtonSave";
			m_ButtonSave.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
			m_ButtonSave.FixButtonSize = ButtonSize.Normal;
			m_ButtonSave.Width = 90;
			m_ButtonSave.Text = ResObj.Instance.GetString("ID_ModuleIPSFileHandling_Save");
			m_ButtonSave.Visible = true;
			m_ButtonSave.Click += new EventHandler(m_ButtonSave_Click);        

			// Each enabler wraps its button right after creation and before it is added to the
			// panel.
			enablerButtonSave = new ScanDependentEnabler(m_ButtonSave);
			this.Controls.Add(m_ButtonSave);

			m_ButtonDelete = new LMSButton();
			m_ButtonDelete.Name = "m_ButtonDelete";
			m_ButtonDelete.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
			m_ButtonDelete.FixButtonSize = ButtonSize.Normal;
			m_ButtonDelete.Width = 90;
			m_ButtonDelete.Text = "Delete";
			m_ButtonDelete.Visible = true;
			m_ButtonDelete.Click += new EventHandler(m_ButtonDelete_Click);

			enablerButtonDelete = new ScanDependentEnabler(m_ButtonDelete);
            this.Controls.Add(m_ButtonDelete);
		}

        /// <summary>
        /// Sets the header caption and help page for the current load/save mode; any other mode
        /// leaves both as they are.
        /// </summary>
        protected void SetModuleText()
        {
            ELoadSaveMode currentMode = (ELoadSaveMode)(int)GUISubjectNode.Instance.LoadSaveMode.Get();

            // The single and sequential branches are separate tests, matching how the load, save
            // and delete handlers pick their commands.
            if (currentMode == ELoadSaveMode.eLoadSaveSingleSetting)
            {
                this.Text = ResObj.Instance.GetString("ID_ModuleInstrumentParamSettings_HeaderSingle");
                LinkHelp(@"DLG_acquire_load_save_single_setting.html");
            }
            if (currentMode == ELoadSaveMode.eLoadSaveSequentialSetting)
            {
                this.Text = ResObj.Instance.GetString("ID_ModuleInstrumentParamSettings_HeaderSeq");
                LinkHelp(@"DLG_acquire_load_save_sequential_setting.html");
            }
        }
		#endregion protected slots
    }
}
