/*
 * Builds speed and direction histograms and a summary table from a motion vector field image. The
 * constructor watches the source result set and takes the first result whose object is a DMImage
 * as the vector field. On each observer update, the field is chosen again if the source set
 * changed, and then everything is recalculated. Calculate() creates three result objects on demand
 * (speed graph, direction graph, table) and fills them with fresh Graph and Table objects. When no
 * vector image is found, those result objects are disposed and cleared instead.
 */
using System;
using System.Collections;
using SoftwarePatterns;
using CommonDataStructures;
using TaldeVel;

namespace Quantification
{


	/// <summary>
	/// Summary description for QuantifyMotionHistogram.
	/// </summary>
	public class CalculatorMotionHistogram : IDisposable
	{
		#region member variables

		private CalculatorSourceData	m_ResourceInfoData;
		/// <summary>
		/// Result sets passed in by the caller; this class creates result objects inside them, but
		/// Dispose only drops the references to the sets and does not dispose them.
		/// </summary>
		private QuantificationResults m_SpeedResults = null;
		private QuantificationResults m_DirectionResults = null;
		private QuantificationResults m_SourceResults = null;
		private IObserver				m_Observer = null;

		/// <summary>
		/// The vector field result currently in use; it is registered with the observer so that
		/// changes to its content also trigger a recalculation.
		/// </summary>
		private ResultObject			m_MotionVectorFieldResult = null;
		/// <summary>
		/// Result objects created lazily by CreateResultObjects and released by ResetResultObjects;
		/// null means they were never created or have been reset.
		/// </summary>
		private ResultObject			m_SpeedResult = null;
		private ResultObject			m_DirectionResult = null;
		private ResultObject			m_TableResult = null;

		#endregion
		private ArrayList m_CreatedObjects = new ArrayList();

		#region construction / destruction

		public CalculatorMotionHistogram( CalculatorSourceData ResourceInfoData, QuantificationResults SourceResults, QuantificationResults SpeedResults, QuantificationResults DirectionResults )
		{
			m_SourceResults			= SourceResults;
			m_SpeedResults = SpeedResults;
			m_SpeedResults.SetMaximalPossibleValue( "MotionHistogram", 0.0 );
			m_DirectionResults = DirectionResults;
			m_DirectionResults.SetMaximalPossibleValue( "MotionHistogram", 0.0 );

			m_ResourceInfoData			= ResourceInfoData;
			// The observer is named after the runtime type of this instance.
			m_Observer				= SubjectManager.CreateObserver( GetType().ToString() );

			// Watching the source result set lets the update handler notice when the vector field
			// result is added, replaced or removed.
			m_Observer.Register( m_SourceResults.SubjectEntry );
			m_Observer.UpdateEvent += new ObserverUpdateHandler( m_Observer_UpdateEvent );

			// Runs the first selection and calculation inside the constructor, so outputs exist
			// before any update arrives.
			UpdateMotionVectorFieldResult();
		}

		public void Dispose()
		{
			// Result objects are disposed first; the three result sets are only dereferenced, and
			// the observer is disposed last.
			ResetResultObjects();
			m_SpeedResults = null;
			m_DirectionResults = null;
			m_SourceResults = null;

			m_Observer.Dispose();
		}

		#endregion
		/// <summary>
		/// Disposes each existing output object and nulls its field, so the next
		/// CreateResultObjects call makes a fresh one; with nothing created it does nothing.
		/// </summary>
		private void ResetResultObjects()
		{
			if( m_SpeedResult != null )
			{
				m_SpeedResult.Dispose();
			}
			m_SpeedResult = null;
			if( m_DirectionResult != null )
			{
				m_DirectionResult.Dispose();
			}
			m_DirectionResult = null;
			if( m_TableResult != null )
			{
				m_TableResult.Dispose();
			}
			m_TableResult = null;
		}

		/// <summary>
		/// Creates only the missing outputs, each with selector "Channels" = "Channel 1" and type
		/// "MotionVectorField"; the table goes into the source result set itself. Existing objects
		/// are kept, so later calculations only replace their Object.
		/// </summary>
		private void CreateResultObjects()
		{
			Hashtable ht = new Hashtable();
			ht.Add( "Channels", "Channel 1" );
			if( m_SpeedResult == null )
			{
				m_SpeedResult = m_SpeedResults.CreateResultObject( ht, "MotionVectorField" );
			}
			if( m_DirectionResult == null )
			{
				m_DirectionResult = m_DirectionResults.CreateResultObject( ht, "MotionVectorField" );
			}
			if( m_TableResult == null )
			{
				m_TableResult = m_SourceResults.CreateResultObject( ht, "MotionVectorField" );
			}
		}

