/*
 * Runs a STED beam alignment on the hardware server and shows its progress in a floating panel.
 * The constructor builds the controls, registers OnSTEDEvent for "STEDAlignmentEvent" messages and
 * starts the alignment. The command is sent only when the scan state is 0. Events with StateID 0
 * carry text, which is added to CompleteLog and shown either as-is in service mode or as
 * progress-bar segments. Any other state goes to UpdateAlignmentState, which runs on the UI thread
 * and, at the end, shows the end button and lets the panel close. EndAlignment stops the label
 * animation and turns viewer updates back on, which the constructor turned off outside service
 * mode.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.Runtime.InteropServices;

using LMS = VelmeTro;
using GUI = VelmeTro.GUI;
using CmdSvrCommunication = HWServerConnection;
using SoftwarePatterns;

namespace LASLife.Modules
{
	public class ModuleSTEDBeamAlignment : VelmeTro.GUI.LMSControlPanel
	{
		#region Win32 API declarations
		[DllImport("User32.dll")]
		private static extern int SendMessage(IntPtr hWnd, UInt32 msg, int wparam, int lparam);
		private const int WM_VSCROLL = 0x115;
		private const int SB_BOTTOM = 7;
		#endregion
		private VelmeTro.GUI.RALVONOTextBox ProgressTextBox;

		private VelmeTro.GUI.LMSButton AlignmentEndButton;

		/// <summary>
		/// Index into the colour table in UpdateTimer_Tick; it is wrapped modulo 6 before each use.
		/// </summary>
		int m_timerTicks = 0;
		Timer UpdateTimer;
		private System.ComponentModel.IContainer components;
		private VelmeTro.GUI.LMSLabel WorkingLabel;
        IObserver m_Observer;
        /// <summary>
        /// Tree element ID captured when the command is built; it is written back into the
        /// selection on success (state 15).
        /// </summary>
        int lastSelectedDCObject;

        /// <summary>
        /// Counts the "||" segments added for text messages, so FillProgressBar can pad the bar to
        /// 80 segments.
        /// </summary>
        int progressCount = 0;

        #region Texts to write
        /// <summary>
        /// Holds every state-0 message; in state 14 it replaces the progress bar with the full
        /// text.
        /// </summary>
        string CompleteLog = "";
        #endregion
		
        public ModuleSTEDBeamAlignment()
			: base()
		{
            m_Observer = SubjectManager.CreateObserver("ModuleSTEDBeamAlignment");

			InitializeComponent();
            // Registered before StartAlignment so events caused by Cmd.Do reach this panel;
            // Dispose detaches it.
            ApplicationLogic.Instance.AttachAsyncMessageHandler("STEDAlignmentEvent", new ApplicationLogic.AsyncMessageDelegate(this.OnSTEDEvent));

            UpdateTimer.Interval = 120;
            CompleteLog = "";
			// Keeps the panel open until a final state, or a failed start, sets the closable state
			// back to true.
			SetCanBeClosedState(false);
            if (!SoftwarePatterns.DebugSwitches.bServiceMode)
                Viewer.ViewerDisplayImage.DeactivateUpdate = true;
            StartAlignment();

			this.Close += new EventHandler(ModuleSTEDBeamAlignment_Close);
		}

        private void ModuleSTEDBeamAlignment_Close(object sender, EventArgs e)
        {
            EndAlignment();
        }
		
		protected void StartAlignment()
		{
            WorkingLabel.Show();
			AlignmentEndButton.Hide();
			
            progressCount = 0;
            UpdateTimer.Enabled = true;
			ProgressTextBox.Text="";
            scrollProgressTextBoxToBottom();
            HWServerConnection.ServerStateNode_Root.Instance.Confocal.STEDDefinition.BeamRoutingAlignment_StatusText.Set("");
            m_Observer.Update();
			CmdSvrCommunication.CommandScanner_STED_BeamAlignment Cmd = new CmdSvrCommunication.CommandScanner_STED_BeamAlignment();
			Cmd.CurrentDCObjectID = GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID.Value;
			this.lastSelectedDCObject = Cmd.CurrentDCObjectID;
			// A nonzero scan state means no command is sent, and the panel is made closable at
			// once with a CLOSE button.
			if (HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanState.Value == 0)
			{
				Cmd.Do();
			} 
			else
			{
				AddText("Could not start beam alignment. Please stop the active scan process!\r\n");
				AlignmentEndButton.Text = "CLOSE";
				AlignmentEndButton.Show();
				WorkingLabel.Hide();
                SetCanBeClosedState(true);
			}
		}

        public void OnSTEDEvent(System.Xml.XmlElement Element)
        {
            string msg = Element.GetAttribute("TextMessage");
            // int.Parse throws on a StateID that is not numeric, so such an event stops here
            // without updating anything.
            int state = int.Parse(Element.GetAttribute("StateID"));
            if (state == 0)
            {
                CompleteLog += msg;
                if (SoftwarePatterns.DebugSwitches.bServiceMode)
                {
                    AddText(msg);
                }
                else
                {
                    // create progress bar
                    AddText("||");
                    this.progressCount++;
                }
            }
            else
                UpdateAlignmentState(state);
        }

		delegate void UpdateAlignmentStateCallback(int state);
		private void UpdateAlignmentState(int state)
		{
			// The event may arrive off the UI thread; Invoke re-enters this method on the
			// control's thread and blocks the caller until it finishes.
			if (this.ProgressTextBox.InvokeRequired)
			{
				UpdateAlignmentStateCallback d = new UpdateAlignmentStateCallback(UpdateAlignmentState);
				this.Invoke(d, new object[] { state });
				return;
			}
			switch (state)
			{
				//Idle
				case 0:
					break;
				case 1:
					AddText("Alignment in progress\r\n\r\n");
					break;          
				// State 14 ends without success and swaps the bar for the whole collected log, so
				// the messages can be read.
				case 14:
                    WriteText(CompleteLog);
					AlignmentEndButton.Text = "CLOSE";
					AlignmentEndButton.Show();
					WorkingLabel.Hide();
                    SetCanBeClosedState(true);
					break;
				// State 15 is success: the bar is completed, the button reads OK and the earlier
				// tree selection is restored.
				case 15:
                    if (!SoftwarePatterns.DebugSwitches.bServiceMode)
                    {
                        FillProgressBar();
                    }
					AddText("\r\nAlignment successful\r\n");
					AlignmentEndButton.Text = "OK";
                    AlignmentEndButton.Show();
					WorkingLabel.Hide();
                    GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID.Set(this.lastSelectedDCObject);
                    SetCanBeClosedState(true);
					break;
				// Any other state is treated as a final one: the panel becomes closable, but no
				// text is added.
				default:
					AlignmentEndButton.Text = "CLOSE";
					AlignmentEndButton.Show();
					WorkingLabel.Hide();
                    SetCanBeClosedState(true);
					break;
			}
		}

        /// <summary>
        /// With progressCount 30, this adds 50 segments for 80 in total; with 80 or more it adds an
        /// empty string.
        /// </summary>
        private void FillProgressBar()
        {
            string t = "";
            for (int i = progressCount; i < 80; i++)
            {
                t += "||";
            }
            AddText(t);
        }
		
		#region Set output text
		delegate void WriteTextCallback(string text);
		private void WriteText(string text)
		{
			if (this.ProgressTextBox.InvokeRequired)
			{
				WriteTextCallback d = new WriteTextCallback(WriteText);
				this.Invoke(d, new object[] { text });
			}
			else
			{
				// The multiline TextBox breaks lines only on "\r\n", so bare "\n" from messages is
				// converted.
				ProgressTextBox.Text =text.Replace("\n", "\r\n");
				this.scrollProgressTextBoxToBottom();
			}
		}
		
		delegate void AddTextCallback(string text);
		private void AddText(string text)
		{
			if (this.ProgressTextBox.InvokeRequired)
			{
				AddTextCallback d = new AddTextCallback(AddText);
				this.Invoke(d, new object[] { text });
			}
			else
			{
				ProgressTextBox.Text +=text.Replace("\n", "\r\n");
                this.scrollProgressTextBoxToBottom();
			}
		}

		private void scrollProgressTextBoxToBottom()
		{
			// Moves the caret to the end and scrolls it into view, so the newest text stays in view
			// after each update; unlike WM_VSCROLL this also scrolls where user32 is missing (Mono).
			ProgressTextBox.SelectionStart = ProgressTextBox.Text.Length;
			ProgressTextBox.ScrollToCaret();
		}
		#endregion

		/// <summary>
		/// Disposes the observer once and detaches the message handler, so later alignment events
		/// no longer call into this control.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			if (m_Observer != null)
			{
				m_Observer.Dispose();
				m_Observer = null;
			}
            ApplicationLogic.Instance.DetachAsyncMessageHandler("STEDAlignmentEvent");
		}

		private void ProgressTextBox_GotFocus(object sender, EventArgs e)
		{
			ProgressTextBox.SelectionStart=0;
			ProgressTextBox.SelectionLength=0;
		}

		private void AlignmentEndButton_Click(object sender, EventArgs e)
		{
			EndAlignment();
		}
		/// <summary>
		/// Reached from both the button and the Close event; it hides the panel rather than
		/// disposing it.
		/// </summary>
		void EndAlignment()
		{
			UpdateTimer.Enabled=false;
			this.Hide();
			Viewer.ViewerDisplayImage.DeactivateUpdate=false;		
		}

		void UpdateTimer_Tick(object sender, EventArgs e)
		{
			System.Drawing.Color [] colors = new Color[6] {Color.FromArgb(212,211,204), Color.FromArgb(244,177,164), Color.FromArgb(248,146,106), Color.FromArgb(252,69,60), Color.FromArgb(255,22,11), Color.FromArgb(255,5,1)};
			m_timerTicks %= 6;
			WorkingLabel.ForeColor = colors[m_timerTicks];
			WorkingLabel.Refresh();
			m_timerTicks++;
		}
	
		/// <summary>
		/// The panel is 150 pixels tall, or 300 in service mode; the text box takes the height
		/// minus 50, and the button and label sit at fixed offsets from the bottom.
		/// </summary>
		private void InitializeComponent()
		{
			int myHeight = 150;
            if (SoftwarePatterns.DebugSwitches.bServiceMode)
                myHeight = 300;
			this.components = new System.ComponentModel.Container();
			this.ProgressTextBox = new VelmeTro.GUI.RALVONOTextBox();
			this.AlignmentEndButton = new VelmeTro.GUI.LMSButton();
			this.UpdateTimer = new System.Windows.Forms.Timer(this.components);
			this.WorkingLabel = new VelmeTro.GUI.LMSLabel();
			((System.ComponentModel.ISupportInitialize)(this.CloseBtnBox)).BeginInit();
			this.SuspendLayout();
			// 
			// CloseBtnBox
			// 
			this.CloseBtnBox.Enabled = false;
			this.CloseBtnBox.Location = new System.Drawing.Point(379, 5);
			// 
			// ProgressTextBox
			// 
			this.ProgressTextBox.AutoSubmit = false;
			this.ProgressTextBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(223)))), ((int)(((byte)(218)))));
			this.ProgressTextBox.Border = false;
			this.ProgressTextBox.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
			this.ProgressTextBox.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
			this.ProgressTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.ProgressTextBox.ColorSignalIfSubmitted = false;
			this.ProgressTextBox.Font = new System.Drawing.Font("Arial", 8F);
			this.ProgressTextBox.ForeColor = System.Drawing.Color.Black;
			this.ProgressTextBox.LMSContextMenu = null;
			this.ProgressTextBox.Location = new System.Drawing.Point(2, 21);
			this.ProgressTextBox.MaxLength = 80000;
			this.ProgressTextBox.Multiline = true;
			this.ProgressTextBox.Name = "ProgressTextBox";
			this.ProgressTextBox.ReadOnly = true;
			this.ProgressTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.ProgressTextBox.SignalColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(68)))), ((int)(((byte)(41)))));
			this.ProgressTextBox.SignalInterval = 100;
			this.ProgressTextBox.Size = new System.Drawing.Size(397, myHeight - 50);
			this.ProgressTextBox.SubmitInterval = 2000;
			this.ProgressTextBox.TabIndex = 7;
			this.ProgressTextBox.GotFocus += new System.EventHandler(this.ProgressTextBox_GotFocus);
			// 
			// AlignmentEndButton
			// 
			this.AlignmentEndButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
			this.AlignmentEndButton.CornerType = VelmeTro.GUI.RoundedCorner.BOTTOM_LEFT_BOTTOM_RIGHT;
			this.AlignmentEndButton.FixAlignment = true;
			this.AlignmentEndButton.FixButtonSize = VelmeTro.GUI.ButtonSize.SMALL_WIDTH;
			this.AlignmentEndButton.Font = new System.Drawing.Font("UniversCond", 8F);
			this.AlignmentEndButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.AlignmentEndButton.LMSContextMenu = null;
			this.AlignmentEndButton.Location = new System.Drawing.Point(159, myHeight-29);
			this.AlignmentEndButton.Name = "AlignmentEndButton";
			this.AlignmentEndButton.SecondTextLine = "";
			this.AlignmentEndButton.Size = new System.Drawing.Size(83, 25);
			this.AlignmentEndButton.TabIndex = 8;
			this.AlignmentEndButton.Text = "Done";
			this.AlignmentEndButton.UseVisualStyleBackColor = false;
			this.AlignmentEndButton.Valid = false;
			this.AlignmentEndButton.Click += new System.EventHandler(this.AlignmentEndButton_Click);
			// 
			// UpdateTimer
			// 
			this.UpdateTimer.Tick += new System.EventHandler(this.UpdateTimer_Tick);
			// 
			// WorkingLabel
			// 
			this.WorkingLabel.AutoSize = true;
			this.WorkingLabel.Font = new System.Drawing.Font("UniversCond", 8F);
			this.WorkingLabel.LMSContextMenu = null;
			this.WorkingLabel.Location = new System.Drawing.Point(173, myHeight-22);
			this.WorkingLabel.Name = "WorkingLabel";
			this.WorkingLabel.Size = new System.Drawing.Size(54, 13);
			this.WorkingLabel.TabIndex = 9;
			this.WorkingLabel.Text = "Working ...";
			// 
			// ModuleSTEDBeamAlignment
			// 
			this.Controls.Add(this.ProgressTextBox);
			this.Controls.Add(this.AlignmentEndButton);
			this.Controls.Add(this.WorkingLabel);
			this.ExtendedHeight = myHeight;
			this.Floating = true;
			this.Size = new System.Drawing.Size(400, myHeight);
			this.Text = "Beam Alignment Progress";
			this.TopMost = true;
			((System.ComponentModel.ISupportInitialize)(this.CloseBtnBox)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
