/*
 * Exports each selected element as a JPEG into a chosen output folder. It works like the DICOM
 * export, but it also passes the dialog's quality setting to each filter and attaches the filter
 * plugins when view export is chosen. Image-dependent options are derived only for a single
 * selected image. Each object gets its own JpegExportFilter, which is disposed after saving.
 * Failures end the loop and are traced and reported with a resource message plus the exception's
 * details.
 */
using System;
using System.Collections;

using TaldeVel;

using LASLife.Forms;
using ImageConversion;
using System.Windows.Forms;
using SoftwarePatterns;
using ResLibrary;
using VelmeTro.GUI;
using LASLife.GUI;
using LASLife;

namespace GUISubject.Commands
{
	/// <summary>
	/// Summary description for CommandExportJpeg.
	/// </summary>
	internal class CommandExportJpeg : CommandExport
	{
		protected override bool DoCommand()
		{
			try
			{
				ArrayList SelectedObjects = GetSelectedElements();
	
				if ( SelectedObjects.Count > 0 )
				{
					DMObject obj = null;
					if ( SelectedObjects.Count == 1 )
					{
						// Only a single selection is inspected; with more objects obj stays null
						// and the defaults apply.
						obj = (DMObject)SelectedObjects[0];
					}

					bool allowRGB = true;
					bool allowOverlays = true;
			
					if ( ( obj is DMImage ) && ( SelectedObjects.Count == 1 ) )
					{
						DMImageDescription iDescr = ( (DMImage)obj ).GetImageDescription();
						allowRGB = ! ( iDescr.IsRGBImage() );
						// Annotations are allowed only when the first dimension's unit string
						// equals "m".
						allowOverlays = iDescr.GetDimDescription(0).Unit.CompareTo("m") == 0;
					}

					DialogExportImage SettingsDialog = new DialogExportImage();
					SettingsDialog.DirectoriesUsedEnabled = ! ( obj is DMImage );
					SettingsDialog.UseRGBProperties = allowRGB;
					SettingsDialog.AnotationsAllowed = allowOverlays;
					// The views option is shown only if filter plugins exist; they are attached to
					// a filter only when the user chooses ExportViews.
					SettingsDialog.ViewsAvailable = ( FilterPlugins.Count > 0 );
					
					DialogResult dr = SettingsDialog.ShowJpegDialog();
				
					if (dr == DialogResult.OK)
					{
						try
						{
							MainFrame.Instance.Cursor = Cursors.WaitCursor;
							string DestDirectory = SettingsDialog.OutputFolder;
							foreach ( DMObject selectedObject in SelectedObjects )
							{
								using ( JpegExportFilter JPEGFilter = new JpegExportFilter( DestDirectory, "", SettingsDialog.Quality ) )
								{
									if ( SettingsDialog.ExportViews )
									{
										JPEGFilter.FilterPlugins = FilterPlugins;
									}
									JPEGFilter.UseOverlay = SettingsDialog.UseOverlays;
									// With more than one object, directories are forced on
									// regardless of the dialog.
									JPEGFilter.UseDirectories = ( SettingsDialog.UseDirectories || ( SelectedObjects.Count > 1 ));
									JPEGFilter.ImageSource = selectedObject;
									JPEGFilter.MarkerEntries = SettingsDialog.Annotations;
									JPEGFilter.UseStoredAnnotations = SettingsDialog.UseStoredAnnotations;
									JPEGFilter.Save(GUISubjectNode.Instance.Progress);
								}
							}
						}
						finally
						{
							// Resets the cursor even when a save throws, before the outer handler
							// reports it.
							MainFrame.Instance.Cursor = Cursors.Default;
						}
					}
				}
				else
				{
					RALVONOMessageBox.Show( ResObj.Instance.GetString( "ID_Export_Source_Information" ), ResObj.Instance.GetString( "ID_Export_File_Error_Title" ), MessageBoxButtons.OK, MessageBoxIcon.Asterisk );
				}
			}
			catch( Exception OriginalException )
			{
				DebugTracer Tracer = new DebugTracer();
				Tracer.Write( OriginalException );
				Tracer.Trace();

				// The error text is the resource string followed by the exception message on a new
				// line.
				RALVONOMessageBox.Show( ResObj.Instance.GetString( "ID_Export_File_Error" ) + "\r\nDetails: " + OriginalException.Message, ResObj.Instance.GetString( "ID_Export_File_Error_Title" ), MessageBoxButtons.OK, MessageBoxIcon.Asterisk );
			}

			// Always returns true, including when the dialog was cancelled or the export failed.
			return true;
		}
	}
}
