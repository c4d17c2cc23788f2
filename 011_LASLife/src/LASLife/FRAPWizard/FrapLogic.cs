/*
 * FRAPLogic keeps the FRAP wizard's ROI sets in step with server state. The constructor sets the
 * load/save file filters and fetches five ROI sets from the repository. It then registers one
 * validator on the current FRAP step, the confocal-scan and single-square ROI sets, and the
 * running block ID. On each validator update, OnUpdateROIValidator checks which entries changed. A
 * new running block during BleachL2 refills the quantification set from the bleach geometry, a
 * step change switches visibility, crosshair and evaluation settings, and a single-square change
 * recomputes zoom and ROI placement through AdjustROIForSmallVersion.
 */
using System;
using TaldeVel;
using System.Windows.Forms;
using System.Drawing;

using GUISubject;
using SoftwarePatterns;
using LASLife.Viewer;
using HWServerConnection;
using Quantification;
using CommonDataStructures;
using LASLife.Commands;
using CommonDataStructures.ROIs;
using LASLife.Modules;

namespace LASLife.FRAPWizard {
  public class FRAPLogic : IDisposable {
    #region >>> Member variables

    // Validators
    IValidator m_ROIValidator;

    // ROISets
    CommonDataStructures.ROIs.ROISet m_ScanROISet;        // role: ROISetID_ConfocalROIScan
    CommonDataStructures.ROIs.ROISet m_QuantyROISet;      // role: ROISetID_Quantification
    /// <summary>
    /// Built over the quantification stack-profile results and disposed together with this object.
    /// </summary>
    CalculatorFRAP m_CalcFRAP;
    CommonDataStructures.ROIs.ROISet m_BleachROISet;       // role: ROISetID_BeamparkROIScan
    CommonDataStructures.ROIs.ROISet m_SmallBleachROISet;  // role: ROISetID_SingleSquareROI
    CommonDataStructures.ROIs.ROISet m_ManipulationROISet; // role: ROISetID_CellManipulationROI
    #endregion
    #region >>> Constructors and Destructors

    //-------------------------------------------------------------------------
    /// <summary> Initializes FRAPLogic object</summary>
    public FRAPLogic() {
      // Static filters on ModuleLoadSaveWizard, so they apply to every load or save done after
      // this object is constructed: files open as .frp or .xml but are saved only as .frp.
      ModuleLoadSaveWizard.OpenFileFilter = "FRAP files(*.frp & *.xml)|*.frp;*.xml";
      ModuleLoadSaveWizard.SaveFileFilter = "FRAP files(*.frp)|*.frp";
      m_ScanROISet = ROIRepository.Instance.GetROISet(ROIRepository.ROISetID_ConfocalROIScan);
      m_QuantyROISet = ROIRepository.Instance.GetROISet(ROIRepository.ROISetID_Quantification);
      m_BleachROISet = ROIRepository.Instance.GetROISet(ROIRepository.ROISetID_BeamparkROIScan);
      m_SmallBleachROISet = ROIRepository.Instance.GetROISet(ROIRepository.ROISetID_SingleSquareROI);
      m_ManipulationROISet = ROIRepository.Instance.GetROISet(ROIRepository.ROISetID_CellManipulationROI);

      // The handler is attached before any entry is registered, so changes to the four registered
      // entries all reach OnUpdateROIValidator.
      m_ROIValidator = SubjectManager.CreateValidator("FRAPLogic_ROIValidator");
      m_ROIValidator.UpdateEvent += OnUpdateROIValidator;
      m_ROIValidator.Register(ServerStateNode_Root.Instance.Acquire.FRAP.CurrentFRAPStep);
      m_ROIValidator.Register(ROIRepository.Instance.GetROISet(ROIRepository.ROISetID_ConfocalROIScan).SubjectEntry);
      m_ROIValidator.Register(ROIRepository.Instance.GetROISet(ROIRepository.ROISetID_SingleSquareROI).SubjectEntry);
      m_ROIValidator.Register(ServerStateNode_Root.Instance.Acquire.ATL.CurrentRunningBlockID);
      m_CalcFRAP = new CalculatorFRAP(QuanificationLogic.Instance.StackProfileResults);

      //The single square ROI will be set in OnUpdateROIValidator, initially set scanROISet
      ViewerControlMultiple.SubjectNode.Instance.CurrentROISetID.Set(ROIRepository.ROISetID_ConfocalROIScan);
      SubjectManager.Update();
    }
    #endregion
    #region >>> IDisposable Implementation

