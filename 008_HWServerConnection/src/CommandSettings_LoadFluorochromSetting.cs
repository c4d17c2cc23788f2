/*
 * Requests loading the fluorochrome setting of one channel. ChannelNumber is sent as text, so
 * leaving the default sends "-1".
 */
namespace HWServerConnection
{
    public class CommandSettings_LoadFluorochromSetting
        : CommandSettings
    {
        public int ChannelNumber = -1;

        protected override bool DoCommand()
        {
            Set("Command", "LoadFluorochromSetting");
            Set("ChannelNumber", ChannelNumber.ToString());

            return base.DoCommand();
        }
    }
}
