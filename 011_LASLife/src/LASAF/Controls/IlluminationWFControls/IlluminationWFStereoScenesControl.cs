/*
 * Lets the user pick a stereo transillumination contrast scene from three toolbar buttons and
 * fine-tune aperture and balance with sliders and text boxes. UpdateChannelData copies a server
 * camera channel node into the widgets. The event handlers write user changes back into that same
 * node and then call the observer's Update. Each slider runs from 0 to (max - min), so values are
 * shifted by the range minimum, which the constructor reads once from the microscope's fine-tuning
 * control list. The scene's list of available fine-tuning controls decides which panels and
 * whether the Auto button are shown, and no handler writes anything until a channel has been set.
 */
#region Using directives

using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using System.Xml.XPath;
using HWServerConnection;
using VelmeTro.GUI;
using VelmeTro.SubControls;
using LASLife.Viewer;
using BRABETIX;

#endregion

namespace LASAF.Controls.IlluminationWFControls
{
	/// <summary>
	/// This class contains the GUI and I/O handling
	/// for wf transillumination scenes.
	/// There is an index, which is used in main control.
	/// </summary>
	public class IlluminationWFStereoScenesControl : UserControl, IlluminationWFControlInterface
	{
		#region Member Variables

		private System.ComponentModel.IContainer components;
		private LMSLabel lmsLabelScenes;
		private LMSToolBar lmsToolBar1;
		private ToolBarBtn toolBarBtn1;
		private ToolBarBtn toolBarBtn2;
		private ToolBarBtn toolBarBtn3;
		private LMSLabel lmsLabelMiddleAperture;
		private LMSLabel lmsLabelMaxAperture;
		private LMSLabel lmsLabelMinAperture;
		private RALVONOTextBox lmsTextBoxAperture;
		private RALVONOTrackBar lmsTrackBarAperture;
		private LMSLabel lmsLabelAperture;
		private LMSLabel lmsLabelMiddleBalance;
		private LMSLabel lmsLabelMaxBalance;
		private LMSLabel lmsLabelMinBalance;
		private RALVONOTextBox lmsTextBoxBalance;
		private RALVONOTrackBar lmsTrackBarBalance;
		private LMSLabel lmsLabelBalance;
		private RALVONOPushButton lmsPushButtonAuto;
		private Panel panelAperture;
		private Panel panelBalance;

		/// <summary>
		/// Character code let through the key filters along with digits, so the user can still
		/// delete text.
		/// </summary>
		protected const int BACKSPACE = 8;
		/// <summary>
		/// When true, OnPaint draws a one-pixel divider along the bottom edge.
		/// </summary>
		protected bool m_bEnableDividerDrawing = false;

		#endregion

		#region Member Variables

		/// <summary>
		/// Channel node last passed to UpdateChannelData; it stays null until then, and every
		/// writing path checks it first.
		/// </summary>
		private ServerStateNode_CameraChannel m_channel = null;
		/// <summary>
		/// Created in the constructor; its Update is called after each value written into the
		/// channel.
		/// </summary>
		private SoftwarePatterns.IObserver m_Observer = null;
		private LMSLabel lmsLabelPercent1;
		private LMSLabel lmsLabel1;
		protected int m_nIndex = -1;
		/// <summary>
		/// Contrast mode shown by the last UpdateChannelData call; the initial -1 makes the first
		/// call rebuild panel visibility.
		/// </summary>
		private int m_nLastScene = -1;
		// default aperture and balance ranges
		private int m_nApertureRangeMin;
		/// <summary>
		/// Filled by UpdateFineTuningRanges and subtracted to get slider positions, e.g. min -50,
		/// max 50 gives a slider of 0..100 with value 0 at position 50.
		/// </summary>
		private int m_nApertureRangeMax;
		private int m_nBalanceRangeMin;
		private int m_nBalanceRangeMax;

		#endregion

		#region Constructors

		/// <summary>
		/// InitializeComponent must run before UpdateFineTuningRanges, because that method writes
		/// into the labels and trackbars it creates; the ranges are read only here and are not
		/// refreshed afterwards.
		/// </summary>
		public IlluminationWFStereoScenesControl()
		{
			InitializeComponent();

			m_Observer = SoftwarePatterns.SubjectManager.CreateObserver("IlluminationWFStereoScenesControl");
			UpdateFineTuningRanges();
		}

		#endregion


		#region Member Functions

		#region Dispose

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion


		#region Public Functions

		/// <summary>
		/// Only stores the flag and does not invalidate, so the change appears on the next repaint.
		/// </summary>
		public void EnabledDividerDrawing( bool bEnable )
		{
			m_bEnableDividerDrawing = bEnable;
		}

		#endregion

		#region IlluminationWFControlInterface functions
		/// <summary>
		/// get the index of the wf control.
		/// used in context with illumination control
		/// </summary>
		public int GetIndex() { return m_nIndex; }
		/// <summary>
		/// set the intern transillumination index
		/// </summary>
		public void SetIndex(int nIndex) { m_nIndex = nIndex;}

		#endregion

