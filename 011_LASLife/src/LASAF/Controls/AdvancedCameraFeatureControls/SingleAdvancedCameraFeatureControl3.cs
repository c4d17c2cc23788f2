/*
 * Shows and edits one advanced camera feature as a single row: a checkbox switches the feature on
 * or off, a text box holds a double value kept inside a range, and an icon marks the scope.
 * SetFeature must run first, because it fixes the feature, scope and caption and registers with
 * the observer. InitRange supplies the bounds, and UpdateData finds the matching server node and
 * copies its values into the controls. When watched server entries change and advanced features
 * are active, the observer callback runs UpdateData again; user edits are written back into the
 * node, followed by m_Observer.Update. In global scope the node is looked up per active channel
 * and only the active channel index is watched, while in one-channel scope the node's IsEnabled
 * and DoubleValue entries are watched directly.
 */
using VelmeTro.GUI;
using SoftwarePatterns;
using System;
using System.Windows.Forms;
using HWServerConnection;
using BRABETIX;

namespace LASAF.Controls.AdvancedCameraFeatureControls
{
	public class SingleAdvancedCameraFeatureControl3 : System.Windows.Forms.UserControl, ISingleAdvancedCameraFeatureInterface
	{
		/// <summary>
		/// Bounds checked by IsValueInRange; they stay 0 to 1 until InitRange replaces them.
		/// </summary>
		protected double m_dblRangeMax = 1.0;
		protected double m_dblRangeMin;
		protected bool m_bEnableDividerDrawing;
		protected bool m_bLiveChangeEnabled;
		/// <summary>
		/// While scope stays ecafsNone, UpdateData, RegisterObserver and UnRegisterObserver match
		/// no branch and do nothing.
		/// </summary>
		protected BRABETIX.ECameraAdvancedFeature m_eFeature = ECameraAdvancedFeature.ecafNone;
		protected BRABETIX.ECameraAdvancedFeatureScope m_eScope = BRABETIX.ECameraAdvancedFeatureScope.ecafsNone;
		protected System.Windows.Forms.ToolTip m_ToolTip;
		/// <summary>
		/// Server node for this feature; null until UpdateData finds it, and every read or write
		/// through it is guarded by a null check.
		/// </summary>
		protected HWServerConnection.ServerStateNode_CameraAdvancedFeatureData m_CAFData;
		protected SoftwarePatterns.IObserver m_Observer;
		/// <summary>
		/// Last value loaded from the node or submitted; SubmitValues compares against it so an
		/// unchanged value is not written again.
		/// </summary>
		protected double m_dblValue;
		/// <summary>
		/// Becomes true only when a Register call actually ran; UpdateData uses a false value to
		/// retry registration once the node is known.
		/// </summary>
		protected bool m_bRegistered;
		private LASLife.Modules.ScanDependentEnabler m_ScanDependentEnabler;
		private System.ComponentModel.IContainer components;
		public VelmeTro.GUI.LMSCheckBox lmsCheckBox1;
		private VelmeTro.GUI.RALVONOTextBox lmsTextBox1;
		private System.Windows.Forms.PictureBox pictureBox1;
		/// <summary>
		/// Character code let through by the KeyPress filter so the user can still delete.
		/// </summary>
		protected const int BACKSPACE = 8;		
		
		/// <summary>
		/// The update handler is attached here, and RegisterObserver later removes it before adding
		/// it again, so it stays attached once.
		/// </summary>
		public SingleAdvancedCameraFeatureControl3()
		{
			m_Observer = SubjectManager.CreateObserver("SingleAdvancedCameraFeatureControl3");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
			
			this.SetStyle(ControlStyles.AllPaintingInWmPaint,true);
			this.SetStyle(ControlStyles.OptimizedDoubleBuffer,true);
			InitializeComponent();
		}

		/// <summary>
		/// The line is drawn in OnPaint, so the change appears on the next repaint.
		/// </summary>
		public void EnabledDividerDrawing(bool bEnable)
		{
			m_bEnableDividerDrawing = bEnable;
		}

