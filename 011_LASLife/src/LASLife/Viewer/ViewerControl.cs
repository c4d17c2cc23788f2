/*
 * Keeps a shared subject of viewer entries in step with the element selected by InputElementID, so
 * its sliders, dimension positions, frame rates and channel mask match the image on show.
 * SwitchCurrentElementTo turns a single image, or a collection's child images, into an ordered ID
 * sequence whose horizontal frame counts are laid end to end on one horizontal slider.
 * SwitchCurrentImageTo then fills in counts, labels, positions, rates and channels for the chosen
 * image. AssignDimensionsToSliders splits dimensions 2 and up between the vertical and horizontal
 * slider lists, and every count, label and index helper reads those lists, so it must run first
 * for the same image. OnUpdateValidator reacts to changes of registered entries, converting among
 * slider indices, per-dimension positions and a flat frame index so each stays consistent with the
 * other two.
 */
#define DEB_TRACE
#define DEB_AR

using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using LASLife.Viewer;
using SoftwarePatterns;

using ConfocalCore = TaldeVel;
using ImageConversion;
using CommonDataStructures;

using DMException = TaldeVel.DMException;

using VelmeTro.Drawing;
using LASAF;
using GUISubject;

namespace LASLife.Viewer
{
  /// <summary>
  /// The displayed state lives in the SubjectNode entries; the private lists and tables below only
  /// map the horizontal slider onto one or more images and their dimensions.
  /// </summary>
  public class ViewerControl : LMSBufferedUserControl
  {
    #region Construtor, Destructor

    /// <summary>
    /// Both dimension lists must exist before SwitchCurrentElementTo runs, because it calls
    /// AssignDimensionsToSliders, which clears them. The status helper must exist too, because that
    /// load ends by calling UpdateEntryList.
    /// </summary>
    public ViewerControl(SubjectNode ViewerControlSubject)
    {
      BackColor = Color.Black;
      this.Name = "ViewerControl";
      m_verticalDims = new List<ConfocalCore.EDimIdentifier>();
      m_horizontalDims = new List<ConfocalCore.EDimIdentifier>();
      this.m_ViewerControlSubject = ViewerControlSubject;
      this.m_ViewerControlValidator = SubjectManager.CreateValidator("ViewerControl");
      this.m_ViewerControlValidator.UpdateEvent += new ObserverUpdateHandler(this.OnUpdateValidator);
      // The validator reports changes of these seven entries to OnUpdateValidator; data status
      // entries of the shown images are tracked separately through m_StatusImagesChangedHelper
      // below.
      this.m_ViewerControlValidator.Register(this.m_ViewerControlSubject.InputElementID);
      this.m_ViewerControlValidator.Register(this.m_ViewerControlSubject.HorizontalFrames.Index);
      this.m_ViewerControlValidator.Register(this.m_ViewerControlSubject.VerticalFrames.Index);
      this.m_ViewerControlValidator.Register(this.m_ViewerControlSubject.CurrentDimPositions);
      this.m_ViewerControlValidator.Register(this.m_ViewerControlSubject.CurrentImageFrameIndex);
      this.m_ViewerControlValidator.Register(this.m_ViewerControlSubject.SplitRGBChannels);
      this.m_ViewerControlValidator.Register(this.m_ViewerControlSubject.AllowSplitRGBChannels);

      // The helper is built on the same validator, so status changes of watched images reach
      // OnUpdateValidator, where HasOneEntryChanged is asked whether to reload.
      this.m_StatusImagesChangedHelper = new SubjectEntryListHelper(m_ViewerControlValidator);

      int elementId = this.m_ViewerControlSubject.InputElementID.Get();
      // Loads the element named at construction time, so the subject reflects InputElementID
      // before any change event arrives.
      this.SwitchCurrentElementTo(elementId);
    }

