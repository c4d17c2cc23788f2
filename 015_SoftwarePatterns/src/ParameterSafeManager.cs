/*
 * Keeps registered parameter safes in a two-level table, namespace then group name, plus a set of
 * system names, and moves their data to and from one XML file. The file has a root element checked
 * by name, type attribute and version. Under it are Software elements per software version and
 * System elements per system name, then one element per namespace and one per group. Each safe
 * reads or writes its own group element through an archive. Load resets every safe before reading,
 * so safes missing from the file keep their reset values. Save rebuilds the element of each
 * registered system inside the current version's Software node and keeps the rest of an existing
 * file.
 */
using System;
using System.Collections;
using System.IO;

using System.Xml;

namespace SoftwarePatterns
{
	/// <summary>
	/// Loads and saves the registered parameter safes from and to an XML file.
	/// </summary>
	public class ParameterSafeManager
	{
		private string				m_RootNameAttrib;
		private string				m_FileName;
		private string				m_DefaultFileName;
		private bool				m_bIsFix = false;
		/// <summary>
		/// m_Version picks the Software node by its Version attribute. m_VersionNumber is the root
		/// format version written into new files and the highest one accepted when reading.
		/// </summary>
		private int					m_Version=0;
		private int					m_VersionNumber = 1;
		private Hashtable			m_SafeMap = new Hashtable();
		/// <summary>
		/// Keys and values are the same system name, so this table works as a set. Save writes one
		/// System element for each name in it.
		/// </summary>
		private Hashtable			m_SytemNamesMap = new Hashtable();
		
		private class TagNames
		{
			public static string	RootNode {get { return "LASAF";}}
			public static string	RootVersionAttrib {get { return "Version";}}
			public static string	RootTypeAttrib {get { return "DataType";}}
			
			public static string	SoftwareNode {get { return "Software";}}
			public static string	SoftwareVersionAttrib {get { return "Version";}}
			public static string	SystemNode {get { return "System";}}
			public static string	SystemNameAttrib {get { return "Name";}}
		}
		

		public ParameterSafeManager(string RootNameAttrib,int Version)
		{
			m_Version = Version;
			m_RootNameAttrib = RootNameAttrib;
		}
		
		public string	FileName
		{
			get { return m_FileName; }
			set { m_FileName = value;}
		}

		/// <summary>
		/// True when the file the safes are loaded from exists.
		/// </summary>
		public bool IsFileAvailable()
		{
			return File.Exists(m_FileName);
		}

		public string	DefaultFileName
		{
			get { return m_DefaultFileName; }
			set { m_DefaultFileName = value;}
		}
		
		public void	RegisterParameterSafe(ParameterSafe Safe)
		{
			Hashtable GroupsTable = GetOrCreateGroupsTable(Safe.Namespace);
			// Hashtable.Add throws ArgumentException when a group name is registered twice in one
			// namespace. The system name, by contrast, is added only once however many safes share
			// it.
			GroupsTable.Add(Safe.ParameterGroupName,Safe);
			
			if (!m_SytemNamesMap.Contains(Safe.SystemName))
			{
				m_SytemNamesMap.Add(Safe.SystemName,Safe.SystemName);
			}
		}
		
		public void	Load()
		{
			m_bIsFix = true;
			
			foreach (DictionaryEntry groups in m_SafeMap)
			{
				string		GroupTableName = (string) groups.Key;
				Hashtable	LocalSafes = (Hashtable) groups.Value;
				
				foreach(DictionaryEntry SafeEntry in LocalSafes)
				{
					ParameterSafe	Safe = (ParameterSafe)SafeEntry.Value;
					Safe.Reset();
				}					
			}
			
			// The list holds only m_FileName, so the check in the catch always matches. Every
			// failure, a missing file included, is traced and then rethrown wrapped, after all
			// safes have already been reset.
			string[] 	FNames = {m_FileName};
			
				
			foreach (string FName in FNames)
			{	
				try 
				{
					if (!File.Exists(FName))
					{
						throw new Exception("Cannot open File "+FName);
					}

					Load(FName);
				} 
				catch (Exception ex)
				{
					DebugTracer MyTrace = new DebugTracer();
					MyTrace.Write(ex);
					MyTrace.Trace();

					if (FName.CompareTo(m_FileName)==0)
					{
						throw new Exception("Cannot load Parameter",ex);
					}
				}
			}
		}
		
