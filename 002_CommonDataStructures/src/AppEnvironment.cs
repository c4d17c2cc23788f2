using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using VelmeTro.GUI;
using ResLibrary;

using CommonDataStructures.Forms;
using CommonDataStructures.License;
using SoftwarePatterns;


namespace CommonDataStructures
{

  /// <summary>
  /// AppEnvironment hält die Basisklasse die bei jedem Start von LasAf sichergestellt
  /// werden muß.
  ///
  /// Aufgaben:
  /// 1) UserData-Path
  ///  Bei der Ausgabe wird geprüft ob der angegebene Dateien-Pfad System1-fähig ist, also
  ///  ein entspechendes Unterverzeichnis hat. Für den Fall, dass ein derartiges nicht gefunden
  ///  wird, wird das System1-Unterverzeichnis angelegt.
  /// </summary>
  public class AppEnvironment
  {

    /// <summary>
    /// Holds the raw start arguments; null until startup code assigns it.
    /// </summary>
    public static string[] CommandLineArgs = null;
    public static bool LogOffOnExit = false;
    public static bool ShutDownOnExit = false;

    /// <summary>
    /// Gets or sets an indication if the application crashed.
    /// </summary>
    public static bool ApplicationAborted = false;

    /// <summary>
    /// Includes the leading dot, so callers append it directly to a base file name.
    /// </summary>
    private static string m_sFluorochromeSettingsDotExtension = ".FLS";

    /// <summary>
    /// Cache for the user data folder. Null means "not yet resolved"; GetUserDataPath then falls
    /// back to the default folder and stores it here.
    /// </summary>
    private static string m_UserDataPath = null;
    private static string m_UserName = null;

    public static string GetExePath()
    {
      // The application base is the folder of the executable (not of the runtime host, as the
      // process's main module is under Mono), so the result does not depend on the current
      // working directory.
      string sPath = AppDomain.CurrentDomain.BaseDirectory;
      sPath = Path.GetDirectoryName(sPath);
      return sPath;
    }


    /// <summary>
    /// Erstellt einen absoluten Path mit dem Namen des Programms, dass einen Fehlerberichs erstellt.
    /// </summary>
    /// <returns></returns>
    public static string GetCreateErrorReportProgramName()
    {
      // wir sind die SP5Control im Exe-Path angegeben
      string sPath = GetExePath() + @"\SendErrorReport.exe";
      return sPath;
    }

    ///<summary>
    /// Bestimmt den absoluten Pfad- und Dateinamen zum SingleAppLogfile
    ///</summary>
    public static string GetDefaultSubjectAnalyseLogfileName()
    {
      string sPath = GetExePath() + @"\SubjectManagerDump.log";
      return sPath;
    }


    public static string GetAppRootPath()
    {
      string sPath = GetExePath();
      // wir sind die SP5Control im Bin path -> gehen wir einen hoch

      DirectoryInfo dir = Directory.GetParent(sPath);
      string sParentPath = dir.FullName;
      // Only one level above the exe folder is checked: if that parent ends in "bin" (any case),
      // the root is one level further up, otherwise the exe's parent is the root.
      if(sParentPath.ToLower().EndsWith("bin"))
      {
        sParentPath = Directory.GetParent(sParentPath).FullName;
      }
      return sParentPath;
    }


    /// <summary>
    /// Setzt bzw. ändert den aktuellen User-Pfad.
    /// </summary>
    /// <param name="Path"></param>
    public static void SetUserDataPath(string Path)
    {
      m_UserDataPath = Path;
    }

    /// <summary>
    /// ermittlelt den Absoluten Path und DateiNamen des User-Path-Verzeichnisnisses, in der der Pfad
    /// steht den wir beim Systemstart verwenden müssen.
    /// </summary>
    /// <returns></returns>
    public static string GetUserPathDiversionFileName()
    {
      // The diversion file always lives in the local default profile folder, never in the diverted
      // folder, so it can be read before the user data path is known.
      string sPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
      sPath += @"\VelmeTro";
      sPath += @"\LAS AF";
      if (LicenseHelper.IsFreeVersion)
      {
        sPath += @" Lite";
      }
      string sFileName = sPath + @"\" + UserPathDiversionFile.FileName;
      return sFileName;
    }
    public static string GetUserNameFileName()
    {
      // Depends on the current user data path, so the result changes once a diversion has been
      // applied.
      string sFileName = GetUserDataPath() + @"\" + UserFile.FileName;
      return sFileName;
    }

