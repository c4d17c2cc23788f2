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
			/// Sets all 16 bits, including ones with no named action.
			/// </summary>
			eROIAllActions		 = 0xFFFF
		} ;
}
