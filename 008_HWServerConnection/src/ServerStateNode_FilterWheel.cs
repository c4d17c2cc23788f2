/*
 * Builds filter wheel nodes for the server state tree. The base class ServerStateNode_FilterWheel
 * takes its node name from the caller, connects a capability flag, the slot index range, a
 * writable current slot and a light source qualifier, and registers dynamic Filter children,
 * creating a ServerStateNode_Filter for each. Every subclass passes its own StaticNodeName to that
 * constructor and so gets those five entries. Some subclasses add entries of their own after the
 * base constructor has run, such as a continuous position, its limits and a turn mode; the others
 * differ only in their node name.
 */
using SoftwarePatterns;

namespace HWServerConnection
{
  /// <summary>
  /// Filter Wheel specific stuff.
  /// </summary>
  public class ServerStateNode_FilterWheel : ServerStateNode
  {
    public ITSubjectEntryReadOnly<bool> CanDo = null;
    public ITSubjectEntryReadOnly<int> SlotIndexMin = null;
    public ITSubjectEntryReadOnly<int> SlotIndexMax = null;
    public ITSubjectEntry<int> CurrentSlotPosition = null;
    /// <summary>
    /// The light source whose beam the wheel filters (BRABETIX.ELightSourceQualifier).
    /// </summary>
    public ITSubjectEntryReadOnly<int> LightSourceQualifier = null;

    /// <summary>
    /// No StaticNodeName is defined on this base class; each subclass supplies the name, so the
    /// same entry set appears under many node names.
    /// </summary>
    public ServerStateNode_FilterWheel(string NodeName)
      : base(NodeName)
    {
      CanDo = CreateConnectedEntry<bool>("CanDo", false);
      SlotIndexMin = CreateConnectedEntry<int>("SlotIndexMin", 0);
      SlotIndexMax = CreateConnectedEntry<int>("SlotIndexMax", 0);
      CurrentSlotPosition = CreateConnectedEntry<int>("CurrentSlotPosition", 0);
      LightSourceQualifier = CreateConnectedEntry<int>("LightSourceQualifier", 0);

      // ServerStateNode_Filter is the type CreateDynamicChildNode below builds, so the registered
      // name and the created type agree.
      CreateDynamicChildrenConnection(ServerStateNode_Filter.StaticNodeName);
    }

    /// <summary>
    /// Returns a new ServerStateNode_Filter on each call; no subclass here overrides it, so every
    /// wheel creates the same child type.
    /// </summary>
    public override ServerStateNode CreateDynamicChildNode()
    {
      return new ServerStateNode_Filter();
    }
  }

  public class ServerStateNode_ExternalDetectionFW : ServerStateNode_FilterWheel
  {
    public static string StaticNodeName
    {
      get { return "ExternalDetectionFW"; }
    }

    /// <summary>
    /// The constructor body is empty: every entry comes from the base constructor, created under
    /// this class's node name.
    /// </summary>
    public ServerStateNode_ExternalDetectionFW()
      : base(StaticNodeName)
    {
    }
  }

  public class ServerStateNode_FcsFW : ServerStateNode_FilterWheel
  {
    public static string StaticNodeName
    {
      get { return "FcsFW"; }
    }

    public ServerStateNode_FcsFW()
      : base(StaticNodeName)
    {
    }
  }

  public class ServerStateNode_PolarizationFW : ServerStateNode_FilterWheel
  {
    public static string StaticNodeName
    {
      get { return "PolarizationFW"; }
    }

    /// <summary>
    /// These entries are created in this class's constructor, which runs after the base
    /// constructor. The node therefore carries the five base entries followed by these five.
    /// </summary>
    public ITSubjectEntry<double> FilterSpectrumPos = null;
    public ITSubjectEntryReadOnly<double> FilterSpectrumPosMin = null;
    public ITSubjectEntryReadOnly<double> FilterSpectrumPosMax = null;
    public ITSubjectEntryReadOnly<string> FilterSpectrumPosUnit = null;
    public ITSubjectEntry<bool> IsSpectrumTurnMode = null;


    public ServerStateNode_PolarizationFW()
      : base(StaticNodeName)
    {
      // The position and both its limits start at 0, so min equals max until the entries get other
      // values; code reading the range should not assume min is below max at start.
      FilterSpectrumPos = CreateConnectedEntry<double>("FilterSpectrumPos", 0);
      FilterSpectrumPosMin = CreateConnectedEntry<double>("FilterSpectrumPosMin", 0);
      FilterSpectrumPosMax = CreateConnectedEntry<double>("FilterSpectrumPosMax", 0);
      // The unit starts as an empty string, whereas the STED node's units start as "nm" and "ps".
      FilterSpectrumPosUnit = CreateConnectedEntry<string>("FilterSpectrumPosUnit", "");
      IsSpectrumTurnMode = CreateConnectedEntry<bool>("IsSpectrumTurnMode", false);
    }

  }

  public class ServerStateNode_ExcitationBeamSplitterFW : ServerStateNode_FilterWheel
  {
    public static string StaticNodeName
    {
      get { return "ExcitationBeamSplitterFW"; }
    }

    public ServerStateNode_ExcitationBeamSplitterFW()
      : base(StaticNodeName)
    {
    }
  }

