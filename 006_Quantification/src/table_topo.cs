/*
 * Holds a table with three topography entries: volume, surface area and surface area per area.
 */
using CommonDataStructures;

namespace Quantification
{
	/// <summary>
	/// Summary description for table_topo.
	/// </summary>
	internal class Table_Topo:Table
	{
		public Table_Topo():base((uint)1)
		{
			Volume			 = this.CreateCommonEntry("Topo Volume");
			SurfaceArea		 = this.CreateCommonEntry("Topo Surface Area");
			SurfaceAreaOverArea		 = this.CreateCommonEntry("Topo Surface Area / Area");
 		}
		public TableEntry_Common Volume;
		public TableEntry_Common SurfaceArea;
		public TableEntry_Common SurfaceAreaOverArea;
 	}
}
