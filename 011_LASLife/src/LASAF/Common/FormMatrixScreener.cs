/*
 * Reports three boolean track settings (X revert, Y revert, XY flipped), each read on every access
 * from the shared MatrixSubjectNode instance.
 */
using GUISubject.SubjectNodes;
using GUISubject.Interfaces;

namespace LASAF.Common
{
	public class FormMatrixScreener : IMatrixScreener
	{
		public bool TrackXRevert
		{
			get
			{
				return MatrixSubjectNode.Instance.TrackXRevert.Value;
			}
		}

		public bool TrackYRevert
		{
			get
			{
				return MatrixSubjectNode.Instance.TrackYRevert.Value;
			}
		}

		public bool TrackXYFlipped
		{
			get
			{
				return MatrixSubjectNode.Instance.TrackXYFlipped.Value;
			}
		}
	}
}
