using System;

namespace TaldeVel
{
	/// <summary>
  /// \brief Wrapper for the data container memory increment object.
  /// 
  /// These objects are used to describe the memory layout in a DMImageDescription. Inheriting the 
	/// interface of this class is not recommended.
	/// </summary>
	public class DMMemoryIncrement : ICloneable
	{
    /// <summary>
    /// The strides.
    /// </summary>
    public UInt64  BytesInc;

    /// <summary>
    /// The bitwise stride (usually 1, as no bit dimensions are supported yet)
    /// </summary>
    public UInt64  BitInc;

    /// <summary>
    /// Constructor.
    /// </summary>
    public DMMemoryIncrement(UInt64 ABytesInc, UInt64 ABitInc)
    {
      BytesInc         = ABytesInc;
      BitInc           = ABitInc;
    }

    public DMMemoryIncrement(CPPDCMemoryIncrementRef pDCMemIncRef)
    {
      unsafe
      {
        RALVONODataContainer.CDCMemoryIncrement* pDCMemInc = 
          TaldeVel.InternalCPPDCMemoryIncrementRef.GetDCMemoryIncrement(pDCMemIncRef);
        // Native fields are signed 64-bit; casting to UInt64 turns a negative value into a very
        // large positive one.
        BitInc              = (UInt64)pDCMemInc->m_BitInc;
        BytesInc            = (UInt64)pDCMemInc->m_BytesInc;
      }
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    public DMMemoryIncrement()
    {
      // Zero strides mean no spacing; RequiredMemorySize then counts nothing for a dimension or
      // channel built this way.
      BytesInc         = 0;
      BitInc           = 0;
    }

    /// <summary>
    /// Assigns member values to the data container element.
    /// </summary>
    public bool Create_DCMemoryIncrement(CPPDCMemoryIncrementRef pDCMemIncRef)
    {
      unsafe
      {
        RALVONODataContainer.CDCMemoryIncrement* pDCMemInc = 
          TaldeVel.InternalCPPDCMemoryIncrementRef.GetDCMemoryIncrement(pDCMemIncRef);
        // The reverse cast: values above Int64.MaxValue arrive in native memory as negatives.
        pDCMemInc->m_BitInc = (Int64)BitInc;
        pDCMemInc->m_BytesInc = (Int64)BytesInc;
      }
      return true;
    }

    /// <summary>
    /// Clones the instance.
    /// </summary>
    public virtual object Clone()
    {
      // Both fields are value types, so the copy shares no state with the original.
      return new DMMemoryIncrement( BytesInc, BitInc );
    }
	}
}
