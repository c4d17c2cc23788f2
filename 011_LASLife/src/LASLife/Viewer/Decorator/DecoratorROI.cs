/*
 * Manages region-of-interest display and editing for one viewer control. It keeps a list of
 * graphics objects built from one or more ROI sets, maps them from world to control coordinates
 * with two scale transforms, and paints them filtered by channel. Two observers drive it: one
 * watches viewer and display subject entries (set IDs, output image, zoom, active sets, ROI
 * buttons), the other watches the status entries of the shown ROI sets, and their callbacks end in
 * RebuildGraphicsObjectList and usually UpdateGraphicsObjectsScaling. The ROI button mode picks
 * one child decorator (a creator per shape, or a transformation decorator for editing), and a
 * background crosshair can run beside it. Context-menu handlers load, save, copy, cut and paste
 * ROIs as XML through the data container, and set preset camera ROI sizes.
 */
namespace LASLife.Viewer.Decorator
{
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using System.Drawing.Drawing2D;
  using System.Drawing;
  using System.Windows.Forms;
  using System.IO;
  using System.Xml;

  using CommonDataStructures.ROIs;
  using CommonDataStructures;
  using CommonDataStructures.LUTs;
  using SoftwarePatterns;
  using TaldeVel;
  using Quantification.GraphicsObjects;
  using VelmeTro.GUI;
  using BRABETIX;
  using HWServerConnection;
  using VelmeTro.SubControls;
  using ROI = CommonDataStructures.ROIs.ROI;
  using ROISet = CommonDataStructures.ROIs.ROISet;
  using EROIType = TaldeVel.EROIType;
  using GUISubject;

	/// <summary>
	/// This is a non spatial decorator class. It provides important references between data sources and render objects to its 
	/// concrete child decorators. Additionally is even forwards the relevant GUI event to the concrete span decorators. 
	/// So it has not to provide an event proxy. 
	/// </summary>
	public class DecoratorROI : BDecorator
  {
    /// <summary>
    /// ID of the ROI set being shown and edited. When the constructor gets 0 it follows the
    /// viewer's current-set entry; any other value stays fixed for the decorator's lifetime.
    /// </summary>
    private ulong m_CurrentROISetID;
    /// <summary>
    /// ID of the background crosshair ROI set. It is read from the viewer subject only in following
    /// mode, so with a fixed set ID it stays 0.
    /// </summary>
    private ulong m_CurrentBGROISetID;
    /// <summary>
    /// True when the decorator follows the viewer's current set; it switches
    /// UpdateStatusChangeConnections and RebuildGraphicsObjectList between live-scan handling and
    /// single-set handling.
    /// </summary>
    private bool m_bObserveCurrentROISetID;
    /// <summary>
    /// Graphics objects painted by OnDecoratorPaint, one per compatible ROI.
    /// RebuildGraphicsObjectList diffs it against the wanted ROIs and disposes the entries it
    /// drops, so the objects are owned here.
    /// </summary>
    private ArrayList m_GraphicsObjectList = new ArrayList();
    private ArrayList m_ChildDecoratorList = new ArrayList();
    /// <summary>
    /// Watches viewer and display subject entries; its notifications arrive in OnUpdateObserver.
    /// </summary>
    private IObserver m_Observer;
    /// <summary>
    /// Watches the SubjectEntry of each shown ROI set. The registered entries are kept in
    /// m_ROISetStatusEntries so they can be unregistered when the shown sets change.
    /// </summary>
    private IObserver m_ROIObserver;
    private ViewerDisplay.SubjectNode m_DisplaySubject;
    private ViewerControl.SubjectNode m_ViewerSubject;
    private ArrayList m_ROISetStatusEntries = new ArrayList();
    private bool m_isDisposed = false;
    /// <summary>
    /// Set by mcROICopy_Click only after the clipboard was written, so mcROICut_Click deletes
    /// nothing when the copy failed.
    /// </summary>
    private bool m_CopySucceeded = false;
    /// <summary>
    /// The one mode-dependent child (a creator, the transformation decorator or a crosshair), or
    /// null in eNone mode. It is replaced only when the mode needs a different type.
    /// </summary>
    private BDecorator m_ActiveChildDecorator = null;
    /// <summary>
    /// Crosshair decorator kept apart from the mode child so it stays active whatever mode is
    /// chosen; it exists only while IsBGCrossHairActive is true.
    /// </summary>
    private BDecorator m_BackgroundCrossHairDecorator = null;
    /// <summary>
    /// Square camera ROI sizes offered in the context menu, largest first; filled once in the
    /// constructor.
    /// </summary>
    private ArrayList m_ContextMenuROISizes = new ArrayList();
    private ArrayList m_OldContextMenuEntries = new ArrayList();
    private Hashtable m_BGDecoratorList = new Hashtable();
    /// <summary>
    /// Maps world coordinates to the control for every ROI except scale bars. Its world rectangle
    /// is either pixel indices or the physical image extent, depending on the set's
    /// TransformToRealWorld.
    /// </summary>
    private ScaleTransform m_CoordinateTransformation = new ScaleTransform();
    /// <summary>
    /// Always maps the physical image extent with zoom applied; used for scale bars, the scale bar
    /// creator, and as the center for pasted and loaded reference ROIs.
    /// </summary>
    private ScaleTransform m_RealTransformation = new ScaleTransform();

    /// <summary>
    /// Channel whose LUT is attached to LUT graphics objects. A negative value skips LUT ROIs, and
    /// only channel 0 creates composites when grouping.
    /// </summary>
    private int m_channelIndex = -1;
    /// <summary>
    /// Initializes a new instance of the DecoratorROI class
    /// </summary>
    /// <param name="associatedControl">The control on which the decorator actually acts.</param>
    /// <param name="viewerSubject">The viewer subject</param>
    /// <param name="displaySubject">The display subject</param>
    public DecoratorROI(System.Windows.Forms.Control associatedControl, ViewerControl.SubjectNode viewerSubject, ViewerDisplay.SubjectNode displaySubject)
      : this(associatedControl, viewerSubject, displaySubject, 0)
    {
    }

    /// <summary>
    /// Initializes a new instance of the DecoratorROI class
    /// </summary>
    /// <param name="associatedControl">The control on which the decorator actually acts.</param>
    /// <param name="viewerSubject">The viewer subject</param>
    /// <param name="displaySubject">The display subject</param>
    /// <param name="channelIndex">The channel index of this Decorator</param>
    public DecoratorROI(System.Windows.Forms.Control associatedControl, ViewerControl.SubjectNode viewerSubject, ViewerDisplay.SubjectNode displaySubject, int channelIndex)
      : this(associatedControl, viewerSubject, displaySubject, channelIndex, 0)
    {
    }

    /// <summary>
    /// Initializes a new instance of the DecoratorROI class
    /// </summary>
    /// <param name="associatedControl">The control on which the decorator actually acts.</param>
    /// <param name="viewerSubject">The viewer subject</param>
    /// <param name="displaySubject">The display subject</param>
    /// <param name="channelIndex">The channel index of this Decorator</param>
    /// <param name="ROISetID">The ID of the observed ROI Set (0 if the current one shall observed. 
    /// The ID of the current ROI set is stored in the viewer subject node)</param>
    public DecoratorROI(System.Windows.Forms.Control associatedControl, ViewerControl.SubjectNode viewerSubject, ViewerDisplay.SubjectNode displaySubject, int channelIndex, ulong ROISetID)
      : base(associatedControl)
    {
      this.m_channelIndex = channelIndex;
      this.m_ViewerSubject = viewerSubject;
      this.m_DisplaySubject = displaySubject;

      // A value of 0 means follow the viewer's current set; the actual ID is read further down
      // once the matching entries are registered.
      m_CurrentROISetID = ROISetID;

      ROIRepository.Instance.GetROISet(m_CurrentROISetID);
      // This observer listens to the output image, the active sets and the ROI buttons in both
      // modes.
      m_Observer = SubjectManager.CreateObserver("DecoratorROI");
      m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
      m_Observer.Register(m_DisplaySubject.OutputImageID);
      m_Observer.Register(m_ViewerSubject.ActiveROISets);
      m_Observer.Register(m_ViewerSubject.RoiButtons);

      // Current and background set IDs are observed only in following mode, since a fixed set ID
      // never changes.
      if (m_CurrentROISetID == 0)
      {
        m_bObserveCurrentROISetID = true;
        m_Observer.Register(m_ViewerSubject.CurrentROISetID);
        m_Observer.Register(m_ViewerSubject.CurrentBGROISetID);  

        m_CurrentROISetID = m_ViewerSubject.CurrentROISetID.Get();
        m_CurrentBGROISetID = m_ViewerSubject.CurrentBGROISetID.Get();

      }
      m_Observer.Register(m_ViewerSubject.ROIZoomFactorLiveScan);

      // init Connections to ROIUpdates
      m_ROIObserver = SubjectManager.CreateObserver("DecoratorROI");
      // A second observer handles the ROI sets' own status entries, so their changes only rebuild
      // and rescale instead of going through the full dispatch in OnUpdateObserver.
      m_ROIObserver.UpdateEvent += new ObserverUpdateHandler(OnUpdateROIObserver);
      // Must run after m_CurrentROISetID and m_CurrentBGROISetID hold their final values, because
      // it registers the status entries of those sets.
      UpdateStatusChangeConnections();

      // init Context Menu Sizes
      this.m_ContextMenuROISizes.Add(new Size(1024, 1024));
      this.m_ContextMenuROISizes.Add(new Size(512, 512));
      this.m_ContextMenuROISizes.Add(new Size(256, 256));
      this.m_ContextMenuROISizes.Add(new Size(128, 128));
      this.m_ContextMenuROISizes.Add(new Size(64, 64));

      // World coordinates are set before the list is built and scaled, so the first graphics
      // objects receive a transformation with a valid world rectangle.
      InitializeTransformationWorldCoords();

      // Register for message event from DataManager
      PostMessageEvent dataContainerEvent = PostMessage_DataContainerChange.GetHandler();
      // Data container changes reset the live zoom for the current image, see
      // OnDataManager_ChangeFunction; Dispose removes this handler again.
      dataContainerEvent.Event += new PostMessageChangeHandler(OnDataManager_ChangeFunction);

      // The list is built before any child decorator exists, so a transformation child created in
      // the next step starts with the filled list.
      RebuildGraphicsObjectList();
      UpdateGraphicsObjectsScaling();

      // Creates the child matching the current ROI mode, then the background crosshair if its flag
      // is set; SwitchBackgroundCrossHairDecorator ends with one more rebuild.
      SwitchActiveChildDecorator();
      SwitchBackgroundCrossHairDecorator();
    }

    /// <summary>
    /// Cleans all references to and from the decorator.
    /// </summary>
    public override void Dispose()
    {
      //Unregister for message event from DataManager
      PostMessageEvent dataContainerEvent = PostMessage_DataContainerChange.GetHandler();
      // Removed first so a data container message arriving during teardown is not handled. A
      // freshly created delegate removes the earlier one because delegates compare equal by target
      // and method.
      dataContainerEvent.Event -= new PostMessageChangeHandler(OnDataManager_ChangeFunction);

      // Both child decorators are owned by this decorator and disposed with it; the references are
      // cleared so later calls see no child.
      if (m_ActiveChildDecorator != null)
      {
        this.m_ActiveChildDecorator.Dispose();
        this.m_ActiveChildDecorator = null;
      }

      if (m_BackgroundCrossHairDecorator != null)
      {
        m_BackgroundCrossHairDecorator.Dispose();
        m_BackgroundCrossHairDecorator = null;
      }

      if (m_Observer != null)
      {
        m_Observer.UpdateEvent -= new ObserverUpdateHandler(OnUpdateObserver);
        m_Observer.Dispose();
        m_Observer = null;
      }

      if (m_ROIObserver != null)
      {
        m_ROIObserver.UpdateEvent -= new ObserverUpdateHandler(OnUpdateROIObserver);
        m_ROIObserver.Dispose();
        m_ROIObserver = null;
      }

      base.Dispose();
      // Set last; OnDataManager_ChangeFunction checks it and returns early for a disposed
      // decorator.
      m_isDisposed = true;
    }

