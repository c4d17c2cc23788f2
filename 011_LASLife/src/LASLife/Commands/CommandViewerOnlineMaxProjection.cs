/*
 * Switches the viewer's input element to the image that the hardware server state currently
 * reports as the online projection. It does this only when the viewer's current image ID is
 * positive and resolves to a DMImage in the data manager. The old input element ID is stored as
 * the previous one before the switch, and SubjectManager.Update is called afterwards to pass the
 * change on. DoCommand returns true only when the switch happened; any exception is traced and the
 * command returns false.
 */
using System;

using LASLife.Viewer;
using static LASLife.Viewer.ViewerControl;

using TaldeVel;
using HWServerConnection;
using SoftwarePatterns;
using ImageProcessing;
using GUISubject;



namespace LASLife.Commands
{
	/// <summary>
	/// Switches the viewer to the online max projection image.
	/// </summary>
	public class CommandViewerOnlineMaxProjection : Command
	{
		#region Fields
		private LASLife.Viewer.ViewerControl.SubjectNode m_ViewerSubject;
		
		#endregion
		#region Constructor

		//---------------------------------------------------------
		// constructor
		//---------------------------------------------------------
		public CommandViewerOnlineMaxProjection( LASLife.Viewer.ViewerControl.SubjectNode ViewerControlSubject )
		{
            m_ViewerSubject = ViewerControlSubject;
		}
		#endregion


		#region Overridden Methods
		//---------------------------------------------------------
		// DoCommand
		//---------------------------------------------------------
		protected override bool DoCommand()
		{
            int nDCInputImageID = (int)m_ViewerSubject.CurrentImageID.Get();

			if( nDCInputImageID > 0 )
			{
				
				try	
				{
					DMObject dmObject = DataManager.Instance.Factory.GetElement( nDCInputImageID );

					if( dmObject != null && dmObject is DMImage )
					{
                        // get the max projection image
                        uint nDCMaxProjectionImageID = 0;
                        nDCMaxProjectionImageID = (uint)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanUpdate.CurrentOnlineProjectionDCImageID.Get();
                        // The direct cast throws InvalidCastException if the element is not a
                        // DMImage, and the catch below turns that into a false result.
                        DMImage dmMaxProjection = (DMImage)DataManager.Instance.Factory.GetElement((int)nDCMaxProjectionImageID);

                        if (dmMaxProjection != null)
                        {
                            // The current input is saved before it is overwritten, so
                            // PreviousInputElementID holds the element shown before the switch;
                            // swapping these two Set calls would store the new ID as the previous
                            // one.
                            m_ViewerSubject.PreviousInputElementID.Set((int)m_ViewerSubject.InputElementID.Get());
                            m_ViewerSubject.InputElementID.Set(dmMaxProjection.GetElementID());
                            SubjectManager.Update();
                            return true;
                        }

					}
				}
					
				catch ( System.Exception e )
				{
					DebugTracer debuginfo = new DebugTracer();
					debuginfo.Write(e);
					debuginfo.Trace();
				}
			}
			return false;

		}
		#endregion
	}
}
