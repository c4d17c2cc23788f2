/*
 * Sends a ResetForUIInit XML element with no attributes to the hardware server. DoCommand returns
 * true regardless of the result of Send.
 */
namespace HWServerConnection
{
    // to complete Initialization sequence 
    //#--------------------------------------------------------------------------
    public class CommandResetForUIInit : CommandHWServer
    {
        public CommandResetForUIInit()
            : base("ResetForUIInit")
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
