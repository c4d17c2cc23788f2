/*
 * Declares a class that holds only a default constructor.
 */
using System.Windows.Forms;

namespace PeldaRa.FastFourierTransform
{
	public class Fourfs
	{
		public Fourfs() {}

	} // Fourfs class
}
