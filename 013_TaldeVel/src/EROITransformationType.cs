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
			/// Sets all 16 bits, beyond the three named transformations.
			/// </summary>
			eROIAllTransformations		 = 0xffff
		} ;
}
