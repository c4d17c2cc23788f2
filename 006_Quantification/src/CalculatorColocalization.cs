/*
 * Computes colocalization statistics for two channels of the viewer's current image plane and
 * publishes them as three result tables: one overall and one per channel. An observer watches the
 * calculation-enabled flag, the current image, the dimension positions, the scatterplot matrix,
 * the active channel mask, the filter plugins and the colocalization ROI set. OnUpdateObserver
 * uses what changed to decide whether to reload the image, rebuild the 2-D sub-image, rescan for
 * the scatterplot filter and recalculate. Calculate runs either a whole-plane pass or, when the
 * ROI set is non-empty, a run-table pass over its first ROI. Both passes fill a ColocStatistics
 * and hand it to CreateTables, which creates the result objects on first use and replaces their
 * tables. The constructor loads the image and calculates once itself, so results exist before any
 * change arrives.
 */
using System;
using System.Diagnostics;
using System.Collections;

using SoftwarePatterns;
using CommonDataStructures;
using CommonDataStructures.ROIs;
using TaldeVel;
using ImageProcessing;

namespace Quantification
{
	public class CalculatorColocalization : IDisposable
	{
		// Members

		CalculatorSourceData m_ResourceInfoData;

		IObserver m_Observer;
		/// <summary>
		/// Indexed by the two channels' 8-bit indices; a non-zero cell marks that intensity pair as
		/// colocalized.
		/// </summary>
		ITSubjectEntry<byte[,]> m_ScatterplotMatrixEntry;
		/// <summary>
		/// Bit i set selects channel i; only the first two set bits are used as the channel pair.
		/// </summary>
		ITSubjectEntry<uint> m_ActiveChannelMaskEntry;
		ITSubjectEntry< FilterPlugin[] > m_FilterPluginsEntry;

		ArrayList m_CreatedObjects = new ArrayList();
		/// <summary>
		/// Result objects are created on the first CreateTables call, and their Object is replaced
		/// on every later calculation.
		/// </summary>
		QuantificationResultsCollection m_ResultsCollection;
		ResultObject m_ResultObjectOverall;
		ResultObject m_ResultObjectChannel0;
		ResultObject m_ResultObjectChannel1;

		/// <summary>
		/// The first ScatterplotFilter among the filter plugins; its parameters supply both
		/// background thresholds, and without it nothing is calculated.
		/// </summary>
		ScatterplotFilter m_ScatterplotFilter = null;
		/// <summary>
		/// The full image fetched by its number; it is disposed whenever a new image is loaded.
		/// </summary>
		DMImage m_CurrentImage = null;
		/// <summary>
		/// The 2-D plane of the current image at the viewer's positions in all higher dimensions;
		/// null means there is nothing to calculate.
		/// </summary>
		IImage m_CurrentSubImage = null;
		/// <summary>
		/// Only element 0 of this set is ever used as the analysis region.
		/// </summary>
		ROISet m_ROISet;


		// Methods

		public CalculatorColocalization(CalculatorSourceData ResourceInfoData,
			ITSubjectEntry<uint> ActiveChannelMask,
			ITSubjectEntry< FilterPlugin[] > FilterPlugins,
			ITSubjectEntry<byte[,]> ScatterplotMatrix,
			QuantificationResultsCollection resultsCollection)
		{
			m_ResultsCollection = resultsCollection;
			m_ROISet = ROIRepository.Instance.GetROISet(ROIRepository.ROISetID_Colocalization);

			m_ResourceInfoData = ResourceInfoData;
			m_ScatterplotMatrixEntry = ScatterplotMatrix;
			m_ActiveChannelMaskEntry = ActiveChannelMask;
			m_FilterPluginsEntry = FilterPlugins;

			// Observer named after the runtime type; every entry registered below fires
			// OnUpdateObserver when it changes.
			m_Observer = SubjectManager.CreateObserver(GetType().ToString());

			m_Observer.Register(ResourceInfoData.CalculationEnabledEntry);
			m_Observer.Register(ResourceInfoData.ViewerCurrentImage);
			m_Observer.Register(ResourceInfoData.ViewerDimPositions);
			m_Observer.Register(m_ScatterplotMatrixEntry);
			m_Observer.Register(m_ActiveChannelMaskEntry);
			m_Observer.Register(m_FilterPluginsEntry);
			m_Observer.Register( m_ROISet.SubjectEntry );
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);

