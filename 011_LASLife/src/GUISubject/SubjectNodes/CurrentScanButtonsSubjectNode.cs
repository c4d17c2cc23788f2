/*
 * Keeps one shared set of scan buttons whose checked, enabled, visible and text states are worked
 * out again from server acquisition state whenever that state changes, and turns their clicks into
 * posted server commands. The constructor builds every button with its click handler, registers
 * one observer on the server and GUI values that matter, and sets the first states.
 * SetButtonStates is the single place that derives all states. It runs on every observer update
 * and, through CheckButtons, whenever a CurrentScanButtonsDisableAndHide instance is added or
 * removed from the hide list. Most click handlers toggle: they read the live scan state at click
 * time and either stop the running scan or start a new one for the element selected in the
 * experiment tree.
 */
using System;
using System.Collections;
using SoftwarePatterns;
using HWServerConnection;
using BRABETIX;
using ResLibrary;
using GUISubject.Interfaces;

namespace GUISubject.SubjectNodes
{
	/// <summary>
	/// The scan buttons of the application. Their state follows the scan state of the server, the
	/// ATL (job and pattern) state and the pages that hide buttons; their clicks send the scan
	/// commands. One instance for the whole application.
	/// </summary>
	public sealed class CurrentScanButtonsSubjectNode : SubjectNode, ICurrentScanButtonsSubjectNode
	{
		#region singleton

		/// <summary>
		/// Created when the type is first used; the constructor reads ServerStateNode_Root, ResObj
		/// and GUISubjectNode at once, so those must be usable before the first access to Instance.
		/// </summary>
		private static readonly CurrentScanButtonsSubjectNode m_Instance = new CurrentScanButtonsSubjectNode();
		public static CurrentScanButtonsSubjectNode Instance { get { return m_Instance; } }

		#endregion singleton

		#region Fields

		private ScanButtonSubjectNode m_Live;
		private ScanButtonSubjectNode m_Capture;
		private ScanButtonSubjectNode m_SingleCapture;
		private ScanButtonSubjectNode m_StartSeries;
		private ScanButtonSubjectNode m_Pause;
		private ScanButtonSubjectNode m_Stop;
		private ScanButtonSubjectNode m_BestFocus;
		private ScanButtonSubjectNode m_Prepare;
		private ScanButtonSubjectNode m_Apply;
		private ScanButtonSubjectNode m_WizardSpecial1;
		private ScanButtonSubjectNode m_WizardSpecial2;
		private ScanButtonSubjectNode m_WizardSpecial3;
		private ScanButtonSubjectNode m_WizardSpecial4;
		private ScanPauseSubjectNode m_ScanPause;

		// the living CurrentScanButtonsDisableAndHide instances
		private ArrayList m_DisableAndHideList = new ArrayList();
		/// <summary>
		/// Holds the one observer that feeds OnUpdateObserver; the values registered on it in the
		/// constructor are the only changes that recompute the button states without a CheckButtons
		/// call.
		/// </summary>
		private IObserver m_Observer;

		#endregion Fields

