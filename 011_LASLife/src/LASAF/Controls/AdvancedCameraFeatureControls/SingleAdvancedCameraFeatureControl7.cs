/*
 * Shows one advanced camera feature as a row with a scope icon, a caption and a button that starts
 * a calibration command for that feature. The constructor creates an observer and attaches
 * OnUpdateObserver. SetFeature must run next: it stores the feature and scope, fills the texts and
 * tooltip, and registers the observer on the active channel index. When that index changes while
 * advanced features are active, UpdateData enables or disables the button. OnPaint can also draw a
 * divider along the bottom edge.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using BRABETIX;
using SoftwarePatterns;
using ResLibrary;
using HWServerConnection;
using GUISubject;
using CommonDataStructures;
using VelmeTro.GUI;

namespace LASAF.Controls.AdvancedCameraFeatureControls 
{
    public class SingleAdvancedCameraFeatureControl7 : UserControl, ISingleAdvancedCameraFeatureInterface
    {
        /// <summary>
        /// Both stay Invalid until SetFeature runs, so a click before that sends an Invalid
        /// feature.
        /// </summary>
        protected ECameraAdvancedFeature     m_eFeature = ECameraAdvancedFeature.AcFeature_Invalid;
        protected ECameraAdvancedFeatureScope    m_eScope = ECameraAdvancedFeatureScope.AcScope_Invalid;

        /// <summary>
        /// Read only in OnPaint. Setting it through EnabledDividerDrawing does not repaint, so the
        /// change shows on the next paint.
        /// </summary>
        protected bool m_bEnableDividerDrawing;
        protected bool m_bLiveChangeEnabled;

        /// <summary>
        /// Created only when SetFeature gets a non-empty description, otherwise it stays null.
        /// </summary>
        protected ToolTip m_ToolTip;

        protected IObserver m_Observer;

        protected const int BACKSPACE = 8;

        /// <summary>
        /// Created in SetFeature, so it is null until SetFeature runs.
        /// </summary>
        LASLife.Modules.ScanDependentEnabler m_ScanDependentEnabler;

        public SingleAdvancedCameraFeatureControl7()
        {
            m_Observer = SubjectManager.CreateObserver("SingleAdvancedCameraFeatureControl7");
            m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);

            // These styles reduce flicker by drawing into a buffer during WM_PAINT only.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        public void EnabledDividerDrawing(bool bEnable)
        {
            m_bEnableDividerDrawing = bEnable;
        }

        /// <summary>
        /// Each call builds a new enabler, and a new tooltip if there is a description, then
        /// registers the observer again.
        /// </summary>
        public void SetFeature(ECameraAdvancedFeature eFeature, string sCaption, string sButtonText, string sDescriptionText, bool bLiveChangeEnabled, ECameraAdvancedFeatureScope eScope)
        {
            m_eFeature = eFeature;
            m_eScope = eScope;
            m_bLiveChangeEnabled = bLiveChangeEnabled;
            lmsLabel1.Text = sCaption;
            lmsButton1.Text = sButtonText;

            m_ScanDependentEnabler = new LASLife.Modules.ScanDependentEnabler(this);
            // The flag is inverted: for example, bLiveChangeEnabled true gives Continuous false.
            m_ScanDependentEnabler.Continuous = !(m_bLiveChangeEnabled);

            switch (m_eScope)
            {
                case ECameraAdvancedFeatureScope.AcScope_MultiTrack:
                    pictureBox1.Image = ResObj.Instance.GetBitmap("ID_ICON_ACFSCOPE_MULTI");
                    break;
                case ECameraAdvancedFeatureScope.AcScope_Line:
                    pictureBox1.Image = ResObj.Instance.GetBitmap("ID_ICON_ACFSCOPE_SINGLE");
                    break;
                // Any other scope, including Invalid, hides the icon and sets no image.
                default:
                    pictureBox1.Visible = false;
                    break;
            }

            // Only an exact empty string skips the tooltip. A null description still creates one.
            if (sDescriptionText != "")
            {
                m_ToolTip = new ToolTip();
                m_ToolTip.AutoPopDelay = 5000;
                m_ToolTip.InitialDelay = 300;
                m_ToolTip.ReshowDelay = 500;
                m_ToolTip.ShowAlways = true;
                m_ToolTip.SetToolTip(pictureBox1, sDescriptionText);
                m_ToolTip.SetToolTip(lmsLabel1, sDescriptionText);
                m_ToolTip.SetToolTip(lmsButton1, sDescriptionText);
            }

            RegisterObserver();
        }

        public void InitRange(ServerStateNode_CameraAdvancedFeatureProperties AdvancedFeatureProperties)
        {
        }
        
        /// <summary>
        /// Enables the button for any active channel index except 3000. For example, index 2
        /// enables it and 3000 disables it.
        /// </summary>
        public void UpdateData()
        {          
            uint UpdateChannel = ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Value;
            if (UpdateChannel != 3000)
            {
                lmsButton1.Enabled = true;
            }
            else
            {
                lmsButton1.Enabled = false; 
            }
        }

        public void RegisterObserver()
        {
            // Removing before adding keeps a single subscription when this runs after the
            // constructor or on repeated SetFeature calls.
            m_Observer.UpdateEvent -= new ObserverUpdateHandler(OnUpdateObserver);
            m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
            m_Observer.Register(ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex);
        }

        public void UnRegisterObserver()
        {
            m_Observer.UnRegister(ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex);
            // This also detaches the update handler, which RegisterObserver attaches again.
            m_Observer.UpdateEvent -= new ObserverUpdateHandler(OnUpdateObserver);
        }

        /// <summary>
        /// Reacts only to changes of the active channel index. If advanced features are inactive,
        /// the button keeps its last state.
        /// </summary>
        private void OnUpdateObserver(object sender, EventArgs e)
        {
            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex))
            {
                bool bAdvancedFeatureAvailable = ServerStateNode_Root.Instance.Camera.IsCameraAdvancedFeaturesActive.Value;
                if (bAdvancedFeatureAvailable)
                {
                    UpdateData();
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            if (m_bEnableDividerDrawing)
            {
                Graphics theGraphic = e.Graphics;
                // Draws at y = Height - 1 across the full width. At the default height of 32, that
                // is row 31.
                theGraphic.DrawRectangle(Pens.DarkGray, 0, Height - 1, Width, 1);
            }
        }

        private void lmsButton1_Click(object sender, EventArgs e)
        {
            Command_StartAdvancedCameraFeatureCalibration myCmd = new Command_StartAdvancedCameraFeatureCalibration();
            myCmd.eFeature = m_eFeature;
            // The calibration targets the experiment derived from the element selected in the
            // experiment tree, not a stored ID.
            Int32 refID = ExpTreeSubjectNode.Instance.SelectedElementID.Get();
            myCmd.CurrentDCObjectID = Command_StartAcquiring_Base.GetCurrentExperimentID(refID);
            myCmd.Do();
        }

        #region new GUI components

        private System.ComponentModel.IContainer components;
        private VelmeTro.GUI.LMSLabel lmsLabel1;
        private VelmeTro.GUI.LMSButton lmsButton1;
        private System.Windows.Forms.PictureBox pictureBox1;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lmsLabel1 = new VelmeTro.GUI.LMSLabel();
            this.lmsButton1 = new VelmeTro.GUI.LMSButton();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // lmsLabel1
            // 
            this.lmsLabel1.BackColor = System.Drawing.Color.Transparent;
            this.lmsLabel1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.lmsLabel1.BorderVisible = false;
            this.lmsLabel1.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsLabel1.LMSContextMenu = null;
            this.lmsLabel1.Location = new System.Drawing.Point(27, 8);
            this.lmsLabel1.Name = "lmsLabel1";
            this.lmsLabel1.Size = new System.Drawing.Size(153, 18);
            this.lmsLabel1.TabIndex = 0;
            this.lmsLabel1.Text = "Feature 7";
            // 
            // lmsButton1
            // 
            this.lmsButton1.BackColor = System.Drawing.Color.Transparent;
            this.lmsButton1.CornerType = VelmeTro.GUI.RoundedCorner.TopRight;
            this.lmsButton1.FixAlignment = true;
            this.lmsButton1.FixButtonSize = VelmeTro.GUI.ButtonSize.MediumSmall;
            this.lmsButton1.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsButton1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.lmsButton1.LMSContextMenu = null;
            this.lmsButton1.Location = new System.Drawing.Point(186, 2);
            this.lmsButton1.Name = "lmsButton1";
            this.lmsButton1.SecondTextLine = "";
            this.lmsButton1.Size = new System.Drawing.Size(66, 25);
            this.lmsButton1.TabIndex = 1;
            this.lmsButton1.Text = "Set";
            this.lmsButton1.UseVisualStyleBackColor = true;
            this.lmsButton1.Valid = false;
            this.lmsButton1.Click += new System.EventHandler(this.lmsButton1_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(3, 8);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(16, 16);
            this.pictureBox1.TabIndex = 2;
            this.pictureBox1.TabStop = false;
            // 
            // SingleAdvancedCameraFeatureControl7
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.lmsButton1);
            this.Controls.Add(this.lmsLabel1);
            this.Name = "SingleAdvancedCameraFeatureControl7";
            this.Size = new System.Drawing.Size(255, 32);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
