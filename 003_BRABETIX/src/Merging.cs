/*
 * Declares a COM interface that merges two source images on a native object. The caller names both
 * sources, sets an amplitude range for each, chooses how overlap is combined and which resolution
 * option to use, and then calls Do. SetDim and SetChannelDim place the two sources against each
 * other, one axis per SetDim call, and ResetSetting takes no arguments. All of these only change
 * state held by the native object, so they must come before Do, which takes nothing and returns
 * nothing.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BRABETIX
{
    [Guid("A345B319-C33D-4DB7-A058-779CD03C28D7")]
    [ComImport]
    [TypeLibType(4160)]
    public interface Merging
    {
        [DispId(300)]
        string Source_Image1
        {
            [DispId(300), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(300), MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [DispId(301)]
        string Source_Image2
        {
            [DispId(301), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(301), MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// Amplitude limits come as a minimum and maximum per input, suffix 1 and suffix 2 matching
        /// the two Source_Image properties.
        /// </summary>
        [DispId(302)]
        double AmplitudeMin1
        {
            [DispId(302), MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(302), MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }

        [DispId(303)]
        double AmplitudeMax1
        {
            [DispId(303), MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(303), MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }

        [DispId(304)]
        double AmplitudeMin2
        {
            [DispId(304), MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(304), MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }

        [DispId(305)]
        double AmplitudeMax2
        {
            [DispId(305), MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(305), MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }

        /// <summary>
        /// OverlapOption uses the calculation operation enum, and ResolutionOption uses the bit
        /// converter option enum.
        /// </summary>
        [DispId(306)]
        EITCOMCalculationOperationTyp OverlapOption
        {
            [DispId(306), MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(306), MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }

        [DispId(307)]
        EITCOMBitConverterOptionTyp ResolutionOption
        {
            [DispId(307), MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(307), MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }

        [DispId(308)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ResetSetting();

        /// <summary>
        /// Each call names one axis through EITCOMDegreeOfFreedom and gives a shift and a size for
        /// each source. ResultElementNumber is a C# optional parameter, so the compiler fills in 0
        /// at any call site that leaves it out, and the native method always receives a value.
        /// </summary>
        [DispId(309)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetDim(
            [In] EITCOMDegreeOfFreedom Dim,
            [In] double Shift1,
            [In] double Size1,
            [In] double Shift2,
            [In] double Size2,
            [In] int ResultElementNumber = 0);

        /// <summary>
        /// Takes one start value per source, in the same 1 then 2 order as SetDim.
        /// </summary>
        [DispId(310)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetChannelDim([In] int Start1, [In] int Start2);

        /// <summary>
        /// Uses the sources, ranges, options and dimensions already set on the object.
        /// </summary>
        [DispId(400)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Do();
    }
}
