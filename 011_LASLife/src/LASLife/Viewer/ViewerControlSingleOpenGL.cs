/*
 * Shows either the regular 2D partition and display or an OpenGL 3D preview of the image whose ID
 * is held in the viewer subject's OpenGLPreviewInputImageID entry. The constructor builds the
 * preview from shared subject entries and wraps it in a DecoratorOpenGL. That decorator gets a
 * command able to swap the partition for the preview. An observer on the current image ID and the
 * preview input ID calls UpdateViewer on every change. UpdateViewer decides which control is
 * visible and whether the decorator receives mouse events from both the preview and the 2D
 * display. The 3D path also requires IsLicenseValid to succeed.
 */
namespace LASLife.Viewer {
  using System;
  using System.ComponentModel;
  using System.Windows.Forms;
  using System.Diagnostics;

  using CommonDataStructures.License;

  using SoftwarePatterns;

  using TaldeVel;

  using VelmeTro.GUI;
  using VelmeTro.SubControls;

  using LASLife.Viewer.Decorator;

  using LASLife.Process;
  using GUISubject;


  public class ViewerControlSingleOpenGL : ViewerControlSingle {
    #region SubjectNode
    /// <summary>
    /// Adds two int entries to the base subject, both starting at 0, so they exist as soon as a
    /// SubjectNode is built and can be read before any image is assigned.
    /// </summary>
    public class SubjectNode : ViewerControlSingle.SubjectNode {
      public SoftwarePatterns.ITSubjectEntry<int> OpenGLPreviewInputImageID;
      public SoftwarePatterns.ITSubjectEntry<int> OpenGLPreviewInputChannelCount;

      public SubjectNode() {
        InitializeEntries();
      }

      void InitializeEntries() {
        OpenGLPreviewInputImageID = m_Subject.CreateEntry<int>("OpenGLPreviewInputImageID", 0);
        OpenGLPreviewInputChannelCount = m_Subject.CreateEntry<int>("OpenGLPreviewInputChannelCount", 0);
      }
    }
    #endregion

    #region CommandShowOpenGLPreview
    /// <summary>
    /// Swaps visibility between two controls: the first is hidden and the second shown.
    /// </summary>
    public class CommandShowOpenGLPreview : SoftwarePatterns.Command {
      private Control m_ControlToHide;
      private Control m_ControlToShow;

      public CommandShowOpenGLPreview(Control controlToHide, Control controlToShow) {
        m_ControlToHide = controlToHide;
        m_ControlToShow = controlToShow;
      }

      /// <summary>
      /// Returns true only when both controls are set and the swap changes something. If the
      /// control to hide is already hidden and the one to show is already visible, nothing happens
      /// and false is returned; a null control also gives false.
      /// </summary>
      protected override bool DoCommand() {
        if (m_ControlToHide != null && m_ControlToShow != null) {
          if (m_ControlToHide.Visible || !m_ControlToShow.Visible) {
            m_ControlToHide.Hide();
            m_ControlToShow.Show();
            return true;
          }
        }
        return false;
      }
    }
    #endregion

    private IObserver m_Observer;
    private ViewerOpenGL3DPreview m_OpenGLPreview;
    private DecoratorOpenGL m_OpenGLDecorator;

    #region Properties
    ITSubjectEntry<double> m_EntryProgress;
    #endregion

    #region Dispose
    /// <summary>
    /// The observer is unhooked before it is disposed, so OnUpdateObserver cannot run against a
    /// viewer being torn down; base disposal runs last, after this class's own resources.
    /// </summary>
    protected override void Dispose(bool disposing) {
      if (m_Observer != null) {
        m_Observer.UpdateEvent -= new ObserverUpdateHandler(OnUpdateObserver);
        (m_Observer as IDisposable).Dispose();
        m_Observer = null;
      }
      if (m_OpenGLPreview != null) {
        m_OpenGLPreview.Dispose();
        m_OpenGLPreview = null;
      }
      base.Dispose (disposing);
    }
    #endregion

