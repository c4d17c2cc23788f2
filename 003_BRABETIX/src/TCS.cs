/*
 * Declares two COM interop interfaces through which managed code drives laser device objects that
 * live outside .NET. Both interfaces extend IDrvV24Device, carry the same members with the same
 * dispatch IDs, and differ only in name and interface GUID. Each call on a reference typed as one
 * of them goes to the COM object, either through its vtable or late through IDispatch. Strings
 * cross as BSTRs, object results as IDispatch pointers, and the choice lists as VARIANTs. Nothing
 * here holds state; every value lives in the COM object behind the reference.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BRABETIX {

	/// <summary>
	/// The GUID is the interface ID requested when a COM object is cast to this type; if the object
	/// does not answer QueryInterface for it, the cast throws InvalidCastException. FDual with
	/// FDispatchable lets callers bind early through the vtable or late through IDispatch, so both
	/// the member order and the DispIds below must match what the COM object exposes.
	/// </summary>
	[ComImport(), Guid("541162D9-F80D-40D8-AB3A-541160182F4D"), TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
	public interface IDrvLaserChamaleon : IDrvV24Device {
		/// <summary>
		/// Members are redeclared here rather than left to IDrvV24Device because .NET COM interop
		/// lays out an interface's vtable only from the members it declares itself. Reordering,
		/// adding or removing one shifts every later slot and calls the wrong method.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(1)]
		void Beep();
		/// <summary>
		/// Name is read and written as a BSTR, so each get converts the native string into a new
		/// managed string.
		/// </summary>
		[DispId(2)]
		string Name {
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(2)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(2)]
			[param: In, MarshalAs(UnmanagedType.BStr)]
			set;
		}
		[DispId(3)]
		int ID {
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(3)]
			get;
		}
		/// <summary>
		/// Add sends a class name as a BSTR and receives an IDispatch pointer surfaced as object;
		/// callers must cast it or use late binding to reach its members.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(100)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);
		[DispId(101)]
		string Class {
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(101)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}
		[DispId(102)]
		int SubNodes {
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(102)]
			get;
		}
		[DispId(103)]
		int RefCount {
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(103)]
			get;
		}
		[DispId(104)]
		int State {
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(104)]
			get;
		}
		/// <summary>
		/// MarshalAs Struct on an object return means a VARIANT; whatever variant type the object
		/// fills in arrives as the matching managed type, so callers must check the runtime type
		/// before using it.
		/// </summary>
		[DispId(105)]
		object State_Choices {
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(105)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
		}
		[DispId(106)]
		int Calibrateable {
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(106)]
			get;
		}
		/// <summary>
		/// DoCalibration is the only member in each interface without the FHidden flag, so it alone
		/// shows in type library browsers; the flag changes metadata only, not how the call runs.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(107)]
		void DoCalibration();
		/// <summary>
		/// DispId 0 is the default member, so late-bound callers reach this indexer by applying an
		/// index straight to the object. The index travels as a VARIANT, so any type the object
		/// accepts can be passed.
		/// </summary>
		[DispId(0)]
		object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex] {
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			get;
		}
		[DispId(108)]
		int TotalSubNodes {
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(108)]
			get;
		}
		/// <summary>
		/// ComPort gets and sets an IDispatch pointer, not a number or name; setting it hands a COM
		/// object reference to the driver.
		/// </summary>
		[DispId(300)]
		object ComPort {
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(300)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(300)]
			[param: In, MarshalAs(UnmanagedType.IDispatch)]
			set;
		}
		[DispId(301)]
		object ComPort_Choices {
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(301)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
		}
		/// <summary>
		/// Timeout is a plain int passed by value; its unit is only available as text from
		/// TimeOut_Unit, so callers cannot assume one.
		/// </summary>
		[DispId(302)]
		int Timeout {
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(302)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(302)]
			[param: In]
			set;
		}
		[DispId(303)]
		string TimeOut_Unit {
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(303)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}
		[DispId(400)]
		string LaserName {
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(400)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(400)]
			[param: In, MarshalAs(UnmanagedType.BStr)]
			set;
		}
		/// <summary>
		/// WavelengthMin and WavelengthMax are set by separate calls and nothing in this
		/// declaration relates them, so any check between the two is up to the COM object.
		/// </summary>
		[DispId(401)]
		int WavelengthMin {
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(401)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(401)]
			[param: In]
			set;
		}
		[DispId(402)]
		int WavelengthMax {
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(402)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(402)]
			[param: In]
			set;
		}
		/// <summary>
		/// PollFrequency, like Timeout, pairs an int with a separate read-only unit string.
		/// </summary>
		[DispId(403)]
		int PollFrequency {
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(403)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(403)]
			[param: In]
			set;
		}
		[DispId(404)]
		string PollFrequency_Unit {
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(404)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}
		/// <summary>
		/// AutoWait is an int whose permitted values, if any, come from AutoWait_Choices as a
		/// VARIANT.
		/// </summary>
		[DispId(405)]
		int AutoWait {
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(405)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(405)]
			[param: In]
			set;
		}
		[DispId(406)]
		object AutoWait_Choices {
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(406)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
		}
	}

	/// <summary>
	/// Carries the same members and DispIds as the interface above under its own GUID. With no
	/// shared declaration, a change to one must be copied to the other by hand to keep them alike,
	/// and a reference cast to one can be cast to the other only if the object answers both
	/// interface IDs.
	/// </summary>
	[ComImport(), Guid("87F6FA81-438E-485D-9742-B8A23AECA6EE"), TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
	public interface IDrvLaserMaiTai : IDrvV24Device {
		/// <summary>
		/// Slot order follows the first interface exactly; it must also match this object's own
		/// vtable, since the two are bound separately.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(1)]
		void Beep();
		[DispId(2)]
		string Name {
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(2)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(2)]
			[param: In, MarshalAs(UnmanagedType.BStr)]
			set;
		}
		[DispId(3)]
		int ID {
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(3)]
			get;
		}
		/// <summary>
		/// Add returns an IDispatch pointer as object, as in the first interface.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(100)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);
		[DispId(101)]
		string Class {
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(101)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}
		[DispId(102)]
		int SubNodes {
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(102)]
			get;
		}
		[DispId(103)]
		int RefCount {
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(103)]
			get;
		}
		[DispId(104)]
		int State {
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(104)]
			get;
		}
		[DispId(105)]
		object State_Choices {
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(105)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
		}
		[DispId(106)]
		int Calibrateable {
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(106)]
			get;
		}
		[MethodImpl(MethodImplOptions.InternalCall), DispId(107)]
		void DoCalibration();
		/// <summary>
		/// The default-member indexer again uses DispId 0 and a VARIANT index.
		/// </summary>
		[DispId(0)]
		object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex] {
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			get;
		}
		[DispId(108)]
		int TotalSubNodes {
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(108)]
			get;
		}
		/// <summary>
		/// ComPort exchanges an IDispatch reference rather than a port number.
		/// </summary>
		[DispId(300)]
		object ComPort {
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(300)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(300)]
			[param: In, MarshalAs(UnmanagedType.IDispatch)]
			set;
		}
		[DispId(301)]
		object ComPort_Choices {
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(301)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
		}
		[DispId(302)]
		int Timeout {
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(302)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(302)]
			[param: In]
			set;
		}
		[DispId(303)]
		string TimeOut_Unit {
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(303)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}
		/// <summary>
		/// LaserName is a read-write BSTR, kept apart from Name at DispId 2.
		/// </summary>
		[DispId(400)]
		string LaserName {
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(400)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(400)]
			[param: In, MarshalAs(UnmanagedType.BStr)]
			set;
		}
		[DispId(401)]
		int WavelengthMin {
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(401)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(401)]
			[param: In]
			set;
		}
		[DispId(402)]
		int WavelengthMax {
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(402)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(402)]
			[param: In]
			set;
		}
		[DispId(403)]
		int PollFrequency {
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(403)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(403)]
			[param: In]
			set;
		}
		[DispId(404)]
		string PollFrequency_Unit {
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(404)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}
		[DispId(405)]
		int AutoWait {
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(405)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(405)]
			[param: In]
			set;
		}
		/// <summary>
		/// AutoWait_Choices returns a VARIANT whose runtime type callers must check before use.
		/// </summary>
		[DispId(406)]
		object AutoWait_Choices {
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(406)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
		}
	}

}