			// Takes the first plugin whose Filter is a ScatterplotFilter, stopping as soon as one
			// is found; a null plugin array leaves the filter null.
			FilterPlugin[] filterPlugins = (FilterPlugin[])m_FilterPluginsEntry.Get();
			for (int i=0; null != filterPlugins  &&  i < filterPlugins.Length  &&  m_ScatterplotFilter == null; i++)
			{
				m_ScatterplotFilter = filterPlugins[i].Filter as ScatterplotFilter;
			}
			// The image must be loaded before Calculate, which produces nothing while the
			// sub-image is null.
			UpdateCurrentImage();
			Calculate();
		}


		/// <summary>
		/// Each result object is disposed once and its field cleared, so a repeated call skips it;
		/// disposing the observer stops further updates.
		/// </summary>
		public void Dispose()
		{
			if (null != m_ResultObjectOverall)
			{
				m_ResultObjectOverall.Dispose();
				m_ResultObjectOverall = null;
			}
			if (null != m_ResultObjectChannel0)
			{
				m_ResultObjectChannel0.Dispose();
				m_ResultObjectChannel0 = null;
			}
			if (null != m_ResultObjectChannel1)
			{
				m_ResultObjectChannel1.Dispose();
				m_ResultObjectChannel1 = null;
			}
			m_Observer.Dispose();
		}


		/// <summary>
		/// Runs only when a sub-image, a scatterplot filter and a non-empty matrix are all present;
		/// otherwise the previous results stay untouched.
		/// </summary>
		void Calculate()
		{			
			byte[,] ScatterplotMatrix = (byte[,])m_ScatterplotMatrixEntry.Get();

			if	(
					(null != m_CurrentSubImage)  &&  
					(null != m_ScatterplotFilter)  && 
					(ScatterplotMatrix.Length > 0)
				)
			{
				// With any ROI present, the analysis is restricted to the first ROI of the set;
				// otherwise the full plane is used.
				if( m_ROISet.Count > 0 )
				{
					Calculate(m_CurrentSubImage,
						m_ROISet[0] as ROI,
				
						ScatterplotMatrix,
						(uint)m_ActiveChannelMaskEntry.Get(),
						m_ScatterplotFilter.Parameters.BackgroundChannel0,
						m_ScatterplotFilter.Parameters.BackgroundChannel1);
				}
				else
				{
					Calculate(m_CurrentSubImage,
				
						ScatterplotMatrix,
						(uint)m_ActiveChannelMaskEntry.Get(),
						m_ScatterplotFilter.Parameters.BackgroundChannel0,
						m_ScatterplotFilter.Parameters.BackgroundChannel1);

				}
			}
		}


