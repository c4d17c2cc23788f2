using System;
using System.IO;
using System.Xml;

namespace CommonDataStructures.XMLDataBase
{
	/// <summary>
	/// Handle of one entry of a DataBase: its XML held in memory, written by Save.
	/// </summary>
	public class DataBaseEntry
	{
		private DataBase m_DataBase;
		/// <summary>
		/// Name of the file the entry was read from or last written to, null before its first
		/// Save.
		/// </summary>
		private string m_StoredName = null;
		private string m_DataBaseName;
		private XmlDocument m_Document = null;

		internal DataBaseEntry(DataBase Owner, string Name)
		{
			m_DataBase = Owner;
			m_DataBaseName = Name;
		}

		/// <summary>
		/// Unique name of the entry in its database; a new name renames the file on Save.
		/// </summary>
		public string DataBaseName
		{
			get { return m_DataBaseName; }
			set { m_DataBaseName = value; }
		}

		/// <summary>
		/// A field of the entry, "" when it is not set.
		/// </summary>
		public string GetAttribute(string Name)
		{
			return Root.GetAttribute(Name);
		}

		public void SetAttribute(string Name, string Value)
		{
			Root.SetAttribute(Name, Value);
		}

		/// <summary>
		/// The "Data" element below the root, created when missing.
		/// </summary>
		public XmlElement GetDataElement()
		{
			foreach (XmlNode node in Root.ChildNodes)
			{
				if (node is XmlElement && node.Name == "Data")
					return (XmlElement)node;
			}
			XmlElement data = m_Document.CreateElement("Data");
			Root.AppendChild(data);
			return data;
		}

		/// <summary>
		/// Reads the entry again from its file, dropping unsaved changes.
		/// </summary>
		public void Reload()
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(m_DataBase.GetFileName(m_DataBaseName));
			m_Document = doc;
			m_StoredName = m_DataBaseName;
		}

		public void Save()
		{
			m_Document.Save(m_DataBase.GetFileName(m_DataBaseName));
			if (m_StoredName != null && m_StoredName != m_DataBaseName)
			{
				File.Delete(m_DataBase.GetFileName(m_StoredName));
			}
			m_StoredName = m_DataBaseName;
		}

		/// <summary>
		/// Lets go of the entry's XML; the handle is not used afterwards.
		/// </summary>
		public void Release()
		{
			m_Document = null;
		}

		/// <summary>
		/// Deletes the entry's file.
		/// </summary>
		public void Destroy()
		{
			if (m_StoredName != null)
			{
				File.Delete(m_DataBase.GetFileName(m_StoredName));
			}
			m_StoredName = null;
		}

		internal void CreateEmpty(string RootName)
		{
			m_Document = new XmlDocument();
			m_Document.AppendChild(m_Document.CreateElement(RootName));
		}

		private XmlElement Root
		{
			get { return m_Document.DocumentElement; }
		}
	}
}
