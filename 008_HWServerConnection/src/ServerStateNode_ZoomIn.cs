/*
 * Declares the zoom-in node, which connects three read-only flags, a writable enable switch and a
 * read-only UInt32 ROI set ID by string key, all starting at false or 0. It has no dynamic
 * children.
 */
using System;

using SoftwarePatterns;

namespace HWServerConnection
{
  /// <summary>
  /// Summary description for ServerStateNode_Zoom In.
  /// </summary>
  public class ServerStateNode_ZoomIn : ServerStateNode
  {
    public ITSubjectEntryReadOnly<bool> CanDoZoomIn = null;
    public ITSubjectEntryReadOnly<bool> CanDoUndoLastZoomIn = null;
    public ITSubjectEntryReadOnly<bool> ChangeFormatZoomIn = null;
    public ITSubjectEntry<bool> EnableZoomIn = null;
    public ITSubjectEntryReadOnly<UInt32> CurrentDCROISetID = null;

    public static string StaticNodeName { get { return "ZoomIn"; } }
    public ServerStateNode_ZoomIn() :
      base(StaticNodeName)
    {
      CanDoZoomIn = CreateConnectedEntry<bool>("CanDoZoomIn", false);
      CanDoUndoLastZoomIn = CreateConnectedEntry<bool>("CanDoUndoLastZoomIn", false);
      ChangeFormatZoomIn = CreateConnectedEntry<bool>("ChangeFormatZoomIn", false);
      EnableZoomIn = CreateConnectedEntry<bool>("EnableZoomIn", false);
      CurrentDCROISetID = CreateConnectedEntry<UInt32>("CurrentDCROISetID", 0);

      // Log tracing is switched on for the ROI set ID and the enable switch after all entries are
      // created; each flag is set on an entry CreateConnectedEntry has already returned.
      CurrentDCROISetID.TraceChangesInLogFile = true;
      EnableZoomIn.TraceChangesInLogFile = true;
    }
  }
}
