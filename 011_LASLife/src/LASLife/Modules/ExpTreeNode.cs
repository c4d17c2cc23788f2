/*
 * Keeps one Windows Forms tree node in step with a DCNode from the data layer, and builds the
 * subtree for its children recursively. The constructor registers an observer on the node's State
 * and ChildrenState and fills in text, icon and tooltip through UpdateData. It then enters itself
 * in a Hashtable keyed by ElementID, which all nodes of the tree share, and creates or moves its
 * child nodes through UpdateChildren. Later observer notifications rerun UpdateData or
 * UpdateChildren for whichever entry changed, and Delete undoes all of this for the node and its
 * whole subtree. The node with ElementID 1 keeps its children directly in the tree view's Nodes
 * collection rather than in its own.
 */
using System;
using System.Collections;

using System.Text;
using System.Windows.Forms;

using VelmeTro.GUI;

using CommonDataStructures;

using SoftwarePatterns;

using GUISubject;
using TaldeVel;

namespace LASLife.Modules
{
	internal class ExpTreeNode : RALVONOTreeNode
	{
		/// <summary>
		/// Source of every value shown; its ElementID is the key into m_NodeTable and is also
		/// stored as this node's Tag.
		/// </summary>
		DCNode m_dcNode;

		/// <summary>
		/// Byte count copied from MemorySize by UpdateData and formatted by SizeString.
		/// </summary>
		ulong m_dataSize;
		uint m_LastDataStatus;  //This property is not used from within this class, but by the
								//Data module for change flagging.

		string m_name = "";
		/// <summary>
		/// Set only by CheckIcon for DMImage nodes; while it is empty, DisplayName leaves out the
		/// part after the size.
		/// </summary>
		string m_description = "";

		public int IconIndex
		{
			get
			{
				return _iconIndex;
			}

			set
			{
				_iconIndex = value;
			}
		}

		/// <summary>
		/// Stays -1 until CheckIcon assigns an icon, which it does only for image, experiment and
		/// collection nodes.
		/// </summary>
		private int _iconIndex = -1;

		/// <summary>
		/// Holds "* " for an experiment that is not saved, otherwise empty; DisplayName puts it
		/// between name and size.
		/// </summary>
		string m_SaveInfo = "";

		IObserver m_Observer;
		/// <summary>
		/// Shared by every node of one tree: maps ElementID to its ExpTreeNode so that
		/// UpdateChildren can find a node that now belongs under a different parent.
		/// </summary>
		Hashtable m_NodeTable;

		LMSMultipleSelectTreeView m_TreeView;
		private ExpTreeNode()
		{
		}

		/// <summary>
		/// UpdateData sets Tag to the ElementID, which the parent's UpdateChildren later casts to
		/// int. Hashtable.Add throws if this ElementID is already in the table, so a second node
		/// for the same element needs Delete on the first one. UpdateChildren then recurses through
		/// the child constructors.
		/// </summary>
		public ExpTreeNode(DCNode dcNode, Hashtable NodeTable, LMSMultipleSelectTreeView TreeView)
		{
			m_TreeView = TreeView;

			m_NodeTable = NodeTable;
			m_dcNode = dcNode;

			m_Observer = SubjectManager.CreateObserver("ExpTreeNode");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(m_Observer_UpdateEvent);
			m_Observer.Register(m_dcNode.State);
			m_Observer.Register(m_dcNode.ChildrenState);

			//Update Node information
			UpdateData();

			m_NodeTable.Add(dcNode.ElementID, this);


			UpdateChildren();
		}


		/// <summary>
		/// CheckIcon runs before Text is set because it fills m_SaveInfo and m_description, which
		/// DisplayName reads.
		/// </summary>
		private void UpdateData()
		{
			m_name = m_dcNode.Name;

			m_dataSize = m_dcNode.MemorySize;
			Tag = m_dcNode.ElementID;

			CheckIcon();
			if(Text != DisplayName)
			{
				Text = DisplayName;
			}
			UpdateToolTip();
		}

