using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace LASLife.FLIM
{
    /// <summary>
    /// Step "Setup FLIM": the FLIM tab (detector, experiment file, count rate) on the left, the
    /// beam path and the scan buttons for test measurements.
    /// </summary>
    public class PageSetupFLIM : FLIMPage
    {

        /// <summary>
        /// function is called when the page is selected
        /// </summary>
        public override void OnShowStep()
        {
            base.OnShowStep();
            AddFLIMTab();
            AddMainPanel();

            Modules.ModuleScanButtons.Instance.IsAtlLiveClockVisible = false;
            Modules.ModuleScanButtons.Instance.BackColor = this.BackColor;
            Modules.ModuleScanButtons.Instance.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            Modules.ModuleScanButtons.Instance.Size = new Size(1020, 60);
            // Height must already be 60 from the line above; e.g. with a TabBeamPath.Bottom of 500
            // the strip lands at y = 580.
            Modules.ModuleScanButtons.Instance.Location = new Point(0, MainFrame.Instance.TabBeamPath.Bottom + Modules.ModuleScanButtons.Instance.Height + 20);

            // Setting Parent moves the single shared strip from whichever page held it last.
            Modules.ModuleScanButtons.Instance.Parent = this;
            Modules.ModuleScanButtons.Instance.BringToFront();
        }

        protected override void Dispose(bool disposing)
        {
            // Repeated Dispose calls skip the teardown.
            if (!this.IsDisposed)
            {
                this.RemoveContent();

                // Detach the shared strip before base.Dispose, because disposing a control also
                // disposes its children, which would destroy the singleton every page reuses.
                Modules.ModuleScanButtons.Instance.Parent = null;
                this.Controls.Remove(Modules.ModuleScanButtons.Instance);

                base.Dispose(disposing);

                this.Controls.Clear();
            }
        }
    }
}
