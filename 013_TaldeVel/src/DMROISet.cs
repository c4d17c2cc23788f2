using System;
using System.Drawing;
using System.Globalization;

namespace TaldeVel
{
  /// <summary>
  /// Describes what a ROI set holds: the ROI types, actions and transformations its ROIs may have,
  /// and the kind of set.
  /// </summary>
  public class DMROISetDescription
  {
    /// <summary> ROI types the set's children may have. </summary>
    public EROIType               PossibleChildROITypes;

    /// <summary> Actions allowed on the set's ROIs. </summary>
    public EROIAction             PossibleROIActions;

    /// <summary> Transformations allowed on the set's ROIs. </summary>
    public EROITransformationType PossibleROITransforms;

    /// <summary> The kind of set. </summary>
    public EROISetType            ROISetType;
  }

  /// <summary>
  /// A set of ROIs; its children are single ROIs.
  /// </summary>
  public class DMROISet : DMObject
  {
    /// <summary> The XML tag name of ROI sets. </summary>
    internal const string XMLTagName = "ROISet";

    /// <summary>
    /// Constructor
    /// </summary>
    public DMROISet(CPPDCObjectRef pElementRef) : base(pElementRef)
    {
    }

    /// <summary>
    /// Creates a ROI set outside the tree.
    /// </summary>
    public static DMROISet CreateNewROISet(string Name, DMROISetDescription Description)
    {
      DMROISet Ret = new DMROISet(DMObjectFactory.CreateElement(XMLTagName, Name, "", 0,
        EDMObjectChildTypeTest.eDMCTTPositiveList, DMROISingle.XMLTagName));
      Ret.ROISetDescription = Description;
      return Ret;
    }

    /// <summary>
    /// The description of the set; a copy is returned, so changes are stored by assigning it.
    /// </summary>
    public DMROISetDescription ROISetDescription
    {
      get
      {
        DMROISetDescription Ret    = new DMROISetDescription();
        Ret.PossibleChildROITypes  = (EROIType)GetInt("PossibleChildROITypes");
        Ret.PossibleROIActions     = (EROIAction)GetInt("PossibleROIActions");
        Ret.PossibleROITransforms  = (EROITransformationType)GetInt("PossibleROITransforms");
        Ret.ROISetType             = (EROISetType)GetInt("ROISetType");
        return Ret;
      }
      set
      {
        SetValue("PossibleChildROITypes", ((int)value.PossibleChildROITypes).ToString(CultureInfo.InvariantCulture));
        SetValue("PossibleROIActions", ((int)value.PossibleROIActions).ToString(CultureInfo.InvariantCulture));
        SetValue("PossibleROITransforms", ((int)value.PossibleROITransforms).ToString(CultureInfo.InvariantCulture));
        SetValue("ROISetType", ((int)value.ROISetType).ToString(CultureInfo.InvariantCulture));
      }
    }

    private int GetInt(string Key)
    {
      return int.Parse(GetValue(Key, "0"), CultureInfo.InvariantCulture);
    }
  }

  /// <summary>
  /// Describes a single ROI.
  /// </summary>
  public class DMROISingleDescription
  {
    /// <summary> The ROI's colour as ARGB. </summary>
    public uint Color;

    /// <summary> The ROI's shape. </summary>
    public EROIType ROIType;

    /// <summary> What the ROI is used for. </summary>
    public EROIAction ROIAction;

    /// <summary> The transformations the ROI allows. </summary>
    public EROITransformationType ROITransformType;

    /// <summary> The untransformed vertices. </summary>
    public PointF[] Vertices;

    /// <summary> Places the vertices in the world. </summary>
    public ROITransformation Transformation;
  }

  /// <summary>
  /// A single ROI, child of a ROI set.
  /// </summary>
  public class DMROISingle : DMObject
  {
    /// <summary> The XML tag name of single ROIs. </summary>
    internal const string XMLTagName = "ROISingle";

