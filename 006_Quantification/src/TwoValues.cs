/*
 * Holds a changeable pair of doubles, both zero when created; Clone returns a separate copy with
 * equal values.
 */
using System;

namespace Quantification
{
	public class TwoValues : System.ICloneable
	{
		public double val1;
		public double val2;

		public TwoValues(){
			val1	= 0.0;
			val2	= 0.0;
		}
		public object Clone(){
			TwoValues newTwoValues	= new TwoValues();
			newTwoValues.val1		= this.val1;
			newTwoValues.val2		= this.val2;
			return newTwoValues;
		}
	}
}