    #region OverWritten event methods
    /// <summary>
    /// Triggers the erase ROI command when the delete key is pressed.
    /// </summary>
    /// <param name="sender">Sender of the event</param>
    /// <param name="e">Key Arguments</param>
    public override void OnKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
    {
      base.OnKeyUp(sender, e);

      // Delete becomes the erase command. The counter is incremented rather than set to a fixed
      // value, so every press yields a new value that the subject entry reports as a change once
      // SubjectManager.Update runs; the deletion itself happens in OnUpdateObserver.
      if (e.KeyData == Keys.Delete)
      {
        int counter = ViewerControlMultiple.SubjectNode.Instance.RoiButtons.EraseRoiCommand.Get();
        counter = counter+1;
        ViewerControlMultiple.SubjectNode.Instance.RoiButtons.EraseRoiCommand.Set(counter) ;
        SubjectManager.Update(); 
      }
    }
    #endregion OverWritten event methods

    #region Observer update methods

    /// <summary>
    /// Watches for changes in the ROI status
    /// </summary>
    private void UpdateStatusChangeConnections()
    {
      // All previous registrations are undone first, so a set that is no longer shown stops
      // triggering rebuilds and no entry ends up registered twice.
      foreach (ISubjectEntry entry in m_ROISetStatusEntries)
      {
        m_ROIObserver.UnRegister(entry);
      }
      m_ROISetStatusEntries.Clear();

      ROISet currentROI;
      // Following mode: the first active set and the scale bar set are watched, plus the edited
      // set and the background crosshair set below; other active sets are not watched.
      if (m_bObserveCurrentROISetID)
      {
        // live scan: update call back also from dependent ROI sets
        ActiveROISetInfo[] roiValues = m_ViewerSubject.ActiveROISets.Get();

        ROISet currentShownROI = ROIRepository.Instance.GetROISet(m_CurrentROISetID);
        ROISet currentBackgroundROI = ROIRepository.Instance.GetROISet(m_CurrentBGROISetID);
        bool isCurrentShownPartOfLiveScan = false;
        for (int i = 0; i < roiValues.Length; i++)
        {
          ROISet curROI = ROIRepository.Instance.GetROISet(roiValues[i].ROISetID);
          // Only index 0 and the scale bar set are registered, matching what
          // RebuildGraphicsObjectList draws. Example: active sets A, B and scale bar S register
          // the entries of A and S.
          if (i == 0 || roiValues[i].ROISetID == ROIRepository.ROISetIDScaleBar)
          {
            m_ROISetStatusEntries.Add(curROI.SubjectEntry);
          }
          // The membership test runs over every active set, not only over the registered ones.
          if (currentShownROI != null && curROI.ID == currentShownROI.ID)
          {
            isCurrentShownPartOfLiveScan = true;
          }
        }
        // add changes for the ROI in edit mode if it is not part of the live scan node
        if (currentShownROI != null && !isCurrentShownPartOfLiveScan)
        {
          // The edited set is watched even when it is not among the active sets, so changes made
          // to it still redraw this view.
          m_ROISetStatusEntries.Add(currentShownROI.SubjectEntry);
        }
        // add changes of the bg crosshair
        if (currentBackgroundROI != null)
        {
          // The background crosshair set is watched only in following mode; in fixed mode its ID
          // stays 0.
          m_ROISetStatusEntries.Add(currentBackgroundROI.SubjectEntry);
        }
      }
      else 
      {
        // edit mode (apply, acquire, experiment manager)
        currentROI = ROIRepository.Instance.GetROISet(m_CurrentROISetID);
        // Fixed mode watches only its own set; if the repository has no such set, nothing is
        // registered.
        if (currentROI != null)
        {
          m_ROISetStatusEntries.Add(currentROI.SubjectEntry);
        }
      }

      // Registration uses the same list that the next call unregisters, which keeps both sides in
      // step.
      foreach (ISubjectEntry entry in m_ROISetStatusEntries)
      {
        m_ROIObserver.Register(entry);
      }
    }

