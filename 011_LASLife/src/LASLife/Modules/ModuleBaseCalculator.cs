/*
 * Keeps the channel and ROI selection lists of a calculator control panel in step with the main
 * quantification result. The constructor takes the collection's main result, registers an observer
 * on that result's subject entry, calls the virtual InitModule, and then builds the selection
 * lists once. When the observer fires for a change of that entry, the lists are rebuilt and
 * derived panels are told through OnChannelROIConfigChanged. Other notifications go to OnUpdate.
 * Setting SortType to a new value also rebuilds the lists.
 */
using System ;
using System.Windows.Forms ;
using System.Collections ;

using VelmeTro.GUI ;
using TaldeVel ;
using SoftwarePatterns ;
using CommonDataStructures ;
using Quantification ;

namespace LASLife.Modules 
{
	/// <summary>
	/// This is the base module for our multiple calculator  control pannels.
	/// It holds all the members shared with all the derived calculators.
	/// </summary>
	public class ModuleBaseCalculator : VelmeTro.GUI.LMSControlPanel 
	{
		//
		// Protected member variables
		//
		protected Quantification.QuantificationResultsCollection m_ResultsCollection		= null ;
		protected SoftwarePatterns.IObserver					 m_Observer						= null ;
		protected Quantification.QuantificationResults			 m_Results						= null ;
		/// <summary>
		/// Read by FindROIChannelSelection, which expects int keys 0, 1, 2 and so on, each holding
		/// a selector Hashtable.
		/// </summary>
		protected System.Collections.Hashtable					 m_MainSelections				= new System.Collections.Hashtable() ;
		/// <summary>
		/// Maps a generated selection name to its selector map; which entries it holds depends on
		/// m_eCalcSort.
		/// </summary>
		protected System.Collections.SortedList					 m_ROIChannelSelections			= new System.Collections.SortedList() ;
		protected System.Collections.SortedList					 m_ChannelSelections			= new System.Collections.SortedList() ;
		/// <summary>
		/// Keyed by the generated ROI name; m_ChannelSelections, by contrast, is keyed by the raw
		/// channel string.
		/// </summary>
		protected System.Collections.SortedList					 m_ROISelections				= new System.Collections.SortedList() ;
		protected Quantification.ECalculationSort				 m_eCalcSort					= ECalculationSort.eFree ;

		/// <summary>
		/// This method is the constructor.
		/// It creates a observer, so we can react on selection changes.
		/// </summary>
		/// <param name="ResultsCollection">The ResultsCollection object</param>
		public ModuleBaseCalculator ( Quantification.QuantificationResultsCollection ResultsCollection )
		{
			// InitModule is called from this base constructor, so a derived override runs before
			// the derived constructor body and cannot rely on fields that body sets.
			m_ResultsCollection	= ResultsCollection ;
			// m_Results is the source from which every selection list below is built.
			m_Results			= m_ResultsCollection.MainQuantResult as Quantification.QuantificationResults ;

			// build the observer
			string strSubjectName	= this.GetType ( ).ToString ( ) ;
			// The observer is named after the runtime type, so each derived calculator class
			// registers under its own name.
			m_Observer				= SoftwarePatterns.SubjectManager.CreateObserver ( strSubjectName ) ;
			m_Observer.UpdateEvent	+= new SoftwarePatterns.ObserverUpdateHandler ( OnUpdateObserver ) ;
			m_Observer.Register ( m_ResultsCollection.MainQuantResult.SubjectEntry ) ;

			// create and initialize the modules
			InitModule ( ) ;
			// then force the first creation and filling of the channel/ROI selection
			UpdateChannelROICombinations ( ) ;
		}

		protected virtual void InitModule ( )
		{
			this.Text	= "" ;
			this.Name	= "ModuleBaseCalculator" ;
		}

		private void OnUpdateObserver ( object sender, System.EventArgs e )
		{
			// A change of the main result's entry means the available channels and ROIs may
			// differ, so the lists are rebuilt instead of forwarding the event.
			if ( m_Observer.HasEntryChanged ( m_ResultsCollection.MainQuantResult.SubjectEntry ) )
			{
				// notify the derived calculator module always when the selection of the results changes
				UpdateChannelROICombinations ( ) ;
				// Returning here means OnUpdate is not called for this notification.
				return ;
			}

			OnUpdate ( sender, e ) ;
		}

