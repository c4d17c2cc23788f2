using System;
using System.Windows.Forms;
using SoftwarePatterns; 
using CommonDataStructures.SISystem;
using CommonDataStructures;
using VelmeTro.GUI;

namespace Quantification
{
	/// <summary>
	/// Summary description for ChartScrollManager.
	/// </summary>
	public class QuantificationChartScrollManager: IDisposable
	{
		/// <summary>
		/// Positions are mapped linearly onto 0..Int32.MaxValue so a double world range fits the
		/// integer scrollbar.
		/// </summary>
		protected LMSHScrollBar m_HScroll;

		protected double m_AbsMin, m_AbsMax, m_Min, m_Max, m_dRange;
		protected double m_WorldStart,m_WorldEnd;
		protected IObserver m_Observer;
		protected ITSubjectEntry<GlobalChartDimensions> m_GlobalScrollData;
		public event EventHandler EventScrollDataChanged;

		protected LMSQuantity m_Quantity;
 
		private void CreateObserver()
		{
			m_Observer= SubjectManager.CreateObserver("QuantificationChartScrollManager");
			m_Observer.UpdateEvent+=new ObserverUpdateHandler(Update);
			m_Observer.Register(m_GlobalScrollData);

 
		}
	 

		/// <summary>
		/// constructor
		/// </summary>
		public QuantificationChartScrollManager()
		{
		}
		/// <summary>
		/// constructor
		/// </summary>
		/// <param name="scrollbar">the scrollbar to operate on</param>
		public QuantificationChartScrollManager(LMSHScrollBar scrollbar, ITSubjectEntry<GlobalChartDimensions> GlobalScrollData)
		{
			m_HScroll				= scrollbar;
			// A maximum of Int32.MaxValue gives the finest integer step; every position conversion
			// below divides or multiplies by this value.
			m_HScroll.Maximum	= Int32.MaxValue;
			m_HScroll.Minimum	= 0;
			m_Quantity			= new LMSQuantity();

		
			m_HScroll.Visible	= false;

			m_HScroll.Scroll	+=new ScrollEventHandler(this.OnHScroll);
			
			m_GlobalScrollData	= GlobalScrollData;

			// The observer is registered before the first SetRanges, so later changes to the
			// shared view range reach Update.
			CreateObserver();
			GlobalChartDimensions gcd = (GlobalChartDimensions)m_GlobalScrollData.Get();
			SetRanges(gcd.GlobalXMin,gcd.GlobalXMax,gcd.ViewXMin,gcd.ViewXMax);
			// Publishes the stored start position once, kept within the absolute range that the
			// scrollbar spans, so the shared view is set from the stored view width right away.
			SetPos(Math.Min(Math.Max(gcd.ViewXMin, m_AbsMin), m_AbsMax));
			CheckScroll(m_HScroll.Value);
		}
		/// <summary>
		/// indicate a scroll value has been changed
		/// </summary>
		public class ScrollEventArgs: EventArgs
		{
			public ScrollEventArgs()
			{
			}
			public double Start;
			public double End;
		}
		public void SetRanges(double AbsMin,double AbsMax,double min,double max)
		{
			try
			{
				// Skips all work when nothing changed; this also stops the loop where CheckScroll
				// sets the shared entry, the observer calls back, and SetRanges runs again.
				if(m_AbsMin != AbsMin || m_AbsMax !=AbsMax || m_Min != min || m_Max != max)
				{


					double range = AbsMax - AbsMin;
					// A zero-width absolute range is treated as width 1 so the division below
					// cannot yield infinity or NaN.
					if(range == 0)
						range = 1;

					int pageSize; 
					// The thumb size is the fraction of the absolute range that is visible, in
					// scrollbar units. Example: view 0..25 of 0..100 gives 0.25 * Int32.MaxValue.
					pageSize = (int)(((max - min)/range)*m_HScroll.Maximum);
					if(m_HScroll.SmallChange >= pageSize)
					{
						m_HScroll.SmallChange=1;
					}
					m_HScroll.LargeChange = pageSize;
					// The arrow step is a twentieth of the page.
					m_HScroll.SmallChange = (pageSize/20);

					// if the whole range is scrolled we do not have to show the scrollbar at all
					double exp = m_Quantity.GetNiceExponent(AbsMax-AbsMin);
					// Both widths are rounded to three significant digits before comparing, so
					// tiny floating point differences between view and absolute width do not show
					// the bar. Example: a width of 0.012345 with exponent -2 becomes 1.2345, then
					// 123, then 0.0123.
					double absoluteWidth = (AbsMax-AbsMin)*Math.Pow(10,-exp);
					absoluteWidth = absoluteWidth*Math.Pow(10,2);
					absoluteWidth = (int)(absoluteWidth+0.5);
					absoluteWidth*= Math.Pow(10,-2);
					absoluteWidth *= Math.Pow(10,exp);


					exp = m_Quantity.GetNiceExponent(max-min);
					double visibleWidth = (max-min)*Math.Pow(10,-exp);
					visibleWidth = visibleWidth*Math.Pow(10,2);
					visibleWidth = (int)(visibleWidth+0.5);
					visibleWidth*= Math.Pow(10,-2);
					visibleWidth *= Math.Pow(10,exp);


					// The bar is hidden once the view covers the whole absolute range at that
					// precision.
					if(visibleWidth>= absoluteWidth)
					{
						m_HScroll.Visible = false;
					}
					else
					{
						m_HScroll.Visible = true;
					}



					// The cached values are updated only after success; if an exception is
					// swallowed, the next call with the same values tries again.
					m_AbsMin = AbsMin;
					m_AbsMax = AbsMax;
					m_Min = min;
					m_Max = max;

				}







			}
			catch
			{
			}
			return;
		}

