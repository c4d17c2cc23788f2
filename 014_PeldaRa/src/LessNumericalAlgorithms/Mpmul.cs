/*
 * Multiplies base-256 numbers u (n digits) and v (m digits), held as char arrays, and writes n+m
 * digits to w with the most significant first. Both inputs are zero-padded to a power-of-two
 * length n0 and transformed with Realft. The transforms are multiplied pointwise and
 * inverse-transformed. The result is then rounded, and carries are propagated from the least
 * significant end.
 */
using System;
using System.Windows.Forms;

namespace PeldaRa.LessNumericalAlgorithms
{
	public class Mpmul
	{
		double RX=256.0;
		public Mpmul() {}

		public void mpmul(char[] w, char[] u, char[] v, int n, int m) {
            FastFourierTransform.Realft r = new FastFourierTransform.Realft();
			int j;
			
			int n0=1;
			int max=Math.Max(m,n);
			while (n0 < max) n0 <<= 1;
			// n0 is the smallest power of two that is at least max(m,n), then doubled so all n+m
			// product digits fit; e.g. n=3, m=5 gives 8, then 16.
			n0 <<= 1;
			double carry, total;
			double[] a=new double[n0];
			double[] b=new double[n0];
			for (j=0;j<n;j++) a[j]=u[j];
			for (j=n;j<n0;j++) a[j]=0.0;
			for (j=0;j<m;j++) b[j]=v[j];
			for (j=m;j<n0;j++) b[j]=0.0;
			r.realft(a,(UInt64) n0, 1L);
			r.realft(b,(UInt64) n0, 1L);
			// b[0] and b[1] are multiplied as plain reals, and each later pair (b[j-1],b[j]) is
			// multiplied as a complex number.
			b[0] *= a[0];
			b[1] *= a[1];
			for (j=3;j<=n0;j+=2) {
				b[j-1]=(total=b[j-1])*a[j-1]-b[j]*a[j];
				b[j] =total*a[j]+b[j]*a[j-1];
			}
			r.realft(b,(UInt64) n0, -1L);
			carry=0.0;
			for (j=n0;j>=1;j--) {
				// Dividing by n0/2 scales the inverse transform; adding 0.5 before truncation to
				// UInt64 rounds to the nearest integer.
				total=b[j-1]/(n0 >>1)+carry+0.5;
				carry=(UInt64) (total/RX);
				b[j-1]=total-carry*RX;
			}
			if (carry >= RX)
				try {
					throw new Exception();
				} catch (Exception) {
					MessageBox.Show("cannot happen in fftmul", "Invalid method", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
			w[0]=(char) carry;
			for (j=2;j<=n+m;j++) w[j-1]=(char) b[j-2];
		}
	}
}
