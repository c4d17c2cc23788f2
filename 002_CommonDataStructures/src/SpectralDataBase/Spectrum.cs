using System;
using System.Globalization;
using System.Xml;
using System.Collections;
using CommonDataStructures.XMLDataBase;

namespace CommonDataStructures.SpectralDataBase
{
	/// <summary>
	/// XML-Text representation of a spectrum. It contains the two graphs excitation and emission.
	/// </summary>
	public class Spectrum : IDisposable
	{
		/// <summary>
		/// Written to the Version attribute; a new import case in CheckDataVersion belongs with any
		/// increase.
		/// </summary>
		const int m_FileVersion = 1;
		/// <summary>
		/// Fixed culture without user overrides, so numbers and dates are written and read the same
		/// way on every machine.
		/// </summary>
		public static readonly CultureInfo Culture = new CultureInfo("en-US", false);
		DataBaseEntry m_Entry;

		public Spectrum(DataBaseEntry Entry)
		{
			m_Entry = Entry;
			CheckDataVersion();		//Import from old file version if necessary
		}

		~Spectrum()
		{
			try{Dispose(false);}
			catch{}
		}
		#region IDisposable Member

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		/// <summary>
		/// This function is only allowed to be called by our dispose method
		/// </summary>
		/// <param name="bDisposing"></param>
		public void Dispose(bool bDisposing)
		{
			m_Entry.Release();
		}
		#endregion

		private void ImportFromVersion0()
		{
			XmlElement Data = m_Entry.GetDataElement();
			if(Data.ChildNodes.Count == 0)
				return;

			// Pairs are collected first because moving them into the new element while enumerating
			// Data would change the collection being iterated.
			ArrayList Pairs = new ArrayList();
			foreach(XmlElement Pair in Data)
				if(Pair.Name.CompareTo("Pair") == 0)
					Pairs.Add(Pair);
			XmlElement Emm = Data.OwnerDocument.CreateElement("Emission");
			foreach(XmlElement Pair in Pairs)
				Emm.AppendChild(Pair);
			// Any non-Pair children and any attributes of the data element are dropped here.
			Data.RemoveAll();
			Data.AppendChild(Emm);
		}

		/// <summary>
		/// Check if the version in the xml file is the latest version if not
		/// The data is converted to the newest version
		/// </summary>
		private void CheckDataVersion()
		{
			string sFileVersion = m_Entry.GetAttribute("Version");
			bool bImported = false;
			int Version = 0;
			if(sFileVersion == null || sFileVersion.Length == 0)
			{
				Version = 0;	//version 0 is for xml files without any version
				bImported = true;
			}
			else
				try
				{
					Version = int.Parse(sFileVersion, Culture);
					// Files marked with a newer version than this code knows are left untouched.
					bImported = Version < m_FileVersion;
				}
				catch {Version = -1; bImported = true;}	//damaged version attribute --> retry import and destroy damaged attribute
			//import version xml file
			if(bImported)
			{
				switch(Version)
				{
					case 0:
						ImportFromVersion0();
						break;
				}

				//set version if the file was in an old version this will set the current version

				m_Entry.SetAttribute("Version", m_FileVersion.ToString());
			}
		}

		/// <summary>
		/// Reloads the data from the xml file 
		/// </summary>
		public void Reload()
		{
			m_Entry.Reload();
		}

		#region Properties
		public string Name
		{
			get
			{
				return m_Entry.GetAttribute("Name");
			}
			set
			{
				m_Entry.SetAttribute("Name", value);
			}
		}

		public string FullName
		{
			get
			{
				return m_Entry.GetAttribute("FullName");
			}
			set
			{
				m_Entry.SetAttribute("FullName", value);
			}
		}

		public string DataBaseName
		{
			get
			{
				return m_Entry.DataBaseName;
			}
			set
			{
				m_Entry.DataBaseName = value;
			}
		}

		public string Comment
		{
			get
			{
				return m_Entry.GetAttribute("Comment");
			}
			set
			{
				m_Entry.SetAttribute("Comment", value);
			}
		}

		public DateTime Date
		{
			get
			{
				// A missing or unparsable date yields the current time instead of throwing.
				try
				{
					return DateTime.Parse(m_Entry.GetAttribute("Date"), Culture);
				}
				catch
				{
					return DateTime.Now;
				}
			}
			set
			{
				m_Entry.SetAttribute("Date", value.ToString(Culture));
			}
		}