    #region Constructor
    /// <summary>
    /// m_ViewerSubject must be this class's SubjectNode: the "as" casts below yield null otherwise
    /// and the member access throws.
    /// </summary>
    public ViewerControlSingleOpenGL(LASLife.Viewer.ViewerControlSingleOpenGL.SubjectNode viewerSubject,
      LASLife.Process.ProcessingActionDelegate invokePreview, LASLife.Process.ProcessingActionDelegate invokeCancel,
      ITSubjectEntry<double> progress) : base(viewerSubject, EViewerControlSingleFlags.eNone) {
      Name = "ViewerControlSingleOpenGL";
      Text = "ViewerControlSingleOpenGL";

      m_EntryProgress = progress;

      // The preview shares the Rotation and StretchFactorZ entries of the viewer subject, so
      // changes made through either side are seen by both.
      OpenGL3DPreviewInitParams initParams = new OpenGL3DPreviewInitParams();
      initParams.OpenGLPreviewInputImageID = (m_ViewerSubject as LASLife.Viewer.ViewerControlSingleOpenGL.SubjectNode).OpenGLPreviewInputImageID;
      initParams.Rotation = m_ViewerSubject.Rotation;
      initParams.StretchFactorZ = m_ViewerSubject.StretchFactorZ;

      m_OpenGLPreview = new ViewerOpenGL3DPreview(initParams);
      m_OpenGLPreview.Name = "OpenGLDisplay";

      // The command handed to the decorator hides m_Partition and shows the preview; the preview
      // and cancel delegates and the progress entry are passed through unchanged.
      m_OpenGLDecorator = new DecoratorOpenGL(m_OpenGLPreview, m_Display, m_ViewerSubject.Rotation, 
        new CommandShowOpenGLPreview(m_Partition, m_OpenGLPreview), invokePreview, invokeCancel, progress);

      // Embed the child control inside
      m_DisplayAreaPanel.Controls.Add(m_OpenGLPreview);

      // attach an observer
      m_Observer = SubjectManager.CreateObserver("ViewerControlSingleOpenGL");
      // A change to either registered entry raises OnUpdateObserver.
      m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
      m_Observer.Register((ISubjectEntryReadOnly)m_ViewerSubject.CurrentImageID);
      m_Observer.Register((ISubjectEntryReadOnly)(m_ViewerSubject as LASLife.Viewer.ViewerControlSingleOpenGL.SubjectNode).OpenGLPreviewInputImageID);

      // Sets the initial visibility before any observer update arrives.
      UpdateViewer();
    }
    #endregion

    #region implementation of some virtual base class functions
    /// <summary>
    /// The preview takes the partition's bounds so that it covers exactly the same area when the
    /// two are swapped.
    /// </summary>
    protected override void OnResize(EventArgs e) {
      base.OnResize(e);

      // adjust the size of the OpenGL control to fit the size of the viewer
      m_OpenGLPreview.Bounds = m_Partition.Bounds;
      m_OpenGLPreview.Invalidate();
      m_OpenGLPreview.Update();
      m_DisplayAreaPanel.Refresh();
    }

    /// <summary>
    /// The label names the preview input image, not the current image ID.
    /// </summary>
    protected override void UpdateDisplayLabel() {
      DisplayLabel = RetrieveImageName((int)((ISubjectEntryReadOnly)(m_ViewerSubject as LASLife.Viewer.ViewerControlSingleOpenGL.SubjectNode).OpenGLPreviewInputImageID).Get());
    }
    #endregion

    #region Callbacks
    /// <summary>
    /// The label is refreshed only when the preview input ID changed, but visibility is
    /// re-evaluated on every update, including CurrentImageID changes.
    /// </summary>
    protected void OnUpdateObserver(object sender, EventArgs e) {
      if (m_Observer.HasEntryChanged((ISubjectEntryReadOnly)(m_ViewerSubject as LASLife.Viewer.ViewerControlSingleOpenGL.SubjectNode).OpenGLPreviewInputImageID)) {
        UpdateDisplayLabel();
      }
      UpdateViewer();
    }
    #endregion

