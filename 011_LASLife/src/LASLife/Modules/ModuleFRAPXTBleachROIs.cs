using System;
using System.Drawing;
using System.Windows.Forms;
using SoftwarePatterns;
using VelmeTro.GUI;

namespace LASLife.Modules
{
    /// <summary>
    /// Module that exposes the "Frap Bleach" setup
    /// </summary>
    public class ModuleFRAPXTBleachROIs : LMSControlPanel
    {
        #region members

        /// <summary>
        /// Observer to HW server to detect whether fly mode can be atived
        /// </summary>
        private IObserver m_Observer = null;

        /// <summary>
        /// GUI: Check box for enabling "fly" mode
        /// </summary>
        private LMSCheckBox m_CheckBoxFlyMode = null;

        /// <summary>
        /// GUI: Check box for enabling "zoom in" mode
        /// </summary>
        private LMSCheckBox m_CheckBoxZoomIn = null;

        /// <summary>
        /// GUI: Check box for enabling "Change Bleach Format" mode
        /// </summary>
        private LMSCheckBox m_CheckBoxBleachFormat = null;

        /// <summary>
        /// GUI: Check box for enabling "Background to Zero" mode
        /// </summary>
        private LMSCheckBox m_CheckBoxBackgroundToZero = null;

        /// <summary>
        /// GUI: Link Label to edit the ROI pattern
        /// </summary>
        private LMSLinkLabel m_LLabelROIConfig = null;

        #endregion

        #region methods / events

