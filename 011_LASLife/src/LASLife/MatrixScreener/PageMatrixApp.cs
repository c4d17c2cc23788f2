/*
 * Embeds one of ten matrix or mosaic application controls in a screener page and connects it to
 * the page's inherited logic. Each constructor overload takes one application type. It first lays
 * out the inherited panels, then adds the application control so it fills the page. It then copies
 * references to the application's input controls into base-class properties, binds base delegates
 * to the application's methods and subscribes base handlers to its button, combo-box and numeric
 * events. Feature flags on the application come from license checks, some combined with hardware
 * capabilities read from the server state singleton, and InitialUpdate runs last. Matrix overloads
 * add repeat-time and tracking wiring, mosaic overloads add scan rotation limits and mosaic corner
 * points, the overloads ending in 4 add trigger selection, and RemoveClickEvent strips all Click
 * handlers from a control through reflection.
 */
using System;
using FSGUILibrary;
using FSMxGUILibrary.MatrixApp0;
using FSMxGUILibrary.MatrixApp1;
using FSMxGUILibrary.MatrixApp2;
using FSMxGUILibrary.MatrixApp3;
using FSMxGUILibrary.MatrixApp4;
using FSMxGUILibrary.MosaicApp0;
using FSMxGUILibrary.MosaicApp1;
using FSMxGUILibrary.MosaicApp2;
using FSMxGUILibrary.MosaicApp3;
using FSMxGUILibrary.MosaicApp4;
using System.Drawing;
using System.Windows.Forms;

using System.Reflection;

using LASAF.MatrixScreener;

using HWServerConnection;

using System.ComponentModel;
using CommonDataStructures.License;

namespace LASLife.MatrixScreener
{
	/// <summary>
	/// The behaviour comes from MSBasePage; this class supplies only the wiring. One instance hosts
	/// exactly one application control, chosen by which constructor overload is used.
	/// </summary>
	public class PageMatrixApp : MSBasePage
	{
		/// <summary>
		/// Created first in every constructor. The license flags passed to the application are
		/// computed through the static BaseLicenseHelper.HasValidMSLicense, not through this
		/// instance.
		/// </summary>
		private LicenseHelper License;

		/// <summary>
		/// Wires a MatrixApplication0, the only matrix variant without well-distance controls. It
		/// gets field distances, tracking and drift compensation, but no wells and no triggers.
		/// </summary>
		public PageMatrixApp(MatrixApplication0 App) 
		{ 
			License = new LicenseHelper();
			// InitializeComponent sizes the inherited panels first. InitControl then adds the
			// application and sets the page Size to 1280 by 1024, replacing the 1255 by 889 set in
			// InitializeComponent, so swapping these two calls changes the final page size.
			InitializeComponent();
			// After this call the application control is a docked child of the page, so the
			// controls read from App below are already part of this page's control tree.
			InitControl(App);
			// assign methods to delegates
			ShowPage = new ShowPageDelegate(App.ShowPage);
			// Only the matrix overloads bind AdjustRepeatTime; the mosaic overloads do not assign
			// it.
			AdjustRepeatTime = new AdjustRepeatTimeDelegate(App.CheckAdjustedRepeatTimeValue);
			// The base page reports scan state changes through this delegate, which calls straight
			// into the application so that its own UI can react.
			OnScanStateChanged = new ScanStateChangedDelegate(App.OnScanStateChanged);
			
			Monitor = App.Monitor;
			ScanningTemplate = App.ScanningTemplate;
			// These assignments, like the numeric controls below, hand over the application's own
			// control objects by reference. The base page therefore reads and changes exactly the
			// controls the user sees, not copies of them.
			JobListBox = App.JobListBox;
			// ComboBoxAFJob is also the control whose SelectedIndexChanged is routed to
			// OnAutofocusJobSelectionChanged further down.
			ComboBoxAFJob = App.ComboBoxAFJob;

			// assign coordinate control
			NumCurrentXPos = App.NumCurrentXPos;
			NumCurrentYPos = App.NumCurrentYPos;
			NumCurrentZPos = App.NumCurrentZPos;

			// assign autofocus controls
			NumAFCountSlices = App.NumAFCountSlices;
			// NumAFScanRange is the same control whose ValueChanged is routed to
			// OnFocusRangeChanged further down, so the user's edits there reach the base page.
			NumAFScanRange = App.NumAFScanRange;

			// assign manual positioning controls
			NumStartPtX = App.NumStartPtX;
			NumStartPtY = App.NumStartPtY;
			// Start point and field distance inputs are handed to the base page. Matrix variants 1
			// to 4 also assign well distances next to these.
			NumDistanceFieldX = App.NumDistanceFieldX;
			NumDistanceFieldY = App.NumDistanceFieldY;
			// This assigns only the drift compensation control. Whether the feature is licensed is
			// set separately through CanDoDriftCompensation near the end of the constructor.
			EnableDriftCompensation = App.EnableDriftCompensation;
			// assign drift compensation combo box
			ComboBoxTrackingJob = App.ComboBoxTrackingJob;
			//inherited Properties
			EnableTracking = App.ChkEnableTracking;
			// The handler is attached only after EnableTracking points at the application's
			// checkbox, so any CheckedChanged raised by that checkbox finds the base property
			// already assigned. The mosaic overloads neither assign EnableTracking nor attach this
			// handler.
			EnableTracking.CheckedChanged += new EventHandler(this.EnableTracking_CheckedChanged);


			//attach event handlers
			//inherited methods
			App.BtnLearnDistanceFieldsXY.Click += new EventHandler(OnButtonLearnDistanceFieldsXY);
			// The field learn and move buttons are reached directly through their standard Click
			// events. Most other actions below go through events that the application class
			// declares itself.
			App.BtnMoveToFieldXY.Click += new EventHandler(OnButtonMoveToFieldXY);

			// Each application class declares its own nested EventHandler delegate type. The same
			// base handler is therefore wrapped in MatrixApplication0.EventHandler here and in the
			// matching nested type in every other overload.
			App.ButtonLearnMoveStartPtClick += new MatrixApplication0.EventHandler(OnButtonLearnMoveStartPtClick);
			App.ButtonLiveScanClick += new MatrixApplication0.EventHandler(OnButtonLiveClick);
			App.ButtonSetAllZZeroClick += new MatrixApplication0.EventHandler(OnButtonSetAllZZeroClick);
			
			// Stop and pause go to the shared base handlers. The mosaic overloads also route their
			// calibration stop button to OnButtonStopScanClick.
			App.ButtonStopScanClick += new MatrixApplication0.EventHandler(OnButtonStopScanClick);
			App.ButtonPauseScanClick += new MatrixApplication0.EventHandler(OnButtonPauseScanClick);
			App.ButtonAssignScanJobClick += new MatrixApplication0.EventHandler(OnButtonAssignScanJobClick);
			// Autofocus job changes are observed on the combo box itself rather than through an
			// application-declared event.
			App.ComboBoxAFJob.SelectedIndexChanged += new EventHandler(this.OnAutofocusJobSelectionChanged);
			App.ButtonTestAutofocusClick += new MatrixApplication0.EventHandler(this.OnButtonTestAutofocusClick);
			App.ButtonCreateFocusMapClick += new MatrixApplication0.EventHandler(this.OnButtonCreateFocusMapClick);

			// All ten overloads route the application's ActionEvent into the same
			// MatrixActionEvent handler.
			App.ActionEvent += new MatrixApplication0.ActionEventHandler(this.MatrixActionEvent);

			// Start scan is attached after all other scan buttons; each subscription is to a
			// different event, so this order does not change which handler runs for which button.
			App.ButtonStartScanClick += new MatrixApplication0.EventHandler(OnButtonStartScanClick);
			// Tracking job selection is hooked only in the matrix overloads, which are also the
			// only ones that assign ComboBoxTrackingJob.
			App.ComboBoxTrackingJob.SelectedIndexChanged += new EventHandler(this.OnTrackingJobSelectionChanged);

			App.NumAFScanRange.ValueChanged += new System.EventHandler(this.OnFocusRangeChanged);
			
			//set tabpage visibility
			App.HideTabPages = true;
			// MediaPath is read once from the server state export directory at construction.
			// Nothing in this class pushes later changes of that directory to the application.
			App.MediaPath = ServerStateNode_Root.Instance.Acquire.ExportDirectory.Value;

			// Pump support needs both a valid license and the hardware flag. With a valid license
			// but WaterPump.CanDo false, this line yields true and the &= on the next line turns
			// it false. The &= on bool always evaluates its right side, so the server node is read
			// even when the license check has already failed.
			App.CanDoPump = BaseLicenseHelper.HasValidMSLicense(ProductCodes.CanDoWaterPump);
			App.CanDoPump &= ServerStateNode_Root.Instance.GeneralDevices.WaterPump.CanDo.Value;

			// Drift compensation, tracking and CAM are gated on the license alone, with no
			// hardware check.
			App.CanDoDriftCompensation = BaseLicenseHelper.HasValidMSLicense(ProductCodes.CanDoDriftCompensation);

			App.CanDoTracking = BaseLicenseHelper.HasValidMSLicense(ProductCodes.CanDoTracking);


			App.CanDoCAM = BaseLicenseHelper.HasValidMSLicense(ProductCodes.CanDoCAM);
			// This must stay last: it runs after every control, delegate and flag above has been
			// set, so the base update routines see the fully wired page.
			InitialUpdate();
		}

