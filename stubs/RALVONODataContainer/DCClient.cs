// Stands in for the native data container client: the store of elements of this process, logon,
// element lookup and creation, move, save and load, XML, temp directory, disk space, socket port
// and the change callback.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace RALVONODataContainer
{
  /// <summary> Reports the progress of a save or load, once per element. </summary>
  public unsafe delegate void DCProgressCallback(char* pCurrentElementName, int ElementNr, int NumberOfElements, double ProgressPercentage);

  /// <summary> Reports the IDs of the elements that changed. </summary>
  public unsafe delegate void DCChangeCallback(int* pElementIDs, int NumberOfElements);

  /// <summary>
  /// The data container client functions.
  /// </summary>
  public static unsafe class DCClient
  {
    #region Constants
    /// <summary> The ID of the root element that holds the open experiments. </summary>
    public const int    RootElementID = 1;
    /// <summary> The type tag of the root element. </summary>
    public const string RootTypeTag = "Root";

    public const int eChildTypeTestNoChildren   = 0;
    public const int eChildTypeTestAcceptAll    = 1;
    public const int eChildTypeTestPositiveList = 2;
    public const int eChildTypeTestNegativeList = 3;

    /// <summary> Address space taken at start-up so that large images find room later. </summary>
    private const int StartUpReserveBytes = 16 * 1024 * 1024;
    #endregion

    #region State
    private static readonly object          s_Lock = new object();
    private static int                      s_Depth;
    private static List<int>                s_Pending = new List<int>();
    private static Dictionary<int, DCNode>  s_Nodes;
    private static int                      s_NextID;
    private static string                   s_User = "";
    private static string                   s_Application = "";
    private static string                   s_TempDir = Path.GetTempPath();
    private static string                   s_LogFile;
    private static TcpListener              s_Listener;
    private static DCChangeCallback         s_ChangeCallback;
    private static Thread                   s_CallbackThread;
    private static SynchronizationContext   s_CallbackContext;
    private static IntPtr                   s_StartUpReserve = IntPtr.Zero;
    private static Dictionary<int, DCMemoryBlock> s_Accesses = new Dictionary<int, DCMemoryBlock>();
    private static int                      s_NextHandle = 1;
    #endregion

    #region Start and logon
    /// <summary> Sets the file the container writes its log lines to. </summary>
    public static void SetLogFileName(char* pFileName)
    {
      s_LogFile = DCStringFunctions.FromChars(pFileName);
    }

    /// <summary> Takes a block of memory at start-up, before the program fragments its address space. </summary>
    public static void AllocVirtualMemoryForStartUp()
    {
      if (s_StartUpReserve == IntPtr.Zero)
        s_StartUpReserve = Marshal.AllocHGlobal(StartUpReserveBytes);
    }

    /// <summary> Gives the start-up block back, so the container can use the room. </summary>
    public static void FreeVirtualMemoryForStartUp()
    {
      if (s_StartUpReserve != IntPtr.Zero)
        Marshal.FreeHGlobal(s_StartUpReserve);
      s_StartUpReserve = IntPtr.Zero;
    }

    /// <summary>
    /// Creates an empty container holding only the root element, and opens its socket on this
    /// machine. A container that exists already is kept.
    /// </summary>
    public static int Create()
    {
      Enter();
      try
      {
        if (s_Nodes == null)
        {
          s_Nodes  = new Dictionary<int, DCNode>();
          s_NextID = RootElementID;
          DCNode Root = NewNode(RootTypeTag, "Root", "", eChildTypeTestNegativeList, RootTypeTag);
          Root.Changed = false;
          s_Listener = new TcpListener(IPAddress.Loopback, 0);
          s_Listener.Start();
          Log("Container created");
        }
        return DCError.DC_OK;
      }
      finally { Leave(); }
    }

    /// <summary> True while a container exists. </summary>
    public static bool IsCreated
    {
      get { return s_Nodes != null; }
    }

    /// <summary>
    /// Drops the container with all elements and closes its socket. Memory that is still accessed
    /// stays valid until the access is released.
    /// </summary>
    public static void Destroy()
    {
      Enter();
      try
      {
        if (s_Nodes == null)
          return;
        foreach (DCNode Node in s_Nodes.Values)
          ReleaseNode(Node);
        s_Nodes = null;
        s_Listener.Stop();
        s_Listener = null;
        s_Pending.Clear();
        Log("Container destroyed");
      }
      finally { Leave(); }
    }

    /// <summary> Logs a user and an application on; new elements belong to this application. </summary>
    public static int LogOn(char* pUserName, char* pApplicationName)
    {
      Enter();
      try
      {
        if (s_Nodes == null)
          return DCError.DC_ERR_NOT_INITIALIZED;
        s_User        = DCStringFunctions.FromChars(pUserName);
        s_Application = DCStringFunctions.FromChars(pApplicationName);
        Log("Log on " + s_User + " / " + s_Application);
        return DCError.DC_OK;
      }
      finally { Leave(); }
    }

    /// <summary> Logs the current user and application off. </summary>
    public static int LogOff()
    {
      Enter();
      try
      {
        if (s_Nodes == null)
          return DCError.DC_ERR_NOT_INITIALIZED;
        Log("Log off " + s_User + " / " + s_Application);
        s_User = "";
        s_Application = "";
        return DCError.DC_OK;
      }
      finally { Leave(); }
    }

    /// <summary>
    /// Sets the function that receives the IDs of changed elements; null stops the reports. They
    /// reach it on the thread that set it: changes made on another thread (the hardware server's
    /// scan) are posted to that thread's message loop.
    /// </summary>
    public static void SetChangeCallback(DCChangeCallback Callback)
    {
      s_ChangeCallback = Callback;
      s_CallbackThread = Thread.CurrentThread;
      s_CallbackContext = SynchronizationContext.Current;
    }
    #endregion

    #region Elements
    /// <summary> Returns the handle of an element. </summary>
    public static int GetElement(int ElementID, CDCObject** ppObject)
    {
      Enter();
      try
      {
        DCNode Node;
        int Error = Find(ElementID, out Node);
        if (Error == DCError.DC_OK)
          *ppObject = Node.Handle;
        return Error;
      }
      finally { Leave(); }
    }

    /// <summary>
    /// Creates an element of the given type. ParentID 0 leaves it without parent. The child type
    /// test and the comma separated type list decide which children it accepts.
    /// </summary>
    public static int CreateElement(char* pTypeTag, char* pName, char* pComment, int ParentID,
      int ChildTypeTest, char* pChildTypes, CDCObject** ppObject)
    {
      Enter();
      try
      {
        DCNode Parent = null;
        string TypeTag = DCStringFunctions.FromChars(pTypeTag);
        if (s_Nodes == null)
          return DCError.DC_ERR_NOT_INITIALIZED;
        if (ParentID != 0)
        {
          int Error = Find(ParentID, out Parent);
          if (Error != DCError.DC_OK)
            return Error;
          if (!Parent.Accepts(TypeTag))
            return DCError.DC_ERR_CHILD_REFUSED;
        }
        DCNode Node = NewNode(TypeTag, DCStringFunctions.FromChars(pName), DCStringFunctions.FromChars(pComment),
          ChildTypeTest, DCStringFunctions.FromChars(pChildTypes));
        if (Parent != null)
          Link(Parent, Node);
        *ppObject = Node.Handle;
        return DCError.DC_OK;
      }
      finally { Leave(); }
    }

    /// <summary>
    /// Moves an element below a new parent; NewParentID 0 takes it out of the tree.
    /// </summary>
    public static int MoveElement(int ElementID, int NewParentID)
    {
      Enter();
      try
      {
        DCNode Node, Parent = null;
        int Error = Find(ElementID, out Node);
        if (Error == DCError.DC_OK && NewParentID != 0)
          Error = Find(NewParentID, out Parent);
        if (Error != DCError.DC_OK)
          return Error;
        if (Parent == null)
        {
          if (Node.ID == RootElementID)
            return DCError.DC_ERR_ROOT;
          Unlink(Node);
          return DCError.DC_OK;
        }
        return AddChild(Parent, Node);
      }
      finally { Leave(); }
    }
    #endregion

    #region Save, load and XML
    /// <summary> Bytes a save of the element and all elements below it will write, about. </summary>
    public static int EstimateSaveElementSize(int ElementID, UInt64* pSize)
    {
      Enter();
      try
      {
        DCNode Node;
        int Error = Find(ElementID, out Node);
        if (Error != DCError.DC_OK)
          return Error;
        List<DCNode> Nodes = new List<DCNode>();
        Node.Collect(Nodes);
        UInt64 Size = 0;
        foreach (DCNode Each in Nodes)
        {
          // Memory is written as base64, four characters for three bytes.
          Size += 1024 + (Each.MemorySize + 2) / 3 * 4 + (UInt64)Each.TimeStamps.Count * 21;
          foreach (DCAttachmentEntry Entry in Each.Attachments)
            Size += (UInt64)Entry.Xml.Length * 2;
        }
        *pSize = Size;
        return DCError.DC_OK;
      }
      finally { Leave(); }
    }

    /// <summary>
    /// Writes the element with all elements below it to a file. The element is then saved, unchanged
    /// below and remembers the file as its path.
    /// </summary>
    public static int SaveElement(int ElementID, char* pFileName, DCProgressCallback Progress)
    {
      Enter();
      try
      {
        DCNode Node;
        int Error = Find(ElementID, out Node);
        if (Error != DCError.DC_OK)
          return Error;
        string FileName = DCStringFunctions.FromChars(pFileName);
        try
        {
          using (FileStream Stream = new FileStream(FileName, FileMode.Create, FileAccess.Write))
            DCSerializer.Write(Node, Stream, Progress, true, true);
        }
        catch (IOException e)
        {
          Log("Save " + FileName + ": " + e.Message);
          return DCError.DC_ERR_FILE;
        }
        catch (UnauthorizedAccessException e)
        {
          Log("Save " + FileName + ": " + e.Message);
          return DCError.DC_ERR_FILE;
        }
        List<DCNode> Nodes = new List<DCNode>();
        Node.Collect(Nodes);
        foreach (DCNode Each in Nodes)
          Each.Changed = false;
        Node.Saved = true;
        Node.Path  = FileName;
        // Its saved state and path changed: reported, so trees drop its change mark.
        Touch(Node, CDCStatus.eElement, false);
        return DCError.DC_OK;
      }
      finally { Leave(); }
    }

    /// <summary>
    /// Reads an element with all elements below it from a file made by SaveElement. The elements
    /// get new IDs; ParentID 0 leaves the loaded element without parent.
    /// </summary>
    public static int LoadElement(int ParentID, char* pFileName, DCProgressCallback Progress, int* pLoadedID)
    {
      Enter();
      try
      {
        string FileName = DCStringFunctions.FromChars(pFileName);
        DCNode Parent = null;
        int Error = (s_Nodes == null) ? DCError.DC_ERR_NOT_INITIALIZED : DCError.DC_OK;
        if (Error == DCError.DC_OK && ParentID != 0)
          Error = Find(ParentID, out Parent);
        if (Error != DCError.DC_OK)
          return Error;
        DCNode Node;
        try
        {
          using (FileStream Stream = new FileStream(FileName, FileMode.Open, FileAccess.Read))
            Error = DCSerializer.Read(Stream, Progress, out Node);
        }
        catch (IOException e)
        {
          Log("Load " + FileName + ": " + e.Message);
          return DCError.DC_ERR_FILE;
        }
        catch (UnauthorizedAccessException e)
        {
          Log("Load " + FileName + ": " + e.Message);
          return DCError.DC_ERR_FILE;
        }
        if (Error != DCError.DC_OK)
          return Error;
        List<DCNode> Nodes = new List<DCNode>();
        Node.Collect(Nodes);
        foreach (DCNode Each in Nodes)
          Each.Changed = false;
        Node.Saved = true;
        Node.Path  = FileName;
        if (Parent != null)
        {
          Error = AddChild(Parent, Node);
          if (Error != DCError.DC_OK)
          {
            DeleteNode(Node);
            return Error;
          }
        }
        *pLoadedID = Node.ID;
        return DCError.DC_OK;
      }
      finally { Leave(); }
    }

    /// <summary> Serialises the element with all elements below it to an XML text. </summary>
    public static int SaveElementToXML(int ElementID, CDCString* pXML)
    {
      Enter();
      try
      {
        DCNode Node;
        int Error = Find(ElementID, out Node);
        if (Error != DCError.DC_OK)
          return Error;
        using (MemoryStream Stream = new MemoryStream())
        {
          DCSerializer.Write(Node, Stream, null, true, true);
          DCStringFunctions.Set(pXML, new UTF8Encoding(false).GetString(Stream.ToArray()));
        }
        return DCError.DC_OK;
      }
      finally { Leave(); }
    }

    /// <summary> Describes the element alone, without the elements below it and without its memory, in XML. </summary>
    public static int GetElementXML(int ElementID, CDCString* pXML)
    {
      Enter();
      try
      {
        DCNode Node;
        int Error = Find(ElementID, out Node);
        if (Error != DCError.DC_OK)
          return Error;
        using (MemoryStream Stream = new MemoryStream())
        {
          DCSerializer.Write(Node, Stream, null, false, false);
          DCStringFunctions.Set(pXML, new UTF8Encoding(false).GetString(Stream.ToArray()));
        }
        return DCError.DC_OK;
      }
      finally { Leave(); }
    }

    /// <summary> Makes new elements, without parent, from an XML text made by SaveElementToXML. </summary>
    public static int LoadElementFromXML(char* pXML, int* pNewElementID)
    {
      Enter();
      try
      {
        if (s_Nodes == null)
          return DCError.DC_ERR_NOT_INITIALIZED;
        DCNode Node;
        string Xml = DCStringFunctions.FromChars(pXML);
        int Error = DCSerializer.Read(new MemoryStream(new UTF8Encoding(false).GetBytes(Xml)), null, out Node);
        if (Error == DCError.DC_OK)
          *pNewElementID = Node.ID;
        return Error;
      }
      finally { Leave(); }
    }
    #endregion

    #region Machine
    /// <summary> The directory the container keeps its temporary files in. </summary>
    public static void GetTempDirPath(CDCString* pPath)
    {
      DCStringFunctions.Set(pPath, s_TempDir);
    }

    /// <summary> Sets the temporary directory; refused when the directory does not exist. </summary>
    public static int SetTempDirPath(char* pPath)
    {
      string Dir = DCStringFunctions.FromChars(pPath);
      if (Dir.Length == 0 || !Directory.Exists(Dir))
        return DCError.DC_ERR_FILE;
      s_TempDir = Dir;
      return DCError.DC_OK;
    }

    /// <summary> Free bytes on the drive of the temporary directory. </summary>
    public static UInt64 GetFreeDiskSpace()
    {
      DriveInfo Drive = new DriveInfo(Path.GetPathRoot(Path.GetFullPath(s_TempDir)));
      return (UInt64)Drive.AvailableFreeSpace;
    }

    /// <summary> The port of the container's socket on this machine; 0 without container. </summary>
    public static int GetSocketPort()
    {
      TcpListener Listener = s_Listener;
      return (Listener == null) ? 0 : ((IPEndPoint)Listener.LocalEndpoint).Port;
    }

    /// <summary> Writes the text of an error code into the string. </summary>
    public static void GetErrorDescription(int ErrorCode, CDCString* pDescription)
    {
      DCStringFunctions.Set(pDescription, DCError.GetDescription(ErrorCode));
    }
    #endregion

    #region Internal
    /// <summary>
    /// Enters the container. Calls nest; the change reports gathered meanwhile go out when the
    /// outermost call leaves, outside the lock.
    /// </summary>
    internal static void Enter()
    {
      Monitor.Enter(s_Lock);
      ++s_Depth;
    }

    internal static void Leave()
    {
      List<int> Changed = null;
      if (--s_Depth == 0 && s_Pending.Count > 0)
      {
        Changed   = s_Pending;
        s_Pending = new List<int>();
      }
      DCChangeCallback Callback = s_ChangeCallback;
      Monitor.Exit(s_Lock);
      if (Changed != null && Callback != null)
      {
        if (s_CallbackContext != null && Thread.CurrentThread != s_CallbackThread)
          s_CallbackContext.Post(delegate(object State) { Report(Callback, Changed); }, null);
        else
          Report(Callback, Changed);
      }
    }

    private static void Report(DCChangeCallback Callback, List<int> Changed)
    {
      int[] IDs = Changed.ToArray();
      fixed (int* pIDs = IDs)
        Callback(pIDs, IDs.Length);
    }

    internal static int Find(int ElementID, out DCNode Node)
    {
      Node = null;
      if (s_Nodes == null)
        return DCError.DC_ERR_NOT_INITIALIZED;
      if (!s_Nodes.TryGetValue(ElementID, out Node))
      {
        Log("Unknown element " + ElementID);
        return DCError.DC_ERR_UNKNOWN_ELEMENT;
      }
      return DCError.DC_OK;
    }

    /// <summary> Makes a node with a new ID and a handle; it belongs to the logged on application. </summary>
    internal static DCNode NewNode(string TypeTag, string Name, string Comment, int ChildTypeTest, string ChildTypes)
    {
      DCNode Node = new DCNode();
      Node.ID            = s_NextID++;
      Node.TypeTag       = TypeTag;
      Node.Name          = Name;
      Node.Comment       = Comment;
      Node.Owner         = s_Application;
      Node.TimeStamp     = DateTime.Now.ToFileTime();
      Node.ChildTypeTest = ChildTypeTest;
      foreach (string Type in ChildTypes.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
        Node.ChildTypes.Add(Type.Trim());
      Node.Handle = (CDCObject*)Marshal.AllocHGlobal(sizeof(CDCObject)).ToPointer();
      Node.Handle->m_ElementID = Node.ID;
      s_Nodes.Add(Node.ID, Node);
      Touch(Node, CDCStatus.eElement);
      return Node;
    }

    /// <summary> Counts a change in the element's status word, marks it changed and reports it. </summary>
    internal static void Touch(DCNode Node, int Which)
    {
      Touch(Node, Which, true);
    }

    /// <summary>
    /// Counts a change in the element's status word and reports it; the change flag is set only
    /// when MarkChanged is set, and then the elements above it, whose recursive change flag
    /// follows, are reported too.
    /// </summary>
    internal static void Touch(DCNode Node, int Which, bool MarkChanged)
    {
      switch (Which)
      {
        case CDCStatus.eElement:   ++Node.Status.m_Element;   break;
        case CDCStatus.eData:      ++Node.Status.m_Data;      break;
        case CDCStatus.eChildren:  ++Node.Status.m_Children;  break;
        case CDCStatus.eResources: ++Node.Status.m_Resources; break;
        case CDCStatus.eMemory:    ++Node.Status.m_Memory;    break;
      }
      if (MarkChanged)
        Node.Changed = true;
      for (DCNode Each = Node; Each != null; Each = MarkChanged ? Each.Parent : null)
        if (!s_Pending.Contains(Each.ID))
          s_Pending.Add(Each.ID);
    }

    /// <summary>
    /// Puts Child below Parent, out of its old place; refused for the root, for children the parent
    /// does not accept and for a parent that lies below the child.
    /// </summary>
    internal static int AddChild(DCNode Parent, DCNode Child)
    {
      if (Child.ID == RootElementID)
        return DCError.DC_ERR_ROOT;
      if (Child.Contains(Parent))
        return DCError.DC_ERR_CYCLE;
      if (!Parent.Accepts(Child.TypeTag))
        return DCError.DC_ERR_CHILD_REFUSED;
      Unlink(Child);
      Link(Parent, Child);
      return DCError.DC_OK;
    }

    private static void Link(DCNode Parent, DCNode Child)
    {
      Parent.Children.Add(Child);
      Child.Parent = Parent;
      // The parent's content changed; the child itself is unchanged, only reported.
      Touch(Parent, CDCStatus.eChildren);
      Touch(Child, CDCStatus.eElement, false);
    }

    private static void Unlink(DCNode Node)
    {
      if (Node.Parent == null)
        return;
      Node.Parent.Children.Remove(Node);
      Touch(Node.Parent, CDCStatus.eChildren);
      Touch(Node, CDCStatus.eElement, false);
      Node.Parent = null;
    }

    /// <summary> Removes the node and everything below it from the container. </summary>
    internal static int DeleteNode(DCNode Node)
    {
      if (Node.ID == RootElementID)
        return DCError.DC_ERR_ROOT;
      List<DCNode> Nodes = new List<DCNode>();
      Node.Collect(Nodes);
      foreach (DCNode Each in Nodes)
        if (Each.Locks > 0)
          return DCError.DC_ERR_LOCKED;
      Unlink(Node);
      foreach (DCNode Each in Nodes)
      {
        s_Nodes.Remove(Each.ID);
        ReleaseNode(Each);
        if (!s_Pending.Contains(Each.ID))
          s_Pending.Add(Each.ID);
      }
      return DCError.DC_OK;
    }

    private static void ReleaseNode(DCNode Node)
    {
      Node.Deleted = true;
      if (Node.Memory != null)
        Node.Memory.Release();
      Node.Memory = null;
      CDCImageDescription.Destroy(Node.Description);
      Node.Description = null;
    }

    /// <summary> Registers a new access or lock on a memory block and returns its handle. </summary>
    internal static int AddMemoryHandle(DCMemoryBlock Block)
    {
      ++Block.References;
      int Handle = s_NextHandle++;
      s_Accesses.Add(Handle, Block);
      return Handle;
    }

    /// <summary> Lets go of an access or lock; the block is freed with its last user. </summary>
    internal static void ReleaseMemoryHandle(int Handle)
    {
      DCMemoryBlock Block;
      if (s_Accesses.TryGetValue(Handle, out Block))
      {
        s_Accesses.Remove(Handle);
        Block.Release();
      }
    }

    internal static string Application
    {
      get { return s_Application; }
    }

    internal static void Log(string Line)
    {
      if (string.IsNullOrEmpty(s_LogFile))
        return;
      try
      {
        File.AppendAllText(s_LogFile, DateTime.Now.ToString("s") + " " + Line + Environment.NewLine);
      }
      catch (IOException)
      {
        // The log is best effort; the container works without it.
      }
    }
    #endregion
  }
}
