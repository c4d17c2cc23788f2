/*
 * Builds a CompleteUIUpdate XML command, but DoCommand only returns true and does not call Send,
 * so nothing reaches the server.
 */
namespace HWServerConnection
{
    // to complete Initialization sequence 
    //#--------------------------------------------------------------------------
    public class CommandCompleteUIUpdate : CommandHWServer
    {
        public CommandCompleteUIUpdate()
            : base("CompleteUIUpdate")
        {
            m_bInit = true;
        }

        protected override bool DoCommand()
        {
            return true;
        }
    }
}