		/// <summary>
		/// Tears down this node and all its descendants, depth first. The observer is disposed
		/// first. Children are deleted from the last index down because each Delete removes itself
		/// from the collection being walked. Then the table entry is dropped, a selection on this
		/// node is cleared, and the node is removed from its parent or from the tree view.
		/// </summary>
		public void Delete()
		{
			m_Observer.Dispose();

			//Delete Children
			TreeNodeCollection Nodes = this.Nodes;
			if(m_dcNode.ElementID == 1)
			{
				//If this is the root node, the children must be handled
				//with respect to the treeview to avoid the dummy root node.
				Nodes = ((LMSTreeView)m_TreeView).Nodes;
			}
			int Count = Nodes.Count;
			for(int ch = Count - 1; ch >= 0; ch--)
			{
				ExpTreeNode NodeCh = Nodes[ch] as ExpTreeNode;
				NodeCh.Delete();
			}

			m_NodeTable.Remove(m_dcNode.ElementID);


			//Deselect node
			if(((LMSTreeView)m_TreeView).SelectedNode == this)
			{
				((LMSTreeView)m_TreeView).SelectedNode = null;
			}


			// A node without a parent sits at the tree view's top level.
			if(Parent != null)
			{
				Parent.Nodes.Remove(this);
			}
			else
			{
				((LMSTreeView)m_TreeView).Nodes.Remove(this);
			}

		}
		

		//This function synchronizes all children with the internal
		//ones provided by the data module.
		private void UpdateChildren()
		{
			// Set of the current child IDs; Hashtable.Add throws if two children share an
			// ElementID.
			Hashtable tempTable = new Hashtable();
			foreach (DCNode dcChildNode in m_dcNode.Children)
			{
				int elID = dcChildNode.ElementID;
				tempTable.Add(elID, dcChildNode);
			}

			TreeNodeCollection Nodes = this.Nodes;
			if(m_dcNode.ElementID == 1)
			{
				//If this is the root node, the children must be handled
				//with respect to the treeview to avoid the dummy root node.
				Nodes = ((LMSTreeView)m_TreeView).Nodes;
			}

			//Delete all deleted nodes from the TreeView.
			int Count = Nodes.Count;
			// Walks backwards because Delete removes the child from Nodes; any node whose Tag is
			// not among the current IDs is deleted with its subtree. The cast expects every entry
			// to be an ExpTreeNode with an int Tag.
			for(int ch = Count - 1; ch >= 0; ch--)
			{
				ExpTreeNode NodeCh = Nodes[ch] as ExpTreeNode;
				int childTag = (int)NodeCh.Tag;
				if(!tempTable.Contains(childTag))
				{
					NodeCh.Delete();
				}
			}


			//The following block is just for performance optimisation.
			//
			//Check whether the count of nodes in the outer level has changed.
			//If not, the outer nodes do not need to be checked for changes.
			if(Nodes.Count != m_dcNode.Children.Count)
			{
				// order is the target index in Nodes; it advances only when a child was handled
				// without an exception.
				int order = 0;
				foreach (DCNode dcChildNode in m_dcNode.Children)
				{
					try
					{
						int elID = dcChildNode.ElementID;

						// A node for this element may already exist elsewhere in the tree; it is
						// found through the shared table and moved instead of rebuilt, so its
						// subtree is kept.
						if(m_NodeTable.Contains(elID))
						{
							ExpTreeNode node = (ExpTreeNode)m_NodeTable[elID];

							bool DoJob = false;
							bool ClearSelected = false;
							// DoJob means the node must be reinserted: its index differs from
							// order, or it has a parent that is not this node, or this is the
							// root, whose children belong in the tree view itself.
							DoJob |= node.Index != order;
							if(node.Parent != null)
							{
								DoJob |= m_dcNode.ElementID == 1; //Check the property for ViewTree.Nodes
								DoJob |= !(node.Parent == this);
								if(DoJob)
								{
									// A selected node that is removed would lose the selection, so
									// it is cleared here and restored after the insert through
									// ClearSelected.
									if(((LMSTreeView)m_TreeView).SelectedNode == node)
									{

										((LMSTreeView)m_TreeView).SelectedNode = null;
										ClearSelected = true;
									}
									node.Parent.Nodes.Remove(node);
								}
							}

							if(DoJob)
							{
								Nodes.Insert(order, node);
							}
							if(ClearSelected)
							{
								((LMSTreeView)m_TreeView).SelectedNode = node;
							}
						}
						else
						{
							// The constructor builds the new child's own children before the child
							// is inserted here.
							ExpTreeNode NewNode = new ExpTreeNode(dcChildNode, m_NodeTable, m_TreeView);
							Nodes.Insert(order, NewNode);
						}

						++order;
					}
					catch(Exception e)
					{
						// A failing child is traced and skipped, and the remaining children are
						// still processed.
						DebugTracer trace = new DebugTracer();
						trace.Write(e);
						trace.Trace();
					}
				}
			}
		}


