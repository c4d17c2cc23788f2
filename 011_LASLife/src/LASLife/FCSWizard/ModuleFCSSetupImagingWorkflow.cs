/*
 * A WinForms panel that guides the FCS setup imaging step with labels and arrows and a button that
 * opens the beam park calibration dialog. The constructor registers an observer on the server's
 * current FCS step before building the controls. Whenever that step changes to Preparation or
 * Init, the handler empties the FCS beam park ROI set taken from the shared repository.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using LASLife.Controls;

using VelmeTro.GUI;  
using TaldeVel;


namespace LASLife.FCSWizard
{
	/// <summary>
	/// Workflow page for the FCS setup imaging step.
	/// </summary>
	public class ModuleFCSSetupImagingWorkflow : LMSControlPanel  //baseclass defines a simple Control panel	
	{
        
        /// <summary>
        /// Set up in the constructor; its UpdateEvent routes to OnUpdateObserver.
        /// </summary>
        SoftwarePatterns.IObserver m_Observer=null;

		private LASLife.Controls.ArrowControl arrowControl3;
		private VelmeTro.GUI.LMSLabel label5;
		private VelmeTro.GUI.LMSLabel label6;
		private LASLife.Controls.ArrowControl arrowControl4;
		private VelmeTro.GUI.LMSLabel label4;
		private VelmeTro.GUI.LMSControlPanel m_ControlPanelConfocal;
        private LASLife.Controls.ArrowControl arrowControl1;
        private Label label1;
        private LMSButton CalibrationButton;
        /// <summary>
        /// Fetched once from the repository by its set ID and held for the panel's lifetime, so
        /// clearing it affects every other user of that set.
        /// </summary>
        CommonDataStructures.ROIs.ROISet m_bleachROISet = null;


		public ModuleFCSSetupImagingWorkflow()
		{
            // The handler is attached before Register, so it is in place before any change
            // notification can arrive.
            m_Observer = SoftwarePatterns.SubjectManager.CreateObserver("ModuleFCSSetupImagingWorkflow");
            m_Observer.UpdateEvent += new SoftwarePatterns.ObserverUpdateHandler(OnUpdateObserver);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.CurrentFCSStep);
            m_bleachROISet = CommonDataStructures.ROIs.ROIRepository.Instance.GetROISet(CommonDataStructures.ROIs.ROIRepository.ROISetID_FCSBeamparkROIScan);

			InitializeComponent();
            
			InitModule();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

        /// <summary>
        /// The event fires for every registered entry, so HasEntryChanged limits the work to
        /// changes of CurrentFCSStep.
        /// </summary>
        private void OnUpdateObserver(object sender, EventArgs e)
        {
            //update our GUI elements in this ControlPanel
            if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.CurrentFCSStep))
            {
                BRABETIX.EFCS_Step curStep = (BRABETIX.EFCS_Step)HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.CurrentFCSStep.Get();
                if ((curStep == BRABETIX.EFCS_Step.FCS_Step_Preparation) ||
                    (curStep == BRABETIX.EFCS_Step.FCS_Step_Init))
                {
                    //update if necessary
                    if (m_bleachROISet.Count > 0)
                    {
                        m_bleachROISet.Clear();
                    }
                }
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
        }

        #region Helper Funcs

        /// <summary>
        /// Runs after InitializeComponent, so these values are the ones the panel keeps.
        /// </summary>
        protected void InitModule()
		{
			this.Text = "Workflow";//Name displayed in tab page

			this.Name = "ModuleFCSSetupImagingWorkflow";//win32-Name for internal usage and for storage/retrieval(!IMPORTANT!)			
		}
        #endregion

        #region Designer generated Code

        private void InitializeComponent()
		{
            this.m_ControlPanelConfocal = new VelmeTro.GUI.LMSControlPanel();
            this.CalibrationButton = new VelmeTro.GUI.LMSButton();
            this.label1 = new VelmeTro.GUI.LMSLabel();
            this.arrowControl1 = new LASLife.Controls.ArrowControl();
            this.label4 = new VelmeTro.GUI.LMSLabel();
            this.arrowControl3 = new LASLife.Controls.ArrowControl();
            this.label6 = new VelmeTro.GUI.LMSLabel();
            this.label5 = new VelmeTro.GUI.LMSLabel();
            this.arrowControl4 = new LASLife.Controls.ArrowControl();
            this.m_ControlPanelConfocal.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_ControlPanelConfocal
            // 
            this.m_ControlPanelConfocal.LinkHelp("DLG_fcs_setup_imaging_workflow.html");
            this.m_ControlPanelConfocal.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_ControlPanelConfocal.Animation = true;
            this.m_ControlPanelConfocal.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
            this.m_ControlPanelConfocal.CaptionAsLink = false;
            this.m_ControlPanelConfocal.CaptionLine = false;
            this.m_ControlPanelConfocal.Controls.Add(this.CalibrationButton);
            this.m_ControlPanelConfocal.Controls.Add(this.label1);
            this.m_ControlPanelConfocal.Controls.Add(this.arrowControl1);
            this.m_ControlPanelConfocal.Controls.Add(this.label4);
            this.m_ControlPanelConfocal.Controls.Add(this.arrowControl3);
            this.m_ControlPanelConfocal.Controls.Add(this.label6);
            this.m_ControlPanelConfocal.CornerType = VelmeTro.GUI.RoundedCorner.All;
            this.m_ControlPanelConfocal.ExtendedHeight = 696;
            this.m_ControlPanelConfocal.Floating = false;
            this.m_ControlPanelConfocal.FloatingState = false;
            this.m_ControlPanelConfocal.Font = new System.Drawing.Font("UniversCond", 8F);
            this.m_ControlPanelConfocal.LMSContextMenu = null;
            this.m_ControlPanelConfocal.Location = new System.Drawing.Point(0, 0);
            this.m_ControlPanelConfocal.MdiParent = null;
            this.m_ControlPanelConfocal.Name = "m_ControlPanelConfocal";
            this.m_ControlPanelConfocal.Owner = null;
            this.m_ControlPanelConfocal.PanelState = VelmeTro.GUI.ControlPanelState.ExtendedState;
            this.m_ControlPanelConfocal.PanelStyle = VelmeTro.GUI.ControlPanelStyle.ConfocalStandard;
            this.m_ControlPanelConfocal.ShowInTaskbar = false;
            this.m_ControlPanelConfocal.Size = new System.Drawing.Size(336, 712);
            this.m_ControlPanelConfocal.Steps = 3;
            this.m_ControlPanelConfocal.TabIndex = 13;
            this.m_ControlPanelConfocal.Text = "";
            this.m_ControlPanelConfocal.TopMost = false;
            // 
            // CalibrationButton
            // 
            this.CalibrationButton.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
            this.CalibrationButton.FixAlignment = true;
            this.CalibrationButton.FixButtonSize = VelmeTro.GUI.ButtonSize.Big;
            this.CalibrationButton.Font = new System.Drawing.Font("UniversCond", 8F);
            this.CalibrationButton.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
            this.CalibrationButton.LMSContextMenu = null;
            this.CalibrationButton.Location = new System.Drawing.Point(83, 256);
            this.CalibrationButton.Name = "CalibrationButton";
            this.CalibrationButton.SecondTextLine = "";
            this.CalibrationButton.Size = new System.Drawing.Size(135, 35);
            this.CalibrationButton.TabIndex = 17;
            this.CalibrationButton.Text = "Calibration";
            this.CalibrationButton.Valid = false;
            this.CalibrationButton.Click += new System.EventHandler(this.CalibrationButton_Click);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label1.Location = new System.Drawing.Point(30, 192);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(260, 40);
            this.label1.TabIndex = 16;
            this.label1.Text = "Optional press \"Calibration\" for Beam Park Calibration.";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // arrowControl1
            // 
            this.arrowControl1.Direction = LASLife.Controls.ArrowDirection.Bottom;
            this.arrowControl1.Location = new System.Drawing.Point(140, 72);
            this.arrowControl1.Name = "arrowControl1";
            this.arrowControl1.Offset = 12;
            this.arrowControl1.Size = new System.Drawing.Size(32, 96);
            this.arrowControl1.TabIndex = 14;
            this.arrowControl1.Text = "arrowControl1";
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label4.Location = new System.Drawing.Point(12, 500);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(296, 40);
            this.label4.TabIndex = 12;
            this.label4.Text = "Go into step \"Setup FCS\"";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // arrowControl3
            // 
            this.arrowControl3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom))));
            this.arrowControl3.Direction = LASLife.Controls.ArrowDirection.Bottom;
            this.arrowControl3.Location = new System.Drawing.Point(140, 304);
            this.arrowControl3.Name = "arrowControl3";
            this.arrowControl3.Offset = 12;
            this.arrowControl3.Size = new System.Drawing.Size(32, 184);
            this.arrowControl3.TabIndex = 11;
            this.arrowControl3.Text = "arrowControl2";
            // 
            // label6
            // 
            this.label6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label6.Location = new System.Drawing.Point(12, 16);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(296, 44);
            this.label6.TabIndex = 9;
            this.label6.Text = "Define parameters for normal imaging in the beam path window.";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label5
            // 
            this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label5.Location = new System.Drawing.Point(12, 200);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(296, 40);
            this.label5.TabIndex = 10;
            this.label5.Text = "Define the Acceptor settings";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // arrowControl4
            // 
            this.arrowControl4.Direction = LASLife.Controls.ArrowDirection.Bottom;
            this.arrowControl4.Location = new System.Drawing.Point(140, 120);
            this.arrowControl4.Name = "arrowControl4";
            this.arrowControl4.Offset = 12;
            this.arrowControl4.Size = new System.Drawing.Size(40, 56);
            this.arrowControl4.TabIndex = 8;
            this.arrowControl4.Text = "arrowControl1";
            // 
            // ModuleFCSSetupImagingWorkflow
            // 
            this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(165)), ((System.Byte)(166)), ((System.Byte)(161)));
            this.Controls.Add(this.m_ControlPanelConfocal);
            this.Name = "ModuleFCSSetupImagingWorkflow";
            this.Size = new System.Drawing.Size(336, 712);
            this.m_ControlPanelConfocal.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private void CalibrationButton_Click(object sender, EventArgs e)
        {
            // Show opens the dialog non-modally and returns at once, so this handler does not wait
            // for the user.
            BeamParkCalibrationDialog dlg = new BeamParkCalibrationDialog();
            dlg.TopMost = true;
            dlg.Show();
            DialogResult res = dlg.DialogResult;
        }
    }
}