		/// <summary>
		/// Unregisters the previous vector field result, then searches the source results for the
		/// first DMImage and registers that one. It then recalculates. If no DMImage is found, the
		/// field stays null and Calculate clears the outputs.
		/// </summary>
		private void UpdateMotionVectorFieldResult()
		{
			if( m_MotionVectorFieldResult != null  )
			{
				m_Observer.UnRegister( m_MotionVectorFieldResult.SubjectEntry );
			}			
			m_MotionVectorFieldResult = null;

			// Selects with an empty selector table and empty type; the loop below does the actual
			// filtering by object type.
			ArrayList Results = m_SourceResults.Select( new Hashtable(), "" );
			foreach( ResultObject ro in Results )
			{
				if( ro.Object is DMImage )
				{
					m_MotionVectorFieldResult = ro;
					break;
				}
			}
			if( m_MotionVectorFieldResult != null  )
			{
				m_Observer.Register( m_MotionVectorFieldResult.SubjectEntry );
			}

			Calculate();
		}


		/// <summary>
		/// Counts exact speeds and whole-degree angles in sorted lists. It then bins them into 40
		/// speed buckets and 20-degree direction buckets, and derives the table values from those
		/// lists.
		/// </summary>
		private unsafe void Calculate( DMImage MotionImage )
		{
			DMImageDescription ImgDesc = MotionImage.GetImageDescription();
			DMDimensionDescription DimXDesc = ImgDesc.GetDimDescription(0);
			DMDimensionDescription DimYDesc = ImgDesc.GetDimDescription(1);
			DMDimensionDescription DimZDesc = ImgDesc.GetDimDescription(2);

			// Physical z length per z step; for example, a length of 0.9 over 10 elements gives
			// 0.1. Dividing a spatial length by this value gives speed.
			double Scale = (double)DimZDesc.Length / (double)(DimZDesc.NumberOfElements - 1);

			// Byte distance from a pixel's x component to its y component, taken from the memory
			// offset of channel 1.
			Int32 OffsetY = (Int32)ImgDesc.GetChannelDescription( 1 ).MemoryOffset.BytesInc;			

			SortedList SpeedList = new SortedList();
			SortedList DirectionList = new SortedList();

			uint iCount = 0;
			// Counts every pixel, moving or not; it is the denominator for the graph values.
			int iTotal = (int)DimXDesc.NumberOfElements * (int)DimYDesc.NumberOfElements;
			// The memory access is disposed right after the loop, once the raw pointers are no
			// longer used.
			MemoryAccess memoryAccess = MotionImage.GetMemory(false);
			unsafe 
			{
				Byte* pSource = (Byte*)memoryAccess.GetMemoryPtr();
				Byte* pRowStart = pSource;
				// Moves to the next row by the y byte increment and to the next pixel by the x
				// byte increment, so padded or interleaved layouts are followed.
				for( uint y = 0; y < DimYDesc.NumberOfElements; y++ )
				{
					pSource = pRowStart;
					for( uint x = 0; x < DimXDesc.NumberOfElements; x++ )
					{
						SByte* pX = (SByte*)pSource; 
						SByte* pY = (SByte*)(pSource + OffsetY); 

						double dX = *pX;
						double dY = *pY;

						// Only pixels with a component above 1 in magnitude count as motion;
						// vectors of at most one step in both directions are skipped.
						if(Math.Abs(dX) > 1|| Math.Abs(dY) > 1)
						{
							// Converts the pixel displacement into physical units for each axis;
							// for example, dX = 3 with an x length of 300 over 100 elements gives
							// 9.
							dX = (dX * DimXDesc.Length) / DimXDesc.NumberOfElements;
							dY = (dY * DimYDesc.Length) / DimYDesc.NumberOfElements;
							double length = Math.Sqrt(dX*dX + dY*dY);

							double speed = length / Scale;

							// Keys are exact double speeds, so only identical speeds share a
							// count; the bucketing below merges nearby values.
							if( !SpeedList.Contains(speed) )
							{
								SpeedList[speed] = 0;
							}
							SpeedList[speed] = (int)SpeedList[speed] + 1;

							double dTheta = Math.Atan2( dY, dX );
							// Atan2 gives -pi..pi, so the angle is a whole number from -180 to
							// 180, truncated toward zero; for example, dX = dY > 0 gives 45.
							int angle = (int)(dTheta * 180.0 / Math.PI);

							if( !DirectionList.Contains(angle) )
							{
								DirectionList[angle] = 0;
							}
							DirectionList[angle] = (int)DirectionList[angle] + 1;
							iCount++;
						}

						pSource = pSource + DimXDesc.MemoryIncrement.BytesInc;
					}
					pRowStart = pRowStart + DimYDesc.MemoryIncrement.BytesInc;
				}
			}

			memoryAccess.Dispose();

			
			Axis SpeedAxis = new Axis();
			Graph SpeedGraph = new Graph( SpeedAxis );
	
			double dSpeedRange = 0.0;
			// Sentinels that any occupied bucket index replaces.
			double dMinSpeed = 2000000.0;
			double dMaxSpeed = -2000000.0;
			double dMean = 0.0;
			double dStdDev = 0.0;
			double dSpeedCount = 0.0;

			if( SpeedList.Count > 0 )
			{
				// The range is the speed of a 30-pixel displacement, taking the larger of the two
				// axes. For example, x 300/100, y 200/100 and Scale 0.1 give max(900, 600) = 900.
				// Without motion it stays 0, and the binning loop below has no entries to divide.
				dSpeedRange = Math.Max((30.0 * DimXDesc.Length ) / (DimXDesc.NumberOfElements * Scale), (30.0 * DimYDesc.Length ) / (DimYDesc.NumberOfElements * Scale));
			}		
 
			int TickCount = 40;
			// With a range of 900 this is 22.5 per bucket.
			double TickWidth = dSpeedRange / TickCount;


			SortedList SpeedList2 = new SortedList();
			// Buckets 0..39 are pre-filled with zero, so the graph shows every bucket even when it
			// is empty.
			for( int Tick = 0; Tick < TickCount; Tick++ )
			{
				SpeedList2[Tick] = 0.0;
			}
			foreach( DictionaryEntry de in SpeedList )
			{
				// The bucket index truncates speed / width; for example, 50 / 22.5 gives 2. Speeds
				// at or beyond the range get indices of 40 or more, which are added as extra keys.
				int Tick = (int)((double)de.Key / TickWidth);
				
				if( !SpeedList2.Contains(Tick) )
				{
					SpeedList2[Tick] = 0.0;
				}
				SpeedList2[Tick] = (double)SpeedList2[Tick] + (int)de.Value;			
			}	

			// Minimum and maximum are bucket indices of non-empty buckets. The mean accumulates
			// count times index, and the count sums all bucket counts.
			foreach( DictionaryEntry de in SpeedList2 )
			{
				int key = (int)de.Key;
				if((double)de.Value > 0 && (int)de.Key < dMinSpeed)
				{
					dMinSpeed = (int)de.Key;
				}
				if((double)de.Value > 0 && (int)de.Key > dMaxSpeed)
				{
					dMaxSpeed = (int)de.Key;
				}
				dMean += (double)SpeedList2[key] * (int)de.Key;
				dSpeedCount += (double)SpeedList2[key];
			}
			
			foreach( DictionaryEntry de in SpeedList2 )
			{
				int key = (int)de.Key;
				dStdDev += (((double)SpeedList2[key] * (int)de.Key - dMean) * ((double)SpeedList2[key] * (int)de.Key - dMean));
	
			}
			// dMean was summed in bucket units and is scaled back to speed here; a count of zero
			// leaves it at zero.
			dMean = dSpeedCount > 0 ? (double)(TickWidth * dMean / dSpeedCount) : 0.0;
			
			if( dSpeedCount > 0 ) dStdDev /= dSpeedCount;
			dStdDev /= SpeedList2.Count;
			dStdDev = TickWidth * Math.Sqrt(dStdDev);

			// Min and max are indices of the occupied buckets, scaled back to speed.
			dMinSpeed = TickWidth * dMinSpeed;
			dMaxSpeed = TickWidth * dMaxSpeed;

			
			// Each bucket becomes a point at its lower speed bound. Its value is a percentage of
			// all pixels; for example, 50 of 10000 pixels gives 0.5.
			foreach( DictionaryEntry de in SpeedList2 )
			{
				GraphValue gv = new GraphValue();
				gv.AxisIndex = SpeedAxis.Add( (double)TickWidth * (int)de.Key );
				gv.Value = 100.0 * (double)de.Value / (double)(iTotal );

				SpeedGraph.Add( gv );
			}



			Axis DirectionAxis = new Axis();
			Graph DirectionGraph = new Graph( DirectionAxis );

			SortedList DirectionList2 = new SortedList();

			// Pre-fills 19 bins, from -180 to 180 in steps of 20.
			for( int i = -180; i <= 180; i+=20 )
			{
				DirectionList2[i] = 0.0;
			}
			
			double dMin = 100000.0;
			double dMax = -100000.0;
			double dMaxDirection = 0.0;
			double dSum = 0.0;
			double dDirectionCount = 0.0;

			foreach( DictionaryEntry de in DirectionList )
			{
				// Rounds to the nearest multiple of 20 using Math.Round's default
				// round-half-to-even: 45 gives 2.25, then 2, then 40. Both 30 (1.5) and 50 (2.5)
				// also end at 40.
				int key = (int)(Math.Round((int)de.Key/20.0)*20.0);
				
				if( !DirectionList2.Contains(key) )
				{
					DirectionList2[key] = 0.0;
				}
				DirectionList2[key] = (double)(double)DirectionList2[key] + (int)de.Value;		
				
				// Minimum and maximum use the exact angles, not the bins.
				if( (int)de.Key < dMin )
				{
					dMin = (int)de.Key;
				}
				if( (int)de.Key > dMax )
				{
					dMax = (int)de.Key;
				}
				// Accumulates the count-weighted sum of angles for the main direction.
				dSum += (int)de.Value*(int)de.Key;	
				dDirectionCount += (int)de.Value;
			}
			// The main direction is the count-weighted mean angle; with no motion pixels it
			// stays zero.
			dMaxDirection = dDirectionCount > 0 ? dSum / dDirectionCount : 0.0;
			foreach( DictionaryEntry de in DirectionList2 )
			{
				int key = (int)de.Key;
				GraphValue gv = new GraphValue();
				gv.AxisIndex = DirectionAxis.Add( (double)(int)key );
				// Direction values are fractions of all pixels, without the factor of 100 used for
				// speed.
				gv.Value = (double)DirectionList2[key] / (double)(iTotal);
				DirectionGraph.Add( gv );
			}

			// Table
			Table_MotionHistogram Table = new Table_MotionHistogram();

			// The pixel count is computed as an unsigned 64-bit product of the x and y element
			// counts.
			ulong NumPixels = DimXDesc.NumberOfElements * DimYDesc.NumberOfElements;
			Table.NumberOfPixels.Set( NumPixels );
			Table.NumberOfMotionPixels.Set( iCount );
			// For example, 250 motion pixels out of 10000 gives "2.50 %".
			double dPercentage = 100.0 * ((double)iCount / (double)NumPixels);
			Table.AreaOfMovement.Set( dPercentage.ToString( "f2" ) + " %" );
			// "e2" writes exponential notation with two decimals, for example 9.00e+001.
			Table.MaxSpeed.Set( dMaxSpeed.ToString( "e2" ) + " m/s" );
			Table.MinSpeed.Set( dMinSpeed.ToString( "e2" ) + " m/s" );
			Table.AverageSpeed.Set( dMean.ToString( "e2" ) + " m/s" );
			Table.StdDevSpeed.Set( dStdDev.ToString( "e2" ) + "m /s" ); 

			Table.MainDirection.Set( dMaxDirection.ToString( "f2" ) + " °deg" );
			Table.MinDirection.Set( dMin.ToString( "f2" ) + " °deg" );
			Table.MaxDirection.Set( dMax.ToString( "f2" ) + " °deg" );
		

			// The outputs are replaced only after every value has been computed; an exception
			// earlier leaves their previous content in place.
			m_SpeedResult.Object = SpeedGraph;
			m_DirectionResult.Object = DirectionGraph;
			m_TableResult.Object = Table;
		}


