/*
 * Declares a COM interface through which managed code drives an unmanaged object, with no managed
 * implementation: every call is routed by the runtime to the COM server. The dispatch IDs fall
 * into three groups. IDs 0–108 cover the object tree: its name, adding children by a class string,
 * counts, state, calibration and the default indexer. IDs 300–301 hold a controller link, and IDs
 * 500–547 hold device settings. Integers cross as plain ints and text as BSTR, while the three
 * *_Choices members and the indexer argument cross as VARIANT.
 */
namespace BRABETIX
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// ComImport with this Guid makes the runtime obtain the interface by QueryInterface for that
    /// IID on the underlying COM object. TypeLibType 0x1050 combines the TypeLibTypeFlags
    /// FDispatchable, FDual and FHidden, so members are reachable both through vtable slots and
    /// through IDispatch by DispId. Early-bound calls use slots in declaration order, so
    /// reordering, removing or inserting members here breaks callers even when every DispId stays
    /// the same.
    /// </summary>
    [Guid("024B6615-5C92-4D33-B963-BB87BFE452AE"), TypeLibType((short) 0x1050), ComImport]
    public interface IDrvQuasarAotfV1 : IDrvQuasarControllerV1Device
    {
        /// <summary>
        /// InternalCall leaves the body to the runtime's COM call path. TypeLibFunc 0x40 is
        /// FHidden, which only hides the member from type-library browsers. Without PreserveSig, a
        /// failing HRESULT from any member here is thrown as an exception rather than returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1), TypeLibFunc((short) 0x40)]
        void Beep();

        /// <summary>
        /// The getter receives a BSTR that the runtime copies into a managed string and frees. The
        /// setter allocates a BSTR from the managed string for the duration of the call.
        /// </summary>
        [DispId(2)]
        string Name
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall), DispId(2), TypeLibFunc((short) 0x40)]
            get;
            [param: In, MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall), DispId(2), TypeLibFunc((short) 0x40)]
            set;
        }

        [DispId(3)]
        int ID
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(3), TypeLibFunc((short) 0x40)]
            get;
        }

        /// <summary>
        /// sClass is passed in as a BSTR. The result is an IDispatch pointer wrapped as object, so
        /// a caller casts it to a specific interface, and that cast performs a QueryInterface on
        /// the returned object.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.InternalCall), DispId(100), TypeLibFunc((short) 0x40)]
        object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);

        [DispId(101)]
        string Class
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall), DispId(101), TypeLibFunc((short) 0x40)]
            get;
        }

        [DispId(102)]
        int SubNodes
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(102), TypeLibFunc((short) 0x40)]
            get;
        }

        [DispId(103)]
        int RefCount
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(103), TypeLibFunc((short) 0x40)]
            get;
        }

        [DispId(104)]
        int State
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(104), TypeLibFunc((short) 0x40)]
            get;
        }

        /// <summary>
        /// UnmanagedType.Struct marshals object as a VARIANT, so the managed value takes whatever
        /// runtime type the server stores in it. Callers must test the type before using the value.
        /// </summary>
        [DispId(105)]
        object State_Choices
        {
            [return: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.InternalCall), DispId(105), TypeLibFunc((short) 0x40)]
            get;
        }

        [DispId(106)]
        int Calibrateable
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(106), TypeLibFunc((short) 0x40)]
            get;
        }

        /// <summary>
        /// DoCalibration carries no TypeLibFunc flag, so unlike its neighbours it is not hidden. It
        /// returns nothing, so a failed calibration shows up only as an exception from the HRESULT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(107)]
        void DoCalibration();

        /// <summary>
        /// DispId 0 is DISPID_VALUE, the default member, exposed to C# as an indexer. vIndex
        /// travels as a VARIANT, so an int or a string both reach the server unchanged. The result
        /// comes back as IDispatch.
        /// </summary>
        [DispId(0)]
        object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex]
        {
            [return: MarshalAs(UnmanagedType.IDispatch)]
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0), TypeLibFunc((short) 0x40)]
            get;
        }

        [DispId(108)]
        int TotalSubNodes
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(108), TypeLibFunc((short) 0x40)]
            get;
        }

        /// <summary>
        /// Both accessors carry an IDispatch pointer. Assigning a COM object passes its IDispatch
        /// interface, and reading returns a runtime-callable wrapper around whatever the server
        /// holds.
        /// </summary>
        [DispId(300)]
        object Controller
        {
            [return: MarshalAs(UnmanagedType.IDispatch)]
            [MethodImpl(MethodImplOptions.InternalCall), DispId(300), TypeLibFunc((short) 0x40)]
            get;
            [param: In, MarshalAs(UnmanagedType.IDispatch)]
            [MethodImpl(MethodImplOptions.InternalCall), DispId(300), TypeLibFunc((short) 0x40)]
            set;
        }

        /// <summary>
        /// Like State_Choices, this is a VARIANT whose contents this declaration does not
        /// constrain.
        /// </summary>
        [DispId(301)]
        object Controller_Choices
        {
            [return: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.InternalCall), DispId(301), TypeLibFunc((short) 0x40)]
            get;
        }

        /// <summary>
        /// IntensityMin and IntensityMax are separate property calls, so changing both sends two
        /// independent requests in whatever order the caller writes them.
        /// </summary>
        [DispId(500)]
        int IntensityMin
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(500), TypeLibFunc((short) 0x40)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall), DispId(500), TypeLibFunc((short) 0x40)]
            set;
        }

        [DispId(501)]
        int IntensityMax
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(501), TypeLibFunc((short) 0x40)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall), DispId(501), TypeLibFunc((short) 0x40)]
            set;
        }

        /// <summary>
        /// Read-only count at DispId 504. The declared per-line settings that follow cover exactly
        /// eight indices, 0 through 7.
        /// </summary>
        [DispId(504)]
        int NumberOfLaserLines
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(504), TypeLibFunc((short) 0x40)]
            get;
        }

        /// <summary>
        /// Each laser-line index n uses three DispIds: LaserLine at 505+5n, its unit string at
        /// 507+5n and PhysicalChannel at 508+5n. For example, n = 3 gives 520, 522 and 523. Offsets
        /// 1 and 4 within each step are not declared, so a new member for one line must keep this
        /// arithmetic to stay consistent.
        /// </summary>
        [DispId(505)]
        int LaserLine0
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(505), TypeLibFunc((short) 0x40)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall), DispId(505), TypeLibFunc((short) 0x40)]
            set;
        }

        /// <summary>
        /// Read-only BSTR paired with LaserLine0. No setter exists, so the unit cannot be changed
        /// through this interface.
        /// </summary>
        [DispId(507)]
        string LaserLine0_Unit
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall), DispId(507), TypeLibFunc((short) 0x40)]
            get;
        }

        [DispId(508)]
        int PhysicalChannel0
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(508), TypeLibFunc((short) 0x40)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall), DispId(508), TypeLibFunc((short) 0x40)]
            set;
        }

        /// <summary>
        /// Follows the same five-step DispId pattern, with 510, 512 and 513 for index 1.
        /// </summary>
        [DispId(510)]
        int LaserLine1
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(510), TypeLibFunc((short) 0x40)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall), DispId(510), TypeLibFunc((short) 0x40)]
            set;
        }

        [DispId(512)]
        string LaserLine1_Unit
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall), DispId(512), TypeLibFunc((short) 0x40)]
            get;
        }

        [DispId(513)]
        int PhysicalChannel1
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(513), TypeLibFunc((short) 0x40)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall), DispId(513), TypeLibFunc((short) 0x40)]
            set;
        }

        [DispId(515)]
        int LaserLine2
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(515), TypeLibFunc((short) 0x40)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall), DispId(515), TypeLibFunc((short) 0x40)]
            set;
        }

        [DispId(517)]
        string LaserLine2_Unit
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall), DispId(517), TypeLibFunc((short) 0x40)]
            get;
        }

        [DispId(518)]
        int PhysicalChannel2
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(518), TypeLibFunc((short) 0x40)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall), DispId(518), TypeLibFunc((short) 0x40)]
            set;
        }

        [DispId(520)]
        int LaserLine3
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(520), TypeLibFunc((short) 0x40)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall), DispId(520), TypeLibFunc((short) 0x40)]
            set;
        }

        [DispId(522)]
        string LaserLine3_Unit
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall), DispId(522), TypeLibFunc((short) 0x40)]
            get;
        }

        [DispId(523)]
        int PhysicalChannel3
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(523), TypeLibFunc((short) 0x40)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall), DispId(523), TypeLibFunc((short) 0x40)]
            set;
        }

        [DispId(525)]
        int LaserLine4
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(525), TypeLibFunc((short) 0x40)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall), DispId(525), TypeLibFunc((short) 0x40)]
            set;
        }

        [DispId(527)]
        string LaserLine4_Unit
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall), DispId(527), TypeLibFunc((short) 0x40)]
            get;
        }

        [DispId(528)]
        int PhysicalChannel4
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(528), TypeLibFunc((short) 0x40)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall), DispId(528), TypeLibFunc((short) 0x40)]
            set;
        }

        [DispId(530)]
        int LaserLine5
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(530), TypeLibFunc((short) 0x40)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall), DispId(530), TypeLibFunc((short) 0x40)]
            set;
        }

        [DispId(532)]
        string LaserLine5_Unit
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall), DispId(532), TypeLibFunc((short) 0x40)]
            get;
        }

        [DispId(533)]
        int PhysicalChannel5
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(533), TypeLibFunc((short) 0x40)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall), DispId(533), TypeLibFunc((short) 0x40)]
            set;
        }

        [DispId(535)]
        int LaserLine6
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(535), TypeLibFunc((short) 0x40)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall), DispId(535), TypeLibFunc((short) 0x40)]
            set;
        }

        [DispId(537)]
        string LaserLine6_Unit
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall), DispId(537), TypeLibFunc((short) 0x40)]
            get;
        }

        [DispId(538)]
        int PhysicalChannel6
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(538), TypeLibFunc((short) 0x40)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall), DispId(538), TypeLibFunc((short) 0x40)]
            set;
        }

        /// <summary>
        /// The last index, 7, uses 540, 542 and 543. The next DispId, 544, begins the members that
        /// are not per line.
        /// </summary>
        [DispId(540)]
        int LaserLine7
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(540), TypeLibFunc((short) 0x40)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall), DispId(540), TypeLibFunc((short) 0x40)]
            set;
        }

        [DispId(542)]
        string LaserLine7_Unit
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall), DispId(542), TypeLibFunc((short) 0x40)]
            get;
        }

        [DispId(543)]
        int PhysicalChannel7
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(543), TypeLibFunc((short) 0x40)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall), DispId(543), TypeLibFunc((short) 0x40)]
            set;
        }

        /// <summary>
        /// Like DoCalibration, both accessors lack the TypeLibFunc hidden flag, so Type is visible
        /// in type-library browsers while its sibling Type_Choices is hidden.
        /// </summary>
        [DispId(544)]
        int Type
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(544)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall), DispId(544)]
            set;
        }

        /// <summary>
        /// A VARIANT read, marshalled like State_Choices and Controller_Choices.
        /// </summary>
        [DispId(545)]
        object Type_Choices
        {
            [return: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.InternalCall), DispId(545), TypeLibFunc((short) 0x40)]
            get;
        }

        /// <summary>
        /// An int value whose unit is reported separately by PollTempSensorFreq_Unit at the next
        /// DispId, 547.
        /// </summary>
        [DispId(546)]
        int PollTempSensorFreq
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(546), TypeLibFunc((short) 0x40)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall), DispId(546), TypeLibFunc((short) 0x40)]
            set;
        }

        /// <summary>
        /// Read-only BSTR. Along with the other *_Unit members it is the only way this interface
        /// exposes what scale a paired integer uses.
        /// </summary>
        [DispId(547)]
        string PollTempSensorFreq_Unit
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall), DispId(547), TypeLibFunc((short) 0x40)]
            get;
        }
    }
}
