using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Globalization;
using System.Drawing.Imaging;
using System.Threading;

using LASLife.GUI;
using LASLife.Commands;
using LASLife.Viewer;
using CommonDataStructures;
using CommonDataStructures.ROIs;
using CommonDataStructures.LUTs;
using CommonDataStructures.Attachments;

using TaldeVel;

using BRABETIX;
using ResLibrary;
using SoftwarePatterns;
using static LASLife.Viewer.ViewerControlMultiple;
using ROISet = CommonDataStructures.ROIs.ROISet;
using ROI = CommonDataStructures.ROIs.ROI;

using HWServerConnection;

using System.Xml;
using CommonDataStructures.License;
using GUISubject;


namespace LASLife
{
	/// <summary>
	/// Handels application logic
	/// </summary>
	public class ApplicationLogic : IDisposable
	{
		/// <summary>
		/// Themometer timer    
		/// </summary>
		private System.Windows.Forms.Timer m_RemainingTimeTimer = new System.Windows.Forms.Timer();
		/// <summary>
		/// Time when the server last supplied a remaining scanning time. The countdown tick skips
		/// its decrement when less than 0.9 s have passed since then, so a fresh server value is
		/// not lowered straight away.
		/// </summary>
		private System.DateTime m_LastRemainingUpdate = new System.DateTime();

    /// <summary>
    /// Fixed en-US culture without user overrides, used to parse numbers in server XML, so an
    /// attribute such as "2.5" reads as two and a half whatever the user's locale is.
    /// </summary>
    public static System.Globalization.CultureInfo Culture = new System.Globalization.CultureInfo("en-US", false);

		/// <summary>
		/// Only sets up observation; nothing reacts until the subject system reports a change.
		/// m_SuperContLaserListEntryObserver must be created after m_ConfocalROIScanValidator,
		/// because it is given that validator before RegisterLasers hands it the laser wavelength
		/// entries. The remaining-time timer is only configured here;
		/// OnUpdateRemainingTimeValidator starts and stops it.
		/// </summary>
		public ApplicationLogic()
		{
      m_ExpTreeValidator = SubjectManager.CreateValidator("ExpTree");
      m_ExpTreeValidator.UpdateEvent += new ObserverUpdateHandler(OnUpdateExpTreeValidator);
      m_ExpTreeValidator.Register(ExpTreeSubjectNode.Instance.SelectedElementID);

      m_ViewerValidator = SubjectManager.CreateValidator("Viewer");
      m_ViewerValidator.UpdateEvent += new ObserverUpdateHandler(OnUpdateViewerValidator);
      m_ViewerValidator.Register(LASLife.Viewer.ViewerControlMultiple.SubjectNode.Instance.CurrentImageID);
      m_ViewerValidator.Register(LASLife.Viewer.ViewerControlMultiple.SubjectNode.Instance.CurrentQLUT);
      m_ViewerValidator.Register(LASLife.Viewer.ViewerControlMultiple.SubjectNode.Instance.CurrentROISetID);
      m_ViewerValidator.Register(LASLife.Viewer.ViewerControlMultiple.SubjectNode.Instance.RoiButtons.CurrentRoiAction);

      CurrentImageForServerObserver = SubjectManager.CreateObserver("CurrentImageForServerObserver");
      CurrentImageForServerObserver.UpdateEvent += new ObserverUpdateHandler(OnUpdateCurrentImageForServerObserver);
      CurrentImageForServerObserver.Register(LASLife.Viewer.ViewerControlMultiple.SubjectNode.Instance.CurrentImageID);

      m_ServerStateValidator = SubjectManager.CreateValidator("ServerState");
      m_ServerStateValidator.UpdateEvent += new ObserverUpdateHandler(OnUpdateServerStateValidator);
      m_ServerStateValidator.Register(ServerStateNode_Root.Instance.Acquire.ScanUpdate.CurrentDCImageID);
      m_ServerStateValidator.Register(ServerStateNode_Root.Instance.Acquire.ATL.CurrentDCParentID);
      m_ServerStateValidator.Register(ServerStateNode_Root.Instance.Acquire.ScanUpdate.LastDCImageID);
      m_ServerStateValidator.Register(ServerStateNode_Root.Instance.Acquire.ScanUpdate.CurrentFrameNr);
      m_ServerStateValidator.Register(ServerStateNode_Root.Instance.Acquire.ScanState);
      m_ServerStateValidator.Register(ServerStateNode_Root.Instance.Acquire.CurrentFrame);
      m_ServerStateValidator.Register(ServerStateNode_Root.Instance.Acquire.ScanUpdate.CurrentFrameCount);
      m_ServerStateValidator.Register(ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentType);
      m_ServerStateValidator.Register(ServerStateNode_Root.Instance.Acquire.LUT.CountEntry);
      m_ServerStateValidator.Register(ServerStateNode_Root.Instance.Microscope.MicMotorZoom);
      m_ServerStateValidator.Register(ServerStateNode_Root.Instance.Confocal.ROIScan.EnableRoiScan);
      m_ServerStateValidator.Register(ServerStateNode_Root.Instance.Confocal.ScanningParameter.Zoom);
      m_ServerStateValidator.Register(ServerStateNode_Root.Instance.Confocal.ZoomIn.EnableZoomIn);
      m_ServerStateValidator.Register(ServerStateNode_Root.Instance.Confocal.PanelBox.SmartChannelMask);
      m_ServerStateValidator.Register(ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex);

      // The camera ROI validator watches both the camera ROI set and the server's ROI corners,
      // enable flag, image size and binning, so OnUpdateROIStatiValidator can copy in either
      // direction.
      ITSubjectEntry<ObjectChangeDescription> cameraRoiSet = CommonDataStructures.ROIs.ROIRepository.Instance.GetROISet(CommonDataStructures.ROIs.ROIRepository.ROISetID_Camera).SubjectEntry;
      ServerStateNode_CameraFormat cameraFormat = ServerStateNode_Root.Instance.Camera.Format;
      m_CameraROIValidator = SubjectManager.CreateValidator("CameraROIValidator");
      m_CameraROIValidator.UpdateEvent += new ObserverUpdateHandler(OnUpdateROIStatiValidator);
      m_CameraROIValidator.Register(cameraRoiSet);
      m_CameraROIValidator.Register(cameraFormat.RoiLeftHightX);
      m_CameraROIValidator.Register(cameraFormat.RoiLeftHightY);
      m_CameraROIValidator.Register(cameraFormat.RoiRightButtomX);
      m_CameraROIValidator.Register(cameraFormat.RoiRightButtomY);
      m_CameraROIValidator.Register(cameraFormat.IsRoiEnabled);
      m_CameraROIValidator.Register(LASLife.Viewer.ViewerControlMultiple.SubjectNode.Instance.CurrentImageID);
      m_CameraROIValidator.Register(ServerStateNode_Root.Instance.Camera.Format.ImageSizeX);
      m_CameraROIValidator.Register(ServerStateNode_Root.Instance.Camera.Format.ImageSizeY);
      m_CameraROIValidator.Register(ServerStateNode_Root.Instance.Camera.Format.Binning);

      m_GlobalROIValidator = SubjectManager.CreateValidator("GlobalROIValidator");
      m_GlobalROIValidator.UpdateEvent += new ObserverUpdateHandler(OnUpdateROIGlobalROIValidator);
      m_GlobalROIValidator.Register(LASLife.Viewer.ViewerControlMultiple.SubjectNode.Instance.ActiveROISets);
      m_GlobalROIValidator.Register(GUISubjectNode.Instance.WorkflowBar);
      m_GlobalROIValidator.Register(ServerStateNode_Root.Instance.Acquire.ATL.ATLMode);
      m_GlobalROIValidator.Register(ServerStateNode_Root.Instance.Acquire.FRAP.CurrentFRAPStep);
      m_GlobalROIValidator.Register(ServerStateNode_Root.Instance.Acquire.FRAP_XT.CurrentFRAPStep);
      m_GlobalROIValidator.Register(ServerStateNode_Root.Instance.Acquire.FRET_AB.CurrentFRET_AB_Step);
      m_GlobalROIValidator.Register(ServerStateNode_Root.Instance.Acquire.FRET_SE.CurrentFRET_SE_Step);


      m_ConfocalROIScanValidator = SubjectManager.CreateValidator("ConfocalROIScanValidator");
      m_ConfocalROIScanValidator.UpdateEvent += new ObserverUpdateHandler(OnUpdateConfocalROIScanValidator);
      m_ConfocalROIScanValidator.Register(CommonDataStructures.ROIs.ROIRepository.Instance.GetROISet(CommonDataStructures.ROIs.ROIRepository.ROISetID_ConfocalROIScan).SubjectEntry);
      m_ConfocalROIScanValidator.Register(ServerStateNode_Root.Instance.Confocal.ROIScan.CurrentDCROISetID);

      // The helper is given the confocal ROI-scan validator, so wavelength changes it tracks are
      // noticed in OnUpdateConfocalROIScanValidator through HasOneEntryChanged.
      m_SuperContLaserListEntryObserver = new SubjectEntryListHelper(m_ConfocalROIScanValidator);
      RegisterLasers();

      m_CofocalScanningXTValidator = SubjectManager.CreateValidator("CofocalScanningXTValidator");
      m_CofocalScanningXTValidator.UpdateEvent += new ObserverUpdateHandler(OnUpdateCofocalScanningXTValidator);
      m_CofocalScanningXTValidator.Register(ServerStateNode_Root.Instance.Acquire.ActiveScanMode);

      m_RemainingTimeValidator = SubjectManager.CreateValidator("RemainingTimeValidator");
      m_RemainingTimeValidator.UpdateEvent += new ObserverUpdateHandler(OnUpdateRemainingTimeValidator);
      m_RemainingTimeValidator.Register(GUISubjectNode.Instance.RemainingTime);

      ROISet beamparkROISet = CommonDataStructures.ROIs.ROIRepository.Instance.GetROISet(CommonDataStructures.ROIs.ROIRepository.ROISetID_BeamparkROIScan);
      m_BeamparkROIValidator = SubjectManager.CreateValidator("BeamparkROIValidator");
      m_BeamparkROIValidator.UpdateEvent += new ObserverUpdateHandler(OnUpdateBeamparkROIValidator);
      m_BeamparkROIValidator.Register(ServerStateNode_Root.Instance.Confocal.ROIScan.CurrentBleachPoint);
      m_BeamparkROIValidator.Register(ServerStateNode_Root.Instance.Confocal.ROIScan.CurrentDCBleachPointROISetID);
      m_BeamparkROIValidator.Register(beamparkROISet.SubjectEntry);
      m_BeamparkROIValidator.Register(GUISubjectNode.Instance.SelectedRoiName);

      // Register FCS Observers
      m_FCSBeamparkROIValidator = SubjectManager.CreateValidator("FCSBeamparkROIValidator");
      m_FCSBeamparkROIValidator.UpdateEvent += new ObserverUpdateHandler(OnUpdateFCSBeamparkROIValidator);
      m_FCSBeamparkROIValidator.Register(ServerStateNode_Root.Instance.Confocal.ROIScan.CurrentDCROISetID);

      // The boxed server value is unboxed as uint before the enum cast. The system type has to be
      // known from the start, because OnUpdateServerStateValidator only refreshes it when the data
      // source entry changes.
      m_SystemType = (EDataSource)(uint) ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentType.Get();
      UpdateZoomInROIManager();

      // Acquisition events from asynchronous messages are collected only outside the free version;
      // AttachAsyncMessageHandler makes its own, separate subscription.
      if (!LicenseHelper.IsFreeVersion)
      {
        ServerInterface.Instance().AsyncMessages += new ServerInterface.AsyncMessageHandler(ApplicationLogic_AsyncMessages);
      }
  		// Init timer
  		m_RemainingTimeTimer.Interval = 1000;
  		// Once started, the timer fires about every 1000 ms, and the tick handler decides whether
  		// to count down.
  		m_RemainingTimeTimer.Tick += new EventHandler(m_RemainingTimeTimer_Tick);
		}

