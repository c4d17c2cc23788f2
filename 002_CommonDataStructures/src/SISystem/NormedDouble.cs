namespace CommonDataStructures.SISystem
{
	/// <summary>
	/// NormedDouble class for representing double values which are normalized with dynamic 
	/// exponent value
	/// </summary>
	public class NormedDouble

	{
		/// <summary>
		/// normalized value, mantisse times 10^MagExponent
		/// </summary>
		public double ValueNormed;

		/// <summary>
		/// original mantisse, uncorrected
		/// </summary>
		public double Mantisse;

		/// <summary>
		/// rounded mantisse
		/// </summary>
		public double MantisseRounded;

		/// <summary>
		/// magnitude exponent
		/// floor(log_10(Value))=MagExponent
		/// </summary>
		public int MagExponent;

		/// <summary>
		/// exponent value
		/// log_10(Value) = Exponent
		/// </summary>
		public double Exponent;

		/// <summary>
		/// fraction of mantisse
		/// </summary>
		public double FractionMantisse;

		/// <summary>
		/// fraction of normalized value
		/// </summary>
		public double FractionValue;

		/// <summary>
		/// significant digits
		/// </summary>
		public double Significant;

		/// <summary>
		/// precision of the mantisse
		/// </summary>
		public double Precision;

		/// <summary>
		/// Fields are filled by LMSQuantity; those not reached keep their default 0.
		/// </summary>
		public NormedDouble()
		{
		}
	
	}
}
