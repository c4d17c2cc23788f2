/*
 * Shows the FRAP bleaching options as four check boxes and a link that opens a floating ROI
 * configuration panel, and keeps the boxes in step with the server state nodes in both directions.
 * An observer registered on the FRAP capability and flag nodes drives updates from the server. A
 * change to a capability node re-runs InitControls and ResizeControls, and a change to a flag node
 * copies the new value into its check box. Each check box handler writes its state back to its
 * node and then calls Update on the observer. The constructor must call InitModule,
 * CreateControls, InitControls and ResizeControls in that order, because the last two read the
 * controls that CreateControls builds.
 */
using System.Windows.Forms;
using VelmeTro.GUI;
using CommonDataStructures;
using SoftwarePatterns;
using HWServerConnection;
using LASLife;

namespace LASLife.Modules
{
    public class ModuleFRAPBleachROIs : LMSControlPanel
    {
        /// <summary>
        /// Watches the FRAP nodes registered in the constructor and feeds OnUpdateObserver; Dispose
        /// releases it with the panel.
        /// </summary>
        private IObserver m_Observer;

        private LMSCheckBox m_CheckBoxFlyMode;
        private LMSCheckBox m_CheckBoxZoomIn;
        private LMSCheckBox m_CheckBoxBleachFormat;
        private LMSCheckBox m_CheckBoxBackgroundToZero;
        private LMSLinkLabel m_LLabelROIConfig;

