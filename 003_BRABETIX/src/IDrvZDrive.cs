/*
 * Declares IDrvZDrive, a dual COM interface deriving from IPhysicalDevice. Through
 * runtime-forwarded calls it gives managed code access to a COM object's node members and to a
 * settable Type value with its choices. It shares the member list and DispIds 1 to 3 and 100 to
 * 0x6c with IDrvV24Device. In the 300 range, however, it declares Type and Type_Choices instead of
 * the port and timeout members.
 */
namespace BRABETIX
{
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	/// <summary>
	/// This Guid differs from both V24 interfaces, so a cast to this type queries the COM object
	/// for its own interface.
	/// </summary>
	[TypeLibType((short) 4176), Guid("BF998491-FC8B-11D1-9735-006008657DC4"), ComImport]
	public interface IDrvZDrive : IPhysicalDevice
	{
		/// <summary>
		/// As in the other interfaces, declaration order fixes the vtable slots. Moving a member
		/// changes which COM method an early-bound call reaches.
		/// </summary>
		[TypeLibFunc((short) 0x40), DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void Beep();

		[DispId(2)]
		string Name { [TypeLibFunc((short) 0x40), DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40)] set; }
		[DispId(3)]
		int ID { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40), DispId(3)] get; }
		[return: MarshalAs(UnmanagedType.IDispatch)]
		[TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(100)]
		object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);
		[DispId(0x65)]
		string Class { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40), DispId(0x65)] get; }
		[DispId(0x66)]
		int SubNodes { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40), DispId(0x66)] get; }
		[DispId(0x67)]
		int RefCount { [DispId(0x67), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
		[DispId(0x68)]
		int State { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40), DispId(0x68)] get; }
		[DispId(0x69)]
		object State_Choices { [DispId(0x69), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Struct)] get; }
		[DispId(0x6a)]
		int Calibrateable { [TypeLibFunc((short) 0x40), DispId(0x6a), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6b)]
		void DoCalibration();
		/// <summary>
		/// DispId 0 marks this indexer as the default member. vIndex travels as a VARIANT and the
		/// result comes back as an IDispatch reference.
		/// </summary>
		[DispId(0)]
		object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex] { [DispId(0), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
		[DispId(0x6c)]
		int TotalSubNodes { [TypeLibFunc((short) 0x40), DispId(0x6c), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
		/// <summary>
		/// Type is an int read and written by value. DispId 300 is the same id that IDrvV24Device
		/// gives ComPort, which does not clash because a DispId only needs to be unique within one
		/// dispatch interface.
		/// </summary>
		[DispId(300)]
		int Type { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(300), TypeLibFunc((short) 0x40)] get; [param: In] [TypeLibFunc((short) 0x40), DispId(300), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
		/// <summary>
		/// Type_Choices is read-only and comes back as a VARIANT, so the shape of its contents is
		/// not fixed by this declaration.
		/// </summary>
		[DispId(0x12d)]
		object Type_Choices { [DispId(0x12d), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Struct)] get; }
	}
}
