/*
 * Converts chart coordinates between screen pixels and user (world) values, either linearly or in
 * base-10 logarithmic form per axis, and projects a z axis obliquely onto the screen. Callers set
 * the world ranges with SetWorldCoordinates and the screen geometry through Origin and the
 * EndPoint fields. Each public conversion recomputes its scale factors from those current values,
 * so both must be set before converting. Scale factors hold world units (or decades) per pixel.
 * When a factor cannot be computed, the methods return 1, or a zero point or array, instead of
 * throwing.
 */
using System;
using System.Drawing;

namespace ChartControl 
{
	//Diese Klasse ermöglicht das Umrechnen von Bildschirmkoordinaten in Angaben im 
	//Benutzerkoordinatensystem (Windowing-System)
	
	public class ScaleTransform 
	{
		//user coordinates definition
		public double		m_xmin;
		public double		m_xmax;		
		public double		m_ymin;
		public double		m_ymax;
		public double		m_zmin;
		public double		m_zmax;

		//scaling factors
		double				m_dZScaleFactor;
		/// <summary>
		/// World units per screen pixel for each axis, rewritten by CalculateScalingFactor on every
		/// conversion.
		/// </summary>
		double				m_dYScaleFactor;
		double				m_dXScaleFactor;

		//base10 logarithmic scaling factors
		double				m_dXLogScaleFactor;
		/// <summary>
		/// Decades per screen pixel, set only when the matching log range is positive and the axis
		/// has length.
		/// </summary>
		double				m_dYLogScaleFactor;

		RectangleF			m_ChartArea;
		/// <summary>
		/// Screen direction of the z axis in radians; the default π/4 draws z at 45° toward the
		/// upper right.
		/// </summary>
		double				m_Alpha = Math.PI/4;		//3D Projektionswinkel

		/// <summary>
		/// Screen point to which (xmin, ymin) maps; every x, y and z conversion is measured from
		/// here.
		/// </summary>
		public PointF 		m_Origin;					//x- und y-Werte = 0
		/// <summary>
		/// Only the X of EndPoint_X, the Y of EndPoint_Y and the distance to EndPoint_Z are read,
		/// through the Length properties.
		/// </summary>
		public PointF		EndPoint_X;					//in Bildschirmkoordinaten
		public PointF		EndPoint_Y;					//in Bildschirmkoordinaten
		public PointF		EndPoint_Z;					//in Bildschirmkoordinaten

		/// <summary>
		/// The z range stays 0..0 until SetWorldCoordinates supplies zmin&lt;zmax. All screen
		/// points start at (0,0), so Length_X is 0 and conversions return their fallback values
		/// until the geometry is set.
		/// </summary>
		public ScaleTransform()
		{
			m_xmin=0;
			m_xmax=100;
			m_ymin=0;
			m_ymax=100;
			// just to initialize them...
			m_Origin = EndPoint_X = EndPoint_Y = EndPoint_Z = new PointF(0, 0);
		}
			
		/// <summary>
		/// Each axis pair is taken only when min&lt;max; for example (5,5) or (10,0) is ignored and
		/// the previous range is kept without error.
		/// </summary>
		public void SetWorldCoordinates(double xmin, double xmax, double ymin, double ymax, double zmin, double zmax)
		{
			if(xmin<xmax)
			{
				m_xmin=xmin;
				m_xmax=xmax;
			}
			if(ymin<ymax)
			{
				m_ymin=ymin;
				m_ymax=ymax;
			}
			if(zmin<zmax)
			{
				m_zmin=zmin;
				m_zmax=zmax;
			}
		}
		//Scaling respectively zoom factors (relation eyes <-> world)
		private bool CalculateScalingFactor ()
		{
			m_dXScaleFactor=1;
			m_dYScaleFactor=1;
			m_dZScaleFactor=1;
			// X and y must both succeed or the method returns false. Example: x range 0..100 over
			// 400 px gives 0.25 units per pixel.
			if ((m_xmax-m_xmin)>0 && Length_X>0)
				m_dXScaleFactor = (m_xmax-m_xmin)/Length_X;
			else
				return false;

			if ((m_ymax-m_ymin)>0 && Length_Y>0)
				m_dYScaleFactor = (m_ymax-m_ymin)/Length_Y;
			else
				return false;

			// A failed z check leaves the z factor at 1 and still returns true, so 2D charts work
			// without a z range.
			if ((m_zmax-m_zmin)>0 && Length_Z>0)				
				m_dZScaleFactor = (m_zmax-m_zmin)/Length_Z;

			return true;
		}

