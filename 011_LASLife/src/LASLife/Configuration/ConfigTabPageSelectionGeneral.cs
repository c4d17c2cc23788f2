/*
 * A container for the General tab page that stacks a hardware selection module above a personal
 * selection module. Both modules are created in the constructor and re-laid out whenever the
 * container resizes or either module raises HeightChanged. The container registers itself with the
 * GUIManager singleton on construction and unregisters only when disposed with disposing set to
 * true.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using VelmeTro.GUI;
using VelmeTro.General;

using LASLife.GUI;

namespace LASLife.Configuration
{
	/// <summary>
	/// class which provides the content of the General tab page
	/// </summary>
	public class ConfigTabPageSelectionGeneral : RALVONOControlPanelContainer
	{
        //General definitions and variables
        ConfigModuleHardwareSelection   m_ModuleHardware;
        ConfigModulePersonalSelection   m_ModulePersonal;

        /// <summary>
        /// Docu  Constructor for ConfigTabPageSelectionGeneral class
        /// </summary>
        public ConfigTabPageSelectionGeneral()
        {
            Name = "ConfigTabPageSelectionGeneral";

            // Pairs with UnRegisterGUIElement in Dispose.
            GUIManager.Instance().RegisterGUIElement(this);

            CreateModules();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                GUIManager.Instance().UnRegisterGUIElement(this);
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Called when either module changes its height, so the personal module can move to stay 8
        /// px below the hardware module.
        /// </summary>
        private void OnModuleHeightChanged(object sender, EventArgs e)
        {
            ResizeModules();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            ResizeModules();
        }

        protected void CreateModules()
        {
            m_ModuleHardware = new ConfigModuleHardwareSelection();
            m_ModuleHardware.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            m_ModuleHardware.PanelStyle = ControlPanelStyle.Boxed;
            m_ModuleHardware.Floating = false;
            m_ModuleHardware.Visible = true;
            // Both modules share the same handler, so a height change in either one runs the full
            // stacking layout.
            m_ModuleHardware.HeightChanged += new EventHandler(OnModuleHeightChanged);

            m_ModulePersonal = new ConfigModulePersonalSelection();
            m_ModulePersonal.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            m_ModulePersonal.PanelStyle = ControlPanelStyle.Boxed;
            m_ModulePersonal.Floating = false;
            m_ModulePersonal.Visible = true;
            m_ModulePersonal.HeightChanged += new EventHandler(OnModuleHeightChanged);

            Controls.Add(m_ModuleHardware);
            Controls.Add(m_ModulePersonal);

            // Lays the modules out once at creation, using whatever Width the container has at
            // that point.
            ResizeModules();
        }

        protected void ResizeModules()
        {
            if (m_ModuleHardware != null)
            {
                // Each module is 16 px narrower than the container and inset 8 px on the left. For
                // example, Width 500 gives modules 484 px wide at x = 8. Each module keeps its own
                // height.
                m_ModuleHardware.Location = new Point(8, 0);
                m_ModuleHardware.Size = new Size(Width - 16, m_ModuleHardware.Height);
            }

            if (m_ModulePersonal != null)
            {
                // The personal module's position is taken from the hardware module's Bottom. A
                // hardware module at y = 0 with height 120 puts the personal module at y = 128.
                m_ModulePersonal.Location = new Point(8, m_ModuleHardware.Bottom + 8);
                m_ModulePersonal.Size = new Size(Width - 16, m_ModulePersonal.Height);
            }
        }
	}
}
