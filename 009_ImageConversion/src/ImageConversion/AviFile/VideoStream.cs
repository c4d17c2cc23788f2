using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace ImageConversion.AviFile
{
    /// <summary>
    /// The video stream of an AVI file written by AviManager. Each frame is stored as a bottom-up
    /// 24-bit RGB bitmap of the first frame's size, rows padded to four bytes.
    /// </summary>
    public class VideoStream
    {
        #region Members

        private AviManager m_manager;
        private Avi.AVICOMPRESSOPTIONS m_compressOptions;
        private double m_frameRate;
        private int m_width;
        private int m_height;
        private int m_countFrames = 0;

        #endregion

        #region Constructor

        internal VideoStream(AviManager manager, Avi.AVICOMPRESSOPTIONS compressOptions, double frameRate, int width, int height)
        {
            m_manager = manager;
            m_compressOptions = compressOptions;
            m_frameRate = frameRate;
            m_width = width;
            m_height = height;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The settings the frames are stored with, to make the streams of further files alike.
        /// </summary>
        public Avi.AVICOMPRESSOPTIONS CompressOptions
        {
            get { return m_compressOptions; }
        }

        internal double FrameRate
        {
            get { return m_frameRate; }
        }

        internal int Width
        {
            get { return m_width; }
        }

        internal int Height
        {
            get { return m_height; }
        }

        internal int CountFrames
        {
            get { return m_countFrames; }
        }

        /// <summary>
        /// Bytes of one frame: rows of three bytes per pixel, each padded to a multiple of four.
        /// </summary>
        internal int FrameSize
        {
            get { return ((m_width * 3 + 3) & ~3) * m_height; }
        }

        #endregion

        #region Public functions

        /// <summary>
        /// Writes the bitmap as the next frame. All frames of a stream share the first frame's
        /// size; a bitmap of another size is refused.
        /// </summary>
        public virtual void AddFrame(Bitmap bmp)
        {
            if ((bmp.Width != m_width) || (bmp.Height != m_height))
            {
                throw Avi.Error(EAVIErrorCodes.AVIERR_BADSIZE, "VideoStream.AddFrame: " + bmp.Size.ToString());
            }

            // Other pixel formats (indexed, 32-bit) are drawn into a 24-bit copy first.
            Bitmap frame = bmp;
            if (bmp.PixelFormat != PixelFormat.Format24bppRgb)
            {
                frame = new Bitmap(m_width, m_height, PixelFormat.Format24bppRgb);
                using (Graphics g = Graphics.FromImage(frame))
                {
                    g.DrawImage(bmp, new Rectangle(0, 0, m_width, m_height));
                }
            }

            int rowSize = (m_width * 3 + 3) & ~3;
            byte[] frameData = new byte[FrameSize];
            BitmapData bitmapData = frame.LockBits(new Rectangle(0, 0, m_width, m_height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
            try
            {
                // The bitmap's top row is the file's last row.
                for (int y = 0; y < m_height; y++)
                {
                    IntPtr row = IntPtr.Add(bitmapData.Scan0, (m_height - 1 - y) * bitmapData.Stride);
                    Marshal.Copy(row, frameData, y * rowSize, m_width * 3);
                }
            }
            finally
            {
                frame.UnlockBits(bitmapData);
                if (frame != bmp)
                {
                    frame.Dispose();
                }
            }

            m_manager.WriteFrame(frameData);
            m_countFrames++;
        }

        #endregion
    }
}
