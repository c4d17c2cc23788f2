/*
 * Provides a panel for setting up an FCS time series: the number of cycles, the cycle interval, an
 * image every N cycles, a minimize flag and a read-only total measurement count. The constructor
 * registers one observer on the FCS server-state entries and the ROI set, builds the controls and
 * then fills them from server state. User edits are parsed, written back to server state and
 * followed by an update call. The observer handler refreshes only the controls whose entries
 * changed. It also recomputes the total count and raises the cycle interval to its minimum.
 */
using System;

using System.Windows.Forms;
using System.Xml.Serialization;
using VelmeTro.GUI;
using System.Globalization;
using System.Diagnostics;

using HWServerConnection;
using CommonDataStructures.ROIs;
using SoftwarePatterns;

namespace LASLife.Modules
{
	public class ModuleFCSTimeSeries : LMSControlPanel
	{
		private LMSLabel LabelCycleCount;
		private LMSLabel LabelInterval;
		private LMSLabel LabelTotalMeasurement;

		private RALVONOTextBox TextBoxCycleCount;
		private RALVONOTextBox TextBoxCycleInterval;
		private RALVONOTextBox TextBoxCycleImageSpan;
		private RALVONOTextBox TextBoxTotalMeasurmentCount;

		private LMSLabel lmsLabel6;
		private LMSCheckBox CheckBoxMinimize;
		private LMSCheckBox CheckBoxCycles;

		private LMSLabel lmsLabel7;

		/// <summary>
		/// Observer whose UpdateEvent drives every refresh here; it is disposed and nulled in
		/// Dispose.
		/// </summary>
		private IObserver m_Observer;

		/// <summary>
		/// ROI set whose Count multiplies into both the total measurement count and the minimum
		/// cycle interval.
		/// </summary>
		private ROISet m_bleachROISet;

