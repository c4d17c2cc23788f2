namespace HWServerConnection
{
    /// <summary>
    /// Start the STED beam routing alignment.
    /// </summary>
    public class CommandScanner_STED_BeamroutingAlignment : Command_StartAcquiring_Base
    {
        #region Command overrides

        /// <summary>
        /// Command starts the STED beam routing alignment
        /// </summary>
        /// <returns></returns>
        protected override bool DoCommand()
        {
            // An experiment ID of 0 means there is no current experiment. In that case the command
            // fails before anything is sent.
            int expID = GetCurrentExperimentID();
            if (expID == 0)
            {
                return (false);
            }
            // Only a nonzero ID reaches this point, so the cast to uint carries a real experiment
            // ID into the request. The result then comes from the base command.
            SendAcquireControl("Start_StedBeamRoutingAlignment", (uint)expID);
            return (base.DoCommand());
        }

        #endregion
    }
}
