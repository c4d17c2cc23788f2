/*
 * Keeps one shared catalogue of dyes. The static instance builds a built-in default list first,
 * then replaces it with the dyes read from an XML file in the user settings folder, if that file
 * exists and can be read. A warning box is shown when the file is missing or unreadable. Two
 * collections are kept in step: a hashtable keyed by dye name for lookups, and a list that keeps
 * insertion order for AvailableDyes and saving. Every add or remove updates both collections.
 * Reset and loadDyesFromFile swap in fresh collections rather than editing the old ones.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Xml.Serialization;
using System.IO;
using VelmeTro.GUI;

namespace CommonDataStructures.Dyes
{
	/// <summary>
	/// Repository of dyes.
	/// This class is a singleton. 
	/// </summary>
	[XmlRoot("DyeRepository")]
	public class DyeRepository
	{
		// member
		const string dataFile = "Fluorochromes.xml";

		/// <summary>
		/// The static initialiser runs the private constructor once, so the file load and any
		/// warning dialog happen the first time the class is used.
		/// </summary>
		private static readonly DyeRepository m_Instance = new DyeRepository();
		public const string UNKNOWN_DYE_NAME = "Unknown";
		/// <summary>
		/// Keyed by the dye's Name. It must hold exactly the dyes in m_AvailableDyes, which is why
		/// AddDye makes names unique first.
		/// </summary>
		private Hashtable   m_DyeMap;
		private ArrayList	m_AvailableDyes;

	 
		// constructors
		private DyeRepository()
		{
			m_DyeMap = new Hashtable();
			m_AvailableDyes	= new ArrayList();
			// The defaults are built before the file is read, so they stay in place when the file
			// is missing or fails to load. A successful load replaces them completely.
			InitializeAvailableDyes();
			reloadfromfile();
		}

		private void reloadfromfile()
		{
			string cDir = AppEnvironment.GetUserSettingsPath();
			string Name = DyeRepository.dataFile;
			string fullPath= cDir+"\\"+Name;
			if (File.Exists(fullPath))
			{
				bool bResult;
				bResult = loadDyesFromFile(fullPath);
				// false comes only from an exception inside loadDyesFromFile, which has already
				// put the previous collections back.
				if (!bResult) 
				{//probably there is a file with wrong xml description
					string ErrMsg	= ResLibrary.ResObj.Instance.GetString("ID_DyeRepository_MessageBox1_Part1") + 
						" " + fullPath + 
						ResLibrary.ResObj.Instance.GetString("ID_DyeRepository_MessageBox1_Part2");
					RALVONOMessageBox.Show(ErrMsg, 
						ResLibrary.ResObj.Instance.GetString("ID_DyeRepository_MessageBox_Caption"), 
						System.Windows.Forms.MessageBoxButtons.OK, 
						System.Windows.Forms.MessageBoxIcon.Warning);
				}
			}
			else
			{
				// With no file, the built-in defaults stay in use.
				RALVONOMessageBox.Show(ResLibrary.ResObj.Instance.GetString("ID_DyeRepository_MessageBox2"), 
					ResLibrary.ResObj.Instance.GetString("ID_DyeRepository_MessageBox_Caption"), 
					System.Windows.Forms.MessageBoxButtons.OK, 
					System.Windows.Forms.MessageBoxIcon.Warning);
			}
		}


		/// <summary>
		/// Dyes keep this insertion order. Only DAPI and FITC are given curve arrays here; note
		/// that the overload takes the emission curve before the excitation curve.
		/// </summary>
		private void InitializeAvailableDyes()
		{
			AddDye(new Dye(1, "DAPI", "4',6-diamidino-2-phenylindole MCl", 16715265, 359, 461, "BGR", 
				"DNA, Q Banding", 1, "FLUO"), emDAPI(), exDAPI());
			AddDye(new Dye(2, "FITC", "fluorescein-5-isothiocyanate", 458497, 490, 520, "BGR", 
				"Proteins", 1, "FLUO"), emFITC(), exFITC());
			AddDye(new Dye(3, "Texas Red", "Texas Red-ovalbumim", 70655, 596, 620, "L4", 
				"Red fluorochrome used in CGH experiments", 1, "FLUO"));
			AddDye(new Dye(4, "Propidium iodide", "Propidium Iodide", 71935, 537, 617, "A", 
				"Red DNA counterstain", 1, "LUO"));
			AddDye(new Dye(5, "Cy2", "Cy2", 80639, 489, 506, "SC1", "Green cyanine dye", 1, "FLUO"));
			AddDye(new Dye(6, "Cy3", "Cy3", 33023, 550, 570, "SC2", "Orange cyanine dye", 1, "FLUO"));
			AddDye(new Dye(7, "Cy3.5", "Cy3.5", 1954803, 581, 596, "SC3", "Scarlet cyanine dye" 
				, 1, "FLUO"));
			AddDye(new Dye(8, "Cy5", "Cy5", 4194432, 649, 670, "SC4", "Far red cyanine dye", 1, "FLUO"));
			AddDye(new Dye(9, "Cy5.5", "Cy5.5", 128, 675, 694, "SC5", "Near Intra red cyanine dye"
				, 1, "FLUO"));
			AddDye(new Dye(11, "FITC G/R", "fluorescein-5-isothiocyanate", 65280, 490, 520, "G/R", 
				"Proteins", 1, "FLUO"));
			AddDye(new Dye(13, "FITC DualPass G/R", "fluorescein-5-isothiocyanate", 458497, 490, 520, 
				"G/R", "Proteins", 1, "FLUO"));
			AddDye(new Dye(14, "DsRed", "DsRed", 255, 558, 583, "DSR", "Red Fluorochrome", 1, "FLUO"));
			AddDye(new Dye(15, "YFP", "YFP", 65535, 514, 527, "YFP", "Yellow Fluorecent Protein", 
				1, "FLUO"));
			AddDye(new Dye(16, "GFP", "GFP", 32768, 489, 508, "GFP", "Green Fluorescent Protein", 
				1, "FLUO"));
			AddDye(new Dye(17, "CFP", "CFP", 16776960, 434, 477, "CFP", "Cyan Fluorescent Protein", 
				1, "FLUO"));
			AddDye(new Dye(19, "Y3", "Y3", 33023, 550, 570, "Y3", "Orange cyanine dye", 0, "FLUO"));
			AddDye (new Dye (21, "DAPI-BF", "DAPI-BF", 16715265, 359, 461, "A4", "DNA", 0, "FLUO"));
		}

		// helper functions
		private System.Drawing.PointF p(int x, int y)
		{
			return new System.Drawing.PointF(x,y);
		}

		/// <summary>
		/// x runs from 300 to 450 in steps of 10; y peaks at 99 at x = 360.
		/// </summary>
		private System.Drawing.PointF[] exDAPI()
		{
			System.Drawing.PointF[] graph = {
												 p(300, 61),
												 p(310, 40),
												 p(320, 58),
												 p(330, 77),
												 p(340, 90),
												 p(350, 97),
												 p(360, 99),
												 p(370, 89),
												 p(380, 69),
												 p(390, 40),
												 p(400, 13),
												 p(410, 4),
												 p(420, 1),
												 p(430, 0),
												 p(440, 0),
												 p(450, 0)
											 };
			return graph;
		}

		private System.Drawing.PointF[] emDAPI()
		{
			System.Drawing.PointF[] graph = {
												 p(380, 0),
												 p(390, 2),
												 p(400, 11),
												 p(410, 29),
												 p(420, 50),
												 p(430, 71),
												 p(440, 86),
												 p(450, 96),
												 p(460, 99),
												 p(470, 96),
												 p(480, 89),
												 p(490, 78),
												 p(500, 66),
												 p(510, 55),
												 p(520, 45),
												 p(530, 37),
												 p(540, 29),
												 p(550, 23),
												 p(560, 18),
												 p(570, 14),
												 p(580, 10),
												 p(590, 8)
											 };
			return graph;
		}

		private System.Drawing.PointF[] exFITC()
		{
			System.Drawing.PointF[] graph = {
												 p(300, 24),
												 p(310, 12),
												 p(320, 12),
												 p(330, 9),
												 p(340, 8),
												 p(350, 8),
												 p(360, 8),
												 p(370, 7),
												 p(380, 7),
												 p(390, 6),
												 p(400, 5),
												 p(410, 5),
												 p(420, 6),
												 p(430, 10),
												 p(440, 15),
												 p(450, 24),
												 p(460, 37),
												 p(470, 48),
												 p(480, 64),
												 p(490, 93),
												 p(500, 91),
												 p(510, 45),
												 p(520, 12),
												 p(530, 2),
												 p(540, 0),
												 p(550, 0),
												 p(560, 0),
												 p(570, 0),
												 p(580, 0),
												 p(590, 0),
												 p(600, 0),
												 p(610, 0),
												 p(620, 0),
												 p(630, 0),
												 p(640, 0),
												 p(650, 0)
											 };
			return graph;
		}

		private System.Drawing.PointF[] emFITC()
		{
			System.Drawing.PointF[] graph = {
												 p(480, 1),
												 p(490, 5),
												 p(500, 30),
												 p(510, 79),
												 p(520, 99),
												 p(530, 80),
												 p(540, 56),
												 p(550, 42),
												 p(560, 32),
												 p(570, 23),
												 p(580, 16),
												 p(590, 10),
												 p(600, 7),
												 p(610, 5),
												 p(620, 3),
												 p(630, 2),
												 p(640, 1),
												 p(650, 1),
												 p(660, 0),
												 p(670, 0)
											 };
			return graph;
		}


 

		// members
		public static DyeRepository Instance
		{
			get
			{
				return m_Instance;
			}
		}

		public Dye[] AvailableDyes
		{
			get
			{
				// A new array is built on every call, in insertion order, so resizing it does not
				// change the repository.
				return (Dye[]) m_AvailableDyes.ToArray(typeof(Dye));
			}
		}

		// operations

		/// <summary>
		/// Return dye with the name specified by <code>name</code>.
		/// If there is no dye with this name return null.
		/// </summary>
		/// <param name="name"> </param>
		/// <returns>Dye with specified name or null.</returns>
		public Dye GetDye(string name)
		{
			string s = UNKNOWN_DYE_NAME;
			// Both an empty name and an unknown name give null. A null name gets past the empty
			// check and reaches Hashtable.ContainsKey, which throws ArgumentNullException.
			if (name != String.Empty && m_DyeMap.ContainsKey(name))
			{
				s = name;
			}
			else
			{
				return null;
			}
			return (Dye)m_DyeMap[s];
		}

		public bool Exists( string name)
		{
			return name!=String.Empty && m_DyeMap.ContainsKey( name);
		}

		/// <summary>
		/// Removes the specified dye.
		/// </summary>
		/// <param name="dye"></param>
		public void RemoveDye(Dye dye)
		{
			// Removal is gated on the name. ArrayList.Remove then drops the first list element
			// that Equals the given dye.
			if (Exists(dye.Name))
			{
				m_AvailableDyes.Remove(dye);
				m_DyeMap.Remove(dye.Name);
			}
		}

		public void AddDye( Dye dye)
		{
			// The passed dye's Name is changed in place until it is free. For example, a second
			// "Cy3" becomes "Cy3_1", and a third becomes "Cy3_1_1".
			while( Exists( dye.Name))
			{
				dye.Name += "_1";
			}
			m_DyeMap.Add( dye.Name, dye);
			m_AvailableDyes.Add( dye);
		}

		public void AddDye( Dye dye, System.Drawing.PointF[] emGraph,
			System.Drawing.PointF[] exGraph)
		{
			// The dye is added before the graphs are attached, so any renaming has already
			// happened.
			AddDye( dye);
			dye.EmissionGraph = emGraph;
			dye.ExcitationGraph = exGraph;
		}

		// reset to default values
		public void Reset()
		{
			// Drops all dyes loaded from file or added later and rebuilds only the built-in list.
			// The file is neither re-read nor written.
			m_DyeMap = new Hashtable();
			m_AvailableDyes	= new ArrayList();
			InitializeAvailableDyes();
		}

		// serialize interface
		public bool loadDyesFromFile(String fullPath)
		{
			TextReader textWriter = new StreamReader(fullPath);
			// Keeps the current collections so that the catch block can restore them unchanged if
			// anything fails.
			Hashtable backUpdm = m_DyeMap;
			ArrayList backUpad = m_AvailableDyes;
			try
			{
				XmlSerializer serializer = new XmlSerializer(typeof(Dye[]));
				Dye[] dyes = (Dye[])serializer.Deserialize(textWriter);
				textWriter.Close();
				textWriter = null;
				// New collections make the file contents replace the current dyes rather than
				// merge with them. Duplicate names inside the file get "_1" suffixes through
				// AddDye.
				m_DyeMap = new Hashtable();
				m_AvailableDyes = new ArrayList();
				foreach (Dye dye in dyes)
				{
					AddDye(dye);
				}
				return true;
			}
			catch
			{
				// Any exception from deserialising or adding lands here. The repository goes back
				// to exactly its state before the call, and the caller sees false.
				m_DyeMap = backUpdm;
				m_AvailableDyes = backUpad;
				if (textWriter != null)
					textWriter.Close();
				return false;
			}
		}

		// serialize
		public bool saveDyesToFile(String fullPath)
		{
			// StreamWriter overwrites an existing file. The Dye[] written here is the same shape
			// that loadDyesFromFile reads back.
			TextWriter textWriter = new StreamWriter(fullPath);
			try
			{
				XmlSerializer serializer = new XmlSerializer(typeof(Dye[]));
				serializer.Serialize(textWriter, AvailableDyes);
				textWriter.Close();
				textWriter = null;
				return true;
			}
			catch
			{
				if (textWriter != null)
					textWriter.Close();
				return false;
			}
		}

		public PointF[] emptyGraph()
		{
			int min=300;
			int max=900;
			int step=10;
			int i;
			// (900 - 300) / 10 + 1 = 61 points, with x from 300 to 900 inclusive and every y zero.
			int len=1+(max-min)/step;
			PointF[] graph = new PointF[len];
			for(i=0;i<len;i++)
			{
				graph[i] = p(min + step * i,0);
			}
			return graph;
		}
	}
}
