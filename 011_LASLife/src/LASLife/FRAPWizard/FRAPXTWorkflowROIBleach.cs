using System.ComponentModel;
using System.Windows.Forms;
using VelmeTro.GUI;


using LASLife.Controls;



namespace LASLife.FRAPWizard
{
    /// <summary>
    /// Summary description for FRAPXTWorkflowROIBleach.
    /// </summary>
    public partial class FRAPXTWorkflowROIBleach : VelmeTro.GUI.RALVONOPanel
    {

        #region "Constructors"

        /// <summary>
        /// default constructor
        /// </summary>
        public FRAPXTWorkflowROIBleach()
            : base(true)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }


        #endregion
    }
}
