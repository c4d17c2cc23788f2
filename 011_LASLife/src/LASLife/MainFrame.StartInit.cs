/*
 * Startup wiring for the main window. StartInit reads the cached module licenses, creates an
 * observer that is registered on many server and GUI subject nodes and reports to
 * OnUpdateObserver, then builds the menu, workflow bar, panels and splitter, loads per-user panel
 * assignments and publishes the available help languages. A license-changed event later reruns the
 * title and menu refreshes through OnLicense_Changed. User.config is read by LoadUserConfig and
 * written by SaveUserConfig as a Settings element holding a ControlPanel element whose PanelN
 * attributes store each panel's KeyName. Dispose releases windows, observer and services, then
 * shuts down the server, persistence, timer and application logic.
 */
using System;
using System.IO;
using System.Drawing;
using System.Diagnostics;
using System.ComponentModel;
using System.Windows.Forms;
using SoftwarePatterns;
using VelmeTro.GUI;
using GUISubject;
using LASLife.GUI;
using LMSRoutedInterfacesWrapper;
using HWServerConnection;
using GUISubject.Helper;
using System.Collections.Generic;
using MacroInterface;
using TaldeVel;
using ImageConversion ;
using CommonDataStructures.License;
using System.Xml;
using Quantification;


namespace LASLife 
{
    public sealed partial class MainFrame : System.Windows.Forms.Form, IMessageFilter, IMainApp
    {
		#region LMS - Patterns 
		#region fields
		#endregion // fields 

		#region construction / destruction 
		#endregion // construction / destruction 

