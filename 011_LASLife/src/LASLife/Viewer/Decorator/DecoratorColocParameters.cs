/*
 * Draws the colocalization filter settings in white over a scatterplot display. The two background
 * levels become an ellipse centred on the bottom-left corner. Each channel threshold becomes a
 * line that starts where it crosses that ellipse. Setting FilterParams repaints at once.
 */
using ParameterSet = ImageProcessing.ScatterplotFilter.ParameterSet;
using System;
using System.Drawing;

namespace LASLife.Viewer.Decorator
{
	/// <summary>
	/// Summary description for DecoratorColocParameters.
	/// </summary>
	public class DecoratorColocParameters : BDecorator
	{
		ParameterSet m_FilterParams;

		/// <summary>
		/// Standard constructor
		/// </summary>
		public DecoratorColocParameters(ViewerDisplayImage associatedControl)
			:base(associatedControl)
		{
			m_FilterParams = new ParameterSet();
		}
		/// <summary>
		/// A property that sets the Coloc filter parameter.
		/// </summary>
		public ParameterSet FilterParams
		{
			set
			{
				m_FilterParams = value;
				m_AssociatedControl.Invalidate();
				m_AssociatedControl.Update();
			}
		}

		/// <summary>
		/// Decorator draw callback.
		/// </summary>
		public override void OnDecoratorPaint(object sender, System.Drawing.Graphics g)
		{
			base.OnDecoratorPaint (sender, g);
			Pen pen=new Pen(Color.White,1f);
			// Background values are used as fractions of the control size, so 0.1 on a
			// 200-pixel-wide control gives a 20-pixel radius.
			double backgroundX = m_FilterParams.BackgroundChannel0 * m_AssociatedControl.Width;
			double backgroundY = m_FilterParams.BackgroundChannel1 * m_AssociatedControl.Height;
			
			Size diameter = new Size((int)(backgroundX*2),(int)(backgroundY*2));
			
			g.DrawEllipse(pen, -diameter.Width/2, m_AssociatedControl.Height-diameter.Height/2,  diameter.Width, diameter.Height);

			double m=0;
			// m is the x where the line y = ThresholdChannel0 * x, measured up from the
			// bottom-left corner, meets the ellipse. With both radii 20 and threshold 1 it is
			// about 14.1. A zero radius leaves m at 0, so the line starts at the corner.
			if(backgroundX!=0&&backgroundY!=0)
				m=backgroundX*backgroundY/Math.Sqrt(backgroundY*backgroundY+(m_FilterParams.ThresholdChannel0*m_FilterParams.ThresholdChannel0*backgroundX*backgroundX));
			g.DrawLine(pen,(int)m,(int)(m_AssociatedControl.Height-(int)(m_FilterParams.ThresholdChannel0*m)), m_AssociatedControl.Width, (int)((1f-m_FilterParams.ThresholdChannel0)*m_AssociatedControl.Height)); 
			
			double b=0;
			// b is the mirrored case: the height where x = ThresholdChannel1 * y meets the
			// ellipse; this line runs to the top edge.
			if(backgroundX!=0&&backgroundY!=0)
				b=backgroundX*backgroundY/Math.Sqrt(backgroundX*backgroundX+(m_FilterParams.ThresholdChannel1*m_FilterParams.ThresholdChannel1*backgroundY*backgroundY));
			g.DrawLine(pen, (int)(m_FilterParams.ThresholdChannel1*b)-1,m_AssociatedControl.Height-(int)(b), (int)(m_FilterParams.ThresholdChannel1*m_AssociatedControl.Width)-1,0 ); 
		}



	}
}
