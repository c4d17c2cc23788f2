/*
 * Builds the control panel for the FCS wizard step. From it the user sets the confocal pinhole,
 * starts or stops an FCS test measurement, and places the measurement point with a crosshair in
 * the image viewer. The constructor registers one observer on server and viewer state nodes
 * (pinhole values and limits, scan state, scan format, FCS step and running flag, crosshair
 * position, ROI mode) and then builds and lays out the controls. All reactions to those nodes run
 * through m_Observer_UpdateEvent, which does nothing unless the ATL mode is the FCS wizard. The
 * crosshair is kept in image pixel coordinates and converted to world coordinates through the
 * current image's transform. It is then stored as a single point ROI in the repository's FCS ROI
 * set. Pinhole edits from the trackbar, text box, unit combo or Airy button are written to server
 * nodes and read back through UpdatePinholeControls.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;
using SoftwarePatterns;
using HWServerConnection;
using CommonDataStructures;
using GUISubject;
using GUISubject.SubjectNodes;
using VelmeTro.GUI;
using VelmeTro.General;
using CommonDataStructures.ROIs;
using BRABETIX;
using TaldeVel;
using CommonDataStructures.SISystem;
using ResLibrary;
using CommonDataStructures.Attachments;
using LASLife.NewFCSWizard;
using LASLife.Viewer.Decorator;
using MultipleViewerSubjectNode = LASLife.Viewer.ViewerControlMultiple.SubjectNode;
using EROIType = TaldeVel.EROIType;
using ROI = CommonDataStructures.ROIs.ROI;
using ROISet = CommonDataStructures.ROIs.ROISet;


namespace LASLife.Modules
{
	/// <summary>
	/// Implements the modules FCS setup and run.
	/// </summary>
	public class ModuleFCSSetupAndRun : VelmeTro.GUI.LMSControlPanel
	{
		#region Private Members
		
		/// <summary>
		/// Single observer for every registered node; its UpdateEvent drives all state-dependent
		/// behaviour of the panel, and Dispose releases it before anything else.
		/// </summary>
		private IObserver m_Observer;

		// Labels and Arrows
		private LMSLabel m_Label1;
		private LMSLabel m_Label2;
		private LMSLabel m_Label3;
		private LASLife.Controls.ArrowControl m_arrowControl1;
		private LASLife.Controls.ArrowControl m_arrowControl2;
		private LASLife.Controls.ArrowControl m_arrowControl3;

		protected RALVONOPanel m_PanelPinhole;
		private LMSLabel m_PinholeDescription;
		/// <summary>
		/// Trackbar positions are integers equal to the pinhole in meters times m_dPinholeFactor,
		/// so its range and value depend on InitPinholeControls having chosen that factor.
		/// </summary>
		protected RALVONOTrackBar m_TrackBarPinhole;
		protected RALVONOTextBox m_TextBoxPinhole;
		private LMSLabel m_LabelPinholeUnit;
		private LMSLabel m_LabelUnit;
		/// <summary>
		/// Items carry EPinholeUnit IDs; the handlers cast the selected item's ID back to decide
		/// whether the text box shows AU or a metric value.
		/// </summary>
		protected LMSComboBox m_ComboBoxPinholeUnit;

		protected LMSButton m_ButtonAiry;

		protected LMSButton m_ButtonAddPoint;
		protected LMSButton m_ButtonRemovePoint;
		protected LMSButton m_ButtonRemoveAll;

		private LMSStateInfoControl m_StateInfoRun;

		/// <summary>
		/// Cached viewer singleton, used to read and switch the ROI mode of the viewer.
		/// </summary>
		private MultipleViewerSubjectNode m_ViewerSubject				= null;

		/// <summary>
		/// Scale from pinhole meters to trackbar positions; dividing a trackbar value by it gives
		/// meters again. Default 1 until InitPinholeControls computes it.
		/// </summary>
		private double m_dPinholeFactor									= 1;
		/// <summary>
		/// Power of ten matching the prefix shown in meter mode; a number typed in the text box is
		/// multiplied by it to get meters.
		/// </summary>
		private double m_dPinholeMeterFactor							= 1;

		/// <summary>
		/// Point ROI most recently built by CreateBleachROI.
		/// </summary>
		private SingleROI m_ROI											= null;
		
		/// <summary>
		/// Pixel-to-world transform, rebuilt from the current image by GetImageTransform on every
		/// CreateBleachROI call.
		/// </summary>
		private ScaleTransform m_TheTransform							= new ScaleTransform();		//transform to screen

		/// <summary>
		/// Set when the viewer switches to crosshair mode; on the next crosshair event a position
		/// equal to the default centre is then ignored, after which the flag is cleared.
		/// </summary>
		private bool m_bRoiActionchanged								= false;

		/// <summary>
		/// Scan format at the last recentre, compared in the scan-state branch so only a real
		/// format change recentres the crosshair.
		/// </summary>
		private uint m_FormatX											= 0;
		private uint m_FormatY											= 0;

		/// <summary>
		/// Current crosshair in image pixels; the default position below is the format centre set
		/// by the last recentre.
		/// </summary>
		private System.Drawing.Point m_CrosshairPos						= new System.Drawing.Point();
		private System.Drawing.Point m_CrosshairDefaultPos				= new System.Drawing.Point();

		/// <summary>
		/// One-shot delay: the tick handler stops the timer and then creates the bleach ROI.
		/// </summary>
		private System.Windows.Forms.Timer m_Timer						= new System.Windows.Forms.Timer();

		/// <summary>
		/// ROI set shared through ROIRepository; CreateBleachROI replaces its content with one
		/// point, and the run handler and Dispose also work on it.
		/// </summary>
		private ROISet m_bleachROISet									= null;

		#endregion

		#region Public Methods

		/// <summary>
		/// Constructor
		/// </summary>
		public ModuleFCSSetupAndRun()
		{
			// Associates the panel with its help page.
			LinkHelp( "DLG_smd_fcs_setup_fcs_define_parameters_of_fcs_measurement.html" );
			// Add observers
			m_Observer = SubjectManager.CreateObserver("ModuleFCSSetupAndRun");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(m_Observer_UpdateEvent);

			// Fetched before InitModule and the control creation, since later steps and observer
			// callbacks read it.
			m_bleachROISet = ROIRepository.Instance.GetROISet(ROIRepository.ROISetID_FCSBeamparkROIScan);

			// add Nodes that should be observed
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.HWParameter.PinholeAU);
			// Limit nodes are registered so that a limit change rebuilds the trackbar range, not
			// only its position.
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.HWParameter.PinholeAUMax);
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.HWParameter.PinholeAUMin);
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.HWParameter.Pinhole);
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.HWParameter.PinholeMax);
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.HWParameter.PinholeMin);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.IsRunning);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ScanState);
			m_Observer.Register(MultipleViewerSubjectNode.Instance.CrosshairPosition);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FCS.CurrentOffsDevX);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FCS.CurrentOffsDevY);
			// Format nodes let the crosshair be recentred whenever the scan format changes in the
			// measurement step.
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.ScanningParameter.FormatX);
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.ScanningParameter.FormatY);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ZPosition);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.CurrentFCSStep);
			m_Observer.Register(MultipleViewerSubjectNode.Instance.RoiButtons.CurrentRoiAction);
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.ZoomIn);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.InfoText);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.IsRunning);

			m_ViewerSubject							=  MultipleViewerSubjectNode.Instance;

			// Centres the crosshair on the current scan format before any controls exist.
			InitModule();

			m_Timer.Tick += new EventHandler(m_Timer_Tick);

			// Interval in milliseconds; a crosshair move starts the timer and the bleach ROI is
			// built 100 ms later.
			m_Timer.Interval = 100;

			//Create Control Elements: Labels, Arrows
			CreateLabelsAndArrows();

			//Create Control Elements: Pinhole
			CreateControlsPinhole();

			//Create Control Elements: StateInfo
			CreateStateInfoControls();
			
			//Init Control Elements
			InitPinholeControls();
			
			// Runs last because it positions every control created above; CreateStateInfoControls
			// also reads m_PanelPinhole.Bottom and the combo width, so the pinhole controls must
			// be created first.
			ResizeControls();
		}

		#endregion Public Methods

		#region Private Methods

		/// <summary>
		/// InitModule performs the initialization of this module.
		/// </summary>
		private void InitModule()
		{
			this.Text = "Define parameters of FCS-Measurement";

			// Scan format in pixels; the casts assume the nodes hold unsigned integers.
			m_FormatX = (uint)ServerStateNode_Root.Instance.Confocal.ScanningParameter.FormatX.Get();
			m_FormatY = (uint)ServerStateNode_Root.Instance.Confocal.ScanningParameter.FormatY.Get();

			// Integer centre of the image, e.g. a 512 x 512 format gives (256, 256); odd sizes
			// round down, 511 giving 255.
			m_CrosshairPos.X = (int)m_FormatX / 2;
			m_CrosshairPos.Y = (int)m_FormatY / 2;

			// Stored so later crosshair events can tell the default centre apart from a
			// user-placed position.
			m_CrosshairDefaultPos = m_CrosshairPos;
			
			// Pushes the centre to the viewer node so the viewer and this panel start from the
			// same point.
			MultipleViewerSubjectNode.Instance.CrosshairPosition.Set(m_CrosshairPos);

			m_Observer.Update();
		}

		/// <summary>
		/// Create Controls for Pinholes.
		/// </summary>
		protected void CreateControlsPinhole()
		{
			//Panel: Pinhole
			m_PanelPinhole = new RALVONOPanel();

			m_PanelPinhole.Name = "m_PanelPinhole";
			m_PanelPinhole.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			m_PanelPinhole.Location = new Point(5, 35);
			// Location and width are overwritten by ResizeControls; only the height set at the end
			// of this method is kept.
			m_PanelPinhole.Size = new Size(this.Width - 20, 200);
			m_PanelPinhole.Text = ResObj.Instance.GetString("ID_ModuleSetupQuality_Pinhole");
			m_PanelPinhole.Visible = true;
			
			//Label: Pinhole description
			m_PinholeDescription = new LMSLabel();

			m_PinholeDescription.Name = "m_PinholeDescription";
			m_PinholeDescription.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			m_PinholeDescription.Location = new Point(0, 5);
			m_PinholeDescription.Size = new Size(40, 23);
			m_PinholeDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_PinholeDescription.Text = "Pinhole:";
			
			//Trackbar
			m_TrackBarPinhole = new RALVONOTrackBar();

			m_TrackBarPinhole.Name = "m_TrackBarPinhole";
			m_TrackBarPinhole.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			m_TrackBarPinhole.Location = new Point(m_PinholeDescription.Right + 8, 5);
			m_TrackBarPinhole.Size = new Size(m_PanelPinhole.Width - 130, 32);

			// Placeholder range until InitPinholeControls sets the range from the hardware limits.
			m_TrackBarPinhole.Minimum = 0;
			m_TrackBarPinhole.Maximum = 100;
			m_TrackBarPinhole.TickFrequency = 10;
			m_TrackBarPinhole.ValueWithoutEvent = 0;
			// Moving the trackbar writes the pinhole directly to the server.
			m_TrackBarPinhole.ValueChanged += new EventHandler(m_TrackBarPinhole_ValueChanged);

			//Textbox
			m_TextBoxPinhole = new RALVONOTextBox();

			m_TextBoxPinhole.Name = "m_TextBoxPinhole";
			m_TextBoxPinhole.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			m_TextBoxPinhole.Location = new Point(m_TrackBarPinhole.Right + 8, 5);
			m_TextBoxPinhole.Size = new Size(50, 8);
			m_TextBoxPinhole.TextAlign = HorizontalAlignment.Right;
			m_TextBoxPinhole.Text = "0";
			// Entered text is parsed, clamped and sent only on submit, not on every keystroke.
			m_TextBoxPinhole.TextSubmitted += new EventHandler(m_TextBoxPinhole_TextSubmitted);

			//Label: Pinhole unit
			m_LabelPinholeUnit = new LMSLabel();

			m_LabelPinholeUnit.Name = "m_LabelPinholeUnit";
			m_LabelPinholeUnit.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			m_LabelPinholeUnit.Location = new Point(m_TextBoxPinhole.Right, 5);
			m_LabelPinholeUnit.Size = new Size(20, 23);
			m_LabelPinholeUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_LabelPinholeUnit.Text = "P AU";

			//Lable: Unit
			m_LabelUnit = new LMSLabel();

			m_LabelUnit.Name = "m_LabelUnit";
			m_LabelUnit.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			m_LabelUnit.Location = new Point(0, m_TrackBarPinhole.Bottom + 5);
			m_LabelUnit.Size = new Size(30, 23);
			m_LabelUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_LabelUnit.Text = ResObj.Instance.GetString("ID_ModuleSetupQuality_PinholeUnit");

			//Combobox: Unit
			m_ComboBoxPinholeUnit = new LMSComboBox();

			m_ComboBoxPinholeUnit.Name = "m_ComboBoxPinholeUnit";
			// Read-only so the unit can only be one of the two listed items.
			m_ComboBoxPinholeUnit.ReadOnly = true;
			m_ComboBoxPinholeUnit.Location = new Point(m_LabelUnit.Right + 10, m_TrackBarPinhole.Bottom + 5);
			m_ComboBoxPinholeUnit.Size = new Size(100, 23);
			m_ComboBoxPinholeUnit.Text = "m";
			m_ComboBoxPinholeUnit.Enabled = true;
			m_ComboBoxPinholeUnit.Items.Add(new ComboItem("µm", EPinholeUnit.eMeter));
			m_ComboBoxPinholeUnit.Items.Add(new ComboItem("AU", EPinholeUnit.eAU));
			// Index 0 selects meter mode initially; InitPinholeControls later selects the unit
			// stored on the server.
			m_ComboBoxPinholeUnit.SelectedIndex = 0;
			// Attached after SelectedIndex is set, so the initial selection does not write a unit
			// to the server.
			m_ComboBoxPinholeUnit.SelectedIndexChanged += new EventHandler(m_ComboBoxPinholeUnit_SelectedIndexChanged);

			m_ButtonAiry = new LMSButton();

			m_ButtonAiry.Name = "m_ButtonAiry";
			m_ButtonAiry.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			m_ButtonAiry.FixButtonSize = ButtonSize.middle;
			// Same width as the combo, giving the Airy and point buttons a common width.
			m_ButtonAiry.Width = m_ComboBoxPinholeUnit.Width;
			m_ButtonAiry.Text = ResObj.Instance.GetString("ID_ModuleSetupQuality_Airy");
			m_ButtonAiry.Location = new Point(m_ComboBoxPinholeUnit.Right + 8, m_TrackBarPinhole.Bottom + 5);
			m_ButtonAiry.Visible = true;
			m_ButtonAiry.Enabled = true;
			m_ButtonAiry.Click += new EventHandler(m_ButtonAiry_Click);

			m_PanelPinhole.Controls.Add(m_TrackBarPinhole);
			m_PanelPinhole.Controls.Add(m_TextBoxPinhole);
			m_PanelPinhole.Controls.Add(m_LabelPinholeUnit);
			m_PanelPinhole.Controls.Add(m_LabelUnit);
			m_PanelPinhole.Controls.Add(m_ComboBoxPinholeUnit);
			m_PanelPinhole.Controls.Add(m_ButtonAiry);
			m_PanelPinhole.Controls.Add(m_PinholeDescription);

			// Panel height ends at the bottom of the Airy button, the lowest control in it.
			m_PanelPinhole.Height = m_ButtonAiry.Bottom;

			this.Controls.Add(m_PanelPinhole);
		}

		/// <summary>
		/// Create Controls for StateInfo.
		/// </summary>
		protected void CreateStateInfoControls()
		{
			//Button Run
			//=====================Run Control=======================
			m_StateInfoRun = new LMSStateInfoControl();

			m_StateInfoRun.FixSize = StateInfoSize.middle;
			// Provisional position; ResizeControls centres the run control below Label2.
			m_StateInfoRun.Location = new Point(8, m_PanelPinhole.Bottom + 10);
			m_StateInfoRun.Size = new Size(135, 35);
			m_StateInfoRun.Text = "Run FCS Test";
			m_StateInfoRun.Enabled = true;
			m_StateInfoRun.Visible = true;
			// The click handler decides between start and stop from the control's Checked state.
			m_StateInfoRun.Click += new EventHandler(m_StateInfoRun_Click);

			// Create the Buttons
			m_ButtonAddPoint = new LMSButton();

			m_ButtonAddPoint.Name = "m_ButtonAddPoint";
			m_ButtonAddPoint.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			m_ButtonAddPoint.FixButtonSize = ButtonSize.middle;
			// All three point buttons share the combo width so ResizeControls can place them edge
			// to edge in one row.
			m_ButtonAddPoint.Width = m_ComboBoxPinholeUnit.Width;
			m_ButtonAddPoint.Text = "Add Point";
			m_ButtonAddPoint.Visible = true;
			m_ButtonAddPoint.Enabled = true;
			m_ButtonAddPoint.Click += new EventHandler(m_ButtonAddPoint_Click);

			m_ButtonRemovePoint = new LMSButton();

			m_ButtonRemovePoint.Name = "m_ButtonRemovePoint";
			m_ButtonRemovePoint.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			m_ButtonRemovePoint.FixButtonSize = ButtonSize.middle;
			m_ButtonRemovePoint.Width = m_ComboBoxPinholeUnit.Width;
			m_ButtonRemovePoint.Text = "Remove Point";
			m_ButtonRemovePoint.Visible = true;
			m_ButtonRemovePoint.Enabled = true;
			m_ButtonRemovePoint.Click += new EventHandler(m_ButtonRemovePoint_Click);

			m_ButtonRemoveAll = new LMSButton();

			m_ButtonRemoveAll.Name = "m_ButtonRemoveAll";
			m_ButtonRemoveAll.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			m_ButtonRemoveAll.FixButtonSize = ButtonSize.middle;
			m_ButtonRemoveAll.Width = m_ComboBoxPinholeUnit.Width;
			m_ButtonRemoveAll.Text = "Remove All";
			m_ButtonRemoveAll.Visible = true;
			m_ButtonRemoveAll.Enabled = true;
			m_ButtonRemoveAll.Click += new EventHandler(m_ButtonRemoveAll_Click);

			// Provisional height; the buttons have no location yet, and ResizeControls sets the
			// final height from Label3.
			this.Height = m_ButtonAddPoint.Bottom + 10;

			this.Controls.Add(m_ButtonAddPoint);
			this.Controls.Add(m_ButtonRemovePoint);
			this.Controls.Add(m_ButtonRemoveAll);
			this.Controls.Add(m_StateInfoRun);
		}

		/// <summary>
		/// Create Controls for labels and arrows.
		/// </summary>
		protected void CreateLabelsAndArrows()
		{
			m_arrowControl1 = new LASLife.Controls.ArrowControl();
			m_arrowControl2 = new LASLife.Controls.ArrowControl();
			m_arrowControl3 = new LASLife.Controls.ArrowControl();

			// The three labels start at the same spot; ResizeControls stacks them between the
			// arrows and buttons.
			m_Label1 = new LMSLabel();

			m_Label1.Location = new Point(8, 30);
			m_Label1.Size = new Size(this.Width - 16, 40);
			m_Label1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			m_Label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			m_Label1.Text = "Define parameters for FCS Measurement in the beam path window";
			m_Label1.Font = VelmeTro.General.FontHelper.GetUniversB67Font(8, FontStyle.Bold);

			m_Label2 = new LMSLabel();

			m_Label2.Location = new Point(8, 30);
			m_Label2.Size = new Size(this.Width - 16, 40);
			m_Label2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			m_Label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			m_Label2.Text = "Start FCS \"Test Measurement\"";
			m_Label2.Font = VelmeTro.General.FontHelper.GetUniversB67Font(8, FontStyle.Bold);

			m_Label3 = new LMSLabel();

			m_Label3.Location = new Point(8, 30);
			m_Label3.Size = new Size(this.Width - 16, 40);
			m_Label3.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			m_Label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			m_Label3.Text = "Switch to step \"Measurement\"";
			m_Label3.Font = VelmeTro.General.FontHelper.GetUniversB67Font(8, FontStyle.Bold);

			m_arrowControl1.Anchor = AnchorStyles.Top;
            m_arrowControl1.Direction = LASLife.Controls.ArrowDirection.Bottom;
			m_arrowControl1.Location = new Point(144, m_Label1.Bottom + 10);
			m_arrowControl1.Name = "arrowControl3";
			m_arrowControl1.Offset = 12;
			m_arrowControl1.Size = new Size(32, 50);
			m_arrowControl1.TabIndex = 11;
			m_arrowControl1.Text = "arrowControl1";

			m_arrowControl2.Anchor = AnchorStyles.Top;
			m_arrowControl2.Direction = LASLife.Controls.ArrowDirection.Bottom;
			// Placeholder position; ResizeControls computes the real one from the controls above.
			m_arrowControl2.Location = new Point(144, 296);
			m_arrowControl2.Name = "arrowControl3";
			m_arrowControl2.Offset = 12;
			m_arrowControl2.Size = new Size(32, 50);
			m_arrowControl2.TabIndex = 11;
			m_arrowControl2.Text = "arrowControl2";

			m_arrowControl3.Anchor = AnchorStyles.Top;
			m_arrowControl3.Direction = LASLife.Controls.ArrowDirection.Bottom;
			m_arrowControl3.Location = new Point(144, 296);
			m_arrowControl3.Name = "arrowControl3";
			m_arrowControl3.Offset = 12;
			m_arrowControl3.Size = new Size(32, 50);
			m_arrowControl3.TabIndex = 11;
			m_arrowControl3.Text = "arrowControl3";

			this.Controls.Add(m_Label1);
			this.Controls.Add(m_Label2);
			this.Controls.Add(m_Label3);
			this.Controls.Add(m_arrowControl2);
			this.Controls.Add(m_arrowControl3);
		}

		/// <summary>
		/// Initializes the Pinhole controls.
		/// </summary>
		protected void InitPinholeControls()
		{
			// Any failed cast or conversion below is caught, traced and shown to the user as a
			// message box.
			try
			{
				bool bCanDoPinhole						= (bool)			ServerStateNode_Root.Instance.Confocal.HWParameter.CanDoPinhole.Get();
				double dPinholeAU						= (double)          ServerStateNode_Root.Instance.Confocal.HWParameter.PinholeAU.Get();
				double dPinholeMeter					= (double)          ServerStateNode_Root.Instance.Confocal.HWParameter.Pinhole.Get();
				double dPinholeMax						= (double)          ServerStateNode_Root.Instance.Confocal.HWParameter.PinholeMax.Get();
				double dPinholeMin						= (double)          ServerStateNode_Root.Instance.Confocal.HWParameter.PinholeMin.Get();
				EPinholeUnit ePinholeUnit				= (EPinholeUnit)	ServerStateNode_Root.Instance.Confocal.HWParameter.PinholeUnit.Get();

				// The smaller limit decides how many decimal places the trackbar must resolve.
				double minsupport = Math.Min(dPinholeMin, dPinholeMax);

				// Used when the range is invalid or the pinhole cannot be changed; the controls
				// are disabled in that case.
				m_dPinholeFactor = 100; //Min/Max Differenz ist zu klein, erhoehe numerische Aufloesung zu 1d

				// A usable range needs the maximum strictly above the minimum and hardware that
				// supports pinhole changes.
				if (dPinholeMax > dPinholeMin && bCanDoPinhole == true)
				{
					double b = minsupport;

					// Starting factor is 1 for a non-negative minimum and 0.1 for a negative one.
					if (b >= 0)
						m_dPinholeFactor = 1.0;
					else
						m_dPinholeFactor = 0.1F;

					if (b != 0)
					{
						// Multiplies the factor by 10 until the scaled minimum is at least 1 in
						// magnitude. For example, a minimum of 0.00002 m reaches 2.0 at factor
						// 100000; a maximum of 0.0006 m then maps to trackbar position 60.
						while (Math.Abs(b) < 1.0 && b != 0)
						{
							m_dPinholeFactor *= 10;
							b = minsupport * m_dPinholeFactor;
						}
					}
					else //min und max sind gleich 0 setze also faktor auf 100/diff, falls diff !=0
					{
						// A zero minimum cannot drive the loop, so the whole range is mapped to
						// about 100 steps, e.g. min 0 and max 0.0005 m give factor 200000 and a
						// range of 0 to 100.
						m_dPinholeFactor = 100 / Math.Abs(dPinholeMax - dPinholeMin);
					}

					// Convert.ToInt32 rounds to the nearest integer and throws OverflowException
					// if the scaled value leaves the int range; that is caught below.
					int iMin = System.Convert.ToInt32(dPinholeMin * m_dPinholeFactor);
					int iMax = System.Convert.ToInt32(dPinholeMax * m_dPinholeFactor);
					int iValue = System.Convert.ToInt32(dPinholeMeter * m_dPinholeFactor);

					m_TrackBarPinhole.Maximum = iMax;
					m_TrackBarPinhole.Minimum = iMin;
					int modul;
					long modul_rest;
					long modul_rest2;
					// Tick spacing is a tenth of the range, rounded half up: a range of 2 to 60
					// (58 steps) gives 5 remainder 8, so 6. A range under 5 steps gives spacing 0.
					if (iMax >= iMin)
					{
						modul = (iMax - iMin) / 10;
						modul_rest = (iMax - iMin) % 10;
						if (modul_rest >= 5)
							modul++;
					}
					else
					{
						modul = (iMin - iMax) / 10;
						modul_rest2 = (iMin - iMax) % 10;
						if (modul_rest2 >= 5)
							modul++;
					}

					m_TrackBarPinhole.TickFrequency = modul;

					// Sets the position without the handler that writes the pinhole back to the
					// server.
					m_TrackBarPinhole.ValueWithoutEvent = iValue;

					// Selects the combo entry for the unit stored on the server; the selection is
					// then read back to choose the text format.
					m_ComboBoxPinholeUnit.Selected = new ComboItem("-", ePinholeUnit);

					ComboItem v = (ComboItem)m_ComboBoxPinholeUnit.SelectedItem;

					if ((EPinholeUnit)v.ID == EPinholeUnit.eAU)
					{
						// AU values are shown rounded to two decimals, e.g. 1.2345 becomes "1.23".
						m_TextBoxPinhole.Text = System.Convert.ToString(Math.Round(dPinholeAU, 2));
						m_LabelPinholeUnit.Text = "P AU";
					}

					if ((EPinholeUnit)v.ID == EPinholeUnit.eMeter)
					{
						// LMSQuantity picks a readable prefix for the meter value; the text box
						// shows the scaled number and the unit label the prefixed unit.
						LMSQuantity quantitypinhole = new LMSQuantity();
						quantitypinhole.BaseUnit = "m";
						quantitypinhole.Value = dPinholeMeter;
						quantitypinhole.CreateFullString(dPinholeMeter, 2); //0==all
						int ex = quantitypinhole.GetNiceExponent(dPinholeMeter);
						// Kept so a typed number can be converted back: if the exponent is -6,
						// entering 50 later means 50e-6 m.
						m_dPinholeMeterFactor = Math.Pow(10, ex);

						m_TextBoxPinhole.Text = quantitypinhole.ValueString;
						m_LabelPinholeUnit.Text = quantitypinhole.Unit;
					}
				}
				else
				{
					// An empty or inverted range is treated like hardware without pinhole support.
					bCanDoPinhole = false;
				}
				// Only the trackbar and text box are switched; the unit combo and Airy button stay
				// enabled.
				m_TrackBarPinhole.Enabled = bCanDoPinhole;
				m_TextBoxPinhole.Enabled = bCanDoPinhole;
			}
			catch (Exception ex)
			{
				DebugSystem.Trace(ex.ToString());

				Console.WriteLine("Exception :" + ex.Message);
				RALVONOMessageBox.Show("Can't initialize Pinhole values.");
			}
		}

		/// <summary>
		/// Updates the pinhole controls.
		/// </summary>
		protected void UpdatePinholeControls()
		{
			try
			{
				// Reuses the factor from the last InitPinholeControls call, so only the position
				// and text change here, not the range.
				double dPinholeAU						= (double)ServerStateNode_Root.Instance.Confocal.HWParameter.PinholeAU.Get();
				double dPinholeMeter					= (double)ServerStateNode_Root.Instance.Confocal.HWParameter.Pinhole.Get();

				int iQualityPinholeValue				= System.Convert.ToInt32(dPinholeMeter * m_dPinholeFactor);

				// Uses ValueWithoutEvent because m_TrackBarPinhole_ValueChanged itself calls this
				// method after writing the pinhole to the server.
				m_TrackBarPinhole.ValueWithoutEvent		= iQualityPinholeValue;

				ComboItem selValue						= (ComboItem)m_ComboBoxPinholeUnit.SelectedItem;
				
				if ((EPinholeUnit)selValue.ID == EPinholeUnit.eAU)
				{
					m_TextBoxPinhole.Text = System.Convert.ToString(Math.Round(dPinholeAU, 2));
					m_LabelPinholeUnit.Text = "P AU";
				}

				// Same formatting as in InitPinholeControls; the meter factor is refreshed too, so
				// the next text entry uses the prefix now on screen.
				if ((EPinholeUnit)selValue.ID == EPinholeUnit.eMeter)
				{
					LMSQuantity quantitypinhole = new LMSQuantity();
					quantitypinhole.BaseUnit = "m";
					quantitypinhole.Value = dPinholeMeter;
					quantitypinhole.CreateFullString(dPinholeMeter, 2);
					int ex = quantitypinhole.GetNiceExponent(dPinholeMeter);
					m_dPinholeMeterFactor = Math.Pow(10, ex);

					m_TextBoxPinhole.Text = quantitypinhole.ValueString;
					m_LabelPinholeUnit.Text = quantitypinhole.Unit;
				}
			}
			catch (Exception ex)
			{
				// Failures here are only traced; unlike initialization, no message box appears.
				DebugSystem.Trace(ex.ToString());
			}
		}

		//Bleach ROI
		private void CreateBleachROI()
		{
			// Counts completed stages; on an exception the trace shows how far the method got.
			int numberStep = 0;
			try
			{
				// Nothing is built if the repository returned no set.
				if (m_bleachROISet != null)
				{

					// Reads the position from the viewer node, so a crosshair dragged in the
					// viewer is taken over here.
					m_CrosshairPos = MultipleViewerSubjectNode.Instance.CrosshairPosition.Value;

					float realx = 0;	//in world coordinates
					float realy = 0;

					float i_intindex_x = m_CrosshairPos.X;
					float i_intindex_y = m_CrosshairPos.Y;
					numberStep++;
					// Built from the image currently shown; without an image the transform is
					// empty.
					m_TheTransform = GetImageTransform();

					// Converts the pixel position into the image's world coordinates, which is
					// what the ROI stores.
					realx = (float)m_TheTransform.TransScreenToWorld_X(i_intindex_x);
					realy = (float)m_TheTransform.TransScreenToWorld_Y(i_intindex_y);
					numberStep++;
					//Create new ROI
					m_ROI = new SingleROI(EROIType.ROI_Point, EROIAction.ROIs_none, EROITransformationType.eWorldCoordinates);
					System.Drawing.PointF[] thePoint = new System.Drawing.PointF[] { new System.Drawing.PointF(realx, realy) };
					m_ROI.Vertices = thePoint;
					numberStep++;
					//Empty ROISet
					if (m_bleachROISet.Count > 0)
					{
						m_bleachROISet.Clear();
					}

					m_bleachROISet.Add(m_ROI);
					numberStep++;
					m_Observer.Update();
				}
			}
			catch (Exception e)
			{
				DebugTracer tracer = new DebugTracer();
				tracer.Write(e);
				tracer.Write(numberStep.ToString());
				tracer.Trace();
			}
		}
		///////////////////////////////////////////////////////

		private void CreateCrosshairViewer()
		{
			// create a crosshair
			if (m_ViewerSubject.RoiButtons.CurrentRoiAction.Value != EViewerROIMode.eCreateCrossHair)
			{
				// Recentres, and with it rebuilds the ROI, only when the viewer is not already in
				// crosshair mode, so an existing placement is kept otherwise.
				UpdateCrossHair();
			}

			// Switching the mode is also seen by the ROI-mode branch of m_Observer_UpdateEvent.
			m_ViewerSubject.RoiButtons.CurrentRoiAction.Set(EViewerROIMode.eCreateCrossHair);

			m_Observer.Update();
		}

		/// <summary>
		/// For each ROI in the bleach set, reads its BleachPointAttachment, sets a fixed duration
		/// and the current Z position, and writes it back. The result reflects only the last ROI
		/// visited: true if it had a data manager object. An empty set returns false.
		/// </summary>
		protected bool SetROIAttachment()
		{
			bool bResult = false;

			foreach (ROI r in m_bleachROISet)
			{
				if (r != null && r.DataManagerROI != null)
				{
					DMObject o = r.DataManagerROI;
					BleachPointAttachment attachment = new BleachPointAttachment();
					o.GetAttachment(attachment);
					attachment.Duration = 1000;		// fix value
					// set z Position to the current z position from the motor
					attachment.ZPosition = attachment.ZPosition = (double)ServerStateNode_Root.Instance.Acquire.ZPosition.Get();
					o.SetAttachment(attachment, true);
					bResult = true;
				}
				else
				{
					bResult = false;
				}
			}

			return bResult;
		}

		private void UpdateCrossHair()
		{
			// Format is read fresh from the server, not from the stored m_FormatX/m_FormatY.
			uint formatX = (uint)ServerStateNode_Root.Instance.Confocal.ScanningParameter.FormatX.Get();
			uint formatY = (uint)ServerStateNode_Root.Instance.Confocal.ScanningParameter.FormatY.Get();

			// Recentres on the current format and updates the stored default and the stored
			// m_FormatX/m_FormatY.
			m_FormatX = formatX;
			m_FormatY = formatY;
			m_CrosshairPos.X = (int)formatX / 2;
			m_CrosshairPos.Y = (int)formatY / 2;

			m_CrosshairDefaultPos = m_CrosshairPos;

			MultipleViewerSubjectNode.Instance.CrosshairPosition.Set(m_CrosshairPos);

			m_Observer.Update();

			// The measurement point follows the new centre right away.
			CreateBleachROI();
		}

		/// <summary>
		/// Returns the image transform.
		/// </summary>
		/// <returns></returns>
		private ScaleTransform GetImageTransform()
		{
			// Returned unchanged when there is no image or the lookup fails; only DMException is
			// caught here.
			ScaleTransform returntrans = new ScaleTransform(); //new empty transform

			DMObject dataobject = null;

			try
			{
				dataobject = DataManager.Instance.Factory.GetElement((int)MultipleViewerSubjectNode.Instance.CurrentImageID.Get());
			}
			catch (DMException ex)
			{
				DebugTracer tracer = new DebugTracer();
				tracer.Write(ex);
				tracer.Trace();
			}
			// Drawing area is the pixel count of dimensions 0 and 1. The world rectangle spans
			// each dimension's length, placed by its origin, e.g. with origin 0 and length 100 the
			// x range is -50 to 50.
			if (dataobject != null && dataobject is DMImage)
			{
				DMImageDescription imagedescription = ((DMImage)dataobject).GetImageDescription();
				returntrans.DrawingArea = new RectangleF(0, 0, imagedescription.GetDimDescription(0).NumberOfElements, imagedescription.GetDimDescription(1).NumberOfElements);
				returntrans.YStart = EnumYOrigin.Top;
				returntrans.WorldCoordinates = new RectangleF((float)(-imagedescription.GetDimDescription(0).Origin - ((imagedescription.GetDimDescription(0).Length / 2))), //left
					(float)(imagedescription.GetDimDescription(1).Origin - ((imagedescription.GetDimDescription(1).Length / 2))), //top
					(float)imagedescription.GetDimDescription(0).Length,                                 //width
					(float)imagedescription.GetDimDescription(1).Length);                                //height              
			}

			return returntrans;
		}

		/// <summary>
		/// Move FCS spot by center image scan check goes here
		/// </summary>
		/// <returns></returns>
		private bool CheckValidPosition()
		{
			// The crosshair plus the current FCS offset must stay within the scan format; only the
			// upper bound is checked.
			bool bValidPos = true;
			double dpos_x = 0;
			double dpos_y = 0;

			uint formatX = (uint)ServerStateNode_Root.Instance.Confocal.ScanningParameter.FormatX.Get();
			uint formatY = (uint)ServerStateNode_Root.Instance.Confocal.ScanningParameter.FormatY.Get();

			dpos_x = (double)ServerStateNode_Root.Instance.Acquire.FCS.CurrentOffsDevX.Get();
			dpos_y = (double)ServerStateNode_Root.Instance.Acquire.FCS.CurrentOffsDevY.Get();

			// Example: format 512, crosshair X 500 and offset 20.0 give 520 > 512, so X is pulled
			// back to 492 and the viewer is told.
			if (m_CrosshairPos.X + Math.Round(dpos_x, 1) > formatX)
			{
				m_CrosshairPos.X = (int)(formatX - dpos_x);
				MultipleViewerSubjectNode.Instance.CrosshairPosition.Set(m_CrosshairPos);
				m_Observer.Update();
				bValidPos = false;
			}

			if (m_CrosshairPos.Y + Math.Round(dpos_y, 1) > formatY)
			{
				m_CrosshairPos.Y = (int)(formatY - dpos_y);
				MultipleViewerSubjectNode.Instance.CrosshairPosition.Set(m_CrosshairPos);
				m_Observer.Update();
				bValidPos = false;
			}
			// False tells callers to skip building the ROI; the crosshair has already been moved.
			return bValidPos;
		}

		/// <summary>
		/// Resizes the controls.
		/// </summary>
		private void ResizeControls()
		{
			// Lays out a fixed vertical stack: Label1, pinhole panel, arrow 2, Label2, run
			// control, arrow 3, the three point buttons in one row, then Label3.
			m_Label1.Location = new Point(8, 30);

			m_PinholeDescription.Location = new Point(0, 5);
			m_PinholeDescription.Size = new Size(40, 23);

			m_TrackBarPinhole.Location = new Point(m_PinholeDescription.Right + 5, 5);
			m_TrackBarPinhole.Size = new Size(160, 32);
			
			m_TextBoxPinhole.Location = new Point(m_TrackBarPinhole.Right + 5, 8);				
			m_TextBoxPinhole.Size = new Size(50, 20);
			
			m_LabelPinholeUnit.Location = new Point(m_TextBoxPinhole.Right + 5, 8);
			m_LabelPinholeUnit.Size = new Size(35, 20);
						
			// Panel width follows the panel's width, leaving an 8-pixel margin on each side.
			m_PanelPinhole.Location = new Point(8, m_Label1.Bottom + 10);
			m_PanelPinhole.Width = this.Width - 16;

			//ArrowControl 2/3
			m_arrowControl2.Location = new Point((this.Width - m_arrowControl2.Width) / 2, m_PanelPinhole.Bottom + 10);
			m_Label2.Location = new Point(8, m_arrowControl2.Bottom + 10);

			//Button Start/Stop
			m_StateInfoRun.Location = new Point((this.Width - m_StateInfoRun.Width) / 2, m_Label2.Bottom + 5);

			// ArrowControl3
			m_arrowControl3.Location = new Point((this.Width - m_arrowControl2.Width) / 2, m_StateInfoRun.Bottom + 10);

			//Buttons
			m_ButtonAddPoint.Location = new Point(3, m_arrowControl3.Bottom + 10);
			// Buttons are placed edge to edge from the left, each starting where the previous one
			// ends.
			m_ButtonRemovePoint.Location = new Point(m_ButtonAddPoint.Right, m_arrowControl3.Bottom + 10);
			m_ButtonRemoveAll.Location = new Point(m_ButtonRemovePoint.Right, m_arrowControl3.Bottom + 10);

			//Label3
			m_Label3.Location = new Point(8, m_ButtonAddPoint.Bottom + 10);

			// update of dialog height size
			if (this.Height != m_Label3.Bottom + 10)
			{
				// The size-changed notification is sent only when the height actually changes, so
				// repeated resizes at the same height raise nothing.
				this.Height = m_Label3.Bottom + 10;
				this.SendSizeChangedEvent();
			}
		}
		#endregion

		#region Overrides

		/// <summary>
		/// See base class documentation.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			if (m_Observer != null)
			{
				// Released first so no update event reaches this panel while it is torn down.
				m_Observer.Dispose();
				m_Observer = null;
			}

			// test if the FCS is running and stop if necessary
			bool bIsRunning = (bool)ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.IsRunning.Get();

			// A test measurement still running when the panel goes away is stopped, and its point
			// set is emptied.
			if (bIsRunning)
			{
				Command_FCS_Stop command524 = new Command_FCS_Stop();
				command524.Do();

				if (m_bleachROISet.Count > 0)
					m_bleachROISet.Clear();
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// See base class documentation.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);

			// Layout is skipped while the base class flag m_bDoAnimation is set.
			if (!m_bDoAnimation)
			{
				ResizeControls();
			}
		}

		/// <summary>
		/// See base class documentation.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			Graphics g = e.Graphics;

			// Strichlinie
			Pen p1 = new Pen(LMSColor.DustyGray);

			// Draws a gray separator 5 pixels below Label1, from 8 pixels inside the left edge to
			// 16 pixels inside the right edge.
			g.DrawLine(p1, this.ClientRectangle.Left + 8, m_Label1.Bottom + 5, this.ClientRectangle.Right - 16, m_Label1.Bottom + 5);
		}

		/// <summary>
		/// Update Event of observer.
		/// </summary>
		/// <param name="source"></param>
		/// <param name="e"></param>
		private void m_Observer_UpdateEvent(object source, EventArgs e)
		{
			// All node changes are ignored unless the ATL mode is the FCS wizard, so this panel
			// acts only in that mode.
			EATLUIMode atlMode = (EATLUIMode)ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Value;

			if (atlMode != EATLUIMode.eATLUIModeWizardFCS)
				return;

			// Pinhole
			if(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.HWParameter.PinholeAUMax) ||
				m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.HWParameter.PinholeAUMin))
			{
				// A limit change rebuilds the range and the scale factor; a value change below
				// only moves the trackbar and refreshes the text.
				InitPinholeControls();
			}

			if(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.HWParameter.PinholeMax) ||
				m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.HWParameter.PinholeMin))
			{
				InitPinholeControls();
			}

			if(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.HWParameter.PinholeAU) ||
				m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.HWParameter.Pinhole))
			{
				UpdatePinholeControls();
			}

			// StateInfoRun
			if(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.IsRunning))
			{
				// Run control text and check state follow the server's running flag; Checked is
				// only written when it differs, to avoid flicker.
				bool bIsRunning = (bool)ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.IsRunning.Get();

				if(bIsRunning)	// buttons Ok is pressed
				{
					m_StateInfoRun.Text = "Stop FCS Test";
					m_StateInfoRun.Enabled = true;
					
					// update StateInfoControl only after real changes, to remove jittering
					if(!m_StateInfoRun.Checked)
						m_StateInfoRun.Checked = true;				
				}
				else
				{
					m_StateInfoRun.Text = "Run FCS Test";

					// update StateInfoControl only after real changes, to remove jittering
					if(m_StateInfoRun.Checked)
						m_StateInfoRun.Checked = false;
				}
			}

			//update viewer roi after espc step
			if(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ScanState))
			{	
				// While a scan runs and FCS does not, the run control is disabled. Otherwise it is
				// enabled, and in the idle measurement step the crosshair, bleach point, zoom-in
				// state and centre are brought in line.
				EScanState scanState	= (EScanState)ServerStateNode_Root.Instance.Acquire.ScanState.Get();
				bool IsScanIdle			= scanState == EScanState.eScanIdle;

				bool bIsRunning			= (bool)ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.IsRunning.Get();

				EViewerROIMode currROI	= (EViewerROIMode)(m_ViewerSubject.RoiButtons.CurrentRoiAction.Get());
				
				if (!IsScanIdle && !bIsRunning)
				{
					m_StateInfoRun.Enabled = false;
				}
				else 
				{
					m_StateInfoRun.Enabled = true;

					if (!bIsRunning)
					{
						EFCS_Step currentFCSStep = (EFCS_Step)(int)ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.CurrentFCSStep.Get();
						if (currentFCSStep == EFCS_Step.eFCS_StepMeasurement)
						{
							if (currROI != EViewerROIMode.eCreateCrossHair)
							{
								// Enters crosshair mode; the ROI is rebuilt only if the crosshair
								// plus offset still fits the format.
								CreateCrosshairViewer();

								if (CheckValidPosition())
								{
									CreateBleachROI();
								}
							}
						
							//Check validity of zoom in
							bool valid = (bool)ServerStateNode_Root.Instance.Confocal.ZoomIn.CanDoZoomIn.Get();
							// Zoom-in is switched off when the hardware supports it and it is
							// currently on.
							if (valid)
							{
								bool bEnable = (bool)ServerStateNode_Root.Instance.Confocal.ZoomIn.EnableZoomIn.Get();
								if (bEnable)
								{
									ServerStateNode_Root.Instance.Confocal.ZoomIn.EnableZoomIn.Set(false);
									m_Observer.Update();
								}
							}

							uint currentFormatX = (uint)ServerStateNode_Root.Instance.Confocal.ScanningParameter.FormatX.Get();
							uint currentFormatY = (uint)ServerStateNode_Root.Instance.Confocal.ScanningParameter.FormatY.Get();

							// Compared with the format stored at the last recentre, so only a
							// new format recentres the crosshair.
							if (currentFormatX != m_FormatX || currentFormatY != m_FormatY)
							{
								// Recentres and rebuilds the bleach point for the new format.
								UpdateCrossHair();
							}
						}
					}
				}
			}

			if(m_Observer.HasEntryChanged(MultipleViewerSubjectNode.Instance.CrosshairPosition))
			{
					// Scan state decides below whether a moved crosshair may start the delayed ROI
					// update.
					EScanState scanState	= (EScanState)ServerStateNode_Root.Instance.Acquire.ScanState.Get();
					bool IsScanIdle			= scanState == EScanState.eScanIdle;

				EFCS_Step currentFCSStep = (EFCS_Step)(int)ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.CurrentFCSStep.Get();
				if(currentFCSStep == EFCS_Step.eFCS_StepMeasurement)
				{
					bool bIsRunning = (bool)ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.IsRunning.Get();

					if(!bIsRunning)
					{
						EViewerROIMode currROI	= (EViewerROIMode)(m_ViewerSubject.RoiButtons.CurrentRoiAction.Get());

						if(currROI == EViewerROIMode.eCreateCrossHair)
						{
							// Right after a switch to crosshair mode, a position equal to the
							// default centre is ignored. E.g. with default (256, 256), a report of
							// (256, 256) keeps the old position and (300, 200) is adopted.
							if(!m_bRoiActionchanged)
							{
								m_CrosshairPos = (((System.Drawing.Point)MultipleViewerSubjectNode.Instance.CrosshairPosition.Get()));
							}
							else if (!((((System.Drawing.Point)MultipleViewerSubjectNode.Instance.CrosshairPosition.Get())).Equals(m_CrosshairDefaultPos)))
							{
								m_CrosshairPos = (((System.Drawing.Point)MultipleViewerSubjectNode.Instance.CrosshairPosition.Get()));
							}

							// Starts the ROI update only when no scan runs and the position is
							// inside the format; the timer tick then builds it.
							if (IsScanIdle && CheckValidPosition())
							{
								m_Timer.Start();
							}
						}

						// Cleared after the first crosshair event in the measurement step,
						// whatever the ROI mode.
						m_bRoiActionchanged = false;
					}
					else
					{
						m_Observer.Update();
					}
				}
			}
					
			// ViewerRoi Mode
			if(m_Observer.HasEntryChanged(MultipleViewerSubjectNode.Instance.RoiButtons.CurrentRoiAction))
			{
				// In the measurement step, crosshair mode builds the bleach point and arms
				// m_bRoiActionchanged. Mode none returns to crosshair mode, which also recentres
				// because the mode was not crosshair.
				EFCS_Step currentFCSStep = (EFCS_Step)(int)ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.CurrentFCSStep.Get();
				if(currentFCSStep == EFCS_Step.eFCS_StepMeasurement)
				{
					EViewerROIMode currROI	= (EViewerROIMode)(m_ViewerSubject.RoiButtons.CurrentRoiAction.Get());
				
					if(currROI == EViewerROIMode.eCreateCrossHair)
					{
						CreateBleachROI();
						m_bRoiActionchanged = true;
					}
					else if(currROI == EViewerROIMode.eNone)
					{
						CreateCrosshairViewer();
					}
				}
			}
				

			// Update offset only when scan format (x or y) has changed.
			// Update only when FCS not running and current FCS state is measurement
			if(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.ScanningParameter.FormatX) ||
			   m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.ScanningParameter.FormatY))
			{
				EFCS_Step currentFCSStep = (EFCS_Step)(int)ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.CurrentFCSStep.Get();
				if(currentFCSStep == EFCS_Step.eFCS_StepMeasurement)
				{
					// A format change in the measurement step recentres the crosshair and rebuilds
					// the point.
					UpdateCrossHair();
				}
			}

			// update roi and crosshair when FCS starts from any other module
			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.CurrentFCSStep))
			{
				// Entering the measurement step while FCS is idle sets up the crosshair and, if it
				// fits the format, the bleach point.
				EFCS_Step currentFCSStep = (EFCS_Step)(int)ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.CurrentFCSStep.Get();
				if (currentFCSStep == EFCS_Step.eFCS_StepMeasurement)
				{
					bool bIsRunning = (bool)ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.IsRunning.Get();

					if(!bIsRunning)
					{
						CreateCrosshairViewer();
						m_Observer.Update();

						if (CheckValidPosition())
						{
							CreateBleachROI();
						}
					}
				}
			}
			
			if(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.InfoText) )
			{
			}
			// End of update-event-if.
		}

		private void m_ComboBoxPinholeUnit_SelectedIndexChanged(object sender, EventArgs e)
		{
			ComboItem item = (ComboItem)m_ComboBoxPinholeUnit.SelectedItem;

			// Stores the chosen unit on the server as its integer ID, then redraws the text in
			// that unit.
			ServerStateNode_Root.Instance.Confocal.HWParameter.PinholeUnit.Set((int)item.ID);

			m_Observer.Update();
			UpdatePinholeControls();
		}

		private void m_TrackBarPinhole_ValueChanged(object sender, EventArgs e)
		{
			try
			{
				// Converts the position back to meters, e.g. position 10 with factor 100000 gives
				// 0.0001 m.
				double newValue = m_TrackBarPinhole.Value / m_dPinholeFactor;

				ServerStateNode_Root.Instance.Confocal.HWParameter.Pinhole.Set(newValue);

				m_Observer.Update();
				UpdatePinholeControls();
			}
			catch (Exception ex)
			{
				DebugSystem.Trace(ex.ToString());

				Console.WriteLine("Exception :" + ex.Message);
				RALVONOMessageBox.Show("Sorry, this is not a valid number.");
			}
		}

		private void m_TextBoxPinhole_TextSubmitted(object sender, EventArgs e)
		{
			try
			{
				// Parsing uses the current culture; a FormatException lands in the catch and shows
				// a validation message at the text box.
				double newValue = System.Convert.ToDouble(m_TextBoxPinhole.Text);
				
				ComboItem selValue	= (ComboItem)m_ComboBoxPinholeUnit.SelectedItem;

				if ((EPinholeUnit)selValue.ID == EPinholeUnit.eAU)
				{
					double dPinholeAUMin = (double)ServerStateNode_Root.Instance.Confocal.HWParameter.PinholeAUMin.Get();
					double dPinholeAUMax = (double)ServerStateNode_Root.Instance.Confocal.HWParameter.PinholeAUMax.Get();

					// Clamps into the AU limits: a value below the minimum becomes the minimum,
					// one above the maximum becomes the maximum.
					newValue = Math.Min(dPinholeAUMax, newValue);
					newValue = Math.Max(dPinholeAUMin, newValue);

					ServerStateNode_Root.Instance.Confocal.HWParameter.PinholeAU.Set(newValue);

					m_Observer.Update();
				}

				if ((EPinholeUnit)selValue.ID == EPinholeUnit.eMeter)
				{
					// Applies the prefix shown on screen before clamping to the meter limits, e.g.
					// 50 with factor 1e-6 becomes 5e-5 m.
					newValue *= m_dPinholeMeterFactor;

					double dPinholeMin = (double)ServerStateNode_Root.Instance.Confocal.HWParameter.PinholeMin.Get();
					double dPinholeMax = (double)ServerStateNode_Root.Instance.Confocal.HWParameter.PinholeMax.Get();

					newValue = Math.Min(dPinholeMax, newValue);
					newValue = Math.Max(dPinholeMin, newValue);

					ServerStateNode_Root.Instance.Confocal.HWParameter.Pinhole.Set(newValue);

					m_Observer.Update();
				}

				// Redraws from the server values, so the text shows the clamped value that was
				// actually stored.
				UpdatePinholeControls();
			}
			catch(Exception ex)
			{
				DebugSystem.Trace(ex.ToString());

				Console.WriteLine("Exception :" + ex.Message);
				m_TextBoxPinhole.ShowValidationMessage("Sorry, this is not a valid number.");
			}
		}

		private void m_ButtonAiry_Click(object sender, EventArgs e)
		{
			double pinholeMeter									= 1.0f;

			// Sets the pinhole to 1 AU through the AU node, whatever unit is currently selected.
			ServerStateNode_Root.Instance.Confocal.HWParameter.PinholeAU.Set(pinholeMeter);

			m_Observer.Update();
			UpdatePinholeControls();
		}

		private void m_ButtonAddPoint_Click(object sender, EventArgs e)
		{
			// Point handling is delegated to the ModuleFCSpointFunctions singleton.
			ModuleFCSpointFunctions.Instance.AddPoint();
		}

		private void m_ButtonRemovePoint_Click(object sender, EventArgs e)
		{
			ModuleFCSpointFunctions.Instance.RemovePoint();
		}

		private void m_ButtonRemoveAll_Click(object sender, EventArgs e)
		{
			ModuleFCSpointFunctions.Instance.RemoveAll();
		}

		private void m_Timer_Tick(object sender, EventArgs e)
		{
			// Stopped first so each Start yields exactly one ROI update.
			m_Timer.Stop();

			CreateBleachROI();
		}
		#endregion

		private void m_StateInfoRun_Click(object sender, EventArgs e)
		{
			// The control's Checked state at click time decides the action: unchecked sends stop,
			// checked starts only if FCS is not already running.
			bool bIsRunning = (bool)ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.IsRunning.Get();

			// Stop FCS
			if(!m_StateInfoRun.Checked)
			{
				ServerCommands.ATL_FCS_StopTestMeasurement();
			}
			// Run FCS
			else
			{
				if(!bIsRunning)
				{
					uint width		= (uint)ServerStateNode_Root.Instance.Confocal.ScanningParameter.FormatX.Get();
					uint height		= (uint)ServerStateNode_Root.Instance.Confocal.ScanningParameter.FormatY.Get();
					DMObject dataObject = null;

					// The image shown in the viewer must exist and be a DMImage before a start is
					// attempted.
					dataObject = DataManager.Instance.Factory.GetElement((int)MultipleViewerSubjectNode.Instance.CurrentImageID.Get());
					
					if (dataObject != null && dataObject is DMImage)
					{
						DMImageDescription imageDescription = ((DMImage)dataObject).GetImageDescription();
						bool IsXY;

						// The image counts as XY only if dimension 0 is X and dimension 1 is Y.
						if(imageDescription.GetDimDescription(0).DimID == EDimIdentifier.DimId_X && imageDescription.GetDimDescription(1).DimID == EDimIdentifier.DimId_Y)
						{
							IsXY = true;
						}
						else
						{
							IsXY = false;
						}

						string currentScanDevice = ((string)ServerStateNode_Root.Instance.Acquire.ActiveScanMode.Get());

						// A scan mode starting with "xy" needs an XY image, one starting with "xz"
						// a non-XY image; other modes are not checked. On a mismatch the control
						// is unchecked and nothing starts.
						if(currentScanDevice.StartsWith("xy"))
						{
							if(!IsXY)
							{
								RALVONOMessageBox.Show("Error: Scan mode does not match current image.");
								m_StateInfoRun.Checked = false;
								return;
							}
						}
						else if(currentScanDevice.StartsWith("xz")) 
						{
							if(IsXY)
							{
								RALVONOMessageBox.Show("Error: Scan mode does not match current image.");
								m_StateInfoRun.Checked = false;
								return;
							}
						}

						// The image's pixel counts must equal the current scan format, since the
						// point was placed in this image's pixel grid.
						if(width== imageDescription.GetDimDescription(0).NumberOfElements && height == imageDescription.GetDimDescription(1).NumberOfElements)
						{
							foreach(ROI r in m_bleachROISet)
							{
								if (r != null && r.DataManagerROI != null)
								{
									DMObject o = r.DataManagerROI;
									BleachPointAttachment attachment = new BleachPointAttachment();
									o.GetAttachment(attachment);
									// Each point's attachment records whether the image is XY
									// before the test measurement starts.
									attachment.IsXY = IsXY;
									o.SetAttachment(attachment, true);
								}
							}

							ServerCommands.ATL_FCS_StartTestMeasurement();
						}
						else
						{
							RALVONOMessageBox.Show("Error: Current image and scan format do not match.");
							m_StateInfoRun.Checked = false;
						}
					}
					else
					{
						// Without an image there is no point to measure, so the control is
						// unchecked again.
						RALVONOMessageBox.Show("Error: No image selected. Please capture image.");
						m_StateInfoRun.Checked = false;
						return;
					}
				}
			}
		}
	}
}
