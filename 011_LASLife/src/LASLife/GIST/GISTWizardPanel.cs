/*
 * Hosts a three-step GSD wizard (preview, GSD, tools) in a panel and keeps it in step with the
 * scan state, the current GIST step, the experiment tree selection and the requested GIST views.
 * The constructor installs a GIST scan-button controller, registers the observer, builds the
 * pages, marks the wide-field acquisition module unavailable, and swaps the current ROI set for
 * the no-ROI set after saving its ID. OnUpdateObserver enables steps only while the scanner is
 * idle, sets the GIST region, and adds or removes the Events, Preview and GSD filter plugins
 * through AddGistDisplays and RemoveGistDisplays. Closing the wizard undoes these changes and
 * restores the saved ROI set.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using SoftwarePatterns;
using HWServerConnection;
using LASAF.GISTWizard;
using GUILogic;
using CommonDataStructures.ROIs;
using MultipleViewerSubjectNode = LASLife.Viewer.ViewerControlMultiple.SubjectNode;

namespace LASLife.GIST
{
    internal class GISTWizardPanel : Panel
    {
        /// <summary>
        /// Created in the constructor and set to null after disposal, both in the closing handler
        /// and in Dispose, which is why each of them checks it for null first.
        /// </summary>
        private IObserver _Observer = null;

        /// <summary>
        /// Added to this panel's controls in the constructor; on closing it is disposed later
        /// through BeginInvoke, otherwise directly in Dispose.
        /// </summary>
        private VelmeTro.ApplicationWizard.RALVONOWizardControlNoOverview _Wizard = new VelmeTro.ApplicationWizard.RALVONOWizardControlNoOverview();

        /// <summary>
        /// ROI set ID that was current before the wizard opened; a value of 0 means no set is
        /// re-added on closing.
        /// </summary>
        private ulong m_RoiSetIDSave = 0;

        /// <summary>
        /// Last GISTViewActivationFlags mask applied by AddGistDisplays, so a repeated request with
        /// the same mask is skipped; RemoveGistDisplays resets it to 0.
        /// </summary>
        private int m_activeGISTViews = 0;

        public GISTWizardPanel()
        {
            ApplicationLogic.Instance.ScanButtonLogic.SetMasterControler(new GISTScanButtonMasterControler());

            _Observer = SubjectManager.CreateObserver("GISTWizardPanel");
            _Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
            _Observer.Register(ServerStateNode_Root.Instance.Acquire.ScanState);

            _Observer.Register(ServerStateNode_Root.Instance.Acquire.GIST.IsRunning);
            _Observer.Register(ServerStateNode_Root.Instance.Acquire.GIST.CurrentGISTStep);
            _Observer.Register(GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID);
            _Observer.Register(GUISubject.SubjectNodes.GISTSubjectNode.Instance.ActivateGISTViews);

            this.BackColor = VelmeTro.General.LMSColor.MainPanel;

            _Wizard.Title = "GSD";
            this._Wizard.WizardClosing += new System.ComponentModel.CancelEventHandler(this.Wizard_WizardClosing);
            this._Wizard.StepChanging += new System.ComponentModel.CancelEventHandler(this.Wizard_StepChanging);
            this.Controls.Add(this._Wizard);

            AddSteps();
            _Wizard.EnableAllSteps(true);
            // Opens on the preview page, looked up by its localized title, which has to match the
            // title given to the first page in AddSteps.
            _Wizard.ShowStep(ResLibrary.ResObj.Instance.GetString("ID_GIST_Preview"));

            // Modules in this list are unavailable while the wizard is open; closing the wizard
            // sets an empty list.
            ArrayList ar = new ArrayList();
            ar.Add("ModuleAcquisitionModeWF");
            GUISubject.GUISubjectNode.Instance.NotAvailableModules.Set(ar);

            _Observer.Update();

            // Saved before the no-ROI set is added below, so that the previous set can be added
            // back when the wizard closes.
            m_RoiSetIDSave = MultipleViewerSubjectNode.Instance.CurrentROISetID.Get();

            new LASLife.Commands.Command_AddROISet() { ROISetID = ROIRepository.ROISetID_NoROI }.Do();
            this.UpdateGISTRegion();
        }

        private void AddSteps()
        {
            // Each page gets a localized title, explanation and hint text, and a step number of 1,
            // 2 or 3.
            _Wizard.AddPage(new PagePreview(), ResLibrary.ResObj.Instance.GetString("ID_GIST_Preview"),
                ResLibrary.ResObj.Instance.GetString("ID_GIST_Step1Explanation"),
                ResLibrary.ResObj.Instance.GetString("ID_GIST_Step1Preview"), 1);

            _Wizard.AddPage(new PageGIST(), ResLibrary.ResObj.Instance.GetString("ID_GIST_GSD"),
                ResLibrary.ResObj.Instance.GetString("ID_GIST_Step2Explanation"),
                ResLibrary.ResObj.Instance.GetString("ID_GIST_Step2GSD"), 2);

            _Wizard.AddPage(new PageProcessing(), ResLibrary.ResObj.Instance.GetString("ID_GIST_GSDTools"),
                ResLibrary.ResObj.Instance.GetString("ID_GIST_Step3Explanation"),
                ResLibrary.ResObj.Instance.GetString("ID_GIST_Step3GSDTools"), 3);
        }

        private void Wizard_WizardClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Closing reverses the constructor's changes: the GIST region is disabled, the main
            // frame is re-enabled, no module is marked unavailable and the acquisition tab pages
            // are shown again.
            GUISubject.GUISubjectNode.Instance.IsGISTRegionEnabled.Set(false);

            GUISubject.GUISubjectNode.Instance.DisableMainFrame.Value = false;

            GUISubject.GUISubjectNode.Instance.NotAvailableModules.Set(new ArrayList());

            MainFrame.Instance.TabAcquire.TabPageExperimentsVisible = true;
            MainFrame.Instance.TabAcquire.TabPageSetupVisible = true;
            MainFrame.Instance.TabAcquire.TabPageAcquireVisible = true;

            // The no-ROI set is removed, and the saved set is added back only if a non-zero ID was
            // captured.
            new LASLife.Commands.Command_RemoveROISet() { ROISetID = ROIRepository.ROISetID_NoROI }.Do();
            if (m_RoiSetIDSave != 0)
            {
                new LASLife.Commands.Command_AddROISet() { ROISetID = m_RoiSetIDSave }.Do();
            }

            SubjectManager.Update();

            // Observer updates stop here; the wizard is disposed once this event has returned.
            if (_Observer != null)
            {
                _Observer.Dispose();
                _Observer = null;
            }
            // _Wizard is not set to null here, so the calls below and a later Dispose still reach
            // the same instance.
            BeginInvoke(new MethodInvoker(_Wizard.Dispose));

            new Command_ActivateGISTWizard() { bActivate = false }.Do();

            _Wizard.DisableCloseStep(true);

            // Removes the three GIST filter plugins and sets the requested view mask to 0; because
            // the observer is already disposed at this point, that change is not handled by
            // OnUpdateObserver.
            RemoveGistDisplays();
        }

        private void Wizard_StepChanging(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Command_ATL_GIST_ActivateDefinitionStep comm = new Command_ATL_GIST_ActivateDefinitionStep();
            // Example: wizard index 1 or 2 is sent unchanged, while index 3 is sent as step 4, so
            // the server's step 3 is never requested from here.
            int next = ((VelmeTro.ApplicationWizard.CancelStepChangeMessageArgs)e).NextStepIndex;
            comm.Step = (next >= 3) ? next + 1 : next; // we have to change step so we don't inform about the deactivated Tools Step (3)

            comm.Do();
        }

        private void AddGistDisplays(int mask)
        {
            // On step 1 or lower nothing is applied and m_activeGISTViews stays unchanged, so the
            // same mask is still applied once a later step is reached.
            if (ServerStateNode_Root.Instance.Acquire.GIST.CurrentGISTStep.Value > 1)
            {
                if (m_activeGISTViews == mask)
                    return;

                m_activeGISTViews = mask;

                SoftwarePatterns.Command command = null;

                // Each of the three flags is handled on its own: a set bit activates or adds its
                // filter plugin and a clear bit removes it. For example, GISTEvents | GISTPreview
                // adds the Events and Preview filters and removes the GSD image filter.
                if ((mask & (int)GISTViewActivationFlags.GISTEvents) != 0)
                {
                    command = new LASLife.Commands.CommandActivateOrAddFilterPlugin(
                        new ImageProcessing.FilterPlugin(GUISubject.SubjectNodes.GISTSubjectNode.Instance.GISTEventFilter, true, "Events"));
                    command.Do();
                }
                else
                {
                    command = new LASLife.Commands.CommandRemoveFilterPlugin(GUISubject.SubjectNodes.GISTSubjectNode.Instance.GISTEventFilter);
                    command.Do();
                }

                if ((mask & (int)GISTViewActivationFlags.GISTPreview) != 0)
                {
                    command = new LASLife.Commands.CommandActivateOrAddFilterPlugin(
                        new ImageProcessing.FilterPlugin(GUISubject.SubjectNodes.GISTSubjectNode.Instance.PreviewFilter, true, "Preview"));
                    command.Do();
                }
                else
                {
                    command = new LASLife.Commands.CommandRemoveFilterPlugin(GUISubject.SubjectNodes.GISTSubjectNode.Instance.PreviewFilter);
                    command.Do();
                }

                if ((mask & (int)GISTViewActivationFlags.GISTImage) != 0)
                {
                    command = new LASLife.Commands.CommandActivateOrAddFilterPlugin(
                        new ImageProcessing.FilterPlugin(GUISubject.SubjectNodes.GISTSubjectNode.Instance.GISTImageFilter, true, "GSD"));
                    command.Do();
                }
                else
                {
                    command = new LASLife.Commands.CommandRemoveFilterPlugin(GUISubject.SubjectNodes.GISTSubjectNode.Instance.GISTImageFilter);
                    command.Do();
                }
            }
        }

        private void RemoveGistDisplays()
        {
            // The requested mask and the cached mask are reset together, so AddGistDisplays
            // applies any later non-zero request again.
            GUISubject.SubjectNodes.GISTSubjectNode.Instance.ActivateGISTViews.Value = 0;
            m_activeGISTViews = 0;

            SoftwarePatterns.Command command = null;

            command = new LASLife.Commands.CommandRemoveFilterPlugin(GUISubject.SubjectNodes.GISTSubjectNode.Instance.GISTEventFilter);
            command.Do();

            command = new LASLife.Commands.CommandRemoveFilterPlugin(GUISubject.SubjectNodes.GISTSubjectNode.Instance.PreviewFilter);
            command.Do();

            command = new LASLife.Commands.CommandRemoveFilterPlugin(GUISubject.SubjectNodes.GISTSubjectNode.Instance.GISTImageFilter);
            command.Do();
        }

        /// <summary>
        /// set size of panel child to fit into parent
        /// </summary>
        private void SetChildPanelSize()
        {
            // Shrinks the client area by 10 pixels on each side horizontally and by 25 vertically;
            // for example, 800x600 gives a 780x550 wizard with a 780x440 overview page.
            Rectangle r = new Rectangle(this.ClientRectangle.Location, this.ClientSize);
            r.Inflate(-10, -25);

            _Wizard.Location = new Point(5, 5);
            _Wizard.Size = new Size(r.Width, r.Height);
            _Wizard.OverViewPageSize = new Size(r.Width, r.Height - 110);
        }
        protected override void OnResize(EventArgs e)
        {
            base.OnResize (e);
            SetChildPanelSize ();
        }

        private void OnUpdateObserver(object sender, EventArgs e)
        {
            // enable events ok
            _Wizard.EnableAllSteps(ServerStateNode_Root.Instance.Acquire.ScanState.Value == (int)BRABETIX.EScanState.eScanIdle);
            // While a scan runs, all steps are disabled and closing is blocked; both are lifted
            // once the scan state is idle again.
            _Wizard.DisableCloseStep(ServerStateNode_Root.Instance.Acquire.ScanState.Value != (int)BRABETIX.EScanState.eScanIdle);

            // Each watched entry is checked separately, so one notification can run several of the
            // blocks below.
            if (_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.GIST.CurrentGISTStep))
            {
                UpdateGISTRegion();

                // Going back to step 1 removes all GIST displays.
                if (ServerStateNode_Root.Instance.Acquire.GIST.CurrentGISTStep.Value == 1)
                {
                    RemoveGistDisplays();
                }
            }

            if (_Observer.HasEntryChanged(GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID))
            {
                // A new tree selection while a scan is running past step 1 turns the selected
                // image into the preview and shows all three views; in any other case every
                // display is removed.
                if(ServerStateNode_Root.Instance.Acquire.ScanState.Value != (int)BRABETIX.EScanState.eScanIdle && ServerStateNode_Root.Instance.Acquire.GIST.CurrentGISTStep.Value != 1)
                {
                    // Runs only when a current image exists (non-zero ID) and differs from the
                    // selection. Setting SelectedElementID back to that image changes a watched
                    // entry again, and on that pass the IDs match, so this block is skipped.
                    if (ServerStateNode_Root.Instance.Acquire.ScanUpdate.CurrentDCImageID.Value != 0 &&
                        ServerStateNode_Root.Instance.Acquire.ScanUpdate.CurrentDCImageID.Value != GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID.Value)
                    {
                        GUISubject.SubjectNodes.GISTSubjectNode.Instance.PreviewImageID.Value = GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID.Value;
                        GUISubject.SubjectNodes.GISTSubjectNode.Instance.PreviewFilter.SetOutputImage(GUISubject.DataManager.RetrieveImage(GUISubject.SubjectNodes.GISTSubjectNode.Instance.PreviewImageID.Value));

                        // reset the input image count in the multiple viewer
                        for (int i = 0; i < MultipleViewerSubjectNode.Instance.DisplayArray.Count; i++)
                        {
                            MultipleViewerSubjectNode.Instance.DisplayArray[i].InputImageStatus.Value += 1;
                        }

                        GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID.Value = (int)ServerStateNode_Root.Instance.Acquire.ScanUpdate.CurrentDCImageID.Value;
                    }

                    // All three views are requested and AddGistDisplays is called directly; if the
                    // ActivateGISTViews change later reaches this handler, the cached mask turns
                    // that second call into a no-op.
                    GUISubject.SubjectNodes.GISTSubjectNode.Instance.ActivateGISTViews.Value = (int)GISTViewActivationFlags.GISTEvents | (int)GISTViewActivationFlags.GISTPreview | (int)GISTViewActivationFlags.GISTImage;
                    AddGistDisplays(GUISubject.SubjectNodes.GISTSubjectNode.Instance.ActivateGISTViews.Value);
                }
                else
                {
                    RemoveGistDisplays();

                    // Step 3 means step 1 is excluded, so this branch is reached only with the
                    // scanner idle; a selection other than the current image becomes the preview
                    // without changing the selection.
                    if(ServerStateNode_Root.Instance.Acquire.ScanUpdate.CurrentDCImageID.Value != GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID.Value &&
                        ServerStateNode_Root.Instance.Acquire.GIST.CurrentGISTStep.Value == 3)
                    {
                        GUISubject.SubjectNodes.GISTSubjectNode.Instance.PreviewImageID.Value = GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID.Value;
                        GUISubject.SubjectNodes.GISTSubjectNode.Instance.PreviewFilter.SetOutputImage(GUISubject.DataManager.RetrieveImage(GUISubject.SubjectNodes.GISTSubjectNode.Instance.PreviewImageID.Value));
                    }
                }
            }

            if (_Observer.HasEntryChanged(GUISubject.SubjectNodes.GISTSubjectNode.Instance.ActivateGISTViews))
            {
                AddGistDisplays(GUISubject.SubjectNodes.GISTSubjectNode.Instance.ActivateGISTViews.Value);
            }
        }

        private void UpdateGISTRegion()
        {
            // The step value is cast to the server step enumeration; only Setup enables the GIST
            // region, and every other step disables it.
            BRABETIX.EGIST_Step step = (BRABETIX.EGIST_Step)ServerStateNode_Root.Instance.Acquire.GIST.CurrentGISTStep.Get();
            
            GUISubject.GUISubjectNode.Instance.IsGISTRegionEnabled.Set((step == BRABETIX.EGIST_Step.Setup ? true : false));
        }

        protected override void Dispose(bool disposing)
        {
            // base.Dispose sets IsDisposed, so any further Dispose call does nothing, and that
            // includes not stopping the GIST executable again.
            if (!IsDisposed)
            {
                // A wait cursor is shown during teardown and is restored in finally even if a step
                // throws, although any step after the throw, StopGISTEXE among them, is then
                // skipped.
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    if (_Observer != null)
                    {
                        _Observer.Dispose();
                        _Observer = null;
                    }

                    if (_Wizard != null)
                    {
                        _Wizard.Dispose();
                        _Wizard = null;
                    }

                    base.Dispose (disposing);
                    Controls.Clear();
                    GC.ReRegisterForFinalize(this);

                    GISTCommand.Instance.StopGISTEXE();
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                }
            }		
        }
	}
}
