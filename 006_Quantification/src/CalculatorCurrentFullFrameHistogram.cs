/*
 * Keeps a full-frame intensity histogram of the image shown in the viewer up to date, writing one
 * Graph per colour channel into three result objects: red or single channel, green, and blue.
 * Shared subject entries supply the image id, dimension position, channel index, acquisition mask,
 * ROI set and flags. An observer on these entries calls m_Observer_UpdateEvent, which rebuilds
 * either everything through Reset or only the two-dimensional slice through ResetSubImage, and
 * then calls CreateHistogram. Reset resolves the image id to a DMImage. ResetSubImage cuts the
 * current X/Y plane and channel (or RGB triple) out of it. CreateHistogram runs an ROIEvaluator
 * per channel over that plane.
 */
using System;
using System.Text;
using System.Drawing;
using System.Collections;
using ResLibrary;
using SoftwarePatterns;
using PeldaRa;
using HWServerConnection;
using TaldeVel;
using ImageProcessing;
using CommonDataStructures;
using CommonDataStructures.ROIs;
using System.Collections.Generic;
using CommonDataStructures.LUTs;
namespace Quantification {
    /// <summary>
    /// Owns m_CurrentImage, which is disposed whenever it is replaced, and m_Observer; Dispose
    /// releases both.
    /// </summary>
    public class CalculatorCurrentFullFrameHistogram: IDisposable {
        /// <summary>
        /// During a running scan a frame is skipped only when both its height and its width exceed
        /// these limits: 4096 x 4096 is skipped, but 4096 x 512 is still calculated.
        /// </summary>
        private const int MAX_LINE_CALC_HEIGHT = 3000;
        private const int MAX_LINE_CALC_WIDTH = 3000;

        protected QuantificationResults m_Results;
        protected IObserver m_Observer;
        protected DMImage m_CurrentImage;
        protected IImage m_CurrentSubImage;
        protected EROIType m_ROIFilter;
        /// <summary>
        /// Holds the dimension position that was current before the last change of
        /// ViewerDimPositions. ResetSubImage falls back to it when the selected channel is not in a
        /// non-zero acquisition channel mask.
        /// </summary>
        protected int[] m_LastDimPosition;
        /// <summary>
        /// Holds the viewer position in every dimension beyond X and Y, one entry per extra
        /// dimension.
        /// </summary>
        protected int[] m_CurrentDimPosition;
        private ITSubjectEntry<int> m_CurrentImageID;
        private ITSubjectEntry<int[]> m_ViewerDimPositions;
        private ITSubjectEntry<int> m_CurrentChannelIndex;
        private ITSubjectEntry<bool> m_CouldBeRGB;
        private ITSubjectEntryReadOnly<UInt32> m_UpdateTrigger;
        private ITSubjectEntryReadOnly<UInt32> m_AquisitionChannelMask;
        private ITSubjectEntry<bool> m_CalculationAllowed;
        private ITSubjectEntry<ObjectChangeDescription> m_ROISet;
        private ITSubjectEntry<bool> m_ROIScalingEnabled;
        private ITSubjectEntry<uint> m_LiveAcquisitionChannelOffset;
        private ITSubjectEntry<int> m_ViewerChannelCount;

        /// <summary>
        /// Holds the single-channel histogram, or the red channel of an RGB image.
        /// </summary>
        private ResultObject m_ResultObject;
        public ResultObject ResultObject {
            get { return m_ResultObject; }
        }

        private ResultObject m_ResultObjectGreen;
        public ResultObject ResultObjectGreen
        {
            get { return m_ResultObjectGreen; }
        }

        private ResultObject m_ResultObjectBlue;
        public ResultObject ResultObjectBlue
        {
            get { return m_ResultObjectBlue; }
        }

