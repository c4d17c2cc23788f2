using TaldeVel;

namespace Quantification
{
	/// <summary>
	/// Summary description for ROIStatistics.
	/// </summary>
	public struct ROIStatistics
	{
		//
		//	Holds the MeanValue of the DataValue of of the graph
		//	describes the Histogram.
		//	Dont't take alpha channels values
		public double			MeanValue;

		///
		///	Holds a histogram array with a count of 2 to the power of the
		///  ImageResolution.
		///  As a per default ImageResolution contrain the STATISTICS_COLOUR_DEPTH
		///	 is used to build up a 256 entry long Histogram.
		///
		public uint[]			Histogram;

		///
		///	Holds the graph data unit name.
		///
		public string			Unit;

		///
		///	Holds the counted pixel.
		///  This could be different to the analysed image resolution.
		///
		public double			PixelCount;

		///
		///	Holds the sum of all pixel.
		///  Dont't take alpha channels values.
		///
		public double			PixelSum;

		///
		///	Holds the minimum of the taken old color values for all pixel. 
		///
		public double			Min;

		///
		///	Holds the maximum of the taken new color values for all pixel. 
		///
		public double			Max;
		
		///
		///	Holds the surface area.
		///
		public double			SurfaceArea;

		public ROIStatistics(int ImageResolution)
		{
			// The size is 2 to the power of ImageResolution, for example 8 gives 256 bins. The
			// value must be between 0 and 30, or the shift gives a wrong or negative size.
			int	Size = 1 << ImageResolution;

			Histogram = new uint[Size];

			MeanValue	= 0.0;
			Unit		= "";
			PixelCount	= 0.0;
			PixelSum	= 0.0;
			// All statistics start at zero, so a region with no counted pixels reports 0 as its
			// minimum and maximum.
			Min			= Max = 0.0;
			SurfaceArea	= 0.0;
		}
	}
}
