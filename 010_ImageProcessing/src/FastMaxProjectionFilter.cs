/*
 * Projects an image along dimension 2, keeping for each channel and each remaining position the
 * largest value found along that dimension. CreateOutputImageDescription drops dimension 2 and
 * lays the channels out as consecutive planes. GenerateOutputData creates the output, and
 * UpdateOutputData fills it block by block, raising frameEvent after each block.
 */
using System;
using TaldeVel;
using LCSDataStructures;
namespace ImageProcessing
{
	public class FastMaxProjectionFilter : ImageToImageFilter
	{
		public delegate void __Delegate_frameEvent();

		private int m_subVolume;

		public virtual int CurrentSubVolume
		{
			set
			{
				m_subVolume = value;
			}
		}

		public override void GenerateOutputData()
		{
			m_pOutputImage = CreateOutputImage(GetType().ToString());
			UpdateOutputData();
		}

		protected override DMImageDescription CreateOutputImageDescription()
		{
			DMImageDescription outputDescription = null;
			IImage inputImage = m_pInputImage;
			if (inputImage != null)
			{
				DMImageDescription inputDescription = inputImage.GetImageDescription();
				outputDescription = new DMImageDescription();
				for (int i = 0; i < inputDescription.NumberOfDimensions; i++)
				{
					// Dimension 2 is the one projected away; all other dimensions are cloned in
					// order.
					if (i != 2)
					{
						TaldeVel.DMDimensionDescription pDimDescription = (TaldeVel.DMDimensionDescription)inputDescription.GetDimDescription(i).Clone();
						outputDescription.AddDimDescription(pDimDescription, true);
					}
				}
				TaldeVel.DMDimensionDescription xDimension = outputDescription.GetDimDescription(0);
				TaldeVel.DMDimensionDescription yDimension = outputDescription.GetDimDescription(1);
				for (int j = 2; j < outputDescription.NumberOfDimensions; j++)
				{
					ulong numberOfElements = inputDescription.GetDimDescription(j).NumberOfElements;
					ulong xBytesInc = xDimension.MemoryIncrement.BytesInc;
					ulong scaledXBytesInc = xBytesInc * numberOfElements;
					// Example: a 1-byte x increment, 256 x 256 pixels, 2 channels and 10 elements
					// in input dimension j give 2 * 256 * 256 * 1 * 10 = 1310720 bytes.
					ulong stride = (ulong)inputDescription.NumberOfChannels * yDimension.NumberOfElements * xDimension.NumberOfElements * scaledXBytesInc;
					outputDescription.GetDimDescription(j).MemoryIncrement.BytesInc = stride;
				}
				for (int k = 0; k < inputDescription.NumberOfChannels; k++)
				{
					TaldeVel.DMChannelDescription pDescription = (TaldeVel.DMChannelDescription)inputDescription.GetChannelDescription(k).Clone();
					// Channels follow one another as whole planes: with 1 byte per pixel and 512 x
					// 512 pixels, channel 1 starts at byte 262144.
					pDescription.MemoryOffset.BytesInc = xDimension.MemoryIncrement.BytesInc * yDimension.NumberOfElements * xDimension.NumberOfElements * (ulong)k;
					outputDescription.AddChannelDescription(pDescription, true);
				}
			}
			return outputDescription;
		}

		/// <summary>
		/// Writes the maximum along dimension 2 of every channel and frame; frameEvent is raised after each frame.
		/// </summary>
		public override void UpdateOutputData()
		{
			UpdateBlocks(2, -1, delegate(CImageBlock src, CImageBlock dst, int channel)
			{
				for (int y = 0; y < src.SizeY; ++y)
					for (int x = 0; x < src.SizeX; ++x)
					{
						// Because the maximum starts at 0, a column whose values are all below 0
						// projects to 0.
						double max = 0.0;
						for (int z = 0; z < src.SizeZ; ++z)
							max = Math.Max(max, src.Get(x, y, z));
						dst.Set(x, y, 0, max);
					}
				raise_frameEvent();
				unsafe
				{
					// The progress report's result is returned as the delegate's result.
					return m_pUnmanagedFilter->ReportProgress(1.0);
				}
			});
		}

		public event __Delegate_frameEvent frameEvent;

		protected void raise_frameEvent()
		{
			this.frameEvent?.Invoke();
		}
	}
}
