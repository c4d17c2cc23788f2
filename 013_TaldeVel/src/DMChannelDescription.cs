using System;
using RALVONODataContainer;
using System.Runtime.InteropServices;


namespace TaldeVel
{
  /// <summary>
  /// \brief Wrapper for the data container 'channelio' object.
  /// 
  /// These objects are used to describe the pixels in a DMImageDescription. Inheriting the 
  /// interface of this class is not recommended.
  /// </summary>
  public partial class DMChannelDescription : ICloneable
  {
    /// <summary> Data type of the channel values.</summary>
    public EDataType      DataType;

    /// <summary> Tag of the channel (color etc.). </summary>
    public EChannelTag    ChannelTag;

    /// <summary> In bits. Precision (bit width) of the correspondent pixel value. </summary>
    public uint           Resolution;

    /// <summary> Name of the measured quantity. </summary>
    public string         NameOfMeasuredQuantity; 

    /// <summary> Min. Minmal physical value of the channel quantisation quantity. </summary>
    public double         Min;

    /// <summary> Max. Maximal physical value of the channel quantisation quantity. </summary>
    public double         Max;

    /// <summary> Unit. Unit of the physical value. </summary>
    public string         Unit;

    /// <summary> Name of the LUT. </summary>
    public string         LUTName;

    /// <summary> Flag describing if the LUT is to be interpreted inversely (bInverted). </summary>
    public bool           bLUTInverted;

    /// <summary>
    /// Memory offset. Describes whether there is additional memory between the values of the current channel. 
    /// In most cases, MemoryOffset is 0 and all channel values are consecutive within the memory structure.
    /// </summary>
    public DMMemoryIncrement MemoryOffset;

    /// <summary>
    /// Constructor
    /// </summary> 
    public DMChannelDescription( CPPDCChannelDescriptionRef pDCChanDescRef )
    {
      Init( pDCChanDescRef );
    }

    /// <summary>
    /// Assigns member values to the data container element.
    /// </summary>
    public bool Create_DCChannelDescription( CPPDCChannelDescriptionRef pDCChanDesc )
    {
      unsafe
      {
        CDCChannelDescription* pDCChannelDescription = InternalCPPDCChannelDescriptionRef.GetDCChannelDescription( pDCChanDesc );
        WrapperTools.StringToDCString( NameOfMeasuredQuantity, &pDCChannelDescription->m_NameOfMeasuredQuantity );
        WrapperTools.StringToDCString( LUTName, &pDCChannelDescription->m_LUTName );
        WrapperTools.StringToDCString( Unit, &pDCChannelDescription->m_Unit );
        pDCChannelDescription->m_DataType = (int)DataType;
        pDCChannelDescription->m_ChannelTag = (int) ChannelTag;
        pDCChannelDescription->m_Resolution = (int) Resolution;
        pDCChannelDescription->m_Min = Min;
        pDCChannelDescription->m_Max = Max;
        pDCChannelDescription->m_bLUTInverted = bLUTInverted;
        MemoryOffset.Create_DCMemoryIncrement( new InternalCPPDCMemoryIncrementRef( &pDCChannelDescription->m_MemoryOffset ) );
      }
      return true;
    }

    /// <summary>
    /// Clones the instance.
    /// </summary>
    public virtual object Clone()
    {
      DMChannelDescription Ret = new DMChannelDescription();
      Ret.DataType = DataType;
      Ret.ChannelTag = ChannelTag;
      Ret.Resolution = Resolution;
      // Strings cannot be changed, so the clone returns the same instance; a null field throws
      // here.
      Ret.NameOfMeasuredQuantity = NameOfMeasuredQuantity.Clone() as string;
      Ret.Min = Min;
      Ret.Max = Max;
      Ret.Unit = Unit.Clone() as string;
      Ret.LUTName = LUTName.Clone() as string;
      Ret.bLUTInverted = bLUTInverted;
      // A fresh stride object, so the copy and the original do not share offsets.
      Ret.MemoryOffset = MemoryOffset.Clone() as DMMemoryIncrement;
      return Ret;
    }

    /// <summary>
    /// Compares the instance with a second instance.
    /// </summary>
    /// <param name="pOther">The instance to compare to.</param>
    public bool Equals(DMChannelDescription pOther)
    {
      bool Ret;
      DMMemoryIncrement Mem  = MemoryOffset;
      DMMemoryIncrement Mem2 = pOther.MemoryOffset;
      Ret = ( (pOther.DataType              == DataType                   ) &&
              (pOther.ChannelTag            == ChannelTag                 ) &&
              (pOther.Resolution            == Resolution                 ) &&
              (pOther.NameOfMeasuredQuantity.Equals(NameOfMeasuredQuantity)) &&
              (pOther.Min                   == Min                        ) &&
              (pOther.Max                   == Max                        ) &&
              (pOther.Unit.Equals(Unit)                                   ) &&
              (pOther.LUTName.Equals(LUTName)                             ) &&
              (pOther.bLUTInverted          == bLUTInverted               ) &&
              (Mem2.BytesInc                == Mem.BytesInc               ) &&
              (Mem2.BitInc                  == Mem.BitInc                 ) );
      return Ret;
    }

    /// <summary>
    /// Performs member initialization from managed code.
    /// </summary>
    /// <param name="pDCChanDescRef">The container reference to start at.</param>
    private void Init( CPPDCChannelDescriptionRef pDCChanDescRef )
    {
      unsafe
      {
        CDCChannelDescription* pCDCChannelDescription = InternalCPPDCChannelDescriptionRef.GetDCChannelDescription( pDCChanDescRef );
        // Native ints are cast to the enums unchecked; unknown values pass through as undefined
        // members.
        DataType                    = (EDataType    ) pCDCChannelDescription->m_DataType;
        ChannelTag                  = (EChannelTag  ) pCDCChannelDescription->m_ChannelTag;
        Resolution                  = (uint         ) pCDCChannelDescription->m_Resolution;
        NameOfMeasuredQuantity      = new string( DCStringFunctions.GetChars( &pCDCChannelDescription->m_NameOfMeasuredQuantity ) );
        Min                         = (double       ) pCDCChannelDescription->m_Min;
        Max                         = (double       ) pCDCChannelDescription->m_Max;
        Unit                        = new string( DCStringFunctions.GetChars( &pCDCChannelDescription->m_Unit ) );
        LUTName                     = new string( DCStringFunctions.GetChars( &pCDCChannelDescription->m_LUTName ) );
        bLUTInverted                = pCDCChannelDescription->m_bLUTInverted;
        // The offset is copied into a managed object; no native pointer is kept after Init
        // returns.
        MemoryOffset                = new DMMemoryIncrement( new InternalCPPDCMemoryIncrementRef( (&(pCDCChannelDescription->m_MemoryOffset )) ));
      }
    }
  }
}
