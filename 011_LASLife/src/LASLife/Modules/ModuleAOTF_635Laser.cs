/*
 * Shows a single on/off state control that switches the shutter of the 635 light source, plus a
 * hidden link label, with no wheels or sliders. Register subscribes the observer to the shutter's
 * can-do, active and blocked entries. UpdateObserver mirrors changes of those entries into the
 * control's checked and enabled state. In the other direction, the CheckedChanged handler writes
 * user clicks back to the active entry and then calls m_Observer.Update.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using VelmeTro.GUI;
using SoftwarePatterns;
using GUISubject;
using GUISubject.Helper;


using HWServerConnection;

using BRABETIX;

namespace LASLife.Modules
{
    public class ModuleAOTF_635Laser : ModuleAOTFObserver
    {
        public event System.EventHandler LinkLabelClicked;

        public ModuleAOTF_635Laser(ServerStateNode_AOTF NodeAotf)
            : base(NodeAotf)
        {
            Register();
            // RelocateControls reads m_LLabelLaser and m_StateInfo_Shutter, so both must already
            // exist when the constructor reaches this call.
            RelocateControls();
        }

        public ModuleAOTF_635Laser() 
            : base(ELightSourceQualifier.eLightSourceQualifierC635AOTF)
        {
            Register();
            RelocateControls();
        }

        private void Register()
        {
            m_Observer.Register(ShutterHelper.GetShutterCanDo(LightSourceQualifier));
            m_Observer.Register(ShutterHelper.GetShutterActive(LightSourceQualifier));
            m_Observer.Register(ShutterHelper.GetShutterBlocked(LightSourceQualifier));
        }

        protected override void UpdateObserver(System.Object source, System.EventArgs e)
        {
            base.UpdateObserver(source, e);
            bool bActive = false;

            // A blocked shutter overrides the active flag. Active true and blocked true shows
            // unchecked, active true and blocked false shows checked, and active false shows
            // unchecked either way.
            if (m_Observer.HasEntryChanged(ShutterHelper.GetShutterActive(LightSourceQualifier))
                || m_Observer.HasEntryChanged(ShutterHelper.GetShutterBlocked(LightSourceQualifier)))
            {
                bActive = ShutterHelper.GetShutterActive(LightSourceQualifier).Get();
                // The handler is detached while Checked is set so that this programmatic change
                // does not run m_StateInfo_Shutter_CheckedChanged. That handler would write the
                // value back to the active entry and call m_Observer.Update again.
                m_StateInfo_Shutter.CheckedChanged -= new System.EventHandler(this.m_StateInfo_Shutter_CheckedChanged);
                if (bActive && ShutterHelper.GetShutterBlocked(LightSourceQualifier).Value)
                    m_StateInfo_Shutter.Checked = false;
                else
                    m_StateInfo_Shutter.Checked = bActive;
                m_StateInfo_Shutter.CheckedChanged += new System.EventHandler(this.m_StateInfo_Shutter_CheckedChanged);
            }

            // The same blocked rule decides whether the control can be clicked: it is enabled only
            // when the can-do entry is true and the shutter is not blocked.
            if (m_Observer.HasEntryChanged(ShutterHelper.GetShutterCanDo(LightSourceQualifier))
                || m_Observer.HasEntryChanged(ShutterHelper.GetShutterBlocked(LightSourceQualifier)))
            {
                bActive = ShutterHelper.GetShutterCanDo(LightSourceQualifier).Get();
                if (bActive && ShutterHelper.GetShutterBlocked(LightSourceQualifier).Value)
                    m_StateInfo_Shutter.Enabled = false;
                else
                    m_StateInfo_Shutter.Enabled = bActive;
            }
        }

        protected override void CreateControls()
        {
            CreateActiveStateInfoControls();
            CreateLabel();
            // different to other modules: this module does not contain wheels or sliders
        }

        protected override void UpdateLaserLineList()
        {
            base.UpdateLaserLineList();
        }

        protected override void RelocateControls()
        {
            // Keeps the label 1 pixel above the bottom of the client area and makes the module 8
            // pixels wider than the right edge of the shutter control.
            m_LLabelLaser.Location = new System.Drawing.Point(8, this.ClientSize.Height - m_LLabelLaser.Height - 1);
            Width = m_StateInfo_Shutter.Right + 8; // for pulse module
        }

        public override void SetAOTF(
            ServerStateNode_AOTF NodeAotf,
            int nAOTFIndex,
            ref System.Collections.ArrayList LaserLineList
            )
        {
            base.SetAOTF(NodeAotf, nAOTFIndex, ref LaserLineList);
        }

        #region Private methods

        protected override void SetShutterText()
        {
            // Reading Handle creates the window handle if it does not exist yet, so the text can
            // be measured against this control; the Graphics is disposed at the end.
            Graphics Graph = Graphics.FromHwnd(this.Handle);
            m_StateInfo_Shutter.Text = "Pulse 635";
            SizeF StateInfoControlTextWidth = Graph.MeasureString("Pulse 635", m_StateInfo_Shutter.Font);
            // The width is the measured text width rounded to whole pixels plus 40, and the height
            // is kept; for example, text measuring 52.3 pixels gives a control 92 pixels wide.
            m_StateInfo_Shutter.Size = new Size(Convert.ToInt32(StateInfoControlTextWidth.Width) + 40, m_StateInfo_Shutter.Size.Height);
            Graph.Dispose();
        }

        protected void CreateActiveStateInfoControls()
        {
            m_StateInfo_Shutter = new VelmeTro.GUI.LMSStateInfoControl();
            // The initial checked and enabled states come straight from the active and can-do
            // entries; the blocked entry is only applied once UpdateObserver sees a change.
            m_StateInfo_Shutter.Checked = ShutterHelper.GetShutterActive(LightSourceQualifier).Get();

            m_StateInfo_Shutter.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            m_StateInfo_Shutter.FixSize = VelmeTro.GUI.StateInfoSize.eSizeLarge;
            m_StateInfo_Shutter.Location = new System.Drawing.Point(8, 8);
            m_StateInfo_Shutter.Text = "Pulse 635";
            m_StateInfo_Shutter.CheckedChanged += new System.EventHandler(this.m_StateInfo_Shutter_CheckedChanged);
            m_StateInfo_Shutter.Enabled = ShutterHelper.GetShutterCanDo(LightSourceQualifier).Get();
            this.Controls.Add(m_StateInfo_Shutter);

            SetShutterText();
        }

        protected void CreateLabel()
        {
            // Because of the null check, a repeated call keeps the existing label and does not
            // attach a second LinkClicked handler.
            if (m_LLabelLaser == null)
            {
                m_LLabelLaser = new LMSLinkLabel();
                m_LLabelLaser.Name = "m_LLabelLaser";

                m_LLabelLaser.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
                m_LLabelLaser.TextAlign = ContentAlignment.MiddleLeft;
                m_LLabelLaser.AutoSize = true;
                m_LLabelLaser.Text = "Visible Laser";
                m_LLabelLaser.LinkClicked += new LinkLabelLinkClickedEventHandler(m_LLabelLaser_LinkClicked);
                m_LLabelLaser.Visible = false;
                this.Controls.Add(m_LLabelLaser);
            }
        }

        public override Size CheckSize()
        {
            // Finds the largest right edge among the state info children and widens the module to
            // that edge plus 8 pixels if it is narrower. When the module has a parent it also
            // takes the parent's height. The resulting size is returned.
            int Right = 0;
            int Height = this.Height;
            if (this.Parent != null)
            {
                Height = this.Parent.Height;
            }
            foreach (Control ctrl in Controls)
            {
                if (ctrl is VelmeTro.GUI.LMSStateInfoControl && Right < ctrl.Right)
                {
                    Right = ctrl.Right;
                    OnSizeChanged();
                }
            }
            if (Right + 8 > this.Width)
            {
                this.Size = new System.Drawing.Size(Right + 8, this.Height);
                OnSizeChanged();
            }
            if (Height != this.Height)
            {
                this.Height = Height;
            }
            Right = this.Right;
            return this.Size;
        }

        #endregion

        #region Event Handlers

        private void m_StateInfo_Shutter_CheckedChanged(object sender, System.EventArgs e)
        {
            ShutterHelper.GetShutterActive(LightSourceQualifier).Set(m_StateInfo_Shutter.Checked);
            m_Observer.Update();
        }

        private void m_LLabelLaser_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            // Forwards the click with the link label as sender; nothing happens when there is no
            // subscriber to LinkLabelClicked.
            if (LinkLabelClicked != null)
                LinkLabelClicked(sender, e);
        }

        #endregion
    }
}
