/*
 * Shows a borderless, topmost notice explaining why panel box execution was prevented, with the
 * text looked up by the reason enum's name. An observer watches the prevented flag. Each time the
 * flag turns true, the form clears it and restarts a 1.5 s display timer, and if the flag turns
 * false it closes at once. When the display timer expires, the shadow is removed and a second
 * timer fades the form out before closing.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using VelmeTro;
using VelmeTro.GUI;
using SoftwarePatterns;
using BRABETIX;

using HWServerConnection;

namespace LASLife.Forms
{
	public class FormPanelboxInfo : VelmeTro.GUI.LMSForm
	{
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label m_Label;
		private System.Windows.Forms.Timer m_Timer;
		private System.Windows.Forms.Timer m_TimerOpacity;
		private System.ComponentModel.IContainer components;
		private IObserver m_Observer;

		public FormPanelboxInfo() : base()
		{
			m_Observer = SubjectManager.CreateObserver("FormPanelboxInfo");
			m_Observer.UpdateEvent+=new ObserverUpdateHandler(OnUpdateObserver);
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.PanelBox.PanelBoxExecutionPrevented);

			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			// The observer is disposed even when disposing is false.
			if (m_Observer!=null)
				m_Observer.Dispose();

			if( disposing && components != null )
				components.Dispose();

			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormPanelboxInfo));
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.m_Label = new System.Windows.Forms.Label();
			this.m_Timer = new System.Windows.Forms.Timer(this.components);
			this.m_TimerOpacity = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
            MinimizeBtnBox.Location = new Point(425,5);
            MinimizeBtnBox.Name = "MinimizeBtnBox";
            MaximizeBtnBox.Location = new Point(425+17,5);
            MaximizeBtnBox.Name = "MaximizeBtnBox";
            CloseBtnBox.Location = new Point(425+34,5);
            CloseBtnBox.Name = "CloseBtnBox";
			this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left);
			this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(16, 23);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(50, 50);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBox1.TabIndex = 7;
			this.pictureBox1.TabStop = false;
			this.m_Label.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right;
			this.m_Label.BackColor = System.Drawing.Color.Transparent;
			this.m_Label.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_Label.Location = new System.Drawing.Point(80, 12);
			this.m_Label.Name = "m_Label";
			this.m_Label.Size = new System.Drawing.Size(352, 72);
			this.m_Label.TabIndex = 8;
			this.m_Label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.m_Timer.Interval = 1500;
			this.m_Timer.Tick += new System.EventHandler(this.m_Timer_Tick);
			this.m_TimerOpacity.Tick += new System.EventHandler(this.m_TimerOpacity_Tick);
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(480, 96);
			this.CloseButton = false;
			this.Controls.Add(this.m_Label);
			this.Controls.Add(this.pictureBox1);
			this.DrawCaptionLine = false;
			this.MaximizeButton = false;
			this.MinimizeButton = false;
			this.Name = "FormPanelboxInfo";
			this.Resizeable = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "";
			this.TopMost = true;
			this.Controls.SetChildIndex(this.pictureBox1, 0);
			this.Controls.SetChildIndex(this.m_Label, 0);
			this.Controls.SetChildIndex(this.MinimizeBtnBox, 0);
			this.Controls.SetChildIndex(this.MaximizeBtnBox, 0);
			this.Controls.SetChildIndex(this.CloseBtnBox, 0);
			this.ResumeLayout(false);
		}


		private void OnUpdateObserver(object sender, EventArgs e)
		{
            if(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.PanelBox.PanelBoxExecutionPrevented))
            {
                bool bPrev = ServerStateNode_Root.Instance.Confocal.PanelBox.PanelBoxExecutionPrevented.Get();
                if(bPrev)
                {
                    ServerStateNode_Root.Instance.Confocal.PanelBox.PanelBoxExecutionPrevented.Set(false);
                    m_Observer.Update();
                    m_Timer.Stop();
                    // Stopping and then starting restarts the full 1500 ms countdown, so repeated
                    // triggers keep the notice on screen longer.
                    m_Timer.Start();
                }
                else
                {
                    m_Timer.Stop();
                    base.Close();
                }
            }
		}

		private void m_Timer_Tick(object sender, EventArgs e)
		{
			m_Timer.Stop();
			this.Shadow = false;
			m_TimerOpacity.Start();
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			m_Timer.Start();
            // The reason enum's name, for example its ToString text, is used as the resource key
            // for the label.
            EPanelBoxDisableInfo info = (EPanelBoxDisableInfo)ServerStateNode_Root.Instance.Confocal.PanelBox.PanelBoxExecutionPreventedInfo.Get();
            m_Label.Text = ResLibrary.ResObj.Instance.GetString(info.ToString());
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			base.OnClosing(e);
		}

		private void m_TimerOpacity_Tick(object sender, EventArgs e)
		{
			// Starting from full opacity, about ten ticks of 0.1 reach zero. With the Timer's
			// default 100 ms interval, the fade takes roughly one second.
			this.Opacity = this.Opacity - 0.1;

			if ((this.Opacity<=0))
			{
				m_TimerOpacity.Stop();
				base.Close();
			}
		}
	}
}
