using System;
using System.Collections;
using System.Windows.Forms.Design;

namespace VelmeTro.SubControls
{
	/// <summary>
	/// Designer of the workflow bar: the bar lays out its own children, so the designer offers
	/// no grid to place them on.
	/// </summary>
	public class WorkflowBarControlDesigner : ControlDesigner
	{
		protected override void PreFilterProperties(IDictionary properties)
		{
			base.PreFilterProperties(properties);
			if (properties.Contains("Controls"))
				properties.Remove("Controls");
		}
	}
}
