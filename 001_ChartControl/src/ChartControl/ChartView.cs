using System;
using System.Drawing;
using ResLibrary;
using CommonDataStructures;


namespace ChartControl 
{
	/// <summary>
	/// This class holds all the main properties of a chart view, these being the axes, the dataset, anything graphics object really. The 
	/// chart view class is responsible for the drawing of graphics objects under consideration of the ScaleTransform object stored in 
	/// the chart view.
	/// </summary>
	public class ChartView : CompositeGraphicsObject
	{
		#region Types

		/// <summary>
		/// A delegate to notify any clients of an event addition/removal in our ChartView own graphics object list m_GraphicsObjList.
		/// </summary>
		public delegate void EventGraphicsObjectListChanged(object sender, ChartGraphicsObjectBase GraphicsObject);

		#endregion

		#region Data 

		private Color m_BackColor;
		private Color m_GridColor;
		private Font m_FontDescText;
		private bool m_ShowLineGraphPoints;
		private EScalingType m_eXScaling;
		private EScalingType m_eYScaling;
		private EScalingType m_eZScaling;

		#endregion
	
		#region Events

		/// <summary>
		/// The delegate subscribers must adhere to.
		/// </summary>
		public event EventHandler EventLineGraphAdded;
		
		/// <summary>
		/// The delegate subscribers must adhere to.
		/// </summary>
		public event EventHandler EventLineGraphRemoved;
		
		/// <summary>
		/// The delegate subscribers must adhere to.
		/// </summary>
		public event EventGraphicsObjectListChanged EventGraphicsObjectAdded;
		
		/// <summary>
		/// The delegate subscribers must adhere to.
		/// </summary>
		public event EventGraphicsObjectListChanged EventGraphicsObjectRemoved;

		#endregion
	
		#region Construction 

		/// <summary>
		/// The constructor.
		/// </summary>
		public ChartView()
		{
			//the chart view holds the ScaleTransform object, which is initialized by default upon construction
			//and only need to be reset when transform parameters change. We may not delete this object
			//and thus always need to make sure, the ChartView objects has one by default.
			m_TheTransform = new ScaleTransform();
			m_eXScaling = EScalingType.eNormal;
			m_eYScaling = EScalingType.eNormal;
			m_eZScaling = EScalingType.eNormal;
		}

		#endregion

		#region Operations
		
		/// <summary>
		/// This function obviously sets properties of all containing LineGraph objects to match current
		/// settings.
		/// Subscribers to event EventLineGraphAdded and EventLineGraphRemoved must call this function, otherwise
		/// properties will never be passed to line graph objects.
		/// </summary>
		/// <returns>True if at least one line graph is contained in the object collection, false if not.</returns>
		public bool SetLineGraphProperties()
		{
			// Reports whether any ILineGraph exists, even one that is not a LineGraph and so
			// receives no properties.
			bool bLineGGraph = false;
			int count = m_GraphicsObjList.Count;
			for(int k = 0; k < count; k++)
			{
				object thisObject = m_GraphicsObjList[k];
				if(thisObject is ILineGraph)
				{
					bLineGGraph = true;
					ILineGraph iLineGraph = (ILineGraph)thisObject;
					
					//here we have to cast again such that we can access properties
					LineGraph lineGraph = iLineGraph as LineGraph;
					if(lineGraph != null)
					{
						lineGraph.ShowDataMarkers = ShowLineGraphPoints;
						lineGraph.XScaling = XScaling;
						lineGraph.YScaling = YScaling;
						lineGraph.ZScaling = ZScaling;
					}
				}
			}
			return bLineGGraph;
		}


