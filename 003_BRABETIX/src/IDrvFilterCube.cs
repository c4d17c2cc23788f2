/*
 * Declares a dual COM interface through which managed code drives an object that lives outside
 * .NET. Calls go either through the object's vtable or through IDispatch by DispId, and no logic
 * lives here. The first block of members (DispIds 1–3 and 100–108) carries the same names and
 * DispIds as the two frame-grabber interfaces in this document. The members from DispId 300 on are
 * read-only properties of this interface alone. Add and the indexer hand back IDispatch objects,
 * which callers must cast or bind late.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BRABETIX
{
	/// <summary>
	/// The Guid is the IID the runtime asks the COM object for, so changing it makes casts to this
	/// interface fail. Because the interface is dual, early-bound calls use vtable slots in
	/// declaration order. Reordering, inserting or removing members shifts every later slot and
	/// calls the wrong native method.
	/// </summary>
	[ComImport, Guid("620F5C26-B2A9-4635-9A0A-BCD08B29F5F9"), InterfaceType(ComInterfaceType.InterfaceIsDual), TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
	public interface IDrvFilterCube : IPhysicalDevice
	{
		/// <summary>
		/// InternalCall with MethodCodeType.Runtime means there is no managed body: the runtime's
		/// COM stub makes the call. TypeLibFunc 0x40 is TypeLibFuncFlags.FHidden, which only hides
		/// the member in type-library browsers. The same pattern repeats on the members below.
		/// </summary>
		[DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), TypeLibFunc((short) 0x40)]
		void Beep();
		[DispId(2)]
		string Name
		{
			// The getter's BSTR is converted to a managed string. The setter sends the value as an
			// [In] BSTR, so nothing is marshaled back to the caller.
			[return: MarshalAs(UnmanagedType.BStr)]
			[DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), TypeLibFunc((short) 0x40)]
			get;
			[DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), TypeLibFunc((short) 0x40)]
			[param: In, MarshalAs(UnmanagedType.BStr)]
			set;
		}
		[DispId(3)]
		int ID
		{
			[DispId(3), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), TypeLibFunc((short) 0x40)]
			get;
		}
		/// <summary>
		/// sClass goes out as a BSTR. The result is marshaled as IDispatch, so the caller gets a
		/// late-bound object to cast or use via dynamic.
		/// </summary>
		[DispId(100), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), TypeLibFunc((short) 0x40)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);
		[DispId(0x65)]
		string Class
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			[DispId(0x65), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), TypeLibFunc((short) 0x40)]
			get;
		}
		[DispId(0x66)]
		int SubNodes
		{
			[DispId(0x66), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), TypeLibFunc((short) 0x40)]
			get;
		}
		[DispId(0x67)]
		int RefCount
		{
			[DispId(0x67), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), TypeLibFunc((short) 0x40)]
			get;
		}
		[DispId(0x68)]
		int State
		{
			[DispId(0x68), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), TypeLibFunc((short) 0x40)]
			get;
		}
		/// <summary>
		/// Marshaled as a VARIANT, so the managed type of the returned object depends on what the
		/// COM side stores in it.
		/// </summary>
		[DispId(0x69)]
		object State_Choices
		{
			[return: MarshalAs(UnmanagedType.Struct)]
			[DispId(0x69), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), TypeLibFunc((short) 0x40)]
			get;
		}
		[DispId(0x6a)]
		int Calibrateable
		{
			[DispId(0x6a), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), TypeLibFunc((short) 0x40)]
			get;
		}
		/// <summary>
		/// Unlike the other members, this one carries no TypeLibFunc flag, so it is not marked
		/// hidden in the type library.
		/// </summary>
		[DispId(0x6b), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void DoCalibration();
		/// <summary>
		/// DispId 0 makes this the default member. The index is passed as a VARIANT whose type
		/// follows the runtime type of the boxed argument, and the result comes back as IDispatch.
		/// </summary>
		[DispId(0)]
		object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex]
		{
			[return: MarshalAs(UnmanagedType.IDispatch)]
			[DispId(0), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), TypeLibFunc((short) 0x40)]
			get;
		}
		[DispId(0x6c)]
		int TotalSubNodes
		{
			[DispId(0x6c), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), TypeLibFunc((short) 0x40)]
			get;
		}
		/// <summary>
		/// Starts the block specific to this interface (DispIds 300–309, i.e. 0x12c–0x135), all
		/// read-only.
		/// </summary>
		[DispId(300)]
		string AlrinorName
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			[DispId(300), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), TypeLibFunc((short) 0x40)]
			get;
		}
		[DispId(0x12d)]
		string AliasName
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			[DispId(0x12d), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), TypeLibFunc((short) 0x40)]
			get;
		}
		[DispId(0x12e)]
		string OrderNumber
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			[DispId(0x12e), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), TypeLibFunc((short) 0x40)]
			get;
		}
		[DispId(0x12f)]
		string DazzleProtection
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			[DispId(0x12f), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), TypeLibFunc((short) 0x40)]
			get;
		}
		[DispId(0x130)]
		string RangeOfExcitation
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			[DispId(0x130), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), TypeLibFunc((short) 0x40)]
			get;
		}
		/// <summary>
		/// Attribute order within the brackets has no effect, so this getter marshals the same as
		/// the ones above.
		/// </summary>
		[DispId(0x131)]
		string ExcitationFilters
		{
			[DispId(0x131), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), TypeLibFunc((short) 0x40)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}
		[DispId(0x132)]
		string DichromaticMirror
		{
			[DispId(0x132), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), TypeLibFunc((short) 0x40)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}
		[DispId(0x133)]
		string SuppressionFilter
		{
			[DispId(0x133), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), TypeLibFunc((short) 0x40)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}
		/// <summary>
		/// Returned as an int, while the paired GroupName_Choices at the next DispId comes back as
		/// a VARIANT.
		/// </summary>
		[DispId(0x134)]
		int GroupName
		{
			[DispId(0x134), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), TypeLibFunc((short) 0x40)]
			get;
		}
		[DispId(0x135)]
		object GroupName_Choices
		{
			[DispId(0x135), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), TypeLibFunc((short) 0x40)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
		}
	}
}
