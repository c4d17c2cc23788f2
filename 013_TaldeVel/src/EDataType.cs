namespace TaldeVel
{
	/// <summary>
	/// Element type; the values are sequential, not flags.
	/// </summary>
	public enum EDataType
	{
		eInteger	=	0,
		eFloat	=	1,
		// Other spellings of the types above.
		INT = eInteger,
		FLOAT = eFloat
	} ;
}
