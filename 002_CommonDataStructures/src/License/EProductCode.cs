using System;

namespace CommonDataStructures.License
{
	/// <summary>
	/// The products a LAS licence is issued for. Each value is the CodeMeter product code of that
	/// product's licence, so the licence is asked for under this number.
	/// </summary>
	public enum EProductCode : uint
	{
		/// <summary>
		/// The released program; its licence is the base licence.
		/// </summary>
		eLasRelease = (uint)ProductCodes.LASAFBaseLicense,
		/// <summary>
		/// The program to go, for work away from a system: a licence of its own, numbered after the
		/// last product licence (10660).
		/// </summary>
		eLasToGo = 10670
	}
}
