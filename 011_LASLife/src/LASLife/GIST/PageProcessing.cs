/*
 * Shows the GIST processing panel and a progress bar, and keeps the viewers' GIST events and GIST
 * image in step with observer updates. The constructor registers one observer on GIST running
 * state, the current frame index, the events element ID, the GIST image ID and the GIST frame
 * count. OnUpdateObserver reacts to three kinds of change: a new frame index recomputes that
 * frame's events, new GIST frames or events recompute or clear them, and a new GIST image is
 * loaded into the viewer with a fixed LUT range and auto contrast. Updates are handled only
 * between OnShowStep and OnExitStep, which set and clear m_bIsStepActive.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using TaldeVel;
using CommonDataStructures.LUTs;
using SoftwarePatterns;
using LASLife.Commands;
using LASLife.Modules;
using LASLife.TabPages;

using GUISubject;
using HWServerConnection;
using LASAF.GISTWizard;
using LASAF.GIST;

using ImageProcessing;
using MultipleViewerSubjectNode = LASLife.Viewer.ViewerControlMultiple.SubjectNode;



namespace LASLife.GIST
{
	public class PageProcessing : GISTPage
	{	
		/// <summary>
		/// Created and wired in the constructor; released in Dispose.
		/// </summary>
		IObserver				_Observer;
		GISTPanelProcessing		_GistPanelProcessing;

		/// <summary>
		/// Gates all observer handling, so changes that arrive while the page is not the active
		/// step are ignored.
		/// </summary>
		private bool			m_bIsStepActive;
		/// <summary>
		/// Progress bar
		/// </summary>
		protected LASLife.Modules.ModuleProgressBar m_ModuleProgressBar;

		/// <summary>
		/// Reference helper for GIST events
		/// </summary>
		static private ulong	m_lastFoundFramePos;


		/// <summary>
		/// Constructor
		/// </summary>
		public PageProcessing()
		{
			_Observer = SubjectManager.CreateObserver ("PageGIST_GIST");
			_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
			_Observer.Register (HWServerConnection.ServerStateNode_Root.Instance.Acquire.GIST.IsRunning);
			_Observer.Register (MultipleViewerSubjectNode.Instance.CurrentImageFrameIndex);
			_Observer.Register (GUISubject.SubjectNodes.GISTSubjectNode.Instance.GISTEventsElementID);
			_Observer.Register (GUISubject.SubjectNodes.GISTSubjectNode.Instance.GISTImageID);
			_Observer.Register (GUISubject.SubjectNodes.GISTSubjectNode.Instance.GISTFrameCount);

			_GistPanelProcessing = new GISTPanelProcessing();
			m_ModuleProgressBar = new LASLife.Modules.ModuleProgressBar (GUISubject.GUISubjectNode.Instance.Progress);
			m_ModuleProgressBar.Anchor				= AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			m_PanelBottom.Controls.Add(m_ModuleProgressBar);

			// Also called again at the end of OnShowStep, so it runs once at construction and on
			// every show.
			GISTCommand.Instance.StartAhead();
		}


		/// <summary>
		/// Add the GIST processing panel to the UI:
		/// </summary>
		protected void AddProcessingPanel()
		{
			try
			{
				// The Contains check keeps repeated OnShowStep calls from adding the panel a
				// second time.
				if(!m_PanelMain.Contains(_GistPanelProcessing))
				{
					_GistPanelProcessing.Visible = true;
					m_PanelMain.Controls.Add (_GistPanelProcessing);
				}
			}
			catch(Exception Ex)
			{
				DebugTracer d = new DebugTracer();
				d.Write (Ex);
				d.Trace ();
			}
		}
		#region GIST related events positioning code
		
		/// <summary>
		/// Contains GIST bypass logic.
		/// </summary>
		private void OnUpdateObserver (object sender, EventArgs e)
		{
			if(m_bIsStepActive)
			{
				#region  Locate events for current frame, and pass that frame to the event filter object.
				// A frame change is handled here only when single-frame evaluation is off.
				if (_Observer.HasEntryChanged (MultipleViewerSubjectNode.Instance.CurrentImageFrameIndex))
				{
					// Bypass if needed:
					if ((!GUISubject.SubjectNodes.GISTSubjectNode.Instance.EvaluateSingleFrame.Value))
					{
						// Make sure the event filter is up-to-date for the current frame:
						FrameFilter Fil = new FrameFilter();
						Fil.InputImage			= GUISubject.DataManager.RetrieveImage (MultipleViewerSubjectNode.Instance.CurrentImageID.Value);
						// The filter receives only the current frame of the current image.
						// m_lastFoundFramePos is static and passed by ref to the analyzer, so the
						// value it holds is shared by every PageProcessing instance and carried
						// from call to call.
						GUISubject.SubjectNodes.GISTSubjectNode.Instance.GISTEventFilter.SetOutputImage (Fil.GetFrame ((long)MultipleViewerSubjectNode.Instance.CurrentImageFrameIndex.Value));

						// Update the current event list. This property is directly coupled to all viewer panels:
						MultipleViewerSubjectNode.Instance.GISTEvents.Value = GISTEventAnalyzer.AnalyseGISTEvents(GUISubject.SubjectNodes.GISTSubjectNode.Instance.GISTEventsElementID.Value, 
							MultipleViewerSubjectNode.Instance.CurrentImageFrameIndex.Value, ref m_lastFoundFramePos);

						// Update event info panel:
						if (MultipleViewerSubjectNode.Instance.DisplayArray.Count > 1)
							MultipleViewerSubjectNode.Instance.DisplayArray[1].InputImageStatus.Value ++;
					}
				}
				#endregion

				#region  Update GIST events if there are perhaps new GIST events after processing the GIST image:
				if  ((_Observer.HasEntryChanged (GUISubject.SubjectNodes.GISTSubjectNode.Instance.GISTFrameCount)) || 
					(_Observer.HasEntryChanged (GUISubject.SubjectNodes.GISTSubjectNode.Instance.GISTEventsElementID)))
				{
					// Events are recomputed only for frames that GIST has already covered. For
					// example, with a frame count of 10 and a current index of 12, the event list
					// is set to null. In either case, every display's status counter is then
					// bumped.
					if (MultipleViewerSubjectNode.Instance.CurrentImageFrameIndex.Value <= GUISubject.SubjectNodes.GISTSubjectNode.Instance.GISTFrameCount.Value)
					{
						// Make sure the event filter is up-to-date for the current frame:
						FrameFilter Fil = new FrameFilter();
						Fil.InputImage			= GUISubject.DataManager.RetrieveImage (MultipleViewerSubjectNode.Instance.CurrentImageID.Value);
						GUISubject.SubjectNodes.GISTSubjectNode.Instance.GISTEventFilter.SetOutputImage (Fil.GetFrame ((long)MultipleViewerSubjectNode.Instance.CurrentImageFrameIndex.Value));


						// Update events list:
						MultipleViewerSubjectNode.Instance.GISTEvents.Value = GISTEventAnalyzer.AnalyseGISTEvents(GUISubject.SubjectNodes.GISTSubjectNode.Instance.GISTEventsElementID.Value, 
							MultipleViewerSubjectNode.Instance.CurrentImageFrameIndex.Value, ref m_lastFoundFramePos);
					}
					else
					{
						// Just clear the events:
						MultipleViewerSubjectNode.Instance.GISTEvents.Value = null;
					}

					// Update event info panel (all viewers):
					for (int i = 0; i < MultipleViewerSubjectNode.Instance.DisplayArray.Count; i ++)
						MultipleViewerSubjectNode.Instance.DisplayArray[i].InputImageStatus.Value ++;
				}
				#endregion

				#region Update GIST image view
				// GIST Processing is done, and the GIST image is new. Replace viewer image with GIST image:
				if (_Observer.HasEntryChanged (GUISubject.SubjectNodes.GISTSubjectNode.Instance.GISTImageID))
				{
					// A zero image ID leaves the filter, the LUT and the viewer untouched.
					if (GUISubject.SubjectNodes.GISTSubjectNode.Instance.GISTImageID.Value != 0)
					{

						GUISubject.SubjectNodes.GISTSubjectNode.Instance.GISTImageFilter.SetOutputImage (GUISubject.DataManager.RetrieveImage (GUISubject.SubjectNodes.GISTSubjectNode.Instance.GISTImageID.Value));

						// Proper auto contrast:
						LUTSetting[] lut = LUTRepository.Instance.GetLUTSettings (GUISubject.SubjectNodes.GISTSubjectNode.Instance.GISTImageID.Value);
						// Only the first LUT setting gets the fixed range, and only if there is
						// one.
						if (0 < lut.Length)
						{
							lut[0].RangeBegin = 0;
							lut[0].RangeEnd = 0.00015259021896696422;
						}

						// Start update of viewer GUI:
						if (MultipleViewerSubjectNode.Instance.DisplayArray.Count > 3)
							MultipleViewerSubjectNode.Instance.DisplayArray[3].InputImageStatus.Value ++;

						// The GIST image goes to display 3 when that display exists, and partition
						// 3 is made active before auto contrast runs on all channels.
						MultipleViewerSubjectNode.Instance.ActivePartitionIndex.Value = 3;				
						new CommandChannelAutoContrast (){Action = CommandChannelAutoContrast.ContrastAction.contrastAll}.Do();
					}
				}
				#endregion
			}
		}
		#endregion
		#region IMainStep interface related methods


		/// <summary>
		/// Actions to be performed when page has shown
		/// </summary>
		public override void OnShowStep ()
		{
			// Set first, so observer updates raised during the rest of this setup are already
			// handled.
			m_bIsStepActive = true;
			this.SuspendLayout();
			base.OnShowStep ();
			AddAcquireTab();
			AddProcessingPanel();
			_GistPanelProcessing.Dock = DockStyle.Fill;

			MainFrame.Instance.TabAcquire.TabPageExperimentsVisible = true;
			MainFrame.Instance.TabAcquire.TabPageSetupVisible       = false;
			MainFrame.Instance.TabAcquire.TabPageAcquireVisible     = false;

			// The progress bar starts at the main panel's horizontal offset and spans 90% of the
			// remaining bottom width. For example, a bottom width of 1000 and an offset of 200
			// give 800, then 720.
			int xPgInfo = m_PanelMain.Location.X-m_PanelBottom.Location.X;
			int wPgInfo = m_PanelBottom.Width-xPgInfo;
			wPgInfo = (int)(wPgInfo - 0.1 * wPgInfo);
			m_ModuleProgressBar.Location = new Point (xPgInfo, 0);
			m_ModuleProgressBar.Size = new Size (wPgInfo, 60);
			this.ResumeLayout();



			// Set Images For Processing:
			GUISubject.SubjectNodes.GISTSubjectNode.Instance.PreviewFilter.SetOutputImage (GUISubject.DataManager.RetrieveImage (GUISubject.SubjectNodes.GISTSubjectNode.Instance.PreviewImageID.Value));
			GUISubject.SubjectNodes.GISTSubjectNode.Instance.GISTImageFilter.SetOutputImage (GUISubject.DataManager.RetrieveImage (GUISubject.SubjectNodes.GISTSubjectNode.Instance.GISTImageID.Value));


			GISTCommand.Instance.StartAhead();
		}


		/// <summary>
		/// Actions to be performed on exiting page
		/// </summary>
		public override void OnExitStep ()
		{
			// Cleared before the base exit, so later observer updates are ignored.
			m_bIsStepActive = false;
			base.OnExitStep ();

		}

		#endregion

		#region IDisposable methods

		/// <summary>
		/// Implementation of IDisposable interface
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose( bool disposing )
		{
			// Once base disposal has marked the control disposed, later calls do nothing.
			if( !this.IsDisposed )
			{
				if (_Observer != null) ((IDisposable)_Observer).Dispose();
				// Detaching the shared ModuleScanButtons instance before base.Dispose keeps it out
				// of the child controls that the base disposal would dispose.
				LASLife.Modules.ModuleScanButtons.Instance.Parent = null;
				this.Controls.Remove (LASLife.Modules.ModuleScanButtons.Instance);

				base.Dispose( disposing );

				Controls.Clear ();
			}
		}

		#endregion

	}
}
