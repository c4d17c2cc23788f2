/*
 * Shows one step of a wizard that follows a microtome cutting run. Entering the step subscribes an
 * observer to microtome and acquisition server state, then starts image capture for an experiment
 * id that is created on first use. Each observer update copies the server values into fields,
 * keeping the previous value of each. It then refreshes the labels, the remaining and estimated
 * durations and the progress bar. Leaving or closing the step stops the cutting machine and drops
 * the subscriptions.
 */
namespace VelmeTro.EficWizard
{
	using System;
	using System.Windows.Forms;
	using HWServerConnection;
	using VelmeTro.GUI;
	using SoftwarePatterns;
	using TaldeVel;
	using LASLife.Viewer;
    using VelmeTro.Drawing;
    using CommonDataStructures.MessageNotification;
    using BRABETIX;
    using LASAF.Common;

	/// <summary>
	/// The step page holds the designer controls plus the counters and clocks that the duration
	/// estimate reads.
	/// </summary>
	public class PageCutting : VelmeTro.ApplicationWizard.StepPage
	{
		private VelmeTro.GUI.RALVONOPanel SlicingPanel;
		private VelmeTro.GUI.RALVONOPanel ProgressPanel;
		private VelmeTro.GUI.RALVONOProgressBar OperationProgress;
		private VelmeTro.GUI.LMSControlPanel CuttingPanel;
		private VelmeTro.GUI.LMSLabel lmsLabel8;
		private VelmeTro.GUI.LMSLabel CuttingSpeedLabel;
		private VelmeTro.GUI.LMSLabel CuttingSpeed;
		private VelmeTro.GUI.LMSControlPanel KnifePanel;
		private VelmeTro.GUI.LMSLabel lmsLabel7;
		private VelmeTro.GUI.LMSLabel lmsLabel6;
		private VelmeTro.GUI.LMSLabel TotalFeedLabel;
		private VelmeTro.GUI.LMSLabel TotalFeed;
		private VelmeTro.GUI.LMSLabel FeedIncrementLabel;
		private VelmeTro.GUI.LMSLabel FeedIncrement;
		private VelmeTro.GUI.LMSLabel TotalCutsLabel;
		private VelmeTro.GUI.LMSLabel TotalCuts;
		private VelmeTro.GUI.LMSControlPanel ConditionsPanel;
		private VelmeTro.GUI.LMSLabel lmsLabel4;
		private VelmeTro.GUI.LMSLabel DurationSeconds;
		private VelmeTro.GUI.LMSLabel lmsLabel3;
		private VelmeTro.GUI.LMSLabel DurationMinutes;
		private VelmeTro.GUI.LMSLabel lmsLabel2;
		private VelmeTro.GUI.LMSLabel lmsLabel1;
		private VelmeTro.GUI.LMSLabel DurationHours;
		private VelmeTro.GUI.LMSLabel StartLabel;
		private VelmeTro.GUI.LMSLabel lmsLabel10;
		private VelmeTro.GUI.LMSLabel ActualCuts;
		private VelmeTro.GUI.LMSLabel lmsLabel11;
		private VelmeTro.GUI.LMSLabel lmsLabel12;
		private VelmeTro.GUI.LMSLabel ActualFeed;
		private VelmeTro.GUI.LMSLabel lmsLabel5;
		private VelmeTro.GUI.LMSLabel RemainingSeconds;
		private VelmeTro.GUI.LMSLabel lmsLabel9;
		private VelmeTro.GUI.LMSLabel lmsLabel13;
		private VelmeTro.GUI.LMSLabel lmsLabel14;
		private VelmeTro.GUI.LMSLabel RemainingHours;
		private VelmeTro.GUI.LMSLabel ProgressLabel;
		private VelmeTro.GUI.RALVONOProgressBar m_OperationProgress;
		private VelmeTro.GUI.LMSLabel RemainingMinutes;
		private System.ComponentModel.IContainer components;

        /// <summary>
        /// Created in RegisterForMicrotomeData; OnUpdateObserver asks it which entries changed.
        /// </summary>
        private IObserver m_Observer;
        private ViewerControlDouble Viewer;

        /// <summary>
        /// Current values, refreshed from the server on every observer update.
        /// </summary>
        private int m_totalCuts;
        private int m_actualCuts;
        private int m_feedIncrement;
        private int m_actualFeed;
        private float m_cuttingSpeed;
        /// <summary>
        /// Shown as the remaining time whenever an update brings no new cut count.
        /// </summary>
        private System.TimeSpan m_intialExpectedDuration;
        /// <summary>
        /// Start of the current cut interval; RemainingDuration multiplies the time since this
        /// point by the cuts still to go.
        /// </summary>
        private DateTime m_imageAcquisitionStartTime = new DateTime();
        /// <summary>
        /// Zero ticks means "no cut seen yet"; ActualDuration sets it once, at the first update
        /// whose cut count differs from the previous one.
        /// </summary>
        private DateTime m_seriesAcquisitionStartTime = new DateTime(0);
        /// <summary>
        /// Values from the update before the latest one; OnUpdateObserver shifts each current value
        /// into these before reading new ones.
        /// </summary>
        private int m_lastFeedIncrement;
        private int m_lastTotalCuts;
        private float m_lastCuttingSpeed;
        private int m_lastActualCuts;
        private int m_lastActualFeed = -1;
        private int m_experimentId;
        /// <summary>
        /// Set once registration has run, so UnRegisterForMicrotomeData does nothing if the step
        /// was never shown.
        /// </summary>
        private bool m_isRegistered;

        /// <summary>
        /// Defaults multiplied into the capture factor (0.71 × 0.63 = 0.4473); zoom 0.71 is also
        /// the point where DwellTime gives 0.5 s.
        /// </summary>
        private double m_zoomValue = 0.71;
        private double m_objectiveValue = 0.63;		
		
