/*
 * Builds a scrollable grid of CellElement controls, with a column header strip across the top and
 * a row header strip down the left, sized from screen DPI unless set otherwise. Cells live in
 * m_Rows, one ColumnCollection per row, and sit on an inner panel inside a clipping viewport
 * panel. Scrolling moves that inner panel and the matching header to negative offsets. Structural
 * changes (CreateCells, AddRow, AddColumn, RemoveLastRow, RemoveLastColumn, DestroyCells) keep
 * m_Rows, both header element lists and the row and column counts in step, and most of them end by
 * calling SetControlSize and ResizeControlsPanel. ResizeControlsPanel lays out the regions and,
 * through SetScrollParams, decides which scrollbars exist. Cell and header selection events fill
 * m_SelectedItemList according to SelectionMode and are raised again as the grid's own events.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;

using VelmeTro.General;
using VelmeTro.Collections;
using VelmeTro.Win32;
using VelmeTro.GUI;

namespace Quantification.GraphicsObjects
{
	public class GridControl : Control
	{
		/// <summary>
		/// Upper bound for the control's size. OnResize and SetControlSize both clamp to it, and
		/// scrollbars reach whatever no longer fits.
		/// </summary>
		protected Size m_SizeMax = new Size( 200, 100 );
		/// <summary>
		/// Holds every cell and is sized to AllCellsWidth by AllCellsHeight. It is a child of
		/// m_CellRegion, which clips it, so moving it to negative coordinates scrolls the cells.
		/// </summary>
		private MyClientPanel m_ClientAreaPanel;
		/// <summary>
		/// Visible viewport for the cells, placed right of the row header and below the column
		/// header.
		/// </summary>
		private MyClientPanel m_CellRegion;

		protected bool			m_bSmooth;
		protected int			m_nSelectedCol;
		protected int			m_nSelectedRow;
		/// <summary>
		/// Width of the row header strip and the left edge of the cell area. SetDimensions makes it
		/// half the cell width.
		/// </summary>
		protected int			m_Xoffset;
		/// <summary>
		/// Height of the column header strip. SetDimensions makes it one cell height.
		/// </summary>
		protected int			m_Yoffset;
		protected int			m_nCellHeight;
		protected int			m_nCellWidth;
		protected int			m_hsPos;
		protected int			m_vsPos;
		protected int			m_nRowCount;
		protected int			m_nColumnCount;
		protected bool			m_bHasGrid;
		protected bool			m_bUseTooltip;

		/// <summary>
		/// Pixel gap used around and between the regions. Each size formula subtracts it three
		/// times: once for the outer left or top edge, once for the separator line and once for the
		/// far edge.
		/// </summary>
		protected int							m_BorderPadding;
		protected bool							m_ResizableCells = true;
		protected int							m_iCurrentImage;
		/// <summary>
		/// Cells currently selected, in the order they were added. SelectedItemsList exposes this
		/// same list.
		/// </summary>
		protected ArrayList						m_SelectedItemList;

		private MyClientPanel m_YHRegion;
		private MyClientPanel m_XHRegion;
		private LMSHScrollBar	m_HScroll = null;
		private LMSVScrollBar	m_VScroll = null;
		private HeaderControl XHeader;
		private HeaderControl YHeader;
		/// <summary>
		/// Working row while CreateCells builds cells. It is replaced for each row and added to
		/// m_Rows.
		/// </summary>
		private ColumnCollection m_Columns;
		/// <summary>
		/// Row-major cell store: m_Rows[i][j] is the cell at row i, column j, as built by
		/// CreateCells.
		/// </summary>
		private RowCollection m_Rows;
		/// <summary>
		/// Corner above the row headers and left of the column headers. TopLeftText is drawn here,
		/// and ResizeControlsPanel sizes it to m_Xoffset by m_Yoffset.
		/// </summary>
		private Rectangle TopLeftRect = new Rectangle();
		private EGridSelectionMode m_eSelectionMode;

		/// <summary>
		/// Filler square that covers the corner where both scrollbars meet. It exists only while
		/// both bars exist.
		/// </summary>
		protected Control m_BottomRightPanel;

		protected string m_TopLeftText = "";
		protected double m_Value;
		/// <summary>
		/// Set by a cell KeyDown whose only modifier is Control and cleared on any cell KeyUp.
		/// MultiSelect reads it to extend the selection.
		/// </summary>
		protected bool m_bControlKeyDown;

		protected SystemImageList		SysImageList;
		protected ImageList				m_ImageList;
		protected StringFormat			m_TextFormat;

		public event EventHandler CellTextChangedEventHandler;
		public event EventHandler CellSelectionChangedEventHandler;
		public event EventHandler EventColumnIndexChanged;
		public event EventHandler EventRowIndexChanged;

		public GridControl()
		{
			// Double buffering with user painting lets OnPaint draw the border lines and corner
			// text without flicker.
			SetStyle( ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true );

			// m_Rows must exist before SetDimensions runs. The WidthCell and HeightCell setters
			// call ResizeCells, which returns early on an empty m_Rows and so never reaches the
			// header panels that InstallControls creates later.
			m_Rows = new RowCollection();
			m_BorderPadding = 1;
			m_SelectedItemList = new ArrayList();
			m_nRowCount = 0;
			m_nColumnCount = 0;
			m_iCurrentImage = 0;
			TextFormat = new StringFormat();
			TextFormat.Alignment = StringAlignment.Center;
			TextFormat.LineAlignment = StringAlignment.Center;
			m_eSelectionMode = EGridSelectionMode.SingleSelect;
			// The sub-panels are not created yet, so the null checks in OnBackColorChanged skip
			// them on this call.
			this.BackColor = LMSColor.White;
			GridLines = true;
			this.Font = s_SaticFont8Reg;
			// Derives the default cell pitch and the header sizes from the screen DPI.
			SetDimensions();
			InstallControls();
		}

		/// <summary>
		/// Constructs a GridControl with a specified number of rows and columns
		/// </summary>
		/// <param name="nRows"></param>
		/// <param name="nColumns"></param>
		public GridControl( int nRows, int nColumns )
		{
			m_Rows = new RowCollection();
			SetStyle( ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true );
			// Only this constructor enables transparent back colors, and it leaves
			// m_eSelectionMode at its default value instead of SingleSelect.
			SetStyle( ControlStyles.SupportsTransparentBackColor, true );

			m_BorderPadding = 1;
			m_SelectedItemList = new ArrayList();
			m_iCurrentImage = 0;

			m_nRowCount = 0;
			m_nColumnCount = 0;

			TextFormat = new StringFormat();
			TextFormat.Alignment = StringAlignment.Center;
			TextFormat.LineAlignment = StringAlignment.Center;
			GridLines = true;
			this.Font = s_SaticFont8Reg;
			SetDimensions();
			InstallControls();
			// This overload returns without building anything when the requested size equals the
			// current counts. m_nRowCount and m_nColumnCount start at zero above, so the cells are
			// built here unless both arguments are zero.
			CreateCells( nRows, nColumns, "" );
		}

		~GridControl()
		{
		}

		/// <summary>
		/// Sets a cell one logical inch wide and a quarter inch high. At 96 DPI this gives 96 by
		/// 24, so m_Xoffset becomes 48 and m_Yoffset becomes 24.
		/// </summary>
		public void SetDimensions()
		{
			m_bSmooth = false;

			// Reading Handle creates the window handle if it does not exist yet, so this runs a
			// native call while the constructor is still running.
			Graphics g = Graphics.FromHwnd( Handle );
			// Goes through the property setter, which may raise the value to fit SysImageList and
			// then calls ResizeCells.
			WidthCell		= (int)( g.DpiX );
			HeightCell	    = (int)( g.DpiY/4.0f );
			g.Dispose();

			// Read after both setters so the header sizes follow the value that was actually
			// stored. For example, a width of 96 gives m_Xoffset 48.
			m_Xoffset = (int)( m_nCellWidth / 2 );
			m_Yoffset = m_nCellHeight;

		}
		
		/// <summary>
		/// Ocurrs when the size changes.
		/// </summary>
		[ Description( "Occurs when size changes" ),
			Browsable( true ), Category( "Action" )
		]
		public event EventHandler ItemDimensionChangedEventHandler;

		/// <summary>
		/// Method installs with subcontrols and adds them to the parent
		/// </summary>
		private void InstallControls()
		{
			// container panel
			m_ClientAreaPanel = new MyClientPanel();
			// Nests the panels: m_CellRegion clips m_ClientAreaPanel, and each header sits in its
			// own region panel. Scrolling therefore only has to move a child within its parent.
			m_CellRegion	  = new MyClientPanel();
			m_YHRegion		  = new MyClientPanel();
			m_XHRegion		  = new MyClientPanel();

			m_CellRegion.BorderStyle = BorderStyle.None;
			// These sizes are provisional. ResizeControlsPanel recomputes every region once the
			// control is resized or cells are created.
			m_CellRegion.Size = new Size( Width - m_Xoffset, Height - m_Yoffset );
			m_CellRegion.Location = new Point( m_Xoffset, m_Yoffset );
			m_CellRegion.Paint += new PaintEventHandler(m_CellRegion_Paint);

			m_ClientAreaPanel.BorderStyle = BorderStyle.None;
			m_ClientAreaPanel.BackColor = Color.White;
			m_ClientAreaPanel.Location = new Point( 0, 0 );
			m_ClientAreaPanel.Name = "ClientAreaPanel";
			m_ClientAreaPanel.Size = new Size( Width - m_Xoffset, Height - m_Yoffset );
			m_ClientAreaPanel.Paint += new PaintEventHandler(ClientAreaPanel_Paint);
			m_CellRegion.Controls.Add( m_ClientAreaPanel );
			
			this.Controls.Add( m_CellRegion );


			// Both headers use the same handlers, which tell them apart through
			// HeaderControl.HeaderEventArgs.eHeaderType.
			XHeader = new HeaderControl( EnumHeaderType.xHeader );
			XHeader.HeaderItemSelectedEventHandler += new EventHandler (this.OnHeaderItemSelectedEventHandler);
			XHeader.HeaderItemUnSelectedEventHandler += new EventHandler(this.OnHeaderItemUnSelectedEventHandler);
			XHeader.HeaderChangedItemPositionEventHandler += new EventHandler(this.OnChangedHeaderItemPositionEventHandler);
			XHeader.HeaderTextChangedEventHandler += new EventHandler(this.OnHeaderTextChangedEventHandler);
			XHeader.HeaderChangingItemPositionEventHandler += new EventHandler(this.OnChangingHeaderItemPositionEventHandler);
			XHeader.HeaderItemDoubleClickedEventHandler += new EventHandler( this.OnHeaderItemDoubleClickedEventHandler);

			YHeader = new HeaderControl( EnumHeaderType.yHeader );
			YHeader.HeaderItemSelectedEventHandler += new EventHandler(this.OnHeaderItemSelectedEventHandler);
			YHeader.HeaderItemUnSelectedEventHandler += new EventHandler(this.OnHeaderItemUnSelectedEventHandler);
			YHeader.HeaderChangedItemPositionEventHandler += new EventHandler(this.OnChangedHeaderItemPositionEventHandler);
			YHeader.HeaderTextChangedEventHandler += new EventHandler(this.OnHeaderTextChangedEventHandler);
			YHeader.HeaderChangingItemPositionEventHandler += new EventHandler(this.OnChangingHeaderItemPositionEventHandler);
			YHeader.HeaderItemDoubleClickedEventHandler += new EventHandler(this.OnHeaderItemDoubleClickedEventHandler);

			m_Rows.Inserted += new CollectionWithEvents.CollectionChange( m_Rows_Inserted );
			m_Rows.Inserting += new CollectionWithEvents.CollectionChange( m_Rows_Inserting );
			m_Rows.Removed += new CollectionWithEvents.CollectionChange( m_Rows_Removed );
			m_Rows.Removing += new CollectionWithEvents.CollectionChange( m_Rows_Removing );
			m_Rows.Cleared += new CollectionWithEvents.CollectionClear( m_Rows_Cleared );
			m_Rows.Clearing += new CollectionWithEvents.CollectionClear( m_Rows_Clearing );

			// Headers start at their region's origin. The scroll handlers later move them to minus
			// the scrollbar value.
			YHeader.Location = new Point( 0, 0 );
			XHeader.Location = new Point( 0, 0 );

			this.Controls.Add( m_YHRegion );
			this.Controls.Add( m_XHRegion );
			
			m_XHRegion.Controls.Add( XHeader );
			m_YHRegion.Controls.Add( YHeader );

		}

		public void Dispose()
		{
			// Component.Dispose runs Dispose(true) below and suppresses finalization.
			base.Dispose();
		}

		protected override void Dispose( bool disposing )
		{
			// The grid disposes the SystemImageList it was given. ImageList is not disposed here,
			// and child controls are disposed by the base class.
			if( disposing && SystemImageList != null )
			{
				SystemImageList.Dispose();
			}
			base.Dispose( disposing );
		}
		
		/// <summary>
		/// Paint the axis and the rectangle of the clientarea
		/// </summary>
		/// <param name="e"></param>
		protected override void OnPaint( PaintEventArgs e )
		{
			// Draws the outer frame plus two separator lines. With m_Xoffset 48 and padding 1, the
			// vertical line sits at x 49, in the gap between the row header region (x 1 to 48) and
			// the cells, which start at x 50.
			base.OnPaint ( e );

			Graphics g = e.Graphics;

			// paint the rectangle around the client space
			g.DrawRectangle( new Pen( Color.Black ), 0, 0, this.Width - 1, this.Height - 1 );
			// draw the 2 axis for the drawing in the clientarea

			// draw y-axis
			g.DrawLine( new Pen( Color.Black ), new Point( m_Xoffset + m_BorderPadding, 0 ), new Point( m_Xoffset + m_BorderPadding, Bottom ) );
			// draw x-axis
			g.DrawLine( new Pen( Color.Black ), new Point( 0, m_Yoffset + m_BorderPadding ), new Point( Right, m_Yoffset + m_BorderPadding ) );

			// TopLeftText is centered in TopLeftRect using a 10-point font, independent of the
			// control's Font.
			LMSColor clr = new LMSColor( this.Enabled );

			// paint the top left
			StringFormat	textformatTop	= new StringFormat();
			textformatTop.LineAlignment = StringAlignment.Center;
			textformatTop.Alignment		= StringAlignment.Center;

			g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
			g.DrawString( TopLeftText, VelmeTro.General.FontHelper.GetUnivers57Font(10, FontStyle.Regular ),
				new SolidBrush( clr.GetBlack() ), TopLeftRect, textformatTop );
		}

		
		private void ClientAreaPanel_Paint( object sender, PaintEventArgs e )
		{
			Graphics g = e.Graphics;
		}

		/// <summary>
		/// Take over the backcolor of the parent when the parent changes
		/// </summary>
		/// <param name="e"></param>
		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged (e);

			if( this.Parent != null )
			{
				// Assigning BackColor also runs OnBackColorChanged, which recolors the sub-panels.
				this.BackColor = Parent.BackColor;
			}
		}		

		/// <summary>
		/// Take over the backcolor of the parent when the parentcolor changed
		/// </summary>
		/// <param name="e"></param>
		protected override void OnParentBackColorChanged(EventArgs e)
		{
			base.OnParentBackColorChanged (e);

			if( this.Parent != null )
			{
				this.BackColor = Parent.BackColor;
			}
		}

		protected override void OnBackColorChanged(EventArgs e)
		{
			// Whatever the new color, the sub-panels get fixed colors. The control's own BackColor
			// shows only in the padding gaps and around the frame.
			base.OnBackColorChanged (e);

			if( m_ClientAreaPanel != null )
			{
				m_ClientAreaPanel.BackColor = LMSColor.DustyGray;
			}
			if( m_YHRegion != null )
			{
				m_YHRegion.BackColor = LMSColor.DustyGray;
			}
			if( m_XHRegion != null )
			{
				m_XHRegion.BackColor = LMSColor.DustyGray;
			}
			if( m_CellRegion != null )
			{
				m_CellRegion.BackColor = LMSColor.DustyGray;
			}
			if( XHeader != null )
			{
				XHeader.BackColor = LMSColor.BlackBlue;
			}	
			if( YHeader != null )
			{
				YHeader.BackColor = LMSColor.BlackBlue;
			}			
		}

		/// <summary>
		/// Scroll scrollbars when grid gets resized
		/// </summary>
		/// <param name="e"></param>
		protected override void OnResize( EventArgs e )
		{

			// Setting Width or Height inside this handler raises another resize. That nested call
			// finds the size within SizeMax and lays out the panels itself.
			base.OnResize( e );

			
			// clamp size to sizemax
			if( this.Width > SizeMax.Width )
			{
				Width = SizeMax.Width;
			}
			if( this.Height > SizeMax.Height )
			{
				Height = SizeMax.Height;
			}		
			// Layout may add or remove scrollbars, so the scroll offsets are applied again
			// afterwards.
			ResizeControlsPanel();

			if( m_ClientAreaPanel != null )
			{	
				if( m_HScroll != null )
				{
					// For a scroll value of 30, the content moves to x -30, so the column that
					// starts at 30 appears at the viewport's left edge. The column header moves by
					// the same amount to stay aligned.
					m_ClientAreaPanel.Location	= new Point( -m_HScroll.Value, m_ClientAreaPanel.Location.Y  );
					XHeader.Location			= new Point( -m_HScroll.Value, XHeader.Location.Y  );

				}
				if( m_VScroll != null )
				{
					m_ClientAreaPanel.Location	= new Point( m_ClientAreaPanel.Location.X, -m_VScroll.Value  );
					YHeader.Location			= new Point( YHeader.Location.X, -m_VScroll.Value  );

				}
			}
		}

		/// <summary>
		/// Handle horizontal scrolling
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void HScroll_Change( object sender, EventArgs e )
		{
			// Keeps the cell panel and the column header in step. Invalidate followed by Update
			// repaints the frame and corner at once.
			int hsPos = m_HScroll.Value;

			m_ClientAreaPanel.Location = new Point( -hsPos, m_ClientAreaPanel.Location.Y  );
			XHeader.Location = new Point( -hsPos, XHeader.Location.Y  );

			Invalidate();
			Update();

		}

		/// <summary>
		/// Handle vertical scrolling
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void  VScroll_Change( object sender, EventArgs e )
		{
			// Vertical counterpart of HScroll_Change: the cell panel and the row header share the
			// same negative y.
			int vsPos = m_VScroll.Value;

			m_ClientAreaPanel.Location = new Point( m_ClientAreaPanel.Location.X, -vsPos  );
			YHeader.Location = new Point( YHeader.Location.X, -vsPos  );

			Invalidate();
			Update();
		}

		protected override void OnLayout( LayoutEventArgs e )
		{
			base.OnLayout( e );
		}

		protected virtual void RemoveHScrollBar()
		{
			if( this.m_HScroll != null )
			{
				// The field is cleared before the bar is detached and disposed, so code that
				// checks m_HScroll during removal already sees no bar.
				LMSHScrollBar hscroll = m_HScroll;
				m_HScroll = null;

				hscroll.ValueChanged -= new System.EventHandler( HScroll_Change );
				Controls.Remove( hscroll );
				hscroll.Dispose();
				hscroll = null;

				// Without a horizontal bar the content is shown from its left edge, so the offset
				// returns to 0.
				m_ClientAreaPanel.Location = new Point( 0, m_ClientAreaPanel.Location.Y );
				XHeader.Location = new Point( 0, XHeader.Location.Y );
			}
		}

		protected virtual void RemoveVScrollBar()
		{
			if( this.m_VScroll != null )
			{
				LMSVScrollBar vscroll = m_VScroll;
				// As in RemoveHScrollBar, the field is cleared first, and afterwards the content
				// and row header return to y 0.
				m_VScroll = null;
				vscroll.ValueChanged -= new System.EventHandler( VScroll_Change );
				Controls.Remove( vscroll );
				vscroll.Dispose();
				vscroll = null;

				m_ClientAreaPanel.Location = new Point( m_ClientAreaPanel.Location.X, 0 );
				YHeader.Location = new Point( YHeader.Location.X, 0 );
			}
		}

		protected virtual void InsertHScrollBar()
		{
			// Creates the bar once and only attaches it. Position and range come from
			// RecalcHScrollBar.
			if( m_HScroll == null )
			{
				m_HScroll = new LMSHScrollBar();
				m_HScroll.TabStop = false;
				m_HScroll.Height = 16;
				m_HScroll.ValueChanged += new EventHandler( HScroll_Change );
				Controls.Add( m_HScroll );
			}
		}

		protected virtual void InsertVScrollBar()
		{
			if( m_VScroll == null )
			{
				m_VScroll = new LMSVScrollBar();
				m_VScroll.TabStop = false;
				m_VScroll.Width = 16;
				m_VScroll.ValueChanged += new EventHandler( VScroll_Change );
				Controls.Add( m_VScroll );
			}
		}

		/// <summary>
		/// Lays the bar along the bottom border, shortened by the vertical bar's width (held in the
		/// local named height) so the two do not overlap. For AllCellsWidth 400, a cell region 149
		/// wide and a vertical bar 16 wide, this gives Maximum 400, LargeChange 133 and SmallChange
		/// 26.
		/// </summary>
		protected virtual void RecalcHScrollBar()
		{
			if( m_HScroll != null )
			{
				int height = 0;

				if( m_VScroll != null )
				{
					height = m_VScroll.Width;
				}

				m_HScroll.Location = new Point( m_BorderPadding,ClientRectangle.Height - m_HScroll.Height - m_BorderPadding );
				m_HScroll.Width = ClientRectangle.Width - height - 2 * m_BorderPadding;
				m_HScroll.Minimum = 0; 
				m_HScroll.Maximum = Math.Max( 0,	AllCellsWidth );
				// m_CellRegion does not shrink for scrollbars, so the other bar's size is
				// subtracted here. LargeChange never drops below 5.
				m_HScroll.LargeChange = Math.Max(5, m_CellRegion.Width - height );
				m_HScroll.SmallChange = m_HScroll.LargeChange/5;
				m_HScroll.BringToFront();
			}
		}

		/// <summary>
		/// Mirror of RecalcHScrollBar. The local named width holds the horizontal bar's height, and
		/// the bar runs down the right border.
		/// </summary>
		protected virtual void RecalcVScrollBar()
		{
			if( m_VScroll != null )
			{
				int width = 0;

				if( m_HScroll != null )
				{
					width = m_HScroll.Height;
				}

				m_VScroll.Location = new Point( ClientRectangle.Width - m_VScroll.Width - m_BorderPadding ,m_BorderPadding );
				m_VScroll.Height = ClientRectangle.Height - width - 2 * m_BorderPadding;
				m_VScroll.Minimum = 0; 
				m_VScroll.Maximum = Math.Max( 0, AllCellsHeight );
				m_VScroll.LargeChange = Math.Max(5, m_CellRegion.Height - width );
				m_VScroll.SmallChange = m_VScroll.LargeChange/5;
				m_VScroll.BringToFront();
			}
		}

		/// <summary>
		/// Decides which scrollbars exist in two passes. The first pass compares the full control
		/// size with the content size and may add or remove each bar. The second pass uses
		/// DisplayRectangle, which excludes bars already present, and can only add bars.
		/// </summary>
		public void SetScrollParams()
		{
			Size size = this.Size;

			if( (size.Height - m_Yoffset - (3*m_BorderPadding) ) < AllCellsHeight )
			{
				InsertVScrollBar();
			}
			else
			{
				RemoveVScrollBar();
			}

			if( (size.Width - m_Xoffset - (3*m_BorderPadding) ) < AllCellsWidth )
			{
				InsertHScrollBar();
			}
			else
			{
				RemoveHScrollBar();
			}

			// Example: height 100, m_Yoffset 24 and padding 1 leave 73 pixels, so 72 pixels of
			// rows fit and no vertical bar is made in the first pass. If a horizontal bar was
			// added, DisplayRectangle's height becomes 84, leaving 57, and the vertical bar is
			// added here.
			Size s = this.DisplayRectangle.Size;

			if( s.Height - m_Yoffset - (3*m_BorderPadding) < AllCellsHeight )
			{
				InsertVScrollBar();
			}
			if( s.Width - m_Xoffset - (3*m_BorderPadding) < AllCellsWidth )
			{
				InsertHScrollBar();
			}
	
			// The corner filler is only meaningful while both bars exist, so it is removed and
			// disposed as soon as either bar is missing.
			if( m_HScroll == null || m_VScroll == null )
			{
				if( m_BottomRightPanel != null )
				{
					Controls.Remove( m_BottomRightPanel );
					m_BottomRightPanel.Dispose();
					m_BottomRightPanel = null;
				}
			}

			RecalcVScrollBar();
			RecalcHScrollBar();
			
			if( m_HScroll != null && m_VScroll != null )
			{
				if( m_BottomRightPanel == null )
				{
					m_BottomRightPanel = new Panel();

					m_BottomRightPanel.TabStop = false;
					m_BottomRightPanel.BackColor = m_HScroll.BackroundColor;
					Controls.Add( m_BottomRightPanel );

				}
				// The filler starts where the horizontal bar ends and where the vertical bar ends.
				// Both edges lie at client width minus 17 and client height minus 17 with 16-pixel
				// bars and padding 1.
				m_BottomRightPanel.Location = new Point( m_HScroll.Right, m_VScroll.Bottom );
				m_BottomRightPanel.Size = new Size( m_VScroll.Width, m_HScroll.Height );
				m_BottomRightPanel.BringToFront();

			}
		}

		///<summary>
		/// Resize the control panels 
		///</summary>
		private void ResizeControlsPanel()
		{
			// resize text panel

			TopLeftRect.Location = new Point( 0 , 0 );
			// The corner matches the header strips exactly: m_Xoffset wide and m_Yoffset high.
			TopLeftRect.Size = new Size( m_Xoffset, m_Yoffset );

			// resize header panel
			m_YHRegion.Location = new Point( m_BorderPadding , m_Yoffset + (2*m_BorderPadding));
			// Example with a 200 by 100 control, m_Xoffset 48, m_Yoffset 24 and padding 1: the row
			// header region sits at (1,26), the column header region at (50,1), and the cells at
			// (50,26), sized 149 by 73.
			m_XHRegion.Location = new Point( m_Xoffset + (2*m_BorderPadding) ,m_BorderPadding );
			m_CellRegion.Location = new Point( m_Xoffset + (2*m_BorderPadding) ,m_Yoffset + (2*m_BorderPadding) );
			m_CellRegion.Height = this.Height - m_Yoffset - 3*m_BorderPadding;
			// The column header, its region and the viewport share one width, so horizontal
			// offsets line up between them.
			XHeader.Width = m_XHRegion.Width = m_CellRegion.Width = this.Width - m_Xoffset - 3*m_BorderPadding ;
			m_XHRegion.Height = m_Yoffset;
			m_YHRegion.Height = m_CellRegion.Height;
			YHeader.Width = m_YHRegion.Width = m_Xoffset;

			// resize hidden clientarea panel
			m_ClientAreaPanel.Width = AllCellsWidth;
			m_ClientAreaPanel.Height = AllCellsHeight;
			SetScrollParams();

		}

		/// <summary>
		/// Puts every cell and header element back on the uniform pitch m_nCellWidth by
		/// m_nCellHeight, which discards widths or heights set individually. Cells are one pixel
		/// smaller than the pitch, and the gaps show the panel background as grid lines. With pitch
		/// 96, cells are 95 wide at x 0, 96 and 192.
		/// </summary>
		public void ResizeCells()
		{
			int yLoc = 0;
			int xLoc = 0;

			if( m_Rows == null || m_Rows.Count == 0 )
			{
				return;
			}

			// Header lists are indexed by row and column here, so whenever they are not empty they
			// must hold at least m_nRowCount and m_nColumnCount elements.
			for( int i = 0; i < m_nRowCount; i++ )
			{
				yLoc = i * m_nCellHeight;
				ColumnCollection cc = (ColumnCollection)m_Rows[i];

				if( this.YHeader != null )
				{
					if( YHeader.ElementList.Count > 0 )
					{
						CellElement hElem = (CellElement)YHeader.ElementList[i];
						hElem.Location = new Point( 0, yLoc );
						hElem.Size = new Size( m_Xoffset, m_nCellHeight - 1);

					}
				}

				for( int j = 0; j < m_nColumnCount; j++ )
				{
					xLoc = j * m_nCellWidth;
					if( this.XHeader != null )
					{
						if( XHeader.ElementList.Count > 0 )
						{
							CellElement hElem = (CellElement)XHeader.ElementList[j];
							hElem.Location = new Point( xLoc, 0 );
							hElem.Size = new Size( m_nCellWidth - 1, m_Yoffset);
						}
					}

					CellElement cElem = cc[j];
					cElem.Location = new Point( xLoc, yLoc );
					cElem.Size = new Size( m_nCellWidth - 1, m_nCellHeight -1 );
				}
			}
			// The control size follows the new pitch, and then the regions and scrollbars are laid
			// out again.
			SetControlSize();
			ResizeControlsPanel();
		}

		/// <summary>
		/// Method resizes the cells from the given column upwards or downwards
		/// </summary>
		/// <param name="iResizedItem"></param>
		/// <param name="offset"></param>
		/// <param name="ResizedWidth"></param>
		public void ResizeColumnRange( int iResizedItem, int offset, int ResizedWidth )
		{
			if( m_Rows == null || m_Rows.Count == 0 )
			{
				return;
			}
			
			for( int j = 0; j < m_Rows.Count; j++ )
			{
				ColumnCollection cc = (ColumnCollection)m_Rows[j];

				if( offset >= 0 )
				{
					for( int i = iResizedItem; i < cc.Count; i++ )
					{
						CellElement c = cc[i];
						if( i == iResizedItem )
						{
							c.Size = new Size( ResizedWidth, c.Height );
						}
						else
						{
							c.Location = new Point( c.LocationSaved.X + offset, c.Location.Y );
						}
					}
				}
				if( offset < 0 )
				{
					for( int i = cc.Count - 1; i >= iResizedItem; i-- )
					{
						CellElement c = cc[i];
						if( i == iResizedItem )
						{
							c.Size = new Size( ResizedWidth, c.Height );
						}
						else
						{
							c.Location = new Point( c.LocationSaved.X + offset, c.Location.Y );
						}
					}
				}
			}
			SetControlSize();
			ResizeControlsPanel();			
			SetScrollParams();
		}

		/// <summary>
		/// Returns at once when the size is unchanged. With bCleanup true, or when the grid has no
		/// rows or no columns, all cells are rebuilt on the uniform pitch. Otherwise the grid is
		/// changed in place, and only the first matching branch runs: adding rows also adds the
		/// missing columns, but removing rows, adding columns and removing columns each change one
		/// dimension and return.
		/// </summary>
		public void CreateCells( int nRows, int nColumns, string strInitVal, bool bCleanup )
		{
			int cnt = 0;

			if( nRows == m_nRowCount && nColumns == m_nColumnCount )
			{
				return;
			}

			if( bCleanup == true )
			{
				DestroyCells();
			}
			else if( m_nRowCount != 0 && m_nColumnCount != 0 )
			{
				if( nRows > m_nRowCount )
				{
					// Growing from 3 by 4 to 5 by 6 calls AddRow twice and then AddColumn for
					// columns 4 and 5.
					cnt =  nRows - m_nRowCount;
					for( int i = 0; i < cnt; i++ )
					{
						AddRow("");
					}
					for( int i = m_nColumnCount; i < nColumns; i++ )
					{
						AddColumn("");
					}
					return;
				}
				else if( m_nRowCount > nRows )
				{
					cnt = m_nRowCount - nRows;
					for( int i = 0; i < cnt; i++ )
					{
						RemoveLastRow();
					}
					return;
				}
				else if( nColumns > m_nColumnCount )
				{
					cnt =  nColumns - m_nColumnCount;
					int fromTo = m_nColumnCount;
					for( int i = fromTo; i < nColumns; i++ )
					{
						AddColumn("");
					}
					return;
				}
				else if( m_nColumnCount > nColumns )
				{
					cnt = m_nColumnCount - nColumns;
					for( int i = 0; i < cnt; i++ )
					{
						RemoveLastColumn();
					}
					return;
				}
			}

			bool bIndex = false;;
			string   text;

			int xLoc = 0;
			int yLoc = 0;

			m_nRowCount = nRows;
			m_nColumnCount = nColumns;
			
			// An empty or null initial value makes each cell show its own indices, so row 1,
			// column 2 reads "(1;2)".
			if( strInitVal == null || strInitVal.Equals("") )
			{
				bIndex = true;
			}

			CellElement paintElem;

			for( int i = 0; i < nRows; i++ )
			{
				m_Columns = new ColumnCollection();
				yLoc = i * m_nCellHeight;
				// One row header per row, labeled with the row index. Column headers are created
				// only while building row 0, so there is one per column.
				AddHeaderElement( new Size( m_Xoffset, HeightCell - 1 ), i.ToString(), YHeader );

				for( int j = 0; j < nColumns; j++ )
				{
					xLoc = j * m_nCellWidth;

					if( i == 0 )
					{
						AddHeaderElement( new Size( WidthCell -1 , m_Yoffset ), j.ToString(), XHeader );
					}

					if( bIndex == true )
					{
						text = "(" + i + ";" + j + ")";
					}
					else
					{
						text = strInitVal;
					}
					paintElem = new CellElement( i, j, text );
					paintElem.MouseResizeable = this.ResizableCells;
					paintElem.TextFormat = this.TextFormat;
					paintElem.UseTooltip = this.UseTooltips;
					// The same handlers are detached in RemoveLastRow, RemoveLastColumn and
					// DestroyCells before a cell is disposed.
					paintElem.ItemSelectedEventHandler += new EventHandler( this.OnCell_ItemSelectedEventHandler );
					paintElem.ItemUnSelectedEventHandler += new EventHandler( this.OnCell_ItemUnSelectedEventHandler );
					paintElem.TextChanged += new EventHandler(this.OnCell_TextChanged);
					paintElem.SizeChanged += new EventHandler(this.OnCell_SizeChanged);
					paintElem.ItemSaveLocationEventHandler += new EventHandler(this.OnCell_ItemSaveLocationEventHandler);
					paintElem.KeyDown += new KeyEventHandler(OnCell_KeyDown);
					paintElem.KeyUp += new KeyEventHandler(OnCell_KeyUp);

					paintElem.Location = new Point( xLoc, yLoc );
					paintElem.Size = new Size( m_nCellWidth - 1 , m_nCellHeight - 1 );

					m_ClientAreaPanel.Controls.Add( paintElem );
					m_Columns.Add( paintElem );
				}
				m_Rows.Add( m_Columns );
			}

			// ResizeControlsPanel already calls SetScrollParams. Refresh repaints the grid and its
			// children at once.
			SetControlSize();
			ResizeControlsPanel();
			SetScrollParams();
			Refresh();
		}
	
		public void CreateCells( int nRows, int nColumns, string strInitVal )
		{
			// Any change rebuilds the whole grid through DestroyCells, so existing texts and
			// images are lost. New cells start with empty text, unlike the four-argument overload,
			// which labels cells with their indices.
			if( nRows == m_nRowCount && nColumns == m_nColumnCount )
			{
				return;
			}

			DestroyCells();

			int xLoc = 0;
			int yLoc = 0;

			m_nRowCount = nRows;
			m_nColumnCount = nColumns;

			for( int i = 0; i < nRows; i++ )
			{
				m_Columns = new ColumnCollection();

				yLoc = i * m_nCellHeight;
				AddHeaderElement( new Size( m_Xoffset, HeightCell - 1 ), i.ToString(), YHeader );

				for( int j = 0; j < nColumns; j++ )
				{
					xLoc = j * m_nCellWidth;

					if( i == 0 )
					{
						AddHeaderElement( new Size( WidthCell -1 , m_Yoffset ), j.ToString(), XHeader );
					}

					CellElement paintElem = new CellElement( i, j, "" );
					paintElem.MouseResizeable = this.ResizableCells;
					paintElem.TextFormat = this.TextFormat;
					paintElem.UseTooltip = this.UseTooltips;
					paintElem.ItemSelectedEventHandler += new EventHandler( this.OnCell_ItemSelectedEventHandler );
					paintElem.ItemUnSelectedEventHandler += new EventHandler( this.OnCell_ItemUnSelectedEventHandler );
					paintElem.TextChanged += new EventHandler(this.OnCell_TextChanged);
					paintElem.SizeChanged += new EventHandler(this.OnCell_SizeChanged);
					paintElem.ItemSaveLocationEventHandler += new EventHandler(this.OnCell_ItemSaveLocationEventHandler);
					paintElem.KeyDown += new KeyEventHandler(OnCell_KeyDown);
					paintElem.KeyUp += new KeyEventHandler(OnCell_KeyUp);

					paintElem.Location = new Point( xLoc, yLoc );
					paintElem.Size = new Size( m_nCellWidth - 1 , m_nCellHeight - 1 );

					m_ClientAreaPanel.Controls.Add( paintElem );
					m_Columns.Add( paintElem );
				}
				m_Rows.Add( m_Columns );

			}

			SetControlSize();
			ResizeControlsPanel();
			SetScrollParams();
			Refresh();
		}

		/// <summary>
		/// Natural size is three paddings, plus the header, plus pitch times count, in each
		/// direction, clamped to SizeMax. With 96 by 24 cells, 3 columns and 2 rows: width 3+48+288
		/// = 339, clamped to 200, and height 3+24+48 = 75. Setting Size raises OnResize, which lays
		/// the regions out again.
		/// </summary>
		private void SetControlSize()
		{
			int w = 0;
			int h = 0;

			w = 3* m_BorderPadding + m_Xoffset + (m_nCellWidth * m_nColumnCount);
			h = 3* m_BorderPadding + m_Yoffset + (m_nCellHeight * m_nRowCount);

			w = System.Math.Min( w, SizeMax.Width );
			h = System.Math.Min( h, SizeMax.Height );
			
			this.Size =new Size( w, h );
		}

		/// <summary>
		/// Scans every cell and matches on the indices each cell stores, not on its position in
		/// m_Rows. It returns the first match or null, at a cost proportional to the number of
		/// cells.
		/// </summary>
		public ICellElement GetCellControl( int iRow, int iCol )
		{
			if( m_Rows.Count == 0 )
				return null;

			for( int i = 0; i < m_Rows.Count; i++ )
			{
				ColumnCollection cc = m_Rows[i];

				for( int j = 0; j < cc.Count; j++ )
				{
					
					CellElement c = cc[j];

					if( iRow.Equals( c.RowIndex ) && iCol.Equals( c.ColumnIndex ) && c != null )
					{
						return c;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Returns false when no cell carries these indices. The cell's TextChanged subscription
		/// forwards a text change to CellTextChangedEventHandler through OnCell_TextChanged.
		/// </summary>
		public bool SetTextAt( int iRow, int iCol, string text )
		{
			bool ret = true;
			CellElement c = (CellElement)GetCellControl( iRow, iCol );

			if( c != null )
			{
				c.Text = text;
				c.Invalidate();
				c.Update();
			}
			else
			{
				ret = false;
			}

			return ret;
		}

		/// <summary>
		/// On false, text keeps the value the caller passed in.
		/// </summary>
		public bool GetTextAt( int iRow, int iCol, ref string text )
		{
			bool ret = true;
			CellElement c = (CellElement)GetCellControl( iRow, iCol );

			if( c != null )
			{
				text = c.Text;
			}
			else
			{
				ret = false;
			}
			return ret;
		}

		/// <summary>
		/// ImageList must not be null here: Images is read without a check. The image index cycles
		/// around, for example 0, 1, 2, 0 with three images.
		/// </summary>
		public void DisplayNextImageAt( int iCol, int iRow )
		{
			// m_iCurrentImage is shared by the whole grid, so the cycle continues across cells,
			// and the first call after construction shows index 1. Parameters arrive column first
			// and are handed to SetImageAt in its row-first order.
			if( !ImageList.Images.Empty )
			{
				if( m_iCurrentImage < ( ImageList.Images.Count - 1 ) )
				{
					m_iCurrentImage++;
				}
				else
				{
					m_iCurrentImage = 0;
				}
				SetImageAt( iRow, iCol, m_iCurrentImage );
			}
		}

		/// <summary>
		/// Returns true only when the cell exists, an ImageList is set and imageIndex lies within
		/// it. Refresh then repaints the whole grid.
		/// </summary>
		public bool SetImageAt( int iRow, int iCol, int imageIndex )
		{
			CellElement c = (CellElement)GetCellControl( iRow, iCol );

			if( c != null )
			{
				if( this.ImageList != null )
				{
					if( this.ImageList.Images.Count > 0 )
					{
						if( imageIndex >= 0 && imageIndex < ImageList.Images.Count )
						{
							c.IconImage = (Bitmap)ImageList.Images[imageIndex];
							Refresh();
							return true;
						}
						return false;
					}
					return false;
				}
				return false;
			}
			return false;
		}

		/// <summary>
		/// Appends one row below the last one. With no columns it calls AddColumn instead, which
		/// needs at least one row, so on an empty grid nothing is added.
		/// </summary>
		public void AddRow( System.String strInitVal )
		{
			int yLoc = 0;

			if( m_Rows != null )
			{
				if( m_nColumnCount == 0 )
				{
					AddColumn(strInitVal);
					return;
				}
				ColumnCollection cc = new ColumnCollection();
				int y = m_nRowCount;
				AddHeaderElement( new Size( m_Xoffset, m_nCellHeight - 1), y.ToString(), YHeader );

				// The new row's y comes from the row header element just appended, so the cells
				// line up with wherever the header places it.
				CellElement lastYHeader = (CellElement)YHeader.ElementList[ YHeader.ElementList.Count - 1 ];
				Point loc = lastYHeader.Location;
				yLoc = loc.Y;
				yLoc = lastYHeader.Top;
				
				// Cells copy their x and width from the column headers, so one column header is
				// needed per column. Otherwise no cells are created for the new row.
				if( XHeader.ElementList.Count != m_nColumnCount )
				{
					return;
				}
				for(int i=0; i < m_nColumnCount; i++ )
				{
					CellElement xHeader = (CellElement)XHeader.ElementList[i];
					// The new row's index is the old row count. m_nRowCount is then taken from
					// m_Rows.Count.
					CellElement paintElem = new CellElement( m_nRowCount, i, strInitVal );
					paintElem.MouseResizeable = this.ResizableCells;
					paintElem.TextFormat = this.TextFormat;
					paintElem.UseTooltip = this.UseTooltips;

					paintElem.ItemSelectedEventHandler += new EventHandler(this.OnCell_ItemSelectedEventHandler);
					paintElem.ItemUnSelectedEventHandler += new EventHandler(this.OnCell_ItemUnSelectedEventHandler);				
					paintElem.ItemSaveLocationEventHandler += new EventHandler(this.OnCell_ItemSaveLocationEventHandler);
					paintElem.TextChanged += new EventHandler(this.OnCell_TextChanged);
					paintElem.SizeChanged += new EventHandler(this.OnCell_SizeChanged);
					paintElem.KeyDown += new KeyEventHandler(OnCell_KeyDown);
					paintElem.KeyUp += new KeyEventHandler(OnCell_KeyUp);

					paintElem.Location = new Point( xHeader.Location.X, yLoc );
					paintElem.Size = new Size( xHeader.Width, m_nCellHeight - 1 );
					m_ClientAreaPanel.Controls.Add( paintElem );

					cc.Add( paintElem );
				}

				m_Rows.Add( cc );
				m_nRowCount = m_Rows.Count;
				SetControlSize();
				ResizeControlsPanel();
				Refresh();

			}
		}

		public void AddRow( System.String strInitVal, int nColumns )
		{
			int yLoc = 0;

			if( m_Rows != null )
			{
				if( m_nColumnCount == 0 )
				{
					AddColumn(strInitVal);
					return;
				}
				ColumnCollection cc = new ColumnCollection();
				int y = m_nRowCount;
				AddHeaderElement( new Size( m_Xoffset, m_nCellHeight - 1), y.ToString(), YHeader );

				CellElement lastYHeader = (CellElement)YHeader.ElementList[ YHeader.ElementList.Count - 1 ];
				Point loc = lastYHeader.Location;
				yLoc = loc.Y;
				yLoc = lastYHeader.Top;
				
				if( XHeader.ElementList.Count != m_nColumnCount )
				{
					return;
				}
				for(int i= m_nColumnCount; i < nColumns; i++ )
				{
					CellElement xHeader = (CellElement)XHeader.ElementList[i];
					CellElement paintElem = new CellElement( m_nRowCount, i, strInitVal );
					paintElem.MouseResizeable = this.ResizableCells;
					paintElem.TextFormat = this.TextFormat;
					paintElem.UseTooltip = this.UseTooltips;

					paintElem.ItemSelectedEventHandler += new EventHandler(this.OnCell_ItemSelectedEventHandler);
					paintElem.ItemUnSelectedEventHandler += new EventHandler(this.OnCell_ItemUnSelectedEventHandler);				
					paintElem.ItemSaveLocationEventHandler += new EventHandler(this.OnCell_ItemSaveLocationEventHandler);
					paintElem.TextChanged += new EventHandler(this.OnCell_TextChanged);
					paintElem.SizeChanged += new EventHandler(this.OnCell_SizeChanged);
					paintElem.KeyDown += new KeyEventHandler(OnCell_KeyDown);
					paintElem.KeyUp += new KeyEventHandler(OnCell_KeyUp);

					paintElem.Location = new Point( xHeader.Location.X, yLoc );
					paintElem.Size = new Size( xHeader.Width, m_nCellHeight - 1 );
					m_ClientAreaPanel.Controls.Add( paintElem );

					cc.Add( paintElem );
				}

				m_Rows.Add( cc );
				m_nRowCount = m_Rows.Count;
				SetControlSize();
				ResizeControlsPanel();
				Refresh();

			}
		}
		
		/// <summary>
		/// Empties the last row from its front, detaching handlers before each cell is disposed so
		/// a disposed cell cannot call back into the grid. Then its row header and the row entry
		/// go, and the count is updated.
		/// </summary>
		public void RemoveLastRow()
		{
			if( m_Rows != null )
			{
				if( m_Rows.Count > 0 )
				{
					ColumnCollection cc = (ColumnCollection)m_Rows[( m_Rows.Count - 1 )];

					while( cc.Count > 0 )
					{
						CellElement c = cc[0];

						c.ItemSelectedEventHandler -= new EventHandler(this.OnCell_ItemSelectedEventHandler);
						c.ItemUnSelectedEventHandler -= new EventHandler(this.OnCell_ItemUnSelectedEventHandler);						
						c.TextChanged -= new EventHandler(this.OnCell_TextChanged);
						c.SizeChanged -= new EventHandler(this.OnCell_SizeChanged);
						c.ItemSaveLocationEventHandler -= new EventHandler(this.OnCell_ItemSaveLocationEventHandler);
						c.KeyDown -= new KeyEventHandler(OnCell_KeyDown);
						c.KeyUp -= new KeyEventHandler(OnCell_KeyUp);

						cc.Remove( c );
						m_ClientAreaPanel.Controls.Remove( c );
						c.Dispose();						
					}
					RemoveHeaderElement((m_Rows.Count - 1), YHeader );
					m_Rows.Remove ( cc );
					m_nRowCount = m_Rows.Count;
					SetControlSize();
					ResizeControlsPanel();

					// Vertical scrolling starts again at the top: the cell panel and the row
					// header return to y 0.
					m_ClientAreaPanel.Location = new Point( m_ClientAreaPanel.Location.X, 0 );
					YHeader.Location = new Point( YHeader.Location.X, 0 );
					Refresh();
				}
			}
		}
		
		/// <summary>
		/// Appends a column to every row. This needs at least one row, and on an empty grid it only
		/// lays the control out again.
		/// </summary>
		public void AddColumn( System.String strInitVal )
		{
			int xLoc = 0;
			if( m_Rows != null && m_Rows.Count > 0 )
			{
				AddHeaderElement( new Size( WidthCell - 1, m_Yoffset ), m_nColumnCount.ToString(), XHeader );

				// The new column's x comes from the column header element just appended.
				CellElement lastXHeader = (CellElement)XHeader.ElementList[ XHeader.ElementList.Count -1 ];
				Point loc= lastXHeader.Location;
				xLoc = loc.X;
				xLoc = lastXHeader.Left;

				for( int i=0; i < m_Rows.Count; i++ )
				{
					ColumnCollection cc = (ColumnCollection)m_Rows[i];
					// Each new cell takes its y and height from the row header at the same index,
					// so rows resized through the header keep their height.
					CellElement c= (CellElement)YHeader.ElementList[ i ];
					CellElement paintElem = new CellElement( i, m_nColumnCount, strInitVal );
					paintElem.MouseResizeable = this.ResizableCells;
					paintElem.TextFormat = this.TextFormat;
					paintElem.UseTooltip = this.UseTooltips;

					paintElem.ItemSelectedEventHandler += new EventHandler(this.OnCell_ItemSelectedEventHandler);
					paintElem.ItemUnSelectedEventHandler += new EventHandler(this.OnCell_ItemUnSelectedEventHandler);				
					paintElem.ItemSaveLocationEventHandler += new EventHandler(this.OnCell_ItemSaveLocationEventHandler);
					paintElem.TextChanged += new EventHandler(this.OnCell_TextChanged);
					paintElem.SizeChanged += new EventHandler(this.OnCell_SizeChanged);
					paintElem.KeyDown += new KeyEventHandler(OnCell_KeyDown);
					paintElem.KeyUp += new KeyEventHandler(OnCell_KeyUp);

					paintElem.Location = new Point( xLoc, c.Location.Y );
					paintElem.Size = new Size( WidthCell - 1, c.Height );
					m_ClientAreaPanel.Controls.Add( paintElem );
					cc.Add( paintElem );
				}
				// Incremented after the loop so every new cell received the old count as its
				// column index.
				m_nColumnCount++;
			}
			SetControlSize();
			ResizeControlsPanel();
			Refresh();
		}

		public void RemoveLastColumn()
		{
			if( m_Rows != null )
			{
				for( int j=0; j < m_Rows.Count; j++ )
				{
					ColumnCollection cc = (ColumnCollection)m_Rows[j];

					// Rows already empty are skipped. The header element and the count still drop
					// by one.
					if( cc.Count >= 1 )
					{
						CellElement c = cc[(cc.Count - 1)];

						c.ItemSelectedEventHandler -= new EventHandler(this.OnCell_ItemSelectedEventHandler);
						c.ItemUnSelectedEventHandler -= new EventHandler(this.OnCell_ItemUnSelectedEventHandler);						
						c.TextChanged -= new EventHandler(this.OnCell_TextChanged);
						c.SizeChanged -= new EventHandler(this.OnCell_SizeChanged);
						c.ItemSaveLocationEventHandler -= new EventHandler(this.OnCell_ItemSaveLocationEventHandler);
						c.KeyDown -= new KeyEventHandler(OnCell_KeyDown);
						c.KeyUp -= new KeyEventHandler(OnCell_KeyUp);

						cc.Remove( c );
						m_ClientAreaPanel.Controls.Remove( c );
						c.Dispose();						
					}
				}
				RemoveHeaderElement( (m_nColumnCount - 1), XHeader);
				m_nColumnCount--;

			}
			SetControlSize();
			ResizeControlsPanel();

			// Horizontal scrolling starts again at the left.
			m_ClientAreaPanel.Location = new Point( 0, m_ClientAreaPanel.Location.Y );
			XHeader.Location = new Point( 0, XHeader.Location.Y );
			Refresh();
		}

		/// <summary>
		/// Tears down every cell with its handlers, empties m_Rows, resets both counts to zero, and
		/// then removes header elements from the end of each list. The counts at zero let a
		/// following CreateCells rebuild from scratch. Refresh runs only if something was removed.
		/// </summary>
		public void DestroyCells()
		{
			bool bInvalidate = false;
			if( m_Rows != null )
			{
				while( m_Rows.Count != 0 )
				{
					ColumnCollection cc = (ColumnCollection)m_Rows[0];

					while( cc.Count != 0 )
					{
						CellElement c = (CellElement)cc[0];
						
						c.ItemSelectedEventHandler -= new EventHandler(this.OnCell_ItemSelectedEventHandler);
						c.ItemUnSelectedEventHandler -= new EventHandler(this.OnCell_ItemUnSelectedEventHandler);						
						c.TextChanged -= new EventHandler(this.OnCell_TextChanged);
						c.SizeChanged -= new EventHandler(this.OnCell_SizeChanged);
						c.ItemSaveLocationEventHandler -= new EventHandler(this.OnCell_ItemSaveLocationEventHandler);
						c.KeyDown -= new KeyEventHandler(OnCell_KeyDown);
						c.KeyUp -= new KeyEventHandler(OnCell_KeyUp);

						cc.Remove( c );
						m_ClientAreaPanel.Controls.Remove( c );
						c.Dispose();
						bInvalidate = true;
					}
					m_Rows.Remove( cc );
					cc.Clear();
				}
				m_Rows.Clear();
				m_nRowCount = 0;
				m_nColumnCount = 0;
			}

			int i=0;
			if( XHeader != null )
			{
				i = XHeader.ElementList.Count - 1;
				while( XHeader.ElementList.Count != 0 )
				{
					if( i >= 0 )
					{
						CellElement hElem = XHeader.RemoveAt( i );
						if( hElem != null )
						{
							hElem.Dispose();
							bInvalidate = true;
						}
					}
					// The index is taken again from the list's current count on each pass, so the
					// loop works from the last element down until the list is empty.
					i = XHeader.ElementList.Count - 1;
				}
			}
			if( YHeader != null )
			{
				i = YHeader.ElementList.Count - 1;
				while( YHeader.ElementList.Count != 0 )
				{
					if( i >= 0 )
					{
						CellElement hElem = YHeader.RemoveAt( i );
						if( hElem != null )
						{
							hElem.Dispose();
							bInvalidate = true;
						}
					}
					i = YHeader.ElementList.Count - 1;
				}
			}
			if( bInvalidate == true )
			{
				Refresh();
			}
		}

		/// <summary>
		/// Returns one cell per non-empty row, in row order. iCol must be a valid index in every
		/// such row.
		/// </summary>
		public ArrayList GetColumnElements( int iCol )
		{
			ArrayList colEle = new ArrayList();

			if( m_Rows != null  && m_Rows.Count > 0)
			{
				for( int i=0; i < m_Rows.Count; i++ )
				{
					ColumnCollection cc = (ColumnCollection)m_Rows[i];

					if( cc.Count > 0 )
					{
						CellElement c = cc[ iCol ];
						colEle.Add( c );
					}
				}
			}
			return colEle;
		}

		/// <summary>
		/// Returns the row's cells in column order. iRow must be a valid index into m_Rows.
		/// </summary>
		public ArrayList GetRowElements( int iRow )
		{
			ArrayList rowEle = new ArrayList();

			if( m_Rows != null && m_Rows.Count > 0 )
			{
				ColumnCollection cc = (ColumnCollection)m_Rows[ iRow ];

				if( cc.Count > 0 )
				{
					for( int i=0; i < cc.Count; i++ )
					{
						CellElement c = cc[ i ];
						rowEle.Add( c );
					}
				}

			}

			return rowEle;
		}

		public void SetHeaderText_X( int index, string htext )
		{
			XHeader.SetTextAt( index, htext );
		}
		
		public void SetHeaderText_Y( int index, string htext )
		{
			YHeader.SetTextAt( index, htext );			
		}

		public void GetHeaderText_X( int index, ref string htext )
		{
			XHeader.GetTextAt( index, ref htext );
		}
		
		public void GetHeaderText_Y( int index, ref string htext )
		{
			YHeader.GetTextAt( index, ref htext );			
		}

		/// <summary>
		/// Only the column header element changes here. SetControlSize then computes the size from
		/// the uniform pitch, which this call does not touch.
		/// </summary>
		public void SetColumnWidth( int index, int width )
		{
			CellElement cell = (CellElement)XHeader.ElementList [ index ];
			cell.WidthCell = width;

			SetControlSize();
			Refresh();
		}

		public void SetRowHeight( int index, int height )
		{
			CellElement cell = (CellElement)YHeader.ElementList [ index ];
			cell.HeightCell = height;

			SetControlSize();
			Refresh();
		}

		/// <summary>
		/// Copies Strings[i] into column iCol of row i. The list must hold exactly one string per
		/// row, or nothing is written.
		/// </summary>
		private void SetColumnElements( int iCol, ArrayList Strings )
		{
			if( m_Rows.Count != Strings.Count )
				return;

			if( m_Rows != null && m_Rows.Count > 0 )
			{
				for( int i = 0; i < m_Rows.Count; i++ )
				{
					ColumnCollection cc = m_Rows[ i ];

					if( cc.Count > 0 )
					{
						string txt = (string)Strings[ i ];
						CellElement c = cc[ iCol ];
				
						c.Text = txt;
					}
				}
			}
		}

		/// <summary>
		/// Builds a header element with the current ResizableCells, TextFormat and UseTooltips. The
		/// Header argument is only checked for its type, and the element is added to the XHeader or
		/// YHeader field to match.
		/// </summary>
		private void AddHeaderElement( Size size, string text, HeaderControl Header )
		{
			CellElement e = new CellElement();
			e.MouseResizeable = this.ResizableCells;
			e.IsHeaderElement = true;
			e.TextFormat = this.TextFormat;
			e.UseTooltip = this.UseTooltips;
			e.Text = text;
			e.Size = size;
		
			if( Header.HeaderType == EnumHeaderType.xHeader )
			{
				e.HeaderType = EnumHeaderType.xHeader;
				XHeader.Add( e );
			}
			else if( Header.HeaderType == EnumHeaderType.yHeader )
			{
				e.HeaderType = EnumHeaderType.yHeader;
				YHeader.Add( e );
			}
			Invalidate();
			Update();
		}
		
		/// <summary>
		/// Removes by index from the header of the matching type and disposes the element it
		/// returns.
		/// </summary>
		private void RemoveHeaderElement( int index, HeaderControl Header )
		{
			CellElement hElem = null;
			
			if( Header.HeaderType == EnumHeaderType.xHeader )
			{
				hElem = XHeader.RemoveAt( index );
			}
			else if( Header.HeaderType == EnumHeaderType.yHeader )
			{
				hElem = YHeader.RemoveAt( index );
			}
			if( hElem != null )
			{
				hElem.Dispose();
			}
			Invalidate();
			Update();
		}

		/// <summary>
		/// Deselects and drops each listed cell, then raises CellSelectionChangedEventHandler even
		/// if the list was already empty.
		/// </summary>
		private void ClearSelectedItemList()
		{
			while( m_SelectedItemList.Count > 0 )
			{
				CellElement c = (CellElement)m_SelectedItemList[0];
				c.Selected = false;
				m_SelectedItemList.Remove( c );
			}
			UpdateSelection();
		}

		/// <summary>
		/// After a column header moves or resizes, moves every cell from column iStartResize onward
		/// to its header's x and width. Nothing is changed if the row count differs from the row
		/// header count, and a row whose cell count differs from the column header count stops the
		/// pass.
		/// </summary>
		private void RepositionCells_X( int iStartResize )
		{

			if( m_Rows.Count != YHeader.ElementList.Count )
				return;

			for( int i=0; i < m_Rows.Count; i++ )
			{
				ColumnCollection cc = (ColumnCollection)m_Rows[i];

				if( cc.Count != XHeader.ElementList.Count )
					return;

				for( int j = iStartResize; j < cc.Count; j++ )
				{
					CellElement c = cc[j];
					CellElement hElem = (CellElement)XHeader.ElementList[j];
					c.Location = new Point( hElem.Location.X, c.Location.Y );
					c.Width = hElem.Width;
					
				}
			}
			ResizeControlsPanel();
		}

		/// <summary>
		/// Row version of RepositionCells_X: rows from iStartResize take their row header's y and
		/// height.
		/// </summary>
		private void RepositionCells_Y( int iStartResize )
		{
			if( m_Rows.Count != YHeader.ElementList.Count )
				return;

			for( int i= iStartResize; i < m_Rows.Count; i++ )
			{
				ColumnCollection cc = (ColumnCollection)m_Rows[i];
				CellElement hElem = (CellElement)YHeader.ElementList[i];

				for( int j = 0; j < cc.Count; j++ )
				{
					CellElement c = cc[j];
					c.Location = new Point( c.Location.X, hElem.Location.Y );
					c.Height = hElem.Height;
				}
			}
			ResizeControlsPanel();

		}

		/// <summary>
		/// Replaces the selection with row iRow: the previous row header is unhighlighted, the new
		/// one highlighted, and the row's cells are listed as selected only when bSelect is true.
		/// iRow must be a valid row index, because m_Rows is indexed without a range check.
		/// </summary>
		public void SetRowSelectedState( int iRow, bool bSelect )
		{
			if( m_Rows != null && m_Rows.Count > 0 )
			{
				ClearSelectedItemList();
				if( iRow >= 0 && iRow < YHeader.ElementList.Count )
				{
					if( m_nSelectedRow >= 0 && m_nSelectedRow < YHeader.ElementList.Count )
					{
						CellElement eLast = (CellElement)YHeader.ElementList[ m_nSelectedRow ];
						eLast.Selected = false;
					}
					CellElement e = (CellElement)YHeader.ElementList[ iRow ];
					e.Selected = true;
				}
				m_nSelectedRow = iRow;

				ColumnCollection cc = (ColumnCollection)m_Rows[ iRow ];

				if( cc.Count > 0 )
				{
					for( int i = 0; i < cc.Count; i++ )
					{
						CellElement c = cc[ i ];
						if( bSelect == true )
						{
							m_SelectedItemList.Add( c );
							c.Selected = true;
						}
					}
				}
				UpdateSelection();
			}
		}

		/// <summary>
		/// Replaces the selection with column iCol. Column headers are not highlighted here, and
		/// m_nSelectedCol is stored only when some row has cells.
		/// </summary>
		public void SetColumnSelectedState( int iCol, bool bSelect )
		{
			if( m_Rows != null && m_Rows.Count > 0 )
			{
				ClearSelectedItemList();

				for( int irow=0; irow < m_Rows.Count; irow++ )
				{
					ColumnCollection cc = (ColumnCollection)m_Rows[irow];

					if( cc.Count > 0 )
					{
						m_nSelectedCol = iCol;

						CellElement c = cc[ iCol ];
						if( bSelect == true )
						{
							c.Selected = true;
							m_SelectedItemList.Add( c );
						}

					}
				}
				UpdateSelection();
			}
		}

		private void UpdateSelection()
		{
			if( CellSelectionChangedEventHandler != null )
			{
				CellSelectionChangedEventHandler( this, null );
			}
		}
	
		private void OnCell_KeyDown( object sender, KeyEventArgs e )
		{
			// Exact comparison, so Control must be the only modifier. Ctrl+Shift does not count.
			if( e.Modifiers == System.Windows.Forms.Keys.Control )
			{
				m_bControlKeyDown = true;
			}
		}
		private void OnCell_KeyUp( object sender, KeyEventArgs e )
		{
			m_bControlKeyDown = false;
		}

		/// <summary>
		/// Reacts to a cell reporting itself selected, according to SelectionMode. SingleSelect and
		/// MultiSelect also clear any header highlight. Without Control held, MultiSelect behaves
		/// like SingleSelect, and with Control held and a non-empty selection it appends the cell.
		/// </summary>
		private void OnCell_ItemSelectedEventHandler(object sender, EventArgs e)
		{
			CellElement c = (CellElement)sender;

			switch( SelectionMode )
			{
				case EGridSelectionMode.SingleSelect:
				{
					if( YHeader.SelectedItem != null )
					{
						YHeader.SelectedItem.Selected = false;
					}
					if( XHeader.SelectedItem != null )
					{
						XHeader.SelectedItem.Selected = false;
					}
					ClearSelectedItemList();
					m_SelectedItemList.Add( c );
					UpdateSelection();

					break;
				}
				case EGridSelectionMode.MultiSelect:
				{
					if( YHeader.SelectedItem != null )
					{
						YHeader.SelectedItem.Selected = false;
					}
					if( XHeader.SelectedItem != null )
					{
						XHeader.SelectedItem.Selected = false;
					}

					if( m_bControlKeyDown == true && m_SelectedItemList.Count > 0 )
					{
						m_SelectedItemList.Add( c );
						UpdateSelection();
					}
					else
					{
						ClearSelectedItemList();
						m_SelectedItemList.Add( c );
						UpdateSelection();
					}
					break;
				}
				// Clicking any cell selects its whole row through SetRowSelectedState.
				case EGridSelectionMode.FullRowSelect:
				{
					ClearSelectedItemList();

					m_nSelectedRow = c.RowIndex;
					SetRowSelectedState( m_nSelectedRow, true );
					UpdateSelection();

					break;
				}
				case EGridSelectionMode.FullColumnSelect:
				{
					ClearSelectedItemList();

					m_nSelectedCol = c.ColumnIndex;
					SetColumnSelectedState( m_nSelectedCol, true );
					UpdateSelection(); 
					break;
				}
				// The cell's own selection is undone, so it never stays selected in this mode.
				case EGridSelectionMode.None:
				{
					c.Selected = false;
					ClearSelectedItemList();
					break;
				}
				default:
				{
					break;
				}
			}
		}

		/// <summary>
		/// The selection list is emptied. If a row or column was selected through a header, that
		/// header is unhighlighted and this cell becomes the only selected item.
		/// </summary>
		private void OnCell_ItemUnSelectedEventHandler(object sender, EventArgs e)
		{
			CellElement c = (CellElement)sender;

			ClearSelectedItemList();

			if( this.YHeader.SelectedItem != null && this.YHeader.SelectedItem.Selected == true )
			{
				YHeader.SelectedItem.Selected = false;
				c.Selected = true;
				m_SelectedItemList.Add( c );
				UpdateSelection();
			}

			if( this.XHeader.SelectedItem != null && this.XHeader.SelectedItem.Selected == true )
			{
				XHeader.SelectedItem.Selected = false;
				c.Selected = true;
				m_SelectedItemList.Add( c );
				UpdateSelection();
			}
		}

		/// <summary>
		/// Listeners receive a CellActionEventArgs with the cell's row and column. HeaderIndex
		/// stays -1 and HeaderType stays None.
		/// </summary>
		private void OnCell_TextChanged(object sender, EventArgs e)
		{
			CellElement c = (CellElement)sender;

			CellActionEventArgs ceve = new CellActionEventArgs();
			ceve.iColumnIndex = c.ColumnIndex;
			ceve.iRowIndex = c.RowIndex;

			if( CellTextChangedEventHandler != null )
			{
				CellTextChangedEventHandler( this, ceve );
			}
		}

		/// <summary>
		/// Forwards with the cell as sender, so listeners can read the cell's new size.
		/// </summary>
		private void OnCell_SizeChanged( object sender, EventArgs e )
		{
			if( this.ItemDimensionChangedEventHandler != null )
			{
				ItemDimensionChangedEventHandler( sender, e );
			}
		}

		private void OnCell_ItemSaveLocationEventHandler(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Header clicks are ignored in the full-row and full-column modes, where cell clicks
		/// already select whole lines. Otherwise a column header click unhighlights the selected
		/// row header and selects that column, and a row header click does the opposite, each
		/// raising its index-changed event.
		/// </summary>
		private void OnHeaderItemSelectedEventHandler(object sender, EventArgs e)
		{
			if( SelectionMode == EGridSelectionMode.FullColumnSelect ||
				SelectionMode == EGridSelectionMode.FullRowSelect )
			{
				return;
			}

			HeaderControl.HeaderEventArgs he = (HeaderControl.HeaderEventArgs)e;

			if( he.eHeaderType == EnumHeaderType.xHeader )
			{		
				// The previously selected row header is deselected by its stored index when that
				// index still lies within the row header list.
				if( SelectedRowIndex >= 0 && SelectedRowIndex < YHeader.ElementList.Count )
				{
					CellElement CurrentElement = (CellElement)YHeader.ElementList[ SelectedRowIndex ];
					CurrentElement.Selected	= false;
				}
				ClearSelectedItemList();
				SetColumnSelectedState( he.ItemIndex, true );
				ColumnIndexChanged();
			}

			if( he.eHeaderType == EnumHeaderType.yHeader )
			{
				CellElement CurrentElement = (CellElement)XHeader.ElementList[ SelectedColumnIndex ];
				CurrentElement.Selected	= false;
				ClearSelectedItemList();
				SetRowSelectedState( he.ItemIndex, true );
				RowIndexChanged();
			}
		}

		private void OnHeaderItemUnSelectedEventHandler(object sender, EventArgs e)
		{
			if( SelectionMode == EGridSelectionMode.FullColumnSelect ||
				SelectionMode == EGridSelectionMode.FullRowSelect )
			{
				return;
			}

			HeaderControl.HeaderEventArgs he = (HeaderControl.HeaderEventArgs)e;

			if( he.eHeaderType == EnumHeaderType.xHeader )
			{		
				ClearSelectedItemList();
			}

			if( he.eHeaderType == EnumHeaderType.yHeader )
			{
				ClearSelectedItemList();
			}
		}

		/// <summary>
		/// Realigns cells from the changed header index onward, then recomputes the control size.
		/// </summary>
		private void OnChangedHeaderItemPositionEventHandler(object sender, EventArgs e)
		{
			HeaderControl.HeaderEventArgs he = (HeaderControl.HeaderEventArgs)e;
			if( he.eHeaderType == EnumHeaderType.xHeader )
			{
				RepositionCells_X( he.ItemIndex);
			}
			if( he.eHeaderType == EnumHeaderType.yHeader )
			{
				RepositionCells_Y( he.ItemIndex );
			}
			SetControlSize();
			Refresh();
		}

		private void OnChangingHeaderItemPositionEventHandler(object sender, EventArgs e)
		{		
			HeaderControl.HeaderEventArgs he = (HeaderControl.HeaderEventArgs)e;
		}

		private void RowIndexChanged()
		{
			if( this.EventRowIndexChanged != null )
			{
				EventRowIndexChanged( this, new System.EventArgs() );
			}
		}

		private void ColumnIndexChanged()
		{
			if( EventColumnIndexChanged != null )
			{
				EventColumnIndexChanged( this, new EventArgs() );
			}
		}

		private void OnHeaderTextChangedEventHandler(object sender, EventArgs e)
		{
		}

		private void OnHeaderItemDoubleClickedEventHandler(object sender, EventArgs e)
		{

		}

		private void m_Rows_Inserted( int index, object value )
		{
			
		}

		private void m_Rows_Inserting( int index, object value )
		{
			
		}

		private void m_Rows_Removed( int index, object value )
		{
			
		}

		private void m_Rows_Removing( int index, object value )
		{
			
		}

		private void m_Rows_Cleared()
		{
		}

		private void m_Rows_Clearing()
		{
			
		}

		/// <summary>
		/// Client area minus whatever the present scrollbars cover. A 200 by 100 control with both
		/// bars gives 184 by 84. The second pass of SetScrollParams depends on this.
		/// </summary>
		public override Rectangle DisplayRectangle
		{		
			get 
			{
				int height = 0;
				if( m_HScroll != null )
				{
					height = m_HScroll.Height;
				}
				int width = 0;
				if( m_VScroll != null )
				{
					width = m_VScroll.Width;
				}
				Rectangle cr = ClientRectangle;
				Rectangle rc = new Rectangle( cr.X, cr.Y, cr.Width - width, cr.Height - height );
				
				return rc;
			}
		}

		[Browsable( false )]
		public Size SizeMax
		{
			set 
			{ 
				// Only a real change triggers SetControlSize, which can enlarge the control again
				// when the cap rises, as far as its natural size.
				if( m_SizeMax.Width != value.Width || m_SizeMax.Height != value.Height )
				{
					m_SizeMax = value;
					SetControlSize();
				}
			}
			get { return m_SizeMax; }
		}

		/// <summary>
		/// Gets or sets whether the cells can be resized with the mouse.
		/// </summary>
		[Category( "Behavior" ), Browsable( true )
			, Description( "Gets or sets the ImageList that contains the Image objects used by the data element." )
		]
		public bool ResizableCells
		{ 
			// Read when cells and header elements are created, so a change reaches only elements
			// created afterwards.
			set { m_ResizableCells = value; }
			get { return m_ResizableCells; }
		} 


		[ Description( "Indicates wether a tooltip is shown or not when text can not be displayed with its full size" ),
			Browsable( true ), Category( "Behavior" )
		]
		public bool UseTooltips
		{ 
			// Like ResizableCells, copied into each element at creation.
			set { m_bUseTooltip = value; }
			get { return m_bUseTooltip; }
		}

		/// <summary>
		/// Gets or sets the system image list.
		/// </summary>
		[ Browsable( true ) ]
		public SystemImageList SystemImageList
		{ 
			// Sets the minimum cell size enforced by WidthCell and HeightCell, and it is disposed
			// with the grid.
			set { SysImageList = value; }
			get { return SysImageList; }
		} 

		/// <summary>
		/// Gets or sets the image list.
		/// </summary>
		[Category( "Behavior" ), Browsable( true )
			, Description( "Gets or sets the ImageList that contains the Image objects used by the data element." )
		]
		public ImageList ImageList
		{ 
			// Source for SetImageAt and DisplayNextImageAt.
			set { m_ImageList = value; }
			get { return m_ImageList; }
		} 

		[Browsable( false )]
		public int RowNumber{
			get{ return m_nRowCount; }}

		[Browsable( false )]
		public int ColumnNumber{
			get{ return m_nColumnCount; }
		}

		[Browsable( false )]
		[ Description( " Show gridlines or not " ),
		Category( "Appearance" )
		]
		public bool GridLines
		{
			set { m_bHasGrid = value; }
			get { return m_bHasGrid; }
		}

		[ Description( " The initial width of the cells" ),
		Category( "Appearance" ), Browsable( true )
		]
	 	public int WidthCell
		{
			set 
			{   
				if( this.SysImageList != null )
				{

					// With an image list, the width is at least the image width plus 5. A 16-pixel
					// image makes any smaller value 21, and this is done by assigning the property
					// again.
					if( value < SysImageList.Size.Width + 5 )
					{
						WidthCell = SysImageList.Size.Width + 5;
					}
					else
					{
						m_nCellWidth = value;
					}
				}
				else
				{
					m_nCellWidth = value;
				}
				// ResizeCells puts every cell back on the new uniform pitch, discarding widths set
				// per column.
				ResizeCells();
			}
			get { return m_nCellWidth; }
		}

		[ Description( " The initial height of the cells" ),
		Category( "Appearance" ), Browsable( true )
		]
		public int HeightCell
		{
			set 
			{   
				if( this.SysImageList != null )
				{

					// Same minimum as WidthCell, using the image height, but written straight to
					// the field.
					if( value < SysImageList.Size.Height + 5 )
					{	
						m_nCellHeight = SysImageList.Size.Height + 5;
					}
					else
					{
						m_nCellHeight = value;
					}
				}
				else
				{
					m_nCellHeight = value;
				}
				ResizeCells();
			}
			get { return m_nCellHeight; }
		}

		[ Description( " The x offset to the left border of the clientarea in pixel where the first element is drawn" ),
			Browsable( true ),
			Category( "Appearance" )
		]
		public int YHeaderWidth
		{
			set 
			{
				// Width of the row header strip. ResizeCells lays out the headers and cells again
				// with it.
				m_Xoffset = value;
				ResizeCells();
				Refresh();
			}
			get { return m_Xoffset; }
		}

		[ Browsable( true ),
			Category( "Appearance" ),
			Description( " The y offset to the top border of the clientarea in pixel where the first element is drawn" )
		]
		public int XHeaderHeight
		{
			set
			{
				// Height of the column header strip, applied through ResizeCells.
				m_Yoffset = value;
				ResizeCells();
				Refresh();
			}
			get{ return m_Yoffset; }		
		}

		[Browsable( false )]
		public int SelectedRowIndex
		{
			get { return m_nSelectedRow; }
			// Only stores the index. It does not change which cells or headers appear selected.
			set { m_nSelectedRow = value; }
		}

		[Browsable( false )]
		public int SelectedColumnIndex
		{
			get { return m_nSelectedCol; }
			set { m_nSelectedCol = value; }
		}

		[Browsable( false )]
		public ArrayList SelectedItemsList
		{
			// Returns the grid's own list, which later selections change in place.
			get { return m_SelectedItemList; }
		}

		[Browsable( false )]
		public string TopLeftText
		{
			get{ return m_TopLeftText; }
			set{ m_TopLeftText = value; }
		}

		[Browsable( false )]
		public StringFormat TextFormat
		{
			// Each cell receives the object held at its creation, so assigning a new one here does
			// not reach existing cells.
			set { m_TextFormat = value; }
			get { return m_TextFormat; }
		}

		[ Description( " The selection mode of the item" ),
		Category( "Behavior" ), Browsable( true )
		]
		public EGridSelectionMode SelectionMode
		{
			get { return m_eSelectionMode; }
			set
			{
				// Read when a cell or header reports selection. Changing it leaves the current
				// selection as it is.
				m_eSelectionMode = value;
			}
		}

		[Browsable( false )]
		public int AllCellsWidth
		{
			// Sums the real widths of the first row's cells and adds one padding per gap between
			// columns. Three 95-wide cells give 285 + 2 = 287. With no columns it yields minus one
			// padding, which the scrollbar code clamps with Math.Max.
			get
			{
				int width = 0;

				if( m_Rows == null )
				{
					return 1;
				}
				if( m_Rows.Count > 0 )
				{
					ColumnCollection cc = (ColumnCollection)m_Rows[0];

					if( cc.Count > 0 )
					{
						for( int j = 0; j < cc.Count; j++ )
						{
							CellElement element = cc[ j ];

							width += element.Width;
						}
					}
				}

				//account for borders
				width += ( m_nColumnCount - 1) * m_BorderPadding;

				return width;
			}
		}

		[Browsable( false )]
		public int AllCellsHeight
		{
			// Adds each row's first-cell height plus one, so three rows 23 high give 72. Unlike
			// the width, this counts a gap after the last row as well.
			get
			{
				int height = 0;

				if( m_Rows == null )
				{
					return 1;
				}
				if( m_Rows.Count > 0 )
				{
					for( int i = 0; i < m_Rows.Count; i++ )
					{
						ColumnCollection cc = (ColumnCollection)m_Rows[i];

						if( cc.Count > 0 )
						{
							CellElement element = cc[0];

							height += element.Height + 1;
						}
					}
				}

				return height;
			}
		}

		/// <summary>
		/// Static, so it is created once, before any constructor runs, and shared by every grid's
		/// Font.
		/// </summary>
		private static Font s_SaticFont8Reg	= FontHelper.GetUnivers57Font( 8, FontStyle.Regular);

		/// <summary>
		/// Carries the indices of the changed cell in the celltextchanged event
		/// </summary>
		public class CellActionEventArgs : EventArgs
		{
			public int					HeaderIndex;
			public int					iRowIndex;
			public int					iColumnIndex;
			public EnumHeaderType		HeaderType;
			/// <summary>
			/// -1 and None mark fields that were not filled. OnCell_TextChanged fills only the row
			/// and column.
			/// </summary>
			public CellActionEventArgs()
			{
				HeaderIndex = -1;
				iRowIndex = -1;
				iColumnIndex = -1;
				HeaderType = EnumHeaderType.None;
			}
		}

		private void m_CellRegion_Paint(object sender, PaintEventArgs e)
		{
		
		}
	}
}
