/*
 * Extends an observer-enabled viewer display so that it follows live acquisition. Besides the
 * inherited observer, it keeps a second one registered on the scanner's in-frame position, channel
 * mask, live cycle and frame number, and on the display subject. The general handler applies
 * channel, scatterplot, colocalization, LUT and input-image changes gated by display flags, and it
 * reloads frames only when the scan is idle or the data source type value is 1. The scanner
 * handler renders the image progressively between the last rendered scan line and the current one,
 * using m_LastScanLine and m_LastFrameIndex, which persist between calls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;

using VelmeTro.General;

using SoftwarePatterns;
using TaldeVel;
using HWServerConnection;
using CommonDataStructures.LUTs;

using BRABETIX;


namespace LASLife.Viewer
{
    public class ViewerDisplayScanEnabled : ViewerDisplayObserverEnabled
    {
        #region fields

        private IObserver m_ScannerObserver;

        /// <summary>
        /// A value of 0 means no partial scan region is pending. A frame index of -1 marks that no
        /// frame has been rendered yet.
        /// </summary>
        private uint m_LastScanLine = 0;
        private int m_LastFrameIndex = -1;

        #endregion

        #region constructors

        /// <summary>
        /// Create a new scan enabled viewer
        /// </summary>
        /// <param name="displaySubject">the subject to be viewed</param>
        /// <param name="displayFlags">user defined flags</param>
        public ViewerDisplayScanEnabled(ViewerDisplay.SubjectNode displaySubject, EDisplayFlags displayFlags)
            : base(displaySubject, displayFlags)
        {
            m_ScannerObserver = SubjectManager.CreateObserver("ViewerDisplayScanEnabled");
            m_ScannerObserver.UpdateEvent += OnUpdateScannerObserver;
            m_ScannerObserver.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanUpdate.CurrentInFramePos);
            m_ScannerObserver.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanUpdate.CurrentChannelMask);
            m_ScannerObserver.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanUpdate.CurrentLiveCycle);
            m_ScannerObserver.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanUpdate.CurrentFrameNr);
            // The display subject is registered here too, so changes to its channel or image ID
            // reach the scanner handler and reset the progressive state.
            m_ScannerObserver.Register(m_DisplaySubject);

            if ((m_DisplayFlags & EDisplayFlags.eAllowQLUT) != 0)
            {
                ExternalLUT = LUTRepository.Instance.GetLUT(m_DisplaySubject.QLUT.Get());
            }
        }

        #endregion

        #region dispose

        protected override void Dispose(bool disposing)
        {
            if (m_ScannerObserver != null)
            {
                m_ScannerObserver.UpdateEvent -= OnUpdateScannerObserver;
                m_ScannerObserver.Dispose();
                m_ScannerObserver = null;
            }

            base.Dispose(disposing);
        }
 
        #endregion

#region eventhandlers

        /// <summary>
        /// Observer update: search for entry that was updated, make observer call
        /// </summary>
        protected override void OnUpdateObserver(object sender, EventArgs e)
        {
            bool needsInvalidate = false;
            // With active-channel updates allowed, both the display mask and the scatterplot mask
            // follow the subject. Otherwise only the scatterplot mask follows, and only if
            // scatterplot lookup is allowed. In every case the view is redrawn.
            if (m_Observer.HasEntryChanged(m_DisplaySubject.ActiveChannels))
            {
                needsInvalidate = true;
                if ((m_DisplayFlags & EDisplayFlags.eAllowActiveChannelUpdates) != 0)
                {
                    ChannelBitMask = m_DisplaySubject.ActiveChannels.Get();
                    ScatterplotChannelBitMask = ChannelBitMask;
                }
                else if ((m_DisplayFlags & EDisplayFlags.eAllowScatterplotLookup) != 0)
                {
                    ScatterplotChannelBitMask = m_DisplaySubject.ActiveChannels.Get();
                }
            }
            if (m_Observer.HasEntryChanged(m_DisplaySubject.ScatterplotMatrix) &&
                (m_DisplayFlags & EDisplayFlags.eAllowScatterplotLookup) != 0)
            {
                ScatterplotMatrix = m_DisplaySubject.ScatterplotMatrix.Get();
                needsInvalidate = true;
            }
            if (m_Observer.HasEntryChanged(m_DisplaySubject.ColocDisplayMode) &&
                (m_DisplayFlags & EDisplayFlags.eAllowScatterplotLookup) != 0)
            {
                ColocDisplayMode = m_DisplaySubject.ColocDisplayMode.Get();
                needsInvalidate = true;
            }
            // A new input image ID takes precedence; frame index or status changes in the same
            // notification are then not reloaded separately.
            if (m_Observer.HasEntryChanged(m_DisplaySubject.InputImageID))
            {
                needsInvalidate = true;
                UpdateInputImage();
            }
            else if ((EScanState)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanState.Get() == EScanState.eScanIdle ||
                HWServerConnection.ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentType.Value == 1)
            {
                // A frame reload happens on this path only while the scan is idle or the data
                // source type value is 1.
                if (m_Observer.HasEntryChanged(m_DisplaySubject.FrameIndex) ||
                    m_Observer.HasEntryChanged(m_DisplaySubject.InputImageStatus))
                {
                    needsInvalidate = true;
                    InputImage = m_FrameFilter.GetFrame(m_DisplaySubject.FrameIndex.Get());
                }
            }
            if ((m_DisplayFlags & EDisplayFlags.eAllowQLUT) != 0 &&
                m_Observer.HasEntryChanged(m_DisplaySubject.QLUT))
            {
                needsInvalidate = true;
                ExternalLUT = LUTRepository.Instance.GetLUT(m_DisplaySubject.QLUT.Get());
            }
            if (m_Observer.HasEntryChanged(m_DisplaySubject.LUTSettingsStatus))
            {
                // A changed LUT setting re-filters the current input image before the single
                // redraw at the end.
                RefilterInputImage();
                needsInvalidate = true;
            }

            // All the changes above are collected into one Invalidate and Update call.
            if (needsInvalidate)
            {
                Invalidate(false);
                Update();
            }
        }

        /// <summary>
        /// This counter is incremented and drawn only in debug mode.
        /// </summary>
        private int UpdateCount;
        private void OnUpdateScannerObserver(object sender, EventArgs e)
        {
            // Scanner notifications can still arrive after disposal; they are ignored at that
            // point.
            if (IsDisposed)
            {
                return;
            }
            try
            {
                bool needsInvalidate = false;
                bool needsBackgroundUpdate = false;
                bool usedLineScanner = false;

                if (m_ScannerObserver.HasEntryChanged(m_DisplaySubject.ActiveChannels) ||
                    m_ScannerObserver.HasEntryChanged(m_DisplaySubject.InputImageID))
                {
                    // A change of channels or image restarts progressive rendering from the first
                    // line and forces a frame switch.
                    m_LastScanLine = 0;
                    m_LastFrameIndex = -1;
                }

                bool currentInFramePosChanged = m_ScannerObserver.HasEntryChanged(
                    HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanUpdate.CurrentInFramePos);
                uint currentScanBitMask = HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanUpdate.CurrentChannelMask.Get();
                // Scanner data is used only if it shares a channel with this display. Example: a
                // scan mask of 0b0101 and a display mask of 0b0100 give 4, so it is used; a
                // display mask of 0b0010 gives 0.
                if ((currentScanBitMask & m_ChannelBitMask) != 0)
                {
                    if (m_ScannerObserver.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanUpdate.CurrentFrameNr))
                    {
                        usedLineScanner = true;
                        // A new frame number forces a full redraw only if the in-frame position
                        // did not change in the same notification.
                        needsInvalidate |= !currentInFramePosChanged;
                    }
                    if (m_ScannerObserver.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanUpdate.CurrentLiveCycle) ||
                        currentInFramePosChanged)
                    {
                        needsBackgroundUpdate = true;
                    }
                    if (m_ScannerObserver.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanUpdate.CurrentChannelMask))
                    {
                        // A channel mask change requests a full redraw only when no progressive
                        // update is pending; this assignment can also clear an earlier request.
                        needsInvalidate = !needsBackgroundUpdate;
                        usedLineScanner = true;
                    }
                }
                else if (m_LastScanLine > 0)
                {
                    // When the scanner has moved to other channels, the region left pending is
                    // rendered and the line counter is reset.
                    RenderOutputImageRegion(m_LastScanLine, 0);
                    m_LastScanLine = 0;
                }

                if (needsBackgroundUpdate)
                {
                    uint scanLine = HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanUpdate.CurrentInFramePos.Get();
                    if (m_FrameFilter.DownscalingFactor > 0)
                    {
                        // calculate absolute frame scanline, for downscaled frames, relative is not correct 
                        scanLine = (uint)((double)scanLine / m_FrameFilter.DownscalingFactor + 0.5);
                    }

                    // A progressive render happens only when no full redraw is coming.
                    if (!needsInvalidate)
                    { 
                        //No frame or channel switch
                        if (m_LastFrameIndex != m_DisplaySubject.FrameIndex.Get())
                        { //Frame switch happened
                            // Before switching frames, the rest of the previous frame's pending
                            // region is rendered.
                            if (m_LastScanLine > 0)
                            {
                                RenderOutputImageRegion(m_LastScanLine, 0);
                            }
                            m_LastScanLine = 0;
                            InputImage = m_FrameFilter.GetFrame(m_DisplaySubject.FrameIndex.Get());
                        }
                        m_LastFrameIndex = m_DisplaySubject.FrameIndex.Get();
                        // Only the band between the previously rendered line and the current scan
                        // line is rendered.
                        RenderOutputImageRegion(m_LastScanLine, scanLine);
                        if (DebugSwitches.bDebugMode)
                        {
                            Graphics myGraph = CreateGraphics();
                            Font uFont = FontHelper.GetUnivers57Font(8.0f, FontStyle.Regular);
                            LMSColor myColor = new LMSColor(Enabled);
                            UpdateCount++;
                            System.Drawing.StringFormat myStringFormat = new System.Drawing.StringFormat();
                            myStringFormat.LineAlignment = System.Drawing.StringAlignment.Center;
                            myStringFormat.Alignment = System.Drawing.StringAlignment.Center;
                            myStringFormat.Trimming = System.Drawing.StringTrimming.EllipsisWord;
                            myStringFormat.FormatFlags = System.Drawing.StringFormatFlags.LineLimit;
                            myGraph.DrawString(UpdateCount.ToString(), uFont, new SolidBrush(myColor.GetBlack()), new System.Drawing.Rectangle(0, 0, 100, 20), myStringFormat);
                            uFont.Dispose();
                            myGraph.Dispose();
                        }
                    }
                    // The line is stored in downscaled units, so the next call's band starts where
                    // this one ended.
                    m_LastScanLine = scanLine;

                    usedLineScanner = true;
                }
                if (usedLineScanner)
                {
                    // The input image is reloaded from the frame filter whenever scanner data was
                    // used in this call.
                    InputImage = m_FrameFilter.GetFrame(m_DisplaySubject.FrameIndex.Get()); 
                }

                if (needsInvalidate)
                {
                    Invalidate(false);
                    Update();
                }
            }
            catch (Exception ex)
            {
                // The exception is written to a DebugTracer and not rethrown.
                DebugTracer dt = new DebugTracer();
                dt.Write(ex);
                dt.Trace();
            }
        }
#endregion
    }
}
