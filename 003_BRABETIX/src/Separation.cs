/*
 * Declares a COM dual interface through which a caller sets Source_Image, changes the selection
 * state with ResetSelection, SelectDim and SelectChannel, and then runs Do. Every member is an
 * InternalCall with no managed body. The runtime forwards each call to the wrapped COM object and
 * throws an exception when the call returns a failing HRESULT. Nothing in the declaration enforces
 * an order of calls.
 */
namespace BRABETIX {
    
    
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable | System.Runtime.InteropServices.TypeLibTypeFlags.FDual)]
    [System.Runtime.InteropServices.GuidAttribute("87438C37-6E0E-11D4-920E-00500443E973")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface Separation {
        
        /// <summary>
        /// The getter and setter share dispatch id 300, as a COM property get and put do, and the
        /// string crosses as a BSTR in both directions.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(300)]
        string Source_Image {
            [System.Runtime.InteropServices.DispIdAttribute(300)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(300)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(301)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void ResetSelection();
        
        /// <summary>
        /// Step defaults to 1 at the C# call site, so SelectDim(dim, 0, 10) sends Start 0, End 10
        /// and Step 1.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(302)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SelectDim([System.Runtime.InteropServices.In()] EITCOMDegreeOfFreedom Dim, [System.Runtime.InteropServices.In()] int Start, [System.Runtime.InteropServices.In()] int End, [System.Runtime.InteropServices.In()] int Step = 1);
        
        /// <summary>
        /// SwitchOn defaults to true, so SelectChannel(3) sends true; sending false takes an
        /// explicit argument.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(303)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SelectChannel([System.Runtime.InteropServices.In()] int ChannelNumber, [System.Runtime.InteropServices.In()] bool SwitchOn = true);
        
        [System.Runtime.InteropServices.DispIdAttribute(400)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Do();
    }
}