		/// <summary>
		/// Keeps the same channel for later writes. The button whose Tag matches the contrast mode
		/// is checked and all others are cleared; the Tags are 1, 2 and 3, so any other mode leaves
		/// none checked. Sliders are set through ValueWithoutEvent so that their Scroll handlers do
		/// not write the value straight back.
		/// </summary>
		public void UpdateChannelData(ServerStateNode_CameraChannel channel)
		{
			m_channel = channel;

			int nIndex = m_channel.StereoTLContrastMode.Value;
			foreach (ToolBarBtn adr in this.lmsToolBar1.Buttons) 
			{
				if ((int)adr.Tag == nIndex)
				{
					adr.CheckState = true;
				}
				else
				{
					adr.CheckState = false;
				}
			}
			lmsPushButtonAuto.Checked = channel.StereoTLZoomApertureControlMode.Value;
			// The scene list is only searched again when the mode differs from the last call.
			if (m_nLastScene < 0 || m_nLastScene != nIndex)
			{
				UpdateFineTuningControlsVisibleState((EStereoTLContrastMode)nIndex);
			}

			int nTemp;

			nTemp = channel.StereoTLBaseAperture.Value;
			// Example: aperture 30 with range minimum 10 puts the slider at 20 and the text box at
			// "30".
			this.lmsTrackBarAperture.ValueWithoutEvent = nTemp - m_nApertureRangeMin;
			this.lmsTextBoxAperture.Text = nTemp.ToString();

			nTemp = channel.StereoTLBaseBalance.Value;
			this.lmsTrackBarBalance.ValueWithoutEvent = nTemp - m_nBalanceRangeMin;
			this.lmsTextBoxBalance.Text = nTemp.ToString();

			m_nLastScene = nIndex;

			// Runs last so the labels reflect the auto mode of the channel just stored.
			this.UpdateFineTuningControlsLabelText();
		}

		#region Paint

		protected override void OnPaint( PaintEventArgs e )
		{
			base.OnPaint (e);
			if (m_bEnableDividerDrawing)
			{
				Graphics g = e.Graphics;
				// A rectangle 1 pixel high on the bottom row, spanning the full width.
				g.DrawRectangle(Pens.DarkGray,0,this.Height-1,this.Width,1);
			}
		}

		#endregion

		#region Private helper functions

		/// <summary>
		/// Called before the clicked button is checked, so only one button appears selected.
		/// </summary>
		private void ClearToolbarSelection()
		{
			foreach (ToolBarBtn adr in this.lmsToolBar1.Buttons) 
			{
				adr.CheckState = false;
			}
		}

		/// <summary>
		/// Hides everything first, then shows only the controls listed for the first scene whose
		/// SceneType equals the mode; if no scene matches, every fine-tuning control stays hidden.
		/// AutoLocked shows the Auto button but disabled.
		/// </summary>
		private void UpdateFineTuningControlsVisibleState(EStereoTLContrastMode eStereoTLContrastMode)
		{
			this.panelAperture.Visible = false;
			this.panelBalance.Visible = false;
			this.lmsPushButtonAuto.Visible = false;
			this.lmsPushButtonAuto.Enabled = false;

			foreach (CServerStateNode_StereoTLBaseScene node in ServerStateNode_Root.Instance.Microscope.StereoTLBase.SceneList)
			{
				if (node.SceneType.Value == (int)eStereoTLContrastMode)
				{
					// show only valid control sliders
					Array availableFineTuningControlList = node.AvailableFineTuningControlList.Value;
					for (int i = 0 ; i < availableFineTuningControlList.GetLength(0) ; i++)
					{
						EStereoTLFinetuningControl finetuningControl = (EStereoTLFinetuningControl)availableFineTuningControlList.GetValue(i);
						switch(finetuningControl)
						{
							case EStereoTLFinetuningControl.EStereoTLFinetuningControl_Auto:
								this.lmsPushButtonAuto.Visible = true;
								this.lmsPushButtonAuto.Enabled = true;
								break;
							case EStereoTLFinetuningControl.EStereoTLFinetuningControl_AutoLocked:
								this.lmsPushButtonAuto.Visible = true;
								this.lmsPushButtonAuto.Enabled = false;
								break;
							case EStereoTLFinetuningControl.EStereoTLFinetuningControl_Aperture:
								this.panelAperture.Visible = true;
								break;
							case EStereoTLFinetuningControl.EStereoTLFinetuningControl_Balance:
								this.panelBalance.Visible = true;
								break;
						}
					}
					break;
				}
			}
		}

		/// <summary>
		/// Sets each slider to 0..(max - min) and labels the ends with the raw min and max; if an
		/// entry type appears twice, the later one wins. If a type is absent, its range fields stay
		/// 0 and the designer's 0..10 slider remains. Tick spacing is a tenth of the span, raised
		/// to 1 for small spans: span 5 gives 5/10 = 0, then 1; span 100 gives 10.
		/// </summary>
		private void UpdateFineTuningRanges()
		{
			int nDiff = 0;
			// Hidden up front so the "0" marks reappear only for a range whose minimum is
			// negative.
			this.lmsLabelMiddleAperture.Visible = false;
			this.lmsLabelMiddleBalance.Visible = false;

			CServerStateNode_StereoTLBaseFinetuningControlList finetuningControlList = ServerStateNode_Root.Instance.Microscope.StereoTLBase.FinetuningControlList;

			foreach (CServerStateNode_StereoTLBaseFinetuningControl finetuningControl in finetuningControlList)
			{
				int nMin = finetuningControl.RangeMin.Value;
				int nMax = finetuningControl.RangeMax.Value;

				switch ((EStereoTLFinetuningControl)finetuningControl.Type.Value)
				{
					case EStereoTLFinetuningControl.EStereoTLFinetuningControl_Aperture:
						this.m_nApertureRangeMin = nMin;
						this.m_nApertureRangeMax = nMax;
						this.lmsLabelMinAperture.Text = nMin.ToString();
						this.lmsLabelMaxAperture.Text = nMax.ToString();
						if (nMin < 0)
						{
							this.lmsLabelMiddleAperture.Visible = true;
						}

						this.lmsTrackBarAperture.Minimum = 0;
						nDiff = this.m_nApertureRangeMax - this.m_nApertureRangeMin;
						this.lmsTrackBarAperture.Maximum = nDiff;
						if (this.lmsTrackBarAperture.Maximum > 0)
						{
							this.lmsTrackBarAperture.TickFrequency = this.lmsTrackBarAperture.Maximum/10;
						}
						if (this.lmsTrackBarAperture.TickFrequency == 0 && nDiff > 0)
						{
							this.lmsTrackBarAperture.TickFrequency = 1;
						}
						break;
					case EStereoTLFinetuningControl.EStereoTLFinetuningControl_Balance:
						this.m_nBalanceRangeMin = nMin;
						this.m_nBalanceRangeMax = nMax;
						this.lmsLabelMinBalance.Text = nMin.ToString();
						this.lmsLabelMaxBalance.Text = nMax.ToString();
						if (nMin < 0)
						{
							this.lmsLabelMiddleBalance.Visible = true;
						}

						this.lmsTrackBarBalance.Minimum = 0;
						nDiff = this.m_nBalanceRangeMax - this.m_nBalanceRangeMin;
						this.lmsTrackBarBalance.Maximum = nDiff;
						if (this.lmsTrackBarBalance.Maximum > 0)
						{
							this.lmsTrackBarBalance.TickFrequency = this.lmsTrackBarBalance.Maximum/10;
						}
						if (this.lmsTrackBarBalance.TickFrequency == 0 && nDiff > 0)
						{
							this.lmsTrackBarBalance.TickFrequency = 1;
						}
						break;
				}
			}
		}

