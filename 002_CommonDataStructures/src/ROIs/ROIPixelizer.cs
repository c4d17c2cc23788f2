using System;
using System.Collections;
using System.Drawing;
using TaldeVel;
using ResLibrary;

namespace CommonDataStructures.ROIs
{
	/// <summary>
	/// Builds and caches a table of pixel runs for the current ROI on the current image. The table
	/// is rebuilt lazily whenever the image geometry, the ROI or the outline mode changes.
	/// </summary>
	public class ROIPixelizer
	{
		public ROIPixelizer()
		{
		}

		private IImage m_Image;
		public IImage InputImage
		{
			get { return m_Image; }
			// The world-to-pixel transform is rebuilt only when dimension 0 or 1 differs from the
			// previous image, so swapping in an image of equal geometry keeps the cached run
			// table.
			set 
			{
				if(value != null)
				{
					DMDimensionDescription descX = value.GetImageDescription().GetDimDescription(0);
					DMDimensionDescription descY = value.GetImageDescription().GetDimDescription(1);
					if(m_Image == null
						|| !descX.Equals(m_Image.GetImageDescription().GetDimDescription(0))
						|| !descY.Equals(m_Image.GetImageDescription().GetDimDescription(1)))
					{
						// The drawing area spans one unit per element, so a 512 by 256 image maps
						// onto a 512 by 256 pixel rectangle.
						m_RealWorldToImageTransformation.DrawingArea = 
							new RectangleF(0,0,
							descX.NumberOfElements,
							descY.NumberOfElements);
						m_RealWorldToImageTransformation.YStart = EnumYOrigin.Top;
						// The X origin is negated while Y is not, and both are shifted by half the
						// length. This ties the ROI world coordinates to the image centre with the
						// Y axis growing downward from the top.
						m_RealWorldToImageTransformation.WorldCoordinates = 
							new RectangleF(
							(float)-(descX.Origin + descX.Length/2),
							(float)(descY.Origin - descY.Length/2),
							(float)(descX.Length),
							(float)(descY.Length));
						m_RunTable = null;
					}
				} else
				{
					// Clearing to null also drops the cache, so the next RunTable read rebuilds
					// it. With no image that read yields an empty table.
					m_RunTable = null;
				}
				m_Image = value;
			}
		}

		private ROI m_ROI;
		public ROI ROI
		{
			get { return m_ROI; }
			set 
			{ 
				m_ROI = value;
				// Any assignment invalidates the table, even when the same ROI is assigned again.
				// This lets a caller force a rebuild after changing the ROI's vertices.
				m_RunTable = null;
			}
		}
		
		private bool m_bOutline;
		public bool Outline
		{
			get { return m_bOutline; }
			set 
			{
				// Only a real change invalidates, so setting the same value again does not throw
				// away a cached table.
				if(value != m_bOutline)
				{
					m_bOutline = value;
					m_RunTable = null;
				}
			}
		}

		private PixelRun[] m_RunTable;

		/// <summary>
		/// Built on first read after any invalidation. The result is never null, and it is empty
		/// when there is no image or the ROI lies outside it.
		/// </summary>
		public PixelRun[] RunTable
		{
			get
			{
				if(m_RunTable == null)
				{
					UpdateRunTable();
				}
				return m_RunTable;
			}
		}

		private ScaleTransform m_RealWorldToImageTransformation = 
			new ScaleTransform();

		/// <summary>
		/// A rectangle that collapses to a line in one direction is widened to 0.1 so it is not
		/// IsEmpty. Horizontal and vertical ROI edges still produce pixels this way. A rectangle
		/// that is empty in both directions stays empty.
		/// </summary>
		private RectangleF IntersectRectangles(RectangleF rect1, RectangleF rect2)
		{
			RectangleF intersection;
			intersection = RectangleF.Intersect(rect1, rect2);
			if(intersection.Height == 0 && intersection.Width != 0)
			{
				intersection.Height = 0.1f;
			}
			if(intersection.Width == 0 && intersection.Height != 0)
			{
				intersection.Width = 0.1f;
			}

			return intersection;
		}