		protected virtual void OnChannelROIConfigChanged ( )
		{}

		protected virtual void OnUpdate ( object sender, System.EventArgs e )
		{}

		protected override void Dispose ( bool disposing )
		{
			// Nulling the field after disposing lets Dispose run again without disposing the
			// observer twice.
			if ( m_Observer != null )
			{
				m_Observer.Dispose ( ) ;
				m_Observer = null ;
			}
			base.Dispose ( disposing ) ;
		}

		protected void UpdateChannelROICombinations ( )
		{
			// Any exception is only traced, so the lists may be left partly filled and
			// OnChannelROIConfigChanged is not called.
			try 
			{
				m_ROIChannelSelections.Clear ( ) ;
				switch ( m_eCalcSort ) 
				{
					case ECalculationSort.eFree :
						System.Collections.ArrayList ResultObjects = m_Results.GetAllResultObjects ( ) ;
						foreach ( ResultObject ResObj in ResultObjects )
						{
							// Only graph result objects count, and those from the calculator named
							// "Fit" are excluded; when two objects give the same name, the first
							// one is kept.
							if ( ( ResObj.Object as IGraph != null ) && ( ResObj.CalculatorName.CompareTo ( "Fit" ) != 0 ) ) 
							{
								string strName = QuantifySelectionInfo.CreateName ( ResObj.SelectorMap ) ;
								if ( m_ROIChannelSelections.ContainsKey ( strName ) == false   ) 
									m_ROIChannelSelections.Add ( strName, ResObj.SelectorMap ) ;
							}
						}
						break ;

					case ECalculationSort.CHANNELBASED :
						System.Collections.ArrayList Channels = m_Results.GetSelectorPossibilities ( "Channels" ) ;
						foreach ( string strChannel in Channels )
						{
							System.Collections.Hashtable ChannelSelection = new System.Collections.Hashtable ( ) ;
							ChannelSelection.Add ( "Channels", strChannel ) ;
							string strName = QuantifySelectionInfo.CreateName ( ChannelSelection ) ;   
							m_ROIChannelSelections.Add ( strName, ChannelSelection ) ;
						}
						break ;

					case ECalculationSort.ROIBASED :
						System.Collections.ArrayList ROIs = m_Results.GetSelectorPossibilities ( "ROIs" ) ;
						foreach ( string strROI in ROIs )
						{
							System.Collections.Hashtable ROISelection = new System.Collections.Hashtable ( ) ;
							ROISelection.Add ( "ROIs", strROI ) ;
							string strName = QuantifySelectionInfo.CreateName ( ROISelection ) ;
							m_ROIChannelSelections.Add ( strName, ROISelection ) ;
						}
						break ;
				}

				// The plain ROI and channel lists are rebuilt whatever the sort type is.
				CreateROISelection ( ) ;
				CreateChannelSelection ( ) ;

				OnChannelROIConfigChanged ( ) ;
			}
			catch (  Exception ex ) 
			{
				DebugTracer Tracer = new DebugTracer ( ) ;
				Tracer.Write ( ex.Message ) ;
				Tracer.Trace ( ) ;
			}
		}

		private void CreateROISelection ( )
		{
			m_ROISelections.Clear ( ) ;
			System.Collections.ArrayList ROIs = m_Results.GetSelectorPossibilities ( "ROIs" ) ;
			foreach ( string strROI in ROIs	)
			{
				System.Collections.Hashtable ROISelection = new System.Collections.Hashtable ( ) ;
				ROISelection.Add ( "ROIs", strROI ) ;
				string strName = QuantifySelectionInfo.CreateName ( ROISelection ) ;
				if ( m_ROISelections.ContainsKey ( strName ) == false ) 
					m_ROISelections.Add ( strName, ROISelection ) ;
			}
		}

