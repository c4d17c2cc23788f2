using ProgressInformation;
using TaldeVel;
using LCSDataStructures;
using UnmanagedImageProcessing;
namespace ImageProcessing
{
	public class MorphologicalFilter : KernelFilter
	{
		/// <summary>
		/// The morphological operator.
		/// </summary>
		private EMorphTransformationType m_Type;

		public MorphologicalFilter(EMorphTransformationType type)
		{
			m_Type = type;
		}

		public override void UpdateOutputData()
		{
			GenerateOutputData();
		}

		/// <summary>
		/// Applies the operator with the kernel's shape and size to every channel, Iterations times.
		/// </summary>
		public override void GenerateOutputData()
		{
			int rx, ry, rz;
			GetRadii(out rx, out ry, out rz);
			int shape = GetShapeCode();
			GenerateBlocks(Is3D, delegate(CImageBlock src, CImageBlock dst, int channel)
			{
				unsafe
				{
					return CKernelOperations.Morphology(m_pUnmanagedFilter, src, dst, (int)m_Type, shape, rx, ry, rz, m_Parameters.Iterations);
				}
			});
		}
	}
}
