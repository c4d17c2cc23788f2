using System.Collections.Generic;

using VelmeTro.GUI;
using HWServerConnection;

namespace LASLife.Modules
{
	/// <summary>
	/// The time course of a FRAP XT (line scan) experiment: as ModuleFRAPTimeCourse, with one step
	/// panel (ModuleFRAPXTBleachTimeStep) per FRAP XT definition step of the server.
	/// </summary>
	public class ModuleFRAPXTTimeCourse : ModuleFRAPTimeCourse
	{
		#region Construction

		public ModuleFRAPXTTimeCourse()
			: base("ModuleFRAPXTTimeCourse", ServerStateNode_Root.Instance.Acquire.FRAP_XT.DefinitionStepList.CountEntry, ServerStateNode_Root.Instance.Acquire.FRAP_XT.UseBleachPointInsteadOfROI)
		{
		}

		#endregion

		#region Step panels

		/// <summary>
		/// One step panel (ModuleFRAPXTBleachTimeStep) for each FRAP XT definition step of the
		/// server, in the server's order.
		/// </summary>
		protected override List<LMSControlPanel> NewStepModules(bool bPointBleach)
		{
			List<LMSControlPanel> stepModules = new List<LMSControlPanel>();
			foreach (ServerStateNode_DefinitionStepXT step in ServerStateNode_Root.Instance.Acquire.FRAP_XT.DefinitionStepList)
			{
				ModuleFRAPXTBleachTimeStep stepModule = new ModuleFRAPXTBleachTimeStep(bPointBleach);
				stepModule.RegisterObserver(step);
				stepModules.Add(stepModule);
			}
			return stepModules;
		}

		#endregion
	}
}
