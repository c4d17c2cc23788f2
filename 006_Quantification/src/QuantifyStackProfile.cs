/*
 * Manages stack profile quantification for the viewer's input. It works out which stack dimensions
 * a profile may run along, keeps the chosen working dimension inside that list, and switches the
 * CalculatorStackProfile between offline and online mode. A work-dimension validator reacts to
 * changes of the input element, working dimension, current acquisition image and calculation
 * enable. Its handler sets the offline/online flags, rebuilds StackDimensionArray, repairs the
 * working dimension and keeps the event marker manager alive only while offline. A pluggable
 * IQuantifyStackProfileDimFilter limits the offered dimensions. QuantifyLambdaChannelProfile is
 * its own filter and stores reference profiles through CalculatorMemorizer, pinning the dimension
 * once a reference is taken.
 */
using System;
using System.Diagnostics;
using System.Collections;

using SoftwarePatterns;
using ResLibrary;
using CommonDataStructures;
using TaldeVel;
using System.Collections.Generic;

namespace Quantification
{
	public class QuantifyStackProfile : IDisposable
	{
		protected SortedList m_StackProfileCalculationObservers = new SortedList();
		public SortedList StackProfileCalculationObservers
		{
			get
			{
				return m_StackProfileCalculationObservers;
			}
		}
		
		private CalculatorStackProfile m_Calculator;
	
		private QuantificationResultsCollection m_ResultCollection;
		public QuantificationResultsCollection ResultsCollection
		{
			get
			{
				return m_ResultCollection;
			}
		}

		private IValidator m_WorkDimValidator;
		private IValidator m_CalculationValidator; // specific validator for update of output

		#region For Stack Profile Result Tool
		private ITSubjectEntry<EStackProfileDimIdentifier[]> m_StackDimensionArray;
		private ITSubjectEntry<EStackProfileDimIdentifier> m_WorkingStackDimension;
		#endregion

		#region For Stack Profile GUI
		private ITSubjectEntryReadOnly<uint> m_AcquisitionCurrentDCImageID;
		#endregion
		private ITSubjectEntry<bool> m_OfflineCalcEnabled;
		private ITSubjectEntry<bool> m_OnlineCalcEnabled;

		#region Getter
		public ITSubjectEntry<int> CurrentImage
		{
			get
			{
				return m_ResourceInfo.ViewerCurrentImage;
			}
		}

		public ITSubjectEntry<int[] > ViewerDimPositions
		{
			get
			{
				return m_ResourceInfo.ViewerDimPositions;
			}
		}

		public ITSubjectEntry<ObjectChangeDescription> ROISet
		{
			get
			{
				return m_ResourceInfo.ROISetEntry;
			}
		}

		public ITSubjectEntry<EStackProfileDimIdentifier[]> StackDimensionArray
		{
			get
			{
				return m_StackDimensionArray;
			}
		}

		public ITSubjectEntry<EStackProfileDimIdentifier> WorkingStackDimension
		{
			get
			{
				return m_WorkingStackDimension;
			}
		}

		public QuantificationResults ROIChannelResults
		{
			get
			{
				return m_Calculator.Results;
			}
		}
		#endregion

		#region create. filling of extra WorkingLayer
		/// <summary>
		/// Decides which candidate dimensions SetStackDimensionArray keeps; the constructor
		/// replaces a null filter, so it is never null afterwards.
		/// </summary>
		protected IQuantifyStackProfileDimFilter m_DimFilter;
		protected ISubject m_Subject;
		protected CalculatorSourceData m_ResourceInfo;
		/// <summary>
		/// The same entry object is handed to the calculator in the constructor, so setting it
		/// through the PreventUpdate property reaches the calculator.
		/// </summary>
		private ITSubjectEntry<bool> m_PreventUpdate;
       

		public ITSubjectEntry<bool> PreventUpdate
		{
			get
			{
				return m_PreventUpdate;
			}
		}	
	

