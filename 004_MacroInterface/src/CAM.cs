using System;
using SoftwarePatterns;

namespace MacroInterface {
    /// <summary>
    /// The CAM (remote control) channel of the matrix screener: commands from the macro clients
    /// go to CamUpdate, the answers go back through UpdateClients.
    /// </summary>
    public static class CAM {

        /// <summary>
        /// Set by the matrix screener while it takes CAM commands; null while none does.
        /// </summary>
        public static Action<string> CamUpdate = null;

        /// <summary>
        /// Sends the answer to the macro clients. No client transport is connected in this build,
        /// so the answer goes to the trace, where a client session can be followed.
        /// </summary>
        public static void UpdateClients (string Answer) {
            DebugSystem.Trace("CAM answer: " + Answer);
        }
    }
}
