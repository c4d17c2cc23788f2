using System;
using RALVONODataContainer;

namespace TaldeVel
{
  public partial class DMException
  {
    /// <summary>
    /// Returns the description of the error code, as the data container words it.
    /// </summary>
    public string GetDescription()
    {
      unsafe
      {
        CDCString Description = new CDCString();
        DCClient.GetErrorDescription(m_ErrorCode, &Description);
        return WrapperTools.TakeDCString(&Description);
      }
    }

    /// <summary>
    /// Throws a DMException for every error code of the data container except success.
    /// </summary>
    /// <param name="ErrorCode">The code a data container function returned</param>
    internal static void Check(int ErrorCode)
    {
      if (ErrorCode != DCError.DC_OK)
        throw new DMException(ErrorCode);
    }
  }
}
