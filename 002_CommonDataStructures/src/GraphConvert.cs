using System;
using System.Collections;
using System.Drawing;

namespace CommonDataStructures
{
	/// <summary>
	/// Reads values out of an IGraph in physical units: the point nearest to an axis value, an
	/// interpolated intensity, the bounds, and the points of a visible range.
	/// </summary>
	public class GraphConvert
	{
		/// <summary>
		/// Index of the graph point whose axis value is nearest to AxisValue; 0 for an empty graph.
		/// </summary>
		public static uint FindNearestIndex(double AxisValue, IGraph Graph)
		{
			uint nearest = 0;
			double bestDistance = double.MaxValue;
			for (uint i = 0; i < Graph.Count; i++)
			{
				double distance = Math.Abs(Graph.GetPhysValAt(i).AxisValue - AxisValue);
				if (distance < bestDistance)
				{
					bestDistance = distance;
					nearest = i;
				}
			}
			return nearest;
		}

		/// <summary>
		/// The graph's value at the axis position nearest to AxisValue.
		/// </summary>
		public static double GetIntensityByAxisIndex(double AxisValue, IGraph Graph)
		{
			IAxis axis = Graph.Axis;
			uint nearest = 0;
			double bestDistance = double.MaxValue;
			for (uint i = 0; i < axis.Count; i++)
			{
				double distance = Math.Abs(axis[i] - AxisValue);
				if (distance < bestDistance)
				{
					bestDistance = distance;
					nearest = i;
				}
			}
			return Graph.GetGraphValueByAxisIndex(nearest).Value;
		}

		/// <summary>
		/// The graph's value at AxisValue, interpolated linearly between the two points around it;
		/// 0 outside the graph's axis range.
		/// </summary>
		public static double GetIntensity(double AxisValue, IGraph Graph)
		{
			for (uint i = 0; i + 1 < Graph.Count; i++)
			{
				PhysicalGraphValue a = Graph.GetPhysValAt(i);
				PhysicalGraphValue b = Graph.GetPhysValAt(i + 1);
				double low = Math.Min(a.AxisValue, b.AxisValue);
				double high = Math.Max(a.AxisValue, b.AxisValue);
				if (AxisValue >= low && AxisValue <= high)
				{
					if (high == low)
						return a.Value;
					return a.Value + (b.Value - a.Value) * (AxisValue - a.AxisValue) / (b.AxisValue - a.AxisValue);
				}
			}
			if (Graph.Count == 1 && Graph.GetPhysValAt(0).AxisValue == AxisValue)
				return Graph.GetPhysValAt(0).Value;
			return 0.0;
		}

		/// <summary>
		/// Smallest and largest axis value and graph value; all 0 for an empty graph.
		/// </summary>
		public static void GetBounds(out double XMin, out double YMin, out double XMax, out double YMax, IGraph Graph)
		{
			XMin = YMin = XMax = YMax = 0.0;
			for (uint i = 0; i < Graph.Count; i++)
			{
				PhysicalGraphValue val = Graph.GetPhysValAt(i);
				if (i == 0 || val.AxisValue < XMin)
					XMin = val.AxisValue;
				if (i == 0 || val.AxisValue > XMax)
					XMax = val.AxisValue;
				if (i == 0 || val.Value < YMin)
					YMin = val.Value;
				if (i == 0 || val.Value > YMax)
					YMax = val.Value;
			}
		}

		/// <summary>
		/// The points whose axis value lies between LowValue and HighValue, with the nearest point
		/// outside each end when bWithNeighbours is set, so a line reaches the edges. More points
		/// than two per pixel column (of Width columns) are thinned to the lowest and highest of
		/// each column. Pauses receives the indices, in the result, of points followed by a pause.
		/// </summary>
		public static PointF[] GetValueRange(double LowValue, double HighValue, bool bWithNeighbours, IGraph Graph, int Width, out uint[] Pauses)
		{
			ArrayList points = new ArrayList();
			ArrayList pauseFlags = new ArrayList();
			int first = -1;
			int last = -1;
			for (uint i = 0; i < Graph.Count; i++)
			{
				double x = Graph.GetPhysValAt(i).AxisValue;
				if (x >= LowValue && x <= HighValue)
				{
					if (first < 0)
						first = (int)i;
					last = (int)i;
				}
			}
			if (first < 0)
			{
				Pauses = new uint[0];
				return new PointF[0];
			}
			if (bWithNeighbours)
			{
				if (first > 0)
					first--;
				if (last + 1 < Graph.Count)
					last++;
			}

			int count = last - first + 1;
			bool bThin = Width > 0 && count > 2 * Width;
			double columnWidth = (HighValue - LowValue) / Math.Max(Width, 1);
			int index = first;
			while (index <= last)
			{
				PhysicalGraphValue val = Graph.GetPhysValAt((uint)index);
				if (!bThin || columnWidth <= 0)
				{
					points.Add(val.ToPointF());
					pauseFlags.Add(val.PauseAfter);
					index++;
					continue;
				}
				// One pixel column: its lowest and highest point, in axis order.
				long column = (long)Math.Floor((val.AxisValue - LowValue) / columnWidth);
				PhysicalGraphValue lowest = val;
				PhysicalGraphValue highest = val;
				bool bPause = val.PauseAfter;
				int nextIndex = index + 1;
				while (nextIndex <= last)
				{
					PhysicalGraphValue next = Graph.GetPhysValAt((uint)nextIndex);
					if ((long)Math.Floor((next.AxisValue - LowValue) / columnWidth) != column || bPause)
						break;
					if (next.Value < lowest.Value)
						lowest = next;
					if (next.Value > highest.Value)
						highest = next;
					bPause = next.PauseAfter;
					nextIndex++;
				}
				if (lowest.AxisValue <= highest.AxisValue)
				{
					points.Add(lowest.ToPointF());
					pauseFlags.Add(false);
					if (nextIndex - index > 1)
					{
						points.Add(highest.ToPointF());
						pauseFlags.Add(false);
					}
				}
				else
				{
					points.Add(highest.ToPointF());
					pauseFlags.Add(false);
					points.Add(lowest.ToPointF());
					pauseFlags.Add(false);
				}
				pauseFlags[pauseFlags.Count - 1] = bPause;
				index = nextIndex;
			}

			ArrayList pauses = new ArrayList();
			for (int i = 0; i < pauseFlags.Count; i++)
			{
				if ((bool)pauseFlags[i])
					pauses.Add((uint)i);
			}
			Pauses = (uint[])pauses.ToArray(typeof(uint));
			return (PointF[])points.ToArray(typeof(PointF));
		}
	}
}
