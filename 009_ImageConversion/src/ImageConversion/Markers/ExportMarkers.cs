using System;
using System.Collections;
using System.Drawing;

namespace ImageConversion.Markers
{
	/// <summary>
	/// Video export markers for timestamps, microns, and text.
	/// </summary>
	public class ExportMarkers
	{
		/// <summary>
		/// While true, DrawToBitmap draws nothing. Reset clears this flag again.
		/// </summary>
		private bool m_bHide = false;
		private ArrayList m_entries = new ArrayList();
		/// <summary>
		/// Constructor
		/// </summary>
		public ExportMarkers() {}

		/// <summary>
		/// Draw onto the bitmap.
		/// </summary>
		public void DrawToBitmap(Bitmap bmap)
		{
			if(m_bHide)
				return;
            // The Graphics object is disposed after drawing. Entries must not keep it after their
            // Draw returns.
            using (Graphics bitmapGraphics = Graphics.FromImage(bmap))
            {
                foreach (ExportMarkerEntry entry in m_entries)
                {
                    entry.Draw(bitmapGraphics);
                }
            }
		}

		/// <summary>
		/// Add an entry to the export markers.
		/// </summary>
		public void Add(ExportMarkerEntry entry) 
		{
			m_entries.Add(entry);
		}

		/// <summary>
		/// Add a collection of entries.
		/// </summary>
		public void Add(ICollection entries)
		{
			m_entries.AddRange(entries);
		}

		/// <summary>
		/// Clear the collection.
		/// </summary>
		public void Clear()
		{
			m_entries.Clear();
		}

		/// <summary>
		/// Set the start time of the replay loop.
		/// </summary>
		public DateTime StartTime
		{
			// The start time only reaches date-time entries already added. Entries added later
			// need it set again.
			set
			{
				foreach(ExportMarkerEntry entry in m_entries)
				{
					ExportMarkerDateTime timedEntry = entry as ExportMarkerDateTime;
					if(timedEntry != null)
						timedEntry.StartTime = value;
				}
			}
		}

		/// <summary>
		/// Set the current time of the current frame.
		/// </summary>
		public DateTime ImageTime
		{
			set
			{
				foreach(ExportMarkerEntry entry in m_entries)
				{
					ExportMarkerDateTime timedEntry = entry as ExportMarkerDateTime;
					if(timedEntry != null)
						timedEntry.ImageTime = value;
				}
			}
		}

		/// <summary>
		/// Set the text string.
		/// </summary>
		public string Text
		{
			set
			{
				foreach(ExportMarkerEntry entry in m_entries)
				{
					ExportMarkerText textEntry = entry as ExportMarkerText;
					if(textEntry != null)
						textEntry.Text = value;
				}
			}
		}

		/// <summary>
		/// Set the pixel size.
		/// </summary>
		public double PixelSize
		{
			set
			{
				foreach(ExportMarkerEntry entry in m_entries)
				{
					ExportMarkerMicron micronEntry = entry as ExportMarkerMicron;
					if(micronEntry != null)
						micronEntry.PixelSize = value;
				}
			}
		}

		/// <summary>
		/// Hide the markers temporarily.
		/// </summary>
		public bool Hide
		{
			get { return m_bHide; }
			set { m_bHide = value; }
		}

		/// <summary>
		/// Only scale-bar entries keep state to reset. Hiding is turned off as well.
		/// </summary>
		public void Reset()
		{
			this.Hide = false;
			foreach(ExportMarkerEntry entry in m_entries)
			{
				ExportMarkerMicron micronEntry = entry as ExportMarkerMicron;
				if(micronEntry != null)
					micronEntry.Reset();
			}
		}

		/// <summary>
		/// Only scale-bar entries use the frame width. Like the other setters, it is passed on only
		/// to entries already in the list.
		/// </summary>
		public int ImageWidth
		{
			set
			{
				foreach(ExportMarkerEntry entry in m_entries)
				{
					ExportMarkerMicron micronEntry = entry as ExportMarkerMicron;
					if(micronEntry != null)
						micronEntry.ImageWidth = value;
				}
			}
		}
	}
}
