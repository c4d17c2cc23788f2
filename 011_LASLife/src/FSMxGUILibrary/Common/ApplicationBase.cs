/*
 * Builds the wizard panels shared by the matrix and mosaic applications. ApplicationBase docks a
 * ScanningTemplate on the left and a tab control on the right, and fills the tabs with groups of
 * captioned rows. Control changes become calls on the template, or events for the hosting page;
 * buttons only raise events. MatrixApplicationBase adds tracking and field-distance learning.
 * MosaicApplicationBase relies on IsMosaic, which the base constructor reads, to get a calibration
 * page that it then fills. Licence properties hide or disable their controls and clear the
 * matching check, which clears the template flag with it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using FSGUILibrary.ScanningTemplate;
using FSMxGUILibrary.Common.Enumerations;
using VelmeTro.GUI;

namespace FSMxGUILibrary.Common
{
	/// <summary>
	/// What all matrix and mosaic application panels share: the scanning template on the left and,
	/// on the right, one page per wizard step (template geometry, [mosaic calibration,] experiment).
	/// The panel only shows and collects; the page it is put on (MSBasePage) drives the microscope
	/// through the events.
	/// </summary>
	public abstract class ApplicationBase : UserControl
	{
		#region Delegates
		/// <summary>Handler of the button events.</summary>
		public delegate void EventHandler(object sender, System.EventArgs e);
		/// <summary>Handler of the actions of the panel and its template.</summary>
		public delegate void ActionEventHandler(object sender, MatrixActionArgs e);
		#endregion

		#region Events
		/// <summary>
		/// Carries actions of the panel itself and of ScanningTemplate, whose own ActionEvent the
		/// constructor forwards here with this panel as sender.
		/// </summary>
		public event ActionEventHandler ActionEvent;
		/// <summary>
		/// Button events pass the clicked control as sender; the start-point Learn and Move To
		/// buttons both raise this one event, so a handler can tell them apart only by the sender.
		/// </summary>
		public event EventHandler ButtonLearnMoveStartPtClick;
		public event EventHandler ButtonLiveScanClick;
		public event EventHandler ButtonSetAllZZeroClick;
		public event EventHandler ButtonStartScanClick;
		public event EventHandler ButtonStopScanClick;
		public event EventHandler ButtonPauseScanClick;
		public event EventHandler ButtonAssignScanJobClick;
		public event EventHandler ButtonTestAutofocusClick;
		public event EventHandler ButtonCreateFocusMapClick;
		#endregion

		#region Controls
		/// <summary>
		/// Added last to the experiment page, below the Scan group, at 420 by 420 pixels.
		/// </summary>
		public readonly FSGUILibrary.Monitor.Monitor Monitor = new FSGUILibrary.Monitor.Monitor();
		/// <summary>
		/// Assigned in the constructor because its layout comes from the application type argument.
		/// </summary>
		public readonly ScanningTemplate ScanningTemplate;
		public readonly ListBox JobListBox = new ListBox();
		public readonly ComboBox ComboBoxAFJob = NewCombo();
		/// <summary>
		/// The three current-position fields are made read-only in the constructor, so they only
		/// display what the page writes into them.
		/// </summary>
		public readonly NumericUpDown NumCurrentXPos = NewNumeric(2);
		public readonly NumericUpDown NumCurrentYPos = NewNumeric(2);
		public readonly NumericUpDown NumCurrentZPos = NewNumeric(2);
		/// <summary>
		/// No decimals, and the constructor raises its minimum to 1.
		/// </summary>
		public readonly NumericUpDown NumAFCountSlices = NewNumeric(0);
		public readonly NumericUpDown NumAFScanRange = NewNumeric(2);
		public readonly NumericUpDown NumStartPtX = NewNumeric(2);
		public readonly NumericUpDown NumStartPtY = NewNumeric(2);
		public readonly NumericUpDown NumDistanceFieldX = NewNumeric(2);
		public readonly NumericUpDown NumDistanceFieldY = NewNumeric(2);
		public readonly NumericUpDown NumDistanceWellX = NewNumeric(2);
		public readonly NumericUpDown NumDistanceWellY = NewNumeric(2);
		/// <summary>
		/// Checking it sets ScanningTemplate.EnableDrift; CanDoDriftCompensation hides and unchecks
		/// it.
		/// </summary>
		public readonly CheckBox EnableDriftCompensation = NewCheck("Drift compensation");
		public readonly System.Windows.Forms.Button BtnMoveToFieldXY = NewButton("Move To");
		public readonly System.Windows.Forms.Button BtnLearnDistanceWellsXY = NewButton("Learn");
		public readonly System.Windows.Forms.Button BtnMoveToWellXY = NewButton("Move To");
		public readonly ComboBox ComboBoxTriggerIN = NewCombo();
		public readonly ComboBox ComboBoxTriggerOUT = NewCombo();

		/// <summary>
		/// Right-docked and 470 pixels wide; ShowPage addresses its pages by index, so the order of
		/// the AddPage calls fixes the page numbers.
		/// </summary>
		private readonly TabControl m_Tabs = new TabControl();
		private readonly CheckBox m_CheckLiveImage = NewCheck("Use the chosen job for the live image");
		private readonly CheckBox m_CheckPump = NewCheck("Pump");
		private readonly CheckBox m_CheckTrigger = NewCheck("Trigger");
		/// <summary>
		/// Edits ScanningTemplate.Settings directly; changes the template makes itself appear only
		/// after RefreshSettings.
		/// </summary>
		private readonly PropertyGrid m_Settings = new PropertyGrid();
		/// <summary>
		/// Assigned in the constructor; shown only when the panel was built with hasTriggers.
		/// </summary>
		private readonly GroupBox m_GroupTrigger;
		private readonly System.Windows.Forms.Button m_ButtonStart = NewButton("Start");
		private readonly System.Windows.Forms.Button m_ButtonStop = NewButton("Stop");
		private readonly System.Windows.Forms.Button m_ButtonPause = NewButton("Pause");
		private readonly System.Windows.Forms.Button m_ButtonLive = NewButton("Live");
		private readonly System.Windows.Forms.Button m_ButtonAssign = NewButton("Assign job");
		private readonly System.Windows.Forms.Button m_ButtonTestAF = NewButton("Test autofocus");
		private readonly System.Windows.Forms.Button m_ButtonFocusMap = NewButton("Create focus map");
		/// <summary>
		/// Backing value of HideTabPages; the tab look itself is applied in its setter.
		/// </summary>
		private bool m_HideTabPages;
		#endregion

		/// <summary>
		/// Builds the panel.
		/// </summary>
		/// <param name="applicationType">Layout of the template's fields.</param>
		/// <param name="hasWells">The panel sets the distance of the wells.</param>
		/// <param name="hasTriggers">The panel offers trigger input and output.</param>
		protected ApplicationBase(EAPPLICATIONTYPE applicationType, bool hasWells, bool hasTriggers)
		{
			ScanningTemplate = new ScanningTemplate(applicationType);
			ScanningTemplate.Dock = DockStyle.Fill;
			// Template actions reach listeners of this panel's ActionEvent with the panel, not the
			// template, as sender.
			ScanningTemplate.ActionEvent += delegate(object sender, MatrixActionArgs e) { OnAction(e); };
			m_Tabs.Dock = DockStyle.Right;
			m_Tabs.Width = 470;
			// The Fill control is added before the right-docked tabs because WinForms docks from
			// the end of the collection, so the tabs take their 470 pixels first and the template
			// fills what remains.
			Controls.Add(ScanningTemplate);
			Controls.Add(m_Tabs);

			// Minimum is set first: raising it above the current value of 0 pulls the value up to
			// 1, and then 10 is assigned.
			NumAFCountSlices.Minimum = 1;
			NumAFCountSlices.Value = 10;
			NumCurrentXPos.ReadOnly = NumCurrentYPos.ReadOnly = NumCurrentZPos.ReadOnly = true;

			// template page
			FlowLayoutPanel page = AddPage("Template");
			System.Windows.Forms.Button setZZero = NewButton("Set all z to zero");
			setZZero.Click += delegate(object sender, System.EventArgs e) { Raise(ButtonSetAllZZeroClick, sender, e); };
			AddGroup(page, "Current position (µm)", Row("x", NumCurrentXPos), Row("y", NumCurrentYPos), Row("z", NumCurrentZPos), Row("", setZZero));
			FSGUILibrary.Button.Button learnStart = NewLearnMoveButton("Learn");
			FSGUILibrary.Button.Button moveStart = NewLearnMoveButton("Move To");
			AddGroup(page, "Start point (µm)", Row("x", NumStartPtX), Row("y", NumStartPtY), Row("", learnStart, moveStart));
			// Kept so MatrixApplicationBase can insert its Learn button into this row after the
			// base constructor has finished.
			FieldButtonRow = Row("", BtnMoveToFieldXY);
			AddGroup(page, "Field distance (µm)", Row("x", NumDistanceFieldX), Row("y", NumDistanceFieldY), FieldButtonRow);
			// Without wells the well-distance fields still exist and still feed UpdateGeometry,
			// but no group shows them.
			if (hasWells)
			{
				AddGroup(page, "Well distance (µm)", Row("x", NumDistanceWellX), Row("y", NumDistanceWellY), Row("", BtnLearnDistanceWellsXY, BtnMoveToWellXY));
			}
			// A change in any of the six geometry fields resends all six, so the template always
			// gets a complete set; the current-position fields are not in this list.
			foreach (NumericUpDown geometry in new NumericUpDown[] { NumStartPtX, NumStartPtY, NumDistanceFieldX, NumDistanceFieldY, NumDistanceWellX, NumDistanceWellY })
			{
				geometry.ValueChanged += delegate { UpdateGeometry(); };
			}

			// experiment page
			JobListBox.Height = 110;
			// Selecting a job and toggling the live-image check both go through OnJobSelected, so
			// the flag is resent together with the same job.
			JobListBox.SelectedIndexChanged += new System.EventHandler(OnJobSelected);
			m_CheckLiveImage.CheckedChanged += new System.EventHandler(OnJobSelected);
			m_ButtonAssign.Click += delegate(object sender, System.EventArgs e) { Raise(ButtonAssignScanJobClick, sender, e); };
			m_ButtonTestAF.Click += delegate(object sender, System.EventArgs e) { Raise(ButtonTestAutofocusClick, sender, e); };
			m_ButtonFocusMap.Click += delegate(object sender, System.EventArgs e) { Raise(ButtonCreateFocusMapClick, sender, e); };
			m_ButtonStart.Click += delegate(object sender, System.EventArgs e) { Raise(ButtonStartScanClick, sender, e); };
			m_ButtonStop.Click += delegate(object sender, System.EventArgs e) { Raise(ButtonStopScanClick, sender, e); };
			m_ButtonPause.Click += delegate(object sender, System.EventArgs e) { Raise(ButtonPauseScanClick, sender, e); };
			m_ButtonLive.Click += delegate(object sender, System.EventArgs e) { Raise(ButtonLiveScanClick, sender, e); };
			System.Windows.Forms.Button syncJobs = NewButton("Sync jobs to AF job");
			// Has no event of its own: it goes out through ActionEvent as a SyncAllBlocksToAFJob
			// action.
			syncJobs.Click += delegate { OnAction(new MatrixActionArgs(EMatrixAction.SyncAllBlocksToAFJob)); };
			EnableDriftCompensation.CheckedChanged += delegate { ScanningTemplate.EnableDrift = EnableDriftCompensation.Checked; };
			m_CheckPump.CheckedChanged += delegate { ScanningTemplate.EnablePump = m_CheckPump.Checked; };
			m_CheckTrigger.CheckedChanged += delegate { ScanningTemplate.EnableTrigger = m_CheckTrigger.Checked; };
			m_Settings.SelectedObject = ScanningTemplate.Settings;
			m_Settings.ToolbarVisible = false;
			m_Settings.Height = 180;
			m_Settings.Width = 420;

			// IsMosaic is virtual and is read while the base constructor runs, so a derived
			// override answers before its own constructor; the mosaic override returns a constant
			// and needs no derived field. Mosaic pages are template 0, calibration 1, experiment
			// 2; otherwise template 0, experiment 1.
			if (!IsMosaic)
			{
				ExperimentPage = AddPage("Experiment");
			}
			else
			{
				CalibrationPage = AddPage("Calibration");
				ExperimentPage = AddPage("Experiment");
			}
			AddGroup(ExperimentPage, "Scan jobs", Row("", JobListBox), Row("", m_CheckLiveImage), Row("", m_ButtonAssign));
			AddGroup(ExperimentPage, "Autofocus", Row("Job", ComboBoxAFJob), Row("Slices", NumAFCountSlices), Row("Range (µm)", NumAFScanRange),
				Row("", m_ButtonTestAF, m_ButtonFocusMap), Row("", syncJobs));
			// Controls[0] is the inner FlowLayoutPanel that AddGroup put in the group box, so rows
			// added to OptionsGroup later stack under the drift and pump rows.
			OptionsGroup = AddGroup(ExperimentPage, "Options", Row("", EnableDriftCompensation), Row("", m_CheckPump)).Controls[0];
			m_GroupTrigger = AddGroup(ExperimentPage, "Trigger", Row("", m_CheckTrigger), Row("In", ComboBoxTriggerIN), Row("Out", ComboBoxTriggerOUT));
			m_GroupTrigger.Visible = hasTriggers;
			AddGroup(ExperimentPage, "Settings", Row("", m_Settings));
			AddGroup(ExperimentPage, "Scan", Row("", m_ButtonStart, m_ButtonStop), Row("", m_ButtonPause, m_ButtonLive));
			Monitor.Size = new Size(420, 420);
			ExperimentPage.Controls.Add(Monitor);

			learnStart.Click += delegate(object sender, System.EventArgs e) { Raise(ButtonLearnMoveStartPtClick, sender, e); };
			moveStart.Click += delegate(object sender, System.EventArgs e) { Raise(ButtonLearnMoveStartPtClick, sender, e); };
			// The chained assignment runs CanDoTrigger first, then drift, then pump. Each false
			// setter also unchecks its box, and the box's CheckedChanged handler then clears the
			// matching template flag if it was set.
			CanDoPump = CanDoDriftCompensation = CanDoTrigger = false;
			// Applies the idle button states before any scan state arrives.
			OnScanStateChanged(EScanState.eScanIdle);
		}

		#region Properties
		/// <summary>The panel is a mosaic application.</summary>
		protected virtual bool IsMosaic { get { return false; } }

		/// <summary>Page of the mosaic calibration (mosaic applications only).</summary>
		protected FlowLayoutPanel CalibrationPage { get; private set; }
		/// <summary>Page of the experiment.</summary>
		protected FlowLayoutPanel ExperimentPage { get; private set; }
		/// <summary>Row of the field distance buttons.</summary>
		protected Control FieldButtonRow { get; private set; }
		/// <summary>Rows of the experiment options.</summary>
		protected Control OptionsGroup { get; private set; }

		/// <summary>The tab headers are hidden; the wizard shows the pages with <see cref="ShowPage"/>.</summary>
		public bool HideTabPages
		{
			get { return m_HideTabPages; }
			set
			{
				m_HideTabPages = value;
				// Flat buttons, fixed sizing and an item size of 0 by 1 shrink the headers to a
				// one-pixel strip, leaving page changes to ShowPage; false restores 60 by 18
				// headers.
				m_Tabs.Appearance = value ? TabAppearance.FlatButtons : TabAppearance.Normal;
				m_Tabs.SizeMode = value ? TabSizeMode.Fixed : TabSizeMode.Normal;
				m_Tabs.ItemSize = value ? new Size(0, 1) : new Size(60, 18);
			}
		}

		/// <summary>Folder the experiment data is exported to.</summary>
		public string MediaPath
		{
			// Passes straight through to the template's folder; the panel keeps no copy.
			get { return ScanningTemplate.Folder.MediaPath; }
			set { ScanningTemplate.Folder.MediaPath = value; }
		}

		/// <summary>Water pumping is licensed and present.</summary>
		public bool CanDoPump
		{
			get { return m_CheckPump.Visible; }
			set
			{
				// Hidden rather than disabled; unchecking on false also clears
				// ScanningTemplate.EnablePump through the CheckedChanged handler.
				m_CheckPump.Visible = value;
				if (!value)
				{
					m_CheckPump.Checked = false;
				}
			}
		}

		/// <summary>Drift compensation is licensed.</summary>
		public bool CanDoDriftCompensation
		{
			get { return EnableDriftCompensation.Visible; }
			set
			{
				// Same pattern as the pump: hide, and on false uncheck so the template's drift
				// flag is cleared too.
				EnableDriftCompensation.Visible = value;
				if (!value)
				{
					EnableDriftCompensation.Checked = false;
				}
			}
		}

		/// <summary>Tracking is licensed.</summary>
		public virtual bool CanDoTracking { get; set; }

		/// <summary>Remote (CAM) control is licensed.</summary>
		public bool CanDoCAM
		{
			// Stored only in the template; the base panel shows no control for it.
			get { return ScanningTemplate.CanDoCAM; }
			set { ScanningTemplate.CanDoCAM = value; }
		}

		/// <summary>Triggers are licensed and present.</summary>
		public bool CanDoTrigger
		{
			get { return m_CheckTrigger.Enabled; }
			set
			{
				// Disabled rather than hidden, so the group keeps its place; whether the group is
				// visible depends on hasTriggers alone.
				m_CheckTrigger.Enabled = ComboBoxTriggerIN.Enabled = ComboBoxTriggerOUT.Enabled = value;
				if (!value)
				{
					m_CheckTrigger.Checked = false;
				}
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Shows a page: 0 template, then (mosaic) calibration, then experiment.
		/// </summary>
		public void ShowPage(int page)
		{
			// Clamps to the existing pages. With three mosaic pages, ShowPage(5) selects 2 and
			// ShowPage(-1) selects 0. A matrix panel has two pages, so ShowPage(2) lands on
			// experiment page 1.
			m_Tabs.SelectedIndex = Math.Max(0, Math.Min(m_Tabs.TabCount - 1, page));
		}

		/// <summary>
		/// Enables the buttons that fit the scan state.
		/// </summary>
		public virtual void OnScanStateChanged(EScanState state)
		{
			// Idle enables Start and the assign, autofocus and focus-map buttons. eScanSeries
			// enables Stop and Pause but leaves Live disabled, showing Stop live. eScanContinuous
			// enables Stop and Live as Stop live. Any other state leaves only Stop enabled.
			bool idle = state == EScanState.eScanIdle;
			m_ButtonStart.Enabled = idle;
			m_ButtonStop.Enabled = !idle;
			m_ButtonPause.Enabled = state == EScanState.eScanSeries;
			m_ButtonLive.Text = idle ? "Live" : "Stop live";
			m_ButtonLive.Enabled = idle || state == EScanState.eScanContinuous;
			m_ButtonAssign.Enabled = m_ButtonTestAF.Enabled = m_ButtonFocusMap.Enabled = idle;
		}

		/// <summary>
		/// Hands an action of the panel or its template on to the page.
		/// </summary>
		protected void OnAction(MatrixActionArgs e)
		{
			// Nothing is sent when no listener is attached.
			if (ActionEvent != null)
			{
				ActionEvent(this, e);
			}
		}

		/// <summary>
		/// Raises a button event.
		/// </summary>
		protected void Raise(EventHandler handler, object sender, System.EventArgs e)
		{
			if (handler != null)
			{
				handler(sender, e);
			}
		}

		/// <summary>
		/// Repeats the settings in the property grid after the template changed them.
		/// </summary>
		protected void RefreshSettings()
		{
			// The grid shows SelectedObject's values as of its last paint, so it must be refreshed
			// after the template changes Settings on its own.
			m_Settings.Refresh();
		}

		private void UpdateGeometry()
		{
			// Decimal field values are cast to double; the well distances are sent even in panels
			// that show no well group.
			ScanningTemplate.SetGeometry((double)NumStartPtX.Value, (double)NumStartPtY.Value, (double)NumDistanceFieldX.Value, (double)NumDistanceFieldY.Value,
				(double)NumDistanceWellX.Value, (double)NumDistanceWellY.Value);
		}

		private void OnJobSelected(object sender, System.EventArgs e)
		{
			// The as-cast gives null when nothing is selected or the item is not a ComboItem, and
			// then the template is left unchanged.
			ComboItem item = JobListBox.SelectedItem as ComboItem;
			if (item != null)
			{
				// Convert.ToUInt32 throws if the ID does not fit an unsigned 32-bit value; the
				// live-image check is passed as the third argument.
				ScanningTemplate.SelectScanJob(Convert.ToUInt32(item.ID), item.Name, m_CheckLiveImage.Checked);
			}
		}
		#endregion

		#region Layout helpers
		/// <summary>
		/// Adds a tab page whose groups flow from top to bottom.
		/// </summary>
		protected FlowLayoutPanel AddPage(string title)
		{
			// Each call appends a tab, so a page's index is the number of earlier calls; its
			// groups stack top to bottom without wrapping and scroll when taller than the tab.
			TabPage tab = new TabPage(title);
			FlowLayoutPanel flow = new FlowLayoutPanel();
			flow.Dock = DockStyle.Fill;
			flow.FlowDirection = FlowDirection.TopDown;
			flow.WrapContents = false;
			flow.AutoScroll = true;
			tab.Controls.Add(flow);
			m_Tabs.TabPages.Add(tab);
			return flow;
		}

		/// <summary>
		/// Adds a group of rows to a page.
		/// </summary>
		protected static GroupBox AddGroup(Control page, string title, params Control[] rows)
		{
			// The group grows with its rows at a set width of 430, inside the 470-pixel tab
			// column. The returned group box's first child is the inner flow panel.
			GroupBox group = new GroupBox();
			group.Text = title;
			group.AutoSize = true;
			group.Width = 430;
			FlowLayoutPanel flow = new FlowLayoutPanel();
			flow.FlowDirection = FlowDirection.TopDown;
			flow.WrapContents = false;
			flow.AutoSize = true;
			flow.Dock = DockStyle.Fill;
			flow.Controls.AddRange(rows);
			group.Controls.Add(flow);
			page.Controls.Add(group);
			return group;
		}

		/// <summary>
		/// A row of a caption and controls.
		/// </summary>
		protected static Control Row(string caption, params Control[] controls)
		{
			// The label keeps its fixed 80 pixels even when empty, so captionless rows line their
			// controls up with captioned ones; the top margin of 6 lowers the caption beside the
			// taller input controls.
			FlowLayoutPanel row = new FlowLayoutPanel();
			row.AutoSize = true;
			row.WrapContents = false;
			Label label = new Label();
			label.Text = caption;
			label.Width = 80;
			label.Margin = new Padding(3, 6, 3, 0);
			row.Controls.Add(label);
			row.Controls.AddRange(controls);
			return row;
		}

		protected static NumericUpDown NewNumeric(int decimals)
		{
			NumericUpDown numeric = new NumericUpDown();
			numeric.DecimalPlaces = decimals;
			// Range of ±1,000,000 with the given decimal places; fields that need a tighter range
			// set it after creation, as the slice count does.
			numeric.Minimum = -1000000;
			numeric.Maximum = 1000000;
			numeric.Width = 110;
			return numeric;
		}

		protected static System.Windows.Forms.Button NewButton(string text)
		{
			System.Windows.Forms.Button button = new System.Windows.Forms.Button();
			button.Text = text;
			button.AutoSize = true;
			return button;
		}

		/// <summary>
		/// A button whose second line tells the page whether it learns or moves to a point.
		/// </summary>
		protected static FSGUILibrary.Button.Button NewLearnMoveButton(string textDown)
		{
			FSGUILibrary.Button.Button button = new FSGUILibrary.Button.Button();
			// TextDown is the only difference between the two start-point buttons, which share one
			// event.
			button.TextDown = textDown;
			button.AutoSize = true;
			return button;
		}

		protected static CheckBox NewCheck(string text)
		{
			CheckBox check = new CheckBox();
			check.Text = text;
			check.AutoSize = true;
			return check;
		}

		private static ComboBox NewCombo()
		{
			ComboBox combo = new ComboBox();
			// DropDownList lets the user pick only listed items, never type text.
			combo.DropDownStyle = ComboBoxStyle.DropDownList;
			combo.Width = 220;
			return combo;
		}
		#endregion
	}

	/// <summary>
	/// A matrix application panel: a grid of fields per well, with tracking and a repeat time that
	/// follows the real loop time.
	/// </summary>
	public abstract class MatrixApplicationBase : ApplicationBase
	{
		public readonly CheckBox ChkEnableTracking = NewCheck("Tracking");
		/// <summary>
		/// Built by hand rather than with NewCombo, which is private to ApplicationBase, but with
		/// the same style and width.
		/// </summary>
		public readonly ComboBox ComboBoxTrackingJob = new ComboBox();
		public readonly System.Windows.Forms.Button BtnLearnDistanceFieldsXY = NewButton("Learn");

		protected MatrixApplicationBase(EAPPLICATIONTYPE applicationType, bool hasWells, bool hasTriggers)
			: base(applicationType, hasWells, hasTriggers)
		{
			ComboBoxTrackingJob.DropDownStyle = ComboBoxStyle.DropDownList;
			ComboBoxTrackingJob.Width = 220;
			FieldButtonRow.Controls.Add(BtnLearnDistanceFieldsXY);
			// FieldButtonRow holds the empty caption label at index 0 and Move To at index 1.
			// Moving Learn to index 1 gives the order label, Learn, Move To, as in the well row.
			FieldButtonRow.Controls.SetChildIndex(BtnLearnDistanceFieldsXY, 1);
			// OptionsGroup is the options flow panel, so the tracking row lands below drift and
			// pump.
			OptionsGroup.Controls.Add(Row("", ChkEnableTracking, ComboBoxTrackingJob));
			ChkEnableTracking.CheckedChanged += delegate { ScanningTemplate.EnableTracking = ChkEnableTracking.Checked; };
			// Starts hidden and unchecked until the licence is set.
			CanDoTracking = false;
		}

		/// <summary>Tracking is licensed.</summary>
		public override bool CanDoTracking
		{
			get { return ChkEnableTracking.Visible; }
			set
			{
				// Check and job list are hidden together; unchecking on false also clears
				// ScanningTemplate.EnableTracking through the handler above.
				ChkEnableTracking.Visible = ComboBoxTrackingJob.Visible = value;
				if (!value)
				{
					ChkEnableTracking.Checked = false;
				}
			}
		}

		/// <summary>
		/// The last loop took the given time (seconds): a shorter repeat time is raised to it.
		/// </summary>
		public void CheckAdjustedRepeatTimeValue(int loopTime)
		{
			// The grid is refreshed only when EnsureRepeatTime returns true, so a call that leaves
			// the template unchanged repaints nothing.
			if (ScanningTemplate.EnsureRepeatTime(loopTime))
			{
				RefreshSettings();
			}
		}
	}

	/// <summary>
	/// A mosaic application panel: each well is tiled from its start to its end point with images
	/// of the set size; a calibration scan checks the first and last tile.
	/// </summary>
	public abstract class MosaicApplicationBase : ApplicationBase
	{
		public event EventHandler ButtonLearnMosaicImgStartPointClick;
		public event EventHandler ButtonLearnMosaicImgEndPointClick;
		public event EventHandler ButtonMoveToMosaicImgStartPointClick;
		public event EventHandler ButtonMoveToMosaicImgEndPointClick;
		public event EventHandler ButtonStartCalibrationScanClick;
		public event EventHandler ButtonStopCalibrationScanClick;

		public readonly NumericUpDown NumMosaicImgStartX = NewNumeric(2);
		public readonly NumericUpDown NumMosaicImgStartY = NewNumeric(2);
		public readonly NumericUpDown NumMosaicImgEndX = NewNumeric(2);
		public readonly NumericUpDown NumMosaicImgEndY = NewNumeric(2);
		public readonly NumericUpDown NumSingleImgWidth = NewNumeric(2);
		public readonly NumericUpDown NumSingleImgHeight = NewNumeric(2);
		public readonly NumericUpDown NumScanImgRotation = NewNumeric(1);

		/// <summary>
		/// The base constructor runs first and, because IsMosaic is true here, has already created
		/// CalibrationPage, which this constructor fills with four groups.
		/// </summary>
		protected MosaicApplicationBase(bool hasWells, bool hasTriggers)
			: base(EAPPLICATIONTYPE.Mosaic, hasWells, hasTriggers)
		{
			System.Windows.Forms.Button learnStart = NewButton("Learn");
			System.Windows.Forms.Button moveStart = NewButton("Move To");
			System.Windows.Forms.Button learnEnd = NewButton("Learn");
			System.Windows.Forms.Button moveEnd = NewButton("Move To");
			System.Windows.Forms.Button startCalibration = NewButton("Start calibration scan");
			System.Windows.Forms.Button stopCalibration = NewButton("Stop");
			learnStart.Click += delegate(object sender, System.EventArgs e) { Raise(ButtonLearnMosaicImgStartPointClick, sender, e); };
			moveStart.Click += delegate(object sender, System.EventArgs e) { Raise(ButtonMoveToMosaicImgStartPointClick, sender, e); };
			learnEnd.Click += delegate(object sender, System.EventArgs e) { Raise(ButtonLearnMosaicImgEndPointClick, sender, e); };
			moveEnd.Click += delegate(object sender, System.EventArgs e) { Raise(ButtonMoveToMosaicImgEndPointClick, sender, e); };
			startCalibration.Click += delegate(object sender, System.EventArgs e) { Raise(ButtonStartCalibrationScanClick, sender, e); };
			stopCalibration.Click += delegate(object sender, System.EventArgs e) { Raise(ButtonStopCalibrationScanClick, sender, e); };

			AddGroup(CalibrationPage, "Mosaic start point (µm)", Row("x", NumMosaicImgStartX), Row("y", NumMosaicImgStartY), Row("", learnStart, moveStart));
			AddGroup(CalibrationPage, "Mosaic end point (µm)", Row("x", NumMosaicImgEndX), Row("y", NumMosaicImgEndY), Row("", learnEnd, moveEnd));
			AddGroup(CalibrationPage, "Single image", Row("Width (µm)", NumSingleImgWidth), Row("Height (µm)", NumSingleImgHeight), Row("Rotation (°)", NumScanImgRotation));
			AddGroup(CalibrationPage, "Calibration", Row("", startCalibration, stopCalibration));

			// Assigned before the handlers below are attached, so this assignment calls
			// SetSingleImageSize for neither field.
			NumSingleImgWidth.Value = NumSingleImgHeight.Value = 100;
			// Either field sends the full width and height pair, so the template never gets half a
			// size.
			NumSingleImgWidth.ValueChanged += delegate { ScanningTemplate.SetSingleImageSize((double)NumSingleImgWidth.Value, (double)NumSingleImgHeight.Value); };
			NumSingleImgHeight.ValueChanged += delegate { ScanningTemplate.SetSingleImageSize((double)NumSingleImgWidth.Value, (double)NumSingleImgHeight.Value); };
			NumScanImgRotation.ValueChanged += delegate { ScanningTemplate.SetScanFieldRotation((double)NumScanImgRotation.Value); };
		}

		/// <inheritdoc/>
		protected override bool IsMosaic { get { return true; } }

		/// <summary>The scanner can turn the scan field.</summary>
		public bool IsSP5
		{
			// Rotation can be edited only while this field is enabled; the getter reads that same
			// flag.
			get { return NumScanImgRotation.Enabled; }
			set { NumScanImgRotation.Enabled = value; }
		}
	}
}
