using System;
using System.Globalization;
using System.IO;
using System.Xml;

namespace GUISubject.XmlParsing
{
    /// <summary>
    /// An XML file of parameters: creates, loads and saves the document whose root element is
    /// named RootName. The parameter classes derive from it and read and write their elements.
    /// </summary>
    public class XmlBaseFileParser
    {
        #region Fields

        /// <summary>
        /// Culture of the values written as text, so files read the same on every machine.
        /// </summary>
        protected static readonly CultureInfo Culture = CultureInfo.InvariantCulture;

        protected XmlDocument m_XMLDocument = null;
        protected XmlElement m_Root = null;
        private string m_FileName = "";
        private string m_RootName = "Parameters";
        private string m_FileType = "";

        #endregion Fields

        #region Properties

        /// <summary>
        /// Name of the root element of new documents.
        /// </summary>
        public string RootName
        {
            get { return m_RootName; }
            set { m_RootName = value; }
        }

        /// <summary>
        /// Extension (".fsc") that new files get when their name lacks it; empty for any.
        /// </summary>
        public string FileType
        {
            get { return m_FileType; }
            set { m_FileType = value; }
        }

        /// <summary>
        /// The created or loaded document; null before.
        /// </summary>
        public XmlDocument Document
        {
            get { return m_XMLDocument; }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Starts an empty document with the root element, to be saved under FileName.
        /// </summary>
        public bool CreateNewDocument(string FileName)
        {
            try
            {
                m_FileName = FileName;
                if (m_FileType.Length > 0 && string.Compare(Path.GetExtension(FileName), m_FileType, true, Culture) != 0)
                {
                    m_FileName = FileName + m_FileType;
                }
                m_XMLDocument = new XmlDocument();
                m_XMLDocument.AppendChild(m_XMLDocument.CreateXmlDeclaration("1.0", "utf-8", null));
                m_Root = m_XMLDocument.CreateElement(m_RootName);
                m_XMLDocument.AppendChild(m_Root);
                return true;
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
                m_XMLDocument = null;
                m_Root = null;
                return false;
            }
        }

        /// <summary>
        /// Loads the file; false when it cannot be read or is no XML document.
        /// </summary>
        public bool LoadDocument(string FileName)
        {
            try
            {
                XmlDocument document = new XmlDocument();
                document.XmlResolver = null;
                document.Load(FileName);
                if (document.DocumentElement == null)
                {
                    return false;
                }
                m_XMLDocument = document;
                m_Root = document.DocumentElement;
                m_FileName = FileName;
                return true;
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
                return false;
            }
        }

        /// <summary>
        /// Writes the document to the file it was created for or loaded from.
        /// </summary>
        public bool SaveToDisk()
        {
            if (m_XMLDocument == null)
            {
                return false;
            }
            try
            {
                m_XMLDocument.Save(m_FileName);
                return true;
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
                return false;
            }
        }

        #endregion Methods
    }
}
