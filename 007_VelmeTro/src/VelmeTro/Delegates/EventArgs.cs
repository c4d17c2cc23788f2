using System;
using VelmeTro.SubControls;

namespace VelmeTro.Delegates
{
	/// <summary>
	/// Sent when the selection of a combo box's drop-down list changes: the text and index of
	/// the chosen entry.
	/// </summary>
	public class ComboSelChangedEventArgs : EventArgs
	{
		private string	m_Text;
		private int		m_nIndex;

		public ComboSelChangedEventArgs(string strText, int nIndex)
		{
			m_Text = strText;
			m_nIndex = nIndex;
		}

		public string Text	{ get { return m_Text; } }
		public int Index	{ get { return m_nIndex; } }
	}

	/// <summary>
	/// Sent when the selection of a tree combo box's drop-down tree changes: the text and index
	/// of the chosen node.
	/// </summary>
	public class TreeComboSelChangedEventArgs : ComboSelChangedEventArgs
	{
		public TreeComboSelChangedEventArgs(string strText, int nIndex) : base(strText, nIndex)
		{
		}
	}

	/// <summary>
	/// Sent when a config item or the collection holding it changes.
	/// </summary>
	public class ConfigItemEventArgs : EventArgs
	{
		private HardwareConfigChangedTypes	m_ChangedType;
		private ConfigItem					m_ConfigItem;

		public ConfigItemEventArgs(HardwareConfigChangedTypes changedType, ConfigItem configItem)
		{
			m_ChangedType = changedType;
			m_ConfigItem = configItem;
		}

		/// <summary>What changed.</summary>
		public HardwareConfigChangedTypes ChangedType	{ get { return m_ChangedType; } }
		/// <summary>The item that changed; null for a change of the whole collection.</summary>
		public ConfigItem ConfigItem					{ get { return m_ConfigItem; } }
	}

	/// <summary>
	/// Sent when a config item is activated: its ID and the item.
	/// </summary>
	public class ConfigItemActivatedArgs : EventArgs
	{
		private string		m_ConfigID;
		private ConfigItem	m_ConfigItem;

		public ConfigItemActivatedArgs(string strConfigID, ConfigItem configItem)
		{
			m_ConfigID = strConfigID;
			m_ConfigItem = configItem;
		}

		public string ConfigID			{ get { return m_ConfigID; } }
		public ConfigItem ConfigItem	{ get { return m_ConfigItem; } }
	}
}
