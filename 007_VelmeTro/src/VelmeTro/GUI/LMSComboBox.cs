using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using VelmeTro.Drawing;
using VelmeTro.SubControls;
using VelmeTro.Delegates;
using VelmeTro.BaseControls;
using VelmeTro.General;
using VelmeTro.GUI;

namespace VelmeTro.GUI {
	/// <summary>
	/// Summary description for VBComboBox.
	/// </summary>
	[ToolboxBitmap(typeof(LMSComboBox), "LMSComboBox.bmp")]
	[ToolboxItem(true)]
	public class LMSComboBox : Control {
		private LMSListBox ListBox;
		private int m_ItemHeight;
		private int m_nRadius;
		private int m_DropDownWidth;
		/// <summary>
		/// The popup helper hooks the containing form's handle only once, on the first drop-down.
		/// Moving the control to another form afterwards does not re-hook it.
		/// </summary>
		private bool m_bFirst = true;

		/// <summary>
		/// This is the arrow button area, recreated on every paint. In editable mode only clicks
		/// inside it open the popup; before the first paint it is an empty region.
		/// </summary>
		private Region m_RegionPush = new Region();

		private bool m_bDroppedDown;
		int m_ComboHeight = 20;
		private int m_MaxDropDownItem = 6;
		private bool m_bSelectAll;
		private bool m_bMouseOver;
		private bool m_bTextBoxChange;
		private bool m_bReadOnly = true;
		private RALVONOTextBox textbox;
		private Label label;
		private ComboBoxPopUpForm m_ComboPopUp;
		private PopupWindowHelper m_popupHelper;
		private RALVONOContextMenu m_ContextMenu;
		/// <summary>
		/// Static, so it is shared by every instance. While any combo's popup is open, OnMouseDown
		/// ignores left clicks on all combos.
		/// </summary>
		private static bool m_bIsExpanded = false;

		private bool m_bFocus = true;
		private RoundedCorner m_CornerType = RoundedCorner.Top;

		/// <summary>
		/// Occurs when the drop-down portion of a ComboBox is shown.
		/// </summary>
		[Description("Occurs when the drop-down portion of a ComboBox is shown.")]
		[Browsable(true)]
		[Category("Behavior")]
		public event EventHandler DropDown;

		/// <summary>
		/// Occurs when the drop-down list has closed.
		/// </summary>
		public event EventHandler DropDownClose;

		private bool m_bVisibleForce = true;
		/// <summary>
		/// Occurs when the SelectedIndex property has changed.
		/// </summary>
		[Browsable(true)]
		[Description("Occurs when the SelectedIndex property has changed.")]
		[Category("Behavior")]
		public event EventHandler SelectedIndexChanged;
		/// <summary>
		/// Occurs when the selected item has changed and the dropdown box is closed.
		/// </summary>
		[Description("Occurs when the selected item has changed and the dropdown box is closed.")]
		[Browsable(true)]
		[Category("Behavior")]
		public event EventHandler SelectionChangeComitted;
		/// <summary>
		/// Event fired after text was editted and return was pressed, or keys weren't pressed for a little time.
		/// </summary>
		[Browsable(true)]
		[Category("Behavior")]
		[Description("Event fired after text was editted and return was pressed, or keys weren't pressed for a little time.")]
		public event EventHandler TextSubmitted;

		/// <summary>
		/// Constructor for LMSComboBox.
		/// </summary>
		public LMSComboBox() {
			//make sure that everything gets redrawn when resizing
			this.ResizeRedraw = true;

			//stylesheet...
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
			this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);

			this.label = new LMSLabel();

			InitializeComponent();

			this.ForeColor = Color.White;

			this.Font = FontHelper.GetUnivers57Font(8, FontStyle.Regular);

			//init textbox
			this.textbox.Font = new Font("Arial", this.Font.SizeInPoints, this.Font.Style);
			this.textbox.Parent = this;
			this.textbox.Text = " ";
			this.textbox.ForeColor = Color.Black;
			this.textbox.BackColor = LMSColor.White;
			this.textbox.ColorSignalIfSubmitted = false;
			this.textbox.Show();
			this.textbox.Visible = !this.m_bReadOnly;
			this.textbox.LostFocus += new EventHandler(this.textbox_LostFocus);
			this.textbox.MouseDown += new MouseEventHandler(this.textbox_MouseDown);
			this.textbox.MouseUp += new MouseEventHandler(this.textbox_MouseUp);
			this.textbox.TextSubmitted += new EventHandler(this.textbox_TextSubmitted);
			this.textbox.KeyDown += new KeyEventHandler(this.textbox_KeyDown);
			this.textbox.KeyPress += new KeyPressEventHandler(this.textbox_KeyPress);
			this.textbox.KeyUp += new KeyEventHandler(this.textbox_KeyUp);
			
			//init label
			this.label.Location = new System.Drawing.Point(192, 17);
			this.label.Name = "label";
			this.label.Size = new System.Drawing.Size(35, 16);
			this.label.TabIndex = 0;
			this.label.Text = "";
			this.label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label.SizeChanged += new System.EventHandler(this.textbox_SizeChanged);
			this.label.MouseMove += new System.Windows.Forms.MouseEventHandler(this.label_MouseMove);
			this.label.MouseLeave += new System.EventHandler(this.label_MouseLeave);
			this.label.MouseDown += new System.Windows.Forms.MouseEventHandler(this.label_MouseDown);
			this.label.MouseUp += new System.Windows.Forms.MouseEventHandler(this.label_MouseUp);
			this.label.LostFocus += new System.EventHandler(this.label_LostFocus);
			this.label.MouseWheel += new MouseEventHandler(this.label_MouseWheel);
			this.label.Font = this.Font;
			this.label.Parent = this;
			this.label.Text = " ";
			this.label.ForeColor = LMSColor.White;
			this.label.BackColor = LMSColor.BlackBlue;
			this.label.Show();
			this.label.Visible = this.m_bReadOnly;
			