		/// <summary>
		/// Whole-plane pass: visits every pixel of dimensions 0 and 1, summing intensities, squares
		/// and products for the correlation coefficients. It classifies each pixel as background
		/// or, if it is foreground and marked in the scatterplot matrix, as colocalized.
		/// </summary>
		unsafe void Calculate(IImage image, byte[,] ScatterplotMatrix, uint ScatterplotChannelBitMask, float backgroundThreshCh0, float backgroundThreshCh1)
		{
			DMChannelDescription channel0 = null;
			DMChannelDescription channel1 = null;

			DMImageDescription imageDesc = image.GetImageDescription();
			// Takes the first two channels whose bit is set, e.g. mask 0b1010 makes channel 1
			// channel0 and channel 3 channel1; further set bits are ignored.
			for (int i=0; i < imageDesc.NumberOfChannels; i++)
			{
				if ((ScatterplotChannelBitMask & (1<<i)) != 0)
				{
					if (null == channel0)
					{
						channel0 = imageDesc.GetChannelDescription(i);
					}
					else if (null == channel1)
					{
						channel1 = imageDesc.GetChannelDescription(i);
					}
				}
			}
			// With fewer than two selected channels, nothing is computed and existing tables stay
			// as they were.
			if (null == channel0  ||  null == channel1)
			{				
				return;
			}

			ColocStatistics stats = new ColocStatistics();

			uint pixelCountDim0 = (uint)(imageDesc.GetDimDescription(0).NumberOfElements);
			uint pixelCountDim1 = (uint)(imageDesc.GetDimDescription(1).NumberOfElements);

			// The whole plane is counted up front, whereas the ROI pass counts each pixel it
			// visits.
			stats.overallPixelCount = pixelCountDim0 * pixelCountDim1;

			try
			{
				MemoryAccess memory = image.GetMemory(false);

				// The first channel's resolution decides how both channels are read.
				ulong res = channel0.Resolution;
				ushort intensity0=0;
				ushort intensity1=0;
				ulong memOffset0 = channel0.MemoryOffset.BytesInc;
				ulong memOffset1 = channel1.MemoryOffset.BytesInc;
				uint incrDim0 = (uint)imageDesc.GetDimDescription(0).MemoryIncrement.BytesInc;
				uint incrDim1 = (uint)imageDesc.GetDimDescription(1).MemoryIncrement.BytesInc;

				byte indexCh0 = 0;
				byte indexCh1 = 0;

				// Thresholds are fractions of full scale, converted to 8-bit index units with
				// rounding, e.g. 0.2 → 51.5 → 51 and 0.1 → 26.
				ulong quadTresh1 = (ulong)(backgroundThreshCh1 * 255.0f + 0.5f);
				ulong quadTresh0 = (ulong)(backgroundThreshCh0 * 255.0f + 0.5f);
				ulong threshProduct = quadTresh0 * quadTresh0 * quadTresh1 * quadTresh1;

				byte* pnt = (byte*)memory.GetMemoryPtr();
				byte* pntLineStart = pnt;
				// Rows advance from the row start by dimension 1's byte increment and pixels
				// within a row by dimension 0's; the channel's memory offset is added to reach
				// each sample.
				for (uint posY=0; posY < pixelCountDim1; posY++)
				{
					byte* dimPntDim0 = pntLineStart;

					for (uint posX=0; posX < pixelCountDim0; posX++, dimPntDim0 += incrDim0)
					{
						// Each case keeps the native intensity for the sums and drops low bits for
						// the 8-bit matrix index: 12-bit 4095 >> 4 = 255, 14-bit 16383 >> 6 = 255,
						// 16-bit 65535 >> 8 = 255. A resolution without a case keeps the previous
						// pixel's values, which are zero for the first pixel.
						switch (res)
						{
							case 8:
							{							
								intensity0 = *(dimPntDim0 + memOffset0);
								intensity1 = *(dimPntDim0 + memOffset1);
								indexCh0 = (byte)intensity0;
								indexCh1 = (byte)intensity1;
								break;
							}
							case 12:
							{
								// 12- and 14-bit samples sit in 16-bit words; the mask keeps only
								// the significant bits.
								intensity0 = (ushort)((*(ushort*)(dimPntDim0 + memOffset0)) & 0x0fff);
								intensity1 = (ushort)((*(ushort*)(dimPntDim0 + memOffset1)) & 0x0fff);
								indexCh0 = (byte)(intensity0 >> 4);						
								indexCh1 = (byte)(intensity1 >> 4);						
								break;
							}
							case 14:
							{
								intensity0 = (ushort)((*(ushort*)(dimPntDim0 + memOffset0)) & 0x3fff);
								intensity1 = (ushort)((*(ushort*)(dimPntDim0 + memOffset1)) & 0x3fff);
								indexCh0 = (byte)(intensity0 >> 6);						
								indexCh1 = (byte)(intensity1 >> 6);						
								break;
							}
							case 16:
							{
								intensity0 = (*(ushort*)(dimPntDim0 + memOffset0));
								intensity1 = (*(ushort*)(dimPntDim0 + memOffset1));
								indexCh0 = (byte)(intensity0 >> 8);													
								indexCh1 = (byte)(intensity1 >> 8);													
								break;
							}
							case 32:
							{
								// Float samples are rescaled from [Min, Max] to 0..65535 and
								// truncated; e.g. Min 0, Max 2 and sample 1 give 32767 and index
								// 127.
								intensity0 = (ushort)(65535.0f * (*( (float*)(dimPntDim0 + memOffset0) ) - channel0.Min) / (channel0.Max - channel0.Min));
								intensity1 = (ushort)(65535.0f * (*( (float*)(dimPntDim0 + memOffset1) ) - channel1.Min) / (channel1.Max - channel1.Min));
								indexCh0 = (byte)(intensity0 >> 8);														
								indexCh1 = (byte)(intensity1 >> 8);
								break;
							}
						}

						// accumulate 
						stats.intensitySumChan0 += intensity0;
						stats.intensitySumChan1 += intensity1;
						stats.intensitySqrSumChan0 += ((float)intensity0)*((float)intensity0);
						stats.intensitySqrSumChan1 += ((float)intensity1)*((float)intensity1);
						stats.intensityProductSum += ((float)intensity0) * ((float)intensity1);
						// This is (i0/t0)² + (i1/t1)² ≥ 1 multiplied out into integers: a pixel is
						// foreground on or outside the ellipse with semi-axes t0 and t1. With t0 =
						// 51, t1 = 26 and indices (30, 10): 900·676 + 100·2601 = 868500 < 2601·676
						// = 1758276, so the pixel is background.
						if (((ulong)indexCh0 * (ulong)indexCh0 * quadTresh1 * quadTresh1 + 
							(ulong)indexCh1 * (ulong)indexCh1 * quadTresh0 * quadTresh0) >= threshProduct)
						{
							// Only foreground pixels are looked up; colocalized ones also add to
							// the colocalized intensity sums.
							if (ScatterplotMatrix[indexCh0, indexCh1] > 0)
							{
								stats.intensitySumColocChan0 += intensity0;
								stats.intensitySumColocChan1 += intensity1;

								stats.colocPixelCount ++;
							}
						}
						else
						{
							stats.backgroundPixelCount++;
						}
					}
					pntLineStart += incrDim1;
				}
				
				memory.Dispose();
			}
			catch(Exception ex) 
			{
				DebugTracer t = new DebugTracer();
				t.Write(ex);
				t.Trace();
			}

			// Pixel side is dimension 0's Length divided by its element count, scaled by 1e6 with
			// the sign dropped, then squared; dimension 1's spacing is not used. For example,
			// Length 0.0001 over 512 elements gives 0.1953 per pixel and an area of about 0.0381,
			// reported as µm².
			double pixelSizeDim0 = 1e6*Math.Abs((double)imageDesc.GetDimDescription(0).Length / imageDesc.GetDimDescription(0).NumberOfElements);
			stats.pixelArea = pixelSizeDim0*pixelSizeDim0;

			CreateTables(stats, false);

		}


