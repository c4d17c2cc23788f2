/*
 * Declares a COM interface for a linear filter run by a native object. The caller sets the source
 * image name, filter type, kernel size, sharpening factor and one flag per axis, then calls Do,
 * which takes no arguments. All values live on the native object between calls, so the properties
 * act as a parameter block that Do reads. Each getter and setter shares its property's dispatch
 * ID.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BRABETIX
{
    [Guid("9D6CD7E1-0C59-11D4-91E7-00104B5785F5")]
    [ComImport]
    [TypeLibType(4160)]
    public interface LinearFiltering
    {
        [DispId(300)]
        string Source_Image
        {
            [DispId(300), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(300), MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [DispId(301)]
        EITCOMLinearFilteringFilterTyp FilterTyp
        {
            [DispId(301), MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(301), MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }

        [DispId(302)]
        int KernelSize
        {
            [DispId(302), MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(302), MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }

        /// <summary>
        /// Each axis has its own boolean with its own dispatch ID, 303 to 305, so the three are set
        /// in separate calls and any mix of them can be chosen.
        /// </summary>
        [DispId(303)]
        bool DoXDirectionFiltering
        {
            [DispId(303), MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(303), MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }

        [DispId(304)]
        bool DoYDirectionFiltering
        {
            [DispId(304), MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(304), MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }

        [DispId(305)]
        bool DoZDirectionFiltering
        {
            [DispId(305), MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(305), MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }

        /// <summary>
        /// SharpFactor is the only floating-point setting here; KernelSize is a whole number.
        /// </summary>
        [DispId(306)]
        double SharpFactor
        {
            [DispId(306), MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(306), MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }

        /// <summary>
        /// Do has no parameters and returns nothing, so set the source and every filter setting
        /// before calling it.
        /// </summary>
        [DispId(400)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Do();
    }
}
