// Stands in for the scan of the hardware server: on the AcquireControl start commands it creates an
// image of the format set in the node tree under the element the command names (DCParentElementID)
// in the data container, fills it frame by frame with a pattern computed from the scan settings,
// and reports the acquisition state, the image ID and the frame number as node value changes.
using System;
using System.Threading;
using BRABETIX;
using TaldeVel;

namespace HWServer
{
    /// <summary>
    /// One scan at a time, run on its own thread. StartLiveAcquiring scans until StopAcquiring,
    /// CaptureSingleFrame one frame, StartAcquiring the AcquireTStackInfo/RepeatCount frames of a series;
    /// a start while a scan runs stops that scan first.
    /// </summary>
    internal class Scan
    {
        #region Members
        private LCSServer m_Server;
        private ServerNodeTree m_Nodes;
        private Thread m_Thread;
        private volatile bool m_bStop;
        private volatile bool m_bPause;
        private int m_ImageCount = 0;
        #endregion

        public Scan(LCSServer Server, ServerNodeTree Nodes)
        {
            m_Server = Server;
            m_Nodes = Nodes;
        }

        /// <summary>
        /// Other AcquireControl commands are taken without effect.
        /// </summary>
        public void Control(string Command, int ParentID)
        {
            switch (Command)
            {
                case "StartLiveAcquiring":
                    Start(EScanState.eScanContinuous, ParentID);
                    break;
                case "CaptureSingleFrame":
                    Start(EScanState.eScanSingle, ParentID);
                    break;
                case "StartAcquiring":
                    Start(EScanState.eScanSeries, ParentID);
                    break;
                case "StopAcquiring":
                    Stop();
                    break;
                case "ToggleInSeriesPause":
                    // A pause is requested only while the series can take one; a requested or
                    // running pause is ended.
                    m_bPause = !m_bPause && (bool)m_Nodes.GetValue("Acquire/CanDoActivateInSeriesPause");
                    break;
            }
        }

        private void Start(EScanState Mode, int ParentID)
        {
            Stop();
            m_bStop = false;
            m_Thread = new Thread(delegate() { Run(Mode, ParentID); });
            m_Thread.IsBackground = true;
            m_Thread.Start();
        }

        private void Stop()
        {
            if (m_Thread != null)
            {
                m_bStop = true;
                m_Thread.Join();
                m_Thread = null;
            }
        }

        private void Run(EScanState Mode, int ParentID)
        {
            uint Width = (uint)m_Nodes.GetValue("Confocal/ScanningParameter/FormatX");
            uint Height = (uint)m_Nodes.GetValue("Confocal/ScanningParameter/FormatY");
            int Bits = (int)m_Nodes.GetValue("Confocal/ScanningParameter/Resolution");
            double Zoom = (double)m_Nodes.GetValue("Confocal/ScanningParameter/Zoom");
            Scanner Field = (Scanner)m_Server.Scanner;
            int Speed = (int)m_Nodes.GetValue("Confocal/ScanningParameter/Speed");
            uint Frames = (Mode == EScanState.eScanSeries) ? Math.Max(1u, (uint)m_Nodes.GetValue("Acquire/AcquireTStackInfo/RepeatCount")) : 1u;

            m_Nodes.SetValue("Acquire/AcquisitionState", (int)Mode);
            m_Server.RaiseScanState(Mode);
            try
            {
                DMImageDescription Desc = Description(Width, Height, Bits, Frames);
                DMImage Image = DMImage.CreateNewImage(string.Format("Series{0:000}", ++m_ImageCount), "",
                    Desc, Desc.RequiredMemorySize, ParentID);
                m_Nodes.SetValues(new string[] { "Acquire/ScanUpdate/CurrentDCImageID", "Acquire/ScanUpdate/FrameIterations" },
                                  new object[] { (uint)Image.ElementID, Frames });

                // A frame takes as long as its lines at the scan speed (lines per second).
                int FrameTime = (int)(1000.0 * Height / Math.Max(1, Speed));
                m_Nodes.SetValue("Acquire/CanDoActivateInSeriesPause", Frames > 1);
                for (uint Frame = 0; !m_bStop && (Mode == EScanState.eScanContinuous || Frame < Frames); ++Frame)
                {
                    InSeriesPause(Mode, Frame, FrameTime);
                    Thread.Sleep(FrameTime);
                    uint Slot = (Mode == EScanState.eScanContinuous) ? 0 : Frame;
                    Fill(Image, Width, Height, Bits, Slot, Frame, Zoom, Field.PanX, Field.PanY);
                    m_Nodes.SetValues(new string[] { "Acquire/ScanUpdate/CurrentFrameNr", "Acquire/FrameNumber" },
                                      new object[] { Frame + 1, (int)(Frame + 1) });
                    m_Server.RaiseFrameReady((int)Frame + 1);
                }
            }
            catch (DMException ex)
            {
                // The element could not take the image: the clients hear of it as the server's
                // error message.
                m_Server.SetLastError(ex.Message);
                m_Server.RaiseSyncServerEvent("<ServerError Command=\"AcquireControl\" Text=\"" + System.Security.SecurityElement.Escape(ex.Message) + "\"/>");
            }
            m_bPause = false;
            m_Nodes.SetValues(new string[] { "Acquire/CanDoActivateInSeriesPause", "Acquire/IsInSeriesPauseActive", "Acquire/IsInSeriesPauseAutoResumeRunning" }, new object[] { false, false, false });
            m_Nodes.SetValues(new string[] { "Acquire/AcquisitionState", "Acquire/AcquisitionFinishedCounter" },
                              new object[] { (int)EScanState.eScanIdle, (uint)m_Nodes.GetValue("Acquire/AcquisitionFinishedCounter") + 1 });
            m_Server.RaiseScanState(EScanState.eScanIdle);
        }

