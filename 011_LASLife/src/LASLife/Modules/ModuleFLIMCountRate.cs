/*
 * Shows live FLIM photon count rates for four channels and the maximum counts per pixel in a small
 * control panel. The constructor subscribes an observer to five FLIM server state nodes, builds
 * the labels, then fills them once. Each later observer update calls UpdateCountsDisplay, which
 * reads all five node values again and formats them. Dispose releases the observer before the base
 * disposal.
 */
namespace LASLife.Modules
{
	using System;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Drawing;
	using System.Windows.Forms;


	using VelmeTro.GUI;

	using SoftwarePatterns;

	using HWServerConnection;

	/// <summary>
	/// Summary description for ModuleFLIMCountRate.
	/// </summary>
	public class ModuleFLIMCountRate : LMSControlPanel
	{
		// UI Resources
		// resx Begin Editor Block %UIResourcesDefinition%
		private LMSLabel lmsLabelChan1;
		private LMSLabel lmsLabelChan2;
		private LMSLabel lmsLabelChan3;											
		private LMSLabel lmsLabelChan4;
		private LMSLabel lmsLabel1;
		private LMSLabel lmsLabel2;
		private LMSLabel LabelChan1Counts;
		private LMSLabel LabelChan2Counts;
		private LMSLabel LabelChan3Counts;
		private LMSLabel LabelChan4Counts;
		private LMSLabel LabelMaxCounts;
		// resx End Editor Block %UIResourcesDefinition%

