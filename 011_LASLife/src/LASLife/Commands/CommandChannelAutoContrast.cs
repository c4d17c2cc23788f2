using System;

using SoftwarePatterns;
using TaldeVel;
using Quantification;
using CommonDataStructures.LUTs;
using LASLife.Viewer;
using GUISubject;

namespace LASLife.Commands
{
	/// <summary>
	/// Auto contrast of the image in the active viewer partition: the display range of a channel's
	/// LUT is set to the smallest and largest intensity of the shown frame, as fractions of the
	/// channel's full range (for 12 bits a minimum of 410 gives a range begin of about 0.1).
	/// Action chooses the channels: Apply takes the focused channels of the viewer (all when none
	/// is focused), contrastAll takes every channel.
	/// </summary>
	public class CommandChannelAutoContrast : Command
	{
		public enum ContrastAction
		{
			Apply,
			contrastAll
		}

		private ContrastAction m_Action = ContrastAction.Apply;
		private ImageProcessing.FrameFilter m_FrameFilter = new ImageProcessing.FrameFilter();

		public ContrastAction Action
		{
			get { return m_Action; }
			set { m_Action = value; }
		}

		/// <summary>
		/// True when an image was shown and its LUT ranges were written.
		/// </summary>
		protected override bool DoCommand()
		{
			ViewerControlMultiple.SubjectNode viewer = ViewerControlMultiple.SubjectNode.Instance;
			try
			{
				// The active partition's display names the image and frame; without one the
				// viewer's current image is used.
				int nPartition = viewer.ActivePartitionIndex.Get();
				ViewerDisplay.SubjectNode display = null;
				if (nPartition >= 0 && nPartition < viewer.DisplayArray.Count)
				{
					display = viewer.DisplayArray[nPartition];
				}
				int nImageID = (display != null) ? display.InputImageID.Get() : viewer.CurrentImageID.Get();
				int nFrameIndex = (display != null) ? display.FrameIndex.Get() : viewer.CurrentImageFrameIndex.Get();

				DMImage dmim = DataManager.RetrieveImage(nImageID);
				if (dmim == null)
				{
					return false;
				}
				m_FrameFilter.InputImage = dmim;
				TaldeVel.IImage frame = m_FrameFilter.GetFrame((long)nFrameIndex);
				int nChannels = frame.GetImageDescription().NumberOfChannels;

				int[] channels;
				uint nFocused = viewer.FocusedChannelMask.Get();
				if (m_Action == ContrastAction.Apply && nFocused != 0)
				{
					channels = ViewerControl.ExtractBits(nFocused);
				}
				else
				{
					channels = new int[nChannels];
					for (int c = 0; c < nChannels; c++)
					{
						channels[c] = c;
					}
				}

				LUTSetting[] lutSettings = LUTRepository.Instance.GetLUTSettings(dmim.GetElementID());
				ImageEvaluator evaluator = new ImageEvaluator();
				evaluator.InputImage = frame;
				bool bChanged = false;
				foreach (int channel in channels)
				{
					if (channel < 0 || channel >= nChannels || lutSettings == null || channel >= lutSettings.Length)
					{
						continue;
					}
					int nBitDepth = (int)frame.GetImageDescription().GetChannelDescription(channel).Resolution;
					double dMaxRange = (1 << nBitDepth) - 1d;

					evaluator.ChannelNumber = (uint)channel;
					// No top cut: the range ends at the true frame maximum.
					evaluator.PercentileTopCut = 0;
					ROIStatistics stats = evaluator.GetStatistics();

					lutSettings[channel].RangeBegin = stats.Min / dMaxRange;
					lutSettings[channel].RangeEnd = stats.Max / dMaxRange;
					bChanged = true;
				}

				if (!bChanged)
				{
					return false;
				}

				// Raising the status counters tells the viewers that the LUT settings changed;
				// the settings above are written in place.
				if (display != null)
				{
					display.LUTSettingsStatus.Set(display.LUTSettingsStatus.Get() + 1);
				}
				viewer.LUTSettingsStatus.Set(viewer.LUTSettingsStatus.Get() + 1);
				SubjectManager.Update();
				return true;
			}
			catch (Exception ex)
			{
				DebugTracer dbg = new DebugTracer();
				dbg.Write(ex);
				dbg.Trace();
			}
			return false;
		}
	}
}
