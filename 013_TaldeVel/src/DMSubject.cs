using System;

namespace TaldeVel
{
  /// <summary>
  /// An element that holds the state of a processing subject (the GIST processing keeps one per
  /// client) in its values.
  /// </summary>
  public class DMSubject : DMObject
  {
    /// <summary> The XML tag name of subjects. </summary>
    internal const string XMLTagName = "Subject";

    /// <summary>
    /// Constructor
    /// </summary>
    public DMSubject(CPPDCObjectRef pElementRef) : base(pElementRef)
    {
    }
  }
}
