/*
 * A scan-speed dialog. It loads the current speed, the minimum, the maximum and the unit from
 * server state into a track bar, a text box and a label. The track bar and text box stay in sync:
 * moving the bar rewrites the text, and submitted text is parsed, clamped and pushed back to the
 * bar. Setting the bar raises ValueChanged, which writes the clamped number back into the text
 * box. The Speed property returns the bar's value, and OK/Cancel close the dialog through their
 * DialogResult.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using VelmeTro;
using VelmeTro.GUI;
using ResLibrary;
using ImageConversion;
using System.Drawing.Drawing2D;

using TaldeVel;
using System.Runtime.InteropServices;

using HWServerConnection;
using SoftwarePatterns;
using LASLife.GUI;

namespace LASLife.Forms
{
	public class FormFreeSpeeds : LMSForm
	{
		private VelmeTro.GUI.RALVONOTrackBar m_TrackBarSpeed;
		private VelmeTro.GUI.LMSButton ralvonoButton1;
		private VelmeTro.GUI.LMSButton ralvonoButton2;
		private VelmeTro.GUI.RALVONOTextBox m_TextBoxSpeed;
		private VelmeTro.GUI.LMSLabel m_LabelSpeedUnit;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FormFreeSpeeds()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// This replaces the designer's 0 to 10 range and empty text with server values, so it
			// must follow InitializeComponent.
			InitControls();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormFreeSpeeds));
			this.m_TrackBarSpeed = new VelmeTro.GUI.RALVONOTrackBar();
			this.m_TextBoxSpeed = new VelmeTro.GUI.RALVONOTextBox();
			this.ralvonoButton1 = new VelmeTro.GUI.LMSButton();
			this.ralvonoButton2 = new VelmeTro.GUI.LMSButton();
			this.m_LabelSpeedUnit = new VelmeTro.GUI.LMSLabel();

			((System.ComponentModel.ISupportInitialize)(this.m_TrackBarSpeed)).BeginInit();
			this.SuspendLayout();
			// 
			// MinimizeBtnBox
			// 
			this.MinimizeBtnBox.Location = new System.Drawing.Point(313, 5);
			this.MinimizeBtnBox.Name = "MinimizeBtnBox";
			// 
			// MaximizeBtnBox
			// 
			this.MaximizeBtnBox.Location = new System.Drawing.Point(330, 5);
			this.MaximizeBtnBox.Name = "MaximizeBtnBox";
			// 
			// CloseBtnBox
			// 
			this.CloseBtnBox.Location = new System.Drawing.Point(347, 5);
			this.CloseBtnBox.Name = "CloseBtnBox";
			// 
			// m_TrackBarSpeed
			// 
			this.m_TrackBarSpeed.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.m_TrackBarSpeed.AutoSize = false;
			this.m_TrackBarSpeed.FillColor = System.Drawing.Color.Empty;
			this.m_TrackBarSpeed.GradientFillColor_1 = System.Drawing.Color.Empty;
			this.m_TrackBarSpeed.GradientFillColor_2 = System.Drawing.Color.Empty;
			this.m_TrackBarSpeed.IsSizeable = false;
			this.m_TrackBarSpeed.RALVONOContextMenu = null;
			this.m_TrackBarSpeed.Location = new System.Drawing.Point(16, 48);
			this.m_TrackBarSpeed.Maximum = 10;
			this.m_TrackBarSpeed.Minimum = 0;
			this.m_TrackBarSpeed.Name = "m_TrackBarSpeed";
			this.m_TrackBarSpeed.Size = new System.Drawing.Size(256, 24);
			this.m_TrackBarSpeed.TabIndex = 7;
			this.m_TrackBarSpeed.TransparentBackround = true;
			this.m_TrackBarSpeed.ValueWithoutEvent = 0;
			this.m_TrackBarSpeed.ValueChanged += new System.EventHandler(this.m_TrackBarSpeed_ValueChanged);
			// 
			// m_TextBoxSpeed
			// 
			this.m_TextBoxSpeed.AutoSubmit = false;
			this.m_TextBoxSpeed.BackColor = System.Drawing.Color.White;
			this.m_TextBoxSpeed.Border = true;
			this.m_TextBoxSpeed.BorderColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.m_TextBoxSpeed.BorderColorTop = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(39)), ((System.Byte)(46)));
			this.m_TextBoxSpeed.Font = new System.Drawing.Font("Arial", 8*1);
			this.m_TextBoxSpeed.ForeColor = System.Drawing.Color.Black;
			this.m_TextBoxSpeed.RALVONOContextMenu = null;
			this.m_TextBoxSpeed.Location = new System.Drawing.Point(272, 50);
			this.m_TextBoxSpeed.Name = "m_TextBoxSpeed";
			this.m_TextBoxSpeed.Size = new System.Drawing.Size(56, 20);
			this.m_TextBoxSpeed.SubmitInterval = 2000;
			this.m_TextBoxSpeed.TabIndex = 8;
			this.m_TextBoxSpeed.Text = "";
			this.m_TextBoxSpeed.TextSubmitted += new System.EventHandler(this.m_TextBoxSpeed_TextSubmitted);
			// 
			// ralvonoButton1
			// 
			this.ralvonoButton1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.ralvonoButton1.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.ralvonoButton1.FixAlignment = true;
			this.ralvonoButton1.FixButtonSize = VelmeTro.GUI.ButtonSize.Default;
			this.ralvonoButton1.Font = new System.Drawing.Font("UniversCond", 8*1);
			this.ralvonoButton1.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.ralvonoButton1.RALVONOContextMenu = null;
			this.ralvonoButton1.Location = new System.Drawing.Point(160, 112);
			this.ralvonoButton1.Name = "ralvonoButton1";
			this.ralvonoButton1.SecondTextLine = "";
			this.ralvonoButton1.Size = new System.Drawing.Size(88, 25);
			this.ralvonoButton1.TabIndex = 9;
			this.ralvonoButton1.Text = "OK";
			this.ralvonoButton1.Valid = false;

			// 
			// ralvonoButton2
			// 
			this.ralvonoButton2.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.ralvonoButton2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.ralvonoButton2.FixAlignment = true;
			this.ralvonoButton2.FixButtonSize = VelmeTro.GUI.ButtonSize.Default;
			this.ralvonoButton2.Font = new System.Drawing.Font("UniversCond", 8*1);
			this.ralvonoButton2.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.ralvonoButton2.RALVONOContextMenu = null;
			this.ralvonoButton2.Location = new System.Drawing.Point(264, 112);
			this.ralvonoButton2.Name = "ralvonoButton2";
			this.ralvonoButton2.SecondTextLine = "";
			this.ralvonoButton2.Size = new System.Drawing.Size(88, 25);
			this.ralvonoButton2.TabIndex = 10;
			this.ralvonoButton2.Text = "Cancel";
			this.ralvonoButton2.Valid = false;
			// 
			// m_LabelSpeedUnit
			// 
			this.m_LabelSpeedUnit.Font = new System.Drawing.Font("UniversCond", 8*1);
			this.m_LabelSpeedUnit.RALVONOContextMenu = null;
			this.m_LabelSpeedUnit.Location = new System.Drawing.Point(336, 50);
			this.m_LabelSpeedUnit.Name = "m_LabelSpeedUnit";
			this.m_LabelSpeedUnit.Size = new System.Drawing.Size(24, 20);
			this.m_LabelSpeedUnit.TabIndex = 11;
			this.m_LabelSpeedUnit.Text = "Hz";
			this.m_LabelSpeedUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// FormFreeSpeeds
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(368, 144);
			this.Controls.Add(this.m_LabelSpeedUnit);
			this.Controls.Add(this.ralvonoButton2);
			this.Controls.Add(this.ralvonoButton1);
			this.Controls.Add(this.m_TextBoxSpeed);
			this.Controls.Add(this.m_TrackBarSpeed);
			this.FontCaption = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 8*1f,
				System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeButton = false;
			this.MinimizeButton = false;
			this.Name = "FormFreeSpeeds";
			this.Resizeable = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Set scan speed";
			this.Controls.SetChildIndex(this.m_TrackBarSpeed, 0);
			this.Controls.SetChildIndex(this.m_TextBoxSpeed, 0);
			this.Controls.SetChildIndex(this.ralvonoButton1, 0);
			this.Controls.SetChildIndex(this.MinimizeBtnBox, 0);
			this.Controls.SetChildIndex(this.MaximizeBtnBox, 0);
			this.Controls.SetChildIndex(this.CloseBtnBox, 0);
			this.Controls.SetChildIndex(this.ralvonoButton2, 0);
			this.Controls.SetChildIndex(this.m_LabelSpeedUnit, 0);
			((System.ComponentModel.ISupportInitialize)(this.m_TrackBarSpeed)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		protected override void OnLoad(System.EventArgs e)
		{
			base.OnLoad (e);
			// All GUI frames are disabled in eAll mode while this dialog is loaded.
			GUIManager.Instance().DisableFrames(GUIDisableMode.eAll, true);
		}

		private void m_TrackBarSpeed_ValueChanged(object sender, System.EventArgs e)
		{
			try
			{
				// This also runs when a submission sets Value, so an out-of-range entry is shown
				// again as its clamped number.
				m_TextBoxSpeed.Text = System.Convert.ToString(m_TrackBarSpeed.Value);
				m_TextBoxSpeed.Update();
			}
			catch (System.Exception ex)
			{
                DebugSystem.Trace(ex.ToString());
				System.Console.WriteLine("Exception :" + ex.Message);
			}
		}

		private void m_TextBoxSpeed_TextSubmitted(object sender, System.EventArgs e)
		{
			try
			{
				// Non-numeric or out-of-range text throws here, which leads to the validation
				// message below.
				int iSpeed = System.Convert.ToInt32(m_TextBoxSpeed.Text);
                int max = HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.SpeedMax.Get();
                int min = HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.SpeedMin.Get();
				// This clamps the input into the range, for example min 1, max 1400 and an entry
				// of 2000 gives 1400.
				iSpeed = System.Math.Min(max, iSpeed);
				iSpeed = System.Math.Max(min, iSpeed);
				m_TrackBarSpeed.Value = iSpeed;
			}
			catch (System.Exception ex)
			{
                DebugSystem.Trace(ex.ToString());
				System.Console.WriteLine("Exception :" + ex.Message);
				m_TextBoxSpeed.ShowValidationMessage("Sorry, this is not a valid number.");
			}
		}

		private void InitControls()
		{
			try
			{
				int currentSpeed = HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.Speed.Get();
                int max = HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.SpeedMax.Get();
                int min = HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.SpeedMin.Get();
                string unit = HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.SpeedUnit.Get();

				m_TrackBarSpeed.Maximum = max;
				m_TrackBarSpeed.Minimum = min;
				int tickFrequency;
				// The tick spacing is one tenth of the span, rounded half up: a span of 1395 gives
				// 139 with remainder 5, so the spacing is 140.
				if (max >= min)
				{	// In normal case the max-speed is greater than the min-speed.
					tickFrequency = (max - min) / 10;
					long remainder = (max - min) % 10;
					if (remainder >= 5)
						tickFrequency++;
				}
				else
				{	// In resonance case the max-speed is smaller than the min-speed.
					// The span is reversed here so that the spacing stays positive.
					tickFrequency = (min - max) / 10;
					long remainder = (min - max) % 10;
					if (remainder >= 5)
						tickFrequency++;
				}
				m_TrackBarSpeed.TickFrequency = tickFrequency;
				// The value is set only after the range is in place.
				m_TrackBarSpeed.Value = currentSpeed;
				m_TextBoxSpeed.Text = currentSpeed.ToString();
				m_LabelSpeedUnit.Text = unit;
			}
			catch (System.Exception ex)
			{
                // If any server read fails, the remaining steps are skipped and those controls
                // keep their designer defaults.
                DebugSystem.Trace(ex.ToString());
				System.Console.WriteLine("Exception :" + ex.Message);
			}
		}


		
		/// <summary>
		/// This returns the bar value, which typed entries can only reach after being clamped to
		/// the range.
		/// </summary>
		public int Speed
		{
			get{
				return this.m_TrackBarSpeed.Value;
			}
		}
	}
}
