/*
 * Draws a fixed-height strip of clickable items and lets the user pick one active item. Additional
 * items come first at the left, then room for an embedded mode selector while it holds modes, then
 * the workflow items. Each workflow item gets a rectangle or arrow shape chosen by its position
 * relative to the active item. CalculateItemRegions stores that geometry as Regions on every item;
 * OnPaint fills those regions, and the mouse handlers hit-test the click regions to update hover
 * and active flags. Any change to items, modes, size or the active item is followed by
 * CalculateItemRegions and Invalidate, a pattern the public members and collection handlers
 * follow.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Collections;
using System.Windows.Forms;

namespace VelmeTro.GUI
{
	/// <summary>
	/// Owner-drawn control; double buffering with all painting in WM_PAINT keeps the frequent
	/// repaints from OnMouseMove from flickering.
	/// </summary>
	[ToolboxBitmap(typeof(RALVONOWorkflowBar),"RALVONOWorkflowBar.bmp")]
	[ToolboxItem(true)]
	[Designer(typeof(VelmeTro.SubControls.WorkflowBarControlDesigner))]
	public class RALVONOWorkflowBar : Control
	{
		/// <summary>
		/// Workflow items; their collection change events trigger a layout recalculation through
		/// the handlers hooked in the constructor.
		/// </summary>
		protected Collections.WorkflowItemCollection m_Items;
		/// <summary>
		/// Y coordinate that splits the upper band from the lower band: Bottom minus
		/// (m_ItemHeight-4)/2, so 48-14 = 34 at the fixed height.
		/// </summary>
		protected int m_nMiddlePos;
		protected string m_WorkflowText;
		/// <summary>
		/// Left margin in pixels where the first additional item, or else the mode selector or
		/// first workflow item, starts.
		/// </summary>
		protected int	m_StartPosX;
		/// <summary>
		/// Total height of an item's click area; every band height in the region builders is
		/// derived from it.
		/// </summary>
		protected int	m_ItemHeight;
		/// <summary>
		/// Client point on the bottom edge just past the right end of the last laid-out item;
		/// recomputed in CalculateItemRegions.
		/// </summary>
		protected Point m_ConnectionPoint;

		/// <summary>
		/// Shown on right mouse-up when set; the inherited ContextMenu is hidden further down.
		/// </summary>
		protected RALVONOContextMenu m_ContextMenu;
		/// <summary>
		/// Embedded child control placed after the additional items; it takes up width in the
		/// layout only while it holds at least one mode.
		/// </summary>
		protected SubControls.ModeSelector m_ModeSelector;
		protected System.ComponentModel.Component components;
		/// <summary>
		/// WorkflowItem objects laid out before the mode selector; an ArrayList raises no change
		/// events, so changes take effect only through members that recalculate the layout.
		/// </summary>
		protected ArrayList m_AdditionalItems = new ArrayList();

		#region Workflow Events
		/// <summary>
		/// Raised only when a workflow item becomes newly active, by a click or through ActiveItem;
		/// clicking the already active item does not raise it.
		/// </summary>
		[Description("Event fired if active workflow item was changed.")]
		[Bindable(true)]
		[Category("WorkflowBar Events")]
		public event EventHandler WorkflowChanged;
		/// <summary>
		/// Static, so its subscribers receive changes from every instance of the bar; raised right
		/// after the instance event with the same arguments.
		/// </summary>
		static public event EventHandler WorkflowChangedStatic;

		/// <summary>
		/// Same rule as WorkflowChanged, applied to the additional items.
		/// </summary>
		[Bindable(true)]
		[Description("Event fired if active  additional workflow item was changed.")]
		[Category("WorkflowBar Events")]
		public event EventHandler WorkflowAdditionalChanged;

		/// <summary>
		/// Raised by CalculateItemRegions only when the computed ConnectionPoint differs from the
		/// previous one.
		/// </summary>
		[Browsable(true)]
		[Description("Event fired if connection point was changed.")]
		[Category("WorkflowBar Events")]
		public event EventHandler ConnectionPointChanged;

		/// <summary>
		/// Relays the embedded mode selector's event; the sender passed on is the selector, not
		/// this bar.
		/// </summary>
		[Description("Event fired if mode was changed.")]
		[Category("WorkflowBar Events")]
		[Bindable(true)]
		public event SubControls.ModeSelector.ModeChangedEventHandler ModeChanged;

		/// <summary>
		/// Payload for the workflow events: the item plus its Index, ID and Text read at the moment
		/// the event is sent.
		/// </summary>
		public class MessageArgs: EventArgs
		{
			public int Index;
			public Object	ID;
			public string Text;
			public SubControls.WorkflowItem Item;
		}
		#endregion Workflow Events

		#region Constructor/Destructor/Init
		/// <summary>
		/// Sets up the child selector, the collection hooks, colors, font and a 48-pixel height,
		/// then positions the selector using the same band math as the item shapes.
		/// </summary>
		public RALVONOWorkflowBar()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer , true);
			// Runs before the colors below, so the BackColor it sets is overwritten.
			InitializeComponent();

			m_ModeSelector = new SubControls.ModeSelector();
			this.Controls.Add(m_ModeSelector);

			// Hooks are attached before any item exists, so every later insert, removal or clear
			// recalculates the layout.
			m_Items = new Collections.WorkflowItemCollection(this);
			m_Items.Inserted +=new Collections.CollectionWithEvents.CollectionChange(this.OnInsertedItem);
			m_Items.Inserting +=new Collections.CollectionWithEvents.CollectionChange(this.OnInsertingItem);
			m_Items.Removed +=new Collections.CollectionWithEvents.CollectionChange(this.OnRemovingItem);
			m_Items.Cleared +=new Collections.CollectionWithEvents.CollectionClear(this.OnClearedItems);
			
			this.BackColor = General.LMSColor.GrayWhite;
			this.Font = General.FontHelper.GetUnivers57Font(10,FontStyle.Regular);
			
			m_ItemHeight = 32;
			m_StartPosX  = 11;
			m_WorkflowText = General.ResourceObjects.Instance.GetString("WorkflowBarText");
			
			// The middle position depends on ClientRectangle, so it is computed only after the
			// size is set: 48-(32-4)/2 = 34.
			this.Size = new Size(100,48);
			m_nMiddlePos = ClientRectangle.Bottom-(m_ItemHeight-4) /2;
			
			m_ModeSelector.ModeChanged	+= new SubControls.ModeSelector.ModeChangedEventHandler(this.m_ModeSelector_ModeChanged);
			//RALVONO000042: Mode selector in Workflow Bar must be initialized with correct initial visibility
			m_ModeSelector.Visible		 = false;	// The control will be set visible when one mode was added.
			
			m_ModeSelector.Left			= m_StartPosX;
			// With item height 32 the middle height is 14 and the lower part 18, so Top = 34-18 =
			// 16 and the selector spans rows 16..48, the same as an item's click area.
			int nMiddleHeight			= (m_ItemHeight-4) /2;
			int	nBottomPartHeight		= nMiddleHeight+4;
			m_ModeSelector.Top			= m_nMiddlePos- nBottomPartHeight;
			m_ModeSelector.Width		= 53;
			m_ModeSelector.Height		= m_ItemHeight;
		}

		/// <summary>
		/// Disposes the designer container only on explicit disposal, then lets the base class
		/// finish.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Virtual and called from the constructor, so a derived class can replace it.
		/// </summary>
		protected virtual void InitializeComponent()
		{
			this.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.Name = "RALVONOWorkflowBar";
		}
		#endregion

		#region Public Interface
		/// <summary>
		/// Clears the list in place and lays out again; the item objects themselves are left
		/// unchanged.
		/// </summary>
		public void RemoveAdditionalItems()
		{
			if(m_AdditionalItems != null)
			{
				m_AdditionalItems.Clear();
				CalculateItemRegions();
				Invalidate();
			}
		}

		/// <summary>
		/// Adding a mode can make the selector visible and shift every workflow item right by its
		/// width, so the layout is rebuilt.
		/// </summary>
		public void AddMode(SubControls.AppDropDownCommand mode)
		{
			m_ModeSelector.AddMode(mode);
			CalculateItemRegions();
			Invalidate();
		}

		public void RemoveMode(SubControls.AppDropDownCommand mode)
		{
			m_ModeSelector.RemoveMode(mode);
			CalculateItemRegions();
			Invalidate();
		}

		/// <summary>
		/// Adds all modes first, then does a single layout pass.
		/// </summary>
		public void AddMode(SubControls.AppDropDownCommand[] modes)
		{
			foreach(SubControls.AppDropDownCommand mode in modes)
			{
				m_ModeSelector.AddMode(mode);
			}
			CalculateItemRegions();
			Invalidate();
		}

		public void RemoveMode(SubControls.AppDropDownCommand[] modes)
		{
			foreach(SubControls.AppDropDownCommand mode in modes)
			{
				m_ModeSelector.RemoveMode(mode);
			}
			CalculateItemRegions();
			Invalidate();
		}

		/// <summary>
		/// With no modes left, the next layout hides the selector and moves the workflow items back
		/// to the left.
		/// </summary>
		public void RemoveAllModes()
		{
			m_ModeSelector.RemoveAllModes();
			CalculateItemRegions();
			Invalidate();
		}

		/// <summary>
		/// Only selects a mode; the number of modes stays the same, so no layout pass is needed.
		/// </summary>
		public void SetMode(SubControls.AppDropDownCommand mode)
		{
			m_ModeSelector.SetMode(mode);
		}
		#endregion

		#region Calculate/Create Item/Region
		/// <summary>
		/// Lays out items left to right from m_StartPosX: additional items, then the selector
		/// width, then workflow items shaped by the index of the first active one, then updates the
		/// connection point. Example with no additional items or modes, three items, item 1 active:
		/// item 0 is a rectangle at 11 (next 119), item 1 an outer arrow at 119 (next 245), item 2
		/// a full arrow at 245 (next 353), so the connection point is (353, Bottom).
		/// </summary>
		public virtual void CalculateItemRegions()
		{
			// If either list is null, the whole layout is skipped, including the other list.
			if(m_Items == null || m_AdditionalItems == null)
			{
				return;
			}

			// Stays -1 when nothing is active; item 0 then gets an outer arrow and every later
			// item a full arrow.
			int nActiveIndex		= -1;

			//Search index of active item
			for(int i=0; i<m_Items.Count; i++)
			{
				SubControls.WorkflowItem item = m_Items[i];
				if(item.Active == true)
				{
					nActiveIndex = i;
					break;
				}
			}

			int nXPos = m_StartPosX;
			// Calculate positions for additional items
			if(m_AdditionalItems != null)
			{
				for(int i = 0; i < m_AdditionalItems.Count; i++)
				{
					SubControls.WorkflowItem item = (SubControls.WorkflowItem) m_AdditionalItems[i];
					// Plain 60-pixel rectangles with a 2-pixel gap, so the n-th one starts at
					// 11+62n.
					CreateRegion_Rectangle(item,nXPos,m_nMiddlePos,60);
					nXPos += 62;
				}
			}

			//Calculate control position to display the mode selector
			if(this.m_ModeSelector.Count > 0)
			{
				// Visibility is settled here so it always matches whether the selector takes up
				// layout width.
				m_ModeSelector.Visible = true;
				nXPos+=m_ModeSelector.Width;
			}
			else
			{
				// RALVONO000042: Mode selector in Workflow Bar must be initialized with correct initial visibility
				m_ModeSelector.Visible = false;
			}

			// Each item matches exactly one of the four cases below. The first item is a rectangle
			// when the next one is active, else an outer arrow. The active item is an outer arrow,
			// the item just before it an inner arrow, and every other later item a full arrow.
			for(int i=0; i<m_Items.Count; i++)
			{
				SubControls.WorkflowItem item = m_Items[i];
				// A rectangle has a straight right edge, which meets the straight left edge of the
				// active outer arrow that follows it.
				if(i == 0 && nActiveIndex == (i+1))
				{
					CreateRegion_Rectangle(item,nXPos,m_nMiddlePos,106);
					nXPos += 108;
				}

				// Outer arrow, 124 wide with a pointed right end and a straight left edge, so
				// whatever precedes the active item must end flat.
				if((i == 0 && nActiveIndex != (i+1)) || i == nActiveIndex)
				{
					CreateRegion_OuterArrow(item,nXPos,m_nMiddlePos,124);
					nXPos += 126;
				}

				// Full arrows notch 17 pixels back under the preceding shape's slanted tip; they
				// are 106 wide and advance 108.
				if(i > 0 && nActiveIndex != (i+1) && i != nActiveIndex)
				{
					CreateRegion_FullArrow(item,nXPos,m_nMiddlePos,106);
					nXPos += 108;
				}

				// The inner arrow's right edge is vertical at x+105-17 = x+88; advancing 90 leaves
				// a 2-pixel gap before the active arrow's straight left edge.
				if(i > 0 && nActiveIndex == (i+1))
				{
					CreateRegion_InnerArrow(item,nXPos,m_nMiddlePos,105);
					nXPos += 90;
				}
			}
			// Saved so ConnectionPointChanged is raised only when the point actually moves.
			Point oldPoint = m_ConnectionPoint;

			m_ConnectionPoint = new Point(nXPos, this.ClientRectangle.Bottom);

			if(oldPoint != m_ConnectionPoint)
			{
				SendConnectionPointChangedEvent();
			}
		}
		
		/// <summary>
		/// Builds an unslanted item. With nMPos 34 the top is rows 16..32, the active top 16..34,
		/// the bottom 36..48 and one pixel wider, and the click area 16..48; the label uses the top
		/// rectangle.
		/// </summary>
		protected virtual void CreateRegion_Rectangle(SubControls.WorkflowItem Item, int nXPos, int nMPos, int nWidth)
		{
			int nMiddleHeight		= (m_ItemHeight-4) /2;
			int	nBottomPartHeight	= nMiddleHeight+4;

			Rectangle rTop			= new Rectangle	(nXPos,
													 nMPos- nBottomPartHeight,
													 nWidth,
													 nBottomPartHeight- 2);
			
			// The active top reaches nMPos, closing the gap above the bottom part so an active
			// item reads as one block.
			Rectangle rActiveTop	= rTop;
			rActiveTop.Height		= nBottomPartHeight;

			Rectangle rBottom		= new Rectangle(nXPos,
													 nMPos + 2,
													 nWidth+1,
													 nMiddleHeight-2);

			Rectangle rClick		= new Rectangle	(nXPos,
													 nMPos- nBottomPartHeight,
													 nWidth,
													 m_ItemHeight);

			Item.m_RegionTop		= new Region(rTop);
			Item.m_RegionActiveTop	= new Region(rActiveTop);
			Item.m_RegionBottom		= new Region(rBottom);
			Item.m_LabelRectangle	= rTop;
			Item.m_RegionClick		= new Region(rClick);

			// The picture is a centered square. For width 60 the side is min(58,30) = 30 at x+15;
			// its y is nBottomPartHeight-2, which is 16 with the default height, the top of the
			// item.
			if(Item.BitmapActive != null)
			{
				int nLength = Math.Min(nWidth - 2,m_ItemHeight-2);
				Item.m_PictureRect = new System.Drawing.Rectangle(nXPos + (nWidth - nLength) / 2,nBottomPartHeight - 2,nLength,nLength);
			}
		}
		
		/// <summary>
		/// Builds the chevron used for the first item and the active item: straight left edge, the
		/// upper part slanting out to a point near the right, the lower part slanting back in.
		/// </summary>
		protected virtual void CreateRegion_OuterArrow(SubControls.WorkflowItem Item, int nXPos, int nMPos, int nWidth)
		{
			int nMiddleHeight		= (m_ItemHeight-4) /2;
			int	nBottomPartHeight	= nMiddleHeight+4;

			// The top band slants from x+w-17 at the top to x+w-2 at nMPos-2; the active variant
			// below extends the tip to x+w at nMPos.
			Point[] TopPoints		= new Point[]{	new Point(nXPos,
															  nMPos- nBottomPartHeight),
													new Point(nXPos+nWidth-17,
														      nMPos- nBottomPartHeight),
													new Point(nXPos+nWidth-2,
															  nMPos-2),
													new Point(nXPos,
															  nMPos-2),
													new Point(nXPos,
															  nMPos- nBottomPartHeight)};
			GraphicsPath gpTop		= new GraphicsPath();
			gpTop.AddPolygon(TopPoints); 
			Item.m_RegionTop		= new Region(gpTop);

			Point[] ActiveTopPoints	= new Point[]{	new Point(nXPos,
																	nMPos- nBottomPartHeight),
														new Point(nXPos+nWidth-17,
																	nMPos- nBottomPartHeight),
														new Point(nXPos+nWidth,
																	nMPos),
														new Point(nXPos,
																	nMPos),
														new Point(nXPos,
																	nMPos- nBottomPartHeight)};
			GraphicsPath gpATop		= new GraphicsPath();
			gpATop.AddPolygon(ActiveTopPoints); 
			Item.m_RegionActiveTop	= new Region(gpATop);


			// The lower part starts 1 pixel in and narrows from x+w-4 at nMPos+2 to x+w-16 at the
			// bottom edge, forming the lower half of the arrow.
			Point[] BottomPoints	= new Point[]{	new Point(nXPos+1,
																nMPos + 2),
													new Point(nXPos+nWidth-4,
                                                                nMPos + 2),
													new Point(nXPos+nWidth-16,
                                                                ClientRectangle.Bottom),
													new Point(nXPos+1,
                                                                ClientRectangle.Bottom),
													new Point(nXPos+1,
																nMPos+2)};
			GraphicsPath gpBottom	= new GraphicsPath();
			gpBottom.AddPolygon(BottomPoints); 
			Item.m_RegionBottom		= new Region(gpBottom);

			// The click area traces the whole chevron outline, including the gap between the upper
			// and lower parts, so a click on that gap still hits the item.
			Point[] ClickPoints		= new Point[]{	new Point(nXPos,
															  nMPos- nBottomPartHeight),
													new Point(nXPos+nWidth-18,
															  nMPos- nBottomPartHeight),
													new Point(nXPos+nWidth-3,
															  nMPos-2),
													new Point(nXPos+nWidth-3,
																nMPos+2),
													new Point(nXPos+nWidth-18,
                                                                ClientRectangle.Bottom),
													new Point(nXPos+1,
                                                                ClientRectangle.Bottom),
													new Point(nXPos,
															  nMPos- nBottomPartHeight)};
			GraphicsPath gpCLick	= new GraphicsPath();
			gpCLick.AddPolygon(ClickPoints); 
			Item.m_RegionClick		= new Region(gpCLick);

			// The label sits in the upper band, 5 pixels in and 20 pixels narrower than the shape,
			// which keeps text off the slanted tip.
			Item.m_LabelRectangle	= new Rectangle(nXPos+5,
													nMPos - nBottomPartHeight + 1,
													nWidth-20,
													nMiddleHeight);

		}
		
		/// <summary>
		/// Builds an arrow with a notch on its left and a point on its right: the left edge reaches
		/// 17 pixels back under the previous shape's tip, and the right edge points like the outer
		/// arrow.
		/// </summary>
		protected virtual void CreateRegion_FullArrow(SubControls.WorkflowItem Item, int nXPos, int nMPos, int nWidth)
		{
			int nMiddleHeight		= (m_ItemHeight-4) /2;
			int	nBottomPartHeight	= nMiddleHeight + 4;

			// The top band starts at x-2 near the middle and runs back to x-17 at the top,
			// following the preceding shape's slant.
			Point[] TopPoints		= new Point[]{	new Point(nXPos-2,
															  nMPos- 2),
													new Point(nXPos-17,
															  nMPos- nBottomPartHeight),
													new Point(nXPos+nWidth-17,
															  nMPos - nBottomPartHeight),
													new Point(nXPos+nWidth-2,
															  nMPos-2),
													new Point(nXPos-2,
															  nMPos- 2)};
			GraphicsPath gpTop		= new GraphicsPath();
			gpTop.AddPolygon(TopPoints); 
			Item.m_RegionTop		= new Region(gpTop);

			Point[] ActiveTopPoints = new Point[] {	new Point(nXPos,
															  nMPos),
													new Point(nXPos-17,
															  nMPos- nBottomPartHeight),
													new Point(nXPos+nWidth-17,
															  nMPos- nBottomPartHeight),
													new Point(nXPos+nWidth,
															  nMPos),
													new Point(nXPos,
															  nMPos)};
			GraphicsPath gpATop		= new GraphicsPath();
			gpATop.AddPolygon(ActiveTopPoints); 
			Item.m_RegionActiveTop	= new Region(gpATop);


			// The lower part runs from x-4 and x+w-4 at nMPos+2 down to x-17 and x+w-17 at the
			// bottom edge, leaning the same way as the upper part's left edge.
			Point[] BottomPoints	= new Point[]{	new Point(nXPos-4,
                                                                nMPos + 2),
													new Point(nXPos-17,
                                                                ClientRectangle.Bottom),
													new Point(nXPos+nWidth-17,
                                                                ClientRectangle.Bottom),
													new Point(nXPos+nWidth-4,
																nMPos+2),
													new Point(nXPos-4,
																nMPos+2)};
			GraphicsPath gpBottom	= new GraphicsPath();
			gpBottom.AddPolygon(BottomPoints); 
			Item.m_RegionBottom		= new Region(gpBottom);

			// The click outline includes the left notch, so the whole visible arrow is clickable.
			Point[] ClickPoints		= new Point[]{	new Point(nXPos-2,
															  nMPos-2),
													new Point(nXPos-17,
															  nMPos- nBottomPartHeight),
													new Point(nXPos+nWidth-17,
															  nMPos- nBottomPartHeight),
													new Point(nXPos+nWidth-2,
															  nMPos-2),
													new Point(nXPos+nWidth-2,
																nMPos+2),
													new Point(nXPos+nWidth-17,
                                                                ClientRectangle.Bottom),
													new Point(nXPos-17,
                                                                ClientRectangle.Bottom),
													new Point(nXPos-2,
																nMPos+2),
													new Point(nXPos-2,
															  nMPos-2)};
			GraphicsPath gpCLick	= new GraphicsPath();
			gpCLick.AddPolygon(ClickPoints); 
			Item.m_RegionClick		= new Region(gpCLick);

			// The label begins at x+2, to the right of the notch.
			Item.m_LabelRectangle	= new Rectangle(nXPos+2, nMPos - nBottomPartHeight + 1, nWidth-20, nMiddleHeight);
		}

		/// <summary>
		/// Same as the full arrow, except the right edge in every polygon is vertical at x+w-17,
		/// giving a flat end next to the active item's straight left edge.
		/// </summary>
		protected virtual void CreateRegion_InnerArrow(SubControls.WorkflowItem Item, int nXPos, int nMPos, int nWidth)
		{
			int nMiddleHeight		= (m_ItemHeight-4) /2;
			int	nBottomPartHeight	= nMiddleHeight + 4;

			Point[] TopPoints		= new Point[]{	new Point(nXPos-2,
															  nMPos- 2),
													new Point(nXPos-17,
															  nMPos- nBottomPartHeight),
													new Point(nXPos+nWidth-17,
															  nMPos - nBottomPartHeight),
													new Point(nXPos+nWidth-17,
															  nMPos-2),
													new Point(nXPos-2,
															  nMPos- 2)};
			GraphicsPath gpTop		= new GraphicsPath();
			gpTop.AddPolygon(TopPoints); 
			Item.m_RegionTop		= new Region(gpTop);

			Point[] ActiveTopPoints = new Point[] {	new Point(nXPos,
															  nMPos),
													new Point(nXPos-17,
															  nMPos- nBottomPartHeight),
													new Point(nXPos+nWidth-17,
															  nMPos- nBottomPartHeight),
													new Point(nXPos+nWidth-17,
															  nMPos),
													new Point(nXPos,
															  nMPos)};
			GraphicsPath gpATop		= new GraphicsPath();
			gpATop.AddPolygon(ActiveTopPoints); 
			Item.m_RegionActiveTop	= new Region(gpATop);


			Point[] BottomPoints	= new Point[]{	new Point(nXPos-4,
                                                                nMPos + 2),
													new Point(nXPos-17,
                                                                ClientRectangle.Bottom),
													new Point(nXPos+nWidth-17,
                                                                ClientRectangle.Bottom),
													new Point(nXPos+nWidth-17,
															nMPos+2),
													new Point(nXPos-4,
															nMPos+2)};
			GraphicsPath gpBottom	= new GraphicsPath();
			gpBottom.AddPolygon(BottomPoints); 
			Item.m_RegionBottom		= new Region(gpBottom);

			// The right side of the click outline runs straight from the top down to the bottom
			// edge at x+w-17.
			Point[] ClickPoints		= new Point[]{	new Point(nXPos-2,
																nMPos-2),
													new Point(nXPos-17,
                                                                nMPos- nBottomPartHeight),
													new Point(nXPos+nWidth-17,
                                                                nMPos- nBottomPartHeight),
													new Point(nXPos+nWidth-17,
                                                                ClientRectangle.Bottom),
													new Point(nXPos-17,
                                                                ClientRectangle.Bottom),
													new Point(nXPos-2,
																nMPos+2),
													new Point(nXPos-2,
																nMPos-2)};
			GraphicsPath gpCLick	= new GraphicsPath();
			gpCLick.AddPolygon(ClickPoints); 
			Item.m_RegionClick		= new Region(gpCLick);
			Item.m_LabelRectangle	= new Rectangle(nXPos+2, nMPos - nBottomPartHeight + 1, nWidth-20, nMiddleHeight);
		}
		#endregion


		/// <summary>
		/// Builds the event arguments from the item, then raises the instance event followed by the
		/// static one.
		/// </summary>
		protected virtual void SendChangeEvent(SubControls.WorkflowItem Item)
		{
			MessageArgs m1 = new MessageArgs();
			m1.Index = Item.Index;
			m1.ID = Item.ID;
			m1.Text = Item.Text;
			m1.Item = Item;
			if(WorkflowChanged != null)
			{
				WorkflowChanged(this,m1);
			}
			if(WorkflowChangedStatic != null)
			{
				WorkflowChangedStatic(this,m1);
			}
		}

		protected virtual void SendAdditionalItemsChangeEvent(SubControls.WorkflowItem Item)
		{
			MessageArgs m1 = new MessageArgs();
			m1.Index = Item.Index;
			m1.ID = Item.ID;
			m1.Text = Item.Text;
			m1.Item = Item;
			if(WorkflowAdditionalChanged != null)
			{
				WorkflowAdditionalChanged(this,m1);
			}
		}

		/// <summary>
		/// Forwarded unchanged, with the selector as the sender.
		/// </summary>
		protected virtual void m_ModeSelector_ModeChanged(object sender,SubControls.ModeChangedEventArgs e)
		{
			if(ModeChanged != null)
				ModeChanged(sender, e);
		}

		protected virtual void SendConnectionPointChangedEvent()
		{
			if(ConnectionPointChanged != null)
			{
				ConnectionPointChanged(this,new System.EventArgs());
			}
		}

		#region Events
		/// <summary>
		/// A left click activates the item under the cursor. Additional items and workflow items
		/// are handled separately, so each group keeps its own active item, and a click outside a
		/// group leaves that group unchanged.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			// Focus is taken first, whatever the button.
			Focus();
			if(e.Button == System.Windows.Forms.MouseButtons.Right && m_ContextMenu != null)
			{
				m_ContextMenu.Show(this,new System.Drawing.Point(e.X, e.Y));
				// A right click ends here once the menu is shown; without a menu it falls through
				// and is ignored.
				return;
			}
			if(e.Button == System.Windows.Forms.MouseButtons.Left)
			{
				bool bChange	= false;
				bool bClickAble = false;
				bool bAdd		= false;
				if(m_AdditionalItems != null)
				{
					// The first pass only decides whether the point hits an enabled item; clicks
					// on disabled items or empty space change nothing.
					for(int i=0; i<m_AdditionalItems.Count; i++)
					{
						SubControls.WorkflowItem item = (SubControls.WorkflowItem) m_AdditionalItems[i];
						if(item.m_RegionClick.IsVisible(new Point(e.X, e.Y)) && !item.Disabled)
						{
							bClickAble = true;
						}
					}
				
					if(bClickAble)
					{
						SubControls.WorkflowItem clickedAdditionalItem = null;
						for(int i=0; i<m_AdditionalItems.Count; i++)
						{
							SubControls.WorkflowItem item = (SubControls.WorkflowItem) m_AdditionalItems[i];
							// The second pass activates the hit item if it was inactive and
							// deactivates every other item in the group, so only one stays active.
							if(item.m_RegionClick.IsVisible(new Point(e.X, e.Y)))
							{
								if(item.Active == false)
								{
									item.Active = true;
									CalculateItemRegions();
									bAdd			= true;
									clickedAdditionalItem = item;
								}
							}
							else
							{
								item.Active = false;
							}
						}
						// Update repaints at once, so the new state is drawn before any handler of
						// the event runs.
						Invalidate();
						Update();
						if(bAdd)
							SendAdditionalItemsChangeEvent(clickedAdditionalItem);
					}
					// Reset so an additional-item activation is not counted in the workflow-item
					// pass.
					bAdd = false;
				}

				// Same two-pass logic for the workflow items; a newly active item changes the
				// shapes around it, so the regions are recalculated.
				for(int i=0; i<m_Items.Count; i++)
				{
					SubControls.WorkflowItem item = m_Items[i];
					if(item.m_RegionClick.IsVisible(new Point(e.X, e.Y)) && !item.Disabled)
					{
						bChange = true;
					}
				}
				
				if(bChange)
				{
					SubControls.WorkflowItem clickedItem = null;
					for(int i=0; i<m_Items.Count; i++)
					{
						SubControls.WorkflowItem item = m_Items[i];
						if(item.m_RegionClick.IsVisible(new Point(e.X, e.Y)))
						{
							if(item.Active == false)
							{
								item.Active = true;
								CalculateItemRegions();
								bAdd		= true;
								clickedItem = item;
							}
						}
						else
						{
							item.Active = false;
						}
					}
					Invalidate();
					Update();
					if(bAdd)
						SendChangeEvent(clickedItem);
				}
			}
		}

		/// <summary>
		/// Paints the background, then additional items and workflow items in colors taken from
		/// their active, hover, attention and disabled flags, then the bar text if the items leave
		/// room for it.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			// The palette depends on Enabled, so the same code draws a dimmed bar when the control
			// is disabled.
			General.LMSColor color = new General.LMSColor(this.Enabled);

			Graphics graph			= e.Graphics;
			Rectangle ClientRect	= this.ClientRectangle;
			
			Brush bGrayWhite		= new SolidBrush(color.GetGrayWhite());
			Brush bDustyGray		= new SolidBrush(color.GetDustyGray());
			Brush bWhite			= new SolidBrush(color.GetWhite());
			Brush bRed				= new SolidBrush(color.GetCoralRed());
			Brush bVermillion		= new SolidBrush(General.LMSColor.Vermillion);
			
			graph.FillRectangle(bGrayWhite,ClientRect);
			// The upper band is dark from the top down to m_nMiddlePos (34 rows); the light fill
			// below it shows between the shapes.
			Rectangle TopRect		= this.ClientRectangle;
			TopRect.Height			= m_nMiddlePos;
			graph.FillRectangle(bDustyGray,TopRect);
			
			// Ends up as the right edge of the last item drawn; workflow items are drawn after
			// additional items, so it is normally the last workflow item's edge.
			int nMax				= 0;

			graph.SmoothingMode		= System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
			
			// Draw additional items
			if(m_AdditionalItems != null)
			{
				for(int i = 0; i < m_AdditionalItems.Count; i++)
				{
					SubControls.WorkflowItem item = (SubControls.WorkflowItem) m_AdditionalItems[i];
					// Active: light upper part and coral lower part, or vermillion when hovered.
					// Inactive: the upper part turns light on hover, and the lower part is dark.
					if(item.Active)
					{
						graph.FillRegion(bWhite,item.m_RegionActiveTop);
						if(item.m_MouseOver)
						{
							graph.FillRegion(bVermillion,item.m_RegionBottom);				
						}
						else
						{
							graph.FillRegion(bRed,item.m_RegionBottom);				
						}

						RectangleF rClipBounds	= item.m_RegionActiveTop.GetBounds(graph);
						nMax					= Convert.ToInt32(rClipBounds.Right);
					}
					else
					{
						if(item.m_MouseOver)
						{
							graph.FillRegion(bWhite,item.m_RegionTop);				
						}
						else
						{
							graph.FillRegion(bGrayWhite,item.m_RegionTop);				
						}
						graph.FillRegion(bDustyGray,item.m_RegionBottom);				
						RectangleF rClipBounds	= item.m_RegionTop.GetBounds(graph);
						nMax					= Convert.ToInt32(rClipBounds.Right);
					}
					// Attention turns the text coral; a disabled item turns it gray instead,
					// unless a disabled bitmap is drawn.
					Color textColor = color.GetBlackBlue();
                    if(item.Attention == true)
                        textColor = color.GetCoralRed();

					if(item.Disabled == true)
					{
						if(item.BitmapDisabled != null)
						{
							graph.DrawImage(item.BitmapDisabled,item.m_PictureRect);
						}
						else
						{
							textColor = color.GetDustyGray();
						}

					}
					// For additional items a bitmap replaces the text entirely; a disabled bitmap,
					// when present, is drawn first in the same rectangle.
					if(item.BitmapActive != null)
					{
						graph.DrawImage(item.BitmapActive,item.m_PictureRect);
					}
					else
					{
						VelmeTro.Drawing.Draw.CenterString(graph,item.Text,textColor,this.Font,item.m_LabelRectangle);	
					}
				}
			}

			// Draw groups items.
			for(int i = 0; i < m_Items.Count; i++)
			{
				SubControls.WorkflowItem item = m_Items[i];
				if(item.Active)
				{
					graph.FillRegion(bWhite,item.m_RegionActiveTop);
					if(item.m_MouseOver)
					{
						graph.FillRegion(bVermillion,item.m_RegionBottom);				
					}
					else
					{
						graph.FillRegion(bRed,item.m_RegionBottom);				
					}

					RectangleF rClipBounds	= item.m_RegionActiveTop.GetBounds(graph);
					nMax					= Convert.ToInt32(rClipBounds.Right);
				}
				else
				{
					if(item.m_MouseOver)
					{
						graph.FillRegion(bWhite,item.m_RegionTop);				
					}
					else
					{
						graph.FillRegion(bGrayWhite,item.m_RegionTop);				
					}
					graph.FillRegion(bDustyGray,item.m_RegionBottom);				
					
					RectangleF rClipBounds	= item.m_RegionTop.GetBounds(graph);
					nMax					= Convert.ToInt32(rClipBounds.Right);
				}
				Color textColor = color.GetBlackBlue();
                if(item.Attention == true)
                    textColor = color.GetCoralRed();

				if(item.Disabled == true)
				{
					textColor = color.GetDustyGray();
				}
				// Workflow items always show text; no bitmap is drawn for them.
				VelmeTro.Drawing.Draw.CenterString(graph,item.Text,textColor,this.Font,item.m_LabelRectangle);	
			}

				
			// Draw workflow text
			SizeF szWorkflow	= graph.MeasureString(m_WorkflowText,this.Font);
			// The text box is right-aligned in the upper band and 30 pixels wider than the
			// measured text.
			Rectangle rWFText	= new Rectangle(this.ClientRectangle.Right-Convert.ToInt32(szWorkflow.Width)- 30,
												this.ClientRectangle.Top,
											    Convert.ToInt32(szWorkflow.Width) + 30,
											    TopRect.Height);
			// The text is drawn only when the items end left of its box, so once items reach the
			// box the text is hidden rather than overlapped.
			if(nMax < rWFText.Left)
			{
				VelmeTro.Drawing.Draw.CenterString(graph,m_WorkflowText,Color.White,this.Font,rWFText);
			}
		}

		/// <summary>
		/// Height is forced back to 48, so only the width can change; regions are rebuilt because
		/// the lower parts reach down to ClientRectangle.Bottom.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			// Setting Size here raises another resize, in which the height is already 48.
			if(Size.Height != 48)
				this.Size = new Size(this.Size.Width, 48);

			m_nMiddlePos = ClientRectangle.Bottom-(m_ItemHeight-4)/2;
			CalculateItemRegions();
			Invalidate();
		}

		/// <summary>
		/// Updates hover flags for both groups, shows a hand cursor over any enabled item, then
		/// repaints on every move.
		/// </summary>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			for(int i=0; i<m_Items.Count; i++)
			{
				SubControls.WorkflowItem item = m_Items[i];
                // Items not yet laid out have no region and are skipped; a disabled item keeps
                // whatever hover flag it had.
                if (item.m_RegionClick != null && !item.Disabled)
                {
                    if (item.m_RegionClick.IsVisible(new Point(e.X, e.Y)))
                    {
                        Cursor.Current = System.Windows.Forms.Cursors.Hand;
                        item.m_MouseOver = true;
                    }
                    else
                        item.m_MouseOver = false;
                }
			}
		
			if(m_AdditionalItems != null)
			{
				for(int i = 0; i < m_AdditionalItems.Count; i++)
				{
					SubControls.WorkflowItem item = (SubControls.WorkflowItem) m_AdditionalItems[i];
					if(item.m_RegionClick != null && !item.Disabled)
					{
						if(item.m_RegionClick.IsVisible(new Point(e.X, e.Y)))
						{
							Cursor.Current = System.Windows.Forms.Cursors.Hand;
							item.m_MouseOver = true;
						}
						else
							item.m_MouseOver = false;
					}
				}
			}
			Invalidate();
		}

		/// <summary>
		/// Clears every hover flag so no item stays highlighted after the cursor leaves.
		/// </summary>
		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			for(int i=0; i<m_Items.Count; i++)
			{
				SubControls.WorkflowItem item = m_Items[i];
				item.m_MouseOver = false;
			}
			if(m_AdditionalItems != null)
			{
				for(int i = 0; i < m_AdditionalItems.Count; i++)
				{
					SubControls.WorkflowItem item = (SubControls.WorkflowItem) m_AdditionalItems[i];
					item.m_MouseOver = false;
				}
			}
			Invalidate();
		}

		/// <summary>
		/// Keeps the child selector's enabled state in step with the bar's.
		/// </summary>
		protected override void OnEnabledChanged(System.EventArgs e)
		{
			base.OnEnabledChanged(e);
			this.m_ModeSelector.Enabled	= this.Enabled;
		}
		#endregion

		#region Help functions
		/// <summary>
		/// All four collection handlers do the same thing, rebuild the layout and repaint; index
		/// and sender are not used.
		/// </summary>
		protected void OnInsertedItem(int index, object sender)
		{
			CalculateItemRegions();
			Invalidate();
		}
		/// <summary>
		/// Also runs before the insert, while the new item is not yet in the collection.
		/// </summary>
		protected void OnInsertingItem(int index, object sender)
		{
			CalculateItemRegions();
			Invalidate();
		}
		protected void OnRemovingItem(int index, object sender)
		{
			CalculateItemRegions();
			Invalidate();
		}
		protected void OnClearedItems()
		{
			CalculateItemRegions();
			Invalidate();
		}
		#endregion

		#region Public properties
		/// <summary>
		/// Drawn at the right end of the upper band; the initial value comes from the
		/// "WorkflowBarText" resource string.
		/// </summary>
		[Category("Behavior")]
		[Bindable(true)]
		[DefaultValue("Workflow Bar")]
		[Description("Text of the workflow bar which is drawn in the right corner of the control.")]
		public string WorkflowBarText
		{
			set 
			{
				m_WorkflowText =  value;
				Invalidate();
			}
			get 
			{
				return m_WorkflowText;
			}
		}

		/// <summary>
		/// Read-only and current as of the last layout pass; other controls can attach to it and
		/// follow ConnectionPointChanged.
		/// </summary>
		[Category("Behavior")]
		[DefaultValue("Workflow Bar")]
		[Description("Gets the next client based Point to connect with the workflow bar.")]
		[Browsable(true)]
		public Point ConnectionPoint
		{
			get
			{
				return m_ConnectionPoint;
			}
		}

		/// <summary>
		/// Setting a collection replaces the list and recalculates the layout at once.
		/// </summary>
		[Browsable(true)]
		[Category("Behavior")]
		[Description("Sets or gets the item collection of the workflowbar.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public VelmeTro.Collections.WorkflowItemCollection WorkflowItems
		{
			set 
			{
				m_Items = value;
				CalculateItemRegions();
				Invalidate();
			}
			get 
			{
				return m_Items;
			}
		}

		/// <summary>
		/// Setting the list stamps each item with its position as m_Index and with this bar as
		/// m_Control, then lays it out; setting null leaves both lists without layout.
		/// </summary>
		[Category("Behavior")]
		[Description("Sets or gets additional item collection of the workflowbar.")]
		public ArrayList AdditionalItems
		{
			set 
			{
				m_AdditionalItems = value;
				
				if(m_AdditionalItems != null)
				{
					for(int i = 0; i < m_AdditionalItems.Count; i++)
					{
						SubControls.WorkflowItem item = (SubControls.WorkflowItem) m_AdditionalItems[i];
						item.m_Index   = i;
						item.m_Control = this;
					}
				}
				CalculateItemRegions();
				Invalidate();
			}
			get 
			{
				return m_AdditionalItems;
			}
		}

		/// <summary>
		/// Setting an index activates that additional item and deactivates the rest; an index
		/// outside 0..Count-1 deactivates all of them without an event, layout or repaint. Getting
		/// returns the first active index, or -1.
		/// </summary>
		[Category("Behavior")]
		[Description("Sets or gets additional item collection of the workflowbar.")]
		public int AdditionalActiveItemIndex
		{
			set 
			{	
				if(m_AdditionalItems != null)
				{
					bool bAdd = false;
					SubControls.WorkflowItem clickedItem = null;
					for(int i=0; i<m_AdditionalItems.Count; i++)
					{
						SubControls.WorkflowItem item = (SubControls.WorkflowItem) m_AdditionalItems[i];
						if(i == value)
						{
							if(item.Active == false)
							{
								item.Active = true;
								bAdd		= true;
								clickedItem = item;
							}
						}
						else
						{
							item.Active = false;
						}
					}
					// Layout, event and repaint happen only when an item becomes newly active;
					// setting the already active index has no visible effect.
					if(bAdd)
					{
						CalculateItemRegions();
						SendAdditionalItemsChangeEvent(clickedItem);
						Invalidate();
					}
				}
			}
			get 
			{
				if(m_AdditionalItems != null)
				{
					for(int i = 0; i < m_AdditionalItems.Count; i++)
					{
						if(((SubControls.WorkflowItem) m_AdditionalItems[i]).Active == true)
						{
							return i;
						}
					}
				}
				return -1;
			}
		}

		/// <summary>
		/// Same rules as AdditionalActiveItemIndex, for the workflow items; here the recalculation
		/// also changes shapes, because shapes depend on which item is active.
		/// </summary>
		[Description("Sets or gets the active item of the workflowbar. If no item is active return value is negative.")]
		[Browsable(false)]
		public int ActiveItem
		{
			set 
			{	
				bool bAdd = false;
				SubControls.WorkflowItem clickedItem = null;
				for(int i=0; i<m_Items.Count; i++)
				{
					SubControls.WorkflowItem item = m_Items[i];
					if(i == value)
					{
						if(item.Active == false)
						{
							item.Active = true;
							bAdd		= true;
							clickedItem = item;
						}
					}
					else
					{
						item.Active = false;
					}
				}
				if(bAdd)
				{
					CalculateItemRegions();
					SendChangeEvent(clickedItem);
					Invalidate();
				}
			}
			get 
			{
				for(int i=0; i<m_Items.Count; i++)
				{
					if(m_Items[i].Active == true)
					{
						return i;
					}
				}
				return -1;
			}
		}

		/// <summary>
		/// Plain accessor; OnMouseUp reads it on each right click.
		/// </summary>
		[Category("Behavior")]
		[DefaultValue("")]
		[Description("Gets or sets the RALVONOContextMenu associated with the control.")]
		[Browsable(false)]
		public RALVONOContextMenu RALVONOContextMenu
		{
			get { return this.m_ContextMenu; }
			set { this.m_ContextMenu = value; }
		}

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new ContextMenu ContextMenu
		{ 
			// Hides the standard context menu. RALVONOContextMenu is shown on a right click
			// instead.
			get { return null;}
		}

		/// <summary>
		/// Sets the child's width directly; the layout uses the new width only at the next
		/// CalculateItemRegions call.
		/// </summary>
		[Category("Behavior")]
		[DefaultValue("53")]
		[Description("Sets the width of the mode selector")]
		[Browsable(false)]
		public int WidthModeSelector
		{
			get 
			{
				return this.m_ModeSelector.Width;
			}
			set
			{
				this.m_ModeSelector.Width = value;
			}
		}

		#endregion		
	}
}
