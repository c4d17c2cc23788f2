using System.Runtime.InteropServices;

namespace BRABETIX
{
    /// <summary>
    /// Model (base for document and collection of documents). Callers reach the server's models
    /// only through the derived interfaces (ITCS, Microscope, Scanner, Stage, ServerNodes, ...),
    /// which declare every member that is used.
    /// </summary>
    [ComImport]
    [Guid("DAF85041-3AE4-5CE6-EE92-41D94B99AB21")]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IModel
    {
    }

    /// <summary>
    /// The joystick of the stage, as Stage.Joystick returns it.
    /// </summary>
    [ComImport]
    [Guid("2F0ED534-5A15-AB9D-0072-46FE3B1FF028")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface Joystick : IModel
    {
    }

    /// <summary>
    /// The windows of an experiment, as Experiment.Windows returns them.
    /// </summary>
    [ComImport]
    [Guid("5D8A045D-64B3-A4CE-7366-648E30B5F66A")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface LCSWindows : IModel
    {
    }

    /// <summary>
    /// The images of an experiment, as Experiment.Images returns them.
    /// </summary>
    [ComImport]
    [Guid("62FC99D8-F62F-9F86-CCDD-D6CB5E04FC98")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface Images : IModel
    {
    }

    /// <summary>
    /// Time value record that the Scanner's Set/GetTimePeriode and Set/GetTLinePeriode pass by
    /// reference; the server fills it, and no caller reads its fields.
    /// </summary>
    [Guid("9CAA0D74-66EF-C0F6-CF14-CF9B5628F948")]
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct LCSTime
    {
    }
}