		/// <summary>
		/// This function adds a new graphics object to the list of current objects.
		/// </summary>
		/// <param name="NewOne">The graphics object.</param>
		/// <returns>The new amount of graphics objects currently in the list.</returns>
		public int AddObject(ChartGraphicsObjectBase NewOne)
		{
			// The child is attached before it enters the list and before any event fires, so
			// subscribers always see a fully linked object.
			SetChild(NewOne);
			int i = m_GraphicsObjList.Add(NewOne);
			// The line graph event fires before the general one, so subscribers can call
			// SetLineGraphProperties before the generic handlers run.
			if(NewOne is ILineGraph)
				if(EventLineGraphAdded != null)
				EventLineGraphAdded(this, new EventArgs());

			if(EventGraphicsObjectAdded != null)
				EventGraphicsObjectAdded(this, NewOne);

			return i;
		}

		/// <summary>
		/// This function removes a graphics object from the list of current objects.
		/// </summary>
		/// <param name="ThisOne">The graphics object.</param>
		/// <returns>The new amount of graphics objects currently in the list.</returns>
		public int RemoveObject(ChartGraphicsObjectBase ThisOne)
		{
			// The object is detached after leaving the list. Both events fire even when the object
			// was never contained.
			m_GraphicsObjList.Remove(ThisOne);
            ReleaseChild(ThisOne);
			// The returned count is read after removal, before subscribers run, so handlers that
			// change the list do not affect it.
			int i = m_GraphicsObjList.Count;

			if(ThisOne is ILineGraph)
				if(EventLineGraphRemoved != null)
					EventLineGraphRemoved(this, new EventArgs());

			if(EventGraphicsObjectRemoved != null)
				EventGraphicsObjectRemoved(this, ThisOne);

			return i;
		}

		/// <summary>
		/// This function checks whether the supplied object is currently in the list of graphics objects.
		/// </summary>
		/// <param name="ThisOne">The graphics object.</param>
		/// <returns>True or false</returns>
		public bool IsContained(ChartGraphicsObjectBase ThisOne) 
		{
			return m_GraphicsObjList.Contains(ThisOne);
		}

		#endregion

		#region Properties

		#region Basic
	
		/// <summary>
		/// Contains to ILineGraphs (used for automatic scaling purposes)
		/// </summary>
		public bool ContainsLineGraph
		{
			// Stops at the first ILineGraph, so the cost depends on where the first line graph
			// sits in the list.
			get
			{
				bool bAnswer = false;
				foreach(ChartGraphicsObjectBase o in m_GraphicsObjList)
				{
					if(o is ILineGraph)
					{
						bAnswer = true;
						break;
					}
				}
				return bAnswer;
			}
		}

