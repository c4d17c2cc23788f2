using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using RALVONODataContainer;

namespace TaldeVel
{
  /// <summary>
  /// How events are drawn into a high resolution image.
  /// </summary>
  public enum EDrawMode
  {
    /// <summary> Each event adds one to the pixel it falls into. </summary>
    DM_HISTOGRAM_MODE = 0,
    /// <summary> Each event adds a Gaussian spot (sigma one pixel) as high as its intensity. </summary>
    DM_GAUSS_MODE = 1,
    /// <summary> Each event adds a Gaussian spot of volume one; the image is then scaled to the full range. </summary>
    DM_NORMALIZED_GAUSS_MODE = 2
  }

  /// <summary>
  /// Describes an event list: the number of events and the image they were found in.
  /// </summary>
  public class DMGISTEventListDescription
  {
    /// <summary> Number of events in the list. </summary>
    public UInt64 NumberOfEvents;

    /// <summary> The image the events were found in. </summary>
    public int    SourceImageID;

    /// <summary> Width and height of the source image's frames in pixels. </summary>
    public UInt64 ImageWidth, ImageHeight;

    /// <summary> Size of a source pixel in nanometres. </summary>
    public double PixelSize;

    /// <summary> Number of frames of the source image. </summary>
    public UInt64 NumberOfFrames;

    /// <summary> Number of channels of the source image the events were found in. </summary>
    public int    NumberOfChannels;

    /// <summary>
    /// Empties the description's event count, so a list made from it starts empty and is filled by
    /// merging.
    /// </summary>
    public void resetForMerging()
    {
      NumberOfEvents = 0;
    }
  }

  /// <summary>
  /// A list of single molecule events found in an image. The memory holds one record per event:
  /// four doubles, frame, x and y (in source pixels) and intensity.
  /// </summary>
  public class DMGISTEventList : DMObject
  {
    /// <summary> The XML tag name of event lists. </summary>
    internal const string XMLTagName = "GISTEventList";

    /// <summary> Doubles per event, and bytes per event. </summary>
    private const int EventValues = 4, EventSize = EventValues * sizeof(double);

    /// <summary>
    /// Constructor
    /// </summary>
    public DMGISTEventList(CPPDCObjectRef pElementRef) : base(pElementRef)
    {
    }

    #region Creation
    /// <summary>
    /// Creates an empty event list below an image, described by the image's frame size, pixel
    /// size and frame count.
    /// </summary>
    /// <exception cref="DMException">The element is no image</exception>
    public static DMGISTEventList CreateNewGISTEventList(int ImageID)
    {
      DMImage Image = DataContainerClient.Instance().GetFactory().GetElement(ImageID) as DMImage;
      if (Image == null)
        throw new DMException(DCError.DC_ERR_WRONG_TYPE);
      DMImageDescription ImageDesc = Image.GetImageDescription();
      DMGISTEventListDescription Desc = new DMGISTEventListDescription();
      Desc.SourceImageID  = ImageID;
      Desc.NumberOfFrames = 1;
      Desc.NumberOfChannels = ImageDesc.NumberOfChannels;
      for (int i = 0; i < ImageDesc.NumberOfDimensions; ++i)
      {
        DMDimensionDescription Dim = ImageDesc.GetDimDescription(i);
        if (i == 0)
        {
          Desc.ImageWidth = Dim.NumberOfElements;
          Desc.PixelSize  = (Dim.GetPhysicalValueOfElement(1) - Dim.GetPhysicalValueOfElement(0)) * ((Dim.Unit == "m") ? 1e9 : 1.0);
        }
        else if (i == 1)
          Desc.ImageHeight = Dim.NumberOfElements;
        else
          Desc.NumberOfFrames *= Math.Max(Dim.NumberOfElements, 1UL);
      }
      return CreateNewGISTEventList(getNewEventListBaseName(Image, Image.GetName() + "_Events"), "", Desc, 0, ImageID);
    }

