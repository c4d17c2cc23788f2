using System;
using TaldeVel;
using LCSDataStructures;
namespace ImageProcessing
{
	/// <summary>
	/// Combines two images pixel by pixel (InputImage op InputImage_Post), or one image and a constant.
	/// </summary>
	public class Combine : ImageToImageFilter
	{
		private IImage m_pInputImagePost;

		/// <summary>
		/// 0=subtract, 1=add, 2=multiply, 3=divide, 4=neutral (the first image unchanged).
		/// </summary>
		private int m_Operation;

		private bool m_bAbsoluteValue;

		private bool m_bOutput12Bit;

		private bool m_bRescale;

		private bool m_bConstantMode;

		private int m_ConstantValue;

		public Combine()
		{
			m_pInputImagePost = null;
		}

		/// <summary>
		/// Operation: 0=subtract, 1=add, 2=multiply, 3=divide, 4=neutral. AbsoluteValue takes the
		/// absolute value of each result, Output12Bit writes 12 bit channels, Rescale stretches the
		/// results of each channel over the output range; in ConstantMode ConstantValue takes the
		/// place of the second image.
		/// </summary>
		public void SetParameters(int Operation, bool AbsoluteValue, bool Output12Bit, bool Rescale, bool ConstantMode, int ConstantValue)
		{
			m_Operation = Operation;
			m_bAbsoluteValue = AbsoluteValue;
			m_bOutput12Bit = Output12Bit;
			m_bRescale = Rescale;
			m_bConstantMode = ConstantMode;
			m_ConstantValue = ConstantValue;
			m_pOutputImageDescription = null;
		}

		/// <summary>
		/// The second operand image.
		/// </summary>
		public virtual IImage InputImage_Post
		{
			set
			{
				m_pInputImagePost = value;
				Filter.VerifyImage(value, 2);
			}
		}

		public override void UpdateOutputData()
		{
			GenerateOutputData();
		}

		/// <summary>
		/// With Output12Bit every channel gets 12 bit; otherwise the output is laid out as the input.
		/// </summary>
		protected override DMImageDescription CreateOutputImageDescription()
		{
			if (m_pInputImage == null)
				return null;
			DMImageDescription pDesc = m_pInputImage.GetImageDescription();
			if (!m_bOutput12Bit)
				return pDesc.Clone() as DMImageDescription;
			DMDimensionDescription[] pDims = new DMDimensionDescription[pDesc.NumberOfDimensions];
			for (int i = 0; i < pDims.Length; ++i)
				pDims[i] = pDesc.GetDimDescription(i);
			DMChannelDescription[] pChannels = new DMChannelDescription[pDesc.NumberOfChannels];
			for (int c = 0; c < pChannels.Length; ++c)
			{
				pChannels[c] = (DMChannelDescription)pDesc.GetChannelDescription(c).Clone();
				pChannels[c].DataType = EDataType.eInteger;
				pChannels[c].Resolution = 12;
				pChannels[c].Min = 0;
				pChannels[c].Max = 4095;
			}
			return CreateCompactDescription(pDims, pChannels);
		}

