using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using TaldeVel;
using SoftwarePatterns;

namespace CommonDataStructures.ROIs
{
	/// <summary>
	/// Base of every ROI: type, allowed actions and transformations, the transformation that
	/// places it, its bounds, its look, and the parent (a ROISet or CompositeROI) it belongs to.
	/// Every change is reported through SubjectEntry, and to the parent's.
	/// </summary>
	public class ROI : ICloneable, IDisposable
	{
		#region Declarations
		protected EROIType m_eRoiType;
		protected EROIAction m_eRoiAction;
		protected EROITransformationType m_eTransformationType;
		/// <summary>
		/// Places the ROI in its parent's frame; the identity after construction.
		/// </summary>
		protected ROITransformation m_Transformation;
		/// <summary>
		/// Bounds of the untransformed vertices.
		/// </summary>
		protected ROIBounds m_InitialBounds;
		/// <summary>
		/// Number of the ROI in its set, given by the set when it is added.
		/// </summary>
		public int index = 0;

		private string m_Name = "ROI";
		private Color m_ROIColor = Color.Red;
		private bool m_Inverted = false;
		private bool m_Visible = true;
		private bool m_UseChannelMask = false;
		private int m_Channel = 0;
		private float m_LineWidth = 0;
		private float m_PenWidth = 1;
		private DashStyle m_PenDashStyle = DashStyle.Solid;
		private DMObject m_DataManagerROI = null;
		private ROI m_Parent = null;
		private ChangeHelper m_ChangeHelper;
		#endregion

		#region Constructors
		public ROI()
		{
			m_Transformation.Reset();
			m_ChangeHelper = new ChangeHelper(this);
		}
		#endregion

		#region Properties
		public string Name
		{
			get { return m_Name; }
			set
			{
				if (m_Name != value)
				{
					m_Name = value;
					OnRoiChanged();
				}
			}
		}

		public Color ROIColor
		{
			get { return m_ROIColor; }
			set
			{
				if (m_ROIColor != value)
				{
					m_ROIColor = value;
					OnRoiChanged();
				}
			}
		}

		public EROIType ROIType
		{
			get { return m_eRoiType; }
			set { m_eRoiType = value; }
		}

		public EROIAction ROIAction
		{
			get { return m_eRoiAction; }
			set { m_eRoiAction = value; }
		}

		public EROITransformationType ROITransformType
		{
			get { return m_eTransformationType; }
			set { m_eTransformationType = value; }
		}

		public ROITransformation Transformation
		{
			get { return m_Transformation; }
			set
			{
				m_Transformation = value;
				OnRoiChanged();
			}
		}

		/// <summary>
		/// This ROI's transformation followed by those of all its parents: where it is in the
		/// world.
		/// </summary>
		public ROITransformation ResultantTransformation
		{
			get
			{
				if (m_Parent == null)
					return m_Transformation;
				return m_Transformation.GetResultantTransformation(m_Parent.ResultantTransformation);
			}
		}

		public ROIBounds InitialBounds
		{
			get { return m_InitialBounds; }
		}

		/// <summary>
		/// Bounds in the world, with the parents' transformations applied.
		/// </summary>
		public ROIBounds TransformedBounds
		{
			get
			{
				ROITransformation outer = new ROITransformation();
				outer.Reset();
				if (m_Parent != null)
					outer = m_Parent.ResultantTransformation;
				return GetBounds(outer);
			}
		}

		/// <summary>
		/// An inverted ROI excludes its area, as a hole inside another ROI of a composite.
		/// </summary>
		public bool Inverted
		{
			get { return m_Inverted; }
			set { m_Inverted = value; }
		}

		public bool Visible
		{
			get { return m_Visible; }
			set { m_Visible = value; }
		}

		/// <summary>
		/// Zero-based channel the ROI belongs to.
		/// </summary>
		public int Channel
		{
			get { return m_Channel; }
			set { m_Channel = value; }
		}

		/// <summary>
		/// A channel-masked ROI belongs to its Channel only and is shown on that channel alone.
		/// </summary>
		public bool UseChannelMask
		{
			get { return m_UseChannelMask; }
			set { m_UseChannelMask = value; }
		}

		/// <summary>
		/// Width of a line ROI in world units, 0 for a plain line.
		/// </summary>
		public float LineWidth
		{
			get { return m_LineWidth; }
			set
			{
				if (m_LineWidth != value)
				{
					m_LineWidth = value;
					OnRoiChanged();
				}
			}
		}

		public float PenWidth
		{
			get { return m_PenWidth; }
			set { m_PenWidth = value; }
		}

		public DashStyle PenDashStyle
		{
			get { return m_PenDashStyle; }
			set { m_PenDashStyle = value; }
		}

		/// <summary>
		/// The data container element that stores this ROI, or null.
		/// </summary>
		public DMObject DataManagerROI
		{
			get { return m_DataManagerROI; }
			set { m_DataManagerROI = value; }
		}

		public bool ParentIsComposite
		{
			get { return m_Parent is CompositeROI; }
		}

		public ITSubjectEntry<ObjectChangeDescription> SubjectEntry
		{
			get { return m_ChangeHelper.SubjectEntry; }
		}
		#endregion

		#region Methods
		/// <summary>
		/// Bounds after this ROI's transformation and OuterTrans: the corners of the initial
		/// bounds, transformed.
		/// </summary>
		public virtual ROIBounds GetBounds(ROITransformation OuterTrans)
		{
			Matrix m = m_Transformation.GetResultantTransformation(OuterTrans).CreateMatrix();
			PointF[] corners = m_InitialBounds.BoundsRectPointArray;
			m.TransformPoints(corners);
			ROIBounds bnd = new ROIBounds();
			bnd.XBounds.Min = bnd.XBounds.Max = corners[0].X;
			bnd.YBounds.Min = bnd.YBounds.Max = corners[0].Y;
			foreach (PointF p in corners)
			{
				bnd.CheckBounds(p);
			}
			return bnd;
		}

		/// <summary>
		/// A copy that belongs to no parent and reports its changes on an entry of its own.
		/// </summary>
		public virtual object Clone()
		{
			ROI roi = (ROI)MemberwiseClone();
			roi.m_Parent = null;
			roi.m_ChangeHelper = new ChangeHelper(roi);
			return roi;
		}

		/// <summary>
		/// Reports a change on this ROI's entry and on each parent's.
		/// </summary>
		protected void OnRoiChanged()
		{
			m_ChangeHelper.ChangeSubjectEntry();
			if (m_Parent != null)
			{
				m_Parent.OnRoiChanged();
			}
		}

		/// <summary>
		/// Makes Child one of this ROI's children (bSet) or releases it.
		/// </summary>
		protected void SetChild(ROI Child, bool bSet)
		{
			Child.m_Parent = bSet ? this : null;
		}

		/// <summary>
		/// Called by a child that is disposed while it still belongs to this ROI.
		/// </summary>
		protected virtual void RemoveChild(ROI ChildRoi)
		{
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (m_Parent != null)
			{
				ROI parent = m_Parent;
				m_Parent = null;
				parent.RemoveChild(this);
			}
			m_ChangeHelper.Dispose();
		}
		#endregion
	}
}
