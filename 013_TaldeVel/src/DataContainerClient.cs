using System;
using System.Collections;
using RALVONODataContainer;

namespace TaldeVel
{
  /// <summary>
  /// Progress of a save or load: called once per element.
  /// </summary>
  public delegate void DMProgressCallback(string CurrentElementName, int ElementNr, int NumberOfElements, double ProgressPercentage);

  /// <summary>
  /// Receives the IDs of changed elements as the keys of the table.
  /// </summary>
  public delegate void DMChangeCallback(Hashtable ChangedElementIDs);

  /// <summary>
  /// The connection of this application to the data container (one per process).
  /// </summary>
  public class DataContainerClient : IDisposable
  {
    #region Fields
    /// <summary> The one instance, made by CreateAndInitInstance. </summary>
    private static DataContainerClient m_Instance;

    /// <summary> The factory shared by all wrappers. </summary>
    private DMObjectFactory m_Factory;

    /// <summary> The receiver of change reports. </summary>
    private DMChangeCallback m_ChangeCallback;

    /// <summary> Kept here so the native side can call it as long as the client lives. </summary>
    private DCChangeCallback m_NativeChangeCallback;
    #endregion

    #region Start
    /// <summary>
    /// Sets the name of the data container log file.
    /// </summary>
    public static void SetLogFileName(string LogFileName)
    {
      unsafe
      {
        fixed (char* pName = (LogFileName ?? ""))
          DCClient.SetLogFileName(pName);
      }
    }

    /// <summary>
    /// Takes memory at start-up, before the program fragments the address space.
    /// </summary>
    public static void AllocVirtualMemoryForStartUp()
    {
      DCClient.AllocVirtualMemoryForStartUp();
    }

    /// <summary>
    /// Gives the start-up memory back to the data container.
    /// </summary>
    public static void FreeVirtualMemoryForStartUp()
    {
      DCClient.FreeVirtualMemoryForStartUp();
    }

    /// <summary>
    /// Connects to the data container and makes the instance; a second call keeps the first
    /// instance.
    /// </summary>
    /// <returns>True when the instance exists</returns>
    public static bool CreateAndInitInstance()
    {
      if (m_Instance == null && DCClient.Create() == DCError.DC_OK)
        m_Instance = new DataContainerClient();
      return (m_Instance != null);
    }

    /// <summary>
    /// Returns the instance, null before CreateAndInitInstance.
    /// </summary>
    public static DataContainerClient Instance()
    {
      return m_Instance;
    }

    /// <summary>
    /// Constructor
    /// </summary>
    private DataContainerClient()
    {
      m_Factory = new DMObjectFactory();
      unsafe
      {
        m_NativeChangeCallback = new DCChangeCallback(OnNativeChange);
      }
      DCClient.SetChangeCallback(m_NativeChangeCallback);
    }

