/*
 * Bundles a filter with a flag for whether it is active and a label, all held in public fields set
 * by the constructor.
 */
using System.Runtime.InteropServices;
using LCSImagingWrapper;
using TaldeVel;
namespace ImageProcessing
{
	public class FilterPlugin
	{
		public ImageToImageFilter Filter;

		public bool bActive;

		public string Label;

		public FilterPlugin(ImageToImageFilter filter, [MarshalAs(UnmanagedType.U1)] bool bIsFilterActive, string label)
		{
			Filter = filter;
			bActive = bIsFilterActive;
			Label = label;
		}
	}
}