		/// <summary>
		/// The two checks are independent, so one notification can refresh both the node's own data
		/// and its children.
		/// </summary>
		private void m_Observer_UpdateEvent(object source, EventArgs e)
		{
			if(m_Observer.HasEntryChanged(m_dcNode.State))
			{
				// data inside the node has changed, update the entry
				UpdateData();
			}

			if(m_Observer.HasEntryChanged(m_dcNode.ChildrenState))
			{
				// the children of the node have changed, update them
				UpdateChildren();
			}
		}


		/// <summary>
		/// Besides the icon, images get their dimension tags as description. An experiment with
		/// ExperimentSaved false gets the "* " marker, e.g. "Exp1* (2.5 MB)".
		/// </summary>
		public void CheckIcon()
		{
			//check the Type and set the icon accordingly
			if(m_dcNode.Type == typeof(DMImage))
			{
				_iconIndex = GetIcon();
				ImageIndex = _iconIndex;
				SelectedImageIndex	= _iconIndex;

				m_description = GetDimensionName(m_dcNode.ImageDescription);
			}
			else if(m_dcNode.Type == typeof(DMExperiment) || 
					m_dcNode.Type == typeof(DMCollection))
			{
				_iconIndex = GetIcon();
				ImageIndex = _iconIndex;
				SelectedImageIndex	= _iconIndex;
			}

			m_SaveInfo = "";
			if(m_dcNode.Type == typeof(DMExperiment) && !m_dcNode.ExperimentSaved)
			{
				m_SaveInfo = "* ";
			}
		}


		#region properties
		public ulong DataSize
		{
			get
			{
				return m_dataSize;
			}
			set
			{
				m_dataSize = value;
			}
		}

		public uint LastDataStatus
		{
			get
			{
				return m_LastDataStatus;
			}
			set
			{
				m_LastDataStatus = value;
			}
		}



		/// <summary>
		/// Combines name, save marker, size and optional description; e.g. name "Exp1", saved,
		/// 2,500,000 bytes and description "xyz" gives "Exp1 (2.5 MB, xyz)". Name here is this
		/// class's own property backed by m_name.
		/// </summary>
		public string DisplayName
		{
			get
			{
				if(m_description.Length ==0)
				{
					return Name + m_SaveInfo + " (" + this.SizeString() + ')';
				}
				return Name + m_SaveInfo + " (" + this.SizeString() + ", " + m_description + ')';
			}
		}

		public string Name
		{
			get
			{
				return m_name;
			}
			set
			{
				m_name = value;
			}
		}

		/// <summary>
		/// True shows image index 13 on the node; false restores the icon chosen by the last
		/// CheckIcon.
		/// </summary>
		public bool ShowAsLoaded
		{
			set
			{
				if(value)
				{
					this.SelectedImageIndex = 13;
					this.ImageIndex = 13;
				}
				else
				{
					this.SelectedImageIndex = _iconIndex;
					this.ImageIndex = _iconIndex;
				}
			}
		}
		#endregion

