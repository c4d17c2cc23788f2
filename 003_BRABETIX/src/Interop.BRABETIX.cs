/*
 * Declares early-bound .NET views of COM automation interfaces for an imaging and axis-control
 * component, plus one fixed-layout struct that carries a block of axis settings across the interop
 * boundary. None of these types has a managed body: the objects come from COM, and the runtime
 * marshals each call by the dispatch IDs and marshalling attributes given here. The
 * image-processing interfaces share one shape: string-valued source properties and option
 * properties, plus a parameterless Do at dispatch ID 400.
 */
namespace BRABETIX
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// With sequential layout and 8-byte packing, the 2-byte Active field sits at offset 0 and is
    /// followed by 6 padding bytes, so the seven doubles start at offsets 8, 16 and so on up to 56,
    /// giving a 64-byte struct. Adding, removing, retyping or reordering fields changes the native
    /// layout that SetProperties and GetProperties exchange.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    public struct AxisProperties
    {
        
        /// <summary>
        /// Declared as a 2-byte short rather than bool, which keeps it exactly two bytes wide. A
        /// bool field in a struct would default to a 4-byte Win32 BOOL and shift every later
        /// offset.
        /// </summary>
        public short Active;
        
        public double PositionMin;
        
        public double PositionMax;
        
        public double SpeedMin;
        
        public double SpeedMax;
        
        public double PositionAccuracy;
        
        public double ThreadPitch;
        
        public double StepSize;
    }
    
    /// <summary>
    /// ComImport binds this interface to the COM interface with the GUID below instead of letting
    /// .NET define a new one. TypeLibType 4160 is the FDual and FDispatchable flags combined. For
    /// early-bound calls, the declaration order of the members sets their vtable slot order, so
    /// reordering members changes which native method each call reaches.
    /// </summary>
    [ComImport]
    [GuidAttribute("632AAC1B-7D12-486C-957C-8A1CC5E8230F")]
    [TypeLibTypeAttribute(((short)(4160)))]
    public interface Aobs : IModel
    {
        
        [DispId(200)]
        void SetLaserLineIntensity([In()] int LaserLine, [In()] double Intensity);
        
        [DispId(201)]
        double GetLaserLineIntensity([In()] int LaserLine);
        
        /// <summary>
        /// Enable defaults to true, and C# inserts that value at each call site at compile time.
        /// Callers that omit it pass true, and changing the default only affects code that is
        /// recompiled.
        /// </summary>
        [DispId(202)]
        void EnableDoubleSuppression(int LaserLine, [In()] bool Enable = true);
        
        /// <summary>
        /// The getter and setter share DispId 203, as every property in this namespace does.
        /// Late-bound callers tell them apart by property-get versus property-put invocation, not
        /// by ID. The bool crosses the boundary as a COM VARIANT_BOOL by default.
        /// </summary>
        [DispId(203)]
        bool SuppressReflection
        {
            [DispId(203)]
            get;
            [DispId(203)]
            [param: In()]
            set;
        }
        
        [DispId(204)]
        void SetReflectionMode(int LaserLine);
    }
    
    /// <summary>
    /// Every member takes an EAxisType first, so one object serves several axes and each call names
    /// the axis it reads or changes.
    /// </summary>
    [ComImport]
    [GuidAttribute("B41324DD-99EA-11D4-8FAC-00C04FA150DA")]
    [TypeLibTypeAttribute(((short)(4160)))]
    public interface Axis : IModel
    {
        
        [DispId(300)]
        void SetPos([In()] EAxisType eAxis, [In()] double Pos);
        
        [DispId(301)]
        void SetPosRel([In()] EAxisType eAxis, [In()] double PosRel);
        
        [DispId(302)]
        double GetPos([In()] EAxisType eAxis);
        
        [DispId(303)]
        void SetZeroPos([In()] EAxisType eAxis);
        
        [DispId(304)]
        void SetSpeed([In()] EAxisType eAxis, [In()] double Speed);
        
        [DispId(305)]
        double GetSpeed([In()] EAxisType eAxis);
        
        [DispId(306)]
        double GetSpeedMin([In()] EAxisType eAxis);
        
        [DispId(307)]
        double GetSpeedMax([In()] EAxisType eAxis);
        
        [DispId(308)]
        double GetStepSize([In()] EAxisType eAxis);
        
        [DispId(309)]
        void SetPosAccuracy([In()] EAxisType eAxis, [In()] double PosAccuracy);
        
        [DispId(310)]
        double GetPosAccuracy([In()] EAxisType eAxis);
        
        [DispId(311)]
        double GetPosMin([In()] EAxisType eAxis);
        
        [DispId(312)]
        double GetPosMax([In()] EAxisType eAxis);
        
        /// <summary>
        /// The struct is passed by reference, so the callee receives a pointer to the caller's
        /// 64-byte block. [In] marks that block as input to the call.
        /// </summary>
        [DispId(313)]
        void SetProperties([In()] EAxisType eAxis, [In()] ref AxisProperties pAxisProps);
        
        /// <summary>
        /// The callee fills the whole struct through the out pointer. The caller needs no
        /// initialised value, and the result is valid only after the call returns without an
        /// exception.
        /// </summary>
        [DispId(314)]
        void GetProperties([In()] EAxisType eAxis, out AxisProperties pAxisProps);
    }
    
    /// <summary>
    /// Inside namespace BRABETIX, the unqualified name BitConverter resolves to this interface
    /// rather than System.BitConverter. Code here that needs the framework type must qualify it as
    /// System.BitConverter.
    /// </summary>
    [ComImport]
    [GuidAttribute("C93E6B01-2808-11D4-91F3-00104B5785F5")]
    [TypeLibTypeAttribute(((short)(4160)))]
    public interface BitConverter
    {
        
        /// <summary>
        /// The string travels as a COM BSTR in both directions. On get, the marshaller copies the
        /// returned BSTR into a managed string and frees the native copy.
        /// </summary>
        [DispId(300)]
        string Source_Image
        {
            [DispId(300)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(300)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        [DispId(301)]
        EITCOMBitConverterOptionTyp ConverterOption
        {
            [DispId(301)]
            get;
            [DispId(301)]
            [param: In()]
            set;
        }
        
        [DispId(400)]
        void Do();
    }
    
    /// <summary>
    /// Unlike the image-processing interfaces, this one derives from IModel and has no Do or source
    /// properties. Its two members take no arguments and return nothing.
    /// </summary>
    [ComImport]
    [GuidAttribute("B5D8435B-05B2-11D6-9BDC-0050DA83AC59")]
    [TypeLibTypeAttribute(((short)(4160)))]
    public interface Bleacher : IModel
    {
        
        [DispId(300)]
        void OpenDialog();
        
        [DispId(301)]
        void CloseDialog();
    }
    
    [ComImport]
    [GuidAttribute("87438C35-6E0E-11D4-920E-00500443E973")]
    [TypeLibTypeAttribute(((short)(4160)))]
    public interface BrightnessAndContrast
    {
        
        [DispId(300)]
        string Source_Image
        {
            [DispId(300)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(300)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        [DispId(301)]
        double Brightness
        {
            [DispId(301)]
            get;
            [DispId(301)]
            [param: In()]
            set;
        }
        
        [DispId(302)]
        double Contrast
        {
            [DispId(302)]
            get;
            [DispId(302)]
            [param: In()]
            set;
        }
        
        [DispId(303)]
        bool IsLinearModel
        {
            [DispId(303)]
            get;
            [DispId(303)]
            [param: In()]
            set;
        }
        
        [DispId(304)]
        void ResetChannels();
        
        /// <summary>
        /// IsLinearModel defaults to true at compile time, so a three-argument call passes true.
        /// The per-channel Brightness and Contrast arguments are separate from the interface-wide
        /// Brightness and Contrast properties, which use DispIds 301 and 302.
        /// </summary>
        [DispId(305)]
        void SetChannel([In()] int ChannelNumber, [In()] double Brightness, [In()] double Contrast, [In()] bool IsLinearModel = true);
        
        [DispId(400)]
        void Do();
    }
    
    /// <summary>
    /// Unlike the other image interfaces, this one takes two source properties, at DispIds 300 and
    /// 301. Its options follow at 302 through 307.
    /// </summary>
    [ComImport]
    [GuidAttribute("33D24023-0C5A-11D4-91E7-00104B5785F5")]
    [TypeLibTypeAttribute(((short)(4160)))]
    public interface Calculation
    {
        
        [DispId(300)]
        string Source_Image1
        {
            [DispId(300)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(300)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        [DispId(301)]
        string Source_Image2
        {
            [DispId(301)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(301)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        [DispId(302)]
        EITCOMCalculationOperationTyp Operation
        {
            [DispId(302)]
            get;
            [DispId(302)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// The property name ArithmethicTyp is part of the binding as spelled. Renaming it breaks
        /// late-bound callers that look members up by name.
        /// </summary>
        [DispId(303)]
        EITCOMCalculationArithmeticTyp ArithmethicTyp
        {
            [DispId(303)]
            get;
            [DispId(303)]
            [param: In()]
            set;
        }
        
        [DispId(304)]
        bool CutAtMaximum
        {
            [DispId(304)]
            get;
            [DispId(304)]
            [param: In()]
            set;
        }
        
        [DispId(305)]
        bool DoRescale
        {
            [DispId(305)]
            get;
            [DispId(305)]
            [param: In()]
            set;
        }
        
        [DispId(306)]
        bool AbsoluteValue
        {
            [DispId(306)]
            get;
            [DispId(306)]
            [param: In()]
            set;
        }
        
        [DispId(307)]
        bool UseHigherResolution
        {
            [DispId(307)]
            get;
            [DispId(307)]
            [param: In()]
            set;
        }
        
        [DispId(400)]
        void Do();
    }
    
    [ComImport]
    [GuidAttribute("33D24022-0C5A-11D4-91E7-00104B5785F5")]
    [TypeLibTypeAttribute(((short)(4160)))]
    public interface ChannelCrossTalk
    {
        
        [DispId(300)]
        string Source_Image
        {
            [DispId(300)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(300)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// The sixteen M properties map to DispIds by row and column: Mij has DispId 300 + 4 × (i −
        /// 1) + j. For example, M23 is 300 + 4 + 3 = 307, M14 is 304 and M44 is 316. A new member
        /// must avoid 301 through 316.
        /// </summary>
        [DispId(301)]
        double M11
        {
            [DispId(301)]
            get;
            [DispId(301)]
            [param: In()]
            set;
        }
        
        [DispId(302)]
        double M12
        {
            [DispId(302)]
            get;
            [DispId(302)]
            [param: In()]
            set;
        }
        
        [DispId(303)]
        double M13
        {
            [DispId(303)]
            get;
            [DispId(303)]
            [param: In()]
            set;
        }
        
        [DispId(304)]
        double M14
        {
            [DispId(304)]
            get;
            [DispId(304)]
            [param: In()]
            set;
        }
        
        [DispId(305)]
        double M21
        {
            [DispId(305)]
            get;
            [DispId(305)]
            [param: In()]
            set;
        }
        
        [DispId(306)]
        double M22
        {
            [DispId(306)]
            get;
            [DispId(306)]
            [param: In()]
            set;
        }
        
        [DispId(307)]
        double M23
        {
            [DispId(307)]
            get;
            [DispId(307)]
            [param: In()]
            set;
        }
        
        [DispId(308)]
        double M24
        {
            [DispId(308)]
            get;
            [DispId(308)]
            [param: In()]
            set;
        }
        
        [DispId(309)]
        double M31
        {
            [DispId(309)]
            get;
            [DispId(309)]
            [param: In()]
            set;
        }
        
        [DispId(310)]
        double M32
        {
            [DispId(310)]
            get;
            [DispId(310)]
            [param: In()]
            set;
        }
        
        [DispId(311)]
        double M33
        {
            [DispId(311)]
            get;
            [DispId(311)]
            [param: In()]
            set;
        }
        
        [DispId(312)]
        double M34
        {
            [DispId(312)]
            get;
            [DispId(312)]
            [param: In()]
            set;
        }
        
        [DispId(313)]
        double M41
        {
            [DispId(313)]
            get;
            [DispId(313)]
            [param: In()]
            set;
        }
        
        [DispId(314)]
        double M42
        {
            [DispId(314)]
            get;
            [DispId(314)]
            [param: In()]
            set;
        }
        
        [DispId(315)]
        double M43
        {
            [DispId(315)]
            get;
            [DispId(315)]
            [param: In()]
            set;
        }
        
        [DispId(316)]
        double M44
        {
            [DispId(316)]
            get;
            [DispId(316)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// StainNumber, ChannelWiseRescale, UseRGBLUTs and TracingMethod continue directly after
        /// M44, at DispIds 317 through 320.
        /// </summary>
        [DispId(317)]
        int StainNumber
        {
            [DispId(317)]
            get;
            [DispId(317)]
            [param: In()]
            set;
        }
        
        [DispId(318)]
        bool ChannelWiseRescale
        {
            [DispId(318)]
            get;
            [DispId(318)]
            [param: In()]
            set;
        }
        
        [DispId(319)]
        bool UseRGBLUTs
        {
            [DispId(319)]
            get;
            [DispId(319)]
            [param: In()]
            set;
        }
        
        [DispId(320)]
        EITCOMIASAnalysisType TracingMethod
        {
            [DispId(320)]
            get;
            [DispId(320)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// Do keeps DispId 400 here as in the other image interfaces, so IDs 321 through 399 are
        /// unused in this interface.
        /// </summary>
        [DispId(400)]
        void Do();
    }
}
