using System.Windows.Forms;
using System.Collections;

using HWServerConnection;
using VelmeTro.General;

namespace LASLife.Modules
{

	/// <summary>
	/// Enables or disables either one control or a list of controls depending on hardware scan
	/// state; the list mode takes precedence once it holds any item.
	/// </summary>
	public class ScanDependentEnabler : IEnabler, System.IDisposable
	{
		#region Singleton Implementation
		private static readonly ScanDependentEnabler m_Instance = new ScanDependentEnabler();
		public static ScanDependentEnabler Instance
		{
			get
			{
				return m_Instance;
			}
		}
		#endregion

		#region Member variables

		private SoftwarePatterns.IObserver			m_Observer								= null;
		private Control								m_Control								= null;
		/// <summary>
		/// When this list is non-empty, SetEnableState uses it and ignores m_Control.
		/// </summary>
		private ArrayList							m_ControlList							= new ArrayList();	// list of controls using the same instance of ScanDependentEnabler
		private bool								m_bEnableState;												// state of enabling specific to the instance (true to enable)
		private bool								m_bAdditionalEnableState				= true;				// state of same type of enabling but different algorithm (false to disable)
		public static SoftwarePatterns.ITSubjectEntryReadOnly<int>
													ScanState								= HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanState;
		/// <summary>
		/// When true, controls follow the idle/prepare state; when false they follow the
		/// live-change state.
		/// </summary>
		private bool								m_bContinuous							= true;				// control is valid on both Live and Acquire
	
		#endregion

		#region Constructor

		/// <summary>
		/// Constructor
		/// As argument the control to be enabled/disabled must be passed.
		/// </summary>
		/// <param name="control"> control to be enabled</param>
		public ScanDependentEnabler(Control control)
		{
			Enable(control);
			this.Register();
		}

		public ScanDependentEnabler(ArrayList Controls)
		{
			Enable(Controls);
			this.Register();
		}

		

		public ScanDependentEnabler()
		{
			this.Register();
		}

		/// <summary>
		/// This methode registers/adds a control to the Control enable list; the controls in this list are automatically enabled/disabled if a scan (live/acquire) is finished/started. 
		/// </summary>
		/// <param name="c"> is a control</param>
		public void Add(Control c)
		{
			if(c != null)
			{
				ControlItem item	= new ControlItem(c);
				c.EnabledChanged	+= new System.EventHandler(m_Control_EnabledChanged);
				m_ControlList.Add(item);
				if(m_Observer == null)
				{
					this.Register();
				}
			}
		}

		/// <summary>
		/// This methode removes a control from the control enable list; 
		/// </summary>
		/// <param name="c"> is the control to be removed</param>
		public void Remove(Control c)
		{
			if(c != null)
			{
				// The copy lets items be removed from m_ControlList while iterating; removing
				// during a foreach over the same ArrayList would throw.
				c.EnabledChanged -= new System.EventHandler(m_Control_EnabledChanged);

				// create a copy of control list
				ArrayList list		= (ArrayList)ControlList.Clone();

				// iterate through the copy and remove given ControItem from source list
				foreach (ControlItem item in list)
				{
					if(item.Control == c)
					{
						m_ControlList.Remove(item);
					}
				}
			}
		}

		/// <summary>
		/// This methode removes a complete control collection from the control enable list; 
		/// </summary>
		/// <param name="cc"> is the controls collection to be removed</param>
		public void Remove(Control.ControlCollection cc)
		{
			foreach(Control c in cc)
			{
				Remove(c);
			}
		}
		#endregion

		#region Event handling

