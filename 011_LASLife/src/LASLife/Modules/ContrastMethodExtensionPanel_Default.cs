/*
 * Provides the extension panel for contrast methods with no extra settings. It shows a gray note
 * inside the internal control panel, which fills this hidden 220×60 panel.
 */
using System.Drawing;
using System.Windows.Forms;

using VelmeTro.GUI;

namespace LASLife.Modules
{
    /// <summary>
    /// Extension panel - default implementation for contrast methods that do not require 
    /// additional contrast method specific controls.
    /// </summary>
    public class ContrastMethodExtensionPanel_Default : ContrastMethodExtensionPanel
    {
        private VelmeTro.GUI.LMSLabel m_lblEmpty;


        public ContrastMethodExtensionPanel_Default()
            : base()
        {
            // Builds the controls at construction, so the panel is complete before the caller
            // shows it.
            InitControls();
        }

        public void InitControls()
        {
            m_lblEmpty = new LMSLabel();

            // Uses the same layout as the other extension panels, so any of them can take the same
            // place in the parent.
            theInternalControlPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            theInternalControlPanel.CaptionLine = false;
            theInternalControlPanel.CornerType = RoundedCorner.ALL;
            theInternalControlPanel.Name = "ContrastMethodExtensionPanel_Default";
            theInternalControlPanel.PanelStyle = ControlPanelStyle.STANDARD;
            theInternalControlPanel.Size = new Size(220, 60);
            theInternalControlPanel.Dock = DockStyle.Fill;
            theInternalControlPanel.Visible = true;

            m_lblEmpty.Size = new Size(200, 40);
            m_lblEmpty.Location = new Point(10, 15);
            m_lblEmpty.Text = "The active contrast method does not provide additional settings.";
            m_lblEmpty.ForeColor = Color.DarkGray;

            this.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            this.Location = new Point(24, 24);
            this.Name = "theInternalControlPanel";
            this.Size = new Size(220, 60);
            this.BackColor = Color.Transparent;
            // Starts hidden, like the other extension panels.
            this.Visible = false;

            theInternalControlPanel.Controls.Add(m_lblEmpty);
            // The label goes into the internal panel, and the internal panel goes into this panel.
            this.Controls.Add(theInternalControlPanel);
        }


        /// <summary>
        /// Is executed when contrast method extension panel is activated.
        /// </summary>
        /// <param name="currentChannel"></param>
        public override void UpdateSettings(HWServerConnection.ServerStateNode_CameraChannel currentChannel)
        {

        }

    }
}