    /// <summary>
    /// Watches for changes in roi mode
    /// </summary>
    private void SwitchActiveChildDecorator()
    {
      // Each case keeps the existing child when it already has the wanted type; otherwise it
      // disposes the old one, creates the new one and registers it with the event proxy. Creators
      // receive m_CoordinateTransformation, the current set ID and the CurrentRoiAction entry, and
      // double-click is locked to them. Modes not listed here leave the child unchanged.
      switch (m_ViewerSubject.RoiButtons.CurrentRoiAction.Get())
      {
        case EViewerROIMode.eEdit:
        case EViewerROIMode.eSelectAll:

          // Edit and select-all share one transformation decorator. Unlike the creators it is also
          // registered for keyboard events, and it starts with a copy of the graphics object list.
          if (!(this.m_ActiveChildDecorator is DecoratorROITransformation))
          {
            if (this.m_ActiveChildDecorator != null)
            {
              this.m_ActiveChildDecorator.Dispose();
            }

            // ArrayList.Clone is a shallow copy: the child gets its own list holding the same
            // graphics objects. The next RebuildGraphicsObjectList hands it the live list instead.
            m_ActiveChildDecorator = new DecoratorROITransformation(this.m_ViewerSubject, this.m_AssociatedControl, (ArrayList)(m_GraphicsObjectList.Clone()));
            ((IViewerDecoratable)this.m_AssociatedControl).EventProxy.RegisterDecoratorWithEventSet(this.m_ActiveChildDecorator, EDecoratorEventSet.eMouse | EDecoratorEventSet.eKeyboard | EDecoratorEventSet.ePainting);
          }
          break;

        case EViewerROIMode.eCreateRectangle:
          // If CreatorScalingROIRectangle passes the first is-check, the second test still makes a
          // plain rectangle creator replace it.
          if (!(this.m_ActiveChildDecorator is CreatorROIRectangle) || this.m_ActiveChildDecorator is CreatorScalingROIRectangle)
          {
            if (this.m_ActiveChildDecorator != null)
            {
              this.m_ActiveChildDecorator.Dispose();
            }

            this.m_ActiveChildDecorator = new CreatorROIRectangle(this.m_AssociatedControl, this.m_CoordinateTransformation, m_CurrentROISetID, this.m_ViewerSubject.RoiButtons.CurrentRoiAction);
            ((IViewerDecoratable)this.m_AssociatedControl).EventProxy.LockEvents(EDecoratorEvent.eDoubleClick, this.m_ActiveChildDecorator);
            ((IViewerDecoratable)this.m_AssociatedControl).EventProxy.RegisterDecoratorWithEventSet(this.m_ActiveChildDecorator, EDecoratorEventSet.eMouse | EDecoratorEventSet.ePainting);
          }
          break;

        case EViewerROIMode.eCreateScalingRectangle:
          if (!(this.m_ActiveChildDecorator is CreatorScalingROIRectangle))
          {
            if (this.m_ActiveChildDecorator != null)
            {
              this.m_ActiveChildDecorator.Dispose();
            }

            this.m_ActiveChildDecorator = new CreatorScalingROIRectangle(this.m_AssociatedControl, this.m_CoordinateTransformation, m_CurrentROISetID, this.m_ViewerSubject.RoiButtons.CurrentRoiAction);
            ((IViewerDecoratable)this.m_AssociatedControl).EventProxy.LockEvents(EDecoratorEvent.eDoubleClick, this.m_ActiveChildDecorator);
            ((IViewerDecoratable)this.m_AssociatedControl).EventProxy.RegisterDecoratorWithEventSet(this.m_ActiveChildDecorator, EDecoratorEventSet.eMouse | EDecoratorEventSet.ePainting);
          }
          break;

        case EViewerROIMode.eCreateEllipse:
          if (!(this.m_ActiveChildDecorator is CreatorROIEllipse))
          {
            if (this.m_ActiveChildDecorator != null)
            {
              this.m_ActiveChildDecorator.Dispose();
            }

            this.m_ActiveChildDecorator = new CreatorROIEllipse(this.m_AssociatedControl, this.m_CoordinateTransformation, m_CurrentROISetID, this.m_ViewerSubject.RoiButtons.CurrentRoiAction);
            ((IViewerDecoratable)this.m_AssociatedControl).EventProxy.LockEvents(EDecoratorEvent.eDoubleClick, this.m_ActiveChildDecorator);
            ((IViewerDecoratable)this.m_AssociatedControl).EventProxy.RegisterDecoratorWithEventSet(this.m_ActiveChildDecorator, EDecoratorEventSet.eMouse | EDecoratorEventSet.ePainting);
          }
          break;

        case EViewerROIMode.eCreatePolygon:
          if (!(this.m_ActiveChildDecorator is CreatorROIPolygon))
          {
            if (this.m_ActiveChildDecorator != null)
            {
              this.m_ActiveChildDecorator.Dispose();
            }

            this.m_ActiveChildDecorator = new CreatorROIPolygon(this.m_AssociatedControl, this.m_CoordinateTransformation, m_CurrentROISetID, this.m_ViewerSubject.RoiButtons.CurrentRoiAction);
            ((IViewerDecoratable)this.m_AssociatedControl).EventProxy.LockEvents(EDecoratorEvent.eDoubleClick, this.m_ActiveChildDecorator);
            ((IViewerDecoratable)this.m_AssociatedControl).EventProxy.RegisterDecoratorWithEventSet(this.m_ActiveChildDecorator, EDecoratorEventSet.eMouse | EDecoratorEventSet.ePainting);
          }
          break;

        case EViewerROIMode.eCreatePolyline:
          if (!(this.m_ActiveChildDecorator is CreatorROIPolyline))
          {
            if (this.m_ActiveChildDecorator != null)
            {
              this.m_ActiveChildDecorator.Dispose();
            }

            this.m_ActiveChildDecorator = new CreatorROIPolyline(this.m_AssociatedControl, this.m_CoordinateTransformation, m_CurrentROISetID, this.m_ViewerSubject.RoiButtons.CurrentRoiAction);
            ((IViewerDecoratable)this.m_AssociatedControl).EventProxy.LockEvents(EDecoratorEvent.eDoubleClick, this.m_ActiveChildDecorator);
            ((IViewerDecoratable)this.m_AssociatedControl).EventProxy.RegisterDecoratorWithEventSet(this.m_ActiveChildDecorator, EDecoratorEventSet.eMouse | EDecoratorEventSet.ePainting);
          }   
          break;

        case EViewerROIMode.eCreateLine:
          if (!(this.m_ActiveChildDecorator is CreatorROILine))
          {
            if (this.m_ActiveChildDecorator != null)
            {
              this.m_ActiveChildDecorator.Dispose();
            }

            this.m_ActiveChildDecorator = new CreatorROILine(this.m_AssociatedControl, this.m_CoordinateTransformation, m_CurrentROISetID, this.m_ViewerSubject.RoiButtons.CurrentRoiAction);
            ((IViewerDecoratable)this.m_AssociatedControl).EventProxy.LockEvents(EDecoratorEvent.eDoubleClick, this.m_ActiveChildDecorator);
            ((IViewerDecoratable)this.m_AssociatedControl).EventProxy.RegisterDecoratorWithEventSet(this.m_ActiveChildDecorator, EDecoratorEventSet.eMouse | EDecoratorEventSet.ePainting);
          }
          break;

        case EViewerROIMode.eCreatePoint:
          if (!(this.m_ActiveChildDecorator is CreatorROIPoint))
          {
            if (this.m_ActiveChildDecorator != null)
            {
              this.m_ActiveChildDecorator.Dispose();
            }

            this.m_ActiveChildDecorator = new CreatorROIPoint(this.m_AssociatedControl, this.m_CoordinateTransformation, m_CurrentROISetID, this.m_ViewerSubject.RoiButtons.CurrentRoiAction);
            ((IViewerDecoratable)this.m_AssociatedControl).EventProxy.LockEvents(EDecoratorEvent.eDoubleClick, this.m_ActiveChildDecorator);
            ((IViewerDecoratable)this.m_AssociatedControl).EventProxy.RegisterDecoratorWithEventSet(this.m_ActiveChildDecorator, EDecoratorEventSet.eMouse | EDecoratorEventSet.ePainting);
          }
          break;

        case EViewerROIMode.eCreateScaleBar:
          if (!(this.m_ActiveChildDecorator is CreatorROIScalebar))
          {
            if (this.m_ActiveChildDecorator != null)
            {
              this.m_ActiveChildDecorator.Dispose();
            }

            // The scale bar creator gets the real transformation and always writes into the fixed
            // scale bar set, not into the current set.
            this.m_ActiveChildDecorator = new CreatorROIScalebar(this.m_AssociatedControl, this.m_RealTransformation, ROIRepository.ROISetIDScaleBar, this.m_ViewerSubject.RoiButtons.CurrentRoiAction);
            ((IViewerDecoratable)this.m_AssociatedControl).EventProxy.LockEvents(EDecoratorEvent.eDoubleClick, this.m_ActiveChildDecorator);
            ((IViewerDecoratable)this.m_AssociatedControl).EventProxy.RegisterDecoratorWithEventSet(this.m_ActiveChildDecorator, EDecoratorEventSet.eMouse | EDecoratorEventSet.ePainting);
          }
          break;

        case EViewerROIMode.eCreateDistanceLine:
          if (!(this.m_ActiveChildDecorator is CreatorAnnotationDistanceBar))
          {
            if (this.m_ActiveChildDecorator != null)
            {
              this.m_ActiveChildDecorator.Dispose();
            }

            this.m_ActiveChildDecorator = new CreatorAnnotationDistanceBar(this.m_AssociatedControl, this.m_CoordinateTransformation, m_CurrentROISetID, this.m_ViewerSubject.RoiButtons.CurrentRoiAction);
            ((IViewerDecoratable)this.m_AssociatedControl).EventProxy.LockEvents(EDecoratorEvent.eDoubleClick, this.m_ActiveChildDecorator);
            ((IViewerDecoratable)this.m_AssociatedControl).EventProxy.RegisterDecoratorWithEventSet(this.m_ActiveChildDecorator, EDecoratorEventSet.eMouse | EDecoratorEventSet.ePainting);
          }
          break;

        case EViewerROIMode.eCreateCrossHair:
          if (!(this.m_ActiveChildDecorator is DecoratorCrosshairROI))
          {
            if (this.m_ActiveChildDecorator != null)
            {
              this.m_ActiveChildDecorator.Dispose();
            }

            // The crosshair child takes the output image, crosshair position and measurement area
            // entries instead of a set ID and transformation, and no double-click lock is set for
            // it.
            m_ActiveChildDecorator = new DecoratorCrosshairROI(this.m_AssociatedControl, this.m_DisplaySubject.OutputImageID,
              this.m_ViewerSubject.CrosshairPosition, this.m_ViewerSubject.MeasurementArea);
            ((IViewerDecoratable)this.m_AssociatedControl).EventProxy.RegisterDecoratorWithEventSet(this.m_ActiveChildDecorator, EDecoratorEventSet.eMouse | EDecoratorEventSet.ePainting);
            // The list is rebuilt right after the crosshair child appears; the other cases leave
            // the rebuild to the caller.
            this.RebuildGraphicsObjectList();
          }
          break;

        case EViewerROIMode.eNone:
          // eNone removes the child entirely; only the background crosshair and the painted list
          // remain.
          if (this.m_ActiveChildDecorator != null)
          {
            m_ActiveChildDecorator.Dispose();
            m_ActiveChildDecorator = null;
          }
          break;

        case EViewerROIMode.eCreateArrow:
          if (!(this.m_ActiveChildDecorator is CreatorAnnotationArrow))
          {
            if (this.m_ActiveChildDecorator != null)
            {
              this.m_ActiveChildDecorator.Dispose();
            }

            this.m_ActiveChildDecorator = new CreatorAnnotationArrow(this.m_AssociatedControl, this.m_CoordinateTransformation, m_CurrentROISetID, this.m_ViewerSubject.RoiButtons.CurrentRoiAction);
            ((IViewerDecoratable)this.m_AssociatedControl).EventProxy.LockEvents(EDecoratorEvent.eDoubleClick, this.m_ActiveChildDecorator);
            ((IViewerDecoratable)this.m_AssociatedControl).EventProxy.RegisterDecoratorWithEventSet(this.m_ActiveChildDecorator, EDecoratorEventSet.eMouse | EDecoratorEventSet.ePainting);
          }
          break;

        case EViewerROIMode.eCreateText:
          if (!(this.m_ActiveChildDecorator is CreatorAnnotationText))
          {
            if (this.m_ActiveChildDecorator != null)
            {
              this.m_ActiveChildDecorator.Dispose();
            }
 
            this.m_ActiveChildDecorator = new CreatorAnnotationText(this.m_AssociatedControl, this.m_CoordinateTransformation, m_CurrentROISetID, this.m_ViewerSubject.RoiButtons.CurrentRoiAction);
            ((IViewerDecoratable)this.m_AssociatedControl).EventProxy.LockEvents(EDecoratorEvent.eDoubleClick, this.m_ActiveChildDecorator);
            ((IViewerDecoratable)this.m_AssociatedControl).EventProxy.RegisterDecoratorWithEventSet(this.m_ActiveChildDecorator, EDecoratorEventSet.eMouse | EDecoratorEventSet.ePainting);
          }          
          break;

        case EViewerROIMode.eCreateDate:
          if (!(this.m_ActiveChildDecorator is CreatorAnnotationDate))
          {
            if (this.m_ActiveChildDecorator != null)
            {
              this.m_ActiveChildDecorator.Dispose();
            }

            this.m_ActiveChildDecorator = new CreatorAnnotationDate(this.m_AssociatedControl, this.m_CoordinateTransformation, m_CurrentROISetID, this.m_ViewerSubject.RoiButtons.CurrentRoiAction);
            ((IViewerDecoratable)this.m_AssociatedControl).EventProxy.LockEvents(EDecoratorEvent.eDoubleClick, this.m_ActiveChildDecorator);
            ((IViewerDecoratable)this.m_AssociatedControl).EventProxy.RegisterDecoratorWithEventSet(this.m_ActiveChildDecorator, EDecoratorEventSet.eMouse | EDecoratorEventSet.ePainting);
          }
          break;

        case EViewerROIMode.eCreateCount:
          if (!(this.m_ActiveChildDecorator is CreatorAnnotationCounter))
          {
            if (this.m_ActiveChildDecorator != null)
            {
              this.m_ActiveChildDecorator.Dispose();
            }             

            this.m_ActiveChildDecorator = new CreatorAnnotationCounter(this.m_AssociatedControl, this.m_CoordinateTransformation, m_CurrentROISetID, this.m_ViewerSubject.RoiButtons.CurrentRoiAction);
            ((IViewerDecoratable)this.m_AssociatedControl).EventProxy.LockEvents(EDecoratorEvent.eDoubleClick, this.m_ActiveChildDecorator);
            ((IViewerDecoratable)this.m_AssociatedControl).EventProxy.RegisterDecoratorWithEventSet(this.m_ActiveChildDecorator, EDecoratorEventSet.eMouse | EDecoratorEventSet.ePainting);            
          }
          break;
        case EViewerROIMode.eCreateRange:
          if (!(this.m_ActiveChildDecorator is CreatorROIRange))
          {
            if (this.m_ActiveChildDecorator != null)
            {
              this.m_ActiveChildDecorator.Dispose();
            }

            this.m_ActiveChildDecorator = new CreatorROIRange(this.m_AssociatedControl, this.m_CoordinateTransformation, m_CurrentROISetID, this.m_ViewerSubject.RoiButtons.CurrentRoiAction);
            ((IViewerDecoratable)this.m_AssociatedControl).EventProxy.LockEvents(EDecoratorEvent.eDoubleClick, this.m_ActiveChildDecorator);
            ((IViewerDecoratable)this.m_AssociatedControl).EventProxy.RegisterDecoratorWithEventSet(this.m_ActiveChildDecorator, EDecoratorEventSet.eMouse | EDecoratorEventSet.ePainting);
          }
          break;
      }
    }

    /// <summary>
    /// Watches for changes in plc IsCrossHair
    /// </summary>
    private void SwitchBackgroundCrossHairDecorator()
    {
      bool bgCrossHairActive = m_ViewerSubject.RoiButtons.IsBGCrossHairActive.Get();

      if (bgCrossHairActive)
      {
        // Created only once while the flag stays on, so repeated notifications do not stack
        // crosshairs.
        if (this.m_BackgroundCrossHairDecorator == null)
        {
          m_BackgroundCrossHairDecorator = new DecoratorCrosshairROI(this.m_AssociatedControl, this.m_DisplaySubject.OutputImageID,
            this.m_ViewerSubject.CrosshairPosition, this.m_ViewerSubject.MeasurementArea);
          ((IViewerDecoratable)this.m_AssociatedControl).EventProxy.RegisterDecoratorWithEventSet(this.m_BackgroundCrossHairDecorator, EDecoratorEventSet.eMouse | EDecoratorEventSet.ePainting);
          // Marks this crosshair as the background one, apart from a crosshair chosen as mode
          // child.
          this.m_BackgroundCrossHairDecorator.IsBackgroundDecorator = true;
        }
      }
      else 
      {
        if (this.m_BackgroundCrossHairDecorator != null)
        {
          m_BackgroundCrossHairDecorator.Dispose();
          m_BackgroundCrossHairDecorator = null;
        }
 
      }
      // Runs whether or not a crosshair was created or removed, so every call ends with a rebuild
      // and redraw.
      RebuildGraphicsObjectList();
    }

