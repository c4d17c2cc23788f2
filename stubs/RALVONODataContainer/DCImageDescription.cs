// Stands in for the native data container's image description types (CDCImageDescription with its
// dimension, channel and memory increment descriptions).
using System;
using System.Runtime.InteropServices;

namespace RALVONODataContainer
{
  /// <summary>
  /// A memory stride in bytes and bits.
  /// </summary>
  public struct CDCMemoryIncrement
  {
    public Int64 m_BytesInc;
    public Int64 m_BitInc;
  }

  /// <summary>
  /// Describes one dimension of an image.
  /// </summary>
  public struct CDCDimensionDescription
  {
    public int                m_DimID;
    public Int64              m_NumberOfElements;
    public double             m_Origin;
    public double             m_Length;
    public CDCString          m_Unit;
    public CDCMemoryIncrement m_MemoryIncrement;
  }

  /// <summary>
  /// Describes one channel (the values of a pixel) of an image.
  /// </summary>
  public struct CDCChannelDescription
  {
    public int                m_DataType;
    public int                m_ChannelTag;
    public int                m_Resolution;
    public CDCString          m_NameOfMeasuredQuantity;
    public double             m_Min;
    public double             m_Max;
    public CDCString          m_Unit;
    public CDCString          m_LUTName;
    public bool               m_bLUTInverted;
    public CDCMemoryIncrement m_MemoryOffset;
  }

  /// <summary>
  /// An image description: arrays of dimensions and channels in unmanaged memory.
  /// </summary>
  public unsafe struct CDCImageDescription
  {
    public int                      m_NumberOfDimensions;
    public CDCDimensionDescription* m_pDimensions;
    public int                      m_NumberOfChannels;
    public CDCChannelDescription*   m_pChannels;

    /// <summary>
    /// Allocates a zeroed description with the given numbers of dimensions and channels.
    /// </summary>
    public static CDCImageDescription* Create(int NumberOfDimensions, int NumberOfChannels)
    {
      CDCImageDescription* pDesc = (CDCImageDescription*)Alloc(sizeof(CDCImageDescription));
      pDesc->m_NumberOfDimensions = NumberOfDimensions;
      pDesc->m_pDimensions        = (CDCDimensionDescription*)Alloc(NumberOfDimensions * sizeof(CDCDimensionDescription));
      pDesc->m_NumberOfChannels   = NumberOfChannels;
      pDesc->m_pChannels          = (CDCChannelDescription*)Alloc(NumberOfChannels * sizeof(CDCChannelDescription));
      return pDesc;
    }

    /// <summary>
    /// Frees a description made by Create or Copy, with its strings.
    /// </summary>
    public static void Destroy(CDCImageDescription* pDesc)
    {
      if (pDesc == null)
        return;
      for (int i = 0; i < pDesc->m_NumberOfDimensions; ++i)
        DCStringFunctions.Free(&pDesc->m_pDimensions[i].m_Unit);
      for (int i = 0; i < pDesc->m_NumberOfChannels; ++i)
      {
        DCStringFunctions.Free(&pDesc->m_pChannels[i].m_NameOfMeasuredQuantity);
        DCStringFunctions.Free(&pDesc->m_pChannels[i].m_Unit);
        DCStringFunctions.Free(&pDesc->m_pChannels[i].m_LUTName);
      }
      Marshal.FreeHGlobal(new IntPtr(pDesc->m_pDimensions));
      Marshal.FreeHGlobal(new IntPtr(pDesc->m_pChannels));
      Marshal.FreeHGlobal(new IntPtr(pDesc));
    }

    /// <summary>
    /// Returns a deep copy of a description.
    /// </summary>
    public static CDCImageDescription* Copy(CDCImageDescription* pSource)
    {
      CDCImageDescription* pDesc = Create(pSource->m_NumberOfDimensions, pSource->m_NumberOfChannels);
      for (int i = 0; i < pSource->m_NumberOfDimensions; ++i)
      {
        pDesc->m_pDimensions[i] = pSource->m_pDimensions[i];
        pDesc->m_pDimensions[i].m_Unit = new CDCString();
        DCStringFunctions.SetChars(&pDesc->m_pDimensions[i].m_Unit, pSource->m_pDimensions[i].m_Unit.m_pChars);
      }
      for (int i = 0; i < pSource->m_NumberOfChannels; ++i)
      {
        CDCChannelDescription* pFrom = &pSource->m_pChannels[i];
        CDCChannelDescription* pTo   = &pDesc->m_pChannels[i];
        *pTo = *pFrom;
        pTo->m_NameOfMeasuredQuantity = new CDCString();
        pTo->m_Unit                   = new CDCString();
        pTo->m_LUTName                = new CDCString();
        DCStringFunctions.SetChars(&pTo->m_NameOfMeasuredQuantity, pFrom->m_NameOfMeasuredQuantity.m_pChars);
        DCStringFunctions.SetChars(&pTo->m_Unit, pFrom->m_Unit.m_pChars);
        DCStringFunctions.SetChars(&pTo->m_LUTName, pFrom->m_LUTName.m_pChars);
      }
      return pDesc;
    }

    /// <summary>
    /// Bytes from the first to one past the last value the description addresses: the offset of
    /// the last element of every dimension, plus the largest channel offset, plus the width of the
    /// widest channel.
    /// </summary>
    public static UInt64 GetRequiredMemorySize(CDCImageDescription* pDesc)
    {
      Int64 Bytes = 0;
      for (int i = 0; i < pDesc->m_NumberOfDimensions; ++i)
      {
        CDCDimensionDescription* pDim = &pDesc->m_pDimensions[i];
        if (pDim->m_NumberOfElements > 0)
          Bytes += pDim->m_MemoryIncrement.m_BytesInc * (pDim->m_NumberOfElements - 1)
                 + ((pDim->m_MemoryIncrement.m_BitInc * (pDim->m_NumberOfElements - 1)) + 7) / 8;
      }
      Int64 MaxOffset = 0, MaxWidth = (pDesc->m_NumberOfChannels > 0) ? 0 : 1;
      for (int i = 0; i < pDesc->m_NumberOfChannels; ++i)
      {
        CDCChannelDescription* pChan = &pDesc->m_pChannels[i];
        Int64 Offset = pChan->m_MemoryOffset.m_BytesInc + (pChan->m_MemoryOffset.m_BitInc + 7) / 8;
        MaxOffset = Math.Max(MaxOffset, Offset);
        MaxWidth  = Math.Max(MaxWidth, (pChan->m_Resolution + 7) / 8);
      }
      return (UInt64)(Bytes + MaxOffset + MaxWidth);
    }

    private static void* Alloc(int Bytes)
    {
      IntPtr Ptr = Marshal.AllocHGlobal(Math.Max(Bytes, 1));
      byte* p = (byte*)Ptr.ToPointer();
      for (int i = 0; i < Bytes; ++i)
        p[i] = 0;
      return p;
    }
  }
}
