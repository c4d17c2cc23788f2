using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using RALVONODataContainer;

namespace TaldeVel
{
  /// <summary>
  /// An image: an n-dimensional description, its memory and one time stamp per frame.
  /// </summary>
  public class DMImage : DMObject, IImage
  {
    /// <summary> The XML tag name of images. </summary>
    internal const string XMLTagName = "Image";

    /// <summary> Images take derived images, ROI sets, event lists and collections, but no experiments. </summary>
    private const string RefusedKinds = "Root,Experiment";

    /// <summary>
    /// Constructor
    /// </summary>
    public DMImage(CPPDCObjectRef pElementRef) : base(pElementRef)
    {
    }

    #region Creation
    /// <summary>
    /// Creates an image outside the tree with as much zeroed memory as the description needs.
    /// </summary>
    public static DMImage CreateNewImage(string Name, string Comment, DMImageDescription Desc)
    {
      return CreateNewImage(Name, Comment, Desc, Desc.RequiredMemorySize, 0);
    }

    /// <summary>
    /// Creates an image with MemorySize bytes of zeroed memory (at least what the description needs).
    /// </summary>
    /// <param name="ParentID">The parent; 0 leaves the image outside the tree</param>
    public static DMImage CreateNewImage(string Name, string Comment, DMImageDescription Desc, UInt64 MemorySize, int ParentID)
    {
      DMImage Ret = new DMImage(DMObjectFactory.CreateElement(XMLTagName, Name, Comment, ParentID,
        EDMObjectChildTypeTest.eDMCTTNegativeList, RefusedKinds));
      try
      {
        Ret.SetImageDescription(Desc, MemorySize);
      }
      catch (DMException)
      {
        Ret.Delete();
        throw;
      }
      return Ret;
    }

