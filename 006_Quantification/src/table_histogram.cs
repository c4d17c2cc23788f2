/*
 * Holds a table of histogram statistics with eleven named common entries, created in the
 * constructor with their display labels. Each entry is kept in a public field so it can be filled
 * directly.
 */
using CommonDataStructures;

namespace Quantification
{
	/// <summary>
	/// Summary description for table_histogram.
	/// </summary>
	internal class Table_Histogram:Table
	{
		/// <summary>
		/// The base is constructed with 1. After construction every entry field is set.
		/// </summary>
		public Table_Histogram():base((uint)1)
		{
			Area			 = this.CreateCommonEntry("Area");
			MeanValue		 = this.CreateCommonEntry("Mean Value");
			PixelCount		 = this.CreateCommonEntry("Pixel Count");
			PixelSum		 = this.CreateCommonEntry("Pixel Sum");
			Maximum			 = this.CreateCommonEntry("Maximum");
			Minimum			 = this.CreateCommonEntry("Minimum");
			Variance		 = this.CreateCommonEntry("Variance");
			StandardDeviation= this.CreateCommonEntry("Standard Deviation");
			AverageDeviation = this.CreateCommonEntry("Average Deviation");
			MaxPeak			 = this.CreateCommonEntry("Maximum Peak");
			MaxValley		 = this.CreateCommonEntry("Maximum Valley");
		}
		public TableEntry_Common MeanValue;
		public TableEntry_Common PixelCount;
		public TableEntry_Common PixelSum;
		public TableEntry_Common Area;
		public TableEntry_Common Maximum;
		public TableEntry_Common Minimum;
		public TableEntry_Common Variance;
		public TableEntry_Common StandardDeviation;
		public TableEntry_Common AverageDeviation;
		public TableEntry_Common MaxPeak;
		public TableEntry_Common MaxValley;
	}
}