		#endregion create. filling of extra WorkingLayer


		public QuantifyStackProfile( CalculatorSourceData ResourceInfo , IQuantifyStackProfileDimFilter DimFilter, ITSubjectEntryReadOnly<uint> AcquisitionCurrentDCImageID )
		{
			// A null filter means every dimension is accepted.
			if( DimFilter == null )
			{
				DimFilter = new QuantifyStackProfileDimFilter_All();
			}

			m_DimFilter = DimFilter;
			m_Subject = SubjectManager.CreateSubject( "QuantifyStackProfile" );

			// Starts as an empty array and eDim_void, so the first CheckWorkingDimension has valid
			// values to compare.
			m_StackDimensionArray = m_Subject.CreateEntry<EStackProfileDimIdentifier[]>( "StackDimensionArray", new EStackProfileDimIdentifier[0] );
			m_WorkingStackDimension = m_Subject.CreateEntry<EStackProfileDimIdentifier>( "WorkingStackDimension", EStackProfileDimIdentifier.eDim_void );

			m_OfflineCalcEnabled = m_Subject.CreateEntry<bool>( "OfflineCalcEnabled", false );
			m_OnlineCalcEnabled = m_Subject.CreateEntry<bool>( "OnlineCalcEnabled", false );

			m_PreventUpdate  = m_Subject.CreateEntry<bool>("PreventUpdate",false);
			((ISubjectEntryReadOnly)m_OfflineCalcEnabled).TraceChangesInLogFile = true;

			m_AcquisitionCurrentDCImageID = AcquisitionCurrentDCImageID;
			m_ResourceInfo = ResourceInfo;

		    m_ResultCollection = new QuantificationResultsCollection();
			// Created here; CheckParentColection later disposes it in online mode and recreates it
			// in offline mode.
			m_EventMarkerManager = new QuantifyEventMarkerManager( m_ResultCollection );

			ArrayList names = new ArrayList();
			names.Add( "Channels" );
			names.Add( "ROIs" );
			// The live profile results are keyed by "Channels" and "ROIs"; the lambda subclass
			// passes the same "Stack Profile" string to Select to find them.
			QuantificationResults results = m_ResultCollection.CreateQuantificationResults( names );

			results.Name = "Stack Profile";

			// Setup a validator that watched certain input element and function 
			// parameters which may change while experiment is running.
			m_WorkDimValidator = SubjectManager.CreateValidator( "QuantifyStackProfileWorkDimValidator" );
			m_WorkDimValidator.UpdateEvent += new ObserverUpdateHandler(OnUpdateWorkDimValidator);
			// Set priority of validator directly before "normi" to be able to set parameters like normirange
			m_WorkDimValidator.Priority = m_WorkDimValidator.Priority-1 ;
			// Any change of these entries fires OnUpdateWorkDimValidator.
			m_WorkDimValidator.Register( m_ResourceInfo.ViewerInputElementID );
			m_WorkDimValidator.Register( m_WorkingStackDimension );

			m_WorkDimValidator.Register( m_AcquisitionCurrentDCImageID );
			if( m_ResourceInfo.CalculationEnabledEntry != null )
			{
				m_WorkDimValidator.Register( m_ResourceInfo.CalculationEnabledEntry );
			}

			m_CalculationValidator = SubjectManager.CreateValidator( "QuantifyStackProfileCalcValidator" );
			m_CalculationValidator.UpdateEvent += new ObserverUpdateHandler(OnValidateCalculationResults);
			m_CalculationValidator.Register( m_ResourceInfo.ViewerInputElementID );
			m_CalculationValidator.Register( m_ResultCollection.SubjectEntry );
			m_CalculationValidator.Register( m_ResultCollection.MainQuantResult.SubjectEntry );
			m_CalculationValidator.Register( ROISet );// For Normalize Toll

			CalculatorSourceData data = m_ResourceInfo;
			// The calculator's enable switch is the offline flag, which the work-dimension handler
			// sets.
			data.CalculationEnabledEntry = m_OfflineCalcEnabled;

			// Since we want to observer the quantification results we need an instance of the QuantificationResults,
			// which also is the instance in the 'backgroud' QuantificationResults collections.
			// --> Hence we may not just create a CalculatorResults instance, but we need to create one
			// over a calculator instance
			m_Calculator = new CalculatorStackProfile( data , results , m_WorkingStackDimension );
			// The calculator shares the collection's position marker entries, so marker changes
			// made through the collection reach it.
			m_Calculator.PositionMarkerAxisValue = m_ResultCollection.PositionMarkerAxisValue;
			m_Calculator.PositionMarkerEnabled   = m_ResultCollection.PositionMarkerEnabled;
			m_Calculator.PositionMarkerAxisIndex = m_ResultCollection.PositionMarkerAxisIndex;
			m_Calculator.PreventUpdate = m_PreventUpdate;
		}

