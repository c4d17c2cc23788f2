using System;
using TaldeVel;
namespace ImageProcessing
{
	/// <summary>
	/// Base of the filters that compute each pixel from its neighbourhood (kernel) in the plane or, with a
	/// kernel depth above 1, in the z stack.
	/// </summary>
	public abstract class KernelFilter : ImageToImageFilter
	{
		/// <summary>
		/// Kernel parameters.
		/// </summary>
		public class ParameterSet : ICloneable
		{
			/// <summary>
			/// Shape of the neighbourhood.
			/// </summary>
			public EKernelShape KernelShape;

			/// <summary>
			/// Radius of the kernel in x (Width) and y (Height) in pixels, and its size in z in slices
			/// (1: planes only, 3: one slice above and below).
			/// </summary>
			public Size3D KernelSize3D;

			/// <summary>
			/// How often the kernel is applied.
			/// </summary>
			public int Iterations;

			/// <summary>
			/// How strongly sharpening adds the difference of the pixel from its neighbourhood.
			/// </summary>
			public float WeightFactor;

			public ParameterSet()
			{
				KernelShape = EKernelShape.eCube;
				KernelSize3D = new Size3D(1, 1, 1);
				Iterations = 1;
				WeightFactor = 1.0f;
			}

			public object Clone()
			{
				return MemberwiseClone();
			}

			public override bool Equals(object obj)
			{
				ParameterSet other = obj as ParameterSet;
				return other != null && other.KernelShape == KernelShape && other.KernelSize3D.Equals(KernelSize3D)
					&& other.Iterations == Iterations && other.WeightFactor == WeightFactor;
			}

			public override int GetHashCode()
			{
				return ((int)KernelShape * 31 + KernelSize3D.Width * 7 + KernelSize3D.Depth) * 31 + Iterations;
			}
		}

		protected ImageProcessing.KernelFilter.ParameterSet m_Parameters = new ImageProcessing.KernelFilter.ParameterSet();

		public KernelFilter()
		{
		}

		public KernelFilter(CancelTestDelegate pPerformAdditionalCancelTest) : base(pPerformAdditionalCancelTest)
		{
		}

		public ImageProcessing.KernelFilter.ParameterSet Parameters
		{
			get
			{
				return m_Parameters;
			}
			set
			{
				m_Parameters = value;
				InvokeParametersChanged(this);
			}
		}

		/// <summary>
		/// A kernel needs parameters and an input image.
		/// </summary>
		protected override bool VerifyParameters()
		{
			return m_pInputImage != null && m_Parameters != null;
		}

		/// <summary>
		/// True if the kernel reaches into neighbouring z slices.
		/// </summary>
		protected bool Is3D
		{
			get { return m_Parameters.KernelSize3D.Depth > 1; }
		}

		/// <summary>
		/// Half sizes of the kernel in x, y and z. Box_3 is always one pixel in each direction.
		/// </summary>
		protected void GetRadii(out int rx, out int ry, out int rz)
		{
			Size3D size = m_Parameters.KernelSize3D;
			bool box3 = m_Parameters.KernelShape == EKernelShape.Box_3;
			rx = box3 ? 1 : Math.Max(0, size.Width);
			ry = box3 ? 1 : Math.Max(0, size.Height);
			rz = Is3D ? (box3 ? 1 : size.Depth / 2) : 0;
		}

		/// <summary>
		/// Native code of the kernel's shape: 0 box, 1 cross, 2 ellipsoid.
		/// </summary>
		protected int GetShapeCode()
		{
			switch (m_Parameters.KernelShape)
			{
				case EKernelShape.eCross:
					return 1;
				case EKernelShape.eSphere:
					return 2;
				default:
					return 0;
			}
		}
	}
}