        public CalculatorCurrentFullFrameHistogram(
            QuantificationResults Results,
            ITSubjectEntry<int> currentImageID,
            ITSubjectEntry<int[]> ViewerDimPositions,
            ITSubjectEntry<int> currentChannelIndex,
            ITSubjectEntry<bool> CouldBeRGB,
            ITSubjectEntryReadOnly<UInt32> updateTrigger,
            ITSubjectEntryReadOnly<UInt32> AquisitionChannelMask,
            ITSubjectEntry<bool> CalculationAllowed,
            ITSubjectEntry<ObjectChangeDescription> ROISet,
            ITSubjectEntry<bool> ROIScalingEnabled,
            ITSubjectEntry<uint> LiveAcquisitionChannelOffset,
            ITSubjectEntry<int> ViewerChannelCount            
            ) {
            m_Results = Results;
            m_CurrentImageID = currentImageID;
            m_ViewerDimPositions = ViewerDimPositions;
            m_CurrentChannelIndex = currentChannelIndex;
            m_CouldBeRGB = CouldBeRGB;
            m_UpdateTrigger = updateTrigger;
            m_AquisitionChannelMask = AquisitionChannelMask;
            m_CalculationAllowed = CalculationAllowed;
            m_ROISet = ROISet;
            m_ROIScalingEnabled = ROIScalingEnabled;
            m_LiveAcquisitionChannelOffset = LiveAcquisitionChannelOffset;
            m_ViewerChannelCount = ViewerChannelCount;
            
            // Register for updates of the data
            m_Observer = SubjectManager.CreateObserver(GetType().ToString());
            m_Observer.Register(m_CurrentImageID);
            m_Observer.Register(m_ViewerDimPositions);
            m_Observer.Register(m_CurrentChannelIndex);
            m_Observer.Register(m_CouldBeRGB);
            m_Observer.Register(m_UpdateTrigger);
            m_Observer.Register(m_AquisitionChannelMask);
            m_Observer.Register(m_CalculationAllowed);
            m_Observer.Register(m_ROISet);
            m_Observer.Register(m_ROIScalingEnabled);
            m_Observer.Register(m_LiveAcquisitionChannelOffset);
            m_Observer.UpdateEvent += new ObserverUpdateHandler(m_Observer_UpdateEvent);

            // The result objects must exist before Reset runs, because Reset clears their Object
            // properties. Without them it would throw a NullReferenceException, which its
            // DMException handler does not catch.
            CreateResultObject();
            Reset();
            // Draws the initial histogram; it returns at once if Reset found no image or no
            // matching slice.
            CreateHistogram();
        }

        /// <summary>
        /// All three result objects share the same property-to-label table and differ only in their
        /// names.
        /// </summary>
        public void CreateResultObject() {
            Hashtable hshPropertyToLabel = new Hashtable();
            hshPropertyToLabel.Add("Channels", "The Channel");
            m_ResultObject = m_Results.CreateResultObject(hshPropertyToLabel, "FullFrameHistogram Graph");
            
            m_ResultObjectGreen = m_Results.CreateResultObject(hshPropertyToLabel,  
                "FullFrameHistogram Graph Green");
            m_ResultObjectBlue = m_Results.CreateResultObject(hshPropertyToLabel, 
                "FullFrameHistogram Graph Blue");
        }
        
        public void Dispose() {
            // Drops the slice before disposing the image it was cut from.
            m_CurrentSubImage = null;
            if (m_CurrentImage != null) {
                m_CurrentImage.Dispose();
            }
            m_CurrentImage = null;
            if (m_Observer != null) {
                m_Observer.Dispose();
            }
            m_Observer = null;
            m_Results = null;
        }