		/// <summary>
		/// The three pseudo dimensions get resource strings. Any other value is cast to
		/// EDimIdentifier and resolved there, which relies on the two enums sharing numeric values
		/// for real dimensions.
		/// </summary>
		public static string GetDimensionTagFor( EStackProfileDimIdentifier DimensionID )
		{
			if( DimensionID == EStackProfileDimIdentifier.eDim_LogicalChannel )
			{
				return ResObj.Instance.GetString( "ID_QuantificationStackProfileDimID_LogicalChannel" );
			}
			else if( DimensionID == EStackProfileDimIdentifier.eDim_lines )
			{
				return ResObj.Instance.GetString( "ID_QuantificationStackProfileDimID_Lines" );
			}
			else if( DimensionID == EStackProfileDimIdentifier.eDim_LogicalT )
			{
				return ResObj.Instance.GetString( "ID_QuantificationStackProfileDimID_LogicalT" );
			}
			else
			{
				return DMDimensionDescription.GetDimensionTagFor( (EDimIdentifier)DimensionID );
			}
		}

		#region IDisposable Members

		public virtual void Dispose()
		{
			// The calculator is disposed before the result collection it writes into.
			m_Calculator.Dispose();

			m_ResultCollection.Dispose();
			m_WorkDimValidator.Dispose();
			m_Subject.Dispose();

			if (m_EventMarkerManager != null)
			    m_EventMarkerManager.Dispose();
			m_EventMarkerManager = null;
		}
		#endregion

