/*
 * Builds an emission-wavelength dialog with one row per channel: a "Channel n" label, a text box
 * and an "nm" label, 40 pixels apart, with the client height growing by 40 pixels per channel.
 * PushDeconParams fills each box from the parameter set's EmmWavelength scaled by 1000, and
 * PopDeconParams parses each box back and divides by 1000. Both loops run over the constructor's
 * channel count, so the parameter set needs at least that many EmmWavelength entries.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using CommonDataStructures.LUTs;

namespace LASLife.Forms
{
	public class FormDeconvWavelength : VelmeTro.GUI.LMSForm
	{

		/// <summary>
		/// Fixed by the constructor. It sizes the control arrays and bounds both parameter loops.
		/// </summary>
		private int m_nChannels;

		private VelmeTro.GUI.RALVONOTextBox [] lmsTextBox;
		private VelmeTro.GUI.LMSButton		ButtonCancel;
		private VelmeTro.GUI.LMSButton		ButtonOK;
		private VelmeTro.GUI.LMSLabel [] lmsLabel;
		private VelmeTro.GUI.LMSLabel [] lmsLabel1;

		private System.ComponentModel.Container components = null;


		/// <summary>
		/// Constructor
		/// </summary>
		public FormDeconvWavelength (int nChannels)
		{
			m_nChannels = nChannels;
			InitializeComponent (nChannels);
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		private void InitializeComponent(int nChannels)
		{

			int Separator = 40;

			this.ClientSize = new System.Drawing.Size(270, 110+nChannels*Separator);
			this.ButtonCancel = new VelmeTro.GUI.LMSButton();
			this.ButtonOK = new VelmeTro.GUI.LMSButton();
			this.AcceptButton = ButtonOK;
			((System.ComponentModel.ISupportInitialize)(this.MinimizeBtnBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.MaximizeBtnBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.CloseBtnBox)).BeginInit();
			this.SuspendLayout();

			// Puts background Close, RestoreDown and Minimize buttons into right place
			this.MinimizeBtnBox.Location = new System.Drawing.Point(215, 5);
			this.MaximizeBtnBox.Location = new System.Drawing.Point(232, 5);
			this.CloseBtnBox.Location = new System.Drawing.Point(249, 5);

			//  Load or acquisition parameters
			this.lmsTextBox = new VelmeTro.GUI.RALVONOTextBox [nChannels];
			this.lmsLabel = new VelmeTro.GUI.LMSLabel [nChannels];
			this.lmsLabel1 = new VelmeTro.GUI.LMSLabel [nChannels];

			for(int i = 0; i <nChannels; i++)
			{
				this.lmsTextBox[i] = new VelmeTro.GUI.RALVONOTextBox();
				this.lmsLabel[i] = new VelmeTro.GUI.LMSLabel();
				this.lmsLabel1[i] = new VelmeTro.GUI.LMSLabel();

				this.lmsTextBox[i].AutoSubmit = false;
				this.lmsTextBox[i].BackColor = System.Drawing.Color.White;
				this.lmsTextBox[i].Border = true;
				this.lmsTextBox[i].BorderColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
				this.lmsTextBox[i].BorderColorTop = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(39)), ((System.Byte)(46)));
				this.lmsTextBox[i].ColorSignalIfSubmitted = true;
				this.lmsTextBox[i].Font = new System.Drawing.Font("Arial", 8F);
				this.lmsTextBox[i].ForeColor = System.Drawing.Color.Black;
				this.lmsTextBox[i].LMSContextMenu = null;
				this.lmsTextBox[i].Location = new System.Drawing.Point(86, 47+i*40);
				this.lmsTextBox[i].Name = "lmsTextBox[c]";
				this.lmsTextBox[i].SignalColor = System.Drawing.Color.FromArgb(((System.Byte)(166)), ((System.Byte)(68)), ((System.Byte)(41)));
				this.lmsTextBox[i].SignalInterval = 100;
				this.lmsTextBox[i].Size = new System.Drawing.Size(76, 20);
				this.lmsTextBox[i].SubmitInterval = 2000;
				this.lmsTextBox[i].SubmitTextOnLostFocus = true;
				this.lmsTextBox[i].TabIndex = 7;
				this.lmsTextBox[i].TextAlign = System.Windows.Forms.HorizontalAlignment.Right;

				this.lmsLabel[i].BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
				this.lmsLabel[i].BorderVisible = false;
				this.lmsLabel[i].Font = new System.Drawing.Font("UniversCond", 8F);
				this.lmsLabel[i].LMSContextMenu = null;
				this.lmsLabel[i].Location = new System.Drawing.Point(12, 47+i*40);
				this.lmsLabel[i].Name = "lmsLabel[c]";
				this.lmsLabel[i].Size = new System.Drawing.Size(68, 20);
				this.lmsLabel[i].TabIndex = 8;
				this.lmsLabel[i].Text = "Channel " + (i+1).ToString();
				this.lmsLabel[i].TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

				this.lmsLabel1[i].BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
				this.lmsLabel1[i].BorderVisible = false;
				this.lmsLabel1[i].Font = new System.Drawing.Font("UniversCond", 8F);
				this.lmsLabel1[i].LMSContextMenu = null;
				this.lmsLabel1[i].Location = new System.Drawing.Point(173, 47+i*40);
				this.lmsLabel1[i].Name = "lmsLabel1[c]";
				this.lmsLabel1[i].Size = new System.Drawing.Size(68, 20);
				this.lmsLabel1[i].TabIndex = 11;
				this.lmsLabel1[i].Text = "nm";
				this.lmsLabel1[i].TextAlign = System.Drawing.ContentAlignment.MiddleLeft;


				this.Controls.Add (this.lmsLabel1[i]);
				this.Controls.Add(this.lmsTextBox[i]);
				this.Controls.Add (this.lmsLabel[i]);

			}



			// Buttons
			this.ButtonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.ButtonCancel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.ButtonCancel.CornerType = VelmeTro.GUI.RoundedCorner.cOnlyRoundTopCorners;
			this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.ButtonCancel.FixAlignment = true;
			this.ButtonCancel.FixButtonSize = VelmeTro.GUI.ButtonSize.MiddleButton;
			this.ButtonCancel.Font = new System.Drawing.Font("UniversCond", 8F);
			this.ButtonCancel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.ButtonCancel.LMSContextMenu = null;
			this.ButtonCancel.Location = new System.Drawing.Point(176, this.Bottom-50);
			this.ButtonCancel.Name = "ButtonCancel";
			this.ButtonCancel.SecondTextLine = "";
			this.ButtonCancel.Size = new System.Drawing.Size(80, 25);
			this.ButtonCancel.TabIndex = 9;
			this.ButtonCancel.Text = "Cancel";
			this.ButtonCancel.UseVisualStyleBackColor = false;
			this.ButtonCancel.Valid = false;
			// 
			// ButtonOK
			// 
			this.ButtonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.ButtonOK.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.ButtonOK.CornerType = VelmeTro.GUI.RoundedCorner.cOnlyRoundTopCorners;
			this.ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.ButtonOK.FixAlignment = true;
			this.ButtonOK.FixButtonSize = VelmeTro.GUI.ButtonSize.MiddleButton;
			this.ButtonOK.Font = new System.Drawing.Font("UniversCond", 8F);
			this.ButtonOK.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.ButtonOK.LMSContextMenu = null;
			this.ButtonOK.Location = new System.Drawing.Point(82, this.Bottom-50);
			this.ButtonOK.Name = "ButtonOK";
			this.ButtonOK.SecondTextLine = "";
			this.ButtonOK.Size = new System.Drawing.Size(80, 25);
			this.ButtonOK.TabIndex = 10;
			this.ButtonOK.Text = "OK";
			this.ButtonOK.UseVisualStyleBackColor = false;
			this.ButtonOK.Valid = false;
			// 
			this.Controls.Add(this.ButtonOK);
			this.Controls.Add(this.ButtonCancel);

			this.FontCaption = new System.Drawing.Font("UniversCond", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Name = "FormDeconvWavelength";
			this.Resizeable = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Set Emission Wavelength";
			this.Controls.SetChildIndex(this.ButtonCancel, 0);
			this.Controls.SetChildIndex(this.ButtonOK, 0);
			this.Controls.SetChildIndex(this.MinimizeBtnBox, 0);
			this.Controls.SetChildIndex(this.MaximizeBtnBox, 0);
			this.Controls.SetChildIndex(this.CloseBtnBox, 0);

			((System.ComponentModel.ISupportInitialize)(this.MinimizeBtnBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.MaximizeBtnBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.CloseBtnBox)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		public string Caption
		{
			set
			{
				Text = value;
			}
		}

		public string CancelButtonText
		{
			set
			{
				ButtonCancel.Text = value;
			}
		}

		public string OKButtonText
		{
			set
			{
				ButtonOK.Text = value;
			}
		}


		/// <summary>
		/// Load data from a parameter set
		/// </summary>
		/// <param name="pms"></param>
		public void PushDeconParams (ImageProcessing.Deconvolution3DFilter.ParameterSet pms)
		{
			for (int i = 0; i < m_nChannels; i++)
			{
				// A stored value of 0.52 is shown as "520".
				lmsTextBox[i].Text = Convert.ToString (pms.EmmWavelength[i] * 1000.0f);
			}
		} 

		/// <summary>
		/// Pop data to a parameter set
		/// </summary>
		/// <param name="pms"></param>
		public void PopDeconParams (ref ImageProcessing.Deconvolution3DFilter.ParameterSet pms)
		{
			try
			{
				for (int i = 0; i < m_nChannels; i++)
				{
					float wavelength;
					// Text that does not parse as a float leaves that channel's stored value
					// unchanged instead of raising an error.
					if (float.TryParse (lmsTextBox[i].Text, out wavelength))
					{
						// Entering "520" stores 0.52, which reverses the scaling done in
						// PushDeconParams.
						pms.EmmWavelength[i] = wavelength / 1000.0f;
					}
				}
			}
			catch (Exception)
			{
				VelmeTro.GUI.RALVONOMessageBox.Show ("Invalid parameters!");
			}
		} 

	}


}
