using System;
using System.Collections;
using TaldeVel;
using LCSDataStructures;
using UnmanagedImageProcessing;
namespace ImageProcessing
{
	/// <summary>
	/// Projects the z stacks of an image into planes seen from a rotated viewing direction, optionally as a
	/// movie of frames turning from ViewingAngle to EndRotation, or as a stereo pair.
	/// </summary>
	public class ProjectionFilter : ImageToImageFilter
	{
		public class ParameterSet : ICloneable
		{
			public EProjectionMethod ProjectionMethod;

			/// <summary>
			/// Rotation of the (first) view.
			/// </summary>
			public Rotation3D ViewingAngle;

			/// <summary>
			/// Rotation of the last movie frame.
			/// </summary>
			public Rotation3D EndRotation;

			public bool CreateMovie;

			/// <summary>
			/// Number of movie frames.
			/// </summary>
			public int FrameCount;

			/// <summary>
			/// Channel shown height coded by the height colour coded method.
			/// </summary>
			public int HCCChannelIndex;

			/// <summary>
			/// Distance of the z slices in units of the pixel size; 0 takes it from the image.
			/// </summary>
			public double SliceThickness;

			/// <summary>
			/// Samples below this are left out of the transparent and height colour coded methods.
			/// </summary>
			public int Threshold;

			/// <summary>
			/// 0 (opaque) ... 1 (fully transparent) for the transparent method.
			/// </summary>
			public double Transparency;

			/// <summary>
			/// Creates a stereo pair of StereoProjectionChannel instead of the channels.
			/// </summary>
			public bool StereoOn;

			/// <summary>
			/// Angle between the two eyes in degrees.
			/// </summary>
			public double StereoEyeAngle;

			public int StereoProjectionChannel;

			public ParameterSet()
			{
				ProjectionMethod = EProjectionMethod.eMaximum;
				ViewingAngle = new Rotation3D();
				EndRotation = new Rotation3D();
				CreateMovie = false;
				FrameCount = 1;
				HCCChannelIndex = 0;
				SliceThickness = 0.0;
				Threshold = 0;
				Transparency = 0.5;
				StereoOn = false;
				StereoEyeAngle = 6.0;
				StereoProjectionChannel = 0;
			}

			public object Clone()
			{
				ParameterSet copy = (ParameterSet)MemberwiseClone();
				copy.ViewingAngle = (Rotation3D)ViewingAngle.Clone();
				copy.EndRotation = (Rotation3D)EndRotation.Clone();
				return copy;
			}

			public override bool Equals(object obj)
			{
				ParameterSet other = obj as ParameterSet;
				return other != null && other.ProjectionMethod == ProjectionMethod && Equals(other.ViewingAngle, ViewingAngle)
					&& Equals(other.EndRotation, EndRotation) && other.CreateMovie == CreateMovie && other.FrameCount == FrameCount
					&& other.HCCChannelIndex == HCCChannelIndex && other.SliceThickness == SliceThickness
					&& other.Threshold == Threshold && other.Transparency == Transparency && other.StereoOn == StereoOn
					&& other.StereoEyeAngle == StereoEyeAngle && other.StereoProjectionChannel == StereoProjectionChannel;
			}

			public override int GetHashCode()
			{
				return (int)ProjectionMethod ^ FrameCount ^ (ViewingAngle == null ? 0 : ViewingAngle.GetHashCode());
			}
		}

		public delegate void FrameCompletedHandler(int frameIndex);

		/// <summary>
		/// Raised when a frame of the output has been computed.
		/// </summary>
		public event FrameCompletedHandler FrameCompleted;

		/// <summary>
		/// Channel volumes read from image memory, by image, channel and stack, so that new views of the same
		/// image need not read it again.
		/// </summary>
		private static Hashtable s_SplittedImageCache = new Hashtable();

		protected ImageProcessing.ProjectionFilter.ParameterSet m_Parameters = new ImageProcessing.ProjectionFilter.ParameterSet();

		public ProjectionFilter()
		{
		}

