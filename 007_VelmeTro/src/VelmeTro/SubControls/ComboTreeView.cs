using System;
using System.ComponentModel;
using System.Drawing;
using VelmeTro.GUI;

namespace VelmeTro.SubControls
{
	/// <summary>
	/// The tree in the drop-down of a tree combo box: clipped to the drop-down's shape, rounded
	/// at the bottom by ComboRadius.
	/// </summary>
	[ToolboxItem(false)]
	public class ComboTreeView : LMSTreeView
	{
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			Rectangle r = new Rectangle(0, 0, this.Width, this.Height);
			this.Region = VelmeTro.General.Regions.RegionOfSpecialRoundedRect(r, new Size(ComboRadius, ComboRadius), RoundedCorner.Bottom);
		}
	}
}
