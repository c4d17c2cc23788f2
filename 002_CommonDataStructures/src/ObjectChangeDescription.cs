/*
 * Holds an object and its change count, set to one by Init.
 */
using System;

namespace CommonDataStructures
{
	public struct ObjectChangeDescription
	{
		public object Object;
		public uint ChangeCount;

		void Init(object TheObject)
		{
			Object = TheObject;
			ChangeCount = 1;
		}

		void Change()
		{
			ChangeCount ++;
		}
	}

}
