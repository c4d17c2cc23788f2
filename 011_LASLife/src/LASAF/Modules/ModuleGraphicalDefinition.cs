/*
 * Lets the user define a lambda-lambda scan graphically. It keeps the LambdaExcitation
 * server-state nodes and the GraphicalDefinition drawing, sliders, track bars and labels in step.
 * Each control handler writes one node and then calls UpdateEvent, which notifies the observer and
 * redraws everything through UpdateDefinition. The observer set up in the constructor also calls
 * UpdateDefinition when a registered node changes, and closes the dialog once the active scan mode
 * stops containing "Λλ". GUISubjectNode's GraphicalDefinitionActive flag is set true in the
 * constructor and back to false when the form closes.
 */
namespace LASAF.Modules
{
	using System;
	using System.Collections;
	using System.Drawing;
	using System.Windows.Forms;


	// generic names can cause ambiguous names so these are
	// given priority by using using over generic namespace
	using SoftwarePatterns;
	using HWServerConnection;
	using GUISubject;

	using BRABETIX;

	using LASLife.Modules;

	/// <summary>
	/// Dialog for the graphical definition of lambda-lambda scans.
	/// </summary>
	public class ModuleGraphicalDefinition : ModuleGraphicalDefinitionDesigner 
	{
		/// <summary>
		/// Registered in the constructor on the lambda-excitation nodes and the active scan mode;
		/// drives OnUpdateObserver and is disposed in Dispose.
		/// </summary>
		private IObserver Observer;

		/// <summary>
		/// Supple-Continuum at AOTF 90 is needed to calculate excitation range 
		/// </summary>
		private ServerStateNode_AOTF SuperContinuumAOTF;

		/// <summary>
		/// Toop tip to explain what each radio button really means
		/// </summary>
		private System.Windows.Forms.ToolTip m_ToolTip;

		/// <summary>
		/// Holds the list of editable controls built at the end of the constructor; the field keeps
		/// that object referenced for the lifetime of the dialog.
		/// </summary>
		private ScanDependentEnabler enabler;

		/// <summary>
		/// Captured once when the field is initialised; RadioButtonGeometry_Clicked and parts of
		/// UpdateDefinition reach the same node through ServerStateNode_Root directly.
		/// </summary>
		private ServerStateNode_LambdaExcitationDefinition LambdaExcitation = ServerStateNode_Root.Instance.Confocal.LambdaExcitation;

