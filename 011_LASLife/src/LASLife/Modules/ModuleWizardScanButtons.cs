/*
 * Extends the scan button strip with a Stop Bleaching button that forwards clicks to the same Stop
 * subject node used by the regular stop button. The constructor registers that Stop node with the
 * base, hides the progress bar, subscribes to the ATL mode and then builds the button. Button
 * visibility is set from two places: the ATL-mode observer shows it only while the mode equals
 * Bleaching, and the CheckButtons override copies enabled, visible and text from the Stop node, so
 * whichever of the two runs last decides.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GUISubject.SubjectNodes;
using VelmeTro.GUI;
using GUISubject;
using GUISubject.Interfaces;

namespace LASLife.Modules
{
    /// <summary>
    /// Derived from ModuleScanButtons by adding stop bleaching button.
    /// </summary>
    public class ModuleWizardScanButtons: ModuleScanButtons
    {
        #region Attributes
            /// <summary>
            /// Created by CreateStopBleachingButton and null until then; placed inside
            /// m_scanButtons next to the series scan button.
            /// </summary>
            protected LMSButton m_StopBleaching;
            /// <summary>
            /// When true, CheckButtons does nothing at all, so neither the base buttons nor the
            /// Stop Bleaching button are refreshed from the subject nodes.
            /// </summary>
            protected bool m_DoNotCheckButton;
        #endregion

        #region Constructor
            public ModuleWizardScanButtons(bool bRegister) : base( bRegister )
            {

                ICurrentScanButtonsSubjectNode currentScanButtons = CurrentScanButtonsSubjectNode.Instance;
                RegisterScanButton(currentScanButtons.Stop);

                //Hide the progressbar
                m_ModuleProgressBar.Enabled = false;
                m_ModuleProgressBar.Visible = false;

                m_DoNotCheckButton = false;

                // Subscribing to the ATL mode lets OnUpdateObserver re-evaluate visibility
                // whenever the hardware server reports a mode change.
                m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.ATLMode);
                m_Observer.UpdateEvent += new SoftwarePatterns.ObserverUpdateHandler(OnUpdateObserver);
                // Runs last in the constructor; the call inside it to
                // CheckStopBleachingButtonVisibility sets the initial visibility from the current
                // mode.
                CreateStopBleachingButton();
                
            }
        #endregion Constructor

        #region Private functions
            /// <summary>
            /// Called when an observed subject node has changed its contents.
            /// </summary>
            /// <param name="sender">The observer.</param>
            /// <param name="e">EventArgs.</param>
            private void OnUpdateObserver(object sender, EventArgs e)
            {
                if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.ATLMode))
                {
                    CheckStopBleachingButtonVisibility();
                }
            }

            /// <summary>
            /// Stop Bleaching button
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            private void m_StopBleaching_Click(object sender, EventArgs e)
            {
                // Uses the same Stop node as the regular stop button, so stopping bleaching takes
                // the same path as a normal scan stop.
                CurrentScanButtonsSubjectNode.Instance.Stop.OnClick();
            }

        #endregion Private functions
        
        #region Event handlers
            protected override void OnResize(EventArgs e)
            {
                base.OnResize(e);
                
                // Keeps the button left of the series scan button on the same row: with the series
                // button at (400, 10) it lands at (260, 10), and its 135-pixel width ends at 395,
                // leaving a 5-pixel gap.
                m_StopBleaching.Location = new Point(m_SeriesScan.Location.X - 140, m_SeriesScan.Location.Y);
            }
        #endregion Event handler

        #region public functions
			
            public void CreateStopBleachingButton()
            {
                m_StopBleaching = new LMSButton();
                m_StopBleaching.FixButtonSize = ButtonSize.TripleSmall;
                m_StopBleaching.Size = new Size(135, 35);
                m_StopBleaching.Text = "Stop Bleaching";
                m_StopBleaching.Enabled = true;
                m_StopBleaching.Click += new EventHandler(m_StopBleaching_Click);
                m_scanButtons.Controls.Add(m_StopBleaching);
                CheckStopBleachingButtonVisibility();
            }

            /// <summary>
            /// Checks whether the Stop Bleaching buttons should be visible or not. This is the
            /// case when the stop bleaching job is running.
            /// </summary>
            private void CheckStopBleachingButtonVisibility()
            {
                // Compares the raw integer mode value with the Bleaching enum cast to int; any
                // other mode hides the button.
                m_StopBleaching.Visible = (int)BRABETIX.EATLUIMode.Bleaching == HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Value;
            }
        #endregion Public funtion
        #region Public properties
            public bool DoNotCheckButton
            {
                get { return m_DoNotCheckButton; }
                set { m_DoNotCheckButton = value; }
            }
        #endregion

        #region Overrides
            protected override void CheckButtons()
            {
                if (!m_DoNotCheckButton)
                {
                    base.CheckButtons();
                    // m_StopBleaching stays null until CreateStopBleachingButton has run, so calls
                    // made before that skip the sync.
                    if (m_StopBleaching != null)
                    {
                        ICurrentScanButtonsSubjectNode currentScanButtons = CurrentScanButtonsSubjectNode.Instance;
                        IScanButtonSubjectNode node = currentScanButtons.Stop;
                        // These values replace whatever visibility
                        // CheckStopBleachingButtonVisibility set from the ATL mode.
                        m_StopBleaching.Enabled = node.Enabled.Value;
                        m_StopBleaching.Visible = node.Visible.Value;
                        m_StopBleaching.Text    = node.Text.Value;
                    }
                }
            }
        #endregion
    }
}
