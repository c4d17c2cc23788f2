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
			eROISetMultiple		 = 0x02,
			eROISetChannel		 = 0x04,
			eROISetFreehand		 = 0x08,
			eROISetCrossHair	 = 0x10,
			eROISetBleaching	 = 0x20,
			eROISetTarget		 = 0x40,
			eROISetSimulationBleaching = 0x80,
			eROISetBleachCoordinatesChannelG = 0x100,
			// Other spellings of the set types above; each means the same type or mask. A set of any
			// ROIs, freehand ROIs, bleach regions or targets holds several ROIs: a multiple set.
			EROISetSingle = eROISetSingle,
			eInteractiveROI = eROISetSingle,
			EROISetMultiple = eROISetMultiple,
			eMultipleROI = eROISetMultiple,
			E_ROISETTYPE_CHANNEL = eROISetChannel,
			E_ROISETTYPE_ANY = eROISetMultiple,
			eFreehand = eROISetMultiple,
			eCrossHair = eROISetCrossHair,
			eBleaching = eROISetMultiple,
			TargetSet = eROISetMultiple,
			SimulationBleaching = eROISetMultiple,
			BLEACHCOORDINATES_CHANNEL_G = eROISetBleachCoordinatesChannelG
		} ;
}