        /// <summary>
        /// Rebuilds m_CurrentSubImage as one X/Y plane of m_CurrentImage for the current channel,
        /// plus the next two channels when the image is treated as RGB. It stays null when there is
        /// no image, when the channel index is negative or out of range, or when the position array
        /// does not fit the image's dimension count.
        /// </summary>
        private void ResetSubImage() {
            m_CurrentSubImage = null;
            if (m_CurrentImage == null) {
                return;
            }

            int[] dimPosition = m_CurrentDimPosition;
            int channelIndex = (int)m_CurrentChannelIndex.Get();

            uint channelMask = (uint)m_AquisitionChannelMask.Get();
            // A zero mask applies no filtering. Otherwise, for example, channel 2 gives bit 4;
            // with mask 3 the AND is 0, so the previous dimension position is used instead.
            if( channelMask != 0 )
            {
                uint currentChannelBitMask = (uint)(1 << channelIndex);
                if( (currentChannelBitMask & channelMask) == 0 )
                {
                    dimPosition = m_LastDimPosition;
                }
            }

            if( channelIndex < 0)
            {
                return;
            }
            
            DMImageDescription parentImageDescr = m_CurrentImage.GetImageDescription();
            int dims = parentImageDescr.NumberOfDimensions;
            // The image must have exactly X and Y plus one dimension per entry of dimPosition; any
            // mismatch leaves the slice null.
            if( dims != (dimPosition.Length + 2) || channelIndex >= parentImageDescr.NumberOfChannels)
            {
                return;
            }
            // The clone keeps the parent's remaining settings while its dimension and channel
            // lists are rebuilt for the slice.
            DMImageDescription imageDescr = (DMImageDescription)parentImageDescr.Clone();
            imageDescr.RemoveAllDimDescriptions();
            imageDescr.RemoveAllChannelDescriptions();                                     
            UInt64 Offset = 0;
            
            // handle RGB/non RGB
            bool isRGB = parentImageDescr.IsRGBImage() && m_CouldBeRGB.Value;
            // RGB needs two more channels after channelIndex. With 3 channels, index 0 passes (0 <
            // 1) but index 1 does not.
            isRGB = isRGB && (channelIndex < (parentImageDescr.NumberOfChannels - 2));
            
            // The first channel's memory offset moves into Offset and its own offset becomes 0, so
            // the sub-image starts at that channel.
            DMChannelDescription channelDescription = parentImageDescr.GetChannelDescription(channelIndex);
            Offset += channelDescription.MemoryOffset.BytesInc;
            channelDescription.MemoryOffset.BytesInc = 0;
            imageDescr.AddChannelDescription(channelDescription, true);
            
            if( isRGB )
            {
                // Green and blue offsets are rebased by the same amount so they stay relative to
                // the new start.
                channelDescription = parentImageDescr.GetChannelDescription(channelIndex + 1);
                channelDescription.MemoryOffset.BytesInc -= Offset;
                imageDescr.AddChannelDescription(channelDescription, true);
                
                channelDescription = parentImageDescr.GetChannelDescription(channelIndex + 2);
                channelDescription.MemoryOffset.BytesInc -= Offset;
                imageDescr.AddChannelDescription(channelDescription, true);
            }
            
            // X and Y are copied unchanged. Each higher dimension is not added and only
            // contributes position times byte increment to Offset, so the slice is
            // two-dimensional. For example, position {3} with an increment of 1048576 bytes adds
            // 3145728 to the channel offset.
            for( int i = 0; i < dims; i++ ) {
                DMDimensionDescription dimDescr = parentImageDescr.GetDimDescription( i );
                if( i < 2 )  {
                    imageDescr.AddDimDescription(dimDescr, true);
                }
                else {
                    Offset += (UInt64)dimPosition[i - 2] * dimDescr.MemoryIncrement.BytesInc;
                    dimDescr.NumberOfElements = 1;
                }
            }

            m_CurrentSubImage = m_CurrentImage.GetSubImage(Offset, imageDescr);
        }

        /// <summary>
        /// Discards the current image and results, then re-reads the dimension position, which also
        /// becomes the last position. It then resolves the current image id through the data
        /// container factory. An id of 0 means no image, and an element that is not an image is
        /// disposed at once. A DMException is swallowed instead of reaching the constructor or the
        /// update handler.
        /// </summary>
        private void Reset() {
            try {
                m_ResultObject.Object = null;
                m_ResultObjectGreen.Object = null;
                m_ResultObjectBlue.Object = null;

                m_CurrentSubImage = null;
                if (m_CurrentImage != null) {
                    m_CurrentImage.Dispose();
                }
                m_CurrentImage = null;
                m_CurrentDimPosition = (int[])m_ViewerDimPositions.Get();
                m_LastDimPosition = m_CurrentDimPosition;
                int id = (int)m_CurrentImageID.Get();
                if( id == 0) {
                    return;
                }
                DMObject aux = DataContainerClient.Instance().GetFactory().GetElement(id);
                if( aux is DMImage ) {
                    m_CurrentImage = (DMImage)aux;
                    ResetSubImage();
                }                    
                else if( aux != null ) {
                    aux.Dispose();
                }
            } 
            catch (DMException ) {            
            }                        
        }
        
