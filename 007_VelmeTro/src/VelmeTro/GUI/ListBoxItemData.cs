namespace VelmeTro.GUI
{
	/// <summary>
	///  Stores data for item of LMSMultipleColumnListBox.
	/// </summary>
	public class ListBoxItemData : VelmeTro.BaseControls.ListBoxItem
	{
		private string m_Name;
		private string m_FullName;
		private string m_ItemDescription;
		/// <summary>
		/// COM object from Shell32; it is only held here, never released.
		/// </summary>
		private Shell32.FolderItem fi;

		/// <summary>
		/// Gets or sets reference to corresponding Shell32.FolderItem.
		/// </summary>
		public Shell32.FolderItem Shell32FolderItem
		{
			get
			{
				return fi;
			}
			set
			{
				fi = value;
			}
		}

		/// <summary>
		/// Gets or sets name of an item.
		/// </summary>
		public string Name
		{
			get
			{
				return m_Name;
			}
			set
			{
				m_Name = value;
			}
		}

		/// <summary>
		/// Gets or sets item's path.
		/// </summary>
		public string FullName
		{
			get
			{
				return m_FullName;
			}
			set
			{
				m_FullName = value;
			}
		}

		/// <summary>
		/// Gets or sets item's description. It's used as a tooltip.
		/// </summary>
		public string ItemDescription
		{
			get
			{
				return this.m_ItemDescription;
			}
			set
			{
				this.m_ItemDescription = value;
			}
		}

		public ListBoxItemData()
		{
		}	
	}
}