		// Executes when a new experiment is loaded
		public void SetStackDimensionArray()
		{
			// Builds the list of dimensions a profile may run along. It collects extra image
			// dimensions (index 2 and up) with their sizes, drops size-1 dimensions for a single
			// image, applies the filter, and then appends logical channel, logical T and lines.
			// The entry is only set when the result differs from the stored array.
			try
			{
				int viewerInputElementID =(int) m_ResourceInfo.ViewerInputElementID.Get();
				// The nodes are the DMImage inputs of the viewer's input element.
				List<DCNode> inputObjectIDList = ExperimentManager.CreateInputList( viewerInputElementID, typeof(DMImage), false );

				Hashtable dimensionSizes = new Hashtable();
				foreach( DCNode node in inputObjectIDList )
				{
					DMImageDescription image = node.ImageDescription;

					// 1-D images add nothing and are skipped.
					if( image.NumberOfDimensions == 1 )
					{
						continue;
					}
					else if( image.NumberOfDimensions < 3 )
					{
						// Example with a single 2-D y-t image: t is already present so it is not
						// added, and lines is added with size 1. A single x-y image gets t with
						// size 1 and no lines.
						if( inputObjectIDList.Count == 1 )
						{
							// There is only one image in the experiment
							// Add "lines" pseudo dimension and "t" default dimension to ease calculation in calculator modules
							if( !image.HasDimension(EDimIdentifier.eDim_t) )
							{
								dimensionSizes.Add( EDimIdentifier.eDim_t, (ulong) 1 );
							}

							if( image.NumberOfDimensions == 2 && image.HasDimension(EDimIdentifier.eDim_y) && image.HasDimension( EDimIdentifier.eDim_t ) )
							{
								dimensionSizes.Add( EDimIdentifier.eDim_lines, (ulong) 1 );
							}

							break;
						}
						else
						{
							// There are multiple images
							// Do no special treatment
							dimensionSizes.Clear();
							break;
						}
					}
					else
					{
						// The first image with 3 or more dimensions defines the set. For a single
						// image, t and lines are skipped here; for several images every extra
						// dimension is taken.
						if( dimensionSizes.Count == 0 )
						{
							// There is no dimension configured yet
							// Configure all image
							for( int i=2 ; i<image.NumberOfDimensions ; i++ )
							{
								DMDimensionDescription dimDesc = image.GetDimDescription( i );
								if( ( inputObjectIDList.Count > 1 || dimDesc.DimID != EDimIdentifier.eDim_t ) && ( inputObjectIDList.Count > 1 || dimDesc.DimID != EDimIdentifier.eDim_lines ))
								{
									if( !dimensionSizes.Contains( dimDesc.DimID ) )									
									{
										dimensionSizes.Add( dimDesc.DimID, dimDesc.NumberOfElements );
									}
								}
							}
						}
						else
						{
							// There is a configuration present
							// Add "t" dimension if present to the configuration
							for( int i=2 ; i<image.NumberOfDimensions ; i++ )
							{
								DMDimensionDescription dimDesc = image.GetDimDescription( i );
								if( dimDesc.DimID == EDimIdentifier.eDim_t )
								{
									if( !dimensionSizes.Contains( dimDesc.DimID ) )
									{
										dimensionSizes.Add( dimDesc.DimID, dimDesc.NumberOfElements );
										break;
									}
								}
							}
						}

						// If the defining image yielded nothing (for example, a single image whose
						// extra dimensions are only t or lines), scanning stops.
						if( dimensionSizes.Count == 0 )
						{
							// One image we have no well defined expression
							// Do no special configuration and leave
							break;
						}
					}
				}

				// Example: {z:1, lambda:1} lists both for removal, but after the first one is
				// removed the count is 1 and the loop stops. At least one dimension therefore
				// survives, and because Hashtable order is unspecified, which one survives is
				// unspecified too.
				if( inputObjectIDList.Count == 1 )
				{
					// In case of one image inside the experiment, we should not use dimensions of size 0 or 1
					// Simple remove them from the selection list
					ArrayList removeList = new ArrayList();
					foreach( DictionaryEntry entry in dimensionSizes )
					{
						UInt64 NumberOfElements = (UInt64) entry.Value;
						if( NumberOfElements<= 1 )
						{
							removeList.Add((EDimIdentifier) entry.Key);
						}
					}

					foreach( EDimIdentifier dim in removeList )
					{
						if( dimensionSizes.Count <= 1 )
						{
							break;
						}
						dimensionSizes.Remove( dim );
					}
				}

				ArrayList tmpList = new ArrayList();
				foreach( EDimIdentifier key in dimensionSizes.Keys )
				{
					// A real dimension is cast straight to the stack profile enum before it is
					// filtered.
					EStackProfileDimIdentifier dimension = (EStackProfileDimIdentifier) key;
					if( m_DimFilter.CheckDim(dimension) )
					{
						tmpList.Add( dimension );
					}
				}

				// Logical channel is only offered for a single image with more than one channel,
				// and only if the filter accepts it.
				if( inputObjectIDList.Count == 1 )
				{
					if( m_DimFilter.CheckDim(EStackProfileDimIdentifier.eDim_LogicalChannel) )
					{
						DCNode node = inputObjectIDList[0];
						DMImageDescription image = node.ImageDescription;
						if( image.NumberOfChannels > 1 )
						{
							tmpList.Add( EStackProfileDimIdentifier.eDim_LogicalChannel );
						}
					}
				}

				// Logical T is always appended and is not passed through the filter.
				tmpList.Add( EStackProfileDimIdentifier.eDim_LogicalT );

				if( inputObjectIDList.Count > 0 )
				{
					DMDimensionDescription dimDesc0 = inputObjectIDList[0].ImageDescription.GetDimDescription(0);
					DMDimensionDescription dimDesc1 = inputObjectIDList[0].ImageDescription.GetDimDescription(1);
					// Lines is offered when the first image starts with x and y, except for the
					// lambda channel profile.
					if( dimDesc0.DimID == EDimIdentifier.eDim_x && dimDesc1.DimID == EDimIdentifier.eDim_y && !(m_DimFilter is QuantifyLambdaChannelProfile) )
					{
						tmpList.Add( EStackProfileDimIdentifier.eDim_lines );
					}               
				}
              


				EStackProfileDimIdentifier[] newDimensionSortArray = new EStackProfileDimIdentifier[tmpList.Count];
				EStackProfileDimIdentifier[] oldDimensionSortArray = (EStackProfileDimIdentifier[])m_StackDimensionArray.Get();
			  
				int counter = 0;
				// Example: old [z, LogicalT] and new [z, LogicalT, lines] differ in length, so the
				// value is set. Equal arrays leave the entry untouched and do not notify its
				// observers.
				bool bUpdateValue = (newDimensionSortArray.Length != oldDimensionSortArray.Length);
				foreach( EStackProfileDimIdentifier dim in tmpList )
				{
					newDimensionSortArray[counter] = dim;

					if( oldDimensionSortArray != null )
					{
						bUpdateValue |= ( ( counter < oldDimensionSortArray.Length ) ? ( oldDimensionSortArray[counter] != newDimensionSortArray[counter] ) : true );
					}

					counter++;
				}

				if( bUpdateValue )
				{
                    m_StackDimensionArray.Set(newDimensionSortArray);
				}
			}
			catch( Exception e )
			{
				// Exceptions are logged and swallowed, leaving StackDimensionArray as it was.
				DebugTracer dt = new DebugTracer();
				dt.Write( e );
				dt.Trace();
			}
		}

