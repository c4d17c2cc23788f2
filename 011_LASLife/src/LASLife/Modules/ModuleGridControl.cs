using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.BaseControls;
using VelmeTro.Collections;
using VelmeTro.General;
using VelmeTro.GUI;
using VelmeTro.SubControls;
using VelmeTro.Win32;

namespace LASLife.Modules
{
	/// <summary>
	/// Summary description for ModuleGridControl.
	/// </summary>
	public class ModuleGridControl : Control
	{
		// CellControl related fields
		protected bool		m_bSmooth;	
		protected int		m_nSelectedCol;			
		protected int		m_nSelectedRow;			
		protected int		m_Xoffset;				// width of the column-header
		protected int		m_Yoffset;				// height of the row-header
		protected int		m_nCellHeight;
		protected int		m_nCellWidth;
		protected int		m_hsPos;
		protected int		m_vsPos;				// temporary helper variable
		protected int		m_nRowCount;
		protected int		m_nColumnCount;
		protected bool		m_bHasGrid;
		protected bool		m_bUseTooltip;
		protected int		m_BorderPadding;
		protected int		m_iCurrentImage;			// Index of current icon when using ImageList support
		protected ArrayList	m_SelectedItemList;			// List of selected items		
		private LMSColumnCollection  m_Columns;			// temporary array for creating	the cells
		private LMSRowCollection	 m_Rows;			// collection containing all the cells ordered in rows

		// AdditionalButtonControl		
		protected Control   m_BottomRightControl;

		// new approach with real new cells instead of painting them
		// we have to use our scrollbars and our scrolling panel
		private	 ClientPanel		m_ClientAreaPanel;
		private	 LMSHScrollBar    m_HScroll;
		private	 LMSVScrollBar    m_VScroll;
		protected double	m_Value;
		private	 LMSHeaderControl  XHeader;
		private	 LMSHeaderControl  YHeader;
		private  EnumGridSelectionMode  m_eSelectionMode;
		protected bool	    m_ResizableCells = true;
		protected bool		m_bControlKeyDown;

		protected SystemImageList	SysImageList;
		protected ImageList			m_ImageList;

		protected StringFormat	m_TextFormat;
		private static Font s_SaticFont8Reg =	FontHelper.GetUnivers57Font( 8, FontStyle.Regular);

		// size limit and corner text
		private Size		m_SizeMax		= Size.Empty;
		private string		m_TopLeftText	= "";

		// Public Events
		public event EventHandler CellTextChangedEventHandler;
		public event EventHandler CellSelectionChangedEventHandler;
		/// <summary>
		/// Raised when SelectedRowIndex changes to another row.
		/// </summary>
		public event EventHandler EventRowIndexChanged;
		
		public ModuleGridControl()
		{
			// All painting goes through OnPaint and double buffering, which avoids flicker when
			// the panel is repainted during scrolling.
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
			m_BorderPadding		= 1;

			// LMSDataElement initialization
			m_SelectedItemList	= new ArrayList();		
			m_nRowCount			= 0;		
			m_nColumnCount		= 0;

			m_iCurrentImage		= 0;				// index of current image when using Imagelist support

			///////
			// These 3 default properies are copied from the HeaderControl class
			//
			this.TextFormat								 = new StringFormat();
			this.TextFormat.Alignment					 = StringAlignment.Center;
			this.TextFormat.LineAlignment				 = StringAlignment.Center; 

			m_eSelectionMode				= EnumGridSelectionMode.LMSGRIDSELMODE_CELLSELECTION;
			// The white background lasts only until the control gets a parent: OnParentChanged
			// replaces it with the parent's color.
			this.BackColor				= LMSColor.White;	
			this.GridLines					= true;
			this.Font						= s_SaticFont8Reg;

			InstallControls();

			OnInitialUpdate();
		}

		public ModuleGridControl(int nRows, int nColumns)
		{
			m_Rows = new LMSRowCollection();
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
			this.SetStyle(System.Windows.Forms.ControlStyles.SupportsTransparentBackColor,true); 

			// constants
			m_BorderPadding		= 1;

			// LMSDataElement initialization
			m_SelectedItemList	= new ArrayList();					
			m_iCurrentImage		= 0;					// index of current image when using Imagelist support

			m_nRowCount			= nRows;		
			m_nColumnCount		= nColumns;

			m_TextFormat							= new StringFormat();
			m_TextFormat.Alignment					= StringAlignment.Center;
			m_TextFormat.LineAlignment				= StringAlignment.Center; 
			m_bHasGrid							= true;

			this.Font	= s_SaticFont8Reg;

			InstallControls();

			OnInitialUpdate();

			CreateCells(nRows, nColumns, "");
		}

		~ModuleGridControl()
		{
		}

		#region Properties
		/// <summary>
		/// Sets or gets a value indicating if the CellElement are resizable using the 
		/// mouse, if TRUE the element gets the KeyBoardHandler
		/// </summary>
		[Description("Gets or sets the ImageList that contains the Image objects used by the data element.")]
	
		[Browsable(true)]
		[Category("Behavior")]
		public bool ResizableCells
		{
			get{ return m_ResizableCells;}
			set{ m_ResizableCells = value;}
		}

		/// <summary>
		/// Sets or gets a value indicating if a tooltip is shown when 
		/// the text is cuted off
		/// </summary>
		[Browsable(true)]
		[Description("Indicates wether a tooltip is shown or not when text can not be displayed with its full size")]
		[Category("Behavior")]
		public bool UseTooltips
		{
			get{ return m_bUseTooltip;}
			set{ m_bUseTooltip = value;}
		}

		[Browsable(true)]
		public SystemImageList	 SystemImageList
		{
			get{return SysImageList;}
			set{SysImageList = value;}
		}

		[Browsable(true)]
		[Category("Behavior")]
		[Description("Gets or sets the ImageList that contains the Image objects used by the data element.")]
		public ImageList ImageList
		{
			get{ return m_ImageList; }
			set{ m_ImageList = value;}
		}
		
		/// <summary>
		/// Gets the number of rows in the grid.
		/// </summary>
		[Browsable(false)]
		public int RowNumber
		{
			get
			{
				return m_nRowCount; 
			}
		}

		/// <summary>
		///  Gets the number of columns this grid contains.
		/// </summary>
		[Browsable(false)]
		public int ColumnNumber
		{
			get
			{
				return m_nColumnCount; 
			}
		}

		/// <summary>
		/// Shows or hides the grid.
		/// </summary>
		[Browsable(false)]
		[Category("Appearance")]
		[Description(" Show gridlines or not ")]
		public bool GridLines
		{
			get
			{
				return m_bHasGrid; 
			}
			set
			{
				m_bHasGrid = value;
			}
		}

