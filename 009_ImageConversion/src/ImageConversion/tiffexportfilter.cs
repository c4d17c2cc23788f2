using System;
using TaldeVel;
using ImageProcessing;
using System.Drawing.Imaging;

namespace ImageConversion
{
	public class TiffExportFilter : ImageExportFilter
	{
		protected bool m_RAWImage = true;
		public bool RAWImage
		{
			get { return m_RAWImage; }
			set { m_RAWImage = value; }
		}
		protected bool m_ExportLUT = true;
		public bool ExportLUT
		{
			get { return m_ExportLUT; }
			set { m_ExportLUT = value; }
		}

		public TiffExportFilter()
		{
			Init();
		}

		public TiffExportFilter( string outputFolder, string filename ) {
			Init();
			OutputFolder = outputFolder;
			m_imageName = filename;
		}

		protected void Init()
		{
			m_fileExtension = "tif";
			// A single encoder parameter sets the TIFF compression for every save through the base
			// path.
			m_imageCodecInfo = GetEncoderInfo("image/tiff");
			m_encoder = System.Drawing.Imaging.Encoder.Compression;
			m_encoderParameters = new EncoderParameters(1);
			m_encoderParameter = new EncoderParameter(m_encoder, 2L);
			m_encoderParameters.Param[0] = m_encoderParameter;
		}

		protected override SaveImageHandler GetSaveImageHandler()
		{
			// Raw per-channel export is used only when overlays are off and RAW output is
			// requested; otherwise the base handler renders the image.
			if ((m_overlayImages == true) || (m_RAWImage == false))
				return base.GetSaveImageHandler();
			else
				return new SaveImageHandler(SaveDiscreteTiffImage);
		}

		/// <summary>
		/// Writes a tiff image without any transformation at all. For color images, the color channels are treaten as
		/// an own "dimension".
		/// </summary>
		protected void SaveDiscreteTiffImage(IImage image, string fileName, int frameNumber)
		{
			DMImageDescription desc = image.GetImageDescription();

			// no annotations or images overlayed!
			m_useStoredAnnotations = false;
			m_useShowMarkers = false;

			// RGB images still go through the overlay path, so they produce one combined file.
			if (desc.IsRGBImage()) {
				// special handling for RGB images: produce overlayed image (that is not a bug, but annoying)
				SaveOverlayedImage(image, fileName, frameNumber);
			} else {
				for (int iChannel=0; iChannel<desc.NumberOfChannels; iChannel++) {
					// for each channel generate a filename with "_ch%%" attached and save one file per channel
					string outputFile = String.Format("{0}_ch{1}.{2}", fileName, iChannel.ToString("00"), m_fileExtension);
					// A channel is skipped when CheckFileOverwrite returns false.
					if (this.CheckFileOverwrite(outputFile)) {
						// create a subimage with image description for one channel
						DMImageDescription chDesc = (DMImageDescription)desc.Clone();
						chDesc.RemoveAllChannelDescriptions();
						DMChannelDescription chd = desc.GetChannelDescription(iChannel);
						ulong offset = chd.MemoryOffset.BytesInc;
						// The offset moves into GetSubImage and is zeroed in the description, so
						// the sub image addresses the channel from its first byte.
						chd.MemoryOffset.BytesInc = 0;
						chDesc.AddChannelDescription(chd, false);
						SubImage subImage = image.GetSubImage(offset, chDesc);
						FranksTiffExporter.WriteImage(outputFile, subImage, 0, m_ExportLUT);
					}
				}
			}
		}
	}
}
