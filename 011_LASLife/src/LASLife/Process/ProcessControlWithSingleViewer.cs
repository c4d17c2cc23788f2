using System;
using System.Drawing;
using System.Windows.Forms;

using SoftwarePatterns;
using CommonDataStructures;

using VelmeTro.GUI;

using TaldeVel;

using GUISubject;
using LASLife.Viewer.Decorator;
using GUISubject.SubjectNodes;

using LASLife.Viewer;

using LASAF.Common;
using SingleViewerSubjectNode = LASLife.Viewer.ViewerControlSingle.SubjectNode;

namespace LASLife.Process
{
	//====================================================================================================
	/// <summary>
	/// This class defines a tool control for Life Science. It defines the basic functionalities of each tool.
	/// It contains a Viewer and accentuates the Life Science subject node. It removes the assigned 
	/// Display Image ID of the Viewer subject node and releases the corresponding DMDataContainer if the user
	/// closes the tool window. Additionally, it defines a previewing mechanism: It writes the content of the 
	/// temporary result image and its associates (e.g. transformation matrix and table contents) to the 
	/// Viewer subject node.
	/// </summary>
	public abstract class ProcessControlWithSingleViewer : ProcessControl
	{
		//------------------------------------------------------------------------------------------------
		/// Validator connected to the experiment tree in order to process the situation, 
		/// in which another experiment tree item is selected.
		private IValidator m_ExpTreeValidator;

		/// Viewer contained in the dialog control
		protected ViewerControlSingle m_Viewer;

		/// Viewer subject of this class
		protected SingleViewerSubjectNode m_ViewerSubject;

		protected bool m_bUpdateOnExpTree = true;

		//------------------------------------------------------------------------------------------------
		/// <summary>
		/// Standard constructor
		/// </summary>
		public ProcessControlWithSingleViewer()
		{
			// Create Viewer subject
			m_ViewerSubject = new SingleViewerSubjectNode();

			// Create and initialise the validator connected to the experiment tree
			m_ExpTreeValidator = SubjectManager.CreateValidator("ExpTree");
			// The handler is attached before registering, so the first notification from the
			// selected-element ID is not lost.
			m_ExpTreeValidator.UpdateEvent += new ObserverUpdateHandler(OnUpdateExpTreeValidator);
			m_ExpTreeValidator.Register(ExpTreeSubjectNode.Instance.SelectedElementID);
		}

		//------------------------------------------------------------------------------------------------
		/// <summary>
		/// Disposes resources of the ProcessControl
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			// The base class is disposed first; the viewer, its subject and the validator are
			// released afterwards, each only if it was created.
			base.Dispose(disposing);

			if (m_Viewer != null)
			{
				m_Viewer.Dispose();
			}

			if (m_ViewerSubject != null)
			{
				m_ViewerSubject.Dispose();
			}

			if (m_ExpTreeValidator != null)
			{
				// Detaching the handler before disposal stops selection changes from reaching a
				// disposed viewer subject.
				m_ExpTreeValidator.UpdateEvent -= new ObserverUpdateHandler(OnUpdateExpTreeValidator);
				m_ExpTreeValidator.Dispose();
			}
		}

		//------------------------------------------------------------------------------------------------
		/// <summary>
		/// Initializes the tool dialog
		/// </summary>
		/// <param name="toolNameResourceID">ID of the tool name string to be shown</param>
		/// <param name="processControlSubject">Process control subject for the specific tool architecture</param>
		/// <param name="module">Module to be loaded</param>
		/// <param name="bWithPreviewButton">Flag whether a preview button should be loaded</param>
		/// <param name="bAllowCancellation">Flag whether a cancel button shall be loaded</param>
		protected override void Initialize(string toolNameResourceID, 
			ProcessControl.SubjectNode processControlSubject, LMSControlPanel module, 
			bool bWithPreviewButton, bool bAllowCancellation)
		{
			// Without explicit flags the viewer shows none of its optional parts.
			Initialize(toolNameResourceID, processControlSubject, module, EViewerControlSingleFlags.eNone, bWithPreviewButton, bAllowCancellation);
		}

		//------------------------------------------------------------------------------------------------
		/// <summary>
		/// Initializes the tool dialog
		/// </summary>
		/// <param name="toolNameResourceID">ID of the tool name string to be shown</param>
		/// <param name="processControlSubject">Process control subject for the specific tool architecture</param>
		/// <param name="module">Module to be loaded</param>
		/// <param name="viewerFlags">Flags determining visible parts of the Viewer</param>
		/// <param name="bWithPreviewButton">Flag whether a preview button should be loaded</param>
		/// <param name="bAllowCancellation">Flag whether a cancel button shall be loaded</param>
		protected void Initialize(string toolNameResourceID, 
			ProcessControl.SubjectNode processControlSubject, LMSControlPanel module, 
			EViewerControlSingleFlags viewerFlags, bool bWithPreviewButton, bool bAllowCancellation)
		{
			// By default the viewer input is not taken from the tree selection at start-up; later
			// selection changes still reach it through the validator.
			Initialize(toolNameResourceID, processControlSubject, module, viewerFlags, bWithPreviewButton, bAllowCancellation, false);
		}

