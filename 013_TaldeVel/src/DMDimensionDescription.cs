using System;
using RALVONODataContainer;

namespace TaldeVel
{
  /// <summary>
  /// \brief Wrapper for the data container 'dimensio' object.
  /// 
  /// These objects are used to describe the data in a DMImageDescription. Inheriting the 
  /// interface of this class is not recommended.
  /// </summary>
  public class DMDimensionDescription : ICloneable
  {
    /// <summary>
    /// Returns the dimension tag for specified dimension ID.
    /// </summary>
    /// <param name="DimensionID">The dimension ID</param>
    /// <returns>The dimension tag</returns>
    public static string GetDimensionTagFor( EDimIdentifier DimensionID )
    {
      return DimensionTagList[ (int)DimensionID ];
    }

    /// <summary>
    /// Returns the dimension name tag for specified dimension ID.
    /// </summary>
    /// <param name="DimensionID">The dimension ID</param>
    /// <returns>The dimension name tag</returns>
    public static string GetDimensionNameTagFor( EDimIdentifier DimensionID )
    {
      return DimensionNameTagList[ (int)DimensionID ];
    }

    /// <summary>
    /// Returns the dimension ID for dimension tag
    /// </summary>
    /// <param name="DimensionTag">The dimension tag</param>
    /// <returns>The dimension ID or eUndefined</returns>
    public static EDimIdentifier GetDimensionIDFor( string DimensionTag )
    {
      // IndexOf gives -1 for an unknown tag; Math.Max turns that into 0, the first slot, which is
      // the undefined tag.
      return (EDimIdentifier) Math.Max( 0, Array.IndexOf( DimensionTagList, DimensionTag ) );
    }

    /// <summary> The dimension identification. </summary>
    public EDimIdentifier   DimID;

    /// <summary>
    /// The number of elements in this dimension.
    /// </summary>
    public UInt64           NumberOfElements;

    /// <summary>
    /// The origin.
    /// </summary>
    public double           Origin, Length;

    /// <summary> The dimension tags that correspond to the standarized enumeration. </summary>
    private static string[]  DimensionTagList = new String[]{ 
                                                          XmlTags.DCDimensionDescription.DTag_Undef,
                                                          XmlTags.DCDimensionDescription.DTag_X,
                                                          XmlTags.DCDimensionDescription.DTag_Y,
                                                          XmlTags.DCDimensionDescription.DTag_Z,
                                                          XmlTags.DCDimensionDescription.DTag_T,
                                                          XmlTags.DCDimensionDescription.DTag_Lambda,
                                                          XmlTags.DCDimensionDescription.DTag_Rotation,
                                                          XmlTags.DCDimensionDescription.DTag_XTSlices,
                                                          XmlTags.DCDimensionDescription.DTag_TSlices,
                                                          XmlTags.DCDimensionDescription.DTag_LambdaExcitation,
                                                          XmlTags.DCDimensionDescription.DTag_Channel,
                                                          XmlTags.DCDimensionDescription.DTag_Tile,
                                                          XmlTags.DCDimensionDescription.DTag_Parameter,
                                                          XmlTags.DCDimensionDescription.DTag_PmtWindow
                                                        };

    /// <summary> The dimension name tags that correspond to the standarized enumeration. </summary>
    private static string[]  DimensionNameTagList = new String[]{ 
                                                               XmlTags.DCDimensionDescription.DNTag_Undef,
                                                               XmlTags.DCDimensionDescription.DNTag_X,
                                                               XmlTags.DCDimensionDescription.DNTag_Y,
                                                               XmlTags.DCDimensionDescription.DNTag_Z,
                                                               XmlTags.DCDimensionDescription.DNTag_T,
                                                               XmlTags.DCDimensionDescription.DNTag_Lambda,
                                                               XmlTags.DCDimensionDescription.DNTag_Rotation,
                                                               XmlTags.DCDimensionDescription.DNTag_XTSlices,
                                                               XmlTags.DCDimensionDescription.DNTag_TSlices,
                                                               XmlTags.DCDimensionDescription.DNTag_LambdaExcitation,
                                                               XmlTags.DCDimensionDescription.DNTag_Channel,
                                                               XmlTags.DCDimensionDescription.DNTag_Tile,
                                                               XmlTags.DCDimensionDescription.DNTag_Parameter,
                                                               XmlTags.DCDimensionDescription.DNTag_PmtWindow
                                                             };

    /// <summary> Property to access the dimension's unit. </summary>
    public string Unit
    {
      get { return m_Unit; }
      set { m_Unit = value; }
    }

    /// <summary>
    /// Property m_MemoryIncrement getter and setter.
    /// </summary>
    public DMMemoryIncrement MemoryIncrement
    {
      // Returns the stored instance itself, so callers who change its fields change this
      // dimension.
      get { return m_MemoryIncrement; }
      // Stores a clone, so later changes to the caller's object do not reach this dimension; a
      // null value throws.
      set { m_MemoryIncrement = (value.Clone() as DMMemoryIncrement); } 
    }

