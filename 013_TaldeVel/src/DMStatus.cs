/*
 * Groups five status codes for one object: element, data, children, resources and memory.
 */
using System;
namespace TaldeVel
{
	public struct DMStatus
	{
		public uint Element;
		public uint Data;
		public uint Children;
		public uint Resources;
		public uint Memory;
	} ;
}
