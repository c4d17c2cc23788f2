using System;
using System.Collections;
using System.Collections.Generic;
using SoftwarePatterns;
using TaldeVel;

namespace CommonDataStructures
{
	/// <summary>
	/// Keeps one DCNode per data container element that was asked for, and refreshes the nodes of
	/// the elements each PostMessage_DataContainerChange names; nodes of elements that are gone are
	/// dropped, and the observers of the nodes are updated.
	/// </summary>
	public class ExperimentManager
	{
		#region Fields
		private static ExperimentManager s_Instance = null;
		/// <summary>
		/// Element ID (int) to its DCNode.
		/// </summary>
		private Hashtable m_Nodes = new Hashtable();
		#endregion

		#region Construction
		private ExperimentManager()
		{
		}

		/// <summary>
		/// Creates the manager and lets it follow the data container's changes; later calls keep
		/// the first manager. Called once the data container is logged on.
		/// </summary>
		public static void Init()
		{
			if (s_Instance == null)
			{
				s_Instance = new ExperimentManager();
				PostMessage_DataContainerChange.GetHandler().Event += new PostMessageChangeHandler(s_Instance.OnDataContainerChange);
			}
		}

		/// <summary>
		/// Null before Init.
		/// </summary>
		public static ExperimentManager Instance
		{
			get { return s_Instance; }
		}
		#endregion

		#region Public
		/// <summary>
		/// The node of an element, made on the first request; null when the data container has no
		/// element of that ID.
		/// </summary>
		public DCNode GetNode(int ElementID)
		{
			lock (m_Nodes)
			{
				DCNode node = m_Nodes[ElementID] as DCNode;
				if (node != null)
					return node;
				DMObject element = GetElement(ElementID);
				if (element == null)
					return null;
				node = new DCNode(this, ElementID);
				m_Nodes[ElementID] = node;
				node.Refresh(element);
				return node;
			}
		}

		/// <summary>
		/// The nodes of ElementType for an element: the element itself when it is of that type,
		/// else those among its children, and with bRecursive among all its descendants, in tree
		/// order. Empty for an unknown element.
		/// </summary>
		public static List<DCNode> CreateInputList(int ElementID, Type ElementType, bool bRecursive)
		{
			List<DCNode> list = new List<DCNode>();
			DCNode node = Instance.GetNode(ElementID);
			if (node == null)
				return list;
			if (ElementType.IsAssignableFrom(node.Type))
			{
				list.Add(node);
				return list;
			}
			AddChildrenOfType(node, ElementType, bRecursive, list);
			return list;
		}
		#endregion

		#region Internal
		/// <summary>
		/// The one lock of the manager and its nodes.
		/// </summary>
		internal object SyncRoot
		{
			get { return m_Nodes; }
		}

		/// <summary>
		/// The nodes of an element's children, in the data container's order.
		/// </summary>
		internal List<DCNode> GetChildNodes(int ElementID)
		{
			List<DCNode> children = new List<DCNode>();
			DMObject element = GetElement(ElementID);
			if (element == null)
				return children;
			foreach (DMObjectChildInfo info in element.GetChildrenInfo())
			{
				DCNode child = GetNode(info.ElementID);
				if (child != null)
					children.Add(child);
			}
			return children;
		}
		#endregion

		#region Private
		private static void AddChildrenOfType(DCNode Node, Type ElementType, bool bRecursive, List<DCNode> List)
		{
			foreach (DCNode child in Node.Children)
			{
				if (ElementType.IsAssignableFrom(child.Type))
				{
					List.Add(child);
				}
				else if (bRecursive)
				{
					AddChildrenOfType(child, ElementType, bRecursive, List);
				}
			}
		}

		private static DMObject GetElement(int ElementID)
		{
			try
			{
				return DataContainerClient.Instance().GetFactory().GetElement(ElementID);
			}
			catch (DMException)
			{
				return null;
			}
		}

		private void OnDataContainerChange(object Source, PostMessageArgs Args)
		{
			PostMessage_DataContainerChange change = Args.Information as PostMessage_DataContainerChange;
			if (change == null || change.IDTable == null)
				return;
			lock (m_Nodes)
			{
				foreach (object key in change.IDTable.Keys)
				{
					if (!(key is int))
						continue;
					DCNode node = m_Nodes[key] as DCNode;
					if (node == null)
						continue;
					DMObject element = GetElement((int)key);
					if (element == null)
					{
						m_Nodes.Remove(key);
						node.Dispose();
					}
					else
					{
						node.Refresh(element);
					}
				}
			}
			// The trees and lists observing the nodes follow at once, as the other receivers of
			// the change do.
			SubjectManager.Update();
		}
		#endregion
	}
}
