using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using TaldeVel;
using LCSDataStructures;
using CommonDataStructures.LUTs;
namespace ImageProcessing
{
	/// <summary>
	/// Turns a plane of an image into a colour bitmap: every selected channel is coloured by its lookup table
	/// and the colours are added up. The colocalization lookup can show or mark the pixels whose values the
	/// scatterplot matrix marks.
	/// </summary>
	public class BitmapFilter : ImageFilter, IDisposable
	{
		public struct ParameterSet
		{
			/// <summary>
			/// Channels shown, one bit per channel.
			/// </summary>
			public uint ChannelBitMask;

			/// <summary>
			/// Lookup table for all channels instead of the channels' own ones (null: their own).
			/// </summary>
			public LUT ExternalLUT;

			/// <summary>
			/// Colocalization matrix [value of the first, value of the second channel] (top 8 bits); non-zero marks a colocalized pixel.
			/// </summary>
			public byte[,] ScatterplotMatrix;

			/// <summary>
			/// The two channels of the colocalization: the lowest two bits set.
			/// </summary>
			public uint ScatterplotChannelBitMask;

			public EScatterplotLookupMode ScatterplotLookupMode;

			public ParameterSet()
			{
				ChannelBitMask = uint.MaxValue;
				ExternalLUT = null;
				ScatterplotMatrix = null;
				ScatterplotChannelBitMask = 3;
				ScatterplotLookupMode = EScatterplotLookupMode.eOff;
			}
		}

		protected ImageProcessing.BitmapFilter.ParameterSet m_Parameters = new ImageProcessing.BitmapFilter.ParameterSet();

		/// <summary>
		/// Bitmap of the whole plane, kept until input or parameters change.
		/// </summary>
		private Bitmap m_pBitmap;

		public ImageProcessing.BitmapFilter.ParameterSet Parameters
		{
			get
			{
				return m_Parameters;
			}
			set
			{
				m_Parameters = value;
				m_pBitmap = null;
				InvokeParametersChanged(this);
			}
		}

		public override IImage InputImage
		{
			set
			{
				base.InputImage = value;
				m_pBitmap = null;
			}
		}

		/// <summary>
		/// Bitmap of the whole plane; the filter keeps it, so repeated calls give the same bitmap until input
		/// or parameters change.
		/// </summary>
		public Bitmap GetBitmap()
		{
			if (m_pBitmap == null)
				m_pBitmap = GetBitmapKillBuffer();
			return m_pBitmap;
		}

		/// <summary>
		/// A new bitmap of the whole plane that belongs to the caller.
		/// </summary>
		public Bitmap GetBitmapKillBuffer()
		{
			if (m_pInputImage == null)
				return null;
			Rectangle frame = m_pInputImage.FrameRectangle;
			Bitmap bitmap = new Bitmap(Math.Max(1, frame.Width), Math.Max(1, frame.Height), PixelFormat.Format32bppArgb);
			RenderBitmap(frame, bitmap, new Rectangle(0, 0, bitmap.Width, bitmap.Height));
			return bitmap;
		}

		/// <summary>
		/// Draws the part source of the plane scaled into the part target of the bitmap.
		/// </summary>
		public void RenderBitmap(Rectangle source, Bitmap bitmap, Rectangle target)
		{
			double scaleX = (target.Width > 0) ? (double)source.Width / target.Width : 1.0;
			double scaleY = (target.Height > 0) ? (double)source.Height / target.Height : 1.0;
			Render(source, bitmap, target, scaleX, scaleY, source.X - target.X * scaleX, source.Y - target.Y * scaleY);
		}

		/// <summary>
		/// Draws into the part target of the bitmap; bitmap pixel (u, v) shows plane pixel
		/// (source.X + offsetX + (u - target.X) * scaleX, source.Y + offsetY + (v - target.Y) * scaleY),
		/// limited to the part source of the plane.
		/// </summary>
		public void RenderBitmap(Rectangle source, Bitmap bitmap, Rectangle target, double scaleX, double scaleY, double offsetX, double offsetY)
		{
			Render(source, bitmap, target, scaleX, scaleY, source.X + offsetX - target.X * scaleX, source.Y + offsetY - target.Y * scaleY);
		}

		/// <summary>
		/// Draws source scaled into target (smooth), e.g. a rendered plane into a movie frame.
		/// </summary>
		public static void ResizeBitmap(Bitmap source, Bitmap target)
		{
			using (Graphics graphics = Graphics.FromImage(target))
			{
				graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear;
				graphics.DrawImage(source, new Rectangle(0, 0, target.Width, target.Height));
			}
		}