		/// <summary>
		/// Does nothing until a channel is set; the label texts follow the channel's zoom-aperture
		/// auto flag.
		/// </summary>
		private void UpdateFineTuningControlsLabelText()
		{
			if (m_channel != null)
			{
				bool bAutomaticZoomMode = m_channel.StereoTLZoomApertureControlMode.Value;

				if (bAutomaticZoomMode == true)
				{
					this.lmsLabelAperture.Text	= "nA observation";
					this.lmsLabelBalance.Text	= "Balance opt.";
				}
				else
				{
					this.lmsLabelAperture.Text	= "nA illumination";
					this.lmsLabelBalance.Text	= "Balance max.";
				}
			}
		}

		/// <summary>
		/// Checks the slider position, not the raw value; with Minimum 0 and Maximum (max - min),
		/// this accepts exactly min..max.
		/// </summary>
		private bool IsApertureValueInRange(int nValue)
		{
			int nTemp = nValue - this.m_nApertureRangeMin;
			if (nTemp >= this.lmsTrackBarAperture.Minimum && nTemp <= this.lmsTrackBarAperture.Maximum)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Parses the text box. A value in range moves the slider silently, writes the channel and
		/// notifies the observer. An out-of-range value, or text that Convert.ToInt32 rejects
		/// (empty, non-numeric, too large), is replaced by the value at the current slider
		/// position. Example: range 10..60 and text "75" gives position 65 &gt; 50, so the text
		/// returns to slider value + 10.
		/// </summary>
		private void SubmitApertureValues()
		{
			if (m_channel != null)
			{
				int nNewValue = -1;
				string strNewValue = this.lmsTextBoxAperture.Text;
				try
				{
					nNewValue = Convert.ToInt32(strNewValue);
					if (IsApertureValueInRange(nNewValue))
					{
						int nTemp = nNewValue - this.m_nApertureRangeMin;
						this.lmsTrackBarAperture.ValueWithoutEvent = nTemp;
						m_channel.StereoTLBaseAperture.Value = nNewValue;
						this.m_Observer.Update();
					}
					else
					{
						nNewValue = this.lmsTrackBarAperture.Value + this.m_nApertureRangeMin;
						this.lmsTextBoxAperture.Text = nNewValue.ToString();
					}
				}
				catch(Exception ex)
				{
					string strx = ex.Message;
					nNewValue = this.lmsTrackBarAperture.Value + this.m_nApertureRangeMin;
					this.lmsTextBoxAperture.Text = nNewValue.ToString();
				}
			}
		}

		/// <summary>
		/// Same check as IsApertureValueInRange, applied to the balance range and slider.
		/// </summary>
		private bool IsBalanceValueInRange(int nValue)
		{
			int nTemp = nValue - this.m_nBalanceRangeMin;
			if (nTemp >= this.lmsTrackBarBalance.Minimum && nTemp <= this.lmsTrackBarBalance.Maximum)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Same flow as SubmitApertureValues, applied to balance.
		/// </summary>
		private void SubmitBalanceValues()
		{
			if (m_channel != null)
			{
				int nNewValue = -1;
				string strNewValue = this.lmsTextBoxBalance.Text;
				try
				{
					nNewValue = Convert.ToInt32(strNewValue);
					if (IsBalanceValueInRange(nNewValue))
					{
						int nTemp = nNewValue - this.m_nBalanceRangeMin;
						this.lmsTrackBarBalance.ValueWithoutEvent = nTemp;
						m_channel.StereoTLBaseBalance.Value = nNewValue;
						this.m_Observer.Update();
					}
					else
					{
						nNewValue = this.lmsTrackBarBalance.Value + this.m_nBalanceRangeMin;
						this.lmsTextBoxBalance.Text = nNewValue.ToString();
					}
				}
				catch(Exception ex)
				{
					string strx = ex.Message;
					nNewValue = this.lmsTrackBarBalance.Value + this.m_nBalanceRangeMin;
					this.lmsTextBoxBalance.Text = nNewValue.ToString();
				}
			}
		}

		#endregion

		#region Event Handling

		/// <summary>
		/// The button's Tag is the contrast mode value. The visual check happens even without a
		/// channel, but writing the mode and rebuilding panel visibility need one.
		/// </summary>
		private void lmsToolBar1_ButtonClick(object sender, System.EventArgs e)
		{
			LMSToolBar.ToolBarBtnClickEventArgs args = (LMSToolBar.ToolBarBtnClickEventArgs)e;
			int nIndex = args.Button.Index;

			ClearToolbarSelection();
			args.Button.CheckState = true;

			int nNewState = (int)args.Button.Tag;
			if (m_channel != null)
			{
				m_channel.StereoTLContrastMode.Value = nNewState;
				this.m_Observer.Update();
				UpdateFineTuningControlsVisibleState((EStereoTLContrastMode)nNewState);
			}
		}

		/// <summary>
		/// Converts the slider position back to a real value by adding the minimum, then shows the
		/// value read back from the channel.
		/// </summary>
		private void lmsTrackBarAperture_Scroll(object sender, System.EventArgs e)
		{
			if (m_channel != null)
			{
				int nTemp = this.lmsTrackBarAperture.Value;
				m_channel.StereoTLBaseAperture.Value = nTemp + this.m_nApertureRangeMin;
				this.m_Observer.Update();
				lmsTextBoxAperture.Text = m_channel.StereoTLBaseAperture.Value.ToString();
			}
		}

		private void lmsTrackBarBalance_Scroll(object sender, System.EventArgs e)
		{
			if (m_channel != null)
			{
				int nTemp = this.lmsTrackBarBalance.Value;
				m_channel.StereoTLBaseBalance.Value = nTemp + this.m_nBalanceRangeMin;
				this.m_Observer.Update();
				lmsTextBoxBalance.Text = m_channel.StereoTLBaseBalance.Value.ToString();
			}
		}

		/// <summary>
		/// The label texts are not changed here; they follow the new mode only on the next
		/// UpdateChannelData.
		/// </summary>
		private void lmsPushButtonAuto_CheckedChanged(object sender, System.EventArgs e)
		{
			bool bNewState = this.lmsPushButtonAuto.Checked;

			if (m_channel != null)
			{
				m_channel.StereoTLZoomApertureControlMode.Value = bNewState;
				this.m_Observer.Update();
			}
		}

		private void lmsTextBoxAperture_TextSubmitted(object sender, EventArgs e)
		{
			SubmitApertureValues();
		}

		/// <summary>
		/// Allows only Char.IsNumber characters and backspace, so a minus sign cannot be typed.
		/// Characters that pass this filter but fail Convert.ToInt32 take the restore path in
		/// SubmitApertureValues.
		/// </summary>
		private void lmsTextBoxAperture_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (!Char.IsNumber(e.KeyChar) && e.KeyChar != BACKSPACE)
				e.Handled = true;
		}

		private void lmsTextBoxBalance_TextSubmitted(object sender, EventArgs e)
		{
			SubmitBalanceValues();
		}

		/// <summary>
		/// Unlike aperture, a minus sign is allowed because the balance range may go below zero; a
		/// minus that is not leading fails parsing, and the text is restored from the slider.
		/// </summary>
		private void lmsTextBoxBalance_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (!Char.IsNumber(e.KeyChar) && e.KeyChar != BACKSPACE && e.KeyChar != '-')
				e.Handled = true;
		}

		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lmsLabelScenes = new VelmeTro.GUI.LMSLabel();
			this.lmsToolBar1 = new VelmeTro.GUI.LMSToolBar();
			this.toolBarBtn1 = new VelmeTro.SubControls.ToolBarBtn();
			this.toolBarBtn2 = new VelmeTro.SubControls.ToolBarBtn();
			this.toolBarBtn3 = new VelmeTro.SubControls.ToolBarBtn();
			this.lmsLabelMiddleAperture = new VelmeTro.GUI.LMSLabel();
			this.lmsLabelMaxAperture = new VelmeTro.GUI.LMSLabel();
			this.lmsLabelMinAperture = new VelmeTro.GUI.LMSLabel();
			this.lmsTextBoxAperture = new VelmeTro.GUI.RALVONOTextBox();
			this.lmsTrackBarAperture = new VelmeTro.GUI.RALVONOTrackBar();
			this.lmsLabelAperture = new VelmeTro.GUI.LMSLabel();
			this.lmsLabelMiddleBalance = new VelmeTro.GUI.LMSLabel();
			this.lmsLabelMaxBalance = new VelmeTro.GUI.LMSLabel();
			this.lmsLabelMinBalance = new VelmeTro.GUI.LMSLabel();
			this.lmsTextBoxBalance = new VelmeTro.GUI.RALVONOTextBox();
			this.lmsTrackBarBalance = new VelmeTro.GUI.RALVONOTrackBar();
			this.lmsLabelBalance = new VelmeTro.GUI.LMSLabel();
			this.lmsPushButtonAuto = new VelmeTro.GUI.RALVONOPushButton();
			this.panelAperture = new System.Windows.Forms.Panel();
			this.lmsLabelPercent1 = new VelmeTro.GUI.LMSLabel();
			this.panelBalance = new System.Windows.Forms.Panel();
			this.lmsLabel1 = new VelmeTro.GUI.LMSLabel();
			this.lmsToolBar1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.lmsTrackBarAperture)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lmsTrackBarBalance)).BeginInit();
			this.panelAperture.SuspendLayout();
			this.panelBalance.SuspendLayout();
			this.SuspendLayout();
			// 
			// lmsLabelScenes
			// 
			this.lmsLabelScenes.AutoSize = true;
			this.lmsLabelScenes.BackColor = System.Drawing.Color.Transparent;
			this.lmsLabelScenes.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.lmsLabelScenes.BorderVisible = false;
			this.lmsLabelScenes.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsLabelScenes.LMSContextMenu = null;
			this.lmsLabelScenes.Location = new System.Drawing.Point(3, 11);
			this.lmsLabelScenes.Name = "lmsLabelScenes";
			this.lmsLabelScenes.Size = new System.Drawing.Size(95, 13);
			this.lmsLabelScenes.TabIndex = 0;
			this.lmsLabelScenes.Text = "Predefined Scenes";
			// 
			// lmsToolBar1
			// 
			this.lmsToolBar1.BackColor = System.Drawing.Color.Transparent;
			this.lmsToolBar1.Buttons.AddRange(new VelmeTro.SubControls.ToolBarBtn[] {
																								 this.toolBarBtn1,
																								 this.toolBarBtn2,
																								 this.toolBarBtn3});
			this.lmsToolBar1.ButtonSize = VelmeTro.SubControls.ToolBarBtnSize._25x24;
			this.lmsToolBar1.Columns = 3;
			this.lmsToolBar1.Controls.Add(this.toolBarBtn1);
			this.lmsToolBar1.Controls.Add(this.toolBarBtn2);
			this.lmsToolBar1.Controls.Add(this.toolBarBtn3);
			this.lmsToolBar1.DarkShadow = false;
			this.lmsToolBar1.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.lmsToolBar1.LMSContextMenu = null;
			this.lmsToolBar1.Location = new System.Drawing.Point(109, 3);
			this.lmsToolBar1.MaxColumnCount = 3;
			this.lmsToolBar1.Name = "lmsToolBar1";
			this.lmsToolBar1.Rows = 1;
			this.lmsToolBar1.Size = new System.Drawing.Size(83, 30);
			this.lmsToolBar1.Text = "lmsToolBar1";
			this.lmsToolBar1.ButtonClick += new System.EventHandler(this.lmsToolBar1_ButtonClick);
			// 
			// toolBarBtn1
			// 
			this.toolBarBtn1.BackColor = System.Drawing.Color.Transparent;
			this.toolBarBtn1.BtnSize = VelmeTro.SubControls.ToolBarBtnSize._25x24;
			this.toolBarBtn1.ButtonColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.toolBarBtn1.CheckedImage = null;
			this.toolBarBtn1.CheckState = false;
			this.toolBarBtn1.DataString = null;
			this.toolBarBtn1.DisabledImage = null;
			this.toolBarBtn1.Font = new System.Drawing.Font("UniversCond", 8F);
			this.toolBarBtn1.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.toolBarBtn1.Index = 0;
			this.toolBarBtn1.LMSContextMenu = null;
			this.toolBarBtn1.Location = new System.Drawing.Point(3, 3);
			this.toolBarBtn1.Name = "toolBarBtn1";
			this.toolBarBtn1.PermanentClick = false;
			this.toolBarBtn1.PermanentClickInterval = 100;
			this.toolBarBtn1.Size = new System.Drawing.Size(25, 24);
			this.toolBarBtn1.Style = VelmeTro.SubControls.ToolBarBtnStyle.checkstate;
			this.toolBarBtn1.Tag = 1;
			this.toolBarBtn1.Text = "BF";
			this.toolBarBtn1.UserColor = false;
			this.toolBarBtn1.UseVisualStyleBackColor = true;
			// 
			// toolBarBtn2
			// 
			this.toolBarBtn2.BackColor = System.Drawing.Color.Transparent;
			this.toolBarBtn2.BtnSize = VelmeTro.SubControls.ToolBarBtnSize._25x24;
			this.toolBarBtn2.ButtonColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.toolBarBtn2.CheckedImage = null;
			this.toolBarBtn2.CheckState = false;
			this.toolBarBtn2.DataString = null;
			this.toolBarBtn2.DisabledImage = null;
			this.toolBarBtn2.Font = new System.Drawing.Font("UniversCond", 8F);
			this.toolBarBtn2.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.toolBarBtn2.Index = 1;
			this.toolBarBtn2.LMSContextMenu = null;
			this.toolBarBtn2.Location = new System.Drawing.Point(29, 3);
			this.toolBarBtn2.Name = "toolBarBtn2";
			this.toolBarBtn2.PermanentClick = false;
			this.toolBarBtn2.PermanentClickInterval = 100;
			this.toolBarBtn2.Size = new System.Drawing.Size(25, 24);
			this.toolBarBtn2.Style = VelmeTro.SubControls.ToolBarBtnStyle.checkstate;
			this.toolBarBtn2.Tag = 2;
			this.toolBarBtn2.Text = "RC";
			this.toolBarBtn2.UserColor = false;
			this.toolBarBtn2.UseVisualStyleBackColor = true;
			// 
			// toolBarBtn3
			// 
			this.toolBarBtn3.BackColor = System.Drawing.Color.Transparent;
			this.toolBarBtn3.BtnSize = VelmeTro.SubControls.ToolBarBtnSize._25x24;
			this.toolBarBtn3.ButtonColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.toolBarBtn3.CheckedImage = null;
			this.toolBarBtn3.CheckState = false;
			this.toolBarBtn3.DataString = null;
			this.toolBarBtn3.DisabledImage = null;
			this.toolBarBtn3.Font = new System.Drawing.Font("UniversCond", 8F);
			this.toolBarBtn3.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.toolBarBtn3.Index = 2;
			this.toolBarBtn3.LMSContextMenu = null;
			this.toolBarBtn3.Location = new System.Drawing.Point(55, 3);
			this.toolBarBtn3.Name = "toolBarBtn3";
			this.toolBarBtn3.PermanentClick = false;
			this.toolBarBtn3.PermanentClickInterval = 100;
			this.toolBarBtn3.Size = new System.Drawing.Size(25, 24);
			this.toolBarBtn3.Style = VelmeTro.SubControls.ToolBarBtnStyle.checkstate;
			this.toolBarBtn3.Tag = 3;
			this.toolBarBtn3.Text = "DF";
			this.toolBarBtn3.UserColor = false;
			this.toolBarBtn3.UseVisualStyleBackColor = true;
			// 
			// lmsLabelMiddleAperture
			// 
			this.lmsLabelMiddleAperture.BackColor = System.Drawing.Color.Transparent;
			this.lmsLabelMiddleAperture.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.lmsLabelMiddleAperture.BorderVisible = false;
			this.lmsLabelMiddleAperture.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsLabelMiddleAperture.LMSContextMenu = null;
			this.lmsLabelMiddleAperture.Location = new System.Drawing.Point(124, 29);
			this.lmsLabelMiddleAperture.Name = "lmsLabelMiddleAperture";
			this.lmsLabelMiddleAperture.Size = new System.Drawing.Size(23, 13);
			this.lmsLabelMiddleAperture.TabIndex = 16;
			this.lmsLabelMiddleAperture.Text = "0";
			this.lmsLabelMiddleAperture.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lmsLabelMaxAperture
			// 
			this.lmsLabelMaxAperture.BackColor = System.Drawing.Color.Transparent;
			this.lmsLabelMaxAperture.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.lmsLabelMaxAperture.BorderVisible = false;
			this.lmsLabelMaxAperture.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsLabelMaxAperture.LMSContextMenu = null;
			this.lmsLabelMaxAperture.Location = new System.Drawing.Point(191, 29);
			this.lmsLabelMaxAperture.Name = "lmsLabelMaxAperture";
			this.lmsLabelMaxAperture.Size = new System.Drawing.Size(26, 13);
			this.lmsLabelMaxAperture.TabIndex = 15;
			this.lmsLabelMaxAperture.Text = "100";
			this.lmsLabelMaxAperture.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lmsLabelMinAperture
			// 
			this.lmsLabelMinAperture.BackColor = System.Drawing.Color.Transparent;
			this.lmsLabelMinAperture.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.lmsLabelMinAperture.BorderVisible = false;
			this.lmsLabelMinAperture.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsLabelMinAperture.LMSContextMenu = null;
			this.lmsLabelMinAperture.Location = new System.Drawing.Point(71, 29);
			this.lmsLabelMinAperture.Name = "lmsLabelMinAperture";
			this.lmsLabelMinAperture.Size = new System.Drawing.Size(23, 13);
			this.lmsLabelMinAperture.TabIndex = 14;
			this.lmsLabelMinAperture.Text = "1";
			this.lmsLabelMinAperture.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lmsTextBoxAperture
			// 
			this.lmsTextBoxAperture.AutoSubmit = false;
			this.lmsTextBoxAperture.BackColor = System.Drawing.Color.White;
			this.lmsTextBoxAperture.Border = true;
			this.lmsTextBoxAperture.BorderColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.lmsTextBoxAperture.BorderColorTop = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(39)), ((System.Byte)(46)));
			this.lmsTextBoxAperture.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lmsTextBoxAperture.ColorSignalIfSubmitted = true;
			this.lmsTextBoxAperture.Font = new System.Drawing.Font("Arial", 8F);
			this.lmsTextBoxAperture.ForeColor = System.Drawing.Color.Black;
			this.lmsTextBoxAperture.IsDoubleDigit = false;
			this.lmsTextBoxAperture.IsIntDigit = false;
			this.lmsTextBoxAperture.LMSContextMenu = null;
			this.lmsTextBoxAperture.Location = new System.Drawing.Point(220, 5);
			this.lmsTextBoxAperture.Name = "lmsTextBoxAperture";
			this.lmsTextBoxAperture.SignalColor = System.Drawing.Color.FromArgb(((System.Byte)(166)), ((System.Byte)(68)), ((System.Byte)(41)));
			this.lmsTextBoxAperture.SignalInterval = 100;
			this.lmsTextBoxAperture.Size = new System.Drawing.Size(44, 20);
			this.lmsTextBoxAperture.SubmitInterval = 2000;
			this.lmsTextBoxAperture.SubmitTextOnLostFocus = true;
			this.lmsTextBoxAperture.TabIndex = 13;
			this.lmsTextBoxAperture.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.lmsTextBoxAperture.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.lmsTextBoxAperture_KeyPress);
			this.lmsTextBoxAperture.TextSubmitted += new System.EventHandler(this.lmsTextBoxAperture_TextSubmitted);
			// 
			// lmsTrackBarAperture
			// 
			this.lmsTrackBarAperture.AutoSize = false;
			this.lmsTrackBarAperture.BackColor = System.Drawing.Color.Transparent;
			this.lmsTrackBarAperture.CursorUser = System.Windows.Forms.Cursors.Default;
			this.lmsTrackBarAperture.FillColor = System.Drawing.Color.Empty;
			this.lmsTrackBarAperture.GradientFillColor_1 = System.Drawing.Color.Empty;
			this.lmsTrackBarAperture.GradientFillColor_2 = System.Drawing.Color.Empty;
			this.lmsTrackBarAperture.IsSizeable = false;
			this.lmsTrackBarAperture.LMSContextMenu = null;
			this.lmsTrackBarAperture.Location = new System.Drawing.Point(73, 3);
			this.lmsTrackBarAperture.Maximum = 10;
			this.lmsTrackBarAperture.Minimum = 0;
			this.lmsTrackBarAperture.Name = "lmsTrackBarAperture";
			this.lmsTrackBarAperture.RangeHeight = 6;
			this.lmsTrackBarAperture.RangeLength = 150;
			this.lmsTrackBarAperture.ShowFocus = true;
			this.lmsTrackBarAperture.Size = new System.Drawing.Size(145, 24);
			this.lmsTrackBarAperture.TabIndex = 12;
			this.lmsTrackBarAperture.TrackerHeight = 10;
			this.lmsTrackBarAperture.TrackerPos = 10;
			this.lmsTrackBarAperture.TrackerWidth = 10;
			this.lmsTrackBarAperture.TransparentBackround = true;
			this.lmsTrackBarAperture.TransparentRangeBackground = false;
			this.lmsTrackBarAperture.UpdateFrequency = 20;
			this.lmsTrackBarAperture.UseOptimalSize = false;
			this.lmsTrackBarAperture.ValueWithoutEvent = 0;
			this.lmsTrackBarAperture.Scroll += new System.EventHandler(this.lmsTrackBarAperture_Scroll);
			// 
			// lmsLabelAperture
			// 
			this.lmsLabelAperture.AutoSize = true;
			this.lmsLabelAperture.BackColor = System.Drawing.Color.Transparent;
			this.lmsLabelAperture.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.lmsLabelAperture.BorderVisible = false;
			this.lmsLabelAperture.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsLabelAperture.LMSContextMenu = null;
			this.lmsLabelAperture.Location = new System.Drawing.Point(3, 8);
			this.lmsLabelAperture.Name = "lmsLabelAperture";
			this.lmsLabelAperture.Size = new System.Drawing.Size(170, 13);
			this.lmsLabelAperture.TabIndex = 11;
			this.lmsLabelAperture.Text = "Aperture";
			// 
			// lmsLabelMiddleBalance
			// 
			this.lmsLabelMiddleBalance.BackColor = System.Drawing.Color.Transparent;
			this.lmsLabelMiddleBalance.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.lmsLabelMiddleBalance.BorderVisible = false;
			this.lmsLabelMiddleBalance.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsLabelMiddleBalance.LMSContextMenu = null;
			this.lmsLabelMiddleBalance.Location = new System.Drawing.Point(134, 29);
			this.lmsLabelMiddleBalance.Name = "lmsLabelMiddleBalance";
			this.lmsLabelMiddleBalance.Size = new System.Drawing.Size(23, 13);
			this.lmsLabelMiddleBalance.TabIndex = 22;
			this.lmsLabelMiddleBalance.Text = "0";
			this.lmsLabelMiddleBalance.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lmsLabelMaxBalance
			// 
			this.lmsLabelMaxBalance.BackColor = System.Drawing.Color.Transparent;
			this.lmsLabelMaxBalance.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.lmsLabelMaxBalance.BorderVisible = false;
			this.lmsLabelMaxBalance.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsLabelMaxBalance.LMSContextMenu = null;
			this.lmsLabelMaxBalance.Location = new System.Drawing.Point(193, 29);
			this.lmsLabelMaxBalance.Name = "lmsLabelMaxBalance";
			this.lmsLabelMaxBalance.Size = new System.Drawing.Size(26, 13);
			this.lmsLabelMaxBalance.TabIndex = 21;
			this.lmsLabelMaxBalance.Text = "100";
			this.lmsLabelMaxBalance.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lmsLabelMinBalance
			// 
			this.lmsLabelMinBalance.BackColor = System.Drawing.Color.Transparent;
			this.lmsLabelMinBalance.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.lmsLabelMinBalance.BorderVisible = false;
			this.lmsLabelMinBalance.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsLabelMinBalance.LMSContextMenu = null;
			this.lmsLabelMinBalance.Location = new System.Drawing.Point(73, 29);
			this.lmsLabelMinBalance.Name = "lmsLabelMinBalance";
			this.lmsLabelMinBalance.Size = new System.Drawing.Size(23, 13);
			this.lmsLabelMinBalance.TabIndex = 20;
			this.lmsLabelMinBalance.Text = "1";
			this.lmsLabelMinBalance.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lmsTextBoxBalance
			// 
			this.lmsTextBoxBalance.AutoSubmit = false;
			this.lmsTextBoxBalance.BackColor = System.Drawing.Color.White;
			this.lmsTextBoxBalance.Border = true;
			this.lmsTextBoxBalance.BorderColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.lmsTextBoxBalance.BorderColorTop = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(39)), ((System.Byte)(46)));
			this.lmsTextBoxBalance.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lmsTextBoxBalance.ColorSignalIfSubmitted = true;
			this.lmsTextBoxBalance.Font = new System.Drawing.Font("Arial", 8F);
			this.lmsTextBoxBalance.ForeColor = System.Drawing.Color.Black;
			this.lmsTextBoxBalance.IsDoubleDigit = false;
			this.lmsTextBoxBalance.IsIntDigit = false;
			this.lmsTextBoxBalance.LMSContextMenu = null;
			this.lmsTextBoxBalance.Location = new System.Drawing.Point(220, 5);
			this.lmsTextBoxBalance.Name = "lmsTextBoxBalance";
			this.lmsTextBoxBalance.SignalColor = System.Drawing.Color.FromArgb(((System.Byte)(166)), ((System.Byte)(68)), ((System.Byte)(41)));
			this.lmsTextBoxBalance.SignalInterval = 100;
			this.lmsTextBoxBalance.Size = new System.Drawing.Size(44, 20);
			this.lmsTextBoxBalance.SubmitInterval = 2000;
			this.lmsTextBoxBalance.SubmitTextOnLostFocus = true;
			this.lmsTextBoxBalance.TabIndex = 19;
			this.lmsTextBoxBalance.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.lmsTextBoxBalance.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.lmsTextBoxBalance_KeyPress);
			this.lmsTextBoxBalance.TextSubmitted += new System.EventHandler(this.lmsTextBoxBalance_TextSubmitted);
			// 
			// lmsTrackBarBalance
			// 
			this.lmsTrackBarBalance.AutoSize = false;
			this.lmsTrackBarBalance.BackColor = System.Drawing.Color.Transparent;
			this.lmsTrackBarBalance.CursorUser = System.Windows.Forms.Cursors.Default;
			this.lmsTrackBarBalance.FillColor = System.Drawing.Color.Empty;
			this.lmsTrackBarBalance.GradientFillColor_1 = System.Drawing.Color.Empty;
			this.lmsTrackBarBalance.GradientFillColor_2 = System.Drawing.Color.Empty;
			this.lmsTrackBarBalance.IsSizeable = false;
			this.lmsTrackBarBalance.LMSContextMenu = null;
			this.lmsTrackBarBalance.Location = new System.Drawing.Point(73, 3);
			this.lmsTrackBarBalance.Maximum = 10;
			this.lmsTrackBarBalance.Minimum = 0;
			this.lmsTrackBarBalance.Name = "lmsTrackBarBalance";
			this.lmsTrackBarBalance.RangeHeight = 6;
			this.lmsTrackBarBalance.RangeLength = 150;
			this.lmsTrackBarBalance.ShowFocus = true;
			this.lmsTrackBarBalance.Size = new System.Drawing.Size(145, 24);
			this.lmsTrackBarBalance.TabIndex = 18;
			this.lmsTrackBarBalance.TrackerHeight = 10;
			this.lmsTrackBarBalance.TrackerPos = 10;
			this.lmsTrackBarBalance.TrackerWidth = 10;
			this.lmsTrackBarBalance.TransparentBackround = true;
			this.lmsTrackBarBalance.TransparentRangeBackground = false;
			this.lmsTrackBarBalance.UpdateFrequency = 20;
			this.lmsTrackBarBalance.UseOptimalSize = false;
			this.lmsTrackBarBalance.ValueWithoutEvent = 0;
			this.lmsTrackBarBalance.Scroll += new System.EventHandler(this.lmsTrackBarBalance_Scroll);
			// 
			// lmsLabelBalance
			// 
			this.lmsLabelBalance.AutoSize = true;
			this.lmsLabelBalance.BackColor = System.Drawing.Color.Transparent;
			this.lmsLabelBalance.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.lmsLabelBalance.BorderVisible = false;
			this.lmsLabelBalance.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsLabelBalance.LMSContextMenu = null;
			this.lmsLabelBalance.Location = new System.Drawing.Point(3, 8);
			this.lmsLabelBalance.Name = "lmsLabelBalance";
			this.lmsLabelBalance.Size = new System.Drawing.Size(170, 13);
			this.lmsLabelBalance.TabIndex = 17;
			this.lmsLabelBalance.Text = "Balance";
			// 
			// lmsPushButtonAuto
			// 
			this.lmsPushButtonAuto.BackColor = System.Drawing.Color.Transparent;
			this.lmsPushButtonAuto.CornerType = VelmeTro.GUI.RoundedCorner.BottomRight;
			this.lmsPushButtonAuto.FixAlignment = true;
			this.lmsPushButtonAuto.FixButtonSize = VelmeTro.GUI.ButtonSize._40x25;
			this.lmsPushButtonAuto.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsPushButtonAuto.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.lmsPushButtonAuto.LMSContextMenu = null;
			this.lmsPushButtonAuto.Location = new System.Drawing.Point(221, 5);
			this.lmsPushButtonAuto.Name = "lmsPushButtonAuto";
			this.lmsPushButtonAuto.SecondTextLine = "";
			this.lmsPushButtonAuto.Size = new System.Drawing.Size(46, 25);
			this.lmsPushButtonAuto.TabIndex = 23;
			this.lmsPushButtonAuto.Text = "Auto";
			this.lmsPushButtonAuto.UseVisualStyleBackColor = true;
			this.lmsPushButtonAuto.Valid = false;
			this.lmsPushButtonAuto.CheckedChanged += new System.EventHandler(this.lmsPushButtonAuto_CheckedChanged);
			// 
			// panelAperture
			// 
			this.panelAperture.BackColor = System.Drawing.Color.Transparent;
			this.panelAperture.Controls.Add(this.lmsLabelPercent1);
			this.panelAperture.Controls.Add(this.lmsTrackBarAperture);
			this.panelAperture.Controls.Add(this.lmsLabelAperture);
			this.panelAperture.Controls.Add(this.lmsTextBoxAperture);
			this.panelAperture.Controls.Add(this.lmsLabelMinAperture);
			this.panelAperture.Controls.Add(this.lmsLabelMaxAperture);
			this.panelAperture.Controls.Add(this.lmsLabelMiddleAperture);
			this.panelAperture.Location = new System.Drawing.Point(0, 36);
			this.panelAperture.Name = "panelAperture";
			this.panelAperture.Size = new System.Drawing.Size(280, 45);
			this.panelAperture.TabIndex = 25;
			// 
			// lmsLabelPercent1
			// 
			this.lmsLabelPercent1.BackColor = System.Drawing.Color.Transparent;
			this.lmsLabelPercent1.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.lmsLabelPercent1.BorderVisible = false;
			this.lmsLabelPercent1.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsLabelPercent1.LMSContextMenu = null;
			this.lmsLabelPercent1.Location = new System.Drawing.Point(265, 8);
			this.lmsLabelPercent1.Name = "lmsLabelPercent1";
			this.lmsLabelPercent1.Size = new System.Drawing.Size(15, 23);
			this.lmsLabelPercent1.TabIndex = 17;
			this.lmsLabelPercent1.Text = "%";
			// 
			// panelBalance
			// 
			this.panelBalance.BackColor = System.Drawing.Color.Transparent;
			this.panelBalance.Controls.Add(this.lmsLabel1);
			this.panelBalance.Controls.Add(this.lmsTrackBarBalance);
			this.panelBalance.Controls.Add(this.lmsLabelBalance);
			this.panelBalance.Controls.Add(this.lmsTextBoxBalance);
			this.panelBalance.Controls.Add(this.lmsLabelMiddleBalance);
			this.panelBalance.Controls.Add(this.lmsLabelMinBalance);
			this.panelBalance.Controls.Add(this.lmsLabelMaxBalance);
			this.panelBalance.Location = new System.Drawing.Point(0, 85);
			this.panelBalance.Name = "panelBalance";
			this.panelBalance.Size = new System.Drawing.Size(280, 45);
			this.panelBalance.TabIndex = 26;
			// 
			// lmsLabel1
			// 
			this.lmsLabel1.BackColor = System.Drawing.Color.Transparent;
			this.lmsLabel1.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.lmsLabel1.BorderVisible = false;
			this.lmsLabel1.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsLabel1.LMSContextMenu = null;
			this.lmsLabel1.Location = new System.Drawing.Point(265, 8);
			this.lmsLabel1.Name = "lmsLabel1";
			this.lmsLabel1.Size = new System.Drawing.Size(14, 19);
			this.lmsLabel1.TabIndex = 23;
			this.lmsLabel1.Text = "%";
			// 
			// IlluminationWFStereoScenesControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this.panelBalance);
			this.Controls.Add(this.panelAperture);
			this.Controls.Add(this.lmsPushButtonAuto);
			this.Controls.Add(this.lmsToolBar1);
			this.Controls.Add(this.lmsLabelScenes);
			this.Name = "IlluminationWFStereoScenesControl";
			this.Size = new System.Drawing.Size(280, 134);
			this.lmsToolBar1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.lmsTrackBarAperture)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lmsTrackBarBalance)).EndInit();
			this.panelAperture.ResumeLayout(false);
			this.panelAperture.PerformLayout();
			this.panelBalance.ResumeLayout(false);
			this.panelBalance.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#endregion
	}
}