		/// <summary>
		/// Registers the Class as an observer for all necessary Subject Entries
		/// </summary>
		private void Register()
		{
			// Creating an observer, and registering all entries having impact on the panel's behaviour
			m_Observer = SoftwarePatterns.SubjectManager.CreateObserver("ScanDependentEnabler");
			m_Observer.UpdateEvent	+= new SoftwarePatterns.ObserverUpdateHandler(OnUpdateObserver);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.CanDoChangeOnIdleOrPrepare);	
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.CanDoChangeOnLive);
			m_Observer.Register(HWServerConnection.ScanStateChecker.Instance.SendChange);
			m_Observer.Register(GUISubject.GUISubjectNode.Instance.RefreshCanDoChangeOnLive);

		}

		/// <summary>
		/// Calls SetEnableState() if some Entries have changed, thus keeping the panel's behaviour updated
		/// </summary>
		/// <param name="sender">Sender of the update event (not used)</param>
		/// <param name="e">Event arguments (not used)</param>
		private void OnUpdateObserver(object sender, System.EventArgs e)
		{
			if(m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.CanDoChangeOnIdleOrPrepare) ||
				m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.CanDoChangeOnLive) ||
				m_Observer.HasEntryChanged(HWServerConnection.ScanStateChecker.Instance.SendChange) ||
				m_Observer.HasEntryChanged(GUISubject.GUISubjectNode.Instance.RefreshCanDoChangeOnLive))
			{
				SetEnableState();
			}
		}
		#endregion

		#region Private methods

		/// <summary>
		/// saves last enabled state of the control(s)
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_Control_EnabledChanged(object sender, System.EventArgs e)
		{
			// Records the control's enabled state after outside changes; SetEnableState detaches
			// this handler while it changes Enabled itself so its own changes are not recorded.
			if (m_Control != null)
			{
				m_bEnableState = m_Control.Enabled;
			}
			else if(m_ControlList.Count > 0)
			{
				foreach(ControlItem item in m_ControlList)
				{
					item.LastEnabledState = item.Control.Enabled;
				}
			}
		}
		#endregion

		#region Public methods

		/// <summary>
		/// SetAdditionalEnableState(bool bEnable) is another level of enabling the control.
		/// </summary>
		/// <param name="bEnable"></param>
		public void SetAdditionalEnableState(bool bEnable)
		{
			m_bAdditionalEnableState = bEnable;
			SetEnableState();
		}

		public void Enable(Control control)
		{
			m_Control							= control;
			m_bEnableState						= m_Control.Enabled;
			m_Control.EnabledChanged			+= new System.EventHandler(m_Control_EnabledChanged);
		}

		public void Enable(ArrayList list)
		{
			foreach(object o in list)
			{
				Control c				= o as Control;
				if(c != null)
				{
					ControlItem item	= new ControlItem(c);
					c.EnabledChanged	+= new System.EventHandler(m_Control_EnabledChanged);
					m_ControlList.Add(item);
				}
			}
			
		}
		#endregion

		#region Enable/Disable - Helpers

		/// <summary>
		/// sets the enable state of control
		/// </summary>
		public void SetEnableState()
		{
			// A pending scan-state change counts as not idle, so idle-only controls are disabled
			// while it is in progress.
			bool bScanState	= HWServerConnection.ScanStateChecker.Instance.SendChange.Value;
			bool acquireState	= HWServerConnection.ServerStateNode_Root.Instance.Acquire.CanDoChangeOnIdleOrPrepare.Get();
			bool liveState		= HWServerConnection.ServerStateNode_Root.Instance.Acquire.CanDoChangeOnLive.Get();
			
			acquireState		= acquireState && !bScanState;

			// the following difference must be done in order to make controls that are active on idle/prepare state
			//	deactivated during changes in wizzard controls
			//	-> this prevents undefined situations of user changes and wizzard interference
			
			if(m_ControlList.Count > 0)
			{
				ArrayList activeControlList					= new ArrayList();
				ArrayList inactiveControlList				= new ArrayList();
			
				for(int i = 0; i < m_ControlList.Count; i++)
				{
					ControlItem item						= (ControlItem)m_ControlList[i];
					// The handler is detached before Enabled is touched and reattached afterwards,
					// including for disposed items, which are then removed.
					item.Control.EnabledChanged				-= new System.EventHandler(m_Control_EnabledChanged);
			
					if(!item.Control.IsDisposed)
						activeControlList.Add(item);
					else
						inactiveControlList.Add(item);
				}
			
				foreach(ControlItem item in inactiveControlList)
				{
					m_ControlList.Remove(item);
				}

				foreach(ControlItem item in activeControlList)
				{
					if(!acquireState)
					{
						if (!Continuous)	// Galatea. Only enable if condition is true and scan not running
							EnableControl(item.Control, liveState && m_bAdditionalEnableState, true);
						else				// Atlanta. Can be enabled during live if condition is true
							EnableControl(item.Control, acquireState && m_bAdditionalEnableState, true);
					}
					else
					{
						EnableControl(item.Control, m_bAdditionalEnableState, false);
					}
			
					item.Control.EnabledChanged				+= new System.EventHandler(m_Control_EnabledChanged);
				}
			}
			else
			{
				if (m_Control !=null)
				{
					m_Control.EnabledChanged	-= new System.EventHandler(m_Control_EnabledChanged);

					// A disposed single control ends this enabler: its observer is released so no
					// further updates arrive.
					if(m_Control.IsDisposed)
					{
						this.Dispose();
						return;
					}
				
					if(!acquireState)
					{
						if (!Continuous)	// Galatea. Only enable if condition is true and scan not running
							EnableControl(m_Control, liveState && m_bAdditionalEnableState, true);
						else				// Atlanta. Can be enabled durig live if condition is true
							EnableControl(m_Control, acquireState && m_bAdditionalEnableState, true);
					}
					else
					{
						EnableControl(m_Control, m_bAdditionalEnableState, false);
					}
				
					m_Control.EnabledChanged	+= new System.EventHandler(m_Control_EnabledChanged);
				}
				else
				{
					// With neither a list nor a control there is nothing to manage, so the enabler
					// disposes itself.
					this.Dispose();
				}
			}	
		}

		/// <summary>
		/// With And set, a control can only be disabled, never re-enabled, because the current
		/// Enabled is ANDed with the new value; without it the value is written directly.
		/// </summary>
		private void EnableControl(Control item, bool Enabled, bool And)
		{
			// if to be disabled and control already disabled return
			if (!Enabled && !item.Enabled)
				return;

			// if has a parent control and parent control disabled and enable is to be false return
			if (item.Parent != null)
			{	// Parent disabled and control is to be disabled so exit without doing anything
				// Disabling a control under a disabled parent is skipped, since the control is
				// already shown disabled through its parent.
				if (!item.Parent.Enabled && !Enabled)
					return;
			}

			// Should we enable it with an "and" statement?
			if(And)
			{
				item.Enabled	&= Enabled;
			}
			else
			{
				// Enable/disable control directly
				item.Enabled	= Enabled;
			}
			item.Refresh();
		}

		#endregion

		#region IDisposable implementation

		/// <summary>
		/// Provides a methode to release reference to observer.
		/// </summary>
		public void Dispose()
		{
			// Releases the observer and forgets all listed controls; event handlers on the
			// controls stay attached.
			if(m_Observer != null)
			{
				m_Observer.Dispose();
				m_Observer = null;
			}
			
			m_ControlList.Clear();
		}
		#endregion

		#region Public Properties

		public ArrayList ControlList
		{
			get
			{
				return m_ControlList;
			}
		}

		/// <summary>
		/// Gets or sets whether the control is valid on both Live and Acquire
		/// </summary>
		public bool Continuous
		{
			get
			{
				return m_bContinuous;
			}
			set
			{
				m_bContinuous		= value;
			}
		}
		#endregion

		#region ControlItem Object

		internal class ControlItem
		{
			#region Member variables
			
			private Control		m_Control		= null;
			private bool		m_bLastEnabled	= true;

			#endregion

			#region Constructor
			/// <summary>
			/// constructor
			/// </summary>
			/// <param name="control"> the control to register</param>
			public ControlItem(Control control)
			{
				m_Control		= control;
				m_bLastEnabled	= control.Enabled;
			}
			#endregion

			#region Public interface
			public bool LastEnabledState
			{
				get
				{
					return m_bLastEnabled;
				}
				set
				{
					m_bLastEnabled	= value;
				}
			}

			public Control Control
			{
				get
				{
					return m_Control;
				}
			}
			#endregion
		}
		#endregion

		/// <summary>
		/// True only when the scan state value is 0.
		/// </summary>
		public static bool Idle
		{
			get
			{
				return HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanState.Value == 0; // ID_Empty !!
			}
		}

	}
}
