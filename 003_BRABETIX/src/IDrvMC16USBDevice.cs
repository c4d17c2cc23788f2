/*
 * Declares a COM dual interface for a device object exposed to managed code. Every member is an
 * InternalCall stub, so the runtime forwards each call to the COM object, through its vtable or
 * through IDispatch by the DispId shown. DispIds 0 to 108 cover the general device surface, and
 * the 300 range adds the port, the port choices and the timeout. Strings cross as BSTRs, object
 * references as IDispatch and choice lists as VARIANTs.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace BRABETIX
{
   /// <summary>
   /// QueryInterface uses this GUID when the runtime casts a COM object to this interface, so
   /// changing it makes the cast fail. FDual serves both vtable and late-bound callers, so both the
   /// member order and the DispIds must stay unchanged.
   /// </summary>
   [ComImport, TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), Guid("7D7D809D-6ED6-406A-A025-FD5F87398081")]
   public interface IDrvMC16USBDevice : BRABETIX.IPhysicalDevice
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

      /// <summary>
      /// Sends the class name as a BSTR and returns the new child as an IDispatch reference, which
      /// callers cast to a specific interface.
      /// </summary>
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

      [MethodImpl(MethodImplOptions.InternalCall), DispId(107)]
      void DoCalibration();

      /// <summary>
      /// DispId 0 makes this the default member, so late-bound callers that index the object reach
      /// it. The index goes in as a VARIANT and may hold any type the object accepts.
      /// </summary>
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

      [DispId(300)]
      object MC16UsbPort
      {
         [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(300)]
         [return: MarshalAs(UnmanagedType.IDispatch)]
         get;
         [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(300)]
         [param: In, MarshalAs(UnmanagedType.IDispatch)]
         set;
      }

      [DispId(301)]
      object MC16UsbPort_Choices
      {
         [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(301)]
         [return: MarshalAs(UnmanagedType.Struct)]
         get;
      }

      /// <summary>
      /// Timeout is a read-write int, while its unit comes back separately from the read-only
      /// TimeOut_Unit string.
      /// </summary>
      [DispId(302)]
      int Timeout
      {
         [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(302)]
         get;
         [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(302)]
         [param: In]
         set;
      }

      [DispId(303)]
      string TimeOut_Unit
      {
         [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(303)]
         [return: MarshalAs(UnmanagedType.BStr)]
         get;
      }
   }
}