		/// <summary>
		/// Like ResizeBitmap(source, target); an indexed or 16 bit pixel format (given as PixelFormat value)
		/// is drawn without smoothing, so the values stay the ones of the source.
		/// </summary>
		public static void ResizeBitmap(Bitmap source, Bitmap target, int pixelFormat)
		{
			PixelFormat format = (PixelFormat)pixelFormat;
			bool bKeepValues = (format & PixelFormat.Indexed) != 0 || format == PixelFormat.Format16bppGrayScale;
			if (!bKeepValues)
			{
				ResizeBitmap(source, target);
				return;
			}
			// GDI+ cannot draw into an indexed or 16 bit grey bitmap: the nearest source pixel is
			// copied byte by byte.
			int bytesPerPixel = Image.GetPixelFormatSize(format) / 8;
			if ((format & PixelFormat.Indexed) != 0)
				target.Palette = source.Palette;
			BitmapData src = source.LockBits(new Rectangle(0, 0, source.Width, source.Height), ImageLockMode.ReadOnly, format);
			BitmapData dst = target.LockBits(new Rectangle(0, 0, target.Width, target.Height), ImageLockMode.WriteOnly, format);
			try
			{
				unsafe
				{
					for (int y = 0; y < target.Height; ++y)
					{
						byte* pSrcRow = (byte*)src.Scan0 + (long)(y * source.Height / target.Height) * src.Stride;
						byte* pDst = (byte*)dst.Scan0 + (long)y * dst.Stride;
						for (int x = 0; x < target.Width; ++x)
						{
							byte* pSrc = pSrcRow + (long)(x * source.Width / target.Width) * bytesPerPixel;
							for (int b = 0; b < bytesPerPixel; ++b)
								*pDst++ = pSrc[b];
						}
					}
				}
			}
			finally
			{
				source.UnlockBits(src);
				target.UnlockBits(dst);
			}
		}

		public void Dispose()
		{
			if (m_pBitmap != null)
				m_pBitmap.Dispose();
			m_pBitmap = null;
		}

		/// <summary>
		/// Maps bitmap pixel (u, v) to plane pixel (startX + u * scaleX, startY + v * scaleY).
		/// </summary>
		private unsafe void Render(Rectangle source, Bitmap bitmap, Rectangle target, double scaleX, double scaleY, double startX, double startY)
		{
			if (m_pInputImage == null || bitmap == null)
				return;
			target.Intersect(new Rectangle(0, 0, bitmap.Width, bitmap.Height));
			if (target.Width <= 0 || target.Height <= 0)
				return;
			ParameterSet p = m_Parameters;
			DMImageDescription pDesc = m_pInputImage.GetImageDescription();
			Rectangle frame = m_pInputImage.FrameRectangle;
			source.Intersect(new Rectangle(0, 0, frame.Width, frame.Height));
			int channels = pDesc.NumberOfChannels;
			RGBColor[][] luts = new RGBColor[channels][];
			int[] shifts = new int[channels];
			LUTSetting[] settings = (p.ExternalLUT == null) ? LUTRepository.Instance.GetLUTSettings(m_pInputImage.ElementID) : new LUTSetting[0];
			for (int c = 0; c < channels; ++c)
				luts[c] = GetColours(pDesc.GetChannelDescription(c), p.ExternalLUT, (c < settings.Length) ? settings[c] : null, out shifts[c]);
			int coloc0 = -1, coloc1 = -1;
			for (int c = 0; c < channels && c < 32; ++c)
				if ((p.ScatterplotChannelBitMask & (1u << c)) != 0)
				{
					if (coloc0 < 0)
						coloc0 = c;
					else if (coloc1 < 0)
						coloc1 = c;
				}
			bool bColoc = p.ScatterplotLookupMode != EScatterplotLookupMode.eOff && p.ScatterplotMatrix != null && coloc1 >= 0
				&& p.ScatterplotMatrix.GetLength(0) > 0;
			MemoryAccess pAccess = m_pInputImage.GetMemory(false);
			// The whole bitmap is locked: libgdiplus (Mono) writes a locked part back with the
			// stride of the whole bitmap, which shears a part narrower than the bitmap.
			BitmapData data = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
			try
			{
				CImageBlock[] blocks = new CImageBlock[channels];
				for (int c = 0; c < channels; ++c)
					blocks[c] = ImageToImageFilter.CreateImageBlock((byte*)pAccess.GetMemoryPtr(), pDesc, c, 0, -1);
				for (int v = 0; v < target.Height; ++v)
				{
					int* pRow = (int*)((byte*)data.Scan0 + (target.Y + v) * data.Stride) + target.X;
					int y = (int)Math.Floor(startY + (target.Y + v) * scaleY);
					for (int u = 0; u < target.Width; ++u)
					{
						int x = (int)Math.Floor(startX + (target.X + u) * scaleX);
						if (x < source.Left || y < source.Top || x >= source.Right || y >= source.Bottom)
						{
							pRow[u] = unchecked((int)0xFF000000);
							continue;
						}
						int r = 0, g = 0, b = 0;
						for (int c = 0; c < channels; ++c)
						{
							if (c >= 32 || (p.ChannelBitMask & (1u << c)) == 0)
								continue;
							int index = Math.Max(0, Math.Min(luts[c].Length - 1, (int)blocks[c].Get(x, y, 0) >> shifts[c]));
							r += luts[c][index].R;
							g += luts[c][index].G;
							b += luts[c][index].B;
						}
						if (bColoc)
						{
							int i = Math.Min(p.ScatterplotMatrix.GetLength(0) - 1, (int)(blocks[coloc0].Get(x, y, 0) * 255.0 / blocks[coloc0].MaxValue));
							int j = Math.Min(p.ScatterplotMatrix.GetLength(1) - 1, (int)(blocks[coloc1].Get(x, y, 0) * 255.0 / blocks[coloc1].MaxValue));
							bool bIn = p.ScatterplotMatrix[i, j] != 0;
							if (p.ScatterplotLookupMode == EScatterplotLookupMode.eColocOnlyBlackWhite)
								r = g = b = bIn ? 255 : 0;
							else if (p.ScatterplotLookupMode == EScatterplotLookupMode.eColocOnly && !bIn)
								r = g = b = 0;
							else if (p.ScatterplotLookupMode == EScatterplotLookupMode.eOverlay && bIn)
								r = g = b = 255;
						}
						pRow[u] = unchecked((int)0xFF000000) | (Math.Min(255, r) << 16) | (Math.Min(255, g) << 8) | Math.Min(255, b);
					}
				}
			}
			finally
			{
				bitmap.UnlockBits(data);
				pAccess.Dispose();
			}
		}