    /// <summary>
    /// Creates an event list with MemorySize bytes of zeroed memory; the description's event count
    /// tells how many of the records are events.
    /// </summary>
    /// <param name="ParentID">The parent; 0 leaves the list outside the tree</param>
    public static DMGISTEventList CreateNewGISTEventList(string Name, string Comment, DMGISTEventListDescription Desc, UInt64 MemorySize, int ParentID)
    {
      DMGISTEventList Ret = new DMGISTEventList(DMObjectFactory.CreateElement(XMLTagName, Name, Comment, ParentID,
        EDMObjectChildTypeTest.eDMCTTNoChildren, ""));
      unsafe
      {
        DMException.Check(Ret.Element->AllocateMemory(Math.Max(MemorySize, Desc.NumberOfEvents * EventSize)));
      }
      Ret.SetDescription(Desc);
      return Ret;
    }

    /// <summary>
    /// Creates a filtered copy of an event list next to it. Events outside the frame ranges or
    /// intensity ranges (ArrayLists of double pairs, from and to) are dropped. The rest are joined
    /// into particles: an event belongs to the particle whose last event lies within
    /// MaxEventToParticleDistance (pixels) and at most MaxDarkFrames frames before it. With
    /// bDiscardEvents, particles seen in more than MaxNumberOfAppearances frames are dropped; with
    /// bMergeSubEvents, each particle becomes one event at its mean place, with its first frame and
    /// its summed intensity.
    /// </summary>
    public static DMGISTEventList CreateNewFilteredGISTEventListFromGISTEventList(string Name, DMGISTEventList Source,
      ArrayList FrameRanges, ArrayList IntensityRanges, double MaxEventToParticleDistance, int MaxNumberOfAppearances,
      int MaxDarkFrames, bool bMergeSubEvents, bool bDiscardEvents)
    {
      List<double[]> Kept = new List<double[]>();
      foreach (double[] Event in Source.GetGISTEvents())
      {
        if (InRanges(FrameRanges, Event[0]) && InRanges(IntensityRanges, Event[3]))
          Kept.Add(Event);
      }
      Kept.Sort(delegate(double[] a, double[] b) { return a[0].CompareTo(b[0]); });
      List<List<double[]>> Particles = new List<List<double[]>>();
      foreach (double[] Event in Kept)
      {
        List<double[]> Match = null;
        foreach (List<double[]> Particle in Particles)
        {
          double[] Last = Particle[Particle.Count - 1];
          double Gap = Event[0] - Last[0];
          if (Gap > 0 && Gap <= MaxDarkFrames + 1 &&
              Math.Sqrt((Event[1] - Last[1]) * (Event[1] - Last[1]) + (Event[2] - Last[2]) * (Event[2] - Last[2])) <= MaxEventToParticleDistance)
          {
            Match = Particle;
            break;
          }
        }
        if (Match == null)
        {
          Match = new List<double[]>();
          Particles.Add(Match);
        }
        Match.Add(Event);
      }
      List<double[]> Result = new List<double[]>();
      foreach (List<double[]> Particle in Particles)
      {
        if (bDiscardEvents && Particle.Count > MaxNumberOfAppearances)
          continue;
        if (!bMergeSubEvents)
        {
          Result.AddRange(Particle);
          continue;
        }
        double[] Merged = { Particle[0][0], 0, 0, 0 };
        foreach (double[] Event in Particle)
        {
          Merged[1] += Event[1] / Particle.Count;
          Merged[2] += Event[2] / Particle.Count;
          Merged[3] += Event[3];
        }
        Result.Add(Merged);
      }
      Result.Sort(delegate(double[] a, double[] b) { return a[0].CompareTo(b[0]); });
      DMGISTEventListDescription Desc = Source.GetGISTEventListDescription();
      DMObject Parent = Source.GetParentElement();
      DMGISTEventList Ret = CreateNewGISTEventList(Name, "", Desc, 0, (Parent == null) ? 0 : Parent.GetElementID());
      Ret.WriteEvents(Result);
      return Ret;
    }

