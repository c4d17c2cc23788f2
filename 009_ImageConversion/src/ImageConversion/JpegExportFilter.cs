using System;
using System.Drawing.Imaging;

namespace ImageConversion
{
	/// <summary>
	/// Summary description for JpegExportFilter.
	/// This is an ImageExportFilter, which will export a given image to a jpeg file.
	/// </summary>
	public class JpegExportFilter : ImageExportFilter
	{
        #region properties

        /// <summary>
		/// Property Quality 
		/// Get / Set quality factor for export
		/// Default: 100 (maximum)
		/// </summary>
		public long Quality
		{
			get{return m_quality;}
			set{m_quality = value; m_encoderParameter = new EncoderParameter(m_encoder, m_quality); m_encoderParameters.Param[0] = m_encoderParameter;}
		}
        #endregion properties

        #region members
        private long m_quality = 100; 
        #endregion members

        /// <summary>
		/// Constructor 
		/// Makes sures all the other members are initialized.
		/// </summary>
		public JpegExportFilter() : base()
		{
			// Init builds the encoder parameter from the default quality of 100.
			Init();
		}
		/// <summary>
		/// Constructor with Output folder, filename, and quality setting.
		/// </summary>
		public JpegExportFilter(System.String outputFolder, System.String filename, int quality) : base()
		{
			// Quality must be stored before Init, because Init copies the current value into the
			// encoder parameter.
			m_quality = quality;
			Init();
			OutputFolder = outputFolder;
			m_imageName = filename;
		}
		/// <summary>
		/// Init members 
		/// Initialize members for Saving images to jpeg
		/// </summary>
		protected void Init()
		{
			m_fileExtension		= "jpg";
			
			m_imageCodecInfo	= GetEncoderInfo("image/jpeg");

			m_encoder			= System.Drawing.Imaging.Encoder.Quality;

			m_encoderParameters	= new EncoderParameters(1);

			// m_quality is a long, so the long overload of EncoderParameter is chosen; JPEG
			// quality runs from 0 to 100.
			m_encoderParameter	= new EncoderParameter(m_encoder, m_quality);

			m_encoderParameters.Param[0] = m_encoderParameter;
		}
	}
}
