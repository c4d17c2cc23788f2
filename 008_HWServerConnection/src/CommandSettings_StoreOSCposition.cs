namespace HWServerConnection
{
    /// <summary>
    /// Stores the current position of the objective scanning correction.
    /// </summary>
    public class CommandSettings_StoreOSCposition
        : CommandSettings
    {
        protected override bool DoCommand()
        {
            Set("Command", "StoreOSCposition");
            return base.DoCommand();
        }
    }
}
