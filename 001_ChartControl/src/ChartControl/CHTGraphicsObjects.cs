using System;
using System.Collections;
using SoftwarePatterns.ObjectFactory;
using ResourceLibrary;

namespace ChartControl
{
	/// <summary>
	/// A composite graphics object acts as a container for many ChartGraphicsObjectBase objects.
	/// It allows the container to treat a collection of graphics object (the children) as a single object.
	/// </summary>
	[ToolboxRegName(typeof(CompositeGraphicsObject), ChartRes.msToolBoxCat, ChartRes.msCompositeItem, ChartRes.msCompositeItemTT)]
	public class CompositeGraphicsObject : ChartGraphicsObjectBase, IEnumerable
	{
		public CompositeGraphicsObject()
		{
		}

		/// <summary>
		/// Adds the objects to the list without calling SetChild, so they do not get this object as
		/// parent or its transform.
		/// </summary>
		public CompositeGraphicsObject( ArrayList GraphicsObjects )
		{
			m_GraphicsObjList.AddRange( GraphicsObjects );
		}

		/// <summary>
		/// Removes all children from this object and returns them
		/// </summary>
		public ArrayList Destroy()
		{
			// Returns a copy of the list and then empties the original. The children are not
			// released or disposed, so the caller owns them afterwards.
			ArrayList GraphicsObjects = (ArrayList) m_GraphicsObjList.Clone();
			m_GraphicsObjList.Clear();
			return GraphicsObjects;
		}

		#region protected methods
		/// <summary>
		/// Adopt the child to this class
		/// </summary>
		/// <param name="child"></param>
		protected void SetChild( ChartGraphicsObjectBase child )
		{
			// The child object are adopted by this object.
			child.m_Parent = this;

			// A child gets the parent's transform only if one is already set. Otherwise it is left
			// unchanged.
			if( m_TheTransform != null )
				child.TheTransform = TheTransform;
		}
		protected void ReleaseChild( ChartGraphicsObjectBase child )
		{
			child.m_Parent = null;
			child.TheTransform = null;
		}
		#endregion

		#region IEnumerable interface implementation
		public IEnumerator GetEnumerator()
		{
			return m_GraphicsObjList.GetEnumerator();
		}
		#endregion

		#region public properties
		public ChartGraphicsObjectBase this[int index]
		{
			get 
			{
				return ((ChartGraphicsObjectBase) m_GraphicsObjList[index]);
			}
		}

		public int Count
		{
			get
			{
				return m_GraphicsObjList.Count;
			}
		}
		#endregion

		#region Protected members
		protected ArrayList m_GraphicsObjList = new ArrayList();
		#endregion

		#region overrides
		/// <summary>
		/// Disposes every child before clearing the list. Children taken out earlier through
		/// Destroy are not affected.
		/// </summary>
		protected override void Dispose( bool disposing )
		{		
			foreach( ChartGraphicsObjectBase graphObject in m_GraphicsObjList )
				graphObject.Dispose();
			m_GraphicsObjList.Clear();
			base.Dispose( disposing );
		}
		#endregion
	}

	/// <summary>
	/// The ChartScalingParams class wraps the scaling related members of
	/// a chart, in one structure. These are currently used for preserving
	/// the state of the chart.
	/// The ICloneable interface has been implemented to ease state copying.
	/// </summary>
	public class ChartScalingParams : ICloneable
	{
		#region ICloneable Members

		/// <summary>
		/// Copies each field one by one. Any new field must be added here too, or restored states
		/// will lose it.
		/// </summary>
		public object Clone()
		{
			ChartScalingParams chartState = new ChartScalingParams();
			chartState.GlobalXMin = GlobalXMin;
			chartState.GlobalXMax = GlobalXMax;
			chartState.ymin = ymin;
			chartState.ymax = ymax;
			chartState.XScalingType = XScalingType;
			chartState.YScalingType = YScalingType;
			chartState.ZScalingType = ZScalingType;
			chartState.XAutoScalingType = XAutoScalingType;
			chartState.YAutoScalingType = YAutoScalingType;
			chartState.ZAutoScalingType = ZAutoScalingType;
			chartState.ViewXMin = ViewXMin;
			chartState.ViewXMax = ViewXMax;
			return chartState;
		}

		#endregion

		#region public data members
		public double GlobalXMin;
		public double GlobalXMax = 0.0001;
		public double ymin;
		public double ymax;
		public double ViewXMin = 1;
		public double ViewXMax = 10;
		public EAutoScalingType XAutoScalingType;
		public EAutoScalingType YAutoScalingType;
		public EAutoScalingType ZAutoScalingType;
		public EScalingType YScalingType;
		public EScalingType XScalingType;
		public EScalingType ZScalingType;
		#endregion
	}
}
