/*
 * Holds process-wide static flags that start out false until some code sets them. Because every
 * member is static, no instance of the struct is needed to read or write them.
 */
namespace SoftwarePatterns
{
    public struct DebugSwitches
    {
        public static bool bInitialization;
        public static bool bUpdating;
        public static bool bEntryValues;
        public static bool bDebugMode;

        public static bool bBetaMode;

        public static bool bServiceMode;

        public static bool bShutDownHardwareServer;
        public static bool bAutoAttachToRunningHardwareServer;
        public static bool bHardwareTreeByCommand;
        public static bool bSuppressShutDownForm;
        public static bool bNoMacroInterface;
        public static bool bMinimizeViewer;

    }
}
