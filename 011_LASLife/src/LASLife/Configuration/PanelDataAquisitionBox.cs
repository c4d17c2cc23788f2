using System;
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.GUI;

namespace LASLife.Configuration
{
	/// <summary>
	/// Contents of the data acquisition box of the electrophysiology configuration: the sample
	/// rate as slider and text box (in kHz), and below it the settings of the DAQ channels, which
	/// scroll when they do not fit.
	/// </summary>
	public sealed class PanelDataAquisitionBox : RALVONOPanel
	{
		#region Members

		private LMSLabel					LabelSampleRate;
		private LMSLabel					LabelSampleRateUnit;
		private MultipleScaledTrackBar		m_TrackBarSampleRate;
		private RALVONOTextBox				m_TextBoxSampleRate;
		private Panel						m_PanelChannels;

		#endregion

		#region Construction

		public PanelDataAquisitionBox()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			LabelSampleRate = new LMSLabel();
			LabelSampleRateUnit = new LMSLabel();
			m_TrackBarSampleRate = new MultipleScaledTrackBar();
			m_TextBoxSampleRate = new RALVONOTextBox();
			m_PanelChannels = new Panel();
			SuspendLayout();
			// 
			// LabelSampleRate
			// 
			LabelSampleRate.BackColor = Color.Transparent;
			LabelSampleRate.Location = new Point(0, 4);
			LabelSampleRate.Name = "LabelSampleRate";
			LabelSampleRate.Size = new Size(80, 20);
			LabelSampleRate.Text = "Sample Rate:";
			LabelSampleRate.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// m_TrackBarSampleRate
			// 
			m_TrackBarSampleRate.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			m_TrackBarSampleRate.Location = new Point(84, 0);
			m_TrackBarSampleRate.Name = "m_TrackBarSampleRate";
			m_TrackBarSampleRate.Size = new Size(380, 28);
			// 
			// m_TextBoxSampleRate
			// 
			m_TextBoxSampleRate.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			m_TextBoxSampleRate.Location = new Point(472, 4);
			m_TextBoxSampleRate.Name = "m_TextBoxSampleRate";
			m_TextBoxSampleRate.Size = new Size(64, 20);
			m_TextBoxSampleRate.TextAlign = HorizontalAlignment.Right;
			// 
			// LabelSampleRateUnit
			// 
			LabelSampleRateUnit.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			LabelSampleRateUnit.BackColor = Color.Transparent;
			LabelSampleRateUnit.Location = new Point(540, 4);
			LabelSampleRateUnit.Name = "LabelSampleRateUnit";
			LabelSampleRateUnit.Size = new Size(40, 20);
			LabelSampleRateUnit.Text = "kHz";
			LabelSampleRateUnit.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// m_PanelChannels
			// 
			m_PanelChannels.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			m_PanelChannels.AutoScroll = true;
			m_PanelChannels.BackColor = Color.Transparent;
			m_PanelChannels.Location = new Point(0, 36);
			m_PanelChannels.Name = "m_PanelChannels";
			m_PanelChannels.Size = new Size(600, 160);
			// 
			// PanelDataAquisitionBox
			// 
			Controls.Add(LabelSampleRate);
			Controls.Add(m_TrackBarSampleRate);
			Controls.Add(m_TextBoxSampleRate);
			Controls.Add(LabelSampleRateUnit);
			Controls.Add(m_PanelChannels);
			Name = "PanelDataAquisitionBox";
			Size = new Size(600, 200);
			ResumeLayout(false);
		}

		#endregion

		#region Properties

		/// <summary>
		/// Slider of the sample rate; its value range maps onto the rate range of the hardware.
		/// </summary>
		public MultipleScaledTrackBar TrackBarSampleRate
		{
			get { return m_TrackBarSampleRate; }
		}

		/// <summary>
		/// The sample rate as text, in kHz.
		/// </summary>
		public RALVONOTextBox TextBoxSampleRate
		{
			get { return m_TextBoxSampleRate; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Shows the settings of one more DAQ channel; the caller places them.
		/// </summary>
		public void AddChannel(ChannelSettings Channel)
		{
			m_PanelChannels.Controls.Add(Channel);
		}

		public void RemoveChannel(ChannelSettings Channel)
		{
			m_PanelChannels.Controls.Remove(Channel);
		}

		#endregion
	}
}