    public static void SetUserName(string Name)
    {
      m_UserName = Name;
    }

    /// <summary>
    /// Returns "Metaroute-Name"
    /// </summary>
    /// <returns></returns>
    public static string GetUserName()
    {
      // Lazy default: the Windows logon name is used until SetUserName or a user file supplies
      // another name.
      if (m_UserName == null)
      {
        m_UserName = System.Environment.UserName;
      }

      return m_UserName;
    }

    /// <summary>
    /// Writes, appends to and deletes a probe file to prove full write access. Any failure is
    /// turned into one exception with a localized message naming the folder.
    /// </summary>
    private static void CheckWriteAccessRights(string PathDesc, string Path)
    {
      FileInfo fi;
      try
      {
        fi = new FileInfo(Path + @"\____TestLASAF73_.tmp");
        StreamWriter sw = fi.CreateText();
        sw.Close();

        fi = new FileInfo(Path + @"\____TestLASAF73_.tmp");
        sw = fi.AppendText();
        sw.WriteLine("TÄSCHTEN");
        sw.Close();
        fi.Delete();
      }
      catch
      {
        string msg = ResObj.Instance.GetString("ID_AppEnvironment_Msg_NoPermission1") + " "
          + PathDesc + " " + ResObj.Instance.GetString("ID_AppEnvironment_Msg_NoPermission2") + " " + Path;

        throw new Exception(msg);
      }
    }

    private static void CheckUserName()
    {
      try
      {
        string sPath = GetUserNameFileName();
        // A missing user file is normal and leaves the cached name unchanged.
        if (!File.Exists(sPath)) return;
        string sUserName = GetUserNameFromFile(sPath);
        // An empty name, including the empty result after a load failure, never overwrites the
        // current name.
        if (sUserName.Length > 0)
        {
          SetUserName(sUserName);
        }
      }
      catch (Exception exc)
      {
        DebugTracer dt = new DebugTracer();
        dt.Write(exc);
        dt.Trace();
      }
    }

    /// <summary>
    /// Returns "Metaroute-Name from file "
    /// </summary>
    /// <returns></returns>
    public static string GetUserNameFromFile(string PathAndFileName)
    {
      string sUserName = "";
      try
      {
        //set the username
        UserFile pUserFile = new UserFile();
        pUserFile.PathAndFileName = PathAndFileName;
        pUserFile.Load();
        sUserName = pUserFile.UserName;
      }
      catch (Exception exc)
      {
        DebugTracer dt = new DebugTracer();
        dt.Write(exc);
        dt.Trace();
      }
      return sUserName;
    }

    /// <summary>
    /// Sets up a WinNTUser diversion once, and only when the default user folder is empty but the
    /// home folder already holds data. Any existing entry in the default folder stops it.
    /// </summary>
    private static void CheckFileDiversionToWinNTFolder()
    {
      try
      {
        string sDataPath = GetUserDataPath();
        string[] arrAll = Directory.GetFileSystemEntries(sDataPath);
        if (arrAll.Length !=0)
        {
          //irgendwelche Entries gefunden im Original User-Pfad
          return;
        }
        sDataPath = GetWinNTUserDataPath();
        arrAll = Directory.GetFileSystemEntries(sDataPath);
        if (arrAll.Length == 0)
        {
          //nichts im WinNT-UserPath -> wir tun nichts
          return;
        }
        //im Fallback-Pfad sind Daten drinnen: Initialisierung mit Diversion
        SetDiversion("WinNTUser", "");
      }
      catch (Exception ex)
      {
        DebugTracer dt = new DebugTracer();
        dt.Write(ex);
        dt.Trace();

      }
    }