		public void SetFeature(BRABETIX.ECameraAdvancedFeature eFeature,
			string sCaption, 
			string sButtonText, 
			string sDescriptionText,
			bool bLiveChangeEnabled,
			BRABETIX.ECameraAdvancedFeatureScope eScope)
		{
			m_eFeature = eFeature;
			m_eScope = eScope;
			m_bLiveChangeEnabled = bLiveChangeEnabled;
			lmsCheckBox1.Text = sCaption;

			// A new enabler is created on each call, with Continuous set to the opposite of
			// bLiveChangeEnabled.
			m_ScanDependentEnabler = new LASLife.Modules.ScanDependentEnabler(this);
			m_ScanDependentEnabler.Continuous = !bLiveChangeEnabled;

			// Each of the two known scopes gets its own bitmap; any other scope hides the icon.
			switch (m_eScope)
			{
				case BRABETIX.ECameraAdvancedFeatureScope.ecafsOneChannel:
					pictureBox1.Image			= ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_ACFSCOPE_MULTI");
					break;
				case BRABETIX.ECameraAdvancedFeatureScope.ecafsGlobal:
					pictureBox1.Image			= ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_ACFSCOPE_SINGLE");
					break;
				default:
					pictureBox1.Visible = false;
					break;
			}

			// The tooltip is only created for a non-empty description; the same text is attached
			// to both the icon and the checkbox.
			if (sDescriptionText != "")
			{
				m_ToolTip = new System.Windows.Forms.ToolTip();
				m_ToolTip.AutoPopDelay	= 5000;
				m_ToolTip.InitialDelay	= 300;
				m_ToolTip.ReshowDelay	= 500;
				m_ToolTip.ShowAlways	= true;
				m_ToolTip.SetToolTip(pictureBox1,sDescriptionText);
				m_ToolTip.SetToolTip(lmsCheckBox1,sDescriptionText);

			}

			// Registration must come after m_eScope is set. In one-channel scope it registers
			// nothing yet, because m_CAFData is still null until UpdateData finds the node.
			RegisterObserver();
		}
		
		/// <summary>
		/// Call before UpdateData so loaded values are checked against the real bounds; if the
		/// minimum exceeded the maximum, every value would be rejected.
		/// </summary>
		public void InitRange(HWServerConnection.ServerStateNode_CameraAdvancedFeatureProperties AdvancedFeatureProperties)
		{		
			m_dblRangeMin = AdvancedFeatureProperties.RangeMin.Value;
			m_dblRangeMax = AdvancedFeatureProperties.RangeMax.Value;
		}
		
		public void UpdateData()
		{
			if(m_eScope == BRABETIX.ECameraAdvancedFeatureScope.ecafsOneChannel)
			{
				// in multichannel scope the server does not handle stacks but 
				// manages the values for each channel separately.
				ECameraAdvancedFeature eFeature;
				foreach(HWServerConnection.ServerStateNode_CameraAdvancedFeatureData oNode in
					(SoftwarePatterns.SubjectNodeArray) 
					HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.AdvancedFeatureDataList)
				{
					eFeature = (ECameraAdvancedFeature)oNode.FeatureID.Value;
					if(eFeature == m_eFeature)
					{
						// The first matching node is kept and never replaced on later calls,
						// unlike global scope, which reassigns the node each time because the
						// active channel can change.
						if(m_CAFData == null)
						{
							m_CAFData = oNode;
						}

						// Set the observers if they were disconnected
						if(!m_bRegistered)
						{
							// One-channel registration needs m_CAFData, so it is completed here
							// once the node is first found.
							RegisterObserver();
						}
						UpdateValues();
						break;
					}
				}
			}
			else if(m_eScope == BRABETIX.ECameraAdvancedFeatureScope.ecafsGlobal)
			{
				// in Global scope the gui has to address the current Camera channel
				// to initialize the correct node. The server handles the global case
				// automatically
				
				uint nActiveIndex = HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Value;
				// An index outside the channel list, such as 3000, makes GetChannelFromIndex fall
				// back to another channel or return null; null leaves the controls unchanged.
				HWServerConnection.ServerStateNode_CameraChannel theChannel = GetChannelFromIndex((int)nActiveIndex);

				if(theChannel != null)
				{
					ECameraAdvancedFeature eFeature;
					foreach(HWServerConnection.ServerStateNode_CameraAdvancedFeatureData oNode in
						(SoftwarePatterns.SubjectNodeArray) 
						theChannel.AdvancedFeatureDataList)
					{
						eFeature = (ECameraAdvancedFeature)oNode.FeatureID.Value;
						if(eFeature == m_eFeature)
						{
							m_CAFData = oNode;
							UpdateValues();
							break;
						}
					}
				}
			}
		}

