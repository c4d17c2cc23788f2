/*
 * Declares two COM interop interfaces over an unmanaged component: one for a turret device and one
 * for a drive device, both derived from IDrvBELVIZODevice. Neither interface has a managed body.
 * The runtime builds a proxy from ComImport and the GUID, and calls reach the component either by
 * vtable slot in declaration order or by the DispId numbers. Both interfaces open with the same
 * run of members at DispIds 1 to 3, 100 to 108 and 300 to 302, and each then adds its own members
 * from DispId 400 up. Strings cross as BSTR, and object-typed values cross as IDispatch pointers
 * or VARIANTs, as their MarshalAs attribute says.
 */
namespace BRABETIX {
    /// <summary>
    /// The flags 4176 equal 4096 + 64 + 16, which marks the type as dispatchable, dual and hidden
    /// in TypeLibTypeFlags. With ComImport, casting a COM object to this interface makes the
    /// runtime call QueryInterface for the GUID; if the query fails, the cast throws
    /// InvalidCastException. There is no InterfaceType attribute, so interop treats the interface
    /// as dual. Declaration order must therefore match the unmanaged vtable, and inserting,
    /// dropping or reordering a member shifts every later slot. Interop does not place
    /// base-interface members ahead of these, so members inherited on the COM side must be declared
    /// again here, in order.
    /// </summary>
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4176)))]
    [global::System.Runtime.InteropServices.ComImport()]
    [global::System.Runtime.InteropServices.GuidAttribute("7F226A8F-E694-4249-8100-3487A8743408")]
    public interface IDrvBELVIZOTurret : IDrvBELVIZODevice {
        
        /// <summary>
        ///Represents the COM member Beep.
        ///</summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1)]
        [global::System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
        void Beep();

        /// <summary>
        ///Represents the COM member Name.
        ///</summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(2)]
        string Name {
            // The BSTR result is turned into a managed string and the BSTR is freed by the
            // marshaler. TypeLibFunc 64 is TypeLibFuncFlags.FHidden: it hides the accessor from
            // type-library browsers but does not change how it is called. Each accessor repeats
            // DispId 2 so that late-bound dispatch and the property agree.
            [global::System.Runtime.InteropServices.DispIdAttribute(2)]
            [global::System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            // In this shared block, Name and Microscope are the only members with setters. The
            // managed string is copied into a new BSTR just for the call, and a null string goes
            // across as a null BSTR.
            [global::System.Runtime.InteropServices.DispIdAttribute(2)]
            [global::System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            [param: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        ///Represents the COM member ID.
        ///</summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(3)]
        int ID {
            // This is getter-only, so C# code cannot assign ID through this interface. An int maps
            // directly to a 32-bit COM value, which is why no MarshalAs attribute is needed.
            [global::System.Runtime.InteropServices.DispIdAttribute(3)]
            [global::System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
        }

        /// <summary>
        ///Represents the COM member Add.
        ///</summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(100)]
        [global::System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        object Add([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string sClass);

        /// <summary>
        ///Represents the COM member Class.
        ///</summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(101)]
        string Class {
            // Class is read-only and comes back as a BSTR converted to a managed string. Every
            // read is a new call into the component.
            [global::System.Runtime.InteropServices.DispIdAttribute(101)]
            [global::System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        ///Represents the COM member SubNodes.
        ///</summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(102)]
        int SubNodes {
            // Every read of SubNodes is a separate call across the COM boundary. This interface
            // holds no link between SubNodes and TotalSubNodes (DispId 108), so callers must not
            // assume either one bounds the other.
            [global::System.Runtime.InteropServices.DispIdAttribute(102)]
            [global::System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
        }

        /// <summary>
        ///Represents the COM member RefCount.
        ///</summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(103)]
        int RefCount {
            // RefCount is an ordinary dispatch property getter. It is separate from IUnknown
            // AddRef and Release, which the runtime callable wrapper handles on its own.
            [global::System.Runtime.InteropServices.DispIdAttribute(103)]
            [global::System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
        }

        /// <summary>
        ///Represents the COM member State.
        ///</summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(104)]
        int State {
            // State returns a raw int that the caller must interpret. The related State_Choices
            // value arrives separately as a VARIANT at DispId 105.
            [global::System.Runtime.InteropServices.DispIdAttribute(104)]
            [global::System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
        }

        /// <summary>
        ///Represents the COM member State_Choices.
        ///</summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(105)]
        object State_Choices {
            // UnmanagedType.Struct on an object return means a VARIANT, which the marshaler turns
            // into a boxed managed value. For example, VT_BSTR becomes a string, a SAFEARRAY
            // becomes a managed array and VT_EMPTY becomes null, so check the type before casting.
            [global::System.Runtime.InteropServices.DispIdAttribute(105)]
            [global::System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
            get;
        }

        /// <summary>
        ///Represents the COM member Calibrateable.
        ///</summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(106)]
        int Calibrateable {
            // Calibrateable is typed int rather than bool, so no boolean marshaling applies.
            // Whatever 32-bit value the component returns reaches the caller unchanged.
            [global::System.Runtime.InteropServices.DispIdAttribute(106)]
            [global::System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
        }

        /// <summary>
        ///Represents the COM member DoCalibration.
        ///</summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(107)]
        void DoCalibration();

        /// <summary>
        ///Represents the COM default member.
        ///</summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(0)]
        object this[[global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object vIndex] {
            // DispId 0 is DISPID_VALUE, the default member, which C# exposes as this[...]. vIndex
            // is marshalled as a VARIANT whose type follows the managed argument: an int becomes
            // VT_I4 and a string becomes VT_BSTR. The IDispatch result arrives as a runtime
            // callable wrapper, or as null for a null pointer.
            [global::System.Runtime.InteropServices.DispIdAttribute(0)]
            [global::System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            get;
        }

        /// <summary>
        ///Represents the COM member TotalSubNodes.
        ///</summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(108)]
        int TotalSubNodes {
            // TotalSubNodes is read-only and separate from SubNodes. Each read calls into the
            // component again instead of returning a cached value.
            [global::System.Runtime.InteropServices.DispIdAttribute(108)]
            [global::System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
        }

        /// <summary>
        ///Represents the COM member Microscope.
        ///</summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(300)]
        object Microscope {
            // The IDispatch pointer comes back wrapped in a runtime callable wrapper typed as
            // object. To use it early-bound, cast it to an imported interface; otherwise use
            // dynamic.
            [global::System.Runtime.InteropServices.DispIdAttribute(300)]
            [global::System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            get;
            // The argument is marshalled as an IDispatch pointer. A COM object's wrapper passes
            // its underlying pointer, a plain managed object is exposed through a COM-callable
            // wrapper, and null passes a null pointer.
            [global::System.Runtime.InteropServices.DispIdAttribute(300)]
            [global::System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            [param: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            set;
        }

        /// <summary>
        ///Represents the COM member Microscope_Choices.
        ///</summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(301)]
        object Microscope_Choices {
            // Microscope_Choices arrives as a VARIANT converted to a boxed managed value, in the
            // same way as State_Choices.
            [global::System.Runtime.InteropServices.DispIdAttribute(301)]
            [global::System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
            get;
        }

        /// <summary>
        ///Represents the COM member DeviceType.
        ///</summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(302)]
        string DeviceType {
            // DeviceType is a read-only BSTR at DispId 302. It is the last member shared with the
            // drive interface, and the members after it differ between the two interfaces.
            [global::System.Runtime.InteropServices.DispIdAttribute(302)]
            [global::System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        ///Represents the COM member SlotCount.
        ///</summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(400)]
        int SlotCount {
            // Turret-only members start at DispId 400. The drive interface reuses DispIds 400 to
            // 402 for different members, so a DispId taken from one interface must never be sent
            // to the other.
            [global::System.Runtime.InteropServices.DispIdAttribute(400)]
            [global::System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
        }

        /// <summary>
        ///Represents the COM member ControlMode.
        ///</summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(401)]
        int ControlMode {
            // ControlMode here has DispId 401, but in IDrvOOMICIZDrive it has DispId 408.
            // Late-bound code that caches DispIds by name must cache them per interface.
            [global::System.Runtime.InteropServices.DispIdAttribute(401)]
            [global::System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
        }

        /// <summary>
        ///Represents the COM member ControlMode_Choices.
        ///</summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(402)]
        object ControlMode_Choices {
            // ControlMode_Choices is the last slot of this vtable. New members can only go after
            // it without shifting earlier slots.
            [global::System.Runtime.InteropServices.DispIdAttribute(402)]
            [global::System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
            get;
        }
    }
    
    
    /// <summary>
    /// This interface uses the same flags (4176: dispatchable, dual, hidden), ComImport and dual
    /// vtable binding as the turret interface, under its own GUID. It repeats the shared members in
    /// the same order and with the same DispIds. From DispId 400 it adds position limits, step
    /// size, units, polling settings and a second device type, so its slots from there on do not
    /// line up with the turret's.
    /// </summary>
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4176)))]
    [global::System.Runtime.InteropServices.ComImport()]
    [global::System.Runtime.InteropServices.GuidAttribute("CE79B848-3050-47FC-9290-1E683EF249C8")]
    public interface IDrvOOMICIZDrive : IDrvBELVIZODevice {
        
        /// <summary>
        ///Represents the COM member Beep.
        ///</summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1)]
        [global::System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
        void Beep();

        /// <summary>
        ///Represents the COM member Name.
        ///</summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(2)]
        string Name {
            // The getter returns a BSTR converted to a managed string. It is hidden from
            // type-library browsers by flag 64.
            [global::System.Runtime.InteropServices.DispIdAttribute(2)]
            [global::System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            // The managed string is copied into a temporary BSTR for this call. This is one of
            // only two setters in the shared block.
            [global::System.Runtime.InteropServices.DispIdAttribute(2)]
            [global::System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            [param: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        ///Represents the COM member ID.
        ///</summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(3)]
        int ID {
            // ID is getter-only at DispId 3, matching the turret interface.
            [global::System.Runtime.InteropServices.DispIdAttribute(3)]
            [global::System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
        }

        /// <summary>
        ///Represents the COM member Add.
        ///</summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(100)]
        [global::System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        object Add([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string sClass);

        /// <summary>
        ///Represents the COM member Class.
        ///</summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(101)]
        string Class {
            // Class is a read-only BSTR that is fetched again from the component on every access.
            [global::System.Runtime.InteropServices.DispIdAttribute(101)]
            [global::System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        ///Represents the COM member SubNodes.
        ///</summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(102)]
        int SubNodes {
            // SubNodes is a read-only int at DispId 102, and each read is a new cross-boundary
            // call.
            [global::System.Runtime.InteropServices.DispIdAttribute(102)]
            [global::System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
        }

        /// <summary>
        ///Represents the COM member RefCount.
        ///</summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(103)]
        int RefCount {
            // RefCount is a component property. It is not the IUnknown reference count that the
            // runtime wrapper manages.
            [global::System.Runtime.InteropServices.DispIdAttribute(103)]
            [global::System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
        }

        /// <summary>
        ///Represents the COM member State.
        ///</summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(104)]
        int State {
            // State is a raw int whose meaning the caller must take from the component.
            // State_Choices follows it.
            [global::System.Runtime.InteropServices.DispIdAttribute(104)]
            [global::System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
        }

        /// <summary>
        ///Represents the COM member State_Choices.
        ///</summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(105)]
        object State_Choices {
            // The VARIANT result is boxed into a managed object, so its runtime type has to be
            // checked before casting.
            [global::System.Runtime.InteropServices.DispIdAttribute(105)]
            [global::System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
            get;
        }

        /// <summary>
        ///Represents the COM member Calibrateable.
        ///</summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(106)]
        int Calibrateable {
            // Calibrateable is an int with no boolean marshaling, so the component's value passes
            // through unchanged.
            [global::System.Runtime.InteropServices.DispIdAttribute(106)]
            [global::System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
        }

        /// <summary>
        ///Represents the COM member DoCalibration.
        ///</summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(107)]
        void DoCalibration();

        /// <summary>
        ///Represents the COM default member.
        ///</summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(0)]
        object this[[global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object vIndex] {
            // This is the default member (DISPID_VALUE). vIndex crosses as a VARIANT typed from
            // the managed argument, and the IDispatch result is wrapped or null.
            [global::System.Runtime.InteropServices.DispIdAttribute(0)]
            [global::System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            get;
        }

        /// <summary>
        ///Represents the COM member TotalSubNodes.
        ///</summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(108)]
        int TotalSubNodes {
            // TotalSubNodes is read-only at DispId 108, the last of the shared 100-range members.
            [global::System.Runtime.InteropServices.DispIdAttribute(108)]
            [global::System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
        }

        /// <summary>
        ///Represents the COM member Microscope.
        ///</summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(300)]
        object Microscope {
            // The result is an IDispatch runtime callable wrapper typed as object. Cast it to an
            // imported interface, or use dynamic.
            [global::System.Runtime.InteropServices.DispIdAttribute(300)]
            [global::System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            get;
            // The argument is passed as an IDispatch pointer, and null sends a null pointer.
            [global::System.Runtime.InteropServices.DispIdAttribute(300)]
            [global::System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            [param: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            set;
        }

        /// <summary>
        ///Represents the COM member Microscope_Choices.
        ///</summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(301)]
        object Microscope_Choices {
            // Microscope_Choices is a VARIANT converted to a boxed managed value.
            [global::System.Runtime.InteropServices.DispIdAttribute(301)]
            [global::System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
            get;
        }

        /// <summary>
        ///Represents the COM member DeviceType.
        ///</summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(302)]
        string DeviceType {
            // DeviceType is a BSTR string at DispId 302. It is a different member from
            // DeviceType_2, an int at DispId 414, which is why C# needs the two distinct names.
            [global::System.Runtime.InteropServices.DispIdAttribute(302)]
            [global::System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        ///Represents the COM member PositionDevMax.
        ///</summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(400)]
        int PositionDevMax {
            // Unlike the shared members, these position accessors carry no TypeLibFunc flag, so
            // they are not hidden in a type-library view. DispId 400 means PositionDevMax here but
            // SlotCount on the turret interface.
            [global::System.Runtime.InteropServices.DispIdAttribute(400)]
            get;
            // InAttribute on a by-value int changes nothing, because the value is copied into the
            // call either way.
            [global::System.Runtime.InteropServices.DispIdAttribute(400)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            set;
        }

        /// <summary>
        ///Represents the COM member PositionDevMin.
        ///</summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(401)]
        int PositionDevMin {
            // PositionDevMin is a read-write int at DispId 401. Nothing in this interface makes
            // DevMin no greater than DevMax, so any such check has to happen in the caller or the
            // component.
            [global::System.Runtime.InteropServices.DispIdAttribute(401)]
            get;
            // The setter passes the int by value. Setting Min and Max one after the other means
            // that, in between, the pair briefly holds one old value and one new value.
            [global::System.Runtime.InteropServices.DispIdAttribute(401)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            set;
        }

        /// <summary>
        ///Represents the COM member PositionMax.
        ///</summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(402)]
        double PositionMax {
            // PositionMax is a double passed as an 8-byte floating value. Its unit is a separate
            // string, PositionMax_Unit.
            [global::System.Runtime.InteropServices.DispIdAttribute(402)]
            get;
            // The setter sends the raw double. This interface performs no unit conversion, so the
            // value must already be in the unit the component expects.
            [global::System.Runtime.InteropServices.DispIdAttribute(402)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            set;
        }

        /// <summary>
        ///Represents the COM member PositionMax_Unit.
        ///</summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(403)]
        string PositionMax_Unit {
            // PositionMax_Unit is a read-only BSTR. Read it instead of assuming a unit, because
            // the interface fixes none.
            [global::System.Runtime.InteropServices.DispIdAttribute(403)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        ///Represents the COM member PositionMin.
        ///</summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(404)]
        double PositionMin {
            // PositionMin is a read-write double at DispId 404, paired with PositionMin_Unit at
            // 405.
            [global::System.Runtime.InteropServices.DispIdAttribute(404)]
            get;
            // The setter sends the raw double. Nothing here relates it to PositionMax or to the
            // integer DevMin and DevMax limits.
            [global::System.Runtime.InteropServices.DispIdAttribute(404)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            set;
        }

        /// <summary>
        ///Represents the COM member PositionMin_Unit.
        ///</summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(405)]
        string PositionMin_Unit {
            // PositionMin_Unit is a read-only BSTR, so the unit cannot be changed through this
            // interface.
            [global::System.Runtime.InteropServices.DispIdAttribute(405)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        ///Represents the COM member PositionStepSize.
        ///</summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(406)]
        double PositionStepSize {
            // PositionStepSize is a read-write double. Its unit comes from PositionStepSize_Unit,
            // not from this getter.
            [global::System.Runtime.InteropServices.DispIdAttribute(406)]
            get;
            // The setter sends the raw double. Zero or negative values are not rejected here, so
            // the outcome depends on the component.
            [global::System.Runtime.InteropServices.DispIdAttribute(406)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            set;
        }

        /// <summary>
        ///Represents the COM member PositionStepSize_Unit.
        ///</summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(407)]
        string PositionStepSize_Unit {
            // PositionStepSize_Unit is a read-only BSTR that names the unit for the step size.
            [global::System.Runtime.InteropServices.DispIdAttribute(407)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        ///Represents the COM member ControlMode.
        ///</summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(408)]
        int ControlMode {
            // ControlMode is read-only here at DispId 408 and hidden by flag 64. The same name
            // sits at DispId 401 on the turret interface.
            [global::System.Runtime.InteropServices.DispIdAttribute(408)]
            [global::System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
        }

        /// <summary>
        ///Represents the COM member ControlMode_Choices.
        ///</summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(409)]
        object ControlMode_Choices {
            // ControlMode_Choices is a VARIANT at DispId 409, converted to a boxed managed value.
            [global::System.Runtime.InteropServices.DispIdAttribute(409)]
            [global::System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
            get;
        }

        /// <summary>
        ///Represents the COM member PollPositionFreq.
        ///</summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(410)]
        int PollPositionFreq {
            // The polling members are hidden by flag 64, unlike the position members above.
            // PollPositionFreq is a read-write int.
            [global::System.Runtime.InteropServices.DispIdAttribute(410)]
            [global::System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
            // The setter sends the int by value. Its unit comes from PollPositionFreq_Unit, so the
            // number alone does not fix a rate.
            [global::System.Runtime.InteropServices.DispIdAttribute(410)]
            [global::System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            set;
        }

        /// <summary>
        ///Represents the COM member PollPositionFreq_Unit.
        ///</summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(411)]
        string PollPositionFreq_Unit {
            // PollPositionFreq_Unit is a read-only BSTR that names the unit of PollPositionFreq.
            [global::System.Runtime.InteropServices.DispIdAttribute(411)]
            [global::System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        ///Represents the COM member PollThresholdFreq.
        ///</summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(412)]
        int PollThresholdFreq {
            // PollThresholdFreq is a read-write int at DispId 412, with its own unit string at
            // 413.
            [global::System.Runtime.InteropServices.DispIdAttribute(412)]
            [global::System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
            // The setter sends the int by value, and this interface places no range check on it.
            [global::System.Runtime.InteropServices.DispIdAttribute(412)]
            [global::System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            set;
        }

        /// <summary>
        ///Represents the COM member PollThresholdFreq_Unit.
        ///</summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(413)]
        string PollThresholdFreq_Unit {
            // PollThresholdFreq_Unit is a read-only BSTR that names the unit of PollThresholdFreq.
            [global::System.Runtime.InteropServices.DispIdAttribute(413)]
            [global::System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        ///Represents the COM member DeviceType_2.
        ///</summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(414)]
        int DeviceType_2 {
            // DeviceType_2 is a read-write int, distinct from the string DeviceType at DispId 302.
            // Its options are listed in DeviceType_Choices.
            [global::System.Runtime.InteropServices.DispIdAttribute(414)]
            [global::System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
            // The setter sends the int by value. Nothing here checks the value against
            // DeviceType_Choices.
            [global::System.Runtime.InteropServices.DispIdAttribute(414)]
            [global::System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            set;
        }

        /// <summary>
        ///Represents the COM member DeviceType_Choices.
        ///</summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(415)]
        object DeviceType_Choices {
            // DeviceType_Choices is a VARIANT at DispId 415 and the last vtable slot of this
            // interface. Any new member must go after it so that earlier slots keep their
            // positions.
            [global::System.Runtime.InteropServices.DispIdAttribute(415)]
            [global::System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
            get;
        }
    }
}
