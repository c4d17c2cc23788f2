/*
 * Defines the single-frame FRET SE output table: one FRET value plus the three raw channel means
 * it was computed from.
 */
using CommonDataStructures;

namespace LASLife.FRETWizard
{
	internal class Table_FRET_SE: Table
	{
		public TableEntry_Common FRET;
		public TableEntry_Common Channel1;
		public TableEntry_Common Channel2;
		public TableEntry_Common Channel3;
		
		public Table_FRET_SE():base(1)
		{
			FRET		= CreateCommonEntry("FRET");
			Channel1	= CreateCommonEntry("Channel1");
			Channel2	= CreateCommonEntry("Channel2");
			Channel3	= CreateCommonEntry("Channel3");
		}

	}
}
