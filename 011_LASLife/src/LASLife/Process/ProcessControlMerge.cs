/*
 * Runs the image-merge tool. A subject node holds the merge parameters and the IDs of two images,
 * a settings module edits them, and an observer reacts to their changes. Each change discards the
 * previous preview, enables Apply only once both image IDs are nonzero, and remembers the first
 * image's name. When the base class asks for a preview, CreateTempResultImage looks both IDs up in
 * the DataManager, runs a new MergeFilter on them and returns its output. Apply then passes the
 * first image's name, when known, together with the merge suffix key to the base class.
 */
using System;
using SoftwarePatterns;
using GUISubject;
using GUISubject.SubjectNodes;
using ImageConversion;
using ImageProcessing;
using LASLife.Modules;
using VelmeTro.GUI;
using TaldeVel;

namespace LASLife.Process
{
  public class ProcessControlMerge : ProcessControlWithSingleViewer
  {
    #region Subject
    /// <summary>
    /// Shared state for the tool; an ID of 0 in either image entry means no image has been chosen.
    /// </summary>
    public class SubjectNode : ProcessControl.SubjectNode
    {
      public ITSubjectEntry<MergeFilter.ParameterSet> MergeParameters;
      public ITSubjectEntry<int> FirstImageID;
      public ITSubjectEntry<int> SecondImageID;

      public SubjectNode()
        : base("ProcessControlMerge")
      {
        InitializeEntries();
      }

      private void InitializeEntries()
      {
        MergeParameters = m_Subject.CreateEntry<MergeFilter.ParameterSet>("MergeParameters", new MergeFilter.ParameterSet());
        // Both IDs start at 0, the value OnUpdateObserver treats as no selection.
        FirstImageID = m_Subject.CreateEntry<int>("MergeModuleFirstImageID", 0);
        SecondImageID = m_Subject.CreateEntry<int>("MergeModuleSecondImageID", 0);
      }
    }
    #endregion

    #region Data Members
    private IObserver m_Observer = null;
    private SubjectNode m_ProcessControlMergeSubject = null;
    private ModuleMergeControl m_ModuleMergeControl = null;

    // filters
    private MergeFilter m_MergeFilter = null;

    // progress adapter
    private ProcessFilterProgressAdapter m_ProgressAdapter = null;
    #endregion

    private ProcessControlResize.SubjectNode m_ControlResizeSubject;
    private string mImageName = "";

    #region Construction
    public ProcessControlMerge()
    {
      Name = "ProcessControlMerge";

      // create subject
      m_ProcessControlMergeSubject = new SubjectNode();

      // Observer
      m_Observer = SubjectManager.CreateObserver("ProcessControlMerge");
      m_Observer.Register(m_ProcessControlMergeSubject.MergeParameters);
      m_Observer.Register(m_ProcessControlMergeSubject.FirstImageID);
      m_Observer.Register(m_ProcessControlMergeSubject.SecondImageID);
      m_Observer.UpdateEvent += OnUpdateObserver;

      m_ControlResizeSubject = new ProcessControlResize.SubjectNode();
      // The module receives the same entry objects the observer watches, so its edits reach
      // OnUpdateObserver.
      m_ModuleMergeControl = new ModuleMergeControl(m_ProcessControlMergeSubject.MergeParameters, m_ProcessControlMergeSubject.FirstImageID, m_ProcessControlMergeSubject.SecondImageID);

      base.Initialize("ID_Process_Merge", m_ProcessControlMergeSubject, m_ModuleMergeControl, false, true);

      this.Operational = true;

      // Both buttons start disabled; OnUpdateObserver enables them and Reset clears them again.
      m_ProcessControlMergeSubject.ChangeButtons.ResetEnabled.Set(false);
      m_ProcessControlMergeSubject.ChangeButtons.ApplyEnabled.Set(false);
    }
    #endregion

    #region Destruction

    protected override void Dispose(bool disposing)
    {
      base.Dispose(disposing);

      if (m_Observer != null)
      {
        m_Observer.UpdateEvent -= OnUpdateObserver;
        m_Observer.Dispose();
        m_Observer = null;
      }
      if (m_ProcessControlMergeSubject != null)
      {
        m_ProcessControlMergeSubject.Dispose();
        m_ProcessControlMergeSubject = null;
      }
    }

    #endregion

    #region Call Handling

    protected override bool VerifyCurrentlySelectedImage()
    {
      // Accepts only single-channel two-dimensional images as the selected input.
      return VerifyCurrentlySelectedImage(2/*dims*/, 1/*channel count*/);
    }

