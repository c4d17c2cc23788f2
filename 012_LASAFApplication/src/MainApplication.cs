/*
 * Starts a Windows Forms desktop application on its own STA thread and carries it through the
 * splash window, the single-instance check, logging, licence and data initialisation, the start-up
 * dialog and the main window, then shuts down and ends the process. Control runs Main → MainSTA →
 * MainSTA2 → MainSTAInner → MainEx. MainSTA2 catches anything that escapes the inner levels,
 * writes it to a log and exits. The command-line arguments and the splash form live in static
 * fields so every level can reach them. Later exceptions on the UI thread go to
 * CustomExceptionHandler, and those that escape entirely go to UnhandeldExceptionHandler; both
 * log, flush and launch an error-report tool or the log file.
 */
using VelmeTro.Win32;
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;
using CodeMeter;
using CommonDataStructures;
using CommonDataStructures.License;
using CommonDataStructures.SpectralDataBase;
using GUISubject;
using LASLife;
using LASLife.Forms;
using LASLife.GUI;
using VelmeTro.GUI;
using SoftwarePatterns;

namespace LASAFApplication
{
    /// <summary>
    /// Main Entry point of the application
    /// </summary>
    static class MainEntryPoint
    {
        #region Fields

        /// <summary>
        /// Holds the arguments given to Main, because the ThreadStart delegate used to start the
        /// STA thread takes no parameters.
        /// </summary>
        static string[] m_args;
        /// <summary>
        /// Splash window shown before initialisation. It is null when creating or showing it
        /// failed, so every later use checks for null first.
        /// </summary>
        static PreStartUpForm s_PreStartUpForm;

        #endregion Fields

        #region Methods

        /// <summary>
        /// Unhandeled Exception handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        static void UnhandeldExceptionHandler(object sender, UnhandledExceptionEventArgs args)
        {
            // Registered on AppDomain.UnhandledException in MainEx. It logs the exception,
            // releases the hardware server connection, then opens a report tool or the log file
            // for the user.
            Exception e = (Exception)args.ExceptionObject;

            // The trace is flushed before anything else so the log file is complete when it is
            // opened below.
            DebugTracer debugTracer = new DebugTracer();
            debugTracer.WriteLine("Unhandeled Exception!");
            debugTracer.Write(e);
            debugTracer.Trace();
            DebugSystem.Flush();

            // DeInit runs here as well as at the normal end of MainEx, so the hardware server
            // connection is also released when the process goes down on an unhandled exception.
            HWServerConnection.ServerInterface.DeInit();

            // The error-report program is preferred. Only when it is absent is the log file itself
            // started, which the shell opens with the program associated with its extension.
            string Createrrorreport = AppEnvironment.GetCreateErrorReportProgramName();
            if (File.Exists(Createrrorreport))
            {
                Process.Start(Createrrorreport);
            }
            else
            {
                if (File.Exists(DebugSystem.FileName))
                {
                    Process.Start(DebugSystem.FileName);
                }
            }
        }


        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Main returns right after starting the thread. The process stays alive because a new
            // Thread is a foreground thread by default, and it ends through Environment.Exit
            // further down.
            m_args = args;
            Thread thread = new Thread(new ThreadStart(MainSTA));
            // The apartment state can only be set before Start, which is why it is set here rather
            // than inside MainSTA.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        static void MainSTA()
        {
            try
            {
                // The splash is created and painted before any slow initialisation. No message
                // loop is running yet, so Invalidate followed by Update forces a synchronous paint
                // instead of waiting for a WM_PAINT that nothing would process.
                s_PreStartUpForm = new PreStartUpForm();
                s_PreStartUpForm.Show();
                s_PreStartUpForm.BringToFront();
                s_PreStartUpForm.Invalidate();
                s_PreStartUpForm.Update();
            }
            catch
            {
                // don't throw any exception

                s_PreStartUpForm = null;
            }

            // Runs whether or not the splash could be shown.
            MainSTA2();
        }

