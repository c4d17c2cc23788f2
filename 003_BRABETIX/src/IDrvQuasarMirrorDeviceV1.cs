/*
 * Describes to the .NET runtime a COM interface, known by its GUID, through which managed code
 * drives an object with left and right motors. Through it a caller reads and sets positions, motor
 * function codes, channel and flash ID, runs homing and calibration, and reaches child objects by
 * index or by Add. No member has a body: each call is passed by the runtime to the COM object
 * behind the reference. Every member carries a dispatch ID, and a read-write property uses the
 * same ID for its getter and setter. Several settable properties have a partner whose name ends in
 * _Choices and which returns a VARIANT.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace BRABETIX
{
   /// <summary>
   /// ComImport with this Guid makes a cast of a COM object to this interface ask that object for
   /// this interface ID, so a changed GUID shows up as an InvalidCastException at run time. For a
   /// ComImport interface the order of declaration sets the vtable slots, so members must not be
   /// reordered, inserted or removed.
   /// </summary>
   [ComImport]
   [Guid("A3FB8F67-F905-415B-8E6C-9710E4ED917E")]
   [TypeLibType((short) 4176)]
   public interface IDrvQuasarMirrorDeviceV1 : IDrvQuasarControllerV1Device
   {
      /// <summary>
      /// There is no managed body; the runtime sends the call to the COM object, and a failure
      /// HRESULT from it is thrown as an exception.
      /// </summary>
      [MethodImpl(MethodImplOptions.InternalCall)]
      [DispId(1)]
      [TypeLibFunc((short) 64)]
      void Beep();

      /// <summary>
      /// Both accessors marshal the string as a BSTR and share dispatch ID 2, as COM property get
      /// and put.
      /// </summary>
      [DispId(2)]
      string Name
      {
         [MethodImpl(MethodImplOptions.InternalCall)]
         [TypeLibFunc((short) 64)]
         [DispId(2)]
         [return: MarshalAs(UnmanagedType.BStr)]
         get;
         [MethodImpl(MethodImplOptions.InternalCall)]
         [DispId(2)]
         [TypeLibFunc((short) 64)]
         [param: In]
         [param: MarshalAs(UnmanagedType.BStr)]
         set;
      }

      /// <summary>
      /// Read-only: there is no setter, so assigning to it does not compile.
      /// </summary>
      [DispId(3)]
      int ID
      {
         [MethodImpl(MethodImplOptions.InternalCall)]
         [TypeLibFunc((short) 64)]
         [DispId(3)]
         get;
      }

      /// <summary>
      /// The class name goes across as a BSTR, and the result comes back as an IDispatch pointer
      /// typed as object. The caller must cast it or bind to it late. Dispatch IDs do not need to
      /// be contiguous, but each must match the one the COM server uses.
      /// </summary>
      [MethodImpl(MethodImplOptions.InternalCall)]
      [DispId(100)]
      [TypeLibFunc((short) 64)]
      [return: MarshalAs(UnmanagedType.IDispatch)]
      object Add([In] [MarshalAs(UnmanagedType.BStr)] string sClass);

      [DispId(101)]
      string Class
      {
         [MethodImpl(MethodImplOptions.InternalCall)]
         [TypeLibFunc((short) 64)]
         [DispId(101)]
         [return: MarshalAs(UnmanagedType.BStr)]
         get;
      }

      [DispId(102)]
      int SubNodes
      {
         [MethodImpl(MethodImplOptions.InternalCall)]
         [DispId(102)]
         [TypeLibFunc((short) 64)]
         get;
      }

      [DispId(103)]
      int RefCount
      {
         [MethodImpl(MethodImplOptions.InternalCall)]
         [TypeLibFunc((short) 64)]
         [DispId(103)]
         get;
      }

      [DispId(104)]
      int State
      {
         [MethodImpl(MethodImplOptions.InternalCall)]
         [TypeLibFunc((short) 64)]
         [DispId(104)]
         get;
      }

      /// <summary>
      /// Marshalled as a VARIANT, so the managed type of the result depends on what the server puts
      /// in it, converted by standard VARIANT marshalling.
      /// </summary>
      [DispId(105)]
      object State_Choices
      {
         [MethodImpl(MethodImplOptions.InternalCall)]
         [DispId(105)]
         [TypeLibFunc((short) 64)]
         [return: MarshalAs(UnmanagedType.Struct)]
         get;
      }

      [DispId(106)]
      int Calibrateable
      {
         [MethodImpl(MethodImplOptions.InternalCall)]
         [TypeLibFunc((short) 64)]
         [DispId(106)]
         get;
      }

      /// <summary>
      /// Returns nothing; a failure HRESULT from the server is the only sign of an error, and it
      /// arrives as an exception.
      /// </summary>
      [MethodImpl(MethodImplOptions.InternalCall)]
      [DispId(107)]
      void DoCalibration();

      /// <summary>
      /// Dispatch ID 0 is the COM default member, so late-bound code that indexes the object itself
      /// reaches this getter. The index goes across as a VARIANT, so an int or a string can be
      /// passed; which kinds the server accepts is up to the server.
      /// </summary>
      [DispId(0)]
      object this[[In] [MarshalAs(UnmanagedType.Struct)] object vIndex]
      {
         [MethodImpl(MethodImplOptions.InternalCall)]
         [TypeLibFunc((short) 64)]
         [DispId(0)]
         [return: MarshalAs(UnmanagedType.IDispatch)]
         get;
      }

      [DispId(108)]
      int TotalSubNodes
      {
         [MethodImpl(MethodImplOptions.InternalCall)]
         [DispId(108)]
         [TypeLibFunc((short) 64)]
         get;
      }

      /// <summary>
      /// The setter marshals its argument as IDispatch, so the object assigned must expose
      /// IDispatch or the call fails.
      /// </summary>
      [DispId(300)]
      object Controller
      {
         [MethodImpl(MethodImplOptions.InternalCall)]
         [TypeLibFunc((short) 64)]
         [DispId(300)]
         [return: MarshalAs(UnmanagedType.IDispatch)]
         get;
         [MethodImpl(MethodImplOptions.InternalCall)]
         [DispId(300)]
         [TypeLibFunc((short) 64)]
         [param: In]
         [param: MarshalAs(UnmanagedType.IDispatch)]
         set;
      }

      /// <summary>
      /// This VARIANT sits beside Controller by name, as State_Choices sits beside State.
      /// </summary>
      [DispId(301)]
      object Controller_Choices
      {
         [MethodImpl(MethodImplOptions.InternalCall)]
         [DispId(301)]
         [TypeLibFunc((short) 64)]
         [return: MarshalAs(UnmanagedType.Struct)]
         get;
      }

      [DispId(501)]
      int Position
      {
         [MethodImpl(MethodImplOptions.InternalCall)]
         [DispId(501)]
         [TypeLibFunc((short) 64)]
         get;
      }

      [DispId(504)]
      string DeviceStateLeft
      {
         [MethodImpl(MethodImplOptions.InternalCall)]
         [TypeLibFunc((short) 64)]
         [DispId(504)]
         [return: MarshalAs(UnmanagedType.BStr)]
         get;
      }

      [DispId(505)]
      string DeviceStateRight
      {
         [MethodImpl(MethodImplOptions.InternalCall)]
         [TypeLibFunc((short) 64)]
         [DispId(505)]
         [return: MarshalAs(UnmanagedType.BStr)]
         get;
      }

      /// <summary>
      /// Get and set share dispatch ID 506; the int travels by value, with no marshalling attribute
      /// needed.
      /// </summary>
      [DispId(506)]
      int LogicalChannel
      {
         [MethodImpl(MethodImplOptions.InternalCall)]
         [DispId(506)]
         [TypeLibFunc((short) 64)]
         get;
         [MethodImpl(MethodImplOptions.InternalCall)]
         [DispId(506)]
         [TypeLibFunc((short) 64)]
         [param: In]
         set;
      }

      [DispId(507)]
      object LogicalChannel_Choices
      {
         [MethodImpl(MethodImplOptions.InternalCall)]
         [DispId(507)]
         [TypeLibFunc((short) 64)]
         [return: MarshalAs(UnmanagedType.Struct)]
         get;
      }

      /// <summary>
      /// EFunctionCode is an enum, so it is marshalled as its underlying integer type; values
      /// outside its named members still pass through unchanged.
      /// </summary>
      [DispId(508)]
      EFunctionCode FunctionCodeRightMotor
      {
         [MethodImpl(MethodImplOptions.InternalCall)]
         [TypeLibFunc((short) 64)]
         [DispId(508)]
         get;
         [MethodImpl(MethodImplOptions.InternalCall)]
         [TypeLibFunc((short) 64)]
         [DispId(508)]
         [param: In]
         set;
      }

      [DispId(509)]
      object FunctionCodeRightMotor_Choices
      {
         [MethodImpl(MethodImplOptions.InternalCall)]
         [DispId(509)]
         [TypeLibFunc((short) 64)]
         [return: MarshalAs(UnmanagedType.Struct)]
         get;
      }

      /// <summary>
      /// The left-motor counterpart of FunctionCodeRightMotor, with its own dispatch IDs 510 and
      /// 511.
      /// </summary>
      [DispId(510)]
      EFunctionCode FunctionCodeLeftMotor
      {
         [MethodImpl(MethodImplOptions.InternalCall)]
         [TypeLibFunc((short) 64)]
         [DispId(510)]
         get;
         [MethodImpl(MethodImplOptions.InternalCall)]
         [TypeLibFunc((short) 64)]
         [DispId(510)]
         [param: In]
         set;
      }

      [DispId(511)]
      object FunctionCodeLeftMotor_Choices
      {
         [MethodImpl(MethodImplOptions.InternalCall)]
         [TypeLibFunc((short) 64)]
         [DispId(511)]
         [return: MarshalAs(UnmanagedType.Struct)]
         get;
      }

      /// <summary>
      /// Also an enum property, marshalled as its underlying integer, with its choices VARIANT at
      /// dispatch ID 513.
      /// </summary>
      [DispId(512)]
      EFlashID FlashID
      {
         [MethodImpl(MethodImplOptions.InternalCall)]
         [TypeLibFunc((short) 64)]
         [DispId(512)]
         get;
         [MethodImpl(MethodImplOptions.InternalCall)]
         [TypeLibFunc((short) 64)]
         [DispId(512)]
         [param: In]
         set;
      }

      [DispId(513)]
      object FlashID_Choices
      {
         [MethodImpl(MethodImplOptions.InternalCall)]
         [DispId(513)]
         [TypeLibFunc((short) 64)]
         [return: MarshalAs(UnmanagedType.Struct)]
         get;
      }

      [DispId(514)]
      int NumberOfCalPoints
      {
         [MethodImpl(MethodImplOptions.InternalCall)]
         [TypeLibFunc((short) 64)]
         [DispId(514)]
         get;
      }

      /// <summary>
      /// Settable, unlike the read-only Min and Max properties for the same side declared below.
      /// </summary>
      [DispId(515)]
      int PositionDevPhysRight
      {
         [MethodImpl(MethodImplOptions.InternalCall)]
         [DispId(515)]
         [TypeLibFunc((short) 64)]
         get;
         [MethodImpl(MethodImplOptions.InternalCall)]
         [TypeLibFunc((short) 64)]
         [DispId(515)]
         [param: In]
         set;
      }

      [DispId(516)]
      int PositionDevPhysLeft
      {
         [MethodImpl(MethodImplOptions.InternalCall)]
         [DispId(516)]
         [TypeLibFunc((short) 64)]
         get;
         [MethodImpl(MethodImplOptions.InternalCall)]
         [TypeLibFunc((short) 64)]
         [DispId(516)]
         [param: In]
         set;
      }

      /// <summary>
      /// Read-only bounds; nothing in this interface checks a value written to the PositionDevPhys
      /// properties against them.
      /// </summary>
      [DispId(517)]
      int PositionDevMinPhysRight
      {
         [MethodImpl(MethodImplOptions.InternalCall)]
         [TypeLibFunc((short) 64)]
         [DispId(517)]
         get;
      }

      [DispId(518)]
      int PositionDevMaxPhysRight
      {
         [MethodImpl(MethodImplOptions.InternalCall)]
         [DispId(518)]
         [TypeLibFunc((short) 64)]
         get;
      }

      [DispId(519)]
      int PositionDevMinPhysLeft
      {
         [MethodImpl(MethodImplOptions.InternalCall)]
         [TypeLibFunc((short) 64)]
         [DispId(519)]
         get;
      }

      [DispId(520)]
      int PositionDevMaxPhysLeft
      {
         [MethodImpl(MethodImplOptions.InternalCall)]
         [TypeLibFunc((short) 64)]
         [DispId(520)]
         get;
      }

      /// <summary>
      /// RunHomeLeft, RunHomeRight and RunHome are three separate dispatch members, 521 to 523,
      /// with no parameters or return value.
      /// </summary>
      [MethodImpl(MethodImplOptions.InternalCall)]
      [DispId(521)]
      [TypeLibFunc((short) 64)]
      void RunHomeLeft();

      [MethodImpl(MethodImplOptions.InternalCall)]
      [DispId(522)]
      [TypeLibFunc((short) 64)]
      void RunHomeRight();

      [MethodImpl(MethodImplOptions.InternalCall)]
      [DispId(523)]
      [TypeLibFunc((short) 64)]
      void RunHome();

      /// <summary>
      /// A plain int in both directions; its unit is not fixed by this interface but is reported as
      /// text by MotorTimeOut_Unit.
      /// </summary>
      [DispId(524)]
      int MotorTimeOut
      {
         [MethodImpl(MethodImplOptions.InternalCall)]
         [TypeLibFunc((short) 64)]
         [DispId(524)]
         get;
         [MethodImpl(MethodImplOptions.InternalCall)]
         [TypeLibFunc((short) 64)]
         [DispId(524)]
         [param: In]
         set;
      }

      /// <summary>
      /// Read-only BSTR at dispatch ID 525, the last member of the interface, so its vtable slot
      /// comes after all the others.
      /// </summary>
      [DispId(525)]
      string MotorTimeOut_Unit
      {
         [MethodImpl(MethodImplOptions.InternalCall)]
         [DispId(525)]
         [TypeLibFunc((short) 64)]
         [return: MarshalAs(UnmanagedType.BStr)]
         get;
      }
   }
}
