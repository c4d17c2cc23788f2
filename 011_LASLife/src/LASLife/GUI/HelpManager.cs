/*
 * Opens help topics on request: the constructor loads an ID table from an XML resource embedded in
 * the assembly and then watches the shared HelpID entry. Whenever that entry changes, the matching
 * help link is shown and the entry is cleared again.
 */
using System;
using System.IO;
using System.Xml;
using System.Reflection;
using System.Collections;
using VelmeTro.GUI;
using GUISubject;
using SoftwarePatterns;

namespace LASLife.GUI
{
	public class HelpManager
	{
		protected IObserver				m_Observer;

		/// <summary>
		/// Keys are the ID attribute of each entry's first child and values the ID attribute of its
		/// second child, as filled by ParseXMLDocument.
		/// </summary>
		private Hashtable				m_HelpDataList;
		private LMSHelp					m_Help;
		
		private const string			XMLFILE =	"LASAF.GUI.Help.xml";
		private const string			ROOT_NODE = "HelpDefinition";

		public HelpManager()
		{
			m_Help = new LMSHelp();
			m_Observer = SubjectManager.CreateObserver("HelpManager");

			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
			m_Observer.Register(GUISubjectNode.Instance.HelpID);
			
			ParseXMLDocument();
		}

		private void OnUpdateObserver(object sender, EventArgs e)
		{
			if(m_Observer.HasEntryChanged(GUISubjectNode.Instance.HelpID) == true)
			{
				ShowHelp();
			}
		}

		private void ShowHelp()
		{
			try
			{
				string ID = (string)GUISubjectNode.Instance.HelpID.Get();
				m_Help.Link	((string)m_HelpDataList[ID]);
				m_Help.Show	();

				// Clearing HelpID lets a later request for the same ID count as a change, so help
				// opens again.
				GUISubjectNode.Instance.HelpID.Set("");
			}
			catch(Exception e)
			{
				DebugTracer Tracer = new DebugTracer();
				Tracer.Write(e);
				Tracer.Trace();
			}
		}

		private void ParseXMLDocument()
		{
			XmlDocument XMLDoc						= new XmlDocument();
			// With no resolver, the document cannot fetch external DTDs or entities while loading.
			XMLDoc.XmlResolver						= null;
			m_HelpDataList							= new Hashtable();
			try
			{
				using(Stream XMLFileStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(XMLFILE))
				{
					XMLDoc.Load(XMLFileStream);
				}
				XmlNode MainNode				= XMLDoc.SelectSingleNode(ROOT_NODE);
				if(MainNode == null)
				{
					return;
				}
				if(MainNode.HasChildNodes == true)
				{   
					foreach(XmlNode IDNode in MainNode.ChildNodes)
					{
						// Entries without exactly two children are skipped, and for a repeated
						// first-child ID only the first entry is kept.
						if(IDNode.ChildNodes.Count == 2)
						{
							string TypeID	= IDNode.ChildNodes[0].Attributes.GetNamedItem("ID").Value.ToString();
							string ID		= IDNode.ChildNodes[1].Attributes.GetNamedItem("ID").Value.ToString();

							if(m_HelpDataList.ContainsKey(TypeID) == false)
							{
								m_HelpDataList.Add(TypeID , ID);
							}
						}
					}
				}
			}
			catch(Exception)
			{
				// Any failure ends parsing here and leaves the entries added so far in the table.
				// This includes a missing resource, where Load receives a null stream, and a child
				// without an ID attribute.
				RALVONOMessageBox.Show("ParseXMLDocument", "Help.xml not found!");
			}
		}
	}
}
