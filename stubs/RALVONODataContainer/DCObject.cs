// Stands in for the native data container's element handles (CDCObject, CDCImage) and their
// status words.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace RALVONODataContainer
{
  /// <summary>
  /// The five status words of an element; each counts the changes of one kind.
  /// </summary>
  public struct CDCStatus
  {
    public const int eElement = 0, eData = 1, eChildren = 2, eResources = 3, eMemory = 4;

    public uint m_Element;
    public uint m_Data;
    public uint m_Children;
    public uint m_Resources;
    public uint m_Memory;
  }

  /// <summary>
  /// The handle of an element. It stays valid for the life of the process; once the element is
  /// deleted its functions return DC_ERR_UNKNOWN_ELEMENT.
  /// </summary>
  public unsafe struct CDCObject
  {
    public int m_ElementID;

    public int GetElementID()
    {
      return m_ElementID;
    }

    public int GetTypeTag(CDCString* pTypeTag)
    {
      return Get(pTypeTag, 0);
    }

    public int GetName(CDCString* pName)
    {
      return Get(pName, 1);
    }

    public int SetName(char* pName)
    {
      return Set(pName, 1);
    }

    public int GetComment(CDCString* pComment)
    {
      return Get(pComment, 2);
    }

    public int SetComment(char* pComment)
    {
      return Set(pComment, 2);
    }

    public int GetOwnerApplicationName(CDCString* pOwner)
    {
      return Get(pOwner, 3);
    }

    public int GetPath(CDCString* pPath)
    {
      return Get(pPath, 4);
    }

    public int SetPath(char* pPath)
    {
      return Set(pPath, 4);
    }

    /// <summary> The parent's ID, 0 for an element outside the tree. </summary>
    public int GetParentID(int* pParentID)
    {
      DCClient.Enter();
      try
      {
        DCNode Node;
        int Error = DCClient.Find(m_ElementID, out Node);
        if (Error == DCError.DC_OK)
          *pParentID = (Node.Parent == null) ? 0 : Node.Parent.ID;
        return Error;
      }
      finally { DCClient.Leave(); }
    }

    public int GetNumberOfChildren(int* pNumber)
    {
      DCClient.Enter();
      try
      {
        DCNode Node;
        int Error = DCClient.Find(m_ElementID, out Node);
        if (Error == DCError.DC_OK)
          *pNumber = Node.Children.Count;
        return Error;
      }
      finally { DCClient.Leave(); }
    }

    public int GetChildID(int Index, int* pChildID)
    {
      DCClient.Enter();
      try
      {
        DCNode Node;
        int Error = DCClient.Find(m_ElementID, out Node);
        if (Error == DCError.DC_OK && (Index < 0 || Index >= Node.Children.Count))
          Error = DCError.DC_ERR_OUT_OF_RANGE;
        if (Error == DCError.DC_OK)
          *pChildID = Node.Children[Index].ID;
        return Error;
      }
      finally { DCClient.Leave(); }
    }

    public int GetStatus(CDCStatus* pStatus)
    {
      DCClient.Enter();
      try
      {
        DCNode Node;
        int Error = DCClient.Find(m_ElementID, out Node);
        if (Error == DCError.DC_OK)
          *pStatus = Node.Status;
        return Error;
      }
      finally { DCClient.Leave(); }
    }

    /// <summary> Puts the element with the given ID below this one. </summary>
    public int AddChild(int ChildID)
    {
      DCClient.Enter();
      try
      {
        DCNode Node, Child = null;
        int Error = DCClient.Find(m_ElementID, out Node);
        if (Error == DCError.DC_OK)
          Error = DCClient.Find(ChildID, out Child);
        if (Error == DCError.DC_OK)
          Error = DCClient.AddChild(Node, Child);
        return Error;
      }
      finally { DCClient.Leave(); }
    }

    /// <summary> Deletes the element and everything below it. </summary>
    public int Delete()
    {
      DCClient.Enter();
      try
      {
        DCNode Node;
        int Error = DCClient.Find(m_ElementID, out Node);
        if (Error == DCError.DC_OK)
          Error = DCClient.DeleteNode(Node);
        return Error;
      }
      finally { DCClient.Leave(); }
    }

    /// <summary>
    /// Copies the element, with everything below it when Recursive is set, into new elements
    /// outside the tree.
    /// </summary>
    public int Clone(bool Recursive, int* pNewID)
    {
      DCClient.Enter();
      try
      {
        DCNode Node;
        int Error = DCClient.Find(m_ElementID, out Node);
        if (Error == DCError.DC_OK)
          *pNewID = Copy(Node, null, Recursive).ID;
        return Error;
      }
      finally { DCClient.Leave(); }
    }

    public int GetChangeFlag(bool* pChanged)
    {
      return GetFlag(pChanged, false);
    }

    /// <summary> True when this element or one below it changed since it was last saved or reset. </summary>
    public int GetChangeFlagRecursive(bool* pChanged)
    {
      return GetFlag(pChanged, true);
    }

    public int SetChangeFlag(bool Changed)
    {
      return SetFlag(Changed, false);
    }

    public int ResetChangeFlagRecursive()
    {
      return SetFlag(false, true);
    }

    /// <summary> True once the element was saved to or loaded from a file. </summary>
    public int GetIsSavedFlag(bool* pSaved)
    {
      DCClient.Enter();
      try
      {
        DCNode Node;
        int Error = DCClient.Find(m_ElementID, out Node);
        if (Error == DCError.DC_OK)
          *pSaved = Node.Saved;
        return Error;
      }
      finally { DCClient.Leave(); }
    }

    /// <summary> The element's time stamp as a file time; pHasTimeStamp is false when it has none. </summary>
    public int GetTimeStamp(Int64* pFileTime, bool* pHasTimeStamp)
    {
      DCClient.Enter();
      try
      {
        DCNode Node;
        int Error = DCClient.Find(m_ElementID, out Node);
        if (Error == DCError.DC_OK)
        {
          *pFileTime     = Node.TimeStamp;
          *pHasTimeStamp = (Node.TimeStamp != 0);
        }
        return Error;
      }
      finally { DCClient.Leave(); }
    }

    /// <summary>
    /// Marks the element and everything below it to be encoded with the password; the password
    /// itself is not kept, only its hash.
    /// </summary>
    public int Encode(char* pPassword)
    {
      DCClient.Enter();
      try
      {
        DCNode Node;
        int Error = DCClient.Find(m_ElementID, out Node);
        if (Error != DCError.DC_OK)
          return Error;
        string Hash;
        using (SHA256 Sha = SHA256.Create())
          Hash = Convert.ToBase64String(Sha.ComputeHash(Encoding.UTF8.GetBytes(DCStringFunctions.FromChars(pPassword))));
        List<DCNode> Nodes = new List<DCNode>();
        Node.Collect(Nodes);
        foreach (DCNode Each in Nodes)
        {
          Each.PasswordHash = Hash;
          DCClient.Touch(Each, CDCStatus.eElement);
        }
        return DCError.DC_OK;
      }
      finally { DCClient.Leave(); }
    }

    #region Attachments and values
    /// <summary> Stores an XML text under a name and application; refused for an existing one unless Overwrite is set. </summary>
    public int SetAttachment(char* pName, char* pApplication, char* pXml, bool Overwrite)
    {
      DCClient.Enter();
      try
      {
        DCNode Node;
        int Error = DCClient.Find(m_ElementID, out Node);
        if (Error != DCError.DC_OK)
          return Error;
        string Name = DCStringFunctions.FromChars(pName), Application = DCStringFunctions.FromChars(pApplication);
        DCAttachmentEntry Entry = Node.FindAttachment(Name, Application);
        if (Entry != null && !Overwrite)
          return DCError.DC_ERR_ATTACHMENT_EXISTS;
        if (Entry == null)
        {
          Entry = new DCAttachmentEntry();
          Entry.Name = Name;
          Entry.Application = Application;
          Node.Attachments.Add(Entry);
        }
        Entry.Xml = DCStringFunctions.FromChars(pXml);
        DCClient.Touch(Node, CDCStatus.eResources);
        return DCError.DC_OK;
      }
      finally { DCClient.Leave(); }
    }

    public int GetAttachment(char* pName, char* pApplication, CDCString* pXml)
    {
      DCClient.Enter();
      try
      {
        DCNode Node;
        int Error = DCClient.Find(m_ElementID, out Node);
        if (Error != DCError.DC_OK)
          return Error;
        DCAttachmentEntry Entry = Node.FindAttachment(DCStringFunctions.FromChars(pName), DCStringFunctions.FromChars(pApplication));
        if (Entry == null)
          return DCError.DC_ERR_NO_ATTACHMENT;
        DCStringFunctions.Set(pXml, Entry.Xml);
        return DCError.DC_OK;
      }
      finally { DCClient.Leave(); }
    }

    public int RemoveAttachment(char* pName, char* pApplication)
    {
      DCClient.Enter();
      try
      {
        DCNode Node;
        int Error = DCClient.Find(m_ElementID, out Node);
        if (Error != DCError.DC_OK)
          return Error;
        DCAttachmentEntry Entry = Node.FindAttachment(DCStringFunctions.FromChars(pName), DCStringFunctions.FromChars(pApplication));
        if (Entry == null)
          return DCError.DC_ERR_NO_ATTACHMENT;
        Node.Attachments.Remove(Entry);
        DCClient.Touch(Node, CDCStatus.eResources);
        return DCError.DC_OK;
      }
      finally { DCClient.Leave(); }
    }

    /// <summary> Copies all attachments onto another element, replacing ones of the same name and application. </summary>
    public int CopyAttachmentsTo(int TargetID)
    {
      DCClient.Enter();
      try
      {
        DCNode Node, Target = null;
        int Error = DCClient.Find(m_ElementID, out Node);
        if (Error == DCError.DC_OK)
          Error = DCClient.Find(TargetID, out Target);
        if (Error != DCError.DC_OK)
          return Error;
        CopyAttachments(Node, Target);
        DCClient.Touch(Target, CDCStatus.eResources);
        return DCError.DC_OK;
      }
      finally { DCClient.Leave(); }
    }

    /// <summary> Stores a value of the element under a key. </summary>
    public int SetValue(char* pKey, char* pValue)
    {
      DCClient.Enter();
      try
      {
        DCNode Node;
        int Error = DCClient.Find(m_ElementID, out Node);
        if (Error != DCError.DC_OK)
          return Error;
        Node.Properties[DCStringFunctions.FromChars(pKey)] = DCStringFunctions.FromChars(pValue);
        DCClient.Touch(Node, CDCStatus.eData);
        return DCError.DC_OK;
      }
      finally { DCClient.Leave(); }
    }

    public int GetValue(char* pKey, CDCString* pValue)
    {
      DCClient.Enter();
      try
      {
        DCNode Node;
        string Value;
        int Error = DCClient.Find(m_ElementID, out Node);
        if (Error != DCError.DC_OK)
          return Error;
        if (!Node.Properties.TryGetValue(DCStringFunctions.FromChars(pKey), out Value))
          return DCError.DC_ERR_NO_VALUE;
        DCStringFunctions.Set(pValue, Value);
        return DCError.DC_OK;
      }
      finally { DCClient.Leave(); }
    }
    #endregion

    #region Memory
    /// <summary> Replaces the element's memory by a zeroed block of the given size. </summary>
    public int AllocateMemory(UInt64 Size)
    {
      DCClient.Enter();
      try
      {
        DCNode Node;
        int Error = DCClient.Find(m_ElementID, out Node);
        if (Error != DCError.DC_OK)
          return Error;
        if (Node.Locks > 0)
          return DCError.DC_ERR_LOCKED;
        try
        {
          Node.AllocateMemory(Size);
        }
        catch (OutOfMemoryException)
        {
          return DCError.DC_ERR_OUT_OF_MEMORY;
        }
        DCClient.Touch(Node, CDCStatus.eMemory);
        return DCError.DC_OK;
      }
      finally { DCClient.Leave(); }
    }

    public int GetMemorySize(UInt64* pSize)
    {
      DCClient.Enter();
      try
      {
        DCNode Node;
        int Error = DCClient.Find(m_ElementID, out Node);
        if (Error == DCError.DC_OK)
          *pSize = Node.MemorySize;
        return Error;
      }
      finally { DCClient.Leave(); }
    }

    /// <summary>
    /// Hands out Size bytes of the memory from Offset on. With FlushOnRelease the release counts as
    /// a change of the data.
    /// </summary>
    public int GetMemoryAccess(UInt64 Offset, UInt64 Size, bool FlushOnRelease, CDCMemoryAccess** ppAccess)
    {
      DCClient.Enter();
      try
      {
        DCNode Node;
        int Error = DCClient.Find(m_ElementID, out Node);
        if (Error != DCError.DC_OK)
          return Error;
        if (Node.Memory == null || Offset > Node.Memory.Size || Size > Node.Memory.Size - Offset)
          return DCError.DC_ERR_OUT_OF_RANGE;
        CDCMemoryAccess* pAccess = (CDCMemoryAccess*)System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(CDCMemoryAccess)).ToPointer();
        pAccess->m_pMemory         = (byte*)Node.Memory.Pointer.ToPointer() + Offset;
        pAccess->m_Size            = Size;
        pAccess->m_ElementID       = m_ElementID;
        pAccess->m_bFlushOnRelease = FlushOnRelease;
        pAccess->m_Handle          = DCClient.AddMemoryHandle(Node.Memory);
        *ppAccess = pAccess;
        return DCError.DC_OK;
      }
      finally { DCClient.Leave(); }
    }

    /// <summary>
    /// Keeps the memory in place until the lock is released; the element cannot be deleted nor
    /// its memory replaced meanwhile.
    /// </summary>
    public int LockMemory(bool ChangeMemoryFlagAfterRelease, CDCMemoryLock** ppLock)
    {
      DCClient.Enter();
      try
      {
        DCNode Node;
        int Error = DCClient.Find(m_ElementID, out Node);
        if (Error != DCError.DC_OK)
          return Error;
        if (Node.Memory == null)
          return DCError.DC_ERR_OUT_OF_RANGE;
        CDCMemoryLock* pLock = (CDCMemoryLock*)System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(CDCMemoryLock)).ToPointer();
        pLock->m_ElementID                     = m_ElementID;
        pLock->m_bChangeMemoryFlagAfterRelease = ChangeMemoryFlagAfterRelease;
        pLock->m_Handle                        = DCClient.AddMemoryHandle(Node.Memory);
        ++Node.Locks;
        *ppLock = pLock;
        return DCError.DC_OK;
      }
      finally { DCClient.Leave(); }
    }
    #endregion

    #region Helpers
    private int Get(CDCString* pValue, int Field)
    {
      DCClient.Enter();
      try
      {
        DCNode Node;
        int Error = DCClient.Find(m_ElementID, out Node);
        if (Error == DCError.DC_OK)
        {
          string[] Fields = { Node.TypeTag, Node.Name, Node.Comment, Node.Owner, Node.Path };
          DCStringFunctions.Set(pValue, Fields[Field]);
        }
        return Error;
      }
      finally { DCClient.Leave(); }
    }

    private int Set(char* pValue, int Field)
    {
      DCClient.Enter();
      try
      {
        DCNode Node;
        int Error = DCClient.Find(m_ElementID, out Node);
        if (Error != DCError.DC_OK)
          return Error;
        string Value = DCStringFunctions.FromChars(pValue);
        // A value set again unchanged changes nothing, so nothing is reported.
        if (Value == ((Field == 1) ? Node.Name : (Field == 2) ? Node.Comment : Node.Path))
          return DCError.DC_OK;
        if (Field == 1)
          Node.Name = Value;
        else if (Field == 2)
          Node.Comment = Value;
        else
          Node.Path = Value;
        DCClient.Touch(Node, CDCStatus.eElement);
        return DCError.DC_OK;
      }
      finally { DCClient.Leave(); }
    }

    private int GetFlag(bool* pChanged, bool Recursive)
    {
      DCClient.Enter();
      try
      {
        DCNode Node;
        int Error = DCClient.Find(m_ElementID, out Node);
        if (Error != DCError.DC_OK)
          return Error;
        List<DCNode> Nodes = new List<DCNode>();
        if (Recursive)
          Node.Collect(Nodes);
        else
          Nodes.Add(Node);
        *pChanged = Nodes.Exists(delegate(DCNode Each) { return Each.Changed; });
        return DCError.DC_OK;
      }
      finally { DCClient.Leave(); }
    }

    private int SetFlag(bool Changed, bool Recursive)
    {
      DCClient.Enter();
      try
      {
        DCNode Node;
        int Error = DCClient.Find(m_ElementID, out Node);
        if (Error != DCError.DC_OK)
          return Error;
        List<DCNode> Nodes = new List<DCNode>();
        if (Recursive)
          Node.Collect(Nodes);
        else
          Nodes.Add(Node);
        foreach (DCNode Each in Nodes)
          Each.Changed = Changed;
        return DCError.DC_OK;
      }
      finally { DCClient.Leave(); }
    }

    internal static void CopyAttachments(DCNode From, DCNode To)
    {
      foreach (DCAttachmentEntry Entry in From.Attachments)
      {
        DCAttachmentEntry Target = To.FindAttachment(Entry.Name, Entry.Application);
        if (Target == null)
        {
          Target = new DCAttachmentEntry();
          Target.Name = Entry.Name;
          Target.Application = Entry.Application;
          To.Attachments.Add(Target);
        }
        Target.Xml = Entry.Xml;
      }
    }

    private static DCNode Copy(DCNode From, DCNode Parent, bool Recursive)
    {
      DCNode To = DCClient.NewNode(From.TypeTag, From.Name, From.Comment, From.ChildTypeTest, string.Join(",", From.ChildTypes.ToArray()));
      To.Owner        = From.Owner;
      To.TimeStamp    = From.TimeStamp;
      To.PasswordHash = From.PasswordHash;
      CopyAttachments(From, To);
      foreach (KeyValuePair<string, string> Pair in From.Properties)
        To.Properties.Add(Pair.Key, Pair.Value);
      if (From.Description != null)
        To.Description = CDCImageDescription.Copy(From.Description);
      if (From.Memory != null)
      {
        To.AllocateMemory(From.Memory.Size);
        Buffer.MemoryCopy(From.Memory.Pointer.ToPointer(), To.Memory.Pointer.ToPointer(), From.Memory.Size, From.Memory.Size);
      }
      To.TimeStamps.AddRange(From.TimeStamps);
      if (Parent != null)
      {
        Parent.Children.Add(To);
        To.Parent = Parent;
      }
      if (Recursive)
        foreach (DCNode Child in From.Children)
          Copy(Child, To, true);
      return To;
    }
    #endregion
  }

  /// <summary>
  /// The handle of an image element: an element with an image description and time stamps.
  /// </summary>
  public unsafe struct CDCImage
  {
    public int m_ElementID;

    /// <summary>
    /// Sets a copy of the description and gives the image MemorySize bytes of zeroed memory, or
    /// the size the description needs when MemorySize is 0.
    /// </summary>
    public int SetImageDescription(CDCImageDescription* pDescription, UInt64 MemorySize)
    {
      DCClient.Enter();
      try
      {
        DCNode Node;
        int Error = DCClient.Find(m_ElementID, out Node);
        if (Error != DCError.DC_OK)
          return Error;
        if (Node.Locks > 0)
          return DCError.DC_ERR_LOCKED;
        UInt64 Required = CDCImageDescription.GetRequiredMemorySize(pDescription);
        if (MemorySize == 0)
          MemorySize = Required;
        if (MemorySize < Required)
          return DCError.DC_ERR_OUT_OF_RANGE;
        try
        {
          if (Node.Memory == null || Node.Memory.Size != MemorySize)
          {
            Node.AllocateMemory(MemorySize);
            DCClient.Touch(Node, CDCStatus.eMemory);
          }
        }
        catch (OutOfMemoryException)
        {
          return DCError.DC_ERR_OUT_OF_MEMORY;
        }
        CDCImageDescription.Destroy(Node.Description);
        Node.Description = CDCImageDescription.Copy(pDescription);
        DCClient.Touch(Node, CDCStatus.eData);
        return DCError.DC_OK;
      }
      finally { DCClient.Leave(); }
    }

    /// <summary>
    /// The image's own description; it stays owned by the image and valid until the description is
    /// set again or the image is deleted. Null for an element without description.
    /// </summary>
    public int GetImageDescription(CDCImageDescription** ppDescription)
    {
      DCClient.Enter();
      try
      {
        DCNode Node;
        int Error = DCClient.Find(m_ElementID, out Node);
        if (Error == DCError.DC_OK)
          *ppDescription = Node.Description;
        return Error;
      }
      finally { DCClient.Leave(); }
    }

    /// <summary> Replaces the time stamps (file times), one per frame. </summary>
    public int SetTimeStamps(Int64* pFileTimes, int Count)
    {
      DCClient.Enter();
      try
      {
        DCNode Node;
        int Error = DCClient.Find(m_ElementID, out Node);
        if (Error != DCError.DC_OK)
          return Error;
        Node.TimeStamps.Clear();
        for (int i = 0; i < Count; ++i)
          Node.TimeStamps.Add(pFileTimes[i]);
        DCClient.Touch(Node, CDCStatus.eData);
        return DCError.DC_OK;
      }
      finally { DCClient.Leave(); }
    }

    public int GetNumberOfTimeStamps(int* pCount)
    {
      DCClient.Enter();
      try
      {
        DCNode Node;
        int Error = DCClient.Find(m_ElementID, out Node);
        if (Error == DCError.DC_OK)
          *pCount = Node.TimeStamps.Count;
        return Error;
      }
      finally { DCClient.Leave(); }
    }

    /// <summary> Copies up to Count time stamps into the buffer. </summary>
    public int GetTimeStamps(Int64* pFileTimes, int Count)
    {
      DCClient.Enter();
      try
      {
        DCNode Node;
        int Error = DCClient.Find(m_ElementID, out Node);
        if (Error == DCError.DC_OK)
          for (int i = 0; i < Count && i < Node.TimeStamps.Count; ++i)
            pFileTimes[i] = Node.TimeStamps[i];
        return Error;
      }
      finally { DCClient.Leave(); }
    }
  }

  /// <summary>
  /// Access to a range of an element's memory.
  /// </summary>
  public unsafe struct CDCMemoryAccess
  {
    public byte*  m_pMemory;
    public UInt64 m_Size;
    public int    m_ElementID;
    public int    m_Handle;
    public bool   m_bFlushOnRelease;

    public void* GetMemoryPtr()
    {
      return m_pMemory;
    }

    public UInt64 GetSize()
    {
      return m_Size;
    }

    /// <summary> Ends the access and frees the handle; with flush on release the element's data counts as changed. </summary>
    public static void Release(CDCMemoryAccess* pAccess)
    {
      DCClient.Enter();
      try
      {
        DCNode Node;
        DCClient.ReleaseMemoryHandle(pAccess->m_Handle);
        if (pAccess->m_bFlushOnRelease && DCClient.Find(pAccess->m_ElementID, out Node) == DCError.DC_OK)
          DCClient.Touch(Node, CDCStatus.eData);
        System.Runtime.InteropServices.Marshal.FreeHGlobal(new IntPtr(pAccess));
      }
      finally { DCClient.Leave(); }
    }
  }

  /// <summary>
  /// A lock on an element's memory.
  /// </summary>
  public unsafe struct CDCMemoryLock
  {
    public int  m_ElementID;
    public int  m_Handle;
    public bool m_bChangeMemoryFlagAfterRelease;

    /// <summary> Ends the lock and frees the handle; with the change flag set the element's data counts as changed. </summary>
    public static void Release(CDCMemoryLock* pLock)
    {
      DCClient.Enter();
      try
      {
        DCNode Node;
        DCClient.ReleaseMemoryHandle(pLock->m_Handle);
        if (DCClient.Find(pLock->m_ElementID, out Node) == DCError.DC_OK)
        {
          --Node.Locks;
          if (pLock->m_bChangeMemoryFlagAfterRelease)
            DCClient.Touch(Node, CDCStatus.eData);
        }
        System.Runtime.InteropServices.Marshal.FreeHGlobal(new IntPtr(pLock));
      }
      finally { DCClient.Leave(); }
    }
  }
}
