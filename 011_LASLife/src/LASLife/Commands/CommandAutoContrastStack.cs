/*
 * Sets the display range of each focused channel to the intensity range found over every frame of
 * the active partition's output image. A shared FrameFilter cuts the image into frames, and an
 * ImageEvaluator gives each frame's min and max. These are divided by the largest value the bit
 * depth can hold and widen that channel's LUT RangeBegin and RangeEnd. Progress is published after
 * each frame. At the end the LUTSettingsStatus counter is bumped so that observers pick up the new
 * ranges. Any exception is traced and the command returns false.
 */
using SoftwarePatterns;
using TaldeVel;
using ImageProcessing;
using Quantification;
using GUISubject;

namespace LASLife.Commands
{
	/// <summary>
	/// Sets the display range of the focused channels to the intensity range
	/// found over all frames of the active image.
	/// </summary>
	public class CommandAutoContrastStack : SoftwarePatterns.Command
	{
		public CommandAutoContrastStack()
		{
		}

		private ImageProcessing.FrameFilter m_FrameFilter = new ImageProcessing.FrameFilter();
		private SoftwarePatterns.ITSubjectEntry<double> m_ProgressEntry = GUISubject.GUISubjectNode.Instance.Progress;

		protected override bool DoCommand()
		{
			int nPartitionIndex = (int) Viewer.ViewerControlMultiple.SubjectNode.Instance.ActivePartitionIndex.Get();

			try
			{
				TaldeVel.DMImage img = (TaldeVel.DMImage)DataManager.RetrieveImage((int)Viewer.ViewerControlMultiple.SubjectNode.Instance.DisplayArray[nPartitionIndex].OutputImageID.Get());
				m_FrameFilter.InputImage = (TaldeVel.IImage)img;
				
				int		resolution = (int)img.GetImageDescription().GetChannelDescription(0).Resolution;
				// Largest raw value for the bit depth of channel 0, used for every channel:
				// resolution 12 gives 4095, so a frame maximum of 4095 maps to 1.0.
				double	resMax = (1 << resolution) - 1.0;

				uint nChannelMask = (uint)Viewer.ViewerControlMultiple.SubjectNode.Instance.FocusedChannelMask.Get();
				int[] bitmask = Viewer.ViewerControl.ExtractBits(nChannelMask);
				Quantification.ImageEvaluator Evaluator = new ImageEvaluator();

				// Dimensions 0 and 1 form a frame, so the frame count is the product of all higher
				// dimensions: z=10 and t=5 give 50 frames, and a 2D image gives 1.
				long lFrameCount = 1;
				for (int i = 2; i < img.GetImageDescription().NumberOfDimensions; i++)
					lFrameCount *= (long)img.GetImageDescription().GetDimDescription(i).NumberOfElements;

				long TotalCount = lFrameCount * bitmask.Length;
				int cnt = 0;

				CommonDataStructures.LUTs.LUTSetting[] LUTSettingArray = CommonDataStructures.LUTs.LUTRepository.Instance.GetLUTSettings(img.GetElementID());
				for(int nloop=0;nloop<bitmask.Length;nloop++)
				{
					int nChannel = (int)bitmask[nloop];
					// A focused channel the image does not have falls back to channel 0.
					if( nChannel >= img.GetImageDescription().NumberOfChannels )
						nChannel = 0;

					// An inverted start (begin 1, end 0) lets the first frame's normalized min and
					// max replace both bounds.
					LUTSettingArray[nChannel].RangeBegin = 1.0;
					LUTSettingArray[nChannel].RangeEnd = 0.0;
	
					for (long i = 0; i < lFrameCount; i++)
					{
						IImage frameimage = m_FrameFilter.GetFrame(i);
						Evaluator.InputImage	  = frameimage;
						Evaluator.ChannelNumber	  = (uint)nChannel;
						Evaluator.PercentileTopCut  = 0;

						ROIStatistics ViewerStat  = Evaluator.GetStatistics();
						if(ViewerStat.Min/resMax < LUTSettingArray[nChannel].RangeBegin)
							LUTSettingArray[nChannel].RangeBegin = ViewerStat.Min/resMax;
						if(ViewerStat.Max/resMax > LUTSettingArray[nChannel].RangeEnd)
							LUTSettingArray[nChannel].RangeEnd = ViewerStat.Max/resMax;

						cnt++;

						double Progress = (double)cnt/(double)TotalCount;
						// Rounds progress to two decimals: cnt 1 of 3 gives 33.83 after +0.5,
						// truncated to 33, so 0.33.
						m_ProgressEntry.Set((System.Object) ((int) ((Progress)*100.0+0.5) / 100.0));
						// Pushes the progress value out after every frame rather than only at the
						// end.
						SubjectManager.Update();
					}
				}
			
				m_ProgressEntry.Set((System.Object) 1.00);
				// Incrementing the status counter is the signal that the LUT settings changed.
				Viewer.ViewerControlMultiple.SubjectNode.Instance.LUTSettingsStatus.Set((1 + (int) Viewer.ViewerControlMultiple.SubjectNode.Instance.LUTSettingsStatus.Get()));
				SubjectManager.Update();

				return true;
			}
			catch (System.Exception x)
			{
				DebugTracer Tracer = new DebugTracer();
				Tracer.Write(x);
				Tracer.Trace();
			}
			return false;
		}

        /// <summary>
        /// Mixed-radix frame index where dimPositions[0] is the position in dimension 2 and varies
        /// fastest: with dim 2 of 10 elements, positions {3,2} give 3 + 10*2 = 23. A null image
        /// gives 0.
        /// </summary>
        private int CalculateImageFrameIndex(TaldeVel.IImage image, int[] dimPositions)
        {
            int frameIndex = 0;
            int factor = 1;

            if(image != null)
            {
                TaldeVel.DMImageDescription imgDesc = image.GetImageDescription();
                for(int i = 2; i < imgDesc.NumberOfDimensions; ++i)
                {
                    frameIndex += factor * dimPositions[i-2];
                    factor *= (int)imgDesc.GetDimDescription(i).NumberOfElements;
                }
            }

            return frameIndex;
        }    
	}
}
