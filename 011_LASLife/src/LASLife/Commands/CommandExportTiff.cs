/*
 * Exports each selected element as a TIFF into a chosen output folder. When exactly one image is
 * selected, its RGB state and first-dimension unit decide which dialog options are offered;
 * otherwise all are allowed. After the TIFF dialog returns OK, a TiffExportFilter is built per
 * object with raw-image, LUT, overlay, annotation and optional view settings, then saved with the
 * shared progress reporter and disposed. Any exception aborts the remaining objects and is traced
 * and reported.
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
	/// Summary description for CommandExportTiff.
	/// </summary>
	internal class CommandExportTiff : CommandExport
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
						// Left null for multi-selections, which skips the image checks below and
						// enables the directory option.
						obj = (DMObject)SelectedObjects[0];
					}

					bool allowRGB = true;
					bool allowOverlays = true;
			
					if ( ( obj is DMImage ) && ( SelectedObjects.Count == 1 ) )
					{
						DMImageDescription iDescr = ( (DMImage)obj ).GetImageDescription();
						allowRGB = ! ( iDescr.IsRGBImage() );
						// Overlays and annotations stay allowed only when that unit string is
						// exactly "m".
						allowOverlays = iDescr.GetDimDescription(0).Unit.CompareTo("m") == 0;
					}

					DialogExportImage SettingsDialog = new DialogExportImage();
					SettingsDialog.DirectoriesUsedEnabled = ! ( obj is DMImage );
					SettingsDialog.AnotationsAllowed = allowOverlays;
					SettingsDialog.UseRGBProperties = allowRGB;
					// Filter plugins can be offered only if some are present; they are attached
					// below only when ExportViews is chosen.
					SettingsDialog.ViewsAvailable = ( FilterPlugins.Count > 0 );
					
					DialogResult dr = SettingsDialog.ShowTiffDialog();
				
					if (dr == DialogResult.OK)
					{
						try
						{
							foreach ( DMObject selectedObject in SelectedObjects )
							{
								// The wait cursor is set again for each object; a single finally
								// block resets it once after the loop.
								MainFrame.Instance.Cursor = Cursors.WaitCursor;

								string DestDirectory = SettingsDialog.OutputFolder;
								using ( TiffExportFilter TIFFFilter = new TiffExportFilter( DestDirectory, "" ) )
								{
									if ( SettingsDialog.ExportViews )
									{
										TIFFFilter.FilterPlugins = FilterPlugins;
									}
									TIFFFilter.UseOverlay = SettingsDialog.UseOverlays;
									// Exporting more than one object forces directory output even
									// if the dialog option is off.
									TIFFFilter.UseDirectories = ( SettingsDialog.UseDirectories || ( SelectedObjects.Count > 1 ));
									TIFFFilter.ImageSource = selectedObject;
									TIFFFilter.RAWImage = SettingsDialog.RAWImage;
									// The LUT export choice is passed only to the TIFF filter
									// among these exporters.
									TIFFFilter.ExportLUT = SettingsDialog.ExportLUT;
									TIFFFilter.MarkerEntries = SettingsDialog.Annotations;
									TIFFFilter.UseStoredAnnotations = SettingsDialog.UseStoredAnnotations;
									TIFFFilter.Save(GUISubjectNode.Instance.Progress);
								}
							}
						}
						finally
						{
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

				// Shows the resource message plus the exception details; objects after the failing
				// one are not exported.
				RALVONOMessageBox.Show( ResObj.Instance.GetString( "ID_Export_File_Error" ) + "\r\nDetails: " + OriginalException.Message, ResObj.Instance.GetString( "ID_Export_File_Error_Title" ), MessageBoxButtons.OK, MessageBoxIcon.Asterisk );
			}

			// Returns true on every path, so callers cannot tell success from cancel or failure.
			return true;
		}
	}
}
