/*
 * Shows a multidimensional image as three linked orthogonal views: the XY display passed in by the
 * caller, plus XZ and ZY section displays fed from a SectioningFilter. Observers on subject
 * entries drive all behaviour. Changes to the XY image or its status rebuild the section images,
 * and LUT and channel changes are copied from the XY display subject to both section subjects. A
 * crosshair move in any view is mirrored into the other two and into the dimension scroll
 * position, and zoom changes pass between the three zoom subjects and the external zoom subject.
 * RearrangePartitions scales the three zoom partitions into the client area with XZ below XY and
 * ZY to its right, and Snapshot draws the same arrangement into one bitmap.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;

using SoftwarePatterns;
using CommonDataStructures.LUTs;
using TaldeVel;
using ImageProcessing;
using VelmeTro.Drawing;

using LASLife.Viewer.Decorator;
using GUISubject;

namespace LASLife.Viewer
{
    /// <summary>
    /// Owns the XZ and ZY displays, the three zoom partitions and the crosshair decorators, but
    /// shares the XY display, its subject and the crosshair, dimension and aspect entries with the
    /// caller.
    /// </summary>
    public class ViewerOrthoSlicer : LMSBufferedUserControl, IViewerDecoratable, IViewerSnapshootable
    {
        #region Data members

        /// <summary>
        /// Pixel gap between the XY partition and the XZ and ZY partitions; RearrangePartitions
        /// also adds it to the image-element total when it computes the scale.
        /// </summary>
        private const int                    m_GapSize = 20;
        /// <summary>
        /// Height, in image elements, reserved for the strip below and beside XY when the image has
        /// only two dimensions.
        /// </summary>
        private const int                    m_IntensityProfileHeight = 100;
        private ViewerDisplayObserverEnabled m_DisplayXY;
        private ViewerDisplayObserverEnabled m_DisplayXZ;
        private ViewerDisplayObserverEnabled m_DisplayZY;
        private ViewerPartitionZoom          m_PartitionXY;
        private ViewerPartitionZoom          m_PartitionXZ;
        private ViewerPartitionZoom          m_PartitionZY;
        /// <summary>
        /// Subject of the XY display; it is the source of the image ID, LUT, channel, scatterplot
        /// and coloc settings that the section displays copy.
        /// </summary>
        private ViewerDisplay.SubjectNode    m_DisplayXYSubject;
        /// <summary>
        /// Local subject node holding the section display subjects, the XZ/ZY crosshair entries and
        /// one zoom subject per view.
        /// </summary>
        private SubjectNode                  m_Subject;
        private ViewerButtonsZoom.SubjectNode m_ExternalZoomSubject;
        /// <summary>
        /// Fires when the XY input image ID or its status changes.
        /// </summary>
        private IValidator                   m_ValidatorDisplays;
        /// <summary>
        /// Fires when any of the three crosshair positions or the dimension positions change.
        /// </summary>
        private IValidator                   m_ValidatorCrosshairs;
        /// <summary>
        /// Fires when the external zoom subject or the coordinates of one of the three view zooms
        /// change.
        /// </summary>
        private IValidator                   m_ValidatorZoom;
        private IObserver                    m_ObserverLUT;
        /// <summary>
        /// Crosshair position in the XY view; its X is shared with XZ.X and its Y with ZY.Y.
        /// </summary>
        private ITSubjectEntry<Point>        m_EntryCrosshairPositionXY;
        /// <summary>
        /// Positions along the extra dimensions; only element 0 is read or written here, and it is
        /// tied to the Z coordinate of the section crosshairs.
        /// </summary>
        private ITSubjectEntry<int[]>        m_EntryDimPositions;
        /// <summary>
        /// Aspect ratio passed to the SectioningFilter; it starts at 1.0 and UpdateAspectRatio
        /// rebuilds the sections after it changes.
        /// </summary>
        private ITSubjectEntry<double>       m_AspectRatio;
        private SectioningFilter             m_SectioningFilter;
        private IntensityProfileFilter       m_IntensityProfileFilter;
        private DecoratorCrosshair           m_DecoratorCrosshairXY;
        private DecoratorCrosshair           m_DecoratorCrosshairXZ;
        private DecoratorCrosshair           m_DecoratorCrosshairZY;
        /// <summary>
        /// Current section images; they are deleted through Delete() when the XY image changes, and
        /// their ElementIDs become the input IDs of the section displays.
        /// </summary>
        private DMImage                      m_XZSection;
        private DMImage                      m_ZYSection;
        /// <summary>
        /// Number of elements along dimension 2 of the XY image per row of the XZ section; it
        /// converts between a section crosshair Z coordinate and dimPositions[0].
        /// </summary>
        private double                       m_frameLineRatio;
        /// <summary>
        /// Last dimPositions[0] value applied to the section crosshairs, so the same scroll value
        /// does not rebuild the sections twice.
        /// </summary>
        private int                          m_lastDimPosition;

        #endregion

        #region Constructors

        /// <summary>
        /// The order of steps matters. The section displays must exist before the decorators that
        /// draw on them, and the decorators before the partitions are built. Validators are
        /// registered before the first section build, and the partitions are added as child
        /// controls only after that build has run.
        /// </summary>
        public ViewerOrthoSlicer(ViewerDisplay.SubjectNode displayXYSubject, ViewerButtonsZoom.SubjectNode zoomSubject, ViewerDisplayObserverEnabled displayXY, ITSubjectEntry<Point> crosshairPositionXY, ITSubjectEntry<int[]> dimPositions, ITSubjectEntry<double> aspectRatio)
        {
            BackColor = Color.Black;

            SetStyle(ControlStyles.Selectable, true);
            UpdateStyles();

            m_AspectRatio = aspectRatio;
            // Resets the shared aspect ratio to 1.0 whatever value the caller's entry held.
            m_AspectRatio.Set(1.0);

            m_Subject = new SubjectNode();
            m_ExternalZoomSubject = zoomSubject;

            m_DisplayXY = displayXY;
            // The section displays are built here on the local section subjects and may take
            // active-channel and QLUT updates, so the copies made in UpdateSectionDisplaySubjects
            // reach them.
            m_DisplayXZ = new ViewerDisplayScanEnabled(m_Subject.XZDisplay, EDisplayFlags.eAllowActiveChannelUpdates | EDisplayFlags.eAllowQLUT);
            m_DisplayZY = new ViewerDisplayScanEnabled(m_Subject.ZYDisplay, EDisplayFlags.eAllowActiveChannelUpdates | EDisplayFlags.eAllowQLUT);
            m_DisplayXYSubject = displayXYSubject;

            m_EntryCrosshairPositionXY = crosshairPositionXY;
            m_EntryDimPositions = dimPositions;

            m_SectioningFilter = new SectioningFilter();
            m_IntensityProfileFilter = new IntensityProfileFilter();

            // Each crosshair decorator ties a display to that display's image ID entry and its
            // crosshair entry, and it receives mouse and paint events through the display's event
            // proxy.
            m_DecoratorCrosshairXY = new DecoratorCrosshair(m_DisplayXY, m_DisplayXYSubject.InputImageID, m_EntryCrosshairPositionXY);
            m_DecoratorCrosshairXZ = new DecoratorCrosshair(m_DisplayXZ, m_Subject.XZDisplay.InputImageID, m_Subject.CrosshairPositionXZ);
            m_DecoratorCrosshairZY = new DecoratorCrosshair(m_DisplayZY, m_Subject.ZYDisplay.InputImageID, m_Subject.CrosshairPositionZY);

            m_DisplayXY.EventProxy.RegisterDecoratorWithEventSet(m_DecoratorCrosshairXY, EDecoratorEventSet.eMouse | EDecoratorEventSet.ePainting);
            m_DisplayXZ.EventProxy.RegisterDecoratorWithEventSet(m_DecoratorCrosshairXZ, EDecoratorEventSet.eMouse | EDecoratorEventSet.ePainting);
            m_DisplayZY.EventProxy.RegisterDecoratorWithEventSet(m_DecoratorCrosshairZY, EDecoratorEventSet.eMouse | EDecoratorEventSet.ePainting);

            // Each partition wraps one display with its own zoom subject, so the zoom handler can
            // keep the three views' coordinates in step.
            m_PartitionXY = new ViewerPartitionZoom(0, m_DisplayXY, m_Subject.ZoomXY);
            m_PartitionXZ = new ViewerPartitionZoom(0, m_DisplayXZ, m_Subject.ZoomXZ);
            m_PartitionZY = new ViewerPartitionZoom(0, m_DisplayZY, m_Subject.ZoomZY);

            // A change of any partition's natural size triggers a new layout of all three.
            m_PartitionXY.NaturalSizeChanged += new NaturalSizeChangedHandler(OnPartitionNaturalSizeChanged);
            m_PartitionXZ.NaturalSizeChanged += new NaturalSizeChangedHandler(OnPartitionNaturalSizeChanged);
            m_PartitionZY.NaturalSizeChanged += new NaturalSizeChangedHandler(OnPartitionNaturalSizeChanged);

            // XY sits top-left, with XZ below it and ZY to its right (see RearrangePartitions), so
            // these alignments turn each view toward the edges it shares with the others.
            m_PartitionXY.ChildControlAlignment = EChildControlAlignment.eRight | EChildControlAlignment.eBottom;
            m_PartitionXZ.ChildControlAlignment = EChildControlAlignment.eRight | EChildControlAlignment.eTop;
            m_PartitionZY.ChildControlAlignment = EChildControlAlignment.eLeft | EChildControlAlignment.eBottom;

            m_ValidatorDisplays = SubjectManager.CreateValidator("ViewerOrthoSlicerDisplays");
            m_ValidatorDisplays.UpdateEvent += new ObserverUpdateHandler(OnUpdateValidatorDisplays);
            m_ValidatorDisplays.Register(m_DisplayXYSubject.InputImageID);
            m_ValidatorDisplays.Register(m_DisplayXYSubject.InputImageStatus);

            m_ValidatorCrosshairs = SubjectManager.CreateValidator("ViewerOrthoSlicerCrosshairs");
            m_ValidatorCrosshairs.UpdateEvent += new ObserverUpdateHandler(OnUpdateValidatorCrosshairs);
            m_ValidatorCrosshairs.Register(m_Subject.CrosshairPositionXZ);
            m_ValidatorCrosshairs.Register(m_Subject.CrosshairPositionZY);
            m_ValidatorCrosshairs.Register(m_EntryCrosshairPositionXY);
            m_ValidatorCrosshairs.Register(m_EntryDimPositions);

            m_ValidatorZoom = SubjectManager.CreateValidator("ViewerOrthoSlicerZoom");
            m_ValidatorZoom.UpdateEvent += new ObserverUpdateHandler(OnUpdateValidatorZoom);
            m_ValidatorZoom.Register(m_ExternalZoomSubject);
            m_ValidatorZoom.Register(m_Subject.ZoomXY.Coordinates);
            m_ValidatorZoom.Register(m_Subject.ZoomXZ.Coordinates);
            m_ValidatorZoom.Register(m_Subject.ZoomZY.Coordinates);

            m_ObserverLUT = SubjectManager.CreateObserver("ViewerOrthoSlicerLUT");
            m_ObserverLUT.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserverLUT);
            // Only LUT status, active channels and QLUT are watched here; the handler copies them
            // to the section subjects without rebuilding the section images.
            m_ObserverLUT.Register(m_DisplayXYSubject.LUTSettingsStatus);
            m_ObserverLUT.Register(m_DisplayXYSubject.ActiveChannels);
            m_ObserverLUT.Register(m_DisplayXYSubject.QLUT);

            // Settings are copied once before the first build, and UpdateSectionDisplayImages
            // copies them again once the new section IDs are set.
            UpdateSectionDisplaySubjects();
            // Computing the sections can take a while, so the main frame shows a wait cursor for
            // the duration.
            MainFrame.Instance.Cursor = Cursors.WaitCursor;
            this.UpdateSectionDisplayImages();
            MainFrame.Instance.Cursor = Cursors.Default;
            Controls.Add(m_PartitionXY);
            Controls.Add(m_PartitionXZ);
            Controls.Add(m_PartitionZY);


        }

        #endregion

        #region Clean-Up

        /// <summary>
        /// Detaches handlers and disposes validators, displays, partitions and the event proxy,
        /// nulling each field so a second call skips them, then hands off to the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (m_ValidatorDisplays != null)
            {
                // A new delegate built on the same target and method equals the one added, so this
                // removes the handler subscribed in the constructor.
                m_ValidatorDisplays.UpdateEvent -= new ObserverUpdateHandler(OnUpdateValidatorDisplays);
                m_ValidatorDisplays.Dispose();
                m_ValidatorDisplays = null;
            }

            if (m_ValidatorCrosshairs != null)
            {
                m_ValidatorCrosshairs.UpdateEvent -= new ObserverUpdateHandler(OnUpdateValidatorCrosshairs);
                m_ValidatorCrosshairs.Dispose();
                m_ValidatorCrosshairs = null;
            }

            if (m_ValidatorZoom != null)
            {
                m_ValidatorZoom.UpdateEvent -= new ObserverUpdateHandler(OnUpdateValidatorZoom);
                m_ValidatorZoom.Dispose();
                m_ValidatorZoom = null;
            }

            if (m_DisplayXY != null)
            {
                m_DisplayXY.Dispose();
                m_DisplayXY = null;
            }

            if (m_DisplayXZ != null)
            {
                m_DisplayXZ.Dispose();
                m_DisplayXZ = null;
            }

            if (m_DisplayZY != null)
            {
                m_DisplayZY.Dispose();
                m_DisplayZY = null;
            }

            if (m_PartitionXY != null)
            {
                m_PartitionXY.NaturalSizeChanged -= new NaturalSizeChangedHandler(OnPartitionNaturalSizeChanged);
                // Each partition is removed from Controls before it is disposed, so the control
                // collection never holds a disposed child.
                Controls.Remove(m_PartitionXY);
                m_PartitionXY.Dispose();
                m_PartitionXY = null;
            }

            if (m_PartitionXZ != null)
            {
                m_PartitionXZ.NaturalSizeChanged -= new NaturalSizeChangedHandler(OnPartitionNaturalSizeChanged);
                Controls.Remove(m_PartitionXZ);
                m_PartitionXZ.Dispose();
                m_PartitionXZ = null;
            }

            if (m_PartitionZY != null)
            {
                m_PartitionZY.NaturalSizeChanged -= new NaturalSizeChangedHandler(OnPartitionNaturalSizeChanged);
                Controls.Remove(m_PartitionZY);
                m_PartitionZY.Dispose();
                m_PartitionZY = null;
            }
            if (m_EventProxy != null)
            {
                m_EventProxy.Dispose();
                m_EventProxy = null;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Any change to the XY LUT status, QLUT or active channels is copied to both section
        /// displays.
        /// </summary>
        private void OnUpdateObserverLUT(object sender, EventArgs e)
        {
            // Notifications may still arrive after disposal; without this return the handler would
            // read released subjects.
            if (IsDisposed) return;

            if (m_ObserverLUT.HasEntryChanged(m_DisplayXYSubject.LUTSettingsStatus) ||
                m_ObserverLUT.HasEntryChanged(m_DisplayXYSubject.QLUT) ||
                m_ObserverLUT.HasEntryChanged(m_DisplayXYSubject.ActiveChannels))
            {
                UpdateSectionDisplaySubjects();
            }
        }

        private void OnUpdateValidatorDisplays(object sender, EventArgs e)
        {
            if (IsDisposed) return;

            // Display settings are always copied again; the section images are rebuilt only when
            // the image itself or its status changed.
            this.UpdateSectionDisplaySubjects();

            if (m_ValidatorDisplays.HasEntryChanged(m_DisplayXYSubject.InputImageID) ||
                m_ValidatorDisplays.HasEntryChanged(m_DisplayXYSubject.InputImageStatus))
            {
                MainFrame.Instance.Cursor = Cursors.WaitCursor;
                // The old section images are deleted before the rebuild, so when no new sections
                // are made (no dimension positions, or a third dimension that is not Z or T) no
                // stale section is shown again.
                if (m_XZSection != null)
                {
                    m_XZSection.Delete();
                    m_XZSection = null;
                }

                if (m_ZYSection != null)
                {
                    m_ZYSection.Delete();
                    m_ZYSection = null;
                }
                this.UpdateSectionDisplayImages();
                MainFrame.Instance.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Keeps the three crosshairs consistent. X is shared by XY.X and XZ.X, Y by XY.Y and ZY.Y,
        /// and Z is stored in both XZ.Y and ZY.X and mirrored into dimPositions[0]. Each block
        /// writes back entries that the validator also watches, so the inner difference checks and
        /// m_lastDimPosition keep repeat notifications from changing anything further.
        /// </summary>
        private void OnUpdateValidatorCrosshairs(object sender, EventArgs e)
        {
            if (IsDisposed) return;
            #region XY fadenkreuz posätion

            if (m_ValidatorCrosshairs.HasEntryChanged(m_EntryCrosshairPositionXY))
            {
                // Adjust coordinates in XZ and ZY view

                Point newPosition = m_EntryCrosshairPositionXY.Get();
                // Point is a struct, so the values returned by Get are copies; changes count only
                // once they are written back with Set.
                Point newePositionXZ = m_Subject.CrosshairPositionXZ.Get();
                Point newePositionZY = m_Subject.CrosshairPositionZY.Get();

                newePositionXZ.X = newPosition.X;
                newePositionZY.Y = newPosition.Y;

                m_Subject.CrosshairPositionXZ.Set(newePositionXZ);
                m_Subject.CrosshairPositionZY.Set(newePositionZY);

                // A new XY position changes where the sections are cut, so both section images are
                // recomputed.
                this.UpdateSectionDisplayImages();
            }
            #endregion

            #region XZ fadenkreuz positions

            if (m_ValidatorCrosshairs.HasEntryChanged(m_Subject.CrosshairPositionXZ))
            {
                // Without dimension positions there is no Z axis to keep in step, so XZ moves are
                // then ignored.
                int[] dimPosition = m_EntryDimPositions.Get();

                if (dimPosition.Length > 0)
                {
                    Point newPositionXZ = m_Subject.CrosshairPositionXZ.Get();
                    Point newPositionZY = m_Subject.CrosshairPositionZY.Get();
                    Point newPositionXY = m_EntryCrosshairPositionXY.Get();
                    newPositionXY.X = newPositionXZ.X;

                    // Z is updated only when it differs, which stops the ZY block from bouncing
                    // the same value back. Example: with m_frameLineRatio 2.0 and XZ.Y set to 7,
                    // ZY.X becomes 7 and dimPositions[0] becomes (int)(7 * 2.0) = 14.
                    if (newPositionZY.X != newPositionXZ.Y)
                    {
                        newPositionZY.X = newPositionXZ.Y;
                        dimPosition[0] = (int)(newPositionXZ.Y * m_frameLineRatio);
                        m_EntryDimPositions.Set(dimPosition);
                    }

                    m_EntryCrosshairPositionXY.Set(newPositionXY);
                    m_Subject.CrosshairPositionZY.Set(newPositionZY);
                }
            }
            #endregion

            #region ZY fadenkreuz position

            if (m_ValidatorCrosshairs.HasEntryChanged(m_Subject.CrosshairPositionZY))
            {
                // Mirror of the XZ block: the ZY crosshair's Y goes to XY.Y and its X (the Z
                // coordinate) goes to XZ.Y and dimPositions[0].
                int[] dimPosition = m_EntryDimPositions.Get();

                if (dimPosition.Length > 0)
                {
                    Point newPositionZY = m_Subject.CrosshairPositionZY.Get();
                    Point newPositionXZ = m_Subject.CrosshairPositionXZ.Get();
                    Point newPositionXY = m_EntryCrosshairPositionXY.Get();
                    newPositionXY.Y = newPositionZY.Y;

                    if (newPositionZY.X != newPositionXZ.Y)
                    {
                        newPositionXZ.Y = newPositionZY.X;
                        dimPosition[0] = (int)(newPositionZY.X * m_frameLineRatio);
                        m_EntryDimPositions.Set(dimPosition);
                    }

                    m_EntryCrosshairPositionXY.Set(newPositionXY);
                    m_Subject.CrosshairPositionXZ.Set(newPositionXZ);
                }
            }
            #endregion

            #region fadenkreuz position per dimension scrollbar

            // A scroll of the dimension position moves the Z coordinate of both section
            // crosshairs. Example: dimPositions[0] = 15 and ratio 2.0 give (int)(15 / 2.0) = 7 for
            // XZ.Y and ZY.X.
            if (m_ValidatorCrosshairs.HasEntryChanged(m_EntryDimPositions))
            {
                int[] dimPosition = m_EntryDimPositions.Get();

                // The comparison with m_lastDimPosition skips values already applied, including
                // the dimPositions[0] this handler itself derived from a section crosshair move.
                if (dimPosition.Length > 0 && dimPosition[0] != m_lastDimPosition)
                {
                    Point newPositionXZ = m_Subject.CrosshairPositionXZ.Get();
                    Point newPositionZY = m_Subject.CrosshairPositionZY.Get();

                    newPositionXZ.Y = (int)(dimPosition[0] / m_frameLineRatio);
                    newPositionZY.X = (int)(dimPosition[0] / m_frameLineRatio);

                    m_Subject.CrosshairPositionXZ.Set(newPositionXZ);
                    m_Subject.CrosshairPositionZY.Set(newPositionZY);


                    // The sections are recomputed because the XY frame they depend on has changed.
                    this.UpdateSectionDisplayImages();

                    m_lastDimPosition = dimPosition[0];
                }
            }
            #endregion

        }

        /// <summary>
        /// Sends the external zoom factor and one-to-one flag to all three views and keeps the
        /// shared pan axes aligned: XY.X with XZ.X, XY.Y with ZY.Y, and XZ.Y with ZY.X. The
        /// external subject always receives the XY coordinates.
        /// </summary>
        private void OnUpdateValidatorZoom(object sender, EventArgs e)
        {
            if (IsDisposed) return;

            if (m_ValidatorZoom.HasEntryChanged(m_ExternalZoomSubject.RelativeFactor))
            {
                // The same relative factor goes to every view, so the three partitions keep a
                // common scale.
                double factor = (double)m_ExternalZoomSubject.RelativeFactor.Get();
                m_Subject.ZoomXY.RelativeFactor.Set(factor);
                m_Subject.ZoomXZ.RelativeFactor.Set(factor);
                m_Subject.ZoomZY.RelativeFactor.Set(factor);
            }

            if (m_ValidatorZoom.HasEntryChanged(m_ExternalZoomSubject.OneToOne))
            {
                bool oneToOne = m_ExternalZoomSubject.OneToOne.Get();
                m_Subject.ZoomXY.OneToOne.Set(oneToOne);
                m_Subject.ZoomXZ.OneToOne.Set(oneToOne);
                m_Subject.ZoomZY.OneToOne.Set(oneToOne);
            }

            if (m_ValidatorZoom.HasEntryChanged(m_Subject.ZoomXY.Coordinates))
            {
                PointF coordsXY = m_Subject.ZoomXY.Coordinates.Get();
                PointF coordsXZ = m_Subject.ZoomXZ.Coordinates.Get();
                PointF coordsZY = m_Subject.ZoomZY.Coordinates.Get();
                // The XZ view shares only X with XY and the ZY view shares only Y, so just those
                // components are copied.
                coordsXZ.X = coordsXY.X;
                coordsZY.Y = coordsXY.Y;
                m_Subject.ZoomXZ.Coordinates.Set(coordsXZ);
                m_Subject.ZoomZY.Coordinates.Set(coordsZY);
                m_ExternalZoomSubject.Coordinates.Set(coordsXY);
            }

            if (m_ValidatorZoom.HasEntryChanged(m_Subject.ZoomXZ.Coordinates))
            {
                PointF coordsXY = m_Subject.ZoomXY.Coordinates.Get();
                PointF coordsXZ = m_Subject.ZoomXZ.Coordinates.Get();
                PointF coordsZY = m_Subject.ZoomZY.Coordinates.Get();
                coordsXY.X = coordsXZ.X;
                // XZ.Y and ZY.X both hold the Z pan coordinate.
                coordsZY.X = coordsXZ.Y;
                m_Subject.ZoomXY.Coordinates.Set(coordsXY);
                m_Subject.ZoomZY.Coordinates.Set(coordsZY);
                m_ExternalZoomSubject.Coordinates.Set(coordsXY);
            }

            if (m_ValidatorZoom.HasEntryChanged(m_Subject.ZoomZY.Coordinates))
            {
                PointF coordsXY = m_Subject.ZoomXY.Coordinates.Get();
                PointF coordsXZ = m_Subject.ZoomXZ.Coordinates.Get();
                PointF coordsZY = m_Subject.ZoomZY.Coordinates.Get();
                coordsXZ.Y = coordsZY.X;
                coordsXY.Y = coordsZY.Y;
                m_Subject.ZoomXZ.Coordinates.Set(coordsXZ);
                m_Subject.ZoomXY.Coordinates.Set(coordsXY);
                m_ExternalZoomSubject.Coordinates.Set(coordsXY);
            }
        }
        #endregion

        #region IViewerDecoratable Members

        /// <summary>
        /// The getter reports the XY display's filter, while the setter installs the same filter on
        /// all three displays so every view is processed alike.
        /// </summary>
        public ImageToImageFilter ExternalFilter
        {
            get
            {
                return m_DisplayXY.ExternalFilter;
            }
            set
            {
                m_DisplayXY.ExternalFilter = value;
                m_DisplayXZ.ExternalFilter = value;
                m_DisplayZY.ExternalFilter = value;
            }
        }

        #endregion

        #region Overridden events

        /// <summary>
        /// Layout depends on ClientSize, so the partitions are placed again after the base resize.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            if (IsDisposed) return;

            base.OnResize(e);

            RearrangePartitions();
        }

        /// <summary>
        /// Handles the paint event and triggers services for painting decorations on to the
        /// corresponding graphic device.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (IsDisposed) return;

            base.OnPaint(e);
            // Decorations are drawn into the back buffer cleared to BackColor, and the buffer is
            // then copied unscaled to the screen in one step.
            Graphics g = this.m_DoubleBuffer.GetBufferGraphicsDevice(this.BackColor, this.ClientSize);
            if (this.m_DecoratorPaintHandler != null)
            {
                this.m_DecoratorPaintHandler((object)this, g);
            }
            this.m_DoubleBuffer.PaintBufferUnscaled(e.Graphics, 0, 0);
        }

        #endregion

        #region Auxiliary Methods

        /// <summary>
        /// Fits XY, a gap, and a strip as thick as gapSize2 into the client area with one scale
        /// factor (pixels per image element), centring the group along the spare axis. For a 3D
        /// image, gapSize2 is the row count of the XZ section; for a 2D image it is
        /// m_IntensityProfileHeight. Images with fewer than two dimensions leave the layout
        /// unchanged.
        /// </summary>
        private void RearrangePartitions()
        {
            IImage s1 = DataManager.RetrieveImage(m_DisplayXYSubject.InputImageID.Get());
            IImage s2 = m_XZSection;

            if (s1 != null && s1.GetImageDescription().NumberOfDimensions > 1)
            {
                int gapSize2 = 0;
                // The XZ section's dimension 1 (its height in elements) sets the thickness of the
                // XZ and ZY strips.
                if (s2 != null)
                    gapSize2 = (int)s2.GetImageDescription().GetDimDescription(1).NumberOfElements;
                int newSizeWidth = 0;
                int newSizeHeight = 0;
                double numberElements = 1;
                Point p = new Point(0, 0);

                int s1Width = (int)s1.GetImageDescription().GetDimDescription(0).NumberOfElements;
                int s1Height = (int)s1.GetImageDescription().GetDimDescription(1).NumberOfElements;

                if (s1.GetImageDescription().NumberOfDimensions > 2)
                {
                    // Sets the dimension-2 elements per section row that the crosshair handler
                    // uses. Example: 40 frames over a 20-row section gives 2.0.
                    m_frameLineRatio = (double)s1.GetImageDescription().GetDimDescription(2).NumberOfElements / (double)gapSize2;

                    // An image narrower than the client, by aspect, is fitted to height. Example:
                    // client 800x600, image 512x512, gapSize2 64: scale = 600/(512+64+20) ≈
                    // 1.0067, XY is 515x515, and p.X = (800 - (515 + 64.4 + 20)) / 2 ≈ 100.
                    if ((double)s1Width / (double)s1Height < ((double)this.ClientSize.Width / (double)this.ClientSize.Height))
                    {
                        numberElements = (double)(ClientSize.Height / (double)(s1Height + gapSize2 + m_GapSize));
                        newSizeWidth = (int)(numberElements * s1Width + 0.5);
                        newSizeHeight = (int)(numberElements * s1Height + 0.5);
                        p = new Point((int)((ClientSize.Width - (newSizeWidth + (numberElements * gapSize2) + (float)m_GapSize)) / 2.0), 0);
                    }
                    else
                    {
                        // Otherwise the image is fitted to width, with the same sum along X and
                        // vertical centring.
                        numberElements = (double)(ClientSize.Width / (double)(s1Width + gapSize2 + m_GapSize));
                        newSizeWidth = (int)(numberElements * s1Width + 0.5);
                        newSizeHeight = (int)(numberElements * s1Height + 0.5);
                        p = new Point(0, (int)((ClientSize.Height - (newSizeHeight + (numberElements * gapSize2) + (float)m_GapSize)) / 2.0));
                    }
                }
                else if (s1.GetImageDescription().NumberOfDimensions == 2)
                {
                    // A 2D image has no section, so a fixed 100-element strip is laid out in its
                    // place; m_frameLineRatio is left unchanged.
                    gapSize2 = m_IntensityProfileHeight;

                    if ((double)s1Width / (double)s1Height < ((double)this.ClientSize.Width / (double)this.ClientSize.Height))
                    {
                        numberElements = (double)(ClientSize.Height / (double)(s1Height + gapSize2 + m_GapSize));
                        newSizeWidth = (int)(numberElements * s1Width + 0.5);
                        newSizeHeight = (int)(numberElements * s1Height + 0.5);
                        p = new Point((int)((ClientSize.Width - (newSizeWidth + (numberElements * gapSize2) + (float)m_GapSize)) / 2.0), 0);
                    }
                    else
                    {
                        numberElements = (double)(ClientSize.Width / (double)(s1Width + gapSize2 + m_GapSize));
                        newSizeWidth = (int)(numberElements * s1Width + 0.5);
                        newSizeHeight = (int)(numberElements * s1Height + 0.5);

                        p = new Point(0, (int)((ClientSize.Height - (newSizeHeight + (numberElements * gapSize2) + (float)m_GapSize)) / 2.0));
                    }
                }

                m_PartitionXY.Location = p;
                m_PartitionXY.Size = new Size(newSizeWidth, newSizeHeight);

                // XZ sits below XY, shares its X origin and width, and its height is the strip
                // thickness; ZY sits right of XY with swapped sizes. In the example: XZ at (100,
                // 535) sized 515x64, ZY at (635, 0) sized 64x515.
                m_PartitionXZ.Location = new Point(p.X, m_PartitionXY.Bottom + m_GapSize);
                m_PartitionXZ.Size = new Size((int)(numberElements * s1Width + 0.5), (int)(numberElements * gapSize2 + 0.5));

                m_PartitionZY.Location = new Point(m_PartitionXY.Right + m_GapSize, p.Y);
                m_PartitionZY.Size = new Size((int)(numberElements * gapSize2 + 0.5), (int)(numberElements * s1Height + 0.5));
            }
        }

        /// <summary>
        /// Copies channel, QLUT, scatterplot and coloc settings from the XY subject to both section
        /// subjects, then copies each channel's LUT range and gamma into the section LUT settings
        /// held by LUTRepository.
        /// </summary>
        private void UpdateSectionDisplaySubjects()
        {
            m_Subject.XZDisplay.ActiveChannels.Set(m_DisplayXYSubject.ActiveChannels.Get());
            m_Subject.XZDisplay.QLUT.Set(m_DisplayXYSubject.QLUT.Get());
            m_Subject.XZDisplay.ScatterplotMatrix.Set(m_DisplayXYSubject.ScatterplotMatrix.Get());
            m_Subject.XZDisplay.ColocDisplayMode.Set(m_DisplayXYSubject.ColocDisplayMode.Get());
            m_Subject.ZYDisplay.ActiveChannels.Set(m_DisplayXYSubject.ActiveChannels.Get());
            m_Subject.ZYDisplay.QLUT.Set(m_DisplayXYSubject.QLUT.Get());
            m_Subject.ZYDisplay.ScatterplotMatrix.Set(m_DisplayXYSubject.ScatterplotMatrix.Get());
            m_Subject.ZYDisplay.ColocDisplayMode.Set(m_DisplayXYSubject.ColocDisplayMode.Get());

            IImage imageXY = DataManager.RetrieveImage(m_DisplayXYSubject.InputImageID.Get());

            LUTSetting[] arXY = LUTRepository.Instance.GetLUTSettings(m_DisplayXYSubject.InputImageID.Get());
            LUTSetting[] arXZ = LUTRepository.Instance.GetLUTSettings(m_Subject.XZDisplay.InputImageID.Get());
            LUTSetting[] arZY = LUTRepository.Instance.GetLUTSettings(m_Subject.ZYDisplay.InputImageID.Get());

            // Ranges are copied only when an XY image exists and all three LUT arrays hold the
            // same non-zero number of entries.
            if (imageXY != null && arXY.Length > 0 && arXY.Length == arXZ.Length && arXY.Length == arZY.Length)
            {
                for (int i = 0; i < imageXY.GetImageDescription().NumberOfChannels; i++)
                {
                    arXZ[i].RangeBegin = arXY[i].RangeBegin;
                    arXZ[i].RangeEnd = arXY[i].RangeEnd;
                    arXZ[i].Gamma = arXY[i].Gamma;
                    arZY[i].RangeBegin = arXY[i].RangeBegin;
                    arZY[i].RangeEnd = arXY[i].RangeEnd;
                    arZY[i].Gamma = arXY[i].Gamma;
                }
            }

            // Each LUTSettingsStatus is raised by one so observers of the three displays see a
            // change even though only the shared LUT objects were edited; SubjectManager.Update
            // then sends out the pending notifications.
            m_DisplayXYSubject.LUTSettingsStatus.Set(m_DisplayXYSubject.LUTSettingsStatus.Get() + 1);
            m_Subject.XZDisplay.LUTSettingsStatus.Set(m_Subject.XZDisplay.LUTSettingsStatus.Get() + 1);
            m_Subject.ZYDisplay.LUTSettingsStatus.Set(m_Subject.ZYDisplay.LUTSettingsStatus.Get() + 1);

            SubjectManager.Update();
        }

        /// <summary>
        /// Rebuilds the XZ and ZY section images from the current XY image, XY crosshair, dimension
        /// positions and aspect ratio, and points the section displays at them.
        /// </summary>
        private void UpdateSectionDisplayImages()
        {
            IImage s = DataManager.RetrieveImage(m_DisplayXYSubject.InputImageID.Get());

            int[] dimPosition = m_EntryDimPositions.Get();
            // Section display IDs are set to 0 first, so the displays show no image if no sections
            // can be assigned below.
            m_Subject.XZDisplay.InputImageID.Set(0);
            m_Subject.ZYDisplay.InputImageID.Set(0);

            if (s != null)
            {
                if (dimPosition.Length > 0)
                {
                    // Sections are cut only when the third dimension is Z or time; otherwise the
                    // section fields are left as they are.
                    if (s.GetImageDescription().GetDimDescription(2).DimID == EDimIdentifier.DimZ ||
                        s.GetImageDescription().GetDimDescription(2).DimID == EDimIdentifier.DimID_T)
                    {
                        m_SectioningFilter.InputImage = s;

                        Point actualCrosshairPosition = m_EntryCrosshairPositionXY.Get();

                        SectioningFilter.ParameterSet filterParameters = new SectioningFilter.ParameterSet();
                        filterParameters.XYPosition = actualCrosshairPosition;
                        filterParameters.DimPositions = dimPosition;
                        filterParameters.AspectRatio = (double)m_AspectRatio.Get();

                        // Setting Parameters comes before reading XZSection and ZYSection, which
                        // return the sections for these parameters.
                        m_SectioningFilter.Parameters = filterParameters;

                        m_XZSection = m_SectioningFilter.XZSection;
                        m_ZYSection = m_SectioningFilter.ZYSection;
                    }
                }

                // Both sections must exist, so the two section displays are never left showing a
                // mismatched pair.
                if (m_XZSection != null && m_ZYSection != null)
                {
                    m_Subject.XZDisplay.InputImageID.Set(m_XZSection.ElementID);
                    m_Subject.ZYDisplay.InputImageID.Set(m_ZYSection.ElementID);
                }

            }
            // Called last so the settings and LUT copies also reach the section images that have
            // just been assigned.
            this.UpdateSectionDisplaySubjects();
        }

        /// <summary>
        /// Accessors marked Synchronized lock on this instance, so adding and removing paint
        /// handlers from several threads cannot lose one another's changes.
        /// </summary>
        public event DecoratorPaintHandler DecoratorPaint
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_DecoratorPaintHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_DecoratorPaintHandler -= value;
            }
        }

        /// <summary>
        /// Built on first access to EventProxy and disposed in Dispose.
        /// </summary>
        protected ViewerEventProxy m_EventProxy;
        public ViewerEventProxy EventProxy
        {
            get
            {
                if (m_EventProxy == null)
                {
                    m_EventProxy = new ViewerEventProxy(this);
                }

                return m_EventProxy;
            }
        }
        #endregion

        #region IViewerSnapshootable Members

        /// <summary>
        /// Draws the three display snapshots into one bitmap in the on-screen arrangement: XY at
        /// the origin, ZY to its right and XZ below it, each m_GapSize pixels away.
        /// </summary>
        public Bitmap Snapshot()
        {
            Bitmap result = null;
            Graphics resultGraphics = null;

            // The bitmap is as wide as XY plus gap plus ZY, and as tall as XY plus gap plus XZ.
            result = new Bitmap(m_DisplayXY.Width + m_GapSize + m_DisplayZY.Width, m_DisplayXY.Height + m_GapSize + m_DisplayXZ.Height);

            resultGraphics = Graphics.FromImage(result);

            resultGraphics.DrawImageUnscaled(m_DisplayXY.Snapshot(), 0, 0);
            resultGraphics.DrawImageUnscaled(m_DisplayZY.Snapshot(), m_DisplayXY.Width + m_GapSize, 0);
            resultGraphics.DrawImageUnscaled(m_DisplayXZ.Snapshot(), 0, m_DisplayXY.Height + m_GapSize);

            return result;
        }

        #endregion

        private DecoratorPaintHandler m_DecoratorPaintHandler;

        #region OnPartitionNaturalSizeChanged

        /// <summary>
        /// The new size is not used; the whole layout is computed again from the current images and
        /// ClientSize.
        /// </summary>
        private void OnPartitionNaturalSizeChanged(Size newSize)
        {
            RearrangePartitions();
        }

        #endregion

        #region UpdateAspectRatio

        /// <summary>
        /// Call after changing the aspect ratio entry: the sections are cut again with the new
        /// ratio, then the layout is redone because the XZ section height, and with it gapSize2,
        /// may have changed.
        /// </summary>
        public void UpdateAspectRatio()
        {
            UpdateSectionDisplayImages();
            RearrangePartitions();
        }

        #endregion

        #region SubjectNode

        /// <summary>
        /// Per-viewer subject tree. It holds the two section crosshair entries, both starting at
        /// (0, 0), the subjects of the two section displays, and one zoom subject for each view.
        /// </summary>
        public sealed class SubjectNode : ViewerControl.SubjectNode
        {
            public ITSubjectEntry<Point> CrosshairPositionXZ;
            public ITSubjectEntry<Point> CrosshairPositionZY;
            public ViewerDisplay.SubjectNode XZDisplay = new ViewerDisplay.SubjectNode();
            public ViewerDisplay.SubjectNode ZYDisplay = new ViewerDisplay.SubjectNode();
            public ViewerButtonsZoom.SubjectNode ZoomXY = new ViewerButtonsZoom.SubjectNode();
            public ViewerButtonsZoom.SubjectNode ZoomXZ = new ViewerButtonsZoom.SubjectNode();
            public ViewerButtonsZoom.SubjectNode ZoomZY = new ViewerButtonsZoom.SubjectNode();

            public SubjectNode()
                : base("ViewerOrthoSlicer")
            {
                InitializeEntries();
            }

            private void InitializeEntries()
            {
                // m_Subject here belongs to the base subject node, not to the outer viewer, so the
                // entries are created under this node.
                CrosshairPositionXZ = m_Subject.CreateEntry<Point>("CrosshairPositionXZ", new Point(0, 0));
                CrosshairPositionZY = m_Subject.CreateEntry<Point>("CrosshairPositionZY", new Point(0, 0));
            }
        }

        #endregion
    }
}
