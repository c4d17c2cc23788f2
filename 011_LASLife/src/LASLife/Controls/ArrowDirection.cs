/*
 * Names the four directions an arrow can point, numbered 0 to 3 starting at Bottom.
 */
using System.Windows.Forms;
using System.Drawing.Drawing2D;

using VelmeTro.GUI;
using VelmeTro.General;
using VelmeTro.SubControls;

namespace LASLife.Controls
{
	public enum ArrowDirection
	{
		Bottom			= 0x00,
		Right			= 0x01,
		Left			= 0x02,
		Top				= 0x03
	}
}