		private CurrentScanButtonsSubjectNode() : base("CurrentScanButtons")
		{
			ResObj res = ResObj.Instance;
			m_Live = new ScanButtonSubjectNode("Live", res.GetString("ID_ModuleScanButtons_Live"), new EventHandler(Live_Click));
			m_Capture = new ScanButtonSubjectNode("Capture", res.GetString("ID_ModuleScanButtons_Capture"), new EventHandler(Capture_Click));
			// Buttons given fixed literal text keep it, because SetButtonStates passes their own
			// Text.Value back; Live, Capture and StartSeries instead get their text from resources
			// again on every recompute.
			m_SingleCapture = new ScanButtonSubjectNode("SingleCapture", "Single Image", new EventHandler(SingleCapture_Click));
			m_StartSeries = new ScanButtonSubjectNode("StartSeries", res.GetString("ID_ModuleScanButtons_Start"), new EventHandler(StartSeries_Click));
			m_Pause = new ScanButtonSubjectNode("Pause", "Pause", new EventHandler(Pause_Click));
			m_Stop = new ScanButtonSubjectNode("Stop", res.GetString("ID_ModuleScanButtons_Stop"), new EventHandler(Stop_Click));
			m_BestFocus = new ScanButtonSubjectNode("BestFocus", res.GetString("ID_ModuleScanButtons_BestFocus"), new EventHandler(BestFocus_Click));
			m_Prepare = new ScanButtonSubjectNode("Prepare", "Prepare", new EventHandler(Prepare_Click));
			m_Apply = new ScanButtonSubjectNode("Apply", "Apply", new EventHandler(Apply_Click));
			// the four special buttons of the GIST wizard
			m_WizardSpecial1 = new ScanButtonSubjectNode("WizardSpecial1", "Scan Image", new EventHandler(WizardSpecial1_Click));
			m_WizardSpecial2 = new ScanButtonSubjectNode("WizardSpecial2", "Scan ROI", new EventHandler(WizardSpecial2_Click));
			m_WizardSpecial3 = new ScanButtonSubjectNode("WizardSpecial3", "Pump", new EventHandler(WizardSpecial3_Click));
			m_WizardSpecial4 = new ScanButtonSubjectNode("WizardSpecial4", "Acquire", new EventHandler(WizardSpecial4_Click));
			m_ScanPause = new ScanPauseSubjectNode();

			ServerStateNode_Acquire acquire = ServerStateNode_Root.Instance.Acquire;
			// Each value registered below triggers OnUpdateObserver when it changes, so a new
			// input to SetButtonStates must also be registered here for the buttons to follow it.
			m_Observer = SubjectManager.CreateObserver("CurrentScanButtons");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
			m_Observer.Register(acquire.ScanState);
			m_Observer.Register(acquire.CanDoAutoFocus);
			m_Observer.Register(acquire.CanDoActivateInSeriesPause);
			m_Observer.Register(acquire.IsInSeriesPauseActive);
			m_Observer.Register(acquire.ATL.ATLMode);
			m_Observer.Register(acquire.ATL.IsPause);
			m_Observer.Register(acquire.ATL.CanDoPrepare);
			m_Observer.Register(acquire.ATL.CanDoApply);
			m_Observer.Register(acquire.ATL.IsPrepare);
			m_Observer.Register(acquire.ATL.CurrentRunningBlockID);
			m_Observer.Register(acquire.GIST.CanDoGIST);
			m_Observer.Register(ScanStateChecker.Instance.SendChange);
			m_Observer.Register(GUISubjectNode.Instance.SingleImageCapture);

			// Gives the buttons valid states before the first update arrives.
			SetButtonStates();
		}

		#region ICurrentScanButtonsSubjectNode

		public IScanButtonSubjectNode Live { get { return m_Live; } }
		public IScanButtonSubjectNode Capture { get { return m_Capture; } }
		public IScanButtonSubjectNode SingleCapture { get { return m_SingleCapture; } }
		public IScanButtonSubjectNode StartSeries { get { return m_StartSeries; } }
		public IScanButtonSubjectNode Pause { get { return m_Pause; } }
		public IScanButtonSubjectNode Stop { get { return m_Stop; } }
		public IScanButtonSubjectNode BestFocus { get { return m_BestFocus; } }
		public IScanButtonSubjectNode Prepare { get { return m_Prepare; } }
		public IScanButtonSubjectNode Apply { get { return m_Apply; } }
		public IScanButtonSubjectNode WizardSpecial1 { get { return m_WizardSpecial1; } }
		public IScanButtonSubjectNode WizardSpecial2 { get { return m_WizardSpecial2; } }
		public IScanButtonSubjectNode WizardSpecial3 { get { return m_WizardSpecial3; } }
		public IScanButtonSubjectNode WizardSpecial4 { get { return m_WizardSpecial4; } }
		public IScanPauseNode ScanPause { get { return m_ScanPause; } }

		#endregion ICurrentScanButtonsSubjectNode

		#region Hiding

		internal void AddDisableAndHide(CurrentScanButtonsDisableAndHide DisableAndHide)
		{
			// ArrayList allows the same instance twice, and Remove takes out only the first match,
			// so an instance added twice keeps hiding its buttons after one removal.
			m_DisableAndHideList.Add(DisableAndHide);
			// CheckButtons also calls SubjectManager.Update, because a hide list change arrives
			// outside any observer update.
			CheckButtons();
		}

		internal void RemoveDisableAndHide(CurrentScanButtonsDisableAndHide DisableAndHide)
		{
			m_DisableAndHideList.Remove(DisableAndHide);
			CheckButtons();
		}

