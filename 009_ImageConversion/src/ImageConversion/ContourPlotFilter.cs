using System;
using System.Collections;

using CommonDataStructures.ROIs;
using CommonDataStructures.Attachments;

using TaldeVel;
using ImageProcessing;

namespace ImageConversion
{
	/// <summary>
	/// Progress of a running ContourPlotFilter.
	/// </summary>
	public class ProgressEventArgs : EventArgs
	{
		/// <summary>
		/// 0 to 1.
		/// </summary>
		public double progress;

		public ProgressEventArgs(double Progress)
		{
			progress = Progress;
		}
	}

	/// <summary>
	/// Makes the contour plot of an excitation/emission scan: the mean intensity of each
	/// (excitation, emission) frame of the collection over a grid of excitation (y, rising bottom-up)
	/// and emission (x) wavelengths, one pixel per nm, interpolated between the measured points.
	/// </summary>
	public class ContourPlotFilter
	{
		/// <summary>
		/// In the order of the interpolation combo box.
		/// </summary>
		public enum EInterpolation
		{
			/// <summary> Bilinear between the measured corners of each grid cell. </summary>
			Bilinear = 0,
			/// <summary> The value of the nearest measured point. </summary>
			NearestNeighbor = 1,
			/// <summary> Bilinear only inside cells whose four corners were measured; 0 elsewhere. </summary>
			BetweenPoints = 2
		}

		public delegate void ProgressEventHandler(object sender, ProgressEventArgs pe);

		public event ProgressEventHandler ProgressEvent;

		public EInterpolation m_Interpolation = EInterpolation.Bilinear;

		/// <summary>
		/// The region whose mean intensity is measured per frame; null for the whole frame.
		/// </summary>
		public ROI m_ROI = null;

		public ContourPlotFilter()
		{
		}

		/// <summary>
		/// Measures every frame of the images of the collection whose excitation and emission
		/// wavelengths are given by their eDim_lambda_excitation and eDim_lambda dimensions, and
		/// returns a new contour image carrying the measured grid as ContourPlotAttachment; null
		/// when no frame could be placed.
		/// </summary>
		public DMImage GetContourImage(DMCollection ExcitationEmissionScan)
		{
			if (ExcitationEmissionScan == null)
				return null;
			ArrayList Children = ExcitationEmissionScan.GetChildren();
			SortedList Cells = new SortedList();
			uint Resolution = 8;
			for (int i = 0; i < Children.Count; ++i)
			{
				DMImage Image = Children[i] as DMImage;
				if (Image != null)
					Resolution = Math.Max(Resolution, Measure(Image, Cells));
				RaiseProgress(0.9 * (i + 1) / Children.Count);
			}
			if (Cells.Count == 0)
				return null;

			ContourPlotAttachment Att = new ContourPlotAttachment();
			ArrayList Excitation = new ArrayList(), Emission = new ArrayList();
			foreach (long Key in Cells.Keys)
			{
				int Ex = (int)(Key >> 32), Em = (int)(Key & 0xffffffff);
				if (!Excitation.Contains(Ex))
					Excitation.Add(Ex);
				if (!Emission.Contains(Em))
					Emission.Add(Em);
			}
			Excitation.Sort();
			Emission.Sort();
			Att.m_Excitation = (int[])Excitation.ToArray(typeof(int));
			Att.m_Emission = (int[])Emission.ToArray(typeof(int));
			Att.m_Values = new uint[Att.m_Excitation.Length * Att.m_Emission.Length];
			for (int i = 0; i < Att.m_Values.Length; ++i)
				Att.m_Values[i] = uint.MaxValue;
			foreach (DictionaryEntry Cell in Cells)
			{
				long Key = (long)Cell.Key;
				int ex = Excitation.IndexOf((int)(Key >> 32)), em = Emission.IndexOf((int)(Key & 0xffffffff));
				Att.m_Values[em + ex * Att.m_Emission.Length] = (uint)Math.Round((double)Cell.Value);
			}

			DMImage Contour = DMImage.CreateNewImage("ContourPlot", ExcitationEmissionScan.Name, CreateDescription(Att, Resolution));
			Contour.SetAttachment(Att, true);
			Interpolate(Contour);
			return Contour;
		}

