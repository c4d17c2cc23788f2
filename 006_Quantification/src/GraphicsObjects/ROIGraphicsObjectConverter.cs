/*
 * Turns a ROI into the drawable that renders it, chosen by ROI class and, for single ROIs, by
 * ROIType. A composite ROI is converted child by child, recursively, and the results are wrapped
 * in one composite drawable.
 */
using System.Collections;
using CommonDataStructures.ROIs;

namespace Quantification.GraphicsObjects
{
	public class ROIGraphicsObjectConverter
	{
		public ROIGraphicsObjectConverter()
		{
		}

		/// <summary>
		/// Returns null for a ROI that is neither single nor composite, and for a single ROI whose
		/// type has no case below.
		/// </summary>
		public static GraphicsObjectBase ROIToGraphicsObject(ROI roi)
		{
			GraphicsObjectBase go=null;
			if(roi is SingleROI)
			{
				SingleROI single = (SingleROI)	roi;
				switch(single.ROIType)
				{
					case TaldeVel.EROIType.eRect:
						go = new GraphicsObjectRectangle(single);					
						break;
					case TaldeVel.EROIType.eEllipse:
						go = new GraphicsObjectEllipse(single);
						break;
					case TaldeVel.EROIType.ePolygon:
						go = new GraphicsObjectPolygon(single);
						break;
					case TaldeVel.EROIType.ePolyline:
						go = new GraphicsObjectPolyline(single);
						break;
					case TaldeVel.EROIType.eLine:
						go = new GraphicsObjectLine(single);
						break;
					case TaldeVel.EROIType.ePoint:
						go = new GraphicsObjectPoint(single);
						break;
					// Scale bars and scale points share one drawable, and so do text, dates and frames.
					case TaldeVel.EROIType.eScaleBar:
					case TaldeVel.EROIType.eScalePoint:
						go = new GraphicsObjectScaleBar(single);
						break;
					case TaldeVel.EROIType.eArrow:
						go = new GraphicsObjectArrow(single);
						break;
					case TaldeVel.EROIType.eText:
					case TaldeVel.EROIType.eDate:
					case TaldeVel.EROIType.eFrame:
						go = new GraphicsObjectText(single);
						break;
					case TaldeVel.EROIType.eLUT:
						go = new GraphicsObjectLUT(single);
						break;
					case TaldeVel.EROIType.eRange:
						go = new GraphicsObjectRange(single);
						break;			
				}
			}
			else
			{
				if(roi is CompositeROI)
				{
					CompositeROI composite = (CompositeROI) roi;

					ArrayList childs = new ArrayList();

					// Children keep the composite's enumeration order. A child that converts to
					// null is still added to the list.
					foreach(ROI r in composite)
					{
						childs.Add(ROIToGraphicsObject(r));
					}
					go = new GraphicsObjectComposite(composite, childs);
				}
			}

			return go;
		}
	}
}