		/// <summary>
		/// This method gets called each time the Update() function is triggered in order to let us calculate
		/// a few helper parameters that we need to process further graphics tasks soon.
		/// </summary>
		public void GetAutoScaleParameters(ref double xmin, ref double xmax, ref double ymin, ref double ymax, ref double zmin, ref double zmax)
		{

			// When no child wants auto scaling, the limits come from the current transform and are
			// pulled towards zero by half their magnitude. For example, xmin 4 becomes 6, xmin -4
			// becomes -2, and xmax 10 becomes 5.
			if(!HasAutoScaleProperties())
			{
				//if no object wants auto scale, we don't need to mess with the limits.
				xmin = m_TheTransform.m_xmin;

				//a little cosmetical consideration
				xmin = xmin + Math.Abs(0.5 * xmin);

				xmax = m_TheTransform.m_xmax;

				//a little cosmetical consideration
				xmax = xmax - Math.Abs(0.5 * xmax);

				ymin = m_TheTransform.m_ymin;

				//a little cosmetical consideration
				ymin = ymin + Math.Abs(0.5 * ymin);

				ymax = m_TheTransform.m_ymax;

				//a little cosmetical consideration
				ymax = ymax - Math.Abs(0.5 * ymax);

				zmin = m_TheTransform.m_zmin;

				//a little cosmetical consideration
				zmin = zmin + Math.Abs(0.5 * zmin);
				
				zmax = m_TheTransform.m_zmax;
				
				//a little cosmetical consideration
				zmax = zmax - Math.Abs(0.5 * zmax);
				
				
				return;
			}

			//helper var
			double log = 0;

			//helper var
			int nSign = 1;

			//the worldbox(bounding box for all graphic objects that want to be fit into given transform matrix.)
			XYZBounds Box = GetBounds();
			xmin = Box.XBounds.Min;
			xmax = Box.XBounds.Max;
			ymin = Box.YBounds.Min;
			ymax = Box.YBounds.Max;
			zmin = Box.ZBounds.Min;
			zmax = Box.ZBounds.Max;

			//if no scaling: manipulate minima and maxima until they become nice, round, 
			//integer numbers (very verbose presently)
			if(XScaling == EScalingType.eNormal)
			{
				// A zero-width range would make the logarithm below infinite. Widening by 0.1 %
				// avoids this unless both limits are 0, which the infinity check handles.
				if(xmin == xmax)
					xmax = xmax * 1.001;
		
				double h = xmax - xmin;
				double hmin = Math.Abs(xmin / h);
				double hmax;

				if(hmin > 0)
				{
					hmax = Math.Ceiling(Math.Log10(hmin));
					Math.Pow(10, hmax);
				}

				double nSignX = 1;

				double AbsoluteWidth = Math.Abs(xmax - xmin);

				// This picks the rounding grid, 10^(round(|log10 width| + 0.5) * sign - 2). For
				// 1234.5..5678.9 the width is 4444.4 and log10 is 3.65, giving a grid of 10^2.
				// xmin 12.345 floors to 1200 and xmax 56.789 ceils to 5700.
				double logarithmus = Math.Log10(AbsoluteWidth);
				
				//set xmin and xmax to convenient, nice values
				if(Double.IsInfinity(logarithmus)) //xmin = xmax = 0
				{
					xmin = 0;
					xmax = 10;
					logarithmus = 1;
				}
			
				if(logarithmus < 0)
				{
					nSignX = -1;
				}

				logarithmus = Math.Abs(logarithmus);
				
				// Math.Round uses banker's rounding, so an exact .5 after adding 0.5 rounds to the
				// even neighbour.
				logarithmus	= Math.Round(logarithmus + 0.5, 0);

				logarithmus *= nSignX;

				// A negative exponent moves the grid finer as well. For 0.013..0.487 the exponent
				// is -1 - 2 = -3, so the limits stay 0.013 and 0.487 on a 0.001 grid.
				if(logarithmus != 0)
					logarithmus -= 2;

				// Floor on the minimum and ceiling on the maximum ensure the rounded range always
				// encloses the data range.
				xmin = xmin * Math.Pow(10, -logarithmus);
				//1.4 -> 1
				xmin = Math.Floor(xmin);

				xmin = xmin * Math.Pow(10, logarithmus);

				xmax = xmax * Math.Pow(10, -logarithmus);
				//1.8 -> 2
				xmax = Math.Ceiling(xmax);

				xmax = xmax * Math.Pow(10, logarithmus);
			}
			else if(XScaling == EScalingType.eLog)
			{
				//we get min != 0
				if(xmin != 0)
				{
					if(xmin < 0)
					{
						nSign = -1;
					}

					// The limit is reduced to a mantissa with two decimals, then the sign and
					// exponent are restored. For example, 0.03472 becomes 3.47 × 10^-2 = 0.0347.
					xmin = Math.Abs(xmin);

					log  = Math.Floor(Math.Log10(xmin));
					xmin = xmin * Math.Pow(10, -log);
					xmin = Math.Round(xmin, 2);
					xmin = xmin * (Math.Pow(10, log) * nSign);
				}

				//we got max != 0
				if(xmax != 0)
				{
					nSign = 1;

					if(xmax < 0)
					{
						nSign = -1;
					}

					xmax = Math.Abs(xmax);

					log =  Math.Floor(Math.Log10(xmax));
					xmax = xmax * Math.Pow(10, -log);
					xmax = Math.Round(xmax, 2);
					xmax = xmax * (Math.Pow(10, log) * nSign);
				}

				//determine ceiling and floor values
				if(xmin > 0 && xmax > 0)
				{
					double dXmax = Math.Log10(xmax);
					double dXmin = Math.Log10(xmin);
					
					dXmax = Math.Ceiling(dXmax);
					dXmin = Math.Floor(dXmin);
					
					xmax = Math.Pow(10, dXmax);
					xmin = Math.Pow(10, dXmin);
				}
			}

			if(YScaling == EScalingType.eNormal)
			{
				// Unlike x and z, equal y limits are spread by ±1 % on both sides. A value of 0
				// still stays 0..0 and goes to the infinity fallback.
				if(ymin == ymax)
				{
					ymax = ymax * 1.01;
					ymin = ymin * 0.99;
				}

				double h = ymax - ymin;
				double hmin = Math.Abs(ymin / h);
				double hmax;
				if(hmin > 0)
				{
					hmax = Math.Ceiling(Math.Log10(hmin));
					Math.Pow(10, hmax);
				}

				double nSignY = 1;

				double AbsoluteWidth = Math.Abs(ymax - ymin);

				double logarithmus = Math.Log10(AbsoluteWidth);

				if(Double.IsInfinity(logarithmus)) //ymin = ymax = 0
				{
					ymin = 0;
					ymax = 10;
					logarithmus = 1;
				}

				if(logarithmus < 0)
				{
					nSignY = -1;
				}

				logarithmus = Math.Abs(logarithmus);

				logarithmus	= Math.Round(logarithmus + 0.5, 0);

				logarithmus *= nSignY;

				if(logarithmus != 0)
					logarithmus -= 2;
			}
			else if(YScaling == EScalingType.eLog)
			{
				if(ymin != 0)
				{
					nSign = 1;

					if(ymin < 0)
					{
						nSign = -1;
					}

					ymin = Math.Abs(ymin);

					log   = Math.Floor(Math.Log10(ymin));
					ymin  = ymin * Math.Pow(10, -log);
					ymin  = Math.Round(ymin, 2);
					ymin  = ymin * (Math.Pow(10, log) * nSign);
				}
				else
				{
					// A zero minimum has no logarithm, so 0.1 is used as the lower limit of a log
					// y axis.
					ymin = 0.1;
				}

				if(ymax != 0)
				{
					nSign = 1;
					if(ymax < 0)
					{
						nSign = -1;
					}

					ymax = Math.Abs(ymax);

					log   = Math.Floor(Math.Log10(ymax));
					ymax  = ymax * Math.Pow(10, -log);
					ymax  = Math.Round(ymax, 2);
					ymax  = ymax * (Math.Pow(10, log) * nSign);
				}
				
				//determine ceiling and floor values
				if(ymax > 0)
				{
					double dYmax = Math.Log10(ymax);
					double dYmin = Math.Log10(ymin);
					
					dYmax = Math.Ceiling(dYmax);
					dYmin = Math.Floor(dYmin);
					
					ymax = Math.Pow(10, dYmax);
					ymin = Math.Pow(10, dYmin);
				}
			}

			if(ZScaling == EScalingType.eNormal)
			{
				if(zmin == zmax)
					zmax = zmax * 1.001;

				double h = zmax - zmin;
				double hmin = Math.Abs(zmin / h);
				double hmax;

				if(hmin > 0)
				{
					hmax = Math.Ceiling(Math.Log10(hmin));
					Math.Pow(10, hmax);
				}

				double nSignZ = 1;

				double AbsoluteWidth = Math.Abs(zmax - zmin);

				double logarithmus = Math.Log10(AbsoluteWidth);
				
				//set zmin and zmax to convenient, nice values
				if(Double.IsInfinity(logarithmus)) //zmin = zmax = 0
				{
					zmin = 0;
					zmax = 10;
					logarithmus = 1;
				}
			
				if(logarithmus < 0)
				{
					nSignZ = -1;
				}

				logarithmus = Math.Abs(logarithmus);
				
				logarithmus	= Math.Round(logarithmus + 0.5, 0);

				logarithmus *= nSignZ;

				if(logarithmus != 0)
					logarithmus -= 2;

				zmin = zmin * Math.Pow(10, -logarithmus);
				//1.4 -> 1
				zmin = Math.Floor(zmin);

				zmin = zmin * Math.Pow(10, logarithmus);

				zmax = zmax * Math.Pow(10, -logarithmus);
				//1.8 -> 2
				zmax = Math.Ceiling(zmax);

				zmax = zmax * Math.Pow(10, logarithmus);
			}
		}

