/*
 * Keeps the FCS image description string in the hardware server state in step with the image
 * currently selected in the viewer. The constructor creates a validator, subscribes to its update
 * event and registers the viewer's current-image entry. When an update changes that entry, the
 * name of the selected data-manager element is written, or an empty string if that element is not
 * an image. Dispose detaches and releases the validator, and exceptions in the handler are passed
 * to a debug tracer instead of propagating.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Windows.Forms;
using TaldeVel;
using SoftwarePatterns;
using LASLife.Viewer;
using HWServerConnection;

namespace LASLife.NewFCSWizard
{
	//====================================================
	public class  FCS_Logic : IDisposable
	{
        IValidator m_ROIValidator = null;

        List<string> m_fcsProperties = null;


        public FCS_Logic()
        {
            m_ROIValidator = SoftwarePatterns.SubjectManager.CreateValidator("FRET_AB_Logic_ROIValidator");
            m_ROIValidator.UpdateEvent += new ObserverUpdateHandler(OnUpdateROIValidator);
            m_ROIValidator.Register(((ViewerControl.SubjectNode)ViewerControlMultiple.SubjectNode.Instance).CurrentImageID);
            
            m_fcsProperties = new List<string>();
            m_fcsProperties.Add("bUseChaserUVShutter");
        }

        public void Dispose()
		{
            // The handler is detached before disposal so the validator raises no further updates
            // into this object.
            m_ROIValidator.UpdateEvent -= OnUpdateROIValidator;
            m_ROIValidator.Dispose();
            m_ROIValidator = null;
		}


        private void OnUpdateROIValidator(object sender, EventArgs e)
        {
            try
            {   
                // Updates for other registered entries are ignored; only a change of the current
                // image ID triggers a write.
                if(m_ROIValidator.HasEntryChanged(((ViewerControl.SubjectNode)ViewerControlMultiple.SubjectNode.Instance).CurrentImageID))
                {
                    DMObject selectedObj = GUISubject.DataManager.GetElement( ((ViewerControl.SubjectNode)ViewerControlMultiple.SubjectNode.Instance).CurrentImageID.Value);
                    // An "is" test is false for null, so a missing element also clears the
                    // description.
                    if(selectedObj is DMImage)
                    {
                        DMImage tmpImage = (selectedObj as DMImage);
                        ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.ImageDescString.Value = tmpImage.Name;
                    }
                    else
                    {
                        ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.ImageDescString.Value = "";
                    }
                }



            }
            catch(Exception Ex)
            {
                DebugTracer tempTracer = new DebugTracer();
				tempTracer.Write( Ex);
				
                tempTracer.Trace();
            }
        }



	}
}
