/*
 * Starts the in-series pause live scan after marking a series scan as the wanted scan state.
 */
namespace HWServerConnection
{
    /// <summary>
    /// StartInSeriesPauseLiveScan
    /// </summary>
    public class Command_StartInSeriesPauseLiveScan : Command_StartAcquiring_Base
    {
        public uint BlockID;
        

        protected override bool DoCommand()
        {
            ScanStateChecker.Instance.SetNewWantedState((int)BRABETIX.EScanState.eScanSeries);
            SendAcquireControl("StartInSeriesPauseLiveScan", 0);
            // Returns true right after sending; base.DoCommand is not called here.
            return (true);
        }
    }
}
