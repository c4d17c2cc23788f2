/*
 * A topmost progress window that mirrors FCS bleaching state from the server. The constructor
 * registers an observer on several server-state nodes, builds the designer controls, then adds a
 * count-rate module under the point-definition panel and fills both the fixed point settings and
 * the live cycle/point/repetition line. Each observer update refreshes that line when the cycle,
 * bleach ROI index or repetition changes, and closes the form when the bleaching-running flag
 * turns false. The stop button only sends a stop command; disposing the form disposes the
 * observer.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using VelmeTro;

using HWServerConnection;
using CommonDataStructures;
using CommonDataStructures.ROIs;

using LASLife.Forms;
using LASLife.Modules;

namespace LASLife.Forms
{
	public class FormFCSProgressInfo : VelmeTro.GUI.LMSForm
	{
		/// <summary>
		/// Created in the constructor and disposed in Dispose; its UpdateEvent drives
		/// OnUpdateObserver, which can only test nodes registered on it.
		/// </summary>
		private SoftwarePatterns.IObserver m_Observer;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Button ButtonStop;
		private System.Windows.Forms.Label labelDuration;
		private System.Windows.Forms.Label m_Label;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label labelPreBleach;
		private System.Windows.Forms.Label labelPointRepetition;
		private System.Windows.Forms.Label labelIntervalRepetition;
		private System.Windows.Forms.Label labelDefinition;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label labelValuePointRepetition;
		private System.Windows.Forms.Label labelValueDuration;
		private System.Windows.Forms.Label labelValuePreBleach;
		private System.Windows.Forms.Label labelValueIntervalRepetition;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// Built in code rather than in InitializeComponent, so its position depends on panel1's
		/// final layout.
		/// </summary>
		private ModuleFCSCountRate m_ModuleCountRate;
		#region --------- Construction/Destruction ---------


		public FormFCSProgressInfo()
		{


			// With construction of the component the observer is registered. 
			// The observer is a mediator between the screen and the model i.e. the server state.
			m_Observer = SoftwarePatterns.SubjectManager.CreateObserver("FormFCSProgressInfo");
			m_Observer.UpdateEvent += new SoftwarePatterns.ObserverUpdateHandler(OnUpdateObserver);

			// From here on the server state model is registered. 
			// One is registered the observer gets all the updates that are sent to the screen via
			// the UpdateEvent 

			{
				// Each node registered here can later be tested with HasEntryChanged in
				// OnUpdateObserver.
				m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.MatrixScreener.IsFCSBleachingRunning);
				m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FCS.CurrenBleachRoiIndex);
				m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FCS.CurrentCycle);
				m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FCS.CurrentRepetion);
				m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.CycleCount);
				m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.RepetitionsOnPoint);
				
			}
			
			InitializeComponent();

			// This must follow InitializeComponent because the location is taken from panel1. With
			// panel1 at (103, 97) and size 349x74, the module lands at (127, 183).
			m_ModuleCountRate = new ModuleFCSCountRate();
			m_ModuleCountRate.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
			m_ModuleCountRate.Location = new System.Drawing.Point(panel1.Left + 24, panel1.Bottom + 12);
			m_ModuleCountRate.Floating = false;
			m_ModuleCountRate.Visible = true;

			// These calls fill the labels with server values before any update arrives.
			// FillPointInfo runs only here, so pre-bleach, duration and interval are not refreshed
			// while the form is open.
			UpdateBleachInfo();
			FillPointInfo();

			toolTip1.SetToolTip(this.ButtonStop, "Stop bleaching and skip all remaining bleach points for the " +
				"current FCS Job.  This does not apply for the following fields, jobs and loops.");

			this.Controls.Add(m_ModuleCountRate);
		}

		/// <summary> Clean up any resources being used. </summary>
		protected override void Dispose(bool disposing)
		{
			
			// The observer is disposed on every Dispose call, whether disposing is true or false,
			// before the base form releases its components.
			if(m_Observer != null)
			{
				m_Observer.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormFCSProgressInfo));
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.m_Label = new System.Windows.Forms.Label();
			this.ButtonStop = new System.Windows.Forms.Button();
			this.labelDuration = new System.Windows.Forms.Label();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.labelPreBleach = new System.Windows.Forms.Label();
			this.labelPointRepetition = new System.Windows.Forms.Label();
			this.labelIntervalRepetition = new System.Windows.Forms.Label();
			this.labelDefinition = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.labelValuePreBleach = new System.Windows.Forms.Label();
			this.labelValueDuration = new System.Windows.Forms.Label();
			this.labelValuePointRepetition = new System.Windows.Forms.Label();
			this.labelValueIntervalRepetition = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.MinimizeBtnBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.MaximizeBtnBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.CloseBtnBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// MinimizeBtnBox
			// 
			this.MinimizeBtnBox.Location = new System.Drawing.Point(473, 5);
			// 
			// MaximizeBtnBox
			// 
			this.MaximizeBtnBox.Location = new System.Drawing.Point(490, 5);
			// 
			// CloseBtnBox
			// 
			this.CloseBtnBox.Location = new System.Drawing.Point(507, 5);
			// 
			// pictureBox1
			// 
			this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(21, 160);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(50, 50);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox1.TabIndex = 7;
			this.pictureBox1.TabStop = false;
			// 
			// m_Label
			// 
			this.m_Label.BackColor = System.Drawing.Color.Transparent;
			this.m_Label.Font = new System.Drawing.Font("UniversCond", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_Label.Location = new System.Drawing.Point(103, 52);
			this.m_Label.Name = "m_Label";
			this.m_Label.Size = new System.Drawing.Size(349, 33);
			this.m_Label.TabIndex = 8;
			this.m_Label.Text = "Cycle: 1/1, Point: 1/2, Repetition: 1/1";
			this.m_Label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// ButtonStop
			// 
			this.ButtonStop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.ButtonStop.AutoSize = true;
			this.ButtonStop.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ButtonStop.Location = new System.Drawing.Point(103, 340);
			this.ButtonStop.Name = "ButtonStop";
			this.ButtonStop.Size = new System.Drawing.Size(349, 25);
			this.ButtonStop.TabIndex = 9;
			this.ButtonStop.Text = "Stop bleaching";
			this.ButtonStop.UseVisualStyleBackColor = true;
			this.ButtonStop.Click += new System.EventHandler(this.ButtonStop_Click);
			// 
			// labelDuration
			// 
			this.labelDuration.AutoSize = true;
			this.labelDuration.Font = new System.Drawing.Font("UniversCond", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelDuration.Location = new System.Drawing.Point(20, 50);
			this.labelDuration.Name = "labelDuration";
			this.labelDuration.Size = new System.Drawing.Size(120, 15);
			this.labelDuration.TabIndex = 10;
			this.labelDuration.Text = "Measurement duration:";
			// 
			// labelPreBleach
			// 
			this.labelPreBleach.AutoSize = true;
			this.labelPreBleach.Font = new System.Drawing.Font("UniversCond", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelPreBleach.Location = new System.Drawing.Point(20, 34);
			this.labelPreBleach.Name = "labelPreBleach";
			this.labelPreBleach.Size = new System.Drawing.Size(65, 15);
			this.labelPreBleach.TabIndex = 11;
			this.labelPreBleach.Text = "Pre-Bleach:";
			// 
			// labelPointRepetition
			// 
			this.labelPointRepetition.AutoSize = true;
			this.labelPointRepetition.Font = new System.Drawing.Font("UniversCond", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelPointRepetition.Location = new System.Drawing.Point(201, 34);
			this.labelPointRepetition.Name = "labelPointRepetition";
			this.labelPointRepetition.Size = new System.Drawing.Size(98, 15);
			this.labelPointRepetition.TabIndex = 12;
			this.labelPointRepetition.Text = "Repetition at point:";
			// 
			// labelIntervalRepetition
			// 
			this.labelIntervalRepetition.AutoSize = true;
			this.labelIntervalRepetition.Font = new System.Drawing.Font("UniversCond", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelIntervalRepetition.Location = new System.Drawing.Point(201, 50);
			this.labelIntervalRepetition.Name = "labelIntervalRepetition";
			this.labelIntervalRepetition.Size = new System.Drawing.Size(98, 15);
			this.labelIntervalRepetition.TabIndex = 13;
			this.labelIntervalRepetition.Text = "Repetition interval:";
			// 
			// labelDefinition
			// 
			this.labelDefinition.AutoSize = true;
			this.labelDefinition.Font = new System.Drawing.Font("UniversCond", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelDefinition.Location = new System.Drawing.Point(120, 9);
			this.labelDefinition.Name = "labelDefinition";
			this.labelDefinition.Size = new System.Drawing.Size(115, 15);
			this.labelDefinition.TabIndex = 14;
			this.labelDefinition.Text = "Definition of point:";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.labelValueDuration);
			this.panel1.Controls.Add(this.labelDuration);
			this.panel1.Controls.Add(this.labelValueIntervalRepetition);
			this.panel1.Controls.Add(this.labelValuePointRepetition);
			this.panel1.Controls.Add(this.labelValuePreBleach);
			this.panel1.Controls.Add(this.labelPreBleach);
			this.panel1.Controls.Add(this.labelPointRepetition);
			this.panel1.Controls.Add(this.labelIntervalRepetition);
			this.panel1.Controls.Add(this.labelDefinition);
			this.panel1.Location = new System.Drawing.Point(103, 97);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(349, 74);
			this.panel1.TabIndex = 0;
			// 
			// labelValuePreBleach
			// 
			this.labelValuePreBleach.AutoSize = true;
			this.labelValuePreBleach.Font = new System.Drawing.Font("UniversCond", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelValuePreBleach.Location = new System.Drawing.Point(149, 34);
			this.labelValuePreBleach.Name = "labelValuePreBleach";
			this.labelValuePreBleach.Size = new System.Drawing.Size(20, 15);
			this.labelValuePreBleach.TabIndex = 15;
			this.labelValuePreBleach.Text = "0 s";
			// 
			// labelValueDuration
			// 
			this.labelValueDuration.AutoSize = true;
			this.labelValueDuration.Font = new System.Drawing.Font("UniversCond", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelValueDuration.Location = new System.Drawing.Point(149, 50);
			this.labelValueDuration.Name = "labelValueDuration";
			this.labelValueDuration.Size = new System.Drawing.Size(20, 15);
			this.labelValueDuration.TabIndex = 16;
			this.labelValueDuration.Text = "0 s";
			// 
			// labelValuePointRepetition
			// 
			this.labelValuePointRepetition.AutoSize = true;
			this.labelValuePointRepetition.Font = new System.Drawing.Font("UniversCond", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelValuePointRepetition.Location = new System.Drawing.Point(309, 34);
			this.labelValuePointRepetition.Name = "labelValuePointRepetition";
			this.labelValuePointRepetition.Size = new System.Drawing.Size(12, 15);
			this.labelValuePointRepetition.TabIndex = 17;
			this.labelValuePointRepetition.Text = "1";
			// 
			// labelValueIntervalRepetition
			// 
			this.labelValueIntervalRepetition.AutoSize = true;
			this.labelValueIntervalRepetition.Font = new System.Drawing.Font("UniversCond", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelValueIntervalRepetition.Location = new System.Drawing.Point(309, 50);
			this.labelValueIntervalRepetition.Name = "labelValueIntervalRepetition";
			this.labelValueIntervalRepetition.Size = new System.Drawing.Size(20, 15);
			this.labelValueIntervalRepetition.TabIndex = 18;
			this.labelValueIntervalRepetition.Text = "0 s";
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.Dock = System.Windows.Forms.DockStyle.Top;
			this.label1.Font = new System.Drawing.Font("UniversCond", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(0, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(528, 33);
			this.label1.TabIndex = 11;
			this.label1.Text = "Bleaching information";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// FormFCSProgressInfo
			// 
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
			this.ClientSize = new System.Drawing.Size(528, 377);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.ButtonStop);
			this.Controls.Add(this.m_Label);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.pictureBox1);
			this.DrawCaptionLine = false;
			this.Name = "FormFCSProgressInfo";
			this.Resizeable = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "";
			this.TopMost = true;
			this.Controls.SetChildIndex(this.pictureBox1, 0);
			this.Controls.SetChildIndex(this.panel1, 0);
			this.Controls.SetChildIndex(this.m_Label, 0);
			this.Controls.SetChildIndex(this.ButtonStop, 0);
			this.Controls.SetChildIndex(this.MinimizeBtnBox, 0);
			this.Controls.SetChildIndex(this.MaximizeBtnBox, 0);
			this.Controls.SetChildIndex(this.CloseBtnBox, 0);
			this.Controls.SetChildIndex(this.label1, 0);
			((System.ComponentModel.ISupportInitialize)(this.MinimizeBtnBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.MaximizeBtnBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.CloseBtnBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region Events


		private void OnUpdateObserver(object sender, System.EventArgs e)
		{


			#region Update of the bleaching state
			// This check comes first. When the flag goes false, the form closes and returns, so
			// counter changes in the same update are not applied.
			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.MatrixScreener.IsFCSBleachingRunning))
			{
				bool bleachingRunning = ServerStateNode_Root.Instance.Acquire.MatrixScreener.IsFCSBleachingRunning.Value;
				if (!bleachingRunning)
				{
					this.Close();
					return;
				}
				this.UpdateBleachInfo();
			}
			#endregion

			#region Update of current cycle/bleach point/repetition
			// Any one of the three counters changing triggers a refresh. If the running flag also
			// changed to true, UpdateBleachInfo runs twice in this update.
			if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.CurrenBleachRoiIndex) ||
				m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.CurrentCycle) ||
				m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.CurrentRepetion))
            {
				this.UpdateBleachInfo();
			}
            #endregion

        }

        #endregion

        #region Overrides


        protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
		}

		protected override void OnClosing( System.ComponentModel.CancelEventArgs e )
		{
			base.OnClosing (e);
		}
		#endregion

		#region Event Handlers

		/// <summary>
		/// The click does not close the form itself. The form closes through OnUpdateObserver once
		/// the server reports that bleaching is no longer running.
		/// </summary>
		private void ButtonStop_Click(object sender, System.EventArgs e)
		{
			Command_ATL_UserRequestToStopFCSBleaching cmd = new Command_ATL_UserRequestToStopFCSBleaching();
			cmd.Do();
		}
		#endregion

		#region Private functions

		/// <summary>
		/// Durations are rounded to three decimals, so 1.23456 shows as "1.235 s". Convert.ToString
		/// uses the current culture, so the decimal separator follows that culture.
		/// </summary>
		private void FillPointInfo()
		{
			this.labelValuePointRepetition.Text = ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.RepetitionsOnPoint.Value.ToString();
			double duration = 0;
			duration = (double)ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.PreBleachDuration.Value;
			this.labelValuePreBleach.Text = Convert.ToString(Math.Round(duration,3)) + " s";
			duration = (double)ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.MesurementDuration.Value;
			this.labelValueDuration.Text = Convert.ToString(Math.Round(duration, 3)) + " s";
			duration = ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.IntervalDuration.Value;
			this.labelValueIntervalRepetition.Text = Convert.ToString(Math.Round(duration,3)) + " s";
		}
		/// <summary>
		/// Server counters are zero-based, so 1 is added to each; totals are shown as they are. For
		/// example, CurrentCycle 0 with CycleCount 3 shows "Cycle: 1/3". The point total is the
		/// size of the beam-park ROI scan set, not a server node.
		/// </summary>
		private void UpdateBleachInfo()
		{
			ROISet set = ROIRepository.Instance.GetROISet(ROIRepository.ROISetID_BeamparkROIScan);
			this.m_Label.Text = string.Format("Cycle: {0:D}/{1:D}, Point: {2:D}/{3:D}, Repetition: {4:D}/{5:D}",
				ServerStateNode_Root.Instance.Acquire.FCS.CurrentCycle.Value + 1, ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.CycleCount.Value,
				ServerStateNode_Root.Instance.Acquire.FCS.CurrenBleachRoiIndex.Value + 1, set.Count, ServerStateNode_Root.Instance.Acquire.FCS.CurrentRepetion.Value + 1,
				ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.RepetitionsOnPoint.Value);
		}
		#endregion
	}
}
