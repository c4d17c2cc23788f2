#region File Header

// ******************************************************************************
// 
//  Name:	PageASIFilterSetup
// 
//  Summary: ExperimentSetup page for ASIFilter 
//
// ******************************************************************************

#endregion File Header

using System.Windows.Forms;

using TaldeVel;
using ImageProcessing;
using VelmeTro.GUI;
using GUISubject;

namespace LASLife.ASIFilter
{
    public partial class PageASIFilterSetup : VelmeTro.ApplicationWizard.StepPage
    {
    }
}
