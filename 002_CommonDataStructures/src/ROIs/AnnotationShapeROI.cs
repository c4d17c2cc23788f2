using System;
using System.Drawing;
using System.Drawing.Imaging;
using TaldeVel;

namespace CommonDataStructures.ROIs
{
	/// <summary>
	/// a base class for rois which contain geometrical pictures instead of text for annotations
	/// </summary>
	public class AnnotationShapeROI:SingleROI, System.ICloneable
	{
		#region declarations

		/// <summary>
		/// the color of the lines the shape consists of
		/// </summary>
		[LstCategory("Annotation-Shape"),LstDisplayName("LineColor"),LstDescription("Annotation-Shape-Color")]
		private Color m_AnnLineColour = Color.Red;

		/// <summary>
		/// the line width in physical units of the shape, e.g. in micron
		/// </summary>
		[LstCategory("Annotation-Shape"),LstDisplayName("LineWidth"),LstDescription("Annotation-Shape-LineWidth"),LstValidationType("integer"),LstPossibleParameters("min=0;max=")]
		private uint m_AnnLineWidth = 6; //physical units
		
		#endregion //declarations

		#region properties

		/// <summary>
		/// the color of the lines the annotated shape consists of
		/// </summary>
		public Color AnnLineColour
		{
			get{return m_AnnLineColour;}
			set{m_AnnLineColour = value;}
		}

		/// <summary>
		/// the line width in physical units of the shape, e.g. in micron
		/// </summary>
		public uint AnnLineWidth
		{
			get{return m_AnnLineWidth;}
			set{m_AnnLineWidth = value;}
		}
		#endregion //properties

		#region constructors
		/// <summary>
		/// standard constructor for serialization
		/// </summary>
		public AnnotationShapeROI():base()
		{
		}

		/// <summary>
		/// constructor which takes a ROIType, a ROIAction and a TransformationType
		/// </summary>
		/// <param name="eRoiType">the ROIType to be used, ROIType_Annotation_*</param>
		/// <param name="eRoiAction">the ROIAction to be used</param>
		/// <param name="eRoiTransformType">the TransformationType to be used</param>
		public AnnotationShapeROI(EROIType eRoiType,EROIAction eRoiAction,EROITransformationType eRoiTransformType):base(eRoiType,eRoiAction,eRoiTransformType)
		{
		}
		#endregion //constructors

		#region methods
		/// <summary>
		/// creates a deep clone of this object, with all vertices and transformation copied to the copy
		/// </summary>
		/// <returns>the deep copy</returns>
		public override Object Clone()
		{
			// Type, action and transform type go through the constructor, so IsClosed follows from
			// the type bits.
			AnnotationShapeROI roi = new AnnotationShapeROI(ROIType,ROIAction,ROITransformType);
			roi.ROIColor = ROIColor;
			// Set before Vertices because the Vertices setter changes the translation.
			roi.Transformation = m_Transformation;
			roi.Vertices = (PointF[])Vertices.Clone();
			roi.AnnLineColour = m_AnnLineColour;
			roi.AnnLineWidth = m_AnnLineWidth;
			return roi;
		}
		#endregion // methods

	}
}
