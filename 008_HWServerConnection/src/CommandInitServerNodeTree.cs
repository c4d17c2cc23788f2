/*
 * Sends an InitServerNodeTree XML element with no attributes to the hardware server. DoCommand
 * reports true whether or not Send succeeded.
 */
namespace HWServerConnection
{
    //#--------------------------------------------------------------------------
    public class CommandInitServerNodeTree : CommandHWServer
    {
        public CommandInitServerNodeTree()
            : base("InitServerNodeTree")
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