    /// <summary>
    /// Constructor
    /// </summary>
    public DMROISingle(CPPDCObjectRef pElementRef) : base(pElementRef)
    {
    }

    /// <summary>
    /// Creates a single ROI outside the tree; AddChild puts it into its set.
    /// </summary>
    public static DMROISingle CreateNewROISingle(string Name, DMROISingleDescription Description)
    {
      DMROISingle Ret = new DMROISingle(DMObjectFactory.CreateElement(XMLTagName, Name, "", 0,
        EDMObjectChildTypeTest.eDMCTTNoChildren, ""));
      Ret.ROISingleDescription = Description;
      return Ret;
    }

    /// <summary>
    /// The description of the ROI; a copy is returned, so changes are stored by assigning it.
    /// </summary>
    public DMROISingleDescription ROISingleDescription
    {
      get
      {
        DMROISingleDescription Ret = new DMROISingleDescription();
        Ret.Color = uint.Parse(GetValue("Color", "0"), CultureInfo.InvariantCulture);
        Ret.ROIType = (EROIType)int.Parse(GetValue("ROIType", "0"), CultureInfo.InvariantCulture);
        Ret.ROIAction = (EROIAction)int.Parse(GetValue("ROIAction", "0"), CultureInfo.InvariantCulture);
        Ret.ROITransformType = (EROITransformationType)int.Parse(GetValue("ROITransformType", "0"), CultureInfo.InvariantCulture);
        // Vertices are stored as "x y x y ...".
        float[] Coordinates = ParseFloats(GetValue("Vertices", ""));
        Ret.Vertices = new PointF[Coordinates.Length / 2];
        for (int i = 0; i < Ret.Vertices.Length; ++i)
          Ret.Vertices[i] = new PointF(Coordinates[2 * i], Coordinates[2 * i + 1]);
        // The transformation is stored as "translation x, y, scale x, y, rotation"; none stored
        // is the identity.
        float[] Trans = ParseFloats(GetValue("Transformation", ""));
        Ret.Transformation.Reset();
        if (Trans.Length == 5)
        {
          Ret.Transformation.Translation = new PointF(Trans[0], Trans[1]);
          Ret.Transformation.Scaling.XScale = Trans[2];
          Ret.Transformation.Scaling.YScale = Trans[3];
          Ret.Transformation.Rotation = Trans[4];
        }
        return Ret;
      }
      set
      {
        SetValue("Color", value.Color.ToString(CultureInfo.InvariantCulture));
        SetValue("ROIType", ((int)value.ROIType).ToString(CultureInfo.InvariantCulture));
        SetValue("ROIAction", ((int)value.ROIAction).ToString(CultureInfo.InvariantCulture));
        SetValue("ROITransformType", ((int)value.ROITransformType).ToString(CultureInfo.InvariantCulture));
        System.Text.StringBuilder Vertices = new System.Text.StringBuilder();
        if (value.Vertices != null)
          foreach (PointF Vertex in value.Vertices)
            Vertices.Append(FormatFloat(Vertex.X)).Append(' ').Append(FormatFloat(Vertex.Y)).Append(' ');
        SetValue("Vertices", Vertices.ToString().TrimEnd());
        ROITransformation T = value.Transformation;
        SetValue("Transformation", FormatFloat(T.Translation.X) + " " + FormatFloat(T.Translation.Y) + " "
          + FormatFloat(T.Scaling.XScale) + " " + FormatFloat(T.Scaling.YScale) + " " + FormatFloat(T.Rotation));
      }
    }

    private static string FormatFloat(float Value)
    {
      return Value.ToString("R", CultureInfo.InvariantCulture);
    }

    private static float[] ParseFloats(string List)
    {
      string[] Parts = List.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
      float[] Ret = new float[Parts.Length];
      for (int i = 0; i < Parts.Length; ++i)
        Ret[i] = float.Parse(Parts[i], CultureInfo.InvariantCulture);
      return Ret;
    }
  }
}