		//------------------------------------------------------------------------------------------------
		/// <summary>
		/// Initializes the tool dialog
		/// </summary>
		/// <param name="toolNameResourceID">ID of the tool name string to be shown</param>
		/// <param name="processControlSubject">Process control subject for the specific tool architecture</param>
		/// <param name="module">Module to be loaded</param>
		/// <param name="viewerFlags">Flags determining visible parts of the Viewer</param>
		/// <param name="bWithPreviewButton">Flag whether a preview button should be loaded</param>
		/// <param name="bAllowCancellation">Flag whether a cancel button shall be loaded</param>
		/// <param name="UseExperimentTreeSelection">Flag whether the input image is set from the currently seletced element in the experiment tree</param>
		protected void Initialize(string toolNameResourceID, 
			ProcessControl.SubjectNode processControlSubject, LMSControlPanel module, 
			EViewerControlSingleFlags viewerFlags, bool bWithPreviewButton, bool bAllowCancellation,
			bool UseExperimentTreeSelection)
		{
			// Initialize the dialog with the new contained controls
			base.Initialize(toolNameResourceID, processControlSubject, module, bWithPreviewButton, bAllowCancellation);

			// The base initialisation runs first so the dialog exists before the viewer subject
			// and viewer are configured.
			if (UseExperimentTreeSelection)
			{
				m_ViewerSubject.InputElementID = ExpTreeSubjectNode.Instance.SelectedElementID;
			}

			// Create a new ROI set for the Viewer and set the viewer to normal visualization mode
			m_ViewerSubject.CurrentROISetID.Set((UInt64)0);
			// Starting in normal ROI mode keeps a new panel from opening in an editing action left
			// over from elsewhere.
			m_ViewerSubject.RoiButtons.CurrentRoiAction.Set(EViewerROIMode.eEdit);

			m_Viewer = new ViewerControlSingle(m_ViewerSubject, viewerFlags);
			m_Viewer.Anchor = AnchorStyles.Top;

			// The viewer is added before layout so RearrangeChildControls finds it and sizes it.
			Controls.Add(m_Viewer);

			RearrangeChildControls();
		}

		//------------------------------------------------------------------------------------------------
		/// <summary>
		/// Validator upadte event handler for the validator connected to the experiment tree. 
		/// It writes the input image ID selected in the experiment tree into the Viewer subject node.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnUpdateExpTreeValidator(object sender, EventArgs e)
		{
			try
			{
				// Derived tools clear this flag to keep the viewer on its current input while the
				// tree selection changes.
				if (m_bUpdateOnExpTree)
				{
					// The selected element ID is read as an int; a value outside int range
					// surfaces in the catch below.
					int id = ExpTreeSubjectNode.Instance.SelectedElementID.Get();
					m_ViewerSubject.InputElementID.Set(id);
				}
			}
			catch (Exception ex)
			{
				DebugTracer tracer = new DebugTracer();
				tracer.Write(ex);
				tracer.Trace();
			}

		}


		//------------------------------------------------------------------------------------------------
		/// <summary>
		/// Assigns the content of the temporary result image and its associates to the Viewer subject node.
		/// </summary>
		protected override void Preview()
		{
			DMImage tmpResultImage = CreateTempResultImage();

			// A null result leaves the current preview, the stored temporary image and the preview
			// button as they are.
			if (tmpResultImage != null)
			{
				m_ViewerSubject.Display.InputImageID.Set(tmpResultImage.ElementID);
				// Bumping the status counter signals that the display input changed even when the
				// element ID is reused, so observers redraw the preview.
				m_ViewerSubject.Display.InputImageStatus.Set(1 + m_ViewerSubject.Display.InputImageStatus.Get());
			
				// The previous temporary image is deleted only after the viewer points at the new
				// one, so the display never references a deleted element.
				if (m_TempResultImage != null)
				{
					m_TempResultImage.Delete();
				}

				m_TempResultImage = tmpResultImage;

				// Preview stays disabled until the subject re-enables it, so the same preview is
				// not rebuilt on repeated clicks.
				m_ProcessControlSubject.ChangeButtons.PreviewEnabled.Set(false);

				// Pushes the queued subject changes to observers in one pass after all values are
				// set.
				SubjectManager.Update();
			}
		}

		//------------------------------------------------------------------------------------------------
		/// <summary>
		/// Rearranges the controls within the dialog after the dialog was resized
		/// </summary>
		protected override void RearrangeChildControls()
		{
			base.RearrangeChildControls();

			// Layout is skipped until Initialize has created the viewer and a module is assigned;
			// the base constructor path may call this earlier.
			if (m_Module != null && m_Viewer != null)
			{
				m_Viewer.Location = new Point(8, 4);
				// Example: a 400x600 panel with a 150-high module gives a 384x426 viewer, leaving
				// 8 pixels each side and room below for the module.
				m_Viewer.Size = new Size(this.Size.Width - 16, this.Size.Height - 24 - m_Module.Size.Height);
			}
		}
	}
}