			//init listbox
			this.ListBox.Font = this.Font;
			// The list box has no parent to take a binding context from; without one of its own it
			// never fills its items from DataSource.
			this.ListBox.BindingContext = new BindingContext();
			this.m_ItemHeight = this.ListBox.ItemHeight;
			// The textbox height decides the combo height and the corner radius. For example, a 15
			// pixel textbox gives m_ComboHeight 20, so the radius is 20 and the control height is
			// 25.
			this.m_ComboHeight = this.textbox.Size.Height + 5;
			this.m_nRadius = this.m_ComboHeight;
			this.Size = new System.Drawing.Size(this.Width + 2, this.m_ComboHeight + 5);
			
			// The popup is 2 pixels narrower than the control. ShowPopUp offsets it by Left + 2 so
			// that it lines up inside the border.
			this.m_DropDownWidth = Width - 2;
			this.m_popupHelper = new PopupWindowHelper();
			this.m_popupHelper.PopupClosed += new PopupClosedEventHandler(this.m_popupHelper_PopupClosed);
			this.m_popupHelper.PopupCancel += new PopupCancelEventHandler(this.m_popupHelper_PopupCancel);
		}

		private void InitializeComponent() {
			this.ListBox = new LMSListBox();
			this.textbox = new RALVONOTextBox(); 
			// 
			// ListBox
			// 
			this.ListBox.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.ListBox.ColumnWidth = 0;
			this.ListBox.ItemHeight = 13;
			this.ListBox.Location = new System.Drawing.Point(17, 17);
			this.ListBox.MultiColumn = false;
			this.ListBox.Name = "ListBox";
			this.ListBox.SelectedIndex = -1;
			this.ListBox.SelectedItem = null;
			this.ListBox.SelectedValue = null;
			this.ListBox.SelectionMode = System.Windows.Forms.SelectionMode.One;
			this.ListBox.Sorted = false;
			this.ListBox.TabIndex = 0;
			this.ListBox.Text = "";
			this.ListBox.TopIndex = 0;
			this.ListBox.ValueMember = "";
			this.ListBox.Visible = false;
			this.ListBox.VisibleItems = 5;
			// 
			// textbox
			// 
			this.textbox.BackColor = System.Drawing.Color.White;
			this.textbox.Border = false;
			this.textbox.ForeColor = System.Drawing.Color.Black;
			this.textbox.Location = new System.Drawing.Point(267, 17);
			this.textbox.Name = "textbox";
			this.textbox.TabIndex = 0;
			this.textbox.Text = "";
			this.textbox.SizeChanged += new System.EventHandler(this.textbox_SizeChanged);
			this.textbox.SelectionChanged += new System.EventHandler(this.textbox_SelectionChanged);
			// 
			// LMSComboBox
			// 
			this.ForeColorChanged += new System.EventHandler(this.LMSComboBox_ForeColorChanged);
			this.FontChanged += new System.EventHandler(this.LMSComboBox_FontChanged);
			this.EnabledChanged += new System.EventHandler(this.LMSComboBox_EnabledChanged);
			this.Resize += new System.EventHandler(this.LMSComboBox_Resize);
			this.Enter += new EventHandler(this.LMSComboBox_Enter);
			this.TextChanged += new EventHandler(this.LMSComboBox_TextChanged);
			this.LostFocus +=new EventHandler(this.LMSComboBox_LostFocus);
		}

		#region event handlers common for listBox and textbox
		/// <summary>
		/// Called when selction changes.
		/// </summary>
		/// <param name="sender">Sender of this event.</param>
		/// <param name="e">ComboSelChangedEventArgs.</param>
		private void OnSelectionChanged(object sender, ComboSelChangedEventArgs e) {
			this.SelectedIndex = e.Index;
		}

		/// <summary>
		/// Called when Control gets focused.
		/// </summary>
		/// <param name="sender">Sender of this event.</param>
		/// <param name="e">EventArgs.</param>
		private void LMSComboBox_Enter(object sender, EventArgs e)
		{
			// Focus goes to the visible child. In editable mode all of the text is selected, so
			// typing replaces it.
			if(ReadOnly == true)
			{
				this.label.Focus();
			}
			else
			{
				this.textbox.Focus();
				this.textbox.SelectAll();
			}
			
			this.Invalidate();
		}

		/// <summary>
		/// Called when control loses focus.
		/// </summary>
		/// <param name="sender">Sender of this event.</param>
		/// <param name="e">EventArgs.</param>
		private void LMSComboBox_LostFocus(object sender, EventArgs e) 
		{
			this.Invalidate();
			this.Update();

			this.FireTextSubmittedOnFocusLost();
		}

		/// <summary>
		/// Updates the Position and the size of the controls.
		/// </summary>
		/// <param name="sender">Sender of this event.</param>
		/// <param name="e">EventArgs.</param>
		private void LMSComboBox_Resize(object sender, System.EventArgs e) {
			Size size = this.Size;
			// The height is locked to the text height plus 5. Any other height set by a caller or
			// the designer is reset here, so only the width can be changed freely.
			if(size.Height != m_ComboHeight + 5) {
				this.Size = new Size(this.Width, m_ComboHeight + 5);
			}

			this.textbox.Location = this.label.Location = new Point(12, ClientRectangle.Y + 5);
			// The 35 pixels are kept free on the right for the arrow button. A control narrower
			// than 35 pixels gives the children a negative width.
			this.textbox.Size = this.label.Size = new Size(this.Width - 35, this.textbox.Size.Height);
			this.ListBox.Size = new Size(this.Width - 20, 150);
			this.m_DropDownWidth = this.Width-2;
		}

		/// <summary>
		/// Called when Text is set. Sets Text to both Edit and Label.
		/// </summary>
		/// <param name="sender">Sender of this event.</param>
		/// <param name="e">EventArgs.</param>
		private void LMSComboBox_TextChanged(object sender, System.EventArgs e) {
			if(m_bTextBoxChange == false) {
				this.textbox.Text = this.Text;
				this.label.Text = this.Text;

				if(this.ReadOnly == true) {
					this.label.Focus();
				}
				else {
					this.textbox.Focus();
					this.textbox.SelectAll();
				}
			}
		}