    /// <summary>
    /// Returns BaseName when no child of Parent has this name, otherwise BaseName_1, BaseName_2,
    /// ... the first that is free.
    /// </summary>
    public static string getNewEventListBaseName(DMObject Parent, string BaseName)
    {
      if (Parent == null)
        return BaseName;
      ArrayList Names = new ArrayList();
      foreach (DMObjectChildInfo Info in Parent.GetChildrenInfo())
        Names.Add(Info.Name);
      string Ret = BaseName;
      for (int i = 1; Names.Contains(Ret); ++i)
        Ret = BaseName + "_" + i.ToString(CultureInfo.InvariantCulture);
      return Ret;
    }
    #endregion

    #region Description and memory
    /// <summary>
    /// Returns the list's description
    /// </summary>
    public DMGISTEventListDescription GetGISTEventListDescription()
    {
      DMGISTEventListDescription Ret = new DMGISTEventListDescription();
      Ret.NumberOfEvents = UInt64.Parse(GetValue("NumberOfEvents", "0"), CultureInfo.InvariantCulture);
      Ret.SourceImageID  = int.Parse(GetValue("SourceImageID", "0"), CultureInfo.InvariantCulture);
      Ret.ImageWidth     = UInt64.Parse(GetValue("ImageWidth", "0"), CultureInfo.InvariantCulture);
      Ret.ImageHeight    = UInt64.Parse(GetValue("ImageHeight", "0"), CultureInfo.InvariantCulture);
      Ret.PixelSize      = double.Parse(GetValue("PixelSize", "0"), CultureInfo.InvariantCulture);
      Ret.NumberOfFrames = UInt64.Parse(GetValue("NumberOfFrames", "0"), CultureInfo.InvariantCulture);
      Ret.NumberOfChannels = int.Parse(GetValue("NumberOfChannels", "0"), CultureInfo.InvariantCulture);
      return Ret;
    }

    /// <summary>
    /// Returns the size of the list's memory in bytes
    /// </summary>
    public UInt64 GetMemorySize()
    {
      unsafe
      {
        UInt64 Size;
        DMException.Check(Element->GetMemorySize(&Size));
        return Size;
      }
    }

    /// <summary>
    /// Tests whether the events of Other come from frames of the same size and pixel size
    /// </summary>
    public bool isMergeable(DMGISTEventList Other)
    {
      DMGISTEventListDescription Mine = GetGISTEventListDescription(), Its = Other.GetGISTEventListDescription();
      return (Mine.ImageWidth == Its.ImageWidth) && (Mine.ImageHeight == Its.ImageHeight) && (Mine.PixelSize == Its.PixelSize);
    }

    /// <summary>
    /// Appends the events of Other to this list
    /// </summary>
    public void Merge(DMGISTEventList Other)
    {
      List<double[]> Events = GetGISTEvents();
      Events.AddRange(Other.GetGISTEvents());
      WriteEvents(Events);
      DMGISTEventListDescription Mine = GetGISTEventListDescription(), Its = Other.GetGISTEventListDescription();
      if (Its.NumberOfFrames > Mine.NumberOfFrames)
        SetValue("NumberOfFrames", Its.NumberOfFrames.ToString(CultureInfo.InvariantCulture));
    }
    #endregion

    #region Analysis and drawing
    /// <summary>
    /// Returns x and y (source pixels) of each event of the frame, one pair after the other
    /// </summary>
    public List<double> GetAnalyseGISTEvents(UInt64 Frame)
    {
      List<double> Ret = new List<double>();
      foreach (double[] Event in GetGISTEvents())
      {
        if (Event[0] == Frame)
        {
          Ret.Add(Event[1]);
          Ret.Add(Event[2]);
        }
      }
      return Ret;
    }

    /// <summary>
    /// Returns the name for a new high resolution image of this list, free among its siblings
    /// </summary>
    public string GetNewHighresImageName()
    {
      return getNewEventListBaseName(GetParentElement(), GetName() + "_HighRes");
    }

