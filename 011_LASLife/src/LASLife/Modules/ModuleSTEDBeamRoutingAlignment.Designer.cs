using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using BRABETIX;

using SoftwarePatterns;
using GUISubject;
using HWServerConnection;

using TaldeVel;

using VelmeTro.GUI;
using CommonDataStructures;

using ChartControl;

namespace LASLife.Modules
{
	/// <summary>
	/// Dialog for the STED beam routing alignment.
	/// </summary>
	public class ModuleSTEDBeamRoutingAlignment : LMSForm
	{
		private enum eBeamroutingState
		{   
			STED_BEAM_ROUTING_STATE_IDLE         = 0,
			STED_BEAM_ROUTING_STATE_START_GRID   = 1,
			STED_BEAM_ROUTING_STATE_START_FINE_X = 2,
			STED_BEAM_ROUTING_STATE_START_FINE_Y = 3,
			STED_BEAM_ROUTING_STATE_FOUND_X      = 4,
			STED_BEAM_ROUTING_STATE_FOUND_Y      = 5,
			STED_BEAM_ROUTING_STATE_COMPLETED    = 6,
			STED_BEAM_ROUTING_STATE_FAILED_HW       = 7,
			STED_BEAM_ROUTING_STATE_FAILED_GRID     = 8,
			STED_BEAM_ROUTING_STATE_FAILED_FINE_X   = 9,
			STED_BEAM_ROUTING_STATE_FAILED_FINE_Y   = 10,
			STED_BEAM_ROUTING_STATE_QUADRATICEXC     = 11,
			STED_BEAM_ROUTING_STATE_NOT_NECESSARY    = 12,
			STED_BEAM_ROUTING_STATE_FAILED_RESULT    = 13,	
			STED_BEAM_ROUTING_STATE_LOW_POWER        = 14,	
		}
		private		bool	m_bStartAlignment = true;

		private IObserver m_Observer;
		private LMSPictureBox IntensityDistributionPicBox;
		private LMSLabel lmsLabel1;
		private RALVONOChartControl FineXChart;
		private LMSLabel lmsLabel2;
		private LMSLabel lmsLabel3;
		private RALVONOChartControl FineYChart;
		private LMSLabel lmsLabel4;
		private RALVONOTextBox SummaryTextBox;
		private LMSButton DoneButton;
		private System.Windows.Forms.Timer m_UITimer;
		private int	m_State;
		private System.Drawing.Bitmap m_CoarseIntensityBmp;
		private int m_CoarseIntensityFormat;
		private int m_IntensityBeforeAlignment;
		private int m_IntensityAfterAlignment;
		private int m_NumFineSamplesX;
		private int m_NumFineSamplesY;
		private LMSLabel m_BlinkLabel;
		private int	m_BlinkIndex;
		private bool m_bUp = true;
		private LineGraph m_FineXGraph;
		private ArrayList m_FineXGraphArray;
		private LineGraph m_FineYGraph;
    private LMSLabel SamplingCoarseIntensityLabel;
    private LMSLabel SampleFineXIntensityLabel;
    private LMSLabel SampleFineYIntensityLabel;
    private RALVONOPanel lmsPanelServiceInformation;
		private ArrayList m_FineYGraphArray;

		public ModuleSTEDBeamRoutingAlignment()
		{
			m_Observer = SubjectManager.CreateObserver("ModuleSTEDBeamRoutingAlignment");

			InitializeComponent();
			InitModule();

			m_Observer.UpdateEvent += new ObserverUpdateHandler(m_Observer_UpdateEvent);
			m_Observer.Register (ServerStateNode_Root.Instance.Confocal.STEDDefinition.BeamRoutingAlignment_Data);
			m_Observer.Register (ServerStateNode_Root.Instance.Confocal.STEDDefinition.BeamRoutingAlignment_StatusID);

			m_BlinkLabel = SamplingCoarseIntensityLabel;

			m_UITimer		= new System.Windows.Forms.Timer();
			m_UITimer.Tick += new EventHandler(this.m_UITimer_Tick);
			m_UITimer.Interval = 100;
			m_UITimer.Start();

			SummaryTextBox.ScrollBars = ScrollBars.Vertical;
		}
		

