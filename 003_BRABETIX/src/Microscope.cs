/*
 * Declares a COM interface to a native microscope object. It hands out the stage as a COM
 * interface, reports and changes the active slot and the slot count, starts a fast autofocus and
 * switches the tube exit.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BRABETIX
{
    [Guid("D6719CD1-FE06-11D2-BBDB-00104B43E7C1")]
    [ComImport]
    [TypeLibType(4160)]
    public interface Microscope : IModel
    {
        /// <summary>
        /// The stage is marshalled as a COM interface pointer and wrapped by the runtime, not
        /// copied into a .NET object.
        /// </summary>
        [DispId(200)]
        Stage Stage { [DispId(200), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(201)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        int GetActiveSlot();

        /// <summary>
        /// The slot and the Turn flag go in one call, while GetActiveSlot and SlotCount only read.
        /// </summary>
        [DispId(202)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetActiveSlot([In] int newVal, [In] bool Turn);

        [DispId(203)]
        int SlotCount { [DispId(203), MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(204)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void StartFastAF(int NumberOfSamples);

        [DispId(205)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SwitchTubeExit(EMicroscopeTubeExitType eType);
    }
}