		//Scaling respectively zoom factors (relation eyes <-> world)
		private bool CalculateLogXScalingFactor ()
		{
			// Both bounds must be positive because Log10 is undefined otherwise. Example: 1..1000
			// over 300 px is 3 decades, giving 0.01 decades per pixel.
			if (Length_X >0 && m_xmax>0 && m_xmin>0)
			{ 
				double logWidth = Math.Log10(m_xmax) - Math.Log10(m_xmin);
				m_dXLogScaleFactor = logWidth / Length_X;
				return true;
			}
			else
				return false;
		}

		//Scaling respectively zoom factors (relation eyes <-> world)
		private bool CalculateLogYScalingFactor ()
		{
			if (Length_Y >0 && m_ymax>0 && m_ymin>0)
			{ 
				double logWidth = Math.Log10(m_ymax) - Math.Log10(m_ymin);
				m_dYLogScaleFactor = logWidth / Length_Y;
				return true;
			}
			else
				return false;
		}

		//Signalwerte vom Fenster berechnen (Signalraum)
		public double TransScreenToWorld_X(float Xs) 
		{
			if (this.CalculateScalingFactor ()==true) 
			{
				// m_Origin.X corresponds to xmin
				double Xw;
				// Example: Origin.X=50, xmin=0, factor 0.25 and Xs=250 give 0+200*0.25=50.
				Xw = m_xmin + ((Xs-m_Origin.X) * m_dXScaleFactor);	
				return Xw;	
			}
			else
				return 1;
			
		}

		public double TransLogScreenToWorld_X(float Xs) 
		{
			double Xw = 1;
			if (this.CalculateLogXScalingFactor ()==true) 
			{
				// Example: range 1..1000 at 0.01 decades per pixel, 150 px right of the origin
				// gives 10^1.5, about 31.6.
				double logWidth = Math.Log10(m_xmin) + ((Xs-this.Origin.X) * m_dXLogScaleFactor);
				Xw = System.Math.Pow(10.0, logWidth);
			}
			return Xw;	
			
		}

		public double TransScreenToWorld_Y(float Ys) 
		{
			if (this.CalculateScalingFactor ()==true) 
			{
				// m_Origin.Y corresponds to ymin
				double Yw;              						
				// The subtraction is reversed because screen y grows downward while world y grows
				// upward.
				Yw = m_ymin + ((m_Origin.Y-Ys) * m_dYScaleFactor);	
				return Yw;	
			}
			else
				return 1;
			
		}

		public double TransLogScreenToWorld_Y(float Ys) 
		{
			double Yw = 1;
			if (this.CalculateLogYScalingFactor ()==true) 
			{
				double logWidth = Math.Log10(m_ymin) + ((m_Origin.Y-Ys) * m_dYLogScaleFactor);
				Yw = System.Math.Pow(10.0, logWidth);
			}
			return Yw;	
			
		}

		public double TransScreenToWorld_Z(PointF Zs) 
		{
			if (this.CalculateScalingFactor ()==true) 
			{
				// m_Origin.Z corresponds to zmin
				double ZsVectorLanght, Zw;
				// Only the distance from the origin counts and direction is ignored, so the result
				// is never below zmin.
				ZsVectorLanght = CalcVectorLength (this.m_Origin, Zs);	
				Zw = m_zmin + (ZsVectorLanght * m_dZScaleFactor);	
				return Zw;	
			}
			else
				return 1;
			
		}

		//Fensterwerte vom Signal berechnen (Bildschirmraum)
		public PointF TransWorldToScreen_Z(double Zw) 
		{
			// Stays (0,0) when the factors fail; the Point converts implicitly to PointF.
			PointF		ptPoint = new Point(0, 0);
			if (this.CalculateScalingFactor ()==true) 
			{
				// The pixel length is split along AlphaZ. At π/4, 100 px becomes about (+70.7,
				// −70.7) from the origin.
				double	dScreenLength = (Zw - m_zmin)/m_dZScaleFactor;
				double dXOffset = dScreenLength * Math.Cos(m_Alpha);
				double dYOffset = dScreenLength * Math.Sin(m_Alpha);
				//Y-Koordinate muß hier abgezogen werden, um 3D-Effekt zu erzielen 
				ptPoint.X = (float)dXOffset + Origin.X;
				ptPoint.Y = (float)- dYOffset+Origin.Y;
			}
			return ptPoint;
			
		}

		public double TransWorldToScreen_X(double Xw ) 
		{
			if (this.CalculateScalingFactor ()==true) 
			{
				double Xs;
				Xs = (Origin.X + (Xw-m_xmin) / m_dXScaleFactor);	
				return Xs;	
			}
			else
				return 1;
			
		}