		public void CheckWorkingDimension()
		{
			// Keeps the working dimension if it is in StackDimensionArray. Otherwise it takes the
			// first entry, or eDim_void for an empty array. Example: working eDim_void with array
			// [z, LogicalT] becomes z.
			EStackProfileDimIdentifier dimension = (EStackProfileDimIdentifier)m_WorkingStackDimension.Get();
			EStackProfileDimIdentifier[] dimensionArray = (EStackProfileDimIdentifier[])m_StackDimensionArray.Get();

			for( int i=0 ; i<dimensionArray.Length ; i++ )
			{
				if( dimension == dimensionArray[i] )
				{
					return;
				}
			}

			if( dimensionArray.Length == 0 )
			{
				dimension = EStackProfileDimIdentifier.eDim_void;
			}
			else
			{
				dimension = dimensionArray[0];
			}
			// eDim_xt_slices is never used as the working dimension; lines takes its place.
			if (dimension == EStackProfileDimIdentifier.eDim_xt_slices)
			{
				dimension = EStackProfileDimIdentifier.eDim_lines;
			}
			m_WorkingStackDimension.Set(dimension);
		}

		#region Call Backs
		private void OnUpdateWorkDimValidator(object sender, EventArgs e)
		{
			bool bCurrentImageID = false;
			uint viewerCurrentImage = (uint)m_AcquisitionCurrentDCImageID.Get();
			int viewerInputElementID = (int)m_ResourceInfo.ViewerInputElementID.Get();
			// Offline when the acquisition's current image ID differs from the viewer's input
			// element. Example: both 7 gives online; 7 and 9 give offline.
			bCurrentImageID = ( viewerCurrentImage != (uint) viewerInputElementID );
          
			if( m_ResourceInfo.CalculationEnabledEntry != null )
			{
				bool viewerCalculationEnabled = (bool)m_ResourceInfo.CalculationEnabledEntry.Get();
			}

			m_OfflineCalcEnabled.Set( bCurrentImageID );
			m_OnlineCalcEnabled.Set( !bCurrentImageID );

			if( m_WorkDimValidator.HasEntryChanged( m_ResourceInfo.ViewerInputElementID ) )
			{
				// On a new input, a logical channel or logical T working dimension is reset to
				// void so CheckWorkingDimension picks a valid one for the new input.
				EStackProfileDimIdentifier workingStackDimension = (EStackProfileDimIdentifier)m_WorkingStackDimension.Get();
				if( workingStackDimension == EStackProfileDimIdentifier.eDim_LogicalChannel	||	
					workingStackDimension == EStackProfileDimIdentifier.eDim_LogicalT )
				{
					m_WorkingStackDimension.Set( EStackProfileDimIdentifier.eDim_void );
				}
			}

			// If the input or the working dimension has changed, recalculate the StackDimensionArray and correspondingly the ComboBox entries
			if( m_WorkDimValidator.HasEntryChanged( m_ResourceInfo.ViewerInputElementID )	||
				m_WorkDimValidator.HasEntryChanged( m_WorkingStackDimension ) )
			{
				SetStackDimensionArray();
			}

			// Runs after the rebuild so the working dimension is checked against the new list. The
			// marker manager check depends on the offline flag set above.
			CheckWorkingDimension();
			CheckParentColection();
		}