    /// <summary>
    /// Setzt in der Diversion-File den angegebenen Typ und setzt die Datei, falls diese noch nicht vorhanden ist
    /// um.
    /// </summary>
    /// <param name="Type"></param>
    /// <param name="LastUsedPath"></param>
    /// <returns></returns>
    public static bool SetDiversion(string Type, string LastUsedPath)
    {
      try
      {
        //Diversionpath:
        string sFileName = GetUserPathDiversionFileName();

        //zuerst prüfen ob ein derzeitiges diverion eintrag so ist wie er sein soll

        UserPathDiversionFile pUserPathDiversionFile = new UserPathDiversionFile();
        pUserPathDiversionFile.PathAndFileName = sFileName;

        try
        {
          //Option tritt auf, wenn Daten im User.cfg-File nicht vorhanden sind
          if (File.Exists(sFileName))
          {
            pUserPathDiversionFile.Load();
            // An empty LastUsedPath means "keep the stored path", so only the type is compared
            // against a change.
            if (LastUsedPath.Length == 0)
            {
              LastUsedPath = pUserPathDiversionFile.LastUsedPath;
            }
            bool bEq = true;
            bEq &= pUserPathDiversionFile.Type.CompareTo(Type) == 0;
            bEq &= pUserPathDiversionFile.LastUsedPath.CompareTo(LastUsedPath) == 0;
            if (bEq)
            {
              //ok, das ist korrekt
              return true;
            }
          }
        }
        catch { }

        pUserPathDiversionFile.LastUsedPath = LastUsedPath;
        pUserPathDiversionFile.Type = Type;
        pUserPathDiversionFile.LastUsedPath = LastUsedPath;
        pUserPathDiversionFile.Save();
        return true;
      }
      catch (Exception ex)
      {
        DebugTracer dt = new DebugTracer();
        dt.Write(ex);
        dt.Trace();
      }
      return false;
    }

    public static bool CreateUserFolderAndFile(string Path, string UserName)
    {
      try
      {
        // The user file goes in a "LAS AF" subfolder of the given root. CheckAndDrivePath looks
        // for exactly this layout on removable drives.
        Path += @"\LAS AF";
        if (!Directory.Exists(Path))
        {
          Directory.CreateDirectory(Path);
        }
        Path = Path + @"\" + UserFile.FileName;

        UserFile pUserFile = new UserFile();
        pUserFile.UserName = UserName;
        pUserFile.PathAndFileName = Path;
        pUserFile.Save();
        return true;
      }
      catch (Exception ex)
      {
        DebugTracer dt = new DebugTracer();
        dt.Write(ex);
        dt.Trace();
      }
      return false;
    }


    /// <summary>
    /// Gibt einen der Werte "AutoSearch","Free", "WinNTUser", "None", "" bzw.
    /// </summary>
    /// <returns></returns>
    public static string EvalDiversionFile()
    {
      string sType = "";
      try
      {
        //path zur Divesions-Fileless
        string sFileName = GetUserPathDiversionFileName();
        // A missing diversion file reports the literal "None", which CheckUserPathDiversion
        // compares against.
        if (!File.Exists(sFileName)) return "None";

        UserPathDiversionFile pUserPathDiversionFile = new UserPathDiversionFile();
        pUserPathDiversionFile.PathAndFileName = sFileName;
        pUserPathDiversionFile.Load();
        sType = pUserPathDiversionFile.Type;
      }
      catch (Exception ex)
      {
        DebugTracer dt = new DebugTracer();
        dt.Write(ex);
        dt.Trace();
      }
      // Returns an empty string if the file exists but cannot be loaded.
      return sType;
    }

    public static string CheckAndDrivePath(DriveInfo d)
    {
      string sPath = "";
      //checken ob path im drice vorhanden ist
      if (!d.IsReady) return "";
      // Drives whose root has no directory are skipped before RootDirectory is used.
      if (d.DriveType == DriveType.NoRootDirectory) return "";

      //floppys schliessen wir aus ..:
      if (d.RootDirectory.FullName.IndexOf("A") < 0 &&
         d.RootDirectory.FullName.IndexOf("B") < 0 &&
         d.RootDirectory.FullName.IndexOf("C") < 0)
      {
        string sNewPath = d.RootDirectory.FullName + @"LAS AF";
        // A drive counts only if "LAS AF" and the user file both exist and the folder passes the
        // write probe. Otherwise the empty string is returned.
        if (Directory.Exists(sNewPath) && File.Exists(sNewPath + "\\" + UserFile.FileName))
        {
          //we got it...check write access rights
          try
          {
            CheckWriteAccessRights("Diversion", sNewPath);
            sPath = sNewPath;
          }
          catch { }
        }
      }
      return sPath;
    }

