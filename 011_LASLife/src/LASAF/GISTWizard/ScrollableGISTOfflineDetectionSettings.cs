using System;
using System.Drawing;
using System.Windows.Forms;

namespace LASAF.GISTWizard
{
    /// <summary>
    /// This class represents a Scrollable for the offline detection settings
    /// </summary>
    public class ScrollableGISTOfflineDetectionSettings : VelmeTro.GUI.RALVONOScrollPanel
    {
        /// <summary>
        /// The module for the offline detection settings
        /// </summary>
        ModuleGISTOfflineDetectionSettings m_ModuleOfflineDetctSettings;

        /// <summary>
        /// Constructor makes instances of internal modules, sets
        /// some values and adds them to its internal control collection
        /// </summary>
        public ScrollableGISTOfflineDetectionSettings()
        {
            Name = "ScrollableGISTOfflineDetectionSettings";     // set specific name
            // Text is set after Name so that ToString, which may use the name, sees the final
            // value.
            Text = this.ToString();     // set specific name

            // create the module for the offline detection settings
            m_ModuleOfflineDetctSettings = new ModuleGISTOfflineDetectionSettings();

            // Set values to this RALVONO Scroll pannel
            AutoScroll = true;

            // Add it to the inner controls pannel
            AddControl(m_ModuleOfflineDetctSettings);

            // Set size of scrollbar
            ScrollBarWidth = 12;
        }

        /// <summary>
        /// Implementing IDisposable
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets a specific background color
        /// </summary>
        public override Color BackColor
        {
            // There is only a getter, so the panel always reports AgateGray, whatever value a
            // caller or designer gives it.
            get
            {
                return VelmeTro.General.LMSColor.AgateGray;
            }
        }


        /// <summary>
        /// Called when the control is created the first time
        /// </summary>
        /// <param name="e"></param>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);

            // The field is always set in the constructor, but this guard keeps the handle creation
            // from failing if it is ever null.
            if (m_ModuleOfflineDetctSettings != null)
            {
                // set the module to the top left corner
                m_ModuleOfflineDetctSettings.Location = new Point(0, 0);

                // Dock is cleared so the module keeps its own size; a docked module would be
                // stretched to the panel and never scroll.
                m_ModuleOfflineDetctSettings.Dock = DockStyle.None;
            }
        }


        /// <summary>
        /// Called when the control is just getting visible
        /// </summary>
        /// <param name="e"></param>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

            //resize the module
            m_ModuleOfflineDetctSettings.Location = new Point(0, 0);
            // Size comes from the module's own GetSizeOfModule, not from this panel's client area,
            // so the scroll panel shows scrollbars whenever the module is larger than the visible
            // area.
            m_ModuleOfflineDetctSettings.Size = m_ModuleOfflineDetctSettings.GetSizeOfModule();
        }

        /// <summary>
        /// Called when a resize action happens
        /// </summary>
        /// <param name="e"></param>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            //resize the module
            m_ModuleOfflineDetctSettings.Location = new Point(0, 0);
            // Every resize puts the module back at the top left corner and reapplies its own size,
            // so no manual change of location or size lasts.
            m_ModuleOfflineDetctSettings.Size = m_ModuleOfflineDetctSettings.GetSizeOfModule();
        }

        /// <summary>
        /// Called when the control is painted
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
        }
    }
}