		/// <summary>
		/// Counts the shown remaining time down by one second per tick between server updates,
		/// never below 1: 3.0 becomes 2.0, 1.5 becomes 0.5 and is raised back to 1, and a value of
		/// 1 or less is left alone, so only the server or an idle scan state brings it to 0.
		/// SubjectManager.Update() passes the new value on to observers of RemainingTime, including
		/// m_RemainingTimeValidator, which reformats the text.
		/// </summary>
		private void m_RemainingTimeTimer_Tick(object sender, EventArgs e)
		{
			System.TimeSpan timePassedSinceLastRemainingUpdate = System.DateTime.Now.Subtract(m_LastRemainingUpdate);
			if (timePassedSinceLastRemainingUpdate.TotalSeconds >= 0.9)
			{
				double remainingTime = (double)GUISubjectNode.Instance.RemainingTime.Get();
				if (remainingTime > 1.0) 
				{
					remainingTime--;
					if (remainingTime < 1.0) remainingTime = 1;
					GUISubjectNode.Instance.RemainingTime.Set(remainingTime);
					SubjectManager.Update();
				}
			}
		}

    /// <summary>
    /// Forwards the experiment tree's selected element to the input of both the multiple and the
    /// double viewer. The int cast throws if the entry does not hold a boxed int; the exception is
    /// traced and neither viewer is updated.
    /// </summary>
    private void OnUpdateExpTreeValidator(object sender, System.EventArgs e)
    {
      try
      {
        int elementID = (int)ExpTreeSubjectNode.Instance.SelectedElementID.Get();
        LASLife.Viewer.ViewerControlMultiple.SubjectNode.Instance.InputElementID.Set(ExpTreeSubjectNode.Instance.SelectedElementID.Get());
        LASLife.Viewer.ViewerControlDouble.SubjectNode.Instance.InputElementID.Set(ExpTreeSubjectNode.Instance.SelectedElementID.Get());
      } catch (Exception ex)
      {
        DebugTracer tracer = new DebugTracer();
        tracer.Write(ex);
        tracer.Trace();
      }
    }

		/// <summary>
		/// Writes a debug trace only when CurrentImageID changed; LUT, ROI-set and ROI-action
		/// changes, also registered on this validator, produce no output. For an image with 2
		/// channels and two dimensions of 512 elements the text reads "Current Image: &lt;name&gt;
		/// Desc: ch: 2 " followed by "&lt;tag&gt;: 512 " for each dimension.
		/// </summary>
		private void OnUpdateViewerValidator(object sender, System.EventArgs e)
		{
			if (m_ViewerValidator.HasEntryChanged(LASLife.Viewer.ViewerControlMultiple.SubjectNode.Instance.CurrentImageID))
			{
				try
				{
					DMObject obj = DataManager.Instance.Factory.GetElement((int)LASLife.Viewer.ViewerControlMultiple.SubjectNode.Instance.CurrentImageID.Get());
					DMImage image = obj as DMImage;
					string strInfo = "";
					if (obj != null)
					{
						strInfo += "Current Image: " + obj.Name;
					}

					if (image != null)
					{
						DMImageDescription desc = image.GetImageDescription();

						strInfo += String.Format(" Desc: ch: {0} ", desc.NumberOfChannels);
						for (int i = 0; i < desc.NumberOfDimensions; ++i)
						{
							DMDimensionDescription dimDesc = desc.GetDimDescription(i);
							strInfo += String.Format("{0}: {1} ", dimDesc.DimensionTag.ToString(), dimDesc.NumberOfElements.ToString());
						}

					}
					DebugTracer tracer = new DebugTracer();
					tracer.Write(strInfo);
					tracer.Trace();
				}
				catch (Exception ex)
				{
					DebugTracer tracer = new DebugTracer();
					tracer.Write(ex);
					tracer.Trace();
				}
			}
		}

		/// <summary>
		/// Mirrors every change of the viewer's current image ID into the server's YLineSelection
		/// entry, without filtering.
		/// </summary>
		private void OnUpdateCurrentImageForServerObserver(object sender, EventArgs e)
		{
			int iid = (int)LASLife.Viewer.ViewerControlMultiple.SubjectNode.Instance.CurrentImageID.Get();
			HWServerConnection.ServerStateNode_Root.Instance.Confocal.YLineSelection.DCCurrentImageID.Set(iid);
		}

		/// <summary>
		/// Turns server state changes into viewer and ROI actions in independent blocks, each
		/// testing its own entries with HasEntryChanged. Order matters in two places: the
		/// scan-state block captures m_HWZoomAtScanStart before the live zoom block divides by it,
		/// and the selection block reads m_LastAcquisitionDCParentID before updating it.
		/// </summary>
		private void OnUpdateServerStateValidator(object sender, EventArgs e)
		{
      bool bShowCameraRoi = false;

      ushort wOrientation = (ushort)HWServerConnection.ServerStateNode_Root.Instance.Microscope.XYStageOrientation.Value;

      // Read once and used by every block below, whether or not the scan state changed in this
      // notification.
      EScanState eScanState = (EScanState) ServerStateNode_Root.Instance.Acquire.ScanState.Get();

      // The confocal ROI-scan set is shown only while the scan is idle, ROI scan is enabled and
      // FRAP does not use a bleach point instead of ROIs; both a data-source change and a
      // scan-state change re-evaluate this.
      if (m_ServerStateValidator.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentType) || m_ServerStateValidator.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ScanState))
      {
        bool bScanningActive = eScanState == EScanState.eScanIdle;
        bool bFRAP_ROI = (bool) ServerStateNode_Root.Instance.Acquire.FRAP.UseBleachPointInsteadOfROI.Get();

        LASLife.Commands.Command_ChangeROISetVisibility command = new LASLife.Commands.Command_ChangeROISetVisibility();
        command.ROISetID = CommonDataStructures.ROIs.ROIRepository.ROISetID_ConfocalROIScan;
        command.bShow = bScanningActive && ServerStateNode_Root.Instance.Confocal.ROIScan.EnableRoiScan.Value && !bFRAP_ROI;
        if (command.IsCommandNeeded()) command.PostDo();
      }