    /// <summary>
    /// Creates an 8 bit RGB image outside the tree from a bitmap. The channels lie in memory as a
    /// 24 bit bitmap keeps them (blue, green, red) with rows padded to 4 bytes, so DMBitmap shows
    /// the image again.
    /// </summary>
    public static DMImage CreateNewImage(string Name, string Comment, Bitmap Picture)
    {
      int Width = Picture.Width, Height = Picture.Height;
      UInt64 Stride = (UInt64)((Width * 3 + 3) & ~3);
      DMImageDescription Desc = new DMImageDescription();
      Desc.AddDimDescription(NewDimension(EDimIdentifier.eDim_x, (UInt64)Width, 3), true);
      Desc.AddDimDescription(NewDimension(EDimIdentifier.eDim_y, (UInt64)Height, Stride), true);
      EChannelTag[] Tags = { EChannelTag.eChan_B, EChannelTag.eChan_G, EChannelTag.eChan_R };
      for (int i = 0; i < 3; ++i)
      {
        DMChannelDescription Chan  = new DMChannelDescription();
        Chan.DataType              = EDataType.eInteger;
        Chan.ChannelTag            = Tags[i];
        Chan.Resolution            = 8;
        Chan.NameOfMeasuredQuantity = "";
        Chan.Min                   = 0;
        Chan.Max                   = 255;
        Chan.Unit                  = "";
        Chan.LUTName               = "";
        Chan.MemoryOffset          = new DMMemoryIncrement((UInt64)i, 0);
        Desc.AddChannelDescription(Chan, true);
      }
      DMImage Ret = CreateNewImage(Name, Comment, Desc, Stride * (UInt64)Height, 0);
      Rectangle Rect = new Rectangle(0, 0, Width, Height);
      BitmapData Data = Picture.LockBits(Rect, ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
      MemoryAccess Access = Ret.GetMemory(true);
      try
      {
        unsafe
        {
          byte* pTarget = (byte*)Access.GetMemoryPtr();
          for (int y = 0; y < Height; ++y)
            Buffer.MemoryCopy((byte*)Data.Scan0.ToPointer() + y * Data.Stride, pTarget + (UInt64)y * Stride, Width * 3, Width * 3);
        }
      }
      finally
      {
        Access.Dispose();
        Picture.UnlockBits(Data);
      }
      return Ret;
    }

    private static DMDimensionDescription NewDimension(EDimIdentifier DimID, UInt64 NumberOfElements, UInt64 BytesInc)
    {
      DMDimensionDescription Dim = new DMDimensionDescription();
      Dim.DimID            = DimID;
      Dim.NumberOfElements = NumberOfElements;
      Dim.Origin           = 0;
      Dim.Length           = NumberOfElements - 1;
      Dim.Unit             = "";
      Dim.MemoryIncrement  = new DMMemoryIncrement(BytesInc, 0);
      return Dim;
    }
    #endregion

    #region Description
    /// <summary>
    /// Returns a copy of the image description.
    /// </summary>
    public DMImageDescription GetImageDescription()
    {
      DMImageDescription Ret = new DMImageDescription();
      unsafe
      {
        CDCImageDescription* pDesc;
        DMException.Check(Image->GetImageDescription(&pDesc));
        if (pDesc == null)
          return Ret;
        for (int i = 0; i < pDesc->m_NumberOfDimensions; ++i)
          Ret.AddDimDescription(new DMDimensionDescription(new InternalCPPDCDimensionDescriptionRef(&pDesc->m_pDimensions[i])), false);
        for (int i = 0; i < pDesc->m_NumberOfChannels; ++i)
          Ret.AddChannelDescription(new DMChannelDescription(new InternalCPPDCChannelDescriptionRef(&pDesc->m_pChannels[i])), false);
      }
      return Ret;
    }

    /// <summary>
    /// Sets the image description; the memory is made to fit it (zeroed when its size changes).
    /// </summary>
    public void SetImageDescription(DMImageDescription Desc)
    {
      SetImageDescription(Desc, Desc.RequiredMemorySize);
    }

    private void SetImageDescription(DMImageDescription Desc, UInt64 MemorySize)
    {
      unsafe
      {
        CDCImageDescription* pDesc = CDCImageDescription.Create(Desc.NumberOfDimensions, Desc.NumberOfChannels);
        try
        {
          for (int i = 0; i < Desc.NumberOfDimensions; ++i)
            Desc.GetDimDescription(i).Create_DCDimensionDescription(new InternalCPPDCDimensionDescriptionRef(&pDesc->m_pDimensions[i]));
          for (int i = 0; i < Desc.NumberOfChannels; ++i)
            Desc.GetChannelDescription(i).Create_DCChannelDescription(new InternalCPPDCChannelDescriptionRef(&pDesc->m_pChannels[i]));
          DMException.Check(Image->SetImageDescription(pDesc, MemorySize));
        }
        finally
        {
          CDCImageDescription.Destroy(pDesc);
        }
      }
    }

    /// <summary>
    /// The frame: width and height are the element counts of the first two dimensions.
    /// </summary>
    public Rectangle FrameRectangle
    {
      get { return FrameOf(GetImageDescription()); }
    }

    internal static Rectangle FrameOf(DMImageDescription Desc)
    {
      int Width  = (Desc.NumberOfDimensions > 0) ? (int)Desc.GetDimDescription(0).NumberOfElements : 0;
      int Height = (Desc.NumberOfDimensions > 1) ? (int)Desc.GetDimDescription(1).NumberOfElements : 1;
      return new Rectangle(0, 0, Width, Height);
    }
    #endregion

    #region Memory
    /// <summary>
    /// Returns access to Size bytes of the memory from Offset on.
    /// </summary>
    /// <param name="bFlushOnRelease">Whether releasing the access counts as a change of the data</param>
    public MemoryAccess GetMemory(UInt64 Offset, UInt64 Size, bool bFlushOnRelease)
    {
      unsafe
      {
        CDCMemoryAccess* pAccess;
        DMException.Check(Element->GetMemoryAccess(Offset, Size, bFlushOnRelease, &pAccess));
        return new MemoryAccess(new InternalCPPDCMemoryAccessRef(pAccess));
      }
    }

    /// <summary>
    /// Returns access to the whole memory.
    /// </summary>
    public MemoryAccess GetMemory(bool bFlushOnRelease)
    {
      return GetMemory(0, GetMemorySize(), bFlushOnRelease);
    }

    /// <summary>
    /// Locks the memory in place until the lock is disposed.
    /// </summary>
    public MemoryLock LockMemory(bool bChangeMemoryFlagAfterRelease)
    {
      unsafe
      {
        CDCMemoryLock* pLock;
        DMException.Check(Element->LockMemory(bChangeMemoryFlagAfterRelease, &pLock));
        return new MemoryLock(new InternalCPPDCMemoryLockRef(pLock));
      }
    }

    /// <summary>
    /// Returns the memory size in bytes.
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
    /// The image starts at its memory's first byte.
    /// </summary>
    public UInt64 GetMemoryOffset()
    {
      return 0;
    }

    /// <summary>
    /// Returns the part of the image that Desc describes from Offset on.
    /// </summary>
    public SubImage GetSubImage(UInt64 Offset, DMImageDescription Desc)
    {
      return new SubImage(this, Offset, Desc);
    }

    /// <summary>
    /// Returns the rectangle of the frame (first two dimensions) as a sub image.
    /// </summary>
    public SubImage GetRegion(Rectangle region)
    {
      return RegionOf(this, 0, GetImageDescription(), region);
    }

    internal static SubImage RegionOf(DMImage Parent, UInt64 Offset, DMImageDescription Desc, Rectangle Region)
    {
      DMImageDescription RegionDesc = (DMImageDescription)Desc.Clone();
      int[] Start = { Region.X, Region.Y }, Count = { Region.Width, Region.Height };
      for (int i = 0; i < 2 && i < RegionDesc.NumberOfDimensions; ++i)
      {
        DMDimensionDescription Dim = RegionDesc.GetDimDescription(i);
        double Step = (Dim.NumberOfElements > 1) ? Dim.Length / (Dim.NumberOfElements - 1) : 0;
        Offset               += (UInt64)Start[i] * Dim.MemoryIncrement.BytesInc;
        Dim.Origin           += Start[i] * Step;
        Dim.Length            = (Count[i] - 1) * Step;
        Dim.NumberOfElements  = (UInt64)Count[i];
      }
      return new SubImage(Parent, Offset, RegionDesc);
    }

    /// <summary>
    /// Returns the reference to the native image.
    /// </summary>
    public CPPDCImageRef GetDCImageRef()
    {
      unsafe
      {
        return new InternalCPPDCImageRef((RALVONODataContainer.CDCImage*)Element);
      }
    }
    #endregion

    #region Time stamps
    /// <summary>
    /// Returns all time stamps (DateTime, local time).
    /// </summary>
    public ArrayList GetTimeStampList()
    {
      Int64[] Stamps = ReadTimeStamps();
      ArrayList Ret = new ArrayList(Stamps.Length);
      foreach (Int64 Stamp in Stamps)
        Ret.Add(DateTime.FromFileTime(Stamp));
      return Ret;
    }

    /// <summary>
    /// Replaces the time stamps by the DateTime values of the list, one per frame.
    /// </summary>
    public void SetTimeStampList(ArrayList TimeStamps)
    {
      Int64[] Stamps = new Int64[TimeStamps.Count];
      for (int i = 0; i < Stamps.Length; ++i)
        Stamps[i] = ((DateTime)TimeStamps[i]).ToFileTime();
      unsafe
      {
        fixed (Int64* pStamps = Stamps)
          DMException.Check(Image->SetTimeStamps(pStamps, Stamps.Length));
      }
    }

    /// <summary>
    /// Returns the time stamps along one dimension, the others held at the indexes given in
    /// OtherDimensions (EDimIdentifier to index; 0 for those not given). A frame is a position in
    /// the dimensions after the first two; there is one stamp per frame, or one per frame and channel
    /// (channels fastest). When the image has no such frame dimension, all stamps of the channel are
    /// returned. Stamps the image does not have are left out.
    /// </summary>
    /// <param name="ChannelIndex">The channel, when the image has a stamp per channel</param>
    public ArrayList GetTimeStampList(int ChannelIndex, Hashtable OtherDimensions, EDimIdentifier VaryingDimension)
    {
      DMImageDescription Desc = GetImageDescription();
      int Varying = FrameDimensionIndex(Desc, VaryingDimension);
      ulong[] Index = new ulong[Desc.NumberOfDimensions];
      foreach (DictionaryEntry Entry in OtherDimensions)
      {
        int Dim = FrameDimensionIndex(Desc, (EDimIdentifier)Entry.Key);
        if (Dim >= 0)
          Index[Dim] = Convert.ToUInt64(Entry.Value);
      }
      ArrayList Ret = new ArrayList();
      Int64[] Stamps = ReadTimeStamps();
      ulong Count = (Varying < 0) ? FrameCount(Desc) : Desc.GetDimDescription(Varying).NumberOfElements;
      for (ulong i = 0; i < Count; ++i)
      {
        ulong Frame = i;
        if (Varying >= 0)
        {
          Index[Varying] = i;
          Frame = FrameNumber(Desc, Index);
        }
        AddStamp(Ret, Stamps, Desc, Frame, ChannelIndex);
      }
      return Ret;
    }

    /// <summary>
    /// Returns the time stamps of all frames at which FixedDimension stands at Index, in frame order;
    /// all stamps of the channel when the image has no such frame dimension.
    /// </summary>
    public ArrayList GetReducedTimeStampList(int ChannelIndex, EDimIdentifier FixedDimension, int Index)
    {
      DMImageDescription Desc = GetImageDescription();
      int Fixed = FrameDimensionIndex(Desc, FixedDimension);
      ArrayList Ret = new ArrayList();
      Int64[] Stamps = ReadTimeStamps();
      ulong Frames = FrameCount(Desc);
      for (ulong Frame = 0; Frame < Frames; ++Frame)
      {
        if (Fixed < 0 || FrameIndexIn(Desc, Frame, Fixed) == (ulong)Index)
          AddStamp(Ret, Stamps, Desc, Frame, ChannelIndex);
      }
      return Ret;
    }

    private Int64[] ReadTimeStamps()
    {
      unsafe
      {
        int Count;
        DMException.Check(Image->GetNumberOfTimeStamps(&Count));
        Int64[] Stamps = new Int64[Count];
        fixed (Int64* pStamps = Stamps)
          DMException.Check(Image->GetTimeStamps(pStamps, Count));
        return Stamps;
      }
    }

    private static void AddStamp(ArrayList List, Int64[] Stamps, DMImageDescription Desc, ulong Frame, int ChannelIndex)
    {
      ulong Frames = FrameCount(Desc);
      ulong Channels = (ulong)Math.Max(Desc.NumberOfChannels, 1);
      ulong Position = ((ulong)Stamps.Length >= Frames * Channels && Channels > 1) ? Frame * Channels + (ulong)ChannelIndex : Frame;
      if (Position < (ulong)Stamps.Length)
        List.Add(DateTime.FromFileTime(Stamps[Position]));
    }

    /// <summary> Index of a frame dimension (third or later) in the description, -1 if it is none. </summary>
    private static int FrameDimensionIndex(DMImageDescription Desc, EDimIdentifier DimID)
    {
      for (int i = 2; i < Desc.NumberOfDimensions; ++i)
        if (Desc.GetDimDescription(i).DimID == DimID)
          return i;
      return -1;
    }

    private static ulong FrameCount(DMImageDescription Desc)
    {
      ulong Count = 1;
      for (int i = 2; i < Desc.NumberOfDimensions; ++i)
        Count *= Math.Max(Desc.GetDimDescription(i).NumberOfElements, 1UL);
      return Count;
    }

    /// <summary> The frame number of an index set; the third dimension runs fastest. </summary>
    private static ulong FrameNumber(DMImageDescription Desc, ulong[] Index)
    {
      ulong Frame = 0, Factor = 1;
      for (int i = 2; i < Desc.NumberOfDimensions; ++i)
      {
        Frame  += Index[i] * Factor;
        Factor *= Math.Max(Desc.GetDimDescription(i).NumberOfElements, 1UL);
      }
      return Frame;
    }

    private static ulong FrameIndexIn(DMImageDescription Desc, ulong Frame, int Dimension)
    {
      for (int i = 2; i < Dimension; ++i)
        Frame /= Math.Max(Desc.GetDimDescription(i).NumberOfElements, 1UL);
      return Frame % Math.Max(Desc.GetDimDescription(Dimension).NumberOfElements, 1UL);
    }
    #endregion

    /// <summary>
    /// The native image
    /// </summary>
    private unsafe RALVONODataContainer.CDCImage* Image
    {
      get { return (RALVONODataContainer.CDCImage*)Element; }
    }
  }
}
