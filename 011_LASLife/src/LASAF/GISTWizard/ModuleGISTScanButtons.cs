/*
 * Builds a wizard scan bar of five state buttons (Live, Acquire, Pump, Scan Image, Scan ROI) and a
 * progress module on an inner fill-docked panel. It keeps the buttons in step with the shared
 * scan-button nodes Live and WizardSpecial1 to WizardSpecial4. An observer on each node's Checked,
 * Enabled, Text and Visible entries calls CheckButtons, which copies those values onto the
 * buttons. Clicks go the other way: each handler calls OnClick on its node, unless CheckButtons is
 * running. On resize only the progress module is laid out again, to fill the space between the
 * Live and Pump buttons.
 */
using System;
using System.Text;
using System.Windows.Forms;
using VelmeTro.GUI;
using SoftwarePatterns;
using LASLife.Modules;

namespace LASAF.GISTWizard
{
	public class ModuleGISTScanButtons:RALVONOPanel 
	{

		/// <summary>
		/// One observer watches four entries on each of five nodes; any change reruns CheckButtons.
		/// </summary>
		protected IObserver m_Observer = null;
        protected LMSStateInfoControl ButtonAcquire;
        protected LMSStateInfoControl ButtonPump;
        protected LMSStateInfoControl ButtonScanImage;
        protected LMSStateInfoControl ButtonScanROI;
        protected LMSStateInfoControl ButtonLive;
        protected ModuleProgressBar m_ModuleProgressBar;
        protected RALVONOPanel m_scanButtons;

        /// <summary>
        /// True only while CheckButtons copies node state onto the buttons; in that window the
        /// click handlers drop clicks instead of forwarding them.
        /// </summary>
        private bool m_bButtonChecking = false;


        #region " Constructors "

        public ModuleGISTScanButtons():base(true)
		{
            m_Observer = SubjectManager.CreateObserver("ModuleScanButtons");
            m_Observer.UpdateEvent += new SoftwarePatterns.ObserverUpdateHandler(this.OnUpdateObserver);
            GUISubject.Interfaces.ICurrentScanButtonsSubjectNode CSBSubjectNode = GUISubject.SubjectNodes.CurrentScanButtonsSubjectNode.Instance;

            RegisterScanButton(CSBSubjectNode.Live);
            RegisterScanButton(CSBSubjectNode.WizardSpecial1);
            RegisterScanButton(CSBSubjectNode.WizardSpecial2);
            RegisterScanButton(CSBSubjectNode.WizardSpecial3);
            RegisterScanButton(CSBSubjectNode.WizardSpecial4);

            // Creation order matters: Pump and ScanImage take their size and position from
            // ButtonAcquire, and the progress bar sits between ButtonLive and ButtonPump, so those
            // buttons must exist first.
            CreateScanButtonsPanel();
            CreateLiveButton();
            CreateAcquireButton();
            CreatePumpButton();
            CreateScanImageButton();
            CreateScanROIButton();
            
            // Progress bar:
            CreateScanProgress();
            // Loads the current node state into the new buttons, so they do not keep their
            // creation defaults until the first change notification.
            CheckButtons();
		}


        /// <summary>
        /// OnUpdateObserver does not check which entry changed, so a change in any of these four
        /// makes CheckButtons rewrite all five buttons.
        /// </summary>
        protected void RegisterScanButton(GUISubject.Interfaces.IScanButtonSubjectNode Node)
        {
            m_Observer.Register(Node.Checked);
            m_Observer.Register(Node.Enabled);
            m_Observer.Register(Node.Text);
            m_Observer.Register(Node.Visible);
        }


        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            ResizeControls();
        }


