/*
 * Builds the child controls of a camera-settings panel and paints the separator lines between its
 * groups. CreateControls is the entry point. It calls every Create method, then wraps the controls
 * those methods collected in m_ScanObserverdControlList in one ScanDependentEnabler, then runs the
 * Init and Update steps, a layout pass and a value refresh. Binning and fluorochrome combo boxes
 * get their own enablers instead of joining the shared list. OnPaint decides which separators to
 * draw from control visibility, two flags and a server-state value, and OnResize relays the layout
 * unless an animation flag is set.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using VelmeTro.GUI;
using VelmeTro.SubControls;
using VelmeTro.General;


namespace LASLife.Modules
{
	public partial class ModuleImageWF : VelmeTro.GUI.LMSControlPanel
	{
		#region Drawing

		/// <summary>
		/// Every separator spans the client width inset 10 px on each side, so a 250 px wide panel
		/// gets lines from x=10 to x=240.
		/// </summary>
		protected override void OnPaint( PaintEventArgs e )
		{
			base.OnPaint (e);
			Graphics g = e.Graphics;
			// The pen is created on each paint and disposed at the end of the method.
			Pen pen = new Pen( LMSColor.DustyGray );
			// Only one line is drawn here, 7 px below its combo box: the colour-capture combo wins
			// when visible, and the binning combo is used only as the fallback.
			if (m_cbColorCaptureMode.Visible)
				g.DrawLine( pen, this.ClientRectangle.Left + 10, m_cbColorCaptureMode.Bottom + 7,
					this.ClientRectangle.Right - 10, m_cbColorCaptureMode.Bottom + 7 );
			else if (m_ComboBoxBinning.Visible)
				g.DrawLine( pen, this.ClientRectangle.Left + 10, m_ComboBoxBinning.Bottom + 7,
					this.ClientRectangle.Right - 10, m_ComboBoxBinning.Bottom + 7 );
			// A separator 5 px above the histogram is drawn only once a histogram object exists.
			if (m_Histogram != null)
			{
				g.DrawLine( pen, this.ClientRectangle.Left + 10, m_Histogram.Top - 5,
					this.ClientRectangle.Right - 10, m_Histogram.Top - 5 );
			}
			// Follows the m_bShowRGBControls flag rather than the panel's own visibility.
			if (m_bShowRGBControls)
			{
				g.DrawLine( pen, this.ClientRectangle.Left + 10, m_PanelRGBControls.Top - 5,
					this.ClientRectangle.Right - 10, m_PanelRGBControls.Top - 5 );
			}
			// Reads the global server state tree on every repaint; only an ATLMode value of
			// exactly 30 adds the line above the exposure track bar.
			if (HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Value == 30)
			{
				g.DrawLine( pen, this.ClientRectangle.Left + 10, m_TrackBarExposure.Top - 5,
					this.ClientRectangle.Right - 10, m_TrackBarExposure.Top - 5 );
			}
			pen.Dispose();
		}
		#endregion

		#region Overrides

		/// <summary>
		/// Layout is skipped while m_bDoAnimation is set, so resizes during an animation do not
		/// move the child controls.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			if(!m_bDoAnimation)
				ResizeControls();
		}

		/// <summary>
		/// Only forwards to the base class; no extra work happens on visibility changes.
		/// </summary>
		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged (e);
		}

		#endregion

		#region UserInterface

		/// <summary>
		/// Each call adds another ExpandFinished subscription, so calling it twice would run the
		/// handler twice per expand.
		/// </summary>
		protected void InitControl()
		{
			// Initialize base class properties
			this.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleImageWF_Caption");
			this.Name = "ModuleImageWF";
			this.ExpandFinished += new EventHandler(ModuleImageWF_ExpandFinished);
				
		}

		/// <summary>
		/// The order matters: the Create methods must run first because they fill
		/// m_ScanObserverdControlList and assign the fields that the Init, Update and layout steps
		/// use.
		/// </summary>
		protected void CreateControls()
		{
			CreateComboBinning();
			CreateToolBarButtons();
			CreateExposureControls();
			CreateComboFluorochromes();
			CreateGainControls();
			CreateEMGainControls();
			CreateIntensityControls();
			CreateColorControls();
			CreateBrightnessControls();	
			CreateGammaControls();
			CreateOverlapModeControls();
			CreateRGBCameraControls();
			
			//add controls to ScanDependentEnabler Object
			m_MyScanDependentEnabler = new ScanDependentEnabler( m_ScanObserverdControlList );
			m_MyScanDependentEnabler.Continuous = false;
			
			InitBinningControls();
			InitExposureControls();
			InitFluorochromesControl();
			InitGainControls();
			InitEMGainControls();
			InitIntensityControls();
			InitZoomControls();
			InitColorControls();
			InitBrightnessControls();
			InitGammaControls();
			InitOverlapModeControls();
			InitRGBCameraControls();
			
			UpdateMiniToolBar();
			UpdateAdvancedCameraFeaturesActiveState();
			
			// Layout runs before UpdateValues and UpdateAutoExposureControls, so values are
			// written into controls that are already positioned.
			ResizeControls();

			UpdateValues();
			UpdateAutoExposureControls();
		}

		/// <summary>
		/// The label is not read-only or scan-managed; only the combo box gets an enabler, and it
		/// is a separate one, not part of the shared list.
		/// </summary>
		protected void CreateComboBinning()
		{
			m_LabelBinning = new LMSLabel();
			m_LabelBinning.Name = "m_LabelBinning";
			m_LabelBinning.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			m_LabelBinning.TextAlign = ContentAlignment.MiddleLeft;
			m_LabelBinning.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleImageWF_Binning");

			m_ComboBoxBinning = new LMSComboBox();
			m_ComboBoxBinning.Name = "m_ComboBoxBinning";
			m_ComboBoxBinning.ReadOnly = true;
			//binning isnt aviable for scanning
			m_ComboBoxBinning.SelectedIndexChanged += new EventHandler(m_ComboBoxBinning_SelectedIndexChanged);	
			enablerBinning= new ScanDependentEnabler(m_ComboBoxBinning);

			Controls.Add(m_LabelBinning);
			Controls.Add(m_ComboBoxBinning);
		}

		/// <summary>
		/// One ToolTip instance serves all buttons. Each button gets an Index matching its position
		/// in the AddRange arrays (0 to 6) and a Tag string for telling them apart.
		/// </summary>
		protected void CreateToolBarButtons()
		{
			ToolTip toolTip = new ToolTip();

			ToolBarBtn btnExposureAuto   = new ToolBarBtn();
			ToolBarBtn btnExposureSame   = new ToolBarBtn();
			// Histogram, RGB and shading-correction buttons are kept in fields; the other buttons
			// stay local and are reachable only through the toolbar.
			btnHistogram = new ToolBarBtn();
			ToolBarBtn btnCameraMore     = new ToolBarBtn();
			ToolBarBtn btnRFC  		     = new ToolBarBtn();
			m_btnRGBControls  	         = new ToolBarBtn();
			m_btnShadingCorrectionControls = new ToolBarBtn();

			m_ToolBar = new LMSToolBar();
			m_ToolBar.Name = "lmsToolBar";
			m_ToolBar.ButtonSize = ToolBarBtnSize.Large;
			// The shading-correction button is added only when online shading correction is
			// supported, giving seven buttons instead of six. Each set goes into both Buttons and
			// Controls.
			if (m_bIsOnlineShadingCorrectionSupported)
			{
				m_ToolBar.Buttons.AddRange(new ToolBarBtn[] {btnExposureAuto, btnExposureSame, btnHistogram,
				btnRFC, btnCameraMore, m_btnRGBControls, m_btnShadingCorrectionControls});
				m_ToolBar.Controls.AddRange(new ToolBarBtn[] {btnExposureAuto, btnExposureSame, btnHistogram,
				btnRFC, btnCameraMore, m_btnRGBControls, m_btnShadingCorrectionControls});
			}
			else
			{
				m_ToolBar.Buttons.AddRange(new ToolBarBtn[] {btnExposureAuto, btnExposureSame, btnHistogram,
				btnRFC, btnCameraMore, m_btnRGBControls});
				m_ToolBar.Controls.AddRange(new ToolBarBtn[] {btnExposureAuto, btnExposureSame, btnHistogram,
				btnRFC, btnCameraMore, m_btnRGBControls});
			}
			m_ToolBar.Font = FontHelper.GetUnivers57Font( 8, FontStyle.Bold );
			// The toolbar has a fixed position and size and is not placed by the layout code in
			// this file.
			m_ToolBar.Location = new System.Drawing.Point(125, 25);
			m_ToolBar.Size = new Size(115, 22);
			m_ToolBar.Columns = 6;
			m_ToolBar.Rows = 1;
			// A single ButtonClick handler serves every button.
			m_ToolBar.ButtonClick += new EventHandler(m_ToolBar_ButtonClick);

			// Exposure Auto button

			btnExposureAuto.Style = ToolBarBtnStyle.Button;
			btnExposureAuto.Text = "";
			btnExposureAuto.Index = 0;
			btnExposureAuto.Image = (Bitmap)ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_AUTOEXPOSE_15x15");
			btnExposureAuto.DisabledImage = (Bitmap)ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_AUTOEXPOSE_15x15_DISABLED");
			btnExposureAuto.CheckState = false;
			btnExposureAuto.Enabled = true;
			btnExposureAuto.Tag = "AutoExposure";
			toolTip.SetToolTip(btnExposureAuto, ResLibrary.ResObj.Instance.GetString("ID_ToolTip_AutoExposure"));

			// Exposure Same button

			btnExposureSame.Style = ToolBarBtnStyle.Button;
			btnExposureSame.Text = "";
			btnExposureSame.Image = (Bitmap)ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_SameExposure_15x15");
			btnExposureSame.DisabledImage = (Bitmap)ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_SameExposure_15x15_disabled");
			btnExposureSame.Index = 1;
			btnExposureSame.CheckState = false;
			btnExposureSame.Enabled = true;
			btnExposureSame.Tag = "SameExposure";
			toolTip.SetToolTip(btnExposureSame, ResLibrary.ResObj.Instance.GetString("ID_ToolTip_SameExposure"));

			// Histogram button

			btnHistogram.Style = ToolBarBtnStyle.Button;
			btnHistogram.Text = "";
			btnHistogram.Image = (Bitmap)ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_Histogram_15x15");
			btnHistogram.DisabledImage = (Bitmap)ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_Histogram_15x15_disabled");
			btnHistogram.Index = 2;
			btnHistogram.CheckState = false;
			btnHistogram.Enabled = true;
			btnHistogram.Tag = "Histogram";
			toolTip.SetToolTip(btnHistogram, ResLibrary.ResObj.Instance.GetString("ID_ToolTip_ShowHistogram"));

			// RFC

			btnRFC.Style = ToolBarBtnStyle.Button;
			// RFC is the only button shown as text, with no image or disabled image.
			btnRFC.Text = "RFC";
			btnRFC.Index = 3;
			btnRFC.Enabled = true;
			btnRFC.Tag = "RFC";
			toolTip.SetToolTip(btnRFC, ResLibrary.ResObj.Instance.GetString("ID_ToolTip_ShowRFCDialog"));

			// Camera More

			btnCameraMore.Style = ToolBarBtnStyle.PushButton;
			btnCameraMore.Text = "";
			btnCameraMore.Image = (Bitmap)ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_More_15x15");
			btnCameraMore.DisabledImage = (Bitmap)ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_More_15x15_disabled");
			btnCameraMore.Index = 4;
			btnCameraMore.Tag = "More";
			toolTip.SetToolTip(btnCameraMore, ResLibrary.ResObj.Instance.GetString("ID_ToolTip_ConfigureCamera"));
			toolTip.Active = true;

			// RGB-Controls Button

			m_btnRGBControls.Style = ToolBarBtnStyle.Button;
			m_btnRGBControls.Text = "";
			m_btnRGBControls.Image = (Bitmap)ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_RGB_15x15");
			m_btnRGBControls.DisabledImage = (Bitmap)ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_More_RGB_disabled");
			m_btnRGBControls.Index = 5;
			m_btnRGBControls.Tag = "RGB";
			// The RGB and shading-correction tooltips are literal English strings, not resource
			// lookups like the others.
			toolTip.SetToolTip(m_btnRGBControls, "Show/Hide RGB-Gain Controls");
			toolTip.Active = true;

			m_btnShadingCorrectionControls.Style = ToolBarBtnStyle.PushButton;
			m_btnShadingCorrectionControls.Text = "";
			m_btnShadingCorrectionControls.Image = (Bitmap)ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_SHADINGCORRECTION_15x15");
			m_btnShadingCorrectionControls.DisabledImage = (Bitmap)ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_SHADINGCORRECTION_15x15_DISABLED");
			m_btnShadingCorrectionControls.Index = 6;
			m_btnShadingCorrectionControls.Tag = "ShadingCorrection";
			toolTip.SetToolTip(m_btnShadingCorrectionControls, "Show/Hide Shading Correction Controls");
			toolTip.Active = true;

			Controls.Add(m_ToolBar);
		}

		/// <summary>
		/// The track bar reports changes through ValueChanged. With AutoSubmit off, the text box
		/// reports through TextSubmitted. The seconds unit label is fixed text.
		/// </summary>
		protected void CreateExposureControls()
		{
			m_LabelExposure = new LMSLabel();
			m_LabelExposure.Name = "m_LabelExposure";
			m_LabelExposure.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			m_LabelExposure.TextAlign = ContentAlignment.MiddleLeft;
			m_LabelExposure.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleImageWF_Exposure");

			m_TrackBarExposure = new RALVONOTrackBar();
			m_TrackBarExposure.Name = "m_TrackBarExposure";
			m_TrackBarExposure.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			m_TrackBarExposure.ValueChanged += new EventHandler(m_TrackBarExposure_ValueChanged);

			m_TextBoxExposure = new RALVONOTextBox();
			m_TextBoxExposure.Name = "m_TextBoxExposure";
			m_TextBoxExposure.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			m_TextBoxExposure.TextAlign = HorizontalAlignment.Right;
			m_TextBoxExposure.AutoSubmit = false;
			m_TextBoxExposure.TextSubmitted += new EventHandler(m_TextBoxExposure_TextSubmitted);

			m_LabelExposureTimeUnit = new LMSLabel();
			m_LabelExposureTimeUnit.Name = "m_LabelExposureTimeUnit";
			m_LabelExposureTimeUnit.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			m_LabelExposureTimeUnit.TextAlign = ContentAlignment.MiddleLeft;
			m_LabelExposureTimeUnit.Text = "s";

			Controls.Add(m_LabelExposure);
			Controls.Add(m_TrackBarExposure);
			Controls.Add(m_TextBoxExposure);
			Controls.Add(m_LabelExposureTimeUnit);
			// Only the track bar and text box go into the shared scan list; both labels stay
			// enabled during scans.
			m_ScanObserverdControlList.Add(m_TrackBarExposure);
			m_ScanObserverdControlList.Add(m_TextBoxExposure);
		}

		/// <summary>
		/// The fluorochrome combo box has its own enabler with Continuous set to false and is kept
		/// out of the shared list.
		/// </summary>
		protected void CreateComboFluorochromes()
		{
			m_LabelFluorochromes = new LMSLabel();
			m_LabelFluorochromes.Name = "m_LabelFluorochromes";
			m_LabelFluorochromes.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			m_LabelFluorochromes.TextAlign = ContentAlignment.MiddleLeft;
			m_LabelFluorochromes.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleImageWF_Fluorochromes");

			m_ComboBoxFluorochromes = new LMSComboBox();
			m_ComboBoxFluorochromes.Name = "m_ComboBoxFluorochromes";
			m_ComboBoxFluorochromes.ReadOnly = true;
			m_ComboBoxFluorochromes.SelectedIndexChanged += new EventHandler(m_ComboBoxFluorochromes_SelectedIndexChanged);
			enablerFluorochromes= new ScanDependentEnabler(m_ComboBoxFluorochromes);
			//is available during a scan
			enablerFluorochromes.Continuous = false;

			Controls.Add(m_LabelFluorochromes);
			Controls.Add(m_ComboBoxFluorochromes);
		}

		/// <summary>
		/// Gain can be set through a track bar plus text box or through a read-only combo box. All
		/// three input controls share one label and go into the shared scan list.
		/// </summary>
		protected void CreateGainControls()
		{
			m_LabelGain = new LMSLabel();
			m_LabelGain.Name = "m_LabelGain";
			m_LabelGain.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			m_LabelGain.TextAlign = ContentAlignment.MiddleLeft;
			m_LabelGain.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleImageWF_Gain");

			m_TrackBarGain = new RALVONOTrackBar();
			m_TrackBarGain.Name = "m_TrackBarGain";
			m_TrackBarGain.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			m_TrackBarGain.ValueChanged += new EventHandler(m_TrackBarGain_ValueChanged);

			m_TextBoxGain = new RALVONOTextBox();
			m_TextBoxGain.Name = "m_TextBoxGain";
			m_TextBoxGain.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			m_TextBoxGain.TextAlign = HorizontalAlignment.Right;
			m_TextBoxGain.AutoSubmit = false;
			// As with exposure, typed gain values arrive only through TextSubmitted because
			// AutoSubmit is off.
			m_TextBoxGain.TextSubmitted += new EventHandler(m_TextBoxGain_TextSubmitted);

			Controls.Add(m_LabelGain);
			Controls.Add(m_TrackBarGain);
			Controls.Add(m_TextBoxGain);

			// The combo box is created after the track bar and text box are added, so it comes
			// later in the Controls collection.
			m_ComboBoxGain = new LMSComboBox();
			m_ComboBoxGain.Name = "m_ComboBoxGain";
			m_ComboBoxGain.ReadOnly = true;
			m_ComboBoxGain.SelectedIndexChanged += new EventHandler(m_ComboBoxGain_SelectedIndexChanged);

			Controls.Add(m_LabelGain);
			Controls.Add(m_ComboBoxGain);
			m_ScanObserverdControlList.Add(m_ComboBoxGain);
			m_ScanObserverdControlList.Add(m_TextBoxGain);
			m_ScanObserverdControlList.Add(m_TrackBarGain);

		}

		#endregion UserInterface
	}
}
