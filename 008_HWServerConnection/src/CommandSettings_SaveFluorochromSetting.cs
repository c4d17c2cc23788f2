/*
 * Requests saving one channel's fluorochrome setting. ChannelNumber is sent as text, so leaving it
 * unset sends "-1".
 */
namespace HWServerConnection
{
    public class CommandSettings_SaveFluorochromSetting
        : CommandSettings
    {
        public int ChannelNumber = -1;

        protected override bool DoCommand()
        {
            Set("Command", "SaveFluorochromSetting");
            Set("ChannelNumber", ChannelNumber.ToString());

            return base.DoCommand();
        }
    }
}
