/*
 * Computes a one-channel FRET efficiency image from an input whose channels 0, 1 and 2 hold donor,
 * FRET and acceptor. Parameters holds the coefficients, method, output range and per-channel
 * backgrounds, and setting it raises the parameters-changed notification. UpdateOutputData checks
 * the input and creates the output image from CreateOutputImageDescription. For each block it
 * builds blocks for the two other channels of the same plane and passes all three to the native
 * CFRETCalc.Efficiency.
 */
using System.Drawing;
using TaldeVel;
using LCSDataStructures;
using UnmanagedImageProcessing;
namespace ImageProcessing
{
	public class FRETFilter : ImageToImageFilter
	{
		public struct ParameterSet
		{
			public double[] ChannelBackgroundIntensities; 

			public double Alpha; 

			public double Beta; 

			public double Gamma; 

			public double Delta; 

			public FRETMethod Method; 

			public double Min; 

			public double Max; 

			/// <summary>
			/// Defaults: all coefficients 0, the Wouters method, an output range of 0 to 1 and a
			/// zero background for each of the three channels.
			/// </summary>
			public ParameterSet()
			{
				Alpha = 0.0;
				Beta = 0.0;
				Gamma = 0.0;
				Delta = 0.0;
				Method = FRETMethod.eWouters;
				Min = 0.0;
				Max = 1.0;
				ChannelBackgroundIntensities = new double[3]
				{
					0.0,
					0.0,
					0.0
				};
			}
		}

		protected ImageProcessing.FRETFilter.ParameterSet m_Parameters;

		protected FRETFilter m_pRegionFilter;

		public FRETFilter()
		{
			m_Parameters = new ImageProcessing.FRETFilter.ParameterSet();
		}

		public override void GenerateOutputData()
		{
			UpdateOutputData();
		}

		/// <summary>
		/// Computes the FRET efficiency image from donor (channel 0), FRET (channel 1) and acceptor (channel 2).
		/// </summary>
		public override void UpdateOutputData()
		{
			// Cleared first, so a failed check leaves no output from an earlier run.
			m_pOutputImage = null;
			if (!VerifyParameters())
				return;
			m_pOutputImage = CreateOutputImage(GetType().ToString());
			DMImageDescription pInDesc = m_pInputImage.GetImageDescription();
			// The delegate captures a copy of the struct, but the background array inside it is
			// still shared with m_Parameters.
			ImageProcessing.FRETFilter.ParameterSet p = m_Parameters;
			// A null background array is replaced by three zeros, so nothing is subtracted.
			double[] background = p.ChannelBackgroundIntensities ?? new double[3];
			UpdateBlocks(false, delegate(CImageBlock src, CImageBlock dst, int channel)
			{
				unsafe
				{
					// src is the donor channel of the plane; the other two channels follow at their own offsets.
					byte* pPlane = src.Data - (long)pInDesc.GetChannelDescription(0).MemoryOffset.BytesInc;
					// The FRET and acceptor blocks are built from the same plane base as src, for
					// channels 1 and 2 at block offset 0.
					CImageBlock fret = CreateImageBlock(pPlane, pInDesc, 1, 0, -1);
					CImageBlock acceptor = CreateImageBlock(pPlane, pInDesc, 2, 0, -1);
					return CFRETCalc.Efficiency(m_pUnmanagedFilter, src, fret, acceptor, dst, (int)p.Method,
						p.Alpha, p.Beta, p.Gamma, p.Delta, background, p.Min, p.Max);
				}
			});
		}

		/// <summary>
		/// Needs the channels donor, FRET and acceptor and a background for each channel given.
		/// </summary>
		protected override bool VerifyParameters()
		{
			// Three or more channels pass, but only channels 0 to 2 are read; a background array
			// must have exactly three entries or be null.
			return m_pInputImage != null && m_pInputImage.GetImageDescription().NumberOfChannels >= 3
				&& (m_Parameters.ChannelBackgroundIntensities == null || m_Parameters.ChannelBackgroundIntensities.Length == 3);
		}

		/// <summary>
		/// The efficiency image: the input's dimensions with one channel.
		/// </summary>
		protected override DMImageDescription CreateOutputImageDescription()
		{
			if (m_pInputImage == null)
				return null;
			DMImageDescription pInDesc = m_pInputImage.GetImageDescription();
			DMDimensionDescription[] pDims = new DMDimensionDescription[pInDesc.NumberOfDimensions];
			for (int i = 0; i < pDims.Length; ++i)
				pDims[i] = pInDesc.GetDimDescription(i);
			// The clone keeps channel 0's data type and resolution; only the name of the measured
			// quantity changes.
			DMChannelDescription pChannel = (DMChannelDescription)pInDesc.GetChannelDescription(0).Clone();
			pChannel.NameOfMeasuredQuantity = "FRET efficiency";
			return CreateCompactDescription(pDims, new DMChannelDescription[] { pChannel });
		}

		public override void UpdateOutputDataRegion(Rectangle region)
		{
		}

		public ImageProcessing.FRETFilter.ParameterSet Parameters
		{
			get
			{
				return m_Parameters;
			}
			set
			{
				m_Parameters = value;
				// The notification is raised even when the new value equals the old one.
				InvokeParametersChanged(this);
			}
		}
	}
}
