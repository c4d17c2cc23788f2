using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Collections;
using System.Security.Cryptography;
using System.Runtime.Remoting.Messaging;
using System.Drawing.Drawing2D;

using SoftwarePatterns;
using VelmeTro.Drawing;
using VelmeTro.GUI;
using VelmeTro.General;
using ImageProcessing;
using ResLibrary;
using TaldeVel;
using GUISubject;

namespace LASLife.Viewer
{
  /// <summary>
  /// Combines the viewer display with buttons to chose the active channels and frames.
  /// </summary>
  public class ViewerControlSingle : RALVONOPanel
  {
    public class SubjectNode : ViewerControl.SubjectNode
    {
      public ViewerDisplay.SubjectNode Display = new ViewerDisplay.SubjectNode();
      public ITSubjectEntry<Rotation3D>                  Rotation;
      public ITSubjectEntry<double>                      StretchFactorZ;
      public ITSubjectEntry<double>                      Zoom3D;
      public SubjectNode() : base("ViewerControlSingle.SubjectNode")
      {
        InitializeEntries();
      }

      private void InitializeEntries()
      {
        // Defaults are no rotation, a Z stretch of 1.0 and a 3D zoom of 1.0.
        Rotation       = m_Subject.CreateEntry<ImageProcessing.Rotation3D>("Rotation", new Rotation3D(0,0,0));
        StretchFactorZ = m_Subject.CreateEntry<double>("StretchFactorZ", 1.0);
        Zoom3D         = m_Subject.CreateEntry<double>("Zoom3D", 1.0);
      }
    }

    /// <summary>
    /// Initializes an instance of ViewerControlSingle.
    /// </summary>
    public ViewerControlSingle(SubjectNode viewerSubject) : this(viewerSubject, EViewerControlSingleFlags.eNone)
    {
    }

    #region Member Variables
    private ViewerToolBarRight                     m_ToolBarRight;
    private ViewerToolBarBottom                    m_ToolBarBottom;
    private LMSBufferedPanel                       m_ToolBarLeft;
    private ViewerButtonsROI                       m_ROIButtons;
    private ViewerButtonsZoom                      m_ZoomButtons;
    private EViewerControlSingleFlags              m_ViewerFlags;  
    private LMSLabel                               m_DisplayLabel;
    protected LMSBufferedPanel                     m_DisplayAreaPanel; 
    int                                            m_nRadius = 18;
    int                                            m_LeftSpace      = 50;
    int                                            m_TopSpace       = 32;
    int                                            m_BottomSpace    = 32;
    int                                            m_RightSpace     = 74;
    protected ViewerPartition                      m_Partition;
    protected ViewerDisplayObserverEnabled         m_Display;
    protected SubjectNode                          m_ViewerSubject;
    private IValidator                             m_Validator;
    private IValidator                             m_ScannerValidator;
    private ViewerControl                          m_ViewerControl;
    private bool                                   m_bServerStateValidatorUpdateAlreadyCalled = false;
    #endregion

    ///<summary>
    ///Initializes an instance of ViewerControlSingle with flags to control the functionality.
    ///</summary>
    public ViewerControlSingle(SubjectNode viewerSubject,EViewerControlSingleFlags viewerFlags)
    {
      Name      = "SingleViewer";
      Text      = "SingleViewer";
      // The flags must be stored before the Initialize calls, since InitializeDisplayArea and
      // InitializeViewerFrame both read them to decide which parts to create.
      m_ViewerFlags   = viewerFlags;
      m_ViewerSubject = viewerSubject;

      m_ViewerControl = new ViewerControl(m_ViewerSubject);

      // The display area is built before the frame, so m_Display and m_Partition exist and the
      // display panel is the first child added to this control. The observers are registered
      // last: an ortho slicer updates the subjects while it is built, before the frame's label
      // exists.
      InitializeDisplayArea();
      InitializeViewerFrame();
      InitializeObservers();
    }

