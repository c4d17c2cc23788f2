using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace VelmeTro.Drawing
{
	/// <summary>
	/// Off-screen bitmap for flicker-free painting: a control draws into the buffer through
	/// GetBufferGraphicsDevice and then copies the whole buffer to the screen with PaintBuffer.
	/// The bitmap is kept between paints and made anew when the size or pixel format changes.
	/// </summary>
	public class DoubleBuffer : IDisposable
	{
		#region Attributes
		private Bitmap m_Bitmap = null;
		#endregion

		#region Construction
		public DoubleBuffer()
		{
		}
		#endregion

		#region Buffer
		/// <summary>
		/// The buffer bitmap of the given size, made anew if the current one has another size.
		/// </summary>
		public Bitmap GetBufferBitmap(Size size)
		{
			return GetBitmap(size, PixelFormat.Format32bppArgb);
		}

		private Bitmap GetBitmap(Size size, PixelFormat format)
		{
			int nWidth = Math.Max(1, size.Width);
			int nHeight = Math.Max(1, size.Height);
			if (m_Bitmap == null || m_Bitmap.Width != nWidth || m_Bitmap.Height != nHeight || m_Bitmap.PixelFormat != format)
			{
				ClearBuffer();
				m_Bitmap = new Bitmap(nWidth, nHeight, format);
			}
			return m_Bitmap;
		}

		/// <summary>
		/// A Graphics that draws into the buffer, which is first filled with the back colour.
		/// </summary>
		public Graphics GetBufferGraphicsDevice(Color backColor, Size size)
		{
			return GetBufferGraphicsDevice(backColor, size, true, PixelFormat.Format32bppArgb);
		}

		/// <summary>
		/// A Graphics that draws into the buffer; with bClear false the buffer keeps what it holds
		/// (for example a picture rendered into GetBufferBitmap before).
		/// </summary>
		public Graphics GetBufferGraphicsDevice(Color backColor, Size size, bool bClear)
		{
			return GetBufferGraphicsDevice(backColor, size, bClear, PixelFormat.Format32bppArgb);
		}

		/// <summary>
		/// A Graphics that draws into a buffer of the given pixel format.
		/// </summary>
		public Graphics GetBufferGraphicsDevice(Color backColor, Size size, bool bClear, PixelFormat format)
		{
			Graphics g = Graphics.FromImage(GetBitmap(size, format));
			if (bClear)
				g.Clear(backColor);
			return g;
		}

		/// <summary>
		/// Drops the buffer bitmap; the next request makes a new one.
		/// </summary>
		public void ClearBuffer()
		{
			if (m_Bitmap != null)
			{
				m_Bitmap.Dispose();
				m_Bitmap = null;
			}
		}
		#endregion

		#region Painting
		/// <summary>
		/// Draws the buffer with its top left corner at x, y.
		/// </summary>
		public void PaintBuffer(Graphics g, int x, int y)
		{
			if (m_Bitmap != null)
				g.DrawImage(m_Bitmap, x, y, m_Bitmap.Width, m_Bitmap.Height);
		}

		/// <summary>
		/// Draws the buffer at x, y pixel for pixel, without scaling for the screen resolution.
		/// </summary>
		public void PaintBufferUnscaled(Graphics g, int x, int y)
		{
			if (m_Bitmap != null)
				g.DrawImageUnscaled(m_Bitmap, x, y);
		}

		/// <summary>
		/// Draws the buffer stretched into the rectangle.
		/// </summary>
		public void PaintBufferRect(Graphics g, Rectangle rect)
		{
			if (m_Bitmap != null)
				g.DrawImage(m_Bitmap, rect);
		}
		#endregion

		#region IDisposable
		public void Dispose()
		{
			ClearBuffer();
		}
		#endregion
	}
}
