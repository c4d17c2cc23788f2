/*
 * Declares a managed view of a COM dual interface so .NET code can drive an MA4 shutter object
 * through either vtable calls or IDispatch. There are no method bodies: every method and accessor
 * is InternalCall, so the runtime forwards each call to the underlying COM object. Strings are
 * marshaled as BSTR, object handles as IDispatch, and loosely typed values as VARIANT. Several
 * properties pair with a read-only *_Choices property at the next DispId, and the ten
 * FC_PhysicalChannel pairs follow that rule from 520 to 539.
 */
namespace BRABETIX
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// ComImport with this Guid binds the interface to the existing COM type, and no interface type
    /// attribute is given, so the default dual layout applies. Because of that, the order of the
    /// members below must match the COM vtable slot order, and reordering or inserting members
    /// would route calls to the wrong slots. Base interface members are not placed in this
    /// interface's vtable, which is why members reached through this type are declared here in
    /// their slot positions.
    /// </summary>
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FHidden)]
    [Guid("2D9EDD90-E6FD-11D4-9AED-0050DA7699C5")]
    public interface IDrvMA4ShutterV1 : IDrvMA4ControllerV1Device
    {
        
        /// <summary>
        /// Takes no arguments and returns nothing, so any outcome on the COM side is visible only
        /// as a thrown COMException when the call returns a failure HRESULT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void Beep();
        
        /// <summary>
        /// Both accessors repeat DispId 2 so late-bound get and put calls reach the same dispatch
        /// member.
        /// </summary>
        [DispId(2)]
        string Name
        {
            // The BSTR returned by COM is converted to a managed string, and the marshaler frees
            // the native copy.
            [MethodImpl(MethodImplOptions.InternalCall)] [DispId(2)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] [return: MarshalAs(UnmanagedType.BStr)] get;
            // Marked In, so the string travels only into the call and the marshaler does not copy
            // any change back.
            [MethodImpl(MethodImplOptions.InternalCall)] [DispId(2)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] [param: In()] [param: MarshalAs(UnmanagedType.BStr)] set;
        }
        
        /// <summary>
        /// Read-only and not paired with a choices property, because DispId 3 directly follows
        /// Name's DispId 2.
        /// </summary>
        [DispId(3)]
        int ID
        {
            [MethodImpl(MethodImplOptions.InternalCall)] [DispId(3)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] get;
        }
        
        /// <summary>
        /// Takes a class name as a BSTR and returns the created or found node as a late-bound
        /// IDispatch object, which callers must cast or invoke dynamically.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(100)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In()] [MarshalAs(UnmanagedType.BStr)] string sClass);
        
        /// <summary>
        /// DispIds 101 to 108 form a block of node-level read-only values, with DoCalibration at
        /// 107 as the only method among them.
        /// </summary>
        [DispId(101)]
        string Class
        {
            [MethodImpl(MethodImplOptions.InternalCall)] [DispId(101)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] [return: MarshalAs(UnmanagedType.BStr)] get;
        }
        
        /// <summary>
        /// Read-only count returned as a 32-bit int; its relation to TotalSubNodes at DispId 108 is
        /// decided entirely by the COM object.
        /// </summary>
        [DispId(102)]
        int SubNodes
        {
            [MethodImpl(MethodImplOptions.InternalCall)] [DispId(102)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] get;
        }
        
        [DispId(103)]
        int RefCount
        {
            [MethodImpl(MethodImplOptions.InternalCall)] [DispId(103)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] get;
        }
        
        /// <summary>
        /// Returned as a plain int, so the allowed values come from State_Choices rather than from
        /// a managed enum.
        /// </summary>
        [DispId(104)]
        int State
        {
            [MethodImpl(MethodImplOptions.InternalCall)] [DispId(104)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] get;
        }
        
        /// <summary>
        /// Marshaled as Struct, meaning a VARIANT, so the managed result may be an array, a string
        /// or another boxed type depending on what the COM side fills in.
        /// </summary>
        [DispId(105)]
        object State_Choices
        {
            [MethodImpl(MethodImplOptions.InternalCall)] [DispId(105)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] [return: MarshalAs(UnmanagedType.Struct)] get;
        }
        
        /// <summary>
        /// Exposed as an int rather than a bool, so callers should compare against the values the
        /// COM object actually returns.
        /// </summary>
        [DispId(106)]
        int Calibrateable
        {
            [MethodImpl(MethodImplOptions.InternalCall)] [DispId(106)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] get;
        }
        
        /// <summary>
        /// Unlike every other method here, this carries no FHidden flag, so it stays visible in
        /// type-library browsers.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(107)]
        void DoCalibration();
        
        /// <summary>
        /// DispId 0 makes this the default member, so late-bound callers that index the object
        /// directly reach this getter. The index is passed as a VARIANT, which lets it carry either
        /// a number or a string.
        /// </summary>
        [DispId(0)]
        object this[[In()] [MarshalAs(UnmanagedType.Struct)] object vIndex]
        {
            [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] [return: MarshalAs(UnmanagedType.IDispatch)] get;
        }
        
        /// <summary>
        /// Read-only count at DispId 108, set apart from SubNodes at 102.
        /// </summary>
        [DispId(108)]
        int TotalSubNodes
        {
            [MethodImpl(MethodImplOptions.InternalCall)] [DispId(108)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] get;
        }
        
        /// <summary>
        /// Holds a reference to another COM object as IDispatch, and the setter hands a dispatch
        /// pointer into the COM object.
        /// </summary>
        [DispId(300)]
        object Controller
        {
            [MethodImpl(MethodImplOptions.InternalCall)] [DispId(300)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] [return: MarshalAs(UnmanagedType.IDispatch)] get;
            // Passing a managed object here requires it to be exposable as IDispatch; otherwise
            // marshaling fails before the COM call is made.
            [MethodImpl(MethodImplOptions.InternalCall)] [DispId(300)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] [param: In()] [param: MarshalAs(UnmanagedType.IDispatch)] set;
        }
        
        /// <summary>
        /// VARIANT listing the values that can be assigned to Controller, at DispId 301, one above
        /// the property.
        /// </summary>
        [DispId(301)]
        object Controller_Choices
        {
            [MethodImpl(MethodImplOptions.InternalCall)] [DispId(301)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] [return: MarshalAs(UnmanagedType.Struct)] get;
        }
        
        /// <summary>
        /// Settable int at DispId 500, with the values it can take exposed through
        /// ShutterNumber_Choices at 501.
        /// </summary>
        [DispId(500)]
        int ShutterNumber
        {
            [MethodImpl(MethodImplOptions.InternalCall)] [DispId(500)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] get;
            [MethodImpl(MethodImplOptions.InternalCall)] [DispId(500)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] [param: In()] set;
        }
        
        [DispId(501)]
        object ShutterNumber_Choices
        {
            [MethodImpl(MethodImplOptions.InternalCall)] [DispId(501)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] [return: MarshalAs(UnmanagedType.Struct)] get;
        }
        
        /// <summary>
        /// OnTime and OffTime take consecutive DispIds 518 and 519 and, unlike the neighbouring
        /// settable properties, have no choices companion.
        /// </summary>
        [DispId(518)]
        int OnTime
        {
            [MethodImpl(MethodImplOptions.InternalCall)] [DispId(518)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] get;
            [MethodImpl(MethodImplOptions.InternalCall)] [DispId(518)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] [param: In()] set;
        }
        
        [DispId(519)]
        int OffTime
        {
            [MethodImpl(MethodImplOptions.InternalCall)] [DispId(519)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] get;
            [MethodImpl(MethodImplOptions.InternalCall)] [DispId(519)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] [param: In()] set;
        }
        
        /// <summary>
        /// Each channel property uses an even DispId from 520 to 538, typed as the EFunctionCode
        /// enum, which is marshaled as its underlying integer.
        /// </summary>
        [DispId(520)]
        EFunctionCode FC_PhysicalChannel_1
        {
            [MethodImpl(MethodImplOptions.InternalCall)] [DispId(520)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] get;
            [MethodImpl(MethodImplOptions.InternalCall)] [DispId(520)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] [param: In()] set;
        }
        
        /// <summary>
        /// Choices for channel 1 sit at DispId 521, and the same value-plus-one pattern repeats for
        /// every channel, for example channel 10 at 538 with its choices at 539.
        /// </summary>
        [DispId(521)]
        object FC_PhysicalChannel_1_Choices
        {
            [MethodImpl(MethodImplOptions.InternalCall)] [DispId(521)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] [return: MarshalAs(UnmanagedType.Struct)] get;
        }
        
        [DispId(522)]
        EFunctionCode FC_PhysicalChannel_2
        {
            [MethodImpl(MethodImplOptions.InternalCall)] [DispId(522)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] get;
            [MethodImpl(MethodImplOptions.InternalCall)] [DispId(522)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] [param: In()] set;
        }
        
        [DispId(523)]
        object FC_PhysicalChannel_2_Choices
        {
            [MethodImpl(MethodImplOptions.InternalCall)] [DispId(523)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] [return: MarshalAs(UnmanagedType.Struct)] get;
        }
        
        [DispId(524)]
        EFunctionCode FC_PhysicalChannel_3
        {
            [MethodImpl(MethodImplOptions.InternalCall)] [DispId(524)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] get;
            [MethodImpl(MethodImplOptions.InternalCall)] [DispId(524)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] [param: In()] set;
        }
        
        [DispId(525)]
        object FC_PhysicalChannel_3_Choices
        {
            [MethodImpl(MethodImplOptions.InternalCall)] [DispId(525)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] [return: MarshalAs(UnmanagedType.Struct)] get;
        }
        
        [DispId(526)]
        EFunctionCode FC_PhysicalChannel_4
        {
            [MethodImpl(MethodImplOptions.InternalCall)] [DispId(526)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] get;
            [MethodImpl(MethodImplOptions.InternalCall)] [DispId(526)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] [param: In()] set;
        }
        
        [DispId(527)]
        object FC_PhysicalChannel_4_Choices
        {
            [MethodImpl(MethodImplOptions.InternalCall)] [DispId(527)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] [return: MarshalAs(UnmanagedType.Struct)] get;
        }
        
        [DispId(528)]
        EFunctionCode FC_PhysicalChannel_5
        {
            [MethodImpl(MethodImplOptions.InternalCall)] [DispId(528)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] get;
            [MethodImpl(MethodImplOptions.InternalCall)] [DispId(528)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] [param: In()] set;
        }
        
        [DispId(529)]
        object FC_PhysicalChannel_5_Choices
        {
            [MethodImpl(MethodImplOptions.InternalCall)] [DispId(529)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] [return: MarshalAs(UnmanagedType.Struct)] get;
        }
        
        [DispId(530)]
        EFunctionCode FC_PhysicalChannel_6
        {
            [MethodImpl(MethodImplOptions.InternalCall)] [DispId(530)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] get;
            [MethodImpl(MethodImplOptions.InternalCall)] [DispId(530)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] [param: In()] set;
        }
        
        [DispId(531)]
        object FC_PhysicalChannel_6_Choices
        {
            [MethodImpl(MethodImplOptions.InternalCall)] [DispId(531)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] [return: MarshalAs(UnmanagedType.Struct)] get;
        }
        
        [DispId(532)]
        EFunctionCode FC_PhysicalChannel_7
        {
            [MethodImpl(MethodImplOptions.InternalCall)] [DispId(532)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] get;
            [MethodImpl(MethodImplOptions.InternalCall)] [DispId(532)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] [param: In()] set;
        }
        
        [DispId(533)]
        object FC_PhysicalChannel_7_Choices
        {
            [MethodImpl(MethodImplOptions.InternalCall)] [DispId(533)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] [return: MarshalAs(UnmanagedType.Struct)] get;
        }
        
        [DispId(534)]
        EFunctionCode FC_PhysicalChannel_8
        {
            [MethodImpl(MethodImplOptions.InternalCall)] [DispId(534)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] get;
            [MethodImpl(MethodImplOptions.InternalCall)] [DispId(534)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] [param: In()] set;
        }
        
        [DispId(535)]
        object FC_PhysicalChannel_8_Choices
        {
            [MethodImpl(MethodImplOptions.InternalCall)] [DispId(535)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] [return: MarshalAs(UnmanagedType.Struct)] get;
        }
        
        [DispId(536)]
        EFunctionCode FC_PhysicalChannel_9
        {
            [MethodImpl(MethodImplOptions.InternalCall)] [DispId(536)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] get;
            [MethodImpl(MethodImplOptions.InternalCall)] [DispId(536)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] [param: In()] set;
        }
        
        [DispId(537)]
        object FC_PhysicalChannel_9_Choices
        {
            [MethodImpl(MethodImplOptions.InternalCall)] [DispId(537)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] [return: MarshalAs(UnmanagedType.Struct)] get;
        }
        
        [DispId(538)]
        EFunctionCode FC_PhysicalChannel_10
        {
            [MethodImpl(MethodImplOptions.InternalCall)] [DispId(538)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] get;
            [MethodImpl(MethodImplOptions.InternalCall)] [DispId(538)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] [param: In()] set;
        }
        
        /// <summary>
        /// Last vtable slot declared here, so any new member must be appended after this one to
        /// keep the earlier slot positions intact.
        /// </summary>
        [DispId(539)]
        object FC_PhysicalChannel_10_Choices
        {
            [MethodImpl(MethodImplOptions.InternalCall)] [DispId(539)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] [return: MarshalAs(UnmanagedType.Struct)] get;
        }
    }
}
