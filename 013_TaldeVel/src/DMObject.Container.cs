using System;
using System.Collections;
using System.Xml;
using RALVONODataContainer;

namespace TaldeVel
{
  public partial class DMObject
  {
    /// <summary>
    /// Releases the wrapper at collection time; the element stays in the container.
    /// </summary>
    ~DMObject()
    {
      Dispose(false);
    }

    /// <summary>
    /// Marks the wrapper disposed. The wrapper owns no element, so the element stays in the
    /// container; Delete removes it.
    /// </summary>
    /// <param name="bDisposing">True when called from Dispose, false from the finalizer</param>
    protected virtual void Dispose(bool bDisposing)
    {
      m_bDisposed = true;
    }

    #region Element properties
    /// <summary>
    /// Returns the element ID
    /// </summary>
    public int GetElementID()
    {
      unsafe
      {
        return Element->GetElementID();
      }
    }

    /// <summary>
    /// Returns the element name
    /// </summary>
    public string GetName()
    {
      unsafe
      {
        CDCString Name = new CDCString();
        DMException.Check(Element->GetName(&Name));
        return WrapperTools.TakeDCString(&Name);
      }
    }

    /// <summary>
    /// Sets the element name
    /// </summary>
    public void SetName(string Name)
    {
      unsafe
      {
        fixed (char* pName = (Name ?? ""))
          DMException.Check(Element->SetName(pName));
      }
    }

    /// <summary>
    /// Returns the element comment
    /// </summary>
    public string GetComment()
    {
      unsafe
      {
        CDCString Comment = new CDCString();
        DMException.Check(Element->GetComment(&Comment));
        return WrapperTools.TakeDCString(&Comment);
      }
    }

    /// <summary>
    /// Sets the element comment
    /// </summary>
    public void SetComment(string Comment)
    {
      unsafe
      {
        fixed (char* pComment = (Comment ?? ""))
          DMException.Check(Element->SetComment(pComment));
      }
    }

    /// <summary>
    /// Returns the name of the application that created the element
    /// </summary>
    public string GetOwnerApplicationName()
    {
      unsafe
      {
        CDCString Owner = new CDCString();
        DMException.Check(Element->GetOwnerApplicationName(&Owner));
        return WrapperTools.TakeDCString(&Owner);
      }
    }

    /// <summary>
    /// Tests for the element's time stamp
    /// </summary>
    public bool HasTimeStamp()
    {
      unsafe
      {
        Int64 FileTime;
        bool  bHas;
        DMException.Check(Element->GetTimeStamp(&FileTime, &bHas));
        return bHas;
      }
    }

    /// <summary>
    /// Returns the element's time stamp (local time); DateTime.MinValue when it has none
    /// </summary>
    public DateTime GetTimeStamp()
    {
      unsafe
      {
        Int64 FileTime;
        bool  bHas;
        DMException.Check(Element->GetTimeStamp(&FileTime, &bHas));
        return bHas ? DateTime.FromFileTime(FileTime) : DateTime.MinValue;
      }
    }

    /// <summary>
    /// Returns the element described as XML, without its children and memory
    /// </summary>
    public string GetXMLAsString()
    {
      unsafe
      {
        CDCString Xml = new CDCString();
        DMException.Check(DCClient.GetElementXML(GetElementID(), &Xml));
        return WrapperTools.TakeDCString(&Xml);
      }
    }
    #endregion

    #region Tree
    /// <summary>
    /// Returns the number of children of this element
    /// </summary>
    public int GetNumberOfChildren()
    {
      unsafe
      {
        int Number;
        DMException.Check(Element->GetNumberOfChildren(&Number));
        return Number;
      }
    }

    /// <summary>
    /// Returns the child at the index as its own class
    /// </summary>
    /// <param name="Index">Position among the children, from 0</param>
    public DMObject GetChild(int Index)
    {
      unsafe
      {
        int ChildID;
        DMException.Check(Element->GetChildID(Index, &ChildID));
        return m_Factory.GetElement(ChildID);
      }
    }

    /// <summary>
    /// Enumerates the children, each as its own class
    /// </summary>
    public IEnumerator GetEnumerator()
    {
      return GetChildren().GetEnumerator();
    }

    /// <summary>
    /// Returns all children, each as its own class
    /// </summary>
    public ArrayList GetChildren()
    {
      int Number = GetNumberOfChildren();
      ArrayList Ret = new ArrayList(Number);
      for (int i = 0; i < Number; ++i)
        Ret.Add(GetChild(i));
      return Ret;
    }

    /// <summary>
    /// Returns ID, name, memory size and status words of every child, as DMObjectChildInfo
    /// </summary>
    public ArrayList GetChildrenInfo()
    {
      ArrayList Ret = new ArrayList();
      unsafe
      {
        int Number;
        DMException.Check(Element->GetNumberOfChildren(&Number));
        for (int i = 0; i < Number; ++i)
        {
          int        ChildID;
          CDCObject* pChild;
          CDCStatus  Status;
          CDCString  Name = new CDCString();
          UInt64     Size;
          DMException.Check(Element->GetChildID(i, &ChildID));
          DMException.Check(DCClient.GetElement(ChildID, &pChild));
          DMException.Check(pChild->GetName(&Name));
          DMException.Check(pChild->GetMemorySize(&Size));
          DMException.Check(pChild->GetStatus(&Status));
          DMObjectChildInfo Info  = new DMObjectChildInfo();
          Info.ElementID          = ChildID;
          Info.Name               = WrapperTools.TakeDCString(&Name);
          Info.MemorySize         = Size;
          Info.ElementStatus      = Status.m_Element;
          Info.DataStatus         = Status.m_Data;
          Info.ChildrenStatus     = Status.m_Children;
          Info.ResourcesStatus    = Status.m_Resources;
          Info.MemoryStatus       = Status.m_Memory;
          Ret.Add(Info);
        }
      }
      return Ret;
    }

