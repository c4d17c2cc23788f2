using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using TaldeVel;
using CommonDataStructures;
using SoftwarePatterns;

namespace Quantification
{
	#region table definitions
	/// <summary>
	/// table entries for the quantification of an entire frame
	/// </summary>
	internal class Table_ColocalizationOverall : Table
	{

		public TableEntry_Common		PearsonsCorrelation;
		public TableEntry_Common		OverlapCoefficient;
		public TableEntry_Common		ColocRate;
		public TableEntry_Common		AreaColoc;
		public TableEntry_Common		AreaOverall;
		public TableEntry_Common		AreaForeground;
		public TableEntry_Common		AreaBackground;

		public Table_ColocalizationOverall(bool bInROI): base(1)
		{
			PearsonsCorrelation			= CreateCommonEntry("Pearson's Correlation");
			OverlapCoefficient			= CreateCommonEntry("Overlap Coefficient");
			ColocRate					= CreateCommonEntry("Colocalization Rate");
			AreaColoc					= CreateCommonEntry("Colocalization Area");

			if(bInROI)
			{
				AreaOverall				= CreateCommonEntry("Area ROI");
			}
			else
			{
				AreaOverall				= CreateCommonEntry("Area Image");
			}
							
						
			AreaForeground				= CreateCommonEntry("Area Foreground");
			AreaBackground				= CreateCommonEntry("Area Background");
		}
	}

	/// <summary>
	/// table entries for the quantification of a single channel of a single image
	/// </summary>
	internal class Table_ColocalizationChannel : Table
	{
		public TableEntry_Common MeanIntensityOverall;			// mean intensity in overall area
		public TableEntry_Common MeanIntensityColoc;			// mean intensity in colocalization area
		public TableEntry_Common IntensitySumOverall;			// intensity sum in overall area
		public TableEntry_Common IntensitySumColoc;				// intensity sum in colocalization area

		
		public Table_ColocalizationChannel(bool bInROI): base(1)
		{
			if(bInROI)
			{
				MeanIntensityOverall		= CreateCommonEntry("Mean Intensity ROI");
			}
			else
			{
				MeanIntensityOverall		= CreateCommonEntry("Mean Intensity Image");
			}
		
			MeanIntensityColoc		= CreateCommonEntry("Mean Intensity Colocalization");

			if(bInROI)
			{
				IntensitySumOverall		= CreateCommonEntry("Intensity Sum ROI");
			}
			else
			{
				IntensitySumOverall		= CreateCommonEntry("Intensity Sum Image");
			}
					
			IntensitySumColoc		= CreateCommonEntry("Intensity Sum Colocalization");
		}

	}

	/// <summary>
	/// statistics collected during colocalization quantification on an entire
	/// image or a region of interest
	/// </summary>
	internal class ColocStatistics
	{
		public float intensitySumChan0;			// intensity sum channel 0
		public float intensitySumChan1;			// intensity sum channel 1
		public float intensitySqrSumChan0;		// squared intensity sum channel 0
		public float intensitySqrSumChan1;		// squared intensity sum channel 1
		public float intensityProductSum;		// sum of channel intensity products
		public float intensitySumColocChan0;	// intensity sum channel 0 in colocalization area
		public float intensitySumColocChan1;	// intensity sum channel 1 in colocalization area
		public ulong colocPixelCount;			// colocalization area pixel count
		public ulong backgroundPixelCount;		// background area pixel count
		public ulong overallPixelCount;			// total area pixel count
		public double pixelArea;				// area of one pixel

		public ColocStatistics()
		{
			intensitySumChan0		= 0;
			intensitySumChan1		= 0;
			intensitySqrSumChan0	= 0;
			intensitySqrSumChan1	= 0;
			intensityProductSum		= 0;
			intensitySumColocChan0	= 0;
			intensitySumColocChan1	= 0;
			colocPixelCount			= 0;
			backgroundPixelCount	= 0;
			overallPixelCount		= 0;
			pixelArea				= 0.0;
		}
	}
	#endregion
}
