/*
 * Moves element SourceID under DestinationID through the data container, redirecting an image
 * destination to its parent.
 */
using TaldeVel;
using SoftwarePatterns;

namespace GUISubject.Commands
{
    class Command_MoveDMobject:Command_PasteDMobject   
    {
        protected override bool DoCommand()
        {
            DMObject dest = DataManager.Instance.Factory.GetElement(DestinationID);
            if (dest is DMImage)
            {
                dest = dest.GetParentElement();
            }

            // No validity check happens here, so callers use MoveIsOK first.
            DataManager.Instance.DataContainer.MoveElement(SourceID,dest.ElementID);

            return true;
        }

    }
}
