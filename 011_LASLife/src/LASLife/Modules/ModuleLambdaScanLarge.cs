/*
 * Shows and edits the lambda excitation scan settings that live in the ServerStateNode_Root tree
 * under Confocal.LambdaExcitation and Confocal.Lambda: the light source, the begin and end
 * wavelengths, the step count and step size, the automatic SP unit movement options, the bandwidth
 * mode and size, and the SP channel. The constructor registers an observer on those nodes, and
 * OnUpdateObserver re-reads only the groups whose nodes changed. User edits go through handlers
 * that parse the text, check or clamp it, write the node, call m_Observer.Update() and redraw the
 * affected fields. ResizeControls places every control at fixed coordinates, shows or hides rows
 * by checkbox and bandwidth mode, and sets the panel height from the lowest control. The controls
 * must be created before any Init or Update method runs, because those methods use them without
 * null checks.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using BRABETIX;
using VelmeTro.GUI;
using VelmeTro.SubControls;
using SoftwarePatterns;
using HWServerConnection;
using LASLife;
using System.Text;

namespace LASLife.Modules
{
	/// <summary>
	/// A fly-in control panel whose controls are built in code rather than by a designer. Their
	/// positions come only from ResizeControls, so the Location and Size values given at creation
	/// are placeholders that get overwritten.
	/// </summary>
	public class ModuleLambdaScanLarge : VelmeTro.GUI.LMSControlPanel
	{
		/// <summary>
		/// Created in the constructor and disposed in Dispose. Every handler that writes a server
		/// node calls m_Observer.Update() afterwards, and OnUpdateObserver asks it which registered
		/// nodes changed.
		/// </summary>
		IObserver				m_Observer				= null;

		/// <summary>
		/// Labels hold captions, units or computed read-only values. Only m_LabelTotalRangeValue
		/// shows data, which UpdateRangeProperties computes as end minus begin.
		/// </summary>
		LMSLabel				m_LabelBandWidthLightSource= null;
		LMSComboBox				m_ComboBoxLightSource	= null;

		LMSLabel				m_LabelBegin			= null;
		LMSLabel				m_LabelBeginUnit		= null;
		LMSLabel				m_LabelEnd				= null;
		LMSLabel				m_LabelEndUnit			= null;
		LMSLabel				m_LabelTotalRange		= null;
		LMSLabel				m_LabelTotalRangeUnit	= null;
		LMSLabel				m_LabelSteps			= null;
		LMSLabel				m_LabelStepsUnit		= null;
		LMSLabel				m_LabelGapSP		= null;
		LMSLabel				m_LabelGapSPUnit	= null;
		LMSLabel				m_LabelMaxLambda		= null;
		LMSLabel				m_LabelMaxLambdaUnit	= null;
		LMSLabel				m_LabelTotalRangeValue	= null;
		LMSLabel				m_LabelIncrement		= null;
		LMSLabel				m_LabelLambdaSteps		= null;
		LMSLabel				m_LabelLambdaStepsUnit	= null;

		/// <summary>
		/// Input boxes whose TextSubmitted events carry the user's edits. Each handler parses its
		/// own box and writes exactly one server node, except the begin and end handlers, which
		/// also read the other bound.
		/// </summary>
		RALVONOTextBox				m_TextBoxBegin			= null;
		RALVONOTextBox				m_TextBoxEnd			= null;
		RALVONOTextBox				m_TextBoxSteps			= null;
		RALVONOTextBox				m_TextBoxGapSPUnit		= null;
		RALVONOTextBox				m_TextBoxSPUnitMaxLambda	= null;
		RALVONOTextBox				m_TextBoxIncrement		= null;
		RALVONOTextBox				m_TextBoxLambdaStepSize	= null;

		LMSLabel				m_LabelPMTSelection		= null;
		LMSCheckBox				m_CheckBoxSPAutomatic	= null;
		protected LMSToolBar	m_ToolBarPMTSelection	= null;
		LMSLabel				m_LabelLambdaBandWidthMode	= null;
		LMSComboBox				m_ComboBoxLambdaBandWidthMode	= null;
		LMSLabel				m_LabelLambdaBandWidthSize	= null;
		RALVONOTextBox				m_TextBoxLambdaBandWidthSize	= null;

		/// <summary>
		/// Each enabler wraps one control or a group of controls. m_EnablerCheckBoxSPAutomatic also
		/// receives the hardware capability flag through SetAdditionalEnableState in
		/// InitSPAutomaticMode.
		/// </summary>
		ScanDependentEnabler	m_EnablerCheckBoxSPAutomatic	= null;
		ScanDependentEnabler	m_EnablerLightSource	= null;
		ScanDependentEnabler	m_EnablerListControls	= null;
		ScanDependentEnabler	m_EnablerBandWidthMode	= null;
		ScanDependentEnabler	m_EnablerBandWidthSize	= null;
		ScanDependentEnabler	m_EnablerPMTSelection	= null;

		/// <summary>
		/// Loaded from resources in InitControl. OnPaint draws it beside the bracket between the
		/// Steps and Step size rows, and it is skipped when the resource lookup returns null.
		/// </summary>
		protected Bitmap m_Bitmap_Chain	= null;

		public ModuleLambdaScanLarge()
		{
			LinkHelp("DLG_acquire_lambda_excitation_lambda_scan_settings.html");

			// Each Register call adds one node to the set that OnUpdateObserver checks with
			// HasEntryChanged. A node that is not registered here never triggers a refresh, so any
			// new bound field needs both a Register line and a branch in OnUpdateObserver.
			m_Observer = SubjectManager.CreateObserver("ModuleLambdaScan");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.LambdaExcitation.ExcitationGapToSPUnit);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.LambdaExcitation.IsAutomaticSPUnitMovementActive);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LaserLineIndex);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaStepSize);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.LambdaExcitation.StepCount);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.LambdaExcitation.SPUnitMaxLambdaInAutomaticMode);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.LambdaExcitation.WavelengthBegin);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.LambdaExcitation.WavelengthEnd);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.Lambda.SPChannel);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaExcitationMode);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaExcitationLightSource);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.LambdaExcitation.CanDoAutomaticSPUnitMovement);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaBandWithModeForSPUnitMovement);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaBandWithSize);

			// InitControl runs first so m_Bitmap_Chain and the caption exist before the first
			// paint. CreateControls must come before the two update calls because those calls
			// write into the text boxes it creates.
			InitControl();
			CreateControls();
			UpdateRangeProperties();
			UpdateLambdaStepSize();

		}

		protected override void Dispose(bool disposing)
		{
			// The observer is released before the base class disposes the child controls. After
			// this point no further observer events can reach OnUpdateObserver.
			if( m_Observer != null )
				m_Observer.Dispose();

			base.Dispose(disposing);
		}

		/// <summary>
		/// Each registered node is tested on its own, so one notification can run several
		/// refreshes. If WavelengthBegin and StepCount both changed, for example,
		/// UpdateRangeProperties runs twice. The refresh methods only re-read server state, so
		/// running them again gives the same result.
		/// </summary>
		private void OnUpdateObserver(object sender, EventArgs e)
		{
			// A change to either the active flag or the capability flag runs InitSPAutomaticMode
			// again, because the checkbox's checked and enabled states depend on both.
			if(m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Confocal.LambdaExcitation.IsAutomaticSPUnitMovementActive) ||
				m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Confocal.LambdaExcitation.CanDoAutomaticSPUnitMovement))
				InitSPAutomaticMode();

			if(m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaBandWithModeForSPUnitMovement))
				InitLamdaBandWidthControls();

			// Only the bandwidth size box is updated here. The mode combo is rebuilt only when the
			// mode node itself changes.
			if(m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaBandWithSize))
				m_TextBoxLambdaBandWidthSize.Text = HWServerConnection.ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaBandWithSize.Get().ToString();

			if(m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaExcitationLightSource))
				InitLightSourceControls();

			if(m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Confocal.LambdaExcitation.WavelengthBegin))
				UpdateRangeProperties();

			if(m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Confocal.LambdaExcitation.WavelengthEnd))
				UpdateRangeProperties();

			// A channel change rebuilds the toolbar so the checked button follows the server
			// value, and it also re-reads the range fields.
			if(m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Confocal.Lambda.SPChannel))
				{
					InitPMTSelectionToolBar();
					UpdateRangeProperties();
				}

			if(m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Confocal.LambdaExcitation.StepCount))
					UpdateRangeProperties();
			// The step size is shown by its own method, so a step size change does not touch the
			// range fields, and a range change does not touch the step size.
			if(m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaStepSize))
					UpdateLambdaStepSize();
			if(m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Confocal.LambdaExcitation.SPUnitMaxLambdaInAutomaticMode))
				UpdateRangeProperties();
			if(m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Confocal.LambdaExcitation.ExcitationGapToSPUnit))
				UpdateRangeProperties();
		}

		/// <summary>
		/// The combo's items were added by InitLightSourceControls in the same order as
		/// LambdaExcitationLightSourceList, so a combo index maps directly to an element of that
		/// array. The bounds check skips the -1 index that the combo reports when nothing is
		/// selected.
		/// </summary>
		private void m_ComboBoxLightSource_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(m_ComboBoxLightSource.SelectedIndex >= 0 && m_ComboBoxLightSource.SelectedIndex < m_ComboBoxLightSource.Items.Count)
			{
				try
				{
					// The list is fetched again on every selection rather than cached. The mapping
					// therefore uses the server's current list, which should still match the order
					// the items were built from. An invalid cast or an index past the end of the
					// array lands in the catch.
					System.Array arLightSource = (System.Array)HWServerConnection.ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaExcitationLightSourceList.Get();
					BRABETIX.EAotfQualifier eLightSource = (EAotfQualifier)arLightSource.GetValue(m_ComboBoxLightSource.SelectedIndex);
					HWServerConnection.ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaExcitationLightSource.Set( (int) eLightSource);
					// The enum value is written as an int, because the node stores integers that
					// InitLightSourceControls casts back to EAotfQualifier.
					m_Observer.Update();
				}
				catch (System.Exception ex)
				{
					DebugSystem.Trace(ex.ToString(), new object[0]);
				}
			}
		}
		/// <summary>
		/// Follows the same index-to-list mapping as the light source handler, but uses
		/// LambdaBandWithModeList, which InitLamdaBandWidthControls used to fill this combo.
		/// </summary>
		private void m_ComboBoxLambdaBandWidthMode_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(m_ComboBoxLambdaBandWidthMode.SelectedIndex >= 0 && m_ComboBoxLambdaBandWidthMode.SelectedIndex < m_ComboBoxLambdaBandWidthMode.Items.Count)
			{
				try
				{
					System.Array arLightSource = (System.Array)HWServerConnection.ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaBandWithModeList.Get();
					BRABETIX.ELambdaBandWidthMode eLambdaBandWidthMode = (BRABETIX.ELambdaBandWidthMode)arLightSource.GetValue(m_ComboBoxLambdaBandWidthMode.SelectedIndex);
					HWServerConnection.ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaBandWithModeForSPUnitMovement.Set( (int) eLambdaBandWidthMode);
					m_Observer.Update();
					// The layout is redone because the mode decides which row is visible, either
					// the max lambda row or the bandwidth size row, as ResizeControls works out.
					ResizeControls();
				}
				catch (System.Exception ex)
				{
					DebugSystem.Trace(ex.ToString(), new object[0]);
				}
			}
		}


		/// <summary>
		/// Writes the begin wavelength only if it stays strictly below the stored end. Example: end
		/// is 600 and the user types 650, so nothing is written, the message is shown, and the box
		/// goes back to the stored begin, say 500. If the stored begin were itself 600 or more, the
		/// box would show 599 instead. Text that is not a number makes Convert throw, and the catch
		/// shows a message box.
		/// </summary>
		private void m_TextBoxBegin_TextSubmitted(object sender, System.EventArgs e)
		{
			try
			{
				int nBegin = Convert.ToInt32(m_TextBoxBegin.Text);
				int nEnd = (int) HWServerConnection.ServerStateNode_Root.Instance.Confocal.LambdaExcitation.WavelengthEnd.Get();

				// The comparison uses the end read from the server, not the text in the end box,
				// so an end edit that has not been submitted does not count.
				if( nBegin < nEnd )
					{
						HWServerConnection.ServerStateNode_Root.Instance.Confocal.LambdaExcitation.WavelengthBegin.Set(nBegin);
						m_Observer.Update();
						// Re-reading all range nodes refreshes the total range label, for example
						// begin 500 and end 650 shows 150.
						UpdateRangeProperties();
					}
				else
					{
						m_TextBoxBegin.ShowValidationMessage("Sorry, this is not a valid number.");
						nBegin = (int) HWServerConnection.ServerStateNode_Root.Instance.Confocal.LambdaExcitation.WavelengthBegin.Get();
						if(nBegin < nEnd)
							m_TextBoxBegin.Text = nBegin.ToString();
						else
							m_TextBoxBegin.Text = (nEnd - 1).ToString();
					}
			}
			catch (System.Exception ex)
			{
				DebugSystem.Trace(ex.ToString(), new object[0]);
				System.Console.WriteLine("Exception :" + ex.Message);
				RALVONOMessageBox.Show("Sorry, this is not a valid number.");
			}
		}

		/// <summary>
		/// The mirror image of the begin handler: the new end must be strictly greater than the
		/// stored begin. Example: begin 500 and typed 450, so nothing is written and the box goes
		/// back to the stored end, or to 501 if the stored end is not above 500. A parse failure
		/// shows the validation message on the box rather than a message box.
		/// </summary>
		private void m_TextBoxEnd_TextSubmitted(object sender, System.EventArgs e)
		{
			try
			{
				int nEnd = Convert.ToInt32(m_TextBoxEnd.Text);
				int nBegin = (int) HWServerConnection.ServerStateNode_Root.Instance.Confocal.LambdaExcitation.WavelengthBegin.Get();

				if(  nBegin < nEnd)
					{
						HWServerConnection.ServerStateNode_Root.Instance.Confocal.LambdaExcitation.WavelengthEnd.Set(nEnd);
						m_Observer.Update();
						UpdateRangeProperties();
					}
				else
					{
						m_TextBoxEnd.ShowValidationMessage("Sorry, this is not a valid number.");
						nEnd = (int) HWServerConnection.ServerStateNode_Root.Instance.Confocal.LambdaExcitation.WavelengthEnd.Get();
						if(nBegin < nEnd)
							m_TextBoxEnd.Text = nEnd.ToString();
						else
							m_TextBoxEnd.Text = (nBegin + 1).ToString();
					}
			}
			catch (System.Exception ex)
			{
				DebugSystem.Trace(ex.ToString(), new object[0]);
				System.Console.WriteLine("Exception :" + ex.Message);
				m_TextBoxEnd.ShowValidationMessage("Sorry, this is not a valid number.");
			}
		}

		/// <summary>
		/// The step count is written as parsed, with no range check here, so any limits depend on
		/// what StepCount.Set accepts. If it throws, the catch shows the validation message.
		/// </summary>
		private void m_TextBoxSteps_TextSubmitted(object sender, System.EventArgs e)
		{
			try
			{
				int nSteps = Convert.ToInt32(m_TextBoxSteps.Text);
				HWServerConnection.ServerStateNode_Root.Instance.Confocal.LambdaExcitation.StepCount.Set(nSteps);
				m_Observer.Update();
				UpdateRangeProperties();
			}
			catch (System.Exception ex)
			{
				DebugSystem.Trace(ex.ToString(), new object[0]);
				System.Console.WriteLine("Exception :" + ex.Message);
				m_TextBoxSteps.ShowValidationMessage("Sorry, this is not a valid number.");
			}
		}

		private void m_TextBoxLambdaBandWidthSize_TextSubmitted(object sender, System.EventArgs e)
		{
			try
			{
				double d = Convert.ToDouble(m_TextBoxLambdaBandWidthSize.Text);
				HWServerConnection.ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaBandWithSize.Set(d);
				m_Observer.Update();
			}
			catch (System.Exception ex)
			{
				DebugSystem.Trace(ex.ToString(), new object[0]);
				System.Console.WriteLine("Exception :" + ex.Message);
				m_TextBoxLambdaBandWidthSize.ShowValidationMessage("Sorry, this is not a valid number.");
			}
		}

		/// <summary>
		/// The gap is written as a double. UpdateRangeProperties then shows it rounded to one
		/// decimal place, so 12.34 appears as 12.3.
		/// </summary>
		private void m_TextBoxGapSPUnit_TextSubmitted(object sender, System.EventArgs e)
		{
			try
			{
				double d = Convert.ToDouble(m_TextBoxGapSPUnit.Text);
				HWServerConnection.ServerStateNode_Root.Instance.Confocal.LambdaExcitation.ExcitationGapToSPUnit.Set(d);
				m_Observer.Update();
				UpdateRangeProperties();
			}
			catch (System.Exception ex)
			{
				DebugSystem.Trace(ex.ToString(), new object[0]);
				System.Console.WriteLine("Exception :" + ex.Message);
				m_TextBoxGapSPUnit.ShowValidationMessage("Sorry, this is not a valid number.");
			}
		}

		/// <summary>
		/// Clamps the typed value into the detection spectrum reported by DetectorList and writes
		/// the clamped value. Example: range 400 to 750 and typed 800, so the box shows 750, the
		/// range message appears, and 750 is still written to SPUnitMaxLambdaInAutomaticMode. Typed
		/// 500 is in range and is written unchanged with no message.
		/// </summary>
		private void m_TextBoxSPUnitMaxLambda_TextSubmitted(object sender, System.EventArgs e)
		{
			try
			{
				double dDetectBegin = (double) HWServerConnection.ServerStateNode_Root.Instance.Confocal.DetectorList.DetectionSpectrumBegin.Get();
				double dDetectEnd = (double) HWServerConnection.ServerStateNode_Root.Instance.Confocal.DetectorList.DetectionSpectrumEnd.Get();
				double dMaxLambda = Convert.ToDouble(m_TextBoxSPUnitMaxLambda.Text);

				// The bounds are read from DetectionSpectrumBegin and DetectionSpectrumEnd on
				// every submit, so the allowed range follows the current detector configuration.
				if(  dMaxLambda < dDetectBegin)
				{
					dMaxLambda = dDetectBegin;
					m_TextBoxSPUnitMaxLambda.Text = dMaxLambda.ToString();
					m_TextBoxSPUnitMaxLambda.ShowValidationMessage("Value must be in Detectionrange between " + dDetectBegin.ToString() + "nm - " + dDetectEnd.ToString() + " nm");
				}
				else if(dMaxLambda > dDetectEnd)

				{
					dMaxLambda = dDetectEnd;
					m_TextBoxSPUnitMaxLambda.Text = dMaxLambda.ToString();
					m_TextBoxSPUnitMaxLambda.ShowValidationMessage("Value must be in Detectionrange between " + dDetectBegin.ToString() + "nm - " + dDetectEnd.ToString() + " nm");
				}

				HWServerConnection.ServerStateNode_Root.Instance.Confocal.LambdaExcitation.SPUnitMaxLambdaInAutomaticMode.Set(dMaxLambda);
				m_Observer.Update();
				UpdateRangeProperties();
			}
			catch (System.Exception ex)
			{
				DebugSystem.Trace(ex.ToString(), new object[0]);
				System.Console.WriteLine("Exception :" + ex.Message);
				m_TextBoxSPUnitMaxLambda.ShowValidationMessage("Sorry, this is not a valid number.");
			}
		}

		private void m_TextBoxIncrement_TextSubmitted(object sender, System.EventArgs e)
		{
		}
		
		/// <summary>
		/// The step size is parsed as an integer, so text such as 2.5 fails to parse and shows the
		/// validation message instead of being rounded.
		/// </summary>
		private void m_TextBoxLambdaStepSize_TextSubmitted(object sender, System.EventArgs e)
		{
			try
			{
				int iStepSize = Convert.ToInt32(m_TextBoxLambdaStepSize.Text);
				HWServerConnection.ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaStepSize.Set(iStepSize);
				m_Observer.Update();
				UpdateLambdaStepSize();
			}
			catch (System.Exception ex)
			{
				DebugSystem.Trace(ex.ToString(), new object[0]);
				System.Console.WriteLine("Exception :" + ex.Message);
				m_TextBoxLambdaStepSize.ShowValidationMessage("Sorry, this is not a valid number.");
			}
		}

		/// <summary>
		/// The event args are cast to the toolbar's own click type. If they are some other type,
		/// the cast throws and the exception is only traced.
		/// </summary>
		private void m_ToolBarPMTSelection_ButtonClick(object sender, System.EventArgs e)
		{
			try
			{
				LMSToolBar.ToolBarBtnClickEventArgs tbbe = (LMSToolBar.ToolBarBtnClickEventArgs) e;
				// Only a button that ends up checked writes the channel. Clicking to uncheck a
				// button writes nothing, and the server channel stays as it was.
				if(tbbe.Button.CheckState)
				{
					// Each button's Tag holds the EChannel that InitPMTSelectionToolBar stored for
					// it, so the button's text number has no effect on which channel is written.
					BRABETIX.EChannel eChannel = (BRABETIX.EChannel) tbbe.Button.Tag;
					HWServerConnection.ServerStateNode_Root.Instance.Confocal.Lambda.SPChannel.Set( (int) eChannel);
					m_Observer.Update();
				}
			}
			catch (System.Exception ex)
			{
				DebugSystem.Trace(ex.ToString(), new object[0]);
			}
		}

		/// <summary>
		/// Every change of checked state, including the assignment in InitSPAutomaticMode, writes
		/// the flag back to the server and redoes the layout that shows or hides the automatic
		/// movement rows.
		/// </summary>
		private void m_CheckBoxSPAutomatic_CheckedChanged( object sender, System.EventArgs e)
		{
			HWServerConnection.ServerStateNode_Root.Instance.Confocal.LambdaExcitation.IsAutomaticSPUnitMovementActive.Set(m_CheckBoxSPAutomatic.Checked);
			m_Observer.Update();
			ResizeControls();
		}

		/// <summary>
		/// Draws three grey separator lines across the client width with a 10 pixel margin, placed
		/// under the light source combo, under the step size box and above the PMT toolbar. It then
		/// draws a black bracket that joins the Steps and Step size rows. The lines follow the
		/// controls' current positions, so they move whenever ResizeControls moves those controls.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);
			Graphics g = e.Graphics;
			int nBWStatus = (int)HWServerConnection.ServerStateNode_Root.Instance.Confocal.Lambda.BandWidthMode.Get();

			Pen pen = new Pen(VelmeTro.General.LMSColor.DustyGray);
			g.DrawLine(pen, this.ClientRectangle.Left + 10, m_ComboBoxLightSource.Bottom+8, this.ClientRectangle.Right - 10, m_ComboBoxLightSource.Bottom + 8);
			g.DrawLine(pen, this.ClientRectangle.Left + 10, m_TextBoxLambdaStepSize.Bottom+5, this.ClientRectangle.Right - 10, m_TextBoxLambdaStepSize.Bottom + 5);
			g.DrawLine(pen, this.ClientRectangle.Left + 10, m_ToolBarPMTSelection.Top - 5, this.ClientRectangle.Right - 10, m_ToolBarPMTSelection.Top - 5);
			pen.Dispose();

			pen = new Pen(Color.Black);
			// The bracket starts 3 pixels right of the steps unit label and runs 5 pixels to the
			// right at the vertical middle of each text box. Example: steps box bottom 120 with
			// height 20 gives nTop1 = 110. A vertical stroke at nLeft + 5 joins the two ends.
			int nLeft = m_LabelStepsUnit.Right+3;
			int nTop1 = m_TextBoxSteps.Bottom - m_TextBoxSteps.Height/2;
			int nTop2 = m_TextBoxLambdaStepSize.Bottom - m_TextBoxLambdaStepSize.Height/2;
			g.DrawLine(pen, nLeft, nTop1, nLeft+5, nTop1);
			g.DrawLine(pen, nLeft, nTop2, nLeft+5, nTop2);
			g.DrawLine(pen, nLeft + 5, nTop1, nLeft+5, nTop2);		

			// The chain image sits 8 pixels right of the bracket start and is centred vertically
			// on the Steps row.
			if (m_Bitmap_Chain != null)
				g.DrawImage(m_Bitmap_Chain,nLeft + 8,nTop1 - m_Bitmap_Chain.Height/2);
			pen.Dispose();
		}

		/// <summary>
		/// Layout is redone on every resize. ResizeControls may itself change Height, which can
		/// raise another resize, but the height check in ResizeControls stops the repeat once the
		/// height matches.
		/// </summary>
		protected override void OnResize(System.EventArgs e)
		{
			base.OnResize(e);
			ResizeControls();  
		}

		#region Live Engine Control
		/// <summary>
		/// Sets the caption from resources and loads the chain bitmap. This must run before the
		/// first paint so that OnPaint finds m_Bitmap_Chain.
		/// </summary>
		protected void InitControl()
		{
			this.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleLambdaScanLarge_Caption");
			this.Name = "ModuleLambdaScanLarge";
			m_Bitmap_Chain = ResLibrary.ResObj.Instance.GetBitmap("ID_Bitmap_Chain");
		}

		/// <summary>
		/// Creates the three control groups, then fills them from the server. The Init calls depend
		/// on the combos, toolbar and checkbox that the Create calls have just built.
		/// </summary>
		protected void CreateControls()
		{
			CreateModeControls();
			CreateStateAndInputControls();
			CreateChannelToolBar();

			// InitSPAutomaticMode and InitLamdaBandWidthControls both end in ResizeControls, so
			// the layout is in place before the constructor returns.
			InitLightSourceControls();
			InitPMTSelectionToolBar();
			InitSPAutomaticMode();
			UpdateRangeProperties();
			UpdateLambdaStepSize();
			InitLamdaBandWidthControls();

		}

		/// <summary>
		/// Builds the light source label and combo. The combo is read-only, so the user can only
		/// pick from items that InitLightSourceControls adds.
		/// </summary>
		protected void CreateModeControls()
		{
			m_LabelBandWidthLightSource = new LMSLabel();
			m_LabelBandWidthLightSource.Name = "m_LabelBandWidthLightSource";
			m_LabelBandWidthLightSource.Anchor = ((AnchorStyles.Top | AnchorStyles.Left));
			m_LabelBandWidthLightSource.Location = new System.Drawing.Point(0, 0);
			m_LabelBandWidthLightSource.Size = new System.Drawing.Size(0, 0);
			m_LabelBandWidthLightSource.TextAlign = ContentAlignment.MiddleLeft;
			m_LabelBandWidthLightSource.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleLambdaScan_BandWidthLightSource");

			m_ComboBoxLightSource = new LMSComboBox();
			m_ComboBoxLightSource.Name = "m_ComboBoxLightSource";
			m_ComboBoxLightSource.ReadOnly = true;
			m_ComboBoxLightSource.Location = new System.Drawing.Point(8, 25);
			m_ComboBoxLightSource.Size = new System.Drawing.Size(140, 23);
			m_ComboBoxLightSource.SelectedIndexChanged += new EventHandler(m_ComboBoxLightSource_SelectedIndexChanged);

			// The light source combo gets its own enabler, separate from the list of text boxes.
			m_EnablerLightSource = new ScanDependentEnabler(m_ComboBoxLightSource);

			Controls.Add(m_LabelBandWidthLightSource);
			Controls.Add(m_ComboBoxLightSource);
		}

		/// <summary>
		/// Creates the range, step, SP unit and bandwidth controls and wires their submit events.
		/// Sizes of 0 x 0 keep them invisible until ResizeControls gives them real bounds.
		/// </summary>
		protected void CreateStateAndInputControls()
		{
            // Collects the text boxes that share one enabler. m_TextBoxLambdaBandWidthSize is not
            // in this list; it gets its own enabler further down.
            ArrayList arControls = new ArrayList();

            m_LabelBegin = new LMSLabel();
			m_LabelBegin.Name = "m_LabelBegin";
			m_LabelBegin.Anchor = ((AnchorStyles.Top | AnchorStyles.Left));
			m_LabelBegin.Location = new System.Drawing.Point(0, 0);
			m_LabelBegin.Size = new System.Drawing.Size(0, 0);
			m_LabelBegin.TextAlign = ContentAlignment.MiddleLeft;
			m_LabelBegin.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleLambdaScanLarge_Begin");

			m_TextBoxBegin = new RALVONOTextBox();
			m_TextBoxBegin.Name = "m_TextBoxBegin";
			m_TextBoxBegin.Anchor = ((AnchorStyles.Top | AnchorStyles.Left));
			m_TextBoxBegin.Location = new System.Drawing.Point(0, 0);
			m_TextBoxBegin.Size = new System.Drawing.Size(0, 0);
			m_TextBoxBegin.TextAlign = HorizontalAlignment.Right;
			m_TextBoxBegin.TextSubmitted += new System.EventHandler(m_TextBoxBegin_TextSubmitted);
            arControls.Add(m_TextBoxBegin);

			m_LabelBeginUnit = new LMSLabel();
			m_LabelBeginUnit.Name = "m_LabelBeginUnit";
			m_LabelBeginUnit.Anchor = ((AnchorStyles.Top | AnchorStyles.Left));
			m_LabelBeginUnit.Location = new System.Drawing.Point(0, 0);
			m_LabelBeginUnit.Size = new System.Drawing.Size(0, 0);
			m_LabelBeginUnit.TextAlign = ContentAlignment.MiddleLeft;
			m_LabelBeginUnit.Text = "nm";

			m_LabelEnd = new LMSLabel();
			m_LabelEnd.Name = "m_LabelEnd";
			m_LabelEnd.Anchor = ((AnchorStyles.Top | AnchorStyles.Left));
			m_LabelEnd.Location = new System.Drawing.Point(0, 0);
			m_LabelEnd.Size = new System.Drawing.Size(0, 0);
			m_LabelEnd.TextAlign = ContentAlignment.MiddleLeft;
			m_LabelEnd.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleLambdaScanLarge_End");

			m_TextBoxEnd = new RALVONOTextBox();
			m_TextBoxEnd.Name = "m_TextBoxEnd";
			m_TextBoxEnd.Anchor = ((AnchorStyles.Top | AnchorStyles.Left));
			m_TextBoxEnd.Location = new System.Drawing.Point(0, 0);
			m_TextBoxEnd.Size = new System.Drawing.Size(0, 0);
			m_TextBoxEnd.TextAlign = HorizontalAlignment.Right;
			m_TextBoxEnd.TextSubmitted += new System.EventHandler(m_TextBoxEnd_TextSubmitted);
            arControls.Add(m_TextBoxEnd);

			m_LabelEndUnit = new LMSLabel();
			m_LabelEndUnit.Name = "m_LabelEndUnit";
			m_LabelEndUnit.Anchor = ((AnchorStyles.Top | AnchorStyles.Left));
			m_LabelEndUnit.Location = new System.Drawing.Point(0, 0);
			m_LabelEndUnit.Size = new System.Drawing.Size(0, 0);
			m_LabelEndUnit.TextAlign = ContentAlignment.MiddleLeft;
			m_LabelEndUnit.Text = "nm";

			m_LabelTotalRange = new LMSLabel();
			m_LabelTotalRange.Name = "m_LabelTotalRange";
			m_LabelTotalRange.Anchor = ((AnchorStyles.Top | AnchorStyles.Left));
			m_LabelTotalRange.Location = new System.Drawing.Point(0, 0);
			m_LabelTotalRange.Size = new System.Drawing.Size(0, 0);
			m_LabelTotalRange.TextAlign = ContentAlignment.MiddleLeft;
			m_LabelTotalRange.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleLambdaScanLarge_TotalRange");

			m_LabelTotalRangeValue = new LMSLabel();
			m_LabelTotalRangeValue.Name = "m_LabelTotalRangeValue";
			m_LabelTotalRangeValue.Anchor = ((AnchorStyles.Top | AnchorStyles.Left));
			m_LabelTotalRangeValue.Location = new System.Drawing.Point(0, 0);
			m_LabelTotalRangeValue.Size = new System.Drawing.Size(0, 0);
			m_LabelTotalRangeValue.TextAlign = ContentAlignment.MiddleRight;
			m_LabelTotalRangeValue.Text = "";

			m_LabelTotalRangeUnit = new LMSLabel();
			m_LabelTotalRangeUnit.Name = "m_LabelTotalRangeUnit";
			m_LabelTotalRangeUnit.Anchor = ((AnchorStyles.Top | AnchorStyles.Left));
			m_LabelTotalRangeUnit.Location = new System.Drawing.Point(0, 0);
			m_LabelTotalRangeUnit.Size = new System.Drawing.Size(0, 0);
			m_LabelTotalRangeUnit.TextAlign = ContentAlignment.MiddleLeft;
			m_LabelTotalRangeUnit.Text = "nm";

			m_LabelSteps = new LMSLabel();
			m_LabelSteps.Name = "m_LabelSteps";
			m_LabelSteps.Anchor = ((AnchorStyles.Top | AnchorStyles.Left));
			m_LabelSteps.Location = new System.Drawing.Point(0, 0);
			m_LabelSteps.Size = new System.Drawing.Size(0, 0);
			m_LabelSteps.TextAlign = ContentAlignment.MiddleLeft;
			m_LabelSteps.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleLambdaScanLarge_Steps");

			m_TextBoxSteps = new RALVONOTextBox();
			m_TextBoxSteps.Name = "m_TextBoxSteps";
			m_TextBoxSteps.Anchor = ((AnchorStyles.Top | AnchorStyles.Left));
			m_TextBoxSteps.Location = new System.Drawing.Point(0, 0);
			m_TextBoxSteps.Size = new System.Drawing.Size(0, 0);
			m_TextBoxSteps.TextAlign = HorizontalAlignment.Right;
			m_TextBoxSteps.TextSubmitted += new System.EventHandler(m_TextBoxSteps_TextSubmitted);
            arControls.Add(m_TextBoxSteps);

			m_LabelStepsUnit = new LMSLabel();
			m_LabelStepsUnit.Name = "m_LabelStepsUnit";
			m_LabelStepsUnit.Anchor = ((AnchorStyles.Top | AnchorStyles.Left));
			m_LabelStepsUnit.Location = new System.Drawing.Point(0, 0);
			m_LabelStepsUnit.Size = new System.Drawing.Size(0, 0);
			m_LabelStepsUnit.TextAlign = ContentAlignment.MiddleLeft;
			m_LabelStepsUnit.Text = "";

			m_LabelGapSP = new LMSLabel();
			m_LabelGapSP.Name = "m_LabelGapSP";
			m_LabelGapSP.Anchor = ((AnchorStyles.Top | AnchorStyles.Left));
			m_LabelGapSP.Location = new System.Drawing.Point(0, 0);
			m_LabelGapSP.Size = new System.Drawing.Size(0, 0);
			m_LabelGapSP.TextAlign = ContentAlignment.MiddleLeft;
			m_LabelGapSP.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleLambdaScanLarge_GapSPUnit");

			m_LabelGapSPUnit = new LMSLabel();
			m_LabelGapSPUnit.Name = "m_LabelGapSPUnit";
			m_LabelGapSPUnit.Anchor = ((AnchorStyles.Top | AnchorStyles.Left));
			m_LabelGapSPUnit.Location = new System.Drawing.Point(0, 0);
			m_LabelGapSPUnit.Size = new System.Drawing.Size(0, 0);
			m_LabelGapSPUnit.TextAlign = ContentAlignment.MiddleLeft;
			m_LabelGapSPUnit.Text = "nm";

			m_TextBoxGapSPUnit = new RALVONOTextBox();
			m_TextBoxGapSPUnit.Name = "m_TextBoxGapSPUnit";
			m_TextBoxGapSPUnit.Anchor = ((AnchorStyles.Top | AnchorStyles.Left));
			m_TextBoxGapSPUnit.Location = new System.Drawing.Point(0, 0);
			m_TextBoxGapSPUnit.Size = new System.Drawing.Size(0, 0);
			m_TextBoxGapSPUnit.TextAlign = HorizontalAlignment.Right;
			m_TextBoxGapSPUnit.TextSubmitted += new System.EventHandler(m_TextBoxGapSPUnit_TextSubmitted);
            arControls.Add(m_TextBoxGapSPUnit);

			m_LabelMaxLambda = new LMSLabel();
			m_LabelMaxLambda.Name = "m_LabelMaxLambda";
			m_LabelMaxLambda.Anchor = ((AnchorStyles.Top | AnchorStyles.Left));
			m_LabelMaxLambda.Location = new System.Drawing.Point(0, 0);
			m_LabelMaxLambda.Size = new System.Drawing.Size(0, 0);
			m_LabelMaxLambda.TextAlign = ContentAlignment.MiddleLeft;
			m_LabelMaxLambda.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleLambdaScanLarge_SPUnitMaxLambda");

			m_TextBoxSPUnitMaxLambda = new RALVONOTextBox();
			m_TextBoxSPUnitMaxLambda.Name = "m_TextBoxSPUnitMaxLambda";
			m_TextBoxSPUnitMaxLambda.Anchor = ((AnchorStyles.Top | AnchorStyles.Left));
			m_TextBoxSPUnitMaxLambda.Location = new System.Drawing.Point(0, 0);
			m_TextBoxSPUnitMaxLambda.Size = new System.Drawing.Size(0, 0);
			m_TextBoxSPUnitMaxLambda.TextAlign = HorizontalAlignment.Right;
			m_TextBoxSPUnitMaxLambda.TextSubmitted += new System.EventHandler(m_TextBoxSPUnitMaxLambda_TextSubmitted);
            arControls.Add(m_TextBoxSPUnitMaxLambda);

			m_LabelMaxLambdaUnit = new LMSLabel();
			m_LabelMaxLambdaUnit.Name = "m_LabelMaxLambdaUnit";
			m_LabelMaxLambdaUnit.Anchor = ((AnchorStyles.Top | AnchorStyles.Left));
			m_LabelMaxLambdaUnit.Location = new System.Drawing.Point(0, 0);
			m_LabelMaxLambdaUnit.Size = new System.Drawing.Size(0, 0);
			m_LabelMaxLambdaUnit.TextAlign = ContentAlignment.MiddleLeft;
			m_LabelMaxLambdaUnit.Text = "nm";

			m_LabelLambdaSteps = new LMSLabel();
			m_LabelLambdaSteps.Name = "m_LabelLambdaSteps";
			m_LabelLambdaSteps.Anchor = ((AnchorStyles.Top | AnchorStyles.Left));
			m_LabelLambdaSteps.Location = new System.Drawing.Point(0, 0);
			m_LabelLambdaSteps.Size = new System.Drawing.Size(0, 0);
			m_LabelLambdaSteps.TextAlign = ContentAlignment.MiddleLeft;
			m_LabelLambdaSteps.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleLambdaScanLarge_Stepsize");
			m_LabelLambdaSteps.Visible = true;

			m_TextBoxLambdaStepSize = new RALVONOTextBox();
			m_TextBoxLambdaStepSize.Name = "m_TextBoxLambdaStepSize";
			m_TextBoxLambdaStepSize.Anchor = ((AnchorStyles.Top | AnchorStyles.Left));
			m_TextBoxLambdaStepSize.Location = new System.Drawing.Point(0, 0);
			m_TextBoxLambdaStepSize.Size = new System.Drawing.Size(0, 0);
			m_TextBoxLambdaStepSize.TextAlign = HorizontalAlignment.Right;
			m_TextBoxLambdaStepSize.TextSubmitted += new System.EventHandler(m_TextBoxLambdaStepSize_TextSubmitted);
            arControls.Add(m_TextBoxLambdaStepSize);

			m_LabelLambdaStepsUnit = new LMSLabel();
			m_LabelLambdaStepsUnit.Name = "m_LabelStepsUnit";
			m_LabelLambdaStepsUnit.Anchor = ((AnchorStyles.Top | AnchorStyles.Left));
			m_LabelLambdaStepsUnit.Location = new System.Drawing.Point(0, 0);
			m_LabelLambdaStepsUnit.Size = new System.Drawing.Size(0, 0);
			m_LabelLambdaStepsUnit.TextAlign = ContentAlignment.MiddleLeft;
			m_LabelLambdaStepsUnit.Text = "nm";

			m_LabelIncrement = new LMSLabel();
			m_LabelIncrement.Name = "m_LabelIncrement";
			m_LabelIncrement.Anchor = ((AnchorStyles.Top | AnchorStyles.Left));
			m_LabelIncrement.Location = new System.Drawing.Point(0, 0);
			m_LabelIncrement.Size = new System.Drawing.Size(0, 0);
			m_LabelIncrement.TextAlign = ContentAlignment.MiddleLeft;
			m_LabelIncrement.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleLambdaScan_Increment");

			m_TextBoxIncrement = new RALVONOTextBox();
			m_TextBoxIncrement.Name = "m_TextBoxIncrement";
			m_TextBoxIncrement.Anchor = ((AnchorStyles.Top | AnchorStyles.Left));
			m_TextBoxIncrement.Location = new System.Drawing.Point(0, 0);
			m_TextBoxIncrement.Size = new System.Drawing.Size(0, 0);
			m_TextBoxIncrement.TextAlign = HorizontalAlignment.Right;
			m_TextBoxIncrement.TextSubmitted += new System.EventHandler(m_TextBoxIncrement_TextSubmitted);
            arControls.Add(m_TextBoxIncrement);

			m_CheckBoxSPAutomatic = new LMSCheckBox();
			m_CheckBoxSPAutomatic.Name = "m_CheckBoxSPAutomatic";
			m_CheckBoxSPAutomatic.Anchor = ((AnchorStyles.Top | AnchorStyles.Left));
			m_CheckBoxSPAutomatic.Location = new System.Drawing.Point(0, 0);
			m_CheckBoxSPAutomatic.Size = new System.Drawing.Size(0, 0);
			m_CheckBoxSPAutomatic.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleLambdaScanLarge_Automatic_Movement");
			m_CheckBoxSPAutomatic.CheckedChanged += new System.EventHandler(m_CheckBoxSPAutomatic_CheckedChanged);

			m_EnablerCheckBoxSPAutomatic = new ScanDependentEnabler(m_CheckBoxSPAutomatic);
			// The enabler is built after all seven text boxes have been added, so it covers each
			// of them.
			m_EnablerListControls = new ScanDependentEnabler(arControls);

			m_LabelLambdaBandWidthMode = new LMSLabel();
			m_LabelLambdaBandWidthMode.Name = "m_LabelBandWidthMode";
			m_LabelLambdaBandWidthMode.Anchor = ((AnchorStyles.Top | AnchorStyles.Left));
			// Positioned from m_LabelIncrement and the checkbox while these are still at 0 x 0, so
			// these coordinates only last until ResizeControls replaces them.
			m_LabelLambdaBandWidthMode.Location = new System.Drawing.Point(m_LabelIncrement.Left, m_CheckBoxSPAutomatic.Bottom + 5); 
			m_LabelLambdaBandWidthMode.Size = new System.Drawing.Size(0, 0);
			m_LabelLambdaBandWidthMode.TextAlign = ContentAlignment.MiddleLeft;
			m_LabelLambdaBandWidthMode.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleLambdaScan_BandWidthMode");

			m_ComboBoxLambdaBandWidthMode = new LMSComboBox();
			m_ComboBoxLambdaBandWidthMode.Name = "m_ComboBoxBandWidthMode";
			m_ComboBoxLambdaBandWidthMode.ReadOnly = true;
			m_ComboBoxLambdaBandWidthMode.Location = new System.Drawing.Point(m_TextBoxIncrement.Left, m_LabelLambdaBandWidthMode.Top);
			m_ComboBoxLambdaBandWidthMode.Size = new System.Drawing.Size(140, 23);
			m_ComboBoxLambdaBandWidthMode.SelectedIndexChanged += new EventHandler(m_ComboBoxLambdaBandWidthMode_SelectedIndexChanged);

			m_EnablerBandWidthMode = new ScanDependentEnabler(m_ComboBoxLambdaBandWidthMode);

			m_LabelLambdaBandWidthSize = new LMSLabel();
			m_LabelLambdaBandWidthSize.Name = "m_LabelLambdaBandWidthSize";
			m_LabelLambdaBandWidthSize.Anchor = ((AnchorStyles.Top | AnchorStyles.Left));
			m_LabelLambdaBandWidthSize.Location = new System.Drawing.Point(0, 0);
			m_LabelLambdaBandWidthSize.Size = new System.Drawing.Size(0, 0);
			m_LabelLambdaBandWidthSize.TextAlign = ContentAlignment.MiddleLeft;
			m_LabelLambdaBandWidthSize.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleLambdaScanLarge_BandwidthSize");

			m_TextBoxLambdaBandWidthSize = new RALVONOTextBox(); 
			m_TextBoxLambdaBandWidthSize.Name = "m_TextBoxLambdaBandWidthSize";
			m_TextBoxLambdaBandWidthSize.Anchor = ((AnchorStyles.Top | AnchorStyles.Left));
			m_TextBoxLambdaBandWidthSize.Location = new System.Drawing.Point(0, 0);
			m_TextBoxLambdaBandWidthSize.Size = new System.Drawing.Size(0, 0);
			m_TextBoxLambdaBandWidthSize.TextAlign = HorizontalAlignment.Right;
			m_TextBoxLambdaBandWidthSize.TextSubmitted += new System.EventHandler(m_TextBoxLambdaBandWidthSize_TextSubmitted);
			
			// The bandwidth size box has its own enabler, so it can be enabled on its own, apart
			// from the list of range boxes.
			m_EnablerBandWidthSize = new ScanDependentEnabler(m_TextBoxLambdaBandWidthSize);

			// Adding to Controls makes the panel their parent. None of these controls are visible
			// on screen until ResizeControls gives them non-zero sizes.
			Controls.Add(m_LabelBegin);
			Controls.Add(m_LabelEnd);
			Controls.Add(m_LabelTotalRange);
			Controls.Add(m_LabelBeginUnit);
			Controls.Add(m_LabelEndUnit);
			Controls.Add(m_LabelTotalRangeUnit);
			Controls.Add(m_LabelSteps);
			Controls.Add(m_LabelStepsUnit);
			Controls.Add(m_LabelGapSP);
			Controls.Add(m_LabelGapSPUnit);
			Controls.Add(m_LabelMaxLambda);
			Controls.Add(m_LabelMaxLambdaUnit);
			Controls.Add(m_LabelTotalRangeValue);
			Controls.Add(m_TextBoxBegin);
			Controls.Add(m_TextBoxEnd);
			Controls.Add(m_TextBoxSteps);
			Controls.Add(m_TextBoxGapSPUnit);
			Controls.Add(m_TextBoxSPUnitMaxLambda);
			Controls.Add(m_LabelIncrement);
			Controls.Add(m_TextBoxIncrement);
			Controls.Add(m_TextBoxLambdaStepSize);
			Controls.Add(m_LabelLambdaSteps);
			Controls.Add(m_LabelLambdaStepsUnit);
			Controls.Add(m_CheckBoxSPAutomatic);
			Controls.Add(m_LabelLambdaBandWidthMode);
			Controls.Add(m_ComboBoxLambdaBandWidthMode);
			Controls.Add(m_LabelLambdaBandWidthSize);
			Controls.Add(m_TextBoxLambdaBandWidthSize);
		}

		/// <summary>
		/// Creates the PMT label and an empty toolbar of large check buttons. The buttons
		/// themselves are added by InitPMTSelectionToolBar, which runs again each time SPChannel
		/// changes.
		/// </summary>
		protected void CreateChannelToolBar()
		{
			m_LabelPMTSelection = new LMSLabel();
			m_LabelPMTSelection.Name = "m_LabelPMTSelection";
			m_LabelPMTSelection.Anchor = ((AnchorStyles.Top | AnchorStyles.Left));
			m_LabelPMTSelection.Location = new System.Drawing.Point(0, 0);
			m_LabelPMTSelection.Size = new System.Drawing.Size(0, 0);
			m_LabelPMTSelection.TextAlign = ContentAlignment.MiddleLeft;
			m_LabelPMTSelection.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleLambdaScan_PMTSelection");

			m_ToolBarPMTSelection = new LMSToolBar();
			m_ToolBarPMTSelection.Name = "m_ToolBarPMTSelection";
			m_ToolBarPMTSelection.ButtonSize = ToolBarBtnSize.Large;
			m_ToolBarPMTSelection.Font = VelmeTro.General.FontHelper.GetUnivers57Font(9, FontStyle.Bold);
			m_ToolBarPMTSelection.ButtonClick += new System.EventHandler(m_ToolBarPMTSelection_ButtonClick);

			// The toolbar is enabled and disabled as a whole through its enabler.
			m_EnablerPMTSelection = new ScanDependentEnabler(m_ToolBarPMTSelection);
			Controls.Add(m_LabelPMTSelection);
			Controls.Add(m_ToolBarPMTSelection);
		}

		/// <summary>
		/// Rebuilds the light source combo from the server list and selects the current source by
		/// display name. If the list is null the combo stays empty with no selection. Because the
		/// match is by name, two list entries with the same name would both select the first one.
		/// </summary>
		protected void InitLightSourceControls()
		{

			// Clearing first keeps combo indexes aligned one to one with the server array, which
			// the selection handler relies on.
			m_ComboBoxLightSource.Items.Clear();

			int iLightSource = (int) HWServerConnection.ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaExcitationLightSource.Get();
			EAotfQualifier eAotfQualifier = (EAotfQualifier) iLightSource;
			System.Array arSourcesList = (System.Array)HWServerConnection.ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaExcitationLightSourceList.Get();

			if(arSourcesList != null)
			{
				// The foreach casts each array element to int, so the list must hold values that
				// can be unboxed as int.
				foreach (int iListEntry in arSourcesList)
				{
					EAotfQualifier eAotfQualifierFromList = (EAotfQualifier) iListEntry;
					string strAotfQualifierName = GetLightSourceName(eAotfQualifierFromList);
					m_ComboBoxLightSource.Items.Add(strAotfQualifierName);
				}

				// If the current source is not in the list, no item is selected and SelectedIndex
				// keeps the -1 left by Clear. Unlike InitLamdaBandWidthControls, this assigns
				// SelectedIndex rather than SelectedIndexWithoutEvent.
				if(m_ComboBoxLightSource.Items.Contains(GetLightSourceName(eAotfQualifier)))
					m_ComboBoxLightSource.SelectedIndex = m_ComboBoxLightSource.Items.IndexOf(GetLightSourceName(eAotfQualifier));
			}
		}

		/// <summary>
		/// Rebuilds the bandwidth mode combo from LambdaBandWithModeList, selects the stored mode,
		/// refreshes the size box and redoes the layout. The items are added in list order, so
		/// combo indexes match the array that ResizeControls and the selection handler index into.
		/// </summary>
		protected void InitLamdaBandWidthControls()
		{

			m_ComboBoxLambdaBandWidthMode.Items.Clear();

			ELambdaBandWidthMode eLambdaBWMode = (ELambdaBandWidthMode)(int)HWServerConnection.ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaBandWithModeForSPUnitMovement.Get();
			System.Array arBandWidthModeList = (System.Array)HWServerConnection.ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaBandWithModeList.Get();

			if(arBandWidthModeList != null)
			{
				foreach (int iListEntry in arBandWidthModeList)
				{
					ELambdaBandWidthMode eBWMode = (ELambdaBandWidthMode) iListEntry;
					string strLambdaBWModeName = GetBandWidhtModeName(eBWMode);
					m_ComboBoxLambdaBandWidthMode.Items.Add(strLambdaBWModeName);
				}

				// SelectedIndexWithoutEvent sets the index without running
				// m_ComboBoxLambdaBandWidthMode_SelectedIndexChanged, so rebuilding the combo does
				// not write the mode back to the server.
				if(m_ComboBoxLambdaBandWidthMode.Items.Contains(GetBandWidhtModeName(eLambdaBWMode)))
					m_ComboBoxLambdaBandWidthMode.SelectedIndexWithoutEvent = m_ComboBoxLambdaBandWidthMode.Items.IndexOf(GetBandWidhtModeName(eLambdaBWMode));
			}

			m_TextBoxLambdaBandWidthSize.Text = HWServerConnection.ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaBandWithSize.Get().ToString();
			// The layout is redone because the selected mode decides whether the max lambda row or
			// the bandwidth size row is visible.
			ResizeControls();
		}

		/// <summary>
		/// Copies the server's active flag into the checkbox and ties the checkbox's enabled state
		/// to the capability flag. ResizeControls then shows or hides the automatic movement rows
		/// to match.
		/// </summary>
		protected void InitSPAutomaticMode()
		{
			// Setting Checked can raise CheckedChanged, whose handler writes the same value back
			// to the server and redoes the layout.
			m_CheckBoxSPAutomatic.Checked = HWServerConnection.ServerStateNode_Root.Instance.Confocal.LambdaExcitation.IsAutomaticSPUnitMovementActive.Value;
			bool bCanDoAutomaticSPUnitMovement = HWServerConnection.ServerStateNode_Root.Instance.Confocal.LambdaExcitation.CanDoAutomaticSPUnitMovement.Value;
			m_CheckBoxSPAutomatic.Enabled = bCanDoAutomaticSPUnitMovement;
			// The capability goes both directly into Enabled and into the enabler, so the checkbox
			// can be enabled only when the hardware reports that automatic movement is possible.
			m_EnablerCheckBoxSPAutomatic.SetAdditionalEnableState(bCanDoAutomaticSPUnitMovement);

			ResizeControls();
		}

		/// <summary>
		/// Rebuilds one check button per detector whose IsSPChannel is true, numbered 1, 2, 3 in
		/// DetectorList order. The button whose channel matches the current SPChannel is checked.
		/// Any failure is traced and reported in a message box, and the toolbar may be left partly
		/// filled.
		/// </summary>
		protected void InitPMTSelectionToolBar()
		{
			try
			{
				BRABETIX.EChannel eChannel = (EChannel) HWServerConnection.ServerStateNode_Root.Instance.Confocal.Lambda.SPChannel.Get();
				int nCount = 1;

				// Clearing first keeps the button count equal to the number of SP detectors, so
				// insert positions 0, 1, 2 in order line up.
				m_ToolBarPMTSelection.Buttons.Clear();

				foreach(HWServerConnection.ServerStateNode_Detector detector in HWServerConnection.ServerStateNode_Root.Instance.Confocal.DetectorList)
				{
					if ((bool)detector.IsSPChannel.Get())
					{
						EChannel eItemChannel = (EChannel) detector.Channel.Get();
						ToolBarBtn tbb = new ToolBarBtn();
						tbb.Style = ToolBarBtnStyle.CheckButton;
						tbb.Text = nCount.ToString();
						// Index, insert position and visible number all come from nCount, so the
						// third SP detector becomes button "3" at index 2.
						tbb.Index = nCount - 1;
						tbb.Tag   = eItemChannel;
						tbb.CheckState = false;
						if(eChannel == eItemChannel)
						tbb.CheckState = true;

						m_ToolBarPMTSelection.Buttons.Insert(nCount-1,tbb);
						nCount++;
					}
				}
				
				// Each button is given 22 pixels, so three SP detectors give a 66 x 22 toolbar.
				// With no SP detectors the width is 0.
				m_ToolBarPMTSelection.Size = new System.Drawing.Size(m_ToolBarPMTSelection.Buttons.Count * 22, 22);
			}
			catch(System.Exception ex)
			{
				DebugSystem.Trace(ex.ToString(), new object[0]);
				System.Console.WriteLine("Exception :" + ex.Message);
				RALVONOMessageBox.Show("Can't initialize toolbar for lambda PMT selection.");
			}
		}


		/// <summary>
		/// Reads begin, end, gap, max lambda and step count from the server and writes them into
		/// their boxes, which discards any text the user typed but did not submit. If any read or
		/// cast fails, the boxes after that point keep their old text and a message box appears.
		/// </summary>
		protected void UpdateRangeProperties()
		{
			try
			{
			
				int nBegin	= (int) HWServerConnection.ServerStateNode_Root.Instance.Confocal.LambdaExcitation.WavelengthBegin.Get();
				int nEnd	= (int) HWServerConnection.ServerStateNode_Root.Instance.Confocal.LambdaExcitation.WavelengthEnd.Get();
				double dGapSP	= (double) HWServerConnection.ServerStateNode_Root.Instance.Confocal.LambdaExcitation.ExcitationGapToSPUnit.Get();
				double dMaxLambda = (double) HWServerConnection.ServerStateNode_Root.Instance.Confocal.LambdaExcitation.SPUnitMaxLambdaInAutomaticMode.Get();
				int nSteps	= (int) HWServerConnection.ServerStateNode_Root.Instance.Confocal.LambdaExcitation.StepCount.Get();
				string strLambdaUnit = (string) HWServerConnection.ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaUnit.Get();

				m_TextBoxBegin.Text = nBegin.ToString();
				m_TextBoxEnd.Text	= nEnd.ToString();
				// Both SP values are shown rounded to one decimal, so 12.345 shows as 12.3. The
				// server keeps the unrounded value until the box is submitted again.
				m_TextBoxGapSPUnit.Text	= Math.Round(dGapSP, 1).ToString();
				m_TextBoxSPUnitMaxLambda.Text	= Math.Round(dMaxLambda, 1).ToString(); 
				m_TextBoxSteps.Text	= nSteps.ToString();

				// Computed from the integer bounds: begin 500 and end 650 show 150. The begin and
				// end handlers keep begin below end, so this is at least 1 for values set through
				// this panel.
				int nTotalRange = nEnd - nBegin;
				m_LabelTotalRangeValue.Text = nTotalRange.ToString();
			}
			catch(System.Exception ex)
			{
				DebugSystem.Trace(ex.ToString(), new object[0]);
				System.Console.WriteLine("Exception :" + ex.Message);
				RALVONOMessageBox.Show("Can't initialize lambda scan range properties.");
			}
		}

		/// <summary>
		/// Shows the stored step size as an integer. It is called on load, after a local edit, and
		/// when LambdaStepSize changes.
		/// </summary>
		private void UpdateLambdaStepSize()
		{
			try
			{
				int nStepSize = (int) HWServerConnection.ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaStepSize.Get();
				m_TextBoxLambdaStepSize.Text = nStepSize.ToString();
			}
			catch(System.Exception ex)
			{
				DebugSystem.Trace(ex.ToString(), new object[0]);
				System.Console.WriteLine("Exception :" + ex.Message);
				RALVONOMessageBox.Show("Can't initialize lambda step size.");
			}
		}

		/// <summary>
		/// Counts detectors flagged as SP channels, using the same test that
		/// InitPMTSelectionToolBar uses to create buttons, so the result equals that method's
		/// button count.
		/// </summary>
		private int GetCountOfSPChannels()
		{
			int nCount = 0;
			foreach(HWServerConnection.ServerStateNode_Detector detector in HWServerConnection.ServerStateNode_Root.Instance.Confocal.DetectorList)
			{
				if ((bool)detector.IsSPChannel.Get())
					nCount++;
			}
			return nCount;
		}

		/// <summary>
		/// Gives readable labels for two modes and falls back to the enum member name for every
		/// other mode. InitLamdaBandWidthControls relies on these names being distinct to find the
		/// stored mode in the combo.
		/// </summary>
		private string GetBandWidhtModeName(BRABETIX.ELambdaBandWidthMode eBWMode)
		{
			switch(eBWMode)
			{
				case BRABETIX.ELambdaBandWidthMode.eLambdaBandWidthModeConstantBandWidth:
					return "Constant";
				case BRABETIX.ELambdaBandWidthMode.eLambdaBandWidthModeRightFixed:
					return "Right fixed";
				default:
					return eBWMode.ToString();
			}
		}

		/// <summary>
		/// Maps three light sources to short labels and falls back to the enum member name for any
		/// other value. InitLightSourceControls both fills the combo and finds the current entry
		/// with these names, so each source must map to a different name.
		/// </summary>
		private string GetLightSourceName(BRABETIX.EAotfQualifier eLightSouce)
		{
			string strName = "";
			switch(eLightSouce)
			{
				case EAotfQualifier.eMP:
					strName = "MP";
					break;
				case EAotfQualifier.eMP2:
					strName = "MP2";
					break;
				case EAotfQualifier.eSupercontinuumVisible:
					strName = "WLL";
					break;
				default:
					strName = eLightSouce.ToString();
					break;
			}

			return strName;
		}

		
		/// <summary>
		/// Lays out every control at absolute coordinates, moving top to bottom and placing each
		/// row from the bottom of the one above. It then applies the visibility rules, places the
		/// PMT row below whichever row is lowest, and fits the panel height to the toolbar.
		/// </summary>
		private void ResizeControls()
		{
			// While m_bDoAnimation is set, the layout is skipped entirely, so changes made then
			// only appear at the next call after it is cleared.
			if(m_bDoAnimation) return;

			// Every row uses the same three columns: a 120 wide label at x = 30, a 75 wide input
			// at x = 155 (30 + 120 + 5), and a 25 wide unit label at x = 235 (155 + 75 + 5).
			int nWidth = 120;
			m_LabelBandWidthLightSource.Location = new Point(30,27);
			m_LabelBandWidthLightSource.Size = new System.Drawing.Size(nWidth,20);
			m_ComboBoxLightSource.Location = new Point(m_LabelBandWidthLightSource.Right + 5 , 25);
			m_ComboBoxLightSource.Size = new System.Drawing.Size(110,23);
			

			// Each row is placed from the bottom of the row above, so moving or resizing one row
			// shifts every row beneath it.
			m_LabelBegin.Location = new System.Drawing.Point(30, m_ComboBoxLightSource.Bottom + 16);
			m_LabelBegin.Size = new System.Drawing.Size(nWidth,20);
			m_TextBoxBegin.Location = new System.Drawing.Point(m_LabelBegin.Right + 5, m_ComboBoxLightSource.Bottom + 16);
			m_TextBoxBegin.Size = new System.Drawing.Size(75,20);
			m_LabelBeginUnit.Location = new System.Drawing.Point(m_TextBoxBegin.Right + 5, m_ComboBoxLightSource.Bottom + 16);
			m_LabelBeginUnit.Size = new System.Drawing.Size(25,20);
			m_LabelEnd.Location = new System.Drawing.Point(30, m_LabelBegin.Bottom + 2);
			m_LabelEnd.Size = new System.Drawing.Size(nWidth,20);
			m_TextBoxEnd.Location = new System.Drawing.Point(m_LabelEnd.Right + 5, m_LabelBegin.Bottom + 2);
			m_TextBoxEnd.Size = new System.Drawing.Size(75,20);
			m_LabelEndUnit.Location = new System.Drawing.Point(m_TextBoxEnd.Right + 5, m_LabelBegin.Bottom + 2);
			m_LabelEndUnit.Size = new System.Drawing.Size(25,20);

			m_LabelTotalRange.Location = new System.Drawing.Point(30, m_LabelEnd.Bottom + 2);
			m_LabelTotalRange.Size = new System.Drawing.Size(nWidth,20);
			m_LabelTotalRangeValue.Location = new System.Drawing.Point(m_LabelTotalRange.Right + 5, m_LabelEnd.Bottom + 2);
			m_LabelTotalRangeValue.Size = new System.Drawing.Size(75,20);
			m_LabelTotalRangeUnit.Location = new System.Drawing.Point(m_TextBoxEnd.Right + 5, m_LabelEnd.Bottom + 2);
			m_LabelTotalRangeUnit.Size = new System.Drawing.Size(25,20);

			m_LabelSteps.Location = new System.Drawing.Point(30, m_LabelTotalRangeValue.Bottom + 2);
			m_LabelSteps.Size = new System.Drawing.Size(nWidth,20);
			m_TextBoxSteps.Location = new System.Drawing.Point(m_LabelSteps.Right + 5, m_LabelTotalRangeValue.Bottom + 2);
			m_TextBoxSteps.Size = new System.Drawing.Size(75,20);
			m_LabelStepsUnit.Location = new System.Drawing.Point(m_TextBoxSteps.Right + 5, m_LabelTotalRangeValue.Bottom + 2);
			m_LabelStepsUnit.Size = new System.Drawing.Size(25,20);

			m_LabelLambdaSteps.Location = new System.Drawing.Point(30, m_LabelSteps.Bottom);
			m_LabelLambdaSteps.Size = new System.Drawing.Size(nWidth,20);
			m_TextBoxLambdaStepSize.Location = new System.Drawing.Point(m_LabelLambdaSteps.Right + 5, m_LabelSteps.Bottom + 2);
			m_TextBoxLambdaStepSize.Size = new System.Drawing.Size(75,20);
			m_LabelLambdaStepsUnit.Location = new System.Drawing.Point(m_TextBoxLambdaStepSize.Right + 5, m_LabelSteps.Bottom + 2);
			m_LabelLambdaStepsUnit.Size = new System.Drawing.Size(25,20);
			
			m_CheckBoxSPAutomatic.Location = new Point(30, m_TextBoxLambdaStepSize.Bottom + 10);
			m_CheckBoxSPAutomatic.Size = new System.Drawing.Size(150, 20);

			m_LabelLambdaBandWidthMode.Location = new System.Drawing.Point(30, m_CheckBoxSPAutomatic.Bottom + 5);
			m_LabelLambdaBandWidthMode.Size = new System.Drawing.Size(nWidth, 20);
			m_ComboBoxLambdaBandWidthMode.Location = new System.Drawing.Point(m_LabelLambdaBandWidthMode.Right + 5, m_CheckBoxSPAutomatic.Bottom + 5);
			m_ComboBoxLambdaBandWidthMode.Size = new System.Drawing.Size(110,22);

			m_LabelGapSP.Location = new System.Drawing.Point(30, m_ComboBoxLambdaBandWidthMode.Bottom + 5);
			m_LabelGapSP.Size = new System.Drawing.Size(nWidth,20);
			m_TextBoxGapSPUnit.Location = new System.Drawing.Point(m_LabelGapSP.Right + 5, m_ComboBoxLambdaBandWidthMode.Bottom + 5);
			m_TextBoxGapSPUnit.Size = new System.Drawing.Size(75,20);
			m_LabelGapSPUnit.Location = new System.Drawing.Point(m_TextBoxGapSPUnit.Right + 5, m_ComboBoxLambdaBandWidthMode.Bottom + 5);
			m_LabelGapSPUnit.Size = new System.Drawing.Size(25,20);

			m_LabelMaxLambda.Location = new System.Drawing.Point(30, m_LabelGapSP.Bottom + 2);
			m_LabelMaxLambda.Size = new System.Drawing.Size(nWidth,20);
			m_TextBoxSPUnitMaxLambda.Location = new System.Drawing.Point(m_LabelMaxLambda.Right + 5, m_LabelGapSP.Bottom + 2);
			m_TextBoxSPUnitMaxLambda.Size = new System.Drawing.Size(75,20);
			m_LabelMaxLambdaUnit.Location = new System.Drawing.Point(m_TextBoxSPUnitMaxLambda.Right + 5, m_LabelGapSP.Bottom + 2);
			m_LabelMaxLambdaUnit.Size = new System.Drawing.Size(25,20);

			// The bandwidth size row takes the same place as the max lambda row. Only one of the
			// two is shown, as the mode check below decides.
			m_LabelLambdaBandWidthSize.Location = m_LabelMaxLambda.Location;
			m_LabelLambdaBandWidthSize.Size = m_LabelMaxLambda.Size;
			m_TextBoxLambdaBandWidthSize.Location = m_TextBoxSPUnitMaxLambda.Location;
			m_TextBoxLambdaBandWidthSize.Size = m_TextBoxSPUnitMaxLambda.Size;


			// The default top for the PMT row, used when the automatic movement rows are hidden.
			int nTop = m_CheckBoxSPAutomatic.Bottom + 15;
			// Unchecked hides every row that belongs to automatic SP unit movement: gap, max
			// lambda, bandwidth mode and bandwidth size.
			m_LabelGapSP.Visible = (bool) m_CheckBoxSPAutomatic.Checked;
			m_TextBoxGapSPUnit.Visible = (bool) m_CheckBoxSPAutomatic.Checked;
			m_LabelMaxLambda.Visible = (bool) m_CheckBoxSPAutomatic.Checked;
			m_TextBoxSPUnitMaxLambda.Visible = (bool) m_CheckBoxSPAutomatic.Checked;
			m_LabelGapSPUnit.Visible = (bool) m_CheckBoxSPAutomatic.Checked;
			m_LabelMaxLambdaUnit.Visible = (bool) m_CheckBoxSPAutomatic.Checked;
			m_LabelLambdaBandWidthMode.Visible = (bool) m_CheckBoxSPAutomatic.Checked;
			m_ComboBoxLambdaBandWidthMode.Visible = (bool) m_CheckBoxSPAutomatic.Checked;
			m_TextBoxLambdaBandWidthSize.Visible = (bool) m_CheckBoxSPAutomatic.Checked;
			m_LabelLambdaBandWidthSize.Visible = (bool) m_CheckBoxSPAutomatic.Checked;

			// With the rows hidden, the max lambda and bandwidth size rows are moved up to 8
			// pixels below the checkbox. Setting Top on the max lambda box first lets the two
			// label assignments copy its new Y.
			if(!m_CheckBoxSPAutomatic.Checked)
			{
				// Position of Bandwidth size control : source is m_TextBoxSPUnitMaxLambda
				m_TextBoxLambdaBandWidthSize.Top = m_TextBoxSPUnitMaxLambda.Top = m_CheckBoxSPAutomatic.Bottom + 8;
				m_LabelLambdaBandWidthSize.Top = m_LabelMaxLambda.Top =  m_TextBoxSPUnitMaxLambda.Location.Y;
			}
			// Runs only when a mode is selected and its combo is visible, which means the checkbox
			// is checked. The constant bandwidth mode shows the size row instead of the max lambda
			// row, and any other mode shows max lambda and hides the size row.
			if(m_ComboBoxLambdaBandWidthMode.SelectedIndex != -1 && m_ComboBoxLambdaBandWidthMode.Visible == true)
			{
				System.Array arLightSource = (System.Array)HWServerConnection.ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaBandWithModeList.Get();
				BRABETIX.ELambdaBandWidthMode eLambdaBandWidthMode = (BRABETIX.ELambdaBandWidthMode)arLightSource.GetValue(m_ComboBoxLambdaBandWidthMode.SelectedIndex);

				// The mode is looked up in LambdaBandWithModeList by the combo index, which relies
				// on the combo having been filled from that list in the same order.
				m_LabelMaxLambda.Visible = ( eLambdaBandWidthMode != ELambdaBandWidthMode.eLambdaBandWidthModeConstantBandWidth);
				m_TextBoxSPUnitMaxLambda.Visible = ( eLambdaBandWidthMode != ELambdaBandWidthMode.eLambdaBandWidthModeConstantBandWidth);
				m_LabelLambdaBandWidthSize.Visible =  m_TextBoxLambdaBandWidthSize.Visible  = !m_LabelMaxLambda.Visible;
			}

			// When checked, the PMT row goes 10 pixels below the max lambda box. That box shares
			// its bounds with the bandwidth size box, so the spacing stays the same whichever of
			// the two is visible.
			if(m_CheckBoxSPAutomatic.Checked)
			{
				nTop = m_TextBoxSPUnitMaxLambda.Bottom + 10;
			}
			
			m_LabelPMTSelection.Location = new Point(30,nTop);
			m_LabelPMTSelection.Size = new System.Drawing.Size(80,20);

			// The toolbar lines up with the input column of the first row, 5 pixels right of the
			// light source label.
			m_ToolBarPMTSelection.Location = new Point(m_LabelBandWidthLightSource.Right + 5, nTop);

			// Only in the FlyIn state does the panel height follow the layout, set to 10 pixels
			// below the toolbar. The comparison skips the assignment and SendSizeChangedEvent when
			// the height already matches, which stops the OnResize call from repeating.
			if(this.Height != m_ToolBarPMTSelection.Bottom + 10 && this.PanelState == ControlPanelState.FlyIn)
			{
				this.Height = m_ToolBarPMTSelection.Bottom + 10;
				this.SendSizeChangedEvent();
			}
		} 
		#endregion

		
	}
}