		public SpecrumType Type
		{
			get
			{
				// Throws if the attribute is absent or not an integer.
				return (SpecrumType)int.Parse(m_Entry.GetAttribute("Type"), Culture);
			}
			set
			{
				m_Entry.SetAttribute("Type", ((int)value).ToString(Culture));
			}
		}

		public int Excitation
		{
			get
			{
				return int.Parse(m_Entry.GetAttribute("Excitation"), Culture);
			}
			set
			{
				m_Entry.SetAttribute("Excitation", value.ToString(Culture));
			}
		}

		public int Emission
		{
			get
			{
				return int.Parse(m_Entry.GetAttribute("Emission"), Culture);
			}
			set
			{
				m_Entry.SetAttribute("Emission", value.ToString(Culture));
			}
		}

		public string Cube
		{
			get
			{
				return m_Entry.GetAttribute("Cube");
			}
			set
			{
				m_Entry.SetAttribute("Cube", value);
			}
		}

		public string ContrastingMethod
		{
			get
			{
				return m_Entry.GetAttribute("ContrastingMethod");
			}
			set
			{
				m_Entry.SetAttribute("ContrastingMethod", value);
			}
		}

		public string Copyright
		{
			get
			{
				return m_Entry.GetAttribute("Copyright");
			}
			set
			{
				m_Entry.SetAttribute("Copyright", value);
			}
		}

		public string Creator
		{
			get
			{
				return m_Entry.GetAttribute("Creator");
			}
			set
			{
				m_Entry.SetAttribute("Creator", value);
			}
		}
		#endregion

		/// <summary>
		/// Saves the data to its xml file
		/// </summary>
		public void Save()
		{
			m_Entry.Save();
		}

		#region Graph support

		private XmlElement GetGraphElement(string Name, bool bCreate)
		{
			XmlElement Data = m_Entry.GetDataElement();
			XmlElement Graph = null;
			//search Graph XML element which contains the excitation or the emission data
			foreach(XmlElement el in Data)
				if(el.Name == Name)
				{
					Graph = el;
					break;
				}
			if(Graph == null)
			{
				if(bCreate)
				{
					Graph = Data.OwnerDocument.CreateElement(Name);
					Data.AppendChild(Graph);
				}
			}
			return Graph;
		}

		public void SetGraph(string Name, IGraph Graph)
		{
			XmlElement GraphElement = GetGraphElement(Name, true);
			if(GraphElement == null)	//should never happen
				return;
			// Clears the old pairs and any attributes on the graph element before refilling it.
			GraphElement.RemoveAll();

			//fill graph with new content
			uint nCount = Graph.Count;
			for(uint i = 0;i < nCount;i++)
			{
				XmlElement Pair = GraphElement.OwnerDocument.CreateElement("Pair");
				GraphElement.AppendChild(Pair);
				PhysicalGraphValue Val = Graph.GetPhysValAt(i);
				// Each pair stores the axis value as W and the intensity as I.
				Pair.SetAttribute("W", Val.AxisValue.ToString(Culture));
				Pair.SetAttribute("I", Val.Value.ToString(Culture));
			}
		}

        public IGraph GetGraph(string Name)
		{
			Axis W = new Axis();
			Graph I = new Graph(W);
			XmlElement GraphElement = GetGraphElement(Name, false);
			// A missing graph yields an empty graph rather than null.
			if(GraphElement == null)
				return I;

			foreach(XmlElement el in GraphElement)
				if(el.Name.CompareTo("Pair") == 0)
				{
					double wVal = double.Parse(el.GetAttribute("W"), Culture);
					double iVal = double.Parse(el.GetAttribute("I"), Culture);

					GraphValue Val = default(GraphValue);
					Val.AxisIndex = W.Add(wVal);
					Val.Value = iVal;
					I.Add(Val);
				}
			return I;
		}
		public IGraph EmissionGraph
		{
			get
			{
				return GetGraph("Emission");
			}
			set
			{
				SetGraph("Emission", value);
			}
		}
		public IGraph ExcitationGraph
		{
			get
			{
				return GetGraph("Excitation");
			}
			set
			{
				SetGraph("Excitation", value);
			}
		}
		#endregion

		public override string ToString() {return Name;}

		public void Destroy()
		{
			m_Entry.Destroy();
		}
	}
}