		/// <summary>
		/// Same wiring as the MatrixApplication0 overload, plus the well distance controls and
		/// their learn and move buttons.
		/// </summary>
		public PageMatrixApp(MatrixApplication1 App) 
		{ 
			License = new LicenseHelper();
            InitializeComponent();
			InitControl(App);
			// assign methods to delegates
			ShowPage = new ShowPageDelegate(App.ShowPage);
			// As in every matrix overload, repeat-time adjustments are delegated to the
			// application's CheckAdjustedRepeatTimeValue.
			AdjustRepeatTime = new AdjustRepeatTimeDelegate(App.CheckAdjustedRepeatTimeValue);
			OnScanStateChanged = new ScanStateChangedDelegate(App.OnScanStateChanged);
			
			Monitor = App.Monitor;
			// The shared references are the same set as in the MatrixApplication0 overload; only
			// the well distances below are added.
			ScanningTemplate = App.ScanningTemplate;
			JobListBox = App.JobListBox;
			ComboBoxAFJob = App.ComboBoxAFJob;

			// assign coordinate control
			NumCurrentXPos = App.NumCurrentXPos;
			NumCurrentYPos = App.NumCurrentYPos;
			NumCurrentZPos = App.NumCurrentZPos;

			// assign autofocus controls
			NumAFCountSlices = App.NumAFCountSlices;
			NumAFScanRange = App.NumAFScanRange;

			// assign manual positioning controls
			NumStartPtX = App.NumStartPtX;
			NumStartPtY = App.NumStartPtY;
			NumDistanceFieldX = App.NumDistanceFieldX;
			NumDistanceFieldY = App.NumDistanceFieldY;

			// Well distances exist only on matrix variants 1 to 4 and on mosaic variant 1. They
			// are assigned before the well buttons below are wired.
			NumDistanceWellX = App.NumDistanceWellX;
			NumDistanceWellY = App.NumDistanceWellY;

			EnableDriftCompensation = App.EnableDriftCompensation;
			// assign drift compensation combo box
			ComboBoxTrackingJob = App.ComboBoxTrackingJob;
			//inherited Properties
			EnableTracking = App.ChkEnableTracking;
			EnableTracking.CheckedChanged += new EventHandler(this.EnableTracking_CheckedChanged);


			//attach event handlers
			//inherited methods
			App.BtnLearnDistanceFieldsXY.Click += new EventHandler(OnButtonLearnDistanceFieldsXY);
			App.BtnMoveToFieldXY.Click += new EventHandler(OnButtonMoveToFieldXY);

			// The well learn and move buttons use standard Click events, like the field buttons
			// above them.
			App.BtnLearnDistanceWellsXY.Click += new EventHandler(OnButtonLearnDistanceWellsXY);
			App.BtnMoveToWellXY.Click += new EventHandler(OnButtonMoveToWellXY);

			App.ButtonLearnMoveStartPtClick += new MatrixApplication1.EventHandler(OnButtonLearnMoveStartPtClick);
			App.ButtonLiveScanClick += new MatrixApplication1.EventHandler(OnButtonLiveClick);
			App.ButtonSetAllZZeroClick += new MatrixApplication1.EventHandler(OnButtonSetAllZZeroClick);
			
			// Stop, pause and job assignment reach the same base handlers as in every other
			// overload.
			App.ButtonStopScanClick += new MatrixApplication1.EventHandler(OnButtonStopScanClick);
			App.ButtonPauseScanClick += new MatrixApplication1.EventHandler(OnButtonPauseScanClick);
			App.ButtonAssignScanJobClick += new MatrixApplication1.EventHandler(OnButtonAssignScanJobClick);
			App.ComboBoxAFJob.SelectedIndexChanged += new EventHandler(this.OnAutofocusJobSelectionChanged);
			App.ButtonTestAutofocusClick += new MatrixApplication1.EventHandler(this.OnButtonTestAutofocusClick);
			App.ButtonCreateFocusMapClick += new MatrixApplication1.EventHandler(this.OnButtonCreateFocusMapClick);

			App.ActionEvent += new MatrixApplication1.ActionEventHandler(this.MatrixActionEvent);

			App.ButtonStartScanClick += new MatrixApplication1.EventHandler(OnButtonStartScanClick);
			// The focus-range handler is attached here before the tracking combo box, the reverse
			// of the MatrixApplication0 overload. The two subscriptions are on different controls,
			// so their order has no effect on which handlers run.
			App.NumAFScanRange.ValueChanged += new System.EventHandler(this.OnFocusRangeChanged);
			
			App.ComboBoxTrackingJob.SelectedIndexChanged += new EventHandler(this.OnTrackingJobSelectionChanged);
			App.HideTabPages = true;
			
			App.MediaPath = ServerStateNode_Root.Instance.Acquire.ExportDirectory.Value;

			// The pump flag again combines license and hardware, exactly as in every overload.
			App.CanDoPump = BaseLicenseHelper.HasValidMSLicense(ProductCodes.CanDoWaterPump);
			App.CanDoPump &= ServerStateNode_Root.Instance.GeneralDevices.WaterPump.CanDo.Value;

			App.CanDoDriftCompensation = BaseLicenseHelper.HasValidMSLicense(ProductCodes.CanDoDriftCompensation);

			App.CanDoTracking = BaseLicenseHelper.HasValidMSLicense(ProductCodes.CanDoTracking);

			App.CanDoCAM = BaseLicenseHelper.HasValidMSLicense(ProductCodes.CanDoCAM);
			InitialUpdate();
		}

		/// <summary>
		/// Same controls, delegates and handlers as the MatrixApplication1 overload; only the
		/// position of the EnableDriftCompensation assignment differs.
		/// </summary>
		public PageMatrixApp(MatrixApplication2 App) 
		{ 
			License = new LicenseHelper();
            InitializeComponent();
			InitControl(App);
			// assign methods to delegates
			ShowPage = new ShowPageDelegate(App.ShowPage);
			// The repeat-time and scan-state delegates point into this MatrixApplication2
			// instance, so each page instance talks only to its own application.
			AdjustRepeatTime = new AdjustRepeatTimeDelegate(App.CheckAdjustedRepeatTimeValue);
			OnScanStateChanged = new ScanStateChangedDelegate(App.OnScanStateChanged);
			
			Monitor = App.Monitor;
			ScanningTemplate = App.ScanningTemplate;
			JobListBox = App.JobListBox;
			ComboBoxAFJob = App.ComboBoxAFJob;

			// assign coordinate control
			NumCurrentXPos = App.NumCurrentXPos;
			NumCurrentYPos = App.NumCurrentYPos;
			NumCurrentZPos = App.NumCurrentZPos;

			// assign autofocus controls
			NumAFCountSlices = App.NumAFCountSlices;
			NumAFScanRange = App.NumAFScanRange;

			// assign manual positioning controls
			NumStartPtX = App.NumStartPtX;
			NumStartPtY = App.NumStartPtY;
			NumDistanceFieldX = App.NumDistanceFieldX;
			NumDistanceFieldY = App.NumDistanceFieldY;

			// The well distances match the MatrixApplication1 overload.
			NumDistanceWellX = App.NumDistanceWellX;
			NumDistanceWellY = App.NumDistanceWellY;

			// assign drift compensation combo box
			ComboBoxTrackingJob = App.ComboBoxTrackingJob;
			//inherited Properties
			EnableTracking = App.ChkEnableTracking;
			EnableTracking.CheckedChanged += new EventHandler(this.EnableTracking_CheckedChanged);
			EnableDriftCompensation = App.EnableDriftCompensation;

			//attach event handlers
			//inherited methods
			App.BtnLearnDistanceFieldsXY.Click += new EventHandler(OnButtonLearnDistanceFieldsXY);
			App.BtnMoveToFieldXY.Click += new EventHandler(OnButtonMoveToFieldXY);

			App.BtnLearnDistanceWellsXY.Click += new EventHandler(OnButtonLearnDistanceWellsXY);
			App.BtnMoveToWellXY.Click += new EventHandler(OnButtonMoveToWellXY);

			App.ButtonLearnMoveStartPtClick += new MatrixApplication2.EventHandler(OnButtonLearnMoveStartPtClick);
			App.ButtonLiveScanClick += new MatrixApplication2.EventHandler(OnButtonLiveClick);
			App.ButtonSetAllZZeroClick += new MatrixApplication2.EventHandler(OnButtonSetAllZZeroClick);
			
			// The stop and pause handlers are wrapped in MatrixApplication2's own nested delegate
			// type.
			App.ButtonStopScanClick += new MatrixApplication2.EventHandler(OnButtonStopScanClick);
			App.ButtonPauseScanClick += new MatrixApplication2.EventHandler(OnButtonPauseScanClick);
			App.ButtonAssignScanJobClick += new MatrixApplication2.EventHandler(OnButtonAssignScanJobClick);
			App.ComboBoxAFJob.SelectedIndexChanged += new EventHandler(this.OnAutofocusJobSelectionChanged);
			App.ButtonTestAutofocusClick += new MatrixApplication2.EventHandler(this.OnButtonTestAutofocusClick);
			App.ButtonCreateFocusMapClick += new MatrixApplication2.EventHandler(this.OnButtonCreateFocusMapClick);

			App.ActionEvent += new MatrixApplication2.ActionEventHandler(this.MatrixActionEvent);

			App.ButtonStartScanClick += new MatrixApplication2.EventHandler(OnButtonStartScanClick);
			App.NumAFScanRange.ValueChanged += new System.EventHandler(this.OnFocusRangeChanged);
			
			App.ComboBoxTrackingJob.SelectedIndexChanged += new EventHandler(this.OnTrackingJobSelectionChanged);
			App.HideTabPages = true;
			
			App.MediaPath = ServerStateNode_Root.Instance.Acquire.ExportDirectory.Value;

			App.CanDoPump = BaseLicenseHelper.HasValidMSLicense(ProductCodes.CanDoWaterPump);
			App.CanDoPump &= ServerStateNode_Root.Instance.GeneralDevices.WaterPump.CanDo.Value;

			App.CanDoDriftCompensation = BaseLicenseHelper.HasValidMSLicense(ProductCodes.CanDoDriftCompensation);

			App.CanDoTracking = BaseLicenseHelper.HasValidMSLicense(ProductCodes.CanDoTracking);

			App.CanDoCAM = BaseLicenseHelper.HasValidMSLicense(ProductCodes.CanDoCAM);
			InitialUpdate();
		}


