/*
 * Holds one gallery entry backed by a data-manager node and exposes its ID, name, exposure count
 * and frames. Assigning the node computes the number of displayable exposures as the frames
 * spanned by dimensions 0 and 1, or 0 when there is no description or fewer than two dimensions.
 * GetFrame feeds the node's element into the entry's own FrameFilter. It turns a gallery-wide
 * exposure number into a local frame index by subtracting StartExposure.
 */
using TaldeVel;
using CommonDataStructures;
using ImageProcessing;
using GUISubject;

namespace LASLife.Viewer
{
	public class GalleryImageInfo
	{
		private long m_displayableExposures;
		private DCNode m_DMElement;

		public long StartExposure;
		public long EndExposure;
		public FrameFilter filter;
		public int ChannelCount;

		public DMObject DMElement { get { return DataManager.GetElement(m_DMElement.ElementID); } }
		public DCNode DMElementNode { get { return m_DMElement; }
			set { 
				m_DMElement = value;
				DMImageDescription imgDesc = value.ImageDescription;
				if (null != imgDesc)
				{
					if (imgDesc.NumberOfDimensions >= 2)
					{
						m_displayableExposures = FrameFilter.CalculateFrameCount(imgDesc, imgDesc.GetDimDescription(0).DimID, imgDesc.GetDimDescription(1).DimID);
					}
					else
					{
						m_displayableExposures = 0;
					}
				}
				else
				{
					m_displayableExposures = 0;
				}
			}
		}
		/// <summary>
		/// Returns -1 when no node has been assigned.
		/// </summary>
		public int ID { 
			get 
			{ 
				if (null != m_DMElement)
				{
					return m_DMElement.ElementID;
				}
				return -1;
			}
		}
		
		/// <summary>
		/// Returns an empty name when no node has been assigned.
		/// </summary>
		public string Name
		{
			get
			{
				if (null != m_DMElement)
				{
					return m_DMElement.Name;
				}

				return string.Empty;
			}
		}

		/// <summary>
		/// The getter recomputes each time for a node with at least two dimensions, which
		/// overwrites any value set earlier; otherwise it returns the stored value.
		/// </summary>
		public long DisplayableExposures 
		{
			get
			{
				// Reads the node directly, so a node must have been assigned before this getter is
				// used.
				DMImageDescription desc = m_DMElement.ImageDescription;
				if (null != desc && desc.NumberOfDimensions >= 2)
				{
					m_displayableExposures = FrameFilter.CalculateFrameCount(desc, desc.GetDimDescription(0).DimID, desc.GetDimDescription(1).DimID);
				}
				return m_displayableExposures;
			}
			set { m_displayableExposures = value; }
		}

		public TaldeVel.IImage GetFrame(long frameNumber)
		{
			filter.InputImage = DMElement as IImage;
			// Converts the gallery exposure number to a local frame index: StartExposure 100 and
			// frameNumber 103 give frame 3.
			return filter.GetFrame(frameNumber - StartExposure);
		}

		public GalleryImageInfo(DCNode element)
		{
			StartExposure = 0;
			EndExposure = 0;
			m_displayableExposures = 0;
			ChannelCount = 1;
			filter = new FrameFilter();

			// Assigns through the property rather than the field, so the exposure count is
			// computed from the node.
			this.DMElementNode = element;
		}
	}
}