		/// <summary>
		/// Colours of a channel's values: the external lookup table, or the one of the image's LUT setting
		/// (with its gamma, spread over its range), or the channel's (grey if there is none), reversed if
		/// the channel says so. shift is how far a value is shifted right to index the table.
		/// </summary>
		private static RGBColor[] GetColours(DMChannelDescription pChannel, LUT pExternalLUT, LUTSetting pSetting, out int shift)
		{
			int resolution = (pChannel.DataType == EDataType.eFloat || pChannel.Resolution > 16) ? 16 : (int)pChannel.Resolution;
			byte lutResolution = (byte)((resolution == 8 || resolution == 12 || resolution == 14 || resolution == 16) ? resolution : 8);
			shift = Math.Max(0, resolution - lutResolution);
			LUT pLUT = pExternalLUT;
			if (pLUT == null && pSetting != null && !string.IsNullOrEmpty(pSetting.ImageLUT))
			{
				pLUT = LUTRepository.Instance.GetLUT(pSetting.ImageLUT);
				if (pSetting.Gamma != 1.0)
					pLUT = LUT.GammaCorrectLUT(pLUT, pSetting.Gamma);
				if (pSetting.RangeBegin > 0.0 || pSetting.RangeEnd < 1.0)
					pLUT = LUT.CombineLUTs(pLUT, pSetting.RangeBegin, pSetting.RangeEnd);
			}
			if (pLUT == null && !string.IsNullOrEmpty(pChannel.LUTName))
				pLUT = LUTRepository.Instance.GetLUT(pChannel.LUTName);
			RGBColor[] colours = (pLUT == null) ? null : pLUT.GetRGBArray(lutResolution);
			if (colours == null)
			{
				colours = new RGBColor[1 << lutResolution];
				for (int i = 0; i < colours.Length; ++i)
				{
					byte grey = (byte)(i * 255 / (colours.Length - 1));
					colours[i] = new RGBColor(grey, grey, grey);
				}
			}
			if (pChannel.bLUTInverted)
			{
				RGBColor[] reversed = (RGBColor[])colours.Clone();
				Array.Reverse(reversed);
				colours = reversed;
			}
			return colours;
		}
	}
}
