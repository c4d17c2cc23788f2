// Stands in for the native data container's string type (CDCString) and its helper functions.
using System;
using System.Runtime.InteropServices;

namespace RALVONODataContainer
{
  /// <summary>
  /// A UTF-16 string in unmanaged memory, ending in a null character. The string owns its buffer.
  /// </summary>
  public unsafe struct CDCString
  {
    /// <summary> The characters, or null for an empty string. </summary>
    public char* m_pChars;

    /// <summary> Number of characters without the terminating null. </summary>
    public int   m_Length;
  }

  /// <summary>
  /// Functions on CDCString.
  /// </summary>
  public static unsafe class DCStringFunctions
  {
    /// <summary>
    /// Copies the null terminated characters into the string; the old buffer is freed.
    /// </summary>
    public static void SetChars(CDCString* pString, char* pChars)
    {
      int Length = 0;
      if (pChars != null)
        while (pChars[Length] != '\0')
          ++Length;
      Free(pString);
      char* pNew = (char*)Marshal.AllocHGlobal((Length + 1) * sizeof(char)).ToPointer();
      for (int i = 0; i < Length; ++i)
        pNew[i] = pChars[i];
      pNew[Length] = '\0';
      pString->m_pChars = pNew;
      pString->m_Length = Length;
    }

    /// <summary>
    /// Returns the characters of the string; null for a string that was never set.
    /// </summary>
    public static char* GetChars(CDCString* pString)
    {
      return pString->m_pChars;
    }

    /// <summary>
    /// Releases the buffer of the string.
    /// </summary>
    public static void Free(CDCString* pString)
    {
      if (pString->m_pChars != null)
        Marshal.FreeHGlobal(new IntPtr(pString->m_pChars));
      pString->m_pChars = null;
      pString->m_Length = 0;
    }

    /// <summary> Sets the string from managed text. </summary>
    internal static void Set(CDCString* pString, string Text)
    {
      fixed (char* pChars = (Text ?? ""))
        SetChars(pString, pChars);
    }

    /// <summary> Returns the string as managed text. </summary>
    internal static string Get(CDCString* pString)
    {
      return (pString->m_pChars == null) ? "" : new string(pString->m_pChars, 0, pString->m_Length);
    }

    /// <summary> Returns null terminated characters as managed text. </summary>
    internal static string FromChars(char* pChars)
    {
      return (pChars == null) ? "" : new string(pChars);
    }
  }
}