		/// <summary>
		/// Called when the ForeColor changes.
		/// Keeps the ForeColors of the child controls synchronized.
		/// </summary>
		/// <param name="sender">Sender of this event.</param>
		/// <param name="e">EventArgs.</param>
		private void LMSComboBox_ForeColorChanged(object sender, EventArgs e) {
			this.textbox.ForeColor = this.label.ForeColor = this.ForeColor;
		}
		
		/// <summary>
		/// Called when textbox has changed (set it to the same as the label).
		/// </summary>
		/// <param name="sender">Sender of this event.</param>
		/// <param name="e">EventArgs.</param>
		private void textbox_SizeChanged(object sender, EventArgs e) {
			this.textbox.Location = this.label.Location = new Point(12, ClientRectangle.Y + 5);
			this.textbox.Size = this.label.Size = new Size(this.Width - 35, this.textbox.Size.Height);
		}

		/// <summary>
		/// Called when font changes.
		/// </summary>
		/// <param name="sender">Sender of this event.</param>
		/// <param name="e">EventArgs.</param>
		private void LMSComboBox_FontChanged(object sender, System.EventArgs e) {
			// The textbox always uses Arial at the control's size and style. Only the label
			// follows the control's own font face.
			this.textbox.Font = this.textbox.Font = new Font("Arial", this.Font.SizeInPoints, this.Font.Style);
			this.label.Font = this.Font;
			this.m_ComboHeight = this.textbox.Size.Height + 5;
			this.m_nRadius = m_ComboHeight;
			// This uses +3, whereas the constructor and Resize use +5. The Size change triggers
			// Resize, which sets the height back to m_ComboHeight + 5.
			this.Size = new Size(Width, this.m_ComboHeight + 3);
			this.textbox.Location = this.label.Location = new Point(12, ClientRectangle.Y + 5);
			this.textbox.Size = this.label.Size = new Size(this.Width - 35, this.textbox.Size.Height);
		}

		/// <summary>
		/// Called when Enabled property changes.
		/// </summary>
		/// <param name="sender">Sender of this event.</param>
		/// <param name="e">EventArgs.</param>
		private void LMSComboBox_EnabledChanged(object sender, System.EventArgs e)
		{
			this.textbox.Enabled = this.Enabled;

			// The label colours follow the enabled state through LMSColor.
			LMSColor c = new LMSColor(this.Enabled);
			this.label.BackColor = c.GetBlackBlue();
			this.label.ForeColor = c.GetWhite();
		}
		#endregion

		#region event handlers textbox
		/// <summary>
		/// Called when the selection in textbox changes.
		/// </summary>
		/// <param name="sender">Sender of this event.</param>
		/// <param name="e">EventArgs.</param>
		private void textbox_SelectionChanged(object sender, EventArgs e) {
			// This cast assumes the textbox always raises SelectionChanged with
			// SelectionChangedArgs. Any other args would throw here.
			RALVONOTextBox.SelectionChangedArgs args = (RALVONOTextBox.SelectionChangedArgs)e;
			this.m_bSelectAll = args.SelectedAll;
			this.Invalidate();
		}

		/// <summary>
		/// Called when textbox signals that text was changed (enter or idle).
		/// </summary>
		/// <param name="sender">Sender of this event.</param>
		/// <param name="e">EventArgs.</param>
		private void textbox_TextSubmitted(object sender, EventArgs e) {
			// The flag stops LMSComboBox_TextChanged from writing the text back into the textbox
			// and refocusing it while the user's own edit is stored. It must be cleared again
			// afterwards, or later Text changes would no longer reach the children.
			m_bTextBoxChange = true;
			this.Text = textbox.Text;
			m_bTextBoxChange = false;
		}

		/// <summary>
		/// Called when a key is pressed.
		/// </summary>
		/// <param name="sender">Sender of this event.</param>
		/// <param name="e">EventArgs.</param>
		private void textbox_KeyDown(object sender, KeyEventArgs e) {
			this.OnKeyDown(e);
		}

		/// <summary>
		/// Called when key presses are marked as input keys.
		/// </summary>
		/// <param name="sender">Sender of this event.</param>
		/// <param name="e">EventArgs.</param>
		private void textbox_KeyPress(object sender, KeyPressEventArgs e) {
			this.OnKeyPress(e);
		}

		/// <summary>
		/// Called when a key is lifted up.
		/// </summary>
		/// <param name="sender">Sender of this event.</param>
		/// <param name="e">EventArgs.</param>
		private void textbox_KeyUp(object sender, KeyEventArgs e) {
			this.OnKeyUp(e);

			// TextSubmitted is raised here on every Return key-up from the textbox, in addition to
			// the focus-lost path.
			if( (e.KeyData == Keys.Return) && ( this.TextSubmitted != null ) ) {
				this.TextSubmitted(this, new EventArgs());
			}
		}
		#endregion 

		#region event handlers label
		/// <summary>
		/// Called when the moues moves over the label.
		/// </summary>
		/// <param name="sender">Sender of this event.</param>
		/// <param name="e">EventArgs.</param>
		private void label_MouseMove(object sender, MouseEventArgs e) {
			this.OnMouseMove(e);
		}
		
		/// <summary>
		/// Called when the mouse leaves the label.
		/// </summary>
		/// <param name="sender">Sender of this event.</param>
		/// <param name="e">EventArgs.</param>
		private void label_MouseLeave(object sender, EventArgs e) {
			this.OnMouseLeave(e);
		}

		/// <summary>
		/// Called when a mouse button is pushed over the label.
		/// </summary>
		/// <param name="sender">Sender of this event.</param>
		/// <param name="e">EventArgs.</param>
		private void label_MouseDown(object sender, MouseEventArgs e) {
			this.OnMouseDown(e);
		}

		/// <summary>
		/// Called when textbox recieves mousedown.
		/// </summary>
		/// <param name="sender">Sender of this event.</param>
		/// <param name="e">EventArgs.</param>
		private void textbox_MouseDown(object sender, MouseEventArgs e) {
			this.OnMouseDown(e);
		}

		/// <summary>
		/// Called when mouse button is released over the label.
		/// </summary>
		/// <param name="sender">Sender of this event.</param>
		/// <param name="e">EventArgs.</param>
		private void label_MouseUp(object sender, MouseEventArgs e) {
			this.OnMouseUp(e);
		}

