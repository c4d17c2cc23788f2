/*
 * Carries one child element's ID, name, memory size in bytes and its element, data, children,
 * resources and memory status codes as plain public fields.
 */
namespace TaldeVel
{
	public struct DMObjectChildInfo
	{
		public int ElementID;
		public string Name;
		public ulong MemorySize;
		public uint ElementStatus;
		public uint DataStatus;
		public uint ChildrenStatus;
		public uint ResourcesStatus;
		public uint MemoryStatus;
	}
}
