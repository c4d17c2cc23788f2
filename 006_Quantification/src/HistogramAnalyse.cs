/*
 * Derives spread statistics from a histogram graph whose value at each index is a count. A first
 * pass sums the counts, the index-weighted counts and the lowest and highest non-empty index. A
 * second pass sums absolute and squared deviations from the mean index. Results in index units are
 * then scaled to axis units by the axis range divided by the number of bin steps.
 */
using System;

using CommonDataStructures;

namespace Quantification
{
	

	internal class HistogramAnalyse
	{
		// Methoden --------------------------------------
		public HistogramAnalyse(IGraph TheGraph)
		{
				
			uint NPoints=TheGraph.Count;
			// Starts above any valid index so the first non-empty bin replaces it; with no
			// non-empty bin it stays at NPoints + 2.
			MinAmplitude=NPoints + 2;// um sicher zu sein nicht vergess

			uint i;
			for (i=0; i < NPoints; i++) 
			{
				PhysicalGraphValue PhysVal;
				PhysVal = TheGraph.GetPhysValAt((uint)(i));

				uint Value = (uint)PhysVal.Value;

				// Products are formed in double so large counts times index do not wrap.
				double WeightedValue = (double)Value*i;
				NumPix += Value;

				UnscaledMeanAmplitude += WeightedValue;

				UnscaledEnergy += WeightedValue*i;

				if (Value != 0)
				{
					MaxAmplitude = (uint)Math.Max((double)i, MaxAmplitude);
					MinAmplitude = (uint)Math.Min((double)i, MinAmplitude);
				}
			}

			// Mean bin index: counts 0,2,2 give 6/4 = 1.5. With no counts NumPix is 0 and the mean
			// is not a number.
			double Mean = (double)UnscaledMeanAmplitude / NumPix;

			for (i=0; i < NPoints; i++) 
			{
				PhysicalGraphValue PhysVal = 
					TheGraph.GetPhysValAt((uint)(i));

				uint Value = (uint)PhysVal.Value;

				double Diff = i - Mean;
				double DiffWeight = Value*Diff;

				// dispersion berechnung
                   
				Diff = Diff>0 ? Diff:-Diff;
				double WeightedDiff = Value*Diff;

				UnscaledDispersion += WeightedDiff;

				// Varianz ... Standartabweichung
				UnscaledVariance += WeightedDiff*Diff;

				// Schiefe
				UnscaledSkewness += DiffWeight*Diff*Diff;
			}

			double Diff2 = TheGraph.Axis.Max - TheGraph.Axis.Min;
			uint BinCount = NPoints-1;


			// varianz standardabweichung berechnen
			double sigma2 = (double)UnscaledDispersion / NumPix;     
			sigma2 /= BinCount;

			average_deviation = Math.Abs(Diff2)*sigma2;

			double Divider=0;
			if (NumPix > 1)
				Divider =  (double) UnscaledVariance / ((double)NumPix - 1);

			// Sample standard deviation in bins, then scaled: counts 0,2,2 give squared deviations
			// summing to 1, so 1/3 and sigma 0.577; over 2 bin steps and an axis range of 10 that
			// is 0.577/2*10 = 2.89.
			double sigma=Math.Sqrt(Divider);
			double hoehe = sigma;
			hoehe /= BinCount;

			standard_deviation = Math.Abs(Diff2) * hoehe;

			variance = standard_deviation * standard_deviation;

			MaxPeak = ((MaxAmplitude - Mean)/BinCount)*Math.Abs(Diff2);
			MaxValley = ((Mean-MinAmplitude)/BinCount)*Math.Abs(Diff2);
		}

		// Daten ----------------------------------------
		public long NumPix;
		public double UnscaledMeanAmplitude;
		public double UnscaledVariance;
		public double UnscaledDispersion;
		public double UnscaledEnergy;
		public double UnscaledSkewness;

		public uint MaxAmplitude;
		public uint MinAmplitude;

		public double average_deviation;
		public double standard_deviation;
		public double variance;
		public double MaxPeak;
		public double MaxValley;
	}
}
