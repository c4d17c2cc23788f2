using System;
using System.Drawing;
using System.Collections;

using TaldeVel;

namespace CommonDataStructures.ROIs
{
	public class CompositeROI : ROI, IEnumerable
	{
		private ArrayList  m_ROIList = new ArrayList();

		private ROI this[int index]
		{
			get
			{
				return (ROI)m_ROIList[index];
			}
		}
		
		private int Count
		{
			get
			{
				return m_ROIList.Count;
			}
		}

		public CompositeROI(ArrayList SelectedROIs)
		{

			// move all ROIs to the 0 point
			ROITransformation t = new ROITransformation();
			// An identity transformation, so the first bounds are taken in the children's own
			// coordinates.
			t.Reset();
			m_InitialBounds = GetBounds(SelectedROIs, t);
			// The composite's origin is placed at the centre of the children's combined bounds,
			// and the children are moved relative to it below.
			m_Transformation.Translation = m_InitialBounds.Center;			

			// for primitive, non-hollow objects, treat any that overlaps as inverted
			foreach (ROI r in SelectedROIs)
			{
				// Any region whose transformed bounding box lies entirely inside another selected
				// region's box is marked inverted; all others are cleared first. Example: a small
				// box inside a large one becomes inverted, while the large one stays normal.
				r.Inverted = false;
				// The copy excludes the region being tested from the list it is compared with.
				ArrayList Others = (ArrayList)SelectedROIs.Clone();
				Others.Remove(r);

				foreach (ROI o in Others)
				{
					// use transformed bounds instead of initial bounds
					ROIBounds roiBounds = o.TransformedBounds;
					RectangleF roiRect = roiBounds.BoundingRect;
					if ((roiRect.Contains(r.TransformedBounds.BoundingRect)))
					{
						r.Inverted = true;
					}
				}
			}
			
			// translate the ROIs into 0,0 space and add them temporarily
			foreach (ROI r in SelectedROIs)
			{
				ROITransformation r_t = r.Transformation;
				// This must run after the translation is set, so each child's offset becomes
				// relative to the composite centre.
				r_t.Translation.X -= Transformation.Translation.X;
				r_t.Translation.Y -= Transformation.Translation.Y;
				r.Transformation = r_t;

				// set the child to get the correct transformations
				SetChild(r, true);

				m_ROIList.Add(r);
			}

			// update the ROI bounds to the local coordinates
			m_InitialBounds.XBounds.Min -= m_Transformation.Translation.X;
			m_InitialBounds.XBounds.Max -= m_Transformation.Translation.X;
			m_InitialBounds.YBounds.Min -= m_Transformation.Translation.Y;
			m_InitialBounds.YBounds.Max -= m_Transformation.Translation.Y;

			// we might not need all of this:
			m_eRoiType = EROIType.E_ROITYPE_CHANNEL_ABCD;
		}

		public ArrayList Destroy()
		{
			// reset the compound's children to their correct relative transformations
			ArrayList allROIs = (ArrayList)m_ROIList.Clone();
			foreach (ROI r in allROIs)
			{
				// Folds the composite transformation back into each child so that it keeps its
				// on-screen position after it is detached.
				r.Transformation = r.Transformation.GetResultantTransformation(Transformation);

				SetChild(r, false);
				r.Inverted = false;

				// Each returned region is renamed to the generic name "ROI".
				r.Name = "ROI";
			}
			m_ROIList.Clear();

			return allROIs;
		}

		public override ROIBounds GetBounds (ROITransformation OuterTrans)
		{
			return GetBounds(m_ROIList, OuterTrans);
		}

		protected ROIBounds GetBounds (ArrayList ROIs, ROITransformation OuterTrans) 
		{
			// The bounds of the composite ROI 
			ROITransformation accTrans = Transformation.GetResultantTransformation(OuterTrans);
			ROIBounds  CompBounds = new ROIBounds();

			// The first child's bounds seed the result, because a new ROIBounds would otherwise
			// take part in the union. With no children, the default ROIBounds is returned.
			bool checkNeeded = true;
			// Get all the ROI's bounds iteratively 
			foreach (ROI roi in ROIs)
			{
				ROIBounds RtrBounds = roi.GetBounds(accTrans);

				if (checkNeeded)
				{
					CompBounds = RtrBounds;
					checkNeeded = false;
				}
				else
				{
					CompBounds.CheckBounds(RtrBounds);
				}
			}

			return CompBounds;
		}

		public IEnumerator GetEnumerator()
		{
			return m_ROIList.GetEnumerator();
		}

		protected override void RemoveChild(ROI ChildRoi)
		{
			try
			{
				// Errors from removal are ignored; ArrayList.Remove does nothing when the item is
				// missing.
				m_ROIList.Remove(ChildRoi);
			}
			catch {}
		}

		public override object Clone()
		{
			ArrayList ROIs = new ArrayList();
			foreach (ROI r in m_ROIList)
			{
				ROIs.Add(r.Clone());
			}

			// The constructor re-centres the cloned children, and the composite's transformation
			// is copied from the source afterwards.
			CompositeROI roi = new CompositeROI(ROIs);
			roi.ROIColor = ROIColor;
			roi.Transformation = Transformation;
			return roi;
		}

		protected override void Dispose(bool disposing)
		{
			foreach (ROI r in m_ROIList)
			{
				SetChild(r, false);
				r.Dispose();
			}
			m_ROIList.Clear();

			base.Dispose(disposing);
		}

	}
}
