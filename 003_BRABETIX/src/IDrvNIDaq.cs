/*
 * Binds the NIDaq driver object to .NET as a hidden dual COM interface derived from
 * IDrvMA4ControllerV1Device. Its own members, at dispatch ids 300 to 403, attach a controller
 * object and get or set four text settings, which cross the COM boundary as BSTR strings.
 */
using System;
using System.Runtime.InteropServices;

namespace BRABETIX
{
	[ComImport]
	[Guid("3B5CE0E7-436E-4064-8015-D3F54B194D3A")]
	[TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
	public interface IDrvNIDaq : IDrvMA4ControllerV1Device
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

		/// <summary>
		/// The controller is passed both ways as an IDispatch pointer, so any object assigned here
		/// must be exposable to COM through IDispatch.
		/// </summary>
		object Controller { [DispId(300)] [return: MarshalAs(UnmanagedType.IDispatch)] get; [DispId(300)] [param: In] [param: MarshalAs(UnmanagedType.IDispatch)] set; }

		object Controller_Choices { [DispId(301)] [return: MarshalAs(UnmanagedType.Struct)] get; }

		string Vendor { [DispId(400)] get; [DispId(400)] set; }

		string Product { [DispId(401)] get; [DispId(401)] set; }

		string ExtClkTermName { [DispId(402)] get; [DispId(402)] set; }

		string DigStartTermName { [DispId(403)] get; [DispId(403)] set; }
	}
}
