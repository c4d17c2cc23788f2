/*
 * Exports the element highlighted in the experiment tree as an AVI file. DoCommand resolves the
 * highlighted ID to a data object and refuses nodes whose memory size is too large. It then shows
 * DialogExportAvi, set up from the object's type and units, and on OK builds an AviExportFilter
 * from the dialog's choices and saves it with the shared progress reporter. The loaded object is
 * disposed after the export runs, is cancelled or fails.
 */
using System;

using TaldeVel;
using CommonDataStructures;

using System.Windows.Forms;

using LASLife.Forms;
using ImageConversion;
using ResLibrary;
using VelmeTro.GUI;
using LASLife.GUI;
using SoftwarePatterns;
using LASLife;

namespace GUISubject.Commands
{
	/// <summary>
	/// Summary description for CommandExportAvi.
	/// </summary>
	internal class CommandExportAvi : CommandExport
	{
		protected override bool DoCommand()
		{
			ExpTreeSubjectNode etsn = ExpTreeSubjectNode.Instance;

			// An ID of 0 means nothing is highlighted, which leads to the information message at
			// the end.
			int highlightedID = (int)etsn.HighlightedElementID.Get();
			if (highlightedID != 0)
			{
				DMObject obj = null;
				try
				{
					obj = DataManager.Instance.Factory.GetElement(highlightedID);
				}
				catch (DMException ex)
				{
					// A lookup failure is only traced; obj stays null, so the error box in the
					// else branch below is shown instead.
					DebugTracer dt = new DebugTracer();
					dt.Write(ex);
					dt.Trace();
				}

				if( obj != null )
				{
					bool allowOverlays = true;
					if (obj is DMImage)
					{
						DMImageDescription iDescr = ((DMImage)obj).GetImageDescription();
						// Annotations are offered only when the first dimension's unit string is
						// exactly "m"; non-image objects keep the default of true.
						allowOverlays = iDescr.GetDimDescription(0).Unit.CompareTo("m") == 0;
					}
					DCNode node = ExperimentManager.Instance.GetNode(highlightedID);
					// The only path that returns false; for example a MemorySize of 1000000001 is
					// rejected while 1000000000 passes.
					if (node.MemorySize > 1000000000UL)
					{
						RALVONOMessageBox.Show(ResObj.Instance.GetString("ID_Export_File_Too_Large"),
							ResObj.Instance.GetString("ID_Export_File_Error_Title"), MessageBoxButtons.OK);
						return false;
					}
					DialogExportAvi SettingsDialog = new DialogExportAvi();
					SettingsDialog.ElementName = obj.Name;
					SettingsDialog.HideOverlays = !( obj is DMImage );
					SettingsDialog.AnotationsAllowed = allowOverlays;
					// View export can only be offered when at least one filter plugin is present.
					SettingsDialog.ViewsAvailable = ( FilterPlugins.Count > 0 );

					DialogResult dr = SettingsDialog.ShowDialog();

					if (dr == DialogResult.OK)
					{
						using(AviExportFilter AviFilter = new AviExportFilter(SettingsDialog.FileName))
						{
							if ( SettingsDialog.ExportViews )
							{
								AviFilter.FilterPlugins = FilterPlugins;
							}
							AviFilter.MarkerEntries = SettingsDialog.Annotations;
							AviFilter.ImageSource = obj;
							AviFilter.UseStoredAnnotations = SettingsDialog.UseStoredAnnotations;
							try
							{
								// Non-image objects are always exported with overlays, because
								// HideOverlays hid that option from the user.
								bool bOverlays = SettingsDialog.UseOverlays || !(obj is DMImage);
                                MainFrame.Instance.Cursor = Cursors.WaitCursor;
                                AviFilter.Save(bOverlays, SettingsDialog.UseCompression, SettingsDialog.FrameRate, GUISubjectNode.Instance.Progress);
							}
							catch(Exception ex)
							{
								DebugTracer dt = new DebugTracer();
								dt.Write(ex);
								dt.Trace();
								RALVONOMessageBox.Show(ResObj.Instance.GetString( "ID_Export_File_Open_Error" ), ResObj.Instance.GetString( "ID_Export_File_Error_Title" ), MessageBoxButtons.OK, MessageBoxIcon.Error);
							}
                            finally
                            {
                                // Restores the cursor even if Save throws; leaving the using block
                                // then disposes the filter.
                                MainFrame.Instance.Cursor = Cursors.Default;
                            }
							
						}
					}
				}
				else
				{
					RALVONOMessageBox.Show(ResObj.Instance.GetString( "ID_Export_File_Open_Error" ), ResObj.Instance.GetString( "ID_Export_File_Error_Title" ), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				// Runs whether the export succeeded, was cancelled or failed, so the object
				// fetched above is released on those paths.
				if( obj != null )
				{
					obj.Dispose();
				}
			}
			else
			{
				RALVONOMessageBox.Show(ResObj.Instance.GetString( "ID_Export_Image_Info" ), ResObj.Instance.GetString( "ID_Export_File_Error_Title" ), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}

			return true;
		}
	}
}