		/// <summary>
		/// The default width for each cell
		/// </summary>
		[Description(" The initial width of the cells")]
		[Browsable(true)]
		[Category("Appearance")]
		public int WidthCell
		{
			get{ return m_nCellWidth;}
			set
			{
				//if a SystemImageList is set the cell will be 5 pixels larger than the icon
				if(SysImageList != null)
				{
					if(value < SysImageList.Size.Width + 5)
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
				// Every width change re-lays out all cells, headers and scrollbars, not only the
				// default for new cells.
				ResizeCells();
			}
		}

		/// <summary>
		/// The default cell height for each cell
		/// </summary>
		
		[Browsable(true)]
		[Description(" The initial height of the cells")]
		[Category("Appearance")]
		public int HeightCell
		{
			get{ return m_nCellHeight;}
			set
			{
				//if a SystemImageList is set the cell will be 5 pixels larger than the icon
				if(SysImageList != null)
				{
					// Same lower bound as the width: icon height plus 5.
					if(value < SysImageList.Size.Height + 5)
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
		}
		/// <summary>
		/// The horizontal padding in pixels between the left borderof the clientarea and the first element
		/// which will be displayed on the YHeader
		/// </summary>
		[Description(" The x offset to the left border of the clientarea in pixel where the first element is drawn")]
		[Category("Appearance")]
		[Browsable(true)]
		public int YHeaderWidth
		{
			get{ return m_Xoffset;}
			set
			{ 
				// The row header width is the horizontal offset where the first cell column
				// begins, so changing it shifts every cell.
				m_Xoffset = value;
				ResizeCells();
				Refresh();
			}
		}

		/// <summary>
		/// The vertical padding in pixels between the top border of the clientarea and the first element
		/// which will be displayed on the XHeader
		/// </summary>
		[Description(" The y offset to the top border of the clientarea in pixel where the first element is drawn")]	
		[Browsable(true)]
		[Category("Appearance")]
		public int XHeaderHeight
		{
			get{ return m_Yoffset; }
			set
			{ m_Yoffset = value;
				ResizeCells();
				Refresh();
			}
		}

		/// <summary>
		/// Returns the last row that was selected
		/// </summary>
		[Browsable(false)]
		public int SelectedRowIndex
		{
			get{ return m_nSelectedRow;	}
			set
			{
				bool bChanged = (m_nSelectedRow != value);
				m_nSelectedRow = value;
				if(bChanged && EventRowIndexChanged != null)
					EventRowIndexChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Text shown in the corner where the column header and the row header meet.
		/// </summary>
		[Browsable(true)]
		[Category("Appearance")]
		public string TopLeftText
		{
			get{ return m_TopLeftText; }
			set
			{
				m_TopLeftText = (value == null) ? "" : value;
				m_ClientAreaPanel.Invalidate();
			}
		}

		/// <summary>
		/// Largest size of the grid. Once set, the grid takes the size of its cells, at most this
		/// size; the scrollbars reach the cells beyond it.
		/// </summary>
		[Browsable(false)]
		public Size SizeMax
		{
			get{ return m_SizeMax; }
			set
			{
				m_SizeMax = value;
				FitSizeToCells();
			}
		}
	
		/// <summary>
		/// Returns the last selected column
		/// </summary>
		[Browsable(false)]
		public int SelectedColumnIndex
		{
			get{ return m_nSelectedCol;	}
			set{ m_nSelectedCol = value;}
		}
		
		/// <summary>
		/// Returns the arraylist of all selected cells
		/// </summary>
		[Browsable(false)]
		public ArrayList SelectedItemsList
		{
			get{ return m_SelectedItemList;}
		}

		/// <summary>
		/// Gets or sets the text format used by the Cells
		/// </summary>
		[Browsable(false)]
		public StringFormat	TextFormat
		{
			get{ return m_TextFormat;}
			set{ m_TextFormat = value;}
		}
		
		/// <summary>
		/// Sets the internal selection mode of all items
		/// </summary>
		[Category("Behavior")]
		[Description(" The selection mode of the item")]
		[Browsable(true)]
		public EnumGridSelectionMode SelectionMode
		{
			get
			{
				return m_eSelectionMode;
			}
			set
			{
				
				m_eSelectionMode = value;
			}
		}

		/// <summary>
		///  Gets the current width of all cells.
		/// </summary>
		[Browsable(false)]
		public int AllCellsWidth
		{
			get
			{
				// The total width is the row header width plus one spacer pixel and the padding,
				// plus each cell's own width and its one-pixel gap. For two cells 95 wide with a
				// header width of 48 and padding 1: 48 + 1 + 1 + 2 * 96 = 242.
				int	nWidth = m_Xoffset + 1 + m_BorderPadding;		

				// The result is 1 while no row collection exists, so layout code run before the
				// cells exist still gets a positive size.
				if(m_Rows == null)
					return 1;

				if(m_Rows.Count > 0)
				{

					// Only the first row is measured, so every row is assumed to have the same
					// column widths.
					LMSColumnCollection cc = m_Rows[0] as LMSColumnCollection;
					if(cc.Count > 0)
					{
						for(int i=0; i<cc.Count; i++)
						{
							LMSDataElement ldc = cc[i] as LMSDataElement;
							nWidth += ldc.Width + 1;
						}
					}
				}
				return nWidth;
			}
		}
		/// <summary>
		/// Gets the current heighth of all cells
		/// </summary>
		[Browsable(false)]
		public int AllCellsHeight
		{
			get
			{
				// Built up like AllCellsWidth, but summed over the first cell of each row. Rows
				// with no cells add nothing.
				int	nHeight = m_Yoffset + 1 + m_BorderPadding;		

				if(m_Rows == null)
					return 1;

				if(m_Rows.Count > 0)
				{
					for(int i=0; i<m_Rows.Count; i++)
					{
						LMSColumnCollection cc = m_Rows[i] as LMSColumnCollection;
						if(cc.Count > 0)
						{
							LMSDataElement ldc = cc[0]as LMSDataElement ;
							nHeight += ldc.Height + 1;
						}
					}
				}
				return nHeight;
			}
		}

		/// <summary>
		/// Just for resizing purpose.
		/// </summary>
		protected object ClientAreaPanel
		{
			get { return m_ClientAreaPanel; }
		}
		#endregion

		#region Eventhandler
		/// <summary>
		/// If a DataElement or HeaderElement got resized this event is called
		/// </summary>
		[Description("Occurs when size changes")]
		[Browsable(true)]
		[Category("Action")]
		public event EventHandler ItemDimensionChangedEventHandler;	

		#endregion
		#region Methods
		private void InstallControls()
		{
			// clientarea
			m_ClientAreaPanel					= new ClientPanel();
			m_HScroll							= new LMSHScrollBar();
			m_VScroll							= new LMSVScrollBar();
			m_BottomRightControl				= new Control();			

			// Basic Setup for basic control
			m_ClientAreaPanel.BorderStyle	= System.Windows.Forms.BorderStyle.None;
			m_ClientAreaPanel.BackColor	= System.Drawing.Color.White;
			m_ClientAreaPanel.Location	= new Point(0, 0);
			m_ClientAreaPanel.Name		= "ClientAreaPanel";
			m_ClientAreaPanel.Size		= ClientSize;
			m_ClientAreaPanel.TabIndex	= 0;
			m_ClientAreaPanel.Paint		+= new PaintEventHandler(this.ClientAreaPanel_Paint);

			// VScroll
			m_VScroll.BackColor	= System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(39)), ((System.Byte)(46)));
			m_VScroll.ForeColor	= System.Drawing.Color.White;
			m_VScroll.LargeChange = 10;
			m_VScroll.LMSContextMenu = null;
			m_VScroll.Maximum = 100;
			m_VScroll.Minimum = 0;
			m_VScroll.Name = "VScroll";
			m_VScroll.Size = new System.Drawing.Size(16, 604);
			m_VScroll.Dock = System.Windows.Forms.DockStyle.Right;
			m_VScroll.SmallChange = 1;
			m_VScroll.TabIndex = 0;
			m_VScroll.Text = "VScroll";
			m_VScroll.Value = 0;
			m_VScroll.ValueChanged	+= new EventHandler(m_VScroll_ValueChanged);

			// HScroll
			m_HScroll.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(39)), ((System.Byte)(46)));
			m_HScroll.ForeColor = System.Drawing.Color.White;
			m_HScroll.LargeChange = 10;
			m_HScroll.LMSContextMenu = null;
			m_HScroll.Maximum = 100;
			m_HScroll.Minimum = 0;
			m_HScroll.Name = "HScroll";
			m_HScroll.Size = new System.Drawing.Size(598, 16);
			m_HScroll.Dock = DockStyle.None;
			m_HScroll.SmallChange = 1;
			m_HScroll.TabIndex = 1;
			m_HScroll.Text = "HScroll";
			m_HScroll.Value = 0;
			m_HScroll.ValueChanged	+= new EventHandler(m_HScroll_ValueChanged);

			Controls.Add(m_HScroll);
			Controls.Add(m_VScroll);
			Controls.Add(m_BottomRightControl);
			Controls.Add(m_ClientAreaPanel);				

			// header for x-coordinate
			// initialize header
			XHeader					= new LMSHeaderControl(EnumHeaderType.LMSHEADER_X);
			XHeader.HeaderItemSelectedEventHandler		+= new EventHandler(OnHeaderItemSelectedEventHandler);
			XHeader.HeaderItemUnSelectedEventHandler	+= new EventHandler(OnHeaderItemUnSelectedEventHandler);
			XHeader.HeaderChangedItemPositionEventHandler		+= new EventHandler(OnChangedHeaderItemPositionEventHandler);
			XHeader.HeaderTextChangedEventHandler		+= new EventHandler(OnHeaderTextChangedEventHandler);
			XHeader.HeaderChangingItemPositionEventHandler		+= new EventHandler(OnChangingHeaderItemPositionEventHandler);
			XHeader.HeaderItemDoubleClickedEventHandler += new EventHandler(OnHeaderItemDoubleClickedEventHandler);

			YHeader					= new LMSHeaderControl(EnumHeaderType.LMSHEADER_Y);

			YHeader.HeaderItemSelectedEventHandler		+= new EventHandler(OnHeaderItemSelectedEventHandler);
			YHeader.HeaderItemUnSelectedEventHandler	+= new EventHandler(OnHeaderItemUnSelectedEventHandler);
			YHeader.HeaderChangedItemPositionEventHandler		+= new EventHandler(OnChangedHeaderItemPositionEventHandler);
			YHeader.HeaderTextChangedEventHandler		+= new EventHandler(OnHeaderTextChangedEventHandler);
			YHeader.HeaderChangingItemPositionEventHandler		+= new EventHandler(OnChangingHeaderItemPositionEventHandler);
			YHeader.HeaderItemDoubleClickedEventHandler += new EventHandler(OnHeaderItemDoubleClickedEventHandler);

			m_Rows		= new LMSRowCollection();
			m_Rows.Inserted		+= new CollectionWithEvents.CollectionChange(m_Rows_Inserted);
			m_Rows.Inserting	+= new CollectionWithEvents.CollectionChange(m_Rows_Inserting);
			m_Rows.Removed		+= new CollectionWithEvents.CollectionChange(m_Rows_Removed);
			m_Rows.Removing		+= new CollectionWithEvents.CollectionChange(m_Rows_Removing);
			m_Rows.Cleared		+= new CollectionWithEvents.CollectionClear(m_Rows_Cleared);
			m_Rows.Clearing		+= new CollectionWithEvents.CollectionClear(m_Rows_Clearing);
		}	

		public void OnInitialUpdate() 
		{
			m_bSmooth = false; // Default: smooth halftone conversion off
			
			// Initialize draw flags and other cells attributes
			Graphics	g	= Graphics.FromHwnd( m_ClientAreaPanel.Handle );
			// read default resolution of display device ( Could be other thean 96 pixel/inch )
			WidthCell			= (int) g.DpiX;
			// Cell sizes come from the display DPI, not fixed pixels. At 96 DPI a cell is 96 wide
			// and 24 high, the row header is 48 wide (half a cell) and the column header row is 24
			// high (one cell).
			HeightCell			= (int) (g.DpiY / 4f);// hight has to be 1/4, due to the Y-Scale
			g.Dispose();
			m_Xoffset			= WidthCell / 2 ;
			m_Yoffset			= HeightCell;	

			CreateCells(2, 2, "");
		}			

		public void Dispose()
		{
			// Disposes the SystemImageList assigned through the property, so a list shared with
			// other controls is disposed as well.
			if(SystemImageList != null)
			{
				SystemImageList.Dispose();
			}
		}
		////////////////////
		///  CONTROL METHODS 
		///
		/// <summary>
		/// Determines if the event should be fired.
		/// </summary><param name="e">
		/// An <see cref="System.Windows.Forms.PaintEventArgs"/> that contains the event data.
		/// </param>
		 protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint( e );
		}

		private void ClientAreaPanel_Paint(object sender, PaintEventArgs e)
		{
			// Draw right side gridlines with special colors
			LMSColor lmsColor			= new LMSColor( this.Enabled );
			Graphics dc					= e.Graphics;
			dc.TextRenderingHint		= System.Drawing.Text.TextRenderingHint.AntiAlias;
			Pen p						= new Pen(lmsColor.GetSignalGray(), 1);
			p.DashStyle					= System.Drawing.Drawing2D.DashStyle.Solid;

			// The corner text sits left of the column header and above the row header.
			if(m_TopLeftText.Length > 0 && m_Xoffset > 0 && m_Yoffset > 0)
			{
				Brush brush = new SolidBrush(ForeColor);
				dc.DrawString(m_TopLeftText, Font, brush,
					new RectangleF(m_BorderPadding, m_BorderPadding, m_Xoffset, m_Yoffset), TextFormat);
				brush.Dispose();
			}

			// Without headers on both axes there is no grid to draw. The pen and graphics setup
			// above still run first.
			if(XHeader.ElementList.Count == 0 || YHeader.ElementList.Count == 0)
				return;
    
			for(int i=0; i<XHeader.ElementList.Count; i++)
			{
				LMSDataElement lc = (LMSDataElement)XHeader.ElementList[i];
				// Each vertical line sits one pixel left of a column header, inside the gap left
				// by the width - 1 sizing. The line after the last column closes the right edge.
				dc.DrawLine(p, new Point(lc.Location.X - 1, lc.Location.Y), 
					new Point(lc.Location.X - 1, AllCellsHeight-1));
				if(i == XHeader.ElementList.Count - 1)
				{
					dc.DrawLine(p, new Point(lc.Right, lc.Location.Y), 
						new Point(lc.Right , AllCellsHeight-1));
				}
			}

			for(int i=0; i<YHeader.ElementList.Count; i++)
			{
				LMSDataElement lc = (LMSDataElement)YHeader.ElementList[i];
				dc.DrawLine(p, new Point(0, lc.Location.Y - 1), 
					new Point(AllCellsWidth-1, lc.Location.Y - 1));

				if(i == YHeader.ElementList.Count - 1)
				{
					dc.DrawLine(p, new Point(0, lc.Bottom), 
						new Point(AllCellsWidth-1, lc.Bottom));
				}
			}

			// draw linie
			dc.DrawLine(p, new Point(0,0), new Point(0, AllCellsHeight-1));
			dc.DrawLine(p, new Point(0,0),
				new Point(AllCellsWidth-1, 0));
		}
	
		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged (e);
			if( Parent != null )
			{
				// The grid takes on the parent's background. OnBackColorChanged then passes it on
				// to the scrolling panel.
				BackColor = Parent.BackColor;
			}
		}

