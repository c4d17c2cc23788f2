/*
 * Shows a current position in a label and lets the user pick a new one in a numeric box, which
 * callers read back through NewPosition. CurrentPosition writes the label, and ChannelCount then
 * parses that label text to seed the box, so callers set CurrentPosition before ChannelCount.
 */
#region Using directives
using System;
using VelmeTro.GUI;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
#endregion

namespace LASLife.Forms
{
	/// <summary>
	/// Dialog for moving a fluorochrome to a new position.
	/// </summary>
	public class FormMoveFluorochrom : VelmeTro.GUI.LMSForm
	{
		private VelmeTro.GUI.LMSLabel LabelCurPos;
		private VelmeTro.GUI.RALVONOFrameLabel lmsFrameLabel1;
		private VelmeTro.GUI.LMSButton lmsButton2;
		private VelmeTro.GUI.LMSButton lmsButton1;
		private VelmeTro.GUI.RALVONOFrameLabel lmsFrameLabel2;
		private VelmeTro.GUI.LMSNumericUpDown NumUpDownNewPos;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FormMoveFluorochrom()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if ( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormMoveFluorochrom));
			this.lmsFrameLabel1 = new VelmeTro.GUI.RALVONOFrameLabel();
            this.LabelCurPos = new VelmeTro.GUI.LMSLabel();
            this.lmsButton2 = new VelmeTro.GUI.LMSButton();
            this.lmsButton1 = new VelmeTro.GUI.LMSButton();
            this.lmsFrameLabel2 = new VelmeTro.GUI.RALVONOFrameLabel();
            this.NumUpDownNewPos = new VelmeTro.GUI.LMSNumericUpDown();
            this.lmsFrameLabel1.SuspendLayout();
            this.lmsFrameLabel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // MinimizeBtnBox
            // 
            this.MinimizeBtnBox.Location = new System.Drawing.Point(265, 5);
            this.MinimizeBtnBox.Name = "MinimizeBtnBox";
            // 
            // MaximizeBtnBox
            // 
            this.MaximizeBtnBox.Location = new System.Drawing.Point(282, 5);
            this.MaximizeBtnBox.Name = "MaximizeBtnBox";
            // 
            // CloseBtnBox
            // 
            this.CloseBtnBox.Location = new System.Drawing.Point(299, 5);
            this.CloseBtnBox.Name = "CloseBtnBox";
            // 
            // lmsFrameLabel1
            // 
            this.lmsFrameLabel1.Controls.Add(this.LabelCurPos);
            this.lmsFrameLabel1.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsFrameLabel1.LMSContextMenu = null;
            this.lmsFrameLabel1.Location = new System.Drawing.Point(24, 40);
            this.lmsFrameLabel1.Name = "lmsFrameLabel1";
            this.lmsFrameLabel1.Size = new System.Drawing.Size(104, 80);
            this.lmsFrameLabel1.TabIndex = 7;
            this.lmsFrameLabel1.Text = "Current Position";
            // 
            // LabelCurPos
            // 
            this.LabelCurPos.Font = new System.Drawing.Font("UniversCondBold", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelCurPos.LMSContextMenu = null;
            this.LabelCurPos.Location = new System.Drawing.Point(20, 37);
            this.LabelCurPos.Name = "LabelCurPos";
            this.LabelCurPos.Size = new System.Drawing.Size(64, 15);
            this.LabelCurPos.TabIndex = 11;
            this.LabelCurPos.Text = "1";
            this.LabelCurPos.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lmsButton2
            // 
            this.lmsButton2.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.lmsButton2.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
            this.lmsButton2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.lmsButton2.FixAlignment = false;
            this.lmsButton2.FixButtonSize = VelmeTro.GUI.ButtonSize.SMALL;
            this.lmsButton2.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsButton2.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
            this.lmsButton2.LMSContextMenu = null;
            this.lmsButton2.Location = new System.Drawing.Point(208, 144);
            this.lmsButton2.Name = "lmsButton2";
            this.lmsButton2.SecondTextLine = "";
            this.lmsButton2.Size = new System.Drawing.Size(100, 25);
            this.lmsButton2.TabIndex = 10;
            this.lmsButton2.Text = "Cancel";
            this.lmsButton2.Valid = false;
            // 
            // lmsButton1
            // 
            this.lmsButton1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.lmsButton1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
            this.lmsButton1.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.lmsButton1.FixAlignment = false;
            this.lmsButton1.FixButtonSize = VelmeTro.GUI.ButtonSize.SMALL;
            this.lmsButton1.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsButton1.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
            this.lmsButton1.LMSContextMenu = null;
            this.lmsButton1.Location = new System.Drawing.Point(104, 144);
            this.lmsButton1.Name = "lmsButton1";
            this.lmsButton1.SecondTextLine = "";
            this.lmsButton1.Size = new System.Drawing.Size(100, 25);
            this.lmsButton1.TabIndex = 9;
            this.lmsButton1.Text = "OK";
            this.lmsButton1.Valid = false;
            // 
            // lmsFrameLabel2
            // 
            this.lmsFrameLabel2.Controls.Add(this.NumUpDownNewPos);
            this.lmsFrameLabel2.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsFrameLabel2.LMSContextMenu = null;
            this.lmsFrameLabel2.Location = new System.Drawing.Point(152, 40);
            this.lmsFrameLabel2.Name = "lmsFrameLabel2";
            this.lmsFrameLabel2.Size = new System.Drawing.Size(144, 80);
            this.lmsFrameLabel2.TabIndex = 11;
            this.lmsFrameLabel2.Text = "New Position";
            // 
            // NumUpDownNewPos
            // 
            this.NumUpDownNewPos.DecimalPlaces = 0;
            this.NumUpDownNewPos.Font = new System.Drawing.Font("UniversCondBold", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.NumUpDownNewPos.Hexadecimal = false;
            this.NumUpDownNewPos.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.NumUpDownNewPos.InterceptArrowKeys = false;
            this.NumUpDownNewPos.LMSContextMenu = null;
            this.NumUpDownNewPos.Location = new System.Drawing.Point(35, 33);
            this.NumUpDownNewPos.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.NumUpDownNewPos.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.NumUpDownNewPos.Name = "NumUpDownNewPos";
            this.NumUpDownNewPos.ReadOnly = false;
            this.NumUpDownNewPos.Size = new System.Drawing.Size(75, 23);
            this.NumUpDownNewPos.TabIndex = 0;
            this.NumUpDownNewPos.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.NumUpDownNewPos.ThousandsSeparator = false;
            this.NumUpDownNewPos.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.NumUpDownNewPos.ValueWithoutEvent = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // FormMoveFluorochrom
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(320, 176);
            this.Controls.Add(this.lmsFrameLabel2);
            this.Controls.Add(this.lmsButton2);
            this.Controls.Add(this.lmsButton1);
            this.Controls.Add(this.lmsFrameLabel1);
            this.FontCaption = new System.Drawing.Font(global::VelmeTro.General.FontHelper.FontName, 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeButton = false;
            this.MinimizeButton = false;
            this.Name = "FormMoveFluorochrom";
            this.Resizeable = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Move Fluorochrom";
            this.Controls.SetChildIndex(this.lmsFrameLabel1, 0);
            this.Controls.SetChildIndex(this.MinimizeBtnBox, 0);
            this.Controls.SetChildIndex(this.MaximizeBtnBox, 0);
            this.Controls.SetChildIndex(this.CloseBtnBox, 0);
            this.Controls.SetChildIndex(this.lmsButton1, 0);
            this.Controls.SetChildIndex(this.lmsButton2, 0);
            this.Controls.SetChildIndex(this.lmsFrameLabel2, 0);
            this.lmsFrameLabel1.ResumeLayout(false);
            this.lmsFrameLabel2.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Current position shown in the dialog.
		/// </summary>
		public int CurrentPosition
		{
			set
			{
				LabelCurPos.Text  = value.ToString();
			}
		}

		/// <summary>
		/// Set the number of valid positions.
		/// </summary>
		public int ChannelCount
		{
			set
			{
				// Raises the designer's minimum of 0 to 1 so position 0 cannot be picked; the
				// range becomes 1 to value, e.g. 1 to 4 when value is 4.
				NumUpDownNewPos.Minimum = new Decimal(1);
				NumUpDownNewPos.Maximum = value;
				// If CurrentPosition was never set, the designer's default label text "1" is
				// parsed here.
				NumUpDownNewPos.Value = Convert.ToInt32(LabelCurPos.Text);
			}
		}

		/// <summary>
		/// Selected new position.
		/// </summary>
		public int NewPosition
		{
			get
			{
				// The box yields whole numbers only, since DecimalPlaces is 0 and Increment is 1.
				return Convert.ToInt32(NumUpDownNewPos.Value);
			}
		}

	}
}
