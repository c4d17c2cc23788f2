// Stands in for the acquisition side of the hardware server: the scanner commands of the
// acquisition panels (scan mode, data source), the focus stabilizer's commands, and what the
// server works out from the settings a client changes (the z stack's steps, the time series'
// interval and duration, the stage's marked points, the tile scan's random sampling, the
// camera's exposure, the ROI and bleach point scans the hardware can do). The server answers
// each by changing its nodes, which the clients hear as value changes; a command it does not
// know changes nothing.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace HWServer
{
    internal class Acquisition
    {
        #region Members
        /// <summary>
        /// The scan field at zoom 1 (m) and the pinhole of one Airy unit (m) of the stand-in's
        /// optics.
        /// </summary>
        private const double FIELD = 775e-6;
        private const double AIRY = 111.5e-6;

        private ServerNodeTree m_Nodes;
        #endregion

        public Acquisition(ServerNodeTree Nodes)
        {
            m_Nodes = Nodes;
        }

        #region Commands
        /// <summary>
        /// Takes the commands it knows; false for any other, which the server's other parts take.
        /// </summary>
        public bool Command(XmlElement Command)
        {
            string Name = Command.GetAttribute("Command");
            if (Command.Name == "Scanner" && Name == "ScanMode")
            {
                // Only a mode of the server's list is taken.
                string Mode = Command.GetAttribute("ScanMode");
                if (Array.IndexOf((string[])m_Nodes.GetValue("Acquire/ScanModeList"), Mode) >= 0)
                {
                    m_Nodes.SetValue("Acquire/ActiveScanMode", Mode);
                }
                return true;
            }
            if (Command.Name == "Scanner" && Name == "SwitchActiveDataSource")
            {
                // The camera needs a camera, the other sources the confocal scanner.
                uint Source = (uint)Number(Command, "DataSourceType");
                if ((bool)m_Nodes.GetValue(Source == 1 ? "Camera/CanDoCamera" : "Confocal/CanDoConfocal"))
                {
                    m_Nodes.SetValue("Acquire/ActiveDataSource/CurrentType", Source);
                }
                return true;
            }
            if (Command.Name == "Microscope" && (Name.StartsWith("FocusStabilizer") || Name == "HoldAFCOffset"))
            {
                // The focus stabilizer (AFC) is switched on or off and holds its current offset, or
                // the offset given, while it is on; its set point is the offset it holds (0 for
                // none).
                const string AFC = "Microscope/AFC/";
                bool Active = (Name == "FocusStabilizerActivate") ? Number(Command, "Activate") == 1 : (bool)m_Nodes.GetValue(AFC + "IsMirrorActive");
                bool Hold = Active && (Name == "HoldAFCOffset" || ((Name == "FocusStabilizerHoldOptimized") ? Number(Command, "HoldOptimized") == 1 : (bool)m_Nodes.GetValue(AFC + "IsHoldCurrentZPos")));
                double Offset = (Active && Name == "HoldAFCOffset") ? double.Parse(Command.GetAttribute("Offset"), CultureInfo.InvariantCulture) : (double)m_Nodes.GetValue(AFC + "CurrentOffset");
                m_Nodes.SetValues(new string[] { AFC + "IsMirrorActive", AFC + "IsHoldCurrentZPos", AFC + "CurrentOffset", AFC + "SetPointOffset" },
                                  new object[] { Active, Hold, Offset, Hold ? Offset : 0.0 });
                return true;
            }
            return false;
        }
        #endregion

        #region Settings
        /// <summary>
        /// Works out the nodes that follow from the leaves (paths) a client changed.
        /// </summary>
        public void NodesChanged(List<string> Paths)
        {
            const string Scanning = "Confocal/ScanningParameter/";
            if (Paths.Contains(Scanning + "Zoom") || Paths.Contains(Scanning + "FormatX") || Paths.Contains(Scanning + "FormatY"))
            {
                // The scanned field shrinks with the zoom; its height follows the format's aspect.
                double Width = FIELD / (double)m_Nodes.GetValue(Scanning + "Zoom");
                double Height = Width * (uint)m_Nodes.GetValue(Scanning + "FormatY") / (uint)m_Nodes.GetValue(Scanning + "FormatX");
                m_Nodes.SetValues(new string[] { "Acquire/AcquireImageSizeInfo/ImageSizeX", "Acquire/AcquireImageSizeInfo/ImageSizeY" },
                                  new object[] { Width, Height });
            }
            if (Paths.Contains("Stage/MarkPosition") && (bool)m_Nodes.GetValue("Stage/MarkPosition"))
            {
                // The stage's position (x, y, z) is kept as the next point of the list.
                List<double> Points = new List<double>((double[])m_Nodes.GetValue("Stage/PositionList"));
                List<string> Names = new List<string>((string[])m_Nodes.GetValue("Stage/PositionNameList"));
                Points.AddRange(new double[] { (double)m_Nodes.GetValue("Stage/PosDevX"), (double)m_Nodes.GetValue("Stage/PosDevY"), (double)m_Nodes.GetValue("Stage/ZPosition") });
                Names.Add("Position " + (Names.Count + 1));
                SetPoints(Points, Names);
            }
            if (Paths.Contains("Stage/ClearAllPoints") && (bool)m_Nodes.GetValue("Stage/ClearAllPoints"))
            {
                SetPoints(new List<double>(), new List<string>());
            }
            const string Tiles = "Stage/StageTileScan/";
            if (Paths.Contains(Tiles + "ScanFieldX") || Paths.Contains(Tiles + "ScanFieldY")
                || (Paths.Contains(Tiles + "ResetElementUniformRandomSList") && (int)m_Nodes.GetValue(Tiles + "ResetElementUniformRandomSList") == 1))
            {
                // The uniform random sampling list holds a flag for each tile of the grid (column
                // by column); a new grid or the reset request clears it.
                int Count = Math.Max(0, (int)m_Nodes.GetValue(Tiles + "ScanFieldX") * (int)m_Nodes.GetValue(Tiles + "ScanFieldY"));
                m_Nodes.SetValues(new string[] { Tiles + "UniformRandomSamplingList", Tiles + "ResetElementUniformRandomSList" }, new object[] { new int[Count], 0 });
            }
            if (Paths.Exists(delegate(string Path) { return Path.StartsWith(Tiles + "RandomValue") || Path.StartsWith(Tiles + "IntervalURS"); }))
            {
                // The first sampled field lies the random part of one sampling interval (in
                // fields) from the grid's origin.
                m_Nodes.SetValues(new string[] { Tiles + "RandomOffsetColMicrons", Tiles + "RandomOffsetRawMicrons" },
                                  new object[] { (double)m_Nodes.GetValue(Tiles + "RandomValueCol") * (int)m_Nodes.GetValue(Tiles + "IntervalURSCols") * (double)m_Nodes.GetValue("Acquire/AcquireImageSizeInfo/ImageSizeX"),
                                                 (double)m_Nodes.GetValue(Tiles + "RandomValueRaw") * (int)m_Nodes.GetValue(Tiles + "IntervalURSRaws") * (double)m_Nodes.GetValue("Acquire/AcquireImageSizeInfo/ImageSizeY") });
            }
            const string ROIScan = "Confocal/ROIScan/";
            foreach (string Scan in new string[] { "EnableRoiScan", "EnableBleachScan" })
            {
                // A ROI or bleach point scan that the hardware cannot do is refused.
                string CanDo = ROIScan + ((Scan == "EnableRoiScan") ? "CanDoROIScan" : "CanDoBleach");
                if (Paths.Contains(ROIScan + Scan) && (bool)m_Nodes.GetValue(ROIScan + Scan) && !(bool)m_Nodes.GetValue(CanDo))
                {
                    m_Nodes.SetValue(ROIScan + Scan, false);
                }
            }
            const string Channel = "Camera/CameraChannelList/CameraChannel/";
            if (Paths.Contains(Channel + "ExposureTime"))
            {
                // The camera exposes in whole steps of its shortest exposure, up to its longest;
                // the exposure's index is that of the nearest time of the camera's list.
                float Step = (float)m_Nodes.GetValue("Camera/ExposureTimeMin");
                double Steps = Math.Max(1, Math.Round((float)m_Nodes.GetValue(Channel + "ExposureTime") / Step));
                float Exposure = (float)Math.Min((float)m_Nodes.GetValue("Camera/ExposureTimeMax"), Steps * Step);
                float[] Times = (float[])m_Nodes.GetValue("Camera/ExposureTimeList");
                uint Index = 0;
                for (uint i = 1; i < Times.Length; ++i)
                {
                    Index = (Math.Abs(Times[i] - Exposure) < Math.Abs(Times[Index] - Exposure)) ? i : Index;
                }
                m_Nodes.SetValues(new string[] { Channel + "ExposureTime", Channel + "ExposureTimeIndex" }, new object[] { Exposure, Index });
            }
            const string Time = "Acquire/AcquireTStackInfo/";
            if (Paths.Exists(delegate(string Path) { return Path.StartsWith(Time); }))
            {
                // A time point takes at least one frame (its lines at the scan speed); the
                // duration is the time points times the interval, or, when the duration is set
                // (eCompleteTimeCalculation), the time points are as many as fit into it.
                double Frame = (uint)m_Nodes.GetValue(Scanning + "FormatY") / (double)Math.Max(1, (int)m_Nodes.GetValue(Scanning + "Speed"));
                double Interval = Math.Max(Frame, (double)m_Nodes.GetValue(Time + "DelayTime"));
                uint Count = (uint)m_Nodes.GetValue(Time + "RepeatCount");
                if ((uint)m_Nodes.GetValue(Time + "CalculationMode") == 3)
                {
                    Count = Math.Max(1u, (uint)Math.Floor((double)m_Nodes.GetValue(Time + "CompleteTime") / Interval + 1e-9));
                }
                m_Nodes.SetValues(new string[] { Time + "DelayTime", Time + "RepeatCount", Time + "CompleteTime" },
                                  new object[] { Interval, Count, Count * Interval });
            }
            const string ZStack = "Acquire/AcquireZStackInfo/";
            if (Paths.Exists(delegate(string Path) { return Path.StartsWith(ZStack); }) && (bool)m_Nodes.GetValue(ZStack + "IsBeginSet") && (bool)m_Nodes.GetValue(ZStack + "IsEndSet"))
            {
                // Between a set begin and end the stack keeps its step size (more or fewer
                // sections) when that is held constant, else its number of sections.
                double Volume = Math.Abs((double)m_Nodes.GetValue(ZStack + "EndValue") - (double)m_Nodes.GetValue(ZStack + "BeginValue"));
                double Step = (double)m_Nodes.GetValue(ZStack + "StepSize");
                uint Sections = (uint)m_Nodes.GetValue(ZStack + "SectionsCount");
                if ((bool)m_Nodes.GetValue(ZStack + "StepSizeConstant") && Step > 0)
                {
                    Sections = (uint)Math.Floor(Volume / Step + 1e-9) + 1;
                }
                else
                {
                    Sections = Math.Max(2u, Sections);
                    Step = Volume / (Sections - 1);
                }
                m_Nodes.SetValues(new string[] { ZStack + "SectionsCount", ZStack + "StepSize" }, new object[] { Sections, Step });
            }
            if (Paths.Contains("Confocal/HWParameter/Pinhole"))
            {
                m_Nodes.SetValue("Confocal/HWParameter/PinholeAU", (double)m_Nodes.GetValue("Confocal/HWParameter/Pinhole") / AIRY);
            }
            else if (Paths.Contains("Confocal/HWParameter/PinholeAU"))
            {
                m_Nodes.SetValue("Confocal/HWParameter/Pinhole", (double)m_Nodes.GetValue("Confocal/HWParameter/PinholeAU") * AIRY);
            }
        }

        /// <summary>
        /// The stage's point list (x, y, z of each point, and its name); the last point is the
        /// selected one, and the mark and clear requests are done.
        /// </summary>
        private void SetPoints(List<double> Points, List<string> Names)
        {
            m_Nodes.SetValues(new string[] { "Stage/PositionList", "Stage/PositionNameList", "Stage/PointListSize", "Stage/SelectedPosition", "Stage/MarkPosition", "Stage/ClearAllPoints" },
                              new object[] { Points.ToArray(), Names.ToArray(), Names.Count, Names.Count - 1, false, false });
        }
        #endregion

        private static int Number(XmlElement Command, string Attribute)
        {
            int Value;
            int.TryParse(Command.GetAttribute(Attribute), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out Value);
            return Value;
        }
    }
}
