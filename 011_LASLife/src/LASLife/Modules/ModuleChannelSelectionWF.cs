/*
 * Fills a read-only drop-down with the camera channels that are active and switches the active
 * channel when the user picks another one. One observer watches the channel list, its active
 * index, and each channel's active flag and name; any change makes UpdateChannels rebuild the
 * list. Each drop-down item stores the channel's position in the server list, and the selection
 * handler passes that position to a CommandSettings_ChangeChannel command.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using VelmeTro.GUI;
using SoftwarePatterns;
using HWServerConnection;

namespace LASLife.Modules
{
	/// <summary>
	/// Selection of the widefield channel to work with: lists the active camera channels by their
	/// names and makes the chosen one the active channel. The list follows the server's channel
	/// list and active channel.
	/// </summary>
	public class ModuleChannelSelectionWF : LMSControlPanel
	{
		#region local members

		private IObserver m_Observer;
		private LMSLabel m_LabelChannel;
		private LMSComboBox m_ComboBoxChannel;

		#endregion

		#region Construction

		public ModuleChannelSelectionWF()
		{
			this.Name = "ModuleChannelSelectionWF";
			this.Text = "Channel";
			this.Size = new Size(300, 65);

			m_LabelChannel = new LMSLabel();
			m_LabelChannel.Name = "m_LabelChannel";
			m_LabelChannel.Text = "Channel:";
			m_LabelChannel.TextAlign = ContentAlignment.MiddleLeft;
			m_LabelChannel.Location = new Point(8, CaptionHeight + 8);
			m_LabelChannel.Size = new Size(70, 23);

			m_ComboBoxChannel = new LMSComboBox();
			m_ComboBoxChannel.Name = "m_ComboBoxChannel";
			m_ComboBoxChannel.ReadOnly = true;
			m_ComboBoxChannel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			m_ComboBoxChannel.Location = new Point(m_LabelChannel.Right + 5, CaptionHeight + 8);
			// Fills the room from 5 pixels right of the label to 8 pixels before the panel edge:
			// with a width of 300 and the label ending at 78, the box is 209 pixels wide, and the
			// right anchor lets it grow with the panel.
			m_ComboBoxChannel.Size = new Size(Width - m_LabelChannel.Right - 13, 23);
			m_ComboBoxChannel.SelectedIndexChanged += new EventHandler(m_ComboBoxChannel_SelectedIndexChanged);

			this.Controls.Add(m_LabelChannel);
			this.Controls.Add(m_ComboBoxChannel);

			m_Observer = SubjectManager.CreateObserver("ModuleChannelSelectionWF");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.ChannelList);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex);
			// Each channel's active flag and name are registered, so activating, deactivating or
			// renaming a channel also rebuilds the list.
			foreach (ServerStateNode_CameraChannel channel in ServerStateNode_Root.Instance.Camera.ChannelList)
			{
				m_Observer.Register(channel.IsActive);
				m_Observer.Register(channel.UserDefName);
			}

			UpdateChannels();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && m_Observer != null)
			{
				m_Observer.Dispose();
				m_Observer = null;
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Channels

		/// <summary>
		/// Lists the active channels, each with its position in the channel list as ID, and selects
		/// the active channel without raising a change.
		/// </summary>
		private void UpdateChannels()
		{
			int nActiveChannelIndex = (int)ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Value;
			int nSelection = -1;

			// The list is rebuilt from scratch each time, so items of channels that became
			// inactive disappear.
			m_ComboBoxChannel.Items.Clear();
			for (int i = 0; i < ServerStateNode_Root.Instance.Camera.ChannelList.Count; i++)
			{
				ServerStateNode_CameraChannel channel = (ServerStateNode_CameraChannel)ServerStateNode_Root.Instance.Camera.ChannelList[i];
				if (channel.IsActive.Value)
				{
					// The ID is the position in the server list, not the position in the
					// drop-down: if only channels 1 and 2 are active, drop-down item 0 carries ID
					// 1.
					m_ComboBoxChannel.Items.Add(new ComboItem(channel.UserDefName.Value, i));
					if (i == nActiveChannelIndex)
					{
						nSelection = m_ComboBoxChannel.Items.Count - 1;
					}
				}
			}
			// Stays -1 when the active channel is not among the active ones, so nothing is shown
			// as selected, and no event is raised, so nothing is sent to the server.
			m_ComboBoxChannel.SelectedIndexWithoutEvent = nSelection;
		}

		#endregion

		#region Event handlers

		private void OnUpdateObserver(object sender, EventArgs e)
		{
			UpdateChannels();
		}

		private void m_ComboBoxChannel_SelectedIndexChanged(object sender, EventArgs e)
		{
			ComboItem item = m_ComboBoxChannel.SelectedItem as ComboItem;
			// Sends no command when the picked channel is already the active one.
			if (item != null && (int)item.ID != (int)ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Value)
			{
				CommandSettings_ChangeChannel command = new CommandSettings_ChangeChannel();
				command.ChannelNumber = (int)item.ID;
				command.Do();
				m_Observer.Update();
			}
		}

		#endregion
	}
}
