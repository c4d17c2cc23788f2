/*
 * Shows and edits the per-point settings of the bleach and cell-manipulation ROI sets, stored as a
 * BleachPointAttachment on each ROI's data-manager object: a duration in milliseconds for bleach
 * points, and a speed in µm/min for manipulation ROIs. The constructor subscribes one observer to
 * server and GUI state entries and both ROI sets, and OnUpdateObserver answers each changed entry
 * by enabling, showing, moving or refilling controls, or by syncing the selected point. User edits
 * to the number boxes and unit lists go through UpdateCurrentROIAttachment or
 * UpdateCurrentManipulationROIAttachment to SetROIAttachment or SetManipulationROIAttachment,
 * which convert the shown value before writing it. The Enable checkbox writes EnableBleachScan to
 * the server and adds or removes an ROI set through commands. m_bUpdateInProgress and
 * m_bSetROIAttachment stop programmatic control changes from being written back.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using CommonDataStructures;
using CommonDataStructures.Attachments;
using CommonDataStructures.ROIs;

using GUISubject;
using GUISubject.SubjectNodes;
using HWServerConnection;
using VelmeTro.GUI;
using TaldeVel;
using LASLife.FCSWizard;
using MacroInterface;
using SoftwarePatterns;
using BRABETIX;
using LASLife.Commands;
using MultipleViewerSubjectNode = LASLife.Viewer.ViewerControlMultiple.SubjectNode;
using ViewerSubjectNode = LASLife.Viewer.ViewerControl.SubjectNode;
using ROI = CommonDataStructures.ROIs.ROI;
using ROISet = CommonDataStructures.ROIs.ROISet;


namespace LASLife.Modules
{
	/// <summary>
	/// Control panel whose Height follows its last row of controls: RelocateControls keeps it 10
	/// pixels below the Calibration button while the panel is expanded.
	/// </summary>
	public class ModuleBleach : LMSControlPanel
	{

		/// <summary>
		/// Created and subscribed in the constructor and released in Dispose; OnUpdateObserver asks
		/// it which registered entries changed.
		/// </summary>
		private IObserver m_Observer = null;

        /// <summary>
        /// True only while OnUpdateObserver runs, so a checkbox change caused by copying server
        /// state does not send EnableBleachScan back to the server.
        /// </summary>
        private bool m_bUpdateInProgress = false;

		/// <summary>
		/// Reset value written into both number boxes when the matching ROI set is empty; the unit
		/// index is reset to 0 at the same time, so it means 100 ms or 100 µm/min.
		/// </summary>
		private uint m_nDurationDefault = 100;
		private LMSNumericUpDown m_NumericDuration;
		private LMSNumericUpDown m_NumericSpeed;
		private LMSComboBox m_ComboBoxUnitDuration;
		private LMSComboBox m_ComboBoxUnitSpeed;
		private LMSComboBox m_ComboBoxBleachPoints;
		private LMSLabel m_LabelBleachPoints;
		private LMSLabel m_LabelDuration;
		private LMSLabel m_LabelSpeed;
		private LMSButton m_ButtonCalibrate;
		private LMSButton m_ButtonSave;
		private LMSButton m_ButtonLoad;

		/// <summary>
		/// Created only when the FRAP wizard is off at construction and null otherwise, so every
		/// use checks for null first.
		/// </summary>
		private LMSCheckBox m_CheckBoxBleachRoi;

		/// <summary>
		/// Both sets are fetched once from the repository; each one's SubjectEntry is observed so
		/// that adding or removing ROIs refreshes the point list.
		/// </summary>
		private ROISet m_bleachROISet;
		private ROISet m_manipulationROISet;
        /// <summary>
        /// While false, SetROIAttachment and SetManipulationROIAttachment write nothing; it is
        /// cleared only around the number-box assignment that loads a server-selected point.
        /// </summary>
        private bool m_bSetROIAttachment = true;

		private MultipleViewerSubjectNode m_ViewerSubject = null;

		/// <summary>
		/// Kept between clicks so Calibration reopens the same dialog until it is disposed; also
		/// read by the checkbox handler to ignore changes while it is open.
		/// </summary>
		private BeamParkCalibrationDialog m_CalibrationDialog = null;
		private ScanDependentEnabler enabler;

		/// <summary>
		/// ID of the set most recently added by CreateROISet; RemoveROISet removes this ID, so the
		/// removed set is the one that was added.
		/// </summary>
		private ulong m_usedRoiSetID = (ulong)ROIRepository.ROISetID_BeamparkROIScan;

		#region Constructor
		/// <summary>
		/// The four calls at the end run in order: InitModule sets the title and enabled state,
		/// CreateControls builds and fills every control, and RelocateControls and
		/// UpdateBleachEnabled then work on those controls.
		/// </summary>
		public ModuleBleach()
		{
            LinkHelp("DLG_acquire_bleach_points.html");
            m_bleachROISet = ROIRepository.Instance.GetROISet(ROIRepository.ROISetID_BeamparkROIScan);
            m_manipulationROISet = ROIRepository.Instance.GetROISet(ROIRepository.ROISetID_CellManipulationROI);

			m_ViewerSubject = MultipleViewerSubjectNode.Instance;
			m_Observer = SubjectManager.CreateObserver("ModuleBleach");
			m_Observer.UpdateEvent +=
				new ObserverUpdateHandler(OnUpdateObserver);
			// Each entry registered here can raise UpdateEvent, and OnUpdateObserver tests the
			// entries with HasEntryChanged to decide what to refresh.
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.CanDoConfocal);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ZPosition);
            m_Observer.Register(m_bleachROISet.SubjectEntry);
			m_Observer.Register(m_manipulationROISet.SubjectEntry);

			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.ROIScan.EnableRoiScan);
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.ROIScan.EnableBleachScan);
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.ROIScan.IsManipulationROIEnabled);
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.ROIScan.CanDoBleach);
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.ROIScan.CurrentBleachPoint);

			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FRAP.UseBleachMode);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FRAP.CanDoBleachPointInsteadOfROI);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FRAP.CanDoCellManipulation);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FRAP.IsCellManipulationEnabled);

			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FCS.IsCalibrateFinished);
			m_Observer.Register(GUISubjectNode.Instance.IsFRAPwizard);
			m_Observer.Register(GUISubjectNode.Instance.IsFCSwizard);
			m_Observer.Register(m_ViewerSubject.RoiButtons.SelectAllRoiCommand);
			m_Observer.Register(m_ViewerSubject.RoiButtons.CurrentRoiAction);

			// Controls must exist before RelocateControls and UpdateBleachEnabled run, because
			// both read control sizes and states.
			InitModule();
			CreateControls();
			RelocateControls();
			// In FRAP wizard mode the checkbox is null here, so this call changes nothing;
			// otherwise it copies EnableBleachScan into the checkbox and may add or remove the ROI
			// set.
			UpdateBleachEnabled();
		}
		#endregion

		#region Dispose
		protected override void Dispose(bool disposing)
		{
			// The observer made in the constructor is released before the base class disposes the
			// controls.
			if (m_Observer != null)
			{
				m_Observer.Dispose();
			}

			base.Dispose (disposing);
		}
		#endregion Dispose

		#region Event Handlers

		/// <summary>
		/// The branches below are independent and several can run in one update, in the order
		/// written; the finally block clears m_bUpdateInProgress even if a branch throws.
		/// </summary>
		private void OnUpdateObserver(object sender, EventArgs e)
		{
            m_bUpdateInProgress = true;
            try
            {
                if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.ROIScan.CanDoBleach))
                {
                    if (m_CheckBoxBleachRoi != null)
                    {
                        // If bleaching becomes impossible the checkbox is also unchecked; the
                        // CheckedChanged this raises returns early because m_bUpdateInProgress is
                        // set.
                        m_CheckBoxBleachRoi.Enabled = (bool)ServerStateNode_Root.Instance.Confocal.ROIScan.CanDoBleach.Get();
                        if (!m_CheckBoxBleachRoi.Enabled)
                        {
                            m_CheckBoxBleachRoi.Checked = false;
                        }
                    }
                }

                if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.ROIScan.EnableBleachScan))
                {
                    UpdateBleachEnabled();
                }


                if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.CanDoConfocal))
                {
                    this.Enabled = (bool)ServerStateNode_Root.Instance.Confocal.CanDoConfocal.Get();
                }


                if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.FRAP.UseBleachMode))
                {
                    // ROI and point modes enable all edit controls; any other mode disables them
                    // only while ROI scan is on and otherwise leaves them as they are.
                    EFrapBleachMode frapMode = (EFrapBleachMode)ServerStateNode_Root.Instance.Acquire.FRAP.UseBleachMode.Get();
                    if ((frapMode == EFrapBleachMode.FBM_ROI) || ((frapMode == EFrapBleachMode.FBM_POINT)))
                    {
                        EnableControls(true);
                        RelocateControls();
                    }
                    else
                    {
                        bool enableRoi = (bool)ServerStateNode_Root.Instance.Confocal.ROIScan.EnableRoiScan.Get();

                        if (enableRoi)
                        {
                            EnableControls(false);
                        }

                        RelocateControls();
                    }
                }

                //because Roi is disable, if Bleachpoint is enable
                if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.ROIScan.EnableRoiScan))
                {
                    // While the bleach checkbox is checked, turning ROI scan on removes the bleach
                    // ROI set and turning it off adds the set again; in the FRAP wizard nothing
                    // changes.
                    bool isEnable = (bool)ServerStateNode_Root.Instance.Confocal.ROIScan.EnableRoiScan.Get();
                    bool isFRAPWizard = (bool)GUISubjectNode.Instance.IsFRAPwizard.Get();

                    if ((m_CheckBoxBleachRoi != null) && (!isFRAPWizard))
                    {
                        if (isEnable)
                        {
                            if (m_CheckBoxBleachRoi.Checked)
                            {
                                RemoveROISet();
                            }
                        }
                        else
                        {
                            if (m_CheckBoxBleachRoi.Checked)
                            {
                                CreateROISet();
                            }
                        }
                    }
                }

                if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.ROIScan
                .CurrentBleachPoint) || m_Observer.HasEntryChanged(m_bleachROISet.SubjectEntry) ||
                     m_Observer.HasEntryChanged(m_manipulationROISet.SubjectEntry))
                {
                    // The list rebuild is skipped in the FCS wizard and in the ATL FLIM wizard
                    // mode, but syncing the selection to the server's current point still runs.
                    bool isFCSwizard = (bool)GUISubjectNode.Instance.IsFCSwizard.Get();
                    isFCSwizard |= (ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Value == (uint)EATLUIMode.eATLUIModeWizardFLIM);
                    if (!isFCSwizard)
                    {
                        UpdateControlBleachPoints();
                    }
                    UpdateOnBleachPointSelctedChangedByServer();
                }

                if (m_Observer.HasEntryChanged(GUISubjectNode.Instance.IsFRAPwizard))
                {
                    // The FRAP wizard shows the point, duration and button controls; leaving it
                    // hides them, and relocation then closes up the freed rows.
                    bool isFRAPWizard = (bool)GUISubjectNode.Instance.IsFRAPwizard.Get();
                    VisbleControls(isFRAPWizard);
                    RelocateControls();
                }

                if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.FRAP.CanDoCellManipulation) ||
                    m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.FRAP.IsCellManipulationEnabled))
                {
                    // Cell manipulation adds the speed row and changes the points label text, so
                    // visibility, label widths and layout are all redone.
                    bool isFRAPWizard = (bool)GUISubjectNode.Instance.IsFRAPwizard.Get();
                    VisbleControls(isFRAPWizard);
                    ChangeLabelText();
                    RelocateControls();
                }
            }
            finally
            {
                m_bUpdateInProgress = false;
            }
		}


		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
			// Relocation uses Width to centre the rows in FRAP wizard mode, so every resize lays
			// them out again.
			RelocateControls();
		}

		#endregion Event Handlers

		/// <summary>
		/// init text and name of the module
		/// </summary>
		protected void InitModule()
		{
			// The panel title depends on whether cell manipulation is enabled at construction;
			// UpdateBleachEnabled later sets it back to "Bleach Points:" in both of its branches.
			bool isCellManipulation = ServerStateNode_Root.Instance.Acquire.FRAP.IsCellManipulationEnabled.Value;
			if (isCellManipulation)
			{
				this.Text = "Point and Line";
			}
			else
			{
				this.Text = "Bleach Points:";
			}

			this.Name = "ModuleBleach";
			// The whole panel is disabled when the server cannot do confocal; the observer branch
			// for CanDoConfocal keeps this in step afterwards.
			this.Enabled = (bool)ServerStateNode_Root.Instance.Confocal.CanDoConfocal.Get();
		}

		/// <summary>
		/// Call to Create all controls
		/// </summary>
		protected void CreateControls()
		{

			// Create Controls for FRAP TimeChange
			CreateBleachTimeControl();
			// The unit lists must be filled before UpdateControlBleachPoints, which sets
			// SelectedIndex 0 on them when an ROI set is empty.
			InitBleachTimeControl();
			InitBleachSpeedControl();
			UpdateControlBleachPoints();

			// First layout pass; ChangeLabelText then resizes the labels to fit their final text.
			RelocateControls();

			ChangeLabelText();
		}




		/// <summary>
		/// Call to Create all controls for time change
		/// </summary>
		protected void CreateBleachTimeControl()
		{
			// Used only to measure the duration label text; reading Handle makes Windows Forms
			// create the window handle if it does not exist yet.
			Graphics graphic = Graphics.FromHwnd(Handle);

			// Init m_LabelBleachPoints and Position
			m_LabelBleachPoints = new LMSLabel();
			m_LabelBleachPoints.Name = "m_LabelBleachPoints";
			m_LabelBleachPoints.Anchor = AnchorStyles.Left | AnchorStyles.Top;
			m_LabelBleachPoints.Location = new Point(10, 25);
			m_LabelBleachPoints.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_LabelBleachPoints.Text = "Points:";

			// Init ComboBox
			m_ComboBoxBleachPoints = new LMSComboBox();
			m_ComboBoxBleachPoints.Name = "m_ComboBoxBleachPoints";
			m_ComboBoxBleachPoints.ReadOnly = true;
			// This first position uses the label's default width, because the label is sized only
			// further down; RelocateControls computes the final positions.
			m_ComboBoxBleachPoints.Location = new Point(m_LabelBleachPoints.Right + 5, m_LabelBleachPoints.Top);
			m_ComboBoxBleachPoints.Size = new Size(170, 25);
			m_ComboBoxBleachPoints.SelectionChangeComitted +=
				new EventHandler(m_ComboBoxBleachPoints_SelectionChangeComitted);
            m_ComboBoxBleachPoints.TabIndex = 1;

			// Init m_LabelDuration and Position
			m_LabelDuration = new LMSLabel();
			m_LabelDuration.Name = "m_LabelDuration";
			m_LabelDuration.Anchor = AnchorStyles.Left | AnchorStyles.Top;
			m_LabelDuration.Location = new Point(10, m_ComboBoxBleachPoints.Bottom + 5);
			m_LabelDuration.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_LabelDuration.Text = "Duration: ";

			// Calculate width of labels
			SizeF stringLength1 = graphic.MeasureString(m_LabelDuration.Text, m_LabelDuration.Font);
			graphic.Dispose();
			// The measured width is rounded and 1 pixel added, and all three labels share this
			// width so the number boxes start in one column.
			int lbl1Width = (int)Convert.ToInt32(stringLength1.Width) + 1;

			m_LabelDuration.Size = new Size(lbl1Width, 25);
			m_LabelBleachPoints.Size = new Size(lbl1Width, 23);

			// Init m_LabelSpeed and Position
			m_LabelSpeed = new LMSLabel();
			m_LabelSpeed.Name = "m_LabelSpeed";
			m_LabelSpeed.Anchor = AnchorStyles.Left | AnchorStyles.Top;
			m_LabelSpeed.Location = new Point(10, m_LabelDuration.Bottom + 5);
			m_LabelSpeed.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_LabelSpeed.Text = "Speed: ";
			m_LabelSpeed.Size = new Size(lbl1Width, 25);

			// Init m_NumericDuration and position
			m_NumericDuration = new LMSNumericUpDown();
			m_NumericDuration.Name = "m_NumericDuration";
			m_NumericDuration.DecimalPlaces = 0;
			m_NumericDuration.Hexadecimal = false;
			m_NumericDuration.Increment = 1;
			// Arrow keys do not step the value; the value changes by typing, which raises
			// TextSubmitted, or by the spin buttons, which raise ValueChanged.
			m_NumericDuration.InterceptArrowKeys = false;
			m_NumericDuration.LMSContextMenu = null;
			m_NumericDuration.Location = new Point(m_LabelDuration.Right + 5, m_LabelDuration.Top);
			m_NumericDuration.Maximum = Int64.MaxValue;
			m_NumericDuration.Minimum = 0;
			m_NumericDuration.Size = new Size(80, 25);
			m_NumericDuration.ThousandsSeparator = false;
			m_NumericDuration.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// Overwritten with m_nDurationDefault by InitBleachTimeControl right after creation.
			m_NumericDuration.Value = 100;
			m_NumericDuration.TextSubmitted +=
				new EventHandler(m_NumericDuration_TextSubmitted);
			m_NumericDuration.ValueChanged +=
				new EventHandler(m_NumericDuration_ValueChanged);
			m_NumericDuration.MouseLeave +=
				new EventHandler(m_NumericDuration_MouseLeave);
            m_NumericDuration.TabIndex = 2;

			// Init m_NumericSpeed and position
			m_NumericSpeed = new LMSNumericUpDown();
			m_NumericSpeed.Name = "m_NumericSpeed";
			m_NumericSpeed.DecimalPlaces = 0;
			m_NumericSpeed.Hexadecimal = false;
			m_NumericSpeed.Increment = 1;
			m_NumericSpeed.InterceptArrowKeys = false;
			m_NumericSpeed.LMSContextMenu = null;
			m_NumericSpeed.Location = new Point(m_LabelSpeed.Right + 5, m_LabelSpeed.Top);
			m_NumericSpeed.Maximum = Int64.MaxValue;
			m_NumericSpeed.Minimum = 0;
			m_NumericSpeed.Size = new Size(80, 25);
			m_NumericSpeed.ThousandsSeparator = false;
			m_NumericSpeed.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			m_NumericSpeed.Value = 100;
			m_NumericSpeed.TextSubmitted +=
				new EventHandler(m_NumericSpeed_TextSubmitted);
			m_NumericSpeed.ValueChanged +=
				new EventHandler(m_NumericSpeed_ValueChanged);
			m_NumericSpeed.MouseLeave +=
				new EventHandler(m_NumericSpeed_MouseLeave);

			// Init Combobox and Position
			m_ComboBoxUnitDuration = new LMSComboBox();
			m_ComboBoxUnitDuration.Name = "m_ComboBoxUnitDuration";
			m_ComboBoxUnitDuration.ReadOnly = true;
			m_ComboBoxUnitDuration.Location = new Point(m_NumericDuration.Right + 5, m_NumericDuration.Top);
			m_ComboBoxUnitDuration.Size = new Size(80, 25);
			m_ComboBoxUnitDuration.SelectionChangeComitted +=
				new EventHandler(m_ComboBoxUnitDuration_SelectionChangeComitted);
            m_ComboBoxUnitDuration.TabIndex = 5;

			// Init Combobox and Position
			m_ComboBoxUnitSpeed = new LMSComboBox();
			m_ComboBoxUnitSpeed.Name = "m_ComboBoxUnitSpeed";
			m_ComboBoxUnitSpeed.ReadOnly = true;
			m_ComboBoxUnitSpeed.Location = new Point(m_NumericSpeed.Right + 5, m_NumericSpeed.Top);
			m_ComboBoxUnitSpeed.Size = new Size(80, 25);
			m_ComboBoxUnitSpeed.SelectionChangeComitted +=
				new EventHandler(m_ComboBoxUnitSpeed_SelectionChangeComitted);

            m_ButtonSave = new LMSButton();
            m_ButtonSave.Name = "m_ButtonSave";
            m_ButtonSave.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            m_ButtonSave.FixButtonSize = ButtonSize.SmallSize;
            m_ButtonSave.Width = 80;
            m_ButtonSave.Text = "Save";
            // Save and Load start disabled; EnableControls turns them on together with the other
            // edit controls.
            m_ButtonSave.Location = new Point(m_ComboBoxBleachPoints.Left, m_ComboBoxUnitSpeed.Bottom + 5);
            m_ButtonSave.Visible = true;
            m_ButtonSave.Enabled = false;
            m_ButtonSave.Click +=
                new EventHandler(m_ButtonSave_Click);
            m_ButtonSave.TabIndex = 3;


            m_ButtonLoad = new LMSButton();
            m_ButtonLoad.Name = "m_ButtonLoad";
            m_ButtonLoad.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            m_ButtonLoad.FixButtonSize = ButtonSize.SmallSize;
            m_ButtonLoad.Width = 80;
            m_ButtonLoad.Text = "Load";
            m_ButtonLoad.Location = new Point(m_ButtonSave.Right + 5, m_ButtonSave.Top);
            m_ButtonLoad.Visible = true;
            m_ButtonLoad.Enabled = false;
            m_ButtonLoad.Click +=
                new EventHandler(m_ButtonLoad_Click);
            m_ButtonLoad.TabIndex = 6;

            m_ButtonCalibrate = new LMSButton();
            m_ButtonCalibrate.Name = "m_ButtonCalibrate";
            m_ButtonCalibrate.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            m_ButtonCalibrate.FixButtonSize = ButtonSize.SmallSize;
            m_ButtonCalibrate.Width = 80;
            m_ButtonCalibrate.Text = "Calibration";
            m_ButtonCalibrate.Location = new Point(m_ButtonSave.Left, m_ButtonLoad.Bottom + 5);
            m_ButtonCalibrate.Visible = true;
            m_ButtonCalibrate.Enabled = true;
			// Wraps the Calibration button; nothing else in this class uses the enabler.
			enabler = new ScanDependentEnabler(m_ButtonCalibrate);
            m_ButtonCalibrate.Click +=
                new EventHandler(m_ButtonCalibrate_Click);
            m_ButtonCalibrate.TabIndex = 4;

			// Initial height; RelocateControls changes it later only when the panel is expanded.
			Height = m_ButtonCalibrate.Bottom + 10;

            // Init CheckbBox and Position
            bool isFRAPWizard = (bool)GUISubjectNode.Instance.IsFRAPwizard.Get();
            if (!isFRAPWizard)
            {
                m_CheckBoxBleachRoi = new LMSCheckBox();
                m_CheckBoxBleachRoi.Name = "m_CheckBoxBleachRoi";
                m_CheckBoxBleachRoi.Anchor = AnchorStyles.Left | AnchorStyles.Top;
                m_CheckBoxBleachRoi.Location = new Point(10, 25);
                m_CheckBoxBleachRoi.Size = new Size(150, 25);
                m_CheckBoxBleachRoi.Text = "Enable";
                // Checked is set before CheckedChanged is subscribed, so copying the server value
                // here does not write it back.
                m_CheckBoxBleachRoi.Checked = (bool)ServerStateNode_Root.Instance.Confocal.ROIScan.EnableBleachScan.Get();
                m_CheckBoxBleachRoi.CheckedChanged +=
                    new EventHandler(m_CheckBoxBleachRoi_CheckedChanged);
                // Created hidden; RelocateControls gives it a row of its own only while it is
                // visible.
                m_CheckBoxBleachRoi.Visible = false;
                m_CheckBoxBleachRoi.Enabled = (bool)ServerStateNode_Root.Instance.Confocal.ROIScan.CanDoBleach.Get();
                Controls.Add(m_CheckBoxBleachRoi);
            }


            Controls.Add(m_ButtonSave);
            Controls.Add(m_ButtonLoad);

			Controls.Add(m_LabelDuration);
			Controls.Add(m_NumericDuration);
			Controls.Add(m_ComboBoxUnitDuration);

			Controls.Add(m_LabelBleachPoints);
			Controls.Add(m_ComboBoxBleachPoints);
			Controls.Add(m_ButtonCalibrate);

			Controls.Add(m_NumericSpeed);
			Controls.Add(m_ComboBoxUnitSpeed);
			Controls.Add(m_LabelSpeed);
		}

		

		/// <summary>
		/// Calls the panel's Select(false, true) when the pointer leaves the duration box; the
		/// speed box does the same.
		/// </summary>
		private void m_NumericDuration_MouseLeave(object sender, EventArgs e)
		{
			this.Select(false, true);
		}

		private void m_NumericSpeed_MouseLeave(object sender, EventArgs e)
		{
			this.Select(false, true);
		}

		/// <summary>
		/// Puts the number boxes back to defaults for an empty set, then refills the point list
		/// when its item count differs from the set's ROI count. The bleach set is handled first
		/// and the manipulation set second, so when both have ROIs and their counts differ the list
		/// ends up holding the manipulation names: bleach 3 and manipulation 2 gives 3 items, then
		/// a clear and 2 items.
		/// </summary>
		protected void UpdateControlBleachPoints()
		{
            try
            {
                EFrapBleachMode frapMode = (EFrapBleachMode)ServerStateNode_Root.Instance.Acquire.FRAP.UseBleachMode.Get();

                if (m_bleachROISet != null && m_bleachROISet.Count == 0)
                {
                    m_NumericDuration.Value = m_nDurationDefault;
                    m_ComboBoxUnitDuration.SelectedIndex = 0;

                    m_ComboBoxBleachPoints.Items.Clear();
                    m_ComboBoxBleachPoints.Text = "";
                }

                if (m_manipulationROISet != null && m_manipulationROISet.Count == 0)
                {
                    m_NumericSpeed.Value = m_nDurationDefault;
                    m_ComboBoxUnitSpeed.SelectedIndex = 0;
                }

                if (m_bleachROISet != null && m_bleachROISet.Count > 0)
                {
                    if (m_ComboBoxBleachPoints.Items.Count != m_bleachROISet.Count)
                    {
                        int index = 0;
                        m_ComboBoxBleachPoints.Items.Clear();
                        m_ComboBoxBleachPoints.Text = "";

                        // index counts every ROI, including ones skipped for lacking a
                        // data-manager object, so it stays the ROI's position in the set for
                        // SetROIAttachment.
                        foreach (SingleROI singleROI in m_bleachROISet)
                        {
                            DMObject dmObject = singleROI.DataManagerROI;
                            if (dmObject != null)
                            {
                                // Forced true so a newly listed ROI without an attachment always
                                // gets one, even if a load from the server cleared the flag
                                // earlier.
                                m_bSetROIAttachment = true;
                                m_ComboBoxBleachPoints.Items.Add(singleROI.Name);

                                BleachPointAttachment attach = new BleachPointAttachment();
                                // bleach point not found
                                if (!dmObject.GetAttachment(attach))
                                {
                                    // An ROI without a bleach attachment gets one built from the
                                    // current duration, unit, Z position and image orientation.
                                    SetROIAttachment(index);
                                }

                            }
                            index++;
                        }
                    }
                }

                if (m_manipulationROISet != null && m_manipulationROISet.Count > 0)
                {
                    if (m_ComboBoxBleachPoints.Items.Count != m_manipulationROISet.Count)
                    {
                        int index = 0;
                        m_ComboBoxBleachPoints.Items.Clear();
                        m_ComboBoxBleachPoints.Text = "";

                        // Same rebuild for the manipulation set, using the speed controls for ROIs
                        // that have no attachment yet.
                        foreach (SingleROI singleROI in m_manipulationROISet)
                        {
                            DMObject dmObject = singleROI.DataManagerROI;
                            if (dmObject != null)
                            {
                                m_bSetROIAttachment = true;
                                m_ComboBoxBleachPoints.Items.Add(singleROI.Name);

                                BleachPointAttachment attach = new BleachPointAttachment();
                                // bleach point not found
                                if (!dmObject.GetAttachment(attach))
                                {
                                    SetManipulationROIAttachment(index);
                                }

                            }
                            index++;
                        }
                    }
                }

	

            }
            catch (Exception ex)
            {
                // Errors are only traced and printed, so the list can be left partly filled.
                DebugSystem.Trace(ex.ToString());
                Console.WriteLine("Exception :" + ex.Message);
            }
		}

		/// <summary>
		/// Does nothing when the index is out of range or m_bSetROIAttachment is false. Fields read
		/// by GetAttachment and not overwritten keep their stored values. Duration is stored in ms:
		/// 2 with unit index 1 (s) gives 2000. The Z position comes from the server and IsXY from
		/// the viewer's current image.
		/// </summary>
		protected void SetROIAttachment(int nIndexROISet)
		{
			if ((m_bleachROISet.Count > 0) && (m_bleachROISet.Count > nIndexROISet) && (m_bSetROIAttachment))
			{
				ROI changedROI = m_bleachROISet[nIndexROISet] as ROI;
				if ((changedROI != null) && (changedROI.DataManagerROI != null))
				{
					DMObject dmObject = changedROI.DataManagerROI;
					BleachPointAttachment bleachAttachment = new BleachPointAttachment();

					dmObject.GetAttachment(bleachAttachment);
					// Duration
					bleachAttachment.Duration =
						ConvertDuration((ulong)m_ComboBoxUnitDuration.SelectedIndex, (ulong)m_NumericDuration.Value);
					// ZPosition
					bleachAttachment.ZPosition = (double)ServerStateNode_Root.Instance.Acquire.ZPosition.Get();
					// IndexUnit
					bleachAttachment.LastUnitIndex = (uint)m_ComboBoxUnitDuration.SelectedIndex;

					bleachAttachment.IsXY = IsCurrentImageXY();

					dmObject.SetAttachment(bleachAttachment, true);
				}
			}
		}

		/// <summary>
		/// Same as SetROIAttachment for the manipulation set, but Duration holds a speed in µm/min:
		/// 5 with unit index 1 (µm/s) gives 300.
		/// </summary>
		protected void SetManipulationROIAttachment(int nIndexROISet)
		{
			if ((m_manipulationROISet.Count > 0) && (m_manipulationROISet.Count > nIndexROISet) && (m_bSetROIAttachment))
			{
				ROI changedROI = m_manipulationROISet[nIndexROISet] as ROI;
				if ((changedROI != null) && (changedROI.DataManagerROI != null))
				{
					DMObject dmObject = changedROI.DataManagerROI;
					BleachPointAttachment bleachAttachment = new BleachPointAttachment();

					dmObject.GetAttachment(bleachAttachment);
					// Duration
					bleachAttachment.Duration =
						ConvertSpeed((ulong)m_ComboBoxUnitSpeed.SelectedIndex, (ulong)m_NumericSpeed.Value);
					// ZPosition
					bleachAttachment.ZPosition = (double)ServerStateNode_Root.Instance.Acquire.ZPosition.Get();
					// IndexUnit
					bleachAttachment.LastUnitIndex = (uint)m_ComboBoxUnitSpeed.SelectedIndex;

					bleachAttachment.IsXY = IsCurrentImageXY();

					dmObject.SetAttachment(bleachAttachment, true);
				}
			}
		}

		/// <summary>
		/// True only when the viewer's current image is a DMImage whose first two dimensions are X
		/// and Y in that order; a missing or non-image element gives false, and a DMException is
		/// traced and gives false.
		/// </summary>
		private bool IsCurrentImageXY()
		{
			DMObject dmObject = null;
			try
			{
				dmObject = DataManager.Instance.Factory.GetElement((int)((ViewerSubjectNode)MultipleViewerSubjectNode.Instance).CurrentImageID.Get());
				if (dmObject != null && dmObject is DMImage)
				{
					DMImageDescription desc = ((DMImage)dmObject).GetImageDescription();
					if (desc.GetDimDescription(0).DimID == EDimIdentifier.DimId_X &&
						desc.GetDimDescription(1).DimID == EDimIdentifier.DimId_Y)
					{
						return true;
					}
					else
					{
						return false;
					}
				}
				return false;
			}
			catch (DMException ex)
			{
				DebugTracer tracer = new DebugTracer();
				tracer.Write(ex);
				tracer.Trace();
				return false;
			}

		}

		/// <summary>
		/// Switches the edit controls and Save, Load and Calibration on or off together; the
		/// checkbox and the labels are not touched.
		/// </summary>
		protected void EnableControls(bool bEnable)
		{
			m_NumericDuration.Enabled = bEnable;
			m_ComboBoxUnitDuration.Enabled = bEnable;
			m_ComboBoxBleachPoints.Enabled = bEnable;
			m_ButtonCalibrate.Enabled = bEnable;

			m_ComboBoxUnitSpeed.Enabled = bEnable;
			m_NumericSpeed.Enabled = bEnable;

			if (m_ButtonLoad != null)
				m_ButtonLoad.Enabled = bEnable;

			if (m_ButtonSave != null)
				m_ButtonSave.Enabled = bEnable;
		}

		protected void VisbleControls(bool bVisible)
		{
			m_NumericDuration.Visible = bVisible;
			m_ComboBoxUnitDuration.Visible = bVisible;
			m_ComboBoxBleachPoints.Visible = bVisible;
			m_ButtonCalibrate.Visible = bVisible;
			m_LabelBleachPoints.Visible = bVisible;
			m_LabelDuration.Visible = bVisible;
			// The speed row is shown only when the group is visible and cell manipulation is
			// enabled.
			bool isCellManipulation = bVisible && ServerStateNode_Root.Instance.Acquire.FRAP.IsCellManipulationEnabled.Value;
			m_LabelSpeed.Visible = isCellManipulation;
			m_NumericSpeed.Visible = isCellManipulation;
			m_ComboBoxUnitSpeed.Visible = isCellManipulation;

			if (m_ButtonLoad != null)
				m_ButtonLoad.Visible = bVisible;

			if (m_ButtonSave != null)
				m_ButtonSave.Visible = bVisible;
		}

		/// <summary>
		/// Picks the points label text, then gives all three labels the larger of the points and
		/// duration text widths so the inputs line up; for example widths 70 and 58 make all three
		/// labels 70 wide.
		/// </summary>
		private void ChangeLabelText()
		{
			Graphics graphic = Graphics.FromHwnd(Handle);
			bool isFRAPWizard = (bool)GUISubjectNode.Instance.IsFRAPwizard.Get();
			bool isCellManipulation = (bool)ServerStateNode_Root.Instance.Acquire.FRAP.IsCellManipulationEnabled.Get();
			if (isFRAPWizard && isCellManipulation)
			{
				m_LabelBleachPoints.Text = "Points/Lines: ";
			}
			else
			{
				m_LabelBleachPoints.Text = "Points: ";
			}

			// Calculate width of labels
			SizeF stringLength1 = graphic.MeasureString(m_LabelBleachPoints.Text, m_LabelBleachPoints.Font);
			SizeF stringLength2 = graphic.MeasureString(m_LabelDuration.Text, m_LabelDuration.Font);
			graphic.Dispose();
			int lbl1Width = (int)Convert.ToInt32(stringLength1.Width) + 1;
			int lbl2Width = (int)Convert.ToInt32(stringLength2.Width) + 1;

			if (lbl1Width > lbl2Width)
			{
				m_LabelBleachPoints.Size = new Size(lbl1Width, 25);
				m_LabelDuration.Size = new Size(lbl1Width, 25);
				m_LabelSpeed.Size = new Size(lbl1Width, 25);
			}
			else
			{
				m_LabelBleachPoints.Size = new Size(lbl2Width, 25);
				m_LabelDuration.Size = new Size(lbl2Width, 25);
				m_LabelSpeed.Size = new Size(lbl2Width, 25);
			}
		}


		#region Relocate

		/// <summary>
		/// Lays out rows from the top, starting at y 25: optional checkbox, points, duration,
		/// optional speed, Save and Load, then Calibration. Nothing happens while m_bDoAnimation is
		/// set.
		/// </summary>
		private void RelocateControls()
		{
		
			EFrapBleachMode frapMode = 0;
			bool isFRAPWizard = (bool)GUISubjectNode.Instance.IsFRAPwizard.Get();
			bool isCellManipulation = (bool)ServerStateNode_Root.Instance.Acquire.FRAP.IsCellManipulationEnabled.Get();
			int nLeftX = 10;
			int nCurrentY = 25;

			if (!m_bDoAnimation)
			{
				if (isFRAPWizard)
				{
					// Centres the duration row, label plus number box plus unit list plus 15
					// pixels of gaps: with Width 400 and widths 60, 80 and 80 the left edge is
					// (400 - 235) / 2 = 82.
					nLeftX = (Width - (m_LabelDuration.Width + 
						m_NumericDuration.Width + m_ComboBoxUnitDuration.Width + 15)) / 2;
				}

				if ((m_CheckBoxBleachRoi != null) && (m_CheckBoxBleachRoi.Visible))
				{
					m_CheckBoxBleachRoi.Location = new Point(nLeftX, nCurrentY);
					nCurrentY = m_CheckBoxBleachRoi.Bottom + 5;
				}

				// Bleach Points
				m_LabelBleachPoints.Location = new Point(nLeftX, nCurrentY);
				m_ComboBoxBleachPoints.Location = new Point(m_LabelBleachPoints.Right + 5, nCurrentY);

				// duration bleach
				m_LabelDuration.Location = new Point(nLeftX, m_ComboBoxBleachPoints.Bottom + 5);

				m_NumericDuration.Location =
					new Point(m_LabelDuration.Right + 5, m_LabelDuration.Top);
				m_ComboBoxUnitDuration.Location =
					new Point(m_NumericDuration.Right + 10, m_LabelDuration.Top);

				// Save and Load go on this row when the speed row is hidden, or on the next row
				// when it is shown.
				nCurrentY = m_ComboBoxUnitDuration.Bottom + 5;

				// duration speed
				m_LabelSpeed.Location = new Point(nLeftX, nCurrentY);
				m_NumericSpeed.Location = new Point(m_NumericDuration.Left, nCurrentY);
				m_ComboBoxUnitSpeed.Location = new Point(m_ComboBoxUnitDuration.Left, nCurrentY);

				// Speed row visibility is set here again with the same condition VisbleControls
				// uses when called with the FRAP wizard flag, so relocating never shows it by
				// mistake.
				if (isFRAPWizard && ServerStateNode_Root.Instance.Acquire.FRAP.IsCellManipulationEnabled.Value)
				{
					nCurrentY = m_NumericSpeed.Bottom + 5;

					m_LabelSpeed.Visible = true;
					m_NumericSpeed.Visible = true;
					m_ComboBoxUnitSpeed.Visible = true;
				}
				else
				{
					m_LabelSpeed.Visible = false;
					m_NumericSpeed.Visible = false;
					m_ComboBoxUnitSpeed.Visible = false;


				}

				//save and load
				if (m_ButtonSave != null)
					m_ButtonSave.Location = new Point(m_NumericDuration.Left, nCurrentY);

				if (m_ButtonLoad != null)
					m_ButtonLoad.Location = new Point(m_ComboBoxUnitDuration.Left, nCurrentY);

				// next line
				m_ButtonCalibrate.Location = new Point(m_ButtonSave.Left, m_ButtonLoad.Bottom + 5);

				frapMode = (EFrapBleachMode)ServerStateNode_Root.Instance.Acquire.FRAP.UseBleachMode.Get();
				bool enableRoi = (bool)ServerStateNode_Root.Instance.Confocal.ROIScan.EnableRoiScan.Get();
				// With ROI scan off, a checked bleach box enables the controls again; with ROI
				// scan on, bleach mode off disables them. In every other case the enable state is
				// left as it was.
				if (enableRoi == false)
				{
					if (m_CheckBoxBleachRoi != null)
					{
						// check if all controls are gray
						if (m_CheckBoxBleachRoi.Checked)
						{
							EnableControls(true);
						}
					}
				}
				else
				{
					if (frapMode == EFrapBleachMode.FBM_OFF)
					{
						EnableControls(false);
					}
				}

                // Height is changed, and a size change reported, only when it differs and the
                // panel is expanded, so collapsed panels keep their height.
                if ((Height != (m_ButtonCalibrate.Bottom + 10)) && (PanelState == ControlPanelState.ExpandedState))
                {
                    Height = m_ButtonCalibrate.Bottom + 10;
                    SendSizeChangedEvent();
                }

			}
		}
		#endregion Relocate

		/// <summary>
		/// Loads the attachment of the server's current point into the number boxes when the combo
		/// shows a different index. The manipulation branch is tried only when the bleach condition
		/// fails; for example, with an empty bleach set, 3 manipulation ROIs and server index 1, it
		/// loads speed settings. m_bSetROIAttachment is cleared around the value assignment so the
		/// load is not written back, and SelectedIndexWithoutEvent moves the combo without raising
		/// its selection event.
		/// </summary>
		protected void UpdateOnBleachPointSelctedChangedByServer()
		{
            try
            {
                int nIndexROISet = (int)ServerStateNode_Root.Instance.Confocal.ROIScan.CurrentBleachPoint.Get();
                if ((nIndexROISet >= 0) && (nIndexROISet < m_bleachROISet.Count) &&
                    (m_ComboBoxBleachPoints.SelectedIndex != nIndexROISet))
                {
                    ROI changedROI = m_bleachROISet[nIndexROISet] as ROI;
                    if ((changedROI != null) && (changedROI.DataManagerROI != null))
                    {
                        DMObject dmObject = changedROI.DataManagerROI;
                        BleachPointAttachment bleachAttachment = new BleachPointAttachment();

                        bool bFound = dmObject.GetAttachment(bleachAttachment);
                        if (bFound)
                        {
                            m_ComboBoxUnitDuration.SelectedIndex = (int)bleachAttachment.LastUnitIndex;

                            m_bSetROIAttachment = false;
                            m_NumericDuration.Value =
                                InvertConvertDuration((ulong)m_ComboBoxUnitDuration.SelectedIndex, bleachAttachment.Duration);
                            m_bSetROIAttachment = true;

                            m_ComboBoxBleachPoints.SelectedIndexWithoutEvent = nIndexROISet;
                            // no update events for result calculation needed
                        }
                    }
                }
                else
                    if ((nIndexROISet >= 0) && (nIndexROISet < m_manipulationROISet.Count) &&
                        (m_ComboBoxBleachPoints.SelectedIndex != nIndexROISet))
                    {
                        ROI changedROI = m_manipulationROISet[nIndexROISet] as ROI;
                        if ((changedROI != null) && (changedROI.DataManagerROI != null))
                        {
                            DMObject dmObject = changedROI.DataManagerROI;
                            BleachPointAttachment bleachAttachment = new BleachPointAttachment();

                            bool bFound = dmObject.GetAttachment(bleachAttachment);
                            if (bFound)
                            {
                                m_ComboBoxUnitSpeed.SelectedIndex = (int)bleachAttachment.LastUnitIndex;

                                m_bSetROIAttachment = false;
                                m_NumericSpeed.Value =
                                    InvertConvertSpeed((ulong)m_ComboBoxUnitSpeed.SelectedIndex, bleachAttachment.Duration);
                                m_bSetROIAttachment = true;

                                m_ComboBoxBleachPoints.SelectedIndexWithoutEvent = nIndexROISet;
                                // no update events for result calculation needed
                            }
                        }
                    }

            }
            catch (Exception ex)
            {
                DebugSystem.Trace(ex.ToString());
                Console.WriteLine("Exception :" + ex.Message);
            }

		}

		/// <summary>
		/// The order of these units must match the cases in ConvertDuration and
		/// InvertConvertDuration, index 0 ms up to 3 hour; the default index 1 makes the starting
		/// duration 100 s.
		/// </summary>
		protected void InitBleachTimeControl()
		{
            try
            {
                m_NumericDuration.Value = m_nDurationDefault;
                m_ComboBoxUnitDuration.Items.Add("ms");
                m_ComboBoxUnitDuration.Items.Add("s");
                m_ComboBoxUnitDuration.Items.Add("min");
                m_ComboBoxUnitDuration.Items.Add("hour");
                m_ComboBoxUnitDuration.SelectedIndex = 1;

            }
            catch (Exception ex)
            {
                DebugSystem.Trace(ex.ToString());
                Console.WriteLine("Exception :" + ex.Message);
            }
		}

		/// <summary>
		/// The order must match the cases in ConvertSpeed and InvertConvertSpeed, index 0 µm/min up
		/// to 3 m/s; the default index 1 makes the starting speed 100 µm/s.
		/// </summary>
		protected void InitBleachSpeedControl()
		{
            try
            {
                m_NumericSpeed.Value = m_nDurationDefault;
                m_ComboBoxUnitSpeed.Items.Add("µm/min");
                m_ComboBoxUnitSpeed.Items.Add("µm/s");
                m_ComboBoxUnitSpeed.Items.Add("mm/s");
                m_ComboBoxUnitSpeed.Items.Add("m/s");
                m_ComboBoxUnitSpeed.SelectedIndex = 1;

            }
            catch (Exception ex)
            {
                DebugSystem.Trace(ex.ToString());
                Console.WriteLine("Exception :" + ex.Message);
            }
		}

		/// <summary>
		/// CheckDuration runs first so a zero duration is raised to 1 ms before it is stored;
		/// nothing is written while no point is selected.
		/// </summary>
		protected void UpdateCurrentROIAttachment()
		{
			CheckDuration();
			// set attributes of new unit
			if (m_ComboBoxBleachPoints.SelectedIndex >= 0)
			{
				SetROIAttachment(m_ComboBoxBleachPoints.SelectedIndex);
				// no update events for result calculation needed
			}
		}

		/// <summary>
		/// Writes the speed controls into the selected manipulation ROI; nothing is written while
		/// no point is selected.
		/// </summary>
		protected void UpdateCurrentManipulationROIAttachment()
		{
			CheckSpeed();
			// set attributes of new unit
			if (m_ComboBoxBleachPoints.SelectedIndex >= 0)
			{
				SetManipulationROIAttachment(m_ComboBoxBleachPoints.SelectedIndex);
				// no update events for result calculation needed
			}
		}

		#region Private Functions
		/// <summary>
		/// Turns a value in the chosen unit into ms by multiplying: 3 min gives 3 × 60000 = 180000.
		/// Index 0, or any index outside 0 to 3, leaves the number as it is.
		/// </summary>
		private uint ConvertDuration(ulong IndexUnit, ulong Value)


		{
			uint nNewValue = 0;
			nNewValue = (uint)Convert.ToInt32(Value);
			switch (IndexUnit)
			{
				case 0: // ms
					break;
				case 1: // sec
					nNewValue *= 1000;
					break;
				case 2: // min
					nNewValue *= 1000 * 60;
					break;
				case 3: // hour
					nNewValue *= 1000 * 60 * 60;
					break;
			}

			return nNewValue;
		}

		/// <summary>
		/// Divides ms back into the chosen unit as a double and rounds; Math.Round rounds halves to
		/// even, so 90000 ms shown in min (1.5) gives 2 and 150000 ms (2.5) also gives 2.
		/// </summary>
		private uint InvertConvertDuration(ulong IndexUnit, ulong Value)
		{
			double nNewValue = 0;
			nNewValue = Convert.ToInt32(Value);

			switch (IndexUnit)
			{
				case 0: // ms
					break;
				case 1: // sec
					nNewValue /= 1000;
					break;
				case 2: // min
					nNewValue /= 1000 * 60;
					break;
				case 3: // hour
					nNewValue /= 1000 * 60 * 60;
					break;
			}

			return (uint)Math.Round(nNewValue);
		}

		/// <summary>
		/// Turns a speed into µm/min: µm/s times 60, mm/s times 60000 and m/s times 60000000; for
		/// example 2 mm/s gives 120000.
		/// </summary>
		private uint ConvertSpeed(ulong IndexUnit, ulong Value)
		{
			uint nNewValue = 0;
			nNewValue = (uint)Convert.ToInt32(Value);
			switch (IndexUnit)
			{
				case 0: // µm/min
					break;
				case 1: // µm/s
					nNewValue *= 60;
					break;
				case 2: // mm/s
					nNewValue *= 60 * 1000;
					break;
				case 3: // m/s
					nNewValue *= 60 * 1000 * 1000;
					break;
			}

			return nNewValue;
		}

		/// <summary>
		/// Reverse of ConvertSpeed with rounding to nearest: 300 µm/min shown in µm/s gives 5.
		/// </summary>
		private uint InvertConvertSpeed(ulong IndexUnit, ulong Value)
		{
			double nNewValue = 0;
			nNewValue = Convert.ToInt32(Value);

			switch (IndexUnit)
			{
				case 0: // µm/min
					break;
				case 1: // µm/s
					nNewValue /= 60;
					break;
				case 2: // mm/s
					nNewValue /= 60 * 1000;
					break;
				case 3: // m/s
					nNewValue /= 60 * 1000 * 1000;
					break;
			}

			return (uint)Math.Round(nNewValue);
		}
		#endregion

		private void CreateROISet()
		{
			// The server's manipulation flag decides which set is added, and that choice is kept
			// in m_usedRoiSetID for the later removal.
			bool isManipulation = (bool)ServerStateNode_Root.Instance.Confocal.ROIScan.IsManipulationROIEnabled.Get();

			if (isManipulation)
			{
				m_usedRoiSetID = (ulong)ROIRepository.ROISetID_CellManipulationROI;
			}
			else
			{
				m_usedRoiSetID = (ulong)ROIRepository.ROISetID_BeamparkROIScan;
			}

			Command_AddROISet command01 = new Command_AddROISet();
			command01.ROISetID = m_usedRoiSetID;

			command01.Do();
		}

		private void RemoveROISet()
		{
			Command_RemoveROISet commangSetROI = new Command_RemoveROISet();
			commangSetROI.ROISetID = m_usedRoiSetID;
			commangSetROI.Do();
		}


		/// <summary>
		/// Copies EnableBleachScan into the checkbox, sets the title, and enables or disables the
		/// controls to match. Checking also makes the controls visible, while unchecking only
		/// disables them. Outside the FCS and ATL FLIM wizards the ROI set is added or removed to
		/// match.
		/// </summary>
		private void UpdateBleachEnabled()
		{
			bool isEnable = (bool)ServerStateNode_Root.Instance.Confocal.ROIScan.EnableBleachScan.Get();

			if (m_CheckBoxBleachRoi != null)
			{
				m_CheckBoxBleachRoi.Checked = isEnable;

				bool isFCSWizard = (bool)GUISubjectNode.Instance.IsFCSwizard.Get();
				isFCSWizard |= (ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Value == (uint)EATLUIMode.eATLUIModeWizardFLIM);

				if (m_CheckBoxBleachRoi.Checked)
				{
					this.Text = "Bleach Points:";
					VisbleControls(true);
					EnableControls(true);
					if (!isFCSWizard)
						CreateROISet();
				}
				else
				{
					this.Text = "Bleach Points:";
					EnableControls(false);
					if (!isFCSWizard)
						RemoveROISet();
				}
			}
		}

		/// <summary>
		/// Lets the user pick a .bpr file, starting in the user settings folder;
		/// CommandSettings_LoadBleachPoint does the reading, and errors are traced without a
		/// message to the user.
		/// </summary>
		private void LoadSettings()
		{
			OpenFileDialog fileDialog = new OpenFileDialog();

			fileDialog.CheckPathExists = true;
			fileDialog.FilterIndex = 1;
			fileDialog.RestoreDirectory = true;
			fileDialog.InitialDirectory = AppEnvironment.GetUserSettingsPath();
			fileDialog.Filter = "Bleach Points files(*.bpr)|*.bpr";

			try
			{
                if (fileDialog.ShowDialog() == DialogResult.OK)
				{
					CommandSettings_LoadBleachPoint command = new CommandSettings_LoadBleachPoint();
					command.FileName = fileDialog.FileName;
					command.Do();
				}
			}
			catch (Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :" + ex.Message);
			}
		}

		/// <summary>
		/// Same flow as LoadSettings, but through a save dialog and
		/// CommandSettings_SaveBleachPoints.
		/// </summary>
		private void SaveSettings()
		{
			SaveFileDialog fileDialog = new SaveFileDialog();

			fileDialog.CheckPathExists = true;
			fileDialog.InitialDirectory = AppEnvironment.GetUserSettingsPath();
			fileDialog.Filter = "Bleach Points files(*.bpr)|*.bpr";
			try
			{
				if (fileDialog.ShowDialog() == DialogResult.OK)
				{
					CommandSettings_SaveBleachPoints command = new CommandSettings_SaveBleachPoints();
					command.FileName = fileDialog.FileName;
					command.Do();
				}
			}
			catch (Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :" + ex.Message);
			}
		}

		/// <summary>
		/// A duration under 1 ms, which means 0 with any unit, is replaced by 1 ms: the unit goes
		/// to ms and InvertConvertDuration(0, 1) returns 1.
		/// </summary>
		private void CheckDuration()
		{
			uint durationMS = ConvertDuration((ulong)m_ComboBoxUnitDuration.SelectedIndex, (ulong)m_NumericDuration.Value);

			if (durationMS < 1)
			{
				m_ComboBoxUnitDuration.SelectedIndex = 0;
				m_NumericDuration.Value = InvertConvertDuration((ulong)m_ComboBoxUnitDuration.SelectedIndex, 1);
			}
		}

		private void CheckSpeed()
		{
			uint nSpeed = ConvertSpeed((ulong)m_ComboBoxUnitSpeed.SelectedIndex, (ulong)m_NumericSpeed.Value);
		}


		#region Events
		/// <summary>
		/// Spin button changes and typed text both rewrite the selected point's attachment.
		/// </summary>
		private void m_NumericDuration_ValueChanged(object sender, EventArgs e)
		{
			UpdateCurrentROIAttachment();
		}

		private void m_NumericDuration_TextSubmitted(object sender, EventArgs e)
		{
			UpdateCurrentROIAttachment();
		}

		private void m_NumericSpeed_ValueChanged(object sender, EventArgs e)
		{
			UpdateCurrentManipulationROIAttachment();
		}

		private void m_NumericSpeed_TextSubmitted(object sender, EventArgs e)
		{
			UpdateCurrentManipulationROIAttachment();
		}

		/// <summary>
		/// Loads the selected ROI's attachment into the duration controls, and into the speed
		/// controls when the index is also valid in the manipulation set. It then sets the server's
		/// current point to this index, so UpdateOnBleachPointSelctedChangedByServer finds the
		/// combo already there and skips reloading. If GetAttachment finds nothing, the controls
		/// show the new attachment's default fields.
		/// </summary>
		private void m_ComboBoxBleachPoints_SelectionChangeComitted(object sender, EventArgs e)
		{
            try
            {
                int comboBoxIndex = m_ComboBoxBleachPoints.SelectedIndex;

                if (comboBoxIndex >= 0)
                {
                    if (m_bleachROISet.Count > 0 && m_bleachROISet.Count > comboBoxIndex)
                    {
                        ROI changedROI = m_bleachROISet[comboBoxIndex] as ROI;
                        if ((changedROI != null) && (changedROI.DataManagerROI != null))
                        {
                            DMObject dmObject = changedROI.DataManagerROI;
                            BleachPointAttachment bleachAttachment = new BleachPointAttachment();

                            dmObject.GetAttachment(bleachAttachment);
                            m_ComboBoxUnitDuration.SelectedIndex = (int)bleachAttachment.LastUnitIndex;
                            // Converts with the stored unit index, giving the same result as using
                            // the unit list just set to it.
                            m_NumericDuration.Value = InvertConvertDuration(bleachAttachment.LastUnitIndex, bleachAttachment.Duration);
                            // no update events for result calculation needed
                            ServerStateNode_Root.Instance.Confocal.ROIScan.CurrentBleachPoint.Set(comboBoxIndex);
                            m_Observer.Update();
                        }
                    }
                    if (m_manipulationROISet.Count > 0 && m_manipulationROISet.Count > comboBoxIndex)
                    {
                        ROI changedROI = m_manipulationROISet[comboBoxIndex] as ROI;
                        if ((changedROI != null) && (changedROI.DataManagerROI != null))
                        {
                            DMObject dmObject = changedROI.DataManagerROI;
                            BleachPointAttachment bleachAttachment = new BleachPointAttachment();

                            dmObject.GetAttachment(bleachAttachment);
                            m_ComboBoxUnitSpeed.SelectedIndex = (int)bleachAttachment.LastUnitIndex;
                            m_NumericSpeed.Value = InvertConvertSpeed(bleachAttachment.LastUnitIndex, bleachAttachment.Duration);
                            // no update events for result calculation needed
                            ServerStateNode_Root.Instance.Confocal.ROIScan.CurrentBleachPoint.Set(comboBoxIndex);
                            m_Observer.Update();
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                DebugSystem.Trace(ex.ToString());
                Console.WriteLine("Exception :" + ex.Message);
            }
		}

		/// <summary>
		/// Opens the calibration dialog without blocking and keeps it on top; a disposed dialog is
		/// replaced by a new one.
		/// </summary>
		private void m_ButtonCalibrate_Click(object sender, EventArgs e)
		{
			if (m_CalibrationDialog == null ||
				m_CalibrationDialog.IsDisposed)
			{
				m_CalibrationDialog = new BeamParkCalibrationDialog();
			}
			m_CalibrationDialog.TopMost = true;
			m_CalibrationDialog.Show();
			DialogResult result = m_CalibrationDialog.DialogResult;
		}

		private void m_ButtonSave_Click(object sender, EventArgs e)
		{
			SaveSettings();
		}

		private void m_ButtonLoad_Click(object sender, EventArgs e)
		{
			LoadSettings();
		}

		/// <summary>
		/// Checkbox changes are ignored while the calibration dialog is open, so the server flag is
		/// not changed then; otherwise the new state goes to the server and the panel is updated to
		/// match.
		/// </summary>
		private void m_CheckBoxBleachRoi_CheckedChanged(object sender, EventArgs e)
		{
            bool isCalibrationDialogOpen = false;
            if (m_CalibrationDialog != null)
            {
                isCalibrationDialogOpen = m_CalibrationDialog.IsOpenDlg;
            }

            if (!isCalibrationDialogOpen)
            {
                // in case if Set() from the server will call a CheckedChanged
                if (m_bUpdateInProgress)
                {
                    return;
                }
                ServerStateNode_Root.Instance.Confocal.ROIScan.EnableBleachScan.Set(m_CheckBoxBleachRoi.Checked);
                m_Observer.Update();
                UpdateBleachEnabled();
            }
		}


		/// <summary>
		/// Changing the unit reinterprets the shown number instead of converting it: 100 switched
		/// from s to min is stored as 6000000 ms.
		/// </summary>
		private void m_ComboBoxUnitDuration_SelectionChangeComitted(object sender, EventArgs e)
		{
			UpdateCurrentROIAttachment();
		}

		/// <summary>
		/// Like the duration unit, a new speed unit applies to the number already shown: 100 in
		/// mm/s is stored as 6000000 µm/min.
		/// </summary>
		private void m_ComboBoxUnitSpeed_SelectionChangeComitted(object sender, EventArgs e)
		{
			UpdateCurrentManipulationROIAttachment();
		}
		#endregion Events
	}
}
