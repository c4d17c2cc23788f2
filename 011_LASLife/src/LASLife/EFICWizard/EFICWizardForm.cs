/*
 * Shows a two-step wizard that slices a specimen with a microtome and acquires an image stack. The
 * constructor builds the designer layout and centers the form over the background panel. It then
 * adds a Setup page and a Cutting page, chained by their step titles, and tells the hardware
 * server that the wizard is open. When the wizard control raises its closing event, the form tells
 * the server the wizard closed and then closes itself.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using HWServerConnection;
using VelmeTro.ApplicationWizard;
using VelmeTro.GUI;

using VelmeTro.EficWizard;
using ResLibrary;

namespace LASLife.EFICWizard
{
	public class EFICWizardForm : LMSForm
	{
		#region Fields
		private RALVONOWizardControl m_Wizard;

        private System.ComponentModel.Container components = null;
		#endregion

		#region Constructor & Destructor

		public EFICWizardForm()
			: base()
		{
			InitializeComponent();
			m_Wizard.Owner = this.Owner;
			m_Wizard.Title = "3D Image Acquisition Wizard";
            m_Wizard.WizardClosing += new CancelEventHandler(Wizard_WizardClosing);
            AddPages();
            m_Wizard.OverViewPageTitle = "Overview";
            m_Wizard.OverViewPageDescription = "Destructively slice a specimen and acquire an image stack.";
			// These overview settings come after InitializeComponent, so they replace its
			// placeholder texts. The page is 110 pixels shorter than the form: a form 650 pixels
			// high gives 540.
			m_Wizard.OverViewPageSize = new Size( this.Width, this.Height - 110 );
            // The server hears of the wizard only after all pages are set up; Wizard_WizardClosing
            // sends the matching close command.
            HWServerConnection.ServerCommands.OpenEFICWizard();
		}
		#endregion
		#region Public Method

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

		#endregion
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_Wizard = new VelmeTro.ApplicationWizard.RALVONOWizardControl();
            this.SuspendLayout();
            // 
            // MinimizeBtnBox
            // 
            this.MinimizeBtnBox.Location = new System.Drawing.Point(775, 5);
            this.MinimizeBtnBox.Name = "MinimizeBtnBox";
            // 
            // MaximizeBtnBox
            // 
            this.MaximizeBtnBox.Location = new System.Drawing.Point(792, 5);
            this.MaximizeBtnBox.Name = "MaximizeBtnBox";
            // 
            // CloseBtnBox
            // 
            this.CloseBtnBox.Location = new System.Drawing.Point(809, 5);
            this.CloseBtnBox.Name = "CloseBtnBox";
            // 
            // m_Wizard
            // 
            this.m_Wizard.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right);
            this.m_Wizard.Animation = true;
            this.m_Wizard.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
            this.m_Wizard.CaptionLine = true;
            this.m_Wizard.CornerType = VelmeTro.GUI.RoundedCorner.TOP_LEFT_RIGHT;
            this.m_Wizard.ExtendedHeight = 650;
            this.m_Wizard.FirstStep = "";
            this.m_Wizard.Floating = false;
            this.m_Wizard.FloatingState = false;
            this.m_Wizard.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.m_Wizard.HelpIcon = false;
            this.m_Wizard.LMSContextMenu = null;
            this.m_Wizard.Location = new System.Drawing.Point(0, 0);
            this.m_Wizard.MdiParent = null;
            this.m_Wizard.Name = "m_Wizard";
            this.m_Wizard.OverViewPageDescription = "Shows the sequence of steps that will be performed";
            this.m_Wizard.OverViewPageTitle = "m_Wizard Overview";
            this.m_Wizard.Owner = null;
            this.m_Wizard.PanelState = VelmeTro.GUI.ControlPanelState.EXTENDED;
            this.m_Wizard.PanelStyle = VelmeTro.GUI.ControlPanelStyle.CONTROLSTYLE;
            this.m_Wizard.ShowInTaskbar = false;
            this.m_Wizard.Size = new System.Drawing.Size(830, 650);
            this.m_Wizard.Steps = 3;
            this.m_Wizard.TabIndex = 0;
            this.m_Wizard.Text = "m_Wizard";
            this.m_Wizard.Title = "m_Wizard Title";
            this.m_Wizard.TopMost = false;
            // 
            // EFICWizardForm
            // 
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(LASLife.MainFrame));
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(830, 650);
            this.CloseButton = false;
            this.Controls.Add(this.m_Wizard);
            this.DrawCaptionLine = false;
            this.MaximizeButton = false;
            this.MinimizeButton = false;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "EFICWizardForm";
            this.Resizeable = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            SetLocation();
            this.Text = "3D Acquisition Wizard";
            this.Controls.SetChildIndex(this.m_Wizard, 0);
            this.Controls.SetChildIndex(this.MinimizeBtnBox, 0);
            this.Controls.SetChildIndex(this.MaximizeBtnBox, 0);
            this.Controls.SetChildIndex(this.CloseBtnBox, 0);
            this.ResumeLayout(false);
            this.TopMost = true;
        }
        #endregion
        /// <summary>
        /// Centers the form over the control registered as "panelBackground" and clamps each
        /// coordinate at 0. Example: a background at X=0 and 1280 wide with an 830-wide form gives
        /// (1280 - 830) / 2 = 225. A background 700 wide gives -65, which is clamped to 0. The
        /// method reads this.Width and this.Height, so the form's size must be set before it runs.
        /// </summary>
        private void SetLocation()
        {
            Control backGround = LASLife.GUI.GUIManager.Instance().GetRegisteredControl("panelBackground");
            int ix = Math.Max(0, backGround.Location.X + (backGround.Width - this.Width) / 2);
            int iy = Math.Max(0, backGround.Location.Y + (backGround.Height - this.Height) / 2);
            this.Location = new Point(ix, iy);
        }
        private void AddPages()
        {
            AddPage1();
            AddPage2();
        }
        private void AddPage1()
        {
            PageSetup page1=new PageSetup();
            page1.StepTitle="Setup";
            page1.OverviewTitle = "Setup:";
            page1.OverviewDescription = "-Setup image acquisition.\n-Review microtome parameters.";
            page1.Title = "Step 1";
            page1.Description = "Review microtome parameters and setup image stack acquisition.\nMove to the next step before starting the microtome.";
            // NextStep names the following page by its StepTitle; "Cutting" matches the page added
            // in AddPage2.
            page1.NextStep = "Cutting";
            page1.StepNumber = 1;
            Bitmap bmp = ResObj.Instance.GetBitmap("EFIC_setup");
            page1.OverviewImage = bmp;
            m_Wizard.AddPage(page1);
            // FirstStep names the starting page by its StepTitle, here "Setup".
            m_Wizard.FirstStep = page1.StepTitle;
        }
        private void AddPage2()
        {
            PageCutting page2 = new PageCutting();
            page2.StepTitle="Cutting";
            page2.OverviewTitle = "Cutting:";
            page2.OverviewDescription = "-View slicing and image stack acquisition progress.";
            page2.Title = "Step 2";
            page2.Description = "Start microtome to slice specimen and acquire image stack.";
            page2.NextStep = "Evaluate";
            page2.StepNumber = 2;
            Bitmap bmp = ResObj.Instance.GetBitmap("EFIC_cutting");
            page2.OverviewImage = bmp;
            m_Wizard.AddPage(page2);
        }

        /// <summary>
        /// The closing is not cancelled; the server is told before the form closes.
        /// </summary>
        private void Wizard_WizardClosing(object sender, CancelEventArgs e)
        {
            ServerCommands.CloseEFICWizard();
            this.Close();
        }
	}
}
