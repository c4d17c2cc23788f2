// Stands in for the native data container's element storage: one node per element, with its links,
// attachments, values, image description and memory.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace RALVONODataContainer
{
  /// <summary>
  /// A block of zeroed unmanaged memory shared by an element and the accesses and locks on it; it
  /// is freed when the last of them lets go.
  /// </summary>
  internal sealed class DCMemoryBlock
  {
    public IntPtr Pointer;
    public UInt64 Size;
    public int    References = 1;

    public static unsafe DCMemoryBlock Allocate(UInt64 Size)
    {
      DCMemoryBlock Block = new DCMemoryBlock();
      Block.Size    = Size;
      Block.Pointer = Marshal.AllocHGlobal(new IntPtr((long)Math.Max(Size, 1UL)));
      byte* p = (byte*)Block.Pointer.ToPointer();
      for (UInt64 i = 0; i < Size; ++i)
        p[i] = 0;
      return Block;
    }

    public void Release()
    {
      if (--References == 0)
      {
        Marshal.FreeHGlobal(Pointer);
        Pointer = IntPtr.Zero;
      }
    }
  }

  /// <summary>
  /// One attachment: an XML text stored under a name and an application name.
  /// </summary>
  internal sealed class DCAttachmentEntry
  {
    public string Name;
    public string Application;
    public string Xml;
  }

  /// <summary>
  /// One element of the tree.
  /// </summary>
  internal sealed unsafe class DCNode
  {
    public int                       ID;
    public string                    TypeTag = "";
    public string                    Name = "";
    public string                    Comment = "";
    public string                    Owner = "";
    public string                    Path = "";
    public string                    PasswordHash = "";
    public DCNode                    Parent;
    public List<DCNode>              Children = new List<DCNode>();
    public List<DCAttachmentEntry>   Attachments = new List<DCAttachmentEntry>();
    public SortedDictionary<string, string> Properties = new SortedDictionary<string, string>(StringComparer.Ordinal);
    public bool                      Changed = true;
    public bool                      Saved;
    public bool                      Deleted;
    public Int64                     TimeStamp;
    public int                       ChildTypeTest;
    public List<string>              ChildTypes = new List<string>();
    public CDCStatus                 Status;
    public CDCImageDescription*      Description;
    public DCMemoryBlock             Memory;
    public List<Int64>               TimeStamps = new List<Int64>();
    public int                       Locks;
    public CDCObject*                Handle;

    /// <summary>
    /// True when the node accepts a child of the given type by its child type test.
    /// </summary>
    public bool Accepts(string ChildTypeTag)
    {
      switch (ChildTypeTest)
      {
        case DCClient.eChildTypeTestAcceptAll:    return true;
        case DCClient.eChildTypeTestPositiveList: return ChildTypes.Contains(ChildTypeTag);
        case DCClient.eChildTypeTestNegativeList: return !ChildTypes.Contains(ChildTypeTag);
        default:                                  return false;
      }
    }

    /// <summary>
    /// True when Other is this node or lies below it.
    /// </summary>
    public bool Contains(DCNode Other)
    {
      for (DCNode Node = Other; Node != null; Node = Node.Parent)
        if (Node == this)
          return true;
      return false;
    }

    /// <summary>
    /// Adds this node and all nodes below it to the list, parents before children.
    /// </summary>
    public void Collect(List<DCNode> Nodes)
    {
      Nodes.Add(this);
      foreach (DCNode Child in Children)
        Child.Collect(Nodes);
    }

    public UInt64 MemorySize
    {
      get { return (Memory == null) ? 0 : Memory.Size; }
    }

    public DCAttachmentEntry FindAttachment(string AttachmentName, string ApplicationName)
    {
      foreach (DCAttachmentEntry Entry in Attachments)
        if (Entry.Name == AttachmentName && Entry.Application == ApplicationName)
          return Entry;
      return null;
    }

    /// <summary>
    /// Replaces the memory by a new zeroed block of the given size.
    /// </summary>
    public void AllocateMemory(UInt64 Size)
    {
      if (Memory != null)
        Memory.Release();
      Memory = DCMemoryBlock.Allocate(Size);
    }
  }
}