		/// <summary>
		/// Same assignments and handlers as the MatrixApplication2 overload, with the application
		/// type changed to MatrixApplication3.
		/// </summary>
		public PageMatrixApp(MatrixApplication3 App) 
		{ 
			License = new LicenseHelper();
            InitializeComponent();
			InitControl(App);
			// assign methods to delegates
			ShowPage = new ShowPageDelegate(App.ShowPage);
			// As in the other matrix overloads, CheckAdjustedRepeatTimeValue backs
			// AdjustRepeatTime.
			AdjustRepeatTime = new AdjustRepeatTimeDelegate(App.CheckAdjustedRepeatTimeValue);
			OnScanStateChanged = new ScanStateChangedDelegate(App.OnScanStateChanged);
			
			Monitor = App.Monitor;
			ScanningTemplate = App.ScanningTemplate;
			JobListBox = App.JobListBox;
			ComboBoxAFJob = App.ComboBoxAFJob;

			// assign coordinate control
			NumCurrentXPos = App.NumCurrentXPos;
			NumCurrentYPos = App.NumCurrentYPos;
			NumCurrentZPos = App.NumCurrentZPos;

			// assign autofocus controls
			NumAFCountSlices = App.NumAFCountSlices;
			NumAFScanRange = App.NumAFScanRange;

			// assign manual positioning controls
			NumStartPtX = App.NumStartPtX;
			NumStartPtY = App.NumStartPtY;
			NumDistanceFieldX = App.NumDistanceFieldX;
			NumDistanceFieldY = App.NumDistanceFieldY;

			NumDistanceWellX = App.NumDistanceWellX;
			NumDistanceWellY = App.NumDistanceWellY;

			// assign drift compensation combo box
			ComboBoxTrackingJob = App.ComboBoxTrackingJob;
			//inherited Properties
			EnableTracking = App.ChkEnableTracking;
			EnableTracking.CheckedChanged += new EventHandler(this.EnableTracking_CheckedChanged);
			EnableDriftCompensation = App.EnableDriftCompensation;

			//attach event handlers
			//inherited methods
			App.BtnLearnDistanceFieldsXY.Click += new EventHandler(OnButtonLearnDistanceFieldsXY);
			App.BtnMoveToFieldXY.Click += new EventHandler(OnButtonMoveToFieldXY);

			App.BtnLearnDistanceWellsXY.Click += new EventHandler(OnButtonLearnDistanceWellsXY);
			App.BtnMoveToWellXY.Click += new EventHandler(OnButtonMoveToWellXY);

			App.ButtonLearnMoveStartPtClick += new MatrixApplication3.EventHandler(OnButtonLearnMoveStartPtClick);
			App.ButtonLiveScanClick += new MatrixApplication3.EventHandler(OnButtonLiveClick);
			App.ButtonSetAllZZeroClick += new MatrixApplication3.EventHandler(OnButtonSetAllZZeroClick);
			
			App.ButtonStopScanClick += new MatrixApplication3.EventHandler(OnButtonStopScanClick);
			// The pause and job-assignment buttons are wired the same way in all ten overloads.
			App.ButtonPauseScanClick += new MatrixApplication3.EventHandler(OnButtonPauseScanClick);
			App.ButtonAssignScanJobClick += new MatrixApplication3.EventHandler(OnButtonAssignScanJobClick);
			App.ComboBoxAFJob.SelectedIndexChanged += new EventHandler(this.OnAutofocusJobSelectionChanged);
			App.ButtonTestAutofocusClick += new MatrixApplication3.EventHandler(this.OnButtonTestAutofocusClick);
			App.ButtonCreateFocusMapClick += new MatrixApplication3.EventHandler(this.OnButtonCreateFocusMapClick);

			App.ActionEvent += new MatrixApplication3.ActionEventHandler(this.MatrixActionEvent);

			App.ButtonStartScanClick += new MatrixApplication3.EventHandler(OnButtonStartScanClick);
			
			App.NumAFScanRange.ValueChanged += new System.EventHandler(this.OnFocusRangeChanged);
			
			App.ComboBoxTrackingJob.SelectedIndexChanged += new EventHandler(this.OnTrackingJobSelectionChanged);
			App.HideTabPages = true;
			
			App.MediaPath = ServerStateNode_Root.Instance.Acquire.ExportDirectory.Value;
			App.CanDoPump = BaseLicenseHelper.HasValidMSLicense(ProductCodes.CanDoWaterPump);
			App.CanDoPump &= ServerStateNode_Root.Instance.GeneralDevices.WaterPump.CanDo.Value;

			App.CanDoDriftCompensation = BaseLicenseHelper.HasValidMSLicense(ProductCodes.CanDoDriftCompensation);

			App.CanDoTracking = BaseLicenseHelper.HasValidMSLicense(ProductCodes.CanDoTracking);

			App.CanDoCAM = BaseLicenseHelper.HasValidMSLicense(ProductCodes.CanDoCAM);
			// InitialUpdate runs last, after MediaPath and every license flag are set.
			InitialUpdate();
		}