		/// <summary>
		/// Fetches the image from the selected result and resets the outputs when there is none.
		/// Exceptions are written through DebugTracer and not rethrown, so they never leave the
		/// observer callback.
		/// </summary>
		private void Calculate()
		{
			try
			{
				DMImage MotionImage = null;
				if( m_MotionVectorFieldResult != null )
				{
					MotionImage = m_MotionVectorFieldResult.Object as DMImage;
				}
				if( MotionImage == null )
				{
					ResetResultObjects();
					return;
				}

				CreateResultObjects();
				Calculate( MotionImage );

			}
			catch( Exception exc )
			{
				DebugTracer dtr = new DebugTracer();
				dtr.Write( exc );
				dtr.Trace();
			}
		}

		#region event handling 
		// ------------------------------------------------------------------------
		/// <summary>
		/// delegate callback function. called whenever an object, this class uses, has changed.
		/// </summary>
		private void m_Observer_UpdateEvent(object source, EventArgs e)
		{
			try
			{
				// The vector field is chosen again only when the source result set changed; any
				// other notification, such as a change to the field's own entry, just
				// recalculates.
				if ( m_Observer.HasEntryChanged( m_SourceResults.SubjectEntry ) )
				{
					UpdateMotionVectorFieldResult();
				}

				Calculate();
			}
			catch( Exception exc )
			{
				DebugTracer dtr = new DebugTracer();
				dtr.Write( exc );
				dtr.Trace();
			}
		}

		#endregion
	}




}
