/*
 * Makes a deep clone of element SourceID and adds it under element DestinationID, using the paste
 * base class's IDs and redirecting an image destination to that image's parent.
 */
using TaldeVel;
using SoftwarePatterns;
using LASLife.Modules;

namespace GUISubject.Commands
{
    class Command_CopyDMobject:Command_PasteDMobject
    {
        protected override bool DoCommand()
        {
            DMObject source = DataManager.Instance.Factory.GetElement(SourceID);

            DMObject dest = DataManager.Instance.Factory.GetElement(DestinationID);
            // Dropping onto an image targets the image's parent instead, matching the target that
            // MoveIsOK checks.
            if (dest is DMImage)
            {
                dest = dest.GetParentElement();
            }

            DMObject clone = source.Clone(true);

            // The copy name is computed before AddChild and applied only if the add succeeds; the
            // command returns true either way.
            string name = ModuleExperimentTree.GenerateCopyName(dest.ElementID, clone.Name);
            
            if (dest.AddChild(clone))
            {
                clone.Name = name;
            }

            return true;
        }
    }
}
