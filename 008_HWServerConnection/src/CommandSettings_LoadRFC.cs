/*
 * Requests loading an RFC file by setting Command "LoadRFC" and FileName, then handing over to the
 * base DoCommand.
 */
namespace HWServerConnection
{
    public class CommandSettings_LoadRFC
        : CommandSettings
    {
        public string NewFileName = null;

        protected override bool DoCommand()
        {
            Set("Command", "LoadRFC");
            Set("FileName", NewFileName);
            return base.DoCommand();
        }
    }
}
