/*
 * Shows and edits the trigger settings of one acquisition sequence block in a panel built around a
 * designer control. Data flows both ways. Observer notifications from the server state tree
 * rebuild combo item lists, reselect combos and rewrite text boxes and enable states. User edits
 * either set the block's sync-trigger nodes directly or fill a trigger command and run it through
 * SendTriggerValues. Combos are selected and read back by display text, so GetTriggerText and
 * GetTriggerQualifier must stay inverse, and InitTriggerControls must fill the lists before
 * UpdateTriggerCombos looks texts up in them. The m_IsInitializing flag spans the constructor so
 * that filling controls there sends no commands.
 */
namespace LASLife.Modules
{
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;

	using VelmeTro.GUI;

	using System.Drawing;

	using HWServerConnection;
	using BRABETIX;
	using SoftwarePatterns;

	/// <summary>
	/// Settings of the trigger
	/// </summary>
	public class ModuleEPJobTriggerSettings : VelmeTro.GUI.LMSControlPanel
	{
		#region fields

		/// <summary>
		/// Created and registered in CreateObserver; its UpdateEvent drives every refresh after
		/// construction, and Dispose releases it.
		/// </summary>
		protected IObserver m_Observer;
		/// <summary>
		/// Designer control holding every combo, text box, check box, label and button this panel
		/// reads and writes; it must exist before callbacks are wired or any update method runs.
		/// </summary>
		LASLife.DesignerControls.EPJobTriggerSettingsControl m_TriggerControl;

		/// <summary>
		/// Block whose trigger values are shown; every read comes from its nodes, and its ElementID
		/// goes into each trigger command and into the running-element comparison.
		/// </summary>
		ServerStateNode_ATL_SequenceBlockInfo m_CurrentBlock;

		private bool m_IsInitializing; // to avoid setting back the trigger value while initializing

		#endregion
		#region constructor

		/// <summary>
		/// The steps run in dependency order: the control must exist before callbacks and the
		/// observer refer to it, InitTriggerControls fills the combo lists before
		/// UpdateTriggerCombos looks texts up in them, and UpdateTriggerControls follows the combos
		/// because its enable rules read their SelectedIndex.
		/// </summary>
		public ModuleEPJobTriggerSettings(ServerStateNode_ATL_SequenceBlockInfo _CurrentBlock)
		{
			// Set first and cleared last, so change events raised while the controls are being
			// filled return early from the Set*Values methods instead of sending commands back to
			// the block.
			m_IsInitializing = true;

			m_CurrentBlock = _CurrentBlock; // store current block

			base.LinkHelp("DLG_ldm_acquire_trigger_settings.html");

			InitModule();

			CreateControls();

			CreateObserver();
			InstallControlCallbacks();

			InitTriggerControls();
			UpdateTriggerCombos();	// set trigger combo's only once
			UpdateTriggerControls();
			SetTriggerControlEnabledState();

			m_IsInitializing = false;
		}


