/*
 * Splits an image into sub-images that span the dimensions listed in DimensionArray, one sub-image
 * per element of the remaining dimensions. The count is recomputed whenever the input or the
 * parameters are set. GetSubvolume describes the selected dimensions with all channels and asks
 * the input for the sub-image at the computed memory offset.
 */
using TaldeVel;
namespace ImageProcessing
{
	public class SubvolumeFilter : Filter
	{
		public struct ParameterSet
		{
			public EDimIdentifier[] DimensionArray; 

			public ParameterSet()
			{
				DimensionArray = new EDimIdentifier[0];
			}
		}

		private ImageProcessing.SubvolumeFilter.ParameterSet m_Parameters;

		private ulong m_SubvolumeCount;

		private IImage m_pInputImage;

		private void UpdateSubvolumeCount()
		{
			// When the image check fails, the previous count is kept.
			if (Filter.VerifyImage(m_pInputImage, 3))
			{
				DMImageDescription imageDescription = m_pInputImage.GetImageDescription();
				m_SubvolumeCount = 1uL;
				for (int i = 0; i < imageDescription.NumberOfDimensions; i++)
				{
					TaldeVel.DMDimensionDescription dimDescription = imageDescription.GetDimDescription(i);
					bool selected = false;
					for (int j = 0; j < m_Parameters.DimensionArray.Length; j++)
					{
						selected = (dimDescription.DimID == m_Parameters.DimensionArray[j]);
						if (selected)
						{
							break;
						}
					}
					if (!selected)
					{
						// Multiplies the sizes of the dimensions not selected: x 512, y 512, z 20
						// and t 5 with x and y selected give 100 sub-volumes.
						m_SubvolumeCount = dimDescription.NumberOfElements * m_SubvolumeCount;
					}
				}
			}
		}

		public SubvolumeFilter()
		{
			// The field starts as a default struct with a null array, so an empty array is set
			// before any count is computed.
			m_Parameters.DimensionArray = new EDimIdentifier[0];
			m_SubvolumeCount = 0uL;
			m_pInputImage = null;
		}

		public IImage InputImage
		{
			get
			{
				return m_pInputImage;
			}
			set
			{
				m_pInputImage = value;
				UpdateSubvolumeCount();
			}
		}

		public ImageProcessing.SubvolumeFilter.ParameterSet Parameters
		{
			get
			{
				return m_Parameters;
			}
			set
			{
				m_Parameters = value;
				UpdateSubvolumeCount();
			}
		}

		public void ResetParameters()
		{
			ParameterSet parameters = default(ParameterSet);
			// An empty selection makes every element of every dimension its own sub-volume.
			parameters.DimensionArray = new EDimIdentifier[0];
			m_Parameters = parameters;
			UpdateSubvolumeCount();
		}

		public ulong GetSubvolumeCount()
		{
			return m_SubvolumeCount;
		}

		public SubImage GetSubvolume(int index)
		{
			// The cast turns a negative index into a huge value, so a negative index also fails
			// this check and returns null.
			if ((ulong)index >= m_SubvolumeCount)
			{
				return null;
			}
			if (!Filter.VerifyImage(m_pInputImage, 3))
			{
				return null;
			}
			DMImageDescription imageDescription = m_pInputImage.GetImageDescription();
			DMImageDescription subvolumeDescription = new DMImageDescription();
			for (int i = 0; i < m_Parameters.DimensionArray.Length; i++)
			{
				// Dimensions appear in the order of DimensionArray, not in the image's order.
				TaldeVel.DMDimensionDescription pDimDescription = (TaldeVel.DMDimensionDescription)imageDescription.GetDimDescription(m_Parameters.DimensionArray[i]).Clone();
				subvolumeDescription.AddDimDescription(pDimDescription, true);
			}
			for (int j = 0; j < imageDescription.NumberOfChannels; j++)
			{
				TaldeVel.DMChannelDescription pDescription = (TaldeVel.DMChannelDescription)imageDescription.GetChannelDescription(j).Clone();
				subvolumeDescription.AddChannelDescription(pDescription, true);
			}
			ulong offset = 0uL;
			// With every dimension selected, the offset stays 0.
			if (imageDescription.NumberOfDimensions > m_Parameters.DimensionArray.Length)
			{
				bool offsetFound = false;
				for (int k = 0; k < imageDescription.NumberOfDimensions; k++)
				{
					TaldeVel.DMDimensionDescription dimDescription = imageDescription.GetDimDescription(k);
					bool selected = false;
					for (int l = 0; l < m_Parameters.DimensionArray.Length; l++)
					{
						selected = (dimDescription.DimID == m_Parameters.DimensionArray[l]);
						if (selected)
						{
							break;
						}
					}
					if (!selected)
					{
						// Only the first dimension not selected is used, since the loop ends
						// there: with z and t unselected, index 23 gives an offset of 23 times z's
						// increment.
						offset = dimDescription.MemoryIncrement.BytesInc * (ulong)index + offset;
						offsetFound = true;
					}
					if (offsetFound)
					{
						break;
					}
				}
			}
			return m_pInputImage.GetSubImage(offset, subvolumeDescription);
		}
	}
}
