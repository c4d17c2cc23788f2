using System;
using TaldeVel;
using LASLife.Viewer;
using SoftwarePatterns;
using GUISubject;

namespace LASLife.Commands
{
	/// <summary>
	/// Summary description for CommandViewerUndoOnlineMaxProjection.
	/// </summary>
	public class CommandViewerUndoOnlineMaxProjection : Command
	{
		private ViewerControl.SubjectNode m_ViewerSubject	= null;

		public CommandViewerUndoOnlineMaxProjection(ViewerControl.SubjectNode ViewerControlSubject)
		{
			m_ViewerSubject	 = ViewerControlSubject;
		}

		/// <summary>
		/// Restores the previous input, then deletes the element shown before only when it is a
		/// top-level image, so the viewer never shows a deleted image.
		/// </summary>
		protected override bool DoCommand()
		{
			int InputElementID	 =  (int)m_ViewerSubject.InputElementID.Get();

			// Previous is reset to 0, so a second undo has nothing to restore.
			m_ViewerSubject.InputElementID.Set(     (int)m_ViewerSubject.PreviousInputElementID.Get() );
			m_ViewerSubject.PreviousInputElementID.Set( 0);

			SubjectManager.Update();

			if (InputElementID > 0)
			{
				try
				{
					DMObject Element = DataManager.Instance.Factory.GetElement(InputElementID);

					if (Element != null &&
						Element.GetParentElement() == null &&
						Element is DMImage)
					{
						Element.Delete();
					}
				}
				catch (Exception e)
				{
					DebugTracer Trace = new DebugTracer();
					Trace.Write(e);
					Trace.Trace();
				}
			}

			return true;
		}
	}
}
