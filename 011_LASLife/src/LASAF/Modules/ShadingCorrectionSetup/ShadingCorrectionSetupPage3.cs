/*
 * A Windows Forms page for shading correction setup. It lists every active camera channel with the
 * state of its shading reference, and lets the user record or delete references for all channels
 * or for the selected row, exclude a channel from processing, and switch invalidation
 * notifications on or off. An observer registered on server state nodes drives the refreshes:
 * channel changes rebuild the list, and a finished reference recording makes the page filter each
 * channel's reference image and store the filtered image's ID. The selected list row is kept in
 * m_nSelectedChannel and mapped back to a channel by counting active channels in the same order
 * the list was filled.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


using SoftwarePatterns;

using TaldeVel;

using GUISubject;
using HWServerConnection;
using BRABETIX;

using ImageProcessing;
using VelmeTro.Collections;
using VelmeTro.SubControls;
using LASLife;
using LASLife.Modules;

namespace LASAF.Modules.ShadingCorrectionSetup
{
	/// <summary>
	/// Summary description for ShadingCorrectionSetupPage3.
	/// </summary>
	public class ShadingCorrectionSetupPage3 : System.Windows.Forms.UserControl, IShadingCorrectionSetupPageMethods
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;


        /// <summary>
        /// Row index of the selected item in lmsListView1, or -1 when nothing is selected. It
        /// counts only active channels, so it is not an index into the full channel list;
        /// GetActiveChannelFromRow does that mapping.
        /// </summary>
        private int m_nSelectedChannel=-1;

        /// <summary>
        /// Receives change notifications for the server state nodes registered in the constructor
        /// and answers HasEntryChanged queries in OnUpdateObserver.
        /// </summary>
        private IObserver m_Observer;

		private VelmeTro.GUI.LMSLabel lmsLabel1;
		private VelmeTro.GUI.LMSListView lmsListView1;
		private VelmeTro.GUI.LMSButton lmsButtonAllChannelsStartAcquisition;
		private VelmeTro.GUI.LMSButton lmsButtonAllChannelsDeleteReferences;
		private VelmeTro.GUI.LMSCheckBox lmsCheckBoxChannelExcludeFromProcessing;
		private VelmeTro.GUI.RALVONOFrameLabel lmsFrameLabel1;
		private VelmeTro.GUI.RALVONOFrameLabel lmsFrameLabel2;
		private VelmeTro.GUI.LMSButton lmsButtonSelectedChannelStartAcquisition;
		private VelmeTro.GUI.LMSButton lmsButtonSelectedChannelDeleteReference;
		private VelmeTro.GUI.LMSCheckBox lmsCheckBox3;

        private ScanDependentEnabler m_ScanDependentEnabler;

		public ShadingCorrectionSetupPage3()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

            // The observer must exist before any node is registered, and OnUpdateObserver reads
            // only the nodes registered here.
            m_Observer = SubjectManager.CreateObserver("ShadingCorrectionSetupPage3");
            m_Observer.UpdateEvent += new ObserverUpdateHandler( OnUpdateObserver );

            m_Observer.Register(ServerStateNode_Root.Instance.Camera.OnlineShadingReferenceRecordingFinished );

            m_Observer.Register(ServerStateNode_Root.Instance.Camera.ChannelList);
            m_Observer.Register(ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex);

            m_Observer.Register(ServerStateNode_Root.Instance.Camera.IsOnlineShadingCorrectionNotificationsEnabled);
            m_Observer.Register(ServerStateNode_Root.Instance.Camera.OnlineShadingCorrectionExperimentDefinitionState);
          
            // Per-channel nodes are registered only for the channels present in the list at
            // construction time.
            foreach(ServerStateNode_CameraChannel channel in ServerStateNode_Root.Instance.Camera.ChannelList)
            {
                m_Observer.Register(channel.IsActive);
                m_Observer.Register(channel.UserDefName);
                m_Observer.Register(channel.OnlineShadingCorrectionReferenceID);
                m_Observer.Register(channel.FilteredOnlineShadingCorrectionReferenceID);
                m_Observer.Register(channel.OnlineShadingCorrectionDefinitionState);
            }

            // The notification checkbox stays disabled until UpdateNotificationState finds the
            // experiment definition state to be SODS_Valid.
            lmsCheckBox3.Enabled = false;

            m_ScanDependentEnabler = new ScanDependentEnabler(this);
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			VelmeTro.Collections.GLColumn glColumn1 = new VelmeTro.Collections.GLColumn();
			VelmeTro.Collections.GLColumn glColumn2 = new VelmeTro.Collections.GLColumn();
			this.lmsButtonAllChannelsDeleteReferences = new VelmeTro.GUI.LMSButton();
			this.lmsButtonAllChannelsStartAcquisition = new VelmeTro.GUI.LMSButton();
			this.lmsListView1 = new VelmeTro.GUI.LMSListView();
			this.lmsLabel1 = new VelmeTro.GUI.LMSLabel();
			this.lmsCheckBoxChannelExcludeFromProcessing = new VelmeTro.GUI.LMSCheckBox();
			this.lmsFrameLabel1 = new VelmeTro.GUI.RALVONOFrameLabel();
			this.lmsFrameLabel2 = new VelmeTro.GUI.RALVONOFrameLabel();
			this.lmsButtonSelectedChannelStartAcquisition = new VelmeTro.GUI.LMSButton();
			this.lmsButtonSelectedChannelDeleteReference = new VelmeTro.GUI.LMSButton();
			this.lmsCheckBox3 = new VelmeTro.GUI.LMSCheckBox();
			this.lmsFrameLabel1.SuspendLayout();
			this.lmsFrameLabel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// lmsButtonAllChannelsDeleteReferences
			// 
			this.lmsButtonAllChannelsDeleteReferences.BackColor = System.Drawing.Color.Transparent;
			this.lmsButtonAllChannelsDeleteReferences.CornerType = VelmeTro.GUI.RoundedCorner.BottomRight;
			this.lmsButtonAllChannelsDeleteReferences.FixAlignment = true;
			this.lmsButtonAllChannelsDeleteReferences.FixButtonSize = VelmeTro.GUI.ButtonSize.Small;
			this.lmsButtonAllChannelsDeleteReferences.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsButtonAllChannelsDeleteReferences.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.lmsButtonAllChannelsDeleteReferences.LMSContextMenu = null;
			this.lmsButtonAllChannelsDeleteReferences.Location = new System.Drawing.Point(6, 53);
			this.lmsButtonAllChannelsDeleteReferences.Name = "lmsButtonAllChannelsDeleteReferences";
			this.lmsButtonAllChannelsDeleteReferences.SecondTextLine = "";
			this.lmsButtonAllChannelsDeleteReferences.Size = new System.Drawing.Size(135, 25);
			this.lmsButtonAllChannelsDeleteReferences.TabIndex = 4;
			this.lmsButtonAllChannelsDeleteReferences.Text = "Delete references";
			this.lmsButtonAllChannelsDeleteReferences.UseVisualStyleBackColor = true;
			this.lmsButtonAllChannelsDeleteReferences.Valid = false;
			this.lmsButtonAllChannelsDeleteReferences.Click += new System.EventHandler(this.lmsButtonAllChannelsDeleteReferences_Click);
			// 
			// lmsButtonAllChannelsStartAcquisition
			// 
			this.lmsButtonAllChannelsStartAcquisition.BackColor = System.Drawing.Color.Transparent;
			this.lmsButtonAllChannelsStartAcquisition.CornerType = VelmeTro.GUI.RoundedCorner.BottomRight;
			this.lmsButtonAllChannelsStartAcquisition.FixAlignment = true;
			this.lmsButtonAllChannelsStartAcquisition.FixButtonSize = VelmeTro.GUI.ButtonSize.Small;
			this.lmsButtonAllChannelsStartAcquisition.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsButtonAllChannelsStartAcquisition.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.lmsButtonAllChannelsStartAcquisition.LMSContextMenu = null;
			this.lmsButtonAllChannelsStartAcquisition.Location = new System.Drawing.Point(6, 22);
			this.lmsButtonAllChannelsStartAcquisition.Name = "lmsButtonAllChannelsStartAcquisition";
			this.lmsButtonAllChannelsStartAcquisition.SecondTextLine = "";
			this.lmsButtonAllChannelsStartAcquisition.Size = new System.Drawing.Size(135, 25);
			this.lmsButtonAllChannelsStartAcquisition.TabIndex = 3;
			this.lmsButtonAllChannelsStartAcquisition.Text = "Start acquisition";
			this.lmsButtonAllChannelsStartAcquisition.UseVisualStyleBackColor = true;
			this.lmsButtonAllChannelsStartAcquisition.Valid = false;
			this.lmsButtonAllChannelsStartAcquisition.Click += new System.EventHandler(this.lmsButtonAllChannelsStartAcquisition_Click);
			// 
			// lmsListView1
			// 
			this.lmsListView1.AllowColumnResize = true;
			this.lmsListView1.AllowMultiselect = false;
			this.lmsListView1.AlternateBackground = System.Drawing.Color.DarkGreen;
			this.lmsListView1.AlternatingColors = false;
			this.lmsListView1.AutoHeight = true;
			this.lmsListView1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(13)), ((System.Byte)(13)), ((System.Byte)(11)));
			this.lmsListView1.BackgroundStretchToFit = true;
			glColumn1.ActivatedEmbeddedType = VelmeTro.GUI.GLActivatedEmbeddedTypes.None;
			glColumn1.CheckBoxes = false;
			glColumn1.ImageIndex = -1;
			glColumn1.Name = "Column1";
			glColumn1.NumericSort = false;
			glColumn1.Text = "   Channel";
			glColumn1.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			glColumn1.Width = 250;
			glColumn2.ActivatedEmbeddedType = VelmeTro.GUI.GLActivatedEmbeddedTypes.None;
			glColumn2.CheckBoxes = false;
			glColumn2.ImageIndex = -1;
			glColumn2.Name = "Column2";
			glColumn2.NumericSort = false;
			glColumn2.Text = "Reference image";
			glColumn2.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
			glColumn2.Width = 150;
			this.lmsListView1.Columns.AddRange(new VelmeTro.Collections.GLColumn[] {
																								glColumn1,
																								glColumn2});
			this.lmsListView1.Font = new System.Drawing.Font("UniversCond", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lmsListView1.FullRowSelect = true;
			this.lmsListView1.GridColor = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.lmsListView1.GridLines = VelmeTro.GUI.GLGridLines.None;
			this.lmsListView1.GridLineStyle = VelmeTro.GUI.GLGridLineStyles.DashedWide;
			this.lmsListView1.GridTypes = VelmeTro.GUI.GLGridTypes.None;
			this.lmsListView1.HeaderHeight = 22;
			this.lmsListView1.HeaderVisible = true;
			this.lmsListView1.HeaderWordWrap = false;
			this.lmsListView1.HotColumnTracking = false;
			this.lmsListView1.HotItemTracking = false;
			this.lmsListView1.HotTrackingColor = System.Drawing.Color.LightGray;
			this.lmsListView1.HoverEvents = false;
			this.lmsListView1.HoverTime = 1;
			this.lmsListView1.ImageList = null;
			this.lmsListView1.ItemHeight = 18;
			this.lmsListView1.ItemWordWrap = false;
			this.lmsListView1.LMSContextMenu = null;
			this.lmsListView1.Location = new System.Drawing.Point(53, 50);
			this.lmsListView1.Name = "lmsListView1";
			this.lmsListView1.Selectable = true;
			this.lmsListView1.SelectedTextColor = System.Drawing.Color.White;
			this.lmsListView1.SelectionColor = System.Drawing.Color.DarkBlue;
			this.lmsListView1.ShowBorder = true;
			this.lmsListView1.ShowFocusRect = false;
			this.lmsListView1.Size = new System.Drawing.Size(400, 168);
			this.lmsListView1.SortType = VelmeTro.GUI.SortTypes.Manual;
			this.lmsListView1.SuperFlatHeaderColor = System.Drawing.Color.White;
			this.lmsListView1.TabIndex = 2;
			this.lmsListView1.Text = "lmsListView1";
			this.lmsListView1.ToolTipsEnabled = false;
			this.lmsListView1.ItemChangedEvent += new ChangedEventHandler(this.lmsListView1_ItemChangedEvent);
			// 
			// lmsLabel1
			// 
			this.lmsLabel1.AutoSize = true;
			this.lmsLabel1.BackColor = System.Drawing.Color.Transparent;
			this.lmsLabel1.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.lmsLabel1.BorderVisible = false;
			this.lmsLabel1.Font = new System.Drawing.Font("UniversCond", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lmsLabel1.LMSContextMenu = null;
			this.lmsLabel1.Location = new System.Drawing.Point(30, 20);
			this.lmsLabel1.Name = "lmsLabel1";
			this.lmsLabel1.Size = new System.Drawing.Size(348, 16);
			this.lmsLabel1.TabIndex = 1;
			this.lmsLabel1.Text = "Acquire a shading reference image for each channel";
			// 
			// lmsCheckBoxChannelExcludeFromProcessing
			// 
			this.lmsCheckBoxChannelExcludeFromProcessing.BackColor = System.Drawing.Color.Transparent;
			this.lmsCheckBoxChannelExcludeFromProcessing.Enabled = false;
			this.lmsCheckBoxChannelExcludeFromProcessing.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsCheckBoxChannelExcludeFromProcessing.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.lmsCheckBoxChannelExcludeFromProcessing.LMSContextMenu = null;
			this.lmsCheckBoxChannelExcludeFromProcessing.Location = new System.Drawing.Point(53, 220);
			this.lmsCheckBoxChannelExcludeFromProcessing.Name = "lmsCheckBoxChannelExcludeFromProcessing";
			this.lmsCheckBoxChannelExcludeFromProcessing.Size = new System.Drawing.Size(278, 21);
			this.lmsCheckBoxChannelExcludeFromProcessing.TabIndex = 5;
			this.lmsCheckBoxChannelExcludeFromProcessing.Text = "Exclude selected channel from processing";
			this.lmsCheckBoxChannelExcludeFromProcessing.UseVisualStyleBackColor = true;
			this.lmsCheckBoxChannelExcludeFromProcessing.Click += new System.EventHandler(this.lmsCheckBoxChannelExcludeFromProcessing_Click);
			// 
			// lmsFrameLabel1
			// 
			this.lmsFrameLabel1.ControlAlignment = VelmeTro.Drawing.EnumControlAlignment.TOP_RIGHT;
			this.lmsFrameLabel1.Controls.Add(this.lmsButtonAllChannelsStartAcquisition);
			this.lmsFrameLabel1.Controls.Add(this.lmsButtonAllChannelsDeleteReferences);
			this.lmsFrameLabel1.CornerStyle = VelmeTro.GUI.RALVONOPanel.CornerStyles.All;
			this.lmsFrameLabel1.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsFrameLabel1.LMSContextMenu = null;
			this.lmsFrameLabel1.Location = new System.Drawing.Point(475, 44);
			this.lmsFrameLabel1.Name = "lmsFrameLabel1";
			this.lmsFrameLabel1.Size = new System.Drawing.Size(147, 85);
			this.lmsFrameLabel1.TabIndex = 6;
			this.lmsFrameLabel1.Text = "All channels";
			this.lmsFrameLabel1.XYOffset = new System.Drawing.Point(0, 0);
			// 
			// lmsFrameLabel2
			// 
			this.lmsFrameLabel2.ControlAlignment = VelmeTro.Drawing.EnumControlAlignment.TOP_RIGHT;
			this.lmsFrameLabel2.Controls.Add(this.lmsButtonSelectedChannelStartAcquisition);
			this.lmsFrameLabel2.Controls.Add(this.lmsButtonSelectedChannelDeleteReference);
			this.lmsFrameLabel2.CornerStyle = VelmeTro.GUI.RALVONOPanel.CornerStyles.All;
			this.lmsFrameLabel2.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsFrameLabel2.LMSContextMenu = null;
			this.lmsFrameLabel2.Location = new System.Drawing.Point(475, 134);
			this.lmsFrameLabel2.Name = "lmsFrameLabel2";
			this.lmsFrameLabel2.Size = new System.Drawing.Size(147, 85);
			this.lmsFrameLabel2.TabIndex = 7;
			this.lmsFrameLabel2.Text = "Selected channel";
			this.lmsFrameLabel2.XYOffset = new System.Drawing.Point(0, 0);
			// 
			// lmsButtonSelectedChannelStartAcquisition
			// 
			this.lmsButtonSelectedChannelStartAcquisition.BackColor = System.Drawing.Color.Transparent;
			this.lmsButtonSelectedChannelStartAcquisition.CornerType = VelmeTro.GUI.RoundedCorner.BottomRight;
			this.lmsButtonSelectedChannelStartAcquisition.Enabled = false;
			this.lmsButtonSelectedChannelStartAcquisition.FixAlignment = true;
			this.lmsButtonSelectedChannelStartAcquisition.FixButtonSize = VelmeTro.GUI.ButtonSize.Small;
			this.lmsButtonSelectedChannelStartAcquisition.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsButtonSelectedChannelStartAcquisition.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.lmsButtonSelectedChannelStartAcquisition.LMSContextMenu = null;
			this.lmsButtonSelectedChannelStartAcquisition.Location = new System.Drawing.Point(6, 22);
			this.lmsButtonSelectedChannelStartAcquisition.Name = "lmsButtonSelectedChannelStartAcquisition";
			this.lmsButtonSelectedChannelStartAcquisition.SecondTextLine = "";
			this.lmsButtonSelectedChannelStartAcquisition.Size = new System.Drawing.Size(135, 25);
			this.lmsButtonSelectedChannelStartAcquisition.TabIndex = 3;
			this.lmsButtonSelectedChannelStartAcquisition.Text = "Start acquisition";
			this.lmsButtonSelectedChannelStartAcquisition.UseVisualStyleBackColor = true;
			this.lmsButtonSelectedChannelStartAcquisition.Valid = false;
			this.lmsButtonSelectedChannelStartAcquisition.Click += new System.EventHandler(this.lmsButtonSelectedChannelStartAcquisition_Click);
			// 
			// lmsButtonSelectedChannelDeleteReference
			// 
			this.lmsButtonSelectedChannelDeleteReference.BackColor = System.Drawing.Color.Transparent;
			this.lmsButtonSelectedChannelDeleteReference.CornerType = VelmeTro.GUI.RoundedCorner.BottomRight;
			this.lmsButtonSelectedChannelDeleteReference.Enabled = false;
			this.lmsButtonSelectedChannelDeleteReference.FixAlignment = true;
			this.lmsButtonSelectedChannelDeleteReference.FixButtonSize = VelmeTro.GUI.ButtonSize.Small;
			this.lmsButtonSelectedChannelDeleteReference.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsButtonSelectedChannelDeleteReference.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.lmsButtonSelectedChannelDeleteReference.LMSContextMenu = null;
			this.lmsButtonSelectedChannelDeleteReference.Location = new System.Drawing.Point(6, 53);
			this.lmsButtonSelectedChannelDeleteReference.Name = "lmsButtonSelectedChannelDeleteReference";
			this.lmsButtonSelectedChannelDeleteReference.SecondTextLine = "";
			this.lmsButtonSelectedChannelDeleteReference.Size = new System.Drawing.Size(135, 25);
			this.lmsButtonSelectedChannelDeleteReference.TabIndex = 4;
			this.lmsButtonSelectedChannelDeleteReference.Text = "Delete reference";
			this.lmsButtonSelectedChannelDeleteReference.UseVisualStyleBackColor = true;
			this.lmsButtonSelectedChannelDeleteReference.Valid = false;
			this.lmsButtonSelectedChannelDeleteReference.Click += new System.EventHandler(this.lmsButtonSelectedChannelDeleteReference_Click);
			// 
			// lmsCheckBox3
			// 
			this.lmsCheckBox3.BackColor = System.Drawing.Color.Transparent;
			this.lmsCheckBox3.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsCheckBox3.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.lmsCheckBox3.LMSContextMenu = null;
			this.lmsCheckBox3.Location = new System.Drawing.Point(53, 248);
			this.lmsCheckBox3.Name = "lmsCheckBox3";
			this.lmsCheckBox3.Size = new System.Drawing.Size(569, 21);
			this.lmsCheckBox3.TabIndex = 8;
			this.lmsCheckBox3.Text = "Notify if shading reference becomes invalid because of changes in lightpath  (unc" +
				"heck option to reset notification state)";
			this.lmsCheckBox3.UseVisualStyleBackColor = true;
			this.lmsCheckBox3.CheckedChanged += new System.EventHandler(this.lmsCheckBox3_CheckedChanged);
			// 
			// ShadingCorrectionSetupPage3
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.lmsCheckBox3);
			this.Controls.Add(this.lmsFrameLabel2);
			this.Controls.Add(this.lmsFrameLabel1);
			this.Controls.Add(this.lmsCheckBoxChannelExcludeFromProcessing);
			this.Controls.Add(this.lmsListView1);
			this.Controls.Add(this.lmsLabel1);
			this.Name = "ShadingCorrectionSetupPage3";
			this.Size = new System.Drawing.Size(640, 280);
			this.lmsFrameLabel1.ResumeLayout(false);
			this.lmsFrameLabel2.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

        #region private Members

        /// <summary>
        /// Runs on every observer notification and does nothing while the page is hidden or being
        /// disposed. UpdateSettings may run several times in one notification, once for the
        /// active-index change and once for each changed channel; each run rebuilds the whole list
        /// and clears the selection.
        /// </summary>
        private void OnUpdateObserver(object sender, EventArgs e)
        {
            
            if (!this.Visible)
            {
                return;
            }
            else
            {
                if (this.Disposing)
                {
                    return;
                }
                else
                {
                    if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex))
                    {
                        UpdateSettings();
                    }

                    foreach(ServerStateNode_CameraChannel channel in ServerStateNode_Root.Instance.Camera.ChannelList)
                    {
                        
                        if (m_Observer.HasEntryChanged(channel.IsActive) ||
                            m_Observer.HasEntryChanged(channel.UserDefName) ||
                            m_Observer.HasEntryChanged(channel.OnlineShadingCorrectionReferenceID) ||
                            m_Observer.HasEntryChanged(channel.FilteredOnlineShadingCorrectionReferenceID) ||
                            m_Observer.HasEntryChanged(channel.OnlineShadingCorrectionDefinitionState))
                        {
                            UpdateSettings();
                        }
                    }
                    
                    
                    // A finished recording makes the page filter each channel's reference image
                    // and puts back the default cursor that RecordShadingReferences replaced with
                    // the wait cursor.
                    if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Camera.OnlineShadingReferenceRecordingFinished))
                    {
                        foreach(ServerStateNode_CameraChannel channel in ServerStateNode_Root.Instance.Camera.ChannelList)
                        {
                            FilterShadingCorrectionReference(channel);
                        }
                        this.Cursor= Cursors.Default;
                    }


                    // The notification checkbox depends on both the enabled flag and the
                    // experiment definition state, so a change to either refreshes it.
                    if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Camera.IsOnlineShadingCorrectionNotificationsEnabled) ||
                        m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Camera.OnlineShadingCorrectionExperimentDefinitionState))
                    {
                        UpdateNotificationState();
                    }
                }
            }
            
                
        }

        /// <summary>
        /// Enables or disables the controls that act on a single selected row. They stay disabled
        /// while m_nSelectedChannel is -1.
        /// </summary>
        private void EnableSingleChannelRelatedControls(bool bEnable)
        {
            lmsCheckBoxChannelExcludeFromProcessing.Enabled = bEnable;
            lmsFrameLabel2.Enabled = bEnable;
            lmsButtonSelectedChannelStartAcquisition.Enabled = bEnable;
            lmsButtonSelectedChannelDeleteReference.Enabled = bEnable;
        }

        /// <summary>
        /// Builds a filtered copy of the channel's shading reference image with
        /// ShadingMatrixGenerator, names it after the input with "_Filtered" appended, moves it
        /// into the parent folder of the element selected in the experiment tree, and stores its ID
        /// in FilteredOnlineShadingCorrectionReferenceID. Any exception is traced and swallowed.
        /// </summary>
        private void FilterShadingCorrectionReference(ServerStateNode_CameraChannel channel)
        {
            try
            {
                ShadingMatrixGenerator filter = new ShadingMatrixGenerator();

                int nOriginalRefImgID = channel.OnlineShadingCorrectionReferenceID.Value;
                int nPreFilteredRefImgID = channel.FilteredOnlineShadingCorrectionReferenceID.Value;

                if (nOriginalRefImgID > 0)
                {

                    // Filtering runs only when no filtered image is recorded yet, or when the
                    // filtered ID still equals the original. For example, original 12 with
                    // filtered 0 or 12 is filtered, while original 12 with filtered 15 is left
                    // alone.
                    if ((nPreFilteredRefImgID <= 0) || (nOriginalRefImgID == nPreFilteredRefImgID))
                    {
						// GetElementWithoutException can give null for an unknown ID, and that
						// case skips filtering.
						DMImage imgOrig = (DMImage)DataManager.GetElementWithoutException(nOriginalRefImgID);
                        if (imgOrig != null)
                        {
                            filter.InputImage = imgOrig;
                            filter.GenerateOutputData();


                            // The target folder is the parent of the element currently selected in
                            // the experiment tree, not the folder that holds the original image.
                            DMObject current_child = DataManager.Instance.Factory.GetElement(ExpTreeSubjectNode.Instance.SelectedElementID.Get());
	                        DMObject current_parent = current_child.GetParentElement();
                            int nTargetFolderID = current_parent.GetElementID();

                            filter.OutputImage.Name = filter.InputImage.Name + "_Filtered";

                            DataManager.Instance.DataContainer.MoveElement(filter.OutputImage.ElementID, nTargetFolderID);

                            channel.FilteredOnlineShadingCorrectionReferenceID.Value = filter.OutputImage.ElementID;

                            // Pushes the new filtered ID to the observed nodes.
                            m_Observer.Update();
                        }
                    }
                }
                
            }
            catch (Exception ex)
            {
                DebugSystem.Trace(ex.ToString());
            }
        }

        /// <summary>
        /// Returns the active channel shown at the given list row, or null if there is none.
        /// </summary>
        private ServerStateNode_CameraChannel GetActiveChannelFromRow(int nRow)
        {
            // Counts only active channels, in the same order that UpdateSettings adds rows. For
            // example, with channels A (inactive), B (active) and C (active), row 0 gives B and
            // row 1 gives C.
            int nActiveRow = 0;
            foreach(ServerStateNode_CameraChannel candidate in ServerStateNode_Root.Instance.Camera.ChannelList)
            {
                if (candidate.IsActive.Value)
                {
                    if (nActiveRow == nRow)
                    {
                        return candidate;
                    }
                    nActiveRow++;
                }
            }
            return null;
        }

        /// <summary>
        /// Receives -1 from the all-channels button and the selected list row from the
        /// selected-channel button, and passes it unchanged as nChannelID. Any exception is traced
        /// and swallowed.
        /// </summary>
        private void RecordShadingReferences(int nChannelIndex)
        {
            try
            {
                // The wait cursor is reset in OnUpdateObserver once
                // OnlineShadingReferenceRecordingFinished changes.
                this.Cursor= Cursors.WaitCursor;
                // stop acquisition to release devices
                EScanState scanState = (EScanState)(ServerStateNode_Root.Instance.Acquire.ScanState.Get());
                // Any running scan is stopped first so that DoIfScanIdle below can start the
                // recording.
                if (scanState != EScanState.eScanIdle)
                {
                    Command_StopAcquiring csa = new Command_StopAcquiring();
                    csa.Do();
                }

                Command_StartShadingReferenceRecording commandStartFlatFieldRecording = new Command_StartShadingReferenceRecording();
                commandStartFlatFieldRecording.bRecord = true;
                commandStartFlatFieldRecording.nChannelID = nChannelIndex;
                commandStartFlatFieldRecording.CurrentDCObjectID = ExpTreeSubjectNode.Instance.SelectedElementID.Get();
                commandStartFlatFieldRecording.DoIfScanIdle();

            }
            catch (Exception ex)
            {
                DebugSystem.Trace(ex.ToString());
            }
        }
        
        
        /// <summary>
        /// Sends the same command as recording, with bRecord false, so the references for the given
        /// channel (-1 for all) are removed. Unlike recording, it calls Do directly and does not
        /// stop a running scan.
        /// </summary>
        private void DeleteShadingReferences(int nChannelIndex)
        {
            try
            {
                
                Command_StartShadingReferenceRecording commandDeleteShadingRef = new Command_StartShadingReferenceRecording();
                commandDeleteShadingRef.bRecord = false;
                commandDeleteShadingRef.nChannelID = nChannelIndex;
                commandDeleteShadingRef.CurrentDCObjectID = ExpTreeSubjectNode.Instance.SelectedElementID.Get();
                commandDeleteShadingRef.Do();

            }
            catch (Exception ex)
            {
                DebugSystem.Trace(ex.ToString());
            }
        }

        /// <summary>
        /// Mirrors the server's notification flag in lmsCheckBox3 and lets the user change it only
        /// while the experiment-wide definition state is SODS_Valid.
        /// </summary>
        private void UpdateNotificationState()
        {
            EOnlineShadingCorrectionDefinitionState state = ((EOnlineShadingCorrectionDefinitionState)ServerStateNode_Root.Instance.Camera.OnlineShadingCorrectionExperimentDefinitionState.Value);
            
            bool bNotificationEnabled = ServerStateNode_Root.Instance.Camera.IsOnlineShadingCorrectionNotificationsEnabled.Value;
            // Assigning Checked can raise lmsCheckBox3_CheckedChanged, which writes the value back
            // to the same server node.
            lmsCheckBox3.Checked = bNotificationEnabled;

            if (state == EOnlineShadingCorrectionDefinitionState.SODS_Valid)
            {
                
                lmsCheckBox3.Enabled = true;
            }
            else
            {
                lmsCheckBox3.Enabled = false;                
            }
        }

        #endregion
        
        #region IShadingCorrectionSetupPageMethods Members

        /// <summary>
        /// Rebuilds the list from scratch with one row per active channel. It clears the selection
        /// and disables the single-row controls, because any earlier row index may now point at a
        /// different channel.
        /// </summary>
        public void UpdateSettings()
        {
            int nChannelModuleToStartNumbering = 2000;

            lmsListView1.Items.Clear();
            EnableSingleChannelRelatedControls(false);
            lmsCheckBoxChannelExcludeFromProcessing.Checked = false;
            
            m_nSelectedChannel = -1;

            foreach(ServerStateNode_CameraChannel channel in ServerStateNode_Root.Instance.Camera.ChannelList)
            {
                if (channel.IsActive.Value)
                {
                    EChannel ch = (EChannel)channel.Channel.Value;
                    // Channel enum values are numbered from 2000, so a value of 2000 is shown as
                    // "FCr 1" and 2002 as "FCr 3".
                    int nFCrIndex = (int)ch - nChannelModuleToStartNumbering + 1;
                    int nShadingReferenceID = channel.OnlineShadingCorrectionReferenceID.Value;
                    EOnlineShadingCorrectionDefinitionState definitionState = ((EOnlineShadingCorrectionDefinitionState)channel.OnlineShadingCorrectionDefinitionState.Value);


                    // create item for listview and add text for channel
                    VelmeTro.Collections.GLItem channelItem = new VelmeTro.Collections.GLItem(lmsListView1);
                    VelmeTro.Collections.GLSubItem channelNameSubItem = new VelmeTro.Collections.GLSubItem();
                    channelNameSubItem.Text = "   FCr " + nFCrIndex.ToString() + "  -  " + channel.UserDefName.Value;
                    channelItem.SubItems.Add(channelNameSubItem);


                    // add text for reference image identifier
                    VelmeTro.Collections.GLSubItem referenceStateSubItem = new VelmeTro.Collections.GLSubItem();
                    // The reference column reads "valid" for SODS_Valid with an ID above 0, "???"
                    // for SODS_Valid without one, "excluded" for SODS_Excluded, and "-" for any
                    // other state.
                    if (definitionState == EOnlineShadingCorrectionDefinitionState.SODS_Valid)
                    {
                        if (nShadingReferenceID > 0)
                        {
                            referenceStateSubItem.Text = "valid";
                        }
                        else
                        {
                            referenceStateSubItem.Text = "???";
                        }
                    }
                    else if (definitionState == EOnlineShadingCorrectionDefinitionState.SODS_Excluded)
                    {
                        referenceStateSubItem.Text = "excluded";
                    }
                    else
                    {
                        referenceStateSubItem.Text = "-";
                    }
                    channelItem.SubItems.Add(referenceStateSubItem);

                    lmsListView1.Items.Add(channelItem);
                }

                // Repaints inside the loop, so the list is redrawn once for each channel, inactive
                // ones included.
                lmsListView1.Invalidate();
                lmsListView1.Refresh();
            }

            // The notification checkbox is refreshed together with the list.
            UpdateNotificationState();
        }

        #endregion

        #region event handlers

        private void lmsButtonAllChannelsStartAcquisition_Click(object sender, System.EventArgs e)
        {
            RecordShadingReferences(-1);
        }

        private void lmsButtonAllChannelsDeleteReferences_Click(object sender, System.EventArgs e)
        {
            DeleteShadingReferences(-1);
        }

        /// <summary>
        /// Only selection of an item is handled; a deselection event leaves m_nSelectedChannel and
        /// the enabled controls unchanged.
        /// </summary>
        private void lmsListView1_ItemChangedEvent(object source, VelmeTro.SubControls.ChangedEventArgs e)
        {
            
            if (e.ChangedType == ChangedTypes.SelectionChanged)
            {
                if (e.Item.Selected)
                {
                    // FindItemIndex gives a row position among the active channels, which is why
                    // GetActiveChannelFromRow is used below to find the channel.
                    m_nSelectedChannel = lmsListView1.Items.FindItemIndex( e.Item);
                    if (m_nSelectedChannel > -1)
                    {
                        EnableSingleChannelRelatedControls(true);

                        // The exclude checkbox is set from the channel's stored definition state
                        // so that it shows that channel's current setting.
                        ServerStateNode_CameraChannel channel = GetActiveChannelFromRow(m_nSelectedChannel);
                        if (channel != null)
                        {
                            EOnlineShadingCorrectionDefinitionState definitionState =  ((EOnlineShadingCorrectionDefinitionState)channel.OnlineShadingCorrectionDefinitionState.Value);
                            if (definitionState == EOnlineShadingCorrectionDefinitionState.SODS_Excluded)
                            {
                                lmsCheckBoxChannelExcludeFromProcessing.Checked = true;
                            }
                            else
                            {
                                lmsCheckBoxChannelExcludeFromProcessing.Checked = false;
                            }
                        }
                    }
                    else
                    {
                        EnableSingleChannelRelatedControls(false);
                    }
                }            
            }

        }

        /// <summary>
        /// Writes the channel's new definition state straight to the server node and updates only
        /// the affected list cell instead of rebuilding the list.
        /// </summary>
        private void lmsCheckBoxChannelExcludeFromProcessing_Click(object sender, System.EventArgs e)
        {
            int nShadingReferenceID = -1;
            string displayState = "???";

            if (m_nSelectedChannel > -1)
            {
                ServerStateNode_CameraChannel channel = GetActiveChannelFromRow(m_nSelectedChannel);
                if (channel != null)
                {
                    nShadingReferenceID = channel.OnlineShadingCorrectionReferenceID.Value;

                    // Checked is read as the state the user has just chosen. Checked gives
                    // SODS_Excluded; unchecked gives SODS_Valid when a reference ID above 0 exists
                    // and SODS_Invalid otherwise, so a channel with ID 0 goes to "-".
                    if (lmsCheckBoxChannelExcludeFromProcessing.Checked)
                    {
                        channel.OnlineShadingCorrectionDefinitionState.Value = (int)EOnlineShadingCorrectionDefinitionState.SODS_Excluded;
                        displayState = "excluded";
                    }
                    else
                    {
                        if (nShadingReferenceID > 0)
                        {
                            channel.OnlineShadingCorrectionDefinitionState.Value = (int)EOnlineShadingCorrectionDefinitionState.SODS_Valid;
                            displayState = "valid";
                        }
                        else
                        {
                            channel.OnlineShadingCorrectionDefinitionState.Value = (int)EOnlineShadingCorrectionDefinitionState.SODS_Invalid;
                            displayState = "-";
                        }
                    }

                    // Column 1 of the row holds the reference state text written by
                    // UpdateSettings.
                    lmsListView1.Items[m_nSelectedChannel].SubItems[1].Text=displayState;

                    // Pushes the state change so other observers see it.
                    m_Observer.Update();
                }
                
            }

            
        }

        private void lmsButtonSelectedChannelStartAcquisition_Click(object sender, System.EventArgs e)
        {
            // An unselected page passes -1 here only if the button is enabled, and
            // EnableSingleChannelRelatedControls keeps it disabled while no row is selected.
            RecordShadingReferences(this.m_nSelectedChannel);
        }

        private void lmsButtonSelectedChannelDeleteReference_Click(object sender, System.EventArgs e)
        {
            DeleteShadingReferences(this.m_nSelectedChannel);
        }

        /// <summary>
        /// Runs for user clicks and also when UpdateNotificationState assigns Checked, and in both
        /// cases writes the checkbox state to the server's notification flag.
        /// </summary>
        private void lmsCheckBox3_CheckedChanged(object sender, System.EventArgs e)
        {
            bool bNotificationEnabled = lmsCheckBox3.Checked;
            ServerStateNode_Root.Instance.Camera.IsOnlineShadingCorrectionNotificationsEnabled.Value = bNotificationEnabled;
            m_Observer.Update();
        }

        #endregion

        
    }
}