		/// <summary>
		/// This applies the same two-decimal and whole-decade rounding as the log branches of
		/// GetAutoScaleParameters, but to caller-supplied limits and only for x and y.
		/// </summary>
		public void GetNiceLogScaling(ref double xmin, ref double xmax, ref double ymin, ref double ymax)
		{
			//helper var
			double log = 0;

			//helper var
			int nSign = 1;

			//manipulate minima and maxima of logarithmic axes until they become nice, round numbers

			if(XScaling == EScalingType.eLog)
			{

				//we get min != 0
				if(xmin != 0)
				{
					// nSign starts at 1 for each call, so x needs no reset here. y resets it
					// explicitly because x may have left it at -1.
					if(xmin < 0)
					{
						nSign = -1;
					}

					xmin = Math.Abs(xmin);

					log  = Math.Floor(Math.Log10(xmin));
					xmin = xmin * Math.Pow(10, -log);
					xmin = Math.Round(xmin, 2);
					xmin = xmin * (Math.Pow(10, log) * nSign);
				}

				//we got max != 0
				if(xmax != 0)
				{
					nSign = 1;

					if(xmax < 0)
					{
						nSign = -1;
					}

					xmax = Math.Abs(xmax);

					log =  Math.Floor(Math.Log10(xmax));
					xmax = xmax * Math.Pow(10, -log);
					xmax = Math.Round(xmax, 2);
					xmax = xmax * (Math.Pow(10, log) * nSign);
				}

				//determine ceiling and floor values
				if(xmin > 0 && xmax > 0)
				{
					double dXmax = Math.Log10(xmax);
					double dXmin = Math.Log10(xmin);
					
					dXmax = Math.Ceiling(dXmax);
					dXmin = Math.Floor(dXmin);
					
					xmax = Math.Pow(10, dXmax);
					xmin = Math.Pow(10, dXmin);
				}
			}

			if(YScaling == EScalingType.eLog)
			{
				if(ymin != 0)
				{
					nSign = 1;

					if(ymin < 0)
					{
						nSign = -1;
					}

					ymin = Math.Abs(ymin);

					log   = Math.Floor(Math.Log10(ymin));
					ymin  = ymin * Math.Pow(10, -log);
					ymin  = Math.Round(ymin, 2);
					ymin  = ymin * (Math.Pow(10, log) * nSign);
				}
				else
				{
					// A zero y minimum is replaced by 0.1 because log scaling cannot reach 0.
					ymin = 0.1;
				}

				if(ymax != 0)
				{
					nSign = 1;
					if(ymax < 0)
					{
						nSign = -1;
					}

					ymax = Math.Abs(ymax);

					log   = Math.Floor(Math.Log10(ymax));
					ymax  = ymax * Math.Pow(10, -log);
					ymax  = Math.Round(ymax, 2);
					ymax  = ymax * (Math.Pow(10, log) * nSign);
				}

				//determine ceiling and floor values
				if(ymax > 0)
				{
					double dYmax = Math.Log10(ymax);
					double dYmin = Math.Log10(ymin);
					
					dYmax = Math.Ceiling(dYmax);
					dYmin = Math.Floor(dYmin);
					
					ymax = Math.Pow(10, dYmax);
					ymin = Math.Pow(10, dYmin);
				}
			}
		}
		#endregion
	
