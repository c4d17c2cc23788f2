using System;
using System.Windows.Forms;
using System.Drawing;

using VelmeTro.GUI;

namespace LASAF.Controls.IlluminationWFControls
{
	/// <summary>
	/// One row of the widefield illumination panel: the name of a microscope shutter and a push
	/// button that opens (checked) or closes it. The row is bound by its index to the shutter of
	/// the same index in the active camera channel's shutter list.
	/// </summary>
	public class IlluminationWFShutterControl : UserControl, IlluminationWFControlInterface
	{
		#region Constants and Declarations

		protected bool m_bEnableDividerDrawing = false;

		protected int m_nIndex = -1;

		protected HWServerConnection.ServerStateNode_WFShutter m_shutter = null;

		private SoftwarePatterns.IObserver m_Observer;

		/// <summary>
		/// Set while UpdateData shows the server state, so the button change is not sent back.
		/// </summary>
		private bool m_bUpdating = false;

		private System.ComponentModel.IContainer components = null;
		private LMSLabel lmsLabelName;
		private RALVONOPushButton lmsPushButtonOpen;

		#endregion

		#region Construction and Initializing

		public IlluminationWFShutterControl(string sName)
		{
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			InitializeComponent();

			lmsLabelName.Text = sName;
			// Until UpdateData has supplied a shutter, there is nothing to switch.
			lmsPushButtonOpen.Enabled = false;

			m_Observer = SoftwarePatterns.SubjectManager.CreateObserver(
														"IlluminationWFShutterControl");
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
				if (m_Observer != null)
				{
					m_Observer.Dispose();
					m_Observer = null;
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.lmsLabelName = new VelmeTro.GUI.LMSLabel();
			this.lmsPushButtonOpen = new VelmeTro.GUI.RALVONOPushButton();
			this.SuspendLayout();
			// 
			// lmsLabelName
			// 
			this.lmsLabelName.AutoSize = true;
			this.lmsLabelName.BackColor = System.Drawing.Color.Transparent;
			this.lmsLabelName.BorderColor = System.Drawing.Color.FromArgb(127, 128, 128);
			this.lmsLabelName.BorderVisible = false;
			this.lmsLabelName.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsLabelName.LMSContextMenu = null;
			this.lmsLabelName.Location = new System.Drawing.Point(3, 13);
			this.lmsLabelName.Name = "lmsLabelName";
			this.lmsLabelName.Size = new System.Drawing.Size(44, 13);
			this.lmsLabelName.TabIndex = 0;
			this.lmsLabelName.Text = "Shutter";
			// 
			// lmsPushButtonOpen
			// 
			this.lmsPushButtonOpen.BackColor = System.Drawing.Color.Transparent;
			this.lmsPushButtonOpen.FixAlignment = true;
			this.lmsPushButtonOpen.FixButtonSize = VelmeTro.GUI.ButtonSize._40x25;
			this.lmsPushButtonOpen.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsPushButtonOpen.LMSContextMenu = null;
			this.lmsPushButtonOpen.Location = new System.Drawing.Point(218, 7);
			this.lmsPushButtonOpen.Name = "lmsPushButtonOpen";
			this.lmsPushButtonOpen.SecondTextLine = "";
			this.lmsPushButtonOpen.Size = new System.Drawing.Size(46, 25);
			this.lmsPushButtonOpen.TabIndex = 1;
			this.lmsPushButtonOpen.Text = "Open";
			this.lmsPushButtonOpen.Valid = false;
			this.lmsPushButtonOpen.CheckedChanged += new System.EventHandler(this.lmsPushButtonOpen_CheckedChanged);
			// 
			// IlluminationWFShutterControl
			// 
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this.lmsPushButtonOpen);
			this.Controls.Add(this.lmsLabelName);
			this.Name = "IlluminationWFShutterControl";
			this.Size = new System.Drawing.Size(270, 40);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		#region IlluminationWFControlInterface Members

		public void EnabledDividerDrawing(bool bEnable)
		{
			m_bEnableDividerDrawing = bEnable;
		}

		public int GetIndex()
		{
			return m_nIndex;
		}

		public void SetIndex(int nIndex)
		{
			m_nIndex = nIndex;
		}

		public void UpdateChannelData(HWServerConnection.ServerStateNode_CameraChannel channel)
		{
			// not used, the module passes the shutter itself to UpdateData
		}

		/// <summary>
		/// Binds the row to the shutter and shows whether it is open.
		/// </summary>
		public void UpdateData(HWServerConnection.ServerStateNode_WFShutter shutter)
		{
			m_shutter = shutter;

			m_bUpdating = true;
			lmsPushButtonOpen.Checked = shutter.Open.Value;
			m_bUpdating = false;
			lmsPushButtonOpen.Enabled = true;
		}

		#endregion

		#region Event-Handler

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			if (m_bEnableDividerDrawing)
			{
				// The divider sits on the last pixel row, like the other illumination rows.
				Graphics g = e.Graphics;
				g.DrawRectangle(Pens.DarkGray, 0, this.Height - 1, this.Width, 1);
			}
		}

		private void lmsPushButtonOpen_CheckedChanged(object sender, EventArgs e)
		{
			// Changes made by UpdateData, and clicks before a shutter is bound, are not sent.
			if (m_bUpdating || m_shutter == null)
			{
				return;
			}
			m_shutter.Open.Value = lmsPushButtonOpen.Checked;
			m_Observer.Update();
		}

		#endregion
	}
}
