/*
 * Turns a topo filter into an interactive processing control with one viewer. A nested subject
 * node holds the filter's parameter set, and an observer watches that entry and the experiment
 * tree selection. Either change discards the temporary result and points the viewer back at the
 * selected image. A selection change also rechecks whether the control is operational. When a
 * preview is built, a fresh filter is fed the current parameters and the selected image, and its
 * output image is returned. Cancel and Reset call SubjectManager.Update so their changes get
 * processed.
 */
using System;
using System.Diagnostics;
using SoftwarePatterns;
using VelmeTro.GUI;
using LASLife.Modules;
using ImageProcessing;
using TaldeVel;
using GUISubject;
using ImageConversion;
using GUISubject.SubjectNodes;

namespace LASLife.Process
{
    public class ProcessControlTopo : ProcessControlWithSingleViewer
    {
        /// <summary>
        /// Name of the selected image, refreshed on each observer update; Apply passes it to the
        /// two-argument overload only when it is non-empty.
        /// </summary>
        string mImageName = "";

        private IObserver m_Observer = null;
        private SubjectNode m_ProcessControlTopoSubject = null;
        private ModuleTopoControl m_ModuleTopoControl = null;
        private TopoFilter m_TopoFilter = null;
        ProcessFilterProgressAdapter m_ProgressAdapter = null;

        public ProcessControlTopo()
        {
            this.Name = "ProcessControlTopo";
            m_ProcessControlTopoSubject = new SubjectNode();
            m_Observer = SubjectManager.CreateObserver("ProcessControlTopo");
            // With both entries registered, OnUpdateObserver can use HasEntryChanged to tell a
            // parameter change from a selection change.
            m_Observer.Register(m_ProcessControlTopoSubject.TopoParameters);
            m_Observer.Register(GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID);
            m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
            // The module gets the same entry the observer watches, so a change to it through the
            // module resets the preview.
            m_ModuleTopoControl = new ModuleTopoControl(m_ProcessControlTopoSubject.TopoParameters);
            this.Initialize("ID_Process_TopoFilter", m_ProcessControlTopoSubject, m_ModuleTopoControl, true, false);
            // The control starts operational only if the current selection passes the image check.
            this.Operational = this.Operational = VerifyCurrentlySelectedImage();
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (m_Observer != null)
            {
                // A new delegate for the same method and instance compares equal, so this removes
                // the handler added in the constructor.
                m_Observer.UpdateEvent -= new ObserverUpdateHandler(OnUpdateObserver);
                m_Observer.Dispose();
                m_Observer = null;
            }

            if (m_ProcessControlTopoSubject != null)
            {
                m_ProcessControlTopoSubject.Dispose();
                m_ProcessControlTopoSubject = null;
            }
        }

        protected override bool VerifyCurrentlySelectedImage()
        {
            return VerifyCurrentlySelectedImage(3, 1);
        }

        protected override DMImage CreateTempResultImage()
        {
            DMImage outputImage = null;
            // Parameters are read once, before the filter is created, so this run uses the values
            // current at call time.
            TopoFilter.ParameterSet parameter = m_ProcessControlTopoSubject.TopoParameters.Get();
            try
            {
                // Each preview gets a new filter, and the field is overwritten, so Cancel acts on
                // the most recent run.
                m_TopoFilter = new TopoFilter();
                m_TopoFilter.Parameters = parameter;
                //Use the shortcut to retrieve the selected image.
                DMObject theDMObject = GUISubject.DataManager.Instance.Factory.GetElement(m_ViewerSubject.CurrentImageID.Get());
                // If the ID resolves to nothing or to a non-image, no input image is assigned
                // here.
                if (theDMObject != null && theDMObject is DMImage)
                {
                    m_TopoFilter.InputImage = (theDMObject as DMImage);
                }

                // attach to filter for progress notification
                m_ProgressAdapter = new ProcessFilterProgressAdapter(m_TopoFilter, m_ProcessControlTopoSubject.Progress);

                m_TopoFilter.GenerateOutputData();
                outputImage = (DMImage)m_TopoFilter.OutputImage;
            }
            catch (DMException dmEx)
            {
                DebugTracer tracer = new DebugTracer();
                tracer.Write(dmEx);
                tracer.Trace();
            }
            catch (Exception ex)
            {
                DebugTracer tracer = new DebugTracer();
                tracer.Write(ex);
                tracer.Trace();
                RALVONOMessageBox.Show("Image processing failed." + "\r\n" +  "Details: " + ex.Message);
            }

            return outputImage;
        }

        protected override void Cancel()
        {
            // This only sets a stop flag on the filter; the Update call lets the resulting
            // Executing event be processed.
            m_TopoFilter.StopExecution = true;
            
            // need to do this to process the Executing event when the Cancel button is pressed
            // very important: SubjectManager.Update() must NOT be called from Update, Updated event handlers, or GUI thread!
            SoftwarePatterns.SubjectManager.Update();
        }

        protected override void Reset()
        {
            // Restoring the default parameter set also changes the watched entry, so the observer
            // resets the preview again on the next update.
            m_ProcessControlTopoSubject.TopoParameters.Set(new TopoFilter.ParameterSet());
            ResetTempResultImage();
            // need to do this to process the Reset event
            // very important: SubjectManager.Update() must NOT be called from Update, Updated event handlers, or GUI thread!
            SoftwarePatterns.SubjectManager.Update();
        }

        protected override void ResetTempResultImage()
        {
            base.ResetTempResultImage();
            m_ViewerSubject.Display.InputImageID.Set(m_ViewerSubject.CurrentImageID.Get());

            // Incrementing the status, e.g. from 4 to 5, changes this entry even when the image ID
            // set above is unchanged.
            m_ViewerSubject.Display.InputImageStatus.Set(1 + m_ViewerSubject.Display.InputImageStatus.Get());
            SoftwarePatterns.SubjectManager.Update();
        }

        protected override void Apply()
        {
            // An empty name means no image name has been read yet, so only the suffix is passed.
            if (mImageName.Length > 0)
            {
                Apply(mImageName, "ID_ImageSuffix_Topo");
            }
            else
            {
                Apply("ID_ImageSuffix_Topo");
            }
        }

        private void OnUpdateObserver(object sender, EventArgs e)
        {
            if (m_Observer.HasEntryChanged(m_ProcessControlTopoSubject.TopoParameters) == true)
            {
                ResetTempResultImage();
            }

            if (m_Observer.HasEntryChanged(GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID))
            {
                ResetTempResultImage();
                this.Operational = VerifyCurrentlySelectedImage();
            }

            int selectedImageID = m_ViewerSubject.CurrentImageID.Get();
            // An ID of 0 counts as no selection, so the name is not refreshed.
            if (selectedImageID != 0)
            {
                DMImage img = GUISubject.DataManager.RetrieveImage(selectedImageID);
                mImageName = img.GetName();
            }
        }

        /// <summary>
        /// Holds the shared entries for this control; the base constructor receives the subject
        /// name "ProcessControlTopo".
        /// </summary>
        public class SubjectNode : ProcessControl.SubjectNode
        {
            public ITSubjectEntry<TopoFilter.ParameterSet> TopoParameters = null;

            public SubjectNode()
                : base("ProcessControlTopo")
            {
                InitializeEntries();
            }

            private void InitializeEntries()
            {
                // The entry starts with the same default parameter set that Reset later restores.
                this.TopoParameters = m_Subject.CreateEntry<TopoFilter.ParameterSet>("TopoParameters", new TopoFilter.ParameterSet());
            }
        }

    }
}