		/// <summary>
		/// The Y range is half-open, so a scanline through a shared vertex counts for only one of
		/// the two edges. This keeps the number of intersections even for the fill.
		/// </summary>
		private bool IntersectSegmentWithHorizontalScanline(float scanline, PointF vertex_A, PointF vertex_B, out float intersectionX)
		{
			intersectionX = 0;
			// Schnittpunkt von Segment (vertex_A, vertex_B) mit scanline bestimmen:
			float deltaX = vertex_B.X - vertex_A.X;
			float deltaY = vertex_B.Y - vertex_A.Y;
			// solange deltaY == 0 nur Kantenberechnung, also kein Scanning dazwischen:
			if(deltaY != 0)
			{
				if(scanline >= vertex_A.Y && scanline < vertex_B.Y ||
					scanline >= vertex_B.Y && scanline < vertex_A.Y)
				{
					float factor = (scanline - vertex_A.Y)/deltaY;
					intersectionX = vertex_A.X + factor * deltaX;
					return true;
				}
			} 
			return false;
		}

		/// <summary>
		/// This is the same half-open rule as the horizontal case, applied with X as the scan
		/// direction.
		/// </summary>
		private bool IntersectSegmentWithVerticalScanline(float scanline, PointF vertex_A, PointF vertex_B, out float intersectionY)
		{
			intersectionY = 0;
			// Schnittpunkt von Segment (vertex_A, vertex_B) mit scanline bestimmen:
			float deltaX = vertex_B.X - vertex_A.X;
			float deltaY = vertex_B.Y - vertex_A.Y;
			// solange deltaX == 0 nur Kantenberechnung, also kein Scanning dazwischen:
			if(deltaX != 0)
			{
				if(scanline >= vertex_A.X && scanline < vertex_B.X ||
					scanline >= vertex_B.X && scanline < vertex_A.X)
				{
					float factor = (scanline - vertex_A.X)/deltaX;
					intersectionY = vertex_A.Y + factor * deltaY;
					return true;
				}
			} 
			return false;
		}

		/// <summary>
		/// update the run table
		/// memory offset 0 of the memory access corresponds to top left corner of the image description (screen coordinates)
		/// </summary>
		private void UpdateRunTable()
		{
			PixelRun [] runTable = new PixelRun[0];
			PixelRun [] previousRunTable = new PixelRun[0];
			RectangleF imageBounds = new RectangleF();

			ulong memIncX = 0;
			ulong memIncY = 0;
			if(m_Image != null)
			{
				// Bounds use the index of the last element rather than the count, so the rectangle
				// covers pixel centres 0..N-1.
				imageBounds.Height = m_Image.GetImageDescription().GetDimDescription(1).NumberOfElements - 1;
				imageBounds.Width = m_Image.GetImageDescription().GetDimDescription(0).NumberOfElements - 1;
                        
				//column stepping
				memIncX = m_Image.GetImageDescription().GetDimDescription(0).MemoryIncrement.BytesInc;   //column stepping
                        
				//line stepping
				memIncY = m_Image.GetImageDescription().GetDimDescription(1).MemoryIncrement.BytesInc;   //line stepping
			}
			
			if(m_Image != null && m_ROI != null)
			{
				// Transform and intersect here:
				if(!(m_ROI is CompositeROI))
				{
					// Any non-composite ROI is assumed to be a SingleROI. Any other type throws an
					// InvalidCastException.
					SingleROI roi = (SingleROI)m_ROI;
					PointF[] transformedVertices = roi.TransformedVertices;
					ROIBounds transformedROIBounds = roi.TransformedBounds;
					RectangleF transformedBoundingRect = transformedROIBounds.BoundingRect;
					// transform from world coordinates to image/screen pixel coordinates
					transformedVertices = m_RealWorldToImageTransformation.TransWorldToScreen(transformedVertices);
					transformedBoundingRect = m_RealWorldToImageTransformation.TransWorldToScreen(transformedBoundingRect);

					// intersect the bounding rect with the image rect so as to avoid
					// the inevitable crash when trying to draw outside the image
					RectangleF intersection = IntersectRectangles(imageBounds, transformedBoundingRect);
					if(!intersection.IsEmpty)
					{
						// run through list of vertices intersecting each scanline with our bounding rect of ROI:
						if(!roi.IsClosed || m_bOutline)
						{
							runTable = CreateRunTableOutline(transformedVertices, intersection, memIncX, memIncY, roi.IsClosed);
						}
						else
						{
							runTable = CreateRunTableAreaFill(transformedVertices, intersection, memIncX, memIncY);
						}
					}
				}
				else
				{
					CompositeROI cROI = (CompositeROI)m_ROI;
					SingleROI roi = null;
					// Each member's runs are appended in iteration order without merging.
					// Overlapping members therefore yield duplicate or overlapping runs.
					foreach(ROI r in cROI)
					{
						roi = (SingleROI)r;
						runTable = new PixelRun[0];
						PointF[] transformedVertices = roi.TransformedVertices;
						RectangleF transformedBoundingRect = roi.TransformedBounds.BoundingRect;
						// transform from world coordinates to image/screen pixel coordinates
						transformedVertices = m_RealWorldToImageTransformation.TransWorldToScreen(transformedVertices);
						transformedBoundingRect = m_RealWorldToImageTransformation.TransWorldToScreen(transformedBoundingRect);

						// intersect the bounding rect with the image rect so as to avoid
						// the inevitable crash when trying to draw outside the image
						RectangleF intersection = IntersectRectangles(imageBounds, transformedBoundingRect);
						if(!intersection.IsEmpty)
						{
							// run through list of vertices intersecting each scanline with our bounding rect of ROI:
							if(!roi.IsClosed || m_bOutline)
							{
								runTable = CreateRunTableOutline(transformedVertices, intersection, memIncX, memIncY, roi.IsClosed);
							}
							else
							{
								runTable = CreateRunTableAreaFill(transformedVertices, intersection, memIncX, memIncY);
							}
						}
						// combine Runtables:
						PixelRun[] combined =  new PixelRun[previousRunTable.Length + runTable.Length];
						if(previousRunTable.Length > 0)
						{
							previousRunTable.CopyTo(combined, 0);
						}
						runTable.CopyTo(combined, previousRunTable.Length);
						previousRunTable = combined;
					}
					// when all ROI are scanned reassign variables:
					runTable = previousRunTable;
				}
			} 
			else if(m_Image != null)
			{
				// whole frame must be drawn
				runTable = CreateRunTableAreaFillForWholeFrame((uint)imageBounds.Width, (uint)imageBounds.Height, memIncX, memIncY);
			}

			m_RunTable = runTable;
		}