		/// <summary>
		/// The most complete matrix overload: on top of the MatrixApplication3 wiring it binds
		/// AddPointScanField and the two trigger combo boxes, and computes CanDoTrigger.
		/// </summary>
		public PageMatrixApp(MatrixApplication4 App) 
		{ 
			License = new LicenseHelper();
            InitializeComponent();
			InitControl(App);
			// assign methods to delegates
			ShowPage = new ShowPageDelegate(App.ShowPage);
            AdjustRepeatTime = new AdjustRepeatTimeDelegate(App.CheckAdjustedRepeatTimeValue);
			OnScanStateChanged = new ScanStateChangedDelegate(App.OnScanStateChanged);
			// Only this overload binds AddPointScanField, pointing the base delegate at the
			// application's AddScanFieldDataToList.
			AddPointScanField = new AddScanField(App.AddScanFieldDataToList);
			
			Monitor = App.Monitor;
			ScanningTemplate = App.ScanningTemplate;
			// The job list and autofocus combo box are shared by reference, as in the other
			// overloads.
			JobListBox = App.JobListBox;
			ComboBoxAFJob = App.ComboBoxAFJob;
			
			// assign coordinate control
			NumCurrentXPos = App.NumCurrentXPos;
			NumCurrentYPos = App.NumCurrentYPos;
			NumCurrentZPos = App.NumCurrentZPos;

			// assign autofocus controls
			NumAFCountSlices = App.NumAFCountSlices;
			NumAFScanRange = App.NumAFScanRange;

			// assign manual positioning controls
			NumStartPtX = App.NumStartPtX;
			NumStartPtY = App.NumStartPtY;
			NumDistanceFieldX = App.NumDistanceFieldX;
			NumDistanceFieldY = App.NumDistanceFieldY;

			NumDistanceWellX = App.NumDistanceWellX;
			NumDistanceWellY = App.NumDistanceWellY;
			// assign trigger controls
			ComboBoxTriggerOut = App.ComboBoxTriggerOUT;
			ComboBoxTriggerIn = App.ComboBoxTriggerIN;

			// assign drift compensation combo box
			ComboBoxTrackingJob = App.ComboBoxTrackingJob;
			//inherited Properties
			EnableTracking = App.ChkEnableTracking;
			EnableTracking.CheckedChanged += new EventHandler(this.EnableTracking_CheckedChanged);
			
			EnableDriftCompensation = App.EnableDriftCompensation;

			//attach event handlers
			//inherited methods
			App.BtnLearnDistanceFieldsXY.Click += new EventHandler(OnButtonLearnDistanceFieldsXY);
			App.BtnMoveToFieldXY.Click += new EventHandler(OnButtonMoveToFieldXY);

			App.BtnLearnDistanceWellsXY.Click += new EventHandler(OnButtonLearnDistanceWellsXY);
			App.BtnMoveToWellXY.Click += new EventHandler(OnButtonMoveToWellXY);

			// The learn-start-point, live and set-all-Z-zero buttons are wired as in every matrix
			// overload.
			App.ButtonLearnMoveStartPtClick += new MatrixApplication4.EventHandler(OnButtonLearnMoveStartPtClick);
			App.ButtonLiveScanClick += new MatrixApplication4.EventHandler(OnButtonLiveClick);
			App.ButtonSetAllZZeroClick += new MatrixApplication4.EventHandler(OnButtonSetAllZZeroClick);

			App.ButtonStopScanClick += new MatrixApplication4.EventHandler(OnButtonStopScanClick);
			App.ButtonPauseScanClick += new MatrixApplication4.EventHandler(OnButtonPauseScanClick);
			App.ButtonAssignScanJobClick += new MatrixApplication4.EventHandler(OnButtonAssignScanJobClick);
			App.ComboBoxAFJob.SelectedIndexChanged += new EventHandler(this.OnAutofocusJobSelectionChanged);
			App.ButtonTestAutofocusClick += new MatrixApplication4.EventHandler(this.OnButtonTestAutofocusClick);
			App.ButtonCreateFocusMapClick += new MatrixApplication4.EventHandler(this.OnButtonCreateFocusMapClick);

			App.ActionEvent += new MatrixApplication4.ActionEventHandler(this.MatrixActionEvent);

			App.ButtonStartScanClick += new MatrixApplication4.EventHandler(this.OnButtonStartScanClick);

			App.NumAFScanRange.ValueChanged += new System.EventHandler(this.OnFocusRangeChanged);
			
			// Trigger selections are handled only in this overload and in the MosaicApplication4
			// one.
			App.ComboBoxTriggerIN.SelectedIndexChanged += new EventHandler(this.OnTriggerInSelectionChanged);
			App.ComboBoxTriggerOUT.SelectedIndexChanged += new EventHandler(this.OnTriggerOutSelectionChanged);
			
			App.ComboBoxTrackingJob.SelectedIndexChanged += new EventHandler(this.OnTrackingJobSelectionChanged);
						
			App.HideTabPages = true;
			
			App.MediaPath = ServerStateNode_Root.Instance.Acquire.ExportDirectory.Value;

			App.CanDoPump = BaseLicenseHelper.HasValidMSLicense(ProductCodes.CanDoWaterPump);
			App.CanDoPump &= ServerStateNode_Root.Instance.GeneralDevices.WaterPump.CanDo.Value;
			
			App.CanDoDriftCompensation = BaseLicenseHelper.HasValidMSLicense(ProductCodes.CanDoDriftCompensation);

			App.CanDoTracking = BaseLicenseHelper.HasValidMSLicense(ProductCodes.CanDoTracking);

			App.CanDoCAM = BaseLicenseHelper.HasValidMSLicense(ProductCodes.CanDoCAM);
			//-------------------License-----------------
			App.CanDoTrigger = BaseLicenseHelper.HasValidMSLicense(ProductCodes.CanDoTriggers);
			// Trigger support needs the license, a confocal system and at least one trigger input.
			// With the license valid and CanDoConfocal true, CanDoTriggerIn 2 gives 2 > 0, so the
			// flag stays true, while CanDoTriggerIn 0 gives false. When CanDoConfocal is false,
			// the conditional yields false without reading CanDoTriggerIn, so the flag ends false
			// whatever the license says.
			App.CanDoTrigger &= ServerStateNode_Root.Instance.Confocal.CanDoConfocal.Value ? ServerStateNode_Root.Instance.Confocal.HWParameter.CanDoTriggerIn.Value > 0 : false;

			InitialUpdate();
		}

		/// <summary>
		/// Removes every handler currently attached to a control's Click event, including handlers
		/// added by other classes. It has to use the non-public members of Control, because the
		/// public event only allows removing a delegate the caller already holds.
		/// </summary>
		private void RemoveClickEvent(Control control)
		{
			// EventClick is a non-public static key object on Control under which Click handlers
			// are stored. If the field cannot be found, GetField returns null and the next line
			// throws NullReferenceException.
			FieldInfo eventClickField = typeof(Control).GetField("EventClick", BindingFlags.Static | BindingFlags.NonPublic);
			// The field is static, so GetValue ignores the control argument; the key is the same
			// object for every control.
			object clickKey = eventClickField.GetValue(control);
			// Events is the protected EventHandlerList that each Component instance keeps. Looking
			// it up on the runtime type finds it through inheritance because it is protected
			// rather than private.
			PropertyInfo eventsProperty = control.GetType().GetProperty("Events", BindingFlags.NonPublic | BindingFlags.Instance);
			// When no Click handler is attached, handlerList[clickKey] is null, and the
			// RemoveHandler call below leaves the list unchanged.
			EventHandlerList handlerList = (EventHandlerList)eventsProperty.GetValue(control, null);
			// handlerList[clickKey] is the combined delegate for the Click key, so a single RemoveHandler
			// drops all subscribers at once. Handlers that are attached later are not affected.
			handlerList.RemoveHandler(clickKey, handlerList[clickKey]);
		}