    #region Helper Functions
    /// <summary>
    /// The 3D preview is shown only when the preview image has X, Y and Z dimensions, no image
    /// exists under InputElementID, and the license check passes. Example: an XYZ image with an
    /// image present under InputElementID shows the 2D view but keeps the decorator registered; the
    /// decorator is unregistered only when the image is not 3D.
    /// </summary>
    void UpdateViewer() {
      // first check if the a valid 3D image file is loaded
      bool bIs3DImg = false;
      DMImage image = DataManager.RetrieveImage((int)((ISubjectEntryReadOnly)(m_ViewerSubject as LASLife.Viewer.ViewerControlSingleOpenGL.SubjectNode).OpenGLPreviewInputImageID).Get());
      if (image != null) {
        bIs3DImg =  
          (image.GetImageDescription().HasDimension(EDimIdentifier.edimX) && 
          image.GetImageDescription().HasDimension(EDimIdentifier.edimY) && 
          image.GetImageDescription().HasDimension(EDimIdentifier.edimZ));
      }

      // if the slideimage is available then we don't want to show the OpenGL
      // preview but rather wait for the image we want to decorate
      DMImage slideImage = DataManager.RetrieveImage((int)((ISubjectEntryReadOnly)m_ViewerSubject.InputElementID).Get());
      // Because of short-circuit evaluation, IsLicenseValid runs only when the image is 3D and no
      // image was found under InputElementID.
      if (!bIs3DImg || slideImage != null || !IsLicenseValid()) {
        if (!bIs3DImg) {
          m_OpenGLPreview.EventProxy.Unregister(m_OpenGLDecorator);
          m_Display.EventProxy.Unregister(m_OpenGLDecorator);
        }
        m_OpenGLPreview.Hide();
        m_Partition.Show();
        m_Display.Show();
      }
      else {
        // Repeated calls do not add duplicates, because the proxy checks Contains before adding.
        m_OpenGLPreview.EventProxy.RegisterDecoratorWithEventSet(m_OpenGLDecorator,
          EDecoratorEventSet.eMouse);
        m_Display.EventProxy.RegisterDecoratorWithEventSet(m_OpenGLDecorator,
          EDecoratorEventSet.eMouse);
        m_Partition.Hide();
        m_OpenGLPreview.Show();
        m_OpenGLPreview.BringToFront();
      }
    }

    /// <summary>
    /// Decrypts a copy of a fixed byte buffer through LicenseHelper.Decrypt using licenseId, then
    /// compares it byte by byte with secretMessage. A failed decrypt or any differing byte throws;
    /// every exception is caught, traced through DebugTracer and turned into false.
    /// </summary>
    bool IsLicenseValid() {
      try {
        LicenseHelper lh = new LicenseHelper();
        byte[] secretMessage = new byte[] {
                                            0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00
                                      };
        byte[] cryptedMessage = new byte[secretMessage.Length];
        cryptedMessage.Initialize();
        byte[] crypedMessageTest = new byte[] {
                                                0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00
                                              };
        Array.Copy(crypedMessageTest, cryptedMessage, crypedMessageTest.Length);
        uint licenseId = 10030;
        if (!lh.Decrypt(licenseId, 42, cryptedMessage, 0)) {
          throw new Exception("No License for 3D");
        }
        // Lengths are equal by construction; the loop stops at the first differing byte by
        // throwing.
        bool cTest = (secretMessage.Length == cryptedMessage.Length);
        for (int i = 0; i < secretMessage.Length && cTest != false; i++) {
          cTest = (secretMessage[i] == cryptedMessage[i]);
          if (!cTest) {
            throw new Exception("Decrypted string is not same as source string!");
          }
        }
      }
      catch (Exception ev) {
        DebugTracer exTrace = new DebugTracer();
        exTrace.Write(ev);
        exTrace.Trace();
        return false;
      }
      return true;
    }
    #endregion
  }
}
