using CommonDataStructures;
using System;
using System.Collections;

namespace Quantification
{
	/// <summary>
	/// Computes some Analysis parameters about a intensity-function of an optical system
	/// </summary>
	class PSFAnalyse
	{
		public ArrayList Result = new ArrayList();					// peak rectangles containing peak datas

		/// <summary>
		/// CTOR with given data
		/// </summary>
		/// <param name="TheGraph">a higher-dimensional graph (with 1 dim) of the measured system</param>
		/// <param name="Theshold">theshold in percent, which describes the accuracy of the measurement</param>
		/// <param name="Width">theshold for the minimum region, where a peak is searched in</param>
		public PSFAnalyse(IGraph TheGraph, double Theshold, uint Width)
		{
			// clear the result
			Result.Clear();
			// calc Thresholds
			double ThreshMin, ThreshMax;
			GetMinMax(TheGraph, out ThreshMin, out ThreshMax);
			double Thresh = ThreshMin + (ThreshMax - ThreshMin) * Theshold / 100.0;
			// find peaks
			PSFPeakMap Map = FindPeaks(TheGraph, Thresh, Width);
			// find only three maximal peaks
			PSFPeakMap ShortMap = new PSFPeakMap();
			// Walks the map from its last entry and stops at the first one narrower than Width,
			// keeping at most three peaks.
			for (int i=Map.Count-1; i >= 0; --i)
			{
				if (Map[i].Length < Width)
					break;// rest is to small -> no chance for containing max peak -> break
				// insert
				ShortMap.Insert(Map[i]);
				// check if three peaks
				if (ShortMap.Count >= 3)
					break;// done
			}
			// calc Scale Factor to rescale Graph from 0 to 1.0
			double ScaleFactor = 1.0;
			// get global min max
			double GlobalMin, GlobalMax;
			GetMinMax(TheGraph, out GlobalMin, out GlobalMax);
			// Analyse
			Analyse(TheGraph, GlobalMin, ScaleFactor, ShortMap);
			// move the to Result
			for (int i = 0; i < ShortMap.Count; ++i)
			{
				PSFPeakInfo P = ShortMap[i];
				// A negative WeightPos marks a peak that was never analysed, so it is not
				// reported.
				if (P.WeightPos < 0)
					continue;
				Result.Add(P);
			}
		}

//
// Find peaks in the function, which are wider than MinWidth
//
		PSFPeakMap FindPeaks(IGraph Graph, double Threshold, uint MinWidth)
		{
			/////////////////////////////////////////////////////////////////////////////
			PSFPeakMap Result = new PSFPeakMap();
			/////////////////////////////////////////////////////////////////////////////
			double MaxVal = 0.0;
			uint peakWidth = 0;
			int i=0;
			for (i=0; i < Graph.Count; ++i)
			{
				double Val = Graph[(uint)i].Value;
				if (Val >= Threshold)
				{	// Val is higher than minimum
					if (peakWidth == 0 || Val > MaxVal)
						MaxVal = Val;
					// inc peak width
					++peakWidth;										
				}
				else 
				{	// test peak width if threshold is missed
					if (peakWidth >= MinWidth)
					{	// insert to result
						PSFPeakInfo PPI = new PSFPeakInfo();
						// i is the first sample below the threshold, so the run began peakWidth
						// samples earlier.
						PPI.StartPos = i - (int)peakWidth;
						PPI.Length = (int)peakWidth;
						// Max is truncated to a whole number, so the Analyse test D >= Max matches
						// samples at or above the truncated value.
						PPI.Max = (uint)MaxVal;
						Result.Insert(PPI);
					}
					MaxVal = 0.0;	// reset
					peakWidth = 0;	// this peak may be to small
				}
			}
			// end, check peak again
			if (peakWidth >= MinWidth)
			{	
				PSFPeakInfo PPI = new PSFPeakInfo();
				// After the loop i equals Graph.Count, so this covers a peak that runs to the last
				// sample.
				PPI.StartPos = i - (int)peakWidth;
				PPI.Length = (int)peakWidth;
				PPI.Max = (uint)MaxVal;
				Result.Insert(PPI);
			}

			return Result;
		}

		//
		// get minimal and maximal values from function
		//
		bool GetMinMax(IGraph Graph, out double Min, out double Max)
		{
			Min = Max = 0.0;
			if (Graph.Count == 0) return false;
			// Reading index 0 first needs the empty check above; the loop then re-reads it
			// harmlessly.
			double Val = Graph[0].Value;
			Min = Max = Val;
			for (int i=0; i < Graph.Count; ++i)
			{
				Val = Graph[(uint)i].Value;
				if (Val > Max) Max = Val;
				if (Val < Min) Min = Val;
			}
			return true;
		}

