using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using SoftwarePatterns;
using VelmeTro.GUI;
using HWServerConnection;

namespace LASLife.Modules
{
	/// <summary>
	/// Debug view of the widefield setup: one read-only line per camera channel with its name, its
	/// active state, exposure time, intensity and gain, kept up to date from the server. The setup
	/// page shows it only in debug mode.
	/// </summary>
	public class ModuleSetupSettingsWF : LMSControlPanel
	{
		#region Fields

		private IObserver		m_Observer;
		private RALVONOTextBox	m_TextBoxSettings;

		#endregion

		/// <summary>
		/// Constructor
		/// </summary>
		public ModuleSetupSettingsWF()
		{
			this.Name = "ModuleSetupSettingsWF";
			this.Text = "Setup Settings (Debug)";

			m_TextBoxSettings = new RALVONOTextBox();
			m_TextBoxSettings.Name = "m_TextBoxSettings";
			m_TextBoxSettings.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			m_TextBoxSettings.Multiline = true;
			m_TextBoxSettings.ReadOnly = true;
			m_TextBoxSettings.Location = new Point(8, CaptionHeight + 4);
			m_TextBoxSettings.Size = new Size(Math.Max(100, Width - 16), 100);
			this.Controls.Add(m_TextBoxSettings);
			this.Height = m_TextBoxSettings.Bottom + 8;

			m_Observer = SubjectManager.CreateObserver("ModuleSetupSettingsWF");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.ChannelList);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex);
			// The list's registration covers only its own entries; each channel's shown values are
			// registered themselves.
			foreach (ServerStateNode_CameraChannel channel in ServerStateNode_Root.Instance.Camera.ChannelList)
			{
				m_Observer.Register(channel.UserDefName);
				m_Observer.Register(channel.IsActive);
				m_Observer.Register(channel.ExposureTime);
				m_Observer.Register(channel.Intensity);
				m_Observer.Register(channel.GainValue);
			}

			UpdateSettings();
		}

		protected override void Dispose(bool disposing)
		{
			if (m_Observer != null)
			{
				m_Observer.Dispose();
				m_Observer = null;
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Writes one line per camera channel; the active channel is marked with '>'.
		/// </summary>
		private void UpdateSettings()
		{
			StringBuilder text = new StringBuilder();
			int nActive = (int)ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Value;
			int nIndex = 0;
			foreach (ServerStateNode_CameraChannel channel in ServerStateNode_Root.Instance.Camera.ChannelList)
			{
				text.AppendFormat("{0} {1}: {2}, exposure {3} s, intensity {4}, gain {5}\r\n",
					(nIndex == nActive) ? ">" : " ",
					channel.UserDefName.Value,
					channel.IsActive.Value ? "active" : "inactive",
					channel.ExposureTime.Value,
					channel.Intensity.Value,
					channel.GainValue.Value);
				nIndex++;
			}
			m_TextBoxSettings.Text = text.ToString();
		}

		private void OnUpdateObserver(object sender, EventArgs e)
		{
			UpdateSettings();
		}
	}
}