    /// <summary>
    /// Rebuilds and updates the list of graphics objects to be drawn (when the ROI set changes).  
    /// </summary>
    private void RebuildGraphicsObjectList()
    {
      // Collects every ROI that should be visible, then diffs it against m_GraphicsObjectList so
      // unchanged ROIs keep their graphics objects and selection, and only added or changed ROIs
      // are converted.
      ArrayList ROILiveScanList = new ArrayList();

      ROISet currentROI = ROIRepository.Instance.GetROISet(m_CurrentROISetID);
      ROISet currentBGROI = ROIRepository.Instance.GetROISet(m_CurrentBGROISetID);

      bool isCurrentROIPartOfLiveScan = false;

      ActiveROISetInfo[] roiValues;

      if (m_bObserveCurrentROISetID)
      {
        // live scan: update call back also from dependent ROI sets
        roiValues = m_ViewerSubject.ActiveROISets.Get();
      }
      else
      {
        // In fixed mode a one-element array marked as shown stands for the current set, so the
        // same loop serves both modes and index 0 always qualifies.
        roiValues = new ActiveROISetInfo[1];
        roiValues[0].bShow = true;
        roiValues[0].ROISetID = m_CurrentROISetID;
      }

      for (int i = 0; i < roiValues.Length; i++)
      {
        // Hidden active sets add nothing; of the shown ones only index 0 and the scale bar set are
        // drawn. Example: shown sets A, B and S add the ROIs of A and S.
        if (roiValues[i].bShow)
        {
          if (i == 0 || roiValues[i].ROISetID == CommonDataStructures.ROIs.ROIRepository.ROISetIDScaleBar)
          {
            ROISet curROI = ROIRepository.Instance.GetROISet(roiValues[i].ROISetID);
            // Remembers whether the edited set already arrived here, so its ROIs are not added a
            // second time below.
            if (currentROI != null && curROI.ID == currentROI.ID)
            {
              isCurrentROIPartOfLiveScan = true;
            }

            if (ROILiveScanList != null)
              ROILiveScanList.AddRange(curROI);
          }
        }
      }

      // add the reference roi set of the current roi in case the roi set
      // is not the same as in the live scan node
      if (currentROI != null)
      {
        if (!isCurrentROIPartOfLiveScan)
        {
          ROILiveScanList.AddRange(currentROI);
        }
      }
      // add the background crosshair roi set
      if (currentBGROI != null )          
      {
        // The background crosshair set is added whenever the repository has it.
        ROILiveScanList.AddRange(currentBGROI);
      }        

      //Searching for changes in the drawable ROISet
      ArrayList GraphicsObjectsToRemove = new ArrayList();
      // An existing object survives when its ROI is still wanted and compatible; that ROI is then
      // removed from the wanted list so it is not converted again. Every other object is marked
      // for removal.
      foreach (GraphicsObjectBase item in m_GraphicsObjectList)
      {
        if (ROILiveScanList.Contains(item.ROI) && this.IsCompatible(item.ROI))
        {
          // Old ROI still present -> no update necessary
          ROILiveScanList.Remove(item.ROI);
        }
        else
        {
          //Old ROI not present anymore, is a change or disabled -> remove anyway
          GraphicsObjectsToRemove.Add(item);
        }
      }

      // Removal runs after the first loop because m_GraphicsObjectList cannot change while it is
      // enumerated; each dropped object is disposed here.
      foreach (GraphicsObjectBase goToRemove in GraphicsObjectsToRemove)
      {
        m_GraphicsObjectList.Remove(goToRemove);
        goToRemove.Dispose();
      }

      // What is left in the wanted list are ROIs that have no graphics object yet.
      foreach (ROI newRoi in ROILiveScanList)
      {
        if (this.IsCompatible(newRoi))
        {
          GraphicsObjectBase goNew = ROIGraphicsObjectConverter.ROIToGraphicsObject(newRoi);
          // LUT objects need a channel LUT: with a negative channel index they are skipped,
          // otherwise the LUT at m_channelIndex is taken from the settings of the output image.
          if (goNew is GraphicsObjectLUT)
          {
            if (m_channelIndex < 0)
            {
              continue;
            }
            else
            {
              LUTSetting[] lutSet = LUTRepository.Instance.GetLUTSettings(m_DisplaySubject.OutputImageID.Get());
              ((GraphicsObjectLUT)goNew).RoiLut = lutSet[m_channelIndex]; 
            }
          }
          // Each new object deselects all others and selects itself, so after a rebuild that adds
          // objects only the last one added is selected; a rebuild that adds nothing keeps the old
          // selection.
          UnselectAll();
          goNew.Selected = true;
          m_GraphicsObjectList.Add(goNew);
        }
      }

      // Due to disposing issues, the Rois are handed to the DecoratorROITransformation only at this time:      
      if (this.m_ActiveChildDecorator != null && this.m_ActiveChildDecorator is DecoratorROITransformation)
      {
        ((DecoratorROITransformation)this.m_ActiveChildDecorator).GraphicsObjectList = m_GraphicsObjectList;
      }


      // No Timer necessary --  force redrw now !
      this.m_AssociatedControl.Invalidate();
      // Invalidate marks the control dirty and Update paints it synchronously, so the new list is
      // on screen before the method returns.
      this.m_AssociatedControl.Update();
    }

    /// <summary>
    /// Checks an ROI for compatability conditions
    /// </summary>
    /// <returns>Returns true if compatible</returns>
    private bool IsCompatible(ROI roi)
    {
      // Looks up the viewer's current image node; without one, no ROI is shown.
      DCNode node = ExperimentManager.Instance.GetNode(this.m_ViewerSubject.CurrentImageID.Value);

      if (node == null)
      {
        return false;
      }

      DMImageDescription imageDescription = node.ImageDescription;

      // Images whose first two dimensions are x and t accept every ROI type, ranges included, and
      // skip the RGB test.
      if (imageDescription.GetDimDescription(0).DimensionTag == "x"
        && imageDescription.GetDimDescription(1).DimensionTag == "t")
      {
        return true;
      }

      // RGB images show no ROIs at all.
      if (node.ImageDescription.IsRGBImage())
      {
        return false;
      }
      else
      {
        // On other images, range ROIs stay hidden unless ShowRangeRoiOnXY is on.
        if ((roi.ROIType == (EROIType.eRange)) && (!ViewerControlMultiple.SubjectNode.Instance.ShowRangeRoiOnXY.Value))
        {
          return false;
        }
      }

      return true;   
    }

    /// <summary>
    /// Updates the transformation class or the contained graphical objects.
    /// </summary>
    private void UpdateGraphicsObjectsScaling()
    {
      if (m_AssociatedControl == null)
      {
          return;
      }

      // With an empty list nothing is updated, drawing areas included;
      // InitializeTransformationDrawingArea covers that on resize and scroll events.
      if (m_GraphicsObjectList.Count > 0)
      {
        if (this.m_AssociatedControl is ViewerDisplayImage)
        {
          Rectangle virtualRect;

            // For an image display, the drawing area is the virtual rectangle placed at the
            // negated location of the visible rectangle. Example: a visible location of (200, 100)
            // gives a drawing area starting at (-200, -100).
            virtualRect = ((ViewerDisplayImage)this.m_AssociatedControl).VirtualRectangle;
            virtualRect.Location = ((ViewerDisplayImage)this.m_AssociatedControl).VisibleRectangle.Location;

            virtualRect.X = -virtualRect.X;
            virtualRect.Y = -virtualRect.Y;

          m_CoordinateTransformation.DrawingArea = (RectangleF)virtualRect;
          m_RealTransformation.m_DrawingArea = (RectangleF)virtualRect;
        }

        else
        {
          // Other controls draw into their whole client area.
          m_CoordinateTransformation.DrawingArea = (RectangleF)m_AssociatedControl.ClientRectangle;
          m_RealTransformation.m_DrawingArea = (RectangleF)m_AssociatedControl.ClientRectangle;
        }

        // Y grows downward from the top, matching control coordinates.
        m_CoordinateTransformation.YStart = EnumYOrigin.Top;
        m_RealTransformation.YStart = EnumYOrigin.Top;

        foreach (GraphicsObjectBase item in m_GraphicsObjectList)
        {
          // Transformations are assigned on every call because rebuilds create new objects. Scale
          // bars get the real transformation; all other objects get the coordinate transformation.
          if (item.ROI.ROIType == EROIType.eScaleBar)
          {
            item.Transformation = this.m_RealTransformation;
          }
          else
          {
            item.Transformation = m_CoordinateTransformation;
          }

        }
        m_AssociatedControl.Invalidate();
        m_AssociatedControl.Update();
      }
    }

    /// <summary>
    /// Initializes the transformation class
    /// </summary>
    private void InitializeTransformationWorldCoords()
    {
      // Records how far the try block got, so the trace written on an exception shows the last
      // step reached.
      int test = 0;

      try
      {
        int displayedImageID = m_DisplaySubject.OutputImageID.Get();
        DMImage displayedImage = DataManager.RetrieveImage( displayedImageID ); test = 1;
        // Without a displayed image, both transformations keep their previous world rectangles.
        if (displayedImage != null) 
        {
          DMImageDescription imageDescription = displayedImage.GetImageDescription();
          ROISet roiSet = ROIRepository.Instance.GetROISet(m_CurrentROISetID);
                                                                            test = 2;
          // N/(N-1) stretches each extent so the rectangle covers N sample steps instead of N-1.
          // Example: 512 samples give 512/511, about 1.00196.
          float extendFactorWidth = (float)imageDescription.GetDimDescription(0).NumberOfElements/(float)(imageDescription.GetDimDescription(0).NumberOfElements-1);
          float extendFactorHeight = (float)imageDescription.GetDimDescription(1).NumberOfElements/(float)(imageDescription.GetDimDescription(1).NumberOfElements-1);

          // Built from the Origin and Length of the first two dimensions: X starts at -Origin -
          // Length/2, Y at Origin - Length/2, and the sizes are the stretched lengths. Example:
          // Origin 0, Length 100 and 101 samples give X -50 and width 101.
          RectangleF rect = new RectangleF((float)(-imageDescription.GetDimDescription(0).Origin - imageDescription.GetDimDescription(0).Length / 2d),
            (float)(imageDescription.GetDimDescription(1).Origin - imageDescription.GetDimDescription(1).Length / 2d), 
            (float)imageDescription.GetDimDescription(0).Length * extendFactorWidth, 
            (float)imageDescription.GetDimDescription(1).Length * extendFactorHeight);
                                                                            test = 3;
          double zoomFactor = (double) m_ViewerSubject.ROIZoomFactorLiveScan.Get();
                                                                            test = 4;
          float yNew = (float)(rect.Height / zoomFactor);
          float xNew = (float)(rect.Width / zoomFactor);

		  // Inflating by half the size difference shrinks the rectangle around its center.
		  // Example: width 100 and zoom 2 give xNew 50, and Inflate adds -25 on each side, so the
		  // width becomes 50 and the center stays.
		  rect.Inflate(0.5f*(xNew-rect.Width),0.5f*(yNew-rect.Height));
                                                                            test = 5;
          // The real transformation always gets the physical, zoomed rectangle.
          m_RealTransformation.WorldCoordinates = rect;
          // A set working in pixels (TransformToRealWorld false) gets world coordinates 0..N in x
          // and y, without zoom; if the repository has no such set, the physical rectangle is
          // used.
          if (roiSet != null && roiSet.TransformToRealWorld == false)
          {
            rect = new RectangleF(0, 0, imageDescription.GetDimDescription(0).NumberOfElements, imageDescription.GetDimDescription(1).NumberOfElements);
          }
          m_CoordinateTransformation.WorldCoordinates = rect;
        }
      }
      catch (Exception ex) 
      {
        // Exceptions are traced together with the step counter and not rethrown.
        DebugTracer t = new DebugTracer();
        t.Write(ex);
        t.Write("Test: {0}", test);
        t.Trace();
      }
    }

    /// <summary>
    /// Initializes the transformation class
    /// </summary>
    private void InitializeTransformationDrawingArea()
    {      
      // Sets the drawing areas the same way as UpdateGraphicsObjectsScaling, but whether or not
      // any graphics objects exist.
      if (this.m_AssociatedControl is ViewerDisplayImage)
      {
          Rectangle virtualRect = ((ViewerDisplayImage)this.m_AssociatedControl).VirtualRectangle;
          virtualRect.Location = ((ViewerDisplayImage)this.m_AssociatedControl).VisibleRectangle.Location;

          virtualRect.X = -virtualRect.X;
          virtualRect.Y = -virtualRect.Y;

          m_CoordinateTransformation.DrawingArea = (RectangleF) virtualRect;
          m_RealTransformation.DrawingArea = (RectangleF)virtualRect;
        }

      else
      {
        m_CoordinateTransformation.DrawingArea = (RectangleF)m_AssociatedControl.ClientRectangle;
        m_RealTransformation.DrawingArea = (RectangleF)m_AssociatedControl.ClientRectangle;
      }

      m_CoordinateTransformation.YStart = EnumYOrigin.Top;
      m_RealTransformation.YStart = EnumYOrigin.Top;

    }

    /// <summary>
    /// Creates a composite ROI of the Selected Graphic Objects
    /// </summary>
    /// <param name="SelectedGraphicsObjects">List of selected graphics objects</param>
    private void CreateComposite(ArrayList SelectedGraphicsObjects)
    {
      ArrayList sortedList = new ArrayList();
      ROISet roiSet = ROIRepository.Instance.GetROISet(m_CurrentROISetID);

      // Grouping needs a current set and at least two selected items; a single selection is left
      // alone.
      if (roiSet == null || SelectedGraphicsObjects.Count < 2)
      {
        return;
      }

      foreach (GraphicsObjectBase item in SelectedGraphicsObjects)
      {
        // Each member's action becomes eDelete before it joins the composite; ungrouping sets the
        // action back to eNone.
        item.ROI.ROIAction = EROIAction.eDelete;
        sortedList.Add(item.ROI);
      }


      CompositeROI compositeROI = new CompositeROI(sortedList);
      roiSet.Add(compositeROI);
    }