    //-------------------------------------------------------------------------
    /// <summary> Delete FRAPLogic, implemented automatically by the inherited interface </summary>
    public void Dispose() {
      // Only the scan and quantification sets are emptied here; the bleach, single-square and
      // manipulation sets keep their ROIs.
      m_ROIValidator.Dispose();
      m_QuantyROISet.Clear();
      m_ScanROISet.Clear();
      m_CalcFRAP.Dispose();
    }

    #endregion
    #region >>> Machinery

    private void CheckBleachROISet() {
    }

    //-------------------------------------------------------------------------
    /// <summary> called from validator, after updating server values </summary>
    private void OnUpdateROIValidator(object sender, EventArgs e) {
      try {
        CheckBleachROISet();
        // Read once per update and shared by the running-block branch and the step-change branch
        // below.
        BRABETIX.EFRAPStep step = (BRABETIX.EFRAPStep)ServerStateNode_Root.Instance.Acquire.FRAP.CurrentFRAPStep.Get();
        if (m_ROIValidator.HasEntryChanged(
          ServerStateNode_Root.Instance.Acquire.ATL.CurrentRunningBlockID)) {
          // A running block of 0 together with step BleachL2 is the only case that rebuilds the
          // quantification set; any other block value leaves it untouched.
          uint runningBlock = ServerStateNode_Root.Instance.Acquire.ATL.CurrentRunningBlockID.Get();
          bool isSmallVersion = ServerStateNode_Root.Instance.Acquire.FRAP.IsSmallVersion.Get();
          if ((runningBlock == 0) //!< ignore all the intermediate prescans of the main property ATL_data.ThreadPtrs (CurrentRunningBlockID)
            && step == BRABETIX.EFRAPStep.BleachL2) {
            //!< fill the quantification ROISet with the scan ROISet
            m_QuantyROISet.Clear();
            BRABETIX.EFrapBleachMode bleachMode = (BRABETIX.EFrapBleachMode)ServerStateNode_Root.Instance.Acquire.FRAP.UseBleachMode.Get();
            // In small-version mode each single-square ROI is cloned and forced to rectangle type.
            // Otherwise scan ROIs are cloned, and manipulation ROIs are used only when the scan
            // set is empty. If both are empty, the quantification set stays cleared.
            if (bleachMode == BRABETIX.EFrapBleachMode.Scanning || bleachMode == BRABETIX.EFrapBleachMode.Point) {
              if (isSmallVersion) {
                foreach (SingleROI roi in m_SmallBleachROISet) {
                  SingleROI newRoi = roi.Clone() as SingleROI;
                  newRoi.ROIType = EROIType.EROIType_Rectangle;
                  m_QuantyROISet.Add(newRoi);
                }
              }
              else {
                if (m_ScanROISet.Count > 0) {
                  foreach (SingleROI roi in m_ScanROISet) {
                    m_QuantyROISet.Add(roi.Clone());
                  }
                }
                else if (m_ManipulationROISet.Count > 0) {
                  foreach (SingleROI roi in m_ManipulationROISet) {
                    m_QuantyROISet.Add(roi.Clone());
                  }
                }
              }
            }
            else if (bleachMode == BRABETIX.EFrapBleachMode.Beampark) {
              //!< convert bleach ROI (crosshair) to circle
              foreach (ROI r in m_BleachROISet) {
                // Entries that are not SingleROI are skipped, so only single ROIs produce a
                // quantification circle.
                SingleROI roi = r as SingleROI;
                if (roi != null) {
                  SingleROI bleachROI = new SingleROI(EROIType.EROIType_Ellipse,
                    EROIAction.EROIAction_Quantify, m_BleachROISet.ROITransformType) as SingleROI;
                  PointF bleachPosition = roi.Transformation.Translation;
                  // The circle is centred on the crosshair translation with a diameter of 0.000001
                  // on each axis, so each radius is half that. With 100 steps the angle increment
                  // is 2π/99, so vertex 0 (angle 0) and vertex 99 (angle 2π) coincide and close
                  // the outline.
                  float bleachHorzDist = 0.000001f, bleachVertDist = 0.000001f;
                  int stepNum = 100;
                  PointF[] vertices = new PointF[stepNum];
                  for (int i = 0; i < stepNum; i++) {
                    double angle = i * 2.0 * Math.PI / (stepNum - 1);
                    vertices[i].X = bleachPosition.X + bleachHorzDist / 2.0f * (float)Math.Cos(angle);
                    vertices[i].Y = bleachPosition.Y + bleachVertDist / 2.0f * (float)Math.Sin(angle);
                  }
                  bleachROI.Vertices = vertices;
                  m_QuantyROISet.Add(bleachROI);

                  // Name and colour are copied from the source crosshair ROI after the circle is
                  // added to the set.
                  bleachROI.Name = roi.Name;
                  bleachROI.ROIColor = roi.ROIColor;
                }
              }
            }
            else {
              //!< do nothing, FRAP wizard is cancelled during the execution
            }
          }
        }
        if (m_ROIValidator.HasEntryChanged(
          ServerStateNode_Root.Instance.Acquire.FRAP.CurrentFRAPStep)) {
          // Re-read here because this branch can run without the running-block branch above.
          bool isSmallVersion = ServerStateNode_Root.Instance.Acquire.FRAP.IsSmallVersion.Get();

          // The confocal-scan ROI set is shown only at BleachL1 in the normal version. It is
          // hidden at every other step and always hidden in the small version.
          new Command_ChangeROISetVisibility {
            ROISetID = ROIRepository.ROISetID_ConfocalROIScan,
            bShow = step == BRABETIX.EFRAPStep.BleachL1 && !isSmallVersion
          }.PostDo();

          // In the small version the viewer always targets the single-square set. That set is
          // added at BleachL1 and removed at every other step. The FRAP target and crosshair are
          // on for BleachL0 and BleachL1 and off otherwise.
          if (isSmallVersion) {
            ViewerControlMultiple.SubjectNode.Instance.CurrentROISetID.Set(ROIRepository.ROISetID_SingleSquareROI);
            if (step == BRABETIX.EFRAPStep.BleachL1) {
              new Command_AddROISet { ROISetID = ROIRepository.ROISetID_SingleSquareROI }.Do();
            }
            else {
              new Command_RemoveROISet { ROISetID = ROIRepository.ROISetID_SingleSquareROI }.Do();
            }
            if (step == BRABETIX.EFRAPStep.BleachL0 || step == BRABETIX.EFRAPStep.BleachL1) {
              GUISubjectNode.Instance.IsFRAPtargetEnabled.Set(true);
              ViewerControlMultiple.SubjectNode.Instance.IsCrosshairActive.Set(true);
            }
            else {
              GUISubjectNode.Instance.IsFRAPtargetEnabled.Set(false);
              ViewerControlMultiple.SubjectNode.Instance.IsCrosshairActive.Set(false);
            }
          }

          // Entering evaluation switches quantification to the End tool and intensity mode.
          if (step == BRABETIX.EFRAPStep.eFRAPStepEvaluation) {
            QuanificationLogic.Instance.QuantifyEntries.CurrentQuantifyTool.Set(EQuantifyQuantifyToolType.End);
            QuanificationLogic.Instance.QuantifyEntries.QuantificationType.Set(EQuantification.Intensity);
            int selectedElementID = ExpTreeSubjectNode.Instance.SelectedElementID.Get();
            // Element IDs 0 and 1 are excluded. For any other element that is not a collection,
            // selection moves to its parent, but only if that parent is a collection.
            if (selectedElementID != 0 && selectedElementID != 1) {
              DMObject selectedElement = DataManager.GetElement(selectedElementID);
              //!< if the current selected element is not collection, select its parent if it is collection
              if (!(selectedElement is DMCollection)) {
                DMObject parent = selectedElement.GetParentElement();
                if (parent is DMCollection) {
                  ExpTreeSubjectNode.Instance.SelectedElementID.Set(parent.ElementID);
                }
              }
            }
          }

          // Entering BleachL1 in the small version refits zoom and ROI position immediately,
          // without waiting for the single-square set to change.
          if (step == BRABETIX.EFRAPStep.BleachL1) {
            if (isSmallVersion) {
              AdjustROIForSmallVersion();
            }
          }
        }
        // Runs on any change to the single-square set, regardless of step;
        // AdjustROIForSmallVersion itself returns early when not in small-version mode.
        if (m_ROIValidator.HasEntryChanged(
    ROIRepository.Instance.GetROISet(ROIRepository.ROISetID_SingleSquareROI).SubjectEntry)) {
          AdjustROIForSmallVersion();
        }
      }
      catch (Exception fe) {
        DebugTracer debugTracer = new DebugTracer();
        debugTracer.Write(fe);
        debugTracer.Trace();
      }
    }

