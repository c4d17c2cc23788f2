/*
 * Two plain data containers with no behaviour of their own. SequenceItem groups an item's text and
 * IDs, loop count and remaining-loop state, sequence type, region and graphics paths, width, hover
 * and active flags, and wait and trigger text. PauseDoubleClickArgs is an EventArgs carrying only
 * an Index.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

using SoftwarePatterns;

namespace LASLife.Controls
{
	#region SequenceItem
	/// <summary>
	/// storage to remember all details of a control for drawing
	/// </summary>
	public class SequenceItem
	{
		public string Text;
		public string Identifier;
		public uint ID;
		public uint LoopToNextID;
		public int LoopCount;
		public int RemainingLoopCount;
		public bool LoopRunning;
		public ESequenceType SequenceType;
		public Region Region;
		public GraphicsPath Path;
		public GraphicsPath MouseOverPath;
		public int Width;
		public bool MouseOver;
		public bool Active;
		public string WaitTime;
		public string TriggerText;
		public bool IsTriggerIn;
	}
	#endregion

	#region PauseDoubleClickArgs
	public class PauseDoubleClickArgs : EventArgs
	{
		public int Index;
	}
		#endregion


}
