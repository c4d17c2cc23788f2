/*
 * Runs the seeding tool on a three-dimensional image whose third dimension is z. A subject node
 * holds the seeding parameters with the resolution, channel count and volume of the current image,
 * which the settings module shows. The observer ties these to the viewer. Editing the parameters
 * moves the crosshair, slice and active channel to the seeding point and copies the thresholds
 * into a ThresholdFilter that the viewer applies as an external filter. Moving the crosshair or
 * slice writes the position back into the seeding point. Selecting another image resets all
 * parameters from that image. For a preview, the threshold filter is detached and the
 * SeedingFilter result is shown until ResetTempResultImage restores it.
 */
using System;
using System.Drawing;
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
  public class ProcessControlSeeding : ProcessControlWithSingleViewer
  {
    #region Subject
    public class SubjectNode : ProcessControl.SubjectNode
    {
      /// <summary>
      /// Edited both by the settings module and through the viewer crosshair; OnUpdateObserver
      /// keeps the two in step.
      /// </summary>
      public ITSubjectEntry<SeedingFilter.ParameterSet> SeedingFilterParameterSet;
      public ITSubjectEntry<Int32> Resolution;
      public ITSubjectEntry<Int32> ChannelCount;
      public ITSubjectEntry<Size3D> Volume;

      public SubjectNode()
        : base("ProcessControlSeeding")
      {
        InitializeEntries();
      }

      private void InitializeEntries()
      {
        // Defaults of 8 bits and one channel apply until SwitchToImage reads the real values from
        // an image.
        Resolution = m_Subject.CreateEntry<Int32>("Resolution", 8);
        ChannelCount = m_Subject.CreateEntry<Int32>("ChannelCount", 1);
        Volume = m_Subject.CreateEntry<Size3D>("Volume", new Size3D());
        SeedingFilterParameterSet = m_Subject.CreateEntry<SeedingFilter.ParameterSet>("SeedingFilterParameterSet", new SeedingFilter.ParameterSet());
      }
    }
    #endregion

    #region Data Members
    private IObserver m_Observer = null;
    private SubjectNode m_Subject = null;
    private ModuleSeedingFilterSettings m_ModuleSeedingFilterSettings = null;

    /// <summary>
    /// Created once and reused: the seeding filter produces previews, and the threshold filter
    /// drives the live viewer display.
    /// </summary>
    private SeedingFilter m_SeedingFilter = null;
    private ThresholdFilter m_ThresholdFilter = null;
    private ProcessFilterProgressAdapter m_ProgressAdapter = null;

    #endregion

    #region Construction
    public ProcessControlSeeding()
    {
      Name = "ProcessControlSeeding";

      m_Subject = new SubjectNode();

      m_SeedingFilter = new SeedingFilter();
      m_ThresholdFilter = new ThresholdFilter();

      // One adapter serves the tool's whole life, since the seeding filter is never replaced.
      m_ProgressAdapter = new ProcessFilterProgressAdapter(m_SeedingFilter, m_Subject.Progress);

      m_Observer = SubjectManager.CreateObserver("ProcessControlSeeding");
      m_Observer.Register(m_Subject.SeedingFilterParameterSet);
      // The viewer's slice and crosshair are observed so that moving them in the viewer moves the
      // seeding point.
      m_Observer.Register(m_ViewerSubject.CurrentDimPositions);
      m_Observer.Register(m_ViewerSubject.CrosshairPosition);
      m_Observer.Register(ExpTreeSubjectNode.Instance.SelectedElementID);

      m_ModuleSeedingFilterSettings = new ModuleSeedingFilterSettings(m_Subject.SeedingFilterParameterSet, m_Subject.ChannelCount, m_Subject.Resolution, m_Subject.Volume);

      Initialize("ID_Process_Seeding", m_Subject, m_ModuleSeedingFilterSettings, Viewer.EViewerControlSingleFlags.eZoomEnabled | Viewer.EViewerControlSingleFlags.eOrthoSectioning, true, true);
      // Heard only from here on: the settings module sets its spin boxes while it is built,
      // before this tool has its viewer.
      m_Observer.UpdateEvent += OnUpdateObserver;

      // The live view shows the image through the threshold filter until a preview is created.
      m_Viewer.ExternalFilter = m_ThresholdFilter;

      DMImage image = DataManager.RetrieveImage(ExpTreeSubjectNode.Instance.SelectedElementID.Get());
      // The order of the && tests keeps GetImageDescription from running on a null image; only
      // images whose third dimension is z make the tool operational.
      this.Operational = image != null && VerifyCurrentlySelectedImage() && (image.GetImageDescription().GetDimDescription(2).DimID == EDimIdentifier.DimZ);

      // Fills the subject with defaults taken from the selected image before the first update.
      SwitchToImage(ExpTreeSubjectNode.Instance.SelectedElementID.Get());

      SubjectManager.Update(m_Observer);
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
      if (m_Subject != null)
      {
        m_Subject.Dispose();
        m_Subject = null;
      }
    }
    #endregion

    #region Call Handling

    protected override bool VerifyCurrentlySelectedImage()
    {
      // Requires three dimensions and one channel.
      return VerifyCurrentlySelectedImage(3/*dims*/, 1/*channel count*/);
    }

    protected override DMImage CreateTempResultImage()
    {
      // Detached so the preview appears without the threshold display; ResetTempResultImage
      // attaches it again.
      m_Viewer.ExternalFilter = null;

      m_SeedingFilter.Parameters = m_Subject.SeedingFilterParameterSet.Get();

      // Force our single channel image to be shown; we are inside a ProcessControl... so we should not care about
      // any (standard) ViewerControl on the right.
      m_ViewerSubject.ActiveChannels.Set(1u);
      m_ViewerSubject.ChannelCount.Set(1);

      SubjectManager.Update(m_Observer);

      // Hands the configured seeding filter to the base class overload, which produces the preview
      // image.
      return CreateTempResultImage(m_SeedingFilter);
    }

    protected override void ResetTempResultImage()
    {
      base.ResetTempResultImage();

      // Points the display back at the source image; the status increase is what marks the input
      // as changed.
      m_ViewerSubject.Display.InputImageID.Set(m_ViewerSubject.CurrentImageID.Get());
      m_ViewerSubject.Display.InputImageStatus.Set(m_ViewerSubject.Display.InputImageStatus.Get() + 1); // set up new input

      DMImage displayImage = DataManager.RetrieveImage(m_ViewerSubject.CurrentImageID.Get());
      if (displayImage != null)
      {
        // Restores the source image's channel count, which CreateTempResultImage forced to 1.
        m_ViewerSubject.ChannelCount.Set(displayImage.GetImageDescription().NumberOfChannels);
      }

      SubjectManager.Update();

      // Reattached last, after the viewer has been switched back to the source image.
      m_Viewer.ExternalFilter = m_ThresholdFilter;
    }

    protected override void Cancel()
    {
      m_SeedingFilter.StopExecution = true;
    }

    protected override void Reset()
    {
      // If the current image cannot be retrieved, the parameters fall back to plain defaults and
      // the threshold filter is left unchanged.
      SeedingFilter.ParameterSet parameters = new SeedingFilter.ParameterSet();

      DMImage image = DataManager.RetrieveImage(m_ViewerSubject.CurrentImageID.Get());
      if (image != null)
      {
        // set reasonnable default values
        int Resolution = (int)image.GetImageDescription().GetChannelDescription(0).Resolution;

        parameters.LowerThreshold = 0;
        // Full value range of the first channel: a resolution of 8 bits gives (1 << 8) - 1 = 255,
        // and 12 bits gives 4095.
        parameters.UpperThreshold = ((1 << Resolution) - 1);

        ThresholdFilter.ParameterSet thParameters = new ThresholdFilter.ParameterSet();
        // Keeps the existing number of per-channel thresholds and opens each one to the full
        // range, with Binary false.
        thParameters.ThresholdArray = new ThresholdFilter.Threshold[m_ThresholdFilter.Parameters.ThresholdArray.Length];
        for (int i = 0; i < m_ThresholdFilter.Parameters.ThresholdArray.Length; i++)
        {
          ThresholdFilter.Threshold threshold;
          threshold.Lower = 0;
          threshold.Upper = ((1 << Resolution) - 1);
          threshold.Binary = false;
          thParameters.ThresholdArray[i] = threshold;
        }
        m_ThresholdFilter.Parameters = thParameters;
      }

      m_Subject.SeedingFilterParameterSet.Set(parameters);

      SubjectManager.Update();
    }

    protected override void Apply()
    {
      Apply("ID_ImageSuffix_Seeding");
    }

    protected override bool IsLicenseValid()
    {
      uint LicenseID3D = 10030;
      uint LicenseXOR3D = 42;

      // The check passes only when LicenseHelper.Decrypt succeeds for the fixed ID and XOR values
      // and, with a hardware dongle, the decrypted bytes equal the source bytes one by one. Any
      // exception, including the ones thrown here, is traced and turns the result into false.
      try
      {
        CommonDataStructures.License.LicenseHelper LHelper = new CommonDataStructures.License.LicenseHelper();

        byte[] SourceAKC3DString = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
        byte[] Decrypted3DString = new byte[SourceAKC3DString.Length];
        Decrypted3DString.Initialize();


        byte[] EncryptedAKC62String = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
        // The buffer handed to Decrypt starts as a copy of the encrypted bytes and is later
        // compared with the source bytes.
        Array.Copy(EncryptedAKC62String, Decrypted3DString, EncryptedAKC62String.Length);

        if (!LHelper.Decrypt(LicenseID3D, LicenseXOR3D, Decrypted3DString, 0))
        {
          throw new Exception("No License for 3D");
        }
        if (CommonDataStructures.License.LMSLicense.IsHardwareDongle)
        {
          // check against the 3D SourceAKC safe guard string only if we connect to a dongle
          bool Result3D = (SourceAKC3DString.Length == Decrypted3DString.Length);
          for (int i = 0; i < SourceAKC3DString.Length && Result3D != false; i++)
          {
            Result3D = (SourceAKC3DString[i] == Decrypted3DString[i]);
            if (!Result3D)
              throw new Exception("Decrypted string is not same as source string!");
          }
        }
      }
      catch (Exception e)
      {
        DebugTracer Tracer = new DebugTracer();
        Tracer.Write(e);
        Tracer.Trace();
        return false;
      }

      return true;
    }
    #endregion

    #region Event Handling
    private void OnUpdateObserver(object sender, EventArgs e)
    {
      // An image switch reinitializes everything from the new image and drops any preview.
      if (m_Observer.HasEntryChanged(ExpTreeSubjectNode.Instance.SelectedElementID))
      {
        DMImage image = DataManager.RetrieveImage(ExpTreeSubjectNode.Instance.SelectedElementID.Get());
        this.Operational = VerifyCurrentlySelectedImage() && image != null && (image.GetImageDescription().GetDimDescription(2).DimID == EDimIdentifier.DimZ);
        SwitchToImage(ExpTreeSubjectNode.Instance.SelectedElementID.Get());
        ResetTempResultImage();
      }
      if (m_Observer.HasEntryChanged(m_Subject.SeedingFilterParameterSet))
      {
        // The first entry of the viewer's dimension positions is used as the z slice.
        int[] displayDims = m_ViewerSubject.CurrentDimPositions.Get();
        if (displayDims.Length > 0)
        {
          SeedingFilter.ParameterSet seedParameters = m_Subject.SeedingFilterParameterSet.Get();
          Point crossHairPosition = new Point(seedParameters.SeedingPoint.X, seedParameters.SeedingPoint.Y);
          m_ViewerSubject.CrosshairPosition.Set(crossHairPosition);
          displayDims[0] = seedParameters.SeedingPoint.Z;
          m_ViewerSubject.CurrentDimPositions.Set(displayDims);
          // Shows only the seeding channel as a bit mask: a channel index of 2 gives 1 << 2 = 4.
          m_ViewerSubject.ActiveChannels.Set((UInt32)(1 << seedParameters.ChannelIndex));
          SubjectManager.Update(m_Observer);

          ThresholdFilter.ParameterSet threshParams = m_ThresholdFilter.Parameters;
          // The threshold is copied only when the channel index lies within the array built for
          // the image's channels; otherwise the display thresholds stay as they were.
          if (seedParameters.ChannelIndex < threshParams.ThresholdArray.Length)
          {
            ThresholdFilter.Threshold threshold;
            threshold.Lower = seedParameters.LowerThreshold;
            threshold.Upper = seedParameters.UpperThreshold;
            threshold.Binary = false;
            threshParams.ThresholdArray[seedParameters.ChannelIndex] = threshold;
            m_ThresholdFilter.Parameters = threshParams;
          }
        }
        // The preview is discarded on every parameter change, even when the viewer positions were
        // not updated.
        ResetTempResultImage();
      }
      else if (m_Observer.HasEntryChanged(m_ViewerSubject.CurrentDimPositions) || m_Observer.HasEntryChanged(m_ViewerSubject.CrosshairPosition))
      {
        // Reached only when the parameters did not change in this pass, so positions just set from
        // the seeding point are not copied straight back into it.
        int[] displayDims = m_ViewerSubject.CurrentDimPositions.Get();
        if (displayDims.Length > 0)
        {
          SeedingFilter.ParameterSet seedParameters = m_Subject.SeedingFilterParameterSet.Get();
          Point crossHairPosition = m_ViewerSubject.CrosshairPosition.Get();
          // Crosshair X and Y and the current slice become the new seeding point, stored in the
          // observed parameter entry so that the parameter branch handles it on a later update.
          seedParameters.SeedingPoint.X = crossHairPosition.X;
          seedParameters.SeedingPoint.Y = crossHairPosition.Y;
          seedParameters.SeedingPoint.Z = displayDims[0];
          m_Subject.SeedingFilterParameterSet.Set(seedParameters);
        }
      }
    }

    private void SwitchToImage(int ImageID)
    {
      DMImage image = DataManager.RetrieveImage(ImageID, 2);
      if (image != null)
      {
        int Resolution = (int)image.GetImageDescription().GetChannelDescription(0).Resolution;
        int ChannelCount = image.GetImageDescription().NumberOfChannels;
        Size3D Volume = new Size3D();
        // For images with two or fewer dimensions, Volume keeps its default-constructed size and
        // the Volume entry is not updated.
        if (image.GetImageDescription().NumberOfDimensions > 2)
        {
          // get whole volume
          Volume.Width = (int)image.GetImageDescription().GetDimDescription(0).NumberOfElements;
          Volume.Height = (int)image.GetImageDescription().GetDimDescription(1).NumberOfElements;
          Volume.Depth = (int)image.GetImageDescription().GetDimDescription(2).NumberOfElements;
          m_Subject.Volume.Set(Volume);
        }

        // set reasonnable default values
        SeedingFilter.ParameterSet parameters = new SeedingFilter.ParameterSet();
        parameters.LowerThreshold = 0;
        parameters.UpperThreshold = ((1 << Resolution) - 1);
        // Centers the seed in the volume using integer division, so 512 x 512 x 41 gives (256,
        // 256, 20).
        parameters.SeedingPoint.X = Volume.Width / 2;
        parameters.SeedingPoint.Y = Volume.Height / 2;
        parameters.SeedingPoint.Z = Volume.Depth / 2;

        m_Subject.Resolution.Set(Resolution);
        m_Subject.ChannelCount.Set(ChannelCount);
        m_Subject.SeedingFilterParameterSet.Set(parameters);

        ThresholdFilter.ParameterSet thParameters = new ThresholdFilter.ParameterSet();
        // One full-range threshold per channel, so that any ChannelIndex below ChannelCount can be
        // updated later by OnUpdateObserver.
        thParameters.ThresholdArray = new ThresholdFilter.Threshold[ChannelCount];
        for (int i = 0; i < ChannelCount; i++)
        {
          ThresholdFilter.Threshold threshold;
          threshold.Lower = 0;
          threshold.Upper = ((1 << Resolution) - 1);
          threshold.Binary = false;
          thParameters.ThresholdArray[i] = threshold;
        }
        m_ThresholdFilter.Parameters = thParameters;
      }
    }
    #endregion

  }
}