		private XmlElement	GetSoftwareNode(XmlDocument Doc,bool bCreateVersionIfNotExist)
		{
			XmlElement		Root = Doc.DocumentElement;
			
			// The root must be named LASAF and carry a DataType equal to the name given to the
			// constructor, otherwise the file is rejected.
			if (Root.Name.CompareTo(TagNames.RootNode) != 0)
			{
				throw new Exception("No valid File Format");
			}
					
			if (Root.GetAttribute(TagNames.RootTypeAttrib).CompareTo(m_RootNameAttrib) != 0)
			{
				throw new Exception("No valid File Format");
			}
			
			string		Version = Root.GetAttribute(TagNames.RootVersionAttrib);
			if (Version.Length==0)
			{
				throw new Exception("No valid File Format");
			}
			
			// The root version is parsed with the archive's culture and must lie between 1 and
			// m_VersionNumber. With m_VersionNumber at 1, only "1" is accepted.
			int	iVersion = Convert.ToInt32(Version,ParameterSafeArchive.Culture);
			if ((iVersion <1)||(iVersion>m_VersionNumber))
			{
				throw new Exception("No valid File Version");
			}
				
				
			XmlElement		FoundLowSoftware=null;
			int				FoundLowVersion = 0;
			
			// The loop casts each child to XmlElement, so a comment or text node directly under
			// the root throws here. A missing or non-numeric Version attribute on a Software node
			// makes Convert.ToInt32 throw.
			foreach(XmlElement ChildNode in Root.ChildNodes)
			{
				if (ChildNode.Name.CompareTo(TagNames.SoftwareNode)==0)
				{
					string	SoftwareVersion = ChildNode.GetAttribute(TagNames.SoftwareVersionAttrib);
					int		SoftwareVersionInt = Convert.ToInt32(SoftwareVersion,ParameterSafeArchive.Culture);
					
					if (SoftwareVersionInt>FoundLowVersion)
						FoundLowSoftware = ChildNode;
						
					// A node whose version equals m_Version is returned at once. Otherwise, when
					// creation is allowed, a new Software node for m_Version is appended. When it
					// is not, another Software node with a positive version is returned, or an
					// exception is thrown if there is none.
					if (SoftwareVersionInt == m_Version)
					{
						return ChildNode;
					}
				}
			}

			if (bCreateVersionIfNotExist)
			{
				XmlElement		New = Doc.CreateElement(TagNames.SoftwareNode);
				New.SetAttribute( TagNames.SoftwareVersionAttrib,m_Version.ToString());
				Root.AppendChild(New);
				
				return New;
			}
			
			if (FoundLowSoftware==null)
			{
				throw new Exception("No Version Node found");
			}
			
						
			return FoundLowSoftware;
		}
		
		private void Load(string LoadFileName)
		{
			XmlDocument Doc = new XmlDocument();
			// With no resolver, the document does not fetch external resources such as DTDs while
			// loading.
			Doc.XmlResolver = null;
			Doc.Load(LoadFileName);
			
			// Passing false means a file with no node for the current version falls back to
			// another version's node, and the file is not changed.
			XmlElement	SoftwareNode = GetSoftwareNode(Doc,false);
			
			
			//for all createable Safe --> The Should be Loaded from File
			
			foreach(XmlElement ChildNode in SoftwareNode.ChildNodes)
			{
				// Within a System element, data is applied only when the namespace is registered,
				// the group name is registered in that namespace, and the safe's SystemName equals
				// the element's Name attribute. Everything else in the file is ignored.
				if (ChildNode.Name != TagNames.SystemNode)
					continue;
					
				string SystemName = ChildNode.GetAttribute(TagNames.SystemNameAttrib);
				
				//each Namespace
				foreach(XmlElement NSpaceChild in ChildNode.ChildNodes)
				{
					string		NSpace = NSpaceChild.Name;
				
					Hashtable	GroupsTable = GetGroupsTable(NSpace);
					
					if (GroupsTable!=null)
					{
						foreach (XmlElement GroupNode in NSpaceChild.ChildNodes)
						{
							if (GroupsTable.Contains(GroupNode.Name)==true)
							{
								//Restore
								ParameterSafe	Safe = (ParameterSafe)GroupsTable[GroupNode.Name];
								if (Safe.SystemName.CompareTo(SystemName)==0)
								{
									try
									{
										// OnSerialize is called with false here and with true in
										// Save. An exception from one safe is traced together with
										// its XML, and the other safes still load.
										Safe.OnSerialize(new ParameterSafeArchive(false,GroupNode));
									}
									catch (Exception ex)
									{
										DebugTracer MyTrace = new DebugTracer();
										
										MyTrace.WriteLine("Problems on serialize of element:"+Safe.Namespace+" / "+Safe.ParameterGroupName);
										MyTrace.WriteLine("XML:"+GroupNode.OuterXml);
										MyTrace.Write(ex);
										MyTrace.Trace();
										
									}
								}							
							}
						}
					}						
				}
			}			
		}
		