		/// <summary>
		/// analyse the intensity-functions' peaks to determine some optical parameters
		/// </summary>
		/// <param name="Graph">a higher-dimensional graph (with 1 dim) of the measured system</param>
		/// <param name="GlobalMin">minimal function value</param>
		/// <param name="ValScaleFactor">given scale-factor to rescale the funtion-values from 0..1</param>
		/// <param name="SortedResult">peakmap with just 3 peakmaps, sorted from left to right </param>
		/// <returns></returns>
		bool Analyse(IGraph Graph, double GlobalMin, 
					 double ValScaleFactor, PSFPeakMap SortedResult)
		{
			uint LastStart=0, LastWidth=0, actWidth=0;
			double Min = GlobalMin;
			double globalMax = 0.0;
			int globalMaxPos = -1;
			double SummedMinMin = 0.0;

			// iterate all peaks
			for (int p=0; p < SortedResult.Count; ++p)
			{
				PSFPeakInfo PPI = SortedResult[p];
				// recalc local Min
				LastStart = LastWidth;
				LastWidth = (uint)PPI.StartPos;
				double D;
				// Skipped for the first peak, so Min stays GlobalMin until a second peak is seen.
				if (actWidth > 0)
				{
					if (actWidth == 1)
						Min = Graph[LastStart].Value;
					for (uint i = LastStart; i <= LastWidth; i++)
					{
						D = Graph[i].Value;
						if (D < Min)
							Min = D;
					}
					// calc noise background
					SummedMinMin = Min*Min;		// assume min were only one pixel
				}

				++actWidth;
				double PeakSum = 0.0;					// intensity sum inside peak
				double PosCenter = 0.0;					// centre of gravity
				bool IsMaxPeakSet = true;				// true if we are at the beginning of the peak
				PPI.LeftMaxPos = -1;
				PPI.RightMaxPos = -1;
				bool RecordMax = false;
				for (int i = 0; i < PPI.Length; ++i)
				{
					D = Graph[(uint)(i + PPI.StartPos)].Value;
					PeakSum += D;
					PosCenter += i * D;
					// left max pos
					if (D >= PPI.Max)
					{
						// Only a strictly higher value moves the global maximum, so a tie keeps
						// the earlier peak's position.
						if (D > globalMax)
						{
							globalMax = D;
							RecordMax = true;
						}
						// The first sample reaching Max gives LeftMaxPos and the last gives
						// RightMaxPos; both stay -1 if none reach Max.
						if (IsMaxPeakSet)
							PPI.LeftMaxPos = i + PPI.StartPos;
						IsMaxPeakSet = false;
						PPI.RightMaxPos = i + PPI.StartPos;
					}
				}
				// weighted calc peak position
				double WeightPos = 0;
				if (PeakSum != 0)
					WeightPos = PosCenter / PeakSum;
				PPI.Average = PeakSum / PPI.Length;
				// Centre of gravity relative to StartPos, rounded to the nearest sample.
				PPI.WeightPos = PPI.StartPos + (int)(WeightPos+0.5);
				if (RecordMax)
					globalMaxPos = PPI.WeightPos;
			}
			// reevaluate actual min
			if (SummedMinMin > 0.0)
				Min = Math.Sqrt(SummedMinMin);
			// scale
			for (int p=0; p < SortedResult.Count; ++p)
			{
				PSFPeakInfo PPI = SortedResult[p];
				PPI.Min = Min;
				PPI.GlobalMax = globalMax;
				PPI.GlobalMaxPos = globalMaxPos;
				// get Full Width at Half Full
				double TmpNew, TmpOld;
				// Half level between background and peak max plus 0.5, e.g. Max 200, Min 20 gives
				// 110.5.
				double FullHalfVal = (double)((double)PPI.Max - Min) / 2.0 + Min + 0.5;
				int PosToBeginAt = PPI.LeftMaxPos > 0 ? PPI.LeftMaxPos : PPI.WeightPos;
				TmpNew = Graph[(uint)PosToBeginAt].Value;
				// Walks left from the left maximum until a sample is at or below the half level;
				// LeftMaxPos 0 counts as unset and falls back to WeightPos.
				for (int i = PosToBeginAt; i >= 0; --i)
				{
					TmpOld = Graph[(uint)i].Value;
					if (TmpOld <= FullHalfVal)
					{
						double res = CalcHalfFullPosOffset(TmpNew, TmpOld, FullHalfVal);
						// Interpolates between sample i and its right neighbour, e.g. old 10, new
						// 30, level 20 gives res 0.5 and position i+0.5.
						PPI.HalfFullLeftPos = i + (1.0 - res);
						break;
					}
					TmpNew = TmpOld;
				}
				PosToBeginAt = PPI.RightMaxPos > 0 ? PPI.RightMaxPos : PPI.WeightPos;
				TmpNew = Graph[(uint)PosToBeginAt].Value;
				// Same search to the right; if no sample drops to the half level, HalfFullRightPos
				// stays unchanged.
				for (int i = PosToBeginAt; i < Graph.Count; ++i)
				{
					TmpOld = Graph[(uint)i].Value;
					if (TmpOld <= FullHalfVal)
					{
						double res = CalcHalfFullPosOffset(TmpNew, TmpOld, FullHalfVal);
						PPI.HalfFullRightPos = i - (1.0 - res);
						break;
					}
					TmpNew = TmpOld;
				}
			}

			return true;
		}

		double CalcHalfFullPosOffset(double LastVal, double Val, double Wanted)
		{
			// Equal values would divide by zero; offset 0 is returned instead.
			if (LastVal == Val)
				return 0.0;
			double Sum = Val - LastVal;
			return (Wanted - LastVal) / Sum;
		}
	} // class
} // namespace