		protected override void OnParentBackColorChanged(EventArgs e)
		{
			base.OnParentBackColorChanged (e);
			if( Parent != null )
			{
				BackColor = Parent.BackColor;
			}
		}
		
		protected override void OnBackColorChanged(EventArgs e)
		{
			base.OnBackColorChanged (e);
			if( m_ClientAreaPanel != null )
			{
				// The check is needed because BackColor is assigned in the constructor before
				// InstallControls creates the panel.
				m_ClientAreaPanel.BackColor = BackColor;
			}
		}

		/// <summary>
		/// Initializes a newly created <see cref="System.Windows.Forms.Control"/>.
		/// </summary><remarks>
		/// The OnCreateControl method is called when the control is first created, just before the control is made visible.
		/// </remarks>
		protected override void OnCreateControl()
		{
			base.OnCreateControl ();
		}

		// Each time the size of the control gets changed the size of cells control and the 
		// static size as so on are recalculated to spread across it
		/// <summary>
		/// Determines if the event should be fired.
		/// </summary><param name="e">
		/// An <see cref="System.EventArgs"/> that contains the event data.
		/// </param>
		protected override void OnResize(EventArgs e)
		{
			//Needed to fix: when one of the scrollbars is not visible its value must be set to 0
			//so that the clientareapanel is updated to the right value
			LMSHScrollBar hScroll	= new LMSHScrollBar();
			LMSVScrollBar vScroll	= new LMSVScrollBar();
			foreach(System.Windows.Forms.Control control in this.Controls)
			{
				// Exact type comparison, so subclasses of the scrollbar types are not matched. The
				// two new instances exist only to get these types.
				if(control.GetType() == hScroll.GetType())
				{
					hScroll = (LMSHScrollBar)control;
					if(!hScroll.Visible)
					{
						hScroll.Value = 0;	
					}
				}
				else if(control.GetType() == vScroll.GetType())
				{
					vScroll = (LMSVScrollBar)control;
					if(!vScroll.Visible)
					{
						vScroll.Value = 0;	
					}
				}
			}
			base.OnResize (e);

			// The corner control fills the square where the two scrollbars would meet, sized from
			// their thicknesses.
			m_BottomRightControl.Location	= new Point(ClientRectangle.Right  - m_VScroll.Width, 
				ClientRectangle.Bottom - m_HScroll.Height);
			m_BottomRightControl.Size		= new Size(m_VScroll.Width, m_HScroll.Height);

			ResizeControlsPanel();
			
			// A minimized or zero-sized control has no visible extent, and LargeChange would come
			// out as zero or negative.
			if(ClientRectangle.Width != 0 && ClientRectangle.Height != 0)
			{
				SetScrollParams();
			}


		}
		///////////////////
		///  CUSTOM METHODS

		/// <summary>
		/// sets or resets the scroll paramters of the HScroll and the VScroll
		/// </summary>
		public void SetScrollParams()
		{
			int nAllCellsWidth		= AllCellsWidth; //allcellswith is a property;
			double nAllCellsHeight	= AllCellsHeight; //allcellshight is a property;
			int sizeX			= 0;
			int sizeY			= 0;

			m_HScroll.Minimum = 0;
			// The scroll range is the full content extent in pixels, so the value maps directly to
			// a negative panel offset in the ValueChanged handlers.
			m_HScroll.Maximum = AllCellsWidth;
			double difference	= m_HScroll.Maximum - m_HScroll.Minimum;
			if(m_VScroll.Visible)
				sizeX = ClientSize.Width - m_VScroll.Width;
			else
				sizeX = ClientSize.Width;

			if((difference > 0) && (nAllCellsWidth > 0) && (sizeX > 0))	 // changed to > 0, we do need no horiz. scoll action
			{
				// LargeChange is the visible extent, so one page step scrolls exactly one screen.
				// For a 600-pixel client with a visible 16-pixel vertical bar this gives 584, and
				// SmallChange gives 58.
				m_HScroll.LargeChange = sizeX;
				m_HScroll.SmallChange = sizeX/10;
			}

			m_VScroll.Minimum = 0;
			m_VScroll.Maximum = AllCellsHeight;
			double vdifference	= m_VScroll.Maximum - m_VScroll.Minimum;
			if(m_HScroll.Visible)
				sizeY = ClientSize.Height - m_HScroll.Height;
			else
				sizeY = ClientSize.Height ;
			// Same page rule vertically, using the space not covered by the horizontal bar.
			if((vdifference > 0) && ( nAllCellsHeight > 0) && (sizeY > 0))
			{
				m_VScroll.LargeChange = sizeY;
				m_VScroll.SmallChange = sizeY/10;
			}
		}

		private void ResizeControlsPanel()
		{
			//When the AllCellsWidth is greater than the client area of the container there is a horizontal scrollbar needed
			//always check if this scrollbar must be dockable are docked on the bottom of the control
			m_ClientAreaPanel.Width		= AllCellsWidth;
			m_ClientAreaPanel.Height	= AllCellsHeight;

			// The horizontal check subtracts the vertical bar width before knowing whether that
			// bar will be shown. This keeps the two visibility decisions consistent with each
			// other.
			if(AllCellsWidth > ClientSize.Width - m_VScroll.Width)
			{
				m_HScroll.Visible = true;
				//Horizontal ScrollBar is made visible and the corner controlis set dependend whether VScrollbar is visible and HScrollbar is visible

				if(AllCellsHeight  > ClientSize.Height - m_HScroll.Height)
				{
					m_HScroll.Dock				= DockStyle.None;
					// Both bars are needed, so the horizontal bar sits at the bottom and stops
					// short of the corner control.
					m_HScroll.Location			= new Point(0, ClientRectangle.Bottom  - m_HScroll.Height);
					m_HScroll.Width				= ClientSize.Width - m_VScroll.Width;
					
				}
				else
				{
					m_HScroll.Dock				= DockStyle.None;
					// Content is shorter than the view, so the bar is placed directly under the
					// last row instead of at the bottom edge.
					m_HScroll.Location			= new Point(0, AllCellsHeight + 1);
					m_HScroll.Width				= ClientSize.Width;
					//dock on bottom border
				}
			}
			else
			{
				//Horizontak ScrollBar is hidden and the corner controlis set 
				m_HScroll.Visible			= false;
			}
			
			//When the AllCellsHeight is greater than the client area of the container there is a vertical scrollbar needed
			//always check if this scrollbar must be dockable are docked on the bottom of the control
			if(AllCellsHeight > ClientSize.Height - m_HScroll.Height)
			{
				m_VScroll.Visible			= true;
				//Vertical ScrollBar is made visible and the corner controlis set dependend whether VScrollbar is visible and HScrollbar is visible
				if(AllCellsWidth > ClientSize.Width - m_VScroll.Width)
				{
					m_VScroll.Dock				= DockStyle.None;
					// Both bars are needed, so the vertical bar sits at the right edge and stops
					// above the horizontal bar.
					m_VScroll.Location			= new Point( ClientRectangle.Right  - m_VScroll.Width, 0);
					m_VScroll.Height			= ClientSize.Height - m_HScroll.Height;
					//dock on Bottom Default
				}
				else
				{
					//Make VScrollbar visible
					m_VScroll.Dock				= DockStyle.None;
					// Content is narrower than the view, so the bar sits right after the last
					// column.
					m_VScroll.Location			= new Point(AllCellsWidth + 1, m_BorderPadding );
					m_VScroll.Height			= ClientSize.Height ;
					//dock on Right border
				}
			}
			else
			{
				//Verticall scrollbar is hidden
				m_VScroll.Visible			= false;
			}
		}

		/// <summary>
		/// Event is called whenever a scroll action has been initiated
		/// </summary><remarks>
		/// This methode also handles the refreshing of the client area 
		/// and updates the properties control
		/// </remarks>
		// Taking care of the WM_PAINT event of all panel childs
		// Each time the visible panel area is not wide enough to capture the whole 
		// child panel, the invalidate/update method will ensure the Paint event of all 
		// child panels are taken care of.
		protected virtual void m_HScroll_ValueChanged(object sender, System.EventArgs e)
		{
			int nPosition = m_HScroll.Value;

			// A scroll value of v moves the panel to x = -v, and Y is kept so the two axes scroll
			// independently. Invalidate followed by Update repaints at once instead of waiting for
			// the message queue.
			m_ClientAreaPanel.Location	= new Point(-nPosition, m_ClientAreaPanel.Location.Y);
			this.Invalidate();
			this.Update();
		}	

		/// <summary>
		///  Event is called whenever a scroll action has been initiated
		/// </summary>
		/// <remarks>
		/// This methode also handles the refreshing of the client area 
		/// and updates the properties control
		/// </remarks>
		protected virtual void m_VScroll_ValueChanged(object sender, System.EventArgs e)
		{
			// scroll down t-p
			int nPosition = m_VScroll.Value;

			// Vertical counterpart: the panel moves to y = -value.
			m_ClientAreaPanel.Location	= new Point(m_ClientAreaPanel.Location.X, -nPosition);
			this.Invalidate();
			this.Update();
		}

