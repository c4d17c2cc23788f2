/*
 * Hosts a MatrixIntro1 control as a wizard step page and keeps it in step with the acquisition
 * server's export settings and data exporter state, in both directions. The constructor builds the
 * control and subscribes to its action events. It also registers an observer on four Acquire state
 * nodes, seeds the control from their current values and enables applications by license.
 * Server-side changes arrive through OnUpdateObserver, whose Update methods copy each value into
 * the control and mostly also into ParameterSafe_ImageProcessingCommands. User actions go the
 * other way through HandleDataExporterEvents, which writes the state nodes and then calls
 * SubjectManager.Update to publish them.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Security.Cryptography;
using SoftwarePatterns;
using System.Resources;

using CommonDataStructures.License;
using VelmeTro.ApplicationWizard;
using GUISubject;
using GUISubject.SubjectNodes;
using GUISubject.ParameterSafes;
using HWServerConnection;
using GUILogic;
using FSGUILibrary.ScanningTemplate;
using FSMxGUILibrary.Common.Enumerations;
using FSMxGUILibrary.IntroPage;


namespace LASLife.MatrixScreener
{
    public class PageMatrixIntro : StepPage
    {
        public MatrixIntro1         matrixIntro1;

        protected IObserver				m_Observer;
        private LicenseHelper License = new LicenseHelper();

        public PageMatrixIntro()
        {
            InitializeComponent();
            // User actions on the control are routed to the static HandleDataExporterEvents, so
            // the page and any other caller share one path for writing settings back.
            matrixIntro1.ActionEvent += new MatrixIntro1.ActionEventHandler(matrixIntro1_ActionEvent);

            m_Observer = SubjectManager.CreateObserver("PageMatrixIntro");
            m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);

            // Only these four nodes are registered, so OnUpdateObserver can report changes to
            // nothing else; a new synced setting needs both a Register call here and a
            // HasEntryChanged branch there.
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ExportDirectory);
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.DeleteExportedExperiments);

            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.AutoExporterDLLState);
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.AutoExporterDLLStatusMsg);

            // OnUpdateObserver acts only on entries flagged as changed, so the control is seeded
            // here with the current values; unlike the Update methods, these two lines do not copy
            // into ParameterSafe_ImageProcessingCommands.
            matrixIntro1.MediaPath = ServerStateNode_Root.Instance.Acquire.ExportDirectory.Value;
            matrixIntro1.EnableDeletingImages = ServerStateNode_Root.Instance.Acquire.DeleteExportedExperiments.Value;

            EnableApplications();
            // Re-running EnableApplications on every license change post message lets application
            // availability follow licenses added or removed while the page exists.
            PostMessage_LicenseChanged.GetHandler().Event += new PostMessageChangeHandler(OnLicense_Changed);
 
            // Seeds the exporter state through the normal update path, so
            // ParameterSafe_ImageProcessingCommands is also written here; the status message is
            // not seeded and appears only after its first change.
            UpdateAutoExporterDLLState();

        } //Public PageMatrixIntro

        private void OnLicense_Changed(object source, PostMessageArgs Args)
        {
            EnableApplications();
        }

        /// <summary>
        /// Each of the eleven applications is enabled or disabled on its own product code, so one
        /// valid license enables exactly that application and leaves the others as their codes
        /// decide.
        /// </summary>
        private void EnableApplications()
        {
            // enable the applications whose license is valid and has a acquisition throu the matrix scanner 
            matrixIntro1.EnableApplication(EMatrixApp.eFabaz          , BaseLicenseHelper.HasValidMSLicense(ProductCodes.MXFabazCodeNo)              );
            matrixIntro1.EnableApplication(EMatrixApp.eHEK            , BaseLicenseHelper.HasValidMSLicense(ProductCodes.MXHEKAssayCodeNo)           );
            matrixIntro1.EnableApplication(EMatrixApp.eCell           , BaseLicenseHelper.HasValidMSLicense(ProductCodes.MXCELLProfilerCodeNo)       );
            matrixIntro1.EnableApplication(EMatrixApp.eTransfection   , BaseLicenseHelper.HasValidMSLicense(ProductCodes.MXTransfectionCodeNo)       );
            matrixIntro1.EnableApplication(EMatrixApp.eDecay          , BaseLicenseHelper.HasValidMSLicense(ProductCodes.MXDecayCodeNo)              );
            matrixIntro1.EnableApplication(EMatrixApp.eBEST           , BaseLicenseHelper.HasValidMSLicense(ProductCodes.MXBestCodeNo)               );
            matrixIntro1.EnableApplication(EMatrixApp.eRapidFRET      , BaseLicenseHelper.HasValidMSLicense(ProductCodes.rapidFRETCodeNo)            );
            matrixIntro1.EnableApplication(EMatrixApp.eTurboFRET      , BaseLicenseHelper.HasValidMSLicense(ProductCodes.TurboFRETCodeNo)            );
            matrixIntro1.EnableApplication(EMatrixApp.ePolTracker     , BaseLicenseHelper.HasValidMSLicense(ProductCodes.MXPolTrackerCodeNo)         );
            matrixIntro1.EnableApplication(EMatrixApp.eTIRFMosaicBulk , BaseLicenseHelper.HasValidMSLicense(ProductCodes.MXTIRFMosaicBulkCodeNo)     );
            matrixIntro1.EnableApplication(EMatrixApp.eTIRFMosaicFine , BaseLicenseHelper.HasValidMSLicense(ProductCodes.MXTIRFMosaicFineCodeNo)     );

            // without a matrix license no block may keep running
            if (!BaseLicenseHelper.HasMatrixLicense(false))
            {
                // The stop command is posted on every call without a matrix license, at
                // construction and again on each later license change.
                new Command_ATL_Block_StopAllBlocks().PostDo();
            }
        }

		/// <summary>
		/// The four checks are independent, not else-if, so one notification that flags several
		/// entries runs every matching update in this order.
		/// </summary>
		private void OnUpdateObserver(object sender, EventArgs e)
		{
            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ExportDirectory))
            {
                UpdateExportDataPath();
            }
            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.DeleteExportedExperiments))
            {
                UpdateDeleteExportedExperiments();
            }

            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.AutoExporterDLLState))
            {
                UpdateAutoExporterDLLState();
            }
            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.AutoExporterDLLStatusMsg))
            {
                UpdateAutoExporterDLLStatusMsg();
            }

		}

        private void UpdateExportDataPath()
        {
            try
            {
                // The chained assignment gives the control and the parameter safe the same server
                // value, since a C# assignment expression yields the value assigned. Any exception
                // is only traced and swallowed, so the remaining checks in OnUpdateObserver still
                // run.
                ParameterSafe_ImageProcessingCommands.Instance.ExportDirectory = matrixIntro1.MediaPath = ServerStateNode_Root.Instance.Acquire.ExportDirectory.Value;

            }
            catch (System.Exception ex)
            {
                DebugTracer tracer = new DebugTracer();
                tracer.Write(ex);
                tracer.Trace();
            }		
        }
        private void UpdateDeleteExportedExperiments()
        {
            try
            {
                ParameterSafe_ImageProcessingCommands.Instance.DeleteExportedExperiments = matrixIntro1.EnableDeletingImages = ServerStateNode_Root.Instance.Acquire.DeleteExportedExperiments.Value;

            }
            catch (System.Exception ex)
            {
                DebugTracer tracer = new DebugTracer();
                tracer.Write(ex);
                tracer.Trace();
            }
        }

        private void UpdateAutoExporterDLLState()
        {
            try
            {
                // Mirrors the loaded state into both the control's DataExporterLoaded flag and the
                // parameter safe, the same pattern as the export path and delete flag.
                ParameterSafe_ImageProcessingCommands.Instance.AutoExporterDLLState = matrixIntro1.DataExporterLoaded = ServerStateNode_Root.Instance.Acquire.AutoExporterDLLState.Value;
            }
            catch (System.Exception ex)
            {
                DebugTracer tracer = new DebugTracer();
                tracer.Write(ex);
                tracer.Trace();
            }
        }

        private void UpdateAutoExporterDLLStatusMsg()
        {
            try
            {
                // Uses Get() rather than Value and writes only to the lower text of the enable
                // button; this status is not stored in the parameter safe.
                matrixIntro1.btnEnableDataExporterModul.TextDown = ServerStateNode_Root.Instance.Acquire.AutoExporterDLLStatusMsg.Get();
            }
            catch (System.Exception ex)
            {
                DebugTracer tracer = new DebugTracer();
                tracer.Write(ex);
                tracer.Trace();
            }
        }

        public int SystemID
        {
            get
            {
                // Read straight from the control, so the result is whatever the user currently has
                // set on the intro page.
                return (int)matrixIntro1.SystemID.Value;
            }
        }

        public bool SignOfXAxisIsNegative
        {
            get
            {
                return matrixIntro1.SignOfXAxisIsNegative;
            }
        }

        /// <summary>
        /// Write-only pass-through; the page keeps no copy, so the value lives only in the control.
        /// </summary>
        public string CAMIPAddress
        {
            set
            {
                matrixIntro1.CAMIPAddress = value;
            }
        }

        public string CAMPort
        {
            set
            {
                matrixIntro1.CAMPortNumber = value;
            }
        }

        private void matrixIntro1_ActionEvent(object sender, MatrixActionArgs e)
        {
            HandleDataExporterEvents(e);
        }

		/// <summary>
		/// Actions not listed in the switch are ignored. Each handled case writes its nodes first
		/// and then calls SubjectManager.Update once, so observers see the complete set of new
		/// values.
		/// </summary>
		static public void HandleDataExporterEvents(MatrixActionArgs e)
		{
			switch(e.MatrixAction)
			{
				case EMatrixAction.eExportToDirectory:
                    // The export path is written to both the parameter safe and the server node in
                    // one chained assignment before publishing.
                    ParameterSafe_ImageProcessingCommands.Instance.ExportDirectory = ServerStateNode_Root.Instance.Acquire.ExportDirectory.Value
                    = e.MatrixActionData.OnMediaPath;
					SubjectManager.Update();
					break;

				case EMatrixAction.eDeleteImageOnDataExport:
                    ParameterSafe_ImageProcessingCommands.Instance.DeleteExportedExperiments = ServerStateNode_Root.Instance.Acquire.DeleteExportedExperiments.Value
                        = e.MatrixActionData.OnDataExporterDeleteImages;
					SubjectManager.Update();
					break;

				case EMatrixAction.eLoadDataExporter:
                    //
                    // we need to connect to the lmsAcquisitionServer or load the dll
                    //
                    if (e.MatrixActionData.OnDataExporterModulLoad != ServerStateNode_Root.Instance.Acquire.ToggleAutoExporterDLLState.Value)
                    {
                        // The toggle changes only when the requested state differs from it.
                        // Example: toggle false and request true gives status "Invalid", then
                        // toggle true, then Update; a repeated request for true does nothing.
                        ServerStateNode_Root.Instance.Acquire.AutoExporterDLLStatusMsg.Value = "Invalid";
                        ServerStateNode_Root.Instance.Acquire.ToggleAutoExporterDLLState.Value = !ServerStateNode_Root.Instance.Acquire.ToggleAutoExporterDLLState.Value;
                        SubjectManager.Update();
                    }
					break;
                case EMatrixAction.eSetSymbol:
                    // All three track-direction flags are set before the single Update, so they
                    // are published together rather than one by one.
                    MatrixSubjectNode.Instance.TrackXRevert.Value = (bool)e.MatrixActionData.OnTrackDirection.TrackXRevert;
                    MatrixSubjectNode.Instance.TrackYRevert.Value = (bool)e.MatrixActionData.OnTrackDirection.TrackYRevert;
                    MatrixSubjectNode.Instance.TrackXYFlipped.Value = (bool)e.MatrixActionData.OnTrackDirection.TrackXYFlipped;
                    SubjectManager.Update();
                    break;
			}
		}


        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.matrixIntro1 = new FSMxGUILibrary.IntroPage.MatrixIntro1();
            this.Controls.Add(this.matrixIntro1);
            this.Controls.SetChildIndex(this.matrixIntro1, 0);

            this.matrixIntro1.BackColor = Color.FromArgb(212, 211, 204);
            this.matrixIntro1.Location = new Point(0, 0);
            this.matrixIntro1.Name = "MatrixApplication1";
            this.matrixIntro1.Parent = this;
            this.Size = new Size(1280, 1024);
            this.matrixIntro1.TabIndex = 0;
            this.matrixIntro1.Dock = DockStyle.Fill;

            
            matrixIntro1.TheCurrentSelectedApplicationIs = EMatrixApp.eFabaz;
            matrixIntro1.HideTabPages = true;
        }

        //
        // Resize the viewer
        //
        protected override void OnResize(EventArgs e)
        {
            // The base handler runs first; the panel resize and re-dock below happen only while a
            // debugger is attached.
            base.OnResize(e);
            if (Debugger.IsAttached)
            {
                this.m_PanelLeft.Size = this.Size;
                // This guard covers resize events raised before InitializeComponent has assigned
                // the control.
                if (matrixIntro1 != null)
                {
                    matrixIntro1.Dock = DockStyle.Fill;
                }
            }
        }

    } // Class
} // namespace
