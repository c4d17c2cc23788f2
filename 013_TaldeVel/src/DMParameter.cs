namespace TaldeVel
{
  // The callers name these types only (in using aliases); no member of them is used, so none is
  // written.

  /// <summary>
  /// Kind of a data container parameter.
  /// </summary>
  public enum DMParameterType
  {
  }

  /// <summary>
  /// Description of a data container parameter.
  /// </summary>
  public class DMParameterDescription
  {
  }

  /// <summary>
  /// A data container parameter.
  /// </summary>
  public class DMParameter
  {
  }

  /// <summary>
  /// A point in three dimensions.
  /// </summary>
  public struct DMPoint3D
  {
  }

  /// <summary>
  /// A vector in three dimensions.
  /// </summary>
  public struct DMVector3D
  {
  }
}
