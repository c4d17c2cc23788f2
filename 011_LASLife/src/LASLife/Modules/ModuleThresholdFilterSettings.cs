/*
 * A panel for editing lower and upper thresholds and a binarize flag for each channel, all stored
 * in a shared ParameterSet subject entry. The channel combo box is filled from the image
 * definition and picks which ThresholdArray element the trackbars, numeric boxes and check box
 * show. With several channels that share identical limits, an extra first entry edits every
 * channel at once. Each user edit stores the whole set back and calls SubjectManager.Update. Two
 * observers feed OnUpdateObserver, which rebuilds the channel list or reloads the controls with
 * m_bUpdating set, so a reload is never written back.
 */
using static ImageProcessing.ThresholdFilter;
using LASLife.Process;
using VelmeTro.GUI;
using SoftwarePatterns;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace LASLife.Modules
{
	/// <summary>
	/// Owns two observers, created in the constructor and released in Dispose.
	/// </summary>
	public class ModuleThresholdFilterSettings : LMSControlPanel
	{
		#region Constants

		private const int MAX_CHANNELS = 10;

		#endregion

		private LMSComboBox m_ComboChannel;
		private LMSLabel	m_LabelChannel;
		private RALVONOTrackBar m_TrackbarLower;
		private LMSNumericUpDown m_NumUpDownLower;
		private LMSLabel	m_LabelLower;
		private LMSLabel	m_LabelUpper;
		private LMSLabel	m_LabelBin;

		private LMSNumericUpDown m_NumUpDownUpper;
		private RALVONOTrackBar m_TrackbarUpper;
        private LMSCheckBox m_BinaryCheckBox;

		/// <summary>
		/// Watches the threshold parameter entry. OnUpdateObserver checks it before reloading the
		/// controls, and every user edit passes it to SubjectManager.Update.
		/// </summary>
		private IObserver m_Observer;
		/// <summary>
		/// Watches the image definition entry; a change there makes OnUpdateObserver reread
		/// m_ImageDefn and rebuild the channel list.
		/// </summary>
		private IObserver m_Observer2;
		private ITSubjectEntry< ParameterSet > m_EntryThresholdFilterParams;
		private ITSubjectEntry< ImageDefinition > m_EntryImageDefn;
		/// <summary>
		/// Supplies the per-channel limits used as control ranges and the channel names for the
		/// combo box; it is read in the constructor and again on each image definition change.
		/// </summary>
		private LASLife.Process.ImageDefinition m_ImageDefn;
		/// <summary>
		/// True when the combo box starts with the all-channels entry, so combo index i+1 maps to
		/// channel i. Only FillChannelComboBox sets it, and only for more than one channel.
		/// </summary>
		private bool m_bSameThresholdsForAllChannels;
		// True only while the controls are loaded from the stored set.
		private bool m_bUpdating;

		protected Bitmap m_Bitmap_Chain = null;		


		/// <summary>
		/// The image definition is read before the controls exist. FillChannelComboBox has to run
		/// after InitControl because it fills the combo box that InitControl creates, and the
		/// selection handler then uses the trackbars and numeric boxes.
		/// </summary>
		public ModuleThresholdFilterSettings( ITSubjectEntry< ParameterSet > thresholdFilterParameterSet, ITSubjectEntry< ImageDefinition > imageDefn )
		{
			LinkHelp( "DLG_process_thresholding_filter_settings.html" );
			m_EntryThresholdFilterParams = thresholdFilterParameterSet;
			m_EntryImageDefn = imageDefn;
			m_ImageDefn = (LASLife.Process.ImageDefinition) imageDefn.Get();

			m_Observer = SubjectManager.CreateObserver( "ModuleThresholdFilterSettings" );
			m_Observer2 = SubjectManager.CreateObserver( "ModuleThresholdFilterSettings2" );
			// Both observers raise the same handler; OnUpdateObserver asks each observer whether
			// its own entry changed.
			m_Observer.UpdateEvent += new ObserverUpdateHandler( OnUpdateObserver );
			m_Observer2.UpdateEvent += new ObserverUpdateHandler( OnUpdateObserver );
			m_Observer.Register( m_EntryThresholdFilterParams );
			m_Observer2.Register( m_EntryImageDefn );

			InitControl();
			FillChannelComboBox();
		}

        /// <summary>
        /// Replaces the stored definition only; the channel list and ranges are not rebuilt until
        /// the next channel selection or FillChannelComboBox call.
        /// </summary>
        public LASLife.Process.ImageDefinition ImageDefn
        {
	        set 
	        {
                m_ImageDefn = value;
	        }
        }

		/// <summary>
		/// Creates and places the controls and wires their handlers. The 0 to 256 ranges are only a
		/// start; OnChannelSelectedIndexChanged replaces them with the selected channel's limits.
		/// </summary>
		protected void InitControl() 
		{
			this.m_ComboChannel = new LMSComboBox();
			this.m_LabelChannel = new LMSLabel();
			this.m_TrackbarLower = new RALVONOTrackBar();
			this.m_NumUpDownLower = new LMSNumericUpDown();
			this.m_LabelLower = new LMSLabel();
			this.m_LabelUpper = new LMSLabel();
			this.m_LabelBin = new LMSLabel();
			this.m_NumUpDownUpper = new LMSNumericUpDown();
			this.m_TrackbarUpper = new RALVONOTrackBar();
			this.m_BinaryCheckBox = new LMSCheckBox();

			this.SuspendLayout();
			this.Size = new Size(760, 120);
			this.Text = ResLibrary.ResObj.Instance.GetString("ID_Process_FilterSettings");
			this.Name = "ModuleThresholdFilterSettings";
			this.PanelState = VelmeTro.GUI.ControlPanelState.DockLeft;
			this.PanelStyle = VelmeTro.GUI.ControlPanelStyle.LM;

			m_Bitmap_Chain = ResLibrary.ResObj.Instance.GetBitmap("ID_Bitmap_Chain");

			// m_ComboChannel
			this.m_ComboChannel.BackColor = System.Drawing.SystemColors.Control;
			this.m_ComboChannel.DataSource = null;
			this.m_ComboChannel.Font = new System.Drawing.Font("UniversCond", 8F);
			this.m_ComboChannel.ForeColor = System.Drawing.Color.White;
			this.m_ComboChannel.ItemHeight = 13;
			this.m_ComboChannel.LMSContextMenu = null;
			this.m_ComboChannel.Location = new System.Drawing.Point(16, 32);
			this.m_ComboChannel.MaxDropDownItem = 11;
			this.m_ComboChannel.Name = "m_ComboChannel";
			this.m_ComboChannel.ReadOnly = true;
			this.m_ComboChannel.SelectedIndex = -1;
			this.m_ComboChannel.SelectedItem = null;
			this.m_ComboChannel.Size = new System.Drawing.Size(136, 23);
			this.m_ComboChannel.TabIndex = 0;
			this.m_ComboChannel.SelectedIndexChanged += new System.EventHandler(this.OnChannelSelectedIndexChanged);

			// m_LabelChannel
			this.m_LabelChannel.Font = new System.Drawing.Font("UniversCond", 8F);
			this.m_LabelChannel.LMSContextMenu = null;
			this.m_LabelChannel.Location = new System.Drawing.Point(176, 31);
			this.m_LabelChannel.Name = "m_LabelChannel";
			this.m_LabelChannel.Size = new System.Drawing.Size(128, 24);
			this.m_LabelChannel.TabIndex = 1;
			this.m_LabelChannel.Text = ResLibrary.ResObj.Instance.GetString("ID_Module_Threshold_Channel");
			this.m_LabelChannel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

			// m_TrackbarLower
			this.m_TrackbarLower.AutoSize = false;
			this.m_TrackbarLower.FillColor = System.Drawing.Color.Empty;
			this.m_TrackbarLower.GradientFillColor_1 = System.Drawing.Color.Empty;
			this.m_TrackbarLower.GradientFillColor_2 = System.Drawing.Color.Empty;
			this.m_TrackbarLower.IsSizeable = false;
			this.m_TrackbarLower.LMSContextMenu = null;
			this.m_TrackbarLower.Location = new System.Drawing.Point(262, 31);
			this.m_TrackbarLower.Maximum = 256;
			this.m_TrackbarLower.Minimum = 0;
			this.m_TrackbarLower.Name = "m_TrackbarLower";
			this.m_TrackbarLower.Size = new System.Drawing.Size(250, 24);
			this.m_TrackbarLower.TabIndex = 2;
			this.m_TrackbarLower.TransparentBackround = true;
			// One tick per fifth of the range: 256 / 5 gives 51 with integer division.
			this.m_TrackbarLower.TickFrequency = m_TrackbarLower.Maximum / 5;
			// The Scroll handler only copies the trackbar value into m_NumUpDownLower; storing it
			// happens in OnLowerValueChanged.
			this.m_TrackbarLower.Scroll += new EventHandler(this.m_TrackbarLower_Scroll);
			
			// m_NumUpDownLower
			this.m_NumUpDownLower.DecimalPlaces = 0;
			this.m_NumUpDownLower.Hexadecimal = false;
			this.m_NumUpDownLower.Increment = new System.Decimal(new int[] {1, 0, 0, 0});
			this.m_NumUpDownLower.InterceptArrowKeys = false;
			this.m_NumUpDownLower.LMSContextMenu = null;
			this.m_NumUpDownLower.Location = new System.Drawing.Point(540, 32);
			this.m_NumUpDownLower.Maximum = new System.Decimal(new int[] {256, 0, 0, 0});
			this.m_NumUpDownLower.Minimum = new System.Decimal(new int[] {0, 0, 0, 0});
			this.m_NumUpDownLower.Name = "m_NumUpDownLower";
			this.m_NumUpDownLower.ReadOnly = false;
			this.m_NumUpDownLower.Size = new System.Drawing.Size(56, 23);
			this.m_NumUpDownLower.TabIndex = 3;
			this.m_NumUpDownLower.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.m_NumUpDownLower.ThousandsSeparator = false;
			this.m_NumUpDownLower.Value = new System.Decimal(new int[] {0, 0, 0, 0});
			this.m_NumUpDownLower.ValueChanged += new EventHandler(this.OnLowerValueChanged);

			// m_LabelLower
			this.m_LabelLower.Font = new System.Drawing.Font("UniversCond", 8F);
			this.m_LabelLower.LMSContextMenu = null;
			this.m_LabelLower.Location = new System.Drawing.Point(612, 32);
			this.m_LabelLower.Name = "m_LabelLower";
			this.m_LabelLower.Size = new System.Drawing.Size(120, 24);
			this.m_LabelLower.TabIndex = 4;
			this.m_LabelLower.Text = ResLibrary.ResObj.Instance.GetString("ID_Module_Threshold_Lower");
			this.m_LabelLower.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

			// m_LabelUpper
			this.m_LabelUpper.Font = new System.Drawing.Font("UniversCond", 8F);
			this.m_LabelUpper.LMSContextMenu = null;
			this.m_LabelUpper.Location = new System.Drawing.Point(612, 78);
			this.m_LabelUpper.Name = "m_LabelUpper";
			this.m_LabelUpper.Size = new System.Drawing.Size(120, 24);
			this.m_LabelUpper.TabIndex = 7;
			this.m_LabelUpper.Text = ResLibrary.ResObj.Instance.GetString("ID_Module_Threshold_Upper");
			this.m_LabelUpper.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

			// m_NumUpDownUpper
			this.m_NumUpDownUpper.DecimalPlaces = 0;
			this.m_NumUpDownUpper.Hexadecimal = false;
			this.m_NumUpDownUpper.Increment = new System.Decimal(new int[] {1, 0, 0, 0});
			this.m_NumUpDownUpper.InterceptArrowKeys = false;
			this.m_NumUpDownUpper.LMSContextMenu = null;
			this.m_NumUpDownUpper.Location = new System.Drawing.Point(540, 78);
			this.m_NumUpDownUpper.Maximum = new System.Decimal(new int[] {256, 0, 0, 0});
			this.m_NumUpDownUpper.Minimum = new System.Decimal(new int[] {0, 0, 0, 0});
			this.m_NumUpDownUpper.Name = "m_NumUpDownUpper";
			this.m_NumUpDownUpper.ReadOnly = false;
			this.m_NumUpDownUpper.Size = new System.Drawing.Size(56, 23);
			this.m_NumUpDownUpper.TabIndex = 6;
			this.m_NumUpDownUpper.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.m_NumUpDownUpper.ThousandsSeparator = false;
			this.m_NumUpDownUpper.Value = new System.Decimal(new int[] {0, 0, 0, 0});
			this.m_NumUpDownUpper.ValueChanged += new EventHandler(this.OnUpperValueChanged);
			//
			// m_TrackbarUpper
			//
			this.m_TrackbarUpper.AutoSize = false;
			this.m_TrackbarUpper.FillColor = System.Drawing.Color.Empty;
			this.m_TrackbarUpper.GradientFillColor_1 = System.Drawing.Color.Empty;
			this.m_TrackbarUpper.GradientFillColor_2 = System.Drawing.Color.Empty;
			this.m_TrackbarUpper.IsSizeable = false;
			this.m_TrackbarUpper.LMSContextMenu = null;
			this.m_TrackbarUpper.Location = new System.Drawing.Point(262, 78);
			this.m_TrackbarUpper.Maximum = 256;
			this.m_TrackbarUpper.Minimum = 0;
			this.m_TrackbarUpper.Name = "m_TrackbarUpper";
			this.m_TrackbarUpper.Size = new System.Drawing.Size(250, 24);
			this.m_TrackbarUpper.TabIndex = 5;
			this.m_TrackbarUpper.TransparentBackround = true;
			this.m_TrackbarUpper.TickFrequency = m_TrackbarUpper.Maximum / 5;
			this.m_TrackbarUpper.Scroll += new EventHandler(this.m_TrackbarUpper_Scroll);
            //
            // m_BinaryCheckBox
            //
            this.m_BinaryCheckBox.Location = new Point(this.Left + 50, Bottom - 50);
            this.m_BinaryCheckBox.Checked = false;
            this.m_BinaryCheckBox.Text = "Binarize";
            this.m_BinaryCheckBox.Size = new Size(120, 24);
            this.m_BinaryCheckBox.CheckStateChanged += new EventHandler(this.m_BinaryCheckBox_CheckStateChanged);
			// m_LabelBin
			this.m_LabelBin.Font = new System.Drawing.Font("UniversCond", 8F);
			this.m_LabelBin.LMSContextMenu = null;
            this.m_LabelBin.Location = new Point(m_BinaryCheckBox.Top, m_BinaryCheckBox.Right + 50);
			this.m_LabelBin.Name = "m_LabelBin";
			this.m_LabelBin.Size = new System.Drawing.Size(120, 24);
			this.m_LabelBin.TabIndex = 11;
			this.m_LabelBin.Text = ResLibrary.ResObj.Instance.GetString("ID_Module_Threshold_Lower");
			this.m_LabelBin.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            this.Controls.Add(this.m_LabelUpper);
            this.Controls.Add(this.m_NumUpDownUpper);
            this.Controls.Add(this.m_TrackbarUpper);
            this.Controls.Add(this.m_LabelLower);
            this.Controls.Add(this.m_NumUpDownLower);
            this.Controls.Add(this.m_TrackbarLower);
            this.Controls.Add(this.m_LabelChannel);
            this.Controls.Add(this.m_ComboChannel);
            this.Controls.Add(this.m_BinaryCheckBox);

			// Passing false applies the suspended changes without forcing an immediate layout
			// pass.
			this.ResumeLayout(false);
	
		}

        /// <summary>
        /// Stores the binarize flag for the selected channel, or for every channel when the
        /// all-channels entry is selected. Ignored while the controls are loaded from the stored
        /// set.
        /// </summary>
        private void m_BinaryCheckBox_CheckStateChanged(object sender, EventArgs e)
        {
            if (m_bUpdating)
                return;
            ParameterSet parameterSet = (ParameterSet) m_EntryThresholdFilterParams.Get();

            // Builds a new array from the stored elements and puts it on the set before editing,
            // so the changes go into this new array rather than the one that was read.
            Threshold[] tArr = new Threshold[parameterSet.ThresholdArray.Length];
            for (int i = 0; i < parameterSet.ThresholdArray.Length; i++)
            {
                tArr[i].Lower = parameterSet.ThresholdArray[i].Lower;
                tArr[i].Upper = parameterSet.ThresholdArray[i].Upper;
                tArr[i].Binary = parameterSet.ThresholdArray[i].Binary;
            }
            parameterSet.ThresholdArray = tArr;

            // Channel mapping: with the all-channels entry, combo index 0 means every channel and
            // index n means channel n-1; without it the combo index is the channel. Example with
            // items All, A, B, C: choosing B writes ThresholdArray[1].
            if (m_ComboChannel.SelectedIndex > 0 || m_bSameThresholdsForAllChannels == false)
            {
                if (m_bSameThresholdsForAllChannels == true)
                    parameterSet.ThresholdArray[m_ComboChannel.SelectedIndex - 1].Binary = m_BinaryCheckBox.Checked;
                else
                    parameterSet.ThresholdArray[m_ComboChannel.SelectedIndex].Binary = m_BinaryCheckBox.Checked;
            }
            else
            {
                for (int i = 0; i < parameterSet.ThresholdArray.Length; i++)
                {
                    parameterSet.ThresholdArray[i].Binary = m_BinaryCheckBox.Checked;
                }
            }
            // The whole set is stored back before SubjectManager.Update is called with the
            // parameter observer.
            m_EntryThresholdFilterParams.Set(parameterSet);
            SubjectManager.Update(m_Observer);

        }

		/// <summary>
		/// Unsubscribes and disposes both observers and clears the fields, so a second call skips
		/// them. Removing a newly created delegate works because delegates for the same method and
		/// target compare equal.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(m_Observer != null) 
				{
					m_Observer.UpdateEvent -= new ObserverUpdateHandler( OnUpdateObserver );
					m_Observer.Dispose();
					m_Observer = null;
				}
				if(m_Observer2 != null) 
				{
					m_Observer2.UpdateEvent -= new ObserverUpdateHandler( OnUpdateObserver );
					m_Observer2.Dispose();
					m_Observer2 = null;
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// The trackbar is synced before the m_bUpdating check, so it follows the numeric box even
		/// while stored values are loaded; only user changes reach the parameter set.
		/// </summary>
		private void OnLowerValueChanged( object sender, EventArgs e)
		{
			m_NumUpDownLower.Update();
			// Comparing first avoids setting the trackbar to the value it already holds, as when
			// the change came from its own Scroll handler.
			if (m_TrackbarLower.Value != (Int32)m_NumUpDownLower.Value)
				m_TrackbarLower.Value = (Int32)m_NumUpDownLower.Value;
			if (m_bUpdating)
				return;

			ParameterSet parameterSet = (ParameterSet) m_EntryThresholdFilterParams.Get();

			Threshold[] tArr = new Threshold[parameterSet.ThresholdArray.Length];
			for (int i = 0; i < parameterSet.ThresholdArray.Length; i++)
			{
				tArr[i].Lower = parameterSet.ThresholdArray[i].Lower;
				tArr[i].Upper = parameterSet.ThresholdArray[i].Upper;
				tArr[i].Binary = parameterSet.ThresholdArray[i].Binary;
			}
			parameterSet.ThresholdArray = tArr;

			// Same mapping as the binarize handler; the all-channels entry writes this Lower value
			// into every element.
			if (m_ComboChannel.SelectedIndex > 0 || m_bSameThresholdsForAllChannels == false)
			{
				if (m_bSameThresholdsForAllChannels == true)
					parameterSet.ThresholdArray[m_ComboChannel.SelectedIndex - 1].Lower = (Int32)m_NumUpDownLower.Value;
				else
					parameterSet.ThresholdArray[m_ComboChannel.SelectedIndex].Lower = (Int32)m_NumUpDownLower.Value;
			}
			else
			{
				for (int i = 0; i < parameterSet.ThresholdArray.Length; i++)
				{
					parameterSet.ThresholdArray[i].Lower = (Int32)m_NumUpDownLower.Value;

				}
			}
			m_EntryThresholdFilterParams.Set(parameterSet);
			SubjectManager.Update(m_Observer);
		}

		/// <summary>
		/// Mirrors OnLowerValueChanged for the upper threshold, using the same trackbar sync,
		/// m_bUpdating guard, array rebuild and channel mapping.
		/// </summary>
		private void OnUpperValueChanged( object sender, EventArgs e)
		{
			m_NumUpDownUpper.Update();
			if (m_TrackbarUpper.Value != (Int32)m_NumUpDownUpper.Value)
				m_TrackbarUpper.Value = (Int32)m_NumUpDownUpper.Value;
			if (m_bUpdating)
				return;

			ParameterSet parameterSet = (ParameterSet) m_EntryThresholdFilterParams.Get();

			Threshold[] tArr = new Threshold[parameterSet.ThresholdArray.Length];
			for (int i = 0; i < parameterSet.ThresholdArray.Length; i++)
			{
				tArr[i].Lower = parameterSet.ThresholdArray[i].Lower;
				tArr[i].Upper = parameterSet.ThresholdArray[i].Upper;
				tArr[i].Binary = parameterSet.ThresholdArray[i].Binary;
			}
			parameterSet.ThresholdArray = tArr;

			if (m_ComboChannel.SelectedIndex > 0|| m_bSameThresholdsForAllChannels == false)
			{
				if ( m_bSameThresholdsForAllChannels == true)
					parameterSet.ThresholdArray[m_ComboChannel.SelectedIndex - 1].Upper = (Int32)m_NumUpDownUpper.Value;
				else
					parameterSet.ThresholdArray[m_ComboChannel.SelectedIndex].Upper = (Int32)m_NumUpDownUpper.Value;
			}
			else
			{
				for (int i = 0; i < parameterSet.ThresholdArray.Length; i++)
				{
					parameterSet.ThresholdArray[i].Upper = (Int32)m_NumUpDownUpper.Value;

				}
			}
			
			m_EntryThresholdFilterParams.Set(parameterSet);
			SubjectManager.Update(m_Observer);
		}

		/// <summary>
		/// Upper trackbar movement reaches the parameter set only through the numeric box's
		/// ValueChanged handler, which this assignment raises when the value differs.
		/// </summary>
		private void m_TrackbarUpper_Scroll( object sender, EventArgs e )
		{
			m_NumUpDownUpper.Value = (decimal)m_TrackbarUpper.Value;
		}

		private void m_TrackbarLower_Scroll( object sender, EventArgs e )
		{
			m_NumUpDownLower.Value = (decimal)m_TrackbarLower.Value;
		}

		/// <summary>
		/// Loads the selected channel's limits and stored thresholds into the controls. With the
		/// all-channels entry at index 0, channelIndex stays 0, so channel 0's values stand for all
		/// channels.
		/// </summary>
		private void OnChannelSelectedIndexChanged( object sender, System.EventArgs e)
		{
			int channelIndex = m_ComboChannel.SelectedIndex;

			if (m_bSameThresholdsForAllChannels == true && m_ComboChannel.SelectedIndex > 0)
			{
				--channelIndex;
			}

			ParameterSet paramSet = (ParameterSet) m_EntryThresholdFilterParams.Get();
			// Set before any control changes, so the ValueChanged and CheckStateChanged handlers
			// raised below store nothing.
			m_bUpdating = true;
			
			// Limits come from the image definition; for example, limits of 0 and 4095 give ranges
			// of 0 to 4095 with ticks every 819.
			m_TrackbarLower.Minimum = m_ImageDefn.ChannelLowerThreshold[channelIndex];
			m_TrackbarLower.Maximum = m_ImageDefn.ChannelUpperThreshold[channelIndex];
			m_TrackbarUpper.Minimum = m_ImageDefn.ChannelLowerThreshold[channelIndex];
			m_TrackbarUpper.Maximum = m_ImageDefn.ChannelUpperThreshold[channelIndex];

			m_TrackbarUpper.TickFrequency = m_TrackbarUpper.Maximum / 5;
			m_TrackbarLower.TickFrequency = m_TrackbarLower.Maximum / 5;

			// Ranges are set before the values, so the stored thresholds are assigned into the new
			// channel's range.
			m_NumUpDownLower.Minimum = (int)m_ImageDefn.ChannelLowerThreshold[channelIndex];
			m_NumUpDownLower.Maximum = m_ImageDefn.ChannelUpperThreshold[channelIndex];
			m_NumUpDownUpper.Minimum = m_ImageDefn.ChannelLowerThreshold[channelIndex];
			m_NumUpDownUpper.Maximum = m_ImageDefn.ChannelUpperThreshold[channelIndex];

			// Setting these values raises ValueChanged. The handlers move the trackbars but,
			// while m_bUpdating is set, write nothing back, so "All" does not copy channel 0
			// over the other channels.
			m_NumUpDownLower.Value = (int)paramSet.ThresholdArray[channelIndex].Lower;
			m_NumUpDownUpper.Value = (int)paramSet.ThresholdArray[channelIndex].Upper;
            // The check box is loaded under the same guard, so its handler leaves the set
            // untouched.
            m_BinaryCheckBox.Checked = paramSet.ThresholdArray[channelIndex].Binary;
			m_bUpdating = false;
		}

		/// <summary>
		/// Rebuilds the channel list from the image definition and decides whether it starts with
		/// the all-channels entry.
		/// </summary>
		private void FillChannelComboBox()
		{
			// Find out if all channels should have the same upper and lower threshold.
			Int32 lowerValue = 0;
			Int32 upperValue = 0;

			m_bSameThresholdsForAllChannels = false;
			// A single channel never gets the all-channels entry. With more channels, the loop
			// stops at the first channel whose lower or upper limit differs from channel 0's; for
			// example, limits 0 to 255 on three channels keep the flag, while an upper limit of
			// 4095 on one clears it.
			if (m_ImageDefn.NumChannels > 1)
			{
				m_bSameThresholdsForAllChannels = true;
				lowerValue = (Int32)m_ImageDefn.ChannelLowerThreshold[0];
				upperValue = (Int32)m_ImageDefn.ChannelUpperThreshold[0];
				for (int i = 1; i < m_ImageDefn.NumChannels; ++i)
				{
					if (m_ImageDefn.ChannelLowerThreshold[i] != lowerValue)
					{
						m_bSameThresholdsForAllChannels = false;
						break;
					}

					if (m_ImageDefn.ChannelUpperThreshold[i] != upperValue)
					{
						m_bSameThresholdsForAllChannels = false;
						break;
					}
				}
			}

			string strAll = ResLibrary.ResObj.Instance.GetString("ID_Module_Threshold_All");
			string strChannel = ResLibrary.ResObj.Instance.GetString("ID_Module_Threshold_Channel");

			// Clearing first means a refresh after an image definition change does not add to the
			// old list.
			m_ComboChannel.Items.Clear();
			
			// With zero channels the list stays empty and nothing is selected.
			if (m_ImageDefn.NumChannels > 0)
			{
				if (m_ImageDefn.NumChannels == 1)
				{
					// An empty channel name is replaced by the localized channel label plus a
					// 1-based number.
					if (m_ImageDefn.ChannelNames[0].Length > 0)
						m_ComboChannel.Items.Add(m_ImageDefn.ChannelNames[0]);
					else
						m_ComboChannel.Items.Add(strChannel + "_1");
				}
				else
				{
					if (m_bSameThresholdsForAllChannels == true)
						m_ComboChannel.Items.Add( (object)strAll );
					for (int i = 0; i < m_ImageDefn.NumChannels; ++i)
					{
						// Same naming rule per channel; for example, an unnamed third channel
						// becomes the label followed by "_3".
						if (m_ImageDefn.ChannelNames[i].Length > 0)
							m_ComboChannel.Items.Add(m_ImageDefn.ChannelNames[i]);
						else
						{
							int j = i + 1;
							m_ComboChannel.Items.Add(strChannel + "_" + j.ToString());
						}
					}
				}

				// Selecting the first entry raises SelectedIndexChanged, whose handler loads that
				// entry's ranges and values.
				m_ComboChannel.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// Handles notifications from both observers. The image definition is checked first, so the
		/// channel list and m_bSameThresholdsForAllChannels are current before the parameter set is
		/// read with them.
		/// </summary>
		protected virtual void OnUpdateObserver( object sender, System.EventArgs e )
		{
			if( m_Observer2.HasEntryChanged( m_EntryImageDefn ) == true )
			{
				m_ImageDefn = (LASLife.Process.ImageDefinition) m_EntryImageDefn.Get();
				FillChannelComboBox();
			}

			if( m_Observer.HasEntryChanged( m_EntryThresholdFilterParams ) == true )
			{
				// Same combo-to-channel mapping as OnChannelSelectedIndexChanged; only the values
				// and binarize flag are reloaded, and the ranges stay as last set.
				int channelIndex = m_ComboChannel.SelectedIndex;

				if (m_bSameThresholdsForAllChannels == true && m_ComboChannel.SelectedIndex > 0)
				{
					--channelIndex;
				}

				ParameterSet paramSet = (ParameterSet) m_EntryThresholdFilterParams.Get();
				// Guards the handlers raised by the assignments below, so the reload is not stored
				// and published again.
				m_bUpdating = true;
				m_NumUpDownLower.Value = paramSet.ThresholdArray[channelIndex].Lower;
				m_NumUpDownUpper.Value = paramSet.ThresholdArray[channelIndex].Upper;
                m_BinaryCheckBox.Checked = paramSet.ThresholdArray[channelIndex].Binary;
				m_bUpdating = false;
			}
		}
	}
}
