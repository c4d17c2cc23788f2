/*
 * Wizard page for the GIST step. It hosts the scan buttons and injects the detection settings
 * panel into the acquisition workflow tab while the step is shown. An observer on the GIST frame
 * count and the GIST image ID drives OnUpdateObserver, which acts only between OnShowStep and
 * OnExitStep. Frame count changes are throttled to more than two seconds apart: the newest frame
 * goes to the event filter, events are analysed or cleared, and the secondary viewers are told to
 * refresh. A new GIST image ID pushes that image to its filter, sets its LUT range, refreshes the
 * fourth viewer and applies auto contrast to partition 3.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using CommonDataStructures;
using CommonDataStructures.LUTs;

using SoftwarePatterns;

using TaldeVel;

using GUISubject;
using HWServerConnection;

using ImageProcessing;

using LASLife.Viewer;
using LASLife.Commands;

using LASAF.GISTWizard;
using MultipleViewerSubjectNode = LASLife.Viewer.ViewerControlMultiple.SubjectNode;

#pragma warning disable 1591

namespace LASLife.GIST {
	public class PageGIST : GISTPage {


		private IObserver _Observer;
		private LASAF.GISTWizard.ModuleGISTScanButtons m_moduleGISTScanButtons;

		/// <summary>
		/// Its ControlPanel is injected on OnShowStep and removed again on OnExitStep and in
		/// Dispose.
		/// </summary>
		private ModuleGISTDetectionSettings GISTDetectionSettings = new ModuleGISTDetectionSettings();

		/// <summary>
		/// Gates OnUpdateObserver. It is true only between OnShowStep and OnExitStep.
		/// </summary>
		private	bool	m_bIsStepActive = false;

		/// <summary>
		/// Time of the last processed frame-count update. It starts at construction, so updates in
		/// the first two seconds are skipped.
		/// </summary>
		private DateTime m_StartTime = DateTime.Now;
		public PageGIST()
		{			
            _Observer = SubjectManager.CreateObserver("PagePreview");
            _Observer.Register(GUISubject.SubjectNodes.GISTSubjectNode.Instance.GISTFrameCount);
			_Observer.Register(GUISubject.SubjectNodes.GISTSubjectNode.Instance.GISTImageID);
            _Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);

            // scanbuttons
			this.m_moduleGISTScanButtons = new ModuleGISTScanButtons();
			this.m_moduleGISTScanButtons.BackColor = this.BackColor;
			this.m_moduleGISTScanButtons.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.m_moduleGISTScanButtons.Parent = this;
			this.m_moduleGISTScanButtons.BringToFront();

			LASAF.GISTWizard.GISTCommand.Instance.StartAhead();
		}

		private void OnDataManager_Change(object source, PostMessageArgs Args)
		{}
		/// <summary>
		/// Static, so one value is shared by all PageGIST instances. It is passed by ref so the
		/// analyser can carry it from call to call.
		/// </summary>
		private static ulong m_lastFoundFramePos = 0;
		private void OnUpdateObserver(object sender, EventArgs e)
		{
			if (this.m_bIsStepActive)
			{
				if (_Observer.HasEntryChanged(GUISubject.SubjectNodes.GISTSubjectNode.Instance.GISTFrameCount))
				{
					// Updates that arrive inside the window are dropped, not queued. For example,
					// with a change every 0.5 s, only every fifth one is processed (at 2.5 s,
					// because the test is strictly greater than 2).
					if ((DateTime.Now - m_StartTime).TotalSeconds > 2)
					{
						FrameFilter framefilter = new FrameFilter();
						framefilter.InputImage = GUISubject.DataManager.RetrieveImage(MultipleViewerSubjectNode.Instance.CurrentImageID.Value);
						// Converts the count to the index of the newest frame. For example, a
						// count of 10 gives frame 9.
						int frameNumber = GUISubject.SubjectNodes.GISTSubjectNode.Instance.GISTFrameCount.Value - 1;
						GUISubject.SubjectNodes.GISTSubjectNode.Instance.GISTEventFilter.SetOutputImage(framefilter.GetFrame(frameNumber));
						// analyze gistevents
						if (!GUISubject.SubjectNodes.GISTSubjectNode.Instance.IsPumping.Value || ServerStateNode_Root.Instance.Acquire.GIST.MarkLocalizedEvents.Value)
						{
							double[] events = LASAF.GIST.GISTEventAnalyzer.AnalyseGISTEvents(GUISubject.SubjectNodes.GISTSubjectNode.Instance.GISTEventsElementID.Value, frameNumber, ref m_lastFoundFramePos);
							MultipleViewerSubjectNode.Instance.GISTEvents.Value = events;
						}
						else
						{
							double[] events = new double[0];
							MultipleViewerSubjectNode.Instance.GISTEvents.Value = events;
						}
						// update viewers if more than one viewer is opened
						for (int i = 1; i < MultipleViewerSubjectNode.Instance.DisplayArray.Count; ++i)
						{
							MultipleViewerSubjectNode.Instance.DisplayArray[i].InputImageStatus.Value++;
						}
						// realtime display
					    m_StartTime = DateTime.Now;
					}
				}
                
				if (_Observer.HasEntryChanged(GUISubject.SubjectNodes.GISTSubjectNode.Instance.GISTImageID))
				{
					GUISubject.SubjectNodes.GISTSubjectNode.Instance.GISTImageFilter.SetOutputImage(GUISubject.DataManager.RetrieveImage(GUISubject.SubjectNodes.GISTSubjectNode.Instance.GISTImageID.Value));
					// this is a hack...!
					LUTSetting[] lut_setting = LUTRepository.Instance.GetLUTSettings(GUISubject.SubjectNodes.GISTSubjectNode.Instance.GISTImageID.Value);
					// Only the first LUT setting is changed, and only if any settings exist for
					// the image.
					if (0 < lut_setting.Length)
					{
						lut_setting[0].RangeBegin = 0.0;
						lut_setting[0].RangeEnd = 0.00015259021896696422;
					}
					// update viewers if more than 3 viewer are open
					if (3 < MultipleViewerSubjectNode.Instance.DisplayArray.Count)
					{
						MultipleViewerSubjectNode.Instance.DisplayArray[3].InputImageStatus.Value++;
					}
					// set active partition & reset contrast of channel - otherwise the image went black
					MultipleViewerSubjectNode.Instance.ActivePartitionIndex.Value = 3;
					Command auto_contrast = new CommandChannelAutoContrast();
					(auto_contrast as CommandChannelAutoContrast).Action = CommandChannelAutoContrast.ContrastAction.Apply;
					auto_contrast.Do();
				}
			} // m_bIsStepActive
		}

		public override void OnShowStep()
		{
			// Set before any panel work, so notifications that arrive during setup are already
			// handled.
			m_bIsStepActive = true;

			this.SuspendLayout();
			base.OnShowStep();

			AddAcquireTab();
			AddMainPanel();

			MainFrame.Instance.TabAcquire.TabPageExperimentsVisible = true;
			MainFrame.Instance.TabAcquire.TabPageSetupVisible = false;
			MainFrame.Instance.TabAcquire.TabPageAcquireVisible = true;
			MainFrame.Instance.TabAcquire.TabPageAcquisitionWF.InjectPanel(GISTDetectionSettings.ControlPanel, true);

			// scan buttons
			m_moduleGISTScanButtons.Size       = new Size(this.Width, 60);
			// For example, with TabBeamPath.Bottom at 400, the buttons are placed at y = 400 + 60
			// + 20 = 480.
			m_moduleGISTScanButtons.Location   = new Point(0, MainFrame.Instance.TabBeamPath.Bottom + m_moduleGISTScanButtons.Height + 20);

			// update event image
			GUISubject.SubjectNodes.GISTSubjectNode.Instance.PreviewFilter.SetOutputImage(GUISubject.DataManager.RetrieveImage(GUISubject.SubjectNodes.GISTSubjectNode.Instance.PreviewImageID.Value));
			// update gist image
			GUISubject.SubjectNodes.GISTSubjectNode.Instance.GISTImageFilter.SetOutputImage(GUISubject.DataManager.RetrieveImage(GUISubject.SubjectNodes.GISTSubjectNode.Instance.GISTImageID.Value));

			this.ResumeLayout();
            
			LASAF.GISTWizard.GISTCommand.Instance.StartAhead();
		}

		public override void OnExitStep()
		{
			// Cleared first, so notifications that arrive during exit are ignored.
			m_bIsStepActive = false;

			base.OnExitStep ();

			MainFrame.Instance.TabAcquire.TabPageAcquisitionWF.InjectPanel(GISTDetectionSettings.ControlPanel, false);
		}

		protected override void Dispose( bool disposing )
		{
			// IsDisposed guards the cleanup. The observer and the injected panel are released
			// whatever the value of disposing.
			if (!this.IsDisposed)
			{
				if (_Observer != null)
				{
					_Observer.Dispose();
				}
				MainFrame.Instance.TabAcquire.TabPageAcquisitionWF.InjectPanel(GISTDetectionSettings.ControlPanel, false);

				base.Dispose( disposing );

				this.Controls.Clear();
                
				PostMessage_DataContainerChange.GetHandler().Event -= new PostMessageChangeHandler(OnDataManager_Change);
			}
		}

	}
}

#pragma warning restore
