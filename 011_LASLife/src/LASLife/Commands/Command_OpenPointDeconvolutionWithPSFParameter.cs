/*
 * Prepares and opens the 4PI deconvolution process from point-spread-function results. It averages
 * the main-peak ratio and pixel distance over the qualifying side peaks of the first PSF table and
 * writes them into the deconvolution filter's first ratio and distance parameters. It then
 * switches the workflow bar to processing and selects the 4PI deconvolution control.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using SoftwarePatterns;
using GUISubject;

using CommonDataStructures;

namespace LASLife.Commands
{
	using BRABETIX;
	using Quantification;
	using LASLife.Process;

	/// <summary>
	/// Summary description for Command_OpenPointDeconvolutionWithPSFParameter.
	/// </summary>
	public class Command_OpenPointDeconvolutionWithPSFParameter : Command
	{
	
		public Command_OpenPointDeconvolutionWithPSFParameter()
		{
		}

		protected override bool DoCommand()
		{
			try
			{
				ArrayList resultList = global::Quantification.QuanificationLogic.Instance.PSFResults.MainQuantResult.GetAllResultObjects();
				double ratioToMainPeak = 0.0;
				double distance = 0.0;
				int listSizeUsingFWHM = 0;
				foreach(ResultObject ro in resultList)
				{
					if(ro.Object is Table_PSF)
					{
						Table_PSF table = (Table_PSF)ro.Object;		
						// A peak counts only when its FWHM value is not a double, its ratio is a
						// double and its distance is an int. For example, ratios 0.4 and 0.6 with
						// distances 10 and 13 average to 0.5 and 11.5, and the distance is stored
						// as 11 after the int cast.
						foreach(Table_PSF.PeakTable peak in table.Peaks)
							if(!(peak.FWHM.RealValue is double) &&		   //	RealValue is byte or double or otherwise
								peak.RatioToMainPeak.RealValue is double &&
								peak.DistanceToMainInPixel.RealValue is int) //	DistInPx Integer instead of N/A
							{
								++listSizeUsingFWHM;
								ratioToMainPeak += (double)peak.RatioToMainPeak.RealValue;
								distance += (int)peak.DistanceToMainInPixel.RealValue;
							}
						break; // we need only the first Table_PSF object
					}
				}
				// With no qualifying peak the filter parameters keep their previous values and no
				// division by zero occurs; the process view still opens.
				if(listSizeUsingFWHM > 0)
				{
					ratioToMainPeak /= listSizeUsingFWHM;
					distance /= listSizeUsingFWHM;

					ProcessControl4PIDeconvFilter.Parameters.m_ISERatio1.Value = ratioToMainPeak;
					ProcessControl4PIDeconvFilter.Parameters.m_ISEDistance1.Value = (int)distance;
				}
				GUISubjectNode.Instance.WorkflowBar.Set(EWorkflowBar.eWFB_Process);
				ProcessSubjectNode.Instance.CurrentProcessControl.Set("ID_Process_4PIDeconv");
				SubjectManager.Update();
			}
			catch(Exception ex)
			{
				DebugTracer tracer = new DebugTracer();
				tracer.Write(ex);
				tracer.Trace();
			}
			return true;
		}
	}
}
