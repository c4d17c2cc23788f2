namespace BRABETIX
{
    using System;
    using System.Runtime.InteropServices;
    
    /// <summary>
    /// Основной интерфейс IRotator
    /// </summary>
    [ComImport()]
    [Guid("9CE3C741-2A3F-11D3-A18B-00A024A6E246")]
    [TypeLibType(TypeLibTypeFlags.FHidden| TypeLibTypeFlags.FDual| TypeLibTypeFlags.FDispatchable)]
    public interface IRotator : BRABETIX.ILogicalDevice
    {
        
        /// <summary>
        /// Генерация звукового сигнала
        /// </summary>
        [DispId(1)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void Beep();
        
        /// <summary>
        /// Имя логического устройства
        /// </summary>
        [DispId(2)]
        string Name
        {
            // The string arrives as a BSTR, which the marshaler copies into a .NET string and
            // frees. A null BSTR comes back as null rather than as an empty string.
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(2)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
            // The value is only passed in, so the device name is changed only on the COM side. A
            // null string is sent as a null BSTR. A failing HRESULT from the library is raised as
            // a COMException.
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            [DispId(2)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            set;
        }
        
        /// <summary>
        /// Числовой идентификатор логического устройства
        /// </summary>
        [DispId(3)]
        int ID
        {
            // Keep these members in this order. Early-bound calls use the vtable slot given by
            // position, and the CLR builds the vtable of a ComImport interface only from the
            // members declared in it. That is why the shared device members are repeated in each
            // interface.
            [DispId(3)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        /// Добавить подчиненное логическое устройство
        /// </summary>
        [DispId(100)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In()] [MarshalAs(UnmanagedType.BStr)] string sClass);
        
        /// <summary>
        /// Тип логического устройства
        /// </summary>
        [DispId(101)]
        string Class
        {
            // Each accessor repeats its property's DispId because late-bound IDispatch calls find
            // the member by that number. Changing it breaks those callers even though early-bound
            // code still compiles.
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(101)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        /// Количество непосредственно подчиненных логических устройств
        /// </summary>
        [DispId(102)]
        int SubNodes
        {
            // This counts only direct children. TotalSubNodes counts the whole subtree, so the two
            // are equal only when no child has children of its own.
            [DispId(102)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        /// Количество подключений к логическому устройству
        /// </summary>
        [DispId(103)]
        int RefCount
        {
            [DispId(103)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        /// Состояние устройства
        /// </summary>
        [DispId(104)]
        int State
        {
            // This is a raw integer. Match it against the values from State_Choices, not against
            // numbers assumed here.
            [DispId(104)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        /// Допустимые состояния логического устройства
        /// </summary>
        [DispId(105)]
        object State_Choices
        {
            // Struct marshals a VARIANT, so the result is whatever type the VARIANT holds. Check
            // the runtime type before casting it.
            [return: MarshalAs(UnmanagedType.Struct)]
            [DispId(105)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        /// Калибруемость логического устройства
        /// </summary>
        [DispId(106)]
        int Calibrateable
        {
            // This is an int, not a bool. Test it against zero rather than casting.
            [DispId(106)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        /// Выполнить калибровку
        /// </summary>
        [DispId(107)]
        void DoCalibration();
        /// <summary>
        /// DispId 0 is the default member. Late-bound callers can therefore index the device
        /// directly without naming this property.
        /// </summary>
        [DispId(0)]
        object this[[In()] [MarshalAs(UnmanagedType.Struct)] object vIndex]
        {
            // Each child comes back as an IDispatch wrapper. Cast it to the interface you need; a
            // device that lacks that interface throws InvalidCastException. The wrapper keeps a
            // COM reference until it is collected or released with Marshal.ReleaseComObject.
            [return: MarshalAs(UnmanagedType.IDispatch)]
            [DispId(0)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        /// Общее количество подчиненных логических уcтройств
        /// </summary>
        [DispId(108)]
        int TotalSubNodes
        {
            [DispId(108)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        /// Связанное физическое устройство
        /// </summary>
        [DispId(200)]
        object PhysicalDevice
        {
            // The linked physical device arrives as an IDispatch wrapper with the same lifetime
            // rules as the indexer result.
            [return: MarshalAs(UnmanagedType.IDispatch)]
            [DispId(200)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
            // The object must expose IDispatch to be marshaled. Assigning null passes a null
            // pointer to the library.
            [param: In()]
            [param: MarshalAs(UnmanagedType.IDispatch)]
            [DispId(200)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            set;
        }
        
        /// <summary>
        /// Допустимые физические устройства
        /// </summary>
        [DispId(201)]
        object PhysicalDevice_Choices
        {
            // The choices arrive as a VARIANT, so check their runtime type before using them as a
            // list to pick PhysicalDevice from.
            [return: MarshalAs(UnmanagedType.Struct)]
            [DispId(201)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }
    }
    
    /// <summary>
    /// Основной интерфейс IScanActuator
    /// </summary>
    [ComImport()]
    [Guid("618041F1-673B-11D1-94E7-00A02479E7D5")]
    [TypeLibType(TypeLibTypeFlags.FHidden| TypeLibTypeFlags.FDual| TypeLibTypeFlags.FDispatchable)]
    public interface IScanActuator : BRABETIX.ILogicalDevice
    {
        
        /// <summary>
        /// Генерация звукового сигнала
        /// </summary>
        [DispId(1)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void Beep();
        
        /// <summary>
        /// Имя логического устройства
        /// </summary>
        [DispId(2)]
        string Name
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(2)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            [DispId(2)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            set;
        }
        
        /// <summary>
        /// Числовой идентификатор логического устройства
        /// </summary>
        [DispId(3)]
        int ID
        {
            [DispId(3)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        /// Добавить подчиненное логическое устройство
        /// </summary>
        [DispId(100)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In()] [MarshalAs(UnmanagedType.BStr)] string sClass);
        
        /// <summary>
        /// Тип логического устройства
        /// </summary>
        [DispId(101)]
        string Class
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(101)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        /// Количество непосредственно подчиненных логических устройств
        /// </summary>
        [DispId(102)]
        int SubNodes
        {
            [DispId(102)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        /// Количество подключений к логическому устройству
        /// </summary>
        [DispId(103)]
        int RefCount
        {
            [DispId(103)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        /// Состояние устройства
        /// </summary>
        [DispId(104)]
        int State
        {
            [DispId(104)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        /// Допустимые состояния логического устройства
        /// </summary>
        [DispId(105)]
        object State_Choices
        {
            [return: MarshalAs(UnmanagedType.Struct)]
            [DispId(105)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        /// Калибруемость логического устройства
        /// </summary>
        [DispId(106)]
        int Calibrateable
        {
            [DispId(106)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        /// Выполнить калибровку
        /// </summary>
        [DispId(107)]
        void DoCalibration();
        /// <summary>
        /// This is the default member for this interface as well, so late-bound indexing on an
        /// actuator reaches its sub-devices.
        /// </summary>
        [DispId(0)]
        object this[[In()] [MarshalAs(UnmanagedType.Struct)] object vIndex]
        {
            // The result is an IDispatch wrapper, so cast it and release it as with any other
            // child device.
            [return: MarshalAs(UnmanagedType.IDispatch)]
            [DispId(0)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        /// Общее количество подчиненных логических уcтройств
        /// </summary>
        [DispId(108)]
        int TotalSubNodes
        {
            [DispId(108)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        /// Связанное физическое устройство
        /// </summary>
        [DispId(200)]
        object PhysicalDevice
        {
            [return: MarshalAs(UnmanagedType.IDispatch)]
            [DispId(200)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
            [param: In()]
            [param: MarshalAs(UnmanagedType.IDispatch)]
            [DispId(200)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            set;
        }
        
        /// <summary>
        /// Допустимые физические устройства
        /// </summary>
        [DispId(201)]
        object PhysicalDevice_Choices
        {
            [return: MarshalAs(UnmanagedType.Struct)]
            [DispId(201)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        /// Минимальное значение Gain шифратора
        /// </summary>
        [DispId(302)]
        int GainDevMin
        {
            // The Dev limits are integer encoder values. The Gain, Offset and Position limits
            // without Dev are doubles. Do not compare an int pair with a double pair directly.
            [DispId(302)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        /// Максимальное значение Gain шифратора
        /// </summary>
        [DispId(303)]
        int GainDevMax
        {
            [DispId(303)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        /// Минимальное значение Gain
        /// </summary>
        [DispId(304)]
        double GainMin
        {
            // DispIds from 302 upward are numbered only within this interface. IScanCtrlUnit
            // reuses 304 to 307 for its phase members, so a late-bound call with DispId 304 means
            // GainMin here and PhaseMin there.
            [DispId(304)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        /// Максимальное значение Gain
        /// </summary>
        [DispId(305)]
        double GainMax
        {
            [DispId(305)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        /// Минимальное значение Offset
        /// </summary>
        [DispId(306)]
        double OffsetMin
        {
            // The offset limits are read-only here. SetOffsetMinMax sets both at once, so the min
            // and max are never changed one at a time through this interface.
            [DispId(306)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        /// Максимальное значение Offset
        /// </summary>
        [DispId(307)]
        double OffsetMax
        {
            [DispId(307)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        /// Минимальное значение Offset шифратора
        /// </summary>
        [DispId(308)]
        int OffsetDevMin
        {
            [DispId(308)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        /// Максимальное значение Offset шифратора
        /// </summary>
        [DispId(309)]
        int OffsetDevMax
        {
            [DispId(309)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        /// Минимальное значение угловой позиции
        /// </summary>
        [DispId(310)]
        double PositionMin
        {
            [DispId(310)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        /// Максимальное значение угловой позиции
        /// </summary>
        [DispId(311)]
        double PositionMax
        {
            [DispId(311)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        /// Минимальное значение шифратора угловой позиции
        /// </summary>
        [DispId(312)]
        int PositionDevMin
        {
            [DispId(312)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        /// Максимальное значение шифратора угловой позиции
        /// </summary>
        [DispId(313)]
        int PositionDevMax
        {
            [DispId(313)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        /// Единица измерения максимального значения угловой позиции
        /// </summary>
        [DispId(314)]
        string PositionMax_Unit
        {
            // Each limit has its own unit string. Read the unit for the min and the unit for the
            // max before comparing the two values.
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(314)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        /// Единица измерения минимального значения угловой позиции
        /// </summary>
        [DispId(315)]
        string PositionMin_Unit
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(315)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        /// Единица измерения минимального значения Offset
        /// </summary>
        [DispId(316)]
        string OffsetMin_Unit
        {
            // This is a BSTR like the other unit strings, so a null unit comes back as null.
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(316)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        /// Единица измерения максимального значения Offset
        /// </summary>
        [DispId(317)]
        string OffsetMax_Unit
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(317)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        /// Задать пределы изменения значения смещения устройства
        /// </summary>
        [DispId(318)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void SetOffsetMinMax(double OffsMin, double OffsMax);
    }
    
    /// <summary>
    /// Основной интерфейс IScanCtrlUnit
    /// </summary>
    [ComImport()]
    [Guid("BDF5EA91-72D8-11D1-94E9-00A02479E7D5")]
    [TypeLibType(TypeLibTypeFlags.FHidden| TypeLibTypeFlags.FDual| TypeLibTypeFlags.FDispatchable)]
    public interface IScanCtrlUnit : BRABETIX.ILogicalDevice
    {
        
        /// <summary>
        /// Генерация звукового сигнала
        /// </summary>
        [DispId(1)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void Beep();
        
        /// <summary>
        /// Имя логического устройства
        /// </summary>
        [DispId(2)]
        string Name
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(2)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            [DispId(2)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            set;
        }
        
        /// <summary>
        /// Числовой идентификатор логического устройства
        /// </summary>
        [DispId(3)]
        int ID
        {
            [DispId(3)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        /// Добавить подчиненное логическое устройство
        /// </summary>
        [DispId(100)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In()] [MarshalAs(UnmanagedType.BStr)] string sClass);
        
        /// <summary>
        /// Тип логического устройства
        /// </summary>
        [DispId(101)]
        string Class
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(101)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        /// Количество непосредственно подчиненных логических устройств
        /// </summary>
        [DispId(102)]
        int SubNodes
        {
            [DispId(102)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        /// Количество подключений к логическому устройству
        /// </summary>
        [DispId(103)]
        int RefCount
        {
            [DispId(103)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        /// Состояние устройства
        /// </summary>
        [DispId(104)]
        int State
        {
            [DispId(104)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        /// Допустимые состояния логического устройства
        /// </summary>
        [DispId(105)]
        object State_Choices
        {
            [return: MarshalAs(UnmanagedType.Struct)]
            [DispId(105)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        /// Калибруемость логического устройства
        /// </summary>
        [DispId(106)]
        int Calibrateable
        {
            [DispId(106)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        /// Выполнить калибровку
        /// </summary>
        [DispId(107)]
        void DoCalibration();
        /// <summary>
        /// The default member for the control unit works the same as on the other two interfaces.
        /// </summary>
        [DispId(0)]
        object this[[In()] [MarshalAs(UnmanagedType.Struct)] object vIndex]
        {
            // The child comes back as an IDispatch wrapper and must be cast to a specific
            // interface before early-bound use.
            [return: MarshalAs(UnmanagedType.IDispatch)]
            [DispId(0)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        /// Общее количество подчиненных логических уcтройств
        /// </summary>
        [DispId(108)]
        int TotalSubNodes
        {
            [DispId(108)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        /// Связанное физическое устройство
        /// </summary>
        [DispId(200)]
        object PhysicalDevice
        {
            [return: MarshalAs(UnmanagedType.IDispatch)]
            [DispId(200)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
            [param: In()]
            [param: MarshalAs(UnmanagedType.IDispatch)]
            [DispId(200)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            set;
        }
        
        /// <summary>
        /// Допустимые физические устройства
        /// </summary>
        [DispId(201)]
        object PhysicalDevice_Choices
        {
            [return: MarshalAs(UnmanagedType.Struct)]
            [DispId(201)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        /// Величина минимального значения контролируемой фазы
        /// </summary>
        [DispId(304)]
        double PhaseMin
        {
            // Unlike the actuator limits, the phase limits can be written. PhaseMin and PhaseMax
            // are set separately, so any check between them happens on the COM side.
            [DispId(304)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
            // A double needs no MarshalAs because it is passed by value. A failing HRESULT from
            // the library is raised as a COMException.
            [param: In()]
            [DispId(304)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            set;
        }
        
        /// <summary>
        /// Величина максимального значения контролируемой фазы
        /// </summary>
        [DispId(305)]
        double PhaseMax
        {
            [DispId(305)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
            // This uses the same setter pattern as PhaseMin, under DispId 305.
            [param: In()]
            [DispId(305)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            set;
        }
        
        /// <summary>
        /// Единица измерения минимального значения контролируемой фазы
        /// </summary>
        [DispId(306)]
        string PhaseMin_Unit
        {
            // The min and max phase each carry their own unit. Compare the unit strings before
            // comparing the values.
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(306)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        /// Единица измерения максимального значения контролируемой фазы
        /// </summary>
        [DispId(307)]
        string PhaseMax_Unit
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(307)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        /// Состояние калибровки датчика контролирующего фазу
        /// </summary>
        [DispId(308)]
        int PhaseCalibrationState
        {
            // This is a raw integer state for the phase sensor, separate from the device State.
            // Its valid values come from PhaseCalibrationState_Choices.
            [DispId(308)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        /// Допустимые состояния калибровки
        /// </summary>
        [DispId(309)]
        object PhaseCalibrationState_Choices
        {
            // The result is a VARIANT, so check its runtime type before reading the calibration
            // states from it.
            [return: MarshalAs(UnmanagedType.Struct)]
            [DispId(309)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }
    }
}
