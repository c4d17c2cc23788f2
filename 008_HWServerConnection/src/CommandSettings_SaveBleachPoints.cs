/*
 * Requests saving bleach points. DoCommand sets Command "SaveBleachPoints" and FileName from
 * NewFileName before the base DoCommand runs.
 */
namespace HWServerConnection
{
    public class CommandSettings_SaveBleachPoints 
        : CommandSettings
    {
        public string NewFileName = null;
        
        protected override bool DoCommand()
        {
            Set("Command", "SaveBleachPoints");
            Set("FileName", NewFileName);
            return base.DoCommand();
        }
    }
}
