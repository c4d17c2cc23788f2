/*
 * Declares the managed view of a COM interface for a crystal controller device, so .NET code can
 * call the native component through its vtable or by DISPID. The members fall into a node block
 * (DISPIDs 1–108), a controller link (300–301), device-wide settings (500–510), eight repeated
 * line blocks A through H, and query methods (597–605) that return per-channel values or fill
 * arrays. Every call goes straight to the COM object behind the runtime callable wrapper that was
 * cast to this type. Declaration order matters because the runtime builds the vtable slots from
 * it.
 */
namespace BRABETIX {
    using System;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// ComImport with this Guid binds the interface to an existing COM IID, so casting a COM object
    /// to it makes the runtime call QueryInterface and throw InvalidCastException if the object
    /// lacks that IID. 4176 is the sum of the TypeLibTypeFlags FDispatchable (4096), FDual (64) and
    /// FHidden (16), which marks the type as dual. Because of that, inserting, removing or
    /// reordering members shifts every later vtable slot and breaks early-bound calls.
    /// </summary>
    [ComImportAttribute()]
    [GuidAttribute("42A76C48-CE67-420D-B416-43C5A7EDFE2A")]
    [TypeLibTypeAttribute(((short)(4176)))]
    public interface IDrvMA4CrystalControllerV1 : IDrvMA4ControllerV1Device {
        
        /// <summary>
        /// Each TypeLibFuncAttribute value of 64 is TypeLibFuncFlags.FHidden. It only hides the
        /// member in type-library browsers and has no effect on how the call is made or marshaled.
        /// </summary>
        [DispIdAttribute(1)]
        [TypeLibFuncAttribute(((short)(64)))]
        void Beep();
        
        /// <summary>
        /// The getter and setter share DISPID 2. Late-bound callers tell them apart by the
        /// property-get versus property-put invoke kind, and the string crosses as a BSTR in both
        /// directions.
        /// </summary>
        [DispIdAttribute(2)]
        string Name {
            // The return value is marshaled from a BSTR into a managed string.
            [DispIdAttribute(2)]
            [TypeLibFuncAttribute(((short)(64)))]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            // The In and BStr marshaling means the managed string is handed to the component as a
            // BSTR for the duration of the call.
            [DispIdAttribute(2)]
            [TypeLibFuncAttribute(((short)(64)))]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// This property has no setter, so the ID can only be read through this interface.
        /// </summary>
        [DispIdAttribute(3)]
        int ID {
            [DispIdAttribute(3)]
            [TypeLibFuncAttribute(((short)(64)))]
            get;
        }
        
        /// <summary>
        /// The class name goes in as a BSTR, and the result comes back as an IDispatch pointer
        /// wrapped in a plain object. Callers must cast it to a matching interface or use late
        /// binding to reach its members.
        /// </summary>
        [DispIdAttribute(100)]
        [TypeLibFuncAttribute(((short)(64)))]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In(), MarshalAs(UnmanagedType.BStr)] string sClass);
        
