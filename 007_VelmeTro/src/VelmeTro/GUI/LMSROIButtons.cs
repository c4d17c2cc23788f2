/*
 * Builds a vertical strip of region-of-interest drawing and annotation buttons and relays their
 * clicks as events that carry no data. Each Add method creates one styled ToolBarBtn, hooks its
 * Click to a private handler and appends it to a list the caller supplies. Selection and sizing
 * only see buttons that end up in m_ToolBar.Buttons. A click handler marks a push button checked,
 * calls UpdateSelection to uncheck the other push buttons, then raises the matching public event
 * with this panel as sender and null arguments. SetToolBarSize lays the toolbar out as a single
 * 37-pixel column and fits the panel height to it; it runs on every resize and after ClearAll.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using VelmeTro.Drawing;
using VelmeTro.SubControls;
using System.Drawing;
using System.Collections;
using VelmeTro.General;

namespace VelmeTro.GUI
{
    /// <summary>
    /// ToolboxItem(true) lets the Windows Forms designer offer this panel in its toolbox.
    /// </summary>
    [ToolboxItem(true)]
	public class LMSROIButtons : LMSBufferedPanel
	{

		/// <summary>
		/// Carries no data, and the handlers in this class pass null instead of an instance, so
		/// subscribers must not read anything from e.
		/// </summary>
		public class ROIButtonEventArgs : EventArgs
		{
			public  ROIButtonEventArgs ()
			{
			}
		}

		/// <summary>
		/// Signature shared by every public event below; sender is always this panel, never the
		/// clicked ToolBarBtn, so subscribers tell buttons apart by which event fired.
		/// </summary>
		public delegate void BtnEventhandler( object sender, ROIButtonEventArgs e );
		
		public bool EnableAllButtons;
		
		// New Interface Items
		protected LMSToolBar m_ToolBar;
		/// <summary>
		/// Each button field stays null until its Add method runs; the Remove methods test that
		/// null so they can skip buttons that were never created.
		/// </summary>
		protected ToolBarBtn BtnRoiEdit;
		protected ToolBarBtn BtnRoiErase;
		protected ToolBarBtn BtnRoiGroup;
		protected ToolBarBtn BtnRoiRect;
		protected ToolBarBtn BtnRoiEllipsis;
		protected ToolBarBtn BtnRoiPolygon;
		protected ToolBarBtn BtnRoiPolyline;
		protected ToolBarBtn BtnRoiPoint;
		protected ToolBarBtn BtnRoiLine;
		protected ToolBarBtn BtnRoiScalebar;
		protected ToolBarBtn BtnRoiRange;
		protected ToolBarBtn BtnRoiSelectAll;
		protected ToolBarBtn BtnRoiUngroup;
		protected ToolBarBtn BtnRoiCrossHair;

		protected ToolBarBtn BtnAnnArrow;
		protected ToolBarBtn BtnAnnAccept;
		protected ToolBarBtn BtnAnnText;
		protected ToolBarBtn BtnAnnRestore;
		protected ToolBarBtn BtnAnnDate;
		protected ToolBarBtn BtnAnnDistance;
		protected ToolBarBtn BtnAnnCounter;

        /// <summary>
        /// One ToolTip component serves all buttons that get a tip; the text for each one is looked
        /// up by resource key when that button is added.
        /// </summary>
        protected System.Windows.Forms.ToolTip m_ToolTip;

		/// <summary>
		/// Each event is raised only after the checked state in the toolbar has been updated, so a
		/// handler already sees the new selection.
		/// </summary>
		public event BtnEventhandler EditBtnEvent;
		public event BtnEventhandler RectBtnEvent;
		public event BtnEventhandler EllipsisBtnEvent;
		public event BtnEventhandler CrossHairBtnEvent;
		public event BtnEventhandler PolygonBtnEvent;
		public event BtnEventhandler PolylineBtnEvent;
		public event BtnEventhandler PointBtnEvent;
		public event BtnEventhandler LineBtnEvent;
		public event BtnEventhandler ArrowBtnEvent;
		public event BtnEventhandler TextBtnEvent;
		public event BtnEventhandler DateBtnEvent;
		public event BtnEventhandler DistanceBtnEvent;
		public event BtnEventhandler CounterBtnEvent;
		public event BtnEventhandler AcceptBtnEvent;
		public event BtnEventhandler RestoreBtnEvent;
		public event BtnEventhandler ScalebarBtnEvent;
		
		public event BtnEventhandler RangeBtnEvent;
		public event BtnEventhandler EraseBtnEvent;
		public event BtnEventhandler GroupBtnEvent;
		public event BtnEventhandler UngroupBtnEvent;
		public event BtnEventhandler SelectAllBtnEvent;

		public LMSROIButtons()
		{
			Name = "LMSROIButtons";
			
			// Set background color transparen
			BackColor = Color.Transparent;
		
			// Create toolbar for tools
			m_ToolBar = new LMSToolBar();
			// The toolbar is a child control, and its Buttons collection is what UpdateSelection
			// walks and SetToolBarSize counts, whatever list the Add methods were given.
			Controls.Add(m_ToolBar); 
			// Width is fixed here; SetToolBarSize later keeps the width and changes only the
			// height.
			Width = 40;
            m_ToolTip = new System.Windows.Forms.ToolTip();
            // Delays are in milliseconds: a tip appears after 300, hides after 5000, and 500 is
            // the delay before the next tip when the pointer moves between buttons; ShowAlways
            // keeps tips showing while the form is inactive.
            m_ToolTip.AutoPopDelay = 5000;
            m_ToolTip.InitialDelay = 300;
            m_ToolTip.ReshowDelay = 500;
            m_ToolTip.ShowAlways = true;
		}


		/// <summary>
		/// Push style makes Edit part of the exclusive tool group that UpdateSelection keeps. The
		/// list is only appended to and never reassigned, so ref does not change which list the
		/// caller holds. Calling this again replaces the field with a new button; the earlier one
		/// stays in the list with its handler still attached, and RemoveEditButton then reaches
		/// only the newer one.
		/// </summary>
		public void AddEditButton( ref ArrayList ButtonList )
		{
			// EDIT - Push Button
			BtnRoiEdit = new ToolBarBtn();
			BtnRoiEdit.CheckState = false;
			BtnRoiEdit.Font = FontHelper.DefaultFont;
			BtnRoiEdit.ForeColor = Color.FromArgb ( 255, 255, 255 );
			BtnRoiEdit.Image = ResourceObjects.Instance.GetBitmap ( "ROI_BUTTON_SELECT" );
			BtnRoiEdit.Name = "BtnRoiEdit";
			BtnRoiEdit.Style = ToolBarBtnStyle.PushButton;
			BtnRoiEdit.Click += new System.EventHandler ( this.BtnRoiEdit_Click );
			ButtonList.Add ( BtnRoiEdit );
            // The tooltip is registered on the new instance, so it belongs to this button only,
            // with its text taken from the resource table by key.
            m_ToolTip.SetToolTip(BtnRoiEdit,
                ResourceObjects.Instance.GetString("ID_LMSROIButtons_ToolTipSingleROI"));
		}

		
		/// <summary>
		/// Toggle style keeps Select All outside the exclusive group: clicking it clears no push
		/// button, and clicking a push button never clears it.
		/// </summary>
		public void AddSelectAllButton( ref ArrayList ButtonList )
		{
			// Select ALL - Push Button
			BtnRoiSelectAll = new ToolBarBtn();
			BtnRoiSelectAll.CheckState = false;
			BtnRoiSelectAll.Font = FontHelper.DefaultFont;
			BtnRoiSelectAll.ForeColor = Color.FromArgb ( 255, 255, 255 );
			BtnRoiSelectAll.Image = ResourceObjects.Instance.GetBitmap ( "ROI_BUTTON_SELECT_ALL" );
			BtnRoiSelectAll.Name = "BtnRoiSelectAll";
			BtnRoiSelectAll.Style = ToolBarBtnStyle.ToggleButton;
			BtnRoiSelectAll.Click += new System.EventHandler ( this.BtnRoiSelectAll_Click );
			ButtonList.Add ( BtnRoiSelectAll );
            m_ToolTip.SetToolTip(BtnRoiSelectAll,
                ResourceObjects.Instance.GetString("ID_LMSROIButtons_ToolTipAllROIs"));
		}
		

		/// <summary>
		/// Erase is a toggle like Select All, Group and Ungroup; this method sets no Name, so the
		/// button keeps whatever Name ToolBarBtn starts with.
		/// </summary>
		public void AddEraseButton( ref ArrayList ButtonList )
		{
			// ERASE
			BtnRoiErase = new ToolBarBtn();
			BtnRoiErase.CheckState = false;
			BtnRoiErase.Font = FontHelper.DefaultFont;
			BtnRoiErase.ForeColor = Color.FromArgb ( 255, 255, 255 );
			BtnRoiErase.Image = ResourceObjects.Instance.GetBitmap ( "ROI_BUTTON_ERASE" );
			BtnRoiErase.Style = ToolBarBtnStyle.ToggleButton;
			BtnRoiErase.Click += new System.EventHandler ( this.BtnRoiErase_Click );
			ButtonList.Add ( BtnRoiErase );
            m_ToolTip.SetToolTip(BtnRoiErase,
                ResourceObjects.Instance.GetString("ID_LMSROIButtons_ToolTipClearROIs"));
		}

		
		/// <summary>
		/// Group is a toggle, so it can stay on while a push-style drawing tool is selected.
		/// </summary>
		public void AddGroupButton( ref ArrayList ButtonList )
		{
			// Group
			BtnRoiGroup = new ToolBarBtn();
			BtnRoiGroup.CheckState = false;
			BtnRoiGroup.Font = FontHelper.DefaultFont;
			BtnRoiGroup.ForeColor = Color.FromArgb ( 255, 255, 255 );
			BtnRoiGroup.Image = ResourceObjects.Instance.GetBitmap ( "ROI_BUTTON_GROUP" );
			BtnRoiGroup.Name = "BtnRoiGroup";
			BtnRoiGroup.Style = ToolBarBtnStyle.ToggleButton;
			BtnRoiGroup.Click += new System.EventHandler ( this.BtnRoiGroup_Click );
			ButtonList.Add ( BtnRoiGroup );
            m_ToolTip.SetToolTip(BtnRoiGroup,
                ResourceObjects.Instance.GetString("ID_LMSROIButtons_ToolTipGroup"));
		}


		public void AddUngroupButton( ref ArrayList ButtonList )
		{
			// Ungroup
			BtnRoiUngroup = new ToolBarBtn();
			BtnRoiUngroup.CheckState = false;
			BtnRoiUngroup.Font = FontHelper.DefaultFont;
			BtnRoiUngroup.ForeColor = Color.FromArgb ( 255, 255, 255 );
			BtnRoiUngroup.Image = ResourceObjects.Instance.GetBitmap ( "ROI_BUTTON_UNGROUP" );
			BtnRoiUngroup.Name = "BtnRoiUngroup";
			BtnRoiUngroup.Style = ToolBarBtnStyle.ToggleButton;
			BtnRoiUngroup.Click += new System.EventHandler ( this.BtnRoiUngroup_Click );
			ButtonList.Add ( BtnRoiUngroup );
            m_ToolTip.SetToolTip(BtnRoiUngroup,
                ResourceObjects.Instance.GetString("ID_LMSROIButtons_ToolTipUnGroup"));
		}



		
		/// <summary>
		/// With Edit and Rect both in the toolbar and Edit checked, clicking Rect checks Rect,
		/// unchecks Edit, then raises RectBtnEvent.
		/// </summary>
		public void AddRectangleButton( ref ArrayList ButtonList )
		{
			// Rectangle - Push Button 
			BtnRoiRect = new ToolBarBtn();
			BtnRoiRect.CheckState = false;
			BtnRoiRect.Font = FontHelper.DefaultFont;
			BtnRoiRect.ForeColor = Color.FromArgb ( 255, 255, 255 );
			BtnRoiRect.Image = ResourceObjects.Instance.GetBitmap ( "ROI_BUTTON_RECT" );
			BtnRoiRect.Name = "BtnRoiRect";
			BtnRoiRect.Style = ToolBarBtnStyle.PushButton;
			BtnRoiRect.Click += new System.EventHandler ( this.BtnRoiRect_Click );
			ButtonList.Add ( BtnRoiRect );
            m_ToolTip.SetToolTip(BtnRoiRect,
                ResourceObjects.Instance.GetString("ID_LMSROIButtons_ToolTipRectangle"));
		}


		public void AddEllipsisButton( ref ArrayList ButtonList )
		{
			// Ellipsis - Push Button
			BtnRoiEllipsis = new ToolBarBtn();
			BtnRoiEllipsis.CheckState = false;
			BtnRoiEllipsis.Font = FontHelper.DefaultFont;
			BtnRoiEllipsis.ForeColor = Color.FromArgb ( 255, 255, 255 );
			BtnRoiEllipsis.Image = ResourceObjects.Instance.GetBitmap ( "ROI_BUTTON_ELLIPSIS" );
			BtnRoiEllipsis.Name = "BtnRoiEllipsis";
			BtnRoiEllipsis.Style = ToolBarBtnStyle.PushButton;
			BtnRoiEllipsis.Click += new System.EventHandler ( this.BtnRoiEllipsis_Click );
			ButtonList.Add ( BtnRoiEllipsis );
            m_ToolTip.SetToolTip(BtnRoiEllipsis,
                ResourceObjects.Instance.GetString("ID_LMSROIButtons_ToolTipEllipse"));
		}


		/// <summary>
		/// This method registers no tooltip for the cross-hair button, unlike most Add methods
		/// here.
		/// </summary>
		public void AddCrossHairButton( ref ArrayList ButtonList )
		{
			// CrossHair - Push Button
			BtnRoiCrossHair = new ToolBarBtn();
			BtnRoiCrossHair.CheckState = false;
			BtnRoiCrossHair.Font = FontHelper.DefaultFont;
			BtnRoiCrossHair.ForeColor = Color.FromArgb ( 255, 255, 255 );
			BtnRoiCrossHair.Image = ResourceObjects.Instance.GetBitmap ( "ROI_BUTTON_CROSSHAIR" );
			BtnRoiCrossHair.Name = "BtnRoiCrossHair";
			BtnRoiCrossHair.Style = ToolBarBtnStyle.PushButton;
			BtnRoiCrossHair.Click += new System.EventHandler ( this.BtnRoiCrossHair_Click );
			ButtonList.Add ( BtnRoiCrossHair );
		}


		public void AddPolygonButton( ref ArrayList ButtonList )
		{
			// Polygon - Push Button
			BtnRoiPolygon = new ToolBarBtn();
			BtnRoiPolygon.CheckState = false;
			BtnRoiPolygon.Font = FontHelper.DefaultFont;
			BtnRoiPolygon.ForeColor = Color.FromArgb ( 255, 255, 255 );
			BtnRoiPolygon.Image = ResourceObjects.Instance.GetBitmap ( "ROI_BUTTON_POLYGON" );
			BtnRoiPolygon.Name = "BtnRoiPolygon";
			BtnRoiPolygon.Style = ToolBarBtnStyle.PushButton;
			BtnRoiPolygon.Click += new System.EventHandler ( this.BtnRoiPolygon_Click );
			ButtonList.Add ( BtnRoiPolygon );
            m_ToolTip.SetToolTip(BtnRoiPolygon,
                ResourceObjects.Instance.GetString("ID_LMSROIButtons_ToolTipPolygon"));
		}

		
		public void AddPolylineButton( ref ArrayList ButtonList )
		{
			// Polyline - Push Button
			BtnRoiPolyline = new ToolBarBtn();
			BtnRoiPolyline.CheckState = false;
			BtnRoiPolyline.Font = FontHelper.DefaultFont;
			BtnRoiPolyline.ForeColor = Color.FromArgb ( 255, 255, 255 );
			BtnRoiPolyline.Image = ResourceObjects.Instance.GetBitmap ( "ROI_BUTTON_POLYLINE" );
			BtnRoiPolyline.Name = "BtnRoiPolyline";
			BtnRoiPolyline.Style = ToolBarBtnStyle.PushButton;
			BtnRoiPolyline.Click += new System.EventHandler ( this.BtnRoiPolyline_Click );
			ButtonList.Add ( BtnRoiPolyline );
            m_ToolTip.SetToolTip(BtnRoiPolyline,
                ResourceObjects.Instance.GetString("ID_LMSROIButtons_ToolTipPolyline"));
		}


		public void AddPointButton( ref ArrayList ButtonList )
		{
			// Point
			BtnRoiPoint = new ToolBarBtn();
			BtnRoiPoint.CheckState = false;
			BtnRoiPoint.Font = FontHelper.DefaultFont;
			BtnRoiPoint.ForeColor = Color.FromArgb ( 255, 255, 255 );
			BtnRoiPoint.Image = ResourceObjects.Instance.GetBitmap ( "ROI_BUTTON_POINT" );
			BtnRoiPoint.Name = "BtnRoiPoint";
			BtnRoiPoint.Style = ToolBarBtnStyle.PushButton;
			BtnRoiPoint.Click += new System.EventHandler ( this.BtnRoiPoint_Click );
			ButtonList.Add ( BtnRoiPoint );
            m_ToolTip.SetToolTip(BtnRoiPoint,
                ResourceObjects.Instance.GetString("ID_LMSROIButtons_ToolTipPoint"));
		}


		public void AddLineButton( ref ArrayList ButtonList )
		{
			BtnRoiLine = new ToolBarBtn();
			BtnRoiLine.CheckState = false;
			BtnRoiLine.Font = FontHelper.DefaultFont;
			BtnRoiLine.ForeColor = Color.FromArgb ( 255, 255, 255 );
			BtnRoiLine.Image = ResourceObjects.Instance.GetBitmap ( "ROI_BUTTON_LINE" );
			BtnRoiLine.Name = "BtnRoiLine";
			BtnRoiLine.Style = ToolBarBtnStyle.PushButton;
			BtnRoiLine.Click += new System.EventHandler ( this.BtnRoiLine_Click );
			ButtonList.Add ( BtnRoiLine );
            m_ToolTip.SetToolTip(BtnRoiLine,
                ResourceObjects.Instance.GetString("ID_LMSROIButtons_ToolTipLine"));
		}

		/// <summary>
		/// Annotation buttons also use push style, so an arrow tool and a drawing tool such as Rect
		/// exclude each other.
		/// </summary>
		public void AddArrowButton( ref ArrayList ButtonList )
		{
			BtnAnnArrow = new ToolBarBtn();
			BtnAnnArrow.CheckState = false;
			BtnAnnArrow.Font = FontHelper.DefaultFont;
			BtnAnnArrow.ForeColor = Color.FromArgb ( 255, 255, 255 );
			BtnAnnArrow.Image = ResourceObjects.Instance.GetBitmap ( "ROI_BUTTON_ARROW" );
			BtnAnnArrow.Name = "BtnAnnArrow";
			BtnAnnArrow.Style = ToolBarBtnStyle.PushButton;
			BtnAnnArrow.Click += new System.EventHandler ( this.BtnAnnArrow_Click );
			ButtonList.Add ( BtnAnnArrow );
            m_ToolTip.SetToolTip(BtnAnnArrow,
                ResourceObjects.Instance.GetString("ID_LMSROIButtons_ToolTipArrow"));
		}


		public void AddAnnTextButton( ref ArrayList ButtonList )
		{
			BtnAnnText = new ToolBarBtn();
			BtnAnnText.CheckState = false;
			BtnAnnText.Font = FontHelper.DefaultFont;
			BtnAnnText.ForeColor = Color.FromArgb ( 255, 255, 255 );
			BtnAnnText.Image = ResourceObjects.Instance.GetBitmap ( "ROI_BUTTON_ANNTEXT" );
			BtnAnnText.Name = "BtnAnnText";
			BtnAnnText.Style = ToolBarBtnStyle.PushButton;
			BtnAnnText.Click += new System.EventHandler ( this.BtnAnnText_Click );
			ButtonList.Add ( BtnAnnText );
            m_ToolTip.SetToolTip(BtnAnnText,
                ResourceObjects.Instance.GetString("ID_LMSROIButtons_ToolTipText"));
		}	
		
	
		public void AddAnnDateButton( ref ArrayList ButtonList )
		{
			BtnAnnDate = new ToolBarBtn();
			BtnAnnDate.CheckState = false;
			BtnAnnDate.Font = FontHelper.DefaultFont;
			BtnAnnDate.ForeColor = Color.FromArgb ( 255, 255, 255 );
			BtnAnnDate.Image = ResourceObjects.Instance.GetBitmap ( "ROI_BUTTON_ANNDATE" );
			BtnAnnDate.Name = "BtnAnnDate";
			BtnAnnDate.Style = ToolBarBtnStyle.PushButton;
			BtnAnnDate.Click += new System.EventHandler ( this.BtnAnnDate_Click );
			ButtonList.Add ( BtnAnnDate );
            m_ToolTip.SetToolTip(BtnAnnDate,
                ResourceObjects.Instance.GetString("ID_LMSROIButtons_ToolTipDate"));
		}
	

		/// <summary>
		/// Accept takes the PLAYER_BUTTON_DOWN bitmap and gets no tooltip; being a push button,
		/// clicking it also unchecks whatever tool was checked.
		/// </summary>
		public void AddAnnAcceptButton( ref ArrayList ButtonList )
		{
			BtnAnnAccept = new ToolBarBtn();
			BtnAnnAccept.CheckState = false;
			BtnAnnAccept.Font = FontHelper.DefaultFont;
			BtnAnnAccept.ForeColor = Color.FromArgb ( 255, 255, 255 );
			BtnAnnAccept.Image = ResourceObjects.Instance.GetBitmap ( "PLAYER_BUTTON_DOWN" );
			BtnAnnAccept.Name = "BtnAnnAccept";
			BtnAnnAccept.Style = ToolBarBtnStyle.PushButton;
			BtnAnnAccept.Click += new System.EventHandler ( this.BtnAnnAccept_Click );
			ButtonList.Add ( BtnAnnAccept );
		}


		/// <summary>
		/// Restore gets no tooltip and, as a push button, joins the same exclusive group.
		/// </summary>
		public void AddAnnRestoreButton( ref ArrayList ButtonList )
		{
			BtnAnnRestore = new ToolBarBtn();
			BtnAnnRestore.CheckState = false;
			BtnAnnRestore.Font = FontHelper.DefaultFont;
			BtnAnnRestore.ForeColor = Color.FromArgb ( 255, 255, 255 );
			BtnAnnRestore.Image = ResourceObjects.Instance.GetBitmap ( "ROI_BUTTON_ANNSHOW" );
			BtnAnnRestore.Name = "BtnAnnRestore";
			BtnAnnRestore.Style = ToolBarBtnStyle.PushButton;
			BtnAnnRestore.Click += new System.EventHandler ( this.BtnAnnRestore_Click );
			ButtonList.Add ( BtnAnnRestore );
		}


		public void AddAnnCounterButton ( ref ArrayList ButtonList )
		{
			BtnAnnCounter = new ToolBarBtn();
			BtnAnnCounter.CheckState = false;
			BtnAnnCounter.Font = FontHelper.DefaultFont;
			BtnAnnCounter.ForeColor = Color.FromArgb ( 255, 255, 255 );
			BtnAnnCounter.Image = ResourceObjects.Instance.GetBitmap ( "ROI_BUTTON_ANNCTR" );
			BtnAnnCounter.Name = "BtnAnnCounter";
			BtnAnnCounter.Style = ToolBarBtnStyle.PushButton;
			BtnAnnCounter.Click += new System.EventHandler ( this.BtnAnnCounter_Click );
			ButtonList.Add ( BtnAnnCounter );
            m_ToolTip.SetToolTip(BtnAnnCounter,
                ResourceObjects.Instance.GetString("ID_LMSROIButtons_ToolTipCounter"));
		}
	
	
		/// <summary>
		/// Distance uses the same bitmap and tooltip key as the Scalebar button, so the two look
		/// alike; they differ only in the event they raise.
		/// </summary>
		public void AddAnnDistanceButton( ref ArrayList ButtonList )
		{
			BtnAnnDistance = new ToolBarBtn();
			BtnAnnDistance.CheckState = false;
			BtnAnnDistance.Font = FontHelper.DefaultFont;
			BtnAnnDistance.ForeColor = Color.FromArgb ( 255, 255, 255 );
			BtnAnnDistance.Image = ResourceObjects.Instance.GetBitmap ( "ROI_BUTTON_SCALEBAR" );
			BtnAnnDistance.Name = "BtnAnnDistance";
			BtnAnnDistance.Style = ToolBarBtnStyle.PushButton;
			BtnAnnDistance.Click += new System.EventHandler ( this.BtnAnnDistance_Click );
			ButtonList.Add ( BtnAnnDistance );
            m_ToolTip.SetToolTip(BtnAnnDistance,
                ResourceObjects.Instance.GetString("ID_LMSROIButtons_ToolTipScalebar"));
		}



		public void AddScalebarButton( ref ArrayList ButtonList )
		{
			BtnRoiScalebar = new ToolBarBtn();
			BtnRoiScalebar.CheckState = false;
			BtnRoiScalebar.Font = FontHelper.DefaultFont;
			BtnRoiScalebar.ForeColor = Color.FromArgb ( 255, 255, 255 );
			BtnRoiScalebar.Image = ResourceObjects.Instance.GetBitmap ( "ROI_BUTTON_SCALEBAR" );
			BtnRoiScalebar.Name = "BtnRoiScalebar";
			BtnRoiScalebar.Style = ToolBarBtnStyle.PushButton;
			BtnRoiScalebar.Click += new System.EventHandler ( this.BtnRoiScalebar_Click );
			ButtonList.Add ( BtnRoiScalebar);
            m_ToolTip.SetToolTip(BtnRoiScalebar,
                ResourceObjects.Instance.GetString("ID_LMSROIButtons_ToolTipScalebar"));
		}
			

		/// <summary>
		/// Range is a push button and follows the same create, wire, append and tooltip steps as
		/// the other tools.
		/// </summary>
		public void AddRangeButton( ref ArrayList ButtonList )
		{

			BtnRoiRange = new ToolBarBtn();
			BtnRoiRange.CheckState = false;
			BtnRoiRange.Font = FontHelper.DefaultFont;
			BtnRoiRange.ForeColor = Color.FromArgb ( 255, 255, 255 );
			BtnRoiRange.Image = ResourceObjects.Instance.GetBitmap ( "ROI_BUTTON_RANGE" );
			BtnRoiRange.Name = "BtnRoiRange";
			BtnRoiRange.Style = ToolBarBtnStyle.PushButton;
			BtnRoiRange.Click += new System.EventHandler ( this.BtnRoiRange_Click );
			ButtonList.Add ( BtnRoiRange);
            m_ToolTip.SetToolTip(BtnRoiRange,
                ResourceObjects.Instance.GetString("ID_LMSROIButtons_ToolTipRange"));
		}

		/// <summary>
		/// Detaches only the Click handler: the button stays in the toolbar and the field keeps its
		/// reference, so the button still draws and still takes part in UpdateSelection but raises
		/// no event. A fresh delegate can remove the handler because delegates compare by target
		/// and method, and removing a handler that is not attached does nothing.
		/// </summary>
		public void RemoveEditButton()
		{
			if ( BtnRoiEdit != null )
			{
				BtnRoiEdit.Click -= new System.EventHandler ( this.BtnRoiEdit_Click );
			}
		}


		public void RemoveSelectAllButton()
		{
			if ( BtnRoiSelectAll != null )
			{
				BtnRoiSelectAll.Click -= new System.EventHandler ( this.BtnRoiSelectAll_Click );
			}
		}

		
		public void RemoveGroupButton()
		{
			if ( BtnRoiGroup != null )
			{
				BtnRoiGroup.Click -= new System.EventHandler ( this.BtnRoiGroup_Click );
			}
		}
		public void RemoveUngroupButton()
		{
			if ( BtnRoiUngroup != null )
			{
				BtnRoiUngroup.Click -= new System.EventHandler ( this.BtnRoiUngroup_Click );
			}
		}


		public void RemoveEraseButton()
		{
			if ( BtnRoiErase != null )
			{
				BtnRoiErase.Click -= new System.EventHandler ( this.BtnRoiErase_Click );
			}
		}


		public void RemoveRectangleButton()
		{
			if ( BtnRoiRect != null )
			{
				BtnRoiRect.Click -= new System.EventHandler ( this.BtnRoiRect_Click );
			}
		}
	
		
		public void RemoveEllipsisButton()
		{
			if ( BtnRoiEllipsis != null )
			{
				BtnRoiEllipsis.Click -= new System.EventHandler ( this.BtnRoiEllipsis_Click );
			}
		}

		
		public void RemoveCrossHairButton()
		{
			if ( BtnRoiCrossHair != null )
			{
				BtnRoiCrossHair.Click -= new System.EventHandler ( this.BtnRoiCrossHair_Click );
			}
		}


		public void RemovePolygonButton()
		{
			if ( BtnRoiPolygon != null )
			{
				BtnRoiPolygon.Click -= new System.EventHandler ( this.BtnRoiPolygon_Click );
			}
		}
	

		public void RemovePolylineButton()
		{
			if ( BtnRoiPolyline != null )
			{
				BtnRoiPolyline.Click -= new System.EventHandler ( this.BtnRoiPolyline_Click );
			}
		}

		

		public void RemoveLineButton()
		{
			if ( BtnRoiLine != null )
			{
				BtnRoiLine.Click -= new System.EventHandler ( this.BtnRoiLine_Click );
			}
		}

	
		public void RemoveAnnArrow()
		{
			if ( BtnAnnArrow != null)
			{
				BtnAnnArrow.Click -= new System.EventHandler ( this.BtnAnnArrow_Click );
			}
		}
	
	
		public void RemovePointButton()
		{
			if ( BtnRoiPoint != null )
			{
				BtnRoiPoint.Click -= new System.EventHandler ( this.BtnRoiPoint_Click );
			}
		}


		public void RemoveScalebarButton()
		{
			if ( BtnRoiScalebar != null )
			{
				BtnRoiScalebar.Click -= new System.EventHandler ( this.BtnRoiScalebar_Click );
			}
		}

	

		public void RemoveRangeButton()
		{
			if ( BtnRoiRange != null )
			{
				BtnRoiRange.Click -= new System.EventHandler ( this.BtnRoiRange_Click );
			}
		}


		/// <summary>
		/// Unhooks the handlers of the thirteen buttons called below, then empties the toolbar and
		/// recomputes its size. The fields are not set back to null, so a later Remove call still
		/// finds the old button and simply has nothing left to detach.
		/// </summary>
		public void ClearAll()
		{
			RemoveEditButton();
			RemoveSelectAllButton();
			RemoveEraseButton();
			RemoveGroupButton();
			RemoveUngroupButton();

			RemoveLineButton();
			RemoveAnnArrow();
			RemovePointButton();
			RemoveScalebarButton();
			RemoveRectangleButton();
			RemoveEllipsisButton();
			RemovePolygonButton();
			RemovePolylineButton();

			// Once the collection is empty, UpdateSelection has nothing to walk; with zero buttons
			// the next call sizes the toolbar to 37 by 0 and the panel to height 0.
			m_ToolBar.Buttons.Clear();
			SetToolBarSize();
		}


		/// <summary>
		/// sender is the button wired in AddRectangleButton. UpdateSelection skips the clicked
		/// button itself, so setting CheckState before or after that call leaves the same buttons
		/// checked.
		/// </summary>
		private void BtnRoiRect_Click(object sender, System.EventArgs e)
		{
			(sender as ToolBarBtn).CheckState = true;
			UpdateSelection( sender as ToolBarBtn );
			// The null test skips raising when nothing is subscribed.
			if ( RectBtnEvent != null )
				RectBtnEvent(this, null);
		}
		
		
		private void BtnRoiEdit_Click(object sender, System.EventArgs e)
		{
			(sender as ToolBarBtn).CheckState = true;
			UpdateSelection( sender as ToolBarBtn );
			if ( EditBtnEvent != null )
				EditBtnEvent(this, null);
	}


		/// <summary>
		/// Toggle handlers leave CheckState alone, and because the sender is a toggle,
		/// UpdateSelection changes no button; the event is raised even so.
		/// </summary>
		private void BtnRoiSelectAll_Click(object sender, System.EventArgs e)
		{
			UpdateSelection( sender as ToolBarBtn  );
			if ( SelectAllBtnEvent != null )
				SelectAllBtnEvent(this, null);
		}
		

		private void BtnRoiErase_Click(object sender, System.EventArgs e)
		{
			UpdateSelection( sender as ToolBarBtn );
			if ( EraseBtnEvent != null )
				EraseBtnEvent(this, null);
		}
	

		private void BtnRoiGroup_Click(object sender, System.EventArgs e)
		{
			UpdateSelection( sender as ToolBarBtn );
			if ( GroupBtnEvent != null )
				GroupBtnEvent(this, null);
		}


		private void BtnRoiUngroup_Click(object sender, System.EventArgs e)
		{
			UpdateSelection( sender as ToolBarBtn );
			if ( UngroupBtnEvent != null )
				UngroupBtnEvent(this, null);
		}



		/// <summary>
		/// Same push pattern: check this button, clear the other push buttons, raise
		/// PolygonBtnEvent.
		/// </summary>
		private void BtnRoiPolygon_Click(object sender, System.EventArgs e)
		{
			(sender as ToolBarBtn).CheckState = true;
			UpdateSelection( sender as ToolBarBtn );
			if ( PolygonBtnEvent != null )
				PolygonBtnEvent(this, null);
		}

		private void BtnRoiPolyline_Click(object sender, System.EventArgs e)
		{
			(sender as ToolBarBtn).CheckState = true;
			UpdateSelection( sender as ToolBarBtn );
			if ( PolylineBtnEvent != null )
				PolylineBtnEvent(this, null);
			
		}	

		private void BtnRoiPoint_Click(object sender, System.EventArgs e)
		{
			(sender as ToolBarBtn).CheckState = true;
			UpdateSelection( sender as ToolBarBtn );
			if ( PointBtnEvent != null )
				PointBtnEvent(this, null);
		}

		private void BtnRoiLine_Click(object sender, System.EventArgs e)
		{
			(sender as ToolBarBtn).CheckState = true;
			UpdateSelection( sender as ToolBarBtn );
			if ( LineBtnEvent != null )
				LineBtnEvent(this, null);
		}

	
		/// <summary>
		/// Checking Arrow clears drawing tools such as Line or Polygon as well, since every push
		/// button shares one group.
		/// </summary>
		private void BtnAnnArrow_Click(object sender, System.EventArgs e)
		{
			(sender as ToolBarBtn).CheckState = true;
			UpdateSelection( sender as ToolBarBtn );
			if ( ArrowBtnEvent != null )
				ArrowBtnEvent(this, null);
		}
	
	
		private void BtnAnnText_Click(object sender, System.EventArgs e)
		{
			(sender as ToolBarBtn).CheckState = true;
			UpdateSelection( sender as ToolBarBtn );
			if ( TextBtnEvent != null )
				TextBtnEvent(this, null);
		}
	
		
		private void BtnAnnDate_Click(object sender, System.EventArgs e)
		{
			(sender as ToolBarBtn).CheckState = true;
			UpdateSelection( sender as ToolBarBtn );
			if ( DateBtnEvent != null )
				DateBtnEvent(this, null);
		}


		private void BtnAnnCounter_Click(object sender, System.EventArgs e)
		{
			(sender as ToolBarBtn).CheckState = true;
			UpdateSelection( sender as ToolBarBtn );
			if ( CounterBtnEvent != null )
				CounterBtnEvent(this, null);
		}


		/// <summary>
		/// Accept stays checked until another push button is clicked or SetButtonChecked picks
		/// another, just like a drawing tool.
		/// </summary>
		private void BtnAnnAccept_Click(object sender, System.EventArgs e)
		{
			(sender as ToolBarBtn).CheckState = true;
			UpdateSelection( sender as ToolBarBtn );
			if ( AcceptBtnEvent != null )
				AcceptBtnEvent(this, null);
		}



		private void BtnAnnRestore_Click(object sender, System.EventArgs e)
		{
			(sender as ToolBarBtn).CheckState = true;
			UpdateSelection( sender as ToolBarBtn );
			if ( RestoreBtnEvent != null )
				RestoreBtnEvent(this, null);
		}


		private void BtnAnnDistance_Click(object sender, System.EventArgs e)
		{
			(sender as ToolBarBtn).CheckState = true;
			UpdateSelection( sender as ToolBarBtn );
			if ( DistanceBtnEvent != null )
				DistanceBtnEvent(this, null);
	}


		private void BtnRoiScalebar_Click(object sender, System.EventArgs e)
		{
			(sender as ToolBarBtn).CheckState = true;
			UpdateSelection( sender as ToolBarBtn );
			if ( ScalebarBtnEvent != null )
				ScalebarBtnEvent(this, null);
		}


		/// <summary>
		/// Range goes through the same check, clear and raise steps as the other push tools.
		/// </summary>
		private void BtnRoiRange_Click(object sender, System.EventArgs e)
		{
			(sender as ToolBarBtn).CheckState = true;
			UpdateSelection( sender as ToolBarBtn );
			if ( RangeBtnEvent != null )
				RangeBtnEvent(this, null);
		}



		private void BtnRoiEllipsis_Click(object sender, System.EventArgs e)
		{
			(sender as ToolBarBtn).CheckState = true;
			UpdateSelection ( sender as ToolBarBtn );
			if ( EllipsisBtnEvent != null )
				EllipsisBtnEvent(this, null);
		}

		/// <summary>
		/// Clicking the cross-hair button clears any other checked push button before
		/// CrossHairBtnEvent fires.
		/// </summary>
		private void BtnRoiCrossHair_Click(object sender, System.EventArgs e)
		{
			(sender as ToolBarBtn).CheckState = true;
			UpdateSelection ( sender as ToolBarBtn );
			if ( CrossHairBtnEvent != null )
				CrossHairBtnEvent(this, null);
		}

		/// <summary>
		/// Makes push buttons act like a radio group: when the given button is a push button, every
		/// other push button in the toolbar is unchecked, and toggle buttons keep their state.
		/// Example: Ellipsis is checked, Select All is toggled on, and the user clicks Polygon;
		/// Ellipsis becomes unchecked and Select All stays on. When the given button is a toggle,
		/// the style test fails for every entry and nothing changes.
		/// </summary>
		private void UpdateSelection( ToolBarBtn button )
		{
			foreach ( ToolBarBtn btn in m_ToolBar.Buttons )
			{
				// Equals leaves out the given button so that it keeps the state its handler has
				// just set.
				if ( !btn.Equals( button )
					&& (btn.Style == ToolBarBtnStyle.PushButton) 
					&& ( button.Style == ToolBarBtnStyle.PushButton ) )
				{
					btn.CheckState = false;
				}
			}
		}


		/// <summary>
		/// Lets derived classes select a tool from code: it does the same check-and-clear as a
		/// click but raises no event. A null button, such as one whose Add method never ran, is
		/// ignored.
		/// </summary>
		protected void SetButtonChecked ( ToolBarBtn button )
		{
			if ( button != null )
			{
				button.CheckState = true;
				UpdateSelection( button );
			}
		}

		/// <summary>
		/// Lays out one column with one row per button at 37 pixels each. For example, 6 buttons
		/// give a 37 by 222 toolbar, and the panel takes height 222 while keeping its width (40
		/// unless it was changed).
		/// </summary>
		protected void SetToolBarSize()
		{
			m_ToolBar.Location = new Point(0, 0);
			m_ToolBar.Rows = m_ToolBar.Buttons.Count;
			m_ToolBar.Columns = 1;
			m_ToolBar.Size = new Size(37, m_ToolBar.Buttons.Count * 37);
			// Because Size is assigned here, the panel height always follows the button count and
			// overrides any height set from outside.
			Size = new Size(Width, m_ToolBar.Height);
		}


		/// <summary>
		/// Runs the layout after every size change, so docking or anchoring cannot stretch the
		/// panel height away from the toolbar. The Size set inside SetToolBarSize gives the same
		/// height on the next pass, so the resizing settles.
		/// </summary>
		protected override void OnResize ( EventArgs e )
		{
			base.OnResize ( e );
			SetToolBarSize();
		}
	}
}