		/// <summary>
		/// Creates a run table for the whole frame, should only be used with formats smaller than 2^32 total elements
		/// </summary>
		/// <param name="YMax"></param>
		/// <param name="XMax"></param>
		/// <param name="memIncX">Memory Offset Increment in X Direction</param>
		/// <param name="memIncY">Memory Offset Increment in Y Direction</param>
		/// <returns></returns>
		private PixelRun[] CreateRunTableAreaFillForWholeFrame(uint XMax, uint YMax, ulong memIncX, ulong memIncY)
		{
			// Emits one run per row covering the full width. RunLength is a ushort, so rows wider
			// than 65535 pixels wrap around.
			ArrayList al = new ArrayList();
			ulong offset = 0;
			for(int row = 0; row <= (long)YMax; row++)
			{
				PixelRun lineRun;
				lineRun.Start = new Point(0,row);
				lineRun.MemOffset = offset;
				// XMax is the last index, so a width of 512 gives XMax 511 and a run length of
				// 512.
				lineRun.RunLength = (ushort)(XMax+1);
				al.Add(lineRun);
				// Rows advance only by the line increment. Each run starts at column 0, so memIncX
				// is not needed here.
				offset+=memIncY;
			}
			// create the run table:
            return (PixelRun[])al.ToArray(typeof(PixelRun));
		}