    /// <summary>
    /// Sets all graphics objects Selected
    /// </summary>
    private void SelectAll()
    {
      foreach (GraphicsObjectBase item in m_GraphicsObjectList)
      {
        item.Selected = true;
      }
    }

    /// <summary>
    /// Checks the number of selected items
    /// </summary>
    private int CheckSelected()
    {
      int count = 0;

      foreach (GraphicsObjectBase item in m_GraphicsObjectList)
      {
        if (item.Selected)
          count++;
      }

      return count; 
    }

    /// <summary>
    /// Unselects all graphics objects Selected
    /// </summary>
    private void UnselectAll()
    {
      foreach (GraphicsObjectBase item in m_GraphicsObjectList)
      {
        item.Selected = false;
      }
    }

    /// <summary>
    /// Deletes all selected Graphics objects and the corresponding rois
    /// </summary>
    private void DeleteSelectedRois()
    {
      ArrayList selItems = new ArrayList();
      // Only a transformation child holds a selection, so in other modes nothing is deleted. The
      // ROIs are disposed, and callers rebuild or call SubjectManager.Update afterward.
      if (this.m_ActiveChildDecorator is DecoratorROITransformation)
      {
        selItems = ((DecoratorROITransformation)this.m_ActiveChildDecorator).SelectedItems;
        foreach (GraphicsObjectBase go in selItems)
        {
          go.ROI.Dispose();
        }
      }
    }

    /// <summary>
    /// Observer callback function
    /// </summary>
    /// <param name="sender">Sender Object</param>
    /// <param name="e">Event arguments</param>
    private void OnUpdateObserver(object sender, System.EventArgs e)
    {
      // Several entries can change in one notification; each block tests its own entry and runs on
      // its own, so one callback may rebuild several times.
      if (m_bObserveCurrentROISetID)
      {
        if (m_Observer.HasEntryChanged(m_ViewerSubject.CurrentROISetID))
        {
          // For a new current set, the watched entries, the world rectangle (it depends on the
          // set's TransformToRealWorld), the list and the scaling are redone in this order.
          m_CurrentROISetID = m_ViewerSubject.CurrentROISetID.Get();
          this.UpdateStatusChangeConnections();
          this.InitializeTransformationWorldCoords();
          this.RebuildGraphicsObjectList();
          this.UpdateGraphicsObjectsScaling();
        }

        if (m_Observer.HasEntryChanged(m_ViewerSubject.CurrentBGROISetID))
        {
          m_CurrentBGROISetID = m_ViewerSubject.CurrentBGROISetID.Get();
          this.UpdateStatusChangeConnections();
          this.InitializeTransformationWorldCoords();
          this.RebuildGraphicsObjectList();
          this.UpdateGraphicsObjectsScaling();
        }
      }
      
      // A new output image or zoom changes only the world coordinates, so the list is kept and
      // rescaled.
      if (m_Observer.HasEntryChanged(m_DisplaySubject.OutputImageID))
      {
        this.InitializeTransformationWorldCoords();
        this.UpdateGraphicsObjectsScaling();
      }

      if (m_Observer.HasEntryChanged(m_ViewerSubject.ROIZoomFactorLiveScan))
      {
        this.InitializeTransformationWorldCoords();
        this.UpdateGraphicsObjectsScaling();
      }

      if (m_bObserveCurrentROISetID)
      {
        // A change in the active set list affects both what is watched and what is drawn.
        if (m_Observer.HasEntryChanged(m_ViewerSubject.ActiveROISets))
        {
          this.UpdateStatusChangeConnections();
          this.RebuildGraphicsObjectList();
          this.UpdateGraphicsObjectsScaling();
        }
      }


      // A new ROI mode swaps the child first and then rebuilds, so a new transformation child
      // receives the live list.
      if (this.m_Observer.HasEntryChanged(m_ViewerSubject.RoiButtons.CurrentRoiAction))
      {
        this.SwitchActiveChildDecorator();
        this.RebuildGraphicsObjectList();
      }

      if (this.m_Observer.HasEntryChanged(m_ViewerSubject.RoiButtons.IsBGCrossHairActive))
      {
        this.SwitchBackgroundCrossHairDecorator();
        this.RebuildGraphicsObjectList();
      }

      /// Erase ROI button:
      if (this.m_Observer.HasEntryChanged(m_ViewerSubject.RoiButtons.EraseRoiCommand))
      {
        // Deletes the ROIs selected in the transformation child, then rebuilds, rescales and
        // repaints at once.
        this.DeleteSelectedRois();
        this.RebuildGraphicsObjectList();
        this.UpdateGraphicsObjectsScaling();
        m_AssociatedControl.Invalidate();
        m_AssociatedControl.Update();
      }

      /// Group ROI button:
      if (this.m_Observer.HasEntryChanged(m_ViewerSubject.RoiButtons.GroupRoiCommand))
      {
        ArrayList selItems = new ArrayList();

        // The selection comes from the transformation child. In any other mode, a transformation
        // child is first created from the current list and the mode is set to eEdit, and the
        // selection is read from that new child.
        if (this.m_ActiveChildDecorator is DecoratorROITransformation)
        {
          selItems = ((DecoratorROITransformation)this.m_ActiveChildDecorator).SelectedItems;
        }
        else
        {
          // Someway, after changing the decorator, a composite could no set correctly. 
          // This force any tranformation to get the correct selection

          if (this.m_ActiveChildDecorator != null)
            this.m_ActiveChildDecorator.Dispose();
        
          this.m_ActiveChildDecorator = new DecoratorROITransformation(this.m_ViewerSubject, this.m_AssociatedControl, (ArrayList)(m_GraphicsObjectList.Clone()));
          ((IViewerDecoratable)this.m_AssociatedControl).EventProxy.RegisterDecoratorWithEventSet(this.m_ActiveChildDecorator, EDecoratorEventSet.eMouse | EDecoratorEventSet.eKeyboard | EDecoratorEventSet.ePainting);
          selItems = ((DecoratorROITransformation)this.m_ActiveChildDecorator).SelectedItems;
          this.m_ViewerSubject.RoiButtons.CurrentRoiAction.Set(EViewerROIMode.eEdit);
        }

        if (selItems.Count != 0 )
        {
          // Only the decorator with channel index 0 creates the composite; decorators for other
          // channels only refresh.
          if(this.m_channelIndex == 0)
          {
            CreateComposite(selItems);
          }          
        }
                
        this.RebuildGraphicsObjectList();       
        this.UpdateGraphicsObjectsScaling();
       
        if (this.m_ActiveChildDecorator != null)
          this.m_ActiveChildDecorator.Dispose();
        // After grouping, the transformation child is recreated from a copy of the rebuilt list so
        // it works on the current objects, and the mode is forced to eEdit.
        m_ActiveChildDecorator = new DecoratorROITransformation(this.m_ViewerSubject, this.m_AssociatedControl, (ArrayList)(m_GraphicsObjectList.Clone()));
        ((IViewerDecoratable)this.m_AssociatedControl).EventProxy.RegisterDecoratorWithEventSet(this.m_ActiveChildDecorator, EDecoratorEventSet.eMouse | EDecoratorEventSet.eKeyboard | EDecoratorEventSet.ePainting);
        selItems = ((DecoratorROITransformation)this.m_ActiveChildDecorator).SelectedItems;
        this.m_ViewerSubject.RoiButtons.CurrentRoiAction.Set(EViewerROIMode.eEdit);

        m_AssociatedControl.Invalidate();
        m_AssociatedControl.Update();

      }

      /// Ungroup ROI button:
      if (this.m_Observer.HasEntryChanged(m_ViewerSubject.RoiButtons.UngroupRoiCommand))
      {
        ArrayList selItems = new ArrayList();
        ROISet roiSet = ROIRepository.Instance.GetROISet(m_CurrentROISetID);
       
        // Only selected composites are split: Destroy returns the members, the composite is
        // removed from the set, and each member goes back in with action eNone.
        if (this.m_ActiveChildDecorator is DecoratorROITransformation)
        {
          selItems = ((DecoratorROITransformation)this.m_ActiveChildDecorator).SelectedItems;
          foreach ( GraphicsObjectBase go in selItems)
          {
            if (go is GraphicsObjectComposite)
            {
              ArrayList listOfROIs = ((CompositeROI)go.ROI).Destroy();
              roiSet.Remove(go.ROI);
              foreach (ROI roi in listOfROIs)
              {
                roi.ROIAction = EROIAction.eNone;
                if (roiSet != null)
                {
                  roiSet.Add(roi);
                }
              }

            }
          }
        }
        this.RebuildGraphicsObjectList();
        this.UpdateGraphicsObjectsScaling();
        m_AssociatedControl.Invalidate();
        m_AssociatedControl.Update();
      }


      /// Select all Objects:
      if (this.m_Observer.HasEntryChanged(m_ViewerSubject.RoiButtons.SelectAllRoiCommand))
      {
        // Toggle: if every object is already selected, all are cleared, otherwise all are
        // selected. An empty list counts as fully selected (0 == 0).
        int count = CheckSelected();
        if (count == m_GraphicsObjectList.Count)
        {
          this.UnselectAll();
        }
        else
        {
          this.SelectAll();
        }

        this.RebuildGraphicsObjectList();
        this.UpdateGraphicsObjectsScaling();

        if (this.m_ActiveChildDecorator != null)
          this.m_ActiveChildDecorator.Dispose();

        // The transformation child is recreated from the rebuilt list so it works on the objects
        // whose selection was just set, and the mode switches to eEdit.
        this.m_ActiveChildDecorator = new DecoratorROITransformation(this.m_ViewerSubject, this.m_AssociatedControl, (ArrayList)(m_GraphicsObjectList.Clone()));
        ((IViewerDecoratable)this.m_AssociatedControl).EventProxy.RegisterDecoratorWithEventSet(this.m_ActiveChildDecorator, EDecoratorEventSet.eMouse | EDecoratorEventSet.eKeyboard | EDecoratorEventSet.ePainting);

        this.m_ViewerSubject.RoiButtons.CurrentRoiAction.Set(EViewerROIMode.eEdit);

        m_AssociatedControl.Invalidate();
        m_AssociatedControl.Update();
      }
    }

    /// <summary>
    /// Roi Observer callback function
    /// </summary>
    /// <param name="sender">Sender Object</param>
    /// <param name="e">Event arguments</param>
    private void OnUpdateROIObserver(object sender, System.EventArgs e)
    {
      // Any change reported by a watched ROI set rebuilds the list and reassigns transformations,
      // which new objects need.
      this.RebuildGraphicsObjectList();
      this.UpdateGraphicsObjectsScaling();
    }
    #endregion Observer update methods

    #region Workflow management
    /// <summary>
    /// Common data manager message callback function
    /// </summary>
    /// <param name="source">Sender Object</param>
    /// <param name="Args">Argument object</param>
    private void OnDataManager_ChangeFunction(object source, PostMessageArgs Args)
    {
      PostMessageEvent dataContainerEvent = PostMessage_DataContainerChange.GetHandler();

      // A disposed decorator ignores the message.
      if (this.m_isDisposed)
        return;
      EDataSource dataSource = (EDataSource)ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentType.Get();
      EScanState scanState = (EScanState)ServerStateNode_Root.Instance.Acquire.ScanState.Get();
      PostMessage_DataContainerChange msgObj = (PostMessage_DataContainerChange)Args.Information;
      // Only messages whose ID table contains the viewer's current image are handled.
      if (msgObj.IDTable.Contains(m_ViewerSubject.CurrentImageID.Get()))
      {
        // The zoom is reset unless online data points are being scanned; the new zoom is applied
        // at once instead of waiting for the observer.
        if ((dataSource != EDataSource.eOnlineDataPoints) || (scanState == EScanState.eScanIdle))
        {
          // Reset zoom factor
          m_ViewerSubject.ROIZoomFactorLiveScan.Set(1.0d);

          InitializeTransformationWorldCoords();
          UpdateGraphicsObjectsScaling();
        }
      }
    }

