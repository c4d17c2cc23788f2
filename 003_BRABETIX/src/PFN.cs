/*
 * Declares a COM interface with one method, SetEnv, that passes in a command string and returns a
 * reply string through an out BSTR.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BRABETIX
{
    [Guid("B75BBF18-0870-4D6B-81CE-E39561D02831")]
    [ComImport]
    [TypeLibType(4160)]
    public interface PFN : IModel
    {
        [DispId(300)]
        [TypeLibFunc(64)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetEnv([In] [MarshalAs(UnmanagedType.BStr)] string INcmd, [MarshalAs(UnmanagedType.BStr)] out string Outcmd);
    }
}