		/// <summary>
		/// Resize the cells with a new width and heighth
		/// </summary>
		public void ResizeCells()
		{
			int nXpos = 0;
			int nYpos = 0;

			// Nothing to lay out before CreateCells has run. The WidthCell and HeightCell setters
			// call this during construction and land here.
			if(m_Rows == null || m_Rows.Count == 0)
				return;

			// Iterates by the stored counts, not by the collection sizes, so m_nRowCount and
			// m_nColumnCount must match the cell collections.
			for(int i=0; i<m_nRowCount; i++)
			{
				// Top edge of row i, past the column header row, one spacer pixel and the border
				// padding. With a header height of 24, a cell height of 24 and padding 1, row 2
				// starts at 24 + 48 + 1 + 1 = 74.
				nYpos			= m_Yoffset + i * m_nCellHeight + 1 + m_BorderPadding;
				LMSColumnCollection	lc			= m_Rows[i] as LMSColumnCollection;

				// set YHeader size
				if(YHeader != null && YHeader.ElementList.Count > 0)
				{
					// Assumes the row header list holds at least m_nRowCount entries whenever it
					// is non-empty, since it is indexed by the row number.
					LMSDataElement	lcY = (LMSDataElement)YHeader.ElementList[i];
					lcY.Location	= new Point(m_BorderPadding, nYpos);
					lcY.Size		= new Size(m_Xoffset , HeightCell - 1);
				}

				for(int j=0; j< m_nColumnCount; j++)
				{
					// Left edge of column j, computed like the rows. With a row header width of
					// 48, a cell width of 96 and padding 1, column 1 starts at 48 + 96 + 1 + 1 =
					// 146.
					nXpos		= m_Xoffset + j * m_nCellWidth + 1 + m_BorderPadding;							

					// set XHeader size
					if(XHeader != null && XHeader.ElementList.Count > 0)
					{
						LMSDataElement	lcX = (LMSDataElement)XHeader.ElementList[j];
						lcX.Location	= new Point(nXpos, m_BorderPadding);
						lcX.Size		= new Size(WidthCell - 1, m_Yoffset);
					}
					// set the size and the location
					LMSDataElement	ldc = lc[j] as LMSDataElement;
					ldc.Location = new Point(nXpos, nYpos);
					// One pixel less than the pitch in each direction leaves a one-pixel gap
					// between cells, and ClientAreaPanel_Paint draws the grid lines into that gap.
					ldc.Size	 = new Size(m_nCellWidth - 1, m_nCellHeight - 1);
				}
			}
			// Panel size goes first because SetScrollParams reads scrollbar visibility, which
			// ResizeControlsPanel decides.
			ResizeControlsPanel();
			SetScrollParams();
			FitSizeToCells();
		}

		/// <summary>
		/// Sizes the grid to its cells and the room of the scrollbars, limited by SizeMax; does
		/// nothing while SizeMax is not set. ResizeControlsPanel shows a bar when the cells come
		/// within the other bar's thickness of the edge, so a bar needed on one side lies under
		/// the last row or beside the last column, not over them.
		/// </summary>
		private void FitSizeToCells()
		{
			if(m_SizeMax.IsEmpty)
				return;

			Size size = new Size(Math.Min(AllCellsWidth + 1 + m_VScroll.Width, m_SizeMax.Width),
				Math.Min(AllCellsHeight + 1 + m_HScroll.Height, m_SizeMax.Height));
			if(Size != size)
				Size = size;
		}

		/// <summary>
		/// Shifts cells after a column width change. Only the resized column gets the new width.
		/// Every later column moves by offset from the location it saved before the drag, so
		/// repeated calls during one drag do not add up.
		/// </summary>
		public void ResizeColumnRange(int iResizedItem, int offset,int ResizedWidth)
		{
			if(m_Rows == null || m_Rows.Count == 0)
				return;

			for(int i = 0; i < m_Rows.Count; i++)
			{
				LMSColumnCollection	lc			= m_Rows[i] as LMSColumnCollection;
				
				// A positive offset walks left to right and a negative one right to left. Either
				// way each cell moves away from or into space its neighbour has already left.
				if(offset >= 0)
				{
					for(int j = iResizedItem; j< lc.Count; j++)
					{
						LMSDataElement ldc = lc[j] as LMSDataElement;

						if(j == iResizedItem)
						{
							ldc.Size = new Size(ResizedWidth,ldc.Height);
						}
						else
						{
							// Y is kept, so only horizontal positions change.
							ldc.Location	= new Point(ldc.LocationSaved.X + offset, ldc.Location.Y);
						}
					}
				}
				
				if(offset < 0)
				{
					for(int j = lc.Count-1; j >= iResizedItem; j--)
					{
						LMSDataElement ldc = lc[j] as LMSDataElement;

						if(j == iResizedItem)
						{
							ldc.Size = new Size(ResizedWidth,ldc.Height);
						}
						else
						{
							ldc.Location	= new Point(ldc.LocationSaved.X + offset, ldc.Location.Y);
						}
					}
				}
			}
			ResizeControlsPanel();
			SetScrollParams();
		}

		/// <summary>
		///  Clears all cells are recreates all cells with a new size
		/// </summary>
		/// <param name="nRows">
		/// The new number of rows
		/// </param>
		/// <param name="nColumns">
		/// The new number of columns
		/// </param>
		public void CreateCells(int nRows, int nColumns, string strInitVal)
		{
			// First we must destroy all controls and header items the current panel has
			DestroyCells();

			bool bUseEasyCounter = false;
			string strText;
			int nX = 0;
			int nY = 0;
			m_nRowCount		= nRows;
			m_nColumnCount	= nColumns;

			// A null or empty initial text labels each cell with its coordinates, for example
			// "(2;3)" for row 2, column 3.
			if(	 strInitVal == null
				||	 strInitVal.Equals(""))
			{
				bUseEasyCounter = true;
			}
			for (int i=0; i<nRows; i++)
			{				
				//collection of all columns of one row
				m_Columns		= new LMSColumnCollection();
				nY		= m_Yoffset + i * m_nCellHeight + 1 + m_BorderPadding;
				// Row headers are added to the same scrolling panel as the cells, so they scroll
				// with the content rather than staying fixed.
				AddHeaderElement(new Point(m_BorderPadding, nY),
									new Size(m_Xoffset, HeightCell - 1), i.ToString(), YHeader);

				for (int j=0; j<nColumns; j++)
				{
					nX				= m_Xoffset + j * m_nCellWidth + 1 + m_BorderPadding;

					// need only once
					if(i == 0)
					{
						AddHeaderElement(new Point(nX, m_BorderPadding),
							new Size(WidthCell - 1, m_Yoffset), j.ToString(), XHeader);
					}

					if(bUseEasyCounter)
						strText = "(" + i.ToString() + ";" + j.ToString() + ")";
					else
						strText = strInitVal;

					LMSDataElement		ldc	= new LMSDataElement(i,j,strText);
					// Each cell takes the grid-wide settings at creation time. Later changes to
					// ResizableCells or UseTooltips do not reach cells that already exist.
					ldc.MouseResizeable			= m_ResizableCells;
					// can be turned off/on
					ldc.TextFormat			= m_TextFormat;
					ldc.UseTooltip			= UseTooltips;

					// register the item selected state changed event
					ldc.ItemSelectedEventHandler	  += new EventHandler(OnCell_ItemSelectedEventHandler);
					ldc.ItemUnSelectedEventHandler	  += new EventHandler(OnCell_ItemUnSelectedEventHandler);
					ldc.TextChanged					  += new EventHandler(OnCell_TextChanged);
					ldc.SizeChanged					  += new EventHandler(OnCell_SizeChanged);
					ldc.ItemSaveLocationEventHandler  += new EventHandler(OnCell_ItemSaveLocationEventHandler);
					ldc.KeyDown						  += new KeyEventHandler(OnCell_KeyDown);
					ldc.KeyUp						  += new KeyEventHandler(OnCell_KeyUp);

					// Location and size are set after the handlers are attached, so the initial
					// SizeChanged reaches OnCell_SizeChanged and can raise
					// ItemDimensionChangedEventHandler during creation.
					ldc.Location					= new Point(nX, nY);
					ldc.Size						= new Size(m_nCellWidth - 1, m_nCellHeight - 1);
					
					// add the new cell to the collection and to the client area panel
					m_ClientAreaPanel.Controls.Add(ldc);
					m_Columns.Add(ldc);
				}
				m_Rows.Add(m_Columns);					
			}
			
			ResizeControlsPanel();
			SetScrollParams();
			
			// Rebuilt content always starts scrolled to the top-left.
			m_HScroll.Value = 0;
			m_VScroll.Value = 0;

			m_ClientAreaPanel.Refresh();
		}

		/// <summary>
		/// Returns a reference to the cell control at the current row and column
		/// </summary>
		/// <param name="iRow">
		/// The cell's Row
		/// </param>
		/// <param name="iCol">
		/// The cell's Column
		/// </param>
		/// <returns>
		/// ILMSDataElement
		/// </returns>
		public ILMSDataElement GetCellControl(int iRow, int iCol)
		{
			// Cells are found by the row and column index stored in each cell, not by their place
			// in the collections, with a linear scan over all cells. The result is null when
			// nothing matches.
			if(m_Rows.Count == 0)
				return null;

			for (int i=0; i<m_Rows.Count; i++)
			{
				LMSColumnCollection lc = m_Rows[i] as LMSColumnCollection;
				for(int j=0; j<lc.Count; j++)
				{
					LMSDataElement c = lc[j] as LMSDataElement;
					if(iRow.Equals(c.RowIndex) && iCol.Equals(c.ColumnIndex))
					{
						if(c != null)
						{
							return c;
						}
					}
				}
			}
			return null;
		}
		/// <summary>
		/// Sets the text of a cell to the given value
		/// </summary>
		/// <param name="iRow">
		/// The Cells row index
		/// </param>
		/// <param name="iCol">
		/// The Cells column index
		/// </param>
		/// <param name="text">
		/// The new text of the cell
		/// </param>
		/// <returns>
		/// True if the cell has been found.
		/// </returns>
		public bool SetTextAt(int iRow, int iCol, string text)
		{
			bool bRC		= true;
			LMSDataElement c= (LMSDataElement)this.GetCellControl(iRow, iCol);
			if(c != null)
			{
				// Setting Text raises the cell's TextChanged, which this grid forwards as
				// CellTextChangedEventHandler, so programmatic changes are reported like edits.
				c.Text = text;
				c.Invalidate();
				c.Update();
			}
			else
			{
				bRC	= false;
			}

			return bRC;
		}

