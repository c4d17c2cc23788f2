/*
 * Holds the source and destination element IDs shared by the copy and move commands and checks
 * whether a drop is allowed. Callers set SourceID and DestinationID before calling MoveIsOK or
 * running a derived command.
 */
using TaldeVel;
using SoftwarePatterns;
using LASLife.Modules;

namespace GUISubject.Commands
{
    class Command_PasteDMobject : Command
    {
        public int SourceID=0;
        public int DestinationID = 0;
    

        /// <summary>
        /// Returns false when the effective destination has ElementID 1 and the source is an image
        /// or a collection, or when any lookup throws.
        /// </summary>
        public bool MoveIsOK()
        {
            bool OK=true;
            try
            {
                DMObject dest = DataManager.Instance.Factory.GetElement(DestinationID);
                DMObject source = DataManager.Instance.Factory.GetElement(SourceID);
                

                // This is the same redirection the derived commands apply, so the check sees their
                // actual target.
                if (dest is DMImage)//Test if parent has to ba changed
                {
                    dest=dest.GetParentElement();
                }

                if (dest.ElementID==1)//Test if Experiment would be placed to root node
                {
                    if ((source is DMImage) || (source is DMCollection))
                    {
                        OK=false;
                    }                    
                }
            }
            catch
            {
                OK=false;
            }
            return OK;
        }
    }
}