		public double TransLogWorldToScreen_X(double Xw) 
		{
			if (this.CalculateLogXScalingFactor () ==true) 
			{
				// Values of zero or below have no logarithm and map to screen x 0.
				if (Xw>0d) // logdomain x<=0
				{
					double result = Origin.X + (Math.Log10(Xw)-Math.Log10(m_xmin)) / m_dXLogScaleFactor;
					return result;
				}
				else
					return 0d;
			}
			else
				return 1;
			
		}

		public double TransWorldToScreen_Y(double Yw) 
		{
			if (this.CalculateScalingFactor ()==true) 
			{
				double Ys;
				// Inverse of TransScreenToWorld_Y: ymin lands on Origin.Y and larger values move
				// up the screen.
				Ys = (m_Origin.Y- (Yw-m_ymin) / m_dYScaleFactor);	
				return Ys;	
			}
			else
				return 1;
			
		}

		public double TransLogWorldToScreen_Y(double Yw) 
		{
			if (this.CalculateLogYScalingFactor () ==true) 
			{
				// Values of zero or below map onto the origin line.
				if (Yw>0d) 
				{
					double result = m_Origin.Y - ( Math.Log10(Yw)-Math.Log10(m_ymin)) / m_dYLogScaleFactor;
					return result;
				}
				else
					return m_Origin.Y;	// log(0) not defined
			}
			else
				return 1;
			
		}

		//Fenster- und Signalabstände in den beiden möglichen Richtungen berechnen
		public double TransWorldToScreenLenght_DX(double dXw) 
		{
			if (this.CalculateScalingFactor ()==true) 
			{
				// A length has no origin offset and no sign flip for y, so it can be used for
				// widths and heights alike.
				double dXs = dXw / (m_dXScaleFactor);
				return dXs;	
			}
			else
				return 1;
		}

		// logarithmic scaling of x-axis
		public double TransLogWorldToScreenLenght_DX(double dXw) 
		{
			// Divides the decade count by the log factor computed in
			// CalculateLogXScalingFactor.
			if (this.CalculateLogXScalingFactor ()==true) 
			{
				// The argument acts as a ratio. For example, 10 is one decade, which gives 100 px
				// at 0.01 decades per pixel.
				double dXs = Math.Log10(dXw) / (m_dXLogScaleFactor);
				return dXs;	
			}
			else
				return 1;
		}

		public double TransWorldToScreenLenght_DY(double dYw) 
		{
			if (this.CalculateScalingFactor ()==true) 
			{
				double dYs = dYw / (m_dYScaleFactor);
				return dYs;	
			}
			else
				return 1;
		}

		public double TransLogWorldToScreenLenght_DY(double dYw) 
		{
			if (this.CalculateLogYScalingFactor ()==true) 
			{
				// Example: ratio 100 is 2 decades, which gives 200 px at 0.01 decades per pixel.
				double dYs = Math.Log10(dYw) / (m_dYLogScaleFactor);
				return dYs;	
			}
			else
				return 1;
		}

		public double TransScreenToWorldLenght_DX(double dXs) 
		{
			if (this.CalculateScalingFactor ()==true) 
			{
				double dXw = dXs * (m_dXScaleFactor);
				return dXw;	
			}
			else
				return 1;
		}

		public double TransLogScreenToWorldLenght_DX(double dXs) 
		{
			// m_dXLogScaleFactor is recomputed from the current x range before it is used.
			if (this.CalculateLogXScalingFactor ()==true) 
			{
				// The result is in decades, not a world ratio; 10 raised to it gives the ratio.
				double dXw = dXs * (m_dXLogScaleFactor);
				return dXw;	
			}
			else
				return 1;
		}
		
		public double TransScreenToWorldLenght_DY(double dYs) 
		{
			if (this.CalculateScalingFactor ()==true) 
			{
				double dYw = dYs * (m_dYScaleFactor);
				return dYw;	
			}
			else
				return 1;
		}

		public double TransLogScreenToWorldLenght_DY(double dYs) 
		{
			if (this.CalculateLogYScalingFactor ()==true) 
			{
				double dYw = dYs * (m_dYLogScaleFactor);
				return dYw;	
			}
			else
				return 1;
		}

		public PointF TransScreenToWorld(PointF point)
		{
			// Each coordinate recomputes the factors on its own; a failure yields 1 for that
			// coordinate.
			return new PointF(0, 0) { X = (float)this.TransScreenToWorld_X(point.X),
				Y = (float)this.TransScreenToWorld_Y(point.Y)};
		}

		public PointF TransWorldToScreen(PointF point)
		{
			return new PointF(0, 0) { X = (float)this.TransWorldToScreen_X(point.X),
				Y = (float)this.TransWorldToScreen_Y(point.Y)};
		}

