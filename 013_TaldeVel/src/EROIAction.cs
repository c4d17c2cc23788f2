/*
 * Bit flags naming the actions allowed on a region of interest, combined with bitwise OR and
 * tested with AND. Each basic action takes one bit from 0x0001 to 0x2000, and the names after the
 * basic flags only repeat those values or masks.
 */
using System;
namespace TaldeVel
{
		[FlagsAttribute]
		public enum EROIAction
		{
			eROIActionNone		 = 0x0000,
			eROISelect		 = 0x0001,
			eROIDelete		 = 0x0002,
			eROIGroup		 = 0x0004,
			eROIUngroup		 = 0x0008,
			eROISelectAll		 = 0x0010,
			/// <summary>
			/// 0xFFFF sets all 16 low bits, so it also covers flip, draw opaque, geometric, fixed
			/// rotation, quantify, statistic, move and create last, though they are declared after
			/// it.
			/// </summary>
			eROIAllActions		 = 0xFFFF,
			eROIFlipHorizontal	 = 0x0020,
			eROIFlipVertical	 = 0x0040,
			eROIDrawOpaque		 = 0x0080,
			eROIGeometric		 = 0x0100,
			eROIFixedRotation	 = 0x0200,
			eROIQuantify		 = 0x0400,
			eROIStatistic		 = 0x0800,
			eROIMove		 = 0x1000,
			eROICreateLast		 = 0x2000,
			// Other spellings of the actions above; each means the same action or mask.
			eNone = eROIActionNone,
			None = eROIActionNone,
			E_ROIACTION_NONE = eROIActionNone,
			ROIACTION_NONE = eROIActionNone,
			eROIA_NoAction = eROIActionNone,
			ROIs_none = eROIActionNone,
			eUnDefined = eROIActionNone,
			eROIActionUnknown = eROIActionNone,
			/// <summary>
			/// NewROI and Create are 0 like eROIActionNone, so a bitwise AND against them always
			/// gives 0.
			/// </summary>
			NewROI = eROIActionNone,
			Create = eROIActionNone,
			eSelectable = eROISelect,
			eDelete = eROIDelete,
			E_ROIACTION_REMOVABLE = eROIDelete,
			eGroupable = eROIGroup,
			eUngroupable = eROIUngroup,
			eAll = eROIAllActions,
			eROIA_All = eROIAllActions,
			EAllActions = eROIAllActions,
			E_ROIACTION_ANY = eROIAllActions,
			E_ROIACTION_FLIP_HORIZ = eROIFlipHorizontal,
			E_ROIACTION_FLIP_VERT = eROIFlipVertical,
			E_ROIACTION_DRAW_OPAQUE = eROIDrawOpaque,
			E_ROIACTION_GEOMETRIC = eROIGeometric,
			E_ROIACTION_FIXED_ROTATION = eROIFixedRotation,
			EROIAction_Quantify = eROIQuantify,
			/// <summary>
			/// Select, delete and statistic combined: 0x0001 | 0x0002 | 0x0800 = 0x0803.
			/// </summary>
			DefaultAndStatistic = eROISelect | eROIDelete | eROIStatistic,
			MOVE = eROIMove,
			eCreateLast = eROICreateLast
		} ;
}
