using System;

namespace SoftwarePatterns.ObjectFactory
{
	/// <summary>
	/// Registers a class for a toolbox: the type to create, and the names of the resources that
	/// hold its toolbox category, its name and its tool tip (looked up in the resources of the
	/// class's assembly, so they show in the user's language).
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
	public class ToolboxRegNameAttribute : Attribute
	{
		#region members
		private Type m_RegType;
		private string m_sCategoryID;
		private string m_sNameID;
		private string m_sToolTipID;
		#endregion

		/// <summary>
		/// Registers RegType under the given resource names.
		/// </summary>
		public ToolboxRegNameAttribute(Type RegType, string sCategoryID, string sNameID, string sToolTipID)
		{
			m_RegType = RegType;
			m_sCategoryID = sCategoryID;
			m_sNameID = sNameID;
			m_sToolTipID = sToolTipID;
		}

		#region public properties
		/// <summary>The registered type</summary>
		public Type RegType { get { return m_RegType; } }
		/// <summary>Resource name of the toolbox category</summary>
		public string CategoryID { get { return m_sCategoryID; } }
		/// <summary>Resource name of the toolbox name</summary>
		public string NameID { get { return m_sNameID; } }
		/// <summary>Resource name of the tool tip</summary>
		public string ToolTipID { get { return m_sToolTipID; } }
		#endregion
	}
}