		#region Transform related

		/// <summary>
		/// This function calculates the size (in pixels) of the chart draw area. This is the available area in pixels.
		/// The y and x axes will take some space from the client area. This function will call the CalculateXAxisDrawRectHeight() and
		/// CalculateYAxisDrawRectWidth() functions in order to determine how much pixels the axes will require.
		/// </summary>
		/// <remarks>
		/// Notice that the returning rect is ment to fit as a draw area to a Graphics canvas - therefore we return
		/// the y dimension in Y-Bottom direction.
		/// </remarks>
		/// <param name="ClientArea">The control's client area that will hold the chart.</param>
		/// <returns>The rect that the chart draw area needs to occupy in order to fit in.</returns>
		public virtual Rectangle CalculateOptimalChartArea(Graphics grfx, Rectangle ClientArea)
		{
			// 40 pixels is used for any axis the list lacks. The search ends once two axes are
			// found, so the first XAxis and the first YAxis found are used.
			int NrOfAxisFound = 0;
			float XAxisDrawRectHeight = 40;
			float YAxisDrawRectWidth  = 40;
			Rectangle ret = new Rectangle();

			//make a rect of current client size with shaves already cut off.
			Rectangle ClientAreaRect = new Rectangle(8, 5, ClientArea.Width - 16, ClientArea.Height - 10);
			
			//get y and x axis
			for(int k = 0; k < Count; k++)
			{
				// Every list entry must be a ChartItem, otherwise this cast throws.
				ChartItem item = (ChartItem)m_GraphicsObjList[k];

				if(item is XAxis)
				{
					NrOfAxisFound++;
					XAxis XA = (XAxis)item;
					XAxisDrawRectHeight = XA.CalculateXAxisDrawRectHeight(grfx);
				}

				if(item is YAxis)
				{
					YAxis YA = (YAxis)item;
					YAxisDrawRectWidth = YA.CalculateYAxisDrawRectWidth(grfx);
					NrOfAxisFound++;
				}

				if(NrOfAxisFound == 2)
					break;
			}
			
			ret.Y         = ClientAreaRect.Y;
			ret.X         = (int)(ClientAreaRect.X + YAxisDrawRectWidth);
			ret.Width     = (int)(ClientAreaRect.Width - YAxisDrawRectWidth);
			ret.Height    = (int)(ClientAreaRect.Bottom    - XAxisDrawRectHeight);
					
			return ret;
		}
	
	
		/// <summary>
		/// A function that determines whether scaling is active in ScaleTransofrm object and takes neccessary steps to calculate screen x coordinates accordingly.
		/// </summary>
		/// <param name="Xw">The x coordinate in world space.</param>
		/// <returns>The x coordinate in screen space in dependency of current scaling.</returns>
		public double ScaleWorldToScreen_X(double Xw)
		{
			// Any scaling type other than eNormal or eLog yields 0. The same applies to every
			// conversion below.
			double rel_x = 0;
			if(XScaling == EScalingType.eNormal)
			{
				rel_x = m_TheTransform.TransWorldToScreen_X(Xw);
			}
			if(XScaling == EScalingType.eLog)
			{
				rel_x = m_TheTransform.TransLogWorldToScreen_X(Xw);
			}
			return rel_x;
		}	
		
