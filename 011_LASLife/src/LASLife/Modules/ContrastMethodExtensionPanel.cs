using System;
using VelmeTro.GUI;
using System.Windows.Forms;

using HWServerConnection;

namespace LASLife.Modules
{
    /// <summary>
    /// Panel to be used as superclass for contrast method settings panel classes
    /// </summary>
    public class ContrastMethodExtensionPanel : TransparentBackgroundPanel
    {
        /// <summary>
        /// Internal control panel that should be used as main control container for contrast 
        /// method setting controls
        /// </summary>
        public VelmeTro.GUI.LMSControlPanel theInternalControlPanel
        {
            // The same instance is returned on every call; it is created once per panel and never
            // replaced.
            get { return m_theInternalControl; }
        }

        private VelmeTro.GUI.LMSControlPanel m_theInternalControl = new VelmeTro.GUI.LMSControlPanel();


        public ContrastMethodExtensionPanel()
            : base()
        {

        }

        /// <summary>
        /// Is executed when contrast method extension panel is activated.
        /// </summary>
        /// <param name="currentChannel"></param>
        public virtual void UpdateSettings(ServerStateNode_CameraChannel currentChannel)
        {

        }

        /// <summary>
        /// Is executed when contrast method extension panel is activated.
        /// </summary>
        /// <param name="currentChannel"></param>
        public virtual void UpdateSettings(ServerStateNode_CameraChannel currentChannel, int nValue)
        {

        }

        /// <summary>
        /// Optional implementation for display of additional internal controls.
        /// </summary>
        /// <param name="bShow"></param>
        public virtual void ShowInternalControls(bool bShow)
        {

        }

        /// <summary>
        /// Returns channel for given channel index, considering also virtual af channel in 
        /// case it is active rather than a "normal" channel.
        /// </summary>
        /// <param name="nActiveIndex"></param>
        /// <returns></returns>
        public ServerStateNode_CameraChannel GetChannelFromIndex(int nActiveIndex)
        {
            // The virtual autofocus channel state is read before the range check, because it is
            // only consulted when the index lies past the end of the normal channel list.
            bool bIsVirtAFChannelActive = ServerStateNode_Root.Instance.Camera.AutoFocusHSChannel.IsActive.Get();
            ServerStateNode_CameraChannel channelNode = null;

            // An index at or beyond the list count maps to the virtual autofocus channel, but only
            // while that channel is active.
            if (nActiveIndex < ServerStateNode_Root.Instance.Camera.ChannelList.Count)
            {
                if (nActiveIndex >= 0)
                {
                    channelNode = (ServerStateNode_CameraChannel)ServerStateNode_Root.Instance.Camera.ChannelList[nActiveIndex];
                }
            }
            else if (bIsVirtAFChannelActive)
            {
                channelNode = ServerStateNode_Root.Instance.Camera.AutoFocusHSChannel.WFChannel;
            }
            // Returns null for a negative index, or for an index past the list while the autofocus
            // channel is inactive, so callers must check for null.
            return channelNode;
        }


        #region Observer-MX3-Funktionalität

        /// <summary>
        /// Subclasses raise this after writing a setting to the server state, so observers can
        /// refresh.
        /// </summary>
        public event EventHandler ObserverUpdateRequested;
        public void FireObserverUpdateEvent()
        {
            if (ObserverUpdateRequested != null)
            {
                EventArgs evArgs = new EventArgs();
                ObserverUpdateRequested(this, evArgs);
            }
        }
        #endregion
    }
}