    /// <summary>
    /// Fills the context menu with roi specific entries.
    /// </summary>
    /// <param name="contextMenu">A reference to the context menu. This function
    /// appends entries to this.</param>
    public override void FillContextMenu(RALVONOContextMenu contextMenu)
    {
      // The camera set offers each preset size that is strictly smaller than the camera image in
      // both directions. Example: a 1024 x 1024 camera gets 512, 256, 128 and 64.
      if (this.m_CurrentROISetID == ROIRepository.ROISetID_Camera)
      {
        int cameraFullSizeX = (int)ServerStateNode_Root.Instance.Camera.Format.ImageSizeX.Get();
        int cameraFullSizeY = (int)ServerStateNode_Root.Instance.Camera.Format.ImageSizeY.Get();
        foreach (Size curSize in m_ContextMenuROISizes)
        {
          if (curSize.Width < cameraFullSizeX && curSize.Height < cameraFullSizeY)
          {
            MenuCommand item = new MenuCommand();
            item.Text = "ROI  " + curSize.Width.ToString() + "x" + curSize.Height.ToString();
            item.Click += new EventHandler(this.mcROISize_Click);
            // The size travels in Tag to mcROISize_Click.
            item.Tag = curSize;
            contextMenu.MenuCommands.Add(item);
          }
        }
      }

      // The annotation set offers a LUT bitmap, which mcAddLUT_Click places.
      if (this.m_CurrentROISetID == ROIRepository.ROISetID_Annotation)
      {
        MenuCommand item = new MenuCommand();
        item.Text = "Add LUT Bitmap";
        item.Click += new EventHandler(this.mcAddLUT_Click);
        contextMenu.MenuCommands.Add(item);
      }

      ROISet roiset = this.GetCurrentViewerROISet();

      // Point sets and missing sets get no load, save or clipboard entries; the entries added
      // above stay in the menu.
      if (roiset == null || roiset.ROIType == EROIType.ePoint)
      {
        return;
      }

      {
        MenuCommand item = new MenuCommand();
        item.Text = "Load ROIs";
        item.Click += new EventHandler(this.mcROILoad_Click);
        contextMenu.MenuCommands.Add(item);
      }

      {
        MenuCommand item = new MenuCommand();
        item.Text = "Load Reference ROI";
        item.Click += new EventHandler(this.mcROISingleLoad_Click);
        contextMenu.MenuCommands.Add(item);
      }

      // Saving is offered only for a non-empty set.
      if (roiset.Count > 0)
      {
        MenuCommand item = new MenuCommand();
        item.Text = "Save ROIs";
        item.Click += new EventHandler(this.mcROISave_Click);
        contextMenu.MenuCommands.Add(item);
      }

      ArrayList selItems = new ArrayList();
      if (this.m_ActiveChildDecorator is DecoratorROITransformation)
      {
        selItems = ((DecoratorROITransformation)this.m_ActiveChildDecorator).SelectedItems;
      }

      // Clipboard entries need a selection, which only a transformation child has; saving as
      // reference needs exactly one selected ROI.
      if (selItems.Count > 0)
      {
        if (selItems.Count == 1)
        {
          MenuCommand saveAsReferenceItem = new MenuCommand();
          saveAsReferenceItem.Text = "Save As Reference ROI";
          saveAsReferenceItem.Click += new EventHandler(this.mcROISingleSave_Click);
          contextMenu.MenuCommands.Add(saveAsReferenceItem);
        }
        MenuCommand copyItem = new MenuCommand();
        copyItem.Text = "Copy Selected ROIs";
        copyItem.Click += new EventHandler(this.mcROICopy_Click);
        contextMenu.MenuCommands.Add(copyItem);

        MenuCommand cutItem = new MenuCommand();
        cutItem.Text = "Cut Selected ROIs";
        cutItem.Click += new EventHandler(this.mcROICut_Click);
        contextMenu.MenuCommands.Add(cutItem);
      }

      // Paste appears only when the clipboard text passes the checks in AreValidROIsOnClipboard.
      if (this.AreValidROIsOnClipboard())
      {
        MenuCommand item = new MenuCommand();
        item.Text = "Paste Selected ROIs";
        item.Click += new EventHandler(this.mcROIPaste_Click);
        contextMenu.MenuCommands.Add(item);
      }

    }

    /// <summary>
    /// Retrieves the currently displayed ROI set
    /// </summary>
    /// <returns>The ROI set or null in case of an error</returns>
    private ROISet GetCurrentViewerROISet()
    {
      // ID 0 yields null without asking the repository.
      if (this.m_CurrentROISetID == 0)
      {
        return null;
      }

      return ROIRepository.Instance.GetROISet(this.m_CurrentROISetID);
    }

    /// <summary>
    /// Loads a roi set from a XML file
    /// </summary>
    /// <param name="sender">Sender of the event</param>
    /// <param name="e">Parameter</param>
    private void mcROILoad_Click(object sender, EventArgs e)
    {
      try
      {
        ROISet roiset = this.GetCurrentViewerROISet();

        if (roiset == null)
        {
          return;
        }

        string fileName = "";

        using (OpenFileDialog fd = new OpenFileDialog())
        {
          fd.CheckFileExists = true;
          fd.Filter = "ROIs|*.roi";
          fd.InitialDirectory = ParameterSafe_DecoratorROIs.Instance.LastLoadDirectory;
          if (fd.ShowDialog() != DialogResult.OK)
          {
            return;
          }

          fileName = fd.FileName;
        }

        XmlDocument xmlFile = new XmlDocument();
        // A null resolver keeps XmlDocument from fetching external resources that the file names.
        xmlFile.XmlResolver = null;

        xmlFile.Load(fileName);

        int newElementID = 0;
        // The XML is loaded into the data container, which returns the ID of the new element; a
        // failure or ID 0 ends the load without a message.
        if (!DataContainerClient.Instance().LoadElementFromXML(xmlFile.InnerXml, ref newElementID))

        {
          return;
        }

        if (newElementID == 0)

        {
          return;
        }

        DMROISet dmROISet = DataContainerClient.Instance().GetFactory().GetElement(newElementID) as DMROISet;

        bool loadable = true;

        // Interactive sets hold a single ROI, so a file with more children is refused.
        if ( roiset.ROISetType == EROISetType.eInteractiveROI && dmROISet.GetNumberOfChildren() > 1 )
        {
          loadable = false;
        }

        // Each flag field of the target set must share at least one bit with what the file's set
        // allows; otherwise the user is told the file is incompatible.
        loadable &= 0 != (roiset.ROIType & dmROISet.ROISetDescription.PossibleChildROITypes);
        loadable &= 0 != (roiset.ROITransformType & dmROISet.ROISetDescription.PossibleROITransforms);
        loadable &= 0 != (roiset.ROIAction & dmROISet.ROISetDescription.PossibleROIActions);

        if (!loadable)
        {
          RALVONOMessageBox.Show("Cannot load ROIs file \"" + fileName + "\". The ROI Set is not compatible",
                          "Load ROIs",
                          MessageBoxButtons.OK,
                          MessageBoxIcon.Asterisk);
          return;
        }

        // The set's ROIs are replaced, not merged.
        roiset.Clear();

        // Only the manager's construction is used: it is created for roiset and the loaded element
        // and disposed at once, then the temporary element is deleted, and roiset is read
        // afterward as the loaded content.
        ROIToDataContainerManager manager = new ROIToDataContainerManager(roiset, dmROISet);

        manager.Dispose();
        dmROISet.Delete();

        dmROISet = null;
       
        List<ROI> toDeleteList = new List<ROI>();
        // ROIs whose type shares no bit with the set's types are removed after loading, and a
        // warning follows if any were removed.
        foreach (ROI roi in roiset)
        {
          if ((roi.ROIType & roiset.ROIType) == 0 )
          {
            toDeleteList.Add(roi);
          }          
        }
        foreach (ROI roi in toDeleteList)
        {
          roiset.Remove(roi);
        }
        if (toDeleteList.Count != 0)
        {
          RALVONOMessageBox.Show("Warning: some ROIs are not compatible and could not be loaded.",
                  "Load ROIs",
                  MessageBoxButtons.OK,
                  MessageBoxIcon.Asterisk);
        }
        // Publishes the changes to observers.
        SubjectManager.Update();
      }
      catch (Exception ex)
      {
        // Failures are only traced; the user gets no message.
        DebugTracer tracer = new DebugTracer();
        tracer.Write(ex);
        tracer.Trace();
      }
    }
    /// <summary>
    /// Find out if the ROIs on the system clipboard even could be parsed and loaded
    /// </summary>
    /// <returns>True if the ROIs could be parsed and loaded</returns>
    private bool AreValidROIsOnClipboard()
    {
      bool loadable = false;

      try
      {
        IDataObject dataObject = Clipboard.GetDataObject();

        if (!dataObject.GetDataPresent(DataFormats.Text))
        {
          return false;
        }

        string roisText = (string)dataObject.GetData(DataFormats.Text);

        // Cheap substring checks run before the XML parse, so ordinary text is rejected quickly.
        loadable = roisText.IndexOf("LMSDataContainerHeader") >= 0;
        loadable &= roisText.IndexOf("Element") >= 0;
        loadable &= roisText.IndexOf("ROISet") >= 0;

        if (!loadable)
        {
          return false;
        }

        XmlDocument roiSetDoc = new XmlDocument();
        roiSetDoc.XmlResolver = null;
        roiSetDoc.LoadXml(roisText);

        // The root must be LMSDataContainerHeader and its first child an Element node.
        loadable = roiSetDoc.DocumentElement.Name.CompareTo("LMSDataContainerHeader") == 0;

        if (!loadable)
        {
          return false;
        }
        XmlElement node = (XmlElement)roiSetDoc.DocumentElement.ChildNodes[0];

        loadable = node.Name.CompareTo("Element") == 0;

        if (!loadable)
        {
          return false;
        }
      }
      catch
      {
        // nothing to do
      }

      // Exceptions (no clipboard data, malformed XML, a first child that is not an element) are
      // swallowed, and the value loadable held at that point is returned.
      return loadable;
    }

    /// <summary>
    /// Copies the currently active selected Rois to the Windows clipboard
    /// </summary>
    /// <param name="sender">Sender of the event</param>
    /// <param name="e">Parameter</param>
    private void mcROICopy_Click(object sender, EventArgs e)
    {
      // Reset first so a failed or aborted copy leaves it false for mcROICut_Click.
      m_CopySucceeded = false;
      try
      {
        ROISet roiset = this.GetCurrentViewerROISet();

        if (roiset == null)
        {
          return;
        }

        ArrayList selItems = new ArrayList();

        if (this.m_ActiveChildDecorator is DecoratorROITransformation)
        {
          selItems = ((DecoratorROITransformation)this.m_ActiveChildDecorator).SelectedItems;
        }

        if (selItems.Count == 0)
        {
          return;
        }

        ROISet targetROISet = new ROISet();
        foreach (GraphicsObjectBase go in selItems)
        {
          // Clones go into a new, separate set, so the shown set keeps its ROIs as they are.
          targetROISet.Add(go.ROI.Clone());
        }

        DMROISet dmROISet = targetROISet.DataManagerROI as DMROISet;
        DMROISet tempROISet = null;
        // When the new set has no data container element, a temporary one described with the shown
        // set's flags is created and filled through the manager.
        if (dmROISet == null)
        {
          DMROISetDescription descr = new DMROISetDescription();

          descr.PossibleROIActions = roiset.ROIAction;
          descr.ROISetType = roiset.ROISetType;
          descr.PossibleROITransforms = roiset.ROITransformType;
          descr.PossibleChildROITypes = roiset.ROIType;

          tempROISet = DMROISet.CreateNewROISet("Save", descr);

          dmROISet = tempROISet;

          ROIToDataContainerManager manager = new ROIToDataContainerManager(targetROISet, tempROISet);

          manager.Dispose();
        }

        // The element is serialized to XML and put on the clipboard as text, which
        // AreValidROIsOnClipboard checks later.
        string xmlFile = DataContainerClient.Instance().SaveElementToXML(dmROISet.ElementID);

        Clipboard.SetDataObject(xmlFile);
        m_CopySucceeded = true;
      }
      catch (Exception ex)
      {
        DebugTracer tracer = new DebugTracer();
        tracer.Write(ex);
        tracer.Trace();
      }

    }

