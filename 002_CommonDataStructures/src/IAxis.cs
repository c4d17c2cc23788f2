using System;

namespace CommonDataStructures
{
	/// <summary>
	/// Structure containing a value on an axis with a key for physical and another for array/index based access to its values.
	/// </summary>
	public struct PhysicalGraphValue
	{
		/// <summary>
		/// Value of the graph in physical units (i.e. wavelength or millisec).
		/// </summary>
		public double Value;
		/// <summary>
		/// Value of the axis in physical units (i.e. wavelength or millisec).
		/// </summary>
		public double AxisValue; // Axis value in physical units (i.e. wavelength or millisec)
		/// <summary>
		/// Indicator if there is bleach occuring between this GraphValue and the next Graph Value in
		/// the Graph.PhysGraph[] collection.
		/// </summary>
		public bool PauseAfter;
		/// <summary>
		///	Returns a PointF object based on the properties of this structure, using its AxisValue as
		///	the X value and Value as the Y .
		/// </summary>
		/// <returns>New PointF object for this Structure's point. </returns>
		public System.Drawing.PointF ToPointF()
		{
			// Doubles are narrowed to float, so precision beyond about 7 significant digits is
			// lost.
			return new System.Drawing.PointF((float)this.AxisValue, (float)this.Value);
		}
	}

	/// <summary>
	/// Implementation of the interface IAxis ... without a Parent property.
	/// </summary>
	public class Axis : IAxis
	{
		/// <summary>
		/// Miminum value of axis.
		/// </summary>
		private double m_Min;
		/// <summary>
		/// Miminum value of axis.
		/// </summary>
		public double Min { get { return this.m_Min; } }
		/// <summary>
		/// Maximum value of axis.
		/// </summary>
		private double m_Max;
		/// <summary>
		/// Maximum value of axis.
		/// </summary>
		public double Max { get { return this.m_Max; } }

		/// <summary>
		/// Property to access the index in the axis where the ExtraPause should be inserted
		/// </summary>
		public int ExtraPauseIndex
		{
			get
			{
				return m_ExtraPauseIndex;
			}
			set
			{
				m_ExtraPauseIndex = value;
			}
		}
		/// <summary>
		/// Stores values.
		/// </summary>
		private System.Collections.ArrayList m_Values = new System.Collections.ArrayList();
		/// <summary>
		/// Stores the index in the axis where the ExtraPause should be inserted
		/// </summary>
		private int m_ExtraPauseIndex = -1;
		// Default is true anyway :)
		/// <summary>
		/// Describes direction of values. True if values at higher indicies have higher values (...).
		/// </summary>
		private bool m_bIncreasing = true;
		/// <summary>
		/// Stores the unit of the measured axis values
		/// </summary>
		private string m_Unit = "";

		private System.Collections.Hashtable m_Attachments = new System.Collections.Hashtable();
		/// <summary>
		/// Creates new axis.
		/// </summary>
		public Axis()
		{
			// An empty axis reports 0 for both Min and Max, not an empty range.
			this.m_Min = this.m_Max = 0.0;
		}

		#region IAxis Implementation
		/// <summary>
		/// Returns length of axis.
		/// </summary>
		/// <returns></returns>
		public uint Count
		{
			get
			{
				return (uint)this.m_Values.Count;
			}
		}
		/// <summary>
		/// Accessor.
		/// </summary>
		public double this[uint index]
		{
			get
			{
				// The boxed double is unboxed directly; an index at or past Count throws
				// ArgumentOutOfRangeException.
				return (double)this.m_Values[(int)index];
			}
		}
		/// <summary>
		/// Gets/Sets the Axis' unit
		/// </summary>
		public string Unit
		{
			get
			{
				return this.m_Unit;
			}
			set
			{
				this.m_Unit = value;
			}
		}
		/// <summary>
		/// Returns if a graph point exists at value passed in.
		/// </summary>
		/// <returns>True if there is a valid data point for the value passed in.</returns>
		/// <param name="value">Value to test for.</param>
		public bool Contains(double value)
		{
			// Exact double equality on boxed values; a value off by rounding is not found.
			return this.m_Values.Contains(value);
		}
		/// <summary>
		/// Clears the axis of all items and resets its properties to a default state.
		/// </summary>
		public void Clear()
		{
			this.m_Min = this.m_Max = 0.0;
			// The direction is reset so the next two additions decide it again.
			this.m_bIncreasing = true;
			this.m_Values.Clear();
		}
		/// <summary>
		/// Returns the index in the axis where the value exists. Returns uint.MaxValue if value is not found.
		/// </summary>
		/// <param name="value">Value to return index of.</param>
		/// <returns>uint index of the value searched for. </returns>
		public uint IndexOf(double value)
		{
			// ArrayList returns -1 when the value is missing, and the cast turns it into
			// uint.MaxValue.
			return (uint)this.m_Values.IndexOf(value);
		}
		/// <summary>
		/// Returns the last index for values at or above the maximum, otherwise 0.
		/// </summary>
		/// <param name="value">Value to calculate the index position of.</param>
		/// <returns>Index within the axis bounds. </returns>
		public uint GetNearestIndex(double value)
		{
			if (this.Count < 1)
				return (uint)0;
			// lower bound
			if (value <= this.m_Min)
				return (uint)0;
			// upper bound
			if (value >= this.m_Max)
				return (uint)(this.Count - 1);
			return (uint)0;
		}
		/// <summary>
		/// Adds a value to the axis at its next index and updates the Min and Max of the axis.
		/// </summary>
		/// <param name="val">Value to add to the next available higher index (without index order).</param>
		/// <returns>uint representation of the index the value got added to.</returns>
		public uint Add(double val)
		{
			int length = this.m_Values.Count;
			// The first value becomes both Min and Max.
			if (length == 0) // Initial values
			{
				this.m_Min = this.m_Max = val;
			}
			else if (length == 1)
			{ // Last and First were the same index before
				// The direction is decided only by the second value and is not updated later.
				// Example: 500 then 400 gives decreasing.
				this.m_bIncreasing = this.m_Min < val;
			}

			if (val > this.m_Max)
				this.m_Max = val;
			if (val < this.m_Min)
				this.m_Min = val;

			// Values are stored in insertion order and are never sorted, whatever the direction.
			return (uint)this.m_Values.Add(val);
		}

		/// <summary>
		/// Adds the given Attachment to the Axis and associates it with the given name
		/// </summary>
		/// <param name="Name">the name of the attachment to be added.</param>
		/// <param name="Attachment">The object to be added as attachment.</param>
		public void AddAttachment(string Name, object Attachment)
		{
			// The indexer overwrites an existing attachment with the same name instead of
			// throwing.
			this.m_Attachments[Name] = Attachment;
		}
		/// <summary>
		/// Returns an obejct representing the Attachment
		/// </summary>
		/// <param name="Name">The name of the attachment to be returned.</param>
		/// <returns>The Attachment with the given name or null if this axis contains no attachment with such a name.</returns>
		public object GetAttachment(string Name)
		{
			if (!this.m_Attachments.Contains(Name))
				return null;
			else
				return this.m_Attachments[Name];
		}

		#endregion // IAxis Implementation
	}
}
