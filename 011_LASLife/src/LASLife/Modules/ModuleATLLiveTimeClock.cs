/*
 * Shows a live acquisition time string and a frame count on a transparent panel, both driven by
 * server state entries. An observer reports changes to registered entries. Its handler resets the
 * time, and starts or stops a 100 ms Windows Forms timer based on the running block ID and, in ATL
 * mode, on the scan state. Each tick hands the server's live clock start counter to a
 * high-resolution timer and formats the result, then repaints at once. Elapsed time is held in a
 * static field, so every instance and the static property share one value.
 */
using System;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using VelmeTro.GUI;
using VelmeTro.General;
using HWServerConnection;
using GUISubject;
using SoftwarePatterns;
using BRABETIX;

namespace LASLife.Modules
{
	// A clock module for counting live time. Periodically updates and looks like a timer.
	public class ModuleATLLiveTimeClock : VelmeTro.GUI.RALVONOPanel
	{
		private SoftwarePatterns.IObserver	m_Observer;
		private Timer						m_SysTimer = new System.Windows.Forms.Timer();
		private HiResTimer					m_Timer;
		private string						m_strTime = "";
		/// <summary>
		/// Static, so each new instance's constructor resets the time that all other instances
		/// show.
		/// </summary>
		private static double				m_ElapsedTime;
		private int							m_FrameCount;
	
		//**************************************************************************************    
		public ModuleATLLiveTimeClock() : base(true)
		{
			this.SetStyle(ControlStyles.UserPaint |
				ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);

			m_Observer = SubjectManager.CreateObserver("ModuleATLLiveClock");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);

			// Register
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.IsPause);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.BlockList.CountEntry);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentRunningBlockID);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSequenceBlockID);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.CanDoChangeOnIdleOrPrepare);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.FrameCount);
			
			this.Font = FontHelper.GetUniversB67Font(11f, FontStyle.Regular);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.ATLMode);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanState);

			m_Timer = new HiResTimer();
			// Ticks only schedule a refresh. The shown time is recomputed from the server's start
			// counter on every tick, not summed from tick counts.
			m_SysTimer.Interval = 100;	// In milliseconds
			m_SysTimer.Tick += new EventHandler(this.m_SysTimer_Tick);

			m_ElapsedTime = 0.0;
			// Builds the string up front so the first paint shows zero time before any tick.
			m_strTime = GUISubject.Helper.AcquisitionHelper.CreateTimeString(m_ElapsedTime);
			Width = 200;
			InitModule();
		}

		// Gets or sets the static time variable.
		public static double ElapsedTime
		{
			get
			{
				return m_ElapsedTime;
			}
			set
			{
				m_ElapsedTime = value;
			}
		}

		// Destroy the module
		protected override void Dispose(bool disposing)
		{
			// The timer is stopped before disposal so its Tick handler cannot run against a
			// control being torn down.
			m_SysTimer.Stop();
			m_SysTimer.Dispose();
			base.Dispose(disposing);

			if (m_Observer != null)
				m_Observer.Dispose();
		}
		
		//***************************************************************************************
		// Initialize the module	
		protected void InitModule()
		{
			Name = "ModuleATLLiveTimeClock";
			this.BackColor = Color.Transparent;
		}
	
		//***************************************************************************************
		// update observer
		private void OnUpdateObserver(object sender, System.EventArgs e)
		{
			// Mode is read once here and serves both the macro reset and the ATL-mode scan-state
			// check below.
			BRABETIX.EATLUIMode Mode = (EATLUIMode)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Get();
			if(m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.ATLMode)) // UI Entry changed
			{
				// Entering macro mode clears the time and frame count but leaves the timer's
				// running state unchanged.
				if (Mode == EATLUIMode.EUM_Macro)
				{
					// PLM-85
					m_ElapsedTime = 0.0;
					m_strTime = GUISubject.Helper.AcquisitionHelper.CreateTimeString(m_ElapsedTime);
					m_FrameCount = 0;
				}
			}

			if(m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.FrameCount))
			{
				UpdateFrameCount();
			}

			if(m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentRunningBlockID))
			{
				// If the current running sequence ID is 0 then no sequence is running!
				uint CurrentRunningSequenceID = (uint)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentRunningBlockID.Get();

				// A nonzero ID means a block started, so the time restarts from zero. On zero, the
				// timer stops and the last time string stays on screen.
				if (CurrentRunningSequenceID != 0)
				{
					//sequence started
					m_ElapsedTime = 0;
					m_SysTimer.Start();
				}
				else
				{
					m_SysTimer.Stop();
				}
			}
			
			// This check runs after the block-ID check in the same update, so its start or stop
			// wins. For example, a new nonzero block ID plus a non-series scan state leaves the
			// timer stopped.
			if((EATLUIMode)Mode == EATLUIMode.eATLUIModeATL) 
			{
				if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanState))
				{
					if (HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanState.Value == (int)BRABETIX.EScanState.eScanSeries)
					{
						m_ElapsedTime = 0;
						m_SysTimer.Start();
					}
					else
					{
						m_SysTimer.Stop();
					}
				}
			}
		}

		public override Font Font {
			get { return VelmeTro.GUI.GUIRender.GetFont(base.Font);  }

		}
   
		//***************************************************************************************
		protected override void OnPaint(PaintEventArgs e)
		{
			try 
			{
				base.OnPaint(e);
				
				Graphics g = e.Graphics;
				// Both strings use the same rectangle with a 10 px left inset. The time sits at
				// the top and the frame count at the vertical middle, both centred horizontally.
				StringFormat SFormat = new StringFormat();
				SFormat.LineAlignment = StringAlignment.Near;
				SFormat.Alignment = StringAlignment.Center;

				using (SolidBrush aBrush = new SolidBrush(VelmeTro.GUI.GUIRender.NewStyle?VelmeTro.General.LMSColor.TextColor:VelmeTro.General.LMSColor.BlackBlue))
				{
					g.DrawString(m_strTime, Font,aBrush, new Rectangle(10,0,Width-10,Height), SFormat);
					SFormat.LineAlignment = StringAlignment.Center;
					g.DrawString("Frame Count: " + m_FrameCount.ToString(), Font, aBrush, new Rectangle(10,0,Width-10,Height), SFormat);
				}
			}
			catch(Exception ex)
			{
				// Paint errors are written to the debug trace instead of being thrown out of
				// OnPaint.
				DebugTracer trace = new DebugTracer();
				trace.Trace();
				trace.Write(ex);
			} 
		}

		//************************************************************
		private void m_SysTimer_Tick(object sender, System.EventArgs e)
		{
			// Calculate time elapsed since start
			long nLiveClockStart = (long)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.LiveClockStartCounter.Get();

			// The start counter is re-read each tick, so a new start value from the server takes
			// effect on the next tick.
			m_Timer.SetStartPerformaceCounter(nLiveClockStart);

			m_ElapsedTime = m_Timer.CurrentTime();

			m_strTime = GUISubject.Helper.AcquisitionHelper.CreateTimeString(m_ElapsedTime);
			this.Invalidate();
			// Update forces the invalidated area to paint now rather than waiting for the message
			// queue.
			this.Update();
		}

		private void UpdateFrameCount()
		{
			m_FrameCount = (int)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.FrameCount.Get();
			this.Invalidate();
			this.Update();
		}
	}
}