		/// <summary>
		/// Constructor
		/// </summary>
		public ModuleGraphicalDefinition()
		{
			LinkHelp("DLG_acquire_graphical_definition.html");
						
			// Tooltips appear after 300 ms, stay 5 s, reappear after 500 ms between controls, and
			// with ShowAlways they show even when the form is not the active window.
			m_ToolTip = new ToolTip();
			m_ToolTip.AutoPopDelay = 5000;
			m_ToolTip.InitialDelay = 300;
			m_ToolTip.ReshowDelay = 500;
			m_ToolTip.ShowAlways = true;
			m_ToolTip.Active = true;

			// Takes the first AOTF whose type is 90. If there is none, SuperContinuumAOTF stays
			// null, and UpdateDefinition throws when it reads the excitation limits. That
			// exception lands in UpdateDefinition's catch block, so the drawing is not refreshed.
			foreach(ServerStateNode_AOTF aotf in ServerStateNode_Root.Instance.Confocal.AOTFList)
			{
				if (aotf.AOTFeType.Value == 90)
				{
					this.SuperContinuumAOTF = aotf;
					break;
				}
			}

			// Every node shown by the dialog is registered, so a change made elsewhere calls
			// OnUpdateObserver and redraws the dialog.
			this.Observer = SubjectManager.CreateObserver("ModuleGraphicalDefinition");
			this.Observer.UpdateEvent += new ObserverUpdateHandler(this.OnUpdateObserver);
			this.Observer.Register(LambdaExcitation);
			this.Observer.Register(LambdaExcitation.WavelengthBegin);
			this.Observer.Register(LambdaExcitation.WavelengthEnd);
			this.Observer.Register(LambdaExcitation.StepCount);
			this.Observer.Register(LambdaExcitation.LambdaStepSize);
			
			this.Observer.Register(LambdaExcitation.LambdaLambdaDetectBegin);
			this.Observer.Register(LambdaExcitation.LambdaLambdaDetectEnd);
			this.Observer.Register(LambdaExcitation.LambdaLambdaDetectNoOfSteps);
			this.Observer.Register(LambdaExcitation.LambdaLambdaDetectStepSize);

			this.Observer.Register(LambdaExcitation.LambdaLambdaMinGapExctToDetct);
			this.Observer.Register(LambdaExcitation.LambdaLambdaMaxGapExctToDetct);
			this.Observer.Register(LambdaExcitation.LambdaLambdaDetectionRangeGeometry);
			this.Observer.Register(LambdaExcitation.LambdaLambdaImageCounter);

			// Registered so OnUpdateObserver can see when the scan mode changes and close the
			// dialog.
			this.Observer.Register(ServerStateNode_Root.Instance.Acquire.ActiveScanMode);

			// First fill of all controls from the current node values. Every handler below is
			// attached only afterwards, so this initial sync cannot write values back into the
			// nodes.
			UpdateDefinition();

			// Due to inheritance is this assignment not possible in the initialisation phase.
			this.RadioButtonGeometryRight.Tag = ELambdaLambdaRangeGeometry.RIGHT_TO_LEFT;
			// These tags are unboxed in RadioButtonGeometry_Clicked to pick the geometry that is
			// written to the server.
			this.RadioButtonGeometryLeft.Tag = ELambdaLambdaRangeGeometry.LEFT_TO_RIGHT;
			this.RadioButtonGeometrySquare.Tag = ELambdaLambdaRangeGeometry.FLEXIBLE;

		    // Falls back to 1.0 when no detector is active. Otherwise each active detector
		    // overwrites it, so the last active one wins: active detectors with margins 5 and 8,
		    // in that order, give 8. It is truncated to int for the track-bar minimums.
		    double minDetectionValue = 1.0;
            
			foreach(ServerStateNode_Detector det in ServerStateNode_Root.Instance.Confocal.DetectorList)
			{
			    if (det.IsActive.Get())
			    {
					minDetectionValue = (double)det.WaveLengthMarginMin.Get();
			    }
			}

			this.TrackBarDetectionBandWidth.Minimum = (int)minDetectionValue;
			this.TrackBarDetectionStepSize.Minimum = 0;
			this.TrackBarExcitationStepSize.Minimum = 0;
			this.TrackBarMinimumGap.Minimum = 0;
			this.TrackBarMaximumGap.Minimum = (int)minDetectionValue;

			// Slider edges map to nodes as follows: excitation bottom is the begin and top is the
			// end; detection left is the begin and right is the end. UpdateDefinition uses the
			// same mapping when it writes the values back.
			ExcitationSlider.ValueChangedTop += new EventHandler(ExcitationSlider_ValueChangedTop);
			ExcitationSlider.ValueChangedBottom += new EventHandler(ExcitationSlider_ValueChangedBottom);
			DetectionSlider.ValueChangedLeft += new EventHandler(DetectionSlider_ValueChangedLeft);
			DetectionSlider.ValueChangedRight += new EventHandler(DetectionSlider_ValueChangedRight);
			TrackBarExcitationStepSize.ValueChanged += new EventHandler(TrackBarExcitationStepSize_ValueChanged);
			TrackBarExcitationSteps.ValueChanged += new EventHandler(TrackBarExcitationSteps_ValueChanged);
			TrackBarDetectionBandWidth.ValueChanged += new EventHandler(TrackBarDetectionBandWidth_ValueChanged);
			TrackBarDetectionStepSize.ValueChanged += new EventHandler(TrackBarDetectionStepSize_ValueChanged);
			TrackBarDetectionSteps.ValueChanged += new EventHandler(TrackBarDetectionSteps_ValueChanged);
			TrackBarMinimumGap.ValueChanged += new EventHandler(TrackBarMinimumGap_ValueChanged);
			TrackBarMaximumGap.ValueChanged += new EventHandler(TrackBarMaximumGap_ValueChanged);

			// Radio buttons are hooked on Click, and the handler acts only when the clicked button
			// ends up checked.
			CheckBoxMaximumGap.CheckedChanged += new EventHandler(CheckBoxMaximumGap_Checked);
			RadioButtonGeometryRight.Click += new EventHandler(RadioButtonGeometry_Clicked);
			RadioButtonGeometryLeft.Click += new EventHandler(RadioButtonGeometry_Clicked);
			RadioButtonGeometrySquare.Click += new EventHandler(RadioButtonGeometry_Clicked);
			ButtonReset.Click += new EventHandler(ButtonReset_Clicked);

			this.TrackBarExcitationStepSize.UpdateFrequency = 100;
			this.TrackBarDetectionBandWidth.UpdateFrequency = 100;
			this.TrackBarDetectionStepSize.UpdateFrequency = 100;
			this.TrackBarMaximumGap.UpdateFrequency = 100;
			this.TrackBarMinimumGap.UpdateFrequency = 100;

			this.CheckBoxMaximumGap.Text = "max. Λλ-Distance"; // Maximum Λλ-distance

			// The coloured halves of the three triangle icons mirror the geometries: right uses
			// the second half, left the first half, and square both, matching the tooltips below.
			TwinTriangleRight.One.FillColor = Color.Transparent; 
			TwinTriangleRight.Two.FillColor = VelmeTro.General.LMSColor.CoralRed;
			TwinTriangleLeft.One.FillColor = VelmeTro.General.LMSColor.CoralRed; 
			TwinTriangleLeft.Two.FillColor = Color.Transparent; 
			TwinTriangleSquare.One.FillColor = VelmeTro.General.LMSColor.CoralRed;
			TwinTriangleSquare.Two.FillColor = VelmeTro.General.LMSColor.CoralRed;

			m_ToolTip.SetToolTip(TwinTriangleRight,"Detection range behind excitation range");
			m_ToolTip.SetToolTip(TwinTriangleLeft,"Detection range ahead excitation range");
			m_ToolTip.SetToolTip(TwinTriangleSquare, "Detection range independent from excitation range");
			m_ToolTip.SetToolTip(this.RadioButtonGeometryRight, "Detection range behind excitation range");
			m_ToolTip.SetToolTip(this.RadioButtonGeometryLeft, "Detection range ahead excitation range");
			m_ToolTip.SetToolTip(this.RadioButtonGeometrySquare, "Detection range independent from excitation range");
			
			// Every control that changes a node, including Reset, goes to the enabler; labels and
			// the drawing do not.
			ArrayList dependentControls = new ArrayList();
			dependentControls.Add (this.DetectionSlider);
			dependentControls.Add (this.ExcitationSlider);
			dependentControls.Add (this.CheckBoxMaximumGap);
			dependentControls.Add (this.RadioButtonGeometrySquare);
			dependentControls.Add (this.RadioButtonGeometryLeft);
			dependentControls.Add (this.RadioButtonGeometryRight);
			dependentControls.Add (this.TrackBarDetectionBandWidth);
			dependentControls.Add (this.TrackBarDetectionStepSize);
			dependentControls.Add (this.TrackBarDetectionSteps);
			dependentControls.Add (this.TrackBarExcitationStepSize);
			dependentControls.Add (this.TrackBarExcitationSteps);
			dependentControls.Add (this.TrackBarMaximumGap);
			dependentControls.Add (this.TrackBarMinimumGap);
			dependentControls.Add (this.ButtonReset);
			enabler = new ScanDependentEnabler(dependentControls);

			// Set true while the dialog exists; ModuleGraphicalDefinition_FormClosed sets it back
			// to false.
			GUISubjectNode.Instance.GraphicalDefinitionActive.Value = true;
			this.FormClosed += new FormClosedEventHandler(ModuleGraphicalDefinition_FormClosed);

			this.Resize += new EventHandler (ModuleGraphicalDefinition_Resize);
		}