		private void OnValidateCalculationResults( object source, EventArgs e )
		{
		}
		#endregion

		QuantifyEventMarkerManager m_EventMarkerManager;
		private void CheckParentColection()
		{
			// Online mode releases the marker manager. Offline mode creates it if needed and lets
			// it check the parent collection of the viewer's input element. Exceptions are logged
			// and swallowed.
			try
			{
				bool bIsOfflineOperation = (bool) m_OfflineCalcEnabled.Get();
				if( !bIsOfflineOperation )
				{
					if( m_EventMarkerManager != null )
					    m_EventMarkerManager.Dispose();
					m_EventMarkerManager = null;
					return;
				}

				if( m_EventMarkerManager == null )
				{
					m_EventMarkerManager = new QuantifyEventMarkerManager( m_ResultCollection );
				}
				int viewerInputElementID =(int) m_ResourceInfo.ViewerInputElementID.Get();
				m_EventMarkerManager.CheckParentCollection( viewerInputElementID );
			}
			catch( Exception e )
			{
				DebugTracer dt = new DebugTracer();
				dt.Write( e );
				dt.Trace();
			}
		}
	}//class QuantifyStackProfile


	/// <summary>
	/// Accepts every dimension; it is installed when no filter is given.
	/// </summary>
	public class QuantifyStackProfileDimFilter_All : IQuantifyStackProfileDimFilter
	{
		#region IQuantifyStackProfileDimFilter Members

		public bool CheckDim( EStackProfileDimIdentifier Dim )
		{
			return true;
		}

		#endregion
	}//class QuantifyStackProfileDimFilter_All

	/// <summary>
	/// Accepts only lambda, lambda excitation and logical channel.
	/// </summary>
	public class QuantifyStackProfileDimFilter_LambdaChannel : IQuantifyStackProfileDimFilter
	{
		#region IQuantifyStackProfileDimFilter Members

		public bool CheckDim( EStackProfileDimIdentifier Dim )
		{
			if	( Dim == EStackProfileDimIdentifier.eDim_lambda ||
				Dim == EStackProfileDimIdentifier.eDim_lambda_excitation ||
				Dim == EStackProfileDimIdentifier.eDim_LogicalChannel )
			{
				return true;
			}
			
			return false;
		}

		#endregion
	}//class QuantifyStackProfileDimFilter_LambdaChannel

