using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using VelmeTro.GUI;

using CommonDataStructures;

using SoftwarePatterns;

using GUISubject;
using GUISubject.Commands;
using TaldeVel;
using VelmeTro.SubControls;

namespace LASLife.Modules
{
	/// <summary>
	/// The experiment tree: shows the experiments of the data container with their collections,
	/// images and event lists as a tree of ExpTreeNodes, which follow the data container by
	/// themselves. The selected tree node is the selected element of the application
	/// (ExpTreeSubjectNode), in both directions.
	/// </summary>
	public class ModuleExperimentTree : LMSControlPanel
	{
		#region constants

		/// <summary>
		/// Element ID of the data container root; its children, the experiments, are the top
		/// level of the tree.
		/// </summary>
		private const int ROOT_ELEMENT_ID = 1;

		#endregion

		#region TreeIcons

		/// <summary>
		/// Image indices of the tree's image list; each node shows the icon of its element type.
		/// </summary>
		public enum TreeIcons
		{
			None = -1,
			Experiment = 0,
			SavedExperiment = 1,
			Collection = 2,
			ImageMono = 3,
			ImageColour = 4,
			TimeSeriesMono = 5,
			TimeSeriesColour = 6,
			VolumeMono = 7,
			VolumeColour = 8,
			VolumeSeriesMono = 9,
			VolumeSeriesColour = 10,
			LambdaSeries = 11,
			Graph = 12,
			Loaded = 13
		}

		#endregion

		#region local members

		private LMSMultipleSelectTreeView m_TreeView;
		private ImageList m_ImageList;
		/// <summary>
		/// Every ExpTreeNode of the tree, keyed by its element ID; the nodes keep it up to date.
		/// </summary>
		private Hashtable m_NodeTable = new Hashtable();
		/// <summary>
		/// Node of the data container root. It is not shown itself: its children are the tree
		/// view's top level nodes. Null until the data container is reachable.
		/// </summary>
		private ExpTreeNode m_RootNode = null;
		private IObserver m_Observer;
		private RALVONOContextMenu m_ContextMenu;
		/// <summary>
		/// Element copied or cut for Paste (0: none); m_bClipboardCut moves it instead of copying.
		/// </summary>
		private int m_ClipboardID = 0;
		private bool m_bClipboardCut = false;

		#endregion

		#region Construction

		public ModuleExperimentTree()
		{
			this.Name = "ModuleExperimentTree";

			InitControl();

			m_Observer = SubjectManager.CreateObserver("ModuleExperimentTree");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
			m_Observer.Register(ExpTreeSubjectNode.Instance.SelectedElementID);

			CreateTree();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (m_Observer != null)
				{
					m_Observer.Dispose();
					m_Observer = null;
				}
				if (m_RootNode != null)
				{
					m_RootNode.Delete();
					m_RootNode = null;
				}
			}
			base.Dispose(disposing);
		}

