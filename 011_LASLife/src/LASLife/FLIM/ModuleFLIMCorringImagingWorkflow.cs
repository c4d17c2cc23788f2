/*
 * Shows a fixed, read-only workflow panel: a rounded control panel holding bold instruction labels
 * and downward arrows at fixed pixel positions. The constructor creates a named observer before
 * building the controls, and Dispose releases it. The observer's update handler, the resize
 * override and the panel's paint handler add no behaviour of their own.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Design;

using VelmeTro.GUI;

using SoftwarePatterns;

using HWServerConnection;


using GUISubject;
using LASLife.Controls;

namespace LASLife.FLIM
{
	public class ModuleFLIMCorringImagingWorkflow : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Created in the constructor and disposed in Dispose; no subject is registered with it in
		/// this class.
		/// </summary>
		private SoftwarePatterns.IObserver m_Observer;

		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private LASLife.Controls.ArrowControl arrowControl4;
		private System.Windows.Forms.Label label4;
		private LMSControlPanel m_ControlPanelConfocal;
		private LASLife.Controls.ArrowControl arrowControl1;


		public ModuleFLIMCorringImagingWorkflow()
		{
			m_Observer = SubjectManager.CreateObserver("ModuleFLIMCorringImagingWorkflow");
			m_Observer.UpdateEvent		+= new ObserverUpdateHandler( OnUpdateObserver );

			InitializeComponent();
			// Runs after InitializeComponent, so the Text and Name it sets are the values the
			// control keeps.
			InitModule();
		}

		protected override void Dispose( bool disposing )
		{
			if( m_Observer != null )
				m_Observer.Dispose();

			// The observer is released before the base class disposes the child controls.
			base.Dispose( disposing );
		}

		private void OnUpdateObserver(object sender, System.EventArgs e)
		{
		}


		protected override void OnResize( System.EventArgs e ) 
		{
			base.OnResize( e );
		}

		#region LMSModule Methods

		protected void InitModule()
		{
			this.Text = "Workflow";
			this.Name = "ModuleFLIMCorringImagingWorkflow";
		}


		#endregion
		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_ControlPanelConfocal = new VelmeTro.GUI.LMSControlPanel();
			this.arrowControl1 = new LASLife.Controls.ArrowControl();
			this.arrowControl4 = new LASLife.Controls.ArrowControl();
			this.label4 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.m_ControlPanelConfocal.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_ControlPanelConfocal
			// 
			this.m_ControlPanelConfocal.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.m_ControlPanelConfocal.Animation = true;
			this.m_ControlPanelConfocal.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.m_ControlPanelConfocal.CaptionAsLink = false;
			this.m_ControlPanelConfocal.CaptionLine = false;
			this.m_ControlPanelConfocal.Controls.Add(this.arrowControl1);
			this.m_ControlPanelConfocal.Controls.Add(this.label4);
			this.m_ControlPanelConfocal.Controls.Add(this.label6);
			this.m_ControlPanelConfocal.CornerType = VelmeTro.GUI.RoundedCorner.TopLeft;
			this.m_ControlPanelConfocal.ExtendedHeight = 696;
			this.m_ControlPanelConfocal.Floating = false;
			this.m_ControlPanelConfocal.FloatingState = false;
			this.m_ControlPanelConfocal.Font = new System.Drawing.Font("UniversCond", 8F);
			this.m_ControlPanelConfocal.HelpIcon = false;
			this.m_ControlPanelConfocal.LMSContextMenu = null;
			this.m_ControlPanelConfocal.Location = new System.Drawing.Point(8, 8);
			this.m_ControlPanelConfocal.MdiParent = null;
			this.m_ControlPanelConfocal.Name = "m_ControlPanelConfocal";
			this.m_ControlPanelConfocal.Opacity = 0;
			this.m_ControlPanelConfocal.Owner = null;
			this.m_ControlPanelConfocal.PanelState = VelmeTro.GUI.ControlPanelState.Normal;
			this.m_ControlPanelConfocal.PanelStyle = VelmeTro.GUI.ControlPanelStyle.NoFloat;
			this.m_ControlPanelConfocal.ShowInTaskbar = false;
			this.m_ControlPanelConfocal.Size = new System.Drawing.Size(320, 696);
			this.m_ControlPanelConfocal.Steps = 3;
			this.m_ControlPanelConfocal.TabIndex = 13;
			this.m_ControlPanelConfocal.Text = "";
			this.m_ControlPanelConfocal.TopMost = false;
			this.m_ControlPanelConfocal.UseBackColor = false;
			this.m_ControlPanelConfocal.Paint += new System.Windows.Forms.PaintEventHandler(this.m_ControlPanelConfocal_Paint);
			// 
			// arrowControl1
			// 
			this.arrowControl1.Direction = LASLife.Controls.ArrowDirection.Bottom;
			this.arrowControl1.Location = new System.Drawing.Point(140, 232);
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
			this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular | System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label4.Location = new System.Drawing.Point(12, 500);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(296, 40);
			this.label4.TabIndex = 12;
			this.label4.Text = "Go into step \"Setup Imaging\"";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label6
			// 
			this.label6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular | System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label6.Location = new System.Drawing.Point(12, 16);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(296, 44);
			this.label6.TabIndex = 9;
			this.label6.Text = "Define parameters for corr-ring  imaging in the beam path window.";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label5
			// 
			this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular | System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label5.Location = new System.Drawing.Point(12, 200);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(296, 40);
			this.label5.TabIndex = 10;
			this.label5.Text = "Define the Acceptor settings";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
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
			// ModuleFLIMCorringImagingWorkflow
			// 
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(165)), ((System.Byte)(166)), ((System.Byte)(161)));
			this.Controls.Add(this.m_ControlPanelConfocal);
			this.Name = "ModuleFLIMCorringImagingWorkflow";
			this.Size = new System.Drawing.Size(336, 712);
			this.m_ControlPanelConfocal.ResumeLayout(false);
			this.m_ControlPanelConfocal.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		private void m_ControlPanelConfocal_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
		
		}
	}
}