		/// <summary>
		/// Mosaic overloads differ from the matrix ones. They mark the page as a mosaic page and
		/// bind no repeat-time or tracking members. They add mosaic start and end points, the
		/// single-image size and scan rotation, plus learn and move buttons for the mosaic points
		/// and a calibration scan. Variant 0 has no well distances.
		/// </summary>
		public PageMatrixApp(MosaicApplication0 App)
		{
			License = new LicenseHelper();
            InitializeComponent();
			InitControl(App);
			
			// In every mosaic overload, IsSP5 is taken straight from the CanDoRotationAngle
			// hardware parameter in the server state.
			App.IsSP5 = ServerStateNode_Root.Instance.Confocal.HWParameter.CanDoRotationAngle.Value;
			// Only the mosaic overloads set IsMosaicApp; the matrix ones never assign it.
			IsMosaicApp = true;
			// assign methods to delegates
			ShowPage = new ShowPageDelegate(App.ShowPage);
			// Mosaic overloads bind only ShowPage and OnScanStateChanged here; AdjustRepeatTime is
			// not bound.
			OnScanStateChanged = new ScanStateChangedDelegate(App.OnScanStateChanged);
			Monitor = App.Monitor;
			
			ScanningTemplate = App.ScanningTemplate;
			JobListBox = App.JobListBox;
			ComboBoxAFJob = App.ComboBoxAFJob;
			// assign coordinate control
			NumCurrentXPos = App.NumCurrentXPos;
			NumCurrentYPos = App.NumCurrentYPos;
			NumCurrentZPos = App.NumCurrentZPos;

			// assign autofocus controls
			NumAFCountSlices = App.NumAFCountSlices;
			NumAFScanRange = App.NumAFScanRange;

			// assign manual positioning controls
			NumStartPtX = App.NumStartPtX;
			NumStartPtY = App.NumStartPtY;

			// The base NumMosaicStartPt and NumMosaicEndPt properties receive the application's
			// NumMosaicImgStart and NumMosaicImgEnd controls, X to X and Y to Y.
			NumMosaicStartPtX = App.NumMosaicImgStartX;
			NumMosaicStartPtY = App.NumMosaicImgStartY;
			NumMosaicEndPtX = App.NumMosaicImgEndX;
			NumMosaicEndPtY = App.NumMosaicImgEndY;

			NumDistanceFieldX = App.NumDistanceFieldX;
			NumDistanceFieldY = App.NumDistanceFieldY;
			// Single image width and height are assigned only in the mosaic overloads.
			NumSingleImgWidth = App.NumSingleImgWidth;
			NumSingleImgHeight = App.NumSingleImgHeight;

			EnableDriftCompensation = App.EnableDriftCompensation;
			// Rotation limits come from the confocal hardware parameters. The double cast unboxes
			// or converts the stored value, and the decimal cast converts it for the
			// NumericUpDown; a NaN, an infinity or a value outside decimal's range throws
			// OverflowException there. Maximum is set before Minimum, and NumericUpDown moves the
			// other bound when a new bound crosses it, so any pair with minimum not above maximum
			// ends up exactly as given. The current Value is clamped into the new range.
			App.NumScanImgRotation.Maximum = (decimal)(double)ServerStateNode_Root.Instance.Confocal.HWParameter.ScanRotationAngleMax.Value;
			App.NumScanImgRotation.Minimum = (decimal)(double)ServerStateNode_Root.Instance.Confocal.HWParameter.ScanRotationAngleMin.Value;
			// The rotation control is handed to the base only after its limits are set.
			NumScanFieldRotation = App.NumScanImgRotation;
			//attach event handlers
			//inherited methods
			App.BtnMoveToFieldXY.Click += new EventHandler(OnButtonMoveToFieldXY);

			// The mosaic application declares the same start-point, live and Z-zero events as the
			// matrix ones, each with its own nested delegate type.
			App.ButtonLearnMoveStartPtClick += new MosaicApplication0.EventHandler(OnButtonLearnMoveStartPtClick);
			App.ButtonLiveScanClick += new MosaicApplication0.EventHandler(OnButtonLiveClick);
			App.ButtonSetAllZZeroClick += new MosaicApplication0.EventHandler(OnButtonSetAllZZeroClick);

			// Learn and move for both mosaic corner points each go to a separate base handler, one
			// per button.
			App.ButtonLearnMosaicImgStartPointClick += new MosaicApplication0.EventHandler(OnButtonLearnMosaicImgStartPointClick);
			App.ButtonLearnMosaicImgEndPointClick += new MosaicApplication0.EventHandler(OnButtonLearnMosaicImgEndPointClick);
			App.ButtonMoveToMosaicImgStartPointClick += new MosaicApplication0.EventHandler(OnButtonMoveToMosaicImgStartPointClick);
			App.ButtonMoveToMosaicImgEndPointClick += new MosaicApplication0.EventHandler(OnButtonMoveToMosaicImgEndPointClick);

			// Calibration start has its own handler, but calibration stop shares
			// OnButtonStopScanClick with the normal stop button below, so both buttons run the
			// same stop logic.
			App.ButtonStartCalibrationScanClick += new MosaicApplication0.EventHandler(OnButtonStartCalibrationScanClick);
			App.ButtonStopCalibrationScanClick += new MosaicApplication0.EventHandler(OnButtonStopScanClick);

			// This is subscribed after the rotation limits are applied, so a Value clamp caused by
			// setting Maximum or Minimum above does not reach OnScanFieldRotationValueChanged.
			App.NumScanImgRotation.ValueChanged += new EventHandler(this.OnScanFieldRotationValueChanged);

			App.ButtonStopScanClick += new MosaicApplication0.EventHandler(OnButtonStopScanClick);

			App.ButtonPauseScanClick += new MosaicApplication0.EventHandler(OnButtonPauseScanClick);

			// Job assignment and the autofocus controls are wired as in the matrix overloads.
			App.ButtonAssignScanJobClick += new MosaicApplication0.EventHandler(OnButtonAssignScanJobClick);
			App.ComboBoxAFJob.SelectedIndexChanged += new EventHandler(this.OnAutofocusJobSelectionChanged);
			App.ButtonTestAutofocusClick += new MosaicApplication0.EventHandler(this.OnButtonTestAutofocusClick);
			App.ButtonCreateFocusMapClick += new MosaicApplication0.EventHandler(this.OnButtonCreateFocusMapClick);

			App.ActionEvent += new MosaicApplication0.ActionEventHandler(this.MatrixActionEvent);

			App.ButtonStartScanClick += new MosaicApplication0.EventHandler(this.OnButtonStartScanClick);
			
			App.NumAFScanRange.ValueChanged += new System.EventHandler(this.OnFocusRangeChanged);

			//set tabpage visibility
			App.HideTabPages = true;
			
			App.MediaPath = ServerStateNode_Root.Instance.Acquire.ExportDirectory.Value;

			App.CanDoPump = BaseLicenseHelper.HasValidMSLicense(ProductCodes.CanDoWaterPump);
			App.CanDoPump &= ServerStateNode_Root.Instance.GeneralDevices.WaterPump.CanDo.Value;

			App.CanDoDriftCompensation = BaseLicenseHelper.HasValidMSLicense(ProductCodes.CanDoDriftCompensation);

			App.CanDoTracking = BaseLicenseHelper.HasValidMSLicense(ProductCodes.CanDoTracking);

			App.CanDoCAM = BaseLicenseHelper.HasValidMSLicense(ProductCodes.CanDoCAM);

			// InitialUpdate runs last here too, once the rotation limits and all flags are in
			// place.
			InitialUpdate();
		}

		/// <summary>
		/// Like the MosaicApplication0 overload, plus well distances and the well learn and move
		/// buttons; it is the only mosaic variant with wells.
		/// </summary>
		public PageMatrixApp(MosaicApplication1 App)
		{
			License = new LicenseHelper();
            InitializeComponent();
			InitControl(App);
			
			App.IsSP5 = ServerStateNode_Root.Instance.Confocal.HWParameter.CanDoRotationAngle.Value;
			// The order of IsSP5 and IsMosaicApp matches the MosaicApplication0 overload.
			IsMosaicApp = true;
			// assign methods to delegates
			ShowPage = new ShowPageDelegate(App.ShowPage);
			OnScanStateChanged = new ScanStateChangedDelegate(App.OnScanStateChanged);
			Monitor = App.Monitor;
			
			ScanningTemplate = App.ScanningTemplate;
			JobListBox = App.JobListBox;
			ComboBoxAFJob = App.ComboBoxAFJob;
			// assign coordinate control
			NumCurrentXPos = App.NumCurrentXPos;
			NumCurrentYPos = App.NumCurrentYPos;
			NumCurrentZPos = App.NumCurrentZPos;

			// assign autofocus controls
			NumAFCountSlices = App.NumAFCountSlices;
			NumAFScanRange = App.NumAFScanRange;

			// assign manual positioning controls
			NumStartPtX = App.NumStartPtX;
			NumStartPtY = App.NumStartPtY;

			NumMosaicStartPtX = App.NumMosaicImgStartX;
			NumMosaicStartPtY = App.NumMosaicImgStartY;
			NumMosaicEndPtX = App.NumMosaicImgEndX;
			NumMosaicEndPtY = App.NumMosaicImgEndY;

			NumDistanceFieldX = App.NumDistanceFieldX;
			NumDistanceFieldY = App.NumDistanceFieldY;
			// This is the only mosaic overload that assigns NumDistanceWellX and NumDistanceWellY.
			NumDistanceWellX = App.NumDistanceWellX;
			NumDistanceWellY = App.NumDistanceWellY;

			EnableDriftCompensation = App.EnableDriftCompensation;

			NumSingleImgWidth = App.NumSingleImgWidth;
			NumSingleImgHeight = App.NumSingleImgHeight;

			App.NumScanImgRotation.Maximum = (decimal)(double)ServerStateNode_Root.Instance.Confocal.HWParameter.ScanRotationAngleMax.Value;
			App.NumScanImgRotation.Minimum = (decimal)(double)ServerStateNode_Root.Instance.Confocal.HWParameter.ScanRotationAngleMin.Value;
			NumScanFieldRotation = App.NumScanImgRotation;
			//attach event handlers
			//inherited methods
			App.BtnMoveToFieldXY.Click += new EventHandler(OnButtonMoveToFieldXY);

			// For wells, both the learn and the move button are wired, while for fields only the
			// move button is.
			App.BtnLearnDistanceWellsXY.Click += new EventHandler(OnButtonLearnDistanceWellsXY);
			App.BtnMoveToWellXY.Click += new EventHandler(OnButtonMoveToWellXY);

			App.ButtonLearnMoveStartPtClick += new MosaicApplication1.EventHandler(OnButtonLearnMoveStartPtClick);
			App.ButtonLiveScanClick += new MosaicApplication1.EventHandler(OnButtonLiveClick);
			App.ButtonSetAllZZeroClick += new MosaicApplication1.EventHandler(OnButtonSetAllZZeroClick);

			App.ButtonLearnMosaicImgStartPointClick += new MosaicApplication1.EventHandler(OnButtonLearnMosaicImgStartPointClick);
			App.ButtonLearnMosaicImgEndPointClick += new MosaicApplication1.EventHandler(OnButtonLearnMosaicImgEndPointClick);
			App.ButtonMoveToMosaicImgStartPointClick += new MosaicApplication1.EventHandler(OnButtonMoveToMosaicImgStartPointClick);
			App.ButtonMoveToMosaicImgEndPointClick += new MosaicApplication1.EventHandler(OnButtonMoveToMosaicImgEndPointClick);

			// As in every mosaic overload, calibration stop reuses the normal stop handler.
			App.ButtonStartCalibrationScanClick += new MosaicApplication1.EventHandler(OnButtonStartCalibrationScanClick);
			App.ButtonStopCalibrationScanClick += new MosaicApplication1.EventHandler(OnButtonStopScanClick);

			App.NumScanImgRotation.ValueChanged += new EventHandler(this.OnScanFieldRotationValueChanged);

			App.ButtonStopScanClick += new MosaicApplication1.EventHandler(OnButtonStopScanClick);

			App.ButtonPauseScanClick += new MosaicApplication1.EventHandler(OnButtonPauseScanClick);

			App.ButtonAssignScanJobClick += new MosaicApplication1.EventHandler(OnButtonAssignScanJobClick);
			App.ComboBoxAFJob.SelectedIndexChanged += new EventHandler(this.OnAutofocusJobSelectionChanged);
			App.ButtonTestAutofocusClick += new MosaicApplication1.EventHandler(this.OnButtonTestAutofocusClick);
			App.ButtonCreateFocusMapClick += new MosaicApplication1.EventHandler(this.OnButtonCreateFocusMapClick);

			App.ActionEvent += new MosaicApplication1.ActionEventHandler(this.MatrixActionEvent);

			App.ButtonStartScanClick += new MosaicApplication1.EventHandler(this.OnButtonStartScanClick);
			
			App.NumAFScanRange.ValueChanged += new System.EventHandler(this.OnFocusRangeChanged);
			App.HideTabPages = true;
			
			App.MediaPath = ServerStateNode_Root.Instance.Acquire.ExportDirectory.Value;

			App.CanDoPump = BaseLicenseHelper.HasValidMSLicense(ProductCodes.CanDoWaterPump);
			App.CanDoPump &= ServerStateNode_Root.Instance.GeneralDevices.WaterPump.CanDo.Value;

			App.CanDoDriftCompensation = BaseLicenseHelper.HasValidMSLicense(ProductCodes.CanDoDriftCompensation);

			App.CanDoTracking = BaseLicenseHelper.HasValidMSLicense(ProductCodes.CanDoTracking);

			App.CanDoCAM = BaseLicenseHelper.HasValidMSLicense(ProductCodes.CanDoCAM);
			InitialUpdate();
		}

