using System;
using System.Collections;
using TaldeVel;
using ImageProcessing;
using SoftwarePatterns;

namespace ImageConversion
{
	/// <summary>
	/// Walks every channel of the image and, per channel, every frame in the dimensions from index
	/// 2 up, handing each frame to m_FrameProcessor.
	/// </summary>
	public class DimensionFilter : Filter
	{
		private string m_baseFilename = "";
		private string m_fileExtension = "";

		public NewFrameHandler m_FrameProcessor;			// delegate to apply processing to the image
		public DimensionStartedHandler m_StartDimension;	// delegate to start a dimension, e.g. open a file
		public DimensionEndedHandler m_EndDimension;		// delegate to end a dimension, e.g. close a file

		DMImage m_imageSource;
		public DMImage ImageSource
		{
			get { return m_imageSource; }
			set { m_imageSource = value; }
		}

		public string Filename
		{
			get { return m_baseFilename; }
			set { m_baseFilename = value; }
		}

		public string FileExtension
		{
			get { return m_fileExtension; }
			set { m_fileExtension = value; }
		}

		int m_currentChannnel;
		ulong m_channelOffset;			// current channel offset
		ulong m_channelLength;			// length of the current channel

		double m_ManagedProgress;		// helper variable that keeps the progress
		double m_ManagedProgressStep = 1.0;	// progress increment per processed frame
		ITSubjectEntry<double> m_progressDisplay;	// a progress display subject entry

		/// <summary>
		/// Iterate over the entire "imageSource".  Using Delegates (the class' Events), internal
		/// data gets passed to (compute)-intensive processing
		/// </summary>
		/// <param name="progressDisplay">
		/// A Threshold tic entry to display progress during the long time processing takes.
		/// Changes it's state from 0.0 to 1.0</param>
		public void Iterate( ITSubjectEntry<double> progressDisplay )
		{
			this.m_progressDisplay = progressDisplay;

			int dc = m_imageSource.GetImageDescription().NumberOfDimensions;
			// Only dimensions from index 2 up are walked, so with two or fewer there is nothing to
			// do; the delegates and the progress display are never touched.
			if (dc <= 2) {
				// image contains no frames - just ignore & return
				return;
			}

			ArrayList dimInfo = new ArrayList( (int) dc - 2);	// "copy" of channel infos

			ImageProcessing.FrameFilter frameFilter = new ImageProcessing.FrameFilter();
			frameFilter.InputImage = m_imageSource;

			m_ManagedProgress = 0.0;
			m_ManagedProgressStep = 1.0/frameFilter.GetFrameCount();

			for( int i=2; i<(int)dc; i++ )					// add other dimensions etc to list
				dimInfo.Add( m_imageSource.GetImageDescription().GetDimDescription(i) );

			// Step is 1/(frames × channels); e.g. 10 frames and 3 channels give 1/30 ≈ 0.033 per
			// processed frame.
			m_ManagedProgressStep /= m_imageSource.GetImageDescription().NumberOfChannels;

			m_progressDisplay.Set( (double) 0 );// show progress...
			SubjectManager.Update();

			try {
				for( m_currentChannnel = 0; m_currentChannnel < m_imageSource.GetImageDescription().NumberOfChannels; m_currentChannnel++ ) {
					m_channelOffset = m_imageSource.GetImageDescription().GetChannelDescription(m_currentChannnel).MemoryOffset.BytesInc;
					// calculate the length of the current channel:
					m_channelLength = (ulong) m_imageSource.GetImageDescription().GetDimDescription(EDimIdentifier.dimFrame).MemoryIncrement.BytesInc;
					// Channel length = frame byte increment × frame count; e.g. 1024 bytes × 5
					// frames = 5120 bytes.
					m_channelLength *= (ulong) m_imageSource.GetImageDescription().GetDimDescription(EDimIdentifier.dimFrame).NumberOfElements;

					// append "_ch00" to output filenames...
					string cFilename = String.Format( "{0}_ch{1}", m_baseFilename, m_currentChannnel.ToString("00"));

					// InternalIterator removes entries from the list it gets, so each channel
					// needs its own full copy.
					InternalIterator( (ArrayList) dimInfo.Clone(), 0, cFilename );
				}
			} finally {
				// In finally so the display always reaches 1.0, even when a delegate throws.
				m_progressDisplay.Set( (double) 1 );// show progress...
				SubjectManager.Update();
			}
		}


		/// <summary> delegate type to be called every time a new frame has to be processed
		/// </summary>
		/// <param name="imageData"> the memory accessor. Do not use it outside the print method! </param>
		public delegate void NewFrameHandler( MemoryAccess imageData );
		public delegate void DimensionStartedHandler( string filename );
		public delegate void DimensionEndedHandler();

		/// <summary>
		/// Recursive iteration over last "dimInfo" element.
		/// </summary>
		/// <param name="offset">
		/// Offset helper variable. Holds offset distance passed from upper dimensions</param>
		private void InternalIterator( ArrayList dimInfo, ulong offset, string filename )
		{
			// The last entry is the outermost dimension left; the list is never empty here because
			// Iterate requires more than two dimensions.
			DMDimensionDescription current = (DMDimensionDescription) dimInfo[ dimInfo.Count-1 ];

			// frame numbering starts with "0"
			if( dimInfo.Count > 1 ) {
				// Consumed before recursing; each recursive call gets a clone, so sibling
				// iterations all see the same remaining list.
				dimInfo.RemoveAt( dimInfo.Count-1 );
				ulong newOffset = offset;

				for( int i=0; i<(int)current.NumberOfElements; i++ ) {
					// Index is zero-padded to three digits, e.g. 7 becomes "007".
					string newFilename = String.Format( "{0}_{1}{2}", filename, current.DimensionTag, i.ToString("000") );

					InternalIterator( (ArrayList) dimInfo.Clone(), newOffset, newFilename );
					newOffset += current.MemoryIncrement.BytesInc;
				}
			}
			else {	// begin...
				// One output file per run of the innermost dimension; the start and end delegates
				// bracket all of its frames and must be assigned.
				string currentname = String.Format( "{0}_{1}.{2}", filename, current.DimensionTag, m_fileExtension );
				m_StartDimension(currentname);	// start dimension...

				for( int i=0; i<(int)current.NumberOfElements; i++ ) {
					// print frame
					MemoryAccess memAcc = m_imageSource.GetMemory((ulong)((uint)offset+(uint)m_channelOffset), m_channelLength, false );
					m_FrameProcessor( memAcc );
					// Disposed right after the handler returns, so the handler must not keep the
					// accessor.
					memAcc.Dispose();
					offset += current.MemoryIncrement.BytesInc;

					m_ManagedProgress += m_ManagedProgressStep;
					// Rounded to two decimals, e.g. 0.3333 shows as 0.33.
					m_progressDisplay.Set( (int)(m_ManagedProgress*100+0.5)/100.0 );// show progress...
					SubjectManager.Update();
				}

				m_EndDimension();		// end dimension...
			}
		}
	}
}
