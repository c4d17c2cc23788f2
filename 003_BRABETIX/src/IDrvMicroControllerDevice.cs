/*
 * Declares the COM interface for a device tied to a microcontroller, exposing the same node
 * members as the stepper interfaces plus a MicroController reference and its list of choices. Each
 * member is an InternalCall stub the runtime forwards to the native object, with strings marshaled
 * as BSTRs, object references as IDispatch and the Choices values as VARIANTs. Declaration order
 * defines the vtable slots of this dual interface, so members must not be moved, added in between
 * or removed.
 */
namespace BRABETIX
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Casting a wrapper to this type queries the native object for this Guid; if the object does
    /// not implement it, the cast throws.
    /// </summary>
    [TypeLibType((short) 0x1050), Guid("F6FFBE86-F497-11D1-9732-006008657DC4"), ComImport]
    public interface IDrvMicroControllerDevice : IPhysicalDevice
    {
        [DispId(1), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)]
        void Beep();
        [DispId(2)]
        string Name
        {
            [DispId(2), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40), DispId(2)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        [DispId(3)]
        int ID { [TypeLibFunc((short) 0x40), DispId(3), MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// Add returns IDispatch typed as object, so the caller casts the result to whichever of
        /// these interfaces the native object supports.
        /// </summary>
        [DispId(100), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);
        [DispId(0x65)]
        string Class { [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40), DispId(0x65)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x66)]
        int SubNodes { [DispId(0x66), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(0x67)]
        int RefCount { [TypeLibFunc((short) 0x40), DispId(0x67), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(0x68)]
        int State { [TypeLibFunc((short) 0x40), DispId(0x68), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(0x69)]
        object State_Choices { [TypeLibFunc((short) 0x40), DispId(0x69), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        [DispId(0x6a)]
        int Calibrateable { [DispId(0x6a), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(0x6b), MethodImpl(MethodImplOptions.InternalCall)]
        void DoCalibration();
        /// <summary>
        /// DispId 0 makes this the default member for late binding, and vIndex is passed as a
        /// VARIANT.
        /// </summary>
        [DispId(0)]
        object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex] { [MethodImpl(MethodImplOptions.InternalCall), DispId(0), TypeLibFunc((short) 0x40)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [DispId(0x6c)]
        int TotalSubNodes { [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40), DispId(0x6c)] get; }
        /// <summary>
        /// MicroController uses DispId 300, as Controller does on the stepper interfaces, so a
        /// late-bound call by that id reaches one or the other depending on the interface behind
        /// the IDispatch.
        /// </summary>
        [DispId(300)]
        object MicroController
        {
            [TypeLibFunc((short) 0x40), DispId(300), MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40), DispId(300)]
            [param: In, MarshalAs(UnmanagedType.IDispatch)]
            set;
        }
        /// <summary>
        /// MicroController_Choices is returned as a VARIANT converted to object; its runtime type
        /// comes from the native side and must be checked before casting.
        /// </summary>
        [DispId(0x12d)]
        object MicroController_Choices { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x12d), TypeLibFunc((short) 0x40)] [return: MarshalAs(UnmanagedType.Struct)] get; }
    }
}
