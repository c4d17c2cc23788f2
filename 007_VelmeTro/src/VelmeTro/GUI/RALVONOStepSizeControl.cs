/*
 * Draws a Windows Forms control that shows a value range as a cuboid and marks an actuator
 * position and optional left and right limit positions as horizontal slices through it, with arrow
 * buttons, text boxes and mouse dragging to edit them. Each paint first draws the cuboid, which
 * sets the two corner points that map values to pixels, and then builds the slice polygons and
 * hit-test regions from those points. The mouse handlers use the regions built in the last paint
 * to start drags, turn pixel offsets back into value offsets and write through the position
 * properties. Those properties clamp values to Minimum..Maximum, refresh the text boxes, recompute
 * the delta between the limits and raise change events.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Globalization;
using System.Text;
using VelmeTro.General;

namespace VelmeTro.GUI
{
	/// <summary>
	/// Summary description for RALVONOStepSizeControl.
	/// </summary>
	public class RALVONOStepSizeControl : System.Windows.Forms.Control
	{
		/// <summary>
		/// Event is fired if ActuatorPosition was changed.
		/// </summary>
		[
			Browsable(true), Category("Action"), Description("Fired if ActuatorPosition property changed.")
		]
		public event System.EventHandler ActuatorPositionChanged;

		/// <summary>
		/// Event is fired if LeftPosition was changed and m_bIsLeft is true.
		/// </summary>
		[
			Browsable(true), Category("Action"), Description("Fired if LeftPosition property changed.")
		]
		public event System.EventHandler LeftPositionChanged;

		/// <summary>
		/// Event is fired if RightPosition was changed and m_bIsRight is true.
		/// </summary>
		[
			Browsable(true), Category("Action"), Description("Fired if RightPosition property changed.")
		]
		public event System.EventHandler RightPositionChanged;		

		/// <summary>
		/// Event is fired if LeftEdge property changed.
		/// </summary>
		[
			Browsable(true), Category("Action"), Description("Fired if LeftEdge property changed.")
		]
		public event System.EventHandler LeftEdgeChanged;

		/// <summary>
		/// Event is fired if RightEdge propetry changed.
		/// </summary>
		[
			Browsable(true), Category("Action"), Description("Fired if RightEdge property changed.")
		]
		public event System.EventHandler RightEdgeChanged;

		/// <summary>
		/// Event is fired if the delta value changed.
		/// </summary>
		[
			Browsable(true), Category("Action"), Description("Fired if the delta value changed.")
		]
		public event System.EventHandler DeltaChanged;

		#region private members
		/// <summary>
		/// Value range of the cuboid; GetPixelPosition maps Minimum to the top face and Maximum to
		/// the bottom face, or the reverse when m_bChangeOrientation is set.
		/// </summary>
		private double		m_dMinimum						= 0;
		private double		m_dMaximum						= 200;
		/// <summary>
		/// Positions in value units. While an edge flag is false, the ActuatorPosition setter moves
		/// the matching left or right position along with the actuator.
		/// </summary>
		private double		m_dActuatorPosition				= 100;
		private double		m_dLeftPosition					= 100;
		private double		m_dRightPosition				= 100;
		/// <summary>
		/// Whether the left or right limit is set; the arrow buttons toggle them, and painting, hit
		/// testing and event raising read them.
		/// </summary>
		private bool		m_bIsLeft						= false;
		private bool		m_bIsRight						= false;
		/// <summary>
		/// Number of tick marks drawn between the two limits when both are set.
		/// </summary>
		private int			m_Steps							= 1;
		/// <summary>
		/// Absolute difference of right and left position, kept current by the LeftPosition and
		/// RightPosition setters.
		/// </summary>
		private double		m_dDelta							= 0;

		/// <summary>
		/// Left corners of the cuboid's top and bottom faces, set by DrawCuboid on every paint;
		/// their Y values are the pixel ends of the value range, and both are (0,0) until the first
		/// paint.
		/// </summary>
		private Point		m_CubePoint1					= new Point(0,0);
		private Point		m_CubePoint2					= new Point(0,0);

		private string		m_sUnit							= "µm";


		// our regions
		private Point			m_ActuatorPoint1		= new Point(0,0);
		/// <summary>
		/// Hit-test region of the actuator slice, rebuilt on each paint from the current polygon.
		/// </summary>
		private Region			m_RegionActuator		= null;
		/// <summary>
		/// Drag flags; OnMouseDown sets at most one of them and a left button release clears all of
		/// them.
		/// </summary>
		private bool			m_bMoveActuator			= false;
		private bool			m_bMoveLeft				= false;
		private bool			m_bMoveRight			= false;
		/// <summary>
		/// Mouse point and property value at drag start; each move applies the total pixel offset
		/// from this anchor rather than the step since the previous move.
		/// </summary>
		private Point			m_StartPoint			= new Point();
		private double			m_dStartValue			= 0;
		/// <summary>
		/// Regions of the arrow buttons, created in DrawLeftButton and DrawRightButton, so they
		/// stay null until the first paint.
		/// </summary>
		private Region			m_RegionButtonLeft		= null;
		private Region			m_RegionButtonRight		= null;
		/// <summary>
		/// Hit-test regions of the limit slices; OnPaint replaces them only while the matching edge
		/// is set.
		/// </summary>
		private Region			m_RegionLeft			= null;
		private Region			m_RegionRight			= null;

		private string			m_LeftCaption			= "Begin";
		private string			m_RightCaption			= "End";
		private string			m_DeltaCaption			= "z = ";
		private string			m_PosCaption			= "z-Position";
		private string			m_Caption				= "x = y = 240.83 µm";

		/// <summary>
		/// Composite format used for displayed values, rebuilt by SetTextFormat from
		/// m_DecimalPlaces.
		/// </summary>
		private string			m_TextFormat			= "{0:0.##}";
		private int				m_DecimalPlaces			= 2;
		/// <summary>
		/// When true, the pixel mapping is inverted so Minimum sits at the bottom face.
		/// </summary>
		private bool			m_bChangeOrientation	= false;
		
		// our Controls
		private RALVONOTextBox		m_TextBoxLeft			= null;
		private RALVONOTextBox		m_TextBoxRight			= null;
		private RALVONOTextBox		m_TextBoxDelta			= null;
		private RALVONOTextBox		m_TextBoxActuatorPos	= null;

		// private vars
		private RALVONOContextMenu	m_ContextMenu;
		#endregion

		#region ctor

		/// <summary>
		/// Initialize all controls
		/// </summary>
		public RALVONOStepSizeControl()
		{
			// Repaint on every size change, since all geometry is derived from the client
			// rectangle.
			ResizeRedraw = true;
			//to reduce flicker during painting set Styles
			this.SetStyle( ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true );
			// Allows a transparent BackColor; OnParentChanged copies the parent's color into it.
			SetStyle( ControlStyles.SupportsTransparentBackColor, true );

			m_dMinimum						= 0;
			m_dMaximum						= 200;
			m_dActuatorPosition				= 100;
			m_dLeftPosition					= 100;
			m_dRightPosition				= 100;
			m_bIsLeft						= false;
			m_bIsRight						= false;
			m_Steps							= 1;
			m_dDelta						= 0;
			
			m_CubePoint1					= new Point(0,0);
			m_CubePoint2					= new Point(0,0);

			m_ActuatorPoint1				= new Point(0,0);
			m_bMoveActuator					= false;
			m_bMoveLeft						= false;
			m_bMoveRight					= false;
			// Start with empty regions so the mouse handlers find nothing when they hit-test
			// before the first paint.
			m_RegionActuator				= new Region();
			m_RegionActuator.MakeEmpty();
			m_RegionLeft					= new Region();
			m_RegionLeft.MakeEmpty();
			m_RegionRight					= new Region();
			m_RegionRight.MakeEmpty();
			
			m_LeftCaption					= "Begin";
			m_RightCaption					= "End";
			m_DeltaCaption					= "z = ";
			m_PosCaption					= "z-Position";
			m_Caption						= "x = y = 240.83 µm";

			// The text boxes must exist before Size is set, because the size change runs OnResize,
			// which positions m_TextBoxDelta and m_TextBoxActuatorPos.
			CreateControls();
			Size							= new System.Drawing.Size(200,100);
		}	// RALVONOStepSizeControl

		#endregion ctor

		#region Internal Event Handler
		/// <summary>
		/// Fired if you are enter a new value in the TextBoxLeft.
		/// </summary>
		/// <param name="sender">textbox</param>
		/// <param name="e">Eventargs</param>
		private void m_TextBoxLeft_TextSubmitted(object sender, System.EventArgs e)
		{
			// Parses with the current UI culture; if parsing fails, a message is shown and the box
			// is refilled from the stored value. A valid number is clamped by the LeftPosition
			// setter, so 250 with Maximum 200 is stored and shown as 200; a number equal to the
			// stored value skips the setter and leaves the typed text as it is.
			try
			{
				double dValue			= Convert.ToDouble(m_TextBoxLeft.Text, CultureInfo.CurrentUICulture);
				LeftPosition			= dValue;
			}
			catch (Exception ex)
			{
				Console.WriteLine("Exception :" + ex.Message);
				RALVONOMessageBox.Show(ResourceObjects.Instance.GetString("ID_RALVONOStepSizeControl_MsgNoValidNumber"));
				m_TextBoxLeft.Text		= string.Format(CultureInfo.CurrentUICulture, m_TextFormat, m_dLeftPosition);
			}
			// Moves focus from the text box back to the control.
			Focus();
		}	// m_TextBoxLeft_TextSubmitted

		/// <summary>
		/// Fired if you are enter a new value in the TextBoxRight.
		/// </summary>
		/// <param name="sender">textbox</param>
		/// <param name="e">eventargs</param>
		private void m_TextBoxRight_TextSubmitted(object sender, System.EventArgs e)
		{
			// Same flow as the left box, writing through RightPosition.
			try
			{
				double dValue			= Convert.ToDouble(m_TextBoxRight.Text, CultureInfo.CurrentUICulture);
				RightPosition			= dValue;
			}
			catch (Exception ex)
			{
				Console.WriteLine("Exception :" + ex.Message);
				RALVONOMessageBox.Show(ResourceObjects.Instance.GetString("ID_RALVONOStepSizeControl_MsgNoValidNumber"));
				m_TextBoxRight.Text		= string.Format(CultureInfo.CurrentUICulture, m_TextFormat, m_dRightPosition);
			}
			Focus();
		}	// m_TextBoxRight_TextSubmitted

		/// <summary>
		/// Fired if you are enter a new value in the TextBoxActuatorPos.
		/// </summary>
		/// <param name="sender">textbox</param>
		/// <param name="e">eventargs</param>
		private void m_TextBoxActuatorPos_TextSubmitted(object sender, System.EventArgs e)
		{
			// Same flow as the left box, writing through ActuatorPosition, which also moves any
			// limit that is not set.
			try
			{
				double dValue				= Convert.ToDouble(m_TextBoxActuatorPos.Text, CultureInfo.CurrentUICulture);
				ActuatorPosition			= dValue;
			}
			catch (Exception ex)
			{
				Console.WriteLine("Exception :" + ex.Message);
				RALVONOMessageBox.Show(ResourceObjects.Instance.GetString("ID_RALVONOStepSizeControl_MsgNoValidNumber"));
				m_TextBoxActuatorPos.Text	= string.Format(CultureInfo.CurrentUICulture, m_TextFormat, m_dActuatorPosition);
			}
			// Restores the box's background color after submission, whether or not the value was
			// accepted.
			m_TextBoxActuatorPos.BackColor = Color.FromArgb(255,228,169);
			Focus();
		}	// m_TextBoxActuatorPos_TextSubmitted
		#endregion

		#region Parent Event Handler
		/// <summary>
		/// Overwritten Method from basis class
		/// </summary>
		/// <param name="e">Eventsargs</param>
		protected override void OnParentChanged(EventArgs e)
		{	
			base.OnParentChanged(e);
			// Adopt the parent's background; OnParentBackColorChanged keeps it in step afterwards.
			if(Parent != null)
			{
				BackColor = Parent.BackColor;
			}
		
		}	// OnParentChanged

		/// <summary>
		/// Overwritten Method from basis class
		/// </summary>
		/// <param name="e">Eventsargs</param>
		protected override void OnParentBackColorChanged(EventArgs e)
		{	
			base.OnParentBackColorChanged(e);
			if(Parent != null)
			{
				BackColor = Parent.BackColor;
			}
		}	
	
		#endregion

		#region WindowsForms EventHandler
		/// <summary>
		/// Overwritten Method from basis class.
		/// </summary>
		/// <param name="e">Paintevents args</param>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);

			// Color helper built from Enabled, used for the caption text.
			LMSColor ralvonoColor				= new LMSColor(Enabled);
			// draw all elements
			Graphics g = e.Graphics;
			Brush bb = new SolidBrush(BackColor);
			g.FillRectangle(bb, ClientRectangle);
			bb.Dispose();
			g.SmoothingMode					= SmoothingMode.AntiAlias;
			// DrawCuboid must run before any GetPixelPosition call in this paint, because it sets
			// m_CubePoint1 and m_CubePoint2, which define the pixel mapping for the current size.
			DrawCuboid(g);
			// Y of each limit slice's left corner; stays 0 when that limit is not set.
			int nLeftY						= 0;				
			int nRightY						= 0;
		
			// pts holds the left limit slice and ptsLeft the right limit slice; each stays a
			// single point when its limit is unset.
			Point[] pts						= new Point[1] {new Point(0,0)};
			Point[] ptsLeft					= new Point[1] {new Point(0,0)};

			if(m_bIsLeft)
			{
				pts							= GetPointsFromPosition(GetPixelPosition(m_dLeftPosition));
				nLeftY						= pts[0].Y;
				GraphicsPath gp				= new GraphicsPath();
				gp.AddPolygon(pts);
				// Stored for hit testing in OnMouseMove and OnMouseDown.
				m_RegionLeft				= new Region(gp);
			}
			if(m_bIsRight)
			{
				ptsLeft						= GetPointsFromPosition(GetPixelPosition(m_dRightPosition));
				nRightY						= ptsLeft[0].Y;
				GraphicsPath gp				= new GraphicsPath();
				gp.AddPolygon(ptsLeft);
				m_RegionRight				= new Region(gp);
			}

			Brush bd = new System.Drawing.SolidBrush(Color.FromArgb(150, Color.Red));
			Pen pld	= new Pen(LMSColor.Black);
			// With both limits set, the slice higher on screen is drawn as the top face, then the
			// left-front face (corners 0 and 3) and the front-right face (corners 3 and 2) join
			// the two slices, so the semi-transparent red fill reads as a box spanning the limits.
			if(m_bIsLeft && m_bIsRight)
			{
				// Smaller Y is higher on screen, so the left slice is on top in this branch.
				if(nLeftY < nRightY)
				{
					// draw the red polygon
					g.FillPolygon(bd, pts);
					g.DrawPolygon(pld, pts);

					// yet this is easy, but we need to draw two more :(
					Point[] p12	= new Point[4]{pts[0], pts[3], ptsLeft[3], ptsLeft[0]};
					Point[] p13	= new Point[4]{pts[3], pts[2], ptsLeft[2], ptsLeft[3]};
					g.FillPolygon(bd, p12);
					g.DrawPolygon(pld, p12);
					g.FillPolygon(bd, p13);
					g.DrawPolygon(pld, p13);
				}
				else
				{			
					g.FillPolygon(bd, ptsLeft);
					g.DrawPolygon(pld, ptsLeft);

					// yet this is easy, but we need to draw two more :(
					Point[] p12	= new Point[4]{ptsLeft[0], ptsLeft[3], pts[3], pts[0]};
					Point[] p13 = new Point[4]{ptsLeft[3], ptsLeft[2], pts[2], pts[3]};
					g.FillPolygon(bd, p12);
					g.DrawPolygon(pld, p12);
					g.FillPolygon(bd, p13);
					g.DrawPolygon(pld, p13);
				}
			}
			else if(m_bIsLeft && !m_bIsRight)
			{
				// With only one limit set, only its slice is drawn.
				g.FillPolygon(bd, pts);
				g.DrawPolygon(pld, pts);
			}
			else if(!m_bIsLeft && m_bIsRight)
			{
				g.FillPolygon(bd, ptsLeft);
				g.DrawPolygon(pld, ptsLeft);
			}
			// The actuator slice is drawn and its region rebuilt on every paint.
			Point[] ptsMid				= GetPointsFromPosition(GetPixelPosition(m_dActuatorPosition));
			GraphicsPath gpAct			= new GraphicsPath();
			gpAct.AddPolygon(ptsMid);
			m_RegionActuator			= new Region(gpAct);
			Color actuatorColor			= LMSColor.SandYellow;

			// The outline turns yellow when the actuator's Y lies between the two limit Ys,
			// inclusive and in either order; an unset limit contributes Y 0 to this test.
			if((ptsMid[0].Y >= nLeftY && ptsMid[0].Y <= nRightY) || (ptsMid[0].Y >= nRightY && ptsMid[0].Y <= nLeftY))
			{
				actuatorColor			= Color.Yellow;
			}
			// The fill is sand yellow in every case; only the pen color signals the in-range case.
			Brush bmid					= new SolidBrush(Color.FromArgb(200, LMSColor.SandYellow));
			g.FillPolygon(bmid, ptsMid);
			Pen plmid					= new Pen(actuatorColor);
			g.DrawPolygon(plmid, ptsMid);


			// Drawn after the slices; these calls also reposition the left and right text boxes
			// and rebuild the button regions.
			DrawLeftButton(g);
			DrawRightButton(g);

			// here we draw the steps
			if(m_bIsLeft && m_bIsRight)
			{
				// yes we can it
				Pen pl					= new Pen(Color.Black);
				// Ticks are spaced evenly over the pixel distance between the limits so the first
				// and last fall on the two slices. Example: 100 pixels and 5 steps give 4 gaps of
				// 25, so ticks sit 0, 25, 50, 75 and 100 below the upper slice. With 1 step one
				// gap is used, which avoids dividing by zero and draws one tick on the upper
				// slice.
				float fMin				= System.Math.Abs((float)(pts[0].Y-ptsLeft[0].Y));
				float numSteps			= (float)(m_Steps-1f);
				if(m_Steps == 1f)
				{
					numSteps			= m_Steps;
				}
				float stepDev			= fMin / numSteps;
				// Ticks are 3 pixels long and start at the left corner of the left slice.
				float xValue			= pts[0].X;
				float yValue			= System.Math.Min((float)pts[0].Y, (float)ptsLeft[0].Y);
				
				for(int i=0; i<m_Steps; i++)
				{
					g.DrawLine(pl, xValue, yValue+i*stepDev, xValue+3, yValue+i*stepDev);
				}
			}
			// draw the captions
			Color color				= ralvonoColor.GetColor(ForeColor);
			StringFormat sf			= new StringFormat();
			sf.LineAlignment		= StringAlignment.Center;
			sf.Alignment			= StringAlignment.Far;
			
			// set rendering hints
			g.TextRenderingHint	= ResourceObjects.Instance.TextRenderingHint;
			g.TextContrast			= ResourceObjects.Instance.TextContrast;
			// The delta caption is right-aligned in the space to the left of the delta box.
			Rectangle rect			= new Rectangle(ClientRectangle.Left+10, m_TextBoxDelta.Top, m_TextBoxDelta.Left-20, m_TextBoxDelta.Height);
			g.DrawString(m_DeltaCaption, Font, new SolidBrush(color), rect, sf);

			sf.LineAlignment		= StringAlignment.Far;
			sf.Alignment			= StringAlignment.Near;
			// The position caption sits one box height above the actuator box, aligned to the
			// bottom of that band.
			rect					= new System.Drawing.Rectangle(m_TextBoxActuatorPos.Left, m_TextBoxActuatorPos.Top-m_TextBoxActuatorPos.Height-2, m_TextBoxActuatorPos.Width, m_TextBoxActuatorPos.Height);
			g.DrawString(m_PosCaption, Font, new SolidBrush(color), rect, sf);

			sf.LineAlignment		= StringAlignment.Far;
			sf.Alignment			= StringAlignment.Center;
			// The left and right captions are centered above their text boxes, which follow their
			// slices, so the captions move with them.
			rect					= new Rectangle(m_TextBoxLeft.Left, m_TextBoxLeft.Top-m_TextBoxLeft.Height-2, m_TextBoxLeft.Width, m_TextBoxLeft.Height);
			g.DrawString(m_LeftCaption, Font, new SolidBrush(color), rect, sf);
			rect					= new Rectangle(m_TextBoxRight.Left, m_TextBoxRight.Top-m_TextBoxRight.Height-2, m_TextBoxRight.Width, m_TextBoxRight.Height);
			g.DrawString(m_RightCaption, Font, new SolidBrush(color), rect, sf);

			sf.LineAlignment		= StringAlignment.Center;
			sf.Alignment			= StringAlignment.Center;
			// Title in a 20 pixel band at the top of the control.
			rect					= new Rectangle(ClientRectangle.Left+10, ClientRectangle.Top+5, ClientRectangle.Width-20, 20);
			g.DrawString(m_Caption, Font, new SolidBrush(color), rect, sf);
			
			// Unit in brackets, centered in a 20 pixel band above the delta box.
			rect					= new Rectangle(m_TextBoxDelta.Left, m_TextBoxDelta.Top-20, m_TextBoxDelta.Width, 20);
			g.DrawString("[" + m_sUnit + "]", Font, new SolidBrush(color), rect, sf);
		}	// OnPaint

		/// <summary>
		/// Overwritten method from basis class.
		/// </summary>
		/// <param name="e">Mouseevents args.</param>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove (e);
			// Shows a vertical resize cursor over any slice region.
			Point p						= new Point(e.X, e.Y);
			if(m_RegionActuator.IsVisible(p) || m_RegionLeft.IsVisible(p) || m_RegionRight.IsVisible(p))
			{
				Cursor					= Cursors.SizeNS;
			}
			else
			{
				Cursor					= Cursors.Default;
			}
			if(m_bMoveActuator)
			{
				// Turns the pixel offset from the start point into a value offset and adds it to
				// the start value; the setter clamps. Example: with a 200 pixel high cuboid over
				// 0..200, dragging 10 pixels down from 100 gives 110, or 90 with
				// ChangeOrientation. The event is raised on every move, even when the clamped
				// value did not change.
				int nMove				= e.Y - m_StartPoint.Y;
				double dMove			= GetDevOffset(nMove);
				ActuatorPosition		= m_dStartValue + dMove;
				SendActuatorPositionChangedEvent();
			}
			if(m_bMoveLeft)
			{
				// Left limit drag; SendLeftPositionChangedEvent raises the event only while the
				// left edge is set.
				int nMove				= e.Y - m_StartPoint.Y;
				double dMove			= GetDevOffset(nMove);
				LeftPosition			= m_dStartValue + dMove;
				SendLeftPositionChangedEvent();
			}
			if(m_bMoveRight)
			{
				int nMove				= e.Y - m_StartPoint.Y;
				double dMove			= GetDevOffset(nMove);
				RightPosition			= m_dStartValue + dMove;
				SendRightPositionChangedEvent();
			}
		}	// OnMouseMoce
	
		/// <summary>
		/// Overwritten method from basis class.
		/// </summary>
		/// <param name="e">Mouseevents args.</param>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown (e);
			// Only the left button starts drags or toggles edges.
			if(e.Button != MouseButtons.Left)
			{
				return;
			}
			Point p						= new Point(e.X, e.Y);
			// Where slices overlap, the actuator wins, then the left and then the right limit;
			// limit slices count only while their edge is set. Capturing the mouse keeps move and
			// up events arriving when the pointer leaves the control.
			if(m_RegionActuator.IsVisible(p))
			{
				m_StartPoint			= new Point(e.X, e.Y);
				m_dStartValue			= m_dActuatorPosition;
				m_bMoveActuator			= true;
				Capture					= true;
			}
			else if(m_bIsLeft && m_RegionLeft.IsVisible(p))
			{
				m_StartPoint			= new Point(e.X, e.Y);
				m_dStartValue			= m_dLeftPosition;
				m_bMoveLeft				= true;
				Capture					= true;
			}
			else if(m_bIsRight && m_RegionRight.IsVisible(p))
			{
				m_StartPoint			= new Point(e.X, e.Y);
				m_dStartValue			= m_dRightPosition;
				m_bMoveRight			= true;
				Capture					= true;
			}
			// Button hits are tested separately from the slice hits and toggle the edge, which
			// copies the actuator position into that limit. These regions are created by the first
			// paint.
			if(m_RegionButtonLeft.IsVisible(p))
			{
				LeftEdge				= !m_bIsLeft;
			}
			if(m_RegionButtonRight.IsVisible(p))
			{
				RightEdge				= !m_bIsRight;
			}
		}	// OnMouseDown
	
		/// <summary>
		/// Overwritten method from basis class.
		/// </summary>
		/// <param name="e">Mouseevents args.</param>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp (e);

			// On right button release, shows the assigned custom context menu at the pointer.
			if(e.Button == MouseButtons.Right && m_ContextMenu != null)
			{
				m_ContextMenu.Show(this, new Point(e.X, e.Y));
			}
			if(e.Button != MouseButtons.Left)
			{
				return;
			}
			// Left release ends whichever drag was active and releases capture.
			m_bMoveActuator						= false;
			m_bMoveLeft							= false;
			m_bMoveRight						= false;
			Capture								= false;
			Cursor								= Cursors.Default;
		}	// OnMouseUp
	
		/// <summary>
		/// Overwritten method from basis class.
		/// </summary>
		/// <param name="e">Eventargs args.</param>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
			// Only the delta and actuator boxes are placed here: the delta box centered at the
			// bottom and the actuator box at the bottom right, each 2 pixels from the edges. The
			// left and right boxes are placed during painting because they follow their slices.
			m_TextBoxDelta.Size					= new System.Drawing.Size(80, 20);
			m_TextBoxDelta.Location				= new Point((ClientRectangle.Width - m_TextBoxDelta.Width)/2, ClientRectangle.Bottom-m_TextBoxDelta.Height-2);
			m_TextBoxActuatorPos.Size			= new System.Drawing.Size(80, 20);
			m_TextBoxActuatorPos.Location		= new Point(ClientRectangle.Right-m_TextBoxActuatorPos.Width-2, ClientRectangle.Bottom-m_TextBoxActuatorPos.Height-2);
			Invalidate();
		}	// OnResize
	
		#endregion WindowsForms EventHandler

		#region Draw Methods
		/// <summary>
		/// Initialize all textboxes.
		/// </summary>
		private void CreateControls()
		{
			// The left and right boxes start disabled; the LeftEdge and RightEdge setters enable
			// them.
			m_TextBoxLeft					= new RALVONOTextBox();
			m_TextBoxLeft.BorderColorTop	= Color.Black;
			m_TextBoxLeft.BorderColorBottom	= Color.Black;
			m_TextBoxLeft.Anchor			= AnchorStyles.Left | AnchorStyles.Top;
			m_TextBoxLeft.Location			= new Point(0, 0);
			m_TextBoxLeft.Size				= new Size(50, 20);
			m_TextBoxLeft.TextAlign			= System.Windows.Forms.HorizontalAlignment.Right;
			m_TextBoxLeft.Enabled			= false;
			m_TextBoxLeft.TextSubmitted		+= new EventHandler(m_TextBoxLeft_TextSubmitted);
			Controls.Add(m_TextBoxLeft);

			m_TextBoxRight					= new RALVONOTextBox();
			m_TextBoxRight.BorderColorTop	= Color.Black;
			m_TextBoxRight.BorderColorBottom= Color.Black;
			m_TextBoxRight.Anchor			= AnchorStyles.Top | AnchorStyles.Right;
			m_TextBoxRight.Location			= new Point(0, 0);
			m_TextBoxRight.Size				= new Size(50, 20);
			m_TextBoxRight.TextAlign		= System.Windows.Forms.HorizontalAlignment.Right;
			m_TextBoxRight.Enabled			= false;
			m_TextBoxRight.TextSubmitted	+= new EventHandler(m_TextBoxRight_TextSubmitted);
			Controls.Add(m_TextBoxRight);

			// The delta box is read-only, disabled and has no submit handler; the position setters
			// write its text and the edge setters recolor it.
			m_TextBoxDelta					= new RALVONOTextBox();
			m_TextBoxDelta.BorderColorTop	= LMSColor.DustyGray;
			m_TextBoxDelta.BorderColorBottom= LMSColor.DustyGray;
			m_TextBoxDelta.Anchor			= AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;
			m_TextBoxDelta.Location			= new Point(0, 0);
			m_TextBoxDelta.Size				= new Size(80, 20);
			m_TextBoxDelta.TextAlign		= System.Windows.Forms.HorizontalAlignment.Right;
			m_TextBoxDelta.Enabled			= false;
			m_TextBoxDelta.ReadOnly			= true;
			m_TextBoxDelta.ForeColor		= Color.White;
			m_TextBoxDelta.BackColor		= LMSColor.DustyGray;
			Controls.Add(m_TextBoxDelta);

			// The actuator box is the only one enabled from the start.
			m_TextBoxActuatorPos			= new RALVONOTextBox();
			m_TextBoxActuatorPos.BorderColorTop= LMSColor.SandYellow;
			m_TextBoxActuatorPos.BorderColorBottom= LMSColor.SandYellow;
			m_TextBoxActuatorPos.Anchor		= AnchorStyles.Right | AnchorStyles.Bottom;
			m_TextBoxActuatorPos.Location	= new Point(0, 0);
			m_TextBoxActuatorPos.Size		= new Size(80, 20);
			m_TextBoxActuatorPos.TextAlign		= System.Windows.Forms.HorizontalAlignment.Right;
			m_TextBoxActuatorPos.Enabled	= true;
			m_TextBoxActuatorPos.TextSubmitted	+= new EventHandler(m_TextBoxActuatorPos_TextSubmitted);
			m_TextBoxActuatorPos.BackColor = Color.FromArgb(255,228,169);
			// The initial text uses Math.Round and default formatting; later updates go through
			// m_TextFormat.
			double dValue						= Math.Round(m_dActuatorPosition, 2);
			m_TextBoxActuatorPos.Text			= dValue.ToString();
			Controls.Add(m_TextBoxActuatorPos);
		}	// CreateControls

		/// <summary>
		/// Draws the cuboid.
		/// </summary>
		/// <param name="g"></param>
		private void DrawCuboid(Graphics g)
		{
			// The cuboid spans from 90 pixels inside the left edge to 90 inside the right edge,
			// and the depth offset is a quarter of middleWidth. Example: width 300 gives left 90,
			// right 210, middleWidth 58 and an offset of 14, so with top 30 the top face is
			// (90,44), (152,30), (210,44), (148,58).
			Pen pl						= new Pen(Color.Black);
			Pen pld						= new Pen(LMSColor.DustyGray);
			pld.DashStyle				= System.Drawing.Drawing2D.DashStyle.Dash;
			int middle					= (ClientRectangle.Width-180);
			int left					= ClientRectangle.Left + 90;
			int right					= ClientRectangle.Right - 90;
			int middleWidth				= middle/2-2;
			int top						= ClientRectangle.Top + 30;
			// The bottom face ends 20 pixels above the delta text box, so the box position set in
			// OnResize determines the cuboid height.
			int bottom					= m_TextBoxDelta.Top-20;
			m_CubePoint1				= new Point(left, top+middleWidth/4);
			Point p1					= new Point(right-middleWidth, top);
			Point p2					= new Point(right, m_CubePoint1.Y);
			Point p3					= new Point(left+middleWidth, m_CubePoint1.Y+middleWidth/4);
			Point[] pts					= new Point[4] {m_CubePoint1, p1, p2, p3};
			g.DrawPolygon(pl, pts);

			m_CubePoint2				= new Point(left, bottom-middleWidth/4);
			Point p4					= new Point(right-middleWidth, m_CubePoint2.Y-middleWidth/4);
			Point p5					= new Point(right, m_CubePoint2.Y);
			Point p6					= new Point(left+middleWidth, bottom);
			// The back edges of the bottom face and the lower part of the back vertical edge are
			// dashed; the visible edges are solid.
			g.DrawLine(pld, m_CubePoint2, p4);
			g.DrawLine(pld, p4, p5);
			g.DrawLine(pl, p5, p6);
			g.DrawLine(pl, p6, m_CubePoint2);

			g.DrawLine(pl, m_CubePoint1, m_CubePoint2);
			g.DrawLine(pl,p1.X, p1.Y, p4.X, p3.Y);
			g.DrawLine(pld,p4.X, p3.Y, p4.X, p4.Y);
			g.DrawLine(pl, p2, p5);
			g.DrawLine(pl, p3, p6);
		}	// DrawCuboid

		/// <summary>
		/// Draw the steps
		/// </summary>
		/// <param name="g"></param>
		private void DrawSteps(Graphics g)
		{

		}

		/// <summary>
		/// Draws the left button with arrow.
		/// </summary>
		/// <param name="g"></param>
		private void DrawLeftButton(Graphics g)
		{
			// The arrow points at the left limit slice when that edge is set, otherwise at the
			// actuator slice, and the text box is placed next to it, so both move with that slice.
			LMSColor ralvonoColor					= new LMSColor(Enabled);
			// calculate the pointy position
			int y								= 0;
			if(m_bIsLeft)
			{
				y = GetPixelPosition(m_dLeftPosition);
			}
			else
			{
				y = GetPixelPosition(m_dActuatorPosition);
			}
			// Five-point arrow from x 65 to a tip at x 88, just short of the slice's left corner
			// at x 90; its half-height is half the text box height minus 2. Example: box height 20
			// and y 100 put the corners at y 92 and 108.
			Point p0							= new Point(65, y-(m_TextBoxLeft.Height/2-2));
			Point p1							= new Point(80, y-(m_TextBoxLeft.Height/2-2));
			Point p2							= new Point(88, y);
			Point p3							= new Point(80, y+(m_TextBoxLeft.Height/2-2));
			Point p4							= new Point(65, y+(m_TextBoxLeft.Height/2-2));

			Point[] pts							= new Point[5]{p0, p1, p2, p3, p4};
			Pen pen								= new Pen(Color.White);


			// Dark blue while the limit is unset, coral red while set.
			Color c								= ralvonoColor.GetBlackBlue();
			if(m_bIsLeft)
			{
				c								= ralvonoColor.GetCoralRed();
			}

			Brush br							= new SolidBrush(c);
			g.FillPolygon(br, pts);
			g.DrawPolygon(pen, pts);

			// Repositioned on every paint so the text box stays left of the arrow, one pixel above
			// its top.
			m_TextBoxLeft.Location				= new Point(2, p0.Y-1);
			m_TextBoxLeft.Size					= new Size(61, 20);

			// set the region
			GraphicsPath gp						= new GraphicsPath();
			gp.AddPolygon(pts);
			// Stored for OnMouseDown, where a click inside it toggles LeftEdge.
			m_RegionButtonLeft					= new Region(gp);
		}

		/// <summary>
		/// Draws the right button with arrow.
		/// </summary>
		/// <param name="g"></param>
		private void DrawRightButton(Graphics g)
		{
			LMSColor ralvonoColor					= new LMSColor(Enabled);
			// calculate the pointy position
			int y								= 0;
			if(m_bIsRight)
			{
				y = GetPixelPosition(m_dRightPosition);
			}
			else
			{
				y = GetPixelPosition(m_dActuatorPosition);
			}
			// Mirrors DrawLeftButton measured from the right edge: the arrow runs from right-65 to
			// a tip at right-88, next to the cuboid's right corner at right-90, and the text box
			// sits at right-63.
			int right							= ClientRectangle.Right;
			Point p0							= new Point(right-65, y-(m_TextBoxRight.Height/2-2));
			Point p1							= new Point(right-80, y-(m_TextBoxRight.Height/2-2));
			Point p2							= new Point(right-88, y);
			Point p3							= new Point(right-80, y+(m_TextBoxRight.Height/2-2));
			Point p4							= new Point(right-65, y+(m_TextBoxRight.Height/2-2));

			Point[] pts							= new Point[5]{p0, p1, p2, p3, p4};
			Pen pen								= new Pen(Color.White);

			Color c								= ralvonoColor.GetBlackBlue();
			if(m_bIsRight)
			{
				c								= ralvonoColor.GetCoralRed();
			}
			Brush br							= new SolidBrush(c);
			g.FillPolygon(br, pts);
			g.DrawPolygon(pen, pts);

			m_TextBoxRight.Location				= new Point(right-63, p0.Y-1);
			m_TextBoxRight.Size					= new Size(61, 20);

			// set the region
			GraphicsPath gp						= new GraphicsPath();
			gp.AddPolygon(pts);
			// Stored for OnMouseDown, where a click inside it toggles RightEdge.
			m_RegionButtonRight					= new Region(gp);
		}
		
		/// <summary>
		/// calculates the points of the rectangle with the global y position
		/// </summary>
		/// <param name="nPos">y value</param>
		/// <returns>4 points</returns>
		private Point[] GetPointsFromPosition(int nPos)
		{
			// Builds a slice parallel to the top face, with its left and right corners at nPos,
			// the back corner a quarter of middleWidth above and the front corner the same amount
			// below. Example: width 300 and nPos 100 give (90,100), (152,86), (210,100),
			// (148,114). OnPaint relies on this corner order when it builds the side faces.
			int middle							= (ClientRectangle.Width-180);
			int left							= ClientRectangle.Left + 90;
			int right							= ClientRectangle.Right - 90;
			int middleWidth						= middle/2-2;
			
			Point p0							= new Point(left, nPos);
			Point p1							= new Point(right-middleWidth, p0.Y-middleWidth/4);
			Point p2							= new Point(right, p0.Y);
			Point p3							= new Point(left+middleWidth, p0.Y+middleWidth/4);
			return new Point[4] {p0, p1, p2, p3};
		}	// GetPointsFromPosition

		#endregion

		#region Calculation Methods
		/// <summary>
		/// Clamps the value to Minimum..Maximum and maps it linearly onto the Y range between the
		/// two cube points. Example: range 0..200 over Y 44 to 244 gives a factor of 1, so 50 maps
		/// to 94, or to 194 with ChangeOrientation. Before the first paint both points are 0, so
		/// every value maps to 0.
		/// </summary>
		private int GetPixelPosition(double dDevValue)
		{
			dDevValue							= System.Math.Max(m_dMinimum, dDevValue);
			dDevValue							= System.Math.Min(m_dMaximum, dDevValue);
			int nHeight							= m_CubePoint2.Y-m_CubePoint1.Y;
			double dDev							= m_dMaximum-m_dMinimum;
			double dFact						= nHeight/dDev;
			double dPixelValue					= m_CubePoint1.Y;
			if(!m_bChangeOrientation)
			{
				dPixelValue						= m_CubePoint1.Y + (dDevValue-m_dMinimum)*dFact;
			}
			else
			{
				dPixelValue						= m_CubePoint2.Y - (dDevValue-m_dMinimum)*dFact;
			}
			// Convert.ToInt32 rounds a double to the nearest integer, with halves going to the
			// even neighbor; the culture does not affect this conversion.
			return Convert.ToInt32(dPixelValue, CultureInfo.CurrentUICulture);

		}	// GetPixelPosition

		/// <summary>
		/// Inverse scale of GetPixelPosition for offsets: pixels times range over height, with the
		/// sign flipped for ChangeOrientation and no clamping. Example: range 0..200 over 100
		/// pixels gives 2 per pixel, so a 10 pixel drag is 20, or -20 inverted.
		/// </summary>
		private double GetDevOffset(int nPixel)
		{
			int nHeight							= m_CubePoint2.Y-m_CubePoint1.Y;
			double dDev							= m_dMaximum-m_dMinimum;
			double dFact						= dDev/nHeight;
			double dOffset						= nPixel*dFact;
			if(m_bChangeOrientation)
			{
				dOffset							= dOffset*-1;
			}
			return dOffset;
		}	// GetDevOffset
		#endregion

		#region internal Methods
		///<summary>
		///Launch the painting process
		///</summary>
		private void UpdateStepValue()
		{
			Invalidate();
		}	// UpdateStepValue

		///<summary>
		///Launch the painting process
		///</summary>
		private void UpdateStepSizeValue()
		{
			Invalidate();
		}	// UpdateStepSizeValue

		///<summary>
		///Set the text format for displaying the doubles.
		///</summary>
		private void SetTextFormat()
		{	
			// Build Decimal Placesholder
			string strDecimal=new string('#', Math.Max(0, m_DecimalPlaces));
			// Uses optional digits, so values show at most m_DecimalPlaces decimals and drop
			// trailing zeros. Example: 3 gives {0:0.###}, so 1.5 shows as 1.5 and 1.23456 as
			// 1.235; zero or a negative count gives {0:0}.
			if (m_DecimalPlaces>0)
			{
				// Safe Format
				m_TextFormat="{0:0."+strDecimal+"}";
			}
			else
			{
				m_TextFormat="{0:0}";
			}
		}	// SetTextFormat

		/// <summary>
		/// Raise the event if needed.
		/// </summary>
		private void SendActuatorPositionChangedEvent()
		{
			// Called only from a drag in OnMouseMove; the ActuatorPosition setter does not raise
			// this event.
			if (ActuatorPositionChanged != null)
			{
				ActuatorPositionChanged(this,new EventArgs());
			}
		}	// SendActuatorPositionChangedEvent

		/// <summary>
		/// Raise the event if needed.
		/// </summary>
		private void SendLeftPositionChangedEvent()
		{
			// Suppressed while the left edge is unset and the left position only follows the
			// actuator.
			if (LeftPositionChanged != null && m_bIsLeft)
			{
				LeftPositionChanged(this, new EventArgs());
			}
		}	// SendLeftPositionChangedEvent

		/// <summary>
		/// Raise the event if needed.
		/// </summary>
		private void SendRightPositionChangedEvent()
		{
			if (RightPositionChanged != null && m_bIsRight)
			{
				RightPositionChanged(this, new EventArgs());
			}
		}	// SendRightPositionChangedEvent

		#endregion

		#region public properties

		/// <summary>
		/// Change the orientation of the cube from left to right ? 
		/// </summary>
		[
			Browsable(true), 
			Category("RALVONO Properties"), 
			Description("Change the orientation of the maximum and minimum value of the cube.")
		]
		public bool ChangeOrientation
		{
			get
			{
				return m_bChangeOrientation;
			}
			set
			{
				m_bChangeOrientation			= value;
				// Invalidate followed by Update repaints at once rather than waiting for the
				// message loop; the stored positions keep their values and their slices move.
				this.Invalidate();
				this.Update();
			}
		}

		/// <summary>
		/// the minimum value off the step range.
		/// </summary>
		[
			Browsable(true), 
			Category("RALVONO Properties"), 
			Description("The minimum value of the step range.")
		]
		public double Minimum
		{
			get
			{
				return m_dMinimum;
			}
			set
			{
				// Changing a bound does not re-clamp stored positions; they are clamped when
				// GetPixelPosition maps them and the next time they are set.
				if(m_dMinimum != value)
				{
					m_dMinimum					= value;
					this.Invalidate();
					this.Update();
				}
			}
		}	// Minimum

		/// <summary>
		/// The maximum value of the step range.
		/// </summary>
		[
			Browsable(true), 
			Category("RALVONO Properties"), 
			Description("The maximum value of the step range.")
		]
		public double Maximum
		{
			get
			{
				return m_dMaximum;
			}
			set
			{
				if(m_dMaximum != value)
				{
					m_dMaximum					= value;
					this.Invalidate();
					this.Update();
				}
			}
		}

		/// <summary>
		/// The decimal property of all values shown in this control.
		/// </summary>
		[Browsable(true), 
			Category("RALVONO Properties"),
			Description("Set the number of decimal places for all values shown in the control.")
		]		
		public int DecimalPlaces
		{
			set 
			{
				// Only the format is rebuilt; texts already shown are reformatted when their
				// values next change.
				m_DecimalPlaces		= value;
				SetTextFormat();
			}
			get 
			{
				return m_DecimalPlaces;
			}
		}

		/// <summary>
		/// The current value of the actuator position
		/// </summary>
		[
			Browsable(true), 
			Category("RALVONO Properties"), 
			Description("The current value of the actuator position.")
		]
		public double ActuatorPosition
		{
			get
			{
				return m_dActuatorPosition;
			}
			set
			{
				// The test compares the raw value with the stored, clamped one, so a value beyond
				// a bound enters again and is clamped again. Each unset limit is moved to the
				// actuator as well, which keeps Delta at 0 while neither limit is set.
				if(m_dActuatorPosition != value)
				{
					m_dActuatorPosition			= System.Math.Max(m_dMinimum, value);
					m_dActuatorPosition			= System.Math.Min(m_dMaximum, m_dActuatorPosition);
					m_TextBoxActuatorPos.Text	= string.Format(CultureInfo.CurrentUICulture, m_TextFormat, m_dActuatorPosition);
					m_TextBoxActuatorPos.Update();
					if(!m_bIsLeft)
					{
						LeftPosition			= m_dActuatorPosition;
					}
					if(!m_bIsRight)
					{
						RightPosition			= m_dActuatorPosition;
					}
					this.Invalidate();
					this.Update();
				}
			}
		}	// ActuatorPosition

		/// <summary>
		/// The value of the left fix point.
		/// </summary>
		[
			Browsable(true), 
			Category("RALVONO Properties"), 
			Description("The current value of the left fix position.")
		]
		public double LeftPosition
		{
			get
			{
				return m_dLeftPosition;
			}
			set
			{
				// This setter raises no LeftPositionChanged; that event comes only from a drag.
				if(m_dLeftPosition != value)
				{
					// Clamped to Minimum..Maximum, then Delta is recomputed from both limits, and
					// DeltaChanged is raised only when the difference changes. Example: left 50
					// and right 120 give 70.
					m_dLeftPosition				= System.Math.Max(m_dMinimum, value);
					m_dLeftPosition				= System.Math.Min(m_dMaximum, m_dLeftPosition);
					m_TextBoxLeft.Text			= string.Format(CultureInfo.CurrentUICulture, m_TextFormat, m_dLeftPosition);
					double dTemp				= System.Math.Abs(m_dRightPosition-m_dLeftPosition);
					if(dTemp != m_dDelta)
					{
						m_dDelta				= dTemp;
						m_TextBoxDelta.Text		= string.Format(CultureInfo.CurrentUICulture, m_TextFormat, m_dDelta);
						if(DeltaChanged != null)
						{
							DeltaChanged(this, new EventArgs());
						}
					}
					this.Invalidate();
					this.Update();
				}
			}
		}	// LeftPosition

		/// <summary>
		/// The value of the right fix point.
		/// </summary>
		[
			Browsable(true), 
			Category("RALVONO Properties"), 
			Description("The current value of the right fix position.")
		]
		public double RightPosition
		{
			get
			{
				return m_dRightPosition;
			}
			set
			{
				if(m_dRightPosition != value)
				{
					// Same flow as LeftPosition, for the right limit.
					m_dRightPosition			= System.Math.Max(m_dMinimum, value);
					m_dRightPosition			= System.Math.Min(m_dMaximum, m_dRightPosition);
					m_TextBoxRight.Text			= string.Format(CultureInfo.CurrentUICulture, m_TextFormat, m_dRightPosition);
					double dTemp				= System.Math.Abs(m_dRightPosition-m_dLeftPosition);
					if(dTemp != m_dDelta)
					{
						m_dDelta				= dTemp;
						m_TextBoxDelta.Text		= string.Format(CultureInfo.CurrentUICulture, m_TextFormat, m_dDelta);
						if(DeltaChanged != null)
						{
							DeltaChanged(this, new EventArgs());
						}
					}
					this.Invalidate();
					this.Update();
				}
			}
		}	// RightPosition

		/// <summary>
		/// The state of the left fix point.
		/// </summary>
		[
			Browsable(true), 
			Category("RALVONO Properties"), 
			Description("Set or delete the left edge.")
		]
		public bool LeftEdge
		{
			get
			{
				return m_bIsLeft;
			}
			set
			{
				// Setting the edge copies the current actuator value into the left limit as its
				// start, and clearing it sets the limit back to the actuator. m_bIsLeft is
				// assigned first, so the delta box turns coral red only when both edges end up set
				// and turns gray again when either is cleared.
				if(m_bIsLeft != value)
				{
					m_bIsLeft					= value;
					if(m_bIsLeft)
					{
						m_TextBoxLeft.Enabled	= true;
						LeftPosition			= ActuatorPosition;
						if(m_bIsRight)
						{
							m_TextBoxDelta.BackColor	=  LMSColor.CoralRed;
							m_TextBoxDelta.BorderColorTop = LMSColor.CoralRed;
							m_TextBoxDelta.BorderColorBottom = LMSColor.CoralRed;
						}
					}
					else
					{
						m_TextBoxLeft.Enabled	= false;
						LeftPosition			= ActuatorPosition;
						m_TextBoxDelta.BackColor = LMSColor.DustyGray;
						m_TextBoxDelta.BorderColorTop = LMSColor.DustyGray;
						m_TextBoxDelta.BorderColorBottom = LMSColor.DustyGray;
					}
					this.Invalidate();
					this.Update();
					// Raised after the repaint, so handlers see the new state drawn.
					if(LeftEdgeChanged != null)
					{
						LeftEdgeChanged(this, new EventArgs());
					}
				}
			}
		}	// LeftEdge

		/// <summary>
		/// The state of the right fix point.
		/// </summary>
		[
			Browsable(true), 
			Category("RALVONO Properties"), 
			Description("Set or delete the right edge.")
		]
		public bool RightEdge
		{
			get
			{
				return m_bIsRight;
			}
			set
			{
				// Mirror of LeftEdge for the right limit.
				if(m_bIsRight != value)
				{
					m_bIsRight					= value;
					if(m_bIsRight)
					{
						m_TextBoxRight.Enabled	= true;
						RightPosition			= ActuatorPosition;
						if(m_bIsLeft)
						{
							m_TextBoxDelta.BackColor	= LMSColor.CoralRed;
							m_TextBoxDelta.BorderColorTop = LMSColor.CoralRed;
							m_TextBoxDelta.BorderColorBottom = LMSColor.CoralRed;
						}
					}
					else
					{
						m_TextBoxRight.Enabled	= false;
						RightPosition			= ActuatorPosition;
						m_TextBoxDelta.BackColor = LMSColor.DustyGray;
						m_TextBoxDelta.BorderColorTop = LMSColor.DustyGray;
						m_TextBoxDelta.BorderColorBottom = LMSColor.DustyGray;
					}
					this.Invalidate();
					this.Update();
					if(RightEdgeChanged != null)
					{
						RightEdgeChanged(this, new EventArgs());
					}
				}
			}
		}	// RightEdge

		/// <summary>
		/// The caption for the left edge NOT THE VALUE !
		/// </summary>
		[
			Browsable(true), 
			Category("RALVONO Properties"), 
			Description("The caption of the left textbox.")
		]
		public string CaptionLeft
		{
			get
			{
				return m_LeftCaption;
			}
			set
			{
				m_LeftCaption				= value;
				// Caption setters only invalidate; the text is drawn in the next paint.
				Invalidate();
			}
		}

		/// <summary>
		/// The caption for the right edge NOT THE VALUE !
		/// </summary>
		[
			Browsable(true), 
			Category("RALVONO Properties"), 
			Description("The caption of the right textbox.")
		]
		public string CaptionRight
		{
			get
			{
				return m_RightCaption;
			}
			set
			{
				m_RightCaption				= value;
				Invalidate();
			}
		}

		/// <summary>
		/// The caption for the delta between the two edges.
		/// </summary>
		[
			Browsable(true), 
			Category("RALVONO Properties"), 
			Description("The caption of the left textbox.")
		]
		public string CaptionDelta
		{
			get
			{
				return m_DeltaCaption;
			}
			set
			{
				m_DeltaCaption				= value;
				Invalidate();
			}
		}

		/// <summary>
		/// Caption for the current position of the actuator
		/// </summary>
		[
			Browsable(true), 
			Category("RALVONO Properties"), 
			Description("The caption of the current position textbox.")
		]
		public string CaptionPos
		{
			get
			{
				return m_PosCaption;
			}
			set
			{
				m_PosCaption				= value;
				Invalidate();
			}
		}

		/// <summary>
		/// The Caption of the control
		/// </summary>
		[
			Browsable(true), 
			Category("RALVONO Properties"), 
			Description("The caption of the control.")
		]
		public string Caption
		{
			get
			{
				return m_Caption;
			}
			set
			{
				m_Caption					= value;
				Invalidate();
			}
		}

		/// <summary>
		/// The delta between left anr right point.
		/// </summary>
		[
			Browsable(false), 
			Category("RALVONO Properties"), 
			Description("The absolute difference between left and right point.")
		]
		public double Delta
		{
			// Read-only; maintained by the position setters.
			get
			{
				return m_dDelta;
			}
		}

		/// <summary>
		/// The steps between left and right edge.
		/// </summary>
		[
			Browsable(true), 
			Category("RALVONO Properties"), 
			Description("The number of steps, drawn between left and right edge.")
		]
		public int Steps
		{
			get
			{
				return m_Steps;
			}
			set
			{
				// Not validated: 0 or less draws no ticks, and 1 draws a single tick on the upper
				// limit.
				m_Steps						= value;
				Invalidate();
				Update();
			}
		}

		/// <summary>
		/// The unit string.
		/// </summary>
		[
			Browsable(true), 
			Category("RALVONO Properties"), 
			Description("The unit string.")
		]
		public string Unit
		{
			get
			{
				return m_sUnit;
			}
			set
			{
				// No repaint is requested here, so a new unit appears in the bracket label at the
				// next paint.
				m_sUnit = value;
			}
		}

		/// <summary>
		/// The current state of moving the actuator.
		/// </summary>
		public bool Dragging
		{
			get
			{
				// True while any drag started by OnMouseDown is active.
				return m_bMoveActuator || m_bMoveLeft || m_bMoveRight;

			}
		}
		/// <summary>
		/// Gets or sets the RALVONOContextMenu associated with the control.
		/// </summary>
		[
			Browsable(false),
			DefaultValue(""),
			Description("Gets or sets the RALVONOContextMenu associated with the control."),
			Category("Behavior")
		]
		public RALVONOContextMenu RALVONOContextMenu
		{
			get
			{
				return m_ContextMenu;
			}
			set
			{
				// Shown by OnMouseUp on right button release.
				m_ContextMenu			= value;
			}
		}
		/// <summary>
		/// Never set up this ! It uses a1) Resource 2) RALVONOContextMenu
		/// </summary>
		[
			Browsable(false),
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
			EditorBrowsable(EditorBrowsableState.Never)
		]
		public new ContextMenu ContextMenu
		{
			get
			{
				// Always returns null so that the base menu never competes with
				// RALVONOContextMenu.
				return null;
			}
		}
		#endregion

	}	// RALVONOStepSizeControl
}	// VelmeTro.GUI
