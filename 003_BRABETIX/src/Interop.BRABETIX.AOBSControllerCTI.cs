/*
 * Declares the managed view of a dual COM interface, identified by its GUID, through which .NET
 * code calls a COM object: Beep, Name, ID, Class, node counts, an Add method and a default
 * indexer, State with its choices, calibration members, frequency and power limits, test delays,
 * temperature settings, and eight lettered groups A to H of six properties each. No code runs on
 * the managed side. Each property read, property write or method call goes through the runtime
 * callable wrapper to the server, so no value is cached here. Early-bound calls use the vtable
 * slot fixed by declaration order, and late-bound calls use the DispIds, so both must match the
 * server's type library. The interface also extends IPhysicalDevice.
 */
namespace BRABETIX
{
    /// <summary>
    /// ComImport means the runtime never supplies an implementation. Casting a COM object's wrapper
    /// to this interface makes the runtime call QueryInterface with the GUID below, and if the
    /// object does not answer for that IID the cast throws InvalidCastException. The TypeLibType
    /// flags mark the interface as dual, with both vtable entries and IDispatch access, as
    /// dispatchable, and as hidden from type library browsers. Changing the GUID makes every cast
    /// fail, even when the object exposes the same members.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImport]
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(global::System.Runtime.InteropServices.TypeLibTypeFlags.FHidden | global::System.Runtime.InteropServices.TypeLibTypeFlags.FDual | global::System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    [global::System.Runtime.InteropServices.GuidAttribute("A9A4A112-5753-437B-9F6D-3366BF9B6E89")]
    public interface IDrvAOBSControllerCTI : IPhysicalDevice
    {
        /// <summary>
        /// Beep takes no arguments and returns nothing, so a caller learns only whether it throws.
        /// Because the method is not marked PreserveSig, a failing HRESULT from the server becomes
        /// a .NET exception. TypeLibFunc value 64 is the FHidden flag of TypeLibFuncFlags; it
        /// records that the member is hidden and does not change how the call is routed.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1)]
        [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
        void Beep();

        /// <summary>
        /// Name has both a get and a put under DispId 2. IDispatch tells them apart by the invoke
        /// flags, so one DispId serves both directions, and the two attributes must stay equal.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(2)]
        string Name
        {
            // The marshaler turns the returned BSTR into a .NET string and frees the BSTR itself,
            // so the caller owns only the managed copy.
            [global::System.Runtime.InteropServices.DispIdAttribute(2)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;

            // For the setter, the marshaler allocates a BSTR from the assigned string for the
            // length of the call and frees it afterward. Assigning null sends a null BSTR instead
            // of throwing on the managed side.
            [global::System.Runtime.InteropServices.DispIdAttribute(2)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [param: global::System.Runtime.InteropServices.In]
            [param: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// ID has no setter, so assigning it from C# does not compile. The getter returns the
        /// 32-bit signed value as the server reports it, and nothing is kept between reads.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(3)]
        int ID
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(3)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            get;
        }

        /// <summary>
        /// Add sends sClass as a BSTR and gets back an IDispatch pointer, which the runtime wraps
        /// and returns as object; a null pointer from the server comes back as null. Casting the
        /// result to a typed interface triggers a QueryInterface on the returned object. DispIds
        /// 100 to 108 run in declaration order from Add to TotalSubNodes, except the indexer
        /// declared between 107 and 108, which uses 0.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(100)]
        [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        object Add([global::System.Runtime.InteropServices.In] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string sClass);

        /// <summary>
        /// Class is read-only and arrives as a BSTR converted to string. This interface only
        /// carries the call and fixes no relation between this value and the sClass passed to Add.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(101)]
        string Class
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(101)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// SubNodes is a read-only int at DispId 102. Each read is a new call, so a read made after
        /// Add shows whatever the server reports at that moment.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(102)]
        int SubNodes
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(102)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            get;
        }

        /// <summary>
        /// RefCount is a read-only int at DispId 103. Reading it is itself a call into the object,
        /// so the number is a snapshot taken during that call.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(103)]
        int RefCount
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(103)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            get;
        }

        /// <summary>
        /// State is read-only at DispId 104 and arrives as a plain 32-bit int; no enum is attached
        /// to it on the managed side.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(104)]
        int State
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(104)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            get;
        }

        /// <summary>
        /// UnmanagedType.Struct on an object return means a VARIANT, which the runtime converts to
        /// the matching .NET type: VT_BSTR becomes string, VT_I4 becomes int, a SAFEARRAY becomes
        /// an array and VT_EMPTY becomes null. The static type is therefore object, and callers
        /// must test the runtime type before casting.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(105)]
        object State_Choices
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(105)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
            get;
        }

        /// <summary>
        /// Calibrateable is declared as int rather than bool, so no VARIANT_BOOL conversion is
        /// applied and callers compare the number themselves.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(106)]
        int Calibrateable
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(106)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            get;
        }

        /// <summary>
        /// DoCalibration is the only method here without a TypeLibFunc flag. It returns void, so
        /// success shows only as the absence of an exception, and the managed call returns when the
        /// server's method returns.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(107)]
        void DoCalibration();

        /// <summary>
        /// DispId 0 is DISPID_VALUE, the default member, so late-bound clients can index the object
        /// directly; C# exposes this indexer under the default name Item. vIndex is marshaled as a
        /// VARIANT, so an int key travels as VT_I4 and a string key as VT_BSTR, and the server
        /// decides how each kind is looked up. The vtable slot follows declaration order, which
        /// places this member after DoCalibration even though its DispId is the lowest.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(0)]
        object this[[global::System.Runtime.InteropServices.In] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object vIndex]
        {
            // The getter returns an IDispatch pointer wrapped as object, or null when the server
            // returns no object. There is no setter, so assigning through the indexer does not
            // compile.
            [global::System.Runtime.InteropServices.DispIdAttribute(0)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            get;
        }

        /// <summary>
        /// TotalSubNodes is a separate read-only int at DispId 108. This interface does not tie its
        /// value to SubNodes, so read each one from the server instead of deriving one from the
        /// other.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(108)]
        int TotalSubNodes
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(108)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            get;
        }

        /// <summary>
        /// CrystalID opens the 400 block and can be read and written. A C# assignment becomes one
        /// put call carrying the 32-bit value, and reading it back is a separate get call.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(400)]
        int CrystalID
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(400)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            get;

            [global::System.Runtime.InteropServices.DispIdAttribute(400)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [param: global::System.Runtime.InteropServices.In]
            set;
        }

        /// <summary>
        /// ChannelMax is read-only at DispId 401 and is the only getter in this interface without
        /// the TypeLibFunc hidden flag. That difference affects only metadata, not how the value is
        /// fetched.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(401)]
        int ChannelMax
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(401)]
            get;
        }

