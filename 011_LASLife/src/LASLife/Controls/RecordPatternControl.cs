/*
 * Draws a recording pattern as a horizontal bar of record items, with loop brackets above it and a
 * hidden progress bar below, and turns mouse input into selection, hover, double-click and
 * context-menu events. A change in the item collection first recomputes item widths
 * (CheckOptimalItemWidth) and then lays the items out left to right (CheckSize), which also fixes
 * the bar rectangle used for painting and hit testing. Per-item state such as Selected, MouseOver,
 * trigger hover and Running lives on the items and is set here before each repaint. Two sizing
 * modes exclude each other: control width follows the items, or item widths follow the control.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;
using VelmeTro.Drawing;
using VelmeTro.GUI;
using VelmeTro.General;

namespace LASLife.Controls
{	
	/// <summary>
	/// A control that shows the record items of a recording pattern as a bar.
	/// </summary>
	[ToolboxItem(true)]
	public class RecordPatternControl : System.Windows.Forms.Control
	{
		/// <summary>
		/// SelectedIndexChanged is raised only through the SelectedIndex setter, and
		/// MouseOverIndexChanged only through the MouseOverIndex setter.
		/// </summary>
		public event System.EventHandler SelectedIndexChanged;
		public event System.EventHandler MouseOverIndexChanged;
		public event System.EventHandler MouseDoubleClickIndexChanged;
		public event System.EventHandler BeforeContextMenuShown;

		/// <summary>
		/// Passed as plain EventArgs to MouseDoubleClickIndexChanged, so handlers must cast to read
		/// the index and item type.
		/// </summary>
		public class RecordPatternMouseEventArgs : System.EventArgs {
			public int DoubleClickIndex;
			public EItemType ItemType;
			public RecordPatternMouseEventArgs() {
				
			}
		}
		
		/// <summary>
		/// Its ChangedEvent drives both width calculation and layout.
		/// </summary>
		private RecordItemCollection m_RecordItemList = null; 

		/// <summary>
		/// Starts with width 0 and gets the bar's width in CheckSize.
		/// </summary>
		private RALVONOProgressBar  m_ProgressBar = null;
		/// <summary>
		/// The AutoControlSize and AutoItemSize setters each clear the other flag, so at most one
		/// is true after either setter runs.
		/// </summary>
		private bool			m_bItemAutoSize = false;
		private bool			m_bAutoControlSize = false;

		public	 bool			ContextMenuEnabled = true;

		private	 RecordItem		m_SelectedItem = null;
		/// <summary>
		/// Last item found under the cursor; leaving the bar clears only its MouseOver flag and not
		/// this reference, so OnMouseUp also checks MouseOver.
		/// </summary>
		private	 RecordItem		m_MouseOverItem = null;
		protected	Color			m_ColorBorder = LMSColor.White;
		private  RALVONOContextMenu m_ContextMenu = null;

		// a helper to draw the items exactly
		private int m_nHeightItem = 16;

		private		ToolTip		m_ToolTip = new ToolTip();



		private int nLeftPadding = 5;
		private int nRightPadding = 5;
		/// <summary>
		/// Top-left corner of the bar, recomputed in CheckSize from the control height.
		/// </summary>
		private Point m_StartDrawItemsPoint = new Point(0,0);
		/// <summary>
		/// Gap between neighbouring items; the divider lines in OnPaint are drawn inside these
		/// gaps.
		/// </summary>
		private int m_SpaceBetweenItems = 1;
		/// <summary>
		/// Only recomputed when at least one item exists; mouse handlers react only inside it.
		/// </summary>
		private Rectangle m_BarBorderRect = new Rectangle(0,0,0,0);

		/// <summary>
		/// Width the control snaps back to in OnResize while AutoControlSize is on.
		/// </summary>
		private int m_NeededWidth = 100;

		private string m_PauseText = "";

		/// <summary>
		/// -1 means no selection.
		/// </summary>
		private int m_SelectedIndex = -1;
		private int m_MouseOverItemIndex = -1;
		
		/// <summary>
		/// Compared with each item's ID to set its Running flag.
		/// </summary>
		private uint m_CurrentScanElementID = 0;

		
		
		
		public RecordPatternControl()
		{
			// Needed so Focus() in OnMouseDown can give the control keyboard focus.
			TabStop = true;

			// Double buffering with user paint avoids flicker from the frequent Invalidate and
			// Update pairs.
			SetStyle(ControlStyles.UserPaint |
				ControlStyles.ResizeRedraw |
				ControlStyles.AllPaintingInWmPaint |
				ControlStyles.DoubleBuffer, true);
			
			m_RecordItemList = new RecordItemCollection(this);

			CreateProgressBar();

		
			// One second before a tooltip appears.
			m_ToolTip.InitialDelay = 1000;
		
			// CheckSize derives the layout from Height: with 70 and a 10 pixel progress bar, the
			// progress bar sits at y 60 and the bar top at 60 - (16 + 4) = 40.
			this.Height = 70;
			
			m_RecordItemList.ChangedEvent += new ChangedEventHandler(m_RecordItemList_ChangedEvent);
		}


		/// <summary>
		/// The progress bar is added as a child but hidden; its value 90 of 0 to 100 is only a
		/// start value.
		/// </summary>
		private void CreateProgressBar() {
			m_ProgressBar = new RALVONOProgressBar();

			m_ProgressBar.HeightBar = 6;
			m_ProgressBar.Label = false;
			m_ProgressBar.Height = 10;
			m_ProgressBar.Width = 0;
			m_ProgressBar.Location = new Point(0,0);
			m_ProgressBar.Align = RALVONOProgressBar.Alignment.Right;
			
			m_ProgressBar.Minimum = 0;
			m_ProgressBar.Maximum = 100;
			m_ProgressBar.Value = 90;
			
			m_ProgressBar.Hide();


			this.Controls.Add(m_ProgressBar);
		}
		
		/// <summary>
		/// Marks only the item at index as selected; an index outside the list clears every item's
		/// selection.
		/// </summary>
		private void SelectItem(int index) {
			for (int i = 0; i < m_RecordItemList.Count; i++) {
				RecordItem item = m_RecordItemList[i] as RecordItem;
				if (item != null) {
					item.Selected = (i==index);
				}
			}
		}

		/// <summary>
		/// Positions items left to right and sizes the bar. Example: three items of width 50, left
		/// padding 5 and spacing 1 put items at x 6, 57 and 108; if the last ClientRect.Right is
		/// 158, the bar spans x 5 with width 158 + 1 - 5 = 154, which the progress bar copies.
		/// </summary>
		private void CheckSize()
		{
			if (m_RecordItemList == null)
				return;

			// Must come first because the bar's y position is measured up from the progress bar
			// top.
			m_ProgressBar.Location = new Point(nLeftPadding,this.Height-m_ProgressBar.Height);

			// the top left point of the rectangle for all items
			m_StartDrawItemsPoint = new Point(nLeftPadding,m_ProgressBar.Top - (m_nHeightItem+4));
			
			Point startPointItem = new Point(m_StartDrawItemsPoint.X + m_SpaceBetweenItems,m_StartDrawItemsPoint.Y);


			if (m_RecordItemList.Count > 0) {
				// first set the item position
				foreach(RecordItem item in m_RecordItemList) {
					item.Location = startPointItem;
					startPointItem = new Point(startPointItem.X + item.Width + m_SpaceBetweenItems,startPointItem.Y);
				}
			
			
			
				RecordItem itemLast = m_RecordItemList[m_RecordItemList.Count-1] as RecordItem;


				if (itemLast != null && m_bAutoControlSize) {
					// m_NeededWidth is set before Width because the Width assignment fires
					// OnResize, which would otherwise snap the control back to the old needed
					// width.
					m_NeededWidth = itemLast.ClientRect.Right + nRightPadding ;
					this.Width = itemLast.ClientRect.Right + nRightPadding;
				}

				m_BarBorderRect = new Rectangle(m_StartDrawItemsPoint.X,
					m_StartDrawItemsPoint.Y,
					itemLast.ClientRect.Right+ m_SpaceBetweenItems - m_StartDrawItemsPoint.X,
					m_nHeightItem);


				m_ProgressBar.Width = m_BarBorderRect.Width;
			}
		}

		private void m_RecordItemList_ChangedEvent(object source, ChangedEventArgs e)
		{
			// Widths are recalculated before CheckSize because item positions depend on item
			// widths.
			if (e.ChangedType == ChangedTypes.RecordItemCollectionChanged) {
				this.CheckOptimalItemWidth();
				this.CheckSize();
				
				// Invalidate followed by Update repaints at once instead of waiting for the
				// message queue.
				Invalidate();
				Update();
			}
		}

		private void OnSelectedIndexChanged() {
			if (SelectedIndexChanged != null) {
				SelectedIndexChanged(this, new System.EventArgs());
			}
		}

		private void OnMouseOverIndexChanged() {
			if (MouseOverIndexChanged != null) {
				MouseOverIndexChanged(this, new System.EventArgs());
			}
		}

		/// <summary>
		/// The argument object is only built when a handler is attached.
		/// </summary>
		private void DoubleClickIndexChanged(int index, EItemType type) {
			if (MouseDoubleClickIndexChanged != null) {
				RecordPatternMouseEventArgs e = new RecordPatternMouseEventArgs();
				e.DoubleClickIndex = index;
				e.ItemType = type;
				MouseDoubleClickIndexChanged(this, e);
			}
		}
		/// <summary>
		/// For each item with a nonzero LoopToNextID, draws a bracket 32 pixels above the bar from
		/// the item's right edge to the left edge of the target item, ending in a down arrow. A
		/// target ID not found gives an empty rectangle, so the bracket then runs to x 0.
		/// </summary>
		protected void DrawLoops(Graphics g, Rectangle rBar)
		{
			int nHighOffset = 32;
			foreach (RecordItem item in m_RecordItemList)
			{
				if (item.LoopToNextID != 0)
				{
					Pen p = new Pen(LMSColor.CoralRed, 2f);
					Rectangle r = item.ClientRect;
					Rectangle rNext = GetRectForItem(item.LoopToNextID);
					g.DrawLine(p,r.Right, rBar.Top - 3, r.Right, rBar.Top - nHighOffset);
					g.DrawLine(p,r.Right, rBar.Top - nHighOffset, rNext.Left, rBar.Top - nHighOffset);
					g.DrawLine(p,rNext.Left, rBar.Top - nHighOffset, rNext.Left, rBar.Top - 3);
					DrawArrow(g, LMSColor.CoralRed, new Point(rNext.Left, rBar.Top - 1), false);

					String strLoop = item.LoopCount.ToString();
					if (item.LoopRunning)
					{
						// Shows loops done over total: LoopCount 5 with RemainingLoopCount 2 gives
						// "3 / 5".
						int nRemaining = item.LoopCount - item.RemainingLoopCount;
						strLoop = nRemaining.ToString() + " / " + strLoop;
					}
					SizeF size = g.MeasureString(strLoop,this.Font);
					size.Width += 10;
					// The label is widened by 10 pixels, right-aligned and ends 16 pixels left of
					// the item's right edge, just above the horizontal bracket line.
					RectangleF strRect = new RectangleF(new PointF(r.Right - 16 - size.Width,rBar.Top - size.Height - nHighOffset),size);
					g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
					g.TextContrast = 0;
					StringFormat format = new StringFormat();
					format.Alignment = StringAlignment.Far;
					g.DrawString(strLoop,this.Font,new SolidBrush(LMSColor.CoralRed),strRect,format);	
				}	
			}
		}
		/// <summary>
		/// With bUp false, fills a small triangle whose tip is at startPoint and whose base lies 5
		/// pixels above it; with bUp true, draws six short vertical strokes either side of
		/// startPoint, stepping downward away from the middle.
		/// </summary>
		private void DrawArrow(Graphics g, Color col, Point startPoint, bool bUp) 
		{
			Pen p = new Pen(col, 1);
			
			Point beginPoint, endPoint;
			if (bUp == false)
			{
				beginPoint = new Point(startPoint.X, startPoint.Y);
				endPoint = new Point(startPoint.X - 3, startPoint.Y - 5);
				Point secondEndPoint = new Point(startPoint.X + 2, startPoint.Y - 5);

				PointF[] arrowPoints = {
										   beginPoint, endPoint,
										   secondEndPoint, beginPoint
									   };

				g.FillPolygon(new SolidBrush(col), arrowPoints);
				g.DrawPolygon(p, arrowPoints);
			}
			else
			{
				beginPoint = new Point(startPoint.X - 2, startPoint.Y);
				endPoint = new Point(startPoint.X - 2, startPoint.Y + 6);
				g.DrawLine(p, beginPoint, endPoint);
				
				beginPoint = new Point(startPoint.X - 3, startPoint.Y + 2);
				endPoint = new Point(startPoint.X - 3, startPoint.Y + 7);
				g.DrawLine(p, beginPoint, endPoint);
				
				beginPoint = new Point(startPoint.X - 4, startPoint.Y + 4);
				endPoint = new Point(startPoint.X - 4, startPoint.Y + 8);
				g.DrawLine(p, beginPoint, endPoint);

				beginPoint = new Point(startPoint.X + 1, startPoint.Y);
				endPoint = new Point(startPoint.X + 1, startPoint.Y + 6);
				g.DrawLine(p, beginPoint, endPoint);
				
				beginPoint = new Point(startPoint.X + 2, startPoint.Y + 2);
				endPoint = new Point(startPoint.X + 2, startPoint.Y + 7);
				g.DrawLine(p, beginPoint, endPoint);
				
				beginPoint = new Point(startPoint.X + 3, startPoint.Y + 4);
				endPoint = new Point(startPoint.X + 3, startPoint.Y + 8);
				g.DrawLine(p, beginPoint, endPoint);
			}
			
			p.Dispose();
			// Leaves the Graphics object with the default smoothing mode for later drawing.
			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
		}

		/// <summary>
		/// Linear search by ID that takes the first match; an unknown ID returns an empty
		/// rectangle.
		/// </summary>
		private Rectangle GetRectForItem(uint ID)
		{
			RecordItem item = null;
			foreach (RecordItem candidate in m_RecordItemList)
			{
				if (ID == candidate.ID)
				{
					item = candidate;
					break;
				}
			}
			if (item == null)
				return new Rectangle(0,0,0,0);
			return item.ClientRect;
		}

		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			base.OnPaint(e);

			Graphics g = e.Graphics;

			// Every color below comes from a scheme built with the current Enabled state.
			LMSColor scheme = new LMSColor(Enabled);

			
		

			// draw all items iteratively
			Point startPointItem = new Point(m_StartDrawItemsPoint.X,m_StartDrawItemsPoint.Y);

			// The shadowed border is drawn only when items exist.
			if (m_RecordItemList.Count > 0) {


				// draw the whole border with shadow
				GraphicsPath path = new GraphicsPath();
					path.AddRectangle(m_BarBorderRect);
				Shadow s = new Shadow(path, Shadow.ShadowStyle.Bottom | Shadow.ShadowStyle.Right | Shadow.ShadowStyle.Soft);
				s.Enabled = this.Enabled;
				s.Render(g, scheme.GetColor(Color.FromArgb(45,49,52)), scheme.GetColor(Color.FromArgb(12,14,13)));
			}

			// The first divider is at the bar's left edge, x 5, in the one pixel gap before the
			// first item at x 6; each later divider lands in the gap after its item, e.g. at 56
			// after a 50 wide item.
			g.DrawLine(new Pen(m_ColorBorder), new Point(startPointItem.X,startPointItem.Y), new Point(startPointItem.X,startPointItem.Y+m_nHeightItem));
			
			RecordItem selectedItem = null;
			foreach(RecordItem item in m_RecordItemList) {
				item.BackColor = scheme.GetBlackBlue();
				item.ColorBorder = scheme.GetWhite();
				item.ColorBackTrigger = scheme.GetColor(Color.FromArgb(150,LMSColor.SandYellow));
				item.ColorBorderTrigger = scheme.GetBlackBlue();

				// Running is recomputed on every paint from the current scan element ID.
				item.Running = (m_CurrentScanElementID == item.ID);

				item.Draw(g);
				startPointItem = new Point(startPointItem.X + item.Width  + m_SpaceBetweenItems,startPointItem.Y);
				g.DrawLine(new Pen(m_ColorBorder), new Point(startPointItem.X,startPointItem.Y), new Point(startPointItem.X,startPointItem.Y+m_nHeightItem));

				if (item.Selected) {
					selectedItem = item;
				}
			}


			// The selection frame is drawn after all items so neighbouring items cannot paint over
			// it.
			if (selectedItem != null) {
				g.DrawRectangle(new Pen(Color.Brown, 3), selectedItem.Location.X - 3, selectedItem.Location.Y-2, selectedItem.Width+5, selectedItem.Height+4);
			}
			startPointItem = new Point(startPointItem.X + m_SpaceBetweenItems,startPointItem.Y);
	

			// Loop brackets go last so they sit on top of the items and the border.
			DrawLoops(g, m_BarBorderRect);
		}

		[Browsable(false), Description("Get a record item at a specified index.")]
		public RecordItem this[int index] 
		{
			// The as cast yields null for an entry that is not a RecordItem.
			get { return m_RecordItemList[index] as RecordItem; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
			 Editor(typeof(System.ComponentModel.Design.CollectionEditor), typeof(System.Drawing.Design.UITypeEditor)),
			 Browsable(true), Description("Collection of record items "), Category("Collections")]
		public RecordItemCollection RecordItemCollection {
			get {
				return m_RecordItemList;
			}
		}
			


		[Category("Behaviour"), Description("Auto size forces the control to adapt its width to to item bar width and right and left space"), Browsable(true)]
		public bool AutoControlSize {
			// Write-only; it only repaints, and the new sizing applies on the next collection
			// change or resize.
			set {
				m_bAutoControlSize = value;
				if (value == true)
					m_bItemAutoSize = false;
				
				Invalidate();
				Update();
			}
		}

		[Category("Behaviour"), Description("ItemAutoSize forces the record items to adapt their width to the control width"), Browsable(true)]
		public bool AutoItemSize {
			get {
				return m_bItemAutoSize;
			}
			set {
				m_bItemAutoSize = value;
				if (value == true)
					m_bAutoControlSize = false;

				Invalidate();
				Update();
			}
		}

		/// <summary>
		/// Sums item widths only, without spacing or padding.
		/// </summary>
		[Browsable(false), Description("Gets the width of all items")]
		public int AllItemsWidth {
			get {
				int nWidth = 0;
				foreach(RecordItem item in m_RecordItemList) {
					nWidth += item.Width;
				}

				return nWidth;
			}
		}
		

		private void CheckOptimalItemWidth()
		{
			// Example: width 200, paddings 5 and 5 and three items with spacing 1 leave 200 - 10 -
			// 3 = 187, so each item gets 187 / 3 = 62 through integer division. With no items the
			// loop does not run, so there is no division by zero.
			int controlWidth = this.Width - nLeftPadding - nRightPadding -  m_SpaceBetweenItems * m_RecordItemList.Count;

			// the optimal item size
			if (m_bItemAutoSize) {
				foreach (RecordItem item in m_RecordItemList) {
					item.Width = controlWidth / m_RecordItemList.Count;
					
				}
			}
		}

		protected override void OnBackColorChanged(System.EventArgs e)
		{	
			base.OnBackColorChanged (e);
		}

		/// <summary>
		/// The control adopts the parent's back color here and keeps following it through
		/// OnParentBackColorChanged.
		/// </summary>
		protected override void OnParentChanged(System.EventArgs e)
		{
			base.OnParentChanged (e);
			if (Parent != null)
				BackColor = Parent.BackColor;
		}

		protected override void OnParentBackColorChanged(System.EventArgs e)
		{
			base.OnParentBackColorChanged (e);
			if (Parent != null)
				BackColor = Parent.BackColor;
		
		}
		protected override void OnMouseDoubleClick(System.Windows.Forms.MouseEventArgs e)
		{
			base.OnMouseDoubleClick (e);

			int nID = -1;
			
			bool bChanged = false;

			Point ptCurrent = new Point(e.X,e.Y);
			// Requires the left button, a point inside the bar and a remembered hover item; the
			// index passed on is that of the item under the cursor.
			if ((e.Button == MouseButtons.Left) && (m_BarBorderRect.Contains(ptCurrent)) && (m_MouseOverItem != null)) {
				foreach(RecordItem item in m_RecordItemList) {	
					if (item.ClientRect.Contains(ptCurrent)) {
						nID = m_RecordItemList.IndexOf(item);
						DoubleClickIndexChanged(nID, item.ItemType);
						bChanged = true;
						break;
					}
				}


				if (bChanged == true) {
					Invalidate();
					Update();
				}
			}
		}

		protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
		{
			base.OnMouseMove(e);

			bool bChanged = false;

			Point ptCurrent = new Point(e.X,e.Y);

			// Inside the bar every item's hover flags are reset and then set for the item hit;
			// outside the bar only the previous hover item is reset and the tooltip is cleared.
			if (m_RecordItemList.Count > 0) {
				if (m_BarBorderRect.Contains(ptCurrent)) {



					for(int i=0; i < m_RecordItemList.Count; i++) {
						RecordItem item = m_RecordItemList[i] as RecordItem;
						item.MouseOver = false;
						item.HighlightPopupRect = false;

						Rectangle r = item.ClientRect;
                    
						if (r.Contains(ptCurrent)) {

							
                            
							if (item.PopupRect.Contains(ptCurrent)) {
								item.HighlightPopupRect = true;
							}
							item.MouseOver = true;
							// Written to the field directly, so hovering with the mouse does not
							// raise MouseOverIndexChanged.
							m_MouseOverItemIndex = m_RecordItemList.IndexOf(item);
							m_MouseOverItem = item;
							bChanged = true;
						}
					}

				}
				else if (m_MouseOverItem != null) {
					m_MouseOverItem.MouseOver = false;
					m_MouseOverItem.HighlightPopupRect = false;

					m_ToolTip.SetToolTip(this,null);

					bChanged = true;
				}
			}

			if ((m_MouseOverItem != null) && m_MouseOverItem.MouseOver)	{
				m_ToolTip.SetToolTip(this,m_MouseOverItem.Text);
			}


			
			// must invalidate anyway because of trigger stuff
			foreach(RecordItem item in m_RecordItemList) {
				// ( hilite  trigger )
				if (item.TriggerRectLeft.Contains(ptCurrent)) {
					// Trigger hover is checked for every item, even outside the bar, and any
					// trigger under the cursor sets bChanged, so moving over a trigger repaints on
					// every mouse move.
					item.MouseOverTriggerLeft = true;
					bChanged = true;
				}
				else {
					item.MouseOverTriggerLeft = false;
				}
				
				if (item.TriggerRectRight.Contains(ptCurrent)) {
					item.MouseOverTriggerRight = true;
					bChanged = true;
				}
				else {
					item.MouseOverTriggerRight = false;
				}
				
				if (item.TriggerRectMiddle.Contains(ptCurrent)) {
					item.MouseOverTriggerMiddle = true;
					bChanged = true;
				}
				else {
					item.MouseOverTriggerMiddle = false;
				}
			}

			// this is the case if an item has lost its MouseOver or the mouse is exactly on one trigger
			if (bChanged == true) {
				Invalidate();
				Update();
			}

		}

		[Browsable(false), Description("Gets and sets the index of the item in record item list that lies under the current cursor position .If the index is set to a different index than before an event is fired")]
		public int MouseOverIndex {
			get {
				return m_MouseOverItemIndex;
			}
			set {
				// The event fires only when the value actually changes.
				if (value != m_MouseOverItemIndex)
				{
					m_MouseOverItemIndex = value;
					this.OnMouseOverIndexChanged();
				}
			}
		}


		protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
		{
			Point ptCurrent = new Point(e.X,e.Y);
			bool bChanged = false;
			
			// 1. HANDLE LEFT CLICK
			
			// 2. Things that need focus handling can be implemented by setting focus to the control

			Focus();  // force focus always to get active event! Important for element popup!

			// Selection goes through SelectedIndex, so SelectedIndexChanged is raised when the
			// index differs from the current one.
			if ((e.Button == MouseButtons.Left) && (m_BarBorderRect.Contains(ptCurrent)) && (m_MouseOverItem != null)) {
				foreach(RecordItem item in m_RecordItemList) {	
					if (item.ClientRect.Contains(ptCurrent)) {
						this.SelectedIndex = m_RecordItemList.IndexOf(item);
						bChanged = true;
					
						break;
					}
				}
			}
			
			
			if (bChanged == true) {
				Invalidate();
				Update();
			}
			
			
			
			base.OnMouseDown (e);
		}


		protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
		{
			Point ptCurrent = new Point(e.X,e.Y);

			bool bChanged = false;

			
			// The menu opens only for a left release inside the hovered item's popup rectangle
			// while that item is still hovered, the menu is enabled and a menu has been assigned.
			if ((e.Button == MouseButtons.Left) && (m_MouseOverItem != null) && (m_MouseOverItem.MouseOver) && (ContextMenuEnabled))
			{	
				if (m_MouseOverItem.PopupRect.Contains(ptCurrent) && m_ContextMenu != null) {
					// The sender is the hovered item, not this control.
					if (BeforeContextMenuShown != null)
						BeforeContextMenuShown(m_MouseOverItem, new EventArgs());
					
					m_ContextMenu.Show(this,ptCurrent);
				}
			}

			if (bChanged == true) {
				Invalidate();
				Update();
			}

			base.OnMouseUp (e);
		}


		[Browsable(false), Description("Gets and sets the index of the selected item in record item list. If the index is set to a different index than before an event is fired")]
		public int SelectedIndex {
			get {
				return this.m_SelectedIndex;
			}
			set {
				if (value != m_SelectedIndex)
				{
					m_SelectedIndex = value;
					// A negative value is stored but causes no repaint or event, and items keep
					// their Selected flags; a value at or past Count is stored, repaints and
					// raises the event without changing any item's selection.
					if (value >= 0) {
						if (value < m_RecordItemList.Count) {
							SelectItem(value);
							m_SelectedItem = m_RecordItemList[value];
						}
						Invalidate();
						Update();
						OnSelectedIndexChanged();
					}
				}
			}
		}

	    [Browsable(false), Description("Gets the id string of the selected item in record item list. Sets the item selected when the item list contains the id to be set.")]
		public string SelectedID {
			get {
				// Returns the Identifier of the last selected item, or an empty string when none
				// is selected.
				string strID = "";
				foreach(RecordItem item in m_RecordItemList) {
					if (item.Selected == true) {

						strID = item.Identifier;
					}
				}
				return strID;
			}
			set {
				string strID = value;

				// set the selected item and add searching for the index to this process
				bool bFound = false; 
				int nPos = -1;
				// With duplicate identifiers every match is marked selected but nPos keeps the
				// last one; with no match nPos stays -1.
				for(int i = 0; i < m_RecordItemList.Count; i++) {
					RecordItem item = m_RecordItemList[i] as RecordItem;
					
					if (item != null) {
						if (strID == item.Identifier) {
							item.Selected = true;
							bFound = true;
							nPos = i;
						}
						else {
							item.Selected = false;
						}
					}
				}

				// If the found index equals the current index, the setter raises no event.
				this.SelectedIndex = nPos; // set the selected index and render

				if (bFound == true) {
					Invalidate();
					Update();
				}
			}
		}

		
		

		
		[Browsable(false), Description("Holds the context menu")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public RALVONOContextMenu LMSContextMenu {
			// Shown by OnMouseUp when an item's popup rectangle is clicked.
			get {
				return m_ContextMenu;
			}
			set {
				m_ContextMenu = value;
			}
		}
		
		/// <summary>
		/// ID of the element that is currently scanned
		/// </summary>
		public uint CurrentScanElementID {
			// Write-only; items are updated and the control repainted only when the ID changes.
			set {
				if (m_CurrentScanElementID != value) {
					m_CurrentScanElementID = value;

					for(int i = 0; i < m_RecordItemList.Count; i++) {
						RecordItem item = m_RecordItemList[i] as RecordItem;

						if (item != null) {							
							item.Running = (item.ID == m_CurrentScanElementID);
						}
					}
					this.Invalidate();
					this.Update();
				}

			}
		}

		protected override void OnResize(System.EventArgs e)
		{
			base.OnResize (e);
			
			// Any width other than the needed width is reset; the Width assignment re-enters
			// OnResize, which then sees the equal width and stops. Without either sizing mode the
			// items keep their positions.
			if	(m_bAutoControlSize) {
				if (this.Width != this.m_NeededWidth)
					this.Width = this.m_NeededWidth;
			}
			else if (m_bItemAutoSize == true) {

				CheckOptimalItemWidth();
				CheckSize();
			}
		}

		protected override void OnEnabledChanged(System.EventArgs e)
		{
			base.OnEnabledChanged (e);

			// Repainting is needed because the paint colors depend on Enabled.
			Invalidate();
			Update();
		}
	}

}
