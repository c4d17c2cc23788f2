/*
 * Builds a fixed-size user control holding one tab control with three pages, each hosting one
 * scrollable GIST panel: t-Series Analysis, Eventlist Analysis and Eventlist Processing.
 * InitializeComponent creates every child, sets its layout while layout is suspended and attaches
 * it, and the protected fields let derived classes reach these controls afterwards.
 */
using LASAF.GISTWizard;

namespace LASLife.TabPages
{
    using System.Windows.Forms;

    using VelmeTro.GUI;

    public class GISTPanelProcessingDesigner : UserControl
    {
        #region sonstiges
        #region membervariablen
        private System.ComponentModel.IContainer components;            //Designerdefinition (allgemein für alle benutzten Designer)
        #endregion membervariablen

        #region konstruktor
        /// <summary> Designer-Konstruktor </summary>
        public GISTPanelProcessingDesigner()
        {
            // Every designer field stays null until this call creates it, so derived constructors
            // can use them only after this base constructor has run.
            InitializeComponent();
        }

        #region Cleanup

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Base disposal also releases the child controls added through Controls.
            base.Dispose(disposing);
        }
        #endregion Cleanup
        #endregion konstruktor
        #endregion sonstiges

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.TabControlGISTProcessing = new VelmeTro.GUI.RALVONOTabControl();
            this.tabPageProcessing = new VelmeTro.GUI.RALVONOTabPage();
            this.tabPageDataAnalysis = new VelmeTro.GUI.RALVONOTabPage();
            this.tabPageDisplay = new VelmeTro.GUI.RALVONOTabPage();
            this.scrollableGISTTabOfflineDetection1 = new LASAF.GISTWizard.ScrollableGISTTabOfflineDetection();
            this.scrollableGISTTabDataAnalysis1 = new LASAF.GISTWizard.ScrollableGISTTabDataAnalysis();
            this.scrollableGISTTabDisplay1 = new LASAF.GISTWizard.ScrollableGISTTabDisplay();
            this.TabControlGISTProcessing.SuspendLayout();
            this.tabPageProcessing.SuspendLayout();
            this.tabPageDataAnalysis.SuspendLayout();
            this.tabPageDisplay.SuspendLayout();
            this.SuspendLayout();
            // 
            // TabControlGISTProcessing
            // 
            this.TabControlGISTProcessing.AdditionalButton = false;
            this.TabControlGISTProcessing.Controls.Add(this.tabPageProcessing);
            this.TabControlGISTProcessing.Controls.Add(this.tabPageDataAnalysis);
            this.TabControlGISTProcessing.Controls.Add(this.tabPageDisplay);
            this.TabControlGISTProcessing.EnableAdditionalButton = true;
            this.TabControlGISTProcessing.Font = new System.Drawing.Font("UniversCond", 8F, System.Drawing.FontStyle.Bold);
            this.TabControlGISTProcessing.ItemSize = new System.Drawing.Size(291, 31);
            this.TabControlGISTProcessing.LMSContextMenu = null;
            this.TabControlGISTProcessing.Location = new System.Drawing.Point(8, 12);
            this.TabControlGISTProcessing.Name = "TabControlGISTProcessing";
            this.TabControlGISTProcessing.SelectedIndex = 0;
            this.TabControlGISTProcessing.Size = new System.Drawing.Size(882, 702);
            this.TabControlGISTProcessing.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.TabControlGISTProcessing.TabIndex = 0;
            // 
            // tabPageProcessing
            // 
            this.tabPageProcessing.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(166)))), ((int)(((byte)(161)))));
            this.tabPageProcessing.Controls.Add(this.scrollableGISTTabOfflineDetection1);
            this.tabPageProcessing.Location = new System.Drawing.Point(4, 35);
            this.tabPageProcessing.Name = "tabPageProcessing";
            this.tabPageProcessing.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageProcessing.Size = new System.Drawing.Size(874, 663);
            this.tabPageProcessing.TabIndex = 0;
            this.tabPageProcessing.Text = "t-Series Analysis";
            // 
            // tabPageDataAnalysis
            // 
            this.tabPageDataAnalysis.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(166)))), ((int)(((byte)(161)))));
            this.tabPageDataAnalysis.Controls.Add(this.scrollableGISTTabDataAnalysis1);
            this.tabPageDataAnalysis.Location = new System.Drawing.Point(4, 35);
            this.tabPageDataAnalysis.Name = "tabPageDataAnalysis";
            this.tabPageDataAnalysis.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageDataAnalysis.Size = new System.Drawing.Size(874, 663);
            this.tabPageDataAnalysis.TabIndex = 1;
            this.tabPageDataAnalysis.Text = "Eventlist Analysis";
            // 
            // tabPageDisplay
            // 
            this.tabPageDisplay.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(166)))), ((int)(((byte)(161)))));
            this.tabPageDisplay.Controls.Add(this.scrollableGISTTabDisplay1);
            this.tabPageDisplay.Location = new System.Drawing.Point(4, 35);
            this.tabPageDisplay.Name = "tabPageDisplay";
            this.tabPageDisplay.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageDisplay.Size = new System.Drawing.Size(874, 663);
            this.tabPageDisplay.TabIndex = 2;
            this.tabPageDisplay.Text = "Eventlist Processing";
            // 
            // scrollableGISTTabOfflineDetection1
            // 
            this.scrollableGISTTabOfflineDetection1.ControlAlignment = VelmeTro.Drawing.EnumControlAlignment.Full;
            this.scrollableGISTTabOfflineDetection1.CornerStyle = VelmeTro.GUI.RALVONOPanel.CornerStyles.Regular;
            this.scrollableGISTTabOfflineDetection1.LMSContextMenu = null;
            this.scrollableGISTTabOfflineDetection1.Location = new System.Drawing.Point(3, 3);
            this.scrollableGISTTabOfflineDetection1.Name = "scrollableGISTTabOfflineDetection1";
            this.scrollableGISTTabOfflineDetection1.ScrollBarWidth = 12;
            this.scrollableGISTTabOfflineDetection1.Size = new System.Drawing.Size(868, 657);
            this.scrollableGISTTabOfflineDetection1.TabIndex = 0;
            this.scrollableGISTTabOfflineDetection1.Text = "scrollableGISTTabOfflineDetection1 [LASAF.GISTWizard.ScrollableGISTTabOfflineDetec" +
                "tion], BorderStyle: System.Windows.Forms.BorderStyle.None";
            this.scrollableGISTTabOfflineDetection1.XYOffset = new System.Drawing.Point(0, 0);
            // 
            // scrollableGISTTabDataAnalysis1
            // 
            this.scrollableGISTTabDataAnalysis1.ControlAlignment = VelmeTro.Drawing.EnumControlAlignment.Full;
            this.scrollableGISTTabDataAnalysis1.CornerStyle = VelmeTro.GUI.RALVONOPanel.CornerStyles.Regular;
            this.scrollableGISTTabDataAnalysis1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scrollableGISTTabDataAnalysis1.LMSContextMenu = null;
            this.scrollableGISTTabDataAnalysis1.Location = new System.Drawing.Point(3, 3);
            this.scrollableGISTTabDataAnalysis1.Margin = new System.Windows.Forms.Padding(5);
            this.scrollableGISTTabDataAnalysis1.Name = "scrollableGISTTabDataAnalysis1";
            this.scrollableGISTTabDataAnalysis1.ScrollBarWidth = 12;
            this.scrollableGISTTabDataAnalysis1.Size = new System.Drawing.Size(868, 657);
            this.scrollableGISTTabDataAnalysis1.TabIndex = 0;
            this.scrollableGISTTabDataAnalysis1.Text = "scrollableGISTTabDataAnalysis1 [LASAF.GISTWizard.ScrollableGISTTabDataAnalysis], " +
                "BorderStyle: System.Windows.Forms.BorderStyle.None";
            this.scrollableGISTTabDataAnalysis1.XYOffset = new System.Drawing.Point(0, 0);
            // 
            // scrollableGISTTabDisplay1
            // 
            this.scrollableGISTTabDisplay1.ControlAlignment = VelmeTro.Drawing.EnumControlAlignment.Full;
            this.scrollableGISTTabDisplay1.CornerStyle = VelmeTro.GUI.RALVONOPanel.CornerStyles.Regular;
            this.scrollableGISTTabDisplay1.LMSContextMenu = null;
            this.scrollableGISTTabDisplay1.Location = new System.Drawing.Point(6, 6);
            this.scrollableGISTTabDisplay1.Name = "scrollableGISTTabDisplay1";
            this.scrollableGISTTabDisplay1.ScrollBarWidth = 12;
            this.scrollableGISTTabDisplay1.Size = new System.Drawing.Size(862, 651);
            this.scrollableGISTTabDisplay1.TabIndex = 0;
            this.scrollableGISTTabDisplay1.Text = "scrollableGISTTabDisplay1 [LASAF.GISTWizard.ScrollableGISTTabDisplay], BorderStyl" +
                "e: System.Windows.Forms.BorderStyle.None";
            this.scrollableGISTTabDisplay1.XYOffset = new System.Drawing.Point(0, 0);
            // 
            // GISTPanelProcessingDesigner
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.Controls.Add(this.TabControlGISTProcessing);
            this.Name = "GISTPanelProcessingDesigner";
            this.Size = new System.Drawing.Size(890, 714);
            this.TabControlGISTProcessing.ResumeLayout(false);
            this.tabPageProcessing.ResumeLayout(false);
            this.tabPageDataAnalysis.ResumeLayout(false);
            this.tabPageDisplay.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion Windows Form Designer generated code
        #region Designer Components
        /// <summary> RALVONOTabControl-Control für 3. Reiter </summary>
        protected RALVONOTabControl TabControlGISTProcessing;

        protected RALVONOTabPage tabPageProcessing;
        protected RALVONOTabPage tabPageDataAnalysis;
        protected RALVONOTabPage tabPageDisplay;

        /// <summary>
        /// Only this panel docks to fill its page; the other two keep fixed sizes and locations.
        /// </summary>
        protected ScrollableGISTTabDataAnalysis scrollableGISTTabDataAnalysis1;
        protected ScrollableGISTTabDisplay scrollableGISTTabDisplay1;
        protected ScrollableGISTTabOfflineDetection scrollableGISTTabOfflineDetection1;
        #endregion Designer Components
    }
}
