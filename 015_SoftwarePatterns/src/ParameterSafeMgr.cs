/*
 * Stores and restores groups of parameters as attributes of an XmlElement, using one method per
 * group for both directions. ParameterSafeArchive carries the direction and the element. A
 * ParameterSafe subclass overrides OnSerialize to pass each field by ref to SerializeParam, which
 * writes the field when storing and overwrites it from the attribute when loading. Reset supplies
 * defaults, and SystemName picks one of two globally set names from the group's ESystem value.
 */
using System;
using System.Xml;
using System.Globalization;

namespace SoftwarePatterns
{
	#region ParameterSafeMgr

	public struct ParameterSafeArchive
	{
		private bool m_IsStoring;
		private XmlElement m_Node;

		/// <summary>
		/// en-US with user overrides turned off gives a fixed number format; for example, 20002.3
		/// is written and parsed with a period whatever the machine settings are.
		/// </summary>
		public static CultureInfo Culture = new CultureInfo("en-US", false);

		public bool IsStoring
		{
			get { return m_IsStoring; }
		}

		public XmlElement Node
		{
			get { return m_Node; }
		}

		/// <summary>
		/// The struct is copied when passed, but every copy points to the same XmlElement, so
		/// writes still land in one place.
		/// </summary>
		public ParameterSafeArchive(bool bIsStoring, XmlElement XMLNode)
		{
			this.m_IsStoring = bIsStoring;
			this.m_Node = XMLNode;
		}

		/// <summary>
		/// When loading, a missing attribute leaves version at 0. A group saved without a version
		/// therefore reads as version 0.
		/// </summary>
		public int SerializeAndCheckVersion(int WantedVersion)
		{
			int version = 0;
			if (IsStoring)
				version = WantedVersion;
			SerializeParam("ParameterGroupVersion", ref version);
			return version;
		}

		public void SerializeParam(string Name, ref int Value)
		{
			if (IsStoring)
				Node.SetAttribute(Name, Value.ToString(Culture));
			else
			{
				// GetAttribute returns an empty string for a missing attribute, so the field keeps
				// its earlier value, for example the default set by Reset.
				string strVal = Node.GetAttribute(Name);
				if (strVal.Length != 0)
					Value = Convert.ToInt32(strVal, Culture);
			}
		}

		public void SerializeParam(string Name, ref uint Value)
		{
			if (IsStoring)
				Node.SetAttribute(Name, Value.ToString(Culture));
			else
			{
				string strVal = Node.GetAttribute(Name);
				if (strVal.Length != 0)
					Value = Convert.ToUInt32(strVal, Culture);
			}
		}

		/// <summary>
		/// Returns false only when loading and the attribute is missing or empty; storing always
		/// returns true.
		/// </summary>
		public bool SerializeParam(string Name, ref bool Value)
		{
			bool bVal = true;
			if (IsStoring)
				Node.SetAttribute(Name, Value.ToString(Culture));
			else
			{
				string strVal = Node.GetAttribute(Name);
				if (strVal.Length != 0)
					Value = Convert.ToBoolean(strVal, Culture);
				else
					bVal = false;
			}
			return bVal;
		}

		public void SerializeParam(string Name, ref double Value)
		{
			if (IsStoring)
				Node.SetAttribute(Name, Value.ToString(Culture));
			else
			{
				string strVal = Node.GetAttribute(Name);
				if (strVal.Length != 0)
					Value = Convert.ToDouble(strVal, Culture);
			}
		}

		/// <summary>
		/// Unlike the numeric overloads, loading always overwrites Value, even when the attribute
		/// is missing.
		/// </summary>
		public void SerializeParam(string Name, ref string Value)
		{
			if (IsStoring)
				Node.SetAttribute(Name, Value);
			else
				Value = Node.GetAttribute(Name);
		}
	}

	public abstract class ParameterSafe
	{
		public enum ESystem
		{
			eAllSystems,
			eThisSystem,
		}

		private static string s_GlobalAllSystemsName = "AllSystems";
		private static string s_GlobalThisSystemName = ""; // You have to change this name

		public static string GlobalAllSystemsName
		{
			get { return s_GlobalAllSystemsName; }
			set { s_GlobalAllSystemsName = value; }
		}

		public static string GlobalThisSystemName
		{
			get { return s_GlobalThisSystemName; }
			set { s_GlobalThisSystemName = value; }
		}

		private string m_Namespace;
		private string m_ParameterGroupName;
		private ESystem m_System;

		public string SystemName
		{
			get
			{
				// Any ESystem value other than eThisSystem selects the all-systems name.
				if (this.m_System != ESystem.eThisSystem)
					return s_GlobalAllSystemsName;
				else
					return s_GlobalThisSystemName;
			}
		}

		public string Namespace
		{
			get { return m_Namespace; }
		}

		public string ParameterGroupName
		{
			get { return m_ParameterGroupName; }
		}

		protected ParameterSafe(ESystem System,
		                        string Namespace,
		                        string ParameterGroupName)
		{
			this.m_System = System;
			this.m_Namespace = Namespace;
			this.m_ParameterGroupName = ParameterGroupName;
		}

		public virtual void OnSerialize(ParameterSafeArchive ar)
		{
		}

		public virtual void Reset()
		{
		}
	}

	#endregion

	public class ParameterSafe_Test : ParameterSafe
	{
		#region member variables

		public int A;
		public double B;
		public bool C;
		#endregion

		#region ctor

		public ParameterSafe_Test(ESystem System,
		                          string Namespace,
		                          string ParameterGroupName)
			: base(System, Namespace, ParameterGroupName)
		{
		}
		#endregion

		#region ParameterSafe

		public override void OnSerialize(ParameterSafeArchive ar)
		{
			// Storing writes 1 and passes the check. Loading a group saved without a version reads
			// 0 and throws before any field is touched.
			if (ar.SerializeAndCheckVersion(1) != 1)
				throw new Exception("Wrong Version");

			// Storing and loading both run through this one sequence, so attribute names must stay
			// fixed across versions.
			ar.SerializeParam("Param_A", ref this.A);
			ar.SerializeParam("Param_B", ref this.B);
			ar.SerializeParam("Param_C", ref this.C);
		}

		public override void Reset()
		{
			// Defaults for a group that is new or missing attributes.
			this.A = 4;
			this.B = 20002.3;
			this.C = true;
		}
		#endregion
	}
}
