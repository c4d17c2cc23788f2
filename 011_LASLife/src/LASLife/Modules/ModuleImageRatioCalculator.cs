/*
 * Drives the calcium-imaging ratio calculator panel: it turns two chosen ROI/channel selections
 * (or the constant 1) and the Grynkiewicz constants into a parameter set, builds a ratio
 * calculator from it, and publishes the parameters to the viewers. Subject-node changes come in
 * through OnUpdate, panel edits come in through the text-box and combo-box handlers, and both
 * write into the shared m_ParameterSet, which AddResult hands to a fresh calculator. Named
 * parameter sets are stored as XML files in a per-user directory, and the profile combo box lists
 * them. The background values can be typed in by hand or read as mean intensities from the first
 * ROI of the background ROI set.
 */
using System;
using System.Collections;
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
	public class ModuleImageRatioCalculator : ModuleBaseCalculator
	{
		#region Members
		/// <summary>
		/// Panel holding every input control; it must exist before InitControls, InitUI or any
		/// handler runs, because they dereference it without a null check, except FillComboBoxes.
		/// </summary>
		PanelImageRatioCalculator m_CalculatorControl = null;
		/// <summary>
		/// Current calculator; AddResult disposes it and replaces it, and the profile "None" path
		/// disposes it.
		/// </summary>
		QuantifyStackProfileImageRatioCalculatorChannels m_ImageRatioGrynkiewizCalculator = null;
		/// <summary>
		/// Results container the calculator writes into; it is recreated and the old one disposed
		/// on every AddResult.
		/// </summary>
		protected QuantificationResults m_NewResults = null;

		/// <summary>
		/// Subject entry of the background ROI set, registered with the observer only while the
		/// background checkbox is checked and null otherwise.
		/// </summary>
		private ITSubjectEntry<ObjectChangeDescription> m_roiSetSubjectEntry = null;
		/// <summary>
		/// ROI set currently shown; ReadoutBackgroundROI acts only when this is the background set
		/// and holds at least one ROI.
		/// </summary>
		private ROISet m_roiSet = null;

		XmlRatioResults m_XMLHandler = new XmlRatioResults();
		ParamsImageRatioCalculator m_ParameterSet = new ParamsImageRatioCalculator();
		/// <summary>
		/// KD is stored scaled by this factor but shown and typed in the text box unscaled: a
		/// stored KD of 2.24e-7 shows as 224, and typing 224 stores 224 * 1e-9.
		/// </summary>
		private static double KD_Factor = Math.Pow(10, -9);

		/// <summary>
		/// Name given to new results; set by loading or saving a profile and used by the Calculate
		/// button.
		/// </summary>
		String m_ResultName = "Calcium_Ratio_Default";
		/// <summary>
		/// Remembered ROI combo selection, restored by FillComboBoxes after the combo is refilled.
		/// </summary>
		private string m_CurrentROIName = "";

		/// <summary>
		/// Selector list passed to CreateQuantificationResults, holding the single entry "ROIs".
		/// </summary>
		private ArrayList m_CalcSelector = new ArrayList();
        /// <summary>
        /// Reused to pull the current frame out of the current image for background readout.
        /// </summary>
        private FrameFilter m_FrameFilter = new FrameFilter();
		string m_DirectoryPath = "";
		#endregion members

		#region construction
		/// <summary>
		/// The call order below matters: the storage path must be set before profiles are listed,
		/// and the panel must be installed before it is initialised, filled or given parameters.
		/// </summary>
		public ModuleImageRatioCalculator(QuantificationResultsCollection ResultsCollection)
			: base(ResultsCollection)
		{
			// register for Subject changes
			m_Observer.Register(GUISubjectNode.Instance.WorkflowBar);
			// RatioParams changes feed the scaling text boxes, and frame index changes trigger a
			// fresh background readout.
			m_Observer.Register(MultipleViewerSubjectNode.Instance.RatioParams);
			m_Observer.Register(MultipleViewerSubjectNode.Instance.CurrentImageFrameIndex); ;

			m_CalcSelector.Add("ROIs");

			SortType = ECalculationSort.eFree; 

			CreateStorageDirectory();
			InitModule();
			InstallControls();
			InitControls();
			InitUI(m_ParameterSet);
			UpdateFactorSelections();
			GetExistingCalculations();
			PostMessage_ChangeUserPath.GetHandler().Event += new PostMessageChangeHandler(UserPathChanged);
            
		}

		// User has changed User File path, need to change file storage directory to be consistent
		private void UserPathChanged(Object source, PostMessageArgs e)
		{
			// The directory comes from the user path, so after a path change the profile list is
			// rebuilt from the new location.
			CreateStorageDirectory();
			GetExistingCalculations();
		}

		private void CreateStorageDirectory()
		{
			// The directory is created when missing, so later listing, loading and saving can
			// assume it exists.
			m_DirectoryPath = AppEnvironment.GetGrynkiewizCalculationsPath();
			DirectoryInfo directoryInfo = new DirectoryInfo(m_DirectoryPath);
			if (!directoryInfo.Exists)
			{
				directoryInfo.Create();
			}
		}

		private void GetExistingCalculations()
		{
			// Entry 0 is always the localised "None" item; every file in the storage directory
			// follows it, named by file name, and 0 is selected afterwards.
			m_CalculatorControl.ComboBoxCalculationProfiles.Items.Clear();
			m_CalculatorControl.ComboBoxCalculationProfiles.Items.Add(ResObj.Instance.GetString("ID_QuantificationCalculator_None"));
			
			String path = m_DirectoryPath;

			// get list of existing profiles
			DirectoryInfo directoryInfo = new DirectoryInfo(path);
			if (directoryInfo.Exists)
			{
				// Every file is listed, whatever its name or extension; the name is later joined
				// to the directory path to load or delete it.
				FileInfo[] fileInfo = directoryInfo.GetFiles();
				foreach (FileInfo current in fileInfo)
				{
					m_CalculatorControl.ComboBoxCalculationProfiles.Items.Add(current.Name);
				}
			}
			m_CalculatorControl.ComboBoxCalculationProfiles.SelectedIndex = 0;
		}

		protected override void InitModule()
		{
			Text = ResObj.Instance.GetString("ID_QuantificationCalculator_CalciumImaging");
			Name = "ModuleImageRatioCalculator";

			HelpIcon = true;
			HelpClicked += new EventHandler(ModuleImageRatioCalculator_HelpClicked);
		}

		/// <summary>
		/// The event handler is removed with a new delegate of the same target and method, which C#
		/// delegate equality matches to the one added in the constructor.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				PostMessage_ChangeUserPath.GetHandler().Event -= new PostMessageChangeHandler(UserPathChanged);

				if (m_ImageRatioGrynkiewizCalculator != null)
					m_ImageRatioGrynkiewizCalculator.Dispose();
				m_ImageRatioGrynkiewizCalculator = null;

				if (m_NewResults != null)
					m_NewResults.Dispose();
				m_NewResults = null;
			}

			// After the base disposal the viewers are switched back from ratio images to the
			// original images.
			base.Dispose(disposing);

			//inform the viewers which data to display
			MultipleViewerSubjectNode.Instance.RatioActive.Set(false);  // switch off original images
			SubjectManager.Update();
		}


		/// <summary>
		/// Creates the panel and wires each control; every parameter text box goes through
		/// OnParameterTextBoxTextSubmitted with its current parameter value and the factor used to
		/// show it.
		/// </summary>
		private void InstallControls()
		{
			m_CalculatorControl = new PanelImageRatioCalculator();
			m_CalculatorControl.Location = new Point(8, 25);
			m_CalculatorControl.Size = new Size(this.Width - 16, this.Height - 40);

			// Image Scaling
			m_CalculatorControl.lmsTextBoxScaleMin.TextSubmitted += delegate(object s, EventArgs e)
			{
				// The lambda reads m_ParameterSet when the event fires, so it sees the current
				// value even after a loaded profile has replaced the parameter object.
				this.OnParameterTextBoxTextSubmitted(s, m_ParameterSet.ImageScalingMin, 1);
			};
			m_CalculatorControl.lmsTextBoxScaleMin.IsDoubleDigit = true;

			m_CalculatorControl.lmsTextBoxScaleMax.TextSubmitted += delegate(object s, EventArgs e)
				{
					this.OnParameterTextBoxTextSubmitted(s, m_ParameterSet.ImageScalingMax, 1);
				};
			m_CalculatorControl.lmsTextBoxScaleMax.IsDoubleDigit = true;

			// Grynkiewiz
			m_CalculatorControl.lmsCheckBoxGrynkiewiz.CheckedChanged += new EventHandler(lmsCheckBoxGrynkiewiz_CheckedChanged);
			m_CalculatorControl.lmsComboBoxRatioNominator.SelectedIndexChanged += new EventHandler(lmsComboBoxRatioNominator_SelectedIndexChanged);
			m_CalculatorControl.lmsComboBoxRatioNumerator.SelectedIndexChanged += new EventHandler(lmsComboBoxRatioNumerator_SelectedIndexChanged);
			m_CalculatorControl.ComboBoxCalculationProfiles.SelectedIndexChanged += new EventHandler(lmsComboBoxCalculationProfiles_SelectedIndexChanged);

			m_CalculatorControl.lmsTextBoxKD.TextSubmitted += delegate(object s, EventArgs e)
			{
				// KD alone passes KD_Factor, so an invalid entry is reverted to the unscaled text
				// the user typed.
				this.OnParameterTextBoxTextSubmitted(s, m_ParameterSet.KD, KD_Factor);
			};
			m_CalculatorControl.lmsTextBoxKD.IsDoubleDigit = true;

			m_CalculatorControl.lmsTextBoxFo.TextSubmitted += delegate(object s, EventArgs e)
				{
					this.OnParameterTextBoxTextSubmitted(s, m_ParameterSet.Fo, 1);
				};
			m_CalculatorControl.lmsTextBoxFo.IsDoubleDigit = true;

			m_CalculatorControl.lmsTextBoxFs.TextSubmitted += delegate(object s, EventArgs e)
			{
				this.OnParameterTextBoxTextSubmitted(s, m_ParameterSet.Fs, 1);
			};
			m_CalculatorControl.lmsTextBoxFs.IsDoubleDigit = true;

			m_CalculatorControl.lmsTextBoxRmax.TextSubmitted += delegate(object s, EventArgs e)
				{
					this.OnParameterTextBoxTextSubmitted(s, m_ParameterSet.Rmax, 1);
				};
			m_CalculatorControl.lmsTextBoxRmax.IsDoubleDigit = true;

			m_CalculatorControl.lmsTextBoxRmin.TextSubmitted += delegate(object s, EventArgs e)
				{
					this.OnParameterTextBoxTextSubmitted(s, m_ParameterSet.Rmin, 1);
				};
			m_CalculatorControl.lmsTextBoxRmin.IsDoubleDigit = true;

			m_CalculatorControl.lmsTextBoxBGNominator.TextSubmitted += delegate(object s, EventArgs e)
				{
					this.OnParameterTextBoxTextSubmitted(s, m_ParameterSet.NominatorBackground, 1);
				};
			m_CalculatorControl.lmsTextBoxBGNominator.IsDoubleDigit = true;

			m_CalculatorControl.lmsTextBoxBGNumerator.TextSubmitted += delegate(object s, EventArgs e)
				{
					this.OnParameterTextBoxTextSubmitted(s, m_ParameterSet.NumeratorBackground, 1);
				};
			m_CalculatorControl.lmsTextBoxBGNumerator.IsDoubleDigit = true;

			// Calculate
			m_CalculatorControl.lmsButtonCalculate.Click += new EventHandler(OnCalculate);
			m_CalculatorControl.lmsCheckBoxBackground.CheckedChanged += new EventHandler(lmsCheckBoxBackground_CheckedChanged);

			// Delete Settings
			m_CalculatorControl.lmsButtonDelete.Click += new EventHandler(OnDeleteSettings);

			// Save Settings
			m_CalculatorControl.lmsButtonSave.Click += new EventHandler(OnSaveSettings);

			m_CalculatorControl.lmsButtonApplyRmin.Click += new EventHandler(OnApplyRmin);
			m_CalculatorControl.lmsButtonApplyRmax.Click += new EventHandler(OnApplyRmax);

			m_CalculatorControl.lmsComboBoxROISelect.SelectedIndexChanged += new EventHandler(lmsComboBoxROISelect_SelectedIndexChanged);
			m_CalculatorControl.lmsButtonAutoScaling.Click += new EventHandler(OnDoAutoScaling);

			this.Controls.Add(m_CalculatorControl);
		}

		/// <summary>
		/// Keeps the panel inset by 8 pixels on each side and 25 from the top, leaving 15 below,
		/// exactly as InstallControls placed it.
		/// </summary>
		private void ResizeControls()
		{
			m_CalculatorControl.Location = new Point(8, 25);
			m_CalculatorControl.Size = new Size(this.Width - 16, this.Height - 40);
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			ResizeControls();
		}

		/// <summary>
		/// Fills both background fields with the mean intensity of the first background ROI on the
		/// current frame, per chosen channel, and copies them into the parameter set; a selection
		/// without a graph map (the constant 1) gets 0.
		/// </summary>
		private void ReadoutBackgroundROI()
		{
			if ((m_roiSet != null) && (m_roiSet.ID == ROIRepository.ROISetID_RatioBackground) && (m_roiSet.Count > 0))
			{
				try
				{
					// The image and frame come from the viewer subject node, so the readout
					// follows the frame the user is looking at.
					DMImage image = DataManager.RetrieveImage((int)MultipleViewerSubjectNode.Instance.CurrentImageID.Get());
					m_FrameFilter.InputImage = image;
					IImage frame = m_FrameFilter.GetFrame((long)(int)MultipleViewerSubjectNode.Instance.CurrentImageFrameIndex.Get());
					ROIEvaluator roiEvaluator = new ROIEvaluator();
					roiEvaluator.InputImage = frame;
					roiEvaluator.ROI = (ROI)m_roiSet[0];
					roiEvaluator.ROI.ROIColor = Color.Yellow;
					roiEvaluator.ROI.Name = "Background";
					if (m_ParameterSet.NominatorGraphMap != null)
					{
						// The "Channels" value is split on whitespace and its second token is read
						// as a 1-based channel: a second token of 2 gives ChannelNumber 1. A value
						// with fewer than two tokens throws and lands in the catch.
						roiEvaluator.ChannelNumber = uint.Parse(m_ParameterSet.NominatorGraphMap["Channels"].ToString().Split(new char[0])[1]) - 1U;
						// Channels outside the frame's channel count leave the text box unchanged
						// rather than reading statistics.
						if ((roiEvaluator.ChannelNumber >= 0U) && (roiEvaluator.ChannelNumber < frame.GetImageDescription().NumberOfChannels))
						{
							ROIStatistics statistics = roiEvaluator.GetStatistics();
							// F0 formatting drops the decimals, so the int.Parse below succeeds on
							// the readout.
							m_CalculatorControl.lmsTextBoxBGNominator.Text = statistics.MeanValue.ToString("F0");
						}
					}
					else
					{
						m_CalculatorControl.lmsTextBoxBGNominator.Text = "0";
					}
					if (m_ParameterSet.NumeratorGraphMap != null)
					{
						roiEvaluator.ChannelNumber = uint.Parse(m_ParameterSet.NumeratorGraphMap["Channels"].ToString().Split(new char[0])[1]) - 1U;
						if ((roiEvaluator.ChannelNumber >= 0U) && (roiEvaluator.ChannelNumber < frame.GetImageDescription().NumberOfChannels))
						{
							ROIStatistics statistics2 = roiEvaluator.GetStatistics();
							m_CalculatorControl.lmsTextBoxBGNumerator.Text = statistics2.MeanValue.ToString("F0");
						}
					}
					else
					{
						m_CalculatorControl.lmsTextBoxBGNumerator.Text = "0";
					}
					// Both values are parsed back from the text boxes, so a field left untouched
					// by an out-of-range channel keeps its previous text and value.
					m_ParameterSet.NumeratorBackground = int.Parse(m_CalculatorControl.lmsTextBoxBGNumerator.Text);
					m_ParameterSet.NominatorBackground = int.Parse(m_CalculatorControl.lmsTextBoxBGNominator.Text);
				}
				catch (Exception ex)
				{
					// Any failure in the readout is only written to the console; the background
					// fields keep whatever they held.
					Console.WriteLine(ex.Message);
				}
			}
		}

		/// <summary>
		/// Reacts to subject changes in three independent checks; more than one can fire in the
		/// same update.
		/// </summary>
		protected override void OnUpdate(object sender, EventArgs e)
		{
			// uncheck the background readout when entering quantification mode
			if (m_Observer.HasEntryChanged(GUISubjectNode.Instance.WorkflowBar))
			{
				EWorkflowBar eWorkflowBar = (EWorkflowBar)GUISubjectNode.Instance.WorkflowBar.Get();
				if (eWorkflowBar == EWorkflowBar.eWFB_Quantify)
				{
					// Clearing the checkbox raises CheckedChanged when it was checked, which
					// switches back to the quantification ROI set and unregisters the background
					// entry.
					m_CalculatorControl.lmsCheckBoxBackground.Checked = false;
				}
			}
			
			//adapt to changes on current roi set
			if (m_Observer.HasEntryChanged(m_roiSetSubjectEntry) || m_Observer.HasEntryChanged(MultipleViewerSubjectNode.Instance.CurrentImageFrameIndex))
			{
				ReadoutBackgroundROI();
			}

			// new Params
			if (m_Observer.HasEntryChanged(MultipleViewerSubjectNode.Instance.RatioParams))
			{
				// Only the scaling range is taken from the published parameters; the text boxes
				// are set first and then parsed back into m_ParameterSet.
				ParamsImageRatioCalculator thisParams = (ParamsImageRatioCalculator)MultipleViewerSubjectNode.Instance.RatioParams.Get();
				m_CalculatorControl.lmsTextBoxScaleMin.Text = thisParams.ImageScalingMin.ToString();
				if (m_CalculatorControl.lmsTextBoxScaleMin.Text != "")
					m_ParameterSet.ImageScalingMin = Convert.ToDouble(m_CalculatorControl.lmsTextBoxScaleMin.Text);

				m_CalculatorControl.lmsTextBoxScaleMax.Text = thisParams.ImageScalingMax.ToString();
				if (m_CalculatorControl.lmsTextBoxScaleMax.Text != "")
					m_ParameterSet.ImageScalingMax = Convert.ToDouble(m_CalculatorControl.lmsTextBoxScaleMax.Text);
			}
		}

		/// <summary>
		/// A changed channel/ROI configuration rebuilds the numerator and denominator choices.
		/// </summary>
		protected override void OnChannelROIConfigChanged()
		{
			UpdateFactorSelections();
		}

		private void InitControls()
		{
			// Index 0 in both ratio combos is the constant "1" entry, so the ratio starts as 1
			// over 1.
			m_CalculatorControl.lmsComboBoxRatioNumerator.SelectedIndex = 0;
			m_CalculatorControl.lmsComboBoxRatioNominator.SelectedIndex = 0;
			m_CalculatorControl.ComboBoxCalculationProfiles.SelectedIndex = 0;
			m_CalculatorControl.lmsComboBoxROISelect.SelectedIndex = 0;
		}

		/// <summary>
		/// Combines all available ROI Channel selections
		/// </summary>
		private void UpdateFactorSelections()
		{
			// Key 0 is a table holding only "Eins" with value "1", standing for the constant
			// factor; channel selections follow at keys 1, 2, and so on, in m_ROIChannelSelections
			// enumeration order.
			int j = 0;
			m_MainSelections.Clear();
			Hashtable eins = new Hashtable();
			eins.Add("Eins", "1");
			m_MainSelections.Add(j, eins);
			foreach (DictionaryEntry current in m_ROIChannelSelections)
			{
				Hashtable hashtable = (Hashtable)current.Value;
				m_MainSelections.Add(++j, hashtable);
			}
			FillComboBoxes();
		}


		/// <summary>
		/// Fills combo boxes with the available ROI Channel selections
		/// </summary>
		private void FillComboBoxes()
		{
			// Both ratio combos get identical items, so combo index equals the m_MainSelections
			// key in both.
			if (m_CalculatorControl != null)
			{
				int i = 0;
				m_CalculatorControl.lmsComboBoxRatioNumerator.Items.Clear();
				m_CalculatorControl.lmsComboBoxRatioNominator.Items.Clear();
				while (i < m_MainSelections.Count)
				{
					if (m_MainSelections.ContainsKey(i))
					{
						Hashtable hashtable = m_MainSelections[i] as Hashtable;
						if (hashtable != null)
						{
							// Index 0 (the constant "1") is shown through its value; the channel
							// selections from 1 on use QuantifySelectionInfo.CreateName. Combo
							// index equals m_MainSelections key, which the selection handlers rely on.
							if (i > 0)  // Channel
							{
								string selectionName = QuantifySelectionInfo.CreateName(hashtable);
								m_CalculatorControl.lmsComboBoxRatioNumerator.Items.Add(selectionName);
								m_CalculatorControl.lmsComboBoxRatioNominator.Items.Add(selectionName);
							}
							else   // Eins
							{
								// Only the first key's value is added, which for the "Eins" table
								// is the text "1".
								foreach (String txt in hashtable.Keys)
								{
									string valueText = hashtable[txt] as string;
									m_CalculatorControl.lmsComboBoxRatioNumerator.Items.Add(valueText);
									m_CalculatorControl.lmsComboBoxRatioNominator.Items.Add(valueText);
									break;
								}
							}
						}
					}
					i++;
				}
				// With three channel selections the loop ends at i = 4 and the drop-down shows
				// min(5, 15) = 5 rows.
				m_CalculatorControl.lmsComboBoxRatioNumerator.MaxDropDownItem = Math.Min(i + 1, 15);
				m_CalculatorControl.lmsComboBoxRatioNominator.MaxDropDownItem = Math.Min(i + 1, 15);

				m_CalculatorControl.lmsComboBoxROISelect.Items.Clear();
				i = 0;
				// The ROI combo lists the keys of m_ROISelections; those keys are later matched
				// against result object names in GetTableRatioSettings.
				foreach (string current in m_ROISelections.Keys)
				{
					m_CalculatorControl.lmsComboBoxROISelect.Items.Add(current);
				}
				// If the earlier ROI is still listed it is selected again; otherwise selection
				// falls back to index 0.
				int roiIndex = m_CalculatorControl.lmsComboBoxROISelect.Items.IndexOf(m_CurrentROIName);
				if (roiIndex >= 0)
				{
					m_CalculatorControl.lmsComboBoxROISelect.SelectedIndex = roiIndex;
					return;
				}
				m_CalculatorControl.lmsComboBoxROISelect.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// Disposes the old calculator and results before creating new ones, so only one calculator
		/// and one results container are live at a time.
		/// </summary>
		private void AddResult(string Name)
		{
			if (m_ImageRatioGrynkiewizCalculator != null)
				m_ImageRatioGrynkiewizCalculator.Dispose();

			if (m_NewResults != null)
			{
				m_NewResults.Dispose();
				m_NewResults = null;
			}

			// The new results are created through the shared collection with the "ROIs" selector
			// and named after the given result name.
			m_NewResults = m_ResultsCollection.CreateQuantificationResults(m_CalcSelector);
			m_NewResults.Name = Name;

			// The calculator gets the live m_ParameterSet, the base module's m_Results as input
			// and m_NewResults as output.
			m_ImageRatioGrynkiewizCalculator = new QuantifyStackProfileImageRatioCalculatorChannels(m_ParameterSet, m_Results, m_NewResults, Name);

			//inform the viewers which data to display
			MultipleViewerSubjectNode.Instance.RatioParams.Set(ParameterSet);
			MultipleViewerSubjectNode.Instance.RatioActive.Set(true);  // switch to display ratio images
			SubjectManager.Update(m_Observer);
		}

		private void Recalculate(string ResultName)
		{
			AddResult(ResultName);
		}

		/// <summary>
		/// Copies the given parameters into m_ParameterSet field by field, shows them in the panel
		/// and selects the matching ratio combo entries; a null argument only writes a trace.
		/// </summary>
		public void InitUI(ParamsImageRatioCalculator InitialParams)
		{
			if (InitialParams == null)
			{
				DebugTracer tracer = new DebugTracer();
				tracer.Write("Wrong Parameter Set !");
				tracer.Trace();
				return;
			}

			// parameter setting
			m_ParameterSet.KD = InitialParams.KD;
			m_ParameterSet.Fo = InitialParams.Fo;
			m_ParameterSet.Fs = InitialParams.Fs;
			m_ParameterSet.Rmax = InitialParams.Rmax;
			m_ParameterSet.Rmin = InitialParams.Rmin;
			m_ParameterSet.NominatorDefault = InitialParams.NominatorDefault;
			m_ParameterSet.NumeratorDefault = InitialParams.NumeratorDefault;
			m_ParameterSet.NumeratorBackground = InitialParams.NumeratorBackground;
			m_ParameterSet.NominatorBackground = InitialParams.NominatorBackground;
			// The checkbox is assigned here, so its CheckedChanged handler enables or disables the
			// Grynkiewicz panel to match.
			m_ParameterSet.bCalculateAfterGrynkiewiz = m_CalculatorControl.lmsCheckBoxGrynkiewiz.Checked = InitialParams.bCalculateAfterGrynkiewiz;
			m_ParameterSet.NominatorGraphMap = InitialParams.NominatorGraphMap;
			m_ParameterSet.NumeratorGraphMap = InitialParams.NumeratorGraphMap;

			// update ui settings
			m_CalculatorControl.lmsTextBoxBGNumerator.Text = m_ParameterSet.NumeratorBackground.ToString();
			m_CalculatorControl.lmsTextBoxBGNominator.Text = m_ParameterSet.NominatorBackground.ToString();
			// KD is shown divided by KD_Factor, the inverse of the scaling applied in
			// UpdateParamSettings.
			m_CalculatorControl.lmsTextBoxKD.Text = (m_ParameterSet.KD / KD_Factor).ToString();
			m_CalculatorControl.lmsTextBoxFo.Text = m_ParameterSet.Fo.ToString();
			m_CalculatorControl.lmsTextBoxFs.Text = m_ParameterSet.Fs.ToString();
			m_CalculatorControl.lmsTextBoxRmax.Text = m_ParameterSet.Rmax.ToString();
			m_CalculatorControl.lmsTextBoxRmin.Text = m_ParameterSet.Rmin.ToString();

			// Both indices default to 0, the constant "1" entry, when a graph map is null or
			// cannot be matched.
			int selectionCh = 0, selectionIn = 0;
			String x = String.Empty;

			// FindROIChannelSelection fills the index by ref; each map that cannot be found adds
			// one line to the message shown below.
			if (InitialParams.NominatorGraphMap != null && !FindROIChannelSelection(InitialParams.NominatorGraphMap, ref selectionIn))
				x += QuantifySelectionInfo.CreateName(InitialParams.NominatorGraphMap) + " " + ResLibrary.ResObj.Instance.GetString("ID_QuantificationCalculator_MissingParameter") + "!\n";

			if (InitialParams.NumeratorGraphMap != null && !FindROIChannelSelection(InitialParams.NumeratorGraphMap, ref selectionCh))
				x += QuantifySelectionInfo.CreateName(InitialParams.NumeratorGraphMap) + " " + ResLibrary.ResObj.Instance.GetString("ID_QuantificationCalculator_MissingParameter") + "!\n";

			if (!string.IsNullOrEmpty(x))
				RALVONOMessageBox.Show(x, ResLibrary.ResObj.Instance.GetString("ID_QuantificationCalculator_ErrLoadingParameterSet"));

			// Setting these indices raises the selection handlers, which assign the graph maps
			// again from m_MainSelections and may trigger a background readout.
			m_CalculatorControl.lmsComboBoxRatioNominator.SelectedIndex = selectionIn;
			m_CalculatorControl.lmsComboBoxRatioNumerator.SelectedIndex = selectionCh;
		}

		/// <summary>
		/// Finds, in the current calculator's results, the Table_ChannelRatio object whose name
		/// equals the ROI chosen in the ROI combo; it returns null when there is no calculator, no
		/// results or no match.
		/// </summary>
		private Table_ChannelRatio GetTableRatioSettings()
		{
			Table_ChannelRatio result = null;
			if (m_ImageRatioGrynkiewizCalculator != null && m_ImageRatioGrynkiewizCalculator.Results != null)
			{
				string key = (string)m_CalculatorControl.lmsComboBoxROISelect.Items[m_CalculatorControl.lmsComboBoxROISelect.SelectedIndex];
				if (m_ROISelections.ContainsKey(key))
				{
					ArrayList allResultObjects = m_ImageRatioGrynkiewizCalculator.Results.GetAllResultObjects();
					foreach (ResultObject resultObject in allResultObjects)
					{
						if (resultObject.Object is Table_ChannelRatio && resultObject.Name == key)
						{
							result = (Table_ChannelRatio)resultObject.Object;
							break;
						}
					}
				}
			}
			return result;
		}
		#endregion construction

		#region properties
		public String ResultName
		{
			set
			{
				m_ResultName = value;
			}
			get
			{
				return m_ResultName;
			}
		}

		public ParamsImageRatioCalculator ParameterSet
		{
			get
			{
				return m_ParameterSet;
			}
		}
		#endregion

		#region OnGUI
		/// <summary>
		/// dbParam holds the parameter's current value, divided by dbFactor only to rebuild the
		/// previous text shown when the entry does not parse as a number.
		/// </summary>
		private void OnParameterTextBoxTextSubmitted(object sender, double dbParam, double dbFactor)
		{
			RALVONOTextBox thistextBox = (RALVONOTextBox)sender;
			string previousText = (dbParam / dbFactor).ToString();
			bool bUpdateSettings = true;
			try
			{
				// The parse only validates the text; the value itself is read again from the text
				// box in UpdateParamSettings.
				double parsedValue = Convert.ToDouble(thistextBox.Text);
			}
			catch
			{
				thistextBox.Text = previousText;
				RALVONOMessageBox.Show(ResObj.Instance.GetString("ID_QuantificationImageRatioCalculator_InvalidParam"), ResObj.Instance.GetString("ID_QuantificationCalculator_CalciumImaging"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				bUpdateSettings = false;
			}
			if (bUpdateSettings)
			{
				// After a valid entry every text box is read again, not only the one that changed.
				UpdateParamSettings();
			}
		}

		/// <summary>
		/// Background and scaling values are always read from the text boxes; the Grynkiewicz
		/// constants only while that option is on, with KD multiplied by KD_Factor.
		/// </summary>
		private void UpdateParamSettings()
		{
			try
			{
				m_ParameterSet.NumeratorBackground = Convert.ToDouble(m_CalculatorControl.lmsTextBoxBGNumerator.Text);
				m_ParameterSet.NominatorBackground = Convert.ToDouble(m_CalculatorControl.lmsTextBoxBGNominator.Text);
				m_ParameterSet.ImageScalingMin = Convert.ToDouble(m_CalculatorControl.lmsTextBoxScaleMin.Text);
				m_ParameterSet.ImageScalingMax = Convert.ToDouble(m_CalculatorControl.lmsTextBoxScaleMax.Text);
				if (m_ParameterSet.bCalculateAfterGrynkiewiz)
				{
					m_ParameterSet.Fo = Convert.ToDouble(m_CalculatorControl.lmsTextBoxFo.Text);
					m_ParameterSet.Fs = Convert.ToDouble(m_CalculatorControl.lmsTextBoxFs.Text);
					m_ParameterSet.Rmax = Convert.ToDouble(m_CalculatorControl.lmsTextBoxRmax.Text);
					m_ParameterSet.Rmin = Convert.ToDouble(m_CalculatorControl.lmsTextBoxRmin.Text);
					m_ParameterSet.KD = Convert.ToDouble(m_CalculatorControl.lmsTextBoxKD.Text) * KD_Factor;
				}
			}
			catch (Exception ex)
			{
				DebugTracer tracer = new DebugTracer();
				tracer.Write(ex.Message);
				tracer.Trace();
				RALVONOMessageBox.Show("ID_QuantificationCalculator_InvalidParams", ResObj.Instance.GetString("ID_QuantificationCalculator_CalciumImaging"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		/// <summary>
		/// Remembers the chosen ROI name so FillComboBoxes can restore it after a refill.
		/// </summary>
		private void lmsComboBoxROISelect_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (m_CalculatorControl.lmsComboBoxROISelect.SelectedIndex >= 0 && m_CalculatorControl.lmsComboBoxROISelect.SelectedIndex < m_CalculatorControl.lmsComboBoxROISelect.Items.Count)
			{
				m_CurrentROIName = (string)m_CalculatorControl.lmsComboBoxROISelect.Items[m_CalculatorControl.lmsComboBoxROISelect.SelectedIndex];
			}
		}

		/// <summary>
		/// The combo index is used directly as the m_MainSelections key; a table holding neither
		/// "Channels" nor "ROIs" (the constant "1") clears the graph map and sets the default to 1.
		/// </summary>
		private void lmsComboBoxRatioNumerator_SelectedIndexChanged(object sender, EventArgs e)
		{
			bool bSet = true;
			int key = m_CalculatorControl.lmsComboBoxRatioNumerator.SelectedIndex;
			if (m_MainSelections.ContainsKey(key))
			{
				Hashtable hashtable = m_MainSelections[key] as Hashtable;
				bSet &= (hashtable.ContainsKey("Channels") || hashtable.ContainsKey("ROIs"));
				if (bSet)
				{
					m_ParameterSet.NumeratorGraphMap = hashtable;
				}
				else
				{
					m_ParameterSet.NumeratorGraphMap = null;
					m_ParameterSet.NumeratorDefault = 1;
				}
			}
			// With background readout on, changing the channel reads the background ROI again for
			// the new channel.
			if (m_CalculatorControl.lmsCheckBoxBackground.Checked)
				ReadoutBackgroundROI();
		}

		/// <summary>
		/// Mirrors the numerator handler for the denominator side of the ratio.
		/// </summary>
		private void lmsComboBoxRatioNominator_SelectedIndexChanged(object sender, EventArgs e)
		{
			bool bSet = true;
			int key = m_CalculatorControl.lmsComboBoxRatioNominator.SelectedIndex;
			if (m_MainSelections.ContainsKey(key))
			{
				Hashtable hashtable = m_MainSelections[key] as Hashtable;
				bSet &= (hashtable.ContainsKey("Channels") || hashtable.ContainsKey("ROIs"));
				if (bSet)
				{
					m_ParameterSet.NominatorGraphMap = hashtable;
				}
				else
				{
					m_ParameterSet.NominatorGraphMap = null;
					m_ParameterSet.NominatorDefault = 1;
				}
			}
			if (m_CalculatorControl.lmsCheckBoxBackground.Checked)
				ReadoutBackgroundROI();
		}

		private void lmsCheckBoxGrynkiewiz_CheckedChanged(object sender, EventArgs e)
		{
			// The panel with the Grynkiewicz inputs is enabled exactly when the option is on,
			// matching when UpdateParamSettings reads those fields.
			m_CalculatorControl.panelGrynkiewizFormula.Enabled = m_CalculatorControl.lmsCheckBoxGrynkiewiz.Checked;
			m_ParameterSet.bCalculateAfterGrynkiewiz = m_CalculatorControl.lmsCheckBoxGrynkiewiz.Checked;
		}

		/// <summary>
		/// Runs the calculation under the current ResultName, which is the default name until a
		/// profile is loaded or saved.
		/// </summary>
		private void OnCalculate(object sender, EventArgs e)
		{
			Recalculate(ResultName);
		}

		/// <summary>
		/// Takes Fo from the selected ROI's denominator value when it is an int, and Rmin from its
		/// ratio when it is a double, rounded to four places: 0.123456 becomes 0.1235.
		/// </summary>
		private void OnApplyRmin(object sender, EventArgs e)
		{
			Table_ChannelRatio tableRatioSettings = GetTableRatioSettings();
			if (tableRatioSettings != null)
			{
				if (tableRatioSettings.Denominator.RealValue is int)
					m_ParameterSet.Fo = (int)tableRatioSettings.Denominator.RealValue;
				if (tableRatioSettings.Ratio.RealValue is double)
					m_ParameterSet.Rmin = Math.Round((double)tableRatioSettings.Ratio.RealValue, 4);
				m_CalculatorControl.lmsTextBoxFo.Text = m_ParameterSet.Fo.ToString();
				m_CalculatorControl.lmsTextBoxRmin.Text = m_ParameterSet.Rmin.ToString();
			}
		}

		/// <summary>
		/// Same as OnApplyRmin but fills Fs and Rmax, the other end of the calibration.
		/// </summary>
		private void OnApplyRmax(object sender, EventArgs e)
		{
			Table_ChannelRatio tableRatioSettings = GetTableRatioSettings();
			if (tableRatioSettings != null)
			{
				if (tableRatioSettings.Denominator.RealValue is int)
					m_ParameterSet.Fs = (int)tableRatioSettings.Denominator.RealValue;
				if (tableRatioSettings.Ratio.RealValue is double)
					m_ParameterSet.Rmax = Math.Round((double)tableRatioSettings.Ratio.RealValue, 4);
				m_CalculatorControl.lmsTextBoxFs.Text = m_ParameterSet.Fs.ToString();
				m_CalculatorControl.lmsTextBoxRmax.Text = m_ParameterSet.Rmax.ToString();
			}
		}

		/// <summary>
		/// AutoScale is set only for this publish and update and cleared right after, so it acts as
		/// a one-off request and later calculations run with it false.
		/// </summary>
		private void OnDoAutoScaling(object sender, EventArgs e)
		{
			m_ParameterSet.AutoScale = true;

			MultipleViewerSubjectNode.Instance.RatioParams.Set(ParameterSet);
			SubjectManager.Update(m_Observer);

			m_ParameterSet.AutoScale = false;
		}

		/// <summary>
		/// Checked: the background ROI set becomes current, its subject entry is watched, manual
		/// background input is locked and a readout runs. Unchecked: the quantification set is
		/// restored, the entry is unwatched and manual input is unlocked.
		/// </summary>
		private void lmsCheckBoxBackground_CheckedChanged(object sender, EventArgs e)
		{
			bool bCheck = m_CalculatorControl.lmsCheckBoxBackground.Checked;
			if (bCheck)
			{
				ROISet set = ROIRepository.Instance.GetROISet(ROIRepository.ROISetID_RatioBackground);
				MultipleViewerSubjectNode.Instance.CurrentROISetID.Set(ROIRepository.ROISetID_RatioBackground);
				m_roiSet = set;
				// The ROI set is cast to ROI to get its subject entry, which is registered so that
				// edits to the background ROIs trigger ReadoutBackgroundROI from OnUpdate.
				m_roiSetSubjectEntry = ((ROI)set).SubjectEntry;
				m_Observer.Register(m_roiSetSubjectEntry);
				m_CalculatorControl.lmsTextBoxBGNominator.Enabled = false;
				m_CalculatorControl.lmsTextBoxBGNumerator.Enabled = false;
				this.ReadoutBackgroundROI();
			}
			else
			{
				ROISet set = ROIRepository.Instance.GetROISet(ROIRepository.ROISetID_Quantification);
				MultipleViewerSubjectNode.Instance.CurrentROISetID.Set(ROIRepository.ROISetID_Quantification);
				m_roiSet = set;
				m_Observer.UnRegister(m_roiSetSubjectEntry);
				m_roiSetSubjectEntry = null;
				m_CalculatorControl.lmsTextBoxBGNominator.Enabled = true;
				m_CalculatorControl.lmsTextBoxBGNumerator.Enabled = true;
			}
			// One update at the end publishes the changed current ROI set to the viewers.
			SubjectManager.Update();
		}

		/// <summary>
		/// Any entry other than "None" is loaded as an XML profile from the storage directory,
		/// replaces the parameter set and is calculated at once under the profile's file name.
		/// </summary>
		private void lmsComboBoxCalculationProfiles_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (m_CalculatorControl.ComboBoxCalculationProfiles.SelectedIndex >= 0 && m_CalculatorControl.ComboBoxCalculationProfiles.SelectedIndex < m_CalculatorControl.ComboBoxCalculationProfiles.Items.Count)
			{
				string profileName = (string)m_CalculatorControl.ComboBoxCalculationProfiles.Items[m_CalculatorControl.ComboBoxCalculationProfiles.SelectedIndex];
				if (profileName.CompareTo(ResObj.Instance.GetString("ID_QuantificationCalculator_None")) != 0)
				{
					String path = m_DirectoryPath;
					string profilePath = path + "\\" + profileName;
					try
					{
						FileInfo fileInfo = new FileInfo(profilePath);
						if (fileInfo.Exists)
						{
							// load calculation profile
							ParamsImageRatioCalculator result = m_XMLHandler.LoadParams(profilePath);
							if (result != null)
							{
								// The loaded object becomes m_ParameterSet itself, so InitUI
								// afterwards copies its fields onto the same object.
								m_ParameterSet = result;
								this.ResultName = profileName;
								InitUI(result);
								Recalculate(profileName);
							}
						}
						else
						{
							RALVONOMessageBox.Show(ResObj.Instance.GetString("ID_QuantificationCalculator_MissingParameterSet"));
							// A profile whose file has vanished leads to the list being rebuilt
							// from the directory, which selects "None" again.
							GetExistingCalculations();
						}
					}
					catch
					{
						MessageBox.Show(ResObj.Instance.GetString("ID_QuantificationCalculator_ErrLoadingParameterSet"));
					}
				}
				else
				{
					// "None" disposes the calculator and results and resets the panel to a fresh
					// default parameter set.
					if (m_ImageRatioGrynkiewizCalculator != null)
						m_ImageRatioGrynkiewizCalculator.Dispose();
					if (m_NewResults != null)
					{
						m_NewResults.Dispose();
						m_NewResults = null;
					}

					m_Observer.Update();  // undo display of ratio view & inhibit spec widget from invoking calculation rights

					// None
					InitUI(new ParamsImageRatioCalculator());
				}
			}
		}

		/// <summary>
		/// Deletes the file of the selected profile only after a Yes answer, then drops it from the
		/// list and selects "None"; any exception here is swallowed.
		/// </summary>
		private void OnDeleteSettings(object sender, EventArgs e)
		{
			if (m_CalculatorControl.ComboBoxCalculationProfiles.SelectedIndex >= 0 && m_CalculatorControl.ComboBoxCalculationProfiles.SelectedIndex < m_CalculatorControl.ComboBoxCalculationProfiles.Items.Count)
			{
				try
				{
					string profileName = (string)m_CalculatorControl.ComboBoxCalculationProfiles.Items[m_CalculatorControl.ComboBoxCalculationProfiles.SelectedIndex];
					String path = m_DirectoryPath;
					string profilePath = path + "\\" + profileName;
					FileInfo fileInfo = new FileInfo(profilePath);
					if (fileInfo.Exists && DialogResult.Yes == RALVONOMessageBox.Show(ResObj.Instance.GetString("ID_QuantificationCalculator_MsgDeleteParams"), ResObj.Instance.GetString("ID_STRING_Warning"), MessageBoxButtons.YesNo))
					{
						fileInfo.Delete();
						m_CalculatorControl.ComboBoxCalculationProfiles.Items.Remove(profileName);
						m_CalculatorControl.ComboBoxCalculationProfiles.SelectedIndex = 0;
					}
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Asks for a file name, writes the parameter set as XML into the storage directory under
		/// that name and lists it; cancelling the dialog changes nothing.
		/// </summary>
		private void OnSaveSettings(object sender, EventArgs e)
		{
			XmlDocument xmlDocument = null;
			bool bSave = false;

			// get user input for name and description
			FormSaveRatio formSaveRatio = new FormSaveRatio();
			String path = m_DirectoryPath;
			string profilePath = path + "\\NewImageRatio";
			formSaveRatio.FileName = "NewImageRatio";
			if (formSaveRatio.ShowDialog() == DialogResult.OK)
			{
				// ResultName takes the chosen file name even if the overwrite question below is
				// answered No.
				this.ResultName = formSaveRatio.FileName;
				profilePath = path + "\\" + formSaveRatio.FileName;
			}
			else
			{
				return;
			}

			// check whether file exists
			FileInfo fileInfo = new FileInfo(profilePath);
			// Overwrite asks first with No as default. The old file and its combo entry are
			// removed only once the new document is ready, so a failed write keeps both.
			if (fileInfo.Exists)
			{
				DialogResult dialogResult = RALVONOMessageBox.Show(ResObj.Instance.GetString("ID_Message_FileExists") + "\n" + ResObj.Instance.GetString("ID_Question_Overwrite"), ResObj.Instance.GetString("ID_STRING_Question"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
				if (DialogResult.Yes == dialogResult)
				{
					bSave = true;
				}
			}
			else
			{
				bSave = true;
			}

			if (bSave)
			{
				// save parameters
				try
				{
					// WriteToXML builds the document; a null result skips deleting, saving and
					// listing.
					xmlDocument = m_XMLHandler.WriteToXML(profilePath, ParameterSet);
					if (xmlDocument != null)
					{
						if (fileInfo.Exists)
						{
							fileInfo.Delete();
						}
						xmlDocument.Save(profilePath);
						// Removing before adding keeps one entry per name, with the saved profile
						// moved to the end of the list.
						m_CalculatorControl.ComboBoxCalculationProfiles.Items.Remove(formSaveRatio.FileName);
						m_CalculatorControl.ComboBoxCalculationProfiles.Items.Add(formSaveRatio.FileName);
					}
				}
				catch (Exception ex)
				{
					System.Console.WriteLine("The process failed: {0}", ex.ToString());
					RALVONOMessageBox.Show(ex.Message, ResObj.Instance.GetString("ID_QuantificationCalculator_CalciumImaging"));
				}
			}
		}

		/// <summary>
		/// Publishes this module's name as the help topic and notifies observers.
		/// </summary>
		private void ModuleImageRatioCalculator_HelpClicked(object sender, EventArgs e)
		{
			GUISubjectNode.Instance.HelpID.Set("ModuleImageRatioCalculator");
			m_Observer.Update();
		}
		#endregion
	}

}