		/// <summary>
		/// Gets the text of a cell at a specific position
		/// </summary>
		/// <param name="iRow">
		/// The cells row index
		/// </param>
		/// <param name="iCol">
		/// The cells column index
		/// </param>
		/// <param name=" text">
		/// The reference where the text value will be stored in
		/// </param>
		/// <returns>
		/// True if cell has been found, false if it has not.
		/// </returns>
		public bool GetTextAt(int iRow, int iCol, ref string text)
		{
			bool bRC		= true;
			LMSDataElement c= (LMSDataElement)this.GetCellControl(iRow, iCol);
			if(c != null)
			{
				text = c.Text;
			}
			else
			{
				bRC	= false;
			}
			return bRC;
		}

		/// <summary>
		/// Displays the next image when using ImageList support
		/// </summary>
		/// <param name="iCol">
		/// The cell's column index
		/// </param>
		/// <param name="iRow">
		/// The cell's row index
		/// </param>
		public void DisplayNextImageAt(int iCol, int iRow)
		{
			// m_iCurrentImage is one counter for the whole grid, not one per cell. With 3 images
			// it steps 0, 1, 2, 0, …
			if(!ImageList.Images.Empty)
			{
				if(m_iCurrentImage < ImageList.Images.Count - 1)
				{
					m_iCurrentImage++;
				}
				else
				{
					m_iCurrentImage = 0;
				}
				this.SetImageAt(iRow, iCol, m_iCurrentImage);
			}
		}

		/// <summary>
		/// Sets the Image at the cell once an ImageList has been set to the control
		/// </summary>
		/// <param name="iRow">
		/// The cell's row index
		/// </param>
		/// <param name="iCol">
		/// The cell's column index
		/// </param>
		/// <param name="imageIndex">
		/// The imageIndex value of the cell the index will point to this image in the ImageList
		/// </param>
		/// <returns>
		/// </returns>
		public bool SetImageAt(int iRow, int iCol, int imageIndex)
		{
			LMSDataElement c= (LMSDataElement)this.GetCellControl(iRow, iCol);
			// Returns false when the cell is not found, no ImageList is set, the list is empty, or
			// the index is outside 0 to Count - 1.
			if(c != null && ImageList != null && ImageList.Images.Count > 0)
			{
				if( imageIndex >= 0 && imageIndex < ImageList.Images.Count)
				{
					// The cell gets a Bitmap taken from the ImageList.
					c.IconImage	= (Bitmap)ImageList.Images[imageIndex] ;
					m_ClientAreaPanel.Refresh();
					return true;
				}
				else
				{
					return false;
				}
			}
			return false;
		}

		/// <summary>
		/// Adds a new cell at the end of any existing collection of rows
		///  </summary>
		/// <param name="strInitVal">
		/// The initialization value (text) of the new cell
		/// </param>
		public void AddRow(string strInitVal)
		{
			int iYpos = 0;
			if(m_Rows != null)
			{
				// if a column will be added while there are no cells..
				if(m_nColumnCount == 0)
				{
					this.AddColumn(strInitVal);
					return;
				}

				LMSColumnCollection lcRow		= new LMSColumnCollection();
				// positionioning
				int nYpos		= m_nRowCount;
				// The new row header goes just below the current content, and the new cells take
				// their Y from it.
				AddHeaderElement(new Point(m_BorderPadding, AllCellsHeight),
					new Size(m_Xoffset, m_nCellHeight - 1), nYpos.ToString(), YHeader);
				
				LMSDataElement  lRowHeaderCell	 = (LMSDataElement)YHeader.ElementList[YHeader.ElementList.Count - 1];

				// adding a row can only be done if we have at least 1 cell
				iYpos								= lRowHeaderCell.Location.Y;
				
				// positioning

				if(XHeader.ElementList.Count != m_nColumnCount)
					return;

				for(int i=0; i<m_nColumnCount; i++)
				{
					// get the header element
					LMSDataElement	lColHeaderCell	= (LMSDataElement)XHeader.ElementList[i];								

					// create new cell.
					LMSDataElement ldc				= new LMSDataElement(m_nRowCount,i,strInitVal);
					ldc.MouseResizeable				= m_ResizableCells;
					//can be turnde off/on
					ldc.TextFormat				= m_TextFormat;
					
					ldc.UseTooltip				= UseTooltips;

					// register the item selected state changed event
					ldc.ItemSelectedEventHandler    += new EventHandler(OnCell_ItemSelectedEventHandler);
					ldc.ItemUnSelectedEventHandler  += new EventHandler(OnCell_ItemUnSelectedEventHandler);
					ldc.ItemSaveLocationEventHandler    += new EventHandler(OnCell_ItemSaveLocationEventHandler);
					ldc.SizeChanged					  += new EventHandler(OnCell_SizeChanged);
					ldc.TextChanged					  += new EventHandler(OnCell_TextChanged);
					ldc.KeyDown						  += new KeyEventHandler(OnCell_KeyDown);
					ldc.KeyUp						  += new KeyEventHandler(OnCell_KeyUp);

					// positionioning
					ldc.Location					= new Point(lColHeaderCell.Location.X, iYpos);
					ldc.Size						= new Size(lColHeaderCell.Width, m_nCellHeight - 1);

					// add new cell to client panel and the new collection	
					m_ClientAreaPanel.Controls.Add(ldc);
					lcRow.Add(ldc);
				}

				// positioning
				m_Rows.Add(lcRow);
				// set the new actual row count
				m_nRowCount = m_Rows.Count;

				ResizeControlsPanel();
				SetScrollParams();
				// After adding a row the view jumps back to the top.
				m_VScroll.Value = 0;

				m_ClientAreaPanel.Refresh();
			}
		}

		/// <summary>
		/// Removes the last row in the control's rows collection
		/// </summary>
		public void RemoveLastRow()
		{
			if(m_Rows != null && m_Rows.Count > 0)
			{
				// remove the last row
				LMSColumnCollection lc	= m_Rows[m_Rows.Count - 1] as LMSColumnCollection;

				// Cells are removed from the front until the row is empty. Each is also taken out
				// of the panel and disposed, so references to it become invalid.
				while(lc.Count != 0)
				{
					LMSDataElement item = (LMSDataElement)lc[0];

					item.ItemSelectedEventHandler		-= new EventHandler(OnCell_ItemSelectedEventHandler);
					item.ItemUnSelectedEventHandler		-= new EventHandler(OnCell_ItemUnSelectedEventHandler);
					item.TextChanged					-= new EventHandler(OnCell_TextChanged);
					item.SizeChanged					-= new EventHandler(OnCell_SizeChanged);
					item.ItemSaveLocationEventHandler			+= new EventHandler(OnCell_ItemSaveLocationEventHandler);
					item.KeyDown						-= new KeyEventHandler(OnCell_KeyDown);
					item.KeyUp							-= new KeyEventHandler(OnCell_KeyUp);
					lc.Remove(item);
					m_ClientAreaPanel.Controls.Remove(item);
					item.Dispose();
				}
				// The header is removed by the row's index before the row itself leaves m_Rows,
				// while Count - 1 still names it.
				RemoveHeaderElement(m_Rows.Count - 1, YHeader);
				
				m_Rows.Remove(lc);
				// update member m_nRows
				m_nRowCount = m_Rows.Count;

				SetScrollParams();
				ResizeControlsPanel();
			
				m_VScroll.Value = 0;

				m_ClientAreaPanel.Refresh();
			}
		}

		/// <summary>
		/// Adds a new column at the X - position
		/// </summary>
		/// <param name="strInitVal">
		/// The initialization text of the new cells in this column
		/// </param>
		public void AddColumn(string strInitVal) 
		{

			int iXpos = 0;
			if(m_Rows != null && m_Rows.Count > 0)
			{
				// The new column header goes right of the current content, at AllCellsWidth.
				AddHeaderElement(new Point(AllCellsWidth, m_BorderPadding),
					new Size(WidthCell - 1, m_Yoffset), m_nColumnCount.ToString(), XHeader);

				LMSDataElement lColHeaderCell = (LMSDataElement)XHeader.ElementList[XHeader.ElementList.Count-1];
				iXpos							= lColHeaderCell.Location.X;

				for (int i=0; i<m_Rows.Count; i++)  
				{
					LMSColumnCollection lcColumn	 = m_Rows[i] as LMSColumnCollection;
					LMSDataElement lRowHeaderCell		= (LMSDataElement)YHeader.ElementList[i];

					// create cell
					LMSDataElement ldc				= new LMSDataElement(i,m_nColumnCount,strInitVal);
					ldc.MouseResizeable				= m_ResizableCells;
					ldc.TextFormat				= m_TextFormat;
					ldc.UseTooltip				= UseTooltips;

					// register the item selected state changed event
					ldc.ItemSelectedEventHandler	+= new EventHandler(OnCell_ItemSelectedEventHandler);
					ldc.ItemUnSelectedEventHandler  += new EventHandler(OnCell_ItemUnSelectedEventHandler);
					ldc.ItemSaveLocationEventHandler	+= new EventHandler(OnCell_ItemSaveLocationEventHandler);
					ldc.SizeChanged					+= new EventHandler(OnCell_SizeChanged);
					ldc.TextChanged					+= new EventHandler(OnCell_TextChanged);
					ldc.KeyDown						+= new KeyEventHandler(OnCell_KeyDown);
					ldc.KeyUp						+= new KeyEventHandler(OnCell_KeyUp);

					// positionioning
					ldc.Location					= new Point(iXpos, lRowHeaderCell.Location.Y);
					// Each new cell takes Y and height from its row header, so resized rows keep
					// their heights in the new column.
					ldc.Size						= new Size(WidthCell - 1, lRowHeaderCell.Height);

					// add cell to client panel
					m_ClientAreaPanel.Controls.Add(ldc);
					// add cell at last position of the colelction
					lcColumn.Add(ldc);
				}
				// postioning
				m_nColumnCount++;
			}

			ResizeControlsPanel();
			SetScrollParams();

			m_HScroll.Value = 0;
			m_ClientAreaPanel.Refresh();
		}

