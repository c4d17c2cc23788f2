/*
 * Reads a TIFF file through System.Drawing into a new experiment holding one 8-bit image, with
 * multiple pages stacked along z. The image gets either one grey channel or red, green and blue
 * channels. The memory layout is built first (x, then y, then channel planes, then pages), and the
 * pixel loop writes by the same offsets, so the two must change together.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using TaldeVel;
using LCSDataStructures;
namespace ImageProcessing
{
	public class LCSExperimentLoader : Filter
	{
		public LCSExperimentLoader()
		{
		}

		/// <summary>
		/// Loads a TIFF file (all its pages as z stack) into a new experiment: an image with one channel for
		/// grey pictures, else red, green and blue channels, 8 bit.
		/// </summary>
		/// <returns>The element ID of the new experiment.</returns>
		/// <exception cref="NotSupportedException">For files other than TIFF (e.g. .lei experiments).</exception>
		public unsafe uint Load(string fileName)
		{
			string extension = Path.GetExtension(fileName).ToLowerInvariant();
			// Only the extension is checked, and any other file throws before it is opened.
			if (extension != ".tif" && extension != ".tiff")
				throw new NotSupportedException("Only TIFF files can be loaded: " + fileName);
			using (Bitmap picture = new Bitmap(fileName))
			{
				FrameDimension pages = new FrameDimension(picture.FrameDimensionsList[0]);
				int count = picture.GetFrameCount(pages);
				int width = picture.Width, height = picture.Height;
				// Mono's GDI+ decodes every TIFF to 24 bpp RGB; the photometric tag (262) tells the grey
				// (0, 1) and palette (3) pictures that Windows' GDI+ gives as indexed ones.
				int photometric = Array.IndexOf(picture.PropertyIdList, 262) >= 0 ? BitConverter.ToUInt16(picture.GetPropertyItem(262).Value, 0) : 2;
				// A missing photometric tag counts as 2, so the pixel format alone decides.
				// Indexed or 16-bit grey formats, a grey photometric value and a palette all load
				// as one channel.
				bool bGrey = (picture.PixelFormat & PixelFormat.Indexed) != 0 || picture.PixelFormat == PixelFormat.Format16bppGrayScale || photometric < 2 || photometric == 3;
				string name = Path.GetFileNameWithoutExtension(fileName);
				DMImageDescription desc = new DMImageDescription();
				ulong channels = bGrey ? 1ul : 3ul;
				// Example: a 100 x 50 RGB file with 3 pages gets a y increment of 100, green at
				// 5000, blue at 10000 and a page increment of 15000 bytes.
				desc.AddDimDescription(NewDimension(EDimIdentifier.eDim_x, (ulong)width, 1), true);
				desc.AddDimDescription(NewDimension(EDimIdentifier.eDim_y, (ulong)height, (ulong)width), true);
				// A single page gives a plain 2D image without z.
				if (count > 1)
					desc.AddDimDescription(NewDimension(EDimIdentifier.eDim_z, (ulong)count, (ulong)(width * height) * channels), true);
				EChannelTag[] tags = bGrey ? new EChannelTag[] { 0 } : new EChannelTag[] { EChannelTag.eChan_R, EChannelTag.eChan_G, EChannelTag.eChan_B };
				string[] luts = bGrey ? new string[] { "Gray" } : new string[] { "Red", "Green", "Blue" };
				for (int c = 0; c < tags.Length; ++c)
				{
					DMChannelDescription channel = new DMChannelDescription();
					channel.DataType = EDataType.eInteger;
					channel.ChannelTag = tags[c];
					channel.Resolution = 8;
					channel.NameOfMeasuredQuantity = "";
					channel.Min = 0;
					channel.Max = 255;
					channel.Unit = "";
					channel.LUTName = luts[c];
					// Channels are whole planes one after another, as the pixel loop below
					// assumes.
					channel.MemoryOffset = new DMMemoryIncrement((ulong)(c * width * height), 0);
					desc.AddChannelDescription(channel, false);
				}
				DMExperiment experiment = DMExperiment.CreateNewExperiment(name);
				// The image is created under the new experiment's element ID, which Load returns.
				DMImage image = DMImage.CreateNewImage(name, fileName, desc, desc.RequiredMemorySize, experiment.ElementID);
				MemoryAccess access = image.GetMemory(true);
				try
				{
					byte* pBase = (byte*)access.GetMemoryPtr();
					for (int page = 0; page < count; ++page)
					{
						picture.SelectActiveFrame(pages, page);
						for (int y = 0; y < height; ++y)
							for (int x = 0; x < width; ++x)
							{
								Color colour = picture.GetPixel(x, y);
								// This uses the same offsets as the description: page * width *
								// height * channels, plus the row and column.
								byte* pPixel = pBase + (long)page * width * height * (long)channels + y * width + x;
								// Grey and palette pictures store the mean of R, G and B, so
								// palette colours become grey levels.
								if (bGrey)
								{
									*pPixel = (byte)((colour.R + colour.G + colour.B) / 3);
								}
								else
								{
									pPixel[0] = colour.R;
									pPixel[width * height] = colour.G;
									pPixel[2 * width * height] = colour.B;
								}
							}
						// Progress is the fraction of pages done, for example 0.5 after 2 of 4.
						ProgressInterface.SetProgress((page + 1.0) / count);
					}
				}
				finally
				{
					access.Dispose();
				}
				// Reported only after the memory is released; an exception skips it.
				ProgressInterface.FinalizeProgress();
				return (uint)experiment.ElementID;
			}
		}

		private static DMDimensionDescription NewDimension(EDimIdentifier dimID, ulong count, ulong bytesInc)
		{
			DMDimensionDescription dim = new DMDimensionDescription();
			dim.DimID = dimID;
			dim.NumberOfElements = count;
			dim.Origin = 0.0;
			// A Length of count - 1 with origin 0 gives a spacing of one unit per element.
			dim.Length = count - 1;
			dim.Unit = "";
			dim.MemoryIncrement = new DMMemoryIncrement(bytesInc, 0);
			return dim;
		}
	}
}