        /// <summary>
        /// This is a read-only BSTR that pairs with the class string passed to Add.
        /// </summary>
        [DispIdAttribute(101)]
        string Class {
            [DispIdAttribute(101)]
            [TypeLibFuncAttribute(((short)(64)))]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// This is a read-only count returned as a 32-bit int.
        /// </summary>
        [DispIdAttribute(102)]
        int SubNodes {
            [DispIdAttribute(102)]
            [TypeLibFuncAttribute(((short)(64)))]
            get;
        }
        
        /// <summary>
        /// This is a read-only int value exposed by the component.
        /// </summary>
        [DispIdAttribute(103)]
        int RefCount {
            [DispIdAttribute(103)]
            [TypeLibFuncAttribute(((short)(64)))]
            get;
        }
        
        /// <summary>
        /// The state arrives as an int. State_Choices below is the matching list of choices for it.
        /// </summary>
        [DispIdAttribute(104)]
        int State {
            [DispIdAttribute(104)]
            [TypeLibFuncAttribute(((short)(64)))]
            get;
        }
        
        /// <summary>
        /// The value comes back as a VARIANT and is converted by standard interop rules, so a
        /// SAFEARRAY arrives as a managed Array and a BSTR as a string. Callers must type-check the
        /// object before using it.
        /// </summary>
        [DispIdAttribute(105)]
        object State_Choices {
            [DispIdAttribute(105)]
            [TypeLibFuncAttribute(((short)(64)))]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
        
        /// <summary>
        /// The value is an int rather than a bool, so callers compare it against numbers instead of
        /// treating it as a managed Boolean.
        /// </summary>
        [DispIdAttribute(106)]
        int Calibrateable {
            [DispIdAttribute(106)]
            [TypeLibFuncAttribute(((short)(64)))]
            get;
        }
        
        /// <summary>
        /// The call takes no arguments and returns nothing, so any failure can only surface as an
        /// HRESULT turned into an exception. Unlike its neighbours it has no TypeLibFuncAttribute.
        /// </summary>
        [DispIdAttribute(107)]
        void DoCalibration();
        
        /// <summary>
        /// DISPID 0 is DISPID_VALUE, which makes this the default member that late-bound clients
        /// reach with obj(index). The index is marshaled as a VARIANT, so any managed value
        /// convertible to a VARIANT can be passed, and the item comes back as an IDispatch object.
        /// </summary>
        [DispIdAttribute(0)]
        object this[[In(), MarshalAs(UnmanagedType.Struct)] object vIndex] {
            [DispIdAttribute(0)]
            [TypeLibFuncAttribute(((short)(64)))]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
        
        /// <summary>
        /// This is a read-only count, kept separate from SubNodes under its own DISPID.
        /// </summary>
        [DispIdAttribute(108)]
        int TotalSubNodes {
            [DispIdAttribute(108)]
            [TypeLibFuncAttribute(((short)(64)))]
            get;
        }
        
        /// <summary>
        /// The getter returns an IDispatch pointer as object. The setter needs a value the
        /// marshaler can expose as IDispatch, or the call fails during marshaling.
        /// </summary>
        [DispIdAttribute(300)]
        object Controller {
            [DispIdAttribute(300)]
            [TypeLibFuncAttribute(((short)(64)))]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
            [DispIdAttribute(300)]
            [TypeLibFuncAttribute(((short)(64)))]
            [param: In()]
            [param: MarshalAs(UnmanagedType.IDispatch)]
            set;
        }
        
        /// <summary>
        /// This is the VARIANT list of choices paired with the Controller property, converted by
        /// the same rules as State_Choices.
        /// </summary>
        [DispIdAttribute(301)]
        object Controller_Choices {
            [DispIdAttribute(301)]
            [TypeLibFuncAttribute(((short)(64)))]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }

        /// <summary>
        /// This starts the 500 range of device-wide settings, and most members in the range are
        /// read/write ints or doubles.
        /// </summary>
        [DispIdAttribute(500)]
        int CrystalID {
            [DispIdAttribute(500)]
            [TypeLibFuncAttribute(((short)(64)))]
            get;
            [DispIdAttribute(500)]
            [TypeLibFuncAttribute(((short)(64)))]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// Unlike the other accessors, this getter has no TypeLibFuncAttribute, so it is not
        /// flagged hidden, and it has no setter.
        /// </summary>
        [DispIdAttribute(501)]
        int ChannelMax {
            [DispIdAttribute(501)]
            get;
        }
        
        /// <summary>
        /// FreqMin and FreqMax are separate double properties. Nothing in this interface enforces
        /// that the minimum stays below the maximum.
        /// </summary>
        [DispIdAttribute(502)]
        double FreqMin {
            [DispIdAttribute(502)]
            [TypeLibFuncAttribute(((short)(64)))]
            get;
            [DispIdAttribute(502)]
            [TypeLibFuncAttribute(((short)(64)))]
            [param: In()]
            set;
        }
        
        [DispIdAttribute(503)]
        double FreqMax {
            [DispIdAttribute(503)]
            [TypeLibFuncAttribute(((short)(64)))]
            get;
            [DispIdAttribute(503)]
            [TypeLibFuncAttribute(((short)(64)))]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// PowerMin and PowerMax are ints, whereas the frequency bounds above are doubles.
        /// </summary>
        [DispIdAttribute(504)]
        int PowerMin {
            [DispIdAttribute(504)]
            [TypeLibFuncAttribute(((short)(64)))]
            get;
            [DispIdAttribute(504)]
            [TypeLibFuncAttribute(((short)(64)))]
            [param: In()]
            set;
        }
        
        [DispIdAttribute(505)]
        int PowerMax {
            [DispIdAttribute(505)]
            [TypeLibFuncAttribute(((short)(64)))]
            get;
            [DispIdAttribute(505)]
            [TypeLibFuncAttribute(((short)(64)))]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// This double is read and written directly. Any effect it has comes from the component.
        /// </summary>
        [DispIdAttribute(506)]
        double TempUpdateThreshold {
            [DispIdAttribute(506)]
            [TypeLibFuncAttribute(((short)(64)))]
            get;
            [DispIdAttribute(506)]
            [TypeLibFuncAttribute(((short)(64)))]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// The sensor channel is a plain int that callers can set.
        /// </summary>
        [DispIdAttribute(507)]
        int TempSensorChannel {
            [DispIdAttribute(507)]
            [TypeLibFuncAttribute(((short)(64)))]
            get;
            [DispIdAttribute(507)]
            [TypeLibFuncAttribute(((short)(64)))]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// This is a read/write int under DISPID 508, separate from CrystalID at 500.
        /// </summary>
        [DispIdAttribute(508)]
        int DeviceID {
            [DispIdAttribute(508)]
            [TypeLibFuncAttribute(((short)(64)))]
            get;
            [DispIdAttribute(508)]
            [TypeLibFuncAttribute(((short)(64)))]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// The EFlashID enum crosses the COM boundary as its underlying integer. A value outside
        /// the enum's defined members can still come back from the getter.
        /// </summary>
        [DispIdAttribute(509)]
        EFlashID FlashID {
            [DispIdAttribute(509)]
            [TypeLibFuncAttribute(((short)(64)))]
            get;
            [DispIdAttribute(509)]
            [TypeLibFuncAttribute(((short)(64)))]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// The VARIANT list of choices paired with FlashID, returned as object.
        /// </summary>
        [DispIdAttribute(510)]
        object FlashID_Choices {
            [DispIdAttribute(510)]
            [TypeLibFuncAttribute(((short)(64)))]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
        
        /// <summary>
        /// This opens line block A. Each block takes DISPIDs base through base+5 for line,
        /// frequency 1, frequency 2, power 1, power 2 and temperature, with base 520 for A and
        /// steps of 10 up to 590 for H. For example, TempD is 550 + 5 = 555, and the slots base+6
        /// to base+9 are left unused.
        /// </summary>
        [DispIdAttribute(520)]
        int LaserlineA {
            [DispIdAttribute(520)]
            [TypeLibFuncAttribute(((short)(64)))]
            get;
            [DispIdAttribute(520)]
            [TypeLibFuncAttribute(((short)(64)))]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// The two frequencies of a block are doubles, while its two powers below are ints.
        /// </summary>
        [DispIdAttribute(521)]
        double FreqA1 {
            [DispIdAttribute(521)]
            [TypeLibFuncAttribute(((short)(64)))]
            get;
            [DispIdAttribute(521)]
            [TypeLibFuncAttribute(((short)(64)))]
            [param: In()]
            set;
        }
        
        [DispIdAttribute(522)]
        double FreqA2 {
            [DispIdAttribute(522)]
            [TypeLibFuncAttribute(((short)(64)))]
            get;
            [DispIdAttribute(522)]
            [TypeLibFuncAttribute(((short)(64)))]
            [param: In()]
            set;
        }
        
        [DispIdAttribute(523)]
        int PowerA1 {
            [DispIdAttribute(523)]
            [TypeLibFuncAttribute(((short)(64)))]
            get;
            [DispIdAttribute(523)]
            [TypeLibFuncAttribute(((short)(64)))]
            [param: In()]
            set;
        }
        
        [DispIdAttribute(524)]
        int PowerA2 {
            [DispIdAttribute(524)]
            [TypeLibFuncAttribute(((short)(64)))]
            get;
            [DispIdAttribute(524)]
            [TypeLibFuncAttribute(((short)(64)))]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// The block's temperature is a read/write double, which closes block A at DISPID 525.
        /// </summary>
        [DispIdAttribute(525)]
        double TempA {
            [DispIdAttribute(525)]
            [TypeLibFuncAttribute(((short)(64)))]
            get;
            [DispIdAttribute(525)]
            [TypeLibFuncAttribute(((short)(64)))]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// Line block B repeats block A's layout with base 530.
        /// </summary>
        [DispIdAttribute(530)]
        int LaserlineB {
            [DispIdAttribute(530)]
            [TypeLibFuncAttribute(((short)(64)))]
            get;
            [DispIdAttribute(530)]
            [TypeLibFuncAttribute(((short)(64)))]
            [param: In()]
            set;
        }
        
        [DispIdAttribute(531)]
        double FreqB1 {
            [DispIdAttribute(531)]
            [TypeLibFuncAttribute(((short)(64)))]
            get;
            [DispIdAttribute(531)]
            [TypeLibFuncAttribute(((short)(64)))]
            [param: In()]
            set;
        }
        
        [DispIdAttribute(532)]
        double FreqB2 {
            [DispIdAttribute(532)]
            [TypeLibFuncAttribute(((short)(64)))]
            get;
            [DispIdAttribute(532)]
            [TypeLibFuncAttribute(((short)(64)))]
            [param: In()]
            set;
        }
        
        [DispIdAttribute(533)]
        int PowerB1 {
            [DispIdAttribute(533)]
            [TypeLibFuncAttribute(((short)(64)))]
            get;
            [DispIdAttribute(533)]
            [TypeLibFuncAttribute(((short)(64)))]
            [param: In()]
            set;
        }
        
        [DispIdAttribute(534)]
        int PowerB2 {
            [DispIdAttribute(534)]
            [TypeLibFuncAttribute(((short)(64)))]
            get;
            [DispIdAttribute(534)]
            [TypeLibFuncAttribute(((short)(64)))]
            [param: In()]
            set;
        }
        
        [DispIdAttribute(535)]
        double TempB {
            [DispIdAttribute(535)]
            [TypeLibFuncAttribute(((short)(64)))]
            get;
            [DispIdAttribute(535)]
            [TypeLibFuncAttribute(((short)(64)))]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// Line block C repeats block A's layout with base 540.
        /// </summary>
        [DispIdAttribute(540)]
        int LaserlineC {
            [DispIdAttribute(540)]
            [TypeLibFuncAttribute(((short)(64)))]
            get;
            [DispIdAttribute(540)]
            [TypeLibFuncAttribute(((short)(64)))]
            [param: In()]
            set;
        }
        
        [DispIdAttribute(541)]
        double FreqC1 {
            [DispIdAttribute(541)]
            [TypeLibFuncAttribute(((short)(64)))]
            get;
            [DispIdAttribute(541)]
            [TypeLibFuncAttribute(((short)(64)))]
            [param: In()]
            set;
        }
        
        [DispIdAttribute(542)]
        double FreqC2 {
            [DispIdAttribute(542)]
            [TypeLibFuncAttribute(((short)(64)))]
            get;
            [DispIdAttribute(542)]
            [TypeLibFuncAttribute(((short)(64)))]
            [param: In()]
            set;
        }
        
        [DispIdAttribute(543)]
        int PowerC1 {
            [DispIdAttribute(543)]
            [TypeLibFuncAttribute(((short)(64)))]
            get;
            [DispIdAttribute(543)]
            [TypeLibFuncAttribute(((short)(64)))]
            [param: In()]
            set;
        }
        
        [DispIdAttribute(544)]
        int PowerC2 {
            [DispIdAttribute(544)]
            [TypeLibFuncAttribute(((short)(64)))]
            get;
            [DispIdAttribute(544)]
            [TypeLibFuncAttribute(((short)(64)))]
            [param: In()]
            set;
        }
        
        [DispIdAttribute(545)]
        double TempC {
            [DispIdAttribute(545)]
            [TypeLibFuncAttribute(((short)(64)))]
            get;
            [DispIdAttribute(545)]
            [TypeLibFuncAttribute(((short)(64)))]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// Line block D repeats block A's layout with base 550.
        /// </summary>
        [DispIdAttribute(550)]
        int LaserlineD {
            [DispIdAttribute(550)]
            [TypeLibFuncAttribute(((short)(64)))]
            get;
            [DispIdAttribute(550)]
            [TypeLibFuncAttribute(((short)(64)))]
            [param: In()]
            set;
        }
        
        [DispIdAttribute(551)]
        double FreqD1 {
            [DispIdAttribute(551)]
            [TypeLibFuncAttribute(((short)(64)))]
            get;
            [DispIdAttribute(551)]
            [TypeLibFuncAttribute(((short)(64)))]
            [param: In()]
            set;
        }
        
        [DispIdAttribute(552)]
        double FreqD2 {
            [DispIdAttribute(552)]
            [TypeLibFuncAttribute(((short)(64)))]
            get;
            [DispIdAttribute(552)]
            [TypeLibFuncAttribute(((short)(64)))]
            [param: In()]
            set;
        }
        
        [DispIdAttribute(553)]
        int PowerD1 {
            [DispIdAttribute(553)]
            [TypeLibFuncAttribute(((short)(64)))]
            get;
            [DispIdAttribute(553)]
            [TypeLibFuncAttribute(((short)(64)))]
            [param: In()]
            set;
        }
        
        [DispIdAttribute(554)]
        int PowerD2 {
            [DispIdAttribute(554)]
            [TypeLibFuncAttribute(((short)(64)))]
            get;
            [DispIdAttribute(554)]
            [TypeLibFuncAttribute(((short)(64)))]
            [param: In()]
            set;
        }
        
        [DispIdAttribute(555)]
        double TempD {
            [DispIdAttribute(555)]
            [TypeLibFuncAttribute(((short)(64)))]
            get;
            [DispIdAttribute(555)]
            [TypeLibFuncAttribute(((short)(64)))]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// Line block E repeats block A's layout with base 560.
        /// </summary>
        [DispIdAttribute(560)]
        int LaserlineE {
            [DispIdAttribute(560)]
            [TypeLibFuncAttribute(((short)(64)))]
            get;
            [DispIdAttribute(560)]
            [TypeLibFuncAttribute(((short)(64)))]
            [param: In()]
            set;
        }
        
        [DispIdAttribute(561)]
        double FreqE1 {
            [DispIdAttribute(561)]
            [TypeLibFuncAttribute(((short)(64)))]
            get;
            [DispIdAttribute(561)]
            [TypeLibFuncAttribute(((short)(64)))]
            [param: In()]
            set;
        }
        
        [DispIdAttribute(562)]
        double FreqE2 {
            [DispIdAttribute(562)]
            [TypeLibFuncAttribute(((short)(64)))]
            get;
            [DispIdAttribute(562)]
            [TypeLibFuncAttribute(((short)(64)))]
            [param: In()]
            set;
        }
        
        [DispIdAttribute(563)]
        int PowerE1 {
            [DispIdAttribute(563)]
            [TypeLibFuncAttribute(((short)(64)))]
            get;
            [DispIdAttribute(563)]
            [TypeLibFuncAttribute(((short)(64)))]
            [param: In()]
            set;
        }
        
        [DispIdAttribute(564)]
        int PowerE2 {
            [DispIdAttribute(564)]
            [TypeLibFuncAttribute(((short)(64)))]
            get;
            [DispIdAttribute(564)]
            [TypeLibFuncAttribute(((short)(64)))]
            [param: In()]
            set;
        }
        
        [DispIdAttribute(565)]
        double TempE {
            [DispIdAttribute(565)]
            [TypeLibFuncAttribute(((short)(64)))]
            get;
            [DispIdAttribute(565)]
            [TypeLibFuncAttribute(((short)(64)))]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// Line block F repeats block A's layout with base 570.
        /// </summary>
        [DispIdAttribute(570)]
        int LaserlineF {
            [DispIdAttribute(570)]
            [TypeLibFuncAttribute(((short)(64)))]
            get;
            [DispIdAttribute(570)]
            [TypeLibFuncAttribute(((short)(64)))]
            [param: In()]
            set;
        }
        
        [DispIdAttribute(571)]
        double FreqF1 {
            [DispIdAttribute(571)]
            [TypeLibFuncAttribute(((short)(64)))]
            get;
            [DispIdAttribute(571)]
            [TypeLibFuncAttribute(((short)(64)))]
            [param: In()]
            set;
        }
        
        [DispIdAttribute(572)]
        double FreqF2 {
            [DispIdAttribute(572)]
            [TypeLibFuncAttribute(((short)(64)))]
            get;
            [DispIdAttribute(572)]
            [TypeLibFuncAttribute(((short)(64)))]
            [param: In()]
            set;
        }
        
        [DispIdAttribute(573)]
        int PowerF1 {
            [DispIdAttribute(573)]
            [TypeLibFuncAttribute(((short)(64)))]
            get;
            [DispIdAttribute(573)]
            [TypeLibFuncAttribute(((short)(64)))]
            [param: In()]
            set;
        }
        
        [DispIdAttribute(574)]
        int PowerF2 {
            [DispIdAttribute(574)]
            [TypeLibFuncAttribute(((short)(64)))]
            get;
            [DispIdAttribute(574)]
            [TypeLibFuncAttribute(((short)(64)))]
            [param: In()]
            set;
        }
        
        [DispIdAttribute(575)]
        double TempF {
            [DispIdAttribute(575)]
            [TypeLibFuncAttribute(((short)(64)))]
            get;
            [DispIdAttribute(575)]
            [TypeLibFuncAttribute(((short)(64)))]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// Line block G repeats block A's layout with base 580.
        /// </summary>
        [DispIdAttribute(580)]
        int LaserlineG {
            [DispIdAttribute(580)]
            [TypeLibFuncAttribute(((short)(64)))]
            get;
            [DispIdAttribute(580)]
            [TypeLibFuncAttribute(((short)(64)))]
            [param: In()]
            set;
        }
        
        [DispIdAttribute(581)]
        double FreqG1 {
            [DispIdAttribute(581)]
            [TypeLibFuncAttribute(((short)(64)))]
            get;
            [DispIdAttribute(581)]
            [TypeLibFuncAttribute(((short)(64)))]
            [param: In()]
            set;
        }
        
        [DispIdAttribute(582)]
        double FreqG2 {
            [DispIdAttribute(582)]
            [TypeLibFuncAttribute(((short)(64)))]
            get;
            [DispIdAttribute(582)]
            [TypeLibFuncAttribute(((short)(64)))]
            [param: In()]
            set;
        }
        
        [DispIdAttribute(583)]
        int PowerG1 {
            [DispIdAttribute(583)]
            [TypeLibFuncAttribute(((short)(64)))]
            get;
            [DispIdAttribute(583)]
            [TypeLibFuncAttribute(((short)(64)))]
            [param: In()]
            set;
        }
        
        [DispIdAttribute(584)]
        int PowerG2 {
            [DispIdAttribute(584)]
            [TypeLibFuncAttribute(((short)(64)))]
            get;
            [DispIdAttribute(584)]
            [TypeLibFuncAttribute(((short)(64)))]
            [param: In()]
            set;
        }
        
        [DispIdAttribute(585)]
        double TempG {
            [DispIdAttribute(585)]
            [TypeLibFuncAttribute(((short)(64)))]
            get;
            [DispIdAttribute(585)]
            [TypeLibFuncAttribute(((short)(64)))]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// Line block H uses base 590 and ends at 595, so the next member takes the following
        /// DISPID, 596.
        /// </summary>
        [DispIdAttribute(590)]
        int LaserlineH {
            [DispIdAttribute(590)]
            [TypeLibFuncAttribute(((short)(64)))]
            get;
            [DispIdAttribute(590)]
            [TypeLibFuncAttribute(((short)(64)))]
            [param: In()]
            set;
        }
        
        [DispIdAttribute(591)]
        double FreqH1 {
            [DispIdAttribute(591)]
            [TypeLibFuncAttribute(((short)(64)))]
            get;
            [DispIdAttribute(591)]
            [TypeLibFuncAttribute(((short)(64)))]
            [param: In()]
            set;
        }
        
        [DispIdAttribute(592)]
        double FreqH2 {
            [DispIdAttribute(592)]
            [TypeLibFuncAttribute(((short)(64)))]
            get;
            [DispIdAttribute(592)]
            [TypeLibFuncAttribute(((short)(64)))]
            [param: In()]
            set;
        }
        
        [DispIdAttribute(593)]
        int PowerH1 {
            [DispIdAttribute(593)]
            [TypeLibFuncAttribute(((short)(64)))]
            get;
            [DispIdAttribute(593)]
            [TypeLibFuncAttribute(((short)(64)))]
            [param: In()]
            set;
        }
        
        [DispIdAttribute(594)]
        int PowerH2 {
            [DispIdAttribute(594)]
            [TypeLibFuncAttribute(((short)(64)))]
            get;
            [DispIdAttribute(594)]
            [TypeLibFuncAttribute(((short)(64)))]
            [param: In()]
            set;
        }
        
        [DispIdAttribute(595)]
        double TempH {
            [DispIdAttribute(595)]
            [TypeLibFuncAttribute(((short)(64)))]
            get;
            [DispIdAttribute(595)]
            [TypeLibFuncAttribute(((short)(64)))]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// The flag is an int rather than a bool, so callers write integer values to it.
        /// </summary>
        [DispIdAttribute(596)]
        int Dynamic_Temp_Coefficient_Active {
            [DispIdAttribute(596)]
            [TypeLibFuncAttribute(((short)(64)))]
            get;
            [DispIdAttribute(596)]
            [TypeLibFuncAttribute(((short)(64)))]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// Both arguments are passed by value as 32-bit ints, so withTempStab must be given as an
        /// integer rather than a bool. The result is a double, like the block frequencies.
        /// </summary>
        [DispIdAttribute(597)]
        [TypeLibFuncAttribute(((short)(64)))]
        double GetCrystalFreqValueF1([In()] int Channel, [In()] int withTempStab);
        
        /// <summary>
        /// This mirrors GetCrystalFreqValueF1 with the same argument rules, but for the second
        /// frequency value.
        /// </summary>
        [DispIdAttribute(598)]
        [TypeLibFuncAttribute(((short)(64)))]
        double GetCrystalFreqValueF2([In()] int Channel, [In()] int withTempStab);
        
        /// <summary>
        /// This takes the same Channel and withTempStab ints as the frequency getters but returns
        /// an int, like the block powers.
        /// </summary>
        [DispIdAttribute(599)]
        [TypeLibFuncAttribute(((short)(64)))]
        int GetCrystalPowerValueF1([In()] int Channel, [In()] int withTempStab);
        
        /// <summary>
        /// This is the second-power counterpart of GetCrystalPowerValueF1.
        /// </summary>
        [DispIdAttribute(600)]
        [TypeLibFuncAttribute(((short)(64)))]
        int GetCrystalPowerValueF2([In()] int Channel, [In()] int withTempStab);
        
        /// <summary>
        /// This maps an int wavelength to an int channel for the F1 values. The result can then be
        /// passed as Channel to the F1 getters above.
        /// </summary>
        [DispIdAttribute(601)]
        [TypeLibFuncAttribute(((short)(64)))]
        int GetF1ChannelFromWavelength([In()] int Wavelength);
        
        /// <summary>
        /// This is the F2 counterpart of GetF1ChannelFromWavelength, and it is used with the F2
        /// getters.
        /// </summary>
        [DispIdAttribute(602)]
        [TypeLibFuncAttribute(((short)(64)))]
        int GetF2ChannelFromWavelength([In()] int Wavelength);
        
        /// <summary>
        /// The ref Array with In and Out is marshaled as a pointer to a SAFEARRAY pointer, so the
        /// component can read the caller's array and replace it. Callers must read ppsa after the
        /// call instead of keeping the reference they passed in.
        /// </summary>
        [DispIdAttribute(603)]
        [TypeLibFuncAttribute(((short)(64)))]
        void GetSentFrequencies([In(), Out()] ref Array ppsa);
        
        /// <summary>
        /// This uses the same in/out SAFEARRAY pattern as GetSentFrequencies, so the powers are
        /// read from ppsa after the call.
        /// </summary>
        [DispIdAttribute(604)]
        [TypeLibFuncAttribute(((short)(64)))]
        void GetSentPowers([In(), Out()] ref Array ppsa);
        
        /// <summary>
        /// This fills ppsa the same way. The element type of the returned Array is set by the
        /// component, so callers must check it before casting.
        /// </summary>
        [DispIdAttribute(605)]
        [TypeLibFuncAttribute(((short)(64)))]
        void GetLineInfos([In(), Out()] ref Array ppsa);
    }
}
