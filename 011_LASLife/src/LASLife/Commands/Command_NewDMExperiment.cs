/*
 * Creates an experiment with a generated unique name, sets its path under the user's personal
 * folder, clears its change flags, then selects it in the experiment tree and refreshes subjects.
 */
using System;
using TaldeVel;
using SoftwarePatterns;
using ResLibrary;

namespace GUISubject.Commands
{
	class Command_NewDMExperiment : Command
	{
		protected override bool DoCommand()
		{
			DMExperiment newExperiment = null;
			try
			{
				newExperiment = DMExperiment.CreateNewExperiment("Experiment");
				newExperiment.Name = LASLife.Modules.ModuleExperimentTree.GenerateNewName(newExperiment, "Experiment", "_");

				string path = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
				// An empty personal-folder result leaves the path as creation set it.
				if (path.Length > 0)
				{
					newExperiment.Path = path + @"\" + newExperiment.Name;
				}

				if (newExperiment == null)
					return false;


				// Resetting makes the fresh experiment count as unchanged.
				newExperiment.ResetChangeFlagRecursive();
				ExpTreeSubjectNode.Instance.SelectedElementID.Set(newExperiment.ElementID);
				SubjectManager.Update();
			}
			catch (DMException)
			{
			}
			// A DMException is swallowed, so the command still reports success.
			return true;
		}
	}
}
