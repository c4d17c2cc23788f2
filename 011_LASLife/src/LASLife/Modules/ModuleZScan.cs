/*
 * Runs the Z-stack panel: a WinForms control panel that shows acquisition values from a server
 * state tree in a ZStackControl, radio buttons, text boxes and labels, and writes the user's edits
 * back to that tree. One observer is registered on the nodes the panel shows. Its update handler
 * checks which nodes changed and calls the matching refresh routine, and it always ends by
 * refreshing the travel-range label. A user action sets a node and then calls m_Observer.Update,
 * so the new value comes back through that same handler. The server holds positions in meters; the
 * control shows them multiplied by m_MeterFactor, so 0.00125 appears as 1250.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections;
using System.Threading;
using System.Windows.Forms;

using SoftwarePatterns;
using HWServerConnection;
using BRABETIX;
using VelmeTro.SubControls;
using VelmeTro.General;
using VelmeTro.GUI;
using LASLife.Controls;

namespace LASLife.Modules
{
	/// <summary>
	/// Module 'Z-Scan'.
	/// </summary>
	public class ModuleZScan : LMSControlPanel
	{
		// enums ====================================
		public enum EStepMode { eConstantNrSteps, eOptimized, eConstantStepSize };

		// members ==================================
		private SoftwarePatterns.IObserver m_Observer;

		// controls
		private LMSComboBox m_ComboBoxZMovement;
		/// <summary>
		/// Opens the plane context menu (CreatePlaneContextMenu). ShowFocusPlane and ShowAFPlane
		/// keep it checked while either plane is shown.
		/// </summary>
		private RALVONOPushButton m_ButtonFocus;
		/// <summary>
		/// Opens the move-to context menu. UpdateGotoButton enables it only when there is at least
		/// one target: an edge, the plane or the focus plane.
		/// </summary>
		private LMSButton m_ButtonGoTo;

		// series Acquisition
		private ZStackControl m_ZStackControl;
		/// <summary>
		/// The three step-mode radio buttons each carry an EStepMode in Tag, and OnSectionsChanged
		/// switches on that value, so changing a Tag changes what the button writes to the server.
		/// </summary>
		private LMSRadioButton m_RButtonSteps;
		private LMSRadioButton m_RButtonOptimized;
		private LMSRadioButton m_RButtonStepSizeConstant;
		private LMSLabel m_LabelNoOfSteps;
		private LMSLabel m_LabelZStep;
		private LMSLabel m_LabelOptimized;
		/// <summary>
		/// Number-of-steps and step-size inputs; both are disabled while the system-optimized
		/// calculation is on.
		/// </summary>
		private RALVONOTextBox m_TextBoxNoOfSteps;
		private RALVONOTextBox m_TextBoxZStep;
		private LMSLabel m_LabelStepSizeUnit;
		/// <summary>
		/// The Z-volume value label shows GetZVolume rounded to three decimals, and its background
		/// colour tells whether the volume is above zero.
		/// </summary>
		private LMSLabel m_LabelZVolume;
		private LMSLabel m_LabelZVolumeValue;
		private LMSLabel m_LabelZVolumeUnit;
		/// <summary>
		/// The travel-range value label is filled only by UpdateTravelRange, from the absolute
		/// difference of the server's Z limits.
		/// </summary>
		private LMSLabel m_LabelTravelRange;
		private LMSLabel m_LabelTravelRangeUnit;
		private LMSLabel m_LabelTravelRangeValue;
		/// <summary>
		/// Link that opens the intensity compensation dialog. It is visible only when the server
		/// reports compensation as possible and is disabled while the dialog flag is set.
		/// </summary>
		private LMSLinkLabel m_LinkLabelCompensation;

        /// <summary>
        /// Shared tooltip. CreateToolTip must run before CreateStateAndInputControls, because the
        /// compensation link registers its tooltip text on it.
        /// </summary>
        private System.Windows.Forms.ToolTip m_ToolTip;
		
		// format string
		private string m_TextFormat = "{0:0.##}";
		
		// internal members
        protected Bitmap m_Bitmap_Chain;
		// Convert from 'meter' to 'µm'
		protected double m_MeterFactor = (double)1e+6;

        // direction of Z Stack
		protected ZStackDirection m_eZStackDirection;

		// enablers
		private ScanDependentEnabler m_EnablerZMovement;
		/// <summary>
		/// Each of these enablers wraps one input control at creation. Only the constructor of
		/// ScanDependentEnabler is called here.
		/// </summary>
		private ScanDependentEnabler m_EnablerNoOfSteps;
		private ScanDependentEnabler m_EnablerZStep;
		private ScanDependentEnabler m_EnablerSteps;
		private ScanDependentEnabler m_EnablerOptimized;
		private ScanDependentEnabler m_EnablerStepSizeConstant;

        /// <summary>
        ///ModuleZScan
        /// </summary>
        public ModuleZScan()
		{
			// The observer is created and its handler attached before any node is registered, so
			// every registered node reports to OnUpdateObserver.
			m_Observer = SubjectManager.CreateObserver("ModuleZScan");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);

			// register
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ZPositionMode);
			// These Z position, limit and unit nodes feed InitSeriesControls, UpdateSeriesControls
			// and UpdateTravelRange when they change.
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ZPosition);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ZPositionMax);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ZPositionMin);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ZPositionUnit);
			// The wide-range threshold nodes are handled as one group by UpdateThreshold.
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.IsZWideThresholdPossible);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ZWideUpperThreshold);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ZWideLowerThreshold);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.IsZWideLowerThreshold);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.IsZWideUpperThreshold);
			// The stack begin/end values and flags feed UpdateSeriesControls, which skips the
			// update while the stack control is being dragged.
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ZStackInfo.BeginValue);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ZStackInfo.EndValue);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ZStackInfo.IsBeginSet);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ZStackInfo.IsBidirectional);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ZStackInfo.IsEndSet);
			// SectionsCount and StepSize trigger UpdateStepSize; StepSizeConstant and
			// UseSystemOptimizedCalculation trigger UpdateSectionsControls.
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ZStackInfo.SectionsCount);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ZStackInfo.StepSize);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ZStackInfo.StepSizeUnit);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ZStackInfo.UseSystemOptimizedCalculation);
            // A change of the active scan mode switches the panel between Z and Y direction
            // through CheckScanMode.
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ActiveScanMode);
			// A new mode list rebuilds the combo box and its index-to-mode table.
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ZUseModeList);
            // This node lives under the confocal branch, not the acquire branch, and only toggles
            // the compensation link's visibility.
            m_Observer.Register(ServerStateNode_Root.Instance.Confocal.StackIntensityCompensation.CanDo);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ZStackInfo.StepSizeConstant);
			// The plane position and the focus-plane (AF) position are kept apart:
			// FocusPosition/IsFocus go to GetPlanePosition, and AFPlanePosition/IsAFPlanePosition
			// go to GetFocusPlanePosition.
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ZStackInfo.FocusPosition);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ZStackInfo.IsFocus);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ZStackInfo.AFPlanePosition);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ZStackInfo.IsAFPlanePosition);
			// A GUI-side subject rather than a server node; it keeps the compensation link
			// disabled while the dialog is open.
			m_Observer.Register( GUISubject.GUISubjectNode.Instance.ZCompensationDialogVisible );

			// The order matters. InitModule loads the bitmap and the base caption. CreateControls
			// builds every control and fills it from the server. SetModuleCaption reads text boxes
			// and labels that now exist. CheckScanMode sets labels and the stack direction.
			// ResizeControls lays everything out last.
			InitModule();
			CreateControls();							
			SetModuleCaption();
			CheckScanMode();
			ResizeControls();
		}

		/// <summary>
		/// Dispose
		/// </summary>
		protected override void Dispose(bool disposing)
        {
            // The observer is released before the base class disposes the child controls.
            if (m_Observer != null)
                m_Observer.Dispose();
 
			base.Dispose(disposing);
		}

		/// <summary>
		/// OnUpdateObserver
		/// </summary>
		private void OnUpdateObserver(object sender, EventArgs e)
		{
			// Each block below tests only its own nodes, so one update that changes several nodes
			// runs several refresh routines in this order.
			if( m_Observer.HasEntryChanged( ServerStateNode_Root.Instance.Confocal.StackIntensityCompensation.CanDo ) )
			{
				// The node value is cast straight to bool; a non-bool value would throw here.
				m_LinkLabelCompensation.Visible = (bool)ServerStateNode_Root.Instance.Confocal.StackIntensityCompensation.CanDo.Get();
			}

			// A mode change first reselects the combo entry and then rebuilds the whole series
			// display. Range scaling and threshold visibility both depend on the mode.
			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ZPositionMode))
			{
				UpdateComboZPositionMode();
				InitSeriesControls();
			}

			// Changed limits or unit need the full InitSeriesControls, because Minimum and Maximum
			// of the stack control are derived from both limits together.
			if (
				m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ZPositionMax) ||
				m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ZPositionMin) ||
				m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ZPositionUnit)
				)
			{
				InitSeriesControls();
			}

			// Plane position and plane flag are always read together by GetPlanePosition, so a
			// change to either one refreshes both.
			if (
				m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ZStackInfo.FocusPosition) ||
				m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ZStackInfo.IsFocus)
				)
			{
				GetPlanePosition();
			}

			// Same pairing for the focus plane.
			if (
				m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ZStackInfo.AFPlanePosition) ||
				m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ZStackInfo.IsAFPlanePosition)
				)
			{
				GetFocusPlanePosition();
			}

			// A step-mode switch resets radio buttons and text-box enabling, then refreshes the
			// series values.
			if( 
				m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ZStackInfo.StepSizeConstant) ||
				m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ZStackInfo.UseSystemOptimizedCalculation)
				)
			{
				UpdateSectionsControls();
			}

			// Steps or step size changed on the server: only the text boxes, step marks and Z
			// volume are refreshed.
			if (
				m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ZStackInfo.StepSize) ||
				m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ZStackInfo.SectionsCount)
				)
			{
				UpdateStepSize();
			}

			// Any one of the five threshold nodes changing refreshes both threshold markers.
			if (
				m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.IsZWideThresholdPossible) ||
				m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ZWideUpperThreshold) ||
				m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ZWideLowerThreshold) ||
				m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.IsZWideLowerThreshold) ||
				m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.IsZWideUpperThreshold)
				)
			{
				UpdateThreshold();
			}

			// Position and edge changes are ignored while the user drags in the stack control.
			// Otherwise the server values would overwrite the positions being dragged.
			if (
				m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ZPosition) ||
				m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ZStackInfo.BeginValue) ||
				m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ZStackInfo.EndValue) ||
				m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ZStackInfo.IsBeginSet) ||
				m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ZStackInfo.IsEndSet) ||
				m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ZStackInfo.IsBidirectional)
				)
			{
				// Dragging is read at event time, so the display resynchronises on the next update
				// after the drag ends.
				if( !m_ZStackControl.Dragging )
					UpdateSeriesControls();
			}

			// Scan mode decides whether labels and direction read Z or Y.
			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ActiveScanMode))
			{
				CheckScanMode();
			}

			// A new list of modes needs a full rebuild of the combo entries and the Tag table, not
			// just a new selection.
			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ZUseModeList))
			{
				InitComboZPositionMode();
            }

			// Inverse of the dialog flag: open dialog means link disabled.
			// m_LinkLabelCompensation_Click sets the same flag.
			if( m_Observer.HasEntryChanged( GUISubject.GUISubjectNode.Instance.ZCompensationDialogVisible ) )
			{
				m_LinkLabelCompensation.Enabled = 
					!GUISubject.GUISubjectNode.Instance.ZCompensationDialogVisible.Value;
            }

            // The travel range is recomputed on every observer update, whatever changed.
            UpdateTravelRange();
		}

		/// <summary>
		/// Writes the optimized flag only when it differs from the server and always triggers
		/// exactly one m_Observer.Update, so the handler runs once either way.
		/// </summary>
		private void SetSystemOptimizedEnabled( bool bEnabled )
		{
			// Tracks whether the update already ran inside the change branch, so it is not called
			// a second time below.
			bool bDidChange = false;

			// Comparing against the current value avoids a server write when the radio button
			// repeats the current mode.
			if( bEnabled != ServerStateNode_Root.Instance.Acquire.ZStackInfo.UseSystemOptimizedCalculation.Value)
			{
				ServerStateNode_Root.Instance.Acquire.ZStackInfo.UseSystemOptimizedCalculation.Set( bEnabled );
				// Updating right after Set lets OnUpdateObserver see the change before the text
				// boxes are toggled below.
				m_Observer.Update();
				bDidChange = true;
			}
			
			// In optimized mode the system computes steps and step size, so both inputs are
			// locked. InitSectionControls applies the same rule on refresh.
			m_TextBoxNoOfSteps.Enabled = !bEnabled;
			m_TextBoxZStep.Enabled = !bEnabled;

			// No server change happened, but an update is still pushed, so any StepSizeConstant
			// set by the caller just before is processed.
			if( bDidChange == false )
				m_Observer.Update();
		}


		/// <summary>
		/// Clicks on the step-mode radio buttons arrive here. The sender's Tag selects the mode,
		/// and the click is ignored unless that button is now checked.
		/// </summary>
		private void OnSectionsChanged(object sender, EventArgs e)
		{
			// Any sender that is not an LMSRadioButton falls through without effect.
			LMSRadioButton radioButton = sender as LMSRadioButton;
			if (radioButton != null)
			{
				if (radioButton.Checked)
				{
					// Tag must hold an EStepMode; CreateStateAndInputControls sets one on each of
					// the three buttons.
					switch ((EStepMode)radioButton.Tag)
					{
						// Constant number of steps: step size is not fixed and optimization is
						// off.
						case EStepMode.eConstantNrSteps:
							ServerStateNode_Root.Instance.Acquire.ZStackInfo.StepSizeConstant.Set( false );
							SetSystemOptimizedEnabled( false );
							break;
						// Optimized leaves StepSizeConstant as it is. InitSectionControls shows
						// optimized as winning over that flag, so the constant-step radio stays
						// unchecked.
						case EStepMode.eOptimized:
							SetSystemOptimizedEnabled( true );
							
							break;
						// Constant step size: the flag is set before optimization is cleared, so
						// the single update in SetSystemOptimizedEnabled carries both changes.
						case EStepMode.eConstantStepSize:
							ServerStateNode_Root.Instance.Acquire.ZStackInfo.StepSizeConstant.Set( true );
							SetSystemOptimizedEnabled( false );
							
							break;
					}
				}
			}
		}

		/// <summary>
		/// OnNoOfStepsChanged
		/// </summary>
		private void m_TextBoxNoOfSteps_TextSubmitted(object sender, EventArgs e)
		{
			// Runs when the steps text box submits. It writes SectionsCount and updates the stack
			// control at once instead of waiting for the observer round-trip.
			try
			{
				// Parsing straight to uint means a negative entry throws, just like non-numeric
				// text, and shows the validation message.
				uint uiSteps = Convert.ToUInt32(m_TextBoxNoOfSteps.Text);
				ServerStateNode_Root.Instance.Acquire.ZStackInfo.SectionsCount.Set(uiSteps);

				// The stack control's step marks are updated locally, so the view changes before
				// the server answers.
				m_ZStackControl.Steps = (int)uiSteps;

				// The caption reads m_TextBoxNoOfSteps.Text, which already holds the new count.
				SetModuleCaption();
				m_Observer.Update();
			}
			catch (Exception ex)
			{
				// Conversion errors are traced and shown on the text box; the server value stays
				// unchanged.
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :" + ex.Message);

				m_TextBoxNoOfSteps.ShowValidationMessage("Sorry, this is not a valid number.");
			}
		}

		/// <summary>
		/// OnSeriesPositionChanged
		/// </summary>
		private void m_ZStackControl_ActuatorPositionChanged(object sender, EventArgs e)
		{
			// The stack control works in display units, and dividing by m_MeterFactor turns them
			// back into server meters; 1250 becomes 0.00125.
			double dPosition = m_ZStackControl.ActuatorPosition / m_MeterFactor;

			ServerStateNode_Root.Instance.Acquire.ZPosition.Set(dPosition);

			m_Observer.Update();
		}

		private void m_ZStackControl_LeftPositionChanged(object sender, EventArgs e)
		{
			// Begin position from the control is stored as BeginValue in meters; the observer then
			// pushes it back through UpdateSeriesControls.
			double dLeftPosition = m_ZStackControl.LeftPosition / m_MeterFactor;
			ServerStateNode_Root.Instance.Acquire.ZStackInfo.BeginValue.Set(dLeftPosition);
			m_Observer.Update();
		}

		private void m_ZStackControl_RightPositionChanged(object sender, EventArgs e)
		{
			// Same conversion for the end position, stored as EndValue.
			double dRightPosition = m_ZStackControl.RightPosition / m_MeterFactor;
			ServerStateNode_Root.Instance.Acquire.ZStackInfo.EndValue.Set(dRightPosition);
			m_Observer.Update();
		}

		private void m_ZStackControl_LeftEdgeChanged(object sender, EventArgs e)
		{
			// Compares the server's begin flag with the control's new left-edge state.
			Boolean bLeftEdge = (Boolean)ServerStateNode_Root.Instance.Acquire.ZStackInfo.IsBeginSet.Get();
			
			// The user toggled the edge: the server flag is updated and the observer refreshes
			// from there.
			if (bLeftEdge != m_ZStackControl.LeftEdge)
			{
				ServerStateNode_Root.Instance.Acquire.ZStackInfo.IsBeginSet.Set(m_ZStackControl.LeftEdge);
				m_Observer.Update();
			}
			else if (bLeftEdge == false)
			{
				// No change and no edge set: the marker is snapped back to the stored BeginValue,
				// converted to display units, so an unset edge does not keep a stray position.
				double dLeftPosition = (double)ServerStateNode_Root.Instance.Acquire.ZStackInfo.BeginValue.Get() * m_MeterFactor;

				if (m_ZStackControl.LeftPosition != dLeftPosition)
				{
					m_ZStackControl.LeftPosition = dLeftPosition;
				}

			}

			// The volume and the goto menu both depend on which edges are set, so they are
			// refreshed in every branch.
			UpdateZVolume();
			UpdateGotoButton();
		}

		private void m_ZStackControl_RightEdgeChanged(object sender, EventArgs e)
		{
			// Mirror of the left-edge logic for the end edge and EndValue.
			Boolean bRightEdge = (Boolean)ServerStateNode_Root.Instance.Acquire.ZStackInfo.IsEndSet.Get();

			// The end flag differs from the control, so the server is updated.
			if (bRightEdge != m_ZStackControl.RightEdge)
			{
				ServerStateNode_Root.Instance.Acquire.ZStackInfo.IsEndSet.Set(m_ZStackControl.RightEdge);
				m_Observer.Update();
			}
			else if (bRightEdge == false)
			{
				// Both unset: the end marker is moved back to the stored EndValue in display
				// units.
				double dRightPosition = (double)ServerStateNode_Root.Instance.Acquire.ZStackInfo.EndValue.Get() * m_MeterFactor;

				if (m_ZStackControl.RightPosition != dRightPosition)
				{
					m_ZStackControl.RightPosition = dRightPosition;
				}

			}

			// The volume needs both edges, and the goto button needs any target, so both are
			// recomputed here.
			UpdateZVolume();
			UpdateGotoButton();
		}

		/// <summary>
		/// OnZStepChanged
		/// </summary>
		private void m_TextBoxZStep_TextSubmitted(object sender, EventArgs e)
		{
			// Runs when the step-size text box submits. The entry is in display units, is capped
			// at the current Z volume, and is stored in meters.
			try
			{
				double dStepSize;

				// A value that cannot be converted to a double throws and lands in the validation
				// message below.
				dStepSize = Convert.ToDouble(m_TextBoxZStep.Text);
				// GetZVolume is 0 unless both edges are set, so without both edges every entry is
				// capped to 0. With edges at 0 and 20, an entry of 50 becomes 20, which is stored
				// as 0.00002.
				dStepSize = Math.Min( GetZVolume(), dStepSize );
				// Converted to meters only after the cap, because GetZVolume is in display units.
				dStepSize = dStepSize / m_MeterFactor;

				// workaround for very little values
				if (dStepSize == 0.0)
				{
					// When the result is zero, the text box is rewritten with the formatted zero
					// so it matches what is stored.
					m_TextBoxZStep.Text = String.Format( Thread.CurrentThread.CurrentCulture, m_TextFormat, dStepSize);
				}

				// The server is written only when the value really differs, so resubmitting the
				// same text causes no update.
				if( ServerStateNode_Root.Instance.Acquire.ZStackInfo.StepSize.Value != dStepSize )
				{
					ServerStateNode_Root.Instance.Acquire.ZStackInfo.StepSize.Set( dStepSize );
					SetModuleCaption();
					m_Observer.Update();
				}
			}
			catch (Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :" + ex.Message);
			
				m_TextBoxZStep.ShowValidationMessage("Sorry, this is not a valid number.");
			}
		}

		/// <summary>
		/// OnZPositionChanged
		/// </summary>
		private void m_ComboBoxZMovement_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Tag holds the EZUseMode list that InitComboZPositionMode built in the same order as
			// Items, so the selected index maps straight to a mode.
			ArrayList usemodeArray = (ArrayList)m_ComboBoxZMovement.Tag;

			EZUseMode nZPositionMode = (EZUseMode)usemodeArray[m_ComboBoxZMovement.SelectedIndex];

			// The server keeps the mode as an int, so the enum is cast before Set.
			ServerStateNode_Root.Instance.Acquire.ZPositionMode.Set( (int)nZPositionMode );

			m_Observer.Update();
		}

		private void ShowFocusPlane(Boolean bShow)
		{
			// Shows or hides the plane marker in the stack control.
			m_ZStackControl.IsFocus = bShow;

			// The focus button stays checked while either the plane or the focus plane is shown,
			// so hiding one plane does not uncheck it while the other is still shown.
			m_ButtonFocus.Checked = m_ZStackControl.IsFocus || m_ZStackControl.IsAFPlanePosition;
		}

		private void ShowAFPlane(Boolean bShow)
		{
			// Shows or hides the focus-plane marker, with the same rule for the button.
			m_ZStackControl.IsAFPlanePosition = bShow;

			m_ButtonFocus.Checked = m_ZStackControl.IsFocus || m_ZStackControl.IsAFPlanePosition;
		}

		private void GetPlanePosition()
		{
			// Refreshes the plane marker from the server. The position is copied only while the
			// flag is set, so a reset plane keeps its last display position but is hidden.
			Boolean bFocus = (Boolean)ServerStateNode_Root.Instance.Acquire.ZStackInfo.IsFocus.Get();
			_ = (double)ServerStateNode_Root.Instance.Acquire.ZPositionMax.Get();
			_ = (double)ServerStateNode_Root.Instance.Acquire.ZPositionMin.Get();

			// Visibility is applied first, so the marker state matches the flag even when no
			// position is copied.
			ShowFocusPlane( bFocus );

			if (bFocus)
			{
				double dFocusPosition = (double)ServerStateNode_Root.Instance.Acquire.ZStackInfo.FocusPosition.Get();
				// Meters from the server, display units in the control.
				m_ZStackControl.FocusPosition = dFocusPosition * m_MeterFactor;
			}

			// Visibility of the plane can enable or disable the goto menu.
			UpdateGotoButton();
		}

		private void GetFocusPlanePosition()
		{
			// Focus-plane counterpart of GetPlanePosition, driven by IsAFPlanePosition and
			// AFPlanePosition.
			Boolean bAFPlanePosition = (Boolean)ServerStateNode_Root.Instance.Acquire.ZStackInfo.IsAFPlanePosition.Get();
			_ = (double)ServerStateNode_Root.Instance.Acquire.ZPositionMax.Get();
			_ = (double)ServerStateNode_Root.Instance.Acquire.ZPositionMin.Get();

			double dAFPlanePosition = (double)ServerStateNode_Root.Instance.Acquire.ZStackInfo.AFPlanePosition.Get();
			// The marker visibility follows the flag before any position is applied.
			ShowAFPlane( bAFPlanePosition );

			if (bAFPlanePosition)
			{
				dAFPlanePosition = (double)ServerStateNode_Root.Instance.Acquire.ZStackInfo.AFPlanePosition.Get();
				// The server value is converted to display units for the marker.
				m_ZStackControl.AFPlanePosition = dAFPlanePosition * m_MeterFactor;
			}

			// The goto menu lists the focus plane only while it is shown, so the button state is
			// recomputed.
			UpdateGotoButton();
		}

		private void OnSetPlaneClicked(object sender, EventArgs e)
		{
			// The menu is built fresh on each click, so its Set or Reset entries reflect the
			// current plane flags.
			CreatePlaneContextMenu();
		}

		private void OnSetPlanePositionClicked(object sender, EventArgs e)
		{
			try
			{
				// Marks the current stage position as the plane: flag and marker first, then the
				// position.
				ServerStateNode_Root.Instance.Acquire.ZStackInfo.IsFocus.Set(true);
				ShowFocusPlane(true);

				// The current ZPosition in meters becomes the plane position; the control gets it
				// scaled to display units.
				double dPosition = (double)ServerStateNode_Root.Instance.Acquire.ZPosition.Get();
				m_ZStackControl.FocusPosition = dPosition * m_MeterFactor;

				// FocusPosition is written only when it differs, which avoids a needless change
				// notification.
				if (dPosition != (double)ServerStateNode_Root.Instance.Acquire.ZStackInfo.FocusPosition.Get())
				{
					ServerStateNode_Root.Instance.Acquire.ZStackInfo.FocusPosition.Set(dPosition);
				}

				// Pushes the flag and position changes through the observer, which runs
				// GetPlanePosition again with the new values.
				m_Observer.Update();

				UpdateGotoButton();
			}
			catch (Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :" + ex.Message);
			}
		}

		private void OnResetPlanePositionClicked(object sender, EventArgs e)
		{
			try
			{
				// Clears the plane: flag off, marker hidden, stored position set to 0.0.
				ServerStateNode_Root.Instance.Acquire.ZStackInfo.IsFocus.Set(false);
				ShowFocusPlane(false);
				ServerStateNode_Root.Instance.Acquire.ZStackInfo.FocusPosition.Set(0.0);

				// The observer refresh runs after all three changes, so GetPlanePosition sees the
				// flag already cleared.
				m_Observer.Update();

				UpdateGotoButton();
			}
			catch (Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :" + ex.Message);
			}
		}

		private void OnSetAFPlanePositonClicked(object sender, EventArgs e)
		{
			try
			{
				// Same sequence as OnSetPlanePositionClicked, applied to the focus plane.
				ServerStateNode_Root.Instance.Acquire.ZStackInfo.IsAFPlanePosition.Set(true);
				ShowAFPlane(true);

				// The current stage position becomes the focus-plane position, in meters on the
				// server and scaled in the control.
				double dPosition = (double)ServerStateNode_Root.Instance.Acquire.ZPosition.Get();
				m_ZStackControl.AFPlanePosition = dPosition * m_MeterFactor;

				// Written only when different from the stored focus-plane position.
				if (dPosition != (double)ServerStateNode_Root.Instance.Acquire.ZStackInfo.AFPlanePosition.Get())
				{
					ServerStateNode_Root.Instance.Acquire.ZStackInfo.AFPlanePosition.Set(dPosition);
				}

				// Observer refresh, then goto button recompute, as for the plane.
				m_Observer.Update();
				UpdateGotoButton();

				// button function tracing
				DebugTracer compTrace = new DebugTracer();
				// Records the button action in the trace log.
				compTrace.Write ("Z-Control ButtonClick: Set Focus Plane");
				compTrace.Trace ();
			}
			catch (Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :" + ex.Message);
			}
		}

		private void OnResetAFPlanePositionClicked(object sender, EventArgs e)
		{
			try
			{
				// The marker is hidden before the server flag is cleared; the stored position is
				// then set to 0.0.
				ShowAFPlane(false);
				ServerStateNode_Root.Instance.Acquire.ZStackInfo.IsAFPlanePosition.Set(false);
				ServerStateNode_Root.Instance.Acquire.ZStackInfo.AFPlanePosition.Set(0.0);
				// One observer update carries both server changes.
				m_Observer.Update();
				UpdateGotoButton();

				// button function tracing
				DebugTracer compTrace = new DebugTracer();
				// Trace entry for the reset action.
				compTrace.Write ("Z-Control ButtonClick: Reset Focus Plane");
				compTrace.Trace ();
			}
			catch (Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :" + ex.Message);
			}
		}

		private void m_ButtonGoTo_Click(object sender, EventArgs e)
		{
			// Shows the move-to menu, then resets the button's own state.
			CreateContextMenu();
			m_ButtonGoTo.Reset();
		}

		private void OnGotoFocusPosition(object sender, EventArgs e)
		{
			// Moves the stage to the stored plane position: the marker is refreshed and the target
			// is written to ZPosition in meters.
			double dPosition = (double)ServerStateNode_Root.Instance.Acquire.ZStackInfo.FocusPosition.Get();

			m_ZStackControl.FocusPosition = dPosition * m_MeterFactor;

			ServerStateNode_Root.Instance.Acquire.ZPosition.Set(dPosition);
			// After the observer round-trip, the series controls are re-read, so the actuator
			// marker shows the new position even while a drag guard is active.
			m_Observer.Update();
			UpdateSeriesControls();
		}

		private void OnGotoLeftPosition(object sender, EventArgs e)
		{
			// The begin marker is in display units, so dividing gives meters; a marker at 1250
			// sends the stage to 0.00125.
			double dPosition = m_ZStackControl.LeftPosition / m_MeterFactor;

			// The stage target is written to the server, the observer runs, and the series display
			// is reloaded.
			ServerStateNode_Root.Instance.Acquire.ZPosition.Set(dPosition);
			m_Observer.Update();

			UpdateSeriesControls();
		}

		private void OnGotoRightPosition(object sender, EventArgs e)
		{
			// Moves to the end marker, converted back to meters.
			double dPosition = m_ZStackControl.RightPosition / m_MeterFactor;

			ServerStateNode_Root.Instance.Acquire.ZPosition.Set(dPosition);
			m_Observer.Update();

			UpdateSeriesControls();
		}

		private void OnGotoCenterPosition(object sender, EventArgs e)
		{
			// Moves to the midpoint of the two edges. Left 10 and right 30 give 20, so the stage
			// goes to 0.00002.
			double dPosition = (0.5 * (m_ZStackControl.LeftPosition + m_ZStackControl.RightPosition)) / m_MeterFactor;

			ServerStateNode_Root.Instance.Acquire.ZPosition.Set(dPosition);
			m_Observer.Update();
			UpdateSeriesControls();
		}

		private void OnGotoAFPosition(object sender, EventArgs e)
		{
			// Moves to the focus-plane marker, converted back to meters.
			double dPosition = m_ZStackControl.AFPlanePosition / m_MeterFactor;

			ServerStateNode_Root.Instance.Acquire.ZPosition.Set(dPosition);
			m_Observer.Update();

			UpdateSeriesControls();
		}

		/// <summary>
		/// OnPaint (Overwrite)
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			// Draws two grey separator lines and a black bracket that joins the steps and
			// step-size text boxes. The chain bitmap is centred on that bracket.
			base.OnPaint (e);
			int nXPos, nYPos;
			Graphics graphics = e.Graphics;
			
			// Top separator at a fixed y of 55, just above where ResizeControls places the stack
			// control (y 56); the second line follows the stack control's bottom.
			Pen pLines = new Pen(LMSColor.DustyGray);
			
			// draw separator lines
			graphics.DrawLine(pLines, ClientRectangle.Left + 10, 55, ClientRectangle.Right - 10, 55);
			graphics.DrawLine(pLines, ClientRectangle.Left + 10, m_ZStackControl.Bottom + 5, ClientRectangle.Right - 10, m_ZStackControl.Bottom + 5);
			pLines.Dispose();

			// The bracket starts 3 pixels right of the unit label and runs from the vertical
			// centre of each text box.
			pLines = new Pen(Color.Black);
			nXPos = m_LabelStepSizeUnit.Right + 3;
			nYPos = m_TextBoxNoOfSteps.Bottom - m_TextBoxNoOfSteps.Height / 2;
			graphics.DrawLine(pLines, nXPos, nYPos, nXPos + 5, nYPos);

			nXPos = m_LabelStepSizeUnit.Right + 3;
			int nYPos2 = m_TextBoxZStep.Bottom - m_TextBoxZStep.Height / 2;
			graphics.DrawLine(pLines, nXPos, nYPos2, nXPos + 5, nYPos2);
			
			// The vertical stroke joins the two short horizontal ticks at x + 5.
			graphics.DrawLine(pLines, nXPos + 5, nYPos, nXPos + 5, nYPos2);

			// draw chain
			if (m_Bitmap_Chain != null)
			{
				// The chain is centred between the two ticks. With ticks at y 100 and 120, its
				// centre is 110 and its top is 110 minus half its height.
				nYPos += (nYPos2 - nYPos)/2;
				graphics.DrawImage(m_Bitmap_Chain, nXPos + 10, nYPos - m_Bitmap_Chain.Height / 2);
			}

			// Both pens are disposed here; the bitmap stays owned by the field.
			pLines.Dispose();
		}

		/// <summary>
		/// OnResize (Overwrite)
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			// The layout is recomputed after the base class has applied the new size.
			base.OnResize(e);

			ResizeControls();
		}

		/// <summary>
		/// ResizeControls
		/// </summary>
		private void ResizeControls()
		{
			// do not resize during animation
			if (!m_bDoAnimation)
			{
				// Z-Position Mode
				m_ComboBoxZMovement.Location = new System.Drawing.Point(8, 25);
				
				// Focus
				m_ButtonGoTo.Location = new System.Drawing.Point(ClientRectangle.Right - 10 - m_ButtonGoTo.Width, 25);
				// The focus button sits 2 pixels left of the goto button, which is anchored 10
				// pixels from the right edge.
				m_ButtonFocus.Location = new System.Drawing.Point(m_ButtonGoTo.Left - 2 - m_ButtonFocus.Width, 25);

				// Series Control
				m_ZStackControl.Location = new System.Drawing.Point(5, 56);
				// The stack control is fixed at 200 high and fills the width minus 10; every row
				// below is positioned from its Bottom.
				m_ZStackControl.Size = new System.Drawing.Size(ClientRectangle.Right - 10, 200);

				// SeriesSteps
				m_RButtonSteps.Location = new System.Drawing.Point(10, m_ZStackControl.Bottom + 8);
				// First row: steps radio, label and text box, placed 8 to 12 pixels below the
				// stack control.
				m_RButtonSteps.Size = new System.Drawing.Size(30, 25);
				m_LabelNoOfSteps.Location = new System.Drawing.Point(40, m_ZStackControl.Bottom + 12);
				m_LabelNoOfSteps.Size = new System.Drawing.Size(90, 20);
				// Text boxes start 5 pixels right of their labels.
				m_TextBoxNoOfSteps.Location = new System.Drawing.Point(m_LabelNoOfSteps.Right + 5, m_ZStackControl.Bottom + 12);
				m_TextBoxNoOfSteps.Size = new System.Drawing.Size(75, 20);
			
				// Second row: the step-size radio and inputs sit under the steps label; the unit
				// label follows the text box.
				m_RButtonStepSizeConstant.Location = new System.Drawing.Point(10, m_ZStackControl.Bottom + 32);
				m_RButtonStepSizeConstant.Size = new System.Drawing.Size(30, 25);
				m_LabelZStep.Location = new System.Drawing.Point(40, m_LabelNoOfSteps.Bottom);
				m_LabelZStep.Size = new System.Drawing.Size(90, 20);
				m_TextBoxZStep.Location = new System.Drawing.Point(m_LabelZStep.Right + 5, m_LabelNoOfSteps.Bottom);
				m_TextBoxZStep.Size = new System.Drawing.Size(75, 20);
				// The unit label's Right is where OnPaint starts the bracket, so moving it moves
				// the bracket and chain.
				m_LabelStepSizeUnit.Location = new System.Drawing.Point(m_TextBoxZStep.Right + 1, m_LabelNoOfSteps.Bottom);
				m_LabelStepSizeUnit.Size = new System.Drawing.Size(30, 20);
				// Z-Volume
				m_LabelZVolume.Location = new System.Drawing.Point(40, m_LabelZStep.Bottom);
				m_LabelZVolume.Size = new System.Drawing.Size(90, 20);
				m_LabelZVolumeValue.Location = new System.Drawing.Point(m_LabelZVolume.Right + 6, m_LabelZStep.Bottom + 1);
				m_LabelZVolumeValue.Size = new System.Drawing.Size(73, 18);
				m_LabelZVolumeUnit.Location = new System.Drawing.Point(m_LabelZVolumeValue.Right + 1, m_LabelZStep.Bottom);
				m_LabelZVolumeUnit.Size = new System.Drawing.Size(30, 20);

				// Travel Range
				m_LabelTravelRange.Location = new System.Drawing.Point(40, m_LabelZVolume.Bottom);
				m_LabelTravelRange.Size = new System.Drawing.Size(90, 20);
				m_LabelTravelRangeValue.Location = new System.Drawing.Point(m_LabelTravelRange.Right + 6, m_LabelZVolume.Bottom + 1);
				m_LabelTravelRangeValue.Size = new System.Drawing.Size(73, 18);
				m_LabelTravelRangeUnit.Location = new System.Drawing.Point(m_LabelTravelRangeValue.Right + 1, m_LabelZVolume.Bottom);
				m_LabelTravelRangeUnit.Size = new System.Drawing.Size(30, 20);

				// Optimized
				m_RButtonOptimized.Location = new System.Drawing.Point(10, m_LabelTravelRangeValue.Bottom + 2);
				m_RButtonOptimized.Size = new System.Drawing.Size(30, 25);
				m_LabelOptimized.Location = new System.Drawing.Point(40, m_LabelTravelRangeValue.Bottom + 5);
				m_LabelOptimized.Size = new System.Drawing.Size(90, 20);

				// The compensation link is aligned with the step-size text box column.
				m_LinkLabelCompensation.Location = new System.Drawing.Point( m_TextBoxZStep.Left, m_LabelTravelRangeValue.Bottom + 7 );
				m_LinkLabelCompensation.Size = new System.Drawing.Size(90, 20);

				// do not resize during animation
				if( Height != m_RButtonOptimized.Bottom + 10 && PanelState == ControlPanelState.eLarge )
				{
					// Only in the large panel state, and only when the height really changes, is
					// the height set to the last row plus 10 and the size change announced.
					Height = m_RButtonOptimized.Bottom + 10;
					SendSizeChangedEvent();
				}
			}
		}

		/// <summary>
		/// InitModule
		/// </summary>
		protected void InitModule()
		{
			// set caption text
			this.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleZScan_Caption");

			// set module name
			this.Name = "ModuleZScan";

			// Load chain bitmap
			m_Bitmap_Chain = ResLibrary.ResObj.Instance.GetBitmap("ID_Bitmap_Chain");
		}

		/// <summary>
		/// SetModuleCaption
		/// </summary>
		protected void SetModuleCaption()
		{
			// The caption is built from the current steps text and volume label, so it must run
			// after those controls are filled; before CreateControls they are null.
			string strSteps = m_TextBoxNoOfSteps.Text + " " + ResLibrary.ResObj.Instance.GetString("ID_ModuleZScan_Steps");
			string strVolume = m_LabelZVolumeValue.Text + " " + m_LabelZVolumeUnit.Text;

			// set 
			this.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleZScan_Caption");
			// Format: base caption, five spaces, volume with unit, then a bar and the step count
			// with its resource word.
			this.Text += "     " + strVolume;
			this.Text += "   |   " + strSteps;
		}

		/// <summary>
		/// CreateControls
		/// </summary>
		protected void CreateControls()
		{
			// create tooltip control
			CreateToolTip();

			// create z movement combo box
			CreateComboZPositionMode();

			// create move buttons
			CreateButtons();
						
			// create series control
			CreateSeriesControl();

			// create state display controls
			CreateStateAndInputControls();

			// init controls
			InitComboZPositionMode();
			// Initialization follows creation, because InitSeriesControls writes into the stack
			// control, text boxes and labels built above.
			InitSeriesControls();
		}

		/// <summary>
		/// CreateToolTip
		/// </summary>
		protected void CreateToolTip()
		{
			// Delays in milliseconds: shown after 300, hidden after 5000, reshown after 500 when
			// moving between tools.
			m_ToolTip = new System.Windows.Forms.ToolTip();
			m_ToolTip.AutoPopDelay	= 5000;
			m_ToolTip.InitialDelay	= 300;
			m_ToolTip.ReshowDelay	= 500;
		}

		/// <summary>
		/// CreateComboZPositionMode
		/// </summary>
		protected void CreateComboZPositionMode()
		{
			// Read-only combo box; entries and the Tag mapping come later from
			// InitComboZPositionMode.
			m_ComboBoxZMovement = new LMSComboBox();
			m_ComboBoxZMovement.Name = "m_ComboBoxZMovement";
			m_ComboBoxZMovement.ReadOnly = true;
			m_ComboBoxZMovement.Location = new System.Drawing.Point(8, 25);
			m_ComboBoxZMovement.Size = new System.Drawing.Size(120, 23);
			this.m_ComboBoxZMovement.SelectedIndexChanged += new System.EventHandler(this.m_ComboBoxZMovement_SelectedIndexChanged);

			// The combo box is handed to an enabler at creation.
			m_EnablerZMovement = new ScanDependentEnabler(m_ComboBoxZMovement);

			this.Controls.Add(m_ComboBoxZMovement);
		}

		/// <summary>
		/// CreateButtons
		/// </summary>
		protected void CreateButtons()
		{
			// Focus button: small fixed size, 70 wide; its click opens the plane menu. Final
			// location is set in ResizeControls.
			m_ButtonFocus = new RALVONOPushButton();
			m_ButtonFocus.Name = "m_ButtonFocus";
			m_ButtonFocus.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			m_ButtonFocus.FixButtonSize = ButtonSize.eSmall;
			m_ButtonFocus.Width = 70;
			m_ButtonFocus.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleZScan_Focus");
			m_ButtonFocus.Click += new EventHandler(OnSetPlaneClicked);



			// Goto button, 50 wide; its click opens the move-to menu.
			m_ButtonGoTo = new LMSButton();
			m_ButtonGoTo.Name = "m_ButtonGoTo";
			m_ButtonGoTo.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			m_ButtonGoTo.FixButtonSize = ButtonSize.eSmall;
			m_ButtonGoTo.Width = 50;
			m_ButtonGoTo.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleZScan_Goto");
			m_ButtonGoTo.Click += new EventHandler(m_ButtonGoTo_Click);

			this.Controls.Add(m_ButtonFocus);
			this.Controls.Add(m_ButtonGoTo);
		}

		/// <summary>
		/// CreateSeriesControl
		/// </summary>
		protected void CreateSeriesControl()
		{
			// Initial bounds are overwritten by ResizeControls; three decimal places are shown for
			// display-unit values.
			m_ZStackControl = new ZStackControl();
			m_ZStackControl.Name = "m_ZStackControl";
			m_ZStackControl.Location = new System.Drawing.Point(1, 56);
			m_ZStackControl.Size = new System.Drawing.Size(ClientRectangle.Right - 2, 220);
			m_ZStackControl.DecimalPlaces = 3;

			// The five handlers below turn control edits into server writes, always dividing by
			// m_MeterFactor.
			m_ZStackControl.ActuatorPositionChanged += new EventHandler(m_ZStackControl_ActuatorPositionChanged);
			m_ZStackControl.LeftPositionChanged += new EventHandler(m_ZStackControl_LeftPositionChanged);
			m_ZStackControl.RightPositionChanged += new EventHandler(m_ZStackControl_RightPositionChanged);
			m_ZStackControl.LeftEdgeChanged += new EventHandler(m_ZStackControl_LeftEdgeChanged);
			m_ZStackControl.RightEdgeChanged += new EventHandler(m_ZStackControl_RightEdgeChanged);

			this.Controls.Add(m_ZStackControl);
		}

		/// <summary>
		/// CreateStateAndInputControls
		/// </summary>
		protected void CreateStateAndInputControls()
		{
			// SeriesSteps
			m_LabelNoOfSteps = new LMSLabel();
			// Controls are created with zero location and size; ResizeControls places them all.
			m_LabelNoOfSteps.Name = "m_LabelNoOfSteps";
			m_LabelNoOfSteps.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			m_LabelNoOfSteps.Location = new System.Drawing.Point(0, 0);
			m_LabelNoOfSteps.Size = new System.Drawing.Size(0, 0);
			m_LabelNoOfSteps.TextAlign = ContentAlignment.MiddleLeft;
			m_LabelNoOfSteps.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleZScan_NoOfSteps");
			
			// Steps input; its submit handler parses an unsigned integer.
			m_TextBoxNoOfSteps = new RALVONOTextBox();
			m_TextBoxNoOfSteps.Name = "m_TextBoxNoOfSteps";
			m_TextBoxNoOfSteps.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			m_TextBoxNoOfSteps.Location = new System.Drawing.Point(0, 0);
			m_TextBoxNoOfSteps.Size = new System.Drawing.Size(0, 0);
			m_TextBoxNoOfSteps.TextAlign = HorizontalAlignment.Right;
			m_TextBoxNoOfSteps.TextSubmitted +=new EventHandler(m_TextBoxNoOfSteps_TextSubmitted);
			m_TextBoxNoOfSteps.IsIntDigit = true;
			m_EnablerNoOfSteps = new ScanDependentEnabler(m_TextBoxNoOfSteps);

			m_LabelZStep = new LMSLabel();
			m_LabelZStep.Name = "m_LabelZStep";
			m_LabelZStep.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			m_LabelZStep.Location = new System.Drawing.Point(0, 0);
			m_LabelZStep.Size = new System.Drawing.Size(0, 0);
			m_LabelZStep.TextAlign = ContentAlignment.MiddleLeft;
			
			// Step-size input; its submit handler parses a double in display units.
			m_TextBoxZStep = new RALVONOTextBox();
			m_TextBoxZStep.Name = "m_TextBoxZStep";
			m_TextBoxZStep.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			m_TextBoxZStep.Location = new System.Drawing.Point(0, 0);
			m_TextBoxZStep.Size = new System.Drawing.Size(0, 0);
			m_TextBoxZStep.TextAlign = HorizontalAlignment.Right;
			m_TextBoxZStep.TextSubmitted +=new EventHandler(m_TextBoxZStep_TextSubmitted);
			m_TextBoxZStep.IsDoubleDigit = true;
			m_EnablerZStep = new ScanDependentEnabler(m_TextBoxZStep);

			// Unit label; InitSeriesControls fills the text.
			m_LabelStepSizeUnit = new LMSLabel();
			m_LabelStepSizeUnit.Name = "m_LabelStepSizeUnit";
			m_LabelStepSizeUnit.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			m_LabelStepSizeUnit.Location = new System.Drawing.Point(0, 0);
			m_LabelStepSizeUnit.Size = new System.Drawing.Size(0, 0);
			m_LabelStepSizeUnit.TextAlign = ContentAlignment.MiddleLeft;
			
			// Z-Volume
			m_LabelZVolume = new LMSLabel();
			m_LabelZVolume.Name = "m_LabelZVolume";
			m_LabelZVolume.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			m_LabelZVolume.Location = new System.Drawing.Point(0, 0);
			m_LabelZVolume.Size = new System.Drawing.Size(0, 0);
			m_LabelZVolume.TextAlign = ContentAlignment.MiddleLeft;

			// The volume value uses its own 8-point font and right alignment so the numbers line
			// up.
			m_LabelZVolumeValue = new LMSLabel();
			m_LabelZVolumeValue.Name = "m_LabelZVolumeValue";
			m_LabelZVolumeValue.Font = new Font( "Arial", 8.0f, FontStyle.Regular );
			m_LabelZVolumeValue.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			m_LabelZVolumeValue.Location = new System.Drawing.Point(0, 0);
			m_LabelZVolumeValue.Size = new System.Drawing.Size(0, 0);
			m_LabelZVolumeValue.TextAlign = ContentAlignment.MiddleRight;

			m_LabelZVolumeUnit = new LMSLabel();
			m_LabelZVolumeUnit.Name = "m_LabelZVolumeUnit";
			m_LabelZVolumeUnit.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			m_LabelZVolumeUnit.Location = new System.Drawing.Point(0, 0);
			m_LabelZVolumeUnit.Size = new System.Drawing.Size(0, 0);
			m_LabelZVolumeUnit.TextAlign = ContentAlignment.MiddleLeft;

			//Travel Range
			m_LabelTravelRange = new LMSLabel();
			m_LabelTravelRange.Name = "m_LabelTravelRange";
			m_LabelTravelRange.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			m_LabelTravelRange.Location = new System.Drawing.Point(0, 0);
			m_LabelTravelRange.Size = new System.Drawing.Size(0, 0);
			m_LabelTravelRange.TextAlign = ContentAlignment.MiddleLeft;
			m_LabelTravelRange.Text = ResLibrary.ResObj.Instance.GetString( "ID_ModuleZScan_TravelRange" );

			m_LabelTravelRangeValue = new LMSLabel();
			m_LabelTravelRangeValue.Name = "m_LabelTravelRangeValue";
			m_LabelTravelRangeValue.Font = new Font( "Arial", 8.0f, FontStyle.Regular );
			m_LabelTravelRangeValue.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			m_LabelTravelRangeValue.Location = new System.Drawing.Point(0, 0);
			m_LabelTravelRangeValue.Size = new System.Drawing.Size(0, 0);
			m_LabelTravelRangeValue.TextAlign = ContentAlignment.MiddleRight;

			m_LabelTravelRangeUnit = new LMSLabel();
			m_LabelTravelRangeUnit.Name = "m_LabelTravelRangeUnit";
			m_LabelTravelRangeUnit.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			m_LabelTravelRangeUnit.Location = new System.Drawing.Point(0, 0);
			m_LabelTravelRangeUnit.Size = new System.Drawing.Size(0, 0);
			m_LabelTravelRangeUnit.TextAlign = ContentAlignment.MiddleLeft;

			// RadioButton Series by Steps
			m_RButtonSteps = new LMSRadioButton();
			m_RButtonSteps.Name = "m_RButtonSteps";
			m_RButtonSteps.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			m_RButtonSteps.Location = new System.Drawing.Point(10, m_ZStackControl.Bottom + 10);
			m_RButtonSteps.Size = new System.Drawing.Size(30, 25);
			m_RButtonSteps.Text = "";
			m_RButtonSteps.Tag = EStepMode.eConstantNrSteps;
			m_RButtonSteps.Click +=new EventHandler(OnSectionsChanged);
			m_EnablerSteps = new ScanDependentEnabler(m_RButtonSteps);

			m_RButtonOptimized = new LMSRadioButton();
			m_RButtonOptimized.Name = "m_RButtonOptimized";
			m_RButtonOptimized.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			// This position uses the step-size box before layout, so it is provisional;
			// ResizeControls moves it.
			m_RButtonOptimized.Location = new System.Drawing.Point(10, m_TextBoxZStep.Bottom + 10);
			m_RButtonOptimized.Size = new System.Drawing.Size(100, 25);
			m_RButtonOptimized.Text = "";
			m_RButtonOptimized.Tag = EStepMode.eOptimized;
			m_RButtonOptimized.Click +=new EventHandler(OnSectionsChanged);
			m_EnablerOptimized = new ScanDependentEnabler(m_RButtonOptimized);

			// RadioButton Series by step Size
			m_RButtonStepSizeConstant = new LMSRadioButton();
			// The control name differs from the field name, which matters to anything that looks
			// controls up by Name.
			m_RButtonStepSizeConstant.Name = "m_RButtonStepModeConstant";
			m_RButtonStepSizeConstant.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			m_RButtonStepSizeConstant.Location = new System.Drawing.Point(10, m_ZStackControl.Bottom + 25);
			m_RButtonStepSizeConstant.Size = new System.Drawing.Size(30, 25);
			m_RButtonStepSizeConstant.Text = "";
			m_RButtonStepSizeConstant.Tag = EStepMode.eConstantStepSize;
			m_RButtonStepSizeConstant.Click +=new EventHandler(OnSectionsChanged);
			m_EnablerStepSizeConstant = new ScanDependentEnabler(m_RButtonStepSizeConstant);

			m_LabelOptimized = new LMSLabel();
			m_LabelOptimized.Name = "m_LabelOptimized";
			m_LabelOptimized.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			m_LabelOptimized.Location = new System.Drawing.Point(0, 0);
			m_LabelOptimized.Size = new System.Drawing.Size(0, 0);
			m_LabelOptimized.TextAlign = ContentAlignment.MiddleLeft;
			m_LabelOptimized.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleZScan_Optimized");

			// The link's initial visibility and enabled state come from the same nodes that
			// OnUpdateObserver watches later.
			m_LinkLabelCompensation = new LMSLinkLabel();
			m_LinkLabelCompensation.Name = "m_LinkLabelCompensation";
			m_LinkLabelCompensation.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			m_LinkLabelCompensation.Location = new System.Drawing.Point(0, 0);
			m_LinkLabelCompensation.Size = new System.Drawing.Size(0, 0);
			m_LinkLabelCompensation.Text = "Compensation";
			m_LinkLabelCompensation.Click += new EventHandler(m_LinkLabelCompensation_Click);
			m_LinkLabelCompensation.Visible = (bool)ServerStateNode_Root.Instance.Confocal.StackIntensityCompensation.CanDo.Get();
			m_LinkLabelCompensation.MouseMove += new MouseEventHandler(m_LinkLabelCompensation_MouseMove);
			m_LinkLabelCompensation.Enabled = !GUISubject.GUISubjectNode.Instance.ZCompensationDialogVisible.Value;
			m_ToolTip.SetToolTip(m_LinkLabelCompensation, "Compensation of Intensity Loss");

			// add controls
			this.Controls.Add(m_RButtonSteps);
			this.Controls.Add(m_RButtonOptimized);
			this.Controls.Add(m_RButtonStepSizeConstant);

			this.Controls.Add(m_LabelNoOfSteps);
			this.Controls.Add(m_LabelZStep);
			this.Controls.Add(m_LabelOptimized);

			this.Controls.Add(m_TextBoxNoOfSteps);
			this.Controls.Add(m_TextBoxZStep);
			this.Controls.Add(m_LabelStepSizeUnit);

			this.Controls.Add(m_LabelZVolume);
			this.Controls.Add(m_LabelZVolumeValue);
			this.Controls.Add(m_LabelZVolumeUnit);
			this.Controls.Add(m_LinkLabelCompensation);

			this.Controls.Add( m_LabelTravelRange );
			this.Controls.Add( m_LabelTravelRangeUnit );
			this.Controls.Add( m_LabelTravelRangeValue );
		}

		/// <summary>
		/// CreateContextMenu
		/// </summary>
		protected void CreateContextMenu()
		{
			// Builds the move-to menu from the markers currently shown: focus plane, plane, begin,
			// centre, end, in that order.
			RALVONOContextMenu contextMenu = new RALVONOContextMenu();

			if (m_ZStackControl.IsAFPlanePosition)
			{
				MenuCommand miFocus = new MenuCommand();
				miFocus.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleZScan_FocusPlane");
				miFocus.Click += new EventHandler(OnGotoAFPosition);
				contextMenu.MenuCommands.Add(miFocus);
			}

			if( m_ZStackControl.IsFocus )
			{
				MenuCommand miFocus = new MenuCommand();
				miFocus.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleZScan_Plane");
				miFocus.Click += new EventHandler(OnGotoFocusPosition);
				contextMenu.MenuCommands.Add(miFocus);
			}

			if (m_ZStackControl.LeftEdge)
			{
				MenuCommand miLeft = new MenuCommand();
				miLeft.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleZScan_Begin");
				miLeft.Click += new EventHandler(OnGotoLeftPosition);
				contextMenu.MenuCommands.Add(miLeft);
			}

			// The centre entry needs both edges, since OnGotoCenterPosition averages the two
			// positions.
			if(m_ZStackControl.LeftEdge && m_ZStackControl.RightEdge)
			{
				MenuCommand miCenter = new MenuCommand();
				miCenter.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleZScan_Center");
				miCenter.Click += new EventHandler(OnGotoCenterPosition);
				contextMenu.MenuCommands.Add(miCenter);
			}

			if (m_ZStackControl.RightEdge)
			{
				MenuCommand miRight = new MenuCommand();
				miRight.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleZScan_End");
				miRight.Click += new EventHandler(OnGotoRightPosition);
				contextMenu.MenuCommands.Add(miRight);
			}

			// The menu opens just under the goto button, offset 3 pixels right and 2 pixels down.
			contextMenu.Show(this, new Point(m_ButtonGoTo.Left + 3, m_ButtonGoTo.Bottom + 2));
		}


		protected void CreatePlaneContextMenu()
		{
			// Each plane gets exactly one entry: Reset when it is shown, Set when it is not.
			RALVONOContextMenu contextMenu = new RALVONOContextMenu();

			if (m_ZStackControl.IsAFPlanePosition)
			{
				MenuCommand miReset = new MenuCommand();
				miReset.Text = "Reset Focus Plane";
				miReset.Click += new EventHandler(OnResetAFPlanePositionClicked);
				contextMenu.MenuCommands.Add(miReset);
			}
			else
			{
				MenuCommand miSet = new MenuCommand();
				miSet.Text = "Set Focus Plane";
				miSet.Click += new EventHandler(OnSetAFPlanePositonClicked);
				contextMenu.MenuCommands.Add(miSet);
			}

			if (m_ZStackControl.IsFocus)
			{
				MenuCommand miReset = new MenuCommand();
				miReset.Text = "Reset Plane";
				miReset.Click += new EventHandler(OnResetPlanePositionClicked);
				contextMenu.MenuCommands.Add(miReset);
			}
			else
			{
				MenuCommand miSet = new MenuCommand();
				miSet.Text = "Set Plane";
				miSet.Click += new EventHandler(OnSetPlanePositionClicked);
				contextMenu.MenuCommands.Add(miSet);
			}

			// The menu opens just under the focus button.
			contextMenu.Show(this, new Point(m_ButtonFocus.Left + 3, m_ButtonFocus.Bottom + 2));
		}

		/// <summary>
		/// InitComboZPositionMode
		/// </summary>
		protected void InitComboZPositionMode()
		{
			try
			{
				// The mode list and current mode are read first; a failure anywhere below shows
				// the message box.
				Array usemode = (Array)ServerStateNode_Root.Instance.Acquire.ZUseModeList.Get();
				int nCurrentModeIndex = (int)ServerStateNode_Root.Instance.Acquire.ZPositionMode.Get();

				m_ComboBoxZMovement.Items.Clear();

				ArrayList usemodeArray = new ArrayList();
				// A fresh ArrayList becomes Tag before filling, so index lookups always use the
				// table built alongside these Items.
				m_ComboBoxZMovement.Tag = usemodeArray;

				// hide zposition mode for single mode
				if (usemode.Length > 1)
				{
					// The combo box appears only when more than one mode is offered. Otherwise it
					// is hidden and Tag stays empty.
					m_ComboBoxZMovement.Visible = true;

					for (int ii = 0; ii < usemode.Length; ii++)
					{
						EZUseMode mode = (EZUseMode)usemode.GetValue(ii);

						try
						{
							// Entry text is a resource lookup keyed by the enum name. If the
							// lookup throws, the enum name itself is added.
							m_ComboBoxZMovement.Items.Add(ResLibrary.ResObj.Instance.GetString(mode.ToString()));
						}
						catch (Exception e)
						{
							DebugSystem.Trace(e.ToString());
							Console.WriteLine("Exception :" + e.Message);

							m_ComboBoxZMovement.Items.Add(mode.ToString());
						}

						// Added after the text so Items and Tag keep the same index for each mode.
						usemodeArray.Add(mode);

						if (mode == (EZUseMode)nCurrentModeIndex)
						{
							// Selects the entry that matches the server's current mode; with no
							// match, nothing is selected.
							m_ComboBoxZMovement.SelectedIndex = ii;
						}
					}
				}
				else
				{
					m_ComboBoxZMovement.Visible = false;
				}
			}
			catch(Exception e)
			{
				DebugSystem.Trace(e.ToString());
				Console.WriteLine("Exception :" + e.Message);

				RALVONOMessageBox.Show("Can't initialize z position mode.");
			}
		}

		/// <summary>
		/// InitSeriesControls
		/// </summary>
		protected void InitSeriesControls()
		{
			// Reads every value it needs from the server, then sets range, actuator, steps, edges,
			// thresholds and text boxes on the stack control. It ends with plane, volume, goto and
			// travel range.
			EZUseMode mode = (EZUseMode)(int) ServerStateNode_Root.Instance.Acquire.ZPositionMode.Get();
			double dZMax = (double)			ServerStateNode_Root.Instance.Acquire.ZPositionMax.Get();
			double dZMin = (double)			ServerStateNode_Root.Instance.Acquire.ZPositionMin.Get();
			double dActualZ = (double)		ServerStateNode_Root.Instance.Acquire.ZPosition.Get();
			string strZPositionUnit = (string)ServerStateNode_Root.Instance.Acquire.ZPositionUnit.Get();

			// wide range threshold
			bool bIsThresholdPossible = (bool)ServerStateNode_Root.Instance.Acquire.IsZWideThresholdPossible.Get();
			bool bIsUpperThreshold = (bool)   ServerStateNode_Root.Instance.Acquire.IsZWideUpperThreshold.Get();
			bool bIsLowerThreshold = (bool)	 ServerStateNode_Root.Instance.Acquire.IsZWideLowerThreshold.Get();
			double dUpperThreshold = (double) ServerStateNode_Root.Instance.Acquire.ZWideUpperThreshold.Get();
			double dLowerThreshold = (double) ServerStateNode_Root.Instance.Acquire.ZWideLowerThreshold.Get();
				
			// z properties
			int nSections			 = (int) (uint)	ServerStateNode_Root.Instance.Acquire.ZStackInfo.SectionsCount.Get();
			double dStepSize			 = (double)     ServerStateNode_Root.Instance.Acquire.ZStackInfo.StepSize.Get();
			string strStepSizeUnit	 = (string)     ServerStateNode_Root.Instance.Acquire.ZStackInfo.StepSizeUnit.Get();

			bool bBeginEdge			 = (Boolean)     ServerStateNode_Root.Instance.Acquire.ZStackInfo.IsBeginSet.Get();
			bool bEndEdge			 = (Boolean)     ServerStateNode_Root.Instance.Acquire.ZStackInfo.IsEndSet.Get();

			double dBeginValue		 = (double)     ServerStateNode_Root.Instance.Acquire.ZStackInfo.BeginValue.Get();
			double dEndValue			 = (double)     ServerStateNode_Root.Instance.Acquire.ZStackInfo.EndValue.Get();

			uint uiOptimalSec		 = (uint)        ServerStateNode_Root.Instance.Acquire.ZStackInfo.OptimalSectionsCount.Get();
			double dOptimalStepSize	 = (double)      ServerStateNode_Root.Instance.Acquire.ZStackInfo.OptimalStepSize.Get();
			bool bInverse			 = (bool) ServerStateNode_Root.Instance.Microscope.IsInversMicStand.Get();

			// section mode
			InitSectionControls();

			// series control values
			m_ZStackControl.ChangeOrientation = true;
			// Limits in descending order are swapped and the control's orientation flag is
			// cleared, so Minimum is always below Maximum.
			if (dZMax < dZMin)
			{
				m_ZStackControl.ChangeOrientation = false;

				double dTemp = dZMax;
				dZMax = dZMin;
				dZMin = dTemp;
			}

			// track wide limit is 98%
			double dTrackWidePercent = 0.98;
			// In track-with-scan mode the full range is used; otherwise the range is shrunk to 98
			// percent around its centre.
			if (mode == EZUseMode.TRACK_WITH_SCAN_MODE)  // FreeMode
				dTrackWidePercent = 1.0;

			m_ZStackControl.Unit = "" + (char)0xb5 + 'm';
			double dRange;
			// A range that crosses zero is max minus min. Limits 0.01 and -0.01 give 0.02, centre
			// 0, and after 98 percent -0.0098 to 0.0098.
			if (dZMax > 0 && dZMin <= 0)
			{
				dRange = dZMax - dZMin;
			}
			else
			{
				// Otherwise the difference of magnitudes is used. Limits 0.01 and 0.03 give 0.02,
				// centre 0.02, and after 98 percent 0.0102 to 0.0298.
				dRange = Math.Abs(Math.Abs(dZMax) - Math.Abs(dZMin));
			}
			double dRangeCenter = dZMin + dRange / 2.0;
			dRange = dRange * dTrackWidePercent;
			dZMin = dRangeCenter - dRange / 2.0;
			dZMax = dRangeCenter + dRange / 2.0;

			// set maximum and minimum
			m_ZStackControl.Maximum = dZMax * m_MeterFactor;
			m_ZStackControl.Minimum = dZMin * m_MeterFactor;

			// set actuator
			m_ZStackControl.ActuatorPosition = dActualZ * m_MeterFactor;

			// set sections
			m_ZStackControl.Steps = nSections;

			// left edge
			m_ZStackControl.LeftEdge = bBeginEdge;
			m_ZStackControl.CaptionLeft = ResLibrary.ResObj.Instance.GetString("ID_ModuleZScan_Begin");
			m_ZStackControl.CaptionRight = ResLibrary.ResObj.Instance.GetString("ID_ModuleZScan_End");
			if (bBeginEdge)
			{
				// A set edge shows its stored value; an unset edge sits on the current stage
				// position.
				m_ZStackControl.LeftPosition = dBeginValue * m_MeterFactor;
			}
			else
			{
				m_ZStackControl.LeftPosition = dActualZ * m_MeterFactor;
			}

			// right edge
			m_ZStackControl.RightEdge = bEndEdge;
			if (bEndEdge)
			{
				m_ZStackControl.RightPosition = dEndValue * m_MeterFactor;
			}
			else
			{
				m_ZStackControl.RightPosition = dActualZ * m_MeterFactor;
			}

			// thresholds
			m_ZStackControl.IsUpperThreshold = (bIsUpperThreshold && bIsThresholdPossible && mode == EZUseMode.eUseZWide);
			m_ZStackControl.IsLowerThreshold = (bIsLowerThreshold && bIsThresholdPossible && mode == EZUseMode.eUseZWide);
			m_ZStackControl.UpperThreshold = dUpperThreshold * m_MeterFactor;
			m_ZStackControl.LowerThreshold = dLowerThreshold * m_MeterFactor;

			// set debug values
			m_TextBoxNoOfSteps.Text = nSections.ToString();
			double dStepFacotor = dStepSize * m_MeterFactor;
			dStepFacotor = Math.Round(dStepFacotor, 3);
			m_TextBoxZStep.Text = String.Format( Thread.CurrentThread.CurrentCulture, m_TextFormat, dStepFacotor );
			strStepSizeUnit = "" + (char)0xb5 + 'm';

			// All three unit labels get the same unit string.
			m_LabelStepSizeUnit.Text = strStepSizeUnit;
			m_LabelZVolumeUnit.Text = strStepSizeUnit;
			m_LabelTravelRangeUnit.Text = strStepSizeUnit;

			// z plane position
			GetPlanePosition();

			// update z volume
			UpdateZVolume();
			UpdateGotoButton();
			UpdateTravelRange();
		}

		/// <summary>
		/// UpdateTravelRange
		/// </summary>
		protected void UpdateTravelRange( )
		{
			// Min minus max of the server limits, scaled, rounded to two decimals, then made
			// positive. Min 0 and max 0.0005 give -500 and show as 500.
			double dTravelRange = ServerStateNode_Root.Instance.Acquire.ZPositionMin.Value - ServerStateNode_Root.Instance.Acquire.ZPositionMax.Value ;
			dTravelRange *= m_MeterFactor;
			dTravelRange = System.Math.Round( dTravelRange, 2);
			dTravelRange = System.Math.Abs( dTravelRange );
			m_LabelTravelRangeValue.Text = dTravelRange.ToString();
		}

		/// <summary>
		/// UpdateComboZPositionMode
		/// </summary>
		protected void UpdateComboZPositionMode()
		{
			try
			{
				// Reselects the entry for the current mode using the Tag table. A mode not in the
				// table leaves the selection unchanged.
				int nCurrentModeIndex = (int)ServerStateNode_Root.Instance.Acquire.ZPositionMode.Get();
				ArrayList usemodeArray = (ArrayList)m_ComboBoxZMovement.Tag;
                
				for (int ii = 0; ii < usemodeArray.Count; ii++)
				{
					EZUseMode mode = (EZUseMode)usemodeArray[ii];

					if ((int)mode == nCurrentModeIndex)
					{
						m_ComboBoxZMovement.SelectedIndex = ii;
					}
				}
			}
			catch(Exception e)
			{
				DebugSystem.Trace(e.ToString());
				Console.WriteLine("Exception :" + e.Message);

				RALVONOMessageBox.Show("Can't update z position mode.");
			}
		}

		/// <summary>
		/// UpdateSeriesControls
		/// </summary>
		protected void UpdateSeriesControls()
		{
			// Refreshes actuator, steps, edges and text boxes from the server without touching
			// range, thresholds or section mode. Errors are only traced.
			try
			{
				// update z properties
				double dCurrentZ = (double)ServerStateNode_Root.Instance.Acquire.ZPosition.Get();
				int nSections = (int)(uint)ServerStateNode_Root.Instance.Acquire.ZStackInfo.SectionsCount.Get();
				double dStepSize = (double)ServerStateNode_Root.Instance.Acquire.ZStackInfo.StepSize.Get();
				Boolean bBeginEdge = (Boolean)ServerStateNode_Root.Instance.Acquire.ZStackInfo.IsBeginSet.Get();
				Boolean bEndEdge = (Boolean)ServerStateNode_Root.Instance.Acquire.ZStackInfo.IsEndSet.Get();
				double dBeginValue = (double)ServerStateNode_Root.Instance.Acquire.ZStackInfo.BeginValue.Get();
				double dEndValue = (double)ServerStateNode_Root.Instance.Acquire.ZStackInfo.EndValue.Get();
				int nOptimalSec =	(int)(uint)ServerStateNode_Root.Instance.Acquire.ZStackInfo.OptimalSectionsCount.Get();
				double dOptimalStepSize = (double)ServerStateNode_Root.Instance.Acquire.ZStackInfo.OptimalStepSize.Get();
				string strZPositionUnit = (string)ServerStateNode_Root.Instance.Acquire.ZPositionUnit.Get();
				Boolean bIsZStackBidirectional = (Boolean)ServerStateNode_Root.Instance.Acquire.ZStackInfo.IsBidirectional.Value;

				// The actuator marker always follows the server's current Z.
				m_ZStackControl.ActuatorPosition = dCurrentZ * m_MeterFactor;
				m_ZStackControl.Steps = nSections;

				// left edge
				m_ZStackControl.LeftEdge = bBeginEdge;
				// As in InitSeriesControls, an unset edge follows the current position.
				if (bBeginEdge)
				{
					m_ZStackControl.LeftPosition = dBeginValue * m_MeterFactor;
				}
				else
				{
					m_ZStackControl.LeftPosition = dCurrentZ * m_MeterFactor;
				}

				// right edge
				m_ZStackControl.RightEdge = bEndEdge;
				if (bEndEdge)
				{
					m_ZStackControl.RightPosition = dEndValue * m_MeterFactor;
				}
				else
				{
					m_ZStackControl.RightPosition = dCurrentZ * m_MeterFactor;
				}

				// set debug values
				m_TextBoxNoOfSteps.Text = nSections.ToString();
				double dStepFacotor = dStepSize * m_MeterFactor;
				dStepFacotor = Math.Round(dStepFacotor, 3);
				m_TextBoxZStep.Text = String.Format( Thread.CurrentThread.CurrentCulture, m_TextFormat, dStepFacotor );

				// update z volume
				UpdateZVolume();
				UpdateGotoButton();
			}
			catch (Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
			}
		}

		/// <summary>
		/// UpdateThreshold
		/// </summary>
		protected void UpdateThreshold()
		{
			try
			{
				// Recomputes only the threshold markers, with the same visibility rule as
				// InitSeriesControls.
				EZUseMode mode = (EZUseMode)(int)ServerStateNode_Root.Instance.Acquire.ZPositionMode.Get();

				// wide range threshold
				bool bIsThresholdPossible	= (bool)ServerStateNode_Root.Instance.Acquire.IsZWideThresholdPossible.Get();
				bool bIsUpperThreshold		= (bool)ServerStateNode_Root.Instance.Acquire.IsZWideUpperThreshold.Get();
				bool bIsLowerThreshold		= (bool)ServerStateNode_Root.Instance.Acquire.IsZWideLowerThreshold.Get();

				double dUpperThreshold		= (double)ServerStateNode_Root.Instance.Acquire.ZWideUpperThreshold.Get();
				double dLowerThreshold		= (double)ServerStateNode_Root.Instance.Acquire.ZWideLowerThreshold.Get();
				
				m_ZStackControl.IsUpperThreshold = (bIsUpperThreshold && bIsThresholdPossible && mode == EZUseMode.eUseZWide);
				m_ZStackControl.IsLowerThreshold = (bIsLowerThreshold && bIsThresholdPossible && mode == EZUseMode.eUseZWide);
				m_ZStackControl.UpperThreshold = dUpperThreshold * m_MeterFactor;
				m_ZStackControl.LowerThreshold = dLowerThreshold * m_MeterFactor;
			}
			catch (Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
			}
		}

		/// <summary>
		/// UpdateStepSize
		/// </summary>
		protected void UpdateStepSize()
		{
			try
			{
				// SectionsCount is stored as uint and cast through uint to int for the text box
				// and step marks.
				int nSections = (int)(uint)			ServerStateNode_Root.Instance.Acquire.ZStackInfo.SectionsCount.Get();
				double dStepSize = (double)			ServerStateNode_Root.Instance.Acquire.ZStackInfo.StepSize.Get();

				m_TextBoxNoOfSteps.Text = nSections.ToString();
				m_ZStackControl.Steps = nSections;

				// update text box
				double dStepFacotor = dStepSize * m_MeterFactor;
				dStepFacotor = Math.Round(dStepFacotor, 3);
				m_TextBoxZStep.Text = String.Format( Thread.CurrentThread.CurrentCulture, m_TextFormat, dStepFacotor );

				// update z volume
				UpdateZVolume();
			}
			catch (Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
			}
		}

		/// <summary>
		/// InitSectionControls
		/// </summary>
		protected void InitSectionControls()
		{
			// Sets radio buttons and text-box enabling from the two mode flags, with optimized
			// taking precedence.
			bool bConstantStepSize	= (bool)ServerStateNode_Root.Instance.Acquire.ZStackInfo.StepSizeConstant.Get();
			bool bOptimized			= (bool)ServerStateNode_Root.Instance.Acquire.ZStackInfo.UseSystemOptimizedCalculation.Get();
			Boolean bBidirectional	= ServerStateNode_Root.Instance.Acquire.ZStackInfo.IsBidirectional.Value;

			// disable text boxes for Optimized mode
			m_TextBoxNoOfSteps.Enabled = !bOptimized;
			m_TextBoxZStep.Enabled = !bOptimized;

			// set Radion Button
			m_RButtonSteps.Checked = !bOptimized && !bConstantStepSize;
			m_RButtonStepSizeConstant.Checked = bConstantStepSize && !bOptimized;
			m_RButtonOptimized.Checked = bOptimized;
		}

		/// <summary>
		/// UpdateSectionsControls
		/// </summary>
		protected void UpdateSectionsControls()
		{
			try
			{
				// Mode controls first, then the values, which may change with the mode.
				InitSectionControls();
				UpdateSeriesControls();
			}
			catch (Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
			}
		}

		/// <summary>
		/// GetZVolume
		/// </summary>
		protected double GetZVolume()
		{
			// Volume in display units: the distance between the edges when both are set, otherwise
			// 0. Edges at 5 and -15 give 20.
			double dZVolume = 0.0;

			if (m_ZStackControl.LeftEdge && m_ZStackControl.RightEdge)
			{
				dZVolume = Math.Abs(m_ZStackControl.RightPosition - m_ZStackControl.LeftPosition);
			}

			return dZVolume;
		}

		/// <summary>
		/// UpdateZVolume
		/// </summary>
		protected void UpdateZVolume()
		{
			try
			{
				// update z volume
				double dZVolume;

				// Any volume above zero gets a translucent red background; zero gets translucent
				// grey.
				dZVolume = GetZVolume();

				// color of text
				m_LabelZVolumeValue.BackColor = (dZVolume > 0.0) ? 
					Color.FromArgb(150, Color.Red) : Color.FromArgb(150, LMSColor.DustyGray);

				// The text is rounded to three decimals, and the caption is rebuilt from it.
				dZVolume = Math.Round(GetZVolume(), 3);
				m_LabelZVolumeValue.Text = dZVolume.ToString();

				SetModuleCaption();
			}
			catch (Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
			}
		}

		/// <summary>
		/// UpdateGotoButton
		/// </summary>
		protected void UpdateGotoButton()
		{
			// Enabled when the move-to menu would have at least one entry.
			m_ButtonGoTo.Enabled = m_ZStackControl.LeftEdge || m_ZStackControl.RightEdge || m_ZStackControl.IsFocus || m_ZStackControl.IsAFPlanePosition;
		}

		/// <summary>
		/// CheckScanMode
		/// </summary>
		private void CheckScanMode()
		{
			// A scan mode name containing "xz" switches the panel to the horizontal (Y) direction;
			// any other name keeps vertical Z.
			string strMode = (string)ServerStateNode_Root.Instance.Acquire.ActiveScanMode.Get();

			if (strMode.IndexOf("xz") >= 0)
			{
				m_eZStackDirection = ZStackDirection.eHorizontal;
				m_LabelZStep.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleZScan_ySteps");
				m_LabelZVolume.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleZScan_YVolume");
				// The Y branch sets a fixed caption; later SetModuleCaption calls, such as from
				// UpdateZVolume, rebuild it from the resource caption.
				this.Text = "Y-Stack";
				m_ZStackControl.CaptionPos = "y-Position [µm]";

				LinkHelp("DLG_acquire_y_stack.html");
			}
			else
			{
				// The Z branch rebuilds the standard caption and links the Z-stack help page.
				m_eZStackDirection = ZStackDirection.eVertical;
				m_LabelZStep.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleZScan_zSteps");
				m_LabelZVolume.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleZScan_ZVolume");
				SetModuleCaption();
				m_ZStackControl.CaptionPos = "z-Position [µm]";
				
				LinkHelp("DLG_acquire_z_stack.html");
			}

			// The stack control's direction follows the branch chosen above.
			m_ZStackControl.Direction = m_eZStackDirection;
		}

		private void m_LinkLabelCompensation_Click(object sender, EventArgs e)
		{
			// Opens the compensation dialog through the GUI flag and disables the link right away.
			// SubjectManager.Update then notifies every observer, including this one, which keeps
			// the link disabled.
			GUISubject.GUISubjectNode.Instance.ZCompensationDialogVisible.Value = true;
			m_LinkLabelCompensation.Enabled = false;
			SubjectManager.Update();
		}

		private void m_LinkLabelCompensation_MouseMove(object sender, MouseEventArgs e)
		{
		}
    }
}