		/// <summary>
		/// Workaround for a bug which doesn't seem to be fixed in SP6.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ModuleGraphicalDefinition_Resize (object sender, System.EventArgs e)
		{
			// Re-reads all nodes and repaints the whole definition on every resize.
			UpdateDefinition ();
		}

		private void ModuleGraphicalDefinition_FormClosed(object sender, FormClosedEventArgs e)
		{
			GUISubjectNode.Instance.GraphicalDefinitionActive.Value = false;
		}

		/// <summary>
		/// Changes the max. Lambda-Lambda distance.
		/// </summary>
		private void TrackBarMaximumGap_ValueChanged(object sender, EventArgs e)
		{
			// Like every track-bar handler here, this writes the integer bar value into its node
			// and then runs UpdateEvent, which notifies the observer and redraws, so labels follow
			// immediately.
			LambdaExcitation.LambdaLambdaMaxGapExctToDetct.Value = (double) this.TrackBarMaximumGap.Value;
			UpdateEvent();
		}

		private void TrackBarMinimumGap_ValueChanged(object sender, EventArgs e)
		{
			LambdaExcitation.LambdaLambdaMinGapExctToDetct.Value = (double) this.TrackBarMinimumGap.Value;
			UpdateEvent();
		}

		private void TrackBarDetectionStepSize_ValueChanged(object sender, EventArgs e)
		{
			LambdaExcitation.LambdaLambdaDetectStepSize.Value = (double) this.TrackBarDetectionStepSize.Value;
			UpdateEvent();
		}