		public void RegisterObserver()
		{
			// Removing before adding keeps repeated calls from stacking duplicate subscriptions.
			m_Observer.UpdateEvent -= new ObserverUpdateHandler(OnUpdateObserver);
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
			if(m_eScope == BRABETIX.ECameraAdvancedFeatureScope.ecafsGlobal)
			{
				// in Global scope the gui has to address the current Camera channel
				// to initialize the correct node. The server handles the global case
				// automatically
				m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex);
				m_bRegistered = true;
			}
			else if(m_eScope == BRABETIX.ECameraAdvancedFeatureScope.ecafsOneChannel)
			{
				ECameraAdvancedFeature eFeature;
				foreach(HWServerConnection.ServerStateNode_CameraAdvancedFeatureData oNode in
					(SoftwarePatterns.SubjectNodeArray) 
					HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.AdvancedFeatureDataList)
				{
					eFeature = (ECameraAdvancedFeature)oNode.FeatureID.Value;
					// The loop only confirms that the list holds this feature; the entries
					// registered are those of m_CAFData, so nothing is registered while it is
					// null.
					if(eFeature == m_eFeature && m_CAFData != null)
					{
						// in multichannel scope the server does not handle stacks but 
						// manages the values for each channel separately.
						m_Observer.Register(m_CAFData.IsEnabled);
						m_Observer.Register(m_CAFData.DoubleValue);
						m_bRegistered = true;
						break;
					}
				}
			}
		}

		public void UnRegisterObserver()
		{
			if(m_eScope == BRABETIX.ECameraAdvancedFeatureScope.ecafsGlobal)
			{
				// in Global scope the gui has to address the current Camera channel
				// to initialize the correct node. The server handles the global case
				// automatically
				m_Observer.UnRegister(HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex);
				m_bRegistered = false;
			}
			else if(m_eScope == BRABETIX.ECameraAdvancedFeatureScope.ecafsOneChannel)
			{
				ECameraAdvancedFeature eFeature;
				foreach(HWServerConnection.ServerStateNode_CameraAdvancedFeatureData oNode in
					(SoftwarePatterns.SubjectNodeArray) 
					HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.AdvancedFeatureDataList)
				{
					eFeature = (ECameraAdvancedFeature)oNode.FeatureID.Value;
					if(eFeature == m_eFeature && m_CAFData != null)
					{
						// in multichannel scope the server does not handle stacks but 
						// manages the values for each channel separately.
						m_Observer.UnRegister(m_CAFData.IsEnabled);
						m_Observer.UnRegister(m_CAFData.DoubleValue);
						m_bRegistered = false;
						break;
					}
				}
			}

			// Detaching the handler means the control ignores all updates until RegisterObserver
			// runs again.
			m_Observer.UpdateEvent -= new ObserverUpdateHandler(OnUpdateObserver);
		}
		
