namespace HWServerConnection
{
    /// <summary>
    /// Loads the GIST dye DyeName of the dye file FileName into channel ChannelNumber.
    /// </summary>
    public class CommandSettings_LoadGISTDyeSetting
        : CommandSettings
    {
        public int ChannelNumber = -1;
        public string DyeName = "";

        protected override bool DoCommand()
        {
            Set("Command", "LoadGISTDyeSetting");
            Set("ChannelNumber", ChannelNumber.ToString());
            Set("DyeName", DyeName);

            return base.DoCommand();
        }
    }
}
