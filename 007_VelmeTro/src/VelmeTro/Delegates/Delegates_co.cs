namespace VelmeTro.Delegates
{
	/// <summary>
	/// Summary description for ComboSelChangedEventArgs.
	/// </summary>
	public delegate void ComboSelectionChangedEventHandler (object sender, ComboSelChangedEventArgs e);

	/// <summary>
	/// Summary description for ConfigItemActivatedArgs.
	/// </summary>
	public delegate void ConfigItemActivatedEventHandler (object source, ConfigItemActivatedArgs e);

	/// <summary>
	/// Summary description for ConfigItemEvetArgs.
	/// </summary>
	public delegate void ConfigItemChangedEventHandler (object source, ConfigItemEventArgs e);

	/// <summary>
	/// Summary description for IHardwareConfigurations.
	/// </summary>
	public enum HardwareConfigChangedTypes
	{
		/// <summary>
		/// Values are fixed explicitly so that stored or compared numbers stay stable.
		/// </summary>
		GeneralInvalidate		= (int)0,
		ConfigItemChanged		= (int)1,
		ConfigItemCollectionChanged	= (int)2,
		FocusedChanged			= (int)3,
		SelectionChanged		= (int)4,
		ActivStateChanged		= (int)5
	}

	/// <summary>
	/// Summary description for TreeComboSelChangedEventArgs.
	/// </summary>
	public delegate void TreeComboSelectionChangedEventHandler (object sender, TreeComboSelChangedEventArgs e);

}
