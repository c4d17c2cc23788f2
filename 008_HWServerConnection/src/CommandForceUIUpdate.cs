/*
 * Sends a ForceUIUpdate XML element with no attributes to the hardware server. DoCommand returns
 * true whatever Send reports.
 */
namespace HWServerConnection
{
    // to complete Initialization sequence 
    //#--------------------------------------------------------------------------
    public class CommandForceUIUpdate : CommandHWServer
    {
        public CommandForceUIUpdate()
            : base("ForceUIUpdate")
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
