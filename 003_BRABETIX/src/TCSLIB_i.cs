namespace BRABETIX {
    
    
    /// <summary>
    ///IDrvQuasarPinholeV1 Interface
    ///</summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("F33D1439-CE90-4064-AB85-2FD69D156733")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable | System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    public interface IDrvQuasarPinholeV1 : IDrvQuasarControllerV1Device {
        
        /// <summary>
        ///Beep 메서드
        ///</summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        void Beep();
        
        /// <summary>
        ///Name 속성
        ///</summary>
        /// <GetObjectData>
        /// <param name="retval">Name 속성에 대 한 System.String 형식의 값</param>
        /// </GetObjectData>
        /// <SetObjectData>
        /// <param name="retval">Name 속성에 대 한 System.String 형식의 값</param>
        /// </SetObjectData>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        string Name {
            // The runtime lays out a ComImport interface's vtable from its own declared members,
            // in order. Early-bound calls through this dual interface therefore depend on that
            // order, and moving, adding or removing any member shifts every later slot. The DispId
            // repeated on each accessor is what late-bound IDispatch callers use, so it must stay
            // equal to the property's own DispId.
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            // The value is marshaled one way, into the component, as a BSTR that the marshaler
            // allocates for the call and frees afterwards. A null string goes across as a null
            // BSTR.
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        ///ID 속성
        ///</summary>
        /// <GetObjectData>
        /// <param name="retval">ID 속성에 대 한 System.Int32 형식의 값</param>
        /// </GetObjectData>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        int ID {
            // ID has only a getter, so assigning it does not compile.
            [System.Runtime.InteropServices.DispIdAttribute(3)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        ///Add 메서드
        ///</summary>
        /// <param name="sClass">sClass 매개 변수에 대한 System.String 형식의 값</param>
        /// <returns>Add 메서드에 대한 System.Object 형식의 값</returns>
        [System.Runtime.InteropServices.DispIdAttribute(100)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        object Add([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string sClass);
        
        /// <summary>
        ///Class 속성
        ///</summary>
        /// <GetObjectData>
        /// <param name="retval">Class 속성에 대 한 System.String 형식의 값</param>
        /// </GetObjectData>
        [System.Runtime.InteropServices.DispIdAttribute(101)]
        string Class {
            // Class is read-only. The marshaler copies the returned BSTR into a managed string and
            // frees it, so holding the result keeps no COM memory alive.
            [System.Runtime.InteropServices.DispIdAttribute(101)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        ///SubNodes 속성
        ///</summary>
        /// <GetObjectData>
        /// <param name="retval">SubNodes 속성에 대 한 System.Int32 형식의 값</param>
        /// </GetObjectData>
        [System.Runtime.InteropServices.DispIdAttribute(102)]
        int SubNodes {
            // SubNodes and TotalSubNodes (DispId 108) are separate reads. Nothing in these
            // declarations ties one to the other.
            [System.Runtime.InteropServices.DispIdAttribute(102)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        ///RefCount 속성
        ///</summary>
        /// <GetObjectData>
        /// <param name="retval">RefCount 속성에 대 한 System.Int32 형식의 값</param>
        /// </GetObjectData>
        [System.Runtime.InteropServices.DispIdAttribute(103)]
        int RefCount {
            // RefCount is an ordinary property read through this interface. It is not how the
            // runtime callable wrapper's references are released; Marshal.ReleaseComObject does
            // that.
            [System.Runtime.InteropServices.DispIdAttribute(103)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        ///State 속성
        ///</summary>
        /// <GetObjectData>
        /// <param name="retval">State 속성에 대 한 System.Int32 형식의 값</param>
        /// </GetObjectData>
        [System.Runtime.InteropServices.DispIdAttribute(104)]
        int State {
            // State is returned as a plain Int32 with no enum type attached.
            [System.Runtime.InteropServices.DispIdAttribute(104)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        ///State_Choices 속성
        ///</summary>
        /// <GetObjectData>
        /// <param name="retval">State_Choices 속성에 대 한 System.Object 형식의 값</param>
        /// </GetObjectData>
        [System.Runtime.InteropServices.DispIdAttribute(105)]
        object State_Choices {
            // UnmanagedType.Struct on an object return means a VARIANT. The marshaler converts it
            // into whatever the variant holds, such as a boxed number, a string or an array for a
            // SAFEARRAY. Callers must test the runtime type before casting.
            [System.Runtime.InteropServices.DispIdAttribute(105)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
            get;
        }
        
        /// <summary>
        ///Calibrateable 속성
        ///</summary>
        /// <GetObjectData>
        /// <param name="retval">Calibrateable 속성에 대 한 System.Int32 형식의 값</param>
        /// </GetObjectData>
        [System.Runtime.InteropServices.DispIdAttribute(106)]
        int Calibrateable {
            // Calibrateable is Int32, not bool. In a COM interface, a bool would be marshaled as a
            // two-byte VARIANT_BOOL and the value would be misread.
            [System.Runtime.InteropServices.DispIdAttribute(106)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        ///DoCalibration 메서드
        ///</summary>
        [System.Runtime.InteropServices.DispIdAttribute(107)]
        void DoCalibration();
        
        /// <summary>
        ///[default] 속성
        ///</summary>
        /// <GetObjectData>
        /// <param name="vIndex">vIndex 매개 변수에 대 한 System.Object 형식의 값 </param>
        /// <param name="retval">[default] 속성에 대 한 System.Object 형식의 값</param>
        /// </GetObjectData>
        [System.Runtime.InteropServices.DispIdAttribute(0)]
        object this[[System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object vIndex] {
            // DispId 0 is DISPID_VALUE, the default member, so late-bound clients reach this
            // indexer without naming it. vIndex is passed as a VARIANT, so an integer, a string or
            // another variant-compatible value can be used as the index. The result arrives as an
            // IDispatch pointer wrapped in a managed object, or null if none is returned.
            [System.Runtime.InteropServices.DispIdAttribute(0)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            get;
        }
        
        /// <summary>
        ///TotalSubNodes 속성
        ///</summary>
        /// <GetObjectData>
        /// <param name="retval">TotalSubNodes 속성에 대 한 System.Int32 형식의 값</param>
        /// </GetObjectData>
        [System.Runtime.InteropServices.DispIdAttribute(108)]
        int TotalSubNodes {
            // TotalSubNodes is read-only and is a separate call from SubNodes.
            [System.Runtime.InteropServices.DispIdAttribute(108)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        ///Controller 속성
        ///</summary>
        /// <GetObjectData>
        /// <param name="retval">Controller 속성에 대 한 System.Object 형식의 값</param>
        /// </GetObjectData>
        /// <SetObjectData>
        /// <param name="retval">Controller 속성에 대 한 System.Object 형식의 값</param>
        /// </SetObjectData>
        [System.Runtime.InteropServices.DispIdAttribute(300)]
        object Controller {
            // Controller comes back as an IDispatch wrapper. Cast it to a known interface, or use
            // late binding, before calling anything on it.
            [System.Runtime.InteropServices.DispIdAttribute(300)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            get;
            // The assigned object is passed as an IDispatch pointer, so it must be something that
            // can be exposed through IDispatch.
            [System.Runtime.InteropServices.DispIdAttribute(300)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            set;
        }
        
        /// <summary>
        ///Controller_Choices 속성
        ///</summary>
        /// <GetObjectData>
        /// <param name="retval">Controller_Choices 속성에 대 한 System.Object 형식의 값</param>
        /// </GetObjectData>
        [System.Runtime.InteropServices.DispIdAttribute(301)]
        object Controller_Choices {
            // The return is a VARIANT, so check the runtime type before casting.
            [System.Runtime.InteropServices.DispIdAttribute(301)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
            get;
        }
        
        /// <summary>
        ///PositionDevMax 속성
        ///</summary>
        /// <GetObjectData>
        /// <param name="retval">PositionDevMax 속성에 대 한 System.Int32 형식의 값</param>
        /// </GetObjectData>
        [System.Runtime.InteropServices.DispIdAttribute(500)]
        int PositionDevMax {
            // PositionDevMax and PositionDevMin are Int32, while PositionMax and PositionMin are
            // double with their own unit strings. Because the pairs differ in type, a value from
            // one pair should not be stored in or compared with the other without a conversion.
            [System.Runtime.InteropServices.DispIdAttribute(500)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        ///PositionDevMin 속성
        ///</summary>
        /// <GetObjectData>
        /// <param name="retval">PositionDevMin 속성에 대 한 System.Int32 형식의 값</param>
        /// </GetObjectData>
        [System.Runtime.InteropServices.DispIdAttribute(501)]
        int PositionDevMin {
            // This is the read-only Int32 partner of PositionDevMax.
            [System.Runtime.InteropServices.DispIdAttribute(501)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        ///PositionMax 속성
        ///</summary>
        /// <GetObjectData>
        /// <param name="retval">PositionMax 속성에 대 한 System.Double 형식의 값</param>
        /// </GetObjectData>
        [System.Runtime.InteropServices.DispIdAttribute(502)]
        double PositionMax {
            // PositionMax is a bare double. Its unit comes separately from PositionMax_Unit.
            [System.Runtime.InteropServices.DispIdAttribute(502)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        ///PositionMax_Unit 속성
        ///</summary>
        /// <GetObjectData>
        /// <param name="retval">PositionMax_Unit 속성에 대 한 System.String 형식의 값</param>
        /// </GetObjectData>
        [System.Runtime.InteropServices.DispIdAttribute(503)]
        string PositionMax_Unit {
            // The unit arrives as a string, so compare it at run time instead of assuming a fixed
            // unit.
            [System.Runtime.InteropServices.DispIdAttribute(503)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        ///PositionMin 속성
        ///</summary>
        /// <GetObjectData>
        /// <param name="retval">PositionMin 속성에 대 한 System.Double 형식의 값</param>
        /// </GetObjectData>
        [System.Runtime.InteropServices.DispIdAttribute(504)]
        double PositionMin {
            // PositionMin's unit is read from PositionMin_Unit, a separate property from
            // PositionMax_Unit, so read each one for its own limit.
            [System.Runtime.InteropServices.DispIdAttribute(504)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        ///PositionMin_Unit 속성
        ///</summary>
        /// <GetObjectData>
        /// <param name="retval">PositionMin_Unit 속성에 대 한 System.String 형식의 값</param>
        /// </GetObjectData>
        [System.Runtime.InteropServices.DispIdAttribute(505)]
        string PositionMin_Unit {
            // This unit string is read-only and returned as a BSTR copied into a managed string.
            [System.Runtime.InteropServices.DispIdAttribute(505)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        ///DeviceState 속성
        ///</summary>
        /// <GetObjectData>
        /// <param name="retval">DeviceState 속성에 대 한 System.String 형식의 값</param>
        /// </GetObjectData>
        [System.Runtime.InteropServices.DispIdAttribute(506)]
        string DeviceState {
            // DeviceState is a string, while CurrentState (DispId 515) is an Int32. They are
            // separate reads, and nothing here maps one onto the other.
            [System.Runtime.InteropServices.DispIdAttribute(506)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        ///NumberOfCalPoints 속성
        ///</summary>
        /// <GetObjectData>
        /// <param name="retval">NumberOfCalPoints 속성에 대 한 System.Int32 형식의 값</param>
        /// </GetObjectData>
        [System.Runtime.InteropServices.DispIdAttribute(510)]
        int NumberOfCalPoints {
            // NumberOfCalPoints is read-only here.
            [System.Runtime.InteropServices.DispIdAttribute(510)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        ///PositionDevPhys 속성
        ///</summary>
        /// <GetObjectData>
        /// <param name="retval">PositionDevPhys 속성에 대 한 System.Int32 형식의 값</param>
        /// </GetObjectData>
        /// <SetObjectData>
        /// <param name="retval">PositionDevPhys 속성에 대 한 System.Int32 형식의 값</param>
        /// </SetObjectData>
        [System.Runtime.InteropServices.DispIdAttribute(511)]
        int PositionDevPhys {
            // PositionDevPhys is the only position property in this interface with a setter. The
            // PositionDevMinPhys and PositionDevMaxPhys values next to it are read-only.
            [System.Runtime.InteropServices.DispIdAttribute(511)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            get;
            // Nothing in this declaration checks an assigned value against PositionDevMinPhys or
            // PositionDevMaxPhys. Any Int32 is passed through.
            [System.Runtime.InteropServices.DispIdAttribute(511)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        ///RunHome 메서드
        ///</summary>
        [System.Runtime.InteropServices.DispIdAttribute(512)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        void RunHome();
        
        /// <summary>
        ///PositionDevMinPhys 속성
        ///</summary>
        /// <GetObjectData>
        /// <param name="retval">PositionDevMinPhys 속성에 대 한 System.Int32 형식의 값</param>
        /// </GetObjectData>
        [System.Runtime.InteropServices.DispIdAttribute(513)]
        int PositionDevMinPhys {
            // This lower physical limit is read-only.
            [System.Runtime.InteropServices.DispIdAttribute(513)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        ///PositionDevMaxPhys 속성
        ///</summary>
        /// <GetObjectData>
        /// <param name="retval">PositionDevMaxPhys 속성에 대 한 System.Int32 형식의 값</param>
        /// </GetObjectData>
        [System.Runtime.InteropServices.DispIdAttribute(514)]
        int PositionDevMaxPhys {
            // This upper physical limit is read-only.
            [System.Runtime.InteropServices.DispIdAttribute(514)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        ///CurrentState 속성
        ///</summary>
        /// <GetObjectData>
        /// <param name="retval">CurrentState 속성에 대 한 System.Int32 형식의 값</param>
        /// </GetObjectData>
        [System.Runtime.InteropServices.DispIdAttribute(515)]
        int CurrentState {
            // CurrentState is a plain Int32 with no enum attached, so callers compare raw numbers.
            [System.Runtime.InteropServices.DispIdAttribute(515)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        ///FunctionCode 속성
        ///</summary>
        /// <GetObjectData>
        /// <param name="retval">FunctionCode 속성에 대 한 TCSLIB.EFunctionCode 형식의 값</param>
        /// </GetObjectData>
        /// <SetObjectData>
        /// <param name="retval">FunctionCode 속성에 대 한 TCSLIB.EFunctionCode 형식의 값</param>
        /// </SetObjectData>
        [System.Runtime.InteropServices.DispIdAttribute(516)]
        BRABETIX.EFunctionCode FunctionCode {
            // The enum crosses the boundary as its underlying integer, so renumbering
            // EFunctionCode members changes what the component receives.
            [System.Runtime.InteropServices.DispIdAttribute(516)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            get;
            // C# does not limit an enum variable to its named members. An integer cast to
            // EFunctionCode that matches no member still reaches the component unchanged, because
            // nothing on the managed side checks it.
            [System.Runtime.InteropServices.DispIdAttribute(516)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        ///FunctionCode_Choices 속성
        ///</summary>
        /// <GetObjectData>
        /// <param name="retval">FunctionCode_Choices 속성에 대 한 System.Object 형식의 값</param>
        /// </GetObjectData>
        [System.Runtime.InteropServices.DispIdAttribute(517)]
        object FunctionCode_Choices {
            // The return is a VARIANT, so check the runtime type before casting.
            [System.Runtime.InteropServices.DispIdAttribute(517)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
            get;
        }
        
        /// <summary>
        ///FlashID 속성
        ///</summary>
        /// <GetObjectData>
        /// <param name="retval">FlashID 속성에 대 한 TCSLIB.EFlashID 형식의 값</param>
        /// </GetObjectData>
        /// <SetObjectData>
        /// <param name="retval">FlashID 속성에 대 한 TCSLIB.EFlashID 형식의 값</param>
        /// </SetObjectData>
        [System.Runtime.InteropServices.DispIdAttribute(518)]
        BRABETIX.EFlashID FlashID {
            // EFlashID crosses as its underlying integer, and renumbering its members changes the
            // values sent and read.
            [System.Runtime.InteropServices.DispIdAttribute(518)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            get;
            // As with FunctionCode, an EFlashID value outside the named members is passed through
            // unchecked.
            [System.Runtime.InteropServices.DispIdAttribute(518)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        ///FlashID_Choices 속성
        ///</summary>
        /// <GetObjectData>
        /// <param name="retval">FlashID_Choices 속성에 대 한 System.Object 형식의 값</param>
        /// </GetObjectData>
        [System.Runtime.InteropServices.DispIdAttribute(519)]
        object FlashID_Choices {
            // The return is a VARIANT, so check the runtime type before casting.
            [System.Runtime.InteropServices.DispIdAttribute(519)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
            get;
        }
        
        /// <summary>
        ///MotorTimeOut 속성
        ///</summary>
        /// <GetObjectData>
        /// <param name="retval">MotorTimeOut 속성에 대 한 System.Int32 형식의 값</param>
        /// </GetObjectData>
        /// <SetObjectData>
        /// <param name="retval">MotorTimeOut 속성에 대 한 System.Int32 형식의 값</param>
        /// </SetObjectData>
        [System.Runtime.InteropServices.DispIdAttribute(520)]
        int MotorTimeOut {
            // MotorTimeOut is a bare Int32, and its unit is reported by MotorTimeOut_Unit, so read
            // that instead of assuming one.
            [System.Runtime.InteropServices.DispIdAttribute(520)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            get;
            // Zero, negative or very large values are passed through unchanged by this
            // declaration.
            [System.Runtime.InteropServices.DispIdAttribute(520)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        ///MotorTimeOut_Unit 속성
        ///</summary>
        /// <GetObjectData>
        /// <param name="retval">MotorTimeOut_Unit 속성에 대 한 System.String 형식의 값</param>
        /// </GetObjectData>
        [System.Runtime.InteropServices.DispIdAttribute(521)]
        string MotorTimeOut_Unit {
            // This has a getter only, so the unit cannot be changed from managed code.
            [System.Runtime.InteropServices.DispIdAttribute(521)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
    }
    
    /// <summary>
    ///IDrvQuasarScanDataSourceV1 Interface
    ///</summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("649EF841-8E4A-400C-948B-7073DD10B881")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable | System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    public interface IDrvQuasarScanDataSourceV1 : IDrvQuasarControllerV1Device {
        
        /// <summary>
        ///Beep 메서드
        ///</summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        void Beep();
        
        /// <summary>
        ///Name 속성
        ///</summary>
        /// <GetObjectData>
        /// <param name="retval">Name 속성에 대 한 System.String 형식의 값</param>
        /// </GetObjectData>
        /// <SetObjectData>
        /// <param name="retval">Name 속성에 대 한 System.String 형식의 값</param>
        /// </SetObjectData>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        string Name {
            // This is a second interface with its own GUID, so its vtable is separate from
            // IDrvQuasarPinholeV1 and again follows declaration order here. The attributes on this
            // getter are listed in a different order, which has no effect on marshaling.
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            get;
            // One-way BSTR, as on the pinhole interface. A null string is sent as a null BSTR.
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        ///ID 속성
        ///</summary>
        /// <GetObjectData>
        /// <param name="retval">ID 속성에 대 한 System.Int32 형식의 값</param>
        /// </GetObjectData>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        int ID {
            // ID is read-only from managed code.
            [System.Runtime.InteropServices.DispIdAttribute(3)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        ///Add 메서드
        ///</summary>
        /// <param name="sClass">sClass 매개 변수에 대한 System.String 형식의 값</param>
        /// <returns>Add 메서드에 대한 System.Object 형식의 값</returns>
        [System.Runtime.InteropServices.DispIdAttribute(100)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        object Add([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string sClass);
        
        /// <summary>
        ///Class 속성
        ///</summary>
        /// <GetObjectData>
        /// <param name="retval">Class 속성에 대 한 System.String 형식의 값</param>
        /// </GetObjectData>
        [System.Runtime.InteropServices.DispIdAttribute(101)]
        string Class {
            // Class is read-only and returned as a copied BSTR.
            [System.Runtime.InteropServices.DispIdAttribute(101)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        ///SubNodes 속성
        ///</summary>
        /// <GetObjectData>
        /// <param name="retval">SubNodes 속성에 대 한 System.Int32 형식의 값</param>
        /// </GetObjectData>
        [System.Runtime.InteropServices.DispIdAttribute(102)]
        int SubNodes {
            // This is read separately from TotalSubNodes.
            [System.Runtime.InteropServices.DispIdAttribute(102)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        ///RefCount 속성
        ///</summary>
        /// <GetObjectData>
        /// <param name="retval">RefCount 속성에 대 한 System.Int32 형식의 값</param>
        /// </GetObjectData>
        [System.Runtime.InteropServices.DispIdAttribute(103)]
        int RefCount {
            // This is a plain property read, separate from the wrapper's own reference handling.
            [System.Runtime.InteropServices.DispIdAttribute(103)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        ///State 속성
        ///</summary>
        /// <GetObjectData>
        /// <param name="retval">State 속성에 대 한 System.Int32 형식의 값</param>
        /// </GetObjectData>
        [System.Runtime.InteropServices.DispIdAttribute(104)]
        int State {
            // Same as on the pinhole interface: State is a raw Int32.
            [System.Runtime.InteropServices.DispIdAttribute(104)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        ///State_Choices 속성
        ///</summary>
        /// <GetObjectData>
        /// <param name="retval">State_Choices 속성에 대 한 System.Object 형식의 값</param>
        /// </GetObjectData>
        [System.Runtime.InteropServices.DispIdAttribute(105)]
        object State_Choices {
            // The return is a VARIANT, so check the runtime type of the result before casting it.
            [System.Runtime.InteropServices.DispIdAttribute(105)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        ///Calibrateable 속성
        ///</summary>
        /// <GetObjectData>
        /// <param name="retval">Calibrateable 속성에 대 한 System.Int32 형식의 값</param>
        /// </GetObjectData>
        [System.Runtime.InteropServices.DispIdAttribute(106)]
        int Calibrateable {
            // Keep this Int32 for the same marshaling reason as on the pinhole interface.
            [System.Runtime.InteropServices.DispIdAttribute(106)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        ///DoCalibration 메서드
        ///</summary>
        [System.Runtime.InteropServices.DispIdAttribute(107)]
        void DoCalibration();
        
        /// <summary>
        ///[default] 속성
        ///</summary>
        /// <GetObjectData>
        /// <param name="vIndex">vIndex 매개 변수에 대 한 System.Object 형식의 값 </param>
        /// <param name="retval">[default] 속성에 대 한 System.Object 형식의 값</param>
        /// </GetObjectData>
        [System.Runtime.InteropServices.DispIdAttribute(0)]
        object this[[System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object vIndex] {
            // Same default-member rule as the other interface: DispId 0 makes this the member a
            // late-bound client gets when it indexes the object directly. vIndex is passed as a
            // VARIANT.
            [System.Runtime.InteropServices.DispIdAttribute(0)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        ///TotalSubNodes 속성
        ///</summary>
        /// <GetObjectData>
        /// <param name="retval">TotalSubNodes 속성에 대 한 System.Int32 형식의 값</param>
        /// </GetObjectData>
        [System.Runtime.InteropServices.DispIdAttribute(108)]
        int TotalSubNodes {
            // This is read-only and separate from SubNodes.
            [System.Runtime.InteropServices.DispIdAttribute(108)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        ///Controller 속성
        ///</summary>
        /// <GetObjectData>
        /// <param name="retval">Controller 속성에 대 한 System.Object 형식의 값</param>
        /// </GetObjectData>
        /// <SetObjectData>
        /// <param name="retval">Controller 속성에 대 한 System.Object 형식의 값</param>
        /// </SetObjectData>
        [System.Runtime.InteropServices.DispIdAttribute(300)]
        object Controller {
            // The controller is returned as an IDispatch wrapper.
            [System.Runtime.InteropServices.DispIdAttribute(300)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            get;
            // Same rule: the assigned controller object is marshaled as IDispatch.
            [System.Runtime.InteropServices.DispIdAttribute(300)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            set;
        }
        
        /// <summary>
        ///Controller_Choices 속성
        ///</summary>
        /// <GetObjectData>
        /// <param name="retval">Controller_Choices 속성에 대 한 System.Object 형식의 값</param>
        /// </GetObjectData>
        [System.Runtime.InteropServices.DispIdAttribute(301)]
        object Controller_Choices {
            // The return is a VARIANT, so check the runtime type before casting.
            [System.Runtime.InteropServices.DispIdAttribute(301)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        ///UpdateLineThreshold 속성
        ///</summary>
        /// <GetObjectData>
        /// <param name="retval">UpdateLineThreshold 속성에 대 한 System.Int32 형식의 값</param>
        /// </GetObjectData>
        /// <SetObjectData>
        /// <param name="retval">UpdateLineThreshold 속성에 대 한 System.Int32 형식의 값</param>
        /// </SetObjectData>
        [System.Runtime.InteropServices.DispIdAttribute(400)]
        int UpdateLineThreshold {
            // UpdateLineThreshold is the only member of this interface outside the shared set, and
            // it has DispId 400.
            [System.Runtime.InteropServices.DispIdAttribute(400)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            get;
            // Any Int32, including zero or a negative value, is passed through unchecked by this
            // declaration.
            [System.Runtime.InteropServices.DispIdAttribute(400)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
    }
}
