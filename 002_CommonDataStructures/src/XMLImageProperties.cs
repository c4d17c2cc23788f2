/*
 * Wraps an XmlDocument holding an image object's XML and writes it to a file on request. The
 * constructor that takes an image parses the XML string the image returns; the parameterless
 * constructor leaves Document null until it is assigned.
 */
using System;
using System.Xml;
using TaldeVel;
namespace CommonDataStructures
{
    public class XMLImageProperties
    {
        private XmlDocument m_document;
        public XmlDocument Document { get { return m_document; } set { m_document = value; } }
        public XMLImageProperties()
        {

        }
        public XMLImageProperties(DMImage Img)
        {
            Document = new XmlDocument();
            Document.LoadXml(((DMObject)Img).GetXMLAsString());
            if (Document.DocumentElement.ChildNodes.Count != 1)
            {
                return;
            }
            XmlElement element = (XmlElement)Document.DocumentElement.ChildNodes[0];
        }

        public bool Save(String xmlFilename)
        {
            // Returns false without writing when no document was loaded or assigned.
            if (Document == null)
            {
                return false;
            }
            Document.Save(xmlFilename);
            return true;
        }

    }
}
