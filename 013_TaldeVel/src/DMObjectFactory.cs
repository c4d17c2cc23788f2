using System;
using System.Collections;
using RALVONODataContainer;

namespace TaldeVel
{
  /// <summary>
  /// Makes the wrapper object of a data container element, of the class that fits the element's
  /// type.
  /// </summary>
  public class DMObjectFactory
  {
    /// <summary>
    /// The known types, by XML tag name
    /// </summary>
    private Hashtable m_TypeDescriptions = new Hashtable();

    /// <summary>
    /// Constructor. Knows the experiment, collection, image, ROI set, single ROI, GIST event list
    /// and subject types; other elements, the root among them, are wrapped as DMObject.
    /// </summary>
    public DMObjectFactory()
    {
      Register(new DMGenericTypeDescription(DMExperiment.XMLTagName, delegate(CPPDCObjectRef Ref) { return new DMExperiment(Ref); }));
      Register(new DMGenericTypeDescription(DMCollection.XMLTagName, delegate(CPPDCObjectRef Ref) { return new DMCollection(Ref); }));
      Register(new DMGenericTypeDescription(DMImage.XMLTagName, delegate(CPPDCObjectRef Ref) { return new DMImage(Ref); }));
      Register(new DMGenericTypeDescription(DMROISet.XMLTagName, delegate(CPPDCObjectRef Ref) { return new DMROISet(Ref); }));
      Register(new DMGenericTypeDescription(DMROISingle.XMLTagName, delegate(CPPDCObjectRef Ref) { return new DMROISingle(Ref); }));
      Register(new DMGenericTypeDescription(DMGISTEventList.XMLTagName, delegate(CPPDCObjectRef Ref) { return new DMGISTEventList(Ref); }));
      Register(new DMGenericTypeDescription(DMSubject.XMLTagName, delegate(CPPDCObjectRef Ref) { return new DMSubject(Ref); }));
    }

    /// <summary>
    /// Returns the element with the ID as its own class (DMImage, DMExperiment, ...); null for
    /// the ID 0, which names no element (an ID entry that was never set).
    /// </summary>
    /// <param name="ElementID">The element ID; 1 is the root</param>
    /// <exception cref="DMException">No element has this ID</exception>
    public DMObject GetElement(int ElementID)
    {
      if (ElementID == 0)
        return null;
      unsafe
      {
        CDCObject* pElement;
        CDCString  TypeTag = new CDCString();
        DMException.Check(DCClient.GetElement(ElementID, &pElement));
        DMException.Check(pElement->GetTypeTag(&TypeTag));
        DMTypeDescription Description = m_TypeDescriptions[WrapperTools.TakeDCString(&TypeTag)] as DMTypeDescription;
        InternalCPPDCObjectRef Ref = new InternalCPPDCObjectRef(pElement);
        return (Description == null) ? new DMObject(Ref) : Description.Create(Ref);
      }
    }

    /// <summary>
    /// Adds a type under its XML tag name.
    /// </summary>
    private void Register(DMTypeDescription Description)
    {
      m_TypeDescriptions[Description.TagName] = Description;
    }

    /// <summary>
    /// Makes the wrapper for a new element of the given type.
    /// </summary>
    internal static unsafe CPPDCObjectRef CreateElement(string TypeTag, string Name, string Comment, int ParentID,
      DMObject.EDMObjectChildTypeTest ChildTypeTest, string ChildTypes)
    {
      CDCObject* pElement;
      fixed (char* pTypeTag = TypeTag, pName = (Name ?? ""), pComment = (Comment ?? ""), pChildTypes = ChildTypes)
        DMException.Check(DCClient.CreateElement(pTypeTag, pName, pComment, ParentID, (int)ChildTypeTest, pChildTypes, &pElement));
      return new InternalCPPDCObjectRef(pElement);
    }
  }

  /// <summary>
  /// A type description that makes its wrappers through a delegate.
  /// </summary>
  internal class DMGenericTypeDescription : DMTypeDescription
  {
    /// <summary> Makes a wrapper for an element reference. </summary>
    public delegate DMObject Creator(CPPDCObjectRef pElementRef);

    private string  m_TagName;
    private Creator m_Creator;

    public DMGenericTypeDescription(string TagName, Creator Create)
    {
      m_TagName = TagName;
      m_Creator = Create;
    }

    public override DMObject Create(CPPDCObjectRef pElementRef)
    {
      return m_Creator(pElementRef);
    }

    public override string GetXMLTagName()
    {
      return m_TagName;
    }
  }
}
