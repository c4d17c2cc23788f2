namespace HWServerConnection
{
    /// <summary>
    /// Moves the objective scanning correction back to the stored position.
    /// </summary>
    public class CommandSettings_RestoreOSCposition
        : CommandSettings
    {
        protected override bool DoCommand()
        {
            Set("Command", "RestoreOSCposition");
            return base.DoCommand();
        }
    }
}
