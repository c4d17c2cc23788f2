using System;

namespace TaldeVel
{
  /// <summary> Reference to a data container object; the wrapper's internal subclass holds the native pointer. </summary>
  public abstract class CPPDCObjectRef
  {
  }

  /// <summary> Reference to a data container image. </summary>
  public abstract class CPPDCImageRef
  {
  }

  /// <summary> Reference to a data container image description. </summary>
  public abstract class CPPDCImageDescriptionRef
  {
  }

  /// <summary> Reference to a data container memory increment. </summary>
  public abstract class CPPDCMemoryIncrementRef
  {
  }

  /// <summary> Reference to a data container dimension description. </summary>
  public abstract class CPPDCDimensionDescriptionRef
  {
  }

  /// <summary> Reference to a data container channel description. </summary>
  public abstract class CPPDCChannelDescriptionRef
  {
  }

  /// <summary> Reference to a data container memory access. </summary>
  public abstract class CPPDCMemoryAccessRef
  {
  }

  /// <summary> Reference to a data container memory lock. </summary>
  public abstract class CPPDCMemoryLockRef
  {
  }

  /// <summary>
  /// Describes a memory access reference within the wrapper
  /// </summary>
  public class InternalCPPDCMemoryAccessRef : CPPDCMemoryAccessRef
  {
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="pElement">Native data container reference</param>
    public unsafe InternalCPPDCMemoryAccessRef(RALVONODataContainer.CDCMemoryAccess* pElement)
    {
      m_pElement = pElement;
    }

    /// <summary>
    /// Returns the data container object pointer 
    /// </summary>
    public unsafe RALVONODataContainer.CDCMemoryAccess* Get()
    {
      return m_pElement;
    }

    /// <summary> The referenced access. </summary>
    private unsafe RALVONODataContainer.CDCMemoryAccess   *m_pElement;
  }

  /// <summary>
  /// Describes a memory lock reference within the wrapper
  /// </summary>
  public class InternalCPPDCMemoryLockRef : CPPDCMemoryLockRef
  {
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="pElement">Native data container reference</param>
    public unsafe InternalCPPDCMemoryLockRef(RALVONODataContainer.CDCMemoryLock* pElement)
    {
      m_pElement = pElement;
    }

    /// <summary>
    /// Returns the data container object pointer 
    /// </summary>
    public unsafe RALVONODataContainer.CDCMemoryLock* Get()
    {
      return m_pElement;
    }

    /// <summary> The referenced lock. </summary>
    private unsafe RALVONODataContainer.CDCMemoryLock   *m_pElement;
  }
}
