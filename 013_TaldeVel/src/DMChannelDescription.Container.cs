namespace TaldeVel
{
  public partial class DMChannelDescription
  {
    /// <summary>
    /// Constructor. Leaves the strings and the memory offset unset; the caller sets them.
    /// </summary>
    public DMChannelDescription()
    {
    }
  }
}