        /// <summary>
        /// Computes one histogram Graph per visible channel of the slice: every channel of an RGB
        /// slice, otherwise only the first. When only one channel is visible, the green and blue
        /// results are cleared so that stale graphs from an earlier RGB image are not shown.
        /// </summary>
        private void CreateHistogram() {
            if (m_CurrentSubImage == null) {
                return;
            }

            DMImageDescription imageDescr = m_CurrentSubImage.GetImageDescription();

            bool isRGB = imageDescr.IsRGBImage();
            int visibleChannels = isRGB ? imageDescr.NumberOfChannels : 1;
            Dictionary<EChannelTag, ResultObject> channelToResult = new Dictionary<EChannelTag, ResultObject>();
            channelToResult.Add(EChannelTag.RED, m_ResultObject);
            channelToResult.Add(EChannelTag.GREEN, m_ResultObjectGreen);
            channelToResult.Add(EChannelTag.BLUE, m_ResultObjectBlue);
            
            if (visibleChannels == 1) {
                m_ResultObjectGreen.Object = null;
                m_ResultObjectBlue.Object = null;
            }

            // One Axis is shared by every channel's Graph and only ever grows, so it ends with as
            // many points as the largest bin count.
            Axis axis = new Axis();
            
            for (int channel = 0; channel < visibleChannels; channel++) {
                DMImageDescription channelDescr = (DMImageDescription)imageDescr.Clone();
                channelDescr.RemoveAllChannelDescriptions();
                DMChannelDescription info  = imageDescr.GetChannelDescription(channel);


                ROIEvaluator evaluator = new ROIEvaluator();
                evaluator.ROI = GetROIData();

                DMChannelDescription newInfo = (DMChannelDescription)info.Clone();
                // The channel is isolated by taking a sub-image at its own memory offset and
                // describing that sub-image as starting at offset 0.
                newInfo.MemoryOffset.BytesInc = 0;
                channelDescr.AddChannelDescription(newInfo, true);
                IImage subImage = m_CurrentSubImage.GetSubImage(info.MemoryOffset.BytesInc, channelDescr); // get the image of current channel
                evaluator.InputImage = subImage;

                // Non-RGB slices and channels tagged UNKNOWN go to m_ResultObject; RGB channels
                // tagged RED, GREEN or BLUE go to the matching result object.
                ResultObject resultObject = m_ResultObject;                
                if (isRGB && newInfo.ChannelTag != EChannelTag.UNKNOWN) {
                    resultObject = channelToResult[newInfo.ChannelTag];
                }

                
                try {
                    ROIStatistics stats = evaluator.GetStatistics();
                    int bins = stats.Histogram.Length;
                    Graph graph = new Graph(axis);
                    graph.Label = ResObj.Instance.GetString("ID_CalculatorHistogram_Label");

                    
                    // Bin i becomes axis index i, with the bin count as its value; a 256-bin
                    // histogram, for example, fills axis points 0 to 255.
                    for (int i = 0; i < bins; ++i) {
                        if( axis.Count <= i ) {
                            axis.Add(i);    // create the 1st axes (x-axes) based on number of bins
                        }
                        GraphValue point;
                        point.AxisIndex = (uint)i;
                        point.Value = stats.Histogram[i];
                        graph.Add(point);
                    }
                    resultObject.Object = graph;

                } catch (Exception e) {
                    DebugTracer debugTracer = new DebugTracer();
                    debugTracer.Write(e);
                    debugTracer.Trace();
                    break;
                }
            }
        }

