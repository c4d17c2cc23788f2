/*
 * Hosts a grid of viewer partitions for the current image and keeps them in step with one shared
 * singleton subject node. There is a partition for each active channel, plus optional overlay,
 * ortho-sectioning and filter-plugin partitions. Subject changes arrive through a validator, which
 * rebuilds the partition list, rearranges it, or pushes values such as the QLUT or frame index
 * into every per-display subject in DisplayArray. RebuildPartitions creates partitions in a fixed
 * order, and their positions are the indices used by ActivePartitionIndex and the focus
 * decorators; ArrangePartitions then sizes them into a grid or shows one alone. A separate
 * observer configures the ratio filter, which follows a shading filter in a chain wrapped as a
 * filter plugin, and Snapshot stitches the partitions' own snapshots into one bitmap using the
 * last grid size.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using CommonDataStructures.ROIs;
using ImageProcessing;
using LASLife.Viewer.Decorator;
using TaldeVel;
using LASLife.Commands;
using SoftwarePatterns;
using GUISubject;

namespace LASLife.Viewer {

    /// <summary>
    /// Every instance passes the static SubjectNode.Instance to the base constructor and also
    /// stores it in m_ViewerSubject, so all viewers of this type read and write the same view, LUT,
    /// ratio and annotation entries.
    /// </summary>
    public class ViewerControlMultiple : ViewerControl, IViewerDecoratable, IViewerSnapshootable {

        /// <summary>
        /// Singleton node that adds the multi-partition viewer entries to the base viewer node; its
        /// one instance is built by the static field initializer below, and the private constructor
        /// prevents any other.
        /// </summary>
        public sealed class SubjectNode : ViewerControl.SubjectNode {
            private static readonly SubjectNode m_Instance = new SubjectNode();

            private SubjectNode() {
                // The entry fields are null until this call has run, so it must stay inside the
                // constructor, before Instance can hand the node out.
                InitializeEntries();
            }

            /// <summary>
            /// Creates each entry on m_Subject under a string name with its default value; the
            /// defaults below are what every viewer sees before anything sets them.
            /// </summary>
            private void InitializeEntries() {
                // View
                ViewMode = m_Subject.CreateEntry<EViewMode>("ViewMode", EViewMode.eChannel);
                // Position in m_PartitionList; UpdateActivePartition resets it to 0 when it is out
                // of range, and ArrangePartitions does the same when a non-grid view mode points
                // past the list.
                ActivePartitionIndex = m_Subject.CreateEntry <int>("ActivePartitionIndex", 0);
                // Stays 0 until UpdateActivePartition writes the channel mask of the active
                // partition; the validator matches later changes against partition masks.
                FocusedChannelMask = m_Subject.CreateEntry<uint>("FocusedChannelMask", 0);

                // LUT
                CurrentQLUT = m_Subject.CreateEntry<string>("CurrentQLUT", "");
                // Forwarded unchanged to the LUTSettingsStatus entry of every display subject
                // whenever it changes.
                LUTSettingsStatus = m_Subject.CreateEntry<int>("LUTSettingsStatus", 0);
                UseBackgroundLUT = m_Subject.CreateEntry<bool>("UseBackgroundLUT", true);

                // Coloc
                ScatterplotMatrix = m_Subject.CreateEntry<byte[,]>(
                    "ScatterplotMatrix", new byte[0, 0]);
                // Default lookup mode copied into each new display subject and rebroadcast to all
                // of them on change.
                ColocDisplayMode = m_Subject.CreateEntry<EScatterplotLookupMode>(
                    "ColocDisplayMode", EScatterplotLookupMode.eCross);

                // Plugins
                FilterPlugins = m_Subject.CreateEntry<FilterPlugin[]>(
                    "FilterPlugins", new FilterPlugin[] { });

                GalleryEnabled = m_Subject.CreateEntry<bool>("GalleryEnabled", false);
                HistogramEnabled = m_Subject.CreateEntry<bool>("HistogramEnabled", false);

                // Statistics
                AutoScalingEnabled = m_Subject.CreateEntry<bool>("AutoScalingEnabled", false);
                ROIScalingEnabled = m_Subject.CreateEntry<bool>("ROIScalingEnabled", false);

                // Annotations
                AnnotationCountValue = m_Subject.CreateEntry<uint>(
                    "AnnotationCountValue", 1);
                AnnotationColour = m_Subject.CreateEntry<Color>(
                    "AnnotationColour", Color.Green);
                AnnotationFinalColour = m_Subject.CreateEntry<Color>(
                    "AnnotationFinalColour", Color.Red);
                // The Font object is created once for the singleton, so every viewer that reads
                // this default gets the same instance.
                AnnotationFont = m_Subject.CreateEntry<Font>(
                    "AnnotationFont", new Font("Arial", 10));
                AnnotationWidth = m_Subject.CreateEntry<int>(
                    "AnnotationWidth", 100);
                AnnotationHeight = m_Subject.CreateEntry<int>(
                    "AnnotationHeight", 20);
                AnnotationStatus = m_Subject.CreateEntry<ulong>(
                    "AnnotationStatus", 0);

                // linescan
                YSelection = m_Subject.CreateEntry<double>(
                   "YSelection", 0);
                YSelectionVisible = m_Subject.CreateEntry<bool>("YSelectionVisible", false);

                // Ratio
                RatioParams = m_Subject.CreateEntry<Quantification.ParamsImageRatioCalculator>(
                    "RatioParams", new Quantification.ParamsImageRatioCalculator());

                RatioActive = m_Subject.CreateEntry<bool>(
                     "RatioActive", false);

                IsCrosshairActive = m_Subject.CreateEntry<bool>("IsCrosshairActive", false);

                ShowRangeRoiOnXY = m_Subject.CreateEntry<bool>("ShowRangeRoiOnXY", true);

                // GIST: events of the shown frame, marked on the displays
                GISTEvents = m_Subject.CreateEntry<double[]>("GISTEvents", new double[0]);
            }

            /// <summary>
            /// Single access point for the shared node; the control constructor and the per-display
            /// code both go through it.
            /// </summary>
            public static SubjectNode Instance { get { return m_Instance; } }

            /// <summary>
            /// Holds one ViewerDisplay.SubjectNode for each display created by
            /// CreateNewDisplaySubject. RebuildPartitions clears it, and the validator loops over
            /// it to push QLUT, LUT status, frame index and scatterplot settings to every live
            /// display.
            /// </summary>
            public ViewerDisplay.SubjectNodeArray DisplayArray =
                new ViewerDisplay.SubjectNodeArray();

            /// <summary>
            /// eChannel lays out all partitions as a grid; any other value makes ArrangePartitions
            /// show only the partition at ActivePartitionIndex. SwitchCurrentImageTo checks for
            /// eSingle in particular.
            /// </summary>
            public ITSubjectEntry<EViewMode> ViewMode;
            public ITSubjectEntry<int> ActivePartitionIndex;
            /// <summary>
            /// Channel mask of the focused partition; when something else sets it, the validator
            /// selects the partition whose ChannelMask equals it.
            /// </summary>
            public ITSubjectEntry<uint> FocusedChannelMask;

            /// <summary>
            /// Name of the QLUT applied to every display subject; new displays copy the current
            /// value when they are created.
            /// </summary>
            public ITSubjectEntry<string> CurrentQLUT;
            public ITSubjectEntry<int> LUTSettingsStatus;
            public ITSubjectEntry<bool> UseBackgroundLUT;

            /// <summary>
            /// Copied into each display subject; defaults to a 0-by-0 matrix.
            /// </summary>
            public ITSubjectEntry<Byte[,]> ScatterplotMatrix;
            public ITSubjectEntry<EScatterplotLookupMode> ColocDisplayMode;

            /// <summary>
            /// Each entry with bActive set gets its own partition on rebuild; a scatterplot filter
            /// is shown only for non-RGB images with more than one channel.
            /// </summary>
            public ITSubjectEntry<FilterPlugin[]> FilterPlugins;

            public ITSubjectEntry<bool> GalleryEnabled;
            public ITSubjectEntry<bool> HistogramEnabled;

            public ITSubjectEntry<bool> AutoScalingEnabled;
            public ITSubjectEntry<bool> ROIScalingEnabled;

            public ITSubjectEntry<uint> AnnotationCountValue;
            public ITSubjectEntry<Color> AnnotationColour;
            public ITSubjectEntry<Font> AnnotationFont;
            public ITSubjectEntry<int> AnnotationWidth;
            public ITSubjectEntry<int> AnnotationHeight;
            public ITSubjectEntry<Color> AnnotationFinalColour;
            public ITSubjectEntry<ulong> AnnotationStatus;

            /// <summary>
            /// Passed, together with YSelectionVisible, to the DecoratorYSelection on every channel
            /// display.
            /// </summary>
            public ITSubjectEntry<double> YSelection;
            public ITSubjectEntry<bool> YSelectionVisible;

            /// <summary>
            /// Source settings for the ratio filter; OnUpdateRatioObserver translates them into a
            /// RatioFilter.ParameterSet and writes back the scaling range and a cleared AutoScale.
            /// </summary>
            public ITSubjectEntry<Quantification.ParamsImageRatioCalculator> RatioParams;
            /// <summary>
            /// When false, the ratio filter plugin is removed from the chain; when true, it is
            /// activated or added.
            /// </summary>
            public ITSubjectEntry<bool> RatioActive;

            public ITSubjectEntry<bool> IsCrosshairActive;

            public ITSubjectEntry<bool> ShowRangeRoiOnXY;

            /// <summary>
            /// The GIST events of the shown frame: x and y in image pixels, one pair after the
            /// other; empty when there are none.
            /// </summary>
            public ITSubjectEntry<double[]> GISTEvents;
        }

        /// <summary>
        /// Order matters here: the shared decorators must exist before RebuildPartitions registers
        /// them on every display and partition created below.
        /// </summary>
        public ViewerControlMultiple() : base(SubjectNode.Instance) {
            BackColor = Color.Black;
            Name = "ViewerControlMultiple";

            // create viewer-multiple-specific decorators that are global to all partitions
            m_Decorator = new DecoratorPartitionSelector(this);
            // A single "Snapshot All" decorator is registered for mouse events on each display and
            // partition, so the one instance serves the whole viewer.
            m_DecoratorSnapshotAll = new DecoratorSnapshot(this, "Snapshot All");

            // register decorators that want "our" events
            EventProxy.RegisterDecoratorWithEventSet(m_Decorator, EDecoratorEventSet.eMouse);

            //attach to this ViewerControlMultiple's subject
            m_ViewerSubject = SubjectNode.Instance;
            
            // VALIDATOR
            m_Validator = SubjectManager.CreateValidator("ViewerControlMultiple");
            // The validator reacts to any change in the whole viewer node, because it is
            // registered on the node rather than on single entries; OnUpdateValidator then checks
            // which entries changed.
            m_Validator.UpdateEvent += new ObserverUpdateHandler(OnUpdateValidator);
            m_Validator.Register(m_ViewerSubject);
            // Priority 500 is set explicitly; it decides where this validator runs relative to the
            // others known to SubjectManager.
            m_Validator.Priority = 500;
            
            // OBSERVER
            m_Observer = SubjectManager.CreateObserver("ViewerControlMultipleRatioFilter");
            // The observer is registered only on RatioParams, CurrentImageID and RatioActive, so
            // OnUpdateRatioObserver runs only for ratio-related changes.
            m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateRatioObserver);
            m_Observer.Register(m_ViewerSubject.RatioParams);
            m_Observer.Register(m_ViewerSubject.CurrentImageID);
            m_Observer.Register(m_ViewerSubject.RatioActive);
           
            
            // The shading filter is first in the chain and the ratio filter is added after it, so
            // the ratio is computed on shading-corrected input.
            m_FilterChain = new ImageToImageFilterChain(m_ShadingFilter);
            m_FilterChain.AddFilter(m_RatioFilter);

            // The whole chain, not just the ratio filter, is wrapped as the "RATIO" plugin; the
            // ratio commands add, activate or remove this plugin.
            m_filterPlugin = new FilterPlugin(m_FilterChain, true, "RATIO");
            CommonDataStructures.LUTs.LUTRepository.Instance.GetLUT("Green");
            BitmapFilter d = new BitmapFilter();

            // Does nothing unless the base class has already set m_CurrentImage; positions are not
            // set here but by ArrangePartitions on resize or after a validator-triggered rebuild.
            RebuildPartitions();
        }

        /// <summary>
        /// Unhooks and disposes the validator and observer first, so no subject update can reach
        /// the partitions while they are being disposed; then it disposes the proxy, the selector
        /// decorator and each partition before the base class.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (m_Validator != null) {
                m_Validator.UpdateEvent -= new ObserverUpdateHandler(OnUpdateValidator);
                m_Validator.Dispose();
                m_Validator = null;
            }

            if (m_Observer != null) {
                m_Observer.UpdateEvent -= new ObserverUpdateHandler(OnUpdateRatioObserver);
                m_Observer.Dispose();
                m_Observer = null;
            }

            if (m_EventProxy != null) {
                m_EventProxy.Dispose();
                m_EventProxy = null;
            }

            // m_Decorator is created in the constructor and never set to null, so it is not
            // null-checked here.
            m_Decorator.Dispose();

            // Each partition is removed from Controls before it is disposed, and the list is
            // cleared so Snapshot and the validator see no stale entries.
            foreach (ViewerPartition p in m_PartitionList) {
                Controls.Remove(p);
                p.Dispose();
            }
            m_PartitionList.Clear();

            base.Dispose(disposing);
        }

        /// <summary>
        /// ViewerPartition objects in creation order; an item's position is its partition index for
        /// ActivePartitionIndex, focus decorators, grid placement and snapshots.
        /// </summary>
        private System.Collections.ArrayList m_PartitionList = new System.Collections.ArrayList();

        private SubjectNode m_ViewerSubject = SubjectNode.Instance;
        
        /// <summary>
        /// The grid size is written only by the eChannel branch of ArrangePartitions and read by
        /// Snapshot; until the first grid layout it stays 1 by 1.
        /// </summary>
        private int m_ColumnCount = 1;
        private int m_RowCount = 1;

        /// <summary>
        /// Partition selector shared by all partitions; the constructor hooks it to this control's
        /// mouse events, and each create method hooks it to every display and partition.
        /// </summary>
        private DecoratorPartitionSelector m_Decorator;

        /// <summary>
        /// The same ratio filter instance stays in m_FilterChain for the control's whole life;
        /// OnUpdateRatioObserver replaces only its Parameters.
        /// </summary>
        private RatioFilter m_RatioFilter = new RatioFilter();
        private ShadingCorrectionFilter m_ShadingFilter = new ShadingCorrectionFilter();
        private ImageToImageFilterChain m_FilterChain;
        private FilterPlugin m_filterPlugin;


        private IValidator m_Validator;
        private IObserver m_Observer;
        
        /// <summary>
        /// True while ArrangePartitions runs; RebuildPartitions returns immediately while it is
        /// set, so subject changes made during arranging cannot tear down the partitions being laid
        /// out.
        /// </summary>
        private bool m_bIsArranging = false;

        #region Rebuild & Arrange
        /// <summary>
        /// Builds one zoomable partition for each set bit i of activeChannelMask, for i below the
        /// subject's ChannelCount. With mask 0b101 and three channels, it builds partitions for
        /// channels 0 and 2, with ChannelBitMask values 1 and 4. The list is returned unattached;
        /// the caller inserts it at the front of m_PartitionList.
        /// </summary>
        private System.Collections.ArrayList CreateChannelDisplayPartitions( uint activeChannelMask) {
            // The loop bound is read from the subject's ChannelCount entry here, independently of
            // the local channel count in RebuildPartitions.
            int channelCount = SubjectNode.Instance.ChannelCount.Get();

            System.Collections.ArrayList channelPartitionsList = new System.Collections.ArrayList();
            // True only while the first display is built: it is passed to that display's
            // DecoratorYSelection and cleared right after, so later displays pass false.
            bool ydecoAddedToList = true;
            for(int i=0; i<channelCount; i++) {
                // Bit i of the mask selects channel i; the bit test and the display's
                // ChannelBitMask use the same 1 << i value, so each partition's ChannelMask names
                // exactly one channel.
                if( 0 != ( activeChannelMask & (1 << i) ) ) {
                    // create display
                    ViewerDisplay.SubjectNode displaySubject = CreateNewDisplaySubject();
                    ViewerDisplayScanEnabled currentDisplay = new ViewerDisplayScanEnabled(
                        displaySubject,
                        EDisplayFlags.eAllowQLUT | EDisplayFlags.eAllowScatterplotLookup | EDisplayFlags.eZoomEnabled
                        );
                    // UpdateActivePartition sends this single-bit mask to SmartChannelMask and
                    // FocusedChannelMask when the partition becomes active.
                    currentDisplay.ChannelBitMask = ((uint)(1 << i));
                    currentDisplay.Name = "ViewerDisplay Channel " + i;

                    // create zoom decorator
                    Decorator.DecoratorZoom zoomDecorator = new DecoratorZoom(currentDisplay,
                        m_ViewerSubject.Zoom);

                    // create ROI decorator for big display
                    DecoratorROI bigDisplayROIDecorator = new DecoratorROI(currentDisplay,
                        m_ViewerSubject,
                        displaySubject,
                        i);
                    currentDisplay.EventProxy.RegisterDecoratorWithEventSet(bigDisplayROIDecorator,
                        EDecoratorEventSet.eMouse | EDecoratorEventSet.eKeyboard | EDecoratorEventSet.ePainting);
                    // It watches the display's subject, so it goes with the display.
                    currentDisplay.EventProxy.AssumeOwnershipOf(bigDisplayROIDecorator);

                    //y linescan
                    DecoratorYSelection yDeco = new DecoratorYSelection(currentDisplay, m_ViewerSubject.CurrentImageID, HWServerConnection.ServerStateNode_Root.Instance.Confocal.YLineSelection.CurrentYLevel,
                        m_ViewerSubject.YSelection, m_ViewerSubject.YSelectionVisible, HWServerConnection.ServerStateNode_Root.Instance.Confocal.YLineSelection.CanDo, m_ViewerSubject.CurrentROISetID, ydecoAddedToList);
                    // add the decorator
                    currentDisplay.EventProxy.RegisterDecoratorWithEventSet(yDeco,
                        EDecoratorEventSet.eMouse | EDecoratorEventSet.ePainting);
                        // Cleared after the first display, so only that one gets true.
                        ydecoAddedToList = false;

                    // create partition
                    ViewerPartitionZoom partitionZoom = new ViewerPartitionZoom(((uint)(1 << i)),
                    currentDisplay, m_ViewerSubject.Zoom);


                    
                    partitionZoom.Margin = 6;
                    partitionZoom.TabStop = true;

                    // create focus decorator
                    DecoratorFocus partitionFocus = new DecoratorFocus(partitionZoom, channelPartitionsList.Count, m_ViewerSubject.ActivePartitionIndex);
                    // The focus index is this partition's position in the returned list, which
                    // matches its position in m_PartitionList because the caller inserts the list
                    // at index 0.
                    currentDisplay.EventProxy.RegisterDecoratorWithEventSet(partitionFocus,
                        EDecoratorEventSet.eMouse | EDecoratorEventSet.eFocus);
                    partitionZoom.EventProxy.RegisterDecoratorWithEventSet(partitionFocus,
                        EDecoratorEventSet.eMouse | EDecoratorEventSet.eFocus
                        | EDecoratorEventSet.ePainting);
                    // The focus decorator uses the partition's margin of 6, so what it paints
                    // lines up with the partition's border area.
                    partitionFocus.Margin = partitionZoom.Margin;

                    // create snapshot decorators for big display
                    DecoratorSnapshot bigDisplaySnapshotDecorator = new DecoratorSnapshot(currentDisplay, "Snapshot");
                    currentDisplay.EventProxy.RegisterDecoratorWithEventSet(bigDisplaySnapshotDecorator
                        , EDecoratorEventSet.eMouse);

                    // create crosshair decorators for big display
                    DecoratorTargetCross bigDisplayCrossDecorator = new DecoratorTargetCross(currentDisplay);
                    currentDisplay.EventProxy.RegisterDecoratorWithEventSet(bigDisplayCrossDecorator
                        , EDecoratorEventSet.ePainting);

                    // mark the GIST events of the shown frame
                    DecoratorGISTEvents gistEventsDecorator = new DecoratorGISTEvents(currentDisplay, m_ViewerSubject.CurrentImageID, m_ViewerSubject.GISTEvents);
                    currentDisplay.EventProxy.RegisterDecoratorWithEventSet(gistEventsDecorator, EDecoratorEventSet.ePainting);
                    currentDisplay.EventProxy.AssumeOwnershipOf(gistEventsDecorator);



                    // register with events from partition

                    currentDisplay.EventProxy.RegisterDecoratorWithEventSet(m_Decorator,
                        EDecoratorEventSet.eMouse);
                    partitionZoom.EventProxy.RegisterDecoratorWithEventSet(m_Decorator,
                        EDecoratorEventSet.eMouse);

                    // Both the display and its partition forward mouse events to the shared
                    // decorators, so they get the event wherever inside the partition the user
                    // clicks.
                    currentDisplay.EventProxy.RegisterDecoratorWithEventSet(m_DecoratorSnapshotAll,
                        EDecoratorEventSet.eMouse);
                    partitionZoom.EventProxy.RegisterDecoratorWithEventSet(m_DecoratorSnapshotAll,
                        EDecoratorEventSet.eMouse);

                    

                    // add partition to list
                    channelPartitionsList.Add(partitionZoom);
                }
            }
            // An empty list is returned when no mask bit falls below ChannelCount.
            return channelPartitionsList;
        }

        /// <summary>
        /// Builds the partition for a scatterplot filter plugin. partitionIndex comes from the
        /// caller, which counts partitions already in m_PartitionList plus those created earlier in
        /// the same plugin pass.
        /// </summary>
        private ViewerPartition CreateScatterplotPartition(ScatterplotFilter scatterplotFilter, int partitionIndex) {
            ViewerDisplay.SubjectNode displaySubject = CreateNewDisplaySubject();
            ViewerDisplayObserverEnabled currentDisplay = new ViewerDisplayObserverEnabled(displaySubject,
                EDisplayFlags.eAllowActiveChannelUpdates
                );
            // The display is filtered once now, so the scatterplot has input before the first
            // paint.
            currentDisplay.RefilterInputImage();
            currentDisplay.Name = "ScatterplotDisplay";


            // create scatterplot
            ViewerScatterplot scatterplot = new ViewerScatterplot(displaySubject, currentDisplay, scatterplotFilter);

            // create partition
            uint activeChannelMask = SubjectNode.Instance.ActiveChannels.Get();
            // The partition carries the full active channel mask, so making it active focuses all
            // active channels together.
            ViewerPartitionAspectRatio partitionAspectRatio = new ViewerPartitionAspectRatio(scatterplot, activeChannelMask);
            partitionAspectRatio.Name = "ScatterplotPartition";
            partitionAspectRatio.Margin = 6;
            partitionAspectRatio.TabStop = true;

            // create ROI decorator
            DecoratorROI bigDisplayROIDecorator = new DecoratorROI(
                currentDisplay,
                m_ViewerSubject, 
                displaySubject, 
                -1,
                ROIRepository.ROISetID_Scatterplot);


            // create focus decorator
            DecoratorFocus partitionFocus = new DecoratorFocus(partitionAspectRatio, partitionIndex, m_ViewerSubject.ActivePartitionIndex);

            // add decorator
            currentDisplay.EventProxy.RegisterDecoratorWithEventSet(bigDisplayROIDecorator,
                EDecoratorEventSet.eMouse | EDecoratorEventSet.ePainting);
            // The display's proxy owns the ROI decorator; it uses the scatterplot ROI set and
            // channel -1 rather than a single channel.
            currentDisplay.EventProxy.AssumeOwnershipOf(bigDisplayROIDecorator);

            currentDisplay.EventProxy.RegisterDecoratorWithEventSet(partitionFocus,
                EDecoratorEventSet.eMouse | EDecoratorEventSet.eFocus);
            // The focus decorator is hooked to the display, the scatterplot and the partition, so
            // focus or a click on any layer selects this partition.
            scatterplot.EventProxy.RegisterDecoratorWithEventSet(partitionFocus,
                EDecoratorEventSet.eMouse | EDecoratorEventSet.eFocus); 
            partitionAspectRatio.EventProxy.RegisterDecoratorWithEventSet(partitionFocus,
                EDecoratorEventSet.eMouse | EDecoratorEventSet.eFocus
                | EDecoratorEventSet.ePainting); 
            partitionFocus.Margin = partitionAspectRatio.Margin;

            // create 'snapshot' decorator
            DecoratorSnapshot bigDisplaySnapshotDecorator = new DecoratorSnapshot(scatterplot, "Snapshot");
            // The snapshot decorator captures the scatterplot control but listens on the display's
            // proxy.
            currentDisplay.EventProxy.RegisterDecoratorWithEventSet(bigDisplaySnapshotDecorator
                , EDecoratorEventSet.eMouse);

            //register with events from partition
            currentDisplay.EventProxy.RegisterDecoratorWithEventSet(m_Decorator,
                EDecoratorEventSet.eMouse);
            scatterplot.EventProxy.RegisterDecoratorWithEventSet(m_Decorator,
                EDecoratorEventSet.eMouse);
            partitionAspectRatio.EventProxy.RegisterDecoratorWithEventSet(m_Decorator,
                EDecoratorEventSet.eMouse);

            currentDisplay.EventProxy.RegisterDecoratorWithEventSet(m_DecoratorSnapshotAll,
                EDecoratorEventSet.eMouse);
            partitionAspectRatio.EventProxy.RegisterDecoratorWithEventSet(m_DecoratorSnapshotAll,
                EDecoratorEventSet.eMouse);
            

            // Returned unattached; the caller adds it to the list it builds.
            return partitionAspectRatio;
        }

        /// <summary>
        /// Builds the ortho-sectioning partition; it shares Zoom, CrosshairPosition,
        /// CurrentDimPositions and OrthoRatio with the viewer node, so it follows those entries.
        /// </summary>
        private ViewerPartition CreateOrthoSectioningPartition() {
            ViewerDisplay.SubjectNode displaySubject = CreateNewDisplaySubject();
            ViewerDisplayScanEnabled currentDisplay = new ViewerDisplayScanEnabled(displaySubject,
                EDisplayFlags.eAllowActiveChannelUpdates | EDisplayFlags.eAllowQLUT);
            currentDisplay.RefilterInputImage();
            currentDisplay.Name = "OrthoSectioningDisplay";


            // create ortho slicer
            ViewerOrthoSlicer orthoSectioning = new ViewerOrthoSlicer(displaySubject,
                m_ViewerSubject.Zoom,
                currentDisplay,
                m_ViewerSubject.CrosshairPosition,
                m_ViewerSubject.CurrentDimPositions, m_ViewerSubject.OrthoRatio); 
            

            // create partition
            uint activeChannelMask = SubjectNode.Instance.ActiveChannels.Get();
            // This is a plain ViewerPartition, not the aspect-ratio variant, despite the variable
            // name; its mask is the full active channel set.
            ViewerPartition partitionAspectRatio = new ViewerPartition(orthoSectioning, activeChannelMask);
            partitionAspectRatio.Name = "OrthoSectioningPartition";
            partitionAspectRatio.Margin = 6;
            partitionAspectRatio.TabStop = true;

            // create focus decorator
            DecoratorFocus partitionFocus = new DecoratorFocus(partitionAspectRatio, m_PartitionList.Count, m_ViewerSubject.ActivePartitionIndex);

            // add decorator
            currentDisplay.EventProxy.RegisterDecoratorWithEventSet(partitionFocus,
                EDecoratorEventSet.eMouse | EDecoratorEventSet.eFocus);
            // m_PartitionList.Count is used as the focus index because RebuildPartitions adds this
            // partition right after it is created, after the channel and overlay partitions and
            // before the plugin partitions.
            orthoSectioning.EventProxy.RegisterDecoratorWithEventSet(partitionFocus,
                EDecoratorEventSet.eMouse | EDecoratorEventSet.eFocus); ;
            partitionAspectRatio.EventProxy.RegisterDecoratorWithEventSet(partitionFocus,
                EDecoratorEventSet.eMouse | EDecoratorEventSet.eFocus
                | EDecoratorEventSet.ePainting); ;
            partitionFocus.Margin = partitionAspectRatio.Margin;

            // create 'snapshot' decorator
            DecoratorSnapshot bigDisplaySnapshotDecorator = new DecoratorSnapshot(orthoSectioning, "Snapshot");
            orthoSectioning.EventProxy.RegisterDecoratorWithEventSet(bigDisplaySnapshotDecorator
                , EDecoratorEventSet.eMouse);
            // The same snapshot decorator listens on both the slicer and the display, so either
            // one can start a snapshot of the slicer.
            currentDisplay.EventProxy.RegisterDecoratorWithEventSet(bigDisplaySnapshotDecorator
                , EDecoratorEventSet.eMouse);

            // create aspect ratio decorator
            DecoratorAspectRatio bigDisplayAspectDecorator = new DecoratorAspectRatio(orthoSectioning,
                m_ViewerSubject.OrthoRatio, "Aspect Ratio");
            // The aspect-ratio decorator edits OrthoRatio, the same entry handed to the slicer, so
            // its changes reach the slicer through the subject.
            currentDisplay.EventProxy.RegisterDecoratorWithEventSet(bigDisplayAspectDecorator
                , EDecoratorEventSet.eMouse);

            // register with events from partition

            currentDisplay.EventProxy.RegisterDecoratorWithEventSet(m_Decorator,
                EDecoratorEventSet.eMouse);
            orthoSectioning.EventProxy.RegisterDecoratorWithEventSet(m_Decorator,
                EDecoratorEventSet.eMouse);
            partitionAspectRatio.EventProxy.RegisterDecoratorWithEventSet(m_Decorator,
                EDecoratorEventSet.eMouse);

            currentDisplay.EventProxy.RegisterDecoratorWithEventSet(m_DecoratorSnapshotAll,
                EDecoratorEventSet.eMouse);
            partitionAspectRatio.EventProxy.RegisterDecoratorWithEventSet(m_DecoratorSnapshotAll,
                EDecoratorEventSet.eMouse);


            return partitionAspectRatio;
        }


        /// <summary>
        /// Builds the overlay partition that shows all active channels in one display. Like the
        /// ortho partition, its focus index is m_PartitionList.Count, which is correct only because
        /// RebuildPartitions appends it right after building it.
        /// </summary>
        private ViewerPartition CreateOverlayDisplayPartition() {
            ViewerDisplay.SubjectNode displaySubject = CreateNewDisplaySubject();
            ViewerDisplayScanEnabled currentOverlayDisplay = new ViewerDisplayScanEnabled(displaySubject,
                EDisplayFlags.eAllowActiveChannelUpdates | EDisplayFlags.eAllowScatterplotLookup | EDisplayFlags.eZoomEnabled);
            currentOverlayDisplay.Name = "OverlayDisplay";

            // create overlay
            uint activeChannelMask = SubjectNode.Instance.ActiveChannels.Get();

            // create zoom decorator
            Decorator.DecoratorZoom zoomDecorator = new DecoratorZoom(currentOverlayDisplay, m_ViewerSubject.Zoom);

            // create partition
            ViewerPartitionZoom overlayPartitionZoom = new ViewerPartitionZoom(activeChannelMask, currentOverlayDisplay, m_ViewerSubject.Zoom);
            overlayPartitionZoom.Margin = 6;
            overlayPartitionZoom.TabStop = true;

            // create ROI decorato
            DecoratorROI bigOverlayDisplayROIDecorator = new DecoratorROI(currentOverlayDisplay, m_ViewerSubject, displaySubject, -1);
            // On the overlay, the ROI decorator gets keyboard and painting events but no mouse
            // events, unlike on channel displays, so ROIs are drawn here but not edited with the
            // mouse.
            currentOverlayDisplay.EventProxy.RegisterDecoratorWithEventSet(bigOverlayDisplayROIDecorator,
                EDecoratorEventSet.eKeyboard | EDecoratorEventSet.ePainting);
            currentOverlayDisplay.EventProxy.AssumeOwnershipOf(bigOverlayDisplayROIDecorator);

            // create focus decorator
            DecoratorFocus overlayPartitionFocus = new DecoratorFocus(overlayPartitionZoom, m_PartitionList.Count, m_ViewerSubject.ActivePartitionIndex);
            // The focus decorator gets painting events only from the partition, so the focus frame
            // is painted once per partition.
            currentOverlayDisplay.EventProxy.RegisterDecoratorWithEventSet(overlayPartitionFocus,
                EDecoratorEventSet.eMouse | EDecoratorEventSet.eFocus);
            overlayPartitionZoom.EventProxy.RegisterDecoratorWithEventSet(overlayPartitionFocus,
                EDecoratorEventSet.eMouse | EDecoratorEventSet.eFocus | EDecoratorEventSet.ePainting);
            overlayPartitionFocus.Margin = overlayPartitionZoom.Margin;

            // create 'snapshot' decorator
            DecoratorSnapshot bigDisplaySnapshotDecorator = new DecoratorSnapshot(currentOverlayDisplay, "Snapshot");
            currentOverlayDisplay.EventProxy.RegisterDecoratorWithEventSet(bigDisplaySnapshotDecorator
                , EDecoratorEventSet.eMouse);


            // register with events from partition
            currentOverlayDisplay.EventProxy.RegisterDecoratorWithEventSet(m_Decorator,
                EDecoratorEventSet.eMouse);
            overlayPartitionZoom.EventProxy.RegisterDecoratorWithEventSet(m_Decorator,
                EDecoratorEventSet.eMouse);

            currentOverlayDisplay.EventProxy.RegisterDecoratorWithEventSet(m_DecoratorSnapshotAll,
                EDecoratorEventSet.eMouse);
            overlayPartitionZoom.EventProxy.RegisterDecoratorWithEventSet(m_DecoratorSnapshotAll,
                EDecoratorEventSet.eMouse);

            return overlayPartitionZoom;
        }

        /// <summary>
        /// Creates one partition for each active plugin, in plugin order. Each focus index is
        /// m_PartitionList.Count plus the partitions already made in this pass, which equals the
        /// final position because the caller appends the whole list with AddRange. Inactive plugins
        /// and skipped scatterplots take no index.
        /// </summary>
        private System.Collections.ArrayList CreateFilterPluginDisplayPartitions(FilterPlugin[] filterPluginList) {
            System.Collections.ArrayList partitionList = new System.Collections.ArrayList();

            for (int i = 0; i < filterPluginList.Length; ++i) {
                // Inactive plugins are passed over and take no partition index.
                if (filterPluginList[i].bActive) {
                    if (filterPluginList[i].Filter is ScatterplotFilter) {
                        // Callers must set m_CurrentImage first; RebuildPartitions calls this only
                        // inside its null check.
                        if (!m_CurrentImage.GetImageDescription().IsRGBImage() && m_CurrentImage.GetImageDescription().NumberOfChannels > 1) {
                            // A scatterplot needs at least two separate channels, so RGB and
                            // single-channel images get no scatterplot partition.
                            partitionList.Add(CreateScatterplotPartition(filterPluginList[i].Filter as ScatterplotFilter, m_PartitionList.Count + partitionList.Count));
                        }
                    } else {
                        ViewerDisplay.SubjectNode displaySubject = CreateNewDisplaySubject();
                        // Flags 0 gives this display none of the channel, QLUT, scatterplot or
                        // zoom options that the other displays set.
                        ViewerDisplayScanEnabled filterPluginDisplay = new ViewerDisplayScanEnabled(displaySubject, 0);
                        filterPluginDisplay.Name = "ExternalFilterDisplay" + i.ToString();
                        // ExternalFilter must be set before RefilterInputImage so the first
                        // filtering pass already uses the plugin's filter.
                        filterPluginDisplay.ExternalFilter = filterPluginList[i].Filter;
                        filterPluginDisplay.RefilterInputImage();

                        // create overlay
                        uint activeChannelMask = SubjectNode.Instance.ActiveChannels.Get();

                        // create zoom decorator
                        Decorator.DecoratorZoom zoomDecorator = new DecoratorZoom(filterPluginDisplay, m_ViewerSubject.Zoom);

                        // create partition
                        ViewerPartitionZoom filterPluginPartition = new ViewerPartitionZoom(activeChannelMask, filterPluginDisplay, m_ViewerSubject.Zoom);
                        filterPluginPartition.Margin = 6;
                        filterPluginPartition.TabStop = true;

                        // create ROI decorato
                        DecoratorROI filterPluginDisplayROIDecorator = new DecoratorROI(filterPluginDisplay, m_ViewerSubject, displaySubject);
                        filterPluginDisplay.EventProxy.RegisterDecoratorWithEventSet(filterPluginDisplayROIDecorator,
                            EDecoratorEventSet.eMouse | EDecoratorEventSet.eKeyboard | EDecoratorEventSet.ePainting);
                        filterPluginDisplay.EventProxy.AssumeOwnershipOf(filterPluginDisplayROIDecorator);

                        // create focus decorator
                        DecoratorFocus filterPluginPartitionFocus = new DecoratorFocus(filterPluginPartition, m_PartitionList.Count + partitionList.Count, m_ViewerSubject.ActivePartitionIndex);
                        // The focus decorator gets the same index as the focus index computed
                        // above, so selecting this partition sets ActivePartitionIndex to its
                        // final place in m_PartitionList.
                        filterPluginDisplay.EventProxy.RegisterDecoratorWithEventSet(filterPluginPartitionFocus,
                            EDecoratorEventSet.eMouse | EDecoratorEventSet.eFocus);
                        filterPluginPartition.EventProxy.RegisterDecoratorWithEventSet(filterPluginPartitionFocus,
                            EDecoratorEventSet.eMouse | EDecoratorEventSet.eFocus | EDecoratorEventSet.ePainting);
                        filterPluginPartitionFocus.Margin = filterPluginPartition.Margin;

                        // create 'snapshot' decorator
                        DecoratorSnapshot bigDisplaySnapshotDecorator = new DecoratorSnapshot(filterPluginDisplay, "Snapshot");
                        filterPluginDisplay.EventProxy.RegisterDecoratorWithEventSet(bigDisplaySnapshotDecorator
                            , EDecoratorEventSet.eMouse);

                        // mark the GIST events of the shown frame
                        DecoratorGISTEvents gistEventsDecorator = new DecoratorGISTEvents(filterPluginDisplay, m_ViewerSubject.CurrentImageID, m_ViewerSubject.GISTEvents);
                        filterPluginDisplay.EventProxy.RegisterDecoratorWithEventSet(gistEventsDecorator, EDecoratorEventSet.ePainting);
                        // Owned by the display's proxy, like the ROI decorator above.
                        filterPluginDisplay.EventProxy.AssumeOwnershipOf(gistEventsDecorator);


                        // register with events from partition
                        filterPluginDisplay.EventProxy.RegisterDecoratorWithEventSet(m_Decorator,
                            EDecoratorEventSet.eMouse);
                        filterPluginPartition.EventProxy.RegisterDecoratorWithEventSet(m_Decorator,
                            EDecoratorEventSet.eMouse);

                        filterPluginDisplay.EventProxy.RegisterDecoratorWithEventSet(m_DecoratorSnapshotAll,
                            EDecoratorEventSet.eMouse);
                        filterPluginPartition.EventProxy.RegisterDecoratorWithEventSet(m_DecoratorSnapshotAll,
                            EDecoratorEventSet.eMouse);

                        partitionList.Add(filterPluginPartition);
                    }
                }
            }

            return partitionList;
        }

        /// <summary>
        /// rebuild partitions
        /// </summary>
        private void RebuildPartitions()
        {
            // Returns early while ArrangePartitions is running, so a rebuild requested from inside
            // arranging is dropped, not deferred.
            if (m_bIsArranging)
                return;

        
            // Without a current image nothing is torn down, and the old partitions stay in place.
            if (m_CurrentImage != null)
            {
                // delete old partitions
                foreach (ViewerPartition p in m_PartitionList)
                {
                    p.Dispose();
                }
                // The old partitions are disposed and forgotten before any new ones are built, so
                // indices restart at 0.
                m_PartitionList.Clear();
                foreach (ViewerPartition p in this.Controls)
                {
                    this.Controls.Remove(p);
                }

                //remove all display subjects for new partition creation
                m_ViewerSubject.DisplayArray.Clear();
                
                // DisplayArray has just been cleared, so later broadcasts reach only the display
                // subjects created during this rebuild.
                uint activeChannelMask = SubjectNode.Instance.ActiveChannels.Get();

                #region ChannelDisplay
                int channelCount = SubjectNode.Instance.ChannelCount.Get();
                // If the subject's channel count disagrees with the image, the image wins and only
                // the first channel is shown. For example, ChannelCount 3 with a 2-channel image
                // gives mask 0x1 and count 2.
                if (channelCount != m_CurrentImage.GetImageDescription().NumberOfChannels)
                {
                    activeChannelMask = 0x1;
                    channelCount = m_CurrentImage.GetImageDescription().NumberOfChannels;
                }

                // Counts the active channels within range; mask 0b011 with two channels gives 2,
                // which is enough for an overlay partition.
                int imageChannelCount = 0;
                for (int c = 0; c < channelCount; ++c)
                {
                    if (0 != (activeChannelMask & (1 << c)))
                        imageChannelCount++;
                }

                bool overlay = SubjectNode.Instance.Overlay.Get();

                // RGB images get no per-channel partitions; the view mode is set back to the grid,
                // and the overlay partition below becomes the only image partition.
                if (!m_CurrentImage.GetImageDescription().IsRGBImage())
                {
                    m_PartitionList.InsertRange(0, CreateChannelDisplayPartitions(activeChannelMask));
                }
                else
                {
                    SubjectNode.Instance.ViewMode.Set(EViewMode.eChannel);
                }
                #endregion
                
                #region OverlayDisplay
                // The overlay needs the Overlay entry and more than one active channel, except for
                // RGB images, which always get it.
                if ((overlay && imageChannelCount > 1) || m_CurrentImage.GetImageDescription().IsRGBImage())
                {
                    m_PartitionList.Add(CreateOverlayDisplayPartition());
                }
                #endregion

                #region SlicerDisplay
                // Partitions are appended in a fixed order: channels, overlay, ortho-sectioning,
                // then plugins. ActivePartitionIndex and the focus decorators rely on this order.
                if (SubjectNode.Instance.OrthoSectioning.Get())
                {
                    m_PartitionList.Add(CreateOrthoSectioningPartition());
                }
                #endregion

                #region FilterPluginDisplays
                // Filter plugin partitions come last. Their focus index is m_PartitionList.Count
                // plus the number of plugin partitions created before them.
                m_PartitionList.AddRange(CreateFilterPluginDisplayPartitions(SubjectNode.Instance.FilterPlugins.Get()));
                #endregion

                // Partitions are added as child controls here but get no size or location until
                // ArrangePartitions runs.
                foreach (ViewerPartition p in m_PartitionList)
                {
                    Controls.Add(p);
                }
            }
        }

        /// <summary>
        /// Places partitions inside the client area. In eChannel mode it picks the rows-by-columns
        /// grid that shows the most image area per partition; in any other mode it fills the client
        /// area with the active partition alone. m_bIsArranging is set for the whole run, so any
        /// rebuild requested meanwhile is skipped.
        /// </summary>
        private void ArrangePartitions() {
            m_bIsArranging = true;
            try {
                if (m_PartitionList.Count > 0) {
                    EViewMode viewMode = m_ViewerSubject.ViewMode.Get();
                    
                    // The grid is sized from the first partition's natural size, so every
                    // partition is assumed to have that image aspect ratio.
                    if (viewMode == EViewMode.eChannel) {
                        IViewerPositionable firstPartition = m_PartitionList[0] as IViewerPositionable;
                        if (firstPartition != null) {

                            Size naturalSize = firstPartition.NaturalSize;
                            // A zero width or height leaves the layout unchanged, and it also
                            // keeps the aspect ratio from being divided by zero.
                            if (naturalSize.Width != 0 && naturalSize.Height != 0) {
                                double imageAspectRatio = (double)naturalSize.Width / naturalSize.Height;

                                // A zero client height gives an infinite or NaN ratio, which the
                                // comparisons below pass over without throwing.
                                double viewerAspectRatio = (double)ClientRectangle.Width / (double)ClientRectangle.Height;

                                // Starts with every partition in one row; the loop below tries
                                // every row count from 1 to n, with columns = ceil(n / rows).
                                m_ColumnCount = m_PartitionList.Count;
                                m_RowCount = 1;

                                double comparevalue = 0;
                                double maxcompare = 0;
                                int columnValue = m_ColumnCount;
                                for (int i = m_RowCount; i <= m_PartitionList.Count; ) {
                                    // v·rows/cols is the cell's own aspect ratio. If the image is
                                    // wider than the cell, its width limits it, and the score is
                                    // its area v²/(cols²·a) in units of the client height squared;
                                    // otherwise its height limits it, and the score is a/rows².
                                    // Example: three square images (a = 1) in an 800×400 area (v =
                                    // 2) score 0.444 at 1×3, 0.25 at 2×2 and 0.111 at 3×1, so one
                                    // row of three columns is chosen.
                                    if (imageAspectRatio > viewerAspectRatio * i / columnValue) //to high
                                    {
                                        comparevalue = viewerAspectRatio * viewerAspectRatio / (columnValue * columnValue * imageAspectRatio);
                                    }
                                    else //to wide
                                    {
                                        comparevalue = imageAspectRatio / (i * i);
                                    }
                                    // Strict greater-than keeps the layout with fewer rows when
                                    // two scores tie.
                                    if (comparevalue > maxcompare) {
                                        maxcompare = comparevalue;
                                        m_ColumnCount = columnValue;
                                        m_RowCount = i;
                                    }
                                    ++i;
                                    // Column count for the next row count, for example 3
                                    // partitions over 2 rows gives ceil(1.5) = 2 columns.
                                    columnValue = (int)Math.Ceiling((double)m_PartitionList.Count / i);
                                }
                                // Integer division leaves the remainder of the client area unused
                                // at the right and bottom edges.
                                int partitionWidth = ClientRectangle.Width / m_ColumnCount;
                                int partitionRowHeight = ClientRectangle.Height / m_RowCount;
                                for (int r = 0; r < m_RowCount; ++r) {
                                    for (int c = 0; c < m_ColumnCount; ++c) {
                                        // Row-major order: partition k goes to row k / columns and
                                        // column k % columns, so the last row may have empty
                                        // cells.
                                        int partitionIndex = r * m_ColumnCount + c;
                                        if (partitionIndex < m_PartitionList.Count) {
                                            ViewerPartition partition = m_PartitionList[partitionIndex] as ViewerPartition;
                                            if (partition != null) {
                                                partition.Location = new Point(c * partitionWidth, r * partitionRowHeight);
                                                partition.Size = new Size(partitionWidth, partitionRowHeight);
                                                // Adds back partitions that a non-grid view mode
                                                // removed from Controls earlier.
                                                if (!Controls.Contains(partition)) {
                                                    Controls.Add(partition);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Non-grid modes show only the active partition; every other partition is
                        // taken out of Controls, and the grid branch adds them back later.
                        int partitionIndex = m_ViewerSubject.ActivePartitionIndex.Get();
                        if (partitionIndex < m_PartitionList.Count) {
                            ViewerPartition partition = (ViewerPartition)m_PartitionList[partitionIndex];
                            foreach (ViewerPartition p in m_PartitionList) {
                                if (p == partition) {
                                    p.Size = ClientRectangle.Size;
                                    p.Location = ClientRectangle.Location;
                                    p.Refresh();
                                }
                                else {
                                    this.Controls.Remove(p);
                                }
                            }
                        }
                        else {
                            // An out-of-range index turns off overlay, returns to the grid and
                            // resets the index, then lays out again as a grid. The nested call
                            // clears m_bIsArranging when it finishes.
                            m_ViewerSubject.ActivePartitionIndex.Value = 0;
                            m_ViewerSubject.Overlay.Value = false;
                            m_ViewerSubject.ViewMode.Value = EViewMode.eChannel;
                            ArrangePartitions();
                        }
                    }
                }
            }
            catch (Exception ex) {
                // Layout exceptions are traced and swallowed, so a failed arrange leaves
                // partitions where they were instead of breaking the resize or update that called
                // it.
                DebugTracer tracer = new DebugTracer();
                tracer.Write(ex);
                tracer.Trace();
            }
            // Cleared after the catch, so an exception cannot leave RebuildPartitions blocked for
            // good.
            m_bIsArranging = false;
        }
        #endregion

        #region OnXYZX

        /// <summary>
        /// Each resize recomputes the grid, since the best row and column counts depend on the
        /// client aspect ratio.
        /// </summary>
        protected override void OnResize(EventArgs e) {
            base.OnResize(e);
            ArrangePartitions();
        }

        /// <summary>
        /// Decorator painting runs only when a handler is attached; it draws into the double buffer
        /// filled with BackColor at the control size, which is then copied to the screen unscaled.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
            if (null != DecoratorPaint) {
                Graphics gr = m_DoubleBuffer.GetBufferGraphicsDevice(BackColor, Size);
                DecoratorPaint(this, gr);
                m_DoubleBuffer.PaintBufferUnscaled(e.Graphics, 0, 0);
            }
        }

        /// <summary>
        /// After the base class switches the image, checks in eSingle mode whether the active
        /// partition index still exists for the new image. Exceptions are only traced, so a failed
        /// switch leaves the viewer state as it was at the failure.
        /// </summary>
        protected override void SwitchCurrentImageTo(int imageID, int horizFrameIndex) {
            try {
                // The base switch runs first; the rest of this method then reads the new image.
                base.SwitchCurrentImageTo(imageID, horizFrameIndex);
                if (m_ViewerSubject == null) {
                    m_ViewerSubject = SubjectNode.Instance;
                }
                if (
                    m_ViewerSubject != null &&
                    m_ViewerSubject.ViewMode.Get() == EViewMode.eSingle
                    ) {
                    // Approximates the partition count as the image's channel count plus one when
                    // overlay is on. A 2-channel image with overlay gives 3, so index 2 keeps the
                    // single view and index 3 falls back to the grid.
                    int channels = 0;
                    m_CurrentImage = DataManager.RetrieveImage(imageID);
                    if (m_CurrentImage != null) {
                        channels = m_CurrentImage.GetImageDescription().NumberOfChannels;
                    }
                    if (m_ViewerSubject.Overlay.Get()) {
                        ++channels;
                    }
                    // While the single view stays valid, the channel buttons stay hidden.
                    if (m_ViewerSubject.ActivePartitionIndex.Get() < channels) {
                        m_ViewerSubject.ShowChannelButtons.Set(false);
                    }
                    else {
                        m_ViewerSubject.ViewMode.Set(EViewMode.eChannel);
                    }
                }
            }
            catch (Exception e) {
                DebugSystem.Trace(e.ToString());
            }
        }

        /// <summary>
        /// Handles all viewer node changes in one pass, and the order of the checks matters. Focus
        /// and view-mode changes come first. Structural changes trigger one rebuild and arrange.
        /// The per-display broadcasts come after the rebuild, so they reach the new display
        /// subjects in DisplayArray.
        /// </summary>
        private void OnUpdateValidator(object sender, EventArgs e) {
            bool rebuild = false;
            
            // Updates the focused channel mask and the hardware SmartChannelMask before any
            // rebuild below can change the list.
            if(m_Validator.HasEntryChanged(m_ViewerSubject.ActivePartitionIndex)) {
                UpdateActivePartition();
            }
            // Channel buttons are shown only in grid mode; a view-mode change needs only a new
            // layout, not new partitions.
            if (m_Validator.HasEntryChanged(m_ViewerSubject.ViewMode))
            {
                EViewMode viewMode = m_ViewerSubject.ViewMode.Get();
                if (viewMode == EViewMode.eChannel)
                {
                    m_ViewerSubject.ShowChannelButtons.Set(true);
                }
                else
                {
                    m_ViewerSubject.ShowChannelButtons.Set(false);
                }
                ArrangePartitions();
            }


            // Any of these entries changes which partitions exist, so the list is rebuilt and the
            // viewer returns to grid mode with channel buttons shown.
            if (m_Validator.HasEntryChanged(m_ViewerSubject.Overlay)
                || m_Validator.HasEntryChanged(m_ViewerSubject.OrthoSectioning)
                || m_Validator.HasEntryChanged(m_ViewerSubject.CurrentImageID)
                || m_Validator.HasEntryChanged(m_ViewerSubject.FilterPlugins)
                || m_Validator.HasEntryChanged(m_ViewerSubject.ActiveChannels))
            {
                
                rebuild = true;
                m_ViewerSubject.ViewMode.Value = EViewMode.eChannel;
                m_ViewerSubject.ShowChannelButtons.Value = true;
            }

            // Pushed into the current display subjects before any rebuild; displays created by the
            // rebuild copy CurrentQLUT themselves in CreateNewDisplaySubject.
            if(m_Validator.HasEntryChanged(m_ViewerSubject.CurrentQLUT))
            {
                string qLUTName = m_ViewerSubject.CurrentQLUT.Get();
                foreach (ViewerDisplay.SubjectNode d in m_ViewerSubject.DisplayArray)
                {
                    d.QLUT.Set(qLUTName);
                }
            }

            // Rebuild, arrange, then repaint before UpdateActivePartition, so the index is
            // range-checked against the new list and its mask is sent out.
            if (rebuild) {
                RebuildPartitions();
                ArrangePartitions();
                Update();
                UpdateActivePartition();
            }

            // Each display subject gets the same array reference that the viewer node returned.
            if(m_Validator.HasEntryChanged(m_ViewerSubject.ScatterplotMatrix)) {
                Byte[,] newValue = m_ViewerSubject.ScatterplotMatrix.Get();
                foreach(ViewerDisplay.SubjectNode d in m_ViewerSubject.DisplayArray) {
                    d.ScatterplotMatrix.Set(newValue);
                }
            }

            if(m_Validator.HasEntryChanged(m_ViewerSubject.ColocDisplayMode)) {
                EScatterplotLookupMode newValue = m_ViewerSubject.ColocDisplayMode.Get();
                foreach(ViewerDisplay.SubjectNode d in m_ViewerSubject.DisplayArray) {
                    d.ColocDisplayMode.Set(newValue);
                }
            }

            // Keeps every display on the viewer's current frame; new displays copy the frame index
            // when created.
            if(m_Validator.HasEntryChanged(m_ViewerSubject.CurrentImageFrameIndex)) {
                foreach(ViewerDisplay.SubjectNode d in m_ViewerSubject.DisplayArray) {
                    d.FrameIndex.Set(m_ViewerSubject.CurrentImageFrameIndex.Get());
                }
            }

            if (m_Validator.HasEntryChanged(m_ViewerSubject.LUTSettingsStatus))
            {
                foreach (ViewerDisplay.SubjectNode d in m_ViewerSubject.DisplayArray)
                {
                    d.LUTSettingsStatus.Set(m_ViewerSubject.LUTSettingsStatus.Get());
                }
            }

            // if focus was set from awy, update local env.
            if (m_Validator.HasEntryChanged(m_ViewerSubject.FocusedChannelMask)) {
                // Looks for the first partition whose mask equals the new focused mask; a channel
                // partition matches a single-bit mask, and overlay or plugin partitions match the
                // full active set.
                bool foundPartition = false;
                for (int i = 0; i < m_PartitionList.Count; ++i) {
                    if (((ViewerPartition)m_PartitionList[i]).ChannelMask == m_ViewerSubject.FocusedChannelMask.Get()) {
                        m_ViewerSubject.ActivePartitionIndex.Set(i);
                        foundPartition = true;
                        break;
                    }
                }
                // With no match, focus moves to the next partition and wraps: with 3 partitions
                // and index 2 it moves to 0. This branch calls UpdateActivePartition itself, so
                // FocusedChannelMask is then set to that partition's mask.
                if (!foundPartition && m_PartitionList.Count > 0) {
                    int index = (m_ViewerSubject.ActivePartitionIndex.Get() + 1) % m_PartitionList.Count;
                    m_ViewerSubject.ActivePartitionIndex.Set(index);
                    UpdateActivePartition();
                }
            }
        }

        /// <summary>
        /// Makes the partition at ActivePartitionIndex the focused one by sending its channel mask
        /// to both the hardware server's SmartChannelMask and FocusedChannelMask. An empty list
        /// leaves everything unchanged.
        /// </summary>
        public void UpdateActivePartition()
        {
            //Update ActivePartitionIndex
            int index = m_ViewerSubject.ActivePartitionIndex.Get();
            if (m_PartitionList.Count > 0)
            {
                // An index past the end resets to 0 in the subject as well, so other readers see
                // the corrected value.
                if (index >= m_PartitionList.Count) {
                    // range check
                    index = 0;
                    m_ViewerSubject.ActivePartitionIndex.Set(0);
                }

                ViewerPartition activePartition = (ViewerPartition)m_PartitionList[index];

                // The hardware side gets the mask before the viewer node, and both get the same
                // value.
                HWServerConnection.ServerStateNode_Root.Instance.Confocal.PanelBox.SmartChannelMask.Set(activePartition.ChannelMask);
                m_ViewerSubject.FocusedChannelMask.Set(activePartition.ChannelMask);
            }
        }
        #endregion

        /// <summary>
        /// Adds a display subject to DisplayArray and fills it with the viewer's current channel,
        /// LUT, frame, image and scatterplot values. Later changes reach it only through the
        /// validator broadcasts, so every display must be created here to stay in sync.
        /// </summary>
        public ViewerDisplay.SubjectNode CreateNewDisplaySubject() {
            ViewerDisplay.SubjectNode subject = m_ViewerSubject.DisplayArray.AddNode();

            subject.ActiveChannels.Set(m_ViewerSubject.ActiveChannels.Get());
            subject.QLUT.Set(m_ViewerSubject.CurrentQLUT.Get());
            subject.LUTSettingsStatus.Set(m_ViewerSubject.LUTSettingsStatus.Get());
            subject.FrameIndex.Set(m_ViewerSubject.CurrentImageFrameIndex.Get());
            subject.InputImageID.Set(m_ViewerSubject.CurrentImageID.Get());
            subject.ScatterplotMatrix.Set(m_ViewerSubject.ScatterplotMatrix.Get());
            subject.ColocDisplayMode.Set(m_ViewerSubject.ColocDisplayMode.Get());

            return subject;
        }

        /// <summary>
        /// handles the updates of the ratio observer.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnUpdateRatioObserver(object sender, EventArgs e)
        {
            //ViewerRatioActive
            if(m_Observer.HasEntryChanged(m_ViewerSubject.RatioParams) || m_Observer.HasEntryChanged(m_ViewerSubject.RatioActive) )
 
            {
                // Both flags are read from the subject, whichever of the two entries changed.
                Quantification.ParamsImageRatioCalculator param = m_ViewerSubject.RatioParams.Get();
                Command commandRemoveRatio=null;

                // Turning ratio off removes the plugin from the chain and returns, so a
                // CurrentImageID change in the same update is not processed.
                if (!m_ViewerSubject.RatioActive.Get())
                {
                    commandRemoveRatio = new CommandRemoveFilterPlugin(m_FilterChain);
                    commandRemoveRatio.Do();

                    return;
                }

                // A fresh parameter set is built each time, so fields not set below keep the set's
                // own defaults.
                RatioFilter.ParameterSet para = new RatioFilter.ParameterSet();
                string set1Name = "0", set2Name = "0";      

                para.ScaleMin = param.ImageScalingMin;
                para.ScaleMax = param.ImageScalingMax;

                // A null map gives channel -1; a map without a "Channels" key leaves the channel
                // at the parameter set's default.
                if (param.NumeratorGraphMap != null)
                {
                    if (param.NumeratorGraphMap.Contains("Channels"))
                    {
                        set1Name = (string)(param.NumeratorGraphMap["Channels"]);

                        // TrimStart removes any leading characters from the set C, h, a, n, e, l,
                        // not the exact prefix, so "Channel2" becomes "2" and gives zero-based
                        // channel 1. A value without "Channel" maps to channel 0, and a
                        // non-numeric remainder throws from double.Parse.
                        if (set1Name.IndexOf("Channel") >= 0)
                            para.channel1 = (int)double.Parse(set1Name.TrimStart("Channel".ToCharArray())) - 1;
                        else
                            para.channel1 = 0;

                    }
                }
                else
                {
                    para.channel1 = -1;
                }

                // Same parsing as above for the second channel, read from NominatorGraphMap.
                if (param.NominatorGraphMap != null)
                {
                    if (param.NominatorGraphMap.Contains("Channels"))
                    {
                        set2Name = (string)(param.NominatorGraphMap["Channels"]);

                        if (set2Name.IndexOf("Channel") >= 0)
                            para.channel2 = (int)double.Parse(set2Name.TrimStart("Channel".ToCharArray())) - 1;
                        else
                            para.channel2 = 0;
                    }
                }
                else
                {
                    para.channel2 = -1;
                }

                // Background slot 0 belongs to the numerator and slot 1 to the NominatorGraphMap
                // side, matching channel1 and channel2.
                para.ChannelBackgroundIntensities[0] = param.NumeratorBackground;
                para.ChannelBackgroundIntensities[1] = param.NominatorBackground;

                // Grynkiewiz mode copies the calibration constants; the rescale set in this branch
                // is replaced by the AutoScale check below in both cases.
                if (param.bCalculateAfterGrynkiewiz)
                {
                    para.Method = RatioMethod.GrynkiewizFuerGleichgewichte;
                    para.Kd = param.KD;
                    para.Rmax = param.Rmax;
                    para.Rmin = param.Rmin;
                    // F0overFs is the quotient Fo / Fs; with Fs of 0 the double division gives
                    // infinity or NaN rather than an exception.
                    para.F0overFs = param.Fo / param.Fs;
                    para.rescale = true;
                }
                else
                {
                    para.Method = RatioMethod.Emission;
                }

                // rescale follows AutoScale alone, whichever method is chosen.
                if (param.AutoScale)
                    para.rescale = true;
                else
                    para.rescale = false;

                // AutoScale is a one-shot request: it is cleared in param before param is written
                // back, so the next update does not rescale again unless asked.
                param.AutoScale = false;

                // ScaleMin and ScaleMax are read back from the filter after assignment, so
                // RatioParams keeps whatever range the filter now reports.
                m_RatioFilter.Parameters = para;
                param.ImageScalingMin = m_RatioFilter.Parameters.ScaleMin;
                param.ImageScalingMax = m_RatioFilter.Parameters.ScaleMax;

                // Writes the changed AutoScale and scale range back into the shared RatioParams
                // entry.
                m_ViewerSubject.RatioParams.Set(param);

                SubjectManager.Update(m_Observer);
                // The ratio plugin is added or reactivated only after the filter has its new
                // parameters.
                commandRemoveRatio = new CommandActivateOrAddFilterPlugin(m_filterPlugin);
                commandRemoveRatio.Do();
            }
            
            //ViewerCurrentImageID
            if (m_Observer.HasEntryChanged(m_ViewerSubject.CurrentImageID))
            {
                // On an image change, the filter keeps all current parameters but rescale is
                // turned off, so a new image does not trigger automatic rescaling.
                Command commandRemoveRatio = null;

                RatioFilter.ParameterSet para = new RatioFilter.ParameterSet();
                para.channel1 = m_RatioFilter.Parameters.channel1;
                para.channel2 = m_RatioFilter.Parameters.channel2;
                para.ChannelBackgroundIntensities[0] = m_RatioFilter.Parameters.ChannelBackgroundIntensities[0];
                para.ChannelBackgroundIntensities[1] = m_RatioFilter.Parameters.ChannelBackgroundIntensities[1];
                para.Method = m_RatioFilter.Parameters.Method;
                para.Kd = m_RatioFilter.Parameters.Kd;
                para.Rmin = m_RatioFilter.Parameters.Rmin;
                para.Rmax = m_RatioFilter.Parameters.Rmax;
                para.F0overFs = m_RatioFilter.Parameters.F0overFs;
                para.ScaleMax = m_RatioFilter.Parameters.ScaleMax;
                para.ScaleMin = m_RatioFilter.Parameters.ScaleMin;
                para.rescale = false;

                m_RatioFilter.Parameters = para;               
               
                //a different image is set as input for scaling filter
                int imageID = ViewerControlMultiple.SubjectNode.Instance.CurrentImageID.Get();
                DMImage CurrentImage = DataManager.RetrieveImage(imageID);
                

                // With ratio off, only the parameter reset above happens; the plugin is neither
                // added nor removed.
                if (m_ViewerSubject.RatioActive.Get())
                {

                    if (CurrentImage != null)
                    {
                        
                        // Both channel indices must exist in the new image and the image must not
                        // be RGB. A 2-channel image with channels 0 and 1 passes; channel 2 fails,
                        // and a channel of -1 always passes this check.
                        if (CurrentImage.GetImageDescription().NumberOfChannels > para.channel1
                            && CurrentImage.GetImageDescription().NumberOfChannels > para.channel2
                            && !CurrentImage.GetImageDescription().IsRGBImage()) 
                        {
                            commandRemoveRatio = new CommandActivateOrAddFilterPlugin(m_filterPlugin);
                            commandRemoveRatio.Do();
                            return;
                        }
                        else
                        {
                            // Images that cannot supply both channels, or are RGB, remove the
                            // ratio plugin from the chain instead.
                            commandRemoveRatio = new CommandRemoveFilterPlugin(m_FilterChain);
                            commandRemoveRatio.Do();
                        }
                    }
                    else
                    {
                        // With no image retrieved for the ID, the plugin is removed as well.
                        commandRemoveRatio = new CommandRemoveFilterPlugin(m_FilterChain);
                        commandRemoveRatio.Do();
                    }
                }         
            }
        }
        #region DecoratorPaint


        #region ViewerSupplyingInterfaces

        /// <summary>
        /// Raised by OnPaint with the buffer's Graphics, so handlers draw over the background and
        /// are shown when the buffer is copied.
        /// </summary>
        public event DecoratorPaintHandler DecoratorPaint;
        

        ViewerEventProxy m_EventProxy = null;
        /// <summary>
        /// Created lazily on first access; the constructor's decorator registration creates it, and
        /// Dispose disposes it.
        /// </summary>
        public ViewerEventProxy EventProxy {
            get {
                if (m_EventProxy == null) {
                    m_EventProxy = new ViewerEventProxy(this);
                }
                return m_EventProxy;
            }
        }
        #endregion

        #endregion


        #region Snapshoot


        /// <summary>
        /// Created in the constructor and shared by every partition.
        /// </summary>
        private DecoratorSnapshot m_DecoratorSnapshotAll;
        
        /// <summary>
        /// Arranges the partitions' snapshots in the last computed grid with 10-pixel gaps. The
        /// width is the widest row sum plus 10 per column gap, and the height is the sum of the
        /// tallest bitmap in each row plus 10 per row gap. Two 200×150 snapshots in one row give a
        /// 410×150 bitmap.
        /// </summary>
        public Bitmap Snapshot() {
            int x = 0, maxY = 0, totalX = 0, totalY = 0;
            // The grid size comes from the last grid layout, so in single view it still uses the
            // earlier row and column counts.
            Bitmap[,] bitmaps = new Bitmap[m_RowCount, m_ColumnCount];

            int subsnap = 0;
            for (int row = 0; row < m_RowCount; ++row) {
                x = 0;
                maxY = 0;

                // Partitions are taken in row-major order, matching the grid layout; once the list
                // runs out, the remaining cells stay null.
                for (int column = 0; column < m_ColumnCount && subsnap < m_PartitionList.Count; ++column, ++subsnap) {
                    
                    Bitmap newSnap = ((ViewerPartition)m_PartitionList[subsnap]).Snapshot();
                    bitmaps[row, column] = newSnap;
                    if(newSnap != null) { 
                        x += newSnap.Width;
                        maxY = Math.Max(newSnap.Height, maxY);
                    }
                }
                // Null snapshots add no width or height, but the gap allowance below still counts
                // every column and row.
                totalX = Math.Max(totalX, x);
                totalY += maxY;
            }
            // Gaps are counted per column and row boundary: (columns - 1) * 10 wide and (rows - 1)
            // * 10 high.
            Bitmap bmp = new Bitmap(totalX + (m_ColumnCount - 1) * 10, totalY + (m_RowCount - 1) * 10);
            Graphics g = Graphics.FromImage(bmp);
            Point pt = new Point(0, 0);
            for (int row = 0; row < m_RowCount; ++row) {
                pt.X = 0;
                maxY = 0;
                for (int column = 0; column < m_ColumnCount; ++column) {
                    Bitmap currentBitmap = bitmaps[row, column];
                    if (currentBitmap != null) {
                        // Bitmaps are drawn at natural size; each row's left edge starts at 0 and
                        // its top at the previous rows' heights plus gaps.
                        g.DrawImageUnscaled(currentBitmap, pt);
                        maxY = Math.Max(currentBitmap.Height, maxY);
                        // A null cell does not advance X, so later bitmaps in that row shift left
                        // into its place.
                        pt.X += currentBitmap.Width + 10;
                    }
                }
                // The next row starts below this row's tallest bitmap plus the 10-pixel gap.
                pt.Y += maxY + 10;
            }

            return bmp;
        }
        #endregion
    }
}
