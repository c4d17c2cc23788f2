/*
 * Bit flags naming the kinds of region of interest, one bit per kind, with masks that group kinds
 * by shape or use. Kinds in the low 16 bits fall under eROIAllTypes, and later kinds take bits
 * from 0x10000 upward. The names at the end repeat these values, and several domain names share
 * one mask.
 */
using System;
namespace TaldeVel
{
		[FlagsAttribute]
		public enum EROIType
		{
			eROITypeNone		 = 0x0000,
			eROIPoint		 = 0x0001,
			eROILine		 = 0x0002,
			eROIPolyline		 = 0x0004,
			eROIPolygon		 = 0x0008,
			eROIRectangle		 = 0x0010,
			eROIEllipse		 = 0x0020,
			eROIRange		 = 0x0040,
			eROIScaleBar		 = 0x0080,
			eROIArrow		 = 0x0100,
			eROIText		 = 0x0200,
			eROIDate		 = 0x0400,
			eROIAnnAccept		 = 0x0800,
			eROIAnnRestore		 = 0x1000,
			eROIDistanceBar		 = 0x2000,
			eROICount		 = 0x4000,
			eROILUT		 = 0x8000,
			eROIAllLineTypes	 = 0x0006,
			/// <summary>
			/// Polygon 0x0008 | rectangle 0x0010 | ellipse 0x0020 = 0x0038.
			/// </summary>
			eROIAllAreaTypes	 = 0x0038,
			eROIAllAnnTypes		 = 0x6332,
			/// <summary>
			/// All 16 low bits except 0x0080, the scale bar bit: 0xFFFF with 0x0080 cleared gives
			/// 0xFF7F.
			/// </summary>
			eROIAllExceptScalebar	 = 0xFF7F,
			eROIAllTypes		 = 0xFFFF,
			/// <summary>
			/// Types outside the 16 bits above, so eROIAllTypes does not include them.
			/// </summary>
			eROIScalePoint		 = 0x10000,
			eROIFrame		 = 0x20000,
			eROIProfile		 = 0x40000,
			eROIOsculation		 = 0x80000,
			eROIScene		 = 0x100000,
			eROIShapeAnnotation	 = 0x200000,
			// Other spellings of the types above; each means the same type or mask.
			eNone = eROITypeNone,
			E_ROITYPE_NONE = eROITypeNone,
			ePoint = eROIPoint,
			Point = eROIPoint,
			ROI_Point = eROIPoint,
			eROITypePoint = eROIPoint,
			eROI_BLPoint = eROIPoint,
			/// <summary>
			/// Single target, calibration and beam park names all take the point bit 0x0001.
			/// </summary>
			ROITYPE_SINGLETGT = eROIPoint,
			E_ROITYPE_CALIBRATION = eROIPoint,
			E_ROITYPE_BEAMPARK = eROIPoint,
			eLine = eROILine,
			Line = eROILine,
			eROI_Line = eROILine,
			InfiniteLine = eROILine,
			ROITYPE_BLEACHLINE = eROILine,
			ePolyline = eROIPolyline,
			Polyline = eROIPolyline,
			ROIPolyLine = eROIPolyline,
			eROI_Poly = eROIPolyline,
			ePolygon = eROIPolygon,
			POLYGON = eROIPolygon,
			eRect = eROIRectangle,
			eRectangle = eROIRectangle,
			eROIRect = eROIRectangle,
			Rectangle = eROIRectangle,
			RECTANGLE = eROIRectangle,
			EROIType_Rectangle = eROIRectangle,
			/// <summary>
			/// Image and camera names take the rectangle bit 0x0010.
			/// </summary>
			ROITYPE_IMAGE = eROIRectangle,
			E_ROITYPE_CAMERA = eROIRectangle,
			eEllipse = eROIEllipse,
			eEllipsis = eROIEllipse,
			eCircle = eROIEllipse,
			Ellipse = eROIEllipse,
			ELLIPSE = eROIEllipse,
			EROIType_Ellipse = eROIEllipse,
			eRange = eROIRange,
			eROI_Range = eROIRange,
			eScaleBar = eROIScaleBar,
			eArrow = eROIArrow,
			Arrow = eROIArrow,
			eText = eROIText,
			Text = eROIText,
			TextLabel = eROIText,
			eTextAnnotationROI = eROIText,
			eDate = eROIDate,
			eTimeDateAnnotationROI = eROIDate,
			eDistanceLine = eROIDistanceBar,
			eCount = eROICount,
			eLUT = eROILUT,
			eLut = eROILUT,
			eScalePoint = eROIScalePoint,
			eFrame = eROIFrame,
			Profile = eROIProfile,
			eLineProfile = eROIProfile,
			Osculation = eROIOsculation,
			eScene = eROIScene,
			eShapeAnnotationROI = eROIShapeAnnotation,
			/// <summary>
			/// Annotation is only the date bit 0x0400; E_ROITYPE_ANNOTATION below is the full
			/// annotation mask 0x6332.
			/// </summary>
			Annotation = eROIDate,
			E_ROITYPE_ANNOTATION = eROIAllAnnTypes,
			/// <summary>
			/// These channel, FRAP, bleach, blanking and FRET names all equal the area mask 0x0038,
			/// so each accepts polygons, rectangles and ellipses.
			/// </summary>
			E_ROITYPE_CHANNEL_ABCD = eROIAllAreaTypes,
			E_ROITYPE_FRAP = eROIAllAreaTypes,
			E_ROITYPE_FBLEACH = eROIAllAreaTypes,
			E_ROITYPE_BLEACH = eROIAllAreaTypes,
			E_ROITYPE_BLANKING = eROIAllAreaTypes,
			E_ROITYPE_FRET_AB_STRUCT = eROIAllAreaTypes,
			/// <summary>
			/// Line mask 0x0006 | area mask 0x0038 = 0x003E.
			/// </summary>
			E_ROITYPE_DRAW = eROIAllLineTypes | eROIAllAreaTypes,
			E_ROITYPE_ANY = eROIAllTypes,
			EEveryThingROI = eROIAllTypes
		} ;
}
