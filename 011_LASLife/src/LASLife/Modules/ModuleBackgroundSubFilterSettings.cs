/*
 * Provides a settings panel for a background subtraction filter: the user picks an image channel
 * and sets that channel's threshold with a linked track bar and numeric box. Three observers watch
 * shared subject entries. Changes to the filter parameters or the image definition arrive in
 * OnUpdateObserver, which refreshes the channel list, the value limits and the shown threshold. A
 * change to the active channel mask selects a channel when exactly one is active. User edits flow
 * from the track bar into the numeric box, and from there into a new parameter set written back to
 * its entry, unless m_bUpdating marks the change as programmatic.
 */
using System;
using System.Drawing;
using LASLife.Process;
using ImageProcessing;
using HWServerConnection;
using SoftwarePatterns;
using VelmeTro.GUI;
using ResLibrary;


namespace LASLife.Modules
{
	public class ModuleBackgroundSubFilterSettings : LMSControlPanel
	{
		#region Control Variables
		LMSComboBox       m_ComboChannel;
		LMSLabel          m_LabelChannel;
		RALVONOTrackBar       m_TrackbarBackground;
		LMSNumericUpDown  m_NumUpDownBackground;
		LMSLabel          m_LabelBackground;
		#endregion Control Variables

		#region Class Variables
		const int MAX_CHANNELS = 10;
		IObserver m_Observer;
		IObserver m_Observer2;
		IObserver m_ObserverActiveChannels;
		ITSubjectEntry<BackgroundSubFilter.ParameterSet> m_EntryBackgroundSubFilterParams;
		ITSubjectEntry<ImageDefinition> m_EntryImageDefn;
		ITSubjectEntry<uint> m_EntryActiveChannels;
		ImageDefinition m_ImageDefn;
		BackgroundSubFilter.ParameterSet m_ColorFilterParams;
		/// <summary>
		/// Maps a combo box position to the channel index used in ChannelParamsArray. It is filled
		/// by FillChannelComboBox and holds at most MAX_CHANNELS entries, so an image with more
		/// channels makes that fill throw IndexOutOfRangeException.
		/// </summary>
		int[] m_ChannelNumbers = new int[MAX_CHANNELS];
		bool m_bSameAdjustBackgroundForAllChannels = false;
		/// <summary>
		/// True only while OnChannelSelectedIndexChanged loads a stored threshold into the numeric
		/// box, so that OnBackgroundValueChanged shows the value without writing it back.
		/// </summary>
		bool m_bUpdating = false;
		/// <summary>
		/// Bit i set means channel i is active, as tested in OnUpdateObserverActiveChannels.
		/// </summary>
		UInt32 m_ActiveChannelMask;

		protected Bitmap m_Bitmap_Chain;
		#endregion Class Variables

		public ModuleBackgroundSubFilterSettings(ITSubjectEntry<BackgroundSubFilter.ParameterSet> BackgroundSubFilterParameterSet,
			ITSubjectEntry<ImageDefinition> imageDefn, ITSubjectEntry<UInt32> activeChannels)
		{
			this.LinkHelp("DLG_process_background_subtraction_filter_settings.html");
			m_EntryBackgroundSubFilterParams = BackgroundSubFilterParameterSet;
			m_ColorFilterParams = m_EntryBackgroundSubFilterParams.Get();
			m_EntryImageDefn = imageDefn;
			// Both entries must be read before InitControl, which sizes the controls from
			// m_ImageDefn.
			m_ImageDefn = (ImageDefinition)m_EntryImageDefn.Get();
			m_EntryActiveChannels = activeChannels;

			m_Observer = SubjectManager.CreateObserver("ModuleBackgroundSubFilterSettings");
			m_Observer2 = SubjectManager.CreateObserver("ModuleBackgroundSubFilterSettings2");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
			m_Observer2.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
			m_Observer.Register(m_EntryBackgroundSubFilterParams);
			m_Observer2.Register(m_EntryImageDefn);
			m_ObserverActiveChannels = SubjectManager.CreateObserver("ActiveChannels", EObserverUpdate.ePostponed);
			m_ObserverActiveChannels.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserverActiveChannels);
			m_ObserverActiveChannels.Register(m_EntryActiveChannels);

