using System;
using System.Collections;
using System.Drawing;
using System.IO;

namespace ImageConversion.AviFile
{
    /// <summary>
    /// Writes one AVI file (RIFF "AVI "): a header list, one video stream, the frames in the
    /// "movi" list and an index. Frames reach the file as they are added; the header is written
    /// again with the final counts when the file is closed.
    /// </summary>
    public class AviManager
    {
        #region Members

        /// <summary>
        /// Size of the "hdrl" list: its type, the main header chunk and the stream list with
        /// stream header and format chunks.
        /// </summary>
        private const int HeaderListSize = 4 + (8 + 56) + (8 + 4 + (8 + 56) + (8 + 40));

        private const UInt32 AVIF_HASINDEX  = 0x10;
        private const UInt32 AVIIF_KEYFRAME = 0x10;

        private FileStream   m_file   = null;
        private BinaryWriter m_writer = null;
        private VideoStream  m_stream = null;

        /// <summary>
        /// File position of the "movi" type code; index offsets count from there.
        /// </summary>
        private long m_moviStart = 0;

        /// <summary>
        /// One entry per frame: its chunk offset from m_moviStart and its data length.
        /// </summary>
        private ArrayList m_index = new ArrayList();

        #endregion

        #region Constructor

        /// <summary>
        /// Creates the file, or replaces a file of that name.
        /// </summary>
        /// <param name="fileName">The file to write.</param>
        /// <param name="open">True would open an existing file to read its streams; this writer
        /// only creates files.</param>
        public AviManager(string fileName, bool open)
        {
            if (open)
            {
                throw Avi.Error(EAVIErrorCodes.AVIERR_UNSUPPORTED, "AviManager: open " + fileName);
            }
            m_file = new FileStream(fileName, FileMode.Create, FileAccess.Write);
            m_writer = new BinaryWriter(m_file);

            m_writer.Write(Avi.mmioFOURCC('R', 'I', 'F', 'F'));
            m_writer.Write((UInt32)0);  // set in Close
            m_writer.Write(Avi.mmioFOURCC('A', 'V', 'I', ' '));
        }

        /// <summary>
        /// For a manager that writes its movie by other means; it makes no AVI file.
        /// </summary>
        protected AviManager()
        {
        }

        #endregion

        #region Public functions

        /// <summary>
        /// Adds the video stream, sized after the first frame, and writes that frame.
        /// </summary>
        /// <param name="isCompressed">Asks for compressed frames. No codec can be had in managed
        /// code, so the frames are stored uncompressed either way.</param>
        /// <param name="frameRate">Frames per second.</param>
        /// <param name="firstFrame">The first frame; every later frame has its size.</param>
        public VideoStream AddVideoStream(bool isCompressed, double frameRate, Bitmap firstFrame)
        {
            Avi.AVICOMPRESSOPTIONS options = new Avi.AVICOMPRESSOPTIONS();
            options.fccType = Avi.streamtypeVIDEO;
            options.fccHandler = Avi.comptypeDIB;
            return AddVideoStream(options, frameRate, firstFrame);
        }

        /// <summary>
        /// Adds the video stream with the settings of another stream and writes the first frame.
        /// </summary>
        public virtual VideoStream AddVideoStream(Avi.AVICOMPRESSOPTIONS compressOptions, double frameRate, Bitmap firstFrame)
        {
            // The header list stands before the frames, so a second stream cannot be added once
            // frames of the first are written.
            if (m_stream != null)
            {
                throw Avi.Error(EAVIErrorCodes.AVIERR_UNSUPPORTED, "AviManager: second video stream");
            }
            m_stream = new VideoStream(this, compressOptions, frameRate, firstFrame.Width, firstFrame.Height);

            WriteHeaders();
            m_writer.Write(Avi.mmioFOURCC('L', 'I', 'S', 'T'));
            m_writer.Write((UInt32)0);  // set in Close
            m_moviStart = m_file.Position;
            m_writer.Write(Avi.mmioFOURCC('m', 'o', 'v', 'i'));

            m_stream.AddFrame(firstFrame);
            return m_stream;
        }

        /// <summary>
        /// Writes the index and the final sizes and counts, and closes the file.
        /// </summary>
        public virtual void Close()
        {
            if (m_writer == null)
            {
                return;
            }
            if (m_stream != null)
            {
                long moviEnd = m_file.Position;
                m_writer.Write(Avi.mmioFOURCC('i', 'd', 'x', '1'));
                m_writer.Write((UInt32)(m_index.Count * 16));
                foreach (long[] entry in m_index)
                {
                    m_writer.Write(Avi.mmioFOURCC('0', '0', 'd', 'b'));
                    m_writer.Write(AVIIF_KEYFRAME);
                    m_writer.Write((UInt32)entry[0]);
                    m_writer.Write((UInt32)entry[1]);
                }
                long fileEnd = m_file.Position;

                m_file.Position = 12;
                WriteHeaders();
                m_file.Position = m_moviStart - 4;
                m_writer.Write((UInt32)(moviEnd - m_moviStart));
                m_file.Position = 4;
                m_writer.Write((UInt32)(fileEnd - 8));
            }
            else
            {
                m_file.Position = 4;
                m_writer.Write((UInt32)4);
            }
            m_writer.Close();
            m_writer = null;
            m_file = null;
        }