        /// <summary>
        /// FreqMin is a double, marshaled as an 8-byte VT_R8, at DispId 402. Nothing in this
        /// interface compares it with FreqMax, so any ordering rule between the two is enforced by
        /// the server, if at all.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(402)]
        double FreqMin
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(402)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            get;

            [global::System.Runtime.InteropServices.DispIdAttribute(402)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [param: global::System.Runtime.InteropServices.In]
            set;
        }

        /// <summary>
        /// Setting FreqMax passes the double unchanged. If the server rejects the set, the
        /// exception is thrown by the assignment expression itself.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(403)]
        double FreqMax
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(403)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            get;

            [global::System.Runtime.InteropServices.DispIdAttribute(403)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [param: global::System.Runtime.InteropServices.In]
            set;
        }

        /// <summary>
        /// PowerMin and PowerMax are ints while the frequency limits are doubles, so a fractional
        /// power must be converted in C# before assignment. For example, (int)12.7 truncates to 12,
        /// while (int)Math.Round(12.7) gives 13.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(404)]
        int PowerMin
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(404)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            get;

            [global::System.Runtime.InteropServices.DispIdAttribute(404)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [param: global::System.Runtime.InteropServices.In]
            set;
        }

        /// <summary>
        /// PowerMax at DispId 405 completes the 402 to 405 run of limit properties: two doubles for
        /// frequency followed by two ints for power.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(405)]
        int PowerMax
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(405)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            get;

            [global::System.Runtime.InteropServices.DispIdAttribute(405)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [param: global::System.Runtime.InteropServices.In]
            set;
        }

