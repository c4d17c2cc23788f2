/*
 * Holds four calibration coefficients and moves them to and from an XML attachment node.
 * InitializeFromXML lets the base class verify the node, then reads the coefficients from a
 * "Calibration" child. ToXML adds such a child to a node the base class creates. Both directions
 * use one fixed culture, so the text form of the numbers does not depend on the machine's locale.
 */
namespace CommonDataStructures.Attachments
{
    using System.Xml;
    using System.Windows.Forms;
    using System.Globalization;
    using TaldeVel;

    public class FRET_SEAttachment : DMAttachment
    {
        public double Alpha, Beta, Gamma, Delta;
        /// <summary>
        /// This is en-US with user overrides turned off, so 0.5 is written and parsed as "0.5" and
        /// never as "0,5".
        /// </summary>
        public readonly static CultureInfo DefaultCultureInfo = new CultureInfo("en-US", false);

        public FRET_SEAttachment()
        {
            Alpha = Beta = Gamma = Delta = 0.0;
        }

        public override string Name
        {
            get { return "FRET SE"; }
        }

        public override string Application
        {
            get { return "LAS AF"; }
        }

        public override bool InitializeFromXML(System.Xml.XmlElement AttachmentNode)
        {
            bool retVal = false;

            // The method returns true only when a Calibration child is found and all four
            // attributes parse. Any exception in the loop, including the cast of a non-element
            // child, is swallowed, and the method returns false.
            if (VerifyAttachmentNode(AttachmentNode))
            {
                try
                {
                    int nNodeEntries = AttachmentNode.ChildNodes.Count;
                    int j;

                    for (j = 0; j < nNodeEntries; j++)
                    {
                        XmlElement XMLChildElement = (XmlElement)AttachmentNode.ChildNodes[j];
                        if (XMLChildElement.Name == "Calibration")
                        {
                            Alpha = double.Parse(XMLChildElement.GetAttribute("Alpha"), DefaultCultureInfo);
                            Beta = double.Parse(XMLChildElement.GetAttribute("Beta"), DefaultCultureInfo);
                            Gamma = double.Parse(XMLChildElement.GetAttribute("Gamma"), DefaultCultureInfo);
                            Delta = double.Parse(XMLChildElement.GetAttribute("Delta"), DefaultCultureInfo);
                            retVal = true;
                            // Only the first Calibration element is read, and any later ones are
                            // ignored.
                            break;
                        }
                    }
                }
                catch
                {
                }
            }
            return (retVal);
        }

        public override System.Xml.XmlElement ToXML()
        {
            XmlElement retVal = CreateAttachmentNode();
            // The new child must be created by the same owner document, or AppendChild will not
            // accept it.
            XmlDocument A = retVal.OwnerDocument;

            XmlElement TheElement = A.CreateElement("Calibration");
            TheElement.SetAttribute("Alpha", Alpha.ToString(DefaultCultureInfo));
            TheElement.SetAttribute("Beta", Beta.ToString(DefaultCultureInfo));
            TheElement.SetAttribute("Gamma", Gamma.ToString(DefaultCultureInfo));
            TheElement.SetAttribute("Delta", Delta.ToString(DefaultCultureInfo));

            retVal.AppendChild(TheElement);
            return (retVal);
        }
    }
}
