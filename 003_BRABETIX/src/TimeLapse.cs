/*
 * Declares a COM dual interface, extending IModel, that works on lapses addressed by an int
 * nLapse. AddLapse and LapseCount return integers, while Load, Save, Reset, Stop and
 * ActivateInputTriggers take no lapse number. Most other methods take nLapse to choose which lapse
 * they act on. Per-lapse settings are written by SetPause, SetContinue, SetInputTrigger and
 * SetOutputTrigger, and GetContinue is the only per-lapse getter. Nothing in the declaration
 * checks nLapse against LapseCount.
 */
namespace BRABETIX {
    
    
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable | System.Runtime.InteropServices.TypeLibTypeFlags.FDual)]
    [System.Runtime.InteropServices.GuidAttribute("B2BB5F5A-178E-453A-BEE6-438EE1A0E004")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface TimeLapse : BRABETIX.IModel {
        
        /// <summary>
        /// Start, Define, Undefine and Apply share one signature, an input nLapse and no result, so
        /// only their names and DispIds 350 to 353 tell them apart at the COM boundary.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(350)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Start([System.Runtime.InteropServices.In()] int nLapse);
        
        [System.Runtime.InteropServices.DispIdAttribute(351)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Define([System.Runtime.InteropServices.In()] int nLapse);
        
        [System.Runtime.InteropServices.DispIdAttribute(352)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Undefine([System.Runtime.InteropServices.In()] int nLapse);
        
        [System.Runtime.InteropServices.DispIdAttribute(353)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Apply([System.Runtime.InteropServices.In()] int nLapse);
        
        /// <summary>
        /// bEnable defaults to true at the C# call site, so EnableBleach(2) sends nLapse 2 with
        /// true; turning it off needs an explicit false.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(354)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void EnableBleach([System.Runtime.InteropServices.In()] int nLapse, [System.Runtime.InteropServices.In()] bool bEnable = true);
        
        /// <summary>
        /// Follows the same default as EnableBleach: EnableBleachDialog(1) sends true.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(355)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void EnableBleachDialog([System.Runtime.InteropServices.In()] int nLapse, [System.Runtime.InteropServices.In()] bool bEnable = true);
        
        /// <summary>
        /// dblPause is read in the unit given by eUnit, so keeping the number and changing eUnit
        /// changes the pause the server receives.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(356)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetPause([System.Runtime.InteropServices.In()] int nLapse, [System.Runtime.InteropServices.In()] double dblPause, [System.Runtime.InteropServices.In()] BRABETIX.ETUnit eUnit);
        
        /// <summary>
        /// GetContinue has the matching shape, taking nLapse and returning an int.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(357)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetContinue([System.Runtime.InteropServices.In()] int nLapse, [System.Runtime.InteropServices.In()] int nToContinue);
        
        /// <summary>
        /// Input and output triggers share the ETriggerQualifier type but use separate methods and
        /// DispIds, 358 and 359.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(358)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetInputTrigger([System.Runtime.InteropServices.In()] int nLapse, [System.Runtime.InteropServices.In()] BRABETIX.ETriggerQualifier eQualifier);
        
        [System.Runtime.InteropServices.DispIdAttribute(359)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetOutputTrigger([System.Runtime.InteropServices.In()] int nLapse, [System.Runtime.InteropServices.In()] BRABETIX.ETriggerQualifier eQualifier);
        
        /// <summary>
        /// strVal is an input-only BSTR, and Save takes the same shape.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(360)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Load([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string strVal);
        
        [System.Runtime.InteropServices.DispIdAttribute(361)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Save([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string strVal);
        
        [System.Runtime.InteropServices.DispIdAttribute(362)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Reset();
        
        [System.Runtime.InteropServices.DispIdAttribute(363)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Stop();
        
        /// <summary>
        /// Takes only a flag that defaults to true, with no nLapse, so ActivateInputTriggers()
        /// sends true and ActivateInputTriggers(false) sends false.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(364)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void ActivateInputTriggers([System.Runtime.InteropServices.In()] bool bEnable = true);
        
        /// <summary>
        /// Returns an int straight from the server; the declaration does not say whether it is a
        /// new lapse number or a count.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(365)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int AddLapse();
        
        /// <summary>
        /// Declared as a method rather than a property, so callers invoke it with parentheses each
        /// time they need the value.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(366)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int LapseCount();
        
        /// <summary>
        /// Returns an int for one nLapse, the only per-lapse value this interface reads back.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(367)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int GetContinue([System.Runtime.InteropServices.In()] int nLapse);
    }
}
