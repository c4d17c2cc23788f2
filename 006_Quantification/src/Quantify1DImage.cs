/*
 * Publishes each channel of the one-dimensional x images under a data container element as a
 * separate graph result. The constructor creates a result set keyed by "Data", either in an
 * external collection or in its own. It then observes the viewer input element ID and, when given,
 * the acquisition parent ID. Each update rebuilds the per-image result lists in UpdateGraphList.
 * Results for an image are reused while its state entry is unchanged; changed or vanished images
 * have their graphs and result objects disposed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

using SoftwarePatterns;
using TaldeVel;
using CommonDataStructures;

namespace Quantification
{
	/// <summary>
	/// Description of Quantify1DImage.
	/// </summary>
	public class Quantify1DImage : IDisposable
	{
		#region member variables
		// ------------------------------------------------------------------------
		private const string SELECTOR_DATA		= "Data";


		/// <summary>
		/// Always created; it holds m_Result only when no external collection is passed to the
		/// constructor.
		/// </summary>
		private QuantificationResultsCollection	m_Results;
		
		// observing
		private IObserver						m_Observer;
		private ITSubjectEntryReadOnly<uint>	m_AcquisitionCurrentDCImageID;
		private ITSubjectEntryReadOnly<uint>	m_AcquisitionCurrentDCParentID;
		private ITSubjectEntryReadOnly<uint>	m_AcquisitionCurrentInFramePos;

		/// <summary>subject used for subjectentries that are not given</summary>
		protected ISubject m_Subject = null;

		protected CalculatorSourceData m_ResourceInfo;

		/// <summary>
		/// Maps an image element ID to an ArrayList of ResultObjects, one per channel, each holding
		/// a DataContainerGraph.
		/// </summary>
		private Hashtable m_DMGraphMap	= new Hashtable();
		private QuantificationResults	m_Result;

		private int						m_DataContainerChangeID;
		/// <summary>
		/// Receives the state entries of the images accepted in each update and works through
		/// m_Observer.
		/// </summary>
		private SubjectEntryListHelper	m_StatusImagesChangedHelper;

		public ISubjectEntry CurrentImage
		{
			get
			{
				return m_ResourceInfo.ViewerCurrentImage;
			}
		}

		public ISubjectEntry ViewerDimPositions
		{
			get
			{
				return m_ResourceInfo.ViewerDimPositions;
			}
		}

		public ISubjectEntry ROISet
		{
			get
			{
				return m_ResourceInfo.ROISetEntry;
			}
		}

		public QuantificationResultsCollection ResultsCollection
		{
			get
			{
				// Returns the collection that owns m_Result, which is the external collection when
				// one was passed.
				return m_Result.OwnerCollection;
			}
		}

		public QuantificationResults ROIChannelResults
		{
			get
			{
				return m_Result;
			}
		}


		#endregion

		#region construction/destruction
		// ------------------------------------------------------------------------

		// reset me not via clear or whatever! => "new"
		public Quantify1DImage(
			CalculatorSourceData ResourceInfo,
			ITSubjectEntryReadOnly<uint> AcquisitionCurrentDCParentID,
			ITSubjectEntryReadOnly<double> AcquisitionLiveClock,
			QuantificationResultsCollection ExternalResultsCollection)
		{
			m_Subject						= SubjectManager.CreateSubject("Quantify1DImage");
			m_AcquisitionCurrentDCImageID	= ResourceInfo.AcquisitionCurrentDCImageID;
			m_AcquisitionCurrentDCParentID	= AcquisitionCurrentDCParentID;
			m_AcquisitionCurrentInFramePos	= ResourceInfo.AcquisitionCurrentInFramePos;

			m_ResourceInfo = ResourceInfo;

			m_Results	= new QuantificationResultsCollection();

			ArrayList ResultKeyList = new ArrayList();
			ResultKeyList.Add( SELECTOR_DATA );

			m_Result = null;
			
			// With an external collection the result set is created there; otherwise it is created
			// in the collection this instance owns.
			if( ExternalResultsCollection != null )
			{
				m_Result = ExternalResultsCollection.CreateQuantificationResults( ResultKeyList );
			}
			else
			{
				m_Result = m_Results.CreateQuantificationResults( ResultKeyList );
			}
			m_Result.Name = "Signal";

			m_Observer = SubjectManager.CreateObserver("Quantify1DImage");
			m_Observer.UpdateEvent += new ObserverUpdateHandler( OnUpdateObserver );

			m_Observer.Register( m_ResourceInfo.ViewerInputElementID );
			m_StatusImagesChangedHelper = new SubjectEntryListHelper(m_Observer);
			// The acquisition parent ID is optional and is observed only when supplied.
			if( m_AcquisitionCurrentDCParentID != null )
			{
				m_Observer.Register( m_AcquisitionCurrentDCParentID );
			}
		}


		/// <summary>
		/// Each graph is disposed before its result object. The result set, own collection,
		/// observer and subject follow.
		/// </summary>
		public void Dispose()
		{
			foreach( ArrayList ml in m_DMGraphMap.Values )
			{
				foreach( ResultObject ro in ml )
				{
					DataContainerGraph DMGraph = ro.Object as DataContainerGraph;
					if( DMGraph != null )
					{
						DMGraph.Dispose();
					}
					ro.Dispose();
				}
			}
			m_DMGraphMap.Clear();

			m_Result.Dispose();
			m_Results.Dispose();
			m_Observer.Dispose();

			if( m_Subject != null )
			{
				m_Subject.Dispose();
			}
		}

		public void Reset()
		{

		}


		#endregion
		#region event handling 
		// ------------------------------------------------------------------------
		private	void OnUpdateObserver(object sender, EventArgs e)
		{
			UpdateGraphList();
		}

		private void UpdateGraphList()
		{
			// The viewer input element is the default, and a nonzero acquisition parent ID
			// overrides it; for example, parent 42 replaces viewer element 7, while parent 0 keeps
			// 7.
			int iElementID = (int)m_ResourceInfo.ViewerInputElementID.Get();
			if( m_AcquisitionCurrentDCParentID != null )
			{
				int newElementID = (int)(uint)m_AcquisitionCurrentDCParentID.Get();
				if( ((int)newElementID != 0) )
				{
					iElementID = newElementID;
				}
			}

			m_DataContainerChangeID = iElementID;
			// first: find all the results that have to be in our list
			List<DCNode> MRefList = ExperimentManager.CreateInputList( iElementID, typeof(DMImage), false );

			// now we create a list to check which ones vanish...
			Hashtable DieingMap = m_DMGraphMap;
			// The previous map becomes the removal candidates. Reused lists move from it into the
			// fresh map, so whatever is left afterwards belongs to images no longer listed.
			m_DMGraphMap = new Hashtable();

			// Create color table
			ArrayList ColorList = new ArrayList();
			// Palette chosen by channel index modulo 5, so the sixth channel is green again.
			ColorList.Add( Color.Green );
			ColorList.Add( Color.Blue );
			ColorList.Add( Color.Red );
			ColorList.Add( Color.Purple );
			ColorList.Add( Color.Yellow );

			// Both bounds start at 0, so the published range always includes 0.
			double dMaximalPossibleValue = 0.0;
			double dMinimalPossibleValue = 0.0;

			ArrayList aStateList = new ArrayList();
			List<DataContainerGraph> DieingDCGraphList = new List<DataContainerGraph>();

			foreach( DCNode MRef in MRefList )
			{
				// Only nodes that have a description with exactly one dimension are considered.
				if( MRef.ImageDescription == null || MRef.ImageDescription.NumberOfDimensions != 1 )
				{
					continue;
				}
				DMImage dmImage;
				try
				{
					// Elements that cannot be fetched or cast to DMImage are skipped without
					// notice.
					dmImage = (DMImage)DataContainerClient.Instance().GetFactory().GetElement( MRef.ElementID );
				}
				catch
				{
					continue;
				}
				DMImageDescription ImgDesc = dmImage.GetImageDescription();
				// The single dimension must be x; other one-dimensional images are ignored.
				if( ImgDesc.GetDimDescription(0).DimID != EDimIdentifier.eDim_x )
				{
					continue;
				}

				// The value range covers every channel of every accepted image, including images
				// whose results are reused.
				for (Int32 iChannel = 0; iChannel < ImgDesc.NumberOfChannels; iChannel++)
				{
					DMChannelDescription ChannelDesc = ImgDesc.GetChannelDescription(iChannel);

					if (ChannelDesc.Min < dMinimalPossibleValue)
					{
						dMinimalPossibleValue = ChannelDesc.Min;
					}

					if (ChannelDesc.Max > dMaximalPossibleValue)
					{
						dMaximalPossibleValue = ChannelDesc.Max;
					}
				}


				// State entries are collected for every accepted image, reused or not.
				aStateList.Add( MRef.State );

				bool bAlreadyThere = false;
				if( DieingMap.Contains( dmImage.ElementID ) )
				{
					// When the state changed, the old graphs are queued for disposal after their
					// replacements exist, the result objects are disposed now, and the entry is
					// removed so the image is rebuilt below.
					if( m_Observer.HasEntryChanged( MRef.State ) )
					{
						foreach( ResultObject ro in (ArrayList)DieingMap[dmImage.ElementID] )
						{
							DataContainerGraph DMGraph = ro.Object as DataContainerGraph;
							if( DMGraph != null )
							{
								DieingDCGraphList.Add( DMGraph );
							}
							ro.Dispose();
						}
						DieingMap.Remove( dmImage.ElementID );
					}
					else
					{
						// When the state is unchanged, the existing result list moves into the new
						// map as it is.
						m_DMGraphMap[dmImage.ElementID] = DieingMap[dmImage.ElementID];
						DieingMap.Remove( dmImage.ElementID );
						bAlreadyThere = true;
					}						
				}

				if( !bAlreadyThere )
				{
					// create a new DMImage representing the actual channel...
					ArrayList NewResultList = new ArrayList();
					for (Int32 iChannel = 0; iChannel < ImgDesc.NumberOfChannels; iChannel++)
					{
						Hashtable dims = new Hashtable();
						dims.Add(SELECTOR_DATA, "Channel_"+iChannel);

						// simply writing DMImage wouldn't help anyone, since DMImages do
						// only represent the data. There is no way to show a DMImage
						// CHANNEL in a graph. So we have to create a DMImage with exactly
						// that ONE channel...
						DMImageDescription NewChannelImgDesc = (DMImageDescription)ImgDesc.Clone();
						// remove all channel descriptions...
						NewChannelImgDesc.RemoveAllChannelDescriptions();
						// adding just the one channel we need...
						NewChannelImgDesc.AddChannelDescription( ImgDesc.GetChannelDescription(iChannel), false );
						// Within the sub-image the single channel starts at byte 0, because
						// GetSubImage receives the channel's original offset as its start.
						NewChannelImgDesc.GetChannelDescription(0).MemoryOffset.BytesInc = 0;

						// no need to check the "IsGC" parameter, because only a DMImageDescription
						// was cloned, the data hasn't been touched at all...
						IImage Source = dmImage.GetSubImage( ImgDesc.GetChannelDescription(iChannel).MemoryOffset.BytesInc, NewChannelImgDesc );
						
						// construct a DataContainerGraph that uses that single image...
						DataContainerGraph DCGraph = new DataContainerGraph( Source );

						ResultObject ChannelResult = m_Result.CreateResultObject( dims, "1DImg" );
						ChannelResult.Object = DCGraph;

						Color color = (Color)ColorList[iChannel%ColorList.Count];
						string sLUT = ImgDesc.GetChannelDescription(iChannel).LUTName;
						// A LUT name is parsed as an unsigned decimal and read as a Win32 color
						// (0x00BBGGRR); if parsing fails, the palette color is kept.
						if( sLUT.Length > 0 )
						{
							try
							{
								color = ColorTranslator.FromWin32( (Int32)UInt32.Parse( sLUT ) );
							}
							catch
							{}
						}

						DMChannelDescription ChannelDescription = ImgDesc.GetChannelDescription(iChannel);

						ChannelResult.SetSelectorColor( SELECTOR_DATA, color );
						ChannelResult.SetSelectorMinPossVal ( SELECTOR_DATA, ChannelDescription.Min );
						ChannelResult.SetSelectorMaxPossVal ( SELECTOR_DATA, ChannelDescription.Max );
						NewResultList.Add( ChannelResult );
					}

					m_DMGraphMap[dmImage.ElementID] = NewResultList;
				}
			}
			// Hands the collected state entries to the helper, replacing the previous list.
			m_StatusImagesChangedHelper.UpdateEntryList( aStateList );

			// The range of all accepted channels is set on the result set under the "1DImg" type.
			m_Result.SetMaximalPossibleValue( "1DImg", dMaximalPossibleValue );
			m_Result.SetMinimalPossibleValue( "1DImg", dMinimalPossibleValue );

			// and last but not least: remove all results which were not requested in this session...
			foreach( ArrayList ml in DieingMap.Values )
			{
				// What is left in DieingMap belongs to images no longer listed, so their graphs
				// and result objects are disposed.
				foreach( ResultObject ro in ml )
				{
					DataContainerGraph DMGraph = ro.Object as DataContainerGraph;
					if( DMGraph != null )
					{
						DMGraph.Dispose();
					}
					ro.Dispose();
				}
			}
			// dispose previous graph
			foreach (DataContainerGraph dc in DieingDCGraphList)
			{
				// Graphs of changed images are disposed last, after their replacement results have
				// been created.
				dc.Dispose();
			}
		}

	}
	#endregion
}
