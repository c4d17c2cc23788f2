/*
 * Moves each channel of the input by its own whole-pixel offset from ChannelParamsArray, working
 * plane by plane through UpdatePlanes. The preview and apply-to-all flags decide whether every
 * frame is moved or only CurrentFrameIndex.
 */
using TaldeVel;
using LCSDataStructures;
namespace ImageProcessing
{
	public class ImageAlignmentFilter : ImageToImageFilter
	{
		public struct ChannelParams
		{
			public int PixelShiftX; 

			public int PixelShiftY; 

			public ChannelParams()
			{
				PixelShiftX = 0;
				PixelShiftY = 0;
			}
		}

		public struct ParameterSet
		{
			public ChannelParams[] ChannelParamsArray; 

			public int CurrentFrameIndex; 

			public ParameterSet()
			{
				ChannelParamsArray = new ChannelParams[0];
				CurrentFrameIndex = 0;
			}
		}

		protected ImageProcessing.ImageAlignmentFilter.ParameterSet m_Parameters;

		public bool m_bApplyToAllFrames;

		public bool m_bPreview;

		public bool m_bDoCrop;

		public ImageAlignmentFilter()
		{
			m_Parameters = new ImageProcessing.ImageAlignmentFilter.ParameterSet();
		}

		public override void UpdateOutputData()
		{
			GenerateOutputData();
		}

		/// <summary>
		/// Shifts every channel by its PixelShiftX and PixelShiftY; uncovered pixels become 0. Shifted are all
		/// frames in preview or with m_bApplyToAllFrames, else only frame CurrentFrameIndex; the other frames are
		/// copied unchanged.
		/// </summary>
		public override void GenerateOutputData()
		{
			m_pOutputImage = null;
			if (!VerifyParameters())
				return;
			m_pOutputImage = CreateOutputImage(GetType().ToString());
			ImageProcessing.ImageAlignmentFilter.ParameterSet parameters = m_Parameters;
			// Preview shifts every frame, whatever m_bApplyToAllFrames is set to.
			bool bAllFrames = m_bPreview || m_bApplyToAllFrames;
			UpdatePlanes(-1, -1, delegate(CImageBlock[] src, CImageBlock[] dst)
			{
				// The current block index is compared with CurrentFrameIndex to pick the single
				// frame to shift.
				bool bShift = bAllFrames || m_CurrentBlockIndex == parameters.CurrentFrameIndex;
				for (int c = 0; c < src.Length; ++c)
				{
					int shiftX = 0, shiftY = 0;
					// Channels without an entry in ChannelParamsArray are copied unshifted.
					if (bShift && c < parameters.ChannelParamsArray.Length)
					{
						shiftX = parameters.ChannelParamsArray[c].PixelShiftX;
						shiftY = parameters.ChannelParamsArray[c].PixelShiftY;
					}
					for (int y = 0; y < dst[c].SizeY; ++y)
						for (int x = 0; x < dst[c].SizeX; ++x)
						{
							// Each output pixel reads from the shifted-back position: with
							// PixelShiftX 2, output columns 0 and 1 become 0 and source column 0
							// lands at x = 2.
							int sx = x - shiftX, sy = y - shiftY;
							bool inside = sx >= 0 && sy >= 0 && sx < src[c].SizeX && sy < src[c].SizeY;
							dst[c].Set(x, y, 0, inside ? src[c].Get(sx, sy, 0) : 0.0);
						}
				}
				return true;
			});
		}

		protected override bool VerifyParameters()
		{
			// An empty ChannelParamsArray passes this check, and every channel is then copied
			// unchanged.
			return m_pInputImage != null && m_Parameters.ChannelParamsArray != null;
		}

		public ImageProcessing.ImageAlignmentFilter.ParameterSet Parameters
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
	}
}
