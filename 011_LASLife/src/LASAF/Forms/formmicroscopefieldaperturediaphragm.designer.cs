using System;
using SoftwarePatterns;
using HWServerConnection;
using BRABETIX;
using System.Drawing;

namespace LASAF.Forms
{
	public class FormMicroscopeFieldApertureDiaphragm : VelmeTro.GUI.LMSForm
	{
		/// <summary>
		/// Creates a new Field/Aperture Diaphragm GUI object.
		/// </summary>
		public FormMicroscopeFieldApertureDiaphragm()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();

			// set the button defaults
			MaximizeButton = false; // deactivates the maximize button
			MinimizeButton = false; // deactivates the minimize button

			// create an observer
			CreateObserver();

			// Get field/aperture ranges
			GetRanges();

			// Load list of IL field shapes
			LoadILShapeList();

			// create the module
			enabler = new LASLife.Modules.ScanDependentEnabler(lmsBackPanel);
			enabler.Continuous = false;

			// get the current mode (transmitted or reflected)
			m_eLightMode = (EMicroscopeLightModes)ServerStateNode_Root.Instance.Microscope.LightControl.ActiveLightMode.Value;
			
			// Adjust dialog content
			UpdateValues(m_eLightMode);

			// Adjust tlil lamp switch
			UpdateTLILLampSwitch();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// remove the observer
			if (m_Observer!= null)
			{
				m_Observer.UpdateEvent -= new ObserverUpdateHandler(OnUpdateObserver);
				m_Observer.Dispose();
				m_Observer = null;
			}
			base.Dispose(disposing);
		}

		#region User Methods
		/// <summary>
		/// Creates observer object
		/// </summary>
		void CreateObserver()
		{
			// create observer instance
			m_Observer = SubjectManager.CreateObserver("MicroscopeFieldApertureDiaphragmDialog");

			// create update handler
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);

