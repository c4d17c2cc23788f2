/*
 * Declares the managed view of COM objects for a parallel projection, a quantification and a tree
 * of regions of interest: an ROISets collection indexed by EROISet yields an ROISet, whose ROIs
 * collection yields single ROI objects. No member has a managed body, since each is marked
 * InternalCall with runtime code type and the call goes to the COM object behind the interface.
 * Every member carries a DispId, so late-bound callers reach it by the same number. The two
 * collections pair a Count, a default indexer and an enumerator so that callers can iterate them
 * with foreach.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Collections;

namespace BRABETIX
{
  /// <summary>
  /// The Guid must match the interface identifier the COM server registers, or casting a COM object
  /// to this interface fails.
  /// </summary>
  [ComImport, Guid("8492CAF1-0A37-11D4-91E7-00104B5785F5"), TypeLibType(4160)]
  public interface ParallelProjection
  {
    /// <summary>
    /// Passed across COM as a BSTR in both directions.
    /// </summary>
    [DispId(300)]
    string Source_Image { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(300)] [return: MarshalAs(UnmanagedType.BStr)] get; [param: MarshalAs(UnmanagedType.BStr), In] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(300)] set; }

    [DispId(301)]
    int ProjectionThreshold { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(301)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(301)] set; }

    [DispId(302)]
    bool doReScaleToMaximum { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(302)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(302)] set; }

    /// <summary>
    /// Unlike the plain flags around it, this property and doAntiAliasFiltering also carry a
    /// TypeLibFunc attribute on both accessors.
    /// </summary>
    [DispId(303)]
    bool doSmartFiltering { [TypeLibFunc((short)64), DispId(303), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In] [TypeLibFunc((short)64), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(303)] set; }

    [DispId(304)]
    bool InvertVolume { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(304)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(304)] set; }

    /// <summary>
    /// The three axis rotations are separate doubles with their own DispIds, so each can be read or
    /// written alone.
    /// </summary>
    [DispId(305)]
    double XRotation { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(305)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(305)] set; }

    [DispId(306)]
    double YRotation { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(306)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(306)] set; }

    [DispId(307)]
    double ZRotation { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(307)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(307)] set; }

    [DispId(308)]
    double DepthFactor { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(308)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(308)] set; }

    [DispId(309)]
    bool AnimationOn { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(309)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(309)] set; }

    [DispId(310)]
    int AnimationNumber { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(310)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(310)] set; }

    [DispId(311)]
    double ZAnimationDegree { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(311)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(311)] set; }

    /// <summary>
    /// Takes and returns an EITCOMRotationOptionTyp value, so callers pick a rotation option from
    /// that enumeration rather than an integer.
    /// </summary>
    [DispId(312)]
    EITCOMRotationOptionTyp Rotation_Option { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(312)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(312)] set; }

    [DispId(313)]
    double FreeRotationDegree { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(313)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(313)] set; }

    [DispId(314)]
    bool StereoOn { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(314)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(314)] set; }

    [DispId(315)]
    double StereoEyeAngle { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(315)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(315)] set; }

    [DispId(316)]
    int StereoProjectionChannel { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(316)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(316)] set; }

    /// <summary>
    /// Projection_Option uses the EITCOMProjectionTyp enumeration in the same way as
    /// Rotation_Option does.
    /// </summary>
    [DispId(317)]
    EITCOMProjectionTyp Projection_Option { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(317)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(317)] set; }

    [DispId(318)]
    double TransparentFactor { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(318)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(318)] set; }

    [DispId(319)]
    bool doAntiAliasFiltering { [TypeLibFunc((short)64), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(319)] get; [param: In] [TypeLibFunc((short)64), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(319)] set; }

    /// <summary>
    /// Do is the only method on this interface, and every other member is a get and set property
    /// pair.
    /// </summary>
    [DispId(400)]
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    void Do();
  }

  /// <summary>
  /// Adds two array getters to IModel; both hand back their results through out parameters instead
  /// of return values.
  /// </summary>
  [ComImport, Guid("1BD09D11-ABDF-11D3-BE1A-00104B43E7C1"), TypeLibType(4160)]
  public interface Quantification : IModel
  {
    /// <summary>
    /// The Array out parameter is marshaled from a COM SAFEARRAY; the pane and ROI index pick which
    /// data set is returned.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(301)]
    void GetData([In] EPane Pane, [In] int nROI, out Array ppsa);

    /// <summary>
    /// Takes no selector, unlike GetData, so the same call returns the ordinate array whatever pane
    /// or ROI is wanted.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(302)]
    void GetOrdinate(out Array ppsa);
  }

  /// <summary>
  /// A single region of interest; Move and Size take integers while Scaling takes doubles.
  /// </summary>
  [ComImport, Guid("50D6DE34-A18E-11D3-BE15-00104B43E7C1"), TypeLibType(4160)]
  public interface ROI : IModel
  {
    [DispId(300)]
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    void Delete();

    /// <summary>
    /// Update defaults to true, and C# fills that default in at the call site, so callers that omit
    /// it pass true to the COM object.
    /// </summary>
    [DispId(301)]
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    void Move([In] int x, [In] int y, [In] bool Update = true);

    /// <summary>
    /// Takes doubles for x and y, so fractional factors can be passed, unlike the integer arguments
    /// of Move and Size.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(302)]
    void Scaling([In] double x, [In] double y, [In] bool Update = true);

    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(303)]
    void Size([In] int x, [In] int y, [In] bool Update = true);

    /// <summary>
    /// GetSize and GetPos return both coordinates through out parameters, so a caller needs two
    /// local variables to receive them.
    /// </summary>
    [DispId(304)]
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    void GetSize(out int x, out int y);

    [DispId(305)]
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    void GetPos(out int x, out int y);
  }

  /// <summary>
  /// Its one property leads from a set to its ROIs collection; the return value is marshaled as a
  /// COM interface pointer.
  /// </summary>
  [ComImport, TypeLibType(4160), Guid("50D6DE32-A18E-11D3-BE15-00104B43E7C1")]
  public interface ROISet : IModel
  {
    [DispId(300)]
    ROIs ROIs { [DispId(300), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)] get; }
  }

  /// <summary>
  /// Redeclares GetEnumerator with new so the COM enumerator, not the inherited IEnumerable method,
  /// is the one that is called.
  /// </summary>
  [ComImport, Guid("50D6DE31-A18E-11D3-BE15-00104B43E7C1"), TypeLibType(4160)]
  public interface ROISets : IModel, IEnumerable
  {
    /// <summary>
    /// DispId 0 makes this indexer the default member, so late-bound callers can index the
    /// collection directly by an EROISet value.
    /// </summary>
    [DispId(0)]
    ROISet this[[In] EROISet EROISet] { [DispId(0), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)] get; }

    /// <summary>
    /// DispId -4 is the standard COM id for a new enumerator; the custom marshaler wraps the
    /// returned IEnumVARIANT in an IEnumerator so foreach works.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(-4), TypeLibFunc((short)1)]
    [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    new IEnumerator GetEnumerator();

    /// <summary>
    /// Count is read-only here, since this interface declares no way to add or remove sets.
    /// </summary>
    [DispId(301)]
    int Count { [DispId(301), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
  }

  /// <summary>
  /// A changeable collection of ROI objects: besides indexing and enumeration it offers Add, Clear
  /// and Deselect.
  /// </summary>
  [ComImport, Guid("50D6DE33-A18E-11D3-BE15-00104B43E7C1"), TypeLibType(4160)]
  public interface ROIs : IModel, IEnumerable
  {
    /// <summary>
    /// The key is marshaled as a VARIANT, so the C# caller may pass any object the marshaler can
    /// pack into one.
    /// </summary>
    [DispId(0)]
    ROI this[[In, MarshalAs(UnmanagedType.Struct)] object varROI] { [DispId(0), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)] get; }

    /// <summary>
    /// Same enumerator pattern as in ROISets: hidden from the type library and marshaled to an
    /// IEnumerator.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(-4), TypeLibFunc((short)1)]
    [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    new IEnumerator GetEnumerator();

    [DispId(301)]
    int Count { [DispId(301), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }

    /// <summary>
    /// Add takes only an EROIType and returns nothing, so a caller that needs the new ROI must
    /// fetch it through the indexer or the enumerator afterwards.
    /// </summary>
    [DispId(302)]
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    void Add(EROIType EROIType);

    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(303)]
    void Clear();

    /// <summary>
    /// Takes no arguments and returns nothing, so it acts on the collection as a whole.
    /// </summary>
    [DispId(304)]
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    void Deselect();
  }
}
