/*
 * Lays out the offline-detection processing tab, with a settings module on the left and a
 * widefield reconstruction module beside it that starts hidden. GetSizeOfModule measures the
 * visible modules to size the tab. It also shifts every child right when a visible one sits closer
 * than 5 pixels to the left edge.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LASAF.GISTWizard
{
    public class GISTProcessingTabOfflineDetection : UserControl
    {
        public GISTProcessingTabOfflineDetection()
        {
            InitializeComponent();

            moduleGISTWidefieldReconstruction1.Panel.PanelStyle = global::VelmeTro.GUI.ControlPanelStyle.Default;
            moduleGISTOfflineDetectionSettings1.Panel.PanelStyle = global::VelmeTro.GUI.ControlPanelStyle.Default;
            // Only the settings module shows at first, so GetSizeOfModule reports just its extent.
            moduleGISTWidefieldReconstruction1.Visible = false;
            _Instance = this;
        }

        private static GISTProcessingTabOfflineDetection _Instance;
        public static GISTProcessingTabOfflineDetection Instance
        {
            get { return _Instance; }
        }

        public Size GetSizeOfModule()
        {
            int panelLeft = System.Int32.MaxValue;
            // The union starts from an empty rectangle at the origin, so the measured size runs
            // from (0,0) to the farthest visible edge. With only the settings module at (16,16)
            // and 453x490, the result is 469x506, and with no visible child it is 0x0.
            Rectangle r = new Rectangle();
            foreach (Control ctrl in this.Controls)
            {
                if (ctrl.Visible)
                {
                    panelLeft = Math.Min(panelLeft, ctrl.Left);
                    r = Rectangle.Union(r, ctrl.Bounds);
                }
            }
            // The shift is 5 minus the leftmost visible X, so X=2 moves every child, hidden ones
            // too, 3 pixels right. The returned size was measured before this shift.
            if (panelLeft < 5)
            {
                foreach (Control ctrl in this.Controls)
                {
                    ctrl.Location = new Point(ctrl.Location.X + (5 - panelLeft), ctrl.Location.Y);
                }
            }

            return new Size(r.Width, r.Height);
        }
         protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.moduleGISTWidefieldReconstruction1 = new LASAF.GISTWizard.ModuleGISTWidefieldReconstruction();
            this.moduleGISTOfflineDetectionSettings1 = new LASAF.GISTWizard.ModuleGISTOfflineDetectionSettings();
            this.SuspendLayout();
            // 
            // moduleGISTWidefieldReconstruction1
            // 
            this.moduleGISTWidefieldReconstruction1.BackColor = Color.Transparent;
            this.moduleGISTWidefieldReconstruction1.Location = new Point(497, 16);
            this.moduleGISTWidefieldReconstruction1.Name = "moduleGISTWidefieldReconstruction1";
            this.moduleGISTWidefieldReconstruction1.Size = new Size(297, 165);
            this.moduleGISTWidefieldReconstruction1.TabIndex = 6;
            // 
            // moduleGISTOfflineDetectionSettings1
            // 
            this.moduleGISTOfflineDetectionSettings1.BackColor = Color.Transparent;
            this.moduleGISTOfflineDetectionSettings1.Location = new Point(16, 16);
            this.moduleGISTOfflineDetectionSettings1.Name = "gistOfflineDetectionSettings1";
            this.moduleGISTOfflineDetectionSettings1.Size = new Size(453, 490);
            this.moduleGISTOfflineDetectionSettings1.TabIndex = 8;
            // 
            // GISTProcessingTabOfflineDetection
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = Color.Transparent;
            this.Controls.Add(this.moduleGISTOfflineDetectionSettings1);
            this.Controls.Add(this.moduleGISTWidefieldReconstruction1);
            this.Name = "GISTProcessingTabOfflineDetection";
            this.Size = new Size(882, 675);
            this.ResumeLayout(false);

        }

        #endregion
        private IContainer components;
        private ModuleGISTWidefieldReconstruction moduleGISTWidefieldReconstruction1;
        private ModuleGISTOfflineDetectionSettings moduleGISTOfflineDetectionSettings1;

    }
}