    /// <summary>
    /// Property returning the dimension tag for this dimension.
    /// </summary>
    public string DimensionTag
    {
      get { return DimensionTagList[ (int)DimID ]; }
    }

    /// <summary>
    /// Property returning the dimension name tag for this dimension.
    /// </summary>
    public string DimensionNameTag
    {
      get { return DimensionNameTagList[ (int)DimID ]; }
    }

    /// <summary> The dimension's unit. </summary>
    private string      m_Unit;

    /// <summary> Describes the memory offset of this dimension. </summary>
    private DMMemoryIncrement m_MemoryIncrement;

    /// <summary>
    /// Constructor.
    /// </summary>
    public DMDimensionDescription( CPPDCDimensionDescriptionRef pDimensionDescriptionRef )
    {
      unsafe
      {
        CDCDimensionDescription* pDimensionDescription = InternalCPPDCDimensionDescriptionRef.GetDCDimensionDescription( pDimensionDescriptionRef );
        DimID                                  = (EDimIdentifier)pDimensionDescription->m_DimID;
        NumberOfElements                       = (UInt64)(pDimensionDescription->m_NumberOfElements);
        Origin                                 = (double)(pDimensionDescription->m_Origin);
        Length                                 = (double)(pDimensionDescription->m_Length);
        // The unit text is copied into a managed string, so it outlives the native description.
        m_Unit                                 = new string( DCStringFunctions.GetChars( &pDimensionDescription->m_Unit ) );
        // Copies the native stride into a new managed object instead of keeping the pointer.
        m_MemoryIncrement                      = new DMMemoryIncrement( new InternalCPPDCMemoryIncrementRef( &pDimensionDescription->m_MemoryIncrement ) );
      }
    }

    /// <summary>
    /// Assigns member values to the data container element.
    /// </summary>
    public bool Create_DCDimensionDescription( CPPDCDimensionDescriptionRef pDimensionDescriptionRef )
    {
      unsafe
      {
        CDCDimensionDescription* pDimensionDescription = InternalCPPDCDimensionDescriptionRef.GetDCDimensionDescription( pDimensionDescriptionRef );
        pDimensionDescription->m_DimID                            = (int)DimID;
        pDimensionDescription->m_Length                           = Length;
        pDimensionDescription->m_Origin                           = Origin;
        // A count above Int64.MaxValue becomes negative in native memory.
        pDimensionDescription->m_NumberOfElements                 = (Int64)NumberOfElements;
        WrapperTools.StringToDCString( m_Unit,&pDimensionDescription->m_Unit );
        // A dimension built with the parameterless constructor has no memory increment unless one
        // was assigned, and would throw here.
        m_MemoryIncrement.Create_DCMemoryIncrement( new InternalCPPDCMemoryIncrementRef( &pDimensionDescription->m_MemoryIncrement ) );
      }
      return true;
    }

    /// <summary>
    /// Clones the instance.
    /// </summary>
    public virtual object Clone()
    {
      DMDimensionDescription Ret = new DMDimensionDescription();
      Ret.DimID               = DimID;
      Ret.Length              = Length;
      Ret.Origin              = Origin;
      Ret.NumberOfElements    = NumberOfElements;
      // Strings cannot be changed, so sharing the reference is enough; the memory increment setter
      // makes its own clone.
      Ret.Unit                = Unit;
      Ret.MemoryIncrement     = m_MemoryIncrement;
      return Ret;
    }

    /// <summary>
    /// Compares the instance with a second instance.
    /// </summary>
    /// <param name="pOther">The instance to compare to.</param>
    public bool Equals(DMDimensionDescription pOther)
    {
      bool Ret;
      DMMemoryIncrement Mem  = m_MemoryIncrement;
      DMMemoryIncrement Mem2 = pOther.MemoryIncrement;
      // Doubles are compared exactly, so values that differ only by rounding count as different.
      Ret = ( (pOther.DimID             == DimID              ) && 
              (pOther.Length            == Length             ) && 
              (pOther.Origin            == Origin             ) && 
              (pOther.NumberOfElements  == NumberOfElements   ) && 
              (pOther.Unit.Equals( Unit )                     ) &&
              (Mem2.BytesInc            == Mem.BytesInc       ) && 
              (Mem2.BitInc              == Mem.BitInc         ) );
      return Ret;
    }

    /// <summary>
    /// Returns the physical value of the element at position Index
    /// </summary>
    /// <param name="index">Element index</param>
    /// <returns>Physical value</returns>
    public double GetPhysicalValueOfElement( UInt64 index )
    {
      double Ret    = 0;
      UInt64 NoE    = NumberOfElements;
      // With one element or none the step stays 0 and every index maps to Origin, avoiding a
      // division by zero.
      if(NoE>1)
        Ret = Length/(double)( --NoE );
      Ret = Origin + (double)index * Ret;
      return Ret;
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    public DMDimensionDescription()
    {
      m_MemoryIncrement = new DMMemoryIncrement();
    }


  }
}
