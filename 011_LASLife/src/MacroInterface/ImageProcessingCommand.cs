using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Xml.Serialization;

namespace MacroInterface.ImageProcessingCommandsXML
{
	/// <summary>
	/// One step of a mosaic build that a remote (CAM) client starts with a parameter file. The
	/// parameter file is the XML of a list of these commands (this class defines it), e.g.
	/// <code>
	/// &lt;ImageProcessingCommands&gt;
	///   &lt;ImageProcessingCommand Operation="Mosaic" Pattern="*--C00.tif" Columns="4" Output="Mosaic--C00.tif" /&gt;
	///   &lt;ImageProcessingCommand Operation="Mosaic" Pattern="*--C01.tif" Columns="4" Output="Mosaic--C01.tif" /&gt;
	///   &lt;ImageProcessingCommand Operation="Overlay" Pattern="Mosaic--C*.tif" Output="Mosaic--Overlay.tif" /&gt;
	/// &lt;/ImageProcessingCommands&gt;
	/// </code>
	/// The images are the files of the CAM command's folder; results are written there too.
	/// </summary>
	[XmlType("ImageProcessingCommand")]
	public class ImageProcessingCommand
	{
		#region Types

		/// <summary>
		/// What a command makes of the images that its pattern selects.
		/// </summary>
		public enum EOperation
		{
			/// <summary>
			/// The images as tiles, in name order row by row.
			/// </summary>
			Mosaic,
			/// <summary>
			/// The images as channels, each in its own colour, added up; only done when the CAM
			/// command asks for a channel overlay.
			/// </summary>
			Overlay
		}

		#endregion Types

		#region Fields

		/// <summary>
		/// Colours of the channels of an overlay, by the name order of the images.
		/// </summary>
		private static readonly Color[] s_ChannelColors = new Color[] { Color.Red, Color.Lime, Color.Blue, Color.Cyan, Color.Magenta, Color.Yellow };

		[XmlAttribute]
		public EOperation Operation = EOperation.Mosaic;

		/// <summary>
		/// File name pattern of the images in the folder.
		/// </summary>
		[XmlAttribute]
		public string Pattern = "*.tif";

		/// <summary>
		/// Tiles per row of a mosaic; 0 takes the square root of the tile count, rounded up.
		/// </summary>
		[XmlAttribute]
		public int Columns = 0;

		/// <summary>
		/// File name of the result in the folder; its extension gives the format (TIFF unless
		/// .png, .bmp or .jpg).
		/// </summary>
		[XmlAttribute]
		public string Output = "Mosaic.tif";

		private string m_FolderPath = "";
		private string m_CAMCommand = "";

		#endregion Fields

		#region Load

		/// <summary>
		/// The commands of the parameter file, bound to the folder of the images (a relative
		/// folder name is taken relative to the media path). Overlay commands are left out
		/// unless BuildChannelOverlay is set. A file that is not such a list throws.
		/// </summary>
		/// <param name="CAMCommand">The CAM command that started the build, appended to error answers.</param>
		public static List<ImageProcessingCommand> loadImageProcessingCommandsFromXML(string CAMCommand, string FileName, string FolderName, bool BuildChannelOverlay, string MediaPath)
		{
			XmlSerializer serializer = new XmlSerializer(typeof(List<ImageProcessingCommand>), new XmlRootAttribute("ImageProcessingCommands"));
			List<ImageProcessingCommand> fileCommands;
			using (FileStream stream = File.OpenRead(FileName))
			{
				fileCommands = (List<ImageProcessingCommand>)serializer.Deserialize(stream);
			}

			string folderPath = Path.IsPathRooted(FolderName) ? FolderName : Path.Combine(MediaPath, FolderName);
			List<ImageProcessingCommand> commands = new List<ImageProcessingCommand>();
			foreach (ImageProcessingCommand command in fileCommands)
			{
				if (command.Operation == EOperation.Overlay && !BuildChannelOverlay)
				{
					continue;
				}
				command.m_FolderPath = folderPath;
				command.m_CAMCommand = CAMCommand;
				commands.Add(command);
			}
			return commands;
		}

		#endregion Load

		#region Do

		/// <summary>
		/// Makes the result of the images the pattern selects (the result file itself excluded)
		/// and writes it. A failure is answered to the CAM clients.
		/// </summary>
		public void Do()
		{
			try
			{
				string outputPath = Path.Combine(m_FolderPath, Output);
				List<string> files = new List<string>();
				foreach (string file in Directory.GetFiles(m_FolderPath, Pattern))
				{
					if (!string.Equals(Path.GetFullPath(file), Path.GetFullPath(outputPath), StringComparison.OrdinalIgnoreCase))
					{
						files.Add(file);
					}
				}
				if (files.Count == 0)
				{
					throw new Exception("No image matches \"" + Pattern + "\" in \"" + m_FolderPath + "\"");
				}
				files.Sort(StringComparer.OrdinalIgnoreCase);

				using (Bitmap result = (Operation == EOperation.Overlay) ? BuildOverlay(files) : BuildMosaic(files))
				{
					result.Save(outputPath, GetFormat(outputPath));
				}
			}
			catch (Exception ex)
			{
				CAM.UpdateClients("/err: \"" + ex.Message + "\" " + m_CAMCommand);
			}
		}