		public ImageProcessing.ProjectionFilter.ParameterSet Parameters
		{
			get
			{
				return m_Parameters;
			}
			set
			{
				m_Parameters = value;
				m_pOutputImageDescription = null;
				InvokeParametersChanged(this);
			}
		}

		/// <summary>
		/// Drops all channel volumes kept for reuse.
		/// </summary>
		public static void ClearSplittedImageCache()
		{
			lock (s_SplittedImageCache)
			{
				s_SplittedImageCache.Clear();
			}
		}

		public override void UpdateOutputData()
		{
			GenerateOutputData();
		}

		/// <summary>
		/// The input needs x, y and z.
		/// </summary>
		protected override bool VerifyParameters()
		{
			return m_pInputImage != null && m_Parameters != null && GetDimIndex(m_pInputImage.GetImageDescription(), EDimIdentifier.eDim_z) >= 0
				&& (!m_Parameters.StereoOn || m_Parameters.StereoProjectionChannel < m_pInputImage.GetImageDescription().NumberOfChannels);
		}

		/// <summary>
		/// Renders every frame and channel (or both eyes) of every stack of the input.
		/// </summary>
		public override unsafe void GenerateOutputData()
		{
			m_pOutputImage = null;
			if (!VerifyParameters())
				return;
			m_pOutputImageDescription = null;
			m_pOutputImage = CreateOutputImage(GetType().ToString());
			ParameterSet p = m_Parameters;
			DMImageDescription pInDesc = m_pInputImage.GetImageDescription();
			DMImageDescription pOutDesc = m_pOutputImage.GetImageDescription();
			int inZ = GetDimIndex(pInDesc, EDimIdentifier.eDim_z);
			long stacks = GetBlockCount(pInDesc, inZ);
			int frames = GetFrameCount();
			int channels = pOutDesc.NumberOfChannels;
			double zScale = GetZScale(pInDesc, inZ);
			long steps = stacks * frames * channels;
			bool bDone = true;
			StartUnmanagedProgressMonitoring();
			MemoryAccess pInAccess = m_pInputImage.GetMemory(false);
			MemoryAccess pOutAccess = m_pOutputImage.GetMemory(true);
			try
			{
				byte* pIn = (byte*)pInAccess.GetMemoryPtr();
				byte* pOut = (byte*)pOutAccess.GetMemoryPtr();
				for (int f = 0; f < frames && bDone; ++f)
				{
					double t = (frames > 1) ? (double)f / (frames - 1) : 0.0;
					double angleX = p.ViewingAngle.X + (p.EndRotation.X - p.ViewingAngle.X) * t;
					double angleY = p.ViewingAngle.Y + (p.EndRotation.Y - p.ViewingAngle.Y) * t;
					double angleZ = p.ViewingAngle.Z + (p.EndRotation.Z - p.ViewingAngle.Z) * t;
					for (long i = 0; i < stacks && bDone; ++i)
					{
						for (int c = 0; c < channels && bDone; ++c)
						{
							PerformAdditionalCancelTest();
							if (StopExecution)
							{
								bDone = false;
								break;
							}
							int source = p.StereoOn ? p.StereoProjectionChannel : c;
							CImageBlock src = CreateImageBlock(pIn, pInDesc, source, GetBlockOffset(pInDesc, inZ, i), inZ);
							CImageBlock dst = CreateImageBlock(pOut, pOutDesc, c, GetBlockOffset(pOutDesc, -1, i + f * stacks), -1);
							double eye = p.StereoOn ? ((c == 0) ? -0.5 : 0.5) * p.StereoEyeAngle : 0.0;
							int method = (int)p.ProjectionMethod;
							// Only the selected channel is height coded; the others show their maximum.
							if (p.ProjectionMethod == EProjectionMethod.eHeightColorCoded && source != p.HCCChannelIndex)
								method = (int)EProjectionMethod.eMaximum;
							m_pUnmanagedFilter->SetProgressRange((double)((f * stacks + i) * channels + c) / steps, 1.0 / steps);
							double[] volume = GetChannelVolume(src, source, i);
							bDone = CProjection.Project(m_pUnmanagedFilter, volume, src.SizeX, src.SizeY, src.SizeZ, src.MaxValue, dst,
								method, angleX, angleY + eye, angleZ, zScale, p.Threshold, p.Transparency);
						}
					}
					if (bDone && FrameCompleted != null)
						FrameCompleted(f);
				}
			}
			finally
			{
				pInAccess.Dispose();
				pOutAccess.Dispose();
				StopUnmanagedProgressMonitoring();
				if (!bDone)
					m_pOutputImage = null;
			}
		}

