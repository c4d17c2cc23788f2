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
    Mini
	}

	/// <summary>
	/// Summary description for ControlPanelState.
	/// </summary>
	public enum ControlPanelState
	{
		Collapsed,
		Expanded
	}

	/// <summary>
	/// Summary description for ControlPanelStyle.
	/// </summary>
	public enum ControlPanelStyle
	{
		Collapsible,
		NonCollapsible
	}
 
	/// <summary>
	/// Description of EnumAppearance.
	/// </summary>
	public enum EnumAppearance
	{
	 Horizontal, 
	 Vertical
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
  SingleSelect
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
  FullColumnSelect
 }

 /// <summary>
 /// Summary description for EnumHeaderType.
 /// </summary>
 public enum EnumHeaderType
 {
  xHeader,
  yHeader,
  None,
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
  gridSolid    = 2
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
  gridHorizontal      = 2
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
  gridOnExists			    = 1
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
