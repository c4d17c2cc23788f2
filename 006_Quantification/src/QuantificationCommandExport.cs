using System;
using System.IO;
using CommonDataStructures;

using ResLibrary;
using SoftwarePatterns;
using System.Windows.Forms;

using System.Drawing;
using System.Drawing.Imaging;
using System.Collections;

using VelmeTro.GUI;


namespace Quantification
{

	/// <summary>
	/// Exports an image in tiff or jpeg-format.
	/// The user can select a filename in a SaveFileDialog.
	/// You must set the image before calling the Execute method.
	/// </summary>
	public class QuantificationCommandExportImage : Command
	{
		/// <summary>
		/// Identifiers to encode the different file formats.
		/// </summary>
		protected enum ExportTypes { JPEG, TIFF };

		/// <summary>
		/// the target file name
		/// </summary>
		protected string m_filename = "";

		protected ImageCodecInfo m_imageCodecInfo;
		protected System.Drawing.Imaging.Encoder m_encoder;
		protected EncoderParameter m_encoderParameter;
		protected EncoderParameters m_encoderParameters;
		protected System.Drawing.Bitmap m_image;

		/// <summary>
		/// Avoids dependencies to the system.drawing.image class
		/// </summary>
		public System.Drawing.Bitmap Image
		{
			set
			{
				m_image = value;
			}
		}

