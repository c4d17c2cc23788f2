/*
 * Requests loading bleach points from a file. DoCommand sets Command "LoadBleachPoints" and
 * FileName from NewFileName, then runs the base DoCommand.
 */
namespace HWServerConnection
{
    public class CommandSettings_LoadBleachPoint 
        : CommandSettings
    {
        public string NewFileName = null;

        protected override bool DoCommand()
        {
            Set("Command", "LoadBleachPoints");
            Set("FileName", NewFileName);
            return base.DoCommand();
        }
    }
}
