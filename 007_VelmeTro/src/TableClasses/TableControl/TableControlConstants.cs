/*
 * Declares the grid-line and appearance style enums for the table control.
 */
using System;

namespace TableClasses.TableControl
{
    [Flags]
    public enum GridStyle
    {
        eNone = 0,
        eHorizontal = 1,
        eVertical = 2,
        /// <summary>
        /// 0xFFFF sets the low 16 bits, so eAll includes both eHorizontal and eVertical.
        /// </summary>
        eAll = 0xFFFF
    }

    public enum GridLinesStyles
    {
        gridNone,
        gridDashed,
        gridSolid
    }
    public enum TableControlStyles
    {
        Normal,
        SuperFlat,
        XP
    }
}
