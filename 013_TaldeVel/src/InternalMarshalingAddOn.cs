/// <summary>
/// Static helpers that turn a memory-access or memory-lock reference object into a raw native
/// pointer. Each helper downcasts the object to its internal reference type and calls Get on it. If
/// the object is null or of another type, the helper returns a zero pointer.
/// </summary>
internal class DMMemoryAccessHelper
{
	static public unsafe RALVONODataContainer.CDCMemoryAccess *  GetDCMemoryAccess(TaldeVel.CPPDCMemoryAccessRef pElementRef)
	{

		TaldeVel.InternalCPPDCMemoryAccessRef internalRef = pElementRef as TaldeVel.InternalCPPDCMemoryAccessRef;

		if(internalRef== null)
		{
			// The as-cast gives null both for a null argument and for any other implementation, so
			// either case ends here with pointer 0.
			return(RALVONODataContainer.CDCMemoryAccess*) 0;
		}
		return internalRef.Get();

	}
}
internal class DMMemoryLockHelper
{
	static public unsafe RALVONODataContainer.CDCMemoryLock * GetDCMemoryLock(TaldeVel.CPPDCMemoryLockRef pElementRef)
	{
		TaldeVel.InternalCPPDCMemoryLockRef internalRef = pElementRef as TaldeVel.InternalCPPDCMemoryLockRef;

		if(internalRef== null)
		{
			return(RALVONODataContainer.CDCMemoryLock*) 0;
		}
		return internalRef.Get();
	}
}
internal class SubImageHelper
{
}