		/// <summary>
		/// create a table of the pixels belonging to a mask or ROI
		/// begin and end points of pixels belonging to ROI are stored in each line
		/// 
		/// Notes: This algorithm is based on the scanline algorithm in 
		/// J.D. Foley, A. van Dam: Computer Graphics - Principles and Practice, 
		/// Addison-Wesley 1982
		/// </summary>
		/// <param name="vertices">vertices of the ROI in virtual screen coordinates</param>
		/// <param name="scanArea">module constant</param>
		/// <param name="memIncX"></param>
		/// <param name="memIncY"></param>
		/// <returns></returns>
		// X, Y are virtual screen or image memory coordinates of the ROI
		private PixelRun[] CreateRunTableAreaFill(PointF[] vertices, RectangleF scanArea, ulong memIncX, ulong memIncY)
		{
			// virtual screen coordinates for X, Y, and Intersections can be negativ
			// the sub pixel coordinates can only be positive, this makes the whole thing easier,
			// because it avoids negativ to integer conversion.
			PointF subPixelOffset = new PointF(scanArea.Left - (int)scanArea.Left, scanArea.Top - (int)scanArea.Top);

			// this list contains all pixels with a runlength > 1:
			ArrayList runtable = new ArrayList();
			// this list is needed for sorting the intersection coordinates:
			ArrayList intersections = new ArrayList();

			// float for the scanline processing:
			float scanline;
			// loop variable needed to sort the list of scanline intersections:
			float intersect;
			// loop variable:
			int ii;

			// One struct is reused for every run. Adding it to the ArrayList boxes a copy, so
			// later changes to it do not affect runs already stored.
			PixelRun run = new PixelRun();

			// processing the scanlines from top to bottom:
			for(scanline=scanArea.Top; scanline <= scanArea.Bottom; scanline++)
			{
				// run through the vertices:
				for(ii=0; ii < vertices.Length - 1; ii++)
				{
					// if the scanline intersects this edge:
					if(IntersectSegmentWithHorizontalScanline(scanline, vertices[ii], vertices[ii+1], out intersect))
					{
						// now add it to the list of scanline intersections:
						intersect = Math.Min(scanArea.Right, Math.Max(scanArea.Left, intersect));
						// Intersections are clamped into the scan area so that runs never leave
						// the image bounds.
						intersections.Add(intersect);
					}
				}
				// close the scanning of the polygon,
				// intersect with edge from last vertex to first vertex:
				if(IntersectSegmentWithHorizontalScanline(scanline, vertices[vertices.Length - 1], vertices[0], out intersect))
				{
					intersect = Math.Min(scanArea.Right, Math.Max(scanArea.Left, intersect));
					intersections.Add(intersect);
				}
                
				// if only one intersection, take start coordinate:
				if(intersections.Count == 1)
				{
					// A single intersection yields one pixel. A negative X is skipped because the
					// ulong offset arithmetic cannot represent it.
					if((float)intersections[0] >= 0)
					{
						run.Start = new Point((int)((float)intersections[0] + 0.5f - subPixelOffset.X), (int)(scanline + 0.5f - subPixelOffset.Y));
						run.MemOffset = memIncY * (ulong)run.Start.Y + memIncX * (ulong)run.Start.X;
						run.RunLength = 1;
						runtable.Add(run);
					}
				}
				else
				{
					// sort the intersections:
					intersections.Sort();
					// and set all pixels between the intersections:
					for(int count = 0; count < intersections.Count - 1; count += 2)
					{
						run.Start = new Point((int)((float)intersections[count] + 0.5f - subPixelOffset.X), (int)(scanline + 0.5f - subPixelOffset.Y));
						run.MemOffset = memIncY * (ulong)run.Start.Y + memIncX * (ulong)run.Start.X;
						// The +0.5 rounds the span to whole pixels. Spans shorter than half a
						// pixel round to 0 and are dropped.
						run.RunLength = (ushort)((float)intersections[count+1] - (float)intersections[count] + 0.5f);
						if(run.RunLength > 0)
						{
							runtable.Add(run);
						}
					}
				}
				// clean up the list of intersections:
				intersections.Clear();
			}

            return (PixelRun[])runtable.ToArray(typeof(PixelRun));
		}

		/// <summary>
		/// create a table of the pixels belonging to a mask or ROI
		/// begin and end points of pixels belonging to ROI are stored in each line
		/// 
		/// Outlining procedure from
		/// CG book by Foley, van Dam, Feiner, Hughes
		/// </summary>
		/// <param name="vertices">vertices of the ROI in virtual screen coordinates</param>
		/// <param name="scanArea">module constant</param>
		/// <param name="memIncX"></param>
		/// <param name="memIncY"></param>
		/// <param name="bIsClosed"></param>
		/// <returns></returns>
		// X, Y are virtual screen or image memory coordinates of the ROI
		private PixelRun[] CreateRunTableOutline(PointF[] vertices, RectangleF scanArea, ulong memIncX, ulong memIncY, bool bIsClosed)
		{
			// tt tells us how much the resulting upper left coordinate has to be translated back into the image area:
			PointF subPixelOffset = new PointF(scanArea.Left - (int)scanArea.Left, scanArea.Top - (int)scanArea.Top);

			// store result here:
			ArrayList runtable = new ArrayList();

			// Each edge is rasterised separately. Contains compares boxed structs by value, so
			// vertices shared by neighbouring edges are stored only once, at a cost that grows
			// quadratically with the number of pixels.
			for(int i = 0; i < vertices.Length - 1; i++)
			{
				ArrayList al = ScanSegment(vertices[i], vertices[i+1], scanArea, subPixelOffset, memIncX, memIncY);
				// update run table:
				foreach(PixelRun pr in al)
				{
					if(!runtable.Contains(pr))
					{
						runtable.Add(pr);
					}
				}
			}
			// Open polylines skip the closing edge from the last vertex back to the first.
			if(bIsClosed)
			{
				ArrayList al = ScanSegment(vertices[vertices.Length -1], vertices[0], scanArea, subPixelOffset, memIncX, memIncY);
				// update run table:
				foreach(PixelRun pr in al)
				{
					if(!runtable.Contains(pr))
					{
						runtable.Add(pr);
					}
				}
			}
            return (PixelRun[])runtable.ToArray(typeof(PixelRun));
		}

