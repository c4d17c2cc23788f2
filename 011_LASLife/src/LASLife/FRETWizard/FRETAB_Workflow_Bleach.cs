/*
 * Static panel of four bleaching-step labels joined by downward arrows.
 */
using System.Windows.Forms;

namespace LASLife.FRETWizard
{
    public partial class FRETAB_Workflow_Bleach : UserControl
    {
        public FRETAB_Workflow_Bleach()
        {
            // Creates and positions all labels and arrows.
            InitializeComponent();
        }
    }
}