		public void SetPos(double WStart)
		{


			double range = m_AbsMax - m_AbsMin;
			if(range == 0)
				range = 1;
			// Inverse of the mapping in CheckScroll: a world start equal to the absolute minimum
			// gives 0.
			m_HScroll.Value= (int)(((WStart-m_AbsMin)/range)* m_HScroll.Maximum);

			return;


		}
		/// <summary>
		/// called when the user scrolled the scroll bar
		/// </summary>
		/// <param name="sender">caller</param>
		/// <param name="e">arguments</param>
		private void OnHScroll(object sender,System.Windows.Forms.ScrollEventArgs e)
		{
			CheckScroll(e.NewValue);
		}

		/// <summary>
		/// check the scroll value
		/// </summary>
		/// <param name="NewValue">the new value</param>
		private void CheckScroll(int NewValue)
		{
			GlobalChartDimensions gcd = (GlobalChartDimensions)m_GlobalScrollData.Get();
			try
			{

				double range = m_AbsMax- m_AbsMin;
				if(range == 0)
					range = 1;
				double wmax = gcd.ViewXMax;
				double wmin = gcd.ViewXMin;

				// Maps the scrollbar value back to world units; the view width stays m_Max -
				// m_Min, so scrolling only moves the window.
				m_WorldStart = ((((double)NewValue)/(double)m_HScroll.Maximum) *range)+ m_AbsMin;
				m_WorldEnd = m_WorldStart + (m_Max-m_Min);

				if(EventScrollDataChanged!=null)
				{
					ScrollEventArgs sea = new ScrollEventArgs();
					sea.Start = m_WorldStart;
					sea.End = m_WorldEnd;
					EventScrollDataChanged(this,sea);
				}


				gcd.ViewXMin=m_WorldStart;
				gcd.ViewXMax=m_WorldEnd;


				// Writing the shared entry notifies the other observers; the local Update then
				// finds the ranges unchanged and does not scroll again.
				m_GlobalScrollData.Set(gcd);
				m_Observer.Update();

			}
			catch
			{
			}


			return;
		}

		/// <summary>
		/// called when the external scrolling value has changed
		/// </summary>
		/// <param name="source">caller</param>
		/// <param name="e">arguments</param>
		private void Update(object source, EventArgs e)
		{
			if(m_Observer.HasEntryChanged(m_GlobalScrollData))
			{
				GlobalChartDimensions gcd = (GlobalChartDimensions)m_GlobalScrollData.Get();

				// Ranges are set before the position so the thumb size and visibility match the
				// new view.
				SetRanges(gcd.GlobalXMin,gcd.GlobalXMax,gcd.ViewXMin,gcd.ViewXMax);
				
				SetPos(gcd.ViewXMin);

			}
		}

		/// <summary>
		/// clean up function 
		/// </summary>
		public void Dispose()
		{

			if(m_Observer != null)
			{
				m_Observer.Dispose();
				m_Observer=null;
			}
 
		}

	}
}