    /// <summary>
    /// Computes a zoom at which the first single-square ROI spans the image along its tighter axis,
    /// clamps it to the server's zoom range, rescales the ROI if clamped, centres it and writes the
    /// zoom. Nothing happens unless the current image is a DMImage and the single-square set has at
    /// least one ROI.
    /// </summary>
    private void AdjustROIForSmallVersion() {
      // Set the ROI size in um and keep the pixel size constant
      bool isSmallVersion = ServerStateNode_Root.Instance.Acquire.FRAP.IsSmallVersion.Get();
      if (isSmallVersion) {
        DMObject imageObject = GUISubject.DataManager.GetElement(ViewerControlMultiple.SubjectNode.Instance.CurrentImageID.Value);
        if (imageObject is DMImage
          && m_SmallBleachROISet.Count > 0
          ) {
          //!< Small Bleach feature
          DMImage image = imageObject as DMImage;
          if (image != null) {
            double currentZoom = (double)ServerStateNode_Root.Instance.Confocal.ScanningParameter.Zoom.Get();
            double zoomMax = (double)ServerStateNode_Root.Instance.Confocal.ScanningParameter.ZoomMax.Get();
            double zoomMin = (double)ServerStateNode_Root.Instance.Confocal.ScanningParameter.ZoomMin.Get();

            DMImageDescription imgDescr = image.GetImageDescription();
            
            // Factor N/(N−1) per axis; for example, 512 pixels gives 512/511 ≈ 1.00196, slightly
            // enlarging the rectangle derived from the dimension length.
            float positionFactorX = (float)imgDescr.GetDimDescription(0).NumberOfElements / (float)(imgDescr.GetDimDescription(0).NumberOfElements - 1);
            float positionFactorY = (float)imgDescr.GetDimDescription(1).NumberOfElements / (float)(imgDescr.GetDimDescription(1).NumberOfElements - 1);
            // X starts at −originX − lengthX/2, while Y starts at +originY − lengthY/2. With
            // origin 0 and length 100 over 512 pixels, the centre X is −50 + 50·512/511 ≈ 0.098.
            RectangleF pixelRect = new RectangleF(
              (float)(-imgDescr.GetDimDescription(0).Origin - (imgDescr.GetDimDescription(0).Length / 2.0)),
              (float)(imgDescr.GetDimDescription(1).Origin - (imgDescr.GetDimDescription(1).Length / 2.0f)),
              (float)imgDescr.GetDimDescription(0).Length * positionFactorX,
              (float)imgDescr.GetDimDescription(1).Length * positionFactorY
            );
            // Only the first ROI of the single-square set is fitted; any further ROIs are ignored.
            ROI roi = (ROI)m_SmallBleachROISet[0];
            
            float roiSizeX = roi.TransformedBounds.BoundingRect.Width;
            float roiSizeY = roi.TransformedBounds.BoundingRect.Height;
            double zoomX = currentZoom;
            // A zero-width ROI leaves this axis at the current zoom instead of dividing by zero.
            if (roiSizeX != 0) {
              zoomX = (imgDescr.GetDimDescription(0).Length / roiSizeX) * currentZoom;
            }
            double zoomY = currentZoom;
            if (roiSizeY != 0) {
              zoomY = (imgDescr.GetDimDescription(1).Length / roiSizeY) * currentZoom;
            }
            // The smaller positive axis zoom wins; if neither is positive, 1.0 is used. For
            // example, length 100, ROI width 10 and zoom 2 give zoomX = 20.
            double smallZoom = 1.0;
            if (zoomX < zoomY && zoomX > 0) {
              smallZoom = zoomX;
            }
            if (zoomX >= zoomY && zoomY > 0) {
              smallZoom = zoomY;
            }
            double zoom = smallZoom;
            if (zoom < zoomMin) {
              zoom = zoomMin;
            }
            if (zoom > zoomMax) {
              zoom = zoomMax;
            }
            // When unclamped, zoom/smallZoom is 1 and the sizes are unchanged. If smallZoom 60 is
            // clamped to zoomMax 48, the sizes become 0.8 of the original.
            float newRoiSizeX = (float)(zoom / smallZoom * roiSizeX);
            float newRoiSizeY = (float)(zoom / smallZoom * roiSizeY);

            ROITransformation transformation = roi.Transformation;
            // In the clamped example each scale is multiplied by roiSize/newRoiSize = 60/48 =
            // 1.25.
            if (zoom != smallZoom) {
              transformation.Scaling.XScale = transformation.Scaling.XScale * (roiSizeX / newRoiSizeX);
              transformation.Scaling.YScale = transformation.Scaling.YScale * (roiSizeY / newRoiSizeY);
            }
            // The ROI is always re-centred on the middle of the rectangle computed above, even
            // when no rescaling occurred.
            transformation.Translation = new PointF(
            pixelRect.X + pixelRect.Width / 2,
            pixelRect.Y + pixelRect.Height / 2
            );

            // The modified transformation is assigned back to the ROI before the new zoom is
            // pushed to the server and subjects are updated.
            roi.Transformation = transformation;
            ServerStateNode_Root.Instance.Confocal.ScanningParameter.Zoom.Set(zoom);

            SubjectManager.Update();
          }
        }
      }
    }
    #endregion
  }
}