		/// <summary>
		/// Fills the pixels of a contour image from its ContourPlotAttachment with the current
		/// m_Interpolation.
		/// </summary>
		public unsafe void Interpolate(DMImage ContourImage)
		{
			ContourPlotAttachment Att = new ContourPlotAttachment();
			if (ContourImage == null || !ContourImage.GetAttachment(Att) || Att.m_Values.Length == 0)
				return;
			DMImageDescription Desc = ContourImage.GetImageDescription();
			DMChannelDescription Channel = Desc.GetChannelDescription(0);
			int Width = (int)Desc.GetDimDescription(0).NumberOfElements;
			int Height = (int)Desc.GetDimDescription(1).NumberOfElements;
			ulong IncX = Desc.GetDimDescription(0).MemoryIncrement.BytesInc;
			ulong IncY = Desc.GetDimDescription(1).MemoryIncrement.BytesInc;
			double Max = (1 << (int)Channel.Resolution) - 1;
			MemoryAccess Access = ContourImage.GetMemory(true);
			try
			{
				byte* pBase = (byte*)Access.GetMemoryPtr() + Channel.MemoryOffset.BytesInc;
				for (int y = 0; y < Height; ++y)
				{
					// Row 0 is the largest excitation, the bottom row the smallest.
					double Ex = Att.m_Excitation[0] + (Height - 1 - y);
					for (int x = 0; x < Width; ++x)
					{
						double Value = Math.Min(Max, Math.Max(0.0, GetValue(Att, Ex, Att.m_Emission[0] + x)));
						byte* p = pBase + (ulong)x * IncX + (ulong)y * IncY;
						if (Channel.Resolution <= 8)
							*p = (byte)Math.Round(Value);
						else
							*(ushort*)p = (ushort)Math.Round(Value);
					}
				}
			}
			finally
			{
				Access.Dispose();
			}
			RaiseProgress(1.0);
		}

		/// <summary>
		/// Adds the mean intensity of each frame of the image to Cells (key excitation nm in the
		/// high, emission nm in the low 32 bits); returns the resolution of its first channel.
		/// </summary>
		private uint Measure(DMImage Image, SortedList Cells)
		{
			DMImageDescription Desc = Image.GetImageDescription();
			int ExDim = -1, EmDim = -1;
			for (int d = 2; d < Desc.NumberOfDimensions; ++d)
			{
				if (Desc.GetDimDescription(d).DimID == EDimIdentifier.eDim_lambda_excitation)
					ExDim = d;
				else if (Desc.GetDimDescription(d).DimID == EDimIdentifier.eDim_lambda)
					EmDim = d;
			}
			if (ExDim < 0 || EmDim < 0 || Desc.NumberOfChannels == 0)
				return 8;
			FrameFilter Frames = new FrameFilter();
			Frames.InputImage = Image;
			long FrameCount = Frames.GetFrameCount();
			for (long f = 0; f < FrameCount; ++f)
			{
				// Frame numbers count the dimensions above x and y, the lowest one fastest.
				long Rest = f;
				ulong ExIndex = 0, EmIndex = 0;
				for (int d = 2; d < Desc.NumberOfDimensions; ++d)
				{
					long n = Math.Max(1L, (long)Desc.GetDimDescription(d).NumberOfElements);
					if (d == ExDim)
						ExIndex = (ulong)(Rest % n);
					else if (d == EmDim)
						EmIndex = (ulong)(Rest % n);
					Rest /= n;
				}
				long Ex = (long)Math.Round(Desc.GetDimDescription(ExDim).GetPhysicalValueOfElement(ExIndex) * 1e9);
				long Em = (long)Math.Round(Desc.GetDimDescription(EmDim).GetPhysicalValueOfElement(EmIndex) * 1e9);
				Cells[(Ex << 32) | (Em & 0xffffffff)] = MeanIntensity(Frames.GetFrame(f));
			}
			return Desc.GetChannelDescription(0).Resolution;
		}

		/// <summary>
		/// Mean of the first channel of a frame inside m_ROI (or over the whole frame).
		/// </summary>
		private double MeanIntensity(IImage Frame)
		{
			ImageReader Reader = new ImageReader(Frame);
			try
			{
				double Sum = 0.0;
				long Count = 0;
				if (m_ROI != null)
				{
					ROIPixelizer Pixelizer = new ROIPixelizer();
					Pixelizer.InputImage = Frame;
					Pixelizer.ROI = m_ROI;
					foreach (PixelRun Run in Pixelizer.RunTable)
						for (int x = Run.Start.X; x < Run.Start.X + Run.RunLength; ++x)
						{
							Sum += Reader.GetPixel(x, Run.Start.Y);
							++Count;
						}
				}
				else
				{
					for (int y = 0; y < Reader.Height; ++y)
						for (int x = 0; x < Reader.Width; ++x)
						{
							Sum += Reader.GetPixel(x, y);
							++Count;
						}
				}
				return (Count > 0) ? Sum / Count : 0.0;
			}
			finally
			{
				Reader.Dispose();
			}
		}

