/*
 * Implements a panel for spectral dye separation, where the user picks one reference spectrum per
 * dye from combo boxes stacked in a scrolling list. The constructor reads the shared ParameterSet
 * entry and takes the number of dye rows and spectral channels from the bounds of its
 * IntensityMatrix. It then builds the controls and registers observers for the parameters, the
 * measurement area, the dye name list and the crosshair ROI set. Each combo box change runs
 * UpdateDyes, which publishes the selected names to the dyes entry. Parameter changes come back
 * through OnUpdateObserver and rebuild the rows when the dye count differs. The save button turns
 * the first graph in the stack profile results into a new database spectrum.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;


using VelmeTro.GUI;

using CommonDataStructures;
using CommonDataStructures.ROIs;

using Quantification;

using GUISubject;
using GUISubject.Commands;
using LASLife.Commands;

using ImageProcessing;
using static ImageProcessing.ManualDyeSeparationFilter;

using ResLibrary;

using SoftwarePatterns;


namespace LASLife.Modules
{
	public class ModuleDyeSepSpectral : LMSControlPanel
	{
		#region Variable definition

		/// <summary>
		/// Number of rows that ResetDyeLists recreates; the Remove button is also disabled once
		/// only this many rows remain.
		/// </summary>
		private const int MINIMUM_DYES = 2;

		protected Bitmap m_Bitmap_Chain;

        /// <summary>
        /// Source of the profile results that the save button searches for a graph to store as a
        /// spectrum.
        /// </summary>
        private Quantification.QuantifyLambdaChannelProfile m_StackProfile;

		/// <summary>
		/// Number of dye rows, set in the constructor from the first dimension of IntensityMatrix
		/// and kept equal to the row count by the add and remove handlers.
		/// </summary>
		private int m_NumDyes = 2;
		/// <summary>
		/// Number of spectral channels, from the second dimension of IntensityMatrix; the row count
		/// may not exceed it, so Add is disabled once it is reached.
		/// </summary>
		private int m_NumLambda = 1;

        /// <summary>
        /// Recorded in InitComponent as the starting height of m_Ctl.
        /// </summary>
        private int m_OriginalHeight = 90;

		#endregion

        private LMSButton lmsButtonRemove;
        private LMSLabel lmsLabelArea;
        private LMSNumericUpDown lmsNumericUpDownVoxel;
        private LMSLabel lmsLabelVoxels;
        private RALVONOFrameLabel lmsFrameLabelSpectrum;
        private LMSButton lmsButtonAdd;
        private LMSButton lmsButtonSave;
        private RALVONOScrollPanel lmsPanel;

        /// <summary>
        /// Created in the constructor before InitComponent, because InitComponent positions it
        /// beside the save button and adds it; its RescaleEvent writes the rescale flag back to the
        /// parameter set.
        /// </summary>
        private ModuleDyeSepFunctions m_FunctionControl;        
        /// <summary>
        /// Holds the rows as alternating children: a combo box at each even index followed by its
        /// number label. Controls.Count / 2 is used as the row count, and removal and repositioning
        /// depend on this order.
        /// </summary>
        private UserControl m_Ctl;
        /// <summary>
        /// Index within m_Ctl.Controls, not a row number, of the combo box last clicked or added;
        /// the remove handler uses it.
        /// </summary>
        private int m_SelectedIndex;
        /// <summary>
        /// True while rows are being rebuilt, so that the resulting SelectedIndexChanged events do
        /// not publish a half-built dye list.
        /// </summary>
        private bool m_Updating;

        /// <summary>
        /// Passed as the Emission flag of the command that saves a spectrum.
        /// </summary>
        public bool m_emission = true;
        
        /// <summary>
        /// Crosshair ROI set; the save button is enabled only while it holds at least one ROI.
        /// </summary>
        private ROISet m_ROISet = null;

        protected IObserver m_Observer;
        protected IObserver m_ObserverROI;
        protected ITSubjectEntry<ParameterSet> m_EntryDyeSepFilterParams;
        protected ITSubjectEntry<int> m_EntryMeasArea;
        protected ITSubjectEntry<string[]> m_EntryDyes;
        protected ITSubjectEntry<ObjectChangeDescription> m_EntryROISet;
        protected IObserver m_ObserverChangeButtons;

        #region Constructors, Destructors

        /// <summary>
        /// Order matters here: the entries are stored before InitComponent reads the measurement
        /// area, the matrix sizes are read before CreateDyeLists uses m_NumDyes, and
        /// m_FunctionControl exists before InitComponent places it.
        /// </summary>
        public ModuleDyeSepSpectral(
            Quantification.QuantifyLambdaChannelProfile StackProfile,
            ITSubjectEntry<ParameterSet> DyeSepParameterSet,
            ITSubjectEntry<int> MeasArea,
            ITSubjectEntry<string[]> Dyes)
        {
            // Name of F1 help page
            LinkHelp("DLG_process_spectral_dye_separation.html");

            m_EntryDyeSepFilterParams = DyeSepParameterSet;
            m_EntryMeasArea = MeasArea;
            m_EntryDyes = Dyes;
            m_StackProfile = StackProfile;

            // Reacts to changes of the filter parameters, the measurement area and the displayable
            // dye names through OnUpdateObserver.
            m_Observer = SubjectManager.CreateObserver("ModuleDyeSepSpectral");
            m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
            m_Observer.Register(m_EntryDyeSepFilterParams);            
            m_Observer.Register(m_EntryMeasArea);
            m_Observer.Register(GUISubjectNode.Instance.NiceDyeNameDisplayList);

            m_ROISet = ROIRepository.Instance.GetROISet(ROIRepository.ROISetID_Crosshair);            
            m_EntryROISet = m_ROISet.SubjectEntry;
            // A separate observer for the ROI set keeps the save button in step with the crosshair
            // ROI count.
            m_ObserverROI = SubjectManager.CreateObserver("ModuleDyeSepROI");
            m_ObserverROI.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserverROI);
            m_ObserverROI.Register(m_EntryROISet);

            ParameterSet parms = (ParameterSet)m_EntryDyeSepFilterParams.Get();
            bool rescale_setting = parms.RescaleIntensityPerChannel;            

            // GetUpperBound returns the last index, so one is added to get a count; a 3 by 32
            // matrix has upper bounds 2 and 31, giving 3 dyes and 32 channels.
            m_NumDyes = parms.IntensityMatrix.GetUpperBound(0);
            m_NumDyes++;
            m_NumLambda = parms.IntensityMatrix.GetUpperBound(1);
            m_NumLambda++;
            
            // The rescale checkbox state starts from the stored parameter.
            m_FunctionControl = new ModuleDyeSepFunctions(rescale_setting, true);
            m_FunctionControl.RescaleEvent += new ModuleDyeSepFunctions.RescaleEventHandler(m_FunctionControl_RescaleEvent);

            InitComponent();            
            InitModule();
                        

            // With as many dyes as channels, for example 2 and 2, no further row may be added.
            if( m_NumLambda <= m_NumDyes )
                lmsButtonAdd.Enabled = false;
            if( m_NumDyes <= 2 )
                lmsButtonRemove.Enabled = false;

            // Publishes the initial selections; every new row sits on the placeholder at index 0,
            // and that placeholder text is included in the published list.
            UpdateDyes();

            m_ROISet = ROIRepository.Instance.GetROISet(ROIRepository.ROISetID_Crosshair);
            lmsButtonSave.Enabled = m_ROISet.Count > 0;

            // Translate Language Resources
            this.lmsButtonSave.Text = ResObj.Instance.GetString("ID_Module_DyeSepSpectral_Save");
            this.lmsButtonAdd.Text = ResObj.Instance.GetString("ID_Module_DyeSepSpectral_Add");
            this.lmsButtonRemove.Text = ResObj.Instance.GetString("ID_Module_DyeSepSpectral_Remove");
            this.lmsFrameLabelSpectrum.Text = ResObj.Instance.GetString("ID_Module_DyeSepSpectral_Spectrum");
            this.lmsLabelVoxels.Text = ResObj.Instance.GetString("ID_Module_DyeSepSpectral_Voxels");
            this.lmsLabelArea.Text = ResObj.Instance.GetString("ID_Module_DyeSepSpectral_Area");
            
            this.Text = ResObj.Instance.GetString("ID_Process_DyeSep_SpectralDyeSep");
        }

        private void InitModule()
        {
            Name = "ModuleDyeSepSpectral";
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }

                if( m_Observer != null)
                {
                    m_Observer.UpdateEvent -= new ObserverUpdateHandler(OnUpdateObserver);
                    m_Observer.Dispose();
                    m_Observer = null;
                }
                if( m_ObserverROI != null)
                {
                    m_ObserverROI.UpdateEvent -= new ObserverUpdateHandler(OnUpdateObserverROI);
                    m_ObserverROI.Dispose();
                    m_ObserverROI = null;
                }

            }
            base.Dispose( disposing );
        }

        /// <summary>
        ///  not in use!!! Fix for black patch
        /// </summary>
        private void InitializeComponent()
        {
            this.lmsLabelArea = new VelmeTro.GUI.LMSLabel();
            this.lmsNumericUpDownVoxel = new VelmeTro.GUI.LMSNumericUpDown();
            this.lmsLabelVoxels = new VelmeTro.GUI.LMSLabel();
            this.lmsFrameLabelSpectrum = new VelmeTro.GUI.RALVONOFrameLabel();
            this.lmsButtonRemove = new VelmeTro.GUI.LMSButton();
            this.lmsButtonAdd = new VelmeTro.GUI.LMSButton();
            this.lmsButtonSave = new VelmeTro.GUI.LMSButton();
            this.lmsFrameLabelSpectrum.SuspendLayout();
            this.SuspendLayout();
            //
            // CloseBtnBox
            //
            this.CloseBtnBox.Anchor = ((AnchorStyles)((AnchorStyles.Top|AnchorStyles.Right)));
            this.CloseBtnBox.Cursor = Cursors.Hand;
            this.CloseBtnBox.Location = new Point(483, 5);
            this.CloseBtnBox.Name = "CloseBtnBox";
            this.CloseBtnBox.Size = new Size(12, 12);
            this.CloseBtnBox.TabIndex = 0;
            this.CloseBtnBox.TabStop = false;
            this.CloseBtnBox.Visible = false;
            //
            // lmsLabelArea
            //
            this.lmsLabelArea.Font = new Font("UniversCond", 8F);
            this.lmsLabelArea.LMSContextMenu = null;
            this.lmsLabelArea.Location = new Point(262, 228);
            this.lmsLabelArea.Name = "lmsLabelArea";
            this.lmsLabelArea.Size = new Size(112, 24);
            this.lmsLabelArea.TabIndex = 0;
            this.lmsLabelArea.Text = "Measurement Area:";
            this.lmsLabelArea.TextAlign = ContentAlignment.MiddleLeft;

            //            
            // lmsNumericUpDownVoxel
            //       
            this.lmsNumericUpDownVoxel.DecimalPlaces = 0;
            this.lmsNumericUpDownVoxel.Hexadecimal = false;
            this.lmsNumericUpDownVoxel.Increment = new decimal(new int[4] {1, 0, 0, 0});
            this.lmsNumericUpDownVoxel.InterceptArrowKeys = false;
            this.lmsNumericUpDownVoxel.LMSContextMenu = null;
            this.lmsNumericUpDownVoxel.Location = new Point(130, 17);
            this.lmsNumericUpDownVoxel.Maximum = new decimal(new int[4] {1, 0, 0, 0});
            this.lmsNumericUpDownVoxel.Minimum = new decimal(new int[4] {1, 0, 0, 0});
            this.lmsNumericUpDownVoxel.Name = "lmsNumericUpDownVoxel";
            this.lmsNumericUpDownVoxel.ReadOnly = false;
            this.lmsNumericUpDownVoxel.Size = new Size(64, 23);
            this.lmsNumericUpDownVoxel.TabIndex = 1;
            this.lmsNumericUpDownVoxel.TextAlign = HorizontalAlignment.Left;
            this.lmsNumericUpDownVoxel.ThousandsSeparator = false;
            this.lmsNumericUpDownVoxel.Value = new decimal(new int[4] {1, 0, 0, 0});
            this.lmsNumericUpDownVoxel.ValueWithoutEvent = new decimal(new int[4] {1, 0, 0, 0});
            //
            // lmsLabelVoxels
            //
            this.lmsLabelVoxels.Font = new Font("UniversCond", 8F);
            this.lmsLabelVoxels.LMSContextMenu = null;
            this.lmsLabelVoxels.Location = new Point(613, 96);
            this.lmsLabelVoxels.Name = "lmsLabelVoxels";
            this.lmsLabelVoxels.Size = new Size(64, 24);
            this.lmsLabelVoxels.TabIndex = 2;
            this.lmsLabelVoxels.Text = "Voxels";
            this.lmsLabelVoxels.TextAlign = ContentAlignment.MiddleLeft;
            //
            // lmsFrameLabelSpectrum
            //
            this.lmsFrameLabelSpectrum.Controls.Add(this.lmsButtonRemove);
            this.lmsFrameLabelSpectrum.Controls.Add(this.lmsButtonAdd);
            this.lmsFrameLabelSpectrum.Font = new Font("UniversCond", 8F);
            this.lmsFrameLabelSpectrum.LMSContextMenu = null;
            this.lmsFrameLabelSpectrum.Location = new Point(859, 17);
            this.lmsFrameLabelSpectrum.Name = "lmsFrameLabelSpectrum";
            this.lmsFrameLabelSpectrum.Size = new Size(312, 216);
            this.lmsFrameLabelSpectrum.TabIndex = 3;
            this.lmsFrameLabelSpectrum.Text = "Select Spectrum from Database";
            //
            // lmsButtonRemove
            //
            this.lmsButtonRemove.BackColor = Color.FromArgb(212, 211, 204);
            this.lmsButtonRemove.FixAlignment = true;
            this.lmsButtonRemove.FixButtonSize = ButtonSize.Small;
            this.lmsButtonRemove.Font = new Font("UniversCond", 8F);
            this.lmsButtonRemove.ForeColor = Color.FromArgb(255, 255, 255);
            this.lmsButtonRemove.LMSContextMenu = null;
            this.lmsButtonRemove.Location = new Point(483, 17);
            this.lmsButtonRemove.Name = "lmsButtonRemove";
            this.lmsButtonRemove.SecondTextLine = "";
            this.lmsButtonRemove.Size = new Size(72, 25);
            this.lmsButtonRemove.TabIndex = 1;
            this.lmsButtonRemove.Text = "Remove";
            this.lmsButtonRemove.Valid = false;
            this.lmsButtonRemove.Click += new System.EventHandler(this.lmsButtonRemove_Click);
            //
            // lmsButtonAdd
            //
            this.lmsButtonAdd.BackColor = Color.FromArgb(212, 211, 204);
            this.lmsButtonAdd.FixAlignment = true;
            this.lmsButtonAdd.FixButtonSize = ButtonSize.Small;
            this.lmsButtonAdd.Font = new Font("UniversCond", 8F);
            this.lmsButtonAdd.ForeColor = Color.FromArgb(255, 255, 255);
            this.lmsButtonAdd.LMSContextMenu = null;
            this.lmsButtonAdd.Location = new Point(625, 17);
            this.lmsButtonAdd.Name = "lmsButtonAdd";
            this.lmsButtonAdd.SecondTextLine = "";
            this.lmsButtonAdd.Size = new Size(72, 25);
            this.lmsButtonAdd.TabIndex = 0;
            this.lmsButtonAdd.Text = "Add";
            this.lmsButtonAdd.Valid = false;
            this.lmsButtonAdd.Click += new System.EventHandler(this.lmsButtonAdd_Click);
            //
            // lmsButtonSave
            //
            this.lmsButtonSave.BackColor = Color.FromArgb(212, 211, 204);
            this.lmsButtonSave.FixAlignment = true;
            this.lmsButtonSave.FixButtonSize = ButtonSize.Small;
            this.lmsButtonSave.Font = new Font("UniversCond", 8F);
            this.lmsButtonSave.ForeColor = Color.FromArgb(255, 255, 255);
            this.lmsButtonSave.LMSContextMenu = null;
            this.lmsButtonSave.Location = new Point(746, 17);
            this.lmsButtonSave.Name = "lmsButtonSave";
            this.lmsButtonSave.SecondTextLine = "";
            this.lmsButtonSave.Size = new Size(144, 25);
            this.lmsButtonSave.TabIndex = 4;
            this.lmsButtonSave.Text = "Save Current Spectrum";
            this.lmsButtonSave.Valid = false;
            //
            // ModuleDyeSepSpectral
            //
            this.Controls.Add(this.lmsButtonSave);            
            this.Controls.Add(this.lmsFrameLabelSpectrum);
            this.Controls.Add(this.lmsLabelVoxels);
            this.Controls.Add(this.lmsNumericUpDownVoxel);
            this.Controls.Add(this.lmsLabelArea);
            this.ExtendedHeight = 288;
            this.Size = new Size(504, 288);
            this.lmsFrameLabelSpectrum.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Builds the panel's controls at run time. It depends on m_EntryMeasArea, m_NumDyes and
        /// m_FunctionControl having been set by the constructor.
        /// </summary>
        private void InitComponent()
        {
            this.m_Bitmap_Chain = ResObj.Instance.GetBitmap("ID_Bitmap_Chain");
            this.lmsLabelArea = new VelmeTro.GUI.LMSLabel();
            this.lmsNumericUpDownVoxel = new VelmeTro.GUI.LMSNumericUpDown();
            this.lmsLabelVoxels = new VelmeTro.GUI.LMSLabel();
            this.lmsFrameLabelSpectrum = new VelmeTro.GUI.RALVONOFrameLabel();
            this.lmsButtonRemove = new VelmeTro.GUI.LMSButton();
            this.lmsButtonAdd = new VelmeTro.GUI.LMSButton();
            this.lmsButtonSave = new VelmeTro.GUI.LMSButton();
            this.lmsFrameLabelSpectrum.SuspendLayout();
            this.SuspendLayout();
            // 
            // lmsLabelArea
            // 
            this.lmsLabelArea.Font = new Font("UniversCond", 8F);
            this.lmsLabelArea.LMSContextMenu = null;
            this.lmsLabelArea.Location = new Point(296, 31);
            this.lmsLabelArea.Name = "lmsLabelArea";
            this.lmsLabelArea.Size = new Size(112, 24);
            this.lmsLabelArea.TabIndex = 0;
            this.lmsLabelArea.Text = "Measurement Area:";
            this.lmsLabelArea.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lmsNumericUpDownVoxel
            // 
            this.lmsNumericUpDownVoxel.DecimalPlaces = 0;
            this.lmsNumericUpDownVoxel.Hexadecimal = false;
            this.lmsNumericUpDownVoxel.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.lmsNumericUpDownVoxel.InterceptArrowKeys = false;
            this.lmsNumericUpDownVoxel.LMSContextMenu = null;
            this.lmsNumericUpDownVoxel.Location = new Point(413, 31);
            this.lmsNumericUpDownVoxel.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            // The measurement area is limited to 1 to 1000 voxels.
            this.lmsNumericUpDownVoxel.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.lmsNumericUpDownVoxel.Name = "lmsNumericUpDownVoxel";
            this.lmsNumericUpDownVoxel.ReadOnly = false;
            this.lmsNumericUpDownVoxel.Size = new Size(64, 23);
            this.lmsNumericUpDownVoxel.TabIndex = 1;
            this.lmsNumericUpDownVoxel.TextAlign = HorizontalAlignment.Left;
            this.lmsNumericUpDownVoxel.ThousandsSeparator = false;
            // The spinner starts from the shared measurement area. The ValueChanged handler is
            // attached only afterwards, so this initial load does not write the value back.
            int measArea = (int) m_EntryMeasArea.Get();
            this.lmsNumericUpDownVoxel.Value = (decimal)measArea;
            this.lmsNumericUpDownVoxel.ValueChanged += new EventHandler(lmsNumericUpDownVoxel_ValueChanged);
            // 
            // lmsLabelVoxels
            // 
            this.lmsLabelVoxels.Font = new Font("UniversCond", 8F);
            this.lmsLabelVoxels.LMSContextMenu = null;
            this.lmsLabelVoxels.Location = new Point(488, 31);
            this.lmsLabelVoxels.Name = "lmsLabelVoxels";
            this.lmsLabelVoxels.Size = new Size(64, 24);
            this.lmsLabelVoxels.TabIndex = 2;
            this.lmsLabelVoxels.Text = "Voxels";
            this.lmsLabelVoxels.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lmsFrameLabelSpectrum
            // 
            this.lmsFrameLabelSpectrum.Font = new Font("UniversCond", 8F);            
            this.lmsFrameLabelSpectrum.LMSContextMenu = null;
            this.lmsFrameLabelSpectrum.Location = new Point(10, 26);
            this.lmsFrameLabelSpectrum.Name = "lmsFrameLabelSpectrum";
            this.lmsFrameLabelSpectrum.Size = new Size(278, 180);
            this.lmsFrameLabelSpectrum.TabIndex = 3;
            this.lmsFrameLabelSpectrum.Text = "Select Spectrum from Database";

            // 
            // lmsButtonRemove
            // 
            this.lmsButtonRemove.BackColor = Color.FromArgb(212, 211, 204);
            this.lmsButtonRemove.FixAlignment = true;
            this.lmsButtonRemove.FixButtonSize = ButtonSize.Small;
            this.lmsButtonRemove.Font = new Font("UniversCond", 8F);
            this.lmsButtonRemove.ForeColor = Color.FromArgb(255, 255, 255);
            this.lmsButtonRemove.LMSContextMenu = null;
            this.lmsButtonRemove.Location = new Point(195, 130);
            this.lmsButtonRemove.Name = "lmsButtonRemove";
            this.lmsButtonRemove.SecondTextLine = "";
            this.lmsButtonRemove.Size = new Size(72, 25);
            this.lmsButtonRemove.TabIndex = 1;
            this.lmsButtonRemove.Text = "Remove";
            this.lmsButtonRemove.Valid = false;
            this.lmsButtonRemove.Click += new System.EventHandler(this.lmsButtonRemove_Click);
            // 
            // lmsButtonAdd
            // 
            this.lmsButtonAdd.BackColor = Color.FromArgb(212, 211, 204);
            this.lmsButtonAdd.FixAlignment = true;
            this.lmsButtonAdd.FixButtonSize = ButtonSize.Small;
            this.lmsButtonAdd.Font = new Font("UniversCond", 8F);
            this.lmsButtonAdd.ForeColor = Color.FromArgb(255, 255, 255);
            this.lmsButtonAdd.LMSContextMenu = null;
            this.lmsButtonAdd.Location = new Point(195, 100);
            this.lmsButtonAdd.Name = "lmsButtonAdd";
            this.lmsButtonAdd.SecondTextLine = "";
            this.lmsButtonAdd.Size = new Size(72, 25);
            this.lmsButtonAdd.TabIndex = 0;
            this.lmsButtonAdd.Text = "Add";
            this.lmsButtonAdd.Valid = false;
            this.lmsButtonAdd.Click += new System.EventHandler(this.lmsButtonAdd_Click);

            this.lmsFrameLabelSpectrum.Controls.Add(this.lmsButtonRemove);
            this.lmsFrameLabelSpectrum.Controls.Add(this.lmsButtonAdd);
            // 
            // lmsButtonSave
            // 
            this.lmsButtonSave.BackColor = Color.FromArgb(212, 211, 204);
            this.lmsButtonSave.FixAlignment = true;
            this.lmsButtonSave.FixButtonSize = ButtonSize.Small;
            this.lmsButtonSave.Font = new Font("UniversCond", 8F);
            this.lmsButtonSave.ForeColor = Color.FromArgb(255, 255, 255);
            this.lmsButtonSave.LMSContextMenu = null;
            this.lmsButtonSave.Location = new Point(291, 75);
            this.lmsButtonSave.Name = "lmsButtonSave";
            this.lmsButtonSave.SecondTextLine = "";
            this.lmsButtonSave.Size = new Size(144, 25);
            this.lmsButtonSave.TabIndex = 4;
            this.lmsButtonSave.Text = "Save Current Spectrum";
            this.lmsButtonSave.Valid = false;
            this.lmsButtonSave.Click += new System.EventHandler(this.lmsButtonSave_Click);
            // Stays disabled until the constructor checks the crosshair ROI count.
            this.lmsButtonSave.Enabled = false;

            // 
            // ModuleDyeSepSpectral
            // 
            this.Size = new Size(650, 220);
            Text = "Spectral Dye Separation";


            // Scroll panel inside the spectrum frame that hosts m_Ctl; m_Ctl grows with each row
            // and the panel scrolls once it exceeds 140 pixels.
            this.lmsPanel = new RALVONOScrollPanel();            
            this.lmsPanel.AutoScroll = true;
            this.lmsFrameLabelSpectrum.SuspendLayout();
            this.lmsPanel.Height = 140;
            this.lmsPanel.Width = 180;
            this.lmsPanel.Location = new Point(10,30);
            this.m_Ctl = new UserControl();            
            this.m_Ctl.Height = 90;
            this.m_Ctl.Width = 170;
            this.m_Ctl.Name = "m_Ctl";
            this.m_OriginalHeight = this.m_Ctl.Height;

            // Rows built here fire SelectedIndexChanged, and the flag keeps those events from
            // calling UpdateDyes.
            this.m_Updating = true;
            CreateDyeLists();
            this.m_Updating = false;
            this.lmsPanel.AddControl(this.m_Ctl);                      
                       
            this.lmsFrameLabelSpectrum.Controls.Add(lmsPanel);
            lmsFrameLabelSpectrum.ResumeLayout(true);

            this.Controls.Add(lmsButtonSave);
            this.Controls.Add(lmsFrameLabelSpectrum);
            this.Controls.Add(lmsLabelVoxels);
            this.Controls.Add(lmsNumericUpDownVoxel);
            this.Controls.Add(lmsLabelArea);
                                       
            // Places the function control 20 pixels to the right of the save button, which is 291
            // + 144 + 20 = 455.
            int left = lmsButtonSave.Left + lmsButtonSave.Width + 20;

            this.m_FunctionControl.Location = new Point(left, 55);
            this.Controls.Add(m_FunctionControl);

            this.ResumeLayout(true);
        }
        #endregion

        /// <summary>
        /// Event Handler
        /// when an item of the combobox is selected
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        #region EventHandler
        private void NewCB_SelectedIndexChanged(object sender, EventArgs e)        
        {
            // Ignored while rows are rebuilt; otherwise every selection change republishes the
            // whole dye list.
            if (!m_Updating)
            {
                UpdateDyes();
            }            
        }

        /// <summary>
        /// Writes the rescale flag only when it differs from the stored value, but always triggers
        /// an update so other observers re-run.
        /// </summary>
        private void m_FunctionControl_RescaleEvent(object sender, EventArgs e)
        {
            ParameterSet parms = (ParameterSet)m_EntryDyeSepFilterParams.Get();
            if (parms.RescaleIntensityPerChannel != m_FunctionControl.Rescale)
            {
                parms.RescaleIntensityPerChannel = m_FunctionControl.Rescale;
                m_EntryDyeSepFilterParams.Set(parms);
            }
            SubjectManager.Update(m_Observer);
        }

        /// <summary>
        /// Adds one row below the others: with 3 combo boxes, the new one is named cbList4,
        /// labelled 4 and placed at three combo heights down.
        /// </summary>
        private void lmsButtonAdd_Click(object sender, EventArgs e)
        {
            int numComboBoxes = 0;

            int newLabelNumber = 0;
            LMSComboBox cb = new LMSComboBox();
            foreach (Control ctl in this.m_Ctl.Controls)
            {
                if (ctl.Name.StartsWith("cbList"))
                {
                    numComboBoxes++;
                }
            }


            newLabelNumber = numComboBoxes;
            newLabelNumber++;
            AddComboBox(newLabelNumber);
            foreach (Control c in this.lmsPanel.Controls)
            {
                if (c.Name == m_Ctl.Name)
                {
                    c.Refresh();
                }
            }

            // Each row adds two controls, so halving the count gives the rows; with 4 channels,
            // the fourth row makes 8 / 2 = 4 and disables Add.
            if ((m_Ctl.Controls.Count / 2) >= m_NumLambda)
                lmsButtonAdd.Enabled = false;

            lmsButtonRemove.Enabled = true;

            // Keeps m_NumDyes equal to the row count before the new list, ending with the new
            // row's placeholder, is published.
            m_NumDyes++;
            UpdateDyes();

            // Scans from the end for the last combo box, which is the row just added, and records
            // it as the selection.
            for (int i = m_Ctl.Controls.Count - 1; i > -1; i--)
            {
                if (m_Ctl.Controls[i].Name.StartsWith("cbList"))
                { // set focus on most recently created control
                    m_Ctl.Controls[i].Select();
                    this.m_SelectedIndex = i;
                    break;
                }
            }

        }

        /// <summary>
        /// Removes the selected row. Every combo box after it takes over the selection of the row
        /// below, and the last combo and its label are then deleted, so row numbers stay
        /// contiguous.
        /// </summary>
        private void lmsButtonRemove_Click(object sender, EventArgs e)
        {
            int tmp_SelectedIndex = this.m_SelectedIndex;

            lmsButtonRemove.Enabled = false;
            int newLabelNumber = 0;
            LMSComboBox cb, cb1;
            int nLabelOld = 0;
            int nLabelNew = 0;

            foreach (Control ctl in this.m_Ctl.Controls)
            {
                if (ctl.Name.StartsWith("cbList"))
                {
                    // nLabelNew trails one combo box behind, so each later combo copies its
                    // selection into the previous one.
                    nLabelOld = this.m_Ctl.Controls.IndexOf(ctl);
                    if (nLabelOld > this.m_SelectedIndex)
                    {
                        cb1 = (LMSComboBox)this.m_Ctl.Controls[nLabelOld];
                        cb = (LMSComboBox)this.m_Ctl.Controls[nLabelNew];
                        cb.SelectedIndex = cb1.SelectedIndex;
                        Size size = cb.Size;
                    }
                    // After the loop this holds the index of the last combo box, which is the one
                    // removed below.
                    nLabelNew = nLabelOld;
                }
                else
                {
                    // Labels show row numbers, so the label whose number equals the current row
                    // count belongs to the last row; with 3 rows (6 controls) that is label 3.
                    if (Convert.ToInt32(ctl.Text) == m_Ctl.Controls.Count / 2)
                    { //Remove Labels that become false
                        this.m_Ctl.Controls.Remove(ctl);
                    }
                }
            }

            // Example with three rows and the middle one selected (index 2): the combo at index 4
            // passes its selection to index 2, label 3 is removed, and the combo at index 4 is
            // deleted.
            m_Ctl.Controls.RemoveAt(nLabelNew);
            m_NumDyes--;
            // Recomputes row positions and shrinks m_Ctl to the remaining rows.
            RepositionComboBoxesWithLabels();

            // Clamps the old selection to the remaining controls, then walks back to the nearest
            // combo box to focus it.
            if (tmp_SelectedIndex > m_Ctl.Controls.Count - 1)
                tmp_SelectedIndex = m_Ctl.Controls.Count - 1;

            for (int i = tmp_SelectedIndex; i > -1; i--)
            {
                if (m_Ctl.Controls[i].Name.StartsWith("cbList"))
                { // set focus on the nearest remaining combobox
                    m_Ctl.Controls[i].Select();

                    break;
                }
            }
            this.m_Ctl.Refresh();
            // Fewer than 5 controls means only two rows (4 controls) remain, the minimum, so
            // Remove is disabled.
            if (this.m_Ctl.Controls.Count < 5)
            {
                lmsButtonRemove.Enabled = false;
            }
            else
            {
                lmsButtonRemove.Enabled = true;
            }

            // Publishes the shortened list; Add is re-enabled because a row has been freed.
            UpdateDyes();
            lmsButtonAdd.Enabled = true;
        }

        /// <summary>
        /// Writes the spinner value to the measurement area entry and notifies observers.
        /// </summary>
        private void lmsNumericUpDownVoxel_ValueChanged(object sender, EventArgs e)
        {
            int val = (int)this.lmsNumericUpDownVoxel.Value;
            m_EntryMeasArea.Set(val);

            SubjectManager.Update(m_Observer);
        }

        /// <summary>
        /// Runs on MouseDown, not on focus; it records the clicked combo box's index in
        /// m_Ctl.Controls for the remove handler.
        /// </summary>
        private void NewCB_Enter(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            //Save current selected index:

            this.m_SelectedIndex = this.m_Ctl.Controls.IndexOf((Control)sender);
            Control c = (Control)sender;
            c.Select();// sets focus to current combobox

        }

        #endregion

        #region Observer update

        protected virtual void OnUpdateObserver(object sender, System.EventArgs e)
        {
            if (m_Observer.HasEntryChanged(m_EntryDyeSepFilterParams))
            {                
                // Re-reads the matrix sizes and rebuilds the rows only when the dye count changed;
                // it then refreshes the save button and republishes the dyes.
                ResetControlValues();
                m_ROISet = ROIRepository.Instance.GetROISet(ROIRepository.ROISetID_Crosshair);
                lmsButtonSave.Enabled = m_ROISet.Count > 0;
                UpdateDyes();
            }
            if( m_Observer.HasEntryChanged(m_EntryMeasArea) )
            {
                lmsNumericUpDownVoxel.Value = (decimal)m_EntryMeasArea.Get();
            }
            // Refills every combo box with the current dye names; FillStainList keeps each
            // existing selection when the name still exists.
            if (m_Observer.HasEntryChanged(GUISubjectNode.Instance.NiceDyeNameDisplayList))
            {
                foreach (System.Windows.Forms.Control c in this.m_Ctl.Controls)
                { // refill the dye lists with the current dye names:
                    if (c is LMSComboBox)
                    {
                        FillStainList((LMSComboBox) c);
                    }
                }
            }
        }

        protected virtual void OnUpdateObserverROI(object sender, System.EventArgs e)
        {
            if (m_ObserverROI.HasEntryChanged(m_EntryROISet))
            {
                m_ROISet = ROIRepository.Instance.GetROISet(ROIRepository.ROISetID_Crosshair);
                lmsButtonSave.Enabled = m_ROISet.Count > 0;
            }
        }

        #endregion

        /// <summary>
        /// Saves the current ROI crosshair spectrum as custom spectrum
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lmsButtonSave_Click(object sender, EventArgs e)
        {
            // The first result whose Object is an IGraph is taken as the spectrum to save.
            System.Collections.ArrayList profileResults = m_StackProfile.ROIChannelResults.Select(new Hashtable(), "Stack Profile");
            IGraph graph = null;

            //Finds the graph of the spectral display in the profile.
            foreach (ResultObject ro in profileResults)
            {                
                graph = ro.Object as IGraph;
                if (graph != null)
                {
                    break;
                }
            }
            if (graph == null)
            {
                // Without a graph the click does nothing.
                return;
            }

            // The emission flag and a default name suggestion go to the command that adds the
            // spectrum.
            var cmd = new Command_SpectralDB_AddSpectrum() { Emission = m_emission, Graph = graph, NameSuggestion="Spectrum" };
            cmd.Do();
        }

        #region private methods

        // this method populates the lists with the dye spectra:
        private void FillStainList(LMSComboBox cbList)
        {
            // "--select spectrum--"
            string strCurrentlySelected = (string)cbList.SelectedItem;
            // The current selection text is saved before clearing and restored by exact match
            // after the list is refilled.
            cbList.Items.Clear();

            cbList.Items.Add("--select spectrum--");
            cbList.Items.AddRange(GUISubjectNode.Instance.NiceDyeNameDisplayList.Value.ToArray());

            if (strCurrentlySelected != null)
            {
                int iIndex = cbList.FindStringExact(strCurrentlySelected);
                // FindStringExact returns -1 for a name no longer in the list, and the selection
                // then falls back to the placeholder.
                if (iIndex < 0 || iIndex > cbList.Items.Count)
                {
                    cbList.SelectedIndex = 0;
                }
                else
                {
                    cbList.SelectedIndex = iIndex;
                }
            }
            else
            {
                // This is always true, because the placeholder was just added.
                if (cbList.Items.Count > 0)
                {
                    cbList.SelectedIndex = 0;
                }
            }
            cbList.Refresh();
        }

        /// <summary>
        /// Brings the controls back in line with the shared parameter set after it changes
        /// elsewhere.
        /// </summary>
        private void ResetControlValues()
        {
            ParameterSet parms = (ParameterSet)m_EntryDyeSepFilterParams.Get();
            m_FunctionControl.Rescale = parms.RescaleIntensityPerChannel;

            m_NumLambda = parms.IntensityMatrix.GetUpperBound(1);
            m_NumLambda++;
            m_NumDyes = parms.IntensityMatrix.GetUpperBound(0);
            m_NumDyes++;

            // Suppresses UpdateDyes while rows may be rebuilt.
            m_Updating = true;
            // The rows are rebuilt only for another number of dyes, so a matrix made from the
            // chosen dyes (Preview, Apply) keeps them.
            if ((m_Ctl.Controls.Count / 2) != m_NumDyes)
            {
                CreateDyeLists();
            }
            this.m_Updating = false;
            
            // These are the same button rules the constructor applies: Add needs spare channels,
            // and Remove needs more than two dyes.
            if (m_NumLambda > m_NumDyes)
                lmsButtonAdd.Enabled = true;
            else
                lmsButtonAdd.Enabled = false;

            if (m_NumDyes > 2)
                lmsButtonRemove.Enabled = true;            
            else
                lmsButtonRemove.Enabled = false;
            
        }

        /// <summary>
        /// Collects the selected item of each combo box, in child order, and publishes them as the
        /// dyes entry. A selection at index 0 contributes the placeholder text. Exceptions are
        /// traced and not rethrown.
        /// </summary>
        private void UpdateDyes()
        {
            try
            {
                List<string> newDyes = new List<string>();

                foreach (System.Windows.Forms.Control ctl in this.m_Ctl.Controls)
                {
                    if (ctl.Name.StartsWith("cbList"))
                    {
                        LMSComboBox cb = (LMSComboBox)ctl;
                        if (cb.SelectedIndex >= 0)
                        {
                            newDyes.Add((string)cb.SelectedItem);
                        }
                    }
                }
                m_EntryDyes.Set(newDyes.ToArray());
                SubjectManager.Update(m_Observer);
                
            }
            catch(Exception error)
            {
                DebugTracer tr = new DebugTracer();
                tr.Write(error);
                tr.Trace();
            }
        }

        /// <summary>
        /// Discards all rows and creates m_NumDyes new ones numbered from 1, each starting on the
        /// placeholder.
        /// </summary>
        private void CreateDyeLists()
        {
        
            m_Ctl.Controls.Clear();
            for (int i = 0; i < m_NumDyes; i++)
            {
                int newLabelNumber = 0;
                newLabelNumber = i+1;
                AddComboBox(newLabelNumber);

            }
        }

        /// <summary>
        /// Rebuilds exactly MINIMUM_DYES rows. It does not change m_NumDyes, the button states or
        /// the published dyes.
        /// </summary>
        public void ResetDyeLists()
        {
            m_Ctl.Controls.Clear();
            for (int i = 0; i < MINIMUM_DYES; i++)
            {              
                int newLabelNumber = 0;
                newLabelNumber = i + 1;
                AddComboBox(newLabelNumber);
                
            }
        }

        /// <summary>
        /// Creates row nText as a combo box named cbList plus its number, placed at (nText - 1)
        /// combo heights down, followed by its label.
        /// </summary>
        private void AddComboBox(int nText)
        {
            LMSComboBox cbListNew = new LMSComboBox();
            cbListNew.Tag = nText.ToString();
            cbListNew.Size = new Size(145, 20);
            cbListNew.Location = new Point(15, (nText - 1) * cbListNew.Height);

            cbListNew.Name = "cbList" + nText.ToString();
            
            cbListNew.MaxDropDownItem = 40;
                        
            FillStainList(cbListNew);
            
            // The placeholder is selected before the SelectedIndexChanged handler is attached, so
            // creating a row does not itself publish the dyes.
            cbListNew.SelectedIndex = 0;

            cbListNew.SelectedIndexChanged += new EventHandler(NewCB_SelectedIndexChanged);
            cbListNew.MouseDown += new System.Windows.Forms.MouseEventHandler(NewCB_Enter);
            cbListNew.ReadOnly = true;

            // The combo is added before its label, which keeps the alternating combo and label
            // order the rest of the class depends on.
            this.m_Ctl.Controls.Add(cbListNew);
            cbListNew.Refresh();
            // draw label:
            LMSLabel newLabel = new LMSLabel();
            newLabel.Tag = nText.ToString() + "L";
            newLabel.Text = nText.ToString();
            newLabel.Size = new Size(20, 20);
            newLabel.Location = new Point(0, cbListNew.Top + 4);
            
            this.m_Ctl.Controls.Add(newLabel);
            // Grows m_Ctl to end 2 pixels below the newest row so the scroll panel can reach it.
            this.m_Ctl.Size = new Size(160, cbListNew.Bottom + 2);            
        }

        /// <summary>
        /// Walks the children in pairs (i, i + 1) and places pair i / 2 at that row; i = 4, for
        /// example, goes two combo heights down. m_Ctl is then resized to the last combo's bottom
        /// plus 2.
        /// </summary>
        private void RepositionComboBoxesWithLabels()
        {
            LMSComboBox cb = null;
            LMSLabel label = null;

            for (int i = 0; i < m_Ctl.Controls.Count - 1; i=i+2)
            {
                cb = this.m_Ctl.Controls[i] as LMSComboBox;
                label = this.m_Ctl.Controls[i+1] as LMSLabel;

                if ((cb != null) && (label != null))
                {
                    cb.Location = new Point(15, (i / 2) * cb.Height);
                    label.Location = new Point(0, cb.Top + 4);
                }
            }
            if (cb != null)
            {
                this.m_Ctl.Size = new Size(160, cb.Bottom + 2);
            }
        }


        #endregion
    }
}