	/// <summary>
	/// Acts as its own dimension filter and stores live profiles as numbered references in the same
	/// result set, through CalculatorMemorizer. CanDoAdd and CanDoClear are recomputed whenever
	/// those results change.
	/// </summary>
	public class QuantifyLambdaChannelProfile : QuantifyStackProfile, IQuantifyStackProfileDimFilter
	{
		private CalculatorMemorizer m_CalcMemorizer;

		/// <summary>
		/// eDim_void allows any lambda-type dimension; any other value restricts the filter to
		/// exactly that dimension.
		/// </summary>
		private EStackProfileDimIdentifier m_WantedDim = EStackProfileDimIdentifier.eDim_void;

		private ITSubjectEntry<bool> m_CanDoAddEntry;
		public ITSubjectEntry<bool> CanDoAddEntry
		{
			get
			{
				return m_CanDoAddEntry;
			}
		}

		private ITSubjectEntry<bool> m_CanDoClearEntry;
		public ITSubjectEntry<bool> CanDoClearEntry
		{
			get
			{
				return m_CanDoClearEntry;
			}
		}

		private IValidator m_CanDoValidator;

		/// <summary>
		/// The base constructor installs the accept-all filter, which this object replaces right
		/// after it.
		/// </summary>
		public QuantifyLambdaChannelProfile( CalculatorSourceData ResourceInfo, ITSubjectEntryReadOnly<uint> AcquisitionCurrentDCImageID ) :
			base( ResourceInfo, null, AcquisitionCurrentDCImageID )
		{
			// References go into the same results as the live profile and are told apart by the
			// "Memorizer" and "Stack Profile" tags.
			m_CalcMemorizer = new CalculatorMemorizer( ResourceInfo, ROIChannelResults );
			m_DimFilter = this;

			m_CanDoAddEntry = m_Subject.CreateEntry<bool>( "CanDoAdd", false );
			m_CanDoClearEntry = m_Subject.CreateEntry<bool>( "CanDoClear", false );

			m_CanDoValidator = SubjectManager.CreateValidator( "QuantifyLambdaChannelProfile");
			m_CanDoValidator.UpdateEvent += new ObserverUpdateHandler( m_CanDoValidator_UpdateEvent );
			// Any change of the profile results recomputes CanDoAdd and CanDoClear.
			m_CanDoValidator.Register( ROIChannelResults.SubjectEntry );
		}

		public override void Dispose()
		{
			m_CanDoValidator.Dispose();
			m_CalcMemorizer.Dispose();
			base.Dispose();
		}



		public void Add()
		{
			// Memorizes each live profile graph as a reference and pins the filter to the current
			// working dimension. Numbering restarts at 1 when no references are stored. Example:
			// two ROIs on an empty store become Reference_1 and Reference_2.
			ArrayList stackProfileResult = ROIChannelResults.Select( new Hashtable(), "Stack Profile" );
			ArrayList memorizedObjects = GetAllStoredObjects();
			if( memorizedObjects.Count == 0 )
			{
				m_NameCounter = 1;
			}

			foreach( ResultObject resultObject in stackProfileResult )
			{
				IGraph graph = resultObject.Object as IGraph;
				if( graph != null )
				{
					if( graph.Axis is Axis_StackProfile )
					{
						Axis_StackProfile axis = (Axis_StackProfile) graph.Axis;
						// A profile whose axis has not reached its expected count stops the loop;
						// references already stored in this call are kept.
						if( axis.ExpectedCount != axis.Count )
						{
							// We have a stack profile which is not validated yet -> break
							break;
						}
					}

					// Define wanted dimension
					EStackProfileDimIdentifier dim = (EStackProfileDimIdentifier) WorkingStackDimension.Get();
					m_WantedDim = dim;

					Hashtable selectorMap = new Hashtable();
					// "ROIs" because ROI IDs are numbers
					selectorMap.Add( "ROIs", resultObject.SelectorMap["ROIs"] );
					selectorMap.Add( "Channels", "Reference_" + m_NameCounter.ToString() );
					m_NameCounter++;
					m_CalcMemorizer.Memorize( selectorMap, new Hashtable(), graph );
				}
			}
			// Notifies observers, including the CanDo validator, of the new results.
			SubjectManager.Update();
		}

