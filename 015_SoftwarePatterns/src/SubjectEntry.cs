namespace SoftwarePatterns
{
	#region using

	using System;
	using System.Collections;
	using System.Diagnostics;

	#endregion

	// This class should not be exported to ISubjectEntry, 
	// so it is not inherited from TSubjectEntry
	internal class SubjectEntry : DebugObject,
	                              ISubjectEntry
	{
		#region implementation (private stuff)

		#region member variables

		/// <summary>
		/// Starts at 1 and is incremented before use, so the first ID is 2. The increment is not
		/// thread-safe.
		/// </summary>
		private static ulong m_StaticCount = 1;

		// Special Counter for you, if you need it, but i doubt it
		private static CounterObject m_Counter = null;
		// Our value
		protected object m_TheValue;
		private Status m_TheStatus;
		// The instance ID
		private ulong m_TheID;
		// the name for the instance
		private string m_TheName;

		// Who wants to be informed, if this object's value changes?
		private Subject m_OwnerSubject;
		// Who wants to be informed, if this object's value changes?
		private SortedList m_Observers;
		// Who wants to check, if this object's value is valid?
		private SortedList m_Validators;

		private bool m_TraceChangesInLogFile;
		private DebugTracer m_Tracer;
		#endregion

		/// <summary>
		/// Throws if InitialValue is null or is not cloneable, convertible or a value type. Such a
		/// value could never be stored.
		/// </summary>
		public SubjectEntry(Subject ASubject,
		                    Status ParentStatus,
		                    string AName,
		                    object InitialValue)
			: base(ref m_Counter)
		{
			m_StaticCount++;
			m_TheID = m_StaticCount;
			m_OwnerSubject = ASubject;
			m_TheStatus = new Status(ParentStatus);
			m_Observers = new SortedList();
			m_Validators = new SortedList();
			m_TheValue = null;
			m_TheName = AName;
			if (!Set(InitialValue))
				throw new Exception("InitialValue of " + AName +
				                    " has wrong type:" +
				                    (InitialValue == null
				                     	? "null"
				                     	: InitialValue.GetType().ToString()));
			// The stored copy should equal the original. If it does not, the type's Equals
			// compares references, and Set will treat every assignment as a change.
			if (!m_TheValue.Equals(InitialValue))
			{
				//The object type has no appropriate Equals method
				string strBuf = string.Format(
					"{0}/{1}: The type {2} has no appropriate Equals method",
					ASubject.Name, AName, InitialValue.GetType());
				System.Diagnostics.Trace.WriteLine(strBuf);
			}
		}
		#endregion

		#region ISubjectStatusEntry

		// has the type passed in the constuctor
		public bool IsValid
		{
			// Stays false only when no value is held, for example after Dispose.
			get { return m_TheValue != null; }
		}

		private void DoChange()
		{
			// update the status and the trace
			m_TheStatus.Change();
			SubjectManager.ActivateSubjectEntryForChange(this);
		}
		#endregion

		#region ISubjectEntryReadOnly

		public string Name
		{
			get { return m_TheName; }
		}

		public ulong Status
		{
			get { return m_TheStatus.Value; }
		}

		public ulong ID
		{
			get { return m_TheID; }
		}

		public static ulong ReferenceCount
		{
			get { return GetReferenceCount(m_Counter); }
		}

		public bool TraceChangesInLogFile
		{
			get { return this.m_TraceChangesInLogFile; }
			set
			{
				this.m_TraceChangesInLogFile = value;
				if (this.m_TraceChangesInLogFile)
					this.m_Tracer = new DebugTracer(DebugTracer.EShow.ShowNone);
				else
					this.m_Tracer = null;
			}
		}
		#endregion

		#region ISubjectEntry

		/// <summary>
		/// Returns false for null or for a type other than the first stored one. An equal value
		/// returns true without raising a change.
		/// </summary>
		public bool Set(object NewValue)
		{
			if (NewValue == null)
				return false;

			// is the type ok?
			if (this.m_TheValue != null)
			{
				if (!NewValue.GetType().Equals(this.m_TheValue.GetType()))
					return false;
				// return at equal value (avoids change status)
				if (this.m_TheValue.Equals(NewValue))
					return true;
			}

			if (m_Tracer != null)
			{
				this.m_Tracer.Write("Entry({0}) {1}/{2} = {3} ",
				                  this.m_TheID.ToString(),
				                  this.m_OwnerSubject.Name,
				                  this.m_TheName,
				                  NewValue.ToString());
				this.m_Tracer.Trace();
			}
			
			// The change is reported before the copy is stored, so DoChange runs while the old
			// value is still held.
			if (NewValue is ICloneable)
			{
				DoChange();
				this.m_TheValue = ((ICloneable) NewValue).Clone();
				return true;
			}

			if (NewValue is IConvertible)
			{
				DoChange();
				// ToType to the value's own type yields a separate copy for convertible types such
				// as string or int.
				this.m_TheValue = ((IConvertible) NewValue).ToType(
					NewValue.GetType(), null);
				return true;
			}

			if (NewValue is ValueType)
			{
				DoChange();
				this.m_TheValue = NewValue;
				return true;
			}

			// Reference types that are neither cloneable nor convertible are rejected.
			return false;
		}


		/// <summary>
		/// Returns a copy, so callers cannot mutate the stored value. The order of checks matches
		/// Set.
		/// </summary>
		public object Get()
		{
			if (this.m_TheValue == null)
				return null;
			if (this.m_TheValue is ICloneable)
				return ((ICloneable) this.m_TheValue).Clone();
			if (this.m_TheValue is IConvertible)
				return ((IConvertible) this.m_TheValue).ToType(
					this.m_TheValue.GetType(), null);
			if (this.m_TheValue is ValueType)
				return this.m_TheValue;
			return null;
		}
		#endregion

		#region Observers

		public void AddObserver(Observer TheObserver)
		{
			if (TheObserver == null)
				return;
			// Keyed by observer ID, so adding the same observer twice has no effect.
			if (!this.m_Observers.Contains(TheObserver.ID))
				this.m_Observers.Add(TheObserver.ID, TheObserver);
		}

		public void RemoveObserver(Observer TheObserver)
		{
			if (TheObserver == null)
				return;
			if (this.m_Observers.Contains(TheObserver.ID))
				this.m_Observers.Remove(TheObserver.ID);
		}
		#endregion

		#region Validator

		public void AddValidator(IValidator TheValidator)
		{
			if (TheValidator == null)
				return;
			if (!this.m_Validators.Contains(TheValidator.ID))
			{
				this.m_Validators.Add(TheValidator.ID, TheValidator);
				// Adding a validator schedules a change pass, so the new validator sees the
				// current value.
				SubjectManager.ActivateSubjectEntryForChange(this);
			}
		}

		public void RemoveValidator(IValidator TheValidator)
		{
			if (TheValidator == null)
				return;
			if (this.m_Validators.Contains(TheValidator.ID))
			{
				this.m_Validators.Remove(TheValidator.ID);
				SubjectManager.ActivateSubjectEntryForChange(this);
			}
		}
		#endregion

		#region Transmit info to Observer and Validator

		public ArrayList GetObservers()
		{
			var
				AL = new ArrayList(this.m_Observers.Count);
			// Make a simple arraylist, since changes may occur while iterationg.
			// When dealing with threads, the approach requires much less locking
			foreach (DictionaryEntry entry in this.m_Observers)
			{
				var observer = (Observer) entry.Value;
				AL.Add(observer);
			}
			return AL;
		}

		public ArrayList GetValidators()
		{
			var
				AL = new ArrayList(this.m_Validators.Count);
			// Make a simple arraylist, since changes may occur while iterationg.
			// When dealing with threads, the approach requires much less locking
			foreach (DictionaryEntry entry in this.m_Validators)
			{
				var validator = (Validator) entry.Value;
				AL.Add(validator);
			}
			return AL;
		}
		#endregion

		#region IDispose

		public void Dispose()
		{
			// UnRegister is called with false, presumably so the observer does not remove itself
			// from this list while it is being enumerated.
			foreach (DictionaryEntry entry in this.m_Observers)
			{
				var observer = (Observer) entry.Value;
				observer.UnRegister(this, false);
			}
			foreach (DictionaryEntry entry in this.m_Validators)
			{
				var validator = (Validator) entry.Value;
				validator.UnRegister(this, false);
			}
			this.m_TheValue = null;
			this.m_Validators.Clear();
			this.m_Observers.Clear();
			this.m_TheStatus.Dispose();
			this.m_OwnerSubject = null;
		}
		#endregion
	}
}
