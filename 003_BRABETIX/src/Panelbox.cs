/*
 * Declares a COM interface for panel assignments on a native object. Assignments are loaded by
 * name with a user group or from a file, saved by name or as a file, and the current one can be
 * read back as a name with its group or as a file name. Single panels can also have their
 * assignment set or read.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BRABETIX
{
    [TypeLibType(4160)]
    [Guid("7C12EB21-346D-11D3-BC00-00104B43E7C1")]
    [ComImport]
    public interface Panelbox : IModel
    {
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void LoadAssignment([In] [MarshalAs(UnmanagedType.BStr)] string AssignmentName, [In] EUserGroup UserGroup);

        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void LoadAssignmentFromFile([In] [MarshalAs(UnmanagedType.BStr)] string AssignmentName);

        /// <summary>
        /// A by-value string without [In] is still marshalled in only, so these arguments behave
        /// like those of the load methods.
        /// </summary>
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SaveAssignment([MarshalAs(UnmanagedType.BStr)] string AssignmentName);

        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SaveAssignmentAsFile([MarshalAs(UnmanagedType.BStr)] string AssignmentName);

        /// <summary>
        /// Returns the two values LoadAssignment takes, the name as a BSTR and the user group,
        /// through out parameters.
        /// </summary>
        [DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetActualAssignmentName([MarshalAs(UnmanagedType.BStr)] out string AssignmentName, out EUserGroup UserGroup);

        [DispId(6)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetActualAssignmentFile();

        [DispId(7)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetPanelAssignment([In] EPanel Panel, [In] [MarshalAs(UnmanagedType.BStr)] string Assignment);

        /// <summary>
        /// Mirrors SetPanelAssignment; the assignment string comes back through an out BSTR instead
        /// of a return value.
        /// </summary>
        [DispId(8)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetPanelAssignment([In] EPanel Panel, [MarshalAs(UnmanagedType.BStr)] out string Assignment);
    }
}