		public PointF[] TransWorldToScreen(PointF[] points)
		{
			// The output matches the input length, and entries stay (0,0) if the factors fail. The
			// formulas repeat TransWorldToScreen_X/_Y so the factors are computed once per array.
			PointF[] result = new PointF[points.GetLength(0)];
			if (this.CalculateScalingFactor () ==true) 
			{
				for (int i =0; i<points.Length; i++) 
				{
					PointF point = points[i];
					result[i].X = (float)(m_Origin.X + (point.X-m_xmin) / m_dXScaleFactor);
					result[i].Y = (float)(m_Origin.Y - (point.Y-m_ymin) / m_dYScaleFactor);
				}
			}
			return result;
		}

		public PointF[] TransLogWorldToScreen(PointF[] points)
		{
			PointF[] result = new PointF[points.GetLength(0)];
			// Both the x and the y log factors are recomputed from the current ranges here.
			if (this.CalculateLogXScalingFactor () ==true && this.CalculateLogYScalingFactor () ==true) 
			{
				for (int i=0; i<points.Length; i++) 
				{
					PointF point = points[i];
					// Values of zero or below are not filtered here; Log10 returns −Infinity or
					// NaN for them.
					result[i].X = (float)(m_Origin.X + (Math.Log10(point.X)-Math.Log10(m_xmin)) / m_dXLogScaleFactor);
					result[i].Y = (float)(m_Origin.Y - (Math.Log10(point.Y)-Math.Log10(m_ymin)) / m_dYLogScaleFactor);
				}
			}
			return result;
		}

		/// <summary>
		/// Linear x and y from the 2D conversion are shifted by the oblique z offset, in the same
		/// way as TransWorldToScreen_Z.
		/// </summary>
		public PointF TransWorldToScreen(XYZPoint point)
		{
			PointF result = new PointF(0, 0);
			if (this.CalculateScalingFactor () ==true) 
			{
				double	dScreenLength = (point.Z - m_zmin)/m_dZScaleFactor;
				double dXOffset = dScreenLength * Math.Cos(m_Alpha);
				double dYOffset = dScreenLength * Math.Sin(m_Alpha);
				//Y-Koordinate muß hier abgezogen werden, um 3D-Effekt zu erzielen 
				result.X = (float)TransWorldToScreen_X(point.X);
				result.X += (float)dXOffset;
				result.Y = (float)this.TransWorldToScreen_Y(point.Y);
				result.Y -= (float)dYOffset;
			}
			return result;
		}
		/// <summary>
		/// Radians. It is read on each z conversion, so changes apply immediately.
		/// </summary>
		public double AlphaZ
		{
			get
			{
				return m_Alpha;
			}
			set
			{
				m_Alpha = value;
			}
		}

		/// <summary>
		/// Only stored; no conversion in this class reads it.
		/// </summary>
		public RectangleF ChartArea
		{
			get
			{
				return m_ChartArea;
			}
			set
			{
				m_ChartArea = value;
			}
		}

		//Bildschirlängen auf den x,y- und z-Achsen berechnen
		//Berechnung der Ausdehnung im lokalen(!) Koordinatensystem 

		
		//Origin.y ist Startpunkt (0/0) des 2.Quadranten und EndPoint.y ist der Endpunkt  
		public double Length_Y
		{
			get
			{
				// The absolute value makes the length independent of whether EndPoint_Y lies above
				// or below the origin.
				return Math.Abs(EndPoint_Y.Y - Origin.Y);
			}
		}

		public double Length_X
		{
			get
			{
				return Math.Abs(EndPoint_X.X - Origin.X);
			}
		}

		public double Length_Z
		{
			get
			{
				// Euclidean distance from Origin to EndPoint_Z, because the z axis runs
				// diagonally.
				return Math.Sqrt( Math.Pow(EndPoint_Z.X - Origin.X, 2) + Math.Pow(EndPoint_Z.Y - Origin.Y, 2) );
			}
		}

		//Vektorlängen berechnen ( für Signal- und Bildschirmraum gleich)
		//Berechnung im Fenster in diesem Fall
		
		private double CalcVectorLength(PointF Origin, PointF CurPoint)
		{
			// Same formula as Length_Z, applied to any point. TransScreenToWorld_Z uses it to turn
			// a screen point into a distance along z.
			return Math.Sqrt( Math.Pow((CurPoint.X - Origin.X), 2) + Math.Pow((CurPoint.Y - Origin.Y), 2) );
		}

		public PointF Origin
		{
			
			get
			{
				return m_Origin;
			}
			set
			{
				m_Origin = value;
			}
		}
	}
}
