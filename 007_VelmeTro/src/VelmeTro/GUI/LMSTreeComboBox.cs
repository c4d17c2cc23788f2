/*
 * Builds a combo-style control whose edit area is a textbox, or a label when read-only, and whose
 * drop-down is a popup form that shows a hidden LMSTreeView. The control paints its own rounded
 * frame and arrow button and stores the button shape in m_RegionPush on every paint. Mouse input
 * is hit-tested against that shape to open or close the popup through PopupWindowHelper. Tree
 * nodes are addressed by a pre-order number: SelectIndexBasedNode and GetSelectedNodeIndex walk
 * the whole tree with the shared counter m_nIndex, which is reset to 0 before each walk. Setting
 * SelectedNode copies the node text into Text, and the TextChanged handler mirrors it into both
 * children and raises SelectionChangeComitted.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Drawing2D;
using VelmeTro.General;
using VelmeTro.Delegates;
using VelmeTro.BaseControls;
using VelmeTro.SubControls;
using System.Security.Permissions;
using VelmeTro.Drawing;

namespace VelmeTro.GUI
{
	/// <summary>
	/// Combo box that shows a tree view in its drop-down part.
	/// </summary>
	[ToolboxBitmap(typeof(LMSTreeComboBox), "LMSTreeComboBox.bmp")]
	[ToolboxItem(true)]
	public class LMSTreeComboBox : Control
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		LMSTreeView TreeView;

		private int m_ItemHeight;
		/// <summary>
		/// Corner size for the rounded drawing; the constructor and the font handler keep it equal
		/// to m_ComboHeight.
		/// </summary>
		private int m_nRadius;
		/// <summary>
		/// Width handed to the popup form; the constructor and the Resize handler keep it 4 pixels
		/// narrower than the control.
		/// </summary>
		private int m_DropDownWidth;
		/// <summary>
		/// True until the first ShowPopUp, which hooks the popup helper to the form handle once and
		/// then clears it.
		/// </summary>
		private bool m_bFirst = true;
		/// <summary>
		/// Shape of the arrow button, rebuilt on every paint from the right-hand 20-pixel strip. A
		/// parameterless GDI+ Region is infinite, so until the first paint every point counts as
		/// inside the button.
		/// </summary>
		private Region m_RegionPush = new Region();
		/// <summary>
		/// Height of the edit strip: the textbox height plus 5. The control itself is held at this
		/// value plus 5.
		/// </summary>
		private int m_ComboHeight = 20;
		/// <summary>
		/// True while the popup is shown. It selects the expanded drawing and decides whether
		/// wheel, Escape, Return and Tab go to the popup.
		/// </summary>
		private bool m_bDroppedDown;
		/// <summary>
		/// Mirrors the textbox's select-all state so the painters can shade the text area.
		/// </summary>
		private bool m_bSelectAll;
		
		/// <summary>
		/// Cap on the rows the popup is asked to show; ShowPopUp passes the smaller of this and the
		/// total node count.
		/// </summary>
		private int m_nMaxDropDownItem = 6;

		private bool m_bReadOnly;

		/// <summary>
		/// Running pre-order counter for the recursive tree walks. It is static, so every instance
		/// shares it, and each walk resets it to 0 first.
		/// </summary>
		private static int m_nIndex = 0;
		/// <summary>
		/// Pre-order number of the selected node, or -1 before any selection; Up and Down step from
		/// this value.
		/// </summary>
		private int m_nSelectedIndex = -1;

		/// <summary>
		/// Set on the first mouse move after entry and cleared on leave, so the hover colour
		/// repaint happens once per entry.
		/// </summary>
		private bool m_bMouseOver = false;
		/// <summary>
		/// Editable text area, visible only when the control is not read-only; the label below
		/// takes its place when read-only, and both keep the same bounds.
		/// </summary>
		RALVONOTextBox textbox;
		Label label;

		/// <summary>
		/// Recreated on each ShowPopUp and null until the first drop-down, which is why the
		/// SelectedNode setter checks it.
		/// </summary>
		private TreeComboBoxPopUpForm m_ComboPopUp;
		PopupWindowHelper m_popupHelper;
		/// <summary>
		/// Recomputed on each collapsed paint from the focus of the textbox, the label and the
		/// control.
		/// </summary>
		private bool m_bFocus = true;
		/// <summary>
		/// Which corners of the edit strip are rounded while dropped: Top when the popup opens
		/// below, Bottom when it opens above.
		/// </summary>
		private RoundedCorner m_CornerType = RoundedCorner.Top;

		/// <summary>
		/// Menu shown by OnMouseUp on a right click; while it is null, right clicks do nothing
		/// here.
		/// </summary>
		RALVONOContextMenu m_ContextMenu = null;

		/// <summary> 
		/// Event fired when selection changed
		/// </summary>
		[Category("Behavior")]
		[Description("Occurs after the tree node check box is checked.")]		
		[Browsable(true)]
		public event System.Windows.Forms.TreeViewEventHandler AfterCheck;

		[Category("Behavior")]
		[Description("Occurs after the tree node is collapsed.")]
		[Browsable(true)]
		public event System.Windows.Forms.TreeViewEventHandler AfterCollapse;

		[Browsable(true)]
		[Category("Behavior")]
		[Description("Occurs after the tree node is expanded.")]		
		public event System.Windows.Forms.TreeViewEventHandler AfterExpand;

		[Description("Occurs after the tree node label text is edited.")]		
		[Category("Behavior")]
		[Browsable(true)]
		public event System.Windows.Forms.NodeLabelEditEventHandler AfterLabelEdit;

		[Category("Behavior")]
		[Description("Occurs after the tree node is selected.")]		
		[Browsable(true)]
		public event System.Windows.Forms.TreeViewEventHandler AfterSelect;

		[Category("Behavior")]
		[Description("Occurs before the tree node check box is checked.")]		
		[Browsable(true)]
		public event System.Windows.Forms.TreeViewCancelEventHandler BeforeCheck;

		[Browsable(true)]
		[Category("Behavior")]
		[Description("Occurs before the tree node is collapsed.")]		
		public event System.Windows.Forms.TreeViewCancelEventHandler BeforeCollapse;

		[Browsable(true)]
		[Category("Behavior")]
		[Description("Occurs before the tree node is expanded.")]		
		public event System.Windows.Forms.TreeViewCancelEventHandler BeforeExpand;

		[Category("Behavior")]
		[Description("Occurs before the tree node label text is edited.")]		
		[Browsable(true)]
		public event System.Windows.Forms.NodeLabelEditEventHandler BeforeLabelEdit;

		[Category("Behavior")]
		[Description("Occurs before the tree node is selected.")]		
		[Browsable(true)]
		public event System.Windows.Forms.TreeViewCancelEventHandler BeforeSelect;		

		/// <summary>
		/// Raised by ShowPopUp after the popup has been placed and focus moved into the edit area.
		/// </summary>
		[Category("Behavior")]
		[Description("Occurs when the drop-down portion of a ComboBox is shown.")]		
		[Browsable(true)]
		public event System.EventHandler DropDown;
		
		/// <summary>
		/// Raised by the SelectedNode setter, and only for a non-null node;
		/// SelectedNodeWithoutEvent never raises it.
		/// </summary>
		[Category("Behavior")]
		[Description("Occurs when the SelectedNode property has changed.")]
		[Browsable(true)]
		public event System.EventHandler SelectedNodeChanged;
		
		/// <summary>
		/// Raised from the TextChanged handler, so any Text change commits, including one caused by
		/// selecting a node.
		/// </summary>
		[Category("Behavior")]
		[Description("Occurs when the selected node has changed and that change is committed.")]
		[Browsable(true)]
		public event System.EventHandler SelectionChangeComitted;
		
		/// <summary>
		/// Raised only on a Return key-up in the textbox.
		/// </summary>
		[Category("Behavior")]
		[Description("Event fired after text was editted and return was pressed, or keys weren't pressed for a little time.")]
		[Browsable(true)]
		public event System.EventHandler TextSubmitted;

		public LMSTreeComboBox()
		{
			// Double-buffered user painting: OnPaint draws the whole frame, and ResizeRedraw
			// repaints after every size change.
			this.ResizeRedraw = true;
			
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
			this.SetStyle(System.Windows.Forms.ControlStyles.SupportsTransparentBackColor, true);
			// The label must exist before the assignments below. Setting ForeColor and Font raises
			// events whose handlers, wired in InitializeComponent, touch both the textbox and the
			// label.
			label = new LMSLabel();
			InitializeComponent();

#region Private variables initialization
			ForeColor = System.Drawing.Color.White;
			Font = FontHelper.GetUnivers57Font(8.0F, System.Drawing.FontStyle.Regular);
			
			// The textbox gets Arial at the control's size and style, while the label uses the
			// control's Font directly.
			textbox.Font = new System.Drawing.Font("Arial", Font.SizeInPoints, Font.Style);
			textbox.Parent = this;
			textbox.Text = " ";
			textbox.ForeColor = System.Drawing.Color.Black;	
			textbox.BackColor = LMSColor.White;
			textbox.Show();
			// m_bReadOnly is still false here, so the textbox starts visible and the label starts
			// hidden.
			textbox.Visible = ! m_bReadOnly;
			textbox.LostFocus += new EventHandler(textbox_LostFocus);
			textbox.MouseDown += new MouseEventHandler(textbox_MouseDown);
			textbox.MouseUp += new MouseEventHandler(textbox_MouseUp);
			textbox.KeyDown += new KeyEventHandler(textbox_KeyDown);
			textbox.KeyPress += new KeyPressEventHandler(textbox_KeyPress);
			textbox.KeyUp += new KeyEventHandler(textbox_KeyUp);

			// Placeholder bounds; the Resize and SizeChanged handlers move both children to (12,
			// ClientRectangle.Y + 5).
			label.Location = new System.Drawing.Point(192, 17);
			label.Name = "label";
			label.Size = new System.Drawing.Size(35, 16);
			label.TabIndex = 0;
			label.Text = "label1";
			label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// The label's size changes reuse the textbox handler, which lays out both children
			// together.
			label.SizeChanged += new EventHandler(textbox_SizeChanged);
			// Mouse input on the label is forwarded to this control's own overrides, so clicks on
			// the read-only label toggle the popup.
			label.MouseMove += new MouseEventHandler(label_MouseMove);
			label.MouseLeave += new EventHandler(label_MouseLeave);
			label.MouseDown += new MouseEventHandler(label_MouseDown);
			label.MouseUp += new MouseEventHandler(label_MouseUp);
			label.LostFocus += new EventHandler(label_LostFocus);
			label.MouseWheel += new MouseEventHandler(label_MouseWheel);
			
			label.Font = Font;
			label.Parent = this;
			label.Text = " ";
            label.ForeColor = LMSColor.White;
			label.BackColor = LMSColor.BlackBlue;
			label.Show();
			label.Visible = m_bReadOnly;

			TreeView.Font = Font;
			m_ItemHeight = TreeView.Indent;

			// Example: a 15-pixel textbox gives m_ComboHeight 20, a radius of 20 and a control
			// height of 25.
			m_ComboHeight = textbox.Size.Height + 5;
			m_nRadius = m_ComboHeight;

			base.Size = new System.Drawing.Size(this.Width + 2, m_ComboHeight + 5);
			m_DropDownWidth = this.Width - 4;

			// Closure reported by the helper clears m_bDroppedDown; outside clicks are filtered in
			// m_popupHelper_PopupCancel.
			m_popupHelper = new PopupWindowHelper();
			m_popupHelper.PopupClosed += new PopupClosedEventHandler(m_popupHelper_PopupClosed);
			m_popupHelper.PopupCancel += new PopupCancelEventHandler(m_popupHelper_PopupCancel);
		
			//TreeView events
			TreeView.AfterCheck += new TreeViewEventHandler(this.m_TreeView_AfterCheck);
			TreeView.AfterCollapse += new TreeViewEventHandler(this.m_TreeView_AfterCollapse);
			TreeView.AfterExpand += new TreeViewEventHandler(this.m_TreeView_AfterExpand);
			TreeView.AfterLabelEdit += new NodeLabelEditEventHandler(this.m_TreeView_AfterLabelEdit);
			TreeView.AfterSelect += new TreeViewEventHandler(this.m_TreeView_AfterSelect);
			TreeView.BeforeCheck += new TreeViewCancelEventHandler(this.m_TreeView_BeforeCheck);
			TreeView.BeforeCollapse += new TreeViewCancelEventHandler(this.m_TreeView_BeforeCollapse);
			TreeView.BeforeExpand += new TreeViewCancelEventHandler(this.m_TreeView_BeforeExpand);
			TreeView.BeforeLabelEdit += new NodeLabelEditEventHandler(this.m_TreeView_BeforeLabelEdit);
			TreeView.BeforeSelect += new TreeViewCancelEventHandler(this.m_TreeView_BeforeSelect);
			
#endregion		
		}
	    /// <summary> 
	    /// Required method for Designer support - do not modify 
	    /// the contents of this method with the code editor.
	    /// </summary>
	    private void InitializeComponent()
	    {
	      this.TreeView = new LMSTreeView();
	      this.textbox = new RALVONOTextBox();
	      this.TreeView.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
	      this.TreeView.Location = new System.Drawing.Point(17, 17);
	      this.TreeView.Name = "TreeView";
	      this.TreeView.TabIndex = 0;
	      this.TreeView.Text = "lmsTreeView1";
	      this.TreeView.Visible = false;
	      this.textbox.BackColor = System.Drawing.Color.White;
	      this.textbox.Border = false;
	      this.textbox.ForeColor = System.Drawing.Color.Black;
	      this.textbox.Location = new System.Drawing.Point(267, 17);
	      this.textbox.Name = "textbox";
	      this.textbox.TabIndex = 0;
	      this.textbox.Text = "";
	      this.textbox.SizeChanged += new System.EventHandler(this.textbox_SizeChanged);
	      this.textbox.SelectionChanged += new System.EventHandler(this.textbox_SelectionChanged);
	      this.ForeColorChanged += new System.EventHandler(this.LMSComboBox_ForeColorChanged);
	      this.FontChanged += new System.EventHandler(this.LMSComboBox_FontChanged);
	      this.EnabledChanged += new System.EventHandler(this.LMSComboBox_EnabledChanged);
	      this.Resize += new System.EventHandler(this.LMSComboBox_Resize);
	      this.Enter += new System.EventHandler(this.LMSComboBox_Enter);
	      this.TextChanged += new System.EventHandler(this.LMSComboBox_TextChanged);
	      this.LostFocus += new System.EventHandler(this.LMSComboBox_LostFocus);
	    }

		#region TreeView Events
		/// <summary>
		/// Each handler in this region re-raises the tree view event with the original sender, so
		/// subscribers receive the LMSTreeView rather than this control.
		/// </summary>
		private void m_TreeView_AfterCheck(System.Object sender , System.Windows.Forms.TreeViewEventArgs e)
		{
			if (AfterCheck != null)
			{
				this.AfterCheck(sender, e);
			}
		}

		private void m_TreeView_AfterCollapse(System.Object sender , System.Windows.Forms.TreeViewEventArgs e)
		{
			if (AfterCollapse != null)
			{
				this.AfterCollapse(sender , e);
			}
		}

		private void m_TreeView_AfterExpand(System.Object sender , System.Windows.Forms.TreeViewEventArgs e)
		{
			if (AfterExpand != null)
			{
				this.AfterExpand(sender , e);
			}
		}

		private void m_TreeView_AfterLabelEdit(System.Object sender , System.Windows.Forms.NodeLabelEditEventArgs e)
		{
			if (this.AfterLabelEdit != null)
			{
				this.AfterLabelEdit(sender , e);
			}
		}                                

		private void m_TreeView_AfterSelect(System.Object sender , System.Windows.Forms.TreeViewEventArgs e)
		{
			if (AfterSelect != null)
			{
				this.AfterSelect(sender , e);
			}
		}

		/// <summary>
		/// The Before handlers pass the same cancel args object on, so a subscriber that sets
		/// Cancel stops the tree view's action.
		/// </summary>
		private void m_TreeView_BeforeCheck(System.Object sender , System.Windows.Forms.TreeViewCancelEventArgs e)
		{
			if (BeforeCheck != null)
			{
				this.BeforeCheck(sender , e);
			}
		}

		private void m_TreeView_BeforeCollapse(System.Object sender , System.Windows.Forms.TreeViewCancelEventArgs e)
		{
			if (BeforeCollapse != null)
			{
				this.BeforeCollapse(sender , e);
			}
		}

		private void m_TreeView_BeforeExpand(System.Object sender , System.Windows.Forms.TreeViewCancelEventArgs e)
		{
			if (BeforeExpand != null)
			{
				this.BeforeExpand(sender , e);
			}
		}

		private void m_TreeView_BeforeLabelEdit(System.Object sender , System.Windows.Forms.NodeLabelEditEventArgs e)
		{
			if (this.BeforeLabelEdit != null)
			{
				this.BeforeLabelEdit(sender , e);
			}
		}
                                
		private void m_TreeView_BeforeSelect(System.Object sender , System.Windows.Forms.TreeViewCancelEventArgs e)
		{
			if (this.BeforeSelect != null)
			{
				this.BeforeSelect(sender , e);
			}
		}
		#endregion
		#region Internal events
		/// <summary>
		/// Handles the popup's SelectionChanged. e.Index is a pre-order number; it is stored and
		/// then resolved back to a node by a fresh walk from 0.
		/// </summary>
		private void OnSelectionChanged(object sender, ComboSelChangedEventArgs e)
		{
			m_nIndex = 0;
			m_nSelectedIndex = e.Index;
			SelectIndexBasedNode(TreeView.Nodes, e.Index);
        }

		/// <summary>
		/// Forwards focus to whichever child is visible. Selecting all the text lets the painters
		/// shade the text area.
		/// </summary>
		private void LMSComboBox_Enter(object sender, EventArgs e)
		{
			if (this.ReadOnly)
				label.Focus();
			else
			{
				textbox.Focus();
				textbox.SelectAll();
			}
			Invalidate();
		}

		private void LMSComboBox_LostFocus(object sender, EventArgs e)
		{
			// Repaints at once so the focus ring drawn by DrawCollapsedComboBox goes away.
			Invalidate();
			Update();
		}

		private void LMSComboBox_Resize(object sender, EventArgs e)
		{
			//Make sure every component is positioned properly, so don't allow
			//the control to be resized
			Size compSize = this.Size;
			
			// The height is pinned to m_ComboHeight + 5. Assigning Size runs this handler again,
			// and that second run finds the height already correct.
			if (compSize.Height != m_ComboHeight + 5 )
				this.Size = new System.Drawing.Size(this.Width, m_ComboHeight + 5) ;
			// Both children share the same bounds: 12 pixels in, 5 pixels down, and 35 pixels
			// narrower than the control, which leaves room for the arrow button.
			textbox.Location = label.Location = new System.Drawing.Point( 12 , this.ClientRectangle.Y + 5 ) ;
			textbox.Size = label.Size = new System.Drawing.Size( this.Width - 35 , textbox.Size.Height) ;

			// Example: a 200-pixel-wide control gives a 178-pixel tree and a 196-pixel popup
			// width.
			TreeView.Size = new System.Drawing.Size(this.Width - 22, 150);
			m_DropDownWidth = this.Width - 4;

		}

		/// <summary>
		/// Any Text change lands here, including the one made by the SelectedNode setter, so a
		/// selection moves focus into the edit area and raises SelectionChangeComitted.
		/// </summary>
		private void LMSComboBox_TextChanged(object sender, EventArgs e)
		{

			textbox.Text = this.Text;
			label.Text = this.Text;

			if (this.ReadOnly)
			{
				label.Focus();
			}
			else
			{
				textbox.Focus();
				textbox.SelectAll();
			}

			this.FireSelectionChangeComitted();
		}

		private void LMSComboBox_ForeColorChanged(object sender, EventArgs e)
		{
			textbox.ForeColor = label.ForeColor = this.ForeColor;
		}

		/// <summary>
		/// Shared by the textbox and label SizeChanged events; it re-applies the common bounds so
		/// the two children stay aligned.
		/// </summary>
		private void textbox_SizeChanged(object sender, EventArgs e)
		{
			textbox.Location = label.Location = new System.Drawing.Point( 12 , this.ClientRectangle.Y + 5 ) ;
			textbox.Size = label.Size = new System.Drawing.Size( this.Width - 35 , textbox.Size.Height ) ;
		}

		/// <summary>
		/// Recomputes the strip height and radius from the textbox's new height. Any resize this
		/// triggers goes through LMSComboBox_Resize, which holds the height at m_ComboHeight + 5.
		/// </summary>
		private void LMSComboBox_FontChanged(object sender, EventArgs e)
		{
			textbox.Font = textbox.Font = new System.Drawing.Font("Arial", Font.SizeInPoints, Font.Style);
			label.Font = Font;
			m_ComboHeight = textbox.Size.Height + 5;
			m_nRadius = m_ComboHeight;
			this.Size = new System.Drawing.Size(this.Width, m_ComboHeight + 3) ;
			textbox.Location = label.Location = new System.Drawing.Point( 12 , this.ClientRectangle.Y + 5 ) ;
			textbox.Size = label.Size = new System.Drawing.Size( this.Width - 35 , textbox.Size.Height ) ;
		}
		
		/// <summary>
		/// LMSColor built with the enabled flag supplies the palette for either state and is
		/// applied to the label; the textbox is simply enabled or disabled.
		/// </summary>
		private void LMSComboBox_EnabledChanged(object sender, EventArgs e)
		{
			textbox.Enabled = this.Enabled;
			LMSColor col = new LMSColor(this.Enabled);
			label.BackColor = col.GetBlackBlue();
			label.ForeColor = col.GetWhite();

		}

		private void textbox_SelectionChanged(object sender, EventArgs e)
		{
			// The textbox raises this event with SelectionChangedArgs, which the cast requires.
			RALVONOTextBox.SelectionChangedArgs selArgs = (RALVONOTextBox.SelectionChangedArgs) e;
			m_bSelectAll = selArgs.SelectedAll;
			Invalidate();
		}

		/// <summary>
		/// The label and textbox mouse forwarders route input through this control's overrides, so
		/// hover, popup toggling and the context menu behave the same over either child.
		/// </summary>
		private void label_MouseMove(object sender, MouseEventArgs e)
		{
			OnMouseMove(e);
		}

		private void label_MouseLeave(object sender, EventArgs e)
		{
			OnMouseLeave(e);
		}

		private void label_MouseDown(object sender, MouseEventArgs e)
		{
			OnMouseDown(e);
		}

		private void textbox_MouseDown(object sender, MouseEventArgs e)
		{
			OnMouseDown(e);
		}

		private void label_MouseUp(object sender, MouseEventArgs e)
		{
			OnMouseUp(e);
		}

		private void label_MouseWheel(object sender, MouseEventArgs e)
		{
			// Wheel input over the label scrolls the open popup; while the popup is closed it is
			// ignored.
			if (m_bDroppedDown)
				m_ComboPopUp.SendMouseWheelEvent(this, e);
		}

		private void textbox_MouseUp(object sender, MouseEventArgs e)
		{
			OnMouseUp(e);
		}

		private void label_LostFocus(object sender, EventArgs e)
		{
			Invalidate();
			Update();
		}

		private void textbox_LostFocus(object sender, EventArgs e)
		{
			Invalidate();
			Update();
		}

		/// <summary>
		/// Key events from the textbox are re-raised as this control's own key events.
		/// </summary>
		private void textbox_KeyDown(object sender, KeyEventArgs e)
		{
			OnKeyDown(e);
		}

		private void textbox_KeyPress(object sender, KeyPressEventArgs e)
		{
			OnKeyPress(e);
		}

		private void textbox_KeyUp(object sender, KeyEventArgs e)
		{
			OnKeyUp(e);
			if ((e.KeyData == Keys.Return) && (TextSubmitted != null))
				TextSubmitted(this, new EventArgs());
		}

		#endregion
		#region Popup
		/// <summary>
		/// Clears the dropped state when the helper reports the popup closed, then repaints at once
		/// so the collapsed frame shows.
		/// </summary>
		private void m_popupHelper_PopupClosed(object sender, PopupClosedEventArgs e)
		{
			m_bDroppedDown = false;
			Invalidate();
			Update();
		}

		private void m_popupHelper_PopupCancel(object sender, PopupCancelEventArgs e)
		{
			//If the click happened in the upper part of control, the user
			//wants to edit the selected item, so we don't close the popup
			if (!ReadOnly)
			{
				Point cPoint = textbox.PointToClient(e.CursorLocation);
				Rectangle rc = textbox.ClientRectangle;
				if (rc.Contains(cPoint))
				{
					e.Cancel = true;
					return;
				}
			}

			// Clicks inside the control but outside the textbox leave m_bDroppedDown set, so a
			// following OnMouseDown on the button takes its close branch instead of reopening.
			Point myControlPoint = this.PointToClient(e.CursorLocation);
			if (!this.ClientRectangle.Contains(myControlPoint))
			{
				m_bDroppedDown = false;
				Invalidate();
				Update();
			}
		}
		#endregion
		#region Paint
		/// <summary>
		/// Copies the parent's background so the area around the rounded frame blends in;
		/// OnParentBackColorChanged keeps it in step when the parent's colour changes.
		/// </summary>
		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged (e);
			if (Parent != null)
				BackColor = this.Parent.BackColor;
		}

		protected override void OnParentBackColorChanged(EventArgs e)
		{
			base.OnParentBackColorChanged (e);
			if (Parent != null)
				BackColor = this.Parent.BackColor;
		}

		/// <summary>
		/// Clears to BackColor, draws the frame for the current drop state, then adds the read-only
		/// divider and the two arrow triangles.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			LMSColor g_LMSColor = new LMSColor(this.Enabled);

			Graphics g = e.Graphics;
            
			//Bound for the control
			System.Drawing.Rectangle rect;

			//Primal graphic part of the control
			System.Drawing.Brush brush;

			//Arrow coordinates
			int y;

			//Arrow images
			GraphicsPath XRedPath;
			GraphicsPath XBlackPath;

			System.Drawing.Rectangle r = ClientRectangle;
			// The frame is inset 2 pixels and is 5 pixels smaller in each direction, which leaves
			// room for the bottom-right shadow.
			rect = new System.Drawing.Rectangle(r.X + 2, ClientRectangle.Y + 2,
				ClientRectangle.Width - 5, ClientRectangle.Height - 5);

			brush = new SolidBrush(BackColor);
			g.FillRectangle(brush, ClientRectangle);
			brush.Dispose();

			if (!m_bDroppedDown)
				DrawCollapsedComboBox(g, rect);
			else
				DrawExpandedComboBox(g, rect);

			// In read-only mode a white line marks the left edge of the 20-pixel button, rising
			// 70% of the frame height from the bottom.
			if (ReadOnly)
				g.DrawLine(Pens.White, rect.Right - 20, rect.Bottom, rect.Right - 20, rect.Bottom-Convert.ToInt32(rect.Height*0.7));

			//Draw vertical arrow
			//If its not possible to draw vertical arrow, don't draw it
			if (rect.Height >= 12)
			{
				// Centres a 10-pixel-high arrow pair. With rect.Height 20, y is rect.Y + 5, the
				// upper triangle spans y to y + 5 and the lower one spans y + 7 to y + 11.
				y = rect.Y + ((rect.Height - 10) / 2);

				//The upward and downward triangles of the drop-down button
				XRedPath = new GraphicsPath();
				XRedPath.AddLine(rect.Right - 11, y, rect.Right - 7, y + 5);
				XRedPath.AddLine(rect.Right - 7, y + 5, rect.Right - 15, y + 5);
				XRedPath.AddLine(rect.Right - 15, y + 5, rect.Right - 11, y);
				XRedPath.CloseFigure();
				XBlackPath = new GraphicsPath();
				XBlackPath.AddLine(rect.Right - 11, y + 11, rect.Right - 7, y + 7);
				XBlackPath.AddLine(rect.Right - 7, y + 7, rect.Right - 14, y + 7);
				XBlackPath.AddLine(rect.Right - 14, y + 7, rect.Right - 11, y + 11);
				XBlackPath.CloseFigure();

				g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
				g.FillPath(Brushes.White, XRedPath);
				g.FillPath(Brushes.White, XBlackPath);
	
			}

		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
						
				// Reduces to: any left click when read-only, or a left click inside m_RegionPush
				// otherwise, toggles the popup.
				if ((m_RegionPush.IsVisible((float)e.X, (float)e.Y) && !ReadOnly) || ReadOnly)
				{
					if (m_bDroppedDown)
					{

						m_popupHelper.ClosePopup();
						m_bDroppedDown = false;
						Invalidate();
						Update();
					}
					else
					{
						// The flag is set before ShowPopUp so that the invalidated paint draws the
						// expanded frame.
						m_bDroppedDown = true;
						Invalidate();
						ShowPopUp();
					}
				}
				
			}

			base.OnMouseDown(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			// Shows the LMSContextMenu at the click point on a right-button release; hover state
			// and cursor are reset before the menu opens.
			if (e.Button == MouseButtons.Right && m_ContextMenu != null)
			{
				Cursor = Cursors.Default;
				m_bMouseOver = false;
				
				m_ContextMenu.Show(this, new Point(e.X, e.Y));
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);

			// The first move after entry sets hover and repaints with the hover colour. Read-only
			// mode shows a hand cursor over the whole control, and OnMouseLeave restores it.
			if (!m_bMouseOver)
			{
				m_bMouseOver = true;
				if (ReadOnly)
					Cursor = System.Windows.Forms.Cursors.Hand;
				Invalidate();
			}
			
			// In editable mode the hand cursor appears only over the arrow button.
			if (m_RegionPush.IsVisible((float)e.X, (float)e.Y) && !ReadOnly)
				Cursor = System.Windows.Forms.Cursors.Hand;
			else
				if (!ReadOnly)
					Cursor = System.Windows.Forms.Cursors.Default;
		
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			
			if (m_bMouseOver)
			{
				m_bMouseOver = false;
				if (ReadOnly)
					Cursor = System.Windows.Forms.Cursors.Default;
				Invalidate();
			}

		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			if (m_bDroppedDown)
				m_ComboPopUp.SendMouseWheelEvent(this, e);
		}

		/// <summary>
		/// 256 is the Win32 WM_KEYDOWN message. Up and Down step the selection one position in the
		/// pre-order numbering, whether or not the popup is open. Escape and Return act only while
		/// dropped down. Tab commits the popup's node and then passes the key on so focus still
		/// moves. Other keydowns from the textbox go to the base handling. Everything else also
		/// goes to the base handling.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (msg.Msg == 256)
			{
			
				// Example: with roots A (children B and C) and D, the pre-order numbers are A 0, B
				// 1, C 2 and D 3; with B selected, Down selects C. Children count even when their
				// parent is collapsed.
				if(keyData == Keys.Down)
				{
					Console.WriteLine("KeyDown\n");
					m_nIndex = 0;
					int nIndex = m_nSelectedIndex;
					SelectIndexBasedNode(TreeView.Nodes, ++nIndex);
					return true;
				}
				if (keyData == Keys.Up)
				{
					Console.WriteLine("KeyUp\n");
					m_nIndex = 0;
					int nIndex = m_nSelectedIndex;
					// At index 0, Up asks for -1, and past the last of N nodes Down asks for N;
					// neither number matches a node, so the selection stays.
					SelectIndexBasedNode(TreeView.Nodes, --nIndex);
					return true;
				}
				if(keyData == Keys.Escape && m_bDroppedDown)
				{	
					m_ComboPopUp.Close();
					return true;
				}
				if(keyData == Keys.Return && m_bDroppedDown)
				{
					// Commits the popup's highlighted node through SelectedNode, so the text and
					// events update before the popup closes.
					SelectedNode = m_ComboPopUp.SelectedNode;
					m_ComboPopUp.Close();
					return true;
				}
				if(keyData == Keys.Tab && m_bDroppedDown)
				{
					SelectedNode = m_ComboPopUp.SelectedNode;
					m_ComboPopUp.Close();
					return base.ProcessCmdKey(ref msg, keyData);
				}
			}

			if (msg.Msg == 256 && msg.HWnd == textbox.Handle)
			{
				return base.ProcessCmdKey(ref msg, keyData);
			}


			// Reached for non-keydown messages and for keys not aimed at the textbox; these are
			// left to the base handling.
			return base.ProcessCmdKey(ref msg, keyData);
			
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
		}
		#endregion
		#region Public methods
		/// <summary>
		/// BeginUpdate and EndUpdate pass through to the tree view to batch node changes.
		/// </summary>
		public void BeginUpdate()
		{
			TreeView.BeginUpdate();
		}
		public void EndUpdate()
		{
			TreeView.EndUpdate();
		}

		public int GetNodeCount(bool includeSubTrees)
		{
			return TreeView.GetNodeCount (includeSubTrees);
		}
		#endregion
		#region Private methods

		#region Draw

		/// <summary>
		/// Paints the closed state: a coral ring when any part has focus, otherwise a shadow. It
		/// then draws the outlined frame, the left text area and the transparent right button,
		/// whose path becomes m_RegionPush.
		/// </summary>
		protected virtual void DrawCollapsedComboBox(Graphics g, System.Drawing.Rectangle r)
		{
			m_bFocus = (textbox.Focused) || (label.Focused) || this.Focused;
			LMSColor g_LMSColor = new LMSColor(this.Enabled);

			GraphicsPath path = new GraphicsPath();
			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            if (! m_bFocus)
            {
				path = Draw.OutlinedRoundedRectangle(g, this.BackColor, this.BackColor, r, new Size(m_nRadius, m_nRadius));
				Shadow shadow = new Shadow(path, Shadow.ShadowStyle.BottomRight);
				shadow.Enabled = this.Enabled;
				shadow.Render(g);
            }
			else
			{
				System.Drawing.Rectangle rr = r;
				// The ring is 2 pixels larger on every side, with a radius 2 larger to match.
				rr.Inflate(2, 2);
				Draw.FillRoundedRectangle(g, LMSColor.CoralRed, rr,
					new Size(m_nRadius + 2, m_nRadius + 2));
			}

			System.Drawing.Color colourblackblue = g_LMSColor.GetBlackBlue();
			System.Drawing.Color colourwhite = g_LMSColor.GetWhite();
			if (m_bMouseOver)
				colourblackblue = LMSColor.RedBrown;
			

			// The label's background is set here on each paint so it follows the hover colour.
			label.BackColor = colourblackblue;
			System.Drawing.Color colourtext = g_LMSColor.GetWhite();

			
			// When read-only, the text area is filled with the label colour so the label sits
			// flush on it.
			if (this.ReadOnly)
			{
				colourtext = label.BackColor;
				if (!(this.Enabled))
					colourtext = colourblackblue;
				
			}	
			// Text that is fully selected while the textbox has focus turns the text area sand
			// yellow.
			if (m_bSelectAll && textbox.Focused)
				colourtext = LMSColor.SandYellow;
			
			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
			Draw.OutlinedRoundedRectangle(g, colourblackblue, colourwhite, r,
				new Size(m_nRadius, m_nRadius));
			// Text area: 2 pixels in, 22 pixels narrower than the frame, with only the left
			// corners rounded.
			Draw.SpecialFillRoundedRect(g, colourtext,
				new System.Drawing.Rectangle(r.X + 2, r.Y + 2, r.Width - 22, r.Height - 4),
				new Size (m_nRadius - 4, m_nRadius - 4), RoundedCorner.Left);
			
			// The 20-pixel strip at the right edge, at full strip height, is the button. Filling
			// it with Transparent only builds its path for hit-testing.
			GraphicsPath pathFill = Draw.SpecialFillRoundedRect(g, Color.Transparent,
				new System.Drawing.Rectangle(r.Right - 20, r.Y, 20, m_ComboHeight),
				new Size (m_nRadius , m_nRadius), RoundedCorner.Right);
						
			m_RegionPush = new Region(pathFill);
		}

		/// <summary>
		/// Paints the open state with a shadow, taking the corners from m_CornerType so the squared
		/// edge meets the popup.
		/// </summary>
		protected virtual void DrawExpandedComboBox(Graphics g, System.Drawing.Rectangle r)
		{
			LMSColor g_LMSColor = new LMSColor(this.Enabled);

			System.Drawing.Color colourblackblue = g_LMSColor.GetBlackBlue();
			System.Drawing.Color colourwhite = g_LMSColor.GetWhite();
			if (m_bMouseOver)
				colourblackblue = LMSColor.RedBrown;

			label.BackColor = colourblackblue;
			System.Drawing.Color colourtext = textbox.BackColor;
			if (this.ReadOnly)
				colourtext = label.BackColor;

			if (m_bSelectAll && textbox.Focused)
				colourtext = LMSColor.SandYellow;

			GraphicsPath path = new GraphicsPath();
			path = Regions.PathOfSpecialRoundedRect(r, new Size(m_nRadius, m_nRadius), m_CornerType);
			Shadow shadow = new Shadow(path, Shadow.ShadowStyle.BottomRight);
			shadow.Render(g);


			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
			Draw.OutlinedSpecialRoundedRect(g, colourblackblue, colourwhite, r,
				new Size(m_nRadius, m_nRadius), m_CornerType);

			RoundedCorner lCorner = RoundedCorner.TopLeft;
			RoundedCorner rCorner = RoundedCorner.TopRight;
			
			// When the popup opens above, the text area and button round their bottom corners
			// instead of their top corners.
			if (m_CornerType == RoundedCorner.Bottom)
			{
				lCorner = RoundedCorner.BottomLeft;
				rCorner = RoundedCorner.BottomRight;
			}

			Draw.SpecialFillRoundedRect(g, colourtext,
				new System.Drawing.Rectangle(r.X + 2, r.Y + 2, r.Width - 22, r.Height - 4),
				new Size (m_nRadius - 4, m_nRadius - 4), lCorner);
			
			GraphicsPath pathFill = Draw.SpecialFillRoundedRect(g, Color.Transparent,
				new System.Drawing.Rectangle(r.Right - 20, r.Y, 20, m_ComboHeight),
				new Size (m_nRadius , m_nRadius), rCorner);
						
			m_RegionPush = new Region(pathFill);

		}		
		#endregion

		private void ShowPopUp()
		{
			//Calculate whether dropped popup will fit on current screen, if not drop it up
			Rectangle scrRect = Screen.GetBounds(this);
			

			//Calculate upper left corner of popped panel
			Point topLeft = new Point(Left + 3, Bottom - 2);
			// The popup is told how many rows to show: with 10 nodes and MaxDropDownItem 6, it
			// gets 6.
			m_ComboPopUp = new TreeComboBoxPopUpForm(this, 
			System.Math.Min(TreeView.GetNodeCount(true), m_nMaxDropDownItem), 
					this.Text, m_DropDownWidth,TreeView, m_nSelectedIndex, m_nRadius);

			// Left and Bottom are in the parent's coordinates, hence Parent.PointToScreen.
			Point topLeftScreen = Parent.PointToScreen(topLeft);
			m_ComboPopUp.Closed += new EventHandler(OnPopUpClosed);
			m_ComboPopUp.SelectionChanged += new ComboSelectionChangedEventHandler(OnSelectionChanged);


			if (m_bFirst)
			{
				m_popupHelper.AssignHandle(FindForm().Handle);
					
				m_bFirst = false;
			}

			// If the popup would run past the screen bottom, it is placed above: its top becomes
			// Top + 2 minus its height, and the strip rounds its bottom corners instead.
			if ((m_ComboPopUp.Height + topLeftScreen.Y) > scrRect.Bottom)
			{
				m_CornerType = RoundedCorner.Bottom;
				topLeft = new Point(Left + 3, Top + 2 - m_ComboPopUp.Height);
				topLeftScreen = Parent.PointToScreen(topLeft);
			}
			else
				m_CornerType = RoundedCorner.Top;

			m_popupHelper.ShowPopup(this.FindForm(), m_ComboPopUp, topLeftScreen);
			// Focus returns to the edit area after showing, so typing and the key handling in
			// ProcessCmdKey keep working while the popup is open.
			if (this.ReadOnly)
				label.Focus();
			else
			{
				textbox.Focus();
				textbox.SelectAll();
			}

			FireDropDown();
		}

		/// <summary>
		/// Repaints when the popup form closes, whether it was closed by a key or by the helper.
		/// </summary>
		private void OnPopUpClosed(object sender, EventArgs e)
		{
			Invalidate();
			Update();
		}

#region Events
		private void FireDropDown()
		{
			if (DropDown != null)
			{
				EventArgs e = new EventArgs();
				DropDown(this, e);
			}
		}

		private void FireSelectionNodeChange()
		{
			if (SelectedNodeChanged != null)
			{
				EventArgs e = new EventArgs();
				SelectedNodeChanged(this, e);
			}
		}

		private void FireSelectionChangeComitted()
		{
			if (SelectionChangeComitted != null)
			{
				EventArgs e = new EventArgs();
				SelectionChangeComitted(this, e);
			}
		}

#endregion

		/// <summary>
		/// Pre-order walk that selects the node whose number equals nIndex, visiting children
		/// whether or not they are expanded. Assigning SelectedNode reruns GetSelectedNodeIndex on
		/// the same counter, which leaves it past the last node, so no later node can match in this
		/// walk.
		/// </summary>
		private void SelectIndexBasedNode(TreeNodeCollection parentNodes, int nIndex)
		{
			foreach(TreeNode node in parentNodes)
			{
				if (nIndex == m_nIndex)
					this.SelectedNode = node;
				m_nIndex++;
				SelectIndexBasedNode(node.Nodes, nIndex);
			}

		}

		/// <summary>
		/// Numbers nodes in the same pre-order starting from the current m_nIndex and writes the
		/// number of the node reporting IsSelected into nIndex; if none does, nIndex keeps its old
		/// value.
		/// </summary>
		public void GetSelectedNodeIndex(TreeNodeCollection parentNodes, ref int nIndex)
		{
			foreach(TreeNode node in parentNodes)
			{
				if (node.IsSelected)
					nIndex = m_nIndex;
				m_nIndex++;
				GetSelectedNodeIndex(node.Nodes, ref nIndex);
			}
		}
		#endregion
		#region Public Properties
		/// <summary>
		/// The getter returns the live collection; the setter appends the given nodes after any
		/// existing ones rather than replacing them.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Category("Behavior")]
		public TreeNodeCollection Nodes
		{
			get
			{
				return TreeView.Nodes;
			}
			set
			{

				TreeNodeCollection collection = value;
				
				for(int i = 0; i < collection.Count; i++)
				{
					TreeView.Nodes.Add(collection[i]);
				}

			}
		}

		[Description("Gets or sets the distance to indent each of the child tree node levels.")]
		[Category("Behavior")]
		[Browsable(true)]
		public int Indent
		{
			get
			{
				return TreeView.Indent;
			}
			set
			{
				TreeView.Indent = value;
			}
		}
		
		[Description("Gets or sets a value indicating whether the label text of the tree nodes can be edited.")]
		[Category("Behavior")]
		[Browsable(true)]
		public bool LabelEdit
		{
			get
			{
				return TreeView.LabelEdit;
			}
			set
			{
				TreeView.LabelEdit = value;
			}
		}

		[Description("Gets or sets the delimiter string that the tree node path uses.")]
		[Category("Behavior")]
		[Browsable(true)]
		public string PathSeparator
		{
			get
			{
				return TreeView.PathSeparator;
			}
			set
			{
				TreeView.PathSeparator = value;
			}
		}

		[Browsable(false)]
		public TreeNode SelectedNode
		{
			get
			{
				return TreeView.SelectedNode;
			}
			// Updates the tree, then the open popup, then the stored pre-order index. For a
			// non-null node, Text takes the node's label, which runs the TextChanged handler, and
			// then SelectedNodeChanged fires; null raises no event.
			set
			{
				TreeView.SelectedNode = value;
				if (m_bDroppedDown && m_ComboPopUp != null)
					m_ComboPopUp.SelectedNode = value;
				m_nIndex = 0;
				GetSelectedNodeIndex(TreeView.Nodes, ref m_nSelectedIndex);
				
				if (value != null)
				{
					Text = TreeView.SelectedNode.Text;
					FireSelectionNodeChange();
				}
			}
		}

		[Browsable(false)]
		public TreeNode SelectedNodeWithoutEvent
		{
			get
			{
				return TreeView.SelectedNode;
			}
			// Same as SelectedNode, but it leaves the open popup alone and never raises
			// SelectedNodeChanged; the Text change still runs the TextChanged handler.
			set
			{
				TreeView.SelectedNode = value;
				m_nIndex = 0;
				GetSelectedNodeIndex(TreeView.Nodes, ref m_nSelectedIndex);
				
				if (value != null)
				{
					Text = TreeView.SelectedNode.Text;
				}
			}
		}

		[Browsable(false)]
		public TreeNode TopNode
		{
			get
			{
				return TreeView.TopNode;
			}
		}

		[Browsable(false)]
		public int VisibleCount
		{
			get
			{
				return TreeView.VisibleCount;
			}
		}
		
		[Description("Controls wether the text in the combo box can be changed or not.")]
		[Category("Behavior")]
		[Browsable(true)]
		public bool ReadOnly
		{
			get
			{
				return m_bReadOnly;
			}
			// Swaps which child is visible; both share the same bounds, so the layout does not
			// move.
			set
			{
				m_bReadOnly = value;
				textbox.Visible = !m_bReadOnly;
				label.Visible = m_bReadOnly;
				Invalidate();
			}
		}
		
		[Category("Data")]
		[DefaultValue("")]
		[Browsable(true)]
		public int MaxDropDownItem
		{
			get
			{
				return m_nMaxDropDownItem;
			}
			// Read on the next ShowPopUp; a popup that is already open keeps its row count.
			set
			{
				m_nMaxDropDownItem = value;
			}
		}

		[Category("Behavior")]
		[DefaultValue("")]
		[Description("Gets or sets the RALVONOContextMenu associated with the control.")]
		[Browsable(false)]
		public RALVONOContextMenu LMSContextMenu
		{
			get
			{
				return m_ContextMenu;
			}
			set
			{
				// Also given to the textbox, so the same menu serves both the textbox and this
				// control.
				m_ContextMenu = value;
				textbox.LMSContextMenu = value;
				
			}
		}

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ContextMenu ContextMenu
		{
			// Always null; context menus go through LMSContextMenu instead.
			get
			{
				return null;
			}

		}
		#region TreeView properties
		[TypeConverter(typeof(System.Windows.Forms.ImageIndexConverter))]
		[Category("Behavior")]
		[Description("Gets or sets the image-list index value of the default image that is displayed by the tree nodes.")]		
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public int ImageIndex
		{
			get
			{
				return TreeView.ImageIndex;
			}
			set
			{
				TreeView.ImageIndex = value;
			}
		}


		[TypeConverter(typeof(System.Windows.Forms.ImageIndexConverter))]
		[Editor("System.Windows.Forms.Design.ImageIndexEditor", typeof(System.Drawing.Design.UITypeEditor))]
		[Description("Gets or sets the image list index value of the image that is displayed when a tree node is selected.")]		
		[Browsable(true)]
		[Category("Behavior")]
		public int SelectedImageIndex
		{
			get
			{
				return TreeView.SelectedImageIndex;
			}
			set
			{
				TreeView.SelectedImageIndex = value;
			}
		}


		[Browsable(true)]
		[Category("Behavior")]
		[Description("Gets or sets the ImageList that contains the Image objects used by the tree nodes.")]		
		public ImageList ImageList
		{
			get
			{
				return TreeView.ImageList;
			}
			set
			{
				TreeView.ImageList = value;
			}
		}

		/// <summary>
		/// Exposes the hidden tree view that ShowPopUp passes to the popup form.
		/// </summary>
		[Browsable(false)]
		public LMSTreeView InternalTreeView
		{
			get
			{
				return TreeView;
			}
		}

		#endregion

		/// <summary>
		/// Set-only; the value is handed straight to the inner tree view.
		/// </summary>
		public VelmeTro.Win32.SystemImageList SystemImageList { set { TreeView.SystemImageList = value; } }

		#endregion

	}
}
