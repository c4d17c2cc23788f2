/*
 * Holds three rows of peak results, each a group of six entries whose names carry a 1-based peak
 * prefix such as "1. Peak: FWHM"; CalculatorPSF fills them in order of peak position.
 */
using CommonDataStructures;

namespace Quantification
{
	/// <summary>
	/// Summary description for Table_PSF.
	/// </summary>
	public class Table_PSF:Table
	{
		public struct PeakTable
		{
			public CommonDataStructures.TableEntry_Common Description;
			public CommonDataStructures.TableEntry_Common MaxValue;
			public CommonDataStructures.TableEntry_Common RatioToMainPeak;
			public CommonDataStructures.TableEntry_Common DistanceToMainPeak;
			public CommonDataStructures.TableEntry_Common FWHM;
			public CommonDataStructures.TableEntry_Common DistanceToMainInPixel;
		}
		public PeakTable[] Peaks = new PeakTable[3];
		public Table_PSF():base(1)
		{
			for (int i=0;i<3;i++)
			{
				PeakTable temp = new PeakTable();
				// The row number is prefixed to every entry name so the three groups stay distinct
				// within one table.
				string indexname = ""+(i+1)+". Peak: ";

				temp.Description = this.CreateCommonEntry(indexname+"Description");
				temp.MaxValue = this.CreateCommonEntry(indexname+"Max Value");
				temp.RatioToMainPeak = this.CreateCommonEntry(indexname+"Ratio To Main Peak");
				temp.DistanceToMainPeak = this.CreateCommonEntry(indexname+"Distance To Main Peak");
				temp.DistanceToMainInPixel = this.CreateCommonEntry(indexname+"Pixel Distance To Main Peak");
				temp.FWHM = this.CreateCommonEntry(indexname+"FWHM");
				Peaks[i] = temp;
			}

		}
	}
}
