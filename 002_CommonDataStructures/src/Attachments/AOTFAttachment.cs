/*
 * A laser lines attachment that differs from its base only by the name AOTF_SETTING.
 */
using TaldeVel;
using SoftwarePatterns;

namespace CommonDataStructures.Attachments
{
    public class AOTFAttachment : LaserLinesAttachment
    {
        public override string Name
        {
            get 
            {
                return "AOTF_SETTING";
            }
        }

        public AOTFAttachment()
            : base()
        {
        }

    }
}