    /// <summary>
    /// Gibt alle Laufwerke  mit LASAF-Pfaddaten zurück
    /// </summary>
    /// <returns></returns>
    public static DriveInfo[] SearchUserDrives()
    {
      DriveInfo[] all = DriveInfo.GetDrives();
      ArrayList list = new ArrayList();
      foreach (DriveInfo d in all)
      {
        if (d.IsReady && CheckAndDrivePath(d).Length>0)
        {
          list.Add(d);
        }
      }
      return (DriveInfo[])list.ToArray(typeof(DriveInfo));
    }

    public static bool SetUSBStick()
    {
      bool bRet = false;

      string sType = EvalDiversionFile();

      //alle Laufwerke testen...:
      DriveInfo[] arrFound = SearchUserDrives();

      string sSelectedPath = null;
      // One match is used without asking. Several matches open a picker, and only then is the
      // chosen path written back to the diversion file.
      if (arrFound.Length == 1)
      {
        sSelectedPath = CheckAndDrivePath(arrFound[0]);
      }
      else if (arrFound.Length > 1)
      {
        CommonDataStructures.Forms.SelectUSBUserForm f = new SelectUSBUserForm();
        if (f.ShowDialog() == DialogResult.OK)
        {
          sSelectedPath = f.SelectedPath;
          SetDiversion(sType, sSelectedPath);
        }
      }

      if (sSelectedPath != null)
      {
        //sSelParh enthält gewählten Pfad...
        SetUserDataPath(sSelectedPath);
        bRet = true;
      }

      return bRet;
    }

    /// <summary>
    /// Wertet die Diversion-Datei aus und setzt den UserData-Path auf das jeweilige Umleitungsziel.
    /// </summary>
    private static void CheckUserPathDiversion()
    {
      bool bSuccess = false;
      // AutoSearch turns off the failure message, so finding no drive falls back to the default
      // folder silently.
      bool bMessage = true;
      try
      {
        string sDiversionType = EvalDiversionFile();
        if (sDiversionType.CompareTo("AutoSearch") == 0)
        {
          bMessage = false;
          bSuccess = SetUSBStick();
        }
        else if (sDiversionType.CompareTo("WinNTUser") == 0)
        {
          string sPath = GetWinNTUserDataPath();
          CheckWriteAccessRights("Diversion", sPath);
          SetUserDataPath(sPath);
          bSuccess = true;
        }
        else if (sDiversionType.CompareTo("Free") == 0)
        {
          string sDiverisonPath = GetUserPathDiversionFileName();
          UserPathDiversionFile pUserPathDiversionFile = new UserPathDiversionFile();
          pUserPathDiversionFile.PathAndFileName = sDiverisonPath;
          pUserPathDiversionFile.Load();
          // A Free diversion whose folder no longer exists leaves the default path in place and
          // shows the failure message.
          if (Directory.Exists(pUserPathDiversionFile.LastUsedPath))
          {
            CheckWriteAccessRights("Diversion", pUserPathDiversionFile.LastUsedPath);
            SetUserDataPath(pUserPathDiversionFile.LastUsedPath);
            bSuccess = true;
          }
        }
        else if (sDiversionType.CompareTo("None") == 0)
        {
          bSuccess = true;
        }

      }
      catch (Exception ex)
      {
        DebugTracer dt = new DebugTracer();
        dt.Write(ex);
        dt.Trace();
      }

      // Exceptions are only traced. On any failure the cached user data path stays at whatever was
      // set before this call.
      if (!bSuccess)
      {
        if (bMessage)
        {
          RALVONOMessageBox.Show(ResObj.Instance.GetString("ID_AppEnvironment_MessageBox1"));
        }
      }
    }





