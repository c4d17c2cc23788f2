using System;

namespace VelmeTro.Pattern
{
	/// <summary>
	/// Informs an Observer that a subject it registered for has changed.
	/// </summary>
	public delegate void ObserverUpdateHandler(object sender, ObserverUpdateArgs e);

	/// <summary>
	/// The model part of the observer pattern: a set of values whose Status counts the changes.
	/// Each value is reached through a SubjectID; setting it changes the status, and the
	/// subject's ChangeManager then tells every registered Observer.
	/// </summary>
	public class Subject
	{
		private Status			m_Status;
		private ChangeManager	m_ChangeManager;

		/// <summary>
		/// A subject whose changes also count as changes of the parent status (may be null).
		/// </summary>
		public Subject(Status parentStatus)
		{
			m_Status = new Status(parentStatus);
			m_ChangeManager = new ChangeManager(this);
		}

		/// <summary>Number that grows with every change of the subject.</summary>
		public ulong Status
		{
			get { return m_Status.Value; }
		}

		/// <summary>The manager that updates the observers of this subject.</summary>
		public ChangeManager ChangeManager
		{
			get { return m_ChangeManager; }
		}

		/// <summary>
		/// Marks the subject changed and updates its observers.
		/// </summary>
		public void Change()
		{
			m_Status.Change();
			m_ChangeManager.Update();
		}
	}

	/// <summary>
	/// Names one value of a subject; observers register with it and read and write the value
	/// through ObserverAccess.
	/// </summary>
	public class SubjectID
	{
		private Subject			m_Subject;
		private string			m_Name;
		private SubjectAccess	m_Access;

		public SubjectID(Subject subject, string strName, object initialValue)
		{
			m_Subject = subject;
			m_Name = strName;
			m_Access = new SubjectAccess(subject, initialValue);
		}

		public string Name							{ get { return m_Name; } }
		public ChangeManager ChangeManager			{ get { return m_Subject.ChangeManager; } }
		public SubjectAccess ObserverAccess			{ get { return m_Access; } }
	}

	/// <summary>
	/// Holds the value of a SubjectID; a set value changes the subject.
	/// </summary>
	public class SubjectAccess
	{
		private Subject	m_Subject;
		private object	m_Value;

		public SubjectAccess(Subject subject, object initialValue)
		{
			m_Subject = subject;
			m_Value = initialValue;
		}

		public object Get()
		{
			return m_Value;
		}

		/// <summary>
		/// Stores the value; a value different from the stored one changes the subject.
		/// </summary>
		public bool Set(object value)
		{
			if (object.Equals(m_Value, value))
				return true;
			m_Value = value;
			m_Subject.Change();
			return true;
		}
	}
}