		/// <summary>
		/// Creates the output image and fills it channel by channel and plane by plane. Results out
		/// of the output range are clipped unless Rescale maps the smallest and largest result of
		/// a channel to 0 and the largest output value.
		/// </summary>
		public override unsafe void GenerateOutputData()
		{
			m_pOutputImage = null;
			if (!VerifyParameters())
				return;
			m_pOutputImageDescription = null;
			DMImageDescription pPostDesc = m_pInputImagePost.GetImageDescription();
			int nChannels = m_pInputImage.GetImageDescription().NumberOfChannels;
			double[] pMin = new double[nChannels];
			double[] pMax = new double[nChannels];
			MemoryAccess pPostAccess = m_pInputImagePost.GetMemory(false);
			try
			{
				byte* pPostBase = (byte*)pPostAccess.GetMemoryPtr();
				if (m_bRescale)
					FindRange(pPostBase, pPostDesc, pMin, pMax);
				GenerateBlocks(false, delegate(CImageBlock src, CImageBlock dst, int channel)
				{
					CImageBlock post = CreateImageBlock(pPostBase, pPostDesc, channel, GetBlockOffset(pPostDesc, -1, m_CurrentBlockIndex), -1);
					double dOutMax = dst.MaxValue;
					double dScale = (pMax[channel] > pMin[channel]) ? dOutMax / (pMax[channel] - pMin[channel]) : 0.0;
					for (int y = 0; y < src.SizeY; ++y)
						for (int x = 0; x < src.SizeX; ++x)
						{
							double dValue = Calculate(src.Get(x, y, 0), post.Get(x, y, 0));
							if (m_bRescale)
								dValue = (dValue - pMin[channel]) * dScale;
							dst.Set(x, y, 0, dValue);
						}
					return m_pUnmanagedFilter->ReportProgress(1.0);
				});
			}
			finally
			{
				pPostAccess.Dispose();
			}
		}

		/// <summary>
		/// The smallest and largest result of each channel.
		/// </summary>
		private unsafe void FindRange(byte* pPostBase, DMImageDescription pPostDesc, double[] pMin, double[] pMax)
		{
			DMImageDescription pDesc = m_pInputImage.GetImageDescription();
			long blocks = GetBlockCount(pDesc, -1);
			MemoryAccess pAccess = m_pInputImage.GetMemory(false);
			try
			{
				byte* pBase = (byte*)pAccess.GetMemoryPtr();
				for (int c = 0; c < pMin.Length; ++c)
				{
					pMin[c] = double.MaxValue;
					pMax[c] = double.MinValue;
					for (long i = 0; i < blocks; ++i)
					{
						CImageBlock src = CreateImageBlock(pBase, pDesc, c, GetBlockOffset(pDesc, -1, i), -1);
						CImageBlock post = CreateImageBlock(pPostBase, pPostDesc, c, GetBlockOffset(pPostDesc, -1, i), -1);
						for (int y = 0; y < src.SizeY; ++y)
							for (int x = 0; x < src.SizeX; ++x)
							{
								double dValue = Calculate(src.Get(x, y, 0), post.Get(x, y, 0));
								pMin[c] = Math.Min(pMin[c], dValue);
								pMax[c] = Math.Max(pMax[c], dValue);
							}
					}
				}
			}
			finally
			{
				pAccess.Dispose();
			}
		}

		/// <summary>
		/// One result: First op Second (or op the constant); a division by zero gives 0.
		/// </summary>
		private double Calculate(double First, double Second)
		{
			if (m_bConstantMode)
				Second = m_ConstantValue;
			double dResult;
			switch (m_Operation)
			{
				case 0: dResult = First - Second; break;
				case 1: dResult = First + Second; break;
				case 2: dResult = First * Second; break;
				case 3: dResult = (Second != 0.0) ? First / Second : 0.0; break;
				default: dResult = First; break;
			}
			return m_bAbsoluteValue ? Math.Abs(dResult) : dResult;
		}

		/// <summary>
		/// Both images are given and have the same sizes and channels.
		/// </summary>
		protected override bool VerifyParameters()
		{
			if (m_pInputImage == null || m_pInputImagePost == null)
				return false;
			DMImageDescription pFirst = m_pInputImage.GetImageDescription(), pSecond = m_pInputImagePost.GetImageDescription();
			if (pFirst.NumberOfDimensions != pSecond.NumberOfDimensions || pFirst.NumberOfChannels != pSecond.NumberOfChannels)
				return false;
			for (int i = 0; i < pFirst.NumberOfDimensions; ++i)
				if (pFirst.GetDimDescription(i).NumberOfElements != pSecond.GetDimDescription(i).NumberOfElements)
					return false;
			return true;
		}
	}
}
