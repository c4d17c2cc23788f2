using System;

namespace CommonDataStructures.ROIs
{
	/// <summary>
	/// Category under which a ROI property is listed.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public class LstCategoryAttribute : Attribute
	{
		private string m_Category;
		public LstCategoryAttribute(string Category)
		{
			m_Category = Category;
		}
		public string Category
		{
			get { return m_Category; }
		}
	}

	/// <summary>
	/// Name under which a ROI property is listed.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public class LstDisplayNameAttribute : Attribute
	{
		private string m_DisplayName;
		public LstDisplayNameAttribute(string DisplayName)
		{
			m_DisplayName = DisplayName;
		}
		public string DisplayName
		{
			get { return m_DisplayName; }
		}
	}

	/// <summary>
	/// Description shown with a listed ROI property.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public class LstDescriptionAttribute : Attribute
	{
		private string m_Description;
		public LstDescriptionAttribute(string Description)
		{
			m_Description = Description;
		}
		public string Description
		{
			get { return m_Description; }
		}
	}

	/// <summary>
	/// How an edited value of a listed ROI property is checked ("none", "integer", ...).
	/// </summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public class LstValidationTypeAttribute : Attribute
	{
		private string m_ValidationType;
		public LstValidationTypeAttribute(string ValidationType)
		{
			m_ValidationType = ValidationType;
		}
		public string ValidationType
		{
			get { return m_ValidationType; }
		}
	}

	/// <summary>
	/// Values or limits a listed ROI property may take, e.g. "min=0;max=".
	/// </summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public class LstPossibleParametersAttribute : Attribute
	{
		private string m_PossibleParameters;
		public LstPossibleParametersAttribute(string PossibleParameters)
		{
			m_PossibleParameters = PossibleParameters;
		}
		public string PossibleParameters
		{
			get { return m_PossibleParameters; }
		}
	}

	/// <summary>
	/// Marks a ROI field that the ROI's Clone copies.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public class ImplementsCopyAttribute : Attribute
	{
	}
}