    protected override void Dispose(bool disposing)
    {
      // The field is set to null after disposal, so a second Dispose call skips the unhooking and
      // does not dispose the validator twice.
      if (this.m_ViewerControlValidator != null)
      {
        this.m_ViewerControlValidator.UpdateEvent -= new ObserverUpdateHandler(this.OnUpdateValidator);
        this.m_ViewerControlValidator.Dispose();
        this.m_ViewerControlValidator = null;
      }

      base.Dispose(disposing);
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// When false, a non-image element is recorded as a single 0 in the image sequence instead of
    /// having its child images collected. The base load run by the constructor sees the field's
    /// default, false.
    /// </summary>
    public bool AllowParsingOfCollections
    {
      set 
      {
        m_bAllowParsingOfCollections = value;
      }
      get
      {
        return m_bAllowParsingOfCollections;
      }
    }

    /// <summary>
    /// Returns the index of the only set bit, or -1 when no bit or more than one bit is set. For
    /// example, 0x8 gives 3 and 0 gives -1; for 0x6, bit 1 stores 1, then bit 2 finds value above
    /// -1 and returns -1.
    /// </summary>
    public static int EvaluateBitMask(uint bitmask)
    {
      int value = -1;
      for (int bit = 0; bit < 32; bit++)
      {
        if ((bitmask & ((uint)1 << bit)) != 0)
        {
          if (value > -1)
          {
            return -1;
          }
          value = bit;
        }
      }
      return value;
    }

    /// <summary>
    /// Extracts all bits that are set to 1
    /// </summary>
    /// <param name="bitmask"></param>
    /// <returns>List of bit indizes. Returns and empty list if no bits are set to 1</returns>
    public static int[] ExtractBits(uint bitmask)
    {
      // Bits are tested from 0 upward, so indices come out ascending; for example, 0x5 gives {0,
      // 2}.
      ArrayList a = new ArrayList();

      for (int bit = 0; bit < 32; ++bit)
      {
        if ((bitmask & ((uint)1 << bit)) != 0)
        {
          a.Add(bit);
        }
      }

      return (int[])a.ToArray(typeof(int));
    }

    #endregion

    #region Protected Methods

    /// <summary>
    /// Element IDs of 0 or less clear the current image. A positive ID is looked up and turned into
    /// m_ImageIDSequence and m_HorizontalFrameCountCache, which then drive the horizontal slider
    /// through CheckSliders. A DMException is written to the debug trace and swallowed, so anything
    /// set before the throw stays as it was.
    /// </summary>
    virtual protected void SwitchCurrentElementTo(int elementID)
    {
      if (elementID > 0)
      {
        ConfocalCore.DMObject obj = null;

        try
        {
          obj = DataManager.Instance.Factory.GetElement(elementID);
          CommonDataStructures.DCNode node = obj != null ? CommonDataStructures.ExperimentManager.Instance.GetNode(obj.ElementID) : null;
          ArrayList DataStatusList = new ArrayList();
          // Both tables are cleared before rebuilding so IDs of the previously shown element never
          // mix with the new ones.
          m_ImageIDSequence.Clear();
          m_HorizontalFrameCountCache.Clear();

          if (obj != null)
          {
            // Collects the status entry of the element and of each accepted child; UpdateEntryList
            // at the end makes these the entries whose changes force a reload.
            DataStatusList.Add(node.DataStatus);
            int cFrames = 0;
            if (obj is ConfocalCore.DMImage)
            {
              ConfocalCore.DMImage img = (ConfocalCore.DMImage)obj;
              if (img.GetImageDescription().NumberOfDimensions >= 2)
              {
                // Must precede CalculateHorizontalFrameCount, which counts only dimensions found
                // in m_horizontalDims. Example: dimensions X, Y, Z of 10, T of 5; T is at index 3
                // and is time, so T goes vertical and Z horizontal, giving 10 frames.
                AssignDimensionsToSliders(img);
                m_ImageIDSequence.Add(obj.ElementID);
                int frames = (int)CalculateHorizontalFrameCount(img.GetImageDescription());
                m_HorizontalFrameCountCache[obj.ElementID] = frames;
                cFrames = frames;
              }
              else
              {
                // An image with fewer than two dimensions is recorded as ID 0, with no cache entry
                // and a frame count of 0.
                m_ImageIDSequence.Add(0);
              }
            }
            else
            {
              if (AllowParsingOfCollections == true)
              {
                foreach (CommonDataStructures.DCNode c in node.Children)
                {
                  // Only child nodes typed as images with at least two dimensions are kept; other
                  // children add neither an ID, frames nor a status entry.
                  if (c.Type == typeof(ConfocalCore.DMImage) && c.ImageDescription.NumberOfDimensions >= 2)
                  {
                    m_ImageIDSequence.Add(c.ElementID);
                    int frames = (int)CalculateHorizontalFrameCount(c.ImageDescription);
                    m_HorizontalFrameCountCache[c.ElementID] = frames;
                    // Frame counts add up along the sequence; children with 10 and 4 horizontal
                    // frames give a slider of 14, where frame 12 is local frame 2 of the second
                    // child.
                    cFrames += frames;
                    DataStatusList.Add(c.DataStatus);
                  }
                }
              }
              else
              {
                m_ImageIDSequence.Add(0);
              }
            }

            // The sequence is empty only when collection parsing found no qualifying child; the
            // slider entries are then left untouched.
            if (m_ImageIDSequence.Count > 0)
            {
              m_ViewerControlSubject.HorizontalFrames.Count.Set(cFrames);
              int horizontalFrameIndex = m_ViewerControlSubject.HorizontalFrames.Index.Get();
              // Pulls an index that lies past the new total back to the start; for example, index
              // 20 with 14 frames becomes 0.
              if (horizontalFrameIndex >= cFrames)
              {
                m_ViewerControlSubject.HorizontalFrames.Index.Set(0);
              }
              int elementId = m_ViewerControlSubject.CurrentImageID.Get();
              bool bNewImage = false;
              // An image shown before that was deleted meanwhile is not compared.
              if (DataManager.GetElementWithoutException(elementId) == null)
                m_PreviousImageDescr = null;
              // bNewImage ends true only when the image still held and the saved description agree
              // in dimension count and in size and ID of every dimension from 2 up. The current
              // image and slider positions are then kept, and CheckSliders below realigns them,
              // instead of restarting at the first image.
              if (m_PreviousImageDescr != null && m_CurrentImage.GetImageDescription().NumberOfDimensions == m_PreviousImageDescr.NumberOfDimensions)
              {
                bNewImage = true;
                // Dimensions 0 and 1 never take part in slider mapping anywhere in this class, so
                // comparison starts at index 2.
                for (int i = 2; bNewImage && i < m_CurrentImage.GetImageDescription().NumberOfDimensions; i++)
                {
                  bNewImage &= m_CurrentImage.GetImageDescription().GetDimDescription(i).NumberOfElements == m_PreviousImageDescr.GetDimDescription(i).NumberOfElements;
                  bNewImage &= m_CurrentImage.GetImageDescription().GetDimDescription(i).DimID == m_PreviousImageDescr.GetDimDescription(i).DimID;
                }
              }

              if (!bNewImage)
              {
                // Restarts at local frame 0 of the first image in the sequence.
                m_ViewerControlSubject.HorizontalFrames.Index.Set(0);
                SwitchCurrentImageTo((int)m_ImageIDSequence[0], 0);
              }
              // Aligns the shown image and its dimension positions with the horizontal index as it
              // now stands, possibly clamped above.
              CheckSliders();
            }
          }
          // Runs even when no object was found; the list then holds no entries to watch.
          m_StatusImagesChangedHelper.UpdateEntryList(DataStatusList);
        }
        catch (DMException e)
        {
          // The exception goes to the debug trace only; the caller sees no error, and the tables
          // may be left partly rebuilt.
          DebugTracer dbgTracer = new DebugTracer();
          dbgTracer.Write(e);
          dbgTracer.Trace();
        }
      }
      else
      {
        // The closed or deleted image is no longer compared with the next one.
        m_CurrentImage = null;
        m_PreviousImageDescr = null;
        // CurrentImageID 0 marks that no image is shown; slider counts, labels and channel entries
        // are not reset here.
        this.m_ViewerControlSubject.CurrentImageID.Set(0);
      }
    }
    virtual protected void SwitchCurrentImageTo(int imageID, int horizFrameIndex)
    {
      // False marks a switch that is not a step within a multi-image sequence, so an image of
      // unchanged layout keeps its slider state.
      SwitchCurrentImageTo(imageID, horizFrameIndex, false);
    }

    /// <summary>
    /// Loads the image, publishes its ID, compares its layout with the last saved description,
    /// saves a clone, and then picks one of three slider updates. The first is a full recompute
    /// from CurrentImageFrameIndex on a first call or when the scan flag is set; the second is a
    /// reset to vertical frame 0 when the layout differs or the switch is a sequence step; the
    /// third changes nothing. Frame rates and channels follow. A null image clears the channel and
    /// frame entries.
    /// </summary>
    virtual protected void SwitchCurrentImageTo(int imageID, int horizFrameIndex, bool bIsInSequence)
    {
      m_CurrentImage = DataManager.RetrieveImage(imageID);

      // Written before the null check, so the subject names the requested ID even when retrieval
      // yields no image.
      m_ViewerControlSubject.CurrentImageID.Set(imageID);
      if (m_CurrentImage != null)
      {
        bool bChangedDims = false;
        AssignDimensionsToSliders(m_CurrentImage);

        // bChangedDims ends true only when both layouts agree from dimension 2 up; false also
        // covers the case of no saved description.
        if (m_PreviousImageDescr != null && m_CurrentImage.GetImageDescription().NumberOfDimensions == m_PreviousImageDescr.NumberOfDimensions)
        {
          bChangedDims = true;
          for (int i = 2; bChangedDims && i < m_CurrentImage.GetImageDescription().NumberOfDimensions; i++)
          {
            bChangedDims &= m_CurrentImage.GetImageDescription().GetDimDescription(i).NumberOfElements == m_PreviousImageDescr.GetDimDescription(i).NumberOfElements;
            bChangedDims &= m_CurrentImage.GetImageDescription().GetDimDescription(i).DimID == m_PreviousImageDescr.GetDimDescription(i).DimID;
          }
        }

        // A clone is kept so the next switch compares against this layout as it was now.
        m_PreviousImageDescr = (TaldeVel.DMImageDescription)m_CurrentImage.GetImageDescription().Clone();

        // After this branch PreviousImageFrameIndex is 0, so only a new -1 or the scan flag brings
        // a later call back here.
        if (m_ViewerControlSubject.PreviousImageFrameIndex.Get() == -1                   // first data modified call
          || HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanUpdate.PreventViewerFrameNumberControl.Value)
        {
          m_ViewerControlSubject.VerticalFrames.Count.Set(CalculateVerticalFrameCount(m_CurrentImage.GetImageDescription()));
          m_ViewerControlSubject.HorizontalFrames.Count.Set((int)CalculateHorizontalFrameCount(m_CurrentImage.GetImageDescription()));
          m_ViewerControlSubject.VerticalFrames.Label.Set(DetermineVerticalTrackbarLabel(m_CurrentImage));
          m_ViewerControlSubject.HorizontalFrames.Label.Set(DetermineHorizontalTrackbarLabel(m_CurrentImage));
          // Order matters: counts first, then positions from the flat frame index, then both
          // slider indices derived from those positions, so all three agree.
          int[] NewDimArray = CalculateDimPositions(m_CurrentImage, m_ViewerControlSubject.CurrentImageFrameIndex.Get());
          m_ViewerControlSubject.CurrentDimPositions.Set(NewDimArray);
          m_ViewerControlSubject.VerticalFrames.Index.Set(CalculateVertIndex(m_CurrentImage, NewDimArray));
          m_ViewerControlSubject.HorizontalFrames.Index.Set(CalculateHorizIndex(m_CurrentImage, NewDimArray));
          m_ViewerControlSubject.PreviousImageFrameIndex.Set(0);
        }
        else if (!bChangedDims || bIsInSequence == true)
        {
          m_ViewerControlSubject.CurrentImageFrameIndex.Set(0);
          m_ViewerControlSubject.VerticalFrames.Count.Set(CalculateVerticalFrameCount(m_CurrentImage.GetImageDescription()));
          m_ViewerControlSubject.VerticalFrames.Index.Set(0);
          m_ViewerControlSubject.VerticalFrames.Label.Set(DetermineVerticalTrackbarLabel(m_CurrentImage));
          m_ViewerControlSubject.HorizontalFrames.Label.Set(DetermineHorizontalTrackbarLabel(m_CurrentImage));
          // horizFrameIndex is local to this image, and the vertical index read back is the 0 just
          // set.
          int[] NewDimArray = CalculateDimPositions(m_CurrentImage, horizFrameIndex, m_ViewerControlSubject.VerticalFrames.Index.Get());
          m_ViewerControlSubject.CurrentDimPositions.Set(NewDimArray);
        }

        // Five frames per second is used when the image has fewer than two timestamps.
        int dHorizFramesPerSecond = 5;
        int dVertFramesPerSecond = 5;
        // Retrieve the timestamps
        ImageProcessing.FrameFilter filter = new ImageProcessing.FrameFilter();
        filter.InputImage = this.m_CurrentImage;
        long frameCount = filter.GetFrameCount();
        // Max(1, …) keeps the divisor from becoming 0 when a slider has no frames.
        int hFrameCount = Math.Max(1, m_ViewerControlSubject.HorizontalFrames.Count.Get());
        int vFrameCount = Math.Max(1, m_ViewerControlSubject.VerticalFrames.Count.Get());
        ArrayList timeStampList = m_CurrentImage.GetTimeStampList();
        // Retrieve the timestamps
        if (timeStampList.Count > 1)
        {
          // Rate is frames over the time between first and last stamp times the slider's frame
          // count. For example, 1000 frames over 10 s with 4 horizontal frames gives 25.
          TimeSpan deltaTime = ((DateTime)timeStampList[timeStampList.Count - 1]).Subtract((DateTime)timeStampList[0]);
          // Set the framerate
          dHorizFramesPerSecond = (int)(frameCount / (deltaTime.TotalSeconds * hFrameCount));
          dVertFramesPerSecond = (int)(frameCount / (deltaTime.TotalSeconds * vFrameCount));
        }
        // Both rates are raised to at least 5 before being stored.
        m_ViewerControlSubject.VerticalFrames.FramesPerSecond.Set(Math.Max(5, dHorizFramesPerSecond));
        m_ViewerControlSubject.HorizontalFrames.FramesPerSecond.Set(Math.Max(5, dVertFramesPerSecond));

        int numChannels = m_CurrentImage.GetImageDescription().NumberOfChannels;
        int channelCount = m_ViewerControlSubject.ChannelCount.Get();

        m_ViewerControlSubject.IsRGBImage.Set(m_CurrentImage.GetImageDescription().IsRGBImage());
        if (m_CurrentImage.GetImageDescription().IsRGBImage())
        {
          // The colour buttons are shown only while the colours are split into channels.
          m_ViewerControlSubject.ShowChannelButtons.Set(m_ViewerControlSubject.SplitRGBChannels.Get());
          // 7 sets bits 0 to 2, so all three colour channels are active, matching ChannelCount 3.
          m_ViewerControlSubject.ActiveChannels.Set(7u);
          m_ViewerControlSubject.ChannelCount.Set(3);
        }
        else
        {
          m_ViewerControlSubject.ShowChannelButtons.Set(true);
          // The mask is rebuilt only when the channel count differs, so a channel selection
          // survives switching between images with the same count. Four channels give 0xF.
          if (numChannels != channelCount)
          {
            uint newMask = 0;
            for (int i = 0; i < numChannels; i++)
            {
              newMask |= (uint)1 << i;
            }
            m_ViewerControlSubject.ActiveChannels.Set(newMask);
            m_ViewerControlSubject.ChannelCount.Set(numChannels);
          }
        }

      }
      else
      {
        // Forgetting the description makes the next image count as a changed layout, so its
        // sliders are reset.
        m_PreviousImageDescr = null;
        m_ViewerControlSubject.ShowChannelButtons.Set(false);
        m_ViewerControlSubject.IsRGBImage.Set(false);
        m_ViewerControlSubject.CurrentImageID.Set(imageID);
        m_ViewerControlSubject.ActiveChannels.Set(0u);
        m_ViewerControlSubject.ChannelCount.Set(0);
        m_ViewerControlSubject.CurrentImageFrameIndex.Set(0);
        m_ViewerControlSubject.VerticalFrames.Count.Set(0);
        m_ViewerControlSubject.VerticalFrames.Index.Set(0);
        m_ViewerControlSubject.VerticalFrames.Label.Set("");
        m_ViewerControlSubject.HorizontalFrames.Label.Set("");
        int[] dummyArray = new int[0];
        // An empty array marks that there are no dimension positions.
        m_ViewerControlSubject.CurrentDimPositions.Set(dummyArray);
      }
    }

    #endregion 

    #region Private Methods

    //Looks for the ImageNode: returns the node if it holds an image with at least two dimensions and null otherwise 
    private CommonDataStructures.DCNode GetImageNode(int DCElementID)
    {
      CommonDataStructures.DCNode node = CommonDataStructures.ExperimentManager.Instance.GetNode(DCElementID);
      if (node == null)
      {
        return null;
      }
      if (node.ImageDescription == null)
      {
        return null;
      }
      else if (node.ImageDescription.NumberOfDimensions < 2)
      {
        return null;
      }
      else
      {
        return node;
      }
    }

    /// <summary>
    /// Multiplies the sizes of all dimensions listed in m_horizontalDims and returns 0 when none is
    /// listed; the first match seeds the product. For example, horizontal Z of 10 and a fourth
    /// dimension of 3 give 30. The lists must first have been assigned for this same image.
    /// </summary>
    public long CalculateHorizontalFrameCount(ConfocalCore.DMImageDescription Desc)
    {
      long lCountFrames = 0;

      for (int i = 2; i < Desc.NumberOfDimensions; ++i)
      {
        if (m_horizontalDims.Contains(Desc.GetDimDescription(i).DimID))
        {
          if (lCountFrames == 0)
          {
            lCountFrames = (long)Desc.GetDimDescription(i).NumberOfElements;
          }
          else
          {
            lCountFrames *= (long)Desc.GetDimDescription(i).NumberOfElements;
          }
        }
      }

      return lCountFrames;
    }

    /// <summary>
    /// Same product over m_verticalDims, truncated to int; since AssignDimensionsToSliders lists at
    /// most one vertical dimension, this is that dimension's size, or 0.
    /// </summary>
    public int CalculateVerticalFrameCount(ConfocalCore.DMImageDescription Desc)
    {
      long lCountFrames = 0;

      for (int i = 2; i < Desc.NumberOfDimensions; ++i)
      {
        if (m_verticalDims.Contains(Desc.GetDimDescription(i).DimID))
        {
          if (lCountFrames == 0)
          {
            lCountFrames = (long)Desc.GetDimDescription(i).NumberOfElements;
          }
          else
          {
            lCountFrames *= (long)Desc.GetDimDescription(i).NumberOfElements;
          }
        }
      }

      return (int)lCountFrames;
    }

    /// <summary>
    /// Joins the tags of the horizontal dimensions in ascending dimension order; an image without
    /// horizontal dimensions gives an empty label.
    /// </summary>
    public string DetermineHorizontalTrackbarLabel(ConfocalCore.IImage image)
    {
      string retVal = "";

      for (int i = 2; i < image.GetImageDescription().NumberOfDimensions; ++i)
      {
        if (m_horizontalDims.Contains(image.GetImageDescription().GetDimDescription(i).DimID))
        {
          retVal += image.GetImageDescription().GetDimDescription(i).DimensionTag;
        }
      }

      return retVal;
    }

    /// <summary>
    /// Same as the horizontal label but over m_verticalDims.
    /// </summary>
    public string DetermineVerticalTrackbarLabel(ConfocalCore.IImage image)
    {
      string retVal = "";

      for (int i = 2; i < image.GetImageDescription().NumberOfDimensions; ++i)
      {
        if (m_verticalDims.Contains(image.GetImageDescription().GetDimDescription(i).DimID))
        {
          retVal += image.GetImageDescription().GetDimDescription(i).DimensionTag;
        }
      }

      return retVal;
    }

    /// <summary>
    /// Two dimensions leave both lists empty. With three, dimension 2 goes vertical if it is time
    /// and horizontal otherwise. With more, time at index 3 goes vertical with index 2 horizontal,
    /// else index 2 goes vertical and index 3 horizontal; all from index 4 are horizontal. So at
    /// most one dimension is vertical. Example: X, Y, T, Z puts T vertical and Z horizontal.
    /// </summary>
    void AssignDimensionsToSliders(ConfocalCore.IImage image)
    {
      ConfocalCore.DMImageDescription desc = image.GetImageDescription();
      int numDims = desc.NumberOfDimensions;

      // The lists are shared by every helper, so they always describe the image passed to the
      // latest call.
      m_verticalDims.Clear();
      m_horizontalDims.Clear();

      if (numDims == 3)
      {
        ConfocalCore.EDimIdentifier dimId = desc.GetDimDescription(2).DimID;
        if (dimId == TaldeVel.EDimIdentifier.SO_DIM_TIME)
        {
          m_verticalDims.Add(dimId);
        }
        else
        {
          m_horizontalDims.Add(dimId);
        }
      }
      else if (numDims > 3)
      {
        ConfocalCore.EDimIdentifier dimId1 = desc.GetDimDescription(2).DimID;
        ConfocalCore.EDimIdentifier dimId2 = desc.GetDimDescription(3).DimID;

        if (dimId2 == TaldeVel.EDimIdentifier.SO_DIM_TIME)
        {
          m_verticalDims.Add(dimId2);
          m_horizontalDims.Add(dimId1);
        }
        else
        {
          m_verticalDims.Add(dimId1);
          m_horizontalDims.Add(dimId2);
        }

        for (int i = 4; i < numDims; ++i)
        {
          m_horizontalDims.Add(desc.GetDimDescription(i).DimID);
        }
      }
    }

    /// <summary>
    /// Vertical dimensions take vertIndex directly; horizontal ones split horizIndex as mixed
    /// radix, lowest dimension fastest. Example: Z of 10 at index 2, vertical T at 3, a size-3
    /// dimension at 4, horizIndex 23: Z gets 3, then (23-3)/10 = 2 is left and the last gets 2%3 =
    /// 2, giving {3, vertIndex, 2}. A null image gives an empty array.
    /// </summary>
    public int[] CalculateDimPositions(ConfocalCore.IImage image, int horizIndex, int vertIndex)
    {
      ArrayList ret = new ArrayList();

      if (image != null)
      {
        ConfocalCore.DMImageDescription desc = image.GetImageDescription();
        AssignDimensionsToSliders(image);
        int numDims = desc.NumberOfDimensions;

        for (int i = 2; i < numDims; ++i)
        {
          if (m_verticalDims.Contains(desc.GetDimDescription(i).DimID))
          {
            ret.Add(vertIndex);
          }
          else if (m_horizontalDims.Contains(desc.GetDimDescription(i).DimID))
          {
            int CurrentDimIndex = horizIndex % (int)desc.GetDimDescription(i).NumberOfElements;
            ret.Add(CurrentDimIndex);
            horizIndex -= CurrentDimIndex;
            horizIndex /= (int)desc.GetDimDescription(i).NumberOfElements;
          }
          else
          {
            // Thrown for a dimension that is in neither slider list after
            // AssignDimensionsToSliders.
            throw new Exception("something is wrong");
          }
        }
      }
      return (int[])ret.ToArray(typeof(int));
    }

    /// <summary>
    /// Splits a flat frame index with dimension 2 varying fastest. Example: sizes 10, 5, 3 and
    /// index 123 give a product of 150. Dividing by 50 yields 2 with 23 left, by 10 yields 2 with 3
    /// left, by 1 yields 3, so reversing gives {3, 2, 2}. Indices 0 to product minus one map to
    /// in-range positions. The call also reassigns the slider lists for this image, which later
    /// index helpers read.
    /// </summary>
    public int[] CalculateDimPositions(ConfocalCore.IImage image, int imageFrameIndex)
    {
      int[] ret = new int[0];
      if (image != null)
      {
        ConfocalCore.DMImageDescription desc = image.GetImageDescription();
        AssignDimensionsToSliders(image);
        int dimFactor = 1;

        for (int i = 2; i < desc.NumberOfDimensions; i++)
        {
          dimFactor *= (int)desc.GetDimDescription(i).NumberOfElements;
        }
        ArrayList dimList = new ArrayList();
        int accumulator = imageFrameIndex;
        for (int i = desc.NumberOfDimensions - 1; i >= 2; i--)
        {
          ConfocalCore.DMDimensionDescription descDim = desc.GetDimDescription(i);
          dimFactor /= (int)descDim.NumberOfElements;
          int idx = accumulator / dimFactor;
          dimList.Add(idx);
          accumulator -= idx * dimFactor;
        }
        dimList.Reverse();
        ret = (int[])dimList.ToArray(typeof(int));
      }
      return ret;
    }

    /// <summary>
    /// Inverse of the flat-index split: {3, 2, 2} with sizes 10, 5, 3 gives 3 + 2·10 + 2·50 = 123.
    /// A position array shorter than the dimension count throws IndexOutOfRange, which is traced,
    /// and 0 is returned.
    /// </summary>
    public int CalculateImageFrameIndex(ConfocalCore.IImage image, int[] dimPositions)
    {
      int imageFrameIndex = 0;
      int dimfactor = 1;
      try
      {
        if (image != null)
        {
          ConfocalCore.DMImageDescription desc = image.GetImageDescription();
          for (int i = 2; i < desc.NumberOfDimensions; i++)
          {
            imageFrameIndex += dimfactor * dimPositions[i - 2];
            dimfactor *= (int)desc.GetDimDescription(i).NumberOfElements;

          }
        }
        return imageFrameIndex;
      }
      catch (Exception e)
      {
        DebugTracer tracer = new DebugTracer();
        tracer.Write(e);
        tracer.Trace();
        return 0;
      }
    }

    /// <summary>
    /// Returns the position of the first dimension in m_verticalDims, or 0 for a null image or when
    /// none is vertical; it relies on the lists having been assigned for this image.
    /// </summary>
    public int CalculateVertIndex(ConfocalCore.IImage image, int[] dimPositions)
    {

      if (image == null)
      {
        return 0;
      }

      int numDims = image.GetImageDescription().NumberOfDimensions;
      for (int i = 2; i < numDims; ++i)
      {
        if (m_verticalDims.Contains(image.GetImageDescription().GetDimDescription(i).DimID))
        {
          return dimPositions[i - 2];
        }
      }

      return 0;
    }

    /// <summary>
    /// Global horizontal index: the cached frame counts of all images before this one in the
    /// sequence, plus the mixed-radix composition of its horizontal positions. An image missing
    /// from the sequence gets IndexOf -1, so it gets no offset. Example: {3, v, 2} with Z of 10
    /// gives 3 + 10·2 = 23, and a first image of 10 frames raises that to 33.
    /// </summary>
    public int CalculateHorizIndex(ConfocalCore.DMImage image, int[] dimPositions)
    {
      int horizontalFrameIndex = 0;

      if (image != null)
      {
        int posOfCurrentImageId = m_ImageIDSequence.IndexOf(image.GetElementID());
        for (int currentPos = 0; currentPos < posOfCurrentImageId; currentPos++)
        {
          horizontalFrameIndex += (int)m_HorizontalFrameCountCache[m_ImageIDSequence[currentPos]];
        }

        int dimfactor = 1;
        int numDims = image.GetImageDescription().NumberOfDimensions;
        // Stops at the end of dimPositions, so a shorter array simply leaves out the remaining
        // dimensions.
        for (int i = 2; i < numDims && i - 2 < dimPositions.Length; ++i)
        {
          if (m_horizontalDims.Contains(image.GetImageDescription().GetDimDescription(i).DimID))
          {
            horizontalFrameIndex += dimfactor * dimPositions[i - 2];
            dimfactor *= (int)image.GetImageDescription().GetDimDescription(i).NumberOfElements;
          }
        }

      }

      return horizontalFrameIndex;
    }

    /// <summary>
    /// With one image it makes that image current, then derives positions and the flat index from
    /// both slider indices. With several, it subtracts each image's cached frame count until the
    /// index falls inside one image. That image is switched to with its local index, or only its
    /// positions are recomputed if it is already shown. An index past the total changes nothing.
    /// </summary>
    private void CheckSliders()
    {
      int imageId = m_ViewerControlSubject.CurrentImageID.Get();
      if (m_ImageIDSequence.Count == 1) // only one Image
      {
        if (imageId != (int)m_ImageIDSequence[0])
        {
          SwitchCurrentImageTo((int)m_ImageIDSequence[0], 0, false);
        }
        int[] dimPositions = CalculateDimPositions(m_CurrentImage, m_ViewerControlSubject.HorizontalFrames.Index.Get(), m_ViewerControlSubject.VerticalFrames.Index.Get());
        m_ViewerControlSubject.CurrentDimPositions.Set(dimPositions);
        m_ViewerControlSubject.CurrentImageFrameIndex.Set(CalculateImageFrameIndex(m_CurrentImage, dimPositions));
      }
      else // more than one image
      {
        int frameCount = m_ViewerControlSubject.HorizontalFrames.Count.Get();
        int currentHorizontalFrameIndex = m_ViewerControlSubject.HorizontalFrames.Index.Get();
        bool bFound = true;
        // The loop ends once bFound is set to false after the matching image is handled.
        for (int cIndex = 0; cIndex < m_ImageIDSequence.Count && bFound != false; cIndex++)
        {
          int horizontalFrameCountPerImage = (int)m_HorizontalFrameCountCache[m_ImageIDSequence[cIndex]];
          if (currentHorizontalFrameIndex >= horizontalFrameCountPerImage)
          {
            // Example: counts 10 and 4 with index 12; the first image leaves 2, which lies inside
            // the second image.
            currentHorizontalFrameIndex -= horizontalFrameCountPerImage;
          }
          else
          {
            if (imageId != (int)m_ImageIDSequence[cIndex])
            {
              // Passing true forces the reset branch, so the vertical slider returns to 0 and
              // positions come from the local index.
              SwitchCurrentImageTo((int)m_ImageIDSequence[cIndex], currentHorizontalFrameIndex, true);
            }
            else
            {
              int[] dimPositions = CalculateDimPositions(m_CurrentImage, currentHorizontalFrameIndex, m_ViewerControlSubject.VerticalFrames.Index.Get());
              m_ViewerControlSubject.CurrentDimPositions.Set(dimPositions);
              m_ViewerControlSubject.CurrentImageFrameIndex.Set(CalculateImageFrameIndex(m_CurrentImage, dimPositions));
            }
            bFound = false;
          }
        }
      }
    }


    /// <summary>
    /// Calculates the framerate
    /// </summary>
    private void CalculateFps()
    {
      // Uses the same rate formula as SwitchCurrentImageTo, but with fewer than two timestamps
      // both rate entries are left unchanged rather than set to 5.
      if (m_CurrentImage == null)
      {
        return;
      }
      int dHorizFramesPerSecond = 5;
      int dVertFramesPerSecond = 5;
      int hFrameCount = Math.Max(1, this.m_ViewerControlSubject.HorizontalFrames.Count.Get());
      int vFrameCount = Math.Max(1, this.m_ViewerControlSubject.VerticalFrames.Count.Get());
      ArrayList timeStampList = this.m_CurrentImage.GetTimeStampList();

      if (timeStampList.Count > 1)
      {
        // Retrieve the timestamps
        ImageProcessing.FrameFilter filter = new ImageProcessing.FrameFilter();
        filter.InputImage = this.m_CurrentImage;
        long frameCount = filter.GetFrameCount();

        TimeSpan deltaTime = ((DateTime)timeStampList[timeStampList.Count - 1]).Subtract((DateTime)timeStampList[0]);
        // Set the framerate
        dHorizFramesPerSecond = (int)(frameCount / (deltaTime.TotalSeconds * hFrameCount));
        dVertFramesPerSecond = (int)(frameCount / (deltaTime.TotalSeconds * vFrameCount));

        this.m_ViewerControlSubject.VerticalFrames.FramesPerSecond.Set(Math.Max(5, dHorizFramesPerSecond));
        this.m_ViewerControlSubject.HorizontalFrames.FramesPerSecond.Set(Math.Max(5, dVertFramesPerSecond));
      }
    }

    #endregion

    #region Members

    private bool m_bAllowParsingOfCollections;
    /// <summary>
    /// Image whose description drives every helper; null when nothing is shown.
    /// </summary>
    protected ConfocalCore.DMImage m_CurrentImage;
    /// <summary>
    /// Layout saved at the last switch; null makes the next switch count as a changed layout.
    /// </summary>
    private ConfocalCore.DMImageDescription m_PreviousImageDescr;
    private SubjectNode m_ViewerControlSubject;
    private IValidator m_ViewerControlValidator;
    private SubjectEntryListHelper m_StatusImagesChangedHelper;
    /// <summary>
    /// Rewritten by each AssignDimensionsToSliders call; the vertical list holds at most one ID.
    /// </summary>
    private List<ConfocalCore.EDimIdentifier> m_verticalDims;
    private List<ConfocalCore.EDimIdentifier> m_horizontalDims;
    /// <summary>
    /// Ordered image IDs whose horizontal frames follow one another on the slider; 0 marks an
    /// element with no usable image.
    /// </summary>
    private ArrayList m_ImageIDSequence = new ArrayList();
    /// <summary>
    /// Maps image ID to its horizontal frame count as boxed int, filled together with the sequence
    /// and read by CheckSliders and CalculateHorizIndex.
    /// </summary>
    private Hashtable m_HorizontalFrameCountCache = new Hashtable();

    /// <summary>
    /// Contains the list of Member Variables
    /// </summary>
    public class SubjectNode : SoftwarePatterns.SubjectNode
    {
      /// <summary>
      /// Each navigator holds the Count, Index, Label and FramesPerSecond entries of one slider,
      /// which this control writes.
      /// </summary>
      public ViewerFrameNavigator.SubjectNode HorizontalFrames = new ViewerFrameNavigator.SubjectNode();
      public ViewerFrameNavigator.SubjectNode VerticalFrames = new ViewerFrameNavigator.SubjectNode();
      public ViewerButtonsROI.SubjectNode RoiButtons = new ViewerButtonsROI.SubjectNode();
      public ViewerButtonsZoom.SubjectNode Zoom = new ViewerButtonsZoom.SubjectNode();

      /// <summary>
      /// Changing this entry makes OnUpdateValidator reload through SwitchCurrentElementTo.
      /// </summary>
      public ITSubjectEntry<int> InputElementID;
      public ITSubjectEntry<int> PreviousInputElementID;       // Workaround for MDI/Expiring Images
      public ITSubjectEntry<int> CurrentImageID;               // Edited by the ViewerControl
      public ITSubjectEntry<int> CurrentImageFrameIndex;
      /// <summary>
      /// -1 requests the full recompute on the next image switch; the control writes 0 afterwards.
      /// </summary>
      public ITSubjectEntry<int> PreviousImageFrameIndex;
      /// <summary>
      /// One position per dimension from index 2 upward, in dimension order; empty when no image is
      /// shown.
      /// </summary>
      public ITSubjectEntry<int[]> CurrentDimPositions;
      public ITSubjectEntry<ulong> CurrentROISetID;            // Edited by the ViewerControl
      public ITSubjectEntry<ulong> CurrentBGROISetID;          // Edited by the ViewerControl
      public ITSubjectEntry<double> ROIZoomFactorLiveScan;
      public ITSubjectEntry<ActiveROISetInfo[]> ActiveROISets; // Edited by the ViewerControl
      /// <summary>
      /// Bit i set means channel i is active.
      /// </summary>
      public ITSubjectEntry<uint> ActiveChannels;              // Edited by the ViewerControl
      public ITSubjectEntry<int> ChannelCount;                 // Edited by the ViewerControl
      public ITSubjectEntry<bool> Overlay;                     // Edited by the ViewerControl
      public ITSubjectEntry<bool> MaxProjection;               // Edited by the ViewerControl
      public ITSubjectEntry<bool> MaxProjectionButtonEnabled;  // Edited by the ViewerControl
      public ITSubjectEntry<bool> OrthoSectioning;             // Edited by the ViewerControl
      public ITSubjectEntry<bool> ShowChannelButtons;          // Edited by the ViewerControl
      public ITSubjectEntry<bool> IsRGBImage;                  // Edited by the ViewerControl
      public ITSubjectEntry<bool> SplitRGBChannels;            // Colours of an RGB image chosen one by one
      public ITSubjectEntry<bool> AllowSplitRGBChannels;       // False holds SplitRGBChannels off
      public ITSubjectEntry<int> MeasurementArea;
      public ITSubjectEntry<Point> CrosshairPosition;
      public ITSubjectEntry<double> OrthoRatio;

      /// <summary>
      /// Offset for live data images. Live data mirror the images acquired
      /// by the setup page, but they start from channel index 0.
      /// For example, if models in the setup page are active, channel 
      /// indices may be 5 and 6. Live data images show channel 0 and 1 then.
      /// This offset than is 5 for live data.
      /// </summary>
      public ITSubjectEntry<uint> LiveAcquisitionChannelOffset;

      #region Constructors

      //
      // Constructor
      // 
      public SubjectNode()
        : base("ViewerControl.SubjectNode")
      {
        // Both constructors share InitializeEntries, so every entry exists before any reader uses
        // it.
        InitializeEntries();
      }

      //
      // Constructor
      // 
      public SubjectNode(string Name)
        : base(Name)
      {
        InitializeEntries();
      }

      // Initialize Entries 
      private void InitializeEntries()
      {
        InputElementID = m_Subject.CreateEntryWithLogFileTrace<int>("InputElementID", 0);
        PreviousInputElementID = m_Subject.CreateEntry<int>("PreviousInputElementID", 0);
        CurrentImageID = m_Subject.CreateEntryWithLogFileTrace<int>("CurrentImageID", 0);
        CurrentImageFrameIndex = m_Subject.CreateEntry<int>("CurrentImageFrameIndex", 0);
        PreviousImageFrameIndex = m_Subject.CreateEntry<int>("PreviousImageFrameIndex", 0);
        CurrentDimPositions = m_Subject.CreateEntry<int[]>("CurrentDimPositions", new int[1] { 0 });
        CurrentROISetID = m_Subject.CreateEntry<ulong>("CurrentROISetID", 0);
        CurrentBGROISetID = m_Subject.CreateEntry<ulong>("CurrentBGROISetID", 0);
        ROIZoomFactorLiveScan = m_Subject.CreateEntry<double>("ROIZoomFactorLiveScan", 1.0);
        ActiveROISets = m_Subject.CreateEntry<ActiveROISetInfo[]>("ActiveROISets", new ActiveROISetInfo[0]);
        ActiveChannels = m_Subject.CreateEntry<uint>("ActiveChannels", 0);
        ChannelCount = m_Subject.CreateEntry<int>("ChannelCount", 0);
        Overlay = m_Subject.CreateEntryWithLogFileTrace<bool>("Overlay", false);
        OrthoSectioning = m_Subject.CreateEntry<bool>("OrthoSectioning", false);
        MaxProjection = m_Subject.CreateEntry<bool>("MaxProjection", false);
        MaxProjectionButtonEnabled = m_Subject.CreateEntry<bool>("MaxProjectionButtonEnabled", false);
        ShowChannelButtons = m_Subject.CreateEntry<bool>("ShowChannelButtons", true);
        IsRGBImage = m_Subject.CreateEntry<bool>("IsRGBImage", false);
        SplitRGBChannels = m_Subject.CreateEntry<bool>("SplitRGBChannels", false);
        AllowSplitRGBChannels = m_Subject.CreateEntry<bool>("AllowSplitRGBChannels", true);
        MeasurementArea = m_Subject.CreateEntry<int>("MeasurementArea", 10);
        CrosshairPosition = m_Subject.CreateEntry("CrosshairPosition", new Point(0, 0));
        OrthoRatio = m_Subject.CreateEntry("OrthoRatio", 1.0);
        LiveAcquisitionChannelOffset = m_Subject.CreateEntry("LiveAcquisitionChannelOffset", 0u);
      }

      #endregion
    }
    #endregion Members

    #region Event Handler

    /// <summary>
    /// ObserverUpdateCallback implementation for UpdateValidator
    /// </summary>
    private void OnUpdateValidator(object sender, EventArgs e)
    {
      // Slider moves are handled first; when one changed, a simultaneous CurrentImageFrameIndex
      // change is not converted back into positions.
      if (this.m_ViewerControlValidator.HasEntryChanged(this.m_ViewerControlSubject.HorizontalFrames.Index) ||
        this.m_ViewerControlValidator.HasEntryChanged(this.m_ViewerControlSubject.VerticalFrames.Index))
      {
        CheckSliders();
      }
      else if (this.m_ViewerControlValidator.HasEntryChanged(this.m_ViewerControlSubject.CurrentImageFrameIndex))
      {
        // Flat index goes to positions, then to both slider indices; with no current image the
        // positions are empty and both indices 0.
        int[] newDimPositions = CalculateDimPositions(m_CurrentImage, this.m_ViewerControlSubject.CurrentImageFrameIndex.Get());
        this.m_ViewerControlSubject.CurrentDimPositions.Set(newDimPositions);
        this.m_ViewerControlSubject.HorizontalFrames.Index.Set(CalculateHorizIndex(m_CurrentImage, newDimPositions));
        this.m_ViewerControlSubject.VerticalFrames.Index.Set(CalculateVertIndex(m_CurrentImage, newDimPositions));
      }
      bool bReload = false;
      // Reloads the element when its ID changed or when any watched data status changed.
      if (this.m_ViewerControlValidator.HasEntryChanged(this.m_ViewerControlSubject.InputElementID))
      {
        bReload = true;
      }
      else
      {
        bReload  = m_StatusImagesChangedHelper.HasOneEntryChanged();
      }
      if (bReload == true)
      {
        int elementId = m_ViewerControlSubject.InputElementID.Get();
        this.SwitchCurrentElementTo(elementId);
      }
      if (this.m_ViewerControlValidator.HasEntryChanged(this.m_ViewerControlSubject.SplitRGBChannels) ||
        this.m_ViewerControlValidator.HasEntryChanged(this.m_ViewerControlSubject.AllowSplitRGBChannels))
      {
        // A tool that does not allow splitting keeps the colours of an RGB image together.
        if (!this.m_ViewerControlSubject.AllowSplitRGBChannels.Get() && this.m_ViewerControlSubject.SplitRGBChannels.Get())
        {
          this.m_ViewerControlSubject.SplitRGBChannels.Set(false);
        }
        if (this.m_ViewerControlSubject.IsRGBImage.Get())
        {
          // For RGB images the channel buttons follow the split setting; other images keep the
          // buttons set by SwitchCurrentImageTo.
          this.m_ViewerControlSubject.ShowChannelButtons.Set(this.m_ViewerControlSubject.SplitRGBChannels.Get());
        }
      }
      if (this.m_ViewerControlValidator.HasEntryChanged(this.m_ViewerControlSubject.CurrentDimPositions))
      {
        int[] newDimPositions = this.m_ViewerControlSubject.CurrentDimPositions.Get();
        // Positions are applied only when there is one per dimension from index 2, so an array
        // meant for another image is ignored.
        if (m_CurrentImage != null && (m_CurrentImage.GetImageDescription().NumberOfDimensions - 2 == newDimPositions.Length))
        {
          this.m_ViewerControlSubject.CurrentImageFrameIndex.Set(CalculateImageFrameIndex(m_CurrentImage, newDimPositions));
          this.m_ViewerControlSubject.HorizontalFrames.Index.Set(CalculateHorizIndex(m_CurrentImage, newDimPositions));
          this.m_ViewerControlSubject.VerticalFrames.Index.Set(CalculateVertIndex(m_CurrentImage, newDimPositions));
        }
      }
    }



    #endregion
  }
  // class ViewerControl
}