		/// <summary>
		/// True when a living instance hides the button that Select picks from it.
		/// </summary>
		private bool IsHidden(Converter<CurrentScanButtonsDisableAndHide, CurrentScanButtonsDisableAndHide.ButtonDisableAndHide> Select)
		{
			// One hiding instance is enough to hide a button; with an empty list nothing is
			// hidden.
			foreach (CurrentScanButtonsDisableAndHide item in m_DisableAndHideList)
			{
				if (Select(item).Hide)
				{
					return true;
				}
			}
			return false;
		}

		#endregion Hiding

		#region Button state

		/// <summary>
		/// Within an update the new states reach the observers in the same update.
		/// </summary>
		private void OnUpdateObserver(object sender, EventArgs e)
		{
			SetButtonStates();
		}

		/// <summary>
		/// Sets the state of every button from the scan state and tells the observers.
		/// </summary>
		internal void CheckButtons()
		{
			SetButtonStates();
			SubjectManager.Update();
		}

		/// <summary>
		/// Sets the state of every button from the scan state, the LDM state and the hidden
		/// buttons.
		/// </summary>
		private void SetButtonStates()
		{
			ServerStateNode_Acquire acquire = ServerStateNode_Root.Instance.Acquire;
			// Exactly one of the four flags below is true for the four named states; any other
			// state leaves all four false, which disables every start button but keeps Stop
			// enabled.
			EScanState scanState = (EScanState)acquire.ScanState.Value;
			bool bIdle = scanState == EScanState.eScanIdle;
			bool bLive = scanState == EScanState.eScanContinuous;
			bool bSingle = scanState == EScanState.eScanSingle;
			bool bSeries = scanState == EScanState.eScanSeries;
			// while a start or stop is on its way to the server, no new one is sent; without the
			// acquisition licence none is sent at all
			bool bFree = !ScanStateChecker.Instance.SendChange.Value && CommonDataStructures.License.BaseLicenseHelper.HasAcquisition();
			EATLUIMode atlMode = (EATLUIMode)acquire.ATL.ATLMode.Value;
			bool bElectroPhysiology = atlMode == EATLUIMode.eATLUIModeElectroPhysiology;
			ResObj res = ResObj.Instance;

			// SetState takes the checked, enabled and visible state, then the text. Live stays
			// enabled while live so the same button can stop it. Example: continuous scan, no
			// pending send and the licence present gives checked and enabled.
			m_Live.SetState(bLive, bFree && (bIdle || bLive), true, res.GetString("ID_ModuleScanButtons_Live"));
			// Capture may start from live as well as idle, and stays enabled during a single scan
			// so a click can stop it.
			m_Capture.SetState(bSingle, bFree && (bIdle || bLive || bSingle),
				!IsHidden(delegate(CurrentScanButtonsDisableAndHide x) { return x.Capture; }),
				res.GetString("ID_ModuleScanButtons_Capture"));
			// Unlike Capture, this button is disabled during a single scan because its click never
			// stops anything. It shows only while the GUI SingleImageCapture flag is on.
			m_SingleCapture.SetState(bSingle, bFree && (bIdle || bLive),
				GUISubjectNode.Instance.SingleImageCapture.Value && !IsHidden(delegate(CurrentScanButtonsDisableAndHide x) { return x.SingleCapture; }),
				m_SingleCapture.Text.Value);
			// During a series the button turns into a stop button, both by its text and because
			// StartSeries_Click stops the scan.
			m_StartSeries.SetState(bSeries, bFree && (bIdle || bLive || bSeries),
				!IsHidden(delegate(CurrentScanButtonsDisableAndHide x) { return x.StartSeries; }),
				res.GetString(bSeries ? "ID_ModuleScanButtons_Stop" : "ID_ModuleScanButtons_Start"));
			// Either kind of pause counts as paused, so a series pause and a job or pattern block
			// pause look the same on the button.
			bool bPaused = acquire.IsInSeriesPauseActive.Value || acquire.ATL.IsPause.Value;
			// Pause needs no bFree: in any ATL mode, or when the server allows series pause, it is
			// enabled for the whole series.
			bool bCanPause = (atlMode != EATLUIMode.eATLUIModeOff) || acquire.CanDoActivateInSeriesPause.Value;
			m_Pause.SetState(bPaused, bSeries && bCanPause,
				!IsHidden(delegate(CurrentScanButtonsDisableAndHide x) { return x.Pause; }),
				m_Pause.Text.Value);
			// Stop ignores bFree and the licence, so any running scan can always be stopped; it is
			// never checked.
			m_Stop.SetState(false, !bIdle, true, m_Stop.Text.Value);
			m_BestFocus.SetState(false, bFree && bIdle && acquire.CanDoAutoFocus.Value,
				!IsHidden(delegate(CurrentScanButtonsDisableAndHide x) { return x.BestFocus; }),
				m_BestFocus.Text.Value);
			// Prepare and Apply show only in electrophysiology mode, and their enabled state comes
			// from the server alone.
			m_Prepare.SetState(acquire.ATL.IsPrepare.Value, acquire.ATL.CanDoPrepare.Value, bElectroPhysiology, m_Prepare.Text.Value);
			m_Apply.SetState(false, acquire.ATL.CanDoApply.Value, bElectroPhysiology, m_Apply.Text.Value);

			bool bGIST = acquire.GIST.CanDoGIST.Value;
			// Buttons 1 and 2 share the preview block ID, so both are checked together while that
			// block runs.
			SetWizardSpecialState(m_WizardSpecial1, acquire.GIST.PreviewBlockID.Value, bGIST, bFree, bIdle, bSeries);
			SetWizardSpecialState(m_WizardSpecial2, acquire.GIST.PreviewBlockID.Value, bGIST, bFree, bIdle, bSeries);
			SetWizardSpecialState(m_WizardSpecial3, acquire.GIST.PumpBlockID.Value, bGIST, bFree, bIdle, bSeries);
			SetWizardSpecialState(m_WizardSpecial4, acquire.GIST.AcquireBlockID.Value, bGIST, bFree, bIdle, bSeries);
		}

