/*
 * Edits the settings of a combined excitation and detection wavelength scan stored in the server
 * state tree under Confocal.LambdaExcitation, and keeps its fields in step with those nodes. The
 * constructor registers an observer on each relevant node, builds the controls and fills them from
 * the current values. After that, every change the observer reports goes through OnUpdateObserver
 * to the refresh method of the affected group. User edits flow the other way: each submit handler
 * parses the text, checks it against stored neighbours (begin below end, detector spectrum limits,
 * not negative), writes the node and reads it back, or restores the stored value when the input is
 * rejected. ResizeControls does all the layout from fixed pixel sizes, hides or shows the advanced
 * geometry block and sets the panel height when docked right; OnPaint then draws separators and
 * chain brackets from the positions it produced.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;

using SoftwarePatterns;
using VelmeTro.GUI;
using VelmeTro.Drawing;
using VelmeTro.General;
using VelmeTro.SubControls;
using BRABETIX;
using ResLibrary;
using HWServerConnection;
using GUISubject;

namespace LASLife.Modules
{
    public class ModuleLambdaLambdaScan : LMSControlPanel
    {
        /// <summary>
        /// Observer registered on every server node this panel shows. Its UpdateEvent drives
        /// OnUpdateObserver, the input handlers call its Update after writing a node, and Dispose
        /// releases it.
        /// </summary>
        private IObserver m_Observer = null;

		private LMSLabel m_LabelBandWidthLightSource;
		private LMSComboBox m_ComboBoxLightSource;
        private LMSLinkLabel m_LinkLabelGraphicalDefinition;
		/// <summary>
		/// Switches the advanced block on or off (geometry radio buttons, triangles and gap rows).
		/// Only ResizeControls reads its state, to show or hide that block and lay the panel out
		/// again.
		/// </summary>
		private LMSCheckBox m_CheckBoxUseAdvancedSettings = null;

		private LMSLabel m_LabelExcitationBegin;
		private RALVONOTextBox m_TextBoxExcitationBegin;
		private LMSLabel m_LabelExcitationBeginUnit;

		private LMSLabel m_LabelExcitationEnd;
		private RALVONOTextBox m_TextBoxExcitationEnd;
		private LMSLabel m_LabelExcitationEndUnit;

		private LMSLabel m_LabelExcitationTotalRange;
		/// <summary>
		/// Read-only value label that UpdateExcitationRangeProperties fills with end minus begin;
		/// the user never edits it.
		/// </summary>
		private LMSLabel m_LabelExcitationTotalRangeValue;
		private LMSLabel m_LabelExcitationTotalRangeUnit;

		private LMSLabel m_LabelExcitationSteps;
		private RALVONOTextBox m_TextBoxExcitationSteps;

		private LMSLabel m_LabelExcitationLambdaSteps;
		private RALVONOTextBox m_TextBoxExcitationLambdaStepSize;
		private LMSLabel m_LabelExcitationLambdaStepsUnit;

		private LMSLabel m_LabelDetectionBegin;
		private RALVONOTextBox m_TextBoxDetectionBegin;
		private LMSLabel m_LabelDetectionBeginUnit;

		private LMSLabel m_LabelDetectionEnd;
		private RALVONOTextBox m_TextBoxDetectionEnd;
		private LMSLabel m_LabelDetectionEndUnit;

		private LMSLabel m_LabelDetectionTotalRange;
		/// <summary>
		/// Filled by UpdateDetectionRangeProperties with the absolute difference of detection end
		/// and begin, rounded to one decimal.
		/// </summary>
		private LMSLabel m_LabelDetectionTotalRangeValue;
		private LMSLabel m_LabelDetectionTotalRangeUnit;

		private LMSLabel m_LabelDetectionBandwidth;
		private RALVONOTextBox m_TextBoxDetectionBandwidth;
		private LMSLabel m_LabelDetectionBandwidthUnit;

		private LMSLabel m_LabelDetectionSteps;
		private RALVONOTextBox m_TextBoxDetectionSteps;

		private LMSLabel m_LabelDetectionLambdaSteps;
		private RALVONOTextBox m_TextBoxDetectionLambdaStepSize;
		private LMSLabel m_LabelDetectionLambdaStepsUnit;

		private LMSLabel m_LabelScanGeometry;
		private LMSRadioButton m_RadioButtonGeometryRight;
		private LMSRadioButton m_RadioButtonGeometryLeft;
		private LMSRadioButton m_RadioButtonGeometrySquare;
        /// <summary>
        /// One graphic beside each geometry radio button, each built with a different pair of
        /// constructor colours and given the same tooltip as its button; no click handler is
        /// attached to them.
        /// </summary>
        private LMSTwinTriangle m_TwinTriangleRight;
        private LMSTwinTriangle m_TwinTriangleLeft;
        private LMSTwinTriangle m_TwinTriangleSquare;

		private LMSLabel m_LabelMinGapText;
		private RALVONOTextBox m_TextBoxMinGap;
		private LMSLabel m_LabelMinGapUnit;
		/// <summary>
		/// Turns the max gap on or off. Its handler shows or hides m_TextBoxMaxGap and
		/// m_LabelMaxGapUnit directly and writes the flag to the server node.
		/// </summary>
		private LMSCheckBox m_CheckBoxMaxGap;
		private RALVONOTextBox m_TextBoxMaxGap;
		private LMSLabel m_LabelMaxGapUnit;

		private LMSLabel m_LabelPMTSelection = null;
		/// <summary>
		/// Holds one two-state button per SP detector, rebuilt by InitPMTSelectionToolBar; each
		/// button's Tag carries its EChannel.
		/// </summary>
		protected LMSToolBar m_ToolBarPMTSelection = null;

		private LMSLabel m_LabelImageCount;
		/// <summary>
		/// Shows the server's image counter. UpdateImageCounter refreshes it at the end of every
		/// observer notification.
		/// </summary>
		private LMSLabel m_LabelImageCounter;
		
		/// <summary>
		/// Chain image loaded from resources in InitControl. OnPaint draws it beside both
		/// steps/step-size brackets and skips it when the resource lookup returned null.
		/// </summary>
		protected Bitmap m_Bitmap_Chain = null;

		/// <summary>
		/// Shared tooltip for the geometry radio buttons, triangles and gap controls, created in
		/// CreateGeometryControls.
		/// </summary>
		private ToolTip m_ToolTip;

        /// <summary>
        /// The Create methods build each enabler around the input controls of one group: the light
        /// source combo box, the excitation text boxes, the detection text boxes, the geometry
        /// radio buttons with the gap inputs, and the PMT toolbar. Labels are never passed to them.
        /// </summary>
        private ScanDependentEnabler enablerLightSource;
        private ScanDependentEnabler excitationEnabler;
        private ScanDependentEnabler detectionEnabler;
        private ScanDependentEnabler geometryEnabler;
        private ScanDependentEnabler enablerPMTSelection;

        /// <summary>
        /// Order matters here. The observer is registered first. InitControl loads the caption and
        /// bitmap, and CreateControls builds and fills every control. Only after that can the
        /// Update methods run, because each one writes straight into a text box or label field.
        /// </summary>
        public ModuleLambdaLambdaScan()
        {
			LinkHelp("DLG_acquire_lambda_lambda_excitation_emission_scan_settings.html");
			// Every node registered below can later be tested with HasEntryChanged inside
			// OnUpdateObserver; a node that is not registered here never triggers a refresh.
			m_Observer = SoftwarePatterns.SubjectManager.CreateObserver("ModuleLambdaLambdaScan");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.LambdaExcitation.WavelengthBegin);
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.LambdaExcitation.WavelengthEnd);
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.LambdaExcitation.StepCount);
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaStepSize);
			// IsAutomaticSPUnitMovementActive, CanDoAutomaticSPUnitMovement, the two
			// LambdaExcitationMode nodes and the two LambdaBandWithMode nodes have no branch in
			// OnUpdateObserver. A change to any of them still ends in UpdateImageCounter, which
			// runs on every notification.
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.LambdaExcitation.IsAutomaticSPUnitMovementActive);
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.LambdaExcitation.CanDoAutomaticSPUnitMovement);
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaExcitationMode);
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaExcitationModeList);
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaExcitationLightSource);
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaExcitationLightSourceList);
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaBandWithModeForSPUnitMovement);
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaBandWithModeList);
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaLambdaDetectBegin);
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaLambdaDetectEnd);
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaLambdaDetectBandWidth);
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaLambdaDetectNoOfSteps);
            m_Observer.Register(ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaLambdaDetectStepSize);
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaLambdaUseMinGapExctToDetct);
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaLambdaUseMaxGapExctToDetct);
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaLambdaMinGapExctToDetct);
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaLambdaMaxGapExctToDetct);
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaLambdaDetectionRangeGeometry);
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaLambdaDetectSPChannel);
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaLambdaImageCounter);

			InitControl();
			CreateControls();
			// CreateControls has already filled every field once; these four calls read the nodes
			// again after all controls are complete.
			UpdateExcitationRangeProperties();
			UpdateDetectionRangeProperties();
			UpdateExcitationLambdaStepSize();
            UpdateDetectionLambdaStepSize();
        }

		/// <summary>
		/// Disposes the observer before the base control, so node changes no longer reach
		/// OnUpdateObserver once the panel is gone. The null check covers a panel whose observer
		/// was never created.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(m_Observer != null)
			{
				m_Observer.Dispose();
			}
			base.Dispose (disposing);
		}

		
		/// <summary>
		/// Runs on each observer notification and refreshes only the groups whose nodes changed.
		/// Several checks can lead to the same method: if begin and end both changed,
		/// UpdateExcitationRangeProperties runs twice. That does no harm, because each refresh only
		/// reads nodes and writes text.
		/// </summary>
		private void OnUpdateObserver(object sender, EventArgs e)
		{
			if(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.LambdaExcitation.WavelengthBegin))
			{
				UpdateExcitationRangeProperties();
			}
			if(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.LambdaExcitation.WavelengthEnd))
			{
				UpdateExcitationRangeProperties();
			}
			if(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.LambdaExcitation.StepCount))
			{
				UpdateExcitationRangeProperties();
			}
			if(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaStepSize))
			{
				UpdateExcitationLambdaStepSize();
			}

			// A new light source list and a new selected source both rebuild the combo box from
			// scratch. This keeps the item order equal to the list array that the selection
			// handler indexes into.
			if(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaExcitationLightSourceList))
			{
				InitLightSourceControls();
			}
			if(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaExcitationLightSource))
			{
				InitLightSourceControls();
			}
            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaLambdaDetectBegin))
			{
				UpdateDetectionRangeProperties();
			}
			if(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaLambdaDetectEnd))
			{
				UpdateDetectionRangeProperties();
			}
			if(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaLambdaDetectBandWidth))
			{
				UpdateDetectionRangeProperties();
			}
			if(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaLambdaDetectNoOfSteps))
			{
				UpdateDetectionRangeProperties();
			}
            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaLambdaDetectStepSize))
            {
                UpdateDetectionLambdaStepSize();
            }
			// Gap flags, gap values and the geometry all feed the same refresh. It rewrites both
			// gap boxes, the max gap check box and the geometry radio buttons.
			if(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaLambdaUseMinGapExctToDetct))
			{
				UpdateScanGeometryProperties();
			}
			if(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaLambdaUseMaxGapExctToDetct))
			{
				UpdateScanGeometryProperties();
			}
			if(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaLambdaMinGapExctToDetct))
			{
				UpdateScanGeometryProperties();
			}
			if(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaLambdaMaxGapExctToDetct))
			{
				UpdateScanGeometryProperties();
			}
			if(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaLambdaDetectionRangeGeometry))
			{
				UpdateScanGeometryProperties();
			}
			// A new SP channel rebuilds the toolbar so the checked button follows the node, and
			// also rereads the excitation range fields.
			if(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaLambdaDetectSPChannel))
			{
				InitPMTSelectionToolBar();
				UpdateExcitationRangeProperties();
			}
			// Runs unconditionally, so the image counter is read again on every notification,
			// including those for nodes with no branch above.
			UpdateImageCounter();
		}


		/// <summary>
		/// Maps the combo index back to the server list by position. Items were added in the same
		/// order as LambdaExcitationLightSourceList, so index 2 selects element 2 of that array.
		/// The bounds check skips the -1 index of an empty selection. A list that is null or
		/// shorter than the combo throws inside the try; the exception is traced and otherwise
		/// ignored.
		/// </summary>
		private void m_ComboBoxLightSource_SelectedIndexChanged(object sender, EventArgs e)
		{
			if(m_ComboBoxLightSource.SelectedIndex >=0 &&
			   m_ComboBoxLightSource.SelectedIndex < m_ComboBoxLightSource.Items.Count)
			{
				try
				{
					Array arrLightSources = (Array)ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaExcitationLightSourceList.Get();
					EAotfQualifier eLightSouce = (EAotfQualifier)arrLightSources.GetValue(m_ComboBoxLightSource.SelectedIndex);
					ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaExcitationLightSource.Set((int)eLightSouce);
					m_Observer.Update();
				}
				catch(Exception ex)
				{
					DebugSystem.Trace(ex.ToString());
				}
			}
		}

        /// <summary>
        /// Creates and shows a new ModuleGraphicalDefinition window only while
        /// GraphicalDefinitionActive is false; when it is true the click does nothing.
        /// </summary>
        private void m_LinkLabelGraphicalDefinition_Click(object sender, LinkLabelLinkClickedEventArgs e)
        {
			if(GUISubject.GUISubjectNode.Instance.GraphicalDefinitionActive.Value == false)
			{
				LASAF.Modules.ModuleGraphicalDefinition frmGraphicalDefinition = new LASAF.Modules.ModuleGraphicalDefinition();
				frmGraphicalDefinition.Show();
			}
        }

		/// <summary>
		/// Accepts an integer strictly between 0 and the stored excitation end. Example with end
		/// 600: typing 450 stores 450, and the range row then shows 150. Typing 650 or 0 is
		/// rejected, and the box returns to the stored begin, or to 599 (end minus 1) if the stored
		/// begin is not below end. Text that is not an integer, such as 450.5 or an empty box,
		/// makes Convert.ToInt32 throw; the catch then opens a message box instead of the inline
		/// validation message.
		/// </summary>
		private void m_TextBoxExcitationBegin_TextSubmitted(object sender, EventArgs e)
		{
			try
			{
				int iBegin =  Convert.ToInt32(m_TextBoxExcitationBegin.Text);
				int iEnd = (int)ServerStateNode_Root.Instance.Confocal.LambdaExcitation.WavelengthEnd.Get();
				
				if(iBegin < iEnd && iBegin > 0)
				{
					ServerStateNode_Root.Instance.Confocal.LambdaExcitation.WavelengthBegin.Set(iBegin);
					m_Observer.Update();
					// Reading back after the write shows the value as the node now holds it,
					// together with the new total range.
					UpdateExcitationRangeProperties();
				}
				else
				{
					m_TextBoxExcitationBegin.ShowValidationMessage("Sorry, this is not a valid number.");
					iBegin = (int)ServerStateNode_Root.Instance.Confocal.LambdaExcitation.WavelengthBegin.Get();
                    // The fallback keeps the displayed begin below end even when the stored pair
                    // is not in order.
                    if (iBegin < iEnd)
                    {
                        m_TextBoxExcitationBegin.Text = iBegin.ToString();
                    }
                    else
                    {
                        m_TextBoxExcitationBegin.Text = (iEnd - 1).ToString();
                    }
				}
			}
			catch(Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :" + ex.Message);
				RALVONOMessageBox.Show("Sorry, this is not a valid number.");
			}
		}
		/// <summary>
		/// Detection begin is a double. It is written only if it lies within the detector spectrum
		/// limits (inclusive), is positive and is below the stored detection end. Example with
		/// spectrum 400 to 800 and end 650: 500 is stored. 700 is inside the spectrum but not below
		/// end, so it gets the order message. 350 is below end but outside the spectrum, so it gets
		/// the generic message. Parsing uses the current culture, so the decimal separator follows
		/// the system settings.
		/// </summary>
		private void m_TextBoxDetectionBegin_TextSubmitted(object sender, EventArgs e)
		{
			try
			{
				double dBegin =  Convert.ToDouble(m_TextBoxDetectionBegin.Text);
				double dEnd = (double)ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaLambdaDetectEnd.Get();
				double dDetectBegin = (double)ServerStateNode_Root.Instance.Confocal.DetectorList.DetectionSpectrumBegin.Get();
				double dDetectEnd = (double)ServerStateNode_Root.Instance.Confocal.DetectorList.DetectionSpectrumEnd.Get();

                if (dBegin >= dDetectBegin && dBegin <= dDetectEnd)
                {
                    if (dBegin < dEnd && dBegin > 0)
                    {
                        ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaLambdaDetectBegin.Set(dBegin);
                        m_Observer.Update();
                        UpdateDetectionRangeProperties();
                        return;
                    }
                }
                // The message only looks at order. Any rejected begin at or above end gets the
                // order text, even if it also failed the spectrum check; every other failure gets
                // the generic text.
                string ErrMsg = (dBegin >= dEnd) ? "Begin value must be lower than end value." : "Sorry, this is not a valid number.";
                m_TextBoxDetectionBegin.ShowValidationMessage(ErrMsg);
                // The box returns to the stored begin rounded to one decimal, or to end minus 1
                // when the stored begin is not below end; with end 650 that fallback shows 649.
                dBegin = (double)ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaLambdaDetectBegin.Get();
				if(dBegin < dEnd)
				{
					m_TextBoxDetectionBegin.Text = Math.Round(dBegin, 1).ToString();
				}
				else
				{
					m_TextBoxDetectionBegin.Text = Math.Round(dEnd - 1.0, 1).ToString();
				}
			}
			catch(Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :" + ex.Message);
				RALVONOMessageBox.Show("Sorry, this is not a valid number.");
			}
		}
		/// <summary>
		/// Accepts any integer strictly above the stored excitation begin. Example with begin 450:
		/// 600 is stored. 450 or 400 is rejected, and the box shows the stored end, or 451 (begin
		/// plus 1) if the stored end is not above begin. A parse failure shows the inline
		/// validation message on this box, not a message box.
		/// </summary>
		private void m_TextBoxExcitationEnd_TextSubmitted(object sender, EventArgs e)
		{
			try
			{
				int iEnd =  Convert.ToInt32(this.m_TextBoxExcitationEnd.Text);
				int iBegin = (int)ServerStateNode_Root.Instance.Confocal.LambdaExcitation.WavelengthBegin.Get();
				
				if(iBegin < iEnd)
				{
					ServerStateNode_Root.Instance.Confocal.LambdaExcitation.WavelengthEnd.Set(iEnd);
					m_Observer.Update();
					UpdateExcitationRangeProperties();
				}
				else
				{
					m_TextBoxExcitationEnd.ShowValidationMessage("Sorry, this is not a valid number.");
					iEnd = (int)ServerStateNode_Root.Instance.Confocal.LambdaExcitation.WavelengthEnd.Get();
					if(iBegin < iEnd)
					{
						m_TextBoxExcitationEnd.Text = iEnd.ToString();
					}
					else
					{
						m_TextBoxExcitationEnd.Text = (iBegin + 1).ToString();
					}
				}
			}
			catch(Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :" + ex.Message);
				m_TextBoxExcitationEnd.ShowValidationMessage("Sorry, this is not a valid number.");
			}
		}
		/// <summary>
		/// Mirrors the detection begin handler: the end must lie within the detector spectrum
		/// limits and above the stored detection begin. With begin 500 and a spectrum ending at
		/// 800: 650 is stored, 480 gets the order message because it is at or below begin, and 900
		/// gets the generic one.
		/// </summary>
		private void m_TextBoxDetectionEnd_TextSubmitted(object sender, EventArgs e)
		{
			try
			{
				double dEnd =  Convert.ToDouble(m_TextBoxDetectionEnd.Text);
				double dBegin = (double)ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaLambdaDetectBegin.Get();
				double dDetectBegin = (double)ServerStateNode_Root.Instance.Confocal.DetectorList.DetectionSpectrumBegin.Get();
				double dDetectEnd = (double)ServerStateNode_Root.Instance.Confocal.DetectorList.DetectionSpectrumEnd.Get();
                
                if (dEnd >= dDetectBegin && dEnd <= dDetectEnd)
                {
                    if (dBegin < dEnd)
                    {
                        ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaLambdaDetectEnd.Set(dEnd);
                        m_Observer.Update();
                        UpdateDetectionRangeProperties();
                        return;
                    }
                }
                // As in the begin handler, the order message wins whenever end is at or below
                // begin, whatever the spectrum check said.
                string ErrMsg = (dEnd <= dBegin) ? "End value must be higher than begin value." : "Sorry, this is not a valid number.";
                m_TextBoxDetectionEnd.ShowValidationMessage(ErrMsg);
                // The box returns to the stored end rounded to one decimal, or to begin plus 1 if
                // the stored end is not above begin; with begin 500 that shows 501.
                dEnd = (double)ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaLambdaDetectEnd.Get();
				if(dBegin < dEnd)
				{
					m_TextBoxDetectionEnd.Text = Math.Round(dEnd, 1).ToString();
				}
				else
				{
					m_TextBoxDetectionEnd.Text = Math.Round(dBegin + 1.0, 1).ToString();
				}
			}
			catch(Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :" + ex.Message);
				m_TextBoxDetectionEnd.ShowValidationMessage("Sorry, this is not a valid number.");
			}
		}
		/// <summary>
		/// Any bandwidth that is not negative is written, zero included. A negative one is
		/// rejected, and the box shows the stored value rounded to one decimal. A write refreshes
		/// the whole detection block, because bandwidth is filled there along with begin, end,
		/// steps and total range.
		/// </summary>
		private void m_TextBoxDetectionBandwidth_TextSubmitted(object sender, EventArgs e)
		{
			try
			{
				double dBandwidth =  Convert.ToDouble(m_TextBoxDetectionBandwidth.Text);
				if(dBandwidth >= 0)
				{
					ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaLambdaDetectBandWidth.Set(dBandwidth);
					m_Observer.Update();
					UpdateDetectionRangeProperties();
				}
				else
				{
					m_TextBoxDetectionBandwidth.ShowValidationMessage("Sorry, this is not a valid number.");
					dBandwidth = (double)ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaLambdaDetectBandWidth.Get();
					m_TextBoxDetectionBandwidth.Text = Math.Round(dBandwidth, 1).ToString();
				}
			}
			catch(Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :" + ex.Message);
				m_TextBoxDetectionBandwidth.ShowValidationMessage("Sorry, this is not a valid number.");
			}
		}
		/// <summary>
		/// Step counts of zero or more are written. The refresh goes through
		/// UpdateExcitationRangeProperties because that method fills the steps box together with
		/// begin, end and total range.
		/// </summary>
		private void m_TextBoxExcitationSteps_TextSubmitted(object sender, EventArgs e)
		{
			try
			{
				int iSteps =  Convert.ToInt32(this.m_TextBoxExcitationSteps.Text);
				if(iSteps >= 0)
				{
					ServerStateNode_Root.Instance.Confocal.LambdaExcitation.StepCount.Set(iSteps);
					m_Observer.Update();
					UpdateExcitationRangeProperties();
				}
				else
				{
					m_TextBoxExcitationSteps.ShowValidationMessage("Sorry, this is not a valid number.");
					iSteps = (int)ServerStateNode_Root.Instance.Confocal.LambdaExcitation.StepCount.Get();
					m_TextBoxExcitationSteps.Text = iSteps.ToString();
				}
			}
			catch(Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :" + ex.Message);
				m_TextBoxExcitationSteps.ShowValidationMessage("Sorry, this is not a valid number.");
			}
		}
		/// <summary>
		/// Same rule for the detection step count. The refresh goes through
		/// UpdateDetectionRangeProperties, which fills the steps box along with the rest of the
		/// detection block.
		/// </summary>
		private void m_TextBoxDetectionSteps_TextSubmitted(object sender, EventArgs e)
		{
			try
			{
				int iSteps =  Convert.ToInt32(this.m_TextBoxDetectionSteps.Text);
				if(iSteps >= 0)
				{
					ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaLambdaDetectNoOfSteps.Set(iSteps);
					m_Observer.Update();
					UpdateDetectionRangeProperties();
				}
				else
				{
					m_TextBoxDetectionSteps.ShowValidationMessage("Sorry, this is not a valid number.");
					iSteps = (int)ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaLambdaDetectNoOfSteps.Get();
					m_TextBoxDetectionSteps.Text = iSteps.ToString();
				}
			}
			catch(Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :" + ex.Message);
				m_TextBoxDetectionSteps.ShowValidationMessage("Sorry, this is not a valid number.");
			}
		}
		/// <summary>
		/// Integer step size, accepted when it is zero or more. A decimal entry such as 2.5 fails
		/// Convert.ToInt32 and ends in the catch with the validation message; a negative entry
		/// restores the stored size.
		/// </summary>
		private void m_TextBoxExcitationLambdaStepSize_TextSubmitted(object sender, EventArgs e)
		{
			try
			{
				int iSize =  Convert.ToInt32(this.m_TextBoxExcitationLambdaStepSize.Text);
				if(iSize >= 0)
				{
					ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaStepSize.Set(iSize);
					m_Observer.Update();
					UpdateExcitationLambdaStepSize();
				}
				else
				{
					m_TextBoxExcitationLambdaStepSize.ShowValidationMessage("Sorry, this is not a valid number.");
					iSize = (int)ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaStepSize.Get();
					m_TextBoxExcitationLambdaStepSize.Text = iSize.ToString();
				}
			}
			catch(Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :" + ex.Message);
				m_TextBoxExcitationLambdaStepSize.ShowValidationMessage("Sorry, this is not a valid number.");
			}
		}
		/// <summary>
		/// Detection step size is a double, accepted when it is zero or more. After a write,
		/// UpdateDetectionLambdaStepSize shows it to two decimals. The restore after a rejection
		/// rounds the stored value to one decimal instead, so a stored 2.456 shows as 2.46 after a
		/// write but as 2.5 after a rejection.
		/// </summary>
		private void m_TextBoxDetectionLambdaStepSize_TextSubmitted(object sender, EventArgs e)
		{
			try
			{
				double dSize =  Convert.ToDouble(this.m_TextBoxDetectionLambdaStepSize.Text);
				if(dSize >= 0)
				{
					ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaLambdaDetectStepSize.Set(dSize);
					m_Observer.Update();
					UpdateDetectionLambdaStepSize();
				}
				else
				{
					m_TextBoxDetectionLambdaStepSize.ShowValidationMessage("Sorry, this is not a valid number.");
					dSize = (double)ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaLambdaDetectStepSize.Get();
					m_TextBoxDetectionLambdaStepSize.Text = Math.Round(dSize, 1).ToString();
				}
			}
			catch(Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :" + ex.Message);
				m_TextBoxDetectionLambdaStepSize.ShowValidationMessage("Sorry, this is not a valid number.");
			}
		}

		/// <summary>
		/// Only the layout depends on this check box, so toggling it just runs ResizeControls again
		/// to show or hide the geometry block and resize the panel.
		/// </summary>
		private void m_CheckBoxUseAdvancedSettings_CheckedChanged(object sender, EventArgs e)
		{
			ResizeControls();
		}

		/// <summary>
		/// Shared by all three geometry radio buttons; the Tag set in CreateGeometryControls
		/// carries the ELambdaLambdaRangeGeometry value. A click that leaves the button unchecked,
		/// or comes from another sender type, does nothing.
		/// </summary>
		private void m_RadioButtonGeometry_Clicked(object sender, System.EventArgs e)
		{
			LMSRadioButton rbButton = sender as LMSRadioButton;
			if(rbButton != null && rbButton.Checked)
			{
				ELambdaLambdaRangeGeometry eGeometry = ELambdaLambdaRangeGeometry.eBehindExcitation;
				eGeometry = (ELambdaLambdaRangeGeometry)rbButton.Tag;
				ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaLambdaDetectionRangeGeometry.Set((int)eGeometry);
				m_Observer.Update();
				// ResizeControls has to follow the refresh. Choosing the independent geometry
				// hides the min and max gap rows and shortens the panel, and choosing either other
				// geometry brings them back.
				UpdateScanGeometryProperties();

				ResizeControls();
			}
		}

		/// <summary>
		/// Hides the max gap box and its unit directly rather than calling ResizeControls. This
		/// works because ResizeControls positions that box whenever the check box row is shown,
		/// even while the box itself is hidden. After the flag is written, the gap, detection range
		/// and detection step size fields are read back so they show what the nodes hold after the
		/// change.
		/// </summary>
		private void m_CheckBoxMaxGap_CheckedChanged(object sender, EventArgs e)
		{
			bool bMaxUsed = m_CheckBoxMaxGap.Checked;
			m_TextBoxMaxGap.Visible = bMaxUsed;
			m_LabelMaxGapUnit.Visible = bMaxUsed;
			ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaLambdaUseMaxGapExctToDetct.Set(bMaxUsed);
			m_Observer.Update();
			UpdateScanGeometryProperties();
            UpdateDetectionRangeProperties();
            UpdateDetectionLambdaStepSize();
        }

		/// <summary>
		/// A minimum gap of zero or more is written, followed by refreshes of the detection range,
		/// detection step size and gap fields. A negative value restores the stored gap rounded to
		/// one decimal.
		/// </summary>
		private void m_TextBoxMinGap_TextSubmitted(object sender, EventArgs e)
		{
			try
			{
				double dGap =  Convert.ToDouble(m_TextBoxMinGap.Text);
				if(dGap >= 0)
				{
					ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaLambdaMinGapExctToDetct.Set(dGap);
					m_Observer.Update();
					UpdateDetectionRangeProperties();
					UpdateDetectionLambdaStepSize();
					UpdateScanGeometryProperties();
				}
				else
				{
					m_TextBoxMinGap.ShowValidationMessage("Sorry, this is not a valid number.");
					dGap = (double)ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaLambdaMinGapExctToDetct.Get();
					m_TextBoxMinGap.Text = Math.Round(dGap, 1).ToString();
				}
			}
			catch(Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :" + ex.Message);
				m_TextBoxMinGap.ShowValidationMessage("Sorry, this is not a valid number.");
			}
		}

		/// <summary>
		/// Same rule and refresh order as the minimum gap. This box is visible only with advanced
		/// settings on, a geometry other than the independent one, and the max gap check box
		/// checked.
		/// </summary>
		private void m_TextBoxMaxGap_TextSubmitted(object sender, EventArgs e)
		{
			try
			{
				double dGap =  Convert.ToDouble(m_TextBoxMaxGap.Text);
				if(dGap >= 0)
				{
					ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaLambdaMaxGapExctToDetct.Set(dGap);
					m_Observer.Update();
					UpdateDetectionRangeProperties();
					UpdateDetectionLambdaStepSize();
					UpdateScanGeometryProperties();
				}
				else
				{
					m_TextBoxMaxGap.ShowValidationMessage("Sorry, this is not a valid number.");
					dGap = (double)ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaLambdaMaxGapExctToDetct.Get();
					m_TextBoxMaxGap.Text = Math.Round(dGap, 1).ToString();
				}
			}
			catch(Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :" + ex.Message);
				m_TextBoxMaxGap.ShowValidationMessage("Sorry, this is not a valid number.");
			}
		}

		/// <summary>
		/// Writes the channel of the clicked button only when the click leaves it checked; a click
		/// that leaves it unchecked writes nothing. The event arguments are cast to
		/// ToolBarBtnClickEventArgs. A failed cast or a Tag that is not an EChannel is traced and
		/// ignored. The toolbar itself is rebuilt once the observer reports that the SP channel
		/// node changed.
		/// </summary>
		private void m_ToolBarPMTSelection_ButtonClick(object sender, System.EventArgs e)
		{
			try
			{
				LMSToolBar.ToolBarBtnClickEventArgs btnClick = (LMSToolBar.ToolBarBtnClickEventArgs)e;
				if(btnClick.Button.CheckState == true)
				{
					EChannel eChannel = (EChannel)btnClick.Button.Tag;
					ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaLambdaDetectSPChannel.Set((int)eChannel);
					m_Observer.Update();
				}
			}
			catch(Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
			}
		}

		/// <summary>
		/// Draws five grey separators and two chain brackets. All of them are placed from the
		/// bounds of controls that ResizeControls has positioned, so painting depends on the
		/// layout. With the default layout the first separator sits at y 52 (label top 27 plus
		/// height 20 plus 5), and the last sits 5 pixels above the PMT label.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);
			
			Graphics g = e.Graphics;
			Pen pn = new Pen(LMSColor.DustyGray);
			g.DrawLine(pn, ClientRectangle.Left + 10, m_LabelBandWidthLightSource.Bottom + 5, ClientRectangle.Right - 10, m_LabelBandWidthLightSource.Bottom + 5);
			g.DrawLine(pn, ClientRectangle.Left + 10, m_LinkLabelGraphicalDefinition.Bottom + 5, ClientRectangle.Right - 10, m_LinkLabelGraphicalDefinition.Bottom + 5);
            g.DrawLine(pn, ClientRectangle.Left + 10, m_TextBoxExcitationLambdaStepSize.Bottom + 5, ClientRectangle.Right - 10, m_TextBoxExcitationLambdaStepSize.Bottom + 5);
            g.DrawLine(pn, ClientRectangle.Left + 10, m_TextBoxDetectionLambdaStepSize.Bottom + 5, ClientRectangle.Right - 10, m_TextBoxDetectionLambdaStepSize.Bottom + 5);
            g.DrawLine(pn, ClientRectangle.Left + 10, m_LabelPMTSelection.Top - 5, ClientRectangle.Right - 10, m_LabelPMTSelection.Top - 5);
			pn.Dispose();

			//Zeichnen des Kettensymbols
			pn = new Pen(Color.Black);
			// The bracket starts 3 pixels right of the step-size unit column and joins the
			// vertical centres of the steps box and the step-size box. Despite their names,
			// iExcitationY and iDetecationY hold those two row centres. With the default layout
			// the unit's right edge is 260, so x is 263. The steps box spans 151 to 171, giving y
			// 161, and the step-size box spans 173 to 193, giving y 183. A vertical line at x 268
			// joins them, and the chain image is drawn from x 271, centred on the steps row.
			int iX = m_LabelExcitationLambdaStepsUnit.Right + 3;
            int iExcitationY = m_TextBoxExcitationSteps.Bottom - m_TextBoxExcitationSteps.Height / 2;
			int iY = iExcitationY;
            g.DrawLine(pn, iX, iY, iX + 5, iY);
            int iDetecationY = m_TextBoxExcitationLambdaStepSize.Bottom - m_TextBoxExcitationLambdaStepSize.Height / 2;
            iY = iDetecationY;
            g.DrawLine(pn, iX, iY, iX + 5, iY);
			g.DrawLine(pn, iX + 5, iExcitationY, iX + 5, iDetecationY);
			if(m_Bitmap_Chain != null)
			{
				g.DrawImage(m_Bitmap_Chain, iX + 8, iExcitationY - m_Bitmap_Chain.Height / 2);
			}
			
			// Same bracket for the detection block, using the detection steps and step-size boxes.
			// By default those sit at 291 and 313, so the lines are at y 301 and 323.
			iX = m_LabelDetectionLambdaStepsUnit.Right + 3;
			iExcitationY = m_TextBoxDetectionSteps.Bottom - m_TextBoxDetectionSteps.Height / 2;
			iY = iExcitationY;
			g.DrawLine(pn, iX, iY, iX + 5, iY);
			iDetecationY = m_TextBoxDetectionLambdaStepSize.Bottom - m_TextBoxDetectionLambdaStepSize.Height / 2;
			iY = iDetecationY;
			g.DrawLine(pn, iX, iY, iX + 5, iY);
			g.DrawLine(pn, iX + 5, iExcitationY, iX + 5, iDetecationY);
			if(m_Bitmap_Chain != null)
			{
				g.DrawImage(m_Bitmap_Chain, iX + 8, iExcitationY - m_Bitmap_Chain.Height / 2);
			}
			pn.Dispose();
		}

		/// <summary>
		/// Lays the panel out again on every resize. When ResizeControls changes base.Height, that
		/// raises another resize; the second pass finds the height already equal and stops.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
			ResizeControls();
		}


		/// <summary>
		/// Sets the caption and control name and loads the chain bitmap that OnPaint uses; OnPaint
		/// also copes with a null bitmap.
		/// </summary>
		protected void InitControl()
		{
			Text = ResObj.Instance.GetString("ID_ModuleLambdaLambdaScan_Caption");
			this.Name = "ModuleLambdaLambdaScan";
			m_Bitmap_Chain = ResObj.Instance.GetBitmap("ID_Bitmap_Chain");
		}
		/// <summary>
		/// Builds the groups in a fixed order, then fills them. The light source combo box and the
		/// PMT toolbar are populated from the node lists, and the geometry, range and step-size
		/// refreshes write the initial values. The Init and Update calls need the controls from the
		/// Create calls, so the two halves cannot be swapped.
		/// </summary>
		protected void CreateControls()
		{
			CreateModeControls();
			CreateExcitationControls();
			CreateDetectionControls();
			CreateGeometryControls();
			CreateChannelToolBar();

			InitLightSourceControls();
			InitPMTSelectionToolBar();

			UpdateScanGeometryProperties();
			UpdateExcitationRangeProperties();
			UpdateDetectionRangeProperties();
			UpdateExcitationLambdaStepSize();
			UpdateDetectionLambdaStepSize();
		}
		/// <summary>
		/// Creates the light source row, the graphical definition link, the advanced settings check
		/// box and the image count row. ResizeControls replaces every location and size given here;
		/// for example, the combo box moves to x 155 and shrinks to 110 wide.
		/// </summary>
		protected void CreateModeControls()
		{
			m_LabelBandWidthLightSource = new LMSLabel();
			m_LabelBandWidthLightSource.Name = "m_LabelBandWidthLightSource";
			m_LabelBandWidthLightSource.Anchor = (AnchorStyles.Left |AnchorStyles.Top);
            m_LabelBandWidthLightSource.Location = new Point(0, 0);
			m_LabelBandWidthLightSource.Size = new Size(0,0);
			m_LabelBandWidthLightSource.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_LabelBandWidthLightSource.Text = ResObj.Instance.GetString("ID_ModuleLambdaScan_BandWidthLightSource");
			
			m_ComboBoxLightSource = new LMSComboBox();
			m_ComboBoxLightSource.Name = "m_ComboBoxLightSource";
			m_ComboBoxLightSource.ReadOnly = true;
            m_ComboBoxLightSource.Location = new Point(8, 25);
			m_ComboBoxLightSource.Size = new Size(140, 23);
			m_ComboBoxLightSource.SelectedIndexChanged += new System.EventHandler(this.m_ComboBoxLightSource_SelectedIndexChanged);
            // The enabler wraps only the combo box, not the label beside it.
            enablerLightSource = new ScanDependentEnabler(m_ComboBoxLightSource);

			m_LinkLabelGraphicalDefinition = new LMSLinkLabel();
            m_LinkLabelGraphicalDefinition.Name = "m_LinkLabelGraphicalDefinition";
			m_LinkLabelGraphicalDefinition.Anchor = (AnchorStyles.Left |AnchorStyles.Top);
			m_LinkLabelGraphicalDefinition.Location = new Point(0, 0);
			m_LinkLabelGraphicalDefinition.Size = new Size(0,0);
            m_LinkLabelGraphicalDefinition.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            m_LinkLabelGraphicalDefinition.Text = ResObj.Instance.GetString("ID_ModuleLambdaLambdaScan_GraphicalDefinition");
            m_LinkLabelGraphicalDefinition.LinkClicked += new LinkLabelLinkClickedEventHandler(m_LinkLabelGraphicalDefinition_Click);

			m_CheckBoxUseAdvancedSettings = new LMSCheckBox();
			m_CheckBoxUseAdvancedSettings.Name = "m_CheckBoxUseAdvancedSettings";
			m_CheckBoxUseAdvancedSettings.Anchor = (AnchorStyles.Left |AnchorStyles.Top);
			m_CheckBoxUseAdvancedSettings.Location = new Point(0, 0);
			m_CheckBoxUseAdvancedSettings.Size = new Size(0,0);
			m_CheckBoxUseAdvancedSettings.Text = ResObj.Instance.GetString("ID_ModuleLambdaLambdaScan_AdvancedSettings");
			m_CheckBoxUseAdvancedSettings.CheckedChanged += new System.EventHandler(this.m_CheckBoxUseAdvancedSettings_CheckedChanged);

			m_LabelImageCount = new LMSLabel();
			m_LabelImageCount.Name = "m_LabelImageCount";
			m_LabelImageCount.Anchor = (AnchorStyles.Left |AnchorStyles.Top);
			m_LabelImageCount.Location = new Point(0, 0);
			m_LabelImageCount.Size = new Size(0,0);
			m_LabelImageCount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_LabelImageCount.Text = ResObj.Instance.GetString("ID_ModuleLambdaLambdaScan_ImageCount");
			
			m_LabelImageCounter = new LMSLabel();
			m_LabelImageCounter.Name = "m_LabelImageCounter";
			m_LabelImageCounter.Anchor = (AnchorStyles.Left |AnchorStyles.Top);
			m_LabelImageCounter.Location = new Point(0, 0);
			m_LabelImageCounter.Size = new Size(0,0);
			m_LabelImageCounter.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			m_LabelImageCounter.Text = "";
			
			Controls.Add(m_LabelBandWidthLightSource);
			Controls.Add(m_ComboBoxLightSource);
            Controls.Add(m_LinkLabelGraphicalDefinition);
			Controls.Add(m_CheckBoxUseAdvancedSettings);
			Controls.Add(m_LabelImageCount);
			Controls.Add(m_LabelImageCounter);
		}
		/// <summary>
		/// Builds the excitation rows. The ArrayList collects only the four editable text boxes,
		/// which go to excitationEnabler; labels and unit labels stay outside it.
		/// </summary>
		protected void CreateExcitationControls()
		{
			ArrayList l = new ArrayList();
			m_LabelExcitationBegin = new LMSLabel();
			m_LabelExcitationBegin.Name = "m_LabelExcitationBegin";
			m_LabelExcitationBegin.Anchor = (AnchorStyles.Left |AnchorStyles.Top);
			m_LabelExcitationBegin.Location = new Point(0, 0);
			m_LabelExcitationBegin.Size = new Size(0,0);
			m_LabelExcitationBegin.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_LabelExcitationBegin.Text = ResObj.Instance.GetString("ID_ModuleLambdaScanLarge_Begin");
			m_TextBoxExcitationBegin = new RALVONOTextBox();
			m_TextBoxExcitationBegin.Name = "m_TextBoxExcitationBegin";
			m_TextBoxExcitationBegin.Anchor = (AnchorStyles.Left |AnchorStyles.Top);
			m_TextBoxExcitationBegin.Location = new Point(0, 0);
			m_TextBoxExcitationBegin.Size = new Size(0,0);
			m_TextBoxExcitationBegin.TextAlign = HorizontalAlignment.Right;
			m_TextBoxExcitationBegin.TextSubmitted += new System.EventHandler(m_TextBoxExcitationBegin_TextSubmitted);
			l.Add(m_TextBoxExcitationBegin);

			m_LabelExcitationBeginUnit = new LMSLabel();
			m_LabelExcitationBeginUnit.Name = "m_LabelExcitationBeginUnit";
			m_LabelExcitationBeginUnit.Anchor = (AnchorStyles.Left |AnchorStyles.Top);
			m_LabelExcitationBeginUnit.Location = new Point(0, 0);
			m_LabelExcitationBeginUnit.Size = new Size(0,0);
			m_LabelExcitationBeginUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_LabelExcitationBeginUnit.Text ="nm";

			m_LabelExcitationEnd = new LMSLabel();
			m_LabelExcitationEnd.Name = "m_LabelExcitationEnd";
			m_LabelExcitationEnd.Anchor = (AnchorStyles.Left |AnchorStyles.Top);
			m_LabelExcitationEnd.Location = new Point(0, 0);
			m_LabelExcitationEnd.Size = new Size(0,0);
			m_LabelExcitationEnd.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_LabelExcitationEnd.Text = ResObj.Instance.GetString("ID_ModuleLambdaScanLarge_End");
			m_TextBoxExcitationEnd = new RALVONOTextBox();
			m_TextBoxExcitationEnd.Name = "m_TextBoxExcitationEnd";
			m_TextBoxExcitationEnd.Anchor = (AnchorStyles.Left |AnchorStyles.Top);
			m_TextBoxExcitationEnd.Location = new Point(0, 0);
			m_TextBoxExcitationEnd.Size = new Size(0,0);
			m_TextBoxExcitationEnd.TextAlign = HorizontalAlignment.Right;
            m_TextBoxExcitationEnd.TextSubmitted += new System.EventHandler(m_TextBoxExcitationEnd_TextSubmitted);
			l.Add(m_TextBoxExcitationEnd);

			m_LabelExcitationEndUnit = new LMSLabel();
			m_LabelExcitationEndUnit.Name = "m_LabelExcitationEndUnit";
			m_LabelExcitationEndUnit.Anchor = (AnchorStyles.Left |AnchorStyles.Top);
			m_LabelExcitationEndUnit.Location = new Point(0, 0);
			m_LabelExcitationEndUnit.Size = new Size(0,0);
			m_LabelExcitationEndUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_LabelExcitationEndUnit.Text ="nm";
			
			m_LabelExcitationTotalRange = new LMSLabel();
			m_LabelExcitationTotalRange.Name = "m_LabelExcitationTotalRange";
			m_LabelExcitationTotalRange.Anchor = (AnchorStyles.Left |AnchorStyles.Top);
			m_LabelExcitationTotalRange.Location = new Point(0, 0);
			m_LabelExcitationTotalRange.Size = new Size(0,0);
			m_LabelExcitationTotalRange.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_LabelExcitationTotalRange.Text = ResObj.Instance.GetString("ID_ModuleLambdaScanLarge_TotalRange");
			// Right-aligned and empty until UpdateExcitationRangeProperties fills it.
			m_LabelExcitationTotalRangeValue = new LMSLabel();
			m_LabelExcitationTotalRangeValue.Name = "m_LabelExcitationTotalRangeValue";
			m_LabelExcitationTotalRangeValue.Anchor = (AnchorStyles.Left |AnchorStyles.Top);
			m_LabelExcitationTotalRangeValue.Location = new Point(0, 0);
			m_LabelExcitationTotalRangeValue.Size = new Size(0,0);
			m_LabelExcitationTotalRangeValue.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			m_LabelExcitationTotalRangeValue.Text = "";
			m_LabelExcitationTotalRangeUnit = new LMSLabel();
			m_LabelExcitationTotalRangeUnit.Name = "m_LabelExcitationTotalRangeUnit";
			m_LabelExcitationTotalRangeUnit.Anchor = (AnchorStyles.Left |AnchorStyles.Top);
			m_LabelExcitationTotalRangeUnit.Location = new Point(0, 0);
			m_LabelExcitationTotalRangeUnit.Size = new Size(0,0);
			m_LabelExcitationTotalRangeUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_LabelExcitationTotalRangeUnit.Text ="nm";

			m_LabelExcitationSteps = new LMSLabel();
			m_LabelExcitationSteps.Name = "m_LabelExcitationSteps";
			m_LabelExcitationSteps.Anchor = (AnchorStyles.Left |AnchorStyles.Top);
			m_LabelExcitationSteps.Location = new Point(0, 0);
			m_LabelExcitationSteps.Size = new Size(0,0);
			m_LabelExcitationSteps.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_LabelExcitationSteps.Text = ResObj.Instance.GetString("ID_ModuleLambdaScanLarge_Steps");
			m_TextBoxExcitationSteps = new RALVONOTextBox();
			m_TextBoxExcitationSteps.Name = "m_TextBoxExcitationSteps";
			m_TextBoxExcitationSteps.Anchor = (AnchorStyles.Left |AnchorStyles.Top);
			m_TextBoxExcitationSteps.Location = new Point(0, 0);
			m_TextBoxExcitationSteps.Size = new Size(0,0);
			m_TextBoxExcitationSteps.TextAlign = HorizontalAlignment.Right;
			m_TextBoxExcitationSteps.TextSubmitted += new System.EventHandler(m_TextBoxExcitationSteps_TextSubmitted);
			l.Add(m_TextBoxExcitationSteps);

			m_LabelExcitationLambdaSteps = new LMSLabel();
			m_LabelExcitationLambdaSteps.Name = "m_LabelExcitationLambdaSteps";
			m_LabelExcitationLambdaSteps.Anchor = (AnchorStyles.Left |AnchorStyles.Top);
			m_LabelExcitationLambdaSteps.Location = new Point(0, 0);
			m_LabelExcitationLambdaSteps.Size = new Size(0,0);
			m_LabelExcitationLambdaSteps.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_LabelExcitationLambdaSteps.Text = ResObj.Instance.GetString("ID_ModuleLambdaScanLarge_Stepsize");
			m_TextBoxExcitationLambdaStepSize = new RALVONOTextBox();
			m_TextBoxExcitationLambdaStepSize.Name = "m_TextBoxExcitationLambdaStepSize";
			m_TextBoxExcitationLambdaStepSize.Anchor = (AnchorStyles.Left |AnchorStyles.Top);
			m_TextBoxExcitationLambdaStepSize.Location = new Point(0, 0);
			m_TextBoxExcitationLambdaStepSize.Size = new Size(0,0);
			m_TextBoxExcitationLambdaStepSize.TextAlign = HorizontalAlignment.Right;
			m_TextBoxExcitationLambdaStepSize.TextSubmitted += new System.EventHandler(m_TextBoxExcitationLambdaStepSize_TextSubmitted);
			l.Add(m_TextBoxExcitationLambdaStepSize);
			m_LabelExcitationLambdaStepsUnit = new LMSLabel();
			m_LabelExcitationLambdaStepsUnit.Name = "m_LabelExcitationLambdaStepsUnit";
			m_LabelExcitationLambdaStepsUnit.Anchor = (AnchorStyles.Left |AnchorStyles.Top);
			m_LabelExcitationLambdaStepsUnit.Location = new Point(0, 0);
			m_LabelExcitationLambdaStepsUnit.Size = new Size(0,0);
			m_LabelExcitationLambdaStepsUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_LabelExcitationLambdaStepsUnit.Text ="nm";
            excitationEnabler = new ScanDependentEnabler(l);
            
            Controls.Add(m_LabelExcitationBegin);
			Controls.Add(m_TextBoxExcitationBegin);
			Controls.Add(m_LabelExcitationBeginUnit);
			Controls.Add(m_LabelExcitationEnd);
			Controls.Add(m_TextBoxExcitationEnd);
			Controls.Add(m_LabelExcitationEndUnit);
			Controls.Add(m_LabelExcitationTotalRange);
			Controls.Add(m_LabelExcitationTotalRangeValue);
			Controls.Add(m_LabelExcitationTotalRangeUnit);
			Controls.Add(m_LabelExcitationSteps);
			Controls.Add(m_TextBoxExcitationSteps);
			Controls.Add(m_LabelExcitationLambdaSteps);
			Controls.Add(m_TextBoxExcitationLambdaStepSize);
			Controls.Add(m_LabelExcitationLambdaStepsUnit);
		}
		/// <summary>
		/// Builds the detection rows in the same pattern. The enabler list holds the five editable
		/// boxes: begin, end, bandwidth, steps and step size. The bandwidth label takes its text
		/// from the PMT range resource.
		/// </summary>
		protected void CreateDetectionControls()
		{
			ArrayList l = new ArrayList();
			m_LabelDetectionBegin = new LMSLabel();
			m_LabelDetectionBegin.Name = "m_LabelDetectionBegin";
			m_LabelDetectionBegin.Anchor = (AnchorStyles.Left |AnchorStyles.Top);
			m_LabelDetectionBegin.Location = new Point(0, 0);
			m_LabelDetectionBegin.Size = new Size(0,0);
			m_LabelDetectionBegin.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_LabelDetectionBegin.Text = ResObj.Instance.GetString("ID_ModuleLambdaScan_Begin");
			m_TextBoxDetectionBegin = new RALVONOTextBox();
			m_TextBoxDetectionBegin.Name = "m_TextBoxDetectionBegin";
			m_TextBoxDetectionBegin.Anchor = (AnchorStyles.Left |AnchorStyles.Top);
			m_TextBoxDetectionBegin.Location = new Point(0, 0);
			m_TextBoxDetectionBegin.Size = new Size(0,0);
			m_TextBoxDetectionBegin.TextAlign = HorizontalAlignment.Right;
			m_TextBoxDetectionBegin.TextSubmitted += new System.EventHandler(m_TextBoxDetectionBegin_TextSubmitted);
			l.Add(m_TextBoxDetectionBegin);
			m_LabelDetectionBeginUnit = new LMSLabel();
			m_LabelDetectionBeginUnit.Name = "m_LabelDetectionBeginUnit";
			m_LabelDetectionBeginUnit.Anchor = (AnchorStyles.Left |AnchorStyles.Top);
			m_LabelDetectionBeginUnit.Location = new Point(0, 0);
			m_LabelDetectionBeginUnit.Size = new Size(0,0);
			m_LabelDetectionBeginUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_LabelDetectionBeginUnit.Text ="nm";

			m_LabelDetectionEnd = new LMSLabel();
			m_LabelDetectionEnd.Name = "m_LabelDetectionEnd";
			m_LabelDetectionEnd.Anchor = (AnchorStyles.Left |AnchorStyles.Top);
			m_LabelDetectionEnd.Location = new Point(0, 0);
			m_LabelDetectionEnd.Size = new Size(0,0);
			m_LabelDetectionEnd.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_LabelDetectionEnd.Text = ResObj.Instance.GetString("ID_ModuleLambdaScan_End");
			m_TextBoxDetectionEnd = new RALVONOTextBox();
			m_TextBoxDetectionEnd.Name = "m_TextBoxDetectionEnd";
			m_TextBoxDetectionEnd.Anchor = (AnchorStyles.Left |AnchorStyles.Top);
			m_TextBoxDetectionEnd.Location = new Point(0, 0);
			m_TextBoxDetectionEnd.Size = new Size(0,0);
			m_TextBoxDetectionEnd.TextAlign = HorizontalAlignment.Right;
			m_TextBoxDetectionEnd.TextSubmitted += new System.EventHandler(m_TextBoxDetectionEnd_TextSubmitted);
			l.Add(m_TextBoxDetectionEnd);
			m_LabelDetectionEndUnit = new LMSLabel();
			m_LabelDetectionEndUnit.Name = "m_LabelDetectionEndUnit";
			m_LabelDetectionEndUnit.Anchor = (AnchorStyles.Left |AnchorStyles.Top);
			m_LabelDetectionEndUnit.Location = new Point(0, 0);
			m_LabelDetectionEndUnit.Size = new Size(0,0);
			m_LabelDetectionEndUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_LabelDetectionEndUnit.Text ="nm";
			
			m_LabelDetectionTotalRange = new LMSLabel();
			m_LabelDetectionTotalRange.Name = "m_LabelDetectionTotalRange";
			m_LabelDetectionTotalRange.Anchor = (AnchorStyles.Left |AnchorStyles.Top);
			m_LabelDetectionTotalRange.Location = new Point(0, 0);
			m_LabelDetectionTotalRange.Size = new Size(0,0);
			m_LabelDetectionTotalRange.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_LabelDetectionTotalRange.Text = ResObj.Instance.GetString("ID_ModuleLambdaScan_TotalRange");
			m_LabelDetectionTotalRangeValue = new LMSLabel();
			m_LabelDetectionTotalRangeValue.Name = "m_LabelDetectionTotalRangeValue";
			m_LabelDetectionTotalRangeValue.Anchor = (AnchorStyles.Left |AnchorStyles.Top);
			m_LabelDetectionTotalRangeValue.Location = new Point(0, 0);
			m_LabelDetectionTotalRangeValue.Size = new Size(0,0);
			m_LabelDetectionTotalRangeValue.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			m_LabelDetectionTotalRangeValue.Text = "";
			m_LabelDetectionTotalRangeUnit = new LMSLabel();
			m_LabelDetectionTotalRangeUnit.Name = "m_LabelDetectionTotalRangeUnit";
			m_LabelDetectionTotalRangeUnit.Anchor = (AnchorStyles.Left |AnchorStyles.Top);
			m_LabelDetectionTotalRangeUnit.Location = new Point(0, 0);
			m_LabelDetectionTotalRangeUnit.Size = new Size(0,0);
			m_LabelDetectionTotalRangeUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_LabelDetectionTotalRangeUnit.Text ="nm";
			
			m_LabelDetectionBandwidth = new LMSLabel();
			m_LabelDetectionBandwidth.Name = "m_LabelDetectionBandwidth";
			m_LabelDetectionBandwidth.Anchor = (AnchorStyles.Left |AnchorStyles.Top);
			m_LabelDetectionBandwidth.Location = new Point(0, 0);
			m_LabelDetectionBandwidth.Size = new Size(0,0);
			m_LabelDetectionBandwidth.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_LabelDetectionBandwidth.Text = ResObj.Instance.GetString("ID_ModuleLambdaScan_PMTRange");
			m_TextBoxDetectionBandwidth = new RALVONOTextBox();
			m_TextBoxDetectionBandwidth.Name = "m_TextBoxDetectionBandwidth";
			m_TextBoxDetectionBandwidth.Anchor = (AnchorStyles.Left |AnchorStyles.Top);
			m_TextBoxDetectionBandwidth.Location = new Point(0, 0);
			m_TextBoxDetectionBandwidth.Size = new Size(0,0);
			m_TextBoxDetectionBandwidth.TextAlign = HorizontalAlignment.Right;
			m_TextBoxDetectionBandwidth.TextSubmitted += new System.EventHandler(m_TextBoxDetectionBandwidth_TextSubmitted);
			l.Add(m_TextBoxDetectionBandwidth);
			m_LabelDetectionBandwidthUnit = new LMSLabel();
			m_LabelDetectionBandwidthUnit.Name = "m_LabelDetectionBandwidthUnit";
			m_LabelDetectionBandwidthUnit.Anchor = (AnchorStyles.Left |AnchorStyles.Top);
			m_LabelDetectionBandwidthUnit.Location = new Point(0, 0);
			m_LabelDetectionBandwidthUnit.Size = new Size(0,0);
			m_LabelDetectionBandwidthUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_LabelDetectionBandwidthUnit.Text ="nm";

			m_LabelDetectionSteps = new LMSLabel();
			m_LabelDetectionSteps.Name = "m_LabelDetectionSteps";
			m_LabelDetectionSteps.Anchor = (AnchorStyles.Left |AnchorStyles.Top);
			m_LabelDetectionSteps.Location = new Point(0, 0);
			m_LabelDetectionSteps.Size = new Size(0,0);
			m_LabelDetectionSteps.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_LabelDetectionSteps.Text = ResObj.Instance.GetString("ID_ModuleLambdaScan_Steps");
			m_TextBoxDetectionSteps = new RALVONOTextBox();
			m_TextBoxDetectionSteps.Name = "m_TextBoxDetectionSteps";
			m_TextBoxDetectionSteps.Anchor = (AnchorStyles.Left |AnchorStyles.Top);
			m_TextBoxDetectionSteps.Location = new Point(0, 0);
			m_TextBoxDetectionSteps.Size = new Size(0,0);
			m_TextBoxDetectionSteps.TextAlign = HorizontalAlignment.Right;
			m_TextBoxDetectionSteps.TextSubmitted += new System.EventHandler(m_TextBoxDetectionSteps_TextSubmitted);
			l.Add(m_TextBoxDetectionSteps);

			m_LabelDetectionLambdaSteps = new LMSLabel();
			m_LabelDetectionLambdaSteps.Name = "m_LabelDetectionLambdaSteps";
			m_LabelDetectionLambdaSteps.Anchor = (AnchorStyles.Left |AnchorStyles.Top);
			m_LabelDetectionLambdaSteps.Location = new Point(0, 0);
			m_LabelDetectionLambdaSteps.Size = new Size(0,0);
			m_LabelDetectionLambdaSteps.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_LabelDetectionLambdaSteps.Text = ResObj.Instance.GetString("ID_ModuleLambdaScan_Stepsize");
            m_LabelDetectionLambdaSteps.Visible = true;
			m_TextBoxDetectionLambdaStepSize = new RALVONOTextBox();
			m_TextBoxDetectionLambdaStepSize.Name = "m_TextBoxDetectionLambdaStepSize";
			m_TextBoxDetectionLambdaStepSize.Anchor = (AnchorStyles.Left |AnchorStyles.Top);
			m_TextBoxDetectionLambdaStepSize.Location = new Point(0, 0);
			m_TextBoxDetectionLambdaStepSize.Size = new Size(0,0);
			m_TextBoxDetectionLambdaStepSize.TextAlign = HorizontalAlignment.Right;
			m_TextBoxDetectionLambdaStepSize.TextSubmitted += new System.EventHandler(m_TextBoxDetectionLambdaStepSize_TextSubmitted);
			l.Add(m_TextBoxDetectionLambdaStepSize);
			m_LabelDetectionLambdaStepsUnit = new LMSLabel();
			m_LabelDetectionLambdaStepsUnit.Name = "m_LabelDetectionLambdaStepsUnit";
			m_LabelDetectionLambdaStepsUnit.Anchor = (AnchorStyles.Left |AnchorStyles.Top);
			m_LabelDetectionLambdaStepsUnit.Location = new Point(0, 0);
			m_LabelDetectionLambdaStepsUnit.Size = new Size(0,0);
			m_LabelDetectionLambdaStepsUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_LabelDetectionLambdaStepsUnit.Text ="nm";
            detectionEnabler = new ScanDependentEnabler(l);

            Controls.Add(m_LabelDetectionBegin);
			Controls.Add(m_TextBoxDetectionBegin);
			Controls.Add(m_LabelDetectionBeginUnit);
			Controls.Add(m_LabelDetectionEnd);
			Controls.Add(m_TextBoxDetectionEnd);
			Controls.Add(m_LabelDetectionEndUnit);
			Controls.Add(m_LabelDetectionTotalRange);
			Controls.Add(m_LabelDetectionTotalRangeValue);
			Controls.Add(m_LabelDetectionTotalRangeUnit);
			Controls.Add(m_LabelDetectionBandwidth);
			Controls.Add(m_TextBoxDetectionBandwidth);
			Controls.Add(m_LabelDetectionBandwidthUnit);
			Controls.Add(m_LabelDetectionSteps);
			Controls.Add(m_TextBoxDetectionSteps);
			Controls.Add(m_LabelDetectionLambdaSteps);
			Controls.Add(m_TextBoxDetectionLambdaStepSize);
			Controls.Add(m_LabelDetectionLambdaStepsUnit);
		}
		/// <summary>
		/// Builds the geometry block: three radio buttons, a twin triangle beside each, and the min
		/// and max gap rows. The enabler list gets the radio buttons, both gap boxes and the max
		/// gap check box, but not the triangles or labels.
		/// </summary>
		protected void CreateGeometryControls()
		{
            ArrayList l = new ArrayList();
			// Tooltip timings are in milliseconds: a tip shows after 300, hides after 5000, and
			// the next one waits 500. ShowAlways lets tips appear even when the parent is not
			// active.
			m_ToolTip = new ToolTip();
			m_ToolTip.AutoPopDelay    = 5000;
			m_ToolTip.InitialDelay    = 300;
			m_ToolTip.ReshowDelay     = 500;
			m_ToolTip.ShowAlways      = true;
			m_ToolTip.Active          = true;
			
			m_LabelScanGeometry = new LMSLabel();
			m_LabelScanGeometry.Name = "m_LabelScanGeometry";
			m_LabelScanGeometry.Anchor = (AnchorStyles.Left |AnchorStyles.Top);
			m_LabelScanGeometry.Location = new Point(0, 0);
			m_LabelScanGeometry.Size = new Size(0,0);
			m_LabelScanGeometry.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_LabelScanGeometry.Text = ResObj.Instance.GetString("ID_ModuleLambdaLambdaScan_DetectionRange");
			m_RadioButtonGeometryRight = new LMSRadioButton();
			m_RadioButtonGeometryRight.Name = "m_RadioButtonGeometryRight";
			m_RadioButtonGeometryRight.Anchor = (AnchorStyles.Left |AnchorStyles.Top);
			m_RadioButtonGeometryRight.Location = new Point(0, 0);
			m_RadioButtonGeometryRight.Size = new Size(0,0);
			m_RadioButtonGeometryRight.Text = "";
			// m_RadioButtonGeometry_Clicked casts these Tag values back, so each button's Tag must
			// stay an ELambdaLambdaRangeGeometry.
			m_RadioButtonGeometryRight.Tag = ELambdaLambdaRangeGeometry.eBehindExcitation;
			m_RadioButtonGeometryRight.Click += new System.EventHandler(this.m_RadioButtonGeometry_Clicked);
			l.Add(m_RadioButtonGeometryRight);
			m_ToolTip.SetToolTip(m_RadioButtonGeometryRight,    ResObj.Instance.GetString("ID_ModuleLambdaLambdaScan_TooltipDetectBehindExcit"));
			m_RadioButtonGeometryLeft = new LMSRadioButton();
			m_RadioButtonGeometryLeft.Name = "m_RadioButtonGeometryLeft";
			m_RadioButtonGeometryLeft.Anchor = (AnchorStyles.Left |AnchorStyles.Top);
			m_RadioButtonGeometryLeft.Location = new Point(0, 0);
			m_RadioButtonGeometryLeft.Size = new Size(0,0);
			m_RadioButtonGeometryLeft.Text = "";
			m_RadioButtonGeometryLeft.Tag = ELambdaLambdaRangeGeometry.eAheadExcitation;
			m_RadioButtonGeometryLeft.Click += new System.EventHandler(this.m_RadioButtonGeometry_Clicked);
			l.Add(m_RadioButtonGeometryLeft);
			m_ToolTip.SetToolTip(m_RadioButtonGeometryLeft,    ResObj.Instance.GetString("ID_ModuleLambdaLambdaScan_TooltipDetectAheadExcit"));
			
			m_RadioButtonGeometrySquare = new LMSRadioButton();
			m_RadioButtonGeometrySquare.Name = "m_RadioButtonGeometrySquare";
			m_RadioButtonGeometrySquare.Anchor = (AnchorStyles.Left |AnchorStyles.Top);
			m_RadioButtonGeometrySquare.Location = new Point(0, 0);
			m_RadioButtonGeometrySquare.Size = new Size(0,0);
			m_RadioButtonGeometrySquare.Text = "";
			m_RadioButtonGeometrySquare.Tag = ELambdaLambdaRangeGeometry.eIndependent;
			m_RadioButtonGeometrySquare.Click += new System.EventHandler(this.m_RadioButtonGeometry_Clicked);
			l.Add(m_RadioButtonGeometrySquare);
			m_ToolTip.SetToolTip(m_RadioButtonGeometrySquare,    ResObj.Instance.GetString("ID_ModuleLambdaLambdaScan_TooltipDetectIndepent"));
            
			// The three triangles differ only in their constructor colours: (transparent, coral
			// red), (coral red, transparent) and (coral red, coral red). Each reuses the tooltip
			// of its radio button.
			m_TwinTriangleRight = new LMSTwinTriangle(Color.Transparent, LMSColor.CoralRed);
            m_TwinTriangleRight.Name = "m_TwinTriangleRight";
            m_TwinTriangleRight.Anchor = (AnchorStyles.Left | AnchorStyles.Top);
            m_TwinTriangleRight.Location = new Point(0, 0);
            m_TwinTriangleRight.Size = new Size(0, 0);
            m_ToolTip.SetToolTip(m_TwinTriangleRight, ResObj.Instance.GetString("ID_ModuleLambdaLambdaScan_TooltipDetectBehindExcit"));
            
			m_TwinTriangleLeft = new LMSTwinTriangle(LMSColor.CoralRed, Color.Transparent);
            m_TwinTriangleLeft.Name = "m_TwinTriangleLeft";
            m_TwinTriangleLeft.Anchor = (AnchorStyles.Left | AnchorStyles.Top);
            m_TwinTriangleLeft.Location = new Point(0, 0);
            m_TwinTriangleLeft.Size = new Size(0, 0);
            m_ToolTip.SetToolTip(m_TwinTriangleLeft, ResObj.Instance.GetString("ID_ModuleLambdaLambdaScan_TooltipDetectAheadExcit"));
            
			m_TwinTriangleSquare = new LMSTwinTriangle(LMSColor.CoralRed, LMSColor.CoralRed);
            m_TwinTriangleSquare.Name = "m_TwinTriangleSquare";
            m_TwinTriangleSquare.Anchor = (AnchorStyles.Left | AnchorStyles.Top);
            m_TwinTriangleSquare.Location = new Point(0, 0);
            m_TwinTriangleSquare.Size = new Size(0, 0);
            m_ToolTip.SetToolTip(m_TwinTriangleSquare, ResObj.Instance.GetString("ID_ModuleLambdaLambdaScan_TooltipDetectIndepent"));
            
            m_LabelMinGapText = new LMSLabel();
			m_LabelMinGapText.Name = "m_LabelMinGapText";
			m_LabelMinGapText.Anchor = (AnchorStyles.Left |AnchorStyles.Top);
			m_LabelMinGapText.Location = new Point(0, 0);
			m_LabelMinGapText.Size = new Size(0,0);
			m_LabelMinGapText.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// The three leading spaces shift the centred text to the right within its 120-pixel
			// label.
			m_LabelMinGapText.Text = "   " + ResObj.Instance.GetString("ID_ModuleLambdaLambdaScan_MinGap");
			m_ToolTip.SetToolTip(m_LabelMinGapText,    ResObj.Instance.GetString("ID_ModuleLambdaLambdaScan_TooltipMinGap"));

			m_TextBoxMinGap = new RALVONOTextBox();
			m_TextBoxMinGap.Name = "m_TextBoxMinGap";
			m_TextBoxMinGap.Anchor = (AnchorStyles.Left |AnchorStyles.Top);
			m_TextBoxMinGap.Location = new Point(0, 0);
			m_TextBoxMinGap.Size = new Size(0,0);
			m_TextBoxMinGap.TextAlign = HorizontalAlignment.Right;
			m_TextBoxMinGap.TextSubmitted += new System.EventHandler(m_TextBoxMinGap_TextSubmitted);
			l.Add(m_TextBoxMinGap);
			m_LabelMinGapUnit = new LMSLabel();
			m_LabelMinGapUnit.Name = "m_LabelMinGapUnit";
			m_LabelMinGapUnit.Anchor = (AnchorStyles.Left |AnchorStyles.Top);
			m_LabelMinGapUnit.Location = new Point(0, 0);
			m_LabelMinGapUnit.Size = new Size(0,0);
			m_LabelMinGapUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_LabelMinGapUnit.Text ="nm";
			// The max gap check box also serves as the label of its row; ResizeControls places
			// that row only while the check box is visible.
			m_CheckBoxMaxGap = new LMSCheckBox();
			m_CheckBoxMaxGap.Name = "m_CheckBoxMaxGap";
			m_CheckBoxMaxGap.Anchor = (AnchorStyles.Left |AnchorStyles.Top);
			m_CheckBoxMaxGap.Location = new Point(0, 0);
			m_CheckBoxMaxGap.Size = new Size(0,0);
			m_CheckBoxMaxGap.Text = ResObj.Instance.GetString("ID_ModuleLambdaLambdaScan_MaxGap");
			m_CheckBoxMaxGap.CheckedChanged += new System.EventHandler(this.m_CheckBoxMaxGap_CheckedChanged);
			l.Add(m_CheckBoxMaxGap);
			m_ToolTip.SetToolTip(m_CheckBoxMaxGap,    ResObj.Instance.GetString("ID_ModuleLambdaLambdaScan_TooltipMaxGap"));
			
            m_TextBoxMaxGap = new RALVONOTextBox();
			m_TextBoxMaxGap.Name = "m_TextBoxMaxGap";
			m_TextBoxMaxGap.Anchor = (AnchorStyles.Left |AnchorStyles.Top);
			m_TextBoxMaxGap.Location = new Point(0, 0);
			m_TextBoxMaxGap.Size = new Size(0,0);
			m_TextBoxMaxGap.TextAlign = HorizontalAlignment.Right;
			m_TextBoxMaxGap.TextSubmitted += new System.EventHandler(m_TextBoxMaxGap_TextSubmitted);
			l.Add(m_TextBoxMaxGap);
			
            m_LabelMaxGapUnit = new LMSLabel();
			m_LabelMaxGapUnit.Name = "m_LabelMaxGapUnit";
			m_LabelMaxGapUnit.Anchor = (AnchorStyles.Left |AnchorStyles.Top);
			m_LabelMaxGapUnit.Location = new Point(0, 0);
			m_LabelMaxGapUnit.Size = new Size(0,0);
			m_LabelMaxGapUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_LabelMaxGapUnit.Text ="nm";
            geometryEnabler = new ScanDependentEnabler(l);

            Controls.Add(m_LabelScanGeometry);
			Controls.Add(m_RadioButtonGeometryRight);
			Controls.Add(m_RadioButtonGeometryLeft);
			Controls.Add(m_RadioButtonGeometrySquare);
			Controls.Add(m_TwinTriangleRight);
			Controls.Add(m_TwinTriangleLeft);
			Controls.Add(m_TwinTriangleSquare);
			Controls.Add(m_LabelMinGapText);
			Controls.Add(m_TextBoxMinGap);
			Controls.Add(m_LabelMinGapUnit);
			Controls.Add(m_CheckBoxMaxGap);
			Controls.Add(m_TextBoxMaxGap);
			Controls.Add(m_LabelMaxGapUnit);
		}
		/// <summary>
		/// Creates the PMT label and an empty toolbar with 22-pixel buttons.
		/// InitPMTSelectionToolBar adds the buttons and sizes the toolbar to match.
		/// </summary>
		protected void CreateChannelToolBar()
		{
			m_LabelPMTSelection = new LMSLabel();
			m_LabelPMTSelection.Name = "m_LabelPMTSelection";
			m_LabelPMTSelection.Anchor = (AnchorStyles.Left |AnchorStyles.Top);
			m_LabelPMTSelection.Location = new Point(0, 0);
			m_LabelPMTSelection.Size = new Size(0,0);
			m_LabelPMTSelection.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_LabelPMTSelection.Text =  ResObj.Instance.GetString("ID_ModuleLambdaScan_PMTSelection");
			
			m_ToolBarPMTSelection = new LMSToolBar();
			m_ToolBarPMTSelection.Name = "m_ToolBarPMTSelection";
			m_ToolBarPMTSelection.ButtonSize = ToolBarBtnSize.Size22;
			m_ToolBarPMTSelection.Font = FontHelper.GetUnivers57Font(9, FontStyle.Bold);
            m_ToolBarPMTSelection.ButtonClick +=new EventHandler(m_ToolBarPMTSelection_ButtonClick);
            enablerPMTSelection = new ScanDependentEnabler(m_ToolBarPMTSelection);

            Controls.Add(m_LabelPMTSelection);
			Controls.Add(m_ToolBarPMTSelection);
		}

		/// <summary>
		/// Rebuilds the combo box from LambdaExcitationLightSourceList, one display name per entry
		/// in array order, then selects the entry whose name matches the current source. A null
		/// list leaves the combo box empty after Clear.
		/// </summary>
		protected void InitLightSourceControls()
		{
			m_ComboBoxLightSource.Items.Clear();
			// The current source is read before the list. If it names a source that is not in the
			// list, no entry is selected.
			int iSel = (int)ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaExcitationLightSource.Get();
			EAotfQualifier eCurrentLightSource = (EAotfQualifier)iSel;

			Array arrLightSources = (Array)ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaExcitationLightSourceList.Get();
			if(arrLightSources != null)
			{
				// Each element is unboxed as int. The selection handler reads the same array by
				// index, so the order of this loop defines the mapping.
				foreach(int iAotf in arrLightSources)
				{
					EAotfQualifier eLightSouce = (EAotfQualifier)iAotf;
					string sNameEntry = GetLightSourceName(eLightSouce);
					m_ComboBoxLightSource.Items.Add(sNameEntry);
				}
			    // The current source is found by display name, not by qualifier. IndexOf returns
			    // the first match, so two qualifiers with the same display name would both select
			    // the first entry.
			    if (m_ComboBoxLightSource.Items.Contains(GetLightSourceName(eCurrentLightSource)))
                {
				    m_ComboBoxLightSource.SelectedIndex = m_ComboBoxLightSource.Items.IndexOf(GetLightSourceName(eCurrentLightSource));
                }
			}
		}
		/// <summary>
		/// Rebuilds the toolbar from DetectorList. Each detector whose IsSPChannel is true gets one
		/// two-state button, numbered in list order, tagged with its EChannel and checked when it
		/// equals the stored SP channel. Example: with three SP detectors where the second matches,
		/// the buttons read 1, 2 and 3, only 2 is checked, and the toolbar becomes 66 by 22 pixels.
		/// A failure while reading the nodes shows a message box and leaves whatever buttons were
		/// already added.
		/// </summary>
		protected void InitPMTSelectionToolBar()
		{
			try
			{
				EChannel selChan = (EChannel)(int)ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaLambdaDetectSPChannel.Get();
				int iBtnCount = 1; //Die Buttonindizes beginnen wiein der GUI bei 1.
				
				// init PMT Buttons
				m_ToolBarPMTSelection.Buttons.Clear();

                // Only detectors flagged as SP channels get a button, and the numbering counts
                // just those, so button 1 is the first SP detector, not the first detector.
                foreach (ServerStateNode_Detector chan in ServerStateNode_Root.Instance.Confocal.DetectorList)
                {
                    if ((bool)chan.IsSPChannel.Get())
                    {
                        EChannel ch = (EChannel)(int)chan.Channel.Get();

                        ToolBarBtn toolBarButton = new ToolBarBtn();
                        toolBarButton.Style = ToolBarBtnStyle.TwoState;
                        toolBarButton.Text = iBtnCount.ToString();
                        toolBarButton.Index = iBtnCount - 1;
                        // The click handler casts this Tag back, so it must stay an EChannel.
                        toolBarButton.Tag = ch;
                        toolBarButton.CheckState = false;
                        if (selChan == ch)
                        {
                            toolBarButton.CheckState = true;
                        }
                        // Inserting at iBtnCount - 1 appends in order, because after Clear that
                        // position always equals the current button count.
                        m_ToolBarPMTSelection.Buttons.Insert(iBtnCount - 1, toolBarButton);
                        iBtnCount++;
                    }
                }
				// Width is 22 pixels per button, matching ButtonSize Size22; with no SP detectors
				// the width is 0.
				m_ToolBarPMTSelection.Size = new Size(m_ToolBarPMTSelection.Buttons.Count * 22, 22);
			}
			catch(Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :" + ex.Message);
				RALVONOMessageBox.Show("Can't initialize toolbar for lambda PMT selection.");
			}
		}
		
		/// <summary>
		/// Copies begin, end and step count into their boxes and shows end minus begin as the total
		/// range; 450 and 650 give 200. This difference is not made absolute, while the detection
		/// range is.
		/// </summary>
		protected void UpdateExcitationRangeProperties()
		{
		  	try
			{
				int iBegin = (int)ServerStateNode_Root.Instance.Confocal.LambdaExcitation.WavelengthBegin.Get();
				int iEnd = (int)ServerStateNode_Root.Instance.Confocal.LambdaExcitation.WavelengthEnd.Get();
				int iSteps = (int)ServerStateNode_Root.Instance.Confocal.LambdaExcitation.StepCount.Get();
				m_TextBoxExcitationBegin.Text = iBegin.ToString();
				m_TextBoxExcitationEnd.Text = iEnd.ToString();
				m_TextBoxExcitationSteps.Text = iSteps.ToString();
				int iRange = iEnd - iBegin;
				m_LabelExcitationTotalRangeValue.Text = iRange.ToString();
			}
			catch(Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :" + ex.Message);
				RALVONOMessageBox.Show("Can't initialize lambda scan range properties.");
			}
		}
		
		/// <summary>
		/// Fills the detection boxes rounded to one decimal and shows the absolute difference as
		/// the total range. Example: begin 500.04 and end 649.96 display as 500 and 650, and the
		/// total range 149.92 shows as 149.9.
		/// </summary>
		protected void UpdateDetectionRangeProperties()
		{
		  	try
			{
                double dDect1 = (double)ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaLambdaDetectBegin.Get();
				double dDect2 = (double)ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaLambdaDetectEnd.Get();
				double dBand = (double)ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaLambdaDetectBandWidth.Get();
				int nSteps = (int)ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaLambdaDetectNoOfSteps.Get();
     			m_TextBoxDetectionBegin.Text = Math.Round(dDect1, 1).ToString();
				m_TextBoxDetectionEnd.Text = Math.Round(dDect2, 1).ToString();
				m_TextBoxDetectionBandwidth.Text = Math.Round(dBand, 1).ToString();
				m_TextBoxDetectionSteps.Text = nSteps.ToString();
				double dRange = Math.Abs(dDect2 - dDect1);
				m_LabelDetectionTotalRangeValue.Text = Math.Round(dRange, 1).ToString();
			}
			catch(Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :" + ex.Message);
				RALVONOMessageBox.Show("Can't initialize lambda scan range properties.");
			}
		}
		/// <summary>
		/// Shows the excitation step size as an integer; any failure reading the node opens a
		/// message box.
		/// </summary>
		private void UpdateExcitationLambdaStepSize()
		{
			try
			{
				int iSize = (int)ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaStepSize.Get();
				m_TextBoxExcitationLambdaStepSize.Text = iSize.ToString();
			}
			catch(Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :" + ex.Message);
				RALVONOMessageBox.Show("Can't initialize excitation lambda step size.");
			}
		}
		/// <summary>
		/// Rounds the detection step size to two decimals for display, one more than the other
		/// detection fields.
		/// </summary>
		private void UpdateDetectionLambdaStepSize()
		{
			try
			{
				double dSize = (double)ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaLambdaDetectStepSize.Get();
				dSize = Math.Round(dSize, 2);
				m_TextBoxDetectionLambdaStepSize.Text = dSize.ToString();
			}
			catch(Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :" + ex.Message);
				RALVONOMessageBox.Show("Can't initialize detection lambda step size.");
			}
		}

		/// <summary>
		/// Called at the end of every observer notification, so a failure reading the counter opens
		/// a message box on each notification.
		/// </summary>
		protected void UpdateImageCounter()
		{
		  	try
			{
				int iImageCounter = (int)ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaLambdaImageCounter.Get();
				m_LabelImageCounter.Text = iImageCounter.ToString();
			}
			catch(Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :" + ex.Message);
				RALVONOMessageBox.Show("Can't initialize lambda-excitation lambda-emission scan properties.");
			}
		}

		/// <summary>
		/// Writes the stored min and max gap values (rounded to one decimal), the max gap flag and
		/// the geometry selection into the controls. The gap controls are written even while
		/// hidden, so they are correct when the advanced block is shown. A geometry value outside
		/// the three cases leaves the radio buttons as they were. There is no try block here, so a
		/// failed node read propagates to the caller.
		/// </summary>
		private void UpdateScanGeometryProperties()
		{
			ELambdaLambdaRangeGeometry rangeGeometry = (ELambdaLambdaRangeGeometry)ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaLambdaDetectionRangeGeometry.Get();
			bool bUseMaxGap = (bool)ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaLambdaUseMaxGapExctToDetct.Get();
			double dMinGap = (double)ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaLambdaMinGapExctToDetct.Get();
			double dMaxGap = (double)ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaLambdaMaxGapExctToDetct.Get();

			m_TextBoxMinGap.Text = Math.Round(dMinGap, 1).ToString();
			m_CheckBoxMaxGap.Checked = bUseMaxGap;
			m_TextBoxMaxGap.Text = Math.Round(dMaxGap, 1).ToString();
            switch(rangeGeometry)
            {
				case ELambdaLambdaRangeGeometry.eBehindExcitation: m_RadioButtonGeometryRight.Checked = true; 
					break;
				case ELambdaLambdaRangeGeometry.eAheadExcitation:m_RadioButtonGeometryLeft.Checked = true;
					break;
				case ELambdaLambdaRangeGeometry.eIndependent:m_RadioButtonGeometrySquare.Checked = true;
					break;
			}
		}

		/// <summary>
		/// Display names for the combo box. Three qualifiers get short fixed names, and every other
		/// qualifier uses its enum name. Filling the combo box and finding the current selection
		/// both go through this method.
		/// </summary>
		private string GetLightSourceName(EAotfQualifier eLightSouce)
		{
			string sName					= "";
			switch(eLightSouce)
			{
				case EAotfQualifier.eMP:   sName = "MP";
					break;
				case EAotfQualifier.eMP2:  sName = "MP2";
					break;
				case EAotfQualifier.eSupercontinuumVisible:  sName = "WLL";
					break;
				// Enum ToString gives the member name, or the number when the value has no named
				// member.
				default:                                sName = eLightSouce.ToString();
					break;
			}
			return sName;
		}

        /// <summary>
        /// Positions every control from fixed pixel sizes, moving down the panel with iTop. Rows
        /// are 20 high, with 2 pixels between rows and 10 between sections. Each row is a 120-wide
        /// label starting at x 30, a 75-wide value 5 pixels to its right, and a 25-wide unit. With
        /// these values the light source row is at 25, the excitation rows run from 85 to 173 and
        /// the detection rows from 203 to 313, which puts the advanced check box at 343.
        /// </summary>
        private void ResizeControls()
        {
            // m_bDoAnimation is inherited; while it is true, no control moves and the height is
            // left alone.
            if (m_bDoAnimation == false)
            {
                int iLabWidth = 120;
                int iLabHeih = 20;
                int iLabWidth2 = 75;
                int iCtrlHeih = 25;
                int iLeft1 = 30;
  
                int iTop = 25;
                int iDis = 5;
                int iSep1 = 2;
                int iSep2 = 20;
                int iSep3 = 2;
                int iFixUpDown = 10;

                // The label sits 2 pixels lower than the combo box at 25. The combo box starts at
                // 155, which is the label's right edge plus 5.
                m_LabelBandWidthLightSource.Location = new Point(iLeft1, iTop + 2); 
                m_LabelBandWidthLightSource.Size = new Size(iLabWidth, iLabHeih);
                m_ComboBoxLightSource.Location = new Point(m_LabelBandWidthLightSource.Right + iDis, iTop);
                m_ComboBoxLightSource.Size = new Size(110, 23);
                iTop = iTop + iLabHeih + iFixUpDown;
                m_LinkLabelGraphicalDefinition.Location = new Point(iLeft1, iTop + 4);
                // The link spans from the label's left edge to the combo box's right edge: 265
                // minus 30 gives 235 pixels, with height 16.
                m_LinkLabelGraphicalDefinition.Size = new Size(m_ComboBoxLightSource.Right - m_LabelBandWidthLightSource.Left, iLabHeih - 4);
                iTop = iTop + iLabHeih + iFixUpDown;
                
                m_LabelExcitationBegin.Location = new Point(iLeft1, iTop); 
                m_LabelExcitationBegin.Size = new Size(iLabWidth, iLabHeih);
                m_TextBoxExcitationBegin.Location = new Point(m_LabelExcitationBegin.Right + iDis, iTop);
                m_TextBoxExcitationBegin.Size = new Size(iLabWidth2, iLabHeih);
                m_LabelExcitationBeginUnit.Location = new Point(m_TextBoxExcitationBegin.Right + iDis, iTop); 
                m_LabelExcitationBeginUnit.Size = new Size(iCtrlHeih, iLabHeih);
                iTop = iTop + iLabHeih + iSep3;

                m_LabelExcitationEnd.Location = new Point(iLeft1, iTop); 
                m_LabelExcitationEnd.Size = new Size(iLabWidth, iLabHeih);
                m_TextBoxExcitationEnd.Location = new Point(m_LabelExcitationEnd.Right + iDis, iTop);
                m_TextBoxExcitationEnd.Size = new Size(iLabWidth2, iLabHeih);
                m_LabelExcitationEndUnit.Location = new Point(m_TextBoxExcitationEnd.Right + iDis, iTop); 
                m_LabelExcitationEndUnit.Size = new Size(iCtrlHeih, iLabHeih);
                iTop = iTop + iLabHeih + iSep3;
                
                m_LabelExcitationTotalRange.Location = new Point(iLeft1, iTop); 
                m_LabelExcitationTotalRange.Size = new Size(iLabWidth, iLabHeih);
                m_LabelExcitationTotalRangeValue.Location = new Point(m_LabelExcitationTotalRange.Right + iDis, iTop);
                m_LabelExcitationTotalRangeValue.Size = new Size(iLabWidth2, iLabHeih);
                // The total range unit is aligned on the end text box's right edge. That puts it
                // in the same column as the other unit labels, because the value label has the
                // same left edge and width as the text boxes.
                m_LabelExcitationTotalRangeUnit.Location = new Point(m_TextBoxExcitationEnd.Right + iDis, iTop); 
                m_LabelExcitationTotalRangeUnit.Size = new Size(iCtrlHeih, iLabHeih);
                iTop = iTop + iLabHeih + iSep3;
                
                m_LabelExcitationSteps.Location = new Point(iLeft1, iTop); 
                m_LabelExcitationSteps.Size = new Size(iLabWidth, iLabHeih);
                m_TextBoxExcitationSteps.Location = new Point(m_LabelExcitationSteps.Right + iDis, iTop);
                m_TextBoxExcitationSteps.Size = new Size(iLabWidth2, iLabHeih);
                iTop = iTop + iLabHeih + iSep3;
                
                m_LabelExcitationLambdaSteps.Location = new Point(iLeft1, iTop); 
                m_LabelExcitationLambdaSteps.Size = new Size(iLabWidth, iLabHeih);
                m_TextBoxExcitationLambdaStepSize.Location = new Point(m_LabelExcitationLambdaSteps.Right + iDis, iTop);
                m_TextBoxExcitationLambdaStepSize.Size = new Size(iLabWidth2, iLabHeih);
                m_LabelExcitationLambdaStepsUnit.Location = new Point(m_TextBoxExcitationLambdaStepSize.Right + iDis, iTop); 
                m_LabelExcitationLambdaStepsUnit.Size = new Size(iCtrlHeih, iLabHeih);
                iTop = iTop + iLabHeih + iFixUpDown;

                m_LabelDetectionBegin.Location = new Point(iLeft1, iTop); 
                m_LabelDetectionBegin.Size = new Size(iLabWidth, iLabHeih);
                m_TextBoxDetectionBegin.Location = new Point(m_LabelDetectionBegin.Right + iDis, iTop);
                m_TextBoxDetectionBegin.Size = new Size(iLabWidth2, iLabHeih);
                m_LabelDetectionBeginUnit.Location = new Point(m_TextBoxDetectionBegin.Right + iDis, iTop); 
                m_LabelDetectionBeginUnit.Size = new Size(iCtrlHeih, iLabHeih);
                iTop = iTop + iLabHeih + iSep3;
                
                m_LabelDetectionEnd.Location = new Point(iLeft1, iTop); 
                m_LabelDetectionEnd.Size = new Size(iLabWidth, iLabHeih);
                m_TextBoxDetectionEnd.Location = new Point(m_LabelDetectionEnd.Right + iDis, iTop);
                m_TextBoxDetectionEnd.Size = new Size(iLabWidth2, iLabHeih);
                m_LabelDetectionEndUnit.Location = new Point(m_TextBoxDetectionEnd.Right + iDis, iTop); 
                m_LabelDetectionEndUnit.Size = new Size(iCtrlHeih, iLabHeih);
                iTop = iTop + iLabHeih + iSep3;
                
                m_LabelDetectionTotalRange.Location = new Point(iLeft1, iTop); 
                m_LabelDetectionTotalRange.Size = new Size(iLabWidth, iLabHeih);
                m_LabelDetectionTotalRangeValue.Location = new Point(m_LabelDetectionTotalRange.Right + iDis, iTop);
                m_LabelDetectionTotalRangeValue.Size = new Size(iLabWidth2, iLabHeih);
                m_LabelDetectionTotalRangeUnit.Location = new Point(m_TextBoxDetectionEnd.Right + iDis, iTop); 
                m_LabelDetectionTotalRangeUnit.Size = new Size(iCtrlHeih, iLabHeih);
                iTop = iTop + iLabHeih + iSep3;
                
                m_LabelDetectionBandwidth.Location = new Point(iLeft1, iTop); 
                m_LabelDetectionBandwidth.Size = new Size(iLabWidth, iLabHeih);
                m_TextBoxDetectionBandwidth.Location = new Point(m_LabelDetectionBandwidth.Right + iDis, iTop);
                m_TextBoxDetectionBandwidth.Size = new Size(iLabWidth2, iLabHeih);
                m_LabelDetectionBandwidthUnit.Location = new Point(m_TextBoxDetectionBandwidth.Right + iDis, iTop); 
                m_LabelDetectionBandwidthUnit.Size = new Size(iCtrlHeih, iLabHeih);
                iTop = iTop + iLabHeih + iSep3;
                
                m_LabelDetectionSteps.Location = new Point(iLeft1, iTop); 
                m_LabelDetectionSteps.Size = new Size(iLabWidth, iLabHeih);
                m_TextBoxDetectionSteps.Location = new Point(m_LabelDetectionSteps.Right + iDis, iTop);
                m_TextBoxDetectionSteps.Size = new Size(iLabWidth2, iLabHeih);
                iTop = iTop + iLabHeih + iSep3;
                
                m_LabelDetectionLambdaSteps.Location = new Point(iLeft1, iTop); 
                m_LabelDetectionLambdaSteps.Size = new Size(iLabWidth, iLabHeih);
                m_TextBoxDetectionLambdaStepSize.Location = new Point(m_LabelDetectionLambdaSteps.Right + iDis, iTop);
                m_TextBoxDetectionLambdaStepSize.Size = new Size(iLabWidth2, iLabHeih);
                m_LabelDetectionLambdaStepsUnit.Location = new Point(m_TextBoxDetectionLambdaStepSize.Right + iDis, iTop); 
                m_LabelDetectionLambdaStepsUnit.Size = new Size(iCtrlHeih, iLabHeih);
                iTop = iTop + iLabHeih + iFixUpDown;

                m_CheckBoxUseAdvancedSettings.Location = new Point(iLeft1, iTop); 
                m_CheckBoxUseAdvancedSettings.Size = new Size(150, iLabHeih);
                
                // Visibility rules: the geometry rows follow the advanced check box. The min gap
                // row also needs a geometry other than the independent (square) one. The max gap
                // box and its unit additionally need the max gap check box checked.
                m_LabelScanGeometry.Visible = m_CheckBoxUseAdvancedSettings.Checked;
                m_RadioButtonGeometryRight.Visible = m_CheckBoxUseAdvancedSettings.Checked;
                m_TwinTriangleRight.Visible = m_CheckBoxUseAdvancedSettings.Checked;
                m_RadioButtonGeometryLeft.Visible = m_CheckBoxUseAdvancedSettings.Checked;
                m_TwinTriangleLeft.Visible = m_CheckBoxUseAdvancedSettings.Checked;
                m_RadioButtonGeometrySquare.Visible = m_CheckBoxUseAdvancedSettings.Checked;
                m_TwinTriangleSquare.Visible = m_CheckBoxUseAdvancedSettings.Checked;
                m_LabelMinGapText.Visible = m_CheckBoxUseAdvancedSettings.Checked && !m_RadioButtonGeometrySquare.Checked;
                m_TextBoxMinGap.Visible = m_CheckBoxUseAdvancedSettings.Checked && !m_RadioButtonGeometrySquare.Checked;
                m_LabelMinGapUnit.Visible = m_CheckBoxUseAdvancedSettings.Checked && !m_RadioButtonGeometrySquare.Checked;
                m_CheckBoxMaxGap.Visible = m_CheckBoxUseAdvancedSettings.Checked && !m_RadioButtonGeometrySquare.Checked;
                m_TextBoxMaxGap.Visible = m_CheckBoxUseAdvancedSettings.Checked && !m_RadioButtonGeometrySquare.Checked && m_CheckBoxMaxGap.Checked; 
				m_LabelMaxGapUnit.Visible = m_CheckBoxUseAdvancedSettings.Checked && !m_RadioButtonGeometrySquare.Checked && m_CheckBoxMaxGap.Checked;
                // Example with advanced settings on, a geometry other than the independent one and
                // max gap checked: the geometry label lands at 365, the radio row at 387, the min
                // gap row at 422 (387 plus triangle height 25 plus 10) and the max gap row at 444.
                // In the independent geometry both gap rows are skipped and iTop only moves 10, to
                // 397.
                if (m_CheckBoxUseAdvancedSettings.Checked)
                {
                    iTop = iTop + iLabHeih + iSep3;
                    m_LabelScanGeometry.Location = new Point(iLeft1, iTop);
                    m_LabelScanGeometry.Size = new Size(150, iLabHeih);

                    iTop = iTop + iLabHeih + iSep3;
                    m_RadioButtonGeometryRight.Location = new Point(iLeft1, iTop);
                    m_RadioButtonGeometryRight.Size = new Size(iCtrlHeih, iLabHeih);
                    m_TwinTriangleRight.Location = new Point(m_RadioButtonGeometryRight.Right + iSep1, iTop);
                    m_TwinTriangleRight.Size = new Size(35, 25);
                    // Radio buttons are 25 wide and triangles 35 wide, with 2 pixels between a
                    // button and its triangle and 20 between pairs. This gives x positions 30, 57,
                    // 112, 139, 194 and 221.
                    m_RadioButtonGeometryLeft.Location = new Point(m_TwinTriangleRight.Right + iSep2, iTop);
                    m_RadioButtonGeometryLeft.Size = new Size(iCtrlHeih, iLabHeih);
                    m_TwinTriangleLeft.Location = new Point(m_RadioButtonGeometryLeft.Right + iSep1, iTop);
                    m_TwinTriangleLeft.Size = new Size(35, 25);
                    m_RadioButtonGeometrySquare.Location = new Point(m_TwinTriangleLeft.Right + iSep2, iTop);
                    m_RadioButtonGeometrySquare.Size = new Size(iCtrlHeih, iLabHeih);
                    m_TwinTriangleSquare.Location = new Point(m_RadioButtonGeometrySquare.Right + iSep1, iTop);
                    m_TwinTriangleSquare.Size = new Size(35, 25);
                    if (m_LabelMinGapText.Visible)
                    {
                        iTop = iTop + m_TwinTriangleRight.Size.Height + iFixUpDown;
                        m_LabelMinGapText.Location = new Point(iLeft1, iTop);
                        m_LabelMinGapText.Size = new Size(iLabWidth, iLabHeih);
                        m_TextBoxMinGap.Location = new Point(m_LabelMinGapText.Right + iDis, iTop);
                        m_TextBoxMinGap.Size = new Size(iLabWidth2, iLabHeih);
                        m_LabelMinGapUnit.Location = new Point(m_TextBoxMinGap.Right + iDis, iTop);
                        m_LabelMinGapUnit.Size = new Size(iCtrlHeih, iLabHeih);
                    }
                    else
                    {
                        iTop += iFixUpDown;
                    }
                    if (m_CheckBoxMaxGap.Visible)
                    {
                        iTop = iTop + iLabHeih + iSep3;
                        m_CheckBoxMaxGap.Location = new Point(iLeft1, iTop);
                        m_CheckBoxMaxGap.Size = new Size(iLabWidth, iLabHeih);
                        m_TextBoxMaxGap.Location = new Point(m_CheckBoxMaxGap.Right + iDis, iTop);
                        m_TextBoxMaxGap.Size = new Size(iLabWidth2, iLabHeih);
                        m_LabelMaxGapUnit.Location = new Point(m_TextBoxMaxGap.Right + iDis, iTop);
                        m_LabelMaxGapUnit.Size = new Size(iCtrlHeih, iLabHeih);
                    }
                }
                // The PMT row comes 30 below the last placed row: at 373 with advanced settings
                // off, at 474 with both gap rows shown, and at 427 in the independent geometry.
                // The toolbar lines up with the value column at 155, to the right of the light
                // source label.
                iTop = iTop + iLabHeih + iFixUpDown;
                m_LabelPMTSelection.Location = new Point(iLeft1, iTop);
                m_LabelPMTSelection.Size = new Size(80, 20);
                m_ToolBarPMTSelection.Location = new Point(m_LabelBandWidthLightSource.Right + iDis, iTop);

                // The image count row is the last one, and its bottom plus 10 is the height the
                // panel needs; with advanced settings off that is 395 plus 20 plus 10, or 425.
                iTop = iTop + iLabHeih + iSep3;
                m_LabelImageCount.Location = new Point(iLeft1, iTop); 
                m_LabelImageCount.Size = new Size(iLabWidth, iLabHeih);
                m_LabelImageCounter.Location = new Point(m_LabelImageCount.Right + iDis, iTop);
                m_LabelImageCounter.Size = new Size(iLabWidth2, iLabHeih);
                
                // The height changes only when the panel is docked right and the value differs, so
                // the size event is sent once per real change rather than on every layout pass.
                if (base.Height != m_LabelImageCount.Bottom + iFixUpDown && base.PanelState == ControlPanelState.DockedRight)
                {
                    base.Height = m_LabelImageCount.Bottom + iFixUpDown;
                    base.SendSizeChangedEvent();
                }
            }
        }
    }
}