    /// <summary>
    /// Returns the parent element, or null for an element outside the tree
    /// </summary>
    public DMObject GetParentElement()
    {
      unsafe
      {
        int ParentID;
        DMException.Check(Element->GetParentID(&ParentID));
        return (ParentID == 0) ? null : m_Factory.GetElement(ParentID);
      }
    }

    /// <summary>
    /// Moves Child below this element. Throws a DMException when this element does not take children
    /// of the child's type, or when the child is the root or above this element.
    /// </summary>
    /// <returns>True when the child was added</returns>
    public bool AddChild(DMObject Child)
    {
      unsafe
      {
        DMException.Check(Element->AddChild(Child.GetElementID()));
      }
      return true;
    }

    /// <summary>
    /// Deletes the element with all its children from the container
    /// </summary>
    public void Delete()
    {
      unsafe
      {
        DMException.Check(Element->Delete());
      }
    }

    /// <summary>
    /// Copies the element, with its children when bRecursive is set, into a new element outside the
    /// tree
    /// </summary>
    public DMObject Clone(bool bRecursive)
    {
      unsafe
      {
        int NewID;
        DMException.Check(Element->Clone(bRecursive, &NewID));
        return m_Factory.GetElement(NewID);
      }
    }
    #endregion

    #region Flags
    /// <summary>
    /// Tests whether the element or one of its children changed since the last save or reset
    /// </summary>
    public bool GetChangeFlagRecursive()
    {
      unsafe
      {
        bool bChanged;
        DMException.Check(Element->GetChangeFlagRecursive(&bChanged));
        return bChanged;
      }
    }

    /// <summary>
    /// Sets or clears the change flag of the element
    /// </summary>
    public void SetChangeFlag(bool bChanged)
    {
      unsafe
      {
        DMException.Check(Element->SetChangeFlag(bChanged));
      }
    }

    /// <summary>
    /// Encodes the element and its children with a password; this counts as a change
    /// </summary>
    public void Encode(string Password)
    {
      unsafe
      {
        fixed (char* pPassword = (Password ?? ""))
          DMException.Check(Element->Encode(pPassword));
      }
    }
    #endregion

    #region Attachments
    /// <summary>
    /// Stores the attachment's XML under its name and application name
    /// </summary>
    /// <param name="Attachment">The attachment</param>
    /// <param name="bOverwrite">Whether an attachment of the same name and application is replaced</param>
    /// <returns>False when one exists and bOverwrite is false</returns>
    public bool SetAttachment(DMAttachment Attachment, bool bOverwrite)
    {
      string Xml = Attachment.ToXML().OuterXml;
      unsafe
      {
        int Error;
        fixed (char* pName = Attachment.Name, pApplication = Attachment.Application, pXml = Xml)
          Error = Element->SetAttachment(pName, pApplication, pXml, bOverwrite);
        if (Error == DCError.DC_ERR_ATTACHMENT_EXISTS)
          return false;
        DMException.Check(Error);
      }
      return true;
    }

    /// <summary>
    /// Removes an attachment
    /// </summary>
    /// <returns>False when the element has no such attachment</returns>
    public bool RemoveAttachment(string AttachmentName, string ApplicationName)
    {
      unsafe
      {
        int Error;
        fixed (char* pName = AttachmentName, pApplication = ApplicationName)
          Error = Element->RemoveAttachment(pName, pApplication);
        if (Error == DCError.DC_ERR_NO_ATTACHMENT)
          return false;
        DMException.Check(Error);
      }
      return true;
    }

    /// <summary>
    /// Copies all attachments of this element onto Target
    /// </summary>
    public void CopyAttachmentsTo(DMObject Target)
    {
      unsafe
      {
        DMException.Check(Element->CopyAttachmentsTo(Target.GetElementID()));
      }
    }

    /// <summary>
    /// Returns the node of an attachment, or null when the element has none of that name and
    /// application
    /// </summary>
    protected XmlElement GetAttachmentNode(string AttachmentName, string ApplicationName)
    {
      unsafe
      {
        CDCString Xml = new CDCString();
        int Error;
        fixed (char* pName = AttachmentName, pApplication = ApplicationName)
          Error = Element->GetAttachment(pName, pApplication, &Xml);
        if (Error == DCError.DC_ERR_NO_ATTACHMENT)
          return null;
        DMException.Check(Error);
        XmlDocument Document = new XmlDocument();
        Document.LoadXml(WrapperTools.TakeDCString(&Xml));
        return Document.DocumentElement;
      }
    }
    #endregion

    #region Values
    /// <summary>
    /// Stores a value of the element under a key
    /// </summary>
    internal void SetValue(string Key, string Value)
    {
      unsafe
      {
        fixed (char* pKey = Key, pValue = Value)
          DMException.Check(Element->SetValue(pKey, pValue));
      }
    }

    /// <summary>
    /// Returns the value stored under the key, or Default when there is none
    /// </summary>
    internal string GetValue(string Key, string Default)
    {
      unsafe
      {
        CDCString Value = new CDCString();
        int Error;
        fixed (char* pKey = Key)
          Error = Element->GetValue(pKey, &Value);
        if (Error == DCError.DC_ERR_NO_VALUE)
          return Default;
        DMException.Check(Error);
        return WrapperTools.TakeDCString(&Value);
      }
    }
    #endregion

    /// <summary>
    /// The native element
    /// </summary>
    protected unsafe CDCObject* Element
    {
      get { return ((InternalCPPDCObjectRef)m_pElementRef).Get(); }
    }
  }
}