    protected override DMImage CreateTempResultImage()
    {
      DMImage resultImage = null;
      DMImage firstImage = null;
      DMImage secondImage = null;
      
      MergeFilter.ParameterSet parameterSet = m_ProcessControlMergeSubject.MergeParameters.Get();
      int firstImageID = m_ProcessControlMergeSubject.FirstImageID.Get();
      int secondImageID = m_ProcessControlMergeSubject.SecondImageID.Get();
      try
      {
        // A missing element, or one that is not a DMImage, leaves the matching image null, and the
        // filter is built with that null.
        DMObject tempImageObject = DataManager.Instance.Factory.GetElement(firstImageID);
        if (tempImageObject != null && tempImageObject is DMImage)
        {
          firstImage = tempImageObject as DMImage;
        }
        tempImageObject = DataManager.Instance.Factory.GetElement(secondImageID);
        if (tempImageObject != null && tempImageObject is DMImage)
        {
          secondImage = tempImageObject as DMImage;
        }

        // A fresh filter and progress adapter are made on each call, so Cancel acts on the run
        // started most recently.
        m_MergeFilter = new MergeFilter(firstImage, secondImage);
        m_MergeFilter.Parameters = parameterSet;

        m_ProgressAdapter = new ProcessFilterProgressAdapter(m_MergeFilter, m_ProcessControlMergeSubject.Progress);

        // The output image is read only after GenerateOutputData returns.
        m_MergeFilter.GenerateOutputData();
        resultImage = (DMImage)m_MergeFilter.OutputImage;
      }
      catch (DMException dmE)
      {
        // Data manager errors are only traced, while any other exception also shows a message box;
        // in both cases resultImage stays null and null is returned.
        DebugTracer Tracer = new DebugTracer();
        Tracer.Write(dmE);
        Tracer.Trace();
      }
      catch (Exception E)
      {
        DebugTracer Tracer = new DebugTracer();
        Tracer.Write(E);
        Tracer.Trace();
        RALVONOMessageBox.Show("Image processing failed.\r\nDetails: " + E.Message);
      }

      return resultImage;
    }

    protected override void Cancel()
    {
      // Only sets a flag on the filter from the latest CreateTempResultImage call; the filter
      // itself has to notice it and stop.
      m_MergeFilter.StopExecution = true;
    }

    protected override void Reset()
    {
      // Restores default parameters and clears both IDs, then pushes the changes out with
      // SubjectManager.Update.
      m_ProcessControlMergeSubject.MergeParameters.Set(new MergeFilter.ParameterSet());
      m_ProcessControlMergeSubject.FirstImageID.Set(0);
      m_ProcessControlMergeSubject.SecondImageID.Set(0);
      m_ProcessControlMergeSubject.ChangeButtons.ApplyEnabled.Set(false);
      m_ProcessControlMergeSubject.ChangeButtons.ResetEnabled.Set(false);
      
      SubjectManager.Update();
    }

    protected override void Apply()
    {
      // mImageName is filled by OnUpdateObserver from the first image; while it is empty, the
      // overload without a name is used.
      if (mImageName.Length != 0)
      {
        Apply(mImageName, "ID_ImageSuffix_Merge");
      }
      else
      {
        Apply("ID_ImageSuffix_Merge");
      }
    }
    #endregion

    #region Event Handling
    private void OnUpdateObserver(object sender, EventArgs e)
    {
      if (m_Observer.HasEntryChanged(m_ProcessControlMergeSubject.MergeParameters) ||
            m_Observer.HasEntryChanged(m_ProcessControlMergeSubject.FirstImageID) ||
            m_Observer.HasEntryChanged(m_ProcessControlMergeSubject.SecondImageID))
      {
        // Any change to the parameters or the IDs makes the previous preview stale.
        ResetTempResultImage();

        // Example: a first ID of 5 and a second ID of 0 gives false, so Apply stays disabled while
        // Reset becomes enabled.
        bool state = (
                      m_ProcessControlMergeSubject.FirstImageID.Get() != 0 &&
                       m_ProcessControlMergeSubject.SecondImageID.Get() != 0);

        m_ProcessControlMergeSubject.ChangeButtons.ApplyEnabled.Set(state);
        m_ProcessControlMergeSubject.ChangeButtons.ResetEnabled.Set(true);
      }
        // Runs on every update, not only when the entries above changed; if the first ID returns
        // to 0 or its image cannot be retrieved, mImageName keeps the previous name.
        int firstImageID = m_ProcessControlMergeSubject.FirstImageID.Get();
        if (firstImageID != 0)
        {
          DMImage FirstImage = DataManager.RetrieveImage(firstImageID);
          if (FirstImage != null)
            mImageName = FirstImage.GetName();
        }
    }
    #endregion
  }
}
