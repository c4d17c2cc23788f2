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
    /// y, z, t): the short tag and the name tag.
    /// </summary>
    public static class DCDimensionDescription
    {
      public const string DTag_Undef  = "U";
      public const string DTag_X      = "X";
      public const string DTag_Y      = "Y";
      public const string DTag_Z      = "Z";
      public const string DTag_T      = "T";

      public const string DNTag_Undef = "Undefined";
      public const string DNTag_X     = "X";
      public const string DNTag_Y     = "Y";
      public const string DNTag_Z     = "Z";
      public const string DNTag_T     = "Time";
    }
  }
}