		#region ---> Public

		public PageCutting()
		{
			InitializeComponent();

            // Set after InitializeComponent, so it overrides the designer's NoRoundedCorners. The
            // viewer goes in last because its layout is measured from panels the designer has
            // already placed.
            SlicingPanel.CornerStyle = VelmeTro.GUI.RALVONOPanel.CornerStyles.AllEdgesRounded;
            InitialiseViewer();
		}

        /// <summary>
        /// The observer is disposed even on a finaliser call (disposing false); the viewer and
        /// designer components are released only on an explicit Dispose.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( m_Observer != null )
            {
                ((IDisposable)m_Observer).Dispose();
            }

            if( disposing )
            {
                if (this.Viewer != null)
                {
                    this.Viewer.Dispose();
                }

                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region ---> Windows Form Designer generated code

		/// <summary>
		/// Builds the three info panels (knife feed, cutting feed, conditions), the status label
		/// and the progress bar inside SlicingPanel; values start as "0" until the first update.
		/// </summary>
		private void InitializeComponent()
		{
            this.SlicingPanel = new VelmeTro.GUI.RALVONOPanel();
            this.CuttingPanel = new VelmeTro.GUI.LMSControlPanel();
            this.lmsLabel8 = new VelmeTro.GUI.LMSLabel();
            this.CuttingSpeedLabel = new VelmeTro.GUI.LMSLabel();
            this.CuttingSpeed = new VelmeTro.GUI.LMSLabel();
            this.KnifePanel = new VelmeTro.GUI.LMSControlPanel();
            this.lmsLabel11 = new VelmeTro.GUI.LMSLabel();
            this.lmsLabel12 = new VelmeTro.GUI.LMSLabel();
            this.ActualFeed = new VelmeTro.GUI.LMSLabel();
            this.lmsLabel10 = new VelmeTro.GUI.LMSLabel();
            this.ActualCuts = new VelmeTro.GUI.LMSLabel();
            this.lmsLabel7 = new VelmeTro.GUI.LMSLabel();
            this.lmsLabel6 = new VelmeTro.GUI.LMSLabel();
            this.TotalFeedLabel = new VelmeTro.GUI.LMSLabel();
            this.TotalFeed = new VelmeTro.GUI.LMSLabel();
            this.FeedIncrementLabel = new VelmeTro.GUI.LMSLabel();
            this.FeedIncrement = new VelmeTro.GUI.LMSLabel();
            this.TotalCutsLabel = new VelmeTro.GUI.LMSLabel();
            this.TotalCuts = new VelmeTro.GUI.LMSLabel();
            this.ConditionsPanel = new VelmeTro.GUI.LMSControlPanel();
            this.lmsLabel5 = new VelmeTro.GUI.LMSLabel();
            this.RemainingSeconds = new VelmeTro.GUI.LMSLabel();
            this.lmsLabel9 = new VelmeTro.GUI.LMSLabel();
            this.RemainingMinutes = new VelmeTro.GUI.LMSLabel();
            this.lmsLabel13 = new VelmeTro.GUI.LMSLabel();
            this.lmsLabel14 = new VelmeTro.GUI.LMSLabel();
            this.RemainingHours = new VelmeTro.GUI.LMSLabel();
            this.lmsLabel4 = new VelmeTro.GUI.LMSLabel();
            this.DurationSeconds = new VelmeTro.GUI.LMSLabel();
            this.lmsLabel3 = new VelmeTro.GUI.LMSLabel();
            this.DurationMinutes = new VelmeTro.GUI.LMSLabel();
            this.lmsLabel2 = new VelmeTro.GUI.LMSLabel();
            this.lmsLabel1 = new VelmeTro.GUI.LMSLabel();
            this.DurationHours = new VelmeTro.GUI.LMSLabel();
            this.ProgressLabel = new VelmeTro.GUI.LMSLabel();
            this.m_OperationProgress = new VelmeTro.GUI.RALVONOProgressBar();
            this.ProgressPanel = new VelmeTro.GUI.RALVONOPanel();
            this.StartLabel = new VelmeTro.GUI.LMSLabel();
            this.OperationProgress = new VelmeTro.GUI.RALVONOProgressBar();
            this.SlicingPanel.SuspendLayout();
            this.CuttingPanel.SuspendLayout();
            this.KnifePanel.SuspendLayout();
            this.ConditionsPanel.SuspendLayout();
            this.ProgressPanel.SuspendLayout();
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
            // SlicingPanel
            // 
            this.SlicingPanel.BackColor = System.Drawing.SystemColors.ControlDark;
            this.SlicingPanel.ControlAlignment = VelmeTro.Drawing.EnumControlAlignment.TopLeft;
            this.SlicingPanel.Controls.Add(this.CuttingPanel);
            this.SlicingPanel.Controls.Add(this.KnifePanel);
            this.SlicingPanel.Controls.Add(this.ConditionsPanel);
            this.SlicingPanel.Controls.Add(this.ProgressLabel);
            this.SlicingPanel.Controls.Add(this.m_OperationProgress);
            this.SlicingPanel.CornerStyle = VelmeTro.GUI.RALVONOPanel.CornerStyles.NoRoundedCorners;
            this.SlicingPanel.LMSContextMenu = null;
            this.SlicingPanel.Location = new System.Drawing.Point(8, 64);
            this.SlicingPanel.Name = "SlicingPanel";
            this.SlicingPanel.Size = new System.Drawing.Size(776, 472);
            this.SlicingPanel.TabIndex = 4;
            this.SlicingPanel.XYOffset = new System.Drawing.Point(0, 0);
            // 
            // CuttingPanel
            // 
            this.CuttingPanel.Animation = true;
            this.CuttingPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.CuttingPanel.CaptionLine = true;
            this.CuttingPanel.Controls.Add(this.lmsLabel8);
            this.CuttingPanel.Controls.Add(this.CuttingSpeedLabel);
            this.CuttingPanel.Controls.Add(this.CuttingSpeed);
            this.CuttingPanel.CornerType = VelmeTro.GUI.RoundedCorner.DownRight;
            this.CuttingPanel.ExtendedHeight = 65;
            this.CuttingPanel.Floating = false;
            this.CuttingPanel.FloatingState = false;
            this.CuttingPanel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.CuttingPanel.HelpIcon = false;
            this.CuttingPanel.LMSContextMenu = null;
            this.CuttingPanel.Location = new System.Drawing.Point(10, 215);
            this.CuttingPanel.MdiParent = null;
            this.CuttingPanel.Name = "CuttingPanel";
            this.CuttingPanel.Owner = null;
            this.CuttingPanel.PanelState = VelmeTro.GUI.ControlPanelState.Open;
            this.CuttingPanel.PanelStyle = VelmeTro.GUI.ControlPanelStyle.Normal;
            this.CuttingPanel.ShowInTaskbar = false;
            this.CuttingPanel.Size = new System.Drawing.Size(235, 65);
            this.CuttingPanel.Steps = 3;
            this.CuttingPanel.TabIndex = 1;
            this.CuttingPanel.Text = "Cutting feed";
            this.CuttingPanel.TopMost = false;
            // 
            // lmsLabel8
            // 
            this.lmsLabel8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.lmsLabel8.LMSContextMenu = null;
            this.lmsLabel8.Location = new System.Drawing.Point(150, 35);
            this.lmsLabel8.Name = "lmsLabel8";
            this.lmsLabel8.Size = new System.Drawing.Size(35, 20);
            this.lmsLabel8.TabIndex = 9;
            this.lmsLabel8.Text = "mm/s";
            this.lmsLabel8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // CuttingSpeedLabel
            // 
            this.CuttingSpeedLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.CuttingSpeedLabel.LMSContextMenu = null;
            this.CuttingSpeedLabel.Location = new System.Drawing.Point(20, 35);
            this.CuttingSpeedLabel.Name = "CuttingSpeedLabel";
            this.CuttingSpeedLabel.Size = new System.Drawing.Size(90, 20);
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
            this.CuttingSpeed.Location = new System.Drawing.Point(110, 35);
            this.CuttingSpeed.Name = "CuttingSpeed";
            this.CuttingSpeed.Size = new System.Drawing.Size(35, 20);
            this.CuttingSpeed.TabIndex = 7;
            this.CuttingSpeed.Text = "0";
            this.CuttingSpeed.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // KnifePanel
            // 
            this.KnifePanel.Animation = true;
            this.KnifePanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.KnifePanel.CaptionLine = true;
            this.KnifePanel.Controls.Add(this.lmsLabel11);
            this.KnifePanel.Controls.Add(this.lmsLabel12);
            this.KnifePanel.Controls.Add(this.ActualFeed);
            this.KnifePanel.Controls.Add(this.lmsLabel10);
            this.KnifePanel.Controls.Add(this.ActualCuts);
            this.KnifePanel.Controls.Add(this.lmsLabel7);
            this.KnifePanel.Controls.Add(this.lmsLabel6);
            this.KnifePanel.Controls.Add(this.TotalFeedLabel);
            this.KnifePanel.Controls.Add(this.TotalFeed);
            this.KnifePanel.Controls.Add(this.FeedIncrementLabel);
            this.KnifePanel.Controls.Add(this.FeedIncrement);
            this.KnifePanel.Controls.Add(this.TotalCutsLabel);
            this.KnifePanel.Controls.Add(this.TotalCuts);
            this.KnifePanel.CornerType = VelmeTro.GUI.RoundedCorner.DownRight;
            this.KnifePanel.ExtendedHeight = 184;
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
            this.KnifePanel.PanelStyle = VelmeTro.GUI.ControlPanelStyle.Normal;
            this.KnifePanel.ShowInTaskbar = false;
            this.KnifePanel.Size = new System.Drawing.Size(235, 184);
            this.KnifePanel.Steps = 3;
            this.KnifePanel.TabIndex = 0;
            this.KnifePanel.Text = "Knife feed";
            this.KnifePanel.TopMost = false;
            // 
            // lmsLabel11
            // 
            this.lmsLabel11.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.lmsLabel11.LMSContextMenu = null;
            this.lmsLabel11.Location = new System.Drawing.Point(150, 154);
            this.lmsLabel11.Name = "lmsLabel11";
            this.lmsLabel11.Size = new System.Drawing.Size(35, 20);
            this.lmsLabel11.TabIndex = 13;
            this.lmsLabel11.Text = "µm";
            this.lmsLabel11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lmsLabel12
            // 
            this.lmsLabel12.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.lmsLabel12.LMSContextMenu = null;
            this.lmsLabel12.Location = new System.Drawing.Point(20, 154);
            this.lmsLabel12.Name = "lmsLabel12";
            this.lmsLabel12.Size = new System.Drawing.Size(90, 20);
            this.lmsLabel12.TabIndex = 12;
            this.lmsLabel12.Text = "Actual feed:";
            this.lmsLabel12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ActualFeed
            // 
            this.ActualFeed.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.ActualFeed.Font = new System.Drawing.Font("Arial", 8F);
            this.ActualFeed.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.ActualFeed.LMSContextMenu = null;
            this.ActualFeed.Location = new System.Drawing.Point(110, 154);
            this.ActualFeed.Name = "ActualFeed";
            this.ActualFeed.Size = new System.Drawing.Size(35, 20);
            this.ActualFeed.TabIndex = 11;
            this.ActualFeed.Text = "0";
            this.ActualFeed.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lmsLabel10
            // 
            this.lmsLabel10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.lmsLabel10.LMSContextMenu = null;
            this.lmsLabel10.Location = new System.Drawing.Point(20, 61);
            this.lmsLabel10.Name = "lmsLabel10";
            this.lmsLabel10.Size = new System.Drawing.Size(90, 20);
            this.lmsLabel10.TabIndex = 10;
            this.lmsLabel10.Text = "Actual cuts:";
            this.lmsLabel10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ActualCuts
            // 
           this.ActualCuts.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.ActualCuts.Font = new System.Drawing.Font("Arial", 8F);
            this.ActualCuts.ForeColor = System.Drawing.Color.Black;
            this.ActualCuts.LMSContextMenu = null;
            this.ActualCuts.Location = new System.Drawing.Point(110, 61);
            this.ActualCuts.Name = "ActualCuts";
            this.ActualCuts.Size = new System.Drawing.Size(35, 20);
            this.ActualCuts.TabIndex = 9;
            this.ActualCuts.Text = "0";
            this.ActualCuts.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lmsLabel7
            // 
            this.lmsLabel7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.lmsLabel7.LMSContextMenu = null;
            this.lmsLabel7.Location = new System.Drawing.Point(150, 123);
            this.lmsLabel7.Name = "lmsLabel7";
            this.lmsLabel7.Size = new System.Drawing.Size(35, 20);
            this.lmsLabel7.TabIndex = 8;
            this.lmsLabel7.Text = "µm";
            this.lmsLabel7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lmsLabel6
            // 
            this.lmsLabel6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.lmsLabel6.LMSContextMenu = null;
            this.lmsLabel6.Location = new System.Drawing.Point(150, 92);
            this.lmsLabel6.Name = "lmsLabel6";
            this.lmsLabel6.Size = new System.Drawing.Size(35, 20);
            this.lmsLabel6.TabIndex = 7;
            this.lmsLabel6.Text = "µm";
            this.lmsLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TotalFeedLabel
            // 
            this.TotalFeedLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.TotalFeedLabel.LMSContextMenu = null;
            this.TotalFeedLabel.Location = new System.Drawing.Point(20, 123);
            this.TotalFeedLabel.Name = "TotalFeedLabel";
            this.TotalFeedLabel.Size = new System.Drawing.Size(90, 20);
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
            this.TotalFeed.Location = new System.Drawing.Point(110, 123);
            this.TotalFeed.Name = "TotalFeed";
            this.TotalFeed.Size = new System.Drawing.Size(35, 20);
            this.TotalFeed.TabIndex = 5;
            this.TotalFeed.Text = "0";
            this.TotalFeed.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // FeedIncrementLabel
            // 
            this.FeedIncrementLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.FeedIncrementLabel.LMSContextMenu = null;
            this.FeedIncrementLabel.Location = new System.Drawing.Point(20, 92);
            this.FeedIncrementLabel.Name = "FeedIncrementLabel";
            this.FeedIncrementLabel.Size = new System.Drawing.Size(90, 20);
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
            this.FeedIncrement.Location = new System.Drawing.Point(110, 92);
            this.FeedIncrement.Name = "FeedIncrement";
            this.FeedIncrement.Size = new System.Drawing.Size(35, 20);
            this.FeedIncrement.TabIndex = 3;
            this.FeedIncrement.Text = "0";
            this.FeedIncrement.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TotalCutsLabel
            // 
            this.TotalCutsLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.TotalCutsLabel.LMSContextMenu = null;
            this.TotalCutsLabel.Location = new System.Drawing.Point(20, 30);
            this.TotalCutsLabel.Name = "TotalCutsLabel";
            this.TotalCutsLabel.Size = new System.Drawing.Size(90, 20);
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
            this.TotalCuts.Location = new System.Drawing.Point(110, 30);
            this.TotalCuts.Name = "TotalCuts";
            this.TotalCuts.Size = new System.Drawing.Size(35, 20);
            this.TotalCuts.TabIndex = 1;
            this.TotalCuts.Text = "0";
            this.TotalCuts.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ConditionsPanel
            // 
            this.ConditionsPanel.Animation = true;
            this.ConditionsPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.ConditionsPanel.CaptionLine = true;
            this.ConditionsPanel.Controls.Add(this.lmsLabel5);
            this.ConditionsPanel.Controls.Add(this.RemainingSeconds);
            this.ConditionsPanel.Controls.Add(this.lmsLabel9);
            this.ConditionsPanel.Controls.Add(this.RemainingMinutes);
            this.ConditionsPanel.Controls.Add(this.lmsLabel13);
            this.ConditionsPanel.Controls.Add(this.lmsLabel14);
            this.ConditionsPanel.Controls.Add(this.RemainingHours);
            this.ConditionsPanel.Controls.Add(this.lmsLabel4);
            this.ConditionsPanel.Controls.Add(this.DurationSeconds);
            this.ConditionsPanel.Controls.Add(this.lmsLabel3);
            this.ConditionsPanel.Controls.Add(this.DurationMinutes);
            this.ConditionsPanel.Controls.Add(this.lmsLabel2);
            this.ConditionsPanel.Controls.Add(this.lmsLabel1);
            this.ConditionsPanel.Controls.Add(this.DurationHours);
            this.ConditionsPanel.CornerType = VelmeTro.GUI.RoundedCorner.DownRight;
            this.ConditionsPanel.ExtendedHeight = 129;
            this.ConditionsPanel.Floating = false;
            this.ConditionsPanel.FloatingState = false;
            this.ConditionsPanel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.ConditionsPanel.HelpIcon = false;
            this.ConditionsPanel.LMSContextMenu = null;
            this.ConditionsPanel.Location = new System.Drawing.Point(10, 295);
            this.ConditionsPanel.MdiParent = null;
            this.ConditionsPanel.Name = "ConditionsPanel";
            this.ConditionsPanel.Owner = null;
            this.ConditionsPanel.PanelState = VelmeTro.GUI.ControlPanelState.Open;
            this.ConditionsPanel.PanelStyle = VelmeTro.GUI.ControlPanelStyle.Normal;
            this.ConditionsPanel.ShowInTaskbar = false;
            this.ConditionsPanel.Size = new System.Drawing.Size(235, 129);
            this.ConditionsPanel.Steps = 3;
            this.ConditionsPanel.TabIndex = 2;
            this.ConditionsPanel.Text = "Conditions";
            this.ConditionsPanel.TopMost = false;
            // 
            // lmsLabel5
            // 
            this.lmsLabel5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.lmsLabel5.LMSContextMenu = null;
            this.lmsLabel5.Location = new System.Drawing.Point(185, 100);
            this.lmsLabel5.Name = "lmsLabel5";
            this.lmsLabel5.Size = new System.Drawing.Size(20, 20);
            this.lmsLabel5.TabIndex = 16;
            this.lmsLabel5.Text = "s";
            this.lmsLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // RemainingSeconds
            // 
            this.RemainingSeconds.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.RemainingSeconds.Font = new System.Drawing.Font("Arial", 8F);
            this.RemainingSeconds.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.RemainingSeconds.LMSContextMenu = null;
            this.RemainingSeconds.Location = new System.Drawing.Point(155, 100);
            this.RemainingSeconds.Name = "RemainingSeconds";
            this.RemainingSeconds.Size = new System.Drawing.Size(25, 20);
            this.RemainingSeconds.TabIndex = 15;
            this.RemainingSeconds.Text = "0";
            this.RemainingSeconds.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lmsLabel9
            // 
            this.lmsLabel9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.lmsLabel9.LMSContextMenu = null;
            this.lmsLabel9.Location = new System.Drawing.Point(115, 100);
            this.lmsLabel9.Name = "lmsLabel9";
            this.lmsLabel9.Size = new System.Drawing.Size(35, 20);
            this.lmsLabel9.TabIndex = 14;
            this.lmsLabel9.Text = "min";
            this.lmsLabel9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // RemainingMinutes
            // 
            this.RemainingMinutes.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.RemainingMinutes.Font = new System.Drawing.Font("Arial", 8F);
            this.RemainingMinutes.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.RemainingMinutes.LMSContextMenu = null;
            this.RemainingMinutes.Location = new System.Drawing.Point(85, 100);
            this.RemainingMinutes.Name = "RemainingMinutes";
            this.RemainingMinutes.Size = new System.Drawing.Size(25, 20);
            this.RemainingMinutes.TabIndex = 13;
            this.RemainingMinutes.Text = "0";
            this.RemainingMinutes.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lmsLabel13
            // 
            this.lmsLabel13.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.lmsLabel13.LMSContextMenu = null;
            this.lmsLabel13.Location = new System.Drawing.Point(55, 100);
            this.lmsLabel13.Name = "lmsLabel13";
            this.lmsLabel13.Size = new System.Drawing.Size(15, 20);
            this.lmsLabel13.TabIndex = 12;
            this.lmsLabel13.Text = "h";
            this.lmsLabel13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lmsLabel14
            // 
            this.lmsLabel14.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.lmsLabel14.LMSContextMenu = null;
            this.lmsLabel14.Location = new System.Drawing.Point(20, 80);
            this.lmsLabel14.Name = "lmsLabel14";
            this.lmsLabel14.Size = new System.Drawing.Size(165, 20);
            this.lmsLabel14.TabIndex = 11;
            this.lmsLabel14.Text = "Remaining duration:";
            this.lmsLabel14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // RemainingHours
            // 
            this.RemainingHours.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.RemainingHours.Font = new System.Drawing.Font("Arial", 8F);
            this.RemainingHours.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.RemainingHours.LMSContextMenu = null;
            this.RemainingHours.Location = new System.Drawing.Point(25, 100);
            this.RemainingHours.Name = "RemainingHours";
            this.RemainingHours.Size = new System.Drawing.Size(25, 20);
            this.RemainingHours.TabIndex = 10;
            this.RemainingHours.Text = "0";
            this.RemainingHours.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lmsLabel4
            // 
            this.lmsLabel4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.lmsLabel4.LMSContextMenu = null;
            this.lmsLabel4.Location = new System.Drawing.Point(185, 50);
            this.lmsLabel4.Name = "lmsLabel4";
            this.lmsLabel4.Size = new System.Drawing.Size(20, 20);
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
            this.DurationSeconds.Location = new System.Drawing.Point(155, 50);
            this.DurationSeconds.Name = "DurationSeconds";
            this.DurationSeconds.Size = new System.Drawing.Size(25, 20);
            this.DurationSeconds.TabIndex = 8;
            this.DurationSeconds.Text = "0";
            this.DurationSeconds.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lmsLabel3
            // 
            this.lmsLabel3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.lmsLabel3.LMSContextMenu = null;
            this.lmsLabel3.Location = new System.Drawing.Point(115, 50);
            this.lmsLabel3.Name = "lmsLabel3";
            this.lmsLabel3.Size = new System.Drawing.Size(35, 20);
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
            this.DurationMinutes.Location = new System.Drawing.Point(85, 50);
            this.DurationMinutes.Name = "DurationMinutes";
            this.DurationMinutes.Size = new System.Drawing.Size(25, 20);
            this.DurationMinutes.TabIndex = 6;
            this.DurationMinutes.Text = "0";
            this.DurationMinutes.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lmsLabel2
            // 
            this.lmsLabel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.lmsLabel2.LMSContextMenu = null;
            this.lmsLabel2.Location = new System.Drawing.Point(55, 50);
            this.lmsLabel2.Name = "lmsLabel2";
            this.lmsLabel2.Size = new System.Drawing.Size(15, 20);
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
            this.lmsLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // DurationHours
            // 
            this.DurationHours.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.DurationHours.Font = new System.Drawing.Font("Arial", 8F);
            this.DurationHours.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.DurationHours.LMSContextMenu = null;
            this.DurationHours.Location = new System.Drawing.Point(25, 50);
            this.DurationHours.Name = "DurationHours";
            this.DurationHours.Size = new System.Drawing.Size(25, 20);
            this.DurationHours.TabIndex = 3;
            this.DurationHours.Text = "0";
            this.DurationHours.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ProgressLabel
            // 
            this.ProgressLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ProgressLabel.LMSContextMenu = null;
            this.ProgressLabel.Location = new System.Drawing.Point(295, 15);
            this.ProgressLabel.Name = "ProgressLabel";
            this.ProgressLabel.Size = new System.Drawing.Size(425, 20);
            this.ProgressLabel.TabIndex = 5;
            this.ProgressLabel.Text = "Please start the microtome...";
            this.ProgressLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // m_OperationProgress
            // 
            this.m_OperationProgress.CancelButton = false;
            this.m_OperationProgress.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.m_OperationProgress.LMSContextMenu = null;
            this.m_OperationProgress.Location = new System.Drawing.Point(5, 435);
            this.m_OperationProgress.Maximum = 100;
            this.m_OperationProgress.Minimum = 0;
            this.m_OperationProgress.Name = "m_OperationProgress";
            this.m_OperationProgress.Size = new System.Drawing.Size(760, 25);
            this.m_OperationProgress.TabIndex = 0;
            this.m_OperationProgress.TabStop = false;
            this.m_OperationProgress.Text = "InitialisationProgress";
            // 
            // ProgressPanel
            // 
            this.ProgressPanel.ControlAlignment = VelmeTro.Drawing.EnumControlAlignment.TopLeft;
            this.ProgressPanel.Controls.Add(this.StartLabel);
            this.ProgressPanel.Controls.Add(this.OperationProgress);
            this.ProgressPanel.CornerStyle = VelmeTro.GUI.RALVONOPanel.CornerStyles.NoRoundedCorners;
            this.ProgressPanel.LMSContextMenu = null;
            this.ProgressPanel.Location = new System.Drawing.Point(5, 395);
            this.ProgressPanel.Name = "ProgressPanel";
            this.ProgressPanel.Size = new System.Drawing.Size(770, 65);
            this.ProgressPanel.TabIndex = 3;
            this.ProgressPanel.XYOffset = new System.Drawing.Point(0, 0);
            // 
            // StartLabel
            // 
            this.StartLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.StartLabel.LMSContextMenu = null;
            this.StartLabel.Location = new System.Drawing.Point(10, 15);
            this.StartLabel.Name = "StartLabel";
            this.StartLabel.Size = new System.Drawing.Size(160, 16);
            this.StartLabel.TabIndex = 5;
            this.StartLabel.Text = "Please start the microtome...";
            // 
            // OperationProgress
            // 
            this.OperationProgress.CancelButton = false;
            this.OperationProgress.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.OperationProgress.LMSContextMenu = null;
            this.OperationProgress.Location = new System.Drawing.Point(10, 35);
            this.OperationProgress.Maximum = 100;
            this.OperationProgress.Minimum = 0;
            this.OperationProgress.Name = "OperationProgress";
            this.OperationProgress.Size = new System.Drawing.Size(740, 25);
            this.OperationProgress.TabIndex = 0;
            this.OperationProgress.TabStop = false;
            this.OperationProgress.Text = "lmsProgressBar1";
            //
            // PageCutting
            // 
            this.Controls.Add(this.SlicingPanel);
            this.Name = "PageCutting";
            this.Controls.SetChildIndex(this.m_Title, 0);
            this.Controls.SetChildIndex(this.m_Description, 0);
            this.Controls.SetChildIndex(this.SlicingPanel, 0);
            this.SlicingPanel.ResumeLayout(false);
            this.CuttingPanel.ResumeLayout(false);
            this.KnifePanel.ResumeLayout(false);
            this.ConditionsPanel.ResumeLayout(false);
            this.ProgressPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        
        }
		#endregion
		
		public System.TimeSpan InitialExpectedDuration
		{
			get{ return m_intialExpectedDuration; }
			set{ m_intialExpectedDuration = value; }
		}

        /// <summary>
        /// Created on the first read; CreateNewExperiment returns 0 on failure, so each later read
        /// retries until an id is obtained. Assigning 0 forces a new experiment on the next read.
        /// </summary>
        public int CurrentExperimentID
        {
            get
            {
                if( m_experimentId == 0 )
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
	
		#endregion


		#region ---> Private

        /// <summary>
        /// Integer product of cuts and increment, e.g. 100 cuts × 5 µm gives "500".
        /// </summary>
        private string TotalFeedString
        {
            get
            {
                return (m_totalCuts * m_feedIncrement).ToString();
            }
        }

        /// <summary>
        /// Elapsed time since the first cut. The series clock starts on the first read where the
        /// cut count has just changed, so that read itself returns zero.
        /// </summary>
        private TimeSpan ActualDuration
        {
            get
            {
                if (m_actualCuts != m_lastActualCuts && m_seriesAcquisitionStartTime.Ticks == 0)
                {
                    m_seriesAcquisitionStartTime = DateTime.Now;
                }

                TimeSpan actualDuration = new TimeSpan(0);
                if (m_seriesAcquisitionStartTime.Ticks != 0)
                {
                    actualDuration = DateTime.Now - m_seriesAcquisitionStartTime;
                }

                return actualDuration;
            }
        }

        /// <summary>
        /// Reading this property has a side effect: it restarts the per-cut clock when a new cut is
        /// seen or before cutting has begun. It must be read
        /// exactly once per update, or the next estimate measures only the time since the extra
        /// read.
        /// </summary>
        private TimeSpan RemainingDuration
        {
            get
            {
                // Equal counts give the initial estimate. Before cutting starts, that branch also
                // keeps moving the cut clock to now, so the first real cut is timed from the last
                // idle update.
                TimeSpan remainingDuration;
                if (m_actualCuts == m_lastActualCuts)
                {
                    remainingDuration = m_intialExpectedDuration;
                    if (m_seriesAcquisitionStartTime.Ticks == 0)
                    {
                        m_imageAcquisitionStartTime = DateTime.Now;
                    }
                }
                else
                {
                    // Time of the last cut times the cuts left: 30 s per cut with 40 of 100 done
                    // gives 30 s × 60 = 1800 s, shown as 0 h 30 min 0 s.
                    long ticks = DateTime.Now.Ticks - m_imageAcquisitionStartTime.Ticks;
                    remainingDuration = new TimeSpan(ticks * (m_totalCuts - m_actualCuts));
                    m_imageAcquisitionStartTime = DateTime.Now;
                }

                return remainingDuration;
            }
        }

        private void UpdateControlData()
        {
            this.TotalCuts.Text = m_totalCuts.ToString();
            this.ActualCuts.Text = m_actualCuts.ToString();
            this.FeedIncrement.Text = m_feedIncrement.ToString();
            this.TotalFeed.Text = this.TotalFeedString;
            this.ActualFeed.Text = m_actualFeed.ToString();
            this.CuttingSpeed.Text = m_cuttingSpeed.ToString();

            // RemainingDuration must be read before ActualDuration. On the first cut,
            // RemainingDuration still times the cut from the idle clock, and only then does
            // ActualDuration start the series clock.
            TimeSpan remainingDuration = RemainingDuration;
            this.RemainingHours.Text = remainingDuration.Hours.ToString();
            this.RemainingMinutes.Text = remainingDuration.Minutes.ToString();
            this.RemainingSeconds.Text = remainingDuration.Seconds.ToString();

            // Estimated total is the time elapsed plus the time remaining; only the Hours, Minutes
            // and Seconds parts of each TimeSpan are written to the labels.
            TimeSpan actualDuration = ActualDuration + remainingDuration;
            this.DurationHours.Text = actualDuration.Hours.ToString();
            this.DurationMinutes.Text = actualDuration.Minutes.ToString();
            this.DurationSeconds.Text = actualDuration.Seconds.ToString();

            // Skipped while the total is zero so no division by zero occurs; e.g. 40 of 100 cuts
            // sets the bar to 40.
            if (m_totalCuts > 0)
            {
                this.m_OperationProgress.Value = (int)(((float)m_actualCuts / (float)m_totalCuts) * 100.0f);
            }
        }

        private void RegisterForMicrotomeData()
        {
            // Each registered node's change raises UpdateEvent, which runs OnUpdateObserver.
            m_Observer = SubjectManager.CreateObserver("EFIC_Setup");
            m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ScanState);
            m_Observer.Register(ServerStateNode_Root.Instance.Microtome.ActualCuts);
            m_Observer.Register(ServerStateNode_Root.Instance.Microtome.ActualFeed);
            m_Observer.Register(ServerStateNode_Root.Instance.Microtome.CuttingSpeed);
            m_Observer.Register(ServerStateNode_Root.Instance.Microtome.FeedIncrement);
            m_Observer.Register(ServerStateNode_Root.Instance.Microtome.TotalCuts);
            m_Observer.Register(ServerStateNode_Root.Instance.Microtome.IsConnected);
            m_Observer.Register(ServerStateNode_Root.Instance.Microtome.UpdateCounter);
            m_Observer.Register(ServerStateNode_Root.Instance.Microtome.UnexpectedSetting);
            m_isRegistered = true;
        }

        /// <summary>
        /// Removes the same nodes that RegisterForMicrotomeData added; it is called from both
        /// OnExitStep and OnClosing.
        /// </summary>
        private void UnRegisterForMicrotomeData()
        {
            if( m_isRegistered )
            {
                m_Observer.UnRegister(ServerStateNode_Root.Instance.Acquire.ScanState);
                m_Observer.UnRegister(ServerStateNode_Root.Instance.Microtome.ActualCuts);
                m_Observer.UnRegister(ServerStateNode_Root.Instance.Microtome.ActualFeed);
                m_Observer.UnRegister(ServerStateNode_Root.Instance.Microtome.CuttingSpeed);
                m_Observer.UnRegister(ServerStateNode_Root.Instance.Microtome.FeedIncrement);
                m_Observer.UnRegister(ServerStateNode_Root.Instance.Microtome.TotalCuts);
                m_Observer.UnRegister(ServerStateNode_Root.Instance.Microtome.IsConnected);
                m_Observer.UnRegister(ServerStateNode_Root.Instance.Microtome.UpdateCounter);
                m_Observer.UnRegister(ServerStateNode_Root.Instance.Microtome.UnexpectedSetting);
            }
        }

        private void OnUpdateObserver( object source, System.EventArgs e )
        {
            // Any notification that includes a connection change is dropped entirely, without
            // reading values or refreshing the controls.
            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Microtome.IsConnected))
            {
                return;
            }

            bool unExpectedChange = false;
            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Microtome.UnexpectedSetting))
            {
                unExpectedChange = ServerStateNode_Root.Instance.Microtome.UnexpectedSetting.Get();
            }