        /// <summary>
        /// TestDelay1 at 406 and TestDelay2 at 407 are plain read-write ints. This interface does
        /// not state their unit, so values must be written in whatever unit the server expects.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(406)]
        int TestDelay1
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(406)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            get;

            [global::System.Runtime.InteropServices.DispIdAttribute(406)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [param: global::System.Runtime.InteropServices.In]
            set;
        }

        /// <summary>
        /// TestDelay1 and TestDelay2 are set by two separate calls, so code that reads between the
        /// two assignments sees one updated and the other not.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(407)]
        int TestDelay2
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(407)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            get;

            [global::System.Runtime.InteropServices.DispIdAttribute(407)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [param: global::System.Runtime.InteropServices.In]
            set;
        }

        /// <summary>
        /// Besides FreqMin and FreqMax, TempUpdateThreshold is the only double in the 400 to 409
        /// block. It travels as VT_R8 in both directions, and a NaN or infinity assigned from C# is
        /// passed through without any check on the managed side.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(408)]
        double TempUpdateThreshold
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(408)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            get;

            [global::System.Runtime.InteropServices.DispIdAttribute(408)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [param: global::System.Runtime.InteropServices.In]
            set;
        }

        /// <summary>
        /// TempSensorChannel at DispId 409 ends the block. No member here uses 410 to 419, and the
        /// lettered groups start at 420.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(409)]
        int TempSensorChannel
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(409)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            get;

            [global::System.Runtime.InteropServices.DispIdAttribute(409)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [param: global::System.Runtime.InteropServices.In]
            set;
        }

        /// <summary>
        /// Each lettered group uses a block of ten DispIds starting at 420 + 10 × k, where k is 0
        /// for A up to 7 for H. Within a block, offset 0 is the Laserline int, offsets 1 and 2 the
        /// two Freq doubles, 3 and 4 the two Power ints, and 5 the Temp double; offsets 6 to 9 are
        /// unused. For example, G has k = 6, so its block starts at 480 and PowerG2 is 480 + 4 =
        /// 484. Inserting or reordering members before TempH shifts the vtable slot of every member
        /// after that point.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(420)]
        int LaserlineA
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(420)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            get;

            [global::System.Runtime.InteropServices.DispIdAttribute(420)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [param: global::System.Runtime.InteropServices.In]
            set;
        }

        /// <summary>
        /// FreqA1 and FreqA2 sit at offsets 1 and 2 of block 420, giving 421 and 422. Each is set
        /// by its own put call.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(421)]
        double FreqA1
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(421)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            get;

            [global::System.Runtime.InteropServices.DispIdAttribute(421)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [param: global::System.Runtime.InteropServices.In]
            set;
        }

        [global::System.Runtime.InteropServices.DispIdAttribute(422)]
        double FreqA2
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(422)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            get;

            [global::System.Runtime.InteropServices.DispIdAttribute(422)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [param: global::System.Runtime.InteropServices.In]
            set;
        }

        /// <summary>
        /// PowerA1 at 423 and PowerA2 at 424 are ints. A compound assignment such as PowerA1 += 5
        /// becomes a get followed by a put, two calls into the server rather than one atomic step.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(423)]
        int PowerA1
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(423)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            get;

            [global::System.Runtime.InteropServices.DispIdAttribute(423)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [param: global::System.Runtime.InteropServices.In]
            set;
        }

        [global::System.Runtime.InteropServices.DispIdAttribute(424)]
        int PowerA2
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(424)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            get;

            [global::System.Runtime.InteropServices.DispIdAttribute(424)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [param: global::System.Runtime.InteropServices.In]
            set;
        }

        /// <summary>
        /// TempA at offset 5 gives 425, the last member of group A. DispIds 426 to 429 stay unused
        /// before LaserlineB at 430.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(425)]
        double TempA
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(425)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            get;

            [global::System.Runtime.InteropServices.DispIdAttribute(425)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [param: global::System.Runtime.InteropServices.In]
            set;
        }

        /// <summary>
        /// LaserlineB starts group B with k = 1, so 420 + 10 × 1 = 430. Its members repeat group
        /// A's types and offsets, so a member of one group maps to its counterpart in another by
        /// adding 10 for each letter step.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(430)]
        int LaserlineB
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(430)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            get;

