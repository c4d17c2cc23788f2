namespace VelmeTro.BaseControls
{
	/// <summary>
	/// Base list item; an index of -1 means no icon.
	/// </summary>
	public class ListBoxItem
	{
		private int m_ImageIndex;
		private int m_SelectedImageIndex;
		private string m_Text;

		/// <summary>
		/// Initializes a new instance of the ListBoxItem class.
		/// </summary>
		public ListBoxItem()
		{
			this.m_ImageIndex = -1;
			this.m_SelectedImageIndex = -1;
		}

		public override string ToString()
		{
			// Returns null while Text is unset.
			return this.m_Text;
		}

		/// <summary>
		/// Gets or sets item icon index.
		/// </summary>
		public int ImageIndex
		{
			get
			{
				return this.m_ImageIndex;
			}
			set
			{
				this.m_ImageIndex = value;
			}
		}
		/// <summary>
		/// Gets or sets item icon index to show when item is selected and focused.
		/// </summary>
		public int SelectedImageIndex
		{
			get
			{
				return this.m_SelectedImageIndex;
			}
			set
			{
				this.m_SelectedImageIndex = value;
			}
		}
		/// <summary>
		/// Gets or sets item text.
		/// </summary>
		public string Text
		{
			get
			{
				return this.m_Text;
			}
			set
			{
				this.m_Text = value;
			}
		}
	}
}
