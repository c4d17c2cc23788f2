using System;

using TaldeVel;
using CommonDataStructures;
using CommonDataStructures.MessageNotification;

using GUISubject.Interfaces;
using ImageConversion;
using ResLibrary;
using SoftwarePatterns;
using LASLife;

namespace GUISubject.Commands
{
	/// <summary>
	/// Exports the highlighted element as a QuickTime movie, as CommandExportAvi exports it as an
	/// AVI: the settings come from the QuickTime export dialog, messages go to the notificator and
	/// the wait cursor to the cursor changer.
	/// </summary>
	internal class CommandExportQuickTime : CommandExport
	{
		#region Fields

		private IMessageNotificator m_Notificator;
		private ICursorChanger m_CursorChanger;
		private IDialogExportQuickTimeOpener m_DialogOpener;

		#endregion Fields

		/// <summary>
		/// The views to export are the viewer's filter plugins, which CommandExport has taken from
		/// the viewer's subject node.
		/// </summary>
		public CommandExportQuickTime(IMessageNotificator Notificator, ICursorChanger CursorChanger, IViewer Viewer, IDialogExportQuickTimeOpener DialogOpener)
		{
			m_Notificator = Notificator;
			m_CursorChanger = CursorChanger;
			m_DialogOpener = DialogOpener;
		}

		/// <summary>
		/// Queues the command and returns the entry in which the export reports its progress.
		/// </summary>
		new public ISubjectEntryReadOnly PostDo()
		{
			base.PostDo();
			return GUISubjectNode.Instance.Progress;
		}

		/// <summary>
		/// Exports only the highlighted element; an ID of 0 means nothing is highlighted and just
		/// shows a hint.
		/// </summary>
		protected override bool DoCommand()
		{
			int highlightedID = (int)ExpTreeSubjectNode.Instance.HighlightedElementID.Get();
			if (highlightedID == 0)
			{
				m_Notificator.ShowMessage(ResObj.Instance.GetString("ID_Export_Image_Info"), ResObj.Instance.GetString("ID_Export_File_Error_Title"), MessageConfirmationAction.Ok, MessageIcon.Information);
				return true;
			}

			DMObject obj = null;
			try
			{
				obj = DataManager.Instance.Factory.GetElement(highlightedID);
			}
			catch (DMException ex)
			{
				DebugTracer dt = new DebugTracer();
				dt.Write(ex);
				dt.Trace();
			}
			if (obj == null)
			{
				m_Notificator.ShowMessage(ResObj.Instance.GetString("ID_Export_File_Open_Error"), ResObj.Instance.GetString("ID_Export_File_Error_Title"), MessageConfirmationAction.Ok, MessageIcon.Stop);
				return true;
			}

			bool allowOverlays = true;
			if (obj is DMImage)
			{
				DMImageDescription iDescr = ((DMImage)obj).GetImageDescription();
				allowOverlays = iDescr.GetDimDescription(0).Unit.CompareTo("m") == 0;
			}
			DCNode node = ExperimentManager.Instance.GetNode(highlightedID);
			// Elements larger than 1,000,000,000 bytes are refused before the dialog opens.
			if (node.MemorySize > 1000000000UL)
			{
				m_Notificator.ShowMessage(ResObj.Instance.GetString("ID_Export_File_Too_Large"), ResObj.Instance.GetString("ID_Export_File_Error_Title"), MessageConfirmationAction.Ok);
				return false;
			}
			m_DialogOpener.ElementName = obj.Name;
			m_DialogOpener.HideOverlays = !(obj is DMImage);
			m_DialogOpener.AnotationsAllowed = allowOverlays;
			m_DialogOpener.ViewsAvailable = (FilterPlugins.Count > 0);

			if (m_DialogOpener.ShowDialog())
			{
				using (QuickTimeExportFilter QtFilter = new QuickTimeExportFilter(m_DialogOpener.FileName))
				{
					if (m_DialogOpener.ExportViews)
					{
						QtFilter.FilterPlugins = FilterPlugins;
					}
					QtFilter.MarkerEntries = m_DialogOpener.Annotations;
					QtFilter.ImageSource = obj;
					QtFilter.UseStoredAnnotations = m_DialogOpener.UseStoredAnnotations;
					try
					{
						// Non-image elements are always saved with overlays.
						bool bOverlays = m_DialogOpener.UseOverlays || !(obj is DMImage);
						m_CursorChanger.ShowWaitCursor();
						QtFilter.Save(bOverlays, m_DialogOpener.UseCompression, m_DialogOpener.FrameRate, GUISubjectNode.Instance.Progress);
					}
					catch (Exception ex)
					{
						DebugTracer dt = new DebugTracer();
						dt.Write(ex);
						dt.Trace();
						m_Notificator.ShowMessage(ResObj.Instance.GetString("ID_Export_File_Open_Error"), ResObj.Instance.GetString("ID_Export_File_Error_Title"), MessageConfirmationAction.Ok, MessageIcon.Stop);
					}
					finally
					{
						m_CursorChanger.ShowDefaultCursor();
					}
				}
			}
			obj.Dispose();
			return true;
		}
	}
}
