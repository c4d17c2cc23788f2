/*
 * Builds and refreshes the main window's menu bar: the File and Help menus, an optional Service
 * menu, and the application drop-down commands that switch between acquisition modes.
 * CreateMainMenu runs once to put every entry in place, attach its click handler and set its
 * starting state from server and GUI state nodes and debug switches. It ends by calling
 * UpdateSystemMenu, which chains into UpdateAppDropDown. Those two, and UpdateMruMenuList, read
 * current state again and can be called later to re-sync checks, captions and the recent-file
 * entries. The click handlers here flip GUI flags or start a block run, then push the change
 * through an observer or subject update.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using CommonDataStructures;
using CommonDataStructures.License;
using GUISubject;
using HWServerConnection;
using VelmeTro.SubControls;
using ResLibrary;
using SoftwarePatterns;
using BRABETIX;

namespace LASLife
{

    public sealed partial class MainFrame : Form, IMessageFilter, LMSRoutedInterfacesWrapper.IMainApp

    {

        /// <summary>
        /// Adds a "Show Wizard" entry to the Service menu, but only when both debug and service
        /// mode are on. It has one sub-entry for every value of EATLUIMode. Each sub-entry's Tag is
        /// the boxed enum value itself, not an int as in CreateMainMenu, and all of them share
        /// OnAppDropDownClicked. Because CreateMainMenu calls this before it fills the Service
        /// menu, the entry comes first there.
        /// </summary>
        void FreeTheWizards()
        {
            if (DebugSwitches.bDebugMode && DebugSwitches.bServiceMode)
            {
                MenuCommand TestWizards = new MenuCommand();
                TestWizards.Text = "Show Wizard";

                // Enum.GetValues yields every declared member, so the sub-menu grows by itself
                // when a mode is added to the enum.
                foreach (EATLUIMode wizard in Enum.GetValues(typeof(EATLUIMode)))
                {
                    AppDropDownCommand menuCommand = new VelmeTro.SubControls.AppDropDownCommand();
                    menuCommand.Tag = wizard;
                    menuCommand.Text = wizard.ToString();
                    menuCommand.Click += new EventHandler(OnAppDropDownClicked);
                    TestWizards.MenuCommands.Add(menuCommand);
                }
                menuService.MenuCommands.Add(TestWizards);
            }
        }

        /// <summary>
        /// Adds a debug and service mode entry that toggles the zoom stabilization test flag on
        /// each click.
        /// </summary>
        void ZoomStabilizationTest()
        {
            if (DebugSwitches.bDebugMode && DebugSwitches.bServiceMode)
            {
                MenuCommand observerMenuCommand = new MenuCommand()
                {
                    Text = "Test ZoomStabilization Window"
                };
                observerMenuCommand.Click += delegate(object o, EventArgs e)
                {
                    GUISubjectNode.Instance.GUITestEntryZoomStabilizationInProgress.Value
                    = !GUISubjectNode.Instance.GUITestEntryZoomStabilizationInProgress.Value;
                    // The flag change only reaches its observers once SubjectManager.Update runs,
                    // so the window follows the toggle right away.
                    SubjectManager.Update();
                };
                menuService.MenuCommands.Add(observerMenuCommand);
            }
        }

        /// <summary>
        /// Builds every menu once, in a fixed order. The test entries are added first so they lead
        /// the Service menu, and tags are set before the enabled states are computed. The File menu
        /// must hold its two separators before UpdateMruMenuList runs. The final calls to
        /// UpdateSystemMenu and UpdateAppDropDown set checks and captions from the current server
        /// state.
        /// </summary>
        void CreateMainMenu()
        {
            FreeTheWizards();
            ZoomStabilizationTest();

            lmsMainMenu1.Commands.Add(m_AppDropDownCommand_LDM);

            // These tags are what UpdateAppDropDown compares, as ints, against the current ATL
            // mode to decide which command is marked running. EP and CamEP share the
            // electrophysiology mode, so any of the two that is in the Commands list is marked
            // running together with the other.
            m_AppDropDownCommand_System.Tag = (int)EATLUIMode.eATLUIModeOff;
            m_AppDropDownCommand_LDM.Tag = (int)EATLUIMode.eATLUIModeATL;
            m_AppDropDownCommand_FRAP.Tag = (int)EATLUIMode.eATLUIModeWizardFRAP;
            m_AppDropDownCommand_FRAP_XT.Tag = (int)EATLUIMode.eATLUIModeWizardFRAP_XT;
            m_AppDropDownCommand_FRET_AB.Tag = (int)EATLUIMode.eATLUIModeWizardFRET_AB;
            m_AppDropDownCommand_FRET_SE.Tag = (int)EATLUIMode.eATLUIModeWizardFRET_SE;
            m_AppDropDownCommand_EP.Tag = (int)EATLUIMode.eATLUIModeElectroPhysiology;
            m_AppDropDownCommand_CamEP.Tag = (int)EATLUIMode.eATLUIModeElectroPhysiology;
            m_AppDropDownCommand_FCSPico.Tag = (int)EATLUIMode.eATLUIModeWizardFCS;
            m_AppDropDownCommand_FLIM.Tag = (int)EATLUIMode.eATLUIModeWizardFLIM;
            m_AppDropDownCommand_FCS.Tag = UIWizards.FCS;
            m_AppDropDownCommand_EFIC.Tag = UIWizards.EFIC;
            m_AppDropDownCommand_AF6000E.Tag = UIWizards.AF6000E;
            m_AppDropDownCommand_WellPlateScreening.Tag = (int)EATLUIMode.eAUM_WellPlateScreening;
            m_AppDropDownCommand_MatrixScreener.Tag = (int)EATLUIMode.eMatrixScreenerMode;
            m_AppDropDownCommand_CellManipulation.Tag = (int)EATLUIMode.eAUM_PGI;
            m_AppDropDownCommand_GIST.Tag = (int)EATLUIMode.GIST;

            // Runs only after every tag above has been assigned.
            SetAppDropDownScanEnabledStates();

            lmsMainMenu1.MenuCommands.AddRange(new VelmeTro.SubControls.MenuCommand[] { menuFile });
            lmsMainMenu1.MenuCommands.Add(menuHelp);
            // The Service menu is filled further down in any case, but it only appears on the menu
            // bar in service mode.
            if (DebugSwitches.bServiceMode)
            {
                lmsMainMenu1.MenuCommands.Add(menuService);
            }

            //
            // File Menu
            //
            menuFile.Description = "MenuItem";
            // menuSeperator is listed twice on purpose: the slot between its two occurrences is
            // where UpdateMruMenuList keeps the recent-file entries. Menu state: New, Open, Close,
            // Export, Print, PrintSetup, PrintPreview, separator (index 7), separator (index 8),
            // Exit.
            menuFile.MenuCommands.AddRange(new MenuCommand[] {
            menuNew,
            menuOpen,
            menuClose,
            menuExport,
            menuPrint,
            menuPrintSetup,
            menuPrintPreview,
            menuSeperator,
            menuSeperator,
            menuExit
            });

            String sSearchStrategy = AppEnvironment.EvalDiversionFile();
            // The USB log-off entry is added only when the search strategy text equals the
            // AutoSearch enum name. It is inserted at Count - 1, which is just before Exit, the
            // last entry at that point.
            if (sSearchStrategy.CompareTo(CommonDataStructures.AppSettings.UpdateAppSettings.SearchModeEnum.AutoSearch.ToString()) == 0)
            {
                menuFile.MenuCommands.Insert(menuFile.MenuCommands.Count - 1, menuLogOffUSBUser);
            }
            menuFile.Text = "File";

            // MenuNew
            menuNew.Description = "MenuItem";
            menuNew.Shortcut = Shortcut.CtrlN;
            menuNew.Text = "New Experiment";
            menuNew.Click += new EventHandler(menuNew_Click);

            // MenuOpen
            menuOpen.Description = "MenuItem";
            menuOpen.Shortcut = Shortcut.CtrlO;
            menuOpen.Text = "Open Experiment...";
            menuOpen.Click += new EventHandler(menuOpen_Click);

            //
            // MenuClose
            //
            menuClose.Description = "MenuItem";
            menuClose.Text = "Close";
            // Close and Export start disabled.
            menuClose.Enabled = false;
            menuClose.Click += new EventHandler(menuClose_Click);

            //
            // MenuExport
            //
            menuExport.Description = "MenuItem";
            menuExport.Text = "Export";
            menuExport.Enabled = false;
            menuExport.MenuCommands.AddRange(new VelmeTro.SubControls.MenuCommand[] {
            menuExportTiff,
            menuExportJpeg,
            menuExportAvi,
            menuExportQuickTime,
            menuExportDataExporter});

            // MenuExportTiff
            menuExportTiff.Description = "MenuItem";
            menuExportTiff.Text = "as TIFF...";
            menuExportTiff.Click += new EventHandler(menuExportTiff_Click);

            // MenuExportJpeg
            menuExportJpeg.Description = "MenuItem";
            menuExportJpeg.Text = "as JPEG...";
            menuExportJpeg.Click += new EventHandler(menuExportJpeg_Click);

            // MenuExportAvi
            menuExportAvi.Description = "MenuItem";
            menuExportAvi.Text = "as AVI...";
            menuExportAvi.Click += new EventHandler(menuExportAvi_Click);

            // MenuQuickTime
            menuExportQuickTime.Description = "MenuItem";
            // Without QuickTime the entry stays visible with an explanatory caption, is disabled
            // and gets no click handler.
            if (ImageConversion.QuickTimeExportFilter.isQuickTimeAvailable())
            {
                menuExportQuickTime.Text = "As QuickTime...";
                menuExportQuickTime.Click += new EventHandler(menuExportQt_Click);
            }
            else
            {
                menuExportQuickTime.Text = "As QuickTime... (no QuickTime installed)";
                menuExportQuickTime.Enabled = false;
            }

            // MenuDataExporter
            menuExportDataExporter.Description = "MenuItem";
            // The handler is attached in both branches, but the entry is hidden and disabled
            // unless the data exporter DLL state is true.
            menuExportDataExporter.Click += new EventHandler(menuExportDataExporter_Click);

            if (ServerStateNode_Root.Instance.Acquire.AutoExporterDLLState.Value)
            {
                menuExportDataExporter.Text = "With Data Exporter...";
                menuExportDataExporter.Visible = true;
                menuExportDataExporter.Enabled = true;
            }
            else
            {
                menuExportDataExporter.Text = "With Data Exporter... (Data Exporter not active)";
                menuExportDataExporter.Visible = false;
                menuExportDataExporter.Enabled = false;
            }

            // MenuPrint
            menuPrint.Description = "MenuItem";
            menuPrint.Text = "Print";
            menuPrint.Click += new EventHandler(menuPrint_Click);

            // MenuPrintPreview
            menuPrintPreview.Description = "MenuItem";
            menuPrintPreview.Text = "Print Preview";
            menuPrintPreview.Click += new EventHandler(menuPrintPreview_Click);

            // MenuPrintSetup
            menuPrintSetup.Description = "MenuItem";
            menuPrintSetup.Text = "Print Setup";
            menuPrintSetup.Click += new EventHandler(menuPrintSetup_Click);

            // MenuSeperator
            menuSeperator.Description = "MenuItem";
            menuSeperator.Text = "-";

            // Must follow the AddRange above, because the recent-file slot is found by locating
            // menuSeperator inside menuFile.
            UpdateMruMenuList();

            //MenuLogOff
            menuLogOff.Description = "MenuItem";
            menuLogOff.Text = "Log Off";
            menuLogOff.Click += new EventHandler(menuLogOff_Click);

            //MenuLogOffUSB
            menuLogOffUSBUser.Description = "MenuItem";
            menuLogOffUSBUser.Click += new EventHandler(menuLogOffUSBUser_Click);
            UpdateUSBDriveMenu();

            // MenuExit
            menuExit.Description = "MenuItem";
            menuExit.Text = "Exit";
            menuExit.Click += new EventHandler(menuExit_Click);

            //
            // Help Menu
            //
            menuHelp.Description = "MenuItem";
            // The Help menu uses a second separator object, menuSeparator (different spelling),
            // listed twice to fence off the error report entry.
            menuHelp.MenuCommands.AddRange(new VelmeTro.SubControls.MenuCommand[] {
            menuContents,
            menuIndex,
            menuSearch,
            menuSeparator,
            menuCreateErrorReport,
            menuSeparator,
            menuAbout});
            menuHelp.Text = "Help";

            // MenuContents
            menuContents.Description = "MenuItem";
            menuContents.Text = "Contents";
            menuContents.Shortcut = Shortcut.CtrlF1;
            menuContents.Click += new EventHandler(menuContents_Click);
            menuContents.Enabled = true;


            // MenuIndex
            menuIndex.Description = "MenuItem";
            menuIndex.Text = "Index";
            menuIndex.Shortcut = Shortcut.CtrlF2;
            menuIndex.Click += new EventHandler(menuIndex_Click);
            menuIndex.Enabled = true;

            // MenuSearch
            menuSearch.Description = "MenuItem";
            menuSearch.Text = "Search";
            menuSearch.Shortcut = Shortcut.CtrlF3;
            menuSearch.Click += new EventHandler(menuSearch_Click);
            menuSearch.Enabled = true;

            // MenuSeparator
            menuSeparator.Description = "MenuItem";
            menuSeparator.Text = "-";
            menuSeparator.Enabled = true;


            // MenuAbout
            menuAbout.Description = "MenuItem";
            menuAbout.Text = "About";
            menuAbout.Click += new EventHandler(menuAbout_Click);

            // MenuCreateErrorReport
            menuCreateErrorReport.Description = "MenuItem";
            menuCreateErrorReport.Text = "Create Error Report";
            menuCreateErrorReport.Click += new EventHandler(menuCreateErrorReport_Click);

            // MenuSystem
            menuSystem.Description = "MenuItem";
            menuSystem.MenuCommands.AddRange(new VelmeTro.SubControls.MenuCommand[] { menuSystemConfocal, menuSystemWidefield, menuSystemQuasar });
            menuSystem.Text = "System";

            // MenuSystemConfocal
            menuSystemConfocal.Description = "MenuItem";
            // The confocal and widefield entries carry EDataSource values as int tags, while the
            // Quasar entry below carries an ESystemType value. The captions come from resource
            // strings keyed by the enum member's name.
            menuSystemConfocal.Tag = (int)BRABETIX.EDataSource.eDataSourceConfocal;
            menuSystemConfocal.Text = ResObj.Instance.GetString(((EDataSource)menuSystemConfocal.Tag).ToString());
            menuSystemConfocal.Click += new EventHandler(OnSystemMenuClicked);
            // Each system entry is enabled from the server's capability flag. Quasar reuses the
            // confocal capability.
            menuSystemConfocal.Enabled = (bool)ServerStateNode_Root.Instance.Confocal.CanDoConfocal.Get();

            // MenuSystemWidefield
            menuSystemWidefield.Description = "MenuItem";
            menuSystemWidefield.Tag = (int)EDataSource.eDataSourceCamera;
            menuSystemWidefield.Text = ResObj.Instance.GetString(((EDataSource)menuSystemWidefield.Tag).ToString());
            menuSystemWidefield.Click += new EventHandler(OnSystemMenuClicked);
            menuSystemWidefield.Enabled = (bool)ServerStateNode_Root.Instance.Camera.CanDoCamera.Get();

            //QuasarSystemType
            menuSystemQuasar.Description = "MenuItem";
            menuSystemQuasar.Tag = (int)ESystemType.eQUASAR;
            menuSystemQuasar.Text = ResObj.Instance.GetString(((ESystemType)menuSystemQuasar.Tag).ToString());
            menuSystemQuasar.Click += new EventHandler(OnSystemMenuClicked);
            menuSystemQuasar.Enabled = (bool)ServerStateNode_Root.Instance.Confocal.CanDoConfocal.Get();

            // MenuTrace
            menuTrace.Description = "MenuItem";
            menuTrace.MenuCommands.AddRange(new VelmeTro.SubControls.MenuCommand[] { menuTraceInitialization, menuTraceUpdating, menuTraceEntryValues });
            menuTrace.Text = "DebugTracing";

            //MenuInitialization
            menuTraceInitialization.Checked = DebugSwitches.bInitialization;
            menuTraceInitialization.Description = "MenuItem";
            menuTraceInitialization.Text = "Initialization";
            menuTraceInitialization.Click += new EventHandler(menuTraceInitialization_Click);

            // MenuTraceUpdating
            menuTraceUpdating.Checked = DebugSwitches.bUpdating;
            menuTraceUpdating.Description = "MenuItem";
            menuTraceUpdating.Text = "Updating";
            menuTraceUpdating.Click += new EventHandler(menuTraceUpdating_Click);

            //MenuTraceEntryValues
            menuTraceEntryValues.Checked = DebugSwitches.bEntryValues;
            menuTraceEntryValues.Description = "MenuItem";
            menuTraceEntryValues.Text = "Entry Values";
            menuTraceEntryValues.Click += new EventHandler(menuTraceEntryValues_Click);

            //MenuMonitor
            menuMonitor.Description = "Toggle between one and second monitor system";
            menuMonitor.Text = "One/Two Monitors";
            menuMonitor.Click += new EventHandler(menuMonitor_Click);

            //ShowLayeredShadow
            menuAllowLayeredShadow.Checked = true;
            menuAllowLayeredShadow.Description = "MenuItem";
            menuAllowLayeredShadow.Text = "Toggle Menu Shadow";
            menuAllowLayeredShadow.Click += new EventHandler(menuAllowLayeredShadow_Click);

            //ShowHWServer
            menuHWServerVisible.Checked = false;
            menuHWServerVisible.Description = "MenuItem";
            menuHWServerVisible.Text = "LCS Visible";
            menuHWServerVisible.Click += new EventHandler(menuHWServerVisible_Click);

            // GUI RenderStyle
            menuGUIRenderStyle.Checked = false;
            menuGUIRenderStyle.Description = "MenuItem";
            menuGUIRenderStyle.Text = "Switch RenderStyle";
            menuGUIRenderStyle.Click += new EventHandler(menuGUIRenderStyle_Click);


            menuShowFrap.Checked = false;
            menuShowFrap.Description = "MenuItem";
            menuShowFrap.Text = "Show FRAP";
            menuShowFrap.Click += new EventHandler(menuShowFrap_Click);

            // MenuCalibrationDialog
            menuCalibrationDialog.Checked = false;
            menuCalibrationDialog.Description = "MenuItem";
            menuCalibrationDialog.Text = "Camera Calibration";
            menuCalibrationDialog.Click += new EventHandler(menuCalibrationDialog_Click);

            // MenuSubjectManagerAnalyse
            menuSubjectManagerAnalyse.Checked = false;
            menuSubjectManagerAnalyse.Description = "MenuItem";
            menuSubjectManagerAnalyse.Text = "Subject Manager Analyse";
            menuSubjectManagerAnalyse.Click += new EventHandler(menuSubjectManagerAnalyse_Click);

            // Menu3dAcquisitionWizard
            menu3dAcquisitionWizard.Checked = false;
            menu3dAcquisitionWizard.Description = "MenuItem";
            menu3dAcquisitionWizard.Text = "Destructive 3D Wizard";
            menu3dAcquisitionWizard.Click += new EventHandler(menu3dAcquisitionWizard_Click);

            // MenuATLFRAP
            menuATLFRAP.Checked = false;
            menuATLFRAP.Description = "MenuItem";
            menuATLFRAP.Text = "ATL Frap Test";
            menuATLFRAP.Click += new EventHandler(menuATLFRAP_Click);

            // MenuATLSaveBlock
            if (Debugger.IsAttached)
            {

                menuATLSaveBlock.Description = "MenuItem";
                menuATLSaveBlock.Shortcut = Shortcut.CtrlShiftS;
                menuATLSaveBlock.Text = "Save Current Block...";
                menuATLSaveBlock.Click += new EventHandler(menuATLSaveBlock_Click);
            }

            menuCrashTest.Checked = false;
            menuCrashTest.Description = "MenuItem";
            menuCrashTest.Text = "Crash Test";
            menuCrashTest.Click += new EventHandler(menuCrashTest_Click);

            // AutoFocus
            menuStartBestFocus.Checked = false;
            menuStartBestFocus.Description = "MenuItem";
            menuStartBestFocus.Text = "Start Best Focus";
            menuStartBestFocus.Click += new EventHandler(menuStartBestFocus_Click);

            // Report
            menuReport.Checked = false;
            menuReport.Description = "MenuItem";
            menuReport.Text = "Report";
            menuReport.Click += new EventHandler(menuReport_Click);

            menuDebugTestForm.Checked = false;
            menuDebugTestForm.Description = "MenuItem";
            menuDebugTestForm.Text = "Debug Test Form";
            menuDebugTestForm.Click += new EventHandler(menuDebugTestForm_Click);

            // EPStart
            menuEP.Checked = false;
            menuEP.Description = "MenuItem";
            menuEP.Text = "EP Start MainRecord";
            menuEP.Click += new EventHandler(menuEP_Click);

            // LightPathOptions
            menuLightPathOptions_UseDebugLightOptions.Checked = false;
            menuLightPathOptions_UseDebugLightOptions.Description = "MenuItem";
            menuLightPathOptions_UseDebugLightOptions.Text = "Use Options";
            menuLightPathOptions_UseDebugLightOptions.Click += new EventHandler(menuUseDbgOptions_Click);

            menuLightPathOptions_ShowFilterwheels.Checked = false;
            menuLightPathOptions_ShowFilterwheels.Description = "MenuItem";
            menuLightPathOptions_ShowFilterwheels.Text = "Show Filterwheels";
            menuLightPathOptions_ShowFilterwheels.Click += new EventHandler(menuShowFilterwheels_Click);

            menuLightPathOptions_ShowTIRF.Checked = false;
            menuLightPathOptions_ShowTIRF.Description = "MenuItem";
            menuLightPathOptions_ShowTIRF.Text = "Show TIRF";
            menuLightPathOptions_ShowTIRF.Click += new EventHandler(menuShowTIRF_Click);

            menuLightPathOptions_ShowCARV.Checked = false;
            menuLightPathOptions_ShowCARV.Description = "MenuItem";
            menuLightPathOptions_ShowCARV.Text = "Show CARV";
            menuLightPathOptions_ShowCARV.Click += new EventHandler(menuShowCARV_Click);

            menuLightPathOptions_ShowMono.Checked = false;
            menuLightPathOptions_ShowMono.Description = "MenuItem";
            menuLightPathOptions_ShowMono.Text = "Show Monochromator";
            menuLightPathOptions_ShowMono.Click += new EventHandler(menuShowMono_Click);

            menuLightPathOptions_ShowASI.Checked = false;
            menuLightPathOptions_ShowASI.Description = "MenuItem";
            menuLightPathOptions_ShowASI.Text = "Show ASI";
            menuLightPathOptions_ShowASI.Click += new EventHandler(menuShowASI_Click);

            menuLightPathOptions.Text = "LightPath Options";
            menuLightPathOptions.MenuCommands.AddRange(new VelmeTro.SubControls.MenuCommand[] { menuLightPathOptions_UseDebugLightOptions, 
                                                                            menuLightPathOptions_ShowFilterwheels,
                                                                            menuLightPathOptions_ShowTIRF, 
                                                                            menuLightPathOptions_ShowCARV,
                                                                            menuLightPathOptions_ShowMono,
                                                                            menuLightPathOptions_ShowASI});

            // These entries go into the Service menu in every build. The extra list below is
            // appended only in debug mode.
            menuService.MenuCommands.AddRange(new VelmeTro.SubControls.MenuCommand[] { menuSystem,
                                                                            menuMonitor,
                                                                            menuAllowLayeredShadow,
                                                                            menuHWServerVisible,
                                                                            menuGUIRenderStyle
                                                                        });
            if (DebugSwitches.bDebugMode)
            {
                menuService.MenuCommands.AddRange(new VelmeTro.SubControls.MenuCommand[] { 
                                                                            menuTrace,
                                                                            menuSubjectManagerAnalyse,
                                                                            menuATLFRAP, menuATLSaveBlock,
                                                                            menuCrashTest,
                                                                            menuStartBestFocus,
                                                                            menuReport,
                                                                            menuDebugTestForm,
                                                                            menuEP,
                                                                            menuLightPathOptions
                                                                        });
            }

            // Initialize menu
            menuService.Text = "Service";
            // Refreshes the system checks and captions. UpdateSystemMenu also calls
            // UpdateAppDropDown.
            UpdateSystemMenu();
            UpdateAppDropDown();
        }

        /// <summary>
        /// Starts the main record pattern as a block run, but only while the ATL mode is
        /// electrophysiology. In any other mode the click does nothing.
        /// </summary>
        void menuEP_Click(object sender, EventArgs e)
        {
            EATLUIMode mode = (EATLUIMode)(int)ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Get();
            if (EATLUIMode.eATLUIModeElectroPhysiology == mode)
            {
                // The object initializer fills the selected experiment tree element ID and the EP
                // main record pattern ID before Do executes the command.
                new Command_ATL_Block_RunBlock()
                {
                    CurrentDCObjectID = (int)ExpTreeSubjectNode.Instance.SelectedElementID.Get(),
                    ID = (uint)ServerStateNode_Root.Instance.Acquire.ATL.EPMainRecordPatternID.Get()
                }.Do();
            }
        }

        /// <summary>
        /// All the light path option handlers follow one pattern. Each flips its own check mark,
        /// copies the new state into the matching GUISubjectNode debug flag, then calls
        /// m_Observer.Update so the views pick up the change. The check mark is the only record of
        /// the state here, so the flag always ends equal to it.
        /// </summary>
        private void menuUseDbgOptions_Click(object sender, System.EventArgs e)
        {
            menuLightPathOptions_UseDebugLightOptions.Checked = !menuLightPathOptions_UseDebugLightOptions.Checked;
            GUISubjectNode.Instance.DebugFlagUseDebugLightOptions.Set(menuLightPathOptions_UseDebugLightOptions.Checked);
            m_Observer.Update();
        }


        /// <summary>
        /// Same toggle pattern, for the filter wheel debug flag.
        /// </summary>
        private void menuShowFilterwheels_Click(object sender, System.EventArgs e)
        {
            menuLightPathOptions_ShowFilterwheels.Checked = !menuLightPathOptions_ShowFilterwheels.Checked;
            GUISubjectNode.Instance.DebugFlagShowFilterWheels.Set(menuLightPathOptions_ShowFilterwheels.Checked);
            m_Observer.Update();
        }

        /// <summary>
        /// Same toggle pattern, for the TIRF debug flag.
        /// </summary>
        private void menuShowTIRF_Click(object sender, System.EventArgs e)
        {
            menuLightPathOptions_ShowTIRF.Checked = !menuLightPathOptions_ShowTIRF.Checked;
            GUISubjectNode.Instance.DebugFlagShowTIRF.Set(menuLightPathOptions_ShowTIRF.Checked);
            m_Observer.Update();
        }

        /// <summary>
        /// Same toggle pattern, for the CARV debug flag.
        /// </summary>
        private void menuShowCARV_Click(object sender, System.EventArgs e)
        {
            menuLightPathOptions_ShowCARV.Checked = !menuLightPathOptions_ShowCARV.Checked;
            GUISubjectNode.Instance.DebugFlagShowCARV.Set(menuLightPathOptions_ShowCARV.Checked);
            m_Observer.Update();
        }

        /// <summary>
        /// Same toggle pattern, for the monochromator debug flag.
        /// </summary>
        private void menuShowMono_Click(object sender, System.EventArgs e)
        {
            menuLightPathOptions_ShowMono.Checked = !menuLightPathOptions_ShowMono.Checked;
            GUISubjectNode.Instance.DebugFlagShowMono.Set(menuLightPathOptions_ShowMono.Checked);
            m_Observer.Update();
        }

        /// <summary>
        /// Same toggle pattern, for the ASI debug flag.
        /// </summary>
        private void menuShowASI_Click(object sender, System.EventArgs e)
        {
            menuLightPathOptions_ShowASI.Checked = !menuLightPathOptions_ShowASI.Checked;
            GUISubjectNode.Instance.DebugFlagShowASI.Set(menuLightPathOptions_ShowASI.Checked);
            m_Observer.Update();
        }

        /// <summary>
        /// Syncs the System sub-menu check marks and the system drop-down caption with the server's
        /// current data source and system type, then refreshes the app drop-down so its product
        /// caption uses the new system text.
        /// </summary>
        private void UpdateSystemMenu()
        {
            // The value is unboxed as uint and then converted to int. Unboxing must match the
            // boxed type exactly, so the double cast only works while these state entries hold
            // uint values.
            EDataSource eDataSource = (EDataSource)(int)(uint)ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentType.Get();
            BRABETIX.ESystemType eCurrentSystemType = (BRABETIX.ESystemType)(int)(uint)ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentSystemType.Get();
            menuSystemConfocal.Checked = (eDataSource == BRABETIX.EDataSource.eDataSourceConfocal);
            menuSystemWidefield.Checked = (eDataSource == BRABETIX.EDataSource.eDataSourceCamera);
            // The Quasar entry is checked only on a confocal data source whose system type is
            // either the Quasar type or the raw value 101, so both values count as that
            // system.
            menuSystemQuasar.Checked = ((eDataSource == BRABETIX.EDataSource.eDataSourceConfocal) && ((eCurrentSystemType == BRABETIX.ESystemType.eQUASAR) || ((BRABETIX.ESystemType)101 == eCurrentSystemType)));
            // The caption starts as the resource string for the system type name. The later steps
            // can replace it or add to it, so their order decides the result.
            m_AppDropDownCommand_System.Text = ResObj.Instance.GetString(eCurrentSystemType.ToString());

            if (LicenseHelper.IsFreeVersion)
            {
                // Special case needed because there can be
                // multiple package licence versions licensed for free
                m_AppDropDownCommand_System.Text = "LAS AF Lite";
            }

            // The " E" suffix is added after the free-version override. For a free version that is
            // also an inverted DMIRE2 with the ELF product code, the caption reads "LAS AF Lite
            // E".
            if (eCurrentSystemType == ESystemType.eSTInvertedDMIRE2 && (bool)GUISubjectNode.Instance.IsProductCodeELF.Get())
            {
                m_AppDropDownCommand_System.Text += " E";
            }
            // Checked last, so a dedicated MP system shows "TCS MP5" whatever the earlier steps
            // set.
            if (GUISubjectNode.Instance.MPDedicated.Value)
            {
                m_AppDropDownCommand_System.Text = "TCS MP5";
            }

            UpdateAppDropDown();
        }

        /// <summary>
        /// Marks exactly the drop-down commands whose int tag equals the current ATL mode as
        /// running, clears all others, and sets the menu bar's Product caption from the running
        /// command. Commands with a null tag are always cleared.
        /// </summary>
        private void UpdateAppDropDown()
        {
            EATLUIMode mode = (EATLUIMode)(int)ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Get();
            foreach (AppDropDownCommand command in lmsMainMenu1.Commands)
            {
                // The AF6000E-without-license flag turns this branch off completely. While it is
                // set, only a command tagged with UIWizards.AF6000E can be marked running.
                if ((command.Tag != null) && (int)mode == (int)command.Tag && !(bool)GUISubjectNode.Instance.IsAF6000EWithoutLicense.Get())
                {
                    command.IsRunning = true;

                    // Example: in a FRAP wizard mode with the system caption "S" and the FRAP
                    // command text "F", the last branch sets Product to " -  S  -->  F". Off mode
                    // shows only the matching command's text, and the generic wizard mode shows
                    // only the system caption.
                    if (mode == EATLUIMode.eATLUIModeOff)
                        lmsMainMenu1.Product = " -  " + command.Text;
                    else if (mode == EATLUIMode.eATLUIModeWizard)
                        lmsMainMenu1.Product = " -  " + m_AppDropDownCommand_System.Text;
                    else if (mode == EATLUIMode.eATLUIModeElectroPhysiology)
                        lmsMainMenu1.Product = " -  " + m_AppDropDownCommand_EP.Text;
                    else
                        lmsMainMenu1.Product = " -  " + m_AppDropDownCommand_System.Text + "  -->  " + command.Text;
                }
                else if (command.Tag != null && (int)command.Tag == (int)UIWizards.AF6000E && (bool)GUISubjectNode.Instance.IsAF6000EWithoutLicense.Get())
                {
                    command.IsRunning = true;
                    // The product caption here comes from the AF6000E command's own text, whatever
                    // the current ATL mode is.
                    lmsMainMenu1.Product = " -  " + m_AppDropDownCommand_AF6000E.Text;
                }
                else
                {
                    command.IsRunning = false;
                }
            }
        }

        /// <summary>
        /// Rebuilds the recent-file entries in the File menu between the first and second
        /// occurrence of menuSeperator. It first removes whatever sits there, then inserts one
        /// entry per file name in the stored list, numbered from 1.
        /// </summary>
        private void UpdateMruMenuList()
        {
            // iSepIndex points just past the first separator. After the first separator, the next
            // occurrence of the same object is the second separator, which stops the removal loop.
            int iSepIndex = menuFile.MenuCommands.IndexOf(menuSeperator) + 1;
            MenuCommand lmsMenuCommand = (MenuCommand)menuFile.MenuCommands[iSepIndex];
            while (lmsMenuCommand != menuSeperator)
            {
                // Each Remove shifts the following entries down, so the same index is read again
                // until it reaches the second separator.
                menuFile.MenuCommands.Remove(lmsMenuCommand);
                lmsMenuCommand = (MenuCommand)(menuFile.MenuCommands[iSepIndex]);
            }

            // read mru list
            string[] strFiles = GUISubject.ParameterSafes.ParameterSafe_MRUFiles.Instance.Filenames;

            // Inserting at an increasing index keeps the list order. Example: with two files and
            // the first separator at index 7, they go in at 8 and 9 with the captions "1  name"
            // and "2  name", and the second separator moves to index 10.
            for (int i = 0; i < strFiles.Length; i++)
            {
                lmsMenuCommand = new MenuCommand();
                menuFile.MenuCommands.Insert(iSepIndex, lmsMenuCommand);
                lmsMenuCommand.Description = "MenuItem";
                lmsMenuCommand.Text = (i + 1) + "  " + System.IO.Path.GetFileNameWithoutExtension(strFiles[i]);
                // The Tag holds the full path, while the caption shows only the file name without
                // its extension.
                lmsMenuCommand.Tag = strFiles[i];
                lmsMenuCommand.Click += new EventHandler(menuMRU_Click);
                iSepIndex++;
            }
        }
    }
}