    /// <summary>
    /// Testet die im USerData-Pfad gesetzten Verzeichnisse auf Zugriffsrechte.
    /// Bei Fehler erfolgt eine Exception-Meldung.
    /// </summary>
    public static void InitUserPath()
    {
      //cache für path löschen
      m_UserName = null;
      // Both caches are cleared so this call resolves everything again, for example after
      // switching users or drives.
      m_UserDataPath = null;

      //Prüfung für User-Path-Zugriff
      CheckWriteAccessRights("User", GetDefaultUserDataPath());

      // This must run before CheckUserPathDiversion, because it may write the WinNTUser diversion
      // that the next step reads.
      CheckFileDiversionToWinNTFolder();
      // wg Umlenkung: Die USerData kommen ggf. auf einen USB-Stick
      CheckUserPathDiversion();

      // The user name is read after the diversion so that it comes from the user file in the final
      // data folder.
      CheckUserName();

      // The probe runs again on the folder actually chosen, which may now be a diverted folder.
      CheckWriteAccessRights("User", GetUserDataPath());


      CheckWriteAccessRights("Application Data", GetApplicationDataPath());

      //Init der Help-Datei
      GetHelpDataPath();

      CheckWriteAccessRights("User Settings Path", GetUserSettingsPath());

      if (!LicenseHelper.IsFreeVersion)
      {
        // nur beim starten Verzeichnisstruktur anlegen
        GetAlrinorSpectralDatabasePath();
      }

      CheckWriteAccessRights("User Spectral Database", GetUserSpectralDatabasePath());

      //Feuern der ChangeUserPath-Message
      PostMessage_ChangeUserPath msg = new PostMessage_ChangeUserPath();
      // Posted only after every check has passed. An access failure above throws, so listeners
      // never see a half-set-up path.
      msg.Fire();
    }


    /// <summary>
    /// Bestimmt den aktuellen Pfad, unter dem UserDaten gespeichert werden.
    /// Stellt sicher, dass sie auch geschrieben werden können.
    /// </summary>
    /// <returns></returns>
    public static string GetUserDataPath()
    {
      // Returns the cached value even if that folder has since been removed. Only InitUserPath or
      // SetUserDataPath reset it.
      if (m_UserDataPath != null) return m_UserDataPath;
      //wir verwenden einen bestimmten Path als User-Data
      m_UserDataPath = GetDefaultUserDataPath();
      return m_UserDataPath;
    }

    /// <summary>
    /// Ermittelt den Standard-Userdata-Path
    /// </summary>
    /// <returns></returns>
    private static string GetDefaultUserDataPath()
    {
      //den Standard-Path verwenden...:
      string sUserPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);//welcome Windows2003 Server
      sUserPath += @"\VelmeTro";

      // 13.3.2006 v1.2.0 Sicherstellen, dass TOP-Folder existiert: bei User-Accounts ohne administrator- Rechte
      // kommt es sonst zu einer Exception
      if (!Directory.Exists(sUserPath))
      {
        // The parent folder is created first and then the product folder, one level at a time.
        Directory.CreateDirectory(sUserPath);
      }

      if (LicenseHelper.IsFreeVersion)
      {
        sUserPath += @"\LAS AF Lite";
      }
      else
      {
        sUserPath += @"\LAS AF";
      }

      // 13.3.2006 v1.2.0 Sicherstellen, dass TOP-Folder existiert: bei User-Accounts ohne administrator- Rechte
      // kommt es sonst zu einer Exception
      if (!Directory.Exists(sUserPath))
      {
        Directory.CreateDirectory(sUserPath);
      }

      return sUserPath;
    }

    private static string GetWinNTUserDataPath()
    {
      //hier der Windows-Path
      string sHomeShare = Environment.GetEnvironmentVariable("HOMESHARE");
      string sWinNTUserPath = Environment.GetEnvironmentVariable("USERPROFILE");
      // With HOMESHARE set, HOMEDRIVE+HOMEPATH (the mapped network home) replaces USERPROFILE.
      if (sHomeShare != null && sHomeShare.Length > 0)
      {
        string sHomeDrive = Environment.GetEnvironmentVariable("HOMEDRIVE");
        string sHomePath = Environment.GetEnvironmentVariable("HOMEPATH");
        if (sHomeDrive != null && sHomePath != null)
        {
          sWinNTUserPath = sHomeDrive + sHomePath;
        }
      }
      if (sWinNTUserPath == null) sWinNTUserPath = "";
      // If no usable home folder is found, it falls back to local application data.
      if (sWinNTUserPath.Length == 0 || !Directory.Exists(sWinNTUserPath))
      {
        sWinNTUserPath = Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData); // win2003 Fix: wenn User nicht angemeldet ist, kommt sonst eine exception
      }

