/*
 * Declares three COM interop interfaces through which managed code drives native node objects:
 * IDrvFrameGrabberSimulator32, IDrvLNSM5StageController and IDrvLNStageController. None of them is
 * implemented in .NET. A caller gets a COM object, casts it to one of these interfaces, and the
 * runtime forwards each call either to the native vtable slot or, for late-bound callers, to
 * IDispatch with the listed DISPID. Each interface first repeats the same node members (name, id,
 * child creation, state, calibration, indexer, subtree count). It then adds its own device
 * settings, mostly grouped as an int value plus a read-only unit string or a VARIANT choice list.
 */
namespace BRABETIX
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// ComImport means the CLR never supplies an implementation. Casting a runtime-callable wrapper
    /// to this interface makes the runtime call QueryInterface with the GUID below as the IID, and
    /// if the native object does not answer to it the cast throws InvalidCastException. The
    /// TypeLibType value 4176 is the flag sum FDispatchable, FDual and FHidden (4096 + 64 + 16),
    /// which fits the InterfaceIsDual declaration.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4176)))]
    [System.Runtime.InteropServices.GuidAttribute("3C901571-0CC7-11D2-A124-00104B5785F5")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
    public interface IDrvFrameGrabberSimulator32 : BRABETIX.IDrvFrameGrabber
    {
        
        /// <summary>
        /// Startet ein Beep.
        /// </summary>
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        void Beep();
        
        /// <summary>
        /// Name dieses Knotens
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        string Name {
            // Name is the only shared node property with a setter. Get and put share DISPID 2
            // because IDispatch tells them apart by the invoke flag, not by the id, and the string
            // crosses as a BSTR in both directions.
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            // The In attribute makes the BSTR travel one way only, from the managed caller to the
            // native object; nothing is copied back after the call.
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// Eindeutige ID des Knotens
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        int ID {
            // Only a getter is declared, so managed code can read the id but cannot assign it
            // through this interface. The 64 given to each TypeLibFunc attribute is
            // TypeLibFuncFlags.FHidden, which hides the member from type-library browsers without
            // changing how it is called.
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(3)]
            get;
        }
        
        /// <summary>
        /// Einen neuen Subknoten anlegen
        /// </summary>
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
        [System.Runtime.InteropServices.DispIdAttribute(100)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        object Add([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr), System.Runtime.InteropServices.In()] string sClass);
        
        /// <summary>
        /// Name der CLSS-Klasse.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(101)]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId="string")]
        string Class {
            // Add, declared just above, returns the new child as a bare IDispatch marshalled to
            // object. A caller has to cast it to a concrete interface (another QueryInterface) or
            // use late binding to do anything with it. The SuppressMessage on Class only silences
            // a code-analysis naming rule and has no effect at run time.
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(101)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// Anzahl der Subknoten dieses Knotens
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(102)]
        int SubNodes {
            // SubNodes counts direct children only, while TotalSubNodes (DISPID 108) covers the
            // whole subtree. By their descriptions, a node with two children, one of which has
            // three children of its own, reads SubNodes 2 and TotalSubNodes 5.
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(102)]
            get;
        }
        
        /// <summary>
        /// Anzahl der COM-Referenzen auf diese CLSS-Klasse. 
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(103)]
        int RefCount {
            // RefCount is only read here; this getter does not change the count. The managed side
            // drops its own reference by releasing the wrapper, through Marshal.ReleaseComObject
            // or garbage collection.
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(103)]
            get;
        }
        
        /// <summary>
        /// Zustand der CLSS-Statusmaschine.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(104)]
        int State {
            // State is a plain int, and no enum for it is declared here. The values it can take
            // are the ones listed by State_Choices (DISPID 105).
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(104)]
            get;
        }
        
        /// <summary>
        /// Liste der Zustände der CLSS-Statusmaschine.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(105)]
        object State_Choices {
            // UnmanagedType.Struct on an object return means the native side hands back a VARIANT,
            // which the marshaller turns into whatever managed type its VT tag names. A caller
            // must check the runtime type of the returned object before using it.
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(105)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            get;
        }
        
        /// <summary>
        /// Kalibrierbarkeit eines CLSS-Knotens.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(106)]
        int Calibrateable {
            // Calibrateable reports, as an int, whether the node can be calibrated. DoCalibration,
            // declared below, takes no arguments and returns nothing, so a failing HRESULT reaches
            // managed code as an exception rather than as a return value.
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(106)]
            get;
        }
        
        /// <summary>
        /// Kalibrierroutine des CLSS-Servers
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(107)]
        void DoCalibration();
        
        /// <summary>
        /// Defaultproperty des CLSS-Knotens. 
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(0)]
        object this[[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct), System.Runtime.InteropServices.In()] object vIndex] {
            // The indexer carries DISPID 0, the default member, so late-bound clients can index
            // the node without naming a member. The index goes in as a VARIANT, so any
            // VARIANT-compatible value can be passed; which kinds are accepted depends on the
            // native object. The result comes back as an IDispatch child.
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(0)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            get;
        }
        
        /// <summary>
        /// Anzahl aller Subknoten dieses Knotens inkl. Subknoten des Subknotens.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(108)]
        int TotalSubNodes {
            // TotalSubNodes is the last of the shared node members. The device members that follow
            // use DISPIDs from 300 up, so within this interface they never collide with the node
            // ids 0 to 108.
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(108)]
            get;
        }
        
        /// <summary>
        /// Timeout in s oder ms
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(300)]
        int LockTimeout {
            // LockTimeout has no fixed unit. Its description allows seconds or milliseconds, and
            // LockTimeout_Unit (DISPID 301) says which. A stored 5 therefore means 5 s or 5 ms,
            // depending on that string, so read the unit before converting.
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(300)]
            get;
            // Setting LockTimeout writes the raw int with no conversion, so the number must
            // already be in the unit that LockTimeout_Unit reports.
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(300)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// Dimension der Timeout-Feldes.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(301)]
        string LockTimeout_Unit {
            // LockTimeout_Unit has no setter. Managed code can change the number through this
            // interface but not its unit.
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(301)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// UpdateLineThreshold has no summary. The code shows only a read-write int at DISPID 302,
        /// with no unit string or choice list beside it, unlike the timeout and wait settings.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(302)]
        int UpdateLineThreshold {
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(302)]
            get;
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(302)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// Wartezeit im Stop-Zustand
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(400)]
        int WaitTime {
            // WaitTime (DISPID 400) is the wait in the stop state. Like LockTimeout, it is paired
            // with a read-only unit string, WaitTime_Unit (401), that gives the dimension of the
            // number.
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(400)]
            get;
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(400)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// Dimension der Wartezeit
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(401)]
        string WaitTime_Unit {
            // WaitTime_Unit closes the interface. A member appended after it takes the next vtable
            // slot and leaves the existing ones alone, but inserting a member anywhere earlier
            // would shift every later call onto a different native method.
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(401)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
    }

    /// <summary>
    /// Like the simulator interface, this one redeclares the shared node members ahead of its own.
    /// The CLR lays out a ComImport interface's vtable from the members it declares, in order,
    /// after the seven IUnknown and IDispatch slots, and the C# base interface adds no slots. This
    /// declaration order must therefore mirror the native one.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4176)))]
    [System.Runtime.InteropServices.GuidAttribute("49C9919B-6239-11D4-8F99-00C04FA151DA")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
    public interface IDrvLNSM5StageController : BRABETIX.IPhysicalDevice
    {
        
        /// <summary>
        /// Startet ein Beep.
        /// </summary>
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        void Beep();
        
        /// <summary>
        /// Name dieses Knotens
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        string Name {
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// Eindeutige ID des Knotens
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        int ID {
            // The IID here differs from the one on IDrvLNStageController. A native object that
            // answers QueryInterface for one of them need not answer for the other, so each cast
            // can fail on its own.
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(3)]
            get;
        }
        
        /// <summary>
        /// Einen neuen Subknoten anlegen
        /// </summary>
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
        [System.Runtime.InteropServices.DispIdAttribute(100)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        object Add([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr), System.Runtime.InteropServices.In()] string sClass);
        
        /// <summary>
        /// Name der CLSS-Klasse.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(101)]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId="string")]
        string Class {
            // Class and the members below it up to TotalSubNodes carry the same DISPIDs as on the
            // other two interfaces. Late-bound code that uses only those ids can treat all three
            // kinds of node alike.
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(101)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// Anzahl der Subknoten dieses Knotens
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(102)]
        int SubNodes {
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(102)]
            get;
        }
        
        /// <summary>
        /// Anzahl der COM-Referenzen auf diese CLSS-Klasse. 
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(103)]
        int RefCount {
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(103)]
            get;
        }
        
        /// <summary>
        /// Zustand der CLSS-Statusmaschine.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(104)]
        int State {
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(104)]
            get;
        }
        
        /// <summary>
        /// Liste der Zustände der CLSS-Statusmaschine.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(105)]
        object State_Choices {
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(105)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            get;
        }
        
        /// <summary>
        /// Kalibrierbarkeit eines CLSS-Knotens.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(106)]
        int Calibrateable {
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(106)]
            get;
        }
        
        /// <summary>
        /// Kalibrierroutine des CLSS-Servers
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(107)]
        void DoCalibration();
        
        /// <summary>
        /// Defaultproperty des CLSS-Knotens. 
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(0)]
        object this[[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct), System.Runtime.InteropServices.In()] object vIndex] {
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(0)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            get;
        }
        
        /// <summary>
        /// Anzahl aller Subknoten dieses Knotens inkl. Subknoten des Subknotens.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(108)]
        int TotalSubNodes {
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(108)]
            get;
        }
        
        /// <summary>
        /// Häckchenbasierte Bitmaske der aktiven Controllerachsen
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(400)]
        int ActiveAxes {
            // This interface declares nothing between DISPID 108 and 400. ActiveAxes is a
            // read-only bitmask in which each set bit marks one active controller axis: a value of
            // 5 (binary 101) has two bits set and so reports two active axes, while 0 reports
            // none.
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(400)]
            get;
        }
        
        /// <summary>
        /// Einschalten bzw. Abschalten der Warteroutine
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(401)]
        int AutoWait {
            // AutoWait is an int switch for the wait routine after the stage reaches its target,
            // not a managed bool or enum. Its allowed values come from AutoWait_Choices (DISPID
            // 402), a VARIANT the caller has to unpack.
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(401)]
            get;
            // Assigning AutoWait passes the int through unchanged. Nothing in this declaration
            // checks it against AutoWait_Choices, so only the native object can reject a value,
            // through a failing HRESULT that becomes an exception.
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(401)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// Komboboxauswahlmenue für die Warteroutine nach Lnsm angefahrenem Ziel
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(402)]
        object AutoWait_Choices {
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(402)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            get;
        }
        
        /// <summary>
        /// Timeout in Millisekunden nach vergeblichem Warten auf Zieleinlauf
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(403)]
        int PosTimeout {
            // By its description, PosTimeout is the time in milliseconds allowed for reaching the
            // target, so a value of 2000 allows two seconds. PosTimeout_Unit (DISPID 404) reports
            // the dimension as a read-only string.
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(403)]
            get;
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(403)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// Dimension des Timeout-Feldes
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(404)]
        string PosTimeout_Unit {
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(404)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// Nummer der verwendeten Controllerachse
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(405)]
        int Joystick {
            // Joystick holds the number of a single controller axis, unlike ActiveAxes, which
            // packs several axes into bits. The valid numbers come from Joystick_Choices (DISPID
            // 406) as a VARIANT.
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(405)]
            get;
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(405)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// Nummern der verwendeten Controllerachsen
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(406)]
        object Joystick_Choices {
            // DISPIDs 400 to 406 on this interface match those on IDrvLNStageController member for
            // member. Late-bound code that invokes by DISPID reaches the same-named member on
            // either controller interface.
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(406)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            get;
        }
    }

    /// <summary>
    /// This interface derives from IDrvV24Device. After the shared node members it adds a COM-port
    /// block at DISPIDs 300 to 303, then the axis block at 400 to 406. That puts six more accessor
    /// slots ahead of ActiveAxes than the LNSM5 interface has, so with early binding the two cannot
    /// stand in for each other even where member names match.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4176)))]
    [System.Runtime.InteropServices.GuidAttribute("39C9919B-6239-11D4-8F99-00C04FA150DA")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
    public interface IDrvLNStageController : BRABETIX.IDrvV24Device
    {
        
        /// <summary>
        /// Startet ein Beep.
        /// </summary>
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        void Beep();
        
        /// <summary>
        /// Name dieses Knotens
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        string Name {
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// Eindeutige ID des Knotens
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        int ID {
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(3)]
            get;
        }
        
        /// <summary>
        /// Einen neuen Subknoten anlegen
        /// </summary>
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
        [System.Runtime.InteropServices.DispIdAttribute(100)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        object Add([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr), System.Runtime.InteropServices.In()] string sClass);
        
        /// <summary>
        /// Name der CLSS-Klasse.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(101)]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId="string")]
        string Class {
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(101)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// Anzahl der Subknoten dieses Knotens
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(102)]
        int SubNodes {
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(102)]
            get;
        }
        
        /// <summary>
        /// Anzahl der COM-Referenzen auf diese CLSS-Klasse. 
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(103)]
        int RefCount {
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(103)]
            get;
        }
        
        /// <summary>
        /// Zustand der CLSS-Statusmaschine.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(104)]
        int State {
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(104)]
            get;
        }
        
        /// <summary>
        /// Liste der Zustände der CLSS-Statusmaschine.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(105)]
        object State_Choices {
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(105)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            get;
        }
        
        /// <summary>
        /// Kalibrierbarkeit eines CLSS-Knotens.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(106)]
        int Calibrateable {
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(106)]
            get;
        }
        
        /// <summary>
        /// Kalibrierroutine des CLSS-Servers
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(107)]
        void DoCalibration();
        
        /// <summary>
        /// Defaultproperty des CLSS-Knotens. 
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(0)]
        object this[[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct), System.Runtime.InteropServices.In()] object vIndex] {
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(0)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            get;
        }
        
        /// <summary>
        /// Anzahl aller Subknoten dieses Knotens inkl. Subknoten des Subknotens.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(108)]
        int TotalSubNodes {
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(108)]
            get;
        }
        
        /// <summary>
        /// Com-Schnittstelle, an der der Controller angeschlossen ist
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(300)]
        object ComPort {
            // ComPort is marshalled as IDispatch in both directions, so it carries an object
            // reference rather than a port name or number. The candidates are listed by
            // ComPort_Choices (DISPID 301) as a VARIANT.
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(300)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            get;
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(300)]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// Liste der möglichen Com-Schnittstellen, an der der Controller angeschlossen ist
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(301)]
        object ComPort_Choices {
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(301)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            get;
        }
        
        /// <summary>
        /// Timeout in s oder ms
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(302)]
        int Timeout {
            // Timeout (DISPID 302) is a separate value from PosTimeout (403), and each has its own
            // unit string. Its description allows seconds or milliseconds, so a 3 read here is 3 s
            // or 3 ms depending on TimeOut_Unit.
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(302)]
            get;
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(302)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// Dimension des Timeout-Feldes
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(303)]
        string TimeOut_Unit {
            // The managed name TimeOut_Unit differs in case from Timeout. Early-bound calls go
            // through the vtable slot and are unaffected by the spelling, and late-bound calls
            // reach this member by DISPID 303.
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(303)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// Häckchenbasierte Bitmaske der aktiven Controllerachsen
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(400)]
        int ActiveAxes {
            // From here the members repeat the LNSM5 interface's axis block. They are declared
            // again rather than shared because the two interfaces have different bases and
            // different preceding slots.
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(400)]
            get;
        }
        
        /// <summary>
        /// Einschalten bzw. Abschalten der Warteroutine
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(401)]
        int AutoWait {
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(401)]
            get;
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(401)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// Komboboxauswahlmenue für die Warteroutine nach Lnsm angefahrenem Ziel
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(402)]
        object AutoWait_Choices {
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(402)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            get;
        }
        
        /// <summary>
        /// Timeout in ms nach vergeblichem Warten auf Zieleinlauf
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(403)]
        int PosTimeout {
            // The PosTimeout description here gives milliseconds, as on the LNSM5 interface. The
            // value is still a bare int, so PosTimeout_Unit is the member that reports its
            // dimension at run time.
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(403)]
            get;
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(403)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// Dimension des Timeout-Feldes
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(404)]
        string PosTimeout_Unit {
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(404)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// Nummer der verwendeten Controllerachse
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(405)]
        int Joystick {
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(405)]
            get;
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(405)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// Nummern der verwendeten Controllerachsen
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(406)]
        object Joystick_Choices {
            // Joystick_Choices is the last vtable slot of this interface. Any member added later
            // belongs after it, so the existing slot positions stay as the native object expects.
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(406)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            get;
        }
    }
}