            [global::System.Runtime.InteropServices.DispIdAttribute(430)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [param: global::System.Runtime.InteropServices.In]
            set;
        }

        /// <summary>
        /// FreqB1 is 431 and FreqB2 is 432. Doubles are passed by value, so changing the C#
        /// variable afterward does not reach the server; a new assignment is needed.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(431)]
        double FreqB1
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(431)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            get;

            [global::System.Runtime.InteropServices.DispIdAttribute(431)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [param: global::System.Runtime.InteropServices.In]
            set;
        }

        [global::System.Runtime.InteropServices.DispIdAttribute(432)]
        double FreqB2
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(432)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            get;

            [global::System.Runtime.InteropServices.DispIdAttribute(432)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [param: global::System.Runtime.InteropServices.In]
            set;
        }

        /// <summary>
        /// PowerB1 at 433 and PowerB2 at 434 accept any 32-bit value on the managed side, and no
        /// comparison with PowerMin or PowerMax is made here.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(433)]
        int PowerB1
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(433)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            get;

            [global::System.Runtime.InteropServices.DispIdAttribute(433)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [param: global::System.Runtime.InteropServices.In]
            set;
        }

        [global::System.Runtime.InteropServices.DispIdAttribute(434)]
        int PowerB2
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(434)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            get;

            [global::System.Runtime.InteropServices.DispIdAttribute(434)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [param: global::System.Runtime.InteropServices.In]
            set;
        }

        /// <summary>
        /// TempB is 435. A late-bound read through dynamic or IDispatch uses that DispId, while a
        /// typed call through this interface uses its vtable slot after PowerB2.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(435)]
        double TempB
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(435)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            get;

            [global::System.Runtime.InteropServices.DispIdAttribute(435)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [param: global::System.Runtime.InteropServices.In]
            set;
        }

        /// <summary>
        /// LaserlineC is 440, from k = 2.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(440)]
        int LaserlineC
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(440)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            get;

            [global::System.Runtime.InteropServices.DispIdAttribute(440)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [param: global::System.Runtime.InteropServices.In]
            set;
        }

        /// <summary>
        /// FreqC1 at 441 and FreqC2 at 442 are read by two separate calls, so a pair read while the
        /// server changes them may mix an old value with a new one.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(441)]
        double FreqC1
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(441)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            get;

            [global::System.Runtime.InteropServices.DispIdAttribute(441)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [param: global::System.Runtime.InteropServices.In]
            set;
        }

        [global::System.Runtime.InteropServices.DispIdAttribute(442)]
        double FreqC2
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(442)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            get;

            [global::System.Runtime.InteropServices.DispIdAttribute(442)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [param: global::System.Runtime.InteropServices.In]
            set;
        }

        /// <summary>
        /// PowerC1 at 443 and PowerC2 at 444 are 32-bit signed, so a C# long needs an explicit cast
        /// before assignment. For example, (int)70000L stays 70000, while a value above 2147483647
        /// wraps in an unchecked context.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(443)]
        int PowerC1
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(443)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            get;

            [global::System.Runtime.InteropServices.DispIdAttribute(443)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [param: global::System.Runtime.InteropServices.In]
            set;
        }

        [global::System.Runtime.InteropServices.DispIdAttribute(444)]
        int PowerC2
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(444)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            get;

            [global::System.Runtime.InteropServices.DispIdAttribute(444)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [param: global::System.Runtime.InteropServices.In]
            set;
        }

        /// <summary>
        /// TempC is 445, offset 5 of block 440.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(445)]
        double TempC
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(445)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            get;

            [global::System.Runtime.InteropServices.DispIdAttribute(445)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [param: global::System.Runtime.InteropServices.In]
            set;
        }

        /// <summary>
        /// LaserlineD is 450, from k = 3. Like every Laserline member it is an int, unlike the Freq
        /// pair that follows it.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(450)]
        int LaserlineD
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(450)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            get;

            [global::System.Runtime.InteropServices.DispIdAttribute(450)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [param: global::System.Runtime.InteropServices.In]
            set;
        }

        /// <summary>
        /// FreqD1 at 451 and FreqD2 at 452 take implicit widening from int or float, so assigning 5
        /// sends 5.0.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(451)]
        double FreqD1
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(451)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            get;

