/*
 * Represents one table cell: its size, text, colours and selection, an optional embedded control,
 * and a template control chosen through ActivatedEmbeddedType. Setting Text, Width, Height,
 * BackColor or BorderColor always raises a SubItemChanged notification carrying the cell itself,
 * and Selected raises it only on a real change. Tag, Parent, LastRectangle and the template are
 * stored without notifying. The owning collection subscribes to ChangedEvent when the cell is
 * inserted, and that is how a cell's change reaches its row or column. Dispose drops the parent
 * and tag references and disposes the embedded control.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using System.ComponentModel.Design;
using System.ComponentModel;


using TableControl.Controls;
using TableControl.Events;


namespace TableControl.Items
{
	[DesignTimeVisible(true)]
	[TypeConverter("TableControl.Items.CLSubItemConverter")]
	public class CLSubItem	:ItemInterface,IDisposable
	{
		protected int					m_nHeight = 25;
		protected int					m_nWidth = 100;
		protected string				m_Text = "-";
		protected Color					m_ColorBack ;
		protected Color					m_ColorBorder;
		protected object				m_Tag;
		private object					m_Parent;
		protected bool					m_Selected;

		protected Rectangle				m_LastRectangle = new Rectangle(0,0,0,0);



		
		private Control					m_Control;

		public event ChangedEventHandler ChangedEvent;

		/// <summary>
		/// The cell goes in as the fourth constructor argument and the rest are null, so handlers
		/// can identify which cell changed.
		/// </summary>
		private void FireItemChanged()
		{
			if (ChangedEvent!=null)
				ChangedEvent(this, new ChangedEventArgs(ChangedTypes.SubItemChanged, 
					null, null, this));
		}

		public CLSubItem()
		{
			m_Selected = false;
		}

		public CLSubItem(object Parent)
		{
			m_Parent = Parent;
			m_Selected = false;
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool Selected
		{
			get
			{
				return  m_Selected;
			}
			set
			{
				if (m_Selected != value)
				{
					m_Selected = value;
					FireItemChanged();
				}
				
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object Parent
		{
			get{return m_Parent;}
			set{m_Parent = value;}
		}

		[Category("Control"),
		Description("Embed control."), 
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		,Browsable(false)]
		public Control Control
		{
			get
			{
				return  this.m_Control;
			}
			set 
			{
				if((this.m_Control != value))
				{
					this.m_Control = value;
					// An assigned embedded control starts hidden; assigning null clears it.
					if (this.m_Control != null)
						this.m_Control.Visible = false;
				}
			}
		}

		public string Text
		{
			get{return m_Text;}
			set{m_Text = value; FireItemChanged();}
		}

		public int Width
		{
			get{return m_nWidth;}
			// Fires even when the new width equals the old one, so a row or column pushing its
			// size down always produces one event per cell.
			set{m_nWidth = value;FireItemChanged();}
		}
		public int Height
		{
			get{return m_nHeight;}
			set{m_nHeight = value;FireItemChanged();}
		}
		public Color BackColor
		{
			get{return m_ColorBack;}
			set{m_ColorBack = value;FireItemChanged();}
		}
		public Color BorderColor
		{
			get{return m_ColorBorder;}
			set{m_ColorBorder = value;FireItemChanged();}
		}
		public object Tag
		{
			get{return m_Tag;}
			set{m_Tag = value;}
		}
		public Rectangle LastRectangle
		{
			get{return m_LastRectangle;}
			set{m_LastRectangle = value;}
		}

		public void Dispose()
		{
			if (m_Parent != null)
				m_Parent = null;
			if (m_Tag != null)
				m_Tag = null;
			// The embedded control is disposed here, but the template control is left alone.
			if (this.Control != null)
				this.Control.Dispose();
		}

		#region Activated Embedded Controls
		private ActivatedEmbeddedTypes m_ActivatedEmbeddedType;
		[Category("Behavior"),
		Description("Type of system embedded control you would like activated in place here."),
		Browsable(true)]
		public ActivatedEmbeddedTypes ActivatedEmbeddedType
		{
			get
			{
				return this.m_ActivatedEmbeddedType;
			}
			set
			{
				m_ActivatedEmbeddedType = value;
				
				// TextBox and ComboBox each create a fresh template instance on every assignment,
				// and None clears the template.
				switch(value)
				{
						
					case TableControl.Items.ActivatedEmbeddedTypes.TextBox:
						this.ActivatedEmbeddedControlTemplate = new CLTextBox();
						break;
					case TableControl.Items.ActivatedEmbeddedTypes.ComboBox:
						ActivatedEmbeddedControlTemplate = new CLComboBox();
						break;
					case TableControl.Items.ActivatedEmbeddedTypes.DateTimePicker:
						break;
					case TableControl.Items.ActivatedEmbeddedTypes.None:
						this.ActivatedEmbeddedControlTemplate = null;
						break;
				}
			}
		}

		private Control m_ActivatedEmbeddedControlTemplate = null;
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(false),
		Description("Activated embedded control types available.")]
		public Control ActivatedEmbeddedControlTemplate
		{
			// When set directly, the template is not checked against ActivatedEmbeddedType, so the
			// two can differ.
			set
			{
				m_ActivatedEmbeddedControlTemplate = value;
			}
			get
			{
				return m_ActivatedEmbeddedControlTemplate;
			}
		}
		#endregion
	}
}
