using TaldeVel;
using SoftwarePatterns;

namespace CommonDataStructures.Attachments
{
    /// <summary>
    /// Used only when the CHASER linesource is used
    /// </summary>
    public class ChaserAOTFAttachment : LaserLinesAttachment
    {
        /// <summary>
        /// This name must differ from AOTFAttachment's, because the attachment type is told apart
        /// by Name alone.
        /// </summary>
        public override string Name
        {
            get 
            {
                return "CHASER_AOTF_SETTING";
            }
        }

        public ChaserAOTFAttachment()
            : base()
        {
        }


    }
}
