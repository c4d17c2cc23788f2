/*
 * Declares a second COM interface, with its own GUID, that also derives from ILogicalDevice and
 * exposes the same device members under the same dispatch identifiers as IScanDataSource. Because
 * those identifiers match, late-bound code can drive either interface alike through IDispatch.
 * Early-bound calls go through this interface's own vtable, whose slot order follows the
 * declarations below.
 */
namespace BRABETIX
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Casting a COM object to IShutter asks it, through QueryInterface, for this GUID. If the
    /// object does not answer for it, the cast throws InvalidCastException.
    /// </summary>
    [ComImport, TypeLibType(4176), Guid("27DEC21E-CAFD-11D1-9729-006008657DC4")]
    public interface IShutter : ILogicalDevice
    {
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(0x40)]
        void Beep();
        /// <summary>
        /// The setter passes the string in as a BSTR. The getter returns a BSTR that interop turns
        /// into a managed string.
        /// </summary>
        [DispId(2)]
        string Name
        {
            [DispId(2), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(0x40)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(2), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(0x40)]
            [param: MarshalAs(UnmanagedType.BStr), In]
            set;
        }
        [DispId(3)]
        int ID
        {
            [TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall), DispId(3)]
            get;
        }
        /// <summary>
        /// Add takes the class string as a BSTR and yields an IDispatch pointer typed as object, so
        /// the caller casts it or calls it late-bound.
        /// </summary>
        [TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall), DispId(100)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);
        [DispId(0x65)]
        string Class
        {
            [TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall), DispId(0x65)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        [DispId(0x66)]
        int SubNodes
        {
            [DispId(0x66), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        [DispId(0x67)]
        int RefCount
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x67), TypeLibFunc(0x40)]
            get;
        }
        /// <summary>
        /// Only a getter is declared, so nothing in this interface writes State.
        /// </summary>
        [DispId(0x68)]
        int State
        {
            [TypeLibFunc(0x40), DispId(0x68), MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        /// <summary>
        /// This getter returns a VARIANT, so the caller must inspect its runtime type before using
        /// it.
        /// </summary>
        [DispId(0x69)]
        object State_Choices
        {
            [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(0x40), DispId(0x69)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
        [DispId(0x6a)]
        int Calibrateable
        {
            [DispId(0x6a), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        /// <summary>
        /// Unlike its neighbours, DoCalibration carries no hidden flag. Nothing here ties the call
        /// to the value of Calibrateable.
        /// </summary>
        [DispId(0x6b), MethodImpl(MethodImplOptions.InternalCall)]
        void DoCalibration();
        /// <summary>
        /// DispId 0 makes this the default member for late-bound callers. The index crosses as a
        /// VARIANT and the result as an IDispatch pointer.
        /// </summary>
        [DispId(0)]
        object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex]
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0), TypeLibFunc(0x40)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
        [DispId(0x6c)]
        int TotalSubNodes
        {
            [DispId(0x6c), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(0x40)]
            get;
        }
        /// <summary>
        /// Both accessors pass the object as an IDispatch pointer, so a value assigned here must be
        /// a COM object exposing IDispatch.
        /// </summary>
        [DispId(200)]
        object PhysicalDevice
        {
            [TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall), DispId(200)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
            [TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall), DispId(200)]
            [param: In, MarshalAs(UnmanagedType.IDispatch)]
            set;
        }
        [DispId(0xc9)]
        object PhysicalDevice_Choices
        {
            [TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall), DispId(0xc9)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
    }
}