		/// <summary>
		/// x emission, y excitation, one element per nm; one channel of the given resolution.
		/// </summary>
		private static DMImageDescription CreateDescription(ContourPlotAttachment Att, uint Resolution)
		{
			int Width = Att.m_Emission[Att.m_Emission.Length - 1] - Att.m_Emission[0] + 1;
			int Height = Att.m_Excitation[Att.m_Excitation.Length - 1] - Att.m_Excitation[0] + 1;
			ulong Bytes = (Resolution <= 8) ? 1ul : 2ul;
			DMImageDescription Desc = new DMImageDescription();
			Desc.AddDimDescription(CreateDim(EDimIdentifier.eDim_lambda, Att.m_Emission[0], Width, Bytes), true);
			Desc.AddDimDescription(CreateDim(EDimIdentifier.eDim_lambda_excitation, Att.m_Excitation[0], Height, Bytes * (ulong)Width), true);
			DMChannelDescription Channel = new DMChannelDescription();
			Channel.DataType = EDataType.eInteger;
			Channel.Resolution = Math.Min(16u, Resolution);
			Channel.Min = 0;
			Channel.Max = (1 << (int)Channel.Resolution) - 1;
			Channel.NameOfMeasuredQuantity = "Intensity";
			Channel.Unit = "";
			Channel.LUTName = "Gray";
			Channel.MemoryOffset = new DMMemoryIncrement(0, 0);
			Desc.AddChannelDescription(Channel, false);
			return Desc;
		}

		private static DMDimensionDescription CreateDim(EDimIdentifier ID, int FirstNm, int Count, ulong Stride)
		{
			DMDimensionDescription Dim = new DMDimensionDescription();
			Dim.DimID = ID;
			Dim.NumberOfElements = (ulong)Count;
			Dim.Origin = FirstNm * 1e-9;
			Dim.Length = (Count - 1) * 1e-9;
			Dim.Unit = "m";
			Dim.MemoryIncrement = new DMMemoryIncrement(Stride, 0);
			return Dim;
		}

		/// <summary>
		/// The value at excitation Ex and emission Em (nm) by m_Interpolation.
		/// </summary>
		private double GetValue(ContourPlotAttachment Att, double Ex, double Em)
		{
			int nEm = Att.m_Emission.Length;
			if (m_Interpolation == EInterpolation.NearestNeighbor)
			{
				double Best = double.MaxValue, Value = 0.0;
				for (int ex = 0; ex < Att.m_Excitation.Length; ++ex)
					for (int em = 0; em < nEm; ++em)
					{
						uint Measured = Att.m_Values[em + ex * nEm];
						double dx = Att.m_Emission[em] - Em, dy = Att.m_Excitation[ex] - Ex;
						if (Measured != uint.MaxValue && dx * dx + dy * dy < Best)
						{
							Best = dx * dx + dy * dy;
							Value = Measured;
						}
					}
				return Value;
			}
			int ex0 = Cell(Att.m_Excitation, Ex), em0 = Cell(Att.m_Emission, Em);
			int ex1 = Math.Min(ex0 + 1, Att.m_Excitation.Length - 1), em1 = Math.Min(em0 + 1, nEm - 1);
			double fy = Fraction(Att.m_Excitation, ex0, ex1, Ex), fx = Fraction(Att.m_Emission, em0, em1, Em);
			int[] Ex4 = { ex0, ex0, ex1, ex1 }, Em4 = { em0, em1, em0, em1 };
			double[] Weight = { (1 - fy) * (1 - fx), (1 - fy) * fx, fy * (1 - fx), fy * fx };
			double Sum = 0.0, WeightSum = 0.0;
			for (int i = 0; i < 4; ++i)
			{
				uint Measured = Att.m_Values[Em4[i] + Ex4[i] * nEm];
				if (Measured == uint.MaxValue)
				{
					if (m_Interpolation == EInterpolation.BetweenPoints)
						return 0.0;
					continue;
				}
				Sum += Weight[i] * Measured;
				WeightSum += Weight[i];
			}
			return (WeightSum > 0.0) ? Sum / WeightSum : 0.0;
		}

		/// <summary>
		/// Index of the last grid wavelength not above Value.
		/// </summary>
		private static int Cell(int[] Grid, double Value)
		{
			int i = 0;
			while (i + 1 < Grid.Length && Grid[i + 1] <= Value)
				++i;
			return i;
		}

		private static double Fraction(int[] Grid, int i0, int i1, double Value)
		{
			return (i1 > i0) ? (Value - Grid[i0]) / (Grid[i1] - Grid[i0]) : 0.0;
		}

		private void RaiseProgress(double Progress)
		{
			if (ProgressEvent != null)
				ProgressEvent(this, new ProgressEventArgs(Progress));
		}
	}
}
