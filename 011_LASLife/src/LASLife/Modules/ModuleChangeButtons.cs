/*
 * Shows the Preview, Add to Batch, Reset and Apply buttons with a progress bar, and runs
 * caller-supplied delegates when they are clicked. If the preview or add-to-batch delegate is
 * null, that button is not shown. When a cancel delegate is supplied, a running Preview or Apply
 * button shows a cancel caption. Each change of the progress entry then polls the message queue
 * for a click on that button. An observer watches the progress entry and five flags of the change
 * subject node: progress reaching exactly 1.0 restores the buttons, and the flags drive the
 * enabled states and captions. The in-progress and cancellation flags tie the click handlers,
 * PerformCancelTest and the observer handler together.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using VelmeTro.GUI;

using SoftwarePatterns;
using ResLibrary;
using VelmeTro.Win32;
using LASLife.Process;
using GUISubject;

namespace LASLife.Modules
{

	public class ModuleChangeButtons : RALVONOPanel
	{
		/// <summary>
		/// True while the Preview button shows the cancel caption, either after a click with a
		/// cancel delegate present or after ShowCancelOnPreviewBtn is set.
		/// </summary>
		private bool m_bPreviewInProgress;
		private bool m_bApplyInProgress;
		/// <summary>
		/// Set once a cancel click has been caught and cleared only when progress reaches 1.0;
		/// while set, every click handler does nothing.
		/// </summary>
		private bool m_bCancellationInProgress;

		private IObserver m_Observer;
		private ITSubjectEntry<double> m_ProgressEntry;
		private ITSubjectEntry<string> m_StatusMsgEntry;

		private ModuleChangeButtonsSubjectNode m_ChangeSubject;

		private LMSButton m_ButtonPreview;
		/// <summary>
		/// Window handle as an int, used to limit PeekMessage to this button's messages.
		/// </summary>
		private int m_ButtonPreviewHandle;

		private LMSButton m_ButtonAddToBatch;

		private LMSButton m_ButtonReset;

		private LMSButton m_ButtonApply;
		private int m_ButtonApplyHandle;

		private ProcessingActionDelegate m_InvokePreview;
		private ProcessingActionDelegate m_InvokeApply;
		private ProcessingActionDelegate m_InvokeReset;
		private ProcessingActionDelegate m_InvokeCancel;
		private ProcessingActionDelegate m_InvokeAddToBatch;

		private ModuleProgressBar m_ModuleProgressBar;

		#region Construction and initializing methods
		private ModuleChangeButtons()
			: base(true)
		{ }

		public ModuleChangeButtons(
			ModuleChangeButtonsSubjectNode changeSubject,
			ITSubjectEntry<double> progressEntry,
			ITSubjectEntry<string> statusMsgEntry,
			ProcessingActionDelegate invokePreview,
			ProcessingActionDelegate invokeApply,
			ProcessingActionDelegate invokeReset,
			ProcessingActionDelegate invokeCancel,
			ProcessingActionDelegate invokeAddToBatch) : base(true)
		{

			this.Name = "ModuleChangeButtons";

			m_ChangeSubject = changeSubject;
			m_ProgressEntry = progressEntry;
			m_StatusMsgEntry = statusMsgEntry;

			m_InvokePreview = invokePreview;
			m_InvokeApply = invokeApply;
			m_InvokeReset = invokeReset;
			m_InvokeCancel = invokeCancel;

			m_InvokeAddToBatch = invokeAddToBatch;

			// InitControl runs before the observer exists, so it reads the three enabled flags
			// directly to set the starting button states.
			InitControl();

			m_Observer = SubjectManager.CreateObserver("ModuleChangeButtons");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);

			// Register progress subject node because we need to switch OK button to Abort button
			m_Observer.Register(m_ProgressEntry);

			// These five flags can also be set from outside, for example to switch a button to its
			// cancel caption without a click here.
			m_Observer.Register(m_ChangeSubject.ApplyEnabled);
			m_Observer.Register(m_ChangeSubject.PreviewEnabled);
			m_Observer.Register(m_ChangeSubject.ResetEnabled);
			m_Observer.Register(m_ChangeSubject.ShowCancelOnApplyBtn);
			m_Observer.Register(m_ChangeSubject.ShowCancelOnPreviewBtn);

		}
		#endregion

		#region Methods for destroying the object
		protected override void Dispose(bool disposing)
		{
			if (m_Observer != null)
			{
				m_Observer.UpdateEvent -= new ObserverUpdateHandler(OnUpdateObserver);
				m_Observer.Dispose();
				m_Observer = null;
			}

			// The progress bar is disposed explicitly before base.Dispose handles the remaining
			// child controls.
			if (m_ModuleProgressBar != null)
			{
				m_ModuleProgressBar.Dispose();
			}

			base.Dispose(disposing);
		}
		#endregion

		#region Methods for GUI initializing
		private void ArrangeChildControls()
		{
			Rectangle rectPosition = this.ClientRectangle;

			// Layout is skipped while the client area is exactly 200 by 100.
			if (rectPosition.Size == new Size(200, 100))
				return;

			this.SuspendLayout();

			// Example with 100-pixel-wide buttons and a 900-pixel client area: Preview at 192, Add
			// to Batch at 27, Apply at 790, Reset at 625, and the bar starting at 332 with width
			// 625 - 332 - 40 = 253.
			m_ButtonPreview.Location = new Point(192, 8);
			m_ButtonAddToBatch.Location = new Point(m_ButtonPreview.Left - 165, 8);
			m_ButtonApply.Location = new Point(ClientRectangle.Right - m_ButtonApply.Size.Width - 10, 8);

			m_ButtonReset.Location = new Point(m_ButtonApply.Left - 165,
					8);

			m_ModuleProgressBar.Location = new Point(m_ButtonPreview.Right + 40, -5);
			m_ModuleProgressBar.Size = new Size(m_ButtonReset.Left - m_ModuleProgressBar.Location.X - 40, 60);

			this.ResumeLayout();
		}

		private void InitControl()
		{
			this.SuspendLayout();

			m_ButtonAddToBatch = new LMSButton();
			m_ButtonAddToBatch.Name = "ButtonPreview";
			m_ButtonAddToBatch.Text = ResObj.Instance.GetString("ID_Process_AddToBatch");
			m_ButtonAddToBatch.FixButtonSize = ButtonSize.Normal;
			m_ButtonAddToBatch.FixAlignment = true;
			m_ButtonAddToBatch.Click += new System.EventHandler(OnButtonAddToBatch_Click);

			// The button is always created, so layout and enabling code can use it, but it is
			// shown only when there is an action to run.
			if (m_InvokeAddToBatch != null)
			{
				this.Controls.Add(m_ButtonAddToBatch);
			}

			m_ButtonPreview = new LMSButton();
			m_ButtonPreview.Name = "ButtonPreview";
			m_ButtonPreview.Text = ResObj.Instance.GetString("ID_Process_Preview");
			m_ButtonPreview.FixButtonSize = ButtonSize.Normal;
			m_ButtonPreview.FixAlignment = true;
			m_ButtonPreview.Click += new System.EventHandler(OnButtonPreview_Click);

			if (m_InvokePreview != null)
			{
				this.Controls.Add(m_ButtonPreview);
			}
			// Reading Handle creates the window handle now, even when the Preview button is not
			// shown, so PerformCancelTest has a valid filter.
			m_ButtonPreviewHandle = this.m_ButtonPreview.Handle.ToInt32();

			m_ButtonReset = new LMSButton();
			m_ButtonReset.Name = "ButtonReset";
			m_ButtonReset.Text = ResObj.Instance.GetString("ID_Process_Reset");
			m_ButtonReset.FixButtonSize = ButtonSize.Normal;
			m_ButtonReset.FixAlignment = true;
			m_ButtonReset.Click += new System.EventHandler(OnButtonReset_Click);
			this.Controls.Add(m_ButtonReset);

			m_ButtonApply = new LMSButton();
			m_ButtonApply.Name = "ButtonApply";
			m_ButtonApply.Text = ResObj.Instance.GetString("ID_Process_Apply");
			m_ButtonApply.FixButtonSize = ButtonSize.Normal;
			m_ButtonApply.FixAlignment = true;
			m_ButtonApply.Click += new System.EventHandler(OnButtonApply_Click);
			this.Controls.Add(m_ButtonApply);

			m_ButtonApplyHandle = m_ButtonApply.Handle.ToInt32();

			m_ModuleProgressBar =
				new ModuleProgressBar(m_ProgressEntry, m_StatusMsgEntry);
			m_ModuleProgressBar.Anchor =
				AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			// The bar also follows the application-wide progress entry as well as the one passed
			// in.
			m_ModuleProgressBar.AddProgressEntry(GUISubjectNode.Instance.Progress);
			Controls.Add(m_ModuleProgressBar);

			ArrangeChildControls();

			this.Name = "ModuleChangeButtons";

			m_ButtonPreview.Enabled = m_ChangeSubject.PreviewEnabled.Get();
			m_ButtonReset.Enabled = m_ChangeSubject.ResetEnabled.Get();
			m_ButtonApply.Enabled = m_ChangeSubject.ApplyEnabled.Get();

			this.ResumeLayout(false);
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);

			ArrangeChildControls();
		}
		#endregion

		#region Public methods
		/// <summary>
		/// Add to Batch is not affected.
		/// </summary>
		public void ButtonsEnable(bool enable)
		{
			m_ButtonApply.Enabled = enable;
			m_ButtonPreview.Enabled = enable;
			m_ButtonReset.Enabled = enable;
		}

		/// <summary>
		/// Looks only at the button whose operation is running. PeekMessage with PM_REMOVE takes
		/// one left-button down or up message (513 or 514) from that button's queue. Only a
		/// mouse-up starts cancellation, so a press followed by dragging away cancels nothing. The
		/// cancellation flag is set before the cancel delegate runs, which keeps later clicks from
		/// starting a new operation. Exceptions are traced and not passed on.
		/// </summary>
		public void PerformCancelTest()
		{
			try
			{
				MSG win32Message = new MSG();

				// define the offsets for the windows message queue index for left mouse down events (for later advanced use of
				// PeekMessage)
				const uint WM_LMOUSEDOWN = 513;
				const uint WM_LMOUSEUP = 514;

				if (!m_bCancellationInProgress)// test if cancellation is already originated in the meantime between test and action
				{
					if ((m_bPreviewInProgress && WindowsAPI.PeekMessage(ref win32Message, m_ButtonPreviewHandle, WM_LMOUSEDOWN, WM_LMOUSEUP, (uint)PeekMessageRemove.PM_REMOVE))
						|| (m_bApplyInProgress && WindowsAPI.PeekMessage(ref win32Message, m_ButtonApplyHandle, WM_LMOUSEDOWN, WM_LMOUSEUP, (uint)PeekMessageRemove.PM_REMOVE)))
					{
						// reset capture so we continue to receive subsequent windows message events (component relies on captures)
						m_ButtonPreview.Capture = false;
						m_ButtonApply.Capture = false;

						// test for mouse up event incase user has pressed button and dragged outside button thereby aborting
						// this implementation has a minor issue in that if a user aborts by dragging outside the
						// button and then releases the mouse button within the button; the button click event test will not
						// detect the mouse up; this should be reasonably rare
						if (win32Message.message == WM_LMOUSEUP)
						{
							m_bCancellationInProgress = true;
							if (m_InvokeCancel != null)
								m_InvokeCancel();
						}
					}
				}
				else
				{ // remove cancellation messages from queue if one is already being cancelled because after cancellation new
					// button click recognition needs to be initiated and the remaining click inside button would disturb this procedure

					WindowsAPI.PeekMessage(ref win32Message, m_ButtonPreviewHandle, WM_LMOUSEDOWN, WM_LMOUSEUP, (uint)PeekMessageRemove.PM_REMOVE);
					WindowsAPI.PeekMessage(ref win32Message, m_ButtonApplyHandle, WM_LMOUSEDOWN, WM_LMOUSEUP, (uint)PeekMessageRemove.PM_REMOVE);
				}
			}
			catch (Exception ex)
			{
				DebugTracer dtf = new DebugTracer();
				dtf.Write(ex);
				dtf.Trace();
			}
		}
		#endregion // Public methods

		#region Observer event handlers
		/// <summary>
		/// Preview takes precedence: if both in-progress flags are set, only Preview is restored in
		/// this call. The enabled states are then reloaded from the subject, because the click
		/// handlers disabled the other buttons.
		/// </summary>
		private void RestoreCancelButton()
		{
			if (m_bPreviewInProgress)
			{
				m_ButtonPreview.Text = ResObj.Instance.GetString("ID_Process_Preview");
				m_bPreviewInProgress = false;
			}
			else if (m_bApplyInProgress)
			{
				m_ButtonApply.Text = ResObj.Instance.GetString("ID_Process_Apply");
				m_bApplyInProgress = false;
			}
			m_ButtonPreview.Reset();
			m_ButtonReset.Reset();
			m_ButtonApply.Reset();

			m_ButtonPreview.Enabled = m_ChangeSubject.PreviewEnabled.Get();
			m_ButtonReset.Enabled = m_ChangeSubject.ResetEnabled.Get();
			m_ButtonApply.Enabled = m_ChangeSubject.ApplyEnabled.Get();
		}

		private void OnUpdateObserver(object sender, EventArgs e)
		{
			if (m_Observer.HasEntryChanged(m_ProgressEntry))
			{
				// Exact equality with 1.0 marks completion. Example: 0.4 polls for a cancel click,
				// while 1.0 restores the captions and clears the cancellation flag so the next
				// click is accepted.
				if (m_ProgressEntry.Get() == 1.0)
				{
					RestoreCancelButton();
					m_bCancellationInProgress = false;
				}
				else
				{
					if (m_InvokeCancel != null)
						PerformCancelTest();
				}
			}

			if (m_Observer.HasEntryChanged(m_ChangeSubject.PreviewEnabled))
			{
				m_ButtonPreview.Enabled = m_ChangeSubject.PreviewEnabled.Get();
			}
			if (m_Observer.HasEntryChanged(m_ChangeSubject.ResetEnabled))
			{
				m_ButtonReset.Enabled = m_ChangeSubject.ResetEnabled.Get();
			}
			if (m_Observer.HasEntryChanged(m_ChangeSubject.ApplyEnabled))
			{
				m_ButtonApply.Enabled = m_ChangeSubject.ApplyEnabled.Get();
			}
			if (m_Observer.HasEntryChanged(m_ChangeSubject.ShowCancelOnApplyBtn))
			{
				// The caption and in-progress flag follow the subject flag, so the cancel state
				// can be switched from outside as well as by a click.
				if (m_ChangeSubject.ShowCancelOnApplyBtn.Value)
				{
					m_ButtonApply.Text = ResObj.Instance.GetString("ID_Process_Cancel");
					m_bApplyInProgress = true;
				}
				else
				{
					m_ButtonApply.Text = ResObj.Instance.GetString("ID_Process_Apply");
					m_bApplyInProgress = false;
				}
				m_ButtonApply.Reset();
			}
			if (m_Observer.HasEntryChanged(m_ChangeSubject.ShowCancelOnPreviewBtn))
			{
				if (m_ChangeSubject.ShowCancelOnPreviewBtn.Value)
				{
					m_ButtonPreview.Text = ResObj.Instance.GetString("ID_Process_Cancel");
					m_bPreviewInProgress = true;
				}
				else
				{
					m_ButtonPreview.Text = ResObj.Instance.GetString("ID_Process_Preview");
					m_bPreviewInProgress = false;
				}
				m_ButtonPreview.Reset();
			}

			// All three buttons are reset after every update, whichever entries changed.
			m_ButtonPreview.Reset();
			m_ButtonReset.Reset();
			m_ButtonApply.Reset();
		}
		#endregion // Observer event handlers

		#region Window event handlers
		private void OnButtonPreview_Click(object sender, System.EventArgs e)
		{
			try
			{
				// A second click while the preview runs is ignored here; PerformCancelTest handles
				// it from the message queue instead.
				if (!m_bCancellationInProgress && !m_bPreviewInProgress)
				{
					// this invokes the external cancel mechanism - which then instructs the processing module
					// to perform controlled cancellation
					if (m_InvokeCancel != null)
					{
						m_ButtonPreview.Text = ResObj.Instance.GetString("ID_Process_Cancel");
						m_ButtonPreview.Reset();
						m_bPreviewInProgress = true;
					}

					// Apply and Reset stay disabled until progress reaches 1.0 or their enabled
					// flags change.
					m_ButtonApply.Enabled = false;
					m_ButtonReset.Enabled = false;

					if (m_InvokePreview != null)
						m_InvokePreview();
				}
			}
			catch (Exception ex)
			{
				DebugTracer dtf = new DebugTracer();
				dtf.Write(ex);
				dtf.Trace();

				RALVONOMessageBox.Show(
					"Cannot create preview!\r\nDetails:" + ex.Message,
					"LAS AF",
					MessageBoxButtons.OK,
					MessageBoxIcon.Hand
				);
			}
		}

		private void OnButtonAddToBatch_Click(object sender, System.EventArgs e)
		{
			try
			{

				if (m_InvokeAddToBatch != null)
					m_InvokeAddToBatch();

			}
			catch (Exception ex)
			{
				DebugTracer dtf = new DebugTracer();
				dtf.Write(ex);
				dtf.Trace();

				// Failures here are reported with the same message text as a failed preview.
				RALVONOMessageBox.Show(
					"Cannot create preview!\r\nDetails:" + ex.Message,
					"LAS AF",
					MessageBoxButtons.OK,
					MessageBoxIcon.Hand
				);
			}
		}

		private void OnButtonReset_Click(object sender, System.EventArgs e)
		{
			// Reset is blocked only while a cancellation is pending, not while an operation is
			// running.
			if (!m_bCancellationInProgress)
			{
				m_ButtonReset.Reset();
				if (m_InvokeReset != null)
					m_InvokeReset();
			}
		}

		private void OnButtonApply_Click(object sender, System.EventArgs e)
		{
			// Follows the same steps as the Preview click with the two buttons' roles swapped, but
			// has no exception handling, so errors from the apply delegate reach the caller.
			if (!m_bCancellationInProgress && !m_bApplyInProgress)
			{
				// this invokes the external cancel mechanism - which then instructs the processing module
				// to perform controlled cancellation
				if (m_InvokeCancel != null)
				{
					m_ButtonApply.Text = ResObj.Instance.GetString("ID_Process_Cancel");
					m_ButtonApply.Reset();
					m_bApplyInProgress = true;
				}

				m_ButtonPreview.Enabled = false;
				m_ButtonReset.Enabled = false;

				if (m_InvokeApply != null)
					m_InvokeApply();
			}
		}
		#endregion

	}

}