      if (!LicenseHelper.IsFreeVersion)
      {
        // The full product uses "LASAF" with no space here, unlike the "LAS AF" folder names used
        // elsewhere.
        sWinNTUserPath += @"\LASAF";
      }
      else
      {
        sWinNTUserPath += @"\LAS AF Lite";
      }

      // Collapses doubled separators, for example when HOMEPATH is "\" and the name is added after
      // it. This would also shorten a leading UNC "\\".
      sWinNTUserPath = sWinNTUserPath.Replace(@"\\", @"\");

      // 13.3.2006 v1.2.0 Sicherstellen, dass TOP-Folder existiert: bei User-Accounts ohne administrator- Rechte
      // kommt es sonst zu einer Exception
      if (!Directory.Exists(sWinNTUserPath))
      {
        Directory.CreateDirectory(sWinNTUserPath);
      }
      return sWinNTUserPath;
    }

    /// <summary>
    /// Bestimmt den Basis-Pfad der Anwendungsdaten oder erstellt diesen.
    /// </summary>
    /// <returns></returns>
    public static string GetApplicationDataRootPath()
    {
      // The full product keeps profiles next to the exe. Only the Lite build moves them to the
      // shared data folder, and it falls back to the exe folder if that fails.
      string sPath = GetExePath();
      if (LicenseHelper.IsFreeVersion)
      {
        // 17.05.05 v.1.1.1801: Protocol etc for FREE version under AllUsers-Path otherwise there is no write access
        // when running with non-Admin authority
        try
        {
          sPath = Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
          sPath += @"\VelmeTro\";
          if (!Directory.Exists(sPath))
          {
            Directory.CreateDirectory(sPath);
          }

          // The path ends with a separator, so GetApplicationDataPath produces "...\LAS AF
          // Lite\\Profiles".
          sPath += @"LAS AF Lite\";
          if (!Directory.Exists(sPath))
          {
            Directory.CreateDirectory(sPath);
          }
        }
        catch
        {
          sPath = GetExePath();
        }
      }

      return sPath;
    }

    /// <summary>
    /// Ist der derzeitiger Pfad der Standard-Pfad
    /// </summary>
    /// <returns></returns>
    public static bool IsCurrentPathDefaultPath()
    {
      // A null cache counts as default, because GetUserDataPath would resolve it to the default
      // folder.
      if (m_UserDataPath == null) return true;
      // The comparison is ordinal and case-sensitive, so a case difference counts as non-default.
      // Calling it also creates the default folders.
      if (m_UserDataPath.CompareTo(GetDefaultUserDataPath()) == 0) return true;
      return false;
    }

    /// <summary>
    /// Bestimmt den Absoluten Pfad zu den Anwendungsdaten
    /// oder erstellt diesen.
    /// /Profiles genannt.
    /// </summary>
    /// <returns></returns>
    public static string GetApplicationDataPath()
    {
      string sPath = GetApplicationDataRootPath();
      sPath += @"\Profiles";
      if (!Directory.Exists(sPath))
      {
        Directory.CreateDirectory(sPath);
      }

      return sPath;
    }

    /// <summary>
    /// Bestimmt den zu den KM User/Data-Dateien passenden Potentiellen Help-Verzeichnispath.
    /// Es erfolgt kein Test auf Existenz.
    /// </summary>
    /// <returns></returns>
    public static string GetHelpDataPath()
    {
      string sPath = GetExePath() + @"\UserHelp";
      return sPath;
    }


