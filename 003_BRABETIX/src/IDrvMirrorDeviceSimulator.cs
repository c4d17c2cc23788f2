/*
 * Exposes a mirror device simulator object to .NET as a hidden dual COM interface derived from
 * IPhysicalDevice. Its dispatch ids 1 to 108 match those of the other two interfaces here, and the
 * ids from 300 up carry the simulator's device number, position and logical channel.
 */
using System;
using System.Runtime.InteropServices;

namespace BRABETIX
{
	[ComImport]
	[Guid("C9F39AB3-04ED-11D2-9737-006008657DC4")]
	[TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
	public interface IDrvMirrorDeviceSimulator : IPhysicalDevice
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

		object this[[In] [MarshalAs(UnmanagedType.Struct)] object vIndex] { [DispId(0)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }

		int TotalSubNodes { [DispId(108)] get; }

		int DeviceNumber { [DispId(300)] get; [DispId(300)] set; }

		int Position { [DispId(301)] get; }

		int LogicalChannel { [DispId(302)] get; [DispId(302)] set; }

		/// <summary>
		/// Marshalled as a VARIANT, so the .NET caller gets a plain object and must check its
		/// runtime type before using it.
		/// </summary>
		object LogicalChannel_Choices { [DispId(303)] [return: MarshalAs(UnmanagedType.Struct)] get; }
	}
}
