// Stand-in for the QuickTime runtime (the movie library that the QuickTime export of
// ImageConversion drives, which cannot be had here). It reports QuickTime installed and writes the
// frames it is given as a QuickTime movie file of the public file format: an 'ftyp' atom, the frames
// in the 'mdat' atom and the movie resource ('moov') with one video track of uncompressed frames
// ('raw ', 24-bit RGB, rows top-down), all in one chunk.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace QuickTime
{
	/// <summary>
	/// The QuickTime runtime of this machine.
	/// </summary>
	public static class QTQuickTime
	{
		/// <summary>
		/// This stand-in is the runtime, so QuickTime is always installed.
		/// </summary>
		public static bool IsQuickTimeAvailable()
		{
			return true;
		}
	}

	/// <summary>
	/// A movie file being written. The frames reach the file as they are added; Close writes the
	/// movie resource with the sample table.
	/// </summary>
	public class QTMovie
	{
		#region Members

		/// <summary>
		/// Every frame lasts this many units of the time scale; the time scale is the frame rate
		/// times this, e.g. 12500 for 12.5 frames per second.
		/// </summary>
		private const uint SampleDuration = 1000;

		private FileStream m_file;
		private int m_width;
		private int m_height;
		private uint m_timeScale;
		private uint m_frameCount = 0;
		private long m_firstFrame;

		/// <summary>
		/// Start positions of the atoms begun and not yet ended; End writes their sizes.
		/// </summary>
		private Stack<long> m_atoms = new Stack<long>();

		#endregion

		#region Constructor

		/// <summary>
		/// Creates the movie file, or replaces a file of that name, for frames of width x height.
		/// </summary>
		public QTMovie(string fileName, int width, int height, double frameRate)
		{
			m_width = width;
			m_height = height;
			m_timeScale = (uint)(frameRate * SampleDuration + 0.5);
			m_file = new FileStream(fileName, FileMode.Create, FileAccess.Write);

			Begin("ftyp");
			Code("qt  ");
			UInt32(0);
			Code("qt  ");
			End();
			Begin("mdat");
			m_firstFrame = m_file.Position;
		}

		#endregion

		#region Public functions

		/// <summary>
		/// Writes the bitmap as the next frame; it must have the movie's frame size.
		/// </summary>
		public void AddFrame(Bitmap frame)
		{
			if ((frame.Width != m_width) || (frame.Height != m_height))
			{
				throw new ArgumentException("QTMovie.AddFrame: frame of " + frame.Size.ToString() + " in a movie of " + m_width + "x" + m_height);
			}

			Bitmap rgb = frame;
			if (frame.PixelFormat != PixelFormat.Format24bppRgb)
			{
				rgb = new Bitmap(m_width, m_height, PixelFormat.Format24bppRgb);
				using (Graphics g = Graphics.FromImage(rgb))
				{
					g.DrawImage(frame, new Rectangle(0, 0, m_width, m_height));
				}
			}

			byte[] row = new byte[m_width * 3];
			BitmapData data = rgb.LockBits(new Rectangle(0, 0, m_width, m_height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
			try
			{
				for (int y = 0; y < m_height; y++)
				{
					Marshal.Copy(IntPtr.Add(data.Scan0, y * data.Stride), row, 0, row.Length);
					// The bitmap holds blue, green, red; 'raw ' holds red, green, blue.
					for (int x = 0; x < row.Length; x += 3)
					{
						byte blue = row[x];
						row[x] = row[x + 2];
						row[x + 2] = blue;
					}
					m_file.Write(row, 0, row.Length);
				}
			}
			finally
			{
				rgb.UnlockBits(data);
				if (rgb != frame)
				{
					rgb.Dispose();
				}
			}
			m_frameCount++;
		}

		/// <summary>
		/// Ends the media data, writes the movie resource and closes the file.
		/// </summary>
		public void Close()
		{
			if (m_file == null)
			{
				return;
			}
			End();

			uint duration = m_frameCount * SampleDuration;
			uint now = (uint)(DateTime.UtcNow - new DateTime(1904, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;

			Begin("moov");
			Begin("mvhd");
			UInt32(0);                        // version, flags
			UInt32(now);                      // creation time
			UInt32(now);                      // modification time
			UInt32(m_timeScale);
			UInt32(duration);
			UInt32(0x00010000);               // preferred rate 1.0
			UInt16(0x0100);                   // preferred volume 1.0
			Zeros(10);
			Matrix();
			Zeros(6 * 4);                     // preview, poster, selection and current time
			UInt32(2);                        // next track ID
			End();

			Begin("trak");
			Begin("tkhd");
			UInt32(0x00000003);               // version 0; enabled, in movie
			UInt32(now);
			UInt32(now);
			UInt32(1);                        // track ID
			UInt32(0);
			UInt32(duration);
			Zeros(8);
			UInt16(0);                        // layer
			UInt16(0);                        // alternate group
			UInt16(0);                        // volume
			UInt16(0);
			Matrix();
			UInt32((uint)m_width << 16);      // width, 16.16
			UInt32((uint)m_height << 16);     // height, 16.16
			End();

			Begin("mdia");
			Begin("mdhd");
			UInt32(0);
			UInt32(now);
			UInt32(now);
			UInt32(m_timeScale);
			UInt32(duration);
			UInt16(0);                        // language
			UInt16(0);                        // quality
			End();
			Handler("mhlr", "vide");

			Begin("minf");
			Begin("vmhd");
			UInt32(0x00000001);               // version 0, flags 1
			UInt16(0);                        // graphics mode: copy
			Zeros(6);                         // opcolor
			End();
			Handler("dhlr", "alis");
			Begin("dinf");
			Begin("dref");
			UInt32(0);
			UInt32(1);
			Begin("alis");
			UInt32(0x00000001);               // the data is in this file
			End();
			End();
			End();

			Begin("stbl");
			Begin("stsd");
			UInt32(0);
			UInt32(1);
			Begin("raw ");
			Zeros(6);
			UInt16(1);                        // data reference index
			UInt16(0);                        // version
			UInt16(0);                        // revision level
			UInt32(0);                        // vendor
			UInt32(0);                        // temporal quality
			UInt32(0);                        // spatial quality
			UInt16((ushort)m_width);
			UInt16((ushort)m_height);
			UInt32(0x00480000);               // 72 dpi horizontally
			UInt32(0x00480000);               // and vertically
			UInt32(0);                        // data size
			UInt16(1);                        // frames per sample
			Zeros(32);                        // compressor name: empty
			UInt16(24);                       // depth
			UInt16(0xFFFF);                   // no color table
			End();
			End();
			Begin("stts");
			UInt32(0);
			UInt32(1);
			UInt32(m_frameCount);
			UInt32(SampleDuration);
			End();
			Begin("stsc");
			UInt32(0);
			UInt32(1);
			UInt32(1);                        // first chunk
			UInt32(m_frameCount);             // samples per chunk
			UInt32(1);                        // sample description
			End();
			Begin("stsz");
			UInt32(0);
			UInt32((uint)(m_width * m_height * 3));
			UInt32(m_frameCount);
			End();
			Begin("stco");
			UInt32(0);
			UInt32(1);
			UInt32((uint)m_firstFrame);
			End();
			End();                            // stbl
			End();                            // minf
			End();                            // mdia
			End();                            // trak
			End();                            // moov

			m_file.Close();
			m_file = null;
		}

		#endregion

		#region Private functions

		/// <summary>
		/// Begins an atom of the type; its size is written by the matching End.
		/// </summary>
		private void Begin(string type)
		{
			m_atoms.Push(m_file.Position);
			UInt32(0);
			Code(type);
		}

		private void End()
		{
			long start = m_atoms.Pop();
			long end = m_file.Position;
			m_file.Position = start;
			UInt32((uint)(end - start));
			m_file.Position = end;
		}

		/// <summary>
		/// A handler reference atom: component type and subtype, no name.
		/// </summary>
		private void Handler(string type, string subType)
		{
			Begin("hdlr");
			UInt32(0);
			Code(type);
			Code(subType);
			Zeros(12);                        // manufacturer, flags, flags mask
			Zeros(1);                         // name: empty
			End();
		}

		/// <summary>
		/// The identity transformation matrix.
		/// </summary>
		private void Matrix()
		{
			uint[] matrix = { 0x00010000, 0, 0, 0, 0x00010000, 0, 0, 0, 0x40000000 };
			foreach (uint value in matrix)
			{
				UInt32(value);
			}
		}

		private void Code(string code)
		{
			m_file.Write(Encoding.ASCII.GetBytes(code), 0, 4);
		}

		private void UInt32(uint value)
		{
			m_file.Write(new byte[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value }, 0, 4);
		}

		private void UInt16(ushort value)
		{
			m_file.Write(new byte[] { (byte)(value >> 8), (byte)value }, 0, 2);
		}

		private void Zeros(int count)
		{
			m_file.Write(new byte[count], 0, count);
		}

		#endregion
	}
}
