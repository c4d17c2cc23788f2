using System;
using System.Collections;

namespace VelmeTro.Pattern
{
	/*************************************************************************************************
	 * 	- The ObserverUpdateArgs class is used to inform an Observer, that something has been
	 *    changed. The information is sent via 'ObserverUpdateHandler' to an Observer. Currently
	 *    there is no content (because GUI Observer does not need any further information).
	 *  - To distinguish ObserverUpdateArgs for different observer, this class might be in future
	 *    inherited from a new class that knows the observer ID as member.
	*************************************************************************************************/
	public class ObserverUpdateArgs : System.EventArgs
	{
		/***************************************************************************************
		 * Constructor
		***************************************************************************************/
		public ObserverUpdateArgs()
		{}
	} // ObserverUpdateArgs	
		


	/**************************************************************************************************
	 * - The observer class is the part of the MVC, that is represented by the GUI-Controls.
	 * 	 One Observer object reads values from the GUIs (view part) and sends it to the model,
	 * 	 via a set-call on the model-object. The observer contains a 'Subjects-Member' (- does this 
	 *   sentence make sense -), that contains a reference to all subjects (in the GUI, there are 
	 *   several GUI-Controls with subjects and one observer-object). In the 'Update-Section' this 
	 *   collection is used to update all 'definded' subjects.
	 * - Although it is possible to trigger an update from the outside, an Observer object decides on
	 *   its own when and how to update a subject. Therefore the following event exist:
	 *   	- OnSubjectGet: Used to load subject-values from the model and display them on the view
	 * 		- OnSubjectSet: Used to save subject-values to the model coming from the view
	 *   For this reason it is essential, that the Observer knows the fully specified subject name.
	 *   As one observer usually controls more than one subject, the is a collection with all declared 
	 *   subjects (all names are known) and an additional collection with the known change manager (
	 *   because event-handlers are defined for all change manager, and not for all single subject-names)
	 *   that are part of this observer.
	 * - Although the name of the events are a little cryptic (OnSubjectGet), the speak for themselfs.
	 *   OnSubjectGet (as an example) is fired if a registered subject is changed (value). The event
	 *   belongs to a change manager which is part of the subject. Therefore the event handler in this
	 *   class will then load the new value, and update the surrounding GUI control (calls the Update
	 *   function of the base-class - see FreqVsTime for one possible implementation). 
	**************************************************************************************************/	
	public class Observer : IDisposable
	{		
		/***************************************************************************************
		 * Class members
		***************************************************************************************/
		ArrayList	MyIDList;			// collection with subject-names
		/// <summary>
		/// Holds each distinct change manager once, even when several subjects share it.
		/// </summary>
		ArrayList	MyChangeManagerList;	// collection with reference to the change manager

		/***************************************************************************************
		 * Observer events
		***************************************************************************************/
		private ObserverUpdateHandler	hb;
		public event ObserverUpdateHandler UpdateEvent
		{
			// Add and remove lock the instance, so subscribers can change from other threads
			// without losing a delegate.
			[ System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.Synchronized ) ]
			add
			{
				hb += value;
			}
			[ System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.Synchronized ) ]
			remove 
			{ 
				hb -= value;
			}
		}
		/***************************************************************************************
		 * Public methods
		***************************************************************************************/
		public Observer()
		{
			MyIDList = new ArrayList();
			MyChangeManagerList = new ArrayList();
		} //con


		~Observer()
		{} //dest
		
		public void OnChangeManagerUpdate() 
		{
			ObserverUpdateArgs e = new ObserverUpdateArgs();
			// Copies the delegate before the null check, so a handler removed on another thread
			// between the test and the call does not cause a null call.
			ObserverUpdateHandler handler = hb;
			if (handler != null)
				handler(this, e);
		}
        
		public void Update()
		{
			// Updates each change manager once rather than once per subject. Several subjects can
			// share the same manager.
			foreach (ChangeManager cm in MyChangeManagerList)
				cm.Update();
		}

		/// <summary>
		/// Returns the value for a subject
		/// </summary>
		public object GetValue(SubjectID ID)
		{
			// The value is read through the subject's own accessor; the observer stores no values
			// itself.
			return ID.ObserverAccess.Get();
		}

		/// <summary>
		/// Sets a new value for a subject
		/// </summary>
		public bool SetValue(SubjectID ID, object Value)
		{
			return ID.ObserverAccess.Set(Value);
		}

		/// <summary>
		/// Registers a subject with its change manager. A subject can by registered repeatedly.
		/// </summary>
		public bool Register(SubjectID ID )
		{
			// Registering an ID that is already listed returns true without calling AddObserver
			// again, so duplicates are never added.
			if (MyIDList.Contains(ID))
				return true;

			// If the change manager refuses the observer, the ID is not recorded and the manager
			// list stays as it was.
			if (!ID.ChangeManager.AddObserver(ID, this))
				return false;

			MyIDList.Add(ID);
			// Rebuilds the manager list from all IDs after each successful add, keeping it in step
			// with MyIDList.
			UpdateChangeManagerList();
			return true;
		}
        

		
		/************************************************************************************
		 * deregisters this observer from the change-managers of all registered subjects.
		************************************************************************************/
		public void Dispose()
		{
			// The ID list is not cleared here, so a second call asks each manager to remove this
			// observer again.
			foreach(SubjectID id in MyIDList)
				id.ChangeManager.RemoveObserver(id, this);
        }

		/***************************************************************************************
		 * Private methods
		***************************************************************************************/
		/// <summary>
		/// Updates the ChangeManagerList with all necessary changemanager references needed by
		/// the Observer.
		/// </summary>
		private void UpdateChangeManagerList()
		{
			// Rebuilding from scratch rather than appending keeps each manager exactly once,
			// checked with Contains.
			MyChangeManagerList.Clear();
			foreach(SubjectID id in MyIDList)
				if (!MyChangeManagerList.Contains(id.ChangeManager))
					MyChangeManagerList.Add(id.ChangeManager);
		} //fn
	
		
	} //class: Observer	
	
	
} //ns: Pattern
