/*
 * Extends the device container COM interface with tree operations: adding a node under a given
 * parent, reading the root, and three calls that pass integer settings to the native object. The
 * runtime builds a COM interface's vtable only from members declared on that interface. For that
 * reason, every IDeviceContainer member is redeclared here with new, in the same order and with
 * the same DispIds, so the inherited slots stay at the front. The tree members, from DispId 100
 * on, follow them.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BRABETIX
{
    [ComImport, Guid("04CB9CE4-3028-11D1-94AF-00A02479E7D5"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FHidden)]
    public interface IDeviceTreeContainer : IDeviceContainer
    {
        /// <summary>
        /// This redeclared block must stay identical to IDeviceContainer in order and signature.
        /// Moving or dropping one entry shifts every later slot, and calls then land on the wrong
        /// native method, including the tree members below.
        /// </summary>
        [DispId(1)]
        new int Count
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }

        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        new void DeleteAll();

        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        new void Activate([MarshalAs(UnmanagedType.IDispatch)] ref object device);

        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        new void DeActivate([MarshalAs(UnmanagedType.IDispatch)] ref object device);

        [DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        new int get_IsActivated([MarshalAs(UnmanagedType.IDispatch)] ref object device);

        [DispId(6)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        new void SaveAs([In, MarshalAs(UnmanagedType.BStr)] string newVal);

        [DispId(7)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        new void Save();

        [DispId(8)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        new void Load([In, MarshalAs(UnmanagedType.BStr)] string newVal);

        [DispId(9)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        new int AutoDetectMicrocontrollerVersion([In, MarshalAs(UnmanagedType.BStr)] string newVal);

        [DispId(10)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.BStr)]
        new string AutoDetectMicrocontrollerStatus([In, MarshalAs(UnmanagedType.BStr)] string newVal);

        [DispId(0)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        new object get_Item([In, MarshalAs(UnmanagedType.Struct)] object vIndex);

        /// <summary>
        /// Unlike IDevice.Add, this Add also takes the parent as a ref IDispatch argument, so
        /// callers must pass a variable that holds the parent. The result comes back as an
        /// IDispatch object that the caller has to cast.
        /// </summary>
        [DispId(100)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass, [In, MarshalAs(UnmanagedType.IDispatch)] ref object pValParent);

        [DispId(101)]
        object RootDevice
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(101)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        /// <summary>
        /// The five integers are passed by value in declaration order with no managed checks, so
        /// the native implementation alone decides what values it accepts.
        /// </summary>
        [DispId(102)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void SetXBlankingStateMachine(int Speed, int on1, int off1, int on2, int off2);

        [DispId(103)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void SetPhaseCalPoint(int Speed, int zoom, int phase);

        /// <summary>
        /// CreatePhaseArray takes its two sizes as plain ints, and SetPhaseCalPoint takes one
        /// Speed, zoom and phase per call. Neither returns a value, so only a failure HRESULT,
        /// raised as an exception, reports a problem.
        /// </summary>
        [DispId(104)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void CreatePhaseArray(int SpeedSize, int ZoomSize);
    }
}