        /// <summary>
        ///   Specifies the ROI that shall be evaluated or null for the whole image
        /// </summary>
        /// <returns></returns>
        private CommonDataStructures.ROIs.ROI GetROIData() {
            ObjectChangeDescription changeDescr = (ObjectChangeDescription)m_ROISet.Get();
            ROISet roiSet = (ROISet)changeDescr.Object;
            bool ROIsEnabled = (bool)m_ROIScalingEnabled.Get();
            ROI roi = null;
            
            // The ROI is looked up only when ROI scaling is enabled and the set has entries;
            // otherwise null is returned.
            if (ROIsEnabled && roiSet.Count > 0) {
                int roiChannelIndex = -1;
                int LiveChannels = (int)m_ViewerChannelCount.Get();
                
                int CurrChannel = (int)m_CurrentChannelIndex.Get();
                int channel = (int)m_CurrentChannelIndex.Get();

                // Both branches leave roiChannelIndex equal to the current channel index.
                if (channel >= LiveChannels)
                {
                    roiChannelIndex = channel;
                }
                else {
                    roiChannelIndex = CurrChannel;
                }

                // If several ROIs share that channel, the last one in the set is used.
                foreach (ROI ROI in roiSet)
                {
                    if (ROI.Channel == roiChannelIndex)
                        roi = ROI;
                }
            }            
            return roi;
        }

        private void CalculateHistogram(ROIEvaluator evaluator) {
        }
        
        /// <summary>
        /// Handles each change of the registered entries. Trigger, mask, dimension and channel
        /// changes only rebuild the slice. Changes of the image id, ROI scaling or
        /// CalculationAllowed go through Reset. Nothing is recalculated while CalculationAllowed is
        /// false.
        /// </summary>
        private void m_Observer_UpdateEvent(object source, EventArgs e) {
            bool resetImage = false;
            bool calculate = false;
                       
            //
            // Determine what the biggest change is
            //
            calculate |= m_Observer.HasEntryChanged(m_UpdateTrigger); 
            calculate |= m_Observer.HasEntryChanged(m_AquisitionChannelMask); 
            resetImage |= m_Observer.HasEntryChanged(m_CurrentImageID); 
            resetImage |= m_Observer.HasEntryChanged(m_ROIScalingEnabled); 

            bool calculateCalculationAllowed = true;
            resetImage |= m_Observer.HasEntryChanged(m_CalculationAllowed);
            calculateCalculationAllowed = (bool)m_CalculationAllowed.Get();
            if (!calculateCalculationAllowed) {
                return;
            }
            
            bool changeOfDimPosFound = false;
            if (m_Observer.HasEntryChanged(m_ViewerDimPositions)) {
                // The old position is saved as m_LastDimPosition before the new one is read, for
                // the acquisition-mask fallback in ResetSubImage.
                m_LastDimPosition = m_CurrentDimPosition;
                m_CurrentDimPosition = (int[])m_ViewerDimPositions.Get();
                changeOfDimPosFound = true;
            }
            changeOfDimPosFound |= m_Observer.HasEntryChanged(m_CurrentChannelIndex);
            // End


            //
            // Reset the data if necessary
            //
            if (resetImage) {
                Reset();
            }
            else {
                // Without a reset, the slice is rebuilt from the current position and channel; if
                // no slice results, no histogram is drawn.
                ResetSubImage();
                calculate = true;
                if (m_CurrentSubImage == null) {
                    return;
                }
            }

            //
            // Live acquisition running?
            //
            bool skipCalculation = (ServerStateNode_Root.Instance.Acquire.ScanState.Value != 0);
            // A non-zero ScanState is treated as a running acquisition. In that case very large
            // frames are not histogrammed, and the results are cleared instead.
            if (skipCalculation) {
                Rectangle frame = m_CurrentSubImage.FrameRectangle;

                if (frame.Height > MAX_LINE_CALC_HEIGHT && frame.Width > MAX_LINE_CALC_WIDTH)
                {
                    m_ResultObject.Object = null;
                    m_ResultObjectGreen.Object = null;
                    m_ResultObjectBlue.Object = null;
                    return;
                }
            }
            

            CreateHistogram();
        }
    }
}
