/*
 * Plain data types for quantification settings. They are a group of tables that can be flattened,
 * chart x-range settings with value equality and copying, and channel descriptors carrying a
 * selection counter and a calculator type.
 */
using System;
using System.Collections;
using CommonDataStructures;
using TaldeVel;
using SoftwarePatterns;

namespace Quantification
{
	/// <summary>
	/// Description of QuantifyROIChannelInfo.
	/// </summary>

	public class TableInfo
	{
		/// <summary>
		/// Concatenates the entries of each Table in SubTables, in list order, into one new list.
		/// Entries are added by reference, and an empty SubTables gives an empty list.
		/// </summary>
		public ArrayList MergeTables()
		{
			ArrayList MergedTableList = new ArrayList();

			foreach( CommonDataStructures.Table t in SubTables )
			{
				for( int i = 0; i < t.Count; i++ )
				{
					ITableEntry te = t[ i ];
					MergedTableList.Add( te );
				}
			}

			return MergedTableList;
		}
		

		/// <summary>
		/// Expected to hold CommonDataStructures.Table objects; MergeTables casts every element to
		/// that type.
		/// </summary>
		public ArrayList SubTables = new ArrayList();
		public string ID;
		public string Name;
		public int ColumnIndex;

	}


	#region global Chart dimensions
	/// <summary>
	/// Summary description for 
	/// </summary>
	public class GlobalChartDimensions : ICloneable
	{
		/// <summary>
		/// Equal only for the same runtime type with all five values matching. Doubles are compared
		/// with ==, so a NaN field never matches.
		/// </summary>
		public override bool Equals(object obj)
		{
			if( (obj == null) || (this.GetType() != obj.GetType()))
			{
				return false;
			}
			
			GlobalChartDimensions p = (GlobalChartDimensions) obj;
			bool equals = true;
			equals &= this.GlobalXMin == p.GlobalXMin;
			equals &= this.GlobalXMax == p.GlobalXMax;
			equals &= this.ViewXMin == p.ViewXMin;
			equals &= this.ViewXMax == p.ViewXMax;
			equals &= this.XUnit == p.XUnit;
			return equals;
		}

		/// <summary>
		/// Defaults are a global range of 0..100 and a view range of 0..10 with an empty unit.
		/// </summary>
		private double _GlobalXMax = 100; 

		
		public double GlobalXMin = 0; 
		public double GlobalXMax
		{
			get
			{
				return _GlobalXMax;
			}
			set
			{
				_GlobalXMax = value;
			}
		}


		public double ViewXMin = 0; 
		public double ViewXMax = 10;
		private string _XUnit = "";
		public string XUnit
		{
			get
			{
				return _XUnit;
			}
			set
			{
				_XUnit = value;
			}
		}
		
		public override int GetHashCode()
		{            
			return base.GetHashCode ();            
		}

		/// <summary>
		/// Copies all five values into a new instance, so the clone compares Equal to the source.
		/// </summary>
		public object Clone()
		{
			GlobalChartDimensions clone = new GlobalChartDimensions();
			clone.GlobalXMin = this.GlobalXMin;
			clone.GlobalXMax = this.GlobalXMax;
			clone.ViewXMin = this.ViewXMin;
			clone.ViewXMax = this.ViewXMax;
			clone.XUnit		= this.XUnit;
			return clone;
		}

		public override string ToString()
		{
			return string.Format("G:({0} - {1}) V:({2} - {3}) ", GlobalXMin, GlobalXMax, ViewXMin, ViewXMax);
		}
		
	}
	#endregion
	#region base class of channel quantification
	public class ROIChannelInfo
	{
		public string SelectorName;
		public string name;
		public string Text;
		private int m_iSelection = 0;

		/// <summary>
		/// Compares selector name, name and text only; Selection is not part of the comparison. A
		/// null argument throws on the first member access.
		/// </summary>
		public bool IsSame( ROIChannelInfo chanInfo )
		{
			bool same = true;

			same &= this.SelectorName == chanInfo.SelectorName;
			same &= this.name == chanInfo.name;
			same &= this.Text == chanInfo.Text;

			return same;
		}

		/// <summary>
		/// True for any positive Selection; zero or a negative value counts as not selected.
		/// </summary>
		public bool Selected
		{
			get
			{
				if( m_iSelection > 0 )
				{
					return true;
				}
				return false;
			}
		}
		public int Selection
		{
			get
			{
				return m_iSelection;
			}
			set
			{
				m_iSelection = value;
			}
		}

	}
	#endregion

	#region intensity calculator

	public class CalculatorInfo : ROIChannelInfo
	{
		// EROIChannelCalculatorType defines what kind of information a calculator should
		// return. This information is for example used for automatic creation of
		// AVI options panels. Each quantification type has its own panel setup...
		public EROIChannelCalculatorType CalculatorType;

	}
	#endregion
}
