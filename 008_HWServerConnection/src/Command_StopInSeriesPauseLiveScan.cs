/*
 * Sends the request to stop the in-series pause live scan with argument 0; unlike the start
 * command, it sets no wanted scan state.
 */
namespace HWServerConnection
{
    /// <summary>
    /// Command_StopInSeriesPauseLiveScan
    /// </summary>
    public class Command_StopInSeriesPauseLiveScan : Command_StartAcquiring_Base
    {
        public uint BlockID;

        protected override bool DoCommand()
        {
            SendAcquireControl("StopInSeriesPauseLiveScan", 0);
            return (true);
        }
    }
}
