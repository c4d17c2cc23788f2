namespace TaldeVel
{
  public partial class DMChannelDescription
  {
    /// <summary>
    /// Constructor. Empty strings and a memory offset of 0, as a new data container channel has.
    /// </summary>
    public DMChannelDescription()
    {
      NameOfMeasuredQuantity = Unit = LUTName = "";
      MemoryOffset = new DMMemoryIncrement();
    }
  }
}
