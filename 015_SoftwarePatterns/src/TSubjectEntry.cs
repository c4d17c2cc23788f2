/*
 * Wraps SubjectEntry with typed access: Value casts the copy returned by the base Get to Type, and
 * setting it goes through Set, discarding its success flag.
 */
namespace SoftwarePatterns
{
	using System;

	// this class is exported to users
	internal class TSubjectEntry<Type> : SubjectEntry,
	                                     ITSubjectEntry<Type>
	{
		public TSubjectEntry(Subject ASubject,
		                     Status ParentStatus,
		                     string AName,
		                     object InitialValue)
			: base(ASubject, ParentStatus, AName, InitialValue)
		{
		}

		public Type Value
		{
			get { return (Type) base.Get(); }
			set { Set(value); }
		}

		public new Type Get()
		{
			return Value;
		}
	}
}
