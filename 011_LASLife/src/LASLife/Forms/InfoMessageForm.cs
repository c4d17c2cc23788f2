using System;
using System.Drawing;
using System.Windows.Forms;

using VelmeTro.GUI;

namespace LASLife.Forms
{
	/// <summary>
	/// A small notice that pops up in the middle of the main window, stays on top without taking
	/// the focus, and hides itself after a given time. One instance is kept by its owner and
	/// shown again for every new message; a new message restarts the time.
	/// </summary>
	public class InfoMessageForm : LMSForm
	{
		private Label m_Label;
		private Timer m_Timer;

		public InfoMessageForm() : base()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				m_Timer.Stop();
				m_Timer.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.m_Label = new Label();
			this.m_Timer = new Timer();
			this.SuspendLayout();
			MinimizeBtnBox.Name = "MinimizeBtnBox";
			MaximizeBtnBox.Name = "MaximizeBtnBox";
			CloseBtnBox.Name = "CloseBtnBox";
			//
			// m_Label
			//
			this.m_Label.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.m_Label.BackColor = Color.Transparent;
			this.m_Label.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.m_Label.Location = new Point(12, 12);
			this.m_Label.Name = "m_Label";
			this.m_Label.Size = new Size(396, 72);
			this.m_Label.TabIndex = 0;
			this.m_Label.TextAlign = ContentAlignment.MiddleCenter;
			//
			// m_Timer
			//
			this.m_Timer.Tick += new EventHandler(this.m_Timer_Tick);
			//
			// InfoMessageForm
			//
			this.BackColor = Color.White;
			this.ClientSize = new Size(420, 96);
			this.CloseButton = false;
			this.Controls.Add(this.m_Label);
			this.DrawCaptionLine = false;
			this.MaximizeButton = false;
			this.MinimizeButton = false;
			this.Name = "InfoMessageForm";
			this.Resizeable = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.Manual;
			this.Text = "";
			this.TopMost = true;
			this.Controls.SetChildIndex(this.m_Label, 0);
			this.Controls.SetChildIndex(this.MinimizeBtnBox, 0);
			this.Controls.SetChildIndex(this.MaximizeBtnBox, 0);
			this.Controls.SetChildIndex(this.CloseBtnBox, 0);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// The notice does not take the focus from the window the user works in.
		/// </summary>
		protected override bool ShowWithoutActivation
		{
			get { return true; }
		}

		/// <summary>
		/// Shows the message for the given milliseconds; a message already shown is replaced and
		/// its time starts again. A time of zero or less keeps the notice until the next Show or
		/// Hide.
		/// </summary>
		public void Show(string sMessage, int nMilliseconds)
		{
			m_Timer.Stop();
			m_Label.Text = sMessage;
			PlaceOverMainWindow();

			if (!Visible)
			{
				Show();
			}
			else
			{
				BringToFront();
			}

			if (nMilliseconds > 0)
			{
				m_Timer.Interval = nMilliseconds;
				m_Timer.Start();
			}
		}

		/// <summary>
		/// Centres the notice on the main window, or on the screen while there is none.
		/// </summary>
		private void PlaceOverMainWindow()
		{
			Rectangle area;
			if (MainFrame.Instance != null && MainFrame.Instance.Visible)
			{
				area = MainFrame.Instance.Bounds;
			}
			else
			{
				area = Screen.PrimaryScreen.WorkingArea;
			}
			Location = new Point(area.Left + (area.Width - Width) / 2, area.Top + (area.Height - Height) / 2);
		}

		private void m_Timer_Tick(object sender, EventArgs e)
		{
			m_Timer.Stop();
			Hide();
		}

		/// <summary>
		/// Closing by the user only hides the notice, so its owner can show it again; any other
		/// close (application end, owner closing) closes it for real.
		/// </summary>
		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			if (e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
				m_Timer.Stop();
				Hide();
			}
			base.OnFormClosing(e);
		}
	}
}
