using System;
using System.Runtime.InteropServices;
using RALVONODataContainer;

namespace TaldeVel
{
  public partial class WrapperTools
  {
    /// <summary>
    /// Returns the text of a data container string and frees the string's buffer.
    /// </summary>
    internal static unsafe string TakeDCString(CDCString* DCString)
    {
      string Ret = new string(DCStringFunctions.GetChars(DCString));
      DCStringFunctions.Free(DCString);
      return Ret;
    }
  }

  public partial class DCStringConv
  {
    /// <summary>
    /// Frees the buffer when the object is collected.
    /// </summary>
    ~DCStringConv()
    {
      Free();
    }

    /// <summary>
    /// Frees the buffer; Get returns null afterwards.
    /// </summary>
    private unsafe void Free()
    {
      if (m_pChars != null)
        Marshal.FreeHGlobal(new IntPtr(m_pChars));
      m_pChars = null;
    }
  }
}
