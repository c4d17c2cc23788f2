/*
 * Wraps a DataBaseManager of spectrum entries, grouped into named namespaces, and turns its
 * entries into Spectrum objects. The constructor adds a licensed library namespace and a user
 * namespace, and re-adds the user namespace whenever a change-user-path message arrives. Dye
 * lookups build a SpectrumQuery, run it through Query and open the first matching key, while
 * GetNiceDisplayList and GetKeyFromNiceString convert between "namespace/name" display strings and
 * database keys.
 */
using System;
using System.Collections;
using CommonDataStructures.XMLDataBase;

namespace CommonDataStructures.SpectralDataBase 
{
	public class SpectralDataBase
	{
		/// <summary>
		/// Culture fixed to en-US with user overrides switched off, so formatting with it does not
		/// follow local settings.
		/// </summary>
		public static readonly System.Globalization.CultureInfo Culture = new System.Globalization.CultureInfo("en-US", false);

		private XMLDataBase.DataBaseManager m_DBM;

		private static readonly SpectralDataBase m_Instance = new SpectralDataBase();
		public SpectralDataBase()
		{
			m_DBM = new DataBaseManager("Spectrum","Name",".lsf");
			// add Alrinor library (but only for pro version)
			if(License.LicenseHelper.IsFreeVersion == false) {
				m_DBM.AddDataBase(AppEnvironment.GetAlrinorSpectralDatabasePath(),"Alrinor");
			}
			// add user library
			m_DBM.AddDataBase(AppEnvironment.GetUserSpectralDatabasePath(),"User");

			// register to change user path
			PostMessage_ChangeUserPath.GetHandler().Event += new SoftwarePatterns.PostMessageChangeHandler(UserPathChanged);
		}

		// reset the user path to the spectral database
		private void UserPathChanged(object source, SoftwarePatterns.PostMessageArgs e)
		{
			// remove old user data base manager
			m_DBM.RemoveDataBase("User");

			// add user library
			m_DBM.AddDataBase(AppEnvironment.GetUserSpectralDatabasePath(),"User");
		}

		public static SpectralDataBase Instance 
		{
			get {return m_Instance;}
		}
		public void AddDataBase(string Folder, string Namespace)
		{
			m_DBM.AddDataBase(Folder, Namespace);
		}
		public Hashtable Query(string Namespace, SpectrumQuery Query)
		{
			return m_DBM.Query(Namespace, Query.Selection);
		}
		public Spectrum Open(string Name)
		{
			DataBaseEntry Entry = m_DBM.Open(Name);
			return new Spectrum(Entry);
		}
		public Spectrum Open(string Namespace, string Name)
		{
			DataBaseEntry Entry = m_DBM.Open(Namespace, Name);
			return new Spectrum(Entry);
		}
		public Spectrum Create(string Namespace, string Name)
		{
			DataBaseEntry Entry = m_DBM.Create(Namespace, Name);
			return new Spectrum(Entry);
		}

		public Spectrum GetDye(string Name)
		{
			char[] seps = {'/'};
			// "ns/name" gives namespace ns and that name; a name without '/' is queried with an
			// empty namespace; with more than one '/' the parts past the second are dropped, so
			// "a/b/c" looks up b in a.
			string[] split = Name.Split(seps);
			string DNam = "";
			string DNames = "";
			int c = split.Length;
			if (c > 1) {
				DNames = split[0];
				DNam = split[1];
			} else  {
				DNam = Name;
			}

			SpectrumQuery SpecQuery = new SpectrumQuery();
			SpecQuery.AddName(DNam);
			SpecQuery.AddType(SpecrumType.Dye);

			Hashtable SpecTable = this.Query(DNames, SpecQuery);
			// Returns on the first key; Hashtable order is not defined, so with several matches
			// any one of them may come back, and no match gives null.
			foreach (string SpecStr in SpecTable.Keys) {
				Spectrum SpecData = Open(SpecStr);
				return SpecData;
			}
			return null;
		}

		/// <summary>
		/// Obsolete.
		/// </summary>
		public ArrayList GetAllDyeEmissions_Obsolete() 
		{
			ArrayList DList = new ArrayList();

			SpectrumQuery Q = new SpectrumQuery();
			Q.AddType(SpecrumType.Dye);
			Hashtable SpecList = this.Query("", Q);
			foreach (string SpecStr in SpecList.Keys) 
			{
				Spectrum SpecData = Open(SpecStr);
				DList.Add(SpecData);
			}
			return DList;
		}

		// get the namespaces available in the dye database
		public ArrayList GetAllNamespaces()
		{
			return m_DBM.GetAllNamespaces();
		}

		// return an ArrayList containing the available names
		public ArrayList GetNiceDisplayList()
		{
			ArrayList namespaceList = GetAllNamespaces();
			ArrayList displayList = new ArrayList();
			foreach (string nspace in namespaceList) {
				SpectrumQuery Q = new SpectrumQuery();
				Q.AddType(SpecrumType.Dye);
				Hashtable SpecList = this.Query(nspace, Q);
				// Iterates Values, the display names, while GetDye and GetKeyFromNiceString use
				// Keys; the sorted list mixes entries from all namespaces.
				foreach (string specn in SpecList.Values) {
					displayList.Add(nspace + "/" + specn);
				}
			}
			displayList.Sort();
			return displayList;
		}

		// <summary>
		//  Return the key for the given nice name.
		//  Series name is given otherwise we can search for a different name.
		// </summary>
		public string GetKeyFromNiceString(string NiceString)
		{
			string keyString = "";
			int i;
			i = NiceString.IndexOf("/");
			// Splits at the first '/'; a string with no '/', or one that starts with '/', returns
			// the empty key, as does a query with no match.
			if (i > 0) {
				string nspace = NiceString.Substring(0, i);
				string dName = NiceString.Remove(0, i + 1);
				SpectrumQuery Q = new SpectrumQuery();
				Q.AddType(SpecrumType.Dye);
				Q.AddName(dName);
				Hashtable SpecList = Instance.Query(nspace, Q);
				if (SpecList.Count > 0) {
					foreach (string SpecData in SpecList.Keys) {
						keyString = SpecData;
						break;
					}
				}
			}
			return keyString;
		}
	}
}