		/// <summary>
		/// Same assignments and handlers as the MosaicApplication0 overload, with
		/// EnableDriftCompensation assigned after the rotation control instead of before it.
		/// </summary>
		public PageMatrixApp(MosaicApplication2 App)
		{
			License = new LicenseHelper();
            InitializeComponent();
			InitControl(App);
			
			App.IsSP5 = ServerStateNode_Root.Instance.Confocal.HWParameter.CanDoRotationAngle.Value;
			// IsMosaicApp is set right after IsSP5, as in variants 0 and 1.
			IsMosaicApp = true;
			// assign methods to delegates
			ShowPage = new ShowPageDelegate(App.ShowPage);
			OnScanStateChanged = new ScanStateChangedDelegate(App.OnScanStateChanged);
			Monitor = App.Monitor;
			
			ScanningTemplate = App.ScanningTemplate;
			JobListBox = App.JobListBox;
			ComboBoxAFJob = App.ComboBoxAFJob;
			// assign coordinate control
			NumCurrentXPos = App.NumCurrentXPos;
			NumCurrentYPos = App.NumCurrentYPos;
			NumCurrentZPos = App.NumCurrentZPos;

			// assign autofocus controls
			NumAFCountSlices = App.NumAFCountSlices;
			NumAFScanRange = App.NumAFScanRange;

			// assign manual positioning controls
			NumStartPtX = App.NumStartPtX;
			NumStartPtY = App.NumStartPtY;

			NumMosaicStartPtX = App.NumMosaicImgStartX;
			NumMosaicStartPtY = App.NumMosaicImgStartY;
			NumMosaicEndPtX = App.NumMosaicImgEndX;
			NumMosaicEndPtY = App.NumMosaicImgEndY;

			NumDistanceFieldX = App.NumDistanceFieldX;
			NumDistanceFieldY = App.NumDistanceFieldY;
			
			NumSingleImgWidth = App.NumSingleImgWidth;
			NumSingleImgHeight = App.NumSingleImgHeight;

			// The limit order is the same as in the other mosaic overloads: Maximum first, then
			// Minimum, then the control is handed to the base, and the ValueChanged handler is
			// attached further down.
			App.NumScanImgRotation.Maximum = (decimal)(double)ServerStateNode_Root.Instance.Confocal.HWParameter.ScanRotationAngleMax.Value;
			App.NumScanImgRotation.Minimum = (decimal)(double)ServerStateNode_Root.Instance.Confocal.HWParameter.ScanRotationAngleMin.Value;
			NumScanFieldRotation = App.NumScanImgRotation;
			EnableDriftCompensation = App.EnableDriftCompensation;
			//attach event handlers
			//inherited methods
			App.BtnMoveToFieldXY.Click += new EventHandler(OnButtonMoveToFieldXY);

			App.ButtonLearnMoveStartPtClick += new MosaicApplication2.EventHandler(OnButtonLearnMoveStartPtClick);
			App.ButtonLiveScanClick += new MosaicApplication2.EventHandler(OnButtonLiveClick);
			App.ButtonSetAllZZeroClick += new MosaicApplication2.EventHandler(OnButtonSetAllZZeroClick);

			App.ButtonLearnMosaicImgStartPointClick += new MosaicApplication2.EventHandler(OnButtonLearnMosaicImgStartPointClick);
			App.ButtonLearnMosaicImgEndPointClick += new MosaicApplication2.EventHandler(OnButtonLearnMosaicImgEndPointClick);
			App.ButtonMoveToMosaicImgStartPointClick += new MosaicApplication2.EventHandler(OnButtonMoveToMosaicImgStartPointClick);
			App.ButtonMoveToMosaicImgEndPointClick += new MosaicApplication2.EventHandler(OnButtonMoveToMosaicImgEndPointClick);

			// Calibration start and stop are wired as in the other mosaic overloads.
			App.ButtonStartCalibrationScanClick += new MosaicApplication2.EventHandler(OnButtonStartCalibrationScanClick);
			App.ButtonStopCalibrationScanClick += new MosaicApplication2.EventHandler(OnButtonStopScanClick);

			App.NumScanImgRotation.ValueChanged += new EventHandler(this.OnScanFieldRotationValueChanged);

			App.ButtonStopScanClick += new MosaicApplication2.EventHandler(OnButtonStopScanClick);

			App.ButtonPauseScanClick += new MosaicApplication2.EventHandler(OnButtonPauseScanClick);

			App.ButtonAssignScanJobClick += new MosaicApplication2.EventHandler(OnButtonAssignScanJobClick);
			App.ComboBoxAFJob.SelectedIndexChanged += new EventHandler(this.OnAutofocusJobSelectionChanged);
			App.ButtonTestAutofocusClick += new MosaicApplication2.EventHandler(this.OnButtonTestAutofocusClick);
			App.ButtonCreateFocusMapClick += new MosaicApplication2.EventHandler(this.OnButtonCreateFocusMapClick);

			App.ActionEvent += new MosaicApplication2.ActionEventHandler(this.MatrixActionEvent);

			App.ButtonStartScanClick += new MosaicApplication2.EventHandler(this.OnButtonStartScanClick);
			
			App.NumAFScanRange.ValueChanged += new System.EventHandler(this.OnFocusRangeChanged);
			App.HideTabPages = true;
			
			App.MediaPath = ServerStateNode_Root.Instance.Acquire.ExportDirectory.Value;

			App.CanDoPump = BaseLicenseHelper.HasValidMSLicense(ProductCodes.CanDoWaterPump);
			App.CanDoPump &= ServerStateNode_Root.Instance.GeneralDevices.WaterPump.CanDo.Value;

			App.CanDoDriftCompensation = BaseLicenseHelper.HasValidMSLicense(ProductCodes.CanDoDriftCompensation);

			App.CanDoTracking = BaseLicenseHelper.HasValidMSLicense(ProductCodes.CanDoTracking);

			App.CanDoCAM = BaseLicenseHelper.HasValidMSLicense(ProductCodes.CanDoCAM);
			InitialUpdate();
		}

