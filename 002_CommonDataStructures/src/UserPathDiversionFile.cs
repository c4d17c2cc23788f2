using System;
using System.Windows.Forms;  
using System.Xml;

namespace CommonDataStructures
{
	/// <summary>
	/// Handle the xml file used to save the path needed for a user using USB driver to get into the software.
	/// </summary>
	public class UserPathDiversionFile
	{
		// member
		private string		m_PathAndFileName	="";
		private string		m_Type				="";
		private string		m_LastUsedPath		="";

		// constructor
		public UserPathDiversionFile()
		{
		}

		// member interface
		public static string			FileName
		{
			get
			{
				return("UserPathDiversion.xml");
			}
		}
		public string			Type
		{
			get
			{
				return m_Type;
			}

			set
			{
				m_Type  = value;
			}
		}
		public string			LastUsedPath
		{
			get
			{
				return m_LastUsedPath;
			}

			set
			{
				m_LastUsedPath  = value;
			}
		}
		public string			PathAndFileName
		{
			get
			{
				return m_PathAndFileName;
			}

			set
			{
				m_PathAndFileName  = value;
			}
		}


		// operations
		public void			Load()
		{
			m_Type			="";
			m_LastUsedPath	="";
			
			// Load resets Type and LastUsedPath first, so a file whose root is not "Diversion"
			// leaves both empty rather than keeping old values. An unreadable or missing file
			// makes doc.Load throw, and the reset has already happened.
			XmlDocument doc = new  XmlDocument();
			// With no resolver, external DTDs and entities named in the file are not fetched.
			doc.XmlResolver = null;
			doc.Load(m_PathAndFileName);

			if(doc.DocumentElement != null && doc.DocumentElement.Name.CompareTo("Diversion") == 0)
			{
				m_Type			= doc.DocumentElement.GetAttribute("Type");
				m_LastUsedPath	= doc.DocumentElement.GetAttribute("LastUsedPath");
			}
		}

		public void			Save()
		{
			//Create a new instance of the XmlDocument class
			XmlDocument doc = new  XmlDocument();

			//Create the root element
			XmlElement Root = doc.CreateElement("Diversion");
			// The root must be appended before saving; attributes are set afterwards on the same
			// element, which is already in the tree.
			doc.AppendChild(Root);
			Root.SetAttribute("Type",			m_Type);
			Root.SetAttribute("LastUsedPath",	m_LastUsedPath);

			//Save the document.
			doc.Save(m_PathAndFileName);
		}


	}
}
