using System;
using System.ComponentModel;
using System.Globalization;

namespace VelmeTro.GUI
{
	/// <summary>
	/// A text box for a whole number: only digits and a leading sign can be typed, and the
	/// number reads as Int16, Int32 or Int64, kept in the range of that type (a larger number
	/// reads as the type's largest, text that is no number as 0).
	/// </summary>
	[ToolboxItem(true)]
	public class RALVONOIntegerBox : RALVONOTextBox
	{
		public RALVONOIntegerBox()
		{
			this.IsIntDigit = true;
			this.Text = "0";
		}

		/// <summary>The number in the text, kept in min..max.</summary>
		private long ReadNumber(long nMin, long nMax)
		{
			decimal dValue;
			if (!decimal.TryParse(this.Text, NumberStyles.Integer, CultureInfo.CurrentCulture, out dValue))
				return 0;
			return (long)Math.Max(nMin, Math.Min(nMax, dValue));
		}

		[Category("Behavior")]
		public short Int16Value
		{
			get { return (short)ReadNumber(short.MinValue, short.MaxValue); }
			set { this.Text = value.ToString(CultureInfo.CurrentCulture); }
		}

		[Category("Behavior")]
		public int Int32Value
		{
			get { return (int)ReadNumber(int.MinValue, int.MaxValue); }
			set { this.Text = value.ToString(CultureInfo.CurrentCulture); }
		}

		[Category("Behavior")]
		public long Int64Value
		{
			get { return ReadNumber(long.MinValue, long.MaxValue); }
			set { this.Text = value.ToString(CultureInfo.CurrentCulture); }
		}
	}
}
