using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using GUISubject;
using VelmeTro.GUI;
using TaldeVel;
using Quantification;
using SoftwarePatterns;
using LASLife.Viewer;
using LASLife.Viewer.Decorator;

namespace LASLife.Modules
{
    /// <summary>
    /// Displays the motion vector field on the current image frame
    /// </summary>
	public class ModuleQuantifyMotionFieldViewer : LMSControlPanel
	{
		protected IObserver m_Observer;
		protected ViewerPartitionZoom m_Partition;
		protected ViewerDisplayImage m_ImageDisplay;
		protected ImageProcessing.FrameFilter m_FrameFilter;
		protected DecoratorMotion m_MotionDecorator;
		protected DecoratorSnapshot m_SnapshotDecorator;

		protected IQuantificationResults m_MotionResults;
		protected ResultObject m_MotionVectorFieldResult;

        /// <summary>
        /// Initializes a new instance of the <see cref="T:ModuleQuantifyMotionFieldViewer"/> class.
        /// </summary>
        public ModuleQuantifyMotionFieldViewer()
		{
			m_ImageDisplay = new ViewerDisplayImage(EDisplayFlags.epGrayscale);
			// The grayscale display is given the "Gray" LUT from the shared repository rather than
			// its own mapping.
			m_ImageDisplay.ExternalLUT = CommonDataStructures.LUTs.LUTRepository.Instance.GetLUT("Gray");

			m_MotionDecorator = new DecoratorMotion(m_ImageDisplay);

			m_SnapshotDecorator = new DecoratorSnapshot(m_ImageDisplay,
                                                        "Snapshot");

			// Each decorator is linked to its own event set so that it receives only those viewer
			// events.
			m_ImageDisplay.EventProxy.RegisterDecoratorWithEventSet(m_MotionDecorator, EDecoratorEventSet.ePainting);
            m_ImageDisplay.EventProxy.RegisterDecoratorWithEventSet(m_SnapshotDecorator, EDecoratorEventSet.ePainting);

			m_Partition = new ViewerPartitionZoom(1, m_ImageDisplay, new ViewerButtonsZoom.SubjectNode());
			m_Partition.Margin = 30;


			m_FrameFilter = new ImageProcessing.FrameFilter();

			// The results must be assigned before CreateObserver, which registers
			// m_MotionResults.SubjectEntry.
			m_MotionResults = QuanificationLogic.Instance.MotionVectorFieldResults;

			CreateObserver();
			
			base.LinkHelp("DLG_quantify_motion_vector_field.html");

			Controls.Add(m_Partition);

			UpdateDisplay();
			// This runs after CreateObserver because it registers the chosen result's entry with
			// m_Observer.
			UpdateMotionVectorFieldResult();
		}


        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="T:System.Windows.Forms.Control"></see> and its child controls and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (this.m_Observer != null)
            {
                this.m_Observer.Dispose();
            }
            base.Dispose (disposing);
        }

        /// <summary>
        /// Creates the observer.
        /// </summary>
		private void CreateObserver()
		{
            this.m_Observer = SubjectManager.CreateObserver("ModuleQuantifyMotionFieldViewer");
            this.m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
			
			this.m_Observer.Register(QuanificationLogic.Instance.QuantifyEntries.CurrentQuantifyTool);
            this.m_Observer.Register(ViewerControlMultiple.SubjectNode.Instance.CurrentImageID);
			this.m_Observer.Register(ViewerControlMultiple.SubjectNode.Instance.CurrentImageFrameIndex);
			this.m_Observer.Register(m_MotionResults.SubjectEntry);
			this.m_Observer.Update();
		}

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.Resize"></see> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"></see> that contains the event data.</param>
		protected override void OnResize(System.EventArgs e)
		{
			base.OnResize(e);
			SetControlsSize();
		}

        /// <summary>
        /// Update the image for which the vector field should be displayed.
        /// </summary>
        private void UpdateMotionVectorFieldResult()
        {
            if( m_MotionVectorFieldResult != null)
            {
                // The previous result's entry is unregistered first so that a replaced result no
                // longer triggers updates.
                m_Observer.UnRegister(m_MotionVectorFieldResult.SubjectEntry);
            }

            m_MotionVectorFieldResult = null;

            // An empty filter selects every result; the first one whose object is a DMImage is
            // used.
            ArrayList kv = m_MotionResults.Select(new Hashtable(), "");

            foreach(ResultObject tmpResultObj in kv)
            {
                if( tmpResultObj.Object is DMImage)
                {
                    // this should be a motion map...
                    m_MotionVectorFieldResult = tmpResultObj;
                    break;
                }
            }
            
            // When no DMImage result exists, no entry is registered and the decorator keeps the
            // motion image it already had.
            if(m_MotionVectorFieldResult != null)
            {
                m_Observer.Register(m_MotionVectorFieldResult.SubjectEntry);
            }
            UpdateMotionImage();

        }

        /// <summary>
        /// Sets the controls size.
        /// </summary>
		private void SetControlsSize()
		{
			m_Partition.Location = new System.Drawing.Point(10, 35);
			m_Partition.Size = new System.Drawing.Size(this.Width-20, this.Height-45);
		}

        /// <summary>
        /// Called when on update observer update.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">Event data.</param>
		protected void OnUpdateObserver(object sender, EventArgs e)
        {
            if( m_Observer.HasEntryChanged(ViewerControlMultiple.SubjectNode.Instance.CurrentImageID))
            {
                // The frame source changes only when the image ID changes.
                m_FrameFilter.InputImage = GUISubject.DataManager.RetrieveImage((int)ViewerControlMultiple.SubjectNode.Instance.CurrentImageID.Get());
                UpdateMotionImage();
            }
            else if( m_Observer.HasEntryChanged(ViewerControlMultiple.SubjectNode.Instance.CurrentImageFrameIndex))
            {
                UpdateMotionImage();
            }

            // Test if result has changed; update display if so...
            if(m_Observer.HasEntryChanged(m_MotionResults.SubjectEntry))
            {
                UpdateMotionVectorFieldResult();
            }
			
            // This is checked after the results refresh above, so a newly chosen result is tested
            // against the observer.
            if( m_MotionVectorFieldResult != null)
            {
                if(m_Observer.HasEntryChanged(m_MotionVectorFieldResult.SubjectEntry))
                {
                    UpdateMotionImage();
                }
			}
        }

        /// <summary>
        /// Updates the motion image.
        /// </summary>
		private void UpdateMotionImage()
		{
			long frameNumber = (int) ViewerControlMultiple.SubjectNode.Instance.CurrentImageFrameIndex.Get();

			// The last frame, index count-1, is never shown, and nothing is drawn when the frame
			// index is out of range.
			if( frameNumber < m_FrameFilter.GetFrameCount()-1)
            {
				IImage frame = m_FrameFilter.GetFrame(frameNumber);
				m_ImageDisplay.InputImage = frame;

				if( m_MotionVectorFieldResult != null )
				{
					// The as cast leaves MotionImage null if the result object is not a DMImage.
					m_MotionDecorator.MotionImage = m_MotionVectorFieldResult.Object as DMImage;
				}
				m_ImageDisplay.Invalidate();
				m_ImageDisplay.Update();
			}
		}

        /// <summary>
        /// Updates the display.
        /// </summary>
        private void UpdateDisplay()
        {
            EQuantifyQuantifyToolType currentQuantifyTool = (EQuantifyQuantifyToolType)QuanificationLogic.Instance.QuantifyEntries.CurrentQuantifyTool.Get();

            SetControlsSize();

            this.Refresh();
        }
    }
}
