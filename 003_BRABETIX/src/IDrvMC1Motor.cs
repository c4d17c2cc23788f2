/*
 * Declares the COM dual interface for a motor object that hangs under a microcontroller. Calls on
 * each member go straight to the COM object by vtable slot or by DispId. The members up to DispId
 * 108 repeat the shared device surface. The 300 range links the motor to its controller object and
 * the list of allowed controllers. The 400 range holds the motor's own settings: the device type
 * and its choices, the device number, the position limits, a text state and three offset values.
 * Strings cross as BSTRs, controller references as IDispatch and choice lists as VARIANTs.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace BRABETIX
{
   /// <summary>
   /// COM binds vtable calls by slot order, and managed interfaces do not lay out inherited members
   /// in the derived vtable. For this reason the shared members are restated here in the same
   /// order. Reordering, inserting or removing any member shifts every later slot and sends calls
   /// to the wrong method.
   /// </summary>
   [ComImport, TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), Guid("8C7E2501-4302-11D2-A135-00104B5785F5")]
   public interface IDrvMC1Motor : BRABETIX.IDrvMicroControllerDevice
   {
      [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(1)]
      void Beep();

      [DispId(2)]
      string Name
      {
         [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(2)]
         [return: MarshalAs(UnmanagedType.BStr)]
         get;
         [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(2)]
         [param: In, MarshalAs(UnmanagedType.BStr)]
         set;
      }

      [DispId(3)]
      int ID
      {
         [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(3)]
         get;
      }

      [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(100)]
      [return: MarshalAs(UnmanagedType.IDispatch)]
      object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);

      [DispId(101)]
      string Class
      {
         [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(101)]
         [return: MarshalAs(UnmanagedType.BStr)]
         get;
      }

      [DispId(102)]
      int SubNodes
      {
         [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(102)]
         get;
      }

      [DispId(103)]
      int RefCount
      {
         [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(103)]
         get;
      }

      [DispId(104)]
      int State
      {
         [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(104)]
         get;
      }

      [DispId(105)]
      object State_Choices
      {
         [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(105)]
         [return: MarshalAs(UnmanagedType.Struct)]
         get;
      }

      [DispId(106)]
      int Calibrateable
      {
         [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(106)]
         get;
      }

      /// <summary>
      /// DoCalibration is the only member in this interface without the FHidden flag, so type
      /// library browsers list it. The Calibrateable value at DispId 106 is an int, not a bool.
      /// </summary>
      [MethodImpl(MethodImplOptions.InternalCall), DispId(107)]
      void DoCalibration();

      [DispId(0)]
      object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex]
      {
         [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0)]
         [return: MarshalAs(UnmanagedType.IDispatch)]
         get;
      }

      [DispId(108)]
      int TotalSubNodes
      {
         [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(108)]
         get;
      }

      /// <summary>
      /// The controller is read and written as an IDispatch reference. MicroController_Choices at
      /// DispId 301 is its read-only companion, returned as a VARIANT whose runtime type callers
      /// must check.
      /// </summary>
      [DispId(300)]
      object MicroController
      {
         [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(300)]
         [return: MarshalAs(UnmanagedType.IDispatch)]
         get;
         [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(300)]
         [param: In, MarshalAs(UnmanagedType.IDispatch)]
         set;
      }

      [DispId(301)]
      object MicroController_Choices
      {
         [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(301)]
         [return: MarshalAs(UnmanagedType.Struct)]
         get;
      }

      /// <summary>
      /// DeviceType is read-write and DeviceType_Choices at DispId 401 returns its options as a
      /// VARIANT. DeviceNumber, PositionMin and PositionMax have no setters, so callers can only
      /// read them through this interface.
      /// </summary>
      [DispId(400)]
      int DeviceType
      {
         [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(400)]
         get;
         [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(400)]
         [param: In]
         set;
      }

      [DispId(401)]
      object DeviceType_Choices
      {
         [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(401)]
         [return: MarshalAs(UnmanagedType.Struct)]
         get;
      }

      [DispId(402)]
      int DeviceNumber
      {
         [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(402)]
         get;
      }

      [DispId(403)]
      int PositionMin
      {
         [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(403)]
         get;
      }

      [DispId(404)]
      int PositionMax
      {
         [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(404)]
         get;
      }

      /// <summary>
      /// Returns the motor state as a BSTR, which is separate from the integer State at DispId 104.
      /// </summary>
      [DispId(405)]
      string MotorState
      {
         [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(405)]
         [return: MarshalAs(UnmanagedType.BStr)]
         get;
      }

      /// <summary>
      /// The three offsets are independent read-write ints on consecutive DispIds 406, 407 and 408.
      /// Each one is a separate COM call, so setting all three takes three round trips.
      /// </summary>
      [DispId(406)]
      int UVLensOffsetPos0
      {
         [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(406)]
         get;
         [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(406)]
         [param: In]
         set;
      }

      [DispId(407)]
      int UVLensOffsetPos1
      {
         [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(407)]
         get;
         [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(407)]
         [param: In]
         set;
      }

      [DispId(408)]
      int UVLensOffsetPos2
      {
         [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(408)]
         get;
         [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(408)]
         [param: In]
         set;
      }
   }
}