            // An unexpected microtome setting ends the run: the user is told, then OnClosing stops
            // the machine and unsubscribes before any values are read.
            if (unExpectedChange)
            {
                RALVONOMessageBox.Show("A Microtome parameter has changed in an unexpected way.  Please stop the microtome and restart the cutting and the Wizard to continue image acquisition.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                OnClosing();
                return;
            }

            // Each pair saves the old value before fetching the new one, so the duration
            // properties can compare m_actualCuts with m_lastActualCuts.
            m_lastFeedIncrement = m_feedIncrement;
            m_feedIncrement = ServerStateNode_Root.Instance.Microtome.FeedIncrement.Get();

            m_lastTotalCuts = m_totalCuts;
            m_totalCuts = ServerStateNode_Root.Instance.Microtome.TotalCuts.Get();

            m_lastCuttingSpeed = m_cuttingSpeed;
            m_cuttingSpeed = ServerStateNode_Root.Instance.Microtome.CuttingSpeed.Get();

            m_lastActualCuts = m_actualCuts;
            m_actualCuts = ServerStateNode_Root.Instance.Microtome.ActualCuts.Get();            

            m_lastActualFeed = m_actualFeed;
            m_actualFeed = ServerStateNode_Root.Instance.Microtome.ActualFeed.Get();

            if (m_lastActualCuts != m_actualCuts)
            {
                ProgressLabel.Text = "Cutting...";
            }

            // Runs after all five values are read, so the labels and the estimate use one
            // consistent set.
            UpdateControlData();

            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ScanState))
            {
                EScanState scanState = (EScanState)ServerStateNode_Root.Instance.Acquire.ScanState.Get();
                // The success message appears only when the scan state itself changed to idle and
                // the actual cut count equals the total.
                if (ExperimentCompleted && scanState == EScanState.eScanIdle)
                {
                    string message = "The experiment has completed.";
                    RALVONOMessageBox.Show(message, "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        /// <summary>
        /// Registration comes first so no update is missed once capture starts. Reading
        /// CurrentExperimentID may create the experiment; the later read reuses the cached id.
        /// </summary>
        public override void OnShowStep()
        {
			RegisterForMicrotomeData();

            if (CurrentExperimentID != 0)
            {
                // DwellTime is formatted with one decimal, e.g. 0.5 at the default zoom.
                string message = string.Format("{0}\n{1} {2} {3}\n\n{4}", "Make sure the triggering time is set to maximum (25 secs)", "and the dwelling time is set to", DwellTime.ToString("0.0"), "secs at the microtome control box.", "Please check RETRACT state for correct knife start position in the next experiment");
                RALVONOMessageBox.Show(message, "Please Check Setup", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                // The capture factor is zoom times objective, 0.4473 with the defaults.
                ServerCommands.CaptureImagesWithCuttingMachine((uint)this.CurrentExperimentID, ZoomValue * ObjectiveValue);
            }
            else
            {
                // Reached when no experiment could be created; the step stops the machine and
                // unsubscribes.
                RALVONOMessageBox.Show("An internal error has occurred.  Please restart the Application", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                OnClosing();
            }
        }
		
		/// <summary>
		/// Stopping the cutting machine comes before unsubscribing.
		/// </summary>
		public override void OnExitStep()
		{
            ServerCommands.StopCuttingMachine();
			UnRegisterForMicrotomeData();
		}

        /// <summary>
        /// Closing goes ahead silently once the run is complete; otherwise choosing Cancel in the
        /// dialog keeps the step open.
        /// </summary>
        public override void ConfirmStepClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!this.ExperimentCompleted)
            {
                string message = "The experiment is not yet complete.  Are you sure that you want to stop?";
                e.Cancel = (DialogResult.Cancel == RALVONOMessageBox.Show(message, "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1));
            }
        }

        public override void OnClosing()
        {
            ServerCommands.StopCuttingMachine();
            UnRegisterForMicrotomeData();
        }

        /// <summary>
        /// Linear in zoom: 0.5 s at zoom 0.71, rising by 3.5 s for every 10.79 of zoom, so zoom
        /// 11.5 gives 0.5 + 3.5 = 4.0 s.
        /// </summary>
        private double DwellTime
        {
            get
            {
                double a3_5dt = 3.5;
                double a10_79dt = 10.79;
                double slope_dt = a3_5dt / a10_79dt;
                return 0.5 + slope_dt * (ZoomValue - 0.71);
            }
        }

		/// <summary>
		/// True before any data arrives as well, because both counts start at 0.
		/// </summary>
		private bool ExperimentCompleted
		{
			get{ return m_totalCuts == m_actualCuts; }
        }

        /// <summary>
        /// Returns 0 when no experiment is returned or a DMException is thrown;
        /// SubjectManager.Update runs only after a successful creation.
        /// </summary>
        private int CreateNewExperiment()
        {
            int experimentId = 0;
            try
            {
                DMExperiment experiment = DMExperiment.CreateNewExperiment("new 3D Wizard");
                if (null == experiment)
                {
                    return 0;
                }

                experimentId = experiment.ElementID;

                SubjectManager.Update();

            }
            catch (DMException)
            {
                experimentId = 0;
            }

            return experimentId;
        }


        private void InitialiseViewer()
        {
            this.Viewer = new ViewerControlDouble(EProcessViewerFlags.None);
            this.Viewer.DisplayMode = EnumDisplayMode.eSingleLeft;
            this.SlicingPanel.Controls.Add(Viewer);
            this.Viewer.BackColor = System.Drawing.Color.Black;

            // Place the viewer below and to the right of the Panel with the cutting settings
            // and above the progress bar
            int gap = 20;
            this.Viewer.Location = new System.Drawing.Point(KnifePanel.Right + gap, ProgressLabel.Bottom + gap);
            this.Viewer.Name = "EficViewer";

            // With the designer sizes: KnifePanel.Right is 10 + 235 = 245, so the x position is
            // 265. ProgressLabel.Bottom is 15 + 20 = 35, so y is 55. The width is the client width
            // minus 285, which is 491 for a client width of 776.
            int viewerWidth = SlicingPanel.ClientSize.Width - (KnifePanel.Right + (2 * gap));
            // Ends level with the bottom of ConditionsPanel: (295 + 129) − 55 = 369 pixels.
            int viewerHeight = ConditionsPanel.Bottom - (ProgressLabel.Bottom + gap);
            this.Viewer.Size = new System.Drawing.Size(viewerWidth, viewerHeight);
        }
		#endregion
	}
}