    /// <summary>
    /// Returns the USER Settings folder. If this folder did not exist,
    /// it will be created.
    /// </summary>
    /// <returns>folder path to user settings.</returns>
    public static string GetUserSettingsPath()
    {
      string sPath = GetUserDataPath() + @"\Instrument Parameter Settings";
      if (!Directory.Exists(sPath))
      {
        Directory.CreateDirectory(sPath);
      }
      
      return sPath;
    }

    public static string GetUserSettingsPathFCS()
    {
      string sPath = GetUserDataPath() + @"\Instrument Parameter Settings FCS";
      if (!Directory.Exists(sPath))
      {
        Directory.CreateDirectory(sPath);
      }

      return sPath;
    }

    /// <summary>
    /// Bestimmt den Pfad auf User-Specifische Reference ROI
    /// </summary>
    /// <returns></returns>
    public static string GetUserRefereceROIPath()
    {
      string sPath = GetUserDataPath() + @"\Reference ROIs";
      if (!Directory.Exists(sPath))
      {
        Directory.CreateDirectory(sPath);
      }

      return sPath;
    }


    public static string GetLanguageName(int nLanguage)
    {
        string sLanguageName;     

        switch (nLanguage)
        {
            case (int)eHelpLanguage.EnglishHelp:
                sLanguageName = ResObj.Instance.GetString("ID_AppEnvironment_HelpEnglish");
                break;

            case (int)eHelpLanguage.FrenchHelp:
                sLanguageName = ResObj.Instance.GetString("ID_AppEnvironment_HelpFrench");
                break;

            case (int)eHelpLanguage.GermanHelp:
                sLanguageName = ResObj.Instance.GetString("ID_AppEnvironment_HelpGerman");
                break;

            case (int)eHelpLanguage.ItalianHelp:
                sLanguageName = ResObj.Instance.GetString("ID_AppEnvironment_HelpItalian");
                break;

            case (int)eHelpLanguage.SpanishHelp:
                sLanguageName = ResObj.Instance.GetString("ID_AppEnvironment_HelpSpanish");
                break;

            case (int)eHelpLanguage.DanishHelp:
                sLanguageName = ResObj.Instance.GetString("ID_AppEnvironment_HelpDanish");
                break;

            case (int)eHelpLanguage.ChineseHelp:
                sLanguageName = ResObj.Instance.GetString("ID_AppEnvironment_HelpChinese");
                break;

            case (int)eHelpLanguage.JapanHelp:
                sLanguageName = ResObj.Instance.GetString("ID_AppEnvironment_HelpJapan");
                break;

            default:
                // Unknown language numbers fall back to the English name.
                sLanguageName = ResObj.Instance.GetString("ID_AppEnvironment_HelpEnglish");
                break;
        }

        return sLanguageName;

    }

    public static string GetUserHelpFileName(int nLanguage)
    {
        String sHelpShortFile;

        switch (nLanguage)
        {
            case (int)eHelpLanguage.EnglishHelp:
                sHelpShortFile = AppEnvironment.GetLanguageName(nLanguage);
                break;

            case (int)eHelpLanguage.FrenchHelp:
                sHelpShortFile = AppEnvironment.GetLanguageName(nLanguage);
                break;

            case (int)eHelpLanguage.GermanHelp:
                sHelpShortFile = AppEnvironment.GetLanguageName(nLanguage);
                break;

            case (int)eHelpLanguage.ItalianHelp:
                sHelpShortFile = AppEnvironment.GetLanguageName(nLanguage);
                break;

            case (int)eHelpLanguage.SpanishHelp:
                sHelpShortFile = AppEnvironment.GetLanguageName(nLanguage);
                break;

            case (int)eHelpLanguage.DanishHelp:
                sHelpShortFile = AppEnvironment.GetLanguageName(nLanguage);
                break;

            case (int)eHelpLanguage.ChineseHelp:
                sHelpShortFile = AppEnvironment.GetLanguageName(nLanguage);
                break;

            case (int)eHelpLanguage.JapanHelp:
                sHelpShortFile = AppEnvironment.GetLanguageName(nLanguage);
                break;

            default:
                sHelpShortFile = AppEnvironment.GetLanguageName(nLanguage);
                break;
        }

        //The helpname has to be the same like in the dhparser
        String sHelpName = "UserHelp" + sHelpShortFile + ".chm";

        return sHelpName;
    }

