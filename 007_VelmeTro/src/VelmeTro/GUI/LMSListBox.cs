using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.General;

namespace VelmeTro.GUI
{
	/// <summary>
	/// List box in the scheme's style: an owner-drawn list inside a frame, shown VisibleItems
	/// rows high. Instead of a scroll bar it can show scroll buttons above and below the list.
	/// Derived lists decorate item rows by overriding DrawListBoxItem.
	/// </summary>
	[ToolboxItem(true)]
	public class LMSListBox : Control
	{
		#region Inner list
		/// <summary>
		/// The owner-drawn list: fills each row in the selection or back colour, lets the owner
		/// decorate it and draws the item's text on top.
		/// </summary>
		[ToolboxItem(false)]
		public class InnerListBox : ListBox
		{
			private LMSListBox	m_Owner;
			private Color		m_SelectionColor = LMSColor.CoralRed;
			private Color		m_SelectionTextColor = LMSColor.White;

			public InnerListBox(LMSListBox owner)
			{
				m_Owner = owner;
				this.DrawMode = DrawMode.OwnerDrawFixed;
				this.BorderStyle = BorderStyle.None;
				this.IntegralHeight = false;
			}

			/// <summary>Back colour of the selected row.</summary>
			public Color SelectionColor
			{
				get { return m_SelectionColor; }
				set { m_SelectionColor = value; Invalidate(); }
			}

			/// <summary>Text colour of the selected row.</summary>
			public Color SelectionTextColor
			{
				get { return m_SelectionTextColor; }
				set { m_SelectionTextColor = value; Invalidate(); }
			}

			protected override void OnDrawItem(DrawItemEventArgs e)
			{
				bool bSelected = (e.State & DrawItemState.Selected) != 0;
				LMSColor colors = new LMSColor(this.Enabled);
				using (Brush back = new SolidBrush(colors.GetColor(bSelected ? m_SelectionColor : this.BackColor)))
				{
					e.Graphics.FillRectangle(back, e.Bounds);
				}
				if (e.Index < 0 || e.Index >= this.Items.Count)
					return;
				m_Owner.DrawListBoxItem(e.Graphics, e.Bounds, e.Index, bSelected, this.Focused);
				int nTextLeft = e.Bounds.X + 2;
				int nImage = bSelected && m_Owner.m_nSelectedImageIndex >= 0 ? m_Owner.m_nSelectedImageIndex : m_Owner.m_nImageIndex;
				if (m_Owner.m_ImageList != null && nImage >= 0 && nImage < m_Owner.m_ImageList.Images.Count)
				{
					Image image = m_Owner.m_ImageList.Images[nImage];
					e.Graphics.DrawImage(image, nTextLeft, e.Bounds.Y + (e.Bounds.Height - image.Height) / 2, image.Width, image.Height);
					nTextLeft += image.Width + 2;
				}
				using (Brush fore = new SolidBrush(colors.GetColor(bSelected ? m_SelectionTextColor : this.ForeColor)))
				using (StringFormat sf = new StringFormat())
				{
					sf.LineAlignment = StringAlignment.Center;
					sf.Trimming = StringTrimming.EllipsisCharacter;
					sf.FormatFlags = StringFormatFlags.NoWrap;
					e.Graphics.TextRenderingHint = ResourceObjects.Instance.TextRenderingHint;
					Rectangle r = new Rectangle(nTextLeft, e.Bounds.Y, e.Bounds.Right - nTextLeft, e.Bounds.Height);
					e.Graphics.DrawString(GetItemText(this.Items[e.Index]), this.Font, fore, r, sf);
				}
			}
		}
		#endregion

		#region Attributes
		protected InnerListBox			m_ListBox;
		protected bool					m_bScrollButtons = false;
		protected Region				m_rScrollUp = new Region(new Rectangle(0, 0, 0, 0));
		protected Region				m_rScrollDown = new Region(new Rectangle(0, 0, 0, 0));
		protected Region				m_rOriginalRegion = null;
		private int						m_nVisibleItems = 8;
		private bool					m_bScrollUpEnable = false;
		private bool					m_bScrollDownEnable = false;
		private RALVONOContextMenu		m_ContextMenu = null;
		private ImageList				m_ImageList = null;
		private int						m_nImageIndex = -1;
		private int						m_nSelectedImageIndex = -1;
		#endregion

