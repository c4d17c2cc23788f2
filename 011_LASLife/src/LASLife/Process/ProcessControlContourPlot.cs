/*
 * Builds a contour plot image from the selected image collection using ContourPlotFilter, shows it
 * in a single viewer, and can export it as text. The constructor wires the settings panel,
 * registers one observer on the selected element and the viewer crosshair, and ensures the contour
 * plot ROI set exists, with a second observer on that set. Preview runs CreateTempResultImage,
 * which sets the filter's interpolation and first ROI and replaces m_TempResultImage with the new
 * result. Changing interpolation re-interpolates the existing preview in place. When a checkbox is
 * ticked, crosshair moves are mapped back to a frame index in the multiple viewer. Dispose removes
 * the ROI set and unhooks and disposes both observers.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LASLife.Modules;

using SoftwarePatterns;
using GUISubject;
using GUISubject.SubjectNodes;
using LASLife.Viewer;
using LASLife.Commands;
using CommonDataStructures;
using CommonDataStructures.Attachments;
using CommonDataStructures.ROIs;
using ImageConversion;
using TaldeVel;
using MultipleViewerSubjectNode = LASLife.Viewer.ViewerControlMultiple.SubjectNode;

namespace LASLife.Process
{
    /// <summary>
    /// Summary description for ProcessControlContourPlot.
    /// </summary>
    public partial class ProcessControlContourPlot : ProcessControlWithSingleViewer
    {
        /// <summary>
        /// m_Observer tracks the selected element and the crosshair; m_Observer2 tracks the contour
        /// plot ROI set, and any change there resets the preview.
        /// </summary>
        private IObserver m_Observer;
        private IObserver m_Observer2;

        private SubjectNode m_Subject;       
        private ModuleContourPlot m_ModuleContourPlot;        
        /// <summary>
        /// One filter instance is reused for every preview; its interpolation and ROI fields are
        /// reassigned before each run.
        /// </summary>
        private ContourPlotFilter m_cpf;
        
        public ProcessControlContourPlot()
        {
            Console.WriteLine("Creating ProcessControlContourPlot");
            
            Name = "ProcessControlContourPlot";

            m_Subject = new SubjectNode("ProcessControlContourPlot");
            m_cpf = new ContourPlotFilter();
            m_ModuleContourPlot = new ModuleContourPlot();
            m_ModuleContourPlot.lmsExportButton.Click += new System.EventHandler(this.lmsExportButton_Click);
            // The index is set before the handler is attached, so this initial assignment does not
            // trigger reprocessing.
            m_ModuleContourPlot.lmsComboInterpolation.SelectedIndex = 0;
            m_ModuleContourPlot.lmsComboInterpolation.SelectedIndexChanged += new EventHandler(lmsComboInterpolation_SelectedIndexChanged);

            Initialize("ID_Process_ContourPlot", m_Subject, m_ModuleContourPlot.GetLMSControl(), EViewerControlSingleFlags.eNone, true, false, false);


            m_Observer = SubjectManager.CreateObserver("ProcessControlContourPlot");
            m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);

            m_Observer.Register(ExpTreeSubjectNode.Instance.SelectedElementID);
            m_Observer.Register(m_ViewerSubject.CrosshairPosition);

            // Loads the selected element and sets the button states for it; Update then publishes
            // the subject changes.
            DataManager.RetrieveImage(ExpTreeSubjectNode.Instance.SelectedElementID.Get());
            SwitchToImage(ExpTreeSubjectNode.Instance.SelectedElementID.Get());
            SubjectManager.Update();

            // add ROISet
            Command_AddROISet ar = new Command_AddROISet();

            ar.ROISetID = ROIRepository.ROISetID_ContourPlot;
            // The ROI set is added only when the command reports it is needed.
            if (ar.IsCommandNeeded())
            {
                ar.Do();
            }

            m_Observer2 = SubjectManager.CreateObserver("ProcessControlContourPlotROIs");
            m_Observer2.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver2);

            ROISet ros = ROIRepository.Instance.GetROISet(ROIRepository.ROISetID_ContourPlot);
            // Any change to the contour plot ROIs raises OnUpdateObserver2, which calls Reset.
            m_Observer2.Register(ros.SubjectEntry);
        }

        private void lmsComboInterpolation_SelectedIndexChanged(object sender, EventArgs e)
        {
            // process again
            try
            {
                // Without a preview there is nothing to re-interpolate; the new index is read
                // again at the next CreateTempResultImage.
                if (m_TempResultImage != null)
                {
                    m_cpf.m_Interpolation = (ContourPlotFilter.EInterpolation)m_ModuleContourPlot.lmsComboInterpolation.SelectedIndex;
                    m_cpf.Interpolate(m_TempResultImage);
                    // The preview was changed in place, so bumping this counter marks the display
                    // settings as changed and lets the viewer's observers see an update.
                    m_ViewerSubject.Display.LUTSettingsStatus.Value = m_ViewerSubject.Display.LUTSettingsStatus.Value + 1;
                    SubjectManager.Update();
                }

            }
            catch (Exception ex)
            {
                // Exceptions are traced instead of escaping the UI event handler.
                DebugTracer dt = new DebugTracer();
                dt.Write(ex);
                dt.Trace();
            }            

        }

        /// <summary>
        /// Export button: writes the contour image and the raw excitation/emission values of the
        /// preview to text files named after the chosen file (name.txt and name.raw.txt).
        /// </summary>
        private void lmsExportButton_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = "Text files (*.txt)|*.txt";
                if (dialog.ShowDialog() != DialogResult.OK)
                    return;

                // Passing null strips the extension, so "plot.txt" becomes "plot" and the
                // exporters write "plot.txt" and "plot.raw.txt".
                string path = System.IO.Path.ChangeExtension(dialog.FileName, null);
                ExportImageData(path);
                ExportRawData(path);
            }
        }

        private void ExportImageData(string p)
        {
			if (m_Viewer.Display.InputImage == null)
				return;
			
            System.IO.StreamWriter sw = new System.IO.StreamWriter(p + ".txt", false);
            ImageReader ir = new ImageReader(m_Viewer.Display.InputImage);

            for (int j = 0; j < ir.Height; j++)
            {
                for (int i = 0; i < ir.Width; i++)
                {
                    sw.Write(ir.GetPixel(i, j));
                    sw.Write(" ");
                }

                // Row label is the dimension 1 origin scaled by 1E9, plus 0.5 for rounding, plus
                // the reversed row index, so the top row gets the largest value. For example,
                // origin 4.5E-7 and Height 3 give 452, 451 and 450 for j = 0, 1 and 2.
                sw.Write(((int)((ir.m_idesc.GetDimDescription(1).Origin) * 1E9 + .5 + (ir.Height - 1) - j)).ToString());
                sw.Write("\n");
            }
            // The last line lists column labels, built from the dimension 0 origin scaled by 1E9
            // plus the column index.
            for (int i = 0; i < ir.Width; i++)
            {
                sw.Write(((int)((ir.m_idesc.GetDimDescription(0).Origin) * 1E9 + .5 + i)).ToString() + " ");
            }

            sw.Close();
            sw.Dispose();
            ir.Dispose();


        }
        private void ExportRawData(string p)
        {
			if (m_Viewer.Display.InputImage == null)
				return;
			
            // The preview is expected to be a SubImage; its parent carries the
            // ContourPlotAttachment with the raw grid.
            DMImage input = (m_Viewer.Display.InputImage as SubImage).Parent;

            ContourPlotAttachment att = new ContourPlotAttachment();
            bool ok = input.GetAttachment(att);
            if (!ok)
                return;

            System.IO.StreamWriter sw = new System.IO.StreamWriter(p + ".raw.txt", false);


            // m_Values is stored excitation-major at em + ex * EmissionLength; with 3 emission
            // values, ex = 1 and em = 2 give index 5. Entries equal to uint.MaxValue mark empty
            // cells and are written as -1.
            for (int ex = 0; ex < att.m_Excitation.Length; ex++)
            {
                for (int em = 0; em < att.m_Emission.Length; em++)
                {
                    if (att.m_Values[em + ex * att.m_Emission.Length] == uint.MaxValue)
                        sw.Write("-1 ");
                    else
                        sw.Write(att.m_Values[em + ex * att.m_Emission.Length].ToString() + " ");
                }

                // The row label uses the same excitation index ex as the values in the row.
                sw.Write(att.m_Excitation[ex].ToString());
                sw.Write("\n");
            }
            // The closing line lists the emission values as column labels.
            for (int i = 0; i < att.m_Emission.Length; i++)
            {
                sw.Write(att.m_Emission[i].ToString() + " ");
            }


            sw.Close();
            sw.Dispose();
        }

        #region IDisposable support
        protected override void Dispose(bool disposing)
        {
            // dispose roi set
            Command_RemoveROISet crs = new Command_RemoveROISet();
            crs.ROISetID = ROIRepository.ROISetID_ContourPlot;
            // Removes the ROI set before the base class is disposed.
            if (crs.IsCommandNeeded())
            {
                crs.Do();
            };

            m_ModuleContourPlot.lmsExportButton.Click -= new System.EventHandler(this.lmsExportButton_Click);
            
            // Handlers are detached before disposing, and the fields are nulled so a second
            // Dispose skips them.
            if (m_Observer != null)
            {
                m_Observer.UpdateEvent -= new ObserverUpdateHandler(OnUpdateObserver);
                m_Observer.Dispose();
                m_Observer = null;
            }
            if (m_Observer2 != null)
            {
                m_Observer2.UpdateEvent -= new ObserverUpdateHandler(OnUpdateObserver2);
                m_Observer2.Dispose();
                m_Observer2 = null;
            }
            if (m_Subject != null)
            {
                m_Subject.Dispose();
                m_Subject = null;
            }

            base.Dispose(disposing);
        }

        #endregion

        #region ProcessControlBase Abstract Methods

        protected override void Cancel()
        {

        }

        protected override void Reset()
        {
            // Drops the preview and re-runs SwitchToImage so the viewer and buttons match the
            // selected element again.
            ResetTempResultImage();

            SwitchToImage(ExpTreeSubjectNode.Instance.SelectedElementID.Get());
            SubjectManager.Update();
        }

        protected override void Preview()
        {
            // Progress runs from 0 to 1 around the filter run, and cpf_ProgressEvent reports the
            // steps in between.
            m_ProcessControlSubject.Progress.Value = 0;
            DMImage tempResultImage = CreateTempResultImage();
            if (tempResultImage != null)
            {
                // The old preview is deleted only when a new result exists, so a run that returns
                // null leaves the previous preview in place.
                if (m_TempResultImage != null)
                    m_TempResultImage.Delete();

                m_TempResultImage = tempResultImage;

                // overwrite viewer settings
                m_ViewerSubject.CurrentImageID.Value = tempResultImage.ElementID;
                m_ViewerSubject.InputElementID.Value = tempResultImage.ElementID;

                // The contour image has one channel; mask 1u selects channel 0.
                m_ViewerSubject.ActiveChannels.Set(1u);
                m_ViewerSubject.ChannelCount.Set(1);
            }

            m_ProcessControlSubject.Progress.Value = 1;
            SubjectManager.Update();
        }

        private void cpf_ProgressEvent(object sender, ProgressEventArgs pe)
        {
            m_ProcessControlSubject.Progress.Value = pe.progress;
            // Update runs after each report so the progress shows while the filter is still
            // working.
            SubjectManager.Update();
        }

        protected override DMImage CreateTempResultImage()
        {
            int currentImageID = ExpTreeSubjectNode.Instance.SelectedElementID.Get();

            // main
            m_cpf.m_Interpolation = (ContourPlotFilter.EInterpolation)m_ModuleContourPlot.lmsComboInterpolation.SelectedIndex;

            // The handler is attached just for this run and detached afterwards, so repeated
            // previews do not stack subscriptions.
            m_cpf.ProgressEvent += new ContourPlotFilter.ProgressEventHandler(cpf_ProgressEvent);

            // get the roi
            if (ROIRepository.Instance.GetROISet(ROIRepository.ROISetID_ContourPlot).Count != 0)
            {
                // Only the first ROI of the set is used; an empty set clears any ROI left from a
                // previous run.
                ROI roi = ROIRepository.Instance.GetROISet(ROIRepository.ROISetID_ContourPlot)[0] as ROI;
                m_cpf.m_ROI = roi;
            }
            else
            {
                m_cpf.m_ROI = null;
            }
            // A selected element that is not a DMCollection reaches the filter as null through the
            // "as" cast.
            DMImage resultImage = m_cpf.GetContourImage(DataManager.GetElement(currentImageID) as DMCollection) as DMImage;

            m_cpf.ProgressEvent -= new ContourPlotFilter.ProgressEventHandler(cpf_ProgressEvent);



            return resultImage;
        }

        protected override bool VerifyCurrentlySelectedImage()
        {
            // current selected element is "good" if it is a collection
            // with more than one entry.
            bool versPassed = false;

            int currentImageID = ExpTreeSubjectNode.Instance.SelectedElementID.Get();
            DMObject elem = DataManager.GetElement(currentImageID);

            // A single-image collection fails the check, because a contour plot needs at least two
            // frames.
            if ((elem is DMCollection) &&
                elem.GetNumberOfChildren() > 1)
                versPassed = true;

            return versPassed;
        }

        protected override void Apply()
        {
            // The image suffix key follows the interpolation index; an index outside 0 to 2
            // applies nothing.
            switch (m_ModuleContourPlot.lmsComboInterpolation.SelectedIndex)
            {
                case 0: Apply("ID_ImageSuffix_ContourPlot0"); break;
                case 1: Apply("ID_ImageSuffix_ContourPlot1"); break;
                case 2: Apply("ID_ImageSuffix_ContourPlot2"); break;
            }
        }

        #endregion

        private void OnUpdateObserver(object sender, EventArgs e)
        {
            if (m_Observer.HasEntryChanged(ExpTreeSubjectNode.Instance.SelectedElementID))
            {
                int currentImageID = ExpTreeSubjectNode.Instance.SelectedElementID.Get();

                SwitchToImage(currentImageID);

            }

            // Both checks run independently, since one notification can carry both changes.
            if (m_Observer.HasEntryChanged(m_ViewerSubject.CrosshairPosition))
            {
                if (m_ModuleContourPlot.lmsCheckBox1.Checked)
                {
                    try
                    {
                        SetFrameIndex();
                    }
                    catch (Exception ex)
                    {
                        DebugTracer dt = new DebugTracer();
                        dt.Write(ex);
                        dt.Trace();
                    }
                }
            }





        }


        private void OnUpdateObserver2(object sender, EventArgs e)
        {
            Reset();
        }

        private void SetFrameIndex()
        {


            bool versPassed = VerifyCurrentlySelectedImage();
            int currentImageID = ExpTreeSubjectNode.Instance.SelectedElementID.Get();

            if (!versPassed)
            { return; }


            if (m_Viewer.Display.InputImage == null)
                return;
            
            DMImage input = (m_Viewer.Display.InputImage as SubImage).Parent;

            ContourPlotAttachment att = new ContourPlotAttachment();
            bool ok = input.GetAttachment(att);
            if (!ok)
                return;
            // At least two values per axis are required, because the scale divides by Length - 1.
            if (att.m_Emission.Length < 2 || att.m_Excitation.Length < 2)
                return;

            Point mp = m_ViewerSubject.CrosshairPosition.Value;
            // X maps to an emission index through the width per emission step: width 200 with 5
            // values gives a step of 50, so X = 120 becomes 2.4 + 0.5, truncated to 2. Y is
            // flipped first: Height 101 with 3 excitation values gives a step of 50.5, and Y = 20
            // becomes 80 / 50.5 + 0.5, truncated to 2.
            int pX = (int)(((double)mp.X / ((double)input.FrameRectangle.Width / (double)(att.m_Emission.Length - 1))) + 0.5);
            int pY = (int)((((double)input.FrameRectangle.Height - 1 - m_ViewerSubject.CrosshairPosition.Value.Y) / ((double)input.FrameRectangle.Height / (double)(att.m_Excitation.Length - 1))) + 0.5);

            DMObject elem = DataManager.GetElement(currentImageID);
            
            // we need to find the frame index in PTU order
            int count = 0;

            bool found = false;
            // Walks emission ascending and excitation descending, skipping empty cells, so count
            // ends as the number of filled cells before the target. The break leaves the inner
            // loop, and found stops the outer one.
            for (int e = 0; e < att.m_Emission.Length && !found; e++ )
                for (int ex = att.m_Excitation.Length - 1; ex >= 0; ex-- )
                {
                    if (att.m_Values[ex * att.m_Emission.Length + e] != uint.MaxValue)
                    { 
                        if (pX == e && att.m_Excitation.Length - 1 - pY == ex)
                        {
                            found = true;
                            break;
                        }
                        ++count;

                    }                    
                }

            // If the target cell is empty or off the grid, the frame index is left unchanged.
            if (found)
            {
                MultipleViewerSubjectNode.Instance.HorizontalFrames.Index.Value = count;
            }

        }


        private void SwitchToImage(int ImageID)
        {


            // Any preview belongs to the previous selection, so it is deleted first.
            if (m_TempResultImage != null)
            {
                m_TempResultImage.Delete();
                m_TempResultImage = null;
            }

            bool versPassed = VerifyCurrentlySelectedImage();

            // Apply, Preview and Reset are enabled only for a valid collection; the cancel
            // variants stay hidden.
            m_ProcessControlSubject.ChangeButtons.ApplyEnabled.Value = versPassed;
            m_ProcessControlSubject.ChangeButtons.PreviewEnabled.Value = versPassed;
            m_ProcessControlSubject.ChangeButtons.ResetEnabled.Value = versPassed;
            m_ProcessControlSubject.ChangeButtons.ShowCancelOnApplyBtn.Value = false;
            m_ProcessControlSubject.ChangeButtons.ShowCancelOnPreviewBtn.Value = false;

            
        }
    }
}