			// InitControl creates the combo box and wires its handler, so it has to run before
			// FillChannelComboBox, which adds items to that combo.
			InitControl();
			FillChannelComboBox();
		}

		public ImageDefinition ImageDefn
		{
			// Only replaces the stored definition; the channel list and value limits are not
			// rebuilt until the image definition entry reports a change.
			set { m_ImageDefn = value; }
		}

		protected void InitControl()
		{
			BackgroundSubFilter.ParameterSet backgroundSubFilterParams = m_EntryBackgroundSubFilterParams.Get();
			m_ComboChannel = new LMSComboBox();
			m_LabelChannel = new LMSLabel();
			m_TrackbarBackground = new RALVONOTrackBar();
			m_NumUpDownBackground = new LMSNumericUpDown();
			m_LabelBackground = new LMSLabel();
			this.SuspendLayout();

			this.Size = new System.Drawing.Size(760, 100);
			this.Text = ResObj.Instance.GetString("ID_Process_FilterSettings");
			this.Name = "ModuleBackgroundSubFilterSettings";
			this.PanelState = ControlPanelState.ePanelState_Open;
			this.PanelStyle = ControlPanelStyle.ePanelStyle_Light;
			m_Bitmap_Chain = (Bitmap)ResObj.Instance.GetObject("ID_Bitmap_Chain");

			uint maxthreshold;
			// The limit is the largest value of the first channel's bit depth, for example 12 bits
			// gives 2^12 - 1 = 4095 with ticks every 819. An empty depth list falls back to 255,
			// with ticks every 51.
			if (m_ImageDefn.ChannelBitDepth.Length > 0)
				maxthreshold = (uint)(Math.Pow(2, m_ImageDefn.ChannelBitDepth[0]) - 1);
			else
				maxthreshold = 255;

			m_ComboChannel.BackColor = System.Drawing.SystemColors.Control;
			m_ComboChannel.DataSource = null;
			m_ComboChannel.Font = new System.Drawing.Font("UniversCond", 8f);
			m_ComboChannel.ForeColor = System.Drawing.Color.White;
			m_ComboChannel.ItemHeight = 13;
			m_ComboChannel.LMSContextMenu = null;
			m_ComboChannel.Location = new System.Drawing.Point(16, 32);
			m_ComboChannel.MaxDropDownItem = 11;
			m_ComboChannel.Name = "m_ComboChannel";
			m_ComboChannel.ReadOnly = true;
			m_ComboChannel.SelectedIndex = -1;
			m_ComboChannel.SelectedItem = null;
			m_ComboChannel.Size = new System.Drawing.Size(136, 23);
			m_ComboChannel.TabIndex = 0;
			m_ComboChannel.SelectedIndexChanged += new System.EventHandler(this.OnChannelSelectedIndexChanged);

			m_LabelChannel.Font = new System.Drawing.Font("UniversCond", 8f);
			m_LabelChannel.LMSContextMenu = null;
			m_LabelChannel.Location = new System.Drawing.Point(176, 31);
			m_LabelChannel.Name = "m_LabelChannel";
			m_LabelChannel.Size = new System.Drawing.Size(128, 24);
			m_LabelChannel.TabIndex = 1;
			m_LabelChannel.Text = ResObj.Instance.GetString("ID_Module_AdjustColour_Channel2");
			m_LabelChannel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

			m_TrackbarBackground.AutoSize = false;
			m_TrackbarBackground.FillColor = System.Drawing.Color.Empty;
			m_TrackbarBackground.GradientFillColor_1 = System.Drawing.Color.Empty;
			m_TrackbarBackground.GradientFillColor_2 = System.Drawing.Color.Empty;
			m_TrackbarBackground.IsSizeable = false;
			m_TrackbarBackground.LMSContextMenu = null;
			m_TrackbarBackground.Location = new System.Drawing.Point(262, 31);
			m_TrackbarBackground.Maximum = (int)maxthreshold;
			m_TrackbarBackground.Minimum = 0;
			m_TrackbarBackground.Name = "m_TrackbarBackground";
			m_TrackbarBackground.Size = new System.Drawing.Size(250, 24);
			m_TrackbarBackground.TabIndex = 2;
			m_TrackbarBackground.TransparentBackround = true;
			m_TrackbarBackground.TickFrequency = (int)(maxthreshold / 5);

			m_TrackbarBackground.Scroll += new System.EventHandler(this.m_TrackbarBackground_Scroll);

			m_NumUpDownBackground.DecimalPlaces = 0;
			m_NumUpDownBackground.Hexadecimal = false;
			m_NumUpDownBackground.Increment = new System.Decimal(1);
			m_NumUpDownBackground.InterceptArrowKeys = false;
			m_NumUpDownBackground.LMSContextMenu = null;
			m_NumUpDownBackground.Location = new System.Drawing.Point(540, 32);
			m_NumUpDownBackground.Maximum = (int)maxthreshold;
			m_NumUpDownBackground.Minimum = new System.Decimal(0);
			m_NumUpDownBackground.Name = "m_NumUpDownBackground";
			m_NumUpDownBackground.ReadOnly = false;
			m_NumUpDownBackground.Size = new System.Drawing.Size(56, 23);
			m_NumUpDownBackground.TabIndex = 3;
			m_NumUpDownBackground.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			m_NumUpDownBackground.ThousandsSeparator = false;
			m_NumUpDownBackground.Value = new decimal(0);

			m_NumUpDownBackground.ValueChanged += new System.EventHandler(this.OnBackgroundValueChanged);

			m_LabelBackground.Font = new System.Drawing.Font("UniversCond", 8f);
			m_LabelBackground.LMSContextMenu = null;
			m_LabelBackground.Location = new System.Drawing.Point(612, 32);
			m_LabelBackground.Name = "m_LabelBackground";
			m_LabelBackground.Size = new System.Drawing.Size(120, 24);
			m_LabelBackground.TabIndex = 4;
			m_LabelBackground.Text = ResObj.Instance.GetString("ID_Module_BackgroundSub_Background");
			m_LabelBackground.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

			this.Controls.Add(m_LabelBackground);
			this.Controls.Add(m_NumUpDownBackground);
			this.Controls.Add(m_TrackbarBackground);
			this.Controls.Add(m_LabelChannel);
			this.Controls.Add(m_ComboChannel);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Unhooks each handler and disposes each observer, then nulls it so a repeated call skips
		/// that observer. Removing a newly built delegate works because delegates compare equal by
		/// target and method.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(m_Observer != null)
				{
					m_Observer.UpdateEvent -= new ObserverUpdateHandler(OnUpdateObserver);
					m_Observer.Dispose();
					m_Observer = null;
				}
				if(m_Observer2 != null)
				{
					m_Observer2.UpdateEvent -= new ObserverUpdateHandler(OnUpdateObserver);
					m_Observer2.Dispose();
					m_Observer2 = null;
				}
				if (m_ObserverActiveChannels != null)
				{
					m_ObserverActiveChannels.UpdateEvent -= new ObserverUpdateHandler(OnUpdateObserverActiveChannels);
					m_ObserverActiveChannels.Dispose();
					m_ObserverActiveChannels = null;
				}
			}
			base.Dispose( disposing );
		}

		#region Event Handling

		private void OnBackgroundValueChanged(object sender, System.EventArgs e)
		{
			m_NumUpDownBackground.Update();    // Wait to make sure value is on screen

			// Keeps the track bar in step when the value is typed. The check avoids reassigning
			// when the change came from the track bar itself.
			if (m_TrackbarBackground.Value != (int)m_NumUpDownBackground.Value)
				m_TrackbarBackground.Value = (int)m_NumUpDownBackground.Value;
			if (!m_bUpdating)
			{
				BackgroundSubFilter.ParameterSet backgroundSubFilterParams = m_EntryBackgroundSubFilterParams.Get();
				// A fresh array is filled with the current thresholds, and only the selected
				// channel's entry is then changed in it. The parameter set handed to Set therefore
				// carries its own array.
				BackgroundSubFilter.ChannelParams[] newChannelParamsArray = new BackgroundSubFilter.ChannelParams[backgroundSubFilterParams.ChannelParamsArray.Length];
				for (int i = 0; i < backgroundSubFilterParams.ChannelParamsArray.Length; i++)
				{
					newChannelParamsArray[i].threshold = backgroundSubFilterParams.ChannelParamsArray[i].threshold;
				}
				backgroundSubFilterParams.ChannelParamsArray = newChannelParamsArray;
				int selectedChannelNumber = m_ComboChannel.SelectedIndex;
				if (m_bSameAdjustBackgroundForAllChannels && (m_ComboChannel.SelectedIndex > 0))		//all channel is always channel 0 if all channel enabled
					selectedChannelNumber--;	// "All" is always index 0 if notall, so subtract 1 to get actual channel number
				int channelNum = m_ChannelNumbers[selectedChannelNumber];
				bool bNeedUpdates = false;
				if (m_ComboChannel.SelectedIndex > 0 || !m_bSameAdjustBackgroundForAllChannels)
					if (backgroundSubFilterParams.ChannelParamsArray[channelNum].threshold != (int)m_NumUpDownBackground.Value)
					{
						bNeedUpdates = true;
						backgroundSubFilterParams.ChannelParamsArray[channelNum].threshold = (int)m_NumUpDownBackground.Value;
					}
				// Set is called only when the threshold really differs. An echo of a value just
				// received from the entry, as OnUpdateObserver produces, does not write it again.
				if (bNeedUpdates)
					m_EntryBackgroundSubFilterParams.Set(backgroundSubFilterParams);
				SubjectManager.Update(m_Observer);
			}
		}

		/// <summary>
		/// Setting the numeric value here raises its ValueChanged, so track bar moves reach the
		/// parameter entry through OnBackgroundValueChanged.
		/// </summary>
		private void m_TrackbarBackground_Scroll(object sender, System.EventArgs e)
		{
			m_NumUpDownBackground.Value = m_TrackbarBackground.Value;                 // Scroll up/down moves this variable
		}

		private void OnChannelSelectedIndexChanged(object sender, System.EventArgs e)
		{
			int selectedChannelNumber = m_ComboChannel.SelectedIndex;
			if (m_bSameAdjustBackgroundForAllChannels && (m_ComboChannel.SelectedIndex > 0))		//all channel is always channel 0 if all channel enabled
				selectedChannelNumber--;	// "All" is always index 0 if notall, so subtract 1 to get actual channel number
			// The stored threshold of the newly chosen channel is shown. m_bUpdating keeps that
			// display from being treated as a user edit.
			int channelNum = m_ChannelNumbers[selectedChannelNumber];
			m_bUpdating = true;
			BackgroundSubFilter.ParameterSet backgroundSubFilterParams = m_EntryBackgroundSubFilterParams.Get();
			m_NumUpDownBackground.Value = backgroundSubFilterParams.ChannelParamsArray[channelNum].threshold;
			m_bUpdating = false;
		}

		/// <summary>
		/// Rebuilds the combo list from the image definition. An unnamed channel gets the
		/// translated placeholder plus its one-based number, for example channel index 2 shows as
		/// placeholder "_3". Position j maps to channel i one to one.
		/// </summary>
		private void FillChannelComboBox()
		{
			int i;
			string translatedPlaceHolder = ResObj.Instance.GetString("ID_Module_AdjustColour_Channel");

			m_ComboChannel.Items.Clear();
			int j = 0;
			for (i = 0; i < m_ImageDefn.NumChannels; i++)
			{
				if (m_ImageDefn.ChannelNames[i].Length > 0)
					m_ComboChannel.Items.Add(m_ImageDefn.ChannelNames[i]);
				else
				{
					int index = i + 1;
					m_ComboChannel.Items.Add(translatedPlaceHolder + "_" + index.ToString());
				}
				m_ChannelNumbers[j] = i;
				j++;
			}
			m_ComboChannel.SelectedIndex = 0;
		}

		protected virtual void OnUpdateObserver(object sender, EventArgs e)
		{
			// The image definition is handled first so that the combo list and m_ChannelNumbers
			// are current before the threshold of the selected channel is looked up below.
			if (m_Observer2.HasEntryChanged(m_EntryImageDefn))
			{
				m_ImageDefn = m_EntryImageDefn.Get();
				m_ColorFilterParams = m_EntryBackgroundSubFilterParams.Get();
				FillChannelComboBox();

				decimal maxValue;
				// Here the limit comes from the first channel's upper threshold, not from its bit
				// depth as in InitControl.
				maxValue = m_ImageDefn.ChannelUpperThreshold[0];

				m_NumUpDownBackground.Maximum = maxValue;
				m_TrackbarBackground.Maximum = (int)maxValue;
				m_TrackbarBackground.TickFrequency = (m_TrackbarBackground.Maximum / 5);
			}
			if (m_Observer.HasEntryChanged(m_EntryBackgroundSubFilterParams))
			{
				int selectedChannelIndex = m_ComboChannel.SelectedIndex;
				if (m_bSameAdjustBackgroundForAllChannels && ( selectedChannelIndex > 0))		//all channel is always channel 0 if all channel enabled
					selectedChannelIndex--;		// "All" is always index 0 if notall, so subtract 1 to get actual channel number
				int channelNum = m_ChannelNumbers[selectedChannelIndex];
				BackgroundSubFilter.ParameterSet filterParams = (BackgroundSubFilter.ParameterSet)m_EntryBackgroundSubFilterParams.Get();
				// Displays the stored value for the selected channel. Assigning it passes through
				// OnBackgroundValueChanged, where the equality check prevents a repeated Set.
				m_NumUpDownBackground.Value = filterParams.ChannelParamsArray[channelNum].threshold;
			}
		}

		private void OnUpdateObserverActiveChannels(object sender, EventArgs e)
		{
			try
			{
				m_ActiveChannelMask = m_EntryActiveChannels.Get();
				int activeChannelIndex = 0;
				int activeChannelCount = 0;
				if (m_ActiveChannelMask != 0)
				{
					// Only bits below NumChannels are examined. With mask 0b0100 one channel is
					// active and index 2 is selected. With 0b0110 two are active and the selection
					// stays as it is.
					for (int index = 0; index < m_ImageDefn.NumChannels; index++)
					{
						if ((m_ActiveChannelMask & (1 << index)) != 0)
						{
							activeChannelIndex = index;
							activeChannelCount++;
						}
					}
				}

				if (activeChannelCount == 1)
					m_ComboChannel.SelectedIndex = activeChannelIndex;

				// No else: If more than one channel is active then the current channel remains the active channel.
				//			If no channel is active then the current channel remains the active channels.
				//			this guarantees that there always is an active channel
			}
			catch (Exception exp)
			{
				throw exp;
			}
		}

		/// <summary>
		/// Only the value controls are switched; the channel combo box stays usable.
		/// </summary>
		public void ModuleEnabled(bool enabled)
		{
			m_TrackbarBackground.Enabled = enabled;
			m_NumUpDownBackground.Enabled = enabled;
		}

		#endregion
	}
}
