using System;
using RALVONODataContainer;

namespace TaldeVel
{
  /// <summary>
  /// An experiment: the top element of a file, kept below the root. It holds collections, images and
  /// everything else but experiments.
  /// </summary>
  public class DMExperiment : DMObject
  {
    /// <summary> The XML tag name of experiments. </summary>
    internal const string XMLTagName = "Experiment";

    /// <summary>
    /// Constructor
    /// </summary>
    public DMExperiment(CPPDCObjectRef pElementRef) : base(pElementRef)
    {
    }

    /// <summary>
    /// Creates an experiment below the root.
    /// </summary>
    public static DMExperiment CreateNewExperiment(string Name)
    {
      return new DMExperiment(DMObjectFactory.CreateElement(XMLTagName, Name, "", DCClient.RootElementID,
        EDMObjectChildTypeTest.eDMCTTNegativeList, DCClient.RootTypeTag + "," + XMLTagName));
    }

    /// <summary>
    /// Returns the experiment the element belongs to (the element itself when it is one), or null.
    /// </summary>
    public static DMExperiment GetParentExperiment(DMObject Element)
    {
      for (DMObject Current = Element; Current != null; Current = Current.GetParentElement())
      {
        if (Current is DMExperiment)
          return (DMExperiment)Current;
      }
      return null;
    }

    /// <summary>
    /// The file of the experiment
    /// </summary>
    public string Path
    {
      get { return GetPath(); }
      set { SetPath(value); }
    }

    /// <summary>
    /// Returns the file of the experiment
    /// </summary>
    public string GetPath()
    {
      unsafe
      {
        CDCString Path = new CDCString();
        DMException.Check(Element->GetPath(&Path));
        return WrapperTools.TakeDCString(&Path);
      }
    }

    /// <summary>
    /// Sets the file of the experiment
    /// </summary>
    public void SetPath(string Path)
    {
      unsafe
      {
        fixed (char* pPath = (Path ?? ""))
          DMException.Check(Element->SetPath(pPath));
      }
    }

    /// <summary>
    /// Tests whether the experiment was saved to or loaded from a file
    /// </summary>
    public bool GetIsSavedFlag()
    {
      unsafe
      {
        bool bSaved;
        DMException.Check(Element->GetIsSavedFlag(&bSaved));
        return bSaved;
      }
    }

    /// <summary>
    /// Clears the change flags of the experiment and all its children
    /// </summary>
    public void ResetChangeFlagRecursive()
    {
      unsafe
      {
        DMException.Check(Element->ResetChangeFlagRecursive());
      }
    }
  }
}