		/// <summary>
		/// After three spaces, appends to the display name each image dimension as tag=count (e.g.
		/// "x=512 y=512 "), or the event and channel counts of an event list, or the number of
		/// child entries. An exception while reading the descriptions is swallowed, which leaves
		/// the text built so far.
		/// </summary>
		public void UpdateToolTip()
		{
			StringBuilder text = new StringBuilder(200);
			text.Append(DisplayName);

			if(m_dcNode.ImageDescription != null) 
			{
				text.Append("   ");
				try 
				{
					int dimCount = m_dcNode.ImageDescription.NumberOfDimensions;
					for(int i = 0; i < dimCount; ++i)
					{
						DMDimensionDescription desc = m_dcNode.ImageDescription.GetDimDescription(i);
						text.AppendFormat("{0}={1} ", desc.DimensionTag, desc.NumberOfElements);
					}
				}
				catch(Exception e)
				{
					string s = e.Message;
					text.Append("");
				}
			}

			else if (m_dcNode.GISTEventListDescription != null)
			{
				text.Append("   ");
				try 
				{
					text.AppendFormat("{0}={1} ", "events", m_dcNode.GISTEventListDescription.NumberOfEvents); 
					text.AppendFormat("{0}={1} ", "channels", m_dcNode.GISTEventListDescription.NumberOfChannels); 
				}
				catch(Exception e)
				{
					string s = e.Message;
					text.Append("");
				}
			}

			else // no image
			{
				text.Append("   ");
				int count= m_dcNode.Children.Count;
				// e.g. 0 children give "no entries", 1 gives "1 entry", 7 give "7 entries".
				switch(count)
				{
					case 0:
						text.Append("no entries");
						break;
					case 1:
						text.Append("1 entry");
						break;
					default:
						text.AppendFormat("{0} entries",count.ToString());
						break;
				}
			}
			ToolTipText = text.ToString();
		}


		/// <summary>
		/// Scales by powers of 1000, not 1024: below 1000 the plain byte count, below 1E6 whole KB,
		/// below 1E9 MB with one decimal, otherwise GB; e.g. 2,500,000 becomes 2.5 and is shown as
		/// "2.5 MB".
		/// </summary>
		private string SizeString()
		{
			string sizeString="";
			double dataSize = m_dataSize;
			if (dataSize<1000)              sizeString = dataSize.ToString("0.");
			else if(dataSize<1.0E6)         {dataSize/=1000; sizeString = dataSize.ToString("0. KB");}
			else if(dataSize<1.0E9)         {dataSize/=1.0E6; sizeString = dataSize.ToString("0.0 MB");}
			else                            {dataSize/=1.0E9; sizeString = dataSize.ToString("0.0 GB");}
			return sizeString;
		}

