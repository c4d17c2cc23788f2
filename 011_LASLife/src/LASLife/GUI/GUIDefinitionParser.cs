namespace LASLife.GUI
{
	using System;
	using System.Windows.Forms;
	using System.Collections;
	using System.Drawing;
	using System.Xml;

	using RALVONOMessageBox = VelmeTro.GUI.RALVONOMessageBox;
	using SoftwarePatterns;
	using GUISubject;
	using ResLibrary;

	/// <summary>
	/// GUIDefinitionParser parses the XML file that defines the GUI and 
	/// saves the data definition in the GUIDefinitionStructure
	/// </summary>
	public class GUIDefinitionParser
	{
		/// <summary>const string to define folder</summary>
		public const string	XMLFILE				= "LASAF.GUI.GUI.xml";
		/// <summary>Declaration result for elements in the XML</summary>
		public const string N_ROOT				= "GUIDefinition";
		public const string N_SYSTEM			= "System";
		public const string N_CONFIG			= "HardwareConfiguration";
		public const string N_BASEGUI			= "GUIBaseConfiguration";
		public const string N_SPECIALGUI		= "GUISpecialConfiguration";
		public const string N_ATLUIMODE			= "UIMode";
		public const string N_WORKFLOWBAR		= "WorkflowBar";
		public const string N_WORKFLOW			= "Workflow";
		public const string N_MODULE			= "Module";
		public const string N_BEHAVIOR			= "Behavior";
		public const string N_PARENT			= "Parent";
		public const string N_LAYOUT			= "Layout";
		public const string N_LOCATION			= "Location";
		public const string N_SIZE				= "Size";
		public const string N_DOCK				= "Dock";
		public const string A_TYPE				= "Type";
		public const string A_ID				= "ID";
		public const string A_MODULEID			= "ModuleID";
		public const string A_FLOATING			= "Floating";
		public const string A_VISIBLE			= "Visible";
		public const string A_USEWORKLOWBAR		= "UseWorkflowBar";
		public const string A_POSITION			= "Position";
		public const string A_ENABLE			= "Enable";
		public const string A_ONEMONITORVISIBLE = "OneMonitorVisible";
		public const string A_FREEVERSIONENABLED= "FreeVersionEnabled";
		public const string A_USEPARENT			= "UseParent";
		public const string A_PARENTID			= "ParentID";
		public const string A_USELAYOUT			= "UseLayout";
		public const string A_X					= "X";
		public const string A_Y					= "Y";
		public const string A_WIDTH				= "Width";
		public const string A_HEIGHT			= "Height";
		public const string A_DOCKSTYLE			= "DockStyle";
		public const string A_APPLICATION		= "Application";
		public const string A_INITIALWORKFLOW	= "InitialWorkflow";
		public const string A_USEGUIDEFINITION	= "UseGUIDefinition";

		#region Private members

		/// <summary>Access to outputs of the Console</summary>
		private bool			DEBUG_OUTPUT		= false;
		/// <summary>Reference to the GUIDefinitionstructure that is filled from the XML file</summary>
		private GUIDefinitionStructure			m_GUIDefStruct;
		/// <summary>Reference to the observer patten IObsever</summary>
		protected SoftwarePatterns.IObserver	m_Observer;
		/// <summary>Reference to the XML document</summary>
		private XmlDocument		m_XMLDoc;
		/// <summary>String that contains the global key to the parsed Hashtables</summary>
		private string			m_GlobalKey			= "";

		#endregion

		#region Constructor

		/// <summary>
		/// Default Constructor
		/// </summary>
		public GUIDefinitionParser(GUIDefinitionStructure guiStructure)  
		{
			//save the reference to the GUIDefinitionStructure
			m_GUIDefStruct	= guiStructure;

			// Create the observer for this module, register it at the subjects
			// Create the observer for the subjects and subscribe them to the update event
			m_Observer = SubjectManager.CreateObserver("GUIDefinitionParser");
			// The handler is empty; the observer only exists so the parser is known to the subject
			// manager.
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);

			//fill the the GUIDefinitionStructure
			FillGUIDefinitionStructure();
		}


		#region Event handling

		private void OnUpdateObserver(object sender, EventArgs e)
		{
		}

		#endregion

		#endregion

		#region Private Functions

		/// <summary>
		/// Load the XML File that define the GUI and create the XML Document
		/// </summary>
		private void LoadXMLDocument()
		{
			try
			{
				// The document is reused when it already exists, and Load replaces its contents.
				if(m_XMLDoc == null)
				{
					//new XML Document
					m_XMLDoc = new XmlDocument();
				}
				// Setting the resolver to null stops external DTDs and entities from being fetched
				// while the embedded resource is loaded.
				m_XMLDoc.XmlResolver = null;
				//read the file as a XML Stream
				using(System.IO.Stream stream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(XMLFILE))
				{
					//load the XML Document from the Stream
					m_XMLDoc.Load(stream);
				}
			}
			catch(Exception exc )
			{
				// Failures are shown to the user and swallowed, so the constructor never throws
				// because of a bad resource.
				RALVONOMessageBox.Show("" + exc.ToString() , "LoadXMLDocument");
			}

		}

        

		

		#region Parse functions

		

		/// <summary>
		/// Parse the whole XML file
		/// </summary>
		private void FillGUIDefinitionStructure()
		{
			XmlNode	nodeRoot;
			try
			{
				//load XML Document into the XmlTree
				cOut("Load GUI.xml.....\n");
				// A failed load is reported inside LoadXMLDocument and is not rethrown, so
				// execution continues here with a document that may be empty.
				LoadXMLDocument();
		
				string			stName		= "";
			
				// A missing root element leaves the structure empty without any message, so
				// callers must cope with an empty definition.
				nodeRoot = m_XMLDoc.SelectSingleNode(N_ROOT);
				if(nodeRoot == null)
				{
					return;
				}			
				cOut("Start parsing.....\n");

				//open the branch "GUIDefinition"
				stName					= nodeRoot.Name;
				// save this branch in a Hashtable
				m_GUIDefStruct.CreateTable(m_GlobalKey, stName);
				//set a new global key
				m_GlobalKey				= m_GlobalKey + stName + "/";
				cOut("Key = " + m_GlobalKey);

                


				#region Fill the GUI definition hierarchy


				//Parse the whole XML tree for the "GUIDefinition" branch

				ParseSystemData(nodeRoot);
				

				#endregion

				//show the contents of the Hashtables
				if(DEBUG_OUTPUT)
				{
					m_GUIDefStruct.ShowTableContent();
				}
			}
			catch(Exception exc)
			{
				RALVONOMessageBox.Show("" + exc.ToString() , "FillGUIDefinitionStructure");
			}
		}

		/// <summary>
		/// Parse the whole XML tree of sub branches
		/// </summary>
		private void ParseXMLTree(XmlNode nodeStart)
		{
			string	stName	= "";
			// The walk starts at the given node and follows NextSibling, so every sibling of the
			// first child is visited; a null start means no sections are parsed. Elements with
			// unknown names are skipped.
			for(XmlNode nodeBranch = nodeStart; nodeBranch != null; nodeBranch = nodeBranch.NextSibling)
			{
				if(nodeBranch.NodeType == XmlNodeType.Element)
				{
					stName = nodeBranch.Name;
					switch(stName)
					{
							//Parse Config data
						case N_CONFIG:
							ParseConfigData(nodeBranch);
							break;
							//Parse the GUI Base Device Settings
						case N_BASEGUI:
							ParseGUIBaseConfig(nodeBranch);
							break;

							//Parse the new sequential identified driver configuration block
						case N_SPECIALGUI:
							ParseGUISpecialConfig(nodeBranch);
							break;
						default:
							break;

					}
				}
			}
		}

		/// <summary>
		/// Parse the system data
		/// </summary>
		private void ParseSystemData(XmlNode nodeRoot)
		{
			string			stName		= "";

			cOut("\nParse System Data.....\n");

			try
			{
				if(nodeRoot.HasChildNodes)
				{
					//open the branch "System"
					stName					= nodeRoot.FirstChild.Name;
					// save this branch in a Hashtable
					m_GUIDefStruct.CreateTable(m_GlobalKey, stName);
					//set a new global key
					m_GlobalKey				= m_GlobalKey + stName + "/";
					cOut("Key = " + m_GlobalKey);

					//save this key for later use in the while loop
					string	stGlobalKeyOldLevel		= m_GlobalKey;

					// Each child of the root must carry a Type attribute; a missing one throws,
					// and the catch below stops the loop, so later systems are not parsed.
					foreach(XmlNode node in nodeRoot.ChildNodes)
					{
						//get the system branches LSM510, AxioSkop
						stName					= node.Attributes.GetNamedItem(A_TYPE).Value.ToString();
	
						// save this branches
						m_GUIDefStruct.CreateTable(stGlobalKeyOldLevel, stName);
						//set a new global key
						m_GlobalKey				= stGlobalKeyOldLevel + stName + "/";
						cOut("Type = " + stName);

						//call to parse the hascildnodes
						ParseXMLTree(node.FirstChild);
		
						//set the global key to the old position
						m_GlobalKey				= stGlobalKeyOldLevel;
	
					}
				}
			}
			catch(Exception exc)
			{
				RALVONOMessageBox.Show("" + exc.ToString() , "ParseSystemData");
			}
	
		}

		/// <summary>
		/// Parse block "...<HardwareConfiguration>...</HardwareConfiguration>"
		/// </summary>
		/// <param name="nodeConfig"></param>
		private void ParseConfigData(XmlNode nodeConfig)
		{		
			string				stName		= "";

			cOut("\nParse Config Data.....\n");
			
			try
			{

				//save the branch "HardwareConfiguration"
				stName				= nodeConfig.Name;
				// save this entry in a Hashtable
				m_GUIDefStruct.CreateTable(m_GlobalKey, stName);
				//set a new global key
				string	stGlobalKey			= m_GlobalKey + stName + "/";

				cOut("Key = " + stGlobalKey);

				//Parse the childnodes
				Hashtable		configHashtable	= new Hashtable();
				GUIDefinitionStructure.GUI_HardwareConfiguration	hardwareConfig	= null;
				// Every child is treated as a configuration entry. Comment nodes have no
				// attributes and throw here, and a repeated ID makes Add throw. Either way the
				// catch runs before SetTableValue, so no table is stored for this section.
				foreach(XmlNode nodeHWConfig in nodeConfig.ChildNodes)
				{
					//new hardware configuration
					hardwareConfig		= new GUIDefinitionStructure.GUI_HardwareConfiguration();
					//get the stage id
					hardwareConfig.ConfigID	= nodeHWConfig.Attributes.GetNamedItem(A_ID).Value.ToString();
					//get the module id
					hardwareConfig.ModuleID	= nodeHWConfig.Attributes.GetNamedItem(A_MODULEID).Value.ToString();
					//get the window floating information
					hardwareConfig.IsFloating		= Convert.ToBoolean(Convert.ToInt32(nodeHWConfig.Attributes.GetNamedItem(A_FLOATING).Value.ToString()));
			
					cOut(hardwareConfig.ToString());
					//save it in a Hashtable
					configHashtable.Add(hardwareConfig.ConfigID, hardwareConfig);
				}	
				//save this Hashtable in the Hashtable
				m_GUIDefStruct.SetTableValue(stGlobalKey, configHashtable);
			}
			catch(Exception exc)
			{
				RALVONOMessageBox.Show("" + exc.ToString() , "ParseConfigData");
			}
		}

		/// <summary>
		/// Parse the "...<GUIBaseConfiguration>...</GUIBaseConfiguration>..." block
		/// </summary>
		/// <param name="nodeBaseGUI"></param>
		private void ParseGUIBaseConfig(XmlNode nodeBaseGUI)
		{	
			string				stName		= "";

			cOut("\nParse GUI Basic Configuration.....\n");
	
			try
			{
				//save the branch "GUIBasicConfiguration"
				stName				= nodeBaseGUI.Name;
				// save this entry in a Hashtable
				m_GUIDefStruct.CreateTable(m_GlobalKey, stName);
				//set a new global key
				string	stGlobalKey			= m_GlobalKey + stName + "/";

				cOut("Key = " + stGlobalKey);

				//Config is parsed the same way like "UIModeBehavior" in "GUISpecialConfiguration"
				//so call the function here
				foreach (XmlNode nodeChild in nodeBaseGUI.ChildNodes)
				{
					//use WorkflowBar as new root
					if(nodeChild.Name == N_WORKFLOWBAR)
					{
						//Parse Workflowbar items
						ParseWorkflowItems(stGlobalKey, nodeChild);
					}
					//use Workflow as new root
					if(nodeChild.Name == N_WORKFLOW)
					{
						//Parse Modules
						ParseModules(stGlobalKey, nodeChild);
					}

				}
			}
			catch(Exception exc)
			{
				RALVONOMessageBox.Show("" + exc.ToString() , "ParseGUIBaseConfig");
			}
		}

		/// <summary>
		/// Parse the "...<GUISpecialConfiguration>...</GUISpecialConfiguration>..." block
		/// </summary>
		/// <param name="nodeSpecialGUI"></param>
		private void ParseGUISpecialConfig(XmlNode nodeSpecialGUI)
		{	
			string		stName		= "";

			cOut("\nParse GUI Special Configuration.....\n");

			try
			{

				//save the branch "GUISpcialConfiguration"
				stName				= nodeSpecialGUI.Name;
				// save this entry in a Hashtable
				m_GUIDefStruct.CreateTable(m_GlobalKey, stName);
				//set a new global key
				string		stGlobalKey	= m_GlobalKey + stName + "/";

				cOut("Key = " + stGlobalKey);

				//Parse the childnodes "UIModei"
				foreach(XmlNode node in nodeSpecialGUI.ChildNodes)
				{
					// Only UIMode children are handled. The Application attribute becomes the key
					// segment, e.g. ".../GUISpecialConfiguration/<Application>/".
					if(node.Name == N_ATLUIMODE)
					{
					
						//get the application string ("UIMode" branch !!!)
						stName			= node.Attributes.GetNamedItem(A_APPLICATION).Value.ToString();

						// save this entry in a Hashtable
						m_GUIDefStruct.CreateTable(stGlobalKey, stName);
						//set a new global key
						//save this key for later use in the while loop
						string	stGlobalKeyOldLevel			= stGlobalKey + stName + "/";
						cOut("Key = " + stGlobalKeyOldLevel);

						//Parse the childnodes "Behavior"
						foreach (XmlNode nodeUIMode in node.ChildNodes)
						{
							//the BEHAVIOR section
							if(nodeUIMode.Name == N_BEHAVIOR)
							{
								//save the branch "Behavior"
								stName			= nodeUIMode.Name;
	
								// save this entry in a Hashtable
								m_GUIDefStruct.CreateTable(stGlobalKeyOldLevel, stName);
								//set a new global key
								cOut("Key = " + stGlobalKeyOldLevel + stName + "/");      

								//get the behavior data
								Hashtable		behaviorHT	= new Hashtable();
								GUIDefinitionStructure.GUI_UIModeBehavior	uiBehavior	= new GUIDefinitionStructure.GUI_UIModeBehavior();
							
								//get the Initial Workflow
								uiBehavior.InitialWorkflow	= nodeUIMode.Attributes.GetNamedItem(A_INITIALWORKFLOW).Value.ToString();
								//get default settings from GUIDefinition structure
								uiBehavior.UseGUIDefinition	= Convert.ToBoolean(Convert.ToInt32(nodeUIMode.Attributes.GetNamedItem(A_USEGUIDEFINITION).Value.ToString()));
			
								cOut(uiBehavior.ToString());

								//save it in a Hashtable
								behaviorHT.Add(N_BEHAVIOR, uiBehavior);
								//save this Hashtable in the Hashtable
								m_GUIDefStruct.SetTableValue(stGlobalKeyOldLevel + stName + "/", behaviorHT);


							}
							//use WorkflowBar as new root
							if(nodeUIMode.Name == N_WORKFLOWBAR)
							{
								//Parse Workflowbar items
								ParseWorkflowItems(stGlobalKeyOldLevel, nodeUIMode);
							}
							//use Workflow as new root
							if(nodeUIMode.Name == N_WORKFLOW)
							{
								//Parse Modules
								ParseModules(stGlobalKeyOldLevel, nodeUIMode);
							}

						}//end foreach UIMode
					}
				}
			}
			catch(Exception exc)
			{
				RALVONOMessageBox.Show("" + exc.ToString() , "ParseGUISpecialConfig");
			}
		}

		/// <summary>
		/// Parse "<WorkflowBar>"-blocks in "...<GUIBaseConfiguration> and "...<GUISpecialConfiguration>...</GUISpecialConfiguration>..." block
		/// </summary>
		/// <param name="localGlobalKey"></param>
		/// <param name="nodeBaseGUI"></param>
		private void ParseWorkflowItems(string localGlobalKey, XmlNode node)
		{	
			cOut("\nParse Workflow Items.....\n");

			try
			{
				//save the branch "WorkflowBar"
				string		stName		= node.Name;
				// save this entry in a Hashtable
				m_GUIDefStruct.CreateTable(localGlobalKey, stName);

				// A WorkflowBar with no children still gets a table created, but no value is set
				// for it.
				if(node.HasChildNodes)
				{
					Hashtable	workflowbarHT	= new Hashtable();
					//get the behavior of the workflowbar
					GUIDefinitionStructure.GUI_WorkflowBarBehavior	wfbBehavior;
					//get the items
					GUIDefinitionStructure.GUI_WorkflowBar			wfb;
					string		stID;
					// A Behavior child is stored under the N_BEHAVIOR string key and every other
					// child under its enum value, so both kinds share one table without clashing.
					foreach(XmlNode nodeItem in node.ChildNodes)
					{
						if(nodeItem.Name == N_BEHAVIOR)
						{
							wfbBehavior	= new GUIDefinitionStructure.GUI_WorkflowBarBehavior();
							wfbBehavior.Visible		= Convert.ToBoolean(Convert.ToInt32(nodeItem.Attributes.GetNamedItem(A_VISIBLE).Value.ToString()));
							wfbBehavior.UseWorkflowbar		= Convert.ToBoolean(Convert.ToInt32(nodeItem.Attributes.GetNamedItem(A_USEWORKLOWBAR).Value.ToString()));
							
							cOut(wfbBehavior.ToString());
							workflowbarHT.Add(N_BEHAVIOR, wfbBehavior);
						}
						else
						{
							//new item
							wfb	= new GUIDefinitionStructure.GUI_WorkflowBar();

							//use the stage ID as save key
							stID				= nodeItem.Attributes.GetNamedItem(A_ID).Value.ToString();

							//set the Enum
							switch(stID)
							{
								case "eWFB_Configuration":
									wfb.eWorkflowBar	= CommonDataStructures.EWorkflowBar.eWFB_Configuration;
									break;
								case "eWFB_Acquire":
									wfb.eWorkflowBar	= CommonDataStructures.EWorkflowBar.eWFB_Acquire;
									break;
								case "eWFB_Process":
									wfb.eWorkflowBar	= CommonDataStructures.EWorkflowBar.eWFB_Process;
									break;
								case "eWFB_Quantify":
									wfb.eWorkflowBar	= CommonDataStructures.EWorkflowBar.eWFB_Quantify;
									break;
								case "eWFB_None":
									wfb.eWorkflowBar	= CommonDataStructures.EWorkflowBar.eWFB_None;
									break;
								// An unknown ID falls back to eWFB_None, the same value that
								// "eWFB_None" gives. Two such items therefore collide on Add and
								// throw, and the table is then not stored.
								default:
									wfb.eWorkflowBar	= CommonDataStructures.EWorkflowBar.eWFB_None;
									break;
							}

							wfb.Position		= Convert.ToInt32(nodeItem.Attributes.GetNamedItem(A_POSITION).Value.ToString());
							wfb.Visible			= Convert.ToBoolean(Convert.ToInt32(nodeItem.Attributes.GetNamedItem(A_VISIBLE).Value.ToString()));
							wfb.Enable			= Convert.ToBoolean(Convert.ToInt32(nodeItem.Attributes.GetNamedItem(A_ENABLE).Value.ToString()));
			
							cOut(wfb.ToString());

							//save it in a Hashtable, useing the Workflowbar Enumerator as key
							workflowbarHT.Add(wfb.eWorkflowBar, wfb);
						}
					}

					//save this Hashtable in the mainHashtable
					m_GUIDefStruct.SetTableValue(localGlobalKey + stName + "/", workflowbarHT);
				}
			}
			catch(Exception exc)
			{
				RALVONOMessageBox.Show("" + exc.ToString() , "ParseWorkflowItems");
			}
		}

		/// <summary>
		/// Parse "<Modules>"-blocks in "...<GUIBaseConfiguration> and "...<GUISpecialConfiguration>...</GUISpecialConfiguration>..." block
		/// </summary>
		/// <param name="localGlobalKey"></param>
		/// <param name="nodeBaseGUI"></param>
		private void ParseModules(string localGlobalKey, XmlNode node)
		{	
			cOut("\nParse Modules.....\n");

			try
			{
				//save the branch "Workflow"
				string		stName		= node.Attributes.GetNamedItem(A_ID).Value.ToString();
				// save this entry in a Hashtable
				m_GUIDefStruct.CreateTable(localGlobalKey, stName);

				if(node.HasChildNodes)
				{
					Hashtable	modulesHT	= new Hashtable();
					//get the module data
					GUIDefinitionStructure.GUI_ModuleData			modData;
					foreach(XmlNode nodeModule in node.ChildNodes)
					{
						//new module
						modData	= new GUIDefinitionStructure.GUI_ModuleData();

						//use the ID as save key
						modData.ModuleID				= nodeModule.Attributes.GetNamedItem(A_ID).Value.ToString();

						//get the infos for Behavior, Parent, and Layout
						foreach(XmlNode nodeContainerInfos in nodeModule.ChildNodes)
						{
							if(nodeContainerInfos.Name == N_BEHAVIOR)
							{
								modData.Visible					= Convert.ToBoolean(Convert.ToInt32(nodeContainerInfos.Attributes.GetNamedItem(A_VISIBLE).Value.ToString()));
								modData.OneMonitorVisibility	= Convert.ToBoolean(Convert.ToInt32(nodeContainerInfos.Attributes.GetNamedItem(A_ONEMONITORVISIBLE).Value.ToString()));
								modData.FreeVersionEnabled		= Convert.ToBoolean(Convert.ToInt32(nodeContainerInfos.Attributes.GetNamedItem(A_FREEVERSIONENABLED).Value.ToString()));
								modData.Enable					= Convert.ToBoolean(Convert.ToInt32(nodeContainerInfos.Attributes.GetNamedItem(A_ENABLE).Value.ToString()));
							}
							if(nodeContainerInfos.Name == N_PARENT)
							{
								modData.UseParent				= Convert.ToBoolean(Convert.ToInt32(nodeContainerInfos.Attributes.GetNamedItem(A_USEPARENT).Value.ToString()));
								modData.ParentID				= nodeContainerInfos.Attributes.GetNamedItem(A_PARENTID).Value.ToString();
							}
							if(nodeContainerInfos.Name == N_LAYOUT)
							{
								modData.UseLayout				= Convert.ToBoolean(Convert.ToInt32(nodeContainerInfos.Attributes.GetNamedItem(A_USELAYOUT).Value.ToString()));
								//get the location of the module
								foreach(XmlNode node3 in nodeContainerInfos.ChildNodes)
								{
									if(node3.Name == N_LOCATION)
									{
										// The fields are assigned in place, so ModuleLocation and
										// ModuleSize must be modifiable members; if they are
										// struct properties, the assignments do not compile.
										modData.ModuleLocation.X	= Convert.ToInt32(node3.Attributes.GetNamedItem(A_X).Value.ToString());
										modData.ModuleLocation.Y	= Convert.ToInt32(node3.Attributes.GetNamedItem(A_Y).Value.ToString());
									}
									if(node3.Name == N_SIZE)
									{
										modData.ModuleSize.Width	= Convert.ToInt32(node3.Attributes.GetNamedItem(A_WIDTH).Value.ToString());
										modData.ModuleSize.Height	= Convert.ToInt32(node3.Attributes.GetNamedItem(A_HEIGHT).Value.ToString());
									}
									if(node3.Name == N_DOCK)
									{
										modData.ModuleDockStyle	= GetDockStyle(node3.Attributes.GetNamedItem(A_DOCKSTYLE).Value.ToString());
									}
								}
							}
						}
			
						cOut(modData.ToString());

						//save it in a Hashtable, useing the module ID as key
						modulesHT.Add(modData.ModuleID, modData);
					}

					//save this Hashtable in the mainHashtable
					m_GUIDefStruct.SetTableValue(localGlobalKey + stName + "/", modulesHT);
				}
			}
			catch(Exception exc)
			{
				RALVONOMessageBox.Show("" + exc.ToString() , "ParseWorkflowItems");
			}
		}

		/// <summary>
		/// Convert the string dockStyle into the DockStyle-Enumerator
		/// </summary>
		/// <param name="dockStyle"></param>
		/// <returns></returns>
		private DockStyle GetDockStyle(string dockStyle)
		{
			DockStyle retDockStyle	= DockStyle.None;
			// The match is case-sensitive, so "left" returns DockStyle.None.
			switch(dockStyle)
			{
				case "Left":
					retDockStyle = DockStyle.Left;
					break;
				case "Right":
					retDockStyle = DockStyle.Right;
					break;
				case "Top":
					retDockStyle = DockStyle.Top;
					break;
				case "Bottom":
					retDockStyle = DockStyle.Bottom;
					break;
				case "Fill":
					retDockStyle = DockStyle.Fill;
					break;
				default:
					retDockStyle = DockStyle.None;
					break;
			}

			return retDockStyle;
		}

		

		/// <summary>
		/// Checks whether a debugger is attached or not
		/// </summary>
		/// <param name="sOut"></param>
		private void cOut(string sOut)
		{
			// When a debugger is attached, nothing is written even if DEBUG_OUTPUT is true.
			if (System.Diagnostics.Debugger.IsAttached)
			{
				return;
			} 
			if(DEBUG_OUTPUT)
			{
				Console.WriteLine(sOut);
			}
		}



		#endregion

		#endregion
	}
}
