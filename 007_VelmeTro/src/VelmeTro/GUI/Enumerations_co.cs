namespace VelmeTro.GUI
{
	using System;
	using System.ComponentModel;

	/// <summary>
 /// Summary description for ButtonSize.
	/// </summary>
	public enum ButtonSize
	{
		Small,
		Standard,
		Large,
    Mini,
		// Other spellings of the sizes above (Standard is 130x20, Large 130x30, Small 30x30,
		// Mini 18x16); each means one preset.
		Normal = Standard,
		NORMAL = Standard,
		STANDARD = Standard,
		StandardSize = Standard,
		Default = Standard,
		Common = Standard,
		Medium = Standard,
		MEDIUM = Standard,
		Middle = Standard,
		MIDDLE = Standard,
		middle = Standard,
		MidSize = Standard,
		M = Standard,
		Button = Standard,
		DialogButtonSize = Standard,
		MiddleButton = Standard,
		SuperNormal = Standard,
		Medium125 = Standard,
		Medium_135 = Standard,
		MediumSmall = Standard,
		eSmall = Standard,
		Size1 = Standard,
		NoChange = Standard,
		Flat = Standard,
		SemiFlat = Standard,
		Fix = Standard,
		Fix50 = Standard,
		FixWidthHeight = Standard,
		Wide = Standard,
		X_WIDE = Standard,
		Width1 = Standard,
		Double = Standard,
		eAbsolute = Standard,
		gl_normal10x25 = Standard,
		_40x25 = Standard,
		Small_70 = Standard,
		SMALL_WIDTH = Standard,
		NumButton = Standard,
		Big = Large,
		big = Large,
		Big1Button = Large,
		BigButton = Large,
		BigButtonSize = Large,
		LargeButtonSize = Large,
		LargeButtonSize50x150 = Large,
		Medlarge = Large,
		SMALL = Small,
		SmallButton = Small,
		SmallSize = Small,
		eSize_24_24 = Small,
		TripleSmall = Small,
		Tiny = Mini,
		XSmall = Mini,
		Smallest = Mini,
		S_15x13 = Mini,
		Vierzig = Mini,
		OneItem = Mini
	}

	/// <summary>
	/// Summary description for ControlPanelState.
	/// </summary>
	public enum ControlPanelState
	{
		Collapsed,
		Expanded,
		// Other spellings of the two states.
		Closed = Collapsed,
		eCollapsed = Collapsed,
		LightMinimized = Collapsed,
		CollapsingPanel = Collapsed,
		CaptionBar = Collapsed,
		Open = Expanded,
		Opened = Expanded,
		ePanelState_Open = Expanded,
		Extended = Expanded,
		EXTENDED = Expanded,
		ExtendedState = Expanded,
		ExpandedState = Expanded,
		EXPANDED_STATIC = Expanded,
		Unfolded = Expanded,
		Full = Expanded,
		FullExt = Expanded,
		FullOpened = Expanded,
		Maximized = Expanded,
		MinAndMax = Expanded,
		Restored = Expanded,
		eLarge = Expanded,
		Normal = Expanded,
		Default = Expanded,
		User = Expanded,
		Settings = Expanded,
		ShowOneStep = Expanded,
		Channel = Expanded,
		Visible = Expanded,
		Visibility = Expanded,
		Enabled = Expanded,
		Disabled = Expanded,
		Fixed = Expanded,
		FIX = Expanded,
		NotCollapsible = Expanded,
		Docked = Expanded,
		DockLeft = Expanded,
		DockedRight = Expanded,
		NOTDOCKED = Expanded,
		ATTACHED = Expanded,
		Floating = Expanded,
		FlyIn = Expanded
	}

	/// <summary>
	/// Summary description for ControlPanelStyle.
	/// </summary>
	public enum ControlPanelStyle
	{
		Collapsible,
		NonCollapsible,
		// Other spellings: styles that carry a caption with a fold toggle (module, accordion,
		// outlook, expandable panels) are collapsible; every other look is not.
		Accordion = Collapsible,
		Expandable = Collapsible,
		Expanded = Collapsible,
		ExtendControl = Collapsible,
		Extendend = Collapsible,
		ExtPanel = Collapsible,
		WithCollapsButton = Collapsible,
		Outlook = Collapsible,
		OutlookStyle = Collapsible,
		Module = Collapsible,
		moduleLeft = Collapsible,
		RALVONOPanelStyleModule = Collapsible,
		Caption = Collapsible,
		CaptionBar = Collapsible,
		Office2007 = Collapsible,
		eRegular = Collapsible,
		SmallWindow = Collapsible,
		Small = Collapsible,
		Normal = NonCollapsible,
		Standard = NonCollapsible,
		STANDARD = NonCollapsible,
		Default = NonCollapsible,
		DefaultStyle = NonCollapsible,
		Simple = NonCollapsible,
		Single = NonCollapsible,
		Flat = NonCollapsible,
		Panel = NonCollapsible,
		PANEL_DOCKED = NonCollapsible,
		Attached = NonCollapsible,
		Group = NonCollapsible,
		GroupBox = NonCollapsible,
		GroupBoxType = NonCollapsible,
		GroupBox_NoHeader = NonCollapsible,
		GroupCaption = NonCollapsible,
		Boxed = NonCollapsible,
		CP_BOXED = NonCollapsible,
		Framed = NonCollapsible,
		LMSFrame = NonCollapsible,
		Form = NonCollapsible,
		FormsStyle = NonCollapsible,
		Container = NonCollapsible,
		Transparent = NonCollapsible,
		TotalWhite = NonCollapsible,
		Green = NonCollapsible,
		Colored = NonCollapsible,
		GrayPanel = NonCollapsible,
		TileBlue = NonCollapsible,
		Dark = NonCollapsible,
		Light = NonCollapsible,
		LIGHT = NonCollapsible,
		ePanelStyle_Light = NonCollapsible,
		GUILight = NonCollapsible,
		GUIVersion70 = NonCollapsible,
		Metal = NonCollapsible,
		WinXP = NonCollapsible,
		RALVONOControlPanelStyleXPMyComp = NonCollapsible,
		ThreeD = NonCollapsible,
		Square = NonCollapsible,
		Round = NonCollapsible,
		RoundedCorner = NonCollapsible,
		RoundedFill = NonCollapsible,
		Stencil = NonCollapsible,
		CardStyle = NonCollapsible,
		Super = NonCollapsible,
		SmallControl = NonCollapsible,
		Large = NonCollapsible,
		Full = NonCollapsible,
		Detailed = NonCollapsible,
		Test = NonCollapsible,
		New = NonCollapsible,
		NoFloat = NonCollapsible,
		NoResize = NonCollapsible,
		Header = NonCollapsible,
		HEADER = NonCollapsible,
		PanelCaptionStyle200x50 = NonCollapsible,
		HELP = NonCollapsible,
		LEFT = NonCollapsible,
		RIGHT = NonCollapsible,
		LAS = NonCollapsible,
		LM = NonCollapsible,
		LMSVerticalCaption = NonCollapsible,
		ConfocalStandard = NonCollapsible,
		Navigation = NonCollapsible,
		Operation = NonCollapsible,
		Pop = NonCollapsible,
		Property = NonCollapsible,
		RibbonPage = NonCollapsible,
		STEPS = NonCollapsible,
		Workflow = NonCollapsible,
		CONTROLSTYLE = NonCollapsible,
		SystemAssistant = NonCollapsible,
		AssistedLaunch = NonCollapsible,
		Toolbar = NonCollapsible,
		ToolBox = NonCollapsible
	}
 
	/// <summary>
	/// Description of EnumAppearance.
	/// </summary>
	public enum EnumAppearance
	{
	 Horizontal, 
	 Vertical,
	 // Other spellings: the plain and the flat look run horizontally.
	 Normal = Horizontal,
	 Flat = Horizontal
	}

 /// <summary>
 /// Summary description for EnumDisplayMode.
 /// </summary>
 [ToolboxItem(true),Flags]
	public enum EnumDisplayMode
	{
	 /// <summary>
	 /// Flags: eSingle is the combination of left and right, so test bits rather than equality.
	 /// </summary>
	 None       = 0x0,
	 eSingleLeft		= 0x1,
	 eSingleRight		= 0x2,
	 /// <summary>
	 /// Equal to 0x3.
	 /// </summary>
	 eSingle		= eSingleLeft | eSingleRight,
	 eDouble		= 0x4,
	}
  
 /// <summary>
 /// Summary description for EnumGallerySelectionMode.
 /// </summary>
 public enum EnumGallerySelectionMode
 {
  MultiSelect,
  None,
  SingleSelect,
  One = SingleSelect
 }

 /// <summary>
 /// Defines the selection behavior of a ThumbnailGridBase instance.
 /// </summary>
 public enum EnumGridSelectionMode
 {
  /// <summary>
  /// Permits multiple ThumbnailItems to be selected.
  /// </summary>
  MultiSelect,
  /// <summary>
  /// No Thumbnailtems can be selected.
  /// </summary>
  None,
  /// <summary>
  /// Only one Thumbnailitem can be selected at the same time.
  /// </summary>
  SingleSelect,
  /// <summary>
  /// Selects all ThumbnailItems in a row.
  /// </summary>
  FullRowSelect,
  /// <summary>
  /// Selects all ThumbnailItems in a column.
  /// </summary>
  FullColumnSelect,
  // Other spellings of the modes above.
  LMSGRIDSELMODE_MULTISELECT = MultiSelect,
  LMSGRIDSELMODE_NONE = None,
  LMSGRIDSELMODE_CELLSELECTION = SingleSelect,
  CheckOne = SingleSelect,
  LMSGRIDSELMODE_ROW = FullRowSelect,
  LMSGRIDSELMODE_COLUMN = FullColumnSelect
 }

 /// <summary>
 /// Summary description for EnumHeaderType.
 /// </summary>
 public enum EnumHeaderType
 {
  xHeader,
  yHeader,
  None,
  // Other spellings: the x header is the row of column headers along the top, the y header
  // the column of row headers down the left.
  LMSHEADER_X = xHeader,
  MHeaderColumn = xHeader,
  Horizontal = xHeader,
  LMSHEADER_Y = yHeader,
  MHEaderRow = yHeader,
  Vertical = yHeader,
  LMSHEADER_NONE = None,
  MHeaderNone = None
 }

 /// <summary>
 /// Summary description for GLActivatedEmbeddedTypes.
 /// </summary>
 public enum GLActivatedEmbeddedTypes
 {
  /// <summary>
  /// Values are fixed so that stored numbers keep their meaning.
  /// </summary>
  None		= 0,
  UserType	= 1,
  TextBox	= 2,
  ComboBox	= 3,
  DateTimePicker    = 4,
  CheckBox	= 5,
  eRALVONOTextBox	= 6,
  // Other spellings of the types above.
  NoActivation	= None,
  gl_EW_None	= None,
  Default	= None,
  ManualEdit	= TextBox,
  Numeric	= TextBox
 }

 /// <summary>
 /// Summary description for GLGridLineStyles.
 /// </summary>
 public enum GLGridLineStyles
 {
  /// <summary>
  /// No style.
  /// </summary>
  gridNone     = 0,
  /// <summary>
  /// Dashed line style.
  /// </summary>
  gridDashed   = 1,
  /// <summary>
  /// Solid line style.
  /// </summary>
  gridSolid    = 2,
  // Other spellings of the styles above.
  DashedWide   = gridDashed,
  ShortDashLines = gridDashed,
  gl_grid_DashDotDot = gridDashed,
  Small        = gridSolid
 }

 /// <summary>
 /// Summary description for GLGridLines.
 /// </summary>
 public enum GLGridLines
 {
  /// <summary>
  /// Unlike GLGridLineStyles, zero here means both directions, not none.
  /// </summary>
  gridBoth		= 0,
  gridVertical		= 1,
  gridHorizontal      = 2,
  /// <summary>
  /// No grid lines in either direction.
  /// </summary>
  gridNone		= 3,
  None		= gridNone,
  gl_grid_None	= gridNone
 }

 /// <summary>
 /// Summary description for GLGridType.
 /// </summary>
 public enum GLGridTypes
 {	
  /// <summary>
  /// One line extends from the edge of dataset to the edge of other side.
  /// </summary>
  gridNormal			    = 0,
  /// <summary>
  /// Line gets only painted in that bounds, where items exists.
  /// </summary>
  gridOnExists			    = 1,
  // Other spellings: plain lines, or horizontal lines only under the rows that exist.
  None				    = gridNormal,
  gl_grid_None			    = gridNormal,
  Horizontal			    = gridOnExists,
  HorizontalOnly		    = gridOnExists
 }

 /// <summary>
 /// Summary description for GLListRegions.
 /// </summary>
 public enum GLListRegion
 {
  header=0,
  client,
  nonclient
 }
}
