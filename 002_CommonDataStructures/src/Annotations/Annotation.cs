/*
 * Annotation holds the common display state of a drawn annotation: name, colour, visibility, its
 * type, action and transformation enum values, and initial bounds. Changes to Name and AnnColor go
 * through OnAnnChanged, which forwards to the change helper before the new value is stored, so a
 * listener runs while the old value is still in place. AnnText adds a font and text content, and
 * AnnArrow builds a pen with an arrow end cap from the inherited colour.
 */
using System;
using System.Drawing;
using SoftwarePatterns;

namespace CommonDataStructures.Annotations
{
	/// <summary>
	/// Summary description for Annotation.
	/// </summary>
	public class Annotation
	{
		#region fields
		private ChangeHelper m_ChangeHelper;
		protected String m_Name="Ann";
		protected Color m_Color=Color.Red;
		protected AnnBounds m_InitialBounds;

		#region Attributes
		protected EAnnType m_eAnnType;
		protected EAnnAction m_eAnnAction=EAnnAction.eAll;
		protected EAnnTransformationType m_eTransformationType=EAnnTransformationType.eAll;
		protected bool m_bVisible=true;
		#endregion
		public int index;
		#endregion

		#region constructor
		public Annotation()
		{
		}
		#endregion
		
		#region Property
		public bool Visible
		{
			get
			{
				return m_bVisible;
			}
			set
			{
				m_bVisible = value;
			}
		}
		public EAnnType AnnType
		{
			get
			{
				return m_eAnnType;
			}
			set
			{
				m_eAnnType = value;
			}
		}
		public EAnnAction AnnAction
		{
			get
			{
				return m_eAnnAction;
			}
			set
			{
				m_eAnnAction = value;
			}
		}
		public EAnnTransformationType AnnTransformType
		{
			get
			{
				return m_eTransformationType;
			}
			set
			{
				m_eTransformationType = value;
			}
		}
		public AnnBounds InitialBounds
		{
			get
			{
				return m_InitialBounds;
			}
		}
		public String Name
		{
			get
			{
				return m_Name;
			}
			set
			{
				// String.CompareTo returns a positive value for null, so assigning null counts as
				// a change and raises the notification.
				if(m_Name.CompareTo(value)!=0)
				{
					OnAnnChanged();
					m_Name = value;
				}
			}
		}
		public Color AnnColor
		{
			get
			{
				return m_Color;
			}
			set
			{
				if(m_Color!=value)
				{
					OnAnnChanged();
					m_Color = value;
				}
			}
		}
		protected void OnAnnChanged()
		{
			// m_ChangeHelper is never assigned in this class, so the notification is skipped
			// while it is unset.
			if(m_ChangeHelper!=null)
				m_ChangeHelper.ChangeSubjectEntry();
		}
		#endregion
	}
	/// <summary>
	/// Summary description for AnnText.
	/// </summary>
	public class AnnText:Annotation
	{
		#region constructor
		public AnnText()
		{
			// Each AnnText starts with a 10-point MS Sans Serif font; Content stays null until it
			// is set.
			m_Font = new System.Drawing.Font("MS Sans Serif",10);
		}
		#endregion
		
		#region Fields
		protected Font m_Font;
		protected String m_Content;
		#endregion
		#region Properties
		public System.Drawing.Font TextFont
		{
			get
			{
				return m_Font;
			}
			set
			{
				m_Font = value;
			}
		}
		public String Content
		{
			get
			{
				return m_Content;
			}
			set
			{
				m_Content = value;
			}
		}
		#endregion
	}
	/// <summary>
	/// Summary description for AnnArrow.
	/// </summary>
	public class AnnArrow:Annotation
	{
		#region fields
		private System.Drawing.Pen m_Pen = new Pen(Color.Black, 10);
		private uint m_PenWidth = 10;
		#endregion
		#region constructor
		public AnnArrow()
		{
			// This replaces the pen from the field initializer. The base field initializers have
			// already run, so m_Color is Red here, and this class does not copy later AnnColor
			// changes into m_Pen.
			m_Pen = new Pen(m_Color,m_PenWidth);
			m_Pen.EndCap = System.Drawing.Drawing2D.LineCap.Custom; 
			// The cap is 3 by 3, scaled by the 10-unit pen width, and drawn unfilled.
			m_Pen.CustomEndCap = new System.Drawing.Drawing2D.AdjustableArrowCap(3, 3, false );
		}
		#endregion
	}
}
