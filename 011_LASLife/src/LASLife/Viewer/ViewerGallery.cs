/*
 * Shows the exposures of the images under the selected experiment element as thumbnails, either in
 * a single scrolling strip or in a scrolling grid, depending on the gallery splitter's state. The
 * image list gives each image a run of consecutive global exposure indices, and every thumbnail,
 * selection and scroll position uses those global indices. Scrollbar values are pixel offsets plus
 * one; they are turned into a visible frame range, and thumbnail views whose frames leave that
 * range are reused for the frames coming into view. Changes to the viewer subject's image, frame,
 * channels or input element, seen through an observer, reload the list or move the selection. A
 * click on a thumbnail writes the chosen image and frame back to the subject.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

using SoftwarePatterns;
using CommonDataStructures;
using TaldeVel;
using VelmeTro.GUI;
using SubjectNode = LASLife.Viewer.ViewerControl.SubjectNode;
using VelmeTro.BaseControls;
using BRABETIX;

using ImageProcessing;
using GUISubject;

namespace LASLife.Viewer
{
	/// <summary>
	/// Implements IGalleryThumbnailCollection; GallerySplitter must be assigned before any layout
	/// or display method runs, because IsHorizontalAlignment reads the splitter's state.
	/// </summary>
	public class ViewerGallery : RALVONOPanel, IGalleryThumbnailCollection
	{
		private const int m_defaultImageWidth = 150;
		private const int m_defaultImageHeight = 150;
		/// <summary>
		/// Pixel gap kept on each side of the thumbnail area; row and column counts subtract twice
		/// this value from the client size.
		/// </summary>
		private const int m_nMargin = 20;
		private LMSHScrollBar m_HScrollbar = null;
		private LMSVScrollBar m_VScrollbar = null;
		private LMSCollapsibleSplitter m_GallerySplitter = null;
		/// <summary>
		/// Filter fed with the current image; OnResize does layout work only once its InputImage
		/// has been set by UpdateCurrentImage.
		/// </summary>
		private FrameFilter m_frameFilter = new FrameFilter();
		/// <summary>
		/// Thumbnail views in display order; entries may carry FrameNumber -1, meaning they are
		/// cleared and show nothing.
		/// </summary>
		private ArrayList m_thumbnails = new ArrayList();
		/// <summary>
		/// GalleryImageInfo entries in order, each holding the StartExposure..EndExposure range of
		/// global indices for one image.
		/// </summary>
		private ArrayList m_imageInfoList = new ArrayList();
		private SubjectNode m_viewerSubject;
		private ExpTreeSubjectNode m_expTreeSubject;
		private IObserver m_observer;
		protected int m_viewerImageID;
		/// <summary>
		/// Last horizontal scrollbar value, on the same one-based scale as the bar; it is compared
		/// with the new value to choose the scroll direction.
		/// </summary>
		private int m_previousScrollPos = 0;
		private int m_previousVertScrollPos = 0;
		/// <summary>
		/// Current layout: 1 row and a column count in strip mode, or a grid of rows and columns;
		/// ResizeImages recomputes both.
		/// </summary>
		private int m_displayedRows = 1;
		private int m_displayedCols = 7;
		/// <summary>
		/// Width stays at the default 150 px; ResizeImages changes only the height.
		/// </summary>
		private System.Drawing.Size m_imageSize = new System.Drawing.Size(m_defaultImageWidth, m_defaultImageHeight);
		/// <summary>
		/// Selected frame as a global exposure index across all images in the list, or -1 before
		/// anything is selected.
		/// </summary>
		protected int m_selectedFrame = -1;
		private int m_selectedElementID = 0;
		protected int m_selectedChannel = -1;
		private bool m_forceOverlayMode = true;
		/// <summary>
		/// Frame range shown by the last display update; -1 forces the next CheckChangedPositions
		/// call to report a change.
		/// </summary>
		private int m_firstVisibleFrame = -1;
		private int m_lastVisibleFrame = -1;
		private int DisplayableThumbnails
		{
			get
			{
				// Number of thumbnail slots in the current layout, e.g. 7 columns by 1 row gives
				// 7.
				return m_displayedCols * m_displayedRows;
            }
        }
		
		public LMSCollapsibleSplitter GallerySplitter
		{
			get
			{
				return m_GallerySplitter;
			}
			set
			{
				m_GallerySplitter = value;
				// Subscribes to the splitter's state changes, because a change can switch between
				// strip and grid layout.
				m_GallerySplitter.SplitterStateChanged += new EventHandler(m_GallerySplitter_SplitterStateChanged);
			}
		}

		// sum of the displayable exposures of all images in the gallery
		private long TotalExposures
		{
			get
			{
				long total = 0;
				foreach (GalleryImageInfo info in m_imageInfoList)
				{
					total += info.DisplayableExposures;
				}
				return total;
			}
		}
		
		/// <summary>
		/// Each of the four subject entries registered here is checked in OnUpdateObserver; both
		/// scrollbars start at value 1, which is treated as pixel offset 0 everywhere.
		/// </summary>
		public ViewerGallery(SubjectNode viewerSubject)
		{
			m_viewerSubject = viewerSubject;
			m_expTreeSubject = ExpTreeSubjectNode.Instance;

			m_observer = SubjectManager.CreateObserver("ViewerGallery");
			m_observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
			m_observer.Register(m_viewerSubject.CurrentImageID);
            m_observer.Register(m_viewerSubject.CurrentImageFrameIndex);
			m_observer.Register(m_viewerSubject.ActiveChannels);
			m_observer.Register(m_viewerSubject.InputElementID);

			m_HScrollbar = new LMSHScrollBar();
			m_HScrollbar.Visible = true;
			m_HScrollbar.Minimum = 1;
			m_HScrollbar.Value = 1;
			m_HScrollbar.ValueChanged += new System.EventHandler(m_HScrollbar_ValueChanged);

			m_VScrollbar = new LMSVScrollBar();
			m_HScrollbar.Visible = false;
			m_VScrollbar.Minimum = 1;
			m_VScrollbar.Value = 1;
			m_VScrollbar.Visible = false;
			m_VScrollbar.ValueChanged += new EventHandler(m_VScrollbar_ValueChanged);

			this.Controls.Add(m_HScrollbar);
			this.Controls.Add(m_VScrollbar);

            // Reloads the gallery when the data container reports a change to the displayed image.
            PostMessage_DataContainerChange.GetHandler().Event += new PostMessageChangeHandler(OnDataManager_Change);
            this.MouseUp += new MouseEventHandler(ViewerGallery_MouseUp);
		}
		
		private void m_GallerySplitter_SplitterStateChanged(object sender, EventArgs e)
		{
            // The forget-positions, resize, redisplay order makes sure the new layout is redrawn
            // even if the visible frame range stays the same.
            ResetChangedPositions();
			ResizeImages();
			UpdateDisplay();
		}
		
		protected override void Dispose(bool disposing)
		{
			// The observer is unhooked and disposed only on an explicit dispose, while both
			// scrollbars are disposed in either case before the base class disposes.
			if (disposing)
			{
				if (m_observer != null)
				{
					m_observer.UpdateEvent -= new ObserverUpdateHandler(OnUpdateObserver);
					m_observer.Dispose();
					m_observer = null;
				}
			}
			if (m_HScrollbar != null)
			{
				m_HScrollbar.Dispose();
				m_HScrollbar = null;
			}
			if (m_VScrollbar != null)
			{
				m_VScrollbar.Dispose();
				m_VScrollbar = null;
			}
			base.Dispose(disposing);
		}

		private void ViewerGallery_MouseUp(object sender, MouseEventArgs e)
		{
			// Only a left click selects; the first thumbnail whose rectangle holds the point wins,
			// and its FrameNumber, a global index, is passed on.
			if (e.Button == MouseButtons.Left)
            {
                Point location = new Point(e.X, e.Y);
                // check if the thumbnail at the location has been clicked
                for (int i = 0; i < m_thumbnails.Count; i++)
                {
                    ThumbNailView thumb = (ThumbNailView)m_thumbnails[i];
                    Rectangle thumbnailRect = new Rectangle(thumb.Location, thumb.Size);
                    if (thumbnailRect.Contains(location))
                    {
                        SetSelectedExposure(thumb.ImageID, thumb.FrameNumber);
                        return;
                    }

                }
            }
        }

		// called by the PostMessage handler that is triggered when the data container changes;
		// the current image is reloaded if it is one of the changed elements
		private void OnDataManager_Change(object source, PostMessageArgs Args)
		{
			// The handler stays subscribed to the post-message event, so a message can arrive
			// after this control is disposed.
			if (this.IsDisposed)
				return;
			
			PostMessage_DataContainerChange message = (PostMessage_DataContainerChange)Args.Information;

			if (message.IDTable.Contains(m_viewerImageID))
			{
				UpdateCurrentImage(false);
			}
		}

		#region Image and thumbnail loading


		/// <summary>
		/// Returns the first image with displayable exposures whose StartExposure..EndExposure
		/// range holds frameNum, or null when the list is empty or no range matches.
		/// </summary>
		private GalleryImageInfo FindImageInfo(long frameNum)
		{
			if (m_imageInfoList.Count > 0)
			{
				GalleryImageInfo imgInfo = (GalleryImageInfo)m_imageInfoList[0];
				int i = 0;
				while ((imgInfo.DisplayableExposures <= 0) ||
					(frameNum < imgInfo.StartExposure || frameNum > imgInfo.EndExposure))
				{
					if (i >= m_imageInfoList.Count)
					{
						imgInfo = null;
						break;
					}
					imgInfo = (GalleryImageInfo)m_imageInfoList[i++];
				}
				return imgInfo;
			}
			else
				return null;
		}

		// these images will be loaded from the data container

		private void LoadNewThumbnails(ref ArrayList recycleList, long startFrame, long endFrame)
		{
			// Fills thumbnails for global frames startFrame..endFrame by taking views from
			// recycleList, so at most recycleList.Count frames are loaded; the loop stops at the
			// first frame that belongs to no image.
			try
			{
				// Time stamps are given relative to the first time stamp of the image holding
				// global frame 0; MinValue means none was found, and CreateFrameDescription then
				// uses the image's own first stamp.
				DateTime firstStartTime = DateTime.MinValue;
				GalleryImageInfo imgInfo = FindImageInfo(0);
				if (imgInfo != null)
				{
					DMImage img = imgInfo.DMElement as DMImage;
					if (img != null)
					{
						ArrayList ts = img.GetTimeStampList(0, new Hashtable(), EDimIdentifier.DimTime);
						if (ts.Count > 0)
							firstStartTime = (DateTime)ts[0];
					}
				}
				DMImage lastDMImage = null;
				for (long index = startFrame; index <= endFrame; index++)
				{
					imgInfo = FindImageInfo(index);
					if (imgInfo == null)
						break;
					// The image is looked up again only when the frame crosses into another
					// element.
					if (lastDMImage == null || imgInfo.DMElementNode.ElementID != lastDMImage.ElementID)
						lastDMImage = (DMImage)imgInfo.DMElement;
					if ((imgInfo != null) && (index >= imgInfo.StartExposure) && (index <= imgInfo.EndExposure))
					{
						if (recycleList.Count > 0)
						{
							// Position of the frame inside its own image, used for the text; e.g.
							// global frame 7 in an image starting at 5 gives 2.
							long frameNum = (long)(index - imgInfo.StartExposure);
							ThumbNailView thumb = (ThumbNailView)recycleList[0];
							recycleList.RemoveAt(0);
							// create the thumbnail image using the data manager

							thumb.ClearBitmap();
							thumb.BackColor = Color.Black;
							thumb.Description = CreateFrameDescription(firstStartTime, imgInfo.Name, lastDMImage, frameNum);

							FrameFilter thumbNailFilter = new FrameFilter();
							thumbNailFilter.InputImage = lastDMImage;

							// During acquisition from a live source, frames beyond the server's
							// current frame are not fetched and stay as a cleared black thumbnail;
							// file data and an idle scanner always load.
							int realStopFrame = HWServerConnection.ServerStateNode_Root.Instance.Acquire.CurrentFrame.Value;
							EScanState scanState = (EScanState)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanState.Get();
							EDataSource dataSourceType = (EDataSource)HWServerConnection.ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentType.Value;
							if ((dataSourceType == EDataSource.FilesOnHD) || (scanState == EScanState.eScanIdle) || (index <= realStopFrame))
								thumb.SetBitMap(thumbNailFilter.GetFrame(index), m_viewerSubject.ActiveChannels.Get());
							thumb.FrameNumber = (int)index;
							thumb.ImageID = imgInfo.ID;

							m_thumbnails.Add(thumb);
						}
					}
				}
			}
			catch (Exception e)
			{
				DebugTracer d = new DebugTracer();
				d.Write(e);
				d.Trace();
			}
		}


		/// <summary>
		/// Beginning means the view moved towards lower frames, so new thumbnails go in front of
		/// the kept ones; End means they go after.
		/// </summary>
		private enum ScrollDirection
		{
			Beginning = 0,
			End = 1,

		}

		// when scrolling through the gallery, the existing ThumbnailImages in the list will be reused
		// the new ones will be created by LoadNewThumbnails

		private void UpdateThumbnailsList(long startFrame, long endFrame, ScrollDirection dir)
		{
			// Splits the views into those whose frame is still inside startFrame..endFrame, kept
			// as they are, and the rest, which are refilled; if nothing falls outside, the list is
			// left alone.
			ArrayList newList = new ArrayList();
			ArrayList deleteList = new ArrayList();
			foreach (ThumbNailView thumb in m_thumbnails)
			{
				if ((startFrame <= thumb.FrameNumber) && (endFrame >= thumb.FrameNumber))
				{
					newList.Add(thumb);
				}
				else
				{
					deleteList.Add(thumb);
				}
			}


			if (deleteList.Count > 0)
			{

				m_thumbnails.Clear();
				// Scrolling back loads only the frames before the first kept one and puts them in
				// front; e.g. range 2..8 with 4..8 kept loads 2..3.
				if (dir == ScrollDirection.Beginning)
				{
					int l = newList.Count;
					if (l > 0)
					{
						endFrame = ((ThumbNailView)newList[0]).FrameNumber - 1;
					}
					LoadNewThumbnails(ref deleteList, startFrame, endFrame);

					m_thumbnails.AddRange(newList);
				}
				else
				{
					// Scrolling forward keeps the views and loads from the frame after the last
					// kept one; e.g. 0..6 moving to 2..8 keeps 2..6 and refills the views of 0 and
					// 1 with 7 and 8.
					int l = newList.Count;
					if (l > 0)
					{
						startFrame = ((ThumbNailView)newList[l - 1]).FrameNumber + 1;
						m_thumbnails.AddRange(newList);
					}
					LoadNewThumbnails(ref deleteList, startFrame, endFrame);
				}

				// Views left over when fewer frames exist than slots (near the end of the data)
				// are cleared and kept at the tail so the slot count stays fixed.
				if (deleteList.Count > 0)
				{
					// if not all thumbnails are overwriten: 
					// set description and frame number to 0 so that nothing is displayed
					foreach (ThumbNailView thumb in deleteList)
					{
						thumb.ClearBitmap();
						thumb.Description = String.Empty;
						thumb.FrameNumber = -1;
						thumb.ImageID = -1;
					}
					// append the "dirty" thumbnails so that their locations will be corrected
					m_thumbnails.AddRange(deleteList);
				}
			}
		}

		// called if the user scrolls in the horizontal aligment

		private void UpdateThumbnailDisplay(int hPosition, ScrollDirection dir)
		{
			// hPosition is a pixel offset: e.g. width 150 and offset 320 give first frame 2, and
			// thumbnails shift by 2*150-320 = -20 px so frame 2 is partly cut off at the left.
			int lastVisibleFrame = 0;
			int firstVisibleFrame = hPosition / m_imageSize.Width;
			// Last frame is first + min(frames left, columns) - 1; e.g. 10 exposures, 7 columns,
			// first 2 gives 8, and it never goes below 0.
			int nHow = (int)this.TotalExposures - firstVisibleFrame;
			int nMax = Math.Min(nHow, m_displayedCols);
			lastVisibleFrame = Math.Min(firstVisibleFrame + nMax - 1, (int)this.TotalExposures);
			lastVisibleFrame = Math.Max(lastVisibleFrame, 0);
            // Skips the reload and redraw when the visible range matches the last update.
            if (!CheckChangedPositions(firstVisibleFrame, lastVisibleFrame)) return;

			// Update the information in m_ThumbnailCollection
			UpdateThumbnailsList(firstVisibleFrame, lastVisibleFrame, dir);
			
			// Move all thumbnails
			RepositionThumbnails(firstVisibleFrame * m_imageSize.Width - hPosition);


			// Redraw all necessary images and update the screen
			RedrawImages();
		}

        /// <summary>
        /// Stores the new range in any case, so a second call with the same range reports no
        /// change.
        /// </summary>
        private bool CheckChangedPositions(int firstVisibleFrame, int lastVisibleFrame)
        {
            bool changed;
            if (firstVisibleFrame != m_firstVisibleFrame || lastVisibleFrame != m_lastVisibleFrame)
            {
                changed = true;
            }
            else
            {
                changed = false;
            }
            m_firstVisibleFrame = firstVisibleFrame;
            m_lastVisibleFrame = lastVisibleFrame;
            return changed;
        }

        /// <summary>
        /// Callers use this before layout changes so the next display update always reloads and
        /// redraws.
        /// </summary>
        private void ResetChangedPositions()
        {
            m_firstVisibleFrame = -1;
            m_lastVisibleFrame = -1;
        }

		// called if the user scrolls in the vertical aligment

		private void UpdateThumbnailDisplayVertical(int vPosition, ScrollDirection dir)
		{
			int lastVisibleRow = 0;
			// A vertical offset maps to a whole row and then to its first frame; e.g. height 190,
			// offset 400 and 4 columns give row 2 and frame 8.
			int firstVisibleRow = vPosition / m_imageSize.Height;
			int firstVisibleFrame = firstVisibleRow * m_displayedCols;
			int totalExposures = (int)this.TotalExposures;
			// The range covers a full screen of rows but stops at the last exposure; e.g. 3x4
			// slots, 30 exposures and first frame 24 give 24..29.
			int frameCount = Math.Min(m_displayedRows * m_displayedCols, totalExposures - firstVisibleFrame);
			lastVisibleRow = Math.Min(firstVisibleFrame + frameCount -1, totalExposures -1 );
            lastVisibleRow = Math.Max(lastVisibleRow, 0);
            if (!CheckChangedPositions(firstVisibleFrame, lastVisibleRow)) return;

			// Update the information in m_ThumbnailCollection
			UpdateThumbnailsList(firstVisibleFrame, lastVisibleRow, dir);
			
			// Move all thumbnails
			RepositionThumbnails(Math.Max(firstVisibleFrame * m_imageSize.Height / m_displayedCols - vPosition, 0));

			// Redraw all necessary images and update the screen
			RedrawImages();
		}
		
		/// <summary>
		/// Draws into the double buffer: the whole area is cleared black, then each thumbnail
		/// bitmap is drawn at its own location, in list order; OnPaint copies the buffer to the
		/// screen.
		/// </summary>
		private void RedrawImages()
		{
			try
			{
				using(Graphics g = m_DoubleBuffer.GetBufferGraphicsDevice(this.BackColor,this.ClientSize))
				{
					g.Clear(Color.Black);
				


					// Draw bitmaps one by one
					// use DrawImgageUnscaled, because CreateThumbnail already resized the image
					foreach (ThumbNailView thumb in m_thumbnails)
					{
						g.DrawImageUnscaled(thumb.GetBitMap(),thumb.Location.X, thumb.Location.Y);
					}
				}				
				
				this.Invalidate();
			}
			catch (DMException e)
			{
				DebugTracer d = new DebugTracer();
				d.Write(e);
				d.Write(this.ClientSize.ToString());
				d.Trace();
			}
		}
		
		/// <summary>
		/// Positions follow list order, so the list must already be sorted by frame; Position is
		/// the pixel offset of the first thumbnail.
		/// </summary>
		private void RepositionThumbnails(int Position)
		{
			if (IsHorizontalAlignment())
			{
				int x = m_nMargin + Position;
				int y = 10;
				for(int i = 0; i < m_thumbnails.Count; i++)
				{
					ThumbNailView thumb = (ThumbNailView)m_thumbnails[i];
					thumb.Location = new Point(x,y);
					x += thumb.Size.Width;

					// Only sets the selection flag; UpdateSelectedExposure is the one that also
					// clears it on other thumbnails.
					if (thumb.FrameNumber == m_selectedFrame && thumb.ImageID == m_viewerImageID)
					{
						thumb.Selected = true;
					}
				}
			}
			else
			{
				int x = m_nMargin;
				int y = 10 + Position;
				for(int i = 0 ; i < m_thumbnails.Count; i++)
				{
					ThumbNailView thumb = (ThumbNailView)m_thumbnails[i];
					thumb.Location = new Point(x,y);
					x += thumb.Size.Width;
					// Wraps to a new row once the next thumbnail would reach past the right edge
					// minus the vertical scrollbar width and 5 px.
					if (x + thumb.Size.Width > this.ClientRectangle.Right - m_VScrollbar.Width - 5)
					{
						x = m_nMargin;
						y += thumb.Size.Height;
					}
					
					if (thumb.FrameNumber == m_selectedFrame && thumb.ImageID == m_viewerImageID)
					{
						thumb.Selected = true;
					}
				}
			}
		}
		
		#endregion Image and thumbnail loading
		
		
		#region Scrollbar Handling 
		
		//Method sets the value/s of the scrollbars and recalculates the total size parameter depending on the zoom factor
		private void SetScrollBars(int newHValue , int newVValue) 
		{
			// A negative value leaves that scrollbar unchanged; setting Value can raise
			// ValueChanged, which calls the scroll handlers and redraws.
			if (newHValue >= 0)
			{
				m_HScrollbar.LargeChange = DisplayableThumbnails * m_imageSize.Width;
				m_HScrollbar.SmallChange = m_imageSize.Width;
				// Maximum spans one more frame than exists; e.g. 10 exposures of width 150 gives
				// 1650.
				m_HScrollbar.Maximum = ((int)TotalExposures + 1) * m_imageSize.Width;
				m_HScrollbar.Value = newHValue;
			}
			if (newVValue >= 0)
			{
				m_VScrollbar.LargeChange = this.m_displayedRows * m_imageSize.Height;
				m_VScrollbar.SmallChange = m_imageSize.Height;

				// Rows are rounded up: e.g. 10 exposures in 4 columns give 3 rows, so Maximum is 4
				// row heights.
				int totalRows = (int)TotalExposures / m_displayedCols;
				if ((int)TotalExposures % m_displayedCols > 0)
					totalRows ++;
				m_VScrollbar.Maximum = (totalRows + 1) * m_imageSize.Height;
				m_VScrollbar.Value = Math.Min(newVValue, m_VScrollbar.Maximum);
			}
		}

		#endregion
		
		#region Text description 


		// calculates the dim positions so that they can be added to the text description 

		private ArrayList CreateDimPositions(DMImage Img, int frameNumber)
		{
			// Treats dimensions 2 and up as digits of a mixed-radix number, with the highest
			// dimension most significant, and splits the frame number into one position per
			// dimension.
			DMImageDescription imgDesc = Img.GetImageDescription();

			// calculate the divisors
			int divisor = 1;
			for(int dim = 2; dim < imgDesc.NumberOfDimensions; dim++)
			{
				divisor *= (int)imgDesc.GetDimDescription(dim).NumberOfElements;
			}
			ArrayList newList = new ArrayList();
			int remainder = frameNumber;
			// Example with dimension 2 of 3 elements and dimension 3 of 4 elements: divisor starts
			// at 12, frame 7 gives position 7/3 = 2 for dimension 3, remainder 1 gives position 1
			// for dimension 2, and reversing yields [1, 2], indexed by dim - 2.
			for(int dim = imgDesc.NumberOfDimensions - 1 ; dim >= 2; dim--)
			{
				DMDimensionDescription dimDesc = imgDesc.GetDimDescription(dim);
				divisor /= (int)dimDesc.NumberOfElements;
				int position = remainder / divisor;
				newList.Add(position);
				remainder -= position * divisor;
			}
			newList.Reverse();
			return newList;
		}
		
		// adds line to a string that describes one dimension of an image 
		private string CreateFrameDescription(DateTime FirstImageStartTime, string name, DMImage image, long exposureNumber)
		{
			// Builds the tooltip text: the image name on the first line, then one line for each
			// dimension from 2 up; on DMException the result is an empty string.
			string tagDescription = "";
            try
            {
                DMImageDescription imgDesc = image.GetImageDescription();

                ArrayList timestamps = image.GetTimeStampList(0, new Hashtable(), EDimIdentifier.DimTime);
                DateTime firstStartTime = FirstImageStartTime;
                int timeStepSize = 1;
                if (firstStartTime == DateTime.MinValue)
                {
                    if (timestamps.Count > 0)
                        firstStartTime = (DateTime)timestamps[0];
                }

                tagDescription = string.Format("{0}\r\n", name);

                long frameNum = exposureNumber;

                ArrayList dimPositions = CreateDimPositions(image, (int)frameNum);

                // create description for all positional dimensions
                for (int dim = 2; dim < imgDesc.NumberOfDimensions; dim++)
                {
                    string dimDescription = "";
                    DMDimensionDescription dimDesc = imgDesc.GetDimDescription(dim);
                    int position = (int)dimPositions[dim - 2];

                    // A dimension with several elements but zero length has no physical scale, so
                    // its one-based index is printed instead, e.g. position 0 prints pos=1.
                    if ((dimDesc.NumberOfElements > 1) && (dimDesc.Length == 0))
                    {
                        dimDescription = string.Format(" {1} pos={0}\r\n", (position + 1).ToString(), dimDesc.DimensionTag);
                        tagDescription += dimDescription;
                    }
                    else
                    {
                        double dimValue = dimDesc.GetPhysicalValueOfElement((ulong)position);
                        switch (dimDesc.DimID)
                        {
                            case EDimIdentifier.DimZ:	// DimZ
                                // Physical values are scaled before printing: Z by 10^6 with label
                                // µm, X and Y by 10^9 with label nm.
                                dimValue *= 1000000; // in µ
                                dimDescription = string.Format(" {1}={0}µm\r\n", dimValue.ToString("0.0"), dimDesc.DimensionTag);
                                timeStepSize *= (int)dimDesc.NumberOfElements;
                                break;
                            case EDimIdentifier.DimY:	// DimY
                                dimValue *= 1000000000; // in nm
                                dimDescription = string.Format(" {1}={0}nm\r\n", dimValue.ToString("0"), dimDesc.DimensionTag);
                                timeStepSize *= (int)dimDesc.NumberOfElements;
                                break;
                            case EDimIdentifier.DimX:	// DimX
                                dimValue *= 1000000000; // in nm
                                dimDescription = string.Format(" {1}={0}nm\r\n", dimValue.ToString("0"), dimDesc.DimensionTag);
                                timeStepSize *= (int)dimDesc.NumberOfElements;
                                break;
                            case EDimIdentifier.DimC:	// DimC
                                // Appends the exposure number plus one directly to the text rather
                                // than through dimDescription.
                                tagDescription += string.Format("{1}={0}\r\n", frameNum + 1, dimDesc.DimensionTag);
                                break;
                            case EDimIdentifier.DimTime:	// DimTime
                                // Time is shown in seconds from the first start time, taken from
                                // the stored stamp when one exists for this position.
                                if (position < timestamps.Count)
                                {
                                    DateTime exposureTime = (DateTime)timestamps[position];
                                    TimeSpan delta = exposureTime.Subtract(firstStartTime);
                                    dimDescription = string.Format(" {1}={0}sec\r\n", delta.TotalSeconds.ToString("0.0000"), dimDesc.DimensionTag);
                                }
                                else if (timestamps.Count > 1)
                                {
                                    // Past the last stamp, time is extended at the last interval:
                                    // stamps at 0, 2 and 4 s with position 5 give 4 + 3*2 = 10 s.
                                    int lastElement = timestamps.Count - 1;
                                    int elementsToGo = position - lastElement;
                                    TimeSpan delta = ((DateTime)timestamps[lastElement]).Subtract((DateTime)timestamps[lastElement - 1]);
                                    TimeSpan extraTime = new TimeSpan(0, 0, 0, 0, 0);
                                    for (int i = 0; i < elementsToGo; i++)
                                    {
                                        extraTime = extraTime.Add(delta);
                                    }
                                    DateTime foo = (DateTime)timestamps[lastElement];
                                    DateTime needed = foo.Add(extraTime);
                                    TimeSpan delta2 = needed.Subtract(firstStartTime);
                                    dimDescription = string.Format(" {1}={0}sec\r\n", delta2.TotalSeconds.ToString("0.000"), dimDesc.DimensionTag);
                                }
                                else
                                {
                                    // With fewer than two stamps there is no interval, so the
                                    // dimension's physical value is printed.
                                    dimDescription = string.Format(" {1}={0}sec\r\n", dimValue.ToString("0.000"), dimDesc.DimensionTag);
                                }
                                break;
                            case EDimIdentifier.DimWavelength:
                                dimDescription = string.Format(" {2}={0}{1}\r\n", dimValue.ToString("0.0"), dimDesc.Unit, dimDesc.DimensionTag);
                                timeStepSize *= (int)dimDesc.NumberOfElements;
                                break;
                        }
                        tagDescription += dimDescription;
                    }
                }
            }
			catch (DMException e)
			{
				DebugTracer d = new DebugTracer();
				d.Write(e);
				d.Trace();
                tagDescription = String.Empty;
			}
            return tagDescription;
		}
		
		#endregion
		
		/// <summary>
		/// Recomputes the ranges in list order; an element with child nodes gets a single index and
		/// the next element starts at that same index.
		/// </summary>
		private void UpdateChildList()
		{
			long frameStart = 0;
			foreach (GalleryImageInfo imgInfo in m_imageInfoList)
			{
				imgInfo.StartExposure = frameStart;
				if (imgInfo.DMElementNode.Children.Count != 0)
				{
					imgInfo.EndExposure = frameStart;
				}
				else
				{
					imgInfo.EndExposure = frameStart + imgInfo.DisplayableExposures -1;
					frameStart += imgInfo.DisplayableExposures;
				}
			}
		}
		
		/// <summary>
		/// Builds one entry per DMImage input of the element, in consecutive ranges from
		/// startFrame, which is advanced by ref; e.g. 3 and 5 exposures from 0 give 0..2 and 3..7.
		/// </summary>
		private ArrayList CreateChildList(DCNode element, ref long startFrame)
		{
			ArrayList childList = new ArrayList();
			// A null element or any exception gives an empty or partial list, so the gallery shows
			// no frames rather than failing.
			if (element == null)
				return childList;
			try
			{
				List<DCNode> active = ExperimentManager.CreateInputList(element.ElementID, typeof(DMImage), false);
				
				foreach (DCNode child in active)
				{
					GalleryImageInfo info = new GalleryImageInfo(child);
					info.StartExposure = startFrame;
					info.EndExposure = startFrame + info.DisplayableExposures - 1;
					startFrame += info.DisplayableExposures;
                    childList.Add(info);
				}
			}
			catch (Exception e)
			{
				DebugTracer d = new DebugTracer();
				d.Write(e);
				d.Trace();
			}
			return childList;
		}

		private void UpdateCurrentImage(bool experimentTreeUpdate)
		{
			int currID = m_viewerSubject.CurrentImageID.Get();

			// An ID of 0 or below means no image; the state is left as it is.
			if (currID > 0)
			{
				m_viewerImageID = currID;
				// Recomputed again after the reload below would be needed if the input element
				// changed, since the corrected index depends on the image list.
				m_selectedFrame = this.GetCorrectedViewerFrameIndex();

				if (this.Visible)
				{
					int selectedNodeID = m_viewerSubject.InputElementID.Get();
					// The image list is rebuilt only when the input element differs from the one
					// last loaded.
					if (selectedNodeID != m_selectedElementID)
					{
						m_selectedElementID = selectedNodeID;
						UpdateFromExperimentTree(selectedNodeID);
					}
					// find the selected image
					DMObject obj = null;

					try
					{
						obj = DataManager.Instance.Factory.GetElement(currID);

						if (obj != null && obj is DMImage)
						{
							DMImage activeImage = (DMImage)obj;
							m_previousScrollPos = 0;

							m_frameFilter.InputImage = (IImage)activeImage;

							// Order matters: slots are marked for reload, visibility is set,
							// ResizeImages sets rows, columns and image size, and only then are
							// views added or removed and rescaled to that size.
							ResetThumbnailList();
							SetScrollBarVisibility();
							ResizeImages();
							ResizeImageCollection();
							RescaleThumbnails();

							UpdateDisplay();
						}
					}
					catch (DMException e)
					{
						DebugTracer d = new DebugTracer();
						d.Write(e);
						d.Trace();
					}

				}
			}
		}

		private void UpdateFromExperimentTree(int elementID)
		{
			try
			{
				// The element fetched here is not used further; the list comes from the experiment
				// tree node with the same ID.
				DMObject current = DataManager.Instance.Factory.GetElement(elementID);
				
				long startFrame = 0;
				// The old list is replaced by a new one built from frame 0, so any range held
				// elsewhere refers to the old list.
				m_imageInfoList.Clear();
				m_imageInfoList = CreateChildList(ExperimentManager.Instance.GetNode(elementID), ref startFrame);
			}
			catch (DMException e)
			{
				DebugTracer d = new DebugTracer();
				d.Write(e);
				d.Trace();
			}
		}
		private void OnUpdateObserver(object sender,System.EventArgs e)
		{
			if (this.Visible)
			{
                // When the input element changed, the image list is reloaded first so the
                // corrected frame index below uses the new ranges.
                if (m_observer.HasEntryChanged(m_viewerSubject.InputElementID))
				{
					int inputElementID = m_viewerSubject.InputElementID.Get();
					UpdateFromExperimentTree(inputElementID);
				}

				bool channelChanged = m_observer.HasEntryChanged(m_viewerSubject.ActiveChannels);
				bool frameChanged = m_observer.HasEntryChanged(m_viewerSubject.CurrentImageFrameIndex);
				frameChanged |= m_observer.HasEntryChanged(m_viewerSubject.CurrentImageID);
				bool inChanged = m_observer.HasEntryChanged(m_viewerSubject.InputElementID);
				int currentFrame = GetCorrectedViewerFrameIndex();
				// Forces the display update below to redraw even if the visible range stays the
				// same.
				ResetChangedPositions();

				if (inChanged)
				{
					UpdateCurrentImage(false);
					frameChanged = true;
				}
					
				if (channelChanged)
				{
					UpdateOverlayOrChannels(currentFrame);
				}
				
				// change the current exposure in the gallery	
				if (frameChanged)
				{
					// The image ID and the global frame are both read fresh from the subject so
					// the selection matches the viewer.
					m_viewerImageID = m_viewerSubject.CurrentImageID.Get();
					m_selectedFrame = currentFrame;

					if (this.Visible)
					{
						UpdateDisplay();
					}
				}
			}
		}

		// called if the current frame has been changed e.g. in the viewer
		private void UpdateDisplay()
		{
			// Picks a scroll offset that brings the selected frame into view, loads that range and
			// then moves the scrollbars to match.
			int scroll = m_selectedFrame;
			EScanState scanState = (EScanState)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanState.Get();
			ScrollDirection scrollDir;
			if (IsHorizontalAlignment())
			{
				if (scanState == EScanState.eScanIdle)
				{
					// With the scanner idle the selection is centred: e.g. frame 10 with 7 slots
					// gives 10 - 3 = 7, clamped to 0..TotalExposures, so 1050 px at width 150.
					scroll = m_selectedFrame - (DisplayableThumbnails / 2);

					scroll = Math.Max(scroll, 0);
					scroll = Math.Min((int)this.TotalExposures, scroll);
					scroll *= m_imageSize.Width;

					scrollDir = (m_previousScrollPos > scroll) ? ScrollDirection.Beginning : ScrollDirection.End;

				}
				else
				{
					// During a scan the selected frame is kept in the last slot (frame 20 with 7
					// slots starts at 14), and every slot is marked for reload so newly acquired
					// frames are fetched.
					scroll = m_selectedFrame - DisplayableThumbnails + 1;
					scroll = Math.Max(scroll, 0);
					scrollDir = ScrollDirection.End;
					this.ResetThumbnailList();
					scroll *= m_imageSize.Width;
				}

				this.UpdateThumbnailDisplay(scroll, scrollDir);
				// Stored and set one above the pixel offset to match the scrollbar's Minimum of 1.
				m_previousScrollPos = scroll+1;
				SetScrollBars(scroll+1, -1);
			}
			else /* vertical allignment*/
			{

				if (scanState == EScanState.eScanIdle)
				{
					Size currClientSize = this.ClientSize;
					int displayRows = (currClientSize.Height - (m_nMargin * 2)) / m_imageSize.Height;

					scrollDir = (m_previousVertScrollPos > scroll) ? ScrollDirection.Beginning : ScrollDirection.End;
					// The selected row is placed in the bottom visible row: e.g. frame 25 with 4
					// columns is row 6, and 3 visible rows start at row 4.
					double selectedRow = Math.Floor((double)m_selectedFrame / (double)m_displayedCols);
					double rows = Math.Ceiling((double)TotalExposures / (double)m_displayedCols);

					selectedRow = Math.Max(selectedRow - displayRows + 1, 0);
	
					// The row is turned into a scrollbar offset in proportion to the row count,
					// e.g. row 4 of 8 rows gives half of Maximum.
					scroll = (int)((double)selectedRow / (double)rows * (double)m_VScrollbar.Maximum);
					UpdateThumbnailDisplayVertical(scroll, scrollDir);
				}
				else
				{
					int displayRows = (this.ClientSize.Height - (m_nMargin * 2)) / m_imageSize.Height;
					double selectedRow = Math.Floor((double)m_selectedFrame / (double)m_displayedCols);
					double rows = Math.Ceiling((double)TotalExposures / (double)m_displayedCols);
					selectedRow = Math.Max(selectedRow - displayRows + 1, 0);

					scroll = (int)((double)selectedRow / (double)rows * (double)m_VScrollbar.Maximum);
					scrollDir = ScrollDirection.End;
					this.ResetThumbnailList();
					UpdateThumbnailDisplayVertical(scroll, scrollDir);
				}

				// Both branches have loaded the range, so a ValueChanged raised here finds it
				// unchanged unless the value is clamped. The value is set one above the pixel
				// offset to match the scrollbar's Minimum of 1.
				SetScrollBars(-1, scroll+1);
			}
			
			// Refreshes the selection marks and redraws after the range has been reloaded.
			this.UpdateSelectedExposure(m_viewerImageID,m_selectedFrame);
			this.Invalidate(true);
		}

		// a new child image has been added or an existing one  has been changed (time, z, c, y, x)
		private void UpdateOverlayOrChannels(int currentFrame)
		{
			// Update only if the thumbnail list contains already some images
			if (m_thumbnails.Count > 0)
			{		
				// Runs only once thumbnails exist, i.e. after a first layout; every slot is marked
				// for reload and the ranges are rebuilt before redrawing.
				ResetThumbnailList();
				ResetChangedPositions();
				ResizeImageCollection();
				UpdateChildList();
				SetScrollBarVisibility();
				
				// Update display
				if (IsHorizontalAlignment())
				{
					// The range is first redrawn from the current scrollbar position minus one,
					// the pixel offset.
					UpdateThumbnailDisplay(m_HScrollbar.Value - 1, ScrollDirection.Beginning);
					UpdateSelectedExposure(m_viewerImageID,m_selectedFrame);
					// The strip starts at the current frame, but not so far on that it ends in
					// empty slots, so a strip whose frames all fit stays at frame 0.
					int firstFrame = Math.Min(currentFrame, Math.Max((int)TotalExposures - DisplayableThumbnails, 0));
					// Example: 10 exposures, 7 slots and current frame 8 give a first frame of
					// min(8, 3) = 3, so the value is 1 + 3*150 = 451 at width 150.
					SetScrollBars(1 + firstFrame * m_imageSize.Width, -1);
                    if (m_forceOverlayMode)
                    {
                        SetScrollBars(1 + firstFrame * m_imageSize.Width, -1);
                    }

				}
				else
				{
					UpdateThumbnailDisplayVertical(m_VScrollbar.Value - 1, ScrollDirection.Beginning);
					UpdateSelectedExposure(m_viewerImageID, m_selectedFrame);
					// Likewise the grid starts at the current frame's row, but not past the last
					// full screen of rows.
					int totalRows = ((int)TotalExposures + m_displayedCols - 1) / m_displayedCols;
					// Example: 30 exposures in 4 columns give 8 rows, and with 3 visible rows
					// frame 25 (row 6) starts the grid at row min(6, 5) = 5.
					int firstRow = Math.Min(currentFrame / m_displayedCols, Math.Max(totalRows - m_displayedRows, 0));
					SetScrollBars(-1 , 1 + firstRow * m_imageSize.Height);
                    if (m_forceOverlayMode)
                    {
                        SetScrollBars(-1, 1 + firstRow * m_imageSize.Height);
                    }

				}
				Invalidate();
				// Update paints at once instead of waiting for the message loop.
				Update();
			}
		}


		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);
			// Paints the contents that RedrawImages left in the double buffer.
			m_DoubleBuffer.PaintBuffer(e.Graphics,0,0);
		}

		#region IGalleryThumbnailCollection Members
		protected override void OnVisibleChanged(System.EventArgs e)
		{
			base.OnVisibleChanged (e);
		}

		public void EnableGallery(bool benable)
		{
			// when the control is activated, the gallery should be updated
			if (benable)
			{
				// A disabled gallery ignores observer updates, so enabling it reloads the current
				// image before refreshing the channels.
				UpdateCurrentImage(false);
				// Read after UpdateCurrentImage, which may reload the image list and its offsets.
				int currentFrame = GetCorrectedViewerFrameIndex();
                UpdateOverlayOrChannels(currentFrame);
			}
		}

		#endregion
		
		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
			
			// Lays out the scrollbars at 16 px thick and 5 px from the right or bottom edge; each
			// is shortened by 16 px when the other bar is visible.
			int nScrollWidth;
			int nScrollHeight;
			if (!m_VScrollbar.Visible)
				nScrollHeight = this.ClientSize.Width - m_nMargin;
			else
				nScrollHeight = this.ClientSize.Width - 16 - m_nMargin;
			
			nScrollWidth = nScrollHeight;
			int nScrollRight;
			if (!m_HScrollbar.Visible)
				nScrollRight = this.ClientSize.Height - m_nMargin;
			else
				nScrollRight = this.ClientSize.Height - 16 - m_nMargin;
			
			nScrollHeight = nScrollRight;

			m_HScrollbar.Location = new Point(10, this.ClientSize.Height - 16 - 5);
			m_HScrollbar.Size = new Size(nScrollWidth, 16);
			m_VScrollbar.Location = new Point(this.ClientSize.Width - 16 - 5, 10);
			m_VScrollbar.Size = new Size(16, nScrollHeight);

			int newHValue = -1;
			int newVValue = -1;
			// The thumbnails are rebuilt only when the control is visible and an image has been
			// loaded; otherwise only the scrollbars are moved.
			if (this.Visible && m_frameFilter.InputImage != null)
			{
				ResizeImages();
				SetScrollBarVisibility();
				ResizeImageCollection();
				RescaleThumbnails();
				ResetThumbnailList();
				// Update display parameters



				if (IsHorizontalAlignment())
				{
					// The scroll position is kept when there are more exposures than columns;
					// otherwise it goes back to value 1 and frame 0.
					if (m_displayedCols < (int)this.TotalExposures)
					{
						newHValue = m_HScrollbar.Value;
						SetScrollBars(newHValue,newVValue);
						UpdateThumbnailDisplay(m_HScrollbar.Value - 1, ScrollDirection.End);
					}
					else
					{
						newHValue = 1;
						SetScrollBars(newHValue,newVValue);
						UpdateThumbnailDisplay(0, ScrollDirection.Beginning);
					}

				}
				else
				{
                    // In grid mode the same check uses how many columns and rows fit in the new
                    // client size.
                    if (PossibleDisplayCols() * PossibleDisplayRows() < (int)this.TotalExposures)
					{
						newVValue = m_VScrollbar.Value;
						SetScrollBars(newHValue,newVValue);
						UpdateThumbnailDisplayVertical(m_VScrollbar.Value - 1, ScrollDirection.End);					
					}
					else
					{
						newVValue = 1;
						SetScrollBars(newHValue,newVValue);
						UpdateThumbnailDisplayVertical(0, ScrollDirection.Beginning);					
					}
				}
				UpdateSelectedExposure(m_viewerImageID,m_selectedFrame);
				Invalidate();
				Update();
			}
			// After the branches above this sets the same values again; -1 leaves a bar untouched,
			// so when nothing was rebuilt neither bar changes.
			SetScrollBars(newHValue,newVValue);
		}

		// rescales thumbnail images based on cached thumbnail images
        private void RescaleThumbnails()
		{
			// Resizes every view to the current image size and lets it rescale its cached bitmap,
			// without reloading it.
			foreach(ThumbNailView tn in m_thumbnails)
			{
				tn.ClientSize = m_imageSize;
				tn.Rescale();
			}
		}
		private void ResetThumbnailList()
		{
			// FrameNumber -1 lies outside every range, so the next UpdateThumbnailsList refills
			// every view.
			foreach(ThumbNailView tn in m_thumbnails)
			{
				tn.FrameNumber = -1;
			}
		}
		
		
		// Method computes the correct frame number based on the number of prior images in the gallery
		private int GetCorrectedViewerFrameIndex()
		{
			// Adds the exposures of every image listed before the current one to its frame index;
			// e.g. images of 3 and 5 exposures with frame 2 of the second give 5. If the image is
			// not listed, all exposures are added.
			int frameIndex = m_viewerSubject.CurrentImageFrameIndex.Get();
			int parentImageID = m_viewerSubject.CurrentImageID.Get();
			int counter = frameIndex;
			foreach(GalleryImageInfo info in m_imageInfoList)
			{
				if (info.ID == parentImageID)
					break;
				counter += (int)info.DisplayableExposures;
			}
			return counter;
		}
		private void SetScrollBarVisibility()
		{
			// The strip shows only the horizontal bar and the grid only the vertical one, each
			// only when the exposures don't fit into the slots.
			if (IsHorizontalAlignment())
			{
				if (m_displayedCols >= (int)this.TotalExposures)
					m_HScrollbar.Visible = false;
				else
					m_HScrollbar.Visible = true;
	
				m_VScrollbar.Visible = false;
			}
			else
			{
				if (PossibleDisplayCols() * PossibleDisplayRows() >= (int)this.TotalExposures)
					m_VScrollbar.Visible = false;
				else
					m_VScrollbar.Visible = true;

				m_HScrollbar.Visible = false;
			}
		}

		private bool IsHorizontalAlignment()
		{
			bool bIsHorizontal = true;
			// Grid mode is used when the splitter state is Left, or when it is Right and the
			// control is taller than the splitter's MinSize; any other state gives the strip.
			if (m_GallerySplitter.State == SplitterState.Left)
				bIsHorizontal = false;

			if ((m_GallerySplitter.MinSize < this.Height))
			{
				if(m_GallerySplitter.State == SplitterState.Right)
					bIsHorizontal = false;
			}
			return bIsHorizontal;
		}
		
		private int PossibleDisplayCols()
		{
			// Whole thumbnails that fit in the width inside both margins, e.g. (1000 - 40) / 150 =
			// 6.
			int newCols = (this.ClientSize.Width - (m_nMargin * 2)) / m_imageSize.Width;
			return newCols;
		}
		
		private int PossibleDisplayRows()
		{
			int newRows = (this.ClientSize.Height - (m_nMargin * 2)) / m_imageSize.Height;
			return newRows;
		}

		
		
		private void ResizeImages()
		{
            ResetChangedPositions();
			// Starts from minus twice the thumbnail margin, so the new height is the free height
			// less that margin on both sides.
			int nNewImageSize = -(ThumbNailView.Margin << 1);
			
			if (IsHorizontalAlignment())
			{
				// The strip rounds up, so a partly visible last column still counts: (1000 - 40) /
				// 150 gives 7.
				m_displayedCols = (int)Math.Ceiling((double)(this.ClientSize.Width - (m_nMargin * 2)) / (double)m_imageSize.Width);
				m_displayedCols = Math.Max(1, m_displayedCols);
				m_displayedRows = 1;
				
				SetScrollBarVisibility();
				// The height available in the strip ends at the top of the horizontal scrollbar
				// when it is shown, otherwise at the bottom of the client area.
				if (m_HScrollbar.Visible)
				{
					nNewImageSize += m_HScrollbar.Top;
					nNewImageSize /= m_displayedRows;
				}
				else
				{
					nNewImageSize += this.ClientSize.Height;
					nNewImageSize /= m_displayedRows;
				}
			}
			else
			{
				long totalExposures = this.TotalExposures;
				// The grid rounds down so only whole thumbnails fit; the rows use the image height
				// from before this call, and the height is then fixed at 190.
				m_displayedCols = (this.ClientSize.Width - (m_nMargin * 2)) / m_imageSize.Width;
				m_displayedCols = Math.Max(1, m_displayedCols);
				m_displayedRows = (int)Math.Floor((double)(this.ClientSize.Height - (m_nMargin * 2)) / (double)m_imageSize.Height);
				nNewImageSize = 190;
			}
			m_imageSize = new Size(m_defaultImageWidth, nNewImageSize);

		}
		
		private void ResizeImageCollection()
		{
			// Target slot count; the grid recomputes rows with the image height set by
			// ResizeImages.
			int loadedThumbnails = m_displayedCols * m_displayedRows;

            if (!IsHorizontalAlignment())
            {
                int rows = (this.ClientSize.Height - (m_nMargin * 2)) / m_imageSize.Height;
                loadedThumbnails = m_displayedCols * rows;
            }

			// Remove unnecessary images at the end of the list
			if (m_thumbnails.Count > loadedThumbnails)
			{
				// Extra views are removed from the end and disposed.
				int toBeRemoved = Math.Max(m_thumbnails.Count - loadedThumbnails, 0);
				for(int i = 0; i < toBeRemoved; i++)
				{
					ThumbNailView recycling = (ThumbNailView)m_thumbnails[m_thumbnails.Count - 1];
					m_thumbnails.RemoveAt(m_thumbnails.Count - 1);			
					recycling.Dispose();
				}
			}
			else 
			{
				// Add necessary images at the end of the list
				while (m_thumbnails.Count < loadedThumbnails)
				{
					// New views start cleared with FrameNumber -1, so the next range update loads
					// them.
					ThumbNailView recycling = new ThumbNailView(m_imageSize, m_viewerSubject);
					recycling.BackColor = this.BackColor;
					recycling.FrameNumber = -1;
					m_thumbnails.Add(recycling);
				}
			}
		}
		
		private void m_HScrollbar_ValueChanged(object sender, System.EventArgs e)
		{
            // Always redraws, since the positions are forgotten first; value minus one gives the
            // pixel offset because Minimum is 1.
            ResetChangedPositions();
			ScrollDirection dir = (m_previousScrollPos > m_HScrollbar.Value )? ScrollDirection.Beginning : ScrollDirection.End;
			m_previousScrollPos = m_HScrollbar.Value;

			UpdateThumbnailDisplay(m_HScrollbar.Value - 1, dir);
		}
		
		private void m_VScrollbar_ValueChanged(object sender, System.EventArgs e)
		{
			// Unlike the horizontal handler it keeps the last range, so a value in the same rows
			// causes no reload.
			ScrollDirection dir = (m_previousVertScrollPos > m_VScrollbar.Value )? ScrollDirection.Beginning : ScrollDirection.End;
            m_previousVertScrollPos = m_VScrollbar.Value;

            UpdateThumbnailDisplayVertical(m_VScrollbar.Value - 1, dir);
		}

		public void SetSelectedExposure(int imageId, long frameNumber )
        {
            // frameNumber is a global index; it is turned into the image ID plus the frame inside
            // that image before being written to the subject.
            GalleryImageInfo info = FindImageInfo(frameNumber);
            
            if (info != null)
            {
                long relativeFrameNumber = frameNumber - info.StartExposure;
                m_viewerSubject.CurrentImageID.Set(info.ID);
                m_viewerSubject.CurrentImageFrameIndex.Set((int)relativeFrameNumber);
                m_observer.Update();
                // imageId here comes from the caller, e.g. the clicked thumbnail, not from the
                // matching image entry.
                UpdateSelectedExposure(imageId, (int)frameNumber);
            }
        }

		// Method also called after clicking on a thumbnail image, see ViewerGallery_MouseUp
		private void UpdateSelectedExposure(int imageId, int frameNumber)
		{
            m_viewerImageID = imageId;
            m_selectedFrame = frameNumber;

			// Writes the image ID to the viewer subject, which other observers of that entry can
			// see.
			m_viewerSubject.CurrentImageID.Set(imageId);

			//Mark the selected thumbnail and deselect all others
            foreach (ThumbNailView thumb in m_thumbnails)
            {
                // Only the thumbnail with both the same global frame and the same image ID is
                // marked; every other one is cleared.
                if (thumb.FrameNumber == frameNumber && imageId == thumb.ImageID)
                {
                    thumb.Selected = true;
                }
                else
                {
                    thumb.Selected = false;
                }
            }
            RedrawImages();

        }
	}	
}
