/*
 * Wraps a single export dialog behind IDialogExportImageOpener. Every property reads or writes the
 * same-named setting on that dialog, and each Show method opens one export format's page and
 * reports whether the user confirmed it. Callers set the options first, call a Show method, then
 * read the results back from the same instance.
 */
using System.Windows.Forms;
using GUISubject.Interfaces;

using SoftwarePatterns;
using VelmeTro.GUI;
using ResLibrary;

namespace LASAF.Common
{
	class FormDialogExportImageOpener : IDialogExportImageOpener
	{
		#region IDialogExportImageOpener Members
		
		/// <summary>
		/// Created once in the constructor and reused, so options set before a Show call and values
		/// chosen in the dialog stay available through the properties afterwards.
		/// </summary>
		private LASLife.Forms.DialogExportImage dialogExportImage;
		
		public FormDialogExportImageOpener()
		{
			dialogExportImage = new LASLife.Forms.DialogExportImage();
		}

		/// <summary>
		/// Read-only here: the interface exposes no setter for the annotation list.
		/// </summary>
		public System.Collections.ArrayList Annotations
		{
			get
			{
                return dialogExportImage.Annotations;
            }
		}
		

		public bool AnotationsAllowed
		{
			get
			{
				return dialogExportImage.AnotationsAllowed;
			}
			set
			{
				dialogExportImage.AnotationsAllowed = value;				
			}
		}
		
		public bool DirectoriesUsedEnabled
		{
			get
			{
				return dialogExportImage.DirectoriesUsedEnabled;
			}
			set
			{
				dialogExportImage.DirectoriesUsedEnabled = value;                
			}
		}

		public bool ExportLUT
		{
			get
			{
				return dialogExportImage.ExportLUT;
			}
			set
			{
				dialogExportImage.ExportLUT = value;                
			}
		}
		
		public bool ExportROIs
		{
			get
			{
				return dialogExportImage.ExportROIs;
			}
			set
			{
				dialogExportImage.ExportROIs = value;                
			}
		}
		
		public bool ExportViews
		{
			get
			{
				return dialogExportImage.ExportViews;
			}
			set
			{
				dialogExportImage.ExportViews = value;                
			}
		}
		
		/// <summary>
		/// Passed straight through as an unsigned value; the wrapper applies no range check of its
		/// own.
		/// </summary>
		public uint MaxChannelResolution
		{
			get
			{
				return dialogExportImage.MaxChannelResolution;
			}
			set
			{
				dialogExportImage.MaxChannelResolution = value;                
            }
		}
		
		public string OutputFolder
		{
			get
			{
				return dialogExportImage.OutputFolder;
			}
			set
			{
				dialogExportImage.OutputFolder = value;                
			}
		}
		
		/// <summary>
		/// Forwarded unchanged; any limit on the quality value is left to the dialog.
		/// </summary>
		public int Quality
		{
			get
			{
				return dialogExportImage.Quality;
			}
			set
			{
				dialogExportImage.Quality = value;                
			}
		}
		
		public bool RAWImage
		{
			get
			{
				return dialogExportImage.RAWImage;
			}
			set
			{
				dialogExportImage.RAWImage = value;                
			}
		}
		
		public bool ROIsAvailable
		{
			get
			{
				return dialogExportImage.ROIsAvailable;
			}
			set
			{
				dialogExportImage.ROIsAvailable = value;                
			}
		}
		
		public bool UseDirectories
		{
			get
			{
				return dialogExportImage.UseDirectories;
			}
			set
			{
				dialogExportImage.UseDirectories = value;                
			}
		}
		
		public bool UseOverlays
		{
			get
			{
				return dialogExportImage.UseOverlays;
			}
			set
			{
			 	dialogExportImage.UseOverlays = value;                
			}
		}
		
		public bool UseRGBProperties
		{
			get
			{
				return dialogExportImage.UseRGBProperties;
			}
			set
			{
				dialogExportImage.UseRGBProperties = value;                
			}
		}
		
		public bool UseStoredAnnotations
		{
			get
			{
				return dialogExportImage.UseStoredAnnotations;
			}
			set
			{
				dialogExportImage.UseStoredAnnotations = value;                
			}
		}

		public bool ViewsAvailable

		{

			get

			{

				return dialogExportImage.ViewsAvailable;

			}

			set

			{

				dialogExportImage.ViewsAvailable = value;

			}

		}

		/// <summary>
		/// Maps the dialog result to a bool: only DialogResult.OK gives true, so Cancel, closing
		/// the window or any other result all give false.
		/// </summary>
		public bool ShowASCIIDialog()
		{
            return dialogExportImage.ShowASCIIDialog() == DialogResult.OK;
		}

		public bool ShowDicomDialog()
		{
            return dialogExportImage.ShowDicomDialog() == DialogResult.OK;
		}

		public bool ShowJpegDialog()
		{
            return dialogExportImage.ShowJpegDialog() == DialogResult.OK;
		}

		/// <summary>
		/// Same OK-only rule as the other Show methods, for the TIFF export page.
		/// </summary>
		public bool ShowTiffDialog()
		{
			
			return dialogExportImage.ShowTiffDialog() == DialogResult.OK;
		}

		#endregion
	}
}
