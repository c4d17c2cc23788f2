/*
 * Main application window, kept as a single instance that is created through CreateInstance and
 * read through Instance. The constructor sets up the shared subjects, license checking and the GUI
 * manager. It then checks two fonts, builds the components and loads a WCF assembly before
 * creating the macro server. Last, it connects the routed main-app interface and starts a
 * one-second Windows Forms timer, leaving the form fully transparent. Each timer tick runs one
 * startup stage, chosen by m_TimerCounter: stage 0 calls StartInit; stage 1 shows the window, runs
 * startup commands, opens experiment files named on the command line and creates the viewer; stage
 * 2 repaints once more and ends the sequence.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace LASLife
{
	public sealed partial class MainFrame : Form, IMessageFilter, LMSRoutedInterfacesWrapper.IMainApp
	{
		#region ** CONSTANT VALUES
		/// <summary>
		/// These three values fall in the WM_USER range (WM_USER is 0x0400, or 1024), which Windows
		/// leaves free for a window class's own messages: 1026, 1027 and 1028 are WM_USER + 2, + 3
		/// and + 4.
		/// </summary>
		public const int WM_USER_FILENAME_START = 1026;
		public const int WM_USER_FILENAME_CHAR = 1027;
		public const int WM_USER_FILENAME_END = 1028;
		/// <summary>
		/// The window message of a key press, looked at by PreFilterMessage.
		/// </summary>
		private const int WM_KEYDOWN = 0x0100;

		/// <summary>
		/// The constructor writes this into the GUI subject's WorkflowBar entry before the GUI
		/// manager and the components are created, so that entry already holds a value while they
		/// are built.
		/// </summary>
		private const CommonDataStructures.EWorkflowBar StartupWorkflowBar = (CommonDataStructures.EWorkflowBar)2;
		/// <summary>
		/// Stage 1 of the timer compares the server's current system type with this value and with
		/// the one below. A match on either one posts Command_ActivateNonATLSequential with
		/// bActivate set to true.
		/// </summary>
		private const BRABETIX.ESystemType NonATLSequentialSystemType = (BRABETIX.ESystemType)8;
		private const BRABETIX.ESystemType NonATLSequentialSystemTypeExtended = (BRABETIX.ESystemType)101;
		#endregion

		#region ** PRIVATE FIELDS
		/// <summary>
		/// Selects the startup stage that m_Timer_Tick runs: 0, 1 or 2. It is incremented after
		/// every tick, and because stage 2 does not restart the timer, it stops at 3.
		/// </summary>
		private int m_TimerCounter;
		private GUISubject.ExpTreeSubjectNode m_ExpTreeSubject;
		private SoftwarePatterns.IObserver m_Observer;
		private CommonDataStructures.License.LMSLicense m_LiveDataModeLicense;
		private CommonDataStructures.License.LMSLicense m_FRAPLicense;
		private CommonDataStructures.License.LMSLicense m_FRETLicense;
		private CommonDataStructures.License.LMSLicense m_SMD_FCS_License;
		private CommonDataStructures.License.LMSLicense m_SMD_FLIM_License;
		private CommonDataStructures.License.LMSLicense m_EFICLicense;
		private CommonDataStructures.License.LMSLicense m_WellPlateLicense;
		private CommonDataStructures.License.LMSLicense m_WellPlateLicense2;
		private CommonDataStructures.License.LMSLicense m_ElectrophysiologyLicense;
		private CommonDataStructures.License.LMSLicense m_ElectrophysiologyWFLicense;
		private CommonDataStructures.License.LMSLicense m_GISTLicense;
		private LASLife.Modules.ModuleZCompensation m_eZCompensationDlg;
		private VelmeTro.GUI.LMSCollapsibleSplitter m_CollapsibleSplitter;
		private VelmeTro.GUI.LMSCollapsibleSplitter m_ProcessSplitter;
		private LASLife.Modules.ModuleWorkflowBar moduleWorkflowBar;
		private LASLife.Modules.ModuleScanButtons moduleScanButtons;
		private LASLife.Modules.ModuleScanButtonsEPhys moduleScanButtonsEphys;
		private LASLife.Modules.ModuleATLButtons m_ModuleATLButtons;
		private VelmeTro.GUI.LMSMainMenu lmsMainMenu1;
		private VelmeTro.GUI.RALVONOPanel panelWorkflowBar;
		private LASLife.TabPages.TabControlAcquire m_TabAcquire;
		private LASLife.Process.ProcessPanelMain m_ProcessPanelMain;
		private LASLife.Process.ProcessPanelSide m_ProcessPanelSide;
		private LASLife.Configuration.ConfigPanelMain m_ConfigPanelMain;
		private LASLife.Configuration.ConfigPanelSide m_ConfigPanelSide;
		private LASLife.TabPages.TabControlBeamPath m_TabBeamPath;
		private LASLife.TabPages.TabControlQuantifyTools m_TabQuantifyTools;
		private LASLife.TabPages.TabControlQuantifyMain m_TabQuantifyMain;
		private TabPage m_TabPageConfocal;
		private Viewer.ViewerControlMultiple m_Viewer;
		private LASLife.ViewerWindow.ViewerWindow m_ViewerWnd;
		private Button button1;
		private VelmeTro.GUI.RALVONOPanel panelScanButtons;
		private MacroInterface.MacroServer macroServer;
		private CommonDataStructures.License.LicenseHelper m_HelpLicense;
		private System.Drawing.Printing.PageSettings m_StoredPageSettings;
		private VelmeTro.SubControls.AppDropDownCommand m_AppDropDownCommand_System;
		private VelmeTro.SubControls.AppDropDownCommand m_AppDropDownCommand_LDM;
		private VelmeTro.SubControls.AppDropDownCommand m_AppDropDownCommand_WellPlateScreening;
		private VelmeTro.SubControls.AppDropDownCommand m_AppDropDownCommand_MatrixScreener;
		private VelmeTro.SubControls.AppDropDownCommand m_AppDropDownCommand_CellManipulation;
		/// <summary>
		/// The single form instance. CreateInstance is the only code that assigns it, since the
		/// constructor is private.
		/// </summary>
		private static MainFrame m_Instance;
		private HWServerConnection.ServerStateNode_Root m_serverState;
		private string m_viewerTitle;
		/// <summary>
		/// Created and connected as the last steps of the constructor, with this form and the name
		/// "LAS AF".
		/// </summary>
		private LMSRoutedInterfacesWrapper.Impl_MainApp m_ImplMainApp;
		private InSeriesPauseWindowManager m_InSeriesPauseWindowManager;
		private VelmeTro.SubControls.AppDropDownCommand m_AppDropDownCommand_FRAP_XT;
		private VelmeTro.SubControls.AppDropDownCommand m_AppDropDownCommand_FRAP;
		private VelmeTro.SubControls.AppDropDownCommand m_AppDropDownCommand_FRET_AB;
		private VelmeTro.SubControls.AppDropDownCommand m_AppDropDownCommand_FRET_SE;
		private VelmeTro.SubControls.AppDropDownCommand m_AppDropDownCommand_FCS;
		private VelmeTro.SubControls.AppDropDownCommand m_AppDropDownCommand_EFIC;
		private VelmeTro.SubControls.AppDropDownCommand m_AppDropDownCommand_FCSPico;
		private VelmeTro.SubControls.AppDropDownCommand m_AppDropDownCommand_FLIM;
		private VelmeTro.SubControls.AppDropDownCommand m_AppDropDownCommand_GIST;
		private VelmeTro.SubControls.AppDropDownCommand m_AppDropDownCommand_AF6000E;
		private VelmeTro.SubControls.AppDropDownCommand m_AppDropDownCommand_EP;
		private VelmeTro.SubControls.AppDropDownCommand m_AppDropDownCommand_CamEP;
		private VelmeTro.GUI.LMSToolPanel panelTools;
		private VelmeTro.GUI.RALVONOPanel panelBackground;
		private Viewer.ViewerSurroundingForm m_viewerSurroundingForm;
		private System.ComponentModel.Container components;
		private LASAF.Forms.FormWait m_WaitForEndForm;

		/// <summary>
		/// Both wait forms are created when the fields are initialized, before the constructor body
		/// runs, and are handed out unchanged by the FormWait and FormWaitShowProgressBar
		/// properties.
		/// </summary>
		private LASAF.Forms.FormWait m_FormWait = new LASAF.Forms.FormWait();
		private LASAF.Forms.FormWaitWithProgressBar m_FormWaitShowProgressBar = new LASAF.Forms.FormWaitWithProgressBar();
		/// <summary>
		/// A Windows Forms timer raises Tick on the UI thread through the message loop, so the
		/// startup stages only begin once the form's message loop is running. The constructor sets
		/// the interval to 1000 ms.
		/// </summary>
		private Timer m_Timer = new Timer();
		/// <summary>
		/// Added to Controls after the try block that builds the components, so it is added even
		/// when that build throws.
		/// </summary>
		private VelmeTro.GUI.RALVONOPanel m_WizardPanel = new VelmeTro.GUI.RALVONOPanel(true);
		private VelmeTro.SubControls.MenuCommand menuFile = new VelmeTro.SubControls.MenuCommand();
		private VelmeTro.SubControls.MenuCommand menuNew = new VelmeTro.SubControls.MenuCommand();
		private VelmeTro.SubControls.MenuCommand menuOpen = new VelmeTro.SubControls.MenuCommand();
		private VelmeTro.SubControls.MenuCommand menuClose = new VelmeTro.SubControls.MenuCommand();
		private VelmeTro.SubControls.MenuCommand menuExport = new VelmeTro.SubControls.MenuCommand();
		private VelmeTro.SubControls.MenuCommand menuExportTiff = new VelmeTro.SubControls.MenuCommand();
		private VelmeTro.SubControls.MenuCommand menuExportJpeg = new VelmeTro.SubControls.MenuCommand();
		private VelmeTro.SubControls.MenuCommand menuExportAvi = new VelmeTro.SubControls.MenuCommand();
		private VelmeTro.SubControls.MenuCommand menuExportQuickTime = new VelmeTro.SubControls.MenuCommand();
		private VelmeTro.SubControls.MenuCommand menuExportDataExporter = new VelmeTro.SubControls.MenuCommand();
		private VelmeTro.SubControls.MenuCommand menuPrint = new VelmeTro.SubControls.MenuCommand();
		private VelmeTro.SubControls.MenuCommand menuPrintSetup = new VelmeTro.SubControls.MenuCommand();
		private VelmeTro.SubControls.MenuCommand menuPrintPreview = new VelmeTro.SubControls.MenuCommand();
		private VelmeTro.SubControls.MenuCommand menuSeperator = new VelmeTro.SubControls.MenuCommand();
		private VelmeTro.SubControls.MenuCommand menuLogOff = new VelmeTro.SubControls.MenuCommand();
		private VelmeTro.SubControls.MenuCommand menuLogOffUSBUser = new VelmeTro.SubControls.MenuCommand();
		private VelmeTro.SubControls.MenuCommand menuExit = new VelmeTro.SubControls.MenuCommand();
		private VelmeTro.SubControls.MenuCommand menuHelp = new VelmeTro.SubControls.MenuCommand();
		private VelmeTro.SubControls.MenuCommand menuContents = new VelmeTro.SubControls.MenuCommand();
		private VelmeTro.SubControls.MenuCommand menuIndex = new VelmeTro.SubControls.MenuCommand();
		private VelmeTro.SubControls.MenuCommand menuSearch = new VelmeTro.SubControls.MenuCommand();
		private VelmeTro.SubControls.MenuCommand menuSeparator = new VelmeTro.SubControls.MenuCommand();
		private VelmeTro.SubControls.MenuCommand menuAbout = new VelmeTro.SubControls.MenuCommand();
		private VelmeTro.SubControls.MenuCommand menuCreateErrorReport = new VelmeTro.SubControls.MenuCommand();
		private VelmeTro.SubControls.MenuCommand menuService = new VelmeTro.SubControls.MenuCommand();
		private VelmeTro.SubControls.MenuCommand menuTrace = new VelmeTro.SubControls.MenuCommand();
		private VelmeTro.SubControls.MenuCommand menuHWServerVisible = new VelmeTro.SubControls.MenuCommand();
		private VelmeTro.SubControls.MenuCommand menuShowFrap = new VelmeTro.SubControls.MenuCommand();
		private VelmeTro.SubControls.MenuCommand menuCalibrationDialog = new VelmeTro.SubControls.MenuCommand();
		private VelmeTro.SubControls.MenuCommand menuSubjectManagerAnalyse = new VelmeTro.SubControls.MenuCommand();
		private VelmeTro.SubControls.MenuCommand menuTraceInitialization = new VelmeTro.SubControls.MenuCommand();
		private VelmeTro.SubControls.MenuCommand menuTraceUpdating = new VelmeTro.SubControls.MenuCommand();
		private VelmeTro.SubControls.MenuCommand menuTraceEntryValues = new VelmeTro.SubControls.MenuCommand();
		private VelmeTro.SubControls.MenuCommand menuMonitor = new VelmeTro.SubControls.MenuCommand();
		private VelmeTro.SubControls.MenuCommand menuAllowLayeredShadow = new VelmeTro.SubControls.MenuCommand();
		private VelmeTro.SubControls.MenuCommand menuSystem = new VelmeTro.SubControls.MenuCommand();
		private VelmeTro.SubControls.MenuCommand menuSystemConfocal = new VelmeTro.SubControls.MenuCommand();
		private VelmeTro.SubControls.MenuCommand menuSystemWidefield = new VelmeTro.SubControls.MenuCommand();
		private VelmeTro.SubControls.MenuCommand menuSystemQuasar = new VelmeTro.SubControls.MenuCommand();
		private VelmeTro.SubControls.MenuCommand menu3dAcquisitionWizard = new VelmeTro.SubControls.MenuCommand();
		private VelmeTro.SubControls.MenuCommand menuATLFRAP = new VelmeTro.SubControls.MenuCommand();
		private VelmeTro.SubControls.MenuCommand menuATLSaveBlock = new VelmeTro.SubControls.MenuCommand();
		private VelmeTro.SubControls.MenuCommand menuCrashTest = new VelmeTro.SubControls.MenuCommand();
		private VelmeTro.SubControls.MenuCommand menuDebugTestForm = new VelmeTro.SubControls.MenuCommand();
		private VelmeTro.SubControls.MenuCommand menuStartBestFocus = new VelmeTro.SubControls.MenuCommand();
		private VelmeTro.SubControls.MenuCommand menuReport = new VelmeTro.SubControls.MenuCommand();
		private VelmeTro.SubControls.MenuCommand menuEP = new VelmeTro.SubControls.MenuCommand();
		private VelmeTro.SubControls.MenuCommand menuLightPathOptions = new VelmeTro.SubControls.MenuCommand();
		private VelmeTro.SubControls.MenuCommand menuLightPathOptions_UseDebugLightOptions = new VelmeTro.SubControls.MenuCommand();
		private VelmeTro.SubControls.MenuCommand menuLightPathOptions_ShowFilterwheels = new VelmeTro.SubControls.MenuCommand();
		private VelmeTro.SubControls.MenuCommand menuLightPathOptions_ShowTIRF = new VelmeTro.SubControls.MenuCommand();
		private VelmeTro.SubControls.MenuCommand menuLightPathOptions_ShowCARV = new VelmeTro.SubControls.MenuCommand();
		private VelmeTro.SubControls.MenuCommand menuLightPathOptions_ShowMono = new VelmeTro.SubControls.MenuCommand();
		private VelmeTro.SubControls.MenuCommand menuLightPathOptions_ShowASI = new VelmeTro.SubControls.MenuCommand();
		private VelmeTro.SubControls.MenuCommand menuGUIRenderStyle = new VelmeTro.SubControls.MenuCommand();
		private System.Collections.Hashtable m_ExternalFileNameStrings = new System.Collections.Hashtable();
		private VelmeTro.GUI.RALVONOPanel panelPatternEditor = new VelmeTro.GUI.RALVONOPanel(true);
		private TabControlPatternEditor TabControlPatternEditor = new TabControlPatternEditor();
		#endregion

		#region Event
		/// <summary>
		/// Raised only through FireChangedExperimentTree, with this form as its single argument.
		/// </summary>
		public event ChangedExperimentTree ChangedExperimentTreeEvent;
		#endregion

		#region Properties
		public LASLife.TabPages.TabControlAcquire TabAcquire
		{
			get
			{
				return m_TabAcquire;
			}
		}

		public LASLife.TabPages.TabControlBeamPath TabBeamPath
		{
			get
			{
				return m_TabBeamPath;
			}
		}

		public LASLife.Modules.ModuleATLButtons ModuleATLButtons
		{
			get
			{
				return m_ModuleATLButtons;
			}
		}

		public VelmeTro.GUI.RALVONOPanel PanelPatternEditor
		{
			get
			{
				return panelPatternEditor;
			}
		}

		public LASLife.Modules.ModuleScanButtonsEPhys ModuleScanButtonsEphys
		{
			get
			{
				return moduleScanButtonsEphys;
			}
		}

		public LASLife.Modules.ModuleScanButtons ModuleScanButtons
		{
			get
			{
				return moduleScanButtons;
			}
		}

		public LASLife.Modules.ModuleWorkflowBar ModuleWorkflowBar
		{
			get
			{
				return moduleWorkflowBar;
			}
		}

		public LASAF.Forms.FormWaitWithProgressBar FormWaitShowProgressBar
		{
			get
			{
				return m_FormWaitShowProgressBar;
			}
		}

		public LASAF.Forms.FormWait FormWait
		{
			get
			{
				return m_FormWait;
			}
		}

		public VelmeTro.GUI.RALVONOPanel MainPanel
		{
			get
			{
				return panelBackground;
			}
		}

		public VelmeTro.GUI.LMSToolPanel ToolPanel
		{
			get
			{
				return panelTools;
			}
		}

		public VelmeTro.GUI.RALVONOPanel WorkflowPanel
		{
			get
			{
				return panelWorkflowBar;
			}
		}

		public VelmeTro.GUI.RALVONOPanel ButtonPanel
		{
			get
			{
				return panelScanButtons;
			}
		}

		public VelmeTro.GUI.LMSCollapsibleSplitter ProcessSplitter
		{
			get
			{
				return m_ProcessSplitter;
			}
		}

		/// <summary>
		/// Every read also stores the current instance into Viewer.MainWindow.Instance.MainForm
		/// before returning it. If it is read before CreateInstance has run, the getter returns
		/// null and sets MainForm to null.
		/// </summary>
		public static MainFrame Instance
		{
			get
			{
				Viewer.MainWindow.Instance.MainForm = m_Instance;
				return m_Instance;
			}
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Invokes the handlers only when at least one is subscribed; with no subscribers the call
		/// does nothing.
		/// </summary>
		public void FireChangedExperimentTree()
		{
			if (ChangedExperimentTreeEvent != null)
			{
				ChangedExperimentTreeEvent(this);
			}
		}

		/// <summary>
		/// The first call builds the form, which runs the whole constructor sequence. Later calls
		/// return that same object without constructing again.
		/// </summary>
		public static MainFrame CreateInstance()
		{
			if (m_Instance == null)
			{
				m_Instance = new MainFrame();
			}
			return m_Instance;
		}
		#endregion

		#region Constructors
		/// <summary>
		/// The order matters here: the message decoupler, persistent data and license checker are
		/// set up first, then the shared subject and server-state singletons are fetched, and the
		/// workflow bar is set before the GUI manager is created and InitializeComponent runs.
		/// </summary>
		private MainFrame()
		{
			SoftwarePatterns.MessageDecoupler.Instance.RenewMessageDecoupler();
			PersistentDataManager.Init();
			CommonDataStructures.License.MainLicenseChecker.Init();
			m_HelpLicense = new CommonDataStructures.License.LicenseHelper();
			m_ExpTreeSubject = GUISubject.ExpTreeSubjectNode.Instance;
			m_serverState = HWServerConnection.ServerStateNode_Root.Instance;
			((SoftwarePatterns.ISubjectEntry)GUISubject.GUISubjectNode.Instance.WorkflowBar).Set(StartupWorkflowBar);
			LASLife.GUI.GUIManager.Instance();
			// A failed font check only shows a message box; startup still goes on to build the
			// quantification logic and the components.
			try
			{
				string arialFontName = ResLibrary.ResObj.Instance.GetString("ID_Font_Arial");
				if (!TestFontRegular(arialFontName))
				{
					VelmeTro.GUI.RALVONOMessageBox.Show("There is a problem with the default system font " + arialFontName + ".\nThe font does not support style 'Regular'.\nIt is recommended to reinstall the font.", "Initialization of LAS AF failed", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
				string universCondFontName = ResLibrary.ResObj.Instance.GetString("ID_Font_UniversCond");
				if (!TestIsFontExists(universCondFontName))
				{
					VelmeTro.GUI.RALVONOMessageBox.Show("There is a problem with the default system font " + universCondFontName + ".\nThe font does not exist.\nIt is recommended to reinstall the font.", "Initialization of LAS AF failed", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
				// Any exception from here or from InitializeComponent is written to a DebugTracer
				// and swallowed. The constructor then goes on with whatever had been built by that
				// point.
				CreateQuanificationLogic();
				InitializeComponent();
			}
			catch (Exception ex)
			{
				SoftwarePatterns.DebugTracer tracer = new SoftwarePatterns.DebugTracer();
				tracer.Write(ex);
				tracer.Trace();
			}
			this.Controls.Add(m_WizardPanel);
			// The three panels are registered with the GUI manager right after the components are
			// built and before ApplicationLogic.InitInstance runs.
			LASLife.GUI.GUIManager.Instance().RegisterGUIElement(panelTools);
			LASLife.GUI.GUIManager.Instance().RegisterGUIElement(panelBackground);
			LASLife.GUI.GUIManager.Instance().RegisterGUIElement(panelPatternEditor);
			ApplicationLogic.InitInstance();
			try
			{
				// When SystemRoot is set, the path is built under that folder's .NET Framework
				// v3.0 WCF directory.
				string systemRoot = Environment.GetEnvironmentVariable("SystemRoot");
				// Without a Windows folder (under Mono) the runtime's own folder holds the assembly.
				string serviceModelPath = (systemRoot == null)
					? System.IO.Path.Combine(System.Runtime.InteropServices.RuntimeEnvironment.GetRuntimeDirectory(), "System.ServiceModel.dll")
					: systemRoot + "\\Microsoft.NET\\Framework\\v3.0\\Windows Communication Foundation\\System.ServiceModel.dll";
				// LoadFile loads from an absolute path. If the file is missing, it throws into the
				// catch below, and the macro server is then not created because the load comes
				// first.
				System.Reflection.Assembly.LoadFile(serviceModelPath);
				// With the bNoMacroInterface debug switch on, the macro server is skipped and
				// macroServer stays null.
				if (!SoftwarePatterns.DebugSwitches.bNoMacroInterface)
				{
					macroServer = new MacroInterface.MacroServer(GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID, this);
				}
			}
			catch (Exception ex)
			{
				SoftwarePatterns.DebugTracer tracer = new SoftwarePatterns.DebugTracer();
				tracer.Write(ex);
				tracer.Trace();
			}
			// Starts the staged startup in m_Timer_Tick. The first tick arrives about one second
			// after the message loop starts processing.
			m_Timer.Tick += new EventHandler(m_Timer_Tick);
			m_Timer.Interval = 1000;
			m_Timer.Start();
			if (SoftwarePatterns.DebugSwitches.bDebugMode)
			{
				// CheckLMSMatrix runs only when the bDebugMode switch is on.
				CheckLMSMatrix();
			}
			// Keeps the resource singleton reachable at least up to this point in the constructor.
			GC.KeepAlive(ResLibrary.ResObj.Instance);
			// Keeps the window invisible until stage 1 of the timer sets Opacity again, after the
			// startup commands have run.
			Opacity = 0d;
			// UserPathChanged is attached to the change-user-path post message for the whole
			// lifetime of the form.
			CommonDataStructures.PostMessage_ChangeUserPath.GetHandler().Event += new SoftwarePatterns.PostMessageChangeHandler(UserPathChanged);
			// Pushes the subject changes made during construction before the routed interface is
			// connected.
			SoftwarePatterns.SubjectManager.Update();
			m_ImplMainApp = new LMSRoutedInterfacesWrapper.Impl_MainApp(this, "LAS AF");
			m_ImplMainApp.Connect();
			m_viewerSurroundingForm = new Viewer.ViewerSurroundingForm();
			m_InSeriesPauseWindowManager = new InSeriesPauseWindowManager();
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Builds a new InstalledFontCollection and scans its families one by one. The name must
		/// match exactly, as an ordinal string comparison. The method returns false both when the
		/// family is missing and when it has no Regular style.
		/// </summary>
		private bool TestFontRegular(string sFontName)
		{
			InstalledFontCollection installedFonts = new InstalledFontCollection();
			foreach (FontFamily family in installedFonts.Families)
			{
				if (family.Name == sFontName && family.IsStyleAvailable(FontStyle.Regular))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// The same scan as TestFontRegular, but it only checks that a family with exactly this
		/// name is installed.
		/// </summary>
		private bool TestIsFontExists(string sFontName)
		{
			InstalledFontCollection installedFonts = new InstalledFontCollection();
			foreach (FontFamily family in installedFonts.Families)
			{
				if (family.Name == sFontName)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Stopping the timer first keeps ticks from piling up while a slow stage runs. Stages 0
		/// and 1 restart it when they finish, so each stage begins one interval after the previous
		/// one ended. Stage 2 does not restart it, which makes it the last tick.
		/// </summary>
		private void m_Timer_Tick(object sender, EventArgs e)
		{
			m_Timer.Stop();
			switch (m_TimerCounter)
			{
				case 0:
					StartInit();
					m_Timer.Start();
					break;
				case 1:
					// Shows the main panel and removes the startup form before the startup
					// commands run.
					panelBackground.Visible = true;
					LASLife.Forms.FormStartUp.DeleteInstance();
					// Runs the data-container disk-size check, which reports through message
					// boxes.
					GUISubject.Commands.Command_CheckDataContainerDiskSize diskSizeCheck = new GUISubject.Commands.Command_CheckDataContainerDiskSize(new LASAF.Common.MessageBoxMessageNotificator());
					diskSizeCheck.Do();
					GUISubject.Commands.Command_SpectralDB_CreateNiceDyeDisplayNameList dyeNameList = new GUISubject.Commands.Command_SpectralDB_CreateNiceDyeDisplayNameList();
					dyeNameList.Do();
					// The current system type comes from the server state as an untyped value,
					// which is cast to uint and then to the enum.
					BRABETIX.ESystemType systemType = (BRABETIX.ESystemType)(uint)((SoftwarePatterns.ISubjectEntryReadOnly)HWServerConnection.ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentSystemType).Get();
					if (systemType == NonATLSequentialSystemType || systemType == NonATLSequentialSystemTypeExtended)
					{
						HWServerConnection.Command_ActivateNonATLSequential activateSequential = new HWServerConnection.Command_ActivateNonATLSequential();
						activateSequential.bActivate = true;
						activateSequential.PostDo();
					}
					// An argument is loaded as an experiment when exactly three characters follow
					// its last dot and it does not contain ".lhw". For example, "D:\exp.lif" has
					// length 10 and its last dot at index 6, and 10 - 6 = 4, so it is loaded. An
					// argument with no dot gets -1 from LastIndexOf, so a three-character argument
					// such as "abc" also gives 3 - (-1) = 4 and is loaded.
					foreach (string commandLineArg in CommonDataStructures.AppEnvironment.CommandLineArgs)
					{
						int argLength = commandLineArg.Length;
						int dotIndex = commandLineArg.ToLower().LastIndexOf(".");
						if (argLength - dotIndex == 4 && !commandLineArg.Contains(".lhw"))
						{
							GUISubject.Commands.Command_LoadDMExperiment loadExperiment = new GUISubject.Commands.Command_LoadDMExperiment();
							loadExperiment.preLoadFileName = commandLineArg;
							loadExperiment.Do();
						}
					}
					GUISubject.DataManager.FreeVirtualMemoryForStartUp();
					// Form.Opacity takes values from 0.0 to 1.0, and Windows Forms clamps 100 down
					// to 1.0, which makes the window fully opaque.
					Opacity = 100d;
					// After the viewer is created, Invalidate(true) marks the form, the viewer
					// window and their children for repainting, and Update paints them at once
					// instead of waiting for queued paint messages.
					CreateViewer();
					this.Invalidate(true);
					this.Update();
					m_ViewerWnd.Invalidate(true);
					m_ViewerWnd.Update();
					// The help path is set once, after the viewer exists.
					VelmeTro.GUI.HelpState.HelpPath = CommonDataStructures.AppEnvironment.GetHelpDataPath();
					// Schedules stage 2 for one more interval later.
					m_Timer.Start();
					break;
				// Repeats the forced repaint of stage 1 one second later and leaves the timer
				// stopped.
				case 2:
					this.Invalidate(true);
					this.Update();
					m_ViewerWnd.Invalidate(true);
					m_ViewerWnd.Update();
					break;
			}
			// Incremented on every tick, and the subject manager is updated after every stage,
			// stage 2 included.
			m_TimerCounter++;
			SoftwarePatterns.SubjectManager.Update();
		}
		#endregion
	}
}