    /// <summary>
    /// Cut's the currently active selected Rois to the Windows clipboard
    /// </summary>
    /// <param name="sender">Sender of the event</param>
    /// <param name="e">Parameter</param>
    private void mcROICut_Click(object sender, EventArgs e)
    {
      try
      {
        this.mcROICopy_Click(sender, e);
        // Cut is a copy followed by a delete; if the copy did not reach the clipboard, nothing is
        // deleted.
        if (!m_CopySucceeded)
        {
          return;
        }
        this.DeleteSelectedRois();
        SubjectManager.Update();
      }
      catch (Exception ex)
      {
        DebugTracer tracer = new DebugTracer();
        tracer.Write(ex);
        tracer.Trace();
      }
    }

    /// <summary>
    /// Pastes the roiset from the windows clipboard into the current image
    /// </summary>
    /// <param name="sender">Sender of the event</param>
    /// <param name="e">Parameter</param>
    private void mcROIPaste_Click(object sender, EventArgs e)
    {
      try
      {
        ROISet roiset = this.GetCurrentViewerROISet();

        if (roiset == null)
        {
          return;
        }

        if ( !AreValidROIsOnClipboard())
        {
          return;
        }

        IDataObject dataObject = Clipboard.GetDataObject();

        if (!dataObject.GetDataPresent(DataFormats.Text))
        {
          return;
        }

        XmlDocument xmlFile = new XmlDocument();
        xmlFile.XmlResolver = null;

        xmlFile.LoadXml((string)dataObject.GetData(DataFormats.Text));

        int newElementID = 0;
        if (!DataContainerClient.Instance().LoadElementFromXML(xmlFile.InnerXml, ref newElementID))
        {
          return;
        }

        if (newElementID == 0)
        {
          return;
        }

        DMROISet dmROISet = DataContainerClient.Instance().GetFactory().GetElement(newElementID) as DMROISet;

        bool pasteable = true;

        // Same compatibility checks as loading from a file, but an incompatible paste ends without
        // a message.
        if (roiset.ROISetType == EROISetType.eInteractiveROI && dmROISet.GetNumberOfChildren() > 1 )
        {
          pasteable = false;
        }

        pasteable &= 0 != (roiset.ROIType & dmROISet.ROISetDescription.PossibleChildROITypes);
        pasteable &= 0 != (roiset.ROITransformType & dmROISet.ROISetDescription.PossibleROITransforms);
        pasteable &= 0 != (roiset.ROIAction & dmROISet.ROISetDescription.PossibleROIActions);

        if (!pasteable)
        {
          return;
        }

        ROISet tempROISet = new ROISet();

        ROIToDataContainerManager manager = new ROIToDataContainerManager(tempROISet, dmROISet);

        manager.Dispose();
        dmROISet.Delete();

        dmROISet = null;

        // The pasted ROIs are cloned, the temporary set is disposed, and the clones are grouped in
        // a CompositeROI so one translation applies to all of them.
        ArrayList roiList = new ArrayList();

        foreach ( ROI roi in tempROISet)
        {
          roiList.Add( roi.Clone() );
        }
        tempROISet.Dispose();

        CompositeROI composite = new CompositeROI(roiList);

        TaldeVel.ROITransformation transformation = composite.Transformation;

        RectangleF bounding = m_RealTransformation.WorldCoordinates;

        // The group's translation is set to the center of the real world rectangle; e.g. X -50, Y
        // -50, width 100, height 100 give (0, 0). Destroy then returns the members, which are
        // added to the shown set.
        transformation.Translation = new PointF(bounding.X + bounding.Width / 2.0f, bounding.Y + bounding.Height / 2.0f);
        composite.Transformation = transformation;

        roiList = composite.Destroy();
        
        foreach (ROI roi in roiList)
        {
          if ( roiset != null )
          {            
            roiset.Add(roi);
          }
        }

        SubjectManager.Update();
      }
      catch (Exception ex)
      {
        DebugTracer tracer = new DebugTracer();
        tracer.Write(ex);
        tracer.Trace();
      }
    }

    /// <summary>
    /// Saves a roi set as XML file
    /// </summary>
    /// <param name="sender">Sender of the event</param>
    /// <param name="e">Parameter</param>
    private void mcROISave_Click(object sender, EventArgs e)
    {
      try
      {
        ROISet roiset = this.GetCurrentViewerROISet();

        if (roiset == null)
        {
          return;
        }

        string fileName = "";
        using (SaveFileDialog fd = new SaveFileDialog())
        {
          fd.OverwritePrompt = true;
          fd.AddExtension = true;
          fd.CheckPathExists = true;
          fd.CreatePrompt = false;
          fd.Filter = "ROIs|*.roi";
          fd.InitialDirectory = ParameterSafe_DecoratorROIs.Instance.LastSaveDirectory;
          if (fd.ShowDialog() != DialogResult.OK)
          {
            return;
          }

          fileName = fd.FileName;
        }

        // When the set has no data container element, a temporary one is built from its flags and
        // content; only that temporary element is deleted after writing.
        DMROISet dmROISet = roiset.DataManagerROI as DMROISet;
        DMROISet tempROISet = null;
        if (dmROISet == null)
        {
          DMROISetDescription descr = new DMROISetDescription();

          descr.PossibleROIActions = roiset.ROIAction;
          descr.ROISetType = roiset.ROISetType;
          descr.PossibleROITransforms = roiset.ROITransformType;
          descr.PossibleChildROITypes = roiset.ROIType;

          tempROISet = DMROISet.CreateNewROISet("Save", descr);

          dmROISet = tempROISet;

          ROIToDataContainerManager manager = new ROIToDataContainerManager(roiset, tempROISet);

          manager.Dispose();
        }

        string xmlFile = DataContainerClient.Instance().SaveElementToXML(dmROISet.ElementID);

        {
          XmlDocument xmlDocument = new XmlDocument();

          // The XML text is parsed and then saved, so the file is written by XmlDocument.
          xmlDocument.LoadXml(xmlFile);
          xmlDocument.Save(fileName);

          if (tempROISet != null)
          {
            tempROISet.Delete();
            tempROISet = null;
          }
        }

      }
      catch (Exception ex)
      {
        DebugTracer tracer = new DebugTracer();
        tracer.Write(ex);
        tracer.Trace();
      }
    }

    /// <summary>
    /// Calculates the length between two points of the transformed and rotated roi
    /// </summary>
    /// <param name="roi">Rotated ROI</param>
    /// <param name="P1">Original Point 1</param>
    /// <param name="P2">Original Point 2</param>
    /// <returns>The distance between the transformed points</returns>
    private double GetTransformedLength(ROI roi, PointF P1, PointF P2)
    {
      PointF[] Pa = new PointF[2] {P1 , P2};

      // Maps both points with the ROI's transformation matrix and returns their Euclidean
      // distance. Example: a uniform scale of 2 maps (0,0) and (3,4) to (0,0) and (6,8), distance
      // 10.
      Matrix inverseMatrix = roi.Transformation.CreateMatrix();

      inverseMatrix.TransformPoints(Pa);

      double ax = Pa[1].X - Pa[0].X;
      double ay = Pa[1].Y - Pa[0].Y;

      return Math.Sqrt(ax*ax + ay*ay);

    }
    /// <summary>
    /// Calculates the length of the transformed rois width and height 
    /// </summary>
    /// <param name="roi">Transformed ROI</param>
    /// <param name="Width">Width in world coordinates</param>
    /// <param name="Height">Hight in world coordinates</param>
    private void CalculateROIWidthAndHight(ROI roi, ref double Width, ref double Height)
    {
      // Width is measured between the x-bounds along y = 0 and height between the y-bounds along x
      // = 0, each through the ROI transformation, so scaling and rotation are included.
      PointF Ax = new PointF( roi.InitialBounds.XBounds.Min, 0);
      PointF Bx = new PointF( roi.InitialBounds.XBounds.Max, 0);
      PointF Ay = new PointF( 0, roi.InitialBounds.YBounds.Min);
      PointF By = new PointF( 0, roi.InitialBounds.YBounds.Max);

      Width = GetTransformedLength(roi, Ax, Bx);
      Height = GetTransformedLength(roi, Ay, By);
    }
    /// <summary>
    /// Saves the current single roi to a XML file 
    /// </summary>
    /// <param name="sender">Sender of the event</param>
    /// <param name="e">Parameter</param>
    private void mcROISingleSave_Click(object sender, EventArgs e)
    {
      try
      {
        ROISet roiset = this.GetCurrentViewerROISet();

        if (roiset == null)
        {
          return;
        }

        ArrayList selItems = new ArrayList();

        if (this.m_ActiveChildDecorator is DecoratorROITransformation)
        {
          selItems = ((DecoratorROITransformation)this.m_ActiveChildDecorator).SelectedItems;
        }

        // Needs exactly one selected ROI; the loop below then runs once and keeps that ROI for
        // naming the file.
        if (selItems.Count != 1)
        {
          return;
        }

        ROISet targetROISet = new ROISet();
        ROI singleRoi = null;
        foreach (GraphicsObjectBase go in selItems)
        {
          singleRoi = go.ROI;
          targetROISet.Add(go.ROI.Clone());
        }

        DMROISet dmROISet = targetROISet.DataManagerROI as DMROISet;
        DMROISet tempROISet = null;
        if (dmROISet == null)
        {
          DMROISetDescription descr = new DMROISetDescription();

          descr.PossibleROIActions = roiset.ROIAction;
          descr.ROISetType = roiset.ROISetType;
          descr.PossibleROITransforms = roiset.ROITransformType;
          descr.PossibleChildROITypes = roiset.ROIType;

          tempROISet = DMROISet.CreateNewROISet("Save", descr);

          dmROISet = tempROISet;

          ROIToDataContainerManager manager = new ROIToDataContainerManager(targetROISet, tempROISet);

          manager.Dispose();
        }

        string xmlFile = DataContainerClient.Instance().SaveElementToXML(dmROISet.ElementID);

        string fileName = "";
        using (SaveFileDialog fd = new SaveFileDialog())
        {
          string defaultName = "";
          // The default file name starts with a word for the ROI type; types not listed start with
          // an empty name.
          switch (singleRoi.ROIType )
          {
            case EROIType.eRect:
              defaultName = "Rect";
              break;
            case EROIType.eEllipse:
              defaultName = "Ellipse";
              break;
            case EROIType.ePolygon:
              defaultName = "Polygon";
              break;
            case EROIType.ePolyline:
              defaultName = "Polyline";
              break;
            case EROIType.eLine:
              defaultName = "Line";
              break;
            case EROIType.ePoint:
              defaultName = "Point";
              break;
            case EROIType.eScaleBar:
            case EROIType.eScene:
              defaultName = "ScaleBar";
              break;
            case EROIType.eArrow:
              defaultName = "Arrow";
              break;
            case EROIType.eDistanceLine:
            case EROIType.eText:
              defaultName = "Text";
              break;
            case EROIType.eLut:
              defaultName = "LUT";
              break;
            case EROIType.eRange:
              defaultName = "Range";
              break;
          }

          double sizeX = 0;
          double sizeY = 0;
          CalculateROIWidthAndHight(singleRoi, ref sizeX, ref sizeY);
          // Sizes are multiplied by 1,000,000 and rounded to whole numbers; e.g. a width of
          // 0.000025 gives "25".
          string x = (sizeX * 1000000).ToString("0");
          string y = (sizeY * 1000000).ToString("0");
          ulong triangular = (ulong)(EROIType.eLine |
                EROIType.ePolyline |
                EROIType.eScaleBar |
                EROIType.eScene);
          // Line, polyline, scale bar and scene get a single number; all other types get width x
          // height, e.g. "Rect 25x10".
          if (0 != ((ulong)singleRoi.ROIType & triangular))
          {
            defaultName += " " + x;
          }
          else
          {
            defaultName += " " + x + "x" + y;
          }
          fd.OverwritePrompt = true;
          fd.AddExtension = true;
          fd.CheckPathExists = true;
          fd.CreatePrompt = false;
          fd.Filter = "Reference ROIs|*.rri";
          fd.FileName = defaultName;
          fd.InitialDirectory = AppEnvironment.GetUserRefereceROIPath();
          if (fd.ShowDialog() != DialogResult.OK)
          {
            return;
          }

          fileName = fd.FileName;
        }

        // The name is accepted only if the first ".rri" in it, case-insensitive, ends the name:
        // "a.rri" passes (index 1 = 5 - 4), "a.rri.txt" fails.
        if (fileName.ToLower().IndexOf(".rri") != (fileName.Length - 4))
        {
          RALVONOMessageBox.Show("File name is not valid", "Save Reference ROI", MessageBoxButtons.OK, MessageBoxIcon.Hand);

          return;
        }

        {
          XmlDocument xmlDocument = new XmlDocument();

          xmlDocument.LoadXml(xmlFile);
          xmlDocument.Save(fileName);

          if (tempROISet != null)
          {
            tempROISet.Delete();
            tempROISet = null;
          }
        }

      }
      catch (Exception ex)
      {
        DebugTracer tracer = new DebugTracer();
        tracer.Write(ex);
        tracer.Trace();
        // Unlike the other handlers, this one also shows failures to the user.
        RALVONOMessageBox.Show("Cannot save reference ROI.\r\nDetails: " + ex.Message, "Save Reference ROI", MessageBoxButtons.OK, MessageBoxIcon.Hand);
      }
    }

