/*
 * A workflow panel that guides the user through an FCS test and drives a toggle button that starts
 * and stops it. The constructor registers one observer on many server and viewer state nodes, but
 * OnUpdateObserver reacts only to changes in the FCS IsRunning node, keeping the button's text and
 * checked state in line with it. Clicking the button sends a start or stop command, depending on
 * the button and the run state. InitModule puts the crosshair at the centre of the scan format.
 * Disposing the panel stops a running FCS and clears the bleach ROI set.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using HWServerConnection;
using LASLife.Controls;
using VelmeTro.GUI;
using TaldeVel;
using ResLibrary;
using LASLife.Viewer;
using CommonDataStructures;
using CommonDataStructures.ROIs;
using GUISubject;
using GUISubject.SubjectNodes;
using ImageProcessing;
using SoftwarePatterns;
using MultipleViewerSubjectNode = LASLife.Viewer.ViewerControlMultiple.SubjectNode;

namespace LASLife.FLIM
{
	/// <summary>
	/// Summary description for ModuleFLIMSetupWorkflow.
	/// </summary>
	public class ModuleFLIMSetupWorkflow : System.Windows.Forms.UserControl 
	{
		private IObserver				m_Observer = null;
		private LASLife.Controls.ArrowControl arrowControl3;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private LASLife.Controls.ArrowControl arrowControl4;
		private System.Windows.Forms.Label label4;
		private VelmeTro.GUI.LMSControlPanel m_ControlPanelConfocal;
		private LASLife.Controls.ArrowControl arrowControl1;
		private VelmeTro.GUI.LMSStateInfoControl m_ButtonFCSTest;
		private System.Windows.Forms.Label label1;
		private CommonDataStructures.ROIs.ROISet m_bleachROISet;

		/// <summary>
		/// Used as a one-shot timer: the tick handler stops it before doing its work.
		/// </summary>
		private System.Windows.Forms.Timer m_Timer = new System.Windows.Forms.Timer();

		/// <summary>
		/// Crosshair position in scan-format pixels; the default keeps the centre set by
		/// InitModule.
		/// </summary>
		private Point m_CrosshairPos;
		private Point m_CrosshairDefaultPos;

		private MultipleViewerSubjectNode	m_ViewerSubject;

		private CommonDataStructures.ScaleTransform m_TheTransform = new CommonDataStructures.ScaleTransform();

		/// <summary>
		/// Scan format cached once in InitModule; CheckValidPosition reads fresh values instead of
		/// these.
		/// </summary>
		private uint	m_FormatX;
		private uint	m_FormatY;

		public ModuleFLIMSetupWorkflow()
		{
			// Shared ROI set looked up by ID in the repository; Dispose clears it when it stops a
			// running FCS.
			m_bleachROISet = ROIRepository.Instance.GetROISet(ROIRepository.ROISetID_FCSBeamparkROIScan);

			m_Observer = SubjectManager.CreateObserver("ModuleFLIMSetupWorkflow");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);

			// Each registered node raises UpdateEvent on change, but OnUpdateObserver acts only on
			// IsRunning, so the other registrations currently change nothing here.
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.IsRunning);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanState);

			m_Observer.Register(MultipleViewerSubjectNode.Instance.CrosshairPosition);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.CurrentOffsDevX);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.CurrentOffsDevY);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.FormatX);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.FormatY);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ZPosition);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.CurrentFCSStep);

			m_Observer.Register(MultipleViewerSubjectNode.Instance.RoiButtons.CurrentRoiAction);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.ZoomIn);

			m_ViewerSubject = MultipleViewerSubjectNode.Instance;

			// InitializeComponent must run before InitModule so m_ButtonFCSTest exists by the time
			// InitModule updates the observer.
			InitializeComponent();

			InitModule();

			m_Timer.Tick += new EventHandler(m_Timer_Tick);
			m_Timer.Interval = 100;
		}

		/// <summary>
		/// Timer event handler.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_Timer_Tick(object sender, System.EventArgs e)
		{
			// Stopping first makes each Start produce exactly one CreateBleachROI call.
			m_Timer.Stop();
			
			CreateBleachROI();
		}

		protected override void Dispose(bool disposing)
		{
			if (m_Observer != null)
			{
				m_Observer.Dispose();
			}

			// Run state is read from the server rather than the button, so an FCS started from
			// elsewhere is also stopped when the panel goes away.
			bool	isRunning	= HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.IsRunning.Get();
			if ( isRunning )
			{
				Command_FCS_Stop cmd = new Command_FCS_Stop();
				cmd.Do();

				if (m_bleachROISet.Count > 0)
				{
					m_bleachROISet.Clear();
				}
			}
			base.Dispose (disposing);
		}

		private void OnUpdateObserver(object sender, System.EventArgs e)
		{
			// Filters out updates from every other registered node.
			if( m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.IsRunning) )
			{
				bool isRunning = HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.IsRunning.Get();
				if (isRunning)
				{
					m_ButtonFCSTest.Text = "Stop FCS Test";
					// Checked is written only when it differs from the run state.
					if (m_ButtonFCSTest.Checked == false)
					{
						m_ButtonFCSTest.Checked = true;
					}
				}
				else
				{
					m_ButtonFCSTest.Text = "Run FCS Test";
					if (m_ButtonFCSTest.Checked == true)
					{
						m_ButtonFCSTest.Checked = false;
					}
				}
			}
		}

		private void m_ButtonFCSTest_Click(object sender, System.EventArgs e)
		{
			bool isRunning = HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.IsRunning.Get();
			// Checked is read as the state the user asked for: unchecked while running sends a
			// stop, checked while idle starts a test if SetROIAttachment succeeds and otherwise
			// shows a message. The other two combinations do nothing, and the button is resynced
			// later by OnUpdateObserver.
			if (m_ButtonFCSTest.Checked == false)
			{
				if (isRunning)
				{
					Command_FCS_Stop cmd = new Command_FCS_Stop();
					cmd.Do();
				}
			}
			else
			{
				if (!isRunning)
				{
					if(SetROIAttachment())
					{
						Command_FCS_StartTest cmd = new Command_FCS_StartTest();
						cmd.Do();
					}
					else
					{
						RALVONOMessageBox.Show("Set ROI attachment failed!", "Information");	
					}
				}
			}
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
		}

		protected void InitModule()
		{
			Text ="Workflow";
			Name = "ModuleFCSSetupFCSWorkflow";

			m_FormatX = HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.FormatX.Get();
			m_FormatY = HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.FormatY.Get();

			// Integer centre of the format, e.g. 512 x 512 gives (256, 256), or 255 for an odd
			// width of 511.
			m_CrosshairPos.X = (int)m_FormatX / 2;
			m_CrosshairPos.Y = (int)m_FormatY / 2;
			m_CrosshairDefaultPos = m_CrosshairPos; // remember center scan position
			MultipleViewerSubjectNode.Instance.CrosshairPosition.Set(m_CrosshairPos);

			m_Observer.Update();
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_ControlPanelConfocal = new VelmeTro.GUI.LMSControlPanel();
			this.label4 = new System.Windows.Forms.Label();
			this.arrowControl3 = new LASLife.Controls.ArrowControl();
			this.label6 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.arrowControl4 = new LASLife.Controls.ArrowControl();
			this.arrowControl1 = new LASLife.Controls.ArrowControl();
			this.m_ButtonFCSTest = new VelmeTro.GUI.LMSStateInfoControl();
			this.label1 = new System.Windows.Forms.Label();
			this.m_ControlPanelConfocal.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_ControlPanelConfocal
			// 
			this.m_ControlPanelConfocal.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.m_ControlPanelConfocal.Animation = true;
			this.m_ControlPanelConfocal.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.m_ControlPanelConfocal.CaptionAsLink = false;
			this.m_ControlPanelConfocal.CaptionLine = false;
			this.m_ControlPanelConfocal.Controls.Add(this.label1);
			this.m_ControlPanelConfocal.Controls.Add(this.m_ButtonFCSTest);
			this.m_ControlPanelConfocal.Controls.Add(this.arrowControl1);
			this.m_ControlPanelConfocal.Controls.Add(this.label4);
			this.m_ControlPanelConfocal.Controls.Add(this.arrowControl3);
			this.m_ControlPanelConfocal.Controls.Add(this.label6);
			this.m_ControlPanelConfocal.CornerType = VelmeTro.GUI.RoundedCorner.All;
			this.m_ControlPanelConfocal.ExtendedHeight = 696;
			this.m_ControlPanelConfocal.Floating = false;
			this.m_ControlPanelConfocal.FloatingState = false;
			this.m_ControlPanelConfocal.Font = new System.Drawing.Font("UniversCond", 8F);
			this.m_ControlPanelConfocal.HelpIcon = false;
			this.m_ControlPanelConfocal.LMSContextMenu = null;
			this.m_ControlPanelConfocal.Location = new System.Drawing.Point(8, 8);
			this.m_ControlPanelConfocal.MdiParent = null;
			this.m_ControlPanelConfocal.Name = "m_ControlPanelConfocal";
			this.m_ControlPanelConfocal.Owner = null;
			this.m_ControlPanelConfocal.PanelState = VelmeTro.GUI.ControlPanelState.Extended;
			this.m_ControlPanelConfocal.PanelStyle = VelmeTro.GUI.ControlPanelStyle.WinXP;
			this.m_ControlPanelConfocal.ShowInTaskbar = false;
			this.m_ControlPanelConfocal.Size = new System.Drawing.Size(320, 696);
			this.m_ControlPanelConfocal.Steps = 3;
			this.m_ControlPanelConfocal.TabIndex = 13;
			this.m_ControlPanelConfocal.Text = "";
			this.m_ControlPanelConfocal.TopMost = false;
			// 
			// label4
			// 
			this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label4.Location = new System.Drawing.Point(12, 500);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(296, 40);
			this.label4.TabIndex = 12;
			this.label4.Text = "Go into step \"Measurement\"";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// arrowControl3
			// 
			this.arrowControl3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
			this.arrowControl3.Direction = LASLife.Controls.ArrowDirection.Bottom;
			this.arrowControl3.Location = new System.Drawing.Point(144, 296);
			this.arrowControl3.Name = "arrowControl3";
			this.arrowControl3.Offset = 12;
			this.arrowControl3.Size = new System.Drawing.Size(32, 184);
			this.arrowControl3.TabIndex = 11;
			this.arrowControl3.Text = "arrowControl2";
			// 
			// label6
			// 
			this.label6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label6.Location = new System.Drawing.Point(12, 16);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(296, 44);
			this.label6.TabIndex = 9;
			this.label6.Text = "Define parameters for FCS-measurement in the beam path window.";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label5
			// 
			this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label5.Location = new System.Drawing.Point(12, 200);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(296, 40);
			this.label5.TabIndex = 10;
			this.label5.Text = "Define the Acceptor settings";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// arrowControl4
			// 
			this.arrowControl4.Direction = LASLife.Controls.ArrowDirection.Bottom;
			this.arrowControl4.Location = new System.Drawing.Point(140, 120);
			this.arrowControl4.Name = "arrowControl4";
			this.arrowControl4.Offset = 12;
			this.arrowControl4.Size = new System.Drawing.Size(40, 56);
			this.arrowControl4.TabIndex = 8;
			this.arrowControl4.Text = "arrowControl1";
			// 
			// arrowControl1
			// 
			this.arrowControl1.Direction = LASLife.Controls.ArrowDirection.Bottom;
			this.arrowControl1.Location = new System.Drawing.Point(144, 72);
			this.arrowControl1.Name = "arrowControl1";
			this.arrowControl1.Offset = 12;
			this.arrowControl1.Size = new System.Drawing.Size(32, 96);
			this.arrowControl1.TabIndex = 13;
			this.arrowControl1.Text = "arrowControl1";
			// 
			// m_ButtonFCSTest
			// 
			this.m_ButtonFCSTest.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.m_ButtonFCSTest.FixSize = VelmeTro.GUI.StateInfoSize.MediumSize;
			this.m_ButtonFCSTest.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 9f, System.Drawing.FontStyle.Bold);
			this.m_ButtonFCSTest.ForeColor = System.Drawing.Color.White;
			this.m_ButtonFCSTest.LMSContextMenu = null;
			this.m_ButtonFCSTest.Location = new System.Drawing.Point(76, 240);
			this.m_ButtonFCSTest.Name = "m_ButtonFCSTest";
			this.m_ButtonFCSTest.Size = new System.Drawing.Size(168, 35);
			this.m_ButtonFCSTest.TabIndex = 14;
			this.m_ButtonFCSTest.Text = "Run FCS Test";
			this.m_ButtonFCSTest.Click += new System.EventHandler(this.m_ButtonFCSTest_Click);
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(30, 184);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(260, 40);
			this.label1.TabIndex = 15;
			this.label1.Text = "Press \"FCS Test\" to perform a test-measurement.";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// ModuleFLIMSetupWorkflow
			// 
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(165)), ((System.Byte)(166)), ((System.Byte)(161)));
			this.Controls.Add(this.m_ControlPanelConfocal);
			this.Name = "ModuleFCSSetupFCSWorkflow";
			this.Size = new System.Drawing.Size(336, 712);
			this.m_ControlPanelConfocal.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region FCS Menu

		/// <summary>
		/// Maps the current image's pixel area onto its world coordinates. If the lookup throws
		/// DMException, or the element is not a DMImage, the exception is traced and a default
		/// ScaleTransform is returned.
		/// </summary>
		private ScaleTransform GetImageTransform()
		{
			ScaleTransform	result = new ScaleTransform();
			DMObject		obj = null;

			try
			{
				obj = DataManager.Instance.Factory.GetElement( MultipleViewerSubjectNode.Instance.CurrentImageID.Get() );
			}
			catch (DMException excp)
			{
				DebugTracer	tracer = new DebugTracer();
				tracer.Write(excp);
				tracer.Trace();
			}

			if (obj != null && (obj is DMImage) )
			{
				DMImage			image = (DMImage)obj;
				DMImageDescription	descr = image.GetImageDescription();

				result.DrawingArea = new RectangleF(0, 0, (float)descr.GetDimDescription(0).NumberOfElements, 
					(float)descr.GetDimDescription(1).NumberOfElements);
				result.YStart = EnumYOrigin.Top;
				// X uses the negated origin and Y does not: for dimension 0 with Origin 10 and
				// Length 100, the world rectangle starts at X = -10 - 50 = -60 with width 100.
				result.WorldCoordinates = new RectangleF((float)(-(descr.GetDimDescription(0).Origin) - (descr.GetDimDescription(0).Length/2.0)),
														 (float)(     descr.GetDimDescription(1).Origin - (descr.GetDimDescription(1).Length/2.0)),
														 (float)descr.GetDimDescription(0).Length, (float)descr.GetDimDescription(1).Length);
			}

			return result;
		}

		/// <summary> 
		/// check valid position
		/// </summary>
		/// <returns> true valid, otherwise false
		/// </returns>
		private bool CheckValidPosition()
		{
			bool valid = true;
			double offsDevX = 0.0;
			double offsDevY = 0.0;
			uint formatX = HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.FormatX.Get();
			uint formatY = HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.FormatY.Get();

			offsDevX = (double)HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.CurrentOffsDevX.Get();
			offsDevY = (double)HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.CurrentOffsDevY.Get();

			// The test uses the offset rounded to one decimal, but the clamp uses the unrounded
			// offset truncated to int. Example: format 512, crosshair X 500 and offset 20.0 give
			// 520 > 512, so X becomes 492, the new position is published and the result is false.
			if( m_CrosshairPos.X + Math.Round(offsDevX, 1) > formatX)
			{
				// there is no space!
				m_CrosshairPos.X = (int)(formatX - offsDevX);

				MultipleViewerSubjectNode.Instance.CrosshairPosition.Set(m_CrosshairPos);
				m_Observer.Update();
				valid = false;
			}
			// Checked separately from X, so both axes can be clamped in one call.
			if( m_CrosshairPos.Y + Math.Round(offsDevY, 1) > formatY)
			{
				// there is no space!
				m_CrosshairPos.Y = (int)(formatY - offsDevY);
				MultipleViewerSubjectNode.Instance.CrosshairPosition.Set(m_CrosshairPos);
				m_Observer.Update();
				valid = false;
			}
			return valid;
		}

		private void CreateBleachROI()
		{
		}

		/// <summary>
		/// Always returns true, so the click handler always goes on to start the test.
		/// </summary>
		protected bool SetROIAttachment()
		{
			return true;
		}

		private void CreateCrosshairViewer()
		{
		}

		private void UpdateCrossHair()
		{
		}

		#endregion
	}
}