		private void InitControl()
		{
			m_ImageList = new ImageList();
			m_ImageList.ColorDepth = ColorDepth.Depth32Bit;
			m_ImageList.ImageSize = new Size(16, 16);
			// The order follows TreeIcons.
			m_ImageList.Images.Add(ResLibrary.ResObj.Instance.GetBitmap("ID_IconExperiment"));
			m_ImageList.Images.Add(ResLibrary.ResObj.Instance.GetBitmap("ID_IconExperiment"));
			m_ImageList.Images.Add(ResLibrary.ResObj.Instance.GetBitmap("ID_IconExperiment"));
			m_ImageList.Images.Add(ResLibrary.ResObj.Instance.GetBitmap("ID_IconImageMono"));
			m_ImageList.Images.Add(ResLibrary.ResObj.Instance.GetBitmap("ID_IconImageColour"));
			m_ImageList.Images.Add(ResLibrary.ResObj.Instance.GetBitmap("ID_IconTimeSeriesMono"));
			m_ImageList.Images.Add(ResLibrary.ResObj.Instance.GetBitmap("ID_IconTimeSeriesColour"));
			m_ImageList.Images.Add(ResLibrary.ResObj.Instance.GetBitmap("ID_IconVolumeMono"));
			m_ImageList.Images.Add(ResLibrary.ResObj.Instance.GetBitmap("ID_IconVolumeColour"));
			m_ImageList.Images.Add(ResLibrary.ResObj.Instance.GetBitmap("ID_IconVolumeSeriesMono"));
			m_ImageList.Images.Add(ResLibrary.ResObj.Instance.GetBitmap("ID_IconVolumeSeriesColour"));
			m_ImageList.Images.Add(ResLibrary.ResObj.Instance.GetBitmap("ID_IconLambdaSeries"));
			m_ImageList.Images.Add(ResLibrary.ResObj.Instance.GetBitmap("ID_IconGraph"));
			// The loaded state has no picture of its own: a blank icon.
			m_ImageList.Images.Add(new Bitmap(16, 16));

			m_TreeView = new LMSMultipleSelectTreeView();
			m_TreeView.Name = "m_TreeView";
			m_TreeView.ImageList = m_ImageList;
			m_TreeView.ImageIndex = (int)TreeIcons.Experiment;
			m_TreeView.SelectedImageIndex = (int)TreeIcons.Experiment;
			m_TreeView.HideSelection = false;
			m_TreeView.ShowNodeToolTips = true;
			m_TreeView.Dock = DockStyle.Fill;
			m_TreeView.AfterSelect += new TreeViewEventHandler(OnTreeViewAfterSelect);
			m_TreeView.AfterLabelEdit += new NodeLabelEditEventHandler(OnTreeViewAfterLabelEdit);
			m_TreeView.InternalMouseDown += new MouseEventHandler(OnTreeViewMouseDown);

			// The tree commands, on the element under the right mouse button.
			m_ContextMenu = new RALVONOContextMenu();
			AddMenuCommand("New Collection", new EventHandler(OnMenuNewCollection));
			AddMenuCommand("Rename", new EventHandler(OnMenuRename));
			AddMenuCommand("Delete", new EventHandler(OnMenuDelete));
			AddMenuCommand("Copy", new EventHandler(OnMenuCopy));
			AddMenuCommand("Cut", new EventHandler(OnMenuCut));
			AddMenuCommand("Paste", new EventHandler(OnMenuPaste));
			AddMenuCommand("Save", new EventHandler(OnMenuSave));
			AddMenuCommand("Save As...", new EventHandler(OnMenuSaveAs));
			AddMenuCommand("Save All", new EventHandler(OnMenuSaveAll));
			AddMenuCommand("Close", new EventHandler(OnMenuClose));
			AddMenuCommand("Properties", new EventHandler(OnMenuProperties));
			m_TreeView.LMSContextMenu = m_ContextMenu;

			this.Controls.Add(m_TreeView);
		}

		private void AddMenuCommand(string Text, EventHandler Handler)
		{
			MenuCommand command = new MenuCommand();
			command.Text = Text;
			command.Click += Handler;
			m_ContextMenu.MenuCommands.Add(command);
		}

		/// <summary>
		/// Builds the tree from the data container root; the ExpTreeNodes create their children
		/// themselves. Nothing happens before the data container is logged on.
		/// </summary>
		private void CreateTree()
		{
			if (m_RootNode != null || ExperimentManager.Instance == null)
				return;

			DCNode rootNode = ExperimentManager.Instance.GetNode(ROOT_ELEMENT_ID);
			if (rootNode != null)
			{
				m_RootNode = new ExpTreeNode(rootNode, m_NodeTable, m_TreeView);
				SelectNode(ExpTreeSubjectNode.Instance.SelectedElementID.Value);
			}
		}

		#endregion

		#region Event handlers

