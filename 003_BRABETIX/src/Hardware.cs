/*
 * Declares the managed view of a dual COM interface, identified by the GUID below, for a hardware
 * object. Its members set and read pinhole, scan phase, detector gain, offset and preamp mode,
 * filter wheels, Z positions, shutters, laser-line intensity and lookup tables. Further getters
 * hand out other COM objects for the microscope, spectrophotometer, laser, panel box, Aobs and
 * PFN. No managed code runs here: each member is a runtime-generated stub that forwards to the
 * native object. The declaration order fixes the vtable slots, and the DispId values fix the
 * late-bound calls.
 */
namespace BRABETIX
{
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

	/// <summary>
	/// ComImport tells the runtime that a native COM object, reached through the interface GUID,
	/// implements this type. FDual and FDispatchable mean members can be called through vtable
	/// slots or late-bound through IDispatch by their DispId. On the vtable path, declaration order
	/// is slot order, so inserting, removing or reordering members sends calls to the wrong native
	/// entry.
	/// </summary>
	[ComImport]
	[Guid("A0B1FAA1-7586-11D2-BB7B-00104B43E7C1")]
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
	public interface Hardware : IModel
	{
		/// <summary>
		/// InternalCall with MethodCodeType.Runtime means there is no managed body; the runtime
		/// builds the stub that marshals the arguments and forwards the call. PreserveSig is not
		/// set, so a failing HRESULT from the native side is thrown as an exception rather than
		/// returned.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(200)]
		void SetPinholeMicrons([In] double Value);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(201)]
		void SetPhase([In] double Value);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(202)]
		void SetDetectorGain([In] EChannel Channel, [In] double Value);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(203)]
		void ActivateDetectionUnit([In] EChannel Channel);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(204)]
		void DeactivateDetectionUnit([In] EChannel Channel);

		/// <summary>
		/// This getter returns another COM object, marshalled as an interface pointer and wrapped
		/// by the runtime, so the caller works with the live native object through its own
		/// interface.
		/// </summary>
		[DispId(205)]
		Microscope Microscope
		{
			[return: MarshalAs(UnmanagedType.Interface)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(205)]
			get;
		}

		[DispId(206)]
		Spectrophotometer Spectrophotometer
		{
			[return: MarshalAs(UnmanagedType.Interface)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(206)]
			get;
		}

		[DispId(207)]
		Laser Laser
		{
			[return: MarshalAs(UnmanagedType.Interface)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(207)]
			get;
		}

		[DispId(208)]
		Panelbox Panelbox
		{
			[return: MarshalAs(UnmanagedType.Interface)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(208)]
			get;
		}

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(209)]
		void SetPinholeAiryDisc([In] double fAiryDisc);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(210)]
		void SetScanFieldRotation([In] double Angle);

		/// <summary>
		/// Only a getter is declared, so this value cannot be assigned through this interface.
		/// </summary>
		[DispId(211)]
		double ScanFieldRotationMin
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(211)]
			get;
		}

		[DispId(212)]
		double ScanFieldRotationMax
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(212)]
			get;
		}

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(213)]
		double GetDetectorGain([In] EChannel Channel);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(214)]
		double GetPhase();

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(215)]
		double GetPinholeMicrons();

		/// <summary>
		/// A filter wheel is chosen by enum and a filter by integer index. GetFilter hands the
		/// index back through its out parameter, while the name variants carry the filter as a
		/// BSTR.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(216)]
		void SetFilter([In] EFilterWheel FilterWheel, [In] int nFilterIndex);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(217)]
		void SetFilterName([In] EFilterWheel FilterWheel, [In][MarshalAs(UnmanagedType.BStr)] string FilterName);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(218)]
		void GetFilter([In] EFilterWheel FilterWheel, out int nFilterIndex);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(219)]
		void GetFilterName([In] EFilterWheel FilterWheel, [MarshalAs(UnmanagedType.BStr)] out string FilterName);

		/// <summary>
		/// Settable properties put one DispId on the property and on both accessors; late-bound
		/// callers tell get from set by the property-get or property-put dispatch flag, and the
		/// setter's value travels in only.
		/// </summary>
		[DispId(220)]
		double ZPosZGalvo
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(220)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(220)]
			[param: In]
			set;
		}

		[DispId(221)]
		double ZPosZDrive
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(221)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(221)]
			[param: In]
			set;
		}

		[DispId(222)]
		bool VisibleShutter
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(222)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(222)]
			[param: In]
			set;
		}

		[DispId(223)]
		bool UVShutter
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(223)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(223)]
			[param: In]
			set;
		}

		[DispId(224)]
		bool MPShutter
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(224)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(224)]
			[param: In]
			set;
		}

		/// <summary>
		/// Intensity is addressed by an EAotfQualifier plus an integer line number, and
		/// GetLaserLineIntensity takes the same pair to return a double.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(225)]
		void SetLaserLineIntensity([In] EAotfQualifier eQualifier, [In] int LaserLine, [In] double Intensity);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(226)]
		double GetLaserLineIntensity([In] EAotfQualifier eQualifier, [In] int LaserLine);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(227)]
		void SetLUT([In] EChannel EChannel, [In][MarshalAs(UnmanagedType.BStr)] string LUTName);

		/// <summary>
		/// This parameter has no [In] attribute, but a by-value int is copied in regardless, so it
		/// marshals the same way as the [In]-marked setters.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(228)]
		void SetPinholeDev(int Value);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(229)]
		int GetPinholeDev();

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(230)]
		void SetDetectorOffset([In] EChannel Channel, [In] double Value);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(231)]
		double GetDetectorOffset([In] EChannel Channel);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(232)]
		void SetDetUnitPreampMode([In] EChannel Channel, [In] EPreampMode EPreampMode);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(233)]
		EPreampMode GetDetUnitPreampMode([In] EChannel Channel);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(234)]
		void AutoCalibrateDetectionUnit([In] EChannel Channel);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(235)]
		double GetFilterSpectrum([In] EFilterWheel FilterWheel);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(236)]
		void SetFilterSpectrum([In] EFilterWheel FilterWheel, [In] double Degrees);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(237)]
		double GetFilterSpectrumMin([In] EFilterWheel FilterWheel);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(238)]
		double GetFilterSpectrumMax([In] EFilterWheel FilterWheel);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(239)]
		void SetRefCorrection([In] EChannel Channel, [In] bool Val);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(240)]
		bool GetRefCorrection([In] EChannel Channel);

		[DispId(241)]
		Aobs Aobs
		{
			[return: MarshalAs(UnmanagedType.Interface)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(241)]
			get;
		}

		[DispId(242)]
		ESystemType SystemType
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(242)]
			get;
		}

		/// <summary>
		/// FHidden only hides the member from type-library browsers; managed code can still call it
		/// like any other member.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		[DispId(243)]
		void EnableXBlanking([In] bool Val);

		[DispId(244)]
		PFN PFN
		{
			[return: MarshalAs(UnmanagedType.Interface)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(244)]
			get;
		}

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(245)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		void EnableBeamParking();

		/// <summary>
		/// With no MarshalAs, a bool in a COM interface method marshals as VARIANT_BOOL, the same
		/// as the [In] bool parameters elsewhere in this interface.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		[DispId(246)]
		void EnableDevicePolling(bool Enable);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(247)]
		void SetPhaseY([In] double Value);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(248)]
		double GetPhaseY();

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(249)]
		void SetAllDetUnitsPreampMode([In] bool bEnable);

		/// <summary>
		/// Command goes out as a BSTR, and Response comes back as a BSTR out parameter that the
		/// marshaler converts to a managed string and frees.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(250)]
		void SendCmdDirect([In][MarshalAs(UnmanagedType.BStr)] string Command, [MarshalAs(UnmanagedType.BStr)] out string Response);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(251)]
		void SetTriggerIn([In] ETriggerQualifier Channel, [In] bool bState);

		/// <summary>
		/// Unlike SetAllDetUnitsPreampMode, which takes a bool, this member takes an EPreampMode
		/// value under its own DispId, so the two are separate native entries.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(252)]
		void SetAllDetectUnitsPreampMode([In] EPreampMode EPreampMode);
	}
}