    /// <summary>
    /// Initializes the frame and control areas around the display.
    /// </summary>
    public void  InitializeViewerFrame()
    {
      // Colours depend on the Enabled state. OnEnabledChanged recomputes them whenever that state
      // changes.
      LMSColor color = new LMSColor(Enabled);
      m_DisplayLabel = new LMSLabel();
      m_DisplayLabel.Text = ResObj.Instance.GetString("ImageToolViewer_Original");
      m_DisplayLabel.TextAlign = ContentAlignment.MiddleCenter; 
      m_DisplayLabel.Font = FontHelper.GetUnivers57Font(12,FontStyle.Regular);

      m_ToolBarLeft = new LMSBufferedPanel();
      m_ToolBarLeft.BackColor = color.GetBlackBlue();
      m_ToolBarRight = new ViewerToolBarRight();
      m_ToolBarRight.BackColor = color.GetBlackBlue();
      // Vertical offset applied inside the right tool bar.
      m_ToolBarRight.m_YOffset = 15;
      m_ToolBarBottom = new ViewerToolBarBottom();
      m_ToolBarBottom.BackColor = color.GetBlackBlue();

      ViewerButtonsChannel channelButtons = null;
      // The viewer subject derives from ViewerControl.SubjectNode, so this cast always succeeds.
      channelButtons = new ViewerButtonsChannel((ViewerControl.SubjectNode)m_ViewerSubject, EAvailableButtons.eNone);
      channelButtons.eOrientation = eButtonOrientation.Vertical;
      channelButtons.ControlAlignment = EnumControlAlignment.TopLeft;

      ViewerFrameNavigator horizontalFrameNavigator = new ViewerFrameNavigator(EnumAppearance.Normal, m_ViewerSubject.HorizontalFrames);
      ViewerFrameNavigator verticalFrameNavigator   = new ViewerFrameNavigator(EnumAppearance.Vertical, m_ViewerSubject.VerticalFrames);
      verticalFrameNavigator.ControlAlignment = EnumControlAlignment.CenterLeft;
      verticalFrameNavigator.XYOffset = new Point(1,0);
      horizontalFrameNavigator.ControlAlignment = EnumControlAlignment.CenterCenter;
      horizontalFrameNavigator.Dock = DockStyle.Fill;

      m_ToolBarRight.AddChannelButtons(channelButtons);
      m_ToolBarRight.AddViewerSlicePlayer(verticalFrameNavigator);
      m_ToolBarBottom.AddViewerSlicePlayer(horizontalFrameNavigator);

      // Add the zoom and the ROI buttons.
      if ( ( m_ViewerFlags & EViewerControlSingleFlags.eZoomEnabled ) != 0 )
      {
        m_ZoomButtons = new ViewerButtonsZoom( m_ViewerSubject.Zoom );
        m_ToolBarLeft.Controls.Add( m_ZoomButtons );
      }
      if ( ( m_ViewerFlags & EViewerControlSingleFlags.eShowROIButtons ) != 0 )
      {
        m_ROIButtons = new ViewerButtonsROI(m_ViewerSubject);
        m_ToolBarLeft.Controls.Add(m_ROIButtons);
      }

      this.Controls.Add(m_DisplayLabel);
      this.Controls.Add(m_ToolBarLeft);
      this.Controls.Add(m_ToolBarRight);
      this.Controls.Add(m_ToolBarBottom);
    }

