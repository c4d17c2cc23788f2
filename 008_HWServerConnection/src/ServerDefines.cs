namespace HWServerConnection
{
    /// <summary>
    /// Int codes of server node values that have no interop enum. The state nodes cast them to int
    /// for their entries' start values.
    /// </summary>
    public class ServerDefines
    {
        /// <summary>
        /// ScanningParameter/SequentialMode; the sequential modes themselves are
        /// BRABETIX.ESequentialMode (0 to 2), so off lies outside them.
        /// </summary>
        public enum SequentialMode
        {
            SEQUENTIAL_OFF = -1
        }

        /// <summary>
        /// HWParameter/PMTNoiseReductionMode.
        /// </summary>
        public enum PmtNoiseReductionMode
        {
            NOISE_REDUCTION_OFF = 0
        }

        /// <summary>
        /// HWParameter/CanDoTriggerIn and SetTriggerIn; the trigger arrays start with this value.
        /// </summary>
        public enum TriggerInList
        {
            TRIGGER_NONE = 0
        }

        /// <summary>
        /// HWParameter/CanDoTriggerOut and SetTriggerOut.
        /// </summary>
        public enum TriggerOutList
        {
            TRIGGER_NONE = 0
        }
    }
}
