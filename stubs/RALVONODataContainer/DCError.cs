// Stands in for the native data container's error codes and their texts.
namespace RALVONODataContainer
{
  /// <summary>
  /// Error codes returned by the data container functions; 0 is success.
  /// </summary>
  public static class DCError
  {
    public const int DC_OK                    = 0;
    public const int DC_ERR_NOT_INITIALIZED   = 1;
    public const int DC_ERR_UNKNOWN_ELEMENT   = 2;
    public const int DC_ERR_WRONG_TYPE        = 3;
    public const int DC_ERR_CHILD_REFUSED     = 4;
    public const int DC_ERR_CYCLE             = 5;
    public const int DC_ERR_ROOT              = 6;
    public const int DC_ERR_NO_ATTACHMENT     = 7;
    public const int DC_ERR_ATTACHMENT_EXISTS = 8;
    public const int DC_ERR_OUT_OF_RANGE      = 9;
    public const int DC_ERR_LOCKED            = 10;
    public const int DC_ERR_FILE              = 11;
    public const int DC_ERR_FORMAT            = 12;
    public const int DC_ERR_OUT_OF_MEMORY     = 13;
    public const int DC_ERR_INVALID_ARGUMENT  = 14;
    public const int DC_ERR_NO_VALUE          = 15;

    private static readonly string[] s_Descriptions = new string[]
    {
      "No error.",
      "The data container is not initialized.",
      "The element does not exist.",
      "The element is not of the required type.",
      "The element does not accept a child of this type.",
      "An element cannot become a child of itself or of one of its children.",
      "The root element cannot be moved, deleted or added as a child.",
      "The attachment does not exist.",
      "The attachment exists and may not be overwritten.",
      "The index or memory range is out of range.",
      "The memory of the element is locked or accessed.",
      "The file cannot be read or written.",
      "The file or text is not in the data container format.",
      "The memory cannot be allocated.",
      "An argument is not valid.",
      "The element holds no value under this key."
    };

    /// <summary>
    /// Returns the text for an error code.
    /// </summary>
    public static string GetDescription(int ErrorCode)
    {
      if (ErrorCode >= 0 && ErrorCode < s_Descriptions.Length)
        return s_Descriptions[ErrorCode];
      return "Unknown data container error " + ErrorCode + ".";
    }
  }
}