            [global::System.Runtime.InteropServices.DispIdAttribute(451)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [param: global::System.Runtime.InteropServices.In]
            set;
        }

        [global::System.Runtime.InteropServices.DispIdAttribute(452)]
        double FreqD2
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(452)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            get;

            [global::System.Runtime.InteropServices.DispIdAttribute(452)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [param: global::System.Runtime.InteropServices.In]
            set;
        }

        /// <summary>
        /// PowerD1 at 453 and PowerD2 at 454 have setters marked [In], so the value flows only to
        /// the server and nothing is copied back into the caller's variable.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(453)]
        int PowerD1
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(453)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            get;

            [global::System.Runtime.InteropServices.DispIdAttribute(453)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [param: global::System.Runtime.InteropServices.In]
            set;
        }

        [global::System.Runtime.InteropServices.DispIdAttribute(454)]
        int PowerD2
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(454)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            get;

            [global::System.Runtime.InteropServices.DispIdAttribute(454)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [param: global::System.Runtime.InteropServices.In]
            set;
        }

        /// <summary>
        /// TempD is 455, the last member of the D block.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(455)]
        double TempD
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(455)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            get;

            [global::System.Runtime.InteropServices.DispIdAttribute(455)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [param: global::System.Runtime.InteropServices.In]
            set;
        }

        /// <summary>
        /// LaserlineE is 460, from k = 4. After Marshal.ReleaseComObject drops the wrapper's count
        /// to zero, any further get or set here throws InvalidComObjectException.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(460)]
        int LaserlineE
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(460)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            get;

            [global::System.Runtime.InteropServices.DispIdAttribute(460)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [param: global::System.Runtime.InteropServices.In]
            set;
        }

        /// <summary>
        /// FreqE1 is 461 and FreqE2 is 462, at offsets 1 and 2 of block 460.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(461)]
        double FreqE1
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(461)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            get;

            [global::System.Runtime.InteropServices.DispIdAttribute(461)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [param: global::System.Runtime.InteropServices.In]
            set;
        }

        [global::System.Runtime.InteropServices.DispIdAttribute(462)]
        double FreqE2
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(462)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            get;

            [global::System.Runtime.InteropServices.DispIdAttribute(462)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [param: global::System.Runtime.InteropServices.In]
            set;
        }

        /// <summary>
        /// PowerE1 is 463 and PowerE2 is 464, both int setters and getters under one DispId each.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(463)]
        int PowerE1
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(463)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            get;

            [global::System.Runtime.InteropServices.DispIdAttribute(463)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [param: global::System.Runtime.InteropServices.In]
            set;
        }

        [global::System.Runtime.InteropServices.DispIdAttribute(464)]
        int PowerE2
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(464)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            get;

            [global::System.Runtime.InteropServices.DispIdAttribute(464)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [param: global::System.Runtime.InteropServices.In]
            set;
        }

        /// <summary>
        /// TempE is 465, a double at offset 5 of block 460.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(465)]
        double TempE
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(465)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            get;

            [global::System.Runtime.InteropServices.DispIdAttribute(465)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [param: global::System.Runtime.InteropServices.In]
            set;
        }

        /// <summary>
        /// LaserlineF is 470, from k = 5. When the calling thread is in a different COM apartment
        /// from the object, each access here is marshaled through a proxy, so tight loops over
        /// these properties cost one cross-apartment call per access.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(470)]
        int LaserlineF
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(470)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            get;

            [global::System.Runtime.InteropServices.DispIdAttribute(470)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [param: global::System.Runtime.InteropServices.In]
            set;
        }

        /// <summary>
        /// FreqF1 is 471 and FreqF2 is 472.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(471)]
        double FreqF1
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(471)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            get;

            [global::System.Runtime.InteropServices.DispIdAttribute(471)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [param: global::System.Runtime.InteropServices.In]
            set;
        }

        [global::System.Runtime.InteropServices.DispIdAttribute(472)]
        double FreqF2
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(472)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            get;

            [global::System.Runtime.InteropServices.DispIdAttribute(472)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [param: global::System.Runtime.InteropServices.In]
            set;
        }

