/*
 * Behaves as LaserLinesAttachment in every respect except the attachment name it reports.
 */
namespace CommonDataStructures.Attachments
{
	public class SuperContinuumAOTFAttachment : LaserLinesAttachment
	{
		public override string Name
		{
			get { return "SUPERCONTINUUM_AOTF_SETTING"; }
		}


		public SuperContinuumAOTFAttachment() : base()
		{
		}
	}
}