		/// <summary>
		/// A function that determines whether scaling is active in ScaleTransofrm object and takes neccessary steps to calculate screen y coordinates accordingly.
		/// </summary>
		/// <param name="Yw">The y coordinate in world space.</param>
		/// <returns>The y coordinate in screen space in dependency of current scaling.</returns>
		public double ScaleWorldToScreen_Y(double Yw)
		{
			double rel_y = 0;
			if(YScaling == EScalingType.eNormal)
			{
				rel_y = m_TheTransform.TransWorldToScreen_Y(Yw);
			}
			if(YScaling == EScalingType.eLog)
			{
				rel_y = m_TheTransform.TransLogWorldToScreen_Y(Yw);
			}
			return rel_y;
		}

	
		/// <summary>
		/// A function that determines whether scaling is active in ScaleTransofrm object and takes neccessary steps to calculate world x coordinates accordingly.
		/// </summary>
		/// <param name="Xs">The x coordinate in screen space.</param>
		/// <returns>The x coordinate in world space in dependency of current scaling.</returns>
		public double ScaleScreenToWorld_X(float Xs)
		{
			double Xw = 0;
			if(XScaling == EScalingType.eNormal)
			{
				Xw = m_TheTransform.TransScreenToWorld_X(Xs);
			}
			if(XScaling == EScalingType.eLog)
			{
				Xw = m_TheTransform.TransLogScreenToWorld_X(Xs);
			}
			return Xw;
		}	
		
