namespace PeldaRa.LessNumericalAlgorithms
{
	/// <summary>
	/// One byte of the CCITT cyclic redundancy check (polynomial x^16+x^12+x^5+1): feeds onech
	/// into crc, most significant bit first.
	/// </summary>
	public class Icrc1
	{
		public Icrc1()
		{
		}

		public ushort icrc1(ushort crc, char onech)
		{
			int i;
			ushort ans = (ushort)(crc ^ (onech << 8));

			for (i = 0; i < 8; i++)
			{
				// 4129 is 0x1021, the generator without its x^16 term.
				if ((ans & 0x8000) != 0)
					ans = (ushort)((ans << 1) ^ 4129);
				else
					ans = (ushort)(ans << 1);
			}
			return ans;
		}
	}
}
