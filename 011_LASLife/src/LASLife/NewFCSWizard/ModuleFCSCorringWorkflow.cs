/*
 * Shows a fixed set of instruction labels and arrows inside a control panel, and watches the
 * FCS_OblaVio CurrentFCSStep node through an observer. When that step changes to idleModel or tip,
 * it empties the ROI set taken from ROIRepository in the constructor. Dispose releases the
 * observer.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using CommonDataStructures.ROIs;
using HWServerConnection;
using SoftwarePatterns;
using BRABETIX;
using VelmeTro.GUI;
using LASLife.Configuration;


namespace LASLife.NewFCSWizard
{
	public class ModuleFCSCorringWorkflow : System.Windows.Forms.UserControl
	{
		private SoftwarePatterns.IObserver m_Observer;


		public ModuleFCSCorringWorkflow()
		{
			m_Observer=SoftwarePatterns.SubjectManager.CreateObserver( "ModuleFCSCorringWorkflow");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
			m_Observer.Register( ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.CurrentFCSStep);

			// Fetched once, so later step changes clear this same instance rather than fetching it
			// again.
			m_bleachROISet = ROIRepository.Instance.GetROISet(ROIRepository.ROISetID_FCSBeamparkROIScan);
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			InitModule();
		}



		protected override void Dispose( bool disposing )
		{
			if (m_Observer != null)
			{
				( (IDisposable) m_Observer).Dispose();
			}
			base.Dispose( disposing );
		}



		private void OnUpdateObserver(object sender, EventArgs e)
		{
			// Only a change of CurrentFCSStep acts here; other notifications from the observer
			// fall through.
			if ( m_Observer.HasEntryChanged( ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.CurrentFCSStep) )
			{	
				BRABETIX.EFCS_Step fcsStep = (BRABETIX.EFCS_Step) ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.CurrentFCSStep.Get();
				


				// Any other step value leaves the ROI set untouched.
				if(fcsStep== EFCS_Step.idleModel ||
					fcsStep== EFCS_Step.tip)
				{
					// Clear runs only on a non-empty set, so an empty set is never cleared again.
					if(m_bleachROISet.Count > 0)
					{
						m_bleachROISet.Clear();
						
					}
					
				}

			}	
		}

		protected override void OnResize( EventArgs e)
		{
			base.OnResize (e);
		}



		protected void InitModule( )
		{
			// Set after InitializeComponent, so these values win over any the designer code
			// assigned.
			this.Text = "Workflow";
	
			this.Name = "ModuleFCSCorringWorkflow";
		}
		#region Component Designer generated code

		private void InitializeComponent()
		{
			m_ControlPanelConfocal = new VelmeTro.GUI.LMSControlPanel();
			arrowControl1 = new LASLife.Controls.ArrowControl();
			label4 = new VelmeTro.GUI.LMSLabel();
			label6 = new VelmeTro.GUI.LMSLabel();
			label5 = new VelmeTro.GUI.LMSLabel();
			arrowControl4 = new LASLife.Controls.ArrowControl();
			m_ControlPanelConfocal.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_ControlPanelConfocal
			// 
			this.m_ControlPanelConfocal.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.m_ControlPanelConfocal.Animation = true;
			this.m_ControlPanelConfocal.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.m_ControlPanelConfocal.CaptionAsLink = false;
			this.m_ControlPanelConfocal.CaptionLine = false;
			this.m_ControlPanelConfocal.Controls.Add(this.arrowControl1);
			this.m_ControlPanelConfocal.Controls.Add(this.label4);
			this.m_ControlPanelConfocal.Controls.Add(this.label6);
			this.m_ControlPanelConfocal.CornerType = ((VelmeTro.GUI.RoundedCorner)(VelmeTro.GUI.RoundedCorner.None));
			this.m_ControlPanelConfocal.ExtendedHeight = 712;
			this.m_ControlPanelConfocal.Floating = false;
			this.m_ControlPanelConfocal.FloatingState = false;
			this.m_ControlPanelConfocal.Font = new System.Drawing.Font("UniversCond", 8F);
			this.m_ControlPanelConfocal.HelpIcon = true;
			this.m_ControlPanelConfocal.LMSContextMenu = null;
			this.m_ControlPanelConfocal.Location = new System.Drawing.Point(0, 0);
			this.m_ControlPanelConfocal.MdiParent = null;
			this.m_ControlPanelConfocal.Name = "m_ControlPanelConfocal";
			this.m_ControlPanelConfocal.Opacity = 0;
			this.m_ControlPanelConfocal.Owner = null;
			this.m_ControlPanelConfocal.PanelState = VelmeTro.GUI.ControlPanelState.Normal;
			this.m_ControlPanelConfocal.PanelStyle = VelmeTro.GUI.ControlPanelStyle.LAS;
			this.m_ControlPanelConfocal.ShowInTaskbar = false;
			this.m_ControlPanelConfocal.Size = new System.Drawing.Size(336, 712);
			this.m_ControlPanelConfocal.Steps = 3;
			this.m_ControlPanelConfocal.TabIndex = 13;
			this.m_ControlPanelConfocal.Text = "";
			this.m_ControlPanelConfocal.TopMost = false;
			this.m_ControlPanelConfocal.UseBackColor = false;
			// 
			// arrowControl1
			// 
			this.arrowControl1.Direction = LASLife.Controls.ArrowDirection.Bottom;
			this.arrowControl1.Location = new System.Drawing.Point(140, 233);
			this.arrowControl1.Name = "arrowControl1";
			this.arrowControl1.Offset = 12;
			this.arrowControl1.Size = new System.Drawing.Size(32, 96);
			this.arrowControl1.TabIndex = 14;
			this.arrowControl1.Text = "arrowControl1";
			this.arrowControl1.Click += new System.EventHandler(this.arrowControl1_Click);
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
			this.label4.Text = "Go into step \"Setup Imaging\"";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.label4.Click += new System.EventHandler(this.label4_Click);
			// 
			// label6
			// 
			this.label6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label6.Location = new System.Drawing.Point(12, 18);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(296, 44);
			this.label6.TabIndex = 9;
			this.label6.Text = "Define parameters for corr-ring correction in the beam path window.";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.label6.Click += new System.EventHandler(this.label6_Click);
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(0, 0);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(100, 23);
			this.label5.TabIndex = 0;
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
			// ModuleFCSCorringWorkflow
			// 
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(165)), ((System.Byte)(166)), ((System.Byte)(161)));
			this.Controls.Add(this.m_ControlPanelConfocal);
			this.Name = "ModuleFCSCorringWorkflow";
			this.Size = new System.Drawing.Size(336, 712);
			this.m_ControlPanelConfocal.ResumeLayout(false);
			this.m_ControlPanelConfocal.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		private VelmeTro.GUI.LMSLabel label5;
		private VelmeTro.GUI.LMSLabel label6;
		private LASLife.Controls.ArrowControl arrowControl4;
		private VelmeTro.GUI.LMSLabel label4;
		private VelmeTro.GUI.LMSControlPanel m_ControlPanelConfocal;
		private LASLife.Controls.ArrowControl arrowControl1;
		private CommonDataStructures.ROIs.ROISet m_bleachROISet;
		private void label4_Click(object sender, System.EventArgs e)
		{
		
		}

		private void arrowControl1_Click(object sender, System.EventArgs e)
		{
		
		}

		private void label6_Click(object sender, System.EventArgs e)
		{
		
		}



	}
}
