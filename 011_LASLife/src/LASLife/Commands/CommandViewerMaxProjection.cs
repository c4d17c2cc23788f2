using System;
using System.Windows.Forms;
using TaldeVel;
using ImageProcessing;
using LASLife.Viewer;
using SoftwarePatterns;
using VelmeTro.GUI;
using VelmeTro.General;
using GUISubject;





namespace LASLife.Commands
{
    /// <summary>
	/// Undoes a maximum projection and restores the previous viewer image.
	/// </summary>
	public class CommandViewerUndoMaxProjection : Command
	{
		private ViewerControl.SubjectNode m_ViewerSubject;



		public CommandViewerUndoMaxProjection( ViewerControl.SubjectNode ViewerControlSubject )
		{
			m_ViewerSubject = ViewerControlSubject;
		}



		protected override bool DoCommand()
		{
			int id = m_ViewerSubject.InputElementID.Get();
			// ---  Restore image id  ---
			m_ViewerSubject.InputElementID.Set( m_ViewerSubject.PreviousInputElementID.Get() );
			// The viewer returns to the image and frame saved before the projection before the
			// projection is deleted, so it never shows a deleted image.
			m_ViewerSubject.CurrentImageFrameIndex.Set( m_ViewerSubject.PreviousImageFrameIndex.Get() );
			// A frame index of -1 marks that no projection is pending undo.
			m_ViewerSubject.PreviousImageFrameIndex.Set( -1 );
			SubjectManager.Update();

			// ---  Delete  ---
			// An id of zero or below means there is no projection image to delete, so only the
			// restore runs.
			if ( id > 0 )
			{
				try
				{
					DMObject element = DataManager.Instance.Factory.GetElement( id );
					// Only a top-level image is deleted, so an element that has a parent is left
					// in place.
					if ( element != null && element.GetParentElement () == null && element is DMImage )
					{
						((DMImage)element).Delete();
					}
				}
				catch( Exception e )
				{
					DebugTracer tracer = new DebugTracer();
					tracer.Write( e );
					tracer.Trace();
				}
			}
			return true;
		}
	}


	//***********************************************************************************
	//***********************************************************************************
	//***********************************************************************************
	//***********************************************************************************


    /// <summary>
	/// Computes the maximum projection of the current viewer image.
	/// </summary>
	public class CommandViewerMaxProjection : Command    
	{
		private ViewerControl.SubjectNode m_ViewerSubject;

		public FastMaxProjectionFilter     m_FastMaxProjectionFilter;

		public CommandViewerMaxProjection( ViewerControl.SubjectNode ViewerControlSubject )
		{
			m_ViewerSubject = ViewerControlSubject;
			m_FastMaxProjectionFilter = new FastMaxProjectionFilter();
        }



		protected override bool DoCommand()
		{
			int id = m_ViewerSubject.CurrentImageID.Get();
			if ( id > 0 )
			{
				try
                {
                    DMObject element = DataManager.Instance.Factory.GetElement(id);

                    // The projection runs only on images that pass VerifyImage with 3; anything
                    // else falls through and returns false.
                    if (element != null && element is DMImage && Filter.VerifyImage((IImage)element, 3))
                    {
						// The adapter links the filter to the shared progress display; the
						// instance is not kept here.
						new Process.ProcessFilterProgressAdapter( m_FastMaxProjectionFilter, GUISubject.GUISubjectNode.Instance.Progress );

				  		m_FastMaxProjectionFilter.InputImage = (DMImage) element;
                        m_FastMaxProjectionFilter.GenerateOutputData();


                        DMImage maxImage = (DMImage) m_FastMaxProjectionFilter.OutputImage;

                        // A cancelled run or a missing output leaves the viewer untouched and
                        // reports failure.
                        if ( maxImage != null && ! m_FastMaxProjectionFilter.StopExecution )
						{
							// Save the input id and frame index before replacing the input, so the
							// undo command can restore them.
							m_ViewerSubject.PreviousInputElementID.Set( m_ViewerSubject.InputElementID.Get() );
							m_ViewerSubject.PreviousImageFrameIndex.Set( m_ViewerSubject.CurrentImageFrameIndex.Get() );

                            m_ViewerSubject.InputElementID.Set((int)maxImage.GetElementID());
							SubjectManager.Update();
							return true;
						}
						else
						{
							return false;
						}
					}
				}
				catch( Exception e )
				{
					DebugTracer tracer = new DebugTracer();
					tracer.Write( e );
					tracer.Trace();
				}
			}
			

			return false;
		}
	}

}