		/// <summary>
		/// A function that determines whether scaling is active in ScaleTransofrm object and takes neccessary steps to calculate world y coordinates accordingly.
		/// </summary>
		/// <param name="Ys">The y coordinate in screen space.</param>
		/// <returns>The y coordinate in world space in dependency of current scaling.</returns>
		public double ScaleScreenToWorld_Y(float Ys)
		{
			double Yw = 0;
			if(YScaling == EScalingType.eNormal)
			{
				Yw = m_TheTransform.TransScreenToWorld_Y(Ys);
			}
			if(YScaling == EScalingType.eLog)
			{
				Yw = m_TheTransform.TransLogScreenToWorld_Y(Ys);
			}
			return Yw;
		}
		
	
		/// <summary>
		/// A function that determines whether scaling is active in ScaleTransofrm object and takes neccessary steps to calculate
		/// a screen x value from world x value accordingly.
		/// </summary>
		/// <param name="dXw">The length in world space.</param>
		/// <returns>A length in screen space in dependency of current scaling.</returns>
		public double ScaleWorldToScreenLength_DX(double dXw)
		{
			double dX = 0;
			if(XScaling == EScalingType.eNormal)
			{
				dX = m_TheTransform.TransWorldToScreenLenght_DX(dXw);
			}
			if(XScaling == EScalingType.eLog)
			{
				dX = m_TheTransform.TransLogWorldToScreenLenght_DX(dXw);
			}
			return dX;
		}	

		/// <summary>
		/// A function that determines whether scaling is active in ScaleTransofrm object and takes neccessary steps to calculate
		/// a screen y value from world y value accordingly.
		/// </summary>
		/// <param name="dYw">The length in world space.</param>
		/// <returns>A length in screen space in dependency of current scaling.</returns>
		public double ScaleWorldToScreenLength_DY(double dYw)
		{
			double dY = 0;
			if(YScaling == EScalingType.eNormal)
			{
				dY = m_TheTransform.TransWorldToScreenLenght_DY(dYw);
			}
			if(YScaling == EScalingType.eLog)
			{
				dY = m_TheTransform.TransLogWorldToScreenLenght_DY(dYw);
			}
			return dY;
		}	
		
		/// <summary>
		/// A function that determines whether scaling is active in ScaleTransofrm object and takes neccessary steps to calculate
		/// a world x value from screen x value accordingly.
		/// </summary>
		/// <param name="dXs">The length in screen space.</param>
		/// <returns>A world length in dependency of current scaling.</returns>
		public double ScaleScreenToWorldLength_DX(float dXs)
		{
			double dX = 0;
			if(XScaling == EScalingType.eNormal)
			{
				dX = m_TheTransform.TransScreenToWorldLenght_DX(dXs);
			}
			if(XScaling == EScalingType.eLog)
			{
				dX = m_TheTransform.TransLogScreenToWorldLenght_DX(dXs);
			}
			return dX;
		}	
		
		/// <summary>
		/// A function that determines whether scaling is active in ScaleTransofrm object and takes neccessary steps to calculate
		/// a world y value from screen y value accordingly.
		/// </summary>
		/// <param name="dYs">The length in screen space.</param>
		/// <returns>A world length in dependency of current scaling.</returns>
		public double ScaleScreenToWorldLength_DY(float dYs)
		{
			double dY = 0;
			if(YScaling == EScalingType.eNormal)
			{
				dY = m_TheTransform.TransScreenToWorldLenght_DY(dYs);
			}
			if(YScaling == EScalingType.eLog)
			{
				dY = m_TheTransform.TransLogScreenToWorldLenght_DY(dYs);
			}
			return dY;
		}

