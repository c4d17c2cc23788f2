using System;
using System.Runtime.Serialization;

namespace TaldeVel
{
  /// <summary>
  /// Exception carrying an error code of the data container.
  /// </summary>
  public partial class DMException : ApplicationException
  {
    /// <summary>
    /// Private attribute. The thrown errorcode
    /// </summary>
    private int   m_ErrorCode;

    /// <summary>
    /// Construction
    /// </summary>
    /// <param name="ErrorCode">The errorcode</param>
    public DMException(int ErrorCode)
    {
      // Only the code is stored here; Message looks up the text from it each time it is read.
      m_ErrorCode = ErrorCode;
    }

    /// <summary>
    /// Public property to get the errorcode
    /// </summary>
    public int ErrorCode
    {
      get { return m_ErrorCode; }
    }

    /// <summary>
    /// Returns the string representation of this exception.
    /// </summary>
    public override string ToString()
    {
      return base.ToString ();
    }

    /// <summary>
    /// Stores the state of this exception in a serialized object.
    /// </summary>
    public override void GetObjectData(SerializationInfo info,
      StreamingContext context)
    {
      // Adds nothing of its own, so the error code is not written into the serialized data.
      base.GetObjectData (info, context);
    }


    /// <summary>
    /// Anounces the exception description by retrieving the message from the DM Container
    /// </summary>
    public override string Message
    {
      // Replaces the base message, so the text comes from GetDescription for the stored code and
      // not from a constructor argument.
      get { return GetDescription(); }
    }
  }
}
