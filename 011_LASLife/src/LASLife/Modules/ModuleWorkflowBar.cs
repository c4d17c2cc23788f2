namespace LASLife.Modules
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.Windows.Forms;

	using VelmeTro.GUI;
	using VelmeTro.General;
	using VelmeTro.SubControls;
	using VelmeTro;

	using ResLibrary;
	using HWServerConnection;
	using SoftwarePatterns;
	using GUISubject;
	using static LASLife.GUI.GUIDefinitionStructure;
	using CommonDataStructures;
	using LASLife.Process;

	/// <summary>
	/// Implements a workflow bar for the marcoScope. Build like a state machine.
	/// </summary>
	public class ModuleWorkflowBar : RALVONOWorkflowBar
	{
		/// <summary>
		/// For receiving update messages.
		/// </summary>
		private IObserver         m_Observer;
		/// <summary>
		/// Recomputed on every InitWorkflowBar from all configured items, including those the
		/// licence check hides.
		/// </summary>
		private bool					m_ContainsStepAcquire = false;

		/// <summary>
		/// Standard ctor.
		/// </summary>
		public ModuleWorkflowBar()
		{
			WorkflowChanged     += new EventHandler( OnWorkflowChanged );
			ConnectionPointChanged    += new EventHandler( OnConnectionPointChanged );

			m_Observer = SubjectManager.CreateObserver( "ModuleWorkflowBar" );
			m_Observer.UpdateEvent += new ObserverUpdateHandler( OnUpdateObserver );
			m_Observer.Register( GUISubjectNode.Instance.WorkflowBar );
			m_Observer.Register( GUISubjectNode.Instance.WorkflowBarItems );
			m_Observer.Register( GUISubjectNode.Instance.IsProductCodeELF );
			m_Observer.Register( GUISubjectNode.Instance.IsAF6000EWithoutLicense );
			// Registered, yet no handler branch reacts to a data source type change.
			m_Observer.Register( ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentType );

			InitWorkflowBar();
		}

		/// <summary>
		/// Standard dtor.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if ( m_Observer != null )
				{
					m_Observer.Dispose();
					m_Observer = null;
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Standard observer method.
		/// Decides what is to be done when an observer is notified of a change.
		/// </summary>
		private void OnUpdateObserver( object sender, EventArgs e )
		{
			if ( m_Observer.HasEntryChanged( GUISubjectNode.Instance.WorkflowBar ) )
			{
				UpdateActiveItem();
			}
			if ( m_Observer.HasEntryChanged( GUISubjectNode.Instance.WorkflowBarItems ) )
			{
				InitWorkflowBar();
			}
			if ( m_Observer.HasEntryChanged( GUISubjectNode.Instance.IsProductCodeELF ) || m_Observer.HasEntryChanged( GUISubjectNode.Instance.IsAF6000EWithoutLicense ) )
			{
				InitWorkflowBar();
			}
		}

		private void OnWorkflowChanged( object sender, EventArgs e )
		{
			MessageArgs msgArgs = (MessageArgs) e;
			GUISubjectNode.Instance.WorkflowBar.Set( (EWorkflowBar) msgArgs.ID );

			// Pushes the new workflow selection to the other observers at once.
			m_Observer.Update();
		}

		private void OnConnectionPointChanged( object sender, EventArgs e )
		{
			//
			// Send a message about the user clicking the ConnectionPoint button.
			//
			GUISubjectNode.Instance.WorkflowConnectionPoint.Set( ConnectionPoint );
			m_Observer.Update();
		}

		public bool ContainsStepAcquire
		{
			get
			{
				return m_ContainsStepAcquire;
			}
		}

		protected void InitWorkflowBar()
		{
			EWorkflowBar eCurActive = EWorkflowBar.eWFB_None;
			EWorkflowBar eFirstActive = EWorkflowBar.eWFB_None;
			bool bFoundCurActive = false;
			// A negative ActiveItem means no item is active; the explorer step is then the
			// default.
			int nPos = ActiveItem;
			if ( nPos >= 0 )
			{
				WorkflowItem item = WorkflowItems[ nPos ];
				eCurActive = (EWorkflowBar) item.ID;
			}

			// Items are cleared only after the current active ID has been read from them.
			WorkflowItems.Clear();
			//
			// Add items to the workflow bar
			//
			Font = VelmeTro.General.FontHelper.GetUnivers57Font( 8, FontStyle.Regular );
			Dock = DockStyle.Fill;

			Hashtable dictWorkflowBarItems = (Hashtable) GUISubjectNode.Instance.WorkflowBarItems.Get();

			nPos = 0;
			m_ContainsStepAcquire = false;
			ArrayList arr = new ArrayList();
			foreach( GUI_WorkflowBar workflowBar in dictWorkflowBarItems.Values )
			{
				arr.Add(workflowBar);

				if(workflowBar.eWorkflowBar == EWorkflowBar.eWFB_Acquire)
					m_ContainsStepAcquire = true;
			}
			// Hashtable order is unspecified, so sorting gives a stable bar order set by
			// GUI_WorkflowBar's comparison.
			arr.Sort();
			bool checkELFLicense=(bool)GUISubjectNode.Instance.IsProductCodeELF.Get() || (bool)GUISubjectNode.Instance.IsAF6000EWithoutLicense.Get();
			foreach(GUI_WorkflowBar workflowBar in arr)
			{		
                // Under either licence flag, only steps whose enum value lies below
                // eWFB_Process are shown.
                if(!checkELFLicense || (int)workflowBar.eWorkflowBar<(int)EWorkflowBar.eWFB_Process ) // only TileScan, QualityCheck, Overview and Snap are allowed for QLM1 and QLM3
				{
					WorkflowItem workflowItem = new WorkflowItem();
					workflowItem.ID       = (EWorkflowBar) workflowBar.eWorkflowBar;
					workflowItem.Disabled = !workflowBar.Enable;
					workflowItem.Text     = ResObj.Instance.GetString( ((EWorkflowBar) workflowBar.eWorkflowBar).ToString() );
					WorkflowItems.Add( workflowItem );

					if ( (EWorkflowBar) workflowBar.eWorkflowBar == eCurActive )
					{
						bFoundCurActive = true;
					}
					// nPos counts shown items only, so the first step that passed the licence
					// filter becomes the fallback.
					if (nPos == 0)
					{
						eFirstActive	= (EWorkflowBar) workflowBar.eWorkflowBar;
					}
					nPos++;
				}
			}				
			// eCurActive is worked out here. When the step that was active is no longer shown, the
			// fallback is written to the WorkflowBar entry, from which UpdateActiveItem takes the
			// active step; before any step was active the entry keeps the start step.
			if ( !bFoundCurActive )
			{
				if ( eCurActive != EWorkflowBar.eWFB_None )
				{
					GUISubjectNode.Instance.WorkflowBar.Set( eFirstActive );
				}
				eCurActive = eFirstActive;
			}
			UpdateActiveItem();

			WorkflowBarText = "";
		}

		protected void UpdateActiveItem()
		{
			// The subject entry is the single source of the active step; an ID not among the items
			// leaves none active.
			EWorkflowBar eCurActive = (EWorkflowBar) GUISubjectNode.Instance.WorkflowBar.Get();
			foreach( WorkflowItem workflowItem in WorkflowItems )
			{
				workflowItem.Active = ( (EWorkflowBar) workflowItem.ID == eCurActive );
			}
			CalculateItemRegions();
			Invalidate();
			Update();
		}
	}
}