		/// <summary>
		/// The input without z; two channels (left and right eye) in stereo mode; a rotation dimension for a movie.
		/// </summary>
		protected override DMImageDescription CreateOutputImageDescription()
		{
			if (m_pInputImage == null)
				return null;
			DMImageDescription pInDesc = m_pInputImage.GetImageDescription();
			ArrayList dims = new ArrayList();
			for (int i = 0; i < pInDesc.NumberOfDimensions; ++i)
				if (pInDesc.GetDimDescription(i).DimID != EDimIdentifier.eDim_z)
					dims.Add(pInDesc.GetDimDescription(i));
			int frames = GetFrameCount();
			if (frames > 1)
			{
				DMDimensionDescription pRotation = (DMDimensionDescription)pInDesc.GetDimDescription(0).Clone();
				pRotation.DimID = EDimIdentifier.eDim_rotation;
				pRotation.NumberOfElements = (ulong)frames;
				pRotation.Origin = m_Parameters.ViewingAngle.Y;
				pRotation.Length = m_Parameters.EndRotation.Y - m_Parameters.ViewingAngle.Y;
				dims.Add(pRotation);
			}
			ArrayList channels = new ArrayList();
			if (m_Parameters.StereoOn && m_Parameters.StereoProjectionChannel < pInDesc.NumberOfChannels)
			{
				channels.Add(pInDesc.GetChannelDescription(m_Parameters.StereoProjectionChannel));
				channels.Add(pInDesc.GetChannelDescription(m_Parameters.StereoProjectionChannel));
			}
			else
			{
				for (int c = 0; c < pInDesc.NumberOfChannels; ++c)
					channels.Add(pInDesc.GetChannelDescription(c));
			}
			return CreateCompactDescription((DMDimensionDescription[])dims.ToArray(typeof(DMDimensionDescription)),
				(DMChannelDescription[])channels.ToArray(typeof(DMChannelDescription)));
		}

		private int GetFrameCount()
		{
			return (m_Parameters.CreateMovie && m_Parameters.FrameCount > 1) ? m_Parameters.FrameCount : 1;
		}

		/// <summary>
		/// Height of a slice in units of the pixel width: SliceThickness, or else the spacing of z over the spacing of x.
		/// </summary>
		private double GetZScale(DMImageDescription pDesc, int zIndex)
		{
			if (m_Parameters.SliceThickness > 0.0)
				return m_Parameters.SliceThickness;
			DMDimensionDescription pX = pDesc.GetDimDescription(0), pZ = pDesc.GetDimDescription(zIndex);
			if (pX.NumberOfElements < 2 || pZ.NumberOfElements < 2 || pX.Length == 0.0)
				return 1.0;
			return Math.Abs((pZ.Length / (pZ.NumberOfElements - 1)) / (pX.Length / (pX.NumberOfElements - 1)));
		}

		/// <summary>
		/// The samples of one channel stack, from the cache if that stack was read before.
		/// </summary>
		private double[] GetChannelVolume(CImageBlock src, int channel, long stack)
		{
			lock (s_SplittedImageCache)
			{
				Hashtable volumes = s_SplittedImageCache[m_pInputImage] as Hashtable;
				if (volumes == null)
				{
					volumes = new Hashtable();
					s_SplittedImageCache[m_pInputImage] = volumes;
				}
				string key = channel + "/" + stack;
				double[] volume = volumes[key] as double[];
				if (volume == null)
				{
					volume = src.Read();
					volumes[key] = volume;
				}
				return volume;
			}
		}
	}
}
