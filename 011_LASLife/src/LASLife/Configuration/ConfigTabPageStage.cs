/*
 * Hosts a single ConfigModuleStage panel as a configuration tab page. The panel is created in the
 * constructor, and its width is kept in step with the page on every resize.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using SoftwarePatterns;
using VelmeTro;
using VelmeTro.GUI;
using VelmeTro.SubControls;
using ResLibrary;

namespace LASLife.Configuration
{
    /// <summary>
    /// RALVONOControlPanelContainer as a configuration tab page
    /// shows the configuration modules
    /// </summary>
    public class ConfigTabPageStage : RALVONOControlPanelContainer
    {
        private ConfigModuleStage m_ModuleStage;

        public ConfigTabPageStage()
        {
            this.Name           = "ConfigTabPageStage";
            CreateModules();
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose( disposing );
        }

        #region private functions

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Width minus 16 leaves 8 pixels on each side, matching the x offset of 8 set in
            // CreateModules. Only the width changes; the module keeps its own height.
            m_ModuleStage.Size  = new Size(Width-16, m_ModuleStage.Height);
        }

        /// <summary>
        /// create the stage configuration module
        /// </summary>
        protected void CreateModules()
        {
            m_ModuleStage               = new ConfigModuleStage();
            m_ModuleStage.Anchor        = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            m_ModuleStage.Location      = new Point(8,0);
            m_ModuleStage.PanelStyle    = ControlPanelStyle.LMSVerticalCaption;
            m_ModuleStage.Visible       = true;
            this.Controls.Add(m_ModuleStage);
        }
        #endregion
    }
}