		/// <summary>
		/// Picks the icon from the image shape first. One dimension is a graph, and two are a
		/// colour or mono image. For three or more, the tags from index 2 on are joined, so tags
		/// x,y,z,t give "zt" and a volume series icon. Combinations not listed fall back to the
		/// time series icons.
		/// </summary>
		private int GetIcon()
		{
			//Evaluate main icon according to the content type
			ModuleExperimentTree.TreeIcons iconNo = ModuleExperimentTree.TreeIcons.None;
			// if it's an image, we can determine its icon
			if(m_dcNode.ImageDescription != null)
			{
				DMImageDescription description = m_dcNode.ImageDescription;
				int numberOfDimensions = description.NumberOfDimensions;
				if(numberOfDimensions == 1) 
				{
					iconNo = ModuleExperimentTree.TreeIcons.Graph;
				}
				// Is there "dim" other than x and y besides? Find them and form a string with their tags
				else if(numberOfDimensions == 2) 
				{
					if(description.IsRGBImage()) 
					{
						iconNo = ModuleExperimentTree.TreeIcons.ImageColour;
					}
					else 
					{
						iconNo = ModuleExperimentTree.TreeIcons.ImageMono;
					}
				}
				else 
				{
					string dimsOtherThanXY = "";
					for(int i = 2; i < numberOfDimensions; ++i) 
					{
						DMDimensionDescription dimDescription = description.GetDimDescription(i)	;
						dimsOtherThanXY += dimDescription.DimensionTag;
					}
					switch(dimsOtherThanXY) 
					{
						case "t" :
							if(description.IsRGBImage()) 
							{
								iconNo = ModuleExperimentTree.TreeIcons.TimeSeriesColour;
							}
							else 
							{
								iconNo = ModuleExperimentTree.TreeIcons.TimeSeriesMono;
							}
							break;
						case "z" :
							if(description.IsRGBImage()) 
							{
								iconNo = ModuleExperimentTree.TreeIcons.VolumeColour;
							}
							else 
							{
								iconNo = ModuleExperimentTree.TreeIcons.VolumeMono;
							}
							break;
						case "tz":
						case "zt" :
							if(description.IsRGBImage()) 
							{
								iconNo = ModuleExperimentTree.TreeIcons.VolumeSeriesColour;
							}
							else 
							{
								iconNo = ModuleExperimentTree.TreeIcons.VolumeSeriesMono;
							}
							break;
						case "λ" :
							iconNo = ModuleExperimentTree.TreeIcons.LambdaSeries ;
						
							break;
						case "Λ"  :
							iconNo = ModuleExperimentTree.TreeIcons.LambdaSeries ;
						
							break;
						case "°" :
							if(description.IsRGBImage()) 
							{
								iconNo = ModuleExperimentTree.TreeIcons.TimeSeriesColour;
							}
							else 
							{
								iconNo = ModuleExperimentTree.TreeIcons.TimeSeriesMono;
							}
							break;
						default:
							if(description.IsRGBImage()) 
							{
								iconNo = ModuleExperimentTree.TreeIcons.TimeSeriesColour;
							}
							else 
							{
								iconNo = ModuleExperimentTree.TreeIcons.TimeSeriesMono;
							}
							break;
					}
				}
			}

			//Evaluate icon decorations
			if(m_dcNode.Type == typeof(DMExperiment)) 
			{
				//modify icon when experiment is saved
				DMExperiment expObj =null;
				// The element is fetched only to read its change flag and is disposed right after;
				// if fetching fails or does not yield a DMExperiment, the icon chosen above is
				// kept.
				try
				{
					expObj = DataManager.GetElement(m_dcNode.ElementID) as DMExperiment;
				}
				catch(Exception e)
				{
					DebugTracer trace = new DebugTracer();
					trace.Write(e);
					trace.Trace();
				}
				if(expObj != null)
				{
					iconNo = ModuleExperimentTree.TreeIcons.SavedExperiment;

					// A change anywhere below the experiment switches to the unsaved experiment
					// icon.
					if(expObj.GetChangeFlagRecursive())
					{
						iconNo = ModuleExperimentTree.TreeIcons.Experiment;
					}
					expObj.Dispose();
				}
			}

			if(m_dcNode.Type == typeof(DMCollection))
			{
				iconNo = ModuleExperimentTree.TreeIcons.Collection;
			}

			return (int)iconNo;
		}


		/// <summary>
		/// Joins all dimension tags without separators, e.g. "xyz". Returns an empty string for
		/// null, and on an exception it returns the tags collected so far.
		/// </summary>
		private string GetDimensionName(DMImageDescription description)
		{
			StringBuilder text = new StringBuilder(10);

			if(description != null)
			{
				try
				{
					int dimCount = description.NumberOfDimensions;
					for(int i = 0; i < dimCount; ++i)
					{
						DMDimensionDescription desc = description.GetDimDescription(i);
						text.Append(desc.DimensionTag);
					}
				}
				catch(Exception e)
				{
					string s = e.Message;
					text.Append("");
				}
			}
			return text.ToString();
		}

	}
}
