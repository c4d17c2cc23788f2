using System;

namespace TaldeVel
{
  /// <summary>
  /// A collection (folder) of images, collections, ROI sets and event lists.
  /// </summary>
  public class DMCollection : DMObject
  {
    /// <summary> The XML tag name of collections. </summary>
    internal const string XMLTagName = "Collection";

    /// <summary> The kinds of children a collection lists: those it takes, or with a negative list those it refuses. </summary>
    private const string AcceptedKinds = "Collection,Image,ROISet,GISTEventList";
    private const string RefusedKinds  = "Root,Experiment";

    /// <summary>
    /// Constructor
    /// </summary>
    public DMCollection(CPPDCObjectRef pElementRef) : base(pElementRef)
    {
    }

    /// <summary>
    /// Creates a collection outside the tree; AddChild puts it in place.
    /// </summary>
    /// <param name="Name">The name</param>
    /// <param name="ChildTypeTest">Which children it takes: none, all, the listed kinds or all but the refused kinds</param>
    public static DMCollection CreateNewCollection(string Name, EDMObjectChildTypeTest ChildTypeTest)
    {
      string Kinds = (ChildTypeTest == EDMObjectChildTypeTest.eDMCTTNegativeList) ? RefusedKinds : AcceptedKinds;
      return new DMCollection(DMObjectFactory.CreateElement(XMLTagName, Name, "", 0, ChildTypeTest, Kinds));
    }
  }
}