		/// <summary>
		/// Initialise module.
		/// </summary>
		private void InitModule()
		{
			Name = "ModuleSTEDBeamRoutingAlignment";
			// Service Mode
			if (SoftwarePatterns.DebugSwitches.bServiceMode == false)
			{
				lmsPanelServiceInformation.Visible = false;
				this.Height = 210;
			}
			this.CenterToScreen();
		}
		#region Win Controls

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ModuleSTEDBeamRoutingAlignment));
			this.IntensityDistributionPicBox = new VelmeTro.GUI.LMSPictureBox();
			this.lmsLabel1 = new VelmeTro.GUI.LMSLabel();
			this.FineXChart = new ChartControl.RALVONOChartControl();
			this.lmsLabel2 = new VelmeTro.GUI.LMSLabel();
			this.lmsLabel3 = new VelmeTro.GUI.LMSLabel();
			this.FineYChart = new ChartControl.RALVONOChartControl();
			this.lmsLabel4 = new VelmeTro.GUI.LMSLabel();
			this.SummaryTextBox = new VelmeTro.GUI.RALVONOTextBox();
			this.DoneButton = new VelmeTro.GUI.LMSButton();
			this.SamplingCoarseIntensityLabel = new VelmeTro.GUI.LMSLabel();
			this.SampleFineXIntensityLabel = new VelmeTro.GUI.LMSLabel();
			this.SampleFineYIntensityLabel = new VelmeTro.GUI.LMSLabel();
			this.lmsPanelServiceInformation = new VelmeTro.GUI.RALVONOPanel();
			((System.ComponentModel.ISupportInitialize)(this.MinimizeBtnBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.MaximizeBtnBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.CloseBtnBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.IntensityDistributionPicBox)).BeginInit();
			this.lmsPanelServiceInformation.SuspendLayout();
			this.SuspendLayout();
			// 
			// MinimizeBtnBox
			// 
			this.MinimizeBtnBox.Location = new System.Drawing.Point(377, 5);
			this.MinimizeBtnBox.Visible = false;
			// 
			// MaximizeBtnBox
			// 
			this.MaximizeBtnBox.Location = new System.Drawing.Point(394, 5);
			this.MaximizeBtnBox.Visible = false;
			// 
			// CloseBtnBox
			// 
			this.CloseBtnBox.Location = new System.Drawing.Point(411, 5);
			this.CloseBtnBox.Visible = false;
			// 
			// IntensityDistributionPicBox
			// 
			this.IntensityDistributionPicBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.IntensityDistributionPicBox.LMSContextMenu = null;
			this.IntensityDistributionPicBox.Location = new System.Drawing.Point(12, 24);
			this.IntensityDistributionPicBox.Name = "IntensityDistributionPicBox";
			this.IntensityDistributionPicBox.Size = new System.Drawing.Size(64, 64);
			this.IntensityDistributionPicBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.IntensityDistributionPicBox.TabIndex = 7;
			this.IntensityDistributionPicBox.TabStop = false;
			// 
			// lmsLabel1
			// 
			this.lmsLabel1.AutoSize = true;
			this.lmsLabel1.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.lmsLabel1.BorderVisible = false;
			this.lmsLabel1.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsLabel1.LMSContextMenu = null;
			this.lmsLabel1.Location = new System.Drawing.Point(9, 0);
			this.lmsLabel1.Name = "lmsLabel1";
			this.lmsLabel1.Size = new System.Drawing.Size(175, 13);
			this.lmsLabel1.TabIndex = 8;
			this.lmsLabel1.Text = "1st Step: Coarse Intensity Distribution";
			// 
			// FineXChart
			// 
			this.FineXChart.ActivRanger = false;
			this.FineXChart.ActivZoom = false;
			this.FineXChart.AutoScalingType = ChartControl.EAutoScalingType.eAuto_x | ChartControl.EAutoScalingType.eAuto_y;
			this.FineXChart.AxisLineColor = System.Drawing.Color.Black;
			this.FineXChart.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.FineXChart.ChartBackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.FineXChart.ChartName = "";
			this.FineXChart.ChartNameTextColor = System.Drawing.SystemColors.Control;
			this.FineXChart.CrossPoint = ((System.Drawing.PointF)(resources.GetObject("FineXChart.CrossPoint")));
			this.FineXChart.DescTextColor = System.Drawing.Color.Black;
			this.FineXChart.DrawZAxis = false;
			this.FineXChart.FontDescText = new System.Drawing.Font("UniversCond", 8.249999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FineXChart.FontLabelText = new System.Drawing.Font("UniversCond", 8.249999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FineXChart.ForeColor = System.Drawing.SystemColors.WindowText;
			this.FineXChart.GridColor = System.Drawing.Color.DarkGray;
			this.FineXChart.HasCrossMarkerTooltip = false;
			this.FineXChart.HScroll = null;
			this.FineXChart.LabelTextColor = System.Drawing.Color.Black;
			this.FineXChart.RALVONOContextMenu = null;
			this.FineXChart.Location = new System.Drawing.Point(9, 136);
			this.FineXChart.Name = "FineXChart";
			this.FineXChart.RangePos1 = ((System.Drawing.PointF)(resources.GetObject("FineXChart.RangePos1")));
			this.FineXChart.RangePos2 = ((System.Drawing.PointF)(resources.GetObject("FineXChart.RangePos2")));
			this.FineXChart.ScalingDialog = true;
			this.FineXChart.ShowLineGraphPoints = false;
			this.FineXChart.Size = new System.Drawing.Size(369, 162);
			this.FineXChart.TabIndex = 9;
			this.FineXChart.Text = "Chart";
			this.FineXChart.TickColor = System.Drawing.Color.Black;
			this.FineXChart.XAxisMax = 24;
			this.FineXChart.XAxisMin = 0;
			this.FineXChart.XDescriptionText = "X Position";
			this.FineXChart.XScaling = ChartControl.EScalingType.eNormal;
			this.FineXChart.XUnit = "";
			this.FineXChart.XUnitText = "";
			this.FineXChart.YAxisMax = 10;
			this.FineXChart.YAxisMin = 0;
			this.FineXChart.YDescriptionText = "Intensity";
			this.FineXChart.YScaling = ChartControl.EScalingType.eNormal;
			this.FineXChart.YUnit = "";
			this.FineXChart.ZAxisMax = 10;
			this.FineXChart.ZAxisMin = 0;
			this.FineXChart.ZoomXAxisMax = 0;
			this.FineXChart.ZoomXAxisMin = 0;
			this.FineXChart.ZoomYAxisMax = 0;
			this.FineXChart.ZoomYAxisMin = 0;
			this.FineXChart.ZScaling = ChartControl.EScalingType.eNormal;
			// 
			// lmsLabel2
			// 
			this.lmsLabel2.AutoSize = true;
			this.lmsLabel2.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.lmsLabel2.BorderVisible = false;
			this.lmsLabel2.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsLabel2.LMSContextMenu = null;
			this.lmsLabel2.Location = new System.Drawing.Point(9, 111);
			this.lmsLabel2.Name = "lmsLabel2";
			this.lmsLabel2.Size = new System.Drawing.Size(173, 13);
			this.lmsLabel2.TabIndex = 10;
			this.lmsLabel2.Text = "2nd Step: Fine Intensity Distribution X";
			// 
			// lmsLabel3
			// 
			this.lmsLabel3.AutoSize = true;
			this.lmsLabel3.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.lmsLabel3.BorderVisible = false;
			this.lmsLabel3.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsLabel3.LMSContextMenu = null;
			this.lmsLabel3.Location = new System.Drawing.Point(6, 306);
			this.lmsLabel3.Name = "lmsLabel3";
			this.lmsLabel3.Size = new System.Drawing.Size(171, 13);
			this.lmsLabel3.TabIndex = 12;
			this.lmsLabel3.Text = "3rd Step: Fine Intensity Distribution Y";
			// 
			// FineYChart
			// 
			this.FineYChart.ActivRanger = false;
			this.FineYChart.ActivZoom = false;
			this.FineYChart.AutoScalingType = ChartControl.EAutoScalingType.eAuto_x | ChartControl.EAutoScalingType.eAuto_y;
			this.FineYChart.AxisLineColor = System.Drawing.Color.Black;
			this.FineYChart.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.FineYChart.ChartBackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.FineYChart.ChartName = "";
			this.FineYChart.ChartNameTextColor = System.Drawing.SystemColors.Control;
			this.FineYChart.CrossPoint = ((System.Drawing.PointF)(resources.GetObject("FineYChart.CrossPoint")));
			this.FineYChart.DescTextColor = System.Drawing.Color.Black;
			this.FineYChart.DrawZAxis = false;
			this.FineYChart.FontDescText = new System.Drawing.Font("UniversCond", 8.249999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FineYChart.FontLabelText = new System.Drawing.Font("UniversCond", 8.249999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FineYChart.ForeColor = System.Drawing.SystemColors.WindowText;
			this.FineYChart.GridColor = System.Drawing.Color.DarkGray;
			this.FineYChart.HasCrossMarkerTooltip = false;
			this.FineYChart.HScroll = null;
			this.FineYChart.LabelTextColor = System.Drawing.Color.Black;
			this.FineYChart.RALVONOContextMenu = null;
			this.FineYChart.Location = new System.Drawing.Point(9, 327);
			this.FineYChart.Name = "FineYChart";
			this.FineYChart.RangePos1 = ((System.Drawing.PointF)(resources.GetObject("FineYChart.RangePos1")));
			this.FineYChart.RangePos2 = ((System.Drawing.PointF)(resources.GetObject("FineYChart.RangePos2")));
			this.FineYChart.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.FineYChart.ScalingDialog = true;
			this.FineYChart.ShowLineGraphPoints = false;
			this.FineYChart.Size = new System.Drawing.Size(366, 162);
			this.FineYChart.TabIndex = 11;
			this.FineYChart.Text = "Chart";
			this.FineYChart.TickColor = System.Drawing.Color.Black;
			this.FineYChart.XAxisMax = 24;
			this.FineYChart.XAxisMin = 0;
			this.FineYChart.XDescriptionText = "Y Position";
			this.FineYChart.XScaling = ChartControl.EScalingType.eNormal;
			this.FineYChart.XUnit = "";
			this.FineYChart.XUnitText = "";
			this.FineYChart.YAxisMax = 10;
			this.FineYChart.YAxisMin = 0;
			this.FineYChart.YDescriptionText = "Intensity";
			this.FineYChart.YScaling = ChartControl.EScalingType.eNormal;
			this.FineYChart.YUnit = "";
			this.FineYChart.ZAxisMax = 10;
			this.FineYChart.ZAxisMin = 0;
			this.FineYChart.ZoomXAxisMax = 0;
			this.FineYChart.ZoomXAxisMin = 0;
			this.FineYChart.ZoomYAxisMax = 0;
			this.FineYChart.ZoomYAxisMin = 0;
			this.FineYChart.ZScaling = ChartControl.EScalingType.eNormal;
			// 
			// lmsLabel4
			// 
			this.lmsLabel4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this.lmsLabel4.AutoSize = true;
			this.lmsLabel4.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.lmsLabel4.BorderVisible = false;
			this.lmsLabel4.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsLabel4.LMSContextMenu = null;
			this.lmsLabel4.Location = new System.Drawing.Point(19, 547);
			this.lmsLabel4.Name = "lmsLabel4";
			this.lmsLabel4.Size = new System.Drawing.Size(50, 13);
			this.lmsLabel4.TabIndex = 16;
			this.lmsLabel4.Text = "Summary";
			// 
			// SummaryTextBox
			// 
			this.SummaryTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this.SummaryTextBox.AutoSubmit = false;
			this.SummaryTextBox.BackColor = System.Drawing.Color.White;
			this.SummaryTextBox.Border = true;
			this.SummaryTextBox.BorderColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.SummaryTextBox.BorderColorTop = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(39)), ((System.Byte)(46)));
			this.SummaryTextBox.ColorSignalIfSubmitted = true;
			this.SummaryTextBox.Font = new System.Drawing.Font("Arial", 8F);
			this.SummaryTextBox.ForeColor = System.Drawing.Color.Black;
			this.SummaryTextBox.LMSContextMenu = null;
			this.SummaryTextBox.Location = new System.Drawing.Point(22, 572);
			this.SummaryTextBox.Multiline = true;
			this.SummaryTextBox.Name = "SummaryTextBox";
			this.SummaryTextBox.SignalColor = System.Drawing.Color.FromArgb(((System.Byte)(166)), ((System.Byte)(68)), ((System.Byte)(41)));
			this.SummaryTextBox.SignalInterval = 100;
			this.SummaryTextBox.Size = new System.Drawing.Size(275, 119);
			this.SummaryTextBox.SubmitInterval = 2000;
			this.SummaryTextBox.SubmitTextOnLostFocus = true;
			this.SummaryTextBox.TabIndex = 17;
			// 
			// DoneButton
			// 
			this.DoneButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this.DoneButton.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.DoneButton.CornerType = VelmeTro.GUI.RoundedCorner.NONE;
			this.DoneButton.Enabled = false;
			this.DoneButton.FixAlignment = false;
			this.DoneButton.FixButtonSize = VelmeTro.GUI.ButtonSize.MIDDLE;
			this.DoneButton.Font = new System.Drawing.Font("UniversCond", 10F);
			this.DoneButton.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.DoneButton.LMSContextMenu = null;
			this.DoneButton.Location = new System.Drawing.Point(303, 650);
			this.DoneButton.Name = "DoneButton";
			this.DoneButton.SecondTextLine = "";
			this.DoneButton.Size = new System.Drawing.Size(94, 35);
			this.DoneButton.TabIndex = 18;
			this.DoneButton.Text = "Done";
			this.DoneButton.UseVisualStyleBackColor = false;
			this.DoneButton.Valid = false;
			this.DoneButton.Click += new System.EventHandler(this.DoneButton_Click);
			// 
			// SamplingCoarseIntensityLabel
			// 
			this.SamplingCoarseIntensityLabel.AutoSize = true;
			this.SamplingCoarseIntensityLabel.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.SamplingCoarseIntensityLabel.BorderVisible = false;
			this.SamplingCoarseIntensityLabel.Font = new System.Drawing.Font("UniversCond", 8F);
			this.SamplingCoarseIntensityLabel.LMSContextMenu = null;
			this.SamplingCoarseIntensityLabel.Location = new System.Drawing.Point(96, 49);
			this.SamplingCoarseIntensityLabel.Name = "SamplingCoarseIntensityLabel";
			this.SamplingCoarseIntensityLabel.Size = new System.Drawing.Size(177, 13);
			this.SamplingCoarseIntensityLabel.TabIndex = 19;
			this.SamplingCoarseIntensityLabel.Text = "Sample coarse intensity distribution ...";
			this.SamplingCoarseIntensityLabel.Visible = false;
			// 
			// SampleFineXIntensityLabel
			// 
			this.SampleFineXIntensityLabel.AutoSize = true;
			this.SampleFineXIntensityLabel.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.SampleFineXIntensityLabel.BorderVisible = false;
			this.SampleFineXIntensityLabel.Font = new System.Drawing.Font("UniversCond", 8F);
			this.SampleFineXIntensityLabel.LMSContextMenu = null;
			this.SampleFineXIntensityLabel.Location = new System.Drawing.Point(132, 191);
			this.SampleFineXIntensityLabel.Name = "SampleFineXIntensityLabel";
			this.SampleFineXIntensityLabel.Size = new System.Drawing.Size(175, 13);
			this.SampleFineXIntensityLabel.TabIndex = 20;
			this.SampleFineXIntensityLabel.Text = "Sample fine intensity distribution (X) ...";
			this.SampleFineXIntensityLabel.Visible = false;
			// 
			// SampleFineYIntensityLabel
			// 
			this.SampleFineYIntensityLabel.AutoSize = true;
			this.SampleFineYIntensityLabel.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.SampleFineYIntensityLabel.BorderVisible = false;
			this.SampleFineYIntensityLabel.Font = new System.Drawing.Font("UniversCond", 8F);
			this.SampleFineYIntensityLabel.LMSContextMenu = null;
			this.SampleFineYIntensityLabel.Location = new System.Drawing.Point(132, 377);
			this.SampleFineYIntensityLabel.Name = "SampleFineYIntensityLabel";
			this.SampleFineYIntensityLabel.Size = new System.Drawing.Size(175, 13);
			this.SampleFineYIntensityLabel.TabIndex = 21;
			this.SampleFineYIntensityLabel.Text = "Sample fine intensity distribution (Y) ...";
			this.SampleFineYIntensityLabel.Visible = false;
			// 
			// lmsPanelServiceInformation
			// 
			this.lmsPanelServiceInformation.ControlAlignment = VelmeTro.Drawing.EnumControlAlignment.Center;
			this.lmsPanelServiceInformation.Controls.Add(this.SampleFineYIntensityLabel);
			this.lmsPanelServiceInformation.Controls.Add(this.SampleFineXIntensityLabel);
			this.lmsPanelServiceInformation.Controls.Add(this.SamplingCoarseIntensityLabel);
			this.lmsPanelServiceInformation.Controls.Add(this.lmsLabel3);
			this.lmsPanelServiceInformation.Controls.Add(this.FineYChart);
			this.lmsPanelServiceInformation.Controls.Add(this.lmsLabel2);
			this.lmsPanelServiceInformation.Controls.Add(this.lmsLabel1);
			this.lmsPanelServiceInformation.Controls.Add(this.IntensityDistributionPicBox);
			this.lmsPanelServiceInformation.Controls.Add(this.FineXChart);
			this.lmsPanelServiceInformation.CornerStyle = VelmeTro.GUI.RALVONOPanel.CornerStyles.NONE;
			this.lmsPanelServiceInformation.LMSContextMenu = null;
			this.lmsPanelServiceInformation.Location = new System.Drawing.Point(22, 35);
			this.lmsPanelServiceInformation.Name = "lmsPanelServiceInformation";
			this.lmsPanelServiceInformation.Size = new System.Drawing.Size(391, 493);
			this.lmsPanelServiceInformation.TabIndex = 22;
			this.lmsPanelServiceInformation.XYOffset = new System.Drawing.Point(0, 0);
			// 
			// ModuleSTEDBeamRoutingAlignment
			// 
			this.ClientSize = new System.Drawing.Size(432, 728);
			this.ControlBox = false;
			this.Controls.Add(this.lmsPanelServiceInformation);
			this.Controls.Add(this.lmsLabel4);
			this.Controls.Add(this.SummaryTextBox);
			this.Controls.Add(this.DoneButton);
			this.FontCaption = new System.Drawing.Font("UniversCond", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ModuleSTEDBeamRoutingAlignment";
			this.Resizeable = false;
			this.ShowInTaskbar = false;
			this.Text = "STED Beamrouting Alignment";
			this.Controls.SetChildIndex(this.DoneButton, 0);
			this.Controls.SetChildIndex(this.SummaryTextBox, 0);
			this.Controls.SetChildIndex(this.lmsLabel4, 0);
			this.Controls.SetChildIndex(this.lmsPanelServiceInformation, 0);
			this.Controls.SetChildIndex(this.MinimizeBtnBox, 0);
			this.Controls.SetChildIndex(this.MaximizeBtnBox, 0);
			this.Controls.SetChildIndex(this.CloseBtnBox, 0);
			((System.ComponentModel.ISupportInitialize)(this.MinimizeBtnBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.MaximizeBtnBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.CloseBtnBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.IntensityDistributionPicBox)).EndInit();
			this.lmsPanelServiceInformation.ResumeLayout(false);
			this.lmsPanelServiceInformation.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void DoneButton_Click(object sender, System.EventArgs e)
		{
      Dispose();
		}

		#region dispose

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (m_Observer != null)
			{
				m_Observer.Dispose();
				m_Observer = null;
			}
      if (disposing)
      {
        m_UITimer.Dispose();
      }
			base.Dispose (disposing);
		}
		#endregion


		#region private methods

		private void StopScanning ()
		{
			if ((EScanState)ServerStateNode_Root.Instance.Acquire.ScanState.Get() != EScanState.eScanIdle)
			{
				Command_StopAcquiring command = new Command_StopAcquiring ();
				command.Do();
			}
		}

		private void EnableSTEDMode (bool enable)
		{
			uint nActivate = 0;

			CommandScanner_ActivateSTED command;
			command = new CommandScanner_ActivateSTED();
			if (enable)
				nActivate = 1;

			command.Activate = nActivate;
			// Send the command to the Server.
			command.Do();

		}

		private bool CheckMPLaser ()
		{
			bool bDODetected = true;

			foreach (ServerStateNode_Laser lsrNode in ServerStateNode_Root.Instance.Confocal.LaserList)
			{
				bool	bPowerState	= (bool)lsrNode.PowerState.Get();
				bool	bShutterState	= (bool)lsrNode.ShutterState.Get();
				int		nType	= (int)lsrNode.LaserType.Get();
				// MP laser
				if (nType == 50)
				{
					if (!(bool)lsrNode.IsComPortReady.Get())
					{
						SignalCompleted("MP Laser: ");
						SignalCompleted("ctrl. communication failure (connection to laser)");
						bDODetected = false;
					}
					if (!bShutterState)
					{
						if (bDODetected == false)
						{
							SignalCompleted(" / ");
						}
						else
						{
							SignalCompleted("MP Laser: ");
						}
						SignalCompleted("shutter not open");
						bDODetected = false;
					}
					if ((bool)lsrNode.WarmingUp.Get())
					{
						if (bDODetected == false)
						{
							SignalCompleted(" / ");
						}
						else
						{
							SignalCompleted("MP Laser: ");
						}
						SignalCompleted("not warmed up");
						bDODetected = false;
					}
					if (!(bool)lsrNode.IsPulsing.Get())
					{
						if (bDODetected == false)
						{
							SignalCompleted(" / ");
						}
						else
						{
							SignalCompleted("MP Laser: ");
						}
						SignalCompleted("not pulsing");

						bDODetected = false;
					}
					if (bDODetected == false)
					{
						SignalCompleted("\r\n");
					}
				}
			}
			return bDODetected;
		}


		#endregion private methods

		#region callback Methods

		private void m_UITimer_Tick(object sender, System.EventArgs e)
		{
			m_BlinkLabel.Visible = true;
			m_BlinkLabel.Update();

			if (m_bStartAlignment)
			{
				m_State = (int)eBeamroutingState.STED_BEAM_ROUTING_STATE_IDLE;
				m_BlinkIndex = 0;
				m_UITimer.Interval = 160;
				m_bStartAlignment = false;
				// check the MP laser before starting
				if(CheckMPLaser() == false)
					return;
				// Stop any scanning operations before 
				StopScanning();
				DialogResult dlgResult = RALVONOMessageBox.Show("Are you sure the system has been on for at least 1 hour?","System Uptime", 
					MessageBoxButtons.OKCancel,MessageBoxIcon.Exclamation);
				if(dlgResult == DialogResult.OK)
				{
					bool				bIsSTEDActive = false;
					bIsSTEDActive = (bool)ServerStateNode_Root.Instance.Confocal.STEDDefinition.IsSTEDActive.Get ();
					// switch on STED View Mode
					if(bIsSTEDActive == false)
						EnableSTEDMode(true);
					CommandScanner_STED_BeamroutingAlignment command;
					command = new CommandScanner_STED_BeamroutingAlignment ();
					// Send the command to the Server.
					command.Do();
				}
				else
				{
					SignalCompleted("Uptime not reached.");
				}
			}

			double dr = -23.5 * (double)m_BlinkIndex + 212;
			double dg = -23.4 * (double)m_BlinkIndex + 211;
			double db = -22.6 * (double)m_BlinkIndex + 204;
			if(dr > 255)
				dr = 255;
			if(dg > 255)
				dg = 255;
			if(db > 255)
				db = 255;

			m_BlinkLabel.ForeColor = System.Drawing.Color.FromArgb (Convert.ToInt32 (dr),Convert.ToInt32 (dg), Convert.ToInt32 (db));

			if(m_bUp == true)
			{
				m_BlinkIndex++;
				if(m_BlinkIndex == 10)
				{
					m_bUp = false;
					m_BlinkIndex--;
				}
			}
			else
			{
				m_BlinkIndex--;
				if(m_BlinkIndex < 0)
				{
					m_bUp = true;
					m_BlinkIndex++;
				}
			}
		}

		private void m_Observer_UpdateEvent(object source, EventArgs e)
		{
			int			tempState;
			int			tempValue;
			PointF		graphPoint;
			PointF		graphPointStart;
			PointF		graphPointEnd;

			// Wait for BeamRoutingAlignment_StatusID change
			if (m_Observer.HasEntryChanged (ServerStateNode_Root.Instance.Confocal.STEDDefinition.BeamRoutingAlignment_StatusID))
			{
				tempState = (int)ServerStateNode_Root.Instance.Confocal.STEDDefinition.BeamRoutingAlignment_StatusID.Get ();
				int	nState = (tempState >> 28) & 0x0000000F;
				switch (nState)
				{
					case (int)eBeamroutingState.STED_BEAM_ROUTING_STATE_IDLE :
						m_State = nState;
						break;
					case (int)eBeamroutingState.STED_BEAM_ROUTING_STATE_START_GRID :
						m_State = nState;
						m_IntensityBeforeAlignment = tempState & 0x0FFF0000;
						m_IntensityBeforeAlignment = m_IntensityBeforeAlignment >> 16;
						m_CoarseIntensityFormat = tempState & 0x0000FFFF;
						m_CoarseIntensityBmp = new System.Drawing.Bitmap (IntensityDistributionPicBox.Width, IntensityDistributionPicBox.Height);
						ServerStateNode_Root.Instance.Confocal.STEDDefinition.BeamRoutingAlignment_StatusID.Set (-1);
						break;
					case (int)eBeamroutingState.STED_BEAM_ROUTING_STATE_START_FINE_X :
						m_State = nState;
						SamplingCoarseIntensityLabel.Visible = false;
						m_NumFineSamplesX = tempState & 0x0FFFFFFF;
						m_FineXGraph = new LineGraph();
						m_FineXGraphArray = new ArrayList();
						FineXChart.XAxisMin = 0;
						FineXChart.XAxisMax = m_NumFineSamplesX - 1;
						m_BlinkLabel = SampleFineXIntensityLabel;
						SummaryTextBox.Text += "Start fine scan x\r\n";
						ServerStateNode_Root.Instance.Confocal.STEDDefinition.BeamRoutingAlignment_StatusID.Set (-1);
						break;
					case (int)eBeamroutingState.STED_BEAM_ROUTING_STATE_START_FINE_Y :
						m_State = nState;
						SamplingCoarseIntensityLabel.Visible = false;
						SampleFineXIntensityLabel.Visible = false;
						m_NumFineSamplesY = tempState & 0x0FFFFFFF;
						m_FineYGraph = new LineGraph();
						m_FineYGraphArray = new ArrayList();
						FineYChart.XAxisMin = 0;
						FineYChart.XAxisMax = m_NumFineSamplesY - 1;
						m_BlinkLabel = SampleFineYIntensityLabel;
						SummaryTextBox.Text += "Start fine scan y\r\n";
						ServerStateNode_Root.Instance.Confocal.STEDDefinition.BeamRoutingAlignment_StatusID.Set (-1);
						break;
					case (int)eBeamroutingState.STED_BEAM_ROUTING_STATE_FOUND_X :
						m_State = nState;
						tempValue = tempState & 0x0FFFFFFF;
						graphPoint = (PointF)m_FineXGraphArray[tempValue];
						int nGraphX = System.Convert.ToInt32(graphPoint.X);
						SummaryTextBox.Text += "X pos. found: " +  nGraphX.ToString()  + "\r\n";
						SampleFineXIntensityLabel.Visible = false;
						ServerStateNode_Root.Instance.Confocal.STEDDefinition.BeamRoutingAlignment_StatusID.Set (-1);
						break;
					case (int)eBeamroutingState.STED_BEAM_ROUTING_STATE_FOUND_Y :
						m_State = nState;
						tempValue = tempState & 0x0FFFFFFF;
						graphPoint = (PointF)m_FineYGraphArray[tempValue];
						int nGraphY = System.Convert.ToInt32(graphPoint.X);
						SummaryTextBox.Text += "Y pos. found: " +  nGraphY.ToString()  + "\r\n";
						SampleFineYIntensityLabel.Visible = false;
						ServerStateNode_Root.Instance.Confocal.STEDDefinition.BeamRoutingAlignment_StatusID.Set (-1);
						break;
					case (int)eBeamroutingState.STED_BEAM_ROUTING_STATE_FAILED_GRID :
						m_State = nState;
						SignalCompleted("\r\nNo laser light detected. Beamrouting alignment failed.\r\nRestoring motor positions.\r\n");
						ServerStateNode_Root.Instance.Confocal.STEDDefinition.BeamRoutingAlignment_StatusID.Set (-1);
						break;
					case (int)eBeamroutingState.STED_BEAM_ROUTING_STATE_FAILED_HW :
						m_State = nState;
						tempValue = tempState & 0x0FFFFFFF;
						if (tempValue == 1)
						{
							SignalCompleted("\r\nBeamrouting alignment failed !(Safety Interlock activated)\r\n");
						}
						else if (tempValue == 2)
						{
							SignalCompleted("\r\nBeamrouting alignment failed !(Error in validate configuration)\r\n");
						}
						else if (tempValue == 3)
						{
							SignalCompleted("\r\nBeamrouting alignment failed !(Error in prepare configuration)\r\n");
						}
						else
						{
							SignalCompleted("\r\nBeamrouting alignment failed !(HW or MasterDiode Value not found)\r\n");
						}

						ServerStateNode_Root.Instance.Confocal.STEDDefinition.BeamRoutingAlignment_StatusID.Set (-1);
						break;
					case (int)eBeamroutingState.STED_BEAM_ROUTING_STATE_FAILED_FINE_X :
						m_State = nState;
						SignalCompleted("\r\nBeamrouting alignment failed (Fine scan x)\r\nRestoring motor positions.\r\n");
						ServerStateNode_Root.Instance.Confocal.STEDDefinition.BeamRoutingAlignment_StatusID.Set (-1);
						break;
					case (int)eBeamroutingState.STED_BEAM_ROUTING_STATE_FAILED_FINE_Y :
						m_State = nState;
						SignalCompleted("\r\nBeamrouting alignment failed (Fine scan y)\r\nRestoring motor positions.\r\n");
						ServerStateNode_Root.Instance.Confocal.STEDDefinition.BeamRoutingAlignment_StatusID.Set (-1);
						break;
					case (int)eBeamroutingState.STED_BEAM_ROUTING_STATE_COMPLETED :
						m_State = nState;
						m_IntensityAfterAlignment = tempState & 0x0FFFFFFF;
						SignalCompleted("\r\nBeamrouting alignment successfully completed!");
						ServerStateNode_Root.Instance.Confocal.STEDDefinition.BeamRoutingAlignment_StatusID.Set (-1);
						break;
					case (int)eBeamroutingState.STED_BEAM_ROUTING_STATE_NOT_NECESSARY:
						m_State = nState;
						m_IntensityAfterAlignment = tempState & 0x0FFFFFFF;
						SignalCompleted("STED Power OK. No adjustement done");
						ServerStateNode_Root.Instance.Confocal.STEDDefinition.BeamRoutingAlignment_StatusID.Set (-1);
						break;
					case (int)eBeamroutingState.STED_BEAM_ROUTING_STATE_FAILED_RESULT:
						m_State = nState;
						SignalCompleted("Fiber adjustment failed. Motor position restored!");
						ServerStateNode_Root.Instance.Confocal.STEDDefinition.BeamRoutingAlignment_StatusID.Set (-1);
						break;
					case (int)eBeamroutingState.STED_BEAM_ROUTING_STATE_LOW_POWER:
						m_State = nState;
						m_IntensityAfterAlignment = tempState & 0x0FFFFFFF;
						SummaryTextBox.Text += "System running at low STED laser power!\r\nYou can proceed, but should contact the technical service\r\n";
						SignalCompleted("Fiber adjustment successful.");
						break;
					case (int) eBeamroutingState.STED_BEAM_ROUTING_STATE_QUADRATICEXC:
						m_State = nState;
						m_IntensityAfterAlignment = tempState & 0x0FFFFFFF;
						// shift right for correct value
						m_IntensityAfterAlignment = m_IntensityAfterAlignment >> 16;

						int pos = tempState & 0x000000FF;
						SummaryTextBox.Clear();
						SummaryTextBox.Text += "Starting beam routing alignment.\r\n" + "Pos: " + pos.ToString().PadLeft(7,' ') + "/64\r\n";
						break;
				}
			}

			// Wait for data change:
			if (m_Observer.HasEntryChanged (ServerStateNode_Root.Instance.Confocal.STEDDefinition.BeamRoutingAlignment_Data))
			{
				int iDataID = (int)ServerStateNode_Root.Instance.Confocal.STEDDefinition.BeamRoutingAlignment_Data.Get ();
				// no new data is there
				if(iDataID == 0)
					return;
				DMImage imgData = ( DataManager.Instance.Factory.GetElement(iDataID) as DMImage);
				if (imgData == null)
					return;

				Color cIntensity;
				int		nIndex = 0;
				// coarse intensity distribution
				if(m_State == (int)eBeamroutingState.STED_BEAM_ROUTING_STATE_QUADRATICEXC)
				{

					int boxWidth = IntensityDistributionPicBox.Width / m_CoarseIntensityFormat;
					int boxHeight = IntensityDistributionPicBox.Height / m_CoarseIntensityFormat;
					MemoryAccess memorydata = imgData.GetMemory (false);
					unsafe
					{
						// each sample holds x position, y position and intensity
						int* pData = (int*)memorydata.GetMemoryPtr();
						for (int lix = 0; lix < m_CoarseIntensityFormat*m_CoarseIntensityFormat; lix++)
						{
							nIndex = pData[lix * 3 + 2];

							// limit index to 255
							if(nIndex > 255)
								nIndex = 255;

							// swap index and shift
							nIndex *= -1;
							nIndex += 255;
							// generate colors:
							cIntensity = Color.FromArgb (nIndex, nIndex, nIndex);

							// calculate boxpositions:
							int boxX = (lix % m_CoarseIntensityFormat) * boxWidth;
							int boxY = (lix / m_CoarseIntensityFormat) * boxHeight;

							for(int boxs = 0; boxs < boxHeight; boxs ++)
							{
								for(int boxa = 0; boxa < boxWidth; boxa++)
								{
									m_CoarseIntensityBmp.SetPixel (boxX + boxa, boxY + boxs, cIntensity);
								}
							} 

							IntensityDistributionPicBox.Image = m_CoarseIntensityBmp;
							IntensityDistributionPicBox.Update();
						}
					}
					memorydata.Dispose();
					ServerStateNode_Root.Instance.Confocal.STEDDefinition.BeamRoutingAlignment_Data.Set (-2);
					return;
				}

				int			nSample;
				if (m_State == (int)eBeamroutingState.STED_BEAM_ROUTING_STATE_START_FINE_X)
				{
					MemoryAccess memorydata = imgData.GetMemory (false);
					unsafe
					{
						int* pData = (int*)memorydata.GetMemoryPtr();

						for(nSample = 0; nSample < m_NumFineSamplesX; nSample++)
						{
							nIndex = pData[nSample * 3 + 2];

							SetDataPointToFineXGraph (pData[nSample * 3],nIndex);
						}
					}
					memorydata.Dispose();

					graphPointStart = (PointF)m_FineXGraphArray[0];
					graphPointEnd = (PointF)m_FineXGraphArray[m_FineXGraphArray.Count - 1];
					FineXChart.XAxisMin = graphPointStart.X;
					FineXChart.XAxisMax = graphPointEnd.X;
					
					ServerStateNode_Root.Instance.Confocal.STEDDefinition.BeamRoutingAlignment_Data.Set (-2);
					return;
				}

				if (m_State == (int)eBeamroutingState.STED_BEAM_ROUTING_STATE_START_FINE_Y)
				{
					MemoryAccess memorydata = imgData.GetMemory (false);
					unsafe
					{
						int* pData = (int*)memorydata.GetMemoryPtr();

						for(nSample = 0; nSample < m_NumFineSamplesY; nSample++)
						{
							nIndex = pData[nSample * 3 + 2];

							SetDataPointToFineYGraph (pData[nSample * 3 + 1],nIndex);
						}
					}
					memorydata.Dispose();

					graphPointStart = (PointF)m_FineYGraphArray[0];
					graphPointEnd = (PointF)m_FineYGraphArray[m_FineYGraphArray.Count - 1];
					FineYChart.XAxisMin = graphPointStart.X;
					FineYChart.XAxisMax = graphPointEnd.X;
					
					ServerStateNode_Root.Instance.Confocal.STEDDefinition.BeamRoutingAlignment_Data.Set (-2);
					return;
				} 
			}
		}
		#endregion callback Methods


		private void SignalCompleted (String infoString)
		{
			m_UITimer.Enabled = false;
			SummaryTextBox.Text += infoString;
			SampleFineXIntensityLabel.Visible = false;
			SampleFineYIntensityLabel.Visible = false;
			SamplingCoarseIntensityLabel.Visible = false;
			SummaryTextBox.SelectionStart = SummaryTextBox.Text.Length;
			SummaryTextBox.Invalidate ();
			SummaryTextBox.Update ();
			SummaryTextBox.Refresh ();
			DoneButton.Enabled = true;
			BringToFront();
		}

		private void SetDataPointToFineXGraph (int nIndex, int nIntensity)
		{
			PointF dataPoints = new PointF ((float)nIndex, (float)nIntensity);
			m_FineXGraphArray.Add (dataPoints);

			PointF [] pGraph = new PointF [m_FineXGraphArray.Count];
			for (int lix = 0; lix < m_FineXGraphArray.Count; lix ++)
			{
				pGraph [lix] =  (PointF)m_FineXGraphArray [lix];
			}
			FineXChart.ChartDisplay.RemoveObject (m_FineXGraph);
			m_FineXGraph.ShowDataMarkers     = false;
			m_FineXGraph.XYWorldData = pGraph;

			FineXChart.ChartDisplay.AddObject (m_FineXGraph);
			FineXChart.Invalidate();
			FineXChart.Update();
		}

		private void SetDataPointToFineYGraph (int nIndex, int nIntensity)
		{
			PointF dataPoints = new PointF ((float)nIndex, (float)nIntensity);
			m_FineYGraphArray.Add (dataPoints);

			PointF [] pGraph = new PointF [m_FineYGraphArray.Count];
			for (int lix = 0; lix < m_FineYGraphArray.Count; lix ++)
			{
				pGraph [lix] =  (PointF)m_FineYGraphArray [lix];
			}
			FineYChart.ChartDisplay.RemoveObject (m_FineYGraph);
			m_FineYGraph.ShowDataMarkers     = false;
			m_FineYGraph.XYWorldData = pGraph;

			FineYChart.ChartDisplay.AddObject (m_FineYGraph);
			FineYChart.Invalidate();
			FineYChart.Update();
		}
	}
}
