/*
 * Declares the COM dual interface for a pinhole object controlled by a microcontroller. Each
 * InternalCall member forwards to the COM object by vtable slot or by DispId. Members up to DispId
 * 108 restate the shared device surface, and the 300 range binds the controller. The 400 range is
 * read-only position data: raw device limits as ints, and scaled limits as doubles, each paired
 * with a unit string. Nothing here can change the limits, so writes must go through the controller
 * or another interface.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace BRABETIX
{
   /// <summary>
   /// The GUID is the identifier used when the object is cast to this interface. The member order
   /// must match the COM vtable exactly, so new members can only go at the end.
   /// </summary>
   [ComImport, TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), Guid("D16AF571-EF6E-11D3-B652-00104B555804")]
   public interface IDrvMC1Pinhole : BRABETIX.IDrvMicroControllerDevice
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
      /// The controller crosses as an IDispatch reference both ways, and the allowed controllers
      /// come back as a VARIANT from DispId 301.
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
      /// The raw limits are ints, with the maximum at DispId 400 ahead of the minimum at 401. This
      /// order is the reverse of the double pair below, so take care when matching DispIds by hand.
      /// </summary>
      [DispId(400)]
      int PositionDevMax
      {
         [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(400)]
         get;
      }

      [DispId(401)]
      int PositionDevMin
      {
         [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(401)]
         get;
      }

      /// <summary>
      /// Each scaled limit is a double followed by a read-only BSTR unit at the next DispId: 402
      /// with 403, and 404 with 405. A value is only meaningful when read together with its unit.
      /// </summary>
      [DispId(402)]
      double PositionMax
      {
         [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(402)]
         get;
      }

      [DispId(403)]
      string PositionMax_Unit
      {
         [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(403)]
         [return: MarshalAs(UnmanagedType.BStr)]
         get;
      }

      [DispId(404)]
      double PositionMin
      {
         [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(404)]
         get;
      }

      [DispId(405)]
      string PositionMin_Unit
      {
         [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(405)]
         [return: MarshalAs(UnmanagedType.BStr)]
         get;
      }
   }
}
