/*
 * Draws a slider entirely by hand on top of the Windows Forms TrackBar and keeps its own integer
 * value in m_Value instead of the base one. Layout code (ResizeControl or SetOptimalSize) fixes
 * the range rectangle m_RectRange. CalcStepSize turns that rectangle into pixels per unit in
 * m_fStep, and GetPixelPos and GetValue convert between values and pixel positions along it.
 * Mouse, key and wheel handlers set Value, which repaints and raises ValueChanged, and then call
 * SendScrollEvent, whose timer raises StartScroll once per gesture and EndScroll after input
 * stops. An optional observer can push an outside value into the control.
 */
#region namespace
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Drawing.Drawing2D;

using VelmeTro.Pattern;
using VelmeTro.Drawing;
using VelmeTro.General;
using static VelmeTro.General.DataTypes;
#endregion
namespace VelmeTro.GUI
{
	/// <summary>
	/// A control that displays data in a graphical format. The TrackBar's length and position represents a value 
	/// in a given range.
	/// </summary>
	[ToolboxItem(true), ToolboxBitmap(typeof(RALVONOTrackBar), "RALVONOTrackBar.bmp")]
	public class RALVONOTrackBar : TrackBar
	{
		#region Member Variables
		// Control Components (for no inheritance!!)
		protected RALVONOContextMenu	m_ContextMenu;
		

		// Track Bar
		protected Cursor m_CursorControl = Cursors.Default;

		/// <summary>
		/// Tracker size in pixels; the width also sets the empty margins at the ends of the range
		/// in both layouts.
		/// </summary>
		protected int	m_WidthTracker = 10;
		protected int	m_HeightTracker = 10;
		/// <summary>
		/// Bounds of the tracker as last painted. DrawHTracker and DrawVTracker set it and the
		/// mouse handlers hit-test against it, so it stays Empty until the first paint.
		/// </summary>
		protected Rectangle	m_RectTracker = Rectangle.Empty;

		/// <summary>
		/// Fixed thickness that ResizeControl forces on the control: the height when horizontal,
		/// the width when vertical.
		/// </summary>
		protected int	m_HeightControlMax  = 24;

		/// <summary>
		/// Range length in pixels, read only by SetOptimalSize, which sizes the control around it.
		/// </summary>
		protected int	m_nRangeLength = 150;
		/// <summary>
		/// Thickness of the range bar; RangeHeight caps it at m_HeightRangeMax.
		/// </summary>
		protected int	m_HeightRange;
		protected int	m_HeightRangeMax = 12;
		/// <summary>
		/// Tick length; in SetOptimalSize it is also the gap left before the range for the ticks.
		/// </summary>
		protected int	m_LengthTick = 2;
		/// <summary>
		/// Range bar in client coordinates; every value/pixel conversion, tick and mark is placed
		/// relative to it.
		/// </summary>
		protected Rectangle m_RectRange = Rectangle.Empty;
		
		// Value
		protected int	_value;
		
		// Functional values
		private int	m_Value;
		protected int	previousValue;
		protected int	m_RangeMin;
		protected int	m_RangeMax;
		/// <summary>
		/// Pixel coordinate of the tracker centre along the axis: x when horizontal, y when
		/// vertical.
		/// </summary>
		protected int	m_TrackerPosition;
		/// <summary>
		/// Pixels per value unit, set by CalcStepSize; it keeps its last value whenever the range
		/// or the client size makes it uncomputable.
		/// </summary>
		protected double m_fStep;
		/// <summary>
		/// Distance from the pointer to the tracker centre at grab time. Later moves add it to the
		/// pointer so the tracker does not jump under the pointer.
		/// </summary>
		protected int	offset;
		
		// Functional flags
		protected bool	m_bAdaptSizeToRange, m_bShowFocusRect = true;
		protected bool	m_bFill;
		protected bool	m_bShowTicks;
		protected bool	m_bMinMaxMark;
		protected bool	m_bCentralMark;
		protected bool	m_bMouseOver;
		protected bool	m_bMouseDown;
		/// <summary>
		/// Makes GetValue round to whole numbers; the constructor turns it on.
		/// </summary>
		protected bool	m_bUseInteger;
		protected bool	m_bSizeable;
		protected bool	m_bUseGradientFillColor;
		protected bool	m_bUseTransparentBkr = true;
		protected bool	m_bUseTransparentBkrRange;
		
		// Colors
		protected Color cAgateGray, cWhite, cBlackBlue, cDustyGray;
		protected Color cCoralRed, cRedBrown;
		protected Color m_FillColor;
		protected Color m_GradientFillColor_1;
		protected Color m_GradientFillColor_2;
		/// <summary>
		/// Rebuilt on each OnPaint from the palette for the current Enabled state, then read by the
		/// Draw methods.
		/// </summary>
		protected Pen penWhite, penGrey, penBlack, penGray, penCoralRed;
		protected Brush brush, brushDark, brushGray, brushRedBrown;

		// Event Handling
		private EventHandler di;
		private EventHandler dj;
		private EventHandler dk;
		private EventHandler dl;
		// Timer for event sending
		protected Timer m_ScrollTimer;
		/// <summary>
		/// Interval in ms for the end-of-scroll checks after the first tick; see UpdateFrequency.
		/// </summary>
		private int m_nUpdateFrequency = 1000;
		/// <summary>
		/// True from StartScroll until EndScroll, so StartScroll is raised only once per gesture.
		/// </summary>
		protected bool m_bStartScroll;

		// RALVONO Options
		private IntPtr parentHandle;
		private HostType hostType;

		[DllImport("user32.dll")]
		private static extern int SendMessage(IntPtr hWnd, int wMsg, int wParam, ref int lParam);

		private const int WM_VSCROLL = 0x115;

