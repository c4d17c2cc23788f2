/*
 * Declares a COM interface for an orthogonal projection run by a native object. The caller names
 * the source image, picks the projection type and the axis to project along, and sets a threshold,
 * a transparency factor, and flags for rescaling and for inverting the direction. Do then runs the
 * projection with those settings; it takes no arguments. Every property is a getter and setter
 * pair under one dispatch ID, and the values persist on the native object across calls.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BRABETIX
{
    [Guid("D3F50371-0BD6-11D4-91E7-00104B5785F5")]
    [TypeLibType(4160)]
    [ComImport]
    public interface OrthoProjection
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
        int ProjectionThreshold
        {
            [DispId(301), MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(301), MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }

        /// <summary>
        /// Binding goes by dispatch ID 302, not by this lower-case name, so the name can differ in
        /// style from the others without effect on the COM call.
        /// </summary>
        [DispId(302)]
        bool doReScaleToMaximum
        {
            [DispId(302), MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(302), MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }

        [DispId(303)]
        bool InvertDirection
        {
            [DispId(303), MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(303), MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }

        [DispId(304)]
        EITCOMProjectionTyp Projection_Option
        {
            [DispId(304), MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(304), MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }

        /// <summary>
        /// TransparentFactor is the one floating-point setting; the threshold is an integer.
        /// </summary>
        [DispId(305)]
        double TransparentFactor
        {
            [DispId(305), MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(305), MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }

        /// <summary>
        /// Uses the same EITCOMDegreeOfFreedom enum that Merging.SetDim takes for its axis.
        /// </summary>
        [DispId(306)]
        EITCOMDegreeOfFreedom ProjectionDirection
        {
            [DispId(306), MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(306), MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }

        /// <summary>
        /// Set the source and all projection settings before this call, because it has no other way
        /// to receive them.
        /// </summary>
        [DispId(400)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Do();
    }
}
