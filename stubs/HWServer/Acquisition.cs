// Stands in for the acquisition side of the hardware server: the scanner commands of the
// acquisition panels (scan mode, data source, the shading reference and its position), the
// beam-park calibration, the bleach points saved to a file and loaded back, the focus stabilizer's
// commands, and what the server works out from the
// settings a client changes (the z stack's steps, the λ scans' range and steps, the time series'
// interval and duration, the stage's marked points, the tile scan's random sampling, the camera's
// exposure and binning, the ROI and bleach point scans the hardware can do, the bleach points' ROI
// set in the data container). The server answers each by changing its nodes, which the clients
// hear as value changes; a command it does not know changes nothing.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using BRABETIX;
using TaldeVel;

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

        /// <summary>
        /// The pixels of the camera's chip, in x and y.
        /// </summary>
        private const uint CHIP = 512;

        private ServerNodeTree m_Nodes;
        private bool m_bBleachPointCalibration = false;

        /// <summary>
        /// The stage's x and y and the focus kept for the shading reference (null before).
        /// </summary>
        private object[] m_ShadingPosition;

        private Stage m_Stage;
        #endregion

        public Acquisition(ServerNodeTree Nodes)
        {
            m_Nodes = Nodes;
            m_Stage = new Stage(Nodes);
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
            if (Command.Name == "Scanner" && Name.Contains("IntensityCompensation"))
            {
                Compensation(Name, Number(Command, "ZPosition"), Number(Command, "WithAotfAndPMTSetting") == 1);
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
            if (Command.Name == "Scanner" && Name == "ActivateSTED")
            {
                // STED is switched on or off only on a system that can do STED.
                if ((bool)m_Nodes.GetValue("Confocal/STEDDefinition/CanDoSTED"))
                {
                    m_Nodes.SetValue("Confocal/STEDDefinition/IsSTEDActive", Number(Command, "Activate") != 0);
                }
                return true;
            }
            if (Command.Name == "Scanner" && Name == "ActivateBleachPointCalibration")
            {
                m_bBleachPointCalibration = (Number(Command, "Activate") != 0);
                return true;
            }
            if (Command.Name == "SettingsManagement" && (Name == "SaveBleachPoints" || Name == "LoadBleachPoints"))
            {
                BleachPoints(Name == "SaveBleachPoints", Command.GetAttribute("FileName"));
                return true;
            }
            if (Command.Name == "FCS" && Name == "StartCalibration")
            {
                // The beam is parked on the bleach point and bleaches it; the calibration is done
                // only while the bleach point calibration is switched on.
                m_Nodes.SetValue("Acquire/FCS/IsCalibrateFinished", m_bBleachPointCalibration);
                return true;
            }
            if (Command.Name == "AcquireControl" && Name == "StartShadingReferenceRecording")
            {
                ShadingReference(Number(Command, "DCParentElementID"), Command.GetAttribute("AdditionalValue") == "1", Number(Command, "AdditionalValue2"));
                return true;
            }
            if (Command.Name == "SettingsManagement" && (Name == "StoreOSCposition" || Name == "RestoreOSCposition"))
            {
                // The shading reference is taken beside the sample: the position is kept before
                // and driven back to after.
                string[] Position = { "Stage/PosDevX", "Stage/PosDevY", "Acquire/ZPosition" };
                if (Name == "StoreOSCposition")
                {
                    m_ShadingPosition = Array.ConvertAll<string, object>(Position, m_Nodes.GetValue);
                }
                else if (m_ShadingPosition != null)
                {
                    m_Nodes.SetValues(Position, m_ShadingPosition);
                }
                return true;
            }
            if (Command.Name == "Microscope" && (Name.StartsWith("FocusStabilizer") || Name == "HoldAFCOffset"))
            {
                // The focus stabilizer (AFC) is switched on or off and holds its current offset, or
                // the offset given, while it is on; its set point is the offset it holds (0 for
                // none), and its servo (LED 1) is active while it is on.
                const string AFC = "Microscope/AFC/";
                bool Active = (Name == "FocusStabilizerActivate") ? Number(Command, "Activate") == 1 : (bool)m_Nodes.GetValue(AFC + "IsMirrorActive");
                bool Hold = Active && (Name == "HoldAFCOffset" || ((Name == "FocusStabilizerHoldOptimized") ? Number(Command, "HoldOptimized") == 1 : (bool)m_Nodes.GetValue(AFC + "IsHoldCurrentZPos")));
                double Offset = (Active && Name == "HoldAFCOffset") ? double.Parse(Command.GetAttribute("Offset"), CultureInfo.InvariantCulture) : (double)m_Nodes.GetValue(AFC + "CurrentOffset");
                m_Nodes.SetValues(new string[] { AFC + "IsMirrorActive", AFC + "IsHoldCurrentZPos", AFC + "CurrentOffset", AFC + "SetPointOffset", AFC + "StatusLED1" },
                                  new object[] { Active, Hold, Offset, Hold ? Offset : 0.0, Active ? 1 : 0 });
                return true;
            }
            return false;
        }

        /// <summary>
        /// Records (an image of the empty field under the experiment ParentID, darker towards its
        /// edges) or drops the shading reference of the camera channel of index Channel, or of every
        /// channel (-1); the Machine's camera has one. A recorded reference is valid, and so is then
        /// the experiment's definition; a dropped one is not.
        /// </summary>
        private unsafe void ShadingReference(int ParentID, bool Record, int Channel)
        {
            const string Reference = "Camera/CameraChannelList/CameraChannel/";
            if (Channel > 0)
            {
                return;
            }
            int ImageID = 0;
            if (Record)
            {
                uint Width = (uint)m_Nodes.GetValue("Camera/CameraFormat/ImageSizeX");
                uint Height = (uint)m_Nodes.GetValue("Camera/CameraFormat/ImageSizeY");
                DMImageDescription Desc = Scan.Description(Width, Height, 8, 1);
                DMImage Image = DMImage.CreateNewImage("Shading Reference", "", Desc, Desc.RequiredMemorySize, ParentID);
                MemoryAccess Access = Image.GetMemory(true);
                try
                {
                    byte* pPixel = (byte*)Access.GetMemoryPtr();
                    for (uint i = 0; i < Width * Height; ++i)
                    {
                        double dx = (i % Width) / (Width - 1.0) - 0.5, dy = (i / Width) / (Height - 1.0) - 0.5;
                        pPixel[i] = (byte)Math.Round(250 * (1 - dx * dx - dy * dy));
                    }
                }
                finally
                {
                    Access.Dispose();
                }
                ImageID = Image.ElementID;
            }
            int State = (int)(Record ? EOnlineShadingCorrectionDefinitionState.SODS_Valid : EOnlineShadingCorrectionDefinitionState.SODS_Invalid);
            m_Nodes.SetValue("Camera/OnlineShadingReferenceRecordingFinished", false);
            m_Nodes.SetValues(new string[] { Reference + "OnlineShadingCorrectionReferenceID", Reference + "OnlineShadingCorrectionDefinitionState", "Camera/OnlineShadingCorrectionExperimentDefinitionState", "Camera/OnlineShadingReferenceRecordingFinished" },
                              new object[] { ImageID, State, State, Record });
        }

        /// <summary>
        /// Saves the bleach points' ROI set (the points with their durations) to a file of the data
        /// container, or takes the set of such a file as the bleach points; a file that cannot be
        /// written or read changes nothing.
        /// </summary>
        private void BleachPoints(bool bSave, string FileName)
        {
            const string Points = "Confocal/ROIScan/CurrentDCBleachPointROISetID";
            int ID = (int)(uint)m_Nodes.GetValue(Points);
            if (bSave && ID != 0)
            {
                DataContainerClient.Instance().SaveElement(ID, FileName, null);
            }
            else if (!bSave && DataContainerClient.Instance().LoadElement(0, FileName, null, ref ID))
            {
                m_Nodes.SetValue(Points, (uint)ID);
            }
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
            m_Stage.NodesChanged(Paths);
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
            if (Paths.Contains(ROIScan + "EnableBleachScan") && (bool)m_Nodes.GetValue(ROIScan + "EnableBleachScan") && (uint)m_Nodes.GetValue(ROIScan + "CurrentDCBleachPointROISetID") == 0)
            {
                // The bleach points taken are kept in a ROI set of the data container (with each
                // point's duration as its attachment), made when the bleach scan is first taken.
                DMROISetDescription Points = new DMROISetDescription();
                Points.PossibleChildROITypes = TaldeVel.EROIType.eROI_BLPoint;
                Points.ROISetType = EROISetType.eROISetBleaching;
                m_Nodes.SetValue(ROIScan + "CurrentDCBleachPointROISetID", (uint)DMROISet.CreateNewROISet("Bleach Points", Points).ElementID);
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
            const string Format = "Camera/CameraFormat/";
            if (Paths.Contains(Format + "Binning"))
            {
                // The chip is read out in blocks of the binning's side: the image has fewer pixels.
                uint Size = CHIP / (uint)Math.Max(1, (int)m_Nodes.GetValue(Format + "Binning"));
                m_Nodes.SetValues(new string[] { Format + "ImageSizeX", Format + "ImageSizeY" }, new object[] { Size, Size });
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
            const string Lambda = "Confocal/LambdaDefinition/";
            if (Paths.Contains(Lambda + "LeftBegin") || Paths.Contains(Lambda + "RightEnd") || Paths.Contains(Lambda + "StepCount") || Paths.Contains(Lambda + "LambdaStepSize"))
            {
                // The λ scan's band moves within the detectors' spectrum; between begin and end
                // it keeps the step size that was set (more or fewer steps), else its number of
                // steps (the step size follows).
                double Begin = Math.Max((double)m_Nodes.GetValue("Confocal/DetectorList/DetectionSpectrumBegin"), (double)m_Nodes.GetValue(Lambda + "LeftBegin"));
                double End = Math.Min((double)m_Nodes.GetValue("Confocal/DetectorList/DetectionSpectrumEnd"), (double)m_Nodes.GetValue(Lambda + "RightEnd"));
                double Step = (double)m_Nodes.GetValue(Lambda + "LambdaStepSize");
                int Steps = Math.Max(2, (int)m_Nodes.GetValue(Lambda + "StepCount"));
                if (Paths.Contains(Lambda + "LambdaStepSize") && Step > 0)
                {
                    Steps = (int)Math.Floor(Math.Abs(End - Begin) / Step + 1e-9) + 1;
                }
                else
                {
                    Step = Math.Abs(End - Begin) / (Steps - 1);
                }
                m_Nodes.SetValues(new string[] { Lambda + "LeftBegin", Lambda + "RightEnd", Lambda + "StepCount", Lambda + "LambdaStepSize" },
                                  new object[] { Begin, End, Steps, Step });
            }
            // The excitation λ scans tune the white-light laser within the wavelengths its AOTF
            // passes (the configuration's WavelengthMin/Max); the λλ scan's detection band moves
            // within the detectors' spectrum.
            const string Excitation = "Confocal/LambdaExcitationDefinition/";
            Range(Paths, (double)m_Nodes.GetValue("Confocal/AOTFList/AOTF/WavelengthMin"), (double)m_Nodes.GetValue("Confocal/AOTFList/AOTF/WavelengthMax"), Excitation + "WavelengthBegin", Excitation + "WavelengthEnd", Excitation + "StepCount", Excitation + "LambdaStepSize");
            Range(Paths, (double)m_Nodes.GetValue("Confocal/DetectorList/DetectionSpectrumBegin"), (double)m_Nodes.GetValue("Confocal/DetectorList/DetectionSpectrumEnd"),
                  Excitation + "LambdaLambdaDetectBegin", Excitation + "LambdaLambdaDetectEnd", Excitation + "LambdaLambdaDetectNoOfSteps", Excitation + "LambdaLambdaDetectStepSize");
            // The λλ scan takes an image for each excitation step at each detection step.
            if (Paths.Exists(delegate(string Path) { return Path.StartsWith(Excitation); }))
            {
                m_Nodes.SetValue(Excitation + "LambdaLambdaImageCounter", (int)m_Nodes.GetValue(Excitation + "StepCount") * (int)m_Nodes.GetValue(Excitation + "LambdaLambdaDetectNoOfSteps"));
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
        /// A scan range (begin, end, number of steps, step size) that a client changed: begin and
        /// end are held within Min and Max; between them the range keeps the step size that was set
        /// (more or fewer steps), else its number of steps (the step size follows). The values keep
        /// their nodes' types (whole nm are rounded).
        /// </summary>
        private void Range(List<string> Paths, double Min, double Max, params string[] Names)
        {
            if (!Array.Exists(Names, Paths.Contains))
            {
                return;
            }
            double Begin = Math.Max(Min, Convert.ToDouble(m_Nodes.GetValue(Names[0])));
            double End = Math.Min(Max, Convert.ToDouble(m_Nodes.GetValue(Names[1])));
            double Step = Convert.ToDouble(m_Nodes.GetValue(Names[3]));
            int Steps = Math.Max(2, (int)m_Nodes.GetValue(Names[2]));
            if (Paths.Contains(Names[3]) && Step > 0)
            {
                Steps = (int)Math.Floor(Math.Abs(End - Begin) / Step + 1e-9) + 1;
            }
            else
            {
                Step = Math.Abs(End - Begin) / (Steps - 1);
            }
            object[] Values = { Begin, End, Steps, Step };
            for (int i = 0; i < Values.Length; ++i)
            {
                Values[i] = Convert.ChangeType(Values[i], m_Nodes.GetValue(Names[i]).GetType(), CultureInfo.InvariantCulture);
            }
            m_Nodes.SetValues(Names, Values);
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

        #region Z compensation
        /// <summary>
        /// An interpolation point of the stack intensity compensation: its z (nm) and the AOTF and
        /// detector settings kept with it (node paths and values).
        /// </summary>
        private class CompensationPoint
        {
            public int ZPosition;
            public List<string> Paths;
            public List<object> Values;
        }

        /// <summary>
        /// The points by the ID of their node.
        /// </summary>
        private Dictionary<int, CompensationPoint> m_CompensationPoints = new Dictionary<int, CompensationPoint>();

        /// <summary>
        /// A point is added at the focus position, with the AOTF and detector settings of that
        /// moment (a point at the same z takes them); the points at ZPosition (nm), or all, are
        /// removed; the focus is moved to a point's z and, WithSettings, its settings are set
        /// again. A stand without compensation takes none of these.
        /// </summary>
        private void Compensation(string Name, int ZPosition, bool bWithSettings)
        {
            const string NODE = "Confocal/StackIntensityCompensation";
            if (!(bool)m_Nodes.GetValue(NODE + "/CanDo"))
            {
                return;
            }
            bool bAdd = (Name == "AddIntensityCompensationInterpolationPoint");
            bool bActivate = (Name == "ActivateIntensityCompensationPositions");
            if (bAdd)
            {
                ZPosition = (int)Math.Round((double)m_Nodes.GetValue("Acquire/ZPosition") * 1e9);
            }
            CompensationPoint Added = null;
            foreach (KeyValuePair<int, CompensationPoint> Point in new Dictionary<int, CompensationPoint>(m_CompensationPoints))
            {
                bool bAt = (Point.Value.ZPosition == ZPosition);
                if (bAt && bAdd)
                {
                    Added = Point.Value;
                }
                else if (Name == "RemoveAllIntensityCompensationInterpolationPoints" || (bAt && !bActivate))
                {
                    m_CompensationPoints.Remove(Point.Key);
                    m_Nodes.RemoveFolder(Point.Key);
                }
                else if (bAt && bActivate)
                {
                    m_Nodes.SetValue("Acquire/ZPosition", ZPosition * 1e-9);
                    if (bWithSettings)
                    {
                        m_Nodes.SetValues(Point.Value.Paths.ToArray(), Point.Value.Values.ToArray());
                    }
                }
            }
            if (bAdd && Added == null)
            {
                Added = new CompensationPoint();
                Added.ZPosition = ZPosition;
                string PosName = (ZPosition / 1000.0).ToString("0.000", CultureInfo.InvariantCulture) + " µm";
                m_CompensationPoints.Add(m_Nodes.AddFolder(NODE, "StackIntensityCompensationPoint", new string[] { "PosName", "ZPosition" }, new object[] { PosName, ZPosition }), Added);
            }
            if (bAdd)
            {
                Added.Paths = m_Nodes.WritableLeaves("Confocal/AOTFList");
                Added.Paths.AddRange(m_Nodes.WritableLeaves("Confocal/DetectorList"));
                Added.Values = Added.Paths.ConvertAll(delegate(string Path) { return m_Nodes.GetValue(Path); });
            }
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
