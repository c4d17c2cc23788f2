/*
 * Serves as the abstract base for process controls that show a two-pane viewer above their
 * settings module. All Initialize overloads funnel into the six-argument override. That override
 * records the live-preview flag, calls the base initializer with the Batchable value, and resets
 * the shared ROI set and ROI mode. It then creates the ViewerControlDouble and lays it out.
 * Preview asks the derived class for a temporary result image, shows it in the right display, and
 * replaces the previously held temporary image. Setting Operational also enables or disables the
 * viewer's preview.
 */
using System.Windows.Forms;
using VelmeTro.GUI;

using SoftwarePatterns;
using TaldeVel;

namespace LASLife
{
	namespace Process
	{
		public abstract class ProcessControlWithViewer : ProcessControl
		{
			protected Viewer.ViewerControlDouble m_Viewer = null;
			private bool m_bWithLivePreview;
			private Viewer.EAvailableButtons m_eAvailableButtons;
			/// <summary>
			/// This value is read only during Initialize, so it must be set before Initialize is
			/// called to have any effect.
			/// </summary>
			private bool m_batchable = false;

			#region Construction and destruction
			public bool Batchable{
				get {return m_batchable;}
				set {m_batchable = value;}
			}


			public ProcessControlWithViewer(): base()
			{ }

			protected override void Dispose( bool disposing )
			{
				// call base class
				base.Dispose(disposing);
				if (m_Viewer != null)
				{
					m_Viewer.Dispose();
				}
			}

			/// <summary>
			/// This overload fixes live preview to false.
			/// </summary>
			protected override void Initialize(string toolNameResourceID, SubjectNode	processControlSubject, LMSControlPanel module, bool bWithPreviewButton, bool bAllowCancellation)
			{
				Initialize(toolNameResourceID, processControlSubject, module, bWithPreviewButton, bAllowCancellation, false);
			}

			protected virtual void Initialize(string toolNameResourceID, SubjectNode processControlSubject, LMSControlPanel module, bool bWithPreviewButton, bool bAllowCancellation, bool bLivePreview, Viewer.EAvailableButtons eViewerButtons)
			{
				// The viewer buttons are stored first because the six-argument overload reads
				// m_eAvailableButtons when it creates the viewer. Callers using the shorter
				// overloads get whatever value the field already holds.
				m_eAvailableButtons = eViewerButtons;
				Initialize(toolNameResourceID, processControlSubject, module, bWithPreviewButton, bAllowCancellation, bLivePreview);
			}
			
			protected override void Initialize(string toolNameResourceID, SubjectNode	processControlSubject, LMSControlPanel module, bool bWithPreviewButton, bool bAllowCancellation, bool bLivePreview)
			{
				m_bWithLivePreview = bLivePreview;
				
				base.Initialize(toolNameResourceID, processControlSubject, module, bWithPreviewButton, bAllowCancellation, m_batchable);

                // Clears the current ROI set ID to 0 before the new viewer is created.
                Viewer.ViewerControlDouble.SubjectNode.Instance.CurrentROISetID.Set(0UL);
				// reset region mode to null
				Viewer.ViewerControlDouble.SubjectNode.Instance.RoiButtons.CurrentRoiAction.Set(Viewer.Decorator.EViewerROIMode.eNone);

				Viewer.EProcessViewerFlags flags = Viewer.EProcessViewerFlags.None;

				if (bLivePreview)
				{
					flags = Viewer.EProcessViewerFlags.eLivePreview;
				}

				// now initialize Viewer control with right flags
				m_Viewer = new Viewer.ViewerControlDouble (flags, m_eAvailableButtons);

				m_Viewer.DisplayMode = EnumDisplayMode.eSingleLeft;

				m_Viewer.Anchor = AnchorStyles.Top;
				this.Controls.Add(m_Viewer);

				// Runs after the viewer has been added, so the viewer is included in the layout.
				RearrangeChildControls();
			}
	

			public override bool Operational
			{
				set
				{
					base.Operational = value;
					// Operational can be set before Initialize creates the viewer; in that case
					// only the base flag changes.
					if (m_Viewer != null)
					{
						m_Viewer.PreviewEnabled = value;
					}
				}
				get { return base.Operational; }
			}			// set & query flag overall operability

			#endregion

			#region ProcessControl Implementation

			protected override void ResetTempResultImage()
			{
				// The right display is cleared only without live preview; with live preview it
				// keeps its input image.
				if (!m_bWithLivePreview)
				{
					// erase preview
					Viewer.ViewerControlDouble.SubjectNode.Instance.RightDisplay.InputImageID.Set(0);		
				}
		        base.ResetTempResultImage();
			}

			protected override void Preview()
			{
				DMImage imgPreview = CreateTempResultImage();

				if (imgPreview != null)
				{
					Viewer.ViewerControlDouble.SubjectNode.Instance.RightDisplay.InputImageID.Set(imgPreview.ElementID);				// render preview
					// Raises the status by one, so the value changes even when the image ID is
					// unchanged; for example 3 becomes 4.
					Viewer.ViewerControlDouble.SubjectNode.Instance.RightDisplay.InputImageStatus.Set(1 + (int)Viewer.ViewerControlDouble.SubjectNode.Instance.RightDisplay.InputImageStatus.Get());			// render preview

					// The old temporary image is deleted only after the new one has been put on
					// display.
					if (m_TempResultImage != null)
					{
						m_TempResultImage.Delete();
					}
					m_TempResultImage = imgPreview;				// temporary result image
                    ProcessControl.m_ProcessControlSubject.ChangeButtons.PreviewEnabled.Set(false);
					SubjectManager.Update();
				}
			}
			#endregion

			#region Arrange controls on panel
			protected override void RearrangeChildControls()
			{
				base.RearrangeChildControls();

				if ((m_Module != null) && (m_Viewer != null))
				{
					m_Viewer.Location = new System.Drawing.Point(8, 4);
					// Keeps an 8 px margin on each side and leaves room for the module below.
					// Example: a 700-high control with a 300-high module gives a viewer 376 high.
					m_Viewer.Size = new System.Drawing.Size(this.Size.Width - 16, this.Size.Height - 24 - m_Module.Size.Height);

				}
			}
			#endregion

		}		// class ProcessControlWithViewer
	}
}