		private void TrackBarDetectionSteps_ValueChanged(object sender, EventArgs e)
		{
			// The step count node takes the integer directly, with no cast to double as the
			// nm-valued nodes need.
			LambdaExcitation.LambdaLambdaDetectNoOfSteps.Value = this.TrackBarDetectionSteps.Value;
			UpdateEvent();
		}

		private void TrackBarDetectionBandWidth_ValueChanged(object sender, EventArgs e)
		{
			// Band width has no field on GraphicalDefinition; UpdateDefinition reads this node
			// back into a local for the bar and its label.
			LambdaExcitation.LambdaLambdaDetectBandWidth.Value = (double) this.TrackBarDetectionBandWidth.Value;
			UpdateEvent();
		}

		private void TrackBarExcitationStepSize_ValueChanged(object sender, EventArgs e)
		{
			LambdaExcitation.LambdaStepSize.Value = this.TrackBarExcitationStepSize.Value;
			UpdateEvent();
		}

		private void TrackBarExcitationSteps_ValueChanged(object sender, EventArgs e)
		{
			LambdaExcitation.StepCount.Value = this.TrackBarExcitationSteps.Value;
			UpdateEvent();
		}

		private void DetectionSlider_ValueChangedRight(object sender, EventArgs e)
		{
			// The args are expected to be SliderEventArgs carrying the new right edge; with any
			// other args type the 'as' yields null and the next line throws.
			VelmeTro.Drawing.LMSSlider.SliderEventArgs detectionRange = e as VelmeTro.Drawing.LMSSlider.SliderEventArgs;
			LambdaExcitation.LambdaLambdaDetectEnd.Value = (double) detectionRange.Value;
			UpdateEvent();
		}

		private void DetectionSlider_ValueChangedLeft(object sender, EventArgs e)
		{
			VelmeTro.Drawing.LMSSlider.SliderEventArgs detectionRange = e as VelmeTro.Drawing.LMSSlider.SliderEventArgs;
			LambdaExcitation.LambdaLambdaDetectBegin.Value = (double) detectionRange.Value;
			UpdateEvent();
		}

