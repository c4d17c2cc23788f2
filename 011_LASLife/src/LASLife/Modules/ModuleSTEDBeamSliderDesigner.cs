/*
 * User control whose constructor builds its STED beam slider panel, list, checkbox and label
 * layout.
 */
using System.Windows.Forms;

namespace LASLife.Modules
{
    public partial class ModuleSTEDBeamSliderDesigner : UserControl
    {
        public ModuleSTEDBeamSliderDesigner()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Attached to the panel's Paint event in InitializeComponent; adds no drawing.
        /// </summary>
        private void lmsControlPanel1_Paint(object sender, PaintEventArgs e)
        {
        }
    }

}
