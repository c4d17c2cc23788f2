#region Imports

using System;
using System.IO;

using VelmeTro.GUI;
using SoftwarePatterns;
using ResLibrary;
using HWServerConnection;
using LASLife.Forms;

#endregion

namespace LASLife.Modules
{
	public partial class ModuleFluorochrome : System.Windows.Forms.Control
	{
        //--------------------------------------------------------------

        private int GetActiveChannelCount()
        {
            int count = 0;

            // Counts only channels in the camera channel list; the autofocus channel is never
            // included, even when it is active.
            foreach( ServerStateNode_CameraChannel channel in ServerStateNode_Root.Instance.Camera.ChannelList )
            {
                if( (bool)channel.IsActive.Get() )
                {
                    count ++;
                }
            }

            return count;

        }   // GetActiveChannelCount

        //--------------------------------------------------------------

		bool ExistOnDisk(int nIndex)
		{
			bool bExists = false;

			// An index at or past the end of the list yields false instead of an exception; a
			// negative index is not guarded here.
			if (nIndex < ServerStateNode_Root.Instance.Camera.ChannelList.Count)
			{
                ServerStateNode_CameraChannel channel = (ServerStateNode_CameraChannel)ServerStateNode_Root.Instance.Camera.ChannelList[nIndex];

                // Adjusting a Contrasting Method for a channel will not work
                // while the channel name contains a '*' character (meaning 
                // that this channel does not present a known contrast method
                // @ CMS enumeration table.
                // So for such channel names this function checks for file  
                // existence will always return false by convention.
				String name = channel.UserDefName.Get() as String;
                if ( name.IndexOf( "*" ) >= 0 )
                {
                    // early out:
                    // do not scan for existing fluorochrome config files
                    // for channels that do not support intelligent channel config
                    // return false by convention.
                    return bExists;
                }

                string path = CommonDataStructures.AppEnvironment.GetUserSettingsPath();

                string file = name + CommonDataStructures.AppEnvironment.FluorochromeDotExtension;

                // The file name is the user-defined channel name plus the fluorochrome extension,
                // so two channels with the same name share one settings file.
                string fullpath = path + "\\" + file;
                if( File.Exists( fullpath ) )
				{
					bExists = true;
				}
			}

			return bExists;
				
		}	// ExistOnDisk

        //--------------------------------------------------------------

        private ServerStateNode_CameraChannel GetChannelFromIndex( int nActiveIndex )
        {
            // Read up front because an index past the end of the channel list can still resolve to
            // a channel while autofocus is active.
            bool AutoFocusActive = ( bool )ServerStateNode_Root.Instance.Camera.AutoFocusHSChannel.IsActive.Get();
            
            ServerStateNode_CameraChannel channel = null;

            if ( nActiveIndex < ServerStateNode_Root.Instance.Camera.ChannelList.Count)
            {
                // Negative indices fall through and return null, so callers must handle null.
                if ( nActiveIndex >= 0 )
                {
                   channel = (ServerStateNode_CameraChannel)ServerStateNode_Root.Instance.Camera.ChannelList[nActiveIndex];
                }
            }
            else 
            if ( 
                ( nActiveIndex >= ServerStateNode_Root.Instance.Camera.ChannelList.Count )
                    && 
                AutoFocusActive 
                )
            {
                // the Humanscan channel is a client of the wide field channel:
                //     the channels parameters must be applied  to the
                //     WF channel
                channel = ServerStateNode_Root.Instance.Camera.AutoFocusHSChannel.WFChannel;
            }

            return channel;

        }   // GetChannelFromIndex

        //--------------------------------------------------------------


        private string GetLabelTIRFText()
        {
            int ContrastingMethod = 0;

            // get the selected channel tables
            int SelectedChIndex = ( int )(uint) ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Get();

            ServerStateNode_CameraChannel channel = GetChannelFromIndex( SelectedChIndex );
            // With no channel the contrasting method stays 0, so the TIRF text is chosen by
            // default.
            if ( null != channel )
            {
                ContrastingMethod = ( int )channel.ContrastingMethod.Get();
            }

            // set the gist text if we find a gist channel
            const int GISTID = 208;
            // Only this contrasting method gets the GIST text; every other value, including an
            // unresolved channel, gets the TIRF text.
            if ( ContrastingMethod == GISTID )
            {
                return ResObj.Instance.GetString( "ID_Module_FluoWF_LinkGIST" );
            }

            return ResObj.Instance.GetString( "ID_Module_FluoWF_LinkTIRF" );

        }   // GetLabelTIRFText

        //--------------------------------------------------------------

        private string GetTIRFLaserSettingPanelText()
        {
            int ContrastingMethod = 0;

            // get the selected channel tables
            int SelectedChIndex = ( int )(uint) ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Get();

            ServerStateNode_CameraChannel channel = GetChannelFromIndex( SelectedChIndex );
            // Same lookup as GetLabelTIRFText; change both together so the label and the panel
            // title never disagree.
            if ( null != channel )
            {
                ContrastingMethod = ( int )channel.ContrastingMethod.Get();
            }

            // set the gist text if we find a gist channel
            const int GISTID = 208;
            if (ContrastingMethod == GISTID)
            {
                return ResObj.Instance.GetString("ID_Module_FluoWF_GISTLaser");
            }

            return ResObj.Instance.GetString("ID_Module_FluoWF_TIRFLaser");
        }

        //--------------------------------------------------------------

        private void UpdateGISTLaserLabels()
        {
            m_LabelTIRF.Text = GetLabelTIRFText();

            m_TIRFLaserSettingPanel.Text = GetTIRFLaserSettingPanelText();

        }   // UpdateGISTLaserLabels

        //--------------------------------------------------------------

        private void ShowIPSLoadingFailedMessage( string sInfoMessage )
        {
            // Empty and single-space messages are skipped; any other message is shown for 5000 ms.
            if( sInfoMessage != "" && sInfoMessage != " "  )
			{
				m_formInfoPopupMessage.Show( sInfoMessage, 5000 );
                // Clearing the server value stops the same failure message from being shown again
                // on the next update.
                ServerStateNode_Root.Instance.Camera.InfoIPSLoadingFailed.Value = "";

                m_Observer.Update();
			}
        }
    }
}
