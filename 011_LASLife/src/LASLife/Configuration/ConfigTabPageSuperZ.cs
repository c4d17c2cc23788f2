using System;
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.GUI;

namespace LASLife.Configuration
{
    /// <summary>
    /// Background panel for SuperZ configuration method.
    /// </summary>
    public class ConfigTabPageSuperZ : RALVONOControlPanelContainer
    {
        private ConfigModuleSuperZ m_ModuleSuperZ;

        /// <summary>
        /// Constructor.
        /// </summary>
        public ConfigTabPageSuperZ()
        {
            Name = "ConfigTabPageSuperZ";
            // OnResize reads m_ModuleSuperZ, so the module has to exist before the page is first
            // resized.
            CreateModules();
        }
        /// <summary>
        /// Cleans up all resources used by the object.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Width minus 16 mirrors the 8-pixel left offset set in CreateModules as an equal
            // right margin; only the width changes, the module keeps its own height.
            m_ModuleSuperZ.Size = new Size(this.Width - 16, m_ModuleSuperZ.Height);
        }

        #region GUI Definition
        /// <summary>
        /// Adds all modules to the panel.
        /// </summary>
        protected void CreateModules()
        {
            m_ModuleSuperZ = new ConfigModuleSuperZ();
            m_ModuleSuperZ.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
            m_ModuleSuperZ.Location = new Point(8, 0);
            m_ModuleSuperZ.PanelStyle = ControlPanelStyle.moduleLeft;
            m_ModuleSuperZ.Visible = true;
            this.Controls.Add(m_ModuleSuperZ);
        }
        #endregion
    

    }
}
