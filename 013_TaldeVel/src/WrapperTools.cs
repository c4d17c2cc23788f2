using System;
using System.Runtime.InteropServices;
using RALVONODataContainer;

namespace TaldeVel
{
  /// <summary>
  /// Helper functions for converting strings between managed code and the data container.
  /// </summary>
  public partial class WrapperTools
  {
    public static unsafe bool StringToDCString( string ManagedString, RALVONODataContainer.CDCString* DCString )
    {
      IntPtr PtrToUnmanagedString;
      // The string is copied to UTF-16 unmanaged memory that ends in a null character, as the
      // native setter expects.
      PtrToUnmanagedString = System.Runtime.InteropServices.Marshal.StringToHGlobalUni(
        ManagedString);
      char* pstr = (char*)PtrToUnmanagedString.ToPointer();
      DCStringFunctions.SetChars( DCString,  pstr); 
      IntPtr pUnStr = new IntPtr(pstr);
      // Freed as soon as SetChars returns, so the native string must have copied the characters;
      // the result is true in every case.
      Marshal.FreeHGlobal(pUnStr);
      return true;
    }
  }

  public partial class DCStringConv
  {
    /// <summary>
    /// The buffer belongs to this object and is freed only by Set; callers must not free what Get
    /// returns.
    /// </summary>
    public unsafe DCStringConv(string ManagedString)
    {
      IntPtr tptr = System.Runtime.InteropServices.Marshal.StringToHGlobalUni(
        ManagedString);
      m_pChars = (char*)tptr.ToPointer();
    }

    public unsafe char* Set(string ManagedString)
    {
      IntPtr pIntPtr = new IntPtr(m_pChars);
      // The old buffer is freed before the new one is allocated, so pointers from earlier Get or
      // Set calls are no longer valid.
      Marshal.FreeHGlobal(pIntPtr);

      // The new pointer is returned and also stored, so Get returns the same buffer until the next
      // Set.
      IntPtr tptr = System.Runtime.InteropServices.Marshal.StringToHGlobalUni(ManagedString);
      void* ptr = tptr.ToPointer();
      m_pChars = (char*) ptr;
      return (char*) ptr;
    }

    public unsafe char* Get() 
    {
      return m_pChars; 
    }

    public void Destroy()
    {
      GC.SuppressFinalize(this);
      Free();
    }

    unsafe private char* m_pChars;
  };

	/// <summary>
	/// Describes an object reference within the wrapper
	/// </summary>
	public class InternalCPPDCObjectRef : CPPDCObjectRef
	{
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="pElement">Native data container reference</param>
    public unsafe InternalCPPDCObjectRef(RALVONODataContainer.CDCObject* pElement)
    {
      // Only the pointer is stored; the native object must outlive this wrapper, which frees
      // nothing.
      m_pElement = pElement;
    }

    /// <summary>
    /// Returns the data container object pointer 
    /// </summary>
    public unsafe RALVONODataContainer.CDCObject* Get()
    {
      return m_pElement;
    }

    /// <summary> The referenced element. </summary>
    private unsafe RALVONODataContainer.CDCObject   *m_pElement;
	}

  /// <summary>
  /// Describes an image reference within the wrapper
  /// </summary>
  public class InternalCPPDCImageRef : CPPDCImageRef
  {
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="pElement">Native data container reference</param>
    public unsafe InternalCPPDCImageRef(RALVONODataContainer.CDCImage* pElement)
    {
      // Stores the pointer without owning it; the native image must stay alive while this wrapper
      // is used.
      m_pElement = pElement;
    }
    
    /// <summary>
    /// Returns the data container object pointer 
    /// </summary>
    public unsafe RALVONODataContainer.CDCImage* Get()
    {
      return m_pElement;
    }

    public static unsafe RALVONODataContainer.CDCImage* GetImage(CPPDCImageRef pElementRef)
    {
      // Any other subclass of the reference type gives null instead of throwing.
      TaldeVel.InternalCPPDCImageRef pImage = pElementRef as TaldeVel.InternalCPPDCImageRef;
      if ( pImage == null )
        return null;
      return pImage.m_pElement;
    }

    /// <summary> The referenced element. </summary>
    private unsafe RALVONODataContainer.CDCImage   *m_pElement;
  }

  /// <summary>
  /// Describes an imagedescription reference within the wrapper
  /// </summary>
  public class InternalCPPDCImageDescriptionRef_Const : CPPDCImageDescriptionRef
  {
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="pElement">Native data container reference</param>
    public unsafe InternalCPPDCImageDescriptionRef_Const(RALVONODataContainer.CDCImageDescription* pElement)
    {
      m_pElement = pElement;
    }
    
    /// <summary>
    /// Returns the data container object pointer 
    /// </summary>
    public unsafe RALVONODataContainer.CDCImageDescription* Get()
    {
      return m_pElement;
    }

    public static unsafe RALVONODataContainer.CDCImageDescription* GetConstDCImageDescription(CPPDCImageDescriptionRef pElementRef)
    {
      TaldeVel.InternalCPPDCImageDescriptionRef_Const pImageDesc = 
        pElementRef as TaldeVel.InternalCPPDCImageDescriptionRef_Const;
      if ( pImageDesc == null )
        return null;
      return pImageDesc.m_pElement;
    }

    /// <summary> The referenced element. </summary>
    private unsafe RALVONODataContainer.CDCImageDescription   *m_pElement;
  }

