using System;
using System.Collections;

namespace CommonDataStructures.SpectralDataBase
{
	/// <summary>
	/// Filters for a spectral database query: field name to the value the field must have.
	/// </summary>
	public class SpectrumQuery
	{
		private Hashtable m_Selection = new Hashtable();

		public Hashtable Selection
		{
			get { return m_Selection; }
		}

		/// <summary>
		/// Only spectra of this name.
		/// </summary>
		public void AddName(string Name)
		{
			m_Selection["Name"] = Name;
		}

		/// <summary>
		/// Only spectra of this type, stored as its number as Spectrum writes it.
		/// </summary>
		public void AddType(SpecrumType Type)
		{
			m_Selection["Type"] = ((int)Type).ToString(Spectrum.Culture);
		}
	}
}
