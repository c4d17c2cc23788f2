/*
 * Builds a collapsible panel that fits a single or double exponential to a graph result picked
 * from the current quantification results, and shows the fitted parameters for reading or manual
 * editing. Shared state lives in the fit subject entries: the parameter vector, fix mask,
 * normalize factor and auto-fit flag are read and written both here and by the active fit
 * calculator. A single observer watches those entries, the FRAP and FRAP XT step values, the ATL
 * mode, the viewer image and every registered result. Each observer update ends by re-registering
 * the results and rebuilding the result combo box. Picking a result creates a FRAP or standard
 * calculator that fits at once, and text box edits write rescaled values back into the parameter
 * vector.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using VelmeTro.GUI;
using GUISubject;
using SoftwarePatterns;
using CommonDataStructures;
using CommonDataStructures.SISystem;
using Axis = CommonDataStructures.Axis;
using Quantification;
using ResLibrary;
using BRABETIX;

namespace LASLife.Modules
	{
	/// <summary>
	/// Control panel for fitting exponential functions to quantification chart data
	/// </summary>
	public class ModuleQuantifyChartDataFit : VelmeTro.GUI.LMSControlPanel
		{
		/// <summary>
		/// Creates the panel, the observer and the fit entries
		/// </summary>
		public ModuleQuantifyChartDataFit()
			{
			// The header text and the help ID used later both come from resources and the observer
			// name, not from the control's own name.
			this.Text = ResObj.Instance.GetString("ID_ModuleQuantifyChartDataFit_Header");
			this.HelpIcon = true;
			this.HelpClicked += new EventHandler(ModuleQuantifyChartDataFit_HelpClicked);

			//create the panel
			m_PanelChartFit = new PanelChartFit();

			// The fit entries must exist before CreateObserver, because the observer registers
			// several of their subject entries.
			m_FitEntries = new Quantification.QuantifyDataFitSubjectEntries(
					Quantification.QuantificationSubjectNode.Instance.RangeMarkerActiveState,
					Quantification.QuanificationLogic.Instance.QuantifyEntries.StackProfileEntries.ChartCommonRangeData,
					Quantification.QuanificationLogic.Instance.QuantifyEntries.StackProfileEntries.AutomaticDataFitEntry);

			// create the observer and register subjectentries
			CreateObserver();

			// The panel starts in automatic fit mode, and UpdateFitModel sets the same flag again
			// later.
			m_FitEntries.AutoFitEntry.Set(true);

			// This needs the observer from CreateObserver, since each result's subject entry is
			// registered on it.
			RegisterResultsInTheResultsCollection();

			// Only created here and disposed in Dispose; no other method of this class uses the
			// analyser.
			m_Analyser = new QuantifyChartRangeDataAnalyzer();

			//install events
			InstallControlEvents();

			//update controls
			InitControls();

			//initialize the ui and the model
			UpdateFitModel();
			// UpdateFitModel runs first so that m_eFunctionType is set before the enabled states
			// are derived from it. InitControls must already have selected index 0, otherwise
			// UpdateFitModel would index the function type items with -1.
			UpdateUIEnabledStates();

			// The panel sits at (10, 25) and the module height is its bottom plus a 10 pixel
			// margin; OnResize keeps the same layout.
			this.Controls.Add(m_PanelChartFit);
			m_PanelChartFit.Location = new System.Drawing.Point(10, 25);
			this.Height = m_PanelChartFit.Bottom + 10;

			//set the application mode in case of a frap experiment
			m_eAppMode = Quantification.ApplicationMode.NORMAL_MODE;

			// The application mode picks the calculator class in SetCalculator: FRAP standard when
			// the FRAP step equals 6, FRAP XT when the FRAP XT step equals 6, normal otherwise.
			bool bEntryValue = false;

			EFRAPStep eFRAPStepStandard = (EFRAPStep)HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP.CurrentFRAPStep.Get();

			bEntryValue = (eFRAPStepStandard == (EFRAPStep)(6));

			if (bEntryValue == true)
				{
				m_eAppMode = Quantification.ApplicationMode.FRAP_STANDARD_MODE;
				}

			// The XT check runs after the standard check, so when both steps equal 6 the XT mode
			// wins.
			bool bEntryValueXT = false;

			EFRAPStep eFRAPStepXT = (EFRAPStep)HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP_XT.CurrentFRAPStep.Get();

			bEntryValueXT = (eFRAPStepXT == (EFRAPStep)(6));

			if (bEntryValueXT == true)
				{
				m_eAppMode = Quantification.ApplicationMode.FRAP_XT_MODE;
				}

			//find all quantification results in the result collection...
			FillResultComboBox();

			}

		/// <summary>
		/// Opens the online help
		/// </summary>
		/// <param name="sender"><see cref="System.Object"/></param>
		/// <param name="e"><see cref="System.EventArgs"/></param>
		private void ModuleQuantifyChartDataFit_HelpClicked(object sender, EventArgs e)
			{
			// The help ID is the observer name given in CreateObserver. The observer update then
			// pushes the change to whatever watches the help entry.
			GUISubjectNode.Instance.HelpID.Set(this.m_Observer.Name);
			this.m_Observer.Update();
			}

		/// <summary>
		/// creates a test result object graph
		/// </summary>
		private void CreateTestResultObjectGraph()
			{
			// Only one test result may exist at a time, so a previous one is disposed before a new
			// one is built.
			if (m_TestResult != null)
				{
				m_TestResult.Dispose();
				m_TestResult = null;
				}

			// The selection keys are the selector names of the result table, each mapped to a
			// fixed test label.
			Hashtable CurrentResultSelection = new Hashtable();

			CurrentResultSelection.Add("ROIs", "TestROI");
			CurrentResultSelection.Add("Channels", "TestChan");

			// The "as" cast gives null if the main result is not a QuantificationResults, and the
			// following call would then throw.
			QuantificationResults CurrentResults = QuanificationLogic.Instance.StackProfileResults.MainQuantResult as QuantificationResults;
			m_TestResult = CurrentResults.CreateResultObject(CurrentResultSelection, "");

			// Fifty samples at x = 0..49 of 16 - 15·exp(-x/10) - 7·exp(-x/5). For example x = 0
			// gives 16 - 15 - 7 = -6, and x = 10 gives about 16 - 5.52 - 0.95 = 9.53.
			System.Drawing.PointF[] TestFunction = new System.Drawing.PointF[50];

			float fHalfTimeTestOne = 10.0f;
			float fHalfTimeTestTwo = 5.0f;

			// The loop counter is a float, and it is cast back to int to index the array.
			for (float fBar = 0; fBar < 50; fBar++)
				{
				TestFunction[(int)(fBar)].X = fBar;
				TestFunction[(int)(fBar)].Y = 16 - 15 * (float)System.Math.Exp(((double)(-fBar / fHalfTimeTestOne)))
																			- 7 * (float)System.Math.Exp(((double)(-fBar / fHalfTimeTestTwo)));
				}

			// Each sample adds one axis point and one graph value whose AxisIndex is that point's
			// position, so axis and values stay aligned one to one.
			Axis Axis = new Axis();
			Graph TestGraph = new Graph(Axis);
			for (uint uii = 0; uii < TestFunction.Length; uii++)
				{
				Axis.Add(TestFunction[uii].X);

				GraphValue GraphValue;
				GraphValue.AxisIndex = uii;
				GraphValue.Value = TestFunction[uii].Y;
				TestGraph.Add(GraphValue);
				}

			// Attaching the graph and calling the global subject update lets observers of the
			// result see the new test data.
			m_TestResult.Object = TestGraph;
			SoftwarePatterns.SubjectManager.Update();
			}

		/// <summary>
		/// Writes the new location to the console
		/// </summary>
		/// <param name="e"><see cref="System.EventArgs"/></param>
		protected override void OnLocationChanged(EventArgs e)
			{
			// The new location is only written to the console output.
			base.OnLocationChanged (e);
			Console.WriteLine("Location:{0}", this.Location);
			}

		/// <summary>
		/// Keeps the panel position and adapts the height
		/// </summary>
		/// <param name="e"><see cref="System.EventArgs"/></param>
		protected override void OnResize(EventArgs e)
			{
			base.OnResize(e);

			// Layout is left alone while m_bDoAnimation is set, so an animation is not
			// interrupted.
			if (!m_bDoAnimation)
				{
				m_PanelChartFit.Location = new System.Drawing.Point(10, 25);

				// Check if resizing is in progress
				if (this.Height != this.m_PanelChartFit.Bottom + 10 && this.PanelState == ControlPanelState.Expanded)
					{
					// The height is forced back only when the panel is expanded and the height
					// differs, and size-changed listeners are notified. Without the condition
					// every resize would raise the event again.
					this.Height = m_PanelChartFit.Bottom + 10;
					SendSizeChangedEvent();
					}
				}
			}

		/// <summary>
		/// installs the control events
		/// </summary>
		private void InstallControlEvents()
			{
			// Apply only triggers a fit in manual mode; see OnFitData.
			this.m_PanelChartFit.lmsButtonApply.Click += new EventHandler(OnFitData);

			// The result combo box stays editable so the user can type a new name for the selected
			// result; see lmsComboBoxResultSelection_TextSubmitted.
			this.m_PanelChartFit.lmsComboBoxResultSelection.ReadOnly = false;

			// All five fix check boxes share one handler, which tells them apart by the EParamType
			// tag set in InitControls.
			this.m_PanelChartFit.lmsCheckBoxFixAmplitude1.CheckedChanged += new EventHandler(OnParameterFixStateChanged);
			this.m_PanelChartFit.lmsCheckBoxFixAmplitude2.CheckedChanged += new EventHandler(OnParameterFixStateChanged);
			this.m_PanelChartFit.lmsCheckBoxFixTau1.CheckedChanged += new EventHandler(OnParameterFixStateChanged);
			this.m_PanelChartFit.lmsCheckBoxFixTau2.CheckedChanged += new EventHandler(OnParameterFixStateChanged);
			this.m_PanelChartFit.lmsCheckBoxFixOffset.CheckedChanged += new EventHandler(OnParameterFixStateChanged);

			// Click is used instead of CheckedChanged, so setting Checked in code (as
			// UpdateFitModel and InitControls do) does not run this handler.
			this.m_PanelChartFit.lmsCheckBoxAutomaticFit.Click += new EventHandler(lmsCheckBoxAutomaticFit_Click);

			// IsDoubleDigit is set on each parameter text box together with its submit handler.
			this.m_PanelChartFit.lmsTextBoxAmplitude1.TextSubmitted += new EventHandler(lmsTextBoxAmplitude1_TextSubmitted);
			this.m_PanelChartFit.lmsTextBoxAmplitude1.IsDoubleDigit = true;
			this.m_PanelChartFit.lmsTextBoxAmplitude2.TextSubmitted += new EventHandler(lmsTextBoxAmplitude2_TextSubmitted);
			this.m_PanelChartFit.lmsTextBoxAmplitude2.IsDoubleDigit = true;
			this.m_PanelChartFit.lmsTextBoxTau1.TextSubmitted += new EventHandler(lmsTextBoxTau1_TextSubmitted);
			this.m_PanelChartFit.lmsTextBoxTau1.IsDoubleDigit = true;
			this.m_PanelChartFit.lmsTextBoxTau2.TextSubmitted += new EventHandler(lmsTextBoxTau2_TextSubmitted);
			this.m_PanelChartFit.lmsTextBoxTau2.IsDoubleDigit = true;
			this.m_PanelChartFit.lmsTextBoxOffset.TextSubmitted += new EventHandler(lmsTextBoxOffset_TextSubmitted);
			this.m_PanelChartFit.lmsTextBoxOffset.IsDoubleDigit = true;

			// LostFocus reuses the submit handlers, so a value is committed both on submit and
			// when the box loses focus. It may therefore be written twice.
			this.m_PanelChartFit.lmsTextBoxAmplitude1.LostFocus += new EventHandler(lmsTextBoxAmplitude1_TextSubmitted);
			this.m_PanelChartFit.lmsTextBoxAmplitude2.LostFocus += new EventHandler(lmsTextBoxAmplitude2_TextSubmitted);
			this.m_PanelChartFit.lmsTextBoxTau1.LostFocus += new EventHandler(lmsTextBoxTau1_TextSubmitted);
			this.m_PanelChartFit.lmsTextBoxTau2.LostFocus += new EventHandler(lmsTextBoxTau2_TextSubmitted);
			this.m_PanelChartFit.lmsTextBoxOffset.LostFocus += new EventHandler(lmsTextBoxOffset_TextSubmitted);

			// Changing the function type resets the UI and rebuilds the model; choosing a result
			// creates a calculator; submitting text in the result box renames the result.
			this.m_PanelChartFit.lmsComboBoxFunctionType.SelectedIndexChanged += new EventHandler(lmsComboBoxFunctionType_SelectedIndexChanged);
			this.m_PanelChartFit.lmsComboBoxResultSelection.SelectedIndexChanged += new EventHandler(lmsComboBoxResultSelection_SelectedIndexChanged);
			this.m_PanelChartFit.lmsComboBoxResultSelection.TextSubmitted +=new EventHandler(lmsComboBoxResultSelection_TextSubmitted);
			}

		/// <summary>
		/// shows the current fit parameters in the ui
		/// </summary>
		private void UpdateUIData()
			{
			// NormalizeFactorEntry (dmax) scales the stored normalized amplitudes and offset back
			// to display values.
			double dmax = (double)m_FitEntries.NormalizeFactorEntry.Get();
			// The parameter vector holds ParamInfo items in EParamType order: 0 amplitude 1, 1 tau
			// 1, 2 offset, 3 amplitude 2, 4 tau 2.
			ArrayList	 paramVector = (ArrayList)m_FitEntries.ParamVectorEntry.Get();
			double[] CurrentValues = new double[paramVector.Count];

			LMSQuantity PotentialUnit = new LMSQuantity();

			// The tau unit labels are cleared first, so they stay empty when the vector has
			// neither 3 nor 5 entries.
			m_PanelChartFit.lmsLabelUnitTau2.Text = string.Empty;
			m_PanelChartFit.lmsLabelUnitTau1.Text = string.Empty;
			// The values are copied out first so the two layout branches below can index them
			// directly.
			for (int i = 0; i < paramVector.Count; i++)
				{
				ParamInfo paramInfo = (ParamInfo)paramVector[i];
				CurrentValues[i] = paramInfo.Value;
				}

			// Three parameters mean a single exponential fit. The amplitude is shown negated and
			// scaled, for example -0.5 with dmax 200 gives 100. Tau is shown in milliseconds
			// through GetNiceValue with one digit.
			if (paramVector.Count == 3)
				{
				this.m_PanelChartFit.lmsTextBoxAmplitude1.Text = System.Math.Round((CurrentValues[0] * dmax * (-1)), 2).ToString();
				string Unit = PotentialUnit.GetPotentialBaseUnit(-3, "s");
				this.m_PanelChartFit.lmsLabelUnitTau1.Text = Unit;
				string PrintOut = PotentialUnit.GetNiceValue(CurrentValues[1], 1, EnumSIPotentials.eMilli);
				this.m_PanelChartFit.lmsTextBoxTau1.Text = PrintOut;
				this.m_PanelChartFit.lmsTextBoxOffset.Text = System.Math.Round((CurrentValues[2] * dmax), 2).ToString();
				}

			// Five parameters mean a double exponential. The first three boxes are filled as in
			// the single case, and amplitude 2 and tau 2 use the same scaling from indices 3 and
			// 4.
			if (paramVector.Count == 5)
				{
				this.m_PanelChartFit.lmsTextBoxAmplitude1.Text = System.Math.Round((CurrentValues[0] * dmax * (-1)), 2).ToString();
				string Unit = PotentialUnit.GetPotentialBaseUnit(-3, "s");
				this.m_PanelChartFit.lmsLabelUnitTau1.Text = Unit;
				string PrintOut = PotentialUnit.GetNiceValue(CurrentValues[1], 1, EnumSIPotentials.eMilli);
				this.m_PanelChartFit.lmsTextBoxTau1.Text = PrintOut;
				this.m_PanelChartFit.lmsTextBoxOffset.Text = System.Math.Round((CurrentValues[2] * dmax), 2).ToString();
				this.m_PanelChartFit.lmsTextBoxAmplitude2.Text = System.Math.Round((CurrentValues[3] * dmax * (-1)), 2).ToString();
				Unit = PotentialUnit.GetPotentialBaseUnit(-3, "s");
				this.m_PanelChartFit.lmsLabelUnitTau2.Text = Unit;
				PrintOut = PotentialUnit.GetNiceValue(CurrentValues[4], 1, EnumSIPotentials.eMilli);
				this.m_PanelChartFit.lmsTextBoxTau2.Text = PrintOut;
				}

			// The FRAP-derived values are shown only while the standard FRAP step equals 6; the
			// FRAP XT step is not checked here.
			EFRAPStep eFRAPStepStandard = (EFRAPStep)HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP.CurrentFRAPStep.Get();

			if (eFRAPStepStandard == (EFRAPStep)(6))
				{
				m_PanelChartFit.lmsTextBoxImobileAmplitude.Text = m_FitEntries.ImobileAmplitude.Get().ToString();

				m_PanelChartFit.lmsTextBoxImmobileFraction.Text = m_FitEntries.ImobileFraction.Get().ToString();
				}
			}

		/// <summary>
		/// initializes the controls
		/// </summary>
		private void InitControls()
			{
			//function type selection
			this.m_PanelChartFit.lmsComboBoxFunctionType.Items.Add(ResObj.Instance.GetString("ID_ModuleQuantifyChartDataFit_SingleExpFunction"));
			// Item order matters: UpdateFitModel maps the selected text back to a FitFunctionType
			// by comparing it with these same resource strings.
			this.m_PanelChartFit.lmsComboBoxFunctionType.Items.Add(ResObj.Instance.GetString("ID_ModuleQuantifyChartDataFit_DoubleExpFunction"));
			// The static TestFunction flag is only read here, so it must be set before the panel
			// is constructed to show the test item.
			if (TestFunction)
				{
				this.m_PanelChartFit.lmsComboBoxFunctionType.Items.Add(ResObj.Instance.GetString("ID_ModuleQuantifyChartDataFit_TestFunction"));
				}
			//select the first function type
			this.m_PanelChartFit.lmsComboBoxFunctionType.SelectedIndexWithoutEvent = 0;

			this.m_PanelChartFit.lmsComboBoxResultSelection.SelectedIndexWithoutEvent = 0; //resolution: standard selection entry "no containers in the result collection"

			this.m_PanelChartFit.lmsCheckBoxAutomaticFit.Checked = true;

			// The tags tie each fix check box to its EParamType, which equals the check box's
			// index in the fix mask and the parameter vector.
			m_PanelChartFit.lmsCheckBoxFixAmplitude1.Tag = EParamType.eAmplitude1;
			m_PanelChartFit.lmsCheckBoxFixTau1.Tag = EParamType.eTau1;
			m_PanelChartFit.lmsCheckBoxFixOffset.Tag = EParamType.eOffset;
			m_PanelChartFit.lmsCheckBoxFixAmplitude2.Tag = EParamType.eAmplitude2;
			m_PanelChartFit.lmsCheckBoxFixTau2.Tag = EParamType.eTau2;
			}

		/// <summary>
		/// enables or disables the controls depending on the function type and the fit mode
		/// </summary>
		private void UpdateUIEnabledStates()
			{
			// get current function field
			int iSelectedFunctionField = m_PanelChartFit.lmsComboBoxFunctionType.SelectedIndex;
			// This indexes Items with the current selection and throws if nothing is selected.
			string strSelectedFunctionType = (string)m_PanelChartFit.lmsComboBoxFunctionType.Items[iSelectedFunctionField];

			// enable/disable the controls depending on the calculated state
			bool bAutoCalculateParameters = (bool)m_FitEntries.AutoFitEntry.Get();

			// In single exponential mode the second amplitude and tau are always locked. The first
			// pair is editable only in manual mode.
			if (m_eFunctionType == FitFunctionType.SINGLE_EXPONENTIAL)
				{
				m_PanelChartFit.lmsCheckBoxFixAmplitude1.Enabled = !bAutoCalculateParameters;
				m_PanelChartFit.lmsTextBoxAmplitude1.ReadOnly = bAutoCalculateParameters;

				m_PanelChartFit.lmsCheckBoxFixTau1.Enabled = !bAutoCalculateParameters;
				m_PanelChartFit.lmsTextBoxTau1.ReadOnly = bAutoCalculateParameters;

				m_PanelChartFit.lmsCheckBoxFixAmplitude2.Enabled = false;
				m_PanelChartFit.lmsTextBoxAmplitude2.ReadOnly = true;

				m_PanelChartFit.lmsCheckBoxFixTau2.Enabled = false;
				m_PanelChartFit.lmsTextBoxTau2.ReadOnly = true;
				}

			// The test function uses the double exponential layout, so all four amplitude and tau
			// controls follow the auto-fit flag.
			if (m_eFunctionType == FitFunctionType.DOUBLE_EXPONENTIAL || m_eFunctionType == FitFunctionType.TEST_FUNCTION)
				{
				m_PanelChartFit.lmsCheckBoxFixAmplitude1.Enabled = !bAutoCalculateParameters;
				m_PanelChartFit.lmsTextBoxAmplitude1.ReadOnly = bAutoCalculateParameters;

				m_PanelChartFit.lmsCheckBoxFixTau1.Enabled = !bAutoCalculateParameters;
				m_PanelChartFit.lmsTextBoxTau1.ReadOnly = bAutoCalculateParameters;

				m_PanelChartFit.lmsCheckBoxFixAmplitude2.Enabled = !bAutoCalculateParameters;
				m_PanelChartFit.lmsTextBoxAmplitude2.ReadOnly = bAutoCalculateParameters;

				m_PanelChartFit.lmsCheckBoxFixTau2.Enabled = !bAutoCalculateParameters;
				m_PanelChartFit.lmsTextBoxTau2.ReadOnly = bAutoCalculateParameters;
				}

			// The offset exists in both models, so it follows the auto-fit flag whatever the
			// function type.
			m_PanelChartFit.lmsCheckBoxFixOffset.Enabled = !bAutoCalculateParameters;
			m_PanelChartFit.lmsTextBoxOffset.ReadOnly = bAutoCalculateParameters;

			//Other parameter for frap fit
			EFRAPStep eFRAPStepStandard = (EFRAPStep)HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP.CurrentFRAPStep.Get();
			// The immobile amplitude and fraction controls are enabled only while the standard
			// FRAP step equals 6.
			bool bFRAPStandardChecked = (eFRAPStepStandard == (EFRAPStep)(6));
			m_PanelChartFit.lmsTextBoxImobileAmplitude.Enabled = bFRAPStandardChecked;
			m_PanelChartFit.lmsTextBoxImmobileFraction.Enabled = bFRAPStandardChecked;
			m_PanelChartFit.lmsLabelImobileFraction.Enabled = bFRAPStandardChecked;
			m_PanelChartFit.lmsLabelImobileAmplitude.Enabled = bFRAPStandardChecked;
			}

		/// <summary>
		/// resets the ui in case of an empty model
		/// </summary>
		private void ResetUI()
			{
			// Setting Checked here raises OnParameterFixStateChanged for each check box, so the
			// fix mask is cleared through that handler as well.
			SetParametersCheckState(false);
			this.m_PanelChartFit.lmsTextBoxAmplitude1.Text = "0";
			this.m_PanelChartFit.lmsTextBoxTau1.Text = "0";
			this.m_PanelChartFit.lmsTextBoxOffset.Text =  "0";
			this.m_PanelChartFit.lmsTextBoxAmplitude2.Text = "0";
			this.m_PanelChartFit.lmsTextBoxTau2.Text = "0";
			this.m_PanelChartFit.lmsTextBoxImmobileFraction.Text = "0";
			this.m_PanelChartFit.lmsTextBoxImobileAmplitude.Text = "0";
			}

		/// <summary>
		/// sets the check state of all fix parameter checkboxes
		/// </summary>
		/// <param name="state">the new check state</param>
		private void SetParametersCheckState(bool state)
			{
			// Layout is suspended so the five check state changes apply as one layout pass.
			m_PanelChartFit.SuspendLayout();
			this.m_PanelChartFit.lmsCheckBoxFixAmplitude1.Checked = state;
			this.m_PanelChartFit.lmsCheckBoxFixTau1.Checked = state;
			this.m_PanelChartFit.lmsCheckBoxFixOffset.Checked = state;
			this.m_PanelChartFit.lmsCheckBoxFixAmplitude2.Checked = state;
			this.m_PanelChartFit.lmsCheckBoxFixTau2.Checked = state;
			m_PanelChartFit.ResumeLayout();
			}

		/// <summary>
		/// fills and updates the result combobox from the quantification result in the current result collection
		/// </summary>
		private void FillResultComboBox()
			{
			// The combo box is rebuilt on each call. The previous selection info is kept so the
			// method can tell whether the selected name now maps to a different result object.
			LMSComboBox resCombo = this.m_PanelChartFit.lmsComboBoxResultSelection;
			QuantifySelectionInfo OldInfo = null;

			// OldInfo stays null when the current name was not selectable before, for example at
			// startup or after a reset to none.
			if (m_SelectableResults.Contains(m_CurrentResultName) == true)
				{
				OldInfo = (QuantifySelectionInfo)m_SelectableResults[m_CurrentResultName];
				}

			// The "none" entry always comes first, at index 0.
			resCombo.Items.Clear();
			resCombo.Items.Add(m_sResultNone);

			// create list with existing ROIs
			m_SelectableResults.Clear();

			// Only graph results not produced by a calculator named "Fit..." are offered, so fit
			// outputs cannot be picked as fit input. RegisterResultObjects uses the same filter.
			foreach (IQuantificationResults CurRes in this.m_CurrentQuantificationResults)
				{
				ArrayList ROIList = CurRes.GetAllResultObjects();

				foreach (ResultObject ro in ROIList)
					{
					if ((ro.CalculatorName.StartsWith("Fit") == false)
						 && (ro.Object is IGraph))
						{
						QuantifySelectionInfo Info = new QuantifySelectionInfo();
						Info.CurrentResults = CurRes;
						Info.resultObject = ro;
						String LongTau = ro.Name;

						// When names repeat, the first result found wins and later ones with the
						// same name are skipped.
						if (resCombo.Items.Contains(LongTau) == false)
							{
							resCombo.Items.Add(LongTau);
							m_SelectableResults.Add(LongTau, Info);
							}
						}
					}
				}

			// If the current name still exists, it is reselected without raising the change event.
			// The calculator is rebuilt only when the name was new or now points to a different
			// result object.
			if (m_SelectableResults.Contains(m_CurrentResultName) == true)
				{
				resCombo.SelectedIndexWithoutEvent = resCombo.Items.IndexOf(m_CurrentResultName);
				if (OldInfo == null)
					{
					SetCalculator();
					}
				else
					{
					QuantifySelectionInfo NewInfo = (QuantifySelectionInfo)m_SelectableResults[m_CurrentResultName];
					if (OldInfo.resultObject != NewInfo.resultObject)
						{
						SetCalculator();
						}
					}
				}
			else
				{
				// The selected result has gone away, so its calculator is dropped and the
				// selection falls back to "none".
				if (OldInfo != null)
					{
					if (m_Calculator != null)
						{
						m_Calculator.Dispose();
						}
					m_Calculator = null;
					m_CurrentResultName = m_sResultNone;
					}
				}

			// Set the index to the current ROI
			int iSelectableResultsIndex = resCombo.Items.IndexOf(m_CurrentResultName);
			// IndexOf gives -1 when the current name is not in the list, for example the initial
			// empty string, and this leaves nothing selected.
			resCombo.SelectedIndexWithoutEvent = iSelectableResultsIndex;
			}

		///<summary>
		///create the observer by the name and registers all required entries
		///</summary>
		private void CreateObserver()
			{
			//-- create the observer and assign the update event handler
			m_Observer = SoftwarePatterns.SubjectManager.CreateObserver("ModuleQuantifyChartDataFit");
			// OnUpdateObserver is the single handler for all changes registered below, and for
			// those registered later by the result registration methods.
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);

			// The main result and the current image are registered here. Per-table and
			// per-result-object entries are added dynamically by
			// RegisterResultsInTheResultsCollection.
			m_Observer.Register(QuanificationLogic.Instance.StackProfileResults.MainQuantResult.SubjectEntry);
			m_Observer.Register(QuanificationLogic.Instance.SourceData.ViewerCurrentImage);//subjectentry containing the current image
			// Both FRAP step entries are registered, since each can switch the application mode in
			// OnUpdateObserver.
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP_XT.CurrentFRAPStep);
			m_Observer.Register(m_FitEntries.ParamVectorEntry);
			m_Observer.Register(m_FitEntries.NormalizeFactorEntry);
			m_Observer.Register(m_FitEntries.FixParameterArray);
			m_Observer.Register(m_FitEntries.ImobileFraction);
			m_Observer.Register(m_FitEntries.ImobileAmplitude);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP.CurrentFRAPStep);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.ATLMode);
			m_Observer.Register(m_FitEntries.RangeMarkerActiveEntry);
			m_Observer.Register(m_FitEntries.RangeDataEntry);

			// The auto-fit flag and the whole stack profile result collection are watched too, so
			// any change leads to a combo box rebuild at the end of OnUpdateObserver.
			m_Observer.Register(m_FitEntries.AutoFitEntry);
			m_Observer.Register(QuanificationLogic.Instance.StackProfileResults.SubjectEntry);
			}

		/// <summary>
		/// handles the changes of the registered entries
		/// </summary>
		/// <param name="oSender"><see cref="System.Object"/></param>
		/// <param name="e"><see cref="System.EventArgs"/></param>
		private void OnUpdateObserver(object oSender, EventArgs e)
			{
			//ATL mode changed
			if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.ATLMode) == true)
				{
				// A change of ATL mode drops the calculator, the fit table results and the
				// selection.
				if (m_Calculator != null)
					{
					m_Calculator.Dispose();
					m_Calculator = null;
					}
				if (m_OtherTableResult != null)
					{
					m_OtherTableResult.Dispose();
					m_OtherTableResult = null;
					}
				m_CurrentResultName = m_sResultNone;
				UpdateUIEnabledStates();
				}

			// The mode is recomputed from this entry alone, so a change here can override an XT
			// mode set earlier back to normal.
			if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP.CurrentFRAPStep) == true)
				{
				//set the application mode in case of a frap experiment
				bool bEntryValue = false;

				EFRAPStep eFRAPStep = (EFRAPStep)HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP.CurrentFRAPStep.Get();

				bEntryValue = (eFRAPStep == (EFRAPStep)(6));

				if (bEntryValue == true)
					{
					m_eAppMode = Quantification.ApplicationMode.FRAP_STANDARD_MODE;
					}
				else
					{
					m_eAppMode = Quantification.ApplicationMode.NORMAL_MODE;
					}

				UpdateUIEnabledStates();
				}

			// Same rule for the FRAP XT step: step 6 selects the XT mode, any other step sets
			// normal mode.
			if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP_XT.CurrentFRAPStep) == true)
				{
				//set the application mode in case of a frap experiment
				bool bEntryValue = false;

				EFRAPStep eFRAPStep = (EFRAPStep)HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP_XT.CurrentFRAPStep.Get();

				bEntryValue = (eFRAPStep == (EFRAPStep)(6));

				if (bEntryValue == true)
					{
					m_eAppMode = Quantification.ApplicationMode.FRAP_XT_MODE;
					}
				else
					{
					m_eAppMode = Quantification.ApplicationMode.NORMAL_MODE;
					}

				UpdateUIEnabledStates();
				}
			//check if the current image has an entry change
			if (m_Observer.HasEntryChanged(QuanificationLogic.Instance.SourceData.ViewerCurrentImage) == true
					&& m_Calculator != null)
				{
				// A new viewer image invalidates the fitted data, so the calculator is dropped and
				// the selection is set to "none". The fit table result is kept.
				m_Calculator.Dispose();
				m_Calculator = null;
				//if the image has changed we need new fit calculator data
				//but we don't need any result file
				m_CurrentResultName = m_sResultNone;
				}

			//-- update all controls to the current data
			if (m_Observer.HasEntryChanged(m_FitEntries.ParamVectorEntry) == true)
				{
				// Any change of the parameter vector, the immobile values or the normalize factor
				// refreshes the text boxes through UpdateUIData.
				UpdateUIData();
				}

			//FRAP fits: qualitative calculated values
			if (m_Observer.HasEntryChanged(m_FitEntries.ImobileAmplitude) == true
				|| m_Observer.HasEntryChanged(m_FitEntries.ImobileFraction) == true)
				{
				UpdateUIData();
				}

			//normalization factor
			if (m_Observer.HasEntryChanged(m_FitEntries.NormalizeFactorEntry) == true)
				{
				UpdateUIData();
				}

			m_Observer.HasEntryChanged(m_FitEntries.AutoFitEntry);

			//update all registered result objects and their subjectentries...
			RegisterResultsInTheResultsCollection();
			// Results are registered again and the combo box rebuilt on every update, whichever
			// entry changed, so new or removed result tables and objects are picked up.
			FillResultComboBox();
			}

		/// <summary>
		/// unregisters all quantification results
		/// </summary>
		private void UnRegisterResults()
			{
			// Each element is cast to QuantificationResults, the concrete type that
			// RegisterResultsInTheResultsCollection adds.
			foreach (QuantificationResults CurResults in this.m_CurrentQuantificationResults)
				{
				this.m_Observer.UnRegister(CurResults.SubjectEntry);
				}
			// The list is emptied so the next registration starts from the current collection
			// only.
			this.m_CurrentQuantificationResults.Clear();
			}

		/// <summary>
		/// registers all quantification results of the result collection
		/// </summary>
		private void RegisterResultsInTheResultsCollection()
			{
			// The ordered list is fetched before unregistering, and every table in it is
			// registered again. The combo box therefore lists results in this order.
			ArrayList NewQuantificationResults = QuanificationLogic.Instance.StackProfileResults.GetExistingQuantificationResultsByOrder();

			UnRegisterResults();

			foreach (QuantificationResults CurResults in NewQuantificationResults)
				{
				this.m_Observer.Register(CurResults.SubjectEntry);
				this.m_CurrentQuantificationResults.Add(CurResults);
				}
			// The result objects inside the tables are registered too, so changes to a single
			// graph also reach the observer.
			RegisterResultObjects();
			}

		/// <summary>
		/// unregisters all result objects
		/// </summary>
		private void UnRegisterResultObjects()
			{
			// Unregistering first keeps an object from being registered twice across repeated
			// updates.
			foreach (ResultObject rob in this.m_RegisteredResultObjects)
				{
				this.m_Observer.UnRegister(rob.SubjectEntry);
				}
			this.m_RegisteredResultObjects.Clear();
			}

		/// <summary>
		/// registers all graph result objects that are no fit results
		/// </summary>
		private void RegisterResultObjects()
			{
			// The registered set is rebuilt from scratch on each call, using the same filter as
			// the combo box.
			UnRegisterResultObjects();

			// create list with existing ROIs
			foreach (IQuantificationResults CurRes in this.m_CurrentQuantificationResults)
				{
				ArrayList ROIList = CurRes.GetAllResultObjects();

				foreach (ResultObject ro in ROIList)
					{
					// Objects from calculators named "Fit..." are left out, so the fit's own
					// output does not trigger this module's observer.
					if ((ro.CalculatorName.StartsWith("Fit") == false) && (ro.Object is IGraph))
						{
						this.m_RegisteredResultObjects.Add(ro);
						}
					}
				}
			// Registration happens after the list is complete, in a second pass.
			foreach (ResultObject ro in this.m_RegisteredResultObjects)
				{
				this.m_Observer.Register(ro.SubjectEntry);
				}
			}

		/// <summary>
		/// clears the selectable results and disposes the calculator
		/// </summary>
		private void UpdateFitableResults()
			{
			// The selectable results are cleared on every call.
			m_SelectableResults.Clear();

			if (m_CurrentResInfo != null)
				{
				if (m_SelectableResults.Contains(m_CurrentResInfo.resultObject.Name) == false)
					{
					if (m_Calculator != null)
						{
						m_Calculator.Dispose();
						m_Calculator = null;
						}
					}
				}
			}

		/// <summary>
		/// creates a new graph with the axis of the original graph and the given values
		/// </summary>
		/// <param name="OriginalGraph">the original graph</param>
		/// <param name="YDataArray">the new values</param>
		/// <returns>the new graph</returns>
		private IGraph CreateNewGraph(IGraph OriginalGraph, double[] YDataArray)
			{
			// A null value array gives a null graph instead of an exception.
			if (YDataArray == null)
				{
				return null;
				}

			// The new graph reuses the original axis, so both graphs share the same x values.
			Graph NewGraph = new Graph(OriginalGraph.Axis);

			// One value is taken per original graph point, so YDataArray must have at least
			// OriginalGraph.Count entries.
			for (uint uii = 0; uii < OriginalGraph.Count; uii++)
				{
				GraphValue GraphValue;
				GraphValue.AxisIndex = OriginalGraph[uii].AxisIndex;
				// Values are matched by point index, while AxisIndex is copied from the original
				// point.
				GraphValue.Value = YDataArray[uii];

				NewGraph.Add(GraphValue);
				}

			return NewGraph;
			}

		/// <summary>
		/// creates the results table for the fit results
		/// </summary>
		/// <param name="CurResults">the current results</param>
		private void CreateOtherResultsTable(IQuantificationResults CurResults)
			{
			// With null results nothing happens and any existing fit table is kept.
			if (CurResults != null)
				{
				// The fit table is reused only if its selectors equal the new results' selectors
				// in count and in order. For example ["ROIs","Channels"] against
				// ["ROIs","Channels"] keeps it, while a different count or name rebuilds it.
				if (m_OtherTableResult != null)
					{
					bool bNewTestResults = false;
					// The selector lists are compared only when their counts match, so the loop
					// below cannot index past the shorter list.
					bNewTestResults |= (m_OtherTableResult.Selectors.Count != CurResults.Selectors.Count);

					if (!bNewTestResults)
						{
						for (int iCurr = 0; iCurr < CurResults.Selectors.Count; iCurr++)
							{
							String Curr = (String)(CurResults.Selectors[iCurr]);
							String Other = (String)(m_OtherTableResult.Selectors[iCurr]);
							bNewTestResults |= (Curr.CompareTo(Other) != 0);
							}
						}

					// A table with mismatched selectors is disposed and then rebuilt below.
					if (bNewTestResults)
						{
						m_OtherTableResult.Dispose();
						m_OtherTableResult = null;
						}
					}

				if (m_OtherTableResult == null)
					{
					// The new table copies the selectors of the result being fitted and gets the
					// fixed name "Fit Tables".
					m_OtherTableResult = QuanificationLogic.Instance.StackProfileResults.CreateQuantificationResults(CurResults.Selectors);
					m_OtherTableResult.Name = "Fit Tables";
					}
				}
			}

		/// <summary>
		/// updates the fit model from the selected function type
		/// </summary>
		private void UpdateFitModel()
			{
			//update the modelsubjectentry
			this.m_FitEntries.AutoFitEntry.Set(true);//Always true by changing fit calculation...
			// Each model change returns to automatic fit mode. Setting Checked does not raise the
			// Click handler, so the flag above is set directly.
			this.m_PanelChartFit.lmsCheckBoxAutomaticFit.Checked = true;

			// This throws if no function type is selected, which is why InitControls selects index
			// 0 before the constructor calls this method.
			string strSelectedFunctionType = (string)m_PanelChartFit.lmsComboBoxFunctionType.Items[m_PanelChartFit.lmsComboBoxFunctionType.SelectedIndex];

			// Any earlier test result is disposed, so it exists only while the test function is
			// selected.
			if (m_TestResult != null)
				{
				m_TestResult.Dispose();
				m_TestResult = null;
				}
			// The type is found by comparing the selected text with the resource strings. If none
			// matches, m_eFunctionType keeps its last value.
			if (strSelectedFunctionType.CompareTo(ResObj.Instance.GetString("ID_ModuleQuantifyChartDataFit_SingleExpFunction")) == 0)
				{
				m_eFunctionType = FitFunctionType.SINGLE_EXPONENTIAL;
				}
			if (strSelectedFunctionType.CompareTo(ResObj.Instance.GetString("ID_ModuleQuantifyChartDataFit_DoubleExpFunction")) == 0)
				{
				m_eFunctionType = FitFunctionType.DOUBLE_EXPONENTIAL;
				}

			// Picking the test function also builds the synthetic test graph in the main result.
			if (strSelectedFunctionType.CompareTo(ResObj.Instance.GetString("ID_ModuleQuantifyChartDataFit_TestFunction")) == 0)
				{
				m_eFunctionType = FitFunctionType.TEST_FUNCTION;
				CreateTestResultObjectGraph();
				}

			//update the modelsubjectentry
			this.m_FitEntries.FitModelTypeEntry.Set((int)m_eFunctionType);

			// The model type is published and the observer updated before UpdateUIData, so the
			// text boxes show values refreshed by that update.
			this.m_Observer.Update();

			// The text boxes are refreshed from whatever the parameter vector holds now.
			UpdateUIData();
			}

		/// <summary>
		/// creates the fit calculator for the selected result
		/// </summary>
		private void SetCalculator()
			{
			// Any exception while creating or running the calculator is written to the console,
			// and the panel stays in its partial state.
			try
				{
				//find current selected item
				int iSelectedFuntionTypeField = this.m_PanelChartFit.lmsComboBoxResultSelection.SelectedIndex;

				// An out-of-range selection returns early and keeps the existing calculator.
				if (iSelectedFuntionTypeField < 0 || iSelectedFuntionTypeField > this.m_PanelChartFit.lmsComboBoxResultSelection.Items.Count - 1)
					{
					return;
					}

				// The previous calculator is disposed before the lookup, so a stale calculator
				// never stays once a valid index is selected.
				string sSelectedItem = (string)this.m_PanelChartFit.lmsComboBoxResultSelection.Items[iSelectedFuntionTypeField];

				//dispose the previous calculator
				if (m_Calculator != null)
					{
					this.m_Calculator.Dispose();
					this.m_Calculator = null;
					}

				//set new resultinfo in case of a selected item
				this.m_CurrentResInfo = (QuantifySelectionInfo)m_SelectableResults[sSelectedItem];

				// A calculator is built only when the selected name maps to a selection info whose
				// result object still has that name. Picking "none" instead resets the UI below.
				if ((this.m_CurrentResInfo != null) && (sSelectedItem.CompareTo(string.Empty) != 0))
					{
					// A result renamed outside this panel no longer matches its combo text, so no
					// calculator is created for it.
					if (m_CurrentResInfo.resultObject.Name.CompareTo(sSelectedItem) == 0)
						{
						m_CurrentResultName = sSelectedItem;
						//create the calculator object with the first found result in the result collection
						//and the corresponding result object
						if ((m_CurrentResInfo.resultObject.Object is IGraph) && (m_Calculator == null))
							{
							// The fit table must exist before the calculator, which receives it as
							// its output target.
							CreateOtherResultsTable(m_CurrentResInfo.CurrentResults);
							//FRAP-Fit
							if (m_eAppMode == Quantification.ApplicationMode.FRAP_STANDARD_MODE
									|| m_eAppMode == Quantification.ApplicationMode.FRAP_XT_MODE)
								{

								// Both calculator kinds take the same arguments, register the
								// shared fit entries and fit at once. The application mode alone
								// decides which class is used.
								m_Calculator = new QuantifyFRAPFitCalculator(m_CurrentResInfo.CurrentResults, m_OtherTableResult, m_CurrentResInfo.resultObject, m_FitEntries);
								m_Calculator.Register(m_FitEntries);
								this.m_Calculator.Fit();
								}
							else
								{
								//Standard-Fit
								m_Calculator = new QuantifyStandardFitCalculator(m_CurrentResInfo.CurrentResults, m_OtherTableResult, m_CurrentResInfo.resultObject, m_FitEntries);
								// In normal mode the standard calculator is used, wired the same
								// way as the FRAP one.
								m_Calculator.Register(m_FitEntries);
								this.m_Calculator.Fit();
								}
							}
						}
					}
				else if (sSelectedItem == m_sResultNone)
					{
					// Choosing "none" zeroes the boxes, clears the fix checks and sets the current
					// name to none before notifying the observer.
					ResetUI();
					m_CurrentResultName = m_sResultNone;
					this.m_Observer.Update();
					}
				}
			//silent exception handling
			catch (Exception e)
				{
				// Only the message is written to the console; the exception is not passed on.
				Console.WriteLine(e.Message);
				}
			}

		/// <summary>
		/// builds the text format from the number of decimal places
		/// </summary>
		private void SetTextFormat()
			{
			// One "#" per decimal place, so 3 places give "{0:0.###}" and 0 places give "{0:0}".
			string strDecimalPlaces = "";
			for (int i = 0; i < m_DecimalPlaces; i++)
				{
				strDecimalPlaces += "#";
				}

			// The "#" digits are optional, so trailing zeros are not shown, for example 1.50 is
			// shown as "1.5".
			if (m_DecimalPlaces > 0)
				m_TextFormat = "{0:0." + strDecimalPlaces + "}";
			else
				m_TextFormat = "{0:0}";
			}

		#region --- Properties ---------------------------------------------

		/// <summary>
		/// number of decimal places
		/// </summary>
		public int DecimalPlaces
			{
			// The default is 2 places, matching the initial format "{0:0.##}".
			get { return m_DecimalPlaces; }
			// Setting the value rebuilds m_TextFormat at once.
			set { m_DecimalPlaces = value; SetTextFormat(); }
			}

		#endregion -----------------------------------------------------

		#region --- Event Handler ------------------------------------------

		/// <summary>
		/// fits the data in case of a manual fit
		/// </summary>
		/// <param name="sender"><see cref="System.Object"/></param>
		/// <param name="e"><see cref="System.EventArgs"/></param>
		private void OnFitData(object sender, EventArgs e)
			{
			// Apply does nothing in automatic mode or when no result is selected.
			bool bAutoCalculateParameters = (bool)m_FitEntries.AutoFitEntry.Get();
			// In automatic mode fits happen when a result is picked in SetCalculator, so only
			// manual mode needs an explicit refit.
			if ( !bAutoCalculateParameters && m_Calculator != null)
				{
				m_Calculator.Fit();
				}
			}

		/// <summary>
		/// updates the fix parameter mask
		/// </summary>
		/// <param name="sender"><see cref="System.Object"/></param>
		/// <param name="e"><see cref="System.EventArgs"/></param>
		private void OnParameterFixStateChanged(object sender, EventArgs e)
			{
			// The sender must be one of the five fix check boxes, whose Tag is an EParamType.
			CheckBox pCBox = (CheckBox)sender;

			// The mask and the parameter vector are index-aligned, so the check box at EParamType
			// index n sets mask[n].
			ArrayList mask = (ArrayList)m_FitEntries.FixParameterArray.Get();
			ArrayList parameters = (ArrayList)m_FitEntries.ParamVectorEntry.Get();

			// The method returns early only when the counts differ and there are no parameters
			// yet. In every other case it goes on to update the mask.
			if (parameters.Count != mask.Count)
				{
				if  (parameters.Count <= 0)
					{
					return;
					}
				}
			// Each index is bounds-checked, so with a 3-entry mask the amplitude 2 and tau 2 check
			// boxes change nothing.
			switch ((EParamType)pCBox.Tag)
				{
				case EParamType.eAmplitude1:
					if (mask.Count > 0)
						{
						mask[0] = pCBox.Checked;
						}
					break;
				case EParamType.eTau1:
					if (mask.Count > 1)
						{
						mask[1] = pCBox.Checked;
						}
					break;
				case EParamType.eOffset:
					if (mask.Count > 2)
						{
						mask[2] = pCBox.Checked;
						}
					break;
				case EParamType.eAmplitude2:
					if (mask.Count > 3)
						{
						mask[3] = pCBox.Checked;
						}
					break;
				case EParamType.eTau2:
					if (mask.Count > 4)
						{
						mask[4] = pCBox.Checked;
						}
					break;
				}

			// The mask list is written back through Set so that observers of the entry are
			// notified.
			this.m_FitEntries.FixParameterArray.Set(mask);

			}

		/// <summary>
		/// sets the calculator for the selected result
		/// </summary>
		/// <param name="sender"><see cref="System.Object"/></param>
		/// <param name="e"><see cref="System.EventArgs"/></param>
		private void lmsComboBoxResultSelection_SelectedIndexChanged(object sender, EventArgs e)
			{
			string selctedComboText = string.Empty;
			// The handler acts only on a valid index, since an empty combo box reports -1.
			int currentSelectedIndex = this.m_PanelChartFit.lmsComboBoxResultSelection.SelectedIndex;

			//in case of an empty result combobox the selected index is -1
			if (currentSelectedIndex >= 0 && currentSelectedIndex < this.m_PanelChartFit.lmsComboBoxResultSelection.Items.Count)
				{
				// SetCalculator reads the selection itself, so the index is only checked here.
				SetCalculator();
				}
			}

		/// <summary>
		/// updates the fit model for the selected function type
		/// </summary>
		/// <param name="sender"><see cref="System.Object"/></param>
		/// <param name="e"><see cref="System.EventArgs"/></param>
		private void lmsComboBoxFunctionType_SelectedIndexChanged(object sender, EventArgs e)
			{
			// The UI is reset first so that old values do not stay visible until UpdateFitModel
			// has refreshed the boxes.
			ResetUI();
			UpdateFitModel();
			UpdateUIEnabledStates();
			}

		/// <summary>
		/// renames the selected result
		/// </summary>
		/// <param name="sender"><see cref="System.Object"/></param>
		/// <param name="e"><see cref="System.EventArgs"/></param>
		private void lmsComboBoxResultSelection_TextSubmitted(object sender, EventArgs e)
			{
			try
				{
				// The typed text is read before the selection is resolved, so it can be compared
				// with the selected result's current name.
				String Text = this.m_PanelChartFit.lmsComboBoxResultSelection.Text;

				int SelectedIndex = this.m_PanelChartFit.lmsComboBoxResultSelection.SelectedIndex;

				// current selected result
				if (SelectedIndex >= 0 && SelectedIndex < this.m_PanelChartFit.lmsComboBoxResultSelection.Items.Count)
					{
					// The selection info is updated only for a valid index; otherwise the last
					// selected info stays the target of the rename.
					String CurrItem = (String)this.m_PanelChartFit.lmsComboBoxResultSelection.Items[SelectedIndex];
					this.m_CurrentResInfo = (QuantifySelectionInfo)m_SelectableResults[CurrItem];
					}

				// In case a selected result has been changed, change its name
				if (this.m_CurrentResInfo != null)
					{
					// Nothing happens when the typed text equals the current name.
					if (this.m_CurrentResInfo.resultObject.Name.CompareTo(Text) != 0)
						{
						if (this.m_CurrentResInfo.resultObject.Object is IGraph)
							{
							// The name helper may change the requested text, so the current name
							// is read back from the result object instead of using the typed text.
							QuantifyNameHelper.Instance.SetName(this.m_CurrentResInfo.resultObject, Text);
							this.m_CurrentResultName = this.m_CurrentResInfo.resultObject.Name;
							}
						}
					}
				}

			catch (Exception)
				{
				}
			}

		/// <summary>
		/// switches between automatic and manual fit
		/// </summary>
		/// <param name="sender"><see cref="System.Object"/></param>
		/// <param name="e"><see cref="System.EventArgs"/></param>
		private void lmsCheckBoxAutomaticFit_Click(object sender, EventArgs e)
			{
			// Click fires after the check state has flipped, so Checked already holds the new
			// mode.
			bool bAutoCalculateParameters = this.m_PanelChartFit.lmsCheckBoxAutomaticFit.Checked;

			//-- enable/disable the controls depending on the calculated state
			this.m_FitEntries.AutoFitEntry.Set(bAutoCalculateParameters);
			// Switching to automatic mode clears all fix check boxes and sets every mask entry to
			// false, so the next automatic fit frees all parameters.
			if (bAutoCalculateParameters == true)
				{
				// Clearing the check boxes also raises their handlers; the loop below then clears
				// any mask entry those handlers could not reach.
				SetParametersCheckState(false);
				ArrayList parameters = (ArrayList)m_FitEntries.FixParameterArray.Get();

				for (int i = 0; i < parameters.Count; i++)
					{
					parameters[i] = false;
					}

				// The cleared mask is written back and the observer updated so that the calculator
				// sees the free parameters.
				m_FitEntries.FixParameterArray.Set(parameters);
				m_Observer.Update();
				}

			// The enabled states are refreshed in both directions, locking or unlocking the
			// parameter boxes.
			UpdateUIEnabledStates();
			}

		/// <summary>
		/// sets the first amplitude from the text box
		/// </summary>
		/// <param name="sender"><see cref="System.Object"/></param>
		/// <param name="e"><see cref="System.EventArgs"/></param>
		private void lmsTextBoxAmplitude1_TextSubmitted(object sender, EventArgs e)
			{
			try
				{
				// The typed amplitude is the inverse of the display scaling: negate and divide by
				// dmax. For example 100 with dmax 200 is stored as -0.5.
				double DNormalizeFactorEntry = (double)this.m_FitEntries.NormalizeFactorEntry.Get();
				// Parsing uses the current culture, and invalid text throws and is ignored by the
				// empty catch.
				double value = Convert.ToDouble(this.m_PanelChartFit.lmsTextBoxAmplitude1.Text);

				//NOTE: multiply dmax with -1.0 to print out again "positive" value...
				ArrayList paramVector = (ArrayList)this.m_FitEntries.ParamVectorEntry.Get();
				// ParamInfo is read, changed and stored back into the list, then the list is
				// written through Set so observers are notified.
				if (paramVector != null && paramVector.Count > 0)
					{
					ParamInfo fitParameters = (ParamInfo)paramVector[0];
					fitParameters.Value = (value / DNormalizeFactorEntry) * -1;
					paramVector[0] = fitParameters;
					this.m_FitEntries.ParamVectorEntry.Set(paramVector);
					}
				}
			catch (Exception)
				{
				}
			}

		/// <summary>
		/// sets the second amplitude from the text box
		/// </summary>
		/// <param name="sender"><see cref="System.Object"/></param>
		/// <param name="e"><see cref="System.EventArgs"/></param>
		private void lmsTextBoxAmplitude2_TextSubmitted(object sender, EventArgs e)
			{
			try
				{
				double DNormalizeFactorEntry = (double)this.m_FitEntries.NormalizeFactorEntry.Get();
				double value = Convert.ToDouble(this.m_PanelChartFit.lmsTextBoxAmplitude2.Text);

				//NOTE: multiply dmax with -1.0 to print out again "positiv" value...
				ArrayList paramVector = (ArrayList)this.m_FitEntries.ParamVectorEntry.Get();
				if (paramVector != null && paramVector.Count > 0)
					{
					// Amplitude 2 is parameter index 3 and uses the same negate and divide by dmax
					// rule as amplitude 1.
					ParamInfo fitParameters = (ParamInfo)paramVector[3];
					fitParameters.Value = (value / DNormalizeFactorEntry) * -1d;
					paramVector[3] = fitParameters;
					this.m_FitEntries.ParamVectorEntry.Set(paramVector);
					}
				}
			catch (Exception)
				{
				}
			}

		/// <summary>
		/// sets the first time constant from the text box
		/// </summary>
		/// <param name="sender"><see cref="System.Object"/></param>
		/// <param name="e"><see cref="System.EventArgs"/></param>
		private void lmsTextBoxTau1_TextSubmitted(object sender, EventArgs e)
			{
			try
				{
				// Tau is typed in milliseconds, matching the milli display in UpdateUIData.
				double value = Convert.ToDouble(this.m_PanelChartFit.lmsTextBoxTau1.Text);

				// Converts milliseconds to seconds, for example 250 becomes 0.25.
				value = value*System.Math.Pow(10, -3);

				ArrayList paramVector = (ArrayList)this.m_FitEntries.ParamVectorEntry.Get();
				if (paramVector != null && paramVector.Count > 0)
					{
					// Tau 1 is parameter index 1 and is stored without normalization.
					ParamInfo fitParameters = (ParamInfo)paramVector[1];
					fitParameters.Value = value;
					paramVector[1] = fitParameters;
					this.m_FitEntries.ParamVectorEntry.Set(paramVector);
					}
				}
			catch (Exception) {}
			}

		/// <summary>
		/// sets the second time constant from the text box
		/// </summary>
		/// <param name="sender"><see cref="System.Object"/></param>
		/// <param name="e"><see cref="System.EventArgs"/></param>
		private void lmsTextBoxTau2_TextSubmitted(object sender, EventArgs e)
			{
			try
				{
				// The culture is passed explicitly here; the result is the same as the
				// culture-default parse used by the other boxes.
				double value = Convert.ToDouble(this.m_PanelChartFit.lmsTextBoxTau2.Text, CultureInfo.CurrentCulture);

				// Same millisecond to second conversion as tau 1.
				value = value*System.Math.Pow(10, -3);

				ArrayList paramVector = (ArrayList)this.m_FitEntries.ParamVectorEntry.Get();
				if (paramVector != null && paramVector.Count > 0)
					{
					// Tau 2 is parameter index 4.
					ParamInfo fitParameters = (ParamInfo)paramVector[4];
					fitParameters.Value = value;
					paramVector[4] = fitParameters;
					this.m_FitEntries.ParamVectorEntry.Set(paramVector);
					}
				}
			catch (Exception)
				{
				}
			}

		/// <summary>
		/// sets the offset from the text box
		/// </summary>
		/// <param name="sender"><see cref="System.Object"/></param>
		/// <param name="e"><see cref="System.EventArgs"/></param>
		private void lmsTextBoxOffset_TextSubmitted(object sender, EventArgs e)
			{
			try
				{
				// The offset is only divided by dmax and is not negated, for example 40 with dmax
				// 200 is stored as 0.2.
				double DNormalizeFactorEntry = (double)this.m_FitEntries.NormalizeFactorEntry.Get();
				double value = Convert.ToDouble(this.m_PanelChartFit.lmsTextBoxOffset.Text);

				ArrayList paramVector = (ArrayList)this.m_FitEntries.ParamVectorEntry.Get();
				if (paramVector != null && paramVector.Count > 0)
					{
					ParamInfo fitParameters = (ParamInfo)paramVector[2];
					// Parameter index 2 holds the offset in both the 3- and 5-entry layouts.
					fitParameters.Value = value / DNormalizeFactorEntry;
					paramVector[2] = fitParameters;
					this.m_FitEntries.ParamVectorEntry.Set(paramVector);
					}
				}
			catch (Exception)
				{
				}
			}

		#endregion

		#region --- Dispose ------------------------------------------------

		/// <summary>
		/// unassigns the events and releases the resources
		/// </summary>
		/// <param name="disposing">true to release managed resources</param>
		protected override void Dispose(bool disposing)
			{
			// The control event handlers are removed only on an explicit dispose.
			if (disposing)
				{
				//-- unassign events
				this.m_PanelChartFit.lmsCheckBoxFixAmplitude1.CheckedChanged -= new EventHandler(OnParameterFixStateChanged);
				this.m_PanelChartFit.lmsCheckBoxFixAmplitude2.CheckedChanged -= new EventHandler(OnParameterFixStateChanged);
				this.m_PanelChartFit.lmsCheckBoxFixTau1.CheckedChanged -= new EventHandler(OnParameterFixStateChanged);
				this.m_PanelChartFit.lmsCheckBoxFixTau2.CheckedChanged -= new EventHandler(OnParameterFixStateChanged);
				this.m_PanelChartFit.lmsCheckBoxFixOffset.CheckedChanged -= new EventHandler(OnParameterFixStateChanged);

				this.m_PanelChartFit.lmsCheckBoxAutomaticFit.Click -= new EventHandler(lmsCheckBoxAutomaticFit_Click);

				this.m_PanelChartFit.lmsTextBoxAmplitude1.TextSubmitted -= new EventHandler(lmsTextBoxAmplitude1_TextSubmitted);
				this.m_PanelChartFit.lmsTextBoxAmplitude2.TextSubmitted -= new EventHandler(lmsTextBoxAmplitude2_TextSubmitted);
				this.m_PanelChartFit.lmsTextBoxTau1.TextSubmitted -= new EventHandler(lmsTextBoxTau1_TextSubmitted);
				this.m_PanelChartFit.lmsTextBoxTau2.TextSubmitted -= new EventHandler(lmsTextBoxTau2_TextSubmitted);
				this.m_PanelChartFit.lmsTextBoxOffset.TextSubmitted -= new EventHandler(lmsTextBoxOffset_TextSubmitted);

				this.m_PanelChartFit.lmsTextBoxAmplitude1.LostFocus -= new EventHandler(lmsTextBoxAmplitude1_TextSubmitted);
				this.m_PanelChartFit.lmsTextBoxAmplitude2.LostFocus -= new EventHandler(lmsTextBoxAmplitude2_TextSubmitted);
				this.m_PanelChartFit.lmsTextBoxTau1.LostFocus -= new EventHandler(lmsTextBoxTau1_TextSubmitted);
				this.m_PanelChartFit.lmsTextBoxTau2.LostFocus -= new EventHandler(lmsTextBoxTau2_TextSubmitted);
				this.m_PanelChartFit.lmsTextBoxOffset.LostFocus -= new EventHandler(lmsTextBoxOffset_TextSubmitted);

				this.m_PanelChartFit.lmsComboBoxFunctionType.SelectedIndexChanged -= new EventHandler(lmsComboBoxFunctionType_SelectedIndexChanged);
				this.m_PanelChartFit.lmsComboBoxResultSelection.SelectedIndexChanged -= new EventHandler(lmsComboBoxResultSelection_SelectedIndexChanged);
				this.m_PanelChartFit.lmsComboBoxResultSelection.TextSubmitted -= new EventHandler(lmsComboBoxResultSelection_TextSubmitted);
				}

			//-- call baseclass
			base.Dispose(disposing);

			// clean up
			if (m_FitEntries != null)
				{
				// The owned objects are released after the base dispose, whether or not disposing
				// is true.
				m_FitEntries.Dispose();
				}

			if (m_Observer != null)
				{
				m_Observer.Dispose();
				}

			// The calculator and the fit table are set to null after disposal.
			if (m_Calculator != null)
				{
				m_Calculator.Dispose();
				m_Calculator = null;
				}

			if (m_OtherTableResult != null)
				{
				m_OtherTableResult.Dispose();
				m_OtherTableResult = null;
				}

			if (m_Analyser != null)
				{
				m_Analyser.Dispose();
				}

			//deactivate the range marker
			if (m_FitEntries.RangeMarkerActiveEntry != null)
				{
				// On disposal the range marker is switched off through its shared entry.
				m_FitEntries.RangeMarkerActiveEntry.Set(false);
				}
			}

		#endregion

		#region --- helper object for parameter specification ------------------

		/// <summary>
		/// fit parameter types
		/// </summary>
		public enum EParamType
			{
			/// <summary>
			/// The enum values double as indices into the parameter vector and the fix mask, so
			/// their numbers must match the layout used by the calculators.
			/// </summary>
			eAmplitude1 = 0,
			eTau1 = 1,
			eOffset = 2,
			eAmplitude2 = 3,
			eTau2 = 4,
			}

		#endregion

		#region --- Member variables ---------------------------------------

		/// <summary>
		/// The selection info last chosen in SetCalculator or the rename handler; it is the target
		/// of a rename.
		/// </summary>
		private QuantifySelectionInfo				m_CurrentResInfo;

		/// <summary>
		/// The child panel holding all the controls. It is added to this module in the constructor
		/// and sets its height.
		/// </summary>
		private PanelChartFit				m_PanelChartFit;

		/// <summary>
		/// The one observer for all registered entries; its name is also used as the help ID.
		/// </summary>
		protected IObserver				m_Observer;

		/// <summary>
		/// The active fit calculator, or null when no result is selected. It is replaced or
		/// disposed whenever the selection, image or ATL mode changes.
		/// </summary>
		private QuantifyBaseFitCalculator				m_Calculator;

		protected bool				m_bDoubleFit;

		/// <summary>
		/// Created in the constructor and disposed in Dispose.
		/// </summary>
		private QuantifyChartRangeDataAnalyzer				m_Analyser;

		protected bool				m_bActiveRangeMarker;

		/// <summary>
		/// Set from the FRAP and FRAP XT step entries, it decides which calculator class
		/// SetCalculator builds.
		/// </summary>
		protected Quantification.ApplicationMode				m_eAppMode;

		/// <summary>
		/// Derived from the function type combo text in UpdateFitModel and published through
		/// FitModelTypeEntry.
		/// </summary>
		protected FitFunctionType				m_eFunctionType;

		/// <summary>
		/// The "Fit Tables" results that receive fit output. They are reused while the selectors
		/// match, otherwise rebuilt.
		/// </summary>
		protected QuantificationResults				m_OtherTableResult;

		/// <summary>
		/// Shared subject entries written by both this panel and the calculator; they are disposed
		/// with the panel.
		/// </summary>
		protected QuantifyDataFitSubjectEntries				m_FitEntries;

		/// <summary>
		/// The synthetic graph result, alive only while the test function is selected.
		/// </summary>
		protected ResultObject				m_TestResult;

		/// <summary>
		/// Maps each combo box name to its QuantifySelectionInfo and is rebuilt by
		/// FillResultComboBox.
		/// </summary>
		protected Hashtable				m_SelectableResults = new Hashtable();

		/// <summary>
		/// The result tables whose subject entries are registered on the observer.
		/// </summary>
		protected ArrayList				m_CurrentQuantificationResults = new ArrayList();

		/// <summary>
		/// The graph result objects registered on the observer, excluding fit outputs.
		/// </summary>
		protected ArrayList				m_RegisteredResultObjects = new ArrayList();

		/// <summary>
		/// The format string built by SetTextFormat from m_DecimalPlaces.
		/// </summary>
		private string				m_TextFormat = "{0:0.##}";

		/// <summary>
		/// Changing it through DecimalPlaces rebuilds m_TextFormat.
		/// </summary>
		private int				m_DecimalPlaces = 2;

		/// <summary>
		/// Name of the selected result. It starts empty and is set to the "none" text after resets.
		/// </summary>
		protected string				m_CurrentResultName = "";

		/// <summary>
		/// Static, so the resource string is loaded once per process and shared by every panel.
		/// </summary>
		private static string				m_sResultNone = ResObj.Instance.GetString("ID_ModuleQuantifyChartDataFit_ResultNone");

		/// <summary>
		/// shows the test function in the function type selection
		/// </summary>
		public static bool				TestFunction = false;

		#endregion
		}

}
