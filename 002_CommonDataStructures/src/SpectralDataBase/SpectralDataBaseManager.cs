using System;

namespace CommonDataStructures
{
	/// <summary>
	/// Gives the application access to the dye spectra of the spectral database.
	/// This class is a singleton.
	/// </summary>
	public class SpectralDataBaseManager
	{
		private static readonly SpectralDataBaseManager m_Instance = new SpectralDataBaseManager();

		/// <summary>
		/// The name under which the dye database program publishes its window.
		/// </summary>
		private static readonly string m_sDyeDatabaseWndName = "DyeDatabase";

		private LMSRoutedInterfacesWrapper.Interface_Window m_DyeDatabaseWnd;

		private SpectralDataBaseManager()
		{
		}

		public static SpectralDataBaseManager Instance
		{
			get {return m_Instance;}
		}

		/// <summary>
		/// The window of the dye database program, while RequestDyeDBAccess has reached it; null
		/// when the program does not answer.
		/// </summary>
		public LMSRoutedInterfacesWrapper.Interface_Window DyeDatabaseWnd
		{
			get {return m_DyeDatabaseWnd;}
		}

		/// <summary>
		/// Reaches the window of the dye database program, or finds again that it still answers;
		/// DyeDatabaseWnd is null afterwards when the program does not answer.
		/// </summary>
		public void RequestDyeDBAccess()
		{
			if (m_DyeDatabaseWnd == null)
				m_DyeDatabaseWnd = new LMSRoutedInterfacesWrapper.Interface_Window(m_sDyeDatabaseWndName);
			if (!m_DyeDatabaseWnd.Connect())
			{
				m_DyeDatabaseWnd.Dispose();
				m_DyeDatabaseWnd = null;
			}
		}

		/// <summary>
		/// Returns the emission (Emission true) or excitation spectrum of the dye as a
		/// DataContainerGraph, which the caller disposes. Name is "Namespace/Name" or a bare name,
		/// as SpectralDataBase.GetDye takes it. Returns null when the database holds no such dye
		/// or the dye has no points for that spectrum.
		/// </summary>
		public IGraph GetSpectrum(string Name, bool Emission)
		{
			SpectralDataBase.Spectrum Dye = SpectralDataBase.SpectralDataBase.Instance.GetDye(Name);
			if (Dye == null)
				return null;
			try
			{
				IGraph Graph = Emission ? Dye.EmissionGraph : Dye.ExcitationGraph;
				if (Graph.Count == 0)
					return null;
				return new DataContainerGraph(Graph);
			}
			finally
			{
				Dye.Dispose();
			}
		}
	}
}
