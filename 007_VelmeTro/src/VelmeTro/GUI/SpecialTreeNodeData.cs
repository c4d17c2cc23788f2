/*
 * Holds a tree node's display name, full path and source Shell32 FolderItem. The name and path are
 * copied from the item when the node is built.
 */
using Shell32;

namespace VelmeTro.GUI
{
	public class SpecialTreeNodeData
	{
		private string _path;
		private string _name;
		private FolderItem      _folderItem;

		/// <summary>
		/// fi must not be null, because its Name and Path are read immediately.
		/// </summary>
		public SpecialTreeNodeData(FolderItem fi)
		{
			this.Name = fi.Name;
			this.FullPath = fi.Path;
			this._folderItem = fi;
		}

		public SpecialTreeNodeData(FolderItem fi, bool IsSpecialFolder)
		{
			this.Name = fi.Name;
			this.FullPath = fi.Path;
			this._folderItem = fi;
		}

		/// <summary>
		/// Leaves every field null; Item stays null because it has no setter.
		/// </summary>
		public SpecialTreeNodeData()
		{}

		/// <summary>
		/// Gets or sets the FullPath for the associated tree node.
		/// </summary>
		/// <value>The FullPath name.</value>
		public string FullPath
		{
			get 
			{ 
				return _path; 
			}
			set 
			{ 
				_path = value; 
			}
		}

		public string Name
		{
			get 
			{ 
				return _name; 
			}
			set 
			{ 
				_name = value; 
			}
		}

		public FolderItem Item
		{
			get 
			{ 
				return _folderItem; 
			}
		}
	}
}
