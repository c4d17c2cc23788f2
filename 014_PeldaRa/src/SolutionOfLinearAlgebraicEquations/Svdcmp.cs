using System;

namespace PeldaRa.SolutionOfLinearAlgebraicEquations
{
	/// <summary>
	/// Singular value decomposition A = U W V^T of a[0..m-1, 0..n-1] by Householder reduction to
	/// bidiagonal form and QR iteration; a is replaced by U, w gets the singular values and v the
	/// matrix V (not its transpose).
	/// </summary>
	public class Svdcmp
	{
		public Svdcmp()
		{ }

		private double Sign(double a, double b)
		{
			return (b >= 0.0 ? Math.Abs(a) : -Math.Abs(a));
		}

		public void svdcmp(double[,] a, int m, int n, double[] w, double[,] v)
		{
			Pythag py = new Pythag();
			bool flag;
			int i, its, j, jj, k, l = 0, nm = 0;
			double anorm, c, f, g, h, s, scale, x, y, z;
			double[] rv1 = new double[n];

			// Householder reduction to bidiagonal form; rv1 keeps the superdiagonal.
			g = scale = anorm = 0.0;
			for (i=0; i<n; i++)
			{
				l = i+1;
				rv1[i] = scale*g;
				g = s = scale = 0.0;
				if (i < m)
				{
					for (k=i; k<m; k++) scale += Math.Abs(a[k, i]);
					if (scale != 0.0)
					{
						for (k=i; k<m; k++)
						{
							a[k, i] /= scale;
							s += a[k, i]*a[k, i];
						}
						f = a[i, i];
						g = -Sign(Math.Sqrt(s), f);
						h = f*g-s;
						a[i, i] = f-g;
						for (j=l; j<n; j++)
						{
							for (s=0.0, k=i; k<m; k++) s += a[k, i]*a[k, j];
							f = s/h;
							for (k=i; k<m; k++) a[k, j] += f*a[k, i];
						}
						for (k=i; k<m; k++) a[k, i] *= scale;
					}
				}
				w[i] = scale*g;
				g = s = scale = 0.0;
				if (i < m && i != n-1)
				{
					for (k=l; k<n; k++) scale += Math.Abs(a[i, k]);
					if (scale != 0.0)
					{
						for (k=l; k<n; k++)
						{
							a[i, k] /= scale;
							s += a[i, k]*a[i, k];
						}
						f = a[i, l];
						g = -Sign(Math.Sqrt(s), f);
						h = f*g-s;
						a[i, l] = f-g;
						for (k=l; k<n; k++) rv1[k] = a[i, k]/h;
						for (j=l; j<m; j++)
						{
							for (s=0.0, k=l; k<n; k++) s += a[j, k]*a[i, k];
							for (k=l; k<n; k++) a[j, k] += s*rv1[k];
						}
						for (k=l; k<n; k++) a[i, k] *= scale;
					}
				}
				anorm = Math.Max(anorm, (Math.Abs(w[i])+Math.Abs(rv1[i])));
			}
			// Accumulation of the right-hand transformations into v.
			for (i=n-1; i>=0; i--)
			{
				if (i < n-1)
				{
					if (g != 0.0)
					{
						// Double division avoids possible underflow.
						for (j=l; j<n; j++)
							v[j, i] = (a[i, j]/a[i, l])/g;
						for (j=l; j<n; j++)
						{
							for (s=0.0, k=l; k<n; k++) s += a[i, k]*v[k, j];
							for (k=l; k<n; k++) v[k, j] += s*v[k, i];
						}
					}
					for (j=l; j<n; j++) v[i, j] = v[j, i] = 0.0;
				}
				v[i, i] = 1.0;
				g = rv1[i];
				l = i;
			}
			// Accumulation of the left-hand transformations into a, which becomes U.
			for (i=Math.Min(m, n)-1; i>=0; i--)
			{
				l = i+1;
				g = w[i];
				for (j=l; j<n; j++) a[i, j] = 0.0;
				if (g != 0.0)
				{
					g = 1.0/g;
					for (j=l; j<n; j++)
					{
						for (s=0.0, k=l; k<m; k++) s += a[k, i]*a[k, j];
						f = (s/a[i, i])*g;
						for (k=i; k<m; k++) a[k, j] += f*a[k, i];
					}
					for (j=i; j<m; j++) a[j, i] *= g;
				}
				else
					for (j=i; j<m; j++) a[j, i] = 0.0;
				++a[i, i];
			}
			// Diagonalization of the bidiagonal form: loop over singular values, and over
			// allowed iterations.
			for (k=n-1; k>=0; k--)
			{
				for (its=1; its<=30; its++)
				{
					// Test for splitting; rv1[0] is always zero, so the loop stops at l = 0.
					flag = true;
					for (l=k; l>=0; l--)
					{
						nm = l-1;
						if (Math.Abs(rv1[l])+anorm == anorm)
						{
							flag = false;
							break;
						}
						if (Math.Abs(w[nm])+anorm == anorm) break;
					}
					if (flag)
					{
						// Cancellation of rv1[l] if l > 0.
						c = 0.0;
						s = 1.0;
						for (i=l; i<=k; i++)
						{
							f = s*rv1[i];
							rv1[i] = c*rv1[i];
							if (Math.Abs(f)+anorm == anorm) break;
							g = w[i];
							h = py.pythag(f, g);
							w[i] = h;
							h = 1.0/h;
							c = g*h;
							s = -f*h;
							for (j=0; j<m; j++)
							{
								y = a[j, nm];
								z = a[j, i];
								a[j, nm] = y*c+z*s;
								a[j, i] = z*c-y*s;
							}
						}
					}
					z = w[k];
					if (l == k)
					{
						// Convergence: the singular value is made nonnegative.
						if (z < 0.0)
						{
							w[k] = -z;
							for (j=0; j<n; j++) v[j, k] = -v[j, k];
						}
						break;
					}
					if (its == 30)
						try
						{
							throw new Exception();
						}
						catch (Exception)
						{
							System.Windows.Forms.MessageBox.Show("no convergence in 30 svdcmp iterations", "Invalid method", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
						}
					// Shift from the bottom 2x2 minor, then the next QR transformation.
					x = w[l];
					nm = k-1;
					y = w[nm];
					g = rv1[nm];
					h = rv1[k];
					f = ((y-z)*(y+z)+(g-h)*(g+h))/(2.0*h*y);
					g = py.pythag(f, 1.0);
					f = ((x-z)*(x+z)+h*((y/(f+Sign(g, f)))-h))/x;
					c = s = 1.0;
					for (j=l; j<=nm; j++)
					{
						i = j+1;
						g = rv1[i];
						y = w[i];
						h = s*g;
						g = c*g;
						z = py.pythag(f, h);
						rv1[j] = z;
						c = f/z;
						s = h/z;
						f = x*c+g*s;
						g = g*c-x*s;
						h = y*s;
						y *= c;
						for (jj=0; jj<n; jj++)
						{
							x = v[jj, j];
							z = v[jj, i];
							v[jj, j] = x*c+z*s;
							v[jj, i] = z*c-x*s;
						}
						z = py.pythag(f, h);
						// The rotation can be arbitrary if z is zero.
						w[j] = z;
						if (z != 0.0)
						{
							z = 1.0/z;
							c = f*z;
							s = h*z;
						}
						f = c*g+s*y;
						x = c*y-s*g;
						for (jj=0; jj<m; jj++)
						{
							y = a[jj, j];
							z = a[jj, i];
							a[jj, j] = y*c+z*s;
							a[jj, i] = z*c-y*s;
						}
					}
					rv1[l] = 0.0;
					rv1[k] = f;
					w[k] = x;
				}
			}
		}
	}
}
