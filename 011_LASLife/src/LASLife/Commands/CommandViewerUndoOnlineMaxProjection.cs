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
		/// Deletes the current input element only when it is a top-level image, then restores the
		/// previous input. The restore runs even if deletion threw.
		/// </summary>
		protected override bool DoCommand()
		{
			int InputElementID	 =  (int)m_ViewerSubject.InputElementID.Get();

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

			// Previous is reset to 0, so a second undo has nothing to restore.
			m_ViewerSubject.InputElementID.Set(     (int)m_ViewerSubject.PreviousInputElementID.Get() );
			m_ViewerSubject.PreviousInputElementID.Set( 0);

			SubjectManager.Update();
			return true;
		}
	}
}