		/// <summary>
		/// A GIST button is checked while its block runs and can stop it then.
		/// </summary>
		private void SetWizardSpecialState(ScanButtonSubjectNode Button, uint BlockID, bool bGIST, bool bFree, bool bIdle, bool bSeries)
		{
			// Example: in a series with PumpBlockID 7 and running block 7, button 3 is checked and
			// stays enabled (given bFree) to stop it, while button 4 with block 9 is disabled. A
			// block ID of 0 never enables its button.
			bool bRunning = bSeries && BlockID != 0 && ServerStateNode_Root.Instance.Acquire.ATL.CurrentRunningBlockID.Value == BlockID;
			Button.SetState(bRunning, bFree && (bIdle || bRunning) && BlockID != 0, bGIST, Button.Text.Value);
		}

		#endregion Button state

		#region Clicks

		private static int SelectedElementID
		{
			get { return ExpTreeSubjectNode.Instance.SelectedElementID.Value; }
		}

		private static EScanState ScanState
		{
			get { return (EScanState)ServerStateNode_Root.Instance.Acquire.ScanState.Value; }
		}

		/// <summary>
		/// Shared by Stop and the toggling clicks: in any ATL mode all blocks are stopped,
		/// otherwise the plain acquisition is.
		/// </summary>
		private static void StopScan()
		{
			if ((EATLUIMode)ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Value != EATLUIMode.eATLUIModeOff)
			{
				new Command_ATL_Block_StopAllBlocks().PostDo();
			}
			else
			{
				new Command_StopAcquiring().PostDo();
			}
		}

		private void Live_Click(object sender, EventArgs e)
		{
			// The decision uses the server scan state at click time, not the button's checked
			// flag, so a click during a lag still matches the real state.
			if (ScanState == EScanState.eScanContinuous)
			{
				StopScan();
				return;
			}
			Command_StartLiveAcquiring cmd = new Command_StartLiveAcquiring();
			cmd.CurrentDCObjectID = SelectedElementID;
			cmd.PostDo();
		}

		private void Capture_Click(object sender, EventArgs e)
		{
			if (ScanState == EScanState.eScanSingle)
			{
				StopScan();
				return;
			}
			Command_CaptureSingleFrame cmd = new Command_CaptureSingleFrame();
			cmd.CurrentDCObjectID = SelectedElementID;
			cmd.PostDo();
		}