		private void OnUpdateObserver(object sender, EventArgs e)
		{
			// Data is only reloaded while advanced features are active; otherwise a change just
			// toggles the checkbox's Enabled state, or does nothing.
			bool bActive = HWServerConnection.ServerStateNode_Root.Instance.Camera.IsCameraAdvancedFeaturesActive.Value;
			
			if(m_eScope == BRABETIX.ECameraAdvancedFeatureScope.ecafsGlobal)
			{
				// in Global scope the gui has to address the current Camera channel
				// to initialize the correct node. The server handles the global case
				// automatically
				if(m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex))
				{
					uint nActiveIndex = HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Value;
					if(nActiveIndex == 3000)
					{
						// Transmitted Light is activated -> no data will be shown
						lmsCheckBox1.Enabled = false;
					}
					else
					{
						lmsCheckBox1.Enabled = true;
					}
					if(bActive)
					{
						UpdateData();
					}
				}
			}
			else if((m_eScope == BRABETIX.ECameraAdvancedFeatureScope.ecafsOneChannel) && (m_CAFData != null))
			{
				// in multichannel scope the server does not handle stacks but 
				// manages the values for each channel separately.
				if(m_Observer.HasEntryChanged(m_CAFData.IsEnabled) ||
					m_Observer.HasEntryChanged(m_CAFData.DoubleValue))
				{
					if(bActive)
					{
						UpdateData();
					}
				}
			}
		}

		protected override void OnPaint(PaintEventArgs	e)
		{
			base.OnPaint (e);
			if(m_bEnableDividerDrawing)
			{
				System.Drawing.Graphics g = e.Graphics;
				// A rectangle one pixel high at y = Height-1 draws a line along the bottom row of
				// the control.
				g.DrawRectangle(System.Drawing.Pens.DarkGray, 0, Height-1, Width, 1);
			}
		}

		private void UpdateValues()
		{
			if(m_CAFData != null)
			{
				bool bEnaled = false;
				uint nActiveIndex = HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Value;
				if(nActiveIndex != 3000)
				{
					m_dblValue = m_CAFData.DoubleValue.Value;
					// An out-of-range server value leaves the old text in place, but m_dblValue
					// still takes the new value.
					if(IsValueInRange(m_dblValue))
					{
						lmsTextBox1.Text = m_dblValue.ToString();
					}
					// At index 3000 bEnaled stays false, so UpdateEnableState unticks the checkbox
					// and disables the text box.
					bEnaled = m_CAFData.IsEnabled.Value;
					lmsCheckBox1.Enabled = true;
				}
				else
				{
					// Transmitted Light is activated -> no data will be shown
					lmsCheckBox1.Enabled = false;
				}
				UpdateEnableState(bEnaled);
			}
		}

		private void UpdateEnableState(bool bEnabled)
		{
			lmsCheckBox1.Checked   = bEnabled;
			lmsTextBox1.Enabled = bEnabled;
		}
		
		private bool IsValueInRange(double dblValue)
		{
			// Both ends are inclusive: with range 0 to 1, the values 0 and 1 pass and 1.0001
			// fails.
			if((dblValue >= m_dblRangeMin) && (dblValue <= m_dblRangeMax))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Worked example: in a culture using ',', the text "0.5" becomes "0,5" and parses to 0.5.
		/// If that lies in range and differs from m_dblValue, it is stored, reformatted and written
		/// to the node.
		/// </summary>
		private void SubmitValues()
		{
			double dblTempValue = 0.0;
			string sValue = lmsTextBox1.Text;
			try
			{
				// The text is parsed with the current culture, '.' read as its decimal separator. KeyPress accepts both '.' and ','
				// and allows '-' anywhere, so text such as "1-2" ends in the catch below.
				dblTempValue = System.Convert.ToDouble(sValue.Replace(".", System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator));
				if(IsValueInRange(dblTempValue))
				{
					if(dblTempValue != m_dblValue)
					{
						m_dblValue = dblTempValue;
						lmsTextBox1.Text = dblTempValue.ToString();
						if(m_CAFData != null)
						{
							m_CAFData.DoubleValue.Value = m_dblValue;
							m_Observer.Update();
						}
					}
				}
				else
				{
					// An out-of-range entry resets the text to the minimum without writing
					// anything to the node.
					lmsTextBox1.Text = m_dblRangeMin.ToString();									
				}

			}
			catch(Exception ex)
			{
				ex.Message.ToString();
				// A parse failure also resets the text to the minimum and leaves the node
				// untouched.
				lmsTextBox1.Text = m_dblRangeMin.ToString();
				lmsTextBox1.ShowValidationMessage("Sorry, this is not a valid number.");
			}
		}
	
		private HWServerConnection.ServerStateNode_CameraChannel GetChannelFromIndex(int nActiveIndex)
		{
			// The HS flag is read on every call, but it is only used when the index falls outside
			// the channel list.
			bool bHSChannel	= (bool)((SoftwarePatterns.ISubjectEntryReadOnly)HWServerConnection.ServerStateNode_Root.Instance.Camera.AutoFocusHSChannel.IsActive).Get();
			HWServerConnection.ServerStateNode_CameraChannel theChannel				= null;
			// An index inside the list returns that channel; otherwise the HS channel's WFChannel
			// is returned if that channel is active, and null if not.
			if(nActiveIndex < ((SoftwarePatterns.SubjectNodeArray) HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList).Count && nActiveIndex >= 0)
			{
				if(nActiveIndex >= 0)
				{
					theChannel = (HWServerConnection.ServerStateNode_CameraChannel) ((HWServerConnection.ServerStateNode) (HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList))[nActiveIndex];
				}
			}
			else if(bHSChannel)
			{
				theChannel = HWServerConnection.ServerStateNode_Root.Instance.Camera.AutoFocusHSChannel.WFChannel;
			}
			return theChannel;
		}

		/// <summary>
		/// Auto-submit for lmsTextbox. Called automatically when there is a pause in typing.
		/// </summary>
		private void lmsTextBox1_TextSubmitted(object sender, System.EventArgs e)
		{
			this.SubmitValues();
		}

		private void lmsTextBox1_KeyPress(object sender, KeyPressEventArgs e)
		{
			// char.IsNumber also admits Unicode number characters other than 0 to 9, which then
			// fail in SubmitValues.
			if( !char.IsNumber( e.KeyChar ) && e.KeyChar != SingleAdvancedCameraFeatureControl3.BACKSPACE && e.KeyChar != '.' && e.KeyChar != ',' && e.KeyChar != '-')
			{
				e.Handled = true;            
			}
		}

		private void lmsCheckBox1_Click(object sender, System.EventArgs e)
		{
			bool bChecked = lmsCheckBox1.Checked;
			// The text box follows the checkbox at once, even when no node has been found yet.
			lmsTextBox1.Enabled = bChecked;
			if(m_CAFData != null)
			{
				m_CAFData.IsEnabled.Value = bChecked;
				m_Observer.Update();
			}
			// The node is read back so that the checkbox and text reflect what the node now holds;
			// with no node, UpdateValues does nothing.
			UpdateValues();

		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer container is disposed here; base.Dispose still runs for both
			// disposing values.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.lmsTextBox1 = new VelmeTro.GUI.RALVONOTextBox();
			this.lmsCheckBox1 = new VelmeTro.GUI.LMSCheckBox();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			this.pictureBox1.Location = new System.Drawing.Point(3, 8);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(16, 16);
			this.pictureBox1.TabIndex = 2;
			this.pictureBox1.TabStop = false;
			// 
			// lmsTextBox1
			// 
			this.lmsTextBox1.AutoSubmit = false;
			this.lmsTextBox1.BackColor = System.Drawing.Color.White;
			this.lmsTextBox1.Border = true;
			this.lmsTextBox1.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
			this.lmsTextBox1.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
			this.lmsTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lmsTextBox1.ColorSignalIfSubmitted = true;
			this.lmsTextBox1.Font = new System.Drawing.Font("Arial", 8F);
			this.lmsTextBox1.ForeColor = System.Drawing.Color.Black;
			this.lmsTextBox1.IsDoubleDigit = false;
			this.lmsTextBox1.IsIntDigit = false;
			this.lmsTextBox1.LMSContextMenu = null;
			this.lmsTextBox1.Location = new System.Drawing.Point(190, 5);
			this.lmsTextBox1.Name = "lmsTextBox1";
			this.lmsTextBox1.SignalColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(68)))), ((int)(((byte)(41)))));
			this.lmsTextBox1.SignalInterval = 100;
			this.lmsTextBox1.Size = new System.Drawing.Size(60, 20);
			this.lmsTextBox1.SubmitInterval = 2000;
			this.lmsTextBox1.SubmitTextOnLostFocus = true;
			this.lmsTextBox1.TabIndex = 1;
			this.lmsTextBox1.Text = "0";
			this.lmsTextBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.lmsTextBox1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.lmsTextBox1_KeyPress);
			this.lmsTextBox1.TextSubmitted += new System.EventHandler(this.lmsTextBox1_TextSubmitted);
			// 
			// lmsCheckBox1
			// 
			this.lmsCheckBox1.BackColor = System.Drawing.Color.Transparent;
			this.lmsCheckBox1.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsCheckBox1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
			this.lmsCheckBox1.LMSContextMenu = null;
			this.lmsCheckBox1.Location = new System.Drawing.Point(20, 5);
			this.lmsCheckBox1.Name = "lmsCheckBox1";
			this.lmsCheckBox1.Size = new System.Drawing.Size(167, 21);
			this.lmsCheckBox1.TabIndex = 0;
			this.lmsCheckBox1.Text = "Feature 3";
			this.lmsCheckBox1.UseVisualStyleBackColor = true;
			this.lmsCheckBox1.Click += new System.EventHandler(this.lmsCheckBox1_Click);
			// 
			// SingleAdvancedCameraFeatureControl3
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.lmsTextBox1);
			this.Controls.Add(this.lmsCheckBox1);
			this.Name = "SingleAdvancedCameraFeatureControl3";
			this.Size = new System.Drawing.Size(255, 32);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
