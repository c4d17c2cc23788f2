/*
 * Holds one dye's name, wavelengths, filter cube and other settings, which XmlSerializer writes as
 * attributes of a Dye element, plus optional excitation and emission spectra given as (wavelength,
 * intensity) points. GetExcitationIntensity and GetEmissionIntensity both pass their spectrum to
 * GetIntensity, which interpolates linearly between the two points around a wavelength. Clone
 * copies the spectrum arrays, so the copy's graphs can change without touching the original's.
 */
using System;
using System.Drawing;
using System.Xml.Serialization;


namespace CommonDataStructures.Dyes
{
	/// <summary>
	/// Représentation d' une couleur propre à la LSM. Ces couleurs sont compatibles 
	///	avec les filtres de microscope choisis. Le spectre d' excitation et d' émission
	///	est défini en terme de points(longeur d' onde; intensité normalisée) afin 
	///	de permettre de tenir compte de ces caractéristiques lors des simulations.
	/// </summary>
	[Serializable, XmlRoot("Dye")]
	public class Dye
	{
 		/// <summary>
 		/// Fluorochrome and display colour have no public property, so XmlSerializer, which handles
 		/// only public members, neither writes nor reads them.
 		/// </summary>
 		private int			m_Fluorochrome;
		private string		m_Name;
		private string		m_Fullname;
		private int			m_DisplayColour;
		private int			m_Excitation;
		private int			m_Emission;
		private string		m_Cube;
		private string		m_Comment;
		private int			m_Predefined;
		private string		m_ContrastingMethod;
		private DateTime	m_Date;

		/// <summary>
		/// Both spectra start as null, and GetIntensity then gives 0 for every wavelength.
		/// </summary>
		private PointF[] m_excitationGraph = null;
		private PointF[] m_emissionGraph = null;

		/// <summary>
		/// The points must be ordered by ascending X for the search to work. Example with points
		/// (500, 0.2) and (510, 0.6) and wavelength 505: i stops at 1, j steps back to 0, and the
		/// result is 0.2 + 0.4 * 5 / 10 = 0.4.
		/// </summary>
		private float GetIntensity( int wavelength, PointF[] graph )
		{
			float rc = 0;

			// Seek the two closest points and interpolate

			if( null != graph && 0 < graph.Length )
			{
				// A wavelength outside the first and last points gives 0 rather than an
				// extrapolated value; both ends are compared after truncating X to int.
				if( (int)graph[0].X <= wavelength &&
					(int)graph[graph.Length - 1].X >= wavelength )
				{
					int i = 0;

					while( i < graph.Length && (int)graph[i].X < wavelength )
						++i;

					int j = i;
					while( 0 < j && (int)graph[j].X > wavelength )
						--j;

					// j equals i only when the point at i truncates exactly to the wavelength, so
					// its Y is returned as is; otherwise the two X values differ and the division
					// cannot be by zero.
					if( j == i )
						rc = graph[j].Y;
					else
						rc = graph[j].Y + ( ( graph[i].Y - graph[j].Y ) * ( wavelength - graph[j].X ) )
							/ ( graph[i].X - graph[j].X );
				}
			}

			return( rc );
		}

		/// <summary>
		/// Fills in fixed defaults and stamps the current local time; XmlSerializer needs this
		/// parameterless constructor to build the object before it sets the attributes.
		/// </summary>
		public Dye()
		{
			m_Fluorochrome = 666;
			m_Name = "octarine";
			m_Fullname = "octarine";
			m_DisplayColour = 0;
			m_Excitation = 666;
			m_Emission = 666;
			m_Cube = "none";
			m_Comment = "";
			m_Predefined = 0;
			m_ContrastingMethod = "";
			m_Date = DateTime.Now;
		}

		// when creating a new dye, we don´t need to specify the date,
		// but it is possible to do it when importing a dye (from the DLL) for instance.
		public Dye( int fluorochrome, string name, string fullname, int displayColour, int excitation, 
					int emission, string cube, string comment, int predefined, 
					string contrastingMethod )
		{
			m_Fluorochrome = fluorochrome;
			m_Name = name;
			m_Fullname = fullname;
			m_DisplayColour = displayColour;
			m_Excitation = excitation;
			m_Emission = emission;
			m_Cube = cube;
			m_Comment = comment;
			m_Predefined = predefined;
			m_ContrastingMethod = contrastingMethod;
			m_Date = DateTime.Now;
		}

		public Dye( int fluorochrome, string name, string fullname, int displayColour, int excitation, 
					int emission, string cube, string comment, int predefined, 
					string contrastingMethod, DateTime date ) 
		{
			m_Fluorochrome = fluorochrome;
			m_Name = name;
			m_Fullname = fullname;
			m_DisplayColour = displayColour;
			m_Excitation = excitation;
			m_Emission = emission;
			m_Cube = cube;
			m_Comment = comment;
			m_Predefined = predefined;
			m_ContrastingMethod = contrastingMethod;
			m_Date = date;
		}

		[XmlAttribute("Name")]
		public string Name
		{
			get{ return( m_Name ); }
			set{ m_Name = value; }
		}

		[XmlAttribute("Fullname")]
		public string Fullname
		{
			get{ return( m_Fullname ); }
			set{ m_Fullname = value; }
		}

		[XmlAttribute("Excitation")]
		public int Excitation
		{
			get{ return( m_Excitation ); }
			set{ m_Excitation = value; }
		}

		[XmlAttribute("Emission")]
		public int Emission
		{
			get{ return( m_Emission ); }
			set{ m_Emission = value; }
		}

		[XmlAttribute("Predefined")]
		public int Predefined
		{
			get{ return( m_Predefined ); }
			set{ m_Predefined = value; }
		}

		[XmlAttribute("Cube")]
		public string Cube
		{
			get{ return( m_Cube ); }
			set{ m_Cube = value; }
		}

		[XmlAttribute("Comment")]
		public string Comment
		{
			get{ return( m_Comment ); }
			set{ m_Comment = value; }
		}

		[XmlAttribute("ContrastingMethod")]
		public string ContrastingMethod
		{
			get { return( m_ContrastingMethod ); }
			set { m_ContrastingMethod = value; }
		}

		[XmlAttribute("Date")]
		public DateTime Date
		{
			get { return( m_Date ); }
			set { m_Date = value; }
		}

		public PointF[] ExcitationGraph
		{
			get { return( m_excitationGraph ); }
			set { m_excitationGraph = value; }
		}

		public PointF[] EmissionGraph
		{
			get { return( m_emissionGraph ); }
			set { m_emissionGraph = value; }
		}

		public Dye Clone()
		{
			// Fluorochrome and display colour are passed as 0, not copied, while the Date is kept.
			// PointF is a struct, so cloning the arrays copies every point.
			Dye rc = new Dye( 0, Name, Fullname, 0, Excitation, Emission, 
				              Cube, Comment, Predefined,
				              ContrastingMethod, Date );

			if( null != ExcitationGraph )
				rc.ExcitationGraph = (PointF[])ExcitationGraph.Clone();

			if( null != EmissionGraph )
				rc.EmissionGraph = (PointF[])EmissionGraph.Clone();

			return( rc );
		}
		public override string ToString()
		{
			return( Name );
		}

		public float GetEmissionIntensity( int wavelength )
		{
			return( GetIntensity( wavelength, EmissionGraph ) );
		}

		public float GetExcitationIntensity( int wavelength )
		{
			return( GetIntensity( wavelength, ExcitationGraph ) );
		}
	}
}
