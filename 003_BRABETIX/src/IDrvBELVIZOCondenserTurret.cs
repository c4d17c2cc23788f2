/*
 * Declares a hidden dual COM interface through which .NET code calls a condenser turret device
 * object; the runtime binds it to the interface whose IID is in the Guid attribute. With no
 * InterfaceType attribute the interface is treated as dual, so the order in which members are
 * declared fixes their vtable slots and must stay as it is.
 */
using System;
using System.Runtime.InteropServices;

namespace BRABETIX
{
	[ComImport]
	[Guid("FFC3D3D1-099A-4193-8C14-A33815192A42")]
	[TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
	public interface IDrvBELVIZOCondenserTurret : IDrvBELVIZODevice
	{
		[DispId(1)]
		void Beep();

		string Name { [DispId(2)] get; [DispId(2)] set; }

		int ID { [DispId(3)] get; }

		[DispId(100)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		object Add([In] [MarshalAs(UnmanagedType.BStr)] string sClass);

		string Class { [DispId(101)] get; }

		int SubNodes { [DispId(102)] get; }

		int RefCount { [DispId(103)] get; }

		int State { [DispId(104)] get; }

		object State_Choices { [DispId(105)] [return: MarshalAs(UnmanagedType.Struct)] get; }

		int Calibrateable { [DispId(106)] get; }

		[DispId(107)]
		void DoCalibration();

		/// <summary>
		/// Dispatch id 0 makes this indexer the default member; the index goes in as a VARIANT and
		/// the item comes back as an IDispatch object.
		/// </summary>
		object this[[In] [MarshalAs(UnmanagedType.Struct)] object vIndex] { [DispId(0)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }

		int TotalSubNodes { [DispId(108)] get; }

		object Microscope { [DispId(300)] [return: MarshalAs(UnmanagedType.IDispatch)] get; [DispId(300)] [param: In] [param: MarshalAs(UnmanagedType.IDispatch)] set; }

		object Microscope_Choices { [DispId(301)] [return: MarshalAs(UnmanagedType.Struct)] get; }

		string DeviceType { [DispId(302)] [return: MarshalAs(UnmanagedType.BStr)] get; }

		int ControlMode { [DispId(400)] get; }

		object ControlMode_Choices { [DispId(401)] [return: MarshalAs(UnmanagedType.Struct)] get; }

		int SlotCount { [DispId(402)] get; [DispId(402)] set; }
	}
}