		/// <summary>
		/// ROI pass: reads and classifies pixels exactly like the whole-plane pass, but visits only
		/// the pixels in the pixelizer's run table. Each run is a start memory offset plus a count
		/// of consecutive pixels along dimension 0.
		/// </summary>
		unsafe void Calculate(IImage image, ROI roi, byte[,] ScatterplotMatrix, uint ScatterplotChannelBitMask, float backgroundThreshCh0, float backgroundThreshCh1)
		{
			ROIPixelizer pixelizer = new ROIPixelizer();
			pixelizer.InputImage = image;
			pixelizer.ROI = roi;
			// get the runtable:
			PixelRun[] runTable = pixelizer.RunTable;

			DMChannelDescription channel0 = null;
			DMChannelDescription channel1 = null;

			DMImageDescription imageDesc = image.GetImageDescription();
			for (int i=0; i < imageDesc.NumberOfChannels; i++)
			{
				if ((ScatterplotChannelBitMask & (1<<i)) != 0)
				{
					if (null == channel0)
					{
						channel0 = imageDesc.GetChannelDescription(i);
					}
					else if (null == channel1)
					{
						channel1 = imageDesc.GetChannelDescription(i);
					}
				}
			}


			// overallPixelCount starts at zero and grows per visited pixel, so areas and means
			// refer to the ROI only.
			ColocStatistics stats = new ColocStatistics();
	
			try
			{
				MemoryAccess memory = image.GetMemory(false);

				ulong res = channel0.Resolution;
				ushort intensity0=0;
				ushort intensity1=0;
				ulong memOffset0 = channel0.MemoryOffset.BytesInc;
				ulong memOffset1 = channel1.MemoryOffset.BytesInc;
				uint incrDim0 = (uint)imageDesc.GetDimDescription(0).MemoryIncrement.BytesInc;
				uint incrDim1 = (uint)imageDesc.GetDimDescription(1).MemoryIncrement.BytesInc;

				byte indexCh0 = 0;
				byte indexCh1 = 0;

				ulong quadTresh1 = (ulong)(backgroundThreshCh1 * 255.0f + 0.5f);
				ulong quadTresh0 = (ulong)(backgroundThreshCh0 * 255.0f + 0.5f);
				ulong threshProduct = quadTresh0 * quadTresh0 * quadTresh1 * quadTresh1;

				byte* pnt = (byte*)memory.GetMemoryPtr();
				for(int currRun = 0; currRun < (uint)runTable.Length; currRun++)
				{
					// A run start is a byte offset from the image base pointer; channel offsets
					// are added per sample as in the plane pass.
					byte* dimPntDim0 = pnt + runTable[currRun].MemOffset;
					for(int posCurrRun = 0; posCurrRun < runTable[currRun].RunLength; posCurrRun++)
					{
						switch (res)
						{
							case 8:
							{							
								intensity0 = *(dimPntDim0 + memOffset0);
								intensity1 = *(dimPntDim0 + memOffset1);
								indexCh0 = (byte)intensity0;
								indexCh1 = (byte)intensity1;
								break;
							}
							case 12:
							{
								intensity0 = (ushort)((*(ushort*)(dimPntDim0 + memOffset0)) & 0x0fff);
								intensity1 = (ushort)((*(ushort*)(dimPntDim0 + memOffset1)) & 0x0fff);
								indexCh0 = (byte)(intensity0 >> 4);						
								indexCh1 = (byte)(intensity1 >> 4);						
								break;
							}
							case 14:
							{
								intensity0 = (ushort)((*(ushort*)(dimPntDim0 + memOffset0)) & 0x3fff);
								intensity1 = (ushort)((*(ushort*)(dimPntDim0 + memOffset1)) & 0x3fff);
								indexCh0 = (byte)(intensity0 >> 6);						
								indexCh1 = (byte)(intensity1 >> 6);						
								break;
							}
							case 16:
							{
								intensity0 = (*(ushort*)(dimPntDim0 + memOffset0));
								intensity1 = (*(ushort*)(dimPntDim0 + memOffset1));
								indexCh0 = (byte)(intensity0 >> 8);													
								indexCh1 = (byte)(intensity1 >> 8);													
								break;
							}
							case 32:
							{
								intensity0 = (ushort)(65535.0f * (*( (float*)(dimPntDim0 + memOffset0) ) - channel0.Min) / (channel0.Max - channel0.Min));
								intensity1 = (ushort)(65535.0f * (*( (float*)(dimPntDim0 + memOffset1) ) - channel1.Min) / (channel1.Max - channel1.Min));
								indexCh0 = (byte)(intensity0 >> 8);														
								indexCh1 = (byte)(intensity1 >> 8);
								break;
							}
						}

						// accumulate 
						stats.overallPixelCount++;
						stats.intensitySumChan0 += intensity0;
						stats.intensitySumChan1 += intensity1;
						stats.intensitySqrSumChan0 += ((float)intensity0)*((float)intensity0);
						stats.intensitySqrSumChan1 += ((float)intensity1)*((float)intensity1);
						stats.intensityProductSum += ((float)intensity0) * ((float)intensity1);
						if (((ulong)indexCh0 * (ulong)indexCh0 * quadTresh1 * quadTresh1 + 
							(ulong)indexCh1 * (ulong)indexCh1 * quadTresh0 * quadTresh0) >= threshProduct)
						{
							if (ScatterplotMatrix[indexCh0, indexCh1] > 0)
							{
								stats.intensitySumColocChan0 += intensity0;
								stats.intensitySumColocChan1 += intensity1;

								stats.colocPixelCount ++;
							}
						}
						else
						{
							stats.backgroundPixelCount++;
						}
						// Steps to the next pixel of the run along dimension 0, after the pixel
						// has been classified.
						dimPntDim0 += incrDim0;
					}
				}
				
				memory.Dispose();
			}
			catch(Exception ex) 
			{
				DebugTracer t = new DebugTracer();
				t.Write(ex);
				t.Trace();
			}

			double pixelSizeDim0 = 1e6*Math.Abs((double)imageDesc.GetDimDescription(0).Length / imageDesc.GetDimDescription(0).NumberOfElements);
			stats.pixelArea = pixelSizeDim0*pixelSizeDim0;

			// true marks the tables as ROI-based.
			CreateTables(stats, true);
		}


