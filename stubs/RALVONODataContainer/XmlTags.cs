// Stands in for the native data container's XML tag names.
namespace RALVONODataContainer
{
  /// <summary>
  /// Tag names the data container uses in its XML.
  /// </summary>
  public static class XmlTags
  {
    /// <summary>
    /// Tags of the dimensions, in the order of the standard dimension identifiers (undefined, x,
    /// y, z, t, lambda, rotation, xt slices, t slices, excitation lambda, channel, tile, parameter,
    /// PMT window): the short tag and the name tag.
    /// </summary>
    public static class DCDimensionDescription
    {
      public const string DTag_Undef  = "U";
      public const string DTag_X      = "X";
      public const string DTag_Y      = "Y";
      public const string DTag_Z      = "Z";
      public const string DTag_T      = "T";
      public const string DTag_Lambda = "L";
      public const string DTag_Rotation = "R";
      public const string DTag_XTSlices = "XT";
      public const string DTag_TSlices = "TS";
      public const string DTag_LambdaExcitation = "LE";
      public const string DTag_Channel = "C";
      public const string DTag_Tile   = "M";
      public const string DTag_Parameter = "P";
      public const string DTag_PmtWindow = "W";

      public const string DNTag_Undef = "Undefined";
      public const string DNTag_X     = "X";
      public const string DNTag_Y     = "Y";
      public const string DNTag_Z     = "Z";
      public const string DNTag_T     = "Time";
      public const string DNTag_Lambda = "Lambda";
      public const string DNTag_Rotation = "Rotation";
      public const string DNTag_XTSlices = "XT Slices";
      public const string DNTag_TSlices = "T Slices";
      public const string DNTag_LambdaExcitation = "Excitation Lambda";
      public const string DNTag_Channel = "Channel";
      public const string DNTag_Tile  = "Tile";
      public const string DNTag_Parameter = "Parameter";
      public const string DNTag_PmtWindow = "PMT Window";
    }
  }
}