		private void label_MouseWheel(object sender, MouseEventArgs e) {
		}

		/// <summary>
		/// Called when textbox recieves mouseup.
		/// </summary>
		/// <param name="sender">Sender of this event.</param>
		/// <param name="e">EventArgs.</param>
		private void textbox_MouseUp(object sender, MouseEventArgs e) {
			this.OnMouseUp(e);
		}

		/// <summary>
		/// Called when the label loses focus.
		/// </summary>
		/// <param name="sender">Sender of this event.</param>
		/// <param name="e">EventArgs.</param>
		private void label_LostFocus(object sender, EventArgs e) {
			this.Invalidate();
			this.Update();

			this.FireTextSubmittedOnFocusLost();
		}

		/// <summary>
		/// Called when textbox loses focus.
		/// </summary>
		/// <param name="sender">Sender of this event.</param>
		/// <param name="e">EventArgs.</param>
		private void textbox_LostFocus(object sender, EventArgs e) {
			this.Invalidate();
			this.Update();

			this.FireTextSubmittedOnFocusLost();
		}
		#endregion

		/// <summary>
		/// Called when PopupHelper has closed the popup.
		/// </summary>
		/// <param name="sender">Sender of this event.</param>
		/// <param name="e">The event arguments.</param>
		private void m_popupHelper_PopupClosed(object sender, PopupClosedEventArgs e) {
			m_bIsExpanded = false;
			// The popup form is disposed and recreated on every drop-down, so m_ComboPopUp must
			// not be used after it closes. OnMouseWheel and ProcessCmdKey check m_bDroppedDown
			// first for this reason.
			this.m_ComboPopUp.Dispose();

			System.GC.Collect();

			this.m_bDroppedDown = false;
			this.Invalidate();
			this.Update();

			// SelectionChangeComitted is raised on every close, even when the selection did not
			// change.
			this.FireSelectionChangeComitted();

			if (this.DropDownClose != null)
				this.DropDownClose(this, EventArgs.Empty);
		}

		/// <summary>
		/// Called when clicked on the popup.
		/// </summary>
		/// <param name="sender">Sender of this event.</param>
		/// <param name="e">The event arguments.</param>
		private void m_popupHelper_PopupCancel(object sender, PopupCancelEventArgs e) {
			// In editable mode, a click on the textbox does not close the popup, so the user can
			// keep typing while the list is open.
			if(ReadOnly == false) {
				Point client = textbox.PointToClient(e.CursorLocation);
				Rectangle r = textbox.ClientRectangle;
				if(r.Contains(client)) {
					e.Cancel = true;
					return;
				}
			}

			Point comboClient = this.PointToClient(e.CursorLocation);
			// A click on the combo itself leaves the drop-down state alone here, because
			// OnMouseDown handles that click and toggles the popup.
			if(this.ClientRectangle.Contains(comboClient) == false) {
				this.m_bDroppedDown = false;
				this.Invalidate();
				this.Update();
			}
		}

		protected override void OnParentChanged(EventArgs e) { 
			base.OnParentChanged(e);
			
			if(Parent != null) {
				// The background is copied from the parent so the area outside the rounded shape
				// blends in.
				BackColor = Parent.BackColor;
			}
		}

		protected override void OnParentBackColorChanged(EventArgs e) { 
			base.OnParentBackColorChanged(e);

			if(Parent != null) {
				BackColor = Parent.BackColor;
			}
		}

