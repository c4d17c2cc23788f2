/*
 * Provides the 3D projection tool for topography or lambda images. The constructor builds a
 * subject node holding the projection parameters and the input image description, a Module3DTopo
 * settings panel, and a viewer subject whose Rotation entry the panel shares. The Initialize
 * override then creates the ViewerControlTopo3D and its Maximize/Restore button. A validator on
 * the tree selection passes the viewer its input id and channel count. An observer reacts to
 * selection and parameter changes by refreshing the description, rechecking the image and clearing
 * the preview. Preview turns the viewer's rendered bitmap into a temporary image. Apply repeats
 * the same license test as IsLicenseValid before it applies. RearrangeChildControls sizes the
 * viewer above the module and uses the button's label to decide whether the module is minimized.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using SoftwarePatterns;
using GUISubject;
using GUISubject.SubjectNodes;
using CommonDataStructures.License;
using CommonDataStructures.MessageNotification;
using LASLife.Viewer;
using LASLife.Viewer.Decorator;
using TaldeVel;
using ImageProcessing;
using ImageConversion;
using VelmeTro.GUI;
using LASAF.Common;
using LASLife.Modules;
using Topo3DViewerSubjectNode = LASLife.Viewer.ViewerControlTopo3D.SubjectNode;

namespace LASLife.Process
{
    /// <summary>
    /// Summary description for ProcessControlTopo3D.
    /// </summary>
    /// 
    public class ProcessControlTopo3D : ProcessControl
    {
        #region Members

        private IObserver m_Observer;
        /// <summary>
        /// Subject node shared with the module and the base class; it carries the parameter entry,
        /// the image description entry and Progress.
        /// </summary>
        private SubjectNode m_ProcessControlTopo3DSubject;
        private Module3DTopo m_Module3Dtopo;
        /// <summary>
        /// Its progress is linked to the subject; Cancel sets its stop flag, and its FrameCompleted
        /// event goes to an empty handler.
        /// </summary>
        private ProjectionFilter m_3DProjFilter;
        private ProcessFilterProgressAdapter m_ProgressAdapter;
        /// <summary>
        /// Hears only the tree selection and keeps the viewer's input id and channel count in step
        /// with it.
        /// </summary>
        private IValidator m_ExpTreeValidator;
        /// <summary>
        /// Stays null until the Initialize override creates the viewer.
        /// </summary>
        private ViewerControlTopo3D m_Viewer;
        /// <summary>
        /// Created in the constructor before Initialize, which fills its entries and hands it to
        /// the new viewer.
        /// </summary>
        private Topo3DViewerSubjectNode m_ViewerSubject;
        /// <summary>
        /// Child of the viewer, created in Initialize; its Text, "Maximize" or "Restore", is the
        /// only record of the layout state.
        /// </summary>
        public LMSButton lmsButtonMinimizeMaximize;

        #endregion

        #region Subject structure

        public class SubjectNode : ProcessControl.SubjectNode
        {
            public ITSubjectEntry<ProjectionFilter.ParameterSet> ProjectionFilterParameterSet;
            /// <summary>
            /// Description of the selected image, shared with the module; it is an empty
            /// description when the selection is not an image.
            /// </summary>
            public ITSubjectEntry<DMImageDescription> CurrentInputImageDesc;

            public SubjectNode()
                : base("ProcessControlTopo3D")
            {
                InitializeEntries();
            }

            private void InitializeEntries()
            {
                ProjectionFilterParameterSet = m_Subject.CreateEntry<ProjectionFilter.ParameterSet>("ProjectionFilterParameterSet", new ProjectionFilter.ParameterSet());
                CurrentInputImageDesc = m_Subject.CreateEntry<DMImageDescription>("CurrentInputImageDesc", new DMImageDescription());
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// bIsTopo chooses the tool name resource and is passed on to the module.
        /// </summary>
        public ProcessControlTopo3D(bool bIsTopo)
        {
            this.Name = "ProcessControlTopo3D";

            m_ProcessControlTopo3DSubject = new SubjectNode();
            m_3DProjFilter = new ProjectionFilter();
            m_3DProjFilter.FrameCompleted += new ProjectionFilter.FrameCompletedHandler(this.OnFrameCompleted);
            // Progress is linked once here, because this control keeps a single filter for its
            // whole lifetime.
            m_ProgressAdapter = new ProcessFilterProgressAdapter(m_3DProjFilter, m_ProcessControlTopo3DSubject.Progress);

            m_Observer = SubjectManager.CreateObserver("ProcessControlTopo3D");
            m_Observer.Register(m_ProcessControlTopo3DSubject.ProjectionFilterParameterSet);
            m_Observer.Register(ExpTreeSubjectNode.Instance.SelectedElementID);

            m_ViewerSubject = new Topo3DViewerSubjectNode();
            m_ExpTreeValidator = SubjectManager.CreateValidator("ExpTree");
            m_ExpTreeValidator.UpdateEvent += new ObserverUpdateHandler(this.OnUpdateExpTreeValidator);
            m_ExpTreeValidator.Register(ExpTreeSubjectNode.Instance.SelectedElementID);

            // Starts from an empty description so the entry always gets a value, even when nothing
            // or a non-image is selected.
            DMImageDescription inputImageDesc = new DMImageDescription();
            DMImage image = DataManager.RetrieveImage(ExpTreeSubjectNode.Instance.SelectedElementID.Get());

            if (image != null)
            {
                inputImageDesc = image.GetImageDescription();
            }

            m_ProcessControlTopo3DSubject.CurrentInputImageDesc.Set(inputImageDesc);

            // The module must exist before Initialize, because the overridden
            // RearrangeChildControls that Initialize calls uses it without a null check.
            m_Module3Dtopo = new Module3DTopo(m_ProcessControlTopo3DSubject.ProjectionFilterParameterSet, m_ViewerSubject.Rotation, m_ProcessControlTopo3DSubject.CurrentInputImageDesc, bIsTopo);
            if (bIsTopo) 
                Initialize("ID_Process_Topo3D", m_ProcessControlTopo3DSubject, m_Module3Dtopo, false, false);
            else
                Initialize("ID_Process_Lambda3D", m_ProcessControlTopo3DSubject, m_Module3Dtopo, false, false);
            // Heard only from here on: the settings module sets its spin boxes while it is built,
            // before this tool has its viewer.
            m_Observer.UpdateEvent += new ObserverUpdateHandler(this.OnUpdateObserver);

            // Runs after Initialize, since the check also stores the description and lays out the
            // module and the viewer.
            Operational = VerifyCurrentlySelectedImage();

            // Initialize stored a plain Rotation3D, so this sets the opening tilt of 20 on X and Y
            // and writes the whole value back; Reset restores the same angles.
            ImageProcessing.Rotation3D rotParams = m_ViewerSubject.Rotation.Value;
            rotParams.X = 20;
            rotParams.Y = 20;
            m_ViewerSubject.Rotation.Value = rotParams;

            SubjectManager.Update();
        }

        /// <summary>
        /// Flipping the label flips the layout state; the relayout that follows minimizes the
        /// module when the label reads "Restore".
        /// </summary>
        private void lmsButtonMinimizeMaximize_Click(object sender, EventArgs e)
        {
            if (lmsButtonMinimizeMaximize.Text == "Maximize")
            {
                lmsButtonMinimizeMaximize.Text = "Restore";
            }
            else
            {
                lmsButtonMinimizeMaximize.Text = "Maximize";
            }

            RearrangeChildControls();
        }

        #endregion

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (m_Observer != null)
            {
                m_Observer.UpdateEvent -= new ObserverUpdateHandler(this.OnUpdateObserver);
                m_Observer.Dispose();
                m_Observer = null;
            }

            // Disposing the viewer also covers the button, which was added to the viewer's
            // controls.
            if (m_Viewer != null)
            {
                m_Viewer.Dispose();
            }

            if (m_ViewerSubject != null)
            {
                m_ViewerSubject.Dispose();
            }

            if (m_ExpTreeValidator != null)
            {
                m_ExpTreeValidator.UpdateEvent -= new ObserverUpdateHandler(this.OnUpdateExpTreeValidator);
                m_ExpTreeValidator.Dispose();
            }

            if (m_ProcessControlTopo3DSubject != null)
            {
                m_ProcessControlTopo3DSubject.Dispose();
                m_ProcessControlTopo3DSubject = null;
            }
        }

        #endregion

        #region License

        /// <summary>
        /// Verifies if the license is valid
        /// </summary>
        /// <returns>True if the license is valid</returns>
        protected override bool IsLicenseValid()
        {
            try
            {
                LicenseHelper licHlp = new LicenseHelper();
                byte[] source = new byte[] { 73, 110, 32, 116, 104, 101, 32, 83, 104, 97, 100, 111, 119, 32, 111, 102, 32, 116, 104, 101, 32, 66, 108, 97, 100, 101, 32, 98, 101, 103, 105, 110, 115, 32, 104, 105, 115, 116, 111, 114, 105, 99, 32, 100, 111, 99, 117, 109, 101, 110, 116, 97, 114, 121, 32, 106, 111, 117, 114, 110, 101, 121 };
                byte[] target = new byte[source.Length];
                target.Initialize();
                byte[] encryptedSource = new byte[] { 147, 202, 243, 98, 170, 48, 55, 200, 244, 182, 235, 219, 135, 152, 109, 42, 190, 178, 50, 45, 189, 223, 216, 62, 176, 252, 193, 251, 74, 42, 3, 201, 226, 217, 10, 133, 244, 183, 236, 94, 160, 147, 186, 162, 49, 57, 242, 10, 80, 158, 141, 131, 91, 30, 8, 191, 124, 185, 251, 57, 31, 58 };
                Array.Copy(encryptedSource, target, encryptedSource.Length);
                uint magicNumber = 10000 + 30;
                if (false == licHlp.Decrypt(magicNumber, 42, target, 0))
                    throw new Exception("No License for 3D");

                if (LMSLicense.IsHardwareDongle)
                {
                    bool bEquals = (source.Length == target.Length);

                    // Stops at the first unequal byte by throwing, which the catch turns into
                    // false.
                    for (int i = 0; i < source.Length && bEquals != false; ++i)
                    {
                        bEquals = (source[i] == target[i]);
                        if (false == bEquals)
                        {
                            throw new Exception("Decrypted string is not same as source string!");
                        }
                    }
                }
            }
            catch (Exception e)
            {
                DebugTracer tracer = new DebugTracer();
                tracer.Write(e);
                tracer.Trace();

                return false;
            }

            return true;
        }

        #endregion

        #region Initialization

        /// <summary>
        /// The base setup runs first; the viewer subject is filled next, because the viewer built
        /// afterwards reads it.
        /// </summary>
        protected override void Initialize(string toolNameResourceID, ProcessControl.SubjectNode processControlSubject, LMSControlPanel module, bool bWithPreviewButton, bool bAllowCancellation)
        {
            base.Initialize(toolNameResourceID, processControlSubject, module, bWithPreviewButton, bAllowCancellation);

            // Parameters for the viewer to be created
            m_ViewerSubject.Topo3DInputImageID = ExpTreeSubjectNode.Instance.SelectedElementID;
            m_ViewerSubject.CurrentROISetID.Set(0);
            m_ViewerSubject.Rotation.Set(new Rotation3D());
            m_ViewerSubject.RoiButtons.CurrentRoiAction.Set(EViewerROIMode.eNone);

            // Parameters for the display to be created
            m_ViewerSubject.InputElementID.Set(0);

            // The viewer receives RotationPreview as its processing action, Cancel as its cancel
            // action, and the shared Progress entry.
            m_Viewer = new ViewerControlTopo3D(m_ViewerSubject, new ProcessingActionDelegate(RotationPreview), new ProcessingActionDelegate(Cancel), m_ProcessControlTopo3DSubject.Progress);
            m_Viewer.Anchor = AnchorStyles.Top;
            this.Controls.Add(m_Viewer);

            lmsButtonMinimizeMaximize = new LMSButton();
            lmsButtonMinimizeMaximize.BackColor = System.Drawing.SystemColors.Control;
            lmsButtonMinimizeMaximize.FixAlignment = true;
            lmsButtonMinimizeMaximize.FixButtonSize = ButtonSize.SMALL;
            lmsButtonMinimizeMaximize.Font = new System.Drawing.Font("UniversCond", 8F);
            lmsButtonMinimizeMaximize.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
            lmsButtonMinimizeMaximize.LMSContextMenu = null;
            lmsButtonMinimizeMaximize.Location = new System.Drawing.Point(0, 0);
            lmsButtonMinimizeMaximize.Name = "lmsButtonMinimizeMaximize";
            lmsButtonMinimizeMaximize.SecondTextLine = "";
            lmsButtonMinimizeMaximize.Size = new System.Drawing.Size(75, 20);
            lmsButtonMinimizeMaximize.TabIndex = 2;
            lmsButtonMinimizeMaximize.Text = "Maximize";
            lmsButtonMinimizeMaximize.Valid = false;
            lmsButtonMinimizeMaximize.Click += new System.EventHandler(this.lmsButtonMinimizeMaximize_Click);
            // Replaces the control colour set above with the viewer's own, so the button matches
            // its parent.
            lmsButtonMinimizeMaximize.BackColor = m_Viewer.BackColor;
            m_Viewer.Controls.Add(lmsButtonMinimizeMaximize);

            // Layout
            RearrangeChildControls();
        }

        /// <summary>
        /// The base check with 2 and 1 must pass. After that, the image must have exactly two
        /// dimensions, and they must be either X and Y or LAMBDA and CHANNEL. For example, X, Y and
        /// Z gives true, then true, then false because 3 is not 2. X with LAMBDA in two dimensions
        /// fails both pairs. The description is stored and the layout redone only when the base
        /// check passes and the image exists.
        /// </summary>
        protected override bool VerifyCurrentlySelectedImage()
        {
            bool isValidImage = base.VerifyCurrentlySelectedImage(2, 1);

            DMImage image = DataManager.RetrieveImage(Convert.ToInt32(ExpTreeSubjectNode.Instance.SelectedElementID.Get()));
            if (isValidImage && image != null)
            {
                isValidImage = image.GetImageDescription().HasDimension(EDimIdentifier.X) && image.GetImageDescription().HasDimension(EDimIdentifier.Y);
                isValidImage |= image.GetImageDescription().HasDimension(EDimIdentifier.LAMBDA) && image.GetImageDescription().HasDimension(EDimIdentifier.CHANNEL);
                // The &= follows the |=, so the limit of two dimensions applies to either pair.
                isValidImage &= (image.GetImageDescription().NumberOfDimensions == 2);

                m_ProcessControlTopo3DSubject.CurrentInputImageDesc.Set(image.GetImageDescription());

                m_Module3Dtopo.ArrangeControls();
                RearrangeChildControls();
            }
            
            return isValidImage;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Overridden only to pass straight through to the base property.
        /// </summary>
        public override bool Operational
        {
            set
            {
                base.Operational = value;
            }

            get
            {
                return base.Operational;
            }
        }

        #endregion

        #region Operations

        /// <summary>
        /// Snapshots what the viewer currently shows, with empty strings for the first two
        /// arguments; null if anything throws.
        /// </summary>
        protected override DMImage CreateTempResultImage()
        {
            try
            {
                return DMImage.CreateNewImage("", "", m_Viewer.GetBitmap());
            }
            catch (Exception e)
            {
                DebugTracer tracer = new DebugTracer();
                tracer.Write(e);
                tracer.Trace();

                return null;
            }
        }

        protected override void Cancel()
        {
            // Only sets the flag; unlike the distance transform tool, no subject update follows.
            m_3DProjFilter.StopExecution = true;
        }

        protected override void Reset()
        {
            // Set default function parameters
            m_ProcessControlTopo3DSubject.ProjectionFilterParameterSet.Set(new ProjectionFilter.ParameterSet());
            // Restores the same opening tilt of 20 on X and Y that the constructor sets.
            m_ViewerSubject.Rotation.Set(new Rotation3D(20, 20, 0));
            SubjectManager.Update();
        }

        /// <summary>
        /// Does nothing when the snapshot fails. On success, the viewer is pointed at the new image
        /// and its status is bumped, the previous temporary image is deleted before the new one is
        /// kept, and the preview button is disabled until a reset.
        /// </summary>
        protected override void Preview()
        {
            DMImage tempResultImage = CreateTempResultImage();

            if (tempResultImage != null)
            {
                m_ViewerSubject.InputElementID.Set(tempResultImage.ElementID);
                m_ViewerSubject.Display.InputImageStatus.Set(m_ViewerSubject.Display.InputImageStatus.Get() + 1);

                // Remove existent temp result image
                if (m_TempResultImage != null)
                {
                    m_TempResultImage.Delete();
                }
                // Maintain reference for the newly created temp result image
                m_TempResultImage = tempResultImage;

                // Disable preview button after the successful creation of the temp result image
                ProcessControl.m_ProcessControlSubject.ChangeButtons.PreviewEnabled.Set(false);

                SubjectManager.Update();
            }
        }

        /// <summary>
        /// Runs the same license test as IsLicenseValid; on failure it traces, shows the reason and
        /// returns before anything is applied.
        /// </summary>
        protected override void Apply()
        {
            try
            {
                LicenseHelper helper = new LicenseHelper();
                byte[] expected = new byte[] { 73, 110, 32, 116, 104, 101, 32, 83, 104, 97, 100, 111, 119, 32, 111, 102, 32, 116, 104, 101, 32, 66, 108, 97, 100, 101, 32, 98, 101, 103, 105, 110, 115, 32, 104, 105, 115, 116, 111, 114, 105, 99, 32, 100, 111, 99, 117, 109, 101, 110, 116, 97, 114, 121, 32, 106, 111, 117, 114, 110, 101, 121 };
                byte[] decrypted = new byte[expected.Length];
                decrypted.Initialize();
                byte[] encrypted = new byte[] { 147, 202, 243, 98, 170, 48, 55, 200, 244, 182, 235, 219, 135, 152, 109, 42, 190, 178, 50, 45, 189, 223, 216, 62, 176, 252, 193, 251, 74, 42, 3, 201, 226, 217, 10, 133, 244, 183, 236, 94, 160, 147, 186, 162, 49, 57, 242, 10, 80, 158, 141, 131, 91, 30, 8, 191, 124, 185, 251, 57, 31, 58 };
                Array.Copy(encrypted, decrypted, encrypted.Length);
                uint option = 10000 + 30;
                if (false == helper.Decrypt(option, 42, decrypted, 0))
                {
                    throw new Exception("No License for 3D");
                }

                if (LMSLicense.IsHardwareDongle)
                {
                    bool bSame = (expected.Length == decrypted.Length);

                    for (int i = 0; i < expected.Length && bSame != false; ++i)
                    {
                        bSame = (expected[i] == decrypted[i]);
                        if (false == bSame)
                        {
                            throw new Exception("Decrypted string is not same as source string!");
                        }
                    }
                }
            }
            catch (Exception tue)
            {
                DebugTracer tracer = new DebugTracer();
                tracer.Write(tue);
                tracer.Trace();

                RALVONOMessageBox.Show("No License for 3D!" + Environment.NewLine + "Details: " + tue.Message);
                return;
            }

            ProjectionFilter.ParameterSet filterParams = m_ProcessControlTopo3DSubject.ProjectionFilterParameterSet.Get();

            Apply("ID_ImageSuffix_3dProj3D");
        }

        #endregion

        #region Events

        /// <summary>
        /// A "Restore" label means the viewer is maximized, so the module is minimized before the
        /// base lays it out.
        /// </summary>
        protected override void RearrangeChildControls()
        {
            // The button too is made only after the base Initialize has laid out the module.
            if (lmsButtonMinimizeMaximize != null && lmsButtonMinimizeMaximize.Text == "Restore")
            {
                m_Module3Dtopo.Minimized = true;
            }
            else
            {
                m_Module3Dtopo.Minimized = false;
            }

            base.RearrangeChildControls();

            // Both are null until setup has created them, so early calls only set the module state
            // and run the base layout.
            if (m_Module != null && m_Viewer != null)
            {
                m_Viewer.Location = new Point(4, 4);
                // For a 400×600 control with a 200-high module, the viewer becomes 384×376 at
                // (4,4), and the button is placed at (304,346).
                m_Viewer.Size = new Size(this.Size.Width - 16, this.Size.Height - 24 - m_Module.Size.Height);

                lmsButtonMinimizeMaximize.Location = new Point(m_Viewer.Width - 80, m_Viewer.Height - 30);
                lmsButtonMinimizeMaximize.BringToFront();
            }
        }

        /// <summary>
        /// Clears the viewer's input element id before the base resets the temporary result.
        /// </summary>
        protected override void ResetTempResultImage()
        {
            m_ViewerSubject.InputElementID.Set(0);
            base.ResetTempResultImage();
        }

        private void OnUpdateObserver(object sender, EventArgs e)
        {
            // A new selection refreshes the shared description (empty if no image), rechecks
            // whether the tool can run, and drops the preview.
            if (m_Observer.HasEntryChanged(ExpTreeSubjectNode.Instance.SelectedElementID))
            {
                DMImageDescription inputImageDesc = new DMImageDescription();
                DMImage image = DataManager.RetrieveImage(ExpTreeSubjectNode.Instance.SelectedElementID.Get());

                if (image != null)
                {
                    inputImageDesc = image.GetImageDescription();
                }

                m_ProcessControlTopo3DSubject.CurrentInputImageDesc.Set(inputImageDesc);

                Operational = VerifyCurrentlySelectedImage();
                ResetTempResultImage();
                
            }

            // The slice thickness is copied into the viewer's Z stretch; the preview is then
            // cleared and the layout redone.
            if (m_Observer.HasEntryChanged(m_ProcessControlTopo3DSubject.ProjectionFilterParameterSet))
            {
                ProjectionFilter.ParameterSet projectionFilterParameterSet = m_ProcessControlTopo3DSubject.ProjectionFilterParameterSet.Get();
                m_ViewerSubject.StretchFactorZ.Set(projectionFilterParameterSet.SliceThickness);
                ResetTempResultImage();
                RearrangeChildControls();
            }
        }

        /// <summary>
        /// Passes the selected id to the viewer, then clears the preview and updates the subjects;
        /// any exception is traced and swallowed.
        /// </summary>
        private void OnUpdateExpTreeValidator(object sender, EventArgs e)
        {
            try
            {
                int id = ExpTreeSubjectNode.Instance.SelectedElementID.Get();
                m_ViewerSubject.Topo3DInputImageID.Set(id);

                DMImage image = DataManager.RetrieveImage(id);
                if (image != null)
                {
                    // The channel count is written only when the id resolves to an image;
                    // otherwise the previous count remains.
                    m_ViewerSubject.Topo3DInputChannelCount.Set(image.GetImageDescription().NumberOfChannels);
                }

                ResetTempResultImage();
                SubjectManager.Update();
            }
            catch (Exception ex)
            {
                DebugTracer tracer = new DebugTracer();
                tracer.Write(ex);
                tracer.Trace();
            }
        }

        private void RotationPreview()
        {
            
        }

        private void OnFrameCompleted(int frameIndex)
        {
        }

        #endregion
    }
}
