/*
 * Builds a two-pane image viewer: the left pane shows the current image and frame, and the right
 * pane shows a preview image whose ID is either copied from the current image (live preview) or
 * set to 0. Every instance shares one singleton subject node. The constructors call
 * InitViewerControlDouble, which creates the three toolbars, hooks an observer to the ROI set ID
 * and a validator to the image, frame, channel and navigator entries, and then builds both views.
 * OnUpdateValidator copies changes from the shared entries into the per-display entries and
 * recomputes the right image's frame counts and frame index. When scanning is enabled, a second
 * validator follows the scanner state and turns a linear frame number into per-dimension
 * positions.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.GUI;
using System.Collections;
using VelmeTro.General;
using VelmeTro.Drawing;
using SoftwarePatterns;
using LASLife.Viewer.Decorator;
using TaldeVel;
using HWServerConnection;
using ImageProcessing;
using GUISubject;

namespace LASLife.Viewer
{
  public class ViewerControlDouble : LMSImageToolViewer
  {
    /// <summary>
    /// Singleton subject node that extends the base viewer node with a second pair of frame
    /// navigators for the right image, one node per display, a rotation and a Z stretch factor;
    /// every ViewerControlDouble reads and writes this same instance, so their state is shared.
    /// </summary>
    public sealed class SubjectNode : ViewerControl.SubjectNode
    {
      /// <summary>
      /// Created when the type initializes; the private constructor means this is the only
      /// instance.
      /// </summary>
      static readonly SubjectNode
      m_Instance = new SubjectNode();

      /// <summary>
      /// Navigators for the right image are always registered with the validator, but they drive
      /// the right frame index only when eFrameNavigatorRightImage is set; otherwise the right
      /// image follows HorizontalFrames and VerticalFrames.
      /// </summary>
      public ViewerFrameNavigator.SubjectNode
      HorizontalFramesRightImage
        = new ViewerFrameNavigator.SubjectNode();

      public ViewerFrameNavigator.SubjectNode
      VerticalFramesRightImage
        = new ViewerFrameNavigator.SubjectNode();

      public ViewerDisplay.SubjectNode
      LeftDisplay
        = new ViewerDisplay.SubjectNode();

      public ViewerDisplay.SubjectNode
      RightDisplay
        = new ViewerDisplay.SubjectNode();

      /// <summary>
      /// Rotation and StretchFactorZ stay null until InitializeEntries runs in the constructor;
      /// they start at a zero rotation and a factor of 1.0.
      /// </summary>
      public ITSubjectEntry<Rotation3D> Rotation;
      public ITSubjectEntry<double> StretchFactorZ;

      private
      SubjectNode()
        : base("ViewerControlDouble.SubjectNode")
      {
        // Must run in the constructor so both entries exist before Instance is handed out.
        InitializeEntries();
      }
      //=========================================================================
      //= Operations
      //=========================================================================
      public static ViewerControlDouble.SubjectNode Instance
      {
        get { return m_Instance; }
      }
      //=========================================================================
      private void InitializeEntries()
      {
        // Entries are created on m_Subject, which the base class provides; the string keys name
        // the entries inside that subject.
        Rotation =
          m_Subject.CreateEntry
          <Rotation3D>("Rotation", new Rotation3D(0, 0, 0));
        StretchFactorZ =
          m_Subject.CreateEntry
          <double>("StretchFactorZ", 1.0);
      }
    }

		/// <summary>
		/// Validator for the image, frame, channel and navigator entries; it is handled by
		/// OnUpdateValidator and released in Dispose.
		/// </summary>
		IValidator					m_Validator			= null;
    /// <summary>
    /// Created only by InitializeLeftView when eScanEnabled is set and null otherwise, which is why
    /// Dispose checks it.
    /// </summary>
    IValidator          m_ScannerValidator  = null;

    ViewerPartitionZoom m_PartitionLeft     = null;
    ViewerPartitionZoom m_PartitionRight    = null;

    /// <summary>
    /// The left display is a ViewerDisplayScanEnabled when scanning is enabled; the right one is
    /// always a plain ViewerDisplayObserverEnabled.
    /// </summary>
    ViewerDisplayObserverEnabled m_DisplayLeft  = null;
    ViewerDisplayObserverEnabled m_DisplayRight = null;

    ViewerToolBarRight          m_ViewerRightToolBar        = null;
    LMSBufferedPanel            m_LeftToolBarPanel          = null;
		ViewerButtonsROI            m_RoiButtons                = null;
		ViewerButtonsZoom			      m_ZoomButtons				        = null;
    ViewerToolBarBottom			    m_BottomViewerToolBar	      = null;
    ViewerFrameNavigator        m_HSlicePlayerControl       = null;
    ViewerFrameNavigator        m_VSlicePlayerControl       = null;

    /// <summary>
    /// Starts true; the PreviewEnabled setter changes it together with the right view's label and
    /// visibility.
    /// </summary>
    protected bool m_bPreviewEnabled = true;

    EProcessViewerFlags m_ViewerFlags;

    /// <summary>
    /// Description of the last right image seen, used to decide whether the right navigator
    /// positions can be kept when the right image changes.
    /// </summary>
    DMImageDescription m_PreviousRightImageDescr = null;

    protected IObserver m_Observer = null;
    protected ViewerControlDouble.SubjectNode m_ProcessViewerSubject = null;
    protected ViewerControl m_ViewerControl = null;

    /// <summary>
    /// The single-argument constructor never assigns this, so in that case it keeps the enum's
    /// default value 0.
    /// </summary>
    EAvailableButtons m_eAvailableButtons;

		//***********************************************************************
    public ViewerControlDouble() : this(EProcessViewerFlags.None)
    {
		}
    //-------------------------------------------------------------------------
    public
    ViewerControlDouble(EProcessViewerFlags viewerFlags, EAvailableButtons availableButtons)
    {
      // Both flag fields are assigned before InitViewerControlDouble, because it reads them while
      // building the views and the buttons.
      m_ViewerFlags = viewerFlags;
      m_eAvailableButtons = availableButtons;
      InitViewerControlDouble();
    }
    //-------------------------------------------------------------------------
    public
    ViewerControlDouble(EProcessViewerFlags viewerFlags)
    {
      m_ViewerFlags = viewerFlags;
      InitViewerControlDouble();
    }
    //-------------------------------------------------------------------------
    private void
    InitViewerControlDouble()
    {
      // The colour helper is built from the control's Enabled state, and all three toolbars use
      // its black-blue background.
      LMSColor lmsColor = new LMSColor(base.Enabled);

      m_LeftToolBarPanel            = new LMSBufferedPanel();
      m_LeftToolBarPanel.BackColor  = lmsColor.GetBlackBlue();

      m_ViewerRightToolBar        = new ViewerToolBarRight();
      m_ViewerRightToolBar.BackColor = lmsColor.GetBlackBlue();
      // Vertical offset of 15 applied inside the right toolbar.
      m_ViewerRightToolBar.m_YOffset = 15;

      m_BottomViewerToolBar       = new ViewerToolBarBottom();
      m_BottomViewerToolBar.BackColor  = lmsColor.GetBlackBlue();

      Name      = "ProcessViewer";
      Text      = "ProcessViewer";

      // All instances bind to the shared singleton; m_ViewerControl wraps it to provide the
      // frame-count and frame-index calculations used by the handlers.
      m_ProcessViewerSubject = SubjectNode.Instance;
      m_ViewerControl = new ViewerControl(m_ProcessViewerSubject);

      // This observer watches only the ROI set ID, which controls whether the ROI buttons are
      // shown.
      m_Observer
        = SubjectManager.CreateObserver("ViewerControlDouble");
      m_Observer.UpdateEvent
        += new ObserverUpdateHandler(OnUpdateObserver);
      m_Observer.Register
        (m_ProcessViewerSubject.CurrentROISetID);

      // Every entry whose change must be copied into the displays or must reset the navigators is
      // registered here, before the views are created.
      m_Validator
        = SubjectManager.CreateValidator("ViewerControlDouble");
      m_Validator.UpdateEvent
        += new ObserverUpdateHandler(OnUpdateValidator);
      m_Validator.Register
        (m_ProcessViewerSubject.CurrentImageID);
      m_Validator.Register
        (m_ProcessViewerSubject.CurrentImageFrameIndex);
      m_Validator.Register
        (m_ProcessViewerSubject.ActiveChannels);
      m_Validator.Register
        (m_ProcessViewerSubject.HorizontalFrames.Index);
      m_Validator.Register
        (m_ProcessViewerSubject.VerticalFrames.Index);
      m_Validator.Register
        (m_ProcessViewerSubject.HorizontalFramesRightImage.Index);
      m_Validator.Register
        (m_ProcessViewerSubject.VerticalFramesRightImage.Index);
      m_Validator.Register
        (m_ProcessViewerSubject.RightDisplay.InputImageID);
      m_Validator.Register
        (m_ProcessViewerSubject.InputElementID);
      m_Validator.Register
        (GUISubject.GUISubjectNode.Instance.WorkflowBar);


      // The views are built after registration; InitializeRightView also sets the right display's
      // input image ID.
      InitializeLeftView();
      InitializeRightView();

      // channel buttons on right
      ViewerButtonsChannel viewerButtonsChannel = null;
      // Channel buttons are bound to the shared subject through its base-node type and limited by
      // m_eAvailableButtons.
      viewerButtonsChannel = new ViewerButtonsChannel((ViewerControl.SubjectNode)m_ProcessViewerSubject, m_eAvailableButtons);
      viewerButtonsChannel.eOrientation = eButtonOrientation.Vertical;
      viewerButtonsChannel.ControlAlignment = EnumControlAlignment.RightTop;

      // 
      // Two slice player controls for the two independent slice data of 
      // left and right view. To be used if flag is set appropriately.
      //
      if ((m_ViewerFlags & EProcessViewerFlags.eFrameNavigatorRightImage) != 0)
      {
        // With the flag set, the navigators on the toolbars drive only the right image's own frame
        // entries.
        m_HSlicePlayerControl =
          new ViewerFrameNavigator(EnumAppearance.Horizontal,
          m_ProcessViewerSubject.HorizontalFramesRightImage);
        m_VSlicePlayerControl =
          new ViewerFrameNavigator(EnumAppearance.Vertical,
          m_ProcessViewerSubject.VerticalFramesRightImage);
      }
      else
      {
        // Without the flag, the toolbars drive the shared frame entries, which the right image
        // also follows in OnUpdateValidator.
        m_VSlicePlayerControl =
          new ViewerFrameNavigator(EnumAppearance.Vertical,
          m_ProcessViewerSubject.VerticalFrames);
        m_HSlicePlayerControl =
          new ViewerFrameNavigator(EnumAppearance.Horizontal,
          m_ProcessViewerSubject.HorizontalFrames);
      }

      // The vertical navigator is aligned left-top with a 1-pixel horizontal offset; the
      // horizontal one is aligned right-bottom.
      m_VSlicePlayerControl.ControlAlignment = EnumControlAlignment.LeftTop;
      m_VSlicePlayerControl.XYOffset = new Point(1, 0);

      m_HSlicePlayerControl.ControlAlignment = EnumControlAlignment.RightBottom;

      // add controls to the three toolbars
      // channel buttons and vertical viewer sliceplayer (if exists) on right toolbar
      m_ViewerRightToolBar.AddChannelButtons(viewerButtonsChannel);
      // The vertical navigator goes in the right toolbar and the horizontal one in the bottom
      // toolbar.
      m_ViewerRightToolBar.AddViewerSlicePlayer(m_VSlicePlayerControl);
      m_BottomViewerToolBar.AddViewerSlicePlayer(m_HSlicePlayerControl);

      // ROI buttons always sit in the left panel; the zoom buttons, if any, are added after them.
      m_RoiButtons = new ViewerButtonsROI(m_ProcessViewerSubject);
      m_LeftToolBarPanel.Controls.Add(m_RoiButtons);

      // An ROI set ID of 0 hides the ROI buttons at startup; OnUpdateObserver keeps their
      // visibility in step after that.
      if (m_ProcessViewerSubject.CurrentROISetID.Get() == 0)
      {
        m_RoiButtons.Visible = false;
      }


      // Zoom buttons exist only with eZoomEnabled; otherwise m_ZoomButtons stays null, and
      // OnResize checks for that.
      if ((m_ViewerFlags & EProcessViewerFlags.eZoomEnabled) != 0)
      {
        m_ZoomButtons
          = new ViewerButtonsZoom
          (m_ProcessViewerSubject.Zoom);
        m_LeftToolBarPanel.Controls.Add(m_ZoomButtons);
      }
      //
      Controls.Add(m_LeftToolBarPanel);
      Controls.Add(m_ViewerRightToolBar);
      Controls.Add(m_BottomViewerToolBar);
    }

    //***********************************************************************
    protected override void
    InitializeLeftView()
    {
      // With scanning enabled, the left display is scan-aware and a second validator watches the
      // scanner's current image ID, current frame number and last image ID, handled by
      // OnUpdateScannerValidator.
      if ((m_ViewerFlags & EProcessViewerFlags.eScanEnabled) != 0)
      {
        m_DisplayLeft =
          new ViewerDisplayScanEnabled(m_ProcessViewerSubject.LeftDisplay,
          EDisplayFlags.eAllowActiveChannelUpdates | EDisplayFlags.eZoomEnabled);
        m_ScannerValidator = SubjectManager.CreateValidator("ViewerControlDouble scan enabled");
        m_ScannerValidator.UpdateEvent
                  +=new ObserverUpdateHandler(OnUpdateScannerValidator);

        m_ScannerValidator.Register(ServerStateNode_Root.Instance.Acquire.ScanUpdate.CurrentDCImageID);
        m_ScannerValidator.Register(ServerStateNode_Root.Instance.Acquire.ScanUpdate.CurrentFrameNr);
        m_ScannerValidator.Register(ServerStateNode_Root.Instance.Acquire.ScanUpdate.LastDCImageID);
      }
      else
      {
		    // Both display types use channel updates and zoom, bound to the LeftDisplay subject
		    // node.
		    m_DisplayLeft = 
			    new ViewerDisplayObserverEnabled(m_ProcessViewerSubject.LeftDisplay,
			    EDisplayFlags.eAllowActiveChannelUpdates | EDisplayFlags.eZoomEnabled);
      }
    
		  m_DisplayLeft.Name = "OverlayDisplayLeft";

		  // The partition wraps the display and uses the same shared Zoom entry as the right
		  // partition and the zoom buttons.
		  m_PartitionLeft	=
			  new ViewerPartitionZoom
			  (0, m_DisplayLeft,
			  m_ProcessViewerSubject.Zoom);

		  m_PartitionLeft.Margin = 6;

      // Assigning LeftView hands the partition to the base class as its left pane.
      LeftView = m_PartitionLeft;
		
		  // The label is set from the current image when the view is built; OnUpdateValidator
		  // refreshes it when the current image ID changes.
		  UpdateLeftViewLabel();
    }

    //***********************************************************************
    protected override void
    DisposeOfLeftView()
    {
      // Only the partition is disposed here; the display reference is just cleared, and the base
      // class still holds LeftView.
      if( m_PartitionLeft != null )
      {
        m_PartitionLeft.Dispose();
        m_PartitionLeft = null;
        m_DisplayLeft = null;
      }
    }

    //-------------------------------------------------------------------------
    protected override void
    DisposeOfRightView()
    {
      // Same pattern as the left view: disposes the partition and clears both local references.
      if( m_PartitionRight != null )
      {
        m_PartitionRight.Dispose();
        m_PartitionRight = null;
        m_DisplayRight = null;
      }
    }

    //***********************************************************************
    protected override void InitializeRightView()
    {
      // set the right image id
      if ((m_ViewerFlags & EProcessViewerFlags.eLivePreview) != 0)
      {
        // Live preview makes the right pane start on the same image as the left; without it the
        // right input is set to 0.
        m_ProcessViewerSubject.RightDisplay.InputImageID.Set(m_ProcessViewerSubject.CurrentImageID.Get());
      }
      else
      {
        m_ProcessViewerSubject.RightDisplay.InputImageID.Set(0);
      }

      // Bound to the RightDisplay subject node, whose InputImageID and FrameIndex are set by
      // OnUpdateValidator.
      m_DisplayRight = 
		    new ViewerDisplayObserverEnabled(m_ProcessViewerSubject.RightDisplay, 
		    EDisplayFlags.eAllowActiveChannelUpdates | EDisplayFlags.eZoomEnabled);
		
		  m_DisplayRight.Name = "OverlayDisplayRight";

DecoratorZoom
  zoomDecoratorRight =
  new DecoratorZoom
  (m_DisplayRight, m_ProcessViewerSubject.Zoom);
            
		  // Uses the same margin and shared Zoom entry as the left partition, so both panes zoom
		  // together.
		  m_PartitionRight =
			  new ViewerPartitionZoom
			  (0, m_DisplayRight,
			  m_ProcessViewerSubject.Zoom);

		  m_PartitionRight.Margin = 6;

      RightView = m_PartitionRight;
    }

    //-------------------------------------------------------------------------
    protected
    override void
    Dispose(bool disposing)
    {
      // Handlers are detached and the validators and observer disposed before the views are
      // released, so no update reaches views that are being torn down.
      if( m_Validator != null )
      {
        m_Validator.UpdateEvent
          -= new ObserverUpdateHandler(OnUpdateValidator);
        m_Validator.Dispose();
        m_Validator = null;
      }
      if (m_ScannerValidator != null)
      {
        m_ScannerValidator.UpdateEvent
          -= new ObserverUpdateHandler(OnUpdateScannerValidator);
        m_ScannerValidator.Dispose();
        m_ScannerValidator = null;
      }
      if( m_Observer != null )
      {
        m_Observer.UpdateEvent
          -= new ObserverUpdateHandler(OnUpdateObserver);
        m_Observer.Dispose();
        m_Observer = null;
      }

      // Each view method sets its fields to null, so the LeftDisplay and RightDisplay properties
      // return null after disposal.
      DisposeOfLeftView();    // this kills only local refs
      DisposeOfRightView();   // this kills only local refs

      // base, dispose all data
      base.Dispose(disposing);
    }

    /// <summary>
    /// Returns null before InitializeLeftView has run or after DisposeOfLeftView.
    /// </summary>
    public ViewerDisplayImage
	  LeftDisplay
    {
      get { return m_DisplayLeft; }
    }

    public ViewerDisplayImage RightDisplay
    {
      get { return m_DisplayRight; }
    }

    /// <summary>
    /// Setting the value also updates the right label and, when a right display exists, shows or
    /// hides the right view and repaints it at once.
    /// </summary>
    public virtual bool PreviewEnabled
    {
      get { return m_bPreviewEnabled; }
      set
      {
        m_bPreviewEnabled = value;
        if (m_bPreviewEnabled)
        {
          // The label comes from the resource library when preview is enabled; otherwise it is a
          // fixed text.
          RightViewLabel = ResLibrary.ResObj.Instance.GetString("ID_Process_Preview");
        }
        else
        {
          RightViewLabel = "(No Preview Possible)";
        }
        if (RightDisplay != null)
        {
          RightView.Visible = m_bPreviewEnabled;
          RightView.Invalidate();
          RightView.Update();
        }
      }
    }
    //***********************************************************************

    protected override void
    OnResize(EventArgs e)
    {
      // The base resize runs first so that the ToolBarRect rectangles read below hold the new
      // layout.
      base.OnResize(e);

      m_BottomViewerToolBar.Location = new Point(ToolBarRectBottom.Left, ToolBarRectBottom.Top);
      m_BottomViewerToolBar.Size = new Size(ToolBarRectBottom.Width, ToolBarRectBottom.Height);
      // Must follow the size change of the bottom toolbar, because it reads that toolbar's new
      // width as the right toolbar's MaxPlayerHeight.
      m_ViewerRightToolBar.MaxPlayerHeight = m_BottomViewerToolBar.Width;
      m_ViewerRightToolBar.Location = new Point(ToolBarRectRight.Left, ToolBarRectRight.Top);
      m_ViewerRightToolBar.Size = new Size(ToolBarRectRight.Width, ToolBarRectRight.Height);

      m_LeftToolBarPanel.Location = new Point(ToolBarRectLeft.Left, ToolBarRectLeft.Top);
      m_LeftToolBarPanel.Size = new Size(ToolBarRectLeft.Width, ToolBarRectLeft.Height);

      // set the horizontal viewer sliceplayer to same width as the left
      // and right views for better optical properties
      m_HSlicePlayerControl.Width = m_BottomViewerToolBar.Width;

      // ROI buttons are placed 15 pixels below the zoom buttons only when those exist; otherwise
      // they keep their position.
      if (m_ZoomButtons != null)
      {
        m_RoiButtons.Location = new Point(0, m_ZoomButtons.Bottom + 15);
      }
    }

    //***********************************************************************
    private void
    UpdateLeftViewLabel()
    {
      // Any exception from the element lookup is swallowed, so a missing or bad image ID gives the
      // "(No Image)" label.
      TaldeVel.DMObject dmo = null;
      try
      {
	      dmo =
          DataManager.Instance.Factory.GetElement
          (m_ProcessViewerSubject.CurrentImageID.Get());
      }
      catch (Exception)
      {
      }

      if (dmo != null)
      {
        LeftViewLabel = dmo.Name;
      }
      else
      {
        LeftViewLabel = "(No Image)";
      }
    }

    protected virtual void
    OnUpdateObserver(object sender, EventArgs e)
    {
      // The ROI buttons are shown exactly when the ROI set ID is not 0.
      if (m_Observer.HasEntryChanged(m_ProcessViewerSubject.CurrentROISetID))
      {
        m_RoiButtons.Visible = ! (m_ProcessViewerSubject.CurrentROISetID.Get() == 0);
      }
    }

    //-------------------------------------------------------------------------
		private void 
    OnUpdateValidator(object sender, EventArgs e)
    {
      // A change of the workflow bar or the input element stops playback on both navigators.
      if( m_Validator.HasEntryChanged
	      (GUISubject.GUISubjectNode.Instance.WorkflowBar)
          || m_Validator.HasEntryChanged(m_ProcessViewerSubject.InputElementID) )
      {
        // GUI consistency, stop all playing
        m_BottomViewerToolBar.StopPlaying();
        m_ViewerRightToolBar.StopPlaying();
      }

      // When the current image changes, the left label is refreshed and the right input image ID
      // is set again, under the same rule as InitializeRightView.
      if (m_Validator.HasEntryChanged(m_ProcessViewerSubject.CurrentImageID))
      {
        UpdateLeftViewLabel();

        // only if live preview flag is set, we set the right image id
        // to the left image id
        if ((m_ViewerFlags & EProcessViewerFlags.eLivePreview) != 0)
        {
          m_ProcessViewerSubject.RightDisplay.InputImageID.Set
            (m_ProcessViewerSubject.CurrentImageID.Get());
        }
        else
        {
          m_ProcessViewerSubject.RightDisplay.InputImageID.Set(0);
        }
      }

      // A new right image recomputes the right navigator counts and, when needed, the right frame
      // position.
      if (m_Validator.HasEntryChanged(m_ProcessViewerSubject.RightDisplay.InputImageID))
      {
        try
        {
          int rightImageID = m_ProcessViewerSubject.RightDisplay.InputImageID.Get();

          IImage rightImage = DataManager.RetrieveImage(rightImageID);

          if (rightImage != null)
          {
            // The previous description is saved before the field is updated, so the comparison
            // below uses the image shown before this change.
            DMImageDescription oldRightImageDescr = m_PreviousRightImageDescr;
            m_PreviousRightImageDescr = rightImage.GetImageDescription();

            bool bEqualImageDescr = false;
            // Two descriptions count as equal when they have the same number of dimensions and,
            // for every dimension from index 2 up, the same element count and DimID; dimensions 0
            // and 1 are not compared. For example, 512x512 and 256x256 images that both have 10 z
            // steps match, but 10 and 20 z steps do not. The loop stops at the first mismatch.
            if ((oldRightImageDescr != null) && (rightImage.GetImageDescription().NumberOfDimensions == oldRightImageDescr.NumberOfDimensions))
            {
              bEqualImageDescr = true;
              for (int dimCount = 2; (bEqualImageDescr == true && dimCount < rightImage.GetImageDescription().NumberOfDimensions); ++dimCount)
              {
                bEqualImageDescr &= (rightImage.GetImageDescription().GetDimDescription(dimCount).NumberOfElements == oldRightImageDescr.GetDimDescription(dimCount).NumberOfElements);
                bEqualImageDescr &= (rightImage.GetImageDescription().GetDimDescription(dimCount).DimID == oldRightImageDescr.GetDimDescription(dimCount).DimID);
              }
            }

            // Counts and the horizontal label are updated for every new right image, even when its
            // layout matches the previous one.
            int iHorizontalFrames = (int)m_ViewerControl.CalculateHorizontalFrameCount(rightImage.GetImageDescription());
            m_ProcessViewerSubject.HorizontalFramesRightImage.Count.Set(iHorizontalFrames);
            m_ProcessViewerSubject.HorizontalFramesRightImage.Label.Set(m_ViewerControl.DetermineHorizontalTrackbarLabel(rightImage));
            int iVerticalFrames = m_ViewerControl.CalculateVerticalFrameCount(rightImage.GetImageDescription());
            m_ProcessViewerSubject.VerticalFramesRightImage.Count.Set(iVerticalFrames);

            // only if the dim descriptions are different, calulate dim positions anew
            if (!bEqualImageDescr)
            {
              // Only for a changed layout: the frame index is computed from the right navigator
              // indices as they stand, and then both indices are reset to 0.
              int[] dimPositions = m_ViewerControl.CalculateDimPositions(rightImage,
                m_ProcessViewerSubject.HorizontalFramesRightImage.Index.Get(),
                m_ProcessViewerSubject.VerticalFramesRightImage.Index.Get());

              int iRightImageFrameIndex = m_ViewerControl.CalculateImageFrameIndex(rightImage, dimPositions);
              m_ProcessViewerSubject.RightDisplay.FrameIndex.Set(iRightImageFrameIndex);

              m_ProcessViewerSubject.VerticalFramesRightImage.Index.Set(0);
              m_ProcessViewerSubject.HorizontalFramesRightImage.Index.Set(0);
            }
          }
          else
          {
            // With no retrievable image, both right navigators fall back to one frame at index 0.
            m_ProcessViewerSubject.VerticalFramesRightImage.Count.Set(1);
            m_ProcessViewerSubject.VerticalFramesRightImage.Index.Set(0);
            m_ProcessViewerSubject.HorizontalFramesRightImage.Index.Set(0);
            m_ProcessViewerSubject.HorizontalFramesRightImage.Count.Set(1);
          }
        }
        catch (Exception) { }
      }

      // One channel selection is copied to both displays, so they always show the same channels.
      if( m_Validator.HasEntryChanged(m_ProcessViewerSubject.ActiveChannels) )
      {
        m_ProcessViewerSubject.LeftDisplay.ActiveChannels.Set
			      (m_ProcessViewerSubject.ActiveChannels.Get());
        m_ProcessViewerSubject.RightDisplay.ActiveChannels.Set
			      (m_ProcessViewerSubject.ActiveChannels.Get ());
      }

      // The left display follows the current image ID and frame index directly.
      if (m_Validator.HasEntryChanged(m_ProcessViewerSubject.CurrentImageID))
      {
        m_ProcessViewerSubject.LeftDisplay.InputImageID.Set
  	      (m_ProcessViewerSubject.CurrentImageID.Get());
      }
      if( m_Validator.HasEntryChanged(m_ProcessViewerSubject.CurrentImageFrameIndex) )
      {
        m_ProcessViewerSubject.LeftDisplay.FrameIndex.Set
  	      (m_ProcessViewerSubject.CurrentImageFrameIndex.Get());
      }


      // A change to any navigator index recomputes the right frame index. With
      // eFrameNavigatorRightImage it uses the right image's own indices; otherwise it uses the
      // shared indices.
      if (m_Validator.HasEntryChanged(m_ProcessViewerSubject.HorizontalFramesRightImage.Index)
        || m_Validator.HasEntryChanged(m_ProcessViewerSubject.VerticalFramesRightImage.Index)
        || m_Validator.HasEntryChanged(m_ProcessViewerSubject.HorizontalFrames.Index)
        || m_Validator.HasEntryChanged(m_ProcessViewerSubject.VerticalFrames.Index)
        )
      {
        try
        {
          int rightImageID = m_ProcessViewerSubject.RightDisplay.InputImageID.Get();
          IImage rightImage = DataManager.RetrieveImage(rightImageID);

          if (rightImage != null)
          {
            int[] dimPositions;
            if ((m_ViewerFlags & EProcessViewerFlags.eFrameNavigatorRightImage) != 0)
            {
                dimPositions = m_ViewerControl.CalculateDimPositions(rightImage,
                    m_ProcessViewerSubject.HorizontalFramesRightImage.Index.Get(),
                    m_ProcessViewerSubject.VerticalFramesRightImage.Index.Get());
            }
            else
            {
                dimPositions = m_ViewerControl.CalculateDimPositions(rightImage,
                    m_ProcessViewerSubject.HorizontalFrames.Index.Get(),
                    m_ProcessViewerSubject.VerticalFrames.Index.Get());
            }

            int iRightImageFrameIndex = m_ViewerControl.CalculateImageFrameIndex(rightImage, dimPositions);
            m_ProcessViewerSubject.RightDisplay.FrameIndex.Set
              (iRightImageFrameIndex);
          }
        }
        catch (Exception) { }
      }
    }

    //-------------------------------------------------------------------------
    private bool m_bServerStateValidatorUpdateAlreadyCalled = false;

    //-------------------------------------------------------------------------
    private 
    void
    OnUpdateScannerValidator(object sender, EventArgs e)
    {

      // All three flags are read first, because the later steps combine and clear them.
      bool bChanged_CurrentDCImageID = m_ScannerValidator.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ScanUpdate.CurrentDCImageID);
      bool bChanged_CurrentFrameNr = m_ScannerValidator.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ScanUpdate.CurrentFrameNr);
      bool bChanged_LastDCImageID = m_ScannerValidator.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ScanUpdate.LastDCImageID);

      if ((bChanged_CurrentDCImageID == true) || (bChanged_CurrentFrameNr == true) || (bChanged_LastDCImageID == true))
      {
        // if flag eAcquireImagesInVirtualMemory is not set,
        // the dc image id is overwritten to zero at the end of scan to write
        // images to disc after scanning
        int imageID = (int) ServerStateNode_Root.Instance.Acquire.ScanUpdate.CurrentDCImageID.Get();
        // A current image ID of 0 can fall back to LastDCImageID, but only when that entry changed
        // in this call and the handler has run before; on the very first call there is no
        // fallback.
        if (imageID == 0) // in the case flag eAcquireImagesInVirtualMemory is not set
        {
          if (bChanged_LastDCImageID && m_bServerStateValidatorUpdateAlreadyCalled == true)
          {
            imageID = (int)ServerStateNode_Root.Instance.Acquire.ScanUpdate.LastDCImageID.Get();
            // After falling back to LastDCImageID, the frame number may still belong to the
            // finished scan, so no frame update is applied to the last image.
            bChanged_CurrentFrameNr = false;
            bChanged_CurrentDCImageID = false;
          }
        }

        // A new current image counts as a frame change, so the frame position below is recomputed
        // for it.
        bChanged_CurrentFrameNr = bChanged_CurrentFrameNr || bChanged_CurrentDCImageID;

        // A nonzero image is selected in the experiment tree; with 0 no frame update is done.
        if (imageID != 0)
        {
          ExpTreeSubjectNode.Instance.SelectedElementID.Set(imageID);
        }
        else
        {
          bChanged_CurrentFrameNr = false; //do not update current frame number
        }

        if (bChanged_CurrentFrameNr)
        {
          int currFrameNr = (int)ServerStateNode_Root.Instance.Acquire.ScanUpdate.CurrentFrameNr.Get();
          try
          {
            DMImage dmImg = DataManager.RetrieveImage(imageID) as DMImage;
            if (dmImg != null)
            {
              DMImageDescription dmImgDescr = dmImg.GetImageDescription();
              // The multiplier starts as the product of the element counts of every dimension from
              // index 2 up. For example, z=5 and t=3 give 15; for a plain 2-D image it stays 1 and
              // the position array is empty.
              int multiplier = 1;
              int dimCounter;
              for (dimCounter = 2; dimCounter < dmImgDescr.NumberOfDimensions; ++dimCounter)
              {
                multiplier *= (int)dmImgDescr.GetDimDescription(dimCounter).NumberOfElements;
              }
              ArrayList aDimPositions = new ArrayList();

              // Working from the highest dimension down, each step divides the multiplier by that
              // dimension's size and takes quotient and remainder. Frame 13 with z=5 and t=3 gives
              // t=13/5=2, remainder 3, then z=3/1=3.
              int frameCounter = currFrameNr;
              for (dimCounter = dmImgDescr.NumberOfDimensions - 1; dimCounter >= 2; --dimCounter)
              {
                DMDimensionDescription dmDimDescr = dmImgDescr.GetDimDescription(dimCounter);
                multiplier /= (int)dmDimDescr.NumberOfElements;
                int dimPosition = frameCounter / multiplier;
                aDimPositions.Add(dimPosition);
                frameCounter -= dimPosition * multiplier;
              }
              // Positions were collected from the highest dimension down; reversing puts dimension
              // 2 first, so the example becomes [3, 2].
              aDimPositions.Reverse();
              int[] dimPositions = (int[])aDimPositions.ToArray(typeof(int));
              m_ProcessViewerSubject.CurrentDimPositions.Set(dimPositions);

              // The linear frame number is stored unchanged as the frame index, next to its
              // decomposed positions.
              m_ProcessViewerSubject.CurrentImageFrameIndex.Set(currFrameNr);
            }
          }
          catch (Exception ex)
          {
            // Failures while retrieving or decomposing the image are written to the debug tracer,
            // and no frame state is changed.
            SoftwarePatterns.DebugTracer tracer = new SoftwarePatterns.DebugTracer();
            tracer.Write(ex);
            tracer.Trace();
          }
        }
      }
      // Set at the end of every call, even when nothing changed, so the LastDCImageID fallback is
      // possible only from the second call on.
      m_bServerStateValidatorUpdateAlreadyCalled = true;
    }
  }
}
