/*
 * Lists the memory flush modes: none (0), asynchronous (1) or synchronous (2).
 */
namespace TaldeVel
{
	public enum EDCMemoryFlushMode
	{
		eDCMemoryFlushMode_NoFlushing	=	0x00,
		eDCMemoryFlushMode_Async	=	0x01,
		eDCMemoryFlushMode_Sync		=	0x02	
	} ;
}
