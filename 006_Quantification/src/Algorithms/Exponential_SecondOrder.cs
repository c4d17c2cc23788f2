/*
 * Fits and plots a five-parameter curve made of two exponential decays plus a constant, f(x) =
 * p0·e^(−x/p1) + p2 + p3·e^(−x/p4). EvalFunctionValue gives the model value at x and
 * EvalDerivations gives its partial derivative for each parameter, reporting zero for parameters
 * marked fixed. Draw paints the fitted Y values over the raw data.
 */
using System;
using System.Drawing;

namespace Quantification.Algorithms
{
	public class Exponential_SecondOrder : FitBaseFunction
	{
		public Exponential_SecondOrder() : base(5)
		{
		}

		/// <summary>
		/// Returns an all-zero array when time constant p1 or p4 is zero or every parameter is
		/// fixed, so no parameter moves rather than dividing by zero.
		/// </summary>
		public override double[] EvalDerivations(double x)
		{
			double[] derivatives = new double[m_params.GetLength(0)];
			try
			{
				if (m_params[1] != 0.0 && m_params[4] != 0.0 && !AllParamsFixed())
				{
					if (!m_TParameterFixList[0])
					{
						derivatives[0] = Math.Exp(-(x / m_params[1]));
					}
					else
					{
						derivatives[0] = 0.0;
					}
					if (!m_TParameterFixList[1])
					{
						// The derivative of p0·e^(−x/p1) with respect to p1 is p0·x/p1²·e^(−x/p1);
						// for example, p0=2, p1=1 and x=1 give 2·e^(−1) ≈ 0.74.
						derivatives[1] = m_params[0] * x / (m_params[1] * m_params[1]) * Math.Exp(-(x / m_params[1]));
					}
					else
					{
						derivatives[1] = 0.0;
					}
					if (!m_TParameterFixList[2])
					{
						derivatives[2] = 1.0;
					}
					else
					{
						derivatives[2] = 0.0;
					}
					if (!m_TParameterFixList[3])
					{
						derivatives[3] = Math.Exp(-(x / m_params[4]));
					}
					else
					{
						derivatives[3] = 0.0;
					}
					if (!m_TParameterFixList[4])
					{
						derivatives[4] = m_params[3] * x / (m_params[4] * m_params[4]) * Math.Exp(-(x / m_params[4]));
					}
					else
					{
						derivatives[4] = 0.0;
					}
				}
			}
			catch
			{
			}
			return derivatives;
		}

		protected override double EvalFunctionValue(double x)
		{
			double result = 0.0;
			try
			{
				// A zero time constant makes the model return 0 instead of dividing by zero.
				if (m_params[1] != 0.0 && m_params[4] != 0.0)
				{
					result = m_params[0] * Math.Exp(-(x / m_params[1])) + m_params[2] + m_params[3] * Math.Exp(-(x / m_params[4]));
				}
			}
			catch
			{
			}
			return result;
		}
		public override void Draw(Graphics grfx)
		{
			if (DrawRawData)
			{
				base.Draw(grfx);
			}
			if (m_TheTransform != null)
			{
				// Maps each (x, fitted y) pair to screen space; DrawLines needs at least two
				// points.
				PointF[] screenPoints = new PointF[m_nCount];
				for (int i = 0; i < m_nCount; i++)
				{
					screenPoints[i] = m_TheTransform.TransWorldToScreen(new PointF((float)m_pXVecDataPoints[i], (float)m_YVecFittedData[i]));
				}
				if (m_nCount > 1)
				{
					grfx.DrawLines(Pens.Black, screenPoints);
				}
			}
		}
	}
}
