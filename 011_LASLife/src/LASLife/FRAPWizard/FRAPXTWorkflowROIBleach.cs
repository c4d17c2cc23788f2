using System.ComponentModel;
using System.Windows.Forms;
using VelmeTro.GUI;
using VelmeTro.HardwareComponent;
using VelmeTro.HardwareInterface;
using VelmeTro.ProcessControl;
using VelmeTro.ProcessEngine;
using ProdParams = VelmeTro.ProductionParameters;
using VelmeTro.SICore;
using VelmeTro.Core;
using VelmeTro.CoreTypes.Singletons;
using SystemPatterns;
using LetterFinder;
using VelmeTro.GUI.ChildForms;
using VelmeTro.GUI.Constant;
using VelmeTro.DataContainer;
using iTransat.RemoteCare.RemoteCareUser;

using VelmeTro.LASAF.Modules.FRAP;
using VelmeTro.LASAF.Modules.FRAP.GUI;
using LASLife.FRAPWizard.Entries;
using VelmeTro.LASAF.ComponentWizards;
using VelmeTro.LASAF.ComponentWizards.Entries;

using LASLife.Controls;
using VelmeTro.HardwareInterface.Advanced;

using VelmeTro.CoreTypes;
using VelmeTro.GUI.Base;
using VelmeTro.CoreTypes.Core;
using VelmeTro.CoreTypes.Interfaces;
using VelmeTro.DataContainer.Interfaces;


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
