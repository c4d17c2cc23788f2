/*
 * Hosts a quantification chart display that fills the page, with an event monitor docked on the
 * right behind a collapsible splitter that starts collapsed. If asked in the constructor, it
 * registers with the GUI manager and unregisters on Dispose. Its observer watches
 * QuantifyTabControlType and the ATL mode, and a change of the ATL mode hides the event monitor
 * panel. Child modules are inset 8 pixels inside their panels whenever the container is resized.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using VelmeTro.General;
using VelmeTro.GUI;

using FSGUILibrary;

using SoftwarePatterns;
using GUISubject;
using Quantification;
using LASLife.Modules;

namespace LASLife.TabPages
{
	/// <summary>
	/// Summary description for ModuleRepositoryQuantifyIntensityCharts.
	/// </summary>
	public class ModuleRepositoryQuantifyIntensityCharts : RALVONOControlPanelContainer
	{
		//module variables
		private IObserver					m_Observer;

		/// <summary>
		/// Stores the constructor argument, so Dispose unregisters only a container that was
		/// actually registered.
		/// </summary>
		private bool						m_bRegisterGUIManager;

		//modules
		private RALVONOPanel					m_DisplayPanel		 = new RALVONOPanel();
		/// <summary>
		/// Docked on the right at 400x250 and hidden at first.
		/// </summary>
		private RALVONOPanel					m_EventMonitorPanel	 = new RALVONOPanel();
		private RALVONOPanel					m_ChartPanel		 = new RALVONOPanel();
		private LMSCollapsibleSplitter		lmsCollapsibleSplitter1;

		private ModuleATLEventMonitor		m_ModuleEventMonitor;
		private ModuleQuantifyIntensityChartDisplay		m_QuantifyChartDisplay;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="bRegister"></param>
		public ModuleRepositoryQuantifyIntensityCharts(bool bRegister) : base()
		{

			Name = "ModuleRepositoryQuantifyIntensityCharts";

			//register at GUI Manager
			m_bRegisterGUIManager = bRegister;
			if ( bRegister )
				LASLife.GUI.GUIManager.Instance().RegisterGUIElement(this);

			//set module behaviour
			AutomaticCollapsing = true;

			//create modules
			CreateModules();

            //create and register observer
            m_Observer = SubjectManager.CreateObserver("ModuleRepositoryQuantifyIntensityCharts");
            // Both nodes are registered, but the handler acts only on an ATL mode change.
            m_Observer.UpdateEvent += new ObserverUpdateHandler(this.OnUpdateObserver);
            m_Observer.Register(GUISubject.GUISubjectNode.Instance.QuantifyTabControlType); 
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.ATLMode);
		}


		/// <summary>
		/// disposes all members (e.g. unregisters from GUI Manager)
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose( bool disposing )
		{
			//dispose observer
			if( m_Observer != null ) m_Observer.Dispose();

			//unregister from GUI Manager
			if ( disposing && m_bRegisterGUIManager )
				LASLife.GUI.GUIManager.Instance().UnRegisterGUIElement(this);

			base.Dispose( disposing );
		}

		/// <summary>
		/// event handler for observer
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnUpdateObserver(object sender, EventArgs e)
		{
			// Any ATL mode change hides the event monitor panel; a QuantifyTabControlType change
			// reaches this handler but matches no branch.
			if( m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.ATLMode) )
			{
				m_EventMonitorPanel.Visible = false;
				BRABETIX.EATLUIMode mode = (BRABETIX.EATLUIMode)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Get();
			}
		}

		/// <summary>
		/// event handler for resizing
		/// </summary>
		/// <param name="e"></param>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);

			// Child modules are refitted after the base layout has sized the docked panels.
			ResizeModules();
		}

		/// <summary>
		/// resizes modules to fit into panel
		/// </summary>
		private void ResizeModules()
		{
			// Each module is inset 8 pixels on every side of its panel; example: a 400x250 event
			// monitor panel gives the monitor module 384x234.
			m_QuantifyChartDisplay.Location = new Point(8,8);
			m_QuantifyChartDisplay.Size = new Size( m_ChartPanel.Width - 16, m_ChartPanel.Height - 16);

			m_ModuleEventMonitor.Location = new Point(8,8);
			m_ModuleEventMonitor.Size = new Size( m_EventMonitorPanel.Width - 16, m_EventMonitorPanel.Height - 16);

			m_QuantifyChartDisplay.Location = new Point(8,8);
			m_QuantifyChartDisplay.Size = new Size( m_ChartPanel.Width - 16, m_ChartPanel.Height - 16);
		}

		/// <summary>
		/// create module panels
		/// </summary>
		protected void CreateModules()
		{
			BRABETIX.EATLUIMode mode = (BRABETIX.EATLUIMode)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Get();
			m_DisplayPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			m_DisplayPanel.BackColor = Color.Transparent;
			m_DisplayPanel.Location = new Point(8,8);
			m_DisplayPanel.Dock = DockStyle.Fill;

			// The event monitor panel is added to m_DisplayPanel last; since WinForms docks the
			// last-added control first, it takes the right edge, the splitter sits to its left,
			// and the chart panel fills the rest.
			m_EventMonitorPanel.Dock = DockStyle.Right;
			m_EventMonitorPanel.Location = new Point(0,0);
			m_EventMonitorPanel.Size = new Size(400,250);
			m_EventMonitorPanel.BackColor = LMSColor.AgateGray;
			m_EventMonitorPanel.Visible = false;

			this.lmsCollapsibleSplitter1 = new VelmeTro.GUI.LMSCollapsibleSplitter();
			this.lmsCollapsibleSplitter1.AnimationDelay = 20;
			this.lmsCollapsibleSplitter1.AnimationStep = 20;
			this.lmsCollapsibleSplitter1.BorderStyle3D = false;
			// The splitter collapses and expands the event monitor panel and starts collapsed,
			// with position 0 and no animation.
			this.lmsCollapsibleSplitter1.ControlToHide = m_EventMonitorPanel;
			this.lmsCollapsibleSplitter1.Cursor = System.Windows.Forms.Cursors.Hand;
			this.lmsCollapsibleSplitter1.ExpandParentForm = false;
			this.lmsCollapsibleSplitter1.LMSContextMenu = null;
			this.lmsCollapsibleSplitter1.Location = new System.Drawing.Point(0, 0);
			this.lmsCollapsibleSplitter1.Dock = System.Windows.Forms.DockStyle.Right;
			this.lmsCollapsibleSplitter1.SplitPosition = 0;
			this.lmsCollapsibleSplitter1.Name = "lmsCollapsibleSplitter1";
			this.lmsCollapsibleSplitter1.Scaling = false;
			this.lmsCollapsibleSplitter1.State = VelmeTro.GUI.SplitterState.Collapsed;
			this.lmsCollapsibleSplitter1.TabIndex = 1;
			this.lmsCollapsibleSplitter1.TabStop = false;
			this.lmsCollapsibleSplitter1.UseAnimations = false;
			this.lmsCollapsibleSplitter1.VisualStyle = VelmeTro.GUI.VisualStyles.Mozilla;
			this.lmsCollapsibleSplitter1.Visible = true;

			m_ChartPanel.Dock = DockStyle.Fill;
			m_ChartPanel.Name = "m_ChartPanel";
			m_ChartPanel.BackColor = VelmeTro.General.LMSColor.AgateGray;

			m_QuantifyChartDisplay = new ModuleQuantifyIntensityChartDisplay();
			m_QuantifyChartDisplay.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			m_QuantifyChartDisplay.CaptionLine = true; 
			m_QuantifyChartDisplay.Location = new Point(8,8);
			// The chart panel has not been docked yet, so this size comes from its initial size;
			// ResizeModules corrects it on the first resize.
			m_QuantifyChartDisplay.Size = new Size( m_ChartPanel.Width - 16, m_ChartPanel.Height - 16);
			m_QuantifyChartDisplay.Floating = false;
			m_QuantifyChartDisplay.Visible = true; 

			// The event monitor is built on the event markers of the quantification logic's stack
			// profile results.
			m_ModuleEventMonitor = new ModuleATLEventMonitor( QuanificationLogic.Instance.StackProfileResults.EventMarkers );
			m_ModuleEventMonitor.Location = new Point(8, 8);
			m_ModuleEventMonitor.Size = new Size( m_EventMonitorPanel.Width - 16, m_EventMonitorPanel.Height - 16);
			m_ModuleEventMonitor.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			m_ModuleEventMonitor.CaptionLine = true;
			m_ModuleEventMonitor.Text = 	// Event monitor
				ResLibrary.ResObj.Instance.GetString( "ID_ModuleQuantifyEventMonitor_Header" );
			
			//add control to module
			m_ChartPanel.Controls.Add( m_QuantifyChartDisplay );
			m_EventMonitorPanel.Controls.Add( m_ModuleEventMonitor );

			m_DisplayPanel.Controls.Add( m_ChartPanel );
			m_DisplayPanel.Controls.Add( this.lmsCollapsibleSplitter1 );
			m_DisplayPanel.Controls.Add( m_EventMonitorPanel );

			Controls.Add( m_DisplayPanel );
		}

		protected override void OnCreateControl()
		{
			base.OnCreateControl ();

			// The splitter is set back to collapsed once the control is created, regardless of any
			// state it had before.
			lmsCollapsibleSplitter1.State = VelmeTro.GUI.SplitterState.Collapsed;
		}
	}
}
