/*
 * Declares a COM interface for one leveling step run by a native object. The caller names the
 * source image, then sets the interpolation type, sample step width and threshold through
 * properties, and finally calls Do. Every call passes through the runtime's COM wrapper.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BRABETIX
{
    [Guid("87438C36-6E0E-11D4-920E-00500443E973")]
    [ComImport]
    [TypeLibType(4160)]
    public interface Leveling
    {
        [DispId(300)]
        string Source_Image
        {
            // The string crosses as a COM BSTR both ways, and the setter's [In] marshals it from
            // caller to object only.
            [DispId(300), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(300), MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [DispId(301)]
        EITCOMAmplitudeFittingInterpolationTyp InterpolationTyp
        {
            [DispId(301), MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(301), MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }

        [DispId(302)]
        int SampleStepWidth
        {
            [DispId(302), MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(302), MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }

        [DispId(303)]
        int Threshold
        {
            [DispId(303), MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(303), MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }

        /// <summary>
        /// Do takes no arguments and returns nothing, so the only input it can use is the state set
        /// on the object beforehand; set Source_Image and the other properties first.
        /// </summary>
        [DispId(400)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Do();
    }
}
