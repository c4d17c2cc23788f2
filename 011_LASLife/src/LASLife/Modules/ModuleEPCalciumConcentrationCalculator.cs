/*
 * Provides a Windows Forms panel that sets up a calculation over ROI and channel quantification
 * results and starts it. The user picks a factor selection, which is either a constant 0 or 1 or
 * one ROI/channel selection, and enters background, F0 and constant values; the background can
 * instead be measured as the mean of a background ROI in the current frame. F0 can be taken as the
 * average of a profile graph over the shared chart range. Parameter sets are saved to and loaded
 * from files in a storage directory. Calculate swaps in a fresh results object and a
 * QuantifyROIChannelComputerSP, and observer notifications drive the F0 and background refreshes.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using CommonDataStructures;
using CommonDataStructures.ROIs;
using GUISubject;
using GUISubject.SubjectNodes;
using GUISubject.XmlParsing;
using ImageProcessing;
using LASLife.Forms;
using VelmeTro.GUI;
using TaldeVel;
using Quantification;
using ResLibrary;
using SoftwarePatterns;
using MultipleViewerSubjectNode = LASLife.Viewer.ViewerControlMultiple.SubjectNode;

namespace LASLife.Modules
{
	public class ModuleEPCalciumConcentrationCalculator : ModuleBaseCalculator
	{
        /// <summary>
        /// Hosts every input of the panel; it is created in InstallControls, and InitUI,
        /// GetExistingCalculations and all handlers dereference it, so it must exist before any of
        /// them run.
        /// </summary>
        private ModuleEPCalciumConcentrationControl m_CalculatorControl = null;
        /// <summary>
        /// Output of the most recent calculation; it is disposed and replaced by each AddResult and
        /// disposed when the None profile is chosen.
        /// </summary>
        private QuantificationResults				m_NewResults = null;
        /// <summary>
        /// Computes into m_NewResults from m_Results using m_ParameterSet; AddResult disposes the
        /// previous instance before building the next one.
        /// </summary>
        private QuantifyROIChannelComputerSP		m_RoiChannelCalculator = null;
        /// <summary>
        /// Loads and writes parameter sets as XML files in m_DirectoryPath.
        /// </summary>
        private XmlRoiChannelResults                m_XMLHandler;
        /// <summary>
        /// Parameters the handlers write into; it is replaced wholesale when a profile is loaded or
        /// None is chosen, after which InitUI refreshes the text boxes.
        /// </summary>
        private ROIChannelCalcParams                m_ParameterSet = new ROIChannelCalcParams();
        /// <summary>
        /// Change entry of the background ROI set; it is registered with the observer only while
        /// the background checkbox is checked and is null otherwise.
        /// </summary>
        private ITSubjectEntry<ObjectChangeDescription> m_roiSetSubjectEntry = null;
        /// <summary>
        /// ROI set last put into the viewer by the background checkbox; background readout runs
        /// only while this is the ratio background set.
        /// </summary>
        private ROISet                              m_roiSet = null;
        /// <summary>
        /// Reused on each background readout to pull one frame out of the current image.
        /// </summary>
        private FrameFilter                         m_FrameFilter = new FrameFilter();
        /// <summary>
        /// Profile graph of the chosen F0 selection; CalculateF0 returns -1 while it is null, and a
        /// later selection without a graph keeps the previous one.
        /// </summary>
        private IGraph m_RangeGraph = null;

        /// <summary>
        /// Name given to results by the Calculate button; loading a profile or confirming the save
        /// dialog replaces it.
        /// </summary>
        private string m_ResultName = "RiseCalciumConcentration_Default";
        /// <summary>
        /// Every profile path is built as this directory, a backslash and the file name.
        /// </summary>
        private string m_DirectoryPath = "";
        
        public ModuleEPCalciumConcentrationCalculator(QuantificationResultsCollection ResultsCollection)
			: base(ResultsCollection)
		{
            // Parameter sets read from and written to the profile directory go through this
            // handler.
            m_XMLHandler = new XmlRoiChannelResults();
            // Changes to the source results reach OnUpdate through this registration.
            m_Observer.Register(m_Results.SubjectEntry);

            // also observe overview bar
            m_Observer.Register(GUISubjectNode.Instance.WorkflowBar);

            // also observe frame index
            m_Observer.Register(MultipleViewerSubjectNode.Instance.CurrentImageFrameIndex);

            // ensure navigation graphs are delivered
            m_Observer.Register(QuanificationLogic.Instance.QuantifyEntries.StackProfileEntries.ChartCommonRangeData);

            // Order matters: the directory path must be set before the profile list is read, and
            // the control must be installed before InitControls, InitUI and the combo fills touch
            // it.
            CreateStorageDirectory();
            InstallControls();
            InitControls();
            InitUI(m_ParameterSet);

            // Builds the factor list (0, 1, then each ROI/channel selection) and fills both
            // selection combos.
            UpdateFactorSelections();

            // Rebuilds the profile list from the directory and leaves the None entry selected.
            GetExistingCalculations();

            // subscribe to messages send if the user path was changed by external software
            PostMessage_ChangeUserPath.GetHandler().Event += new PostMessageChangeHandler(UserPathChanged);
		}

		protected override void InitModule()
		{
			// The Name set here is also the help ID published when the help icon is clicked.
			base.InitModule();
			this.Name = "ModuleEPCalciumConcentrationCalculator";
			this.Text = ResObj.Instance.GetString("ID_QuantificationCalciumConcentrationCalculator_Header");
			this.CaptionLine = true;
			this.HelpIcon = true;
            HelpClicked += new System.EventHandler(this.ModuleEPCalciumConcentrationCalculator_HelpClicked);
		}
		//-------------------------------------------------------------------------
        private void ModuleEPCalciumConcentrationCalculator_HelpClicked(object sender, System.EventArgs e)
        {
            // Publishes this module's Name as the active help ID, and the observer update pushes
            // the change out.
            GUISubjectNode.Instance.HelpID.Set(this.Name);
            m_Observer.Update();
        }

        //-------------------------------------------------------------------------
        private void UserPathChanged(object source, PostMessageArgs e)
        {
            // A new user path means a new storage directory, so it is created if needed and the
            // profile list is rebuilt from its files.
            CreateStorageDirectory();
            GetExistingCalculations();
        }
        //-------------------------------------------------------------------------
        private void CreateStorageDirectory()
        {
            // Ensures the directory exists so that listing, loading and saving profiles have
            // somewhere to work.
            m_DirectoryPath = AppEnvironment.GetFluorescenseCalculationsPath();
            DirectoryInfo di = new DirectoryInfo(m_DirectoryPath);
            if (!di.Exists) di.Create();
        }
        //-------------------------------------------------------------------------
        private void GetExistingCalculations()
        {
            // Entry 0 is always the localized None text; a file whose name equals that text would
            // be handled as None by the profile handler.
            m_CalculatorControl.ComboBoxCalculationProfiles.Items.Clear();
            m_CalculatorControl.ComboBoxCalculationProfiles.Items.Add(ResObj.Instance.GetString("ID_QuantificationCalculator_None"));

            string path = m_DirectoryPath;
            DirectoryInfo di = new DirectoryInfo(path);

            if (di.Exists)
            {
                FileInfo[] files = di.GetFiles();
                // Every file in the directory is listed, whatever its extension.
                foreach (FileInfo file in files)
                {
                    m_CalculatorControl.ComboBoxCalculationProfiles.Items.Add(file.Name);
                }
            }
            m_CalculatorControl.ComboBoxCalculationProfiles.SelectedIndex = 0;
        }
        //-------------------------------------------------------------------------
        public void InitUI(ROIChannelCalcParams InitialParams)
        {
            // Falls back to the first Ft entry unless FindROIChannelSelection sets another index
            // through its ref argument.
            int selectedIndex = 0;
            string strMsg = "";

            // Only the factor selection is checked against the current ROI/channel selections; a
            // missing one produces a message naming it, and the combo stays at the fallback index.
            if (null != InitialParams.Selection_ZA)
            {
                bool zasuccess = FindROIChannelSelection(InitialParams.Selection_ZA, ref selectedIndex);
                if (!zasuccess)
                    strMsg += QuantifySelectionInfo.CreateName(InitialParams.Selection_ZA) + " " + ResObj.Instance.GetString("ID_QuantificationCalculator_MissingParameter") + "!";
            }

            if (!string.IsNullOrEmpty(strMsg))
            {
                RALVONOMessageBox.Show(strMsg, ResObj.Instance.GetString("ID_QuantificationCalculator_ErrLoadingParameterSet"));
            }
            m_CalculatorControl.ComboBoxFt.SelectedIndex = selectedIndex;

            // The text boxes map as Nenner to Const_NA, Zaehler to Const_ZB, Constant to Const_V
            // and Background to Const_NB.
            m_CalculatorControl.TextBoxBackground.Text = InitialParams.Const_NB.ToString();
            m_CalculatorControl.TextBoxF0_Nenner.Text = InitialParams.Const_NA.ToString();
            m_CalculatorControl.TextBoxF0_Zaehler.Text = InitialParams.Const_ZB.ToString();
            m_CalculatorControl.TextBoxConstant.Text = InitialParams.Const_V.ToString();
        }
        //-------------------------------------------------------------------------
		private void InitControls()
		{
            m_CalculatorControl.ComboBoxFt.SelectedIndex = 0;
            // Read-only, so the factor can only be picked from the list, never typed.
            m_CalculatorControl.ComboBoxFt.ReadOnly = true;
		}
        //-------------------------------------------------------------------------
		protected override void OnChannelROIConfigChanged()
		{
            // A changed ROI/channel configuration changes both selection lists, so they are
            // rebuilt.
            UpdateFactorSelections();
		}

        //-------------------------------------------------------------------------
        private void UpdateFactorSelections()
        {
            // Keys run 0, 1, 2, … so that a key equals the Ft combo index. For example, three
            // ROI/channel selections give keys 0 to 4, with the constants at 0 and 1.
            m_MainSelections.Clear();

            // Add Zero and Eins as default values
            int keyVal = 0;
            Hashtable selectionZero = new Hashtable();
            selectionZero.Add("Null", "0");
            m_MainSelections.Add(keyVal, selectionZero);

            Hashtable selectionEins = new Hashtable();
            selectionEins.Add("Eins", "1");
            m_MainSelections.Add(++keyVal, selectionEins);

            foreach (DictionaryEntry entry in m_ROIChannelSelections)
            {
                Hashtable table = (Hashtable)entry.Value;
                m_MainSelections.Add(++keyVal, table);
            }

            FillComboBoxes();
        }
        //-------------------------------------------------------------------------
		private void FillComboBoxes()
		{
			// Nothing is filled before the control exists, which protects any call made earlier in
			// construction.
			if (m_CalculatorControl != null && m_MainSelections.Count > 0)
			{
				int i = 0;

				m_CalculatorControl.ComboBoxFt.Items.Clear();
				m_CalculatorControl.ComboBoxROISelection_F0.Items.Clear();
				// The F0 combo lists only real ROI/channel selections and never the 0 and 1
				// constants; its handler later looks up the displayed name as a key of
				// m_ROIChannelSelections.
				foreach (DictionaryEntry entry in m_ROIChannelSelections)
				{
					Hashtable table = (Hashtable)entry.Value;
					string s = QuantifySelectionInfo.CreateName(table);
					m_CalculatorControl.ComboBoxROISelection_F0.Items.Add(s);
				}
                // Walks the keys in order 0 to Count-1, so item i of the Ft combo is
                // m_MainSelections[i], which OnComboBoxSelectedIndexChanged_Ft relies on.
                for (i = 0; i < m_MainSelections.Count; i++)
                {
                    if (m_MainSelections.ContainsKey(i))
                    {
                        Hashtable table = m_MainSelections[i] as Hashtable;
                        if (table != null)
                        {
                            string s = QuantifySelectionInfo.CreateName(table);
                            m_CalculatorControl.ComboBoxFt.Items.Add(s);
                        }
                    }
                }
			}
		}
		//-------------------------------------------------------------------------
		protected override void OnUpdate(System.Object sender, System.EventArgs e)
		{
            // A moved chart range only refreshes the displayed F0; the parameter set changes only
            // when Apply is clicked.
            if(m_Observer.HasEntryChanged(QuanificationLogic.Instance.QuantifyEntries.StackProfileEntries.ChartCommonRangeData))
            {
                    CalculateF0();
            }
            // Entering the quantify workflow step unchecks the background checkbox, and its
            // handler switches the viewer back to the quantification ROI set.
            if (m_Observer.HasEntryChanged(GUISubjectNode.Instance.WorkflowBar) && (EWorkflowBar)GUISubjectNode.Instance.WorkflowBar.Get() == EWorkflowBar.eWFB_Quantify)
            {
                m_CalculatorControl.CheckBoxBackground.Checked = false;
            }
            // entry for current frame to readout ROI
            if (m_Observer.HasEntryChanged(m_roiSetSubjectEntry) || m_Observer.HasEntryChanged(MultipleViewerSubjectNode.Instance.CurrentImageFrameIndex))
            {
                // The background mean depends on the ROI shape and the frame shown, so either
                // change re-reads it.
                ReadoutBackgroundROI();
            }
		}
        #region Result handling from other modes
        //-------------------------------------------------------------------------
        private void AddResult(string Name)
        {
            // Earlier output is released first, because each calculation gets a fresh results
            // object and computer.
            if (null != m_RoiChannelCalculator)
            {
                m_RoiChannelCalculator.Dispose();
            }
            if (null != m_NewResults)
            {
                m_NewResults.Dispose();
                m_NewResults = null;
            }
            // create output with a qualifier
            ArrayList qualifiers = new ArrayList();
            qualifiers.Add("Relative_Flourescense_Calculator");
            // The qualifier tags the new results inside the shared collection.
            m_NewResults = m_ResultsCollection.CreateQuantificationResults(qualifiers);
            m_NewResults.Name = Name;

            // The computer takes the current parameter set, reads from m_Results and writes into
            // the new results under the given name.
            m_RoiChannelCalculator = new QuantifyROIChannelComputerSP(m_ParameterSet, m_Results,
                m_NewResults, Name);

            // Notifies other observers about the new results.
            SubjectManager.Update(m_Observer);
        }
        //-------------------------------------------------------------------------
        private void Recalculate(string ResultName)
        {
            AddResult(ResultName);
        }
        //-------------------------------------------------------------------------
        private void ReadoutBackgroundROI()
        {
            // calcualte background when containing a ROI
            if (null != m_roiSet && m_roiSet.ID == ROIRepository.ROISetID_RatioBackground
                && m_roiSet.Count != 0)
            {
                try
                {
                    DMImage dmImage = DataManager.RetrieveImage((int)MultipleViewerSubjectNode.Instance.CurrentImageID.Get());
                    m_FrameFilter.InputImage = dmImage;
                    // Measures the frame currently shown in the viewer, not the whole stack.
                    IImage frame = m_FrameFilter.GetFrame((int)MultipleViewerSubjectNode.Instance.CurrentImageFrameIndex.Get());
                    ROIEvaluator evaluator = new ROIEvaluator();
                    evaluator.InputImage = frame;
                    evaluator.ROI = (ROI)m_roiSet[0];
                    evaluator.ROI.ROIColor = System.Drawing.Color.Yellow;
                    evaluator.ROI.Name = "Background";
                    if (null != m_ParameterSet.Selection_ZA)
                    {
                        // Takes the second whitespace-separated word of the Channels entry as a
                        // 1-based channel number; for example, a word "2" gives channel index 1.
                        evaluator.ChannelNumber = UInt32.Parse(m_ParameterSet.Selection_ZA["Channels"].ToString().Split()[1]) - 1;
                        // For an out-of-range channel the text box keeps its previous value, which
                        // is then parsed below.
                        if (evaluator.ChannelNumber >= 0 && evaluator.ChannelNumber < frame.GetImageDescription().NumberOfChannels)
                        {
                            ROIStatistics stat = evaluator.GetStatistics();
                            // "F0" formatting rounds to a whole number, so a mean of 123.6 shows
                            // as 124 and Int32.Parse below accepts it.
                            m_CalculatorControl.TextBoxBackground.Text = stat.MeanValue.ToString("F0");
                        }
                    }
                    else
                    {
                        // With a constant factor there is no channel to measure, so the background
                        // becomes 0.
                        m_CalculatorControl.TextBoxBackground.Text = "0";
                    }
                    // Const_NB is set only from the text box; if parsing fails, the catch leaves
                    // it unchanged.
                    m_ParameterSet.Const_NB = Int32.Parse(m_CalculatorControl.TextBoxBackground.Text);
                }
                catch (Exception exception)
                {
                    // Any failure here, such as a missing Channels key or a bad parse, is only
                    // written to the console.
                    Console.WriteLine(exception.Message);
                }
            }
        }
        #endregion
        //-------------------------------------------------------------------------
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // A new delegate with the same target and method compares equal, so this removes
                // the subscription made in the constructor and UserPathChanged stops running after
                // disposal.
                PostMessage_ChangeUserPath.GetHandler().Event -= new PostMessageChangeHandler(UserPathChanged);
                
                if (null != m_RoiChannelCalculator)
                {
                    m_RoiChannelCalculator.Dispose();
                    m_RoiChannelCalculator = null;
                }
                if (null != m_NewResults)
                {
                    m_NewResults.Dispose();
                    m_NewResults = null;
                }
            }
            base.Dispose(disposing);
        }
        #region UI implementations
        //-------------------------------------------------------------------------
		private void InstallControls()
		{
            // Layout is suspended while the control is wired and added, then resumed once.
            this.SuspendLayout();

            m_CalculatorControl = new ModuleEPCalciumConcentrationControl();

            m_CalculatorControl.ComboBoxFt.SelectedIndexChanged += new System.EventHandler(this.OnComboBoxSelectedIndexChanged_Ft);
            m_CalculatorControl.ComboBoxROISelection_F0.SelectedIndexChanged += new System.EventHandler(this.ComboBoxROISelection_F0_SelectedIndexChanged);

            // Each value box has two paths: TextSubmitted parses that box alone and reverts bad
            // input, while LostFocus parses all four boxes and reports errors.
            m_CalculatorControl.TextBoxBackground.TextSubmitted += new System.EventHandler(this.OnTextSubmitted_Background);
            m_CalculatorControl.TextBoxBackground.IsDoubleDigit = true;
            m_CalculatorControl.TextBoxF0_Zaehler.TextSubmitted += new System.EventHandler(this.TextBoxF0_Zaehler_TextSubmitted);
            m_CalculatorControl.TextBoxF0_Zaehler.IsDoubleDigit = true;
            m_CalculatorControl.TextBoxF0_Nenner.TextSubmitted += new System.EventHandler(this.TextBoxF0_Nenner_TextSubmitted);
            m_CalculatorControl.TextBoxF0_Nenner.IsDoubleDigit = true;
            m_CalculatorControl.TextBoxConstant.TextSubmitted += new System.EventHandler(this.TextBoxConstant_TextSubmitted);
            m_CalculatorControl.TextBoxConstant.IsDoubleDigit = true;
            m_CalculatorControl.TextBoxBackground.LostFocus += new System.EventHandler(this.OnTextBoxLostFocus);
            m_CalculatorControl.TextBoxF0_Zaehler.LostFocus += new System.EventHandler(this.OnTextBoxLostFocus);
            m_CalculatorControl.TextBoxF0_Nenner.LostFocus += new System.EventHandler(this.OnTextBoxLostFocus);
            m_CalculatorControl.TextBoxConstant.LostFocus += new System.EventHandler(this.OnTextBoxLostFocus);

            m_CalculatorControl.CheckBoxBackground.CheckedChanged += new System.EventHandler(this.CheckBoxBackground_CheckedChanged);

            m_CalculatorControl.ButtonCalculate.Click += new EventHandler(this.ButtonCalculate_Click);
            m_CalculatorControl.ButtonApplyParameterDefinitions.Click += new System.EventHandler(this.ButtonApplyParameterDefinitions_Click);
            m_CalculatorControl.ButtonSave.Click += new System.EventHandler(this.ButtonSave_Click);
            m_CalculatorControl.ButtonDelete.Click += new System.EventHandler(this.ButtonDelete_Click);
            m_CalculatorControl.ComboBoxCalculationProfiles.SelectedIndexChanged += new System.EventHandler(this.ComboBoxCalculationProfiles_SelectedIndexChanged);

            Controls.Add(m_CalculatorControl);

            this.ResumeLayout();
        }
        //-------------------------------------------------------------------------
        private void ComboBoxCalculationProfiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Guards against an empty or out-of-range selection before the item is read.
            if (m_CalculatorControl.ComboBoxCalculationProfiles.SelectedIndex >= 0 &&
                m_CalculatorControl.ComboBoxCalculationProfiles.SelectedIndex < m_CalculatorControl.ComboBoxCalculationProfiles.Items.Count)
            {
                string profile = (string)m_CalculatorControl.ComboBoxCalculationProfiles.Items[m_CalculatorControl.ComboBoxCalculationProfiles.SelectedIndex];
                // Any entry other than None names a profile file to load; None resets to default
                // parameters.
                if (profile.CompareTo(ResObj.Instance.GetString("ID_QuantificationCalculator_None")) != 0)
                {
                    string path = m_DirectoryPath;
                    string filename = path + "\\" + profile;
                    try
                    {
                        FileInfo fi = new FileInfo(filename);
                        if (fi.Exists)
                        {
                            ROIChannelCalcParams CalcParams = m_XMLHandler.LoadParams(filename);
                            if (null != CalcParams)
                            {
                                // The loaded set replaces the current one, names the results after
                                // the profile, refreshes the boxes and calculates at once.
                                m_ParameterSet = CalcParams;
                                ResultName = profile;

                                InitUI(CalcParams);
                                Recalculate(profile);
                            }
                        }
                        else
                        {
                            // The file disappeared after the list was built, so the list is
                            // rebuilt from disk, which also reselects None.
                            VelmeTro.GUI.RALVONOMessageBox.Show(ResObj.Instance.GetString("ID_QuantificationCalculator_MissingParameterSet"));
                            GetExistingCalculations();
                        }
                    }
                    catch
                    {
                        // Any load or parse failure shows a generic message and leaves the current
                        // parameters in place.
                        MessageBox.Show(ResObj.Instance.GetString("ID_QuantificationCalculator_ErrLoadingParameterSet"));
                    }
                }
                else
                {
                    // None discards the current calculation output before the defaults are
                    // restored.
                    if (null != m_RoiChannelCalculator)
                    {
                        m_RoiChannelCalculator.Dispose();
                    }
                    if (null != m_NewResults)
                    {
                        m_NewResults.Dispose();
                        m_NewResults = null;
                    }
                    // Lets observers see that the results were discarded.
                    m_Observer.Update();

                    m_ParameterSet = new ROIChannelCalcParams();
                    InitUI(m_ParameterSet);
                }
            }
        }
        //-------------------------------------------------------------------------
        private void ButtonDelete_Click(object sender, EventArgs e)
        {
            // Deletes the selected profile file after a Yes/No confirmation; if the None entry or
            // a name with no file is selected, nothing happens.
            if (m_CalculatorControl.ComboBoxCalculationProfiles.SelectedIndex >= 0 &&
                m_CalculatorControl.ComboBoxCalculationProfiles.SelectedIndex < m_CalculatorControl.ComboBoxCalculationProfiles.Items.Count)
            {
                try
                {
                    string profile = (string)m_CalculatorControl.ComboBoxCalculationProfiles.Items[m_CalculatorControl.ComboBoxCalculationProfiles.SelectedIndex];
                    string path = m_DirectoryPath;
                    string filename = path + "\\" + profile;
                    FileInfo fi = new FileInfo(filename);
                    if (fi.Exists)
                    {
                        if (DialogResult.Yes == RALVONOMessageBox.Show(ResObj.Instance.GetString("ID_QuantificationCalculator_MsgDeleteParams"),
                                                            ResObj.Instance.GetString("ID_STRING_Warning"), MessageBoxButtons.YesNo))
                        {
                            fi.Delete();
                            m_CalculatorControl.ComboBoxCalculationProfiles.Items.Remove(profile);
                            // The deleted entry's slot is gone, so the selection moves to None.
                            m_CalculatorControl.ComboBoxCalculationProfiles.SelectedIndex = 0;
                        }
                    }
                }
                catch
                { }
            }
        }
        //-------------------------------------------------------------------------
        private void ButtonSave_Click(object sender, EventArgs e)
        {
            XmlDocument xmlDoc = null;
            bool write = false;
            FormSaveRatio SaveRatioForm = new FormSaveRatio();
            string path = m_DirectoryPath;
            string filename = path + "\\" + "NewFluorescenseRatio";
            // -----------------------------------------------------
            // preset the fileName
            SaveRatioForm.FileName = "NewFluorescenseRatio";
            if (SaveRatioForm.ShowDialog() == DialogResult.OK)
            {
                // ResultName is taken from the dialog even if the user later declines to
                // overwrite.
                ResultName = SaveRatioForm.FileName;
                filename = path + "\\" + SaveRatioForm.FileName;
            }
            else
            {
                return;
            }
            // -----------------------------------------------------
            FileInfo fi = new FileInfo(filename);
            if (fi.Exists)
            {
                // The overwrite prompt defaults to No (Button2), so pressing Enter keeps the
                // existing file.
                DialogResult result = RALVONOMessageBox.Show(ResObj.Instance.GetString("ID_Message_FileExists") + "\n" + ResObj.Instance.GetString("ID_Question_Overwrite"),
                    ResObj.Instance.GetString("ID_STRING_Question"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                if (DialogResult.Yes == result)
                {
                    write = true;
                }
            }
            else
            {
                write = true;
            }
            if (write)
            {
                try
                {
                    xmlDoc = m_XMLHandler.WriteToXML(filename, this.ParameterSet);
                    if (null != xmlDoc)
                    {
                        // is an overwrite: the old file and combo entry go only now that the new
                        // document is ready; the same name is added again below.
                        if (fi.Exists)
                        {
                            fi.Delete();
                        }
                        xmlDoc.Save(filename);
                        // Removing before adding keeps one combo entry per name, placed at the end
                        // of the list.
                        m_CalculatorControl.ComboBoxCalculationProfiles.Items.Remove(SaveRatioForm.FileName);
                        m_CalculatorControl.ComboBoxCalculationProfiles.Items.Add(SaveRatioForm.FileName);
                    }
                }
                catch (Exception writeException)
                {
                    // Write failures are logged and shown to the user, and the profile list stays
                    // as it was.
                    Console.WriteLine("The process failed: {0}", writeException.ToString());
                    RALVONOMessageBox.Show(writeException.Message, ResObj.Instance.GetString("ID_QuantificationCalciumConcentrationCalculator_Header"));
                }
            }
        }
        //-------------------------------------------------------------------------
        private void ButtonApplyParameterDefinitions_Click(object sender, EventArgs e)
        {
            // CalculateF0 returns -1 when no graph or axis is available, so a negative value is
            // treated as "no F0" and nothing is applied.
            double F0 = CalculateF0();
            if (F0 >= 0)
            {
                // The same F0 goes into both the Nenner and Zaehler parameters. The average is
                // already rounded, so a value of 12.0 fills both boxes with 12.
                ParameterSet.Const_NA = Math.Round(F0, 2);
                ParameterSet.Const_ZB = Math.Round(F0, 2);

                m_CalculatorControl.TextBoxF0_Nenner.Text = ParameterSet.Const_NA.ToString();
                m_CalculatorControl.TextBoxF0_Zaehler.Text = ParameterSet.Const_ZB.ToString();
            }
        }
        //-------------------------------------------------------------------------
        private void ButtonCalculate_Click(object sender, EventArgs e)
        {
            // Until a profile is loaded or saved, this uses the default name
            // "RiseCalciumConcentration_Default".
            Recalculate(m_ResultName);
        }
        //-------------------------------------------------------------------------
        private void CheckBoxBackground_CheckedChanged(object sender, System.EventArgs e)
        {
            // Checking switches the viewer to the ratio background ROI set and tracks its changes;
            // unchecking switches back to the quantification set and stops tracking.
            bool isChecked = m_CalculatorControl.CheckBoxBackground.Checked;
            if (isChecked)
            {
                ROISet roiSet = ROIRepository.Instance.GetROISet(ROIRepository.ROISetID_RatioBackground);
                
                MultipleViewerSubjectNode.Instance.CurrentROISetID.Set(ROIRepository.ROISetID_RatioBackground);
                m_roiSet = roiSet;
                
                m_roiSetSubjectEntry = roiSet.SubjectEntry;
                // Registration lets ROI edits reach OnUpdate, which re-reads the background.
                m_Observer.Register(m_roiSetSubjectEntry);

                // setting via sliders doesn't work, so disable
                m_CalculatorControl.TextBoxBackground.Enabled = false;
                // Reads the background once at once, without waiting for a ROI change.
                ReadoutBackgroundROI();
            }
            else
            {
                ROISet roiSet = ROIRepository.Instance.GetROISet(ROIRepository.ROISetID_Quantification);

                MultipleViewerSubjectNode.Instance.CurrentROISetID.Set(ROIRepository.ROISetID_Quantification);
                m_roiSet = roiSet;

                // Unregistering and clearing keep the entry null while unchecked, as OnUpdate
                // expects.
                m_Observer.UnRegister(m_roiSetSubjectEntry);
                m_roiSetSubjectEntry = null;

                m_CalculatorControl.TextBoxBackground.Enabled = true;
            }
            // Pushes the changed ROI set ID to the viewer.
            SubjectManager.Update();
        }
        //-------------------------------------------------------------------------
        private void OnTextBoxLostFocus(Object sender, System.EventArgs e)
        {
            // Parses in the order V, ZB, NA, NB with the current culture and stops at the first
            // failure. For example, bad Zaehler text keeps the new V but leaves ZB, NA and NB
            // unchanged.
            try
            {
                m_ParameterSet.Const_V = Convert.ToDouble(m_CalculatorControl.TextBoxConstant.Text);
                m_ParameterSet.Const_ZB = Convert.ToDouble(m_CalculatorControl.TextBoxF0_Zaehler.Text);
                m_ParameterSet.Const_NA = Convert.ToDouble(m_CalculatorControl.TextBoxF0_Nenner.Text);
                m_ParameterSet.Const_NB = Convert.ToDouble(m_CalculatorControl.TextBoxBackground.Text);
            }
            catch (Exception exception)
            {
                // check exception
                DebugTracer tracer = new DebugTracer();
                tracer.Write(exception.Message);
                tracer.Trace();
                VelmeTro.GUI.RALVONOMessageBox.Show(ResObj.Instance.GetString("ID_QuantificationCalculator_InvalidParams"),
                            ResObj.Instance.GetString("ID_QuantificationCalculator_RelFluo"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        //-------------------------------------------------------------------------
        private void TextBoxConstant_TextSubmitted(object sender, System.EventArgs e)
        {
            // Keeps the previous value so that text which does not parse is replaced by the last
            // valid Const_V.
            RALVONOTextBox textBox = (RALVONOTextBox)sender;
            string strValue = ParameterSet.Const_V.ToString();
            try
            {
                ParameterSet.Const_V = Convert.ToDouble(textBox.Text);
            }
            catch
            {
                textBox.Text = strValue;
            }
        }
        //-------------------------------------------------------------------------
        private void TextBoxF0_Nenner_TextSubmitted(object sender, System.EventArgs e)
        {
            // Writes to Const_NA (the Nenner box); invalid text reverts to the previous value.
            RALVONOTextBox textBox = (RALVONOTextBox)sender;
            string strValue = ParameterSet.Const_NA.ToString();
            try
            {
                ParameterSet.Const_NA = Convert.ToDouble(textBox.Text);
            }
            catch
            {
                textBox.Text = strValue;
            }
        }
        //-------------------------------------------------------------------------
        private void TextBoxF0_Zaehler_TextSubmitted(object sender, System.EventArgs e)
        {
            // Writes to Const_ZB (the Zaehler box); invalid text reverts to the previous value.
            RALVONOTextBox textBox = (RALVONOTextBox)sender;
            string strValue = ParameterSet.Const_ZB.ToString();
            try
            {
                ParameterSet.Const_ZB = Convert.ToDouble(textBox.Text);
            }
            catch
            {
                textBox.Text = strValue;
            }
        }
        //-------------------------------------------------------------------------
        private void OnComboBoxSelectedIndexChanged_Ft(Object sender, System.EventArgs e)
        {
            bool isSuccess = true;
            // Because of how FillComboBoxes fills the list, the combo index is the
            // m_MainSelections key.
            int selectedIndex = m_CalculatorControl.ComboBoxFt.SelectedIndex;
            if (m_MainSelections.ContainsKey(selectedIndex))
            {
                Hashtable table = m_MainSelections[selectedIndex] as Hashtable;
                // ROI/channel tables become the factor selection; the constant tables clear it and
                // store 0 or 1 as the default factor instead.
                isSuccess &= table.ContainsKey("Channels") || table.ContainsKey("ROIs");
                if (isSuccess)
                {
                    m_ParameterSet.Selection_ZA = table;
                }
                else if (table.ContainsKey("Null"))
                {
                    m_ParameterSet.Selection_ZA = null;
                    m_ParameterSet.Default_ZA_Val = 0;
                }
                else if (table.ContainsKey("Eins"))
                {
                    m_ParameterSet.Selection_ZA = null;
                    m_ParameterSet.Default_ZA_Val = 1;
                }
            }
            // The background channel comes from the factor selection, so an active readout is
            // repeated for the new channel.
            if (m_CalculatorControl.CheckBoxBackground.Checked)
            {
                ReadoutBackgroundROI();
            }
        }
        //-------------------------------------------------------------------------
        private void ComboBoxROISelection_F0_SelectedIndexChanged(Object sender, System.EventArgs e)
        {
            bool isSuccess = true;
            // Looks up by displayed name, which matches only when the name equals the selection
            // key.
            string key = (string)m_CalculatorControl.ComboBoxROISelection_F0.Items[m_CalculatorControl.ComboBoxROISelection_F0.SelectedIndex];

            if (m_ROIChannelSelections.ContainsKey(key))
            {
                Hashtable table = m_ROIChannelSelections[key] as Hashtable;
                isSuccess &= table.ContainsKey("Channels") || table.ContainsKey("ROIs");
                if (isSuccess)
                {
                    // Searches the main stack-profile results for this selection; if several
                    // graphs are returned, the last one wins.
                    ArrayList resultsArray = m_ResultsCollection.Select(QuanificationLogic.Instance.StackProfileResults.MainQuantResultID,
                                                                        table, "");
                    foreach (ResultObject resultObj in resultsArray)
                    {
                        IGraph graph = resultObj.Object as IGraph;
                        if (null != graph)
                        {
                            m_RangeGraph = graph;
                        }
                    }
                    // Refreshes the displayed F0 for the newly chosen graph.
                    CalculateF0();
                }
            }
        }
        //-------------------------------------------------------------------------
        private double CalculateF0()
        {
            if (m_RangeGraph == null)
                return -1.0;

            // get the two values from the range graph
            TwoValues Range = (TwoValues)QuanificationLogic.Instance.QuantifyEntries.StackProfileEntries.ChartCommonRangeData.Get();
            double min = Math.Min(Range.val1, Range.val2);
            double max = Math.Max(Range.val1, Range.val2);
            IAxis Axis = m_RangeGraph.Axis;

            if (Axis == null)
                return -1.0;

            // calculation of the indexes of the lower and the higher values
            uint indexLowerValue = GraphConvert.FindNearestIndex(min, m_RangeGraph);
            uint indexHigherValue = GraphConvert.FindNearestIndex(max, m_RangeGraph);

            double averageGraphValue = 0.0;
            // Averages the samples inclusively. For example, indices 3 to 5 with values 10, 12 and
            // 14 give 36 / 3 = 12.
            for (uint i = indexLowerValue; i <= indexHigherValue; i++)
            {
                PhysicalGraphValue physVal = (PhysicalGraphValue)m_RangeGraph.GetPhysValAt(i);
                averageGraphValue += physVal.Value;
            }
            averageGraphValue /= (indexHigherValue - indexLowerValue + 1);
            averageGraphValue = Math.Round(averageGraphValue, 2);
            m_CalculatorControl.TextBox_F0.Text = Convert.ToString(averageGraphValue, System.Globalization.CultureInfo.CurrentCulture);
            return averageGraphValue;
        }
        //-------------------------------------------------------------------------
        private void OnTextSubmitted_Background(Object sender, System.EventArgs e)
        {
            RALVONOTextBox textBox = (RALVONOTextBox)sender;
            string strValue = ParameterSet.Const_NB.ToString();
            try
            {
                // Writes to Const_NB; a later background readout overwrites it while the checkbox
                // is checked.
                ParameterSet.Const_NB = Convert.ToDouble(textBox.Text);
            }
            catch
            {
                textBox.Text = strValue;
            }
        }
        //--------------------------------------------------------------------------
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Insets the control 8 pixels on each side, 25 at the top below the caption and 15 at
            // the bottom (40 − 25).
            m_CalculatorControl.Location = new Point(8, 25);
            m_CalculatorControl.Size = new Size(Width - 16, Height - 40);
        }
        #endregion
        //-------------------------------------------------------------------------
        public ROIChannelCalcParams ParameterSet
        {
            // Replacing the set does not refresh the text boxes; InitUI has to follow when the UI
            // should match.
            set { m_ParameterSet = value; }
            get { return m_ParameterSet; }
        }
        //-------------------------------------------------------------------------
        public string ResultName
        {
            // Read by the Calculate button and written by profile loading and saving.
            set { m_ResultName = value; }
            get { return m_ResultName; }
        }

    }
}
