/*
 * Annotation kinds, plus two bit-flag sets that choose which transformations and which actions are
 * allowed.
 */
using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using SoftwarePatterns;


namespace CommonDataStructures.Annotations
{
  public enum EAnnType
  {
    eArrow = 0,
    eText,
    eEllipse,
    eRectangle
  }


  [Flags]
  public enum EAnnTransformationType
  {
    eScaling     = 0x0001,
    eTranslation = 0x0002,
    eRotation    = 0x0004,

    /// <summary>
    /// 0xFFFF sets all 16 low bits, so it covers each flag above as well as the unused bits.
    /// </summary>
    eAll         = 0xFFFF
  }

  [Flags]
  public enum EAnnAction
  {
    eSelect    = 0x0001,
    eDelete    = 0x0002,
    eGroup     = 0x0004,
    eUngroup   = 0x0008,
    eSelectAll = 0x0010,

    eAll = 0xFFFF
  }
}
