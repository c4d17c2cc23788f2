/*
 * Requests saving an RFC file by setting Command "SaveRFC" and FileName, then handing over to the
 * base DoCommand.
 */
namespace HWServerConnection
{
    public class CommandSettings_SaveRFC
        : CommandSettings
    {
        public string NewFileName = null;

        protected override bool DoCommand()
        {
            Set("Command", "SaveRFC");
            Set("FileName", NewFileName);
            return base.DoCommand();
        }
    }
}
