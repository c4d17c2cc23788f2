/*
 * Hosts one filter configuration module inside a panel container, creating it in the constructor
 * at 8 pixels from the left edge. On every resize the module's width follows the container,
 * leaving an 8-pixel margin on each side, while the module keeps its own height.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.GUI;


namespace LASLife.Configuration
{
    /// <summary>
    /// Background panel for filter configuration method.
    /// </summary>
    public class ConfigTabPageFilter : RALVONOControlPanelContainer
    {
        private ConfigModuleFilter m_ModuleFilter;
        /// <summary>
        /// Constructor.
        /// </summary>
        public ConfigTabPageFilter()
        {
            Name = "ConfigTabPageFilter";
            CreateModules();
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Width minus 16 mirrors the 8-pixel left offset on the right side. For example, a
            // 400-pixel-wide container gives a 384-pixel module spanning x = 8 to 392.
            m_ModuleFilter.Size = new Size(this.Width - 16, m_ModuleFilter.Size.Height);
        }

        #region GUI Definition
        /// <summary>
        /// Adds all modules to the panel.
        /// </summary>
        protected void CreateModules()
        {
            m_ModuleFilter = new ConfigModuleFilter();
            m_ModuleFilter.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
            m_ModuleFilter.Location = new Point(8, 0);
            m_ModuleFilter.PanelStyle = ControlPanelStyle.moduleLeft;
            m_ModuleFilter.Visible = true;
            this.Controls.Add(m_ModuleFilter);
        }
        #endregion
    }
}
