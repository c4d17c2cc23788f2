/*
 * Declares three COM dual interfaces through which managed code calls external device objects,
 * either early-bound through the vtable or late-bound through IDispatch. Each interface repeats
 * the same leading block of members with identical dispatch IDs (1 to 3, 100 to 108, 0, 200 and
 * 201). Two of them then add their own members from ID 300 upward. Strings cross as BSTRs, object
 * arguments and the _Choices results as VARIANTs, and device references as IDispatch pointers. No
 * state is kept on the managed side: every call goes straight to the COM object, and a failing
 * HRESULT surfaces as a thrown exception.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BRABETIX
{
    /// <summary>
    /// The runtime builds the vtable of a ComImport interface from this interface's own declaration
    /// order, so the repeated leading members must stay first and in exactly this sequence. Moving
    /// or inserting a member shifts every later slot, and early-bound calls would then land on the
    /// wrong function; late-bound calls would still resolve, because they look members up by
    /// DispId. The device-specific members from DispId 300 follow the shared block.
    /// </summary>
    [ComImport, Guid("B25DA30C-6227-4286-B9FA-C7E3738C1448"), TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FHidden)]
    public interface IAlignerControlUnit : ILogicalDevice
    {
        /// <summary>
        /// The declaration has no body and is marked InternalCall, so the call is forwarded to the
        /// COM object and there is no managed implementation to change here.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void Beep();
        /// <summary>
        /// Getter and setter share DispId 2 as a property get/put pair, and both marshal the value
        /// as a BSTR. A null string crosses as a null BSTR rather than an empty one.
        /// </summary>
        [DispId(2)]
        string Name
        {
            [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(2)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(2), TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        [DispId(3)]
        int ID
        {
            [DispId(3), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        /// <summary>
        /// The class name goes out as a BSTR, and the result comes back as a raw IDispatch
        /// reference typed as object. The caller must cast it to one of these interfaces, which
        /// triggers a QueryInterface, or use it late-bound before typed members are available.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(100), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);
        [DispId(101)]
        string Class
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(101), TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        [DispId(102)]
        int SubNodes
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(102), TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }
        [DispId(103)]
        int RefCount
        {
            [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(103)]
            get;
        }
        [DispId(104)]
        int State
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(104), TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }
        /// <summary>
        /// The VARIANT result is converted to the matching boxed .NET value: a VT_I4 becomes a
        /// boxed int, a BSTR becomes a string and a SAFEARRAY becomes an Array. Check the runtime
        /// type before casting.
        /// </summary>
        [DispId(105)]
        object State_Choices
        {
            [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(105)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
        [DispId(106)]
        int Calibrateable
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(106), TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }
        /// <summary>
        /// This is the one shared member without the FHidden flag, so it stays visible in
        /// type-library browsers. It takes nothing and returns nothing, so a failure shows up only
        /// as an exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(107)]
        void DoCalibration();
        /// <summary>
        /// DispId 0 makes this the default member, so late-bound callers can index the object
        /// directly. The index is a VARIANT, so a number or a string can both be passed, and
        /// interpreting it is up to the COM object.
        /// </summary>
        [DispId(0)]
        object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex]
        {
            [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
        [DispId(108)]
        int TotalSubNodes
        {
            [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(108)]
            get;
        }
        /// <summary>
        /// Getter and setter share DispId 200. The setter accepts any object that can be handed
        /// over as IDispatch; passing a managed object makes the runtime expose a COM callable
        /// wrapper for it.
        /// </summary>
        [DispId(200)]
        object PhysicalDevice
        {
            [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(200)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(200)]
            [param: In, MarshalAs(UnmanagedType.IDispatch)]
            set;
        }
        [DispId(201)]
        object PhysicalDevice_Choices
        {
            [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(201)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
        /// <summary>
        /// The enum crosses COM as its underlying integer, so a value the enum does not name can
        /// still arrive here. Code that switches over it needs a default branch.
        /// </summary>
        [DispId(300)]
        EAlignerControlUnit UnitID
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(300), TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }
        /// <summary>
        /// This getter and the ones that follow it up to DispId 305 have no setter, so these values
        /// can be read but not changed through this interface.
        /// </summary>
        [DispId(301)]
        int OffsetX
        {
            [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(301)]
            get;
        }
        [DispId(302)]
        int OffsetY
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(302), TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }
        /// <summary>
        /// The int and double getters map to 32-bit integers and 64-bit floating-point values; no
        /// scaling or unit conversion happens on the managed side.
        /// </summary>
        [DispId(303)]
        int AutogainMaxVoltage
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(303), TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }
        [DispId(304)]
        double AutogainOPR
        {
            [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(304)]
            get;
        }
        [DispId(305)]
        double CorrCoeffThreshold
        {
            [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(305)]
            get;
        }
    }

    /// <summary>
    /// This interface carries the same leading block and DispIds as the one above, so the same
    /// ordering rule applies. Its own members from DispId 300 onward must also keep their relative
    /// order, because they occupy the vtable slots after the shared block.
    /// </summary>
    [ComImport, Guid("2D2AA411-CF83-11D1-972A-006008657DC4"), TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FHidden)]
    public interface IAotf : ILogicalDevice
    {
        [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(1)]
        void Beep();
        [DispId(2)]
        string Name
        {
            [DispId(2), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        [DispId(3)]
        int ID
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(3), TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }
        [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(100)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);
        [DispId(101)]
        string Class
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(101), TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        [DispId(102)]
        int SubNodes
        {
            [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(102)]
            get;
        }
        [DispId(103)]
        int RefCount
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(103), TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }
        [DispId(104)]
        int State
        {
            [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(104)]
            get;
        }
        [DispId(105)]
        object State_Choices
        {
            [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(105)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
        [DispId(106)]
        int Calibrateable
        {
            [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(106)]
            get;
        }
        [MethodImpl(MethodImplOptions.InternalCall), DispId(107)]
        void DoCalibration();
        [DispId(0)]
        object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex]
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0), TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
        [DispId(108)]
        int TotalSubNodes
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(108), TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }
        [DispId(200)]
        object PhysicalDevice
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(200), TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(200), TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [param: In, MarshalAs(UnmanagedType.IDispatch)]
            set;
        }
        [DispId(201)]
        object PhysicalDevice_Choices
        {
            [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(201)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
        /// <summary>
        /// This is a read-only BSTR. Inside the interface the member name shadows System.Type only
        /// for simple-name lookup, and callers reach it through the instance as usual.
        /// </summary>
        [DispId(300)]
        string Type
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(300), MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        [DispId(301)]
        int NumberOfLaserLines
        {
            [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(301)]
            get;
        }
        /// <summary>
        /// IntensityDevMin and IntensityDevMax are read-write ints. The [In] on the setters only
        /// states direction, since the value is passed by value, and no range check happens on the
        /// managed side, so any limits are up to the COM object.
        /// </summary>
        [DispId(302)]
        int IntensityDevMin
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall), DispId(302)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(302), TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [param: In]
            set;
        }
        [DispId(303)]
        int IntensityDevMax
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(303), TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(303), TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [param: In]
            set;
        }
        /// <summary>
        /// IntensityMin and IntensityMax are read-write doubles. Each has a read-only string
        /// companion at DispIds 306 and 307, which has no setter.
        /// </summary>
        [DispId(304)]
        double IntensityMin
        {
            [DispId(304), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
            [DispId(304), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [param: In]
            set;
        }
        [DispId(305)]
        double IntensityMax
        {
            [DispId(305), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall), DispId(305)]
            [param: In]
            set;
        }
        [DispId(306)]
        string IntensityMin_Unit
        {
            [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(306)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        [DispId(307)]
        string IntensityMax_Unit
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(307), TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        /// <summary>
        /// UVThreshold is a read-write int with a read-only string companion at DispId 309, which
        /// follows the same get-only pattern as the two above.
        /// </summary>
        [DispId(308)]
        int UVThreshold
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(308), TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
            [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(308), MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        [DispId(309)]
        string UVThreshold_Unit
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(309), TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        /// <summary>
        /// C# cannot declare a named property that takes an index, so the indexed property at
        /// DispId 310 appears as this SpecialName get_/set_ method pair sharing one DispId. The
        /// index comes first: set_IntensityDev(2, 50) sends 50 for index 2, and get_IntensityDev(2)
        /// asks for the value at index 2.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), SpecialName, DispId(310)]
        int get_IntensityDev([In] int Index);
        /// <summary>
        /// The setter half of the DispId 310 pair. Its slot must stay directly after the getter so
        /// that early-bound calls keep matching the vtable order.
        /// </summary>
        [TypeLibFunc(TypeLibFuncFlags.FHidden), SpecialName, DispId(310), MethodImpl(MethodImplOptions.InternalCall)]
        void set_IntensityDev([In] int Index, [In] int pVal);
        /// <summary>
        /// This method is not PreserveSig, so the returned int is the method's retval and not the
        /// HRESULT. The runtime consumes the HRESULT itself and turns a failure into an exception
        /// before any value is returned.
        /// </summary>
        [TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall), DispId(311)]
        int ChangeWavelength([In] int Wavelength, [In] int lineindex);
        /// <summary>
        /// The result is an int rather than a bool, so callers compare the number themselves and no
        /// VARIANT_BOOL conversion is involved.
        /// </summary>
        [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(312), MethodImpl(MethodImplOptions.InternalCall)]
        int CanDoChangeWavelength();
    }

    /// <summary>
    /// This interface consists only of the shared leading block. Its GUID is what distinguishes it
    /// from the other two, so casting a COM object to IAxis succeeds only if that object answers
    /// QueryInterface for this GUID.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FHidden), Guid("0D64D580-572B-11D4-81C7-00105AF36AA1")]
    public interface IAxis : ILogicalDevice
    {
        [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
        void Beep();
        [DispId(2)]
        string Name
        {
            [DispId(2), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(2), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        [DispId(3)]
        int ID
        {
            [DispId(3), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        [MethodImpl(MethodImplOptions.InternalCall), DispId(100), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);
        [DispId(101)]
        string Class
        {
            [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(101)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        [DispId(102)]
        int SubNodes
        {
            [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(102)]
            get;
        }
        [DispId(103)]
        int RefCount
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(103), TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }
        [DispId(104)]
        int State
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(104), TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }
        [DispId(105)]
        object State_Choices
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(105), TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
        [DispId(106)]
        int Calibrateable
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(106), TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }
        /// <summary>
        /// DoCalibration again lacks FHidden here and keeps its DispId of 107, so late-bound calls
        /// by that ID behave the same whichever of the three interfaces was used to obtain the
        /// object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(107)]
        void DoCalibration();
        /// <summary>
        /// As in the other interfaces, this default member takes a VARIANT index and returns an
        /// IDispatch reference that needs a cast before typed use.
        /// </summary>
        [DispId(0)]
        object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex]
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0), MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
        [DispId(108)]
        int TotalSubNodes
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(108), TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }
        [DispId(200)]
        object PhysicalDevice
        {
            [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(200)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(200), TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [param: In, MarshalAs(UnmanagedType.IDispatch)]
            set;
        }
        /// <summary>
        /// This returns a VARIANT converted to a boxed .NET value in the same way as State_Choices,
        /// so its runtime type must be checked before casting. As the last slot of the shared
        /// block, it must stay in place.
        /// </summary>
        [DispId(201)]
        object PhysicalDevice_Choices
        {
            [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(201)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
    }
}
