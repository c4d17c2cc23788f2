namespace SoftwarePatterns
{
	/// <summary>
	/// Holds the public key of the assembly.
	/// </summary>
	public class PublicKey
	{
		/// <summary>
		/// No state; Key is a compile-time constant, so changing it requires rebuilding every
		/// assembly that reads it.
		/// </summary>
		public PublicKey()
		{
		}

		/// <summary>
		/// the public key is used to get the correct registered section
		/// </summary>
		public const string		Key = "0x0024000004800000940000000602000000240000525341310004000001000100C1E3C0C49DAD5A6E76C0DC205FB71C139D86889CBCED7DF1C9079AD239E852989B9E4646EE33E32CC5E1B73DDBA20E00E6F0FE2DC3A2736E2CD1722CCB4F364F8D050758F9F62B116148A33F4615DF83F9D32334B50DA9B868CE2961E953A5A4AB2E73D8597542383872836571C013F786A2C7E621ED66ABBA13ECB3B7058BC0";
	}
}