		/// <summary>
		/// Same assignments and handlers as the MosaicApplication0 overload, in a slightly
		/// different statement order.
		/// </summary>
		public PageMatrixApp(MosaicApplication3 App)
		{
			License = new LicenseHelper();
            InitializeComponent();
			InitControl(App);
			
			IsMosaicApp = true;
			// Here IsSP5 is read after IsMosaicApp has been set, from the same hardware parameter
			// as in the other mosaic overloads.
			App.IsSP5 = ServerStateNode_Root.Instance.Confocal.HWParameter.CanDoRotationAngle.Value;
			// assign methods to delegates
			ShowPage = new ShowPageDelegate(App.ShowPage);
			OnScanStateChanged = new ScanStateChangedDelegate(App.OnScanStateChanged);
			Monitor = App.Monitor;
			
			ScanningTemplate = App.ScanningTemplate;
			JobListBox = App.JobListBox;
			ComboBoxAFJob = App.ComboBoxAFJob;
			// assign coordinate control
			NumCurrentXPos = App.NumCurrentXPos;
			NumCurrentYPos = App.NumCurrentYPos;
			NumCurrentZPos = App.NumCurrentZPos;

			// assign autofocus controls
			NumAFCountSlices = App.NumAFCountSlices;
			NumAFScanRange = App.NumAFScanRange;

			// assign manual positioning controls
			NumStartPtX = App.NumStartPtX;
			NumStartPtY = App.NumStartPtY;

			NumMosaicStartPtX = App.NumMosaicImgStartX;
			NumMosaicStartPtY = App.NumMosaicImgStartY;
			NumMosaicEndPtX = App.NumMosaicImgEndX;
			NumMosaicEndPtY = App.NumMosaicImgEndY;

			NumDistanceFieldX = App.NumDistanceFieldX;
			NumDistanceFieldY = App.NumDistanceFieldY;
			NumSingleImgWidth = App.NumSingleImgWidth;
			NumSingleImgHeight = App.NumSingleImgHeight;
			EnableDriftCompensation = App.EnableDriftCompensation;
			App.NumScanImgRotation.Maximum = (decimal)(double)ServerStateNode_Root.Instance.Confocal.HWParameter.ScanRotationAngleMax.Value;
			App.NumScanImgRotation.Minimum = (decimal)(double)ServerStateNode_Root.Instance.Confocal.HWParameter.ScanRotationAngleMin.Value;
			NumScanFieldRotation = App.NumScanImgRotation; 
			//attach event handlers
			//inherited methods
			App.BtnMoveToFieldXY.Click += new EventHandler(OnButtonMoveToFieldXY);

			App.ButtonLearnMoveStartPtClick += new MosaicApplication3.EventHandler(OnButtonLearnMoveStartPtClick);
			App.ButtonLiveScanClick += new MosaicApplication3.EventHandler(OnButtonLiveClick);
			App.ButtonSetAllZZeroClick += new MosaicApplication3.EventHandler(OnButtonSetAllZZeroClick);

			App.ButtonLearnMosaicImgStartPointClick += new MosaicApplication3.EventHandler(OnButtonLearnMosaicImgStartPointClick);
			App.ButtonLearnMosaicImgEndPointClick += new MosaicApplication3.EventHandler(OnButtonLearnMosaicImgEndPointClick);
			App.ButtonMoveToMosaicImgStartPointClick += new MosaicApplication3.EventHandler(OnButtonMoveToMosaicImgStartPointClick);
			App.ButtonMoveToMosaicImgEndPointClick += new MosaicApplication3.EventHandler(OnButtonMoveToMosaicImgEndPointClick);

			// Calibration stop again shares OnButtonStopScanClick with the stop button.
			App.ButtonStartCalibrationScanClick += new MosaicApplication3.EventHandler(OnButtonStartCalibrationScanClick);
			App.ButtonStopCalibrationScanClick += new MosaicApplication3.EventHandler(OnButtonStopScanClick);

			App.NumScanImgRotation.ValueChanged += new EventHandler(this.OnScanFieldRotationValueChanged);

			App.ButtonStopScanClick += new MosaicApplication3.EventHandler(OnButtonStopScanClick);

			App.ButtonPauseScanClick += new MosaicApplication3.EventHandler(OnButtonPauseScanClick);

			App.ButtonAssignScanJobClick += new MosaicApplication3.EventHandler(OnButtonAssignScanJobClick);
			App.ComboBoxAFJob.SelectedIndexChanged += new EventHandler(this.OnAutofocusJobSelectionChanged);
			App.ButtonTestAutofocusClick += new MosaicApplication3.EventHandler(this.OnButtonTestAutofocusClick);
			App.ButtonCreateFocusMapClick += new MosaicApplication3.EventHandler(this.OnButtonCreateFocusMapClick);

			App.ActionEvent += new MosaicApplication3.ActionEventHandler(this.MatrixActionEvent);

			App.ButtonStartScanClick += new MosaicApplication3.EventHandler(this.OnButtonStartScanClick);
			
			App.NumAFScanRange.ValueChanged += new System.EventHandler(this.OnFocusRangeChanged);
			//set tabpage visibility
			App.HideTabPages = true;
			
			App.MediaPath = ServerStateNode_Root.Instance.Acquire.ExportDirectory.Value;

			App.CanDoPump = BaseLicenseHelper.HasValidMSLicense(ProductCodes.CanDoWaterPump);
			App.CanDoPump &= ServerStateNode_Root.Instance.GeneralDevices.WaterPump.CanDo.Value;

			App.CanDoDriftCompensation = BaseLicenseHelper.HasValidMSLicense(ProductCodes.CanDoDriftCompensation);

			App.CanDoTracking = BaseLicenseHelper.HasValidMSLicense(ProductCodes.CanDoTracking);

			App.CanDoCAM = BaseLicenseHelper.HasValidMSLicense(ProductCodes.CanDoCAM);
			InitialUpdate();
		}