        public ModuleFRAPBleachROIs()
        {
            // The handler is attached before any node is registered, so every registered node can
            // raise it.
            m_Observer = SubjectManager.CreateObserver("ModuleFRAPBleachROIs");
            m_Observer.UpdateEvent += OnUpdateObserver;
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FRAP.CanDoFlyMode);
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FRAP.CanDoChangeFormat);
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FRAP.CanDoZoomIn);
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FRAP.IsFlyModeEnabled);
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FRAP.IsZoomInEnabled);
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FRAP.IsChangeFormatEnabled);
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FRAP.IsSetBackGrd1ChnToZeroEnabled);
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FRAP.IsCellManipulationEnabled);
            m_Observer.Update();

            InitModule();
            CreateControls();
            InitControls();
            ResizeControls();
        }

        protected override void Dispose(bool disposing)
        {
            if (m_Observer != null)
            {
                m_Observer.Dispose();
            }
            base.Dispose(disposing);
        }

        private void OnUpdateObserver(object sender, System.EventArgs e)
        {
            // A capability change can alter which boxes are enabled and whether the zoom box is
            // visible, which changes the vertical spacing, so the layout is recomputed after the
            // controls are refreshed.
            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.FRAP.CanDoFlyMode) ||
                m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.FRAP.CanDoChangeFormat) ||
                m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.FRAP.CanDoZoomIn))
            {
                InitControls();
                ResizeControls();
            }
            // Each flag node is handled on its own, so a single update can refresh several boxes.
            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.FRAP.IsFlyModeEnabled))
            {
                m_CheckBoxFlyMode.Checked = (bool)ServerStateNode_Root.Instance.Acquire.FRAP.IsFlyModeEnabled.Get();
            }
            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.FRAP.IsZoomInEnabled))
            {
                m_CheckBoxZoomIn.Checked = (bool)ServerStateNode_Root.Instance.Acquire.FRAP.IsZoomInEnabled.Get();
            }
            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.FRAP.IsChangeFormatEnabled))
            {
                m_CheckBoxBleachFormat.Checked = (bool)ServerStateNode_Root.Instance.Acquire.FRAP.IsChangeFormatEnabled.Get();
            }
            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.FRAP.IsSetBackGrd1ChnToZeroEnabled))
            {
                m_CheckBoxBackgroundToZero.Checked = (bool)ServerStateNode_Root.Instance.Acquire.FRAP.IsSetBackGrd1ChnToZeroEnabled.Get();
            }
        }

        /// <summary>
        /// Pushes the user's choice to the server node, then calls Update on the observer so it
        /// takes in the new node state.
        /// </summary>
        private void m_CheckBoxFlyMode_CheckedChanged(object sender, System.EventArgs e)
        {
            ServerStateNode_Root.Instance.Acquire.FRAP.IsFlyModeEnabled.Set(m_CheckBoxFlyMode.Checked);
            m_Observer.Update();
        }

        private void m_CheckBoxZoomIn_CheckedChanged(object sender, System.EventArgs e)
        {
            ServerStateNode_Root.Instance.Acquire.FRAP.IsZoomInEnabled.Set(m_CheckBoxZoomIn.Checked);
            m_Observer.Update();
        }

        private void m_CheckBoxBleachFormat_CheckedChanged(object sender, System.EventArgs e)
        {
            ServerStateNode_Root.Instance.Acquire.FRAP.IsChangeFormatEnabled.Set(m_CheckBoxBleachFormat.Checked);
            m_Observer.Update();
        }

        private void m_CheckBoxBackgroundToZero_CheckedChanged(object sender, System.EventArgs e)
        {
            ServerStateNode_Root.Instance.Acquire.FRAP.IsSetBackGrd1ChnToZeroEnabled.Set(m_CheckBoxBackgroundToZero.Checked);
            m_Observer.Update();
        }

        /// <summary>
        /// Each click creates a new ROI configuration panel floated over the main frame.
        /// </summary>
        private void m_LLabelROIConfig_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ModuleROIConfig mdlROIConfig = new ModuleROIConfig();

            // The link stays disabled while that panel is open, so this panel opens only one at a
            // time; ROIConfig_Close enables it again.
            m_LLabelROIConfig.Enabled = false;
            // The close handler is attached before the panel is shown, so a close cannot be
            // missed.
            mdlROIConfig.Close += new System.EventHandler(this.ROIConfig_Close);
            mdlROIConfig.FloatPanel(LASLife.MainFrame.Instance, true);
        }

        /// <summary>
        /// Applies the edited ROIs only when the sender really is a ModuleROIConfig. The link is
        /// enabled again in every case, so any close event unlocks it.
        /// </summary>
        private void ROIConfig_Close(object sender, System.EventArgs e)
        {
            if (sender is ModuleROIConfig)
            {
                ((ModuleROIConfig)sender).ApplyChangesToROIs();
            }
            m_LLabelROIConfig.Enabled = true;
        }

        /// <summary>
        /// Sets the help topic, the control name and the panel title. IsCellManipulationEnabled is
        /// read only once here, so the title is fixed for the life of the panel.
        /// </summary>
        protected void InitModule()
        {
            this.LinkHelp("DLG_frap_bleach_method_of_bleaching.html");
            Name = "ModuleFRAPBleachROIs";
            bool isCellManipulation = (bool)ServerStateNode_Root.Instance.Acquire.FRAP.IsCellManipulationEnabled.Get();
            if (isCellManipulation)
            {
                Text = "Method of Area Manipulation";
            } else
            {
                Text = "Method of Bleaching";
            }
        }

        /// <summary>
        /// Builds the five controls, stacked at x=10 with 10 px gaps, plus a 15 px gap above the
        /// link. For example, with every box shown and 23 px tall: fly mode at y=40, zoom at 73,
        /// format at 106, background at 139 and the link at 177. These positions are only
        /// provisional, because ResizeControls at the end recomputes them from what is visible.
        /// </summary>
        protected void CreateControls()
        {
            bool isCellManipulation = (bool)ServerStateNode_Root.Instance.Acquire.FRAP.IsCellManipulationEnabled.Get();

            m_CheckBoxFlyMode = new LMSCheckBox();
            m_CheckBoxFlyMode.Name = "m_CheckBoxFlyMode";
            m_CheckBoxFlyMode.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            m_CheckBoxFlyMode.Text = "Fly mode";
            m_CheckBoxFlyMode.Location = new System.Drawing.Point(10, 40);
            m_CheckBoxFlyMode.Size = new System.Drawing.Size(200, 23);
            m_CheckBoxFlyMode.Checked = false;
            // The fly mode box is never shown in area manipulation mode, and no later code makes
            // it visible again.
            m_CheckBoxFlyMode.Visible = !isCellManipulation;//hidden for area manipulation
            m_CheckBoxFlyMode.CheckedChanged += new System.EventHandler(this.m_CheckBoxFlyMode_CheckedChanged);

            // Whether the zoom box is visible is taken from CanDoZoomIn at creation time;
            // InitControls can later show it.
            bool canDoZoomIn = (bool)ServerStateNode_Root.Instance.Acquire.FRAP.CanDoZoomIn.Get();
            m_CheckBoxZoomIn = new LMSCheckBox();
            m_CheckBoxZoomIn.Name = "m_CheckBoxZoomIn";
            m_CheckBoxZoomIn.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            m_CheckBoxZoomIn.Text = "Zoom In";
            m_CheckBoxZoomIn.Location = new System.Drawing.Point(10, m_CheckBoxFlyMode.Bottom + 10);
            m_CheckBoxZoomIn.Size = new System.Drawing.Size(200, 23);
            m_CheckBoxZoomIn.Checked = false;
            m_CheckBoxZoomIn.Visible = canDoZoomIn;
            m_CheckBoxZoomIn.CheckedChanged += new System.EventHandler(this.m_CheckBoxZoomIn_CheckedChanged);

            m_CheckBoxBleachFormat = new LMSCheckBox();
            m_CheckBoxBleachFormat.Name = "m_CheckBoxBleachFormat";
            m_CheckBoxBleachFormat.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            // In area manipulation mode the format box is labelled without the word "Bleach",
            // matching the panel title chosen in InitModule.
            if (isCellManipulation)
            {
                m_CheckBoxBleachFormat.Text = "Change Format";
            } else
            {
                m_CheckBoxBleachFormat.Text = "Change Bleach Format";
            }
            m_CheckBoxBleachFormat.Location = new System.Drawing.Point(10, m_CheckBoxZoomIn.Bottom + 10);
            m_CheckBoxBleachFormat.Size = new System.Drawing.Size(200, 23);
            m_CheckBoxBleachFormat.Checked = false;
            m_CheckBoxBleachFormat.Visible = true;
            m_CheckBoxBleachFormat.CheckedChanged += new System.EventHandler(this.m_CheckBoxBleachFormat_CheckedChanged);

            m_CheckBoxBackgroundToZero = new LMSCheckBox();
            m_CheckBoxBackgroundToZero.Name = "m_CheckBoxBackgroundToZero";
            m_CheckBoxBackgroundToZero.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            m_CheckBoxBackgroundToZero.Text = "Set background to zero";
            m_CheckBoxBackgroundToZero.Location = new System.Drawing.Point(10, m_CheckBoxBleachFormat.Bottom + 10);
            m_CheckBoxBackgroundToZero.Size = new System.Drawing.Size(200, 23);
            m_CheckBoxBackgroundToZero.Checked = false;
            m_CheckBoxBackgroundToZero.Visible = true;
            m_CheckBoxBackgroundToZero.CheckedChanged += new System.EventHandler(this.m_CheckBoxBackgroundToZero_CheckedChanged);

            m_LLabelROIConfig = new LMSLinkLabel();
            m_LLabelROIConfig.Name = "m_LLabelROIConfig";
            m_LLabelROIConfig.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            m_LLabelROIConfig.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            m_LLabelROIConfig.Location = new System.Drawing.Point(10, m_CheckBoxBackgroundToZero.Bottom + 15);
            m_LLabelROIConfig.AutoSize = true;
            m_LLabelROIConfig.Text = "ROI Configuration";
            m_LLabelROIConfig.Visible = true;
            m_LLabelROIConfig.Enabled = true;
            m_LLabelROIConfig.LinkClicked += new LinkLabelLinkClickedEventHandler(this.m_LLabelROIConfig_LinkClicked);

            // The controls are added in their top-to-bottom order.
            Controls.Add(m_CheckBoxFlyMode);
            Controls.Add(m_CheckBoxZoomIn);
            Controls.Add(m_CheckBoxBleachFormat);
            Controls.Add(m_CheckBoxBackgroundToZero);
            Controls.Add(m_LLabelROIConfig);

            ResizeControls();
        }

        /// <summary>
        /// Enables each option from its capability node. Its checked state is loaded only when that
        /// capability is present, so a disabled box keeps whatever value it had. The background box
        /// has no capability check and is always loaded from its node.
        /// </summary>
        protected void InitControls()
        {
            bool canDoFlyMode = (bool)ServerStateNode_Root.Instance.Acquire.FRAP.CanDoFlyMode.Get();
            m_CheckBoxFlyMode.Enabled = canDoFlyMode;
            if (canDoFlyMode)
            {
                m_CheckBoxFlyMode.Checked = (bool)ServerStateNode_Root.Instance.Acquire.FRAP.IsFlyModeEnabled.Get();
            }

            bool canDoZoomIn = (bool)ServerStateNode_Root.Instance.Acquire.FRAP.CanDoZoomIn.Get();
            m_CheckBoxZoomIn.Enabled = canDoZoomIn;
            if (canDoZoomIn)
            {
                // The zoom box is only ever made visible here, never hidden, so once shown it
                // stays shown.
                m_CheckBoxZoomIn.Visible = canDoZoomIn;
                m_CheckBoxZoomIn.Checked = (bool)ServerStateNode_Root.Instance.Acquire.FRAP.IsZoomInEnabled.Get();
            }

            bool canDoChangeFormat = (bool)ServerStateNode_Root.Instance.Acquire.FRAP.CanDoChangeFormat.Get();
            m_CheckBoxBleachFormat.Enabled = canDoChangeFormat;
            if (canDoChangeFormat)
            {
                m_CheckBoxBleachFormat.Checked = (bool)ServerStateNode_Root.Instance.Acquire.FRAP.IsChangeFormatEnabled.Get();
            }

            // No capability node governs this box, so it stays enabled and is always refreshed.
            m_CheckBoxBackgroundToZero.Checked = (bool)ServerStateNode_Root.Instance.Acquire.FRAP.IsSetBackGrd1ChnToZeroEnabled.Get();
        }

        /// <summary>
        /// Stacks the controls from y=40. A hidden box still gets a position but takes up no space,
        /// so the next control moves up into its place. Example: with fly mode hidden and the zoom
        /// box shown, zoom sits at 40, format at 73, background at 106 and the link at 139. The
        /// panel height is then fitted to the bottom of the link plus 10.
        /// </summary>
        private void ResizeControls()
        {
            int nextTop = 40;
            m_CheckBoxFlyMode.Location = new System.Drawing.Point(10, nextTop);
            if (m_CheckBoxFlyMode.Visible)
            {
                nextTop = m_CheckBoxFlyMode.Bottom + 10;
            }

            // The zoom box takes the top slot whenever the fly mode box is hidden.
            m_CheckBoxZoomIn.Location = new System.Drawing.Point(10, nextTop);
            if (m_CheckBoxZoomIn.Visible)
            {
                nextTop = m_CheckBoxZoomIn.Bottom + 10;
            }

            //additionally without condition
            m_CheckBoxBleachFormat.Location = new System.Drawing.Point(10, nextTop);
            nextTop = m_CheckBoxBleachFormat.Bottom + 10;

            m_CheckBoxBackgroundToZero.Location = new System.Drawing.Point(10, nextTop);
            nextTop = m_CheckBoxBackgroundToZero.Bottom + 10;

            m_LLabelROIConfig.Location = new System.Drawing.Point(10, nextTop);
            nextTop = m_LLabelROIConfig.Bottom;
            // Setting Height raises a resize, which calls this method again through OnResize.
            // Comparing first means the second pass finds the height already correct and stops
            // there.
            if (Height != nextTop+10)
            {
                Height = nextTop + 10;
            }
            // Keeps the width at least 240 while never shrinking a wider panel; once it is 240 or
            // more, this assignment does not change the size.
            Width = System.Math.Max(Width, 240);
        }

        /// <summary>
        /// Lays the controls out again after every resize, including the resizes that
        /// ResizeControls itself causes by changing Height.
        /// </summary>
        protected override void OnResize(System.EventArgs e)
        {
            base.OnResize(e);
            ResizeControls();
        }

    }
}
