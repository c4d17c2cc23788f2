/*
 * Computes stack profiles: for each selected ROI and channel it builds a graph of intensity
 * statistics along one chosen stack dimension (such as z, t, lambda, scan lines, logical T or
 * logical channel) over the input collection's images that have that dimension, with looped images
 * split into per-loop sub-images ordered by time stamp. Observer notifications drive it:
 * m_Observer_UpdateEvent decides whether Init must rebuild the image list and axis bookkeeping,
 * then PrepareCalculation builds or recycles per-ROI, per-channel holders and subscribes to the
 * quantification timer. The timer handler evaluates frames in small batches and keeps its place in
 * the m_CurrentCalcImage, m_CurrentImageFrame, m_CurrentGraphIndex and m_CurrentGlobalFrameCount
 * fields, so the next tick resumes where the last one stopped. The shared Axis_StackProfile grows
 * as each image is first entered, and SetMarker maps the viewer's position onto it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using CommonDataStructures;
using TaldeVel;
using SoftwarePatterns;
using VelmeTro.GUI;
using CommonDataStructures.ROIs;
using System.Drawing;
using CommonDataStructures.Attachments;

namespace Quantification
{
    #region CalculatorStackProfile
    /// <summary>
    /// Holds all calculation state between timer ticks, so an instance must stay alive and
    /// subscribed for a profile to finish; Dispose unsubscribes the timer and disposes the holders
    /// and the observer.
    /// </summary>
    public class CalculatorStackProfile : IDisposable
    {
        /// <summary>
        /// StackProfileGraphHolder objects, one per ROI per channel; PrepareCalculation replaces
        /// this list and disposes the holders it drops, so no other reference to a dropped holder
        /// should be kept.
        /// </summary>
        private ArrayList m_Data = new ArrayList();
        /// <summary>
        /// Images of the input collection that have at least two dimensions and the working
        /// dimension, in collection order; Init fills it and first sets m_CurrentImageIndex as a
        /// position in it.
        /// </summary>
        private readonly List<DCNode> m_ImageList = new List<DCNode>();
        /// <summary>
        /// One entry per image, or per loop of an image with a loop dimension, kept sorted by
        /// ascending time stamp by AddSubLoopImage; the timer walks it with m_CurrentCalcImage, so
        /// the axis is built in this order.
        /// </summary>
        private readonly List<SubLoopImageNode> m_SubLoopImageList = new List<SubLoopImageNode>();
        /// <summary>
        /// For each image appended to the axis, the axis index of its first entry, in append order;
        /// SetMarker adds the viewer's position to the entry at m_CurrentImageIndex.
        /// </summary>
        private readonly ArrayList m_ImageToAxisIndexList = new ArrayList();
        private CalculatorSourceData m_ResourceInfoData;
        private QuantificationResults m_Results;
        private IObserver m_Observer;
        private Axis_StackProfile m_Axis;
        /// <summary>
        /// ROI ID to ROI for the ROIs being profiled; key 0 with a null value stands for the whole
        /// image when no ROI qualifies.
        /// </summary>
        private Hashtable m_ROITable = new Hashtable();
        /// <summary>
        /// Highest channel count among the input images, or 1 in logical channel mode; it sizes
        /// m_ChannelList and the number of holders made per ROI.
        /// </summary>
        private int m_NumberOfChannels;
        private bool m_bTimerStarted;
        private SubjectEntryListHelper m_StatusImagesChangedHelper;
        private ITSubjectEntry<double> m_PositionMarkerAxisValue;
        private ITSubjectEntry<bool> m_PositionMarkerEnabled;
        private ITSubjectEntry<uint> m_PositionMarkerAxisIndex;
        private ITSubjectEntry<bool> m_PreventUpdate;
        /// <summary>
        /// Set when an update found PreventUpdate true and stopped the timer, so that a later
        /// update with PreventUpdate false restarts it.
        /// </summary>
        private bool m_TimerWasPrevented;
        private ITSubjectEntry<EStackProfileDimIdentifier> m_WorkingStackDimension;
        /// <summary>
        /// Indexed by channel number; each table maps ROI ID to a holder that must be
        /// (re)calculated. Holders whose graphs are still valid are left out, so the timer never
        /// touches them.
        /// </summary>
        private Hashtable[] m_ChannelList;
        /// <summary>
        /// Index into m_SubLoopImageList of the sub-image being evaluated; it persists across
        /// ticks.
        /// </summary>
        private uint m_CurrentCalcImage;
        /// <summary>
        /// Position along the working dimension inside the current sub-image; reset to 0 when that
        /// sub-image is finished.
        /// </summary>
        private uint m_CurrentImageFrame;
        /// <summary>
        /// Index in each graph where the next value is written; it is not advanced for frames in
        /// which every channel is masked out.
        /// </summary>
        private uint m_CurrentGraphIndex;
        /// <summary>
        /// Frames passed so far across all sub-images, skipped frames included; calculation stops
        /// once it reaches m_MaxNumberOfAxisEntries, and it is stored as the axis index of each
        /// value.
        /// </summary>
        private uint m_CurrentGlobalFrameCount;
        private DMImage m_ShadingMatrix;
        private DMImage m_MostChannelsImage;
        /// <summary>
        /// Chooses seconds from time stamps or 1-based frame numbers for the logical T axis; Init
        /// clears it when any image has too few time stamps.
        /// </summary>
        private bool m_bLogicalTUsesTimeStamps = true;
        /// <summary>
        /// Axis position for scan-line mode, where one frame produces several axis entries;
        /// SampleRange places values at this position plus the line index.
        /// </summary>
        private uint m_currentAxisPos;
        /// <summary>
        /// Expected total of axis entries, summed over all images in Init; also copied to
        /// m_Axis.ExpectedCount.
        /// </summary>
        private uint m_MaxNumberOfAxisEntries;
        /// <summary>
        /// Memory lock on the image being evaluated; it is held between ticks while an image is
        /// only partly done and released by ResetTimer.
        /// </summary>
        private MemoryLock m_MemLock;
        /// <summary>
        /// Reference time for time axes: the collection's time stamp if it has one, otherwise the
        /// first time stamp met while building the axis. All time values are seconds since this
        /// point.
        /// </summary>
        private bool m_bFirstTimeStampFound;
        private DateTime m_FirstTimeStamp = DateTime.Now;
        /// <summary>
        /// Viewer's position along the working dimension, set by CheckDimsChanged; -1 when the
        /// shown image lacks that dimension.
        /// </summary>
        private int m_CurrentViewerIndex = -1;
        /// <summary>
        /// Which image the viewer shows; SetMarker uses it to pick an entry of
        /// m_ImageToAxisIndexList.
        /// </summary>
        private int m_CurrentImageIndex = -1;
        private string m_ChannelUnit = "";
        /// <summary>
        /// Last time value written to the axis; when a later image has no usable T time stamps its
        /// times continue from here.
        /// </summary>
        private double m_LastTime;
        /// <summary>
        /// Offset subtracted from scan-line times on a shared multi-image axis, so the first line
        /// of the first line-scan image sits at 0 and later line-scan images keep the same shift.
        /// </summary>
        private double m_FirstXTOffset;
        /// <summary>
        /// Viewer positions for each dimension above the image plane except the working one, keyed
        /// by dimension ID; the timer uses them to pick which slice to profile, and a change here
        /// forces a full recalculation.
        /// </summary>
        private Hashtable m_OtherStackPositions = new Hashtable();

        /// <summary>
        /// Only registers the observer for the entries that drive the calculation; nothing is
        /// computed until one of them changes and m_Observer_UpdateEvent runs. The shading matrix
        /// and calculation-enabled entries are optional and watched only when present.
        /// </summary>
        public CalculatorStackProfile(CalculatorSourceData ResourceInfoData, QuantificationResults Results, ITSubjectEntry<EStackProfileDimIdentifier> WorkingStackDimension)
        {
            m_Results = Results;
            m_ResourceInfoData = ResourceInfoData;
            m_WorkingStackDimension = WorkingStackDimension;
            // The observer is named after the runtime type, and every registered entry reports to
            // the single UpdateEvent handler attached below.
            m_Observer = SubjectManager.CreateObserver(GetType().ToString());
            m_Observer.Register(m_ResourceInfoData.ViewerCurrentImage);
            m_Observer.Register(m_ResourceInfoData.ViewerInputElementID);
            m_StatusImagesChangedHelper = new SubjectEntryListHelper(m_Observer);

            if (m_ResourceInfoData.ShadingMatrixID != null)
                m_Observer.Register(m_ResourceInfoData.ShadingMatrixID);

            m_Observer.Register(m_ResourceInfoData.ViewerDimPositions);
            m_Observer.Register(m_ResourceInfoData.ROISetEntry);
            m_Observer.Register(m_WorkingStackDimension);
            m_Observer.UpdateEvent += new ObserverUpdateHandler(m_Observer_UpdateEvent);


            if (m_ResourceInfoData.CalculationEnabledEntry != null)
                m_Observer.Register(m_ResourceInfoData.CalculationEnabledEntry);


        }

        /// <summary>
        /// These three entries are only stored here; SetMarker publishes the marker through
        /// QuanificationLogic.Instance.StackProfileResults, not through them.
        /// </summary>
        public ITSubjectEntry<double> PositionMarkerAxisValue
        {
            get { return m_PositionMarkerAxisValue; }
            set
            {
                m_PositionMarkerAxisValue = value;

            }
        }

        public ITSubjectEntry<bool> PositionMarkerEnabled
        {
            get { return m_PositionMarkerEnabled; }
            set
            {
                m_PositionMarkerEnabled = value;

            }
        }

        public ITSubjectEntry<uint> PositionMarkerAxisIndex
        {
            get { return m_PositionMarkerAxisIndex; }
            set
            {
                m_PositionMarkerAxisIndex = value;
            }
        }

        /// <summary>
        /// While this entry reads true, each update stops the timer; when it returns to false, the
        /// next update restarts it and the interrupted run continues.
        /// </summary>
        public ITSubjectEntry<bool> PreventUpdate
        {
            get { return m_PreventUpdate; }
            set
            {
                // The old entry is unregistered first so its changes no longer raise update
                // events; only the current entry stays on the observer.
                if (null != m_Observer && null != m_PreventUpdate)
                    m_Observer.UnRegister(m_PreventUpdate);
                m_PreventUpdate = value;
                if (null != m_Observer && null != m_PreventUpdate)
                    m_Observer.Register(m_PreventUpdate);
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Stops the timer before clearing the lists so a later tick cannot read them; afterwards
        /// the instance holds no observer and no results.
        /// </summary>
        public void Dispose()
        {
            m_Results = null;
            ResetTimer();
            m_SubLoopImageList.Clear();
            m_ImageList.Clear();
            m_MostChannelsImage = null;

            foreach (StackProfileGraphHolder holder in m_Data)
                (holder as StackProfileGraphHolder).Dispose();
            m_Data.Clear();
            m_NumberOfChannels = 0;
            m_ChannelUnit = "";
            if (m_Observer != null)
                m_Observer.Dispose();
            m_Observer = null;
        }

        #endregion

        /// <summary>
        /// Subscribes the tick handler at most once; a second subscription would make each timer
        /// event run the handler twice over the same progress fields.
        /// </summary>
        private void SetTimer()
        {
            if (!m_bTimerStarted)
                PostMessage_QuantificationTimer.GetHandler().Event += new PostMessageChangeHandler(OnQunatificationTimer);

            m_bTimerStarted = true;
        }

        private void ResetTimer()
        {
            // The lock on the last image is released. The lock is taken again at the start of the
            // next batch.
            if (m_MemLock != null)
                m_MemLock.Dispose();
            m_MemLock = null;
            // Removing a new delegate instance works because delegates compare equal by target and
            // method; the flag keeps an unsubscribe from running when nothing was subscribed.
            if (m_bTimerStarted)
                PostMessage_QuantificationTimer.GetHandler().Event -= new PostMessageChangeHandler(OnQunatificationTimer);

            m_bTimerStarted = false;
        }

        /// <summary>
        /// Tells whether an image can be profiled along dimID. Logical channel needs any channel,
        /// logical T at least two dimensions, and scan lines need dimension 1 to be the line-scan
        /// dimension. Any other dimension must exist but must not be one of the plane dimensions at
        /// index 0 or 1; for example z at index 1 of an XZ image gives false. A missing t still
        /// gives true, matching the one-frame T that GetDimDescription builds.
        /// </summary>
        private bool HasDescriptionDimension(DMImageDescription Desc, EStackProfileDimIdentifier dimID)
        {
            if (dimID == EStackProfileDimIdentifier.eDim_LogicalChannel)
            {
                if (Desc.NumberOfChannels > 0)
                    return true;
                return false;
            }
            else
                if (dimID == EStackProfileDimIdentifier.eDim_LogicalT)
                {
                    if (Desc.NumberOfDimensions > 1)
                        return true;
                    else
                        return false;
                }
                else
                {

                    if (dimID == EStackProfileDimIdentifier.eDim_lines)
                    {
                        return (Desc.GetDimDescription(1).DimID == EDimIdentifier.DimLinescan);
                    }


                    // The code treats stack identifiers and EDimIdentifier values as the same
                    // numbers, here and in the index comparison below.
                    if (Desc.HasDimension((EDimIdentifier)dimID))
                    {
                        for (int i = 0; i < 2; ++i)
                        {
                            if ((int)Desc.GetDimDescription(i).DimID == (int)dimID)
                                return false;
                        }
                        return true;
                    }
                    if (dimID == EStackProfileDimIdentifier.eDim_t)
                        return true;
                }
            return false;
        }

        /// <summary>
        /// Returns the dimension the timer steps along, with NumberOfElements as the step count and
        /// MemoryIncrement.BytesInc as the step size. Channels, a missing t and missing scan lines
        /// are synthesised; other dimensions are cloned from the image description so callers may
        /// change the copy.
        /// </summary>
        private DMDimensionDescription GetDimDescription(DMImageDescription Desc, EStackProfileDimIdentifier dimID)
        {

            if (dimID == EStackProfileDimIdentifier.eDim_LogicalChannel)
            {
                if (Desc.NumberOfChannels > 0)
                {
                    // Starts as a single element: unless the channels form equal-stride blocks,
                    // the logical channel profile has one step.
                    DMDimensionDescription dmChan = new DMDimensionDescription();
                    dmChan.DimID = EDimIdentifier.DimChannels;
                    dmChan.Length = 0;
                    dmChan.NumberOfElements = 1;
                    dmChan.Origin = 1;
                    dmChan.MemoryIncrement = new DMMemoryIncrement(0, 0);
                    dmChan.MemoryIncrement.BitInc = 0;

                    // Channels count as blocks when channel 0 starts at byte 0, no channel has a
                    // bit offset, and each neighbouring pair differs by the same non-negative byte
                    // stride. Example: offsets 0, 4096, 8192 give chanInc 4096 and three elements;
                    // offsets 0, 4096, 12288 break on the third channel and keep one element.
                    bool blkChannels = true;
                    int chanInc = 0;
                    for (int i = 1; i < Desc.NumberOfChannels; ++i)
                    {
                        DMChannelDescription previousChannel = Desc.GetChannelDescription(i - 1);
                        DMChannelDescription currentChannel = Desc.GetChannelDescription(i);

                        if (currentChannel.MemoryOffset.BitInc != 0)
                            blkChannels = false;

                        if (i == 1)
                        {
                            if (previousChannel.MemoryOffset.BitInc > 0 || previousChannel.MemoryOffset.BytesInc > 0)
                                blkChannels = false;
                            chanInc = (int)currentChannel.MemoryOffset.BytesInc - (int)previousChannel.MemoryOffset.BytesInc;
                            if (chanInc < 0)
                                blkChannels = false;
                        }
                        else
                        {

                            int chanIncT = ((int)currentChannel.MemoryOffset.BytesInc) - ((int)previousChannel.MemoryOffset.BytesInc);
                            if (chanInc != chanIncT)
                                blkChannels = false;
                        }
                        if (!blkChannels)
                            break;
                    }
                    if (blkChannels)
                    {
                        dmChan.NumberOfElements = (ulong)Desc.NumberOfChannels;
                        dmChan.MemoryIncrement.BytesInc = (ulong)chanInc;
                    }
                    return dmChan;
                }

                throw new Exception("Stack Profile: No channel");

            }
            else
            {
                if (dimID == EStackProfileDimIdentifier.eDim_t && !Desc.HasDimension((EDimIdentifier)dimID))
                {
                    // An image without t is treated as a single time point: one element with zero
                    // length and zero stride, so the timer evaluates one frame and, for a lone
                    // image, AddImageToAxis numbers the axis because Length is 0.
                    DMDimensionDescription dmT = new DMDimensionDescription();
                    dmT.DimID = EDimIdentifier.DimT;
                    dmT.Length = 0;
                    dmT.NumberOfElements = 1;
                    dmT.Origin = 0;
                    dmT.MemoryIncrement = new DMMemoryIncrement(0, 0);
                    dmT.MemoryIncrement.BitInc = 0;
                    return dmT;

                }
                else
                {
                    if (dimID == EStackProfileDimIdentifier.eDim_lines)
                    {
                        if (Desc.HasDimension((EDimIdentifier)EStackProfileDimIdentifier.eDim_lines))
                        {
                            return Desc.GetDimDescription(EDimIdentifier.DimLinescan);
                        }
                        else
                            if (!Desc.HasDimension((EDimIdentifier)dimID))
                            {
                                // Without a line-scan dimension a single dummy line of length 1 is
                                // returned, so such an image yields one step.
                                DMDimensionDescription dmy = new DMDimensionDescription();
                                dmy.DimID = EDimIdentifier.DimLinescan;
                                dmy.Length = 1;
                                dmy.NumberOfElements = 1;
                                dmy.Origin = 0;
                                dmy.MemoryIncrement = new DMMemoryIncrement(0, 0);
                                dmy.MemoryIncrement.BitInc = 0;
                                return dmy;
                            }
                    }
                }

            }
            // default implementation
            DMDimensionDescription desc = Desc.GetDimDescription((EDimIdentifier)dimID);
            // Cloned so callers such as AddImageToAxis and Init can relabel DimID without altering
            // the image's description.
            return (DMDimensionDescription)desc.Clone();
        }

        /// <summary>
        /// Static so it can run on any holder: the graph's own analysis gives mean, pixel count and
        /// pixel sum in the holder's intensity unit, GraphAnalyse gives positions and spread in
        /// axis or graph units, and TriggerChange publishes the filled table.
        /// </summary>
        internal static void AnalyseGraph(StackProfileGraphHolder Holder)
        {
            StackProfileAnalyseResult res = Holder.Graph.Analyse();
            Holder.Table.MeanValue.SetDouble(res.MeanValue, Holder.IntensityUnit);
            Holder.Table.PixelCount.Set((int)res.PixelCount);
            Holder.Table.PixelSum.SetDouble(res.PixelSum, Holder.IntensityUnit);

            GraphAnalyse Analyser = new GraphAnalyse(Holder.Graph);
            Holder.Table.PhysicalLength.SetDouble(Analyser.PhysicalLength, Holder.Graph.Axis.Unit);
            // The frame count is the number of graph points GraphAnalyse reports, not the length
            // of the axis.
            Holder.Table.NumberOfFrames.Set((int)Analyser.NumberOfPixels);
            Holder.Table.MinAmplitude.SetDouble(Analyser.MinAmplitude, Holder.Graph.Unit);
            Holder.Table.MaxAmplitude.SetDouble(Analyser.MaxAmplitude, Holder.Graph.Unit);
            Holder.Table.PosMin.SetDouble(Analyser.PosMin, Holder.Graph.Axis.Unit);
            Holder.Table.PosMax.SetDouble(Analyser.PosMax, Holder.Graph.Axis.Unit);
            Holder.Table.CenterOfMassPos.SetDouble(Analyser.CenterOfMassPos, Holder.Graph.Axis.Unit);
            Holder.Table.Variance.SetDouble(Analyser.Variance, Holder.Graph.Unit);
            Holder.Table.Average_Deviation.SetDouble(Analyser.Average_Deviation, Holder.Graph.Unit);
            Holder.Table.Standard_Deviation.SetDouble(Analyser.Standard_Deviation, Holder.Graph.Unit);
            Holder.TriggerChange();

        }

        /// <summary>
        /// Only holders touched in the current batch are passed in, so untouched tables keep their
        /// earlier statistics.
        /// </summary>
        private void AnalyseGraphs(List<StackProfileGraphHolder> HolderList)
        {
            foreach (StackProfileGraphHolder holder in HolderList)
            {
                AnalyseGraph(holder);
            }
        }

        /// <summary>
        /// Timer handler that does the work in batches. Each tick rebuilds the ROI evaluators,
        /// walks sub-images from m_CurrentCalcImage and frames from m_CurrentImageFrame, evaluates
        /// each pending holder in m_ChannelList per frame, and returns early once more than
        /// StartTimerCounterMax frames were evaluated, leaving the timer subscribed so the next
        /// tick resumes. When all sub-images are done or the expected entry count is reached, it
        /// records ROI states, analyses the touched graphs and unsubscribes.
        /// </summary>
        private unsafe void OnQunatificationTimer(object source, PostMessageArgs Args)
        {


            try
            {

                if (null == m_Axis) return;

                // m_ChannelList is sized by PrepareCalculation; if Init or Reset changed the
                // channel count since then, this tick does nothing and the timer stays subscribed.
                if (m_ChannelList.Length != m_NumberOfChannels) return;
                uint MaxNumberOfAxisEntries = m_MaxNumberOfAxisEntries;

                uint StartTimerCounter = 0;
                // Batch size grows with progress: up to 16 frames per tick before 100 global
                // frames and 46 after, because the check below lets StartTimerCounterMax plus one
                // frames through.
                uint StartTimerCounterMax = (uint)(m_CurrentGlobalFrameCount < 100 ? 15 : 45);
                // At the very start of a run the first batch is limited to 6 frames and the
                // line-mode axis position restarts at 0.
                if (this.m_CurrentCalcImage == 0 && this.m_CurrentImageFrame == 0)
                {
                    StartTimerCounterMax = 5;
                    this.m_currentAxisPos = 0;
                }
                List<StackProfileGraphHolder> AnalysingGraphList = new List<StackProfileGraphHolder>();

                // One evaluator per ROI key, reused for every frame and channel of this tick; only
                // InputImage and ChannelNumber change between uses.
                Hashtable ROIEvaluatorTable = new Hashtable();

                foreach (DictionaryEntry entry in m_ROITable)
                {
                    ROIEvaluator ev = new ROIEvaluator();
                    ev.ROI = entry.Value as ROI;
                    ev.ShadingMatrix = m_ShadingMatrix;
                    ROIEvaluatorTable.Add(entry.Key, ev);
                }

                while (m_CurrentCalcImage < m_SubLoopImageList.Count)
                {
                    // Stops at the total Init computed, even when sub-images remain.
                    if (m_CurrentGlobalFrameCount >= MaxNumberOfAxisEntries)
                        break;


                    SubLoopImageNode SLIN = m_SubLoopImageList[(int)m_CurrentCalcImage];

                    DMObject Elem = null;
                    // An element that cannot be fetched is skipped like a non-image element;
                    // m_CurrentCalcImage still advances past it.
                    try
                    {
                        Elem = DataContainerClient.Instance().GetFactory().GetElement(SLIN.Node.ElementID);
                    }
                    catch (Exception)
                    { }
                    if (Elem != null)
                    {
                        DMImage Img = Elem as DMImage;
                        if (Img != null)
                        {
                            //lock memory (the previous batch's lock is released first)
                            if (m_MemLock != null)
                                m_MemLock.Dispose();
                            // The lock is taken again each time this image is entered, including
                            // when a tick resumes in the middle of it.
                            m_MemLock = Img.LockMemory(false);

                            // The attachment, when present, names a frame window (StartPos and
                            // NumberOfFrames, relative to this image) and a ChannelMask of
                            // channels left unevaluated inside it.
                            DoNotEvaluateAttachment DNE_Att = new DoNotEvaluateAttachment();
                            bool hasAttachment = Img.GetAttachment(DNE_Att);
                            EStackProfileDimIdentifier ID_t = (EStackProfileDimIdentifier)m_WorkingStackDimension.Get();
                            // The axis is extended only when an image is first entered and only if
                            // it does not already reach this far, so rerunning after an ROI change
                            // reuses the existing axis. Line mode compares against
                            // m_currentAxisPos because one frame spans several axis entries there.
                            if (this.m_CurrentImageFrame == 0)
                            {
                                bool addImageToAxis = true;
                                if (ID_t == EStackProfileDimIdentifier.eDim_lines)
                                {
                                    addImageToAxis = m_Axis.Count <= this.m_currentAxisPos;
                                }
                                else
                                    addImageToAxis = m_Axis.Count <= this.m_CurrentGlobalFrameCount;
                                if (addImageToAxis)
                                    AddImageToAxis(Img, SLIN.LoopNr);
                            }

                            DMImageDescription Desc = Img.GetImageDescription();
                            DMImageDescription SliceDesc = (DMImageDescription)Desc.Clone();

                            ulong SliceOffset = 0;
                            // For a loop sub-image the loop dimension is dropped and the slice
                            // starts LoopNr loop strides in; for example a loop BytesInc of
                            // 1048576 and LoopNr 2 give SliceOffset 2097152.
                            if (SLIN.LoopNr >= 0)
                            {
                                SliceDesc.RemoveDimDescription(EDimIdentifier.DimLoop);

                                DMDimensionDescription LoopDesc = Desc.GetDimDescription(EDimIdentifier.DimLoop);
                                SliceOffset = LoopDesc.MemoryIncrement.BytesInc * (ulong)SLIN.LoopNr;
                            }


                            IImage Slice = Img.GetSubImage(SliceOffset, SliceDesc);

                            ulong dimCount = 0;
                            ulong dimMemInc = 0;
                            DMDimensionDescription ChangingDim = null;
                            // Logical T steps over each combination of the dimensions above the
                            // plane, so its count is their product and its offset is recomputed
                            // per frame; other modes step along one dimension with a fixed stride.
                            if (ID_t == EStackProfileDimIdentifier.eDim_LogicalT)
                                dimCount = GetFrameNumer(SliceDesc);
                            else
                            {
                                if (HasDescriptionDimension(SliceDesc, ID_t))
                                    ChangingDim = GetDimDescription(SliceDesc, ID_t);

                                // If this image lacks the working dimension the whole run ends
                                // here: the timer is unsubscribed and the remaining sub-images
                                // stay unevaluated.
                                if (ChangingDim == null)
                                {
                                    ResetTimer();
                                    AnalyseGraphs(AnalysingGraphList);
                                    return;
                                }


                                dimCount = ChangingDim.NumberOfElements;
                                dimMemInc = ChangingDim.MemoryIncrement.BytesInc;
                            }
                            // Each frame is viewed as just the two plane dimensions; in logical
                            // channel mode also just the first channel, so a step along the
                            // channel block picks one channel's plane.
                            DMImageDescription SubImageDescription = Slice.GetImageDescription();
                            SubImageDescription.RemoveAllDimDescriptions();
                            SubImageDescription.AddDimDescription(SliceDesc.GetDimDescription(0), false);
                            SubImageDescription.AddDimDescription(SliceDesc.GetDimDescription(1), false);

                            if (ID_t == EStackProfileDimIdentifier.eDim_LogicalChannel)
                            {
                                SubImageDescription.RemoveAllChannelDescriptions();
                                SubImageDescription.AddChannelDescription(SliceDesc.GetChannelDescription(0), false);
                            }


                            // Starting at stride times the current frame lets a resumed tick
                            // continue in the middle of an image.
                            ulong SubImageOffset = 0;

                            if (ChangingDim != null)
                                SubImageOffset = dimMemInc * this.m_CurrentImageFrame;

                            // For modes with a single stepping dimension, the other stack
                            // dimensions are fixed at the viewer's position, clamped to their last
                            // element. Example: working dimension z and viewer at t 7 in an image
                            // with 5 time points give pos 4, adding 4 times the t stride.
                            if (ID_t != EStackProfileDimIdentifier.eDim_lines && ID_t != EStackProfileDimIdentifier.eDim_LogicalT)
                                foreach (DictionaryEntry entry in m_OtherStackPositions)
                                {
                                    EStackProfileDimIdentifier dim = (EStackProfileDimIdentifier)entry.Key;
                                    ulong pos = (ulong)(int)entry.Value;

                                    if (HasDescriptionDimension(SliceDesc, dim))
                                    {
                                        DMDimensionDescription other = GetDimDescription(SliceDesc, dim);

                                        if (pos >= other.NumberOfElements)
                                            pos = other.NumberOfElements - 1;

                                        SubImageOffset += other.MemoryIncrement.BytesInc * pos;
                                    }

                                }

                            while (this.m_CurrentImageFrame < dimCount)
                            {
                                if (ID_t == EStackProfileDimIdentifier.eDim_LogicalT)
                                {
                                    // Logical T decomposes the frame index into positions in all
                                    // higher dimensions and uses the resulting offset directly.
                                    SubImageOffset = CalculateFrameOffset(SliceDesc, this.m_CurrentImageFrame);
                                }



                                // Bits of channels to skip for this frame; only t mode reads the
                                // attachment here, while line mode hands it to SampleRange.
                                uint ChannelMask = 0;
                                if (ID_t == EStackProfileDimIdentifier.eDim_t
                                    && hasAttachment && DNE_Att.StartPos <= this.m_CurrentImageFrame)
                                {

                                    int rel = (int)this.m_CurrentImageFrame - DNE_Att.StartPos;
                                    // A zero-length window marks a pause on the axis:
                                    // ExtraPauseIndex is set to the previous global frame, for
                                    // example 24 when this frame is global frame 25.
                                    if (rel == 0 && DNE_Att.NumberOfFrames == 0)//T-Spot breakpoint
                                    {
                                        this.m_Axis.ExtraPauseIndex = (int)this.m_CurrentGlobalFrameCount - 1;//if no frame interval, get 1 pause                                      
                                        
                                    }

                                    if (rel < DNE_Att.NumberOfFrames)
                                    {

                                        ChannelMask = DNE_Att.ChannelMask;

                                        // A mask covering every channel, e.g. 7 for three
                                        // channels. If the attachment masks all of them, the frame
                                        // is skipped outright: offset and global count advance,
                                        // but the graph index and batch counter do not, so no
                                        // graph point is made for it.
                                        uint mask = ((uint)1 << SliceDesc.NumberOfChannels) - 1;
                                        if ((mask & ChannelMask) == mask)
                                        {
                                            SubImageOffset += dimMemInc;
                                            m_CurrentGlobalFrameCount++;
                                            this.m_CurrentImageFrame++;
                                            continue;
                                        }
                                    }
                                }
                                // Batch limit reached: publish what was computed and return with
                                // the timer, memory lock and progress fields kept, so the next
                                // tick continues at this frame.
                                if (StartTimerCounter > StartTimerCounterMax)
                                {
                                    AnalyseGraphs(AnalysingGraphList);
                                    SubjectManager.Update();
                                    return;
                                }

                                if (m_CurrentGlobalFrameCount >= MaxNumberOfAxisEntries)
                                    break;


                                IImage InputImage = Slice.GetSubImage(SubImageOffset, SubImageDescription);

                                foreach (DictionaryEntry entry in m_ROITable)
                                {
                                    ROIEvaluator ev = (ROIEvaluator)ROIEvaluatorTable[entry.Key];
                                    ev.InputImage = InputImage;
                                    ulong RoiID = (ulong)entry.Key;

                                    // The ROI's status is stored with each value and compared with
                                    // what the graph holds at this index, so frames already
                                    // computed under the same ROI state are skipped. The
                                    // whole-image case uses state 1 and also shrinks the batch: 2
                                    // frames per tick for the first 5 global frames, then 6 or 21.
                                    ulong roiLastState=1;
                                    if (ev.ROI != null)
                                        roiLastState =ev.ROI.SubjectEntry.Status;
                                    else
                                    {
                                        if (this.m_CurrentGlobalFrameCount < 5)
                                            StartTimerCounterMax = 1;
                                        else
                                            StartTimerCounterMax = (uint)(m_CurrentGlobalFrameCount < 100 ? 5 : 20);
                                    }

                                    // In logical channel mode the channel is the stepping
                                    // dimension, so each frame holds one channel.
                                    int numChannel = 1;
                                    if (ID_t != EStackProfileDimIdentifier.eDim_LogicalChannel)
                                        numChannel = SliceDesc.NumberOfChannels;
                                    for (uint ChNo = 0; ChNo < numChannel; ChNo++)
                                    {
                                        // A channel is evaluated when it is not masked and has a
                                        // holder for this ROI awaiting recalculation.
                                        if (((int)ChannelMask & (1 << (int)ChNo)) == 0 &&
                                          null != m_ChannelList[ChNo] && m_ChannelList[ChNo].Contains(RoiID))
                                        {

                                            ev.ChannelNumber = ChNo;
                                            StackProfileGraphHolder SPGH = (StackProfileGraphHolder)m_ChannelList[ChNo][RoiID];

                                            if (SPGH.Graph.Get(this.m_CurrentGraphIndex).LastROIState != roiLastState)
                                            {
                                                if (ID_t != EStackProfileDimIdentifier.eDim_lines)
                                                {
                                                    // For ROI types with the 64 bit set the evaluator's
                                                    // ROI is cleared, so statistics cover the whole
                                                    // plane; the evaluator keeps the null ROI for the
                                                    // rest of this tick, so later frames use state 1 and
                                                    // the whole-image batch sizes.
                                                    if (ev.ROI != null && (uint)((int)ev.ROI.ROIType & 64) > 0)
                                                    {
                                                        ev.ROI = null;
                                                        //evaluate all possible values for linescan roi
                                                    }

                                                    ROIStatistics Statistics = ev.GetStatistics();
                                                    StackProfileValue Value = new StackProfileValue();
                                                    // The value is tagged with the global frame count as
                                                    // its axis index; an existing point at this graph
                                                    // index is overwritten on recalculation, otherwise a
                                                    // new point is appended.
                                                    Value.Set(m_CurrentGlobalFrameCount, roiLastState, Statistics);

                                                    if (this.m_CurrentGraphIndex < SPGH.Graph.Count)
                                                        SPGH.Graph.Set(Value, this.m_CurrentGraphIndex);
                                                    else
                                                        SPGH.Graph.Add(Value);
                                                }
                                                else if (ID_t == EStackProfileDimIdentifier.eDim_lines)
                                                {
                                                    // Line mode adds one value per scan line. The
                                                    // attachment reaches only the first SampleRange call
                                                    // for this image, since DNE_Att is then cleared for
                                                    // the remaining channels, ROIs and frames.
                                                    SampleRange(SPGH.Graph, ev.InputImage, ev.ROI, ChNo, DNE_Att);
                                                    DNE_Att = null;

                                                }

                                                SPGH.IntensityUnit = InputImage.GetImageDescription().GetChannelDescription((int)ChNo).Unit;

                                                if (!AnalysingGraphList.Contains(SPGH))
                                                    AnalysingGraphList.Add(SPGH);
                                            }//end of if hasBeenChanged
                                        }
                                    }//end of for all channels
                                }//end of foreach ROI

                                // Advance to the next frame; in line mode the axis position moves
                                // by the T length of the plane, matching the lines times T entries
                                // AddImageToAxis added.
                                SubImageOffset += dimMemInc;
                                m_CurrentGlobalFrameCount++;
                                this.m_CurrentGraphIndex++;
                                if (ID_t == EStackProfileDimIdentifier.eDim_lines && InputImage.GetImageDescription().HasDimension(EDimIdentifier.DimT))
                                    this.m_currentAxisPos += (uint)InputImage.GetImageDescription().GetDimDescription(EDimIdentifier.DimT).NumberOfElements;
                                StartTimerCounter++;

                                this.m_CurrentImageFrame++;
                            }//end of frames

                            // The next sub-image starts at its first frame.
                            this.m_CurrentImageFrame = 0;
                        }//end of if Img!=null
                    }
                    this.m_CurrentCalcImage++;
                }//end of sub loop images

                // When the walk ends, each recalculated holder remembers the ROI status it was
                // computed for, letting PrepareCalculation recycle holders whose ROI has not
                // changed since.
                for (uint channel = (uint)0; channel < m_NumberOfChannels; channel++)
                {
                    if (null != m_ChannelList && null != m_ChannelList[channel])
                    {
                        foreach (StackProfileGraphHolder SPGH in m_ChannelList[channel].Values)
                        {


                            // The whole-image entry maps to null, so its holders get state 1,
                            // matching what the timer stores in their values.
                            ROI r = (ROI)m_ROITable[SPGH.ROIID];
                            if (null != r)
                                SPGH.LastROIState = r.SubjectEntry.Status;
                            else
                                SPGH.LastROIState = 1;
                        }

                    }
                }

                // Publish the final statistics, unsubscribe and release the memory lock.
                AnalyseGraphs(AnalysingGraphList);
                ResetTimer();
                SubjectManager.Update();
            }
            catch (Exception ex)
            {
                DebugTracer Tracer = new DebugTracer();
                Tracer.Write(ex);
                Tracer.Trace();

                Reset();
                RALVONOMessageBox.Show("Error during calculation of stack profile.\r\nDetails:" + ex.Message, "LAS AF");
            }
        }

        public QuantificationResults Results
        {
            get { return m_Results; }
        }

        /// <summary>
        /// Number of frames above the image plane: the product of NumberOfElements for dimensions 2
        /// and up, 1 for a plain 2D image. Example: 512 x 512 x 10 z x 5 t gives 50.
        /// </summary>
        private ulong GetFrameNumer(DMImageDescription Desc)
        {
            ulong number = 1;

            for (int i = 2; i < Desc.NumberOfDimensions; i++)
            {
                DMDimensionDescription dim = Desc.GetDimDescription(i);
                number *= dim.NumberOfElements;
            }
            return number;
        }

        /// <summary>
        /// calculates sub image offset, corrspondign to frame index
        /// </summary>
        /// <param name="Desc"></param>
        /// <param name="Frameindex"></param>
        /// <returns></returns>
        public ulong CalculateFrameOffset(DMImageDescription Desc, ulong Frameindex)
        {
            // Mixed-radix decomposition with dimension 2 varying fastest. Example: z with 10
            // elements and t with 5, frame 23 gives z block 3 and leaves frame 2, so t block 2;
            // the offset is 3 z strides plus 2 t strides.
            ulong NeededOffset = 0;
            for (int i = Desc.NumberOfDimensions, D = 2; D < i; D++)
            {
                DMDimensionDescription Dim = Desc.GetDimDescription(D);
                ulong BlockIndex = Frameindex % Dim.NumberOfElements;
                NeededOffset += BlockIndex * Dim.MemoryIncrement.BytesInc;
                //@attention: div has higher computational effort than remainder
                Frameindex -= BlockIndex;
                Frameindex /= Dim.NumberOfElements;

            }
            return NeededOffset;
        }



        /// <summary>
        /// Appends one axis entry per logical frame of an image or loop: 1-based frame numbers
        /// continuing from the current axis length, or seconds since m_FirstTimeStamp. Returns
        /// false, with the range already added, when there are fewer time stamps than frames.
        /// </summary>
        private bool AddImageToAxisForLogicalT(DMImage Img, int LoopNr)
        {
            DMImageDescription SliceDesc = Img.GetImageDescription();
            if (LoopNr >= 0)
            {
                SliceDesc.RemoveDimDescription(EDimIdentifier.DimLoop);
            }

            ulong MaxFrames = GetFrameNumer(SliceDesc);
            uint XPos = m_Axis.Count;

            m_ImageToAxisIndexList.Add((int)m_Axis.Count);
            m_Axis.AddIndexRange((int)MaxFrames);

            uint cur_t = 0;
            if (!this.m_bLogicalTUsesTimeStamps)
            {
                m_Axis.Unit = "Frames";
                for (int i = 0; i < (int)MaxFrames; i++)
                {
                    m_Axis[XPos + cur_t] = XPos + cur_t + 1;
                    cur_t++;
                }
            }
            else
            {
                m_Axis.Unit = "s";


                ArrayList FullTimeDepedentTimerStamp;

                // A loop sub-image uses only the time stamps of its own loop.
                if (LoopNr >= 0)
                {
                    FullTimeDepedentTimerStamp = Img.GetReducedTimeStampList(0, EDimIdentifier.DimLoop, LoopNr);
                }
                else
                {
                    FullTimeDepedentTimerStamp = Img.GetTimeStampList(0, new Hashtable(), EDimIdentifier.DimNone);
                }

                if (FullTimeDepedentTimerStamp.Count > 0 && FullTimeDepedentTimerStamp.Count >= (int)MaxFrames)
                {
                    DateTime StartTime = (DateTime)FullTimeDepedentTimerStamp[0];
                    if (!this.m_bFirstTimeStampFound)
                    {
                        this.m_bFirstTimeStampFound = true;
                        m_FirstTimeStamp = StartTime;
                    }

                    DateTime CurTime = StartTime;

                    for (int i = 0; i < (int)MaxFrames; i++)
                    {
                        if (i < FullTimeDepedentTimerStamp.Count)
                            CurTime = (DateTime)FullTimeDepedentTimerStamp[i];

                        TimeSpan Diff = CurTime.Subtract(this.m_FirstTimeStamp);

                        // Seconds since the shared reference, so consecutive images continue on
                        // one time scale.
                        m_Axis[XPos + cur_t] = Diff.TotalSeconds;
                        cur_t++;
                    }
                }
                else
                    return false;
            }
            return true;
        }


        /// <summary>
        /// Appends the axis entries for one image or loop, sets their values and refreshes the
        /// marker. With one sub-image in total the values are physical positions; with several,
        /// times continue across images and other dimensions are numbered. Returns false only for
        /// an undefined working dimension or a failed logical T append.
        /// </summary>
        private bool AddImageToAxis(DMImage Img, int LoopNr)
        {

            EStackProfileDimIdentifier ID_t = (EStackProfileDimIdentifier)m_WorkingStackDimension.Get();
            if (ID_t == EStackProfileDimIdentifier.eDim_undefined)
                return false;



            if (ID_t == EStackProfileDimIdentifier.eDim_LogicalT)
                return AddImageToAxisForLogicalT(Img, LoopNr);



            DoNotEvaluateAttachment Att = new DoNotEvaluateAttachment();
            bool IsSequential = false;
            bool hasAttribute = Img.GetAttachment(Att);
            // The attachment copy stored on the axis gets StartPos shifted by the current axis
            // length, making it axis-absolute, plus a sequential flag from the hardware settings;
            // the timer reads its own image-relative copy. Calls from the timer happen at frame 0.
            if (hasAttribute && m_CurrentImageFrame == 0)
            {
                XMLAnalysator_HardwareSettings hsa = new XMLAnalysator_HardwareSettings(Img);
                IsSequential = hsa.GetIsSequential();

                Att.StartPos += (int)m_Axis.Count;
                Att.IsSequential = IsSequential;

                m_Axis.AddAttachment(Att.Name, Att);
            }




            DMImageDescription SliceDesc = Img.GetImageDescription();
            if (LoopNr >= 0)
            {
                SliceDesc.RemoveDimDescription(EDimIdentifier.DimLoop);
            }



            DMDimensionDescription ChangingDim = null;

            ChangingDim = GetDimDescription(SliceDesc, ID_t);

            // In line mode with a T dimension each line contributes one entry per T element, e.g.
            // 100 lines with 8 T elements give 800; otherwise the line-scan dimension is
            // relabelled as channels so it avoids the line-scan branches below.
            int max = (int)ChangingDim.NumberOfElements;
            if (ChangingDim.DimID == EDimIdentifier.DimLinescan)
            {
                if (ID_t == EStackProfileDimIdentifier.eDim_lines && SliceDesc.HasDimension(EDimIdentifier.DimT))
                    max *= (int)SliceDesc.GetDimDescription(EDimIdentifier.DimT).NumberOfElements;
                else
                    ChangingDim.DimID = EDimIdentifier.DimChannels;
            }

            uint XPos = m_Axis.Count;
            // Records where this image starts on the axis before growing it; SetMarker pairs these
            // starts with m_CurrentImageIndex.
            m_ImageToAxisIndexList.Add((int)m_Axis.Count);
            m_Axis.AddIndexRange((int)max);

            // With both bounds at -1 the test i < startremove || i > stopremove holds for every i
            // from 0, so every element gets a value.
            int startremove = -1;
            int stopremove = -1;
            // A single sub-image gets the physical coordinates of the working dimension; several
            // sub-images share the continuous axis built in the else branch.
            if (m_SubLoopImageList.Count == 1)
            {
                uint cur_t = 0;

                // Zero-length dimensions, such as the synthesised channel and one-frame t, are
                // numbered from 1 upward without a unit.
                if (ChangingDim.Length == 0)
                {
                    m_Axis.Unit = "";
                    for (uint i = (uint)0; i < ChangingDim.NumberOfElements; i++)
                    {
                        m_Axis[XPos + i] = XPos + i + 1;
                    }
                }
                else
                {
                    m_Axis.Unit = ChangingDim.Unit;


                    switch (ChangingDim.DimID)
                    {
                        case EDimIdentifier.DimZ:
                        case EDimIdentifier.DimLambda:
                            for (uint i = (uint)0; i < ChangingDim.NumberOfElements; i++)
                            {
                                m_Axis[XPos + i] = ChangingDim.GetPhysicalValueOfElement((ulong)i);
                            }
                            break;
                        case EDimIdentifier.DimT:


                            Hashtable OtherDimensions = new Hashtable();
                            if (LoopNr >= 0)
                            {
                                OtherDimensions.Add(EDimIdentifier.DimLoop, LoopNr);
                            }
                            ArrayList TList = Img.GetTimeStampList(0, OtherDimensions, EDimIdentifier.DimT);

                            // Time stamps are used when at most one is missing; a missing last
                            // stamp repeats the previous one because CurTime keeps its value.
                            // Otherwise distances from the dimension origin are used.
                            if (TList.Count > 0 && TList.Count >= (int)ChangingDim.NumberOfElements - 1)
                            {
                                DateTime StartTime = (DateTime)TList[0];
                                cur_t = 0;
                                if (!this.m_bFirstTimeStampFound)
                                {
                                    this.m_bFirstTimeStampFound = true;
                                    m_FirstTimeStamp = StartTime;
                                }

                                DateTime CurTime = StartTime;

                                for (int i = 0; i < (int)ChangingDim.NumberOfElements; i++)
                                {
                                    if (i < TList.Count)
                                        CurTime = (DateTime)TList[i];

                                    if (i < startremove || i > stopremove)
                                    {
                                        TimeSpan Diff = CurTime.Subtract(this.m_FirstTimeStamp);

                                        m_Axis[XPos + cur_t] = Diff.TotalSeconds;
                                        cur_t++;
                                    }
                                }
                            }
                            else
                            {
                                cur_t = 0;
                                for (int i = 0; i < (int)ChangingDim.NumberOfElements; i++)
                                {
                                    if (i < startremove || i > stopremove)
                                    {
                                        m_Axis[XPos + cur_t] = Math.Abs(ChangingDim.GetPhysicalValueOfElement((ulong)i) - ChangingDim.Origin);
                                        cur_t++;
                                    }
                                }
                            }
                            break;
                        case EDimIdentifier.DimLinescan:

                            m_Axis.Unit = "s";

                            Hashtable OtherDimensions2 = new Hashtable();
                            if (LoopNr >= 0)
                            {
                                OtherDimensions2.Add(EDimIdentifier.DimLoop, LoopNr);
                            }
                            ArrayList TList2 = Img.GetTimeStampList(0, OtherDimensions2, EDimIdentifier.DimLinescan);
                            DateTime StartTime2 = new DateTime();
                            if (TList2.Count > 0)
                            {
                                StartTime2 = (DateTime)TList2[0];
                            }

                            if (!this.m_bFirstTimeStampFound)
                            {
                                this.m_bFirstTimeStampFound = true;
                                m_FirstTimeStamp = StartTime2;
                            }

                            cur_t = 0;
                            //the shortest distance between two line time stamps is used as line time
                            double lineTime = TimeSpan.FromSeconds(SliceDesc.GetDimDescription(EDimIdentifier.DimT).Length).TotalSeconds;
                            // Starts from the T dimension's length in seconds and shrinks to the
                            // smallest gap between consecutive line stamps.
                            for (int i = 1; i < (int)ChangingDim.NumberOfElements; i++)
                            {
                                if (TList2.Count > 0 && i < TList2.Count)
                                {
                                    TimeSpan lineDiff = ((DateTime)TList2[i]).Subtract((DateTime)TList2[i - 1]);
                                    if (lineDiff.TotalSeconds < lineTime)
                                        lineTime = lineDiff.TotalSeconds;
                                }
                            }

                            bool isFirstLine = true;
                            double firstLineOffset = 0;
                            DateTime CurTime2 = this.m_FirstTimeStamp;
                            for (int i = 0; i < (int)ChangingDim.NumberOfElements; i++)
                            {
                                if (TList2.Count > 0 && i < TList2.Count)
                                    CurTime2 = (DateTime)TList2[i];

                                if (i < startremove || i > stopremove)
                                {
                                    TimeSpan Diff = CurTime2.Subtract(this.m_FirstTimeStamp);

                                    ulong rastersPerLine = SliceDesc.GetDimDescription(EDimIdentifier.DimT).NumberOfElements;
                                    double rasterIncrement = 0;
                                    if (rastersPerLine > 0)
                                        rasterIncrement = lineTime / rastersPerLine;

                                    // Since rasterIncrement times rastersPerLine equals lineTime,
                                    // pos is the line's stamp minus one line time; the first
                                    // line's value is then subtracted so the axis begins at 0.
                                    // Example: lineTime 0.01 s and 4 rasters give 0.50, 0.5025,
                                    // 0.505 and 0.5075 for a line whose value lies 0.50 s after
                                    // the first line's.
                                    double pos = Diff.TotalSeconds - rastersPerLine * rasterIncrement;

                                    if (isFirstLine)
                                    {
                                        firstLineOffset = pos;
                                        isFirstLine = false;
                                    }
                                    pos -= firstLineOffset;

                                    for (ulong rasterIndex = 0; rasterIndex < rastersPerLine; rasterIndex++)
                                    {
                                        m_Axis[XPos + cur_t] = pos;
                                        pos += rasterIncrement;
                                        this.m_LastTime = m_Axis[XPos + cur_t];
                                        cur_t++;
                                    }
                                }
                            }
                            break;
                        default:
                            cur_t = 0;
                            for (uint i = (uint)0; i < ChangingDim.NumberOfElements; i++)
                            {
                                if (i < startremove || i > stopremove)
                                {
                                    m_Axis[XPos + cur_t] = Math.Abs(ChangingDim.GetPhysicalValueOfElement((ulong)i) - ChangingDim.Origin);
                                    cur_t++;
                                }
                            }
                            break;
                    }
                } //unit
            }
            else
            {
                // Across several sub-images, line times use the T dimension's own length per line
                // rather than a measured minimum gap.
                if (ChangingDim.DimID == EDimIdentifier.DimLinescan)
                {
                    m_Axis.Unit = "s";

                    Hashtable OtherDimensions2 = new Hashtable();
                    if (LoopNr >= 0)
                    {
                        OtherDimensions2.Add(EDimIdentifier.DimLoop, LoopNr);
                    }
                    ArrayList TList2 = Img.GetTimeStampList(0, OtherDimensions2, EDimIdentifier.DimLinescan);
                    DateTime StartTime2 = new DateTime();
                    if (TList2.Count > 0)
                    {
                        StartTime2 = (DateTime)TList2[0];
                    }

                    bool addFirstXTOffset = XPos == 0;//depends if previous res were TL or LineScan
                    // When this image starts the axis or supplies the first time stamp, its first
                    // line fixes m_FirstXTOffset; later line-scan images reuse that offset so
                    // their times stay on one scale.
                    if (!this.m_bFirstTimeStampFound)
                    {
                        addFirstXTOffset = true;
                        this.m_FirstXTOffset = 0;
                        this.m_bFirstTimeStampFound = true;
                        m_FirstTimeStamp = StartTime2;
                    }

                    DateTime CurTime2 = StartTime2;
                    TimeSpan lineRasterTime = TimeSpan.FromSeconds(SliceDesc.GetDimDescription(EDimIdentifier.DimT).Length);
                    uint cur_t = 0;
                    for (int i = 0; i < (int)ChangingDim.NumberOfElements; i++)
                    {
                        if (i < TList2.Count)
                            CurTime2 = (DateTime)TList2[i];

                        if (i < startremove || i > stopremove)
                        {
                            TimeSpan Diff = CurTime2.Subtract(this.m_FirstTimeStamp);

                            //after a line, acquisition must wait until timer again increments
                            Diff = Diff.Subtract(lineRasterTime);

                            ulong rastersPerLine = SliceDesc.GetDimDescription(EDimIdentifier.DimT).NumberOfElements;
                            double rasterIncrement = 0;
                            if (rastersPerLine > 0)
                                rasterIncrement = lineRasterTime.TotalSeconds / rastersPerLine;

                            // Diff was already reduced by one line raster time, so pos here is the
                            // stamp offset minus twice that time; subtracting the shared
                            // m_FirstXTOffset removes this constant. Example: 0.004 s per line
                            // with 4 rasters gives a 0.001 s raster step.
                            double pos = Diff.TotalSeconds - rastersPerLine * rasterIncrement;

                            //on addition to TL, the lines linescan timestamp only notice the raster timepoint 
                            if (addFirstXTOffset)
                            {
                                this.m_FirstXTOffset = pos;
                                addFirstXTOffset = false;
                            }
                            pos -= this.m_FirstXTOffset;

                            for (ulong rasterIndex = 0; rasterIndex < rastersPerLine; rasterIndex++)
                            {
                                m_Axis[XPos + cur_t] = pos;
                                pos += rasterIncrement;
                                this.m_LastTime = m_Axis[XPos + cur_t];
                                cur_t++;
                            }
                        }
                    }
                }
                else
                    if (ChangingDim.DimID == EDimIdentifier.DimT)
                    {
                        m_Axis.Unit = ChangingDim.Unit;
                        Hashtable OtherDimensions = new Hashtable();
                        if (LoopNr >= 0)
                        {
                            OtherDimensions.Add(EDimIdentifier.DimLoop, LoopNr);
                        }
                        ArrayList TList = Img.GetTimeStampList(0, OtherDimensions, EDimIdentifier.DimT);
                        if (TList.Count == 0 && ChangingDim.NumberOfElements == 1)
                        {
                            // never time list of single image if as element of classic lif file is read
                            TList = Img.GetTimeStampList();
                        }
                        // As in the single-image case one missing stamp is tolerated; each written
                        // time is kept in m_LastTime for later images.
                        if (TList.Count > 0 && TList.Count >= (int)ChangingDim.NumberOfElements - 1)
                        {
                            DateTime StartTime = (DateTime)TList[0];
                            if (!this.m_bFirstTimeStampFound)
                            {
                                this.m_bFirstTimeStampFound = true;
                                m_FirstTimeStamp = StartTime;
                            }

                            DateTime CurTime = StartTime;
                            uint cur_t = 0;
                            for (int i = 0; i < (int)ChangingDim.NumberOfElements; i++)
                            {
                                if (i < TList.Count)
                                    CurTime = (DateTime)TList[i];

                                if (i < startremove || i > stopremove)
                                {
                                    TimeSpan Diff = CurTime.Subtract(this.m_FirstTimeStamp);

                                    m_Axis[XPos + cur_t] = Diff.TotalSeconds;
                                    this.m_LastTime = m_Axis[XPos + cur_t];
                                    cur_t++;
                                }
                            }
                        }
                        else
                        {
                            uint cur_t = 0;
                            // Without usable stamps, times continue from the previous image: with
                            // m_LastTime 12.0 and offsets 0, 0.5 and 1.0 from the origin, the
                            // entries become 12.0, 12.5 and 13.0.
                            double baseTime = this.m_LastTime;
                            for (uint i = 0; i < ChangingDim.NumberOfElements; i++)
                            {
                                if (i < startremove || i > stopremove)
                                {
                                    m_Axis[XPos + cur_t] = Math.Abs((baseTime + ChangingDim.GetPhysicalValueOfElement((ulong)i) - ChangingDim.Origin));
                                    this.m_LastTime = m_Axis[XPos + cur_t];
                                    cur_t++;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Other dimensions are numbered 1-based from this image's start on the
                        // axis, so numbers run on across images.
                        for (uint i = 0; i < ChangingDim.NumberOfElements; i++)
                            m_Axis[XPos + i] = XPos + i + 1;
                    }
            }

            // The new entries may now cover the viewer's position, so the marker is recomputed.
            SetMarker();

            return true;
        }

        /// <summary>
        /// Insertion sort by time stamp: the node goes before the first entry with a strictly later
        /// stamp, so equal stamps keep arrival order. Example: stamps 1, 3, 3 plus a new 3 give 1,
        /// 3, 3, 3 with the new one last.
        /// </summary>
        private void AddSubLoopImage(SubLoopImageNode SLIN)
        {
            for (int i = 0; i < this.m_SubLoopImageList.Count; i++)
            {
                SubLoopImageNode X = (SubLoopImageNode)m_SubLoopImageList[i];
                if (SLIN.TimeStamp < X.TimeStamp)
                {
                    m_SubLoopImageList.Insert(i, SLIN);
                    return;
                }
            }
            m_SubLoopImageList.Add(SLIN);
        }

        /// <summary>
        /// Rebuilds the image list, sub-image order, expected axis size, channel count, shading
        /// matrix and time references for the current collection and working dimension. Returns
        /// false when there is no collection, the dimension is undefined, a DMException occurs or
        /// no axis entries are expected; the caller then calls Reset.
        /// </summary>
        private bool Init()
        {
            try
            {
                Reset();
                // CheckDimsChanged runs for its side effects on viewer positions and
                // m_OtherStackPositions; its return value is ignored here.
                CheckDimsChanged();

                int CollectionID = (int)m_ResourceInfoData.ViewerInputElementID.Get();
                if (CollectionID == 0)
                    return false;


                int CurrentImageID = (int)m_ResourceInfoData.ViewerCurrentImage.Get();


                int ShadingMatrixID = 0;
                if (m_ResourceInfoData.ShadingMatrixID != null)
                    ShadingMatrixID = (int)m_ResourceInfoData.ShadingMatrixID.Get();

                if (ShadingMatrixID != 0)
                {
                    try
                    {
                        m_ShadingMatrix = DataContainerClient.Instance().GetFactory().GetElement(ShadingMatrixID) as DMImage;
                    }
                    catch (System.Exception generalEx)
                    {
                        DebugTracer Tracer = new DebugTracer();
                        Tracer.Write(generalEx);
                        Tracer.Trace();
                    }

                }

                EStackProfileDimIdentifier ID_t = (EStackProfileDimIdentifier)m_WorkingStackDimension.Get();
                if (ID_t == EStackProfileDimIdentifier.eDim_undefined)
                    return false;

                // Logical channel mode steps through the channel block itself, so only one holder
                // per ROI is needed.
                if (ID_t == EStackProfileDimIdentifier.eDim_LogicalChannel)
                    m_NumberOfChannels = 1;

                List<DCNode> dclist = ExperimentManager.CreateInputList(CollectionID, typeof(DMImage), false);

                m_SubLoopImageList.Clear();
                m_ImageList.Clear();
                m_MostChannelsImage = null;
                DCNode nodeWithMostChannels = null;
                this.m_bLogicalTUsesTimeStamps = true;

                m_ImageToAxisIndexList.Clear();

                m_CurrentImageIndex = -1;

                foreach (DCNode node in dclist)
                {
                    DMImageDescription SliceDesc = node.ImageDescription;

                    // Images with fewer than two dimensions or without the working dimension are
                    // ignored entirely, also by the marker.
                    if (SliceDesc.NumberOfDimensions >= 2 && HasDescriptionDimension(SliceDesc, ID_t))
                    {
                        if (ID_t == EStackProfileDimIdentifier.eDim_LogicalT)
                        {
                            ulong N = GetFrameNumer(SliceDesc);
                            // Time stamps are used only if each image has at least one per frame
                            // and channel; e.g. 50 frames, 2 channels and 20 stamps give 40 < 50
                            // and switch the axis to frame numbers.
                            if ((ulong)node.TimeStampList.Count * (ulong)node.ImageDescription.NumberOfChannels < N)
                                this.m_bLogicalTUsesTimeStamps = false;
                        }

                        // Here m_CurrentImageIndex is a position in m_ImageList; CheckDimsChanged
                        // later sets it as a position in m_SubLoopImageList.
                        if (node.ElementID == CurrentImageID)
                            this.m_CurrentImageIndex = m_ImageList.Count;
                        m_ImageList.Add(node);
                    }
                }

                if (m_ImageList.Count > 0)
                    nodeWithMostChannels = m_ImageList[0] as DCNode;

                double maxPossible = 0;
                System.Collections.ArrayList currList = new System.Collections.ArrayList();

                // Time references restart; a collection time stamp, if available, becomes the zero
                // of all time axes, and a failed lookup is ignored.
                this.m_bFirstTimeStampFound = false;
                m_FirstTimeStamp = System.DateTime.Now;
                this.m_LastTime = 0;
                m_MaxNumberOfAxisEntries = 0;
                m_FirstXTOffset = 0;

                DMObject obj;
                try
                {
                    obj = DataContainerClient.Instance().GetFactory().GetElement(CollectionID);
                    DMCollection coll = obj as DMCollection;
                    if (coll != null)
                    {
                        if (coll.HasTimeStamp())
                        {
                            this.m_FirstTimeStamp = coll.GetTimeStamp();
                            this.m_bFirstTimeStampFound = true;
                        }
                    }
                }
                catch
                { }

                foreach (DCNode node in m_ImageList)
                {
                    currList.Add(node.State);

                    DMImageDescription Desc = node.ImageDescription;
                    if (ID_t == EStackProfileDimIdentifier.eDim_LogicalT)
                    {
                        ulong maxFrames = GetFrameNumer(Desc);
                        m_MaxNumberOfAxisEntries += (uint)maxFrames;
                    }
                    else
                    {
                        DMDimensionDescription ChangingDim = null;




                        ChangingDim = GetDimDescription(Desc, ID_t);

                        // Entries per image are the working dimension's steps times the loop
                        // count, and times the T elements in line mode; e.g. 20 z steps in an
                        // image with 3 loops add 60.
                        int max = (int)ChangingDim.NumberOfElements;
                        if (Desc.HasDimension(EDimIdentifier.DimLoop) && ID_t != EStackProfileDimIdentifier.eDim_loop)
                        {
                            DMDimensionDescription LoopDesc = Desc.GetDimDescription(EDimIdentifier.DimLoop);
                            max *= (int)LoopDesc.NumberOfElements;
                        }

                        if (ChangingDim.DimID == EDimIdentifier.DimLinescan)
                        {
                            if (ID_t == EStackProfileDimIdentifier.eDim_lines && node.ImageDescription.HasDimension(EDimIdentifier.DimT))
                                max *= (int)node.ImageDescription.GetDimDescription(EDimIdentifier.DimT).NumberOfElements;
                            else
                                ChangingDim.DimID = EDimIdentifier.DimChannels;
                        }

                        m_MaxNumberOfAxisEntries += (uint)max;

                    }



                    // Each loop with a time stamp becomes its own sub-image; loops past the end of
                    // the stamp list get none, although their entries were counted above.
                    if (Desc.HasDimension(EDimIdentifier.DimLoop) && ID_t != EStackProfileDimIdentifier.eDim_loop)
                    {
                        DMImage Img = node.GetDataContainerElement() as DMImage;
                        ArrayList TStampList = Img.GetTimeStampList(0, new Hashtable(), EDimIdentifier.DimLoop);


                        DMDimensionDescription LoopDesc = Desc.GetDimDescription(EDimIdentifier.DimLoop);
                        for (int i = 0; i < (int)LoopDesc.NumberOfElements; i++)
                        {
                            if (i < TStampList.Count)
                            {
                                DateTime Time = (DateTime)TStampList[i];
                                this.AddSubLoopImage(new SubLoopImageNode(node, i, Time));
                            }
                        }
                    }
                    else
                    {
                        DateTime TStamp = DateTime.MinValue;
                        if (node.TimeStampList.Count > 0)
                            TStamp = (DateTime)node.TimeStampList[0];
                        this.AddSubLoopImage(new SubLoopImageNode(node, -1, TStamp));
                    }

                    // Each image's first-channel unit overwrites the previous one, so the last
                    // image's unit is used for all graphs.
                    this.m_ChannelUnit = Desc.GetChannelDescription(0).Unit;
                    if (ID_t != EStackProfileDimIdentifier.eDim_LogicalChannel)
                    {
                        if (Desc.NumberOfChannels > this.m_NumberOfChannels)
                        {
                            this.m_NumberOfChannels = Desc.NumberOfChannels;
                            nodeWithMostChannels = node;
                        }
                    }

                    for (int i = 0; i < Desc.NumberOfChannels; ++i)
                    {

                        // The largest channel maximum over all images is reported as the maximal
                        // possible value of the results.
                        maxPossible = Math.Max(maxPossible, Desc.GetChannelDescription(i).Max);
                    }
                }

                // Watching the collected image states lets a status change on any input image
                // trigger Init again.
                m_StatusImagesChangedHelper.UpdateEntryList(currList);
                m_Results.SetMaximalPossibleValue("Stack Profile", maxPossible);
                // The image with most channels supplies the channel colours in CreateHolders.
                if (nodeWithMostChannels != null)
                    m_MostChannelsImage = DataContainerClient.Instance().GetFactory().GetElement(nodeWithMostChannels.ElementID) as DMImage;
            }
            catch (DMException)
            {
                return false;
            }
            m_Axis.ExpectedCount = this.m_MaxNumberOfAxisEntries;


            return this.m_MaxNumberOfAxisEntries != 0;
        }

        /// <summary>
        /// Throws away all holders and starts a new, empty axis with no channels; the ROI table and
        /// progress counters are left for PrepareCalculation to refill.
        /// </summary>
        private void Reset()
        {
            m_TimerWasPrevented = false;

            m_ShadingMatrix = null;
            m_Results.SetMaximalPossibleValue("Stack Profile", 0);
            m_ImageList.Clear();
            m_SubLoopImageList.Clear();
            m_MostChannelsImage = null;
            m_ImageToAxisIndexList.Clear();


            foreach (StackProfileGraphHolder holder in m_Data)
                holder.Dispose();
            m_ChannelList = new Hashtable[0];
            m_Data.Clear();
            m_Axis = new Axis_StackProfile();
            m_NumberOfChannels = 0;

        }

        /// <summary>
        /// Creates one holder per channel for an ROI, or for the whole image when roi is null (ROI
        /// ID 0). Each holder pairs a graph result and a table result selected by ROI and channel
        /// labels, and its graph is bound to the shared axis.
        /// </summary>
        private ArrayList CreateHolders(ROI roi)
        {

            ulong id = 0;
            if (roi != null)
                id = roi.SubjectEntry.ID;
            ArrayList list = new ArrayList();
            EStackProfileDimIdentifier ID_t = (EStackProfileDimIdentifier)m_WorkingStackDimension.Get();
            for (int i = 0; i < m_NumberOfChannels; i++)
            {
                Hashtable sel = new Hashtable();

                string roiHead = "Frame";
                if (roi != null)
                    roiHead = roi.SubjectEntry.ID + "\\" + roi.Name;
                sel.Add("ROIs", roiHead);

                // Channel labels depend on the mode: one label in logical channel mode, spectrum
                // labels for a single-channel lambda profile, and numbered channels otherwise.
                if (ID_t == EStackProfileDimIdentifier.eDim_LogicalChannel)
                    sel.Add("Channels", "Channels");
                else
                    if (ID_t == EStackProfileDimIdentifier.eDim_lambda && m_NumberOfChannels == 1)
                        sel.Add("Channels", "Spectrum");
                    else
                        if (ID_t == EStackProfileDimIdentifier.eDim_lambda_excitation && m_NumberOfChannels == 1)
                            sel.Add("Channels", "Exc. Spectrum");
                        else
                            sel.Add("Channels", "Channel " + (i + 1).ToString());
                ResultObject graphResult = m_Results.CreateResultObject(sel, "Stack Profile");
                graphResult.Name = QuantifySelectionInfo.CreateName(sel);//unique name
                Color c = Color.Black;
                if (roi != null)
                    c = roi.ROIColor;
                graphResult.SetSelectorColor("ROIs", c);
                graphResult.SetSelectorColor("Channels", ChannelColorAnalyser.GetChannelColor(this.m_MostChannelsImage, i));
                // Line styles cycle through the first five dash styles by channel index.
                graphResult.SetSelectorLineStyle("Channels", (System.Drawing.Drawing2D.DashStyle)(i % 5));

                ResultObject tableResult = m_Results.CreateResultObject(sel, "Stack Profile");
                tableResult.SetSelectorColor("ROIs", c);
                tableResult.SetSelectorColor("Channels", ChannelColorAnalyser.GetChannelColor(this.m_MostChannelsImage, i));
                tableResult.SetSelectorColor("ROIs", c);

                StackProfileGraphHolder holder = new StackProfileGraphHolder(graphResult, tableResult);
                holder.ChannelNumber = i;
                holder.ROIID = id;
                holder.Graph = new Graph_StackProfile(m_Axis, ID_t);
                holder.Table = new Table_StackProfile();
                holder.Graph.Unit = m_ChannelUnit;
                holder.Graph.Label = ResLibrary.ResObj.Instance.GetString("ID_CalculatorOnlineStackProfile_Label");
                list.Add(holder);


            }

            return list;
        }


        /// <summary>
        /// Decides which holders need (re)calculation and starts the timer. Holders whose last
        /// computed ROI status matches the ROI's current status are kept with their graphs; new or
        /// changed ROIs get fresh holders. Progress counters restart at the first frame, and the
        /// timer is subscribed only when something needs calculating and PreventUpdate is not set.
        /// </summary>
        private void PrepareCalculation()
        {
            try
            {

                bool CalculatorEnabled = true;
                if (m_ResourceInfoData.CalculationEnabledEntry != null)
                    CalculatorEnabled = (bool)m_ResourceInfoData.CalculationEnabledEntry.Get();

                // With calculation disabled no new holders are built and the timer is stopped.
                if (!CalculatorEnabled)
                {
                    Init();//do it anyway -->Results List is getting initialised  
                    ResetTimer();
                    return;
                }

                ObjectChangeDescription changeDescription = (ObjectChangeDescription)m_ResourceInfoData.ROISetEntry.Get();

                ROISet set = (ROISet)changeDescription.Object;
                ArrayList currList = new ArrayList();

                m_ROITable.Clear();
                EStackProfileDimIdentifier ID_t = (EStackProfileDimIdentifier)m_WorkingStackDimension.Get();
                foreach (ROI roi in set)
                {
                    // The line mode accepts only line scan (range) ROIs. Other modes accept only area
                    // ROIs and line scan ROIs.
                    if (ID_t == EStackProfileDimIdentifier.eDim_lines)
                    {
                        if (((uint)roi.ROIType & (uint)EROIType.eROIRange) == 0)
                            continue;
                    }
                    else if (((int)roi.ROIType & (int)(EROIType.eROIAllAreaTypes | EROIType.eROIRange)) == 0)
                        continue;

                    // Assume recalculation unless an existing holder for this ROI still matches
                    // the ROI's status.
                    bool changed = true;
                    ulong Id = roi.SubjectEntry.ID;
                    this.m_ROITable.Add(Id, roi);
                    //recycle unchanged holders, recalculate new and changed ones

                    int Count = m_Data.Count;

                    for (int i = Count - 1; i >= 0; i--)
                    {
                        StackProfileGraphHolder Holder = (StackProfileGraphHolder)m_Data[i];
                        if (Holder.ROIID == Id)
                        {

                            // A changed holder stays in m_Data and is disposed below; a matching
                            // one moves to the new list, which is why the loop runs backwards
                            // while removing.
                            if (Holder.LastROIState != roi.SubjectEntry.Status)
                            {
                                changed = true;
                                Holder.LastROIState = 0;
                                Holder.SetColor(roi.ROIColor);
                            }
                            else
                            {
                                changed = false;
                                currList.Add(Holder);
                                m_Data.RemoveAt(i);
                            }
                        }
                    }

                    if (changed)
                        currList.AddRange(CreateHolders(roi));
                }

                // Whatever remains belongs to changed or removed ROIs and is disposed.
                foreach (StackProfileGraphHolder holder in m_Data)
                    holder.Dispose();
                m_Data.Clear();
                m_Data = currList;

                //want full image stack profile if there are no rois 
                if (m_Data.Count == 0)
                {
                    // With no qualifying ROI a single whole-image profile is made; key 0 mapped to
                    // null makes the timer evaluate the plane without an ROI.
                    m_ROITable.Add((ulong)0, null);
                    m_Data.AddRange(CreateHolders(null));
                }



                // Only holders flagged with LastROIState 0 go into the per-channel tables the
                // timer reads; recycled holders are left out and keep their graphs.
                m_ChannelList = new Hashtable[this.m_NumberOfChannels];

                bool NothingToCalc = true;
                foreach (StackProfileGraphHolder Holder in m_Data)
                {
                    if (Holder.LastROIState == 0)
                    {
                        NothingToCalc = false;
                        // Tables are created on demand, so a channel without holders to
                        // recalculate stays null and the timer skips it.
                        if (null == m_ChannelList[Holder.ChannelNumber])
                            m_ChannelList[Holder.ChannelNumber] = new Hashtable();
                        m_ChannelList[Holder.ChannelNumber].Add(Holder.ROIID, Holder);
                    }
                }
                // Each preparation restarts the walk from the first sub-image; frames whose stored
                // ROI state already matches are skipped by the timer.
                m_CurrentGlobalFrameCount = 0;
                m_CurrentCalcImage = 0;
                m_CurrentImageFrame = 0;
                m_CurrentGraphIndex = 0;

                if (NothingToCalc)
                    return;

                bool preventUpdate = false;
                if (m_PreventUpdate != null)
                    preventUpdate = (bool)m_PreventUpdate.Get();

                //in setTimer trigger one Timer increment, so SetTimer should be called at end of PrepareCalculation
                if (!preventUpdate)
                {
                    SetTimer();
                    this.m_TimerWasPrevented = false;
                }
            }
            catch (Exception ex)
            {
                DebugTracer Tracer = new DebugTracer();
                Tracer.Write(ex.ToString());
                Tracer.WriteLine("Something wrong in CalculationStackProfile");
            }


        }

        /// <summary>
        /// Returns true when the positions of the non-working dimensions changed or when viewer
        /// data is missing, so the caller recalculates. Along the way it sets m_CurrentViewerIndex,
        /// m_CurrentImageIndex and m_OtherStackPositions, which SetMarker and the timer use.
        /// </summary>
        private bool CheckDimsChanged()
        {//returns true if dimensions (z,t) or wave lenght numbers changed
            try
            {
                int ImgID = (int)m_ResourceInfoData.ViewerCurrentImage.Get();
                if (ImgID == 0)
                    return true;


                DMImage Img = DataContainerClient.Instance().GetFactory().GetElement(ImgID) as DMImage;
                if (Img == null)
                    return true;


                int[] ViewerDims = (int[])m_ResourceInfoData.ViewerDimPositions.Get();
                if (ViewerDims == null)
                    return true;
                DMImageDescription Desc = Img.GetImageDescription();
                int DimCount = Desc.NumberOfDimensions;
                // The viewer reports one position per dimension above the plane; a length mismatch
                // counts as a change.
                if (DimCount != ViewerDims.Length + 2)
                    return true;

                m_CurrentViewerIndex = -1;
                Hashtable Dims = new Hashtable();
                int currLoopNr = 0;
                for (int i = 2; i < DimCount; ++i)
                {
                    DMDimensionDescription Dim = Desc.GetDimDescription(i);
                    EStackProfileDimIdentifier ID_t = (EStackProfileDimIdentifier)m_WorkingStackDimension.Get();

                    if (Dim.DimID == EDimIdentifier.DimLoop)
                        currLoopNr = ViewerDims[i - 2];

                    // The working dimension's position only moves the marker; each other position
                    // selects a slice and so changes the profile. Example: in a z profile, moving
                    // through z alone returns false, while moving through t returns true.
                    if ((int)Dim.DimID == (int)ID_t)
                        m_CurrentViewerIndex = ViewerDims[i - 2];
                    else
                    {
                        int j = ViewerDims[i - 2];
                        Dims.Add(Dim.DimID, j);
                    }
                }

                m_CurrentImageIndex = -1;
                int Pos = 0;
                // Finds the sub-image index of the displayed image; a looped image matches only
                // the entry for the viewer's current loop.
                foreach (SubLoopImageNode SLIN in this.m_SubLoopImageList)
                {

                    if (SLIN.Node.ElementID == ImgID)
                    {
                        if (SLIN.LoopNr >= 0)
                        {
                            if (SLIN.LoopNr != currLoopNr)
                            {
                                Pos++;
                                continue;
                            }
                            m_CurrentImageIndex = Pos;
                            break;
                        }
                        else
                        {
                            m_CurrentImageIndex = Pos;
                            break;
                        }
                    }
                    Pos++;
                }


                // Equal means the same keys with the same positions; the new positions are stored
                // either way.
                bool equal = false;
                if (Dims.Count == m_OtherStackPositions.Count)
                {
                    equal = true;
                    foreach (DictionaryEntry entry in Dims)
                    {
                        if (!m_OtherStackPositions.Contains(entry.Key))
                        {
                            equal = false;
                            break;
                        }
                        else
                        {
                            if ((int)entry.Value != (int)m_OtherStackPositions[entry.Key])
                            {
                                equal = false;
                                break;

                            }
                        }
                    }
                }
                m_OtherStackPositions = Dims;

                return !equal;


            }
            catch (DMException)
            {
                return true;
            }
        }

        /// <summary>
        /// Places the position marker at the axis entry for the viewer's position: the image's
        /// start on the axis plus its position along the working dimension, 0 when the image lacks
        /// it. Example: an image starting at axis index 40 viewed at step 3 gives index 43. The
        /// marker is disabled when an index is missing or out of range, or calculation is disabled.
        /// </summary>
        private void SetMarker()
        {

            int NewViewerIndex = m_CurrentViewerIndex;
            if (m_CurrentImageIndex >= 0 && NewViewerIndex < 0)
                NewViewerIndex = 0;
            bool valueException = (m_CurrentImageIndex >= 0 && NewViewerIndex >= 0);

            valueException &= m_CurrentImageIndex < m_ImageToAxisIndexList.Count;

            bool CalculatorEnabled = true;
            if (m_ResourceInfoData.CalculationEnabledEntry != null)
                CalculatorEnabled = (bool)m_ResourceInfoData.CalculationEnabledEntry.Get();
            valueException &= CalculatorEnabled;

            double NewValue = 0;
            int index = 0;
            if (valueException)
            {
                // Bounds are checked in turn: the image index against the start list, then the
                // final index against the axis length.
                index = (int)m_ImageToAxisIndexList[this.m_CurrentImageIndex];
                index += NewViewerIndex;
                valueException &= index < m_Axis.Count;

                if (valueException)
                    NewValue = (double)m_Axis[(uint)index];
            }

            // The marker entries are written through the global quantification logic, so nothing
            // is published when it does not exist.
            if (QuanificationLogic.Instance != null)
            {
                if (QuanificationLogic.Instance.StackProfileResults.PositionMarkerEnabled != null)
                    QuanificationLogic.Instance.StackProfileResults.PositionMarkerEnabled.Set(valueException);
                if (QuanificationLogic.Instance.StackProfileResults.PositionMarkerAxisValue != null)
                    QuanificationLogic.Instance.StackProfileResults.PositionMarkerAxisValue.Set(NewValue);
                if (QuanificationLogic.Instance.StackProfileResults.PositionMarkerAxisIndex != null)
                    QuanificationLogic.Instance.StackProfileResults.PositionMarkerAxisIndex.Set((uint)index);
            }
        }

        /// <summary>
        /// Handles observer notifications in a fixed order: viewer position changes, then changes
        /// that need Init, then ROI changes, then the marker and the prevent-update switch. Init
        /// must precede PrepareCalculation because the holders depend on the channel count and axis
        /// it sets up.
        /// </summary>
        private void m_Observer_UpdateEvent(object source, EventArgs e)
        {
            bool dimsChanged = false;
            bool prepareCalc = false;
            bool init = false;

            //Check for new image and image parameters first
            dimsChanged |= m_Observer.HasEntryChanged(m_ResourceInfoData.ViewerCurrentImage);
            dimsChanged |= m_Observer.HasEntryChanged(m_ResourceInfoData.ViewerDimPositions);
            // CheckDimsChanged runs only when the image or positions changed; if the slice
            // changed, each holder is invalidated so all graphs are recomputed.
            if (dimsChanged && CheckDimsChanged())
            {
                prepareCalc = true;
                foreach (StackProfileGraphHolder holder in m_Data)
                {
                    holder.LastROIState = 0;
                    holder.Graph.ResetStatus();
                }
            }

            init |= m_StatusImagesChangedHelper.HasOneEntryChanged();
            init |= m_Observer.HasEntryChanged(m_WorkingStackDimension);
            init |= m_Observer.HasEntryChanged(m_ResourceInfoData.ViewerInputElementID);

            if (m_ResourceInfoData.ShadingMatrixID != null)
                init |= m_Observer.HasEntryChanged(m_ResourceInfoData.ShadingMatrixID);

            if (m_ResourceInfoData.CalculationEnabledEntry != null)
                init |= m_Observer.HasEntryChanged(m_ResourceInfoData.CalculationEnabledEntry);


            if (init)
            {
                // A failed Init leaves the reset state; PrepareCalculation still runs and, with a
                // channel count of 0, creates no holders.
                if (!Init())
                    Reset();

                prepareCalc = true;
            }



            prepareCalc |= m_Observer.HasEntryChanged(m_ResourceInfoData.ROISetEntry);
            if (prepareCalc)
                PrepareCalculation();

            SetMarker();

            {
                bool preventUpdate = false;
                if (m_PreventUpdate != null)
                    preventUpdate = (bool)m_PreventUpdate.Get();

                // Pausing keeps the progress fields, so restarting the timer continues the
                // interrupted run; ResetTimer also released the memory lock while paused.
                if (this.m_TimerWasPrevented && !preventUpdate)
                {
                    SetTimer();
                    this.m_TimerWasPrevented = false;
                }

                // A true PreventUpdate stops the timer on each update while it stays true.
                if (preventUpdate)
                {
                    ResetTimer();
                    this.m_TimerWasPrevented = true;
                }
            }


        }

        /// <summary>
        /// Line-mode sampling: for each scan line of the plane it averages raw pixels along x
        /// between the range ROI's end points, or across the full width without a range ROI, and
        /// appends one value per line at m_currentAxisPos plus the line index. dbg_test records the
        /// last step reached for the log written before rethrowing.
        /// </summary>
        private unsafe void SampleRange(Graph_StackProfile graph, IImage InputImage, ROI roi, uint channel, DoNotEvaluateAttachment DNE_Att)
        {
            int dbg_test = 0;
            try
            {


                DMImageDescription Desc = InputImage.GetImageDescription();
                DMChannelDescription ChDesc = Desc.GetChannelDescription((int)channel);
                DMDimensionDescription XDesc = Desc.GetDimDescription(0);
                DMDimensionDescription YDesc = Desc.GetDimDescription(1);
                dbg_test = 1;

                MemoryAccess Access = InputImage.GetMemory(false);

                uint NumberOfScanLines = (uint)YDesc.NumberOfElements;
                dbg_test = 2;
                uint DataSize = ChDesc.Resolution / 8;
                dbg_test = 3;

                int MaxValue = (1 << (int)ChDesc.Resolution);
                double minValue = ChDesc.Min;
                // Raw values map linearly onto the channel's Min to Max range; e.g. 12-bit with
                // Min 0 and Max 100 gives a factor of 100/4095.
                double valueFactor = (ChDesc.Max - ChDesc.Min) / (double)(MaxValue - 1);
                dbg_test = 4;
                // Bytes per sample are rounded up for partial bytes: 12-bit gives 1 plus 1, so 2.
                if (ChDesc.Resolution % 8 > 0)
                    DataSize++;



                ScaleTransform Trans = new ScaleTransform();
                Trans.DrawingArea = new RectangleF(0, 0, (float)XDesc.NumberOfElements, (float)YDesc.NumberOfElements);
                Trans.YStart = EnumYOrigin.Top;
                RectangleF WorldArea = new RectangleF((float)((-XDesc.Origin - XDesc.Length / 2.0)),
                                                      (float)(YDesc.Origin - YDesc.Length / 2.0),
                                                      (float)XDesc.Length, (float)YDesc.Length);
                dbg_test = 5;
                PointF A;
                PointF B;

                // A range ROI supplies its two transformed end points; otherwise the corners of
                // the whole world area are used.
                if (roi != null && roi is SingleROI && roi.ROIType == EROIType.eROIRange)
                {
                    SingleROI srois = roi as SingleROI;
                    PointF[] v = srois.TransformedVertices;
                    A = v[0];
                    B = v[1];
                }
                else
                {
                    A = new PointF(WorldArea.Left, WorldArea.Top);
                    B = new PointF(WorldArea.Right, WorldArea.Bottom);
                }


                dbg_test = 6;
                Trans.WorldCoordinates = WorldArea;

                // End points are ordered left to right and clipped to the world area; a range
                // entirely outside returns without adding values. Y is then set to the full height
                // so every line is covered.
                bool swapValues = (A.X > B.X);
                if (swapValues)
                    Swap(ref A, ref B);
                float left = A.X;
                float right = B.X;

                if (right <= WorldArea.Left)
                    return;
                if (left >= WorldArea.Right)
                    return;

                bool changeLeft = (left < WorldArea.Left) && (right > WorldArea.Left);
                bool changeRight = (left < WorldArea.Right) && (right > WorldArea.Right);
                if (changeLeft)
                    A.X = WorldArea.Left;

                if (changeRight)
                    B.X = WorldArea.Right;

                A.Y = WorldArea.Top;
                B.Y = WorldArea.Bottom;

                dbg_test = 7;
                // Converts world coordinates to pixel coordinates of the plane.
                A = Trans.TransWorldToScreen(A);
                B = Trans.TransWorldToScreen(B);
                dbg_test = 8;


                // Without an attachment window, start and end both equal the line count, so no
                // line is skipped.
                uint startframe = (uint)YDesc.NumberOfElements;
                uint endframe = startframe;
                uint channelMask = 0;
                if (DNE_Att != null && DNE_Att.NumberOfFrames > 0)
                {
                    startframe = (uint)DNE_Att.StartPos;
                    endframe = startframe + (uint)DNE_Att.NumberOfFrames;
                    channelMask = DNE_Att.ChannelMask;
                }

                dbg_test = 9;
                byte* MemAddress = (byte*)Access.GetMemoryPtr();
                // Samples are read from the evaluated channel's memory block.
                MemAddress = MemAddress + ChDesc.MemoryOffset.BytesInc;

                for (uint y = 0; y < NumberOfScanLines; y++)
                {
                    dbg_test = 10;
                    // Lines inside the attachment window are skipped only for channels set in its
                    // mask.
                    if (((int)channelMask & (1 << (int)channel)) != 0 &&
                                y >= startframe && y < endframe)
                        continue;

                    float fromX;
                    if (A.X < B.X)
                        fromX = A.X;
                    else
                        fromX = B.X;

                    dbg_test = 11;

                    // NumberOfScanLines equals the Y element count, so fromY is just y.
                    float fromY = (float)YDesc.NumberOfElements * y / (float)NumberOfScanLines;
                    dbg_test = 12;
                    int XPixel = (int)fromX;
                    int YPixel = (int)fromY;


                    // At least one pixel is read, which also keeps the division below from being
                    // by zero.
                    uint pixelCount = (uint)Math.Abs(B.X - A.X);
                    pixelCount = Math.Max(1, pixelCount);


                    uint PixelValue = 0;
                    uint pixelSum = 0;

                    // Byte offset of the starting pixel; successive pixels follow at the x stride.
                    ulong offset = (uint)XPixel * XDesc.MemoryIncrement.BytesInc + (uint)YPixel * YDesc.MemoryIncrement.BytesInc;
                    ulong Adr = 0;

                    dbg_test = 13;
                    switch (DataSize)
                    {
                        case 1:
                            for (uint j = 0; j < pixelCount; j++)
                            {
                                // Raw 8-bit or 16-bit samples are summed along x; the integer mean
                                // then goes through the channel scaling below.
                                pixelSum += *(byte*)(MemAddress + offset + Adr);
                                Adr += XDesc.MemoryIncrement.BytesInc;
                            }
                            PixelValue = pixelSum / pixelCount;
                            break;

                        case 2:
                            for (uint j = 0; j < pixelCount; j++)
                            {
                                pixelSum += *(UInt16*)(MemAddress + offset + Adr);
                                Adr += XDesc.MemoryIncrement.BytesInc;
                            }
                            PixelValue = pixelSum / pixelCount;
                            break;
                    }


                    dbg_test = 14;
                    StackProfileValue Value = new StackProfileValue();
                    // Values are appended, never overwritten, with the axis index taken from the
                    // running line-mode position.
                    Value.AxisIndex = this.m_currentAxisPos + y;
                    Value.MeanValue = minValue + valueFactor * PixelValue;
                    Value.PixelCount = pixelCount;
                    Value.PixelSum = pixelSum;
                    graph.Add(Value);
                    dbg_test = 15;
                    // An index past the axis length is only logged.
                    if (this.m_currentAxisPos + y > this.m_Axis.Count)
                    {
                        SoftwarePatterns.DebugTracer Tracer = new SoftwarePatterns.DebugTracer();
                        Tracer.WriteLine("Something wrong in Stack calculator range roi");
                        Tracer.WriteLine("Cur: {0} Count:{1}", this.m_currentAxisPos + y, this.m_Axis.Count);
                        Tracer.Trace();
                    }

                }

                Access.Dispose();
            }
            catch (Exception ex)
            {
                SoftwarePatterns.DebugTracer Tracer = new SoftwarePatterns.DebugTracer();

                Tracer.WriteLine("Something wrong in Stack calculator range roi");
                Tracer.WriteLine("Test: {0}", dbg_test);
                Tracer.Write(ex);
                Tracer.Trace();
                throw;
            }

        }

        /// <summary>
        /// Exchanges two points so the range can be handled left to right.
        /// </summary>
        private void Swap(ref PointF A, ref PointF B)
        {
            PointF C = A;
            A = B;
            B = C;
        }
    }
    #endregion
}
