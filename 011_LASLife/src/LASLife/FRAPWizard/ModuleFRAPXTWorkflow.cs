/*
 * Shows a guide panel whose toggle button switches the scanner between the "xt" and "xyz" scan
 * modes and follows the mode the hardware server reports. An observer created in the constructor
 * watches the scan mode list, the active mode and the scan state. Its update handler refreshes the
 * cached list and mode, relabels the button, and enables the button only while scanning is idle.
 * Toggling the button sends a scan mode command only when the requested mode is in the cached
 * list; otherwise the previous mode is kept.
 */
using System;
using System.Drawing;

using SoftwarePatterns;
using GUISubject;
using VelmeTro.GUI;
using ImageProcessing;
using HWServerConnection;
using LASLife.Controls;

namespace LASLife.FRAPWizard
{
	public class ModuleFRAPXTWorkflow : RALVONOPanel
	{

		private IObserver m_Observer = null;
		private System.Array m_ScanModeList = null;


		private LMSLabel labelPanning;
		private LMSLabel labelImageConditions;
		private LASLife.Controls.ArrowControl arrowControl1;
		private LMSControlPanel m_ControlPanelConfocal;
		private RALVONOPanel panelDivider2;
		private LASLife.Controls.ArrowControl arrowControl2;
		private LMSLabel labelSpecimemAdjust;
		private LMSLabel labelYposition;
		private string m_ScanMode = "";
		private RALVONOPushButton lmsPushButtonYLine;
		private System.Windows.Forms.PictureBox pictureBoxPanning;
		private LASLife.Controls.ArrowControl arrowControl3;
	
		public ModuleFRAPXTWorkflow()
		{
			m_Observer = SubjectManager.CreateObserver( "ModuleFRAPXTWorkflow" );
			m_Observer.UpdateEvent += new ObserverUpdateHandler( this.OnUpdateObserver );
			m_Observer.Register( HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanModeList );
			m_Observer.Register( HWServerConnection.ServerStateNode_Root.Instance.Acquire.ActiveScanMode );
			m_Observer.Register( HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanState );

			InitializeComponent();
			InitModule();
			
			// CreateScanModeList must run before SetScanMode, because SetScanMode acts only when
			// the cached list contains the cached mode.
			CreateScanModeList();
			SetScanMode();

			m_ControlPanelConfocal.HelpIcon = true;
			m_ControlPanelConfocal.HelpClicked += new EventHandler(Panel_HelpClicked);
		}

		private void Panel_HelpClicked(object sender, EventArgs e)
		{
			// The observer's name, "ModuleFRAPXTWorkflow", is used as the help ID.
			GUISubject.GUISubjectNode.Instance.HelpID.Set(m_Observer.Name);
			m_Observer.Update();
		}
		#region scanmode


		protected void CreateScanModeList()
		{
			m_ScanModeList = HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanModeList.Get();
			m_ScanMode = HWServerConnection.ServerStateNode_Root.Instance.Acquire.ActiveScanMode.Get();
		}

   
		/// <summary>
		/// Returns true only if the cached list holds a string equal to m_ScanMode. A null list
		/// gives false.
		/// </summary>
		protected bool CheckScanMode()
		{
			bool found = false;
			if (m_ScanModeList != null)
			{
				for (int i = 0; i < m_ScanModeList.Length; i++)
				{
					string scanmode = (string)m_ScanModeList.GetValue(i);
					if (scanmode.Equals(m_ScanMode))
					{
						found = true;
						break;
					}
				}
			}
			return found;
		}

		protected void SetScanMode()
		{
			if (CheckScanMode())
			{
				// Modes other than "xt" and "xyz" leave the button's state and label unchanged,
				// even when they are in the list.
				if (m_ScanMode == "xt")
				{
					lmsPushButtonYLine.Checked = true;
					lmsPushButtonYLine.Text = "XT-YLine";
				}
				if (m_ScanMode == "xyz")
				{
					lmsPushButtonYLine.Checked = false;
					lmsPushButtonYLine.Text = "XYZ-Scan Mode";
				}
			}
		}

		#endregion

		protected override void Dispose( bool disposing )
		{
			if (m_Observer != null)
			{
				// Releases the observer created in the constructor before the base cleanup runs.
				m_Observer.Dispose();
			}

			base.Dispose( disposing );
		}

