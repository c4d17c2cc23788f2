/*
 * Shows the camera exposure time in a collapsible panel, lets the user change it, and keeps the
 * panel caption in step with binning, image size and exposure. An observer watches camera and
 * channel state nodes. OnUpdateObserver then either reloads the exposure list
 * (InitExposureControls), resyncs the slider and text (UpdateExposureControls) or only refreshes
 * the caption (UpdateValues). User input flows the other way: the slider writes an exposure index,
 * the text box writes a time in seconds, and two toolbar toggles write the auto-exposure and
 * same-exposure flags. Each write is followed by a refresh of the controls.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;

using System.Diagnostics;


using VelmeTro.GUI;
using VelmeTro.SubControls;
using ResLibrary;
using SoftwarePatterns;
using HWServerConnection;

namespace LASLife.Modules
{
	/// <summary>
	/// Panel with two toggles (auto exposure, same exposure for all channels), a slider over the
	/// camera's list of exposure times, a text box for typing a time, and a unit label.
	/// </summary>
	public class ModuleImageExposureWF : LMSControlPanel
	{
		#region member vars

		private IObserver m_Observer = null;
		private LASLife.ConfigSubjectNode m_ConfigSubject = null;
		protected LMSToolBar m_ToolBar;
		protected LMSLabel m_LabelExposure;
		protected RALVONOTrackBar m_TrackBarExposure;
		protected RALVONOTextBox m_TextBoxExposure;
		protected LMSLabel m_LabelExposureTimeUnit;

		/// <summary>
		/// Exposure times from the camera's ExposureTimeList, read as floats in seconds. Slider
		/// positions and stored exposure indices are positions in this array. Only
		/// InitExposureControls reloads it.
		/// </summary>
		private System.Array m_ExposureTimeList;
		/// <summary>
		/// Multiplier from seconds to the shown unit: 1000 when the current time is below one
		/// second (ms), otherwise 1 (s). SetExposureText sets it, and the text-box handler divides
		/// by it to turn typed text back into seconds.
		/// </summary>
		int m_ExposureTimeUnitFactor;
		#endregion

		#region constructor

		public ModuleImageExposureWF()
		{
			// Shared configuration subject; UpdateValues publishes the caption strings to it.
			m_ConfigSubject = LASLife.ConfigSubjectNode.Instance;
			
			// Every change to a registered node reaches OnUpdateObserver through this observer's
			// UpdateEvent.
			m_Observer = SubjectManager.CreateObserver("ModuleImageExposureWF");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(this.OnUpdateObserver);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.Format.ImageSizeX);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.Format.ImageSizeY);

			m_Observer.Register(ServerStateNode_Root.Instance.Camera.Format.Resolution);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.Format.ResolutionList);

			m_Observer.Register(ServerStateNode_Root.Instance.Camera.Format.Binning);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.Format.BinningList);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.Format.IsColor);

			m_Observer.Register(ServerStateNode_Root.Instance.Camera.ExposureTimeList);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.IsAutoExposure);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.CanDoAutoExposure);


			m_Observer.Register(ServerStateNode_Root.Instance.Camera.Brightness);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.BrightnessMax);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.BrightnessMin);

			m_Observer.Register(ServerStateNode_Root.Instance.Camera.GainValueMax);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.GainValueMin);
			
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.CanDoEMGainValue);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.EMGainValueMax);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.EMGainValueMin);
			
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.ColorSatValue);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.ColorSatValueMax);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.ColorSatValueMin);

			m_Observer.Register(ServerStateNode_Root.Instance.Camera.Gamma);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.GammaMax);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.GammaMin);

			m_Observer.Register(ServerStateNode_Root.Instance.Camera.BlackValue);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.BlackValueMax);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.BlackValueMin);

			m_Observer.Register(ServerStateNode_Root.Instance.Camera.WhiteValue);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.WhiteValueMax);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.WhiteValueMin);


			m_Observer.Register(ServerStateNode_Root.Instance.Camera.ChannelList.IsSameExposureTimeForAllChannelsActive);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.ChannelList.SameExposureTime);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.ChannelList.SameExposureTimeIndex);

			m_Observer.Register(ServerStateNode_Root.Instance.Camera.ChannelList.CanDoIntensity);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.ChannelList.IntensityMin);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.ChannelList.IntensityMax);

			m_Observer.Register(ServerStateNode_Root.Instance.Camera.ChannelList.CanDoFluoMode);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.ChannelList.CanDoFluoModeExtended);
			
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.Format.Resolution);

			m_Observer.Register(ServerStateNode_Root.Instance.Camera.ChannelList.ZoomMin);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.ChannelList.ZoomMax);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.ChannelList.CanDoZoom);
			
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex);
			// Per-channel nodes are registered only for the channels in the list at construction
			// time.
			foreach (ServerStateNode_CameraChannel channelNode in ServerStateNode_Root.Instance.Camera.ChannelList)
			{
				m_Observer.Register(channelNode.ExposureTimeIndex);
				m_Observer.Register(channelNode.Intensity);
				m_Observer.Register(channelNode.IntensityMode);
				m_Observer.Register(channelNode.UserDefName);
				m_Observer.Register(channelNode.GainValue);
				m_Observer.Register(channelNode.EMGainValue);
				m_Observer.Register(channelNode.MicMotorZoom);
			}

			// The observer must exist before CreateControls, because UpdateValues, which
			// CreateControls calls, uses m_Observer.Update().
			InitControl();
			CreateControls();

		}
		#endregion

		#region overridden member functions

		protected override void Dispose(bool disposing)
		{
			// Disposing the observer before the base control stops further update events for this
			// panel.
			if (m_Observer != null)
			{
				m_Observer.Dispose();
			}

			base.Dispose (disposing);
		}	

		#endregion

		#region memberfunctions

		#region event handler

		/// <summary>
		/// Handles one observer notification. The checks run in a fixed order, and
		/// UpdateExposureControls can run more than once per notification.
		/// </summary>
		private void OnUpdateObserver(object sender, EventArgs e)
		{
			// A change to the same-exposure flag, the shared time or the shared index changes
			// which index the slider should show.
			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Camera.ChannelList
					.IsSameExposureTimeForAllChannelsActive)
					|| m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Camera.ChannelList
					.SameExposureTime)
					|| m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Camera.ChannelList
					.SameExposureTimeIndex))
			{
				UpdateExposureControls();
			}

			// A new list can change the slider range. The full init rereads the array before any
			// text is formatted from it.
			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Camera.ExposureTimeList))
			{
				InitExposureControls();
			}
			// Runs on every notification, so the caption follows image size and binning changes
			// even though no branch checks those nodes.
			UpdateValues();

			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex))
			{
				UpdateExposureControls();
			}
			// Each channel whose own exposure index changed triggers another resync of the slider
			// and text.
			foreach (ServerStateNode_CameraChannel channelNode in ServerStateNode_Root.Instance.Camera.ChannelList)
			{
				if (m_Observer.HasEntryChanged(channelNode.ExposureTimeIndex))
				{
					UpdateExposureControls();
				}
			}
		}

		/// <summary>
		/// Index 0 is the auto-exposure button and index 1 is the same-exposure button, as set in
		/// CreateToolBarButtons. Turning either one on switches the other off, so this handler
		/// never leaves both modes on.
		/// </summary>
		private void m_ToolBar_ButtonClick(object sender, EventArgs e)
		{
			LMSToolBar.ToolBarBtnClickEventArgs ea = (LMSToolBar.ToolBarBtnClickEventArgs)e;
			int newClickIndex = ea.Button.Index;

			if (newClickIndex == 0)
			{
				if (ea.Button.CheckState)
				{
					ServerStateNode_Root.Instance.Camera.ChannelList.IsSameExposureTimeForAllChannelsActive.Set(false);
				}
				ServerStateNode_Root.Instance.Camera.IsAutoExposure.Set(ea.Button.CheckState);
				m_Observer.Update();
				UpdateAutoExposureControls();
				UpdateExposureControls();
			}
			if (newClickIndex == 1)
			{
				ServerStateNode_Root.Instance.Camera.ChannelList.IsSameExposureTimeForAllChannelsActive.Set(ea.Button.CheckState);
				if (ea.Button.CheckState)
				{
					ServerStateNode_Root.Instance.Camera.IsAutoExposure.Set(false);
				}
				m_Observer.Update();
				UpdateAutoExposureControls();
				UpdateExposureControls();
			}
		}

		/// <summary>
		/// Formats the list entry at aValue into the text box and picks the unit. Example: 0.25 s
		/// is below 1, so the factor is 1000 and the unit is "ms"; 250 is not below 10, so 0
		/// decimals give "250". Example: 2.5 s gives factor 1, unit "s", one decimal, "2.5".
		/// </summary>
		private void SetExposureText(uint aValue)
		{
			// An index past the end of the list leaves both the text and the unit factor
			// unchanged.
			if (m_ExposureTimeList.GetLength(0) > aValue && aValue >= 0)
			{
				float fExposure = (float)m_ExposureTimeList.GetValue(aValue);

				int numberOfDecimals = 0;
				if (fExposure < 1)
				{
					m_ExposureTimeUnitFactor = 1000;
					m_LabelExposureTimeUnit.Text = "ms";
				}
				else
				{
					m_ExposureTimeUnitFactor = 1;
					m_LabelExposureTimeUnit.Text = "s";
				}
				// One decimal is kept only for shown values below 10. For example, 0.0052 s shows
				// as 5.2 ms, while 0.012 s shows as 12 ms.
				if (fExposure * m_ExposureTimeUnitFactor < 10)
				{
					numberOfDecimals = 1;
				}
				else
				{
					numberOfDecimals = 0;
				}

				double val = Convert.ToDouble((float)m_ExposureTimeList.GetValue(aValue) * m_ExposureTimeUnitFactor);

				val = Math.Round(val, numberOfDecimals);


				m_TextBoxExposure.Text = Convert.ToString(val);
			
			}
		}
		/// <summary>
		/// The slider position is an index into m_ExposureTimeList, not a time, so the handler
		/// writes an index node rather than a time node.
		/// </summary>
		private void m_TrackBarExposure_ValueChanged(object sender, EventArgs e)
		{
			try
			{
				int newExposureTimeIndex = m_TrackBarExposure.Value;
				bool isSameExposureTimeForAllChannels = ServerStateNode_Root.Instance.Camera.ChannelList.IsSameExposureTimeForAllChannelsActive.Value;
				// The node value is cast through uint to int. The result is passed to
				// GetChannelFromIndex, which returns null for negative indices.
				int nActiveChannel = (int)(uint)ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Get();
				ServerStateNode_CameraChannel activeChannelNode = GetChannelFromIndex(nActiveChannel);

				if (activeChannelNode != null)
				{
					// While same exposure is on and the active channel index is not 3000, the
					// shared index is written instead of the channel's own.
					if (isSameExposureTimeForAllChannels && nActiveChannel != 3000)
					{
						ServerStateNode_Root.Instance.Camera.ChannelList.SameExposureTimeIndex.Set((uint)newExposureTimeIndex);
					}
					else
					{
						activeChannelNode.ExposureTimeIndex.Set((uint)newExposureTimeIndex);
					}
					m_Observer.Update();

					// The text is rebuilt from the new index before UpdateValues runs, because the
					// caption is built from the text box.
					SetExposureText((uint)newExposureTimeIndex);
					m_TextBoxExposure.Update();
					UpdateValues();
				}
			}
			catch (Exception exp)
			{
				DebugSystem.Trace(exp.ToString());
				System.Console.WriteLine("Exception :" + exp.Message);
				RALVONOMessageBox.Show("Sorry, this is not a valid number.");
			}
		}

		/// <summary>
		/// Turns typed text back into seconds using the unit last chosen by SetExposureText.
		/// Example: "250" with factor 1000 becomes 0.25 s. Text that cannot be parsed throws into
		/// the catch, which shows a validation message.
		/// </summary>
		private void m_TextBoxExposure_TextSubmitted(object sender, EventArgs e)
		{
			try
			{
				float val = (float)Convert.ToDouble(m_TextBoxExposure.Text);
				val /= m_ExposureTimeUnitFactor;

				float fMinExposureTime = (float)ServerStateNode_Root.Instance.Camera.ExposureTimeMin.Get();
				float fMaxExposureTime = (float)ServerStateNode_Root.Instance.Camera.ExposureTimeMax.Get();

				// Clamps to the camera's limits, so a value above the maximum is stored as the
				// maximum and one below the minimum as the minimum.
				val = Math.Min(fMaxExposureTime, val);
				val = Math.Max(fMinExposureTime, val); ;

				bool isSameExposureTimeForAllChannels = ServerStateNode_Root.Instance.Camera.ChannelList.IsSameExposureTimeForAllChannelsActive.Value;
				int nActiveChannel = (int)(uint)ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Get();
				ServerStateNode_CameraChannel activeChannelNode = GetChannelFromIndex(nActiveChannel);

				if (activeChannelNode != null)
				{
					// Uses the same rule as the slider: the shared time is written only when same
					// exposure is on and the active channel is not 3000.
					if (isSameExposureTimeForAllChannels && nActiveChannel != 3000)
					{
						ServerStateNode_Root.Instance.Camera.ChannelList.SameExposureTime.Set(val);
					}
					else
					{
						activeChannelNode.ExposureTime.Set(val);
					}
					m_Observer.Update();

					// The text box is then rewritten from the list entry at the stored index, not
					// from the typed value.
					UpdateExposureControls();
					UpdateValues();
				}
			}
			catch (Exception exp)
			{
				DebugSystem.Trace(exp.ToString());
				System.Console.WriteLine("Exception :" + exp.Message);
				m_TextBoxExposure.ShowValidationMessage("Sorry, this is not a valid number.");
			}
		}

		#endregion event handler

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			Graphics gr = e.Graphics;
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);

            // Layout is skipped while the panel animates. ModuleImageWF_ExpandFinished lays the
            // controls out once expansion ends.
            if (!m_bDoAnimation)
            {
                ResizeControls();
            }
		}

		// member functions
		protected void InitControl()
		{
			this.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleImageWF_Caption");

			// set name to make it indetifiable in the gui manager.
			Name = "ModuleImageExposureWF";

			// Lays out again after expansion, because resizes during the animation were skipped.
			ExpandFinished += new EventHandler(ModuleImageWF_ExpandFinished);
		}
	
		void ModuleImageWF_ExpandFinished(object sender, EventArgs e)
		{
			ResizeControls();
		}

		/// <summary>
		/// Order matters: the controls must exist before InitExposureControls fills them, and the
		/// text box must hold a time before UpdateValues builds the caption from it.
		/// </summary>
		protected void CreateControls()
		{
			CreateToolBarButtons();
			CreateExposureControls();
			InitExposureControls();
			ResizeControls();
			UpdateValues();
			UpdateAutoExposureControls();
		}

		protected void CreateToolBarButtons()
		{
			ToolTip toolTip = new ToolTip() ;
			
			VelmeTro.SubControls.ToolBarBtn autoExposureButton = new VelmeTro.SubControls.ToolBarBtn();
			VelmeTro.SubControls.ToolBarBtn sameExposureButton = new VelmeTro.SubControls.ToolBarBtn();
			m_ToolBar = new VelmeTro.GUI.LMSToolBar();

			m_ToolBar.Name = "ralvonoToolBar";
			m_ToolBar.ButtonSize = VelmeTro.SubControls.ToolBarBtnSize.Small;
			// Each button is added both to the Buttons collection, which GetButton and the click
			// handler search, and to Controls.
			m_ToolBar.Buttons.AddRange(new VelmeTro.SubControls.ToolBarBtn[] { autoExposureButton, sameExposureButton });
			m_ToolBar.Controls.AddRange(new VelmeTro.SubControls.ToolBarBtn[] { autoExposureButton, sameExposureButton });
			m_ToolBar.Font = VelmeTro.General.FontHelper.GetUnivers57Font(8,FontStyle.Bold);
			m_ToolBar.Location = new Point(150, 25);
			m_ToolBar.Size = new Size(100, 22);
			m_ToolBar.Columns = 5;
			m_ToolBar.Rows = 1;
			m_ToolBar.ButtonClick += new EventHandler(m_ToolBar_ButtonClick);

			autoExposureButton.Style = VelmeTro.SubControls.ToolBarBtnStyle.DropDownButton;
			autoExposureButton.Text = "";
			// The click handler tells the buttons apart by Index, and GetButton finds them by the
			// Tag string. Both must stay in step with the handlers.
			autoExposureButton.Index = 0;
			autoExposureButton.Image = ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_AUTOEXPOSE_15x15");
			autoExposureButton.DisabledImage = ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_AUTOEXPOSE_15x15_DISABLED");
			autoExposureButton.CheckState = false;
			autoExposureButton.Enabled = true;
			// The auto-exposure button goes first in the Buttons list, which
			// UpdateAutoExposureControls relies on when it uses Buttons[0].
			autoExposureButton.Tag = "AutoExposure";
			toolTip.SetToolTip(autoExposureButton, ResLibrary.ResObj.Instance.GetString("ID_ToolTip_AutoExposure"));
			sameExposureButton.Style = VelmeTro.SubControls.ToolBarBtnStyle.DropDownButton;
			sameExposureButton.Text = "";
			sameExposureButton.Image = ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_SameExposure_15x15");
			sameExposureButton.DisabledImage = ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_SameExposure_15x15_disabled");
			sameExposureButton.Index = 1;
			sameExposureButton.CheckState = false;
			sameExposureButton.Enabled = true;
			sameExposureButton.Tag = "SameExposure";
			toolTip.SetToolTip(sameExposureButton, ResLibrary.ResObj.Instance.GetString("ID_ToolTip_SameExposure"));
			Controls.Add(m_ToolBar);

		}
	

		protected void CreateExposureControls()
		{

			m_LabelExposure = new VelmeTro.GUI.LMSLabel();
			m_LabelExposure.Name = "m_LabelExposure";
			m_LabelExposure.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			m_LabelExposure.TextAlign = ContentAlignment.MiddleLeft;
			m_LabelExposure.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleImageWF_Exposure");

			m_TrackBarExposure = new VelmeTro.GUI.RALVONOTrackBar();
			m_TrackBarExposure.Name = "m_TrackBarExposure";
			m_TrackBarExposure.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			m_TrackBarExposure.ValueChanged += new EventHandler(m_TrackBarExposure_ValueChanged);

			m_TextBoxExposure = new VelmeTro.GUI.RALVONOTextBox();
			m_TextBoxExposure.Name = "m_TextBoxExposure";
			m_TextBoxExposure.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			m_TextBoxExposure.TextAlign = HorizontalAlignment.Right;
			m_TextBoxExposure.AutoSubmit = false;
			// With AutoSubmit off, typed text reaches the camera only through the TextSubmitted
			// handler.
			m_TextBoxExposure.TextSubmitted += new EventHandler(m_TextBoxExposure_TextSubmitted);

			m_LabelExposureTimeUnit = new VelmeTro.GUI.LMSLabel();
			m_LabelExposureTimeUnit.Name = "m_LabelExposureTimeUnit";
			m_LabelExposureTimeUnit.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			m_LabelExposureTimeUnit.TextAlign = ContentAlignment.MiddleLeft;
			m_LabelExposureTimeUnit.Text = "s";

			Controls.Add(m_LabelExposure);
			Controls.Add(m_TrackBarExposure);
			Controls.Add(m_TextBoxExposure);
			Controls.Add(m_LabelExposureTimeUnit);
		}

		/// <summary>
		/// Rereads the exposure list and sets the slider range, tick spacing, position, text,
		/// button states and visibility from the camera. Any exception is traced and shown as a
		/// message box instead of propagating.
		/// </summary>
		protected void InitExposureControls()
		{
			try
			{
				bool isSameExposureTimeForAllChannels = ServerStateNode_Root.Instance.Camera.ChannelList.IsSameExposureTimeForAllChannelsActive.Value;
				m_ExposureTimeList = (System.Array)ServerStateNode_Root.Instance.Camera.ExposureTimeList.Get();
				int nActiveChannel = (int)(uint)ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Get();
				ServerStateNode_CameraChannel activeChannelNode = GetChannelFromIndex(nActiveChannel);

				if (activeChannelNode != null)
				{
					uint channelExposureTimeIndex = (uint)activeChannelNode.ExposureTimeIndex.Get();

					ToolBarBtn buttonSameExposureTimes = GetButton("SameExposure");

					if (buttonSameExposureTimes != null)
					{
						// When the active channel index is 3000, the same-exposure toggle is
						// disabled and cleared. Otherwise it mirrors the camera flag.
						if (nActiveChannel != 3000)
						{
							buttonSameExposureTimes.Enabled = true;
							buttonSameExposureTimes.CheckState = isSameExposureTimeForAllChannels;
						}
						else
						{
							buttonSameExposureTimes.Enabled = false;
							buttonSameExposureTimes.CheckState = false;
						}
					}

					// In same-exposure mode, the shared index replaces the channel's own index as
					// the slider position.
					if (isSameExposureTimeForAllChannels && nActiveChannel != 3000)
					{
						channelExposureTimeIndex = (uint)ServerStateNode_Root.Instance.Camera.ChannelList.SameExposureTimeIndex.Get();
					}
					

					bool isAutoExposure = ServerStateNode_Root.Instance.Camera.IsAutoExposure.Value;

					ToolBarBtn buttonAutoExp = GetButton("AutoExposure");
					if (buttonAutoExp != null)
					{
						buttonAutoExp.CheckState = isAutoExposure;
					}

					// Aims for about ten ticks, rounding to the nearest whole step. For example,
					// 37 entries give a maximum of 36; 36 / 10 = 3 with remainder 6, so the
					// frequency is 4. An empty list gives a maximum of -1, so the else branch
					// gives 0.
					int minTrackbarValue = 0;
					int maxTrackbarValue = (int)m_ExposureTimeList.Length - 1;

					m_TrackBarExposure.Minimum = 0;

					m_TrackBarExposure.Maximum = maxTrackbarValue;

					int tickFreq = 1;
					if (maxTrackbarValue >= minTrackbarValue)
					{
						tickFreq = (maxTrackbarValue - minTrackbarValue) / 10;
						long remainder = (maxTrackbarValue - minTrackbarValue) % 10;
						if (remainder >= 5) tickFreq++;
					}
					else
					{
						tickFreq = (minTrackbarValue - maxTrackbarValue) / 10;
						long remainder = (minTrackbarValue - maxTrackbarValue) % 10;
						if (remainder >= 5) tickFreq++;
					}

					m_TrackBarExposure.TickFrequency = tickFreq;
					m_TrackBarExposure.ValueWithoutEvent = (int)channelExposureTimeIndex;



					SetExposureText(channelExposureTimeIndex);

					// In auto exposure, the manual exposure controls are hidden; otherwise they
					// are shown.
					m_LabelExposure.Visible=m_TrackBarExposure.Visible=m_TextBoxExposure.Visible=m_LabelExposureTimeUnit.Visible = !isAutoExposure;
				}
			}
			catch (Exception exp)
			{
				DebugSystem.Trace(exp.ToString());
				System.Console.WriteLine("Exception :" + exp.Message);
				VelmeTro.GUI.RALVONOMessageBox.Show("Can't initialize exposure time.");
			}
		}

		/// <summary>
		/// Resyncs the toggle, slider position, text and caption from the current nodes without
		/// rereading the exposure list, so it assumes m_ExposureTimeList is still current.
		/// </summary>
		protected void UpdateExposureControls()
		{
			bool isSameExposureTimeForAllChannels =
					ServerStateNode_Root.Instance.Camera.ChannelList.IsSameExposureTimeForAllChannelsActive.Value;

			int nActiveChannel = (int)(uint)ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Get();
			ServerStateNode_CameraChannel activeChannelNode = GetChannelFromIndex(nActiveChannel);

			if (activeChannelNode != null)
			{
				uint channelExposureTimeIndex = (uint)activeChannelNode.ExposureTimeIndex.Get();

				ToolBarBtn buttonSameExposureTimes = GetButton("SameExposure");


				if (buttonSameExposureTimes != null)
				{
					if (nActiveChannel != 3000)
					{
						buttonSameExposureTimes.Enabled = true;
						buttonSameExposureTimes.CheckState = isSameExposureTimeForAllChannels;
					}
					else
					{
						buttonSameExposureTimes.Enabled = false;
						buttonSameExposureTimes.CheckState = false;
					}
				}

				if (isSameExposureTimeForAllChannels && nActiveChannel != 3000)
				{
					channelExposureTimeIndex = (uint)ServerStateNode_Root.Instance.Camera.ChannelList.SameExposureTimeIndex.Get();
				}


				m_TrackBarExposure.ValueWithoutEvent = (int)channelExposureTimeIndex;
				SetExposureText(channelExposureTimeIndex);
				UpdateValues();
			}
		}

		/// <summary>
		/// Mirrors the auto-exposure flag into its button and the control visibility. The button is
		/// enabled only when the camera reports that it can do auto exposure.
		/// </summary>
		protected void UpdateAutoExposureControls()
		{
			bool isAutoExposure = (bool)ServerStateNode_Root.Instance.Camera.IsAutoExposure.Get();

			ToolBarBtn buttonAutoExp = GetButton("AutoExposure");

			if (buttonAutoExp != null)
			{
				buttonAutoExp.CheckState = isAutoExposure;
			}
			bool canDoAutoExposure = (bool)ServerStateNode_Root.Instance.Camera.CanDoAutoExposure.Get();

			m_ToolBar.Buttons[0].Enabled = canDoAutoExposure;

			m_LabelExposure.Visible=m_TrackBarExposure.Visible=m_TextBoxExposure.Visible=m_LabelExposureTimeUnit.Visible = !isAutoExposure;

		}

		/// <summary>
		/// Builds the caption from camera format and the shown exposure text. Example: binning 2,
		/// size 1392 and 1040, text "5.2" and unit "ms" give "&lt;caption&gt;     2 * 2 | 1392 *
		/// 1040 px | 5.2 ms".
		/// </summary>
		protected void UpdateValues()
		{
			uint nSizeX = (uint)ServerStateNode_Root.Instance.Camera.Format.ImageSizeX.Get();
			uint nSizeY = (uint)ServerStateNode_Root.Instance.Camera.Format.ImageSizeY.Get();

			string imageSizeString = nSizeX.ToString() + " * " + nSizeY.ToString() + " px";

			string binningString = " ";
			int binning = (int)ServerStateNode_Root.Instance.Camera.Format.Binning.Get();
			binningString = binning.ToString() + " * " + binning.ToString();

			string exposureTimeString = m_TextBoxExposure.Text + " " + m_LabelExposureTimeUnit.Text;

			string title = ResLibrary.ResObj.Instance.GetString("ID_ModuleImageWF_Caption");
			title += "     " + binningString;
			title += " | " + imageSizeString;
			title += " | " + exposureTimeString;
			// Text is assigned only when it differs, so repeated notifications do not rewrite an
			// unchanged caption.
			if (base.Text.CompareTo(title) != 0)
			{
				base.Text = title;
			}

			// The three parts are also published to the configuration subject, so anything
			// watching those nodes sees the same strings as the caption.
			m_ConfigSubject.BinningString.Set(binningString);
			m_ConfigSubject.ImageSizeString.Set(imageSizeString);
			m_ConfigSubject.ExposureTimeString.Set(exposureTimeString);

			m_Observer.Update();
		}

		/// <summary>
		/// Places the toolbar 20 px from the right edge and lays out label, slider, text box and
		/// unit in one row. Each control starts at the right edge of the one before: 8, 68, 228 and
		/// 273. The slider bottom 66 + 32 = 98 plus 5 gives a panel height of 103.
		/// </summary>
		protected void ResizeControls()
		{
			bool bIsOneMonitorSolution = (bool)GUISubject.GUISubjectNode.Instance.IsOneMonitorSolution.Get();

			m_ToolBar.Size = new System.Drawing.Size(100, 22);
			m_ToolBar.Location = new System.Drawing.Point(Right-(int)m_ToolBar.Size.Width - 20, 25);

			m_LabelExposure.Location = new System.Drawing.Point(8,66);
			m_LabelExposure.Size = new System.Drawing.Size(60,23);

			m_TrackBarExposure.Location = new Point(m_LabelExposure.Right,66);
			m_TrackBarExposure.Size = new System.Drawing.Size(160,32);

			m_TextBoxExposure.Location = new Point(m_TrackBarExposure.Right,67);
			m_TextBoxExposure.Size = new System.Drawing.Size(45,23);

			m_LabelExposureTimeUnit.Location = new Point(m_TextBoxExposure.Right,67);
			m_LabelExposureTimeUnit.Size = new System.Drawing.Size(20,23);

			int nNewHeight = m_TrackBarExposure.Bottom + 5;

			// Height is changed only while the panel is expanded. The size-changed event is sent
			// only when the height really changes.
			if (Height != nNewHeight && PanelState == VelmeTro.GUI.ControlPanelState.Expanded)
			{
				
				Height = nNewHeight;
				SendSizeChangedEvent();
			}

		}

        // Returns the button which has a tag ID == sID, else NULL
        private ToolBarBtn GetButton(string sID)
        {
            // Every button is scanned, so if two share a tag the last one wins. No match returns
            // null, which the callers check.
            ToolBarBtn pButton = null;
            foreach (ToolBarBtn button in m_ToolBar.Buttons)
            {
                if (button.Tag != null)
                {
                    string buttonName = (string)button.Tag;
                    if (buttonName == sID)
                    {
                        pButton = button;
                    }
                }
            }
            return pButton;
        }

		// liefert den ausgewählten Kanal oder den WF-Kanal wenn
		// autofocus im HighSpeed Mode ist.

		private ServerStateNode_CameraChannel GetChannelFromIndex(int nActiveIndex)
		{
			// Resolves the active channel node. An index inside the list returns that channel, and
			// a negative index returns null.
			bool bAutofocusIsActive = (bool)ServerStateNode_Root.Instance.Camera.AutoFocusHSChannel.IsActive.Get();

			ServerStateNode_CameraChannel pRetVal = null;
			if (nActiveIndex < ServerStateNode_Root.Instance.Camera.ChannelList.Count)
			{
				if (nActiveIndex >= 0)
				{
					pRetVal = (ServerStateNode_CameraChannel)ServerStateNode_Root.Instance.Camera.ChannelList[nActiveIndex];
				}
			}
			else
			{
				// An index at or past the list's end maps to the autofocus WF channel only while
				// that autofocus is active; otherwise the result is null and callers skip their
				// updates.
				if (bAutofocusIsActive)
				{
					pRetVal = ServerStateNode_Root.Instance.Camera.AutoFocusHSChannel.WFChannel;
				}
			}

			return pRetVal;
		}
		#endregion
	}
}