        static void MainSTA2()
        {
            bool freeVersion = false;
            string[] tmpargs = m_args;
            // Scans the raw arguments for /freeversion, compared case-insensitively, because the
            // log folder must be known before MainEx parses the arguments fully.
            foreach (string arg in tmpargs)
            {
                if (arg.ToLower() == "/freeversion")
                {
                    freeVersion = true;
                }
            }

            // An empty logPath makes every log name below relative, so those files land in the
            // current directory, which MainSTAInner sets to the executable folder once it reaches
            // that step.
            string logPath = "";
            if (freeVersion)
            {
                string path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
                path += "\\Alrinor Microsystems\\LAS AF Lite\\";

                // The folder is used only if it already exists. It is never created here, so a
                // missing folder falls back to the current directory.
                if (Directory.Exists(path))
                {
                    logPath = path;
                }
            }

            try
            {
                // Anything that escapes the whole start-up and run, including exceptions rethrown
                // by MainEx, ends up in the catch below.
                MainSTAInner(tmpargs, freeVersion, logPath);
            }
            catch (Exception e)
            {
                try
                {
                    // CreateText overwrites an existing file, so only the latest fatal exception
                    // is kept.
                    string fileName = logPath + "Exception.log"; 
                    if (freeVersion)
                    {
                        fileName = logPath + "LASAFLiteException.log";
                    }
                    FileInfo file = new FileInfo(fileName);
                    StreamWriter writer = file.CreateText();
                    // write a line of text to the file
                    writer.WriteLine(e.ToString());
                    writer.Flush();
                    // The message box comes after the text is written and flushed, so the log
                    // content exists even while the box is still open.
                    MessageBox.Show(e.Message, "LAS AF Critical Error", MessageBoxButtons.OK,
                        MessageBoxIcon.Error);

                    // immediate exit
                    System.Environment.Exit(0);
                }
                catch
                {
                    // the log could not be written; still tell the user
                    MessageBox.Show(e.Message, "LAS AF Critical Error", MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    System.Environment.Exit(0);
                }
            }
        }

        /// <summary>
        /// Looks for another running process with the same name. If one responds, it is brought to
        /// the front and each argument that looks like a file name with a three-character extension
        /// is sent to its main window, one character per message. Returns true only when at least
        /// one name was sent. A non-responding process can be killed after asking the user.
        /// </summary>
        static bool SendFileNameToOtherProcess()
        {
            bool bRet = false;
            bool launch = true;
            try
            {
                Process thisProc = Process.GetCurrentProcess();
                // The list includes this process itself, which the Id check below skips.
                Process[] curproclist = Process.GetProcessesByName(thisProc.ProcessName);
                foreach (Process proc in curproclist)
                {
                    // only run if that other process wasnt this process
                    if (thisProc.Id != proc.Id)
                    {
                        // start a different process if the first is not responding
                        if (proc.Responding)
                        {
                            // Clearing launch stops the search after this first responsive
                            // instance.
                            launch = false;
                            WindowsAPI.SetForegroundWindow(proc.MainWindowHandle);

                            // Reads the arguments that MainSTAInner stored in AppEnvironment
                            // before MainEx ran.
                            string[] cmdLineArgs = AppEnvironment.CommandLineArgs;
                            foreach (string arg in cmdLineArgs)
                            {
                                int argLen = arg.Length;
                                int dotIndex = arg.ToLower().LastIndexOf(".");
                                // Length minus the last dot index is 4 only when three characters
                                // follow the dot. For example, "scan.lif" has length 8 with the
                                // dot at 4, so it passes, while "scan.tiff" gives 9 - 4 = 5 and is
                                // not sent.
                                if ((argLen - dotIndex) == 4)
                                {
                                    // The sequence is a start message, one message per character
                                    // with the character code in lParam, then an end message. Each
                                    // carries this process's Id in wParam.
                                    WindowsAPI.SendMessage(proc.MainWindowHandle, MainFrame.WM_USER_FILENAME_START, thisProc.Id, 0);
                                    for (int i = 0; i < argLen; i++)
                                    {
                                        WindowsAPI.SendMessage(proc.MainWindowHandle, MainFrame.WM_USER_FILENAME_CHAR, thisProc.Id, arg[i]);
                                    }
                                    WindowsAPI.SendMessage(proc.MainWindowHandle, MainFrame.WM_USER_FILENAME_END, thisProc.Id, 0);
                                    bRet = true;
                                }
                            }                            
                        }
                        else
                        {
                            DialogResult answer = RALVONOMessageBox.Show("Found other Process which is not responding\r\n"
                                                                     + "Shall the other Process be terminated?",
                                                                     "LAS AF", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                            if (answer == DialogResult.Yes)
                            {
                                // After a kill, launch stays true and the loop moves on to the
                                // next matching process, so several hung instances can be removed
                                // in one pass.
                                proc.Kill();
                            }
                            else
                            {
                                // Declining also stops the search.
                                launch = false;
                            }
                        }
                    }
                    if (!launch)
                    {
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure here is only traced; the method then returns whatever bRet held at
                // that moment.
                DebugTracer debugTracer = new DebugTracer();
                debugTracer.Write(e);
                debugTracer.Trace();
            }
            return bRet;
        }

        /// <summary>
        /// Prepares process-wide state, runs MainEx, optionally starts an external program on exit,
        /// and ends the process with exit code 0. The method is left early only by an exception,
        /// which MainSTA2 handles.
        /// </summary>
        static void MainSTAInner(string[] args, bool bLite, string LogFilePath)
        {
            // The thread is already STA from Main; Mono throws on setting the apartment of a
            // started thread, so it is only set when it differs.
            if (System.Threading.Thread.CurrentThread.GetApartmentState() != System.Threading.ApartmentState.STA)
            {
                System.Threading.Thread.CurrentThread.SetApartmentState(System.Threading.ApartmentState.STA);
            }

            // The data container log uses the folder chosen in MainSTA2.
            DataManager.SetLogFileName(LogFilePath + @"DCLogFile.log");
                
            //try to reserve all of the virtual memory to this
            //process in order to aviod possible operating system
            //limitations due to extensive virtual memory
            //usage by other huge applications.
            //if this does not succeed, the memory remains usual
            DataManager.AllocVirtualMemoryForStartUp();

            // Must be stored before MainEx, because SendFileNameToOtherProcess reads the arguments
            // from here rather than from a parameter.
            AppEnvironment.CommandLineArgs = args;

            string exePath = AppEnvironment.GetExePath();
            // Later relative paths, including the log names when LogFilePath is empty, resolve
            // against the executable folder.
            Directory.SetCurrentDirectory(exePath);

            bool ok = true;
            if (ok)
            {
                MainEx(args, bLite, LogFilePath);
            }


            // ShutDownOnExit is checked first, so when both flags are set only the first program
            // is started.
            if (AppEnvironment.ShutDownOnExit)
            {
                System.Diagnostics.Process.Start("shutdown.exe", "-l");
            }
            else
            {
                if (AppEnvironment.LogOffOnExit)
                {
                    System.Diagnostics.Process.Start("xpepm.exe", "-shutdown");
                }
            }

            // Running a collection and the pending finalizers, then pausing briefly, lets
            // finalizers and any program just started proceed before Environment.Exit ends the
            // process and any remaining foreground threads.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            Thread.Sleep(500);
            System.Environment.Exit(0);
        }


        /// <summary>
        /// Called when the log file could not be opened for a reason other than another running
        /// instance. It reports the user's group, checked in the order Administrator, User, Guest
        /// with the first match winning, together with the folder that needs write access. If no
        /// group matches, the group line is left out.
        /// </summary>
        static private void CheckUserSecurity()
        {
            try
            {
                // The principal policy makes Thread.CurrentPrincipal a WindowsPrincipal so the
                // casts below work. If anything here throws, the catch shows a shorter message
                // without group details.
                AppDomain.CurrentDomain.SetPrincipalPolicy(PrincipalPolicy.WindowsPrincipal);
                WindowsPrincipal wp = (WindowsPrincipal)System.Threading.Thread.CurrentPrincipal;
                WindowsIdentity wi = (WindowsIdentity)wp.Identity;
                bool IsAdministrator = wp.IsInRole(WindowsBuiltInRole.Administrator);
                bool IsUser = wp.IsInRole(WindowsBuiltInRole.User);
                bool IsGuest = wp.IsInRole(WindowsBuiltInRole.Guest);

                string groupMessage = "";
                string appRootPath = AppEnvironment.GetAppRootPath();
                string extendedmsg = "\r\nYou must have Read & Write & Change permissions to folder/subfolders of\n "
                                     + appRootPath
                                     +
                                     " to run LAS AF successfully.\n Please contact your Administrator to configure the permissions of that folder. ";

                if (IsAdministrator)
                {
                    groupMessage = " You are logged on as a member of the Administrator group.\r\n";
                }
                else if (IsUser)
                {
                    groupMessage = " You are logged on as a member of the User group.\r\n";
                }
                else if (IsGuest)
                {
                    groupMessage = " You are logged on as a member of the Guest group.\r\n";
                }

                string msg = "Cannot start LAS AF because of insufficient folder permissions!\r\nDetails:\r\n";
                RALVONOMessageBox.Show(msg + groupMessage + extendedmsg);
            }
            catch (Exception e)
            {
                DebugTracer debugTracer = new DebugTracer();
                debugTracer.Write(e);
                debugTracer.Trace();
                RALVONOMessageBox.Show("Cannot start LAS AF due to insufficient folder permissions. "
                                   + "Please contact your Administrator to configure the permissions of the Program Files folder");
            }
        }

        /// <summary>
        /// Runs the application proper. It opens the log, which doubles as the single-instance
        /// check, installs exception handlers, applies command-line switches, checks licences,
        /// initialises the data container and shows the start-up dialog. If that dialog returns OK,
        /// it runs the main window. Afterwards it logs off and releases the licence checkers and
        /// data manager, and the outer finally flushes the log on every path.
        /// </summary>
        static void MainEx(string[] args, bool bLite, string LogFilePath)
        {
            try
            {
                // init LAS AF logs
                // debug mode should run as process only once too

                bool result = false;
                // The log name depends on the free-version flag, so the full and free versions use
                // separate logs and therefore separate instance checks.
                string logFile = LogFilePath + "LASAFLogfile.log";
                if (bLite)
                {
                    logFile = LogFilePath + "LASAFLiteLogfile.log";
                }

                try
                {
                    // A failure here is how a second instance is detected.
                    DebugSystem.Init(logFile);
                }
                catch (Exception e)
                {
                    // An IOException on an existing log file is taken to mean another instance
                    // holds it. If no file name could be forwarded, the user is told the process
                    // is already running. Either way, this instance stops without doing anything
                    // else.
                    if (File.Exists(logFile) && (e is IOException))
                    {
                        // find process if exists
                        if (!SendFileNameToOtherProcess())
                        {
                            RALVONOMessageBox.Show("The process is already started\r\n", "LAS AF", MessageBoxButtons.OK,
                                               MessageBoxIcon.Information);
                            return;
                        }
                        else
                        {
                            return;
                        }
                    }
                    else
                    {
                        // Any other failure is treated as a folder permission problem.
                        CheckUserSecurity();
                        return;
                    }
                }

                // Add the event handler for handling UI thread unhandeled exceptions.
                AppDomain currentDomain = AppDomain.CurrentDomain;
                // Both handlers are installed only after logging works, since both write to the
                // log.
                currentDomain.UnhandledException += UnhandeldExceptionHandler;

                //Set up exception handlers so we can catch any unhandeled exception/errors
                CustomExceptionHandler ceh = new CustomExceptionHandler();
                // Application.ThreadException receives exceptions thrown in UI event handlers of
                // the message loop started below.
                Application.ThreadException += ceh.OnThreadException;

                try
                {
                    // One adapter routes the trace output of both libraries into this
                    // application's log.
                    GUILibTraceDiversion GUILibTraceDiverter = new GUILibTraceDiversion();
                    VelmeTro.Pattern.GUILibDebugTracer.TraceDiversion = GUILibTraceDiverter;
                    ImageProcessing.ImageProcessingDebugTracer.TraceDiversion = GUILibTraceDiverter;

                    // Logging

                    DebugTracer debugTracer = new DebugTracer();

                    debugTracer.Write("Start LASLife: Command Line:");

                    DebugSwitches.bBetaMode = false;

                    // Verbose.
                    foreach (string arg in args)
                    {
                        // Each argument is logged and compared case-insensitively against every
                        // switch, so several switches combine. For /local and /lan, the later one
                        // wins. /debug also turns on service mode.
                        debugTracer.Write(arg + " ");
                        if (arg.ToLower() == "/verbose")
                        {
                            DebugSwitches.bEntryValues = true;
                            DebugSwitches.bInitialization = true;
                            DebugSwitches.bUpdating = true;
                        }

                        if (arg.ToLower() == "/debug")
                        {
                            DebugSwitches.bDebugMode = true;
                            DebugSwitches.bServiceMode = true;
                        }

                        if (arg.ToLower() == "/service")
                        {
                            DebugSwitches.bServiceMode = true;
                        }

                        if (arg.ToLower() == "/freeversion")
                        {
                            LicenseHelper.IsFreeVersion = true;
                        }

                        if (arg.ToLower() == "/local")
                        {
                            LicenseHelper.WantedAccessOption = CmAccessOption.Local;
                        }

                        if (arg.ToLower() == "/lan")
                        {
                            LicenseHelper.WantedAccessOption = CmAccessOption.Lan;
                        }
                        
                        if (arg.ToLower() == "/sean42")
                        {
                            // /sean42 runs DyeToSpectrumConv.Do immediately, during argument
                            // parsing and before the data container is initialised.
                            DyeToSpectrumConv.Do();
                        }
                        
                        if (arg.ToLower() == "/onemonitor")
                        {
                            GUIManager.StartUpOneMonitor = true;
                        }
                        if (arg.ToLower() == "/twomonitors")
                        {
                            GUIManager.StartUpTwoMonitors = true;
                        }
                    }
                    // Applied after the loop, so the free version always starts with one monitor
                    // and without service mode, wherever /freeversion appears and whatever other
                    // switches are given.
                    if (LicenseHelper.IsFreeVersion)
                    {
                        GUIManager.StartUpOneMonitor = true;
                        GUIManager.StartUpTwoMonitors = false;
                        DebugSwitches.bServiceMode = false;
                    }

                    try
                    {
                        // A failure in InitUserPath stops start-up with a message, while a failure
                        // while refreshing the splash is ignored.
                        AppEnvironment.InitUserPath();
                        try
                        {
                            if (s_PreStartUpForm != null)
                            {
                                s_PreStartUpForm.BringToFront();
                                s_PreStartUpForm.Update();
                            }
                        }
                        catch
                        {
                            // don't throw
                        }
                    }
                    catch (Exception e)
                    {
                        RALVONOMessageBox.Show("Cannot start LAS AF!\r\nDetails:" + e.Message);
                        return;
                    }

                    debugTracer.WriteLine("");
                    debugTracer.WriteLine("Path: " + AppEnvironment.GetExePath());
                    debugTracer.WriteLine("ApplicationDataPath: " + AppEnvironment.GetApplicationDataPath());
                    debugTracer.WriteLine("User: " + Environment.UserName + ", " + AppEnvironment.GetUserName());
                    debugTracer.WriteLine("UserDataPath: " + AppEnvironment.GetUserDataPath());

                    debugTracer.Trace();

                    if (DebugSwitches.bServiceMode)
                    {
                        DialogResult res
                            = RALVONOMessageBox.Show(
                                "You are starting LAS AF in Service Mode.\r\nPlease, remove the /service"
                                + " flag from the shortcut if you have finished your work!",
                                "LAS AF",
                                MessageBoxButtons.OKCancel,
                                MessageBoxIcon.Information);
                        // Returning here skips the cleanup at the end of the method; only the log
                        // flushes in the finally blocks run.
                        if (res == DialogResult.Cancel)
                        {
                            return;
                        }
                    }
                    

                    try
                    {
                        // Licence expiry problems only produce a message. Start-up continues in
                        // both the warning case and the error case.
                        LicenseLiveTimeChecker.Init();
                        LicenseLiveTimeChecker.StickExpirationInfo[] stickExpirationInfoArr =
                            LicenseLiveTimeChecker.Instance().ExpiredStickInfo;
                        if (stickExpirationInfoArr.Length != 0)
                        {
                            string mssg = "";
                            foreach (LicenseLiveTimeChecker.StickExpirationInfo stickExpirationInfo in
                                 stickExpirationInfoArr)
                            {
                                mssg += ("One or more licenses on code meta stick #" + stickExpirationInfo.SerialNumber + "");
                                // A remaining time of zero or less counts as expired. Otherwise
                                // the days are rounded, so 2.6 days shows as 3; Math.Round rounds
                                // halves to even, so 2.5 shows as 2.
                                if (stickExpirationInfo.NextDate.TotalDays <= 0)
                                {
                                    mssg += " are expired";
                                }
                                else
                                {
                                    mssg += (" will be expired in " + Math.Round(stickExpirationInfo.NextDate.TotalDays)
                                             + " days.\n");
                                }
                            }
                            mssg += "\n" + LicenseLiveTimeChecker.Instance().CreateLicenseString();
                            MessageBox.Show(mssg + "\n", "LAS AF", MessageBoxButtons.OK);
                        }
                    }
                    catch (Exception exeption)
                    {
                        DebugTracer debugTracer1 = new DebugTracer();
                        debugTracer1.Write(exeption);
                        debugTracer1.Trace();
                        MessageBox.Show(
                            "Cannot check the dongle (CM Stick)!\r\nIf you have problemes running LAS AF please restart the Codemeter service or the computer",
                            "LAS AF", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    try
                    {
                        // A DMException is described to the user and rethrown. It then unwinds
                        // through the catch below and MainSTA2, where it is logged and the process
                        // exits.
                        DataManager.Instance.Init();
                    }
                    catch (TaldeVel.DMException e)
                    {
                        string error = "The DataContainer could not be initialized!\r\n";
                        error += e.GetDescription();
                        RALVONOMessageBox.Show(error);
                        throw;
                    }

                    debugTracer.Write("Create Startup Dialog");
                    debugTracer.Trace();

                    HWServerSyncMessageHandler.CreateInstance();
                    FormStartUp startUpForm = FormStartUp.CreateInstance();

                    try
                    {
                        // The splash is closed just before the modal start-up dialog appears, so
                        // one window replaces the other.
                        if (s_PreStartUpForm != null && !s_PreStartUpForm.IsDisposed)
                        {
                            s_PreStartUpForm.Close();
                        }
                    }
                    catch
                    {
                        // don't throw
                    }
                    debugTracer.Write("Show Startup Dialog");
                    debugTracer.Trace();

                    startUpForm.ShowDialog();
                    // result stays false unless the dialog returned OK, in which case the main
                    // window and the final LogOff are skipped.
                    result = (startUpForm.DialogResult == DialogResult.OK);
                    debugTracer.Write("Dispose Startup Dialog");
                    debugTracer.Trace();

                    if (result)
                    {
                        // position start up form
                        Rectangle screenRect = Screen.PrimaryScreen.Bounds;
                        // Centres the form on the primary screen. On a 1920x1080 screen at (0,0),
                        // a 400x300 form goes to (960-200, 540-150) = (760, 390). The form stays
                        // visible while MainFrame is created.
                        startUpForm.Location = new System.Drawing.Point(screenRect.Left + (screenRect.Width / 2) -
                                                                        (startUpForm.Width / 2),
                                                                        screenRect.Top + (screenRect.Height / 2) -
                                                                        (startUpForm.Height / 2));

                        startUpForm.Show();
                        startUpForm.Update();
                        startUpForm.Refresh();
                        startUpForm.BringToFront();
                        

                        debugTracer.Write("Start Main Application");
                        debugTracer.Trace();
                        // CreateInstance sets up the instance that Application.Run uses below;
                        // fmain itself is not used again.
                        MainFrame fmain = MainFrame.CreateInstance();
                        
                        try
                        {
                            // Blocks until the main window closes. An exception escaping the loop
                            // goes to the same handler as UI thread exceptions, and the
                            // application is then marked aborted, so result becomes false and
                            // LogOff is skipped.
                            Application.Run(MainFrame.Instance);
                        }
                        catch (Exception e)
                        {
                            ThreadExceptionEventArgs exeption = new ThreadExceptionEventArgs(e);
                            ceh.OnThreadException(null, exeption );
                            AppEnvironment.ApplicationAborted = true;
                            Application.Exit();
                        }
                        result = !AppEnvironment.ApplicationAborted;
                    }
                    // Runs whether or not the main window was shown.
                    HWServerConnection.ServerInterface.DeInit();
                    debugTracer.Write("Shut down LASLife");
                    debugTracer.Trace();
                }
                catch (Exception e)
                {
                    // Logged and flushed before rethrowing, so the cause is in the log even though
                    // the process ends in MainSTA2.
                    DebugTracer debugTracer = new DebugTracer();
                    debugTracer.Write(e);
                    debugTracer.Trace();
                    DebugSystem.Flush();
                    throw;
                }
                finally
                {
                    DebugSystem.Flush();
                }
                // Finalizers run before LogOff and before the licence checkers are released.
                GC.Collect();
                GC.WaitForPendingFinalizers();
                if (result)
                {
                    // LogOff follows only a completed run of the main window. The licence checkers
                    // and the data manager are released on every path that reaches this point.
                    DataManager.Instance.LogOff();
                }
                MainLicenseChecker.Exit();
                LicenseLiveTimeChecker.Exit();
                DataManager.Instance.Dispose();
            }
            finally
            {
                DebugSystem.Flush();
            }
        }

        #endregion Methods

        #region Classes

        /// <summary>
        /// Borderless 300x100 splash window centred on the screen. It has no controls and draws its
        /// own border and text in OnPaint.
        /// </summary>
        class PreStartUpForm : Form
        {
            #region Constructors

            public PreStartUpForm()
            {
                Text = "LAS AF";
                MaximizeBox = false;
                MinimizeBox = false;
                Width = 300;
                Height = 100;
                FormBorderStyle = FormBorderStyle.None;
                Focus();

                CenterToScreen();
                BringToFront();
                UpdateZOrder();
            }

            #endregion Constructors

            #region Methods

            protected override void OnPaint(PaintEventArgs e)
            {
                base.OnPaint(e);

                StringFormat sf = new StringFormat { LineAlignment = StringAlignment.Center, Alignment = StringAlignment.Center };
                Graphics g = e.Graphics;
                // The border is drawn one pixel inside the size so all four edges are visible.
                g.DrawRectangle(Pens.Black, 0, 0, Width - 1, Height - 1);
                g.DrawString("Initializing LAS AF. Please wait...", new Font("Microsoft Sans Serif", 12, FontStyle.Bold), new SolidBrush(Color.Black), new RectangleF(0, 0, Width, Height), sf);
            }

            #endregion Methods
        }

        #endregion Classes
    }

    /// <summary>
    /// Adapter that implements the trace-diversion interfaces of both libraries with one method
    /// forwarding to the application's DebugSystem.
    /// </summary>
    class GUILibTraceDiversion : ImageProcessing.IDebugTraceDiversion, VelmeTro.Pattern.IDebugTraceDiversion
    {
        #region Methods

        public void Trace(string TranceString)
        {
            SoftwarePatterns.DebugSystem.Trace(TranceString);
        }

        #endregion Methods
    }

    /// <summary>
    /// Handles exceptions from Application.ThreadException as well as those caught around
    /// Application.Run. It logs them and opens a report, then asks the user what to do. Only Abort,
    /// or a failure to show the dialog, marks the application aborted and exits the message loop;
    /// Retry and Ignore let it keep running.
    /// </summary>
    class CustomExceptionHandler
    {
        public void OnThreadException(object sender, ThreadExceptionEventArgs t)
        {
            // The flag is cleared first and set again only on the exit paths below, so after Retry
            // or Ignore it reads false.
            AppEnvironment.ApplicationAborted = false;
            try
            {
                DebugTracer debugTracer = new DebugTracer();
                debugTracer.WriteLine("Unhandeled Exception!");
                debugTracer.Write(t.Exception);
                debugTracer.Trace();
                DebugSystem.Flush();
                
                string Createrrorreport = AppEnvironment.GetCreateErrorReportProgramName();
                if (File.Exists(Createrrorreport))
                {
                    Process.Start(Createrrorreport);
                }
                else
                {
                    if (File.Exists(DebugSystem.FileName))
                    {
                        Process.Start(DebugSystem.FileName);
                    }
                }
            }
            catch
            {
            }

            // Cancel is the default if the dialog throws, so the Abort check below does not fire
            // on that path; the fallback has already exited by then.
            DialogResult result = DialogResult.Cancel;
            try
            {
                result = this.ShowThreadExceptionDialog(t.Exception);
            }
            catch
            {
                try
                {
                    // The answer from the fallback box is ignored; the finally exits regardless.
                    MessageBox.Show("Fatal Error", "Fatal Error", MessageBoxButtons.AbortRetryIgnore,
                                    MessageBoxIcon.Error);
                }
                finally
                {
                    AppEnvironment.ApplicationAborted = true;
                    Application.Exit();
                }
            }

            // Exits the program when the user clicks Abort.
            if (result == DialogResult.Abort)
            {
                AppEnvironment.ApplicationAborted = true;
                Application.Exit();
            }
        }

        DialogResult ShowThreadExceptionDialog(Exception e)
        {
            // The exception message is appended to fixed text, and the button the user picks
            // decides what OnThreadException does.
            string errorMsg = "An error occurred please contact your adminstrator.\n\n";
            errorMsg = errorMsg + e.Message + "\n\n";
            return RALVONOMessageBox.Show(errorMsg, "LAS AF - Critical Error", MessageBoxButtons.AbortRetryIgnore,
                                      MessageBoxIcon.Error);
        }
    }
}