		/// <summary>
		/// Removes the last column of the collections
		/// </summary>
		public void RemoveLastColumn()
		{
			if(m_Rows != null)
			{
				for(int i=0; i<m_Rows.Count; i++)
				{
					LMSColumnCollection lc	= m_Rows[i] as LMSColumnCollection;
					// Removal stops at the first empty row, before the header and the column count
					// are touched.
					if(lc.Count == 0)
						return;

					LMSDataElement	ldc		= lc[m_nColumnCount - 1] as LMSDataElement;

					ldc.ItemSelectedEventHandler		-= new EventHandler(OnCell_ItemSelectedEventHandler);
					ldc.ItemUnSelectedEventHandler		-= new EventHandler(OnCell_ItemUnSelectedEventHandler);
					ldc.TextChanged						-= new EventHandler(OnCell_TextChanged);
					ldc.SizeChanged						-= new EventHandler(OnCell_SizeChanged);
					ldc.ItemSaveLocationEventHandler			-= new EventHandler(OnCell_ItemSaveLocationEventHandler);
					ldc.KeyDown							-= new KeyEventHandler(OnCell_KeyDown);
					ldc.KeyUp							-= new KeyEventHandler(OnCell_KeyUp);
					// cell needs to be removed from collection and from client panel
					lc.Remove(ldc);
					m_ClientAreaPanel.Controls.Remove(ldc);
					ldc.Dispose();
				}
				RemoveHeaderElement(m_nColumnCount - 1, XHeader);
				m_nColumnCount--;

			}
			ResizeControlsPanel();
			SetScrollParams();
			// The panel is moved back to x = 0 directly as well as through the scroll value, so
			// the view is reset even if the value was already 0.
			m_ClientAreaPanel.Location = new Point(0, m_ClientAreaPanel.Location.Y);
			m_HScroll.Value = 0;
			m_ClientAreaPanel.Refresh();
		}

		/// <summary>
		/// Destroys all cells that the control holds
		/// </summary>
		public void DestroyCells()
		{
			if(m_Rows != null)
			{
				// Rows and cells are removed from the front until empty, because removing while
				// iterating by index would skip items.
				while (m_Rows.Count != 0)
				{
					LMSColumnCollection lc		= m_Rows[0] as LMSColumnCollection;
					while(lc.Count != 0)
					{
						LMSDataElement item = (LMSDataElement)lc[0];
						item.ItemSelectedEventHandler -=new EventHandler(OnCell_ItemSelectedEventHandler);
						item.ItemUnSelectedEventHandler -=new EventHandler(OnCell_ItemUnSelectedEventHandler);
						item.TextChanged -= new EventHandler(OnCell_TextChanged);
						item.SizeChanged						-= new EventHandler(OnCell_SizeChanged);
						item.ItemSaveLocationEventHandler			-= new EventHandler(OnCell_ItemSaveLocationEventHandler);
						item.KeyDown -= new KeyEventHandler(OnCell_KeyDown);
						item.KeyUp -= new KeyEventHandler(OnCell_KeyUp);
						// cell needs to be removed from collection and from client panel
						lc.Remove(item);
						m_ClientAreaPanel.Controls.Remove(item);
						item.Dispose();
					}
					m_Rows.Remove(lc);
					lc.Clear();
				}
				// The counts are reset here, so any later layout sees an empty grid.
				m_Rows.Clear();
				// postioning
				m_nRowCount			= 0;
				m_nColumnCount		= 0;
				// make the scrollbar disappear
				m_HScroll.Visible	= false;
				m_VScroll.Visible	= false;
			}

			if(XHeader != null)
			{
				// Header elements are disposed too, so the header lists are empty afterwards and
				// ResizeCells skips header layout until CreateCells rebuilds them.
				while(XHeader.ElementList.Count != 0)
				{
					LMSDataElement item = (LMSDataElement)XHeader.ElementList[0];
					item.ItemSelectedEventHandler		-=new EventHandler(OnCell_ItemSelectedEventHandler);
					item.TextChanged					-= new EventHandler(OnCell_TextChanged);

					XHeader.ElementList.Remove(item);
					m_ClientAreaPanel.Controls.Remove(item);
					item.Dispose();
				}
			}
			if(YHeader != null)
			{
				while(YHeader.ElementList.Count != 0)
				{
					LMSDataElement item = (LMSDataElement)YHeader.ElementList[0];
					item.ItemSelectedEventHandler -=new EventHandler(OnCell_ItemSelectedEventHandler);
					item.TextChanged			  -= new EventHandler(OnCell_TextChanged);
					YHeader.ElementList.Remove(item);
					m_ClientAreaPanel.Controls.Remove(item);
					item.Dispose();
				}
			}
			this.Refresh();
		}

		/// <summary>
		/// Returns arraylist of referneces to the elements of a particular column
		/// </summary>
		/// <param name="iCol">
		/// The Index of the column
		/// </param>
		public ArrayList GetColumnElements(int iCol)
		{
			ArrayList columnelementlist = new ArrayList();
			
			if(m_Rows != null && m_Rows.Count > 0)
			{
				for(int i=0; i<m_Rows.Count; i++)
				{
					LMSColumnCollection lc	= m_Rows[i] as LMSColumnCollection;
					// Empty rows are skipped, so the returned list can be shorter than the row
					// count. It holds references to the live cell controls.
					if(lc.Count > 0)
					{
						LMSDataElement ldc	= lc[iCol] as LMSDataElement;	
						columnelementlist.Add(ldc);
					}
				}
			}

			return columnelementlist;
		}

		/// <summary>
		/// Returns arraylist of referneces to the elements of a particular row
		/// </summary>
		/// <param name="iRow">
		/// The Index of the row
		/// </param>
		public ArrayList GetRowElements(int iRow)
		{
			ArrayList rowelementlist = new ArrayList();
			if(m_Rows != null && m_Rows.Count > 0)
			{
				// An out-of-range iRow throws instead of returning an empty list. The empty case
				// applies only when there are no rows at all.
				LMSColumnCollection lc	= m_Rows[iRow] as LMSColumnCollection;

				if(lc.Count > 0)
				{
					for(int i=0; i<lc.Count; i++)
					{
						LMSDataElement ldc	= lc[i] as LMSDataElement;	
						rowelementlist.Add(ldc);
					}
				}
			}
			return rowelementlist;
		}

		/// <summary>
		/// Sets the text of a HeaderElement in the XHeader control
		/// </summary>
		/// <param name="index">
		/// The index of the element
		/// </param>
		/// <param name="htext">
		/// The new text
		/// </param>
		public void SetHeaderText_X(int index, string htext)
		{
			XHeader.SetTextAt(index, htext);
		}

		/// <summary>
		/// Sets the text of a HeaderElement in the YHeader control
		/// </summary>
		/// <param name="index">
		/// The index of the element
		/// </param>
		/// <param name="htext">
		/// The new text
		/// </param>
		public void SetHeaderText_Y(int index, string htext)
		{
			YHeader.SetTextAt(index, htext);
		}

		/// <summary>
		/// Gets the text of a HeaderElement in the XHeader control
		/// </summary>
		/// <param name="index">
		/// The index of the element
		/// </param>
		/// <param name="htext">
		/// The reference of the string value where the text will be put in
		/// </param>
		public void GetHeaderText_X(int index, ref string htext)
		{
			XHeader.GetTextAt(index, ref htext);
		}

		/// <summary>
		/// Gets the text of a HeaderElement in the YHeader control
		/// </summary>
		/// <param name="index">
		/// The index of the element
		/// </param>
		/// <param name="htext">
		/// The reference of the string value where the text will be put in
		/// </param>
		public void GetHeaderText_Y(int index, ref string htext)
		{
			YHeader.GetTextAt(index, ref htext);
		}

		/// <summary>
		/// Sets the width of a Column
		/// </summary>
		/// <param name="index">
		/// The index
		/// </param>
		/// <param name="width">
		/// The wdith
		/// </param>
		public void SetColumnWidth(int index, int width)
		{
			// The width is set on the column header only. Cells follow when the header reports a
			// position change, through RepositionCells_X.
			LMSDataElement item	 = (LMSDataElement)XHeader.ElementList[index];
			item.WidthCell		 = width;
			Refresh();
		}

		/// <summary>
		/// Sets the height of a Row
		/// </summary>
		/// <param name="index">
		/// The index of the row
		/// </param>
		/// <param name="height">
		/// The height 
		/// </param>
		public void SetRowHeight(int index, int height)
		{
			// The height is set on the row header only. Cells follow through RepositionCells_Y.
			LMSDataElement item	 = (LMSDataElement)YHeader.ElementList[index];
			item.HeightCell		 = height;
			Refresh();
		}

		/// <summary>
		/// Sets the text of all cells in the given column
		/// </summary>
		/// <param name="iCol">
		/// The index of the column
		/// </param>
		/// <param name="Strings">
		/// A string values collection that contains the text values
		/// </param>
		private void SetColumnElements(int iCol, ArrayList Strings)
		{
			// Nothing is written unless exactly one string per row is given.
			if(m_Rows.Count != Strings.Count)
				return;

			if(m_Rows != null && m_Rows.Count > 0)
			{
				for(int i=0; i<m_Rows.Count; i++)
				{
					LMSColumnCollection lc	= m_Rows[i] as LMSColumnCollection;
					if(lc.Count > 0)
					{
						string s				= (string)Strings[i];
						LMSDataElement ldc		= lc[iCol] as LMSDataElement;	
						// Only text is written. The cell controls keep their positions and
						// row/column indices, so a sort moves values, not controls.
						ldc.Text				= s;
					}
				}
			}
		}

		/// <summary>
		/// Adds an element to a HeaderControl
		/// </summary>
		/// <param name="pos">
		/// The item's position
		/// </param>
		/// <param name="size">
		/// The items size
		/// </param>
		/// <param name="text">
		/// The items text
		/// </param>
		private void AddHeaderElement(Point pos, Size size, string text, LMSHeaderControl Header)
		{
			LMSDataElement item = new LMSDataElement();
			item.MouseResizeable= m_ResizableCells;
			// Header elements are the same control type as cells, marked as headers and placed on
			// the same scrolling panel.
			item.IsHeaderElement= true;
			item.TextFormat					= m_TextFormat;							
			item.UseTooltip					= UseTooltips;
			item.Text					= text;
			item.Location				= pos;
			item.Size					= size;
			m_ClientAreaPanel.Controls.Add(item);
			
			// The element goes to this grid's header field of the matching axis, chosen by the
			// header's type rather than by the object passed in.
			if(Header.HeaderType == EnumHeaderType.LMSHEADER_X)
			{
				item.HeaderType			= EnumHeaderType.LMSHEADER_X;
				XHeader.Add(item);
			}
			else if(Header.HeaderType == EnumHeaderType.LMSHEADER_Y)
			{
				item.HeaderType			= EnumHeaderType.LMSHEADER_Y;
				YHeader.Add(item);
			}
			this.Invalidate();
		}