        /// <summary>
        /// Before each time point of a series: a pause requested during the time point before
        /// begins now (IsInSeriesPauseActive) and lasts until the client toggles it off or, when
        /// the pause resumes by itself (InScanPauseResumeMode 1), until this time point is due
        /// (IsInSeriesPauseAutoResumeRunning). The time point after this one is due an interval
        /// (at least a frame) later: NextPointOfTime, as a file time.
        /// </summary>
        private void InSeriesPause(EScanState Mode, uint Frame, int FrameTime)
        {
            if (Mode != EScanState.eScanSeries)
            {
                return;
            }
            if (Frame > 0 && m_bPause)
            {
                DateTime Due = DateTime.FromFileTime((long)(ulong)m_Nodes.GetValue("Acquire/NextPointOfTime"));
                m_Nodes.SetValues(new string[] { "Acquire/IsInSeriesPauseActive", "Acquire/IsInSeriesPauseAutoResumeRunning" }, new object[] { true, false });
                while (m_bPause && !m_bStop && ((int)m_Nodes.GetValue("Acquire/InScanPauseResumeMode") == 0 || DateTime.Now < Due))
                {
                    Thread.Sleep(20);
                }
                m_Nodes.SetValues(new string[] { "Acquire/IsInSeriesPauseActive", "Acquire/IsInSeriesPauseAutoResumeRunning" }, new object[] { false, m_bPause && !m_bStop });
                m_bPause = false;
            }
            double Interval = Math.Max(FrameTime, 1000 * (double)m_Nodes.GetValue("Acquire/AcquireTStackInfo/DelayTime"));
            m_Nodes.SetValue("Acquire/NextPointOfTime", (ulong)DateTime.Now.AddMilliseconds(Interval).ToFileTime());
        }

        /// <summary>
        /// One channel of Bits (8 bit in one byte, more in two), x fastest, then y, then the frames
        /// of a series.
        /// </summary>
        internal static DMImageDescription Description(uint Width, uint Height, int Bits, uint Frames)
        {
            ulong BytesPerPixel = (Bits > 8) ? 2ul : 1ul;
            DMImageDescription Desc = new DMImageDescription();
            Desc.AddDimDescription(Dimension(EDimIdentifier.eDim_x, Width, BytesPerPixel), true);
            Desc.AddDimDescription(Dimension(EDimIdentifier.eDim_y, Height, BytesPerPixel * Width), true);
            if (Frames > 1)
            {
                Desc.AddDimDescription(Dimension(EDimIdentifier.eDim_t, Frames, BytesPerPixel * Width * Height), true);
            }
            DMChannelDescription Channel = new DMChannelDescription();
            Channel.DataType = EDataType.eInteger;
            Channel.ChannelTag = EChannelTag.eChan_void;
            Channel.Resolution = (uint)Bits;
            Channel.NameOfMeasuredQuantity = "";
            Channel.Min = 0;
            Channel.Max = (1 << Bits) - 1;
            Channel.Unit = "";
            Channel.LUTName = "Gray";
            Channel.MemoryOffset = new DMMemoryIncrement(0, 0);
            Desc.AddChannelDescription(Channel, true);
            return Desc;
        }

        private static DMDimensionDescription Dimension(EDimIdentifier DimID, ulong Count, ulong BytesInc)
        {
            DMDimensionDescription Dim = new DMDimensionDescription();
            Dim.DimID = DimID;
            Dim.NumberOfElements = Count;
            Dim.Origin = 0;
            Dim.Length = Count - 1;
            Dim.Unit = "";
            Dim.MemoryIncrement = new DMMemoryIncrement(BytesInc, 0);
            return Dim;
        }

        /// <summary>
        /// Rings around the specimen's centre: their spacing is an eighth of the width times the
        /// zoom, so zooming in magnifies them, and each frame shifts them by an eighth of a ring.
        /// A field panned (PanX, PanY: in widths and heights of the field at zoom 1) shows them
        /// moved the other way.
        /// </summary>
        private static unsafe void Fill(DMImage Image, uint Width, uint Height, int Bits, uint Slot, uint Frame, double Zoom, double PanX, double PanY)
        {
            double Max = (1 << Bits) - 1;
            double Period = Width / 8.0 * Zoom;
            MemoryAccess Access = Image.GetMemory(true);
            try
            {
                byte* pFrame = (byte*)Access.GetMemoryPtr() + (ulong)Slot * Width * Height * ((Bits > 8) ? 2ul : 1ul);
                for (uint y = 0; y < Height; ++y)
                {
                    for (uint x = 0; x < Width; ++x)
                    {
                        double dx = x - (Width - 1) / 2.0 + PanX * Width * Zoom, dy = y - (Height - 1) / 2.0 + PanY * Height * Zoom;
                        double Phase = 2 * Math.PI * (Math.Sqrt(dx * dx + dy * dy) / Period - Frame / 8.0);
                        int Value = (int)Math.Round(Max * (0.5 + 0.5 * Math.Cos(Phase)));
                        if (Bits > 8)
                        {
                            ((ushort*)pFrame)[y * Width + x] = (ushort)Value;
                        }
                        else
                        {
                            pFrame[y * Width + x] = (byte)Value;
                        }
                    }
                }
            }
            finally
            {
                Access.Dispose();
            }
        }
    }
}