    public static string FluorochromeDotExtension
    {
      get { return m_sFluorochromeSettingsDotExtension; }
    }

    public static string GetAlrinorSpectralDatabasePath()
    {
      // The Lite version gets an empty string and no folder. Callers must handle "" before
      // combining paths.
      if (LicenseHelper.IsFreeVersion)
      {
        return "";
      }
      
      string sPath = GetAppRootPath() + @"\SpectralDatabase";
      if (!Directory.Exists(sPath))
      {
        Directory.CreateDirectory(sPath);
      }

      return sPath;
    }

    public static string GetAlrinorSlideTemplatesPath()
    {
      if (LicenseHelper.IsFreeVersion)
      {
        return "";
      }

      string sPath = GetAppRootPath() + @"\Slide Templates";
      if (!Directory.Exists(sPath))
      {
        Directory.CreateDirectory(sPath);
      }

      return sPath;
    }

    public static string GetUserSpectralDatabasePath()
    {
      string sPath = GetUserDataPath() + @"\SpectralDatabase";

      if (!Directory.Exists(sPath))
      {
        Directory.CreateDirectory(sPath);
      }
      
      return sPath;
    }

    public static string GetFRETSEUserDataPath()
    {
        string sPath = GetUserDataPath() + @"\FRET_Coefficients";

        if (!Directory.Exists(sPath))
        {
            Directory.CreateDirectory(sPath);
        }

        return sPath;
    }


    // non-cached, see UserPath
    public static string GetROIChannelCalculatorPath()
    {
      string sPath = GetUserDataPath() + @"\Calculations\Calculations_ROIChannel";
      if (!Directory.Exists(sPath))
      {
        Directory.CreateDirectory(sPath);
      }

      return sPath;
    }

    // non-cached, see UserPath
    public static string GetGrynkiewizCalculationsPath()
    {
      string sPath = GetUserDataPath() + @"\Calculations\Calculations_Grynkiewiz";
      if (!Directory.Exists(sPath))
      {
        Directory.CreateDirectory(sPath);
      }

      return sPath;
    }

    // non-cached, see UserPath
    public static string GetFluorescenseCalculationsPath()
    {
      string sPath = GetUserDataPath() + @"\Calculations\Calculations_EphysFluorescense";
      if (!Directory.Exists(sPath))
      {
        Directory.CreateDirectory(sPath);
      }

      return sPath;
    }

    /// <summary>
    /// v2.6: Possibility to customize default save path: if there is a folder "users" or "user" on d:/-drive, then this is the default path instead of c:/
    /// NOTE: customizable paths in LAS AF: User Data (app settings), accessible via GetUserDataPath()
    ///                                     Base Data (application), not writable -> no custom setting permitted (at least 16.05.07)
    ///                                     Media Data ("savepath")
    ///                                     
    /// so to edit the default save path:   AppEnvironment.GetDefaultSavePath() must be called anywhere in the app
    /// 
    /// needed at the following places:
    /// - new mode
    /// - new mode wellplate, the edit path dialog
    /// - new mode colocalizeation, the save path
    /// - project format
    /// - new mode fret, the data path
    /// - reset defaults-function which is called after editing a projectname or datapath in the main form
    /// </summary>
    public static string GetDefaultSavePath()
    {

      string defSavePath = @"c:\";

      if (Directory.Exists(@"d:\"))
      {
        defSavePath = @"d:\";
      }

      if (Directory.Exists(@"d:\user"))
      {
        defSavePath = @"d:\user";
      }
      else if (Directory.Exists(@"d:\users"))
      {
        defSavePath = @"d:\users";
      }

      return defSavePath;
    }


  }

  /// <summary>
  /// Announces a change of user data path through MessageDecoupler; InitUserPath posts it.
  /// </summary>
  public class PostMessage_ChangeUserPath : IPostMessage
  {
    public static PostMessageEvent GetHandler()
    {
      return MessageDecoupler.GetHandler(typeof(PostMessage_ChangeUserPath));
    }

    public void Fire()
    {
      MessageDecoupler.PostMessage(this);
    }
  }
}
