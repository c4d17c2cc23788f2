/*
 * Writes one plane of channel 0 as an uncompressed little-endian TIFF. The file holds the 8-byte
 * header, the pixel data right after it, a pad byte when the data length is odd, the entry
 * directory and, for palette images, the colour map. The directory and colour map offsets are
 * computed before anything is written, so the order of the writes must match them.
 */
using System.Runtime;
using System.Timers;
using TaldeVel;
using System;
using System.IO;
using LCSDataStructures;
using CommonDataStructures.LUTs;
namespace ImageProcessing
{
	public class FranksTiffExporter
	{
		public FranksTiffExporter()
		{
		}

		/// <summary>
		/// Writes plane number frame of the first channel of an image as an uncompressed baseline TIFF with
		/// its raw values: 8 bit (with exportLUT and a channel lookup table as palette image) or 16 bit grey.
		/// </summary>
		public static unsafe void WriteImage(string fileName, IImage image, int frame, bool exportLUT)
		{
			DMImageDescription desc = image.GetImageDescription();
			DMChannelDescription channel = desc.GetChannelDescription(0);
			// Resolutions up to 8 bits are stored as bytes; all others are stored as 16-bit
			// values.
			bool b8Bit = channel.Resolution <= 8;
			RGBColor[] colours = null;
			if (b8Bit && exportLUT && !string.IsNullOrEmpty(channel.LUTName))
			{
				LUT lut = LUTRepository.Instance.GetLUT(channel.LUTName);
				colours = (lut == null) ? null : lut.GetRGBArray(8);
			}
			MemoryAccess access = image.GetMemory(false);
			try
			{
				CImageBlock block = ImageToImageFilter.CreateImageBlock((byte*)access.GetMemoryPtr(), desc, 0,
					ImageToImageFilter.GetBlockOffset(desc, -1, frame), -1);
				int bytes = b8Bit ? 1 : 2;
				int dataSize = block.SizeX * block.SizeY * bytes;
				short entries = (short)((colours != null) ? 10 : 9);
				// The directory must start on an even offset: a 3 x 3 plane at 8 bits has 9 data
				// bytes, so the directory starts at 8 + 9 + 1 = 18.
				int ifdOffset = 8 + dataSize + (dataSize & 1);
				// The directory holds its entry count (2 bytes), 12 bytes per entry and the next
				// directory offset (4 bytes): with 10 entries starting at 18, the colour map
				// starts at 144.
				int colourOffset = ifdOffset + 2 + entries * 12 + 4;
				using (BinaryWriter writer = new BinaryWriter(File.Create(fileName)))
				{
					writer.Write((byte)'I');
					writer.Write((byte)'I');
					writer.Write((short)42);
					writer.Write(ifdOffset);
					for (int y = 0; y < block.SizeY; ++y)
						for (int x = 0; x < block.SizeX; ++x)
						{
							double value = block.Get(x, y, 0);
							// In 8-bit mode values are truncated to bytes; in 16-bit mode values
							// above 65535 are clipped.
							if (b8Bit)
								writer.Write((byte)value);
							else
								writer.Write((ushort)Math.Min(65535.0, value));
						}
					if ((dataSize & 1) != 0)
						writer.Write((byte)0);
					writer.Write(entries);
					WriteEntry(writer, 256, 4, block.SizeX);
					WriteEntry(writer, 257, 4, block.SizeY);
					WriteEntry(writer, 258, 3, bytes * 8);
					WriteEntry(writer, 259, 3, 1);
					WriteEntry(writer, 262, 3, (colours != null) ? 3 : 1);
					// A strip offset of 8 means the pixel data begin right after the header, as
					// one strip holding all rows.
					WriteEntry(writer, 273, 4, 8);
					WriteEntry(writer, 277, 3, 1);
					WriteEntry(writer, 278, 4, block.SizeY);
					WriteEntry(writer, 279, 4, dataSize);
					if (colours != null)
					{
						writer.Write((short)320);
						writer.Write((short)3);
						writer.Write(3 * 256);
						writer.Write(colourOffset);
					}
					writer.Write(0);
					if (colours != null)
					{
						// Red, green and blue tables follow each other, 16 bit values.
						for (int component = 0; component < 3; ++component)
							for (int i = 0; i < 256; ++i)
							{
								RGBColor colour = colours[Math.Min(i, colours.Length - 1)];
								byte level = (component == 0) ? colour.R : (component == 1) ? colour.G : colour.B;
								// Multiplying by 257 spreads 0 to 255 onto 0 to 65535; a table
								// with fewer than 256 colours repeats its last colour.
								writer.Write((ushort)(level * 257));
							}
					}
				}
			}
			finally
			{
				access.Dispose();
			}
		}

		/// <summary>
		/// One TIFF directory entry with a single value of type 3 (short) or 4 (long).
		/// </summary>
		private static void WriteEntry(BinaryWriter writer, short tag, short type, int value)
		{
			writer.Write(tag);
			writer.Write(type);
			// The count is 1, and a short value is padded to fill the 4-byte value field.
			writer.Write(1);
			if (type == 3)
			{
				writer.Write((short)value);
				writer.Write((short)0);
			}
			else
			{
				writer.Write(value);
			}
		}
	}
}
