/*
 * A table of six named common entries for a range marker: the left and right X and Y positions and
 * their X and Y differences.
 */
using CommonDataStructures;

namespace Quantification
{
	class Table_RangeMarkerData : Table
	{
		public TableEntry_Common Delta_Y;
		public TableEntry_Common Delta_X;
		public TableEntry_Common X_Left;
		public TableEntry_Common X_Right;
		public TableEntry_Common Y_Left;
		public TableEntry_Common Y_Right;

		public Table_RangeMarkerData()
			: base(1)
		{
			X_Left  = CreateCommonEntry("X_Left");
			Y_Left  = CreateCommonEntry("Y_Left");
			X_Right = CreateCommonEntry("X_Right");
			Y_Right = CreateCommonEntry("Y_Right");
			Delta_Y = CreateCommonEntry("Delta_Y");
			Delta_X = CreateCommonEntry("Delta_X");
		}
	}
}
