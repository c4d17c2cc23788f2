namespace HWServerConnection
{
    // Microscope commands of the focus stabilizer (AFC), the IL LED illumination, the camera's
    // colour gain and the GIST laser

    //#--------------------------------------------------------------------------
    /// <summary>
    /// Switches the focus stabilizer on or off.
    /// </summary>
    public class CommandsMicroscope_FocusStabilizerActivate : CommandsMicroscope
    {
        private bool m_bActivate;

        public CommandsMicroscope_FocusStabilizerActivate(bool bActivate)
        {
            m_bActivate = bActivate;
        }

        protected override bool DoCommand()
        {
            Set("Command", "FocusStabilizerActivate");
            Set("Activate", (m_bActivate ? 1 : 0).ToString());
            return base.DoCommand();
        }
    }

    //#--------------------------------------------------------------------------
    /// <summary>
    /// Makes the focus stabilizer hold the optimized offset (true) or the current one.
    /// </summary>
    public class CommandsMicroscope_FocusStabilizerHoldOptimized : CommandsMicroscope
    {
        private bool m_bHoldOptimized;

        public CommandsMicroscope_FocusStabilizerHoldOptimized(bool bHoldOptimized)
        {
            m_bHoldOptimized = bHoldOptimized;
        }

        protected override bool DoCommand()
        {
            Set("Command", "FocusStabilizerHoldOptimized");
            Set("HoldOptimized", (m_bHoldOptimized ? 1 : 0).ToString());
            return base.DoCommand();
        }
    }

    //#--------------------------------------------------------------------------
    public class CommandsMicroscope_FocusStabilizerOptimizeOffset : CommandsMicroscope
    {
        protected override bool DoCommand()
        {
            Set("Command", "FocusStabilizerOptimizeOffset");
            return base.DoCommand();
        }
    }

    //#--------------------------------------------------------------------------
    /// <summary>
    /// Asks the server for the focus stabilizer's current offset; GetResult reads it from
    /// Microscope/AFC/CurrentOffset once the server's answer is in.
    /// </summary>
    public class CommandsMicroscope_GetCurrentAFCOffset : CommandsMicroscope
    {
        protected override bool DoCommand()
        {
            Set("Command", "GetCurrentAFCOffset");
            return base.DoCommand();
        }

        public double GetResult()
        {
            ServerInterface.ForceServerUpdateCall();
            return ServerStateNode_Root.Instance.Microscope.AFC.CurrentOffset.Value;
        }
    }

    //#--------------------------------------------------------------------------
    /// <summary>
    /// Makes the focus stabilizer hold the offset given.
    /// </summary>
    public class CommandsMicroscope_HoldAFCOffset : CommandsMicroscope
    {
        private double m_dblOffset;

        public CommandsMicroscope_HoldAFCOffset(double dblOffset)
        {
            m_dblOffset = dblOffset;
        }

        protected override bool DoCommand()
        {
            Set("Command", "HoldAFCOffset");
            // Round-trip format, so the server holds exactly the offset GetResult compares with.
            Set("Offset", m_dblOffset.ToString("R", System.Globalization.CultureInfo.InvariantCulture));
            return base.DoCommand();
        }

        /// <summary>
        /// Whether the focus stabilizer now holds the offset given: its set point
        /// (Microscope/AFC/SetPointOffset) once the server's answer is in.
        /// </summary>
        public bool GetResult()
        {
            ServerInterface.ForceServerUpdateCall();
            return ServerStateNode_Root.Instance.Microscope.AFC.SetPointOffset.Value == m_dblOffset;
        }
    }

    //#--------------------------------------------------------------------------
    /// <summary>
    /// Switches the IL LED at nPosition on or off.
    /// </summary>
    public class CommandsMicroscope_ILLEDSingleActiveState : CommandsMicroscope
    {
        public int nPosition = 0;
        public bool bActiveState = false;

        protected override bool DoCommand()
        {
            Set("Command", "ILLEDSingleActiveState");
            Set("Position", nPosition.ToString());
            Set("ActiveState", (bActiveState ? 1 : 0).ToString());
            return base.DoCommand();
        }
    }

    //#--------------------------------------------------------------------------
    /// <summary>
    /// Sets the intensity of the IL LED at nPosition.
    /// </summary>
    public class CommandsMicroscope_ILLEDSingleIntensity : CommandsMicroscope
    {
        public int nPosition = 0;
        public int nIntensity = 0;

        protected override bool DoCommand()
        {
            Set("Command", "ILLEDSingleIntensity");
            Set("Position", nPosition.ToString());
            Set("Intensity", nIntensity.ToString());
            return base.DoCommand();
        }
    }

    //#--------------------------------------------------------------------------
    public class CommandsMicroscope_ResetColorGain : CommandsMicroscope
    {
        protected override bool DoCommand()
        {
            Set("Command", "ResetColorGain");
            return base.DoCommand();
        }
    }

    //#--------------------------------------------------------------------------
    public class CommandsMicroscope_StartAutoWhiteBalance : CommandsMicroscope
    {
        protected override bool DoCommand()
        {
            Set("Command", "StartAutoWhiteBalance");
            return base.DoCommand();
        }
    }

    //#--------------------------------------------------------------------------
    /// <summary>
    /// Makes the camera at nCameraIndex of the camera list the active one.
    /// </summary>
    public class CommandsMicroscope_ChangeActiveCamera : CommandsMicroscope
    {
        public int nCameraIndex = -1;

        protected override bool DoCommand()
        {
            Set("Command", "ChangeActiveCamera");
            Set("CameraIndex", nCameraIndex.ToString());
            return base.DoCommand();
        }
    }

    //#--------------------------------------------------------------------------
    /// <summary>
    /// Switches the power of the GIST laser on or off.
    /// </summary>
    public class CommandsMicroscope_SetGISTLaserPowerOnOff : CommandsMicroscope
    {
        private bool m_bOn;

        public CommandsMicroscope_SetGISTLaserPowerOnOff(bool bOn)
        {
            m_bOn = bOn;
        }

        protected override bool DoCommand()
        {
            Set("Command", "SetGISTLaserPowerOnOff");
            Set("On", (m_bOn ? 1 : 0).ToString());
            return base.DoCommand();
        }
    }

    //#--------------------------------------------------------------------------
    /// <summary>
    /// Asks the server whether the GIST laser is powered; GetResult reads the answer from
    /// Microscope/GISTLaserPowerOnOff.
    /// </summary>
    public class CommandsMicroscope_GetGISTLaserPowerOnOff : CommandsMicroscope
    {
        protected override bool DoCommand()
        {
            Set("Command", "GetGISTLaserPowerOnOff");
            return base.DoCommand();
        }

        public bool GetResult()
        {
            ServerInterface.ForceServerUpdateCall();
            return ServerStateNode_Root.Instance.Microscope.GISTLaserPowerOnOff.Value;
        }
    }
}