		private SoftwarePatterns.IObserver m_Observer = null;
		public ModuleFLIMCountRate() : base()
		{
			LinkHelp("DLG_smd_flim_setup_flim_count_rate_monitor.html");

			m_Observer = SubjectManager.CreateObserver("ModuleFLIMCountRate");
			// Updates from the five registered nodes arrive through UpdateEvent, and the handler
			// refreshes all five value labels, not only the one whose node changed.
			m_Observer.UpdateEvent += new ObserverUpdateHandler(m_Observer_UpdateEvent);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FLIM.DisplayPhotonCountPerPixel);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FLIM.CountsPerSecond);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FLIM.CountsPerSecond2Chan);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FLIM.CountsPerSecond3Chan);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FLIM.CountsPerSecond4Chan);
			InitializeComponent();

			// InitializeComponent has to run before UpdateCountsDisplay because it creates the
			// labels; if they were null, the refresh would throw and show the failure message box.
			InitModule();
			UpdateCountsDisplay();
		}
        
		protected override void Dispose(bool disposing)
		{
			if( m_Observer != null )
			{
				m_Observer.Dispose();
				m_Observer = null;
			}
			base.Dispose(disposing);
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
			if(false == m_bDoAnimation)
			{
				SendSizeChangedEvent();
			}
		}
		private void m_Observer_UpdateEvent(object source, EventArgs e)
		{
			UpdateCountsDisplay();
		}
	
		private void InitModule()
		{
			Text = "Count Rate Monitor";
		}

		private void UpdateCountsDisplay()
		{
			try
			{
				this.lmsLabel1.Text = "Average Counts per Second";
				this.lmsLabelChan1.Text = "Channel 1";
				this.lmsLabelChan2.Text = "Channel 2";
				this.lmsLabelChan3.Text = "Channel 3";
				this.lmsLabelChan4.Text = "Channel 4";
				this.lmsLabel2.Text = "Max. Counts per Pixel";

				// The format "#,0" drops decimals and groups thousands, so 1234567 shows as
				// "1,234,567" under a culture that uses comma separators.
				LabelChan1Counts.Text = ServerStateNode_Root.Instance.Acquire.FLIM.CountsPerSecond.Value.ToString("#,0");
				LabelChan2Counts.Text = ServerStateNode_Root.Instance.Acquire.FLIM.CountsPerSecond2Chan.Value.ToString("#,0");
				LabelChan3Counts.Text = ServerStateNode_Root.Instance.Acquire.FLIM.CountsPerSecond3Chan.Value.ToString("#,0");
				LabelChan4Counts.Text = ServerStateNode_Root.Instance.Acquire.FLIM.CountsPerSecond4Chan.Value.ToString("#,0");
				LabelMaxCounts.Text = ServerStateNode_Root.Instance.Acquire.FLIM.DisplayPhotonCountPerPixel.Value.ToString("#,0");
			}
			catch(Exception e)
			{
				// A failure while reading or formatting a node is traced and reported, and the
				// labels after the failing one keep their previous text.
				DebugTracer tr = new DebugTracer();
				tr.WriteLine(e.Message);
				tr.Trace();
                
				RALVONOMessageBox.Show("Initialization of FLIM \"Count Rate Monitor\" failed");
			}

			// Calling Invalidate and then Update forces an immediate repaint, and this runs even
			// after a failure.
			Invalidate();
			Update();
		}
		private void InitializeComponent()
		{	
			// resx Begin Editor Block %UIResourcesConstruction%
			lmsLabelChan1 = new LMSLabel();
			lmsLabelChan2 = new LMSLabel();
			lmsLabelChan3 = new LMSLabel();
			lmsLabelChan4 = new LMSLabel();
			lmsLabel1 = new LMSLabel();
			lmsLabel2 = new LMSLabel();
			LabelChan1Counts = new LMSLabel();
			LabelChan2Counts = new LMSLabel();
			LabelChan3Counts = new LMSLabel();
			LabelChan4Counts = new LMSLabel();
			LabelMaxCounts = new LMSLabel();
			// resx End Editor Block %UIResourcesConstruction%

			// resx Begin Editor Block %UIResourcesSetup%
			// lmsLabel1
			lmsLabel1.Font = new System.Drawing.Font("UniversCond", 8F);
			lmsLabel1.LMSContextMenu = null;
			lmsLabel1.Location = new System.Drawing.Point(5, 30);
			lmsLabel1.Name = "lmsLabel1";
			lmsLabel1.Size = new System.Drawing.Size(137, 20);
			lmsLabel1.TabIndex = 4;
			lmsLabel1.Text = "Average Counts per Second";
			lmsLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// lmsLabelChan1
			lmsLabelChan1.Font = new System.Drawing.Font("UniversCond", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			lmsLabelChan1.LMSContextMenu = null;
			lmsLabelChan1.Location = new System.Drawing.Point(10, 60);
			lmsLabelChan1.Name = "lmsLabelChan1";
			lmsLabelChan1.Size = new System.Drawing.Size(70, 13);
			lmsLabelChan1.TabIndex = 0;
			lmsLabelChan1.Text = "Channel 1";
			lmsLabelChan1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// lmsLabelChan2
			lmsLabelChan2.Font = new System.Drawing.Font("UniversCond", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			lmsLabelChan2.LMSContextMenu = null;
			lmsLabelChan2.Location = new System.Drawing.Point(80, 60);
			lmsLabelChan2.Name = "lmsLabelChan2";
			lmsLabelChan2.Size = new System.Drawing.Size(70, 13);
			lmsLabelChan2.TabIndex = 1;
			lmsLabelChan2.Text = "Channel 2";
			lmsLabelChan2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// lmsLabelChan3
			lmsLabelChan3.Font = new System.Drawing.Font("UniversCond", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			lmsLabelChan3.LMSContextMenu = null;
			lmsLabelChan3.Location = new System.Drawing.Point(150, 60);
			lmsLabelChan3.Name = "lmsLabelChan3";
			lmsLabelChan3.Size = new System.Drawing.Size(70, 13);
			lmsLabelChan3.TabIndex = 0;
			lmsLabelChan3.Text = "Channel 3";
			lmsLabelChan3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// lmsLabelChan4
			lmsLabelChan4.Font = new System.Drawing.Font("UniversCond", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			lmsLabelChan4.LMSContextMenu = null;
			lmsLabelChan4.Location = new System.Drawing.Point(220, 60);
			lmsLabelChan4.Name = "lmsLabelChan4";
			lmsLabelChan4.Size = new System.Drawing.Size(70, 13);
			lmsLabelChan4.TabIndex = 1;
			lmsLabelChan4.Text = "Channel 4";
			lmsLabelChan4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// LabelChan1Counts
			LabelChan1Counts.Font = new System.Drawing.Font("UniversCond", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			LabelChan1Counts.LMSContextMenu = null;
			LabelChan1Counts.Location = new System.Drawing.Point(10, 80);
			LabelChan1Counts.Name = "LabelChan1Counts";
			LabelChan1Counts.Size = new System.Drawing.Size(70, 23);
			LabelChan1Counts.TabIndex = 8;
			LabelChan1Counts.Text = "0";
			LabelChan1Counts.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// LabelChan2Counts
			LabelChan2Counts.Font = new System.Drawing.Font("UniversCond", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			LabelChan2Counts.LMSContextMenu = null;
			LabelChan2Counts.Location = new System.Drawing.Point(80, 80);
			LabelChan2Counts.Name = "LabelChan2Counts";
			LabelChan2Counts.Size = new System.Drawing.Size(70, 23);
			LabelChan2Counts.TabIndex = 9;
			LabelChan2Counts.Text = "0";
			LabelChan2Counts.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// LabelChan3Counts
			LabelChan3Counts.Font = new System.Drawing.Font("UniversCond", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			LabelChan3Counts.LMSContextMenu = null;
			LabelChan3Counts.Location = new System.Drawing.Point(150, 80);
			LabelChan3Counts.Name = "LabelChan3Counts";
			LabelChan3Counts.Size = new System.Drawing.Size(70, 23);
			LabelChan3Counts.TabIndex = 8;
			LabelChan3Counts.Text = "0";
			LabelChan3Counts.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// LabelChan4Counts
			LabelChan4Counts.Font = new System.Drawing.Font("UniversCond", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			LabelChan4Counts.LMSContextMenu = null;
			LabelChan4Counts.Location = new System.Drawing.Point(220, 80);
			LabelChan4Counts.Name = "LabelChan4Counts";
			LabelChan4Counts.Size = new System.Drawing.Size(70, 23);
			LabelChan4Counts.TabIndex = 9;
			LabelChan4Counts.Text = "0";
			LabelChan4Counts.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// lmsLabel2
			lmsLabel2.Font = new System.Drawing.Font("UniversCond", 8F);
			lmsLabel2.LMSContextMenu = null;
			lmsLabel2.Location = new System.Drawing.Point(5, 120);
			lmsLabel2.Name = "lmsLabel2";
			lmsLabel2.Size = new System.Drawing.Size(100, 20);
			lmsLabel2.TabIndex = 7;
			lmsLabel2.Text = "Max. Counts per Pixel";
			lmsLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// LabelMaxCounts
			LabelMaxCounts.Font = new System.Drawing.Font("UniversCond", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			LabelMaxCounts.LMSContextMenu = null;
			LabelMaxCounts.Location = new System.Drawing.Point(120, 120);
			LabelMaxCounts.Name = "LabelMaxCounts";
			LabelMaxCounts.Size = new System.Drawing.Size(79, 23);
			LabelMaxCounts.TabIndex = 11;
			LabelMaxCounts.Text = "0";
			LabelMaxCounts.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.Controls.Add(LabelMaxCounts);
			this.Controls.Add(LabelChan2Counts);
			this.Controls.Add(LabelChan1Counts);
			this.Controls.Add(LabelChan3Counts);
			this.Controls.Add(LabelChan4Counts);
			this.Controls.Add(lmsLabel2);
			this.Controls.Add(lmsLabel1);
			this.Controls.Add(lmsLabelChan2);
			this.Controls.Add(lmsLabelChan1);
			this.Controls.Add(lmsLabelChan3);
			this.Controls.Add(lmsLabelChan4);
			this.Name = "ModuleFLIMCountRate";
			this.Size = new System.Drawing.Size(314, 182);
			// resx End Editor Block %UIResourcesSetup%
		}
	}
}