    /// <summary>
    /// Describes a high resolution image of the source frame with pixels of PixelSize nanometres:
    /// x and y, one 16 bit channel.
    /// </summary>
    public DMImageDescription CalculateHightresImageDesc(double PixelSize)
    {
      DMGISTEventListDescription Desc = GetGISTEventListDescription();
      double Factor = (PixelSize > 0 && Desc.PixelSize > 0) ? Desc.PixelSize / PixelSize : 1.0;
      UInt64 Width  = Math.Max(1UL, (UInt64)Math.Ceiling(Desc.ImageWidth * Factor));
      UInt64 Height = Math.Max(1UL, (UInt64)Math.Ceiling(Desc.ImageHeight * Factor));
      DMImageDescription Ret = new DMImageDescription();
      EDimIdentifier[] IDs = { EDimIdentifier.eDim_x, EDimIdentifier.eDim_y };
      UInt64[] Counts = { Width, Height }, Strides = { 2, 2 * Width };
      for (int i = 0; i < 2; ++i)
      {
        DMDimensionDescription Dim = new DMDimensionDescription();
        Dim.DimID            = IDs[i];
        Dim.NumberOfElements = Counts[i];
        Dim.Origin           = 0;
        Dim.Length           = (Counts[i] - 1) * PixelSize * 1e-9;
        Dim.Unit             = "m";
        Dim.MemoryIncrement  = new DMMemoryIncrement(Strides[i], 0);
        Ret.AddDimDescription(Dim, true);
      }
      DMChannelDescription Chan   = new DMChannelDescription();
      Chan.DataType               = EDataType.eInteger;
      Chan.ChannelTag             = EChannelTag.eChan_void;
      Chan.Resolution             = 16;
      Chan.NameOfMeasuredQuantity = "Events";
      Chan.Min                    = 0;
      Chan.Max                    = 65535;
      Chan.Unit                   = "";
      Chan.LUTName                = "Gray";
      Chan.MemoryOffset           = new DMMemoryIncrement(0, 0);
      Ret.AddChannelDescription(Chan, true);
      return Ret;
    }

    /// <summary>
    /// Draws the events of frames FirstFrame to LastFrame into a high resolution image made from
    /// CalculateHightresImageDesc; values above 65535 are cut.
    /// </summary>
    /// <returns>False when the image is not a 16 bit single channel image</returns>
    public bool DrawHighresImage(DMImage Target, UInt64 FirstFrame, UInt64 LastFrame, EDrawMode Mode)
    {
      DMImageDescription TargetDesc = Target.GetImageDescription();
      if (TargetDesc.NumberOfDimensions < 2 || TargetDesc.NumberOfChannels != 1 || TargetDesc.GetChannelDescription(0).Resolution != 16)
        return false;
      DMGISTEventListDescription Desc = GetGISTEventListDescription();
      int Width  = (int)TargetDesc.GetDimDescription(0).NumberOfElements;
      int Height = (int)TargetDesc.GetDimDescription(1).NumberOfElements;
      double Fx = (Desc.ImageWidth > 0) ? (double)Width / Desc.ImageWidth : 1.0;
      double Fy = (Desc.ImageHeight > 0) ? (double)Height / Desc.ImageHeight : 1.0;
      double[] Sum = new double[Width * Height];
      foreach (double[] Event in GetGISTEvents())
      {
        if (Event[0] < FirstFrame || Event[0] > LastFrame)
          continue;
        double Px = Event[1] * Fx, Py = Event[2] * Fy;
        if (Mode == EDrawMode.DM_HISTOGRAM_MODE)
        {
          if (Px >= 0 && Py >= 0 && Px < Width && Py < Height)
            Sum[(int)Py * Width + (int)Px] += 1;
          continue;
        }
        double Height0 = (Mode == EDrawMode.DM_GAUSS_MODE) ? Event[3] : 1.0 / (2 * Math.PI);
        for (int y = Math.Max(0, (int)Py - 3); y <= Math.Min(Height - 1, (int)Py + 3); ++y)
          for (int x = Math.Max(0, (int)Px - 3); x <= Math.Min(Width - 1, (int)Px + 3); ++x)
          {
            double dx = x + 0.5 - Px, dy = y + 0.5 - Py;
            Sum[y * Width + x] += Height0 * Math.Exp(-(dx * dx + dy * dy) / 2);
          }
      }
      double Scale = 1.0;
      if (Mode == EDrawMode.DM_NORMALIZED_GAUSS_MODE)
      {
        double Max = 0;
        foreach (double Value in Sum)
          Max = Math.Max(Max, Value);
        Scale = (Max > 0) ? 65535.0 / Max : 1.0;
      }
      UInt64 IncX = TargetDesc.GetDimDescription(0).MemoryIncrement.BytesInc;
      UInt64 IncY = TargetDesc.GetDimDescription(1).MemoryIncrement.BytesInc;
      UInt64 Offset = TargetDesc.GetChannelDescription(0).MemoryOffset.BytesInc;
      MemoryAccess Access = Target.GetMemory(true);
      try
      {
        unsafe
        {
          byte* pMemory = (byte*)Access.GetMemoryPtr();
          for (int y = 0; y < Height; ++y)
            for (int x = 0; x < Width; ++x)
              *(ushort*)(pMemory + Offset + (UInt64)y * IncY + (UInt64)x * IncX) = (ushort)Math.Min(65535.0, Math.Round(Sum[y * Width + x] * Scale));
        }
      }
      finally
      {
        Access.Dispose();
      }
      return true;
    }
    #endregion

