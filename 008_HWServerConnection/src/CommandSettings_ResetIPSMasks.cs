namespace HWServerConnection
{
    /// <summary>
    /// Sets the instrument setting masks back to their defaults.
    /// </summary>
    public class CommandSettings_ResetIPSMasks
        : CommandSettings
    {
        protected override bool DoCommand()
        {
            Set("Command", "ResetIPSMasks");
            return base.DoCommand();
        }
    }
}