		/// <summary>
		/// Releases the observer created in CreateObserver before the base disposal; the null check
		/// covers a panel disposed before CreateObserver assigned it.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (null != m_Observer)
			{
				m_Observer.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		/// <summary>
		/// Registers the nodes that affect what the panel shows: the block's sync-trigger values
		/// and trigger selections, the hardware trigger capabilities and lists, ATL mode, the
		/// force-update node and the running element. Every node tested with HasEntryChanged in
		/// m_Observer_UpdateEvent is registered here, so a new test there needs a matching Register
		/// call.
		/// </summary>
		private void CreateObserver()
		{
			m_Observer = SubjectManager.CreateObserver("ModuleEPJobTriggerSettings");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(m_Observer_UpdateEvent);
			m_Observer.Register(m_CurrentBlock.CanDoFrameSyncTriggerIn);
			m_Observer.Register(m_CurrentBlock.CanDoFrameSyncTriggerOut);
			m_Observer.Register(m_CurrentBlock.SyncTriggerInCycle);
			m_Observer.Register(m_CurrentBlock.SyncTriggerInStartOffset);
			m_Observer.Register(m_CurrentBlock.SyncTriggerInPulseCount);
			m_Observer.Register(m_CurrentBlock.SyncTriggerOutCycle);
			m_Observer.Register(m_CurrentBlock.SyncTriggerOutDurationInLines);
			m_Observer.Register(m_CurrentBlock.SyncTriggerOutPulseCount);
			m_Observer.Register(m_CurrentBlock.SyncTriggerOutStartLine);
			m_Observer.Register(m_CurrentBlock.SyncTriggerOutStartOffset);

			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.HWParameter.CanDoTriggerIn);
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.HWParameter.CanDoTriggerOut);
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.HWParameter.TriggerInArray);
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.HWParameter.TriggerOutArray);

			m_Observer.Register(m_CurrentBlock.OutTriggerOnEnd);
			m_Observer.Register(m_CurrentBlock.OutTriggerOnStart);
			m_Observer.Register(m_CurrentBlock.TriggerOut);
			m_Observer.Register(m_CurrentBlock.TriggerIn);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.ForceTriggerUpdate);
			m_Observer.Register(m_CurrentBlock.OutTriggerOnEnd_Description);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ATL.ATLMode);

			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentRunningElementID);
		}

		/// <summary>
		/// Refreshes in a fixed order: hardware changes rebuild the combo item lists,
		/// trigger-selection changes reselect combos by text, a running-element change recomputes
		/// the label enable state, and UpdateTriggerControls runs last on every notification
		/// because its enable rules read the selections made just before it.
		/// </summary>
		private void m_Observer_UpdateEvent(object source, EventArgs e)
		{
			// Every step below reads m_CurrentBlock, so a disposed block ends processing here.
			if (m_CurrentBlock.Disposed())
			{
				return;
			}

			// An ATL mode change hides the panel but does not return; the remaining refreshes
			// still run.
			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ATL.ATLMode))
			{
				base.Hide();
			}
			// InitTriggerControls clears and refills the item lists; the combos are reselected in
			// the same pass only if one of the trigger nodes tested next also changed.
			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.HWParameter.CanDoTriggerIn) ||
				m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.HWParameter.CanDoTriggerOut) ||
				m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.HWParameter.TriggerInArray) ||
				m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.HWParameter.TriggerOutArray)
				)
			{
				InitTriggerControls(); // only do this, when new system is loaded..
			}
			// A change of ForceTriggerUpdate reselects all four combos even when this block's own
			// trigger nodes are unchanged.
			if (
				m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.ForceTriggerUpdate) ||
				m_Observer.HasEntryChanged(m_CurrentBlock.OutTriggerOnEnd) ||
				m_Observer.HasEntryChanged(m_CurrentBlock.OutTriggerOnStart) ||
				m_Observer.HasEntryChanged(m_CurrentBlock.TriggerOut) ||
				m_Observer.HasEntryChanged(m_CurrentBlock.TriggerIn)
				)
			{
				UpdateTriggerCombos();
			}
			bool bForceUpdate = m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.ForceTriggerUpdate);
			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentRunningElementID))
			{
				SetTriggerControlEnabledState();
			}
			UpdateTriggerControls();
		}

		/// <summary>
		/// Locks the five frame labels while this block is the sequence list's running element and
		/// unlocks them otherwise. Failures, such as reading a node, are written to the debug trace
		/// instead of being thrown.
		/// </summary>
		private void SetTriggerControlEnabledState()
		{
			try
			{
				// Example: running element ID 12 and block ElementID 12 give false, so the labels
				// are disabled; running ID 13 gives true.
				bool bEnabled = (ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentRunningElementID.Value != m_CurrentBlock.ElementID.Value);

				m_TriggerControl.FrameLabelTrigInStart.Enabled = bEnabled;
				m_TriggerControl.FrameLabelTrigOutStart.Enabled = bEnabled;
				m_TriggerControl.FrameLabelTrigOutEnd.Enabled = bEnabled;

				m_TriggerControl.FrameLabelTrigInFrames.Enabled = bEnabled;
				m_TriggerControl.FrameLabelTrigOutOnFrames.Enabled = bEnabled;

			}
			catch (Exception ex)
			{
				DebugTracer dbg = new DebugTracer();
				dbg.Write(ex);
				dbg.Trace();
			}
		}

		private void InitModule()
		{
			this.Text = "Trigger Settings";
			this.Name = "ModuleEPJobTriggerSettings";
		}

		/// <summary>
		/// Places the designer control at (5, 25) and sizes the panel to fit it with a 10-pixel
		/// margin; a control 300 wide whose Bottom is 225 gives a 310 x 235 panel. Location is set
		/// first because Bottom includes the top offset.
		/// </summary>
		private void CreateControls()
		{
			m_TriggerControl = new LASLife.DesignerControls.EPJobTriggerSettingsControl();
			m_TriggerControl.Name = "m_TriggerControl";
			m_TriggerControl.Location = new Point(5, 25);
			this.Size = new Size(m_TriggerControl.Width + 10, m_TriggerControl.Bottom + 10);
			this.Controls.Add(m_TriggerControl);
		}


		/// <summary>
		/// Wires every editable control. Combos, description boxes and the show/record check boxes
		/// resend a whole trigger entry, each numeric text box writes one sync-trigger node, the
		/// three mode check boxes rewrite pulse counts, and the close button ends the panel.
		/// </summary>
		private void InstallControlCallbacks()
		{
			m_TriggerControl.ComboBoxTriggerInOnFrames.SelectedIndexChanged += new EventHandler(ComboBoxTriggerInOnFrames_SelectedIndexChanged);
			m_TriggerControl.ComboBoxTriggerOutOnStart.SelectedIndexChanged += new EventHandler(ComboBoxTriggerOutOnStart_SelectedIndexChanged);
			m_TriggerControl.ComboBoxTriggerOutOnEnd.SelectedIndexChanged += new EventHandler(ComboBoxTriggerOutOnEnd_SelectedIndexChanged);
			m_TriggerControl.ComboBoxTriggerOutOnFrames.SelectedIndexChanged += new EventHandler(ComboBoxTriggerOutOnFrames_SelectedIndexChanged);

			m_TriggerControl.TextBoxDescriptionTrigInOnFrames.TextSubmitted += new EventHandler(TextBoxDescriptionTrigInOnFrames_TextSubmitted);
			m_TriggerControl.TextBoxDescriptionTrigOutOnStart.TextSubmitted += new EventHandler(TextBoxDescriptionTrigOutOnStart_TextSubmitted);
			m_TriggerControl.TextBoxDescriptionTrigOutOnEnd.TextSubmitted += new EventHandler(TextBoxDescriptionTrigOutOnEnd_TextSubmitted);
			m_TriggerControl.TextBoxDescriptionTrigOutOnFrames.TextSubmitted += new EventHandler(TextBoxDescriptionTrigOutOnFrames_TextSubmitted);

			m_TriggerControl.TextBoxFirstTriggerTrigInFrames.TextSubmitted += new EventHandler(TextBoxFirstTriggerTrigInFrames_TextSubmitted);
			m_TriggerControl.TextBoxRepeatTrigInFrames.TextSubmitted += new EventHandler(TextBoxRepeatTrigInFrames_TextSubmitted);
			m_TriggerControl.TextBoxDelayTrigOutOnFrames.TextSubmitted += new EventHandler(TextBoxDelayTrigOutOnFrames_TextSubmitted);
			m_TriggerControl.TextBoxFirstTriggerTrigOutFrames.TextSubmitted += new EventHandler(TextBoxFirstTriggerTrigOutFrames_TextSubmitted);
			m_TriggerControl.TextBoxRepeatTrigOutFrames.TextSubmitted += new EventHandler(TextBoxRepeatTrigOutFrames_TextSubmitted);
			m_TriggerControl.TextLineNumberTrigOutOnFrames.TextSubmitted += new EventHandler(TextLineNumberTrigOutOnFrames_TextSubmitted);
			m_TriggerControl.TextBoxPulseCountTrigOutOnFrames.TextSubmitted += new EventHandler(TextBoxPulseCountTrigOutOnFrames_TextSubmitted);

			m_TriggerControl.CheckBoxRecEventTriggerInFrames.CheckedChanged += new EventHandler(CheckBoxRecEventTriggerInFrames_CheckedChanged);
			m_TriggerControl.CheckBoxRecEventTrigOutStart.CheckedChanged += new EventHandler(CheckBoxRecEventTrigOutStart_CheckedChanged);
			m_TriggerControl.CheckBoxRecEventTrigOutEnd.CheckedChanged += new EventHandler(CheckBoxRecEventTrigOutEnd_CheckedChanged);
			m_TriggerControl.CheckBoxRecEventTrigOutFrames.CheckedChanged += new EventHandler(CheckBoxRecEventTrigOutFrames_CheckedChanged);
			m_TriggerControl.CheckBoxShowGraphTriggerInFrames.CheckedChanged += new EventHandler(CheckBoxShowGraphTriggerInFrames_CheckedChanged);
			m_TriggerControl.CheckBoxShowGraphTrigOutStart.CheckedChanged += new EventHandler(CheckBoxShowGraphTrigOutStart_CheckedChanged);
			m_TriggerControl.CheckBoxShowGraphTrigOutEnd.CheckedChanged += new EventHandler(CheckBoxShowGraphTrigOutEnd_CheckedChanged);
			m_TriggerControl.CheckBoxShowGraphTrigOutFrames.CheckedChanged += new EventHandler(CheckBoxShowGraphTrigOutFrames_CheckedChanged);

			m_TriggerControl.CheckBoxUseTriggerInRepeat.CheckedChanged += new EventHandler(CheckBoxUseTriggerInRepeat_CheckedChanged);
			m_TriggerControl.CheckBoxUseTriggerOutRepeat.CheckedChanged += new EventHandler(CheckBoxUseTriggerOutRepeat_CheckedChanged);
			m_TriggerControl.CheckBoxUseMaxTriggerOutCount.CheckedChanged += new EventHandler(CheckBoxUseMaxTriggerOutCount_CheckedChanged);

			m_TriggerControl.ButtonClose.Click += new EventHandler(ButtonClose_Click);
		}


		/// <summary>
		/// Sends the close event first, then disposes the panel, which also disposes the observer
		/// through Dispose(bool).
		/// </summary>
		private void ButtonClose_Click(object sender, EventArgs e)
		{
			base.SendCloseEvent();
			Dispose(true);
		}

		/// <summary>
		/// Each show-in-graph and record-event check box resends the full entry it belongs to,
		/// because SendTriggerValues carries the selected trigger, the description and both flags
		/// together.
		/// </summary>
		private void CheckBoxShowGraphTrigOutFrames_CheckedChanged(object sender, EventArgs e)
		{
			SetTriggerOutOnFramesValues();
		}
		private void CheckBoxShowGraphTrigOutEnd_CheckedChanged(object sender, EventArgs e)
		{
			SetTriggerOutOnEndValues();
		}
		private void CheckBoxShowGraphTrigOutStart_CheckedChanged(object sender, EventArgs e)
		{
			SetTriggerOutOnStartValues();
		}
		private void CheckBoxShowGraphTriggerInFrames_CheckedChanged(object sender, EventArgs e)
		{
			SetTriggerInOnFramesValues();
		}
		private void CheckBoxRecEventTrigOutFrames_CheckedChanged(object sender, EventArgs e)
		{
			SetTriggerOutOnFramesValues();
		}
		private void CheckBoxRecEventTrigOutEnd_CheckedChanged(object sender, EventArgs e)
		{
			SetTriggerOutOnEndValues();
		}
		private void CheckBoxRecEventTrigOutStart_CheckedChanged(object sender, EventArgs e)
		{
			SetTriggerOutOnStartValues();
		}
		private void CheckBoxRecEventTriggerInFrames_CheckedChanged(object sender, EventArgs e)
		{
			SetTriggerInOnFramesValues();
		}
		/// <summary>
		/// A checked box stands for no pulse limit, stored as -1 in SyncTriggerOutPulseCount, and
		/// unchecking from -1 stores 2. Example: count 5, tick gives -1, the text box shows "-1",
		/// and UpdateTriggerControls hides the pulse-count box; untick gives 2 and the box shows
		/// again. If the node already matches the box state, nothing is set and the controls are
		/// not refreshed.
		/// </summary>
		private void CheckBoxUseMaxTriggerOutCount_CheckedChanged(object sender, EventArgs e)
		{
			bool bChanged = false;
			if (m_TriggerControl.CheckBoxUseMaxTriggerOutCount.Checked)
			{
				if (m_CurrentBlock.SyncTriggerOutPulseCount.Value != -1)
				{
					m_CurrentBlock.SyncTriggerOutPulseCount.Set((int)-1);
					bChanged = true;
				}
			}
			else
			{
				if (m_CurrentBlock.SyncTriggerOutPulseCount.Value == -1)
				{
					m_CurrentBlock.SyncTriggerOutPulseCount.Set(2);
					bChanged = true;
				}
			}
			// The text box is rewritten from the node before UpdateTriggerControls recomputes
			// enable and visible states from the same value.
			if (bChanged)
			{
				m_TriggerControl.TextBoxPulseCountTrigOutOnFrames.Text = ((int)m_CurrentBlock.SyncTriggerOutPulseCount.Get()).ToString();
				UpdateTriggerControls();
			}
			m_Observer.Update();
		}

		/// <summary>
		/// Ticking with a pulse count of exactly 1 stores -1, and unticking with any other count
		/// stores 1. Example: count 1, tick gives -1, after which UpdateTriggerControls reports
		/// repeat on and the max-count box checked, so the pulse-count text box is hidden. Ticking
		/// with count 5 leaves 5 in place.
		/// </summary>
		private void CheckBoxUseTriggerOutRepeat_CheckedChanged(object sender, EventArgs e)
		{
			bool bChanged = false;
			if (m_TriggerControl.CheckBoxUseTriggerOutRepeat.Checked)
			{
				if (m_CurrentBlock.SyncTriggerOutPulseCount.Value == 1)
				{
					m_CurrentBlock.SyncTriggerOutPulseCount.Set((int)-1);
					bChanged = true;
				}
			}
			else
			{
				if (m_CurrentBlock.SyncTriggerOutPulseCount.Value != 1)
				{
					m_CurrentBlock.SyncTriggerOutPulseCount.Set(1);
					bChanged = true;
				}
			}
			if (bChanged)
			{
				m_TriggerControl.TextBoxPulseCountTrigOutOnFrames.Text = ((int)m_CurrentBlock.SyncTriggerOutPulseCount.Get()).ToString();
				UpdateTriggerControls();
			}
			m_Observer.Update();
		}
		/// <summary>
		/// Trigger-in counterpart on its own node. Ticking stores -1 unless the count already is
		/// -1, and unticking stores 1 unless it already is 1. UpdateTriggerControls then enables
		/// the repeat text box only while the count is not 1.
		/// </summary>
		private void CheckBoxUseTriggerInRepeat_CheckedChanged(object sender, EventArgs e)
		{
			bool bChanged = false;
			if (m_TriggerControl.CheckBoxUseTriggerInRepeat.Checked)
			{
				if (m_CurrentBlock.SyncTriggerInPulseCount.Value != -1)
				{
					m_CurrentBlock.SyncTriggerInPulseCount.Set((int)-1);
					bChanged = true;
				}
			}
			else
			{
				if (m_CurrentBlock.SyncTriggerInPulseCount.Value != 1)
				{
					m_CurrentBlock.SyncTriggerInPulseCount.Set(1);
					bChanged = true;
				}
			}
			if (bChanged)
			{
				UpdateTriggerControls();
			}
			m_Observer.Update();
		}
		/// <summary>
		/// Acts only when the block can do frame-sync trigger out; otherwise the typed text is left
		/// as entered and nothing is stored. The stored count is read first so a failed parse can
		/// put it back: "abc" or "" raise FormatException, a number beyond Int32 range raises
		/// OverflowException, and the box reverts and shows the message. After a successful set,
		/// UpdateTriggerControls runs because the count decides the repeat and max-count state;
		/// entering 1 disables the repeat-dependent fields.
		/// </summary>
		private void TextBoxPulseCountTrigOutOnFrames_TextSubmitted(object sender, EventArgs e)
		{
			bool bFramesAsTriggerOut = (bool)m_CurrentBlock.CanDoFrameSyncTriggerOut.Get();
			if (bFramesAsTriggerOut)
			{
				int iPulseCount = (int)m_CurrentBlock.SyncTriggerOutPulseCount.Get();
				try
				{
					iPulseCount = Convert.ToInt32(m_TriggerControl.TextBoxPulseCountTrigOutOnFrames.Text);
					m_CurrentBlock.SyncTriggerOutPulseCount.Set(iPulseCount);
					m_Observer.Update();
					UpdateTriggerControls();
				}
				catch
				{
					m_TriggerControl.TextBoxPulseCountTrigOutOnFrames.Text = iPulseCount.ToString();
					m_TriggerControl.TextBoxPulseCountTrigOutOnFrames.ShowValidationMessage("Invalid Number!");
				}
			}
		}

		/// <summary>
		/// Same pattern for the output duration in lines, parsed as unsigned: "-3" raises
		/// OverflowException and the previous duration is restored. No control refresh follows,
		/// since the duration only feeds text and no enable or visible state.
		/// </summary>
		private void TextLineNumberTrigOutOnFrames_TextSubmitted(object sender, EventArgs e)
		{
			bool bFramesAsTriggerOut = (bool)m_CurrentBlock.CanDoFrameSyncTriggerOut.Get();
			if (bFramesAsTriggerOut)
			{
				uint uiLineNumber = (uint)m_CurrentBlock.SyncTriggerOutDurationInLines.Get();
				try
				{
					uiLineNumber = Convert.ToUInt32(m_TriggerControl.TextLineNumberTrigOutOnFrames.Text);
					m_CurrentBlock.SyncTriggerOutDurationInLines.Set(uiLineNumber);
					m_Observer.Update();
				}
				catch
				{
					m_TriggerControl.TextLineNumberTrigOutOnFrames.Text = uiLineNumber.ToString();
					m_TriggerControl.TextLineNumberTrigOutOnFrames.ShowValidationMessage("Invalid Number!");
				}
			}
		}

		/// <summary>
		/// Stores the trigger-out repeat cycle as a signed int; a failed parse restores the stored
		/// cycle and shows the validation message.
		/// </summary>
		private void TextBoxRepeatTrigOutFrames_TextSubmitted(object sender, EventArgs e)
		{
			bool bFramesAsTriggerOut = (bool)m_CurrentBlock.CanDoFrameSyncTriggerOut.Get();
			if (bFramesAsTriggerOut)
			{
				int iCycle = (int)m_CurrentBlock.SyncTriggerOutCycle.Get();
				try
				{
					iCycle = Convert.ToInt32(m_TriggerControl.TextBoxRepeatTrigOutFrames.Text);
					m_CurrentBlock.SyncTriggerOutCycle.Set(iCycle);
					m_Observer.Update();
				}
				catch
				{
					m_TriggerControl.TextBoxRepeatTrigOutFrames.Text = iCycle.ToString();
					m_TriggerControl.TextBoxRepeatTrigOutFrames.ShowValidationMessage("Invalid Number!");
				}
			}
		}

		/// <summary>
		/// The first-trigger offset for trigger out is parsed as signed, so negative numbers pass
		/// here, unlike the start-line and duration boxes.
		/// </summary>
		private void TextBoxFirstTriggerTrigOutFrames_TextSubmitted(object sender, EventArgs e)
		{
			bool bFramesAsTriggerOut = (bool)m_CurrentBlock.CanDoFrameSyncTriggerOut.Get();
			if (bFramesAsTriggerOut)
			{
				int iStartOffset = (int)m_CurrentBlock.SyncTriggerOutStartOffset.Get();
				try
				{
					iStartOffset = Convert.ToInt32(m_TriggerControl.TextBoxFirstTriggerTrigOutFrames.Text);
					m_CurrentBlock.SyncTriggerOutStartOffset.Set(iStartOffset);
					m_Observer.Update();
				}
				catch
				{
					m_TriggerControl.TextBoxFirstTriggerTrigOutFrames.Text = iStartOffset.ToString();
					m_TriggerControl.TextBoxFirstTriggerTrigOutFrames.ShowValidationMessage("Invalid Number!");
				}
			}
		}

		/// <summary>
		/// The start line is parsed with Convert.ToUInt32, so a negative or non-numeric entry
		/// reverts to the stored line.
		/// </summary>
		private void TextBoxDelayTrigOutOnFrames_TextSubmitted(object sender, EventArgs e)
		{
			bool bFramesAsTriggerOut = (bool)m_CurrentBlock.CanDoFrameSyncTriggerOut.Get();
			if (bFramesAsTriggerOut)
			{
				uint uiStartLine = (uint)m_CurrentBlock.SyncTriggerOutStartLine.Get();
				try
				{
					uiStartLine = Convert.ToUInt32(m_TriggerControl.TextBoxDelayTrigOutOnFrames.Text);
					m_CurrentBlock.SyncTriggerOutStartLine.Set(uiStartLine);
					m_Observer.Update();
				}
				catch
				{
					m_TriggerControl.TextBoxDelayTrigOutOnFrames.Text = uiStartLine.ToString();
					m_TriggerControl.TextBoxDelayTrigOutOnFrames.ShowValidationMessage("Invalid Number!");
				}
			}
		}

		/// <summary>
		/// The trigger-in text handlers check CanDoFrameSyncTriggerIn instead of the trigger-out
		/// capability, and they write the SyncTriggerIn nodes.
		/// </summary>
		private void TextBoxRepeatTrigInFrames_TextSubmitted(object sender, EventArgs e)
		{
			bool bFramesAsTriggerIn = (bool)m_CurrentBlock.CanDoFrameSyncTriggerIn.Get();
			if (bFramesAsTriggerIn)
			{
				int iCycle = (int)m_CurrentBlock.SyncTriggerInCycle.Get();
				try
				{
					iCycle = Convert.ToInt32(m_TriggerControl.TextBoxRepeatTrigInFrames.Text);
					m_CurrentBlock.SyncTriggerInCycle.Set(iCycle);
					m_Observer.Update();
				}
				catch
				{
					m_TriggerControl.TextBoxRepeatTrigInFrames.Text = iCycle.ToString();
					m_TriggerControl.TextBoxRepeatTrigInFrames.ShowValidationMessage("Invalid Number!");
				}
			}
		}

		/// <summary>
		/// Signed parse as well; on failure the stored trigger-in start offset returns to the box
		/// with the validation message.
		/// </summary>
		private void TextBoxFirstTriggerTrigInFrames_TextSubmitted(object sender, EventArgs e)
		{
			bool bFramesAsTriggerIn = (bool)m_CurrentBlock.CanDoFrameSyncTriggerIn.Get();
			if (bFramesAsTriggerIn)
			{
				int iStartOffset = (int)m_CurrentBlock.SyncTriggerInStartOffset.Get();
				try
				{
					iStartOffset = Convert.ToInt32(m_TriggerControl.TextBoxFirstTriggerTrigInFrames.Text);
					m_CurrentBlock.SyncTriggerInStartOffset.Set(iStartOffset);
					m_Observer.Update();
				}
				catch
				{
					m_TriggerControl.TextBoxFirstTriggerTrigInFrames.Text = iStartOffset.ToString();
					m_TriggerControl.TextBoxFirstTriggerTrigInFrames.ShowValidationMessage("Invalid Number!");
				}

			}
		}

		/// <summary>
		/// Description edits and combo selections go through the same Set*Values path as the check
		/// boxes, so each resends the entire entry, not just the edited field.
		/// </summary>
		private void TextBoxDescriptionTrigOutOnFrames_TextSubmitted(object sender, EventArgs e)
		{
			SetTriggerOutOnFramesValues();
		}
		private void TextBoxDescriptionTrigOutOnEnd_TextSubmitted(object sender, EventArgs e)
		{
			SetTriggerOutOnEndValues();
		}
		private void TextBoxDescriptionTrigOutOnStart_TextSubmitted(object sender, EventArgs e)
		{
			SetTriggerOutOnStartValues();
		}
		private void TextBoxDescriptionTrigInOnFrames_TextSubmitted(object sender, EventArgs e)
		{
			SetTriggerInOnFramesValues();
		}
		private void ComboBoxTriggerInOnFrames_SelectedIndexChanged(object sender, EventArgs e)
		{
			SetTriggerInOnFramesValues();
		}
		private void ComboBoxTriggerOutOnFrames_SelectedIndexChanged(object sender, EventArgs e)
		{
			SetTriggerOutOnFramesValues();
		}

		private void ComboBoxTriggerOutOnEnd_SelectedIndexChanged(object sender, EventArgs e)
		{
			SetTriggerOutOnEndValues();
		}

		private void ComboBoxTriggerOutOnStart_SelectedIndexChanged(object sender, EventArgs e)
		{
			SetTriggerOutOnStartValues();
		}

		/// <summary>
		/// Nothing is sent while the constructor fills controls, when the sequence list is empty,
		/// or for a block of the last-block-mark type.
		/// </summary>
		private void SetTriggerOutOnEndValues()
		{
			if (m_IsInitializing)
			{ // to avoid setting back the trigger value while initializing
				return;
			}
			int iCount = ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.Count;
			if (iCount > 0 && ((EATLBlockType)m_CurrentBlock.Type.Get() != EATLBlockType.ATLBlockType_LastBlockMark))
			{
				Command_ATL_Sequence_Trigger cmdTrigger = new Command_ATL_Sequence_SetOutTriggerOnEnd();
				SendTriggerValues(cmdTrigger, m_TriggerControl.ComboBoxTriggerOutOnEnd, m_TriggerControl.TextBoxDescriptionTrigOutOnEnd, m_TriggerControl.CheckBoxShowGraphTrigOutEnd, m_TriggerControl.CheckBoxRecEventTrigOutEnd);
			}
		}

		/// <summary>
		/// On-start counterpart: the same guards, with only the command type and the four controls
		/// differing.
		/// </summary>
		private void SetTriggerOutOnStartValues()
		{
			if (m_IsInitializing)
			{ // to avoid setting back the trigger value while initializing
				return;
			}
			int iCount = ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.Count;
			if (iCount > 0 && ((EATLBlockType)m_CurrentBlock.Type.Get() != EATLBlockType.ATLBlockType_LastBlockMark))
			{
				Command_ATL_Sequence_Trigger cmdTrigger = new Command_ATL_Sequence_SetOutTriggerOnStart();
				SendTriggerValues(cmdTrigger, m_TriggerControl.ComboBoxTriggerOutOnStart, m_TriggerControl.TextBoxDescriptionTrigOutOnStart, m_TriggerControl.CheckBoxShowGraphTrigOutStart, m_TriggerControl.CheckBoxRecEventTrigOutStart);
			}
		}

		/// <summary>
		/// Trigger-in counterpart: it sends Command_ATL_Sequence_SetInTrigger built from the frame
		/// trigger-in combo, description and flags.
		/// </summary>
		private void SetTriggerInOnFramesValues()
		{
			if (m_IsInitializing)
			{ // to avoid setting back the trigger value while initializing
				return;
			}
			int iCount = ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.Count;
			if (iCount > 0 && ((EATLBlockType)m_CurrentBlock.Type.Get() != EATLBlockType.ATLBlockType_LastBlockMark))
			{
				Command_ATL_Sequence_Trigger cmdTrigger = new Command_ATL_Sequence_SetInTrigger();
				SendTriggerValues(cmdTrigger, m_TriggerControl.ComboBoxTriggerInOnFrames, m_TriggerControl.TextBoxDescriptionTrigInOnFrames, m_TriggerControl.CheckBoxShowGraphTriggerInFrames, m_TriggerControl.CheckBoxRecEventTriggerInFrames);
			}
		}

		/// <summary>
		/// Unlike the other three, a last-block-mark block is not skipped. It gets the delay
		/// out-trigger command instead, matching UpdateTriggerCombos, which reads OutTriggerOnDelay
		/// into this same combo for that block type.
		/// </summary>
		private void SetTriggerOutOnFramesValues()
		{
			if (m_IsInitializing)
			{ // to avoid setting back the trigger value while initializing
				return;
			}
			int iCount = ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.Count;
			if (iCount > 0)
			{
				Command_ATL_Sequence_Trigger cmdTrigger;

				if ((EATLBlockType)m_CurrentBlock.Type.Get() == EATLBlockType.ATLBlockType_LastBlockMark)
				{
					cmdTrigger = new Command_ATL_Sequence_SetDelayOutTrigger();
				}
				else
				{
					cmdTrigger = new Command_ATL_Sequence_SetOutTrigger();
				}
				SendTriggerValues(cmdTrigger, m_TriggerControl.ComboBoxTriggerOutOnFrames, m_TriggerControl.TextBoxDescriptionTrigOutOnFrames, m_TriggerControl.CheckBoxShowGraphTrigOutFrames, m_TriggerControl.CheckBoxRecEventTrigOutFrames);
			}
		}
		/// <summary>
		/// The four Get*Values methods copy the description, show-in-graph and record-event values
		/// from the block into the controls, as the read side of the Set*Values methods. After
		/// construction, a changed Checked value here raises the check box's CheckedChanged
		/// handler.
		/// </summary>
		private void GetTriggerOutOnStartValues()
		{
			m_TriggerControl.TextBoxDescriptionTrigOutOnStart.Text = (string)m_CurrentBlock.OutTriggerOnStart_Description.Get();
			m_TriggerControl.CheckBoxShowGraphTrigOutStart.Checked = (bool)m_CurrentBlock.OutTriggerOnStart_ShowInGraph.Get();
			m_TriggerControl.CheckBoxRecEventTrigOutStart.Checked = (bool)m_CurrentBlock.OutTriggerOnStart_RecordInEventList.Get();
		}

		private void GetTriggerInOnFramesValues()
		{
			m_TriggerControl.TextBoxDescriptionTrigInOnFrames.Text = (string)m_CurrentBlock.TriggerIn_Description.Get();
			m_TriggerControl.CheckBoxShowGraphTriggerInFrames.Checked = (bool)m_CurrentBlock.TriggerIn_ShowInGraph.Get();
			m_TriggerControl.CheckBoxRecEventTriggerInFrames.Checked = (bool)m_CurrentBlock.TriggerIn_RecordInEventList.Get();
		}

		private void GetTriggerOutOnEndValues()
		{
			m_TriggerControl.TextBoxDescriptionTrigOutOnEnd.Text = (string)m_CurrentBlock.OutTriggerOnEnd_Description.Get();
			m_TriggerControl.CheckBoxShowGraphTrigOutEnd.Checked = (bool)m_CurrentBlock.OutTriggerOnEnd_ShowInGraph.Get();
			m_TriggerControl.CheckBoxRecEventTrigOutEnd.Checked = (bool)m_CurrentBlock.OutTriggerOnEnd_RecordInEventList.Get();
		}

		private void GetTriggerOutOnFramesValues()
		{
			m_TriggerControl.TextBoxDescriptionTrigOutOnFrames.Text = (string)m_CurrentBlock.TriggerOut_Description.Get();
			m_TriggerControl.CheckBoxShowGraphTrigOutFrames.Checked = (bool)m_CurrentBlock.TriggerOut_ShowInGraph.Get();
			m_TriggerControl.CheckBoxRecEventTrigOutFrames.Checked = (bool)m_CurrentBlock.TriggerOut_RecordInEventList.Get();
		}

		/// <summary>
		/// Read out the capabilities of the scanner and fill in the comboboxes
		/// </summary>
		protected void InitTriggerControls()
		{
			// Rebuilds the trigger combo item lists from the hardware's trigger arrays; selections
			// are set afterwards by UpdateTriggerCombos.
			try
			{

				// The system type node is unboxed as uint and then cast through int to the enum.
				// For the DMR and NSTORM types the whole block is skipped and the lists keep their
				// current items.
				BRABETIX.ESystemType sysType = (BRABETIX.ESystemType)(int)(uint)ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentSystemType.Get();
				if (sysType != ESystemType.SystemType_DMR && sysType != ESystemType.SystemType_NSTORM)
				{
					int iTriggerInPort = (int)ServerStateNode_Root.Instance.Confocal.HWParameter.CanDoTriggerIn.Get(); // Gives the number of TriggerIn ports on the system
					// The trigger-in lists are cleared only when at least one port exists; with
					// zero ports the earlier items stay.
					if (1 <= iTriggerInPort)
					{
						// Each array entry becomes one item, in array order, in both trigger-in
						// combos, with eNoTrigger shown as "None". Example: [eNoTrigger,
						// eInTrigger1, eInTrigger3] gives "None", "IN 1", "IN 3".
						Array arrTrigger = (Array)ServerStateNode_Root.Instance.Confocal.HWParameter.TriggerInArray.Get();
						m_TriggerControl.ComboBoxTriggerInOnFrames.Items.Clear();
						m_TriggerControl.ComboBoxTriggerINStart.Items.Clear();
						// adjust Trigger controls with names from Tri-Result-Array
						foreach (Int32 i in arrTrigger) // Store Trigger In Array values in the combo box
						{
							BRABETIX.ETriggerQualifier eTrigger = (BRABETIX.ETriggerQualifier)i;
							if ((int)eTrigger != (int)BRABETIX.ETriggerQualifier.eNoTrigger)
							{
								string strTriggerText = GetTriggerText(eTrigger);
								m_TriggerControl.ComboBoxTriggerInOnFrames.Items.Add(strTriggerText);

								m_TriggerControl.ComboBoxTriggerINStart.Items.Add(strTriggerText);
							}
							else
							{
								m_TriggerControl.ComboBoxTriggerInOnFrames.Items.Add("None");
								m_TriggerControl.ComboBoxTriggerINStart.Items.Add("None");
							}
						}
					}


					// The three trigger-out lists are cleared whatever the port count and filled
					// only when at least one port exists, so zero ports leave them empty.
					int iTriggerOutPort = (int)ServerStateNode_Root.Instance.Confocal.HWParameter.CanDoTriggerOut.Get();
					{
						m_TriggerControl.ComboBoxTriggerOutOnStart.Items.Clear();
						m_TriggerControl.ComboBoxTriggerOutOnEnd.Items.Clear();
						m_TriggerControl.ComboBoxTriggerOutOnFrames.Items.Clear();
						if (1 <= iTriggerOutPort)
						{
							Array arrTrigger = (Array)ServerStateNode_Root.Instance.Confocal.HWParameter.TriggerOutArray.Get();
							// adjust Trigger controls with names from Tri-Result-Array
							foreach (Int32 i in arrTrigger) // Store Trigger Out Array values in the combo box
							{
								BRABETIX.ETriggerQualifier eTrigger = (BRABETIX.ETriggerQualifier)i;
								if ((int)eTrigger != (int)BRABETIX.ETriggerQualifier.eNoTrigger)
								{
									string strTriggerText = GetTriggerText(eTrigger);
									m_TriggerControl.ComboBoxTriggerOutOnStart.Items.Add(strTriggerText);
									m_TriggerControl.ComboBoxTriggerOutOnEnd.Items.Add(strTriggerText);
									m_TriggerControl.ComboBoxTriggerOutOnFrames.Items.Add(strTriggerText);
								}
								else
								{
									m_TriggerControl.ComboBoxTriggerOutOnStart.Items.Add("None");
									m_TriggerControl.ComboBoxTriggerOutOnEnd.Items.Add("None");
									m_TriggerControl.ComboBoxTriggerOutOnFrames.Items.Add("None");
								}
							}
						}
					}
				}
			}
			catch (Exception exp)
			{
				// A failure is traced, written to the console and reported in a message box; the
				// lists may be left partly filled.
				SoftwarePatterns.DebugSystem.Trace(exp.ToString());
				Console.WriteLine("Exception :" + exp.Message);
				RALVONOMessageBox.Show("Can't initialize trigger controls.");
			}
		}

		/// <summary>
		/// Update the values of the controls with the data in the ATLBlock.
		/// </summary>
		protected void UpdateTriggerControls()
		{
			// Rewrites text boxes, enable and visible states and the mode check boxes from the
			// block's nodes. It runs at the end of every observer notification and after
			// pulse-count edits.
			try
			{
				bool bFramesAsTriggerIn = (bool)m_CurrentBlock.CanDoFrameSyncTriggerIn.Get(); // CanDoFrameSyncTriggerIn
				// A trigger-in pulse count of exactly 1 turns repeat off; any other value, -1
				// included, counts as repeat.
				bool bUseTriggerInRepeat = (m_CurrentBlock.SyncTriggerInPulseCount.Value == 1) ? false : true;  // SyncTriggerInPulseCount
				GetTriggerInOnFramesValues();
				GetTriggerOutOnStartValues();
				GetTriggerOutOnEndValues();
				GetTriggerOutOnFramesValues();

				// The text boxes are rewritten only when the capability is present; otherwise they
				// keep their old text and are disabled below.
				if (bFramesAsTriggerIn)
				{
					int iStartOffset = (int)m_CurrentBlock.SyncTriggerInStartOffset.Get(); // SyncTriggerInStartOffset
					m_TriggerControl.TextBoxFirstTriggerTrigInFrames.Text = iStartOffset.ToString();
					int iCycle = (int)m_CurrentBlock.SyncTriggerInCycle.Get(); // SyncTriggerInCycle
					m_TriggerControl.TextBoxRepeatTrigInFrames.Text = iCycle.ToString();
				}
				// The frame fields are enabled only when the capability holds and the combo
				// selection is past index 0, so no selection (-1) or the first list entry disables
				// them.
				m_TriggerControl.TextBoxFirstTriggerTrigInFrames.Enabled = bFramesAsTriggerIn && m_TriggerControl.ComboBoxTriggerInOnFrames.SelectedIndex > 0;
				m_TriggerControl.TextBoxRepeatTrigInFrames.Enabled = bFramesAsTriggerIn && m_TriggerControl.ComboBoxTriggerInOnFrames.SelectedIndex > 0 && bUseTriggerInRepeat;
				m_TriggerControl.CheckBoxUseTriggerInRepeat.Enabled = bFramesAsTriggerIn && m_TriggerControl.ComboBoxTriggerInOnFrames.SelectedIndex > 0;

				
				bool bFramesAsTriggerOut = (bool)m_CurrentBlock.CanDoFrameSyncTriggerOut.Get(); // CanDoFrameSyncTriggerOut
				// Example: count 1 gives repeat off and max count off; count -1 gives repeat on
				// and max count on; count 4 gives repeat on and max count off, which shows the
				// pulse-count box.
				bool bUseTriggerOutRepeat = m_CurrentBlock.SyncTriggerOutPulseCount.Value == 1 ? false : true;  // SyncTriggerOutPulseCount
				bool bUseMaxTriggerOutCount = m_CurrentBlock.SyncTriggerOutPulseCount.Value == -1 ? false : true; // SyncTriggerOutPulseCount
				m_TriggerControl.TextBoxDelayTrigOutOnFrames.Enabled = bFramesAsTriggerOut && m_TriggerControl.ComboBoxTriggerOutOnFrames.SelectedIndex > 0;
				m_TriggerControl.TextBoxFirstTriggerTrigOutFrames.Enabled = bFramesAsTriggerOut && m_TriggerControl.ComboBoxTriggerOutOnFrames.SelectedIndex > 0;
				m_TriggerControl.TextBoxRepeatTrigOutFrames.Enabled = bFramesAsTriggerOut && m_TriggerControl.ComboBoxTriggerOutOnFrames.SelectedIndex > 0 && bUseTriggerOutRepeat;
				m_TriggerControl.TextLineNumberTrigOutOnFrames.Enabled = bFramesAsTriggerOut && m_TriggerControl.ComboBoxTriggerOutOnFrames.SelectedIndex > 0;
				m_TriggerControl.TextBoxPulseCountTrigOutOnFrames.Enabled = bFramesAsTriggerOut && m_TriggerControl.ComboBoxTriggerOutOnFrames.SelectedIndex > 0 && bUseTriggerOutRepeat;
				// Visibility follows the max-count state alone, independent of capability or
				// selection.
				m_TriggerControl.TextBoxPulseCountTrigOutOnFrames.Visible = bUseMaxTriggerOutCount;
				m_TriggerControl.CheckBoxUseMaxTriggerOutCount.Enabled = bFramesAsTriggerOut && bUseTriggerOutRepeat && m_TriggerControl.ComboBoxTriggerOutOnFrames.SelectedIndex > 0;
				m_TriggerControl.CheckBoxUseTriggerOutRepeat.Enabled = bFramesAsTriggerOut && m_TriggerControl.ComboBoxTriggerOutOnFrames.SelectedIndex > 0;
				if (bFramesAsTriggerOut)
				{
					uint uiStartLine = (uint)m_CurrentBlock.SyncTriggerOutStartLine.Get(); // SyncTriggerOutStartLine
					m_TriggerControl.TextBoxDelayTrigOutOnFrames.Text = uiStartLine.ToString();
					int iStartOffset = (int)m_CurrentBlock.SyncTriggerOutStartOffset.Get(); // SyncTriggerOutStartOffset
					m_TriggerControl.TextBoxFirstTriggerTrigOutFrames.Text = iStartOffset.ToString();
					int iCycle = (int)m_CurrentBlock.SyncTriggerOutCycle.Get(); // SyncTriggerOutCycle
					m_TriggerControl.TextBoxRepeatTrigOutFrames.Text = iCycle.ToString();
					uint uiDurationInLines = (uint)m_CurrentBlock.SyncTriggerOutDurationInLines.Get(); // SyncTriggerOutDurationInLines
					m_TriggerControl.TextLineNumberTrigOutOnFrames.Text = uiDurationInLines.ToString();
					int iPulseCount = (int)m_CurrentBlock.SyncTriggerOutPulseCount.Get(); // SyncTriggerOutPulseCount
					m_TriggerControl.TextBoxPulseCountTrigOutOnFrames.Text = iPulseCount.ToString();
				}
				// These Checked assignments come after the enable rules. After construction, a
				// changed state raises the matching CheckedChanged handler above.
				m_TriggerControl.CheckBoxUseTriggerInRepeat.Checked = bUseTriggerInRepeat;
				// The max-count box ends up checked exactly when the stored count is -1.
				m_TriggerControl.CheckBoxUseMaxTriggerOutCount.Checked = !bUseMaxTriggerOutCount;
				m_TriggerControl.CheckBoxUseTriggerOutRepeat.Checked = bUseTriggerOutRepeat;
			}
			catch (Exception exp)
			{
				SoftwarePatterns.DebugSystem.Trace(exp.ToString());
				Console.WriteLine("Exception :" + exp.Message);
			}
		}

		/// <summary>
		/// Update the trigger comboboxes similar to the Trigger settings of the scanner object
		/// </summary>
		protected void UpdateTriggerCombos()
		{
			// iMarker records how far the method got, and the catch writes it to the trace with
			// the exception. It holds 1 before the block is read, 3 before the enable states are
			// set, 4 before the text conversion and 5 before the selections.
			int iMarker = 0;
			try
			{
				int iSelectedIndex = -1;
				iMarker = 1;

				int iCount = ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.Count;
				// With an empty sequence list no combo is touched.
				if (iCount > 0)
				{
					ServerStateNode_ATL_SequenceBlockInfo info = m_CurrentBlock;
					BRABETIX.ETriggerQualifier eTriggerIn = (BRABETIX.ETriggerQualifier)(int)info.TriggerIn.Get();  // TriggerIn
					BRABETIX.ETriggerQualifier eTriggerOut = (BRABETIX.ETriggerQualifier)(int)info.TriggerOut.Get();  // TriggerOut
					BRABETIX.ETriggerQualifier eStartTriggerOut = (BRABETIX.ETriggerQualifier)(int)info.OutTriggerOnStart.Get();  // OutTriggerOnStart
					BRABETIX.ETriggerQualifier eEndTriggerOut = (BRABETIX.ETriggerQualifier)(int)info.OutTriggerOnEnd.Get();  // OutTriggerOnEnd

					// For a last-block-mark block the out-on-frames combo shows OutTriggerOnDelay
					// instead of TriggerOut, which mirrors SetTriggerOutOnFramesValues.
					if ((EATLBlockType)info.Type.Get() == EATLBlockType.ATLBlockType_LastBlockMark)
					{
						eTriggerOut = (BRABETIX.ETriggerQualifier)(int)info.OutTriggerOnDelay.Get();  // OutTriggerOnDelay
					}
					// A block whose type value is 7 gets all four combos disabled; any other type
					// enables them.
					bool bEnabledState = true;
					if (7 == (int)info.Type.Get()) //LDM Block
					{
						bEnabledState = false;
					}
					iMarker = 3;

					m_TriggerControl.ComboBoxTriggerOutOnStart.Enabled = bEnabledState;
					m_TriggerControl.ComboBoxTriggerOutOnEnd.Enabled = bEnabledState;
					m_TriggerControl.ComboBoxTriggerInOnFrames.Enabled = bEnabledState;
					m_TriggerControl.ComboBoxTriggerOutOnFrames.Enabled = bEnabledState;
					iMarker = 4;
					string strIn = GetTriggerText(eTriggerIn);
					string strOut = GetTriggerText(eTriggerOut);
					string strStart = GetTriggerText(eStartTriggerOut);
					string strEnd = GetTriggerText(eEndTriggerOut);
					iMarker = 5;
					
					// Selection works by display text: the stored qualifier goes through
					// GetTriggerText and is looked up in the list, so eInTrigger3 becomes "IN 3"
					// and then its position. A qualifier absent from the hardware list, or one
					// that GetTriggerText maps to "", matches no item.
					iSelectedIndex = m_TriggerControl.ComboBoxTriggerInOnFrames.Items.IndexOf(strIn);
					m_TriggerControl.ComboBoxTriggerInOnFrames.SelectedIndexWithoutEvent = iSelectedIndex;

					iSelectedIndex = m_TriggerControl.ComboBoxTriggerOutOnStart.Items.IndexOf(strStart);
					m_TriggerControl.ComboBoxTriggerOutOnStart.SelectedIndexWithoutEvent = iSelectedIndex;

					iSelectedIndex = m_TriggerControl.ComboBoxTriggerOutOnEnd.Items.IndexOf(strEnd);
					m_TriggerControl.ComboBoxTriggerOutOnEnd.SelectedIndexWithoutEvent = iSelectedIndex;
					
					iSelectedIndex = m_TriggerControl.ComboBoxTriggerOutOnFrames.Items.IndexOf(strOut);
					m_TriggerControl.ComboBoxTriggerOutOnFrames.SelectedIndexWithoutEvent = iSelectedIndex;
				}
			}
			catch (Exception exp)
			{
				DebugTracer dbg = new DebugTracer();
				dbg.Write(exp);
				dbg.WriteLine("XYTest: {0}", iMarker);
				dbg.Trace();
			}

		}


		/// <summary>
		/// Get the string representation of a trigger qualifier as its shown in the combo boxes
		/// </summary>
		/// <param name="eTrigger">The trigger to represent</param>
		/// <returns>A string representing the trigger</returns>
		private string GetTriggerText(BRABETIX.ETriggerQualifier eTrigger)
		{
			// Values without a case give "". The listed pairs must stay the exact inverse of
			// GetTriggerQualifier(string), since selections round-trip through these strings.
			string strTrigger = "";
			switch (eTrigger) // Store Trigger Out Array values in the combo box
			{
				case BRABETIX.ETriggerQualifier.eNoTrigger:
					strTrigger = "None";
					break;
				case BRABETIX.ETriggerQualifier.eInTrigger1:
					strTrigger = "IN 1";
					break;
				case BRABETIX.ETriggerQualifier.eInTrigger2:
					strTrigger = "IN 2";
					break;
				case BRABETIX.ETriggerQualifier.eInTrigger3:
					strTrigger = "IN 3";
					break;
				case BRABETIX.ETriggerQualifier.eInTrigger4:
					strTrigger = "IN 4";
					break;
				case BRABETIX.ETriggerQualifier.eInTrigger5:
					strTrigger = "IN 5";
					break;
				case BRABETIX.ETriggerQualifier.eInTrigger6:
					strTrigger = "IN 6";
					break;
				case BRABETIX.ETriggerQualifier.eOutTrigger1:
					strTrigger = "OUT 1";
					break;
				case BRABETIX.ETriggerQualifier.eOutTrigger2:
					strTrigger = "OUT 2";
					break;
				case BRABETIX.ETriggerQualifier.eOutTrigger3:
					strTrigger = "OUT 3";
					break;
				case BRABETIX.ETriggerQualifier.eOutTrigger4:
					strTrigger = "OUT 4";
					break;
				case BRABETIX.ETriggerQualifier.eOutTrigger5:
					strTrigger = "OUT 5";
					break;
				case BRABETIX.ETriggerQualifier.eOutTrigger6:
					strTrigger = "OUT 6";
					break;
				case BRABETIX.ETriggerQualifier.eOutTrigger7:
					strTrigger = "OUT 7";
					break;
				case BRABETIX.ETriggerQualifier.eOutTrigger8:
					strTrigger = "OUT 8";
					break;
				default:
					strTrigger = "";
					break;
			}
			return strTrigger;
		}

		/// <summary>
		/// retrieving the Trigger Qualifier from a string 
		/// </summary>
		/// <param name="strTriggerName">the trigger qualifier represented by a string</param>
		/// <returns>the trigger qualifier</returns>
		private BRABETIX.ETriggerQualifier GetTriggerQualifier(string strTriggerName)
		{
			// Any text without a case maps to eNoTrigger, "" included, so a qualifier that
			// GetTriggerText could not name comes back as eNoTrigger.
			BRABETIX.ETriggerQualifier eTrigger = BRABETIX.ETriggerQualifier.eNoTrigger;
			switch (strTriggerName)
			{
				case "None":
					eTrigger = BRABETIX.ETriggerQualifier.eNoTrigger;
					break;
				case "IN 1":
					eTrigger = BRABETIX.ETriggerQualifier.eInTrigger1;
					break;
				case "IN 2":
					eTrigger = BRABETIX.ETriggerQualifier.eInTrigger2;
					break;
				case "IN 3":
					eTrigger = BRABETIX.ETriggerQualifier.eInTrigger3;
					break;
				case "IN 4":
					eTrigger = BRABETIX.ETriggerQualifier.eInTrigger4;
					break;
				case "IN 5":
					eTrigger = BRABETIX.ETriggerQualifier.eInTrigger5;
					break;
				case "IN 6":
					eTrigger = BRABETIX.ETriggerQualifier.eInTrigger6;
					break;
				case "OUT 1":
					eTrigger = BRABETIX.ETriggerQualifier.eOutTrigger1;
					break;
				case "OUT 2":
					eTrigger = BRABETIX.ETriggerQualifier.eOutTrigger2;
					break;
				case "OUT 3":
					eTrigger = BRABETIX.ETriggerQualifier.eOutTrigger3;
					break;
				case "OUT 4":
					eTrigger = BRABETIX.ETriggerQualifier.eOutTrigger4;
					break;
				case "OUT 5":
					eTrigger = BRABETIX.ETriggerQualifier.eOutTrigger5;
					break;
				case "OUT 6":
					eTrigger = BRABETIX.ETriggerQualifier.eOutTrigger6;
					break;
				case "OUT 7":
					eTrigger = BRABETIX.ETriggerQualifier.eOutTrigger7;
					break;
				case "OUT 8":
					eTrigger = BRABETIX.ETriggerQualifier.eOutTrigger8;
					break;
				default:
					eTrigger = BRABETIX.ETriggerQualifier.eNoTrigger;
					break;
			}
			return eTrigger;
		}

		/// <summary>
		/// retrieving the Trigger Qualifier from a ComboBox
		/// </summary>
		/// <param name="combo">the ComboBox providing the trigger qualifier information</param>
		/// <returns>the trigger qualifier</returns>
		private BRABETIX.ETriggerQualifier GetTriggerQualifier(LMSComboBox combo)
		{
			// With no selection (SelectedIndex -1) the result is eNoTrigger; otherwise the
			// selected item is cast to string and mapped back.
			BRABETIX.ETriggerQualifier eTrigger = BRABETIX.ETriggerQualifier.eNoTrigger;
			if (combo.SelectedIndex >= 0)
			{
				string strTriggerName = (string)combo.Items[combo.SelectedIndex];
				eTrigger = GetTriggerQualifier(strTriggerName);
			}
			return eTrigger;
		}


		/// <summary>
		/// sends the new configuration of the trigger in protocol
		/// </summary>
		/// <param name="cmd">new command</param>
		/// <param name="Trigger">new desired trigger</param>
		/// <param name="Description">new trigger description</param>
		/// <param name="ShowInGraph">boolean - show this value in chart</param>
		/// <param name="RecordEvent">boolean - record this value in eventlist</param>
		private void SendTriggerValues(Command_ATL_Sequence_Trigger cmd, LMSComboBox Trigger, RALVONOTextBox Description, CheckBox ShowInGraph, CheckBox RecordEvent)
		{
			// Fills the passed command in place with the current sequence block ID, this block's
			// element ID, the qualifier as int, the description text and both flags, then runs Do.
			// The command subclass chosen by the caller decides which trigger of the block
			// changes.
			Command_ATL_Sequence_Trigger cmdTrigger = cmd;
			cmdTrigger.BlockIDOfSequence = (uint)ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSequenceBlockID.Get();
			cmdTrigger.ElementID = (uint)m_CurrentBlock.ElementID.Get();
			cmdTrigger.Trigger = (int)GetTriggerQualifier(Trigger);
			cmdTrigger.Description = Description.Text;
			cmdTrigger.bShowInGraph = ShowInGraph.Checked;
			cmdTrigger.bRecordInEventList = RecordEvent.Checked;
			try
			{
				// A failure of Do is shown in a message box and not rethrown, so callers continue
				// as if the send had completed.
				cmdTrigger.Do();
			}
			catch (Exception exp)
			{
				RALVONOMessageBox.Show(exp.ToString());
			}
		}

		/// <summary>
		/// Get the Trigger In values
		/// </summary>
		/// <returns>An array with values the the trigger qualifiers (just TriggerIn ! )</returns>
		private Array GetTriggerIn()
		{
			Array aTriggerIn = new int[3];
			aTriggerIn.SetValue((int)BRABETIX.ETriggerQualifier.eInTrigger1, 0);
			aTriggerIn.SetValue((int)BRABETIX.ETriggerQualifier.eInTrigger3, 1);
			aTriggerIn.SetValue((int)BRABETIX.ETriggerQualifier.eInTrigger4, 2);
			return aTriggerIn;
		}

		/// <summary>
		/// Get the Trigger Out values
		/// </summary>
		/// <returns>An array with values the the trigger qualifiers (just TriggerOut ! )</returns>
		private Array GetTriggerOut()
		{
			Array aTrigger = new int[4];
			aTrigger.SetValue((int)BRABETIX.ETriggerQualifier.eOutTrigger1, 0);
			aTrigger.SetValue((int)BRABETIX.ETriggerQualifier.eOutTrigger4, 1);
			aTrigger.SetValue((int)BRABETIX.ETriggerQualifier.eOutTrigger6, 2);
			aTrigger.SetValue((int)BRABETIX.ETriggerQualifier.eOutTrigger8, 3);

			return aTrigger;
		}
	}
}
