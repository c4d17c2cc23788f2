/*
 * Stores four int arrays of length n plus the counts nch and nodemax. Each array is exposed
 * through a getter and an element setter, and the class computes nothing.
 */
using System.Windows.Forms;

namespace PeldaRa.LessNumericalAlgorithms
{
	public class Huffcode
	{
		int[] icod;
		int[] ncod;
		int[] left;
		int[] right;
		int nch;
		int nodemax;

		/// <summary>
		/// n fixes every array length; a setter called with k outside [0,n) throws
		/// IndexOutOfRangeException.
		/// </summary>
		public Huffcode(int n) {
			this.icod=new int[n];
			this.ncod=new int[n];
			this.left=new int[n];
			this.right=new int[n];
		}

		/// <summary>
		/// The getters return the arrays themselves, so any write through them changes this object.
		/// </summary>
		public int[] Icod{
			get { return icod; }
		}

		public void SetIcod(int k,int u) {
			icod[k]=u;
		}

		public int[] Ncod{
			get { return ncod; }
		}

		public void SetNcod(int k,int u) {
			ncod[k]=u;
		}

		public int[] Left{
			get { return left; }
		}

		public void SetLeft(int k,int u) {
			left[k]=u;
		}

		public int[] Right{
			get { return right; }
		}

		public void SetRight(int k,int u) {
			right[k]=u;
		}

		public int Nch {
			get { return nch;}
			set { nch=value;}
		}

		public int Nodemax {
			get { return nodemax;}
			set { nodemax=value;}
		}
	}
}
