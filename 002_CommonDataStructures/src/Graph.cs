using System.Drawing;
using System.Collections;
using System;
using TaldeVel;

namespace CommonDataStructures
{
	/// <summary>
	/// Implementation of the IGraph Interface.
	/// </summary>
	public class Graph : IGraph
	{		
		/// <summary>
		/// Minimum value of the graph.
		/// </summary>
		private double m_MinValue;
		/// <summary>
		/// Maxmum value of the graph.
		/// </summary>
		private double m_MaxValue;
		/// <summary>
		/// Minimum index of graph.
		/// </summary>
		private uint m_MinIndex;
		/// <summary>
		/// Maximum index of graph.
		/// </summary>
		private uint m_MaxIndex;
		/// <summary>
		/// Axis structure where the indicies are based on.
		/// </summary>
		private IAxis m_Axis;
		/// <summary>
		/// Collection with live graph values storage
		/// </summary>
		private System.Collections.ArrayList m_Values = new System.Collections.ArrayList();
		/// <summary>
		/// Indicates if the graph line shall be displayed highlighted or not
		/// </summary>
		private bool m_Selected = true;

		/// <summary>
		/// Property to access the unit of the graph
		/// </summary>
		private string m_Unit = "";
		/// <summary>
		/// Property to access the label of the graph
		/// </summary>
		private string m_Label = "";
		/// <summary>
		/// Creates new Graph.
		/// </summary>
		/// <param name="Axis">Axis so create / store new graph for.</param>
		public Graph(IAxis Axis)
		{
			// The graph stores only indices into this axis; the axis must hold every AxisIndex
			// that gets added.
			this.m_Axis = Axis;
		}

		/// <summary>
		/// Returns the minimum value of the graph.
		/// </summary>
		public double MinValue { get { return this.m_MinValue; } }
		/// <summary>
		/// Returns the maximum value of the graph.
		/// </summary>
		public double MaxValue { get { return this.m_MaxValue; } }
		/// <summary>
		/// Minimum index of graph.
		/// </summary>
		public uint MinIndex { get { return this.m_MinIndex; } }
		/// <summary>
		/// Maximum index of graph.
		/// </summary>
		public uint MaxIndex { get { return this.m_MaxIndex; } }
		/// <summary>
		/// Axis structure where the indicies are based on.
		/// </summary>
		public IAxis Axis { get { return this.m_Axis; } }

		/// <summary>
		/// gets/sets the unit of the graph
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
		/// gets/sets the label of the graph
		/// </summary>
		public string Label
		{
			get
			{
				return this.m_Label;
			}
			set
			{
				this.m_Label = value;
			}
		}
		/// <summary>
		/// Returns the value of the graph at the index passed in (order is based on index not the addition of values..
		/// so the index of a value added at the end may not be of a higher order than a value added at the front if the
		/// axis it belongs to is of decending order...
		/// </summary>
		public GraphValue this[uint index]
		{
			get
			{
				// The index is the storage position, not the axis index; see GraphValue.AxisIndex
				// for the axis position.
				return (GraphValue)this.m_Values[(int)index];
			}
			set
			{
				this.m_Values[(int)index] = value;
			}
		}


		#region IGraph Implementation
		
		/// <summary>
		/// Property to access the count of values in the graph
		/// </summary>
		public uint Count { get { return (uint)this.m_Values.Count; } }
		
		/// <summary>
		/// Property to access the flag, if this graph shall be shown highlighted or not.
		/// </summary>
		public bool Selected
		{
			get
			{
				return this.m_Selected;
			}
			set
			{
				this.m_Selected = value;
			}
		}


