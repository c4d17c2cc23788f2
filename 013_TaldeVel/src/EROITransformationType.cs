/*
 * Bit flags naming the transformations allowed on a region of interest: scaling, translation,
 * rotation, flip, world coordinates and a non-rotated frame. The basic flags sit at 0x0001 through
 * 0x0020, and the names after them repeat those values or combine them into masks.
 */
using System;
namespace TaldeVel
{
		[FlagsAttribute]
		public enum EROITransformationType
		{
			eROITransformationNone		 = 0x0000,
			eROIScaling			 = 0x0001,
			eROITranslation			 = 0x0002,
			eROIRotation			 = 0x0004,
			/// <summary>
			/// 0xffff sets all 16 low bits, so it also covers flip, world coordinates and the
			/// non-rotated frame declared after it.
			/// </summary>
			eROIAllTransformations		 = 0xffff,
			eROIFlip			 = 0x0008,
			eROIWorldCoordinates		 = 0x0010,
			eROIFrameNonRotated		 = 0x0020,
			// Other spellings of the transformations above; each means the same transformation or mask.
			E_ROITRANS_NONE = eROITransformationNone,
			eTT_None = eROITransformationNone,
			ENoTransformation = eROITransformationNone,
			SCALE = eROIScaling,
			E_ROITRANS_TRANSLATE = eROITranslation,
			E_ROITRANS_ROTATE = eROIRotation,
			/// <summary>
			/// 0x0001 | 0x0002 = 0x0003.
			/// </summary>
			SCALING_TRANSLATION = eROIScaling | eROITranslation,
			/// <summary>
			/// Scaling, translation and rotation together: 0x0007.
			/// </summary>
			eTT_MoveResizeRotate = eROIScaling | eROITranslation | eROIRotation,
			E_ROITRANS_FLIP = eROIFlip,
			eWorldCoordinates = eROIWorldCoordinates,
			eROITransformationFrameNonRotated = eROIFrameNonRotated,
			FrameInvariant = eROIFrameNonRotated,
			E_ROITRANS_ANY_ALL = eROIAllTransformations
		} ;
}
