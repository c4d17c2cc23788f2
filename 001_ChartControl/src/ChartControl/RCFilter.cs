namespace ChartControl
{
	using System;
	using System.Drawing;

	#region Complex class
	/// <summary>
	/// Summary description for Complex.\
	/// Implements a Complex class which can instantiate complex numbers
	/// </summary>
	public class Complex
	{
		public Complex()
		{
			Re = 0;
			Im = 0;
		}	
		public Complex( double Real, double Imag )
		{
			Re = Real;
			Im = Imag;
		}
		/// <summary>
		/// Returns the modulus sqrt(Re² + Im²).
		/// </summary>
		public double Abs()
		{	
			//return the abs of a Complex number
			double absZ = Math.Sqrt( Math.Pow(Re, 2) + Math.Pow(Im, 2) );
			return absZ;
		}
		/// <summary>
		/// Returns the conjugate divided by |z|², so a zero value yields NaN parts.
		/// </summary>
		public Complex Invers()
		{
			//reciprocal of the complex number
			Complex logInv = new Complex();
			logInv.Re = Re/(Math.Pow(Re, 2) + Math.Pow(Im, 2));
			logInv.Im = -1*Im/(Math.Pow(Re, 2) + Math.Pow(Im, 2));
			return logInv;
		}
		public Complex Add( Complex a )
		{
			Complex sum = new Complex();
			sum.Re = Re + a.Re;
			sum.Im = Im + a.Im;
			return sum;
		}
		static public Complex operator + (Complex a, Complex b)
		{
			Complex temp = new Complex(a.Re + b.Re, a.Im + b.Im);
			return temp;
		}
		
		public Complex Sub( Complex a )
		{
			Complex sum = new Complex();
			sum.Re = Re - a.Re;
			sum.Im = Im - a.Im;
			return sum;
		}
		static public Complex operator - (Complex a, Complex b)
		{
			Complex temp = new Complex(a.Re - b.Re, a.Im - b.Im);
			return temp;
		}

		public Complex Multiply( Complex a)
		{
			//multiply two complex numbers
			Complex pro = new Complex();
			pro.Re = Re*a.Re - Im*a.Im;
			pro.Im = Re*a.Im + Im*a.Re;
			return pro;
		}
		static public Complex operator * (Complex a, Complex b)
		{
			Complex c = new Complex( a.Re*b.Re - a.Im*b.Im, a.Re*b.Im + a.Im*b.Re);
			return c;
		}

		public Complex Divide( Complex a )
		{
			//divide this complex by defining complex a
			Complex quo = new Complex();
			Complex loga = new Complex();
			loga = a.Invers();
			quo = Multiply( loga );
			return quo;
		}
		static public Complex operator / (Complex a, Complex b)
		{
			Complex c = new Complex();
			Complex logb = new Complex();
			logb = b.Invers();
			c = a * logb;
			return c;
		}
		public double Re;
		public double Im;
	}
	#endregion

	/// <summary>
	/// The RCFilter class computes the transfer function of a low-pass filter
	/// </summary>
	public class RCFilter : LineGraph
	{
		/// <summary>
		/// Amplification scales the magnitude of the result. Resistance and Capacity set the corner
		/// frequency, which is 1/(2πRC).
		/// </summary>
		public RCFilter( double fstart, double fstop,
			double Amplification, double Resistance, double Capacity )
			: base()
		{
			m_R =Resistance;
			m_C = Capacity;
			m_A = Amplification;
			m_fStart = fstart;
			m_fStop = fstop;
		}

		public override void Draw( Graphics grfx )
		{
			base.Draw( grfx );
		}

		public override void PrivateCalcGraph()
		{
			// calculate the logarithmic span from m_fstop and m_fstart
			// and set the number of data points
			double logspan = Math.Log10( m_fStop ) - Math.Log10( m_fStart );
			// Ten samples per decade. Example: 10 Hz to 10 kHz gives a span of 3, so 30 steps and
			// 31 points.
			int n = (int)( 10 * logspan );
			m_nCount =  n + 1;
			m_DataPoints = new PointF[ m_nCount ];
			m_PixelDataPoints = new PointF[ m_nCount ];

			// calculate the actual data points logarithmically
			double logvalue = Math.Log10( m_fStart );
			for( int i = 0; i<m_nCount; i++ )
			{
				// val = f in Hz
				double val = Math.Pow( 10, logvalue );
				// fCalc is the angular frequency
				double fCalc = 2 * Math.PI * val;
				
				// Calculate complex num = ( -i /( wC ) ) 
				Complex Num;
				Complex denom = new Complex();
				Num = new Complex();
				Complex Gain = new Complex();
				Num.Im = - 1/( fCalc * m_C );
				Num.Re = 0;
				denom.Re = m_R;
				denom.Im = Num.Im;
				// Computes Xc/(R + Xc) with Xc = −j/(ωC), which is the voltage divider across the
				// capacitor, so |Gain| = 1/√(1+(ωRC)²).
				Gain = Num / denom;
				m_DataPoints[i].X = (float) val;
				m_DataPoints[i].Y = (float) Gain.Abs() * (float) m_A; // the transfer function of the RC filter
				// Steps by a tenth of a decade, which matches the point count above.
				logvalue += 0.1;
			}
		}
		public override bool HasAutoScaleProperties()
		{
			return true;
		}

		private double m_fStart;
		private double m_fStop;
		private double m_R;
		private double m_C;
		private double m_A;
	}
}
