/*
 * Adds a new collection to the experiment that contains element ID, then selects that collection
 * in the tree and refreshes subjects.
 */
using TaldeVel;
using SoftwarePatterns;

namespace GUISubject.Commands
{
    class Command_NewDMcollection : Command
    {
        public int ID=0;
        protected override bool DoCommand()
        {
            DMCollection newCollection = null;
			try
				{
                    DMObject parent = DataManager.Instance.Factory.GetElement(ID);
                    
                    // Walks up the parent chain until an experiment is reached; if ID is already
                    // an experiment the loop does not run, and an element two levels down takes
                    // two GetParentElement calls.
                    while (!(parent is DMExperiment))
                    {
                        parent=parent.GetParentElement();
                    }
                    
                    newCollection = DMCollection.CreateNewCollection("New collection", DMObject.EDMObjectChildTypeTest.KindOf);

					if (newCollection == null)
						return false;

                    // The collection always goes directly under the experiment, whichever level
                    // the user picked.
                    parent.AddChild(newCollection);

                    ExpTreeSubjectNode.Instance.SelectedElementID.Set(newCollection.ElementID);
					SubjectManager.Update();
				}
				catch (DMException)
				{
				}
				return true;
        }
    }
}