		#endregion

		#endregion

		#region IDrawable Members

		/// <summary>
		/// Obviously this function draws all contained graphics objects, provided the ChartView
		/// ScaleTransform object we hold exists.
		/// </summary>
		/// <param name="grfx">The Graphics object in a paint event.</param>
		public override void Draw(Graphics grfx) 
		{
			// The constructor always creates a transform, so this only returns early if a subclass
			// or caller has cleared it.
			if(m_TheTransform == null)
				return;

			RectangleF DrawArea = m_TheTransform.ChartArea;
			int count = m_GraphicsObjList.Count;
			// Line graphs receive the current marker and scaling settings on every paint before
			// anything is drawn.
			SetLineGraphProperties();

			// Children draw in list order, so later objects paint over earlier ones.
			for(int k = 0; k < count; k++)
			{
				ChartItem thisItem = (ChartItem)m_GraphicsObjList[k];
				thisItem.Draw(grfx);
			}
		}

		public override XYZBounds GetBounds()
		{
			// With no qualifying child, a default XYZBounds is returned unchanged.
			XYZBounds ret   = new XYZBounds();
			XYZBounds thisB = new XYZBounds();
			//flag to check if our first run
			bool bInitial = true;
			//evaluate world bounds from item list
			foreach(ChartItem thisItem in m_GraphicsObjList)
			{
				if(thisItem.HasAutoScaleProperties() && thisItem.ValidData)
				{
					thisB = thisItem.GetBounds();

					//set return value on first run
					if(bInitial)
					{
						ret = thisB;
						bInitial = false;
					}
					else //or correct values on later runs
						ret.CheckBounds(thisB);
				}
			}

			return ret;
		}

		public override bool HasAutoScaleProperties()
		{
			bool ret = false;
			int count = m_GraphicsObjList.Count;
			for(int k = 0; k < count; k++)
			{
				ChartItem thisItem = (ChartItem)m_GraphicsObjList[k];
				// Every child is queried, because || only short-circuits the call once ret is
				// true.
				ret = ret || thisItem.HasAutoScaleProperties();
			}

			return ret;
		}

		#endregion

		#region Properties

		public bool ShowLineGraphPoints
		{
			get
			{
				return m_ShowLineGraphPoints;
			}
			set
			{
				m_ShowLineGraphPoints = value;
			}
		}

		/// <summary>
		/// Holds the ScalingType for the x direction.
		/// </summary>
		public EScalingType XScaling
		{
			get
			{
				return m_eXScaling;
			}
			set
			{
				m_eXScaling = value;
			}
		}
		/// <summary>
		/// Holds the ScalingType for the y direction.
		/// </summary>
		public EScalingType YScaling
		{
			get
			{
				return m_eYScaling;
			}
			set
			{
				m_eYScaling = value;
			}
		}
		/// <summary>
		/// Holds the ScalingType for the z direction.
		/// </summary>
		public EScalingType ZScaling
		{
			get
			{
				return m_eZScaling;
			}
			set
			{
				m_eZScaling = value;
			}
		}
		
		/// <summary>
		/// The color of the background grid (if any)
		/// </summary>
		public Color GridColor
		{
			get
			{
				return m_GridColor;
			}
			set
			{
				m_GridColor = value;
			}
		}
		/// <summary>
		/// The background color of the chart.
		/// </summary>
		public Color BackColor
		{
			get
			{
				return m_BackColor;
			}
			set
			{
				m_BackColor = value;
			}
		}
		/// <summary>
		/// Determines whether the chart name is displayed
		/// </summary>
		public bool ShowDescText // display the description text?
		{
			// Always reports true, and assignments are ignored.
			get
			{
				return true;
			}
			set
			{
			}
		}
		/// <summary>
		/// Property for the desc font.
		/// </summary>
		public Font FontDescText // font of description text
		{
			get
			{
				return m_FontDescText;
			}
			set
			{
				m_FontDescText = value;
			}
		}

		#endregion
	}
}