		/// <summary>
		/// Returns and in-/decremented smodified new pair of graph value and axis index depending on bleach pauses
		/// </summary>
		/// <param name="Index">index of the physical graph value and unit to just query</param>
		/// <returns>new pair of graph value and axis index</returns>
		public PhysicalGraphValue GetPhysValAt(uint Index)
		{
			PhysicalGraphValue Result;
			GraphValue rawResult = (GraphValue)this.m_Values[(int)Index];

			// Set buffer from graph
			Result.Value = rawResult.Value;
			// Set Axis value
			Result.AxisValue = this.Axis[rawResult.AxisIndex];
			Result.PauseAfter = false;

			// The last value never has a pause after it. Count is widened before subtracting, so
			// an empty list gives -1 and not a wrapped value.
			if (Index < this.m_Values.Count - 1)
			{
				// A gap in axis indices between neighbours marks a pause. Example: indices 4 then
				// 7 give PauseAfter true, 4 then 5 give false.
				if (System.Math.Abs((int)((GraphValue)this.m_Values[(int)Index + 1]).AxisIndex - rawResult.AxisIndex) != 1)
				{
					Result.PauseAfter = true;
				}
			}
			return Result;
		}
		/// <summary>
		/// Returns a PointF representing the value and axis index of a raw graph data point.
		/// </summary>
		/// <param name="Index">Array item index to use to Read the value from the graph at.</param>
		/// <returns>PointF representing the [index, value] of the data point at the passed index.</returns>
		public System.Drawing.PointF GetPhysPointFValAt(uint Index)
		{
			GraphValue rawValue = this[Index];
			System.Drawing.PointF val = new PointF( (float)this.Axis[rawValue.AxisIndex], (float)rawValue.Value);
			return val;
		}

		/// <summary>
		/// Returns a new graph value to translate the axis index and values
		/// </summary>
		/// <param name="iAxisIndex">index on the axis of this graph to find the value on the graph for</param>
		/// <returns>modified new graph value</returns>
		public PhysicalGraphValue GetGraphValueByAxisIndex(uint iAxisIndex)
		{
			PhysicalGraphValue val = new PhysicalGraphValue();
			// Only the first value with this axis index is used. If none matches, a zeroed value
			// with PauseAfter false is returned.
			for (uint i = 0; i < this.m_Values.Count; i++)
			{
				GraphValue value = (GraphValue)this.m_Values[(int)i];
				if (value.AxisIndex == iAxisIndex)
				{
					val.AxisValue = this.Axis[value.AxisIndex];
					val.Value = value.Value;
					if (i >= this.m_Values.Count - 1)
					{
						break;
					}
					// The neighbour test is the same as in GetPhysValAt, so both methods agree on
					// where pauses are.
					if (System.Math.Abs((int)((GraphValue)this.m_Values[(int)i + 1]).AxisIndex - value.AxisIndex) == 1)
					{
						break;
					}
					val.PauseAfter = true;
					break;
				}
			}
			return val;
		}

		/// <summary>
		/// Clears all graph items and sets indicies to 0.
		/// </summary>
		public void Clear()
		{
			this.m_MinValue = this.m_MaxValue = 0.0;
			this.m_MinIndex = this.m_MaxIndex = 0;
			this.m_Values.Clear();
		}

		/// <summary>
		/// Returns the index of a value in the graph where the value passed in exists in the Values structure in the
		/// gaph structure. Retruns -1 if value is not found.
		/// </summary>
		/// <param name="value">Value structure to search graph for.</param>
		/// <returns>Integer representation of the index of the value structure in the graphs value structure. </returns>
		public int IndexOf(GraphValue value)
		{
			return this.m_Values.IndexOf(value);
		}

		/// <summary>
		/// Adds a value structure to the graph.
		/// </summary>
		/// <param name="val">GraphValue structure to store in graph.</param>
		/// <returns>integer representation of the index the new value was stored at.</returns>
		public int Add(GraphValue val)
		{
			int length = this.m_Values.Count;
			// The first value seeds min and max for both value and index, so the later checks only
			// widen them.
			if (length == 0) // Initial values
			{
				// Axis: the value IS setted in this.
				this.m_MinValue = this.m_MaxValue = val.Value;
				this.m_MinIndex = this.m_MaxIndex = val.AxisIndex;
			}

			// Store Min/Max Values if neccessary
			if (val.Value > this.m_MaxValue)
				this.m_MaxValue = val.Value;
			if (val.Value < this.m_MinValue)
				this.m_MinValue = val.Value;

			// Axis: the value IS setted in this.
			// Store Min/Max Indices if neccessary
			if (val.AxisIndex > this.m_MaxIndex)
				this.m_MaxIndex = val.AxisIndex;
			if (val.AxisIndex < this.m_MinIndex)
				this.m_MinIndex = val.AxisIndex;

			// Add value to stack
			return this.m_Values.Add(val);
		}

		#endregion // IGraph Implementation
	}
}