		private void CreateChannelSelection ( )
		{
			m_ChannelSelections.Clear ( ) ;
			System.Collections.ArrayList Channels = m_Results.GetSelectorPossibilities ( "Channels" ) ;
			foreach ( string strChannel in Channels	)
			{
				System.Collections.Hashtable ChannelSelection = new System.Collections.Hashtable ( ) ;
				ChannelSelection.Add ( "Channels", strChannel ) ;
				string strName = QuantifySelectionInfo.CreateName ( ChannelSelection ) ;
				if ( m_ChannelSelections.ContainsKey ( strName ) == false ) 
					m_ChannelSelections.Add ( strChannel, ChannelSelection ) ;
			}

		}

		protected bool FindROIChannelSelection ( Hashtable TestSelection, ref int selectedIndex )
		{
			bool bFound = false ;
			// Only indices from 0 to Count-1 are probed; keys outside that range are never
			// reached.
			for ( int MainSelectionIdx = 0 ; MainSelectionIdx < m_MainSelections.Count ; MainSelectionIdx++ ) 
			{
				if ( m_MainSelections.ContainsKey ( MainSelectionIdx ) ) 
				{
					Hashtable MainSelectValue = m_MainSelections [ MainSelectionIdx ] as Hashtable ;
					if ( MainSelectValue != null ) 
					{
						// Candidates must have as many selectors as the test map. Each key of the
						// candidate that the test also has is compared after RemoveID, and a match
						// needs at least one shared key with all shared keys equal. Example:
						// candidate {ROIs:a, Channels:b} and test {ROIs:a, Time:t} share one equal
						// key, so they match.
						if ( MainSelectValue.Count == TestSelection.Count ) 
						{
							bool bPossibleMatch		= true ;
							int	 nMatchingSelectors = 0 ;
							foreach ( DictionaryEntry Entry in MainSelectValue ) 
							{
								if ( TestSelection.ContainsKey ( Entry.Key ) )
								{
									string SelectionWithoutID = QuantifySelectionInfo.RemoveID ( TestSelection [ Entry.Key ] as string ) ;
									string ValueWithoutID = QuantifySelectionInfo.RemoveID ( Entry.Value as string ) ;
									bPossibleMatch &= ( ValueWithoutID.CompareTo ( SelectionWithoutID ) == 0 ) ;
									nMatchingSelectors ++ ;
								}
						
							}
							bFound |= ( nMatchingSelectors > 0 ) ? bPossibleMatch : false ;
						}

						if ( bFound ) 
						{
							// The first matching index wins; when nothing matches, selectedIndex
							// is left unchanged and false is returned.
							selectedIndex = MainSelectionIdx ;
							return bFound ;
						}
					}
				}
			}

			return bFound ;
		}

		protected Quantification.QuantificationResults FindResultObjects ( string resultName, System.Collections.ArrayList ResultObjectList )
		{
			// Results are scanned in the order the collection returns them; only those with an
			// "ROIs" selector and exactly the given name qualify.
			System.Collections.ArrayList ExistingResults = m_ResultsCollection.GetExistingQuantificationResultsByOrder ( ) ;
			for ( int Index = 0 ; Index < ExistingResults.Count ; Index++ ) 
			{
				Quantification.QuantificationResults Result = ExistingResults [ Index ] as Quantification.QuantificationResults ;
				if ( true == Result.Selectors.Contains ( "ROIs" ) ) 
				{
					if ( Result.Name.CompareTo ( resultName ) == 0 ) 
					{
						System.Collections.ArrayList AllResultObjects = Result.GetAllResultObjects ( ) ;
						foreach ( Quantification.ResultObject ResObj in AllResultObjects ) 
							ResultObjectList.Add ( ResObj ) ;
						return Result ;
					}
				}
			}
			// When no result qualifies, the list is not touched and null is returned.
			return null;
		}
		
		public Quantification.ECalculationSort SortType 
		{
			get { return m_eCalcSort ; }
			set 
			{ 
				// Assigning the current value does nothing, so no rebuild and no
				// OnChannelROIConfigChanged call follow.
				if ( value != m_eCalcSort )
				{
					m_eCalcSort = value ;
					UpdateChannelROICombinations ( ) ;
				}
			}
		}
	}
}
