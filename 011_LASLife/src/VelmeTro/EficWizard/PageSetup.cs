/*
 * A wizard step page that shows microscope settings (a zoom text box and an objective list) next
 * to live microtome figures, and derives the total feed, estimated duration and image stack size
 * from them. OnShowStep registers an observer on the microtome state nodes and asks the server to
 * poll the cutting machine. Each observer update copies node values into fields, and
 * UpdateControlData then refreshes the labels. ConfirmStepChange holds the page while the
 * objective, zoom, cut counts or connection are not acceptable. OnExitStep stops the machine,
 * unregisters, and hands duration, experiment id, zoom and objective to the page named "Cutting".
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using VelmeTro.GUI;
using VelmeTro.ApplicationWizard;
using VelmeTro.Drawing;
using HWServerConnection;
using SoftwarePatterns;
using System.Drawing;
using TaldeVel;
using System.Xml.Serialization;


namespace VelmeTro.EficWizard
{
	public class PageSetup : StepPage
	{
		/// <summary>
		/// Fixed en-US culture so the zoom and objective text parse with '.' as the decimal
		/// separator, whatever the system locale.
		/// </summary>
		public static readonly System.Globalization.CultureInfo Culture = new System.Globalization.CultureInfo("en-US", false);


		private const float m_saveTime = 0.0f;
		private const float m_acquisitionTime = 0.1f;
		private const float m_maxStroke = 275;
		private const float m_delayTime = 0;


		private LMSControlPanel MicroscopePanel;
		private RALVONOPanel SetupPanel;
		private RALVONOPanel SlicingPanel;
		private LMSControlPanel CuttingPanel;
		private LMSControlPanel KnifePanel;
		private LMSControlPanel ConditionsPanel;
		private LMSLabel TotalFeedLabel;
		private LMSLabel TotalFeed;
		private LMSLabel TotalCuts;
		private LMSLabel TotalCutsLabel;
		private LMSLabel FeedIncrementLabel;
		private LMSLabel FeedIncrement;
		private LMSLabel CuttingSpeedLabel;
		private LMSLabel CuttingSpeed;
		private LMSLabel lmsLabel1;
		private LMSLabel lmsLabel2;
		private LMSLabel lmsLabel3;
		private LMSLabel lmsLabel4;
		private LMSLabel DurationHours;
		private LMSLabel DurationMinutes;
		private LMSLabel DurationSeconds;
		private LMSLabel lmsLabel5;
		private LMSLabel lmsLabel6;
		private LMSLabel lmsLabel7;
		private LMSLabel lmsLabel8;
		private LMSLabel lmsLabel9;
		private LMSLabel StackDataSize;
		private LMSLabel lmsLabel10;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// The server's recommended increment divided by total magnification, rounded up; it stays
		/// 1 until the first connected update.
		/// </summary>
		private int m_recommendedFeedIncrement = 1;
		/// <summary>
		/// Created anew by RegisterForMicrotomeData each time the page is shown; disposed in
		/// Dispose when not null.
		/// </summary>
		private IObserver m_Observer;
		/// <summary>
		/// Zero means no experiment yet; CurrentExperimentID creates one on first read.
		/// </summary>
		private int m_experimentId;

		/// <summary>
		/// Copies of microtome state nodes, refreshed only in OnUpdateObserver while connected; all
		/// stay zero until the first such update.
		/// </summary>
		int m_totalCuts;
		int m_actualCuts;
		int m_feedIncrement;
		int m_actualFeed;
		double m_cuttingSpeed;
		bool m_isRegistered;
		bool m_isConnected;
		private LMSLabel lmsLabel11;
		private RALVONOTextBox m_ZoomMagnification;
		private LMSLabel lmsLabel12;
		private LMSListBox m_ObjectivesList;
		private LMSLabel lmsLabel13;
		private LMSLabel lmsLabel14;
		private LMSLabel RecommendedFeed;

		/// <summary>
		/// Last validated magnifications; both start at 1.0 and are replaced only when ZoomValueOk
		/// or MainObjectiveValueOk accepts a value.
		/// </summary>
		private double m_zoomValue = 1.0;
		private double m_objectiveValue = 1.0;


		#region Constructor
		public PageSetup()
		{
			InitializeComponent();

            m_ZoomMagnification.Text = m_zoomValue.ToString();

			SlicingPanel.CornerStyle = RALVONOPanel.CornerStyles.Rounded;
            SetupPanel.CornerStyle = RALVONOPanel.CornerStyles.Rounded;
			// Replaces the designer placeholder texts with values from the still-zero fields;
			// StackSize already reads the camera format through ServerStateNode_Root here.
			UpdateControlData();

		}
		#endregion

		protected override void Dispose(bool disposing)
		{
            if (m_Observer != null)
            {
                m_Observer.Dispose();
            }
            if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            this.SetupPanel = new VelmeTro.GUI.RALVONOPanel();
            this.MicroscopePanel = new VelmeTro.GUI.LMSControlPanel();
            this.m_ObjectivesList = new VelmeTro.GUI.LMSListBox();
            this.lmsLabel12 = new VelmeTro.GUI.LMSLabel();
            this.m_ZoomMagnification = new VelmeTro.GUI.RALVONOTextBox();
            this.lmsLabel11 = new VelmeTro.GUI.LMSLabel();
            this.SlicingPanel = new VelmeTro.GUI.RALVONOPanel();
            this.lmsLabel10 = new VelmeTro.GUI.LMSLabel();
            this.CuttingPanel = new VelmeTro.GUI.LMSControlPanel();
            this.lmsLabel8 = new VelmeTro.GUI.LMSLabel();
            this.CuttingSpeedLabel = new VelmeTro.GUI.LMSLabel();
            this.CuttingSpeed = new VelmeTro.GUI.LMSLabel();
            this.KnifePanel = new VelmeTro.GUI.LMSControlPanel();
            this.lmsLabel13 = new VelmeTro.GUI.LMSLabel();
            this.lmsLabel14 = new VelmeTro.GUI.LMSLabel();
            this.RecommendedFeed = new VelmeTro.GUI.LMSLabel();
            this.lmsLabel7 = new VelmeTro.GUI.LMSLabel();
            this.lmsLabel6 = new VelmeTro.GUI.LMSLabel();
            this.TotalFeedLabel = new VelmeTro.GUI.LMSLabel();
            this.TotalFeed = new VelmeTro.GUI.LMSLabel();
            this.FeedIncrementLabel = new VelmeTro.GUI.LMSLabel();
            this.FeedIncrement = new VelmeTro.GUI.LMSLabel();
            this.TotalCutsLabel = new VelmeTro.GUI.LMSLabel();
            this.TotalCuts = new VelmeTro.GUI.LMSLabel();
            this.ConditionsPanel = new VelmeTro.GUI.LMSControlPanel();
            this.lmsLabel9 = new VelmeTro.GUI.LMSLabel();
            this.lmsLabel5 = new VelmeTro.GUI.LMSLabel();
            this.StackDataSize = new VelmeTro.GUI.LMSLabel();
            this.lmsLabel4 = new VelmeTro.GUI.LMSLabel();
            this.DurationSeconds = new VelmeTro.GUI.LMSLabel();
            this.lmsLabel3 = new VelmeTro.GUI.LMSLabel();
            this.DurationMinutes = new VelmeTro.GUI.LMSLabel();
            this.lmsLabel2 = new VelmeTro.GUI.LMSLabel();
            this.lmsLabel1 = new VelmeTro.GUI.LMSLabel();
            this.DurationHours = new VelmeTro.GUI.LMSLabel();
            this.SetupPanel.SuspendLayout();
            this.MicroscopePanel.SuspendLayout();
            this.SlicingPanel.SuspendLayout();
            this.CuttingPanel.SuspendLayout();
            this.KnifePanel.SuspendLayout();
            this.ConditionsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_Title
            // 
            this.m_Title.Name = "m_Title";
            // 
            // m_Description
            // 
            this.m_Description.Name = "m_Description";
            // 
            // m_overviewEntry
            // 
            this.m_overviewEntry.Name = "m_overviewEntry";
            // 
            // SetupPanel
            // 
            this.SetupPanel.BackColor = System.Drawing.SystemColors.ControlDark;
            this.SetupPanel.ControlAlignment = ((VelmeTro.Drawing.EnumControlAlignment)(5));
            this.SetupPanel.Controls.Add(this.MicroscopePanel);
            this.SetupPanel.CornerStyle = VelmeTro.GUI.RALVONOPanel.CornerStyles.Square;
            this.SetupPanel.LMSContextMenu = null;
            this.SetupPanel.Location = new System.Drawing.Point(8, 72);
            this.SetupPanel.Name = "SetupPanel";
            this.SetupPanel.Size = new System.Drawing.Size(272, 464);
            this.SetupPanel.TabIndex = 2;
            this.SetupPanel.XYOffset = new System.Drawing.Point(0, 0);
            // 
            // MicroscopePanel
            // 
            this.MicroscopePanel.Animation = true;
            this.MicroscopePanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.MicroscopePanel.CaptionLine = true;
            this.MicroscopePanel.Controls.Add(this.m_ObjectivesList);
            this.MicroscopePanel.Controls.Add(this.lmsLabel12);
            this.MicroscopePanel.Controls.Add(this.m_ZoomMagnification);
            this.MicroscopePanel.Controls.Add(this.lmsLabel11);
            this.MicroscopePanel.CornerType = VelmeTro.GUI.RoundedCorner.Bottom;
            this.MicroscopePanel.ExtendedHeight = 214;
            this.MicroscopePanel.Floating = false;
            this.MicroscopePanel.FloatingState = false;
            this.MicroscopePanel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.MicroscopePanel.HelpIcon = false;
            this.MicroscopePanel.LMSContextMenu = null;
            this.MicroscopePanel.Location = new System.Drawing.Point(8, 16);
            this.MicroscopePanel.MdiParent = null;
            this.MicroscopePanel.Name = "MicroscopePanel";
            this.MicroscopePanel.Owner = null;
            this.MicroscopePanel.PanelState = VelmeTro.GUI.ControlPanelState.Open;
            this.MicroscopePanel.PanelStyle = VelmeTro.GUI.ControlPanelStyle.RoundedCorner;
            this.MicroscopePanel.ShowInTaskbar = false;
            this.MicroscopePanel.Size = new System.Drawing.Size(256, 214);
            this.MicroscopePanel.Steps = 3;
            this.MicroscopePanel.TabIndex = 1;
            this.MicroscopePanel.Text = "Microscope";
            this.MicroscopePanel.TopMost = false;
            // 
            // m_ObjectivesList
            // 
            this.m_ObjectivesList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_ObjectivesList.ColumnWidth = 0;
            this.m_ObjectivesList.Font = new System.Drawing.Font("UniversCond", 8F);
            this.m_ObjectivesList.ImageIndex = -1;
            this.m_ObjectivesList.ImageList = null;
            this.m_ObjectivesList.ItemHeight = 18;
            this.m_ObjectivesList.Items.AddRange(new object[] {
            "0.63 x",
            "1.0 x",
            "1.6 x",
            "2.0 x"});
            this.m_ObjectivesList.LMSContextMenu = null;
            this.m_ObjectivesList.Location = new System.Drawing.Point(140, 88);
            this.m_ObjectivesList.MultiColumn = false;
            this.m_ObjectivesList.Name = "m_ObjectivesList";
            this.m_ObjectivesList.SelectedImageIndex = -1;
            this.m_ObjectivesList.SelectedIndex = 1;
            this.m_ObjectivesList.SelectionMode = System.Windows.Forms.SelectionMode.One;
            this.m_ObjectivesList.Size = new System.Drawing.Size(70, 74);
            this.m_ObjectivesList.Sorted = false;
            this.m_ObjectivesList.TabIndex = 2;
            this.m_ObjectivesList.TopIndex = 0;
            this.m_ObjectivesList.ValueMember = "";
            this.m_ObjectivesList.VisibleItems = 5;
            this.m_ObjectivesList.SelectedValueChanged += new System.EventHandler(this.m_ObjectivesList_SelectedValueChanged);
            // 
            // lmsLabel12
            // 
            this.lmsLabel12.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.lmsLabel12.LMSContextMenu = null;
            this.lmsLabel12.Location = new System.Drawing.Point(25, 88);
            this.lmsLabel12.Name = "lmsLabel12";
            this.lmsLabel12.Size = new System.Drawing.Size(90, 20);
            this.lmsLabel12.TabIndex = 5;
            this.lmsLabel12.Text = "Main objective:";
            this.lmsLabel12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_ZoomMagnification
            // 
            this.m_ZoomMagnification.AutoSubmit = false;
            this.m_ZoomMagnification.BackColor = System.Drawing.Color.White;
            this.m_ZoomMagnification.Border = true;
            this.m_ZoomMagnification.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.m_ZoomMagnification.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
            this.m_ZoomMagnification.Font = new System.Drawing.Font("Arial", 8F);
            this.m_ZoomMagnification.ForeColor = System.Drawing.Color.Black;
            this.m_ZoomMagnification.LMSContextMenu = null;
            this.m_ZoomMagnification.Location = new System.Drawing.Point(140, 50);
            this.m_ZoomMagnification.Name = "m_ZoomMagnification";
            this.m_ZoomMagnification.Size = new System.Drawing.Size(70, 20);
            this.m_ZoomMagnification.SubmitInterval = 2000;
            this.m_ZoomMagnification.TabIndex = 1;
            this.m_ZoomMagnification.Text = "1";
            this.m_ZoomMagnification.Leave += new System.EventHandler(this.m_ZoomMagnification_Leave);
            // 
            // lmsLabel11
            // 
            this.lmsLabel11.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.lmsLabel11.LMSContextMenu = null;
            this.lmsLabel11.Location = new System.Drawing.Point(25, 50);
            this.lmsLabel11.Name = "lmsLabel11";
            this.lmsLabel11.Size = new System.Drawing.Size(105, 20);
            this.lmsLabel11.TabIndex = 3;
            this.lmsLabel11.Text = "Zoom magnification:";
            this.lmsLabel11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // SlicingPanel
            // 
            this.SlicingPanel.BackColor = System.Drawing.SystemColors.ControlDark;
            this.SlicingPanel.ControlAlignment = ((VelmeTro.Drawing.EnumControlAlignment)(5));
            this.SlicingPanel.Controls.Add(this.lmsLabel10);
            this.SlicingPanel.Controls.Add(this.CuttingPanel);
            this.SlicingPanel.Controls.Add(this.KnifePanel);
            this.SlicingPanel.Controls.Add(this.ConditionsPanel);
            this.SlicingPanel.CornerStyle = VelmeTro.GUI.RALVONOPanel.CornerStyles.Square;
            this.SlicingPanel.LMSContextMenu = null;
            this.SlicingPanel.Location = new System.Drawing.Point(296, 72);
            this.SlicingPanel.Name = "SlicingPanel";
            this.SlicingPanel.Size = new System.Drawing.Size(496, 464);
            this.SlicingPanel.TabIndex = 3;
            this.SlicingPanel.XYOffset = new System.Drawing.Point(0, 0);
            // 
            // lmsLabel10
            // 
            this.lmsLabel10.BackColor = System.Drawing.SystemColors.ControlDark;
            this.lmsLabel10.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lmsLabel10.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lmsLabel10.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lmsLabel10.LMSContextMenu = null;
            this.lmsLabel10.Location = new System.Drawing.Point(10, 380);
            this.lmsLabel10.Name = "lmsLabel10";
            this.lmsLabel10.Size = new System.Drawing.Size(470, 40);
            this.lmsLabel10.TabIndex = 3;
            this.lmsLabel10.Text = "Move to the next step of the wizard to start the acquisition process.";
            this.lmsLabel10.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // CuttingPanel
            // 
            this.CuttingPanel.Animation = true;
            this.CuttingPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.CuttingPanel.CaptionLine = true;
            this.CuttingPanel.Controls.Add(this.lmsLabel8);
            this.CuttingPanel.Controls.Add(this.CuttingSpeedLabel);
            this.CuttingPanel.Controls.Add(this.CuttingSpeed);
            this.CuttingPanel.CornerType = VelmeTro.GUI.RoundedCorner.Bottom;
            this.CuttingPanel.ExtendedHeight = 88;
            this.CuttingPanel.Floating = false;
            this.CuttingPanel.FloatingState = false;
            this.CuttingPanel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.CuttingPanel.HelpIcon = false;
            this.CuttingPanel.LMSContextMenu = null;
            this.CuttingPanel.Location = new System.Drawing.Point(10, 250);
            this.CuttingPanel.MdiParent = null;
            this.CuttingPanel.Name = "CuttingPanel";
            this.CuttingPanel.Owner = null;
            this.CuttingPanel.PanelState = VelmeTro.GUI.ControlPanelState.Open;
            this.CuttingPanel.PanelStyle = VelmeTro.GUI.ControlPanelStyle.RoundedCorner;
            this.CuttingPanel.ShowInTaskbar = false;
            this.CuttingPanel.Size = new System.Drawing.Size(235, 88);
            this.CuttingPanel.Steps = 3;
            this.CuttingPanel.TabIndex = 1;
            this.CuttingPanel.Text = "Cutting feed";
            this.CuttingPanel.TopMost = false;
            // 
            // lmsLabel8
            // 
            this.lmsLabel8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.lmsLabel8.LMSContextMenu = null;
            this.lmsLabel8.Location = new System.Drawing.Point(155, 40);
            this.lmsLabel8.Name = "lmsLabel8";
            this.lmsLabel8.Size = new System.Drawing.Size(40, 20);
            this.lmsLabel8.TabIndex = 9;
            this.lmsLabel8.Text = "mm/s";
            this.lmsLabel8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // CuttingSpeedLabel
            // 
            this.CuttingSpeedLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.CuttingSpeedLabel.LMSContextMenu = null;
            this.CuttingSpeedLabel.Location = new System.Drawing.Point(20, 40);
            this.CuttingSpeedLabel.Name = "CuttingSpeedLabel";
            this.CuttingSpeedLabel.Size = new System.Drawing.Size(85, 20);
            this.CuttingSpeedLabel.TabIndex = 8;
            this.CuttingSpeedLabel.Text = "Cutting speed:";
            this.CuttingSpeedLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // CuttingSpeed
            // 
            this.CuttingSpeed.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.CuttingSpeed.Font = new System.Drawing.Font("Arial", 8F);
            this.CuttingSpeed.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.CuttingSpeed.LMSContextMenu = null;
            this.CuttingSpeed.Location = new System.Drawing.Point(115, 40);
            this.CuttingSpeed.Name = "CuttingSpeed";
            this.CuttingSpeed.Size = new System.Drawing.Size(35, 20);
            this.CuttingSpeed.TabIndex = 7;
            this.CuttingSpeed.Text = "8888";
            this.CuttingSpeed.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // KnifePanel
            // 
            this.KnifePanel.Animation = true;
            this.KnifePanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.KnifePanel.CaptionLine = true;
            this.KnifePanel.Controls.Add(this.lmsLabel13);
            this.KnifePanel.Controls.Add(this.lmsLabel14);
            this.KnifePanel.Controls.Add(this.RecommendedFeed);
            this.KnifePanel.Controls.Add(this.lmsLabel7);
            this.KnifePanel.Controls.Add(this.lmsLabel6);
            this.KnifePanel.Controls.Add(this.TotalFeedLabel);
            this.KnifePanel.Controls.Add(this.TotalFeed);
            this.KnifePanel.Controls.Add(this.FeedIncrementLabel);
            this.KnifePanel.Controls.Add(this.FeedIncrement);
            this.KnifePanel.Controls.Add(this.TotalCutsLabel);
            this.KnifePanel.Controls.Add(this.TotalCuts);
            this.KnifePanel.CornerType = VelmeTro.GUI.RoundedCorner.Bottom;
            this.KnifePanel.ExtendedHeight = 214;
            this.KnifePanel.Floating = false;
            this.KnifePanel.FloatingState = false;
            this.KnifePanel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.KnifePanel.HelpIcon = false;
            this.KnifePanel.LMSContextMenu = null;
            this.KnifePanel.Location = new System.Drawing.Point(10, 16);
            this.KnifePanel.MdiParent = null;
            this.KnifePanel.Name = "KnifePanel";
            this.KnifePanel.Owner = null;
            this.KnifePanel.PanelState = VelmeTro.GUI.ControlPanelState.Open;
            this.KnifePanel.PanelStyle = VelmeTro.GUI.ControlPanelStyle.RoundedCorner;
            this.KnifePanel.ShowInTaskbar = false;
            this.KnifePanel.Size = new System.Drawing.Size(235, 214);
            this.KnifePanel.Steps = 3;
            this.KnifePanel.TabIndex = 0;
            this.KnifePanel.Text = "Knife feed";
            this.KnifePanel.TopMost = false;
            // 
            // lmsLabel13
            // 
            this.lmsLabel13.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.lmsLabel13.LMSContextMenu = null;
            this.lmsLabel13.Location = new System.Drawing.Point(165, 131);
            this.lmsLabel13.Name = "lmsLabel13";
            this.lmsLabel13.Size = new System.Drawing.Size(40, 20);
            this.lmsLabel13.TabIndex = 11;
            this.lmsLabel13.Text = "µm";
            this.lmsLabel13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lmsLabel14
            // 
            this.lmsLabel14.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.lmsLabel14.LMSContextMenu = null;
            this.lmsLabel14.Location = new System.Drawing.Point(20, 126);
            this.lmsLabel14.Name = "lmsLabel14";
            this.lmsLabel14.Size = new System.Drawing.Size(85, 30);
            this.lmsLabel14.TabIndex = 10;
            this.lmsLabel14.Text = "Recommended Feed increment:";
            this.lmsLabel14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // RecommendedFeed
            // 
            this.RecommendedFeed.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.RecommendedFeed.Font = new System.Drawing.Font("Arial", 8F);
            this.RecommendedFeed.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.RecommendedFeed.LMSContextMenu = null;
            this.RecommendedFeed.Location = new System.Drawing.Point(125, 131);
            this.RecommendedFeed.Name = "RecommendedFeed";
            this.RecommendedFeed.Size = new System.Drawing.Size(35, 20);
            this.RecommendedFeed.TabIndex = 9;
            this.RecommendedFeed.Text = "1";
            this.RecommendedFeed.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lmsLabel7
            // 
            this.lmsLabel7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.lmsLabel7.LMSContextMenu = null;
            this.lmsLabel7.Location = new System.Drawing.Point(165, 174);
            this.lmsLabel7.Name = "lmsLabel7";
            this.lmsLabel7.Size = new System.Drawing.Size(40, 20);
            this.lmsLabel7.TabIndex = 8;
            this.lmsLabel7.Text = "µm";
            this.lmsLabel7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lmsLabel6
            // 
            this.lmsLabel6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.lmsLabel6.LMSContextMenu = null;
            this.lmsLabel6.Location = new System.Drawing.Point(165, 88);
            this.lmsLabel6.Name = "lmsLabel6";
            this.lmsLabel6.Size = new System.Drawing.Size(40, 20);
            this.lmsLabel6.TabIndex = 7;
            this.lmsLabel6.Text = "µm";
            this.lmsLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TotalFeedLabel
            // 
            this.TotalFeedLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.TotalFeedLabel.LMSContextMenu = null;
            this.TotalFeedLabel.Location = new System.Drawing.Point(20, 174);
            this.TotalFeedLabel.Name = "TotalFeedLabel";
            this.TotalFeedLabel.Size = new System.Drawing.Size(85, 20);
            this.TotalFeedLabel.TabIndex = 6;
            this.TotalFeedLabel.Text = "Total feed:";
            this.TotalFeedLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TotalFeed
            // 
            this.TotalFeed.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.TotalFeed.Font = new System.Drawing.Font("Arial", 8F);
            this.TotalFeed.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.TotalFeed.LMSContextMenu = null;
            this.TotalFeed.Location = new System.Drawing.Point(110, 174);
            this.TotalFeed.Name = "TotalFeed";
            this.TotalFeed.Size = new System.Drawing.Size(50, 20);
            this.TotalFeed.TabIndex = 5;
            this.TotalFeed.Text = "88888";
            this.TotalFeed.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // FeedIncrementLabel
            // 
            this.FeedIncrementLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.FeedIncrementLabel.LMSContextMenu = null;
            this.FeedIncrementLabel.Location = new System.Drawing.Point(20, 88);
            this.FeedIncrementLabel.Name = "FeedIncrementLabel";
            this.FeedIncrementLabel.Size = new System.Drawing.Size(85, 20);
            this.FeedIncrementLabel.TabIndex = 4;
            this.FeedIncrementLabel.Text = "Feed increment:";
            this.FeedIncrementLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // FeedIncrement
            // 
            this.FeedIncrement.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.FeedIncrement.Font = new System.Drawing.Font("Arial", 8F);
            this.FeedIncrement.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.FeedIncrement.LMSContextMenu = null;
            this.FeedIncrement.Location = new System.Drawing.Point(125, 88);
            this.FeedIncrement.Name = "FeedIncrement";
            this.FeedIncrement.Size = new System.Drawing.Size(35, 20);
            this.FeedIncrement.TabIndex = 3;
            this.FeedIncrement.Text = "8888";
            this.FeedIncrement.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TotalCutsLabel
            // 
            this.TotalCutsLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.TotalCutsLabel.LMSContextMenu = null;
            this.TotalCutsLabel.Location = new System.Drawing.Point(20, 50);
            this.TotalCutsLabel.Name = "TotalCutsLabel";
            this.TotalCutsLabel.Size = new System.Drawing.Size(85, 20);
            this.TotalCutsLabel.TabIndex = 2;
            this.TotalCutsLabel.Text = "Total cuts:";
            this.TotalCutsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TotalCuts
            // 
            this.TotalCuts.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.TotalCuts.Font = new System.Drawing.Font("Arial", 8F);
            this.TotalCuts.ForeColor = System.Drawing.Color.Black;
            this.TotalCuts.LMSContextMenu = null;
            this.TotalCuts.Location = new System.Drawing.Point(125, 50);
            this.TotalCuts.Name = "TotalCuts";
            this.TotalCuts.Size = new System.Drawing.Size(35, 20);
            this.TotalCuts.TabIndex = 1;
            this.TotalCuts.Text = "8888";
            this.TotalCuts.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ConditionsPanel
            // 
            this.ConditionsPanel.Animation = true;
            this.ConditionsPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.ConditionsPanel.CaptionLine = true;
            this.ConditionsPanel.Controls.Add(this.lmsLabel9);
            this.ConditionsPanel.Controls.Add(this.lmsLabel5);
            this.ConditionsPanel.Controls.Add(this.StackDataSize);
            this.ConditionsPanel.Controls.Add(this.lmsLabel4);
            this.ConditionsPanel.Controls.Add(this.DurationSeconds);
            this.ConditionsPanel.Controls.Add(this.lmsLabel3);
            this.ConditionsPanel.Controls.Add(this.DurationMinutes);
            this.ConditionsPanel.Controls.Add(this.lmsLabel2);
            this.ConditionsPanel.Controls.Add(this.lmsLabel1);
            this.ConditionsPanel.Controls.Add(this.DurationHours);
            this.ConditionsPanel.CornerType = VelmeTro.GUI.RoundedCorner.Bottom;
            this.ConditionsPanel.ExtendedHeight = 174;
            this.ConditionsPanel.Floating = false;
            this.ConditionsPanel.FloatingState = false;
            this.ConditionsPanel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.ConditionsPanel.HelpIcon = false;
            this.ConditionsPanel.LMSContextMenu = null;
            this.ConditionsPanel.Location = new System.Drawing.Point(256, 16);
            this.ConditionsPanel.MdiParent = null;
            this.ConditionsPanel.Name = "ConditionsPanel";
            this.ConditionsPanel.Owner = null;
            this.ConditionsPanel.PanelState = VelmeTro.GUI.ControlPanelState.Open;
            this.ConditionsPanel.PanelStyle = VelmeTro.GUI.ControlPanelStyle.RoundedCorner;
            this.ConditionsPanel.ShowInTaskbar = false;
            this.ConditionsPanel.Size = new System.Drawing.Size(232, 174);
            this.ConditionsPanel.Steps = 3;
            this.ConditionsPanel.TabIndex = 2;
            this.ConditionsPanel.Text = "Conditions";
            this.ConditionsPanel.TopMost = false;
            // 
            // lmsLabel9
            // 
            this.lmsLabel9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.lmsLabel9.LMSContextMenu = null;
            this.lmsLabel9.Location = new System.Drawing.Point(105, 131);
            this.lmsLabel9.Name = "lmsLabel9";
            this.lmsLabel9.Size = new System.Drawing.Size(50, 20);
            this.lmsLabel9.TabIndex = 12;
            this.lmsLabel9.Text = "MByte";
            this.lmsLabel9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lmsLabel5
            // 
            this.lmsLabel5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.lmsLabel5.LMSContextMenu = null;
            this.lmsLabel5.Location = new System.Drawing.Point(15, 110);
            this.lmsLabel5.Name = "lmsLabel5";
            this.lmsLabel5.Size = new System.Drawing.Size(168, 20);
            this.lmsLabel5.TabIndex = 11;
            this.lmsLabel5.Text = "Image stack data size:";
            // 
            // StackDataSize
            // 
            this.StackDataSize.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.StackDataSize.Font = new System.Drawing.Font("Arial", 8F);
            this.StackDataSize.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.StackDataSize.LMSContextMenu = null;
            this.StackDataSize.Location = new System.Drawing.Point(20, 131);
            this.StackDataSize.Name = "StackDataSize";
            this.StackDataSize.Size = new System.Drawing.Size(80, 20);
            this.StackDataSize.TabIndex = 10;
            this.StackDataSize.Text = "888";
            this.StackDataSize.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lmsLabel4
            // 
            this.lmsLabel4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.lmsLabel4.LMSContextMenu = null;
            this.lmsLabel4.Location = new System.Drawing.Point(185, 50);
            this.lmsLabel4.Name = "lmsLabel4";
            this.lmsLabel4.Size = new System.Drawing.Size(25, 20);
            this.lmsLabel4.TabIndex = 9;
            this.lmsLabel4.Text = "s";
            this.lmsLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // DurationSeconds
            // 
            this.DurationSeconds.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.DurationSeconds.Font = new System.Drawing.Font("Arial", 8F);
            this.DurationSeconds.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.DurationSeconds.LMSContextMenu = null;
            this.DurationSeconds.Location = new System.Drawing.Point(150, 50);
            this.DurationSeconds.Name = "DurationSeconds";
            this.DurationSeconds.Size = new System.Drawing.Size(30, 20);
            this.DurationSeconds.TabIndex = 8;
            this.DurationSeconds.Text = "10";
            this.DurationSeconds.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lmsLabel3
            // 
            this.lmsLabel3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.lmsLabel3.LMSContextMenu = null;
            this.lmsLabel3.Location = new System.Drawing.Point(115, 50);
            this.lmsLabel3.Name = "lmsLabel3";
            this.lmsLabel3.Size = new System.Drawing.Size(30, 20);
            this.lmsLabel3.TabIndex = 7;
            this.lmsLabel3.Text = "min";
            this.lmsLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // DurationMinutes
            // 
            this.DurationMinutes.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.DurationMinutes.Font = new System.Drawing.Font("Arial", 8F);
            this.DurationMinutes.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.DurationMinutes.LMSContextMenu = null;
            this.DurationMinutes.Location = new System.Drawing.Point(80, 50);
            this.DurationMinutes.Name = "DurationMinutes";
            this.DurationMinutes.Size = new System.Drawing.Size(30, 20);
            this.DurationMinutes.TabIndex = 6;
            this.DurationMinutes.Text = "10";
            this.DurationMinutes.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lmsLabel2
            // 
            this.lmsLabel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.lmsLabel2.LMSContextMenu = null;
            this.lmsLabel2.Location = new System.Drawing.Point(55, 50);
            this.lmsLabel2.Name = "lmsLabel2";
            this.lmsLabel2.Size = new System.Drawing.Size(20, 20);
            this.lmsLabel2.TabIndex = 5;
            this.lmsLabel2.Text = "h";
            this.lmsLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lmsLabel1
            // 
            this.lmsLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.lmsLabel1.LMSContextMenu = null;
            this.lmsLabel1.Location = new System.Drawing.Point(20, 30);
            this.lmsLabel1.Name = "lmsLabel1";
            this.lmsLabel1.Size = new System.Drawing.Size(165, 20);
            this.lmsLabel1.TabIndex = 4;
            this.lmsLabel1.Text = "Estimated duration:";
            // 
            // DurationHours
            // 
            this.DurationHours.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.DurationHours.Font = new System.Drawing.Font("Arial", 8F);
            this.DurationHours.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.DurationHours.LMSContextMenu = null;
            this.DurationHours.Location = new System.Drawing.Point(20, 50);
            this.DurationHours.Name = "DurationHours";
            this.DurationHours.Size = new System.Drawing.Size(30, 20);
            this.DurationHours.TabIndex = 3;
            this.DurationHours.Text = "10";
            this.DurationHours.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // PageSetup
            // 
            this.Controls.Add(this.SlicingPanel);
            this.Controls.Add(this.SetupPanel);
            this.Name = "PageSetup";
            this.Controls.SetChildIndex(this.SetupPanel, 0);
            this.Controls.SetChildIndex(this.SlicingPanel, 0);
            this.Controls.SetChildIndex(this.m_Title, 0);
            this.Controls.SetChildIndex(this.m_Description, 0);
            this.SetupPanel.ResumeLayout(false);
            this.MicroscopePanel.ResumeLayout(false);
            this.SlicingPanel.ResumeLayout(false);
            this.CuttingPanel.ResumeLayout(false);
            this.KnifePanel.ResumeLayout(false);
            this.ConditionsPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

		#endregion


		#region Observer, Update & Register Methods

		public void OnUpdateObserver(object source, EventArgs e)
		{
			// The connection flag is read first; when it is false the other fields keep their
			// previous values and an error box appears for each update received.
			m_isConnected = HWServerConnection.ServerStateNode_Root.Instance.Microtome.IsConnected.Get();
			if (m_isConnected)
			{
				m_feedIncrement = HWServerConnection.ServerStateNode_Root.Instance.Microtome.FeedIncrement.Get();
				m_totalCuts = HWServerConnection.ServerStateNode_Root.Instance.Microtome.TotalCuts.Get();
				m_cuttingSpeed = HWServerConnection.ServerStateNode_Root.Instance.Microtome.CuttingSpeed.Get();
				m_actualCuts = HWServerConnection.ServerStateNode_Root.Instance.Microtome.ActualCuts.Get();
				m_actualFeed = HWServerConnection.ServerStateNode_Root.Instance.Microtome.ActualFeed.Get();
				int recommendedFeedIncrement = HWServerConnection.ServerStateNode_Root.Instance.Microtome.RecommendedFeedIncrement.Get();
				// The double cast avoids integer division; e.g. recommended 10, zoom 2.0,
				// objective 1.6 gives 10 / 3.2 = 3.125, rounded up to 4.
				m_recommendedFeedIncrement = (int)System.Math.Ceiling((double)recommendedFeedIncrement / (m_zoomValue * m_objectiveValue));

				UpdateControlData();
			}
			else
			{
				ShowCommsError();
			}
		}

		private void ShowCommsError()
		{
			RALVONOMessageBox.Show("Could not communicate with the microtome.  Check that it is turned on and connected.", "Communications Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		string TotalFeedString
		{
			get
			{
				// Computed in int arithmetic, e.g. 300 cuts at 5 µm gives "1500".
				return (m_totalCuts * m_feedIncrement).ToString();
			}
		}


		TimeSpan Duration
		{
			get
			{
				int totalSeconds = 0;
				// Speeds at or below 0.01 give a zero duration instead of dividing by a near-zero
				// speed. E.g. speed 2.5 gives (int)(550.0 / 2.5) = 220 s per cut; times 300 cuts
				// is 66000 s, or 18 h 20 min 0 s.
				if (m_cuttingSpeed > 0.01)
				{
					totalSeconds += (int)(550.0 / m_cuttingSpeed);
				}
				else
				{
					totalSeconds = 0;
				}
				totalSeconds *= m_totalCuts;

				return new TimeSpan(0, 0, totalSeconds);
			}
		}

		private void UpdateControlData()
		{
			TotalCuts.Text = this.m_totalCuts.ToString();
			FeedIncrement.Text = this.m_feedIncrement.ToString();
			TotalFeed.Text = TotalFeedString;
			CuttingSpeed.Text = this.m_cuttingSpeed.ToString("0.0");
			TimeSpan duration = Duration;
			// TotalHours is truncated rather than using Hours, so a duration over a day shows e.g.
			// 26 h instead of wrapping; minutes and seconds are the remaining components.
			DurationHours.Text = ((int)duration.TotalHours).ToString();
			DurationMinutes.Text = duration.Minutes.ToString();
			DurationSeconds.Text = duration.Seconds.ToString();
			// Bytes divided by 1e6 gives decimal megabytes, shown with two decimals.
			StackDataSize.Text = ((StackSize / 1e+6).ToString("0.00"));

			RecommendedFeed.Text = m_recommendedFeedIncrement.ToString("0");
		}
		
		private double StackSize
		{
			get
			{
				ServerStateNode_CameraFormat format = ServerStateNode_Root.Instance.Camera.Format;
				// E.g. a 1024 x 1024 colour frame at 12 bits: 12 / 8 = 1 byte, rounded up to 2
				// below, so 1024 * 1024 * 3 * 2 = 6,291,456 bytes per frame; 100 cuts shows
				// "629.15".
				UInt32 frameSize = format.ImageSizeX.Get() * format.ImageSizeY.Get();
				int colorChannels = format.IsColor.Get() ? 3 : 1;
				UInt32 bitsPerPixel = format.Resolution.Get();
				UInt32 bytesPerPixel = (bitsPerPixel / 8);
				if ((bitsPerPixel % 8) != 0)
				{
					bytesPerPixel++;
				}
				UInt32 bytesPerFrame = (frameSize * ((UInt32)colorChannels) * bytesPerPixel);
				// The per-frame size is converted to double before multiplying by the cut count,
				// so the total is not bounded by UInt32.
				return ((double)bytesPerFrame) * ((double)m_totalCuts);
			}
		}
		#endregion


		#region LMSFinished

		public override void ConfirmStepChange(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Each check runs even when an earlier one fails, so several message boxes can appear
			// and valid values are still stored; |= also keeps a cancel already set by someone
			// else.
			e.Cancel |= (!MainObjectiveValueOk());
			e.Cancel |= (!ZoomValueOk());
			e.Cancel |= (!CheckExperimentSetupOk());
			e.Cancel |= (!m_isConnected);
			if (!m_isConnected)
			{
				ShowCommsError();
			}
		}

		/// <summary>
		/// The machine is stopped and the observer unregistered before values are handed on. The
		/// cast throws if the "Cutting" page is not a PageCutting, and reading CurrentExperimentID
		/// may create an experiment here.
		/// </summary>
		public override void OnExitStep()
		{
			HWServerConnection.ServerCommands.StopCuttingMachine();
			UnRegisterForMicrotomeData();

			PageCutting next = (PageCutting)Owner.GetNamedPage("Cutting");
			next.InitialExpectedDuration = Duration;
			next.CurrentExperimentID = CurrentExperimentID;
			next.ZoomValue = m_zoomValue;
			next.ObjectiveValue = m_objectiveValue;
			
		}

		/// <summary>
		/// The observer is registered before the poll request is sent; reading CurrentExperimentID
		/// creates an experiment if none exists, and its id is sent as uint.
		/// </summary>
		public override void OnShowStep()
		{
			RegisterForMicrotomeData();
			HWServerConnection.ServerCommands.PollCuttingMachine((uint)CurrentExperimentID);
		}

		/// <summary>
		/// Same teardown as OnExitStep, without passing values to the next page.
		/// </summary>
		public override void OnClosing()
		{
			HWServerConnection.ServerCommands.StopCuttingMachine();
			UnRegisterForMicrotomeData();
		}

		bool CheckExperimentSetupOk()
		{
			// Strictly greater: total 300 with actual 300 is rejected.
			bool ok = m_totalCuts > m_actualCuts;
			if (!ok)
			{
				RALVONOMessageBox.Show("Bad settings on the Microtome:\r\nActual cuts counter must be less then the experiment cuts counter", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			return ok;
		}

		void RegisterForMicrotomeData()
		{
			// The nine nodes registered here must match the list in UnRegisterForMicrotomeData; a
			// change to one list must be mirrored in the other.
			m_Observer = SubjectManager.CreateObserver("EFIC_Setup");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);

			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Microtome.ActualCuts);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Microtome.ActualFeed);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Microtome.CuttingSpeed);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Microtome.FeedIncrement);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Microtome.TotalCuts);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Microtome.UltramillerSpeed);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Microtome.IsConnected);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Microtome.UnexpectedSetting);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Microtome.UpdateCounter);

			m_isRegistered = true;
		}

		void UnRegisterForMicrotomeData()
		{
			// The flag guard lets OnClosing and OnExitStep both run, or run before any
			// registration, without unregistering twice.
			if (m_isRegistered)
			{
				m_Observer.UnRegister(HWServerConnection.ServerStateNode_Root.Instance.Microtome.ActualCuts);
				m_Observer.UnRegister(HWServerConnection.ServerStateNode_Root.Instance.Microtome.ActualFeed);
				m_Observer.UnRegister(HWServerConnection.ServerStateNode_Root.Instance.Microtome.CuttingSpeed);
				m_Observer.UnRegister(HWServerConnection.ServerStateNode_Root.Instance.Microtome.FeedIncrement);
				m_Observer.UnRegister(HWServerConnection.ServerStateNode_Root.Instance.Microtome.TotalCuts);
				m_Observer.UnRegister(HWServerConnection.ServerStateNode_Root.Instance.Microtome.UltramillerSpeed);
				m_Observer.UnRegister(HWServerConnection.ServerStateNode_Root.Instance.Microtome.IsConnected);
                m_Observer.UnRegister(HWServerConnection.ServerStateNode_Root.Instance.Microtome.UnexpectedSetting);
				m_Observer.UnRegister(HWServerConnection.ServerStateNode_Root.Instance.Microtome.UpdateCounter);
			}
			m_isRegistered = false;
		}
		#endregion

		public int CurrentExperimentID
		{
			get
			{
				// Zero also signals a failed creation, so the next read tries to create an
				// experiment again.
				if (m_experimentId == 0)
				{
					m_experimentId = CreateNewExperiment();
				}
				return m_experimentId;
			}
			set
			{
				m_experimentId = value;
			}
		}

		/// <summary>
		/// Setting these stores the value only; neither the text box, the list nor the labels are
		/// refreshed.
		/// </summary>
		public double ZoomValue
		{
			get
			{
				return m_zoomValue;
			}
			set
			{
				m_zoomValue = value;
			}
		}
		public double ObjectiveValue
		{
			get
			{
				return m_objectiveValue;
			}
			set
			{
				m_objectiveValue = value;
			}
		}

		int CreateNewExperiment()
		{
			// Returns 0 when creation yields null or throws DMException; other exceptions
			// propagate. SubjectManager.Update runs only after a successful creation.
			int newExperimentID = 0;
			try
			{
				DMExperiment newExperiment = DMExperiment.CreateNewExperiment("VMS 3D Wizard");
				if (newExperiment == null)
				{
					 return 0;
				}
				newExperimentID = newExperiment.ElementID;

				SubjectManager.Update();
			}
			catch (DMException)
			{
				//Just catch it.
				newExperimentID = 0;
			}
			return newExperimentID;
		}

		bool ZoomValueOk()
		{
			bool errors = false;
			double zoomValue = 0;
			try
			{
				// A parse failure leaves zoomValue at 0, which also fails the inclusive 0.71 to
				// 11.5 range check below.
				zoomValue = System.Convert.ToDouble(m_ZoomMagnification.Text, PageSetup.Culture);
			}
			catch
			{
				errors = true;
			}
			if (zoomValue < 0.71 || zoomValue > 11.5)
			{
				errors = true;
			}

			if (errors)
			{
				RALVONOMessageBox.Show("You must enter a value for the zoom magnification between 0.71 and 11.5", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			else
			{
				m_zoomValue = zoomValue;
			}
			return !errors;
		}

		bool MainObjectiveValueOk()
		{
			bool errors = true;
			double objectiveValue = 0;
			try
			{
				// List text such as "1.6 x" becomes "1.6 " after TrimEnd, and the parse accepts
				// the trailing space. With no selection the text is empty, the parse throws and
				// errors stays true.
				objectiveValue = System.Convert.ToDouble(m_ObjectivesList.Text.TrimEnd('x'), PageSetup.Culture);
				
                // The range 0.6 to 2.1 covers the four list entries 0.63 to 2.0.
                if (objectiveValue >= 0.6 && objectiveValue <= 2.1)
				{
					errors = false;
				}
			}
			catch
			{
			}

			if (errors)
			{
				RALVONOMessageBox.Show("You must select a value for the main objective from the list", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			else
			{
				m_objectiveValue = objectiveValue;
			}
			return !errors;
		}

		/// <summary>
		/// Revalidates and refreshes labels; the recommended feed is recalculated only in
		/// OnUpdateObserver, so a new objective affects it at the next microtome update.
		/// </summary>
		private void m_ObjectivesList_SelectedValueChanged(object sender, EventArgs e)
		{
			MainObjectiveValueOk();
			UpdateControlData();
		}

		/// <summary>
		/// Validation runs when focus leaves the box; an invalid entry shows an error but keeps the
		/// previous m_zoomValue and leaves the text unchanged.
		/// </summary>
		private void m_ZoomMagnification_Leave(object sender, EventArgs e)
		{
			ZoomValueOk();
			UpdateControlData();
		}


	}
}
