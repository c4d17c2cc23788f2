using System;
using System.Windows.Forms;
using Microsoft.VisualC;
using System.Runtime.InteropServices;
using TaldeVel;
using CommonDataStructures;
using LCSDataStructures;

namespace ImageProcessing
{
	public class TopoFilter : ImageToImageFilter                
	{
	#region struct definitions
	/// <summary>
	/// definition of the 'ParameterSet' structure
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct ParameterSet
	{
		// constructor
		public ParameterSet()
		{
			Operation = default(Int32);
			// Default threshold is 120; every other field defaults to zero or false.
			Threshold = 120;
			resize = default(bool);
			invert = default(bool);
		} // public ParameterSet()

		// variables
		/// <summary>
		/// Initial value: Int32 Operation = 0
		/// </summary>		
		public Int32 Operation;                                
		/// <summary>
		/// Initial value: Int32 Threshold = 120
		/// </summary>
		public Int32 Threshold;                                 
		/// <summary>
		/// Initial value: Boolean resize = False
		/// </summary>
		[MarshalAs(UnmanagedType.U1)]
		public bool resize;                                 
		/// <summary>
		/// Initial value: Boolean invert = False
		/// </summary>
		[MarshalAs(UnmanagedType.U1)]
		public bool invert;                                 
	} // public struct ParameterSet

	/// <summary>
	/// Values of ParameterSet.Operation.
	/// </summary>
	public static class Operations
	{
		/// <summary>
		/// The height is the z position of the brightest sample.
		/// </summary>
		public const Int32 MAX = 0;
		/// <summary>
		/// The height is the centre of mass of the samples along z.
		/// </summary>
		public const Int32 CMS = 1;
	} // public static class Operations

	#endregion

	    protected TopoFilter.ParameterSet m_Parameters = new TopoFilter.ParameterSet();
	/// <summary>
	/// properties
	/// </summary>
	public TopoFilter.ParameterSet Parameters       
	{
		get
		{
			// Returns a copy of the struct, so changing the result does not affect the filter
			// until it is assigned back.
			return m_Parameters;
		} // get

		set
		{
			// No change event fires and no check is made here, unlike ThresholdFilter.
			m_Parameters = value;
		} // set
		
	} // public TopoFilter.ParameterSet Parameters

	/// <summary>
	/// Computes the height image: for every pixel the z position (MAX: of the brightest sample, CMS: centre of
	/// mass) of the samples at or above Threshold, as part of the channel's full range. resize stretches the
	/// heights found to the full range, invert turns them upside down. Pixels without such samples stay 0.
	/// </summary>
	public override void GenerateOutputData()
	{
		m_pOutputImage = null;
		if (m_pInputImage == null || GetDimIndex(m_pInputImage.GetImageDescription(), EDimIdentifier.eDim_z) < 0)
			return;
		TopoFilter.ParameterSet parameters = m_Parameters;
		GenerateBlocks(true, delegate(CImageBlock src, CImageBlock dst, int channel)
		{
			double[] heights = new double[src.SizeX * src.SizeY];
			double lowest = double.MaxValue, highest = double.MinValue;
			for (int y = 0; y < src.SizeY; ++y)
				for (int x = 0; x < src.SizeX; ++x)
				{
					double best = -1.0, weight = 0.0, moment = 0.0;
					int bestZ = -1;
					for (int z = 0; z < src.SizeZ; ++z)
					{
						double value = src.Get(x, y, z);
						if (value < parameters.Threshold)
							continue;
						weight += value;
						moment += value * z;
						if (value > best)
						{
							best = value;
							bestZ = z;
						}
					}
					double height = -1.0;
					if (bestZ >= 0)
						height = (parameters.Operation == Operations.CMS && weight > 0.0) ? moment / weight : bestZ;
					heights[y * src.SizeX + x] = height;
					if (height >= 0.0)
					{
						lowest = Math.Min(lowest, height);
						highest = Math.Max(highest, height);
					}
				}
			double first = 0.0, span = Math.Max(1, src.SizeZ - 1);
			if (parameters.resize && highest > lowest)
			{
				first = lowest;
				span = highest - lowest;
			}
			for (int y = 0; y < src.SizeY; ++y)
				for (int x = 0; x < src.SizeX; ++x)
				{
					double height = heights[y * src.SizeX + x];
					double level = 0.0;
					if (height >= 0.0)
					{
						level = (height - first) / span;
						if (parameters.invert)
							level = 1.0 - level;
					}
					dst.Set(x, y, 0, level * dst.MaxValue);
				}
			unsafe
			{
				return m_pUnmanagedFilter->ReportProgress(1.0);
			}
		});
	} // public override void GenerateOutputData()

	/// <summary>
	/// The height image has the input's dimensions without z.
	/// </summary>
	protected override DMImageDescription CreateOutputImageDescription()
	{
		if (m_pInputImage == null)
			return null;
		DMImageDescription inputDescription = m_pInputImage.GetImageDescription();
		System.Collections.ArrayList dims = new System.Collections.ArrayList();
		for (int i = 0; i < inputDescription.NumberOfDimensions; i++)
			if (inputDescription.GetDimDescription(i).DimID != EDimIdentifier.eDim_z)
				dims.Add(inputDescription.GetDimDescription(i));
		DMChannelDescription[] channels = new DMChannelDescription[inputDescription.NumberOfChannels];
		for (int j = 0; j < channels.Length; j++)
			channels[j] = inputDescription.GetChannelDescription(j);
		return CreateCompactDescription((DMDimensionDescription[])dims.ToArray(typeof(DMDimensionDescription)), channels);
	} // protected override DMImageDescription CreateOutputImageDescription()

	/// <summary>
	/// Every update regenerates the output in full.
	/// </summary>
	public override void UpdateOutputData()
	{
		GenerateOutputData();

	} // public override void UpdateOutputData()
} // public class TopoFilter : ImageToImageFilter
}
