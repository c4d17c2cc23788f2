/*
 * Sends a ResetUserEnvironment XML element with no attributes to the hardware server. DoCommand
 * returns true whatever Send reports.
 */
namespace HWServerConnection
{
    //#--------------------------------------------------------------------------
    public class CommandResetUserEnvironment : CommandHWServer
    {
        public CommandResetUserEnvironment()
            : base("ResetUserEnvironment")
        {
            m_bInit = true;
        }

        protected override bool DoCommand()
        {
            Send();
            return true;
        }
    }
}