		/// <summary>
		/// Removes an item from a header control
		/// </summary>
		/// <param name="index">
		/// The index of the element
		/// </param>
		/// <param name="Header">
		/// The header control the element resides in
		/// </param>
		private void RemoveHeaderElement(int index, LMSHeaderControl Header)
		{
			LMSDataElement item	 = null;

			if(Header.HeaderType == EnumHeaderType.LMSHEADER_X)
			{
				item = XHeader.RemoveAt(index);
			}
			else if(Header.HeaderType == EnumHeaderType.LMSHEADER_Y)
			{
				item = YHeader.RemoveAt(index);
			}
			// RemoveAt may return null, for example for an index out of range; only a returned
			// element is taken off the panel and disposed.
			if(item != null)
			{
				m_ClientAreaPanel.Controls.Remove(item);
				item.Dispose();
			}
			this.Invalidate();
			this.Update();
		}

		/// <summary>
		/// Clears the list of currently selected items and removes the highlight.
		/// </summary>
		private void ClearSelectedItemList()
		{
			if( SelectedItemsList != null && SelectedItemsList.Count > 0)
			{
				// Items are unselected and removed from the front until the list is empty. The
				// selection changed event fires once, and only if something was selected.
				while(SelectedItemsList.Count != 0)
				{
					LMSDataElement	item = (LMSDataElement)SelectedItemsList[0];
					item.Selected	= false;
					SelectedItemsList.Remove(item);
				}
				UpdateSelection();	
			}
		}

		/// <summary>
		/// Called after the XHeader resize event or reposition has gone to update cell header properties
		/// </summary>
		/// <param name="iStartResize">
		/// The first index of the element which needs to be changed.
		/// </param>
		private void RepositionCells_X(int iStartResize)
		{
			// Cells are realigned only when the header counts match the cell collections, so a
			// partly built grid is left alone.
			if(m_Rows.Count != YHeader.ElementList.Count)
				return;

			for(int i=0; i<m_Rows.Count; i++)
			{
				LMSColumnCollection	lc			= m_Rows[i] as LMSColumnCollection;

				if(lc.Count != XHeader.ElementList.Count)
					return;

				for(int j = iStartResize; j< lc.Count; j++)
				{
					LMSDataElement		ldc		= lc[j] as LMSDataElement;
					LMSDataElement		rc		= (LMSDataElement)XHeader.ElementList[j];
					
					// Each cell from the changed column onward copies X and width from its column
					// header, and keeps its own Y.
					ldc.Location				= new Point(rc.Location.X, ldc.Location.Y);
					ldc.Width					= rc.Width;
				}
			}
			ResizeControlsPanel();
			SetScrollParams();
		}

		/// <summary>
		/// Called after the YHeader resize event or reposition has gone to update cell header properties
		/// </summary>
		/// <param name="iStartResize">
		/// The first index of the element which needs to be changed.
		/// </param>
		private void RepositionCells_Y(int iStartResize)
		{
			if(m_Rows.Count != YHeader.ElementList.Count)
				return;

			for(int i=iStartResize; i<m_Rows.Count; i++)
			{
				LMSColumnCollection	lc		= m_Rows[i] as LMSColumnCollection;
				LMSDataElement 		rc		= (LMSDataElement)YHeader.ElementList[i];
			
				for(int j = 0; j< lc.Count; j++)
				{
					LMSDataElement		ldc	= lc[j] as LMSDataElement;

					// Each cell from the changed row onward copies Y and height from its row
					// header, and keeps its own X.
					ldc.Location			= new Point(ldc.Location.X ,  rc.Location.Y);
					ldc.Height				= rc.Height;
				}
			}
			ResizeControlsPanel();
			SetScrollParams();
		}

		// set the parameters of a whole row
		/// <summary>
		/// Sets the state of the whole row to selcted if bselect = true; removes
		/// from selectedItemList and sets selectedrow value for last selected
		/// </summary>
		/// <param name="iRow">
		/// The specific row index
		/// </param>
		/// <param name="bSelect">
		/// True if the selecte state of the row is set to selected
		/// </param>
		public void SetRowSelectedState(int iRow, bool bSelect)
		{
			if(m_Rows != null && m_Rows.Count > 0)
			{				
				// Any earlier selection is cleared first, so the row becomes the only selection.
				this.ClearSelectedItemList();  // positioning				
				SelectedRowIndex = iRow;	// positioning
				
				LMSColumnCollection	lc			= m_Rows[iRow] as LMSColumnCollection;
				if(lc.Count > 0)
				{
					for(int j=0; j<lc.Count; j++)
					{
						LMSDataElement	ldc		= lc[j] as LMSDataElement;

						// With bSelect false the call only clears the selection and records the
						// row index.
						if(bSelect)
						{
							SelectedItemsList.Add(ldc);
							ldc.Selected	= true;
						}
					}
				}
				this.UpdateSelection();	
			}
		}

		/// <summary>
		/// Sets the state of the whole column to selcted if bselect = true; removes
		/// from selectedItemList and sets selectedrow value for last selected
		/// </summary>
		/// <param name="iCol">
		/// The specific row index
		/// </param>
		/// <param name="bSelect">
		/// True if the selecte state of the row is set to selected
		/// </param>
		public void SetColumnSelectedState(int iCol, bool bSelect)
		{
			if(m_Rows != null && m_Rows.Count > 0)
			{
				this.ClearSelectedItemList();  

				for(int i=0; i<m_Rows.Count; i++)
				{
					LMSColumnCollection	lc			= m_Rows[i] as LMSColumnCollection;
					if(lc.Count > 0)
					{
						// The index is recorded only when at least one row has cells.
						SelectedColumnIndex = iCol;  // positioning
						LMSDataElement item = lc[iCol] as LMSDataElement;

						if(bSelect)
						{
							item.Selected		= true;
							SelectedItemsList.Add(item);
						}
					}
				}
				this.UpdateSelection();	
			}
		}

		/// <summary>
		/// Updates the selected state to the last selected item
		/// </summary>
		private void UpdateSelection()	
		{
			if(CellSelectionChangedEventHandler != null)
			{
				// Listeners get null as the event arguments and must read SelectedItemsList
				// themselves.
				CellSelectionChangedEventHandler(this, null);
			}
		}
		#endregion
		#region Event Processing

		/// <summary>
		/// Event called if a character has been entered into the cell element
		/// </summary>
		/// <param name="sender">
		/// The sender object or any empty object if Expected if sender is not used
		/// </param>
		/// <param name="e">
		/// Empty EventArgs
		/// </param>
		private void OnCell_KeyDown(object sender, KeyEventArgs e)
		{
			// Only Control on its own counts. Ctrl+Shift, for example, does not start a
			// multi-selection.
			if(e.Modifiers == Keys.Control)
			{
				this.m_bControlKeyDown = true;
			}
		}

		/// <summary>
		/// Event called if a character has been entered into the cell element
		/// </summary>
		/// <param name="sender">
		/// The sender object or any empty object if Expected if sender is not used
		/// </param>
		/// <param name="e">
		/// Empty EventArgs
		/// </param>
		private void OnCell_KeyUp(object sender, KeyEventArgs e)
		{
			// Releasing any key ends the Control state, not only the Control key.
			this.m_bControlKeyDown = false;
		}

		/// <summary>
		/// Event called if a item has been selected
		/// </summary>
		/// <param name="sender">
		/// The sender object or any empty object if Expected if sender is not used
		/// </param>
		/// <param name="e">
		/// Empty EventArgs
		/// </param>
		private void OnCell_ItemSelectedEventHandler(object sender, EventArgs e)
		{
			LMSDataElement cEvent;
			cEvent = (LMSDataElement)sender;

			switch(m_eSelectionMode)
			{
			case EnumGridSelectionMode.LMSGRIDSELMODE_CELLSELECTION:
				{
					// Selecting a single cell clears any header highlight, so a header does not
					// look selected while only one cell is.
					if(YHeader.SelectedItem != null)
						YHeader.SelectedItem.Selected	= false;

					if(XHeader.SelectedItem != null)
						XHeader.SelectedItem.Selected	= false;

					ClearSelectedItemList();			
					SelectedItemsList.Add(cEvent);
					this.UpdateSelection();
				}break;
			case EnumGridSelectionMode.LMSGRIDSELMODE_MULTISELECT:
				{
					if(YHeader.SelectedItem != null)
						YHeader.SelectedItem.Selected	= false;

					if(XHeader.SelectedItem != null)
						XHeader.SelectedItem.Selected	= false;

					// With Control held and something already selected, the cell is appended
					// without clearing. A Control-click on an empty selection starts a new one.
					if(m_bControlKeyDown && SelectedItemsList.Count > 0)
					{
						SelectedItemsList.Add(cEvent);
						this.UpdateSelection();;
						return;
					}
					
					ClearSelectedItemList();

					SelectedItemsList.Add(cEvent);
					this.UpdateSelection();
				}break;
			case EnumGridSelectionMode.LMSGRIDSELMODE_ROW:
				{
					ClearSelectedItemList();

					// The clicked cell stands for its whole row. SetRowSelectedState clears and
					// reselects, so the row's cells become the selection.
					SelectedRowIndex				 = cEvent.RowIndex;
					this.SetRowSelectedState(this.SelectedRowIndex, true);
					this.UpdateSelection();
				}break;
			case EnumGridSelectionMode.LMSGRIDSELMODE_COLUMN:
				{
					ClearSelectedItemList();

					SelectedColumnIndex				= cEvent.ColumnIndex;
					this.SetColumnSelectedState(this.SelectedColumnIndex, true);
					this.UpdateSelection();
				}break;
			case EnumGridSelectionMode.LMSGRIDSELMODE_NONE:
				{
					// In no-selection mode the cell's own selection is undone right away, and any
					// list contents are dropped.
					cEvent.Selected = false;

					ClearSelectedItemList();
				}break;
			}			
		}

		/// <summary>
		/// Event called if a item has been unselected
		/// </summary>
		/// <param name="sender">
		/// The sender object or any empty object if Expected if sender is not used
		/// </param>
		/// <param name="e">
		/// Empty EventArgs
		/// </param>
		private void OnCell_ItemUnSelectedEventHandler(object sender, EventArgs e)
		{
			LMSDataElement c;
			c	= (LMSDataElement)sender;
			// Unselecting a cell always clears the whole selection.
			ClearSelectedItemList();

			//unselect the border higlight of  a previous selected header
			//this is not what we want if we are use CELLSELECTION mode as the headers always need to have the correct selected state

			//a header has been selected
			if(YHeader.SelectedItem != null && YHeader.SelectedItem.Selected == true)
			{
				YHeader.SelectedItem.Selected = false;

				c.Selected						   = true;
				SelectedItemsList.Add(c);
				this.UpdateSelection();
			}
			if(XHeader.SelectedItem != null && XHeader.SelectedItem.Selected == true)
			{
				XHeader.SelectedItem.Selected	= false;
				c.Selected						= true;
				SelectedItemsList.Add(c);
				this.UpdateSelection();
			}
		}