    /// <summary>
    /// Loads a reference roi file (a single roi) (XML)
    /// </summary>
    /// <param name="sender">Sender of the event</param>
    /// <param name="e">Parameter</param>
    private void mcROISingleLoad_Click(object sender, EventArgs e)
    {
      try
      {
        ROISet roiset = this.GetCurrentViewerROISet();

        if (roiset == null)
        {
          return;
        }

        string fileName = "";

        using (OpenFileDialog fd = new OpenFileDialog())
        {
          fd.CheckFileExists = true;
          fd.Filter = "Reference ROIs|*.rri";
          fd.InitialDirectory = AppEnvironment.GetUserRefereceROIPath();
          if (fd.ShowDialog() != DialogResult.OK)
          {
            return;
          }

          fileName = fd.FileName;
        }

        XmlDocument xmlFile = new XmlDocument();
        xmlFile.XmlResolver = null;

        xmlFile.Load(fileName);

        int newElementID = 0;
        if (!DataContainerClient.Instance().LoadElementFromXML(xmlFile.InnerXml, ref newElementID))

        {
          return;
        }

        if (newElementID == 0)

        {
          return;
        }

        DMROISet dmROISet = DataContainerClient.Instance().GetFactory().GetElement(newElementID) as DMROISet;

        bool loadable = true;

        if (roiset.ROISetType == EROISetType.eInteractiveROI && dmROISet.GetNumberOfChildren() > 1 )
        {
          loadable = false;
        }

        loadable &= 0 != (roiset.ROIType & dmROISet.ROISetDescription.PossibleChildROITypes);
        loadable &= 0 != (roiset.ROITransformType & dmROISet.ROISetDescription.PossibleROITransforms);
        loadable &= 0 != (roiset.ROIAction & dmROISet.ROISetDescription.PossibleROIActions);

        if (!loadable)
        {
          RALVONOMessageBox.Show("Cannot load ROIs file \"" + fileName + "\". The ROI Set is not compatible",
                          "Load ROIs",
                          MessageBoxButtons.OK,
                          MessageBoxIcon.Asterisk);
          return;
        }

        ROISet tempROISet = new ROISet();

        ROIToDataContainerManager manager = new ROIToDataContainerManager(tempROISet, dmROISet);

        manager.Dispose();
        dmROISet.Delete();

        dmROISet = null;

        // A file without ROIs adds nothing.
        if (tempROISet.Count == 0)
        {
          return;
        }

        // Only the first ROI of the file is used, and a clone of it is added.
        ROI newROI = (ROI)((ROI)tempROISet[0]).Clone();

        TaldeVel.ROITransformation transformation = newROI.Transformation;

        RectangleF bounding = m_RealTransformation.WorldCoordinates;

        // Placed at the center of the real world rectangle, the same way pasted ROIs are.
        transformation.Translation = new PointF(bounding.X + bounding.Width/2.0f, bounding.Y + bounding.Height/2.0f);
        newROI.Transformation = transformation;

        roiset.Add(newROI);
        SubjectManager.Update();
      }
      catch (Exception ex)
      {
        DebugTracer tracer = new DebugTracer();
        tracer.Write(ex);
        tracer.Trace();
      }

    }

    /// <summary>
    /// Chooses a preset ROI size
    /// </summary>
    /// <param name="sender">Sender of the event</param>
    /// <param name="e">Parameter</param>
    private void mcROISize_Click(object sender, EventArgs e)
    {
      // Reads the size that FillContextMenu stored in Tag.
      Size choosenSize = (Size)((MenuCommand)sender).Tag;
      uint sizeX = ServerStateNode_Root.Instance.Camera.Format.ImageSizeX.Get();
      uint sizeY = ServerStateNode_Root.Instance.Camera.Format.ImageSizeY.Get();

      // Enables the camera ROI, then sets its corners; SubjectManager.Update publishes all of
      // these changes together.
      ServerStateNode_Root.Instance.Camera.Format.IsRoiEnabled.Set(true);
      // Centers the ROI: corners are (full - size)/2 and (full + size)/2. Example: a 2048 x 2048
      // camera and 512 x 512 give 768 for left/top and 1280 for right/bottom. The menu offers only
      // sizes below the camera size, so the difference stays positive.
      ServerStateNode_Root.Instance.Camera.Format.RoiLeftHightX.Set((uint)( (int)sizeX - choosenSize.Width ) / 2u);
      ServerStateNode_Root.Instance.Camera.Format.RoiLeftHightY.Set((uint)( (int)sizeY - choosenSize.Height ) / 2u);
      ServerStateNode_Root.Instance.Camera.Format.RoiRightButtomX.Set((uint)( (int)sizeX + choosenSize.Width ) / 2u);
      ServerStateNode_Root.Instance.Camera.Format.RoiRightButtomY.Set((uint)( (int)sizeY + choosenSize.Height ) / 2u);

      SubjectManager.Update();
    }

    /// <summary>
    /// Adds an intensity LUT bitmap to the annotations roi set
    /// </summary>
    /// <param name="sender">Sender of the event</param>
    /// <param name="e">Parameter</param>
    private void mcAddLUT_Click(object sender, EventArgs e)
    {
      ulong roiSetID = ROIRepository.ROISetID_Annotation;
      ROISet annotationROISet = ROIRepository.Instance.GetROISet(roiSetID);
      // The LUT symbol uses the annotation set's transform type and the eCreateLast action.
      SingleROI lutSymbol = new SingleROI(EROIType.eLut, EROIAction.eCreateLast, annotationROISet.ROITransformType);
      float xStart = m_CoordinateTransformation.WorldCoordinates.Left;
      float widthMax = m_CoordinateTransformation.WorldCoordinates.Width;
      float yStart = m_CoordinateTransformation.WorldCoordinates.Top;
      float hightMax = m_CoordinateTransformation.WorldCoordinates.Height;
      // Its rectangle spans 5% to 10% of the world width and 60% to 95% of the height, measured
      // from the world rectangle's left and top. Example: world 0..1000 in both directions gives x
      // 50..100 and y 600..950.
      PointF[] vertices = { new PointF(xStart + widthMax / 20f, (float)(yStart + hightMax * 0.6)),
              new PointF(xStart + widthMax / 10f, (float)(yStart + hightMax * 0.6)),
              new PointF(xStart + widthMax / 10f, (float)(yStart + hightMax * 0.95)),
              new PointF(xStart + widthMax / 20f, (float)(yStart + hightMax * 0.95)) };
      lutSymbol.Vertices = vertices;
      annotationROISet.Add(lutSymbol);
      SubjectManager.Update();
      m_AssociatedControl.Invalidate();
      m_AssociatedControl.Update();
    }
    #endregion Workflow management

    #region Overwritten protected methods
    /// <summary>
    /// Called when the outer decorator decides to redraw the corresponding spatial not.
    /// </summary>
    /// <param name="sender">The sender of the event. Usually the decoration proxy.</param>
    /// <param name="g">The current graphics sink</param>
    public override void OnDecoratorPaint(object sender, Graphics g)
    {
      // Only image displays paint ROIs; on other controls this method draws nothing.
      if (this.m_AssociatedControl is ViewerDisplayImage)
      {
        foreach (GraphicsObjectBase item in m_GraphicsObjectList)
        {
          // ROIs without a channel mask are always drawn.
          if (item.ROI.UseChannelMask == false)
          {
            item.Draw(g);
          }
          else
          {
            int nChannelCount = ViewerControlMultiple.SubjectNode.Instance.ChannelCount.Get();
            int nCurrentPartitionIndex = ViewerControlMultiple.SubjectNode.Instance.ActivePartitionIndex.Get();
            int nLiveAcquisitionChannel = (int)ViewerControlMultiple.SubjectNode.Instance.LiveAcquisitionChannelOffset.Get();

            // A live acquisition channel offset at or beyond the channel count selects a single
            // channel: only ROIs on exactly that channel are drawn.
            if (nLiveAcquisitionChannel >= nChannelCount)
            {
              if (nLiveAcquisitionChannel == item.ROI.Channel)
              {
               item.Draw(g);
              }
            }
            else
            {
              // Otherwise a ROI is drawn when its channel bit is set in the display's mask.
              // Example: channel 2 tests bit value 4, so a mask of 0b0101 hides it and 0b0110
              // shows it.
              ulong bitmask = ((ViewerDisplayImage)this.m_AssociatedControl).ChannelBitMask;

              // unchecked keeps the ulong-to-long cast from throwing when the top bit of the mask
              // is set.
              unchecked
              {
                if (0 != ((long)bitmask & (1 << item.ROI.Channel)))
                {
                  item.Draw(g);
                }
              }
            }
          }
        }
      }
    }
    /// <summary>
    /// Updates the drawing area of the transformations and rescales the graphics objects.
    /// </summary>
    /// <param name="sender">The class object that fired the event</param>
    /// <param name="virtualRect">The current visible rectangle of the control</param>
    public override void OnVirtualRectChanged(object sender, Rectangle virtualRect)
    {
      // Scrolling, zooming and resizing all reset the drawing areas and then rescale; the world
      // rectangles stay as they are.
      this.InitializeTransformationDrawingArea();
      this.UpdateGraphicsObjectsScaling();
    }

    /// <summary>
    /// Updates the drawing area of the transformations and rescales the graphics objects.
    /// </summary>
    /// <param name="sender">The class object that fired the event</param>
    /// <param name="visibleRect">The current visible rectangle of the control</param>
    public override void OnVisibleRectChanged(object sender, Rectangle visibleRect)
    {
      this.InitializeTransformationDrawingArea();
      this.UpdateGraphicsObjectsScaling();
    }

    /// <summary>
    /// Updates the drawing area of the transformations and rescales the graphics objects.
    /// </summary>
    /// <param name="sender">The class object that fired the event</param>
    /// <param name="e">Event arguments</param>
    public override void OnResize(object sender, EventArgs e)
    {
      this.InitializeTransformationDrawingArea();
      this.UpdateGraphicsObjectsScaling();
    }
    #endregion Overwritten protected methods
  }
}
