/*
 * Draws one item of a record pattern as a strip with a background, a label or a two-bar glyph, a
 * small drop-down arrow button and, when enabled, up to three labelled trigger banners above the
 * strip. The Location, Width and Height setters keep m_ClientRect and m_PopupRect in step, and
 * Draw reads those rectangles on every paint. Trigger texts are measured with the parent's
 * Graphics when the parent is a RecordPatternControl, and CheckSizeTriggerBanners then shows each
 * banner at full width or collapses all of them to a 5-pixel stub. In collapsed mode the
 * MouseOverTrigger setters start a 10 ms timer whose ticks widen the hovered banner 2 pixels at a
 * time and repaint the parent. Several setters raise ChangedEvent with a ChangedEventArgs, and
 * RecordItemConverter lets the designer recreate items through the parameterless constructor.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;

namespace LASLife.Controls
{
    /// <summary>
    /// The converter named in the next attribute is resolved from its type name string, and it
    /// makes designer code create items with the parameterless constructor.
    /// </summary>
    [DesignTimeVisible(true)]

    [TypeConverter("LASLife.Controls.RecordItemConverter")]
    public class RecordItem : LASLife.Controls.ItemInterface, IDisposable
	{
        public string Identifier;
        public uint ID;
        public uint LoopToNextID;
        public int LoopCount;
        public int RemainingLoopCount;
        public bool LoopRunning;
        public string WaitTime;
        /// <summary>
        /// Chooses the Draw layout: eJob draws the text centred in the strip, and any other value
        /// draws two white bars followed by the text.
        /// </summary>
        protected EItemType m_eItemType;
        /// <summary>
        /// Top-left corner in the coordinates of the Graphics passed to Draw; the Location setter
        /// derives m_ClientRect and m_PopupRect from it.
        /// </summary>
        protected Point m_Location;
        protected Object m_Tag;
        private Object m_Parent;
        protected bool m_Selected;
        protected bool m_Activated;
        protected bool m_Running;
        protected bool m_bShowTriggers;
        protected bool m_bMouseOver;
        protected bool m_bHighlightPopupRect;
        private Control m_Control;
        /// <summary>
        /// These are rebuilt on each DrawTriggers pass for triggers whose text is not empty, and
        /// m_Timer_Tick compares their widths, so the animation works from what was last painted,
        /// not from the m_WidthCur values.
        /// </summary>
        public System.Drawing.Rectangle TriggerRectLeft;
        public System.Drawing.Rectangle TriggerRectRight;
        public System.Drawing.Rectangle TriggerRectMiddle;

        /// <summary>
        /// A Windows Forms timer raises Tick on the UI thread, so the tick handler can change
        /// drawing state and refresh the parent without locking.
        /// </summary>
        System.Windows.Forms.Timer m_Timer = new System.Windows.Forms.Timer();
        protected int m_nHeight = 16;
        protected int m_nWidth = 100;
        protected Color m_ColorBack = Color.FromArgb(28, 32, 42);
        protected Color m_ColorActive = Color.FromArgb(196, 17, 26);
        protected Color m_ColorBorder = Color.White;
        protected Color m_ColorBackTrigger = Color.Orange;
        protected Color m_ColorBorderTrigger = Color.White;
        protected Color m_ColorMouseOver = System.Drawing.Color.Blue;
        protected Color m_ColorHighlightedPopUp = System.Drawing.Color.Yellow;
        protected Color m_ColorRunning = System.Drawing.Color.DarkGray;
        protected string m_Text = "";
        /// <summary>
        /// Stays all zero until a Location, Width or Height setter runs; the constructors set none
        /// of them.
        /// </summary>
        protected System.Drawing.Rectangle m_LastRectangle = new System.Drawing.Rectangle(0, 0, 0, 0);
        protected System.Drawing.Rectangle m_ClientRect = new System.Drawing.Rectangle(0, 0, 0, 0);
        /// <summary>
        /// The popup button is 13 by 12 pixels; only its location is moved by the setters.
        /// </summary>
        protected System.Drawing.Rectangle m_PopupRect = new System.Drawing.Rectangle(0, 0, 13, 12);

        /// <summary>
        /// Used for every measurement and every DrawString, so measured trigger sizes match what is
        /// drawn.
        /// </summary>
        private System.Drawing.Font m_Font = new System.Drawing.Font("Arial", 8);
        private string m_strLeft = String.Empty;
        private string m_strRight = String.Empty;
        private string m_strMiddle = String.Empty;
        /// <summary>
        /// True means the banners do not all fit and sit at the minimum width; the MouseOverTrigger
        /// setters act only in this state.
        /// </summary>
        private bool m_bCollapseTriggerBanner = true;
        /// <summary>
        /// Width of a collapsed banner; DrawTriggers draws text only when a banner is wider than
        /// this.
        /// </summary>
        private int m_nWidthMinTriggerBanner = 5;
        /// <summary>
        /// Measured text sizes plus one pixel each way; they stay 0 by 0 until a TextTrigger setter
        /// runs while Parent is a RecordPatternControl.
        /// </summary>
        private System.Drawing.SizeF SizeTextLeft = new System.Drawing.SizeF(0, 0);
        private System.Drawing.SizeF SizeTextRight = new System.Drawing.SizeF(0, 0);
        private System.Drawing.SizeF SizeTextMiddle = new System.Drawing.SizeF(0, 0);
        /// <summary>
        /// Light green background used while Running is true, with black text instead of white.
        /// </summary>
        private Brush m_RunningBrush = new SolidBrush(Color.FromArgb(150, 255, 150));
        #region --- Classes ---

        /// <summary>
        /// Constructor of RecordItem.
        /// </summary>
        public RecordItem()
        {
            // Parent stays null here, so Parent must be set before the TextTrigger setters if
            // their texts are to be measured.
            m_Selected = false;

            // Each tick moves a banner by 2 pixels, so a 41-pixel label opens from 5 pixels in (41
            // - 5) / 2 = 18 ticks, about 180 ms at this interval.
            m_Timer.Interval = 10;
            m_Timer.Tick += new EventHandler(m_Timer_Tick);
        }

        /// <summary>
        /// Constructor of RecordItem.
        /// </summary>
        /// <param name="Parent">The parent object.</param>
        public RecordItem(Object Parent)
        {
            // The timer drives the hover animation started by the MouseOverTrigger setters.
            m_Parent = Parent;
            // Parent is stored first so that later TextTrigger setters can measure with the
            // parent's Graphics.
            m_Selected = false;

            m_Timer.Interval = 10;
            m_Timer.Tick += new EventHandler(m_Timer_Tick);
        }


		/// <summary>
        /// Creates a copy of this RecordItem.
        /// </summary>
		public RecordItem Clone()
		{
			// Only location, size, parent, trigger visibility, text, tag and embedded control are
			// carried over; trigger texts, item type, IDs, loop fields and colours keep the new
			// item's defaults. The clone has no subscribers yet, so the setters that fire
			// ChangedEvent notify nobody.
			RecordItem Ret = new RecordItem();
			Ret.Location = new Point(Location.X, Location.Y);
			Ret.Width = Width;
			Ret.Height = Height;
			// Copying Parent lets TextTrigger setters on the clone measure their texts.
			Ret.Parent = Parent;
			Ret.ShowTrigger = ShowTrigger;
			Ret.Text = Text;
			Ret.Tag = Tag;
            // The clone refers to the same Control instance, and the setter hides it; Dispose on
            // either item disposes that shared control.
            Ret.Control = this.Control;
			return Ret;
		}

		// === MultiCast Delegate ===
		private ChangedEventHandler cn;
		/// <summary>
		/// The Synchronized accessors lock on this instance while a handler is added or removed;
		/// raising the event in FireItemChanged takes no lock.
		/// </summary>
		public event ChangedEventHandler ChangedEvent
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add { cn += value; }
			[System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove { cn -= value; }
		}

		// Fire Event
        private void FireItemChanged()
		{
			// With no subscribers nothing happens; otherwise every handler runs synchronously
			// inside the setter that called this.
			if(this.cn != null)
			{
				// Always reports RecordItemChanged with this item as the sender and as the item in
				// the arguments.
				this.cn(this, new ChangedEventArgs(ChangedTypes.RecordItemChanged, this ));
			}
		}

        #endregion

        /// <summary>
        /// Paints the strip at Location with m_nWidth and m_nHeight, then the popup button, the top
        /// and bottom border lines and, if ShowTrigger is true, the trigger banners, which lie
        /// above the strip.
        /// </summary>
        public virtual void Draw(Graphics g)
		{
            
           // The running state swaps the colours: green background with black text, otherwise
           // black background with white text.
           Brush b = m_Running ? this.m_RunningBrush : Brushes.Black;
           Brush overTextBrush = m_Running ? Brushes.Black : Brushes.White;
            

			// Background
			g.FillRectangle(b , Location.X, Location.Y, m_nWidth, m_nHeight);
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

            // This format is applied only in the eJob branch; the other branch draws with the
            // default format, left and top aligned.
            StringFormat stFormat = new StringFormat();
            stFormat.LineAlignment = StringAlignment.Center;
            stFormat.Alignment = StringAlignment.Center;
            stFormat.FormatFlags = StringFormatFlags.NoWrap;

            // Leaves room for the popup button and a margin: with the default width 100 this is
            // 100 - 13 - 5 = 82 pixels.
            int sizeAvalible = (m_nWidth - m_PopupRect.Width - 5);
            // Measured once and reused by both branches to decide whether the text must be passed
            // to TruncateString.
            SizeF textSize = g.MeasureString(m_Text, m_Font);
            String strText = m_Text;

            if (m_eItemType == EItemType.eJob)
            {
                if (textSize.Width > sizeAvalible)
                {
                    // The shortened string is used only when the full text measures wider than the
                    // available space; otherwise m_Text is drawn as is.
                    strText = VelmeTro.General.StringHelpers.TruncateString(this.m_Text, sizeAvalible, g, m_Font);
                    
                }

                // The layout rectangle is the whole strip, so the text is centred across the full
                // width, including the part under the popup button.
                g.DrawString(strText, m_Font, overTextBrush, new Rectangle(Location, new Size(this.m_nWidth, this.m_nHeight)), stFormat);
            }
            else
            {
                // Two 3 by 11 bars 3 pixels apart, centred in the strip: for width 100 and height
                // 16, r1 starts at X + 45 and r2 at X + 51, both at Y + 2.
                Rectangle r1 = new Rectangle(Location.X + (this.Width - 9) / 2, Location.Y + (this.Height - 11) / 2, 3, 11);
                Rectangle r2 = new Rectangle(Location.X + (this.Width - 9) / 2 + 6, Location.Y + (this.Height - 11) / 2, 3, 11);

                SolidBrush whiteBrush = new SolidBrush(Color.White);
                g.FillRectangle(whiteBrush, r1);
                g.FillRectangle(whiteBrush, r2);

            

                // The space is recomputed from the glyph: for width 100 the bars span 54 - 45 = 9
                // pixels, giving 100 - 9 - 3 = 88.
                sizeAvalible = m_nWidth - (r2.Right - r1.Left) - 3;
                            
                if (textSize.Width > sizeAvalible)
                {
                    strText = VelmeTro.General.StringHelpers.TruncateString(this.m_Text, sizeAvalible, g, m_Font);
                }

                // The text box starts 2 pixels right of the second bar, X + 56 in the example
                // above, at the top of the strip.
                Point pStart = new Point(r2.Right + 2, this.Location.Y);
                g.DrawString(strText, m_Font, overTextBrush, new Rectangle(pStart, new Size(sizeAvalible, this.m_nHeight)));
            }

            // Fills the popup button with the highlight colour and outlines it.
            if (m_bHighlightPopupRect)
            {
                g.FillRectangle(new SolidBrush(ColorHighlightedPopUp), this.m_PopupRect);
                // DrawRectangle covers width + 1 by height + 1 pixels, so one pixel is taken off
                // each side to stay inside m_PopupRect.
                g.DrawRectangle(new Pen(VelmeTro.General.LMSColor.DustyGray), new Rectangle(this.m_PopupRect.Location, new Size(this.m_PopupRect.Width - 1, this.m_PopupRect.Height - 1)));
            }

			// Border
            g.DrawLine(new Pen(m_ColorBorder), new Point(m_ClientRect.Left, m_ClientRect.Top), new Point(m_ClientRect.Right, m_ClientRect.Top));
            // Only the top and bottom edges of the client rectangle are drawn; the sides stay
            // open.
            g.DrawLine(new Pen(m_ColorBorder), new Point(m_ClientRect.Left, m_ClientRect.Bottom), new Point(m_ClientRect.Right, m_ClientRect.Bottom));

            // The arrow glyph is a 2-pixel bar across the top of the popup button and a downward
            // triangle under it; for a button at (85, 2) the triangle points are (87, 6), (95, 6)
            // and (91, 11).
            g.DrawLine(new Pen(VelmeTro.General.LMSColor.White, 2), m_PopupRect.Left + 2, m_PopupRect.Top + 2, m_PopupRect.Right - 2, m_PopupRect.Top + 2);
            // Smoothing is on only for the triangle and is reset to Default afterwards, so the
            // rest of the painting keeps sharp edges.
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            Point pt1 = new Point(m_PopupRect.Left + 2, m_PopupRect.Top + 4);
            Point pt2 = new Point(m_PopupRect.Right - 3, m_PopupRect.Top + 4);
            Point pt3 = new Point(m_PopupRect.Left + m_PopupRect.Width / 2, m_PopupRect.Bottom - 3);

            // Point converts to PointF implicitly; repeating pt1 closes the outline explicitly.
            PointF[] p={pt1,pt2, pt3, pt1};
            g.FillPolygon(Brushes.White, p);
            g.DrawPolygon(Pens.White, p);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;

			// Triggers
			if (m_bShowTriggers == true)
			{
				// Banners are drawn last so that they sit on top of anything painted by this item.
				DrawTriggers(g);
			}
        }

		/// <summary>
		/// Draws the triggers of the item.
		/// </summary>
		/// <param name="g"></param>
		private void DrawTriggers(Graphics g)
		{
			// Horizontal offsets of the left and right trigger stems from the strip's left and
			// right edges.
			const int m_AddTriggerLeft = 4;
            const int m_AddTriggerRight = 5;

			// Text is aligned to the bottom-right corner of each banner.
			StringFormat sFormat = new StringFormat();
			sFormat.LineAlignment = StringAlignment.Far;
			sFormat.Alignment = StringAlignment.Far;

			// An empty trigger text means no stem, no banner and no update of TriggerRectLeft on
			// this pass.
			if (m_strLeft != String.Empty)
			{
                // The stem is a 3-pixel line in the trigger colour with a 1-pixel black line on
                // top, running from 4 pixels inside the strip's top edge to 14 pixels above it.
                g.DrawLine(new Pen(m_ColorBackTrigger, 3), new Point(m_ClientRect.Left + m_AddTriggerLeft, m_ClientRect.Top + 4), new Point(m_ClientRect.Left + m_AddTriggerLeft, m_ClientRect.Top - 14));
                g.DrawLine(new Pen(Color.Black, 1), new Point(m_ClientRect.Left + m_AddTriggerLeft, m_ClientRect.Top + 4), new Point(m_ClientRect.Left + m_AddTriggerLeft, m_ClientRect.Top - 14));

                // With a text height of 14 the banner starts at Top - 28 and ends at Top - 14,
                // where the stem ends; its left edge is Left + 4 / 2 + 1 = Left + 3 and its width
                // is the current animated width.
                TriggerRectLeft = new Rectangle(m_ClientRect.Left + m_AddTriggerLeft / 2 + 1, m_ClientRect.Top - (int)(4 + SizeTextLeft.Height + 10), m_WidthCurTriggerLeft, (int)SizeTextLeft.Height);
                g.FillRectangle(new SolidBrush(m_ColorBackTrigger), TriggerRectLeft);
                g.DrawRectangle(new Pen(Color.Black), TriggerRectLeft);
                // Collapsed banners at exactly 5 pixels, and banners set to 0 by the timer, are
                // drawn without text.
                if (m_WidthCurTriggerLeft > m_nWidthMinTriggerBanner)
                {
                    g.DrawString(m_strLeft, m_Font, new SolidBrush(Color.Black), TriggerRectLeft, sFormat);
                }
			}

            if (m_strRight != String.Empty)
            {
                g.DrawLine(new Pen(m_ColorBackTrigger, 3), new Point(m_ClientRect.Right - m_AddTriggerRight, m_ClientRect.Top + 4), new Point(m_ClientRect.Right - m_AddTriggerRight, m_ClientRect.Top - 14));
                g.DrawLine(new Pen(Color.Black, 1), new Point(m_ClientRect.Right - m_AddTriggerRight, m_ClientRect.Top + 4), new Point(m_ClientRect.Right - m_AddTriggerRight, m_ClientRect.Top - 14));
                
                
                // The right banner grows leftward from a fixed right edge: its X is Right - width
                // - 5 / 2 - 1 = Right - width - 3, because 5 / 2 is 2 in integer division.
                TriggerRectRight = new Rectangle(m_ClientRect.Right - m_WidthCurTriggerRight - m_AddTriggerRight / 2 - 1, m_ClientRect.Top - (4 + (int)(SizeTextRight.Height) + 10), m_WidthCurTriggerRight, (int)SizeTextRight.Height);
                g.FillRectangle(new SolidBrush(m_ColorBackTrigger), TriggerRectRight);
                g.DrawRectangle(new Pen(Color.Black), TriggerRectRight);
                if (m_WidthCurTriggerRight > m_nWidthMinTriggerBanner)
                {
                    g.DrawString(m_strRight, m_Font, new SolidBrush(Color.Black), TriggerRectRight, sFormat);
                }
            }

            if (m_strMiddle != String.Empty)
            {
                g.DrawLine(new Pen(m_ColorBackTrigger, 3), new Point(m_ClientRect.Left + m_ClientRect.Width / 2, m_ClientRect.Top + 4), new Point(m_ClientRect.Left + m_ClientRect.Width / 2, m_ClientRect.Top - 14));
                g.DrawLine(new Pen(Color.Black, 1), new Point(m_ClientRect.Left + m_ClientRect.Width / 2, m_ClientRect.Top + 4), new Point(m_ClientRect.Left + m_ClientRect.Width / 2, m_ClientRect.Top - 14));
               
                // The middle banner stays centred on the middle stem, growing to both sides by
                // half its width.
                TriggerRectMiddle = new Rectangle(m_ClientRect.Left + m_ClientRect.Width / 2 - m_WidthCurTriggerMiddle / 2, m_ClientRect.Top - (int)(4 + SizeTextMiddle.Height + 10), m_WidthCurTriggerMiddle, (int)SizeTextMiddle.Height);
                g.FillRectangle(new SolidBrush(m_ColorBackTrigger), TriggerRectMiddle);
                g.DrawRectangle(new Pen(Color.Black), TriggerRectMiddle);
                if (m_WidthCurTriggerMiddle > m_nWidthMinTriggerBanner)
                {
                    g.DrawString(m_strMiddle, m_Font, new SolidBrush(Color.Black), TriggerRectMiddle, sFormat);
                }
            }
        }

        public System.Drawing.Rectangle ClientRect
        {
            get
            {
                return m_ClientRect;
            }
        }

		/// <summary>
		/// Gets or sets the <color>ShowTrigger</color> property. 
        /// Depending on the value of the set operation the triggers will be displayed or not.
		/// </summary>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool ShowTrigger
		{
			get
			{
				return m_bShowTriggers;
			}
			set
			{
				// ChangedEvent is raised on every set, even when the value does not change.
				if(m_bShowTriggers != value)
				{
					m_bShowTriggers = value;
				}
				FireItemChanged();
			}
		}

		
		/// <summary>
		/// Gets or sets the value of the <color>ItemType</color> property.
		/// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        public EItemType ItemType
		{
            get
            {
                return m_eItemType;
            }
            set
            {
                // Changing the item type raises no event; the new layout appears at the next Draw.
                m_eItemType = value;
            }
		}

		/// <summary>
		/// Gets or sets the value of the <color>Selected</color> property. 
		/// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool Selected
		{
			get
			{
				return m_Selected;
			}
			set
			{
                // Selected, Activated and Running raise ChangedEvent only when the value really
                // changes.
                if (m_Selected != value)
				{
					m_Selected = value;
					FireItemChanged();
				}
			}
		}

        /// <summary>
        /// Gets or sets the value of the <color>Activated</color> property. 
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        public bool Activated
        {
            get
            {
                return m_Activated;
            }
            set
            {
                if (m_Activated != value)
                {
                    m_Activated = value;
                    FireItemChanged();
                }
            }
        }

        /// <summary>
		/// Gets or sets the value of the <color>Running</color> property. 
		/// </summary>
		public bool Running
		{
			get
			{
				return m_Running;
			}
			set
			{
				if(m_Running != value)
				{
					m_Running = value;
					FireItemChanged();
				}
			}
		}

		/// <summary>
		/// Gets or sets the value of the <color>MouseOver</color> property. 
		/// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
		public bool MouseOver
		{
			get
			{
				return m_bMouseOver;
			}
			set
			{
				if(m_bMouseOver != value)
				{
					// The flag is only stored; no event is raised.
					m_bMouseOver = value;
				}
			}
		}


		/// <summary>
		/// Gets or sets the value of the <color>Parent</color> property. 
		/// Contains the parent object that owns this control.
		/// </summary>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public Object Parent
		{
			get
			{
				return m_Parent;
			}
			set
			{
				// Setting Parent does not measure the trigger texts again; that happens only
				// inside the TextTrigger setters.
				m_Parent = value;
			}
		}

		/// <summary>
		/// Gets or sets the value of the <color>Control</color> property. 
		/// Contains the embedded control, which is hidden when it is set.
		/// </summary>
		[Category("Control")]
		[Description("Embed control.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public Control Control
		{
			get
			{
				return m_Control;
			}
			set
			{
				// Assigning the same control again skips the hiding step.
				if(m_Control != value)
				{
					m_Control = value;
					// Any control that is set is hidden at once. Setting null detaches the control.
					if (m_Control != null)
					{
						m_Control.Visible = false;
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the value of the <color>Text</color> property.
		/// </summary>
		public String Text
		{
			get
			{
				return m_Text; 
			}
			set
			{
				// ChangedEvent is raised on every assignment, including the same text.
				m_Text = value;
                FireItemChanged();
			}
		}

		/// <summary>
		/// Gets or sets the value of the <color>Width</color> property.
		/// </summary>
        public int Width
		{
			get
			{
				return m_nWidth; 
			}
			set
			{
				// Width changes rebuild the client and popup rectangles and check the banners
				// again, since whether they fit depends on the width.
				if(m_nWidth != value)
				{
					m_nWidth = value;
					m_ClientRect = new Rectangle(m_Location, new Size(m_nWidth, m_nHeight));
					// The button sits 2 pixels inside the right edge and is centred vertically:
					// for Location (10, 20), width 100 and height 16 it lands at (95, 22).
					m_PopupRect.Location = new Point(m_ClientRect.Right - m_PopupRect.Width - 2, m_ClientRect.Top + (m_ClientRect.Height - m_PopupRect.Height) / 2);
					CheckSizeTriggerBanners();
					FireItemChanged();
				}
			}
		}

		/// <summary>
		/// Gets or sets the value of the <color>Height</color> property.
		/// </summary>
        public int Height
		{
			get
			{
				return m_nHeight; 
			}
			set
			{
				if(m_nHeight != value)
				{
					// Height does not affect whether the banners fit, so CheckSizeTriggerBanners
					// is not called here.
					m_nHeight = value;
					m_ClientRect = new Rectangle(m_Location, new Size(m_nWidth, m_nHeight));
					m_PopupRect.Location = new Point(m_ClientRect.Right - m_PopupRect.Width - 2, m_ClientRect.Top + (m_ClientRect.Height - m_PopupRect.Height) / 2);
					FireItemChanged();
				}
			}
		}

		/// <summary>
		/// Gets or sets the value of the <color>Location</color> property.
		/// </summary>
		public Point Location
		{
			get
			{
				return m_Location;
			}
			set
			{
				// Location always rebuilds the rectangles, even for the same point, and raises no
				// ChangedEvent.
				m_Location = value;
				m_ClientRect = new Rectangle(m_Location, new Size(m_nWidth, m_nHeight));
				m_PopupRect.Location = new Point(m_ClientRect.Right - m_PopupRect.Width - 2, m_ClientRect.Top + (m_ClientRect.Height - m_PopupRect.Height) / 2);
			}
		}

		/// <summary>
		/// Gets or sets the value of the <color>BackColor</color> property.
		/// </summary>
        public Color BackColor
		{
			get
			{
				return m_ColorBack;
			}
			set
			{
				// The colour setters only store the value: no event is raised and nothing is
				// repainted.
				m_ColorBack = value;
			}
		}

		/// <summary>
		/// Gets or sets the value of the <color>ColorBorder</color> property.
		/// </summary>
        public Color ColorBorder
		{
			get
			{
				return m_ColorBorder;
			}
			set
			{
				m_ColorBorder = value;
			}
		}

		/// <summary>
		/// Gets or sets the value of the <color>ColorActive</color> property.
		/// </summary>
        public Color ColorActive
		{
			get
			{
				return m_ColorActive;
			}
			set
			{
				m_ColorActive = value;
			}
		}

		/// <summary>
		/// Gets or sets the value of the <color>ColorBackTrigger</color> property.
		/// </summary>
        public Color ColorBackTrigger
		{
			get
			{
				return m_ColorBackTrigger;
			}
			set
			{
				m_ColorBackTrigger = value;
			}
		}

		/// <summary>
		/// Gets or sets the value of the <color>ColorBorderTrigger</color> property.
		/// </summary>
        public Color ColorBorderTrigger
		{
			get
			{
				return m_ColorBorderTrigger;
			}
			set
			{
				m_ColorBorderTrigger = value;
			}
		}

		/// <summary>
		/// Gets or sets the value of the <color>ColorMouseOver</color> property.
		/// </summary>
        public Color ColorMouseOver
		{
			get
			{
				return m_ColorMouseOver;
			}
			set
			{
				m_ColorMouseOver = value;
			}
		}

		/// <summary>
		/// Gets or sets the value of the <color>ColorHighlightedPopUp</color> property.
		/// </summary>
        public Color ColorHighlightedPopUp
		{
			get
			{
				return m_ColorHighlightedPopUp;
			}
			set
			{
				m_ColorHighlightedPopUp = value;
			}
		}


		/// <summary>
		/// Gets or sets the value of the <color>Tag</color> property.
		/// </summary>
        public Object Tag
		{
			get
			{
				return m_Tag;
			}
			set
			{
				m_Tag = value;
			}
		}

		/// <summary>
		/// Gets or sets the value of the <color>LastRectangle</color> property.
		/// </summary>
		public System.Drawing.Rectangle LastRectangle
		{
			get
			{
				return m_LastRectangle;
			}
			set
			{
				m_LastRectangle = value;
			}
		}

		/// <summary>
		/// Gets the value of the <color>PopupRect</color> property.
		/// </summary>
		public System.Drawing.Rectangle PopupRect
		{
			get
			{
				return m_PopupRect;
			}
		}

		/// <summary>
		/// Gets or sets the value of the <color>HighlightPopupRect</color> property.
		/// </summary>
		public bool HighlightPopupRect
		{
			get
			{
				return m_bHighlightPopupRect;
			}
			set
			{
				// No event is raised; the highlight shows at the next Draw.
				m_bHighlightPopupRect = value;
			}
		}

		/// <summary>
		/// Dispose element.
		/// </summary>
        public void Dispose()
        {
            // Drops the references to parent and tag; an embedded control is disposed, including
            // one shared with a clone.
            if (m_Parent != null)
            {
                m_Parent = null;
            }
            
            if (m_Tag != null)
            {
                m_Tag = null;
            }
            
            if (Control != null)
            {
                Control.Dispose();
            }
        }

		/// <summary>
		/// Gets or sets the value of the <color>Left Trigger</color> property.
		/// </summary>
		public string TextTriggerLeft
		{
			get
			{
				return m_strLeft;
			}
			set
			{
				// The text is stored even without a parent, but its size is measured only when
				// Parent is a RecordPatternControl; otherwise SizeTextLeft keeps its earlier
				// value.
				m_strLeft = value;
                if (m_Parent != null)
                {
                    RecordPatternControl ctrlR = m_Parent as RecordPatternControl;
                    if (ctrlR != null)
                    {
                        // Measures with a Graphics from the parent control and disposes it
                        // straight away.
                        Graphics g = ctrlR.CreateGraphics();
                        SizeTextLeft = g.MeasureString(m_strLeft, m_Font);
                        g.Dispose();
                        // One pixel is added in each direction so the banner is slightly larger
                        // than the measured text.
                        SizeTextLeft = new SizeF(SizeTextLeft.Width + 1, SizeTextLeft.Height + 1);

                        // A new size can change whether all three banners fit, so the widths are
                        // reset.
                        CheckSizeTriggerBanners();
                    }
                }
			}
		}

		/// <summary>
		/// Gets or sets the value of the <color>Right Trigger</color> property.
		/// </summary>
		public string TextTriggerRight
		{
			get
			{
				return m_strRight;
			}
			set
			{
				m_strRight = value;
                if (m_Parent != null)
                {
                    RecordPatternControl ctrlR = m_Parent as RecordPatternControl;
                    if (ctrlR != null)
                    {
                        Graphics g = ctrlR.CreateGraphics();
                        SizeTextRight = g.MeasureString(m_strRight, m_Font);
                        g.Dispose();
                        SizeTextRight = new SizeF(SizeTextRight.Width + 1, SizeTextRight.Height + 1);

                        CheckSizeTriggerBanners();
                    }
                }
			}
		}

		/// <summary>
		/// Gets or sets the value of the <color>Middle Trigger</color> property.
		/// </summary>
		public string TextTriggerMiddle
		{
			get
			{
				return m_strMiddle;
			}
			set
			{
				m_strMiddle = value;
                if (m_Parent != null)
                {
                    RecordPatternControl ctrlR = m_Parent as RecordPatternControl;
                    if (ctrlR != null)
                    {
                        Graphics g = ctrlR.CreateGraphics();
                        SizeTextMiddle = g.MeasureString(m_strMiddle, m_Font);
                        g.Dispose();
                        SizeTextMiddle = new SizeF(SizeTextMiddle.Width + 1, SizeTextMiddle.Height + 1);
                        CheckSizeTriggerBanners();
                    }
                }
			}
		}

        /// <summary>
        /// Hover flags set by the MouseOverTrigger setters and read by each timer tick.
        /// </summary>
        bool m_bMouserOverLeft = false;
        bool m_bMouserOverRight = false;
        bool m_bMouseOverMiddle = false;

        /// <summary>
        /// Current banner widths drawn by DrawTriggers; set by CheckSizeTriggerBanners and moved by
        /// m_Timer_Tick.
        /// </summary>
        int m_WidthCurTriggerLeft = 0;
        int m_WidthCurTriggerRight = 0;
        int m_WidthCurTriggerMiddle = 0;
		/// <summary>
        /// Sets and forces the scroller for a trigger to start scrolling.
		/// </summary>
		public bool MouseOverTriggerLeft
		{
			set
			{
                // Hover is ignored when all banners fit at full width; entering and leaving both
                // start the timer when the flag changes.
                if (m_bCollapseTriggerBanner && value != m_bMouserOverLeft)
                {
                    m_bMouserOverLeft = value;
                    m_Timer.Start();
                }
			}
		}

		/// <summary>
        /// Sets and forces the scroller for a trigger to start scrolling.
		/// </summary>
		public bool MouseOverTriggerRight
		{
			set
			{
                if (m_bCollapseTriggerBanner && value != m_bMouserOverRight)
                {
                    m_bMouserOverRight = value;
                    m_Timer.Start();
                }
			}
		}

		/// <summary>
        /// Sets and forces the scroller for a trigger to start scrolling.
		/// </summary>
		public bool MouseOverTriggerMiddle
		{
			set
			{
                if (m_bCollapseTriggerBanner && value != m_bMouseOverMiddle)
                {
                    m_bMouseOverMiddle = value;
                    m_Timer.Start();
                }
			}
		}

		void m_Timer_Tick(object sender, EventArgs e)
		{
            // Pixels a banner grows or shrinks per tick.
            int nStep = 2;

            bool bStop = true;
            if (m_bMouserOverLeft)
            {
                if (TriggerRectLeft.Width < SizeTextLeft.Width)
                {
                    m_WidthCurTriggerLeft = (int)Math.Min(SizeTextLeft.Width, m_WidthCurTriggerLeft + nStep);
                    // While the left banner opens, the other two are set to 0 so they disappear;
                    // CheckSizeTriggerBanners restores them when the timer stops.
                    m_WidthCurTriggerRight = 0;
                    m_WidthCurTriggerMiddle = 0;
                    // bStop stays true only if no banner changed in this tick.
                    bStop = false;
                }
            }
            else if (TriggerRectLeft.Width > m_nWidthMinTriggerBanner)
            {
                // A banner no longer hovered shrinks by 2 pixels per tick, but not below the
                // 5-pixel minimum.
                m_WidthCurTriggerLeft = Math.Max(m_nWidthMinTriggerBanner, m_WidthCurTriggerLeft - nStep);
                bStop = false;
            }

            if (m_bMouserOverRight)
            {
                if (TriggerRectRight.Width < SizeTextRight.Width)
                {
                    m_WidthCurTriggerRight = (int)Math.Min(SizeTextRight.Width, m_WidthCurTriggerRight + nStep);
                    m_WidthCurTriggerLeft = 0;
                    m_WidthCurTriggerMiddle = 0;
                    bStop = false;
                }
            }
            else if (TriggerRectRight.Width > m_nWidthMinTriggerBanner)
            {
                m_WidthCurTriggerRight = Math.Max(m_nWidthMinTriggerBanner, m_WidthCurTriggerRight - nStep);
                bStop = false;
            }

            if (m_bMouseOverMiddle)
            {
                if (TriggerRectMiddle.Width < SizeTextMiddle.Width)
                {
                    m_WidthCurTriggerMiddle = (int)Math.Min(SizeTextMiddle.Width, m_WidthCurTriggerMiddle + nStep);
                    m_WidthCurTriggerLeft = 0;
                    m_WidthCurTriggerRight = 0;
                    bStop = false;
                }
            }
            else if (TriggerRectMiddle.Width > m_nWidthMinTriggerBanner)
            {
                m_WidthCurTriggerMiddle = Math.Max(m_nWidthMinTriggerBanner, m_WidthCurTriggerMiddle - nStep);
                bStop = false;
            }

            // Once a tick changes nothing, the timer stops and the widths are reset from the
            // measured sizes by CheckSizeTriggerBanners.
            if (bStop)
            {
                m_Timer.Stop();
                CheckSizeTriggerBanners();
            }

            // The parent repaint runs Draw, which rebuilds the TriggerRect values that the next
            // tick compares against.
            if (m_Parent != null)
            {
                RecordPatternControl pane = m_Parent as RecordPatternControl;
                if (pane != null)
                {
                    pane.Refresh();
                }
            }
		}

        /// <summary>
        /// Collapses all banners to the minimum when their text widths add up to more than Width -
        /// 2. Example: with width 100 the limit is 98, so widths 40 + 35 + 30 = 105 collapse to 5
        /// each, while 30 + 30 + 30 = 90 show each banner at its full text width.
        /// </summary>
        private void CheckSizeTriggerBanners()
        {
            if ((SizeTextLeft.Width + SizeTextRight.Width + SizeTextMiddle.Width > (Width - 2)))
            {
                m_bCollapseTriggerBanner = true;
                m_WidthCurTriggerLeft = m_nWidthMinTriggerBanner;
                m_WidthCurTriggerRight = m_nWidthMinTriggerBanner;
                m_WidthCurTriggerMiddle = m_nWidthMinTriggerBanner;
            }
            else
            {
                m_bCollapseTriggerBanner = false;
                m_WidthCurTriggerLeft = (int)SizeTextLeft.Width;
                m_WidthCurTriggerRight = (int)SizeTextRight.Width;
                m_WidthCurTriggerMiddle = (int)SizeTextMiddle.Width;
            }

        }
    }

/// <summary>
    /// RecordItem converter, which supplies native data to the propertygrid editor. 
/// </summary>
public class RecordItemConverter : TypeConverter
{
    /// <summary>
    /// Serializable to the propertygrid.
    /// </summary>
    /// <param name="context">Actual context.</param>
    /// <param name="destinationType">The type of destination.</param>
    /// <returns>The boolean value.</returns>
    public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
    {
        // Reporting InstanceDescriptor as a target lets designer serialization ask ConvertTo how
        // to create the item.
        if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
        {
            return true;
        }
        return base.CanConvertTo(context, destinationType);
    }

    /// <summary>
    /// Converts the specific object for the propertygrid.
    /// </summary>
    /// <param name="context">Actual context.</param>
    /// <param name="culture">The culture.</param>
    /// <param name="value">The objct to convert.</param>
    /// <param name="destinationType">The type of destination.</param>
    /// <returns>The converted object</returns>
    public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture,
        object value, Type destinationType)
    {
        if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor) &&
            value is RecordItem)
        {
            // The descriptor points at the parameterless constructor with no arguments; isComplete
            // false tells the serializer to write the item's properties as well.
            System.Reflection.ConstructorInfo ci = typeof(RecordItem).GetConstructor(new Type[] { });
            if (ci != null)
            {
                return new System.ComponentModel.Design.Serialization.InstanceDescriptor(ci, null, false);
            }
        }
        // Other targets and values that are not RecordItem objects go to the base TypeConverter.
        return base.ConvertTo(context, culture, value, destinationType);
    }
}

	/// <summary>
	/// Class to send changed events to the caller.
	/// </summary>
	public class ChangedEventArgs : System.EventArgs
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="ctType">Type of the change. See <see cref="ChangedTypes"/></param>
        /// <param name="_RecordItem">Record item.</param>
        public ChangedEventArgs(ChangedTypes ctType, RecordItem _RecordItem)
		{
            // Carries the item that changed and the kind of change; FireItemChanged passes
            // RecordItemChanged.
            m_RecordItem = _RecordItem;
			m_ctType = ctType;
		}

		/// <summary>
		/// Gets or sets the <color>RecordItem</color> property.
		/// </summary>
        public RecordItem RecordItem
		{
			get
			{
                return m_RecordItem;
			}
			set
			{
                m_RecordItem = value;
			}
		}

		/// <summary>
		/// Gets the <color>ChangedType</color> property.
		/// </summary>
		public ChangedTypes ChangedType
		{
			get
			{
				return m_ctType;
			}
		}

		private RecordItem m_RecordItem;
		private ChangedTypes m_ctType;
	};

}
