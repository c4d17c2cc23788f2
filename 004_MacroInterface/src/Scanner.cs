using System;
using SoftwarePatterns;

namespace MacroInterface {
    // Simple interface to run a scanning operation in a separate AppDomain
    public class Scanner : MarshalByRefObject {

        public Scanner () {

        }

        /// <summary>
        /// Remote callers get a proxy, so this update runs in the domain that created the scanner.
        /// </summary>
        public void SingleScan () {
            SubjectManager.Update();
        }

    }
}