		private void ExcitationSlider_ValueChangedBottom(object sender, EventArgs e)
		{
			VelmeTro.Drawing.LMSSlider.SliderEventArgs excitationRange = e as VelmeTro.Drawing.LMSSlider.SliderEventArgs;			
			// The bottom edge of the excitation slider is the excitation begin wavelength.
			LambdaExcitation.WavelengthBegin.Value = excitationRange.Value;
			UpdateEvent();
		}

		private void ExcitationSlider_ValueChangedTop(object sender, EventArgs e)
		{
			VelmeTro.Drawing.LMSSlider.SliderEventArgs excitationRange = e as VelmeTro.Drawing.LMSSlider.SliderEventArgs;
			LambdaExcitation.WavelengthEnd.Value = excitationRange.Value;
			UpdateEvent();
		}

		private void CheckBoxMaximumGap_Checked(object sender, EventArgs e)
		{
			// UpdateDefinition reads this flag back to show or hide the max-gap bar and its value
			// label.
			LambdaExcitation.LambdaLambdaUseMaxGapExctToDetct.Value = this.CheckBoxMaximumGap.Checked;
			UpdateEvent();
		}

		private void RadioButtonGeometry_Clicked(object sender, EventArgs e)
		{
			// The sender is null for any other control type; nothing happens then, or when the
			// click leaves the button unchecked.
			VelmeTro.GUI.LMSRadioButton rb = sender as VelmeTro.GUI.LMSRadioButton;

			if (rb != null && rb.Checked)
			{
				ELambdaLambdaRangeGeometry mode = ELambdaLambdaRangeGeometry.RIGHT_TO_LEFT;
				// Overwrites the default above with the tag assigned in the constructor. The enum
				// is sent to the node as an int.
				mode = (ELambdaLambdaRangeGeometry) rb.Tag;
				ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaLambdaDetectionRangeGeometry.Set((int) mode);
				UpdateEvent();
			}
		}

		private void ButtonReset_Clicked(object sender, EventArgs e)
		{
			try
			{
				// Reset is done by a command object. A failure is traced and reported in a message
				// box, and UpdateEvent runs either way, so the dialog shows whatever state the
				// nodes are in afterwards.
				CommandSettings_ResetLambdaLambdaSetting resetCommand = new CommandSettings_ResetLambdaLambdaSetting();
				resetCommand.Do();
			}
			catch (Exception ex)
			{
				DebugTracer newErrDlg = new DebugTracer();
				newErrDlg.Write(ex);
				newErrDlg.Trace();

				VelmeTro.GUI.RALVONOMessageBox.Show("Error on reset!.\r\nDetails: " + ex.Message);
			}
			UpdateEvent();
		}

		/// <summary>
		/// Notifies the observer first and then redraws from the nodes.
		/// </summary>
		protected void UpdateEvent()
		{
			this.Observer.Update();
			UpdateDefinition();
		}

