/*
 * Declares a hidden dual COM interface, bound by the GUID below, for a crystal device object that
 * derives from ILogicalDevice. It covers identity and node members (name, ID, class, sub-node
 * counts, reference count, state), a VARIANT-indexed default member, and a settable physical
 * device. It also holds per-channel calibration frequency and power setters and getters. As in the
 * other interop interfaces, calls are forwarded by runtime stubs in declaration order.
 */
namespace BRABETIX
{
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

	/// <summary>
	/// FHidden on the type keeps type-library browsers from listing the interface itself; it can
	/// still be called through.
	/// </summary>
	[ComImport]
	[TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
	[Guid("37FB6C09-FC9C-49E4-B38A-55E938B2A185")]
	public interface IAOTFCrystal : ILogicalDevice
	{
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		[DispId(1)]
		void Beep();

		/// <summary>
		/// Name is a settable BSTR property whose get and put share DispId 2; the setter's string
		/// is converted to a BSTR on the way in.
		/// </summary>
		[DispId(2)]
		string Name
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[TypeLibFunc(TypeLibFuncFlags.FHidden)]
			[DispId(2)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[TypeLibFunc(TypeLibFuncFlags.FHidden)]
			[DispId(2)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(3)]
		int ID
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(3)]
			[TypeLibFunc(TypeLibFuncFlags.FHidden)]
			get;
		}

		/// <summary>
		/// Add takes a class name as a BSTR and returns an IDispatch pointer typed as object, so
		/// callers must cast it or call it late-bound.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		[DispId(100)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		object Add([In][MarshalAs(UnmanagedType.BStr)] string sClass);

		[DispId(101)]
		string Class
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(101)]
			[TypeLibFunc(TypeLibFuncFlags.FHidden)]
			get;
		}

		[DispId(102)]
		int SubNodes
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(102)]
			[TypeLibFunc(TypeLibFuncFlags.FHidden)]
			get;
		}

		[DispId(103)]
		int RefCount
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(103)]
			[TypeLibFunc(TypeLibFuncFlags.FHidden)]
			get;
		}

		[DispId(104)]
		int State
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[TypeLibFunc(TypeLibFuncFlags.FHidden)]
			[DispId(104)]
			get;
		}

		/// <summary>
		/// The _Choices properties return a VARIANT surfaced as object, so what it holds is only
		/// known at run time.
		/// </summary>
		[DispId(105)]
		object State_Choices
		{
			[return: MarshalAs(UnmanagedType.Struct)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(105)]
			[TypeLibFunc(TypeLibFuncFlags.FHidden)]
			get;
		}

		[DispId(106)]
		int Calibrateable
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[TypeLibFunc(TypeLibFuncFlags.FHidden)]
			[DispId(106)]
			get;
		}

		/// <summary>
		/// DoCalibration is the only member here not marked hidden, so it is the one that
		/// type-library browsers list.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(107)]
		void DoCalibration();

		/// <summary>
		/// DispId 0 makes this indexer the COM default member, so late-bound callers reach it
		/// without naming it; the index is passed as a VARIANT and the result is returned as
		/// IDispatch.
		/// </summary>
		[DispId(0)]
		object this[[In][MarshalAs(UnmanagedType.Struct)] object vIndex]
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			[TypeLibFunc(TypeLibFuncFlags.FHidden)]
			[DispId(0)]
			get;
		}

		[DispId(108)]
		int TotalSubNodes
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(108)]
			[TypeLibFunc(TypeLibFuncFlags.FHidden)]
			get;
		}

		[DispId(200)]
		object PhysicalDevice
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[TypeLibFunc(TypeLibFuncFlags.FHidden)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			[DispId(200)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[TypeLibFunc(TypeLibFuncFlags.FHidden)]
			[DispId(200)]
			[param: In]
			[param: MarshalAs(UnmanagedType.IDispatch)]
			set;
		}

		[DispId(201)]
		object PhysicalDevice_Choices
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(201)]
			[TypeLibFunc(TypeLibFuncFlags.FHidden)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
		}

		/// <summary>
		/// Calibration values are keyed by an integer channel. The setters take the value directly,
		/// and the getters return it through out parameters that the native side fills.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(300)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		void SetCalFreq(int Channel, double freq);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(301)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		void GetCalFreq(int Channel, out double pfreq);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(302)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		void SetCalPower(int Channel, int power);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(303)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		void GetCalPower(int Channel, out int ppower);
	}
}
