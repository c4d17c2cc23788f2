namespace VelmeTro.Drawing
{
 /// <summary>
 /// Defines fixed-alignments to control (positions)
 /// 
 /// -> Specifies the style of aligning a control.
 /// 
 /// </summary>
 /// <remarks>documented</remarks>
 public enum EnumControlAlignment 
 {
  /// <summary>-> Horizontally fixed, vertically appropriately </summary>
  /// <remarks>documented</remarks>
  Top,
  /// <summary>-> Horizontally appropriately, vertically fixed </summary>
  /// <remarks>documented</remarks>
  Left,
  /// <summary>-> Horizontally fixed, vertically appropriately </summary>
  /// <remarks>documented</remarks>
  Bottom,
  /// <summary>-> Horizontally appropriately, vertically fixed </summary>
  /// <remarks>documented</remarks>
  Right,
  /// <summary>-> Center horizontally, center vertically </summary>
  /// <remarks>documented</remarks>
  Center,
  /// <summary>-> No fixed alignment (anchor may control alignment) </summary>
  /// <remarks>documented</remarks>
  None,
  // Other spellings: a name of two sides means the side it names first.
  AlignTop = Top,
  TopLeft = Top,
  TopCenter = Top,
  TopRight = Top,
  TOP_RIGHT = Top,
  CENTERED_TOP = Top,
  eLeft = Left,
  LeftTop = Left,
  LeftCenter = Left,
  CenterLeft = Left,
  BottomCenter = Bottom,
  BOTTOMSTRETCH = Bottom,
  eRight = Right,
  RightTop = Right,
  RightBottom = Right,
  CenterRight = Right,
  CenterCenter = Center,
  Full = None
 }
}