		/// <summary>
		/// Builds the overall table (areas, colocalization rate, overlap coefficient, Pearson's
		/// correlation) and one table per channel (means and intensity sums). It then assigns them
		/// to the result objects, creating those first if any is missing.
		/// </summary>
		private void CreateTables(ColocStatistics stats, bool bInROI)
		{
			Table_ColocalizationOverall colocOverall = new Table_ColocalizationOverall(bInROI);
			
			// Each area is a pixel count times the single-pixel area; foreground is every pixel
			// that is not background.
			double area = stats.backgroundPixelCount * stats.pixelArea;
			colocOverall.AreaBackground.Set(area.ToString("f2")+" µm²");

			area = stats.colocPixelCount * stats.pixelArea;
			colocOverall.AreaColoc.Set(area.ToString("f2")+" µm²");

			area = (stats.overallPixelCount - stats.backgroundPixelCount) * stats.pixelArea;
			colocOverall.AreaForeground.Set(area.ToString("f2")+" µm²");

			area = (stats.overallPixelCount) * stats.pixelArea;
			colocOverall.AreaOverall.Set(area.ToString("f2")+" µm²");

			// The means start at zero, so the channel tables still get a value if the block below
			// throws before setting them.
			double meanIntensityOverallCh0 = 0;
			double meanIntensityOverallCh1 = 0;
			try
			{
				// Colocalized pixels as a percentage of foreground pixels, e.g. 1000 overall, 400
				// background and 150 colocalized give 25.00 %.
				double colocRate = 100.0 * stats.colocPixelCount / (stats.overallPixelCount - stats.backgroundPixelCount);
				colocOverall.ColocRate.Set(colocRate.ToString("f2")+" %");

				// Overlap coefficient Σxy / √(Σx²·Σy²), taken from the raw running sums.
				double overlap = stats.intensityProductSum / (Math.Sqrt((double)(stats.intensitySqrSumChan0 * stats.intensitySqrSumChan1)));
				colocOverall.OverlapCoefficient.Set(overlap.ToString("f4"));

				meanIntensityOverallCh0 = (double)stats.intensitySumChan0 / (double)stats.overallPixelCount;
				meanIntensityOverallCh1 = (double)stats.intensitySumChan1 / (double)stats.overallPixelCount;
				// The numerator Σxy − m1Σx − m0Σy + n·m0·m1 equals Σ(x−m0)(y−m1), and each
				// denominator factor Σx² − 2mΣx + n·m² equals Σ(x−m)². So this is the usual
				// correlation coefficient computed from running sums alone.
				double pearsonsCoeff = (stats.intensityProductSum - meanIntensityOverallCh1 * stats.intensitySumChan0 - meanIntensityOverallCh0 * stats.intensitySumChan1 + 
					(double)stats.overallPixelCount * meanIntensityOverallCh0 * meanIntensityOverallCh1) / Math.Sqrt( 
					(stats.intensitySqrSumChan0 - 2.0*meanIntensityOverallCh0*(double)stats.intensitySumChan0 +
					(double)stats.overallPixelCount * meanIntensityOverallCh0 * meanIntensityOverallCh0) *
					(stats.intensitySqrSumChan1 - 2.0*meanIntensityOverallCh1*(double)stats.intensitySumChan1 +
					(double)stats.overallPixelCount * meanIntensityOverallCh1 * meanIntensityOverallCh1));

				colocOverall.PearsonsCorrelation.Set(pearsonsCoeff.ToString("f4"));
			}
			catch(Exception ex) 
			{
				DebugTracer tracer = new DebugTracer();
				tracer.Write(ex);
				tracer.Trace();
			}

			Table_ColocalizationChannel colocCh0 = new Table_ColocalizationChannel(bInROI);
			colocCh0.MeanIntensityOverall.Set( meanIntensityOverallCh0.ToString( "f2" ) );
			colocCh0.IntensitySumColoc.Set(stats.intensitySumColocChan0.ToString());
			colocCh0.IntensitySumOverall.Set(stats.intensitySumChan0.ToString());


			Table_ColocalizationChannel colocCh1 = new Table_ColocalizationChannel(bInROI);
			colocCh1.MeanIntensityOverall.Set(meanIntensityOverallCh1.ToString("f2"));
			colocCh1.IntensitySumColoc.Set(stats.intensitySumColocChan1.ToString());
			colocCh1.IntensitySumOverall.Set(stats.intensitySumChan1.ToString());

			try
			{
				// Means over colocalized pixels only; a separate try keeps a failure here from
				// affecting the channel tables already filled.
				double meanIntensityColoc = (double)stats.intensitySumColocChan0 / (double)stats.colocPixelCount;
				colocCh0.MeanIntensityColoc.Set(meanIntensityColoc.ToString("f2"));

				meanIntensityColoc = (double)stats.intensitySumColocChan1 / (double)stats.colocPixelCount;
				colocCh1.MeanIntensityColoc.Set(meanIntensityColoc.ToString("f2"));
			}
			catch(Exception ex) 
			{
				DebugTracer tracer = new DebugTracer();
				tracer.Write(ex);
				tracer.Trace();
			}

			// If any one result object is missing, all three are created anew.
			if ( (m_ResultObjectOverall == null)  ||  (m_ResultObjectChannel0 == null)  ||  (m_ResultObjectChannel1 == null) )
			{
				CreateResultObjects();
			}

			m_ResultObjectOverall.Object = colocOverall;
			m_ResultObjectChannel0.Object = colocCh0;
			m_ResultObjectChannel1.Object = colocCh1;
		}


