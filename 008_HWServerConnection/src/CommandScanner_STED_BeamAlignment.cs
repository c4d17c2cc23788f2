namespace HWServerConnection
{
    /// <summary>
    /// Start the STED beam alignment; the server reports its progress as STED events.
    /// </summary>
    public class CommandScanner_STED_BeamAlignment : Command_StartAcquiring_Base
    {
        #region Command overrides

        /// <summary>
        /// Command starts the STED beam alignment in the current experiment
        /// </summary>
        /// <returns>false when there is no experiment to acquire into</returns>
        protected override bool DoCommand()
        {
            int expID = GetCurrentExperimentID();
            if (expID == 0)
            {
                return (false);
            }
            SendAcquireControl("Start_StedBeamAlignment", (uint)expID);
            return (true);
        }

        #endregion
    }
}