		private void OnUpdateObserver(  object sender, EventArgs e )
		{
			if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanModeList))
			{
				// This also re-reads the active mode into m_ScanMode, but it does not relabel the
				// button.
				CreateScanModeList();
			}
			if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ActiveScanMode))
			{
				m_ScanMode = HWServerConnection.ServerStateNode_Root.Instance.Acquire.ActiveScanMode.Get();
				SetScanMode();
			}
			if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanState))
			{
				// Any state other than idle disables the button, so the mode cannot be toggled
				// during a scan.
				if (HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanState.Value == (int)BRABETIX.EScanState.eScanIdle)
				{
				lmsPushButtonYLine.Enabled = true;
				}
				else
				{
					lmsPushButtonYLine.Enabled = false;
				}

			}
		}

		#region control events

		private void m_ButtonYLine_Click(object sender, System.EventArgs e)
		{

		}



		#endregion 


		#region resize
		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
		}
		#endregion

		#region init

		protected void InitModule()
		{	
		
			Text = "Workflow";
			this.Name = "ModuleFRAPXTWorkflow";
			
		}
		#endregion 

		#region initialize component
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ModuleFRAPXTWorkflow));
			this.m_ControlPanelConfocal = new VelmeTro.GUI.LMSControlPanel();
			this.labelYposition = new VelmeTro.GUI.LMSLabel();
			this.arrowControl3 = new LASLife.Controls.ArrowControl();
			this.labelSpecimemAdjust = new VelmeTro.GUI.LMSLabel();
			this.arrowControl2 = new LASLife.Controls.ArrowControl();
			this.labelImageConditions = new VelmeTro.GUI.LMSLabel();
			this.labelPanning = new VelmeTro.GUI.LMSLabel();
			this.panelDivider2 = new VelmeTro.GUI.RALVONOPanel();
			this.arrowControl1 = new LASLife.Controls.ArrowControl();
			this.lmsPushButtonYLine = new VelmeTro.GUI.RALVONOPushButton();
			this.pictureBoxPanning = new System.Windows.Forms.PictureBox();
			this.m_ControlPanelConfocal.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxPanning)).BeginInit();
			this.SuspendLayout();
			// 
			// m_ControlPanelConfocal
			// 
			this.m_ControlPanelConfocal.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.m_ControlPanelConfocal.Animation = true;
			this.m_ControlPanelConfocal.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.m_ControlPanelConfocal.CaptionAsLink = false;
			this.m_ControlPanelConfocal.CaptionLine = false;
			this.m_ControlPanelConfocal.Controls.Add(this.pictureBoxPanning);
			this.m_ControlPanelConfocal.Controls.Add(this.lmsPushButtonYLine);
			this.m_ControlPanelConfocal.Controls.Add(this.arrowControl3);
			this.m_ControlPanelConfocal.Controls.Add(this.labelSpecimemAdjust);
			this.m_ControlPanelConfocal.Controls.Add(this.labelYposition);
			this.m_ControlPanelConfocal.Controls.Add(this.arrowControl2);
			this.m_ControlPanelConfocal.Controls.Add(this.labelImageConditions);
			this.m_ControlPanelConfocal.Controls.Add(this.labelPanning);
			this.m_ControlPanelConfocal.Controls.Add(this.panelDivider2);
			this.m_ControlPanelConfocal.Controls.Add(this.arrowControl1);
			this.m_ControlPanelConfocal.CornerType = VelmeTro.GUI.RoundedCorner.Round;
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
			this.m_ControlPanelConfocal.PanelState = VelmeTro.GUI.ControlPanelState.Extended;
			this.m_ControlPanelConfocal.PanelStyle = VelmeTro.GUI.ControlPanelStyle.Metal;
			this.m_ControlPanelConfocal.ShowInTaskbar = false;
			this.m_ControlPanelConfocal.Size = new System.Drawing.Size(320, 696);
			this.m_ControlPanelConfocal.Steps = 3;
			this.m_ControlPanelConfocal.TabIndex = 13;
			this.m_ControlPanelConfocal.Text = "";
			this.m_ControlPanelConfocal.TopMost = false;
			this.m_ControlPanelConfocal.UseBackColor = false;
			// 
			// labelYposition
			// 
			this.labelYposition.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.labelYposition.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelYposition.Location = new System.Drawing.Point(14, 440);
			this.labelYposition.Name = "labelYposition";
			this.labelYposition.Size = new System.Drawing.Size(296, 74);
			this.labelYposition.TabIndex = 41;
			this.labelYposition.Text = "Define Y-line to position the line scan by pressing the button below. If you like" +
    " to scan in xyz-mode again you have to toggle the xt-y-line button. ";
			this.labelYposition.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// arrowControl3
			// 
			this.arrowControl3.Direction = LASLife.Controls.ArrowDirection.Bottom;
			this.arrowControl3.Location = new System.Drawing.Point(140, 370);
			this.arrowControl3.Name = "arrowControl3";
			this.arrowControl3.Offset = 12;
			this.arrowControl3.Size = new System.Drawing.Size(40, 56);
			this.arrowControl3.TabIndex = 40;
			this.arrowControl3.Text = "arrowControl3";
			// 
			// labelSpecimemAdjust
			// 
			this.labelSpecimemAdjust.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.labelSpecimemAdjust.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelSpecimemAdjust.Location = new System.Drawing.Point(14, 318);
			this.labelSpecimemAdjust.Name = "labelSpecimemAdjust";
			this.labelSpecimemAdjust.Size = new System.Drawing.Size(296, 40);
			this.labelSpecimemAdjust.TabIndex = 39;
			this.labelSpecimemAdjust.Text = "Adjust specimen horizontally by use of Scan Field Rotation";
			this.labelSpecimemAdjust.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// arrowControl2
			// 
			this.arrowControl2.Direction = LASLife.Controls.ArrowDirection.Bottom;
			this.arrowControl2.Location = new System.Drawing.Point(140, 245);
			this.arrowControl2.Name = "arrowControl2";
			this.arrowControl2.Offset = 12;
			this.arrowControl2.Size = new System.Drawing.Size(40, 56);
			this.arrowControl2.TabIndex = 38;
			this.arrowControl2.Text = "arrowControl2";
			// 
			// labelImageConditions
			// 
			this.labelImageConditions.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.labelImageConditions.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelImageConditions.Location = new System.Drawing.Point(10, 16);
			this.labelImageConditions.Name = "labelImageConditions";
			this.labelImageConditions.Size = new System.Drawing.Size(298, 40);
			this.labelImageConditions.TabIndex = 9;
			this.labelImageConditions.Text = "Set imaging conditions in xyz-scan mode";
			this.labelImageConditions.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelPanning
			// 
			this.labelPanning.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.labelPanning.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelPanning.Location = new System.Drawing.Point(12, 129);
			this.labelPanning.Name = "labelPanning";
			this.labelPanning.Size = new System.Drawing.Size(298, 40);
			this.labelPanning.TabIndex = 10;
			this.labelPanning.Text = "Use panning tool to center scan field";
			this.labelPanning.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// panelDivider2
			// 
			this.panelDivider2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.panelDivider2.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(165)), ((System.Byte)(166)), ((System.Byte)(161)));
			this.panelDivider2.Location = new System.Drawing.Point(10, 650);
			this.panelDivider2.Name = "panelDivider2";
			this.panelDivider2.Size = new System.Drawing.Size(300, 1);
			this.panelDivider2.TabIndex = 35;
			// 
			// arrowControl1
			// 
			this.arrowControl1.Direction = LASLife.Controls.ArrowDirection.Bottom;
			this.arrowControl1.Location = new System.Drawing.Point(140, 59);
			this.arrowControl1.Name = "arrowControl1";
			this.arrowControl1.Offset = 12;
			this.arrowControl1.Size = new System.Drawing.Size(40, 56);
			this.arrowControl1.TabIndex = 8;
			this.arrowControl1.Text = "arrowControl1";
			// 
			// lmsPushButtonYLine
			// 
			this.lmsPushButtonYLine.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.lmsPushButtonYLine.CornerType = VelmeTro.GUI.RoundedCorner.Round;
			this.lmsPushButtonYLine.FixAlignment = true;
			this.lmsPushButtonYLine.FixButtonSize = VelmeTro.GUI.ButtonSize.Middle;
			this.lmsPushButtonYLine.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 9F, System.Drawing.FontStyle.Bold);
			this.lmsPushButtonYLine.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.lmsPushButtonYLine.LMSContextMenu = null;
			this.lmsPushButtonYLine.Location = new System.Drawing.Point(91, 551);
			this.lmsPushButtonYLine.Name = "lmsPushButtonYLine";
			this.lmsPushButtonYLine.SecondTextLine = "";
			this.lmsPushButtonYLine.Size = new System.Drawing.Size(135, 35);
			this.lmsPushButtonYLine.TabIndex = 42;
			this.lmsPushButtonYLine.Text = "Y-Line";
			this.lmsPushButtonYLine.UseVisualStyleBackColor = true;
			this.lmsPushButtonYLine.Valid = false;
			this.lmsPushButtonYLine.CheckedChanged += new System.EventHandler(this.lmsPushButton1_CheckedChanged);
			// 
			// pictureBoxPanning
			// 
			this.pictureBoxPanning.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxPanning.Image")));
			this.pictureBoxPanning.Location = new System.Drawing.Point(136, 172);
			this.pictureBoxPanning.Name = "pictureBoxPanning";
			this.pictureBoxPanning.Size = new System.Drawing.Size(48, 48);
			this.pictureBoxPanning.TabIndex = 43;
			this.pictureBoxPanning.TabStop = false;
			// 
			// ModuleFRAPXTWorkflow
			// 
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(165)), ((System.Byte)(166)), ((System.Byte)(161)));
			this.Controls.Add(this.m_ControlPanelConfocal);
			this.Name = "ModuleFRAPXTWorkflow";
			this.Size = new System.Drawing.Size(336, 712);
			this.m_ControlPanelConfocal.ResumeLayout(false);
			this.m_ControlPanelConfocal.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxPanning)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void lmsPushButton1_CheckedChanged(object sender, System.EventArgs e)
		{
			// Kept so the mode can be restored when the request is rejected.
			string oldmode = m_ScanMode;
			// Checked maps to "xt" and unchecked maps to "xyz". For example, if the list holds
			// only "xyz" and the button is checked, "xt" is not found, no command is sent, and
			// m_ScanMode returns to its old value while the button stays checked.
			if (lmsPushButtonYLine.Checked)
			{
				m_ScanMode = "xt";
			}
			else
			{
				m_ScanMode = "xyz";
			}
			if (CheckScanMode())
			{

				new CommandScanner_ScanMode() {ScanMode = m_ScanMode }.Do();

			}
			else
			{
				m_ScanMode = oldmode;
			}
		}

	
	}
}