		/// <summary>
		/// Called when this control area is painted.
		/// </summary>
		/// <param name="e">Contains PaintEventArgs.</param>
		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e) {
			LMSColor color = new LMSColor(this.Enabled);

			Graphics g = e.Graphics;

			Rectangle rect;
			Rectangle clipRect;

			//even the background must be repainted
			Brush brush = new SolidBrush(this.BackColor);
			g.FillRectangle(brush, ClientRectangle);
			brush.Dispose();

			clipRect = ClientRectangle;
			rect = new Rectangle(clipRect.X + 2, ClientRectangle.Y + 2, 
				ClientRectangle.Width - 5, ClientRectangle.Height - 5);

			if(m_bDroppedDown == false) {
				DrawCollapsedComboBox(g, rect);
			}
			else {
				DrawExpandedComboBox(g, rect);
			}
			
			// In read-only mode a separator line is drawn left of the arrow, covering 70% of the
			// height.
			if(ReadOnly == true) {
				g.DrawLine(Pens.White, rect.Right - 20, rect.Bottom, rect.Right - 20, 
					rect.Bottom - Convert.ToInt32(rect.Height*(0.7)) );
			}

			
			
			// Below a height of 12 the arrow does not fit, and at small control sizes the height
			// can even go negative, so the arrows are skipped. The top offset centres the 10 pixel
			// tall pair of arrows.
			if(rect.Height >= 12) { // catch negative values of Height that happens due to small control Height
				int top = rect.Y + (rect.Height-10)/2; //10 is the height of the arrow
							
				GraphicsPath path = new GraphicsPath();
				path.AddLine(rect.Right-11, top, rect.Right-7, top+5);
				path.AddLine(rect.Right-7, top+5, rect.Right-15, top+5);
				path.AddLine(rect.Right-15, top+5, rect.Right-11, top);
				path.CloseFigure();
						
				GraphicsPath path2 = new GraphicsPath();
				path2.AddLine(rect.Right-11, top+11, rect.Right-7, top+7);
				path2.AddLine(rect.Right-7, top+7, rect.Right-14, top+7);
				path2.AddLine(rect.Right-14, top+7, rect.Right-11, top+11);
				path2.CloseFigure();

				g.SmoothingMode = SmoothingMode.Default;
				g.FillPath(Brushes.White, path);
				g.FillPath(Brushes.White, path2);
			}
		}

		/// <summary>
		/// Called before OnMouseDown.
		/// </summary>
		/// <param name="e">Contains EventArgs</param>
		protected override void OnMouseDown(MouseEventArgs e) {
			Rectangle rect = new Rectangle(ClientRectangle.X + 2, ClientRectangle.Y + 2, 
				ClientRectangle.Width - 5, ClientRectangle.Height - 5);

			Region roundedReg = Regions.RegionOfRoundedRect(rect, new Size(m_nRadius, m_nRadius));

			if(e.Button == MouseButtons.Left && m_bIsExpanded == false) {
				if( (this.ReadOnly == false && m_RegionPush.IsVisible(e.X, e.Y) == true) ||
					(this.ReadOnly == true && roundedReg.IsVisible(e.X, e.Y) == true) ) {
						// A second click on the button while the list is open closes it without
						// changing the selection.
						if(this.m_bDroppedDown == true) {
							this.m_popupHelper.ClosePopup();

							this.m_bDroppedDown = false;
							this.Invalidate();
							this.Update();
						} else {
							// The flag is set before ShowPopUp so the expanded shape is painted
							// while the popup is being created.
							this.m_bDroppedDown = true;
							this.Invalidate();
							this.ShowPopUp();
						}
					}
			}

			base.OnMouseDown(e);
		}

		/// <summary>
		/// Called when the the mouse button is released over this control.
		/// </summary>
		/// <param name="e">EventArgs</param>
		protected override void OnMouseUp(MouseEventArgs e) {
			if(e.Button == System.Windows.Forms.MouseButtons.Right) {
				if(this.m_ContextMenu != null) {
					this.Cursor = Cursors.Default;
					this.m_bMouseOver = false;

					this.m_ContextMenu.Show(this, new Point(e.X, e.Y));
				}
			}
		}

		/// <summary>
		/// Called when the mouse moves over the control.
		/// </summary>
		/// <param name="e">EventArgs</param>
		protected override void OnMouseMove(MouseEventArgs e) {
			base.OnMouseMove(e);

			if(this.m_bMouseOver == false) {
				this.m_bMouseOver = true;

				if(ReadOnly == true) {
					this.Cursor = Cursors.Hand;
				}
				
				this.Invalidate();
			}
				
			if( this.m_RegionPush.IsVisible(e.X, e.Y) == true && this.ReadOnly == false ) {
				this.Cursor = Cursors.Hand;
			}
			else {
				if(this.ReadOnly == false) {
					this.Cursor = Cursors.Default;
				}
			}
		}

		/// <summary>
		/// Called when the mouse has left the control.
		/// </summary>
		/// <param name="e">EventArgs</param>
		protected override void OnMouseLeave(EventArgs e) {
			base.OnMouseLeave(e);

			if(this.m_bMouseOver == true) {
				this.m_bMouseOver = false;

				if(ReadOnly == true) {
					this.Cursor = Cursors.Default;
				}

				this.Invalidate();
			}
		}

		/// <summary>
		/// Called when the mouse wheel is moved over the control.
		/// </summary>
		/// <param name="e">EventArgs</param>
		protected override void OnMouseWheel(MouseEventArgs e) {
			if(this.m_bDroppedDown == true) {
				this.m_ComboPopUp.SendMouseWheelEvent(this, e);
			}
		}

		/// <summary>
		/// Called when a shortcut is pressed.
		/// </summary>
		/// <param name="msg">Message</param>
		/// <param name="keyData">Key code</param>
		/// <returns></returns>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData) {
			//shortcuts
			if(msg.Msg == 256) {//ENUM key down
				if(keyData == System.Windows.Forms.Keys.Down) {
					//move selection down
					if(m_bDroppedDown == true) {
						Console.WriteLine("KeyDown\n");
						//move popup selection down
						int nNewIndex = m_ComboPopUp.SelectedIndex;
						Console.WriteLine("nNewIndex: " + nNewIndex);
						nNewIndex++;
						Console.WriteLine("nNewIndex++: " + nNewIndex);
						// The new index is applied only if it is in range, so Down on the last
						// item and Up on the first do nothing.
						if(nNewIndex >= 0 && nNewIndex < ListBox.Items.Count) {
							this.SelectedIndex = nNewIndex;

							m_ComboPopUp.SelectedIndex = nNewIndex;
							Console.WriteLine("SelectedIndex: " + this.SelectedIndex + "\n");
						}
					}
					else {
						this.SelectedIndex = this.SelectedIndex + 1;
					}

					return true;
				}
				else if(keyData == System.Windows.Forms.Keys.Up) {
					//move selection up
					if(m_bDroppedDown == true) {
						Console.WriteLine("KeyUp\n");
						//move popup selection up
						int nNewIndex = m_ComboPopUp.SelectedIndex;
						Console.WriteLine("nNewIndex: " + nNewIndex);
						nNewIndex--;
						Console.WriteLine("nNewIndex--: " + nNewIndex);
						if(nNewIndex >= 0 && nNewIndex < ListBox.Items.Count) {
							this.SelectedIndex = nNewIndex;
							
							m_ComboPopUp.SelectedIndex = nNewIndex;
							Console.WriteLine("SelectedIndex: " + this.SelectedIndex + "\n");
						}
					}
					else {
						this.SelectedIndex = this.SelectedIndex - 1;
					}

					return true;
				}
				else if(keyData == System.Windows.Forms.Keys.Escape) {
					//close popup without selecting items
					if(m_bDroppedDown == true) {
						m_ComboPopUp.Close();
						return true;
					}
				}
				else if(keyData == System.Windows.Forms.Keys.Return) {
					//close popup and select current item
					if(m_bDroppedDown == true) {
						// Return takes over the popup's highlighted index. If that index is -1,
						// the SelectedIndex setter ignores it.
						this.SelectedIndex = m_ComboPopUp.SelectedIndex;

						m_ComboPopUp.Close();

						return true;
					}
				} else if(keyData == System.Windows.Forms.Keys.Tab) {
					if(m_bDroppedDown == true) {
						this.SelectedIndex = m_ComboPopUp.SelectedIndex;
	
						m_ComboPopUp.Close();
					}

					// Tab commits and closes the list, then passes through so focus still moves on
					// to the next control.
					return base.ProcessCmdKey(ref msg, keyData);
				}
			}

			// forward keys from text box; the others (system keys, keys to the label in read-only
			// mode) also go on, so the form's shortcuts and accelerators still work
			if (msg.Msg != 0x100 || msg.HWnd != textbox.Handle)
				return base.ProcessCmdKey (ref msg, keyData);
			return base.ProcessCmdKey (ref msg, keyData);
		}

		/// <summary>
		/// Called when handle of control was created.
		/// </summary>
		/// <param name="e">EventArgs.</param>
		protected override void OnHandleCreated(EventArgs e) {
			base.OnHandleCreated(e);
		}

		/// <summary>
		/// Returns the index of the item that contains the specified string.
		/// </summary>
		/// <param name="s">The String to search for.</param>
		/// <returns>The index of the item that contains the text specified by s.</returns>
		public int FindStringExact(string s) {
			return ListBox.FindStringExact(s);
		}

		/// <summary>
		/// Returns the index of the item that contains the specified string.
		/// </summary>
		/// <param name="s">The String to search for.</param>
		/// <returns>The index of the item that contains the text specified by s.</returns>
		public int FindString(string s) {
			return ListBox.FindString(s);
		}

		/// <summary>
		/// Draws the collapsed combobox.
		/// </summary>
		/// <param name="g">Graphics object.</param>
		/// <param name="r">Rectangle to draw into.</param>
		protected virtual void DrawCollapsedComboBox(Graphics g, Rectangle r) {
			// Focus is taken from all three parts, so a focused child counts as focus for the
			// whole combo, and the coral red focus ring is drawn.
			this.m_bFocus = textbox.Focused || label.Focused || this.Focused;

			LMSColor colors = new LMSColor(this.Enabled);
			GraphicsPath path = new GraphicsPath();

			g.SmoothingMode = SmoothingMode.AntiAlias;

			if(this.m_bFocus == false) {
				path = Draw.OutlinedRoundedRectangle(g, this.BackColor, BackColor, r, new Size(this.m_nRadius, this.m_nRadius));
				
				Shadow shadow = new Shadow(path, Shadow.ShadowStyle.BottomRight);
				shadow.Enabled = this.Enabled;
				shadow.Render(g);
			}
			else {
				Rectangle temp = r;
				temp.Inflate(2, 2);
				Draw.FillRoundedRectangle(g, LMSColor.CoralRed, temp, new Size(m_nRadius + 2, m_nRadius + 2) );
			}
			
			Color outLineColor = colors.GetBlackBlue();
			Color background = colors.GetWhite();

			if(this.m_bMouseOver == true) {
				outLineColor = LMSColor.RedBrown;
			}

			// The label background follows the outline colour, so the hover colour also shows on
			// the read-only text area.
			this.label.BackColor = outLineColor;
			Color textLineColor = colors.GetWhite();

			if(this.ReadOnly == true) {
				textLineColor = this.label.BackColor;

				if(this.Enabled == false) {
					textLineColor = outLineColor;
				}
			}

			if(this.m_bSelectAll == true && this.textbox.Focused == true) {
				textLineColor = LMSColor.SandYellow;
			}

			g.SmoothingMode = SmoothingMode.AntiAlias;

			Draw.OutlinedRoundedRectangle(g, outLineColor, background, r, 
				new Size(m_nRadius, m_nRadius));
			// The text area stops 22 pixels short of the right edge, and the 20 pixel arrow region
			// starts at r.Right - 20. The region is filled transparent and kept only as the
			// hit-test area.
			Draw.SpecialFillRoundedRect(g, textLineColor, new Rectangle(r.X+2, r.Y+2, r.Width-22, r.Height-4), new Size(this.m_nRadius-4, this.m_nRadius-4), RoundedCorner.Left);
			GraphicsPath regionPath = Draw.SpecialFillRoundedRect(g, Color.Transparent, new Rectangle(r.Right-20, r.Y, 20, this.m_ComboHeight), 
				new Size(this.m_nRadius, this.m_nRadius), RoundedCorner.Right);

			this.m_RegionPush = new Region(regionPath);
		}

		/// <summary>
		/// Draws the expanded combobox.
		/// </summary>
		/// <param name="g">Graphics object.</param>
		/// <param name="r">Rectangle to draw into.</param>
		protected virtual void DrawExpandedComboBox(Graphics g, Rectangle r) {
			LMSColor colors = new LMSColor(this.Enabled);
			Color outLineColor = colors.GetBlackBlue();
			Color background = colors.GetWhite();

			if(this.m_bMouseOver == true) {
				outLineColor = LMSColor.RedBrown;
			}

			this.label.BackColor = outLineColor;
			Color textLineColor = this.textbox.BackColor;

			if(this.ReadOnly == true) {
				textLineColor = this.label.BackColor;
			}

			if(this.m_bSelectAll == true && this.textbox.Focused == true) {
				textLineColor = LMSColor.SandYellow;
			}

			GraphicsPath path = new GraphicsPath();
			path = Regions.PathOfSpecialRoundedRect(r, 
				new Size(m_nRadius, m_nRadius), m_CornerType);

			Shadow shadow = new Shadow(path, Shadow.ShadowStyle.BottomRight);
			shadow.Render(g);
			
			g.SmoothingMode = SmoothingMode.AntiAlias;
			
			Draw.OutlinedSpecialRoundedRect(g, outLineColor, background, r, 
				new Size(m_nRadius, m_nRadius), m_CornerType);
			
			RoundedCorner textCorner = RoundedCorner.TopLeft;
			RoundedCorner regionCorner = RoundedCorner.TopRight;
			if(this.m_CornerType == RoundedCorner.Bottom) {
				textCorner = RoundedCorner.BottomLeft;
				regionCorner = RoundedCorner.BottomRight;
			}

			Draw.SpecialFillRoundedRect(g, textLineColor, new Rectangle(r.X+2, r.Y+2, r.Width-22, r.Height-4), new Size(this.m_nRadius-4, this.m_nRadius-4), textCorner);
			GraphicsPath regionPath = Draw.SpecialFillRoundedRect(g, Color.Transparent, new Rectangle(r.Right-20, r.Y, 20, m_ComboHeight),
				 new Size(this.m_nRadius, this.m_nRadius), regionCorner);

			this.m_RegionPush = new Region(regionPath);
		}

		/// <summary>
		/// Creates and shows the popup.
		/// </summary>
		private void ShowPopUp() {
			try {
				//fire DropDown event
				FireDropDown();

				m_bIsExpanded = true;

				//create the Popupform
				Rectangle screenRect = Screen.GetBounds(this);
				Point pos = new Point(this.Left + 2, this.Bottom - 3); //first set it BELOW control, later it may be shifted ABOVE the control
				
				this.m_ComboPopUp = new ComboBoxPopUpForm(this, m_MaxDropDownItem, Text, m_DropDownWidth, ListBox, m_nRadius);
				// Parent must not be null. Screen and form lookups fail otherwise, and any
				// exception is only written to the console by the catch below.
				Point popPos = Parent.PointToScreen(pos);
				
				this.m_ComboPopUp.Closed += new EventHandler(this.OnPopUpClosed);
				this.m_ComboPopUp.SelectionChanged	+= new ComboSelectionChangedEventHandler(OnSelectionChanged);

				//assign the helper to the FindForm:
				if(this.m_bFirst == true) {
					m_popupHelper.AssignHandle(FindForm().Handle);
					this.m_bFirst = false;
				}
			
				//if not entirely visible below
				//	then show it above the control
				if(this.m_ComboPopUp.Height + popPos.Y > screenRect.Bottom) {
					this.m_CornerType = RoundedCorner.Bottom;
					pos = new Point(this.Left+2, this.Top+5-this.m_ComboPopUp.Height);
					popPos = Parent.PointToScreen(pos);
					this.m_ComboPopUp.SetCornerType(RoundedCorner.Top);
				}
				else {
					this.m_CornerType = RoundedCorner.Top;
				}

				//show popupform
				m_popupHelper.ShowPopup(FindForm(), this.m_ComboPopUp, popPos);

				if(ReadOnly == true) {
					label.Focus();
				}
				else {
					this.textbox.Focus();
					this.textbox.SelectAll();
				}
			} 
			catch(Exception e) {
				Console.WriteLine(e.ToString());
			}
		}

		/// <summary>
		/// Called when popupform has closed.
		/// </summary>
		/// <param name="sender">Sender of this event</param>
		/// <param name="e">EventArgs.</param>
		private void OnPopUpClosed(object sender, EventArgs e) {
			m_bIsExpanded = false;
			this.Invalidate();
			this.Update();
		}

		/// <summary>
		/// Fires DropDown event.
		/// </summary>
		private void FireDropDown() {
			if(DropDown != null) {
				EventArgs e = new EventArgs();
				DropDown(this, e);
			}
		}

		/// <summary>
		/// Fires SelectedIndexChanged event.
		/// </summary>
		private void FireSelectionIndexChange() {
			if(SelectedIndexChanged != null) {
				EventArgs e = new EventArgs();
				SelectedIndexChanged(this, e);
			}
		}

		/// <summary>
		/// Fires SelectionChangeComitted event.
		/// </summary>
		private void FireSelectionChangeComitted() {
			if(SelectionChangeComitted != null) {
				EventArgs e = new EventArgs();
				SelectionChangeComitted(this, e);
			}
		}

		/// <summary>
		/// Fires TextSubmitted if neither textbox, label nor the control itself is focused.
		/// </summary>
		private void FireTextSubmittedOnFocusLost() {
			// Focus can move between the textbox, the label and the control itself. Only when none
			// of the three holds focus has focus really left, and only then is the textbox text
			// stored and TextSubmitted raised. The part taking the focus counts as focused under
			// Mono only after the part losing it was told; ContainsFocus asks the window system,
			// which already names the new focus then, as Windows does for all three.
			bool bFocus = this.textbox.Focused || label.Focused || this.Focused || this.ContainsFocus;
			if( bFocus == false ) {
				// This copies the textbox text even in read-only mode. In that mode the textbox
				// was last synced by TextChanged, so it holds the current Text (or the " " it was
				// made with, while an item "" left Text as it was). As in textbox_TextSubmitted,
				// the flag keeps TextChanged from focusing the combo again: that undid the click
				// that took the focus away, and the keys typed next went to the combo.
				m_bTextBoxChange = true;
				this.Text = textbox.Text;
				m_bTextBoxChange = false;

				if(this.TextSubmitted != null) {
					EventArgs e = new EventArgs();
					TextSubmitted(this, e);
				}
			}
		}
		#region public property
		/// <summary>
		/// The items in the combo box
		/// </summary>
		[Description("The items in the combo box")]
		[Browsable(true)]
		[Category("Data")]
		[EditorAttribute("System.Windows.Forms.Design.StringCollectionEditor,System.Design", "System.Drawing.Design.UITypeEditor,System.Drawing")]        
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ListBox.ObjectCollection Items {
			get {
				return ListBox.Items;
			}
			set {
                // Setting this appends with AddRange; existing items are kept, not replaced.
                this.ListBox.Items.AddRange(value);
			}
		}
		
		/// <summary>
		/// Index of currently selected item.
		/// </summary>
		[Bindable(true)]
		[Category("Data")]
		[Browsable(false)]
		public int SelectedIndex {
			get {
				return ListBox.SelectedIndex;
			}
			set {
				int nSel = value;

				// Out-of-range values, including -1, are ignored: the selection, Text and events
				// stay unchanged. This is what keeps Up on the first item and Down on the last
				// item from doing anything while collapsed.
				if(nSel >= 0 && nSel < Items.Count) {
					ListBox.SelectedIndex = nSel;

					string s = "";

					object o = null;

					if(Items.Count > 0) {
						o = ListBox.Items[nSel];
					}

					if(o != null && o is System.String) {
						s = o.ToString();
					} else if (DisplayMember != String.Empty) {
						// When the item is not a string and DisplayMember is set, the text is the
						// selected item's member as the list shows it, read from the item itself:
						// an object added to Items, an element of an IList DataSource or a row of
						// a table. A null member value gives "".
						s = ListBox.Text;
					} else {
						s = o.ToString();
					}

					// Setting Text runs LMSComboBox_TextChanged, which copies the text into the
					// textbox and label and moves focus to whichever of them is visible.
					Text = s;

					Focus();

					// Fired on every valid set, even if the index did not change. Keyboard
					// navigation and popup selection both go through here.
					this.FireSelectionIndexChange();
				}
			}
		}

		/// <summary>
		/// Index of currently selected item. Does not fire an event for listeners.
		/// </summary>
		[Bindable(true)]
		[Category("Data")]
		[Browsable(false)]
		public int SelectedIndexWithoutEvent {
			get {
				return this.ListBox.SelectedIndex;
			}
			// Same as SelectedIndex, but it neither moves focus nor raises SelectedIndexChanged.
			// Setting Text still runs TextChanged, which focuses the visible child.
			set {

				int nSel = value;

				if(nSel >= 0 && nSel < this.Items.Count) {
					this.ListBox.SelectedIndex = nSel;

					string s = "";

					object o = null;

					if(this.Items.Count > 0) {
						o = this.ListBox.Items[nSel];
					}

					if(o != null && o is System.String) {
						s = o.ToString();
					} else if (this.DisplayMember != String.Empty) {
						s = this.ListBox.Text;
					} else {
						s = o.ToString();
					}

					this.Text = s;
				}
			}
		}

		/// <summary>
		/// Currently selected item.
		/// </summary>
		[Category("Data")]
		[Browsable(false)]
		[Bindable(true)]
		public object SelectedItem {
			get {
				return ListBox.SelectedItem;
			}
			set {
				ListBox.SelectedItem = value;
			}
		}

		/// <summary>
		/// The height of the items in the combo box.
		/// </summary>
		[Category("Behavior")]
		[Description("The height, in pixels, of items in an owner-draw combo box.")]
		[Browsable(true)]
		public int ItemHeight {
			get {
				return m_ItemHeight;
			}
			set {
				m_ItemHeight = value;
				ListBox.ItemHeight = m_ItemHeight;
			}
		}

		/// <summary>
		/// Controls weather the text in the combo box can be changed or not.
		/// </summary>
		[Description("Controls wether the text in the combo box can be changed or not.")]
		[Browsable(true)]
		[Category("Behavior")]
		public bool ReadOnly {
			get {
				return this.m_bReadOnly;
			}
			set {
				this.m_bReadOnly = value;
				// Only one of the textbox and the label is ever visible: the textbox when
				// editable, the label when read-only.
				this.textbox.Visible = !this.m_bReadOnly;
				this.label.Visible = this.m_bReadOnly;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Gets the current dropped down state.
		/// </summary>
		[Browsable(true)]
		[Description("Gets the current dropped down state.")]
		[Category("Behavior")]
		public bool DroppedDown {
			get {
				return this.m_bDroppedDown;
			}
		}

		/// <summary>
		/// Gets or sets the property to display for this LMSCombobox.
		/// </summary>
		[DefaultValue("")]
		[Category("Data")]
		[Browsable(true)]
		public string DisplayMember {
			get {
				return this.ListBox.DisplayMember;
			}
			set {
				this.ListBox.DisplayMember = value;
			}
		}

		/// <summary>
		/// Gets or sets the value
		/// </summary>
		[DefaultValue("")]
		[Browsable(true)]
		[Category("Data")]
		public string ValueMember {
			get {
				return this.ListBox.ValueMember;
			}
			set {
				this.ListBox.ValueMember = value;
			}
		}

		/// <summary>
		/// Gets or sets the data source for this LMSCombobox.
		/// </summary>
		[Category("Data")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[TypeConverterAttribute("System.Windows.Forms.Design.DataSourceConverter, System.Design")]
		[Browsable(true)]
		[Description("Gets or sets the data source for this ListControl object.")]
		public object DataSource {
			get {
				return this.ListBox.DataSource;
			}
			set {
                this.ListBox.DataSource = value;
			}
		}

		/// <summary>
		/// The maximum number of items shown in the dropdown.
		/// </summary>
		[Browsable(true)]
		[Category("Data")]
		[DefaultValue("")]
		public int MaxDropDownItem {
			get {
				return this.m_MaxDropDownItem;
			}
			set {
				this.m_MaxDropDownItem = value;
			}
		}

		/// <summary>
		/// Gets or sets the LMSContextMenu associated with the control.
		/// </summary>
		[Category("Behavior")]
		[DefaultValue("")]
		[Browsable(false)]
		[Description("Gets or sets the RALVONOContextMenu associated with the control.")]
		public RALVONOContextMenu LMSContextMenu {
			get {
				return this.m_ContextMenu;
			}
			set {
				this.m_ContextMenu = value;
				// The same menu is passed to the textbox, so a right-click on the editable text
				// shows it too.
				this.textbox.LMSContextMenu = value;
			}
		}

		/// <summary>
		/// The same menu as LMSContextMenu, under the library's second prefix.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public RALVONOContextMenu RALVONOContextMenu {
			get { return this.LMSContextMenu; }
			set { this.LMSContextMenu = value; }
		}

		/// <summary>
		/// Gets the selected entry as a ComboItem, or selects the entry whose ID equals the ID of
		/// the given item; null or an ID not in the list clears the selection.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ComboItem Selected {
			get { return this.SelectedItem as ComboItem; }
			set {
				int nIndex = -1;
				if (value != null) {
					for (int i = 0; i < this.Items.Count; i++) {
						ComboItem item = this.Items[i] as ComboItem;
						if (item != null && object.Equals(item.ID, value.ID)) {
							nIndex = i;
							break;
						}
					}
				}
				this.SelectedIndex = nIndex;
			}
		}

		/// <summary>
		/// Gets or sets the combo box's own visibility, whatever the visibility of its parents.
		/// </summary>
		[Browsable(false)]
		public bool VisibleForce {
			get { return m_bVisibleForce; }
			set {
				m_bVisibleForce = value;
				this.Visible = value;
			}
		}

		/// <summary>
		/// Gets the context menu.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override ContextMenu ContextMenu {
			// Always returns null. The built-in context menu is hidden, and right-click shows the
			// LMSContextMenu from OnMouseUp instead.
			get {
				return null;
			}
		}
		#endregion
	}
}