    /// <summary>
    /// Disconnects: the container with all its elements is dropped.
    /// </summary>
    public void Dispose()
    {
      DCClient.SetChangeCallback(null);
      DCClient.Destroy();
      if (m_Instance == this)
        m_Instance = null;
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Logs the user on for the application; elements created afterwards belong to it.
    /// </summary>
    public void LogOn(string UserName, string ApplicationName)
    {
      unsafe
      {
        fixed (char* pUser = (UserName ?? ""), pApplication = (ApplicationName ?? ""))
          DMException.Check(DCClient.LogOn(pUser, pApplication));
      }
    }

    /// <summary>
    /// Logs the user off.
    /// </summary>
    public void LogOff()
    {
      DMException.Check(DCClient.LogOff());
    }

    /// <summary>
    /// Returns the factory for element wrappers.
    /// </summary>
    public DMObjectFactory GetFactory()
    {
      return m_Factory;
    }

    /// <summary>
    /// Sets the receiver of change reports; null stops them.
    /// </summary>
    public void SetChangeCallback(DMChangeCallback Callback)
    {
      m_ChangeCallback = Callback;
    }
    #endregion

    #region Elements, files and XML
    /// <summary>
    /// Moves an element below another; NewParentID 0 takes it out of the tree.
    /// </summary>
    public bool MoveElement(int ElementID, int NewParentID)
    {
      DMException.Check(DCClient.MoveElement(ElementID, NewParentID));
      return true;
    }

    /// <summary>
    /// Returns about how many bytes saving the element with its children writes.
    /// </summary>
    public UInt64 EstimateSaveElementSize(int ElementID)
    {
      unsafe
      {
        UInt64 Size;
        DMException.Check(DCClient.EstimateSaveElementSize(ElementID, &Size));
        return Size;
      }
    }

    /// <summary>
    /// Saves the element with its children to a file.
    /// </summary>
    /// <returns>False when the file cannot be written</returns>
    public bool SaveElement(int ElementID, string FileName, DMProgressCallback Callback)
    {
      unsafe
      {
        int Error;
        fixed (char* pFileName = FileName)
          Error = DCClient.SaveElement(ElementID, pFileName, ToNative(Callback));
        return FileResult(Error);
      }
    }

    /// <summary>
    /// Loads an element with its children from a file written by SaveElement.
    /// </summary>
    /// <param name="ParentID">The new element's parent; 0 leaves it outside the tree</param>
    /// <param name="LoadedElementID">Receives the ID of the loaded element</param>
    /// <returns>False when the file cannot be read or is not a data container file</returns>
    public bool LoadElement(int ParentID, string FileName, DMProgressCallback Callback, ref int LoadedElementID)
    {
      unsafe
      {
        int Error, LoadedID = 0;
        fixed (char* pFileName = FileName)
          Error = DCClient.LoadElement(ParentID, pFileName, ToNative(Callback), &LoadedID);
        if (Error == DCError.DC_OK)
          LoadedElementID = LoadedID;
        return FileResult(Error);
      }
    }

    /// <summary>
    /// Returns the element with its children as XML.
    /// </summary>
    public string SaveElementToXML(int ElementID)
    {
      unsafe
      {
        CDCString Xml = new CDCString();
        DMException.Check(DCClient.SaveElementToXML(ElementID, &Xml));
        return WrapperTools.TakeDCString(&Xml);
      }
    }

    /// <summary>
    /// Makes new elements, outside the tree, from XML written by SaveElementToXML.
    /// </summary>
    /// <returns>False when the text is not data container XML</returns>
    public bool LoadElementFromXML(string XML, ref int NewElementID)
    {
      unsafe
      {
        int Error, NewID = 0;
        fixed (char* pXml = (XML ?? ""))
          Error = DCClient.LoadElementFromXML(pXml, &NewID);
        if (Error == DCError.DC_OK)
          NewElementID = NewID;
        return FileResult(Error);
      }
    }
    #endregion

    #region Machine
    /// <summary>
    /// Returns the directory for temporary data.
    /// </summary>
    public string GetTempDirPath()
    {
      unsafe
      {
        CDCString Path = new CDCString();
        DCClient.GetTempDirPath(&Path);
        return WrapperTools.TakeDCString(&Path);
      }
    }

    /// <summary>
    /// Sets the directory for temporary data.
    /// </summary>
    /// <returns>False when the directory does not exist</returns>
    public bool SetTempDirPath(string TempDirPath)
    {
      unsafe
      {
        fixed (char* pPath = (TempDirPath ?? ""))
          return (DCClient.SetTempDirPath(pPath) == DCError.DC_OK);
      }
    }

    /// <summary>
    /// Returns the free bytes on the drive of the temporary directory.
    /// </summary>
    public UInt64 GetFreeDiskSpace()
    {
      return DCClient.GetFreeDiskSpace();
    }

    /// <summary>
    /// Returns the port of the data container's socket.
    /// </summary>
    public int GetSocketPort()
    {
      return DCClient.GetSocketPort();
    }
    #endregion

    #region Helpers
    /// <summary>
    /// File and format errors are answered with false, all others are thrown.
    /// </summary>
    private static bool FileResult(int Error)
    {
      if (Error == DCError.DC_ERR_FILE || Error == DCError.DC_ERR_FORMAT)
        return false;
      DMException.Check(Error);
      return true;
    }

    private static unsafe DCProgressCallback ToNative(DMProgressCallback Callback)
    {
      if (Callback == null)
        return null;
      return delegate(char* pName, int ElementNr, int NumberOfElements, double ProgressPercentage)
      {
        Callback(new string(pName), ElementNr, NumberOfElements, ProgressPercentage);
      };
    }

    private unsafe void OnNativeChange(int* pElementIDs, int NumberOfElements)
    {
      DMChangeCallback Callback = m_ChangeCallback;
      if (Callback == null)
        return;
      Hashtable Table = new Hashtable();
      for (int i = 0; i < NumberOfElements; ++i)
        Table[pElementIDs[i]] = pElementIDs[i];
      Callback(Table);
    }
    #endregion
  }
}