			// register entries to the observer
			m_Observer.Register(ServerStateNode_Root.Instance.Microscope.LightControl.ILApertureValue);
			m_Observer.Register(ServerStateNode_Root.Instance.Microscope.LightControl.TLApertureValue);
			m_Observer.Register(ServerStateNode_Root.Instance.Microscope.LightControl.ILFieldValue);
			m_Observer.Register(ServerStateNode_Root.Instance.Microscope.LightControl.TLFieldValue);
			m_Observer.Register(ServerStateNode_Root.Instance.Microscope.LightControl.ActiveLightMode);
			m_Observer.Register(ServerStateNode_Root.Instance.Microscope.SlotPosition);
			m_Observer.Register(ServerStateNode_Root.Instance.Microscope.LightControl.ApertureAdjustable);
			m_Observer.Register(ServerStateNode_Root.Instance.Microscope.LightControl.ApertureAvailable);
			m_Observer.Register(ServerStateNode_Root.Instance.Microscope.LightControl.FieldDiaphragmAvailable);
			m_Observer.Register(ServerStateNode_Root.Instance.Microscope.LightControl.HasTLILLampSwitch);
			m_Observer.Register(ServerStateNode_Root.Instance.Microscope.LightControl.IsTLILLampSwitchModeAdjustable);
			m_Observer.Register(ServerStateNode_Root.Instance.Microscope.LightControl.TLILLampSwitchMode);
		}

		/// <summary>
		/// Get possible aperture/field value range from server
		/// </summary>
		void GetRanges()
		{
			int nMinValue = 0;
			int nMaxValue = 0;

			// Aperture range for il
			nMinValue = ServerStateNode_Root.Instance.Microscope.LightControl.ILApertureRangeMin.Value;
			nMaxValue = ServerStateNode_Root.Instance.Microscope.LightControl.ILApertureRangeMax.Value;
			m_szILApertureRange = new System.Drawing.Point( nMinValue, nMaxValue );

			// Field range for il
			nMinValue = ServerStateNode_Root.Instance.Microscope.LightControl.ILFieldRangeMin.Value;
			nMaxValue = ServerStateNode_Root.Instance.Microscope.LightControl.ILFieldRangeMax.Value;
			m_szILFieldRange = new System.Drawing.Point( nMinValue, nMaxValue );

			// Aperture range for tl
			nMinValue = ServerStateNode_Root.Instance.Microscope.LightControl.TLApertureRangeMin.Value;
			nMaxValue = ServerStateNode_Root.Instance.Microscope.LightControl.TLApertureRangeMax.Value;
			m_szTLApertureRange = new System.Drawing.Point( nMinValue, nMaxValue );

			// Field range for tl
			nMinValue = ServerStateNode_Root.Instance.Microscope.LightControl.TLFieldRangeMin.Value;
			nMaxValue = ServerStateNode_Root.Instance.Microscope.LightControl.TLFieldRangeMax.Value;
			m_szTLFieldRange = new System.Drawing.Point( nMinValue, nMaxValue );
		}

		void LoadILShapeList()
		{
			// Load field shape list
			m_aILFieldShapeList = (System.Array)ServerStateNode_Root.Instance.Microscope.LightControl.ILFieldShapeList.Get();

			// As this list may end with empty shapes (when DMI has divers shape cases)
			// we must remove these uninterresting shapes at the end of the field shape list!
			int nIndex = 0;
			int nCount = m_aILFieldShapeList.GetLength(0);
			if ( (nCount>0) )
			{
				string strTmp1 = (string)m_aILFieldShapeList.GetValue( 0 );
				for(nIndex=0; nIndex<nCount; nIndex++)
				{
					string strTmp2 = (string)m_aILFieldShapeList.GetValue( nIndex );
					if ( strTmp2 != strTmp1 )
					{
						m_nILFieldShapeLimiter = nIndex;
						nIndex = nCount;
					}
				}
			}
		}

		/// <summary>
		/// Update diaphragm dialog
		/// </summary>
		/// <param name="eMicroscopeLightMode"></param>
		void UpdateValues(EMicroscopeLightModes eMicroscopeLightMode)
		{
			// Mode has changed - we must adjust the field and aperture values
			SetTrackbarApertureRange(eMicroscopeLightMode);
			SetTrackbarFieldRange(eMicroscopeLightMode);
			// Update field and aperture values
			UpdateApertureValue(eMicroscopeLightMode);
			UpdateFieldValue(eMicroscopeLightMode);
			// Disable/enable aperture control depending on ApertureAdjustable flag
			AdjustApertureControlVisibility();
			// Disable/enable field diaphragm control depending on FieldDiaphragmAvailable flag
			AdjustFieldDiaphragmControlVisibility();
			// Update label text
			UpdateTextLabel(eMicroscopeLightMode);
		}

		/// <summary>
		/// Update label for field/aperture diaphragm
		/// </summary>
		/// <param name="eMicroscopeLightMode"></param>
		void UpdateTextLabel(EMicroscopeLightModes eMicroscopeLightMode)
		{
			switch(eMicroscopeLightMode)
			{
				case EMicroscopeLightModes.eIL :
					lmsLabelField.Text = "IL - Field diaphragm";
					lmsLabelAperture.Text = "IL - Aperture diaphragm";
					break;
				case EMicroscopeLightModes.eTL :
					lmsLabelField.Text = "TL - Field diaphragm";
					lmsLabelAperture.Text = "TL - Aperture diaphragm";
					break;
			}
		}

		/// <summary>
		/// Update tltl label
		/// </summary>
		void UpdateTLILLampSwitch()
		{
			// Do we have a lamp switch supported by the current microscope?
			bool bHasTLILLampSwitch = ServerStateNode_Root.Instance.Microscope.LightControl.HasTLILLampSwitch.Value;
			// Is lamp switch current esnabled by the microscope?
			bool bIsTLILLampSwitchModeAdjustable = ServerStateNode_Root.Instance.Microscope.LightControl.IsTLILLampSwitchModeAdjustable.Value;
			// Current mode
			EMicroscopeLightModes eMode = (EMicroscopeLightModes)ServerStateNode_Root.Instance.Microscope.LightControl.TLILLampSwitchMode.Value;
			switch(eMode)
			{
				case EMicroscopeLightModes.eTL :
					lmsBtnTBTL.CheckState = true;
					lmsBtnIBTL.CheckState = false;
					break;
				case EMicroscopeLightModes.eIL :
					lmsBtnTBTL.CheckState = false;
					lmsBtnIBTL.CheckState = true;
					break;
				default :
					lmsBtnTBTL.CheckState = false;
					lmsBtnIBTL.CheckState = false;
					break;
			}

			// Check it
			if (bHasTLILLampSwitch && bIsTLILLampSwitchModeAdjustable )
			{
				// Enable
				lmsToolBar.Enabled = true;
				lmsLabelLampSwitch.Enabled = true;
				lmsToolBar.Visible = true;
				lmsLabelLampSwitch.Visible = true;
			} else {
				// disable
				lmsToolBar.Enabled = false;
				lmsLabelLampSwitch.Enabled = false;
				lmsToolBar.Visible = false;
				lmsLabelLampSwitch.Visible = false;
			}
		}
		/// <summary>
		/// Update aperture control enabled/disabled depending on aperture support
		/// </summary>
		void AdjustApertureControlVisibility()
		{
			bool bEnable = ServerStateNode_Root.Instance.Microscope.LightControl.ApertureAdjustable.Value;
			bool bAvailable = ServerStateNode_Root.Instance.Microscope.LightControl.ApertureAvailable.Value;
			lmsTrackBarAperture.Visible = bAvailable;
			lmsTextBoxAperture.Visible = bAvailable;
			lmsLabelAperture.Visible = bAvailable;

			if(bAvailable)
			{
				lmsTrackBarAperture.Enabled = bEnable;
				lmsTextBoxAperture.Enabled = bEnable;
				lmsLabelAperture.Enabled = bEnable;
			}
		}
		
		/// <summary>
		/// Update field control enabled/disabled depending on field diaphragm support
		/// </summary>
		void AdjustFieldDiaphragmControlVisibility()
		{
			bool bAvailable = ServerStateNode_Root.Instance.Microscope.LightControl.FieldDiaphragmAvailable.Value;

			lmsTrackBarField.Visible = bAvailable;
			lmsTextBoxField.Visible = bAvailable;
			lmsLabelField.Visible = bAvailable;
		}

		/// <summary>
		/// Set trackbar range depending on light mode (INCIDENT_LIGHT/TRANSMITTED_LIGHT)
		/// </summary>
		/// <param name="eMicroscopeLightMode"></param>
		void SetTrackbarFieldRange(EMicroscopeLightModes eMicroscopeLightMode)
		{
			switch(eMicroscopeLightMode)
			{
				case EMicroscopeLightModes.eIL :
					lmsTrackBarField.Minimum = m_szILFieldRange.X;
					lmsTrackBarField.Maximum = m_szILFieldRange.Y;
					break;
				case EMicroscopeLightModes.eTL :
					lmsTrackBarField.Minimum = m_szTLFieldRange.X;
					lmsTrackBarField.Maximum = m_szTLFieldRange.Y;
					break;
			}
		}

		/// <summary>
		///  Set trackbar range depending on light mode (INCIDENT_LIGHT/TRANSMITTED_LIGHT)
		/// </summary>
		/// <param name="eMicroscopeLightMode"></param>
		void SetTrackbarApertureRange(EMicroscopeLightModes eMicroscopeLightMode)
		{
			switch(eMicroscopeLightMode)
			{
				case EMicroscopeLightModes.eIL :
					lmsTrackBarAperture.Minimum = m_szILApertureRange.X;
					lmsTrackBarAperture.Maximum = m_szILApertureRange.Y;
					break;
				case EMicroscopeLightModes.eTL :
					lmsTrackBarAperture.Minimum = m_szTLApertureRange.X;
					lmsTrackBarAperture.Maximum = m_szTLApertureRange.Y;
					break;
			}
		}

		/// <summary>
		/// Update field
		/// </summary>
		/// <param name="eMicroscopeLightMode"></param>
		void UpdateFieldValue(EMicroscopeLightModes eMicroscopeLightMode)
		{
			int nValue = 0;
			// get value from server
			if ( EMicroscopeLightModes.eIL == eMicroscopeLightMode )
			{
				nValue = ServerStateNode_Root.Instance.Microscope.LightControl.ILFieldValue.Value;
			}
			else
			{
				nValue = ServerStateNode_Root.Instance.Microscope.LightControl.TLFieldValue.Value;
			}
			DisplayFieldValue( ref nValue, eMicroscopeLightMode );
		}

		/// <summary>
		/// Display current field diaphragm positionsetting
		/// </summary>
		/// <param name="nValue"></param>
		/// <param name="eMicroscopeLightMode"></param>
		void DisplayFieldValue(ref int nValue, EMicroscopeLightModes eMicroscopeLightMode)
		{
			// Update trackbar
			string strShape = "";
			int nTrackerValueWithoutEvent = nValue;
			if ( (nValue>=lmsTrackBarField.Minimum) && (nValue<lmsTrackBarField.Maximum+1) )
			{
				lmsTrackBarField.ValueWithoutEvent = nValue;
				// is the light mode reflected light, then adjust field value with needed shape!
				if ( (EMicroscopeLightModes.eIL==eMicroscopeLightMode) && 
					(m_aILFieldShapeList.GetLength(0)>0) && (nValue<=m_aILFieldShapeList.GetLength(0) ) )
				{
					strShape = (string)m_aILFieldShapeList.GetValue( nValue-1 );
					if ( (nValue<=m_nILFieldShapeLimiter) )
					{
						nTrackerValueWithoutEvent = nValue;
					}
					else
					{
						nTrackerValueWithoutEvent = nValue - m_nILFieldShapeLimiter;
					}
				}
				// Set textbox's text
				lmsTextBoxField.Text = nTrackerValueWithoutEvent.ToString();
				lmsTextBoxField.Shape = strShape;
				lmsTextBoxField.Invalidate();
			}
		}

		/// <summary>
		/// Update aperture
		/// </summary>
		/// <param name="eMicroscopeLightMode"></param>
		void UpdateApertureValue(EMicroscopeLightModes eMicroscopeLightMode)
		{
			int nValue = 0;
			// get value from server
			if ( EMicroscopeLightModes.eIL == eMicroscopeLightMode )
			{
				nValue = ServerStateNode_Root.Instance.Microscope.LightControl.ILApertureValue.Value;
			}
			else
			{
				nValue = ServerStateNode_Root.Instance.Microscope.LightControl.TLApertureValue.Value;
			}
			DisplayApertureValue( ref nValue, eMicroscopeLightMode );
		}

		/// <summary>
		/// Display current aperture
		/// </summary>
		/// <param name="nValue"></param>
		/// <param name="eMicroscopeLightMode"></param>
		void DisplayApertureValue(ref int nValue, EMicroscopeLightModes eMicroscopeLightMode)
		{
			// Update trackbar
			if ( (nValue>=lmsTrackBarAperture.Minimum) && (nValue<lmsTrackBarAperture.Maximum+1) )
			{
				lmsTrackBarAperture.ValueWithoutEvent = nValue;
				// Set textbox's text
				lmsTextBoxAperture.Text = nValue.ToString();
			}
		}
		#endregion
		#region Event Handlers
		/// <summary>
		/// Update handler for observer.
		/// </summary>
		/// <param name="sender">Event sender</param>
		/// <param name="e">Event data</param>
		void OnUpdateObserver(object sender, EventArgs e)
		{
			// aperture IL
			if( m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Microscope.LightControl.ILApertureValue) )
			{
				UpdateApertureValue(m_eLightMode);
			}
			// aperture TL
			if( m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Microscope.LightControl.TLApertureValue) )
			{
				UpdateApertureValue(m_eLightMode);
			}
			// field IL
			if( m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Microscope.LightControl.ILFieldValue) )
			{
				UpdateFieldValue(m_eLightMode);
			}
			// field TL
			if( m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Microscope.LightControl.TLFieldValue) )
			{
				UpdateFieldValue(m_eLightMode);
			}
			// light mode -> action changed
			if( m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Microscope.SlotPosition) )
			{
				m_eLightMode = (EMicroscopeLightModes)ServerStateNode_Root.Instance.Microscope.LightControl.ActiveLightMode.Value;
				// get limits (if slotposition is tl on scanner it returns max range)
				GetRanges();
				UpdateValues(m_eLightMode);
			}
			// light mode -> real change
			if( m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Microscope.LightControl.ActiveLightMode) )
			{
				m_eLightMode = (EMicroscopeLightModes)ServerStateNode_Root.Instance.Microscope.LightControl.ActiveLightMode.Value;
				// get limits (if slotposition is tl on scanner it returns max range)
				GetRanges();
				UpdateValues(m_eLightMode);
			}
			// is aperture diaphragm adjustable?
			if ( (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Microscope.LightControl.ApertureAdjustable) || 
				(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Microscope.LightControl.ApertureAvailable ))) )
			{
				AdjustApertureControlVisibility();
			}
			// tl/il lamp switch
			if( (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Microscope.LightControl.HasTLILLampSwitch) ||
				(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Microscope.LightControl.IsTLILLampSwitchModeAdjustable)) ||
				(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Microscope.LightControl.TLILLampSwitchMode))) )
			{
				UpdateTLILLampSwitch();
			}
		}

		/// <summary>
		/// Field trackbar's  value changed event handler.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void lmsTrackBarField_ValueChanged(object sender, EventArgs e)
		{
			// position changed -> update microscope
			int nValue = lmsTrackBarField.Value;
			if ( EMicroscopeLightModes.eTL == m_eLightMode )
			{
				ServerStateNode_Root.Instance.Microscope.LightControl.TLFieldValue.Value = nValue;
			}
			else
			{
				ServerStateNode_Root.Instance.Microscope.LightControl.ILFieldValue.Value = nValue;
			}
			m_Observer.Update();

			DisplayFieldValue( ref nValue, m_eLightMode );
		}

		/// <summary>
		/// Aperture trackbar's value changed event handler
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void lmsTrackBarAperture_ValueChanged(object sender, EventArgs e)
		{
			// position changed -> update microscope
			int nValue = lmsTrackBarAperture.Value;
			if ( EMicroscopeLightModes.eTL == m_eLightMode )
			{
				ServerStateNode_Root.Instance.Microscope.LightControl.TLApertureValue.Value = nValue;
			}
			else
			{
				ServerStateNode_Root.Instance.Microscope.LightControl.ILApertureValue.Value = nValue;
			}
			m_Observer.Update();

			DisplayApertureValue( ref nValue, m_eLightMode );
		}

		/// <summary>
		/// Toolbar button 'tl/il' clicked event handler.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void m_ToolBar_ButtonClick(object sender, EventArgs e)
		{
			VelmeTro.GUI.LMSToolBar.ToolBarBtnClickEventArgs sb = (VelmeTro.GUI.LMSToolBar.ToolBarBtnClickEventArgs)e;
			int nIndex = sb.Button.Index;

			// TL button clicked?
			if ( nIndex == (int)ButtonIndex.TL )
			{
				lmsBtnTBTL.CheckState = true;
				lmsBtnIBTL.CheckState = false;
				ServerStateNode_Root.Instance.Microscope.LightControl.TLILLampSwitchMode.Set( (int)EMicroscopeLightModes.eTL );
				m_Observer.Update();
			}
			else
				// IL button clicked?
				if ( nIndex == (int)ButtonIndex.IL )
			{
				lmsBtnTBTL.CheckState = false;
				lmsBtnIBTL.CheckState = true;
				ServerStateNode_Root.Instance.Microscope.LightControl.TLILLampSwitchMode.Set( (int)EMicroscopeLightModes.eIL );
				m_Observer.Update();
			}
		}
		#endregion

		/// <summary>
		/// 			Required designer variable.
		/// 		
		/// </summary>

		VelmeTro.GUI.RALVONOPanel lmsBackPanel;
		VelmeTro.GUI.RALVONOTrackBar lmsTrackBarField;
		VelmeTro.GUI.RALVONOTrackBar lmsTrackBarAperture;
		RALVONOShapedTextBox lmsTextBoxField;
		VelmeTro.GUI.LMSLabel lmsTextBoxAperture;
		VelmeTro.GUI.LMSLabel lmsLabelField;
		VelmeTro.GUI.LMSLabel lmsLabelAperture;
		VelmeTro.GUI.LMSLabel lmsLabelLampSwitch;
		VelmeTro.SubControls.ToolBarBtn lmsBtnTBTL;
		VelmeTro.SubControls.ToolBarBtn lmsBtnIBTL;
		private System.Windows.Forms.ToolTip m_tip;
		VelmeTro.GUI.LMSToolBar lmsToolBar;

		EMicroscopeLightModes m_eLightMode = EMicroscopeLightModes.eIL;
		Point m_szILApertureRange = new Point(0,0);
		Point m_szTLApertureRange = new Point(0,0);
		Point m_szILFieldRange = new Point(0,0);
		Point m_szTLFieldRange = new Point(0,0);

		// observer for microscope configuration changes
		IObserver m_Observer;
		// field shape list (IL)
		System.Array m_aILFieldShapeList;
		// Limiter for field shapes (we have some 'empty' shaped fields in DMI)
		// Example: Shapes are ['M' 'P' '' '' '' '' '' ] where we have 7 positions!
		// so we must remove all 'empty' shapes, thus we return shape count=2 (M, P) and "2" as offset for the displayed field value (only in "light mode" IL)!
		int m_nILFieldShapeLimiter = 1;

		enum ButtonIndex { TL, IL};

		LASLife.Modules.ScanDependentEnabler enabler;
		
		void InitializeComponent()
		{
			this.lmsTrackBarField = new VelmeTro.GUI.RALVONOTrackBar();
			this.lmsTrackBarAperture = new VelmeTro.GUI.RALVONOTrackBar();
			this.lmsTextBoxField = new RALVONOShapedTextBox();
			this.lmsTextBoxAperture = new VelmeTro.GUI.LMSLabel();
			this.lmsLabelField = new VelmeTro.GUI.LMSLabel();
			this.lmsLabelAperture = new VelmeTro.GUI.LMSLabel();
			this.m_tip = new System.Windows.Forms.ToolTip();
			this.lmsBtnTBTL = new VelmeTro.SubControls.ToolBarBtn();
			this.lmsBtnIBTL = new VelmeTro.SubControls.ToolBarBtn();
			this.lmsToolBar = new VelmeTro.GUI.LMSToolBar();
			this.lmsLabelLampSwitch = new VelmeTro.GUI.LMSLabel();
			this.lmsBackPanel = new VelmeTro.GUI.RALVONOPanel();
			((System.ComponentModel.ISupportInitialize)(this.MinimizeBtnBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.MaximizeBtnBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.CloseBtnBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lmsTrackBarField)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lmsTrackBarAperture)).BeginInit();
			this.SuspendLayout();
			// 
			// MinimizeBtnBox
			// 
			this.MinimizeBtnBox.Location = new System.Drawing.Point(245, 5);
			// 
			// MaximizeBtnBox
			// 
			this.MaximizeBtnBox.Location = new System.Drawing.Point(262, 5);
			// 
			// CloseBtnBox
			// 
			this.CloseBtnBox.Location = new System.Drawing.Point(279, 5);
			// 
			// lmsTrackBarField
			// 
			this.lmsTrackBarField.AutoSize = false;
			this.lmsTrackBarField.CursorUser = System.Windows.Forms.Cursors.Default;
			this.lmsTrackBarField.FillColor = System.Drawing.Color.Empty;
			this.lmsTrackBarField.GradientFillColor_1 = System.Drawing.Color.Empty;
			this.lmsTrackBarField.GradientFillColor_2 = System.Drawing.Color.Empty;
			this.lmsTrackBarField.IsSizeable = false;
			this.lmsTrackBarField.LMSContextMenu = null;
			this.lmsTrackBarField.Location = new System.Drawing.Point(5, 22);
			this.lmsTrackBarField.Maximum = 10;
			this.lmsTrackBarField.Minimum = 0;
			this.lmsTrackBarField.Name = "lmsTrackBarField";
			this.lmsTrackBarField.RangeHeight = 6;
			this.lmsTrackBarField.RangeLength = 150;
			this.lmsTrackBarField.ShowFocus = true;
			this.lmsTrackBarField.Size = new System.Drawing.Size(229, 24);
			this.lmsTrackBarField.TabIndex = 7;
			this.lmsTrackBarField.TrackerHeight = 10;
			this.lmsTrackBarField.TrackerPos = 10;
			this.lmsTrackBarField.TrackerWidth = 10;
			this.lmsTrackBarField.TransparentBackround = true;
			this.lmsTrackBarField.TransparentRangeBackground = false;
			this.lmsTrackBarField.UseOptimalSize = false;
			this.lmsTrackBarField.ValueWithoutEvent = 0;
			this.lmsTrackBarField.ValueChanged += new System.EventHandler(this.lmsTrackBarField_ValueChanged);
			// 
			// lmsTrackBarAperture
			// 
			this.lmsTrackBarAperture.AutoSize = false;
			this.lmsTrackBarAperture.CursorUser = System.Windows.Forms.Cursors.Default;
			this.lmsTrackBarAperture.FillColor = System.Drawing.Color.Empty;
			this.lmsTrackBarAperture.GradientFillColor_1 = System.Drawing.Color.Empty;
			this.lmsTrackBarAperture.GradientFillColor_2 = System.Drawing.Color.Empty;
			this.lmsTrackBarAperture.IsSizeable = false;
			this.lmsTrackBarAperture.LMSContextMenu = null;
			this.lmsTrackBarAperture.Location = new System.Drawing.Point(5, 72);
			this.lmsTrackBarAperture.Maximum = 10;
			this.lmsTrackBarAperture.Minimum = 0;
			this.lmsTrackBarAperture.Name = "lmsTrackBarAperture";
			this.lmsTrackBarAperture.RangeHeight = 6;
			this.lmsTrackBarAperture.RangeLength = 150;
			this.lmsTrackBarAperture.ShowFocus = true;
			this.lmsTrackBarAperture.Size = new System.Drawing.Size(229, 24);
			this.lmsTrackBarAperture.TabIndex = 8;
			this.lmsTrackBarAperture.TrackerHeight = 10;
			this.lmsTrackBarAperture.TrackerPos = 10;
			this.lmsTrackBarAperture.TrackerWidth = 10;
			this.lmsTrackBarAperture.TransparentBackround = true;
			this.lmsTrackBarAperture.TransparentRangeBackground = false;
			this.lmsTrackBarAperture.UseOptimalSize = false;
			this.lmsTrackBarAperture.ValueWithoutEvent = 0;
			this.lmsTrackBarAperture.ValueChanged += new System.EventHandler(this.lmsTrackBarAperture_ValueChanged);
			// 
			// lmsTextBoxField
			// 
			this.lmsTextBoxField.BackColor = System.Drawing.Color.White;
			this.lmsTextBoxField.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lmsTextBoxField.Font = new System.Drawing.Font("Arial", 8.0F);
			this.lmsTextBoxField.ForeColor = System.Drawing.Color.Black;
			this.lmsTextBoxField.LMSContextMenu = null;
			this.lmsTextBoxField.Location = new System.Drawing.Point(241, 24);
			this.lmsTextBoxField.Name = "lmsTextBoxField";
			this.lmsTextBoxField.Size = new System.Drawing.Size(49, 20);
			this.lmsTextBoxField.TabIndex = 9;
			this.lmsTextBoxField.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lmsTextBoxAperture
			// 
			this.lmsTextBoxAperture.BackColor = System.Drawing.Color.White;
			this.lmsTextBoxAperture.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lmsTextBoxAperture.Font = new System.Drawing.Font("Arial", 8.0F);
			this.lmsTextBoxAperture.ForeColor = System.Drawing.Color.Black;
			this.lmsTextBoxAperture.LMSContextMenu = null;
			this.lmsTextBoxAperture.Location = new System.Drawing.Point(242, 73);
			this.lmsTextBoxAperture.Name = "lmsTextBoxAperture";
			this.lmsTextBoxAperture.Size = new System.Drawing.Size(49, 20);
			this.lmsTextBoxAperture.TabIndex = 10;
			this.lmsTextBoxAperture.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lmsLabelField
			// 
			this.lmsLabelField.AutoSize = true;
			this.lmsLabelField.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
			this.lmsLabelField.BorderVisible = false;
			this.lmsLabelField.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsLabelField.LMSContextMenu = null;
			this.lmsLabelField.Location = new System.Drawing.Point(12, 3);
			this.lmsLabelField.Name = "lmsLabelField";
			this.lmsLabelField.Size = new System.Drawing.Size(96, 13);
			this.lmsLabelField.TabIndex = 11;
			this.lmsLabelField.Text = "IL - Field diaphragm";
			// 
			// lmsLabelAperture
			// 
			this.lmsLabelAperture.AutoSize = true;
			this.lmsLabelAperture.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
			this.lmsLabelAperture.BorderVisible = false;
			this.lmsLabelAperture.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsLabelAperture.LMSContextMenu = null;
			this.lmsLabelAperture.Location = new System.Drawing.Point(15, 52);
			this.lmsLabelAperture.Name = "lmsLabelAperture";
			this.lmsLabelAperture.Size = new System.Drawing.Size(117, 13);
			this.lmsLabelAperture.TabIndex = 12;
			this.lmsLabelAperture.Text = "IL - Aperture diaphragm";
			// 
			// lmsLabelLampSwitch
			// 
			this.lmsLabelLampSwitch.AutoSize = true;
			this.lmsLabelLampSwitch.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsLabelLampSwitch.LMSContextMenu = null;
			this.lmsLabelLampSwitch.Location = new System.Drawing.Point(15, this.lmsTrackBarAperture.Bottom + 9);
			this.lmsLabelLampSwitch.Name = "lmsLabelLampSwitch";
			this.lmsLabelLampSwitch.Size = new System.Drawing.Size(100, 13);
			this.lmsLabelLampSwitch.TabIndex = 12;
			this.lmsLabelLampSwitch.Text = "Change illumination axis";
			// 
			// lmsBtnIBTL
			// 
			this.lmsBtnIBTL.Style = VelmeTro.SubControls.ToolBarBtnStyle.ToggleButton;
			this.lmsBtnIBTL.Text = "IL";
			this.lmsBtnIBTL.Index = 1;
			this.lmsBtnIBTL.CheckState = false;
			this.lmsBtnIBTL.Enabled = true;
			this.lmsBtnIBTL.Tag = "IL";
			this.m_tip.SetToolTip(this.lmsBtnIBTL, "Incident Light Axis");
			// 
			// lmsBtnTBTL
			// 
			this.lmsBtnTBTL.Style = VelmeTro.SubControls.ToolBarBtnStyle.ToggleButton;
			this.lmsBtnTBTL.Text = "TL";
			this.lmsBtnTBTL.Index = 0;
			this.lmsBtnTBTL.CheckState = false;
			this.lmsBtnTBTL.Enabled = true;
			this.lmsBtnTBTL.Tag = "TL";
			this.m_tip.SetToolTip(this.lmsBtnTBTL, "Transmitted Light Axis");
			// 
			// lmsToolBar
			// 
			this.lmsToolBar.Name = "lmsToolBar";
			this.lmsToolBar.ButtonSize = VelmeTro.SubControls.ToolBarBtnSize.Normal;
			this.lmsToolBar.Buttons.AddRange(new VelmeTro.SubControls.ToolBarBtn[] {
																								 this.lmsBtnTBTL,
																								 this.lmsBtnIBTL});
			this.lmsToolBar.Controls.AddRange(new VelmeTro.SubControls.ToolBarBtn[] {
																								 this.lmsBtnTBTL,
																								 this.lmsBtnIBTL});
			this.lmsToolBar.Font = VelmeTro.General.FontHelper.GetUnivers57Font(8f, System.Drawing.FontStyle.Bold);
			this.lmsToolBar.Location = new System.Drawing.Point(lmsLabelLampSwitch.Right+15, this.lmsTrackBarAperture.Bottom + 5);
			this.lmsToolBar.Size = new System.Drawing.Size(50, 22);
			this.lmsToolBar.Columns = 2;
			this.lmsToolBar.Rows = 1;
			this.lmsToolBar.ButtonClick += new System.EventHandler(this.m_ToolBar_ButtonClick);
			this.lmsToolBar.Visible = true;
			// 
			// lmsBackPanel
			// 
			this.lmsBackPanel.AutoSize = true;
			this.lmsBackPanel.Location = new System.Drawing.Point(4, 24);
			// 
			// FormMicroscopeFieldApertureDiaphragm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(305, 154);
			this.lmsBackPanel.Controls.Add(this.lmsLabelLampSwitch);
			this.lmsBackPanel.Controls.Add(this.lmsToolBar);
			this.lmsBackPanel.Controls.Add(this.lmsLabelAperture);
			this.lmsBackPanel.Controls.Add(this.lmsLabelField);
			this.lmsBackPanel.Controls.Add(this.lmsTextBoxAperture);
			this.lmsBackPanel.Controls.Add(this.lmsTextBoxField);
			this.lmsBackPanel.Controls.Add(this.lmsTrackBarAperture);
			this.lmsBackPanel.Controls.Add(this.lmsTrackBarField);
			this.Controls.Add(this.lmsBackPanel);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormMicroscopeFieldApertureDiaphragm";
			this.Resizeable = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Text = "Microscope - Field/Aperture Diaphragm Control";
			((System.ComponentModel.ISupportInitialize)(this.MinimizeBtnBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.MaximizeBtnBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.CloseBtnBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lmsTrackBarField)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lmsTrackBarAperture)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