    /// <summary>
    /// Initializes the area of the viewer control where the display is.
    /// </summary>
    public void  InitializeDisplayArea()
    {
      m_DisplayAreaPanel = new LMSBufferedPanel();

      m_DisplayAreaPanel.Name   = "m_DisplayAreaPanel";
      m_DisplayAreaPanel.TabIndex = 0;

      if ( (m_ViewerFlags&EViewerControlSingleFlags.eScanEnabled) != 0 )
      {
        // The scan-enabled display also listens to the scanner's server state, which lets the
        // viewer follow the current image and frame during a live scan.
        m_Display = new ViewerDisplayScanEnabled
          (m_ViewerSubject.Display,EDisplayFlags.eAllowActiveChannelUpdates|EDisplayFlags.eZoomEnabled);

        m_ScannerValidator = SubjectManager.CreateValidator("ViewerControlDouble scan enabled");

        m_ScannerValidator.UpdateEvent +=   new ObserverUpdateHandler(OnUpdateScannerValidator);
        m_ScannerValidator.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanUpdate.CurrentDCImageID);
        m_ScannerValidator.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanUpdate.CurrentFrameNr);
        m_ScannerValidator.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanUpdate.LastDCImageID);
      }
      else
      {
        m_Display = new ViewerDisplayObserverEnabled
          (m_ViewerSubject.Display,EDisplayFlags.eAllowActiveChannelUpdates|EDisplayFlags.eZoomEnabled);
      }

      m_Display.Name   = "OverlayDisplay";

      if ( ( m_ViewerFlags & EViewerControlSingleFlags.eOrthoSectioning ) != 0 )
      {
        ViewerOrthoSlicer orthoSlicer = new ViewerOrthoSlicer(
          m_ViewerSubject.Display,
          m_ViewerSubject.Zoom,
          m_Display,
          m_ViewerSubject.CrosshairPosition,
          m_ViewerSubject.CurrentDimPositions,
          m_ViewerSubject.OrthoRatio);

        // With ortho sectioning, the partition hosts the slicer, which wraps m_Display. Otherwise
        // the display sits in a zoomable partition.
        m_Partition = new ViewerPartition(orthoSlicer, 0);
      }
      else
      {
        m_Partition = new ViewerPartitionZoom(0, m_Display, m_ViewerSubject.Zoom);
      }

      m_Partition.Margin = 0;

      m_DisplayAreaPanel.Controls.Add(m_Partition);
      m_DisplayAreaPanel.Paint +=new PaintEventHandler(OnPaintDisplayAreaPanel);

      this.Controls.Add(m_DisplayAreaPanel);
    }

    /// <summary>
    /// Initializes the relations to the subject nodes
    /// </summary>
    public void     InitializeObservers()
    {
      //Update Observers and Validator
      m_Validator = SubjectManager.CreateValidator("ViewerControlDouble");

      m_Validator.UpdateEvent +=   new ObserverUpdateHandler(OnUpdateValidator);
      m_Validator.Register(m_ViewerSubject.CurrentImageID);         //Changing the image.
      m_Validator.Register(m_ViewerSubject.CurrentImageFrameIndex); //Changing the selected frame.
      m_Validator.Register(m_ViewerSubject.ActiveChannels);         //Changing the chanels that are visible
      //Changing the frame that is selected.
      m_Validator.Register(m_ViewerSubject.HorizontalFrames.Index);
      m_Validator.Register(m_ViewerSubject.VerticalFrames.Index);
      m_Validator.Register(m_ViewerSubject.HorizontalFrames.Index);
      m_Validator.Register(m_ViewerSubject.Display.InputImageID);
      m_Validator.Register(m_ViewerSubject.InputElementID);
      m_Validator.Register(GUISubject.GUISubjectNode.Instance.WorkflowBar);
    }

    protected override void  Dispose(bool disposing)
    {
       // Each member is disposed and set to null, so a second Dispose call skips it.
       if ( m_ViewerControl != null )
      {
        m_ViewerControl.Dispose();
        m_ViewerControl = null;
      }

      if ( m_Validator != null )
      {
        m_Validator.UpdateEvent -= new ObserverUpdateHandler(OnUpdateValidator);
        m_Validator.Dispose();
        m_Validator = null;
      }

      if ( m_ScannerValidator != null )
      {
        m_ScannerValidator.UpdateEvent -= new ObserverUpdateHandler(OnUpdateScannerValidator);
        m_ScannerValidator.Dispose();
        m_ScannerValidator = null;
      }

      if ( m_Display != null )
      {
        m_Display.Dispose();
        m_Display = null;
      }

      if ( m_Partition != null )
      {
        m_Partition.Paint -= new PaintEventHandler(OnPaintDisplayAreaPanel);
        m_Partition.Dispose();
        m_Partition = null;
      }

	    // The base class is disposed last, after the viewer's own observers and display have been
	    // released.
	    base.Dispose(disposing);
    }

    /// <summary>
    /// Called from m_Validator when one of the subject nodes is changed.
    /// Here we change the different subject nodes and react on changes from other controls.
    /// </summary>
    private void    OnUpdateValidator(object sender,EventArgs e)
    {
      // We do not know where the change occurred - so let's see every subject node.
      if ( m_Validator.HasEntryChanged(m_ViewerSubject.ActiveChannels) )
      {
        // The Display node stores the active channels as an unsigned value, so the value is cast
        // to uint.
        m_ViewerSubject.Display.ActiveChannels.Set(m_ViewerSubject.ActiveChannels.Get());
      }

      if ( m_Validator.HasEntryChanged(m_ViewerSubject.CurrentImageID) )
      {
        UpdateDisplayLabel();

        // The label is updated before the display receives the new image ID.
        m_ViewerSubject.Display.InputImageID.Set( m_ViewerSubject.CurrentImageID.Get());
      }

      if ( m_Validator.HasEntryChanged(m_ViewerSubject.CurrentImageFrameIndex) )
      {
        m_ViewerSubject.Display.FrameIndex.Set( m_ViewerSubject.CurrentImageFrameIndex.Get());
      }

      //Stop playing when the workflow bar is changed.
      if ( m_Validator.HasEntryChanged(GUISubject.GUISubjectNode.Instance.WorkflowBar) ||
           m_Validator.HasEntryChanged(m_ViewerSubject.InputElementID) )
      {
        m_ToolBarBottom.StopPlaying();    
        m_ToolBarRight.StopPlaying();
      }
    }

    /// <summary>
    /// Called from m_ScannerValidator when one of the subject nodes is changed.
    /// Here we change the different subject nodes and react on changes from other controls
    /// when the scan is enabled.
    /// </summary>
    private void OnUpdateScannerValidator(object sender,EventArgs e) 
    {
      bool bChangeCurrentImageIDOfViewer = m_ScannerValidator.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanUpdate.CurrentDCImageID);
      bool bChangeFrameNr;
      bChangeFrameNr = m_ScannerValidator.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanUpdate.CurrentFrameNr);
      bool bChangeLastDCImageID = m_ScannerValidator.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanUpdate.LastDCImageID);

      if(bChangeCurrentImageIDOfViewer || bChangeFrameNr || bChangeLastDCImageID)
      {
        int IDValue = (int)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanUpdate.CurrentDCImageID.Get();

        //Check the current image ID. If zero, then try using the last image ID.
        if(IDValue == 0)
        {
          // The last image ID is used only when it changed in this notification and at least one
          // earlier notification has already run. The flag is set only at the end of this method,
          // so the very first notification never falls back to it.
          if(bChangeLastDCImageID && m_bServerStateValidatorUpdateAlreadyCalled)
          {
            IDValue = (int)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanUpdate.LastDCImageID.Get();
            // The current frame number belongs to the running scan rather than to the last
            // finished image, so no frame jump is applied when the last image is shown instead.
            bChangeFrameNr = false;
            bChangeCurrentImageIDOfViewer = false;
          }
        }

        //If the frame number changed, then update.
        bChangeFrameNr |= bChangeCurrentImageIDOfViewer;

        if(IDValue != 0)
        {
          // InputElementID is also registered with m_Validator, so changing it here makes
          // OnUpdateValidator stop both slice players.
          m_ViewerSubject.InputElementID.Set(IDValue);
        }
        else
        {
          // Without a nonzero image ID there is no image to look up, so the frame decomposition is
          // skipped.
          bChangeFrameNr = false;
        }

        //Check whether if the frame number is changed, since if so the dimension jumps also need to be changed.
        if(bChangeFrameNr)
        {
          int frameNumber = (int) HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanUpdate.CurrentFrameNr.Get();
 
          DMImage currentImage = DataManager.RetrieveImage(IDValue);

          if ( currentImage != null )
          {
            DMImageDescription  imageDescription    = currentImage.GetImageDescription();
            int                     nElementsInFrame    = 1;
            int                     nThisDim;

            // Multiplies the element counts of every dimension from index 2 upward, since
            // dimensions 0 and 1 form the displayed plane. For a plain two-dimensional image the
            // product stays 1 and both loops are skipped, so CurrentDimPositions is set to an
            // empty array.
            for ( nThisDim = 2; nThisDim < imageDescription.NumberOfDimensions; nThisDim++ )
            {
              nElementsInFrame *= (int)imageDescription.GetDimDescription(nThisDim).NumberOfElements;
            }
            ArrayList al = new ArrayList();
            int i = frameNumber;

            // Splits the scanner's linear frame number into one index per non-plane dimension,
            // starting from the highest dimension and treating dimension 2 as the fastest-varying
            // one. For example, with dimension 2 of 3 elements, dimension 3 of 4 elements and
            // frame 7, the divisor starts at 12. Dimension 3 gives 7/3 = 2, leaving a remainder of
            // 1, and dimension 2 then gives 1/1 = 1. The list [2,1] is reversed to [1,2], and 1 +
            // 2*3 = 7 checks the result.
            for ( nThisDim = imageDescription.NumberOfDimensions - 1; nThisDim >= 2; nThisDim-- )
            {
              DMDimensionDescription inDim = imageDescription.GetDimDescription(nThisDim);
              nElementsInFrame /= (int)inDim.NumberOfElements;
              int dimIndex = i/nElementsInFrame;
              al.Add(dimIndex);
              i -= dimIndex*nElementsInFrame;
            }

            // The loop collected indices from the highest dimension down, so the list is reversed
            // to put dimension 2 at position 0.
            al.Reverse();

            int[] dimjumps = (int[])al.ToArray(typeof(int));
            m_ViewerSubject.CurrentDimPositions.Set(dimjumps);
            // CurrentImageFrameIndex is registered with m_Validator, which forwards the new value
            // to Display.FrameIndex. Because of this, the dimension positions are set first.
            m_ViewerSubject.CurrentImageFrameIndex.Set(frameNumber);
          }
        }
      }

      // Set after every notification, whether or not anything changed, so that later calls may use
      // the LastDCImageID fallback.
      m_bServerStateValidatorUpdateAlreadyCalled = true;
    }

    #region Events
    protected override void OnParentChanged(EventArgs e)
    {
      base.OnParentChanged(e);
      if(this.Parent != null)
      {
        // The control takes its background colour from its parent, so the area outside the rounded
        // rectangle blends in.
        this.BackColor = this.Parent.BackColor;
      }
    }

    protected override void OnParentBackColorChanged(EventArgs e)
    {
      base.OnParentBackColorChanged(e);
      if(this.Parent != null)
      {
        this.BackColor = this.Parent.BackColor;
      }
    }

    ///<summary>Called once when the control is created.
    ///Here we set the color of all the child controls that don't react in any other way.</summary>
    protected override void OnCreateControl()
    {
      base.OnCreateControl ();

      LMSColor baseColor = new LMSColor(Enabled);

      m_DisplayAreaPanel.BackColor = baseColor.GetBlackBlue();
      m_DisplayLabel.BackColor     = baseColor.GetBlackBlue();
      m_DisplayLabel.ForeColor     = baseColor.GetWhite();
    }

    protected override void OnEnabledChanged(EventArgs e)
    {
      base.OnEnabledChanged (e);

      LMSColor baseColor = new LMSColor(Enabled);

      m_DisplayAreaPanel.BackColor = baseColor.GetBlackBlue();
      m_DisplayLabel.BackColor     = baseColor.GetBlackBlue();
      m_DisplayLabel.ForeColor     = baseColor.GetWhite();
    }

    /// <summary>
    /// Called when the controls size is changed.
    /// This triggers a repositioning of the child controls.
    /// </summary>
    protected override void OnResize(EventArgs e)
    {
      base.OnResize (e);
      Rectangle outerRect;
      Rectangle innerRect;

      //Outer.
      outerRect = ClientRectangle;

      //Big middle.
      innerRect = new Rectangle(outerRect.Location, ClientRectangle.Size);

      //Positioning.
      m_DisplayAreaPanel.Location = new Point(m_LeftSpace,m_TopSpace);
      // The display panel fills what remains after the fixed margins. For example, a 400x300
      // client area gives a panel of 400-50-74 = 276 by 300-32-32 = 236 pixels, placed at (50,32).
      m_DisplayAreaPanel.Size = new Size(innerRect.Width-m_LeftSpace-m_RightSpace,innerRect.Height-m_TopSpace-m_BottomSpace);

      // The bottom bar starts one pixel below the display panel and is 3 pixels shorter than the
      // bottom margin.
      m_ToolBarBottom.Location = new Point(m_DisplayAreaPanel.Left,m_DisplayAreaPanel.Bottom+1);
      m_ToolBarBottom.Size     = new Size(m_DisplayAreaPanel.Width-1,m_BottomSpace-3);

      // The vertical player on the right is limited to the width of the horizontal bar, so both
      // players have the same maximum length.
      m_ToolBarRight.MaxPlayerHeight = m_ToolBarBottom.Width;
      m_ToolBarRight.Location = new Point(m_DisplayAreaPanel.Right+1,m_DisplayAreaPanel.Top);
      m_ToolBarRight.Size     = new Size(m_RightSpace-1,m_DisplayAreaPanel.Height-1);

      m_ToolBarLeft.Location = new Point(2,m_TopSpace);
      m_ToolBarLeft.Size     = new Size(m_LeftSpace-2,m_DisplayAreaPanel.Height);

      // The partition is inset by 2 pixels so the white frame drawn at an inset of 1 in
      // OnPaintDisplayAreaPanel stays visible around it.
      m_Partition.Bounds = Rectangle.Inflate(m_DisplayAreaPanel.ClientRectangle,-2,-2);

      m_DisplayLabel.Location = new Point(m_LeftSpace+1,1); 
      m_DisplayLabel.Size = new Size(m_DisplayAreaPanel.Width,m_TopSpace-2);

      // The ROI buttons are placed 15 pixels below the zoom buttons only when both sets exist. A
      // single set keeps its default position.
      if ( m_ZoomButtons != null && m_ROIButtons != null )
      {
        m_ROIButtons.Location = new Point(0, m_ZoomButtons.Bottom + 15);
      }

      // Refresh repaints the display panel's frame at its new size straight away.
      m_DisplayAreaPanel.Refresh();
    }

    /// <summary>
    /// Called when the control is repainted. Here we draw the outer rectangle.
    /// </summary>  
    protected override void OnPaint(PaintEventArgs e)
    {
      base.OnPaint (e);

      LMSColor color = new LMSColor(Enabled);
      Graphics g = e.Graphics;

      g.SmoothingMode = SmoothingMode.AntiAlias;   
      // Fill and outline use the same colour, so only the rounded shape with radius m_nRadius
      // shows as the panel's background frame.
      VelmeTro.Drawing.Draw.OutlinedRoundedRectangle(g, color.GetBlackBlue(), color.GetBlackBlue(),ClientRectangle, new Size(m_nRadius, m_nRadius));
    }

    #endregion
    #region Accessors

    /// <summary>
    /// Gets or sets the text shown in the label above the display.
    /// </summary>
    [Browsable (true)]
    public string DisplayLabel
    {
      get {return m_DisplayLabel.Text;}
      set
      {
        m_DisplayLabel.Text = value;
        m_DisplayLabel.Refresh();
      }
    }

    /// <summary>
    /// Gets the display of the viewer.
    /// </summary>
    [Browsable (false)]
    public ViewerDisplayImage Display
    {
      get {return m_Display;}
    }

    /// <summary>
    /// Sets an image processing filter to be inserted into the rendering mechanism.
    /// </summary>
    public  ImageToImageFilter ExternalFilter
    {
      get { return m_Display.ExternalFilter; }
      set 
      {
        m_Display.ExternalFilter = value;

        // In ortho-sectioning mode the slicer renders separately, so it must receive the same
        // filter as the main display.
        if ( ( m_ViewerFlags & EViewerControlSingleFlags.eOrthoSectioning ) != 0 )
        {
          ViewerOrthoSlicer orthoSlicer = m_Partition.ChildControl as ViewerOrthoSlicer;

          if ( orthoSlicer != null )
          {
            orthoSlicer.ExternalFilter = value;
          }
        }
      }
    }

    #endregion
    #region Painting methods

    /// <summary>
    /// Called when the display panel is painted.
    /// Here we draw the rectangle.
    /// </summary>
    private void OnPaintDisplayAreaPanel(object sender,PaintEventArgs e)
    {
      LMSColor color = new LMSColor(Enabled);
      Graphics g = e.Graphics;
      g.DrawRectangle(new Pen(color.GetWhite()),Rectangle.Inflate(m_DisplayAreaPanel.ClientRectangle,-1,-1)); 
    }

    protected string RetrieveImageName(int ID)
    {
      DMObject element = null;
      
      // Any exception from the lookup is swallowed. An unknown or failing ID shows "(No Image)"
      // instead of throwing.
      try 
      {
        element = DataManager.Instance.Factory.GetElement(ID);
      }
      catch(Exception)
      {  }

      if ( element != null )
      {
        return element.Name;
      }
      else
      {
        return "(No Image)";
      }
    }

    protected virtual void UpdateDisplayLabel()
    {
      DisplayLabel = RetrieveImageName(m_ViewerSubject.CurrentImageID.Get());
    }
    #endregion

  }
}