		#region Events
		public event EventHandler SelectedIndexChanged;
		public event EventHandler SelectedValueChanged;
		/// <summary>Mouse events of the inner list, in its coordinates.</summary>
		public event MouseEventHandler InternalMouseUp;
		public event MouseEventHandler InternalMouseMove;
		public event MouseEventHandler InternalMouseWheel;
		#endregion

		#region Construction
		public LMSListBox()
		{
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
			this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			this.Font = FontHelper.GetUnivers57Font(8, FontStyle.Regular);

			m_ListBox = new InnerListBox(this);
			m_ListBox.Font = this.Font;
			m_ListBox.BackColor = LMSColor.White;
			m_ListBox.ForeColor = LMSColor.Black;
			m_ListBox.SelectedIndexChanged += delegate(object sender, EventArgs e)
			{
				CheckScrollEnableState();
				if (SelectedIndexChanged != null)
					SelectedIndexChanged(this, e);
			};
			m_ListBox.SelectedValueChanged += delegate(object sender, EventArgs e)
			{
				if (SelectedValueChanged != null)
					SelectedValueChanged(this, e);
			};
			m_ListBox.MouseUp += delegate(object sender, MouseEventArgs e)
			{
				if (InternalMouseUp != null)
					InternalMouseUp(this, e);
				if (e.Button == MouseButtons.Right && m_ContextMenu != null)
					m_ContextMenu.Show(m_ListBox, new Point(e.X, e.Y));
			};
			m_ListBox.MouseMove += delegate(object sender, MouseEventArgs e)
			{
				if (InternalMouseMove != null)
					InternalMouseMove(this, e);
			};
			m_ListBox.MouseWheel += delegate(object sender, MouseEventArgs e)
			{
				if (InternalMouseWheel != null)
					InternalMouseWheel(this, e);
			};
			m_ListBox.Click += delegate(object sender, EventArgs e) { OnClick(e); };
			this.Controls.Add(m_ListBox);
			m_rOriginalRegion = m_ListBox.Region;
			SetAutoSize();
		}
		#endregion

