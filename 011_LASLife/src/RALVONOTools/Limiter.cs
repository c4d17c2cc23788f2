using System;

namespace RALVONOTools
{
	/// <summary>
	/// Keeps a value inside a closed range [Min, Max].
	/// </summary>
	/// <typeparam name="T">A comparable value type (int, float, double, ...).</typeparam>
	public static class Limiter<T> where T : IComparable<T>
	{
		#region Public Methods

		/// <summary>
		/// Returns Value clamped to the range: Min where it is below Min, Max where it is above Max,
		/// else Value itself.
		/// </summary>
		public static T Limit(T Value, T Min, T Max)
		{
			if (Value.CompareTo(Min) < 0)
			{
				return Min;
			}
			if (Value.CompareTo(Max) > 0)
			{
				return Max;
			}
			return Value;
		}

		#endregion // Public Methods
	}
}
