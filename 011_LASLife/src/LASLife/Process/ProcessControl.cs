using System;
using System.Drawing;
using System.Windows.Forms;

using SoftwarePatterns;
using VelmeTro.GUI;
using ResLibrary;
using TaldeVel;
using ImageProcessing;
using LASLife.Modules;

namespace LASLife.Process
{
	/// <summary>
	/// Base of every tool on the process panel. It holds the tool's settings module with the
	/// preview, reset, apply and cancel buttons below it, keeps the temporary result image of a
	/// preview, and stores the applied result in the experiment of the image it was made from.
	/// Only one tool is shown at a time; its subject node is reachable as ProcessControlSubject.
	/// </summary>
	public abstract class ProcessControl : RALVONOPanel
	{
		#region SubjectNode
		/// <summary>
		/// Entries every tool shares: the progress of the running filter and the state of the
		/// change buttons. Each tool derives its own node with its parameter entries.
		/// </summary>
		public class SubjectNode : SoftwarePatterns.SubjectNode
		{
			/// <summary>Progress of the running operation, from 0 to 1; 1 means done.</summary>
			public ITSubjectEntry<double> Progress;
			/// <summary>Status text shown below the progress bar.</summary>
			public ITSubjectEntry<string> ProgressStatusMsg;
			/// <summary>Enabled state and captions of the preview, reset and apply buttons.</summary>
			public ModuleChangeButtonsSubjectNode ChangeButtons;

			public SubjectNode(string name) : base(name)
			{
				Progress = m_Subject.CreateEntry<double>("Progress", 0.0);
				ProgressStatusMsg = m_Subject.CreateEntry<string>("ProgressStatusMsg", "");
				ChangeButtons = new ModuleChangeButtonsSubjectNode();
			}

			public override void Dispose()
			{
				if (ChangeButtons != null)
				{
					ChangeButtons.Dispose();
					ChangeButtons = null;
				}
				base.Dispose();
			}
		}
		#endregion

		#region Members
		/// <summary>Height of the change button row below the settings module.</summary>
		private const int ChangeButtonsHeight = 48;

		/// <summary>Subject node of the tool that is shown; null while no tool is shown.</summary>
		protected static SubjectNode m_ProcessControlSubject = null;

		/// <summary>Panel at the bottom holding the settings module and the change buttons.</summary>
		protected Panel m_Module = null;

		/// <summary>Result of the last preview; deleted when the preview is reset.</summary>
		protected DMImage m_TempResultImage = null;

		private SubjectNode m_OwnSubject = null;
		private LMSControlPanel m_SettingsModule = null;
		private ModuleChangeButtons m_ModuleChangeButtons = null;
		private bool m_bOperational = false;
		private bool m_bLicenseChecked = false;
		private bool m_bLicenseValid = false;
		private bool m_bIsResourceString = true;
		#endregion