		// Member variable for observing value
		private Observer observer;
		/// <summary>
		/// Subject the observer was registered for; UpdateObserver reads it back.
		/// </summary>
		private SubjectID valueID;
		#endregion
		#region Events
		/// <summary>
		/// Handlers are kept in di. MethodImplOptions.Synchronized locks on this instance, so
		/// adding and removing handlers are serialized; SendScrollEvent invokes di directly.
		/// </summary>
		public event EventHandler Scroll
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				di += value;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				di -= value;
			}
		}

		/// <summary>
		/// Handlers are kept in dj. The Value setter raises this event only when the stored number
		/// actually changes.
		/// </summary>
		public event EventHandler ValueChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				dj += value;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				dj -= value;
			}
		}

		/// <summary>
		/// Handlers are kept in dk. SendScrollEvent raises this event on the first scroll
		/// notification of a gesture.
		/// </summary>
		public event EventHandler StartScroll
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				dk += value;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				dk -= value;
			}
		}


		/// <summary>
		/// Handlers are kept in dl. The scroll timer raises this event once input has stopped and
		/// the left button is up.
		/// </summary>
		public event EventHandler EndScroll
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				dl += value;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				dl -= value;
			}
		}
		#endregion

		#region Constructors
		/// <summary>
		/// Sets the paint styles, flags and timer, and sets Size last. The resize this causes runs
		/// OnResize, which lays out m_RectRange from the tracker and range sizes already set above.
		/// </summary>
		public RALVONOTrackBar():base()
		{
			ResizeRedraw = true;
			// UserPaint with AllPaintingInWmPaint and DoubleBuffer hands all drawing to OnPaint
			// and paints through a back buffer.
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);

			InitializeComponent();
			// With AutoSize off, the base TrackBar does not impose its own preferred thickness.
			AutoSize = false;

            parentHandle = IntPtr.Zero;
            hostType = HostType.ManagedHost;
            observer = null;

			m_bFill = false;
			m_bShowTicks = true;
			m_bMinMaxMark = false;
			m_bCentralMark = false;
			m_bMouseOver = false;
			m_bMouseDown = false;
			m_bUseInteger = true;
			m_bSizeable = false;
			m_bUseGradientFillColor = false;
			TransparentBackround = true;
			m_GradientFillColor_1 = new Color();
			m_GradientFillColor_2 = new Color();
			m_FillColor = new Color();

			// Initialize Layout Metrics
			m_HeightRange = 6;
			// m_Value already holds 0 at this point, so this assignment changes nothing and raises
			// no ValueChanged.
			Value = 0;
			
			// Timer initialization
			m_ScrollTimer = new Timer();
			m_ScrollTimer.Tick += new EventHandler(m_ScrollTimer_Tick);
			Size = new Size(200, 24);
		}
		#endregion
		#region Public Properties
		[ Browsable(true) ]
		public Cursor CursorUser
		{
			get { return m_CursorControl; }
			set { m_CursorControl = value; }
		}

		[Browsable(true), Category("Appearance")]
		new public Orientation Orientation 
		{
			get { return base.Orientation; }	
			set 
			{
				base.Orientation = value;
				// OnOrientationChanged is an empty virtual hook here; it runs after the base
				// orientation has changed.
				OnOrientationChanged();
			}
		}

		[Browsable(false)]
		public int TrackerWidth
		{
			get { return m_WidthTracker; }
			set 
			{
				m_WidthTracker = value;
				Invalidate();
			}
		}

		[Browsable(false)]
		public int TrackerHeight
		{
			get { return m_HeightTracker; }
			set 
			{
				m_HeightTracker = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Caps the thickness at m_HeightRangeMax (12) and always re-lays out with ResizeControl,
		/// even in optimal-size mode. It then collapses an empty rectangle to all zeros, re-places
		/// the tracker because the bar may have moved, and repaints at once.
		/// </summary>
		[Browsable(true), Category("Special Properties")]
		public int RangeHeight
		{
			get { return m_HeightRange; }
			set 
			{
				m_HeightRange = Math.Min(value, m_HeightRangeMax);
				ResizeControl();
				if (m_RectRange.Width <= 0 || m_RectRange.Height <=0)
				{
					m_RectRange = new Rectangle(0, 0 ,0, 0);
				}
				m_TrackerPosition = GetPixelPos(Value);
				Invalidate();
				Update();
			}
		}

		[Browsable(false)]
		public Rectangle RangeRect
		{
			get { return m_RectRange; }
		}

		/// <summary>
		/// Setting this is ignored unless UseOptimalSize is on, because only SetOptimalSize reads
		/// m_nRangeLength.
		/// </summary>
		[ Browsable(true) ]
		public int RangeLength
		{
			get { return m_nRangeLength; }
			set 
			{
				if (UseOptimalSize)
				{
					m_nRangeLength = value;
					SetOptimalSize();
					Invalidate();
					Update();
				}
				
			}
		}


		/// <summary>
		/// When true, OnPaint first fills the whole client area with BackColor.
		/// </summary>
		[Browsable(true)]
		public bool TransparentBackround
		{
			get { return m_bUseTransparentBkr; }
			set 
			{
				m_bUseTransparentBkr = value;
				Invalidate();
			}
		}

		/// <summary>
		/// When false, DrawRangeRect fills the bar with its brush before outlining it; the outline
		/// is drawn either way.
		/// </summary>
		[Browsable(true)]
		public bool TransparentRangeBackground
		{
			get { return m_bUseTransparentBkrRange; }
			set 
			{
				m_bUseTransparentBkrRange = value;
				Invalidate();
			}
		}

		/// <summary>
		/// A value set here does not last: OnPaint and the mouse handlers recompute
		/// m_TrackerPosition from the value.
		/// </summary>
		[Browsable(true)]
		public int TrackerPos
		{
			get { return m_TrackerPosition; }
			set { m_TrackerPosition = value; }
		}

		/// <summary>
		/// Works like Value but raises no ValueChanged. Neither setter clamps to Minimum and
		/// Maximum.
		/// </summary>
		public int ValueWithoutEvent
		{
			get { return m_Value; }
			set 
			{ 
				if (value != m_Value)
				{
					m_Value = value;
					Invalidate();
					Update();
				}
			}
		}
		
		[ Browsable(true), Category("Special Properties"), DefaultValue(false) ]
		[ Description("Show min and max marks of value range ") ]
		public bool MinMaxMark
		{
			get { return m_bMinMaxMark; }
			set 
			{
				m_bMinMaxMark = value;
				Invalidate();
			}
		}

		[ Browsable(true), Category("Special Properties"), DefaultValue(false) ]
		[ Description("Show center point tick mark ") ]
		public bool CenterMark
		{
			get { return m_bCentralMark; }
			set 
			{
				m_bCentralMark = value;
				Invalidate();
			}
		}

		[ Browsable(true), Category("Special Properties"), DefaultValue(true) ]
		[ Description("Show tick marks ") ]
		public bool ShowTicks
		{
			get { return m_bShowTicks; }
			set 
			{
				m_bShowTicks = value;
				Invalidate();
			}
		}

		[ Browsable(true), Category("Special Properties"), DefaultValue(false) ]
		[ Description("Marks the slided range of the control ") ]
		public bool ColorFiller
		{
			get { return m_bFill; }
			set 
			{
				m_bFill = value;
				Invalidate();
			}
		}

		[ Browsable(true), Category("Special Properties"), DefaultValue(false) ]
		[ Description("Gradient coloring of the trackbar-Choose color 1") ]
		public Color GradientFillColor_1
		{
			get { return m_GradientFillColor_1; }
			set 
			{
				m_GradientFillColor_1 = value;
				Invalidate();
			}
		}

		[ Browsable(true), Category("Special Properties"), DefaultValue(false) ]
		[ Description("Gradient coloring of the trackbar-Choose color 2") ]
		public Color GradientFillColor_2
		{
			get { return m_GradientFillColor_2; }
			set 
			{
				m_GradientFillColor_2 = value;
				Invalidate();
			}
		}

		[ Browsable(true), Category("Special Properties"), DefaultValue(false) ]
		[ Description("Gradient coloring of the trackbar") ]
		public bool UseGradientFillColoring
		{
			get { return m_bUseGradientFillColor; }
			set 
			{
				m_bUseGradientFillColor = value;
				Invalidate();
			}
		}

		[ Browsable(true), Category("Special Properties"), DefaultValue(false) ]
		[ Description("Standard coloring of the trackbar in fill mode") ]
		public Color FillColor
		{
			get { return m_FillColor; }
			set 
			{
				m_FillColor = value; 
				Invalidate();
			}
		}

		#region RALVONO

		/// <summary>
		/// Gets or sets the RALVONOContextMenu associated with the control.
		/// </summary>
		[Description("Gets or sets the RALVONOContextMenu associated with the control.")]
		[Category("Behavior")]
		[DefaultValue("")]
		[Browsable(false)]
		public RALVONOContextMenu RALVONOContextMenu
		{
			get
			{
				return this.m_ContextMenu;
			}
			set
			{
				this.m_ContextMenu = value;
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
		/// A minimum above the current Maximum is silently ignored; on success the pixel step is
		/// recomputed.
		/// </summary>
		[Description(" Sets the Minimum value of range.")]
		[Category("Behavior")]
		[Browsable(true), DefaultValue("0")]
		new public int Minimum
		{
			get { return base.Minimum; }
			set 
			{ 
				if (value <= base.Maximum)
				{
					base.Minimum = value;
					CalcStepSize();
					Invalidate();
				}
			}
		}

		/// <summary>
		/// A maximum below the current Minimum is silently ignored; on success the pixel step is
		/// recomputed.
		/// </summary>
		[Description(" Sets the Maximum value of range.")]
		[Category("Behavior")]
		[Browsable(true), DefaultValue("10")]
		new public int Maximum
		{
			get { return base.Maximum; }
			set 
			{ 
				if (value >= this.Minimum)
				{
					base.Maximum = value;
					CalcStepSize();
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Hides the base Value, so the number lives only in m_Value. It repaints synchronously
		/// with Update before raising ValueChanged, and does both only when the number changes.
		/// </summary>
		new public int Value
		{
			set	
			{	
				if (value != m_Value)
				{
					m_Value = value;
					Invalidate();
					Update();
					if (dj != null)
					{
						dj(this, new EventArgs()); // ValueChanged Event !!!!
					}
				}
			}
			get
			{
				return m_Value;
			}
		}
		
		/// <summary>
		/// Hides the base menu and always returns null; right-click instead shows
		/// RALVONOContextMenu in OnMouseUp.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		new public ContextMenu ContextMenu
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Gets or sets the type of the parent window's host.
		/// </summary>
		[Category("RALVONO Options")]
		[Description("Specifies which type of host the parent window is.")]
		[Browsable(true)]
		[DefaultValue(HostType.ManagedHost)]
		public HostType HostType
		{
			get
			{
				return this.hostType;
			}
			set
			{
				this.hostType = value;
			}
		}

		#endregion

		#region Custom Properties
		[Browsable(false), Category("Behaviour")]
		public bool IsSizeable
		{
			get { return m_bSizeable; }
			set { m_bSizeable = value; }
		}
		
		[Browsable(false), Category("Behaviour")]
		public bool ShowFocus
		{
			get { return m_bShowFocusRect; }
			set { m_bShowFocusRect = value; }
		}

		/// <summary>
		/// Turning this on hides the focus outline and sizes the control around RangeLength.
		/// Turning it off returns to the fixed-thickness layout and shows focus again.
		/// </summary>
		[Browsable(true), Category("Behaviour")]
		public bool UseOptimalSize
		{
			get { return m_bAdaptSizeToRange; }
			set 
			{
				m_bAdaptSizeToRange = value;
				if (value)
				{
					this.ShowFocus = false;
					SetOptimalSize();
				}
				else
				{
					ResizeControl();
					this.ShowFocus = true;
				}
			}
		}

		#endregion
		#endregion

		#region Public Methodes

		/// <summary>
		/// Milliseconds between the checks for the end of a scroll gesture once the first second
		/// has passed.
		/// </summary>
		[Category("RALVONO Options")]
		[DefaultValue(1000)]
		public int UpdateFrequency
		{
			get { return m_nUpdateFrequency; }
			// Values below 1 are raised to 1 ms.
			set { m_nUpdateFrequency = Math.Max(1, value); }
		}

		/// <summary>Stores the information about the observed object.</summary>
		/// <param name="id">Defines the subject of interest.</param>
		/// <remarks>The valueChanged event will be triggered with the stored unique identification and updated within the controls time slice.</remarks>
		public void SetObserver(SubjectID id)
		{
			// Only the first call has any effect. Later calls, even with another id, are ignored
			// because observer is no longer null.
			if (observer == null)
			{
				observer = new Observer();
				observer.UpdateEvent += new ObserverUpdateHandler(this.OnUpdateObserver);

				// one-time registration
				this.observer.Register( id );

				// After registering, the current value is pulled at once through UpdateObserver,
				// so ValueChanged may fire during this call.
				this.valueID = id;

				// update now
				this.UpdateObserver();
			}
				
		}

		#endregion

		#region Protected Methodes
		virtual protected void OnOrientationChanged()
		{}

		protected override void OnCreateControl()
		{
			base.OnCreateControl();
		}

		/// <summary>
		/// Rebuilds the palette, pens and brushes from LMSColor on every paint, so a change of
		/// Enabled shows on the next repaint.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			LMSColor color = new LMSColor(Enabled);
			cAgateGray = color.GetAgateGray();
			cWhite = color.GetWhite();
			cBlackBlue = color.GetBlackBlue();
			cDustyGray = color.GetDustyGray();
			cCoralRed = LMSColor.CoralRed;
			cRedBrown = LMSColor.RedBrown;

			brush = new SolidBrush(BackColor);
			brushDark = new SolidBrush(cBlackBlue);

			penWhite = new Pen(cWhite);
			penGrey = new Pen(cAgateGray);
			penBlack = new Pen(cBlackBlue);
			penGray = new Pen(cDustyGray);
			penCoralRed = new Pen(cCoralRed);
			brushGray = new SolidBrush(cDustyGray);
			brushRedBrown = new SolidBrush(cRedBrown);

			Graphics g = e.Graphics;
			Rectangle rect = ClientRectangle;

			if (TransparentBackround)
			{
				g.FillRectangle(brush, ClientRectangle);
			}

			// The tracker is always re-placed from m_Value, so values set from code or the
			// observer move it on the next paint; the clamping below repeats the one in
			// GetPixelPos.
			m_TrackerPosition = GetPixelPos(m_Value);

			if (Orientation == Orientation.Horizontal) 
			{
				m_TrackerPosition = Math.Min(m_TrackerPosition, m_RectRange.Right);
				m_TrackerPosition = Math.Max(m_TrackerPosition, m_RectRange.Left);
				DrawHorizontal(g);
			} 
			else 
			{
				m_TrackerPosition = Math.Max(m_TrackerPosition, m_RectRange.Top);
				m_TrackerPosition = Math.Min(m_TrackerPosition, m_RectRange.Bottom);
				DrawVertical(g);
			}

			// Base painting runs after the custom drawing; Control.OnPaint raises the Paint event
			// for subscribers.
			base.OnPaint(e);
		}

		/// <summary>
		/// A left click off the tracker jumps the value to the pointer and ends the gesture. A left
		/// click on the tracker starts a drag and remembers the grab offset.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);

			if (e.Button != MouseButtons.Left)
			{
				return;
			}

			// m_RectTracker holds the tracker bounds from the last paint.
			if (!(m_RectTracker.Contains(new Point(e.X, e.Y))) )
			{
				if (Orientation == Orientation.Horizontal)
				{
					Value = (int)GetValue(e.X);
					m_TrackerPosition = GetPixelPos(Value);
				}
				else 
				{
					Value = (int)GetValue(e.Y);
					m_TrackerPosition = GetPixelPos(Value);
				}

				// Windows Forms captures the mouse on button down. Releasing it here means
				// OnMouseMove does not treat the following moves as a drag.
				this.Capture = false;
				offset = 0;
			}
			else 
			{
				m_bMouseDown = true;

				if (Orientation == Orientation.Horizontal)
				{
					// Example: tracker Left 59 and width 10 give centre 64. A press at x 61 gives
					// offset 3, and later moves use x + 3, so the centre stays at the same
					// distance from the pointer.
					int cp = m_RectTracker.Left+m_WidthTracker/2;
					offset = cp - e.X;
				}
				else 
				{
					int cp = m_RectTracker.Top+m_WidthTracker/2;
					// The vertical offset is measured the same way as the horizontal one.
					offset = cp - e.Y;
				}
			}

			this.Invalidate();
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);

			// Outside a drag, every move refreshes the hover flag and sets update. Plain movement
			// over the control therefore also raises Scroll and restarts the end-of-scroll timer.
			m_bMouseOver = false;
			bool update = false;
			if (!m_bMouseDown)
			{
				if (m_RectTracker.Contains(new Point(e.X, e.Y)))
				{
					m_bMouseOver = true;
					update = true;
				}
				else
				{
					m_bMouseOver = false;
					update = true;
				}
			}

			if ( (!this.Capture) && (e.Button != MouseButtons.Left) )
			{
				update = true;
			}

			// recreate tracker_position when clicking to a new position on the slider
			if (Capture) 
			{
				Rectangle rect = ClientRectangle;
			
				if ( Orientation == Orientation.Horizontal) 
				{
					// Past either end of the range the offset is dropped, so the value pins to
					// exactly Minimum or Maximum instead of being shifted by the grab offset.
					if (e.X <= m_RectRange.Left) 
					{
						offset = 0;
					}
					if (e.X >= m_RectRange.Right) 
					{
						offset = 0;
					}

					// GetValue clamps and rounds, and the tracker then snaps to the pixel of that
					// rounded value, so a drag moves it in whole steps.
					Value = (int)GetValue(e.X + offset);
					m_TrackerPosition = GetPixelPos(Value);
				} 
				else 
				{
					if (e.Y <= m_RectRange.Top) 
					{
						offset = 0;
					}
					if (e.Y >= m_RectRange.Bottom) 
					{
						offset = 0;
					}

					Value = (int)GetValue(e.Y + offset);
					m_TrackerPosition = GetPixelPos(Value);
				}

				update = true;
			}

			if( update )
			{
				Invalidate();
				Update();
				SendScrollEvent();
			}
		}
		
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);

			// The right button only opens the custom menu at the pointer; buttons other than left
			// and right are ignored.
			if (e.Button == MouseButtons.Right)
			{
				if (m_ContextMenu != null)
				{
					// Show the shortcut menu.
					m_ContextMenu.Show( this, new Point( e.X, e.Y ) );
				}
				return;
			}
			else if (e.Button != MouseButtons.Left)
			{
				return;
			}
			
			// recreate tracker_position when clicking to a new position on the slider
			if (Orientation == Orientation.Horizontal) 
			{
				if (e.X <= m_RectRange.Left) 
				{
					offset = 0;
				}
				if (e.X >= m_RectRange.Right) 
				{
					offset = 0;
				}

				// The release position sets the value once more, using the same offset rule as a
				// drag.
				Value = (int)GetValue(e.X + offset);
				m_TrackerPosition = GetPixelPos(Value);
			} 
			else 
			{
				if (e.Y <= m_RectRange.Top) 
				{
					offset = 0;
				}
				if (e.Y >= m_RectRange.Bottom) 
				{
					offset = 0;
				}

				Value = (int)GetValue(e.Y + offset);
				m_TrackerPosition = GetPixelPos(Value);
			}

			// Clearing m_bMouseDown lets the next scroll timer tick raise EndScroll.
			if (m_bMouseDown)
			{
				m_bMouseDown = false;
			}

			this.Capture = false;
			this.Invalidate();
		}

		/// <summary>
		/// Matches KeyData exactly, so a key pressed with Shift or Ctrl changes nothing. Example:
		/// Value 9, Maximum 10 and LargeChange 5: PageUp gives 14, which is clamped to 10.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			bool updateValue = false;
			double newValue = this.Value;
			
			// Compute the new value of the track bar based on the key that was
			// pressed.
			if (e.KeyData == Keys.Left | e.KeyData == Keys.Down)
			{
				newValue -= this.SmallChange;
				updateValue = true;
			}
			if (e.KeyData == Keys.Right | e.KeyData == Keys.Up)
			{
				newValue += this.SmallChange;
				updateValue = true;
			}
			if (e.KeyData == Keys.PageUp)
			{
				newValue += this.LargeChange;
				updateValue = true;
			}
			if (e.KeyData == Keys.PageDown)
			{
				newValue -= this.LargeChange;
				updateValue = true;
			}
			if (e.KeyData == Keys.Home)
			{
				newValue = this.Minimum;
				updateValue = true;
			}
			if (e.KeyData == Keys.End)
			{
				newValue = this.Maximum;
				updateValue = true;
			}
			
			if (updateValue)
			{
				// Make sure the new value of the track bar falls within the valid
				// range.
				newValue = Math.Max(this.Minimum, newValue);
				newValue = Math.Min(this.Maximum, newValue);
				this.Value = (int)newValue;
			}
			
			// Repainting and Scroll happen even when no handled key was pressed.
			this.Invalidate();
			SendScrollEvent();
		}

		protected override void OnScroll(EventArgs e)
		{
			base.OnScroll (e);
		}
		
		/// <summary>
		/// Each wheel notification moves one SmallChange, whatever the size of Delta; a Delta of
		/// zero counts as upward.
		/// </summary>
		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel (e);

			double newValue = this.Value;
			// Compute the new value of the track bar based on the mouse wheel
			// scroll direction.
			if (e.Delta < 0)
			{
				newValue -= this.SmallChange;
			}
			else
			{
				newValue += this.SmallChange;
			}

			// Make sure the new value of the track bar falls within the valid
			// range.
			newValue = Math.Max(newValue, this.Minimum);
			newValue = Math.Min(newValue, this.Maximum);

			this.Value = (int)newValue;
			Invalidate();
			Update();
			SendScrollEvent();
		}

		/// <summary>
		/// Unless IsSizeable is set, every resize is overridden by the chosen layout and the
		/// tracker is re-placed.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			if ( !IsSizeable)
			{
				if (m_bAdaptSizeToRange)
				{
					SetOptimalSize();
				}
				else
				{
					ResizeControl();
				}

				// A range with no width or no height is stored as all zeros.
				if (m_RectRange.Width <= 0 || m_RectRange.Height <=0)
				{
					m_RectRange = new Rectangle(0, 0 ,0, 0);
				}				
				m_TrackerPosition = GetPixelPos(Value);
			}
			base.OnResize(e);
		}
		
		private void ResizeControl()
		{			
			if (Orientation == Orientation.Horizontal)
			{
				// Size is set only when it differs. The resize this raises re-enters OnResize,
				// which then finds the thickness already correct and stops.
				if (this.Size.Height != m_HeightControlMax)
				{
					this.Size = new Size(this.Size.Width, m_HeightControlMax);
				}
				// Example: client 200 x 24, tracker width 10 and bar 6. The rectangle starts as
				// (5, 9, 190, 6), and the inflate shrinks it to (10, 9, 180, 6), leaving one
				// tracker width at each end.
				m_RectRange = new Rectangle(m_WidthTracker/2, ((ClientRectangle.Height - m_HeightRange)/2),
					ClientRectangle.Width - m_WidthTracker, m_HeightRange);
				m_RectRange.Inflate(-m_WidthTracker/2, 0);
			}
			else
			{
				if (this.Size.Width != m_HeightControlMax)
				{
					this.Size = new Size(m_HeightControlMax, this.Size.Height);
				}
				m_RectRange = new Rectangle(((ClientRectangle.Width - m_HeightRange)/2), 
					m_WidthTracker/2, m_HeightRange, ClientRectangle.Height - m_WidthTracker);
				m_RectRange.Inflate(0, -m_WidthTracker/2);
			}
		}

		/// <summary>
		/// Builds the control around a range of exactly m_nRangeLength pixels. Example, horizontal:
		/// tick 2, tracker 10 x 10 and bar 6 give height 2 + 10 + 4 = 16 and width 150 + 10 + 1 =
		/// 161, with the range at (5, 2, 150, 6).
		/// </summary>
		protected void SetOptimalSize()
		{
			int controlsHeight = m_LengthTick + m_HeightTracker + (m_HeightTracker - m_HeightRange);
			int controlsWidth = m_LengthTick + m_WidthTracker + (m_WidthTracker - m_HeightRange);
			if (Orientation == Orientation.Horizontal)
			{
				// Size is set only when it differs; otherwise the resize it raises would loop back
				// here through OnResize.
				if (this.Size.Height != controlsHeight || ((m_nRangeLength + m_WidthTracker + 1) != this.Size.Width))
				{
					this.Size = new Size(m_nRangeLength + m_WidthTracker + 1, controlsHeight);
				}
				m_RectRange = new Rectangle(m_WidthTracker/2, m_LengthTick, m_nRangeLength, m_HeightRange);
			}
			else
			{
				if (this.Size.Width != controlsWidth || ((m_nRangeLength + m_HeightTracker + 1) != this.Size.Height))
				{
					this.Size = new Size(controlsWidth, m_nRangeLength + m_HeightTracker + 1);
				}
				m_RectRange = new Rectangle(m_LengthTick, m_WidthTracker/2, m_HeightRange, m_nRangeLength);
			}
		}

		/// <summary>
		/// The order sets the stacking: focus outline and bar first, then ticks, fill and marks,
		/// and the tracker last so it covers them. CalcStepSize runs first because the tick spacing
		/// uses m_fStep.
		/// </summary>
		virtual protected void DrawHorizontal(Graphics g)
		{
			CalcStepSize();
			if (Focused && ShowFocus)
			{
				DrawFocusRect(g, cCoralRed);
			}
			DrawRangeRect(g, brushGray, penBlack);
			DrawHorizontalTicks(g, penBlack);
			DrawFiller(g, m_TrackerPosition);
			DrawCenterMark(g, cBlackBlue);
			DrawMinMaxMarks(g, brushDark);
			DrawHTracker(g, m_TrackerPosition);
		}

		/// <summary>
		/// Same order as DrawHorizontal, but with vertical ticks and the vertical tracker.
		/// </summary>
		virtual protected void DrawVertical(Graphics g)
		{
			CalcStepSize();
			if (Focused && ShowFocus)
			{
				DrawFocusRect(g, cCoralRed);
			}
			DrawRangeRect(g, brushGray, penBlack);
			DrawVerticalTicks(g, penBlack);
			DrawFiller(g, m_TrackerPosition);
			DrawCenterMark(g, cBlackBlue);
			DrawMinMaxMarks(g, brushDark);
			DrawVTracker(g, m_TrackerPosition);
		}

		/// <summary>
		/// Draws small filled triangles at both ends of the range, above it when horizontal and
		/// left of it when vertical. The vertical branch paints with LMSColor.BlackBlue instead of
		/// the brush argument.
		/// </summary>
		virtual protected void DrawMinMaxMarks(Graphics g, Brush brush)
		{
			if (!MinMaxMark)
			{
				return;
			}

			if (Orientation == Orientation.Horizontal)
			{
				int x = m_RectRange.Left-1;
				Point p1 = new Point(x, m_RectRange.Top -1);
				Point p2 = new Point(x+4, m_RectRange.Top -1);
				Point p3 = new Point(x+4, m_RectRange.Top -5);
						
				Point[] pts = {p1,p2,p3};
				g.FillPolygon(brush, pts);


				x = m_RectRange.Right;
				Point p4 = new Point(x, m_RectRange.Top -1);
				Point p5 = new Point(x, m_RectRange.Top -8);
				Point p6 = new Point(x-7, m_RectRange.Top -1);

				Point[] pts1 = {p4,p5,p6};
				g.FillPolygon(brush, pts1);
			}
			else 
			{
				int y = m_RectRange.Bottom + 1;
				Point p1 = new Point(m_RectRange.Left-1, y);
				Point p2 = new Point(m_RectRange.Left-4, y-3);
				Point p3 = new Point(m_RectRange.Left-1, y-3);

				Point[] pts = {p1, p2, p3};
				g.FillPolygon(new SolidBrush(LMSColor.BlackBlue), pts);

				y = m_RectRange.Top;
				Point p4 = new Point(m_RectRange.Left-1, y);
				Point p5 = new Point(m_RectRange.Left-6, y);
				Point p6 = new Point(m_RectRange.Left-1, y+5);

				Point[] pts1 = {p4, p5, p6};
				g.FillPolygon(new SolidBrush(LMSColor.BlackBlue), pts1);
			}
		}

		virtual protected void DrawCenterMark(Graphics g, Color color)
		{
			if (!CenterMark)
			{
				return;
			}

			if (Orientation == Orientation.Horizontal)
			{
				// Example: range Left 10 and width 180 put the tip at x 100 on the bar's top edge.
				int x = m_RectRange.Left + m_RectRange.Width/2;
				
				Point p1 = new Point(x, m_RectRange.Top);
				Point p2 = new Point(x-4, m_RectRange.Top - 4);
				Point p3 = new Point(x+4, m_RectRange.Top - 4);
						
				Point[] pts = {p1,p2,p3};
				g.FillPolygon(new SolidBrush(color), pts, FillMode.Alternate );
			}
			else 
			{
				int y = m_RectRange.Bottom - m_RectRange.Height/2;
				
				Point p1 = new Point(m_RectRange.Left, y);
				Point p2 = new Point(m_RectRange.Left - 4, y+4);
				Point p3 = new Point(m_RectRange.Left - 4, y-4);
						
				Point[] pts = {p1, p2, p3};
				g.FillPolygon(new SolidBrush(color), pts);
			}

		}
	
		/// <summary>
		/// Without gradient, the fill runs from the Minimum end to the tracker: from the left edge
		/// when horizontal, and from the tracker down to the bottom when vertical. With gradient,
		/// the whole bar is filled whatever the tracker position.
		/// </summary>
		virtual protected void DrawFiller(Graphics g, int pos)
		{
			if (!ColorFiller)
			{
				return;
			}

			if (Orientation == Orientation.Horizontal)
			{
				if (pos >= m_RectRange.Left)
				{
					Rectangle position = new Rectangle(m_RectRange.Left + 1, m_RectRange.Y + 1, 
						pos - (m_RectRange.Left + 1), m_RectRange.Height - 2);

					if (m_bUseGradientFillColor)
					{
						position = new Rectangle(m_RectRange.Left + 1, m_RectRange.Y + 1, m_RectRange.Width - 1,
							m_RectRange.Height - 1);

						if (position.Width > 0)
						{
							LinearGradientBrush redGreen = 
								new LinearGradientBrush(position, this.GradientFillColor_1, this.GradientFillColor_2, 
								LinearGradientMode.Horizontal);

							// A solid fill in the first color goes under the gradient; the
							// vertical branch has no such underlay.
							g.FillRectangle(new SolidBrush(GradientFillColor_1), position);
							g.FillRectangle(redGreen, position);
						}
					}
					else
					{
						g.FillRectangle(new SolidBrush(m_FillColor), position);
					}
				}
			}
			else
			{
				if (pos <= m_RectRange.Bottom)
				{
					Rectangle position = new Rectangle(m_RectRange.Left + 1, pos, m_RectRange.Width - 1,
						m_RectRange.Bottom - pos );

					if (m_bUseGradientFillColor)
					{
						position = new Rectangle(m_RectRange.Left + 1, m_RectRange.Y + 1, m_RectRange.Width - 1,
							m_RectRange.Height - 1);

						if (position.Height > 0)
						{
							LinearGradientBrush redGreen = 
								new LinearGradientBrush(position, this.GradientFillColor_1, this.GradientFillColor_2, 
								LinearGradientMode.Vertical);

							g.FillRectangle(redGreen, position);
						}
					}
					else
					{
						g.FillRectangle(new SolidBrush(m_FillColor), position);
					}
				}
			}
		}
		
		/// <summary>
		/// Draws one tick per TickFrequency values, spaced m_fStep * TickFrequency pixels from the
		/// left end. Example: width 180, m_fStep 18 and TickFrequency 1 give 10.0 steps and 11
		/// ticks, at 10, 28, up to 190. Rounding to one decimal first lets 9.96 count as 10, so the
		/// last tick still reaches the right end.
		/// </summary>
		virtual protected void DrawHorizontalTicks(Graphics g, Pen pen)
		{
			double stepSize = m_fStep * TickFrequency;
			double stepCount = m_RectRange.Width / stepSize;
			stepCount = Math.Round(stepCount, 1);
			int newStepCount = (int)(stepCount + 1);

			if (ShowTicks)
			{
				for (int i = 0; i < newStepCount; i++)
				{
					int nPosition = (int)(m_RectRange.Left + i * stepSize); 
					// Positions are clamped so no tick is drawn past the right end.
					nPosition = Math.Min(nPosition, m_RectRange.Right);
					// Ticks above range
					Point startPoint = new Point(nPosition, m_RectRange.Top);
					Point endPoint = new Point(nPosition, m_RectRange.Top - m_LengthTick);
					g.DrawLine(pen, startPoint, endPoint);
				}
			}
		}

		/// <summary>
		/// Counts ticks the same way as the horizontal version, but steps upward from the bottom,
		/// where Minimum sits, and clamps each tick into the range.
		/// </summary>
		virtual protected void DrawVerticalTicks(Graphics g, Pen pen)
		{
			if (!ShowTicks)
			{
				return;
			}

			Pen black = new Pen(LMSColor.BlackBlue, 1);
			double stepSize = m_fStep * TickFrequency;
			double stepCount = m_RectRange.Height / stepSize;
			stepCount = Math.Round(stepCount, 1);
			int newStepCount = (int)(stepCount + 1);
			
			for (int i = 0; i < newStepCount; i++)
			{
				int nPosition = (int)(m_RectRange.Bottom - i * stepSize);
				nPosition = Math.Min(Math.Max(nPosition, m_RectRange.Top), m_RectRange.Bottom);
				// Ticks next to slider
				Point startPoint = new Point(m_RectRange.Left, nPosition);
				Point endPoint = new Point(m_RectRange.Left - m_LengthTick, nPosition);
				g.DrawLine(pen, startPoint, endPoint);
			}
		}

		/// <summary>
		/// When horizontal, outlines the whole control. When vertical, outlines the range grown by
		/// 8 pixels sideways and 4 along its length.
		/// </summary>
		virtual protected void DrawFocusRect(Graphics g, Color color)
		{
			if (Orientation == Orientation.Horizontal)
			{
				Rectangle rect = new Rectangle(0, 0, Width -1, Height -1);
				Draw.RoundedRectangle(g, color, rect, new Size(3,3));
			}
			else
			{
				Rectangle rect = new Rectangle(m_RectRange.X, m_RectRange.Y, m_RectRange.Width, m_RectRange.Height);
				rect.Inflate(8, 4);
				Draw.RoundedRectangle(g, color, rect, new Size(3,3));
			}
		}

		virtual protected void DrawRangeRect(Graphics g, Brush brush, Pen pen)
		{
			if(!m_bUseTransparentBkrRange)
			{
				g.FillRectangle(brush, m_RectRange);
			}
			g.DrawRectangle(pen, m_RectRange.X, m_RectRange.Y, m_RectRange.Width, m_RectRange.Height);
		}

        
		/// <summary>
		/// Draws the tracker as a five-sided arrow pointing up, centred on pos, over a drop shadow,
		/// and stores its bounds in m_RectTracker for hit-testing.
		/// </summary>
		virtual protected void DrawHTracker(Graphics g, int pos)
		{
			// Outer appearence
			int xPos = pos - m_WidthTracker/2;
			m_RectTracker = new Rectangle(
				xPos, 
				 m_RectRange.Top, 
				m_WidthTracker, 
				m_HeightTracker);
			
			//Path for the slider
			Point L1 = new Point(m_RectTracker.Left, m_RectTracker.Bottom);
			Point L2 = new Point(m_RectTracker.Left, m_RectTracker.Bottom- m_RectTracker.Height/2);
			Point L3 = new Point(xPos + m_RectTracker.Width/2, m_RectTracker.Top);
			Point L4 = new Point(m_RectTracker.Right, m_RectTracker.Bottom- m_RectTracker.Height/2);
			Point L5 = new Point(m_RectTracker.Right, m_RectTracker.Bottom);
			Point[] path = {L1, L2, L3, L4, L5, L1};

			// Outer shadow
			GraphicsPath shadowPath = new GraphicsPath();
			shadowPath.AddPolygon(path);
			Shadow shadow = new Shadow(shadowPath, Shadow.ShadowStyle.BottomRight);
			shadow.Enabled = Enabled;
			shadow.Render(g);		

			// Slider Skeleton	
			L2.X += 1;
			// Point is a value type, so path keeps the original corners. These shifts of L2, L3
			// and L4 only move the grey inner lines drawn later.
			L3.Y += 1;
			L4.X -= 1;

			g.SmoothingMode = SmoothingMode.None;

			penWhite.Width = 1.0F;
			g.FillPolygon(brushDark, path);
			g.DrawPolygon(penWhite, path);

			// While hovering or dragging, the body is repainted red-brown over the dark fill.
			if (m_bMouseOver)
			{
				g.FillPolygon(brushRedBrown, path);
				g.DrawPolygon(penWhite, path);
			}

			g.DrawLine(penGrey, L2, L3); 
			g.DrawLine(penGrey, L4, L3); 

			if (m_bMouseDown)
			{
				g.FillPolygon(brushRedBrown, path);
				g.DrawPolygon(penWhite, path);
				
				L1.Y -= 1;
				L5.Y -= 1;
				g.DrawLine(penWhite, L1, L5);
				g.DrawLine(penWhite, L2, L3);
				g.DrawLine(penWhite, L4, L3); 
			}		
		}

		/// <summary>
		/// Counterpart of DrawHTracker for vertical orientation. The point faces left with its tip
		/// at (Left, pos), and the box starts one pixel right of the range's left edge; the same
		/// value-type rule leaves path unchanged by the later shifts.
		/// </summary>
		virtual protected void DrawVTracker(Graphics g, int pos)
		{
			// Outer appearence
			int yPos = pos - m_WidthTracker/2;
			m_RectTracker = new Rectangle(
				m_RectRange.Left+1, 
				yPos, 
				m_WidthTracker, 
				m_HeightTracker);
			
			//Path for the slider
			Point L1 = new Point(m_RectTracker.Right, m_RectTracker.Top);
			Point L2 = new Point(m_RectTracker.Right - m_RectTracker.Height/2, m_RectTracker.Top);
			Point L3 = new Point(m_RectTracker.Left, pos);
			Point L4 = new Point(m_RectTracker.Right - m_RectTracker.Height/2, m_RectTracker.Bottom);
			Point L5 = new Point(m_RectTracker.Right, m_RectTracker.Bottom);
			Point[] path = {L1, L2, L3, L4, L5, L1};

			// Outer shadow
			GraphicsPath shadowPath = new GraphicsPath();
			shadowPath.AddPolygon(path);
			Shadow shadow = new Shadow(shadowPath, Shadow.ShadowStyle.BottomRight);
			shadow.Enabled = Enabled;
			shadow.Render(g);		

			// Slider Skeleton	

			g.SmoothingMode = SmoothingMode.None;

			L2.Y += 1;
			L3.X += 1;
			L4.Y -= 1;

			g.FillPolygon(brushDark, path);
			g.DrawPolygon(penWhite, path);

			if (m_bMouseOver)
			{
				g.FillPolygon(brushRedBrown, path);
				g.DrawPolygon(penWhite, path);
			}

			g.DrawLine(penGrey, L2, L3); 
			g.DrawLine(penGrey, L4, L3); 

			if (m_bMouseDown)
			{
				g.FillPolygon(brushRedBrown, path);
				g.DrawPolygon(penWhite, path);
				
				L1.X -= 1;
				L5.X -= 1;
				g.DrawLine(penWhite, L1, L5);
				g.DrawLine(penWhite, L2, L3);
				g.DrawLine(penWhite, L4, L3); 
			}		
		}

		/// <summary>
		/// Raises Scroll, then StartScroll once per gesture. It then stops and restarts the timer,
		/// which pushes the next tick back by a full interval, so EndScroll can only follow a quiet
		/// period.
		/// </summary>
		protected void SendScrollEvent()
		{
			if( di != null )
			{
				di(this, new System.EventArgs());	// Scroll Event !!!	
			}

			// This bookkeeping runs only when a StartScroll handler is attached. Without one,
			// m_bStartScroll stays false and the interval is not reset to 1000.
			if (!m_bStartScroll && dk != null)
			{
				dk(this, new System.EventArgs());	// Start Scroll Event !!!	

				m_bStartScroll = true;

				// First scroll event time interval
				m_ScrollTimer.Interval = 1000; // millisec
			}

			// restart scroll timer
			m_ScrollTimer.Stop();
			m_ScrollTimer.Start();
		}

		/// <summary>
		/// Computes pixels per unit along the range. Example: range width 180, Minimum 0 and
		/// Maximum 10 give 18. When Maximum is not above Minimum or the client area has no extent,
		/// m_fStep keeps its previous value.
		/// </summary>
		virtual protected void CalcStepSize()
		{			
			try
			{
				if (Orientation == Orientation.Horizontal) 
				{
					if (Maximum > Minimum) 
					{
						if (ClientRectangle.Width > 0)
						{
							m_fStep = (double) m_RectRange.Width / (double) (Maximum - Minimum);
						}
					}
				}
				else 
				{
					if (Maximum > Minimum) 
					{
						if (ClientRectangle.Height > 0)
						{
							m_fStep = (double)(m_RectRange.Height) / (double)(Maximum - Minimum);
						}
					}
				}
			}
			catch
			{ }
		}

		/// <summary>
		/// Inverse of GetPixelPos: divides the pixel distance from the Minimum end by m_fStep,
		/// clamps the result and, with m_bUseInteger, rounds it. Example: x 64 with Left 10 and
		/// step 18 gives 3. Math.Round rounds halves to even by default, so 2.5 becomes 2 and 3.5
		/// becomes 4.
		/// </summary>
		virtual protected double GetValue(int position)
		{
			double val = 0;
			// With an empty or inverted range it writes a line to the console and returns Maximum.
			if (Minimum >= Maximum)
			{
				System.Console.WriteLine("An error occured in Min Max settings !!");
				return Maximum;
			}
			if(Orientation == Orientation.Horizontal) 
			{
				val = Minimum + ((position - m_RectRange.Left) / m_fStep);
			} 
			else 
			{
				// Vertical positions are measured up from the bottom, so higher values sit higher.
				val = Minimum + ((m_RectRange.Bottom - position) / m_fStep);
			}
			val = Math.Max(Minimum, val);
			val = Math.Min(Maximum, val);

			if (m_bUseInteger)
			{
				val = Math.Round(val, 0);
			}
			return val;
		}

		/// <summary>
		/// Maps a value to the pixel of the tracker centre, refreshing m_fStep first. Example:
		/// value 3 with Left 10, Minimum 0 and step 18 gives 64. Results are clamped to the range
		/// ends, so out-of-range values pin the tracker there.
		/// </summary>
		private int GetPixelPos(double val)
		{
			int pos = 0;

			CalcStepSize();
			
			if (Orientation == Orientation.Horizontal) 
			{
				pos = (int)(m_RectRange.Left + ((val - Minimum) * m_fStep));
				pos = Math.Min(Math.Max(m_RectRange.Left, pos), m_RectRange.Right);
			} 
			else 
			{	
				pos = (int)(m_RectRange.Bottom - ((val - Minimum) * m_fStep));
				pos = Math.Max(Math.Min(m_RectRange.Bottom, pos), m_RectRange.Top);
			}
			return pos;
		}

		/// <summary>
		/// The extra Invalidate repaints even when Value did not change.
		/// </summary>
		public void SetPos(int nValue)
		{
			Value = nValue;
			Invalidate();
		}
		#endregion
		#region Eventhandler
		/// <summary>
		/// Assigns the observed value through an int cast to Value, so a change repaints and raises
		/// ValueChanged; without an observer nothing happens.
		/// </summary>
		private void UpdateObserver()
		{
			if ( this.observer != null )
			{
				this.Value= (int) this.observer.GetValue(this.valueID);
				this.Invalidate();
			}
		}




		/// <summary>Handler for observed object event.</summary>
		/// <param name="sender">The event sender.</param>
		/// <param name="e">Observer event arguments.</param>
		/// <remarks>The event handler encapsulates all actions to take when the value of the observed object changes.</remarks>
		private void OnUpdateObserver(object sender, ObserverUpdateArgs e)
		{
			this.UpdateObserver();
		}
		
		/// <summary>
		/// Hooks Resize to a repaint between BeginInit and EndInit of the ISupportInitialize
		/// interface that TrackBar implements.
		/// </summary>
		private void InitializeComponent()
		{
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.Resize += new System.EventHandler(this.RALVONOTrackBar_Resize);
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
		}

		#region Event Handling
		private void RALVONOTrackBar_Resize(object sender, System.EventArgs e)
		{
			Invalidate();
		}
		
		/// <summary>
		/// The first tick comes one interval after the last scroll input. If the left button is
		/// still held, the timer keeps running and checks again later. Otherwise it stops, clears
		/// m_bStartScroll and raises EndScroll.
		/// </summary>
		private void m_ScrollTimer_Tick(object sender, System.EventArgs e)
		{
			// After the first second the end of the gesture is checked every UpdateFrequency ms.
			m_ScrollTimer.Interval = m_nUpdateFrequency;
			if (!m_bMouseDown)
			{
				m_ScrollTimer.Stop();
				m_bStartScroll = false;

				if (dl != null)
				{
					dl(this, new System.EventArgs());		// EndScroll Event !!!	
				}
			}
		}
		#endregion

		#endregion
	}

}
