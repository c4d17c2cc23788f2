/*
 * Hosts a single beam path settings module inside a scrollable panel with a fixed gray background.
 * The panel registers itself with the GUI manager at the end of construction when asked to, and
 * unregisters on dispose. Whenever the handle is created, visibility changes or the panel is
 * resized, the inner module is pinned to the top-left corner and given the size it reports for
 * itself, so the panel's scroll range follows the module's own extent rather than the panel's.
 */
using System;

using System.Windows.Forms;
using System.Drawing;
using LASLife.GUI;
using VelmeTro.GUI;
using VelmeTro.General;
using LASLife.Modules;

namespace LASLife.GUI
{
    public class SrollablePanelBeamPathSettings : RALVONOScrollPanel
    {

        #region members

        ModuleBeamPathSettings m_ModuleBeamPath;

        #endregion // #region members
        #region constructor
        public SrollablePanelBeamPathSettings() :
            this(true)
        {
        }

        public SrollablePanelBeamPathSettings(bool RegisterAtGUIManager)
            : base()
        {
            base.Name = "SrollablePanelBeamPathSettings";

            Text = this.ToString();

            // The inner module is built with false and added to the scroll content; it is the only
            // content this panel manages.
            m_ModuleBeamPath = new ModuleBeamPathSettings(false);
            this.AutoScroll = true;
            base.AddControl(m_ModuleBeamPath);
            base.ScrollBarWidth = 12;

            // this call must stay at the end of the constructor
            if (RegisterAtGUIManager)
                LASLife.GUI.GUIManager.Instance().RegisterGUIElement(this);
        }
        #endregion // #region constructor

        #region destructor

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // Runs after the base dispose, and regardless of whether the constructor registered
            // this panel.
            LASLife.GUI.GUIManager.Instance().UnRegisterGUIElement(this);
        }

        #endregion // #region destructor

        #region coloring
        /// <summary>
        /// Only the getter is overridden, so reading BackColor always yields AgateGray whatever was
        /// assigned.
        /// </summary>
        public override Color BackColor
        {
            get
            {
                return LMSColor.AgateGray;
            }
        }

        #endregion // #region coloring

        #region handling

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (m_ModuleBeamPath != null)
            {
                m_ModuleBeamPath.Location = new Point(0, 0);
                // Dock None keeps the module from stretching to the panel, which would defeat
                // scrolling.
                m_ModuleBeamPath.Dock = DockStyle.None;
            }
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // Mechanism to reset size of the control
            m_ModuleBeamPath.Location = new Point(0, 0);
            // Location and size are reset together here and on resize, so the module stays
            // anchored at the origin at its own size.
            m_ModuleBeamPath.Size = m_ModuleBeamPath.GetSizeOfModule();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Mechanism to reset size of the control
            m_ModuleBeamPath.Location = new Point(0, 0);
            m_ModuleBeamPath.Size = m_ModuleBeamPath.GetSizeOfModule();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
        }

        #endregion // #region handling
    }
}
