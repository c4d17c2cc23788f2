#region using directives

using System.Collections;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using VelmeTro.GUI;

#endregion using directives


namespace VelmeTro.SubControls
{
	/// <summary>
	/// Designer for the main menu control. The grid is hidden, and a RALVONOMainMenu's commands
	/// are reported as its associated components.
	/// </summary>
	public class MenuControlDesigner : System.Windows.Forms.Design.ParentControlDesigner
	{
		public override System.Collections.ICollection AssociatedComponents
		{
			get
			{
				if (base.Control is LMSMainMenu)
					return ((LMSMainMenu)base.Control).MenuCommands;
				return base.AssociatedComponents;
			}
		}

		protected override bool DrawGrid
		{
			get
			{
				return false;
			}
		}
	}
}
