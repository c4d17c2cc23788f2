namespace CommonDataStructures
{
  public delegate void DataContainerChangeHandler(object source, ChangeArgs e);

  public enum EGUISystemType
  {
    eConfocal = 0,
    eWidefield = 1,
    /// <summary>
    /// Values are explicit, so they can be stored or compared as integers.
    /// </summary>
    eConfocalQuasar = 2,
    /// <summary>
    /// A multiphoton (TCS MP) confocal system.
    /// </summary>
    GS_TCSMP = 3
  }

  /// <summary>
  /// The electrophysiology the system can do; each mode has two names.
  /// </summary>
  public enum ECanDoModeEP
  {
    EP_NOT_POSSIBLE = 0,
    /// <summary>
    /// Recording and stimulation within the confocal (ATL) acquisition.
    /// </summary>
    EP_ATL = 1,
    /// <summary>
    /// Recording and stimulation with the camera.
    /// </summary>
    EP_CAMERA = 2,
    /// <summary>
    /// Trigger (stimulation) outputs only, no recording.
    /// </summary>
    Only_Triggers = 3,
    eModeEP_ephysFull = EP_ATL,
    eModeEP_ephysStimulationOnly = Only_Triggers
  }

  public enum ELoadSaveMode
  {
    eLoadSaveSingleSetting = 0,
    eLoadSaveSequentialSetting = 1
  }

  public enum EWorkflowBar
  {
    eWFB_None = 0,
    eWFB_Configuration = 1,
    eWFB_Acquire = 2,
    eWFB_Process = 3,
    eWFB_Quantify = 4,
    LAS = 5,
    wfbFLIM = 6
  }

  public enum EnumXOrigin
  {
    Left = 0,
    Right = 1
  }

  public enum EnumYOrigin
  {
    Top = 0,
    Bottom = 1
  }

  public enum eHelpLanguage
  {
    EnglishHelp = 0,
    GermanHelp = 1,
    FrenchHelp = 2,
    ItalianHelp = 3,
    SpanishHelp = 4,
    DanishHelp = 5,
    JapanHelp = 6,
    /// <summary>
    /// The numbers do not follow the order of the switch in GetLanguageName. Mapping is by name, so
    /// the values can stay as they are.
    /// </summary>
    ChineseHelp = 7
  }
}