		/// <summary>
		/// A cancelled dialog makes Init return false. Nothing is saved, no message is shown and
		/// the command still reports success. Only an exception leads to the error box.
		/// </summary>
		protected override bool DoCommand()
		{
			bool bError = true;
			string errInfo = "";
			try 
			{
				if (Init())
				{
					m_image.Save(m_filename, m_imageCodecInfo, m_encoderParameters); 
				}							  
				bError = false;
			}
			catch(Exception e)
			{
				DebugTracer	debugTracer	= new DebugTracer();
				debugTracer.Write(e);
				debugTracer.Trace();
				errInfo = "\r\nDetails: " + e.Message;
			}
			
			if (bError)
			{
				RALVONOMessageBox.Show(ResLibrary.ResObj.Instance.GetString("ID_Export_File_Open_Error") + errInfo, ResLibrary.ResObj.Instance.GetString("ID_Export_File_Error_Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
			} 
			return !bError;
		}

		/// <summary>
		/// Template method.
		/// Initialize filename and encoding parameters for the subsequent save operation.
		/// </summary>
		/// <returns></returns>
		protected virtual bool Init()
		{
			return false;
		}

		/// <summary>
		/// Returns an image codec corresponding to the given mime type.
		/// For most purposes you can use "image/jpeg" or "image/tiff"
		/// </summary>
		/// <param name="mimeType"></param>
		/// <returns></returns>
		protected static ImageCodecInfo GetEncoderInfo(String mimeType)
		{
			int j;
			ImageCodecInfo[] encoders;
			encoders = ImageCodecInfo.GetImageEncoders();
			for(j = 0; j < encoders.Length; ++j)
			{
				if(encoders[j].MimeType == mimeType)
					return encoders[j];
			}
			return null;
		}

		/// <summary>
		/// Show the save-file-dialog.
		/// </summary>
		/// <param name="exportAs">What type (tif, jpeg)</param>
		/// <param name="fname">Returns the filename</param>
		/// <returns>false, if the user canceled the save file dialog</returns>
		protected static bool GetFileName(ExportTypes exportAs,  out string fname)
		{
			fname = "";
			using(SaveFileDialog sfd = new SaveFileDialog())
			{
				sfd.OverwritePrompt = true;
				sfd.AddExtension	= true;
				sfd.CheckPathExists = true;
				sfd.CreatePrompt = false;
				string path = ParameterSafe_QuantificationExport.Instance.LastSaveFile;
				sfd.FileName = Path.GetFileNameWithoutExtension(path);
				sfd.InitialDirectory = path;

				if (exportAs == ExportTypes.JPEG)
					{
						sfd.DefaultExt = "jpg";
						sfd.Filter = "Jpeg image|*.jpg";
					}
					else
					{
						sfd.DefaultExt = "tif";
						sfd.Filter = "TIFF image|*.tif";
					}
				if (sfd.ShowDialog() == DialogResult.OK)
				{
					fname = sfd.FileName;
					// make sure directory is created
					path = Path.GetDirectoryName(fname);
					DirectoryInfo info = new DirectoryInfo(path);
					if (!info.Exists)
					{
						info.Create();
					}
				}
				else
					return false;
			}
			return true;
		}

	}

  
	/// <summary>
	/// Exports a bitmap in TIFF-format
	/// </summary>
	public class QuantificationCommandExportTiff : QuantificationCommandExportImage
	{		
		/// <summary>
		/// Template method.
		/// Initialize bitmap filename and encoding parameters for the subsequent save operation.
		/// </summary>
		/// <returns></returns>
		protected override bool Init()
		{
			if (!GetFileName(ExportTypes.TIFF, out m_filename))
			{
				return false;
			}

			m_imageCodecInfo = GetEncoderInfo("image/tiff");

			// for TIFF export you need at least one parameter.
			// The following sets the Compression flag.
			m_encoder = System.Drawing.Imaging.Encoder.Compression;
			m_encoderParameters = new EncoderParameters(1);

			// to find the other encoder parameters, look at the 
			// EncoderValue enum.

			m_encoderParameter = new EncoderParameter(m_encoder, (long)EncoderValue.CompressionLZW);
			m_encoderParameters.Param[0] = m_encoderParameter;
			return true;
		}

		
	}

  
	/// <summary>
	/// Exports a bitmap in JPEG-format
	/// </summary>
	public class QuantificationCommandExportJpeg : QuantificationCommandExportImage
	{
		/// <summary>
		/// JPEG quality on GDI+'s scale of 0 to 100.
		/// </summary>
		private const long m_quality = 90L;

		/// <summary>
		/// Template method.
		/// Initialize bitmap filename and encoding parameters for the subsequent save operation.
		/// </summary>
		/// <returns></returns>
		protected override bool Init()
		{
			if (!GetFileName(ExportTypes.JPEG, out m_filename))
			{
				return false;
			}

			m_imageCodecInfo = GetEncoderInfo("image/jpeg");
			m_encoder = System.Drawing.Imaging.Encoder.Quality;
			m_encoderParameters = new EncoderParameters(1);
			m_encoderParameter = new EncoderParameter(m_encoder, m_quality);
			m_encoderParameters.Param[0] = m_encoderParameter;
			return true;
		}
		
	}

	/// <summary>
	/// Exports the quantification data to a excel csv file
	/// </summary>
	public class QuantificationCommandExportExcel : Command
	{
		public string Name="";

		public string DoNotShowSelector="";

		public ArrayList Graphs
		{
			set
			{
				m_graphs = value;
			}
		}

		public EQuantifyDisplaySort SortType
		{
			set
			{
				m_sortType = value;
			}
		}
		public EQuantifyIntensityToolType ToolType
		{
			set
			{
				m_toolType = value;
			}
		}
		public bool NormalizeData
		{
			set
			{
				m_NormalizeData = value;
			}
		}
		/// <summary>
		/// bError turns true only once the user has confirmed a file and false again after the
		/// export. A cancel therefore returns true silently, while a failed write shows the error
		/// box.
		/// </summary>
		protected override bool DoCommand()
		{
			bool bError = false;
			string errInfo = "";
			try 
			{
				using(SaveFileDialog sfd = new SaveFileDialog())
				{
					sfd.OverwritePrompt = true;
					sfd.AddExtension	= true;
					sfd.CheckPathExists = true;
					sfd.CreatePrompt = false;

					sfd.DefaultExt = "csv";
					sfd.Filter = "Excel file|*.csv";
									  
					sfd.InitialDirectory = ParameterSafe_QuantificationExport.Instance.LastSaveFile;
					sfd.FileName = "test.csv";

				
					if (sfd.ShowDialog() == DialogResult.OK)
					{
						bError = true;
						string fname = sfd.FileName;
						// make sure directory is created
						string path = Path.GetDirectoryName(fname);
						DirectoryInfo info = new DirectoryInfo(path);
						if (!info.Exists)
						{
							info.Create();
						}
						// The CSV number format follows the stored CVSExportInENEncoding setting.
						ExportExcel2 expExcel = new ExportExcel2(ParameterSafe_QuantificationExport.Instance.CVSExportInENEncoding);
						expExcel.Export(m_graphs, Name, DoNotShowSelector, sfd.FileName, m_NormalizeData);

						bError = false;
						// The directory, not the file, is remembered as the next starting folder.
						ParameterSafe_QuantificationExport.Instance.LastSaveFile = info.FullName;
					}
				}						  
			}
			catch(Exception e)
			{
				DebugTracer	debugTracer	= new DebugTracer();
				debugTracer.Write(e);
				debugTracer.Trace();
				errInfo = "\r\nDetails: " + e.Message;
			}
			
			if (bError)
			{
				RALVONOMessageBox.Show(ResLibrary.ResObj.Instance.GetString("ID_Export_File_Open_Error") + errInfo, ResLibrary.ResObj.Instance.GetString("ID_Export_File_Error_Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
			} 
			return !bError;

		}

		private ArrayList m_graphs;
		private EQuantifyDisplaySort m_sortType;
		private EQuantifyIntensityToolType m_toolType;
		private bool m_NormalizeData;
	
	}

	
	/// <summary>
	/// Exports the quantification data to a excel csv file
	/// </summary>
	public class QuantificationCommandTableExportExcel : Command
	{
		public ArrayList Tables
		{
			set
			{
				m_tables = value;
			}
		}

		/// <summary>
		/// Follows the same error pattern as the graph export: cancelling is silent, and an
		/// exception after confirmation reports the error.
		/// </summary>
		protected override bool DoCommand()
		{
			bool bError = false;
			string errInfo = "";
			try 
			{
				using(SaveFileDialog sfd = new SaveFileDialog())
				{
					sfd.OverwritePrompt = true;
					sfd.AddExtension	= true;
					sfd.CheckPathExists = true;
					sfd.CreatePrompt = false;

					sfd.DefaultExt = "csv";
					sfd.Filter = "Excel file|*.csv";
    
					sfd.InitialDirectory = ParameterSafe_QuantificationExport.Instance.LastSaveFile;
					sfd.FileName = "test.csv";

				
					if (sfd.ShowDialog() == DialogResult.OK)
					{
						bError = true;
						string fname = sfd.FileName;
						// make sure directory is created
						string path = Path.GetDirectoryName(fname);
						DirectoryInfo info = new DirectoryInfo(path);
						if (!info.Exists)
						{
							info.Create();
						}
						ExportExcel expExcel = new ExportExcel(ParameterSafe_QuantificationExport.Instance.CVSExportInENEncoding);
						expExcel.ExportTables(m_tables, sfd.FileName);

						bError = false;
						ParameterSafe_QuantificationExport.Instance.LastSaveFile = fname;
					}
				}						  
			}
			catch(Exception e)
			{
				DebugTracer	debugTracer	= new DebugTracer();
				debugTracer.Write(e);
				debugTracer.Trace();
				errInfo = "\r\nDetails: " + e.Message;
			}
			
			if (bError)
			{
				RALVONOMessageBox.Show(ResLibrary.ResObj.Instance.GetString("ID_Export_File_Open_Error") + errInfo, ResLibrary.ResObj.Instance.GetString("ID_Export_File_Error_Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
			} 
			return !bError;

		}

		private ArrayList m_tables;	
	}
}