        #endregion

        #region Internal functions

        /// <summary>
        /// Appends one frame chunk to the "movi" list and records it in the index.
        /// </summary>
        internal void WriteFrame(byte[] frameData)
        {
            if (m_writer == null)
            {
                throw Avi.Error(EAVIErrorCodes.AVIERR_BADHANDLE, "AviManager: file is closed");
            }
            m_index.Add(new long[] { m_file.Position - m_moviStart, frameData.Length });
            m_writer.Write(Avi.mmioFOURCC('0', '0', 'd', 'b'));
            m_writer.Write((UInt32)frameData.Length);
            m_writer.Write(frameData);
        }

        #endregion

        #region Private functions

        /// <summary>
        /// Writes the "hdrl" list (main header, stream header, bitmap format) at the current
        /// position, with the frame count reached so far.
        /// </summary>
        private void WriteHeaders()
        {
            UInt32 frameSize = (UInt32)m_stream.FrameSize;
            UInt32 frameCount = (UInt32)m_stream.CountFrames;

            m_writer.Write(Avi.mmioFOURCC('L', 'I', 'S', 'T'));
            m_writer.Write((UInt32)HeaderListSize);
            m_writer.Write(Avi.mmioFOURCC('h', 'd', 'r', 'l'));

            // main header
            m_writer.Write(Avi.mmioFOURCC('a', 'v', 'i', 'h'));
            m_writer.Write((UInt32)56);
            m_writer.Write((UInt32)(1000000.0 / m_stream.FrameRate + 0.5));  // microseconds per frame
            m_writer.Write((UInt32)(frameSize * m_stream.FrameRate + 0.5));  // max bytes per second
            m_writer.Write((UInt32)0);                                       // padding granularity
            m_writer.Write(AVIF_HASINDEX);
            m_writer.Write(frameCount);
            m_writer.Write((UInt32)0);                                       // initial frames
            m_writer.Write((UInt32)1);                                       // streams
            m_writer.Write(frameSize);                                       // suggested buffer size
            m_writer.Write((UInt32)m_stream.Width);
            m_writer.Write((UInt32)m_stream.Height);
            for (int i = 0; i < 4; i++)
            {
                m_writer.Write((UInt32)0);
            }

            m_writer.Write(Avi.mmioFOURCC('L', 'I', 'S', 'T'));
            m_writer.Write((UInt32)(4 + (8 + 56) + (8 + 40)));
            m_writer.Write(Avi.mmioFOURCC('s', 't', 'r', 'l'));

            // stream header; the rate is kept in thousandths of a frame per second
            m_writer.Write(Avi.mmioFOURCC('s', 't', 'r', 'h'));
            m_writer.Write((UInt32)56);
            m_writer.Write(m_stream.CompressOptions.fccType);
            m_writer.Write(m_stream.CompressOptions.fccHandler);
            m_writer.Write((UInt32)0);                                       // flags
            m_writer.Write((UInt16)0);                                       // priority
            m_writer.Write((UInt16)0);                                       // language
            m_writer.Write((UInt32)0);                                       // initial frames
            m_writer.Write((UInt32)1000);                                    // scale
            m_writer.Write((UInt32)(m_stream.FrameRate * 1000.0 + 0.5));     // rate
            m_writer.Write((UInt32)0);                                       // start
            m_writer.Write(frameCount);                                      // length
            m_writer.Write(frameSize);                                       // suggested buffer size
            m_writer.Write(UInt32.MaxValue);                                 // quality: default
            m_writer.Write(frameSize);                                       // sample size
            m_writer.Write((Int16)0);
            m_writer.Write((Int16)0);
            m_writer.Write((Int16)m_stream.Width);
            m_writer.Write((Int16)m_stream.Height);

            // stream format: bottom-up 24-bit RGB
            m_writer.Write(Avi.mmioFOURCC('s', 't', 'r', 'f'));
            m_writer.Write((UInt32)40);
            m_writer.Write((UInt32)40);
            m_writer.Write((Int32)m_stream.Width);
            m_writer.Write((Int32)m_stream.Height);
            m_writer.Write((UInt16)1);                                       // planes
            m_writer.Write((UInt16)24);                                      // bits per pixel
            m_writer.Write((UInt32)0);                                       // BI_RGB
            m_writer.Write(frameSize);
            for (int i = 0; i < 4; i++)
            {
                m_writer.Write((UInt32)0);
            }
        }

        #endregion
    }
}
