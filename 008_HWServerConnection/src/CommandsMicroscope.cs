/*
 * Builds microscope commands, all sent as a Microscope XML element. Each subclass writes a Command
 * attribute, plus any parameters, onto the shared root element and then calls the base DoCommand,
 * which sends the document and returns true whatever Send reports. Because SetAttribute replaces
 * an existing attribute of the same name, running one instance twice overwrites its attributes
 * instead of duplicating them. Without a subclass, the element is sent with no Command attribute.
 */
namespace HWServerConnection
{
    // Microscope commands

    //#--------------------------------------------------------------------------
    public class CommandsMicroscope : CommandHWServer
    {
        public CommandsMicroscope()
            : base("Microscope")
        {
            m_bInit = true;
        }

        /// <summary>
        /// Sends whatever attributes have been set so far, so subclasses must call Set before
        /// delegating here.
        /// </summary>
        protected override bool DoCommand()
        {
            Send();
            return true;
        }
    }

    //#--------------------------------------------------------------------------
    public class CommandsMicroscope_SetMicroscopeStand : CommandsMicroscope
    {
        /// <summary>
        /// Copied into the MicName attribute each time DoCommand runs, so callers must assign it
        /// before executing the command.
        /// </summary>
        public string sName;                // short 



        protected override bool DoCommand()
        {
            Set("Command", "SetMicroscopeStand");
            Set("MicName", sName);
            return base.DoCommand();
        }
    }

    //#--------------------------------------------------------------------------
    public class CommandsMicroscope_DeInitMicroscopeStand : CommandsMicroscope
    {
        protected override bool DoCommand()
        {
            Set("Command", "DeInitMicroscopeStand");
            return base.DoCommand();
        }
    }

    //#--------------------------------------------------------------------------
    public class CommandsMicroscope_SetDefaultCameraPort : CommandsMicroscope
    {
        /// <summary>
        /// Sent as text, so an index that was never assigned goes out as "-1".
        /// </summary>
        public int CurrentIndex = -1;                // short 

        protected override bool DoCommand()
        {
            Set("Command", "SetDefaultCameraPort");
            Set("DefaultCameraPortIndex", CurrentIndex.ToString());
            return base.DoCommand();
        }
    }
    //#--------------------------------------------------------------------------
    public class CommandsMicroscope_TIRFAutoAlignment : CommandsMicroscope
    {
        protected override bool DoCommand()
        {
            Set("Command", "TIRFAutoAlignment");
            return base.DoCommand();
        }
    }
    //#--------------------------------------------------------------------------
    public class CommandsMicroscope_TIRFAutoAlignmentCancel : CommandsMicroscope
    {
        protected override bool DoCommand()
        {
            // The attribute value TIRFCancelAlignment is what the server receives, not the class
            // name.
            Set("Command", "TIRFCancelAlignment");
            return base.DoCommand();
        }
    }
    //#--------------------------------------------------------------------------
    public class CommandsMicroscope_TIRFEnableCollimator : CommandsMicroscope
    {
        protected override bool DoCommand()
        {
            Set("Command", "TIRFEnableCollimator");
            return base.DoCommand();
        }
    }
    //#--------------------------------------------------------------------------
    public class CommandsMicroscope_TIRFSetShutter : CommandsMicroscope
    {
        private bool m_bShutterOn;

        /// <summary>
        /// The shutter state is fixed at construction; a new instance is needed to send the other
        /// state.
        /// </summary>
        public CommandsMicroscope_TIRFSetShutter(bool bShutterOn)
        {
            m_bShutterOn = bShutterOn;
        }

        protected override bool DoCommand()
        {
            // The server receives the flag as "1" for on and "0" for off, never as "True" or
            // "False".
            int ShutterValue = (m_bShutterOn) ? 1 : 0;

            Set("Command", "TIRFSetShutter");
            Set("ShutterOn", ShutterValue.ToString());
            return base.DoCommand();
        }
    }
}
