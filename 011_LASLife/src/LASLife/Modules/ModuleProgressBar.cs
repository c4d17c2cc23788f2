/*
 * Shows a progress bar and a status label in a panel, driven by change notifications from observed
 * subject entries. The constructor creates one observer, hooks its UpdateEvent and registers a
 * progress entry plus an optional message entry. On each notification OnUpdateObserver checks the
 * registered entries for changes, moving the bar or hiding both controls at 100 percent or more,
 * and marshals to the UI thread when needed. Dispose unhooks and disposes the observer.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;

using SoftwarePatterns;
using ResLibrary;
using VelmeTro.GUI;

namespace LASLife.Modules
{
    // Used in Procedures to indicate the progress
	public class ModuleProgressBar : Panel
	{
		ArrayList m_ProgressEntries = new ArrayList();
		ITSubjectEntry<string> m_StatusMsgEntry;
		IObserver m_Observer;

		RALVONOProgressBar m_ProgressBar;
		LMSLabel m_StatusMsgLabel;

		public ModuleProgressBar(ITSubjectEntry<double> progressEntry):this(progressEntry, null)
		{
		}

		public ModuleProgressBar(ITSubjectEntry<double> progressEntry, ITSubjectEntry<string> statusMsgEntry)
		{
			m_StatusMsgEntry = statusMsgEntry;
			m_Observer = SubjectManager.CreateObserver("ModuleProgressBar");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
			m_ProgressEntries.Add(progressEntry);
			m_Observer.Register(progressEntry);
			if(m_StatusMsgEntry != null)
			{
				m_Observer.Register(m_StatusMsgEntry);
			}
			InitControl();
		}

		protected void InitControl()
		{
			Text = ResObj.Instance.GetString("ID_ModuleProgressBar_Caption");
			Name = "ModuleProgressBar";
			
			m_ProgressBar = new RALVONOProgressBar();
			m_ProgressBar.CancelButton = false;
			// These sizes use the panel's size at construction; OnResize later replaces them with
			// a fixed top offset of 15.
			m_ProgressBar.Location = new Point(8, Height/3);
			m_ProgressBar.Size = new Size(Width-16, Height/3);
			m_ProgressBar.Maximum = 100;
			m_ProgressBar.Minimum = 0;
			m_ProgressBar.Value = 0;
			// Both controls stay hidden until a progress entry reports a value below 100 percent.
			m_ProgressBar.Visible = false;
			Controls.Add(m_ProgressBar);

			m_StatusMsgLabel = new LMSLabel();
			m_StatusMsgLabel.Location = new Point(8, m_ProgressBar.Bottom+5);
			m_StatusMsgLabel.Size = new Size(Width-16, 20);
			m_StatusMsgLabel.Text = "";
			m_StatusMsgLabel.AutoSize = false;
			m_StatusMsgLabel.Visible = false;
			m_StatusMsgLabel.TextAlign = ContentAlignment.TopLeft;
			Controls.Add(m_StatusMsgLabel);
		}

		protected override void Dispose( bool disposing )
		{
			m_ProgressEntries.Clear();
			if(m_Observer != null)
			{
				m_Observer.UpdateEvent -= new ObserverUpdateHandler(OnUpdateObserver);
				m_Observer.Dispose();
				m_Observer = null;
			}
			base.Dispose (disposing);
		}

		public void AddProgressEntry(ITSubjectEntry<double> entry)
		{
			// After Dispose the observer is null, so a late call is ignored instead of registering
			// the entry.
			if(m_Observer != null)
			{
				m_ProgressEntries.Add(entry);
				m_Observer.Register(entry);
			}
		}

		private void OnUpdateObserver(object sender, EventArgs e)
		{
			// When several entries change in one notification, each writes the bar in list order,
			// so the last changed entry's value is shown.
			foreach (ITSubjectEntry<double> entry in m_ProgressEntries)
			{
				if(m_Observer.HasEntryChanged(entry))
				{
					// Rounds the fraction half up to a percent: 0.456 gives 46.1, truncated to 46;
					// 0.996 gives 100.1, so the controls hide. current is declared inside the
					// loop, so each queued delegate keeps its own value.
					int current = (int)((100 * (double)entry.Get()) + 0.5);
					if(current >= 100)
					{
						if(InvokeRequired)
						{
							BeginInvoke(new MethodInvoker(m_ProgressBar.Hide));
							BeginInvoke(new MethodInvoker(m_StatusMsgLabel.Hide));
						}
						else
						{
							m_ProgressBar.Hide();
							m_StatusMsgLabel.Hide();
						}
					}
					else
					{
						if(InvokeRequired)
						{
							// every operation is done asynchronously, no waiting
							BeginInvoke(new MethodInvoker(delegate { m_ProgressBar.Value = current; }));
							BeginInvoke(new MethodInvoker(m_ProgressBar.Show));
							BeginInvoke(new MethodInvoker(m_StatusMsgLabel.Show));
							BeginInvoke(new MethodInvoker(m_StatusMsgLabel.Invalidate));
							BeginInvoke(new MethodInvoker(m_StatusMsgLabel.Update));
						}
						else
						{
							m_ProgressBar.Value = current;
							m_ProgressBar.Show();
							m_StatusMsgLabel.Show();
							m_StatusMsgLabel.Invalidate();
							m_StatusMsgLabel.Update();
						}
					}
				}
			}	
			// Only the label text changes here; showing the label is left to the progress branch,
			// so a message that arrives before any progress stays hidden.
			if(m_StatusMsgEntry!=null)
			{
				if(m_Observer.HasEntryChanged(m_StatusMsgEntry))
				{
					if(InvokeRequired)
					{
						SetTextCallback d = new SetTextCallback(SetText);
						// Invoke waits until the text is set on the UI thread, while the panel's
						// repaint is only queued.
						this.Invoke(d, new object[] {m_StatusMsgEntry.Value});
						BeginInvoke(new MethodInvoker(Invalidate));
						BeginInvoke(new MethodInvoker(Update));
					}
					else
					{
						m_StatusMsgLabel.Text = (string)m_StatusMsgEntry.Get();
						m_StatusMsgLabel.Invalidate();
						m_StatusMsgLabel.Update();
					}
				}
			}
		}

		private delegate void SetTextCallback(string text);

		private void SetText(string text)
		{
			m_StatusMsgLabel.Text = text;
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);

			m_ProgressBar.Location = new Point(8, 15);
			m_ProgressBar.Size = new Size(Width-16, Height/3);
			m_StatusMsgLabel.Location = new Point(10, m_ProgressBar.Bottom);
			m_StatusMsgLabel.Size = new Size(Width-20, 25);
		}
	}
}
