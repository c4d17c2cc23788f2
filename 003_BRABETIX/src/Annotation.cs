/*
 * Declares a COM interface, identified by its GUID attribute, for reading a document's full name,
 * name and path as BSTR strings and for asking the COM object to close, save, activate or print
 * itself, or save under a new file name. It extends IModelDocument, so any implementer must also
 * provide those members.
 */
namespace BRABETIX
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("77C58A42-E778-11D2-97EF-006008716C0B"), TypeLibType((short) 0x1040)]
    public interface Annotation : IModelDocument
    {
        /// <summary>
        /// Each member carries a DispId so late-bound IDispatch callers reach it by number; the
        /// getters repeat the same id.
        /// </summary>
        [DispId(700)]
        string FullName { [DispId(700), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x2bd)]
        string Name { [DispId(0x2bd), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x2be)]
        string Path { [DispId(0x2be), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x2bf), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Close();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x2c0)]
        void Save();
        [DispId(0x2c2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Activate();
        [DispId(0x2c3), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Print();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(900)]
        void SaveAs([In, MarshalAs(UnmanagedType.BStr)] string FileName);
    }
}
