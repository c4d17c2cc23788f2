/*
 * Picks the pivot row ip for column kp of tableau a. Among rows 1..m with a[ii,kp] below -EPS it
 * takes the smallest ratio -a[ii,0]/a[ii,kp], and it leaves ip at 0 when no row qualifies.
 */
namespace PeldaRa.MinimizationOrMaximizationOfFunctions
{
	public class Simp2
	{
		private int ip;
		double EPS=1.0e-6;
		public Simp2() {}
		public int Ip {
			get { return ip; }
		}
		
		public void simp2(double[,] a, int m, int n, int kp) {
			int k,ii;
			double qp,q0,q1;
			q1=0.0;
			q0=0.0;
			ip=0;
			for (ii=1;ii<=m;ii++) {
				if (a[ii,kp] < -EPS) break;
			}
			if (ii > m) return;
			qp = -a[ii,0]/a[ii,kp];
			ip=ii;
			for (ii=ip+1;ii<=m;ii++) {
				if (a[ii,kp] < -EPS) {
					q1 = -a[ii,0]/a[ii,kp];
					if (q1 < qp) {
						ip=ii;
						qp=q1;
					} else if (q1 == qp) {
						for (k=1;k<=n;k++) {
							q0 = -a[ip,k]/a[ip,kp];
							q1 = -a[ii,k]/a[ii,kp];
							if (q1 != q0) break;
						}
						if (q1 < q0) ip=ii;
					}
				}
			}
		}
	}
}