		/// <summary>
		/// Called for every change to a registered entry; the order of the checks below matters
		/// because later assignments overwrite bCalcNecessary.
		/// </summary>
		void OnUpdateObserver(object source, EventArgs e)
		{
			try
			{
				bool bCalcEnabled = true;
				bool bCalcNecessary = false;
				// A null enabled entry counts as always enabled.
				if (m_ResourceInfoData.CalculationEnabledEntry != null)
				{
					bCalcEnabled = (bool)m_ResourceInfoData.CalculationEnabledEntry.Get();  
				}

				// An image or enable-flag change reloads the full image, which also rebuilds the
				// sub-image; a mere dimension-position change rebuilds only the sub-image from the
				// loaded image.
				if (m_Observer.HasEntryChanged(m_ResourceInfoData.ViewerCurrentImage)  ||
					m_Observer.HasEntryChanged(m_ResourceInfoData.CalculationEnabledEntry) )	
				{
					UpdateCurrentImage();
					bCalcNecessary = true;
				}
				else if (m_Observer.HasEntryChanged(m_ResourceInfoData.ViewerDimPositions))
				{
					UpdateCurrentSubImage();
					bCalcNecessary = true;
				}

				// filter plugins changed:
				if (m_Observer.HasEntryChanged(m_FilterPluginsEntry))
				{
					FilterPlugin[] filterPlugins = (FilterPlugin[])m_FilterPluginsEntry.Get();

					// Cleared before rescanning so a removed scatterplot filter leaves it null;
					// this assignment replaces any request made by the image checks above.
					m_ScatterplotFilter = null;
					for (int i=0; i < filterPlugins.Length  &&  m_ScatterplotFilter == null; i++)
					{
						m_ScatterplotFilter = filterPlugins[i].Filter as ScatterplotFilter;
					}
					bCalcNecessary = (null != m_ScatterplotFilter);
				}

				// scatterplot matrix changed:
				if (m_Observer.HasEntryChanged(m_ScatterplotMatrixEntry))
				{
					byte[,] matrix = (byte[,])m_ScatterplotMatrixEntry.Get();
				}

				// Image-driven requests need a filter, while mask, matrix or ROI changes always
				// request a run; Calculate itself then rechecks image, filter and matrix.
				bCalcNecessary = (bCalcNecessary  &&  null != m_ScatterplotFilter);
				bCalcNecessary = (	bCalcNecessary || 
									m_Observer.HasEntryChanged(m_ActiveChannelMaskEntry)  ||
									m_Observer.HasEntryChanged(m_ScatterplotMatrixEntry) ||
									m_Observer.HasEntryChanged(m_ROISet.SubjectEntry));

				// When disabled, changes are still absorbed (image reloaded, filter rescanned) but
				// no calculation runs.
				if (bCalcEnabled)
				{
					if (bCalcNecessary)
					{
						Calculate();
					}
				}
			}
			catch(Exception ex) 
			{
				DebugTracer tracer = new DebugTracer();
				tracer.Write(ex);
				tracer.Trace();
			}
		}