        /// <summary>
        /// The bar is anchored only Left and Top, so it does not stretch. The buttons to its right
        /// are right-anchored and move on resize, so its width is recomputed here to fill the gap
        /// again.
        /// </summary>
        protected virtual void ResizeControls()
        {
            // Progress bar:
            m_ModuleProgressBar.Location = new System.Drawing.Point(ButtonLive.Right + 20, 8);
            int Space2TheRight = ButtonPump.Left;
            // Width is the gap between the two buttons less 20 on each side: with ButtonLive at x
            // 8 and 90 wide the bar starts at 118, and if ButtonPump.Left is 500 the bar is 500 -
            // 118 - 20 = 362 wide.
            m_ModuleProgressBar.Size = new System.Drawing.Size(Space2TheRight - m_ModuleProgressBar.Location.X - 20, 60);
            m_ModuleProgressBar.Visible = true;
        }


        private void OnUpdateObserver(object sender, EventArgs e)
        {
           CheckButtons();
        }


       protected void CreateScanProgress()
        {
            // The progress module is handed the shared Progress and RemainingTimeString entries
            // directly; this panel never feeds it values.
            m_ModuleProgressBar = new ModuleProgressBar(GUISubject.GUISubjectNode.Instance.Progress, GUISubject.GUISubjectNode.Instance.RemainingTimeString);
            m_scanButtons.Controls.Add(m_ModuleProgressBar);
            m_ModuleProgressBar.Location = new System.Drawing.Point(ButtonLive.Right + 20, 8);
            int Space2TheRight = ButtonPump.Left;
            m_ModuleProgressBar.Size = new System.Drawing.Size(Space2TheRight - m_ModuleProgressBar.Location.X - 20, 60);
            m_ModuleProgressBar.Visible = true;
            m_ModuleProgressBar.Anchor = AnchorStyles.Left | AnchorStyles.Top;
          }


        protected override void Dispose(bool disposing)
		{
			// The observer is released and base.Dispose called only on an explicit dispose, not on
			// the finalizer path where disposing is false.
			if (disposing) 
			{
				if (null!=m_Observer)
				{
					m_Observer.Dispose();
				}
				base.Dispose (disposing);
			}
		}


        private void CreateScanButtonsPanel()
        {
                m_scanButtons = new VelmeTro.GUI.RALVONOPanel();
                this.Controls.Add(m_scanButtons);
            // Dock Fill sizes the panel to this control's client area during layout, so the
            // explicit size applies only until layout runs.
            m_scanButtons.Dock = DockStyle.Fill;
            m_scanButtons.Size = new System.Drawing.Size(799, 90);
            m_scanButtons.Visible = true;
        }


