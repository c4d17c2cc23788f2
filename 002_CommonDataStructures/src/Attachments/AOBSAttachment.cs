namespace CommonDataStructures.Attachments
{
	/// <summary>
	/// Class for storing AOBS setting with the data. 
	/// This class functions as the same as LaserLinesAttachment class().
	/// </summary>
	public class AOBSAttachment : CommonDataStructures.Attachments.LaserLinesAttachment
	{
		/// <summary>
		/// Returned obj name. Also used as the file name.
		/// </summary>
		public override string Name
		{
			// Fixed name, which is also used as the file name when the attachment is stored;
			// changing it changes the file that is written.
			get	{ return ("AOBS_SETTING"); }
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public AOBSAttachment()
			: base()
		{
		}
	}
}
