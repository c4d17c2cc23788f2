/*
 * Holds a subject together with the status last seen for it. Status is a counter that starts at 1.
 * Each Change increments it and every ancestor along the parent chain, so one Change on a child of
 * a root makes both values 2, until Dispose cuts the link to the parent.
 */
using System;

namespace SoftwarePatterns
{
	/// <summary>
	/// One node of the hierachical hast-table based Subject manager List. 
	/// </summary>
	internal class	SubjectInfo
	{
		internal Subject	Subject;
		internal	ulong	LastStatus;
		internal SubjectInfo(Subject TheSubject)
		{
			this.Subject = TheSubject;
			LastStatus = 0;
		}
	}
	public class	Status : IDisposable
	{
		private ulong m_Status;
		private Status TheParent;
		
		public Status(Status Parent)
		{
			m_Status = 1;
			TheParent = Parent;
		}
		public void Dispose()
		{
			TheParent = null;
		}
		public ulong Value
		{
			get{return m_Status;}
		}
		public void Change()
		{
			m_Status++;
			if (TheParent!=null)
				TheParent.Change();
		}
	}
}