		#region Image-Handling

		/// <summary>
		/// Keeps dimensions 0 and 1 whole and fixes every higher dimension at the viewer's position
		/// for it, adding position × that dimension's byte increment to the start offset. For
		/// example, a 4-D image with positions [3, 5] starts at 3·inc2 + 5·inc3.
		/// </summary>
		void UpdateCurrentSubImage() 
		{
			// Cleanup sub image if valid:
			m_CurrentSubImage = null;

			if (null == m_CurrentImage) return;

			int[] iDimPositions = (int[])m_ResourceInfoData.ViewerDimPositions.Get();
			
			DMImageDescription mainImageDesc = m_CurrentImage.GetImageDescription();

			int iNumDim = mainImageDesc.NumberOfDimensions;
			// The position array must hold exactly one entry per dimension above the first two;
			// otherwise the sub-image stays null and Calculate does nothing.
			if (iNumDim != iDimPositions.Length+2) return;

			DMImageDescription subImageDesc = (DMImageDescription)mainImageDesc.Clone();
			subImageDesc.RemoveAllDimDescriptions();
			ulong ulMemOffset = 0;

			for (int j=0; j<iNumDim; j++) 
			{
				DMDimensionDescription mainDimDesc = mainImageDesc.GetDimDescription(j);
				if (j<2) 
				{
					subImageDesc.AddDimDescription(mainDimDesc, true);
				} 
				else 
				{
					// A negative position becomes a huge value through the uint cast (−1 →
					// 4294967295) and is then clamped to the last element, like any out-of-range
					// position.
					ulong ulDimPosition = (ulong)(uint)iDimPositions[j-2];
					if (ulDimPosition >= mainDimDesc.NumberOfElements)
					{
						ulDimPosition = mainDimDesc.NumberOfElements - 1;
						DebugTracer debugTracer = new DebugTracer();
						debugTracer.Write("Wrong Dimension in CalculatorColocalization.UpdateCurrentSubImage");
						debugTracer.Trace();
					}

					ulMemOffset += ulDimPosition * mainDimDesc.MemoryIncrement.BytesInc;
					mainDimDesc.NumberOfElements = 1;
				}
			}
			// The sub-image is a view starting at the accumulated byte offset and described by the
			// two kept dimensions.
			m_CurrentSubImage = m_CurrentImage.GetSubImage(ulMemOffset, subImageDesc);
		}