  public class ServerStateNode_ExcitationBeamSplitterMP : ServerStateNode_FilterWheel
  {
    public static string StaticNodeName
    {
      get { return "ExcitationBeamSplitterMP"; }
    }

    public ServerStateNode_ExcitationBeamSplitterMP()
      : base(StaticNodeName)
    {
    }
  }

  public class ServerStateNode_ExcitationBeamSplitterMP2 : ServerStateNode_FilterWheel
  {
    public static string StaticNodeName
    {
      get { return "ExcitationBeamSplitterMP2"; }
    }

    public ServerStateNode_ExcitationBeamSplitterMP2()
      : base(StaticNodeName)
    {
    }
  }

  public class ServerStateNode_ExcitationFilterUV : ServerStateNode_FilterWheel
  {
    public static string StaticNodeName
    {
      get { return "ExcitationFilterUV"; }
    }

    public ServerStateNode_ExcitationFilterUV()
      : base(StaticNodeName)
    {
    }
  }

  public class ServerStateNode_ExcitationFilter405 : ServerStateNode_FilterWheel
  {
    public static string StaticNodeName
    {
      get { return "ExcitationFilter405"; }
    }

    public ServerStateNode_ExcitationFilter405()
      : base(StaticNodeName)
    {
    }
  }


  public class ServerStateNode_STEDIncoupling : ServerStateNode_FilterWheel
  {
    public static string StaticNodeName
    {
      get { return "STEDIncoupling"; }
    }
    public ServerStateNode_STEDIncoupling() :
      base(StaticNodeName)
    {
    }
  }

  /// <summary>
  /// The beam expander of the scan head; CanDoTurn tells whether its position may be changed.
  /// </summary>
  public class ServerStateNode_SimpleBeamExpander : ServerStateNode_FilterWheel
  {
    public static string StaticNodeName
    {
      get { return "SimpleBeamExpander"; }
    }

    /// <summary>
    /// Read-only to users of the node; it starts at false, the same as the inherited CanDo.
    /// </summary>
    public ITSubjectEntryReadOnly<bool> CanDoTurn = null;

    public ServerStateNode_SimpleBeamExpander()
      : base(StaticNodeName)
    {
      CanDoTurn = CreateConnectedEntry<bool>("CanDoTurn", false);
    }
  }

  /// <summary>
  /// The second notch filter wheel (white light laser lines).
  /// </summary>
  public class ServerStateNode_NotchFilterWheel2 : ServerStateNode_FilterWheel
  {
    public static string StaticNodeName
    {
      get { return "NotchFilterWheel2"; }
    }

    public ServerStateNode_NotchFilterWheel2()
      : base(StaticNodeName)
    {
    }
  }

  public class ServerStateNode_STEDBeamSlider : ServerStateNode_FilterWheel
  {
    public static string StaticNodeName
    {
      get { return "STEDBeamSlider"; }
    }

    public ServerStateNode_STEDBeamSlider()
      : base(StaticNodeName)
    {
    }
  }

  /// <summary>
  /// The STED beam selection (z donut); its continuous position divides the depletion light
  /// between the beams.
  /// </summary>
  public class ServerStateNode_STEDBeamSelection : ServerStateNode_FilterWheel
  {
    public static string StaticNodeName
    {
      get { return "STEDBeamSelection"; }
    }

    /// <summary>
    /// Only the writable continuous position is added here. This wheel has no position limit, unit
    /// or turn mode entries, unlike the polarization wheel.
    /// </summary>
    public ITSubjectEntry<double> FilterSpectrumPos = null;

    public ServerStateNode_STEDBeamSelection()
      : base(StaticNodeName)
    {
      FilterSpectrumPos = CreateConnectedEntry<double>("FilterSpectrumPos", 0);
    }
  }

  /// <summary>
  /// The attenuator of a multiphoton laser beam: like the polarization wheel a slot index and a
  /// continuous position, turned freely in spectrum turn mode.
  /// </summary>
  public class ServerStateNode_AttenuationMP : ServerStateNode_FilterWheel
  {
    public static string StaticNodeName
    {
      get { return "AttenuationMP"; }
    }

    public ITSubjectEntry<double> FilterSpectrumPos = null;
    public ITSubjectEntryReadOnly<double> FilterSpectrumPosMin = null;
    public ITSubjectEntryReadOnly<double> FilterSpectrumPosMax = null;
    public ITSubjectEntry<bool> IsSpectrumTurnMode = null;

    /// <summary>
    /// Chains to the string constructor with StaticNodeName, so the default node and any node built
    /// with another name get the same four added entries.
    /// </summary>
    public ServerStateNode_AttenuationMP()
      : this(StaticNodeName)
    {
    }

    /// <summary>
    /// The attenuator of the second multiphoton laser is the same node under its own name.
    /// </summary>
    public ServerStateNode_AttenuationMP(string NodeName)
      : base(NodeName)
    {
      FilterSpectrumPos = CreateConnectedEntry<double>("FilterSpectrumPos", 0);
      FilterSpectrumPosMin = CreateConnectedEntry<double>("FilterSpectrumPosMin", 0);
      FilterSpectrumPosMax = CreateConnectedEntry<double>("FilterSpectrumPosMax", 0);
      // Unlike the polarization wheel, no FilterSpectrumPosUnit entry is created here.
      IsSpectrumTurnMode = CreateConnectedEntry<bool>("IsSpectrumTurnMode", false);
    }
  }
}
