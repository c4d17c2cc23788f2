/*
 * Exports each selected element to DICOM files in a chosen output folder. Settings that depend on
 * the source are derived only when exactly one image is selected; otherwise the defaults of true
 * are kept. After the DICOM dialog returns OK, one DICOMExportFilter is created, configured, saved
 * and disposed per object under a wait cursor. Any exception stops the remaining exports and is
 * traced and shown with its raw message.
 */
using System;
using System.Collections;

using TaldeVel;

using LASLife.Forms;
using System.Windows.Forms;
using ImageConversion;
using SoftwarePatterns;
using ResLibrary;
using VelmeTro.GUI;
using LASLife.GUI;
using LASLife;

namespace GUISubject.Commands
{
	/// <summary>
	/// Summary description for CommandExportDICOM.
	/// </summary>
	internal class CommandExportDICOM : CommandExport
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
						// With several objects obj stays null, so the image checks below are
						// skipped and the directory option remains enabled.
						obj = (DMObject)SelectedObjects[0];
					}
				
					bool allowRGB = true;
					bool allowOverlays = true;
			
					if ( ( obj is DMImage ) && ( SelectedObjects.Count == 1 ) )
					{
						DMImageDescription iDescr = ( (DMImage)obj ).GetImageDescription();
						// RGB properties are offered only for images that are not already RGB.
						allowRGB = ! ( iDescr.IsRGBImage() );
						allowOverlays = iDescr.GetDimDescription(0).Unit.CompareTo("m") == 0;
					}

					DialogExportImage SettingsDialog = new DialogExportImage();
					SettingsDialog.DirectoriesUsedEnabled = ! ( obj is DMImage );
					SettingsDialog.AnotationsAllowed = allowOverlays;
					SettingsDialog.UseRGBProperties = allowRGB;
					
					DialogResult dr = SettingsDialog.ShowDicomDialog();
				
					if (dr == DialogResult.OK)
					{
						try
						{
                            MainFrame.Instance.Cursor = Cursors.WaitCursor;
							string DestDirectory = SettingsDialog.OutputFolder;
							foreach ( DMObject selectedObject in SelectedObjects )
							{
								// A fresh filter per object keeps one object's settings and
								// resources from carrying over to the next.
								using ( DICOMExportFilter DICOMFilter = new DICOMExportFilter( DestDirectory, "" ) )
								{
									DICOMFilter.UseOverlay = SettingsDialog.UseOverlays;
									// Several objects always export into directories, whatever the
									// dialog choice.
									DICOMFilter.UseDirectories = ( SettingsDialog.UseDirectories || ( SelectedObjects.Count > 1 ));
									DICOMFilter.ImageSource = selectedObject;
									DICOMFilter.RAWImage = SettingsDialog.RAWImage;
									DICOMFilter.MarkerEntries = SettingsDialog.Annotations;
									DICOMFilter.UseStoredAnnotations = SettingsDialog.UseStoredAnnotations;
									DICOMFilter.Save(GUISubjectNode.Instance.Progress);
								}
						
							}
						}
						finally
						{
							// The cursor is restored before the outer catch shows any error.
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
				// Failures here are traced and reported to the user.
				DebugTracer Tracer = new DebugTracer();
				Tracer.Write( OriginalException );
				Tracer.Trace();
				RALVONOMessageBox.Show( OriginalException.Message, ResObj.Instance.GetString( "ID_Export_File_Error_Title" ), MessageBoxButtons.OK, MessageBoxIcon.Error );
			}

			// Returns true on success, cancel, empty selection and failure alike.
			return true;
		}
	}
}