		/// <summary>
		/// Reloads the image whose number the viewer publishes; number 0 means no image and leaves
		/// both image fields null.
		/// </summary>
		void UpdateCurrentImage()
		{
			try
			{
				// Cleanup sub and main images if valid:
				m_CurrentSubImage = null;

				// The previous image is disposed before the new one is fetched, so a failed fetch
				// leaves no image loaded.
				if (null != m_CurrentImage) m_CurrentImage.Dispose();
				m_CurrentImage = null;

				int imageNr = (int)m_ResourceInfoData.ViewerCurrentImage.Get();

				if (0 == imageNr) 
				{
					return;
				}

				DMObject currentImage = DataContainerClient.Instance().GetFactory().GetElement(imageNr);

				// An object that is not an image is disposed at once and not kept.
				if (currentImage is DMImage) 
				{
					m_CurrentImage = (DMImage)currentImage;
					UpdateCurrentSubImage();
				} 
				else if (currentImage != null) 
				{
					currentImage.Dispose();
				}
			}
			catch(Exception ex) 
			{
				DebugTracer tracer = new DebugTracer();
				tracer.Write(ex);
				tracer.Trace();
			}
		}

		#endregion


		/// <summary>
		/// Creates the two channel result objects from the "ColocalizationChannels" group and the
		/// overall one from "ColocalizationOverall", each with a one-entry table giving its display
		/// label.
		/// </summary>
		void CreateResultObjects()
		{
			Hashtable g = new Hashtable();
			g.Add("Dummy", "Channel 1");
			m_ResultObjectChannel0 = m_ResultsCollection.GetExistingQuantificationResultsByName("ColocalizationChannels").CreateResultObject(g, "ColocalizationChannel1");

			// The same Hashtable is cleared and reused for each result object.
			g.Clear();
			g.Add("Dummy", "Channel 2");
			m_ResultObjectChannel1 = m_ResultsCollection.GetExistingQuantificationResultsByName("ColocalizationChannels").CreateResultObject(g, "ColocalizationChannel2");

			g.Clear();
			g.Add("Dummy", "Colocalization");
			m_ResultObjectOverall = m_ResultsCollection.GetExistingQuantificationResultsByName("ColocalizationOverall").CreateResultObject(g, "ColocalizationOverall");
		}
	}
}