        /// <summary>
        /// Constructor
        /// </summary>
        public ModuleFRAPXTBleachROIs()
        {
            // The observer is set up before the controls exist. CreateControls must run before
            // InitControls and ResizeControls, because both dereference the check boxes.
            m_Observer = SubjectManager.CreateObserver("ModuleFRAPBleachROIs");
            m_Observer.UpdateEvent += OnUpdateObserver;
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP_XT.CanDoFlyMode);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP_XT.IsFlyModeEnabled);
	         m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP_XT.CanDoSetBackGrd1ChnToZero);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP_XT.IsSetBackGrd1ChnToZeroEnabled);
            m_Observer.Update();

            InitModule();
            CreateControls();
            InitControls();
            ResizeControls();
        }

        /// <summary>
        /// Overriden in order to free some resources
        /// </summary>
        /// <param name="disposing">True if Module shall dispose itself</param>
        protected override void Dispose(bool disposing)
        {
            // The observer is disposed before the base class, so no server update reaches controls
            // that are being torn down.
            if (m_Observer != null) ((System.IDisposable)m_Observer).Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Observer for HW server (enable and check states of the check boxes changed)
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event argument</param>
        private void OnUpdateObserver(object sender, System.EventArgs e)
        {
            // A change in either capability rereads all four capabilities and their states in
            // InitControls, not only the one that changed.
            if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP_XT.CanDoFlyMode) ||
                m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP_XT.CanDoSetBackGrd1ChnToZero))
            {
                InitControls();
            }
            if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP_XT.IsFlyModeEnabled))
            {
                // This mirrors the server value into the box. If that raises CheckedChanged, the
                // handler writes the same value back, so the round trip ends there.
                m_CheckBoxFlyMode.Checked = (bool) HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP_XT.IsFlyModeEnabled.Get();
            }
            if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP_XT.IsSetBackGrd1ChnToZeroEnabled))
            {
                m_CheckBoxBackgroundToZero.Checked = (bool)HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP_XT.IsSetBackGrd1ChnToZeroEnabled.Get();
            }
        }

        /// <summary>
        /// Sets the register HWSever bool for enabling fly mode if the associated GUI element is en-/disbaled
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">Event arguments</param>
        void m_CheckBoxFlyMode_CheckedChanged(object sender, System.EventArgs e)
        {
            // The server flag follows the box state; server changes flow back through
            // OnUpdateObserver.
            HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP_XT.IsFlyModeEnabled.Set(m_CheckBoxFlyMode.Checked);
            // The observer is updated right after the write, so this panel sees its own change
            // like any other server change.
            m_Observer.Update();
        }

        /// <summary>
        /// Sets the register HWSever bool for enabling zoom in if the associated GUI element is en-/disbaled
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">Event arguments</param>
        void m_CheckBoxZoomIn_CheckedChanged(object sender, System.EventArgs e)
        {
            // Unlike fly mode and background to zero, zoom in is not registered with the observer,
            // so server-side changes to it reach the box only through InitControls.
            HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP_XT.IsZoomInEnabled.Set(m_CheckBoxZoomIn.Checked);
            m_Observer.Update();
        }

        /// <summary>
        /// Sets the register HWSever bool for enabling the bleach format change if the associated GUI element is en-/disbaled
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">Event arguments</param>
        void m_CheckBoxBleachFormat_CheckedChanged(object sender, System.EventArgs e)
        {
            // The change format flag is also not observed, so its box is refreshed only when
            // InitControls runs.
            HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP_XT.IsChangeFormatEnabled.Set(m_CheckBoxBleachFormat.Checked);
            m_Observer.Update();
        }

        /// <summary>
        /// Sets the register HWSever 1 channel background to zero if the associated GUI element is en-/disbaled
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">Event arguments</param>
        void m_CheckBoxBackgroundToZero_CheckedChanged(object sender, System.EventArgs e)
        {
            // This is the background to zero counterpart of the fly mode handler. The observer
            // sees the write on the following Update.
            HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP_XT.IsSetBackGrd1ChnToZeroEnabled.Set(m_CheckBoxBackgroundToZero.Checked);
            m_Observer.Update();
        }

        ///<summary>
        /// Event: Link text to edit roi pattern clicked.
        ///</summary>
        ///<param name="sender">sender</param>
        ///<param name="e">Event arguments</param>
        void m_LLabelROIConfig_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            ModuleROIConfig roiConf = new ModuleROIConfig();
            // The link stays disabled while the ROI panel is floating, so only one such panel is
            // opened from here at a time. ROIConfig_Close enables it again.
            m_LLabelROIConfig.Enabled = false;
            // The close handler is attached before the panel is floated, so a close that happens
            // during FloatPanel is not missed.
            roiConf.Close += new System.EventHandler(this.ROIConfig_Close);
            roiConf.FloatPanel(LASLife.MainFrame.Instance, true);
        }

        /// <summary>
        /// EventHandler is invoked on closing the ROI configuration panel
        ///</summary>
        ///<param name="sender">Sender</param>
        ///<param name="e">Event arg</param>
        private void ROIConfig_Close(Object sender, System.EventArgs e)
        {
            // ROI changes are applied only when the closing sender really is a ModuleROIConfig.
            // The link is re-enabled in every case.
            if (sender is ModuleROIConfig)
            {
                ((ModuleROIConfig)sender).ApplyChangesToROIs();
            }

            m_LLabelROIConfig.Enabled = true;
        }


        #region overriden methods of LMSModuleControl

        /// <summary>
        /// Initialises the LASAF module. 
        /// </summary>
        protected void InitModule()
        {
            // This sets the help page, the name and the caption that the host shows for this
            // module.
            base.LinkHelp("DLG_frap_xt_bleach_method_of_bleaching.html");
            this.Name = "ModuleFRAP_XTBleachROIs";

            this.Text = "Method of Bleaching";
        }

        /// <summary>
        /// Initializes controls in this module
        /// </summary>
        protected void CreateControls()
        {
            m_CheckBoxFlyMode = new LMSCheckBox();
            m_CheckBoxFlyMode.Name = "m_CheckBoxFlyMode";
            m_CheckBoxFlyMode.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            m_CheckBoxFlyMode.Text = "Fly mode";
            m_CheckBoxFlyMode.Location = new Point(10, 40);
            m_CheckBoxFlyMode.Size = new Size(200, 23);
            // The check state is set before the CheckedChanged handler is attached, so building
            // the controls writes nothing to the server.
            m_CheckBoxFlyMode.Checked = false;
            m_CheckBoxFlyMode.Visible = true;
            m_CheckBoxFlyMode.CheckedChanged += new System.EventHandler(this.m_CheckBoxFlyMode_CheckedChanged);

            // show this checkbox only if zoom in is allowed
            bool canDoZoomIn = (bool)HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP.CanDoZoomIn.Get();
            m_CheckBoxZoomIn = new LMSCheckBox();
            m_CheckBoxZoomIn.Name = "m_CheckBoxZoomIn";
            m_CheckBoxZoomIn.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            m_CheckBoxZoomIn.Text = "Zoom In";
            m_CheckBoxZoomIn.Location = new Point(10, m_CheckBoxFlyMode.Bottom + 10);
            m_CheckBoxZoomIn.Size = new Size(200, 23);
            m_CheckBoxZoomIn.Checked = false;
            m_CheckBoxZoomIn.Visible = canDoZoomIn;
            m_CheckBoxZoomIn.CheckedChanged +=new System.EventHandler(this.m_CheckBoxZoomIn_CheckedChanged);

            m_CheckBoxBleachFormat = new LMSCheckBox();
            m_CheckBoxBleachFormat.Name = "m_CheckBoxBleachFormat";
            m_CheckBoxBleachFormat.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            m_CheckBoxBleachFormat.Text = "Change Bleach Format";
            m_CheckBoxBleachFormat.Location = new Point(10, m_CheckBoxZoomIn.Bottom + 10);
            m_CheckBoxBleachFormat.Size = new Size(200, 23);
            m_CheckBoxBleachFormat.Checked = false;
            m_CheckBoxBleachFormat.Visible = true;
            m_CheckBoxBleachFormat.CheckedChanged += new System.EventHandler(this.m_CheckBoxBleachFormat_CheckedChanged);


            m_CheckBoxBackgroundToZero= new LMSCheckBox();
            m_CheckBoxBackgroundToZero.Name = "m_CheckBoxBackgroundToZero";
            m_CheckBoxBackgroundToZero.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            m_CheckBoxBackgroundToZero.Text = "Set background to zero";
            m_CheckBoxBackgroundToZero.Location = new Point(10, m_CheckBoxBleachFormat.Bottom + 10);
            m_CheckBoxBackgroundToZero.Size = new Size(200, 23);
            m_CheckBoxBackgroundToZero.Checked = false;
            m_CheckBoxBackgroundToZero.Visible = true;
            m_CheckBoxBackgroundToZero.CheckedChanged += new System.EventHandler(this.m_CheckBoxBackgroundToZero_CheckedChanged);

            // link to the ROI configuration
            m_LLabelROIConfig = new LMSLinkLabel();
            m_LLabelROIConfig.Name = "m_LLabelROIConfig";
            m_LLabelROIConfig.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            m_LLabelROIConfig.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // The link gets 15 pixels of spacing here, but ResizeControls later places it with 10,
            // and that value holds once the panel has been laid out.
            m_LLabelROIConfig.Location = new Point(10, m_CheckBoxBackgroundToZero.Bottom + 15);
            m_LLabelROIConfig.AutoSize = true;
            m_LLabelROIConfig.Text = "ROI Configuration";
            m_LLabelROIConfig.Visible = true;
            m_LLabelROIConfig.Enabled = true;
            m_LLabelROIConfig.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.m_LLabelROIConfig_LinkClicked);

            this.Controls.Add(m_CheckBoxFlyMode);
            // The zoom-in box is only added to the panel when zoom in is allowed, while its
            // visibility was already set from the same flag.
            if (canDoZoomIn)
            {
                this.Controls.Add(m_CheckBoxZoomIn);
            }
            this.Controls.Add(m_CheckBoxBleachFormat);
            this.Controls.Add(m_CheckBoxBackgroundToZero);
            this.Controls.Add(m_LLabelROIConfig);
            ResizeControls();
        }

        /// <summary>
        /// Initialize the content of the controls
        /// </summary>
        protected void InitControls()
        {
            bool canDoFly = (bool)HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP_XT.CanDoFlyMode.Get();
            m_CheckBoxFlyMode.Enabled = canDoFly;
            // When the mode is not allowed, the box is disabled and keeps whatever check state it
            // had before.
            if (canDoFly)
            {
                m_CheckBoxFlyMode.Checked = (bool)HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP_XT.IsFlyModeEnabled.Get();
            }
            bool canDoZoomIn = (bool)HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP_XT.CanDoZoomIn.Get();
            m_CheckBoxZoomIn.Enabled = canDoZoomIn;
            if (canDoZoomIn)
            {
                m_CheckBoxZoomIn.Checked = (bool)HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP_XT.IsZoomInEnabled.Get();
            }
            bool canDoBleachFormat = (bool)HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP_XT.CanDoChangeFormat.Get();
            m_CheckBoxBleachFormat.Enabled = canDoBleachFormat;
            if (canDoBleachFormat)
            {
                m_CheckBoxBleachFormat.Checked = (bool)HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP_XT.IsChangeFormatEnabled.Get();
            }

            // Background to zero follows the same rule as the other modes: disabled when not
            // allowed, and checked from the server only when allowed.
            bool canDoSetBackGrd1ChnToZero = (bool)HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP_XT.CanDoSetBackGrd1ChnToZero.Get();
            m_CheckBoxBackgroundToZero.Enabled = canDoSetBackGrd1ChnToZero;
            if (canDoSetBackGrd1ChnToZero)
            {
                m_CheckBoxBackgroundToZero.Checked = (bool)HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP_XT.IsSetBackGrd1ChnToZeroEnabled.Get();
            }
            
        }


        /// <summary>
        /// Resize the control when the bounding box has changed.
        /// </summary>
        /// <param name="e">Event</param>
        protected override void OnResize(System.EventArgs e)
        {
            base.OnResize(e);
            // The base resize runs first, and then the controls are laid out again for the new
            // bounds.
            ResizeControls();
        }

        /// <summary>
        /// Resizes the controls
        /// </summary>
        private void ResizeControls()
        {
            // The layout is rebuilt from the top on every resize, so positions depend only on the
            // box heights and zoom-in visibility, never on earlier positions.
            int y = 40;
            m_CheckBoxFlyMode.Location = new Point(10, y);
            y = m_CheckBoxFlyMode.Bottom + 10;
            m_CheckBoxZoomIn.Location = new Point(10, y);

            // When the zoom-in box is hidden, y is not advanced, so the bleach format box takes
            // its slot. For example, fly mode sits at 40 with height 23, so its bottom is 63 and y
            // becomes 73. Zoom in is placed at 73; if it is visible, y moves to 96 + 10 = 106,
            // otherwise bleach format also starts at 73.
            if (m_CheckBoxZoomIn.Visible)
            {
              y = m_CheckBoxZoomIn.Bottom + 10;
            }
            m_CheckBoxBleachFormat.Location = new Point(10, y);
            y = m_CheckBoxBleachFormat.Bottom + 10;
            m_CheckBoxBackgroundToZero.Location = new Point(10, y);
            y = m_CheckBoxBackgroundToZero.Bottom + 10;
            m_LLabelROIConfig.Location = new Point(10, y);
            y = m_LLabelROIConfig.Bottom;
            // Setting Height raises a resize, which calls this method again through OnResize. The
            // comparison stops that second pass from setting the height once more.
            if (this.Height != y + 10)
            {
                this.Height = y + 10;
            }
            // This only ever widens the panel, to at least 240 pixels, so the 200-pixel check
            // boxes placed at x = 10 always fit.
            this.Width = Math.Max(this.Width, 240);
        }

        #endregion
        #endregion
    }
}
