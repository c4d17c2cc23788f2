/*
 * Design-time helper for the collapsible splitter that removes IsCollapsed, BorderStyle and Size
 * from the properties the designer shows.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing;

namespace VelmeTro.GUI
{
	public class CollapsibleSplitterDesigner : System.Windows.Forms.Design.ControlDesigner
	{

		public CollapsibleSplitterDesigner()
		{

		}
		protected override void PreFilterProperties(IDictionary properties)
		{

		    
			// Each Contains check guards its Remove, so a key that is absent is simply skipped.
			if (properties.Contains("IsCollapsed"))
			{
				properties.Remove("IsCollapsed");
			}

			if (properties.Contains("BorderStyle"))
			{
				properties.Remove("BorderStyle");
			}

			if (properties.Contains("Size"))
			{
				properties.Remove("Size");
			}
		}
	}

}