        protected void CreateAcquireButton()
        {
            ButtonAcquire = new LMSStateInfoControl();
            // As a right-anchored button it keeps its distance from the right edge when the panel
            // resizes, and ResizeControls depends on that.
            ButtonAcquire.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Top) | AnchorStyles.Right);
            ButtonAcquire.FixSize = StateInfoSize.Fix100;
            ButtonAcquire.Location = new System.Drawing.Point((this.Width - ButtonAcquire.Width) - 16, 8);
            ButtonAcquire.Size = new System.Drawing.Size(140, 35);
            ButtonAcquire.Text = "Start Acquisition";
            ButtonAcquire.Enabled = true;
            ButtonAcquire.Click += new System.EventHandler(Acquisition_Click);
            m_scanButtons.Controls.Add(ButtonAcquire);
            ButtonAcquire.BringToFront();
        }


        public void CreateLiveButton()
        {
            ButtonLive = new LMSStateInfoControl();
            ButtonLive.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Top) | AnchorStyles.Left);
            ButtonLive.FixSize = StateInfoSize.Fix100;
            ButtonLive.Location = new System.Drawing.Point(8, 8);
            ButtonLive.Size = new System.Drawing.Size(90, 35);
            // The caption comes from the resource library at creation; CheckButtons later
            // overwrites every caption with the node's Text value.
            ButtonLive.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleScanButtons_Live");
            ButtonLive.Click += new System.EventHandler(ButtonLive_Click);
            m_scanButtons.Controls.Add(ButtonLive);
        }


        public void CreatePumpButton()
        {
            ButtonPump = new LMSStateInfoControl();
            ButtonPump.FixSize = StateInfoSize.Fix100;
            ButtonPump.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Top) | AnchorStyles.Right);
            ButtonPump.Size = ButtonAcquire.Size;
            // Placed 16 pixels left of ButtonAcquire and given the same size, 140 by 35.
            ButtonPump.Location = new System.Drawing.Point(ButtonAcquire.Left - ButtonPump.Width - 16, 8);
            ButtonPump.Text = "Start Pumping";
            ButtonPump.Enabled = true;
            ButtonPump.Click += new System.EventHandler(Pump_Click);
            m_scanButtons.Controls.Add(ButtonPump);
            ButtonPump.BringToFront();
        }


        protected void CreateScanROIButton()
        {
            ButtonScanROI = new LMSStateInfoControl();
            ButtonScanROI.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Top) | AnchorStyles.Right);
            ButtonScanROI.FixSize = StateInfoSize.Fix100;
            ButtonScanROI.Location = new System.Drawing.Point((this.Width - ButtonAcquire.Width) - 16, 8);
            ButtonScanROI.Size = new System.Drawing.Size(140, 35);
            ButtonScanROI.Text = "Scan ROI";
            ButtonScanROI.Enabled = true;
            ButtonScanROI.Click += new System.EventHandler(ScanROI_Click);
            m_scanButtons.Controls.Add(ButtonScanROI);
            ButtonScanROI.BringToFront();
        }


        public void CreateScanImageButton()
        {
            ButtonScanImage = new LMSStateInfoControl();
            ButtonScanImage.FixSize = StateInfoSize.Fix100;
            ButtonScanImage.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Top) | AnchorStyles.Right);
            ButtonScanImage.Size = ButtonAcquire.Size;
            ButtonScanImage.Location = new System.Drawing.Point(ButtonAcquire.Left - ButtonPump.Width - 16, 8);
            ButtonScanImage.Text = "Scan Image";
            ButtonScanImage.Enabled = true;
            ButtonScanImage.Click += new System.EventHandler(ScanImage_Click);
            m_scanButtons.Controls.Add(ButtonScanImage);
            ButtonScanImage.BringToFront();
        }


        #endregion


        #region " Event Handling "

        private void ButtonLive_Click(object sender, System.EventArgs e)
        {
            // A click raised while CheckButtons is writing state is traced and dropped, so it is
            // not passed on to the node.
            if (m_bButtonChecking)
            {
                DebugTracer DT = new DebugTracer();
                DT.Write("Button Checking!");
                DT.Trace();
                return;
            }
            // The button does not change its own state here; its Checked, Enabled, Visible and
            // Text come only from CheckButtons.
            GUISubject.SubjectNodes.CurrentScanButtonsSubjectNode.Instance.Live.OnClick();
        }


        private void Acquisition_Click(object sender, System.EventArgs e)
        {
            if (m_bButtonChecking)
            {
                DebugTracer DT = new DebugTracer();
                DT.Write("Button Checking!");
                DT.Trace();
                return;
            }
            // Acquire maps to WizardSpecial4, the same node CheckButtons reads for ButtonAcquire.
            GUISubject.SubjectNodes.CurrentScanButtonsSubjectNode.Instance.WizardSpecial4.OnClick();
        }

        private void Pump_Click(object sender, System.EventArgs e)
        {
            if (m_bButtonChecking)
            {
                DebugTracer DT = new DebugTracer();
                DT.Write("Button Checking!");
                DT.Trace();
                return;
            }
            // Pump maps to WizardSpecial3, matching CheckButtons.
            GUISubject.SubjectNodes.CurrentScanButtonsSubjectNode.Instance.WizardSpecial3.OnClick();
        }

        private void ScanImage_Click(object sender, System.EventArgs e)
        {
            if (m_bButtonChecking)
            {
                DebugTracer DT = new DebugTracer();
                DT.Write("Button Checking!");
                DT.Trace();
                return;
            }
            // ScanImage maps to WizardSpecial1, matching CheckButtons.
            GUISubject.SubjectNodes.CurrentScanButtonsSubjectNode.Instance.WizardSpecial1.OnClick();
        }

        private void ScanROI_Click(object sender, System.EventArgs e)
        {
            if (m_bButtonChecking)
            {
                DebugTracer DT = new DebugTracer();
                DT.Write("Button Checking!");
                DT.Trace();
                return;
            }
            // ScanROI maps to WizardSpecial2, matching CheckButtons.
            GUISubject.SubjectNodes.CurrentScanButtonsSubjectNode.Instance.WizardSpecial2.OnClick();
        }

        #endregion


        protected void CheckButtons()
        {
            // Copies Checked, Enabled, Visible and Text from each node onto its button, in the
            // order Acquire, Pump, Live, ScanImage, ScanROI.
            try
            {
                // Set before any button property is written, so the click handlers ignore clicks
                // raised while the buttons are being updated.
                m_bButtonChecking = true;
                GUISubject.Interfaces.ICurrentScanButtonsSubjectNode CSBSubjectNode = GUISubject.SubjectNodes.CurrentScanButtonsSubjectNode.Instance;

                // Acquire
                GUISubject.Interfaces.IScanButtonSubjectNode ISBSubjectNode = CSBSubjectNode.WizardSpecial4;
                ButtonAcquire.Checked = ISBSubjectNode.Checked.Value;
                ButtonAcquire.Enabled = ISBSubjectNode.Enabled.Value;
                ButtonAcquire.Visible = ISBSubjectNode.Visible.Value;
                ButtonAcquire.Text = ISBSubjectNode.Text.Value;

                // Pump
                ISBSubjectNode = CSBSubjectNode.WizardSpecial3;
                ButtonPump.Checked = ISBSubjectNode.Checked.Value;
                ButtonPump.Enabled = ISBSubjectNode.Enabled.Value;
                ButtonPump.Visible = ISBSubjectNode.Visible.Value;
                ButtonPump.Text = ISBSubjectNode.Text.Value;

                // Live
                ISBSubjectNode = CSBSubjectNode.Live;
                ButtonLive.Checked = ISBSubjectNode.Checked.Value;
                ButtonLive.Enabled = ISBSubjectNode.Enabled.Value;
                ButtonLive.Visible = ISBSubjectNode.Visible.Value;
                ButtonLive.Text = ISBSubjectNode.Text.Value;

                // ScanImage
                ISBSubjectNode = CSBSubjectNode.WizardSpecial1;
                ButtonScanImage.Checked = ISBSubjectNode.Checked.Value;
                ButtonScanImage.Enabled = ISBSubjectNode.Enabled.Value;
                ButtonScanImage.Visible = ISBSubjectNode.Visible.Value;
                ButtonScanImage.Text = ISBSubjectNode.Text.Value;

                // ScanROI
                ISBSubjectNode = CSBSubjectNode.WizardSpecial2;
                ButtonScanROI.Checked = ISBSubjectNode.Checked.Value;
                ButtonScanROI.Enabled = ISBSubjectNode.Enabled.Value;
                ButtonScanROI.Visible = ISBSubjectNode.Visible.Value;
                ButtonScanROI.Text = ISBSubjectNode.Text.Value;
            }
            catch(Exception e)
            {
                // The exception is traced and swallowed. Buttons after the failing one keep their
                // previous state, and the finally block clears the flag either way.
                m_bButtonChecking = false;
                DebugTracer DT = new DebugTracer();
                DT.Write(e);
                DT.Trace();
            }
            finally
            {
                m_bButtonChecking = false;
            }

        }

    }
}