		/// <summary>
		/// Next reference number; Add resets it to 1 when the store is empty.
		/// </summary>
		private int m_NameCounter = 0;
		public void Clear()
		{
			m_CalcMemorizer.Clear();

			// Unpins the dimension so all lambda-type dimensions are offered again.
			m_WantedDim = EStackProfileDimIdentifier.eDim_void;

			SubjectManager.Update();
		}

		public void ResetWantedDim()
		{
			m_WantedDim = EStackProfileDimIdentifier.eDim_void;
		}

		public void Clear( int index )
		{
			m_CalcMemorizer.Clear( index );
			// The dimension is only unpinned when the last reference is gone.
			if( m_CalcMemorizer.Count <= 0 )
			{
				m_WantedDim = EStackProfileDimIdentifier.eDim_void;
			}

			SubjectManager.Update();
		}

		public ArrayList GetAllStoredObjects()
		{
			// Returns an empty list when there are no results to select from.
			if( ROIChannelResults != null )
			{
				return ROIChannelResults.Select( new Hashtable(), "Memorizer" );
			}
			else
			{
				return new ArrayList();
			}
		}



		#region IQuantifyStackProfileDimFilter Members

		public bool CheckDim( EStackProfileDimIdentifier Dim )
		{
			// While pinned, only the pinned dimension passes; otherwise lambda, lambda excitation
			// and logical channel pass.
			if( m_WantedDim != EStackProfileDimIdentifier.eDim_void )
			{
				return Dim == m_WantedDim;
			}
			else if(    Dim == EStackProfileDimIdentifier.eDim_lambda ||
						Dim == EStackProfileDimIdentifier.eDim_lambda_excitation ||
						Dim == EStackProfileDimIdentifier.eDim_LogicalChannel )
			{
				return true;
			}
			
			return false;
		}

		#endregion

		private void m_CanDoValidator_UpdateEvent( object source, EventArgs e )
		{
			// Adding is allowed unless a reference exists and its axis count differs from the
			// current profile's. Clearing is allowed whenever a reference exists. Example:
			// reference with 32 points and a current profile expecting 32 allows adding; a profile
			// expecting 16 does not.
			ArrayList stackProfileResult = ROIChannelResults.Select( new Hashtable(), "Stack Profile" );
			ArrayList memorizedObjects = ROIChannelResults.Select( new Hashtable(), "Memorizer" );

			bool bCanDoAdd = true;
			bool bCanDoClear = false;

			// Only the first live result holding a graph is compared.
			IGraph currGraph = null;
			foreach( ResultObject resultObject in stackProfileResult )
			{
				currGraph = resultObject.Object as IGraph;
				if( currGraph != null )
				{
					break;
				}
			}

			if( memorizedObjects.Count > 0 )
			{
				bCanDoClear = true;
				ResultObject referenceObject = (ResultObject) memorizedObjects[0];
				IGraph graph = referenceObject.Object as IGraph;
				if( graph != null && currGraph != null )
				{
					// For a stack profile axis, the expected count is used, so a profile still
					// being filled is judged by its final size.
					if( currGraph.Axis is Axis_StackProfile )
					{
						Axis_StackProfile axis = (Axis_StackProfile) currGraph.Axis;
						bCanDoAdd &= ( axis.ExpectedCount == graph.Axis.Count );
					}
					else
					{
						bCanDoAdd &= ( currGraph.Axis.Count == graph.Axis.Count );
					}
				}
			}

			m_CanDoAddEntry.Set( bCanDoAdd );
			m_CanDoClearEntry.Set( bCanDoClear );
		}
	}//class QuantifyLambdaChannelProfile
}//Quantification