		public void	Save()
		{
			m_bIsFix = true;
			
			XmlDocument		Doc = new XmlDocument();
			Doc.XmlResolver = null;
			
			XmlElement		SoftwareNode = null;
			
			try
			{
				// If an existing file cannot be parsed or fails the format checks, a fresh
				// document is started. Save then replaces the old file with only the registered
				// data.
				if (File.Exists(m_FileName)==true)
				{
					Doc.Load(m_FileName);
					SoftwareNode = GetSoftwareNode(Doc,true);
				}
			}
			catch 
			{
				Doc = new XmlDocument();
				Doc.XmlResolver = null;
				SoftwareNode = null;
			}
			
			// A new document gets an XML declaration, a LASAF root with the format version and
			// DataType, and a Software node for m_Version.
			if (SoftwareNode == null)
			{
				//Create Header
				XmlDeclaration	Decl = Doc.CreateXmlDeclaration("1.0","UTF-8","yes");
				Doc.AppendChild(Decl);
				
				XmlElement		Root = null;
				Root = Doc.CreateElement(TagNames.RootNode);
				Root.SetAttribute(TagNames.RootVersionAttrib,m_VersionNumber.ToString());
				Root.SetAttribute(TagNames.RootTypeAttrib,m_RootNameAttrib);
				Doc.AppendChild(Root);
				
				SoftwareNode = GetSoftwareNode(Doc,true);
			}
			
			// now walk throug all data and create & replace nodes
			foreach(DictionaryEntry SystemEntry in m_SytemNamesMap)
			{
				string		ActSoftwareName = (string)SystemEntry.Value;
					
				XmlElement		CreatedNode = null;
					
				//Check Node Replace
				CreatedNode = Doc.CreateElement(TagNames.SystemNode);
				CreatedNode.SetAttribute(TagNames.SystemNameAttrib,ActSoftwareName);
				
				bool	bNodeWasReplaced = false;
				
				foreach (XmlElement ChildNode in SoftwareNode)
				{
					string	NameOfSoftware = ChildNode.GetAttribute(TagNames.SystemNameAttrib);
					
					// Both the Name attribute and the element name must match before the old child
					// is replaced. The loop breaks right after ReplaceChild, so the changed child
					// list is not enumerated further.
					if (NameOfSoftware.CompareTo(ActSoftwareName)==0)
						if (ChildNode.Name.CompareTo(TagNames.SystemNode)==0)
					{
						SoftwareNode.ReplaceChild(CreatedNode,ChildNode);
						bNodeWasReplaced = true;
						break;
					}
				}
				
				if (bNodeWasReplaced==false)
				{
					SoftwareNode.AppendChild(CreatedNode);
				}
			
			
				//System is done .... Serialize Safe
				foreach(DictionaryEntry GroupSubEntry in m_SafeMap)
				{
					string		NameSpace = (string) GroupSubEntry.Key;
					Hashtable	LocalSafes = (Hashtable) GroupSubEntry.Value;
					
					XmlElement	XmlNamespaceNode = null;
					
					foreach(DictionaryEntry SafeEntry in LocalSafes)
					{
						ParameterSafe	Safe = (ParameterSafe)SafeEntry.Value;
						
						//Create Node
						
						if (Safe.SystemName.CompareTo(ActSoftwareName)==0)
						{
							// A namespace element is created only when the first safe of this
							// system is found in that namespace, so namespaces with no safes for
							// the system are not written.
							if (XmlNamespaceNode==null)
							{
								XmlNamespaceNode = Doc.CreateElement(NameSpace);
								CreatedNode.AppendChild(XmlNamespaceNode);
							}

							XmlElement	XmlSafeNode = Doc.CreateElement(Safe.ParameterGroupName);
							XmlNamespaceNode.AppendChild(XmlSafeNode);

							//serialize into Node
							Safe.OnSerialize(new ParameterSafeArchive(true,XmlSafeNode));
						}
					}
					
				}
			}
			
			Doc.Save(m_FileName);
				
			// The default file is copied only when it does not exist yet. After the first Save,
			// later saves leave it unchanged.
			if (File.Exists(m_DefaultFileName)==false)
			{
				File.Copy(m_FileName,m_DefaultFileName);
			}
			
		}
	
		private Hashtable	GetGroupsTable(string NameSpace)
		{
			// An unknown namespace yields null, which Load uses to skip that namespace's XML.
			if (m_SafeMap.Contains(NameSpace))
			{
				return (Hashtable) m_SafeMap[NameSpace];
			}
			return null;
		}
		
		private Hashtable	GetOrCreateGroupsTable(string NameSpace)
		{
			Hashtable	ret = GetGroupsTable(NameSpace);
			if (ret==null)
			{
				ret = new Hashtable();
				m_SafeMap.Add(NameSpace,ret);
			}
			return ret;
		}
	}
}