    #region Helpers
    private void SetDescription(DMGISTEventListDescription Desc)
    {
      SetValue("NumberOfEvents", Desc.NumberOfEvents.ToString(CultureInfo.InvariantCulture));
      SetValue("SourceImageID", Desc.SourceImageID.ToString(CultureInfo.InvariantCulture));
      SetValue("ImageWidth", Desc.ImageWidth.ToString(CultureInfo.InvariantCulture));
      SetValue("ImageHeight", Desc.ImageHeight.ToString(CultureInfo.InvariantCulture));
      SetValue("PixelSize", Desc.PixelSize.ToString("R", CultureInfo.InvariantCulture));
      SetValue("NumberOfFrames", Desc.NumberOfFrames.ToString(CultureInfo.InvariantCulture));
      SetValue("NumberOfChannels", Desc.NumberOfChannels.ToString(CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// Returns the events as arrays of frame, x, y and intensity
    /// </summary>
    public List<double[]> GetGISTEvents()
    {
      UInt64 Count = Math.Min(GetGISTEventListDescription().NumberOfEvents, GetMemorySize() / EventSize);
      List<double[]> Ret = new List<double[]>();
      if (Count == 0)
        return Ret;
      unsafe
      {
        CDCMemoryAccess* pAccess;
        DMException.Check(Element->GetMemoryAccess(0, Count * EventSize, false, &pAccess));
        double* pEvents = (double*)pAccess->GetMemoryPtr();
        for (UInt64 i = 0; i < Count; ++i)
        {
          double[] Event = new double[EventValues];
          for (int v = 0; v < EventValues; ++v)
            Event[v] = pEvents[i * EventValues + (UInt64)v];
          Ret.Add(Event);
        }
        CDCMemoryAccess.Release(pAccess);
      }
      return Ret;
    }

    /// <summary>
    /// Replaces the events; the memory grows when it is too small
    /// </summary>
    private void WriteEvents(List<double[]> Events)
    {
      UInt64 Size = (UInt64)Events.Count * EventSize;
      unsafe
      {
        if (GetMemorySize() < Size)
          DMException.Check(Element->AllocateMemory(Size));
        if (Size > 0)
        {
          CDCMemoryAccess* pAccess;
          DMException.Check(Element->GetMemoryAccess(0, Size, true, &pAccess));
          double* pEvents = (double*)pAccess->GetMemoryPtr();
          for (int i = 0; i < Events.Count; ++i)
            for (int v = 0; v < EventValues; ++v)
              pEvents[i * EventValues + v] = Events[i][v];
          CDCMemoryAccess.Release(pAccess);
        }
      }
      SetValue("NumberOfEvents", Events.Count.ToString(CultureInfo.InvariantCulture));
    }

    private static bool InRanges(ArrayList Ranges, double Value)
    {
      for (int i = 0; i + 1 < Ranges.Count; i += 2)
      {
        if (Value >= Convert.ToDouble(Ranges[i]) && Value <= Convert.ToDouble(Ranges[i + 1]))
          return true;
      }
      return false;
    }
    #endregion
  }
}
