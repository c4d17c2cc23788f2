/*
 * Splash and startup dialog. After a one-second timer tick it checks licenses. For non-free
 * licenses it then starts or attaches to the hardware server, fills a menu of hardware
 * configuration files, and lets the user pick a configuration, a microscope stand and optional
 * scan modes before the configuration is loaded and the server tree connected. Progress lines from
 * TextOut and LineOut, hardware init post messages and server async messages collect in
 * m_StringList, and OnPaint draws the last three into m_rTextOut. The user's last configuration
 * and mode flags are read from and written to a per-user XML file. Success or cancel is reported
 * through DialogResult, and one shared instance is kept in a static field.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Collections;

using System.Windows.Forms;
using BRABETIX;

using System.Xml;

using VelmeTro.GUI;
using VelmeTro.General;
using VelmeTro.Win32;

using Microsoft.Win32;

using System.Threading;
using System.IO;

using System.Diagnostics;

namespace LASLife.Forms
{
    /// <summary>
    /// Summary description for FormStartUp.
    /// </summary>
    public partial class FormStartUp : VelmeTro.GUI.LMSForm {
        /// <summary>
        /// Shared instance. It is null until CreateInstance runs, and null again after
        /// DeleteInstance.
        /// </summary>
        public static FormStartUp m_Instance;
        public static FormStartUp Instance {
            get{ return m_Instance; }
        }

        /// <summary>
        /// Creates the form on the first call and returns that same object on every later call
        /// until DeleteInstance clears the field.
        /// </summary>
        public static FormStartUp CreateInstance() {
            if (m_Instance == null) {
                m_Instance = new FormStartUp();
            }

            return m_Instance;
        }

        /// <summary>
        /// Disposing the form also detaches its event subscriptions in Dispose. Clearing the field
        /// makes the next CreateInstance build a new form.
        /// </summary>
        public static void DeleteInstance() {
            if (m_Instance != null) {
                m_Instance.Dispose();
                m_Instance = null;
            }
        }

        // fields & members
        private Hashtable m_ConfigIndex = new Hashtable();
        /// <summary>
        /// Used as a one-shot timer: m_Timer_Tick stops it on the first tick, so license checking
        /// and hardware init run once, about a second after construction, on the UI thread.
        /// </summary>
        private System.Windows.Forms.Timer m_Timer = new System.Windows.Forms.Timer();

        /// <summary>
        /// Assigned only after the hardware server initialises without error. Dispose detaches the
        /// async message handler only when this is non-null.
        /// </summary>
        HWServerConnection.ServerInterface m_ServerInterface;
        /// <summary>
        /// Microscope stand name passed to LoadHWConfig. An empty value means no stand is selected,
        /// and LoadHWConfigAndConnect then refuses to load a configuration.
        /// </summary>
        private string m_CurrentMicroscope = "";
        private PictureBox pictureBox1;
        /// <summary>
        /// Version text drawn on the splash and stored in the server state node after connecting.
        /// It is empty if the version lookup throws.
        /// </summary>
        private string m_sVersion;

        // from here it sucks - this routines should not be here
        private ArrayList m_StringList;
        /// <summary>
        /// Area holding the progress lines. TextOut invalidates only this rectangle, and OnPaint
        /// clears it with the back color before drawing the newest lines.
        /// </summary>
        private System.Drawing.Rectangle m_rTextOut;
        /// <summary>
        /// Form handle, captured in the first timer tick. TextOut and OnAfterShowingMessageBox pass
        /// it to UpdateWindow to force an immediate repaint while init work keeps the message loop
        /// busy.
        /// </summary>
        private IntPtr m_DummyHandle;

        private VelmeTro.GUI.LMSButton m_ButtonOK;
        private VelmeTro.GUI.LMSButton m_ButtonCancel;
        private VelmeTro.GUI.RALVONOContextMenu lmsContextMenu;
        private VelmeTro.GUI.LMSLinkLabel lmsLinkLabel1;

        private VelmeTro.GUI.LMSLinkLabel m_LinkLabelMicroscope;
        private VelmeTro.GUI.RALVONOContextMenu m_ContextMenuMicroscope;
        private VelmeTro.GUI.LMSLabel lmsLabel1;
        private VelmeTro.GUI.LMSCheckBox lmsCheckBox_Resonant;

        private VelmeTro.GUI.LMSCheckBox lmsCheckBox_Hawkeye;
        private PictureBox pictureBox2;
        private VelmeTro.GUI.LMSCheckBox lmsCheckBox_STED_MP;

        /// <summary>
        /// Set by CheckHWConfig from the capability bits of the checked configuration. They decide
        /// whether the matching check box is shown and whether CheckSaveParameter copies its state.
        /// </summary>
        private bool m_CanDoHawkeye;
        private bool m_CanDoResonant;
        private bool m_CanDoSTED;
        /// <summary>
        /// User choices for the optional modes. LoadLastLHWName reads them from the per-user file,
        /// CheckHWConfig applies them to the check boxes, and SaveLastLHWName writes them back.
        /// </summary>
        private bool m_HawkeyeSetup;
        private bool m_ResonantSetup;
        private bool m_STEDSetup;
        private VelmeTro.GUI.LMSLabel lmsLabelRemotecare;

        private delegate void StartDelegate();

        private FormStartUp() {
            m_HawkeyeSetup = false;
            m_ResonantSetup = false;
            m_STEDSetup = false;
            m_CanDoHawkeye = false;
            m_CanDoResonant = false;
            m_CanDoSTED = false;

            SoftwarePatterns.MessageDecoupler.Instance.RenewMessageDecoupler();

            // The subscriptions made in the constructor are undone in Dispose. Registering the
            // message box handler does nothing if no error processor is registered at this point.
            RegisterAfterShowingMessageBoxEvent();

            // Every hardware init post message adds its text as a progress line through
            // ProcessHWInitEvents.
            SoftwarePatterns.TPostMessage<GUISubject.PostMessages.PostMessage_HWMessageInitDevice>
                .GetHandler().Event 
                += new SoftwarePatterns.PostMessageChangeHandler(ProcessHWInitEvents);            

            // Double buffering keeps the frequent partial repaints of the text area from
            // flickering.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint
               | ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            try {
                //Version Info
                m_sVersion = VelmeTro.InternetUpdate.UpdaterLink.FindRegisteredVersion("LAS AF");
                if (m_sVersion == null || m_sVersion.Equals(""))
                    m_sVersion = FormatVersion(Application.ProductVersion);
            } catch {
                m_sVersion = "";
            }

            // pictureBox1 and the other child controls are created inside InitializeComponent, so
            // every step that touches them must follow this call.
            InitializeComponent();

            CloseBtnBox.Hide();
            MinimizeBtnBox.Hide();
            MaximizeBtnBox.Hide();

            //Splash screen drawing variables
            m_StringList = new ArrayList();
            // Text area 400 by 60 pixels starting at (20, 240). OnResize replaces it with a
            // rectangle anchored to the bottom of the client area.
            m_rTextOut = new Rectangle(20, 240, 400, 60);

            pictureBox1.Image = ResLibrary.ResObj.Instance.GetBitmap("ID_SplashScreen");

            SoftwarePatterns.DebugTracer Debug = new SoftwarePatterns.DebugTracer();
            Debug.Write(ResLibrary.ResObj.Instance.GetString("ID_PRODUCT") + " Version: " + m_sVersion);
            Debug.Trace();

            // Interval of 1000 ms. The handler stops the timer as its first step, so only one tick
            // is handled.
            m_Timer.Tick += new System.EventHandler(m_Timer_Tick);
            m_Timer.Interval = 1000;
            m_Timer.Start();

            ShowInTaskbar = true;
            Text = ResLibrary.ResObj.Instance.GetString("ID_PRODUCT");

            // Passing false only shows whether the remote-care agent is running. It neither
            // queries the online state nor adds a progress line.
            SetRemoteCareLabelText(false);
        }

        /// <summary>
        /// Subscribes through the shared error processor. If no such processor exists this is a
        /// no-op, and so is the matching unsubscribe.
        /// </summary>
        void RegisterAfterShowingMessageBoxEvent() {
            UseHWServerSyncMessageErrorProcessor(p => p.AfterShowingMessageBox += OnAfterShowingMessageBox);
        }

        /// <summary>
        /// Removes the same handler. Dispose calls this so the processor no longer repaints a
        /// disposed form.
        /// </summary>
        void UnregisterAfterShowingMessageBoxEvent() {
            UseHWServerSyncMessageErrorProcessor(p => p.AfterShowingMessageBox -= OnAfterShowingMessageBox);
        }

        /// <summary>
        /// Runs the given action on the processor found by GetHWServerSyncMessageErrorProcessor,
        /// and skips it when that returns null.
        /// </summary>
        void UseHWServerSyncMessageErrorProcessor(Action<GUISubject.HWServerSyncMessageProcessors.HWServerSyncMessageErrorProcessor> processor) {
            GUISubject.HWServerSyncMessageProcessors.HWServerSyncMessageErrorProcessor errorProcessor = GetHWServerSyncMessageErrorProcessor();

            if (errorProcessor != null) {
                processor(errorProcessor);
            }
        }

        /// <summary>
        /// Scans every registered sync message processor without stopping early, so if several are
        /// of the error processor type the last one is returned. Returns null when there is none.
        /// </summary>
        GUISubject.HWServerSyncMessageProcessors.HWServerSyncMessageErrorProcessor GetHWServerSyncMessageErrorProcessor() {
            GUISubject.HWServerSyncMessageProcessors.HWServerSyncMessageErrorProcessor result = null;

            foreach (GUISubject.Interfaces.IHWServerSyncMessageProcessor hWServerSyncMessageProcessor in GUISubject.HWServerSyncMessageHandler.Instance.HWServerSyncMessageProcessors) {
                if (hWServerSyncMessageProcessor is GUISubject.HWServerSyncMessageProcessors.HWServerSyncMessageErrorProcessor) {
                    result = (GUISubject.HWServerSyncMessageProcessors.HWServerSyncMessageErrorProcessor)hWServerSyncMessageProcessor;
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the same product and version text that the constructor writes to the debug
        /// trace.
        /// </summary>
        public string GetLasafVersion(){
            return ResLibrary.ResObj.Instance.GetString("ID_PRODUCT") + " Version: " + m_sVersion;
        }

        /// <summary>
        /// After a message box closes, the whole form is invalidated and painted at once, so the
        /// area it covered is redrawn even while init work keeps the message loop busy.
        /// </summary>
        void OnAfterShowingMessageBox(object sender, EventArgs e) {
            Invalidate();
            WindowsAPI.UpdateWindow(m_DummyHandle);
        }

        /// <summary>
        /// The payload is cast to the init device message type; a payload of another type would
        /// throw here. Its Message text becomes one progress line.
        /// </summary>
        void ProcessHWInitEvents(Object source, SoftwarePatterns.PostMessageArgs e) {
            GUISubject.PostMessages.PostMessage_HWMessageInitDevice postMessage = (GUISubject.PostMessages.PostMessage_HWMessageInitDevice)e.Information;
            LineOut(postMessage.Message);
        }

        #region own Code

        /// <summary>
        /// Only the getter is overridden, and it depends only on GUIRender.NewStyle. A BackColor
        /// assigned by the designer therefore does not change what this returns. OnPaint uses this
        /// value to clear the text area.
        /// </summary>
        public override System.Drawing.Color BackColor {
            get {
                if (GUIRender.NewStyle){
                    return LMSColor.GrayWhite;
                }else{
                    return LMSColor.White;
                }
            }
        }

        /// <summary>
        /// Draws the frame and a black strip 9 px wide and 98 px tall to the right of the image.
        /// With the image at (1,1) sized 511 by 126, its bottom is 127, so the three product lines
        /// start at y 162, 190 and 210.
        /// </summary>
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e) {
            base.OnPaint(e);
            
            Graphics g = e.Graphics;
            
            // draw border, it is possible that we don't have a border because of new UI style
            g.DrawRectangle(Pens.Black, 0, 0, this.Width - 1, this.Height - 1);

            // draw sidebar of image in black
            g.FillRectangle(Brushes.Black, pictureBox1.Right, 0, 9, 98);

            // draw border right of image            
            g.DrawLine(Pens.Black, pictureBox1.Right, 0, pictureBox1.Right, pictureBox1.Bottom + 77 );

            // draw texts
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            
            string sLASAF = "Alrinor Application Suite";
            string sAdvancedComputerResources = "Advanced Fluorescence";

            // Free versions get a suffix on the second line, and a beta suffix is added after that
            // when beta mode is on. For non-free versions, beta mode marks the first line instead,
            // and the extra warning below is drawn only in that case.
            if (CommonDataStructures.License.LicenseHelper.IsFreeVersion){
                sAdvancedComputerResources += " Lite";

                if (SoftwarePatterns.DebugSwitches.bBetaMode){
                   sAdvancedComputerResources += " Release Candidate";
                }
            }else{
               if (SoftwarePatterns.DebugSwitches.bBetaMode){
                   sLASAF += " BETA VERSION !";
                }
            }
            g.DrawString( sLASAF, new Font("Microsoft Sans Serif", 18), 
                new SolidBrush( LMSColor.DustyGray ), 
                20, pictureBox1.Bottom + 35 );

            g.DrawString( sAdvancedComputerResources, FontHelper.GetUnivers57Font( 12, FontStyle.Regular ), Brushes.Black, 25, pictureBox1.Bottom + 63 );

            g.DrawString(m_sVersion, FontHelper.GetUnivers57Font(9, FontStyle.Regular), Brushes.Black, 25, pictureBox1.Bottom + 83);

            if (SoftwarePatterns.DebugSwitches.bBetaMode && !CommonDataStructures.License.LicenseHelper.IsFreeVersion) {
                g.DrawString("BETA VERSION! Do not sell or distribute!", FontHelper.GetUnivers57Font(12, FontStyle.Regular), Brushes.Black, 25, pictureBox1.Bottom + 120);
            }

            // Filling the text area first removes the older lines, because TextOut invalidates
            // only this rectangle and the new text is drawn over it.
            using (SolidBrush BackBrush = new SolidBrush(this.BackColor)){
                g.FillRectangle(BackBrush, m_rTextOut);
            }

            string s1 = "";
            string s2 = "";
            string s3 = "";
        
            // GetStrings returns the last three entries. They are drawn 15 px apart with the
            // newest at the bottom, and a separator line runs 5 px below the area.
            this.GetStrings(ref s1, ref s2, ref s3);
            using (SolidBrush textbrush = new SolidBrush(LMSColor.TextColor)){

                g.DrawString( s1, FontHelper.GetUnivers57Font(8.0F, FontStyle.Regular), textbrush, 25, m_rTextOut.Top);
                g.DrawString( s2, FontHelper.GetUnivers57Font(8.0F, FontStyle.Regular), textbrush, 25, m_rTextOut.Top + 15);
                g.DrawString( s3, FontHelper.GetUnivers57Font(8.0F, FontStyle.Regular), textbrush, 25, m_rTextOut.Top + 30);

                g.DrawLine(Pens.Black, 10, m_rTextOut.Bottom + 5, ClientRectangle.Right - 10, m_rTextOut.Bottom + 5);
            }
        }

        /// <summary>
        /// Keeps the text area 110 px above the bottom of the client area. For the 380 px high
        /// client area it spans y 270 to 315, with the separator at 320.
        /// </summary>
        protected override void OnResize(EventArgs e) {
            base.OnResize(e);
            
            m_rTextOut = new Rectangle(25, this.ClientRectangle.Bottom - 110, 400, 45);
        }

        /// <summary>
        /// Each call adds a separate entry, so TextOut("Init Hardware Server...") followed by
        /// LineOut("Error") shows as two lines. UpdateWindow paints the invalidated area
        /// immediately instead of waiting for the message loop.
        /// </summary>
        private void TextOut(string Text) {
            m_StringList.Add(Text);
            this.Invalidate(m_rTextOut);
            WindowsAPI.UpdateWindow(m_DummyHandle);
        }
     
        /// <summary>
        /// Adds CR LF to the entry. OnPaint draws entries from TextOut and LineOut the same way.
        /// </summary>
        private void LineOut(string Text) {
            TextOut(Text + "\r\n");
        }

        /// <summary>
        /// Per-user XML file in the application data folder. It holds each user's last
        /// configuration path and mode flags.
        /// </summary>
        private string LastConfigFileName {
            get {
                string strPath = CommonDataStructures.AppEnvironment.GetApplicationDataPath();

                strPath += @"\LastLoadedConfig.xml";
                return strPath;
            }
        }

        // Get the last loaded configuration filename for the current user
        private string LoadLastLHWName() {
            // Expects a root element whose children carry Name, ConfigName, Resonant, STED and
            // AFC-Mode attributes. For the child matching the current user name, it returns
            // ConfigName and sets the three setup flags; only the exact text "True" counts as set.
            // If several children match, the last one wins. A missing or unreadable file, or any
            // other exception, returns the value found so far, normally empty.
            string strHWName = "";

            try {
                string username = CommonDataStructures.AppEnvironment.GetUserName();
            
                System.Xml.XmlDocument xDoc = new System.Xml.XmlDocument();
                xDoc.XmlResolver = null;
                xDoc.Load(LastConfigFileName);

                // find the user in the users node         
                XmlElement RootElement = xDoc.DocumentElement;
                if (RootElement == null) {
                    return strHWName; // empty
                }

                foreach (XmlElement UserElement in RootElement.ChildNodes) {
                    if(UserElement.GetAttribute("Name").CompareTo(username)==0){
                        strHWName  = UserElement.GetAttribute("ConfigName");
                        m_ResonantSetup = UserElement.GetAttribute("Resonant") == "True";
                        m_STEDSetup = UserElement.GetAttribute("STED") == "True";
                        m_HawkeyeSetup = UserElement.GetAttribute("AFC-Mode") == "True";
                    }
                }
            } catch {
            }
            return strHWName;
        }
  
        // Save the configuration name and the config php flags for the current use
        private void SaveLastLHWName(string LastConfigName) {
            // Loads the existing file if it exists. If it is missing or cannot be parsed,
            // RootElement stays null, and a new document with a Users root is built. That new
            // document replaces the file on save, entries of other users included.
            XmlDocument xDoc = null;
            XmlElement  UserElement = null;
            XmlElement  RootElement = null;

            // Get user name
            string username = CommonDataStructures.AppEnvironment.GetUserName();

            try {
                xDoc = new System.Xml.XmlDocument();
                xDoc.XmlResolver = null;
                
                if(File.Exists( LastConfigFileName ))
                {
                    xDoc.Load( LastConfigFileName );
                    RootElement = xDoc.DocumentElement;
                }
            } catch {
            }

            try {             
                if (RootElement == null) {
                    // create file ( root node )
                    xDoc = new System.Xml.XmlDocument();
                    RootElement = xDoc.CreateElement("Users");
                    xDoc.AppendChild(RootElement);
                }

                // look if the user has alredy a node
                foreach (XmlElement userElement in RootElement.ChildNodes) {
                    // Uses the last child whose Name matches the current user. A new UserInfo
                    // element is appended only when none matches.
                    if(userElement.GetAttribute("Name").CompareTo(username)==0){
                        UserElement = userElement;
                    }
                }
                if (UserElement == null) {
                    UserElement = xDoc.CreateElement("UserInfo");
                    UserElement.SetAttribute("Name", username);
                    RootElement.AppendChild(UserElement);
                }

                // now UserElement is usable
                // enter configuration name to node
                UserElement.SetAttribute("ConfigName", LastConfigName);
                // bool.ToString writes "True" or "False", which is exactly the text
                // LoadLastLHWName compares against.
                UserElement.SetAttribute("Resonant", m_ResonantSetup.ToString());
                UserElement.SetAttribute("STED", m_STEDSetup.ToString());
                UserElement.SetAttribute("AFC-Mode", m_HawkeyeSetup.ToString());

                xDoc.Save(LastConfigFileName);
            } catch (Exception error) {
                // Save failures are only traced, and startup continues.
                SoftwarePatterns.DebugTracer Debug = new SoftwarePatterns.DebugTracer();  
                Debug.Write(error);
                Debug.Trace();
            }
        }

        /// <summary>
        /// Copies check box states into the setup flags only for modes the checked configuration
        /// offers. Modes that are not available keep the value loaded from the per-user file, so
        /// they are saved back unchanged.
        /// </summary>
        void CheckSaveParameter() {
            if (m_CanDoResonant) {
                m_ResonantSetup = lmsCheckBox_Resonant.Checked;
            }

            if (m_CanDoHawkeye) {
                m_HawkeyeSetup = lmsCheckBox_Hawkeye.Checked;
            }

            if (m_CanDoSTED) {
                m_STEDSetup = lmsCheckBox_STED_MP.Checked;
            }
        }

        /// <summary>
        /// Kills every process with the hardware server's process name. Each Kill has its own try,
        /// so one failure is traced and the remaining processes are still killed.
        /// </summary>
        private void ShutdownHardwareServer() {
            try {
                // close the clients, then close self
                System.Diagnostics.Process[] localByName = System.Diagnostics.Process.GetProcessesByName("LCS");
                
                foreach (System.Diagnostics.Process LCSProcess in localByName) {
                    try { // if user abort everything then two servers (one is the standard !) should be closed
                        LCSProcess.Kill();
                    } catch (Exception exep) {
                        SoftwarePatterns.DebugTracer Debug = new SoftwarePatterns.DebugTracer();
                        Debug.Write(exep);
                        Debug.Trace();
                    }
                }
            } catch (Exception exep) {
                SoftwarePatterns.DebugTracer Debug = new SoftwarePatterns.DebugTracer();
                Debug.Write(exep);
                Debug.Trace();
            }
        }
        
        /// <summary>
        /// Runs on the UI thread from the timer tick and loops while a retry is requested. Each
        /// pass initialises the server connection, handles the result, rebuilds the configuration
        /// menu, and may load a configuration and return early. When the loop ends without
        /// returning, OK gets focus and CheckHWConfig shows the options of the checked
        /// configuration.
        /// </summary>
        private void StartHWInit() {
            bool bRetry = false;

            // Debug switch: kill any running server processes before the first Init call.
            if (SoftwarePatterns.DebugSwitches.bShutDownHardwareServer) {
                ShutdownHardwareServer();
            }

            // Allocate the main interface class to the Hardware Server
            do {
                bRetry = false;

                TextOut("Init Hardware Server...");
                HWServerConnection.EInitServerResult Result 
                    = HWServerConnection.ServerInterface.Init();
                // Cancel becomes usable as soon as the first Init call returns, whatever its
                // result.
                m_ButtonCancel.Enabled = true;

                switch (Result) {
                    case HWServerConnection.EInitServerResult.eISR_Error: {
                        LineOut("Error");

                        // deinit (make cleanup for next call)
                        HWServerConnection.ServerInterface.DeInit();

                        // take a look if server is running, but connection was broken
                        // this leads to an pending instance of TCSLIB.dll
                        // only a understanding user can decide if restart is needed
                        bool ServerRunning = false;
                        // When server processes exist, the user chooses. Abort calls
                        // Application.Exit; since Abort is not Retry, it also takes the else
                        // branch, which sets Cancel and returns. Retry kills the processes, waits
                        // 1.2 s and repeats the loop. Ignore cancels and returns.
                        try {
                            // close the clients, then close self
                            System.Diagnostics.Process[] localByName = System.Diagnostics.Process.GetProcessesByName("LCS");
                            if( localByName.Length > 0 ){
                                ServerRunning = true;

                                DialogResult uRes = RALVONOMessageBox.Show("Cannot connect to running hardware server (LCS.exe).\r\n" +
                                    "We strongly recommend restarting the whole system (PC and Hardware).",
                                    "LAS AF",
                                    MessageBoxButtons.AbortRetryIgnore,
                                    MessageBoxIcon.Warning);

                                if (uRes == DialogResult.Abort) {
                                    SoftwarePatterns.DebugTracer Debug = new SoftwarePatterns.DebugTracer();
                                    Debug.Write("Abort LAS AF");
                                    Debug.Trace();
                                    Application.Exit();
                                }

                                if (uRes == DialogResult.Retry){
                                    ShutdownHardwareServer();
                                    System.Threading.Thread.Sleep(1200);
                                    bRetry = true;
                                }else{
                                    DialogResult = DialogResult.Cancel;
                                    return;
                                }
                            }
                        } catch (Exception exep) {
                            SoftwarePatterns.DebugTracer Debug = new SoftwarePatterns.DebugTracer();
                            Debug.Write(exep);
                            Debug.Trace();
                        }

                        // With server processes found, execution gets here after Retry, and the
                        // loop repeats. An exception from the process check is only traced.
                        if (ServerRunning) break;

                        // No server process was found, so startup is cancelled after this message.
                        RALVONOMessageBox.Show("Cannot start the hardware server please restart the system!",
                            "Hardware Config",
                            MessageBoxButtons.YesNo,
                            MessageBoxIcon.Question);
                        DialogResult = DialogResult.Cancel;
                        return;
                    }
                    case HWServerConnection.EInitServerResult.eISR_FoundRunning: {
                        LineOut("Found running Server");
                        break;
                    }
                    case HWServerConnection.EInitServerResult.eISR_StartedServer: {
                        LineOut("Started Server");
                        break;
                    }
                }

                // no error while calling init
                if (Result != HWServerConnection.EInitServerResult.eISR_Error)
                {
                    // Some cleanup
                    GUISubject.HWServerSyncMessageHandler.Instance.Attach();

                    // Get server interface
                    m_ServerInterface = HWServerConnection.ServerInterface.Instance();
                    // From here on, server async messages add their Message attribute as progress
                    // lines.
                    m_ServerInterface.AsyncMessages += new HWServerConnection.ServerInterface.AsyncMessageHandler(FormStartUp_AsyncMessage);
                    
                    // Fill config menu with all configurations of this computer and all xml files which can be loaded
                    m_ButtonOK.Enabled = true;
                    lmsLinkLabel1.Enabled = true;
                    m_LinkLabelMicroscope.Enabled = true;
                    lmsCheckBox_Resonant.Enabled = true;
                    // m_ConfigIndex maps each file name without extension to its full path. When
                    // two paths share a name, the first path is kept and only one menu item is
                    // made.
                    ArrayList ConfigNames = m_ServerInterface.GetConfigFileNames();
                    m_ConfigIndex.Clear();

                    // get last loaded hardware configuration for current user
                    string LastHWName = LoadLastLHWName();
                    // Lower-cased name without extension. A stored path such as C:\cfg\Lab.xlhw
                    // becomes "lab" and matches a menu item "Lab" regardless of case.
                    string lastHW = System.IO.Path.GetFileNameWithoutExtension(LastHWName.ToLower());

                    // flag if we found the right configuration to load
                    bool bFound = false;

                    // remeber the machine item
                    VelmeTro.SubControls.MenuCommand machineMenuCommand = null;
                    // The menu is cleared and rebuilt on each pass of the retry loop.
                    lmsContextMenu.MenuCommands.Clear();

                    foreach (string sFile in ConfigNames)
                    {
                        string sFileName = Path.GetFileNameWithoutExtension(sFile);
                        if (!m_ConfigIndex.Contains(sFileName))
                        {
                            m_ConfigIndex.Add(sFileName, sFile);

                            VelmeTro.SubControls.MenuCommand newCommand = new VelmeTro.SubControls.MenuCommand();
                            newCommand.Text = sFileName;
                            newCommand.Click += new EventHandler(this.OnConfigMenuClicked);
                            lmsContextMenu.MenuCommands.Add(newCommand);

                            // Fallback choice: an item named "machine", in any case, replaces the
                            // fallback; otherwise the first item added stays the fallback.
                            if (sFileName.ToLower().CompareTo("machine") == 0){
                                machineMenuCommand = newCommand;
                            }

                            if (machineMenuCommand == null){
                                machineMenuCommand = newCommand;
                            }

                            int sel = sFileName.ToLower().CompareTo(lastHW);

                            if (sel == 0){
                                newCommand.Checked = true;
                                bFound = true;
                            }
                        }
                    }

                    // select the machine configuration if this configuration isn't found
                    if (!bFound && machineMenuCommand != null){
                        // Example: with files Machine and Lab and no stored name, or a stored name
                        // that is no longer present, Machine is checked. With no Machine file, the
                        // first listed file is checked.
                        machineMenuCommand.Checked = true;
                    }
                }

                // Server interface is available, it was existant before
                if (Result != HWServerConnection.EInitServerResult.eISR_Error &&
                    m_ServerInterface != null ) {

                    // external controlled process, and connected process is not local
                    // or running and just connected
                    if ((((ITCS)(m_ServerInterface.TcsLib)).RunsStandalone) ||
                        (Result == HWServerConnection.EInitServerResult.eISR_FoundRunning)) {

                        // Debug switch for auto attach: no questions are asked, and the running
                        // server is used without restart.
                        bool NeedRestart = SoftwarePatterns.DebugSwitches.bAutoAttachToRunningHardwareServer;
                        DialogResult uResRs;

                        // don't ask if reset is not recommend
                        if (NeedRestart) {
                            uResRs = DialogResult.No;
                        } else {
                            uResRs = RALVONOMessageBox
                                .Show("Found running Microscope-Control Software (LCS.exe)\r\n"
                                + "Terminate the process and initialize again (Recommended)?",
                                "Hardware Config", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        }

                        // Without the switch, Yes to the first question restarts the server. No
                        // leads to a second warning, where Yes continues without restart and No
                        // also restarts.
                        bool ContinueWithoutRestart = false;

                        if (uResRs != DialogResult.Yes) {
                            if (NeedRestart) {
                                uResRs = DialogResult.Yes;
                            } else {
                                uResRs = RALVONOMessageBox
                                .Show("Warning! The running Microscope-Control Software may not be stable. Are you sure to use it without restart?",
                                "Hardware Config", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                            }    

                            if (uResRs == DialogResult.Yes) {
                                ContinueWithoutRestart = true;
                            }
                        }

                        // Attaches without loading a configuration. If connecting fails, execution
                        // falls through to the restart below.
                        if (ContinueWithoutRestart) {
                            // don't restart, just continue
                            if (LoadHWConfigAndConnect( false )){
                                return;
                            }
                        } else {
                            RALVONOMessageBox.Show("We recommend to restart the microscope and electronic",
                                "Hardware Config",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Asterisk);
                        }
                        // Restart path: disconnect, kill the server processes, wait 1.2 s and run
                        // the whole loop again.
                        HWServerConnection.ServerInterface.DeInit();
                        ShutdownHardwareServer();
                        System.Threading.Thread.Sleep(1200);
                        bRetry = true;
                    } else if ( SoftwarePatterns.DebugSwitches.bHardwareTreeByCommand) {
                        // double click on a file
                        // -> find out the parameters
                        string sConfigToLoad = "";
                        // Command-line path. An argument whose last dot is followed by 3
                        // characters and that contains ".lhw", or by 4 characters and contains
                        // ".xlhw", is taken with leading '/' stripped. For "/Lab.lhw", length 8
                        // minus dot index 4 gives 4, so "Lab.lhw" is used. The last matching
                        // argument wins.
                        char[] backslash = { '/' };

                        foreach (string sBuf in CommonDataStructures.AppEnvironment.CommandLineArgs) {
                            int len1 = sBuf.Length;
                            int pos1 = sBuf.ToLower().LastIndexOf(".");

                            if (len1 - pos1 == 4) {
                                if (sBuf.Contains(".lhw")) {
                                    sConfigToLoad = sBuf.TrimStart(backslash);
                                }
                            }
                            if (len1 - pos1 == 5) {
                                if (sBuf.Contains(".xlhw")) {
                                    sConfigToLoad = sBuf.TrimStart(backslash);
                                }
                            }
                        }

                        bool bFound = false;
                        int selectit = 0;
                        string xlhw = Path.GetFileNameWithoutExtension(sConfigToLoad);

                        // find config in the list of configs
                        if (m_ConfigIndex.Contains(xlhw)) {
                            bFound = true;

                            // Finds the menu index of the command-line configuration. The loop
                            // below checks only that item and unchecks the rest, then
                            // CheckHWConfig reads its options and the configuration is loaded;
                            // success returns from the method.
                            for (int xx = 0; xx < lmsContextMenu.MenuCommands.Count; xx++) {
                                VelmeTro.SubControls.MenuCommand mcmd = lmsContextMenu.MenuCommands[xx];
                                if (mcmd.Text.CompareTo(xlhw) == 0) {
                                    selectit = xx;
                                    break;
                                }
                            }
                        }

                        if (bFound) {
                            for (int xx = 0; xx < lmsContextMenu.MenuCommands.Count; xx++) {
                                VelmeTro.SubControls.MenuCommand mcmd = lmsContextMenu.MenuCommands[xx];

                                if (selectit == xx) {
                                    mcmd.Text = xlhw;
                                    mcmd.Checked = true;
                                } else if (mcmd.Checked) {
                                    mcmd.Checked = false;
                                }
                            }

                            CheckHWConfig();

                            if (LoadHWConfigAndConnect( true )){
                                return;
                            }
                        }
                    }
                }
            } while (bRetry);

            // Reached only when no configuration was loaded, leaving the choice to the user.
            if (m_ButtonOK.Enabled){
                m_ButtonOK.Focus();
            }

            CheckHWConfig();
        }

        /// <summary>
        /// Passing true switches to the busy layout: buttons and links are hidden, and the label
        /// placed at the buttons' position is shown. Passing false restores the choice layout.
        /// Enabled states are not changed.
        /// </summary>
        private void PrepareFormForInit(bool bSetInitStyle) {
            m_ButtonOK.Visible = !bSetInitStyle;
            m_ButtonCancel.Visible = !bSetInitStyle;
            lmsLinkLabel1.Visible = !bSetInitStyle;
            m_LinkLabelMicroscope.Visible = !bSetInitStyle;
            lmsLabel1.Visible = bSetInitStyle;
        }
       
        /// <summary>
        /// Returns true only after InitServerTree succeeds. On each failure path the choice layout
        /// is restored and false is returned. With bLoadHW false, no configuration file is loaded
        /// and nothing is written to the per-user file.
        /// </summary>
        private bool LoadHWConfigAndConnect(bool bLoadHW) {

            // Must run before the check boxes are hidden and read, so the setup flags follow the
            // user's last clicks.
            CheckSaveParameter();

            PrepareFormForInit(true);

            lmsCheckBox_Resonant.Visible = false;
            lmsCheckBox_STED_MP.Visible = false;
            lmsCheckBox_Hawkeye.Visible = false;

            // find out which configuration is checked
            int ConfigNum = 0;
            string ConfigName = "";
            // Takes the first checked configuration. With none checked, ConfigName stays empty and
            // loading stops with the no-configuration message.
            for (int i = 0; i < lmsContextMenu.MenuCommands.Count; i++) {
                VelmeTro.SubControls.MenuCommand mcmd = lmsContextMenu.MenuCommands[i];
                if (mcmd.Checked) {
                    ConfigNum = i;
                    ConfigName = mcmd.Text;
                    break;
                }
            }

            string FullyQualifiedName = "";

            bool bResonant = lmsCheckBox_Resonant.Checked;
            bool bSTED = lmsCheckBox_STED_MP.Checked;
            bool bAFC = lmsCheckBox_Hawkeye.Checked;

            #region load hardware configuration if necessary
            if (ConfigNum >= 0) {
                if (bLoadHW) {
                    // the name of the configuration is not the filename
                    string CfgFile = ConfigName;
                    if (!m_ConfigIndex.Contains(CfgFile)) {
                        RALVONOMessageBox.Show("No Configuration selected");
                        PrepareFormForInit(false);
                        return false;
                    }
                    if (m_CurrentMicroscope.Length == 0) {
                        RALVONOMessageBox.Show("No microscope stand selected");
                        PrepareFormForInit(false);
                        return false;
                    }

                    FullyQualifiedName = (string)m_ConfigIndex[CfgFile];
                    TextOut("Load HW tree...");

                    try {
                        // Option bits: resonant 1, STED 2, service mode 4, AFC 8. For example,
                        // resonant plus AFC gives 9.
                        int iOptions = 0;
                        if (bResonant)
                            iOptions += 0x01;
                        if (bSTED) {
                            iOptions += 0x02;
                        }
                        if(SoftwarePatterns.DebugSwitches.bServiceMode) {
                            iOptions += 0x04;
                        }
                        if (bAFC) {
                            iOptions += 0x08;
                        }

                        SoftwarePatterns.DebugSystem.Trace("Load HW Config: " + FullyQualifiedName);
                        ((ITCS)(m_ServerInterface.TcsLib)).LoadHWConfig(
                            FullyQualifiedName,
                            iOptions,
                            m_CurrentMicroscope);
                        SoftwarePatterns.DebugSystem.Trace("Load HW Config - success");
                    } catch (Exception exp) {
                        // Load errors are shown through EvaluateAndTraceCOMException. The form is
                        // reset, and CheckHWConfig re-reads the selected configuration so the user
                        // can pick again.
                        RALVONOMessageBox.Show(m_ServerInterface.EvaluateAndTraceCOMException(exp),
                            "Error On Loading Hardware Configuration");

                        // arbitrary hardware configuration may crash too
                        // -> wrong hardware configuration on last startup is user's fault

                        // reset form
                        m_ButtonOK.Visible = true;
                        m_ButtonCancel.Visible = true;
                        lmsLinkLabel1.Visible = true;
                        m_LinkLabelMicroscope.Visible = true;
                        lmsLabel1.Visible = false;
                        CheckHWConfig();
                        PrepareFormForInit(false);
                        return false;
                    }
                }
            }
            #endregion load hardware configuration if necessary

            TextOut("Connecting...");

            bool bConnected = false;
            try {
                // An exception from InitServerTree counts as a failed connection and is only
                // traced.
                bConnected = m_ServerInterface.InitServerTree(  );
            } catch(Exception exp) {
                bConnected = false;
                m_ServerInterface.EvaluateAndTraceCOMException(exp);
            }

            // On failure, OK and the selection controls are disabled, so Cancel is the only way
            // out.
            if (!(bConnected)){
                LineOut("Error!");
                
                m_ButtonOK.Enabled = false;
                lmsLinkLabel1.Enabled = false;
                lmsCheckBox_Resonant.Enabled = false;
                m_LinkLabelMicroscope.Enabled = false;
                lmsCheckBox_Hawkeye.Enabled = false;

                PrepareFormForInit(false);
                return false;
            }

            // save version info in xml for logging and IA2Daemon
            HWServerConnection
                .ServerStateNode_Root
                .Instance.Acquire.LASAFversion.Value = m_sVersion;


            LineOut("Succeeded!");

            // Remote-care problems are traced and never stop the startup.
            try {
                SetRemoteCareLabelText(bConnected);
                ExecuteRemoteCare();
            }catch(Exception error){
                SoftwarePatterns.DebugTracer dTrace = new SoftwarePatterns.DebugTracer();
                dTrace.Write(error);
                dTrace.Trace();                
            }

            // only save hardware configuration when hardware configuration is loaded
            // XMLSettings is *not* used in this case
            if (FullyQualifiedName.Length != 0){
                // FullyQualifiedName is set only when a configuration was loaded, so attaching to
                // a running server keeps the previously stored choice.
                SaveLastLHWName(FullyQualifiedName);
            }

            // DialogResult OK tells the caller that startup completed.
            DialogResult = DialogResult.OK;
            return true;
        }
    
        /// <summary>
        /// Free versions skip the hardware entirely: the busy layout is shown and OK is returned.
        /// Otherwise the checked configuration is loaded and connected, and the final progress line
        /// appears only on success.
        /// </summary>
        private void m_ButtonOK_Click(object sender, System.EventArgs e){
            if (CommonDataStructures.License.LicenseHelper.IsFreeVersion) {
                // do local init only
                TextOut("Initalizing User Interface");
                
                m_ButtonOK.Visible = false;
                m_ButtonCancel.Visible = false;
                lmsLinkLabel1.Visible = false;
                m_LinkLabelMicroscope.Visible = false;
                lmsCheckBox_Resonant.Visible = false;
                lmsCheckBox_STED_MP.Visible = false;
                lmsCheckBox_Hawkeye.Visible = false;
                lmsLabel1.Visible = true;
                DialogResult = DialogResult.OK;

                return;
            }

            if (LoadHWConfigAndConnect(true)){
                TextOut("Initializing User Interface");
            }
        }

        /// <summary>
        /// Does nothing unless the remote-care agent is installed. The label shows whether the
        /// agent is running. The online state is queried and appended only when the server is
        /// initialised and the agent is running, and that query adds a progress line first.
        /// </summary>
        private void SetRemoteCareLabelText(bool bHWServerInitState ) {
            if (AlrinorRemoteCare.CRemoteCare.Instance.Agent.IsInstalled) {
                string font = AlrinorRemoteCare.CRemoteCare.Instance.Agent.IsRunning ? "RemoteCare activated" : "RemoteCare not activated";

                if(bHWServerInitState && AlrinorRemoteCare.CRemoteCare.Instance.Agent.IsRunning){
                    string s1 = "Checking RemoteCare OnlineState...";
                    TextOut( s1 );

                    string OnlineState = AlrinorRemoteCare.CRemoteCare.Instance.Agent.IsEnterpriseOnline ? " (Online)" : " (Offline)";
                    font += OnlineState;
                }

                lmsLabelRemotecare.Text = font;
                lmsLabelRemotecare.Visible = true;
            }
        }

        /// <summary>
        /// Skipped for free versions. For other versions, tests run only when the current system
        /// type is one of the two listed and the remote-care instance reports that it can perform
        /// tests.
        /// </summary>
        private void ExecuteRemoteCare() {
            /* check whether a Premium Only version of LAS AF-Lite is installed
             */
            bool IsPremiumFeatureDisabledForLite = CommonDataStructures.License.LicenseHelper.IsFreeVersion;
            
            if( !IsPremiumFeatureDisabledForLite ){
                /* check if microscope is of type New New and perform tests if necessary
                 * Type New-New: PReP_CLA := ePrePCLA && ((FluorescenceModule == SP) || (FluorescenceModule == CC))
                 */
                ESystemType uCurrentSystemType = (ESystemType)(int)(uint)HWServerConnection.ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentSystemType.Get();
                // The stored value is unboxed as uint before the int and enum casts, and unboxing
                // needs exactly that boxed type.
                if ((uCurrentSystemType == ESystemType.ST_FLUCS_CLA) || (uCurrentSystemType == ESystemType.ST_FLUSP_CLA)) {
                    AlrinorRemoteCare.CRemoteCare RemoteCare = AlrinorRemoteCare.CRemoteCare.Instance;

                    if (RemoteCare.CanDoPerformTests) {
                        // The handler is attached only around the DoTests call, so each test that
                        // starts during it writes one progress line.
                        RemoteCare.OnTestStartedHandler += new AlrinorRemoteCare.CRemoteCare.TestStartedEventHandler(RemoteCareTests_OnTestStartedHandler);

                        LineOut("Performing " + AlrinorRemoteCare.CRemoteCare.Instance.sName + "...");
                        RemoteCare.DoTests(ERemoteCareEventType.RCET_HWSERVER, ERemoteCareSchedulerPolicy.RCSP_SCHEDULED);
                        
                        RemoteCare.OnTestStartedHandler -= new AlrinorRemoteCare.CRemoteCare.TestStartedEventHandler(RemoteCareTests_OnTestStartedHandler);
                    }                
                }
            }
        }

        /// <summary>
        /// A test ID of RCTI_None means nothing is scheduled. Any other test writes its ToString
        /// text as a progress line.
        /// </summary>
        private void RemoteCareTests_OnTestStartedHandler(AlrinorRemoteCare.CRemoteCareTest RCTestStarted) {
            if (RCTestStarted.eTestID == AlrinorRemoteCare.CRemoteCareTest.ETestID.RCTI_None) {
                LineOut("No Test scheduled");
            } else {
                LineOut("Test " + RCTestStarted.ToString() + "...");
            }
        }

        private void m_CheckBoxTest_CheckedChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Stopping the timer first makes this handler run once.
        /// </summary>
        private void m_Timer_Tick(object sender, System.EventArgs e) {
            m_Timer.Stop();

            // The handle is read here, after construction, and TextOut then uses it for
            // UpdateWindow.
            m_DummyHandle = this.Handle;

            if (!CommonDataStructures.License.LicenseHelper.IsFreeVersion) {
                TextOut("Check Licenses...");
            }

            try {
                // Any exception from license initialisation is fatal. The error is traced, a
                // message is shown, the trace is flushed, and Environment.Exit ends the process at
                // once.
                CommonDataStructures.License.MainLicenseChecker.Init();
                
                if(!CommonDataStructures.License.LicenseHelper.IsFreeVersion){
                    // basic check, all other features can be blocked so it's still not emtpy
                    if (!CommonDataStructures.License.BaseLicenseHelper.HasMinimalBaseLicense() ) {
                    }
                } else {
                    // Free version: only OK and Cancel are offered, and OK then skips hardware
                    // init.
                    m_ButtonOK.Visible = true;
                    m_ButtonOK.Enabled = true;
                    m_ButtonCancel.Visible = true;
                    m_ButtonCancel.Enabled = true;
                    lmsLinkLabel1.Visible = false;
                    m_LinkLabelMicroscope.Visible = false;
                    lmsLabel1.Visible = false;
                }
            } catch (Exception error) {
                // promt for license problems
                SoftwarePatterns.DebugTracer dTrace = new SoftwarePatterns.DebugTracer();
                dTrace.Write(error);
                dTrace.Trace();

                VelmeTro.GUI.RALVONOMessageBox.Show("Cannot start LAS AF", "LAS AF");
                SoftwarePatterns.DebugSystem.Flush();
                Environment.Exit(0);
                return;
            }

            // Non-free versions continue straight into hardware init, still inside this tick.
            if (!CommonDataStructures.License.LicenseHelper.IsFreeVersion) {
                // if valid, start long running init
                StartHWInit();
            }
        }

        /// <summary>
        /// Each async server message adds its Message attribute as one progress line.
        /// </summary>
        private void FormStartUp_AsyncMessage(System.Xml.XmlElement XMLMessage) {
            LineOut(XMLMessage.GetAttribute("Message"));
        }

        protected string FormatVersion(string version) {
            string format = " .";
            string result = "";
            char[] delimiter = format.ToCharArray();
            string[] ver = null;

            for (int i = 1; i <= 5; i++) {
                ver = version.Split(delimiter, i);
            }

            if (ver.Length == 4) {
                result = ver[0] + "." + ver[1] + "." + ver[3] + " build " + ver[2];
            }

            return result;
        }

        /// <summary>
        /// Fills the three lines bottom-up from the end of the list. One entry goes to s3; two go
        /// to s2 and s3. With five entries, s1 gets entry 2, s2 entry 3 and s3 entry 4. An empty or
        /// null list leaves all three empty.
        /// </summary>
        protected void GetStrings(ref string s1, ref string s2, ref string s3) {
            s1 = "";
            s2 = "";
            s3 = "";

            // should not happen
            if (m_StringList == null) {
                return;
            }

            // poor guy who needs coole GUI for init process
            if (m_StringList.Count == 1) {
                s3 = (string)m_StringList[0];
            } else if (m_StringList.Count == 2) {
                s2 = (string)m_StringList[0];
                s3 = (string)m_StringList[1];
            } else if (m_StringList.Count >= 3) {
                for (int ii = 0; ii < m_StringList.Count; ii++) {
                    if (ii == (m_StringList.Count - 3)) {
                        s1 = (string)m_StringList[ii];
                    }

                    if (ii == (m_StringList.Count - 2)) {
                        s2 = (string)m_StringList[ii];
                    }

                    if (ii == (m_StringList.Count - 1)) {
                        s3 = (string)m_StringList[ii];
                    }
                }
            }
        }

        /// <summary>
        /// Queries the server for the checked configuration's capabilities and microscope stands.
        /// It rebuilds the stand menu and shows, places and presets the mode check boxes. With
        /// nothing checked, it only hides the check boxes and leaves the buttons as they were.
        /// </summary>
        private void CheckHWConfig() {
            //Get the selected hardware configuration
            VelmeTro.SubControls.MenuCommand cmdConfig = null;
            foreach (VelmeTro.SubControls.MenuCommand cmd in lmsContextMenu.MenuCommands) {
                if (cmd.Checked) {
                    cmdConfig = cmd;
                    break;
                }
            }

            // default
            lmsCheckBox_Resonant.Hide();
            lmsCheckBox_STED_MP.Hide();
            lmsCheckBox_Hawkeye.Hide();

            if (cmdConfig == null) {
                return;
            }

            m_ButtonOK.Visible = false;
            m_ButtonCancel.Visible = false;
            lmsLinkLabel1.Visible = false;
            m_LinkLabelMicroscope.Visible = false;
            lmsCheckBox_Resonant.Visible = false;
            lmsCheckBox_STED_MP.Visible = false;
            lmsCheckBox_Hawkeye.Visible = false;
            lmsLabel1.Visible = true;


            try {
                // the filename is not the name of the configuration,
                // so we need the index again
                string CfgFile = "";
                // File path looked up by the menu text. An unknown name passes an empty path to
                // the server.
                if (m_ConfigIndex.Contains(cmdConfig.Text)) {
                    CfgFile = (string)m_ConfigIndex[cmdConfig.Text];
                }
                LineOut("Check configuration: " + cmdConfig.Text);

                // Get current config for Resonant and STED
                int CurConfig;
                object exp;
                SoftwarePatterns.DebugTracer Debug = new SoftwarePatterns.DebugTracer();
                Debug.Write("CheckHWConfig: " + CfgFile);
                Debug.Trace();
				             
                // The stand menu and the current stand are reset before the query, so a failure
                // leaves no stand selected.
                m_ContextMenuMicroscope.MenuCommands.Clear();
                m_CurrentMicroscope = "";
                ((ITCS)(m_ServerInterface.TcsLib)).CheckHWConfig(
                    CfgFile,
                    out CurConfig,
                    out exp);

                // Expects a 2 by n array: row 0 holds stand names, and row 1 is nonzero for the
                // active stand. Any other shape yields an empty menu. Items are sorted by
                // MicList's own ordering, and the last active item becomes m_CurrentMicroscope.
                Array MicrosopeList = exp as Array;
                ArrayList MicroList = new ArrayList();

                if (MicrosopeList != null) {
                    // do not show the names of availabe microscope stands, show the list of
                    // supported microscope stands
                    if( MicrosopeList.Rank == 2 &&
                        MicrosopeList.GetLength( 0 ) == 2 ){
                            int n = MicrosopeList.GetLength( 1 );

                            for( int i = 0; i < n; i++ ){
                                MicList buf = new MicList( 
                                    (string)MicrosopeList.GetValue( 0, i ), 
                                    (int)MicrosopeList.GetValue( 1, i ) != 0 );
                                MicroList.Add( buf );
                            }
                    }
                    MicroList.Sort();

                    for (int i = 0; i < MicroList.Count; i++) {
                        MicList uBuf = (MicList)MicroList[i];
                        VelmeTro.SubControls.MenuCommand newCommand = new VelmeTro.SubControls.MenuCommand();
                        newCommand.Text = uBuf.m_Name;
                        newCommand.Checked = uBuf.m_bIsActive;
                        newCommand.Click += new System.EventHandler(this.OnConfigMenuMicroscopeClicked);
                        this.m_ContextMenuMicroscope.MenuCommands.Add(newCommand);
                        if (newCommand.Checked) {
                            m_CurrentMicroscope = newCommand.Text;
                        }
                    }            
                }

                // determine which configuration is available
                m_CanDoResonant = (CurConfig & 0x0003) != 0;
                // Each mode has two bits: resonant 0x3, STED 0xC, AFC 0x30. Either bit makes the
                // mode available, and the higher bit (0x2, 0x8, 0x20) enables its check box below.
                // For 0x09, resonant is available but disabled, and STED is available and enabled.
                m_CanDoSTED = (CurConfig & 0x000C) != 0;
                m_CanDoHawkeye = (CurConfig & 0x0030) != 0;

                // how many available?
                int availableModeCount = 0;
                if ( m_CanDoResonant ) {
                    availableModeCount++;
                }
                if ( m_CanDoSTED ) {
                    availableModeCount++;
                }
                if ( m_CanDoHawkeye ) {
                    availableModeCount++;
                }

                // enable control
                int checkboxleft = 105 - availableModeCount * 75;
                // Start at 105 minus 75 per available mode, and step 180 for each box shown. One
                // mode sits at x 210; two at 135 and 315; three at 60, 240 and 420.
                int stepleft = 180;

                if (m_CanDoResonant) {
                    checkboxleft += stepleft;
                    lmsCheckBox_Resonant.Left = checkboxleft;
                    lmsCheckBox_Resonant.Show();
                    // Each shown check box starts from the stored user choice for that mode.
                    lmsCheckBox_Resonant.Checked = m_ResonantSetup;
                    lmsCheckBox_Resonant.Enabled = (CurConfig & 0x0002) > 0;
                }
                if (m_CanDoSTED) {
                    checkboxleft += stepleft;
                    lmsCheckBox_STED_MP.Left = checkboxleft;
                    lmsCheckBox_STED_MP.Show();
                    lmsCheckBox_STED_MP.Checked = m_STEDSetup;
                    lmsCheckBox_STED_MP.Enabled = (CurConfig & 0x0008) > 0;
                }
                if (m_CanDoHawkeye) {
                    checkboxleft += stepleft;
                    lmsCheckBox_Hawkeye.Left = checkboxleft;
                    lmsCheckBox_Hawkeye.Show();
                    lmsCheckBox_Hawkeye.Checked = m_HawkeyeSetup;
                    lmsCheckBox_Hawkeye.Enabled = (CurConfig & 0x0020) > 0;
                }

            } catch (Exception exp) {
                // On failure the mode boxes stay hidden, and the m_CanDo flags may keep the values
                // of the previously checked configuration.
                lmsCheckBox_STED_MP.Visible = false;
                lmsCheckBox_Resonant.Visible = false;
                lmsCheckBox_Hawkeye.Visible = false;
                RALVONOMessageBox.Show(m_ServerInterface.EvaluateAndTraceCOMException(exp),
                    "Error On Loading Hardware Configuration");

                // Hardware configuration is definetly wrong
                // -> *who* has loaded this configuration last? (see stack trace)
                // user will probably do the right thing (selecting a different file),
                // system will respect it in the next startup procedure
            }

            // The choice layout is restored after both success and failure.
            m_ButtonOK.Visible = true;
            m_ButtonCancel.Visible = true;
            lmsLinkLabel1.Visible = true;
            m_LinkLabelMicroscope.Visible = true;
            lmsLabel1.Visible = false;
        }

        /// <summary>
        /// Makes the configuration menu single-choice: all other items are unchecked, then options
        /// and stands are re-read for the new choice.
        /// </summary>
        void OnConfigMenuClicked(Object sender, EventArgs e) {
            VelmeTro.SubControls.MenuCommand cmd = (VelmeTro.SubControls.MenuCommand)sender;
            foreach (VelmeTro.SubControls.MenuCommand cmdof in lmsContextMenu.MenuCommands) {
                if (cmdof != cmd) {
                    cmdof.Checked = false;
                }
            }

            cmd.Checked = true;
            CheckHWConfig();
        }

        /// <summary>
        /// Single-choice stand menu. The clicked stand becomes the one passed to LoadHWConfig.
        /// </summary>
        void OnConfigMenuMicroscopeClicked(Object sender, EventArgs e){
            VelmeTro.SubControls.MenuCommand cmd = (VelmeTro.SubControls.MenuCommand)sender;
            foreach (VelmeTro.SubControls.MenuCommand cmdof in m_ContextMenuMicroscope.MenuCommands) {
                if (cmdof != cmd) {
                    cmdof.Checked = false;
                }
            }
            cmd.Checked = true;
            m_CurrentMicroscope = cmd.Text;
        }

        private void m_LinkLabelMicroscope_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e) {
            // Opens the stand menu 2 px below the link and 3 px in from its left edge.
            m_ContextMenuMicroscope.Show(this, new System.Drawing.Point(m_LinkLabelMicroscope.Left + 3, m_LinkLabelMicroscope.Bottom + 2));
        }

        private void lmsLinkLabel1_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e) {
            // Opens the configuration menu at the same offset below its link.
            lmsContextMenu.Show(this, new System.Drawing.Point(lmsLinkLabel1.Left + 3, lmsLinkLabel1.Bottom + 2));
        }
        #endregion own code
    }
}
