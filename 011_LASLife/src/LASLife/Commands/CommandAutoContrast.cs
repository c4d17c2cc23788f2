/*
 * Sets the display range of each channel of the current image to the intensity span measured on
 * its current frame. The whole frame is measured unless ROI scaling is on and the scaling set
 * holds a ROI. Each channel's minimum and maximum are divided by the largest value the bit depth
 * allows and written into that image's LUT settings. A status counter is then bumped and
 * SubjectManager.Update is called. The frame filter field is kept across runs, and its input image
 * is reset on every call.
 */
using System;

using SoftwarePatterns;
using ImageProcessing;
using TaldeVel;
using Quantification;
using CommonDataStructures;
using CommonDataStructures.ROIs;
using CommonDataStructures.LUTs;
using LASLife.Viewer;
using GUISubject;

namespace LASLife.Commands
{
	// Kerncommando, welke het context scherm automatisch paste op de actieve scan (=beeldfilter)
	public class CommandAutoContrast : Command
	{
		protected override bool DoCommand()
		{
			ViewerControlMultiple.SubjectNode.Instance.ActivePartitionIndex.Get();

			// ROI scaling is used only when this flag is on and the ROI-scaling set holds at least
			// one ROI; otherwise the whole frame is measured.
			bool bROIScale = (bool)ViewerControlMultiple.SubjectNode.Instance.ROIScalingEnabled.Get();

			try
			{
				DMImage dmim = DataManager.RetrieveImage((int)ViewerControlMultiple.SubjectNode.Instance.CurrentImageID.Get());
				m_FrameFilter.InputImage = dmim;

				if (dmim != null)
				{
					//Get ROIScaling
					ITSubjectEntry<ObjectChangeDescription> roiSetSE = ((ROI)CommonDataStructures.ROIs.ROIRepository.Instance.GetROISet(ROIRepository.ROISetID_ROIScaling)).SubjectEntry;
					ObjectChangeDescription roiSetOCD = (ObjectChangeDescription)roiSetSE.Get();
					ROISet roiSet = (ROISet)roiSetOCD.Object;

					if ((roiSet.Count == 0) || (!bROIScale))
					{
						TaldeVel.IImage frame = m_FrameFilter.GetFrame((long)(int)ViewerControlMultiple.SubjectNode.Instance.CurrentImageFrameIndex.Get());
						int bitDepth = (int)frame.GetImageDescription().GetChannelDescription(0).Resolution;
						// Largest value at channel 0's bit depth, used for every channel; e.g. 12
						// bits gives 4095, so a measured span of 0 to 2048 becomes RangeBegin 0
						// and RangeEnd about 0.5.
						double maxRange = (1 << bitDepth) - 1d;

						// check which channel is on
						uint checker = (uint)ViewerControlMultiple.SubjectNode.Instance.FocusedChannelMask.Get();
						ViewerControl.ExtractBits(checker);

						ImageEvaluator evaluator = new ImageEvaluator();
						evaluator.InputImage = frame;
						// Entries are indexed by channel number, so the array needs at least one
						// entry per channel of the frame.
						LUTSetting[] lutSettings = LUTRepository.Instance.GetLUTSettings(dmim.GetElementID());
						for (int c = 0; c < frame.GetImageDescription().NumberOfChannels; ++c)
						{
							int channel = c; // always check all channels and calc min max
							if (channel >= frame.GetImageDescription().NumberOfChannels) channel = 0;
							evaluator.ChannelNumber = (uint)channel;
							evaluator.PercentileTopCut = 0;
							ROIStatistics stats = evaluator.GetStatistics();

							// normalize
							lutSettings[channel].RangeBegin = stats.Min / maxRange;
							lutSettings[channel].RangeEnd = stats.Max / maxRange;
						}
					}
					else
					{
						TaldeVel.IImage frame = m_FrameFilter.GetFrame((long)(int)ViewerControlMultiple.SubjectNode.Instance.CurrentImageFrameIndex.Get());
						int bitDepth = (int)frame.GetImageDescription().GetChannelDescription(0).Resolution;
						double maxRange = (1 << bitDepth) - 1d;

						// check which channel is on
						uint checker = (uint)ViewerControlMultiple.SubjectNode.Instance.FocusedChannelMask.Get();
						ViewerControl.ExtractBits(checker);

						ROIEvaluator evaluator = new ROIEvaluator();
						evaluator.InputImage = frame;
						// Only the first ROI of the scaling set limits the statistics; any further
						// ROIs are not used.
						evaluator.ROI = (CommonDataStructures.ROIs.ROI)roiSet[0];
						LUTSetting[] lutSettings = LUTRepository.Instance.GetLUTSettings(dmim.GetElementID());
						for (int c = 0; c < frame.GetImageDescription().NumberOfChannels; ++c)
						{
							int channel = c; // always check all channels and calc min max
							if (channel >= frame.GetImageDescription().NumberOfChannels) channel = 0;
							evaluator.ChannelNumber = (uint)channel;
							ROIStatistics stats = evaluator.GetStatistics();

							// normalize
							lutSettings[channel].RangeBegin = stats.Min / maxRange;
							lutSettings[channel].RangeEnd = stats.Max / maxRange;
						}

					}

					// Incrementing the counter is the change signal, and SubjectManager.Update
					// dispatches it so observers pick up the new ranges.
					ViewerControlMultiple.SubjectNode.Instance.LUTSettingsStatus.Set((int)ViewerControlMultiple.SubjectNode.Instance.LUTSettingsStatus.Get() + 1);
					SubjectManager.Update();

					return true;
				}
			}
			catch (Exception ex)
			{
				// Any failure, such as a missing LUT entry, is traced and the command returns
				// false, as it also does when no image is found.
				DebugTracer dbg = new DebugTracer();
				dbg.Write(ex);
				dbg.Trace();
			}

			return false;
		}

		private ImageProcessing.FrameFilter m_FrameFilter = new ImageProcessing.FrameFilter();
	}
}
