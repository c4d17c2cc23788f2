/*
 * A counter that starts at 1; each Change increments it and repeats up the parent chain.
 */
#region using directives


#endregion using directives

namespace VelmeTro.Pattern
{
	public class Status
	{
		private ulong TheStatus;
		private Status TheParent;

		public Status(Status Parent)
		{
			TheStatus = 1;
			TheParent = Parent;
		}

		public ulong Value
		{
			get { return TheStatus; }
		}

		public void Change()
		{
			TheStatus++;
			if (TheParent != null)
				TheParent.Change();
		}
	}
}
