/*
 * Hosts the image viewer panel and moves it between two layouts: docked beside the main frame's
 * tool panel, or filling a separate floating form on a second monitor. Observers on shared subject
 * entries drive the flow: monitor settings, workflow, input element and scan state relayout the
 * panel, stop the frame players or switch live mode. A second observer loads a selected image's
 * annotations into the shared annotation ROI set and writes them back when the annotation status
 * changes. OnResize is the single layout routine: it sizes the viewer against an optional gallery
 * or histogram and places the three tool bars in the base class's rectangles.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using HWServerConnection;
using LASLife.GUI;
using CommonDataStructures;
using CommonDataStructures.Attachments;
using VelmeTro.Drawing;
using VelmeTro.General;
using VelmeTro.GUI;
using ResLibrary;
using SoftwarePatterns;

using ROIs = CommonDataStructures.ROIs;
using LASLife.Viewer;
using GUISubject;

namespace LASLife.ViewerWindow
{
  /// <summary>
  /// Base class for all Viewer windows.
  /// </summary>
  public class ViewerWindow : RALVONOImageWindowPanel
  {
    /// <summary>
    /// Shared GUI subject; its monitor, workflow and connection-point entries are read here and
    /// registered with m_Observer.
    /// </summary>
    private GUISubjectNode				  m_GUISubject;
    private ViewerControlMultiple.SubjectNode	m_ViewerSubject;
    /// <summary>
    /// Observer for monitor, workflow, input element and scan state changes; OnUpdateObserver
    /// handles its updates.
    /// </summary>
    private IObserver				              m_Observer;
    private ViewerButtonsChannel		  m_ChannelButtons;
    private ViewerFrameNavigator		  m_HSlicePlayerControl;
    private ViewerFrameNavigator		  m_VSlicePlayerControl;

    /// <summary>
    /// X offset in pixels of every button group in the left tool bar column.
    /// </summary>
    private int					          	      m_LeftSpace                  = 5;

    /// <summary>
    /// Size at the end of the last OnResize; used to detect a resize that changed both width and
    /// height.
    /// </summary>
    private Size					            	m_PrevSize;

    protected LMSBufferedPanel	            m_LeftToolBarPanel;
    protected ViewerToolBarRight		        m_ViewerRightToolBar;
    protected ViewerToolBarBottom			      m_BottomViewerToolBar;


    private ViewerButtonsROI							m_RoiButtons;
    private ViewerButtonsLUT							m_LUTControl;
    private ViewerButtonsZoom						  m_ZoomButtons;
    private ViewerButtonsAnnotation         m_AnnButtons;
    private ViewerGallery                   m_Gallery;
    // Added for Histogram viewer
    private ViewerHistogram                 m_Histogram;
	private LMSCollapsibleSplitter          m_GallerySplitter;

    /// <summary>
    /// Floating form that holds this panel in its panelViewer whenever MoveToScreen picks the
    /// second-monitor layout.
    /// </summary>
    public ViewerSurroundingForm			      m_ViewerForm;

    /// <summary>
    /// Subject entry of the annotation ROI set, taken from m_RoiSet in the constructor.
    /// </summary>
    private ITSubjectEntry<ObjectChangeDescription> m_EntryROI		= null;
    private ROIs.ROISet                             m_RoiSet		= null;
    private IObserver                               m_ObserverAnn	= null;
    /// <summary>
    /// True while LoadAnnotations fills the ROI set; SaveAnnotations returns at once while it is
    /// set.
    /// </summary>
    private bool                                    m_LoadingAnnotations = false;

    private System.Windows.Forms.Panel m_SplitterPanel = null;

    /// <summary>
    /// Builds the child controls before calling MoveToScreen, because MoveToScreen ends in
    /// OnResize, which uses the tool bars and button groups without null checks. The annotation
    /// observer is registered last, after the first layout is done.
    /// </summary>
    public ViewerWindow()
    {
      Name				    = "ViewerWindow";
      m_GUISubject		= GUISubjectNode.Instance;
      m_ViewerSubject		= ViewerControlMultiple.SubjectNode.Instance;

      m_Observer			= SubjectManager.CreateObserver( "ViewerWindow" );
      m_Observer.UpdateEvent			+= new ObserverUpdateHandler( OnUpdateObserver );
      // Any change to one of these entries raises OnUpdateObserver, which checks each entry with
      // HasEntryChanged.
      m_Observer.Register( m_GUISubject.SecondMonitorSystem );
      m_Observer.Register( m_GUISubject.WorkflowBar );
      m_Observer.Register( m_GUISubject.IsOneMonitorSolution );
      m_Observer.Register( m_GUISubject.WorkflowConnectionPoint );
      m_Observer.Register( ViewerControlMultiple.SubjectNode.Instance.InputElementID );
      m_Observer.Register( HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanState );

      // The form starts hidden; MoveToScreen shows it only in the second-monitor layout, and
      // MainFrame is its owner.
      m_ViewerForm		= new ViewerSurroundingForm();
      m_ViewerForm.FormBorderStyle	= FormBorderStyle.Sizable;
      m_ViewerForm.Owner				    = MainFrame.Instance;
      m_ViewerForm.ShowInTaskbar		= false;
      m_ViewerForm.Visible			    = false;

      // A resized tool panel changes the one-monitor position and width, so the layout is redone.
      MainFrame.Instance.ToolPanel.Resize  += new EventHandler( ToolPanel_Resize );

      InitializeControls();
      MoveToScreen();

      // Annotation handling
      m_RoiSet		= ROIs.ROIRepository.Instance.GetROISet( ROIs.ROIRepository.ROISetID_Annotation );
      m_EntryROI		= m_RoiSet.SubjectEntry;

      // Separate observer so annotation updates reach OnUpdateObserverROI rather than the general
      // handler.
      m_ObserverAnn	        = SubjectManager.CreateObserver( "AnnObserver" );
      m_ObserverAnn.UpdateEvent	+= new ObserverUpdateHandler( OnUpdateObserverROI );
      m_ObserverAnn.Register( ExpTreeSubjectNode.Instance.SelectedElementID );
      m_ObserverAnn.Register( ViewerControlMultiple.SubjectNode.Instance.AnnotationStatus );
    }

    /// <summary>
    /// Both observers are disposed whatever the disposing flag is; the GUIManager entry made in
    /// OnHandleCreated is removed only on an explicit dispose.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if ( m_Observer != null )
      {
        m_Observer.Dispose();
      }

      if ( m_ObserverAnn != null )
      {
        m_ObserverAnn.Dispose();

      }

	    if (disposing)
	    {
          //UnRegister GUI in GUIManager
          GUIManager.Instance().UnRegisterGUIElement(this);
        }

      base.Dispose( disposing );
    }

    /// <summary>
    /// Registration happens once a window handle exists and is undone in Dispose.
    /// </summary>
    protected override void OnHandleCreated(System.EventArgs e)
    {
        base.OnHandleCreated(e);
        //Register GUI in GUIManager
        GUIManager.Instance().RegisterGUIElement(this);
    }
      
    #region Initialization
    //////////////////////////////////////////////////////////////////////////
    // Initialization

    private void InitializeControls()
    {
      // Shared colour helper; the three tool bar panels all get its black-blue background.
      LMSColor	lmsColor		= new LMSColor( Enabled );

      m_LeftToolBarPanel			          = new LMSBufferedPanel();
      m_LeftToolBarPanel.BackColor        = lmsColor.GetBlackBlue();

      m_ViewerRightToolBar			        = new ViewerToolBarRight();
      m_ViewerRightToolBar.BackColor      = lmsColor.GetBlackBlue();
      // OnVerticalPlayerSizeChanged has an empty body, so this event causes no action here.
      m_ViewerRightToolBar.EventPlayerSizeChanged += new EventHandler( OnVerticalPlayerSizeChanged );

      m_BottomViewerToolBar			  = new ViewerToolBarBottom();
      m_BottomViewerToolBar.BackColor         = lmsColor.GetBlackBlue();
      
      // right side of the control: channel selection
      EAvailableButtons availableButtons = EAvailableButtons.eOverlay | EAvailableButtons.eGallery
          | EAvailableButtons.eMaxProjection | EAvailableButtons.eOrthoSectioning;

      m_ChannelButtons		= new ViewerButtonsChannel( ViewerControlMultiple.SubjectNode.Instance, availableButtons );
      m_ChannelButtons.eOrientation	= eButtonOrientation.Vertical;
      m_ChannelButtons.ControlAlignment = EnumControlAlignment.CenterRight;

      // Subscribe for gallery button clicked event
      m_ChannelButtons.GalleryEnabled += new GalleryEnabledHandler(OnGalleryEnabled);

      // right side of the control: frame navigators
      m_HSlicePlayerControl		= new ViewerFrameNavigator( EnumAppearance.Horizontal, ViewerControlMultiple.SubjectNode.Instance.HorizontalFrames );
      m_HSlicePlayerControl.ControlAlignment = EnumControlAlignment.BottomCenter;

      m_VSlicePlayerControl		= new ViewerFrameNavigator( EnumAppearance.Vertical, ViewerControlMultiple.SubjectNode.Instance.VerticalFrames );
      m_VSlicePlayerControl.ControlAlignment = EnumControlAlignment.LeftCenter;
      // Moves the vertical player one pixel right of its left-centre alignment.
      m_VSlicePlayerControl.XYOffset		= new Point( 1, 0 );

      // bottom part

      m_ViewerRightToolBar.AddChannelButtons( m_ChannelButtons );
      m_ViewerRightToolBar.AddViewerSlicePlayer( m_VSlicePlayerControl );

      m_BottomViewerToolBar.AddViewerSlicePlayer( m_HSlicePlayerControl );

      // Annotation buttons stay disabled until OnUpdateObserverROI sees an image selected.
      m_AnnButtons = new ViewerButtonsAnnotation(m_ViewerSubject);
      m_AnnButtons.Location = new Point(m_LeftSpace, 0);
      m_AnnButtons.Visible = true;
      m_AnnButtons.Enabled = false;
      m_LeftToolBarPanel.Controls.Add(m_AnnButtons);

      m_RoiButtons = new ViewerButtonsROI( m_ViewerSubject );

      // A change in the ROI button size re-stacks the rest of the left column in
      // RoiButtons_Resize.
      m_RoiButtons.Resize += new EventHandler(RoiButtons_Resize);
      m_RoiButtons.Location = new Point(m_LeftSpace, m_AnnButtons.Bottom + 20);
      m_LeftToolBarPanel.Controls.Add(m_RoiButtons);

      m_ZoomButtons = new ViewerButtonsZoom(m_ViewerSubject.Zoom);
      m_LeftToolBarPanel.Controls.Add(m_ZoomButtons);

      m_LUTControl = new ViewerButtonsLUT( ViewerControlMultiple.SubjectNode.Instance );
      // Register for Histogram enabled event
      m_LUTControl.HistogramEnabled += new HistogramEnabledHandler(OnHistogramEnabled);

      m_SplitterPanel = new Panel();
      m_SplitterPanel.Dock = DockStyle.Fill;
      m_SplitterPanel.SendToBack();

      // Gallery splitter
      m_GallerySplitter = new LMSCollapsibleSplitter();
      m_GallerySplitter.AnimationDelay = 20;
      m_GallerySplitter.AnimationStep = 20;
      m_GallerySplitter.BorderStyle3D = false;
      m_GallerySplitter.Cursor = System.Windows.Forms.Cursors.Default;
      m_GallerySplitter.Dock = DockStyle.Bottom;
      m_GallerySplitter.ExpandParentForm = false;
      m_GallerySplitter.LMSContextMenu = null;
      m_GallerySplitter.Name = "CollapsibleSplitter";
      m_GallerySplitter.ScalingWithoutControl = true;
      // Both limits are a third of the viewer panel height minus 16 pixels; for a 600 pixel high
      // client area this gives 184.
      m_GallerySplitter.MinExtra = panelViewer.ClientSize.Height / 3 - 16;
      m_GallerySplitter.MinSize = panelViewer.ClientSize.Height / 3 - 16;
      m_GallerySplitter.Scaling = true;
      m_GallerySplitter.UseAnimations = false;
      m_GallerySplitter.State = SplitterState.Expanded;
      m_GallerySplitter.VisualStyle = VisualStyles.XP;
      m_GallerySplitter.SplitterStateChanged += new EventHandler(m_GallerySplitter_SplitterStateChanged);
      m_GallerySplitter.SplitterMoved += new SplitterEventHandler(m_GallerySplitter_SplitterMoved);

      // Gallery and splitter are not added to panelViewer yet; OnGalleryEnabled adds them when the
      // gallery button is turned on.
      m_Gallery = new ViewerGallery( ViewerControlMultiple.SubjectNode.Instance );
      m_Gallery.GallerySplitter = m_GallerySplitter;

      m_Gallery.Visible = false;
      m_Gallery.Dock    = DockStyle.Bottom;

      // Histogram
      m_Histogram                   = new ViewerHistogram( ViewerControlMultiple.SubjectNode.Instance );
      m_Histogram.Visible           = false;

      m_LeftToolBarPanel.Controls.Add( m_LUTControl );

      Controls.Add( m_ViewerRightToolBar );
      Controls.Add( m_BottomViewerToolBar );
      Controls.Add( m_LeftToolBarPanel );

      panelViewer.BackColor = Color.Black;
    }

    /// <summary>
    /// Keeps the viewer above the gallery: its height is the panel height less the gallery height
    /// and a 16 pixel gap, for example 600 - 184 - 16 = 400.
    /// </summary>
    private void m_GallerySplitter_SplitterMoved(object sender, SplitterEventArgs e)
    {
        this.ViewerControl.Size = new Size(panelViewer.ClientSize.Width,
                               panelViewer.Height - m_Gallery.Height - 16);
    }

    /// <summary>
    /// Expanded, the gallery takes a third of the client height minus 16; collapsed, it takes the
    /// whole height minus 16, which leaves the viewer about zero pixels high (600 - 584 - 16 = 0).
    /// </summary>
    private void m_GallerySplitter_SplitterStateChanged(object sender, EventArgs e)
    {
        if (m_Gallery.GallerySplitter.State == SplitterState.Expanded)
        {
            m_Gallery.Size = new Size(panelViewer.ClientSize.Width,
                               panelViewer.ClientSize.Height / 3 - 16);
        }
        else
        {
            m_Gallery.Size = new Size(panelViewer.ClientSize.Width,
                               panelViewer.ClientSize.Height - 16);
        }
        this.ViewerControl.Size = new Size(panelViewer.ClientSize.Width,
                               panelViewer.Height - m_Gallery.Height - 16);
    }

    
    #endregion
    //////////////////////////////////////////////////////////////////////////
    #region Properties

    public System.Drawing.Point ViewerLocation
    {
      // In the floating form the form's screen position counts; docked beside the tool panel, this
      // panel's own position inside its parent counts.
      get
      {
        if ( m_ViewerForm.Visible )
          return m_ViewerForm.Location;
        else
          return Location;
      }
    }

    public System.Drawing.Rectangle ViewerRectangle
    {
      // Bounds follow the same choice as ViewerLocation: the floating form's bounds when it is
      // visible, else this panel's.
      get
      {
        if ( m_ViewerForm.Visible )
          return m_ViewerForm.Bounds;
        else
          return Bounds;
      }
    }
    #endregion
    
    #region Events
    //////////////////////////////////////////////////////////////////////////
    #region Observers
    // Subscribes to changed subject entries for updates
    private void OnUpdateObserver( object sender, System.EventArgs e )
    {
      // Each entry is checked on its own, so one update with several changed entries can call
      // MoveToScreen more than once.
      if( m_Observer.HasEntryChanged( m_GUISubject.SecondMonitorSystem ) )
      {
        MoveToScreen();
      }
      if( m_Observer.HasEntryChanged( m_GUISubject.IsOneMonitorSolution ) )
      {
        MoveToScreen();
      }
      // Beside the tool panel (the one-monitor layout) the viewer's share of the main panel
      // follows the workflow.
      if( m_Observer.HasEntryChanged( m_GUISubject.WorkflowBar ) && Parent == MainFrame.Instance )
      {
        MoveToScreen();
      }
      // The connection point comes in screen coordinates, is made client-relative, then clamped by
      // CheckConnectionPoint before the base class gets it.
      if( m_Observer.HasEntryChanged( m_GUISubject.WorkflowConnectionPoint ) )
      {
        Point connectionPoint = m_GUISubject.WorkflowConnectionPoint.Get();
        connectionPoint = PointToClient( connectionPoint );
        CheckConnectionPoint( ref connectionPoint ) ;
        ConnectionPoint = connectionPoint;
      }
      // A new workflow or new input element stops both frame players so playback does not go on
      // over other data.
      if( m_Observer.HasEntryChanged( m_GUISubject.WorkflowBar ) ||
        m_Observer.HasEntryChanged( ViewerControlMultiple.SubjectNode.Instance.InputElementID ) )
      {
        m_HSlicePlayerControl.StopPlaying();
        m_VSlicePlayerControl.StopPlaying();
      }
      if( m_Observer.HasEntryChanged( HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanState ) )
      {
        // Live mode is on for every scan state except eScanIdle.
        BRABETIX.EScanState scanState = ( BRABETIX.EScanState )HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanState.Get();

        LiveModeOn		= !( BRABETIX.EScanState.eScanIdle == scanState );
      }
    }

    // Subscribes to changed subject entries for updates
    protected virtual void OnUpdateObserverROI( object sender, System.EventArgs e )
    {
      // A new selection in the experiment tree enables the annotation buttons and loads
      // annotations only for an image; any other element, an ID of zero or below, or a failed
      // lookup disables them.
      if ( m_ObserverAnn.HasEntryChanged( ExpTreeSubjectNode.Instance.SelectedElementID ) )
      {
        // First update the button
        TaldeVel.DMObject element = null;

        int elementID = ExpTreeSubjectNode.Instance.SelectedElementID.Get();
        if (elementID > 0)
        {
          try
          {
            element = DataManager.Instance.Factory.GetElement(elementID);
          }
          catch (TaldeVel.DMException exceptionEle)
          {
            DebugTracer dt = new DebugTracer();
            dt.Write(exceptionEle);
            dt.Trace();
          }

        }

        if (element != null && element is TaldeVel.DMImage)
        {
          m_AnnButtons.Enabled = true;
          LoadAnnotations();
        }
        else
        {
          m_AnnButtons.Enabled = false;
        }

      }


      // A change in annotation status writes the current annotation set to the selected image.
      if ( m_ObserverAnn.HasEntryChanged( ViewerControlMultiple.SubjectNode.Instance.AnnotationStatus ) )
      {
        SaveAnnotations();
      }
    }

    // We need to change dlg when active and viewer should be moved to other screen
    protected override void OnResize( EventArgs e )
    {
      base.OnResize (e);

      // Three layouts: with the gallery visible the viewer sits above it, with the histogram
      // visible the viewer takes two thirds, otherwise the viewer fills panelViewer.
      if( this.ViewerControl != null )
      {
        this.ViewerControl.Location = new Point(0 , 0);
        if (m_Gallery != null && m_Gallery.Visible)
        {
          this.ViewerControl.Size = new Size(panelViewer.ClientSize.Width,
                                 panelViewer.Height - m_Gallery.Height - 16);
          // A collapsed splitter keeps the gallery at full height minus 16 after every resize.
          if (m_GallerySplitter.State == SplitterState.Collapsed)
          {
            m_Gallery.Size = new Size(panelViewer.ClientSize.Width,
                                    panelViewer.ClientSize.Height - 16);

          }
        }
        else if (m_Histogram != null && m_Histogram.Visible)
        {
          // For a 600 pixel panel the viewer gets 400 and the histogram starts at y 416, inset 50
          // pixels on each side, 168 high.
          this.ViewerControl.Size = new Size(panelViewer.Width,
                                  2 * panelViewer.Height / 3);
          m_Histogram.Location = new Point(50, this.ViewerControl.Bottom + 16);
          m_Histogram.Size = new Size(panelViewer.ClientSize.Width - 100,
                              panelViewer.ClientSize.Height / 3 - 32);
        }
       else
        {
          this.ViewerControl.Size = new Size(panelViewer.Width, panelViewer.Height);
        }

      }

      // Check for connection point, e.g. if our SplitFramesForm wasn't handled
      Point connectionPoint =  m_GUISubject.WorkflowConnectionPoint.Get();
      connectionPoint = PointToClient(connectionPoint);
      CheckConnectionPoint(ref connectionPoint);
      ConnectionPoint = connectionPoint;

      
      // New layout of viewer
      m_BottomViewerToolBar.Location = new Point(ToolBarRectBottom.Left, ToolBarRectBottom.Top);
      m_BottomViewerToolBar.Size = new Size(ToolBarRectBottom.Width, ToolBarRectBottom.Height);

      // The maximum height of the vertical player is reset only when both width and height changed
      // since the last resize; it takes the bottom tool bar width.
      if( Width != m_PrevSize.Width && Height != m_PrevSize.Height )
      {
        m_ViewerRightToolBar.MaxPlayerHeight = m_BottomViewerToolBar.Width;
      }

      m_ViewerRightToolBar.Location       = new Point(ToolBarRectRight.Left, ToolBarRectRight.Top);
      m_ViewerRightToolBar.Size           = new Size(ToolBarRectRight.Width, ToolBarRectRight.Height);

      m_LeftToolBarPanel.Location         = new Point(ToolBarRectLeft.Left, ToolBarRectLeft.Top);
      m_LeftToolBarPanel.Size             = new Size(ToolBarRectLeft.Width, ToolBarRectLeft.Height);



      m_HSlicePlayerControl.Width		= m_BottomViewerToolBar.Width;

      // Stored after the comparison above so the next resize compares against this one.
      m_PrevSize		= new Size( Width, Height );

      // Left column from the top: annotation buttons, ROI buttons, zoom buttons and the LUT
      // control, 15 pixels apart; the LUT control takes the remaining height.
      m_AnnButtons.Location = new Point(m_LeftSpace, 0);
      m_RoiButtons.Location = new Point( m_LeftSpace, m_AnnButtons.Bottom + 15);
      m_ZoomButtons.Location = new Point(m_LeftSpace, m_RoiButtons.Bottom + 15);
      m_ZoomButtons.Size = new Size(m_RoiButtons.Width, m_ZoomButtons.Height);
      m_LUTControl.Location = new Point(m_LeftSpace, m_ZoomButtons.Bottom + 15);
      // LUT height is the tool bar height less its top; this is zero or less if the stack above
      // already fills the bar.
      m_LUTControl.Size = new Size(m_RoiButtons.Width, m_LeftToolBarPanel.Height - m_LUTControl.Top);

    }

    private void OnVerticalPlayerSizeChanged( object sender, EventArgs e )
    {
    }

    #endregion
    #endregion
    //////////////////////////////////////////////////////////////////////////

    #region Window Handling
    protected override void OnVisibleChanged( EventArgs e )
    {
      base.OnVisibleChanged( e );

      // When hidden, the main panel is brought forward so it is not left behind this panel.
      if (Visible)
      {
        BringToFront();

      }
      else
      {
        SendToBack();
        MainFrame.Instance.MainPanel.BringToFront();
      }
    }

    /// <summary>
    /// In the second-monitor layout, unless the main frame is minimized, the panel fills the
    /// floating form on a chosen screen. Otherwise the form is hidden and the panel sits right of
    /// the tool panel in the main frame. Both paths end in OnResize.
    /// </summary>
    protected void MoveToScreen()
    {
      bool    secondMonitorSystem     = m_GUISubject.SecondMonitorSystem.Get();
      bool    isOneMonitorSolution    = m_GUISubject.IsOneMonitorSolution.Get();

      Screen[]	allScreens	            = Screen.AllScreens;
      // The charts and tables of the quantify workflow, which fill the main panel.
      Control quantifyMain            = GUIManager.Instance().GetRegisteredControl( "TabControlQuantifyMain" );
      int     quantifyWidth           = 0;

      // Second-monitor layout: needs a second monitor system that is not flagged as a one-monitor
      // solution.
      if( !isOneMonitorSolution && secondMonitorSystem != false )
      {	// Main frame window mustn't be minimized
        if( quantifyMain != null )
          quantifyMain.Dock = DockStyle.Fill;
        if( MainFrame.Instance.WindowState != FormWindowState.Minimized )
        {
          Screen	primaryScreen = Screen.PrimaryScreen;
          int		index = 0;

          // With two or more screens, screen 1 is taken unless it is the primary screen, in which
          // case screen 0 is taken; with one screen index stays 0.
          if( allScreens.Length > 1 )
          {
            if( primaryScreen != allScreens[1] )
              index = 1;
            else
              index = 0;
          }

          Rectangle	workingArea = allScreens[index].WorkingArea;

          // On the primary screen the form uses a quarter of the working area from half its width
          // and height; a 1920 x 1040 area gives a 960 x 520 form at (960, 520).
          if( allScreens[index] == primaryScreen )
          {
            int halfHeight		        = workingArea.Height / 2;
            int halfWidth			        = workingArea.Width / 2;
            workingArea.X	            = halfWidth;
            workingArea.Y	            = halfHeight;
            workingArea.Height	      = halfHeight;
            workingArea.Width	        = halfWidth;

            m_ViewerForm.WindowState	  = FormWindowState.Normal;
          }

          BRABETIX.ESystemType systemType   =  ( BRABETIX.ESystemType )HWServerConnection.ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentSystemType.Get();
          // S_MS systems get the smaller tool-window border on the floating form.
          if( systemType == BRABETIX.ESystemType.S_MS )
          {
            m_ViewerForm.FormBorderStyle	= FormBorderStyle.SizableToolWindow;
          }
          m_ViewerForm.Location	      = new System.Drawing.Point( workingArea.X, workingArea.Y );
          m_ViewerForm.Size			      = new System.Drawing.Size( workingArea.Width, workingArea.Height );

          // Reparenting moves this panel into the floating form, where it fills panelViewer.
          Parent		                  = m_ViewerForm.panelViewer;
          Dock		                    = DockStyle.Fill;
          m_ViewerForm.Visible		    = true;
          m_ViewerForm.Show();

        }
      }
      else
      {
        // One-monitor layout: the form is hidden and the panel goes back into the main frame, 5
        // pixels right of the tool panel and 10 pixels above its top.
        Panel	leftPanel		          = MainFrame.Instance.ToolPanel;

        m_ViewerForm.Visible		  = false;
        m_ViewerForm.Hide();
        Parent		                  = MainFrame.Instance;
        Dock		                    = DockStyle.None;
        Location	                  = new Point( leftPanel.Right + 5, leftPanel.Location.Y - 10 );
        // Width is measured against the first screen in Screen.AllScreens.
        Rectangle mainDesktop	      = Screen.AllScreens[0].Bounds;
        // In the quantify workflow the charts and tables take the right half of the main panel
        // and the viewer ends left of them.
        if( quantifyMain != null && m_GUISubject.WorkflowBar.Get() == EWorkflowBar.eWFB_Quantify )
        {
          quantifyMain.Dock           = DockStyle.Right;
          // Quantify takes half of the width right of the tool panel: with a 1920 pixel screen and
          // a 400 pixel tool panel it gets 760 and the viewer 1920 - 400 - 5 - 760 = 755.
          quantifyMain.Width          = quantifyWidth = ( mainDesktop.Width - leftPanel.Size.Width ) / 2;
        }
        // Height is the tool panel height plus 10, matching the 10 pixel upward offset.
        Size		                  = new Size( ( mainDesktop.Width - leftPanel.Size.Width - 5 - quantifyWidth ), ( leftPanel.Size.Height + 10 ) );
        BringToFront();
      }

      OnResize( new EventArgs() );
    }

    private void ToolPanel_Resize( object sender, EventArgs e )
    {
      MoveToScreen();
    }

    /// <summary>
    /// With more than one screen, an X beyond the first screen's width is set to 0; with a single
    /// screen the point stays unchanged.
    /// </summary>
    private void CheckConnectionPoint( ref Point pConnectionPoint )
    {
      Screen[]	screens	= Screen.AllScreens;

      if( screens.Length > 1 )
      {
        if( pConnectionPoint.X > screens[0].Bounds.Width )
        {
          pConnectionPoint.X = 0;
        }
      }
    }

    /// <summary>
    /// Hides the other groups while re-stacking them so they are not drawn at their old places.
    /// </summary>
    private void RoiButtons_Resize( object sender, System.EventArgs e )
    {
      m_AnnButtons.Hide();
      m_ZoomButtons.Hide();
      m_LUTControl.Hide();

      // Every group is given the ROI buttons' width; the ROI buttons are not moved.
      m_AnnButtons.Location = new Point(m_LeftSpace, 0);
      m_AnnButtons.Size = new Size(m_RoiButtons.Width, m_AnnButtons.Height);
      m_ZoomButtons.Location = new Point(m_LeftSpace, m_RoiButtons.Bottom + 15);
      m_ZoomButtons.Size = new Size(m_RoiButtons.Width, m_ZoomButtons.Height);
      m_LUTControl.Location = new Point(m_LeftSpace, m_ZoomButtons.Bottom + 15);
      m_LUTControl.Size = new Size(m_RoiButtons.Width, m_LeftToolBarPanel.Height - m_LUTControl.Top);

      m_AnnButtons.Show();
      m_ZoomButtons.Show();
      m_LUTControl.Show();
    }

    #endregion
    //////////////////////////////////////////////////////////////////////////

    #region Gallery
    //////////////////////////////////////////////////////////////////////////
    // Handling gallery
    private void OnGalleryEnabled(object sender, bool bEnabled)
    {
      // Turning on adds splitter and gallery to panelViewer once, then gives the viewer two thirds
      // of the height and the gallery one third minus 16. Turning off removes both again and gives
      // the viewer the full panel.
      if (m_Gallery != null)
      {
        if (bEnabled)
        {
          if (!(panelViewer.Controls.Contains(m_Gallery)))
          {
            // The gallery is part of the viewer, so take care about the collapsible splitter
            panelViewer.Controls.Add(m_GallerySplitter);
            panelViewer.Controls.Add(m_Gallery);
          }
          m_GallerySplitter.Visible = bEnabled;
          m_GallerySplitter.MinSize = panelViewer.ClientSize.Height / 3 - 16;
          // The viewer is the control the splitter collapses over.
          m_GallerySplitter.ControlToHide = this.ViewerControl;
          m_GallerySplitter.State = SplitterState.Expanded;
          this.ViewerControl.Size = new Size(panelViewer.Width,
                                             2 * panelViewer.Height / 3);
          m_Gallery.Location = new Point( 50, this.ViewerControl.Bottom + 16);
          m_Gallery.Size = new Size(panelViewer.ClientSize.Width,
                             panelViewer.ClientSize.Height / 3 - 16);
          m_Gallery.Visible = bEnabled;
          m_Gallery.EnableGallery(true);

        }
        else
        {
          m_Gallery.Visible = bEnabled;
            // The viewer gets the whole panel back before the gallery and splitter are removed.
            this.ViewerControl.Size = new Size(panelViewer.Width, 
                             panelViewer.Height);

            // Remove gallery from the control
            if (panelViewer.Controls.Contains(m_Gallery))
            {
              panelViewer.Controls.Remove(m_Gallery);
              panelViewer.Controls.Remove(m_GallerySplitter);
            }

            // The viewer is shown again in case a collapsed splitter had left it hidden.
            this.ViewerControl.Show();
        }
      }
    }
    #endregion
    //////////////////////////////////////////////////////////////////////////

    #region Histogram
    /// Handling Histogram
    private void OnHistogramEnabled(object sender, bool bEnabled)
    {
      // Turning on adds the histogram once and puts it at child index 0, the front of panelViewer,
      // under a viewer resized to two thirds. Turning off removes it and gives the viewer the full
      // panel.
      if (m_Histogram != null)
      {
        if (bEnabled)
        {
          if (!(panelViewer.Controls.Contains(m_Histogram)))
          {
            panelViewer.Controls.Add(m_Histogram);
            // Index 0 keeps the histogram in front of the viewer.
            panelViewer.Controls.SetChildIndex(m_Histogram, 0);
          }
          m_Histogram.Visible = bEnabled;
          this.ViewerControl.Size = new Size(panelViewer.Width,
                                  2 * panelViewer.Height / 3);
          m_Histogram.Location = new Point(50, this.ViewerControl.Bottom + 16);
          m_Histogram.Size = new Size(panelViewer.ClientSize.Width - 100,
                              panelViewer.ClientSize.Height / 3 - 32);

        }
        else
        {
          m_Histogram.Visible = bEnabled;
          if (panelViewer.Controls.Contains(m_Histogram))
          {
            panelViewer.Controls.Remove(m_Histogram);
          }
            this.ViewerControl.Size = new Size(panelViewer.Width,
                             panelViewer.Height);
        }
      }
    }
    #endregion
    //////////////////////////////////////////////////////////////////////////

    #region Annotations
    protected void LoadAnnotations()
    {
      // Blocks SaveAnnotations while the set is being rebuilt, so a half-filled set is not written
      // back.
      m_LoadingAnnotations = true;
      ROIs.ROISet					    roiSet			= ROIs.ROIRepository.Instance.GetROISet( ROIs.ROIRepository.ROISetID_Annotation );
      roiSet.Clear();

      AnnotationsAttachment	  roiAttach			= new AnnotationsAttachment();

      TaldeVel.DMObject		element = null;

      int elementID = ExpTreeSubjectNode.Instance.SelectedElementID.Get();
      if (elementID > 0)
      {
        try
        {
          element = DataManager.Instance.Factory.GetElement(elementID);
        }
        catch (TaldeVel.DMException exceptionEle)
        {
          DebugTracer dt = new DebugTracer();
          dt.Write(exceptionEle);
          dt.Trace();
        }
      }

      if( element != null && element is TaldeVel.DMImage )
      {
        TaldeVel.DMImage img = (TaldeVel.DMImage)element;
        img.GetAttachment(roiAttach);

        // Copy ROI set back into local ROI set for show
        if( roiAttach.AnnotationArray != null && roiAttach.AnnotationArray.Count > 0)
        {
            // Name and colour are read before Add and written back after it, since Add may change
            // them.
            foreach( ROIs.SingleROI roi in roiAttach.AnnotationArray )
            {
                // Store name and color. Need special treatment as for lines the color is a "dynamic property".
                string strTempName = roi.Name;
                Color  tempColor   = roi.ROIColor;

                roiSet.Add( roi );

                roi.Name				= strTempName;
                roi.ROIColor			= tempColor;
            }
        }
      }

      m_LoadingAnnotations = false;
    }

    /// <summary>
    /// Writes the annotation ROI set to the selected image as its attachment, and only when the
    /// viewer's current ROI set is the annotation set. Runs only when no load is in progress.
    /// </summary>
    protected void SaveAnnotations()
    {
      if (m_LoadingAnnotations)
        return;

      UInt64					    roiSetID		= m_ViewerSubject.CurrentROISetID.Get();
      AnnotationsAttachment			roiAttach		= new AnnotationsAttachment();

      if (roiSetID == ROIs.ROIRepository.ROISetID_Annotation)
      {
        ROIs.ROISet						roiSet			= ROIs.ROIRepository.Instance.GetROISet(roiSetID);
        // Every entry of the set is copied, whatever kind of ROI it is; an empty set leaves
        // AnnotationArray unset.
        if (roiSet != null && roiSet.Count > 0)
        {
          // Transfer ROIs into annotation-attachable array
          ArrayList				roiArray		= new ArrayList();

          for (int i = 0; i < roiSet.Count; i++)
          {
            roiArray.Add(roiSet[i]);	// ROISet is a collection of ROIs, even polylines and poligons, not only annotations...
          }
          roiAttach.AnnotationArray = roiArray;
        }

        TaldeVel.DMObject image = null;
        try
        {
          // The selected ID is used as it is; a failed lookup is traced and nothing is saved.
          image = DataManager.Instance.Factory.GetElement(ExpTreeSubjectNode.Instance.SelectedElementID.Get());
        }
        catch (TaldeVel.DMException exception)
        {
          DebugTracer dt = new DebugTracer();
          dt.Write(exception);
          dt.Trace();
        }

        if (image != null && image is TaldeVel.DMImage)
        {
          // First remove old attachment
          try
          {
            // The old attachment is always removed first, so an empty set clears the image's
            // annotations instead of keeping stale ones.
            image.RemoveAttachment("Annotations", "LAS AF");
            // Only set attachment if it's not empty, i.e. there's at least one annotation
            if (roiSet != null && roiSet.Count > 0)
            {
              image.SetAttachment(roiAttach, true);
            }
          }
          catch( Exception exc )
          {
            // Any failure while removing or setting the attachment is shown to the user with the
            // exception message added to the localized text.
            RALVONOMessageBox.Show( ResObj.Instance.GetString("ID_ViewerWindow_AttachFailed") + "\n" + exc.Message,
              "", 
              MessageBoxButtons.OK, MessageBoxIcon.Asterisk );
          }
        }
      }
    }
    #endregion
  }
}
