using System;

using System.Windows.Forms;
using System.Drawing;
using LASLife.GUI;
using VelmeTro.GUI;
using VelmeTro.General;
using LASLife.Modules;

namespace LASLife.GUI
{
    /// <summary>
    /// Scroll panel that hosts the beam path settings of the Quasar systems (SP5, SP8), as
    /// SrollablePanelBeamPathSettings hosts those of the other systems.
    /// </summary>
    public class SrollablePanelBeamPathSettingsQuasar : RALVONOScrollPanel
    {

        #region members

        ModuleBeamPathSettingsQuasar m_ModuleBeamPath;

        #endregion // #region members
        #region constructor

        /// <summary>
        /// The hosted module registers at the GUI manager exactly when this panel does.
        /// </summary>
        public SrollablePanelBeamPathSettingsQuasar(bool RegisterAtGUIManager)
            : base()
        {
            base.Name = "SrollablePanelBeamPathSettingsQuasar";

            Text = this.ToString();

            m_ModuleBeamPath = new ModuleBeamPathSettingsQuasar(RegisterAtGUIManager);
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
            LASLife.GUI.GUIManager.Instance().UnRegisterGUIElement(this);
        }

        #endregion // #region destructor

        #region coloring
        public override Color BackColor
        {
            get
            {
                return LMSColor.AgateGray;
            }
        }

        #endregion // #region coloring

        #region handling

        /// <summary>
        /// The module is kept undocked at the origin so that the panel can scroll it; it takes
        /// the size it reports whenever the panel is shown or resized.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            ResetModuleSize();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            ResetModuleSize();
        }

        private void ResetModuleSize()
        {
            if (m_ModuleBeamPath != null && Contains(m_ModuleBeamPath))
            {
                m_ModuleBeamPath.Dock = DockStyle.None;
                m_ModuleBeamPath.Location = new Point(0, 0);
                m_ModuleBeamPath.Size = m_ModuleBeamPath.GetSizeOfModule();
            }
        }

        #endregion // #region handling
    }
}
