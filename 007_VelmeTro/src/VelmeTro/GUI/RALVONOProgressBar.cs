/*
 * Draws a progress bar as an arrow-shaped outline with a gradient fill whose length follows Value
 * within Minimum..Maximum, next to an optional percent label and an optional Cancel button. Each
 * property setter stores its value and repaints at once. OnPaint recomputes the layout every time:
 * it places the label and button at the right edge, sizes the bar to the space left, then draws
 * the outline and the filler, which also writes the percent text. Clicking Cancel raises
 * EventCancelProgress and resets the value to zero. OnResize caps the height at 30 pixels, and a
 * right click shows the assigned RALVONOContextMenu.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using Microsoft.Win32;
using System.Drawing.Drawing2D;
using VelmeTro.General;

namespace VelmeTro.GUI
{
	[ToolboxItem(true)]
	[ToolboxBitmap(typeof(RALVONOProgressBar), "RALVONOProgressBar.bmp")]
	public class RALVONOProgressBar : System.Windows.Forms.Control
	{
		/// <summary>
		/// MiddleAlign and Right are aliases of eCenter, so only two layouts exist: eCenter and
		/// eTop.
		/// </summary>
		public enum Alignment { eTop, eCenter, MiddleAlign = eCenter, Right = eCenter }

		/// <summary>
		/// Upper limit for the control's height, applied by OnResize and used for the initial size.
		/// </summary>
		private int m_nMaxControlHeight = 30 ;

		private Alignment m_eAlignment = Alignment.eCenter ;
		private System.Windows.Forms.Label m_TextLabel;
		/// <summary>
		/// Percent computed during painting by DrawFiller, truncated to an integer.
		/// </summary>
		private int m_percent;
		private int m_BarHeight;
		private int m_MaxLabelWidth;
		
		private int m_Max;
		private int m_Min;
		private int m_Value;
		private int m_Step;
		private bool m_bCancelButton;
		private LMSButton m_CancelButton;
		private Color cAgateGray, cWhite, cBlackBlue, cDustyGray, cCoralRed, cRedBrown;

		Pen penWhite, penGrey, penBlack, penGray, penCoralRed; 
		Brush brush, brushDark, brushGray, brushRedBrown; 
		

		private RALVONOContextMenu m_ContextMenu = null;
		
		public RALVONOProgressBar()
		{						
			this.ResizeRedraw = true;
			// UserPaint with AllPaintingInWmPaint and DoubleBuffer lets OnPaint draw everything
			// into an off-screen buffer, avoiding flicker when Value changes often.
			this.SetStyle(ControlStyles.UserPaint|ControlStyles.AllPaintingInWmPaint|ControlStyles.DoubleBuffer,true); 	
			this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);	
			this.Font = new System.Drawing.Font("Arial", 8, FontStyle.Bold);
			this.Text = "0%";
			m_TextLabel = new Label();
			m_TextLabel.Parent = this;			
			m_TextLabel.Visible = true;
			m_TextLabel.Text = "100 %";
			m_TextLabel.Width = 20;
			m_TextLabel.Text = Text;
			m_TextLabel.BackColor = Color.Transparent;
			m_TextLabel.Font = Font;
			m_TextLabel.TextAlign = ContentAlignment.MiddleCenter;
			
			m_CancelButton = new LMSButton();
			m_CancelButton.Parent = this;
			m_CancelButton.BackColor = Color.Transparent;
			m_CancelButton.Text = "Cancel";
			// The button starts hidden and m_bCancelButton starts false, matching the CancelButton
			// property.
			m_CancelButton.Visible = m_bCancelButton = false;

			m_BarHeight = 12;
			m_Max = 100;
			m_Min = 0;
			m_Step = 10;

			this.Size = new Size(300, m_nMaxControlHeight);

			m_CancelButton.Enter +=new EventHandler(EnterCancelButton);
			m_CancelButton.Leave +=new EventHandler(LeaveCancelButton);
			m_CancelButton.Click +=new EventHandler(CancelButtonDown);
		}

		#region Properties

		[DefaultValue(true), Category("Appearance"), Browsable(true)]
		[Description("Alignment of progressbar")]
		public Alignment Align
		{
			get{return m_eAlignment;}
			set
			{				
				m_eAlignment = value;

				// Top alignment hides the label and the Cancel button, since the bar then spans
				// the full width.
				if (value == Alignment.eTop)
				{
					Label = false;
					CancelButton = false;
				}

				Invalidate() ;
				Update() ;
			}
		}

		[DefaultValue(true), Category("Appearance"), Browsable(true)]
		[Description("Modify the progress bar height")]
		public int HeightBar 
		{
			get{return m_BarHeight;}
			set{
				m_BarHeight = value ;			
				Invalidate();
				Update();
			}
		}
		
		[DefaultValue(true), Category("Behavior"), Browsable(true)]
		[Description("Shows progress in percent value")]
		public bool Label  
		{
			get{return m_TextLabel.Visible;}
			set{
				m_TextLabel.Visible = value;
				Invalidate();
				Update();
			}
		}
		
		[Category("Behavior"), Browsable(true)]
		[Description("Has a button to abort progress controls work")]
		public bool CancelButton  
		{
			get{return m_bCancelButton;}
			set
			{
				m_bCancelButton = value;
				m_CancelButton.Visible = value;
				Invalidate();
				Update();
			}
		}

		[DefaultValue(10), Category("Behavior"), Browsable(true)]
		[Description("Step size")]
		public int Step 
		{
			get{return m_Step;}
			set{
				m_Step = value;
				Invalidate();
				Update();
			}
		}

		[DefaultValue(true), Category("Behavior"), Browsable(true)]
		[Description("The upper bound of range this Progress Bar is working with")]
		public int Maximum 
		{
			get{return m_Max;}
			set
			{
				// A maximum not greater than Minimum is ignored, keeping Maximum - Minimum
				// positive for the percent division. To move the range from 0..100 to 200..300,
				// set Maximum first; setting Minimum to 200 first would be ignored.
				if (m_Max != value && value > m_Min){
					m_Max = value;
					Invalidate();
					Update();
				}
			}
		}
		
		[DefaultValue(0), Category("Behavior"), Browsable(true)]
		[Description("Current value of progress")]
		public int Value 
		{
			get{return m_Value;}
			set{
				// Value is stored without clamping. DrawFiller clamps it when drawing, so 150 in a
				// 0..100 range shows as 100 %.
				m_Value = value;
				Invalidate();
				Update();
			}
		}

		[DefaultValue(true), Category("Behavior"), Browsable(true)]
		[Description("The lower bound of range this Progress Bar is working with")]
		public int Minimum 
		{
			get{return m_Min;}
			set
			{
				// A minimum not below Maximum is ignored, for the same reason as in Maximum.
				if (m_Min != value && value < m_Max){
					m_Min = value;					
					Invalidate();
					Update();
				}
			}
		}

		/// <summary>
		/// Gets or sets the RALVONOContextMenu associated with the control.
		/// </summary>
		[DefaultValue(""), Category("Behavior"), Browsable(false)]
		[Description("Gets or sets the RALVONOContextMenu associated with the control.")]
		public RALVONOContextMenu RALVONOContextMenu
		{
			get
			{
				return m_ContextMenu ;
			}
			set
			{
				m_ContextMenu = value ;
			}
		}

		/// <summary>
		/// The same menu as RALVONOContextMenu, under the library's second prefix.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public RALVONOContextMenu LMSContextMenu
		{
			get { return RALVONOContextMenu; }
			set { RALVONOContextMenu = value; }
		}

		/// <summary>
		/// Gets the shortcut menu associated with the control; always null.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), EditorBrowsable(EditorBrowsableState.Never)]
		public new ContextMenu ContextMenu
		{
			get
			{
				// Hides the base menu; right clicks use RALVONOContextMenu instead.
				return null ;
			}
		}				
		#endregion

		#region Paint

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			
			Graphics gr = e.Graphics;

			m_TextLabel.Font = Font;

			// The label width is sized for a fixed sample text rather than the current percent, so
			// it only changes with the font.
			SizeF labelsize = gr.MeasureString("000.000", m_TextLabel.Font);
			
			m_MaxLabelWidth = m_TextLabel.Width = (int)labelsize.Width;
			
			Rectangle rectangeBar = new Rectangle(0, 0, 0, 0);

			// Colours are fetched on every paint from an LMSColor built with the current Enabled
			// value.
			LMSColor color = new LMSColor(Enabled);

			cAgateGray = color.GetAgateGray();
			cWhite = color.GetWhite();

			cBlackBlue = color.GetBlackBlue();
			cDustyGray = color.GetDustyGray();
			cCoralRed = color.GetColor(LMSColor.CoralRed);
			cRedBrown = color.GetColor(LMSColor.RedBrown);

			brush = new SolidBrush(BackColor);
			brushDark = new SolidBrush(cBlackBlue);

			penWhite = new Pen(cWhite);			
			penGrey =  new Pen(cAgateGray);
			
			penBlack = new Pen(cBlackBlue);
			penGray = new Pen(cDustyGray);
			penCoralRed = new Pen(cCoralRed);

			brushGray = new SolidBrush(cAgateGray);
			brushRedBrown = new SolidBrush(cRedBrown);

			int labelleft = 0 ;

			// labelleft becomes the bar width: the space to the left of the label and/or button,
			// minus a 20-pixel gap. For example, with Width 300, label only and a measured label
			// width of 45, the label sits at 253 and the bar gets 233 pixels starting at x 5.
			if (m_bCancelButton && Label)
			{
				
				m_CancelButton.Left = Width - m_CancelButton.Width - 2;
				m_TextLabel.Left = m_CancelButton.Left - m_TextLabel.Width - 10;

				labelleft = m_TextLabel.Left - 20;
			}
			else if (Label)
			{
				m_TextLabel.Left = Width - m_TextLabel.Width - 2;
				labelleft = m_TextLabel.Left - 20;
				
			}
			else if (m_bCancelButton)
			{
				m_CancelButton.Left = Width - m_CancelButton.Width - 2;
				
				labelleft = m_CancelButton.Left - 20;
			}
			else
			{
				Rectangle clientrect = ClientRectangle ;
				// With neither label nor button, the bar is 10 pixels narrower than the client
				// area.
				labelleft = clientrect.Width - 10;
			}

			if (m_eAlignment == Alignment.eCenter)
			{
				// Centred vertically: with Height 30 and HeightBar 12, the bar's top is 9.
				rectangeBar = new Rectangle(5, (this.ClientRectangle.Height-m_BarHeight) / 2,	labelleft, m_BarHeight);
			}
			else
			{
				// Top layout ignores labelleft and spans the whole width, one pixel in from each
				// edge.
				rectangeBar = new Rectangle(1, 1, Width - 2, m_BarHeight);
			}

			// The label and button are centred on the bar's vertical middle in both layouts.
			m_TextLabel.Top = rectangeBar.Top + (rectangeBar.Height/2) - m_TextLabel.Height/2;
			m_CancelButton.Top = rectangeBar.Top + (rectangeBar.Height/2) - m_CancelButton.Height/2;

			// The outline is drawn first, so the filler paints over its inside.
			DrawBar(gr, rectangeBar);
			DrawFiller(gr, rectangeBar);
		} 

		protected override void OnResize(System.EventArgs e)
		{
			base.OnResize(e);

			// Any resize taller than 30 pixels snaps back to 30.
			if (this.Height >= m_nMaxControlHeight)
			{
				this.Height = m_nMaxControlHeight ;
			}
		}

		/// <summary>
		/// Handles the right mouse button up event.
		/// ContextMenu and RALVONOContextMenu are mutual exclusive, ie if RALVONOContextMenu is used ContextMenu will be null.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp (e);

			// Only the right button opens the menu, at the clicked point in control coordinates.
			if (e.Button == MouseButtons.Right && m_ContextMenu != null)
			{
				m_ContextMenu.Show(this, new Point(e.X, e.Y));
			}
		}

		

		private void DrawBar(Graphics g, Rectangle BarRect)
		{
			// The outline is a pentagon one pixel outside BarRect, with an arrow tip at half
			// height reaching one pixel past the right edge.
			Point p1 = new Point(BarRect.Left-1, BarRect.Top-1);
			Point p2 = new Point(	BarRect.Right-6, BarRect.Top - 1);
			Point p3 = new Point(	BarRect.Right+1,  BarRect.Top + BarRect.Height /2);
			Point p4 = new Point(	BarRect.Right -6,  BarRect.Bottom +1);
			Point p5 = new Point(	BarRect.Left - 1, BarRect.Bottom + 1);

			PointF[] p = {p1, p2, p3, p4, p5};
			
			GraphicsPath gp = new GraphicsPath();
			gp.AddPolygon(p);            

			g.FillPath(Brushes.White, gp);
			g.DrawPath(penBlack, gp);

			// Moving these points one pixel inward draws a gray inner edge along both sides of the
			// tip.
			p2.Y = p2.Y+1;			
			p3.X = p3.X-1;

			p4.Y = p4.Y-1;
			
			g.DrawLine(penGray, p2, p3);			
			g.DrawLine(penGray,  p3, p4);				
		}

		private void DrawFiller(Graphics g, Rectangle BarRect)
		{
			double scaleFactor = Value;

			// Value is clamped into Minimum..Maximum before scaling, and the division is done in
			// double precision.
			scaleFactor = Math.Min(Math.Max(scaleFactor, Minimum), Maximum);

			// Example: Minimum 0, Maximum 200 and Value 50 give 25.
			m_percent = (int)(((scaleFactor-Minimum)/(Maximum-Minimum))*100);

			// The percent label is rewritten on every paint, so it only changes when the control
			// repaints.
			m_TextLabel.Text = m_percent.ToString() + " %";

			// At 0 % nothing is filled, leaving only the white bar.
			if (0 != m_percent)
			{
				// Position of the filler's tip, with 6 pixels kept for the arrow. With BarRect at
				// x 5, width 233 and 25 %, border = 227 * 0.25 + 5 + 6 = 67 after truncation.
				int border =(int)(((BarRect.Width-6)) 
					*((float)(m_percent/100.0)) + BarRect.Left + 6);
				
				Point p1 = new Point(	BarRect.Left, BarRect.Top);
				Point p2 = new Point(	border-6, BarRect.Top );
				Point p3 = new Point(	border,  BarRect.Top + BarRect.Height /2);
				Point p4 = new Point(	border -6,  BarRect.Bottom );
				Point p5 = new Point(	BarRect.Left,  BarRect.Bottom);
						
				PointF[] p = {p1, p2, p3, p4, p5};

				// The gradient runs from the top-left corner to the tip, from cRedBrown to
				// cCoralRed.
				LinearGradientBrush gradient  = 
					new LinearGradientBrush(p1, p3, cRedBrown, cCoralRed);

				GraphicsPath gp = new GraphicsPath();
				
				gp.AddPolygon(p);            
				
				g.FillPath(gradient, gp);

				// The filler gets a white outline drawn over the gradient.
				g.DrawPath(new Pen(Color.White), gp);  
			}
		}

		#endregion
		#region Member function

		public void PerformStep()
		{
			// Adds Step through the Value setter, which repaints. The stored value can pass
			// Maximum; only its drawing is limited.
			this.Value += m_Step;
		}

		#endregion

		#region AbortProgress Event

		public class MyMessageArgs : EventArgs
		{			
			/// <summary>
			/// Set to true when the Cancel button raised the event.
			/// </summary>
			public bool CanceledProgress;
		}

		public event System.EventHandler EventCancelProgress;

		/// <summary>
		/// Handlers receive the arguments as EventArgs and must cast to MyMessageArgs to read
		/// CanceledProgress.
		/// </summary>
		private void CancelProgress(bool bCancel)
		{			
			if (EventCancelProgress != null)
			{
				MyMessageArgs myargs = new MyMessageArgs();
				myargs.CanceledProgress = bCancel;				

				EventCancelProgress(this, myargs);			
			}
		}

		#endregion
		#region AbortButton events

		private void EnterCancelButton(object sender, EventArgs e)
		{
			// Entering the button repaints only the button; leaving it repaints the whole control.
			m_CancelButton.Invalidate();			
			Update();
		}

		private void LeaveCancelButton(object sender, EventArgs e)
		{
			Invalidate();			
			Update();
		}

		private void CancelButtonDown(object sender, EventArgs e)
		{
			// The event is raised before the reset, so handlers still see the old Value.
			CancelProgress(true);
			// Value goes through its setter and repaints. Text is set separately because the label
			// text comes from DrawFiller.
			this.Value = 0;
			this.Text = "0 %";
			Invalidate();				
			Update();
		}

		#endregion
	}
}
