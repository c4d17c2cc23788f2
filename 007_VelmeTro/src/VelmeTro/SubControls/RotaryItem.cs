#region Using directives

using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;

using VelmeTro.General;
using VelmeTro.GUI;

#endregion Using directives

namespace VelmeTro.SubControls
{
	/// <summary>
	/// Summary description for RotaryItem.
	/// </summary>
	[System.ComponentModel.ToolboxItem(false)]
	public class RotaryItem : Control
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the RotaryItem.
		/// </summary>
		public RotaryItem()
		{
			this.ResizeRedraw = true;
			this.SetStyle(ControlStyles.UserPaint|ControlStyles.AllPaintingInWmPaint|ControlStyles.DoubleBuffer, true);
			this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			this.Font = FontHelper.GetUnivers57Font(7.0f, FontStyle.Regular);
			this.Cursor = Cursors.Hand;
			// Items start enabled, matching the hand cursor set just above.
			m_bState = true;
		}
		#endregion Constructor

        /// <summary>
        /// Method, que ceruje vykreslenim polozky
        /// </summary>
        /// <param name="e">argementy pro vykresleni</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            //Raises the Paint event.
       		base.OnPaint(e);
		
			Graphics gx = e.Graphics;
			Rectangle rOuter = this.ClientRectangle;
			SizeF stringSize = gx.MeasureString(this.Text, this.Font);
            gx.TextRenderingHint = ResourceObjects.Instance.TextRenderingHint;
            gx.TextContrast = ResourceObjects.Instance.TextContrast;
			if(this.Icon != null)										// Digital/LegacyToolPanel.
			{
				if(m_bState == true)									// Item enabled.
				{
					// The icon is centred horizontally and the text is drawn 3 pixels below it,
					// which RecalcSize's 2-pixel gap and margin leave room for.
					gx.DrawImage(m_Icon, (rOuter.Width-m_Icon.Width)/2, rOuter.Y+1, m_Icon.Width, m_Icon.Height);
					gx.DrawString(this.Text, this.Font, Brushes.Black, (rOuter.Width-stringSize.Width)/2, rOuter.Y+3+m_Icon.Height);
				}
				else													// Item disabled.
				{
					// The greyed copy is drawn against BackColor, so that colour should match what
					// shows behind the item.
					ControlPaint.DrawImageDisabled(gx, m_Icon, (rOuter.Width-m_Icon.Width)/2, rOuter.Y+1, this.BackColor);
					gx.DrawString(this.Text, this.Font, Brushes.Gray, (rOuter.Width-stringSize.Width)/2, rOuter.Y+3+m_Icon.Height);
				}
			}
			else													// Analog/LegacyMagnifications.
			{
				// Without an icon the text is left-aligned at a 1-pixel offset, matching the +2
				// width RecalcSize adds.
				if(m_bState == true)									// Item enabled.
					gx.DrawString(this.Text, this.Font, Brushes.Black, rOuter.X+1, rOuter.Y+1);
				else													// Item disabled.
					gx.DrawString(this.Text, this.Font, Brushes.Gray, rOuter.X+1, rOuter.Y+1);
			}
		}

        /// <summary>
        /// Method, ktera zachytava pustenim tlacitka mysi
        /// </summary>
        /// <param name="e">argumenty pro udalost OnMouseUp</param>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			// Disabled items swallow the release, so handlers on this control's MouseUp never see
			// a click on a greyed entry.
			if(m_bState == true)
			{
				base.OnMouseUp (e);
			}
		}

        /// <summary>
        /// Metoda pro prepocet velikosti prvku
        /// </summary>
		private void RecalcSize()
		{
			int width = this.Width;
			int height = this.Height;
			SizeF stringSize;
			// Text is measured through a Graphics on this control's own window, so setting Text or
			// Icon forces the handle to be created.
			using(Graphics gx = Graphics.FromHwnd(this.Handle))
			{
				stringSize = gx.MeasureString(this.Text, this.Font);
			}
			if(this.Icon != null)
			{
				// Width follows whichever is wider, text or icon, plus 2; text 40.3 wide over a
				// 32-wide icon gives 40+2 = 42.
				if(stringSize.Width > this.Icon.Width)
					width = System.Convert.ToInt32(stringSize.Width+0.5f) + 2;
				else
					width = this.Icon.Width + 2;
				// Icon height, a 2-pixel gap, rounded text height and a 2-pixel margin; a 32x32
				// icon with text 11.4 high gives 32+2+12+2 = 48.
				height = this.Icon.Height + 2 + System.Convert.ToInt32(stringSize.Height+0.5f) + 2;
			}
			else
			{
				width = System.Convert.ToInt32(stringSize.Width+0.5f) + 2;
				height = System.Convert.ToInt32(stringSize.Height+0.5f) + 2;
			}

			this.Size = new System.Drawing.Size(width, height);
		}
    
        #region Properties
        /// <summary>
        /// Text property which stores the text next to the rotary item
        /// </summary>
		[Description("Text of the rotary item.")]
		[Category("Item Properties")]
		[Browsable(true)]
		public string Text
		{
			get { return m_Text; }
			set
			{
				m_Text = value;
				this.RecalcSize();
				if(m_Control != null)
					m_Control.Refresh();
			}
		}

        /// <summary>
        /// Icon property storing the icon of the rotary item 
        /// </summary>
		[Description("Icon of the rotary item.")]
		[Category("Item Properties")]
		[Browsable(true)]
		public Image Icon
		{
			get { return m_Icon; }
			set
			{
				m_Icon = value;
				this.RecalcSize();
				if(m_Control != null)
					m_Control.Refresh();
			}
		}

        /// <summary>
        /// Stav jedne polozky v prepinaci
        /// </summary>
		[Description("State of the rotary item (Enable/Disable).")]
		[Browsable(true)]
		[Category("Item Properties")]
		public bool State
		{
			get { return m_bState; }
			set
			{
				m_bState = value;

				if(m_bState)
				{
					this.Cursor = Cursors.Hand;
				}
				else
				{
					this.Cursor = Cursors.Default;
				}
				// The owning selector is redrawn too, since it may draw its own view of which
				// entries are enabled.
				if(m_Control != null)
					m_Control.Refresh();
				this.Invalidate();
				this.Update();
			}
		}	
		#endregion Properties

		#region Declarations
		private Image m_Icon;
		private string m_Text;
		private bool m_bState = false;
		internal LMSRotarySwitch m_Control = null;
		#endregion Declarations
	}
}
