/*
 * Lists four ways to test child types, numbered from 0 to 3.
 */
namespace TaldeVel
{
	public enum EChildTypeTest
	{
		eCTTNoChildren		=	0x00,
		eCTTAcceptAll		=	0x01,
		eCTTPositiveList	=	0x02,
		eCTTNegativeList	=	0x03	
	} ;
}