		public ModuleFCSTimeSeries()
		{
			LinkHelp("DLG_smd_fcs_measurement_time_series.html");
			m_Observer = SubjectManager.CreateObserver("ModuleFCSTimeSeries");
			m_Observer.UpdateEvent += new ObserverUpdateHandler( m_Observer_UpdateEvent );

			// Only registered entries can be reported by HasEntryChanged in
			// m_Observer_UpdateEvent, so any entry tested there must also be registered here.
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.CycleCount);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.CycleInterval);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.IsImageOnCycle);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.IsMinimized);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.TotalMeasurementCount);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.CycleImageSpan);


			// The ROI set is observed so that adding or removing ROIs recomputes the derived
			// values.
			m_bleachROISet = ROIRepository.Instance.GetROISet(ROIRepository.ROISetID_FCSBeamparkROIScan);
			m_Observer.Register(m_bleachROISet.SubjectEntry);

			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.RepetitionsOnPoint);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.IntervalDuration);

			// Controls must exist before UpdateAll writes server values into them.
			InitializeComponent();

			InitModule();
			UpdateAll();
		}

		protected override void Dispose(bool disposing)
		{
			// The null check and reset keep a second Dispose call from disposing the observer
			// twice.
			if (m_Observer != null)
			{
				m_Observer.Dispose();
				m_Observer = null;
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Each control is refreshed only when its own entry changed; the derived values are
		/// recomputed afterwards.
		/// </summary>
		private void m_Observer_UpdateEvent(object source, EventArgs e)
		{
			if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.CycleCount))
			{
				UpdateTextBoxCycleCount();
			}

			if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.CycleInterval))
			{
				UpdateTextBoxCycleInterval();
			}

			if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.CycleImageSpan))
			{
				UpdateTextBoxCycleImageSpan();
			}

			if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.TotalMeasurementCount))
			{
				UpdateTextBoxTotalMeasurmentCount();
			}

			if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.IsImageOnCycle))
			{
				UpdateCheckBoxCycleImageSpan();
			}

			if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.IsMinimized))
			{
				UpdateCheckBoxMinimize();
			}

			// Recomputes the derived values when any of their inputs change, including the ROI set
			// and the minimize flag.
			if (m_Observer.HasEntryChanged(m_bleachROISet.SubjectEntry)
				|| m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.CycleCount)
				|| m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.RepetitionsOnPoint)
				|| m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.IntervalDuration)
				|| m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.IsMinimized))
			{
				// Total = cycles × repetitions per point × ROI count; for example 5 cycles, 3
				// repetitions and 4 ROIs give 60.
				HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.TotalMeasurementCount.Value =
					HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.CycleCount.Value *
					HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.RepetitionsOnPoint.Value *
					m_bleachROISet.Count;
				UpdateTextBoxTotalMeasurmentCount();

				// The minimum interval is IntervalDuration × ROI count × repetitions. With
				// duration 0.5, 4 ROIs and 3 repetitions the minimum is 6, so an interval of 2
				// becomes 6. When minimize is on, the interval is always set to exactly this
				// minimum.
				if (HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.CycleInterval.Value < HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.IntervalDuration.Value * m_bleachROISet.Count * HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.RepetitionsOnPoint.Value || HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.IsMinimized.Value)
				{
					HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.CycleInterval.Value =
						HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.IntervalDuration.Value *
						m_bleachROISet.Count *
						HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.RepetitionsOnPoint.Value;

					UpdateTextBoxCycleInterval();
				}
			}

		}

		private void InitModule()
		{
			this.Text = "Time Series";
		}

		/// <summary>
		/// The total-count box is both disabled and read-only because its value is computed, never
		/// typed.
		/// </summary>
		private void InitializeComponent()
		{
			LabelCycleCount = new VelmeTro.GUI.LMSLabel() ;
			LabelInterval = new VelmeTro.GUI.LMSLabel() ;
			LabelTotalMeasurement = new VelmeTro.GUI.LMSLabel() ;
			TextBoxCycleCount = new VelmeTro.GUI.RALVONOTextBox() ;
			TextBoxCycleInterval=new RALVONOTextBox() ;
			TextBoxCycleImageSpan=new RALVONOTextBox() ;
			TextBoxTotalMeasurmentCount=new RALVONOTextBox() ;
			lmsLabel6=new LMSLabel() ;
			CheckBoxMinimize=new LMSCheckBox() ;
			CheckBoxCycles=new LMSCheckBox() ;
			lmsLabel7=new LMSLabel() ;

			((System.ComponentModel.ISupportInitialize)(this.CloseBtnBox)).BeginInit();
			this.SuspendLayout();

			//
			// CloseBtnBox
			//
			this.CloseBtnBox.Location=new System.Drawing.Point(279, 5);

			//
			// LabelCycleCount
			//
			this.LabelCycleCount.AutoSize=true;
			this.LabelCycleCount.Font = new System.Drawing.Font("UniversCond", 8F);
			this.LabelCycleCount.LMSContextMenu = null;
			this.LabelCycleCount.Location = new System.Drawing.Point(5, 30);
			this.LabelCycleCount.Name = "LabelCycleCount";
			this.LabelCycleCount.Size = new System.Drawing.Size(87, 13);
			this.LabelCycleCount.TabIndex = 0;
			this.LabelCycleCount.Text = "Number of cycles";

			//
			// LabelInterval
			//
			this.LabelInterval.AutoSize=true;
			this.LabelInterval.Font = new System.Drawing.Font("UniversCond", 8F);
			this.LabelInterval.LMSContextMenu = null;
			this.LabelInterval.Location = new System.Drawing.Point(5, 53);
			this.LabelInterval.Name = "LabelInterval";
			this.LabelInterval.Size = new System.Drawing.Size(68, 13);
			this.LabelInterval.TabIndex = 1;
			this.LabelInterval.Text = "Cycle interval";

			//
			// LabelTotalMeasurement
			//
			this.LabelTotalMeasurement.AutoSize = true;
			this.LabelTotalMeasurement.Font = new System.Drawing.Font("UniversCond", 8F);
			this.LabelTotalMeasurement.LMSContextMenu = null;
			this.LabelTotalMeasurement.Location = new System.Drawing.Point(5, 143);
			this.LabelTotalMeasurement.Name = "LabelTotalMeasurement";
			this.LabelTotalMeasurement.Size = new System.Drawing.Size(150, 13);
			this.LabelTotalMeasurement.TabIndex = 2;
			this.LabelTotalMeasurement.Text = "Total number of measurements";

			//
			// TextBoxCycleCount
			//
			this.TextBoxCycleCount.AutoSubmit = false;
			this.TextBoxCycleCount.BackColor = System.Drawing.Color.White;
			this.TextBoxCycleCount.Border = true;
			this.TextBoxCycleCount.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
			this.TextBoxCycleCount.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
			this.TextBoxCycleCount.ColorSignalIfSubmitted = true;
			this.TextBoxCycleCount.Font = new System.Drawing.Font("Arial", 8F);
			this.TextBoxCycleCount.ForeColor = System.Drawing.Color.Black;
			this.TextBoxCycleCount.LMSContextMenu = null;
			this.TextBoxCycleCount.Location = new System.Drawing.Point(130, 30);
			this.TextBoxCycleCount.Name = "TextBoxCycleCount";
			this.TextBoxCycleCount.SignalColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(68)))), ((int)(((byte)(41)))));
			this.TextBoxCycleCount.SignalInterval = 100;
			this.TextBoxCycleCount.Size = new System.Drawing.Size(54, 20);
			this.TextBoxCycleCount.SubmitInterval = 2000;
			this.TextBoxCycleCount.TabIndex = 3;
			this.TextBoxCycleCount.Text = "1";
			this.TextBoxCycleCount.TextSubmitted += new EventHandler(this.TextBoxCycleCount_TextSubmitted);

			//
			// TextBoxCycleInterval
			//
			this.TextBoxCycleInterval.AutoSubmit=false ;
			this.TextBoxCycleInterval.BackColor=System.Drawing.Color.White;
			this.TextBoxCycleInterval.Border=true ;
			this.TextBoxCycleInterval.BorderColorBottom=System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
			this.TextBoxCycleInterval.BorderColorTop=System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
			this.TextBoxCycleInterval.ColorSignalIfSubmitted=true ;
			this.TextBoxCycleInterval.Font=new System.Drawing.Font("Arial", 8F);
			this.TextBoxCycleInterval.ForeColor=System.Drawing.Color.Black;
			this.TextBoxCycleInterval.LMSContextMenu=null ;
			this.TextBoxCycleInterval.Location=new System.Drawing.Point(130, 53);
			this.TextBoxCycleInterval.Name="TextBoxCycleInterval";
			this.TextBoxCycleInterval.SignalColor=System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(68)))), ((int)(((byte)(41)))));
			this.TextBoxCycleInterval.SignalInterval=100 ;
			this.TextBoxCycleInterval.Size=new System.Drawing.Size(54, 20);
			this.TextBoxCycleInterval.SubmitInterval=2000 ;
			this.TextBoxCycleInterval.TabIndex=4 ;
			this.TextBoxCycleInterval.Text="1";
			this.TextBoxCycleInterval.TextSubmitted+=new EventHandler(this.TextBoxCycleInterval_TextSubmitted);


			//
			// TextBoxCycleImageSpan
			//
			this.TextBoxCycleImageSpan.AutoSubmit=false ;
			this.TextBoxCycleImageSpan.BackColor=System.Drawing.Color.White;
			this.TextBoxCycleImageSpan.Border=true ;
			this.TextBoxCycleImageSpan.BorderColorBottom=System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
			this.TextBoxCycleImageSpan.BorderColorTop=System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
			this.TextBoxCycleImageSpan.ColorSignalIfSubmitted=true ;
			this.TextBoxCycleImageSpan.Font=new System.Drawing.Font("Arial", 8F);
			this.TextBoxCycleImageSpan.ForeColor=System.Drawing.Color.Black;
			this.TextBoxCycleImageSpan.LMSContextMenu=null ;
			this.TextBoxCycleImageSpan.Location=new System.Drawing.Point(130, 109);
			this.TextBoxCycleImageSpan.Name="TextBoxCycleImageSpan";
			this.TextBoxCycleImageSpan.SignalColor=System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(68)))), ((int)(((byte)(41)))));
			this.TextBoxCycleImageSpan.SignalInterval=100 ;
			this.TextBoxCycleImageSpan.Size=new System.Drawing.Size(54, 20);
			this.TextBoxCycleImageSpan.SubmitInterval=2000 ;
			this.TextBoxCycleImageSpan.TabIndex=5 ;
			this.TextBoxCycleImageSpan.Text="1";
			this.TextBoxCycleImageSpan.TextSubmitted+=new EventHandler(this.TextBoxCycleImageSpan_TextSubmitted);
			
			
			//
			// TextBoxTotalMeasurmentCount
			//
			this.TextBoxTotalMeasurmentCount.AutoSubmit=false ;
			this.TextBoxTotalMeasurmentCount.BackColor=System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(223)))), ((int)(((byte)(218)))));
			this.TextBoxTotalMeasurmentCount.Border=true ;
			this.TextBoxTotalMeasurmentCount.BorderColorBottom=System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
			this.TextBoxTotalMeasurmentCount.BorderColorTop=System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
			this.TextBoxTotalMeasurmentCount.ColorSignalIfSubmitted=true ;
			this.TextBoxTotalMeasurmentCount.Enabled = false;
			this.TextBoxTotalMeasurmentCount.Font=new System.Drawing.Font("Arial", 8F);
			this.TextBoxTotalMeasurmentCount.ForeColor=System.Drawing.Color.Black;
			this.TextBoxTotalMeasurmentCount.LMSContextMenu=null ;
			this.TextBoxTotalMeasurmentCount.Location=new System.Drawing.Point(173, 140);
			this.TextBoxTotalMeasurmentCount.Name="TextBoxTotalMeasurmentCount";
			this.TextBoxTotalMeasurmentCount.ReadOnly=true ;
			this.TextBoxTotalMeasurmentCount.SignalColor=System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(68)))), ((int)(((byte)(41)))));
			this.TextBoxTotalMeasurmentCount.SignalInterval=100 ;
			this.TextBoxTotalMeasurmentCount.Size=new System.Drawing.Size(54, 20);
			this.TextBoxTotalMeasurmentCount.SubmitInterval=2000 ;
			this.TextBoxTotalMeasurmentCount.TabIndex=6 ;
			this.TextBoxTotalMeasurmentCount.Text="0";

			//
			// lmsLabel6
			//
			this.lmsLabel6.AutoSize=true ;
			this.lmsLabel6.Font=new System.Drawing.Font("UniversCond", 8F);
			this.lmsLabel6.LMSContextMenu=null ;
			this.lmsLabel6.Location=new System.Drawing.Point(190, 56);
			this.lmsLabel6.Name="lmsLabel6";
			this.lmsLabel6.Size=new System.Drawing.Size(12, 13);
			this.lmsLabel6.TabIndex=7 ;
			this.lmsLabel6.Text="s";
			//
			// CheckBoxMinimize
			//
			this.CheckBoxMinimize.BackColor = System.Drawing.Color.FromArgb(212, 211, 204);
			this.CheckBoxMinimize.Font = new System.Drawing.Font("UniversCond", 8F);
			this.CheckBoxMinimize.ForeColor = System.Drawing.Color.Black;
			this.CheckBoxMinimize.LMSContextMenu = null;
			this.CheckBoxMinimize.Location = new System.Drawing.Point(5, 82);
			this.CheckBoxMinimize.Name = "CheckBoxMinimize";
			this.CheckBoxMinimize.Size = new System.Drawing.Size(116, 21);
			this.CheckBoxMinimize.TabIndex = 8;
			this.CheckBoxMinimize.Text = "Minimize";
			this.CheckBoxMinimize.UseVisualStyleBackColor = false;
			this.CheckBoxMinimize.CheckedChanged += new System.EventHandler(this.CheckBoxMinimize_CheckedChanged);

			//
			// CheckBoxCycles
			//
			this.CheckBoxCycles.BackColor = System.Drawing.Color.FromArgb(212, 211, 204);
			this.CheckBoxCycles.Font = new System.Drawing.Font("UniversCond", 8F);
			this.CheckBoxCycles.ForeColor = System.Drawing.Color.Black;
			this.CheckBoxCycles.LMSContextMenu = null;
			this.CheckBoxCycles.Location = new System.Drawing.Point(5, 109);
			this.CheckBoxCycles.Name = "CheckBoxCycles";
			this.CheckBoxCycles.Size = new System.Drawing.Size(116, 21);
			this.CheckBoxCycles.TabIndex = 9;
			this.CheckBoxCycles.Text = "Image after each ";
			this.CheckBoxCycles.UseVisualStyleBackColor = false;
			this.CheckBoxCycles.CheckedChanged += new System.EventHandler(this.CheckBoxCycles_CheckedChanged);

			//
			// lmsLabel7
			//
			this.lmsLabel7.AutoSize = true;
			this.lmsLabel7.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsLabel7.LMSContextMenu = null;
			this.lmsLabel7.Location = new System.Drawing.Point(190, 112);
			this.lmsLabel7.Name = "lmsLabel7";
			this.lmsLabel7.Size = new System.Drawing.Size(37, 13);
			this.lmsLabel7.TabIndex = 10;
			this.lmsLabel7.Text = "cycles";

			//
			// ModuleFCSTimeSeries
			//
            this.Controls.Add(this.lmsLabel7);
            this.Controls.Add(this.CheckBoxCycles);
            this.Controls.Add(this.CheckBoxMinimize);
            this.Controls.Add(this.lmsLabel6);
            this.Controls.Add(this.TextBoxTotalMeasurmentCount);
            this.Controls.Add(this.TextBoxCycleImageSpan);
            this.Controls.Add(this.TextBoxCycleInterval);
            this.Controls.Add(this.TextBoxCycleCount);
            this.Controls.Add(this.LabelTotalMeasurement);
            this.Controls.Add(this.LabelInterval);
            this.Controls.Add(this.LabelCycleCount);
			ExtendedHeight = 170;
			this.Size = new System.Drawing.Size(300, 170);
			((System.ComponentModel.ISupportInitialize)(this.CloseBtnBox)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// Values are shown with the current culture, matching how the submit handlers parse them.
		/// </summary>
		private void UpdateTextBoxCycleCount()
		{
			this.TextBoxCycleCount.Text = Convert.ToString(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.CycleCount.Value, CultureInfo.CurrentCulture);
		}

		private void UpdateTextBoxCycleInterval()
		{
			this.TextBoxCycleInterval.Text = Convert.ToString(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.CycleInterval.Value, CultureInfo.CurrentCulture);
		}
		
		private void UpdateTextBoxCycleImageSpan(){
			this.TextBoxCycleImageSpan.Text = Convert.ToString(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.CycleImageSpan.Value, CultureInfo.CurrentCulture);
			
		}

		private void UpdateTextBoxTotalMeasurmentCount()
		{
			this.TextBoxTotalMeasurmentCount.Text = Convert.ToString(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.TotalMeasurementCount.Value, CultureInfo.CurrentCulture);
		}

		private void UpdateCheckBoxMinimize()
		{
			CheckBoxMinimize.Checked = HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.IsMinimized.Value;
		}

		private void UpdateCheckBoxCycleImageSpan()
		{
			CheckBoxCycles.Checked = HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.IsImageOnCycle.Value;
		}

		/// <summary>
		/// The total-count box is not refreshed here, so it shows "0" until the observer handler
		/// computes it.
		/// </summary>
		private void UpdateAll()
		{
			UpdateCheckBoxMinimize();
			UpdateCheckBoxCycleImageSpan();
			UpdateTextBoxCycleImageSpan();
			UpdateTextBoxCycleInterval();
			UpdateTextBoxCycleCount();
		}

		#region ControlEvents

		/// <summary>
		/// Parses the typed cycle count. Any value outside 1..1000 is replaced by 1 rather than
		/// clamped, so 0 and 1500 both become 1. Server state is written and
		/// SubjectManager.Update() called only if the value differs. On a parse failure, a message
		/// is shown and the current server value is restored.
		/// </summary>
		private void TextBoxCycleCount_TextSubmitted(object sender, EventArgs e)
		{
			int value = HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.CycleCount.Value;
			try
			{
				int newValue = Convert.ToInt32(TextBoxCycleCount.Text, CultureInfo.CurrentCulture);
				if (newValue <= 0 || newValue > 1000)
				{
					newValue = 1;
					TextBoxCycleCount.Text = Convert.ToString(newValue, CultureInfo.CurrentCulture);
				}
				if (newValue != value)
				{
					HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.CycleCount.Value = newValue;
					SubjectManager.Update();
				}
			}
			catch (Exception exception)
			{
				DebugSystem.Trace(exception.ToString());
				Console.WriteLine("Exception :" + exception.Message);

				TextBoxCycleCount.ShowValidationMessage("Sorry, this is not a valid number.");
				TextBoxCycleCount.Text = Convert.ToString(value, CultureInfo.CurrentCulture);
			}
		}

		/// <summary>
		/// Parses the typed interval and raises it to the minimum interval when it is lower. The
		/// value is then always written and m_Observer.Update() called. On a parse failure the text
		/// reverts to the server value.
		/// </summary>
		private void TextBoxCycleInterval_TextSubmitted(object sender, EventArgs e)
		{
			double value = HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.CycleInterval.Value;
			try
			{
				double newValue = Convert.ToDouble(TextBoxCycleInterval.Text, CultureInfo.CurrentCulture);
				if (newValue < HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.IntervalDuration.Value * m_bleachROISet.Count * HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.RepetitionsOnPoint.Value)
				{
					newValue = HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.IntervalDuration.Value * m_bleachROISet.Count * HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.RepetitionsOnPoint.Value;
					TextBoxCycleInterval.Text = Convert.ToString(newValue, CultureInfo.CurrentCulture);
				}
				HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.CycleInterval.Value = newValue;
				m_Observer.Update();
			}
			catch (Exception exception)
			{
				DebugSystem.Trace(exception.ToString());
				Console.WriteLine("Exception :" + exception.Message);

				TextBoxCycleInterval.ShowValidationMessage("Sorry, this is not a valid number.");
				TextBoxCycleInterval.Text = Convert.ToString(value, CultureInfo.CurrentCulture);
			}
		}
		
		/// <summary>
		/// The image span is written exactly as parsed, with no range check; only unparsable text
		/// is rejected and reverted.
		/// </summary>
		private void TextBoxCycleImageSpan_TextSubmitted(object sender, EventArgs e){
			int value = HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.CycleImageSpan.Value;
			try
			{
				int newValue = Convert.ToInt32(TextBoxCycleImageSpan.Text, CultureInfo.CurrentCulture);
				HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.CycleImageSpan.Value = newValue;
				m_Observer.Update();
			}
			catch (Exception exception)
			{
				DebugSystem.Trace(exception.ToString());
				Console.WriteLine("Exception :" + exception.Message);

				TextBoxCycleImageSpan.ShowValidationMessage("Sorry, this is not a valid number.");
				TextBoxCycleImageSpan.Text = Convert.ToString(value, CultureInfo.CurrentCulture);
			}
		}
		
		/// <summary>
		/// Minimize disables manual interval entry, because the observer handler then sets the
		/// interval to its minimum.
		/// </summary>
		private void CheckBoxMinimize_CheckedChanged(object sender, EventArgs e)
		{
			HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.IsMinimized.Value = CheckBoxMinimize.Checked;
			this.TextBoxCycleInterval.Enabled = !CheckBoxMinimize.Checked;
			m_Observer.Update();
		}

		/// <summary>
		/// Copies the flag into server state and notifies the observer.
		/// </summary>
		private void CheckBoxCycles_CheckedChanged(object sender, EventArgs e)
		{
			HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.IsImageOnCycle.Value = CheckBoxCycles.Checked;
			m_Observer.Update();
		}

		#endregion

	}
}
