using SoftwarePatterns;
using System;
using CommonDataStructures;

namespace GUISubject.ParameterSafes
{
  /// <summary>
  /// Parameter safe for the user's Mark and Find settings.
  /// </summary>
  public class ParameterSafe_UserSettings : SoftwarePatterns.ParameterSafe
  {
    /// <summary>
    /// The directory stays null until Reset or a load assigns it.
    /// </summary>
    public string MarkAndFindDirectory	= null;
    private static ParameterSafe_UserSettings m_Instance = new ParameterSafe_UserSettings();

    /// <summary>
    /// Private constructor of the singleton.
    /// </summary>
    private	ParameterSafe_UserSettings() : base( ParameterSafe.ESystem.eAllSystems, "UserSettings", "MarkAndFind")
    {
    }
    /// <summary>
    /// Returns the static instance of the parameter safe class.
    /// </summary>
    public static ParameterSafe_UserSettings Instance
    {
      get { return m_Instance; }
    }
    /// <summary>
    ///  virtual function for the parameter safe class to serialize its values
    /// </summary>
    /// <param name="ar"></param>
    public override void OnSerialize(SoftwarePatterns.ParameterSafeArchive ar)
    {
      // A wrong version is only traced, and the directory is still read or written afterwards.
      if ( ar.SerializeAndCheckVersion(1) != 1)
        DebugSystem.Trace("Wrong Version in " + this.GetType().ToString() + "::OnSerialize\r\n");

      // The field is passed by ref, so loading overwrites it directly, with no separate set step.
      ar.SerializeParam("MAFDirectory", ref MarkAndFindDirectory);
    }

    /// <summary>
    /// Resets the Mark and Find directory to the default save path.
    /// </summary>
    public override void Reset()
    {
      // Reset falls back to the application's default save path instead of null.
      MarkAndFindDirectory = AppEnvironment.GetDefaultSavePath();
    }
  }
}
