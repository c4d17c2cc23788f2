using System;
using System.Xml;
using System.IO;

namespace CommonDataStructures
{
	/// <summary>
	/// User File
	/// </summary>
	public class UserFile
	{

		#region member methods

		public UserFile()
		{
		}

		#endregion

		#region properties

		/// <summary>
		/// Returns the filename of the user file
		/// </summary>
		public static string FileName { get { return("LASAFUser.xml"); } }

		/// <summary>
		/// Sets and returns the user name
		/// </summary>
		public string UserName { get { return m_UserName; } set { m_UserName = value; } }

		/// <summary>
		/// Sets and returns the path and file name
		/// </summary>
		public string PathAndFileName { get { return(m_PathAndFileName); } set { m_PathAndFileName = value; } }

		#endregion properties

		#region implementation

		/// <summary>
		/// Loads the UserName from file
		/// </summary>
		public void Load()
		{
			m_UserName = "";

			XmlDocument XmlDoc = new XmlDocument();
			// Clearing the resolver stops the loader from fetching external DTDs or entities while
			// reading the file.
			XmlDoc.XmlResolver = null;
			XmlDoc.Load(m_PathAndFileName);
			// A root element other than User leaves the name empty. A missing or unreadable file
			// throws to the caller.
			if( XmlDoc.DocumentElement != null && (XmlDoc.DocumentElement).Name.CompareTo("User") == 0) //backward compatibility
			{
				m_UserName = XmlDoc.DocumentElement.GetAttribute("Name");
			} // end if
		}

		//--------------------------------------------------------------------------

		public void Save()
		{
			XmlDocument XmlDoc = new XmlDocument();
			XmlElement UserElem = XmlDoc.CreateElement("User");
			XmlDoc.AppendChild(UserElem);
			UserElem.SetAttribute("Name", m_UserName);
			XmlDoc.Save(m_PathAndFileName);
		}
	
		//--------------------------------------------------------------------------

		// member fields
		private string m_PathAndFileName = "";
		private string m_UserName = "";
		
		#endregion
	}
} // end namespace