		/// <summary>
		/// Rasterises one segment into single-pixel runs, stepping along its longer extent so that
		/// no gaps appear. Steep segments step per row and flat segments step per column.
		/// </summary>
		private ArrayList ScanSegment(PointF vertex_A, PointF vertex_B, RectangleF scanArea, PointF subPixelOffset, ulong memIncX, ulong memIncY)
		{
			ArrayList ret = new ArrayList();
			// current run:
			PixelRun run = new PixelRun();

			RectangleF boundsA;
			boundsA = RectangleF.FromLTRB(Math.Min(vertex_A.X, vertex_B.X), Math.Min(vertex_A.Y, vertex_B.Y), 
				Math.Max(vertex_A.X, vertex_B.X), Math.Max(vertex_A.Y, vertex_B.Y));
			// is good enough for the intersection determination, is not correct for computing the bounding box grappling the Segment

			RectangleF intersectA = IntersectRectangles(scanArea, boundsA);

			// Segments entirely outside the scan area produce no pixels.
			if(!intersectA.IsEmpty)
			{
				PointF high_coord_vertex = vertex_A;
				PointF low_coord_vertex = vertex_B;

				float intersect, pixel_coordinate;
				// horizontal processing:
				if(intersectA.Height > intersectA.Width)
				{
					// swap start and end coordinates, needed since intersect computation starts at the lower coordinate:
					if(high_coord_vertex.Y > low_coord_vertex.Y)
					{
						high_coord_vertex = vertex_B;
						low_coord_vertex = vertex_A;
					}

					// process scanlines:
					for(float scanline=intersectA.Top; scanline <= intersectA.Bottom; scanline++)
					{
						if(IntersectSegmentWithHorizontalScanline(scanline, high_coord_vertex, low_coord_vertex, out intersect))
						{
							// set this run:
							if(intersectA.Left <= intersect && intersect <= intersectA.Right)
							{
								run.Start = new Point((int)(intersect + 0.5f - subPixelOffset.X), (int)(scanline + 0.5f - subPixelOffset.Y));
								run.MemOffset = memIncY * (ulong)run.Start.Y + memIncX * (ulong)run.Start.X;
								run.RunLength = 1;
								ret.Add(run);
							}
						}
					}
				}
					// vertical processing:
				else
				{
					// swap start and end coordinates, needed since intersect computation starts at the lower coordinate:
					if(high_coord_vertex.X > low_coord_vertex.X)
					{
						high_coord_vertex = vertex_B;
						low_coord_vertex = vertex_A;
					}

					// process scanlines:
					for(float scanline = intersectA.Left; scanline <= intersectA.Right; scanline++)
					{
						if(IntersectSegmentWithVerticalScanline(scanline, high_coord_vertex, low_coord_vertex, out pixel_coordinate))
						{
							// set this run:
							if(intersectA.Top <= pixel_coordinate && pixel_coordinate <= intersectA.Bottom)
							{
								run.Start = new Point((int)(scanline + 0.5f - subPixelOffset.X), (int)(pixel_coordinate + 0.5f - subPixelOffset.Y));
								run.MemOffset = memIncY * (ulong)run.Start.Y + memIncX * (ulong)run.Start.X;
								run.RunLength = 1;
								ret.Add(run);
							}
						}
					}
				}
			}
			return ret;
		}
	}
}
