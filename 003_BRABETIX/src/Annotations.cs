/*
 * Declares a COM interface, extending IModel, whose Add and Open calls go to the COM object under
 * DispIds 500 and 0x1f5; Open passes a file name as a BSTR.
 */
namespace BRABETIX
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("3288B561-E693-11D2-97EE-006008716C0B"), TypeLibType((short) 0x1040)]
    public interface Annotations : IModel
    {
        [DispId(500), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Add();
        [DispId(0x1f5), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Open([MarshalAs(UnmanagedType.BStr)] string FileName);
    }
}