		/// <summary>
		/// A tree built before the data container was available is built when the tree is shown.
		/// </summary>
		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			if (Visible)
			{
				CreateTree();
			}
		}

		/// <summary>
		/// The element selected elsewhere (for example a new experiment) is selected in the tree.
		/// </summary>
		private void OnUpdateObserver(object sender, EventArgs e)
		{
			if (m_Observer.HasEntryChanged(ExpTreeSubjectNode.Instance.SelectedElementID))
			{
				CreateTree();
				SelectNode(ExpTreeSubjectNode.Instance.SelectedElementID.Value);
			}
		}

		/// <summary>
		/// The node clicked becomes the selected element, and all nodes of the multiple
		/// selection the selected elements.
		/// </summary>
		private void OnTreeViewAfterSelect(object sender, TreeViewEventArgs e)
		{
			if (e.Node == null || !(e.Node.Tag is int))
				return;

			ArrayList selectedIDs = new ArrayList();
			foreach (TreeNode node in m_TreeView.Selections)
			{
				if (node.Tag is int)
				{
					selectedIDs.Add((int)node.Tag);
				}
			}

			ExpTreeSubjectNode.Instance.SelectedElementIDs.Set((int[])selectedIDs.ToArray(typeof(int)));
			ExpTreeSubjectNode.Instance.SelectedElementID.Set((int)e.Node.Tag);
			ExpTreeSubjectNode.Instance.HighlightedElementID.Set((int)e.Node.Tag);
			m_Observer.Update();
		}

		/// <summary>
		/// Selects the node of an element; an element without node leaves the selection as it is.
		/// </summary>
		private void SelectNode(int nElementID)
		{
			ExpTreeNode node = m_NodeTable[nElementID] as ExpTreeNode;
			if (node != null && m_TreeView.SelectedNode != node)
			{
				m_TreeView.SelectedNode = node;
				node.EnsureVisible();
			}
		}

		/// <summary>
		/// The right mouse button selects the node under it, which the context menu acts on.
		/// </summary>
		private void OnTreeViewMouseDown(object sender, MouseEventArgs e)
		{
			TreeNode node = m_TreeView.GetNodeAt(e.X, e.Y);
			if (e.Button == MouseButtons.Right && node != null)
			{
				m_TreeView.SelectedNode = node;
			}
		}

		/// <summary>
		/// The edited name goes to the element through the rename command; the node then shows
		/// the element's name again.
		/// </summary>
		private void OnTreeViewAfterLabelEdit(object sender, NodeLabelEditEventArgs e)
		{
			m_TreeView.LabelEdit = false;
			ExpTreeNode node = e.Node as ExpTreeNode;
			if (node == null)
				return;
			e.CancelEdit = true;
			if (e.Label != null)
			{
				Command_RenameDMObject command = new Command_RenameDMObject();
				command.ID = (int)node.Tag;
				command.Name = e.Label;
				command.Do();
			}
			node.Text = node.DisplayName;
		}

		#endregion

		#region Tree commands

		/// <summary>
		/// Element ID of the selected node; 0 when none is selected.
		/// </summary>
		private int SelectedID
		{
			get { return (m_TreeView.SelectedNode != null && m_TreeView.SelectedNode.Tag is int) ? (int)m_TreeView.SelectedNode.Tag : 0; }
		}

		/// <summary>
		/// Element ID of the experiment that holds the selected node; 0 when none.
		/// </summary>
		private int SelectedExperimentID
		{
			get
			{
				DMExperiment experiment = SelectedID == 0 ? null : DMExperiment.GetParentExperiment(DataManager.Instance.Factory.GetElement(SelectedID));
				return experiment == null ? 0 : experiment.ElementID;
			}
		}

		private void OnMenuNewCollection(object sender, EventArgs e)
		{
			if (SelectedID == 0)
				return;
			Command_NewDMcollection command = new Command_NewDMcollection();
			command.ID = SelectedID;
			command.PostDo();
		}

		/// <summary>
		/// The node's name is edited in place; OnTreeViewAfterLabelEdit renames the element.
		/// </summary>
		private void OnMenuRename(object sender, EventArgs e)
		{
			ExpTreeNode node = m_TreeView.SelectedNode as ExpTreeNode;
			if (node == null)
				return;
			m_TreeView.LabelEdit = true;
			node.Text = node.Name;
			node.BeginEdit();
		}

		private void OnMenuDelete(object sender, EventArgs e)
		{
			ArrayList selectedIDs = new ArrayList();
			foreach (TreeNode node in m_TreeView.Selections)
			{
				if (node.Tag is int)
				{
					selectedIDs.Add((int)node.Tag);
				}
			}
			if (selectedIDs.Count == 0)
				return;
			Command_DeleteDMObject command = new Command_DeleteDMObject();
			command.IDs = (int[])selectedIDs.ToArray(typeof(int));
			command.PostDo();
		}

		private void OnMenuCopy(object sender, EventArgs e)
		{
			m_ClipboardID = SelectedID;
			m_bClipboardCut = false;
		}

		private void OnMenuCut(object sender, EventArgs e)
		{
			m_ClipboardID = SelectedID;
			m_bClipboardCut = true;
		}

		/// <summary>
		/// A copied element is copied under the selected one, a cut one moved there, where the
		/// paste command allows it.
		/// </summary>
		private void OnMenuPaste(object sender, EventArgs e)
		{
			if (m_ClipboardID == 0 || SelectedID == 0)
				return;
			Command_PasteDMobject command = m_bClipboardCut ? (Command_PasteDMobject)new Command_MoveDMobject() : new Command_CopyDMobject();
			command.SourceID = m_ClipboardID;
			command.DestinationID = SelectedID;
			if (!command.MoveIsOK())
				return;
			if (m_bClipboardCut)
			{
				m_ClipboardID = 0;
			}
			command.PostDo();
		}

		private void OnMenuSave(object sender, EventArgs e)
		{
			SaveExperiment(false);
		}

		private void OnMenuSaveAs(object sender, EventArgs e)
		{
			SaveExperiment(true);
		}

		private void SaveExperiment(bool bSaveAs)
		{
			if (SelectedExperimentID == 0)
				return;
			Command_SaveDMExperiment command = new Command_SaveDMExperiment();
			command.ID = SelectedExperimentID;
			command.bSaveAs = bSaveAs;
			command.PostDo();
		}

		private void OnMenuSaveAll(object sender, EventArgs e)
		{
			new Command_SaveAllDMExperiments().PostDo();
		}

		private void OnMenuClose(object sender, EventArgs e)
		{
			if (SelectedExperimentID == 0)
				return;
			Command_CloseDMExperiment command = new Command_CloseDMExperiment();
			command.ID = SelectedExperimentID;
			command.PostDo();
		}

		private void OnMenuProperties(object sender, EventArgs e)
		{
			if (SelectedID == 0)
				return;
			Command_ShowDMObjectProperties command = new Command_ShowDMObjectProperties();
			command.ID = SelectedID;
			command.PostDo();
		}

		#endregion

		#region Names

		/// <summary>
		/// A name for a new element that none of its siblings has: the base name itself, or the
		/// base name, the separator and the lowest number from 2 on that is free, e.g.
		/// "Experiment_2".
		/// </summary>
		public static string GenerateNewName(DMObject Element, string BaseName, string Separator)
		{
			ArrayList siblingNames = new ArrayList();
			DMObject parent = Element.GetParentElement();
			if (parent != null)
			{
				foreach (DMObjectChildInfo info in parent.GetChildrenInfo())
				{
					if (info.ElementID != Element.ElementID)
					{
						siblingNames.Add(info.Name);
					}
				}
				parent.Dispose();
			}

			string name = BaseName;
			for (int i = 2; siblingNames.Contains(name); i++)
			{
				name = BaseName + Separator + i.ToString();
			}
			return name;
		}

		/// <summary>
		/// The name for a copy added to the destination element: the original name when the
		/// destination has no child of that name, otherwise "name_Copy", "name_Copy_2", ... .
		/// </summary>
		public static string GenerateCopyName(int DestinationID, string Name)
		{
			ArrayList childNames = new ArrayList();
			DMObject destination = DataManager.Instance.Factory.GetElement(DestinationID);
			if (destination != null)
			{
				foreach (DMObjectChildInfo info in destination.GetChildrenInfo())
				{
					childNames.Add(info.Name);
				}
				destination.Dispose();
			}

			if (!childNames.Contains(Name))
				return Name;

			string copyName = Name + "_Copy";
			string name = copyName;
			for (int i = 2; childNames.Contains(name); i++)
			{
				name = copyName + "_" + i.ToString();
			}
			return name;
		}

		#endregion
	}
}
