/*
 * Keeps copies of graphs as extra result objects inside a shared QuantificationResults set so they
 * can be listed and removed later. Memorize wraps the graph in a DataContainerGraph, creates a
 * result object tagged "Memorizer" under the given selector map, applies the selector colors and
 * records it in a list. Both Clear overloads dispose the wrapped graph before its result object.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;

using SoftwarePatterns;
using CommonDataStructures;

namespace Quantification
{
	public class CalculatorMemorizer : IDisposable
	{
		private CalculatorSourceData m_ResourceInfoData;
		private QuantificationResults m_Results;
		/// <summary>
		/// Holds the result objects created by Memorize in insertion order; the indexes used by
		/// Clear(int) refer to this list.
		/// </summary>
		private ArrayList m_MemorizedObjects = new ArrayList();

		public CalculatorMemorizer( CalculatorSourceData ResourceInfoData , QuantificationResults Results)
		{
			m_ResourceInfoData = ResourceInfoData;

			m_Results = Results;
		}

		public QuantificationResults Results
		{
			get
			{
				return m_Results;
			}
		}

		public void Memorize( Hashtable WantedSelectorMap, Hashtable WantedSelectorColors, IGraph Graph )
		{
			DataContainerGraph dataContainerGraph = new DataContainerGraph(Graph);

			// The "Memorizer" string is what callers pass to Select to find these objects among
			// the other results in the same set.
			ResultObject resultObject = m_Results.CreateResultObject( WantedSelectorMap, "Memorizer" );
			resultObject.Object = dataContainerGraph;

			foreach( DictionaryEntry entry in WantedSelectorColors )
			{
				resultObject.SetSelectorColor( (string)entry.Key, (Color)entry.Value );
			}

			m_MemorizedObjects.Add( resultObject );
		}

		public void Clear()
		{
			foreach( ResultObject resultObject in m_MemorizedObjects )
			{
				DataContainerGraph dataContainerGraph = resultObject.Object as DataContainerGraph;
				if( dataContainerGraph != null )
				{
					dataContainerGraph.Dispose();
				}
				resultObject.Dispose();
			}
		
			m_MemorizedObjects.Clear();
		}

		public void Clear( int index )
		{
			// An index outside 0..Count-1 is ignored rather than throwing.
			if( index >= 0 && index < m_MemorizedObjects.Count )
			{
				ResultObject resultObject = (ResultObject)m_MemorizedObjects[ index ];
				DataContainerGraph dataContainerGraph = resultObject.Object as DataContainerGraph;
				if( dataContainerGraph != null )
				{
					dataContainerGraph.Dispose();
				}
				resultObject.Dispose();
				m_MemorizedObjects.RemoveAt( index );
			}
		}

		public int Count
		{
			get
			{
				return m_MemorizedObjects.Count;
			}
		}

		public void Dispose()
		{
		}
	}
}
