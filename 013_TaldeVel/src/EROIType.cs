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
			/// <summary>
			/// Combined masks: 0x0006 is Line and Polyline; 0x0038 is Polygon, Rectangle and
			/// Ellipse.
			/// </summary>
			eROIAllLineTypes	 = 0x0006,
			eROIAllAreaTypes	 = 0x0038,
			/// <summary>
			/// 0x6332 is Line, Rectangle, Ellipse, Arrow, Text, DistanceBar and Count.
			/// </summary>
			eROIAllAnnTypes		 = 0x6332,
			/// <summary>
			/// 0xFF7F is every bit except ScaleBar (0x0080).
			/// </summary>
			eROIAllExceptScalebar	 = 0xFF7F,
			eROIAllTypes		 = 0xFFFF
		} ;
}
