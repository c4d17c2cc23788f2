/*
 * Gives .NET code a typed view of a native COM object, so callers can read and write its
 * properties and invoke its few methods through a runtime callable wrapper. The single interface
 * is imported, not implemented. The runtime binds it to the native object by its GUID. Each member
 * forwards either through the vtable, in declaration order, or, for late-bound callers, through
 * its DispId. Paired get and set accessors share one DispId, so both reach the same dispatch
 * member. Strings cross as BSTRs and objects as IDispatch pointers or VARIANTs, and a failing
 * HRESULT surfaces as a thrown exception rather than a return code.
 */
namespace BRABETIX
{
    using System;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// The GUID must equal the native interface identifier, because casting the wrapper to this
    /// type queries the COM object for it; a mismatch makes that cast throw InvalidCastException.
    /// ComImport means no managed class supplies the behavior, and every call goes to the native
    /// object. The vtable slots of an imported interface come from its own member list in
    /// declaration order. Inserting, removing or reordering any member below shifts every later
    /// slot and sends early-bound calls to the wrong native entry, even though the DispIds stay
    /// correct.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("13CF2092-870E-4258-A221-EB47724580FA")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4176)))]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface IDrvQuasarGalvoV1 : BRABETIX.IDrvQuasarControllerV1Device
    {
        
        /// <summary>
        /// Beep takes and returns nothing, so its only observable failure is an exception raised
        /// from a failing HRESULT. FHidden only hides the member from type-library browsers and
        /// does not block calls.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        void Beep();
        
        /// <summary>
        /// Name is read-write, and both accessors carry DispId 2, so a late-bound get and put
        /// address the same dispatch member.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        string Name {
            // The getter's result is marshaled from a BSTR into a managed string.
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            // The setter's value is In-only and is converted to a BSTR for the call; nothing flows
            // back through the parameter.
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// ID has only a getter, so assigning it from C# fails at compile time; it crosses as a
        /// 32-bit signed integer.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        int ID {
            [System.Runtime.InteropServices.DispIdAttribute(3)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        /// Add passes a class name as a BSTR and gets back an IDispatch pointer, which the runtime
        /// wraps as a plain object. To use the result, the caller must cast it to a matching
        /// imported interface or call it late-bound. How an unknown class name is handled is
        /// decided by the native object; if it answers with a failing HRESULT, the call throws.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(100)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        object Add([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string sClass);
        
        /// <summary>
        /// Class is read-only and returned as a BSTR, so callers cannot rename it through this
        /// interface.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(101)]
        string Class {
            [System.Runtime.InteropServices.DispIdAttribute(101)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// SubNodes and TotalSubNodes (DispId 108) are separate dispatch members. Nothing in this
        /// interface ties one value to the other, so neither should be computed from the other
        /// here.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(102)]
        int SubNodes {
            [System.Runtime.InteropServices.DispIdAttribute(102)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        /// RefCount is read through DispId 103 like any other int property and has no setter.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(103)]
        int RefCount {
            [System.Runtime.InteropServices.DispIdAttribute(103)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        /// State is read-only here, so code that must change it has to go through a native member,
        /// such as DoCalibration, rather than assign it.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(104)]
        int State {
            [System.Runtime.InteropServices.DispIdAttribute(104)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        /// The Struct marshaling on an object return means a VARIANT. The runtime turns it into a
        /// managed object whose type follows the variant's type; for example, a SAFEARRAY arrives
        /// as a managed array. Callers must inspect the runtime type before using it.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(105)]
        object State_Choices {
            [System.Runtime.InteropServices.DispIdAttribute(105)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
            get;
        }
        
        /// <summary>
        /// Calibrateable is typed as int rather than bool. Treat it by its numeric value, not by
        /// assuming a particular true encoding.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(106)]
        int Calibrateable {
            [System.Runtime.InteropServices.DispIdAttribute(106)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        /// DoCalibration has no parameters or result, so its effect can only be seen by re-reading
        /// properties afterwards, or by catching the exception a failing HRESULT produces.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(107)]
        void DoCalibration();
        
        /// <summary>
        /// DispId 0 marks the default member, so late-bound callers reach it without naming it; in
        /// C# it appears as the indexer. The index is sent as a VARIANT, so an int or a string can
        /// both be passed. The item comes back as an IDispatch pointer wrapped as object.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(0)]
        object this[[System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object vIndex] {
            [System.Runtime.InteropServices.DispIdAttribute(0)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            get;
        }
        
        /// <summary>
        /// TotalSubNodes is read-only and uses its own DispId 108, apart from SubNodes at 102.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(108)]
        int TotalSubNodes {
            [System.Runtime.InteropServices.DispIdAttribute(108)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        /// Controller is a read-write IDispatch property; both accessors share DispId 300.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(300)]
        object Controller {
            // The getter wraps the returned IDispatch pointer in a runtime callable wrapper typed
            // only as object.
            [System.Runtime.InteropServices.DispIdAttribute(300)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            get;
            // The setter sends the assigned object as an IDispatch pointer, In-only, so the native
            // side does not hand a different object back through this parameter.
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [System.Runtime.InteropServices.DispIdAttribute(300)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            set;
        }
        
        /// <summary>
        /// Controller_Choices comes back as a VARIANT, like the other _Choices members, and needs
        /// the same runtime type check before use.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(301)]
        object Controller_Choices {
            [System.Runtime.InteropServices.DispIdAttribute(301)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
            get;
        }
        
        /// <summary>
        /// Type is a read-write int sent as a 32-bit signed value; no MarshalAs is needed because
        /// that is the default for int.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(500)]
        int Type {
            // The getter and the setter below both map to DispId 500.
            [System.Runtime.InteropServices.DispIdAttribute(500)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            get;
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [System.Runtime.InteropServices.DispIdAttribute(500)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// Type_Choices is read-only and returned through the VARIANT marshaling used by every
        /// _Choices member.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(501)]
        object Type_Choices {
            [System.Runtime.InteropServices.DispIdAttribute(501)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
            get;
        }
        
        /// <summary>
        /// GainDevMin and GainDevMax are ints, while GainMin and GainMax are doubles. The interface
        /// imposes no ordering between any Min and its Max: each setter is a separate native call,
        /// and any consistency check is left to the native object.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(502)]
        int GainDevMin {
            [System.Runtime.InteropServices.DispIdAttribute(502)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            get;
            // Setting the minimum does not touch GainDevMax; a caller that moves both bounds makes
            // two independent calls.
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [System.Runtime.InteropServices.DispIdAttribute(502)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// GainDevMax mirrors GainDevMin with DispId 503 on both accessors.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(503)]
        int GainDevMax {
            [System.Runtime.InteropServices.DispIdAttribute(503)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            get;
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [System.Runtime.InteropServices.DispIdAttribute(503)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// GainMin and GainMax are doubles and cross as 8-byte floating-point values without
        /// conversion.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(504)]
        double GainMin {
            [System.Runtime.InteropServices.DispIdAttribute(504)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            get;
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [System.Runtime.InteropServices.DispIdAttribute(504)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// GainMax uses DispId 505 for both get and put.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(505)]
        double GainMax {
            [System.Runtime.InteropServices.DispIdAttribute(505)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            get;
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [System.Runtime.InteropServices.DispIdAttribute(505)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// OffsetMin and OffsetMax are double pairs whose unit strings are exposed separately as
        /// OffsetMin_Unit and OffsetMax_Unit.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(506)]
        double OffsetMin {
            [System.Runtime.InteropServices.DispIdAttribute(506)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            get;
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [System.Runtime.InteropServices.DispIdAttribute(506)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// OffsetMax reads and writes through DispId 507.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(507)]
        double OffsetMax {
            [System.Runtime.InteropServices.DispIdAttribute(507)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            get;
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [System.Runtime.InteropServices.DispIdAttribute(507)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// OffsetDevMin and OffsetDevMax are the int-typed offset bounds, kept apart from the
        /// double OffsetMin and OffsetMax.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(508)]
        int OffsetDevMin {
            [System.Runtime.InteropServices.DispIdAttribute(508)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            get;
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [System.Runtime.InteropServices.DispIdAttribute(508)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// OffsetDevMax uses DispId 509 for both accessors.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(509)]
        int OffsetDevMax {
            [System.Runtime.InteropServices.DispIdAttribute(509)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            get;
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [System.Runtime.InteropServices.DispIdAttribute(509)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// PositionDevMin and PositionDevMax are a read-write int pair on DispIds 512 and 513.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(512)]
        int PositionDevMin {
            [System.Runtime.InteropServices.DispIdAttribute(512)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            get;
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [System.Runtime.InteropServices.DispIdAttribute(512)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// PositionDevMax uses DispId 513 for both accessors, with no check against PositionDevMin
        /// in this interface.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(513)]
        int PositionDevMax {
            [System.Runtime.InteropServices.DispIdAttribute(513)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            get;
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [System.Runtime.InteropServices.DispIdAttribute(513)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// The unit strings are read-only BSTRs. They report the unit of the matching numeric
        /// property and cannot be changed through this interface.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(516)]
        string OffsetMin_Unit {
            [System.Runtime.InteropServices.DispIdAttribute(516)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// OffsetMax_Unit is read separately from OffsetMin_Unit, so callers should not assume the
        /// two match.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(517)]
        string OffsetMax_Unit {
            [System.Runtime.InteropServices.DispIdAttribute(517)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// DampingDelay is an int; its unit comes from DampingDelay_Unit rather than being fixed
        /// here.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(518)]
        int DampingDelay {
            [System.Runtime.InteropServices.DispIdAttribute(518)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            get;
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [System.Runtime.InteropServices.DispIdAttribute(518)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// DampingDelay_Unit is read-only and returned as a BSTR.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(519)]
        string DampingDelay_Unit {
            [System.Runtime.InteropServices.DispIdAttribute(519)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// FlashID is typed as the enum EFlashID and crosses as that enum's underlying integer. C#
        /// does not restrict enums to their named members, so an out-of-range value cast to the
        /// enum is still sent, and an unnamed value from the native side still arrives without
        /// error.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(520)]
        BRABETIX.EFlashID FlashID {
            [System.Runtime.InteropServices.DispIdAttribute(520)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            get;
            // The setter takes the enum In-only, sharing DispId 520 with the getter.
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [System.Runtime.InteropServices.DispIdAttribute(520)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// FlashID_Choices returns a VARIANT, converted to a managed object as with the other
        /// _Choices members.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(521)]
        object FlashID_Choices {
            [System.Runtime.InteropServices.DispIdAttribute(521)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
            get;
        }
        
        /// <summary>
        /// The three ParkPos properties are read-only ints, each with its own DispId from 522 to
        /// 524.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(522)]
        int ParkPosMirror {
            [System.Runtime.InteropServices.DispIdAttribute(522)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        /// ParkPosPolFilter is read-only on DispId 523, with no setter.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(523)]
        int ParkPosPolFilter {
            [System.Runtime.InteropServices.DispIdAttribute(523)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        /// ParkPosRefDiode is read-only on DispId 524, with no setter.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(524)]
        int ParkPosRefDiode {
            [System.Runtime.InteropServices.DispIdAttribute(524)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        /// NumberOfCalPoints and CalDataVersion are read-only ints, so the values cannot be set
        /// through this interface.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(525)]
        int NumberOfCalPoints {
            [System.Runtime.InteropServices.DispIdAttribute(525)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        /// CalDataVersion is exposed only as a getter on DispId 526.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(526)]
        int CalDataVersion {
            [System.Runtime.InteropServices.DispIdAttribute(526)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        /// GalvoScale is a read-write double, whereas GalvoOffset next to it is an int, so the two
        /// cannot share one numeric type in calling code without a conversion.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(527)]
        double GalvoScale {
            [System.Runtime.InteropServices.DispIdAttribute(527)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            get;
            // The setter uses DispId 527, like the getter.
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [System.Runtime.InteropServices.DispIdAttribute(527)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// GalvoOffset is a read-write int on DispId 528.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(528)]
        int GalvoOffset {
            [System.Runtime.InteropServices.DispIdAttribute(528)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            get;
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [System.Runtime.InteropServices.DispIdAttribute(528)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// AotfDelay and AotfRange are read-write ints on DispIds 529 and 530, each set by its own
        /// independent call.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(529)]
        int AotfDelay {
            [System.Runtime.InteropServices.DispIdAttribute(529)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            get;
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [System.Runtime.InteropServices.DispIdAttribute(529)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// AotfRange shares DispId 530 across its getter and setter.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(530)]
        int AotfRange {
            [System.Runtime.InteropServices.DispIdAttribute(530)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            get;
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [System.Runtime.InteropServices.DispIdAttribute(530)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// GalvoPhase is a read-write int on DispId 531.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(531)]
        int GalvoPhase {
            [System.Runtime.InteropServices.DispIdAttribute(531)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            get;
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [System.Runtime.InteropServices.DispIdAttribute(531)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// StepSize is a read-write double, and its unit is reported separately by StepSize_Unit.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(532)]
        double StepSize {
            [System.Runtime.InteropServices.DispIdAttribute(532)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            get;
            // The setter passes the double In-only on DispId 532.
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [System.Runtime.InteropServices.DispIdAttribute(532)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// StepSize_Unit is read-only, so changing the unit means going through the native object
        /// rather than this interface.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(533)]
        string StepSize_Unit {
            [System.Runtime.InteropServices.DispIdAttribute(533)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }

    }
}
