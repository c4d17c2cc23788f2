#pragma warning disable CS1591

namespace BRABETIX
{
    /// <summary>
    /// ComImport marks the interface as defined in COM, not in .NET. Casting a COM object to this
    /// type makes the runtime query the object for the interface id in the Guid attribute, and the
    /// cast fails with InvalidCastException if the object does not support that id. With no
    /// InterfaceType attribute the runtime treats the interface as dual, so early-bound calls go
    /// through vtable slots taken in declaration order. That is why members of the base interface
    /// are declared again here with new: changing their order or removing one moves every later
    /// call to the wrong slot.
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.Guid("2D9EDD8C-E6FD-11D4-9AED-0050DA7699C5")]
    [System.Runtime.InteropServices.TypeLibType(((System.Int16)(4176)))]
    public interface IDrvMA4AotfV1 : IDrvMA4ControllerV1Device
    {

        /// <summary>
        /// Takes the first slot after the IUnknown and IDispatch methods, so it must stay the first
        /// member declared. Late-bound callers reach it through DispId 1. It is the only member in
        /// this interface declared without new.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1)]
        [System.Runtime.InteropServices.TypeLibFunc(((System.Int16)(64)))]
        void Beep();

        /// <summary>
        /// Both accessors share DispId 2, as an automation property does: the getter is the
        /// property-get and the setter the property-put of one dispatch member. Declaring them
        /// together keeps their two vtable slots next to each other, getter first.
        /// </summary>
        [System.Runtime.InteropServices.DispId(2)]
        new string Name
        {
            // BStr marshaling copies the BSTR the object returns into a managed string and then
            // frees the native string. A null BSTR comes back as null.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(2)]
            [System.Runtime.InteropServices.TypeLibFunc(((System.Int16)(64)))]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            // In means the value only travels to the object. The marshaler builds a BSTR from the
            // managed string for the length of the call, and a null string is sent as a null BSTR.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(2)]
            [System.Runtime.InteropServices.TypeLibFunc(((System.Int16)(64)))]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// Read-only 32-bit integer at DispId 3. With no setter declared, assigning it from C# does
        /// not compile, whatever the COM object itself allows.
        /// </summary>
        [System.Runtime.InteropServices.DispId(3)]
        new int ID
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(3)]
            [System.Runtime.InteropServices.TypeLibFunc(((System.Int16)(64)))]
            get;
        }

        /// <summary>
        /// Sends a class name to the object as a BSTR and gets back an IDispatch pointer, wrapped
        /// as a runtime callable wrapper. Callers use the result late-bound or cast it to another
        /// imported interface, and that cast works only if the object supports the interface.
        /// DispId 100 starts the group of ids that runs to 108.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(100)]
        [System.Runtime.InteropServices.TypeLibFunc(((System.Int16)(64)))]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        new object Add([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sClass);

        /// <summary>
        /// Read-only string at DispId 101, marshaled as a BSTR in the same way as the Name getter.
        /// </summary>
        [System.Runtime.InteropServices.DispId(101)]
        new string Class
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(101)]
            [System.Runtime.InteropServices.TypeLibFunc(((System.Int16)(64)))]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Read-only count at DispId 102, returned as a 32-bit int.
        /// </summary>
        [System.Runtime.InteropServices.DispId(102)]
        new int SubNodes
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(102)]
            [System.Runtime.InteropServices.TypeLibFunc(((System.Int16)(64)))]
            get;
        }

        /// <summary>
        /// Read-only int at DispId 103. It is an ordinary property call on the object and is
        /// separate from the IUnknown AddRef and Release calls the runtime wrapper makes for its
        /// own reference counting.
        /// </summary>
        [System.Runtime.InteropServices.DispId(103)]
        new int RefCount
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(103)]
            [System.Runtime.InteropServices.TypeLibFunc(((System.Int16)(64)))]
            get;
        }

        /// <summary>
        /// Read-only int at DispId 104. State_Choices, declared just below, returns a VARIANT to be
        /// read next to this value.
        /// </summary>
        [System.Runtime.InteropServices.DispId(104)]
        new int State
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(104)]
            [System.Runtime.InteropServices.TypeLibFunc(((System.Int16)(64)))]
            get;
        }

        /// <summary>
        /// MarshalAs Struct on an object return marshals it as a VARIANT, so the managed value can
        /// be any type the COM object puts in it, such as a boxed number, a string or an array.
        /// Callers should check its runtime type before casting.
        /// </summary>
        [System.Runtime.InteropServices.DispId(105)]
        new object State_Choices
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(105)]
            [System.Runtime.InteropServices.TypeLibFunc(((System.Int16)(64)))]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            get;
        }

        /// <summary>
        /// Read-only int at DispId 106.
        /// </summary>
        [System.Runtime.InteropServices.DispId(106)]
        new int Calibrateable
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(106)]
            [System.Runtime.InteropServices.TypeLibFunc(((System.Int16)(64)))]
            get;
        }

        /// <summary>
        /// Takes no arguments and returns nothing, and unlike most members here it has no
        /// TypeLibFunc attribute. A failure HRESULT from the object is raised in .NET as an
        /// exception, for example COMException, so this call is the only way a failure is reported
        /// to the caller.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(107)]
        new void DoCalibration();

        /// <summary>
        /// DispId 0 is the standard DISPID_VALUE, which makes this the object's default member:
        /// late-bound callers reach it by indexing the object directly. C# compiles the indexer as
        /// a property named Item, so its getter is get_Item. The index is passed as a VARIANT, so
        /// managed code can send an int, a string or another value, and the COM object decides
        /// which kinds it accepts.
        /// </summary>
        [System.Runtime.InteropServices.DispId(0)]
        new object this[[System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object vIndex]
        {
            // Returns an IDispatch pointer, wrapped in the same way as the result of Add.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(0)]
            [System.Runtime.InteropServices.TypeLibFunc(((System.Int16)(64)))]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            get;
        }

        /// <summary>
        /// Read-only int at DispId 108. In slot order it comes after the indexer, even though its
        /// id follows DoCalibration's 107. Slot order and dispatch ids are independent, and both
        /// have to match the COM object.
        /// </summary>
        [System.Runtime.InteropServices.DispId(108)]
        new int TotalSubNodes
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(108)]
            [System.Runtime.InteropServices.TypeLibFunc(((System.Int16)(64)))]
            get;
        }

        /// <summary>
        /// Read-write object reference at DispId 300. Both accessors marshal as IDispatch, so the
        /// getter returns a wrapper and the setter needs an object the runtime can expose through
        /// IDispatch.
        /// </summary>
        [System.Runtime.InteropServices.DispId(300)]
        new object Controller
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(300)]
            [System.Runtime.InteropServices.TypeLibFunc(((System.Int16)(64)))]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            get;
            // A managed object passed in is exposed to COM through a COM callable wrapper, and a
            // COM object passed in keeps its own pointer. A null reference is sent as a null
            // pointer.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(300)]
            [System.Runtime.InteropServices.TypeLibFunc(((System.Int16)(64)))]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            set;
        }

        /// <summary>
        /// Read-only VARIANT at DispId 301, marshaled like State_Choices. Its runtime type depends
        /// on what the object returns.
        /// </summary>
        [System.Runtime.InteropServices.DispId(301)]
        new object Controller_Choices
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(301)]
            [System.Runtime.InteropServices.TypeLibFunc(((System.Int16)(64)))]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            get;
        }

        /// <summary>
        /// Read-write int at DispId 500, paired with IntensityMax at 501. Nothing in this
        /// declaration checks that the minimum stays at or below the maximum. Any range rule
        /// belongs to the COM object, and a value it rejects comes back as an exception from the
        /// setter.
        /// </summary>
        [System.Runtime.InteropServices.DispId(500)]
        new int IntensityMin
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(500)]
            [System.Runtime.InteropServices.TypeLibFunc(((System.Int16)(64)))]
            get;
            // The setter passes the int by value with In, so the object cannot change the caller's
            // variable.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(500)]
            [System.Runtime.InteropServices.TypeLibFunc(((System.Int16)(64)))]
            [param: System.Runtime.InteropServices.In()]
            set;
        }

        /// <summary>
        /// Read-write int at DispId 501. It is declared after IntensityMin so that the getter and
        /// setter slots of the two properties keep their order.
        /// </summary>
        [System.Runtime.InteropServices.DispId(501)]
        new int IntensityMax
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(501)]
            [System.Runtime.InteropServices.TypeLibFunc(((System.Int16)(64)))]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(501)]
            [System.Runtime.InteropServices.TypeLibFunc(((System.Int16)(64)))]
            [param: System.Runtime.InteropServices.In()]
            set;
        }

        /// <summary>
        /// Read-only count at DispId 504, placed right before the per-line groups that start at
        /// 505.
        /// </summary>
        [System.Runtime.InteropServices.DispId(504)]
        new int NumberOfLaserLines
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(504)]
            [System.Runtime.InteropServices.TypeLibFunc(((System.Int16)(64)))]
            get;
        }

        /// <summary>
        /// Eight groups follow, one for each index n from 0 to 7. Each group has LaserLine n at
        /// DispId 505 + 5n, LaserLine n_Unit at 507 + 5n and PhysicalChannel n at 508 + 5n. For n =
        /// 3 that gives 520, 522 and 523. Keep the groups and the members inside them in this
        /// order, because the order also fixes the vtable slots.
        /// </summary>
        [System.Runtime.InteropServices.DispId(505)]
        new int LaserLine0
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(505)]
            [System.Runtime.InteropServices.TypeLibFunc(((System.Int16)(64)))]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(505)]
            [System.Runtime.InteropServices.TypeLibFunc(((System.Int16)(64)))]
            [param: System.Runtime.InteropServices.In()]
            set;
        }

        /// <summary>
        /// Read-only BStr that gives the unit text for LaserLine0. It has no setter, so the unit
        /// cannot be changed from .NET.
        /// </summary>
        [System.Runtime.InteropServices.DispId(507)]
        new string LaserLine0_Unit
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(507)]
            [System.Runtime.InteropServices.TypeLibFunc(((System.Int16)(64)))]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Read-write int at 508 = 505 + 3. Its getter and setter take two slots, just like the
        /// LaserLine property.
        /// </summary>
        [System.Runtime.InteropServices.DispId(508)]
        new int PhysicalChannel0
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(508)]
            [System.Runtime.InteropServices.TypeLibFunc(((System.Int16)(64)))]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(508)]
            [System.Runtime.InteropServices.TypeLibFunc(((System.Int16)(64)))]
            [param: System.Runtime.InteropServices.In()]
            set;
        }

        /// <summary>
        /// Group n = 1: 505 + 5 = 510, with the unit at 512 and the channel at 513.
        /// </summary>
        [System.Runtime.InteropServices.DispId(510)]
        new int LaserLine1
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(510)]
            [System.Runtime.InteropServices.TypeLibFunc(((System.Int16)(64)))]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(510)]
            [System.Runtime.InteropServices.TypeLibFunc(((System.Int16)(64)))]
            [param: System.Runtime.InteropServices.In()]
            set;
        }

        [System.Runtime.InteropServices.DispId(512)]
        new string LaserLine1_Unit
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(512)]
            [System.Runtime.InteropServices.TypeLibFunc(((System.Int16)(64)))]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }

        [System.Runtime.InteropServices.DispId(513)]
        new int PhysicalChannel1
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(513)]
            [System.Runtime.InteropServices.TypeLibFunc(((System.Int16)(64)))]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(513)]
            [System.Runtime.InteropServices.TypeLibFunc(((System.Int16)(64)))]
            [param: System.Runtime.InteropServices.In()]
            set;
        }

        /// <summary>
        /// Group n = 2: 505 + 10 = 515, with the unit at 517 and the channel at 518.
        /// </summary>
        [System.Runtime.InteropServices.DispId(515)]
        new int LaserLine2
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(515)]
            [System.Runtime.InteropServices.TypeLibFunc(((System.Int16)(64)))]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(515)]
            [System.Runtime.InteropServices.TypeLibFunc(((System.Int16)(64)))]
            [param: System.Runtime.InteropServices.In()]
            set;
        }

        [System.Runtime.InteropServices.DispId(517)]
        new string LaserLine2_Unit
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(517)]
            [System.Runtime.InteropServices.TypeLibFunc(((System.Int16)(64)))]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }

        [System.Runtime.InteropServices.DispId(518)]
        new int PhysicalChannel2
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(518)]
            [System.Runtime.InteropServices.TypeLibFunc(((System.Int16)(64)))]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(518)]
            [System.Runtime.InteropServices.TypeLibFunc(((System.Int16)(64)))]
            [param: System.Runtime.InteropServices.In()]
            set;
        }

        /// <summary>
        /// Group n = 3: 505 + 15 = 520, with the unit at 522 and the channel at 523.
        /// </summary>
        [System.Runtime.InteropServices.DispId(520)]
        new int LaserLine3
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(520)]
            [System.Runtime.InteropServices.TypeLibFunc(((System.Int16)(64)))]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(520)]
            [System.Runtime.InteropServices.TypeLibFunc(((System.Int16)(64)))]
            [param: System.Runtime.InteropServices.In()]
            set;
        }

        [System.Runtime.InteropServices.DispId(522)]
        new string LaserLine3_Unit
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(522)]
            [System.Runtime.InteropServices.TypeLibFunc(((System.Int16)(64)))]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }

        [System.Runtime.InteropServices.DispId(523)]
        new int PhysicalChannel3
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(523)]
            [System.Runtime.InteropServices.TypeLibFunc(((System.Int16)(64)))]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(523)]
            [System.Runtime.InteropServices.TypeLibFunc(((System.Int16)(64)))]
            [param: System.Runtime.InteropServices.In()]
            set;
        }

        /// <summary>
        /// Group n = 4: 505 + 20 = 525, with the unit at 527 and the channel at 528.
        /// </summary>
        [System.Runtime.InteropServices.DispId(525)]
        new int LaserLine4
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(525)]
            [System.Runtime.InteropServices.TypeLibFunc(((System.Int16)(64)))]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(525)]
            [System.Runtime.InteropServices.TypeLibFunc(((System.Int16)(64)))]
            [param: System.Runtime.InteropServices.In()]
            set;
        }

        [System.Runtime.InteropServices.DispId(527)]
        new string LaserLine4_Unit
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(527)]
            [System.Runtime.InteropServices.TypeLibFunc(((System.Int16)(64)))]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }

        [System.Runtime.InteropServices.DispId(528)]
        new int PhysicalChannel4
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(528)]
            [System.Runtime.InteropServices.TypeLibFunc(((System.Int16)(64)))]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(528)]
            [System.Runtime.InteropServices.TypeLibFunc(((System.Int16)(64)))]
            [param: System.Runtime.InteropServices.In()]
            set;
        }

        /// <summary>
        /// Group n = 5: 505 + 25 = 530, with the unit at 532 and the channel at 533.
        /// </summary>
        [System.Runtime.InteropServices.DispId(530)]
        new int LaserLine5
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(530)]
            [System.Runtime.InteropServices.TypeLibFunc(((System.Int16)(64)))]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(530)]
            [System.Runtime.InteropServices.TypeLibFunc(((System.Int16)(64)))]
            [param: System.Runtime.InteropServices.In()]
            set;
        }

        [System.Runtime.InteropServices.DispId(532)]
        new string LaserLine5_Unit
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(532)]
            [System.Runtime.InteropServices.TypeLibFunc(((System.Int16)(64)))]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }

        [System.Runtime.InteropServices.DispId(533)]
        new int PhysicalChannel5
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(533)]
            [System.Runtime.InteropServices.TypeLibFunc(((System.Int16)(64)))]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(533)]
            [System.Runtime.InteropServices.TypeLibFunc(((System.Int16)(64)))]
            [param: System.Runtime.InteropServices.In()]
            set;
        }

        /// <summary>
        /// Group n = 6: 505 + 30 = 535, with the unit at 537 and the channel at 538.
        /// </summary>
        [System.Runtime.InteropServices.DispId(535)]
        new int LaserLine6
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(535)]
            [System.Runtime.InteropServices.TypeLibFunc(((System.Int16)(64)))]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(535)]
            [System.Runtime.InteropServices.TypeLibFunc(((System.Int16)(64)))]
            [param: System.Runtime.InteropServices.In()]
            set;
        }

        [System.Runtime.InteropServices.DispId(537)]
        new string LaserLine6_Unit
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(537)]
            [System.Runtime.InteropServices.TypeLibFunc(((System.Int16)(64)))]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }

        [System.Runtime.InteropServices.DispId(538)]
        new int PhysicalChannel6
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(538)]
            [System.Runtime.InteropServices.TypeLibFunc(((System.Int16)(64)))]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(538)]
            [System.Runtime.InteropServices.TypeLibFunc(((System.Int16)(64)))]
            [param: System.Runtime.InteropServices.In()]
            set;
        }

        /// <summary>
        /// Group n = 7, the last: 505 + 35 = 540, with the unit at 542 and the channel at 543. The
        /// next member, Type, takes 544.
        /// </summary>
        [System.Runtime.InteropServices.DispId(540)]
        new int LaserLine7
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(540)]
            [System.Runtime.InteropServices.TypeLibFunc(((System.Int16)(64)))]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(540)]
            [System.Runtime.InteropServices.TypeLibFunc(((System.Int16)(64)))]
            [param: System.Runtime.InteropServices.In()]
            set;
        }

        [System.Runtime.InteropServices.DispId(542)]
        new string LaserLine7_Unit
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(542)]
            [System.Runtime.InteropServices.TypeLibFunc(((System.Int16)(64)))]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }

        [System.Runtime.InteropServices.DispId(543)]
        new int PhysicalChannel7
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(543)]
            [System.Runtime.InteropServices.TypeLibFunc(((System.Int16)(64)))]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(543)]
            [System.Runtime.InteropServices.TypeLibFunc(((System.Int16)(64)))]
            [param: System.Runtime.InteropServices.In()]
            set;
        }

        /// <summary>
        /// Read-write int at DispId 544. Its accessors have no TypeLibFunc attribute, unlike the
        /// properties around them. This does not change how the value is marshaled.
        /// </summary>
        [System.Runtime.InteropServices.DispId(544)]
        new int Type
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(544)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(544)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }

        /// <summary>
        /// Read-only VARIANT at DispId 545 for use with Type, handled like the other Choices
        /// properties.
        /// </summary>
        [System.Runtime.InteropServices.DispId(545)]
        new object Type_Choices
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(545)]
            [System.Runtime.InteropServices.TypeLibFunc(((System.Int16)(64)))]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            get;
        }

        /// <summary>
        /// Read-write int at DispId 546. PollTempSensorFreq_Unit at 547 gives its unit as text.
        /// </summary>
        [System.Runtime.InteropServices.DispId(546)]
        new int PollTempSensorFreq
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(546)]
            [System.Runtime.InteropServices.TypeLibFunc(((System.Int16)(64)))]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(546)]
            [System.Runtime.InteropServices.TypeLibFunc(((System.Int16)(64)))]
            [param: System.Runtime.InteropServices.In()]
            set;
        }

        /// <summary>
        /// Read-only BStr at DispId 547, like the per-line unit strings.
        /// </summary>
        [System.Runtime.InteropServices.DispId(547)]
        new string PollTempSensorFreq_Unit
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(547)]
            [System.Runtime.InteropServices.TypeLibFunc(((System.Int16)(64)))]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Takes no arguments, at DispId 548. It has no TypeLibFunc attribute. A failure from the
        /// object is raised as an exception.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(548)]
        new void ActivatePolling();

        /// <summary>
        /// Takes no arguments, at DispId 549. Nothing in this declaration ties it to
        /// ActivatePolling or to PollTempSensorFreq, or makes callers use them in a set order.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(549)]
        new void DeActivatePolling();

        /// <summary>
        /// Read-write int at DispId 550, the highest id in the interface. As the last member it
        /// takes the last two vtable slots, so any member declared above it moves those slots.
        /// </summary>
        [System.Runtime.InteropServices.DispId(550)]
        new int NumberOfPulsedLines
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(550)]
            [System.Runtime.InteropServices.TypeLibFunc(((System.Int16)(64)))]
            get;
            // The setter sends the count by value. Whether the object accepts a given value is up
            // to the object, and a rejected value surfaces as an exception from this call.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(550)]
            [System.Runtime.InteropServices.TypeLibFunc(((System.Int16)(64)))]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
    }
}
#pragma warning restore CS1591