		/// <summary>
		/// The tiles in a grid of cells of the first tile's size, row by row.
		/// </summary>
		private Bitmap BuildMosaic(List<string> Files)
		{
			int nColumns = (Columns > 0) ? Columns : (int)Math.Ceiling(Math.Sqrt(Files.Count));
			int nRows = (Files.Count + nColumns - 1) / nColumns;
			Bitmap mosaic = null;
			Graphics graphics = null;
			try
			{
				for (int i = 0; i < Files.Count; i++)
				{
					using (Image tile = Image.FromFile(Files[i]))
					{
						if (mosaic == null)
						{
							mosaic = new Bitmap(tile.Width * nColumns, tile.Height * nRows, PixelFormat.Format24bppRgb);
							graphics = Graphics.FromImage(mosaic);
							graphics.Clear(Color.Black);
						}
						int nWidth = mosaic.Width / nColumns;
						int nHeight = mosaic.Height / nRows;
						graphics.DrawImage(tile, new Rectangle((i % nColumns) * nWidth, (i / nColumns) * nHeight, nWidth, nHeight));
					}
				}
			}
			finally
			{
				if (graphics != null)
				{
					graphics.Dispose();
				}
			}
			return mosaic;
		}

		/// <summary>
		/// The sum of the channels, each channel's brightness in its colour, clipped to white;
		/// the size is the first channel's.
		/// </summary>
		private Bitmap BuildOverlay(List<string> Files)
		{
			int[] sum = null;
			int nWidth = 0;
			int nHeight = 0;
			for (int i = 0; i < Files.Count; i++)
			{
				Color color = s_ChannelColors[i % s_ChannelColors.Length];
				using (Image image = Image.FromFile(Files[i]))
				{
					if (sum == null)
					{
						nWidth = image.Width;
						nHeight = image.Height;
						sum = new int[nWidth * nHeight * 3];
					}
					byte[] pixels = GetPixels(image, nWidth, nHeight);
					for (int p = 0; p < nWidth * nHeight; p++)
					{
						// pixels are B, G, R
						int nBrightness = (pixels[p * 3] + pixels[p * 3 + 1] + pixels[p * 3 + 2]) / 3;
						sum[p * 3] += nBrightness * color.B / 255;
						sum[p * 3 + 1] += nBrightness * color.G / 255;
						sum[p * 3 + 2] += nBrightness * color.R / 255;
					}
				}
			}

			byte[] result = new byte[sum.Length];
			for (int i = 0; i < sum.Length; i++)
			{
				result[i] = (byte)Math.Min(255, sum[i]);
			}
			Bitmap overlay = new Bitmap(nWidth, nHeight, PixelFormat.Format24bppRgb);
			BitmapData data = overlay.LockBits(new Rectangle(0, 0, nWidth, nHeight), ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);
			for (int y = 0; y < nHeight; y++)
			{
				System.Runtime.InteropServices.Marshal.Copy(result, y * nWidth * 3, new IntPtr(data.Scan0.ToInt64() + (long)y * data.Stride), nWidth * 3);
			}
			overlay.UnlockBits(data);
			return overlay;
		}

		/// <summary>
		/// The pixels of the image drawn at the size, 3 bytes (B, G, R) each, row by row.
		/// </summary>
		private static byte[] GetPixels(Image Source, int nWidth, int nHeight)
		{
			byte[] pixels = new byte[nWidth * nHeight * 3];
			using (Bitmap bitmap = new Bitmap(nWidth, nHeight, PixelFormat.Format24bppRgb))
			{
				using (Graphics graphics = Graphics.FromImage(bitmap))
				{
					graphics.DrawImage(Source, new Rectangle(0, 0, nWidth, nHeight));
				}
				BitmapData data = bitmap.LockBits(new Rectangle(0, 0, nWidth, nHeight), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
				for (int y = 0; y < nHeight; y++)
				{
					System.Runtime.InteropServices.Marshal.Copy(new IntPtr(data.Scan0.ToInt64() + (long)y * data.Stride), pixels, y * nWidth * 3, nWidth * 3);
				}
				bitmap.UnlockBits(data);
			}
			return pixels;
		}

		private static ImageFormat GetFormat(string FileName)
		{
			switch (Path.GetExtension(FileName).ToLowerInvariant())
			{
				case ".png":
					return ImageFormat.Png;
				case ".bmp":
					return ImageFormat.Bmp;
				case ".jpg":
				case ".jpeg":
					return ImageFormat.Jpeg;
				default:
					return ImageFormat.Tiff;
			}
		}

		#endregion Do
	}
}
