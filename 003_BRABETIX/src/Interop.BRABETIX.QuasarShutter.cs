#pragma warning disable CS1591

namespace BRABETIX
{
    /// <summary>
    /// ComImport means the runtime supplies no body for any member: every call goes to the
    /// underlying COM object, and the cast to this interface fails with an InvalidCastException if
    /// that object does not answer to the GUID below. With no InterfaceType attribute the interface
    /// is treated as dual, so early-bound calls use slot positions that come from the declaration
    /// order in this body, after the IDispatch slots. Inserting, removing or reordering members, or
    /// swapping a get with its set, shifts every later slot and sends calls to the wrong method.
    /// The short-cast flag values are stored as typelib metadata and kept as written.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    [global::System.Runtime.InteropServices.GuidAttribute("9C60FA2C-DDCA-4B46-96CF-C7D6F4C2C9BA")]
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4176)))]
    public interface IDrvQuasarShutterV1 : IDrvQuasarControllerV1Device
    {
        /// <summary>
        /// Takes and returns nothing on the managed side. A failing HRESULT from the COM object is
        /// turned into an exception at this call rather than returned, and the same holds for every
        /// member below, since none uses PreserveSig.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
        void Beep();
        
        /// <summary>
        /// Read-write text. Both the getter's result and the setter's value cross the boundary as
        /// BSTRs, so the managed string is converted on each access, and a null managed string is
        /// passed as a null BSTR.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        string Name
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
            // The In attribute makes the value flow only into the COM object; nothing the callee
            // does to it is marshaled back to the caller's string.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// Only a getter is declared, so assigning ID does not compile. An int crosses as a plain
        /// 32-bit value, which is why no MarshalAs is needed here or on the other int members.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        int ID
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(3)]
            get;
        }
        
        /// <summary>
        /// Sends sClass as a BSTR and surfaces the IDispatch pointer the COM object returns as
        /// object. Callers must cast it or use late binding, for example dynamic, to reach members
        /// of the result, and a null pointer comes back as null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(100)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
        object Add([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string sClass);
        
        /// <summary>
        /// Getter-only BSTR at DispId 101; like ID, it cannot be assigned from managed code.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(101)]
        string Class
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.InteropServices.DispIdAttribute(101)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
        }
        
        /// <summary>
        /// SubNodes (102) and TotalSubNodes (108) are separate getters with separate slots. Nothing
        /// in this interface ties their values to each other or to the range accepted by the
        /// indexer.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(102)]
        int SubNodes
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(102)]
            get;
        }
        
        /// <summary>
        /// Whatever int the COM object reports is returned as is; reading it is an ordinary call
        /// through the interface like any other getter.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(103)]
        int RefCount
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(103)]
            get;
        }
        
        /// <summary>
        /// Read-only here; the only way to see which values State may take is State_Choices at the
        /// next DispId, 105.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(104)]
        int State
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(104)]
            get;
        }
        
        /// <summary>
        /// Returned as a VARIANT (UnmanagedType.Struct) and unwrapped to object, so its runtime
        /// type follows the VARIANT type the callee sets: a SAFEARRAY arrives as a managed array,
        /// and VT_EMPTY arrives as null.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(105)]
        object State_Choices
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.InteropServices.DispIdAttribute(105)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
        }
        
        /// <summary>
        /// Declared as int, not bool, so callers testing it must compare it numerically rather than
        /// use it directly in a condition.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(106)]
        int Calibrateable
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(106)]
            get;
        }
        
        /// <summary>
        /// Unlike its neighbours, this member has no TypeLibFunc attribute. That attribute is only
        /// typelib metadata and does not change how the call is dispatched or marshaled.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(107)]
        void DoCalibration();
        
        /// <summary>
        /// DispId 0 makes this the default member, so late-bound clients that index the object
        /// itself reach it. The index is sent as a VARIANT, so an int, a string or any other value
        /// that marshals to a VARIANT can be passed, and which kinds the callee honours is up to
        /// it. Only a getter exists, so elements cannot be replaced through the indexer.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(0)]
        object this[[System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object vIndex] {
            // The element comes back as an IDispatch pointer surfaced as object, in the same way
            // as the result of Add.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(0)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(108)]
        int TotalSubNodes
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(108)]
            get;
        }
        
        /// <summary>
        /// Read-write IDispatch reference. Setting it hands the COM object an interface pointer, so
        /// the assigned value must be marshalable as IDispatch, and null is sent as a null pointer.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(300)]
        object Controller
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            [System.Runtime.InteropServices.DispIdAttribute(300)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
            // The In-only setter passes the pointer to the callee; the caller's variable is left
            // untouched whatever the COM object does with it.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(300)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            set;
        }
        
        /// <summary>
        /// DispId 301, one above Controller, is the first case of the property-plus-choices pairing
        /// that the 500 block repeats.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(301)]
        object Controller_Choices
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(301)]
            get;
        }
        
        /// <summary>
        /// Starts the 500 block, in which each int setting at an even DispId is followed by its
        /// _Choices at the next odd DispId: ShutterNumber is 500 with choices at 501.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(500)]
        int ShutterNumber
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(500)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(500)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// VARIANT result unwrapped to object, as with State_Choices; its content and type are
        /// decided by the COM object.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(501)]
        object ShutterNumber_Choices
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(501)]
            get;
        }
        
        /// <summary>
        /// The eight channel properties follow one rule: PhysicalChannel_n sits at 500 + 2n and its
        /// choices at 501 + 2n. So channel 3 is 506 with choices 507, and channel 8 is 516 with
        /// choices 517. DispIds must stay unique within the interface, so any new member needs a
        /// number past 520.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(502)]
        int PhysicalChannel_1
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(502)]
            get;
            // In applies to the int value, which only travels to the callee. Each channel's getter
            // and setter take consecutive slots, get first, as written.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(502)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(503)]
        object PhysicalChannel_1_Choices
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(503)]
            get;
        }
        
        /// <summary>
        /// Channel 2 follows the rule: 500 + 2 × 2 = 504, with its choices at 505.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(504)]
        int PhysicalChannel_2
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(504)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(504)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(505)]
        object PhysicalChannel_2_Choices
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(505)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(506)]
        int PhysicalChannel_3
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(506)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(506)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// Each read of a _Choices property is a fresh call to the COM object, because the
        /// interface caches nothing. A caller that needs a stable list should read it once and keep
        /// the result.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(507)]
        object PhysicalChannel_3_Choices
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(507)]
            get;
        }
        
        /// <summary>
        /// Channel 4: 500 + 2 × 4 = 508, with choices at 509.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(508)]
        int PhysicalChannel_4
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(508)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(508)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(509)]
        object PhysicalChannel_4_Choices
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(509)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(510)]
        int PhysicalChannel_5
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(510)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(510)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(511)]
        object PhysicalChannel_5_Choices
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(511)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(512)]
        int PhysicalChannel_6
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(512)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(512)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(513)]
        object PhysicalChannel_6_Choices
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(513)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(514)]
        int PhysicalChannel_7
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(514)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(514)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(515)]
        object PhysicalChannel_7_Choices
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(515)]
            get;
        }
        
        /// <summary>
        /// This is the last channel, at 516, making eight in all. There is no indexed form, so code
        /// that loops over channels has to switch on the channel number to pick the matching
        /// property.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(516)]
        int PhysicalChannel_8
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(516)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(516)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(517)]
        object PhysicalChannel_8_Choices
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(517)]
            get;
        }
        
        /// <summary>
        /// OnTime, OffTime and ShutterState (518 to 520) break the pairing, since they have no
        /// _Choices companion. Nothing in this interface limits the int passed to their setters,
        /// and if the callee rejects a value, its failing HRESULT surfaces as an exception.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(518)]
        int OnTime
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(518)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(518)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// OffTime is declared separately from OnTime at the adjacent DispId 519. The interface
        /// does not relate the two values, and setting one leaves the other's setter uncalled.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(519)]
        int OffTime
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(519)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(519)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// Read-write int at 520, the highest DispId here. Its getter and setter are the final two
        /// slots of the interface, so a member appended after it leaves every existing slot
        /// position unchanged.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(520)]
        int ShutterState
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(520)]
            get;
            // As with the other int setters, the value goes only into the COM object and nothing
            // is returned to the caller.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.InteropServices.DispIdAttribute(520)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
    }
}
#pragma warning restore CS1591