		private void SingleCapture_Click(object sender, EventArgs e)
		{
			// Always starts a capture, never stops; bIsSingleImageCapture is what sets it apart
			// from Capture_Click.
			Command_CaptureSingleFrame cmd = new Command_CaptureSingleFrame();
			cmd.CurrentDCObjectID = SelectedElementID;
			cmd.bIsSingleImageCapture = true;
			cmd.PostDo();
		}

		private void StartSeries_Click(object sender, EventArgs e)
		{
			if (ScanState == EScanState.eScanSeries)
			{
				StopScan();
				return;
			}
			Command_StartAcquiring cmd = new Command_StartAcquiring();
			cmd.CurrentDCObjectID = SelectedElementID;
			cmd.PostDo();
		}

		private void Pause_Click(object sender, EventArgs e)
		{
			// jobs and patterns pause their block; a plain series pauses between time points
			if ((EATLUIMode)ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Value != EATLUIMode.eATLUIModeOff)
			{
				new Command_ATL_Block_Pause().PostDo();
			}
			else
			{
				// Outside ATL mode the pause toggle is left to the ScanPause node.
				m_ScanPause.OnToggelPause();
			}
		}

		private void Stop_Click(object sender, EventArgs e)
		{
			StopScan();
		}

		private void BestFocus_Click(object sender, EventArgs e)
		{
			Command_StartAutoFocus cmd = new Command_StartAutoFocus();
			cmd.CurrentDCObjectID = SelectedElementID;
			cmd.PostDo();
		}

		private void Prepare_Click(object sender, EventArgs e)
		{
			new Command_ATL_PrepareCurrentBlock().PostDo();
		}

		private void Apply_Click(object sender, EventArgs e)
		{
			new Command_ATL_ApplyCurrentBlock().PostDo();
		}

		/// <summary>
		/// Starts the block, or stops it when it runs.
		/// </summary>
		private static void RunOrStopBlock(Command_ATL_Block_RunBlock Cmd)
		{
			// Only the running block's own command stops it. Because buttons 1 and 2 use the same
			// preview ID, clicking Scan ROI while the Scan Image preview runs stops that preview
			// and does not switch to ROI.
			if (ScanState == EScanState.eScanSeries
				&& ServerStateNode_Root.Instance.Acquire.ATL.CurrentRunningBlockID.Value == Cmd.ID)
			{
				new Command_ATL_Block_StopAllBlocks().PostDo();
				return;
			}
			// The selected element is attached only when starting; the stop command carries none.
			Cmd.CurrentDCObjectID = SelectedElementID;
			Cmd.PostDo();
		}

		private void WizardSpecial1_Click(object sender, EventArgs e)
		{
			// scan image: the preview over the whole image
			Command_ATL_Block_StartGISTPreview cmd = new Command_ATL_Block_StartGISTPreview();
			cmd.ID = ServerStateNode_Root.Instance.Acquire.GIST.PreviewBlockID.Value;
			// The preview command is passed in as a run block command, so the stop check compares
			// its ID like any other block.
			RunOrStopBlock(cmd);
		}

		private void WizardSpecial2_Click(object sender, EventArgs e)
		{
			// scan ROI: the preview over the ROI
			Command_ATL_Block_StartGISTPreview cmd = new Command_ATL_Block_StartGISTPreview();
			cmd.ID = ServerStateNode_Root.Instance.Acquire.GIST.PreviewBlockID.Value;
			// This flag alone separates the ROI preview from the whole image preview; both run the
			// same block.
			cmd.bUseROIScan = true;
			RunOrStopBlock(cmd);
		}

		private void WizardSpecial3_Click(object sender, EventArgs e)
		{
			Command_ATL_Block_RunBlock cmd = new Command_ATL_Block_RunBlock();
			cmd.ID = ServerStateNode_Root.Instance.Acquire.GIST.PumpBlockID.Value;
			RunOrStopBlock(cmd);
		}

		private void WizardSpecial4_Click(object sender, EventArgs e)
		{
			Command_ATL_Block_RunBlock cmd = new Command_ATL_Block_RunBlock();
			cmd.ID = ServerStateNode_Root.Instance.Acquire.GIST.AcquireBlockID.Value;
			RunOrStopBlock(cmd);
		}

		#endregion Clicks
	}
}
