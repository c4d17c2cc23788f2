/*
 * Represents one cell of the table: its text, size, colours, selection, an optional embedded
 * control and the kind of in-place editor to activate for it. Each change to text, size or colour
 * raises a SubItemChanged event carrying the sub item, and the owning collection forwards it
 * upward; Selected raises it only on a real change. Choosing ActivatedEmbeddedType builds a fresh
 * template control of the matching kind, so each new sub item starts with a text box template.
 */
using System;
using TableClasses;
using TableClasses.Events;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;


namespace TableClasses.Items
{
	/// <summary>
	/// Summary description for CLSubItem.
	/// </summary>
	[DesignTimeVisible(true), TypeConverter("TableClasses.Items.CLSubItemConverter")]
	public class CLSubItem:ItemInterface, IDisposable
	{
		#region Member Variables

		protected int			m_nHeight = 25;
		protected int			m_nWidth = 100;
		protected string		m_Text = "-";
		protected Color			m_ColorBack;
		protected Color			m_ColorBorder;
		protected object		m_Tag;
		private   object		m_Parent;
		protected bool			m_Selected;
		protected Rectangle		m_LastRectangle = new Rectangle(0, 0, 0, 0);
		private   Control		m_Control; 

		/// <summary>
		/// The field already starts as TextBox, but the constructors still assign the property so
		/// that its setter creates the matching template control.
		/// </summary>
		private   ActivatedEmbeddedTypes m_ActivatedEmbeddedType = ActivatedEmbeddedTypes.TextBox;
		/// <summary>
		/// Set through ActivatedEmbeddedType or its own setter, and kept apart from Control, the
		/// control embedded in the cell.
		/// </summary>
		private   Control				 m_ActivatedEmbeddedControlTemplate;

		#endregion

		#region Constructors

		public CLSubItem()
		{
			m_Selected = false;
			ActivatedEmbeddedType = ActivatedEmbeddedTypes.TextBox;
		}

		public CLSubItem(object Parent)
		{
			m_Parent = Parent;
			m_Selected = false;
			ActivatedEmbeddedType = ActivatedEmbeddedTypes.TextBox;
		}

		#endregion

		#region ItemChanged Event
		
		/// <summary>
		/// A collection hooks this when the sub item is inserted; before that, edits raise nothing
		/// anyone hears.
		/// </summary>
		public event ChangedEventHandler ChangedEvent;

		private void FireItemChanged()
		{
			if(ChangedEvent != null)
				ChangedEvent(this, new ChangedEventArgs(ChangedTypes.SubItemChanged, null, null, this));
		}
		#endregion
		
		
		#region Methods

		[ 
			Browsable(false),
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		]
		public bool Selected
		{
		    get{ return m_Selected; } 
			set{ 
				   if(m_Selected != value){
											m_Selected = value;
											FireItemChanged();
				   }
			   } 
		}
		
		[ 
			Browsable(false),
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		]
		public object Parent
		{
			get{ return m_Parent; }
			set{ m_Parent = value; }
		}

		[ 
			Browsable(false),
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		]
		[ Description("Embed control."),
		Category("Control")]
		public Control Control
		{
			get{ return m_Control; }
			// Each newly assigned control is hidden at once, which makes embedded controls start
			// invisible until shown elsewhere. Assigning null clears the control.
			set{ if(m_Control != value){
											m_Control = value; 
											if(m_Control != null)
												m_Control.Visible = false; 
										   }
			   }
		}
		#endregion

		#region Properties

		public string Text
		{
			get{ return m_Text; }
			// Raises an event even when the text is unchanged; of the properties, only Selected
			// compares before firing.
			set{ m_Text = value;
				 FireItemChanged();
			   }
		}

		public int Width
		{ 
			get{ return m_nWidth; }
			set{ m_nWidth = value;
				 FireItemChanged();
				}
		}


		public int Height
		{ 
			get{ return m_nHeight; }
			set{ m_nHeight = value;
				 FireItemChanged();
			   }
		}


		public Color BackColor
		{
			get{ return m_ColorBack; }
			set{ m_ColorBack = value; 
				 FireItemChanged();}
		}


		public Color BorderColor
		{
			get{ return m_ColorBorder; }
			set{ m_ColorBorder = value; 
				 FireItemChanged();}
		}


		 
		public object Tag
		{
			get{ return m_Tag; }
			set{ m_Tag = value; }
		}


		public new Rectangle LastRectangle
		{
			get{ return m_LastRectangle; }
			set{ m_LastRectangle = value; }
		}

		#endregion

		#region Methods
		
		/// <summary>
		/// Drops the parent and tag references and disposes the embedded Control; the editor
		/// template is not disposed here.
		/// </summary>
		public void Dispose()
		{
			if (Parent != null)
				m_Parent = null;
			if (Tag != null)
				m_Tag = null;
			if (Control != null)
			   Control.Dispose();
		}
		#endregion

		#region SubItem Activated Embedded Control Interface

		[ 
			Browsable(true),
		Description("Type of system embedded control you would like activated in place here."),
		Category("Behavior")]
		public ActivatedEmbeddedTypes ActivatedEmbeddedType
		{ 
			get{ return m_ActivatedEmbeddedType; }
			set{ 
				m_ActivatedEmbeddedType = value;
				// Only TextBox and ComboBox build a new template, and any other value keeps the
				// template from the previous choice. Each assignment, even of the same value,
				// replaces the template with a new control.
				if(value == ActivatedEmbeddedTypes.TextBox)
					ActivatedEmbeddedControlTemplate = new TableClasses.Controls.CLTextBox();
				else if(value == ActivatedEmbeddedTypes.ComboBox)
					ActivatedEmbeddedControlTemplate = new TableClasses.Controls.CLComboBox();	
			}
		}

		[ 
			Browsable(false),
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),		
		Description("Activated embedded control types available.")]
		public Control ActivatedEmbeddedControlTemplate
		{ 
			get{ return m_ActivatedEmbeddedControlTemplate; }
			set{ m_ActivatedEmbeddedControlTemplate = value; }
		}

		#endregion
		
	}
}
