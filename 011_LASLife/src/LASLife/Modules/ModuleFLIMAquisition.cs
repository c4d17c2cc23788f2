/*
 * Lays out a panel offering three ways to bound a single FLIM image acquisition: an image duration
 * entered as hours, minutes, seconds and milliseconds, a frame repetition count, or acquiring
 * until a photons-per-pixel maximum. The constructor builds the controls, then registers an
 * observer with the subject manager, then sets the panel caption. The observer's update handler is
 * empty and no input is read back, so the panel only shows these fields.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using VelmeTro.GUI;
using SoftwarePatterns;

namespace LASLife.Modules
{
	/// <summary>
	/// This control module is the preprocessing for the FLIM functionality.
	/// </summary>
	public class ModuleFLIMAquisition : LMSControlPanel
	{
		#region Gui-Controls
		protected SoftwarePatterns.IObserver m_Observer;
		private System.ComponentModel.IContainer components;
		private LMSRadioButton RadioDuration;
		private LMSRadioButton RadioRepitition;
		private LMSRadioButton RadioAquire;
		/// <summary>
		/// Entry beside the acquire-until-max option, level with the photons-per-pixel label.
		/// </summary>
		private RALVONOTextBox lmsTextBox1;
		/// <summary>
		/// Entry beside the frame repetition option.
		/// </summary>
		private RALVONOTextBox lmsTextBox2;
		private LMSLabel lmsLabelAquire;
		private RALVONOTextBox lmsTextBoxHours;
		private RALVONOTextBox lmsTextBoxMinutes;
		private RALVONOTextBox lmsTextBoxSeconds;
		private RALVONOTextBox lmsTextBoxMilliSeconds;
		private LMSLabel lmsLabelHours;
		private LMSLabel lmsLabelMilliSeconds;
		private LMSLabel lmsLabelSeconds;
		private LMSLabel lmsLabelMinutes;
		/// <summary>
		/// Groups the four duration entries with their unit labels below the duration option.
		/// </summary>
		private System.Windows.Forms.Panel panelDurationTime;
		#endregion


		/// <summary>
		/// The constructor of the class.
		/// </summary>
		public ModuleFLIMAquisition()
		{
			InitializeComponent();

			// Start observer pattern.
			m_Observer = SubjectManager.CreateObserver("ModuleFLIMAquisition");
			m_Observer.UpdateEvent+=new ObserverUpdateHandler(m_Observer_UpdateEvent);

			InitModule();
		}

		/// <summary>
		/// Overriden the dispose function.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose( bool disposing )
		{
			if( m_Observer != null)
			{
				// The observer is released on either dispose path, not only when disposing is
				// true.
				m_Observer.Dispose();
				m_Observer = null;
			}
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void m_Observer_UpdateEvent(object source, System.EventArgs e)
		{
		}


		/// <summary>
		/// Very important functionality, the base LMSControlPanel version requires
		/// this assignment for text display.
		/// </summary>
		private void InitModule()
		{
			this.Text = "FLIM single image aquisition time";
		}

		#region Windows Designer Code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.RadioDuration = new VelmeTro.GUI.LMSRadioButton();
			this.RadioRepitition = new VelmeTro.GUI.LMSRadioButton();
			this.RadioAquire = new VelmeTro.GUI.LMSRadioButton();
			this.lmsTextBox1 = new VelmeTro.GUI.RALVONOTextBox();
			this.lmsTextBox2 = new VelmeTro.GUI.RALVONOTextBox();
			this.lmsLabelAquire = new VelmeTro.GUI.LMSLabel();
			this.lmsTextBoxHours = new VelmeTro.GUI.RALVONOTextBox();
			this.lmsTextBoxMinutes = new VelmeTro.GUI.RALVONOTextBox();
			this.lmsTextBoxSeconds = new VelmeTro.GUI.RALVONOTextBox();
			this.lmsTextBoxMilliSeconds = new VelmeTro.GUI.RALVONOTextBox();
			this.lmsLabelHours = new VelmeTro.GUI.LMSLabel();
			this.lmsLabelMilliSeconds = new VelmeTro.GUI.LMSLabel();
			this.lmsLabelSeconds = new VelmeTro.GUI.LMSLabel();
			this.lmsLabelMinutes = new VelmeTro.GUI.LMSLabel();
			this.panelDurationTime = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)(this.CloseBtnBox)).BeginInit();
			this.panelDurationTime.SuspendLayout();
			this.SuspendLayout();
			// 
			// CloseBtnBox
			// 
			this.CloseBtnBox.Location = new System.Drawing.Point(285, 5);
			// 
			// RadioDuration
			// 
			this.RadioDuration.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.RadioDuration.Font = new System.Drawing.Font("UniversCond", 8F);
			this.RadioDuration.ForeColor = System.Drawing.Color.Black;
			this.RadioDuration.LMSContextMenu = null;
			this.RadioDuration.Location = new System.Drawing.Point(10, 35);
			this.RadioDuration.Name = "RadioDuration";
			this.RadioDuration.Size = new System.Drawing.Size(113, 23);
			this.RadioDuration.TabIndex = 0;
			this.RadioDuration.TabStop = true;
			this.RadioDuration.Text = "Duration of image";
			this.RadioDuration.UseVisualStyleBackColor = false;
			// 
			// RadioRepitition
			// 
			this.RadioRepitition.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.RadioRepitition.Font = new System.Drawing.Font("UniversCond", 8F);
			this.RadioRepitition.ForeColor = System.Drawing.Color.Black;
			this.RadioRepitition.LMSContextMenu = null;
			this.RadioRepitition.Location = new System.Drawing.Point(10, 104);
			this.RadioRepitition.Name = "RadioRepitition";
			this.RadioRepitition.Size = new System.Drawing.Size(113, 23);
			this.RadioRepitition.TabIndex = 1;
			this.RadioRepitition.TabStop = true;
			this.RadioRepitition.Text = "Frame Repitition";
			this.RadioRepitition.UseVisualStyleBackColor = false;
			// 
			// RadioAquire
			// 
			this.RadioAquire.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.RadioAquire.Font = new System.Drawing.Font("UniversCond", 8F);
			this.RadioAquire.ForeColor = System.Drawing.Color.Black;
			this.RadioAquire.LMSContextMenu = null;
			this.RadioAquire.Location = new System.Drawing.Point(10, 137);
			this.RadioAquire.Name = "RadioAquire";
			this.RadioAquire.Size = new System.Drawing.Size(113, 23);
			this.RadioAquire.TabIndex = 2;
			this.RadioAquire.TabStop = true;
			this.RadioAquire.Text = "Aquire until max";
			this.RadioAquire.UseVisualStyleBackColor = false;
			// 
			// lmsTextBox1
			// 
			this.lmsTextBox1.AutoSubmit = false;
			this.lmsTextBox1.BackColor = System.Drawing.Color.White;
			this.lmsTextBox1.Border = true;
			this.lmsTextBox1.BorderColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.lmsTextBox1.BorderColorTop = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(39)), ((System.Byte)(46)));
			this.lmsTextBox1.ColorSignalIfSubmitted = true;
			this.lmsTextBox1.Font = new System.Drawing.Font("Arial", 8F);
			this.lmsTextBox1.ForeColor = System.Drawing.Color.Black;
			this.lmsTextBox1.LMSContextMenu = null;
			this.lmsTextBox1.Location = new System.Drawing.Point(129, 139);
			this.lmsTextBox1.Name = "lmsTextBox1";
			this.lmsTextBox1.SignalColor = System.Drawing.Color.FromArgb(((System.Byte)(166)), ((System.Byte)(68)), ((System.Byte)(41)));
			this.lmsTextBox1.SignalInterval = 100;
			this.lmsTextBox1.Size = new System.Drawing.Size(80, 20);
			this.lmsTextBox1.SubmitInterval = 2000;
			this.lmsTextBox1.TabIndex = 3;
			// 
			// lmsTextBox2
			// 
			this.lmsTextBox2.AutoSubmit = false;
			this.lmsTextBox2.BackColor = System.Drawing.Color.White;
			this.lmsTextBox2.Border = true;
			this.lmsTextBox2.BorderColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.lmsTextBox2.BorderColorTop = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(39)), ((System.Byte)(46)));
			this.lmsTextBox2.ColorSignalIfSubmitted = true;
			this.lmsTextBox2.Font = new System.Drawing.Font("Arial", 8F);
			this.lmsTextBox2.ForeColor = System.Drawing.Color.Black;
			this.lmsTextBox2.LMSContextMenu = null;
			this.lmsTextBox2.Location = new System.Drawing.Point(129, 106);
			this.lmsTextBox2.Name = "lmsTextBox2";
			this.lmsTextBox2.SignalColor = System.Drawing.Color.FromArgb(((System.Byte)(166)), ((System.Byte)(68)), ((System.Byte)(41)));
			this.lmsTextBox2.SignalInterval = 100;
			this.lmsTextBox2.Size = new System.Drawing.Size(80, 20);
			this.lmsTextBox2.SubmitInterval = 2000;
			this.lmsTextBox2.TabIndex = 4;
			// 
			// lmsLabelAquire
			// 
			this.lmsLabelAquire.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsLabelAquire.LMSContextMenu = null;
			this.lmsLabelAquire.Location = new System.Drawing.Point(215, 137);
			this.lmsLabelAquire.Name = "lmsLabelAquire";
			this.lmsLabelAquire.Size = new System.Drawing.Size(86, 23);
			this.lmsLabelAquire.TabIndex = 6;
			this.lmsLabelAquire.Text = "photons per pixel";
			this.lmsLabelAquire.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lmsTextBoxHours
			// 
			this.lmsTextBoxHours.AutoSubmit = false;
			this.lmsTextBoxHours.BackColor = System.Drawing.Color.White;
			this.lmsTextBoxHours.Border = true;
			this.lmsTextBoxHours.BorderColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.lmsTextBoxHours.BorderColorTop = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(39)), ((System.Byte)(46)));
			this.lmsTextBoxHours.ColorSignalIfSubmitted = true;
			this.lmsTextBoxHours.Font = new System.Drawing.Font("Arial", 8F);
			this.lmsTextBoxHours.ForeColor = System.Drawing.Color.Black;
			this.lmsTextBoxHours.LMSContextMenu = null;
			this.lmsTextBoxHours.Location = new System.Drawing.Point(34, 10);
			this.lmsTextBoxHours.Name = "lmsTextBoxHours";
			this.lmsTextBoxHours.SignalColor = System.Drawing.Color.FromArgb(((System.Byte)(166)), ((System.Byte)(68)), ((System.Byte)(41)));
			this.lmsTextBoxHours.SignalInterval = 100;
			this.lmsTextBoxHours.Size = new System.Drawing.Size(34, 20);
			this.lmsTextBoxHours.SubmitInterval = 2000;
			this.lmsTextBoxHours.TabIndex = 7;
			// 
			// lmsTextBoxMinutes
			// 
			this.lmsTextBoxMinutes.AutoSubmit = false;
			this.lmsTextBoxMinutes.BackColor = System.Drawing.Color.White;
			this.lmsTextBoxMinutes.Border = true;
			this.lmsTextBoxMinutes.BorderColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.lmsTextBoxMinutes.BorderColorTop = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(39)), ((System.Byte)(46)));
			this.lmsTextBoxMinutes.ColorSignalIfSubmitted = true;
			this.lmsTextBoxMinutes.Font = new System.Drawing.Font("Arial", 8F);
			this.lmsTextBoxMinutes.ForeColor = System.Drawing.Color.Black;
			this.lmsTextBoxMinutes.LMSContextMenu = null;
			this.lmsTextBoxMinutes.Location = new System.Drawing.Point(113, 10);
			this.lmsTextBoxMinutes.Name = "lmsTextBoxMinutes";
			this.lmsTextBoxMinutes.SignalColor = System.Drawing.Color.FromArgb(((System.Byte)(166)), ((System.Byte)(68)), ((System.Byte)(41)));
			this.lmsTextBoxMinutes.SignalInterval = 100;
			this.lmsTextBoxMinutes.Size = new System.Drawing.Size(34, 20);
			this.lmsTextBoxMinutes.SubmitInterval = 2000;
			this.lmsTextBoxMinutes.TabIndex = 8;
			// 
			// lmsTextBoxSeconds
			// 
			this.lmsTextBoxSeconds.AutoSubmit = false;
			this.lmsTextBoxSeconds.BackColor = System.Drawing.Color.White;
			this.lmsTextBoxSeconds.Border = true;
			this.lmsTextBoxSeconds.BorderColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.lmsTextBoxSeconds.BorderColorTop = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(39)), ((System.Byte)(46)));
			this.lmsTextBoxSeconds.ColorSignalIfSubmitted = true;
			this.lmsTextBoxSeconds.Font = new System.Drawing.Font("Arial", 8F);
			this.lmsTextBoxSeconds.ForeColor = System.Drawing.Color.Black;
			this.lmsTextBoxSeconds.LMSContextMenu = null;
			this.lmsTextBoxSeconds.Location = new System.Drawing.Point(196, 10);
			this.lmsTextBoxSeconds.Name = "lmsTextBoxSeconds";
			this.lmsTextBoxSeconds.SignalColor = System.Drawing.Color.FromArgb(((System.Byte)(166)), ((System.Byte)(68)), ((System.Byte)(41)));
			this.lmsTextBoxSeconds.SignalInterval = 100;
			this.lmsTextBoxSeconds.Size = new System.Drawing.Size(34, 20);
			this.lmsTextBoxSeconds.SubmitInterval = 2000;
			this.lmsTextBoxSeconds.TabIndex = 9;
			// 
			// lmsTextBoxMilliSeconds
			// 
			this.lmsTextBoxMilliSeconds.AutoSubmit = false;
			this.lmsTextBoxMilliSeconds.BackColor = System.Drawing.Color.White;
			this.lmsTextBoxMilliSeconds.Border = true;
			this.lmsTextBoxMilliSeconds.BorderColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.lmsTextBoxMilliSeconds.BorderColorTop = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(39)), ((System.Byte)(46)));
			this.lmsTextBoxMilliSeconds.ColorSignalIfSubmitted = true;
			this.lmsTextBoxMilliSeconds.Font = new System.Drawing.Font("Arial", 8F);
			this.lmsTextBoxMilliSeconds.ForeColor = System.Drawing.Color.Black;
			this.lmsTextBoxMilliSeconds.LMSContextMenu = null;
			this.lmsTextBoxMilliSeconds.Location = new System.Drawing.Point(255, 10);
			this.lmsTextBoxMilliSeconds.Name = "lmsTextBoxMilliSeconds";
			this.lmsTextBoxMilliSeconds.SignalColor = System.Drawing.Color.FromArgb(((System.Byte)(166)), ((System.Byte)(68)), ((System.Byte)(41)));
			this.lmsTextBoxMilliSeconds.SignalInterval = 100;
			this.lmsTextBoxMilliSeconds.Size = new System.Drawing.Size(34, 20);
			this.lmsTextBoxMilliSeconds.SubmitInterval = 2000;
			this.lmsTextBoxMilliSeconds.TabIndex = 10;
			// 
			// lmsLabelHours
			// 
			this.lmsLabelHours.AutoSize = true;
			this.lmsLabelHours.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsLabelHours.LMSContextMenu = null;
			this.lmsLabelHours.Location = new System.Drawing.Point(5, 13);
			this.lmsLabelHours.Name = "lmsLabelHours";
			this.lmsLabelHours.Size = new System.Drawing.Size(34, 13);
			this.lmsLabelHours.TabIndex = 11;
			this.lmsLabelHours.Text = "hours";
			this.lmsLabelHours.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lmsLabelMilliSeconds
			// 
			this.lmsLabelMilliSeconds.AutoSize = true;
			this.lmsLabelMilliSeconds.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsLabelMilliSeconds.LMSContextMenu = null;
			this.lmsLabelMilliSeconds.Location = new System.Drawing.Point(236, 13);
			this.lmsLabelMilliSeconds.Name = "lmsLabelMilliSeconds";
			this.lmsLabelMilliSeconds.Size = new System.Drawing.Size(20, 13);
			this.lmsLabelMilliSeconds.TabIndex = 12;
			this.lmsLabelMilliSeconds.Text = "ms";
			this.lmsLabelMilliSeconds.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lmsLabelSeconds
			// 
			this.lmsLabelSeconds.AutoSize = true;
			this.lmsLabelSeconds.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsLabelSeconds.LMSContextMenu = null;
			this.lmsLabelSeconds.Location = new System.Drawing.Point(152, 13);
			this.lmsLabelSeconds.Name = "lmsLabelSeconds";
			this.lmsLabelSeconds.Size = new System.Drawing.Size(47, 13);
			this.lmsLabelSeconds.TabIndex = 13;
			this.lmsLabelSeconds.Text = "seconds";
			this.lmsLabelSeconds.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lmsLabelMinutes
			// 
			this.lmsLabelMinutes.AutoSize = true;
			this.lmsLabelMinutes.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsLabelMinutes.LMSContextMenu = null;
			this.lmsLabelMinutes.Location = new System.Drawing.Point(71, 13);
			this.lmsLabelMinutes.Name = "lmsLabelMinutes";
			this.lmsLabelMinutes.Size = new System.Drawing.Size(43, 13);
			this.lmsLabelMinutes.TabIndex = 14;
			this.lmsLabelMinutes.Text = "minutes";
			this.lmsLabelMinutes.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// panelDurationTime
			// 
			this.panelDurationTime.Controls.Add(this.lmsTextBoxSeconds);
			this.panelDurationTime.Controls.Add(this.lmsLabelMinutes);
			this.panelDurationTime.Controls.Add(this.lmsTextBoxHours);
			this.panelDurationTime.Controls.Add(this.lmsLabelSeconds);
			this.panelDurationTime.Controls.Add(this.lmsTextBoxMinutes);
			this.panelDurationTime.Controls.Add(this.lmsLabelMilliSeconds);
			this.panelDurationTime.Controls.Add(this.lmsTextBoxMilliSeconds);
			this.panelDurationTime.Controls.Add(this.lmsLabelHours);
			this.panelDurationTime.Location = new System.Drawing.Point(10, 65);
			this.panelDurationTime.Name = "panelDurationTime";
			this.panelDurationTime.Size = new System.Drawing.Size(290, 33);
			this.panelDurationTime.TabIndex = 15;
			// 
			// ModuleFLIMAquisition
			// 
			this.Controls.Add(this.panelDurationTime);
			this.Controls.Add(this.lmsLabelAquire);
			this.Controls.Add(this.lmsTextBox2);
			this.Controls.Add(this.lmsTextBox1);
			this.Controls.Add(this.RadioAquire);
			this.Controls.Add(this.RadioRepitition);
			this.Controls.Add(this.RadioDuration);
			this.ExtendedHeight = 177;
			this.Size = new System.Drawing.Size(306, 177);
			((System.ComponentModel.ISupportInitialize)(this.CloseBtnBox)).EndInit();
			this.panelDurationTime.ResumeLayout(false);
			this.panelDurationTime.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