        /// <summary>
        /// PowerF1 is 473 and PowerF2 is 474.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(473)]
        int PowerF1
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(473)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            get;

            [global::System.Runtime.InteropServices.DispIdAttribute(473)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [param: global::System.Runtime.InteropServices.In]
            set;
        }

        [global::System.Runtime.InteropServices.DispIdAttribute(474)]
        int PowerF2
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(474)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            get;

            [global::System.Runtime.InteropServices.DispIdAttribute(474)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [param: global::System.Runtime.InteropServices.In]
            set;
        }

        /// <summary>
        /// TempF is 475, offset 5 of block 470.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(475)]
        double TempF
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(475)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            get;

            [global::System.Runtime.InteropServices.DispIdAttribute(475)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [param: global::System.Runtime.InteropServices.In]
            set;
        }

        /// <summary>
        /// LaserlineG is 480, from k = 6.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(480)]
        int LaserlineG
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(480)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            get;

            [global::System.Runtime.InteropServices.DispIdAttribute(480)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [param: global::System.Runtime.InteropServices.In]
            set;
        }

        /// <summary>
        /// FreqG1 is 481 and FreqG2 is 482, both doubles at offsets 1 and 2.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(481)]
        double FreqG1
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(481)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            get;

            [global::System.Runtime.InteropServices.DispIdAttribute(481)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [param: global::System.Runtime.InteropServices.In]
            set;
        }

        [global::System.Runtime.InteropServices.DispIdAttribute(482)]
        double FreqG2
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(482)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            get;

            [global::System.Runtime.InteropServices.DispIdAttribute(482)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [param: global::System.Runtime.InteropServices.In]
            set;
        }

        /// <summary>
        /// PowerG1 is 483 and PowerG2 is 484, as in the worked example for the block pattern.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(483)]
        int PowerG1
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(483)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            get;

            [global::System.Runtime.InteropServices.DispIdAttribute(483)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [param: global::System.Runtime.InteropServices.In]
            set;
        }

        [global::System.Runtime.InteropServices.DispIdAttribute(484)]
        int PowerG2
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(484)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            get;

            [global::System.Runtime.InteropServices.DispIdAttribute(484)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [param: global::System.Runtime.InteropServices.In]
            set;
        }

        /// <summary>
        /// TempG is 485.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(485)]
        double TempG
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(485)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            get;

            [global::System.Runtime.InteropServices.DispIdAttribute(485)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [param: global::System.Runtime.InteropServices.In]
            set;
        }

        /// <summary>
        /// LaserlineH is 490, from k = 7, the last group in the 420 to 499 range.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(490)]
        int LaserlineH
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(490)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            get;

            [global::System.Runtime.InteropServices.DispIdAttribute(490)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [param: global::System.Runtime.InteropServices.In]
            set;
        }

        /// <summary>
        /// FreqH1 is 491 and FreqH2 is 492.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(491)]
        double FreqH1
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(491)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            get;

            [global::System.Runtime.InteropServices.DispIdAttribute(491)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [param: global::System.Runtime.InteropServices.In]
            set;
        }

        [global::System.Runtime.InteropServices.DispIdAttribute(492)]
        double FreqH2
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(492)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            get;

            [global::System.Runtime.InteropServices.DispIdAttribute(492)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [param: global::System.Runtime.InteropServices.In]
            set;
        }

        /// <summary>
        /// PowerH1 is 493 and PowerH2 is 494.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(493)]
        int PowerH1
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(493)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            get;

            [global::System.Runtime.InteropServices.DispIdAttribute(493)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [param: global::System.Runtime.InteropServices.In]
            set;
        }

        [global::System.Runtime.InteropServices.DispIdAttribute(494)]
        int PowerH2
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(494)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            get;

            [global::System.Runtime.InteropServices.DispIdAttribute(494)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [param: global::System.Runtime.InteropServices.In]
            set;
        }

        /// <summary>
        /// TempH at 495 is the highest DispId in the interface and the last declared member, so it
        /// holds the final vtable slot; a member added after it leaves every earlier slot
        /// unchanged.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(495)]
        double TempH
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(495)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            get;

            [global::System.Runtime.InteropServices.DispIdAttribute(495)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [param: global::System.Runtime.InteropServices.In]
            set;
        }
    }
}
