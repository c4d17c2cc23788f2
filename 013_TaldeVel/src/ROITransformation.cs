using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace TaldeVel
{
	/// <summary>
	/// Scale factors of the two axes.
	/// </summary>
	public struct ROIScaling
	{
		public float XScale;
		public float YScale;
	}

	/// <summary>
	/// Places a ROI's vertices in the world: scaled first, then rotated (degrees) about the
	/// origin, then translated. A new transformation scales by 0; Reset makes it the identity.
	/// </summary>
	public struct ROITransformation
	{
		#region Public Data members
		public PointF Translation;
		public ROIScaling Scaling;
		public float Rotation;
		#endregion

		#region Public Methods
		/// <summary>
		/// Makes this the identity: no translation, scale 1, no rotation.
		/// </summary>
		public void Reset()
		{
			Translation = new PointF(0, 0);
			Scaling.XScale = 1;
			Scaling.YScale = 1;
			Rotation = 0;
		}

		public Matrix CreateMatrix()
		{
			Matrix m = new Matrix();
			m.Scale(Scaling.XScale, Scaling.YScale, MatrixOrder.Append);
			m.Rotate(Rotation, MatrixOrder.Append);
			m.Translate(Translation.X, Translation.Y, MatrixOrder.Append);
			return m;
		}

		/// <summary>
		/// This transformation followed by OuterTrans, as one: scales multiply, rotations add and
		/// the translation is moved by OuterTrans. Exact while OuterTrans scales both axes alike
		/// or this one does not rotate.
		/// </summary>
		public ROITransformation GetResultantTransformation(ROITransformation OuterTrans)
		{
			ROITransformation result = new ROITransformation();
			result.Scaling.XScale = Scaling.XScale * OuterTrans.Scaling.XScale;
			result.Scaling.YScale = Scaling.YScale * OuterTrans.Scaling.YScale;
			result.Rotation = Rotation + OuterTrans.Rotation;
			PointF[] origin = new PointF[1] { Translation };
			OuterTrans.CreateMatrix().TransformPoints(origin);
			result.Translation = origin[0];
			return result;
		}
		#endregion
	}
}
