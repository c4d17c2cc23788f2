/*
 * A plain record that pairs an image node with a loop number and a time stamp, all filled once by
 * the constructor.
 */
using System;
using CommonDataStructures;

namespace Quantification
{
	//
	//SubLoopImageNode
	//
	internal class SubLoopImageNode
	{
		public DateTime			TimeStamp;
		public DCNode			Node;
		public int				LoopNr;

		//
		//SubLoopImageNode
		//
		public SubLoopImageNode(DCNode Node, int LoopNr, DateTime TimeStamp)
		{
			this.TimeStamp = TimeStamp;
			this.Node = Node;
			this.LoopNr = LoopNr;
		}
	}
}
