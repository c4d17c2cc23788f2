using System;
using System.Drawing;
using System.Drawing.Imaging;
using TaldeVel;

namespace CommonDataStructures.ROIs
{
	/// <summary>
	/// a class for rectangular (maybe transformed) rois containing an annotated text and the bitmap transparency is able to display, when showing
	/// attributes of the ROI
	/// </summary>
	public class AnnotationROI:SingleROI, System.ICloneable
	{
		#region declarations
		/// <summary>
		/// Annotation text drawn inside the box; defaults to empty.
		/// </summary>
		[LstCategory("Annotation-Text"),LstDisplayName("Text"),LstDescription("Annotation-Text")]
		private string m_AnnText = "";

		[LstCategory("Annotation-Text"),LstDisplayName("TextColor"),LstDescription("Annotation-Text-Color")]
		private Color m_AnnTextColour = (Color)DefaultAnnotationColour;

		/// <summary>
		/// the date/time assigned with this annotation, DateTime.MinValue for not defined
		/// </summary>
		[LstCategory("Annotation-Text"),LstDisplayName("DateTime"),LstDescription("Annotation-DateTime")]
		private System.DateTime m_AnnDateTime = DateTime.Now;

		/// <summary>
		/// the DateTime format to display. The format used is the method Data.DateTime.Format(...
		/// </summary>
		[LstCategory("Annotation-Text"),LstDisplayName("DateTimeFormat"),LstDescription("Annotation-DateTime-Format"),LstPossibleParameters("a,dd,mm,yy,hh"),LstValidationType("none")]
		private string m_AnnDateTimeFormat = "dd/mm/yyyy hh:mm:ss";

		/// <summary>
		/// the font of the Annotation text
		/// </summary>
		[LstCategory("Annotation-Text"),LstDisplayName("Font"),LstDescription("Annotation-Font")]
		private Font m_AnnFont = new Font("Arial", 10);

		/// <summary>
		/// Indicates if a border around the roi box should be displayed
		/// </summary>
		private bool m_ShowBorder = false;

		/// <summary>
		/// indicates, if the border should be shown, while the roi is changing
		/// </summary>
		private bool m_ShowBorderWhileChanging  = false;
		#endregion //declarations

		#region properties

		/// indicates, if the border should be shown, while the roi is changing
		public bool ShowBorderWhileChanging
		{
			get{return m_ShowBorderWhileChanging;}
			set{m_ShowBorderWhileChanging = value;}
		}

		/// <summary>
		/// Indicates if a border around the roi box should be displayed
		/// </summary>
		public bool ShowBorder
		{
			get{return m_ShowBorder;}
			set{m_ShowBorder = value;}
		}
		/// <summary>
		/// gets the set the colour of the Annotation text
		/// </summary>
		[LstCategory("Annotation-Text"),LstDisplayName("Colour"),LstDescription("Annotation-Text-Color")]
		public Color AnnTextColour
		{
			get{return m_AnnTextColour;}
			set{m_AnnTextColour = value;}
		}

		/// <summary>
		/// gets the annotation text
		/// </summary>
		public string AnnText
		{
			get{return m_AnnText;}
			set{m_AnnText = value;}
		}

		/// <summary>
		/// gets or sets the annotation date/time
		/// </summary>
		public System.DateTime AnnDateTime
		{
			get{return m_AnnDateTime;}
			set{m_AnnDateTime = value;}
		}

		/// <summary>
		/// gets/sets the annotation DateTime format
		/// </summary>
		public string AnnDateTimeFormat
		{
			get{return m_AnnDateTimeFormat;}
			set{m_AnnDateTimeFormat = value;}
		}

		/// <summary>
		/// gets/sets the annotation font
		/// </summary>
		public Font AnnFont
		{
			get{return m_AnnFont;}
			set{m_AnnFont = value;}
		}
		#endregion //properties

		#region constructors
		/// <summary>
		/// standard constructor for serialization
		/// </summary>
		public AnnotationROI():base()
		{
		}

		/// <summary>
		/// constructor which takes a ROIType, a ROIAction and a TransformationType
		/// </summary>
		/// <param name="eRoiType">the ROIType to be used, ROIType_Annotation_*</param>
		/// <param name="eRoiAction">the ROIAction to be used</param>
		/// <param name="eRoiTransformType">the TransformationType to be used</param>
		public AnnotationROI(EROIType eRoiType,EROIAction eRoiAction,EROITransformationType eRoiTransformType):base(eRoiType,eRoiAction,eRoiTransformType)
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
			// The constructor sets IsClosed from the type bits, so only the other state needs to
			// be copied.
			AnnotationROI roi = new AnnotationROI(ROIType,ROIAction,ROITransformType);
			roi.ROIColor = ROIColor;
			// The transformation must be assigned before the vertices, because the Vertices setter
			// changes the translation.
			roi.Transformation = m_Transformation;
			roi.Vertices = (PointF[])Vertices.Clone();
			roi.AnnDateTime = m_AnnDateTime;
			roi.AnnDateTimeFormat = m_AnnDateTimeFormat;
			// The Font reference is shared, not duplicated; disposing it in one ROI affects the
			// copy.
			roi.AnnFont = m_AnnFont;
			roi.AnnText = m_AnnText;
			roi.AnnTextColour = m_AnnTextColour;
			roi.ShowBorder = m_ShowBorder;
			roi.ShowBorderWhileChanging = m_ShowBorderWhileChanging;
			return roi;
		}
		#endregion // methods
	}
}
