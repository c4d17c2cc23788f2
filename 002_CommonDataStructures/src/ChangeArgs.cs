/*
 * Event data carrying the integer ID of the element that changed.
 */
using System;

namespace CommonDataStructures
{
	public class ChangeArgs : EventArgs
	{
		public int ElementID;

		public ChangeArgs(int TheElementID)
		{
			ElementID = TheElementID;
		}
	}
}
