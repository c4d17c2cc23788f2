using System;
using System.Collections;
using System.IO;
using System.Xml;

namespace CommonDataStructures.XMLDataBase
{
	/// <summary>
	/// A database of XML files in one folder: one file per entry, named after the entry's unique
	/// database name, whose root element carries the entry's fields as attributes.
	/// </summary>
	public class DataBase
	{
		string m_Folder;
		string m_ElementRootName;
		string m_NameFieldName;
		string m_FileExtension;

		/// <param name="Folder">Folder, where the XML files are stored.</param>
		/// <param name="ElementRootName">Root element name of every file.</param>
		/// <param name="NameFieldName">Attribute that holds the display name of an entry.</param>
		/// <param name="FileExtension">File extension of the XML files, with its dot.</param>
		public DataBase(string Folder, string ElementRootName, string NameFieldName, string FileExtension)
		{
			m_Folder = Folder;
			m_ElementRootName = ElementRootName;
			m_NameFieldName = NameFieldName;
			m_FileExtension = FileExtension;
		}

		/// <summary>
		/// The entries whose fields equal every filter of Selection (field name to value), as
		/// database name to display name. Files that are no entry of this database are skipped.
		/// </summary>
		public Hashtable Query(Hashtable Selection)
		{
			Hashtable result = new Hashtable();
			if (m_Folder == null || m_Folder.Length == 0 || !Directory.Exists(m_Folder))
				return result;

			foreach (string file in Directory.GetFiles(m_Folder, "*" + m_FileExtension))
			{
				XmlElement root;
				try
				{
					XmlDocument doc = new XmlDocument();
					doc.Load(file);
					root = doc.DocumentElement;
				}
				catch (XmlException)
				{
					continue;
				}
				if (root == null || root.Name != m_ElementRootName)
					continue;

				bool bMatch = true;
				foreach (DictionaryEntry filter in Selection)
				{
					if (root.GetAttribute((string)filter.Key) != (string)filter.Value)
					{
						bMatch = false;
						break;
					}
				}
				if (bMatch)
				{
					result[Path.GetFileNameWithoutExtension(file)] = root.GetAttribute(m_NameFieldName);
				}
			}
			return result;
		}

		/// <summary>
		/// Opens an existing entry; throws when there is none of that name.
		/// </summary>
		public DataBaseEntry Open(string Name)
		{
			string file = GetFileName(Name);
			if (!File.Exists(file))
				throw new Exception("Database entry not found: " + Name);
			DataBaseEntry entry = new DataBaseEntry(this, Name);
			entry.Reload();
			return entry;
		}

		/// <summary>
		/// Creates a new entry, written by its Save; throws when the name is taken.
		/// </summary>
		public DataBaseEntry Create(string Name)
		{
			if (File.Exists(GetFileName(Name)))
				throw new Exception("Database entry exists already: " + Name);
			DataBaseEntry entry = new DataBaseEntry(this, Name);
			entry.CreateEmpty(m_ElementRootName);
			entry.SetAttribute(m_NameFieldName, Name);
			return entry;
		}

		internal string GetFileName(string Name)
		{
			return Path.Combine(m_Folder, Name + m_FileExtension);
		}
	}
}