      // A data-source switch rearranges the ROI sets in one CommandSequence posted once: the scale
      // bar set is added if needed, a camera system drops the confocal ROI-scan set and gets the
      // camera set, and a confocal system drops the camera set, gets the ROI-scan set and has its
      // visibility follow EnableRoiScan. Any other data source only gets the scale bar step.
      if (m_ServerStateValidator.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentType))
      {
        // Updated first so the blocks further down already see the new system type.
        m_SystemType = (EDataSource) ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentType.Value;
        CommandSequence sequence = new CommandSequence();

        LASLife.Commands.Command_AddROISet cmdAddScaleBar = new LASLife.Commands.Command_AddROISet();
        cmdAddScaleBar.ROISetID = CommonDataStructures.ROIs.ROIRepository.ROISetIDScaleBar;
        if (cmdAddScaleBar.IsCommandNeeded()) sequence.AddCommand(cmdAddScaleBar);

        if (m_SystemType == EDataSource.eDataSourceCamera)
        {
          LASLife.Commands.Command_RemoveROISet cmdRemoveCameraROISet = new LASLife.Commands.Command_RemoveROISet();
          cmdRemoveCameraROISet.ROISetID = CommonDataStructures.ROIs.ROIRepository.ROISetID_ConfocalROIScan;
          if (cmdRemoveCameraROISet.IsCommandNeeded()) sequence.AddCommand(cmdRemoveCameraROISet);

          LASLife.Commands.Command_AddROISet cmdAddROISet = new LASLife.Commands.Command_AddROISet();
          if (bShowCameraRoi)
            cmdAddROISet.ROISetID = CommonDataStructures.ROIs.ROIRepository.ROISetIDScaleBar;
          else
            cmdAddROISet.ROISetID = CommonDataStructures.ROIs.ROIRepository.ROISetID_Camera;
          
          sequence.AddCommand(cmdAddROISet);

        }


        if (m_SystemType == EDataSource.eDataSourceConfocal)
        {
          LASLife.Commands.Command_RemoveROISet cmdRemoveConfocalROISet = new LASLife.Commands.Command_RemoveROISet();
          cmdRemoveConfocalROISet.ROISetID = CommonDataStructures.ROIs.ROIRepository.ROISetID_Camera;
          if (cmdRemoveConfocalROISet.IsCommandNeeded()) sequence.AddCommand(cmdRemoveConfocalROISet);

          LASLife.Commands.Command_AddROISet cmdAddROISet = new LASLife.Commands.Command_AddROISet();
          cmdAddROISet.ROISetID = CommonDataStructures.ROIs.ROIRepository.ROISetID_ConfocalROIScan;
          sequence.AddCommand(cmdAddROISet);

          LASLife.Commands.Command_ChangeROISetVisibility cmdVisibility = new LASLife.Commands.Command_ChangeROISetVisibility();
          cmdVisibility.ROISetID = CommonDataStructures.ROIs.ROIRepository.ROISetID_ConfocalROIScan;
          cmdVisibility.bShow = ServerStateNode_Root.Instance.Confocal.ROIScan.EnableRoiScan.Value;
          sequence.AddCommand(cmdVisibility);
        }

        if (sequence.IsCommandNeeded()) sequence.PostDo();
      }


      // Adds or removes the confocal zoom-in ROI set to follow the server's EnableZoomIn flag,
      // each command only when IsCommandNeeded returns true.
      if (m_ServerStateValidator.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.ZoomIn.EnableZoomIn))
      {
        bool bEnableZoomIn = ServerStateNode_Root.Instance.Confocal.ZoomIn.EnableZoomIn.Value;
        if (bEnableZoomIn)
        {
          LASLife.Commands.Command_AddROISet cmdAddSet = new LASLife.Commands.Command_AddROISet();
          cmdAddSet.ROISetID = CommonDataStructures.ROIs.ROIRepository.ROISetID_ConfocalZoomIn;
          if (cmdAddSet.IsCommandNeeded()) cmdAddSet.PostDo();
        } else
        {
          LASLife.Commands.Command_RemoveROISet cmdRemoveSet = new LASLife.Commands.Command_RemoveROISet();
          cmdRemoveSet.ROISetID = CommonDataStructures.ROIs.ROIRepository.ROISetID_ConfocalZoomIn;
          if (cmdRemoveSet.IsCommandNeeded()) cmdRemoveSet.PostDo();

        }
      }

      // On every scan-state change the zoom reference is reset to 1 before a continuous scan may
      // capture the real one. The max-projection button follows the server's online max-projection
      // flag, except in the idle state, where it is enabled.
      if (m_ServerStateValidator.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ScanState))
      {
        // Check if the scan state is idle, then set the
        // remaining time to 0
        if (eScanState == EScanState.eScanIdle)
        {
          GUISubjectNode.Instance.RemainingTime.Set(0.0);
        }

        // Determine the current HW zoom. This has to be kept
        // for when we scan zoomed to adapt the ROI to correct 
        // size. The ROI scales automatically according to the
        // zoom but unfortunatly we cannot get the current ROI
        // scaling because we have to query the newly selected
        // data container which already has the new ROI scaling
        // returned by the HW.

        m_HWZoomAtScanStart = 1.0;

        LASLife.Viewer.ViewerControlMultiple.SubjectNode.Instance.MaxProjectionButtonEnabled.Set(ServerStateNode_Root.Instance.Acquire.IsOnlineMaxProjectionActive.Value);

        // A continuous scan stores the zoom at its start: the microscope motor zoom on a camera
        // system that can motor-zoom, the confocal scanning zoom on a confocal system, and 1
        // otherwise.
        if (eScanState == EScanState.eScanContinuous)
        {

          if (m_SystemType == EDataSource.eDataSourceCamera)
          {
            if (ServerStateNode_Root.Instance.Microscope.CanDoMicMotorZoom.Value)
            {
              m_HWZoomAtScanStart = (double) ServerStateNode_Root.Instance.Microscope.MicMotorZoom.Value;
            }
          } else
            if (m_SystemType == EDataSource.eDataSourceConfocal)
            {
              m_HWZoomAtScanStart = (double) ServerStateNode_Root.Instance.Confocal.ScanningParameter.Zoom.Get();
            }
          // The live zoom block below divides by this value, so a reported zoom of 0 falls back to
          // 1.
          if (m_HWZoomAtScanStart == 0.0) m_HWZoomAtScanStart = 1.0;
        } else
          if (eScanState == EScanState.eScanSingle)
          {
          }
          else
            if (eScanState == EScanState.eScanSeries)
            {
              // A series scan starts its progress bar at 0; the frame-count block below fills it.
              GUISubjectNode.Instance.Progress.Set(0.0);
            }
            else
              if (eScanState == EScanState.eScanIdle)
              {
                LASLife.Viewer.ViewerControlMultiple.SubjectNode.Instance.MaxProjectionButtonEnabled.Set(true);
                // Leaving a continuous camera scan leaves the zoom reference at 1, the value it
                // was reset to above.
                if (m_LastScanState == EScanState.eScanContinuous && m_SystemType == EDataSource.eDataSourceCamera) m_HWZoomAtScanStart = 1.0;
              }
        // Remembered so the next transition can tell which state it left.
        m_LastScanState = eScanState;
      }

      // During a continuous scan a zoom change rescales the shown ROIs by current zoom over the
      // zoom at scan start: a scan started at 2 and now at 3 gives 1.5. Only the zoom entry of the
      // current system type is checked.
      if (eScanState == EScanState.eScanContinuous)
      {
        double hwZoom = 1.0;
        if (m_SystemType == EDataSource.eDataSourceConfocal && m_ServerStateValidator.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.ScanningParameter.Zoom))
        {
          hwZoom = (double) ServerStateNode_Root.Instance.Confocal.ScanningParameter.Zoom.Get();
          double dScaling = hwZoom / m_HWZoomAtScanStart;
          LASLife.Viewer.ViewerControlMultiple.SubjectNode.Instance.ROIZoomFactorLiveScan.Set(dScaling);
        }
        else
          if (m_SystemType == EDataSource.eDataSourceCamera && (bool) ServerStateNode_Root.Instance.Microscope.CanDoMicMotorZoom.Get() && 
          m_ServerStateValidator.HasEntryChanged(ServerStateNode_Root.Instance.Microscope.MicMotorZoom))
          {
            hwZoom = (double) ServerStateNode_Root.Instance.Microscope.MicMotorZoom.Value;
            double dScaling = hwZoom / m_HWZoomAtScanStart;
            LASLife.Viewer.ViewerControlMultiple.SubjectNode.Instance.ROIZoomFactorLiveScan.Set(dScaling);            
          }

      }

			// With 30 of 120 frame iterations the progress is 0.25 and the server's remaining
			// scanning time is shown, and the update time is stored for the countdown timer. Once
			// the frame count reaches the iteration count the bar holds at 0.99 and the remaining
			// time becomes 0, which stops the timer.
			if (m_ServerStateValidator.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ScanUpdate.CurrentFrameCount))
			{
				// Update the thermometer
				try
				{
          // Progress is computed only in a series scan, and only when the iteration count is
          // non-zero, which avoids a division by zero.
          if (eScanState == EScanState.eScanSeries)
					{
						uint currentNrOfIterations = (uint) ServerStateNode_Root.Instance.Acquire.ScanUpdate.FrameIterations.Get();
						uint frameCount = (uint) ServerStateNode_Root.Instance.Acquire.ScanUpdate.CurrentFrameCount.Get();	
						if (currentNrOfIterations != 0)
						{
							double dProgress = (double) frameCount / (double) currentNrOfIterations;
              double dExperimentTime = (double) ServerStateNode_Root.Instance.Acquire.TStackInfo.ExperimentTime.Get();

              double dRemainingTime = (double)ServerStateNode_Root.Instance.Acquire.ScanUpdate.RemainingScanningTime.Get();
              if (dProgress < 1.0)
							{
                m_LastRemainingUpdate = System.DateTime.Now;
								GUISubjectNode.Instance.Progress.Set(dProgress);
                GUISubjectNode.Instance.RemainingTime.Set(dRemainingTime);
							}
							else
							{
								GUISubjectNode.Instance.Progress.Set(0.99);
                GUISubjectNode.Instance.RemainingTime.Set(0.0);
							}
						}
					}
				}
				catch(Exception exc)
				{
					// Errors reading or casting the scan counters are only traced; progress keeps
					// its last value.
					DebugSystem.Trace(exc.ToString());
					System.Console.WriteLine("Exception :" + exc.Message);
				}
			}

			// All change flags are read up front because the fallbacks below clear some of them
			// locally to suppress a frame update.
			bool bHasEntryChanged_CurrentFrame = m_ServerStateValidator.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.CurrentFrame);
			bool bHasEntryChanged_CurrentDCImageID = m_ServerStateValidator.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ScanUpdate.CurrentDCImageID);
			bool bHasEntryChanged_FrameNr = m_ServerStateValidator.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ScanUpdate.CurrentFrameNr);
			bool bHasEntryChanged_LastDCImageID = m_ServerStateValidator.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ScanUpdate.LastDCImageID);
			bool bHasEntryChanged_CurrentDCParentID = m_ServerStateValidator.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ATL.CurrentDCParentID);

			if (bHasEntryChanged_CurrentDCImageID
				|| bHasEntryChanged_FrameNr
				|| bHasEntryChanged_LastDCImageID
				|| bHasEntryChanged_CurrentDCParentID
				)
			{
				// Chooses the acquired image that the experiment tree selects. When the server
				// reports no current image (ID 0) after the first call, a saving time or z stack
				// may fall back to the previous parent collection, and otherwise the last finished
				// image is used if its ID changed in this update.
				int nCurrentDCImageID = (int)(uint) ServerStateNode_Root.Instance.Acquire.ScanUpdate.CurrentDCImageID.Get();
				// m_bServerStateValidatorUpdateAlreadyCalled is false only during the first call,
				// so an ID of 0 reported then is not replaced by a fallback and nothing gets
				// selected.
				if (nCurrentDCImageID == 0 && m_bServerStateValidatorUpdateAlreadyCalled)
				{
					if (bHasEntryChanged_CurrentDCParentID)
					{
						// SE exception:
						// During the first scan of a SE experiment we have
						// no chance to distinguish the current from the history
						// experiment. Therefore we use the CurrentDCParentID
						// for display also if there is no current.

						EATLUIMode eATLMode = (EATLUIMode) ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Get();
						bool bIsMultiDim = eATLMode == EATLUIMode.SAVEING_TIMESTACK 
							|| eATLMode == EATLUIMode.SAVEING_ZSTACK;
						// m_LastAcquisitionDCParentID still holds the parent ID from before this
						// change, since it is updated further down, so the fallback shows the
						// previous acquisition's collection, and only if that element is a
						// DMCollection.
						if (bIsMultiDim && m_LastAcquisitionDCParentID != 0)
						{
							// Any failure to load or inspect the element is swallowed, and the
							// image ID stays 0 for the next fallback.
							try
							{
								DMObject obj = DataManager.GetElement(m_LastAcquisitionDCParentID);
								if (obj is DMCollection)
								{
									nCurrentDCImageID = m_LastAcquisitionDCParentID;
									bHasEntryChanged_FrameNr = false;
								}
								obj.Dispose();
							} 
							catch
							{
							}
						}
					}

					if (nCurrentDCImageID == 0)
					{
						// The last image is taken only when its own ID changed in this update.
						// Both frame flags are cleared so the running scan's frame position is not
						// applied to it.
						if (bHasEntryChanged_LastDCImageID)
						{
							// Select the last DCImageID which is inform !
							nCurrentDCImageID = (int)(uint) ServerStateNode_Root.Instance.Acquire.ScanUpdate.LastDCImageID.Get();
							bHasEntryChanged_FrameNr = false;
							bHasEntryChanged_CurrentDCImageID = false;
						}
					}
				}

				if (bHasEntryChanged_CurrentDCParentID)
				{
					// Stored after the fallbacks so that a later update can fall back to this
					// acquisition's collection.
					m_LastAcquisitionDCParentID = (int)(uint) ServerStateNode_Root.Instance.Acquire.ATL.CurrentDCParentID.Get();
				}

				// A new current image implies a frame update even when the frame number itself did
				// not change.
				bHasEntryChanged_FrameNr = bHasEntryChanged_FrameNr || bHasEntryChanged_CurrentDCImageID;

        // Setting the tree selection lets OnUpdateExpTreeValidator pass the image on to both
        // viewers. With no image nothing is selected and no frame position is set.
        if (nCurrentDCImageID != 0)
        {
          ExpTreeSubjectNode.Instance.SelectedElementID.Set(nCurrentDCImageID);
        } else
        {
          bHasEntryChanged_FrameNr = false;
        }

        // The frame number becomes dimension positions only when the selected element is a
        // DMImage; other elements and load errors leave the viewer's positions as they were.
        if (bHasEntryChanged_FrameNr)
				{
          int nCurrentFrameNr = (int)(uint) ServerStateNode_Root.Instance.Acquire.ScanUpdate.CurrentFrameNr.Get();
					try
					{
						DMImage image = DataManager.Instance.Factory.GetElement(nCurrentDCImageID) as DMImage;
						if (image != null)
						{
							DMImageDescription desc = image.GetImageDescription();
							// Splits the linear frame number into positions along dimensions 2 and
							// up, with dimension 2 varying fastest. With dimension sizes 5 and 4
							// the stride starts at 20; frame 13 gives 13 / 5 = 2 for dimension 3
							// with remainder 3, then 3 / 1 = 3 for dimension 2, and since 3 + 2 *
							// 5 = 13 the result is [3, 2]. Dimensions 0 and 1 get no entry.
							int nOffset = 1;
							for (int i = 2; i < desc.NumberOfDimensions; ++i)
							{
								nOffset *= (int) desc.GetDimDescription(i).NumberOfElements;
							}
							System.Collections.ArrayList dims = new ArrayList();
							int currentFrame = nCurrentFrameNr; 
							for (int i = desc.NumberOfDimensions - 1; i >= 2; --i)
							{
								DMDimensionDescription dimDesc = desc.GetDimDescription(i);
								nOffset /= (int) dimDesc.NumberOfElements;
								int subPos = currentFrame / nOffset;
								dims.Add(subPos);
								currentFrame -= subPos * nOffset;
							}
							// Positions were collected from the highest dimension down, so
							// reversing puts dimension 2 first.
							dims.Reverse();
							int[] currentDimPositions = (int[]) dims.ToArray(typeof(int));

							LASLife.Viewer.ViewerControlMultiple.SubjectNode.Instance.CurrentDimPositions.Set(currentDimPositions);
							LASLife.Viewer.ViewerControlMultiple.SubjectNode.Instance.CurrentImageFrameIndex.Set(nCurrentFrameNr);
						}
					}
					catch (Exception ex)
					{
						DebugTracer tracer = new DebugTracer();
						tracer.Write(ex);
						tracer.Trace();
					}
				}

			}
      // Live camera channels are shown with an offset equal to the server's active channel index,
      // while a confocal system uses 0. This is set on every notification, not only on a change.
      uint uiChannelIndexOffset = 0;
      if (m_SystemType == EDataSource.eDataSourceCamera)
      {
        uiChannelIndexOffset = (uint)ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Get();
      }      
      LASLife.Viewer.ViewerControlMultiple.SubjectNode.Instance.LiveAcquisitionChannelOffset.Set(uiChannelIndexOffset);

      bool bIsCurrentImageColor = (bool) ServerStateNode_Root.Instance.Camera.Format.IsColor.Get();

      // Captures the live LUT of the newly active camera channel during a continuous monochrome
      // camera scan. Valid indices are those inside ChannelList, or, while the high-speed
      // autofocus is active, those below the acquire LUT count. Every index that passes this check
      // takes either the list branch or the autofocus branch of GetChannelFromIndex.
      if ((m_SystemType == EDataSource.eDataSourceCamera) &&
         (eScanState == EScanState.eScanContinuous) &&
         !bIsCurrentImageColor &&
         m_ServerStateValidator.HasEntryChanged(ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex)
         )
      {
        bool bIsHighSpeedAutoFocus = (bool)ServerStateNode_Root.Instance.Camera.AutoFocusHSChannel.IsActive.Get();
        int nActiveIndex = (int)(uint)ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Get();
        int nMaxChannelNumber = ServerStateNode_Root.Instance.Camera.ChannelList.Count;

        if (bIsHighSpeedAutoFocus)
        {
          nMaxChannelNumber = ServerStateNode_Root.Instance.Acquire.LUT.Count;
        }
        if ((nActiveIndex < nMaxChannelNumber) || IsAutoFocusHSChannel(nActiveIndex))
        {
          // The per-channel array is resized to nMaxChannelNumber and keeps the existing entries:
          // going from 2 to 4 keeps slots 0 and 1 and adds two new settings, and going from 4 to 2
          // keeps slots 0 and 1 and drops the rest.
          if (m_LiveLUTSettings.Length != nMaxChannelNumber)
          {
            LUTSetting[] oldLUT = m_LiveLUTSettings;
            m_LiveLUTSettings = new LUTSetting[nMaxChannelNumber];
            for (int i = 0; i < m_LiveLUTSettings.Length; i++)
            {
              if (i < oldLUT.Length)
              {
                m_LiveLUTSettings[i] = oldLUT[i];
              }
              else
              {
                m_LiveLUTSettings[i] = new LUTSetting();
              }
            }

          }
          // The channel's EChannel value links the active channel to its entry in the acquire LUT
          // list.
          EChannel eChannel;
          ServerStateNode_CameraChannel node_channel = this.GetChannelFromIndex( nActiveIndex );
          eChannel = (EChannel)node_channel.Channel.Get();
          int nIndex = 0;
          // Only the first acquire LUT entry with the active channel is used; the loop ends there
          // even if the image has no LUT settings.
          for (int i = 0; i < ServerStateNode_Root.Instance.Acquire.LUT.Count; i++)
          {
            ServerStateNode_LUT_Entry node = (ServerStateNode_LUT_Entry) ServerStateNode_Root.Instance.Acquire.LUT[i];
            if ((int) node.Channel.Get() == (int) eChannel)
            {
              // LUT settings are looked up for the image being acquired, which can differ from the
              // one the viewer shows.
              int nDCImageID = (int)(uint)ServerStateNode_Root.Instance.Acquire.ScanUpdate.CurrentDCImageID.Get();
              LUTSetting[] lutSettings = LUTRepository.Instance.GetLUTSettings(nDCImageID);
              if (lutSettings.Length > 0)
              {
                // The autofocus channel has no place in ChannelList and uses the last slot: with 3
                // list channels and 4 LUT entries, active index 3 stores into slot 3.
                if (IsAutoFocusHSChannel(nActiveIndex))
                {
                  nIndex = nMaxChannelNumber - 1;
                } 
                else
                {
                  nIndex = nActiveIndex;
                }
                // The slot takes its name and its black, white and gamma values from the server
                // LUT entry and its scale from the image's first LUT setting. It is then stored as
                // that image's first setting, unlocked, and the status counter is raised by one.
                m_LiveLUTSettings[nIndex].ImageLUT = (string) node.LUTName.Get();
                m_LiveLUTSettings[nIndex].ScaleMax = lutSettings[0].ScaleMax;
                m_LiveLUTSettings[nIndex].ScaleMin = lutSettings[0].ScaleMin;
                m_LiveLUTSettings[nIndex].ScaleUnit = lutSettings[0].ScaleUnit;
                m_LiveLUTSettings[nIndex].RangeBegin = (double) node.BlackValue.Get();
                m_LiveLUTSettings[nIndex].RangeEnd = (double) node.WhiteValue.Get();
                m_LiveLUTSettings[nIndex].Gamma = (double) node.GammaValue.Get();

                lutSettings[0] = m_LiveLUTSettings[nIndex];
                lutSettings[0].Lock = false;

                // Notify the SubjectNode, that a new LUT is available
                LASLife.Viewer.ViewerControlMultiple.SubjectNode.Instance.LUTSettingsStatus.Set(
                1 + (int) LASLife.Viewer.ViewerControlMultiple.SubjectNode.Instance.LUTSettingsStatus.Get());
              }
              break;
            }
          }
        }
      }

      // Copies the server's smart channel mask into the viewer's focused channel mask when it
      // changes.
      if (m_ServerStateValidator.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.PanelBox.SmartChannelMask))
      {
        LASLife.Viewer.ViewerControlMultiple.SubjectNode.Instance.FocusedChannelMask.Set(
          (uint) ServerStateNode_Root.Instance.Confocal.PanelBox.SmartChannelMask.Get());
      }

      // Marks the first notification as done; from now on a current image ID of 0 triggers the
      // fallbacks above.
      m_bServerStateValidatorUpdateAlreadyCalled = true;
		}

		/// <summary>
		/// Shows or hides the camera ROI set at once with Do, and only when IsCommandNeeded returns
		/// true.
		/// </summary>
		private void UpdateCameraRoiSetVisibility(bool bShow)
		{
			LASLife.Commands.Command_ChangeROISetVisibility command = new LASLife.Commands.Command_ChangeROISetVisibility();
			command.ROISetID = CommonDataStructures.ROIs.ROIRepository.ROISetID_Camera;
			command.bShow = bShow;
			if (command.IsCommandNeeded()) command.Do();
		}

		/// <summary>
		/// Keeps the camera ROI set and the server's camera ROI in step. The set is visible only
		/// when the viewed image has exactly the camera's configured size and no series scan runs.
		/// A change of the set itself is written to the server; otherwise the server's corners are
		/// copied into the set, or the set is emptied when the camera ROI is switched off.
		/// </summary>
		private void OnUpdateROIStatiValidator(object sender, EventArgs e)
		{
      EScanState eScanState = (EScanState) ServerStateNode_Root.Instance.Acquire.ScanState.Get();
      bool bIsOnlineReadOut = eScanState == EScanState.eScanSeries;

			CommonDataStructures.ROIs.ROISet ROICollection = CommonDataStructures.ROIs.ROIRepository.Instance.GetROISet(CommonDataStructures.ROIs.ROIRepository.ROISetID_Camera);
			

			if (ROICollection == null) return;

      ScaleTransform realWorldToImageTransformation;
      Size image_size;
      // Without a current image the pixel corners cannot be mapped, so the set is hidden and left
      // as it is.
      bool bSuccess = GetImageTransform(out realWorldToImageTransformation, out image_size);
      if (!bSuccess)
      {
        UpdateCameraRoiSetVisibility(false);
        return;
      }

      uint sizeX = (uint) ServerStateNode_Root.Instance.Camera.Format.ImageSizeX.Get();
      uint sizeY = (uint) ServerStateNode_Root.Instance.Camera.Format.ImageSizeY.Get();

      // For example an image of 1024 by 1024 while the camera reports 512 by 512 hides the set.
      bool bShowCamroi = true;
      bShowCamroi &= (image_size.Width == sizeX);
      bShowCamroi &= (image_size.Height == sizeY);

      // hide ROI when on-line
      if (bIsOnlineReadOut)
			{
        bShowCamroi = false;
      }
      UpdateCameraRoiSetVisibility(bShowCamroi);

			ITSubjectEntry<ObjectChangeDescription> cameraRoiSet = ROICollection.SubjectEntry;
			// An edit of the set takes priority: server changes arriving in the same notification
			// are not copied back into the set.
			if (m_CameraROIValidator.HasEntryChanged(cameraRoiSet))
			{
				UpdateCameraRoiData();
				return;
			}

			// --- Copy Data from the Camera Model to ROI
			ServerStateNode_CameraFormat CameraModel = ServerStateNode_Root.Instance.Camera.Format;
			bool bCameraRoiEnabled = (bool) CameraModel.IsRoiEnabled.Get();
			if (!bCameraRoiEnabled) 
			{
				ROICollection.Clear();
				return;
			}

			// --- Vertices
			PointF[] verticalArray = new PointF[ 4 ];
			// The server stores two opposite corners, and the other two are combined from them in
			// order around the rectangle: corners (10, 20) and (110, 70) give (10, 20), (110, 20),
			// (110, 70), (10, 70).
			verticalArray[ 0 ].X = (uint) CameraModel.RoiLeftHightX.Get();
			verticalArray[ 0 ].Y = (uint) CameraModel.RoiLeftHightY.Get();
			verticalArray[ 2 ].X = (uint) CameraModel.RoiRightButtomX.Get();
			verticalArray[ 2 ].Y = (uint) CameraModel.RoiRightButtomY.Get();

			verticalArray[ 1 ].X = verticalArray[ 2 ].X;
			verticalArray[ 1 ].Y = verticalArray[ 0 ].Y;
			verticalArray[ 3 ].X = verticalArray[ 0 ].X;
			verticalArray[ 3 ].Y = verticalArray[ 2 ].Y;

			// The vertices are converted from the current image's pixels to its world coordinates
			// before they reach the ROI.
			verticalArray = realWorldToImageTransformation.TransScreenToWorld(verticalArray);

			// An existing first ROI is reused, with its transformation reset, so the set keeps a
			// single ROI; a new single-target ROI is created only for an empty set.
			if (ROICollection.Count > 0)
			{
				SingleROI TheROI = (SingleROI) ROICollection[0];
        TaldeVel.ROITransformation RW2ImageTransform = new ROITransformation();
        RW2ImageTransform.Reset();
        TheROI.Transformation = RW2ImageTransform;
        TheROI.Vertices = verticalArray;
			}
			else
			{
				SingleROI TheROI = new SingleROI(TaldeVel.EROIType.ROITYPE_SINGLETGT, TaldeVel.EROIAction.ROIACTION_NONE, ROICollection.ROITransformType);
				TheROI.Vertices = verticalArray;
				ROICollection.Add(TheROI);
			}
		}

		/// <summary>
		/// Rebinds the confocal ROI-scan set to the ROI-set container whose ID the server reports.
		/// An ID of 0, a failed lookup or an element that is not a DMROISet disposes the current
		/// manager and leaves the set's contents alone. Otherwise the old manager is disposed, the
		/// set is cleared and a new ROIToDataContainerManager is created, so the new manager starts
		/// from an empty set.
		/// </summary>
		private void UpdateConfocalROIScanmanager()
		{
			uint id = (uint) ServerStateNode_Root.Instance.Confocal.ROIScan.CurrentDCROISetID.Get();

			DMROISet dataContainer = null;
			if (id != 0)
			{
				try
				{
					dataContainer = DataManager.Instance.Factory.GetElement((int)id) as DMROISet;
				}
				catch
				{
					dataContainer = null;
				}
			}

			if (dataContainer == null)
			{
				// Kill the ROIToDataContainerManager
				if (m_ConfocalROIScanManager != null)
				{
					m_ConfocalROIScanManager.Dispose();
					m_ConfocalROIScanManager = null;
				}
				return;
			}

			ROISet scanRoi = CommonDataStructures.ROIs.ROIRepository.Instance.GetROISet(CommonDataStructures.ROIs.ROIRepository.ROISetID_ConfocalROIScan);

			if (m_ConfocalROIScanManager != null)
			{
				m_ConfocalROIScanManager.Dispose();
				m_ConfocalROIScanManager = null;
			}

			scanRoi.Clear();

			// Create a new ROIToDataContainerManager
			m_ConfocalROIScanManager = new ROIToDataContainerManager(scanRoi, dataContainer);
		}

		/// <summary>
		/// Same rebinding as UpdateConfocalROIScanmanager, for the beampark ROI set and the
		/// server's bleach-point ROI-set container.
		/// </summary>
		private void UpdateBeamparkROIScanmanager()
		{
			uint id = (uint) ServerStateNode_Root.Instance.Confocal.ROIScan.CurrentDCBleachPointROISetID.Get();

			DMROISet dataContainer = null;
			if (id != 0)
			{
				try
				{
					dataContainer = DataManager.Instance.Factory.GetElement((int)id) as DMROISet;
				}
				catch
				{
					dataContainer = null;
				}
			}

			if (dataContainer == null)
			{
				// Kill the ROIToDataContainerManager
				if (m_BeamparkROIScanManager != null)
				{
					m_BeamparkROIScanManager.Dispose();
					m_BeamparkROIScanManager = null;
				}
				return;
			}

			ROISet scanRoi = CommonDataStructures.ROIs.ROIRepository.Instance.GetROISet(CommonDataStructures.ROIs.ROIRepository.ROISetID_BeamparkROIScan);

			if (m_BeamparkROIScanManager != null)
			{
				m_BeamparkROIScanManager.Dispose();
				m_BeamparkROIScanManager = null;
			}

			scanRoi.Clear();

			// Create a new ROIToDataContainerManager
			m_BeamparkROIScanManager = new ROIToDataContainerManager(scanRoi, dataContainer);
		}

    /// <summary>
    /// Same rebinding for the confocal zoom-in ROI set, called from the constructor with the
    /// server's current zoom-in container ID.
    /// </summary>
    private void UpdateZoomInROIManager()
    {
      uint id = (uint) ServerStateNode_Root.Instance.Confocal.ZoomIn.CurrentDCROISetID.Get();

      DMROISet dataContainer = null;
      if (id != 0)
      {
        try
        {
          dataContainer = DataManager.Instance.Factory.GetElement((int)id) as DMROISet;
        }
        catch
        {
          dataContainer = null;
        }
      }

      if (dataContainer == null)
      {
        // Kill the ROIToDataContainerManager
        if (m_ZoomInROIManager != null)
        {
          m_ZoomInROIManager.Dispose();
          m_ZoomInROIManager = null;
        }
        return;
      }

      ROISet ZoomInROISet = ROIRepository.Instance.GetROISet(ROIRepository.ROISetID_ConfocalZoomIn);

      if (m_ZoomInROIManager != null)
      {
        m_ZoomInROIManager.Dispose();
        m_ZoomInROIManager = null;
      }

      ZoomInROISet.Clear();

      // Create a new ROIToDataContainerManager
      m_ZoomInROIManager = new ROIToDataContainerManager(ZoomInROISet, dataContainer);
    }


		/// <summary>
		/// Keeps the server's current bleach point and the GUI's selected ROI name in step. A new
		/// container ID rebinds the beampark set first. A new bleach-point index selects that ROI's
		/// name when 0 &lt;= index &lt; count. A changed set or name makes the first ROI whose name
		/// compares equal the current bleach point, and nothing happens when none matches.
		/// </summary>
		private void OnUpdateBeamparkROIValidator(object sender, System.EventArgs e)
		{
			if (m_BeamparkROIValidator.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Confocal.ROIScan.CurrentDCBleachPointROISetID))
			{
				UpdateBeamparkROIScanmanager();
			}

			ROISet beamparkROISet = CommonDataStructures.ROIs.ROIRepository.Instance.GetROISet(CommonDataStructures.ROIs.ROIRepository.ROISetID_BeamparkROIScan);

			if (m_BeamparkROIValidator.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.ROIScan.CurrentBleachPoint))
			{
				int nCurrentBleachPoint = (int) ServerStateNode_Root.Instance.Confocal.ROIScan.CurrentBleachPoint.Get();
				if (nCurrentBleachPoint >= 0 && nCurrentBleachPoint < beamparkROISet.Count)
				{
					ROI rroi = beamparkROISet[nCurrentBleachPoint] as ROI;
					if (rroi != null)
					{
						GUISubjectNode.Instance.SelectedRoiName.Set(rroi.Name);
					}
				}
			}

			if (m_BeamparkROIValidator.HasEntryChanged(beamparkROISet.SubjectEntry) || m_BeamparkROIValidator.HasEntryChanged(GUISubjectNode.Instance.SelectedRoiName))
			{
				string strSelectedName = (string) GUISubjectNode.Instance.SelectedRoiName.Get();
				for (int i = 0, count = beamparkROISet.Count; i < count; ++i )
				{
					ROI rroi = beamparkROISet[i] as ROI;
					if (rroi != null)
					{
						if (strSelectedName.CompareTo(rroi.Name) == 0)
						{
							ServerStateNode_Root.Instance.Confocal.ROIScan.CurrentBleachPoint.Set(i);
							return;
						}
					}
				}
			}
		}


    /// <summary>
    /// Rebinds the FCS beampark set on every notification without asking which entry changed.
    /// </summary>
    private void OnUpdateFCSBeamparkROIValidator(object sender, System.EventArgs e)
    {
      UpdateFCSBeamparkROIScanmanager();
    }


    /// <summary>
    /// When the scan mode name contains "xt", the confocal ROI-scan set accepts only bleach lines
    /// and every other ROI in it is disposed. Any other mode switches the set back to image ROIs
    /// without restoring disposed ones. The match is case-sensitive, so "XT" does not count.
    /// </summary>
    private void OnUpdateCofocalScanningXTValidator(object sender, System.EventArgs e)
    {
      string mode = (string) ServerStateNode_Root.Instance.Acquire.ActiveScanMode.Get();
      bool bIsXT = mode.IndexOf("xt") >= 0;

      ROISet scanRoi = CommonDataStructures.ROIs.ROIRepository.Instance.GetROISet(CommonDataStructures.ROIs.ROIRepository.ROISetID_ConfocalROIScan);

      if (scanRoi == null) return;

      if (bIsXT)
      {
        scanRoi.ROIType = TaldeVel.EROIType.ROITYPE_BLEACHLINE;
        // remove all but the bleach lines!
        for (int i = scanRoi.Count - 1; i >= 0; i--)
        {
          // The loop runs backwards so that the positions still to visit stay valid if disposing a
          // ROI removes it from the set.
          ROI roi = (ROI) scanRoi[i];
          if (roi.ROIType != TaldeVel.EROIType.ROITYPE_BLEACHLINE) roi.Dispose();
        }
      } else
      {
        scanRoi.ROIType = TaldeVel.EROIType.ROITYPE_IMAGE;
      }
    }


    /// <summary>
    /// A new container ID rebinds the manager and rewrites each child's AOTFAttachment. A changed
    /// ROI set first creates missing laser attachments and then reconciles them all with the
    /// present laser lines, and a change of any registered laser wavelength also reconciles them.
    /// </summary>
    private void OnUpdateConfocalROIScanValidator(object sender, System.EventArgs e)
    {
      ROISet scanRoi = CommonDataStructures.ROIs.ROIRepository.Instance.GetROISet(CommonDataStructures.ROIs.ROIRepository.ROISetID_ConfocalROIScan);
      // Registration is repeated on every notification with the set the repository returns at that
      // moment.
      m_ConfocalROIScanValidator.Register(scanRoi.SubjectEntry);
      m_ConfocalROIScanValidator.Register(ServerStateNode_Root.Instance.Confocal.ROIScan.CurrentDCROISetID);

      if (m_ConfocalROIScanValidator.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.ROIScan.CurrentDCROISetID))
      {
        UpdateConfocalROIScanmanager();

        // Reset all AOTF attachments
        DMObject datacontainer = DataManager.Instance.Factory.GetElement((int) ServerStateNode_Root.Instance.Confocal.ROIScan.CurrentDCROISetID.Value);
        // Only each child's plain AOTFAttachment is read and written back with true as second
        // argument; the chaser and super continuum attachments are not touched.
        if (datacontainer != null)
        {
          foreach (DMObject dmobj in datacontainer.GetChildren())
          {
            AOTFAttachment aotfGain = new AOTFAttachment();
            dmobj.GetAttachment(aotfGain);
            dmobj.SetAttachment(aotfGain, true);
          }
        }
      }

      // Check if Scanning ROIs are changed
      if (m_ConfocalROIScanValidator.HasEntryChanged(scanRoi.SubjectEntry))
      {
        CreateROIScanAttachments();
        UpdateScanRoiAttachments();
      }

      // Check if the existing SuperK  lasers have changed as an option has been purchased
      if (m_SuperContLaserListEntryObserver.HasOneEntryChanged())
      {
        UpdateScanRoiAttachments();
      }
    }

    /// <summary>
    /// For children of the scan container whose last GetAttachment call reports nothing, builds the
    /// laser attachments from the present laser state: a line counts as on when the intensity of
    /// its first value is above 0. Lines of the two super continuum AOTF types go into the
    /// ChaserAOTFAttachment, ePulsed635Vis lines into the SuperContinuumAOTFAttachment, all others
    /// into the AOTFAttachment, and all three are written.
    /// </summary>
    private void CreateROIScanAttachments()
    {
      ROISet scanRoi = CommonDataStructures.ROIs.ROIRepository.Instance.GetROISet(CommonDataStructures.ROIs.ROIRepository.ROISetID_ConfocalROIScan);

      DMObject datacontainer = DataManager.Instance.Factory.GetElement((int) ServerStateNode_Root.Instance.Confocal.ROIScan.CurrentDCROISetID.Value);

      AOTFAttachment aotfGain = new AOTFAttachment();
      ChaserAOTFAttachment aotfChaserGain = new ChaserAOTFAttachment();
      SuperContinuumAOTFAttachment aotfSuperContinuumGain = new SuperContinuumAOTFAttachment();

      if (datacontainer != null)
      {
        if (datacontainer is DMROISet)
        {
          foreach (DMObject dmobj in datacontainer.GetChildren())
          {
            bool attach = false;
            attach = dmobj.GetAttachment(aotfGain);
            attach = dmobj.GetAttachment(aotfChaserGain);
            attach = dmobj.GetAttachment(aotfSuperContinuumGain);
            if (!attach)
            {

              foreach (ServerStateNode_AOTF aotfnode in ServerStateNode_Root.Instance.Confocal.AOTFList)
              {
                string name = (string) aotfnode.AOTFType.Get();
                EAotfQualifier eAotfType = (EAotfQualifier) aotfnode.AOTFeType.Get();
                foreach (ServerStateNode_AOTFLaserLine laserlinenode in aotfnode)
                {
                  // The wavelength is stored as a boxed int and narrowed to ushort, the index type
                  // of all three attachments.
                  ushort wl = (ushort)(int) laserlinenode.WaveLength.Get();
                  if ((eAotfType ==  EAotfQualifier.AOTF_TYPE_SUPER_CONTINUUM_IN_SUPER_RANGE)
                    || (eAotfType ==  EAotfQualifier.eSupercontinuumVisible)) 
                  {
                    aotfChaserGain[wl] = (0.0 < (double)((ServerStateNode_AOTFLaserLineValue)laserlinenode[0]).Intensity.Get());
                  }
                  else
                  if (eAotfType ==  EAotfQualifier.ePulsed635Vis)
                  {
                    aotfSuperContinuumGain[wl] = (0.0 < (double)((ServerStateNode_AOTFLaserLineValue)laserlinenode[0]).Intensity.Get());
                  }
                  else
                  {
                    aotfGain[wl] = (0.0 < (double)((ServerStateNode_AOTFLaserLineValue)laserlinenode[0]).Intensity.Get());
                  }
                }
              }

              dmobj.SetAttachment(aotfGain, true);
              dmobj.SetAttachment(aotfChaserGain, true);
              dmobj.SetAttachment(aotfSuperContinuumGain, true);
            }
          }
        }
      }

    }

    /// <summary>
    /// Hands every AOTF's laser line WaveLength entries to the helper in one list, so that a
    /// wavelength change shows up in HasOneEntryChanged, while intensity changes do not.
    /// </summary>
    private void RegisterLasers()
    {
      System.Collections.ArrayList laserlines = new System.Collections.ArrayList();

      // walk the laser list and register the wavelengths (not the value!)
      foreach (ServerStateNode_AOTF aotfnode in ServerStateNode_Root.Instance.Confocal.AOTFList)
      {
        EAotfQualifier eAotfType = (EAotfQualifier) aotfnode.AOTFeType.Value;
        foreach (ServerStateNode_AOTFLaserLine laserlinenode in aotfnode)
        {
          laserlines.Add(laserlinenode.WaveLength);
        }
      }
      m_SuperContLaserListEntryObserver.UpdateEntryList(laserlines);
    }

    private void UpdateScanRoiAttachments()
    {
      try
      {
        CommonDataStructures.ROIs.ROIRepository.Instance.GetROISet(CommonDataStructures.ROIs.ROIRepository.ROISetID_ConfocalROIScan);

        DMObject datacontainer = DataManager.Instance.Factory.GetElement((int) ServerStateNode_Root.Instance.Confocal.ROIScan.CurrentDCROISetID.Value);

        AOTFAttachment aotfGain = new AOTFAttachment();
        ChaserAOTFAttachment aotfChaserGain = new ChaserAOTFAttachment();
        SuperContinuumAOTFAttachment aotfSuperContinuumGain = new SuperContinuumAOTFAttachment();

        bool bForceWrite = false;

        if (datacontainer != null)
        {
          if (datacontainer is DMROISet)
          {
            foreach (DMObject dmobj in datacontainer.GetChildren())
            {
              dmobj.GetAttachment(aotfGain);
              dmobj.GetAttachment(aotfChaserGain);
              dmobj.GetAttachment(aotfSuperContinuumGain);
              foreach (ServerStateNode_AOTF aotfnode in ServerStateNode_Root.Instance.Confocal.AOTFList)
              {
                string name = (string) aotfnode.AOTFType.Get();
                EAotfQualifier eAotfType = (EAotfQualifier) aotfnode.AOTFeType.Get();

                // 0 stands for no wavelength found; the lists collect the hardware wavelengths of
                // the attachment type this AOTF maps to.
                ushort tocreate = 0;
                ushort todelete = 0;
                List<ushort> laserhw = new List<ushort>();
                List<ushort> laseratt = new List<ushort>();
                List<ushort> laserattsk = new List<ushort>();

                foreach (ServerStateNode_AOTFLaserLine laserlinenode in aotfnode)
                {
                  ushort wl = (ushort)(int) laserlinenode.WaveLength.Get();

                  if ((eAotfType == EAotfQualifier.AOTF_TYPE_SUPER_CONTINUUM_IN_SUPER_RANGE)
                    || (eAotfType == EAotfQualifier.eSupercontinuumVisible))
                  {
                    if (!aotfChaserGain.Contains(wl))
                    {
                      todelete = wl;
                    }
                    laseratt.Add(wl);
                  }
                  else
                  if (eAotfType == EAotfQualifier.ePulsed635Vis)
                  {
                    if (!aotfSuperContinuumGain.Contains(wl))
                    {
                      todelete = wl;
                    }
                    laserattsk.Add(wl);
                  }
                  else
                  {
                    if (!aotfGain.Contains(wl))
                    {
                      todelete = wl;
                    }
                    laserhw.Add(wl);
                  }
                }



                if ((eAotfType == EAotfQualifier.AOTF_TYPE_SUPER_CONTINUUM_IN_SUPER_RANGE)
                  || (eAotfType == EAotfQualifier.eSupercontinuumVisible))
                {
                  foreach (ushort wl in aotfChaserGain.WavelengthList)
                  {
                    if (!laseratt.Contains(wl))
                    {
                      tocreate = wl;
                    }
                  }
                  // At most one missing and one stale wavelength are paired per AOTF in each call,
                  // and a wavelength of 0 counts as none.
                  if (todelete != 0)
                  {
                    if (tocreate != 0)
                    {
                      aotfChaserGain[todelete] = aotfChaserGain[tocreate];
                      aotfChaserGain.Remove(tocreate);
                    }
                    else
                    {
                      aotfChaserGain[todelete] = false;
                    }
                    bForceWrite = true;
                  }
                }
                else
                if (eAotfType == EAotfQualifier.ePulsed635Vis)
                {
                  foreach (ushort wl in aotfSuperContinuumGain.WavelengthList)
                  {
                    if (!laserattsk.Contains(wl))
                    {
                      tocreate = wl;
                    }
                  }
                  if (todelete != 0)
                  {
                    if (tocreate != 0)
                    {
                      aotfSuperContinuumGain[todelete] = aotfSuperContinuumGain[tocreate];
                      aotfSuperContinuumGain.Remove(tocreate);
                    }
                    else
                    {
                      aotfSuperContinuumGain[todelete] = false;
                    }
                    bForceWrite = true;
                  }
                }
                else
                {
                  foreach (ushort wl in aotfGain.WavelengthList)
                  {
                    if (!laserhw.Contains(wl))
                    {
                      tocreate = wl;
                    }
                  }
                  if (todelete != 0)
                  {
                    if (tocreate != 0)
                    {
                      aotfGain[todelete] = aotfGain[tocreate];
                      aotfGain.Remove(tocreate);
                    }
                    else
                    {
                      aotfGain[todelete] = false;
                    }
                    bForceWrite = true;
                  }
                }

              }

              // Attachments are written back for the current child and every later one once
              // bForceWrite has been set.
              if (bForceWrite)
              {
                dmobj.SetAttachment(aotfGain, true);
                dmobj.SetAttachment(aotfChaserGain, true);
                dmobj.SetAttachment(aotfSuperContinuumGain, true);
              }
            }

          }
        }
      }
      catch (Exception ex )
      {
        // A failure stops the remaining children and is only traced.
        DebugTracer tracer = new DebugTracer();
        tracer.Write(ex);
        tracer.Trace();
      }
    }


    /// <summary>
    /// Shows the quantification ROI set and enables live quantification only in a quantify or
    /// evaluation phase, and hides the XY range ROI while it does. Nothing happens unless the
    /// workflow bar, ATL mode or a FRAP, FRAP_XT, FRET_AB or FRET_SE step changed. Bleaching, time
    /// stack, GUI preview and single grab show it when the workflow bar is on quantify, the four
    /// wizards in their evaluation step, and any other mode hides it.
    /// </summary>
    private void CheckQuantiROISetActive()
    {
      bool bCheckQuantiROISetActive = false;

      bCheckQuantiROISetActive |= m_GlobalROIValidator.HasEntryChanged(GUISubjectNode.Instance.WorkflowBar);
      bCheckQuantiROISetActive |= m_GlobalROIValidator.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ATL.ATLMode);
      bCheckQuantiROISetActive |= m_GlobalROIValidator.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.FRAP.CurrentFRAPStep);
      bCheckQuantiROISetActive |= m_GlobalROIValidator.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.FRAP_XT.CurrentFRAPStep);
      bCheckQuantiROISetActive |= m_GlobalROIValidator.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.FRET_AB.CurrentFRET_AB_Step);
      bCheckQuantiROISetActive |= m_GlobalROIValidator.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.FRET_SE.CurrentFRET_SE_Step);

      if (!bCheckQuantiROISetActive) return;

      bool bShowQuanti = false;
      EATLUIMode eATLMode = (EATLUIMode) ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Get();
      if (eATLMode == EATLUIMode.Bleaching || eATLMode == EATLUIMode.UIMODE_TIMESTACK || eATLMode == EATLUIMode.eATLUIModeGuiPreview )
      {
        CommonDataStructures.EWorkflowBar bar = (CommonDataStructures.EWorkflowBar) GUISubjectNode.Instance.WorkflowBar.Get();
        bShowQuanti = bar == EWorkflowBar.eWFB_Quantify;
      } else
        if (eATLMode == EATLUIMode.eATLUIModeWizardFRAP)
        {
          EFRAPStep frapStep = (EFRAPStep) ServerStateNode_Root.Instance.Acquire.FRAP.CurrentFRAPStep.Get();
          bShowQuanti = frapStep == EFRAPStep.eFRAPStepEvaluation;
        } else
          if (eATLMode == EATLUIMode.eATLUIModeWizardFRAP_XT)
          {
            EFRAPStep frapStep = (EFRAPStep) ServerStateNode_Root.Instance.Acquire.FRAP_XT.CurrentFRAPStep.Get();
            bShowQuanti = frapStep == EFRAPStep.eFRAPStepEvaluation;
          } else
            if (eATLMode == EATLUIMode.eATLUIModeWizardFRET_AB)
            {
              EFRET_ABStep step = (EFRET_ABStep) ServerStateNode_Root.Instance.Acquire.FRET_AB.CurrentFRET_AB_Step.Get();
              bShowQuanti = step == EFRET_ABStep.eFRET_ABStepEvaluation;
            } else 
              if (eATLMode == EATLUIMode.eATLUIModeWizardFRET_SE)
              {
                EFRET_SEStep step = (EFRET_SEStep) ServerStateNode_Root.Instance.Acquire.FRET_SE.CurrentFRET_SE_Step.Get();
                bShowQuanti = step == EFRET_SEStep.eFRET_SEStepEvaluation;
              }
              else
                if (eATLMode == EATLUIMode.UIMODE_SINGLE_GRAB)
                {
                  CommonDataStructures.EWorkflowBar bar = (CommonDataStructures.EWorkflowBar) GUISubjectNode.Instance.WorkflowBar.Get();
                  bShowQuanti = bar == EWorkflowBar.eWFB_Quantify;
                }

      LASLife.Viewer.ViewerControlMultiple.SubjectNode.Instance.ShowRangeRoiOnXY.Value = !bShowQuanti;

      if (bShowQuanti)
      {
        Quantification.QuanificationLogic.Instance.LiveUpdateEnabled = true;
        LASLife.Commands.Command_AddROISet cmdAddSet = new LASLife.Commands.Command_AddROISet();
        cmdAddSet.ROISetID = CommonDataStructures.ROIs.ROIRepository.ROISetID_Quantification;
        if (cmdAddSet.IsCommandNeeded()) cmdAddSet.Do();
      }
      else
      {
        Quantification.QuanificationLogic.Instance.LiveUpdateEnabled = false;
        LASLife.Commands.Command_RemoveROISet cmdRemoveSet = new LASLife.Commands.Command_RemoveROISet();
        cmdRemoveSet.ROISetID = CommonDataStructures.ROIs.ROIRepository.ROISetID_Quantification;
        if (cmdRemoveSet.IsCommandNeeded()) cmdRemoveSet.Do();
      }
    }

		/// <summary>
		/// Runs the quantification check first, then makes the topmost entry of the viewer's active
		/// ROI sets the current ROI set if it is shown; an empty list or a hidden top entry gives
		/// ID 0.
		/// </summary>
		private void OnUpdateROIGlobalROIValidator(object sender, System.EventArgs e)
		{
      CheckQuantiROISetActive();

			// ------------ GlobalROI entry handling -----------
			ActiveROISetInfo[] activeROISets = (ActiveROISetInfo[]) LASLife.Viewer.ViewerControlMultiple.SubjectNode.Instance.ActiveROISets.Get();

			ulong uiNewScanningROISet = 0;

			// the topmost entry is visible
			if (activeROISets.Length > 0 && activeROISets[0].bShow)
			{
				uiNewScanningROISet = activeROISets[0].ROISetID;
			}

			LASLife.Viewer.ViewerControlMultiple.SubjectNode.Instance.CurrentROISetID.Set(uiNewScanningROISet);
    }

    /// <summary>
    /// Builds the mapping between the current image's pixels and its world coordinates from
    /// dimensions 0 and 1, with pixel y counted from the top. The world rectangle has the dimension
    /// lengths as size and starts at -origin - length/2 in x and origin - length/2 in y: a 512 by
    /// 512 image with length 100 and origin 10 in both spans x from -60 to 40 and y from -40 to 60.
    /// It returns false with default outputs unless the element is a DMImage, and only DMException
    /// from the lookup is caught.
    /// </summary>
    public static bool GetImageTransform(out ScaleTransform RealWorldToImageTransformation, out Size ImageSize)
    {
      bool bSuccess = false;
      RealWorldToImageTransformation = new ScaleTransform();
      ImageSize = new Size(0, 0);

      DMObject currentDC = null;
      try
      {
        // Get the Data container
        currentDC = DataManager.Instance.Factory.GetElement(
          (int) LASLife.Viewer.ViewerControlMultiple.SubjectNode.Instance.CurrentImageID.Get());
      }
      catch (DMException ex)
      {
        DebugTracer tracer = new DebugTracer();
        tracer.Write(ex);
        tracer.Trace();
      }

      if (currentDC != null && currentDC is DMImage)
      {
        DMImageDescription desc = ((DMImage) currentDC).GetImageDescription();
        RealWorldToImageTransformation.DrawingArea = new RectangleF(
          0, 0,
          desc.GetDimDescription(0).NumberOfElements,
          desc.GetDimDescription(1).NumberOfElements);
        RealWorldToImageTransformation.YStart = EnumYOrigin.Top;
        ImageSize.Width = (int) desc.GetDimDescription(0).NumberOfElements;
        ImageSize.Height = (int) desc.GetDimDescription(1).NumberOfElements;
        RealWorldToImageTransformation.WorldCoordinates = new RectangleF(
				  (float)  (-desc.GetDimDescription(0).Origin - desc.GetDimDescription(0).Length / 2.0),
				  (float)   (desc.GetDimDescription(1).Origin - desc.GetDimDescription(1).Length / 2.0),
				  (float)   desc.GetDimDescription(0).Length,
				  (float)   desc.GetDimDescription(1).Length
				);
        bSuccess = true;
      }

      // The loaded element is disposed in either case; only the copied numbers are returned.
      if (currentDC != null)
      {
        currentDC.Dispose();
      }
      return bSuccess;
    }

		/// <summary>
		/// Writes the first camera ROI back to the server as pixel corners, and only on a camera
		/// system; an empty set turns the server's camera ROI off. The ROI bounds are mapped to
		/// pixels and clamped to 0..ImageSizeX and 0..ImageSizeY, so with a width of 640 an x of -5
		/// becomes 0 and 700 becomes 640. Convert.ToUInt32 then rounds to the nearest integer, with
		/// halves going to even. A ROI that is not a single target switches the camera ROI off
		/// without writing corners.
		/// </summary>
		private void UpdateCameraRoiData()
    {      
			ScaleTransform realWorldToImageTransformation;
			Size image_size;
			bool bSuccess = GetImageTransform(out realWorldToImageTransformation,out image_size);
			if (!bSuccess)
			{
				return;
			}

			if (realWorldToImageTransformation == null) return;

			if (m_SystemType != EDataSource.eDataSourceCamera) return;

			ROISet camROISet = CommonDataStructures.ROIs.ROIRepository.Instance.GetROISet(CommonDataStructures.ROIs.ROIRepository.ROISetID_Camera);
			if (camROISet == null) return;
			if (camROISet.Count < 1) 
			{
				HWServerConnection.ServerStateNode_Root.Instance.Camera.Format.IsRoiEnabled.Set(false);
				return;
			}

			ROI roi = (ROI) camROISet[0];
      // The bounds are taken with a freshly reset transformation and only then mapped to pixels by
      // the image transform.
      ROITransformation toPixelTransform = new ROITransformation();
      toPixelTransform.Reset();
			PointF[] textPoint = roi.GetBounds(toPixelTransform).BoundsRectPointArray;

			PointF[] verticalArray = new PointF[textPoint.GetLength(0)];
			int index = 0;

			bool bSaveValues = true;
			bSaveValues &= realWorldToImageTransformation != null;
			bSaveValues &= (roi.ROIType == TaldeVel.EROIType.ROITYPE_SINGLETGT);

			if (bSaveValues)
			{
				uint sizeX = (uint) ServerStateNode_Root.Instance.Camera.Format.ImageSizeX.Get();
				uint sizeY = (uint) ServerStateNode_Root.Instance.Camera.Format.ImageSizeY.Get();

				foreach(PointF point in textPoint)
				{
					verticalArray[index] = realWorldToImageTransformation.TransWorldToScreen(point);
					verticalArray[index].X = Math.Max(0, verticalArray[index].X);
					verticalArray[index].X = Math.Min(sizeX, verticalArray[index].X);
					verticalArray[index].Y = Math.Max(0, verticalArray[index].Y);
					verticalArray[index].Y = Math.Min(sizeY, verticalArray[index].Y);
					index++;
				}

				// Bounds points 0 and 2 are written as the two opposite corners the server stores.
				uint dataTrans = System.Convert.ToUInt32(verticalArray[0].X);
				ServerStateNode_Root.Instance.Camera.Format.RoiLeftHightX.Set(dataTrans);

				dataTrans = System.Convert.ToUInt32(verticalArray[0].Y);
				ServerStateNode_Root.Instance.Camera.Format.RoiLeftHightY.Set(dataTrans);

				dataTrans = System.Convert.ToUInt32(verticalArray[2].Y);
				ServerStateNode_Root.Instance.Camera.Format.RoiRightButtomY.Set(dataTrans);

				dataTrans = System.Convert.ToUInt32(verticalArray[2].X);
				ServerStateNode_Root.Instance.Camera.Format.RoiRightButtomX.Set(dataTrans);
			}

			HWServerConnection.ServerStateNode_Root.Instance.Camera.Format.IsRoiEnabled.Set(bSaveValues);
		}

		/// <summary>
		/// Formats the remaining time rounded to whole seconds and keeps the countdown timer
		/// running while it is positive; 0 or less clears the text and stops the timer. 3725.4 s
		/// rounds to 3725 and reads "Remaining Time: 1 hours 2 min 5 sec", 59.6 s rounds to 60 and
		/// reads "1 min 0 sec", and 42 reads "42 sec". A value that cannot be read as a double
		/// shows "-".
		/// </summary>
		private void OnUpdateRemainingTimeValidator(object sender, System.EventArgs e)
		{
			try
			{
				double dRemainingTIme = (double)GUISubjectNode.Instance.RemainingTime.Get();
				if (dRemainingTIme <= 0)
				{
					GUISubjectNode.Instance.RemainingTimeString.Set("");
					m_RemainingTimeTimer.Stop();
					return;
				}
				m_RemainingTimeTimer.Start();

				string strText = "Remaining Time: ";
				int nRemainingTIme = (int)(dRemainingTIme + 0.5);

				int nHours = nRemainingTIme / 3600;
				nRemainingTIme -= nHours * 3600;
				int nMinutes = nRemainingTIme / 60;
				nRemainingTIme -= nMinutes * 60;

				if (nHours > 0)
				{
					strText += string.Format("{0} hours {1} min {2} sec", nHours, nMinutes, nRemainingTIme);
				}
				else if (nMinutes > 0)
				{
					strText += string.Format("{0} min {1} sec", nMinutes, nRemainingTIme);
				}
				else
				{
					strText += string.Format("{0} sec", nRemainingTIme);
				}
				GUISubjectNode.Instance.RemainingTimeString.Set(strText);
			}
			catch (Exception ex)
			{
				DebugTracer tracer = new DebugTracer();
				tracer.Write(ex);
				tracer.Trace();
				GUISubjectNode.Instance.RemainingTimeString.Set("-");
			}
		}

		#region Scan buttons

		private ScanButtonLogic m_ScanButtonLogic = new ScanButtonLogic();

		/// <summary>
		/// Holds the master controller the scan buttons are handed to.
		/// </summary>
		public ScanButtonLogic ScanButtonLogic
		{
			get { return m_ScanButtonLogic; }
		}

		#endregion Scan buttons

		#region Singleton and server messages

		/// <summary>
		/// Set by InitInstance and cleared by DeleteInstance; the constructor does not set it.
		/// </summary>
		private static ApplicationLogic m_Instance;

		/// <summary>
		/// Handlers of asynchronous server messages, by the element name of the message.
		/// </summary>
		private Hashtable m_AsyncMessageHandlers = new Hashtable();

		/// <summary>
		/// The server interface listened to, null until the first handler is attached.
		/// </summary>
		private ServerInterface m_AsyncMessageServer;

		/// <summary>
		/// Receives one asynchronous server message.
		/// </summary>
		public delegate void AsyncMessageDelegate(XmlElement Element);

		/// <summary>
		/// Null until InitInstance has run and after DeleteInstance.
		/// </summary>
		public static ApplicationLogic Instance
		{
			get { return m_Instance; }
		}

		/// <summary>
		/// Creates the application logic of the main frame; later calls keep the first one.
		/// </summary>
		public static void InitInstance()
		{
			if (m_Instance == null)
			{
				m_Instance = new ApplicationLogic();
			}
		}

		/// <summary>
		/// Releases the application logic created by InitInstance.
		/// </summary>
		public static void DeleteInstance()
		{
			if (m_Instance != null)
			{
				// Disposing unhooks the message handler and validators before the reference is
				// cleared, so a later InitInstance builds a fresh instance.
				m_Instance.Dispose();
				m_Instance = null;
			}
		}

		/// <summary>
		/// Hands every asynchronous server message named MessageName to the handler, replacing an
		/// earlier handler of that name. The server's messages are listened to from the first call.
		/// </summary>
		public void AttachAsyncMessageHandler(string MessageName, AsyncMessageDelegate Handler)
		{
			// The Hashtable indexer inserts or replaces, so a second handler attached under the
			// same name replaces the first. The server subscription is made on the first attach
			// only and lasts until Dispose.
			m_AsyncMessageHandlers[MessageName] = Handler;
			if (m_AsyncMessageServer == null)
			{
				m_AsyncMessageServer = ServerInterface.Instance();
				m_AsyncMessageServer.AsyncMessages += new ServerInterface.AsyncMessageHandler(OnAsyncMessages);
			}
		}

		public void DetachAsyncMessageHandler(string MessageName)
		{
			// Removing a name that is not present does nothing, and the server subscription stays
			// even when no handlers remain.
			m_AsyncMessageHandlers.Remove(MessageName);
		}

		/// <summary>
		/// A batch is one message, or a root that holds several; each is handed to the handler of
		/// its name.
		/// </summary>
		private void OnAsyncMessages(XmlElement XMLMessages)
		{
			// The root is dispatched under its own name, then each direct child element under its
			// name, in document order, skipping text and other non-element nodes. A root A holding
			// B and C calls the handlers attached for A, B and C, each only if one exists.
			DispatchAsyncMessage(XMLMessages);
			foreach (XmlNode node in XMLMessages.ChildNodes)
			{
				XmlElement element = node as XmlElement;
				if (element != null)
				{
					DispatchAsyncMessage(element);
				}
			}
		}

		private void DispatchAsyncMessage(XmlElement Element)
		{
			// A name without a handler yields null from the Hashtable, and the message is dropped.
			AsyncMessageDelegate handler = m_AsyncMessageHandlers[Element.Name] as AsyncMessageDelegate;
			if (handler != null)
			{
				handler(Element);
			}
		}

		#endregion Singleton and server messages

		/// <summary>
		/// Unhooks OnAsyncMessages from the server if AttachAsyncMessageHandler hooked it, then
		/// unhooks and disposes the validators handled below.
		/// </summary>
		public void Dispose()
		{
			if (m_AsyncMessageServer != null)
			{
				m_AsyncMessageServer.AsyncMessages -= new ServerInterface.AsyncMessageHandler(OnAsyncMessages);
				m_AsyncMessageServer = null;
			}

			if (m_ExpTreeValidator != null)
			{
				m_ExpTreeValidator.UpdateEvent -= new ObserverUpdateHandler(OnUpdateExpTreeValidator);
				m_ExpTreeValidator.Dispose();
			}

			if (m_ViewerValidator != null)
			{
				m_ViewerValidator.UpdateEvent -= new ObserverUpdateHandler(OnUpdateExpTreeValidator);
				m_ViewerValidator.Dispose();
			}

			if (m_CameraROIValidator != null)
			{
				m_CameraROIValidator.UpdateEvent -= new ObserverUpdateHandler(OnUpdateROIStatiValidator);
				m_CameraROIValidator.Dispose();
			}

			if (m_GlobalROIValidator != null)
			{
				m_GlobalROIValidator.Dispose();
			}
		}

    /// <summary>
    /// Same rebinding as the other managers, for the FCS beampark set, driven by the server's
    /// bleach-point ROI-set container ID.
    /// </summary>
    private void UpdateFCSBeamparkROIScanmanager()
    {
      uint id = (uint) ServerStateNode_Root.Instance.Confocal.ROIScan.CurrentDCBleachPointROISetID.Get();

      DMROISet dataContainer = null;
      if (id != 0)
      {
        try
        {
          dataContainer = DataManager.Instance.Factory.GetElement((int)id) as DMROISet;
        }
        catch
        {
          dataContainer = null;
        }
      }

      if (dataContainer == null)
      {
        // Kill the ROIToDataContainerManager
        if (m_FCSBeamparkROIScanManager != null)
        {
          m_FCSBeamparkROIScanManager.Dispose();
          m_FCSBeamparkROIScanManager = null;
        }
        return;
      }

      ROISet scanRoi = CommonDataStructures.ROIs.ROIRepository.Instance.GetROISet(CommonDataStructures.ROIs.ROIRepository.ROISetID_FCSBeamparkROIScan);

      if (m_FCSBeamparkROIScanManager != null)
      {
        m_FCSBeamparkROIScanManager.Dispose();
        m_FCSBeamparkROIScanManager = null;
      }

      scanRoi.Clear();

      // Create a new ROIToDataContainerManager
      m_FCSBeamparkROIScanManager = new ROIToDataContainerManager(scanRoi, dataContainer);
    }

    /// <summary>
    /// Created in the constructor; each validator hands changes of its registered entries to one
    /// OnUpdate handler.
    /// </summary>
    private IValidator m_ExpTreeValidator;
    private IValidator m_ViewerValidator;
    private IValidator m_ServerStateValidator;
    private IValidator m_CameraROIValidator;
    private IValidator m_GlobalROIValidator;
    private IValidator m_CofocalScanningXTValidator;
		private IValidator m_RemainingTimeValidator;
    private IObserver CurrentImageForServerObserver;

    private IValidator m_ConfocalROIScanValidator;

    /// <summary>
		/// Validator for beampark ROIs
		/// </summary>
		private IValidator m_BeamparkROIValidator;

    /// <summary>
    /// Validator for FCS beampark ROIs
    /// </summary>
    private IValidator m_FCSBeamparkROIValidator;

    /// <summary>
    /// Scan state from the previous scan-state change, used when a continuous camera scan ends.
    /// </summary>
    private EScanState m_LastScanState;
    private BRABETIX.EDataSource m_SystemType; // connected system mode (CONFOCAL or CAMERA)
    /// <summary>
    /// Zoom at the start of a continuous scan and the divisor of ROIZoomFactorLiveScan. It is reset
    /// to 1 on every scan-state change and never holds 0.
    /// </summary>
    private double m_HWZoomAtScanStart = 1.0;

    /// <summary>
    /// Stores the live LUT settings per channel
    /// </summary>
    private LUTSetting[] m_LiveLUTSettings = new LUTSetting[0];
		/// <summary>
		/// Manages the Confocal ROI data container
		/// </summary>
		private ROIToDataContainerManager m_ConfocalROIScanManager;

		/// <summary>
		/// Manages the beampark ROI data container
		/// </summary>
		private ROIToDataContainerManager m_BeamparkROIScanManager;

    /// <summary>
    /// Manages the FCS BleachPoint ROI data container
    /// </summary>
    private ROIToDataContainerManager m_FCSBeamparkROIScanManager;

    /// <summary>
    /// Manages the zoom in area ROI data container
    /// </summary>
    private ROIToDataContainerManager m_ZoomInROIManager;

    /// <summary>
    /// False until the first server-state notification has been handled; the fallbacks for a
    /// current image ID of 0 are skipped until then.
    /// </summary>
    private bool m_bServerStateValidatorUpdateAlreadyCalled = false;
    /// <summary>
    /// Parent collection ID of the latest acquisition, 0 until one is reported; the saving-stack
    /// fallback reads it.
    /// </summary>
    private int m_LastAcquisitionDCParentID = 0;

    /// <summary>
    /// Tracks the laser wavelength entries handed over by RegisterLasers for the confocal ROI-scan
    /// validator.
    /// </summary>
    private SubjectEntryListHelper m_SuperContLaserListEntryObserver;

    /// <summary>
    /// Stores LDMEvent messages as acquisition events on an experiment collection, only in saving
    /// time stack, saving z stack or FRAP wizard mode. Consecutive events for the same collection
    /// share one loaded collection and attachment, which is written when the collection ID changes
    /// and once more after the loop. Relative times are recomputed from file times when a start
    /// time is known, events are filtered by type for the mode, and an event that a stored one can
    /// combine with is merged instead of added.
    /// </summary>
    private void ApplicationLogic_AsyncMessages(System.Xml.XmlElement XMLMessages)
		{
			// Asynchronous messages can have more than one meaning. 
			// With the used interface we have the possibility to get LDMEvents from the HW servers
			// In many cases this event is useless.

			// Normally there is only one LDMEvent, therefore we can force to apply the events to
			// the current exp tree
      EATLUIMode eMode = (EATLUIMode) ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Get();
      bool isSEExperimentMode = eMode == EATLUIMode.SAVEING_TIMESTACK || eMode == EATLUIMode.SAVEING_ZSTACK;
      bool isFRAPMode = eMode == EATLUIMode.eATLUIModeWizardFRAP;
      if ((!isSEExperimentMode) && (!isFRAPMode))
			{
				return;
			}

      UInt32 dcCollectionID = (UInt32)ServerStateNode_Root.Instance.Acquire.ATL.CurrentDCParentID.Get();
			DMCollection SEExperimentDC = null;
			CommonDataStructures.Attachments.AcquisitionEventsAttachment eventsAttachment = null;

			foreach (XmlElement messageNode in XMLMessages.ChildNodes)
			{
				// For now we store only the asynchrone events and omit the other live scan messages
				if (messageNode.Name.CompareTo("LDMEvent") == 0)
				{

					// An event without DCCollectionID goes to the server's current parent
					// collection; the attribute is parsed with the en-US culture.
					UInt32 MessageDCCollectionID = dcCollectionID;
					if (messageNode.HasAttribute("DCCollectionID"))
					{
						MessageDCCollectionID = UInt32.Parse(messageNode.GetAttribute("DCCollectionID"), Culture);
					}

					if (SEExperimentDC != null && SEExperimentDC.ElementID != MessageDCCollectionID)
					{
						// store the attachment and release the dc
						SEExperimentDC.SetAttachment(eventsAttachment, true);
						SEExperimentDC.Dispose();
						SEExperimentDC = null;
						eventsAttachment = null;
					}
					if (SEExperimentDC == null)
					{
						try
						{
							// A load failure, or an element that is not a DMCollection, ends in
							// the catch; that message is skipped and the next one tries again.
							SEExperimentDC = DataManager.GetElement((int) MessageDCCollectionID) as DMCollection;
							eventsAttachment = new CommonDataStructures.Attachments.AcquisitionEventsAttachment();
							SEExperimentDC.GetAttachment(eventsAttachment);
						} catch (Exception ex)
						{
							DebugTracer tracer = new DebugTracer();
							tracer.Write(ex);
							tracer.Trace();
							SEExperimentDC = null;
							eventsAttachment = null;
						}
					}

					if (SEExperimentDC != null)
					{
						CommonDataStructures.AcquisitionEvent acqEvent = new CommonDataStructures.AcquisitionEvent();
						acqEvent.Name = messageNode.GetAttribute("Name");
						// The 64-bit file time is built from two 32-bit halves: TimeStampHigh 1
						// and TimeStampLow 5 give 1 * 2^32 + 5 = 4294967301. The halves are parsed
						// with the current culture, unlike RelativeTime.
						acqEvent.FileTime = (long) UInt32.Parse(messageNode.GetAttribute("TimeStampHigh")) << 32;
						acqEvent.FileTime += UInt32.Parse(messageNode.GetAttribute("TimeStampLow"));
						acqEvent.Type = (int) Int32.Parse(messageNode.GetAttribute("Type"));
						acqEvent.Description = messageNode.GetAttribute("Description");
						acqEvent.RelativeTime = double.Parse(messageNode.GetAttribute("RelativeTime"), Culture);

						// try to calculate a relative time
						DateTime startDateTime = DateTime.MinValue;
						if (SEExperimentDC.HasTimeStamp())
						{
							startDateTime = SEExperimentDC.GetTimeStamp();
						} else
						{
							// loop at the list of all DMImages find the first
							// with one timestamp. this is still not correct, 
							// cause we use the time stamp of the first image,
							// not of the first frame which is by now not
							// delivered by the server

							List<CommonDataStructures.DCNode> dclist = CommonDataStructures.ExperimentManager.CreateInputList(SEExperimentDC.ElementID, typeof(DMImage), false);
							foreach (CommonDataStructures.DCNode node in dclist)
							{
								if (node.TimeStampList.Count > 0)
								{
									startDateTime = (DateTime) node.TimeStampList[0];
								}
							}
						}

						// DateTime.MinValue means no start was found, and the server's relative
						// time is kept; an event 90 s after the start gets 90.
						if (startDateTime > DateTime.MinValue)
						{
							DateTime eventTime = System.DateTime.FromFileTime(acqEvent.FileTime);
							TimeSpan timeDiff = eventTime.Subtract(startDateTime);
							acqEvent.RelativeTime = timeDiff.TotalSeconds;
						}

						// this is always reserved for later use
						acqEvent.bShowInGraph = true;
						// Only "1" means true, any other value false, and a missing attribute
						// keeps the default true.
						if (messageNode.HasAttribute("ShowInGraph"))
						{
							acqEvent.bShowInGraph = messageNode.GetAttribute("ShowInGraph") == "1" ? true : false;
						}

            acqEvent.bShowInEventList = true;
            if (messageNode.HasAttribute("ShowInEventList"))
            {
              acqEvent.bShowInEventList = messageNode.GetAttribute("ShowInEventList") == "1" ? true : false;
            }

						// check the child node for further timestamps
						foreach (XmlElement childNode in messageNode)
						{
							// Each TS child adds an extra timestamp, built from its high and low
							// halves in the same way, with its relative time taken as given.
							if (childNode.Name.CompareTo("TS") == 0)
							{
								CommonDataStructures.AcquisitionEvent.TimeInfo ti = new CommonDataStructures.AcquisitionEvent.TimeInfo();
								ti.FileTime = (long) UInt32.Parse(childNode.GetAttribute("TimeStampHigh")) << 32;
								ti.FileTime += UInt32.Parse(childNode.GetAttribute("TimeStampLow"));
								ti.RelativeTime = double.Parse(childNode.GetAttribute("RelativeTime"), Culture);
								acqEvent.ExtraTimeStamps.Add(ti);
							}
						}

						System.DateTime tmstpold2 = System.DateTime.FromFileTime(acqEvent.FileTime);

						// Show stimulation events only in die Graph
            bool bShowOnlyInGraph = acqEvent.Type != (int) EAcqEventType.EVENT_TYPE_STIMULATION
                                      && acqEvent.Type != (int) EAcqEventType.EVENT_TYPE_OPTOGENIC
                                      && acqEvent.Type != (int) EAcqEventType.EVENT_TYPE_POSTSET;
            // In FRAP mode the filter is replaced so that only bleach and prebleach events are
            // kept; outside FRAP every type except stimulation, optogenic and postset is kept.
            if (isFRAPMode)
            {
              bShowOnlyInGraph = acqEvent.Type == (int) EAcqEventType.EVENT_TYPE_FRAP_BLEACH 
                              || acqEvent.Type == (int) EAcqEventType.EVENT_TYPE_FRAP_PREBLEACH;
            }

            // Debug mode stores every event whatever its type. Each event is offered to the stored
            // events in order, the first whose Combine returns true absorbs it, and otherwise it
            // is appended.
            if (bShowOnlyInGraph || DebugSwitches.bDebugMode)
            {
							bool bCombined = false;
							foreach (CommonDataStructures.AcquisitionEvent anotherEvent in eventsAttachment.EventList)
							{
								bCombined = anotherEvent.Combine(acqEvent);
								if (bCombined) break;
							}
							if (!bCombined)
							{
								eventsAttachment.EventList.Add(acqEvent);
							}
						}
					}
				}
			}

			// Writes the attachment of the last collection handled; earlier collections were
			// written when the ID changed.
			if (SEExperimentDC != null)
			{
				SEExperimentDC.SetAttachment(eventsAttachment, true);
			}
		}

    /// <summary>
    /// Maps an active channel index to its camera channel node: an index inside ChannelList gives
    /// that entry, any larger index gives the high-speed autofocus channel while it is active, and
    /// otherwise the result is null.
    /// </summary>
    private ServerStateNode_CameraChannel GetChannelFromIndex(int nActiveIndex)
    {
      // We must distinguish between CH1, CH2 etc. and AutoFocus!
      // AutoFocus Channel is an extra object NOT part of the ChannelList
      // In this case we use AutoFocusHSChannel.WFChannel directly!

      bool bIsHighSpeedAutoFocus = (bool)ServerStateNode_Root.Instance.Camera.AutoFocusHSChannel.IsActive.Get();

      ServerStateNode_CameraChannel node = null;

      if (nActiveIndex < ServerStateNode_Root.Instance.Camera.ChannelList.Count)
      {
        node = (ServerStateNode_Root.Instance.Camera.ChannelList[nActiveIndex] as ServerStateNode_CameraChannel);
      } else if (bIsHighSpeedAutoFocus)
      {
        // AF Channel is an extra object NOT part of the ChannelList
        node = ServerStateNode_Root.Instance.Camera.AutoFocusHSChannel.WFChannel;
      }

      return node;
    }

    /// <summary>
    /// True exactly when GetChannelFromIndex takes its autofocus branch, that is, when the index is
    /// at or beyond ChannelList.Count and the high-speed autofocus is active.
    /// </summary>
    private bool IsAutoFocusHSChannel (int nActiveIndex)
    {
      bool bIsHighSpeedAutoFocus = (bool)ServerStateNode_Root.Instance.Camera.AutoFocusHSChannel.IsActive.Get();

      if (nActiveIndex < ServerStateNode_Root.Instance.Camera.ChannelList.Count)
      {
        return false;
      } else if (bIsHighSpeedAutoFocus)
      {
        // AF Channel is an extra object NOT part of the ChannelList
        return true;
      }
      return false ;
    }

   }
}
