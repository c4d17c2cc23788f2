using System;
using System.Collections;

namespace CommonDataStructures.XMLDataBase
{
    /// <summary>
    /// Manages several XML databases, each stored under its own namespace.
    /// </summary>
    public class DataBaseManager
    {
        string m_ElementRootName;
        string m_NameFieldName;
        string m_FileExtension;

        /// <summary>
        /// Keys are namespace strings, and values are the DataBase for that namespace.
        /// </summary>
        Hashtable m_Databases = new Hashtable ();
        
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="ElementRootName">Root Element Name. All XML files have to use that root element.</param>
        /// <param name="NameFieldName">Attribute name of the name field for each spectrum element in the XML database file.</param>
        /// <param name="FileExtension">File extension of the XML database files.</param>
        public DataBaseManager(string ElementRootName, string NameFieldName, string FileExtension)
        {
            m_ElementRootName = ElementRootName;
            m_NameFieldName = NameFieldName;
            m_FileExtension = FileExtension;
        }

        /// <summary>
        /// adds a new database.
        /// </summary>
        /// <param name="Folder">Folder, where the XML files are stored.</param>
        /// <param name="Namespace">Namespace name of the database.</param>
        public void AddDataBase(string Folder, string Namespace)
        {
            // An existing namespace is left unchanged, even if Folder differs from the folder it
            // was added with.
            if (m_Databases.Contains(Namespace))
                return;

            DataBase db = new DataBase(Folder, m_ElementRootName,
                                       m_NameFieldName, m_FileExtension);

            m_Databases.Add(Namespace, db);
        }

        /// <summary>
        /// Removes a database.
        /// </summary>
        /// <param name="Namespace">Namespace name of the database.</param>
        /// <returns></returns>
        public void RemoveDataBase(string Namespace)
        {
            if (!m_Databases.Contains(Namespace))
                return;
            
            m_Databases.Remove(Namespace);
        }

        /// <summary>
        /// Returns a set of selected database entries and their key.
        /// </summary>
        /// <param name="Namespace">If an empty string is given, all namespaces are searched.</param>
        /// <param name="Selection">Hashtable with a list of fieldnames and filters.</param>
        /// <returns>A set of database entries and their keys.</returns>
        public Hashtable Query(string Namespace, Hashtable Selection)
        {
            Hashtable RetDBs = new Hashtable();

            foreach (DictionaryEntry dbEntry in m_Databases)
            {
                string key = (string)dbEntry.Key;
            
                // An empty Namespace searches every database. A null Namespace throws.
                if (Namespace.Length > 0 && key.CompareTo (Namespace) != 0)
                    continue;
                
                DataBase db = (DataBase)dbEntry.Value;

                Hashtable entries = db.Query(Selection);

                foreach (DictionaryEntry entry in entries)
                {
                    string keyentry = (string)entry.Key;
                    // Each result key is prefixed with its namespace, for example "Dyes" and
                    // "FITC" give "Dyes/FITC". This keeps keys from different databases apart and
                    // matches the form that Open(string) splits.
                    keyentry = String.Format("{0}/{1}",key,keyentry);

                    // Hashtable.Add throws if the same combined key occurs twice.
                    RetDBs.Add(keyentry, entry.Value);
                }
            }

            return RetDBs;
        }

        /// <summary>
        /// Returns a handle for a certain database entry.
        /// </summary>
        /// <param name="Name">Namespace/Database, where the entry is stored, followed by "/" and unique database entry name.</param>
        /// <returns>Handle to a database entry.</returns>
        public DataBaseEntry Open(string Name)
        {
            // The key is split at the first '/', so "Dyes/Sub/X" opens entry "Sub/X" in namespace
            // "Dyes". A namespace containing '/' cannot be reached this way.
            int length = Name.IndexOf("/");
            
            // -1 (no slash) and 0 (leading slash, empty namespace) are both rejected.
            if (length < 1)
                throw new Exception("No Namespace defined in Spectral Database Key: \"" + Name + "\"");

            string Namespace = Name.Substring(0, length);
            string newName = Name.Remove(0,length+1);
            
            return Open(Namespace, newName);
        }
        
        /// <summary>
        /// Returns a handle for a certain database entry.
        /// </summary>
        /// <param name="Namespace">Namespace of the database.</param>
        /// <param name="Name">Unique database entry name.</param>
        /// <returns>Handle to a database entry.</returns>
        public DataBaseEntry Open(string Namespace, string Name)
        {
            // An unknown namespace throws here rather than returning null.
            if (!m_Databases.Contains(Namespace))
                throw new Exception("Wrong Namespace: " + Namespace);

            return ((DataBase)m_Databases[Namespace]).Open(Name);
        }
        
        /// <summary>
        /// Creates a database entry.
        /// </summary>
        /// <param name="Namespace">Namespace of the database.</param>
        /// <param name="Name">Unique database entry name.</param>
        /// <returns>Handle to the created database entry.</returns>
        public DataBaseEntry Create(string Namespace, string Name)
        {
            if (!m_Databases.Contains(Namespace))
                throw new Exception("Wrong Namespace: " + Namespace);

            return ((DataBase)m_Databases[Namespace]).Create(Name);
        }

        /// <summary>
        /// Gets a list of all Namespaces
        /// </summary>
        /// <returns></returns>
        public ArrayList GetAllNamespaces()
        {
            // The order follows Hashtable enumeration and is not sorted.
            ArrayList list = new ArrayList();

            foreach (string ns in m_Databases.Keys)
                list.Add(ns);

            return list;
        }
        
        

    }
}