		#region Layout and painting
		/// <summary>
		/// Sets the height to VisibleItems rows plus the frame.
		/// </summary>
		protected void SetAutoSize()
		{
			int nHeight = m_nVisibleItems * m_ListBox.ItemHeight + 2;
			if (this.Height != nHeight)
				this.Height = nHeight;
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			Rectangle r = this.ClientRectangle;
			if (m_bScrollButtons)
			{
				// One row above and one below the list hold the scroll buttons.
				m_ListBox.Location = new Point(r.X + 1, r.Y + ItemHeight);
				m_ListBox.Size = new Size(Math.Max(0, r.Width - 2), Math.Max(0, r.Height - 2 * ItemHeight));
			}
			else
			{
				m_ListBox.Location = new Point(r.X + 1, r.Y + 1);
				m_ListBox.Size = new Size(Math.Max(0, r.Width - 2), Math.Max(0, r.Height - 2));
			}
			CheckScrollEnableState();
			Invalidate();
		}

		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);
			// The font set in the constructor comes before the inner list exists.
			if (m_ListBox != null)
				m_ListBox.Font = this.Font;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			LMSColor colors = new LMSColor(this.Enabled);
			Rectangle r = new Rectangle(0, 0, this.Width - 1, this.Height - 1);
			using (Brush back = new SolidBrush(colors.GetColor(m_ListBox.BackColor)))
			using (Pen frame = new Pen(colors.GetColor(LMSColor.DustyGray)))
			{
				g.FillRectangle(back, r);
				g.DrawRectangle(frame, r);
			}
			if (m_bScrollButtons)
				DrawScrollButtons(g, r);
		}

		/// <summary>
		/// Decorates one row of the list before its text is drawn; the base draws nothing.
		/// </summary>
		protected virtual void DrawListBoxItem(Graphics g, Rectangle bounds, int Index, bool selected, bool editSel)
		{
		}

		/// <summary>
		/// Draws the up button in the row above the list and the down button in the row below
		/// it, greyed when the list cannot scroll that way, and keeps their hit areas.
		/// </summary>
		protected void DrawScrollButtons(Graphics g, Rectangle r)
		{
			int nItemHeight = ItemHeight;
			Rectangle rUp = new Rectangle(r.X, r.Y, r.Width, nItemHeight);
			Rectangle rDown = new Rectangle(r.X, r.Bottom - nItemHeight, r.Width, nItemHeight);
			m_rScrollUp = new Region(rUp);
			m_rScrollDown = new Region(rDown);
			DrawArrow(g, rUp, true, m_bScrollUpEnable);
			DrawArrow(g, rDown, false, m_bScrollDownEnable);
		}

		private void DrawArrow(Graphics g, Rectangle r, bool bUp, bool bEnabled)
		{
			int cx = r.X + r.Width / 2;
			int cy = r.Y + r.Height / 2;
			Point[] arrow = bUp
				? new Point[] { new Point(cx - 4, cy + 2), new Point(cx + 4, cy + 2), new Point(cx, cy - 2) }
				: new Point[] { new Point(cx - 4, cy - 2), new Point(cx + 4, cy - 2), new Point(cx, cy + 2) };
			using (Brush b = new SolidBrush(new LMSColor(this.Enabled && bEnabled).GetColor(m_ListBox.ForeColor)))
			{
				g.FillPolygon(b, arrow);
			}
		}

		/// <summary>
		/// Works out whether the list can scroll up and down from its top row.
		/// </summary>
		protected void CheckScrollEnableState()
		{
			int nRows = Math.Max(1, m_ListBox.ClientSize.Height / Math.Max(1, ItemHeight));
			m_bScrollUpEnable = m_ListBox.TopIndex > 0;
			m_bScrollDownEnable = m_ListBox.TopIndex + nRows < m_ListBox.Items.Count;
			if (m_bScrollButtons)
				Invalidate();
		}

		/// <summary>
		/// Scrolls the list by one row: 0 up, any other value down.
		/// </summary>
		public void Scroll(int nDirection)
		{
			int nTop = m_ListBox.TopIndex + (nDirection == 0 ? -1 : 1);
			if (nTop >= 0 && nTop < m_ListBox.Items.Count)
				m_ListBox.TopIndex = nTop;
			CheckScrollEnableState();
		}

		/// <summary>
		/// Scrolls the list like its scroll buttons: up for a wheel turned away from the user.
		/// </summary>
		public void SendMouseWheelEvent(object sender, MouseEventArgs e)
		{
			Scroll(e.Delta > 0 ? 0 : 1);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (!m_bScrollButtons)
				return;
			if (m_rScrollUp.IsVisible(e.X, e.Y))
				Scroll(0);
			else if (m_rScrollDown.IsVisible(e.X, e.Y))
				Scroll(1);
		}
		#endregion

		#region List box members
		[Browsable(false)]
		public int SelectedIndex
		{
			get { return m_ListBox.SelectedIndex; }
			set { m_ListBox.SelectedIndex = value; }
		}

		[Browsable(false)]
		public object SelectedItem
		{
			get { return m_ListBox.SelectedItem; }
			set { m_ListBox.SelectedItem = value; }
		}

		[Browsable(false)]
		public object SelectedValue
		{
			get { return m_ListBox.SelectedValue; }
			set { m_ListBox.SelectedValue = value; }
		}

		[Category("Data")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ListBox.ObjectCollection Items
		{
			get { return m_ListBox.Items; }
		}

		[Category("Data"), DefaultValue(null)]
		public object DataSource
		{
			get { return m_ListBox.DataSource; }
			set { m_ListBox.DataSource = value; CheckScrollEnableState(); }
		}

		[Category("Data"), DefaultValue("")]
		public string DisplayMember
		{
			get { return m_ListBox.DisplayMember; }
			set { m_ListBox.DisplayMember = value; }
		}

		[Category("Data"), DefaultValue("")]
		public string ValueMember
		{
			get { return m_ListBox.ValueMember; }
			set { m_ListBox.ValueMember = value; }
		}

		[Category("Behavior"), DefaultValue(false)]
		public bool Sorted
		{
			get { return m_ListBox.Sorted; }
			set { m_ListBox.Sorted = value; }
		}

		[Category("Behavior"), DefaultValue(SelectionMode.One)]
		public SelectionMode SelectionMode
		{
			get { return m_ListBox.SelectionMode; }
			set { m_ListBox.SelectionMode = value; }
		}

		[Category("Behavior"), DefaultValue(false)]
		public bool MultiColumn
		{
			get { return m_ListBox.MultiColumn; }
			set { m_ListBox.MultiColumn = value; }
		}

		[Category("Behavior"), DefaultValue(0)]
		public int ColumnWidth
		{
			get { return m_ListBox.ColumnWidth; }
			set { m_ListBox.ColumnWidth = value; }
		}

		[Browsable(false)]
		public int TopIndex
		{
			get { return m_ListBox.TopIndex; }
			set { m_ListBox.TopIndex = value; CheckScrollEnableState(); }
		}

		/// <summary>Height of one row.</summary>
		[Category("Behavior")]
		public int ItemHeight
		{
			get { return m_ListBox.ItemHeight; }
			set { m_ListBox.ItemHeight = value; SetAutoSize(); }
		}

		/// <summary>Number of rows the control is high.</summary>
		[Category("Behavior"), DefaultValue(8)]
		public int VisibleItems
		{
			get { return m_nVisibleItems; }
			set
			{
				m_nVisibleItems = Math.Max(1, value);
				SetAutoSize();
			}
		}

		/// <summary>Whether scroll buttons are shown above and below the list.</summary>
		[Category("Appearance"), DefaultValue(false)]
		public bool ShowScrollButtons
		{
			get { return m_bScrollButtons; }
			set
			{
				m_bScrollButtons = value;
				OnResize(EventArgs.Empty);
			}
		}

		/// <summary>Whether the list can scroll up; set, the up arrow shows so until the list
		/// scrolls or changes.</summary>
		[Browsable(false)]
		public bool ScrollUpDownEnable
		{
			get { return m_bScrollUpEnable; }
			set { m_bScrollUpEnable = value; Invalidate(); }
		}

		/// <summary>Whether the list can scroll down; set, the down arrow shows so until the list
		/// scrolls or changes.</summary>
		[Browsable(false)]
		public bool ScrollDownEnable
		{
			get { return m_bScrollDownEnable; }
			set { m_bScrollDownEnable = value; Invalidate(); }
		}

		/// <summary>The text of the selected item.</summary>
		public override string Text
		{
			get { return m_ListBox.Text; }
			set { m_ListBox.Text = value; }
		}

		/// <summary>Pictures for the rows, drawn left of the text.</summary>
		[Category("Appearance"), DefaultValue(null)]
		public ImageList ImageList
		{
			get { return m_ImageList; }
			set { m_ImageList = value; m_ListBox.Invalidate(); }
		}

		/// <summary>Index of the picture of the rows; -1 for none.</summary>
		[Category("Appearance"), DefaultValue(-1)]
		public int ImageIndex
		{
			get { return m_nImageIndex; }
			set { m_nImageIndex = value; m_ListBox.Invalidate(); }
		}

		/// <summary>Index of the picture of the selected row; -1 takes ImageIndex.</summary>
		[Category("Appearance"), DefaultValue(-1)]
		public int SelectedImageIndex
		{
			get { return m_nSelectedImageIndex; }
			set { m_nSelectedImageIndex = value; m_ListBox.Invalidate(); }
		}

		/// <summary>
		/// Sets the height to VisibleItems rows again, for example after ItemHeight changed.
		/// </summary>
		public void UpdateAutoSize()
		{
			SetAutoSize();
		}

		public int FindString(string s)				{ return m_ListBox.FindString(s); }
		public int FindStringExact(string s)		{ return m_ListBox.FindStringExact(s); }
		public void SetSelected(int index, bool value)	{ m_ListBox.SetSelected(index, value); }
		public int IndexFromPoint(int x, int y)		{ return m_ListBox.IndexFromPoint(x, y); }
		public Rectangle GetItemRectangle(int index)	{ return m_ListBox.GetItemRectangle(index); }

		[Browsable(false), Category("Behavior"), DefaultValue(null)]
		public RALVONOContextMenu LMSContextMenu
		{
			get { return m_ContextMenu; }
			set { m_ContextMenu = value; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public RALVONOContextMenu RALVONOContextMenu
		{
			get { return m_ContextMenu; }
			set { m_ContextMenu = value; }
		}
		#endregion
	}
}
