using System;
namespace TaldeVel
{
		[FlagsAttribute]
		public enum EROISetType
		{
			/// <summary>
			/// There is no zero member, so default(EROISetType) matches no named value.
			/// </summary>
			eROISetSingle		 = 0x01,
			eROISetMultiple		 = 0x02
		} ;
}
