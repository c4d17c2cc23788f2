namespace ImageProcessing
{
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Diagnostics;
using TaldeVel;

///<summary>
/// Adjust colours with Lookup-Tables for multichannel data.
///</summary>
public partial class AdjustColorsFilter : ImageProcessing.ImageToImageFilter
{
	/// <summary>
	/// Channel adjustment parameters
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct ChannelParams
	{
		/// <summary>
		/// Brightness adjustment in % (Range -100...100)
		/// </summary>
		public Double							brightness;
		/// <summary>
		/// Contrast adjustment in % (Range -100...100)
		/// </summary>
		public Double							contrast;
		/// <summary>
		/// Gamma adjustment (Range 0.1...10)
		/// </summary>
		public Double							gamma;
		/// <summary>
		/// Switch to invert values (for fluorescence imaging)
		/// </summary>
		public Boolean							invert;

		/// <summary>
		/// Constructor initializing default values.
		/// </summary>
		public ChannelParams()
		{
			brightness = 0.0;
			contrast = 0.0;
			gamma = 1.0;
		}
	};

	/// <summary>
	/// Filter parameter set class.
	/// Channel adjustment parameters
	/// </summary>
	public struct ParameterSet
	{
		/// <summary>
		/// Channel params array (Channel adjustment parameters), aka lookup table
		/// </summary>
		public ChannelParams[]					ChannelParamsArray;

		/// <summary>
		/// Constructor with default values.
		/// </summary>
		public ParameterSet(){
			ChannelParamsArray = new ChannelParams[0];

			ChannelParamsArray.Initialize();
		}
	
	};

	/// <summary>
	/// ParameterSet property accessor which represents the shared data between for filters.
	/// The LUT will change when you change Brightness/contrast/etc.
	/// </summary>
	public ParameterSet Parameters
	{
		get
		{
			return m_Parameters;
		}
		set
		{
			m_Parameters = value;
		}
	}
	
	/// <summary>
	/// Generates output data
	/// </summary>
	override public void GenerateOutputData()
	{
		m_pOutputImage = CreateOutputImage(GetType().ToString());
		UpdateOutputData();
	}
	
	/// <summary>
	/// Verify the Image parameters for compatibility with this Filter.
	/// </summary>
	/// <returns>Returns true for compatible parameters, otherwise false.</returns>
	protected override bool VerifyParameters()
	{
		// There must be exactly one ChannelParams entry per input channel.
		return (m_pInputImage != null && m_Parameters.ChannelParamsArray.Length == m_pInputImage.GetImageDescription().NumberOfChannels);
	}
	
	/// <summary>
	/// Create output image description.
	/// </summary>
	/// Returns output image description based on input image.
	protected override DMImageDescription CreateOutputImageDescription()
	{
		if(m_pInputImage != null)
		{
			// Calculate output DMImageDescription
			DMImageDescription pDest = m_pInputImage.GetImageDescription().Clone() as DMImageDescription;
			DMDimensionDescription pFirstDim = pDest.GetDimDescription(0), pSecondDim = pDest.GetDimDescription(1);
			DMImageDescription pSource = m_pInputImage.GetImageDescription();
			int i;
			ulong nImageBytes = 1;
			// The output stores the channels as separate planes. Each higher dimension's stride is
			// the size of one frame for all channels times the extent of the lower higher
			// dimensions. For example, 2 channels of 100x50 elements at 2 bytes give a stride of
			// 20000 for dimension 2, and 20000 times the extent of dimension 2 for dimension 3.
			for(i=2; i<pDest.NumberOfDimensions; ++i)
			{
				ulong bytesInc = (ulong)pSource.NumberOfChannels * pSecondDim.NumberOfElements
				               * pFirstDim.NumberOfElements * pFirstDim.MemoryIncrement.BytesInc * nImageBytes;
				pDest.GetDimDescription(i).MemoryIncrement.BytesInc = bytesInc;
				nImageBytes *= pSource.GetDimDescription(i).NumberOfElements;
			}
		
			DMChannelDescription pChannelDesc;
			for(i=0; i<pDest.NumberOfChannels; ++i)
			{
				pChannelDesc = pDest.GetChannelDescription(i);
				// Channel i starts i whole planes in. With the example above, channel 1 is at byte
				// offset 10000.
				pChannelDesc.MemoryOffset.BytesInc = pFirstDim.MemoryIncrement.BytesInc * pSecondDim.NumberOfElements * pFirstDim.NumberOfElements * (ulong)i;
				pDest.SetChannelDescription(pChannelDesc, i);
			}

			return pDest;
		}		
		return null;
	}

	private ushort[,] CreateCorrectionLUTs(ChannelParams[] ChannelParamsArray, uint resolution)
	{
		bool inv = true;
		int i, j;
		// The table has 2^resolution entries; for example, a resolution of 12 gives 4096 entries
		// with a maximum of 4095.
		int iMax = 1 << (int)resolution;
		Double value;
	  Double y;
		Double max;

		ushort[,] correctionLUT = new ushort[ChannelParamsArray.Length, iMax];
		for(j=0; j<ChannelParamsArray.Length; ++j)
		{
			// Gamma is applied as the exponent 1/gamma, normalized by max^(1/gamma) so the input
			// max maps to max before contrast and brightness. A gamma of 0 would divide by zero.
			Double gamma = 1.0 / ChannelParamsArray[j].gamma;
			max = iMax - 1;
			Double gammaBase = Math.Pow(max, gamma);
			Double offset = ChannelParamsArray[j].brightness * max / 100.0;
			Double master = ChannelParamsArray[j].contrast / 100.0 + 1.0;
			
			for(i=0; i<iMax; ++i)
			{
				// For example, with max 255, contrast 100 % (master 2) and brightness -50 %
				// (offset -127.5), input 128 maps to about 128.5 and is truncated to 128.
				value = Math.Pow(i, gamma) * max / gammaBase * master + offset;
				// Inverted channels are written in reverse index order, so low inputs get the high
				// outputs.
				if(ChannelParamsArray[j].invert == inv) {
					y = (value < max)?value:max;
				  // Results are clamped to 0...max before truncation, so out-of-range brightness
				  // or contrast saturates rather than wrapping.
				  correctionLUT[j, iMax - 1 - i] = (ushort)((int)((y<0.0)?0.0:y));
				}
				else
				{
					y = (value < max)?value:max;
					correctionLUT[j, i] = (ushort)((int)((y<0.0)?0.0:y));
				}
			}
		}
		return correctionLUT;
	}

	/// <summary>
	/// Member variable of filter parameters.
	/// </summary>
	protected ParameterSet					m_Parameters;
}
}
