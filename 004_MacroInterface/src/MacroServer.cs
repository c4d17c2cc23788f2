using SoftwarePatterns;

namespace MacroInterface {
    /// <summary>
    /// Holds no state and does nothing when constructed.
    /// </summary>
    public class MacroServer {

        public MacroServer () {
        }
    }
}
