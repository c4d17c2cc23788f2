#region UsingDirectives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using HWServerConnection;
using LASLife;
using VelmeTro.GUI;
using ResLibrary;
using SoftwarePatterns;
using BRABETIX;

#endregion

namespace LASLife.Forms
{
	/// <summary>
	/// This class implements a form that is displayed by the Matrix Screener, when it details why the 
	/// experiment is waiting.
	/// </summary>
	public class FormATLExperimentPausingInfo : LMSForm
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="FormATLExperimentPausingInfo"/> class.
		/// </summary>
		public FormATLExperimentPausingInfo ()
		{
			// The observer is registered before InitializeComponent, so an update arriving in
			// between would find m_Label still null; keep that in mind before moving these steps.
			m_Observer = SubjectManager.CreateObserver ("FormATLExperimentPausingInfo");
			m_Observer.UpdateEvent += OnUpdateObserver;
			m_Observer.Register (HWServerConnection.ServerStateNode_Root.Instance.Acquire.MatrixScreener.ExperimentExecutionPausingReason);

			InitializeComponent ();
		}

		#endregion

		#region Methods

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing"><see langword="true" /> if managed resources should be disposed;
		/// otherwise, <see langword="false" />.
		/// </param>
		protected override void Dispose (bool disposing)
		{
			// The observer is disposed before the base class so that no further update events
			// reach a form that is being torn down.
			if (m_Observer != null)
				m_Observer.Dispose ();
			base.Dispose (disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			var resources = new System.ComponentModel.ComponentResourceManager(typeof(FormATLExperimentPausingInfo));
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.m_Label = new System.Windows.Forms.Label();
			this.Buttonskip = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.MinimizeBtnBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.MaximizeBtnBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.CloseBtnBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// MinimizeBtnBox
			// 
			this.MinimizeBtnBox.Location = new System.Drawing.Point(425, 5);
			// 
			// MaximizeBtnBox
			// 
			this.MaximizeBtnBox.Location = new System.Drawing.Point(442, 5);
			// 
			// CloseBtnBox
			// 
			this.CloseBtnBox.Location = new System.Drawing.Point(459, 5);
			// 
			// pictureBox1
			// 
			this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject ("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(12, 34);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(50, 50);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox1.TabIndex = 7;
			this.pictureBox1.TabStop = false;
			// 
			// m_Label
			// 
			this.m_Label.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
			this.m_Label.BackColor = System.Drawing.Color.Transparent;
			this.m_Label.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_Label.Location = new System.Drawing.Point(80, 12);
			this.m_Label.Name = "m_Label";
			this.m_Label.Size = new System.Drawing.Size(352, 72);
			this.m_Label.TabIndex = 8;
			this.m_Label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// Buttonskip
			// 
			this.Buttonskip.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.Buttonskip.AutoSize = true;
			this.Buttonskip.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Buttonskip.Location = new System.Drawing.Point(83, 89);
			this.Buttonskip.Name = "Buttonskip";
			this.Buttonskip.Size = new System.Drawing.Size(349, 25);
			this.Buttonskip.TabIndex = 9;
			this.Buttonskip.Text = "Skip waiting";
			this.Buttonskip.UseVisualStyleBackColor = true;
			this.Buttonskip.Click += new EventHandler(Buttonskip_Click);
			// 
			// FormATLExperimentPausingInfo
			// 
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
			this.ClientSize = new System.Drawing.Size(480, 126);
			this.Controls.Add(this.m_Label);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.Buttonskip);
			this.DrawCaptionLine = false;
			this.Name = "FormATLExperimentPausingInfo";
			this.Resizeable = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "";
			this.TopMost = true;
			this.Controls.SetChildIndex(this.Buttonskip, 0);
			this.Controls.SetChildIndex(this.pictureBox1, 0);
			this.Controls.SetChildIndex(this.m_Label, 0);
			this.Controls.SetChildIndex(this.MinimizeBtnBox, 0);
			this.Controls.SetChildIndex(this.MaximizeBtnBox, 0);
			this.Controls.SetChildIndex(this.CloseBtnBox, 0);
			((System.ComponentModel.ISupportInitialize)(this.MinimizeBtnBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.MaximizeBtnBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.CloseBtnBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		/// <summary>
		/// Handles events that occur, if the observer observes any entry changed. e.g. the reason why the experiment waits has changed.
		/// </summary>
		/// <param name="sender">The object, which sent the event.</param>
		/// <param name="e">An <see cref="EventArgs"/> object that contains the event data.</param>
		private void OnUpdateObserver(object sender, EventArgs e)
		{
			if (m_Observer.HasEntryChanged (HWServerConnection.ServerStateNode_Root.Instance.Acquire.MatrixScreener.ExperimentExecutionPausingReason))
			{
				var waitReason = (EATLWaitReason) HWServerConnection.ServerStateNode_Root.Instance.Acquire.MatrixScreener.ExperimentExecutionPausingReason.Value;
				// NoReason means the pause has ended, so the dialog closes itself instead of
				// showing a text for it.
				if (waitReason == EATLWaitReason.EATLR_NoReason)
					Close ();
				else
				{
					// Translate the enum.
					m_Label.Text = ResObj.Instance.GetString (waitReason.ToString ());
				}
			}
		}

		/// <summary>
		/// On the load.
		/// </summary>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// The label is filled on load because the observer reports only changes, and the
			// reason may have been set before this form existed.
			var waitReason = (EATLWaitReason) HWServerConnection.ServerStateNode_Root.Instance.Acquire.MatrixScreener.ExperimentExecutionPausingReason.Value;

			m_Label.Text = ResObj.Instance.GetString (waitReason.ToString ());
		}

		/// <summary>
		/// On the closing.
		/// </summary>
		/// <param name="e">The <see cref="System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing(e);
		}

		/// <summary>
		/// Handles the Click event of the Buttonskip control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void Buttonskip_Click(object sender, EventArgs e)
		{
			// If the experiment is in the state of waiting for a scan during FCS its because we would like to skip these points.
			var cammsg = new HWServerConnection.Command_ATL_CAMRequestToContinueWithFCSBleaching ();
			cammsg.bSkipFCSPoints = true;
			cammsg.Do();
		}

		#endregion

		#region Non-public members

		/// <summary>
		/// The observer, which is used by this form.
		/// </summary>
		private IObserver m_Observer;
		private PictureBox pictureBox1;
		private Button Buttonskip;
		private Label m_Label;

		#endregion
	}
}