		/// <summary>
		/// Mosaic counterpart of the MatrixApplication4 overload: the MosaicApplication0 wiring
		/// plus AddSectionMosaic, the trigger combo boxes and the CanDoTrigger flag.
		/// </summary>
		public PageMatrixApp(MosaicApplication4 App)
		{
			License = new LicenseHelper();
            InitializeComponent();
			InitControl(App);
			
			// IsSP5 comes from the same rotation capability as in the other mosaic overloads.
			App.IsSP5 = ServerStateNode_Root.Instance.Confocal.HWParameter.CanDoRotationAngle.Value;
			IsMosaicApp = true;
			// assign methods to delegates
			ShowPage = new ShowPageDelegate(App.ShowPage);
			OnScanStateChanged = new ScanStateChangedDelegate(App.OnScanStateChanged);
			// Only this overload binds AddSectionMosaic, to the application's
			// AddMosaicSectionDataToList.
			AddSectionMosaic = new AddMosaicSection(App.AddMosaicSectionDataToList);
			Monitor = App.Monitor;
			
			ScanningTemplate = App.ScanningTemplate;
			JobListBox = App.JobListBox;
			ComboBoxAFJob = App.ComboBoxAFJob;
			
			// assign coordinate control
			NumCurrentXPos = App.NumCurrentXPos;
			NumCurrentYPos = App.NumCurrentYPos;
			NumCurrentZPos = App.NumCurrentZPos;

			// assign autofocus controls
			NumAFCountSlices = App.NumAFCountSlices;
			NumAFScanRange = App.NumAFScanRange;

			// assign manual positioning controls
			NumStartPtX = App.NumStartPtX;
			NumStartPtY = App.NumStartPtY;

			NumMosaicStartPtX = App.NumMosaicImgStartX;
			NumMosaicStartPtY = App.NumMosaicImgStartY;
			NumMosaicEndPtX = App.NumMosaicImgEndX;
			NumMosaicEndPtY = App.NumMosaicImgEndY;

			NumDistanceFieldX = App.NumDistanceFieldX;
			NumDistanceFieldY = App.NumDistanceFieldY;
			NumSingleImgWidth = App.NumSingleImgWidth;
			NumSingleImgHeight = App.NumSingleImgHeight;
			// The trigger combo boxes are assigned here in IN then OUT order, the reverse of the
			// MatrixApplication4 overload. Both are in place before their handlers are attached
			// further down.
			ComboBoxTriggerIn = App.ComboBoxTriggerIN;
			ComboBoxTriggerOut = App.ComboBoxTriggerOUT;
			EnableDriftCompensation = App.EnableDriftCompensation;
			App.NumScanImgRotation.Maximum = (decimal)(double)ServerStateNode_Root.Instance.Confocal.HWParameter.ScanRotationAngleMax.Value;
			App.NumScanImgRotation.Minimum = (decimal)(double)ServerStateNode_Root.Instance.Confocal.HWParameter.ScanRotationAngleMin.Value;
			NumScanFieldRotation = App.NumScanImgRotation;
			
			//attach event handlers
			//inherited methods
			App.BtnMoveToFieldXY.Click += new EventHandler(OnButtonMoveToFieldXY);

			App.ButtonLearnMoveStartPtClick += new MosaicApplication4.EventHandler(OnButtonLearnMoveStartPtClick);
			App.ButtonLiveScanClick += new MosaicApplication4.EventHandler(OnButtonLiveClick);
			App.ButtonSetAllZZeroClick += new MosaicApplication4.EventHandler(OnButtonSetAllZZeroClick);

			App.ButtonLearnMosaicImgStartPointClick += new MosaicApplication4.EventHandler(OnButtonLearnMosaicImgStartPointClick);
			App.ButtonLearnMosaicImgEndPointClick += new MosaicApplication4.EventHandler(OnButtonLearnMosaicImgEndPointClick);
			App.ButtonMoveToMosaicImgStartPointClick += new MosaicApplication4.EventHandler(OnButtonMoveToMosaicImgStartPointClick);
			App.ButtonMoveToMosaicImgEndPointClick += new MosaicApplication4.EventHandler(OnButtonMoveToMosaicImgEndPointClick);
			// The mosaic point and calibration handlers are the same as in variants 0 to 3.
			App.ButtonStartCalibrationScanClick += new MosaicApplication4.EventHandler(OnButtonStartCalibrationScanClick);
			App.ButtonStopCalibrationScanClick += new MosaicApplication4.EventHandler(OnButtonStopScanClick);
			App.NumScanImgRotation.ValueChanged += new EventHandler(this.OnScanFieldRotationValueChanged);
			App.ButtonStopScanClick += new MosaicApplication4.EventHandler(OnButtonStopScanClick);
			App.ButtonPauseScanClick += new MosaicApplication4.EventHandler(OnButtonPauseScanClick);
			App.ButtonAssignScanJobClick += new MosaicApplication4.EventHandler(OnButtonAssignScanJobClick);
			App.ComboBoxAFJob.SelectedIndexChanged += new EventHandler(this.OnAutofocusJobSelectionChanged);
			App.ButtonTestAutofocusClick += new MosaicApplication4.EventHandler(this.OnButtonTestAutofocusClick);
			App.ButtonCreateFocusMapClick += new MosaicApplication4.EventHandler(this.OnButtonCreateFocusMapClick);

			App.ActionEvent += new MosaicApplication4.ActionEventHandler(this.MatrixActionEvent);

			App.ButtonStartScanClick += new MosaicApplication4.EventHandler(this.OnButtonStartScanClick);
			
			App.NumAFScanRange.ValueChanged += new System.EventHandler(this.OnFocusRangeChanged);

			// These trigger selection handlers are attached only here and in the
			// MatrixApplication4 overload.
			App.ComboBoxTriggerIN.SelectedIndexChanged += new EventHandler(this.OnTriggerInSelectionChanged);
			App.ComboBoxTriggerOUT.SelectedIndexChanged += new EventHandler(this.OnTriggerOutSelectionChanged);
			
			//set tabpage visibility
			App.HideTabPages = true;
			
			// As in every overload, MediaPath is read once from the export directory.
			App.MediaPath = ServerStateNode_Root.Instance.Acquire.ExportDirectory.Value;

			App.CanDoPump = BaseLicenseHelper.HasValidMSLicense(ProductCodes.CanDoWaterPump);
			App.CanDoPump &= ServerStateNode_Root.Instance.GeneralDevices.WaterPump.CanDo.Value;

			App.CanDoDriftCompensation = BaseLicenseHelper.HasValidMSLicense(ProductCodes.CanDoDriftCompensation);

			App.CanDoTracking = BaseLicenseHelper.HasValidMSLicense(ProductCodes.CanDoTracking);
			// CAM is gated on the license alone, as everywhere else.
			App.CanDoCAM = BaseLicenseHelper.HasValidMSLicense(ProductCodes.CanDoCAM);
						
			//-------------------License-----------------
			App.CanDoTrigger = BaseLicenseHelper.HasValidMSLicense(ProductCodes.CanDoTriggers);
			// Same trigger rule as in the MatrixApplication4 overload: license, CanDoConfocal and
			// CanDoTriggerIn greater than zero. For example, a valid license, CanDoConfocal true
			// and CanDoTriggerIn 1 give true.
			App.CanDoTrigger &= ServerStateNode_Root.Instance.Confocal.CanDoConfocal.Value ? ServerStateNode_Root.Instance.Confocal.HWParameter.CanDoTriggerIn.Value > 0 : false;

			InitialUpdate();
		}
		
		/// <summary>
		/// Embeds the application control into the page and moves it to child index 0, the top of
		/// the z-order. WinForms docks controls from the highest index down, so the Fill-docked
		/// control at index 0 is laid out last and takes whatever space the other docked children
		/// leave.
		/// </summary>
		private void InitControl(Control pm)
		{
			Controls.Add(pm);
			Controls.SetChildIndex(pm, 0);
			// The hosted control gets a fixed RGB background colour.
			pm.BackColor = Color.FromArgb(212, 211, 204);
			pm.Location = new Point(0,0);
			// Every hosted application gets the same Name, whatever its type.
			pm.Name = "MatrixApplication1";
			pm.Parent = this;
			// This sets the page's own size, not the control's, replacing the 1255 by 889 from
			// InitializeComponent. Because Dock is set to Fill, layout overrides the control's
			// Location and size.
			Size = new Size(1280, 1024);
			pm.TabIndex = 0;
			pm.Dock = DockStyle.Fill;
		}

		/// <summary>
		/// initial update of the matrix page
		/// </summary>
		/// <returns>void</returns>
		private void InitialUpdate()
		{
			// Runs the base update routines once, in this fixed order: stage limits and job list
			// first, then manual adjustment, triggers, scan rotation, focus range and finally
			// system type. Every constructor calls it as its last statement. The routines for
			// features an overload does not wire, such as triggers on the variants other than 4,
			// still run.
			UpdateStageLimits();
			UpdateJobList();

			// Manual Adjustment
			UpdateManualAdjustment();
			
			// Triggers
			UpdateTriggers();
			
			// Mosaic-Matrix-Image
			UpdateScanRotation();

			//--------------------
			// Autofocus
			// update autofocus controls
			UpdateFocusRange();

			//-------------
			UpdateSystemType();
		}

		#region code
		/// <summary>
		/// Raises the Resize event.
		/// </summary>
		/// <param name="e">
		/// An EventArgs that contains the event data.</param>
		/// <returns>
		/// void
		/// </returns>
		protected override void OnResize(System.EventArgs e)
		{
			// Only forwards to the base class, which raises Resize; no layout of its own is done
			// on resize.
			base.OnResize(e);
		}
		#endregion
		
		/// <summary>
		/// Adjusts the sizes and positions of panels and labels inherited from the base page; none
		/// are created here. Layout is suspended on the page and three panels while the values
		/// change, then resumed with false, so no layout pass runs at once. Three panels and
		/// m_PanelMain are 838 pixels high, the bottom panel sits at y 838 with zero height, and
		/// m_PanelMain starts at x 1280 with width 455. InitControl later replaces the page size
		/// set at the end.
		/// </summary>
		private void InitializeComponent() 
		{
			this.panel1.SuspendLayout();
			this.m_PanelLeft.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Size = new System.Drawing.Size(1280, 838);
			this.panel1.Location = new System.Drawing.Point(8, 30);
			// 
			// m_PanelLeft
			// 
			this.m_PanelLeft.Size = new System.Drawing.Size(1280, 838);
			this.m_PanelLeft.TabIndex = 1;
			// 
			// panel2
			// 
			this.panel2.Size = new System.Drawing.Size(1280, 838);
			// 
			// m_PanelBottom
			// 
			this.m_PanelBottom.Location = new System.Drawing.Point(0, 838);
			this.m_PanelBottom.Size = new System.Drawing.Size(1280, 0);
			this.m_PanelMain.Location = new System.Drawing.Point(1280, 0);
			this.m_PanelMain.Size = new System.Drawing.Size(455, 838);
			// 
			// m_Title
			// 
			this.m_Title.Size = new System.Drawing.Size(1255, 20);
			// 
			// m_Description
			// 
			this.m_Description.Size = new System.Drawing.Size(1255, 28);
			// 
			// PageMatrixApp
			// 
			this.Name = "Matrix Screener 3 - Page";
			this.Size = new System.Drawing.Size(1255, 889);
			this.panel1.ResumeLayout(false);
			this.m_PanelLeft.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