		/// <summary>
		/// Pulls the AOTF excitation limits, the detector spectrum limits and every lambda-lambda
		/// node into GraphicalDefinition and the controls, then repaints. Any exception is only
		/// traced, so the controls after the failing step keep their old values.
		/// </summary>
		private void UpdateDefinition()
		{
			try
			{
				// Read first because the max-gap checkbox visibility and the gap sign below depend
				// on it.
				ELambdaLambdaRangeGeometry detectGeometry = (ELambdaLambdaRangeGeometry)LambdaExcitation.LambdaLambdaDetectionRangeGeometry.Value;

				GraphicalDefinition.ExcitationMin = (int) SuperContinuumAOTF.WavelengthMin.Value;
				GraphicalDefinition.ExcitationMax = (int) SuperContinuumAOTF.WavelengthMax.Value;
				GraphicalDefinition.DetectionMin = (int) ServerStateNode_Root.Instance.Confocal.DetectorList.DetectionSpectrumBegin.Value;
				GraphicalDefinition.DetectionMax = (int) ServerStateNode_Root.Instance.Confocal.DetectorList.DetectionSpectrumEnd.Value;

				GraphicalDefinition.ExcitationBegin = LambdaExcitation.WavelengthBegin.Value;
				GraphicalDefinition.ExcitationEnd = LambdaExcitation.WavelengthEnd.Value;
				GraphicalDefinition.ExcitationSteps = LambdaExcitation.StepCount.Value;
				GraphicalDefinition.ExcitationStepSize = LambdaExcitation.LambdaStepSize.Value;

				GraphicalDefinition.DetectionBegin = (int)LambdaExcitation.LambdaLambdaDetectBegin.Value;
				GraphicalDefinition.DetectionEnd = (int)LambdaExcitation.LambdaLambdaDetectEnd.Value;
				GraphicalDefinition.DetectionSteps = LambdaExcitation.LambdaLambdaDetectNoOfSteps.Value;
				GraphicalDefinition.DetectionStepSize = (int)LambdaExcitation.LambdaLambdaDetectStepSize.Value;

				GraphicalDefinition.MinimumGap = (int)LambdaExcitation.LambdaLambdaMinGapExctToDetct.Value;
				GraphicalDefinition.MaximumGap = (int)LambdaExcitation.LambdaLambdaMaxGapExctToDetct.Value;
				GraphicalDefinition.ShowMaxGap = LambdaExcitation.LambdaLambdaUseMaxGapExctToDetct.Value;
				GraphicalDefinition.ShowMinGap = LambdaExcitation.LambdaLambdaUseMinGapExctToDetct.Value;

				// The sliders are fed from GraphicalDefinition after it has received the node
				// values, so both show the same numbers.
				this.ExcitationSlider.ValueTop = GraphicalDefinition.ExcitationEnd;
				this.ExcitationSlider.ValueBottom = GraphicalDefinition.ExcitationBegin;
				this.DetectionSlider.ValueLeft = GraphicalDefinition.DetectionBegin;
				this.DetectionSlider.ValueRight = GraphicalDefinition.DetectionEnd;

				// Track bars are set through ValueWithoutEvent, unlike the sliders above, which
				// are set through their edge properties.
				int detctionBandwidth = (int)LambdaExcitation.LambdaLambdaDetectBandWidth.Value;
				this.TrackBarExcitationStepSize.ValueWithoutEvent=GraphicalDefinition.ExcitationStepSize;
				this.TrackBarExcitationSteps.ValueWithoutEvent = GraphicalDefinition.ExcitationSteps;
				this.TrackBarDetectionBandWidth.ValueWithoutEvent = detctionBandwidth;
				this.TrackBarDetectionStepSize.ValueWithoutEvent = GraphicalDefinition.DetectionStepSize;
				this.TrackBarDetectionSteps.ValueWithoutEvent = GraphicalDefinition.DetectionSteps;
				this.TrackBarMaximumGap.ValueWithoutEvent = GraphicalDefinition.MaximumGap;
				this.TrackBarMinimumGap.ValueWithoutEvent = GraphicalDefinition.MinimumGap;

				this.LabelExcitationStepSizeValue.Text = GraphicalDefinition.ExcitationStepSize.ToString() + " nm";
				this.LabelExcitationStepsValue.Text = GraphicalDefinition.ExcitationSteps.ToString();
				this.LabelDetectionStepSizeValue.Text = GraphicalDefinition.DetectionStepSize.ToString() + " nm";
				this.LabelDetectionStepsValue.Text = GraphicalDefinition.DetectionSteps.ToString();
				this.LabelDetectionBandWidthValue.Text = detctionBandwidth.ToString() + " nm";
				this.LabelMinimumGapValue.Text = GraphicalDefinition.MinimumGap.ToString() + " nm";
				this.LabelMaximumGapValue.Text = GraphicalDefinition.MaximumGap.ToString() + " nm";
				
				//Minimum-Lambda/Lambda-value is only visible when it is checked. -> Requires more space
				this.LabelMinmumGap.Visible = GraphicalDefinition.ShowMinGap;
				this.LabelMinimumGapValue.Visible = GraphicalDefinition.ShowMinGap;
				this.TrackBarMinimumGap.Visible = GraphicalDefinition.ShowMinGap;

				// Visibility of the max-gap bar and its value label follows the use flag; the
				// checkbox itself is hidden for the FLEXIBLE geometry.
				this.TrackBarMaximumGap.Visible = GraphicalDefinition.ShowMaxGap;
				this.LabelMaximumGapValue.Visible = GraphicalDefinition.ShowMaxGap;
				this.CheckBoxMaximumGap.Checked = GraphicalDefinition.ShowMaxGap;
				this.CheckBoxMaximumGap.Visible = (detectGeometry != ELambdaLambdaRangeGeometry.FLEXIBLE);

				// The image count is read from the node; this dialog does not compute it.
				int numberOfImages = ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaLambdaImageCounter.Get();
				this.LabelNoOfImagesValue.Text = numberOfImages.ToString();
				// The drawing's item list is cleared and rebuilt only when sub-lists exist; with
				// none, the previously drawn items stay.
				if (ServerStateNode_Root.Instance.Confocal.LambdaExcitation.Count > 0)
				{
					GraphicalDefinition.ClearItems();
					foreach(ServerStateNode_LambdaExcitationLambdaSubList item in ServerStateNode_Root.Instance.Confocal.LambdaExcitation)
					{
						// Each sub-list adds one item: detection begin and end truncated to int,
						// excitation begin and end, and the excitation step count.
						GraphicalDefinition.AddItem((int)item.DetectionBegin.Value,(int)item.DetectionEnd.Value, item.ExcitationBegin.Value, item.ExcitationEnd.Value, item.ExcitationStepCount.Value);
					}
				}

				// The gaps are negated only on the drawing, after the labels and bars got positive
				// values. A minimum gap of 10 shows "10 nm" while the drawing gets -10. The value
				// is re-read from the node on each call, so the sign never accumulates.
				if (detectGeometry == ELambdaLambdaRangeGeometry.LEFT_TO_RIGHT) 
				{
					GraphicalDefinition.MinimumGap = -GraphicalDefinition.MinimumGap;
					GraphicalDefinition.MaximumGap = -GraphicalDefinition.MaximumGap; 
					this.RadioButtonGeometryLeft.Checked = true;
				}

				if (detectGeometry == ELambdaLambdaRangeGeometry.RIGHT_TO_LEFT)
				{
					this.RadioButtonGeometryRight.Checked = true;
				}

				if (detectGeometry == ELambdaLambdaRangeGeometry.FLEXIBLE)
				{
					this.RadioButtonGeometrySquare.Checked = true;
				}

				// Forces the drawing to repaint with the values set above.
				this.GraphicalDefinition.Invalidate();
			}
			catch (Exception exe)
			{
				// Failures are traced without telling the user.
				DebugTracer tracer = new DebugTracer();
				tracer.Write(exe);
				tracer.Trace();
			}
		}

		private void OnUpdateObserver(object sender, EventArgs e)
		{
			// set this observer first to prevent deadlock (Observer gets stuck in deadlock because of dialogbox around)
			// Order is important.
			UpdateDefinition();
			// Only a change of the scan mode itself leads to the close check; other node changes
			// just redraw.
			if (Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ActiveScanMode))
			{
				string acquireMode = ServerStateNode_Root.Instance.Acquire.ActiveScanMode.Value;
				// Any mode without "Λλ" closes the dialog, and closing runs
				// ModuleGraphicalDefinition_FormClosed, which clears the active flag.
				if(false == acquireMode.Contains("Λλ")) 
				{
    				this.Close();
				}
			}
		}

		/// <summary>
		/// Disposes the observer only on explicit disposal, before the base class releases the
		/// designer controls.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				if(this.Observer != null)
				{
					this.Observer.Dispose();
				}
			} 

			base.Dispose( disposing );
		}
	}
}
