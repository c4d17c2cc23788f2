/*
 * Drives a matrix-screening acquisition page. It keeps the page's controls, a Monitor display and
 * a ScanningTemplate in step with the acquisition server's state tree, and turns user clicks and
 * CAM remote commands into server commands. A change observer on many server nodes funnels into
 * OnUpdateObserver, which sends each changed value to a small Update method, while a 100 ms timer
 * refreshes the running clocks. Actions raised by the template arrive in MatrixActionEvent and fan
 * out to stage moves, job selection, FCS bleach points, mosaic generation and scan start or stop.
 * Scan starts build an XML pattern of wells and fields through XmlFocusMap, SetXmlMatrixWellInfo
 * and SetXMLFieldInfo, and hand it over as a positions definition before the start command. Most
 * members do nothing until a derived page has set both Monitor and ScanningTemplate.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Xml;

using CommonDataStructures;
using CommonDataStructures.Attachments;
using CommonDataStructures.License;
using CommonDataStructures.MessageNotification;
using CommonDataStructures.ROIs;
using FSGUILibrary.Monitor;
using FSGUILibrary.ScanningTemplate;
using FSGUILibrary.ScanningTemplate.Command;
using FSMxGUILibrary.Common.Tools;
using GUISubject;
using GUISubject.SubjectNodes;
using HWServerConnection;
using LASLife;
using LASLife.Forms;
using LASLife.Modules;
using LASLife.NewFCSWizard;
using VelmeTro.GUI;
using VelmeTro.ApplicationWizard;
using TaldeVel;
using MacroInterface;
using MacroInterface.ImageProcessingCommandsXML;
using SoftwarePatterns;
using BRABETIX;
using LASLife.Viewer.Decorator;
using ROI = CommonDataStructures.ROIs.ROI;
using ROISet = CommonDataStructures.ROIs.ROISet;
using MultipleViewerSubjectNode = LASLife.Viewer.ViewerControlMultiple.SubjectNode;

namespace LASAF.MatrixScreener
{
	/// <summary>
	/// Die Basis Page bietet alle Funktionen, welche für die Seitenverwaltung notwendig sind
	/// und die gemeinsam von Wizard und Window genutzt werden.
	/// </summary>
	public class MSBasePage : StepPage
	{
		#region Defines –––––––––––––––––––––––––––––––––––––––––––––––––––––––––––––––––––––

		/// <summary>
		/// Herstellersprachabhängige Zahlenformattierung.
		/// </summary>
		static readonly CultureInfo defaultCultureInfo = new CultureInfo("en-US", false);

		#endregion

		/// <summary>
		/// Wird vom Wizard für die Seitensteuerung verwendet.
		/// </summary>
		public delegate void ShowPageDelegate(int val);

		/// <summary>
		/// Wird vom Wizard für die Seitensteuerung verwendet.
		/// </summary>
		public ShowPageDelegate ShowPage = null;

		/// <summary>
		/// Wird zur Übergabe einer Runde verwendet, die angezeigt werden soll.
		/// </summary>
		protected delegate void AdjustRepeatTimeDelegate(int val);

		/// <summary>
		/// Delegate zur Timerabfrage
		/// </summary>
		protected AdjustRepeatTimeDelegate AdjustRepeatTime = null;

		/// <summary>
		/// Übergabe des Scanstatus
		/// </summary>
		protected delegate void ScanStateChangedDelegate(FSMxGUILibrary.Common.Enumerations.EScanState val);

		/// <summary>
		/// Delegate, wenn sich der Scan ändert
		/// </summary>
		protected ScanStateChangedDelegate OnScanStateChanged = null;

		/// <summary>
		/// Wird vom Pointscanner zum Hinzufügen von Punkten benutzt.
		/// </summary>
		protected delegate void AddMosaicSection(double pxSizeX, double pxSizeY, double curStagePosX, double curStagePosY, double pxs, double pys, double pxe, double pye);

		/// <summary>
		/// Wird vom Pointscanner zum Hinzufügen von Punkten benutzt.
		/// </summary>
		protected AddMosaicSection AddSectionMosaic = null;

		/// <summary>
		/// Wird vom Pointscanner zum Hinzufügen von Punkten benutzt.
		/// </summary>
		protected delegate void AddScanField(double pxSizeX, double pxSizeY, double curStagePosX, double curStagePosY, double px, double py, double pz, double angle);

		/// <summary>
		/// Wird vom Pointscanner zum Hinzufügen von Punkten benutzt.
		/// </summary>
		protected AddScanField AddPointScanField = null;

		/// <summary>
		/// Controls that the derived page creates and assigns. A page that lacks one leaves it
		/// null, so every method that touches one checks it first, and Dispose drops all the
		/// references.
		/// </summary>
		protected ListBox JobListBox;
		protected ComboBox ComboBoxAFJob;
		protected ComboBox ComboBoxTrackingJob;
		protected ComboBox ComboBoxTriggerOut;
		protected ComboBox ComboBoxTriggerIn;
		protected NumericUpDown NumCurrentXPos;
		protected NumericUpDown NumCurrentYPos;
		protected NumericUpDown NumCurrentZPos;
		protected NumericUpDown NumAFCountSlices;
		protected NumericUpDown NumAFScanRange;
		protected NumericUpDown NumStartPtX;
		protected NumericUpDown NumStartPtY;
		protected NumericUpDown NumMosaicStartPtX;
		protected NumericUpDown NumMosaicStartPtY;
		protected NumericUpDown NumMosaicEndPtX;
		protected NumericUpDown NumMosaicEndPtY;
		protected NumericUpDown NumDistanceFieldX;
		protected NumericUpDown NumDistanceFieldY;
		protected NumericUpDown NumDistanceWellX;
		protected NumericUpDown NumDistanceWellY;
		protected CheckBox EnableDriftCompensation;
		protected CheckBox EnableTracking;
		protected NumericUpDown NumSingleImgWidth;
		protected NumericUpDown NumSingleImgHeight;
		protected NumericUpDown NumScanFieldRotation;

		/// <summary>
		/// Backing field for ScanningTemplate. It is a real field so it can be handed by ref to the
		/// CAM mosaic processor.
		/// </summary>
		private ScanningTemplate scanningTemplate;
		/// <summary>
		/// Rebuilt every time ScanningTemplate is assigned, always around the same backing field.
		/// </summary>
		private AsyncMessageSendMosaicTaskToCAMProcessor SendMosaicTaskToCAMProcessor;
		private IObserver observer;
		/// <summary>
		/// Set just before FillListBoxWithJobs reselects an entry. The ScanJobSelected branch of
		/// MatrixActionEvent skips the live-image job switch while it is set, then clears it.
		/// </summary>
		private bool ignoreScanJobChanged;
		/// <summary>
		/// Remembers the level-0 position of the current-element bar in UpdateMonitor, so the bar
		/// can resume at currentElementPos + 1 after a CAM level above 0 has run.
		/// </summary>
		private int currentElementPos;
		/// <summary>
		/// True only while OnFocusRangeChanged temporarily switches the selected block, so
		/// UpdateFocusRange does not copy the range being written back into the control.
		/// </summary>
		private bool ignoreJobSelection;
		/// <summary>
		/// CAM level seen on the previous UpdateMonitor pass. Comparing it with the current level
		/// decides whether the current-element bar is reset, restored or advanced.
		/// </summary>
		private int lastCamLevel;
		/// <summary>
		/// Well and field indices of the blinker field at the previous UpdateMonitor pass. A
		/// difference in any of them counts as a field switch, which advances the progress bar.
		/// </summary>
		private int lastScanedFieldX;
		private int lastScanedFieldY;
		private int lastScanedWellX;
		private int lastScanedWellY;

		/// <summary>
		/// Der z-Antrieb, der für die FocusMap benutzt wird.
		/// </summary>
		private ServerStateNode_ZDrive focusMapZDrive;

		/// <summary>
		/// Gibt an, ob das Mosaic ausgewählt wurde.
		/// </summary>
		protected bool IsMosaicApp { private get; set; }

		/// <summary>
		/// Monitor-Instanz der konkreten Seite.
		/// </summary>
		protected Monitor Monitor { private get; set; }
		/// <summary>
		/// Assigning the template wires the CAM command callback, refreshes the help and export
		/// paths and rebuilds the mosaic processor. The getter is private, so subclasses can only
		/// set it.
		/// </summary>
		protected ScanningTemplate ScanningTemplate
		{
			private get
			{
				return scanningTemplate;
			}
			set
			{
				// The field must be set first, because UpdateHelpState and UpdateAutoExporterPath
				// check Initialised, which reads this property.
				scanningTemplate = value;
				CAM.CamUpdate = CamUpdate;
				UpdateHelpState();
				UpdateAutoExporterPath();
				this.SendMosaicTaskToCAMProcessor = new AsyncMessageSendMosaicTaskToCAMProcessor(new CamMessageNotifier(), ref this.scanningTemplate);
			}
		}

		/// <summary>
		/// Gibt an, ob Monitor und ScanningTemplate vorhanden sind und die Seite noch existiert.
		/// </summary>
		private bool Initialised
		{
			get
			{
				// Gate used by nearly every method. Monitor and ScanningTemplate are only set by a
				// derived page after construction, and server notifications may still arrive after
				// the control is disposed.
				return this.Monitor != null && this.ScanningTemplate != null && !this.IsDisposed;
			}
		}

		/// <summary>
		/// Writes straight through to the template with no Initialised check, so ScanningTemplate
		/// must already be set.
		/// </summary>
		public int SystemId
		{
			set
			{
				this.ScanningTemplate.SystemID = value;
			}
		}

		/// <summary>
		/// Gibt an, ob gerade ein Pattern ins LDM geladen wird.
		/// </summary>
		private static bool IsLoadingLDMPattern { get; set; }

		/// <summary>
		/// A freshly constructed NumberFormatInfo carries invariant settings, so the µm strings on
		/// the Monitor always use '.' as the decimal separator.
		/// </summary>
		private readonly NumberFormatInfo formatter = new NumberFormatInfo();
		/// <summary>
		/// Zum periodischen Abfragen.
		/// </summary>
		private readonly System.Windows.Forms.Timer monitorUpdate = new System.Windows.Forms.Timer();

		/// <summary>
		/// Z-Positionen der FCS-Punkte.
		/// </summary>
		private readonly ArrayList zPositionROIList = new ArrayList();

		/// <summary>
		/// Initialisierungsfunktion
		/// </summary>
		protected MSBasePage()
		{
			// Must run first. It creates the observer that UpdateFocusMapZDriveChanged registers
			// the z-drive with, and it starts the 100 ms timer.
			this.RegisterObserver();

			// Initialisierung besonderer Objektzustände.
			this.UpdateFocusMapZDriveChanged();
			// At construction Monitor is still null, so the updates that check Initialised return
			// at once. UpdateFocusMapZDriveChanged still picks and registers the z-drive before it
			// finds that no template exists yet.
			this.UpdateMonitor();
			this.InitLearnStartValues();
			this.UpdateScanningTemplateCorringValues();
			// Hands method groups, not values, to the mosaic decorator. Each call reads
			// ScanningTemplate.IndividualSystemData at that moment, so the template must be set
			// before the decorator invokes them.
			DecoratorMosaic.IsTrackXRevert = IsTrackXRevert;
			DecoratorMosaic.IsTrackYRevert = IsTrackYRevert;
			DecoratorMosaic.IsTrackXYFlipped = IsTrackXYFlipped;
		}

		/// <summary>
		/// Clearing MatrixRoi to an empty rectangle and bumping every display's InputImageStatus
		/// counter marks the viewers' matrix preview as stale. SubjectManager.Update then publishes
		/// both changes together.
		/// </summary>
		protected void EnableTracking_CheckedChanged(Object sender, EventArgs e)
		{
			//Invalidate the matrix preview in the image viewer
			GUISubjectNode.Instance.MatrixRoi.Value = new Rectangle();
			for (int i = 0; i < MultipleViewerSubjectNode.Instance.DisplayArray.Count; i++)
			{
				MultipleViewerSubjectNode.Instance.DisplayArray[i].InputImageStatus.Value += 1;
			}

			SubjectManager.Update();
		}

		/// <summary>
		/// Wird zur Registrierung des Observers verwendet.
		/// </summary>
		private void RegisterObserver()
		{
			// Drives MonitorUpdateTick ten times a second for the countdown and run-time fields.
			// Dispose stops it.
			this.monitorUpdate.Interval = 100;
			this.monitorUpdate.Tick += new EventHandler(this.MonitorUpdateTick);
			this.monitorUpdate.Start();

			// Every node registered below feeds OnUpdateObserver, and a node that is not
			// registered here never triggers its branch. The one exception is the focus-map
			// z-drive, which UpdateFocusMapZDriveChanged registers and swaps at run time.
			this.observer = SubjectManager.CreateObserver("MSBasePage");
			this.observer.UpdateEvent += this.OnUpdateObserver;
			this.observer.Register(ServerStateNode_Root.Instance.Acquire.MatrixScreener.PauseWaitTime);
			this.observer.Register(ServerStateNode_Root.Instance.Acquire.ScanState);
			this.observer.Register(ServerStateNode_Root.Instance.Acquire.ATL.FrameCount);
			this.observer.Register(ServerStateNode_Root.Instance.Acquire.MatrixScreener.RunningFieldPosX);
			this.observer.Register(ServerStateNode_Root.Instance.Acquire.MatrixScreener.RunningFieldPosY);
			this.observer.Register(ServerStateNode_Root.Instance.Acquire.MatrixScreener.RunningMatrixPosX);
			this.observer.Register(ServerStateNode_Root.Instance.Acquire.MatrixScreener.RunningMatrixPosY);
			this.observer.Register(ServerStateNode_Root.Instance.Acquire.MatrixScreener.RunningCAMJob);
			this.observer.Register(ServerStateNode_Root.Instance.Acquire.MatrixScreener.LoadMapIDList.UpdateFlag);
			this.observer.Register(ServerStateNode_Root.Instance.Acquire.MatrixScreener.PositionList.UpdateFlag);
			this.observer.Register(ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.Name);
			this.observer.Register(ServerStateNode_Root.Instance.Stage.PosDevX);
			this.observer.Register(ServerStateNode_Root.Instance.Stage.PosDevY);
			this.observer.Register(ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CountEntry);
			this.observer.Register(ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSequenceEntryChanged);
			this.observer.Register(ServerStateNode_Root.Instance.Acquire.MatrixScreener.CollectionPatternID);
			this.observer.Register(ServerStateNode_Root.Instance.Acquire.ATL.CurrentRunningBlockID);
			this.observer.Register(ServerStateNode_Root.Instance.Acquire.ATL.PauseState);
			this.observer.Register(ServerStateNode_Root.Instance.Confocal.HWParameter.ScanRotationAngle);
			this.observer.Register(ServerStateNode_Root.Instance.Acquire.ScanUpdate.LastAutoExportedImagePath);
			this.observer.Register(ServerStateNode_Root.Instance.Acquire.ScanUpdate.LastAutoExportedMetafilePath);
			this.observer.Register(ServerStateNode_Root.Instance.Acquire.MatrixScreener.RunningCAMLevel);
			this.observer.Register(GUISubjectNode.Instance.HelpLanguageID);
			this.observer.Register(ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.FocusRange);
			this.observer.Register(ServerStateNode_Root.Instance.Acquire.MatrixScreener.FokusMapZUseMode);
			this.observer.Register(ServerStateNode_Root.Instance.Acquire.MatrixScreener.IsAFJobHighSpeedAF);
			this.observer.Register(ServerStateNode_Root.Instance.Acquire.MatrixScreener.MaxAFFocusRange);
			this.observer.Register(ServerStateNode_Root.Instance.Acquire.MatrixScreener.ExperimentExecutionPausingReason);
			this.observer.Register(ServerStateNode_Root.Instance.Acquire.MatrixScreener.IsFCSBleachingRunning);
			this.observer.Register(ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.CountsPerMolecule);
			this.observer.Register(ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.CountsPerSecond);
			this.observer.Register(ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.CountsPerMolecule2Chan);
			this.observer.Register(ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.CountsPerSecond2Chan);

			this.observer.Register(ServerStateNode_Root.Instance.Microscope.CurrentMotCorrPos);
		}

		/// <summary>
		/// Wird vom Observer verwendet.
		/// </summary>
		/// <param name="sender">unbenutzbar</param>
		/// <param name="e">unbenutzbar</param>
		private void OnUpdateObserver(object sender, EventArgs e)
		{
			// verhindern, dass Zugriffe auf nicht vorhandene Objekte mit Exceptions enden.
			if (IsDisposed)
			{
				// Notifications can arrive after disposal. Returning here keeps the handler away
				// from released controls and the template.
				return;
			}

			// Each branch below tests one or a few nodes and calls a focused update. Several
			// branches can fire in one notification, and they run in this order.
			if (this.observer.HasEntryChanged(ServerStateNode_Root.Instance.Microscope.CurrentMotCorrPos))
			{
				this.UpdateScanningTemplateCorringValues();
			}

			if (this.observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.MatrixScreener.PauseWaitTime))
			{
				this.UpdateLoopTime();
			}

			if (this.observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.MatrixScreener.ExperimentExecutionPausingReason))
			{
				ShowCAMPauseInfo();
			}

			if (this.observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.MatrixScreener.IsFCSBleachingRunning))
			{
				// FCS bleaching progress is shown only when ATLMode holds 100. The same value
				// gates SendFCSValuesToCAMClient.
				if (ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Value == 100)
				{
					ShowFCSBleachingInfo();
				}
			}

			// The scan state is handled in two places. This branch refreshes the focus range and
			// the Monitor; a later branch calls UpdateScanState. As a result the Monitor is
			// redrawn before the decorator callbacks and the OnScanStateChanged delegate are
			// updated.
			if (this.observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ScanState))
			{
				this.UpdateFocusRange();
				this.UpdateMonitor();
				// When the scan state value drops to 0, the AF job selection is re-synchronised
				// with the server's selected block.
				if (ServerStateNode_Root.Instance.Acquire.ScanState.Value == 0)
				{
					this.SyncMatrixLdmafJobSelection();
				}
			}

			if (this.observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ATL.FrameCount))
			{
				this.UpdateFrameCount();
			}

			// A change of the running matrix or field index, or of the running CAM job, moves the
			// blinker to the field currently being scanned.
			if (this.observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.MatrixScreener.RunningFieldPosX)
				|| this.observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.MatrixScreener.RunningFieldPosY)
				|| this.observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.MatrixScreener.RunningMatrixPosX)
				|| this.observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.MatrixScreener.RunningMatrixPosY)
				|| this.observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.MatrixScreener.RunningCAMJob))
			{
				this.UpdateBlinkerField();
			}

			if (this.observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.MatrixScreener.RunningCAMLevel))
			{
				UpdateRunningCamLevel();
			}

			if (this.observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.MatrixScreener.LoadMapIDList.UpdateFlag))
			{
				this.UpdateBlockIDs();
			}

			if (this.observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.MatrixScreener.PositionList.UpdateFlag))
			{
				this.UpdatePositionList();
			}

			if (this.observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.Name))
			{
				this.RenameBlockId();
			}

			if (this.observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CountEntry)
				|| this.observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSequenceEntryChanged))
			{
				//it may be that a previously running job was deleted
				this.UpdateJobList();
			}

			// A new collection pattern invalidates the job lists. The AF job is re-synchronised
			// only when one is assigned, that is when its ID is above 0.
			if (this.observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.MatrixScreener.CollectionPatternID))
			{
				this.UpdateJobList();
				if (this.ScanningTemplate.AutofocusJobID > 0)
				{
					this.SyncMatrixLdmafJobSelection();
				}
			}

			if (this.observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.MatrixScreener.FokusMapZUseMode))
			{
				UpdateFocusMapZDriveChanged();
			}

			// The z-drive test short-circuits, so HasEntryChanged is never asked about a missing
			// drive.
			if (this.observer.HasEntryChanged(ServerStateNode_Root.Instance.Stage.PosDevX)
				|| this.observer.HasEntryChanged(ServerStateNode_Root.Instance.Stage.PosDevY)
				|| (this.focusMapZDrive != null && this.observer.HasEntryChanged(this.focusMapZDrive.CurrentPosition)))
			{
				this.UpdateManualAdjustment();
			}

			if (this.focusMapZDrive != null && this.observer.HasEntryChanged(this.focusMapZDrive.CurrentHardwarePosition))
			{
				// The drive position is in metres and is shown in micrometres rounded to two
				// places. For example, 0.0000123456 becomes 12.3456, rounds to 12.35 and shows as
				// "12.35 µm".
				this.Monitor.ValueCurrentZPosition = Math.Round((double)this.focusMapZDrive.CurrentHardwarePosition.Value * 1000000, 2).ToString("0.00 µm", this.formatter);
			}

			if (this.observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ScanState))
			{
				this.UpdateScanState();
			}

			if (this.observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ATL.PauseState))
			{
				this.UpdatePauseState();
			}

			if (this.observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.HWParameter.ScanRotationAngle))
			{
				this.UpdateScanRotation();
			}

			if (this.observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ScanUpdate.LastAutoExportedImagePath)
				|| this.observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ScanUpdate.LastAutoExportedMetafilePath))
			{
				this.UpdateAutoExporterPath();
			}

			if (this.observer.HasEntryChanged(GUISubjectNode.Instance.HelpLanguageID))
			{
				this.UpdateHelpState();
			}

			if (this.observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.FocusRange))
			{
				this.UpdateFocusRange();
			}

			if (this.observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.MatrixScreener.MaxAFFocusRange)
				|| this.observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.MatrixScreener.IsAFJobHighSpeedAF))
			{
				this.UpdateAdditionalFocusInfo();
			}

			// A change in any of the four count rates resends all four to the CAM clients
			// together.
			if (this.observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.CountsPerMolecule)
				  || this.observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.CountsPerSecond)
				  || this.observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.CountsPerMolecule2Chan)
				  || this.observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.CountsPerSecond2Chan))
			{
				this.SendFCSValuesToCAMClient();
			}
		}

		/// <summary>
		/// Wird zur Freigabe der Ressourcen verwendet.
		/// </summary>
		/// <param name="disposing">Gibt an, ob Ressourcen freigegeben werden.</param>
		protected override void Dispose(bool disposing)
		{
			// The observer is released first so no further notifications reach the handlers while
			// the template and Monitor are disposed.
			if (disposing)
			{
				if (this.observer != null)
				{
					this.observer.Dispose();
					this.observer = null;
				}
				if (this.ScanningTemplate != null)
				{
					this.ScanningTemplate.Dispose();
					// Assigning null goes through the ScanningTemplate setter, so its side effects
					// run once more. The help and export updates return early there because
					// Initialised is now false.
					this.ScanningTemplate = null;
				}
				if (this.Monitor != null)
				{
					this.Monitor.Dispose();
					this.Monitor = null;
				}
				if (this.monitorUpdate != null)
				{
					// The timer is stopped before it is disposed, so MonitorUpdateTick is no
					// longer scheduled.
					this.monitorUpdate.Stop();
					this.monitorUpdate.Dispose();
				}
				// Clearing the delegates drops the references to whatever wizard or window hooked
				// them.
				this.ShowPage = null;
				this.AdjustRepeatTime = null;
				this.OnScanStateChanged = null;

				this.JobListBox = null;
				this.ComboBoxAFJob = null;
				this.ComboBoxTrackingJob = null;
				this.ComboBoxTriggerOut = null;
				this.ComboBoxTriggerIn = null;
				this.NumCurrentXPos = null;
				this.NumCurrentYPos = null;
				this.NumCurrentZPos = null;
				this.NumAFCountSlices = null;
				this.NumAFScanRange = null;
				this.NumStartPtX = null;
				this.NumStartPtY = null;
				this.NumMosaicStartPtX = null;
				this.NumMosaicStartPtY = null;
				this.NumMosaicEndPtX = null;
				this.NumMosaicEndPtY = null;
				this.NumDistanceFieldX = null;
				this.NumDistanceFieldY = null;
				this.NumDistanceWellX = null;
				this.NumDistanceWellY = null;
				this.EnableDriftCompensation = null;
				this.EnableTracking = null;
				this.NumSingleImgWidth = null;
				this.NumSingleImgHeight = null;
				this.NumScanFieldRotation = null;

			}
			// base.Dispose runs on both paths, after the managed cleanup.
			base.Dispose(disposing);
		}
		private bool IsTrackXRevert()
		{
			return (this.ScanningTemplate.IndividualSystemData.TrackXRevert);
		}
		private bool IsTrackYRevert()
		{
			return (this.ScanningTemplate.IndividualSystemData.TrackYRevert);
		}
		private bool IsTrackXYFlipped()
		{
			return (this.ScanningTemplate.IndividualSystemData.TrackXYFlipped);
		}
		/// <summary>
		/// Setzt neuen Scanzustand.
		/// </summary>
		private void UpdateScanState()
		{
			if (!this.Initialised)
			{
				return;
			}

			EScanState eScanState = (EScanState)ServerStateNode_Root.Instance.Acquire.ScanState.Value;
			// The rubber-band and scan-field callbacks are installed only on entering the series
			// state while none are installed. Every other state clears them, and so does a
			// repeated series notification when the callbacks are already set.
			if (EScanState.eScanSeries == eScanState && null == DecoratorMosaic.MosaicRubberbandUpdate)
			{
				DecoratorMosaic.MosaicRubberbandUpdate = MosaicViewerSelectionUpdate;
				DecoratorMosaic.MatrixScanFieldUpdate = MatrixScanFieldUpdate;
			}
			else
			{
				DecoratorMosaic.MosaicRubberbandUpdate = null;
				DecoratorMosaic.MatrixScanFieldUpdate = null;
			}

			// Maps the server scan state to the Monitor status text.
			switch (eScanState)
			{
				case EScanState.eScanSeries:
					this.Monitor.ValueScanStatus = "Continuous";
					break;
				case EScanState.eScanIdle:
					this.Monitor.ValueScanStatus = "Idle";
					// Only the idle state tells the CAM side that the scan has finished.
					this.ScanningTemplate.SendCAMScanFinished();
					break;
				case EScanState.eScanContinuous:
					this.Monitor.ValueScanStatus = "Series";
					break;
				case EScanState.eScanSingle:
					this.Monitor.ValueScanStatus = "Single";
					break;
			}


			//
			// Meldung an andere Objekte senden.
			//
			if (this.OnScanStateChanged != null)
			{
				// The raw state value is cast to the library's own EScanState enumeration for the
				// subscribers.
				this.OnScanStateChanged((FSMxGUILibrary.Common.Enumerations.EScanState)ServerStateNode_Root.Instance.Acquire.ScanState.Value);
			}
		}

		/// <summary>
		/// Writes the control's angle to the scan hardware. The observer is refreshed only when
		/// SetScanFieldRotation actually changed the angle.
		/// </summary>
		protected void OnScanFieldRotationValueChanged(object sender, EventArgs e)
		{
			if (!this.Initialised || NumScanFieldRotation == null)
			{
				return;
			}

			bool update = SetScanFieldRotation(Convert.ToDouble(this.NumScanFieldRotation.Value));

			if (update)
			{
				this.observer.Update();
			}
		}

		/// <summary>
		/// Mirrors the hardware scan rotation into the control. If that control's ValueChanged is
		/// wired to OnScanFieldRotationValueChanged, the echo writes nothing, because the rounded
		/// angles are then equal.
		/// </summary>
		protected void UpdateScanRotation()
		{
			if (!this.Initialised || NumScanFieldRotation == null)
			{
				return;
			}

			double rotation = ServerStateNode_Root.Instance.Confocal.HWParameter.ScanRotationAngle.Value;
			this.NumScanFieldRotation.Value = (decimal)rotation;
		}

		private void UpdatePauseState()
		{
			if (!this.Initialised)
			{
				return;
			}
		}

		/// <summary>
		/// Receives CAM command strings through CAM.CamUpdate and hands them to the template.
		/// Commands that arrive before the page is initialised are dropped.
		/// </summary>
		private void CamUpdate(string cmd)
		{
			if (this.Initialised)
			{
				this.ScanningTemplate.CAMCommandReceived = cmd;
			}
		}


		/// <summary>
		/// Makes the collection pattern the current sequence. It then strips from the matrix every
		/// job assignment whose block no longer exists, or whose block is an autofocus-on-start
		/// block that is not a sequence.
		/// </summary>
		public void ValidateAssignedJobs()
		{
			if (!this.Initialised)
			{
				return;
			}

			try
			{
				ServerStateNode_ATL_BlockInfo oldSelectedBlock = LDMHelper.GetCurrentSequence();
				// The activation goes through DoSync together with CurrentSequenceBlockID and the
				// pattern ID that node is expected to reach.
				if (oldSelectedBlock.BlockID.Value != ServerStateNode_Root.Instance.Acquire.MatrixScreener.CollectionPatternID.Value)
				{
					Command_ATL_Block_Activate activateCmd = new Command_ATL_Block_Activate();
					activateCmd.ID = ServerStateNode_Root.Instance.Acquire.MatrixScreener.CollectionPatternID.Value;
					LMSCommand.DoSync(activateCmd, ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSequenceBlockID, ServerStateNode_Root.Instance.Acquire.MatrixScreener.CollectionPatternID.Value);
				}

				List<string> jobsList = this.ScanningTemplate.GetAssignedJobs();
				// Placeholder names are removed so they are never looked up as blocks.
				jobsList.Remove("Dummy Job");
				jobsList.Remove("No Job Assigned");

				foreach (string jobName in jobsList)
				{
					ServerStateNode_ATL_SequenceBlockInfo block = LDMHelper.GetBlockByName(jobName);
					if (block == null || (block.IsAutoFocusOnStart.Value && !LDMHelper.BlockIsSequence(block)))
					{
						// The selection is cleared, the job's fields are selected, their jobs are
						// deleted, and the selection is cleared again. The removal therefore
						// touches only that job's fields and leaves nothing selected afterwards.
						this.ScanningTemplate.AllScanFieldSelections(false);
						this.ScanningTemplate.SelectFieldsOfJob(jobName);
						this.ScanningTemplate.DeleteAllJobsFromSelectedFields();
						this.ScanningTemplate.AllScanFieldSelections(false);
					}
				}
			}
			catch (Exception e)
			{
				// A failure is only traced, so a partial cleanup may remain.
				DebugTracer tracer = new DebugTracer();
				tracer.Write(e);
				tracer.Trace();
			}
		}

		/// <summary>
		/// True from wizard step 4 on. Only then may a live-image job choice, a focus-range edit or
		/// the job sync change which block is selected on the server.
		/// </summary>
		bool canDoChangeJobForLiveScanning;

		public void SetCurrentStep(int nStep)
		{
			canDoChangeJobForLiveScanning = nStep >= 4;
		}

		private void UpdateHelpState()
		{
			if (!this.Initialised)
			{
				return;
			}

			// The help language follows the GUI node, and the template gets the help path resolved
			// for that language.
			VelmeTro.GUI.HelpState.LanguageID = GUISubjectNode.Instance.HelpLanguageID.Value;
			this.ScanningTemplate.HelpFile = LMSHelp.GetHelpPath();
		}

		private void UpdateAutoExporterPath()
		{
			if (this.Initialised)
			{
				// Only the image path is passed on, although the observer also calls this method
				// when the metafile path changes.
				this.ScanningTemplate.CAMPathToLastImageBatchSaved =
					ServerStateNode_Root.Instance.Acquire.ScanUpdate.LastAutoExportedImagePath.Value;
			}
		}

		protected void UpdateSystemType()
		{
			if (this.Initialised)
			{
				this.ScanningTemplate.SystemType = (ESYSTEMTYPE)ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentSystemType.Value;
			}
		}
		/// <summary>
		/// Sends the current FCS count rates to the CAM clients, but only when ATLMode holds 100.
		/// </summary>
		private void SendFCSValuesToCAMClient()
		{
			if (ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Value != 100)
			{
				return;
			}

			int nCounts_per_s = ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.CountsPerSecond.Value;
			int nCounts_per_s_2Chan = ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.CountsPerSecond2Chan.Value;
			double dCounts_per_Molecule = ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.CountsPerMolecule.Value;
			double dCounts_per_Molecule_2Chan = ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.CountsPerMolecule2Chan.Value;

			ScanningTemplate.SendCAMCurrentFCSCountRate(nCounts_per_s, nCounts_per_s_2Chan, dCounts_per_Molecule, dCounts_per_Molecule_2Chan);
		}

		private void UpdateAdditionalFocusInfo()
		{
			double maxFocusRange = ServerStateNode_Root.Instance.Acquire.MatrixScreener.MaxAFFocusRange.Value;
			bool IsAFJobHighSpeedAF = ServerStateNode_Root.Instance.Acquire.MatrixScreener.IsAFJobHighSpeedAF.Value;
			ScanningTemplate.AutoFocusIsHighSpeed(IsAFJobHighSpeedAF);
			// The lower drive limit is fixed at 1E-7, while the upper limit follows
			// MaxAFFocusRange.
			ScanningTemplate.AutoFocusDriveLimits(1E-7, maxFocusRange);
		}

		protected void UpdateFocusRange()
		{
			try
			{
				// Skipped while OnFocusRangeChanged is switching blocks, and when the AF controls
				// are absent.
				if (!this.ignoreJobSelection
					&& this.Initialised
					&& this.ComboBoxAFJob != null
					&& this.NumAFScanRange != null)
				{
					ServerStateNode_ATL_SequenceBlockInfo selectedBlock = LDMHelper.GetSelectedBlock();
					ComboItem item = this.ComboBoxAFJob.SelectedItem as ComboItem;

					// The focus range belongs to the currently selected block. It is copied into
					// the control only when that block is the AF job shown in the combo and is an
					// autofocus block.
					if (item != null
						&& selectedBlock != null
						&& item.Name == selectedBlock.Name.Value
						&& LDMHelper.BlockIsAutoFocus(selectedBlock))
					{
						this.NumAFScanRange.Value = ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.FocusRange.Value;
					}
				}
			}
			catch (Exception e)
			{
				DebugTracer tracer = new DebugTracer();
				tracer.Write(e);
				tracer.Trace();
			}
		}

		/// <summary>
		/// Converts a rubber-band rectangle drawn in the live image into pixel offsets from the
		/// image centre. These offsets go to AddSectionMosaic together with the pixel size and the
		/// stage position.
		/// </summary>
		private void MosaicViewerSelectionUpdate(Rectangle rc)
		{
			
			if (!this.Initialised || this.AddSectionMosaic == null)
			{
				return;
			}

			ServerStateNode_AcquireImageSizeInfo imageSizeInfo = ServerStateNode_Root.Instance.Acquire.ImageSizeInfo;
			double imageSizeS = imageSizeInfo.ImageSizeX.Value;
			double imageSizeP = imageSizeInfo.ImageSizeY.Value;
			uint pxCount = ServerStateNode_Root.Instance.Confocal.ScanningParameter.FormatX.Value;
			uint pyCount = ServerStateNode_Root.Instance.Confocal.ScanningParameter.FormatY.Value;
			
			// The centre uses integer division, so a 512 × 512 format gives (256, 256).
			Point centerScreenS = new Point((int)pxCount / 2, (int)pyCount / 2);

			// Pixel pitch is the field size divided by (count − 1). For example, a width of 0.0001
			// over 512 pixels gives 0.0001 / 511.
			double pxSizeX = imageSizeS / (pxCount - 1);
			double pxSizeY = imageSizeP / (pyCount - 1);

			// With the centre at 256, a rectangle running from 100 to 400 in x is passed as the
			// offsets −156 and 144.
			this.AddSectionMosaic(pxSizeX, pxSizeY, ServerStateNode_Root.Instance.Stage.PosDevX.Value, ServerStateNode_Root.Instance.Stage.PosDevY.Value, rc.Left - centerScreenS.X, rc.Top - centerScreenS.Y, rc.Right - centerScreenS.X, rc.Bottom - centerScreenS.Y);
		}

		/// <summary>
		/// Handles a click on the live image. The template records the current stage X/Y, z and
		/// rotation. AddPointScanField, if set, gets the clicked pixel with the pixel pitch and
		/// rotation, and a z of 0.
		/// </summary>
		private void MatrixScanFieldUpdate(Point pt)
		{
			if (!this.Initialised)
			{
				return;
			}

			ServerStateNode_AcquireImageSizeInfo imageSizeInfo = ServerStateNode_Root.Instance.Acquire.ImageSizeInfo;
			double imageSizeS = imageSizeInfo.ImageSizeX.Value;
			double imageSizeP = imageSizeInfo.ImageSizeY.Value;
			uint pxCount = ServerStateNode_Root.Instance.Confocal.ScanningParameter.FormatX.Value;
			uint pyCount = ServerStateNode_Root.Instance.Confocal.ScanningParameter.FormatY.Value;
			double pxSizeX = imageSizeS / (pxCount - 1);
			double pxSizeY = imageSizeP / (pyCount - 1);

			this.ScanningTemplate.OnLiveImageMouseClick(ServerStateNode_Root.Instance.Stage.PosDevX.Value, ServerStateNode_Root.Instance.Stage.PosDevY.Value, 
				ServerStateNode_Root.Instance.Acquire.ZPosition.Value, 
				ServerStateNode_Root.Instance.Confocal.HWParameter.ScanRotationAngle.Value, false, false);

			if (this.AddPointScanField != null)
			{
				this.AddPointScanField(pxSizeX, pxSizeY, 
					ServerStateNode_Root.Instance.Stage.PosDevX.Value, ServerStateNode_Root.Instance.Stage.PosDevY.Value, 
					pt.X, pt.Y, 0, 
					ServerStateNode_Root.Instance.Confocal.HWParameter.ScanRotationAngle.Value);
			}
		}


		/// <summary>
		/// Aktualisiert den Block-Namen für die Anzeige
		/// </summary>
		private void RenameBlockId()
		{
			if (!this.Initialised)
			{
				return;
			}

			// Pushes the current block's name to the template under its block ID, so job names
			// shown in the matrix follow renames on the server.
			string blockname = ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.Name.Value;
			uint blockID = ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.BlockID.Value;

			ScanningTemplate.RenameBlockID(blockID, blockname);
		}

		/// <summary>
		/// Aktualisiert die laufenden CAM Daten
		/// </summary>
		private static void UpdateRunningCamLevel()
		{
			//Nothing implemented
		}

		/// <summary>
		/// Aktualisierung überschriebener BlockIDs im LDM.
		/// </summary>
		private void UpdateBlockIDs()
		{
			// An empty map list still clears IsLoadingLDMPattern, which OnLoadTemplate set before
			// loading.
			int count = ServerStateNode_Root.Instance.Acquire.MatrixScreener.LoadMapIDList.Count;
			if (count <= 0)
			{
				IsLoadingLDMPattern = false;
				return;
			}

			// Three parallel arrays, one entry per loaded block: the old ID, the new ID and the
			// new name sit at the same index.
			uint[] oldBlockIDs = new uint[count];
			uint[] newBlockIDs = new uint[count];
			string[] newBlockNames = new string[count];

			for (int i = 0; i < count; i++)
			{
				// An entry of another type leaves its slot at 0 and null.
				ServerStateNode_MatrixScreener_LoadPatternIDMapInfo pattern = ServerStateNode_Root.Instance.Acquire.MatrixScreener.LoadMapIDList[i] as ServerStateNode_MatrixScreener_LoadPatternIDMapInfo;
				if (pattern != null)
				{
					oldBlockIDs[i] = pattern.OldBlockID.Value;
					newBlockIDs[i] = pattern.NewBlockID.Value;
					newBlockNames[i] = pattern.NewBlockName.Value;
				}
			}

			// The flag is cleared even when the page is not initialised, so focus-range and AF job
			// edits are unblocked either way.
			IsLoadingLDMPattern = false;
			if (this.Initialised)
			{
				this.ScanningTemplate.ReplaceBlockIDs(ref oldBlockIDs, ref newBlockIDs, ref newBlockNames);
			}
		}

		private void UpdatePositionList()
		{
			// The server sends parallel arrays with matching indices. The z positions set the
			// count, so the four coordinate arrays must be at least that long.
			Array zPositions = ServerStateNode_Root.Instance.Acquire.MatrixScreener.PositionList.ZPositionsList.Value;
			if (zPositions.Length == 0
				|| !this.Initialised)
			{
				return;
			}

			// The template adopts the z use mode the focus map was created with, before any z
			// values are written.
			EZUseMode zUseMode = (EZUseMode)ServerStateNode_Root.Instance.Acquire.MatrixScreener.PositionList.LastUsedFocusMapCreationZUseMode.Value;
			this.ScanningTemplate.ZUseMode = (int)zUseMode;
			Array matrixPosXes = ServerStateNode_Root.Instance.Acquire.MatrixScreener.PositionList.MatrixPosXList.Value;
			Array matrixPosYes = ServerStateNode_Root.Instance.Acquire.MatrixScreener.PositionList.MatrixPosYList.Value;
			Array fieldPosXes = ServerStateNode_Root.Instance.Acquire.MatrixScreener.PositionList.FieldPosXList.Value;
			Array fieldPosYes = ServerStateNode_Root.Instance.Acquire.MatrixScreener.PositionList.FieldPosYList.Value;

			for (int nPos = 0; nPos < zPositions.Length; nPos++)
			{
				// Each element is a boxed int. It is unboxed to int first, then converted to uint
				// for indexing.
				uint xm = (uint)(int)matrixPosXes.GetValue(nPos);
				uint ym = (uint)(int)matrixPosYes.GetValue(nPos);
				uint xf = (uint)(int)fieldPosXes.GetValue(nPos);
				uint yf = (uint)(int)fieldPosYes.GetValue(nPos);
				bool exists = this.ScanningTemplate.ScanFieldExists(0, (int)xm, (int)ym, (int)xf, (int)yf);

				if (exists)
				{
					// Only slide 0 is updated, and only where the field exists. Positions for
					// missing fields are ignored.
					this.ScanningTemplate.Matrix.Data[0][xm][ym][xf][yf].FieldZCoordinate = (double)zPositions.GetValue(nPos);
				}
			}
		}

		/// <summary>
		/// Fügt entsprechende Jobs einem ListBox-Controll hinzu.
		/// </summary>
		/// <param name="listBox">Controll, der die Jobliste erhält.</param>
		private void FillListBoxWithJobs(ListBox listBox)
		{
			if (listBox == null)
			{
				return;
			}
			// Remembered before clearing, so the same job can be reselected after the list is
			// rebuilt.
			ComboItem oldSelectedItem = (ComboItem)listBox.SelectedItem;
			
			// Jetzt löschen wir und holen uns die aktualle Liste.
			listBox.Items.Clear();
			foreach (ServerStateNode_ATL_SequenceBlockInfo block in ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList)
			{
				ComboItem item = new ComboItem(block.Name.Value, block.BlockID.Value);
				
				// The scan-job list takes blocks that are not autofocus-on-start, plus all
				// sequences.
				if (!block.IsAutoFocusOnStart.Value || LDMHelper.BlockIsSequence(block))
				{
					listBox.Items.Add(item);
				}
			}

			// Wenn Null, dann nichts weiter zu tun.
			if (oldSelectedItem == null)
			{
				return;
			}

			// Sonst Element per Paket neu markieren.
			int i = listBox.Items.IndexOf(oldSelectedItem);
			// IndexOf matches through ComboItem's Equals. If nothing matches, the list stays
			// without a selection.
			if (i != -1)
			{
				// Marks the reselection, so the ScanJobSelected branch of MatrixActionEvent skips
				// the live-image switch once.
				this.ignoreScanJobChanged = true;
				listBox.SelectedIndex = i;
			}
		}

		/// <summary>
		/// Fügt entsprechende Jobs einem ListBox-Controll hinzu.
		/// </summary>
		/// <param name="combo">Controll, der die Jobliste erhält.</param>
		private void FillComboWithJobs(ComboBox combo, bool onlyAutoFocus)
		{
			if (combo == null)
			{
				return;
			}
			ComboItem oldSelectedItem = (ComboItem)combo.SelectedItem;
			// Jetzt löschen wir und holen uns die aktualle Liste.
			combo.Items.Clear();
			// Clears leftover text, so an empty list shows nothing.
			combo.Text = string.Empty;
			foreach (ServerStateNode_ATL_SequenceBlockInfo block in ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList)
			{
				// Sequences never go into these combos. onlyAutoFocus picks the autofocus-on-start
				// blocks for the AF combo and the opposite set for the tracking combo.
				if(!LDMHelper.BlockIsSequence(block))
				{
				ComboItem item = new ComboItem(block.Name.Value, block.BlockID.Value);
				
				if (onlyAutoFocus && block.IsAutoFocusOnStart.Value)
				{
					combo.Items.Add(item);
				}
				if (!onlyAutoFocus && !block.IsAutoFocusOnStart.Value)
				{
					combo.Items.Add(item);
				}
				
				// Swaps in the new item with the same ID, so IndexOf searches for an object that
				// is actually in the rebuilt list. If that item was filtered out, IndexOf returns
				// −1 and nothing is selected.
				if(oldSelectedItem != null && oldSelectedItem.ID == item.ID)
				{
					oldSelectedItem = item;
				}
				}
			}

			// Sonst per Paket selektieren.
			int i;
			if (oldSelectedItem != null)
			{
				i = combo.Items.IndexOf(oldSelectedItem);
				if (i != -1)
				{
				combo.SelectedIndex = i;
			}
			}

			// Acts only on the AF combo. An empty list resets the template's AF job ID to 0, and a
			// non-empty list with no selection gets its first entry selected.
			ValidateAFJobSelection(combo);
		}

		/// <summary>
		/// Aktualisierung der Jobbox für Scan-Jobs.
		/// </summary>
		protected void UpdateJobList()
		{
			// Skipped when no matrix pattern is selected, when the controls are missing, or when
			// the scan state value is 3.
			if (!LDMHelper.IsMatrixPatternSelected
				|| this.JobListBox == null
				|| this.ComboBoxAFJob == null
				|| 3 == ServerStateNode_Root.Instance.Acquire.ScanState.Value)
			{
				return;
			}
			this.FillListBoxWithJobs(this.JobListBox);

			this.FillComboWithJobs(this.ComboBoxAFJob, true);
			this.FillComboWithJobs(this.ComboBoxTrackingJob, false);
			// Runs after the combos are refilled, so it compares against the current AF combo
			// selection.
			UpdateFocusRange();
		}

		/// <summary>
		/// Aktualisiert alle Flim-Trigger Komboboxen.
		/// </summary>
		protected void UpdateTriggers()
		{
			if (!this.Initialised
				|| this.ComboBoxTriggerIn == null
				|| this.ComboBoxTriggerOut == null)
			{
				return;
			}

			try
			{
				this.ComboBoxTriggerIn.Items.Clear();
				this.ComboBoxTriggerOut.Items.Clear();
				// Each trigger code from the hardware array is cast to ETriggerQualifier for its
				// label. The raw int is kept as the item ID, which the selection handlers store in
				// the template.
				foreach (int i in ServerStateNode_Root.Instance.Confocal.HWParameter.TriggerInArray.Value)
				{
					this.ComboBoxTriggerIn.Items.Add(new ComboItem(GetTriggerText((BRABETIX.ETriggerQualifier)i), i));
				}
				
				foreach (int i in ServerStateNode_Root.Instance.Confocal.HWParameter.TriggerOutArray.Value)
				{
					this.ComboBoxTriggerOut.Items.Add(new ComboItem(GetTriggerText((BRABETIX.ETriggerQualifier)i), i));
				}
			}
			catch (Exception e)
			{
				DebugSystem.Trace(e.ToString());
			}
		}
		
		/// <summary>
		/// Aktualisiert die benutzte z-Drive für eine FocusMap.
		/// </summary>
		private void UpdateFocusMapZDriveChanged()
		{
			// The old drive is unregistered first, so its position changes stop reaching
			// OnUpdateObserver.
			if (this.focusMapZDrive != null)
			{
				this.observer.UnRegister(this.focusMapZDrive);
			}

			EZUseMode zUseMode = (EZUseMode)ServerStateNode_Root.Instance.Acquire.MatrixScreener.FokusMapZUseMode.Value;

			// A focus-map mode of 0 falls back to the general z position mode.
			if (0 == zUseMode)
			{
				zUseMode = (EZUseMode)ServerStateNode_Root.Instance.Acquire.ZPositionMode.Value;
			}

			// The first drive whose ZUseMode matches is taken.
			foreach (ServerStateNode_ZDrive driveNode in ServerStateNode_Root.Instance.Acquire.ZDriveList)
			{
				if (driveNode.ZUseMode.Value == (int)zUseMode)
				{
					this.focusMapZDrive = driveNode;
					break;
				}
			}

			if (this.focusMapZDrive != null)
			{
				this.observer.Register(this.focusMapZDrive);
			}

			// At construction no template exists yet. The drive is still chosen, so later updates
			// can use it.
			if (this.ScanningTemplate == null)
			{
				return;
			}

			// The template learns the z use mode, and the adjust controls are refreshed with the
			// new drive's position.
			this.ScanningTemplate.ZUseModeChanged((EZUSEMODE)zUseMode);
			this.SetManualAdjustment();
		}
		
		/// <summary>
		/// Aktualisiert die manuell Werte im Adjust-Frame.
		/// </summary>
		protected void UpdateManualAdjustment()
		{
			// Both branches call SetManualAdjustment. Only when an AF job is assigned (ID not 0)
			// are its exceptions caught and traced; otherwise they reach the caller.
			if (this.ScanningTemplate.AutofocusJobID != 0)
			{
				try
				{
					this.SetManualAdjustment();
				}
				catch (Exception e)
				{
					DebugTracer tracer = new DebugTracer();
					tracer.Write(e);
					tracer.Trace();
				}
			}
			else
			{
				SetManualAdjustment();
			}
		}


		/// <summary>
		/// Copies the stage X/Y and the focus-map z into the adjust controls, converted from metres
		/// to micrometres.
		/// </summary>
		private void SetManualAdjustment()
		{
			if (this.NumCurrentXPos == null
				|| this.NumCurrentYPos == null
				|| this.NumCurrentZPos == null)
			{
				return;
			}

			// For example, 0.0123 m becomes 12300 µm. Setting a NumericUpDown value outside its
			// Minimum..Maximum range throws ArgumentOutOfRangeException.
			this.NumCurrentXPos.Value = (decimal)(ServerStateNode_Root.Instance.Stage.PosDevX.Value * 1000000);
			this.NumCurrentYPos.Value = (decimal)(ServerStateNode_Root.Instance.Stage.PosDevY.Value * 1000000);

			// Z stays untouched while no focus-map drive is known.
			if (this.focusMapZDrive != null)
			{
				this.NumCurrentZPos.Value = (decimal)(this.focusMapZDrive.CurrentPosition.Value * 1000000);
			}
		}

		private void UpdateBlinkerField()
		{
			if (!Initialised)
			{
				return;
			}

			try
			{
				// The running indices select the field on slide 0. Indices outside the matrix
				// throw, and the exception is only traced.
				int xf = (int)ServerStateNode_Root.Instance.Acquire.MatrixScreener.RunningFieldPosX.Value;
				int yf = (int)ServerStateNode_Root.Instance.Acquire.MatrixScreener.RunningFieldPosY.Value;
				int xm = (int)ServerStateNode_Root.Instance.Acquire.MatrixScreener.RunningMatrixPosX.Value;
				int ym = (int)ServerStateNode_Root.Instance.Acquire.MatrixScreener.RunningMatrixPosY.Value;

				// Setting the blinker field marks which field is being scanned. The Monitor update
				// right after uses it to detect field switches.
				this.ScanningTemplate.BlinkerField = this.ScanningTemplate.Matrix.Data[0][xm][ym][xf][yf];

				this.UpdateMonitor();
			}
			catch (Exception e)
			{
				DebugTracer tracer = new DebugTracer();
				tracer.Write(e);
				tracer.Trace();
			}
		}


		/// <summary>
		/// Central handler for actions raised by the scanning template, including CAM remote
		/// commands. Each action is handled in its own case, and afterwards every action is passed
		/// on to the data exporter. Any exception is traced rather than thrown back to the
		/// template.
		/// </summary>
		protected void MatrixActionEvent(object sender, MatrixActionArgs e)
		{
			if (!this.Initialised)
			{
				return;
			}

			try
			{
				switch (e.MatrixAction)
				{
					case EMatrixAction.SaveMap:
						OnSaveTemplate(e.MatrixActionData.OnSave);
						break;
					case EMatrixAction.LoadMap:
						OnLoadTemplate(e.MatrixActionData.OnLoad);
						break;
					case EMatrixAction.ScanFieldSelected:
						{
							double tmpFieldXCoordinate = e.MatrixActionData.OnScanField.FieldXCoordinate;
							double tmpFieldYCoordinate = e.MatrixActionData.OnScanField.FieldYCoordinate;

							// A field at (0, 0) is treated as having no learned position, so the
							// stage does not move.
							if (tmpFieldXCoordinate != 0 || tmpFieldYCoordinate != 0)
							{
								ServerStateNode_Root.Instance.Stage.PosDevX.Value = tmpFieldXCoordinate;
								ServerStateNode_Root.Instance.Stage.PosDevY.Value = tmpFieldYCoordinate;

								// The field's z is applied only when the template works in the
								// focus-map z use mode and a drive is known.
								if (this.ScanningTemplate.ZUseMode == ServerStateNode_Root.Instance.Acquire.MatrixScreener.FokusMapZUseMode.Value
									&& this.focusMapZDrive != null)
								{
									double tempFieldZCoordinate = e.MatrixActionData.OnScanField.FieldZCoordinate;
									this.focusMapZDrive.CurrentPosition.Value = tempFieldZCoordinate;
								}
								this.observer.Update();
							}
						}
						break;
					// Answers the template's query with the live stage position. Z is left as it
					// was when no drive is known, and the filled object is handed back to the
					// template.
					case EMatrixAction.GetStagePosition:
						e.MatrixActionData.OnGetStagePosition.XPosition = ServerStateNode_Root.Instance.Stage.PosDevX.Value;
						e.MatrixActionData.OnGetStagePosition.YPosition = ServerStateNode_Root.Instance.Stage.PosDevY.Value;

						if (this.focusMapZDrive != null)
						{
							e.MatrixActionData.OnGetStagePosition.ZPosition = this.focusMapZDrive.CurrentPosition.Value;
						}

						this.ScanningTemplate.CurrentStagePosition(e.MatrixActionData.OnGetStagePosition);
						break;
					case EMatrixAction.ScanFieldsEnabledUpdate:
						// Field enable changes are sent to the server only while the scan state
						// value is 3. Otherwise the list is cleared and the changes are discarded.
						if (3 == ServerStateNode_Root.Instance.Acquire.ScanState.Value)
						{
							int i = 0;
							foreach (ScanField scanField in e.MatrixActionData.OnScanFieldsEnabledStatusChanged)
							{
								Command_ATL_MatrixScreener_DisableFields setDisable = new Command_ATL_MatrixScreener_DisableFields();
								// The template counts from 1 and the server from 0, so each index
								// drops by one while 0 stays 0. For example, FieldX 3 becomes 2
								// and FieldX 0 stays 0.
								setDisable.FieldX = scanField.FieldX > 0 ? scanField.FieldX - 1 : 0;
								setDisable.FieldY = scanField.FieldY > 0 ? scanField.FieldY - 1 : 0;
								setDisable.ChamberU = scanField.WellX > 0 ? scanField.WellX - 1 : 0;
								setDisable.ChamberV = scanField.WellY > 0 ? scanField.WellY - 1 : 0;
								setDisable.Slide = scanField.SlideNo > 0 ? scanField.SlideNo - 1 : 0; 
								setDisable.Enable = scanField.Enabled;
								setDisable.Do();
								i++;
							}
							// Removes exactly the entries that were sent, so the list is empty
							// when this branch ends.
							e.MatrixActionData.OnScanFieldsEnabledStatusChanged.RemoveRange(0, i);
						}else
						{
							e.MatrixActionData.OnScanFieldsEnabledStatusChanged.Clear();
						}
						break;
					case EMatrixAction.ScanJobSelected:
						// A live-image job picked by the user selects its block on the server.
						// This happens only when the pick is not a reselection echo and the wizard
						// has reached the step that allows it.
						if (!this.ignoreScanJobChanged
							&& e.MatrixActionData.OnScanJobSelected.ActivatedForLiveImage
							&& canDoChangeJobForLiveScanning)
						{
							ServerStateNode_ATL_SequenceBlockInfo block = LDMHelper.GetBlockByName(e.MatrixActionData.OnScanJobSelected.JobName);
							if (block != null)
							{
								// The block is selected with activation, unlike
								// OnFocusRangeChanged, which selects without activating.
								LDMHelper.SelectWithoutActivating = false;
								if (LDMHelper.SelectBlock(block)
									&& NumSingleImgHeight != null
									&& NumSingleImgWidth != null)
								{
									ServerStateNode_AcquireImageSizeInfo imageSizeInfo = ServerStateNode_Root.Instance.Acquire.ImageSizeInfo;
									// The image size is in metres on the server and is shown in
									// micrometres, so 0.00025 m becomes 250.
									NumSingleImgWidth.Value = (decimal)imageSizeInfo.ImageSizeX.Value * 1000000;
									NumSingleImgHeight.Value = (decimal)imageSizeInfo.ImageSizeY.Value * 1000000;
								}
							}
						}
						// If the selected scan job is not a live-image job, the server selection
						// is moved back to the AF job.
						if (canDoChangeJobForLiveScanning
							&& !this.ScanningTemplate.SelectedScanJobIsLiveImage)
						{
							ServerStateNode_ATL_SequenceBlockInfo block = LDMHelper.GetBlockByID((uint)this.ScanningTemplate.AutofocusJobID);
							if (block != null)
							{
								LDMHelper.SelectBlock(block);
							}
						}
						// The echo flag applies to one action only.
						this.ignoreScanJobChanged = false;
						break;


					case EMatrixAction.CAMCommand:
						{
							switch (e.MatrixActionData.OnCAMCommand.ToDo)
							{
								case ECAMCOMMANDTYPE.StartMatrixScreenerExperiment:
									// A CAM start builds a pattern from the template's CAM field
									// list with the given runtime and repeat time. The pattern is
									// sent as the positions definition for the running CAM level.
									UpdateCamFields(this.ScanningTemplate.GetCamScanFieldList(),
											e.MatrixActionData.OnCAMCommand.StartCAMScanObject.Runtime,
											e.MatrixActionData.OnCAMCommand.StartCAMScanObject.RepeatTime,
											e);
									break;
								case ECAMCOMMANDTYPE.SetMotorizedCorrRing:
									//Angle in radian
									UpdateFromScanningTemplateCorringValues(e.MatrixActionData.OnCAMCommand.MotorizedCorrRingObject);
									break;
								case ECAMCOMMANDTYPE.StopExperiment:
									StopScan();
									break;
								case ECAMCOMMANDTYPE.StartExperiment:
									StartScan();
									break;
								case ECAMCOMMANDTYPE.StartAFMap:
									StartAFMapScan();
									break;
								case ECAMCOMMANDTYPE.PauseExperiment:
									PauseScan();
									break;
								case ECAMCOMMANDTYPE.AdjustExperiment:
									// A failed adjustment is only traced, and the reply in ToSend
									// is left as it was.
									if(false == ExecuteAdjustmentCommand(e.MatrixActionData.OnCAMCommand.AdjustObject))
									{
										SoftwarePatterns.DebugSystem.Trace("ExecuteAdjustmentCommand failed!");
									}
									break;
								case ECAMCOMMANDTYPE.GetStatus:
									// The status is in ToSend, which goes to the clients below.
									break;
								// These command types need nothing from this page. Any reply they
								// carry in ToSend is still forwarded below.
								case ECAMCOMMANDTYPE.AddPositionsToList:
								case ECAMCOMMANDTYPE.AddPositionsToListComplete:
								case ECAMCOMMANDTYPE.SetPositionsDefinition:
								case ECAMCOMMANDTYPE.RestartExperiment:
								case ECAMCOMMANDTYPE.LoadMap:
								case ECAMCOMMANDTYPE.ReplaceFields:
								case ECAMCOMMANDTYPE.RemoveFields:
								case ECAMCOMMANDTYPE.SetMosaicDefinition:
								case ECAMCOMMANDTYPE.RequestSourceDestination:
								case ECAMCOMMANDTYPE.AOTF:
								case ECAMCOMMANDTYPE.UpdateClientApplicationStates:
								case ECAMCOMMANDTYPE.UpdateClientVersions:
								case ECAMCOMMANDTYPE.SetAutofocusOffset:
									break;
								case ECAMCOMMANDTYPE.EnableScanField:
									// Uses the same index conversion and the same state-3
									// condition as ScanFieldsEnabledUpdate. Outside that state the
									// request is dropped.
									if (3 == ServerStateNode_Root.Instance.Acquire.ScanState.Value)
									{
										Command_ATL_MatrixScreener_DisableFields setDisable = new Command_ATL_MatrixScreener_DisableFields();
										setDisable.FieldX = e.MatrixActionData.OnCAMCommand.EnableScanFieldListObject.FieldX > 0 ? e.MatrixActionData.OnCAMCommand.EnableScanFieldListObject.FieldX - 1 : 0;
										setDisable.FieldY = e.MatrixActionData.OnCAMCommand.EnableScanFieldListObject.FieldY > 0 ? e.MatrixActionData.OnCAMCommand.EnableScanFieldListObject.FieldY - 1 : 0;
										setDisable.ChamberU = e.MatrixActionData.OnCAMCommand.EnableScanFieldListObject.WellX > 0 ? e.MatrixActionData.OnCAMCommand.EnableScanFieldListObject.WellX - 1 : 0;
										setDisable.ChamberV = e.MatrixActionData.OnCAMCommand.EnableScanFieldListObject.WellY > 0 ? e.MatrixActionData.OnCAMCommand.EnableScanFieldListObject.WellY - 1 : 0;
										setDisable.Slide = e.MatrixActionData.OnCAMCommand.EnableScanFieldListObject.Slide > 0 ? e.MatrixActionData.OnCAMCommand.EnableScanFieldListObject.Slide - 1 : 0; 
										setDisable.Enable = e.MatrixActionData.OnCAMCommand.EnableScanFieldListObject.FieldEnabled;
										setDisable.Do();
									}
									break;
								case ECAMCOMMANDTYPE.FCSAddPoint:
									AddFCSPoint(e.MatrixActionData.OnCAMCommand.FCSAddPointObject.XPos, e.MatrixActionData.OnCAMCommand.FCSAddPointObject.YPos, e.MatrixActionData.OnCAMCommand.FCSAddPointObject.ZPos);
									break;
								case ECAMCOMMANDTYPE.FCSRemoveAllPoints:
									RemoveAllFCSPoints();
									break;
								case ECAMCOMMANDTYPE.FCSContinueWithBleaching:
									ContinueWithFCSBleaching();
									break;
								case ECAMCOMMANDTYPE.FCSStopBleaching:
									StopFCSBleaching();
									break;
								case ECAMCOMMANDTYPE.AdjustLaserIntensity:
									ExecuteAdjustmentLSCommand(e.MatrixActionData.OnCAMCommand.AdjustLSObject);
									break;
								case ECAMCOMMANDTYPE.NotSupportedCommand:
									// Prefixes the echoed command with an error marker, so clients
									// see that it was rejected.
									e.MatrixActionData.OnCAMCommand.ToSend = "/err command not supported " +	e.MatrixActionData.OnCAMCommand.ToSend;
									break;
								case ECAMCOMMANDTYPE.StartMosaic:
									ExecuteStartMosaicGenerationCommand(e.MatrixActionData.OnCAMCommand);
									break;
								default:
									break;
							}

							// Whatever reply the handled command left in ToSend goes to all CAM
							// clients, including error prefixes. An empty reply sends nothing.
							if (e.MatrixActionData.OnCAMCommand.ToSend != string.Empty)
							{
								MacroInterface.CAM.UpdateClients(e.MatrixActionData.OnCAMCommand.ToSend);
							}
						}
						break;
					case EMatrixAction.MsgBox:
						{
							if (Initialised)
							{
								// Blocks until the user answers, then stores the result in the
								// template for it to read.
								this.ScanningTemplate.MsgDialogResult = ShowMessageBox(e.MatrixActionData.OnMessageBox.Text,
									e.MatrixActionData.OnMessageBox.Caption,
									e.MatrixActionData.OnMessageBox.MsgBoxButtons,
									e.MatrixActionData.OnMessageBox.MsgBoxIcon);
							}
						}
						break;

					case EMatrixAction.GetJobIDName:
						{
							// The block name is looked up and sent only if the ID still exists.
							uint jobID = (uint)e.MatrixActionData.OnGetJobIDName;
							ServerStateNode_ATL_SequenceBlockInfo block = LDMHelper.GetBlockByID(jobID);
							if (block != null)
								this.ScanningTemplate.JobIDName((int)jobID, block.Name.Value);
						}
						break;
					case EMatrixAction.MoveToXYPosition:
						SetStagePos(e.MatrixActionData.OnMoveToXYPosition.XPosition, e.MatrixActionData.OnMoveToXYPosition.YPosition);
						break;
					case EMatrixAction.MoveToXYZPosition:
						SetStagePos(e.MatrixActionData.OnMoveToXYZPosition.XPosition, 
							e.MatrixActionData.OnMoveToXYZPosition.YPosition,
							e.MatrixActionData.OnMoveToXYZPosition.ZPosition);
						break;
					case EMatrixAction.MoveToXYZAPosition:
						// The rotation is set first, and its return value is ignored. SetStagePos
						// then updates the observer whether or not the angle changed.
						SetScanFieldRotation(e.MatrixActionData.OnMoveToXYZAPosition.Angle);
						SetStagePos(e.MatrixActionData.OnMoveToXYZAPosition.XPosition,
							e.MatrixActionData.OnMoveToXYZAPosition.YPosition,
							e.MatrixActionData.OnMoveToXYZAPosition.ZPosition);
						break;
					case EMatrixAction.MoveToZPosition:
						// Z alone is moved only in the focus-map z use mode with a drive known;
						// otherwise the request is ignored.
						if(this.ScanningTemplate.ZUseMode == ServerStateNode_Root.Instance.Acquire.MatrixScreener.FokusMapZUseMode.Value
							&& null != this.focusMapZDrive)
						{
							this.focusMapZDrive.CurrentPosition.Value = e.MatrixActionData.OnMoveToZPosition;
							observer.Update();
						}
						break;
					case EMatrixAction.CalibrationUpdated:
						this.UpdateScanningTemplateCorringValues();
						break;
					case EMatrixAction.SyncAllBlocksToAFJob:
						this.SyncAllBlocksToAFJob();
						break;
					default:
						break;
				}
				// Runs for every action, including those handled above, so the data exporter sees
				// the same stream.
				LASLife.MatrixScreener.PageMatrixIntro.HandleDataExporterEvents(e);
			}
			catch (Exception err)
			{
				DebugTracer tracer = new DebugTracer();
				tracer.Write(err);
				tracer.Trace();
			}
		}

		/// <summary>
		/// Fügt ein FCS-Beleiche-Tupel hinzu.
		/// </summary>
		/// <param name="nXPos">Die X-Position.</param>
		/// <param name="nYPos">Die Y-Position.</param>
		/// <param name="dblZPos">Die Z-Position des Aktuators.</param>
		private void AddFCSPoint(int nXPos, int nYPos, double dblZPos)
		{
			// FCS points are stored as point ROIs in the beam-park ROI set. Their z values are
			// kept separately in zPositionROIList at the same index.
			ROISet bleachROISet = ROIRepository.Instance.GetROISet(ROIRepository.ROISetID_BeamparkROIScan);
			ModuleFCSpointFunctions.PointData newPointData = new ModuleFCSpointFunctions.PointData();
			newPointData.frameNumber = 1;
			newPointData.z_ActuatorPositionMeter = 0;
			newPointData.Text = "";


			Point pt = new Point(nXPos, nYPos);
			pt.X = nXPos;
			pt.Y = nYPos;
			newPointData.position = pt;

			newPointData.z_ActuatorPositionMeter = dblZPos;
			// The scan counts as xy when the active scan mode string starts with "xy".
			newPointData.IsXY = HWServerConnection.ServerStateNode_Root.Instance.Acquire.ActiveScanMode.Value.Substring(0, 2) == "xy";
			
			float verticesX = 0, verticesY = 0;
			// Converts the pixel position to world coordinates of the image currently shown, using
			// GetImageTransform.
			CalcVertices(newPointData.position, ref verticesX, ref verticesY);

			SingleROI roi = new SingleROI(TaldeVel.EROIType.Point, EROIAction.DefaultAndStatistic, TaldeVel.EROITransformationType.FrameInvariant);
			PointF[] pt_t = new PointF[1];
			pt_t[0] = new PointF(verticesX, verticesY);
			roi.Vertices = pt_t;

			// TrimStart removes any leading run of the letters R, O and I. A name such as "ROI12"
			// becomes "12".
			string text = roi.Name;
			char[] trim = { 'R', 'O', 'I' };
			text = text.TrimStart(trim);
			roi.Name = text;

			bleachROISet.Add(roi);
			// Added in step with the ROI, so ContinueWithFCSBleaching can pair the two by index.
			zPositionROIList.Add(newPointData.z_ActuatorPositionMeter);

			observer.Update();
		}

		/// <summary>
		/// Entfernt alle im Beleiche-Sets existierenden Tupel.
		/// </summary>
		private void RemoveAllFCSPoints()
		{
			// Clears both the ROI set and the z list, so they stay the same length.
			ROISet bleachROISet = ROIRepository.Instance.GetROISet(ROIRepository.ROISetID_BeamparkROIScan);
			bleachROISet.Clear();
			zPositionROIList.Clear();
			observer.Update();
		}

		/// <summary>
		/// Meldet einen continue Event.
		/// </summary>
		private void ContinueWithFCSBleaching()
		{
			// Attaches each point's z to its ROI, then asks the server to continue bleaching.
			ROISet bleachROISet = ROIRepository.Instance.GetROISet(ROIRepository.ROISetID_BeamparkROIScan);
			int i = 0;
			foreach (ROI roi in bleachROISet)
			{
				// Pairing by index happens only when both lists have the same length. Otherwise no
				// attachment changes, but the continue request is still sent.
				if (null != roi && bleachROISet.Count == zPositionROIList.Count)
				{
					DMObject dmObjRoi = roi.DataManagerROI;
					if (null != dmObjRoi)
					{
						BleachPointAttachment newattach = new BleachPointAttachment();
						dmObjRoi.GetAttachment(newattach);
						newattach.IsXY = HWServerConnection.ServerStateNode_Root.Instance.Acquire.ActiveScanMode.Value.Substring(0, 2) == "xy";
						// Stored z values below 42 are used as they are. Values of 42 or more are
						// replaced by the focus-map drive's current hardware position.
						if ((double)(this.zPositionROIList[i]) < 42)
						{
							newattach.ZPosition = (double)(this.zPositionROIList[i]);
						}
						else
						{
							newattach.ZPosition = (double)this.focusMapZDrive.CurrentHardwarePosition.Value;
						}

						dmObjRoi.SetAttachment(newattach, true);
						observer.Update();
					}
				}
				i++;
			}
			HWServerConnection.Command_ATL_CAMRequestToContinueWithFCSBleaching requestContBleach = new HWServerConnection.Command_ATL_CAMRequestToContinueWithFCSBleaching();
			requestContBleach.Do();
		}

		/// <summary>
		/// Erstellt ein neues Xml-Dokument mit aktueller Matrixscreenerkonfiguration.
		/// </summary>
		/// <param name="xmeMatrix">Die Matrix, die im XML Dokument die Einstellungen speichert.</param>
		/// <param name="runtime">Runtime-Wert.</param>
		/// <param name="repeatTime">Repeat-Wert.</param>
		/// <param name="cam">CamObjekt</param>
		/// <returns>XmlDocument</returns>
		private XmlDocument CreateXmlDocument(ref XmlElement xmeMatrix, int runtime, int repeatTime, MatrixActionArgs cam)
		{
			// Builds the Pattern/Matrix skeleton of a positions definition. The Matrix element is
			// returned through xmeMatrix, so the caller can append Field elements to it.
			XmlDocument xmlDoc = new XmlDocument();

			// Vorbereitung des Dokuments.
			XmlElement xmePattern = xmlDoc.CreateElement("Pattern");
			xmlDoc.AppendChild(xmePattern);

			// The loop count is the integer quotient of runtime over repeat time: 3600 and 900
			// give 4, and 1000 and 300 give 3. A value of 0 or less in either, such as the −1 from
			// UpdateMosaicFields, leaves both attributes out.
			if (runtime > 0 && repeatTime > 0)
			{
				xmePattern.SetAttribute("LoopCount", (runtime / repeatTime).ToString());
				xmePattern.SetAttribute("IntervalTime", repeatTime.ToString());
			}

			// Pump time and delay are scaled by 0.001 and written with en-US formatting, so 1500
			// becomes "1.5".
			xmePattern.SetAttribute("PumpingTime", (ScanningTemplate.PumpTime * 0.001).ToString(defaultCultureInfo));
			xmePattern.SetAttribute("WaitTimeAfterPumping", (ScanningTemplate.PumpDelay * 0.001).ToString(defaultCultureInfo));
			xmePattern.SetAttribute("TrackingBlockID", this.ScanningTemplate.TrackingJobID.ToString());
			xmePattern.SetAttribute("UseDriftCompensation", this.ScanningTemplate.EnableDrift ? "1" : "0");
			xmePattern.SetAttribute("UsePump", this.ScanningTemplate.EnablePump ? "1" : "0");
			xmePattern.SetAttribute("UseTracking", this.ScanningTemplate.EnableTracking ? "1" : "0");
			EZUseMode zUseMode = (EZUseMode)ScanningTemplate.ZUseMode;
			xmePattern.SetAttribute("ZUseMode", ((int)zUseMode).ToString());
			
			// Matrix-Block anlegen
			xmeMatrix = xmlDoc.CreateElement("Matrix");
			xmePattern.AppendChild(xmeMatrix);
			// Without a CAM command, all AF, pump and tracking values come from the template. With
			// one, they come from the CAM start object.
			if (cam == null)
			{
				// The AF block is named only when drift compensation is on; otherwise 0 is
				// written.
				xmeMatrix.SetAttribute("AFBlockID", this.ScanningTemplate.EnableDrift	? this.ScanningTemplate.AutofocusJobID.ToString() : 0.ToString());
				xmeMatrix.SetAttribute("AFSliceCount", this.ScanningTemplate.DriftSliceCount.ToString());
				// The drift scan range is multiplied by 1E-06, so 20 is written as "2E-05".
				xmeMatrix.SetAttribute("AFScanRange", (this.ScanningTemplate.DriftScanRange * 1E-06).ToString(defaultCultureInfo));
				xmeMatrix.SetAttribute("AFRepeatInterval", ((uint)ScanningTemplate.DriftRepeatInterval).ToString());
				xmeMatrix.SetAttribute("PumpRepeatInterval", ((uint)ScanningTemplate.PumpRepeatInterval).ToString());
				xmeMatrix.SetAttribute("TrackRepeatInterval", ((uint)ScanningTemplate.TrackRepeatInterval).ToString());
			}
			else
			{
				uint AFBlockID = 0;
				string AFJobName = cam.MatrixActionData.OnCAMCommand.StartCAMScanObject.AutoFocusJobNameCAM;
				xmeMatrix.SetAttribute("AFSliceCount", ((uint)cam.MatrixActionData.OnCAMCommand.StartCAMScanObject.AutoFocusSliceCountCAM).ToString());
				xmeMatrix.SetAttribute("AFScanRange", cam.MatrixActionData.OnCAMCommand.StartCAMScanObject.AutoFocusScanRangeCAM.ToString(defaultCultureInfo));
				// The CAM command names the AF job. Its block ID is looked up only when drift
				// compensation is on, and stays 0 if no block has that name.
				if (ScanningTemplate.EnableDrift)
				{
					ServerStateNode_ATL_SequenceBlockInfo af_block = LDMHelper.GetBlockByName(AFJobName);
					if (af_block != null)
					{
						AFBlockID = af_block.BlockID.Value;
					}
				}
				xmeMatrix.SetAttribute("AFBlockID", AFBlockID.ToString());
				xmeMatrix.SetAttribute("AFRepeatInterval", ((uint)cam.MatrixActionData.OnCAMCommand.StartCAMScanObject.AFInterval).ToString());
				xmeMatrix.SetAttribute("PumpRepeatInterval", ((uint)cam.MatrixActionData.OnCAMCommand.StartCAMScanObject.PumpInterval).ToString());
				xmeMatrix.SetAttribute("TrackRepeatInterval", ((uint)cam.MatrixActionData.OnCAMCommand.StartCAMScanObject.TrackInterval).ToString());
			}

			return xmlDoc;
		}

		/// <summary>
		/// Setzt die PositionsDefinition für CAM.
		/// </summary>
		private XmlDocument SetPositionsDefinition
		{
			// Setter-only property that sends the given XML as the positions definition for the
			// running CAM level. Level 0 uses SetCAM_1 and level 1 uses SetCAM_2; any other level
			// returns without sending.
			set
			{
				Command_ATL_MatrixScreener_SetPositionsDefinition camSet = new Command_ATL_MatrixScreener_SetPositionsDefinition();
				int i = ServerStateNode_Root.Instance.Acquire.MatrixScreener.RunningCAMLevel.Value;
				switch (i)
				{
					default:
						return;
					case 0:
						camSet.eMSDefinitionMode = Command_ATL_MatrixScreener_SetPositionsDefinition.MatrixScreenerDefinitionMode.eMSDefinitionMode_SetCAM_1;
						break;
					case 1:
						camSet.eMSDefinitionMode = Command_ATL_MatrixScreener_SetPositionsDefinition.MatrixScreenerDefinitionMode.eMSDefinitionMode_SetCAM_2;
						break;
				}

				camSet.BlockID = (uint)this.ScanningTemplate.AutofocusJobID;
				camSet.Definition = value;
				LMSCommand.Do = camSet;
			}
		}

		/// <summary>
		/// Erstellt Mosaik-Scanfelder in entsprechendem Job.
		/// </summary>
		/// <param name="mosaicFieldList">Liste mit Scanfeldern.</param>
		/// <returns>Im Erfolgsfall true.</returns>
		private bool UpdateMosaicFields(ICollection<ScanField> mosaicFieldList)
		{
			// Needs at least one field and at least one assigned job. Returns true only when the
			// definition was sent.
			if (this.Initialised
				&& null != mosaicFieldList
				&& 0 < mosaicFieldList.Count
				&& 0 < this.ScanningTemplate.TotalAssignedJobs)
			{
				try
				{
					XmlElement xmlSubElement = null;
					// A runtime and repeat time of −1 leave the loop attributes out, and the null
					// CAM data makes the AF settings come from the template.
					XmlDocument doc = this.CreateXmlDocument(ref xmlSubElement, -1, -1, null);

					if (null != doc && null != xmlSubElement)
					{
						xmlSubElement.SetAttribute("MosaicCalibrationTest", 1.ToString());

						foreach (ScanField scanField in mosaicFieldList)
						{
							// Every field is written AF-map style (nCreatePattern 0) and as a
							// member of mosaic 1.
							this.SetXMLFieldInfo(doc, xmlSubElement, scanField, 0, 1);
						}

						Command_ATL_MatrixScreener_SetPositionsDefinition camSet = new Command_ATL_MatrixScreener_SetPositionsDefinition();
						camSet.eMSDefinitionMode = Command_ATL_MatrixScreener_SetPositionsDefinition.MatrixScreenerDefinitionMode.eMSDefinitionMode_SetMatrixScreener;
						camSet.Definition = doc;
						camSet.BlockID = (uint)ScanningTemplate.AutofocusJobID;
						LMSCommand.Do = camSet;
						return true;
					}
				}
				catch (Exception e)
				{
					DebugTracer tracer = new DebugTracer();
					tracer.Write(e);
					tracer.Trace();
				}
			}
			return false;
		}

		/// <summary>
		/// Erstellt Scanfelder in entsprechendem Job.
		/// </summary>
		/// <param name="camScanFieldList">Liste mit Scanfeldern.</param>
		private void UpdateCamFields(ICollection<CAMScanField> camScanFieldList, int runtime, int repeatTime, MatrixActionArgs cam)
		{
			// Does nothing without fields or assigned jobs. Exceptions while building are traced,
			// and nothing is sent.
			if (!this.Initialised
				|| null == camScanFieldList
				|| 0 >= camScanFieldList.Count
				|| 0 >= this.ScanningTemplate.TotalAssignedJobs)
			{
				return;
			}
			
			try
			{
				XmlElement xmlSubElement = null;
				XmlDocument doc = this.CreateXmlDocument(ref xmlSubElement, runtime, repeatTime, cam);
				
				if (doc != null && xmlSubElement != null)
				{
					foreach (CAMScanField camScanField in camScanFieldList)
					{
						// Each CAM field carries its own CAM object, which adds well indices,
						// offsets and the CAM block ID. An nMosaic of −1 means no mosaic
						// membership.
						this.SetXMLFieldInfo(doc, xmlSubElement, camScanField.CScanField, 0, -1, camScanField.CObject);
					}
					this.SetPositionsDefinition = doc;
				}
			}
			catch (Exception err)
			{
				DebugTracer tracer = new DebugTracer();
				tracer.Write(err);
				tracer.Trace();
			}
		}


		/// <summary>
		/// Zeigt eine MessageBox in Subscribe.
		/// </summary>
		/// <param name="message">Meldung.</param>
		/// <param name="caption">Beschriftung des Fensters.</param>
		/// <param name="msgBoxButtons">Auszuwählende Button.</param>
		/// <param name="msgBoxIcon">Aussehen des Warnfensters.</param>
		/// <returns>Wurde zurückgegeben.</returns>
		private delegate DialogResult ShowFormDelegate(string message, string caption, MessageBoxButtons msgBoxButtons, MessageBoxIcon msgBoxIcon);

		/// <summary>
		/// Can be called from any thread. Off the UI thread it re-invokes itself on the main
		/// frame's thread and returns that call's result.
		/// </summary>
		private static DialogResult ShowMessageBox(string message, string caption, MessageBoxButtons msgBoxButtons, MessageBoxIcon msgBoxIcon)
		{
			DialogResult dlgResult = DialogResult.None;
		    
			if (MainFrame.Instance.InvokeRequired)
			{
				dlgResult = (DialogResult)MainFrame.Instance.Invoke(new ShowFormDelegate(ShowMessageBox), new object[] { message, caption, msgBoxButtons, msgBoxIcon });
			}
			else
			{
				dlgResult = RALVONOMessageBox.Show(message, caption, msgBoxButtons, msgBoxIcon);
			}

			return dlgResult;
		}

		/// <summary>
		/// Initialisiert die Learn-Elements mit den aktuellen Stage-Koordinaten.
		/// </summary>
		private void InitLearnStartValues()
		{
			// Skipped while the start-point controls are not assigned.
			if (this.NumStartPtX == null
				|| this.NumStartPtY == null)
			{
				return;
			}

			this.NumStartPtX.Value = (decimal)(ServerStateNode_Root.Instance.Stage.PosDevX.Value * 1000000);
			this.NumStartPtY.Value = (decimal)(ServerStateNode_Root.Instance.Stage.PosDevY.Value * 1000000);
		}


		/// <summary>
		/// One button serves both actions, and its lower caption text chooses between learning and
		/// moving.
		/// </summary>
		protected void OnButtonLearnMoveStartPtClick(object sender, EventArgs e)
		{
			FSGUILibrary.Button.Button button = sender as FSGUILibrary.Button.Button;
			if (button == null)
			{
				return;
			}

			if (button.TextDown == "Learn")
			{
				this.OnButtonLearnStartPtXYClick();
			}

			if (button.TextDown == "Move To")
			{
				this.OnButtonMoveToStartPtXYClick();
			}
		}

		/// <summary>
		/// Setzt den Startpunkt des Koordinatensystems auf die Stage-Position.
		/// </summary>
		private void OnButtonLearnStartPtXYClick()
		{
			// Needs the focus-map drive, because the fields' z values are taken from it.
			if (!this.Initialised
				|| this.NumStartPtX == null
				|| this.NumStartPtY == null
				|| (this.focusMapZDrive == null))
			{
				return;
			}

			double posDevX = ServerStateNode_Root.Instance.Stage.PosDevX.Value * 1000000;
			double posDevY = ServerStateNode_Root.Instance.Stage.PosDevY.Value * 1000000;

			this.NumStartPtX.Value = (decimal)posDevX;
			this.NumStartPtY.Value = (decimal)posDevY;

			//
			// Änderung der Z-Werte der Felder.
			//
			if (this.ScanningTemplate.ZUseMode == ServerStateNode_Root.Instance.Acquire.MatrixScreener.FokusMapZUseMode.Value)
			{
				// die Differenzliste (neuer Z-Wert - alter Z-Wert)
				double oldZValue = this.ScanningTemplate.Matrix.Data[0][0][0][0][0].FieldZCoordinate;
				// Shifts every field by the z difference between the drive and field
				// [0][0][0][0][0]. For example, an old value of 0.000010 m and a drive at 0.000012
				// m give a diffZ of 0.000002, passed on as 2 after the ×1e6.
				double diffZ = (this.focusMapZDrive.CurrentPosition.Value - oldZValue);

				this.ScanningTemplate.MatrixAddZOffsetToAllFields(diffZ * 1000000);
			}

			//
			// Setze alle Scanfelder auf aktuelle z-Position.
			//
			else
			{
				// In any other mode, the template first switches to the focus-map mode, then all
				// fields are set to the drive's z.
				this.ScanningTemplate.ZUseModeChanged((EZUSEMODE)ServerStateNode_Root.Instance.Acquire.MatrixScreener.FokusMapZUseMode.Value);
				this.ScanningTemplate.MatrixSetZPositionForAllFields(this.focusMapZDrive.CurrentPosition.Value);
			}
		}

		/// <summary>
		/// Setzt den Abstand zum Ursprung in x- bzw. y-Richtung.
		/// </summary>
		/// <param name="sender">Unbenutzbar.</param>
		/// <param name="e">Unbenutzbar.</param>
		protected void OnButtonLearnDistanceFieldsXY(object sender, EventArgs e)
		{
			if (!this.Initialised
				|| this.NumStartPtX == null
				|| this.NumStartPtY == null
				|| this.NumDistanceFieldX == null
				|| this.NumDistanceFieldY == null)
			{
				return;
			}

			double posDevX = ServerStateNode_Root.Instance.Stage.PosDevX.Value * 1000000;
			double posDevY = ServerStateNode_Root.Instance.Stage.PosDevY.Value * 1000000;
			double tempStartPointX = (double)this.NumStartPtX.Value;
			double tempStartPointY = (double)this.NumStartPtY.Value;

			// Distances are in micrometres. X is start minus current and Y is current minus start,
			// each negated when the system data marks that axis as negative. A start X of 1000 and
			// a stage X of 1500 give −500, or 500 on a negative X axis.
			this.NumDistanceFieldX.Value = this.ScanningTemplate.IndividualSystemData.SignOfXAxisIsNegative ? -(decimal)(tempStartPointX - posDevX)
					: (decimal)(tempStartPointX - posDevX);
			this.NumDistanceFieldY.Value = this.ScanningTemplate.IndividualSystemData.SignOfYAxisIsNegative ? -(decimal)(posDevY - tempStartPointY)
					: (decimal)(posDevY - tempStartPointY);
		}

		/// <summary>
		/// Setzt den Abstand zum Ursprung in x- bzw. y-Richtung.
		/// </summary>
		/// <param name="sender">Unbenutzbar.</param>
		/// <param name="e">Unbenutzbar.</param>
		protected void OnButtonLearnDistanceWellsXY(object sender, EventArgs e)
		{
			if (!this.Initialised
				|| this.NumStartPtX == null
				|| this.NumStartPtY == null
				|| this.NumDistanceWellX == null
				|| this.NumDistanceWellY == null)
			{
				return;
			}

			double posDevX = ServerStateNode_Root.Instance.Stage.PosDevX.Value * 1000000;
			double posDevY = ServerStateNode_Root.Instance.Stage.PosDevY.Value * 1000000;
			double tempStartPointX = (double)this.NumStartPtX.Value;
			double tempStartPointY = (double)this.NumStartPtY.Value;

			// Applies the same rule as the field distances, to the well distances.
			this.NumDistanceWellX.Value = this.ScanningTemplate.IndividualSystemData.SignOfXAxisIsNegative ? -(decimal)(tempStartPointX - posDevX)
					: (decimal)(tempStartPointX - posDevX);
			this.NumDistanceWellY.Value = this.ScanningTemplate.IndividualSystemData.SignOfYAxisIsNegative ? -(decimal)(posDevY - tempStartPointY)
					: (decimal)(posDevY - tempStartPointY);
		}

		/// <summary>
		/// Lernt den Startpunkt des Bildfeldes (Mosaic).
		/// </summary>
		/// <param name="sender">Unbenutzbar.</param>
		/// <param name="e">Unbenutzbar.</param>
		protected void OnButtonLearnMosaicImgStartPointClick(object sender, EventArgs e)
		{
			// Learns without an Initialised check; MosaicCalibrationUpdate checks it afterwards.
			if (this.NumMosaicStartPtX != null && this.NumMosaicStartPtY != null)
			{
				this.NumMosaicStartPtX.Value = (decimal)(ServerStateNode_Root.Instance.Stage.PosDevX.Value * 1000000);
				this.NumMosaicStartPtY.Value = (decimal)(ServerStateNode_Root.Instance.Stage.PosDevY.Value * 1000000);
			}

			this.MosaicCalibrationUpdate();
		}
		/// <summary>
		/// Lernt den Endpunkt des Bildfeldes (Mosaic).
		/// </summary>
		/// <param name="sender">Unbenutzbar.</param>
		/// <param name="e">Unbenutzbar.</param>
		protected void OnButtonLearnMosaicImgEndPointClick(object sender, EventArgs e)
		{
			if (this.Initialised
				&& this.NumMosaicEndPtX != null
				&& this.NumMosaicEndPtY != null)
			{
				this.NumMosaicEndPtX.Value = (decimal)ServerStateNode_Root.Instance.Stage.PosDevX.Value * 1000000;
				this.NumMosaicEndPtY.Value = (decimal)ServerStateNode_Root.Instance.Stage.PosDevY.Value * 1000000;
			}

			this.MosaicCalibrationUpdate();
		}

		/// <summary>
		/// Writes the learned mosaic start and end points into the template, either for the blinker
		/// field's well or for every well of its slide.
		/// </summary>
		private void MosaicCalibrationUpdate()
		{
			if (!this.Initialised
				|| this.NumMosaicStartPtX == null
				|| this.NumMosaicStartPtY == null)
			{
				return;
			}

			// Blinker indices count from 1, while the calibration calls count from 0.
			int slide = this.ScanningTemplate.BlinkerField.SlideNo - 1;
			int u = this.ScanningTemplate.BlinkerField.WellX - 1;
			int v = this.ScanningTemplate.BlinkerField.WellY - 1;

			// A Mosaic application calibrates only the current well. Other application types apply
			// the same points to all wells of the slide.
			if (EAPPLICATIONTYPE.Mosaic == this.ScanningTemplate.ApplicationType)
			{
				this.ScanningTemplate.MosaicCalibrationImageStartXToWell(slide,u,v,Convert.ToDouble(this.NumMosaicStartPtX.Value));
				this.ScanningTemplate.MosaicCalibrationImageStartYToWell(slide,u,v,Convert.ToDouble(this.NumMosaicStartPtY.Value));
				
				this.ScanningTemplate.MosaicCalibrationImageEndXToWell(slide,u,v,Convert.ToDouble(this.NumMosaicEndPtX.Value));
				this.ScanningTemplate.MosaicCalibrationImageEndYToWell(slide,u,v,Convert.ToDouble(this.NumMosaicEndPtY.Value));
			}
			else
			{
				this.ScanningTemplate.MosaicCalibrationImageStartXToAllWells(slide,Convert.ToDouble(this.NumMosaicStartPtX.Value));
				this.ScanningTemplate.MosaicCalibrationImageStartYToAllWells(slide,Convert.ToDouble(this.NumMosaicStartPtY.Value));

				this.ScanningTemplate.MosaicCalibrationImageEndXToAllWells(slide,Convert.ToDouble(this.NumMosaicEndPtX.Value));
				this.ScanningTemplate.MosaicCalibrationImageEndYToAllWells(slide,Convert.ToDouble(this.NumMosaicEndPtY.Value));
			}
		}

		protected void OnButtonMoveToMosaicImgStartPointClick(object sender, EventArgs e)
		{
			if (this.NumMosaicStartPtX != null && this.NumMosaicStartPtY != null && this.Initialised)
			{
				// Z is taken from field [0][0][0][0][0].
				SetStagePos((double)this.NumMosaicStartPtX.Value, (double)this.NumMosaicStartPtY.Value, ScanningTemplate.Matrix.Data[0][0][0][0][0].FieldZCoordinate);
			}
		}

		protected void OnButtonMoveToMosaicImgEndPointClick(object sender, EventArgs e)
		{
			if (this.NumMosaicEndPtX != null && this.NumMosaicEndPtY != null && this.Initialised)
			{
				SetStagePos((double)this.NumMosaicEndPtX.Value, (double)this.NumMosaicEndPtY.Value, ScanningTemplate.Matrix.Data[0][0][0][0][0].FieldZCoordinate);
			}
		}


		/// <summary>
		/// Takes X/Y in micrometres and writes metres to the stage, so 1500 becomes 0.0015. Z is
		/// written unscaled, as the caller passes it.
		/// </summary>
		private void SetStagePos(double posDevX, double posDevY, double posDevZ)
		{
			if (!this.Initialised)
			{
				return;
			}

			ServerStateNode_Root.Instance.Stage.PosDevX.Value = posDevX * 1E-06;
			ServerStateNode_Root.Instance.Stage.PosDevY.Value = posDevY * 1E-06;
			
			// Z moves only in the focus-map z use mode with a drive known.
			if (this.ScanningTemplate.ZUseMode == ServerStateNode_Root.Instance.Acquire.MatrixScreener.FokusMapZUseMode.Value && this.focusMapZDrive != null)
			{
				this.focusMapZDrive.CurrentPosition.Value = posDevZ;
			}
			
			this.observer.Update();
		}
		
		/// <summary>
		/// Passes the stage's per-axis limits to the template. The lists hold X, Y and Z at indices
		/// 0, 1 and 2.
		/// </summary>
		protected void UpdateStageLimits()
		{
			if(!this.Initialised)
			{
				return;
			}
			#region Update XY-Values of stage

			Array posDevMinList = ServerStateNode_Root.Instance.Stage.PosDevMinList.Value;
			Array posDevMaxList = ServerStateNode_Root.Instance.Stage.PosDevMaxList.Value;

			// Fewer than three entries in either list leaves the template's limits untouched.
			if (posDevMinList.Length < 3 || posDevMaxList.Length < 3)
			{
				return;
			}

			double tempDevMinX = (double)posDevMinList.GetValue(0);
			double tempDevMaxX = (double)posDevMaxList.GetValue(0);
			double tempDevMinY = (double)posDevMinList.GetValue(1);
			double tempDevMaxY = (double)posDevMaxList.GetValue(1);
			double tempDevMinZ = (double)posDevMinList.GetValue(2);
			double tempDevMaxZ = (double)posDevMaxList.GetValue(2);

			this.ScanningTemplate.SetDriveMovingRangeLimits(tempDevMinX, tempDevMaxX, tempDevMinY, tempDevMaxY, tempDevMinZ, tempDevMaxZ);

			#endregion
		}

		/// <summary>
		/// X/Y-only variant: micrometres in, metres out, and z untouched.
		/// </summary>
		private void SetStagePos(double posDevX, double posDevY)
		{
			if (!this.Initialised)
			{
				return;
			}
			ServerStateNode_Root.Instance.Stage.PosDevX.Value = posDevX * 1E-06;
			ServerStateNode_Root.Instance.Stage.PosDevY.Value = posDevY * 1E-06;
			observer.Update();
		}
		private void OnButtonMoveToStartPtXYClick()
		{
			if (this.NumStartPtX != null && this.NumStartPtY != null && this.Initialised)
			{
				SetStagePos((double)this.NumStartPtX.Value, (double)this.NumStartPtY.Value, ScanningTemplate.Matrix.Data[0][0][0][0][0].FieldZCoordinate);
			}
		}

		protected void OnButtonMoveToFieldXY(object sender, EventArgs e)
		{
			if (this.NumStartPtX != null
				&& this.NumStartPtY != null
				&& this.NumDistanceFieldX != null
				&& this.NumDistanceFieldY != null)
			{
				// The target is the start point plus the learned field distance, in micrometres,
				// with z taken from the first field.
				SetStagePos((double)this.NumStartPtX.Value + (double)this.NumDistanceFieldX.Value,
					(double)this.NumStartPtY.Value + (double)this.NumDistanceFieldY.Value, ScanningTemplate.Matrix.Data[0][0][0][0][0].FieldZCoordinate);
			}
		}

		protected void OnButtonMoveToWellXY(object sender, EventArgs e)
		{
			if (this.NumStartPtX != null
				&& this.NumStartPtY != null
				&& this.NumDistanceWellX != null
				&& this.NumDistanceWellY != null)
			{
				SetStagePos((double)this.NumStartPtX.Value + (double)this.NumDistanceWellX.Value,
					(double)this.NumStartPtY.Value + (double)this.NumDistanceWellY.Value, ScanningTemplate.Matrix.Data[0][0][0][0][0].FieldZCoordinate);
			}
		}

		protected void OnButtonSetAllZZeroClick(object sender, EventArgs e)
		{
			// Moves the focus-map drive to 0. Without a drive the click does nothing.
			if (this.focusMapZDrive == null)
			{
				return;
			}

			this.focusMapZDrive.CurrentPosition.Value = 0;
			this.observer.Update();
		}

		
		/// <summary>
		/// Gibt eine Meldung über die CAM-Pausierung aus.
		/// </summary>
		private static void ShowCAMPauseInfo()
		{
			// A non-zero pause reason opens a new non-modal info form each time the reason
			// changes.
			EATLWaitReason WaitReason = (EATLWaitReason)ServerStateNode_Root.Instance.Acquire.MatrixScreener.ExperimentExecutionPausingReason.Value;
			if (WaitReason != 0)
			{
				FormATLExperimentPausingInfo atlExperimentPausingInfo = new FormATLExperimentPausingInfo();
				atlExperimentPausingInfo.Show();
			}
		}

		/// <summary>
		/// Gibt eine Meldung über einen FCS-Stopp aus.
		/// </summary>
		private static void ShowFCSBleachingInfo()
		{
			// Opens a progress form each time bleaching is reported as running.
			bool BleachingInfo = ServerStateNode_Root.Instance.Acquire.MatrixScreener.IsFCSBleachingRunning.Value;
			if (BleachingInfo)
			{
				FormFCSProgressInfo fcsProgress = new FormFCSProgressInfo();
				fcsProgress.Show();
			}
		}


		/// <summary>
		/// Timing state for one run. ElapsedTime is the clock value at the last loop boundary and
		/// LoopTime is the measured length of the last loop. timeToNextLoop and
		/// timeToNextLoopCaptured hold the received pause and the clock value when it arrived.
		/// </summary>
		private double ElapsedTime;
		private double LoopTime;
		private double timeToNextLoop;
		private double timeToNextLoopCaptured;

		/// <summary>
		/// Aktualisiert die Dialogelementen zum Zwischenzeiten des CAMs.
		/// </summary>
		private void UpdateLoopTime()
		{
			if (!Initialised)
			{
				return;
			}

			double CurrentElapsedTime = ModuleATLLiveTimeClock.ElapsedTime;

			// The loop time is the clock difference between two PauseWaitTime notifications. For
			// example, 120 at the previous one and 195 now give a loop time of 75.
			this.LoopTime = CurrentElapsedTime - this.ElapsedTime;
			ElapsedTime = CurrentElapsedTime;
			this.UpdateEstimatedRuntime();

			// RunningLoop is reduced by one before it is sent to the CAM clients.
			this.ScanningTemplate.SendCAMCurrentLoopStatus((int)ServerStateNode_Root.Instance.Acquire.MatrixScreener.RunningLoop.Value - 1);

			// needed to adjust timeline
			this.timeToNextLoopCaptured = ModuleATLLiveTimeClock.ElapsedTime;
			// The pause length and the moment it arrived drive the countdown in MonitorUpdateTick.
			this.timeToNextLoop = ServerStateNode_Root.Instance.Acquire.MatrixScreener.PauseWaitTime.Value;

			// Run time per loop is shown as the template interval minus the pause.
			this.Monitor.ValueRunTimePerLoop = FormatTime(this.ScanningTemplate.ExperimenTimeDistance - this.timeToNextLoop);

			this.UpdateMonitor();

			if (this.AdjustRepeatTime != null)
			{
				// Subscribers receive the measured loop time truncated to an int.
				this.AdjustRepeatTime((int)LoopTime);
			}
		} // !UpdateLoopTime()

		/// <summary>
		/// Formatiere den gegebenen Wert in Stunden, Minuten und Sekunden.
		/// </summary>
		/// <param name="time">Die zu formatierende Zeit.</param>
		/// <returns>Zeitstring.</returns>
		private static string FormatTime(double time)
		{
			// Splits seconds into hours, minutes and seconds, two digits each. For example, 3725
			// gives "01 h : 02 min : 05 s".
			double CurrentHour = Math.Floor(time / 3600);
			double CurrentMin = Math.Floor((time - CurrentHour * 3600) / 60);
			double CurrentSec = Math.Floor(time - (CurrentHour * 3600 + CurrentMin * 60));

			return string.Format(CultureInfo.CurrentCulture, "{0} h : {1} min : {2} s", CurrentHour.ToString("00"), CurrentMin.ToString("00"), CurrentSec.ToString("00"));
		}

		/// <summary>
		/// Aktualisiert die Geschätzte Gesamtscanzeit.
		/// </summary>
		private void UpdateEstimatedRuntime()
		{
			if (!this.Initialised)
			{
				return;
			}

			try
		    {
				// Each loop is counted at the longer of the planned interval and the measured loop
				// time. The remaining time is that length times the loop count minus the elapsed
				// time, never below 0. With interval 60, loop 75, 10 loops and 300 elapsed: 750 −
				// 300 = 450, shown as "00 h : 07 min : 30 s".
				double divisor = Math.Max((double)this.ScanningTemplate.ExperimenTimeDistance, this.LoopTime);
				if (divisor > 0)
				{
					this.Monitor.ValueEstimatedRunTime = FormatTime(Math.Max(0,((divisor * this.ScanningTemplate.ExperimentLoopCount)) - ModuleATLLiveTimeClock.ElapsedTime));
				}
			}
			catch (Exception e)
			{
				DebugTracer tracer = new DebugTracer();
				tracer.Write(e);
				tracer.Trace();
			}
		}

		/// <summary>
		/// Erzeugt die zeitliche Aktualisierung zwischen den Loops.
		/// </summary>
		/// <param name="sender">Unbenutzbar.</param>
		/// <param name="e">Unbenutzbar.</param>
		private void MonitorUpdateTick(Object sender, EventArgs e)
		{
			if (!this.Initialised)
			{
				return;
			}

			try
		    {
				// The countdown is the pause minus the time since it arrived. A pause of 30
				// received at clock 100, with the clock now at 112, gives 18; zero or less shows
				// "-".
				double timeUntilNextScan = this.timeToNextLoop - (ModuleATLLiveTimeClock.ElapsedTime - this.timeToNextLoopCaptured);
				this.Monitor.ValueTimeUntilNextScan = timeUntilNextScan > 0 ? FormatTime(timeUntilNextScan) : "-";

				this.Monitor.ValueTotalRunTime = FormatTime(ModuleATLLiveTimeClock.ElapsedTime);

				this.UpdateEstimatedRuntime();
			}
			catch (Exception err)
			{
				DebugTracer tracer = new DebugTracer();
				tracer.Write(err);
				tracer.Trace();
			}
		}

		private void ResetTime()
		{
			// The chained assignment zeroes the shared live clock and all timing fields, so the
			// next loop time is measured from 0.
			ModuleATLLiveTimeClock.ElapsedTime = this.LoopTime = this.ElapsedTime = this.timeToNextLoopCaptured = this.timeToNextLoop = 0;
		}

		/// <summary>
		/// Aktualisierung der Monitor-Anzeige.
		/// </summary>
		private void UpdateMonitor()
		{
			// Fills the Monitor from the blinker field and the CAM counters while a scan runs, and
			// resets its displays when idle. Three bars track frames, loops and the current
			// element. The current-element bar depends on the CAM level and on how that level
			// changed since the previous pass.
			if(!Initialised)
			{
				return;
			}

			try
			{
				// die momentan aktualisierte ZUordnung
				ScanField blinkerField = this.ScanningTemplate.BlinkerField;
				EScanState scanState = (EScanState)ServerStateNode_Root.Instance.Acquire.ScanState.Value;

				this.Monitor.ValueTotalCountOfFields = string.Format("{0} assigned / {1} total",
					this.ScanningTemplate.TotalAssignedJobs,
					this.ScanningTemplate.TotalCountOfFields);

				// Any state other than idle counts as running. Without a blinker field, nothing
				// beyond the field count is shown.
				if (EScanState.eScanIdle != scanState)
				{
					if (null == blinkerField)
					{
						return;
					}

					//
					// Monitor aktualisieren
					//
					bool fieldSwitch = this.lastScanedFieldX != blinkerField.FieldX
						|| this.lastScanedFieldY != blinkerField.FieldY
						|| this.lastScanedWellX != blinkerField.WellX
						|| this.lastScanedWellY != blinkerField.WellY;

					// Stored after the comparison, so the next pass detects the following switch.
					this.lastScanedFieldX = blinkerField.FieldX;
					this.lastScanedFieldY = blinkerField.FieldY;
					this.lastScanedWellX = blinkerField.WellX;
					this.lastScanedWellY = blinkerField.WellY;

					this.Monitor.ValueCurrentField = string.Format("[x, y] = [{0}, {1}]",
						blinkerField.FieldX, blinkerField.FieldY);
					this.Monitor.ValueCurrentWell = string.Format("[u, v] = [{0}, {1}]",
						blinkerField.WellX, blinkerField.WellY);

					string camJob = ServerStateNode_Root.Instance.Acquire.MatrixScreener.RunningCAMJob.Value;
					int camlevel = ServerStateNode_Root.Instance.Acquire.MatrixScreener.RunningCAMLevel.Value;
					// At CAM level 0, the blinker's own job is added in brackets when it differs
					// from the running CAM job. At higher levels only the CAM job is shown.
					bool samesize = camlevel > 0 || blinkerField.JobName == camJob;

					this.Monitor.ValueScanJob = samesize ? camJob : camJob + " (" + blinkerField.JobName + ")";

					this.Monitor.ValueCurrentXPosition = Math.Round(blinkerField.FieldXCoordinate * 1000000, 2).ToString("0.00 µm", this.formatter);
					this.Monitor.ValueCurrentYPosition = Math.Round(blinkerField.FieldYCoordinate * 1000000, 2).ToString("0.00 µm", this.formatter);
					// Without a drive, the field's planned z is shown; with one, the drive's
					// measured hardware position.
					if (null == this.focusMapZDrive)
					{
						this.Monitor.ValueCurrentZPosition = Math.Round(blinkerField.FieldZCoordinate * 1000000, 2).ToString("0.00 µm", this.formatter);
					}
					else
					{
						this.Monitor.ValueCurrentZPosition = Math.Round((double)this.focusMapZDrive.CurrentHardwarePosition.Value * 1000000, 2).ToString("0.00 µm", this.formatter);
					}

					this.Monitor.LoopStatusBarMinimum = 0;
					this.Monitor.CAMLevel = (CAMLEVEL)camlevel;
					// The loop bar counts whole-pattern loops at level 0, and first-level or
					// second-level CAM loops at levels 1 and 2.
					switch (camlevel)
					{
						case 0:
							this.Monitor.LoopStatusBarMaximum = this.ScanningTemplate.ExperimentLoopCount;
							this.Monitor.LoopStatusBarValue = (double)ServerStateNode_Root.Instance.Acquire.MatrixScreener.RunningLoop.Value;
							break;
						case 1:
							this.Monitor.LoopStatusBarMaximum = (double)ServerStateNode_Root.Instance.Acquire.MatrixScreener.FirstLevelCAM_LoopCount.Value;
							this.Monitor.LoopStatusBarValue = (double)ServerStateNode_Root.Instance.Acquire.MatrixScreener.RunningFirstLevelCAM_Loop.Value;
							break;
						case 2:
							this.Monitor.LoopStatusBarMaximum = (double)ServerStateNode_Root.Instance.Acquire.MatrixScreener.SecondLevelCAM_LoopCount.Value;
							this.Monitor.LoopStatusBarValue = (double)ServerStateNode_Root.Instance.Acquire.MatrixScreener.RunningSecondLevelCAM_Loop.Value;
							break;
						default:
							break;
					}

					this.Monitor.LoopStatusBarShowPercent = false;
					this.UpdateFrameCount();

					this.Monitor.CurrentStatusBarMinimum = 0;
					this.Monitor.CurrentStatusBarShowPercent = false;
					switch (camlevel)
					{
						case 0:
							this.Monitor.CurrentStatusBarMaximum = this.ScanningTemplate.TotalAssignedJobs;
							// Coming back from a CAM level resumes after the stored element. At
							// the end the bar wraps to 0, and within level 0 each field switch
							// adds one. For example, a value of 2 out of 5 becomes 3, and a value
							// of 5 becomes 0.
							if (this.lastCamLevel > 0)
							{
								this.Monitor.CurrentStatusBarValue = this.currentElementPos + 1;
							}
							if (this.Monitor.CurrentStatusBarValue >= this.Monitor.CurrentStatusBarMaximum)
							{
								this.Monitor.CurrentStatusBarValue = 0;
							}
							else if (fieldSwitch && this.lastCamLevel == 0)
							{
								this.Monitor.CurrentStatusBarValue += 1;
							}
							// Remembers the level-0 position for the return from a CAM level.
							this.currentElementPos = (int)this.Monitor.CurrentStatusBarValue;
							break;
						case 1:
							this.Monitor.CurrentStatusBarMaximum = (double)ServerStateNode_Root.Instance.Acquire.MatrixScreener.FirstLevelCAM_ElementCount.Value;
							// Entering level 1 from level 2 starts at 0. Entering from level 0
							// starts at −1, which the increment below turns into 0 for the first
							// element.
							if (this.lastCamLevel > 1)
							{
								this.Monitor.CurrentStatusBarValue = 0;
							}
							else if (this.lastCamLevel == 0)
							{
								this.Monitor.CurrentStatusBarValue = -1;
							}
							if (this.Monitor.CurrentStatusBarValue >= this.Monitor.CurrentStatusBarMaximum)
							{
								this.Monitor.CurrentStatusBarValue = 0;
							}
							else if (fieldSwitch || this.lastCamLevel != 1)
							{
								this.Monitor.CurrentStatusBarValue += 1;
							}
							break;
						case 2:
							this.Monitor.CurrentStatusBarMaximum = (double)ServerStateNode_Root.Instance.Acquire.MatrixScreener.SecondLevelCAM_ElementCount.Value;
							// Entering level 2 from a lower level starts at −1, and the increment
							// makes it 0.
							if (this.lastCamLevel < 2)
							{
								this.Monitor.CurrentStatusBarValue = -1;
							}
							if (this.Monitor.CurrentStatusBarValue >= this.Monitor.CurrentStatusBarMaximum)
							{
								this.Monitor.CurrentStatusBarValue = 0;
							}
							else if (fieldSwitch || this.lastCamLevel < 2)
							{
								this.Monitor.CurrentStatusBarValue += 1;
							}
							break;
					}
					// Stored last, after both switches have compared against the previous level.
					this.lastCamLevel = camlevel;
				}
				else
				{
					// Anzeigewerte zurücksetzen.
					this.Monitor.ValueTotalCountOfImages = "-";
					// When idle, the text fields are reset to "-" and all bars to 0.
					this.Monitor.ValueScanJob = "-";
					this.Monitor.ValueCurrentField = "-";
					this.Monitor.ValueCurrentWell = "-";
					
					this.Monitor.WholeStatusBarValue = 0;
					this.Monitor.LoopStatusBarValue = 0;
					this.Monitor.CurrentStatusBarValue = 0;

					this.Monitor.ValueEstimatedRunTime = "-";
				}
			}
			catch (Exception e)
			{
				DebugTracer tracer = new DebugTracer();
				tracer.Write(e);
				tracer.Trace();
			}
		} //!UpdateMonitor()

		/// <summary>
		/// Zählt aktuelle Bilder in den Monitor zu.
		/// </summary>
		private void UpdateFrameCount()
		{
			if (!this.Initialised)
			{
				return;
			}

			// The total frame count is the frames done plus the frames remaining. The bar is set
			// only when that sum is positive; otherwise the text reads "0 / 0".
			if (ServerStateNode_Root.Instance.Acquire.ATL.RemainingFrames.Value
				+ ServerStateNode_Root.Instance.Acquire.ATL.FrameCount.Value
				> 0)
			{
				this.Monitor.WholeStatusBarMaximum = (double)
					(ServerStateNode_Root.Instance.Acquire.ATL.RemainingFrames.Value
					+ ServerStateNode_Root.Instance.Acquire.ATL.FrameCount.Value);
				this.Monitor.WholeStatusBarMinimum = 0;
				// The bar shows the frame in progress: with 4 done out of 10 it shows 5, while the
				// text reads "4 / 10".
				this.Monitor.WholeStatusBarValue = ServerStateNode_Root.Instance.Acquire.ATL.FrameCount.Value + 1;
				this.Monitor.WholeStatusBarShowPercent = true;
			}

			this.Monitor.ValueTotalCountOfImages = string.Format("{0} / {1}"
				, ServerStateNode_Root.Instance.Acquire.ATL.FrameCount.Value
				, (ServerStateNode_Root.Instance.Acquire.ATL.RemainingFrames.Value
				+ ServerStateNode_Root.Instance.Acquire.ATL.FrameCount.Value));
		}


		/// <summary>
		/// Wird zum Starten des Scans verwenet, wenn der Nutzer auf Start klickt.
		/// </summary>
		/// <param name="sender">Unbenutzbar.</param>
		/// <param name="e">Unbenutzbar.</param>
		protected void OnButtonStartScanClick(Object sender, EventArgs e)
		{
			this.StartScan();
		}
		/// <summary>
		/// Wird zum Starten des Kalibrierungsscans verwendet.
		/// </summary>
		/// <param name="sender">Unbenutzbar.</param>
		/// <param name="e">Unbenutzbar.</param>
		protected void OnButtonStartCalibrationScanClick(Object sender, EventArgs e)
		{
			// Calibration scan: the clock is reset, the template's mosaic calibration fields are
			// sent as the positions definition, and the screener starts only if that send
			// succeeded.
			if (!this.Initialised)
			{
				return;
			}

			this.ResetTime();

			if (this.UpdateMosaicFields(this.ScanningTemplate.GetMosaicCalibrationFields()))
			{
				this.StartMatrixSreener();
			}
		}

		/// <summary>
		/// Wird zur Übergabe der aktuellen Jobdaten verwendet.
		/// </summary>
		private void MatrixJobListDelivery()
		{
			if (!this.Initialised)
			{
				return;
			}

			try
			{
				// Builds the job table the template uses to resolve block IDs during the run.
				// Blocks whose Type holds 7 are flagged as patterns.
				List<ServerStateNode_ATL_BlockInfo> blockList = LDMHelper.GetFilteredBlockList(true);
				
				CurrentJobData[] jobdata = new CurrentJobData[blockList.Count];
				int counter = 0;
				foreach (ServerStateNode_ATL_BlockInfo block in blockList)
				{
					jobdata[counter] = new CurrentJobData();
					jobdata[counter].IsPattern = 7 == block.Type.Value;
					jobdata[counter].JobID = block.BlockID.Value;
					jobdata[counter++].JobName = block.Name.Value;
				}

				this.ScanningTemplate.SetJobIDData(jobdata);
			}
			catch (Exception e)
			{
				DebugTracer tracer = new DebugTracer();
				tracer.Write(e);
				tracer.Trace();
			}
		}


		/// <summary>
		/// Startet die Matrixaufnahme.
		/// </summary>
		private void StartMatrixSreener()
		{
			// The job data is delivered first, so the template knows all blocks before the start.
			// The CAM start notice is sent after the command.
			this.MatrixJobListDelivery();
			Command_ATL_Block_StartMatrixScreener startScan = new Command_ATL_Block_StartMatrixScreener();
			startScan.ID = 0;
			startScan.CurrentDCObjectID = 0;
			LMSCommand.Do = startScan;
			if (this.Initialised)
			{
				this.ScanningTemplate.SendCAMScanStart();
			}
		}

		/// <summary>
		/// Wird zum Starten der Aufnahme über die GUI verwendet.
		/// </summary>
		private void StartScan()
		{
			// The clock is reset before the Initialised check, so even a refused start zeroes the
			// timers.
			ResetTime();
			if (!this.Initialised)
			{
				return;
			}
			
			DateTime dt = DateTime.Now;
			// The start time is shown as day.month.year | hour:minute:second, with each part
			// zero-padded.
			this.Monitor.ValueStartTimeOfScan =
				string.Format("{0:#00}.{1:#00}.{2:#0000}  |  {3:#00}:{4:#00}:{5:#00}",
				dt.Day, dt.Month, dt.Year, dt.Hour, dt.Minute, dt.Second);

			if (this.ScanningTemplate.IsJobAssigned())
			{
				Command_ATL_MatrixScreener_SetPositionsDefinition camSet = new Command_ATL_MatrixScreener_SetPositionsDefinition();
				camSet.eMSDefinitionMode = Command_ATL_MatrixScreener_SetPositionsDefinition.MatrixScreenerDefinitionMode.eMSDefinitionMode_SetMatrixScreener;
				// Sends the full scan pattern (nCreatePattern 1) for the AF job before the start
				// command.
				camSet.Definition = this.XmlFocusMap(1);
				camSet.BlockID = (uint)this.ScanningTemplate.AutofocusJobID;
				LMSCommand.Do = camSet;

				this.StartMatrixSreener();
			}
			else
			{
				RALVONOMessageBox.Show("Please assign at least one job.", "Error");
			}
		}

		/// <summary>
		/// Wird zum Starten der Aufnahme von AF-Bildern verwendet.
		/// </summary>
		private void StartAFMapScan()
		{
			// Sends the AF map pattern (nCreatePattern 0) in AF map mode, then starts the map for
			// the selected experiment element.
			Command_ATL_MatrixScreener_SetPositionsDefinition camSet = new Command_ATL_MatrixScreener_SetPositionsDefinition();
			camSet.eMSDefinitionMode = Command_ATL_MatrixScreener_SetPositionsDefinition.MatrixScreenerDefinitionMode.eMSDefinitionMode_SetAFMap;
			camSet.Definition = this.XmlFocusMap(0);
			camSet.BlockID = (uint)this.ScanningTemplate.AutofocusJobID;
			LMSCommand.Do = camSet;

			Command_StartMatrixScreenerAutoFocusMap afmap = new Command_StartMatrixScreenerAutoFocusMap();
			afmap.CurrentDCObjectID = ExpTreeSubjectNode.Instance.SelectedElementID.Value;

			LMSCommand.Do = afmap;
		}

		void SyncAllBlocksToAFJob()
		{
			Command_ATL_MatrixScreener_SyncAllBlocksToAFJob syncAll = new Command_ATL_MatrixScreener_SyncAllBlocksToAFJob();
			syncAll.AFBlockID = (uint)this.ScanningTemplate.AutofocusJobID;
			// The AF offset is sent in metres only when it is enabled, so 5 becomes 5E-06;
			// otherwise 0 is sent.
			syncAll.dblAFOffset = this.ScanningTemplate.EnableAutoFocusDZOffset ? (this.ScanningTemplate.AutoFocusDzOffset * 1E-06) : 0;
			LMSCommand.Do = syncAll;
		}

		/// <summary>
		/// Wird zum Stoppen des Scans verwendet.
		/// </summary>
		/// <param name="sender">Unbenutzbar.</param>
		/// <param name="e">Unbenutzbar.</param>
		protected void OnButtonStopScanClick(object sender, EventArgs e)
		{
			StopScan();
		}

		/// <summary>
		/// Wird zum Pausieren des Scans verwendet.
		/// </summary>
		/// <param name="sender">Unbenutzbar.</param>
		/// <param name="e">Unbenutzbar.</param>
		protected void OnButtonPauseScanClick(object sender, EventArgs e)
		{
			this.PauseScan();
		}

		/// <summary>
		/// Versucht den Scan zu pausieren.
		/// </summary>
		private void PauseScan()
		{
			// The pause is sent even without a template. CAM clients are told only when a template
			// exists.
			LMSCommand.Do = new Command_ATL_Block_Pause();

			if (this.Initialised)
			{
				ScanningTemplate.SendCAMScanPause();
			}
		}

		/// <summary>
		/// Übergibt den neuen Fokussuchbereich an das LDM.
		/// </summary>
		/// <param name="sender">Unbenutzbar.</param>
		/// <param name="e">Unbenutzbar.</param>
		protected void OnFocusRangeChanged(Object sender, EventArgs e)
		{
			// Edits are ignored while a pattern is loading, before the wizard allows job changes,
			// and when the AF controls are missing.
			if (!LDMHelper.IsMatrixPatternSelected
				|| !this.Initialised
				|| this.NumAFScanRange == null || this.ComboBoxAFJob == null || IsLoadingLDMPattern
				|| !canDoChangeJobForLiveScanning)
			{
				return;
			}

			ComboItem item = this.ComboBoxAFJob.SelectedItem as ComboItem;
			if (item == null)
			{
				return;
			}

			ServerStateNode_ATL_SequenceBlockInfo activeBlock = LDMHelper.GetSelectedBlock();
			// Selects the AF job's block without activating it, writes the range, then restores
			// the previously selected block.
			LDMHelper.SelectWithoutActivating = true;
			// Blocks UpdateFocusRange while the selection is switched, so the range being written
			// is not copied back into the control.
			this.ignoreJobSelection = true;
			if (LDMHelper.SelectBlock(LDMHelper.GetBlockByName(item.Name)))
			{
				// The decimal is truncated to an int, so 12.7 becomes 12.
				ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.FocusRange.Value = (int)NumAFScanRange.Value;
				observer.Update();

				LDMHelper.SelectBlock(activeBlock);
			}
			LDMHelper.SelectWithoutActivating = false;
			this.ignoreJobSelection = false;
		}

		/// <summary>
		/// Wird zum dem aktivieren des Live-Modus verwendet.
		/// </summary>
		/// <param name="sender">Unbenutzbar.</param>
		/// <param name="e">Unbenutzbar.</param>
		protected void OnButtonLiveClick(object sender, EventArgs e)
		{
			// Toggles live mode. A scan in any non-idle state is stopped; an idle one starts live
			// acquisition for the selected experiment element.
			EScanState eScanState = (EScanState)ServerStateNode_Root.Instance.Acquire.ScanState.Value;

			if (EScanState.eScanIdle != eScanState)
			{
				Command_StopAcquiring stop = new Command_StopAcquiring();
				stop.PostDo();
			}
			else
			{
				if (this.canDoChangeJobForLiveScanning)
				{
					bool selectLive = this.ScanningTemplate.SelectedScanJobIsLiveImage;
				}

				int currentDCObjectID = ExpTreeSubjectNode.Instance.SelectedElementID.Value;

				Command_StartLiveAcquiring average = new Command_StartLiveAcquiring();
				average.CurrentDCObjectID = currentDCObjectID;
				average.DoNotLookForExperiment = false;

				average.DoIfScanIdle();
			}
		}

		void UpdateScanningTemplateCorringValues()
		{
			if (!Initialised)
			{
				return;
			}
			// The objective in the current slot supplies the correction ring limits. If that slot
			// yields no objective info, the template keeps its old values.
			ServerStateNode_ObjectiveInfo objInfo = ServerStateNode_Root.Instance.Microscope.ObjectiveList[(int)ServerStateNode_Root.Instance.Microscope.SlotPosition.Value] as ServerStateNode_ObjectiveInfo;
			if (null!=objInfo)
			{
				ScanningTemplate.MotorizedCorrRing.Angle = ServerStateNode_Root.Instance.Microscope.CurrentMotCorrPos.Value;
				ScanningTemplate.MotorizedCorrRing.AngleMin = objInfo.MotCorrMin.Value;
				ScanningTemplate.MotorizedCorrRing.AngleMax = objInfo.MotCorrMax.Value;
			}
		}

		private void UpdateFromScanningTemplateCorringValues(CAMMotorizedCorrRingObject motorizedCorrRingObject)
		{
			// Writes the CAM-requested correction ring angle to the microscope.
			ServerStateNode_Root.Instance.Microscope.CurrentMotCorrPos.Value = motorizedCorrRingObject.Angle;
			observer.Update();
		}

		public void SyncMatrixLdmafJobSelection()
		{
			// Brings the server's block selection in line with the template. The AF job is
			// prepared, then the selection goes to the current live scan job, the stored live scan
			// job, or the AF job.
			if (!this.Initialised
				|| 0 == this.ScanningTemplate.AutofocusJobID)
			{
				return;
			}

			try
			{
				// Falls sich der Z-Wert geändert hat während der Dialog nicht sichtbar ist, updaten
				if (this.ScanningTemplate.ZUseMode == 0)
				{
					// Refreshes the focus-map drive when the template's z use mode is 0.
					this.UpdateFocusMapZDriveChanged();
				}
				
				LDMHelper.PrepareJobAsMatrixAFJob((uint)this.ScanningTemplate.AutofocusJobID);

				if (this.canDoChangeJobForLiveScanning)
				{
					ServerStateNode_ATL_SequenceBlockInfo selectedBlock = LDMHelper.GetSelectedBlock();

					// A scannable, non-AF block that is selected while the template's job is a
					// live image becomes that job in the matrix app's list.
					if (!LDMHelper.BlockIsAutoFocus(selectedBlock) && LDMHelper.BlockIsScanable(selectedBlock)
						&& this.ScanningTemplate.SelectedScanJobIsLiveImage)
					{
						EJOBTYPE type = LDMHelper.GetMatrixJobType(selectedBlock);
						this.ScanningTemplate.UpdateJobListInMatrixApp((int)selectedBlock.BlockID.Value, selectedBlock.Name.Value, type);
					}
					else
					{
						bool selectAFBlock = true;

						// Otherwise the stored live scan job is selected if it exists, and the AF
						// job if it does not.
						if (this.ScanningTemplate.SelectedScanJobIsLiveImage)
						{
							ServerStateNode_ATL_SequenceBlockInfo scanJob = LDMHelper.GetBlockByID(this.ScanningTemplate.SelectedScanJobID);
							if (scanJob != null)
							{
								selectAFBlock = false;
								LDMHelper.SelectBlock(scanJob);
							}
						}
						if (selectAFBlock)
						{
							LDMHelper.SelectBlock(LDMHelper.GetBlockByID((uint)this.ScanningTemplate.AutofocusJobID));
						}
					}
				}
			}
			catch (Exception e)
			{
				DebugTracer tracer = new DebugTracer();
				tracer.Write(e);
				tracer.Trace();
			}
		}

		/// <summary>
		/// Wird zum Ändern des Autofokus-Jobs verwendet.
		/// </summary>
		/// <param name="sender">Unbenutzbar.</param>
		/// <param name="e">Unbenutzbar.</param>
		protected void OnAutofocusJobSelectionChanged(object sender, EventArgs e)
		{
			try
			{
				// Ignored while a pattern is loading, so refilling the combo during a load cannot
				// change the AF job.
				if (!this.Initialised || this.ComboBoxAFJob == null || IsLoadingLDMPattern)
				{
					return;
				}

				ComboItem item = this.ComboBoxAFJob.SelectedItem as ComboItem;
			
				if (item != null
					&& this.ScanningTemplate.AutofocusJobID != (int)(uint)item.ID
					&& null != item.ID)
				{
					this.ScanningTemplate.AutofocusJobID = (int)(uint)item.ID;
					
					// A different AF block is prepared and selected on the server. When it is
					// already selected, the adjust, trigger, rotation and focus-range controls are
					// refreshed directly.
					if (LDMHelper.GetSelectedBlock().BlockID.Value != (uint)item.ID)
					{
						LDMHelper.PrepareJobAsMatrixAFJob(LDMHelper.GetBlockByID((uint)item.ID).BlockID.Value);
						LDMHelper.SelectBlock(LDMHelper.GetBlockByID((uint)item.ID));
					}
					else
					{
						UpdateManualAdjustment();
						UpdateTriggers();
						UpdateScanRotation();
						UpdateFocusRange();
					}
				}
			}
			catch (Exception err)
			{
				DebugTracer tracer = new DebugTracer();
				tracer.Write(err);
				tracer.Trace();
			}
		}

		protected void OnTrackingJobSelectionChanged(Object sender, EventArgs e)
		{
			if (!this.Initialised || this.ComboBoxTrackingJob == null)
			{
				return;
			}

			ComboItem item = this.ComboBoxTrackingJob.SelectedItem as ComboItem;

			if (item != null)
			{
				// Only the block ID is stored. It reaches the pattern XML as TrackingBlockID.
				this.ScanningTemplate.TrackingJobID = (int)(uint)item.ID;
			}
		} // !OnTrackingJobSelectionChanged()

		/// <summary>
		/// Wird zum Zuweisen des Jobs genutzt. Die aktuell selektierten Felder tragen danach den aktuell 
		/// ausgewählten Job.
		/// </summary>
		/// <param name="sender">Unbenutzbar.</param>
		/// <param name="e">Unbenutzbar.</param>
		protected void OnButtonAssignScanJobClick(object sender, EventArgs e)
		{
			if (!this.Initialised || this.JobListBox == null)
			{
				return;
			}

			ComboItem item = this.JobListBox.SelectedItem as ComboItem;

			if (item != null)
			{
				// Assigns the list's job to the fields selected in the matrix, then refreshes the
				// assigned/total count on the Monitor.
				this.ScanningTemplate.AssignJobToSelectedFields(@"C\Pattern.xyz", item.Name, (int)(uint)item.ID);
			}

			this.Monitor.ValueTotalCountOfFields = string.Format("{0} assigned / {1} total",
				this.ScanningTemplate.TotalAssignedJobs,
				this.ScanningTemplate.TotalCountOfFields);
		}

		/// <summary>
		/// Stellt sicher, dass in diesem Fall immer ein Job ausgewählt ist, der sofern er existiert
		/// angewählt wird.
		/// </summary>
		/// <param name="combo">Die Combobox.</param>
		private void ValidateAFJobSelection(ComboBox combo)
		{
			// Only the AF combo is validated; the tracking combo may stay empty or unselected.
			if (combo != this.ComboBoxAFJob)
			{
				return;
			}

			// An empty AF list unassigns the AF job. A non-empty one always ends with a selection.
			if (combo.Items.Count == 0)
			{
				this.ScanningTemplate.AutofocusJobID = 0;
			}
			if (combo.SelectedIndex == -1 && combo.Items.Count > 0)
			{
				combo.SelectedIndex = 0;
			}
		}

		protected void OnTriggerInSelectionChanged(object sender, EventArgs e)
		{
			if (!this.Initialised || this.ComboBoxTriggerIn == null)
			{
				return;
			}

			ComboItem item = this.ComboBoxTriggerIn.SelectedItem as ComboItem;

			if (item != null)
			{
				// The stored value is the raw trigger code from UpdateTriggers.
				this.ScanningTemplate.TriggerIN = (int)item.ID;
			}
		}

		protected void OnTriggerOutSelectionChanged(object sender, EventArgs e)
		{
			if (!this.Initialised || this.ComboBoxTriggerOut == null)
			{
				return;
			}

			ComboItem item = this.ComboBoxTriggerOut.SelectedItem as ComboItem;

			if (item != null)
			{
				this.ScanningTemplate.TriggerOUT = (int)item.ID;
			}
		}

		/// <summary>
		/// Startet die Erstellung einer FocusMap.
		/// </summary>
		/// <param name="sender">Unbenutzbar.</param>
		/// <param name="e">Unbenutzbar.</param>
		protected void OnButtonCreateFocusMapClick(object sender, EventArgs e)
		{
			this.StartAFMapScan();
		}

		/// <summary>
		/// Startet einen Test-Autofokus mit den eingestellten Werten.
		/// </summary>
		/// <param name="sender">Unbenutzbar.</param>
		/// <param name="e">Unbenutzbar.</param>
		protected void OnButtonTestAutofocusClick(object sender, EventArgs e)
		{
			if (!this.Initialised
				|| this.NumAFCountSlices == null
				|| this.NumAFScanRange == null)
			{
				return;
			}

			// Runs a test autofocus on the AF job with the current control values. The scan range
			// is converted from micrometres to metres, so 20 becomes 2E-05.
			Command_ATL_Block_StartMatrixScreenerTestAF testAF = new Command_ATL_Block_StartMatrixScreenerTestAF();
			testAF.CurrentDCObjectID = ExpTreeSubjectNode.Instance.SelectedElementID.Value;
			testAF.ID = (uint)this.ScanningTemplate.AutofocusJobID;
			testAF.nAFSliceCount = (int)this.NumAFCountSlices.Value;
			testAF.dblScanRange = (double)this.NumAFScanRange.Value * 1E-06;
			testAF.Do();
		}

		/// <summary>
		/// Erstellt das Xml-Dokument der FocusMap bzw. des Scan-Patterns.
		/// </summary>
		/// <param name="nCreatePattern">0 für die AF-Map, 1 für das Scan-Pattern.</param>
		/// <returns>XmlDocument</returns>
		private XmlDocument XmlFocusMap(uint nCreatePattern)
		{
			// Builds the pattern for either the AF map (0) or the scan (1). It writes the shared
			// pattern attributes, then one Matrix element per well with that well's fields.
			if (!this.Initialised)
			{
				return null;
			}

			// Resets the mosaic numbering, so the wells in this document are numbered 1, 2 and so
			// on.
			this.mosaicCounter = 0;
			EZUseMode zUseMode = (EZUseMode)this.ScanningTemplate.ZUseMode;
			XmlDocument xmlDoc = new XmlDocument();

			try
			{
				XmlElement xmePattern = xmlDoc.CreateElement("Pattern");
				xmlDoc.AppendChild(xmePattern);

				xmePattern.SetAttribute("ZUseMode", ((int)zUseMode).ToString());
				xmePattern.SetAttribute("LoopCount", this.ScanningTemplate.ExperimentLoopCount.ToString());
				xmePattern.SetAttribute("IntervalTime", this.ScanningTemplate.ExperimenTimeDistance.ToString());
				xmePattern.SetAttribute("PumpingTime", (this.ScanningTemplate.PumpTime * 0.001).ToString(defaultCultureInfo));
				xmePattern.SetAttribute("WaitTimeAfterPumping", (this.ScanningTemplate.PumpDelay * 0.001).ToString(defaultCultureInfo));
				xmePattern.SetAttribute("PumpingIntervalForAFPoints", this.ScanningTemplate.IndividualSystemData.WaterPumpIntervall.ToString());
				xmePattern.SetAttribute("UseWaterPumpForAFMap", (this.ScanningTemplate.EnablePump && this.ScanningTemplate.IndividualSystemData.EnableWaterPumpWhileAFMapScan) ? "1" : "0");
				xmePattern.SetAttribute("AFForecastMode", this.ScanningTemplate.IndividualSystemData.MakeAFForecastStatus.ToString());
				xmePattern.SetAttribute("NoMosaicGeneration", this.ScanningTemplate.IndividualSystemData.DoNotGenerateMosaicFilesAFterScan ? "1" : "0");
				xmePattern.SetAttribute("CreateMosaicViaCAMandXLIF", this.ScanningTemplate.IndividualSystemData.DoNotGenerateMosaicFilesAFterScan ? "1" : "0");
				xmePattern.SetAttribute("UseDriftCompensation", this.ScanningTemplate.EnableDrift ? "1" : "0");
				xmePattern.SetAttribute("UseTracking", this.ScanningTemplate.EnableTracking ? "1" : "0");
				xmePattern.SetAttribute("UsePump", this.ScanningTemplate.EnablePump ? "1" : "0");
				xmePattern.SetAttribute("TrackingBlockID", this.ScanningTemplate.TrackingJobID.ToString());

				// AF map patterns record whether the AF pattern crosses well borders. Scan
				// patterns add trigger settings only when triggering is enabled.
				if (0 == nCreatePattern)
				{
					bool overWellBorder = this.ScanningTemplate.AutoFocusPattern == AutoFocusPatternMethod.OverWellBorderGrid
						|| this.ScanningTemplate.AutoFocusPattern == AutoFocusPatternMethod.OverWellBorderPoints;
					xmePattern.SetAttribute("AFMapOverWellBorder", overWellBorder ? "1" : "0");
				}
				else if (this.ScanningTemplate.EnableTrigger)
				{
					xmePattern.SetAttribute("TriggerRepeateCount", this.ScanningTemplate.TriggerRepeatCycles.ToString());
					xmePattern.SetAttribute("TriggerOut", this.ScanningTemplate.TriggerOUT.ToString());
					xmePattern.SetAttribute("TriggerIn", this.ScanningTemplate.TriggerIN.ToString());
				}

				// Wells are visited with u outer and v inner. For example, 2 × 2 wells come out as
				// (0,0), (0,1), (1,0), (1,1), and get mosaic numbers 1 to 4 in that order.
				for (int u = 0; u < this.ScanningTemplate.CountOfWellsX; u++)
				{
					for (int v = 0; v < this.ScanningTemplate.CountOfWellsY; v++)
					{
						this.SetXmlMatrixWellInfo(xmlDoc, xmePattern, u, v, nCreatePattern);
					}
				}
			}
			catch (Exception e)
			{
				DebugTracer tracer = new DebugTracer();
				tracer.Write(e);
				tracer.Trace();
			}

			// If an exception occurs, it is traced and the partly built document is still
			// returned.
			return xmlDoc;
		}

		/// <summary>
		/// Labels a trigger code; codes without a case get an empty label.
		/// </summary>
		private static string GetTriggerText(BRABETIX.ETriggerQualifier eTrigger)
		{
			string showName;

			switch (eTrigger)
			{
				case ETriggerQualifier.eNoTrigger:
					showName = "None";
					break;
				case ETriggerQualifier.eInTrigger1:
					showName = "IN 1";
					break;
				case ETriggerQualifier.eInTrigger2:
					showName = "IN 2";
					break;
				case ETriggerQualifier.eInTrigger3:
					showName = "IN 3";
					break;
				case ETriggerQualifier.eInTrigger4:
					showName = "IN 4";
					break;
				case ETriggerQualifier.eOutTrigger1:
					showName = "OUT 1";
					break;
				case ETriggerQualifier.eOutTrigger2:
					showName = "OUT 2";
					break;
				case ETriggerQualifier.eOutTrigger3:
					showName = "OUT 3";
					break;
				case ETriggerQualifier.eOutTrigger4:
					showName = "OUT 4";
					break;
				case ETriggerQualifier.eOutTrigger5:
					showName = "OUT 5";
					break;
				case ETriggerQualifier.eOutTrigger6:
					showName = "OUT 6";
					break;
				case ETriggerQualifier.eOutTrigger7:
					showName = "OUT 7";
					break;
				case ETriggerQualifier.eOutTrigger8:
					showName = "OUT 8";
					break;
				case ETriggerQualifier.eInTrigger5:
					showName = "IN 5";
					break;
				case ETriggerQualifier.eInTrigger6:
					showName = "IN 6";
					break;
				default:
					showName = string.Empty;
					break;
			}

			return showName;
		}

		/// <summary>
		/// Wird zum Ausführen des Adjust verwende.
		/// </summary>
		/// <param name="camAo">CAMAdjustdObject.</param>
		private static bool ExecuteAdjustmentCommand(CAMAdjustObject camAo)
		{
			// Selects the named job first and changes nothing if that fails. Returns true only
			// when the gain, offset or pinhole call succeeds.
			MacroOperations mo = new MacroOperations();
			bool success = false;
			switch (camAo.Device)
			{
				case ECAMDEVICE.Detector:
					if (mo.LDMSelectJob(camAo.Experiment))
					{
						// The channel name is built from the number, so 2 gives "eChannel2".
						string DetUnitChannel = string.Format("eChannel{0}", camAo.Number);
						switch (camAo.Property)
						{
							case ECAMPROPERTY.Gain:
								success = mo.SetDetectionUnitGain(DetUnitChannel, camAo.Value);
								break;
							case ECAMPROPERTY.Offset:
								success = mo.SetDetectionUnitOffset(DetUnitChannel, camAo.Value);
								break;
							default:
								// Nothing to do
								break;
						}
					}
					break;
				case ECAMDEVICE.PinHole:
					if (mo.LDMSelectJob(camAo.Experiment))
					{
						success = mo.SetPinhole(camAo.Value);
					}
					break;
				default:
					// Nothing to do
					break;
			}

			return success;
		}

		/// <summary>
		/// Wird zum Ausführen des Laseradjust verwendet.
		/// </summary>
		/// <param name="camAO">CAM-Objekt.</param>
		private static void ExecuteAdjustmentLSCommand(CAMAdjustLSObject camAO)
		{
			// Only laser-line requests are handled; others are ignored.
			if (ECAMLSQDEVICE.LaserLine == camAO.Device)
			{
				int nLSQ = 0;
				// Maps the light source qualifier to the code sent to the server. A qualifier
				// without a case stays 0.
				switch (camAO.LightSourceQualifier)
				{				
					case ECAMLIGHTSOURCEQUALIFIER.DIA:
						nLSQ = 40;
						break;
					case ECAMLIGHTSOURCEQUALIFIER.FL:
						nLSQ = 20;
						break;
					case ECAMLIGHTSOURCEQUALIFIER.BF:
						nLSQ = 10;
						break;
					case ECAMLIGHTSOURCEQUALIFIER.SFC:
						nLSQ = 70;
						break;
				}

				uint id = LDMHelper.GetBlockIDByName(camAO.Experiment);
				// CAM sequences count from 1: 3 becomes 2, and 0 or less becomes 0.
				int sequence = (camAO.Sequence - 1);
				if (sequence < 0)
				{
					sequence = 0;
				}
		
				Command_ATL_CAMRequestToChangeAOTFValue csetAOTF = new Command_ATL_CAMRequestToChangeAOTFValue();
				csetAOTF.ID = id;
				csetAOTF.nSequence = sequence;
				csetAOTF.nLightSourceQualifier = nLSQ;
				csetAOTF.nWaveLength = camAO.LaserToAdjust;
				csetAOTF.dblValue = camAO.Value;
				csetAOTF.Do();
			}
		}

		/// <summary>
		/// Initiale Ausführung des Mosaik-Generation-Commandos
		/// </summary>
		/// <param name="camCmd">Das CAM-Kommando.</param>
		void ExecuteStartMosaicGenerationCommand(CAMCommand camCmd)
		{
			// check if this computer has the license
			if (!MainLicenseChecker.HasLicenseKey("RemoteStiching"))
			{
				camCmd.ToSend = "/err: \"No RemoteStiching license!\" " + camCmd.ToSend;
				return;
			}

			// need to get load the parameters files from an XML file
			string filepath = camCmd.MosaicLoadParameterFileObject.FileName;
			// Strips trailing NUL characters, then leading dots, then leading backslashes, so
			// ".\params.xml" becomes "params.xml".
			filepath = filepath.TrimEnd(new char[] { '\0' });
			filepath = filepath.TrimStart(new char[] {'.'});
			filepath = filepath.TrimStart(new char[] {'\\'});

			// relative path names are resolved against the media path
			if (!File.Exists(filepath))
			{
				// A path that does not exist as given is resolved against the template's media
				// folder.
				filepath = scanningTemplate.Folder.MediaPath + filepath;
				
			}

			if (File.Exists(filepath))
			{
				List<ImageProcessingCommand> commands;
				try
				{
					// Builds the command list from the CAM string and the file. A non-zero
					// BuildChannelOverlay asks for a channel overlay.
					commands = ImageProcessingCommand.loadImageProcessingCommandsFromXML(camCmd.ToSend,
					                                                                     filepath,
					                                                                     camCmd.MosaicLoadParameterFileObject.
					                                                                     	FolderName.
					                                                                     	TrimEnd(new char[] {'\0'
					                                                                     	                   }),
					                                                                     !(0 ==
					                                                                      camCmd.MosaicLoadParameterFileObject.
					                                                                      	BuildChannelOverlay), scanningTemplate.Folder.MediaPath);
			}
			catch (Exception ex)
			{
					// A load error is reported to the client through ToSend, with the path and the
					// exception message.
					camCmd.ToSend = "/err: Could not load the parameter file \"" + filepath +
					                "\" Exception \"" + ex.Message + "\" occurred. " + camCmd.ToSend;
					return;
				}
				// Send a new cam command back if loading succeeds to indicate that
				// mosaic generation started
				MacroInterface.CAM.UpdateClients("/app:mosaic /status:1 " + camCmd.ToSend);

				// Clients are told the mosaic has started before the commands run.
				foreach (ImageProcessingCommand imageProcessingCommand in commands)
				{
					imageProcessingCommand.Do();
				}
			}
			else
			{
				// The error names the path as the client sent it, not the resolved one.
				camCmd.ToSend = "/err: The file \"" + camCmd.MosaicLoadParameterFileObject.FileName + "\" does not exist! " + camCmd.ToSend;
			}
		}

		/// <summary>
		/// Bestimmt die relativen Koordinatenpositionen im Bildbereich.
		/// </summary>
		/// <param name="p">Position.</param>
		/// <param name="verticesX">X-Wert.</param>
		/// <param name="verticesY">Y-Wert.</param>
		private static void CalcVertices(Point p, ref float verticesX, ref float verticesY)
		{
			// Converts image pixels to world coordinates, using the transform of the image on
			// display.
			float x_s = p.X;
			float y_s = p.Y;

			ScaleTransform imageTrans = GetImageTransform();
			verticesX = (float)imageTrans.TransScreenToWorld_X(x_s);
			verticesY = (float)imageTrans.TransScreenToWorld_Y(y_s);
		}

		/// <summary>
		/// Ermittelt die Transformation des aktuell angezeigten Bildes.
		/// </summary>
		/// <returns>Die Transformation.</returns>
		private static ScaleTransform GetImageTransform()
		{
			// When the current image cannot be read, a default transform is returned.
			ScaleTransform imageTrans = new ScaleTransform();
			DMObject imageObject = null;

			try
			{
				imageObject = DataManager.Instance.Factory.GetElement(MultipleViewerSubjectNode.Instance.CurrentImageID.Value);
			}
			catch (DMException e)
			{
				DebugTracer tracer = new DebugTracer();
				tracer.Write(e);
				tracer.Trace();
			}

			DMImage image = imageObject as DMImage;
			if (image != null)
			{
				DMImageDescription description = image.GetImageDescription();
				// The drawing area is the image size in pixels.
				imageTrans.DrawingArea = new RectangleF(0, 0,
					(float)description.GetDimDescription(0).NumberOfElements,
					(float)description.GetDimDescription(1).NumberOfElements);
				imageTrans.YStart = EnumYOrigin.Top;
				// The world x range starts at −origin − length/2 and the y range at origin −
				// length/2, with the lengths as width and height. Y counts from the top.
				imageTrans.WorldCoordinates = new RectangleF(
					(float)(-description.GetDimDescription(0).Origin - description.GetDimDescription(0).Length / 2),
					(float)(description.GetDimDescription(1).Origin - description.GetDimDescription(1).Length / 2),
					(float)description.GetDimDescription(0).Length,
					(float)description.GetDimDescription(1).Length);
			}

			return imageTrans;
		}

		private static void StopFCSBleaching()
		{
			Command_ATL_UserRequestToStopFCSBleaching stopBleaching = new Command_ATL_UserRequestToStopFCSBleaching();
			stopBleaching.Do();
		}


		/// <summary>
		/// Loads a matrix pattern into the collection pattern block. IsLoadingLDMPattern stays set
		/// until UpdateBlockIDs sees the ID map and clears it.
		/// </summary>
		private static void OnLoadTemplate(string sPath)
		{
			try
			{
				if (sPath.Length > 0)
				{
					IsLoadingLDMPattern = true;
					// Replaces any extension with .lrp, so "folder\map.xml" is loaded as
					// "folder\map.lrp".
					sPath = Path.GetDirectoryName(sPath) + @"\" + Path.GetFileNameWithoutExtension(sPath);

					Command_ATL_Block_Load_From_XML loadFromXML = new Command_ATL_Block_Load_From_XML();
					loadFromXML.ID = ServerStateNode_Root.Instance.Acquire.MatrixScreener.CollectionPatternID.Value;
					loadFromXML.FileName = sPath + ".lrp";
					loadFromXML.CreateNewInstedOfReplace = 2;
					loadFromXML.Do();
				}
			}
			catch (Exception e)
			{
				// On failure the flag is cleared here, because otherwise only UpdateBlockIDs
				// clears it.
				IsLoadingLDMPattern = false;
				DebugTracer tracer = new DebugTracer();
				tracer.Write(e);
				tracer.Trace();
			}
		}

		private static void OnSaveTemplate(string sPath)
		{
			try
			{
				if (sPath.Length > 0)
				{
					// Uses the same path rule as loading, so the pattern is saved as .lrp.
					sPath = Path.GetDirectoryName(sPath) + @"\" + Path.GetFileNameWithoutExtension(sPath);

					Command_ATL_Block_Save_From_XML saveToXML = new Command_ATL_Block_Save_From_XML();
					saveToXML.ID = ServerStateNode_Root.Instance.Acquire.MatrixScreener.CollectionPatternID.Value;
					saveToXML.FileName = sPath + ".lrp";
					saveToXML.Do();
				}
			}
			catch (Exception e)
			{
				DebugTracer tracer = new DebugTracer();
				tracer.Write(e);
				tracer.Trace();
			}
		}

		/// <summary>
		/// Stoppt den Scan.
		/// </summary>
		private static void StopScan()
		{
			// Stops all blocks first, then the acquisition itself.
			LMSCommand.Do = new Command_ATL_Block_StopAllBlocks();
			LMSCommand.Do = new Command_StopAcquiring();
		}

		/// <summary>
		/// Well counter for mosaic membership within one document; XmlFocusMap resets it.
		/// </summary>
		private int mosaicCounter;

		/// <summary>
		/// Erstellt alle Feldinformationen im Xml-Dokument.
		/// </summary>
		/// <param name="doc">Xml-Dokument.</param>
		/// <param name="xmePattern">Xml-Patternknoten.</param>
		/// <param name="u">u-Koordinate des Wells.</param>
		/// <param name="v">v-Koordinate des Wells.</param>
		/// <param name="nCreatePattern">0 für die AF-Map, 1 für das Scan-Pattern.</param>
		private void SetXmlMatrixWellInfo(XmlDocument doc, XmlNode xmePattern, int u, int v, uint nCreatePattern)
		{
			// Wells are skipped without the AF controls, because the AF map reads its slice count
			// and range from them.
			if (!this.Initialised
				|| this.NumAFCountSlices == null
				|| this.NumAFScanRange == null)
			{
				return;
			}

			// The well data comes from slide 0.
			ScanWell scanWell = this.ScanningTemplate.Matrix.Well[0][u][v];
			XmlElement xmeMatrix = doc.CreateElement("Matrix");
			xmePattern.AppendChild(xmeMatrix);

			// The AF block ID is written for the AF map, and for the scan pattern when drift
			// compensation is on; otherwise 0 is written.
			xmeMatrix.SetAttribute("AFBlockID", ((this.ScanningTemplate.EnableDrift || 0 == nCreatePattern))
					? this.ScanningTemplate.AutofocusJobID.ToString() : 0.ToString());
			xmeMatrix.SetAttribute("AFSliceCount", (1 == nCreatePattern) ? this.ScanningTemplate.DriftSliceCount.ToString()
					: ((uint)this.NumAFCountSlices.Value).ToString());
			// Micrometres are multiplied by 1E-06, so 20 is written as "2E-05".
			xmeMatrix.SetAttribute("AFScanRange", (((1 == nCreatePattern) ? this.ScanningTemplate.DriftScanRange
					: (double)this.NumAFScanRange.Value) * 1E-06).ToString(defaultCultureInfo));

			// A repeat interval of 0 or less is raised to 1 in the template itself, so the change
			// persists after the document is built.
			if (this.ScanningTemplate.DriftRepeatInterval <= 0)
			{
				this.ScanningTemplate.DriftRepeatInterval = 1;
			}
			xmeMatrix.SetAttribute("AFRepeatInterval", ((uint)this.ScanningTemplate.DriftRepeatInterval).ToString());
			xmeMatrix.SetAttribute("PumpRepeatInterval", ((uint)this.ScanningTemplate.PumpRepeatInterval).ToString());
			xmeMatrix.SetAttribute("TrackRepeatInterval", ((uint)this.ScanningTemplate.TrackRepeatInterval).ToString());
			// The AF dz offset is written in metres, or as 0 when it is disabled.
			double dz_offset = (this.ScanningTemplate.EnableAutoFocusDZOffset ? this.ScanningTemplate.AutoFocusDzOffset : 0) * 1E-06;
			xmeMatrix.SetAttribute("AF_dz_Offset", dz_offset.ToString(defaultCultureInfo));
			xmeMatrix.SetAttribute("FieldCountX", scanWell.XCountOfFields.ToString());
			xmeMatrix.SetAttribute("FieldCountY", scanWell.YCountOfFields.ToString());
			xmeMatrix.SetAttribute("WellIndexX", u.ToString());
			xmeMatrix.SetAttribute("WellIndexY", v.ToString());
			// Iterates the well's fields through MatrixData. The second argument is true outside
			// the mosaic app.
			MatrixData Matrix = new MatrixData(this.ScanningTemplate, !IsMosaicApp);
			Matrix.CountOfScanFieldsX = scanWell.XCountOfFields;
			Matrix.CountOfScanFieldsY = scanWell.YCountOfFields;

			ScanField scanField = Matrix.NextElement(u,v);
			// Counted per well. In the mosaic app all fields of a well share one mosaic number;
			// otherwise they get −1.
			mosaicCounter++;
			int nMosaic = IsMosaicApp ? mosaicCounter : -1;
			// NextElement returns null after the last field of the well.
			do
			{
				this.SetXMLFieldInfo(doc, xmeMatrix, scanField, nCreatePattern, nMosaic);
				scanField = Matrix.NextElement(u, v);
			}
			while (null != scanField);
		}

		/// <summary>
		/// Erstellt den Xml-Teil für das einzelne Feld.
		/// </summary>
		/// <param name="doc">Xml-Dokument.</param>
		/// <param name="xmeMatrix">Matrix-Xml-Knoten.</param>
		/// <param name="scanField">Scanfeld.</param>
		private void SetXMLFieldInfo(XmlDocument doc, XmlElement xmeMatrix, ScanField scanField, uint nCreatePattern, int nMosaic)
		{
			// Convenience overload without CAM data.
			SetXMLFieldInfo(doc, xmeMatrix, scanField, nCreatePattern, nMosaic, null);
		}

		/// <summary>
		/// Erstellt den Xml-Teil für das einzelne Feld.
		/// </summary>
		/// <param name="doc">Xml-Dokument.</param>
		/// <param name="xmeMatrix">Matrix-Xml-Knoten.</param>
		/// <param name="scanField">Scanfeld.</param>
		private void SetXMLFieldInfo(XmlDocument doc, XmlElement xmeMatrix, ScanField scanField, uint nCreatePattern, int nMosaic, CAMAddToListObject camListObject)
		{
			// Requires the drift compensation checkbox, which is read below for IsAFPos.
			if (!this.Initialised || this.EnableDriftCompensation == null)
			{
				return;
			}

			// A field with no job and no CAM data is written only into the AF map; scan patterns
			// skip it.
			if (scanField.JobId == 0 && camListObject == null)
			{
				if (0 != scanField.JobId || 0 != nCreatePattern)
				{
					return;
				}
			}

			XmlElement scannerField = doc.CreateElement("Field");

			scannerField.SetAttribute("XPos", scanField.FieldXCoordinate.ToString(defaultCultureInfo));
			scannerField.SetAttribute("YPos", scanField.FieldYCoordinate.ToString(defaultCultureInfo));
			scannerField.SetAttribute("ZPos", scanField.FieldZCoordinate.ToString(defaultCultureInfo));
			// Jobless fields in the AF map are still listed but marked disabled. Otherwise the
			// field's own Enabled flag decides.
			bool isEnabled = (scanField.JobId != 0 || 0 != nCreatePattern) && scanField.Enabled;
			scannerField.SetAttribute("IsEnabled", (isEnabled ? "1" : "0"));
			// Indices count from 1 in the template and from 0 in the XML, so FieldX 1 is written
			// as 0.
			scannerField.SetAttribute("IndexX", (scanField.FieldX - 1).ToString());
			scannerField.SetAttribute("IndexY", (scanField.FieldY - 1).ToString());
			scannerField.SetAttribute("Slide", (scanField.SlideNo - 1).ToString());
			// Each field carries its own rotation. The block rotation is overridden only in the
			// MarkAndFind application.
			scannerField.SetAttribute("OverwriteBlockRotation", EAPPLICATIONTYPE.MarkAndFind == this.ScanningTemplate.ApplicationType ? "1" : "0");
			scannerField.SetAttribute("RotationAngle", scanField.FieldRotation.ToString(defaultCultureInfo));

			if (camListObject != null)
			{
				// CAM fields get well indices, offsets and their experiment's block ID. If any
				// step fails, the error is traced and the field is still appended with whatever
				// attributes were already set.
				nCreatePattern = 0;
				try
				{
					ServerStateNode_ATL_SequenceBlockInfo blockIDForExperiment = LDMHelper.GetBlockByName(camListObject.Experiment);
					scannerField.SetAttribute("WellIndexX", (scanField.WellX - 1).ToString());
					scannerField.SetAttribute("WellIndexY", (scanField.WellY - 1).ToString());
					scannerField.SetAttribute("OffsetX", camListObject.DXPos.ToString());
					scannerField.SetAttribute("OffsetY", camListObject.DYPos.ToString());

					scannerField.SetAttribute("CAMBlockID", (blockIDForExperiment.BlockID.Value).ToString());
				}
				catch (Exception e)
				{
					DebugTracer tracer = new DebugTracer();
					tracer.Write(e);
					tracer.Trace();
				}
			}

			// Bestimmung, ob Feld iz-Referenz ist
			if (nCreatePattern == 1 || camListObject != null)
			{
				// AF-Position ist bezüglich IZ-Referenz zu betrachten
				if (scanField.IsDriftCompensationField)
				{
					// In scan patterns and CAM lists, the AF, tracking and pumping roles are
					// marked only when the matching feature is switched on.
					scannerField.SetAttribute("IsAFPos", (this.EnableDriftCompensation.Checked ? "1" : "0"));
				}
				else
				{
					scannerField.SetAttribute("IsAFPos", "0");
				}
				if (scanField.IsTrackingField)
				{
					scannerField.SetAttribute("IsTrackingField", (this.EnableTracking.Checked ? "1" : "0"));
				}
				else
				{
					scannerField.SetAttribute("IsTrackingField", "0");
				}
				if (scanField.IsPumpScanField)
				{
					scannerField.SetAttribute("IsPumpingField", (this.ScanningTemplate.EnablePump ? "1" : "0"));
				}
				else
				{
					scannerField.SetAttribute("IsPumpingField", "0");
				}
			}
			else // somit handelt es sich um Scanfelder im Scan-Modus; hier kann also z-Scan durchgeführt werden
			{
				// In the AF map, the field's indicator alone decides whether it is an AF position.
				scannerField.SetAttribute("IsAFPos", ((ScanFieldIndicator.Autofocus == scanField.Indicator) ? "1" : "0"));
			}

			// −1 marks fields that belong to no mosaic.
			scannerField.SetAttribute("MosaicMembership", nMosaic.ToString());
			scannerField.SetAttribute("BlockID", scanField.JobId.ToString());

			xmeMatrix.AppendChild(scannerField);
		}

		/// <summary>
		/// Tells the template that the matrix application is closing; nothing is disposed here.
		/// </summary>
		public void Close()
		{
			if (this.Initialised)
			{
				this.ScanningTemplate.LASAFMatrixApplicationClose();
			}
		}

		/// <summary>
		/// Setzt die Rotation des Scanfeldes gegenüber dem Scanner auf einen vorgegebenen Wert.
		/// </summary>
		private static bool SetScanFieldRotation(double val)
		{
			double dFieldRot = ServerStateNode_Root.Instance.Confocal.HWParameter.ScanRotationAngle.Value;

			// The angles are compared at two decimals. For example, 12.344 and 12.341 both round
			// to 12.34, so nothing is written and false is returned. A true result tells the
			// caller to update the observer.
			if (Math.Round(val, 2) != Math.Round(dFieldRot, 2))
			{
				// only when angles are different
				ServerStateNode_Root.Instance.Confocal.HWParameter.ScanRotationAngle.Value = val;
				return true;
			}
			return false;
		}
	}
}