		#region methods 
		#region private
		/// <summary>
		/// The order of steps matters: m_Observer must exist before CheckIfProductCodeIsELF and
		/// LoadUserConfig run, because both call m_Observer.Update().
		/// </summary>
		private void StartInit()
		{
            this.AutoScaleMode = AutoScaleMode.Font;
            //License
            m_LiveDataModeLicense = LMSLicense.GetCachedLicense(ProductCodes.LDM_ONLY_MODULE); 
            // Each product module license is read from the cache once and kept in its own field
            // for later checks.
            m_FRAPLicense = LMSLicense.GetCachedLicense(ProductCodes.FRAP_MODULE);
            m_FRETLicense = LMSLicense.GetCachedLicense(ProductCodes.FRET_MODULE);
            m_EFICLicense = LMSLicense.GetCachedLicense(ProductCodes.EFIC_MODULE);
            m_SMD_FCS_License = LMSLicense.GetCachedLicense(ProductCodes.SMD_FCS_MODULE);
            m_SMD_FLIM_License = LMSLicense.GetCachedLicense(ProductCodes.SMD_FLIM_MODULE);
            m_WellPlateLicense = LMSLicense.GetCachedLicense(ProductCodes.WELLPLATESCREENING_MODULE);
            m_WellPlateLicense2 = LMSLicense.GetCachedLicense(ProductCodes.WELLPLATE_MODULE);
            m_ElectrophysiologyLicense = LMSLicense.GetCachedLicense(ProductCodes.ELECRTOPHYSIOLOGY_MODULE);
            m_ElectrophysiologyWFLicense = LMSLicense.GetCachedLicense(ProductCodes.ELECRTOPHYSIOLOGY_WF_MODULE);
            m_GISTLicense = LMSLicense.GetCachedLicense(ProductCodes.GIST_MODULE);
			
            //Observer
            m_Observer = SubjectManager.CreateObserver("MainFrame");
            // OnUpdateObserver receives the change notifications for every node registered below.
            m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver); 
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentType);
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ATL.ATLMode);
            m_Observer.Register(GUISubjectNode.Instance.IsOneMonitorSolution);
            m_Observer.Register(GUISubjectNode.Instance.SecondMonitorSystem);
            m_Observer.Register(GUISubjectNode.Instance.DisableAllFrames);
            m_Observer.Register(GUISubjectNode.Instance.DisableImageWindow);
            m_Observer.Register(GUISubjectNode.Instance.DisableMainFrame);
            m_Observer.Register(GUISubjectNode.Instance.NeedSplitterControl);
            m_Observer.Register(GUISubjectNode.Instance.SplitterState);
            m_Observer.Register(m_ExpTreeSubject.HighlightedElementID);
            m_Observer.Register(m_ExpTreeSubject.FileOperation);
            m_Observer.Register(m_serverState.Acquire.ScanState);
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FRAP.CanDoFRAP);
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FRAP.CanDoCellManipulation);
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FRAP_XT.CanDoFRAP_XT);
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FRET_AB.CanDoFRET_AB);
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FRET_SE.CanDoFRET_SE);
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FCS.IsFCSActive);
            m_Observer.Register(ServerStateNode_Root.Instance.Confocal.LaserList.WaitingForReachOutputPowerDev);//For laserLoading
            m_Observer.Register(ServerStateNode_Root.Instance.Confocal.LaserList.WaitingForReachOutputWaveLength);//For laserLoading
            m_Observer.Register(ServerStateNode_Root.Instance.Confocal.LaserList.WaitingForGlobalCalibration);//For laserLoading
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.WellPlateScreening.IsWellPlateScreeningActive);
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.WellPlateScreening.CanDoWellPlateScreening);
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ATL.CanDoEP);
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ATL.CanDoLDM);
            m_Observer.Register(GUISubjectNode.Instance.WorkflowBar);
            m_Observer.Register(GUISubjectNode.Instance.IsFCSwizard);
            m_Observer.Register(GUISubjectNode.Instance.IsFFLIMwizard);
            m_Observer.Register(GUISubjectNode.Instance.IsProductCodeELF);
            m_Observer.Register(GUISubjectNode.Instance.IsAF6000EWithoutLicense);
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.CanDoChangeOnIdleOrPrepare);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Camera.Format.IsRoiEnabled);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Camera.Format.RoiLeftHightX);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Camera.Format.RoiLeftHightY);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Camera.Format.RoiRightButtomX);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Camera.Format.RoiRightButtomY);
            m_Observer.Register(GUISubjectNode.Instance.ZCompensationDialogVisible);
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.AutoExporterDLLState);
            m_Observer.Register(GUISubjectNode.Instance.MPDedicated);
			m_Observer.Register(GUISubject.Commands.Command_ImageIO.IOThreadSubjectNode.IsOperationInProgress);
			m_Observer.Register(GUISubject.Commands.Command_ImageIO.IOThreadSubjectNode.OperationQue);
            // These two checks run after the observer is set up. CheckIfProductCodeIsELF ends with
            // m_Observer.Update(), so moving it above the registrations would miss the nodes
            // registered later.
            CheckCanDoEphys();
            CheckIfProductCodeIsELF();

			CreateMainMenu();	// Create Main-Menu
			CreateWorkflowBar(); //Create Workflow-Bar
            CreatePanels();	// Create Docked Panels
            Closing += new CancelEventHandler(MainFrame_Closing);	// because panels are created ...
            
			CreateCollapsibleSplitter();
			ResetName();
			// subscribe license changed event
			PostMessage_LicenseChanged.GetHandler().Event += new PostMessageChangeHandler(OnLicense_Changed);
            // Runs after the menus and panels exist and before the user config is applied.
            GUIManager.Instance().TriggerModulesUpdate();
            // Loads the saved panel key assignments from User.config and pushes them through the
            // observer.
            LoadUserConfig();
            UpdateMenuStatusText();
            CheckMPDedicated();

			EnumHelpLanguages();
		}

		/// <summary>
		/// Collects the paths of the user help files (.chm) that exist for each eHelpLanguage value
		/// and stores them in HelpLanguageList. If the help directory does not exist, it returns
		/// early and leaves the list unchanged.
		/// </summary>
		internal void EnumHelpLanguages()
		{
			try
			{
				string dir = CommonDataStructures.AppEnvironment.GetHelpDataPath();
				if (!Directory.Exists(dir))
					return;

				string[] files = Directory.GetFiles(dir, "*.chm");
				// Only under a debugger, and only when the help directory has no .chm files, the
				// search switches to a directory relative to the executable.
				if (files.Length == 0 && Debugger.IsAttached)
				{
					dir = CommonDataStructures.AppEnvironment.GetExePath() + @"\..\..\Help\UserHelp ASMDW\";
				}
				List<string> helpFiles = new List<string>();
				foreach (CommonDataStructures.eHelpLanguage l in System.Enum.GetValues(typeof(CommonDataStructures.eHelpLanguage)))
				{
					string languageName = CommonDataStructures.AppEnvironment.GetLanguageName((int)l);
					// A file is listed only if it is present. For example, if files exist for just
					// two languages, the list holds two paths in enum order.
					if (File.Exists(dir + @"\" + CommonDataStructures.AppEnvironment.GetUserHelpFileName((int)l)))
					{
						helpFiles.Add(dir + @"\" + CommonDataStructures.AppEnvironment.GetUserHelpFileName((int)l));
					}
				}
				GUISubjectNode.Instance.HelpLanguageList.Set(helpFiles.ToArray());
			}
			catch (Exception ex)
			{
				// Any exception is traced and swallowed, so startup continues and the help list
				// keeps its previous value.
				DebugTracer debugTraceOut = new DebugTracer();
				debugTraceOut.Write(ex);
				debugTraceOut.Trace();
			}
		}

        /// <summary>
        /// Sets MPDedicated to true only when GetDetectionUnits(true) returns no units and the
        /// system can do confocal. On an exception the flag keeps its old value.
        /// </summary>
        internal void CheckMPDedicated()
       {
            try
            {
                GUISubjectNode.Instance.MPDedicated.Value = DetectorHelper.GetDetectionUnits(true).Count == 0 && ServerStateNode_Root.Instance.Confocal.CanDoConfocal.Value;
                
            }
            catch (Exception ex)
            {

                DebugTracer debugTraceOut = new DebugTracer();
                debugTraceOut.Write(ex);
                debugTraceOut.Trace();
            }
        }

        void CheckCanDoEphys()
        {
            // This call has no try block, so an exception here propagates out of StartInit.
            GUISubjectNode.Instance.ElectroPhysiologyCanDoMode.Value = MacroInterface.LDMHelper.CanDoEphys();
        }
       
        /// <summary>
        /// Reads User.config and, only when a panel box is present, gives panel i the KeyName
        /// stored in the attribute "Panel"+i. Panels without a matching attribute keep their
        /// current key. For example, with Count 3 and attributes Panel0 and Panel2, panels 0 and 2
        /// change and panel 1 stays as it is.
        /// </summary>
        private void LoadUserConfig()
        {
            try
            {
                XmlDocument OpenDoc = new XmlDocument();
                OpenDoc.Load(CommonDataStructures.AppEnvironment.GetUserDataPath() + @"\User.config");
                if (ServerStateNode_Root.Instance.Confocal.PanelBox.CanDoPanelBox.Value)
                {
                    // The XmlNodeList indexer returns null when there is no ControlPanel element,
                    // so this check skips files that lack one.
                    if (OpenDoc.GetElementsByTagName("ControlPanel")[0] != null)
                    {
                        for (int i = 0; i < ServerStateNode_Root.Instance.Confocal.PanelBox.Count; i++)
                        {
                            if (OpenDoc.GetElementsByTagName("ControlPanel")[0].Attributes["Panel" + i.ToString()] != null)
                            {
                                (ServerStateNode_Root.Instance.Confocal.PanelBox[i] as ServerStateNode_Panel).KeyName.Value =
                                    OpenDoc.GetElementsByTagName("ControlPanel")[0].Attributes["Panel" + i.ToString()].Value;
                            }
                        }
                        // Notifies observers only after all panels are assigned. When there is no
                        // panel box, the success path makes no update call.
                        this.m_Observer.Update();
                    }
                }
                OpenDoc = null;
            }
            catch (Exception e)
            {
                String errorMessage = @"Error while reading '" + CommonDataStructures.AppEnvironment.GetUserDataPath() + @"\User.config'";
                DebugSystem.Trace(errorMessage);
                DebugSystem.Trace(e.ToString());
                System.Console.WriteLine(errorMessage);
                // A missing or malformed file still triggers an observer update, so the GUI
                // refreshes with the current panel state.
                this.m_Observer.Update();
            }
        }

        /// <summary>
        /// Overwrites User.config with a new Settings root. If no panel box is present, the file
        /// holds only an empty Settings element, and any earlier panel assignments are lost. The
        /// PanelN attribute names match the ones LoadUserConfig reads.
        /// </summary>
        private void SaveUserConfig()
        {
            try
            {
                XmlDocument WriteDoc = new XmlDocument();

                XmlElement SettingsNode = WriteDoc.CreateElement("Settings");
                WriteDoc.AppendChild(SettingsNode);

                if (ServerStateNode_Root.Instance.Confocal.PanelBox.CanDoPanelBox.Value)
                {
                    XmlElement CpNode = WriteDoc.CreateElement("ControlPanel");
                    SettingsNode.AppendChild(CpNode);
                    for (int i = 0; i < ServerStateNode_Root.Instance.Confocal.PanelBox.Count; i++)
                    {
                        // One attribute is written per panel index from 0 to Count-1.
                        CpNode.SetAttribute("Panel" + i.ToString(), (ServerStateNode_Root.Instance.Confocal.PanelBox[i] as ServerStateNode_Panel).KeyName.Value);
                    }
                }

                WriteDoc.Save(CommonDataStructures.AppEnvironment.GetUserDataPath() + @"\User.config");

                WriteDoc = null;
            }
            catch (Exception e)
            {
                // Write errors are traced and printed but not rethrown, so closing is not blocked.
                String errorMessage = @"Error while writing '" + CommonDataStructures.AppEnvironment.GetUserDataPath() + @"\User.config'";
                DebugSystem.Trace(errorMessage);
                DebugSystem.Trace(e.ToString());
                System.Console.WriteLine(errorMessage);
            } 
        }        

        public VelmeTro.GUI.RALVONOPanel WizardPanel
        {
            get
            {
                return m_WizardPanel;
            }
        }

        private void CheckLMSMatrix()
        {

        }
        /// <summary>
        /// Reruns every state that depends on licenses: the ELF flag, the window title, and the
        /// enabled states of the scan drop-down, the file menu and the system menu.
        /// </summary>
        private void OnLicense_Changed(object source, PostMessageArgs Args)
		{
            CheckIfProductCodeIsELF();
			ResetName();			
			SetAppDropDownScanEnabledStates();
			SetFileMenuEnabledStates();
            UpdateSystemMenu();
		}

        /// <summary>
        /// Check if product code is elf
        /// </summary>
        private void CheckIfProductCodeIsELF()
        {
            // isElf ends up true only when the 6000 license is not valid, an ELF product code is
            // available, and the ELF upgrade code is not available. In every other case the flag
            // is set to false.
            bool isElf = false;
            // first check for 6000 - here we want elf off!
            LMSLicense license6000 = LMSLicense.GetCachedLicense(ProductCodes.ALRINOR_6000);
            if (!license6000.IsValid())
            {
                // now check irgendwas with elf
                if (m_HelpLicense.CheckProductCodeAvailableELF())
                {
                    isElf = !m_HelpLicense.CheckProductCodeAvailableUpgradeELF();
                }
            }
            GUISubjectNode.Instance.IsProductCodeELF.Set(isElf);
           
            // Publishes the new IsProductCodeELF value to registered observers right away.
            m_Observer.Update();
        }
		
		/// <summary>
		/// Builds the window title from the license and debug switches. For example, a licensed
		/// build that is not in beta or service mode and lacks the minimal base license gets "LAS
		/// AF - NO LICENSE!". In beta mode the service and no-license suffixes are never added.
		/// </summary>
		private void ResetName()
		{
			if (LicenseHelper.IsFreeVersion)
			{
				Text = "LAS AF Lite";
			}
			else
			{
				Text = "LAS AF";

			}
			if (DebugSwitches.bBetaMode)
			{
				if (LicenseHelper.IsFreeVersion)
				{
					Text += " Release Candidate";
				}
				else
				{
					Text += " BETA VERSION!";
				}
			}
			else
			{
                if (DebugSwitches.bServiceMode)
                {
                    Text += " Service Mode";
                }

                if (!BaseLicenseHelper.HasMinimalBaseLicense() && !LicenseHelper.IsFreeVersion)
                {
					Text += " - NO LICENSE!";
				}
			}

			// Keeps a copy of the composed title in m_viewerTitle.
			m_viewerTitle = Text;      
		}
		#endregion	// private
		
		#region public

		// explicit IBase implementation
		#region IBase
		#endregion	// IBase
		#endregion
		#endregion // methods 
		#endregion // LMS Pattern
		
		#region ViewerFrame protected Methods
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
            // The pause window manager and the observer are disposed on both paths, whether or not
            // disposing is true.
            if (m_InSeriesPauseWindowManager != null) m_InSeriesPauseWindowManager.Dispose();
            m_InSeriesPauseWindowManager = null;
			if( m_Observer != null ) m_Observer.Dispose(); 

			if( disposing )
			{
                // Managed members are released only when disposing is true.
                if (m_ImplMainApp != null) m_ImplMainApp.Dispose();
                m_ImplMainApp = null ;
                if (macroServer != null) macroServer.Dispose();
				if (components != null) 
				{
					components.Dispose();
				}
			}
			// The steps after base.Dispose run on both dispose paths. The hardware server is
			// disposed only for non-free versions, then persistent data, the quantification timer
			// and the application logic instance are shut down.
			base.Dispose( disposing );

            if (!LicenseHelper.IsFreeVersion)
            {
                ServerInterface.Instance().Dispose();
            }
            GC.Collect();
            PersistentDataManager.Exit();
            PostMessage_QuantificationTimer.SwitchTimerOff();
            ApplicationLogic.DeleteInstance();

		}
		#endregion
    }
}