  /// <summary>
  /// Describes an imagedescription reference within the wrapper
  /// </summary>
  internal class InternalCPPDCImageDescriptionRef : InternalCPPDCImageDescriptionRef_Const
  {
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="pElement">Native data container reference</param>
    public unsafe InternalCPPDCImageDescriptionRef( RALVONODataContainer.CDCImageDescription* pElement ) 
      : base(pElement)
    {
      // Stores its own copy in this class's field; the base class keeps a separate field that its
      // Get and GetConstDCImageDescription read.
      m_pElement = pElement;
    }
    
    /// <summary>
    /// Returns the data container object pointer 
    /// </summary>
    public unsafe RALVONODataContainer.CDCImageDescription* Get()
    {
      // Hides the base Get instead of overriding it, so a call through the base type reads the
      // base field.
      return m_pElement;
    }

    public static unsafe RALVONODataContainer.CDCImageDescription* GetDCImageDescription(CPPDCImageDescriptionRef pElementRef)
    {
      // The const wrapper fails this cast, so read-only references give null here and cannot be
      // written.
      TaldeVel.InternalCPPDCImageDescriptionRef pImageDesc = 
        pElementRef as TaldeVel.InternalCPPDCImageDescriptionRef;
      if ( pImageDesc == null )
        return null;
      return pImageDesc.m_pElement;
    }

    /// <summary> The referenced element. </summary>
    private unsafe RALVONODataContainer.CDCImageDescription   *m_pElement;
  }

  /// <summary>
  /// Describes a memory increment reference within the wrapper
  /// </summary>
  internal class InternalCPPDCMemoryIncrementRef : CPPDCMemoryIncrementRef
  {
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="pElement">Native data container reference</param>
    public unsafe InternalCPPDCMemoryIncrementRef( RALVONODataContainer.CDCMemoryIncrement* pElement )
    {
      m_pElement = pElement;
    }
    
    /// <summary>
    /// Returns the data container object pointer 
    /// </summary>
    public unsafe RALVONODataContainer.CDCMemoryIncrement* Get()
    {
      return m_pElement;
    }

    /// <summary>
    /// Constructors that read through this pointer dereference the result without a check, so
    /// passing any other reference type crashes them.
    /// </summary>
    public static unsafe RALVONODataContainer.CDCMemoryIncrement* GetDCMemoryIncrement(CPPDCMemoryIncrementRef pElementRef)
    {
      TaldeVel.InternalCPPDCMemoryIncrementRef pMemInc = 
        pElementRef as TaldeVel.InternalCPPDCMemoryIncrementRef;
      if ( pMemInc == null )
        return null;
      return pMemInc.m_pElement;
    }

    /// <summary> The referenced element. </summary>
    private unsafe RALVONODataContainer.CDCMemoryIncrement   *m_pElement;
  }

  /// <summary>
  /// Describes a dimension description reference within the wrapper
  /// </summary>
  internal class InternalCPPDCDimensionDescriptionRef : CPPDCDimensionDescriptionRef
  {
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="pElement">Native data container reference</param>
    public unsafe InternalCPPDCDimensionDescriptionRef( RALVONODataContainer.CDCDimensionDescription* pElement )
    {
      m_pElement = pElement;
    }
    
    /// <summary>
    /// Returns the data container object pointer 
    /// </summary>
    public unsafe RALVONODataContainer.CDCDimensionDescription* Get()
    {
      return m_pElement;
    }

    /// <summary>
    /// Returns null for a foreign or null reference; the dimension constructor does not check this
    /// before dereferencing.
    /// </summary>
    public static unsafe RALVONODataContainer.CDCDimensionDescription* GetDCDimensionDescription(CPPDCDimensionDescriptionRef pElementRef)
    {
      TaldeVel.InternalCPPDCDimensionDescriptionRef pDimDescrRef = 
        pElementRef as TaldeVel.InternalCPPDCDimensionDescriptionRef;
      if ( pDimDescrRef == null )
        return null;
      return pDimDescrRef.m_pElement;
    }

    /// <summary> The referenced element. </summary>
    private unsafe RALVONODataContainer.CDCDimensionDescription   *m_pElement;
  }

  /// <summary>
  /// Describes a channel description reference within the wrapper
  /// </summary>
  internal class InternalCPPDCChannelDescriptionRef : CPPDCChannelDescriptionRef
  {
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="pElement">Native data container reference</param>
    public unsafe InternalCPPDCChannelDescriptionRef( RALVONODataContainer.CDCChannelDescription* pElement )
    {
      m_pElement = pElement;
    }
    
    /// <summary>
    /// Returns the data container object pointer 
    /// </summary>
    public unsafe RALVONODataContainer.CDCChannelDescription* Get()
    {
      return m_pElement;
    }

    /// <summary>
    /// Same rule for channels: only the internal reference type yields a pointer, anything else
    /// gives null.
    /// </summary>
    public static unsafe RALVONODataContainer.CDCChannelDescription* GetDCChannelDescription(CPPDCChannelDescriptionRef pElementRef)
    {
      TaldeVel.InternalCPPDCChannelDescriptionRef pChanDescrRef = 
        pElementRef as TaldeVel.InternalCPPDCChannelDescriptionRef;
      if ( pChanDescrRef == null )
        return null;
      return pChanDescrRef.m_pElement;
    }

    /// <summary> The referenced element. </summary>
    private unsafe RALVONODataContainer.CDCChannelDescription   *m_pElement;
  }
}
