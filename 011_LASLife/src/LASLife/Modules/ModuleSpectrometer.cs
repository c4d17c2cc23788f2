/*
 * Shows the spectra held in one image from the spectrum analyser server node, one at a time, with
 * an optional grey maximum-projection curve over all of them. It also lets the user start and stop
 * single, continuous and series scans, and export spectra to CSV or to the spectral database. An
 * observer watches server state entries and calls OnUpdateObserver on any change. That handler
 * calls UpdateSpectrum, which fetches the image by ID, counts its spectra and sets the
 * ModelSpecNode entries and the track bar. UpdateSpectrumGraph then cuts the current spectrum out
 * with CreateSpectrumGraph and assigns it to the result objects the chart was initialised with.
 * The maximum projection is cached, built only while the scanner is idle, and dropped when a scan
 * starts.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using VelmeTro;
using VelmeTro.General;
using VelmeTro.GUI;
using VelmeTro.Drawing;

using Quantification;
using ChartControl;

using SoftwarePatterns;
using CommonDataStructures;

using GUISubject;
using GUISubject.Commands;
using LASLife.Commands;
using LASLife.Forms;
using LASAF.Forms;

using HWServerConnection;

using TaldeVel;
using ResLibrary;
using EScanState = BRABETIX.EScanState;

namespace LASLife.Modules
{
    public class ModuleSpectrometer : LMSForm
    {
        /// <summary>
        /// Image holding every spectrum: dimension 0 is the spectral axis, and the element counts
        /// of all higher dimensions multiply to the number of spectra.
        /// </summary>
        private DMImage m_CurrentGraphImage;
        /// <summary>
        /// Single chart drawing the two result objects below under the "Spectra" selector.
        /// </summary>
        private QuantificationSingleChartObserver m_Chart;
        private ChartSubjectEntries m_ChartEntries;
        protected IObserver m_Observer;
        protected ArrayList m_DataGraphs;
        protected LMSBufferedPanel m_SizeableChartsLayouter;
        protected LMSButton m_BtnSingleScan;
        protected LMSButton m_BtnContScan;
        protected LMSButton m_BtnStartScan;
        protected LMSButton m_BtnExportToDyeDB;
        protected LMSButton m_BtnExportToCSV;
        protected LMSCheckBox m_CheckBoxNoise;
        protected LMSCheckBox m_CheckBoxShowMaximum;
        protected LMSLabel m_LabelInterval;
        private ServerStateNode_EMSpectrumAnalyser m_NodeSpectrumAnalyser;
        private QuantificationResults m_Results;
        /// <summary>
        /// The chart draws whatever graph is assigned to Object; setting it to null removes the
        /// curve.
        /// </summary>
        private ResultObject m_SpectrumResult;
        /// <summary>
        /// Holds the cached maximum projection when it is shown, otherwise null.
        /// </summary>
        private ResultObject m_SpectrumMaximumResult;
        /// <summary>
        /// Cached maximum over all spectra; null means it must be rebuilt the next time
        /// UpdateSpectrumGraph runs while idle.
        /// </summary>
        private Graph m_MaxProjectionGraph;
        /// <summary>
        /// Graph currently shown; owned by this form and disposed before replacement and in
        /// Dispose.
        /// </summary>
        private DataContainerGraph m_LastGraph;
        /// <summary>
        /// Holds the spectra count and the 0-based current index; the track bar shows the same
        /// index 1-based.
        /// </summary>
        private ModelSpecNode m_SpecNode = new ModelSpecNode();
        private QuantificationResultsCollection m_ResultsCollection = new QuantificationResultsCollection();
        private LMSLabel m_LabelTime = new LMSLabel();
        private RALVONOTrackBar m_TrackBarTime = new RALVONOTrackBar();
        private int m_MinChartHeight = 200;
        /// <summary>
        /// Forces the chart X range to be set on the first update even while idle.
        /// </summary>
        private bool m_bFirstUpdate = true;

        /// <summary>
        /// Stores DataGraphs and otherwise builds the form exactly as the parameterless constructor
        /// does; InstallControls must precede CreateLayout and CreateCharts because both use the
        /// chart panel it creates.
        /// </summary>
        public ModuleSpectrometer(ArrayList DataGraphs)
        {
            ArrayList selectors = new ArrayList();
            selectors.Add("Spectra");
            m_Results = m_ResultsCollection.CreateQuantificationResults(selectors);
            Hashtable selectorValues = new Hashtable();
            selectorValues.Add("Spectra", "Spectrum");
            // Both result objects get the same selector values, so they are plotted in the same
            // "Spectra" series and told apart only by colour.
            m_SpectrumResult = m_Results.CreateResultObject(selectorValues, "Egal");
            m_SpectrumMaximumResult = m_Results.CreateResultObject(selectorValues, "Egal");
            m_NodeSpectrumAnalyser = ServerStateNode_Root.Instance.Confocal.SpectrumAnalyser;
            SubjectManager.Update();
            m_DataGraphs = DataGraphs;
            InstallControls();
            CreateLayout();
            CreateObserver();
            CreateCharts();
            InitModule();
            Text = ResObj.Instance.GetString("ID_ModuleSpectrometer_Header");
            MinimizeButton = false;
            MaximizeButton = false;
            Resizeable = false;
        }

        public ModuleSpectrometer()
        {
            ArrayList selectors = new ArrayList();
            selectors.Add("Spectra");
            m_Results = m_ResultsCollection.CreateQuantificationResults(selectors);
            Hashtable selectorValues = new Hashtable();
            selectorValues.Add("Spectra", "Spectrum");
            m_SpectrumResult = m_Results.CreateResultObject(selectorValues, "Egal");
            m_SpectrumMaximumResult = m_Results.CreateResultObject(selectorValues, "Egal");
            m_NodeSpectrumAnalyser = ServerStateNode_Root.Instance.Confocal.SpectrumAnalyser;
            SubjectManager.Update();
            InstallControls();
            CreateLayout();
            CreateObserver();
            CreateCharts();
            InitModule();
            Text = ResObj.Instance.GetString("ID_ModuleSpectrometer_Header");
            MaximizeButton = false;
            MinimizeButton = false;
            Resizeable = false;
        }

        /// <summary>
        /// Name doubles as the help ID sent by OnHelpClicked.
        /// </summary>
        private void InitModule()
        {
            Name = "ModuleSpectrometer";
            HelpIcon = true;
            HelpClicked += new EventHandler(OnHelpClicked);
        }

        private void OnHelpClicked(object sender, EventArgs e)
        {
            // Publishes the form name as help ID and pushes it out through the observer.
            GUISubjectNode.Instance.HelpID.Set(Name);
            m_Observer.Update();
        }

        protected override void Dispose(bool disposing)
        {
            // The observer is released whether or not managed disposal is requested; the current
            // graph is released only when it is.
            if (m_Observer != null)
                ((IDisposable)m_Observer).Dispose();

            if (disposing)
            {
                if (m_LastGraph != null)
                    m_LastGraph.Dispose();
                m_LastGraph = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Controls are stacked top to bottom 20 pixels apart, each placed from the previous
        /// control's Bottom, so reordering these blocks changes the layout.
        /// </summary>
        private void InstallControls()
        {
            m_SizeableChartsLayouter = new LMSBufferedPanel();
            m_BtnSingleScan = new LMSButton();
            m_BtnContScan = new LMSButton();
            m_BtnStartScan = new LMSButton();
            m_CheckBoxNoise = new LMSCheckBox();
            m_BtnExportToDyeDB = new LMSButton();
            m_BtnExportToCSV = new LMSButton();
            m_CheckBoxShowMaximum = new LMSCheckBox();

            int spacing = 20;

            m_BtnSingleScan.Location = new Point(10, 40);
            m_BtnSingleScan.Click += new EventHandler(OnSingleScan);
            m_BtnSingleScan.Text = ResObj.Instance.GetString("ID_ModuleSpectrometer_CaptureImage");

            m_BtnContScan.Location = new Point(10, m_BtnSingleScan.Bottom + spacing);
            m_BtnContScan.Click += new EventHandler(OnContinousScan);
            m_BtnContScan.Text = ResObj.Instance.GetString("ID_ModuleSpectrometer_ContinuousScan");

            m_BtnStartScan.Location = new Point(10, m_BtnContScan.Bottom + spacing);
            m_BtnStartScan.Click += new EventHandler(OnStartScan);
            m_BtnStartScan.Text = ResObj.Instance.GetString("ID_ModuleSpectrometer_StartScan");

            m_CheckBoxNoise.Location = new Point(30, m_BtnStartScan.Bottom + spacing);
            m_CheckBoxNoise.Checked = m_NodeSpectrumAnalyser.UseAutoNoiceReduction.Get();
            m_CheckBoxNoise.CheckedChanged += new EventHandler(OnNoiseSettingChanged);
            m_CheckBoxNoise.Text = ResObj.Instance.GetString("ID_ModuleSpectrometer_NoiseReduction");

            m_BtnExportToDyeDB.Location = new Point(10, m_CheckBoxNoise.Bottom + spacing);
            m_BtnExportToDyeDB.Click += new EventHandler(OnExportBtn);
            m_BtnExportToDyeDB.Text = ResObj.Instance.GetString("ID_ModuleSpectrometer_SaveSpectrum");

            m_BtnExportToCSV.Location = new Point(10, m_BtnExportToDyeDB.Bottom + spacing);
            m_BtnExportToCSV.Click += new EventHandler(OnExportCVSBtn);
            m_BtnExportToCSV.Text = ResObj.Instance.GetString("ID_ModuleSpectrometer_Export");

            // A TScan mode above 0 shows the time-interval label and shortens the track bar to
            // make room.
            bool isTScan = ModuleTScan.GetTScanMode() > 0;

            m_LabelInterval = new LMSLabel();
            m_LabelInterval.Name = "m_LabelInterval";
            m_LabelInterval.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            m_LabelInterval.Location = new Point(20, m_BtnExportToCSV.Bottom + spacing);
            m_LabelInterval.Size = new Size(120, 15);
            m_LabelInterval.TextAlign = ContentAlignment.MiddleLeft;
            // Shows the T-stack delay as seconds, for example "…:  2.5 s"; OnUpdateObserver
            // refreshes it when the delay changes.
            m_LabelInterval.Text = ResObj.Instance.GetString("ID_ModuleSpectrometer_TimeInterval") + ":  " + Convert.ToString((double)ServerStateNode_Root.Instance.Acquire.TStackInfo.DelayTime.Get()) + " s";
            Controls.Add(m_LabelInterval);
            m_LabelInterval.Visible = isTScan;

            int trackTop = m_BtnExportToCSV.Bottom + 10;
            int trackLeft = 70;
            int trackHeight = 200;
            // Example: without TScan the track bar starts 10 pixels under the CSV button and is
            // 200 high; with TScan it starts 5 pixels under the interval label and is 150 high.
            if (isTScan)
            {
                trackTop = m_LabelInterval.Bottom + 5;
                trackHeight = 150;
            }

            m_LabelTime.Text = "t";
            m_LabelTime.Location = new Point(trackLeft + 8, trackTop);
            m_LabelTime.Size = new Size(20, 12);

            // Stays disabled until UpdateSpectrum finds more than one spectrum.
            m_TrackBarTime.Enabled = false;
            m_TrackBarTime.Orientation = Orientation.Vertical;
            m_TrackBarTime.Location = new Point(trackLeft, trackTop + 10);
            m_TrackBarTime.Height = trackHeight;
            m_TrackBarTime.ValueChanged += new EventHandler(m_TrackBarTime_ValueChanged);

            m_CheckBoxShowMaximum.Location = new Point(30, m_TrackBarTime.Bottom + 20);
            m_CheckBoxShowMaximum.Checked = true;
            m_CheckBoxShowMaximum.Enabled = false;
            m_CheckBoxShowMaximum.CheckedChanged += new EventHandler(OnShowMaximumChanged);
            m_CheckBoxShowMaximum.Text = ResObj.Instance.GetString("ID_ModuleSpectrometer_ShowMaximum");

            Controls.Add(m_SizeableChartsLayouter);
            Controls.Add(m_BtnSingleScan);
            Controls.Add(m_BtnContScan);
            Controls.Add(m_BtnStartScan);
            Controls.Add(m_BtnExportToDyeDB);
            Controls.Add(m_BtnExportToCSV);
            Controls.Add(m_CheckBoxNoise);
            Controls.Add(m_CheckBoxShowMaximum);
            Controls.Add(m_LabelTime);
            Controls.Add(m_TrackBarTime);
        }

        private void m_TrackBarTime_ValueChanged(object sender, EventArgs e)
        {
            // The track bar is 1-based, so value 0 and values above the spectra count are ignored;
            // with 5 spectra, value 3 selects index 2.
            if ((ulong)(long)m_TrackBarTime.Value <= m_SpecNode.NumberOfSpectras.Value && m_TrackBarTime.Value > 0)
            {
                m_SpecNode.CurrentSpectrumIndex.Value = (ulong)m_TrackBarTime.Value - 1;
                UpdateSpectrumGraph();
                SubjectManager.Update();
                Invalidate();
                Update();
            }
        }

        private void CreateLayout()
        {
            // The window has a fixed 800x600 size; the chart panel starts at (150, 25) and, at
            // that size, is 630x565.
            Size = new Size(800, 600);
            m_SizeableChartsLayouter.Location = new Point(150, 25);
            m_SizeableChartsLayouter.Size = new Size(Width - 170, Height - 35);
        }

        private void CreateObserver()
        {
            // Every entry registered here triggers OnUpdateObserver when it changes; the final
            // Update pushes the current state once.
            m_Observer = SubjectManager.CreateObserver("ModuleObserverSpectrometer");
            m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.TStackInfo.DelayTime);
            m_Observer.Register(m_NodeSpectrumAnalyser.DCSpectrumImageID);
            m_Observer.Register(m_NodeSpectrumAnalyser.UseAutoNoiceReduction);
            m_Observer.Register(m_NodeSpectrumAnalyser.ScanUpdateCounter);
            m_Observer.Register(GUISubjectNode.Instance.DisableFormCreated);
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ScanState);
            m_Observer.Update();
        }

        /// <summary>
        /// Returns a new one-dimensional graph for spectrum Pos, or null without an image; the
        /// caller owns and must dispose it.
        /// </summary>
        public DataContainerGraph CreateSpectrumGraph(ulong Pos)
        {
            if (m_CurrentGraphImage == null)
                return null;

            ulong byteOffset = 0;
            DMImageDescription description = m_CurrentGraphImage.GetImageDescription();

            // Number of spectra is the product of the element counts of dimensions 1 and above; a
            // one-dimensional image gives 1.
            ulong spectraCount = 1;
            for (int dim = 1; dim < description.NumberOfDimensions; dim++)
                spectraCount *= description.GetDimDescription(dim).NumberOfElements;

            // Positions past the end are clamped to the last spectrum.
            if (Pos >= spectraCount)
                Pos = spectraCount - 1;

            // Splits Pos into one index per dimension, highest dimension first. Example: dim1 has
            // 4 elements and dim2 has 3, so there are 12 spectra; Pos 7 gives stride 4 and index 1
            // for dim2 (rest 3), then stride 1 and index 3 for dim1. The byte offset adds each
            // dimension's byte increment times its index.
            ulong stride = spectraCount;
            ulong rest = Pos;
            DMImageDescription subDescription = (DMImageDescription)description.Clone();
            for (int dim = description.NumberOfDimensions - 1; dim >= 1; dim--)
            {
                DMDimensionDescription dimDescription = description.GetDimDescription(dim);
                stride /= dimDescription.NumberOfElements;
                ulong index = rest / stride;
                rest -= index * stride;
                byteOffset += dimDescription.MemoryIncrement.BytesInc * index;
                // Every dimension above 0 is removed, leaving only the spectral axis in the
                // sub-image description.
                subDescription.RemoveDimDescription(dim);
            }

            IImage subImage = m_CurrentGraphImage.GetSubImage(byteOffset, subDescription);
            return new DataContainerGraph(subImage);
        }

        public void UpdateSpectrumGraph()
        {
            // Cleared first so that a missing image leaves the chart empty.
            m_SpectrumResult.Object = null;
            if (m_CurrentGraphImage == null)
                return;

            ulong currentIndex = m_SpecNode.CurrentSpectrumIndex.Value;
            // The previous graph is disposed before its replacement is stored, so only one current
            // graph is alive at a time.
            if (m_LastGraph != null)
                m_LastGraph.Dispose();
            m_LastGraph = CreateSpectrumGraph(currentIndex);
            m_SpectrumResult.Object = m_LastGraph;
            m_SpectrumResult.SetSelectorColor("Spectra", Color.Blue);

            EScanState scanState = (EScanState)ServerStateNode_Root.Instance.Acquire.ScanState.Value;

            // The projection is built only when idle and not cached, because spectra still change
            // during a scan.
            if (m_MaxProjectionGraph == null && scanState == EScanState.eScanIdle)
            {
                m_MaxProjectionGraph = new Graph(m_LastGraph.Axis);
                ulong spectraCount = m_SpecNode.NumberOfSpectras.Value;
                // The first spectrum seeds each point and later ones overwrite a point only when
                // larger; values 3, 7, 5 at one point leave 7.
                for (ulong spectrum = 0; spectrum < spectraCount; spectrum++)
                {
                    DataContainerGraph graph = CreateSpectrumGraph(spectrum);
                    for (uint point = 0; point < graph.Count; point++)
                    {
                        double value = graph[point].Value;
                        if (spectrum == 0)
                        {
                            GraphValue graphValue = new GraphValue();
                            graphValue.AxisIndex = point;
                            graphValue.Value = value;
                            m_MaxProjectionGraph.Add(graphValue);
                        }
                        else if (value > m_MaxProjectionGraph[point].Value)
                        {
                            GraphValue graphValue = new GraphValue();
                            graphValue.AxisIndex = point;
                            graphValue.Value = value;
                            m_MaxProjectionGraph[point] = graphValue;
                        }
                    }
                    // Each temporary graph is disposed once its values are copied.
                    graph.Dispose();
                }
            }

            // A maximum over a single spectrum would just repeat it, so it is shown only for two
            // or more.
            if (m_CheckBoxShowMaximum.Checked && m_SpecNode.NumberOfSpectras.Value > 1)
            {
                m_SpectrumMaximumResult.Object = m_MaxProjectionGraph;
                m_SpectrumMaximumResult.SetSelectorColor("Spectra", Color.Gray);
            }
            else
            {
                m_SpectrumMaximumResult.Object = null;
            }

            // The X range is reset to the current spectrum's axis while scanning and on the first
            // update; when idle, the user's zoom is kept.
            if (scanState != EScanState.eScanIdle || m_bFirstUpdate)
            {
                m_bFirstUpdate = false;
                GlobalChartDimensions dimensions = new GlobalChartDimensions();
                dimensions.GlobalXMin = dimensions.ViewXMin = m_LastGraph.Axis.Min;
                dimensions.GlobalXMax = dimensions.ViewXMax = m_LastGraph.Axis.Max;
                m_ChartEntries.GlobalChartDimensionEntry.Value = dimensions;
            }
        }

        /// <summary>
        /// Re-reads the image from the server, recounts its spectra and resyncs the model, track
        /// bar and graph.
        /// </summary>
        public void UpdateSpectrum()
        {
            // The image ID comes from the analyser node and is looked up in the data manager;
            // without an image, count and index stay 0.
            uint imageID = m_NodeSpectrumAnalyser.DCSpectrumImageID.Get();
            m_CurrentGraphImage = DataManager.RetrieveImage((int)imageID);

            ulong spectraCount = 0;
            ulong currentIndex = 0;
            if (m_CurrentGraphImage != null)
            {
                DMImageDescription description = m_CurrentGraphImage.GetImageDescription();
                spectraCount = 1;
                for (int dim = 1; dim < description.NumberOfDimensions; dim++)
                    spectraCount *= description.GetDimDescription(dim).NumberOfElements;

                // The scan update counter selects the shown spectrum and wraps to 0 once it
                // reaches the spectra count.
                currentIndex = m_NodeSpectrumAnalyser.ScanUpdateCounter.Value;
                if (currentIndex >= spectraCount)
                    currentIndex = 0;
            }

            m_SpecNode.NumberOfSpectras.Value = spectraCount;
            m_SpecNode.CurrentSpectrumIndex.Value = currentIndex;

            // The time slider, its label and the maximum check box are only usable when there is
            // more than one spectrum.
            m_TrackBarTime.Enabled = spectraCount > 1;
            ((TrackBar)m_TrackBarTime).SetRange(1, (int)spectraCount);
            // The track bar position is the 0-based index plus 1.
            m_TrackBarTime.SetPos((int)currentIndex + 1);
            m_LabelTime.Enabled = spectraCount > 1;
            m_CheckBoxShowMaximum.Enabled = spectraCount > 1;

            UpdateSpectrumGraph();
        }

        private void CreateCharts()
        {
            // Chart settings are shared through subject entries; both axes auto-scale through the
            // entries while the control's own scaling is off.
            m_ChartEntries = new ChartSubjectEntries("ROISpectrometerChart");
            m_ChartEntries.YAutoScalingTypeEntry.Value = EAutoScalingType.eAuto_y;
            m_ChartEntries.XAutoScalingTypeEntry.Value = EAutoScalingType.eAuto_x;
            m_ChartEntries.CanDoRangeMarkerEntry.Set(false);

            QuantificationChartContextMenu contextMenu = new QuantificationChartContextMenu(m_ChartEntries);
            m_Chart = new QuantificationSingleChartObserver(m_ChartEntries, (EventMarkers)null, (ISubjectEntry)null, (ISubjectEntry)null);
            m_Chart.LMSContextMenu = contextMenu;
            m_Chart.BackColor = LMSColor.GrayWhite;
            m_Chart.ChartBackColor = Color.White;
            m_Chart.GridColor = LMSColor.GrayWhite;
            m_Chart.AutoScalingType = EAutoScalingType.eNone;
            m_SizeableChartsLayouter.Controls.Add(m_Chart);

            // Sizes the single chart to fill the panel before the results are attached.
            CreateChartDislplay(1);

            ArrayList results = new ArrayList();
            // The order here is the current spectrum first, then the maximum projection.
            results.Add(m_SpectrumResult);
            results.Add(m_SpectrumMaximumResult);
            m_Chart.Init(results, "Spectra");
        }

        /// <summary>
        /// Lays the chart controls in the panel one under another and returns the total height
        /// used; a count of 0 does nothing and returns 0.
        /// </summary>
        private int CreateChartDislplay(int nChartCount)
        {
            if (nChartCount == 0)
                return 0;

            int chartHeight = 0;
            int top = 0;
            int width = m_SizeableChartsLayouter.Width;
            int height = m_SizeableChartsLayouter.Height;

            // Each chart gets the panel height split evenly but at least 200 pixels; with one
            // control it gets the whole height, e.g. 565.
            chartHeight = Math.Max(m_MinChartHeight, height / nChartCount);
            if (m_SizeableChartsLayouter.Controls.Count == 1)
                chartHeight = height;

            foreach (Control control in m_SizeableChartsLayouter.Controls)
            {
                RALVONOChartControl chart = control as RALVONOChartControl;
                if (chart != null)
                {
                    chart.Location = new Point(0, top);
                    chart.Size = new Size(width, chartHeight);
                    chart.YDescriptionText = ResObj.Instance.GetString("ID_ModuleSpectrometer_ChartYDesc");
                    top += chartHeight;
                }
            }
            return top;
        }

        /// <summary>
        /// Runs on any change of a registered entry, so the spectrum is refreshed every time, and
        /// the other steps check which entry changed.
        /// </summary>
        protected void OnUpdateObserver(object sender, EventArgs e)
        {
            UpdateSpectrum();
            Invalidate();
            Update();

            // Keeps the check box in sync with the server setting.
            m_CheckBoxNoise.Checked = m_NodeSpectrumAnalyser.UseAutoNoiceReduction.Get();

            // When a disabling form is created, this window is re-owned by it, or by the main
            // frame when there is none, and brought to the front so it stays reachable.
            if (m_Observer.HasEntryChanged(GUISubjectNode.Instance.DisableFormCreated) && GUISubjectNode.Instance.DisableFormCreated.Get())
            {
                Form owner = FormDisabler.Instance;
                if (owner == null)
                    owner = MainFrame.Instance;
                Owner = owner;
                BringToFront();
            }

            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.TStackInfo.DelayTime) && ModuleTScan.GetTScanMode() > 0)
            {
                m_LabelInterval.Text = ResObj.Instance.GetString("ID_ModuleSpectrometer_TimeInterval") + ":  " + Convert.ToString((double)ServerStateNode_Root.Instance.Acquire.TStackInfo.DelayTime.Get()) + " s";
            }

            // Button captions switch to "stop" only for the scan mode that is running.
            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ScanState))
            {
                EScanState scanState = (EScanState)ServerStateNode_Root.Instance.Acquire.ScanState.Value;
                m_BtnContScan.Text = scanState == EScanState.eScanContinuous ? ResObj.Instance.GetString("ID_ModuleSpectrometer_StopScan") : ResObj.Instance.GetString("ID_ModuleSpectrometer_ContinuousScan");
                m_BtnStartScan.Text = scanState == EScanState.eScanSeries ? ResObj.Instance.GetString("ID_ModuleSpectrometer_StopScan") : ResObj.Instance.GetString("ID_ModuleSpectrometer_StartScan");
                // Any running scan makes the cached projection stale; it is rebuilt once the scan
                // state returns to idle.
                if (scanState != EScanState.eScanIdle)
                {
                    m_MaxProjectionGraph = null;
                    m_SpectrumMaximumResult.Object = null;
                }
            }
        }

        /// <summary>
        /// Re-applies the fixed size and chart panel geometry, then refits the chart.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            CreateLayout();
            CreateChartDislplay(1);
        }

        /// <summary>
        /// Starts a single acquisition on the selected experiment element when idle; in any other
        /// scan state this button stops acquisition.
        /// </summary>
        private void OnSingleScan(object sender, EventArgs e)
        {
            EScanState scanState = (EScanState)ServerStateNode_Root.Instance.Acquire.ScanState.Get();
            if (scanState == EScanState.eScanIdle)
            {
                Command_StartSingleEMSpectrumAnalyser command = new Command_StartSingleEMSpectrumAnalyser();
                command.CurrentDCObjectID = ExpTreeSubjectNode.Instance.SelectedElementID.Get();
                command.Do();
                return;
            }
            Command_StopAcquiring stopCommand = new Command_StopAcquiring();
            stopCommand.Do();
        }

        /// <summary>
        /// Writes every spectrum to a CSV file, one result object per spectrum; failures are traced
        /// and shown in a message box.
        /// </summary>
        private void OnExportCVSBtn(object sender, EventArgs e)
        {
            try
            {
                using (SaveFileDialog dialog = new SaveFileDialog())
                {
                    dialog.OverwritePrompt = true;
                    dialog.AddExtension = true;
                    dialog.CheckPathExists = true;
                    dialog.CreatePrompt = false;
                    dialog.DefaultExt = "csv";
                    dialog.Filter = "Excel file|*.csv";
                    dialog.InitialDirectory = ParameterSafe_QuantificationExport.Instance.LastSaveFile;
                    dialog.FileName = "test.csv";

                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        string fileName = dialog.FileName;
                        ulong spectraCount = m_SpecNode.NumberOfSpectras.Value;

                        // A separate results set labels each spectrum under the "Pos" selector
                        // instead of the chart's "Spectra" selector.
                        ArrayList selectors = new ArrayList();
                        selectors.Add("Pos");
                        QuantificationResults results = m_ResultsCollection.CreateQuantificationResults(selectors);

                        ArrayList resultObjects = new ArrayList();
                        ArrayList timeStamps = m_CurrentGraphImage.GetTimeStampList();
                        // Timestamps are used only when there is exactly one per spectrum; labels
                        // then show seconds since the first one, e.g. "0s", "2.5s", otherwise the
                        // 0-based index.
                        bool hasTimeStamps = timeStamps.Count == (int)spectraCount;
                        DateTime startTime = DateTime.Now;
                        if (hasTimeStamps)
                            startTime = (DateTime)timeStamps[0];

                        for (ulong spectrum = 0; spectrum < spectraCount; spectrum++)
                        {
                            Hashtable selectorValues = new Hashtable();
                            if (hasTimeStamps)
                            {
                                DateTime timeStamp = (DateTime)timeStamps[(int)spectrum];
                                TimeSpan elapsed = timeStamp.Subtract(startTime);
                                selectorValues.Add("Pos", elapsed.TotalSeconds.ToString() + "s");
                            }
                            else
                            {
                                selectorValues.Add("Pos", spectrum.ToString());
                            }
                            ResultObject resultObject = results.CreateResultObject(selectorValues, "");
                            resultObject.Object = CreateSpectrumGraph(spectrum);
                            resultObjects.Add(resultObject);
                        }

                        ExportExcel2 exporter = new ExportExcel2(ParameterSafe_QuantificationExport.Instance.CVSExportInENEncoding);
                        exporter.Export(resultObjects, ResObj.Instance.GetString("ID_ModuleSpectrometer_DefFileName"), "", fileName, false);

                        // Export graphs are created only for the export and disposed afterwards.
                        foreach (ResultObject resultObject in resultObjects)
                            ((DataContainerGraph)resultObject.Object).Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                DebugTracer tracer = new DebugTracer();
                tracer.Write(ex);
                tracer.Trace();
                RALVONOMessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Selects the first spectrum and redraws it before exporting it to the spectral database,
        /// which closes the form.
        /// </summary>
        private void OnExportBtn(object sender, EventArgs e)
        {
            ulong firstIndex = 0;
            m_SpecNode.CurrentSpectrumIndex.Value = firstIndex;
            UpdateSpectrumGraph();
            ExportSpectraToDataBase();
        }

        /// <summary>
        /// Starts a live acquisition when idle, and stops only when the running scan is continuous;
        /// other scan states are left alone.
        /// </summary>
        private void OnContinousScan(object sender, EventArgs e)
        {
            EScanState scanState = (EScanState)ServerStateNode_Root.Instance.Acquire.ScanState.Get();
            if (scanState == EScanState.eScanIdle)
            {
                Command_StartLiveEMSpectrumAnalyser command = new Command_StartLiveEMSpectrumAnalyser();
                command.CurrentDCObjectID = ExpTreeSubjectNode.Instance.SelectedElementID.Get();
                command.Do();
                return;
            }
            if (scanState == EScanState.eScanContinuous)
            {
                Command_StopAcquiring stopCommand = new Command_StopAcquiring();
                stopCommand.Do();
            }
        }

        /// <summary>
        /// Starts a series acquisition when idle, and stops only a running series scan.
        /// </summary>
        private void OnStartScan(object sender, EventArgs e)
        {
            EScanState scanState = (EScanState)ServerStateNode_Root.Instance.Acquire.ScanState.Get();
            if (scanState == EScanState.eScanIdle)
            {
                // Drops the old projection so it is not shown over the new series.
                m_MaxProjectionGraph = null;
                m_SpectrumMaximumResult.Object = null;
                Command_StartEMSpectrumAnalyser command = new Command_StartEMSpectrumAnalyser();
                command.CurrentDCObjectID = ExpTreeSubjectNode.Instance.SelectedElementID.Get();
                command.Do();
                return;
            }
            if (scanState == EScanState.eScanSeries)
            {
                Command_StopAcquiring stopCommand = new Command_StopAcquiring();
                stopCommand.Do();
            }
        }

        /// <summary>
        /// Re-evaluates whether the maximum curve is attached, then pushes the change out.
        /// </summary>
        private void OnShowMaximumChanged(object sender, EventArgs e)
        {
            UpdateSpectrumGraph();
            SubjectManager.Update();
        }

        /// <summary>
        /// Writes the noise-reduction choice to the server node and updates the observer.
        /// </summary>
        private void OnNoiseSettingChanged(object sender, EventArgs e)
        {
            m_NodeSpectrumAnalyser.UseAutoNoiceReduction.Set(m_CheckBoxNoise.Checked);
            m_Observer.Update();
        }

        /// <summary>
        /// Does nothing when no spectrum is displayed; otherwise adds a fresh copy of the current
        /// spectrum to the spectral database and closes the form.
        /// </summary>
        private void ExportSpectraToDataBase()
        {
            if (m_SpectrumResult.Object == null)
                return;

            ulong currentIndex = m_SpecNode.CurrentSpectrumIndex.Value;
            Command_SpectralDB_AddSpectrum command = new Command_SpectralDB_AddSpectrum();
            command.Graph = CreateSpectrumGraph(currentIndex);
            // For stack-profile graphs, the spectrum counts as emission unless its source
            // dimension is excitation; other graphs leave Emission unchanged.
            Graph_StackProfile profile = command.Graph as Graph_StackProfile;
            if (profile != null)
                command.Emission = profile.SrcDimension != EStackProfileDimIdentifier.Excitation;
            command.NameSuggestion = ResObj.Instance.GetString("ID_ModuleSpectrometer_DefFileName");
            command.Do();
            Close();
        }

        /// <summary>
        /// Subject node for the spectrometer view; both entries start at 0, and the index is
        /// 0-based and below the count.
        /// </summary>
        public class ModelSpecNode : SubjectNode
        {
            public ITSubjectEntry<ulong> NumberOfSpectras;
            public ITSubjectEntry<ulong> CurrentSpectrumIndex;

            public ModelSpecNode() : base("ModelSpecNode")
            {
                NumberOfSpectras = m_Subject.CreateEntry<ulong>("NumberOfSpectras", 0);
                CurrentSpectrumIndex = m_Subject.CreateEntry<ulong>("CurrentSpectrumIndex", 0);
            }
        }
    }
}
