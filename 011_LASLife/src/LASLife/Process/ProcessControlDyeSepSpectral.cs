/*
 * Runs spectral dye separation on the image selected in the experiment tree and shows the result
 * as a temporary preview before it is saved. The constructor builds a subject node with a
 * parameter-set entry and a dye-name entry. It shares those entries and the viewer's measurement
 * area with the settings module, then registers them with an observer. When the selected image,
 * the dyes, the parameters, the workflow bar or the ATL mode change, OnUpdateObserver re-validates
 * the image, drops the stale preview, updates the buttons or switches the crosshair ROI.
 * VerifyCurrentlySelectedImage must run before GetMatrix and CreateTempResultImage, because it
 * sets m_NumLambda, which sizes the intensity matrix those methods fill.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using ChartControl;
using CommonDataStructures;
using GUISubject;
using GUISubject.Interfaces;
using GUISubject.SubjectNodes;
using HWServerConnection;
using ImageConversion;
using ImageProcessing;
using VelmeTro.GUI;
using TaldeVel;
using ResLibrary;
using SoftwarePatterns;
using BRABETIX;
using LASLife.Modules;
using Quantification;
using LASLife.Viewer;
using LASLife.Viewer.Decorator;
using LASAF.Common;
using CommonDataStructures.License;
using CommonDataStructures.ROIs;
using DoubleViewerSubjectNode = LASLife.Viewer.ViewerControlDouble.SubjectNode;
namespace LASLife.Process
{
  /// <summary>
  /// Summary description for ProcessControlDyeSepSpectral.
  /// </summary>
  public class ProcessControlDyeSepSpectral : ProcessControlDyeSepWithViewer
  {
    /// <summary>
    /// Observer whose UpdateEvent drives OnUpdateObserver for every entry registered in the
    /// constructor; it is unhooked and disposed in Dispose.
    /// </summary>
    SoftwarePatterns.IObserver m_Observer;
    SubjectNode m_ControlDyeSepSpectralSubject;
    /// <summary>
    /// Settings pane built in InitControl on the same subject entries as this control, so its edits
    /// reach the observer and GetMatrix reads them back.
    /// </summary>
    ModuleDyeSepSpectral m_ModuleDyeSepSpectralSettings;
    /// <summary>
    /// A single filter instance that every preview reuses; CreateTempResultImage replaces its
    /// parameters and input image each time, and Cancel stops it.
    /// </summary>
    ManualDyeSeparationFilter m_DyeSepManualFilter;
    ProcessFilterProgressAdapter m_ProgressAdapter;
    
    /// <summary>
    /// Number of elements on the image's lambda axis, which is also the column count of every
    /// intensity matrix; it keeps 4 until VerifyCurrentlySelectedImage finds a lambda dimension.
    /// </summary>
    int m_NumLambda = 4;

    /// <summary>
    /// The order of steps matters: the subject node must exist before the progress adapter, which
    /// takes its Progress entry. CreateChart must run before InitControl, and InitControl before
    /// ValidateImage, which enables m_ChartDisplay and the settings module.
    /// </summary>
    public ProcessControlDyeSepSpectral()
    {
      //
      // Create Subject Node.
      //
      m_ControlDyeSepSpectralSubject = new SubjectNode();
      //
      // Create Filter.
      //
      ManualDyeSeparationFilter.ParameterSet oDyeSepParamSet = new ManualDyeSeparationFilter.ParameterSet();
      m_DyeSepManualFilter = new ManualDyeSeparationFilter();
      // Ties the filter to the node's Progress entry, which is why the node is created first.
      m_ProgressAdapter = new ProcessFilterProgressAdapter(m_DyeSepManualFilter,
        m_ControlDyeSepSpectralSubject.Progress);

      //
      // Config observer namespace.
      //
      m_Observer = SubjectManager.CreateObserver("ProcessControlDyeSepSpectral");
      m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
      // A parameter-set or dye change makes OnUpdateObserver delete the cached preview image and
      // re-check the buttons.
      m_Observer.Register(m_ControlDyeSepSpectralSubject.SpectralDyeSepParameterSet);
      // A new selection in the experiment tree re-runs ValidateImage and resets
      // m_OriginalImageElementID.
      m_Observer.Register(ExpTreeSubjectNode.Instance.SelectedElementID);

      m_Observer.Register(m_ControlDyeSepSpectralSubject.Dyes);
      m_Observer.Register(m_ViewerSubject.MeasurementArea);

      // The workflow bar and ATL mode together decide whether the crosshair ROI set is active.
      m_Observer.Register(GUISubjectNode.Instance.WorkflowBar);
      m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ATL.ATLMode);

      
      CreateChart(EGraphAppearance.eLine);
      
      InitControl();

      // Sets Operational and m_NumLambda from the current selection and sizes the parameter matrix
      // before the first preview.
      ValidateImage();

      // Adds the crosshair ROI set at construction; Dispose and OnUpdateObserver remove it again.
      new Commands.Command_AddROISet(){ROISetID = CommonDataStructures.ROIs.ROIRepository.ROISetID_Crosshair}.Do();

      // Remembers which image the preview belongs to only when the selection can be processed.
      if (Operational == true)
      {
        m_OriginalImageElementID = ExpTreeSubjectNode.Instance.SelectedElementID.Get();
        ResetTempResultImage();
      }

      SubjectManager.Update();
    }

    /// <summary>
    /// Builds the settings module on the shared entries, registers the pane with the base class,
    /// and hooks crosshair ROI handling to the viewer.
    /// </summary>
    void InitControl()
    {
      m_ModuleDyeSepSpectralSettings = new ModuleDyeSepSpectral(m_StkProfile,
        m_ControlDyeSepSpectralSubject.SpectralDyeSepParameterSet,
        m_ViewerSubject.MeasurementArea,
        m_ControlDyeSepSpectralSubject.Dyes);

      // The first two boolean arguments are both true, and the last is false as the trailing
      // comment explains.
      Initialize2("ID_Process_DyeSep_SpectralDyeSep",
       m_ControlDyeSepSpectralSubject,
       m_ModuleDyeSepSpectralSettings,
       true,
       true,
       false); // This pane is not disabled when measuring.

      try
      {
        // this is because we need a viewer so that it is "wired" fro events
        m_ViewerSubject.CurrentROISetID.Set(ROIRepository.ROISetID_Crosshair);
        // The decorator is attached only for a double viewer, and only to its left display. Other
        // viewer types get the crosshair ROI set but no decorator.
        if (m_ViewerSubject is DoubleViewerSubjectNode)
        {

          DecoratorROI oNewDecoratorRoi = new DecoratorROI(
            m_Viewer.LeftDisplay,
            m_ViewerSubject,
            ((DoubleViewerSubjectNode)m_ViewerSubject).LeftDisplay);

          // Registers the decorator for mouse, keyboard and painting events, so crosshair clicks
          // and drawing reach it.
          m_Viewer.LeftDisplay.EventProxy.RegisterDecoratorWithEventSet(oNewDecoratorRoi,
            EDecoratorEventSet.eMouse | EDecoratorEventSet.eKeyboard | EDecoratorEventSet.ePainting);
        }
      }
      catch (Exception exx1)
      {
        string text = exx1.Message;
        throw exx1;
      }

      // Pushes pending entry changes to this observer only, so the new module's values are seen
      // before ValidateImage runs.
      SubjectManager.Update(m_Observer);
    }

    /// <summary>
    /// Checks the license if it is valid. The method returns a bool.
    /// </summary>
    /// <returns>bool</returns>
    protected override bool IsLicenseValid()
    {
      // Any exception here is traced and makes the method return false. That includes a failed
      // Decrypt, a byte mismatch, or Array.Copy failing when the cipher array is longer than the
      // plaintext-sized buffer.
      try
      {
        LicenseHelper oLicenseHelper = new LicenseHelper();

        byte[] originalString = 
					{
						0x00 /* LICENSE_PLAINTEXT_PLACEHOLDER */
					};

        // The buffer is sized to the expected plaintext, so after Decrypt it can be compared with
        // originalString byte for byte.
        byte[] encryptString = new byte[originalString.Length];
        encryptString.Initialize();

        byte[] tmp_Crypted = new byte[]
          {
            0x00 /* LICENSE_CIPHERTEXT_PLACEHOLDER */
          };

        // Copies the cipher bytes into the buffer that Decrypt then works on.
        System.Array.Copy(tmp_Crypted, encryptString, tmp_Crypted.Length);

        UInt32 programm_number = 10050;

        if (!oLicenseHelper.Decrypt(programm_number, 877554, encryptString, 0))
          throw new System.Exception("No License for Dye Separation");


        // The byte comparison is made only when a hardware dongle is in use; otherwise a
        // successful Decrypt call is enough.
        if (LMSLicense.IsHardwareDongle == true)
        {
          bool license = originalString.Length == encryptString.Length;

          // Stops at the first byte that differs by throwing, which the catch below turns into
          // false.
          for (int i = 0; i < originalString.Length && license != false; ++i)
          {
            license = originalString[i] == encryptString[i];
            if (!license)
              throw new System.Exception("Decrypted string is not same as source string!");
          }
        }
      }
      catch (Exception ex1)
      {
        SoftwarePatterns.DebugTracer m_DebugTracer = new SoftwarePatterns.DebugTracer();

        m_DebugTracer.Write(ex1);
        m_DebugTracer.Trace();
        return false;
      }
      return true;
    }

    /// <summary>
    /// Lets the base class dispose first, then removes the crosshair ROI set, then detaches and
    /// disposes the observer and the subject node. Both fields are set to null, so a second call
    /// skips those steps.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      base.Dispose(disposing);

      new Commands.Command_RemoveROISet() {ROISetID = CommonDataStructures.ROIs.ROIRepository.ROISetID_Crosshair}.Do();

      if (m_Observer != null)
      {
        // Unhooks the handler before disposing, so no late update can reach OnUpdateObserver on a
        // disposed node.
        m_Observer.UpdateEvent -= new ObserverUpdateHandler(OnUpdateObserver);
        m_Observer.Dispose();
        m_Observer = null;
      }

      if (m_ControlDyeSepSpectralSubject != null)
      {
        m_ControlDyeSepSpectralSubject.Dispose();
        m_ControlDyeSepSpectralSubject = null;
      }
    }


    /// <summary>
    /// Returns true only if the base check with arguments 3 and 1 passes and the selected image has
    /// a lambda or lambda-excitation axis with more than one element. It also updates m_NumLambda
    /// and tells the module whether the axis is emission or excitation.
    /// </summary>
    protected override bool VerifyCurrentlySelectedImage()
    {
      bool bOperational = false;
      bool bLambdaOperational = false;

      // If the base check fails, the rest is skipped and m_NumLambda keeps its old value.
      bOperational = VerifyCurrentlySelectedImage(3, 1);

      if (true == bOperational)
      {
        //
        // Verify Currently selected images
        //
        int nImageId = ExpTreeSubjectNode.Instance.SelectedElementID.Get();
        DMObject dmObj = null;

        try
        {
          // A DMException is only traced; dmObj stays null and the method then returns false.
          dmObj = DataManager.Instance.Factory.GetElement(ExpTreeSubjectNode.Instance.SelectedElementID.Get());
        }
        catch (DMException exc)
        {
          SoftwarePatterns.DebugTracer m_DebugTracer = new SoftwarePatterns.DebugTracer();

          m_DebugTracer.Write(exc);
          m_DebugTracer.Trace();
        }

        if (null != dmObj)
        {
          if (dmObj is DMImage)
          {
            DMImage image = (DMImage)dmObj;
            DMImageDescription imageDesc = image.GetImageDescription();

            int numberOfDimensions = imageDesc.NumberOfDimensions;

            // Only the first lambda-type dimension counts, because both branches break. An axis of
            // 32 elements gives m_NumLambda 32, while an axis of 1 element sets m_NumLambda to 1
            // but leaves the image unusable.
            for (int n = 0; n < numberOfDimensions; n++)
            {
              DMDimensionDescription dimDesc = imageDesc.GetDimDescription(n);

              if (dimDesc.DimID == TaldeVel.EDimIdentifier.eDim_lambda)
              {
                m_NumLambda = (int)dimDesc.NumberOfElements;
                //
                // Operational if _lambda image has > 1 element only
                //
                if (m_NumLambda > 1)
                  bLambdaOperational = true;

                // Emission lambda axis; the module's m_emission flag tells it which kind of
                // spectra apply.
                m_ModuleDyeSepSpectralSettings.m_emission = true;
                break;

            }
              else if (dimDesc.DimID == TaldeVel.EDimIdentifier.eDim_lambda_excitation)
              {
                m_NumLambda = (int)dimDesc.NumberOfElements;
                //
                // Operational if _lambda image has > 1 element only
                //
                if (m_NumLambda > 1)
                  bLambdaOperational = true;

                // Excitation lambda axis; m_emission is cleared so the module treats the spectra
                // as excitation data.
                m_ModuleDyeSepSpectralSettings.m_emission = false;
                break;

              }
            }
          }
        }

        // An image with no lambda axis of either kind is reported as not usable.
        bOperational = bLambdaOperational;
      }
      return bOperational;
    }

    /// <summary>
    /// Runs the filter on the selected image, using a dye-by-lambda matrix built from the spectral
    /// database. It returns the filter's output, or null if the selection is not an image or no dye
    /// has a positive intensity, in which case a message box is shown.
    /// </summary>
    protected override DMImage CreateTempResultImage()
    {
      DMImage resultImage = null;
      DMObject refObject = null;

      try
      {
        refObject = DataManager.Instance.Factory.GetElement(ExpTreeSubjectNode.Instance.SelectedElementID.Get());
      }
      catch (DMException exc)
      {
        SoftwarePatterns.DebugTracer m_DebugTracer = new SoftwarePatterns.DebugTracer();

        m_DebugTracer.Write(exc);
        m_DebugTracer.Trace();
      }

      if (null != refObject)
      {
        if (refObject is DMImage)
        {
          //
          // Create Intensity array from dyes selected by user.  Use spectral
          // database to get relative intensities at each lambda emission
          // value.
          //
          string[] sDyeNames = m_ControlDyeSepSpectralSubject.Dyes.Get();

          // One row per chosen dye and one column per lambda element; for example 3 dyes on a
          // 16-step axis give a 3×16 matrix.
          double[,] dIntensities = new double[sDyeNames.Length, m_NumLambda];

          // Fills the matrix in place; it returns false when every entry is zero or below, and
          // then nothing is filtered.
          bool bIsValid = GetMatrix(dIntensities);

          if (bIsValid)
          {

            ManualDyeSeparationFilter.ParameterSet oParameterSet =
              m_ControlDyeSepSpectralSubject.SpectralDyeSepParameterSet.Get();

            // The matrix goes both to the filter and back into the subject entry.
            oParameterSet.IntensityMatrix = dIntensities;
            m_DyeSepManualFilter.Parameters = oParameterSet;

            // Setting the entry changes it, so the update is limited to this observer.
            m_ControlDyeSepSpectralSubject.SpectralDyeSepParameterSet.Set(oParameterSet);
            SubjectManager.Update(m_Observer);

            m_DyeSepManualFilter.InputImage = (IImage)((DMImage)refObject);

            // Runs the separation on the calling thread; Cancel can stop it through StopExecution.
            m_DyeSepManualFilter.GenerateOutputData();

            resultImage = (DMImage)m_DyeSepManualFilter.OutputImage;
          }
          else
          {
            string sDisplay_Msg = ResLibrary.ResObj.Instance.GetString("ID_Process_DyeSepSpectral");
            RALVONOMessageBox.Show(sDisplay_Msg);
          }
        }
      }
      return resultImage;
    }

    /// <summary>
    /// Only raises the filter's stop flag; the running GenerateOutputData is expected to check it.
    /// </summary>
    protected override void Cancel()
    {
      m_DyeSepManualFilter.StopExecution = true;
    }

    /// <summary>
    /// The base preview may create the temporary result, so the buttons are re-checked afterwards.
    /// </summary>
    protected override void Preview()
    {
      base.Preview();
      CheckButtons();
    }

    /// <summary>
    /// Puts back a zero matrix of min(DefaultDyes, m_NumLambda) rows by m_NumLambda columns. For
    /// example, 4 lambda steps give 2×4 and 1 lambda step gives 1×1. It also clears the dye lists,
    /// sets the measurement area to 10 and drops the preview.
    /// </summary>
    protected override void Reset()
    {
      ManualDyeSeparationFilter.ParameterSet oParameterSet = new ManualDyeSeparationFilter.ParameterSet();

      int numDyesAllowed = SubjectNode.DefaultDyes;
      if (m_NumLambda < numDyesAllowed)
        numDyesAllowed = m_NumLambda;

      double[,] dIntensities = new double[numDyesAllowed, m_NumLambda];

      oParameterSet.IntensityMatrix = dIntensities;
      m_ControlDyeSepSpectralSubject.SpectralDyeSepParameterSet.Set(oParameterSet);

      m_ModuleDyeSepSpectralSettings.ResetDyeLists();

      // Each Update publishes the preceding change before the next one is made, so observers see
      // the cleared dyes before the new measurement area.
      SubjectManager.Update();
      m_ViewerSubject.MeasurementArea.Set(10);
      SubjectManager.Update();

      ResetTempResultImage();

      CheckButtons();
      SubjectManager.Update();
    }

    /// <summary>
    /// Repeats the license check from IsLicenseValid. On failure it shows the reason and returns
    /// before anything is saved.
    /// </summary>
    protected override void Apply()
    {
      try
      {
        LicenseHelper oLicenseHelper = new LicenseHelper();

        byte[] originalString = 
					{
						0x00 /* LICENSE_PLAINTEXT_PLACEHOLDER */
					};

        byte[] encryptString = new byte[originalString.Length];
			  encryptString.Initialize();

        byte[] tmp_Crypted = new byte[]
          {
            0x00 /* LICENSE_CIPHERTEXT_PLACEHOLDER */
          };
			  
        System.Array.Copy(tmp_Crypted, encryptString, tmp_Crypted.Length);

        UInt32 programm_number = 10050;

        if (!oLicenseHelper.Decrypt(programm_number, 877554, encryptString, 0))
          throw new System.Exception("No License for Dye Separation");


        if (LMSLicense.IsHardwareDongle == true)
        {
          bool license = originalString.Length == encryptString.Length;

          for (int i = 0; i < originalString.Length && license != false; ++i)
          {
            license = originalString[i] == encryptString[i];
            if (!license)
              throw new System.Exception(
                "Decrypted string is not same as source string!");
          }
        }
      }
      catch (Exception ex)
      {
        SoftwarePatterns.DebugTracer m_DebugTracer = new SoftwarePatterns.DebugTracer();

        m_DebugTracer.Write(ex);
        m_DebugTracer.Trace();

        // Shows the exception text, so the user sees whether decryption or the byte comparison
        // failed.
        VelmeTro.GUI.RALVONOMessageBox.
            Show("No License for Dye Seperation!" + "\r\nDetails: " + ex.Message);
        return;
      }

      //
      // Save results to last selected image.
      //

      Apply("ID_ImageSuffix_DyeSepSpectral");
      // The newly selected element becomes the reference image for later previews.
      m_OriginalImageElementID = ExpTreeSubjectNode.Instance.SelectedElementID.Get();

      // Publishes 0.0 and then 1.0 with an update in between, so progress listeners see a full
      // cycle.
      m_ControlDyeSepSpectralSubject.Progress.Set(0.0);
      SubjectManager.Update();
      m_ControlDyeSepSpectralSubject.Progress.Set(1.0);
      SubjectManager.Update();

      //
      // Cleanup.
      //
      CheckButtons();
      SubjectManager.Update();
    }

    /// <summary>
    /// Child controls are arranged only once the settings module, chart and viewer all exist.
    /// Resize events during construction are therefore ignored.
    /// </summary>
    protected override void OnResize(EventArgs e)
    {
      if (m_ModuleDyeSepSpectralSettings != null &&
        m_ChartDisplay != null &&
        m_Viewer != null)
      {
        RearrangeChildControls();
      }
    }

    // Observer event.
    void OnUpdateObserver(object sender, EventArgs e)
    {
      // Crosshair creation and the crosshair ROI set are active only in the Process workflow with
      // ATL mode off. Any other combination switches ROI actions off and removes the set.
      if (m_Observer.HasEntryChanged(GUISubjectNode.Instance.WorkflowBar) == true ||
        m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ATL.ATLMode) == true)
      {
        EATLUIMode atlMode = (EATLUIMode)ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Get();

        if ((GUISubjectNode.Instance.WorkflowBar.Get() ==
            EWorkflowBar.eWFB_Process) && (atlMode == EATLUIMode.eATLUIModeOff))
        {
          m_ViewerSubject.RoiButtons.CurrentRoiAction.Set(EViewerROIMode.eCreateCrossHair);

          new Commands.Command_AddROISet() { ROISetID = CommonDataStructures.ROIs.ROIRepository.ROISetID_Crosshair }.Do();
        }
        else
        {
          m_ViewerSubject.RoiButtons.CurrentRoiAction.Set(EViewerROIMode.eNone);

          new Commands.Command_RemoveROISet() {ROISetID = CommonDataStructures.ROIs.ROIRepository.ROISetID_Crosshair }.Do();
        }
      }

      // A new selection resets the reference image and re-runs the full validation, including
      // matrix sizing.
      if (m_Observer.HasEntryChanged(ExpTreeSubjectNode.Instance.SelectedElementID) == true)
      {
        m_OriginalImageElementID = ExpTreeSubjectNode.Instance.SelectedElementID.Get();
        ValidateImage();
      }

      // The cached preview no longer matches the new parameters or dyes, so it is deleted to force
      // a fresh preview.
      if (m_Observer.HasEntryChanged(m_ControlDyeSepSpectralSubject.SpectralDyeSepParameterSet) == true ||
        m_Observer.HasEntryChanged(m_ControlDyeSepSpectralSubject.Dyes) == true)
      {
        if (null != m_TempResultImage)
        {
          m_TempResultImage.Delete();
          m_TempResultImage = null;
        }

        CheckButtons();
      }

      // Keeps the crosshair size in step with the measurement-area value.
      if (m_Observer.HasEntryChanged(m_ViewerSubject.MeasurementArea) == true)
      {
        int nDiameter = m_ViewerSubject.MeasurementArea.Get();

        SetCrosshairDiameter(nDiameter, m_Observer);
      }
    }

    /// <summary>
    /// Fills dIntensities[dye, lambda] from each dye's database spectrum, taken at the physical
    /// wavelengths of the image's lambda axis. It returns true only if at least one entry is above
    /// 0.0. The caller's array must have one row per dye name and m_NumLambda columns.
    /// </summary>
    bool GetMatrix(double[,] dIntensities)
    {
      bool result = false;
      bool isEmiGraphUsed = false;
      try
      {
        int nImageId = ExpTreeSubjectNode.Instance.SelectedElementID.Get();
        DMObject dmObj = null;

        try
        {
          dmObj = DataManager.Instance.Factory.GetElement(ExpTreeSubjectNode.Instance.SelectedElementID.Get());
        }
        catch (DMException exc)
        {
          SoftwarePatterns.DebugTracer m_DebugTracer = new SoftwarePatterns.DebugTracer();

          m_DebugTracer.Write(exc);
          m_DebugTracer.Trace();
        }

        if (null != dmObj)
        {
          if (dmObj is DMImage)
          {
            string[] sDyeNames = m_ControlDyeSepSpectralSubject.Dyes.Get();

            DMImage image = (DMImage)dmObj;
            DMImageDescription imageDesc = image.GetImageDescription();

            // The maximum of channel 0 scales the spectrum's percentage values into image
            // intensities.
            DMChannelDescription chanDesc = imageDesc.GetChannelDescription(0);
            double chanMax = chanDesc.Max;

            int numberOfDimensions = imageDesc.NumberOfDimensions;

            for (int n = 0; n < numberOfDimensions; n++)
            {
              DMDimensionDescription dimDesc = imageDesc.GetDimDescription(n);

              // Only the first lambda-type axis is used; both branches end with break.
              if (dimDesc.DimID == TaldeVel.EDimIdentifier.eDim_lambda)
              {
                //
                // Get relative intensities from spectral database.
                //
                ArrayList oDataPoints1 = new ArrayList();

                // The true flag asks the database for the emission spectrum of each dye.
                for (int j = 0; j < sDyeNames.Length; j++)
                {
                  //
                  // The dye names are fully organized ... e.g.
                  // "MyName 1" --> findID(DyeAlias/MyName)
                  //
                  string tmpDyeName = sDyeNames[j];
                  //
                  // Note - this graph's ID contains the user name + the lambda values
                  //
                  CommonDataStructures.DataContainerGraph oDataRecord1 =
                    (CommonDataStructures.DataContainerGraph)SpectralDataBaseManager.Instance.GetSpectrum(tmpDyeName, true);

                  oDataPoints1.Add(oDataRecord1);
                }

                //
                // For a given value x on the Wavelength axis, 
                // GetIntensity gives the corresponding interpolated y
                // value of the graph  (y is a content between 0.0 - 
                // 100.0% of intensity)
                //
                for (ulong i = 0; i < (ulong)m_NumLambda; i++)
                {
                  // Element i's physical value is multiplied by 1E+9, so 5.2E-7 becomes 520 nm for
                  // the spectrum lookup.
                  double entryValue = dimDesc.GetPhysicalValueOfElement(i);

                  double entryInNanoMeters = entryValue * 1E+9;

                  for (int j = 0; j < sDyeNames.Length; j++)
                  {

                    // Note this assumes different dyes normalized to the same excitation intensity.
                    // In reality, dye B may be excited by 1e-3 intensity of dye A.  If this
                    // is the case, (based on emission dye) then the intensity percentages
                    // need to multiply by the relative excitation intensities.  
                    double graphIntensity = 
                      GraphConvert.GetIntensity(entryInNanoMeters, (IGraph)oDataPoints1[j]);
                    //
                    // Normalize the y axis intensity by dividing by the chnDesc max.  
                    // This is the intensity corresponding to 100%.
                    // 
                    double normalizedGraphIntensity = graphIntensity / (100.0 / chanMax);
                    // The stored value is graphIntensity × chanMax / 100; with 50% and chanMax 255
                    // that is 127.5.
                    dIntensities[j, i] = normalizedGraphIntensity;
                    if (normalizedGraphIntensity > 0.0)
                      isEmiGraphUsed = true;
                  }
                }

                // Each spectrum is disposed once sampling is done, so the graphs release their
                // locks.
                for (int j = 0; j < sDyeNames.Length; j++)
                {
                  DataContainerGraph dataRecord1 = (DataContainerGraph)oDataPoints1[j];

                  // release all locks that the graph may hold
                  dataRecord1.Dispose();
                }


                break;
              } // _Lambda
              else if (dimDesc.DimID == TaldeVel.EDimIdentifier.eDim_lambda_excitation)
              {

                //
                // Get relative intensities from spectral database.
                //
                ArrayList oDataPoints1 = new ArrayList();

                // Same sampling as the emission branch, but the false flag asks for excitation
                // spectra.
                for (int j = 0; j < sDyeNames.Length; j++)
                {
                  //
                  // The dye names are fully organized ... e.g.
                  // "MyName 1" --> findID(DyeAlias/MyName)
                  //
                  string tmpDyeName = sDyeNames[j];
                  //
                  // Note - this graph's ID contains the user name + the lambda values
                  //
                  CommonDataStructures.DataContainerGraph oDataRecord1 =
                    (CommonDataStructures.DataContainerGraph)SpectralDataBaseManager.Instance.GetSpectrum(tmpDyeName, false);

                  oDataPoints1.Add(oDataRecord1);
                }

                //
                // For a given value x on the Wavelength axis, 
                // GetIntensity gives the corresponding interpolated y
                // value of the graph  (y is a content between 0.0 - 
                // 100.0% of intensity)
                //

                for (ulong i = 0; i < (ulong)m_NumLambda; i++)
                {
                  double entryValue = dimDesc.GetPhysicalValueOfElement(i);

                  double entryInNanoMeters = entryValue * 1E+9;

                  for (int j = 0; j < sDyeNames.Length; j++)
                  {

                    // Note this assumes different dyes normalized to the same excitation intensity.
                    // In reality, dye B may be excited by 1e-3 intensity of dye A.  If this
                    // is the case, (based on emission dye) then the intensity percentages
                    // need to multiply by the relative excitation intensities.  
                    double graphIntensity =
                      GraphConvert.GetIntensity(entryInNanoMeters, (IGraph)oDataPoints1[j]);
                    //
                    // Normalize the y axis intensity by dividing by the chnDesc max.  
                    // This is the intensity corresponding to 100%.
                    // 
                    double normalizedGraphIntensity = graphIntensity / (100.0 / chanMax);
                    dIntensities[j, i] = normalizedGraphIntensity;
                    if (normalizedGraphIntensity > 0.0)
                      isEmiGraphUsed = true;
                  }
                }

                for (int j = 0; j < sDyeNames.Length; j++)
                {
                  DataContainerGraph dataRecord1 = (DataContainerGraph)oDataPoints1[j];

                  // release all locks that the graph may hold
                  dataRecord1.Dispose();
                }

                break;
              } // _Emi_Lambda
            } // n < numberOfDimensions
          } // dmObj is DMImage
        } // null != dmObj


        // With no lambda axis, or no positive sample, the result stays false.
        result = isEmiGraphUsed;

      }
      catch (Exception exc)
      {
        string text = exc.Message;
        throw exc;
      }

      return result;
    } // bool GetMatrix()


    /// <summary>
    /// Enables Preview and Apply only for a usable image that has all dyes specified; Reset is
    /// enabled for any usable image. Everything is disabled otherwise.
    /// </summary>
    void CheckButtons()
    {
      Operational = VerifyCurrentlySelectedImage();

      if (Operational == true)
      {
        //
        // Dyes must be specified.
        //
        bool bAreDyesSpecified = CheckDyes();

        m_ControlDyeSepSpectralSubject.ChangeButtons.PreviewEnabled.Set(bAreDyesSpecified);
        m_ControlDyeSepSpectralSubject.ChangeButtons.ApplyEnabled.Set(bAreDyesSpecified);
        m_ControlDyeSepSpectralSubject.ChangeButtons.ResetEnabled.Set(true);
      }
      else
      {

        // Disable any further processing.
        m_ControlDyeSepSpectralSubject.ChangeButtons.PreviewEnabled.Set(false);
        m_ControlDyeSepSpectralSubject.ChangeButtons.ApplyEnabled.Set(false);
        m_ControlDyeSepSpectralSubject.ChangeButtons.ResetEnabled.Set(false);
      }
    }
    /// <summary>
    /// For a usable image, it swaps in a zero matrix of min(DefaultDyes, m_NumLambda) by
    /// m_NumLambda and enables the chart and settings. Otherwise it disables both. In either case
    /// it then updates the buttons and publishes the changes.
    /// </summary>
    void ValidateImage()
    {
      Operational = VerifyCurrentlySelectedImage();

      if (Operational == true)
      {
        ManualDyeSeparationFilter.ParameterSet oParameterSet = new ManualDyeSeparationFilter.ParameterSet();

        // Caps the dye count by the lambda count, so no more dyes are separated than there are
        // spectral samples.
        int numDyesAllowed = SubjectNode.DefaultDyes;
        if (m_NumLambda < numDyesAllowed)
          numDyesAllowed = m_NumLambda;

        double[,] dIntensities = new double[numDyesAllowed, m_NumLambda];

        oParameterSet.IntensityMatrix = dIntensities;
        m_ControlDyeSepSpectralSubject.SpectralDyeSepParameterSet.Set(oParameterSet);

        m_ChartDisplay.Enabled = true;
        m_ModuleDyeSepSpectralSettings.Enabled = true;
      }
      else
      {
        //
        // Disable image below.
        //
        m_ChartDisplay.Enabled = false;
        m_ModuleDyeSepSpectralSettings.Enabled = false;
      }

      CheckButtons();
      SubjectManager.Update();
    }
    /// <summary>
    /// Each dye name must be non-null, non-empty and contain "/"; for example "Alias/Name" passes,
    /// while "Name" or null fails. An empty dye array counts as specified.
    /// </summary>
    bool CheckDyes()
    {
      bool bAreDyesSpecified = true;

      string[] sDyeNames = m_ControlDyeSepSpectralSubject.Dyes.Get();

      for (int i = 0; i < sDyeNames.Length; ++i)
      {
        //
        // Check to see that the name is not null, that the name is not blank,
        // and the user specified a dye name that has a wavelength.
        //
        if (sDyeNames[i] == null || sDyeNames[i].Length == 0 || sDyeNames[i].IndexOf("/") < 0)
        {
          // One bad entry is enough to disable Preview and Apply.
          bAreDyesSpecified = false;
          break;
        }
      }

      return bAreDyesSpecified;
    }
    /// <summary>
    /// Summary description for SubjectNode.
    /// </summary>
    public class SubjectNode : ProcessControl.SubjectNode
    {
      /// <summary>
      /// Subject node named "ProcessControlDyeSepSpectral" that holds this control's parameter set
      /// and dye names.
      /// </summary>
      public SubjectNode()
        : base("ProcessControlDyeSepSpectral")
      {
        InitializeEntries();
      }

      void InitializeEntries()
      {
        // The starting matrix is DefaultDyes × DefaultDyes, 2×2, until ValidateImage resizes it to
        // the image's lambda count.
        double[,] dIntensities = new double[DefaultDyes, DefaultDyes];
        ManualDyeSeparationFilter.ParameterSet oParameterSet = new ManualDyeSeparationFilter.ParameterSet();
        oParameterSet.IntensityMatrix = dIntensities;
        SpectralDyeSepParameterSet = m_Subject.CreateEntry("SpectralDyeSepParameterSet", oParameterSet);
        string[] sDyeNames = new string[DefaultDyes];
        // The dye list starts as DefaultDyes null names, so CheckDyes fails and Preview and Apply
        // stay disabled until dyes are chosen.
        Dyes = m_Subject.CreateEntry("SpectralDyeSepDyes", sDyeNames);
      }

      /// <summary>
      /// Also caps the dye rows in Reset and ValidateImage.
      /// </summary>
      public const int DefaultDyes = 2;

      public ITSubjectEntry<ManualDyeSeparationFilter.ParameterSet> SpectralDyeSepParameterSet;
      public ITSubjectEntry<String[]> Dyes;
    }
  }
}
