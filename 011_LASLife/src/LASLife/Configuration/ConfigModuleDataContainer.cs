/*
 * Builds a configuration page with two panels: one shows and changes the data container's
 * temporary directory, its free disk space and socket port, and the other edits auto-exporter
 * settings held as entries under the server's Acquire state node. The constructor registers an
 * observer on the workflow bar, the config ID and those Acquire entries. OnUpdateObserver sends
 * each changed entry to a matching Update method, which copies the value into the controls and
 * into the image-processing parameter safe. User edits go the other way through Set methods that
 * write an Acquire entry and then call SubjectManager.Update. A license check enables or disables
 * the auto-exporter panel when it is created and again on each license-change message.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SoftwarePatterns;
using CommonDataStructures;
using VelmeTro.GUI;



namespace LASLife.Configuration
{
    /// <summary>
    /// Overrides the base hooks InitModule, CreateControls and RelocateTabControls to build, fill
    /// and size the two panels.
    /// </summary>
    public class ConfigModuleDataContainer: ConfigBaseModule
    {

        #region Members

        /// <summary>
        /// Panel for the temporary-directory row, disk space and port. It is created in
        /// CreateModuleDataContainer, so RelocateTabControls, which dereferences it, must not run
        /// before CreateControls.
        /// </summary>
        protected LMSControlPanel m_ModuleDataContainer;
        /// <summary>
        /// Editable temporary-directory path; submitting text calls SetTempDir.
        /// </summary>
        private RALVONOTextBox   m_TextBoxPath;
        /// <summary>
        /// Mirrors the DeleteExportedExperiments entry. Its CheckedChanged handler is detached
        /// while UpdateDeleteExportedExperiments sets it, so a refresh from the server is not
        /// written back as a user edit.
        /// </summary>
        private LMSCheckBox  m_CheckBoxDeleteAfterExport;
        private LMSButton    m_btnBrowseFolder;
        private LMSLabel     m_LabelDCPath;
        private LMSLabel     m_LabelDiskSize;
        private LMSLabel     m_LabelPortNumber;
        /// <summary>
        /// Free disk space in whole megabytes, filled by UpdateTempPath.
        /// </summary>
        private LMSLabel     m_LabelDiskSize_Data;
        /// <summary>
        /// Socket port, read once when the panel is built and not refreshed by the observer.
        /// </summary>
        private LMSLabel     m_LabelPortNumber_Data;

        /// <summary>
        /// Auto-exporter panel, placed below m_ModuleDataContainer and enabled or disabled by
        /// DoAutoExporterLicenceCheck.
        /// </summary>
        protected LMSControlPanel m_ModuleAutoExporter;
        private LMSLabel m_LabelDataExportPath;
        private LMSButton m_ButtonBrowseDataExportFolder;
        private RALVONOTextBox m_TextBoxDataExportPath;
        /// <summary>
        /// Clicking it flips ToggleAutoExporterDLLState. Its Checked value follows
        /// AutoExporterDLLState, or is forced false when the license is invalid.
        /// </summary>
        private LMSStateInfoControl m_LoadDLLInfoControl;
        private LMSLabel m_LabelDLLStatus;
        /// <summary>
        /// Shows AutoExporterDLLStatusMsg, or a fixed text when the license check fails.
        /// </summary>
        private LMSLabel m_LabelDLLStatusValue;

        /// <summary>
        /// Loaded in InitModule from the resource library.
        /// </summary>
        protected System.Drawing.Bitmap m_Bitmap_help;
        #endregion

        #region Constructor

        public ConfigModuleDataContainer() : 
                base()
        {
            // The handler is attached before any entry is registered, so every registered change
            // reaches OnUpdateObserver.
            m_Observer.UpdateEvent += new ObserverUpdateHandler(this.OnUpdateObserver);
            m_Observer.Register(GUISubject.GUISubjectNode.Instance.WorkflowBar);
            m_Observer.Register(GUISubject.GUISubjectNode.Instance.ConfigID);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ExportDirectory);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.DeleteExportedExperiments);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.DoExportXLIF);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoExporterDLLState);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoExporterDLLStatusMsg);
            LinkHelp(@"DLG_configuration_memory_management.html");
        }
        #endregion
        /// <summary>
        /// Runs for a change in any registered entry. The temp-path refresh depends only on the
        /// page being shown (configuration workflow and ConfigID "DataContainer-Embedded"), not on
        /// which entry changed. The other refreshes run only for the entries HasEntryChanged
        /// reports, so several can run in one call. ConfigID must be non-null here, since CompareTo
        /// is called on it.
        /// </summary>
        private void OnUpdateObserver(Object sender, System.EventArgs e)
        {
            EWorkflowBar WorkflowBar = (EWorkflowBar)GUISubject.GUISubjectNode.Instance.WorkflowBar.Get();
            string ConfigID = (string)GUISubject.GUISubjectNode.Instance.ConfigID.Get();
            if (WorkflowBar == EWorkflowBar.eWFB_Configuration && ConfigID.CompareTo("DataContainer-Embedded") == 0)
            {
                UpdateTempPath();
            }
            if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ExportDirectory))
            {
                UpdateExportDataPath();
            }
            if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.DeleteExportedExperiments))
            {
                UpdateDeleteExportedExperiments();
            }
            if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.DoExportXLIF))
            {
                UpdateDoExportXLIF();
            }
            if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoExporterDLLState))
            {
                UpdateAutoExporterDLLState();
            }
            if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoExporterDLLStatusMsg))
            {
                UpdateAutoExporterDLLStatusMsg();
            }

        }

        private void UpdateUI()
        {

        }


        /// <summary>
        /// Clears the caption, sets the control name and loads the help bitmap into m_Bitmap_help.
        /// </summary>
        protected override void InitModule()
        {
            this.Text			= "";
            this.Name			= "ConfigModuleDataContainer";
            m_Bitmap_help       = ResLibrary.ResObj.Instance.GetBitmap("ID_Bitmap_Chain");
        }



        #region Init

        /// <summary>
        /// Fills the header controls from the base class with this module's picture and identifier
        /// text, and turns off the bottom line.
        /// </summary>
        protected void InitDescriptionControls()
        {
            BottomLine          = false;
            m_PictureBox.Image   = ResLibrary.ResObj.Instance.GetBitmap("ID_Config_Memory_enable");
            m_LabelHWIdentifier.Text = ResLibrary.ResObj.Instance.GetString("ID_ConfigModuleDataContainer_HWIdentifier");
            m_LabelHWDescription.Text = " ";
            m_LabelFWDescription.Text = "";
        }

        /// <summary>
        /// The order matters: the auto-exporter panel takes its location from
        /// m_ModuleDataContainer.Bottom, so the data container panel must be built first.
        /// </summary>
        protected override void CreateControls()
        {
            InitDescriptionControls();
            CreateModuleDataContainer();
            CreateModuleAutoExporter();
            UpdateUI();
        }

        /// <summary>
        /// Stretches both panels to the tab page width minus 40, which leaves 20 px on each side
        /// given their x of 20. It then grows the tab control to 50 px below the auto-exporter
        /// panel and the module to 40 px below the tab control. Example: a tab page 640 wide gives
        /// 600-wide panels. Each size is assigned only when it differs.
        /// </summary>
        protected override void RelocateTabControls()
        {
            m_ModuleDataContainer.Size = new Size(this.m_TabPageBlank.Width - 40, m_ModuleDataContainer.Height);
            m_ModuleAutoExporter.Size = new Size(this.m_TabPageBlank.Width - 40, m_ModuleAutoExporter.Height);
            if (this.m_TabControl.Height != m_ModuleAutoExporter.Bottom + 50)
            {
                this.m_TabControl.Size = new Size(this.m_TabControl.Size.Width, m_ModuleAutoExporter.Bottom + 50);
            }
            if (Height != this.m_TabControl.Bottom + 40)
                Height = this.m_TabControl.Bottom + 40;
        }

        /// <summary>
        /// Lays out three rows from the top down. CurrentTop starts at 50 and steps by 35, so the
        /// path row is at 50, disk space at 85 and port at 120. Labels sit right-aligned at x=30
        /// with width 200, so the value controls start at 230+5=235. The 200-wide text box puts the
        /// browse button at x=435.
        /// </summary>
        private void CreateModuleDataContainer()
        {
            int   Left			=  50;
            int   LeftDesc		=  30;
            int   WidthDesc		= 200;
            int   xl			=   5;
            int   LineHeight    = 35;
            int   ButtonOffset  =-2;

            // Reuses Left (50) as the first row's top.
            int CurrentTop = Left;

            //For Panel
            m_ModuleDataContainer			    = new VelmeTro.GUI.LMSControlPanel();
            m_ModuleDataContainer             .Name         = "ModuleDataContainer";
            m_ModuleDataContainer             .CaptionLine  = true;
            m_ModuleDataContainer             .Anchor       = ((AnchorStyles)(AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top));            
            m_ModuleDataContainer             .Location		= new System.Drawing.Point(20, 20);
            m_ModuleDataContainer             .Size			= new System.Drawing.Size(300,220);			
            m_ModuleDataContainer             .Text			= ResLibrary.ResObj.Instance.GetString("ID_ConfigModuleDataContainer_ModuleText");






            // The panel goes onto the tab page before its children are added to it.
            m_TabPageBlank.Controls           .Add(m_ModuleDataContainer);

            m_LabelDCPath                       =new LMSLabel();
            m_LabelDCPath                     .Name          = "m_LabelDCPath";
            m_LabelDCPath                     .Location      = new Point(LeftDesc, CurrentTop);
            m_LabelDCPath                     .Size          = new Size(WidthDesc, 23);                  
            m_LabelDCPath                     .TextAlign     = ContentAlignment.MiddleRight;



            m_LabelDCPath                     .Text          = ResLibrary.ResObj.Instance.GetString("ID_ConfigModuleDataContainer_LabelDCPath");
            m_ModuleDataContainer             .Controls      .Add(m_LabelDCPath);





            m_TextBoxPath = new RALVONOTextBox();
            m_TextBoxPath.BorderColorTop = Color.Black;
            m_TextBoxPath.BorderColorBottom = Color.Black;

            m_TextBoxPath                     .Location      = new Point(m_LabelDCPath.Right + xl, m_LabelDCPath.Top);
            m_TextBoxPath                     .Size          = new Size(200,30);

            m_TextBoxPath                     .TextAlign     =System.Windows.Forms.HorizontalAlignment.Right;

            m_TextBoxPath                     .Enabled       = true;
            // Seeds the box with the data container's current temporary directory.
            m_TextBoxPath                     .Text          = GUISubject.DataManager.Instance.DataContainer.GetTempDirPath();
            m_TextBoxPath                     .TextSubmitted += new System.EventHandler(this.m_TextBoxPath_TextSubmitted);
            m_ModuleDataContainer             .Controls      .Add(m_TextBoxPath);

            m_btnBrowseFolder                 = new LMSButton();

            m_btnBrowseFolder                 .Text          = ResLibrary.ResObj.Instance.GetString("ID_ConfigModuleDataContainer_ButtonBrowse");
            m_btnBrowseFolder                 .BackColor     = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
            m_btnBrowseFolder                 .FixAlignment  = true;
            m_btnBrowseFolder                 .FixButtonSize = ButtonSize.STANDARD;
            m_btnBrowseFolder                 .Font          = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            m_btnBrowseFolder                 .ForeColor     = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
            m_btnBrowseFolder                 .RALVONOContextMenu= null;
            // The button sits at the text box's right edge, 2 px higher because ButtonOffset is
            // -2.
            m_btnBrowseFolder                 .Location      = new System.Drawing.Point(m_TextBoxPath.Right, m_TextBoxPath.Top + ButtonOffset);
            m_btnBrowseFolder                 .Name          = "btnBrowseFolder";
            m_btnBrowseFolder                 .SecondTextLine= "";
            m_btnBrowseFolder                 .Size          = new System.Drawing.Size(72, m_TextBoxPath.Height);
            m_btnBrowseFolder                 .TabIndex      = 1;
            m_btnBrowseFolder                 .Valid         = false;
            m_btnBrowseFolder                 .Click         += new System.EventHandler(this.m_btnBrowseFolder_Click);
            m_ModuleDataContainer             .Controls      .Add(m_btnBrowseFolder);









            // Second row: disk space at y=85.
            CurrentTop +=LineHeight;
            m_LabelDiskSize = new LMSLabel();

            m_LabelDiskSize                   .Name          = "m_LabelDiskSize";
            m_LabelDiskSize                   .Location      = new Point(LeftDesc, CurrentTop);
            m_LabelDiskSize                   .Size          = new Size(WidthDesc, 23);                  
            m_LabelDiskSize                   .TextAlign     = ContentAlignment.MiddleRight;
            m_LabelDiskSize                   .Text          = ResLibrary.ResObj.Instance.GetString("ID_ConfigModuleDataContainer_LabelDiscSize");
            m_ModuleDataContainer             .Controls      .Add(m_LabelDiskSize);







            m_LabelDiskSize_Data              = new LMSLabel();

            m_LabelDiskSize_Data              .Name          = "m_LabelDiskSize_Data";
            m_LabelDiskSize_Data              .Location      = new Point(m_LabelDiskSize.Right + xl, m_LabelDiskSize.Top);
            m_LabelDiskSize_Data              .Size          = new Size(m_LabelDiskSize.Right + xl, 23);                   
            m_LabelDiskSize_Data              .TextAlign     = ContentAlignment.MiddleLeft;


            m_ModuleDataContainer             .Controls      .Add(m_LabelDiskSize_Data);





            // Third row: port number at y=120.
            CurrentTop +=LineHeight;

            m_LabelPortNumber = new LMSLabel();

            m_LabelPortNumber                 .Name          = "m_LabelPortNumber";
            m_LabelPortNumber                 .Location      = new Point(LeftDesc, CurrentTop);
            m_LabelPortNumber                 .Size          = new Size(WidthDesc, 23);                                       
            m_LabelPortNumber                 .TextAlign     = ContentAlignment.MiddleRight;
            m_LabelPortNumber                 .Text          = ResLibrary.ResObj.Instance.GetString("ID_ConfigModuleDataContainer_LabelPortNumber");
            m_ModuleDataContainer             .Controls      .Add(m_LabelPortNumber);



            m_LabelPortNumber_Data = new LMSLabel();
            m_LabelPortNumber_Data            .Name          = "m_LabelPortNumber_Data";
            m_LabelPortNumber_Data            .Location      = new Point(m_LabelPortNumber.Right + xl, m_LabelPortNumber.Top);
            m_LabelPortNumber_Data            .Size          = new Size(m_LabelDiskSize.Right + xl, 23);                   
            m_LabelPortNumber_Data            .TextAlign     = ContentAlignment.MiddleLeft;
            m_LabelPortNumber_Data            .Text          = GUISubject.DataManager.Instance.DataContainer.GetSocketPort().ToString();
            m_ModuleDataContainer             .Controls      .Add(m_LabelPortNumber_Data);

            CurrentTop +=LineHeight;

            // Fills m_LabelDiskSize_Data and refreshes the path, so it must come after that label
            // is created.
            UpdateTempPath();



        }

        /// <summary>
        /// Uses the same metrics as the data container panel. The path row is at y=50. The checkbox
        /// is placed from the label's bottom instead of CurrentTop, at y=50+23+5=78. The status row
        /// is at y=120 after two LineHeight steps. The status value label starts at x=235 and is
        /// 200 wide, so the toggle control lands at x=440.
        /// </summary>
        private void CreateModuleAutoExporter()
        {
            int Left = 50;
            int LeftDesc = 30;
            int WidthDesc = 200;
            int xl = 5;
            int LineHeight = 35;
            int ButtonOffset = -2;

            int CurrentTop = Left;

            //For Panel
            m_ModuleAutoExporter = new VelmeTro.GUI.LMSControlPanel();
            m_ModuleAutoExporter.Name = "ModuleAutoExporter";
            m_ModuleAutoExporter.CaptionLine = true;
            m_ModuleAutoExporter.Anchor = ((AnchorStyles)(AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top));
            // Places the panel 5 px under the data container panel. The fixed point (20, 225) is
            // used only when that panel is null.
            if (m_ModuleDataContainer != null)
            {
                m_ModuleAutoExporter.Location = new System.Drawing.Point(m_ModuleDataContainer.Left, m_ModuleDataContainer.Bottom + xl);
            }
            else
            {
                m_ModuleAutoExporter.Location = new System.Drawing.Point(20, 225);
            }
            m_ModuleAutoExporter.Size = new System.Drawing.Size(300, 220);
            m_ModuleAutoExporter.Text = ResLibrary.ResObj.Instance.GetString("ID_Configm_ModuleAutoExporter_ModuleText");

            m_TabPageBlank.Controls.Add(m_ModuleAutoExporter);

            m_LabelDataExportPath = new LMSLabel();
            m_LabelDataExportPath.Name = "m_LabelDateExportPath";
            m_LabelDataExportPath.Location = new Point(LeftDesc, CurrentTop);
            m_LabelDataExportPath.Size = new Size(WidthDesc, 23);
            m_LabelDataExportPath.TextAlign = ContentAlignment.MiddleRight;
            m_LabelDataExportPath.Text = "Data Export Folder:";
            m_ModuleAutoExporter.Controls.Add(m_LabelDataExportPath);

            m_TextBoxDataExportPath = new RALVONOTextBox();
            m_TextBoxDataExportPath.BorderColorTop = Color.Black;
            m_TextBoxDataExportPath.BorderColorBottom = Color.Black;

            m_TextBoxDataExportPath.Location = new Point(m_LabelDataExportPath.Right + xl, m_LabelDataExportPath.Top);
            m_TextBoxDataExportPath.Size = new Size(WidthDesc, 30);

            m_TextBoxDataExportPath.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;

            m_TextBoxDataExportPath.Enabled = true;
            // Initial text comes straight from the server's ExportDirectory entry, cast to string.
            m_TextBoxDataExportPath.Text = (string)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ExportDirectory.Get();
            m_TextBoxDataExportPath.TextSubmitted += new System.EventHandler(this.m_TextBoxDataExportPath_TextSubmitted);
            m_ModuleAutoExporter.Controls.Add(m_TextBoxDataExportPath);

            m_ButtonBrowseDataExportFolder = new LMSButton();
            m_ButtonBrowseDataExportFolder.Text = ResLibrary.ResObj.Instance.GetString("ID_ConfigModuleDataContainer_ButtonBrowse");
            m_ButtonBrowseDataExportFolder.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
            m_ButtonBrowseDataExportFolder.FixAlignment = true;
            m_ButtonBrowseDataExportFolder.FixButtonSize = ButtonSize.STANDARD;
            m_ButtonBrowseDataExportFolder.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            m_ButtonBrowseDataExportFolder.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
            m_ButtonBrowseDataExportFolder.RALVONOContextMenu = null;
            m_ButtonBrowseDataExportFolder.Location = new System.Drawing.Point(m_TextBoxDataExportPath.Right, m_TextBoxDataExportPath.Top + ButtonOffset);
            m_ButtonBrowseDataExportFolder.Name = "btnBrowseFolder";
            m_ButtonBrowseDataExportFolder.SecondTextLine = "";
            m_ButtonBrowseDataExportFolder.Size = new System.Drawing.Size(72, m_TextBoxDataExportPath.Height);
            m_ButtonBrowseDataExportFolder.TabIndex = 1;
            m_ButtonBrowseDataExportFolder.Valid = false;
            m_ButtonBrowseDataExportFolder.Click += new System.EventHandler(this.m_ButtonBrowseDataExportFolder_Click);
            m_ModuleAutoExporter.Controls.Add(m_ButtonBrowseDataExportFolder);

            CurrentTop += LineHeight;
            m_CheckBoxDeleteAfterExport = new LMSCheckBox();
            m_CheckBoxDeleteAfterExport.Text = ResLibrary.ResObj.Instance.GetString("ID_ConfigModuleDataContainer_DeleteAfterExportCheckBox");
            m_CheckBoxDeleteAfterExport.Name = "m_CheckBoxDeleteAfterExport";
            m_CheckBoxDeleteAfterExport.Anchor = ((AnchorStyles)(AnchorStyles.Left | AnchorStyles.Top));
            m_CheckBoxDeleteAfterExport.CheckedChanged += new System.EventHandler(this.m_CheckBoxDeleteAferExport_CheckedChanged);
            m_CheckBoxDeleteAfterExport.TabIndex = 2;
            m_CheckBoxDeleteAfterExport.Size = new System.Drawing.Size(272, 30);
            m_CheckBoxDeleteAfterExport.Enabled = true;
            // Positioned by the label's right and bottom edges (235, 78), independent of
            // CurrentTop.
            m_CheckBoxDeleteAfterExport.Location = new System.Drawing.Point(m_LabelDataExportPath.Right + xl, m_LabelDataExportPath.Bottom + xl);
            m_ModuleAutoExporter.Controls.Add(m_CheckBoxDeleteAfterExport);


            // Advances to y=120 for the status row. The first step at 342 was used for nothing but
            // this count.
            CurrentTop += LineHeight;
            m_LabelDLLStatus = new LMSLabel();
            m_LabelDLLStatus.Name = "m_LabelDLLStatus";
            m_LabelDLLStatus.Text = "Status:";
            m_LabelDLLStatus.TabIndex = 5;
            m_LabelDLLStatus.Location = new Point(LeftDesc, CurrentTop);
            m_LabelDLLStatus.Size = new Size(WidthDesc, 23);
            m_LabelDLLStatus.TextAlign = ContentAlignment.MiddleRight;
            m_ModuleAutoExporter.Controls.Add(m_LabelDLLStatus);


            m_LabelDLLStatusValue = new LMSLabel();
            m_LabelDLLStatusValue.Name = "m_LabelDLLStatusValue";
            m_LabelDLLStatusValue.Text = (string)HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoExporterDLLStatusMsg.Get();
            m_LabelDLLStatusValue.Location = new Point(m_LabelDLLStatus.Right + xl, m_LabelDLLStatus.Top);
            m_LabelDLLStatusValue.Size = new Size(WidthDesc, 23);
            m_LabelDLLStatusValue.TextAlign = ContentAlignment.MiddleRight;
            m_ModuleAutoExporter.Controls.Add(m_LabelDLLStatusValue);

            m_LoadDLLInfoControl = new LMSStateInfoControl();

            m_LoadDLLInfoControl.Name = "m_ModuleAutoExporter";
            m_LoadDLLInfoControl.Text = "   Activate AutoExporter   ";
            m_LoadDLLInfoControl.TabIndex = 4;
            m_LoadDLLInfoControl.Location = new System.Drawing.Point(m_LabelDLLStatusValue.Right + xl, m_LabelDLLStatus.Top + ButtonOffset);
            m_LoadDLLInfoControl.Click += new System.EventHandler(this.m_LoadDLLInfoControl_Click);
            // Initial state comes from the server entry, cast to bool.
            m_LoadDLLInfoControl.Checked = (bool)HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoExporterDLLState.Get();

            m_ModuleAutoExporter.Controls.Add(m_LoadDLLInfoControl);


            // These calls copy server values into the parameter safe and controls.
            // UpdateDoExportXLIF also writes a license-derived value back to the server.
            UpdateExportDataPath();
            UpdateDeleteExportedExperiments();
            UpdateDoExportXLIF();
            UpdateAutoExporterDLLState();
            UpdateAutoExporterDLLStatusMsg();

            // The license check runs last because it writes m_LabelDLLStatusValue and
            // m_LoadDLLInfoControl, which must already exist.
            CommonDataStructures.License.PostMessage_LicenseChanged.GetHandler().Event += new PostMessageChangeHandler(OnLicense_Changed);
            DoAutoExporterLicenceCheck();
        }

        /// <summary>
        /// With a valid license it re-enables the panel, restores its caption and refreshes the DLL
        /// state and status message. Otherwise it turns an active exporter off, disables the panel,
        /// appends a no-license note to the caption, replaces the status text and unchecks the
        /// toggle control.
        /// </summary>
        private void DoAutoExporterLicenceCheck()
        {
            bool res = IsAutoExporterLicenceLicenseValid();
            if (res)
            {
                m_ModuleAutoExporter.Enabled = true;
                m_ModuleAutoExporter.Text = ResLibrary.ResObj.Instance.GetString("ID_Configm_ModuleAutoExporter_ModuleText");
                UpdateAutoExporterDLLState();
                UpdateAutoExporterDLLStatusMsg();
            }
            else
            {
                // Toggles only when the exporter is currently active, because ToggleDLLStatus
                // flips a value rather than setting it to off.
                if ((bool)HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoExporterDLLState.Get())
                {
                    ToggleDLLStatus();
                }
                m_ModuleAutoExporter.Enabled = false;
                m_ModuleAutoExporter.Text = ResLibrary.ResObj.Instance.GetString("ID_Configm_ModuleAutoExporter_ModuleText") + " (No Data Exporter License)";
                m_LabelDLLStatusValue.Text = "No Data Exporter license, module not loaded.";
                m_LoadDLLInfoControl.Checked = false;
            }
        }


        /// <summary>
        /// Any exception while fetching or validating the cached Data Exporter license is traced
        /// and reported as invalid. That includes a null license, whose IsValid call would throw
        /// NullReferenceException.
        /// </summary>
        protected bool IsAutoExporterLicenceLicenseValid()
        {
            bool bRes = false;
            try
            {
                var License = CommonDataStructures.License.LMSLicense.GetCachedLicense(CommonDataStructures.License.ProductCodes.DataExporterId);
                bRes = License.IsValid();
            }
            catch (Exception exc)
            {
                DebugTracer tracer = new DebugTracer();
                tracer.Write(exc);
                tracer.Trace();
                return false;
            }
            return bRes;
        }

        private void UpdateExportDataPath()
        {
            try
            {
                // Keeps the parameter safe's ExportDirectory in step with the server, which is
                // what the export browse dialog starts from.
                GUISubject.ParameterSafes.ParameterSafe_ImageProcessingCommands.Instance.ExportDirectory = (string)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ExportDirectory.Get();
                m_TextBoxPath.TextSubmitted -= new System.EventHandler(this.m_TextBoxPath_TextSubmitted);
                m_TextBoxDataExportPath.Text = (string)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ExportDirectory.Get();
                m_TextBoxPath.TextSubmitted += new System.EventHandler(this.m_TextBoxPath_TextSubmitted);

            }
            catch (Exception exc)
            {
                DebugTracer tracer = new DebugTracer();
                tracer.Write(exc);
                tracer.Trace();
            }
        }

        /// <summary>
        /// Copies the server flag into the parameter safe, writes that same value back to the
        /// server, then sets the checkbox.
        /// </summary>
        private void UpdateDeleteExportedExperiments()
        {
            try
            {
                GUISubject.ParameterSafes.ParameterSafe_ImageProcessingCommands.Instance.DeleteExportedExperiments = (bool)HWServerConnection.ServerStateNode_Root.Instance.Acquire.DeleteExportedExperiments.Get();
                HWServerConnection.ServerStateNode_Root.Instance.Acquire.DeleteExportedExperiments.Set(GUISubject.ParameterSafes.ParameterSafe_ImageProcessingCommands.Instance.DeleteExportedExperiments);
                // Detached so setting CheckState below does not call SetDeleteExportedExperiments
                // and write to the server again.
                m_CheckBoxDeleteAfterExport.CheckedChanged -= new System.EventHandler(this.m_CheckBoxDeleteAferExport_CheckedChanged);
                m_CheckBoxDeleteAfterExport.CheckState = ((bool)HWServerConnection.ServerStateNode_Root.Instance.Acquire.DeleteExportedExperiments.Get()) ? CheckState.Checked : CheckState.Unchecked;
                m_CheckBoxDeleteAfterExport.CheckedChanged += new System.EventHandler(this.m_CheckBoxDeleteAferExport_CheckedChanged);
            }
            catch (Exception exc)
            {
                DebugTracer tracer = new DebugTracer();
                tracer.Write(exc);
                tracer.Trace();
            }
        }


        /// <summary>
        /// Ignores the server's current DoExportXLIF value. The flag comes only from whether the
        /// "RemoteStiching" license key is present, and it is pushed to both the parameter safe and
        /// the server. So each DoExportXLIF change seen by the observer is reset to the
        /// license-derived value.
        /// </summary>
        private void UpdateDoExportXLIF()
        {
            try
            {
                GUISubject.ParameterSafes.ParameterSafe_ImageProcessingCommands.Instance.DoExportXLIF = CommonDataStructures.License.MainLicenseChecker.HasLicenseKey("RemoteStiching");
                HWServerConnection.ServerStateNode_Root.Instance.Acquire.DoExportXLIF.Set(GUISubject.ParameterSafes.ParameterSafe_ImageProcessingCommands.Instance.DoExportXLIF);
            }
            catch (Exception exc)
            {
                DebugTracer tracer = new DebugTracer();
                tracer.Write(exc);
                tracer.Trace();
            }
        }

        /// <summary>
        /// Refreshes the path text and free space. It divides by 1048576 (1024×1024) to turn bytes
        /// into MB, and ulong division truncates: 5,000,000,000 bytes gives 4768 MB.
        /// </summary>
        private void UpdateTempPath()
        {
            try
            {
                m_TextBoxPath.Text = GUISubject.DataManager.Instance.DataContainer.GetTempDirPath();
                ulong Space = GUISubject.DataManager.Instance.DataContainer.GetFreeDiskSpace();
                Space /= 1048576;
                m_LabelDiskSize_Data.Text = Space.ToString() + " MB";
            }
            catch (Exception exc)
            {
                DebugTracer tracer = new DebugTracer();
                tracer.Write(exc);
                tracer.Trace();
            }
        }

        /// <summary>
        /// Copies the server flag into the parameter safe, writes it back, then sets the toggle
        /// control's Checked from it.
        /// </summary>
        private void UpdateAutoExporterDLLState()
        {
            try
            {
                GUISubject.ParameterSafes.ParameterSafe_ImageProcessingCommands.Instance.AutoExporterDLLState = (bool)HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoExporterDLLState.Get();
                HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoExporterDLLState.Set(GUISubject.ParameterSafes.ParameterSafe_ImageProcessingCommands.Instance.AutoExporterDLLState);
                m_LoadDLLInfoControl.Checked = (bool)HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoExporterDLLState.Get();
            }
            catch (Exception exc)
            {
                DebugTracer tracer = new DebugTracer();
                tracer.Write(exc);
                tracer.Trace();
            }
        }

        /// <summary>
        /// Shows the server's status message verbatim.
        /// </summary>
        private void UpdateAutoExporterDLLStatusMsg()
        {
            try
            {
                m_LabelDLLStatusValue.Text = (string)HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoExporterDLLStatusMsg.Get();
            }
            catch (Exception exc)
            {
                DebugTracer tracer = new DebugTracer();
                tracer.Write(exc);
                tracer.Trace();
            }
        }

        #endregion



        #region Internal Functions

        /// <summary>
        /// Compares with String.CompareTo, which is culture-sensitive, so only a path that differs
        /// triggers a change. A false return from SetTempDirPath and any exception both show the
        /// same message box.
        /// </summary>
        private void SetTempDir(string TempDir)
        {
            bool bDirChanged = false;
            try
            {
                string CurrentDir = GUISubject.DataManager.Instance.DataContainer.GetTempDirPath();
                if (CurrentDir.CompareTo(TempDir) != 0)
                {
                    // Set before SetTempDirPath is called, so the refresh below also runs when
                    // setting the path fails or throws.
                    bDirChanged = true;
                    if (!GUISubject.DataManager.Instance.DataContainer.SetTempDirPath(TempDir))
                    {
                        RALVONOMessageBox.Show(ResLibrary.ResObj.Instance.GetString("ID_ConfigModuleDataContainer_MessageBox1"));
                    }
                }
            }
            catch (Exception exc)
            {
                DebugTracer tracer = new DebugTracer();
                tracer.Write(exc);
                tracer.Trace();
                RALVONOMessageBox.Show(ResLibrary.ResObj.Instance.GetString("ID_ConfigModuleDataContainer_MessageBox1"));
            }

            // Runs outside the try. It refreshes the path and free space from the data container,
            // then runs a disk-size check that reports through a message box.
            if (bDirChanged)
            {
                UpdateTempPath();
                GUISubject.Commands.Command_CheckDataContainerDiskSize Command = new GUISubject.Commands.Command_CheckDataContainerDiskSize(new LASAF.Common.MessageBoxMessageNotificator());
                Command.Do();
            }
        }

        /// <summary>
        /// Uses ordinal != to compare. It writes the new directory only when it differs and then
        /// calls SubjectManager.Update, and does no check that the directory exists.
        /// </summary>
        private void SetDataExportDir(string ExportDir)
        {
            try
            {
                string CurrentDir = (string)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ExportDirectory.Get();
                if (CurrentDir != ExportDir)
                {

                    HWServerConnection.ServerStateNode_Root.Instance.Acquire.ExportDirectory.Set(ExportDir);
                    SubjectManager.Update();
                }
            }
            catch (Exception exc)
            {
                DebugTracer tracer = new DebugTracer();
                tracer.Write(exc);
                tracer.Trace();
            }
        }

        /// <summary>
        /// Writes the flag only when it differs from the server value, then calls
        /// SubjectManager.Update.
        /// </summary>
        private void SetDeleteExportedExperiments(bool bDelete)
        {
            try
            {
                bool current = (bool)HWServerConnection.ServerStateNode_Root.Instance.Acquire.DeleteExportedExperiments.Get();
                if (current != bDelete)
                {
                    HWServerConnection.ServerStateNode_Root.Instance.Acquire.DeleteExportedExperiments.Set(bDelete);
                    SubjectManager.Update();
                }
            }
            catch (Exception exc)
            {
                DebugTracer tracer = new DebugTracer();
                tracer.Write(exc);
                tracer.Trace();
            }
        }


        /// <summary>
        /// Forces the request to false without the "RemoteStiching" license key. Example: a request
        /// for true with no key becomes false, and if the server already holds false, nothing is
        /// written.
        /// </summary>
        private void SetDoExportXLIF(bool bDoExportXLIF)
        {
            try
            {
                bool current = (bool)HWServerConnection.ServerStateNode_Root.Instance.Acquire.DoExportXLIF.Get();
                if (!CommonDataStructures.License.MainLicenseChecker.HasLicenseKey("RemoteStiching"))
                {
                    bDoExportXLIF = false;
                }
                if (current != bDoExportXLIF)
                {
                    HWServerConnection.ServerStateNode_Root.Instance.Acquire.DoExportXLIF.Set(bDoExportXLIF);
                    SubjectManager.Update();
                }
            }
            catch (Exception exc)
            {
                DebugTracer tracer = new DebugTracer();
                tracer.Write(exc);
                tracer.Trace();
            }
        }

        /// <summary>
        /// Flips ToggleAutoExporterDLLState, a separate entry from AutoExporterDLLState, by writing
        /// the opposite of its current value. It has no exception handling, so errors reach the
        /// click handler or the license check.
        /// </summary>
        private void ToggleDLLStatus()
        {
            bool current = (bool)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ToggleAutoExporterDLLState.Get();
            HWServerConnection.ServerStateNode_Root.Instance.Acquire.ToggleAutoExporterDLLState.Set(!current);
            SubjectManager.Update();
        }

        #endregion



        #region Events

        /// <summary>
        /// The dialog opens at the current temporary directory. Cancelling leaves everything
        /// unchanged.
        /// </summary>
        private void m_btnBrowseFolder_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.FolderBrowserDialog folderDialog;
            string InitPath = GUISubject.DataManager.Instance.DataContainer.GetTempDirPath();
            folderDialog = new System.Windows.Forms.FolderBrowserDialog();
            folderDialog.SelectedPath = InitPath;
            folderDialog.ShowNewFolderButton = true;
            if (folderDialog.ShowDialog(this) != DialogResult.OK)
                return;
            InitPath = folderDialog.SelectedPath;
            SetTempDir(InitPath);
        }

        private void m_TextBoxPath_TextSubmitted(object sender, System.EventArgs e)
        {
            SetTempDir(m_TextBoxPath.Text);
            // Moves focus back to the module after the path is submitted.
            this.Focus();
        }

        private void m_CheckBoxDeleteAferExport_CheckedChanged(object sender, System.EventArgs e)
        {
            // Passes true only for CheckState.Checked, so Indeterminate counts as false.
            SetDeleteExportedExperiments(System.Windows.Forms.CheckState.Checked == m_CheckBoxDeleteAfterExport.CheckState);
            this.Focus();
        }

        private void m_ButtonBrowseDataExportFolder_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.FolderBrowserDialog folderDialog;
            // Starts from the parameter safe's value, which UpdateExportDataPath keeps equal to
            // the server entry.
            string InitPath = GUISubject.ParameterSafes.ParameterSafe_ImageProcessingCommands.Instance.ExportDirectory;
            folderDialog = new System.Windows.Forms.FolderBrowserDialog();
            folderDialog.SelectedPath = InitPath;
            folderDialog.ShowNewFolderButton = true;
            if (folderDialog.ShowDialog(this) != DialogResult.OK)
                return;
            InitPath = folderDialog.SelectedPath;
            SetDataExportDir(InitPath);
        }

        private void m_TextBoxDataExportPath_TextSubmitted(object sender, System.EventArgs e)
        {
            SetDataExportDir(m_TextBoxDataExportPath.Text);
            this.Focus();
        }

        /// <summary>
        /// Re-evaluates the Data Exporter license each time a license-change message arrives.
        /// </summary>
        private void OnLicense_Changed(object source, PostMessageArgs Args)
        {
            DoAutoExporterLicenceCheck();
        }

        /// <summary>
        /// Only flips the server toggle entry. The control's Checked value follows
        /// AutoExporterDLLState when OnUpdateObserver sees that entry change.
        /// </summary>
        private void m_LoadDLLInfoControl_Click(object sender, System.EventArgs e)
        {
            ToggleDLLStatus();
        }

        #endregion


    }

}
