/*
 * Abstract base for drawable chart elements. It holds a ScaleTransform, an associated Control, a
 * visibility flag and a public parent link, and supplies empty virtual hooks for drawing and for
 * rebuilding drawing tools. GetBounds returns an empty XYZBounds by default. Dispose follows the
 * usual pattern: the public method calls the virtual overload with true and then suppresses
 * finalization.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ChartControl;

namespace ChartControl
{
	public abstract class ChartGraphicsObjectBase : System.IDisposable
	{
		protected ScaleTransform m_TheTransform;
		protected Control m_AsssociatedControl; 
		private bool m_bVisible = true; 
		public ChartGraphicsObjectBase m_Parent;

		public ChartGraphicsObjectBase()
		{
		}

		public virtual void Draw(Graphics grfx)
		{
		}

		protected virtual void UpdateDrawingTools()
		{
		}

		/// <summary>
		/// Defaults to false; derived items override it to report whether they take part in
		/// auto-scaling.
		/// </summary>
		public virtual bool HasAutoScaleProperties()
		{
			return false;
		}

		//---------------
		#region Public Properties

		public ScaleTransform TheTransform
		{
			get
			{
				return m_TheTransform;
			}
			set
			{
				m_TheTransform = value;
			}
		}
		
		public virtual XYZBounds GetBounds()
		{
			return new XYZBounds();
		}
		public Control AssociatedControl
		{
			set
			{
				m_AsssociatedControl = value;
			}
			get
			{
				return m_AsssociatedControl;
			}
		}
		public bool Visible
		{
			get
			{
				return m_bVisible;
			}
			set
			{
				m_bVisible = value;
			}
		}

		#endregion

		#region IDisposable Members

		public void Dispose()
		{
			Dispose(true);
			// Take yourself off the Finalization queue 
			// to prevent finalization code for this object
			// from executing a second time.

			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
		}

		#endregion
	}
}