		#region Construction and destruction
		public ProcessControl()
		{
			Dock = DockStyle.Fill;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// The temporary result was never applied, so it leaves the data container with the
				// tool.
				if (m_TempResultImage != null)
				{
					m_TempResultImage.Delete();
					m_TempResultImage = null;
				}
				if (m_SettingsModule != null)
				{
					m_SettingsModule.SizeChanged -= new EventHandler(OnModuleSizeChanged);
				}
				if (m_OwnSubject != null && m_ProcessControlSubject == m_OwnSubject)
				{
					m_ProcessControlSubject = null;
				}
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Properties
		/// <summary>
		/// Subject node of the tool that is shown, null while no tool is shown.
		/// </summary>
		public static SubjectNode ProcessControlSubject
		{
			get { return m_ProcessControlSubject; }
		}

		/// <summary>
		/// Whether the tool can work on the current input. Preview and apply are enabled only
		/// while it is, and never while the tool's licence is missing.
		/// </summary>
		public virtual bool Operational
		{
			get { return m_bOperational; }
			set
			{
				m_bOperational = value && LicenseValid;
				if (m_OwnSubject != null)
				{
					m_OwnSubject.ChangeButtons.PreviewEnabled.Set(m_bOperational);
					m_OwnSubject.ChangeButtons.ApplyEnabled.Set(m_bOperational);
				}
			}
		}

		/// <summary>
		/// True (the default) if the suffix given to Apply is a resource ID, false if it is the
		/// text itself.
		/// </summary>
		protected bool IsResourceString
		{
			get { return m_bIsResourceString; }
			set { m_bIsResourceString = value; }
		}

		/// <summary>
		/// Result of IsLicenseValid, asked once.
		/// </summary>
		private bool LicenseValid
		{
			get
			{
				if (!m_bLicenseChecked)
				{
					m_bLicenseValid = IsLicenseValid();
					m_bLicenseChecked = true;
				}
				return m_bLicenseValid;
			}
		}
		#endregion

		#region Initialization
		/// <summary>
		/// Builds the tool: caption, settings module and change buttons.
		/// </summary>
		/// <param name="toolNameResourceID">Resource ID of the tool's name, shown as caption.</param>
		/// <param name="processControlSubject">Subject node of the tool (created by the derived class).</param>
		/// <param name="module">Settings module of the tool (created by the derived class).</param>
		/// <param name="bWithPreviewButton">True if the tool offers a preview.</param>
		/// <param name="bAllowCancellation">True if a running preview or apply can be cancelled.</param>
		protected virtual void Initialize(string toolNameResourceID, SubjectNode processControlSubject, LMSControlPanel module, bool bWithPreviewButton, bool bAllowCancellation)
		{
			Initialize(toolNameResourceID, processControlSubject, module, bWithPreviewButton, bAllowCancellation, false);
		}

		/// <summary>
		/// Builds the tool: caption, settings module and change buttons.
		/// </summary>
		/// <param name="toolNameResourceID">Resource ID of the tool's name, shown as caption.</param>
		/// <param name="processControlSubject">Subject node of the tool (created by the derived class).</param>
		/// <param name="module">Settings module of the tool (created by the derived class).</param>
		/// <param name="bWithPreviewButton">True if the tool offers a preview.</param>
		/// <param name="bAllowCancellation">True if a running preview or apply can be cancelled.</param>
		/// <param name="bBatchable">True if the tool's filter can be added to the batch list.</param>
		protected virtual void Initialize(string toolNameResourceID, SubjectNode processControlSubject, LMSControlPanel module, bool bWithPreviewButton, bool bAllowCancellation, bool bBatchable)
		{
			Text = ResObj.Instance.GetString(toolNameResourceID);

			m_OwnSubject = processControlSubject;
			m_ProcessControlSubject = processControlSubject;
			// The buttons take their first enabled state from the subject.
			Operational = m_bOperational;

			m_ModuleChangeButtons = new ModuleChangeButtons(
				processControlSubject.ChangeButtons,
				processControlSubject.Progress,
				processControlSubject.ProgressStatusMsg,
				bWithPreviewButton ? new ProcessingActionDelegate(InvokePreview) : null,
				new ProcessingActionDelegate(InvokeApply),
				new ProcessingActionDelegate(Reset),
				bAllowCancellation ? new ProcessingActionDelegate(Cancel) : null,
				bBatchable ? new ProcessingActionDelegate(AddToBatch) : null);

			m_SettingsModule = module;
			m_Module = new Panel();
			m_Module.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;
			if (m_SettingsModule != null)
			{
				m_SettingsModule.Location = new Point(0, 0);
				m_SettingsModule.SizeChanged += new EventHandler(OnModuleSizeChanged);
				m_Module.Controls.Add(m_SettingsModule);
			}
			m_Module.Controls.Add(m_ModuleChangeButtons);
			Controls.Add(m_Module);

			RearrangeChildControls();
		}
		#endregion

		#region Tool interface
		/// <summary>
		/// Checks whether the image selected in the experiment tree suits the tool.
		/// </summary>
		protected abstract bool VerifyCurrentlySelectedImage();

		/// <summary>
		/// Checks whether the image selected in the experiment tree has at least the given number
		/// of dimensions and channels.
		/// </summary>
		protected virtual bool VerifyCurrentlySelectedImage(int requiredDimensionCount, int requiredChannelCount)
		{
			DMImage image = GUISubject.DataManager.RetrieveImage(GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID.Get());
			return Filter.VerifyImage(image, requiredDimensionCount, requiredChannelCount);
		}

		/// <summary>
		/// Computes the tool's result with the current parameters.
		/// </summary>
		/// <returns>The result image, or null if there is none.</returns>
		protected abstract DMImage CreateTempResultImage();

		/// <summary>
		/// Runs a filter on the image selected in the experiment tree.
		/// </summary>
		/// <returns>The filter's output image, or null if there is no input, the filter made
		/// none or it was cancelled.</returns>
		protected DMImage CreateTempResultImage(ImageToImageFilter filter)
		{
			DMImage inputImage = GUISubject.DataManager.RetrieveImage(GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID.Get());
			if (inputImage == null)
			{
				return null;
			}
			// A tool's filter may also run the live preview of its viewer; it goes back to the
			// preview's images afterwards, so that the next preview does not write into the result.
			IImage previewInput = filter.InputImage;
			IImage previewOutput = filter.OutputImage;
			filter.InputImage = inputImage;
			filter.GenerateOutputData();
			DMImage outputImage = filter.OutputImage as DMImage;
			filter.InputImage = previewInput;
			filter.OutputImage = previewOutput;
			if (outputImage != null && filter.StopExecution)
			{
				// A cancelled run leaves only a partial image.
				outputImage.Delete();
				outputImage = null;
			}
			return outputImage;
		}

		/// <summary>
		/// "Preview" button: computes the result and keeps it as temporary result image.
		/// </summary>
		protected virtual void Preview()
		{
			DMImage imgPreview = CreateTempResultImage();
			if (imgPreview != null)
			{
				if (m_TempResultImage != null)
				{
					m_TempResultImage.Delete();
				}
				m_TempResultImage = imgPreview;
				m_ProcessControlSubject.ChangeButtons.PreviewEnabled.Set(false);
				SubjectManager.Update();
			}
		}

		/// <summary>
		/// Drops the temporary result image, so that the next preview or apply computes it anew.
		/// </summary>
		protected virtual void ResetTempResultImage()
		{
			if (m_TempResultImage != null)
			{
				m_TempResultImage.Delete();
				m_TempResultImage = null;
			}
			if (m_OwnSubject != null)
			{
				m_OwnSubject.ChangeButtons.PreviewEnabled.Set(m_bOperational);
				SubjectManager.Update();
			}
		}

		/// <summary>
		/// "Cancel" button: stops the running filter.
		/// </summary>
		protected abstract void Cancel();

		/// <summary>
		/// "Reset" button: sets the tool's parameters back to their defaults.
		/// </summary>
		protected abstract void Reset();

		/// <summary>
		/// "Apply" button: stores the result, usually through Apply(suffix).
		/// </summary>
		protected abstract void Apply();

		/// <summary>
		/// Stores the result in the experiment of the selected image, named after that image with
		/// the given suffix.
		/// </summary>
		/// <param name="suffix">Resource ID of the suffix, or the suffix itself if IsResourceString is false.</param>
		protected void Apply(string suffix)
		{
			DMImage sourceImage = GUISubject.DataManager.RetrieveImage(GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID.Get());
			Apply(sourceImage != null ? sourceImage.Name : "", suffix);
		}

		/// <summary>
		/// Stores the result in the experiment of the selected image under the given name with
		/// the given suffix. The result is the temporary result image of the last preview, or is
		/// computed now if there is none.
		/// </summary>
		/// <param name="imageName">Name the result is named after.</param>
		/// <param name="suffix">Resource ID of the suffix, or the suffix itself if IsResourceString is false.</param>
		protected void Apply(string imageName, string suffix)
		{
			DMImage resultImage = m_TempResultImage;
			m_TempResultImage = null;
			if (resultImage == null)
			{
				resultImage = CreateTempResultImage();
			}
			if (resultImage == null)
			{
				return;
			}

			// The result goes beside its source image; without one (or outside any experiment)
			// into a new experiment.
			int parentID = 0;
			DMImage sourceImage = GUISubject.DataManager.RetrieveImage(GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID.Get());
			if (sourceImage != null)
			{
				DMObject parent = sourceImage.GetParentElement();
				if (parent != null)
				{
					parentID = parent.GetElementID();
				}
			}
			if (parentID == 0)
			{
				parentID = DMExperiment.CreateNewExperiment(Text).GetElementID();
			}
			GUISubject.DataManager.Instance.DataContainer.MoveElement(resultImage.ElementID, parentID);

			string suffixText = m_bIsResourceString ? ResObj.Instance.GetString(suffix) : suffix;
			resultImage.Name = GUISubject.Helper.ExperimentTreeHelper.GenerateNewName(resultImage, imageName + suffixText);

			ResetTempResultImage();
		}

		/// <summary>
		/// "Add to batch" button: hands the tool's filter to the batch list. Only batchable tools
		/// override it.
		/// </summary>
		protected virtual void AddToBatch()
		{
		}

		/// <summary>
		/// Tells whether the tool's licence is present. Tools without a licence of their own are
		/// always licensed.
		/// </summary>
		protected virtual bool IsLicenseValid()
		{
			return true;
		}

		/// <summary>
		/// Called by a running filter: handles a click on the button that shows "Cancel".
		/// </summary>
		protected void PerformAdditionalCancelTest()
		{
			if (m_ModuleChangeButtons != null)
			{
				m_ModuleChangeButtons.PerformCancelTest();
			}
		}
		#endregion

		#region Button actions
		private void InvokePreview()
		{
			RunAction(new ProcessingActionDelegate(Preview));
		}

		private void InvokeApply()
		{
			RunAction(new ProcessingActionDelegate(Apply));
		}

		/// <summary>
		/// Runs preview or apply and reports the end as progress 1, which turns the "Cancel"
		/// button back and re-enables the others, also when the filter reported nothing.
		/// </summary>
		private void RunAction(ProcessingActionDelegate action)
		{
			m_OwnSubject.Progress.Set(0.0);
			try
			{
				action();
			}
			finally
			{
				m_OwnSubject.Progress.Set(1.0);
				SubjectManager.Update();
			}
		}
		#endregion

		#region Arrange controls on panel
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			RearrangeChildControls();
		}

		private void OnModuleSizeChanged(object sender, EventArgs e)
		{
			RearrangeChildControls();
		}

		/// <summary>
		/// Places the settings module with the change buttons at the bottom of the tool.
		/// </summary>
		protected virtual void RearrangeChildControls()
		{
			if (m_Module == null)
			{
				return;
			}
			int moduleHeight = (m_SettingsModule != null) ? m_SettingsModule.Height : 0;
			int width = Math.Max(0, Width - 16);
			m_Module.Size = new Size(width, moduleHeight + ChangeButtonsHeight);
			m_Module.Location = new Point(8, Height - 8 - m_Module.Height);
			if (m_SettingsModule != null)
			{
				m_SettingsModule.Width = width;
			}
			m_ModuleChangeButtons.Location = new Point(0, moduleHeight);
			m_ModuleChangeButtons.Size = new Size(width, ChangeButtonsHeight);
		}
		#endregion
	}
}
