/*
 * Declares a COM interface that the runtime binds to a native laser object, so managed code can
 * read the laser's name, output power and wavelength limits and can read or set its power state,
 * shutter state and wavelength. Calls are not run in .NET but pass through the runtime's COM
 * wrapper to the native object. Each property's getter and setter carry the same dispatch ID as
 * the property, so late-bound clients reach both under one ID.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BRABETIX
{
    /// <summary>
    /// The GUID names the native interface the runtime asks the COM object for, so a cast to Laser
    /// only succeeds if it matches.
    /// </summary>
    [Guid("33BA6312-FE07-11D2-BBDB-00104B43E7C1")]
    [ComImport]
    [TypeLibType(4160)]
    public interface Laser : IModel
    {
        [DispId(200)]
        string LaserName { [DispId(200), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(201)]
        EPowerState PowerState
        {
            [DispId(201), MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(201), MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }

        [DispId(202)]
        bool ShutterState
        {
            [DispId(202), MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(202), MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }

        [DispId(203)]
        double OutputPower { [DispId(203), MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(204)]
        int WavelengthMin { [DispId(204), MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(205)]
        int WavelengthMax { [DispId(205), MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(206)]
        int Wavelength
        {
            [DispId(206), MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(206), MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
    }
}
