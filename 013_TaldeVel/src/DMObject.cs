using System;
using System.Xml;

namespace TaldeVel
{
  /// <summary>
  /// Wrapper for a data container object.
  /// </summary>
  public partial class DMObject : IDisposable
  {
    /// <summary>
    /// Allowed types of children in a DM object
    /// </summary>
    public enum EDMObjectChildTypeTest
    {
      eDMCTTNoChildren = 0,
      eDMCTTAcceptAll = 1,
      eDMCTTPositiveList = 2,
      eDMCTTNegativeList = 3,
      /// <summary> Children must be of the kinds listed (same as eDMCTTPositiveList). </summary>
      KindOf = eDMCTTPositiveList,
    };

    /// <summary>
    /// The element reference
    /// </summary>
    protected CPPDCObjectRef m_pElementRef = null;

    /// <summary>
    /// The factory
    /// </summary>
    protected DMObjectFactory m_Factory;

    /// <summary>
    /// Disposed flag
    /// </summary>
    protected bool m_bDisposed = false;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="pElementRef">The element reference</param>
    public DMObject ( CPPDCObjectRef pElementRef ) 
    {
      m_pElementRef = pElementRef;
      // The factory is taken from the shared client when the object is built, so every object made
      // after that shares one factory.
      m_Factory = DataContainerClient.Instance().GetFactory();
      m_bDisposed = false;
    }

    /// <summary>
    /// Releases all unmanaged ressources
    /// </summary>
    public virtual void Dispose() 
    {
      // Passes true so managed members are released as well; suppressing finalization afterwards
      // keeps the cleanup from running a second time.
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Tests whether object has already beendisposed
    /// </summary>
    public bool IsDisposed
    {
      get   { return m_bDisposed; }
    }

    /// <summary>
    /// Returns the element ID
    /// </summary> 
    public int ElementID
    {
      get { return GetElementID(); }
    }

    /// <summary>
    /// Returns the number of children of this element
    /// </summary> 
    public int NumberOfChildren
    {
      get { return GetNumberOfChildren(); }
    }

    /// <summary>
    /// Property to access the element name
    /// </summary>
    public string Name
    {
      get { return GetName(); }
      set { SetName(value); }
    }

    /// <summary>
    /// Property to access the element comment
    /// </summary>
    public string Comment
    {
      get { return GetComment(); }
      set { SetComment(value); }
    }

    /// <summary>
    /// Returns the referenced DC element
    /// </summary>
    public CPPDCObjectRef GetDCObjectRef()
    {
      return m_pElementRef;
    }

    /// <summary>
    /// Tests for an attachment
    /// </summary>
    /// <param name="AttachmentName">The attachments name</param>
    /// <param name="ApplicationName">The applications name</param>
    public bool HasAttachment(string AttachmentName, string ApplicationName)
    {
      // An attachment counts as present as soon as a node for the name and application pair is
      // found; its content is not checked.
      return (GetAttachmentNode(AttachmentName, ApplicationName) != null);
    }

    /// <summary>
    /// Initializes an attachment object
    /// </summary>
    /// <param name="Attachment">A preallocated and named attachment object</param>
    /// <returns>True if attachment found and initialized</returns>
    public bool GetAttachment(DMAttachment Attachment)
    {
      string    Name, Application;
      XmlElement       Node;
      bool      Ret = false;
      Name          = Attachment.Name;
      Application   = Attachment.Application;

      // Only Application is checked for length; a null Application throws here, and an empty Name
      // still goes on to the lookup.
      if ((Name != null) && (Application.Length>0))
      {
        Node = GetAttachmentNode(Name, Application);
        // A missing node leaves the attachment untouched and returns false; otherwise the result
        // is whatever InitializeFromXML reports.
        if (Node!=null)
          Ret = Attachment.InitializeFromXML(Node);
      }
      return Ret;
    }

    /// <summary>
    /// Suppresses the finalization and runs the finalizer immediately.
    /// </summary>
    public void Destroy()
    {
      // Finalization is suppressed before the finalizer is run directly, so the cleanup runs once
      // now and not again on the collector thread.
      GC.SuppressFinalize(this);
      Dispose(false);
    }

  }
}