		/// <summary>
		/// Event called if a item has been changed
		/// </summary>
		/// <param name="sender">
		/// The sender object or any empty object if Expected if sender is not used
		/// </param>
		/// <param name="e">
		/// Empty EventArgs
		/// </param>
		private void OnCell_TextChanged(object sender, EventArgs e)
		{
			LMSDataElement c;
			c	= (LMSDataElement)sender;

			CellActionEventArgs arg = new CellActionEventArgs();
			arg.iColumnIndex	= c.ColumnIndex;
			arg.iRowIndex		= c.RowIndex;

			if(CellTextChangedEventHandler != null)
			{
				CellTextChangedEventHandler(this, arg);
			}
		}

		/// <summary>
		/// Event called if a items size has been changed
		/// </summary>
		/// <param name="sender">
		/// The sender object or any empty object if Expected if sender is not used
		/// </param>
		/// <param name="e">
		/// Empty EventArgs
		/// </param>
		private void OnCell_SizeChanged(object sender, EventArgs e)
		{
			if(ItemDimensionChangedEventHandler != null)
			{
				ItemDimensionChangedEventHandler(sender, e);
			}
		}

		/// <summary>
		/// Event called if a item location needs to be saved
		/// </summary>
		/// <param name="sender">
		/// The sender object or any empty object if Expected if sender is not used
		/// </param>
		/// <param name="e">
		/// Empty EventArgs
		/// </param>
		private void OnCell_ItemSaveLocationEventHandler(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// Event called if a header item has been selected
		/// </summary>
		/// <param name="sender">
		/// The sender object or any empty object if Expected if sender is not used
		/// </param>
		/// <param name="e">
		/// Empty EventArgs
		/// </param>
		private void OnHeaderItemSelectedEventHandler(object sender, EventArgs e)
		{
			// In row and column modes, header clicks are ignored here because cell clicks already
			// select whole rows or columns.
			if(SelectionMode == EnumGridSelectionMode.LMSGRIDSELMODE_COLUMN ||
				SelectionMode == EnumGridSelectionMode.LMSGRIDSELMODE_ROW)
				return;

			LMSHeaderControl.HeaderEventArgs c = (LMSHeaderControl.HeaderEventArgs)e;
	
			if(c.eHeaderType == EnumHeaderType.LMSHEADER_X)			//X-Axis positionchanging event
			{
				// Selecting a column removes the highlight from the row header at the last
				// selected row index, so only one axis shows as selected.
				LMSDataElement lLastLeadingitem	 = (LMSDataElement)YHeader.ElementList[this.SelectedRowIndex];
				lLastLeadingitem.Selected		 = false;

				ClearSelectedItemList();

				this.SelectedColumnIndex				 = c.ItemIndex;
				this.SetColumnSelectedState(SelectedColumnIndex, true);
			}
			if(c.eHeaderType == EnumHeaderType.LMSHEADER_Y)			// Y-Axis positionchanging event
			{
				// Selecting a row likewise removes the highlight from the column header at the
				// last selected column index.
				LMSDataElement lLasttrailingItem	 = (LMSDataElement)XHeader.ElementList[this.SelectedColumnIndex];
				lLasttrailingItem.Selected			 = false;

				ClearSelectedItemList();

				this.SelectedRowIndex					 = c.ItemIndex;
				this.SetRowSelectedState(SelectedRowIndex, true);
			}
		}

		/// <summary>
		/// Event called if a header item has been unselected
		/// </summary>
		/// <param name="sender">
		/// The sender object or any empty object if Expected if sender is not used
		/// </param>
		/// <param name="e">
		/// Empty EventArgs
		/// </param>
		private void OnHeaderItemUnSelectedEventHandler(object sender, EventArgs e)
		{
			if(SelectionMode == EnumGridSelectionMode.LMSGRIDSELMODE_COLUMN ||
				SelectionMode == EnumGridSelectionMode.LMSGRIDSELMODE_ROW)
				return;

			LMSHeaderControl.HeaderEventArgs c = (LMSHeaderControl.HeaderEventArgs)e;

			if(c.eHeaderType == EnumHeaderType.LMSHEADER_X)			//X-Axis positionchanging event
			{
				this.ClearSelectedItemList();

			}

			if(c.eHeaderType == EnumHeaderType.LMSHEADER_Y)			// Y-Axis positionchanging event
			{
				this.ClearSelectedItemList();
			}
		}

		/// <summary>
		/// Event called if the position of a header item has has been changed
		/// </summary>
		/// <param name="sender">
		/// The sender object or any empty object if Expected if sender is not used
		/// </param>
		/// <param name="e">
		/// Empty EventArgs
		/// </param>
		// Here we mainly move and resize the cells
		private void OnChangedHeaderItemPositionEventHandler(object sender, EventArgs e)
		{
			LMSHeaderControl.HeaderEventArgs c = (LMSHeaderControl.HeaderEventArgs)e;

			if(c.eHeaderType == EnumHeaderType.LMSHEADER_X)			//X-Axis positionchanging event
			{
				// Cells follow header moves or resizes, starting from the header that changed.
				this.RepositionCells_X(c.ItemIndex);
			}

			if(c.eHeaderType == EnumHeaderType.LMSHEADER_Y)			// Y-Axis positionchanging event
			{
				this.RepositionCells_Y(c.ItemIndex);
			}
		}

		/// <summary>
		/// Event called if the position of a header item is being changed
		/// </summary>
		/// <param name="sender">
		/// The sender object or any empty object if Expected if sender is not used
		/// </param>
		/// <param name="e">
		/// Empty EventArgs
		/// </param>
		private void OnChangingHeaderItemPositionEventHandler(object sender, EventArgs e)
		{
			LMSHeaderControl.HeaderEventArgs c = (LMSHeaderControl.HeaderEventArgs)e;
		}

		/// <summary>
		/// Event called if the text of a header item has been changed
		/// </summary>
		/// <param name="sender">
		/// The sender object or any empty object if Expected if sender is not used
		/// </param>
		/// <param name="e">
		/// Empty EventArgs
		/// </param>
		private void OnHeaderTextChangedEventHandler(object sender, EventArgs e)
		{
			
		}

		/// <summary>
		/// Event called if a header item has been doubleclicked
		/// </summary>
		/// <param name="sender">
		/// The sender object or any empty object if Expected if sender is not used
		/// </param>
		/// <param name="e">
		/// Empty EventArgs
		/// </param>
		private void OnHeaderItemDoubleClickedEventHandler(object sender, EventArgs e)
		{
			LMSHeaderControl.HeaderEventArgs c	= (LMSHeaderControl.HeaderEventArgs)e;
			LMSDataElement lastdoubleclicked	= (LMSDataElement)(c.eHeaderType == EnumHeaderType.LMSHEADER_X ? XHeader : YHeader).ElementList[c.ItemIndex];
			
			switch(c.eHeaderType)
			{
			case EnumHeaderType.LMSHEADER_X:
				{
					int columnindex = c.ItemIndex;
					ArrayList columnstrings		= new ArrayList();	//container for all text strings of a specific column

					ArrayList columnelementlist = new ArrayList();
					
					// The list holds the live cell controls of the column. Sorting rearranges only
					// the list, and the texts are then written back in that order.
					columnelementlist	= GetColumnElements(columnindex);

					//Get ascending/descending from header element
					//QuickSort Setup
					LMSQuickSort sortedarray	= new LMSQuickSort();
					sortedarray.NumericCompare	= false;
					// Each column header keeps its own last sort direction, so repeated
					// double-clicks alternate between ascending and descending.
					sortedarray.SortDirection	= lastdoubleclicked.LastSortState ;
					// Text comparison, so "10" sorts before "9".
					sortedarray.LMSInsertionSort(columnelementlist, 0, columnelementlist.Count-1);

					//put all cell control into lelementlist with corresponding text string
					//Now it's easy to put sorted controls list into the current column
					for(int i=0; i< columnelementlist.Count; i++ )
					{
						LMSDataElement celement = (LMSDataElement)columnelementlist[i];

						columnstrings.Add(celement.Text);
					}

					//assign the elements of sorted ilist to columnelements collection
					SetColumnElements(columnindex, columnstrings);		

					//Give indication of last Sortingresult
					if(lastdoubleclicked.LastSortState == SortDirections.LMSSORT_DESCENDING)
						lastdoubleclicked.LastSortState = SortDirections.LMSSORT_ASCENDING;
					else
						lastdoubleclicked.LastSortState = SortDirections.LMSSORT_DESCENDING;

					this.Refresh();
				} break;
			}
		}

		// unused callbacks

		/// <summary>
		/// Inserted event
		/// </summary>
		private void m_Rows_Inserted(int index, object value)
		{
		}
		/// <summary>
		/// Inserting event
		/// </summary>
		private void m_Rows_Inserting(int index, object value)
		{
		}
		/// <summary>
		/// Removed event
		/// </summary>
		private void m_Rows_Removed(int index, object value)
		{
		}
		/// <summary>
		/// Removing event
		/// </summary>
		private void m_Rows_Removing(int index, object value)
		{
		}
		/// <summary>
		/// Cleared event
		/// </summary>
		private void m_Rows_Cleared()
		{
		}
		/// <summary>
		/// Clearing event
		/// </summary>
		private void m_Rows_Clearing()
		{
		}

		#endregion

		public class CellActionEventArgs : EventArgs
		{
			public int					HeaderIndex;
			public int					iRowIndex;
			public int 					iColumnIndex;
			public EnumHeaderType	HeaderType;		
			/// <summary>
			/// -1 means not set. OnCell_TextChanged fills only the row and column indices, so
			/// HeaderIndex stays -1 and HeaderType stays LMSHEADER_NONE for cell events.
			/// </summary>
			public CellActionEventArgs()
			{
				HeaderIndex				= -1;
				iRowIndex				= -1;
				iColumnIndex			= -1;
				HeaderType				= EnumHeaderType.LMSHEADER_NONE;
		
			}
		}
	}
}
