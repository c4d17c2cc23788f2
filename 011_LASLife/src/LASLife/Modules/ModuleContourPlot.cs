/*
 * Links the inherited control panel to a help page, gives it a title from the resource strings,
 * and hands that same panel instance to callers.
 */
using VelmeTro.GUI;

using ResLibrary;

namespace LASLife.Modules
{
    public class ModuleContourPlot : ModuleContourPlotDesigner
    {
        public ModuleContourPlot()
        {
            lmsControlPanel1.LinkHelp("DLG_process_contour_plot.html");
            lmsControlPanel1.Text = ResObj.Instance.GetString("ID_Process_ContourPlot");
        }

        protected override void Dispose(bool disposing)
        {
            // Adds no cleanup of its own beyond the base class.
            base.Dispose(disposing);
        }

        public VelmeTro.GUI.LMSControlPanel GetLMSControl()
        {
            return lmsControlPanel1;
        }
    }
}
