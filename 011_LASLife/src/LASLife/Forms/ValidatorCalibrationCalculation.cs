/*
 * Keeps the camera calibration dialog's data entries consistent with the microscope, camera and
 * selected image, and recomputes the calibration factor from them. A validator is registered on
 * the dialog entries, the calibration ROI set, the selected experiment element and several
 * hardware state entries. Each update runs OnUpdateCalibrationValidator, which re-reads the
 * magnifications and image settings when the hardware configuration changed. It then copies the
 * C-mount magnification and measures the calibration ROI in screen pixels. After that it always
 * ends in CalculateCalibrationFactor. The constructor seeds the entries once before the first
 * update, and Dispose detaches the validator and removes the calibration ROI set.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Resources;
using LASLife;
using GUISubject;
using GUISubject.SubjectNodes;
using SoftwarePatterns;
using HWServerConnection;
using LASLife.Commands;
using TaldeVel;
using CommonDataStructures;
using ROIs = CommonDataStructures.ROIs;

namespace LASLife.Forms
{
	/// <summary>
	/// This class calculates camera-calibration factor for camera calibration dialog box.
	/// The theoretical pixel size is calculated based on PixelSize of camera, Binning, Changer Magnification, PortMag Changer Magnification, Objective Magnification, CMount Magnification and Zoom Magnification.
	/// The idea is that when any one of the given parameter is changed, then we re-calculate the theoretical pixel size and the calibration factor.
	/// The CalibrationFactor is (PhysicalLength / ImagePixelLength) / theoretical pixel size. ImagePixelLength is the length of the calibration ROI measured on the image,
	/// PhysicalLength is the length entered by the GUI-user.
	/// When this Validator is constructed in the Camera Calibration Dialog Box, we check the magnification of the microscope and the selected image.
	/// </summary>
	public class ValidatorCalibrationCalculation : IDisposable
	{
		/// <summary>
		/// Index of the image dimension of each axis in the image description.
		/// </summary>
		private enum Axis
		{
			X = 0,
			Y = 1
		}

		private IValidator m_CalibrationValidator;
		private FormCameraCalibrationDialog.CalibrationDataEntries m_DataEntries;
		/// <summary>
		/// Subject entry of the camera calibration ROI set; a change here signals that the
		/// calibration ROI was drawn or edited.
		/// </summary>
		private ITSubjectEntry<ObjectChangeDescription> m_ROISetStatus;

        public ValidatorCalibrationCalculation(FormCameraCalibrationDialog.CalibrationDataEntries DataEntries)
        {

            // The set is fetched here only for its subject entry; the handler looks it up again on
            // each change.
            ROIs.ROISet roiSetCameraCalibration = ROIs.ROIRepository.Instance.GetROISet(ROIs.ROIRepository.ROISetID_Camera_Calibration);
            m_ROISetStatus = roiSetCameraCalibration.SubjectEntry;
            m_DataEntries            = DataEntries;

			m_CalibrationValidator = SubjectManager.CreateValidator( "CalibrationValidator" );
			m_CalibrationValidator.UpdateEvent += new SoftwarePatterns.ObserverUpdateHandler(this.OnUpdateCalibrationValidator);

			// Every entry registered here triggers OnUpdateCalibrationValidator, and each handler
			// pass ends in a full recalculation.
			m_CalibrationValidator.Register( m_DataEntries.CalibrationFactor ); 
			m_CalibrationValidator.Register( m_DataEntries.CalibrationStoredFactor ); 
			m_CalibrationValidator.Register( m_DataEntries.CalibrationPixelSizeImageROI_X ); 
			m_CalibrationValidator.Register( m_DataEntries.CalibrationPixelSizeImageROI_Y );
			m_CalibrationValidator.Register( m_DataEntries.CalibrationBinning );
			m_CalibrationValidator.Register( m_DataEntries.MagnificationObjective );
			m_CalibrationValidator.Register( m_DataEntries.MagnificationChanger );
			m_CalibrationValidator.Register( m_DataEntries.MagnificationPortMagChanger );
			m_CalibrationValidator.Register( m_DataEntries.MagnificationCMount );
			m_CalibrationValidator.Register( m_DataEntries.CalibrationPhysicalROILength );
            m_CalibrationValidator.Register(ExpTreeSubjectNode.Instance.SelectedElementID);
            m_CalibrationValidator.Register(m_ROISetStatus);
            m_CalibrationValidator.Register(ServerStateNode_Root.Instance.Microscope.TubeOpticList.CanDoTubeOptic);
            m_CalibrationValidator.Register(ServerStateNode_Root.Instance.Microscope.TubeOpticListPortMag.CanDoPortMag);
            m_CalibrationValidator.Register(ServerStateNode_Root.Instance.Microscope.SlotPosition);
            m_CalibrationValidator.Register(ServerStateNode_Root.Instance.Microscope.TubeOpticList.CurrentPosition);
            m_CalibrationValidator.Register(ServerStateNode_Root.Instance.Microscope.TubeOpticListPortMag.CurrentPositionPortMag);
            m_CalibrationValidator.Register(ServerStateNode_Root.Instance.Camera.Format.Binning);
            m_CalibrationValidator.Register(ServerStateNode_Root.Instance.Camera.CMountMagnification);
            
            // First check current magnification value
			CheckMagnification();
			// Fills binning, objective and camera pixel size from the selected image before the
			// first global update propagates them.
			CheckImage();
			SubjectManager.Update();
        }

        #region HandlerEventToUpdate

        private void OnUpdateCalibrationValidator(object sender, System.EventArgs e)
        {
            // Ors together the hardware entries whose change requires re-reading magnification and
            // image data.
            bool bHWConfigHasChanged = false;
            bHWConfigHasChanged |= m_CalibrationValidator.Register(ServerStateNode_Root.Instance.Camera.Format.Binning);
            bHWConfigHasChanged |= m_CalibrationValidator.HasEntryChanged(ServerStateNode_Root.Instance.Microscope.SlotPosition);
            bHWConfigHasChanged |= m_CalibrationValidator.HasEntryChanged(ServerStateNode_Root.Instance.Microscope.TubeOpticList.CurrentPosition);
            bHWConfigHasChanged |= m_CalibrationValidator.HasEntryChanged(ServerStateNode_Root.Instance.Microscope.TubeOpticListPortMag.CurrentPositionPortMag);

            if (bHWConfigHasChanged == true)
            {
				CheckMagnification();
                CheckMagnificationPortMag();
				CheckImage();
            }

            if (m_CalibrationValidator.HasEntryChanged(ServerStateNode_Root.Instance.Camera.CMountMagnification))
            {
                // Copies the camera's C-mount magnification into the dialog entry so the
                // calculation uses the live value.
                double dMagnificationCMount = (double)ServerStateNode_Root.Instance.Camera.CMountMagnification.Get(); 

                m_DataEntries.MagnificationCMount.Set(dMagnificationCMount);
            }

            if (m_CalibrationValidator.HasEntryChanged(m_ROISetStatus))
            {
				ROIs.ROISet roiSetCameraCalibration = ROIs.ROIRepository.Instance.GetROISet(ROIs.ROIRepository.ROISetID_Camera_Calibration);
                // Measures only when the set holds exactly one ROI; with zero or several ROIs the
                // previous ROI length entry is kept.
                if (roiSetCameraCalibration.ID == ROIs.ROIRepository.ROISetID_Camera_Calibration && roiSetCameraCalibration.Count == 1)
                {
					ROIs.ROI roiCalibration = (ROIs.ROI)roiSetCameraCalibration[0];
                    ROITransformation transformation = new ROITransformation();
                    transformation.Reset();
					// Gets the ROI bounding rectangle corners through a reset transformation, then
					// maps each corner to screen pixels using the current image's transform.
					PointF [] ar = roiCalibration.GetBounds(transformation).BoundsRectPointArray;
					PointF [] screenPoints = new PointF[ar.GetLength(0)];
					int cPoint=0;

                    ScaleTransform imageTransform = GetImageTransform();

                    if (imageTransform != null)
                    {
                        foreach(PointF p in ar)
                        {
                            screenPoints[cPoint] = imageTransform.TransWorldToScreen(p);
                            cPoint++;
                        }

                        // Uses the horizontal extent between corners 0 and 1 and the vertical
                        // extent between corners 0 and 2, then takes the diagonal rounded to two
                        // decimals; 30 and 40 pixels give 50.00.
                        double dLengthX = screenPoints[1].X - screenPoints[0].X;
                        double dLengthY = screenPoints[2].Y - screenPoints[0].Y;
                        double dDistance = Math.Round(Math.Sqrt(Math.Pow(dLengthX,2) + Math.Pow(dLengthY,2)),2);
                        // The single measured length is stored in the X entry, which is the one
                        // CalculateCalibrationFactor reads.
                        m_DataEntries.CalibrationPixelSizeImageROI_X.Set(dDistance);
                    }
                }
            }


            // A newly selected image can carry different binning, pixel size and objective, so
            // those are read again.
            if (m_CalibrationValidator.HasEntryChanged(ExpTreeSubjectNode.Instance.SelectedElementID))
            {
                CheckImage();
            }

            //Calculate CameraCalibrationFactor based on current line measured in image,exact Image Pixel Length along with Physical Length and Theoratical Pixel Size.
			CalculateCalibrationFactor((double)m_DataEntries.CalibrationPhysicalROILength.Get(), (double)m_DataEntries.CalibrationCameraPixelSize_X.Get(),
                (double)m_DataEntries.CalibrationPixelSizeImageROI_X.Get(), (double)m_DataEntries.CalibrationBinning.Get(), (double)m_DataEntries.MagnificationObjective.Get(),
                (double)m_DataEntries.MagnificationChanger.Get(), (double)m_DataEntries.MagnificationPortMagChanger.Get(), Math.Abs((double)m_DataEntries.MagnificationCMount.Get()),
                (double)m_DataEntries.MagnificationZoom.Get());
			
        }
        #endregion

        #region internal calculation

		// calculate calibration factor based on given physical length and ImagePixelROILength
		private void CalculateCalibrationFactor(double dPhysicalLength, double dPixelSizeCamera, double dImagePixelROILength, double dBinning, double dMagObjective,
			double dMagChanger, double dMagPortMagChanger, double dMagCMount, double dMagZoom)
		{
			// Computes the theoretical pixel size as camera pixel size times binning divided by
			// the product of all magnifications, then divides physical length per image pixel by
			// it. For example, 6.45 x 2 / (1 x 1 x 10 x 1 x 1) = 1.29, and 100 / 50 = 2, which
			// gives a factor of about 1.55.
			double dVAL = 1.0;
            double dTempPhysicalLength = 0;
            double dTempPixelSize = 0;

            // The factor and the pixel size stay 0 when any checked magnification is zero, and
            // both entries are still written as 0.
            dVAL = 0;
            try
            {
                if ((dMagChanger != 0)  && (dMagPortMagChanger != 0) && (dMagObjective != 0) && (dMagCMount != 0))
                {
                    dTempPixelSize = (dPixelSizeCamera * dBinning) / (dMagChanger * dMagPortMagChanger * dMagObjective * dMagCMount * dMagZoom);
                    // With doubles, an ROI length of 0 gives an infinite or NaN ratio instead of
                    // an exception.
                    dTempPhysicalLength = dPhysicalLength / dImagePixelROILength;       // Physical Length/Pixel Length On Image
                }
                if (dTempPixelSize != 0)
                {
                    dVAL = dTempPhysicalLength / dTempPixelSize;                        // dVAL = dPhysicalLength /( dImagePixelLength * (dPixelSizeCamera * dBinning/(dMagChanger * dMagPortMagChanger * dMagObjective * dMagCMount * dMagZoom)))
                }
            }

			catch
			{
			}
			// Update PixelSize Factor here in Camera Calibration Dialog
            m_DataEntries.CalibrationTheoreticalPixelSize_X.Set(dTempPixelSize);
			// Update Calibration Factor  here in Camera Calibration Dialog
			m_DataEntries.CalibrationFactor.Set(dVAL);
			// Propagates the written pixel size and factor to the dialog's listeners.
			SubjectManager.Update();

        }

        // CheckImage: gets the hardware settings of the currently selected image and extracts
        // binning, camera pixel size, objective name and objective magnification from them.
        private void CheckImage()
        {
            // These defaults are written when no image is selected, when the image has no matching
            // record or when parsing throws midway; values already parsed before the failure are
            // still written.
            double dBinning         = 1.0;
            double dMacroPixelSize  = 0.0;
            double dObjective       = 0.0;

			String sObjectiveName = @"ObjectiveXXX";
            try
            {
                DMImage activeImage = null;
                // An element ID of 0 is treated as no selection.
                int activeElemID = ExpTreeSubjectNode.Instance.SelectedElementID.Get();

                if (activeElemID != 0)
                {
                    DMObject image = DataManager.Instance.Factory.GetElement(activeElemID);

                    if (image != null && image is DMImage)
                    {
                        activeImage = (DMImage)image;
                    }
                }

                if (activeImage != null)
                {
                    XMLAnalysator_HardwareSettings settings = new XMLAnalysator_HardwareSettings( activeImage );

                    // Only the first matching scanner setting record is used.
                    System.Collections.ArrayList list = settings.Setting.ScannerSetting.Find("eBinning");

                    if (list.Count != 0)
                    {
                        ScannerSettingRecord rec = (ScannerSettingRecord)list[0];

                        // Parses with the archive culture so the decimal separator matches how the
                        // setting was stored.
                        dBinning = Double.Parse(rec.Variant, ParameterSafeArchive.Culture);
                    }

                    list = settings.Setting.ScannerSetting.Find("dblTheoCamPixelSizeX");

                    if (list.Count != 0)
                    {
                        ScannerSettingRecord rec = (ScannerSettingRecord)list[0];

                        dMacroPixelSize = Double.Parse(rec.Variant, ParameterSafeArchive.Culture);
                    }

                    list = settings.Setting.ScannerSetting.Find("dblTheoCamPixelSizeY");

                    if (list.Count != 0)
                    {
                        ScannerSettingRecord rec = (ScannerSettingRecord)list[0];

                        Double.Parse(rec.Variant, ParameterSafeArchive.Culture);
                    }

                    list = settings.Setting.ScannerSetting.Find("dblTheoCamPixelSizeY");

                    if (list.Count != 0)
                    {
                        ScannerSettingRecord rec = (ScannerSettingRecord)list[0];

                        Double.Parse(rec.Variant, ParameterSafeArchive.Culture);
                    }
                    sObjectiveName = settings.GetObjectiveName();
                    // The objective magnification is looked up by the name read from the same
                    // settings.
                    dObjective = settings.GetObjectiveMagnification(sObjectiveName);
				}
            }
            catch (Exception e)
            {
                DebugTracer tracer = new DebugTracer();
                tracer.Write(e);
                tracer.Trace();
            }
			// Objective Name
			m_DataEntries.CalibrationObjectiveName.Set(sObjectiveName);

			// Binning 
			m_DataEntries.CalibrationBinning.Set(dBinning);

			// Objective Magnification
			m_DataEntries.MagnificationObjective.Set(dObjective);

			//CamPixelSize
			m_DataEntries.CalibrationCameraPixelSize_X.Set(dMacroPixelSize);
		}
		/// <summary>
		/// Builds a transform whose drawing area spans the image's element counts and whose world
		/// rectangle comes from each axis's origin and length. For example, 512 elements over a
		/// length of 100 with origin 0 gives world X from -50 with width 100. If the image can't be
		/// fetched, an unconfigured transform is returned.
		/// </summary>
		private ScaleTransform GetImageTransform()
		{
            ScaleTransform imageTransform = new ScaleTransform();
            DMObject aObject = null;

			try
			{
                // Uses the image shown in the viewer, which can differ from the element selected
                // in the experiment tree that CheckImage reads.
                aObject = DataManager.Instance.Factory.GetElement(LASLife.Viewer.ViewerControlMultiple.SubjectNode.Instance.CurrentImageID.Get()); 
			}
			catch( DMException e )
			{
                DebugTracer tracer = new DebugTracer();
                tracer.Write(e);
                tracer.Trace();
			}

            if (aObject != null && aObject is DMImage)
            {
                DMImageDescription aImageDescription = ((DMImage)aObject).GetImageDescription();

                imageTransform.DrawingArea = new RectangleF(0, 0,
                    aImageDescription.GetDimDescription((int)Axis.X).NumberOfElements,
                    aImageDescription.GetDimDescription((int)Axis.Y).NumberOfElements);

                // Puts the Y origin at the top, matching image row order.
                imageTransform.YStart = EnumYOrigin.Top;

                imageTransform.WorldCoordinates = new RectangleF(
                    (float)(-aImageDescription.GetDimDescription((int)Axis.X).Origin - (aImageDescription.GetDimDescription((int)Axis.X).Length / 2)),
                    (float)(aImageDescription.GetDimDescription((int)Axis.Y).Origin- (aImageDescription.GetDimDescription((int)Axis.Y).Length / 2)),
                    (float)aImageDescription.GetDimDescription((int)Axis.X).Length,
                    (float)aImageDescription.GetDimDescription((int)Axis.Y).Length);
            }

            return imageTransform;
        }

        /// <summary>
        /// Finds the magnification whose index equals the current turret slot and publishes it; the
        /// array element is read as float and widened to double.
        /// </summary>
        private void CheckObjectiveMagnification()
        {
			try 
			{
                uint currentTurretObjElement = ServerStateNode_Root.Instance.Microscope.SlotPosition.Get();

				System.Array turretObjMagnifications = ServerStateNode_Root.Instance.Microscope.TurretObjectiveMagnific.Get();
                System.Array turretObjMagnificationsNames = ServerStateNode_Root.Instance.Microscope.TurretObjectiveList.Get();
                for (int i = 0; i < turretObjMagnifications.Length ; i++)
				{
					// Exceptions are swallowed, so a failure leaves the entry unchanged.
					if( currentTurretObjElement == (long) i )
                    {
						double dTemp = (float) turretObjMagnifications.GetValue(i);
                        m_DataEntries.MagnificationObjective.Set( dTemp );
                        SubjectManager.Update();
                        break;
					}
				}
            }
			catch(Exception)
			{
            }
        }
        private void CheckObjectiveName()
        {
			try 
			{
                uint currentTurretObjElement = ServerStateNode_Root.Instance.Microscope.SlotPosition.Get();

                System.Array objElements = ServerStateNode_Root.Instance.Microscope.TurretObjectiveList.Get();

                // Reads the name only when the slot index falls inside the objective list.
                if (! ( currentTurretObjElement < 0 ||  currentTurretObjElement >= objElements.GetLength(0) ))
				{
                    String sValue = (String)objElements.GetValue(currentTurretObjElement); 
                    m_DataEntries.CalibrationObjectiveName.Set(sValue);
                }
            }
			catch(Exception)
			{
			}

        }
        /// <summary>
        /// When the tube optic is present, reads the lens at the current position and publishes its
        /// magnification as the changer magnification; otherwise the entry is left as it is.
        /// </summary>
        private void CheckMagnification()
        {
			double dMagnification = 1.0;
			try 
			{
				Boolean bValue = ServerStateNode_Root.Instance.Microscope.TubeOpticList.CanDoTubeOptic.Get(); 

				if (bValue)
				{
					int nPos = ServerStateNode_Root.Instance.Microscope.TubeOpticList.CurrentPosition.Get(); 

					ServerStateNode_TubeOpticLens tubeOpticLens = (ServerStateNode_TubeOpticLens) (
						((ServerStateNode)ServerStateNode_Root.Instance.Microscope.TubeOpticList)[nPos]);

                    dMagnification = (double) tubeOpticLens.Magnification.Get();
					// A negative magnification is replaced by 1.0 so the product in
					// CalculateCalibrationFactor stays usable.
					dMagnification = dMagnification < 0 ? 1.0 : dMagnification ;	

					String sTubeOpticLens = tubeOpticLens.sName.Get();

                    m_DataEntries.MagnificationChanger.Set( dMagnification );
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
        /// Does the same as CheckMagnification for the port magnification changer and writes the
        /// port magnification entry.
        /// </summary>
        private void CheckMagnificationPortMag()
        {
            double dMagnification = 1.0;
            try
            {
                Boolean bValue = ServerStateNode_Root.Instance.Microscope.TubeOpticListPortMag.CanDoPortMag.Get();

                if (bValue)
                {
                    int nPos = ServerStateNode_Root.Instance.Microscope.TubeOpticListPortMag.CurrentPositionPortMag.Get();

                    ServerStateNode_TubeOpticLensPortMag tubeOpticLens = (ServerStateNode_TubeOpticLensPortMag)(
                        ((ServerStateNode)ServerStateNode_Root.Instance.Microscope.TubeOpticListPortMag)[nPos]);

                    dMagnification = (double)tubeOpticLens.Magnification.Get();
                    // A negative port magnification is likewise replaced by 1.0.
                    dMagnification = dMagnification < 0 ? 1.0 : dMagnification;

                    String sTubeOpticLens = tubeOpticLens.sName.Get();

                    m_DataEntries.MagnificationPortMagChanger.Set(dMagnification);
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
        /// Disposes the validator first, so it is detached before the calibration ROI set is
        /// removed.
        /// </summary>
        public void Dispose()
        {
            if (m_CalibrationValidator != null)
            {
                m_CalibrationValidator.Dispose();
            }

            Command cmdRemoveCalibrationROISet = new Command_RemoveROISet(); 
			((Command_RemoveROISet)cmdRemoveCalibrationROISet).ROISetID = ROIs.ROIRepository.ROISetID_Camera_Calibration;

			// Posts a command that removes the camera calibration ROI set once the calibration
			// helper is disposed.
			cmdRemoveCalibrationROISet.PostDo();
		}
		#endregion
	}
}
