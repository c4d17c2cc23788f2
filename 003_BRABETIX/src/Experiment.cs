/*
 * Declares COM interop interfaces through which .NET code drives an external COM server. One is an
 * experiment document with name, path, window and image accessors and close, save, save-as and
 * print calls. Another is an enumerable experiment collection that can add, open and index
 * documents. The last is a gamma-correction operation with a source image, a global gamma,
 * per-channel gammas and a Do call. None holds an implementation; the runtime forwards each call
 * to the server's object.
 */
using System.Runtime.InteropServices;

namespace BRABETIX
{
    /// <summary>
    /// ComImport with this Guid binds to an existing interface identifier instead of defining a new
    /// one. For such interfaces the declaration order fixes the vtable slots that early-bound calls
    /// use, so members must not be reordered or inserted.
    /// </summary>
    [ComImport]
    [Guid("77C58A41-E778-11D2-97EF-006008716C0B")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface Experiment : IModelDocument
    {
        [DispId(700)]
        string FullName
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(701)]
        string Name
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(702)]
        string Path
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(703)]
        void Close();

        [DispId(704)]
        void Save();

        [DispId(706)]
        void Activate();

        [DispId(707)]
        void Print();

        [DispId(800)]
        LCSWindows Windows
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(801)]
        Images Images
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// Omitted arguments take the C# defaults at the call site, so SaveAs(name) sends the
        /// format "PC-TIFF" and true for CreateSubDir.
        /// </summary>
        [DispId(802)]
        void SaveAs(
            [In, MarshalAs(UnmanagedType.BStr)] string FileName,
            [In, MarshalAs(UnmanagedType.BStr)] string SingleImageFileFormat = "PC-TIFF",
            [In] bool CreateSubDir = true);
    }

    [ComImport]
    [Guid("C79D5F91-E683-11D2-97EE-006008716C0B")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface Experiments : IModel, System.Collections.IEnumerable
    {
        [DispId(0)]
        Experiment this[[In, MarshalAs(UnmanagedType.Struct)] object varExperiment]
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// DispId -4 is the standard COM enumerator identifier. The custom marshaler wraps the
        /// returned enumerator so foreach works, and new hides the inherited IEnumerable method.
        /// </summary>
        [DispId(-4)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new System.Collections.IEnumerator GetEnumerator();

        [DispId(401)]
        int Count { get; }

        [DispId(402)]
        void Add();

        [DispId(403)]
        void Open([MarshalAs(UnmanagedType.BStr)] string FileName);
    }

    [ComImport]
    [Guid("33D24021-0C5A-11D4-91E7-00104B5785F5")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface GammaCorrection
    {
        [DispId(300)]
        string Source_Image
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [DispId(301)]
        double Gamma
        {
            get;
            [param: In]
            set;
        }

        [DispId(302)]
        void ResetChannels();

        [DispId(303)]
        void SetChannel([In] int ChannelNumber, [In] double Gamma);

        [DispId(400)]
        void Do();
    }
}
