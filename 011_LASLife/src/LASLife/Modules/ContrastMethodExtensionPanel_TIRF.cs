/*
 * Builds the TIRF extension panel: two explanatory labels and two radio buttons that choose the
 * fast illumination switching mode of the active camera channel. The internal panel is enabled
 * once, at construction, from the camera's fast-switching flag. A click resolves the active
 * channel through GetChannelFromIndex, writes mode 2 for TIRF or 1 for FLUO, and notifies
 * observers. UpdateSettings reads the mode back from a given channel and checks the matching
 * button.
 */
using System;
using System.Drawing;
using VelmeTro.GUI;
using System.Windows.Forms;

using HWServerConnection;


namespace LASLife.Modules
{
    public class ContrastMethodExtensionPanel_TIRF : ContrastMethodExtensionPanel
    {
		private VelmeTro.GUI.LMSLabel m_Label1;
		private VelmeTro.GUI.LMSLabel m_Label2;
		private VelmeTro.GUI.LMSRadioButton m_RadioButton1;
		private VelmeTro.GUI.LMSRadioButton m_RadioButton2;

        public ContrastMethodExtensionPanel_TIRF()
            : base()
            {
				InitControls();
            }
			
		public void InitControls()
		{
			// Read once here. Later changes to the flag do not re-enable or disable the controls.
			bool fastIlluminatinSwitchingIsActive = ServerStateNode_Root.Instance.Camera.IsTIRFFastIlluminationSwitchingActive.Get();
			m_Label1 = new LMSLabel();
			m_Label2 = new LMSLabel();
			m_RadioButton1 = new LMSRadioButton();
			m_RadioButton2 = new LMSRadioButton();
            theInternalControlPanel.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
            theInternalControlPanel.CaptionLine = false;
            theInternalControlPanel.CornerType = RoundedCorner.ALL;
            theInternalControlPanel.Name = "theInternalControlPanel";
            theInternalControlPanel.PanelStyle = ControlPanelStyle.STANDARD;
            theInternalControlPanel.Size = new Size(220, 60);
            theInternalControlPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            theInternalControlPanel.Visible = true;

            this.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            this.Location = new Point(24, 24);
            this.Name = "ContrastMethodExtensionPanel_TIRF";
            this.Size = new Size(220, 60);
            this.BackColor = Color.Transparent;
            this.Visible = false;
            m_Label1.Size = new Size(200, 14);
            m_Label1.Location = new Point(15, 3);
            m_Label1.Text = "Fast TIRF illumination switching";
            m_Label2.Size = new Size(200, 14);
            m_Label2.Location = new Point(15, 17);
            m_Label2.Text = "(for hardware synchronized mode only)";

            m_RadioButton1 = new LMSRadioButton();
            m_RadioButton1.Size = new Size(70, 20);
            m_RadioButton1.Location = new Point(m_Label2.Left + 20, m_Label2.Bottom + 1);
            m_RadioButton1.Text = "TIRF";
            m_RadioButton1.Click += new EventHandler(m_RadioButton_Click);
            // TIRF is checked by default until UpdateSettings reflects the channel's real mode.
            m_RadioButton1.Checked = true;

            m_RadioButton2 = new LMSRadioButton();
            m_RadioButton2.Size = new Size(70, 20);
            m_RadioButton2.Location = new Point(m_RadioButton1.Right + 20, m_Label2.Bottom + 1);
            m_RadioButton2.Text = "FLUO";
            m_RadioButton2.Click += new EventHandler(m_RadioButton_Click);
            m_RadioButton2.Checked = false;

            theInternalControlPanel.Controls.Add(m_Label1);
            theInternalControlPanel.Controls.Add(m_Label2);
            theInternalControlPanel.Controls.Add(m_RadioButton1);
            theInternalControlPanel.Controls.Add(m_RadioButton2);
            this.Controls.Add(theInternalControlPanel);

			// While fast switching is inactive, the whole internal panel, labels included, is
			// disabled.
			theInternalControlPanel.Enabled = fastIlluminatinSwitchingIsActive;
		}


		private void m_RadioButton_Click(object sender, EventArgs e)
		{
			// The server value is cast through UInt32 before int. GetChannelFromIndex also covers
			// an index past the normal channel list when the virtual autofocus channel is active.
			int nActiveIndex = (int)(UInt32)ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Get();
            ServerStateNode_CameraChannel channelNode = GetChannelFromIndex(nActiveIndex);

            // With no resolvable channel, nothing is written and no observer update fires.
            if (channelNode != null)
			{
				// Only the clicked button's own Checked state is tested. TIRF writes mode 2 and
				// FLUO writes mode 1.
				if (sender == m_RadioButton1)
				{
					if (((LMSRadioButton)sender).Checked == true)
						channelNode.TIRFFastIlluminationSwitchingMode.Set(2);
				}
				else if (sender == m_RadioButton2)
				{
					if (((LMSRadioButton)sender).Checked == true)
						channelNode.TIRFFastIlluminationSwitchingMode.Set(1);
				}

                FireObserverUpdateEvent();
            }
		}

        public override void UpdateSettings(ServerStateNode_CameraChannel currentChannel)
        {
            if (currentChannel != null)
			{
				int nFastIlluminationMode = currentChannel.TIRFFastIlluminationSwitchingMode.Get();
				// Mode 2 checks TIRF, mode 1 checks FLUO, and 0 or any other value clears both
				// buttons. A null channel leaves the buttons unchanged.
				switch (nFastIlluminationMode)
				{
					case 2:
						m_RadioButton1.Checked = true;
						m_RadioButton2.Checked = false;
						break;
					case 1:
						m_RadioButton1.Checked = false;
						m_RadioButton2.Checked = true;
						break;
					case 0:
						default:
						m_RadioButton1.Checked = false;
						m_RadioButton2.Checked = false;
						break;
				}
			}			
        }

        public override void ShowInternalControls(bool bShow)
        {
            // Only the radio buttons are toggled. Both labels stay visible.
            m_RadioButton1.Visible = bShow;
            m_RadioButton2.Visible = bShow;
        }

    }
}
