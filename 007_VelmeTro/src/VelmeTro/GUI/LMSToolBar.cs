using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using VelmeTro.Collections;
using VelmeTro.Drawing;
using VelmeTro.General;
using VelmeTro.SubControls;

namespace VelmeTro.GUI
{
	/// <summary>
	/// The buttons of a tool bar.
	/// </summary>
	public class ToolBarBtnCollection : CollectionWithEvents
	{
		public ToolBarBtn this[int index]
		{
			get { return (ToolBarBtn)List[index]; }
		}

		public int Add(ToolBarBtn button)		{ return List.Add(button); }
		public void Insert(int index, ToolBarBtn button)	{ List.Insert(index, button); }
		public void Remove(ToolBarBtn button)	{ List.Remove(button); }
		public bool Contains(ToolBarBtn button)	{ return List.Contains(button); }
		public int IndexOf(ToolBarBtn button)	{ return List.IndexOf(button); }

		public void AddRange(ToolBarBtn[] buttons)
		{
			foreach (ToolBarBtn button in buttons)
				List.Add(button);
		}
	}

	/// <summary>
	/// A block of tool bar buttons in Rows by Columns cells that fill the control; the outer
	/// corners of the block are rounded, and a shadow falls to the bottom right. A click on a
	/// button raises ButtonClick with the button as sender.
	/// </summary>
	[ToolboxItem(true)]
	public class LMSToolBar : Control
	{
		#region Nested types
		/// <summary>
		/// Sent with ButtonClick: the button that was clicked.
		/// </summary>
		public class ToolBarBtnClickEventArgs : EventArgs
		{
			private ToolBarBtn m_Button;

			public ToolBarBtnClickEventArgs(ToolBarBtn button)
			{
				m_Button = button;
			}

			public ToolBarBtn Button
			{
				get { return m_Button; }
			}
		}
		#endregion

		#region Attributes
		private ToolBarBtnCollection	m_Buttons = new ToolBarBtnCollection();
		private int						m_nRows = 1;
		private int						m_nColumns = 1;
		private int						m_nMaxColumnCount = 0;
		private bool					m_bDarkShadow = false;
		private ToolBarBtnSize			m_ButtonSize = ToolBarBtnSize.Standard;
		private RALVONOContextMenu		m_ContextMenu = null;
		#endregion

		#region Events
		/// <summary>Raised when a button is clicked; the sender is the button, sent again in
		/// ToolBarBtnClickEventArgs.</summary>
		public event EventHandler ButtonClick;
		#endregion

		#region Construction
		public LMSToolBar()
		{
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw, true);
			this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			m_Buttons.Inserted += new CollectionWithEvents.CollectionChange(Buttons_Inserted);
			m_Buttons.Removed += new CollectionWithEvents.CollectionChange(Buttons_Removed);
			m_Buttons.Clearing += new CollectionWithEvents.CollectionClear(Buttons_Clearing);
		}
		#endregion

		#region Buttons
		private void Buttons_Inserted(int index, object value)
		{
			ToolBarBtn button = (ToolBarBtn)value;
			button.Click += new EventHandler(Button_Click);
			this.Controls.Add(button);
			LayoutButtons();
		}

		private void Buttons_Removed(int index, object value)
		{
			ToolBarBtn button = (ToolBarBtn)value;
			button.Click -= new EventHandler(Button_Click);
			this.Controls.Remove(button);
			LayoutButtons();
		}

		private void Buttons_Clearing()
		{
			foreach (ToolBarBtn button in m_Buttons)
			{
				button.Click -= new EventHandler(Button_Click);
				this.Controls.Remove(button);
			}
		}

		private void Button_Click(object sender, EventArgs e)
		{
			if (ButtonClick != null)
				ButtonClick(sender, new ToolBarBtnClickEventArgs((ToolBarBtn)sender));
		}

		/// <summary>
		/// Places the buttons row by row in the cells and rounds the outer corners of the block.
		/// With MaxColumnCount set, the columns follow from it and the number of buttons.
		/// </summary>
		private void LayoutButtons()
		{
			int nCount = m_Buttons.Count;
			if (nCount == 0)
				return;
			if (m_nMaxColumnCount > 0)
			{
				m_nColumns = Math.Min(nCount, m_nMaxColumnCount);
				m_nRows = (nCount + m_nColumns - 1) / m_nColumns;
			}
			int nColumns = Math.Max(1, m_nColumns);
			int nRows = Math.Max(1, m_nRows);
			int nWidth = Math.Max(1, (this.Width - 3) / nColumns);
			int nHeight = Math.Max(1, (this.Height - 3) / nRows);
			int nLastRow = (nCount - 1) / nColumns;
			for (int i = 0; i < nCount; i++)
			{
				ToolBarBtn button = m_Buttons[i];
				int row = i / nColumns;
				int col = i % nColumns;
				button.Index = i;
				button.Bounds = new Rectangle(col * nWidth, row * nHeight, nWidth, nHeight);
				bool bTop = row == 0;
				bool bBottom = row == nLastRow || row == nRows - 1;
				bool bLeft = col == 0;
				bool bRight = col == nColumns - 1 || i == nCount - 1;
				button.SetButtonBorder(GetBorder(bTop, bBottom, bLeft, bRight));
			}
			this.Invalidate();
		}

		/// <summary>
		/// The border of a button that rounds the corners lying on the block's outline.
		/// </summary>
		private static ToolBarBtnBorder GetBorder(bool bTop, bool bBottom, bool bLeft, bool bRight)
		{
			if (bTop && bBottom && bLeft && bRight) return ToolBarBtnBorder.Round;
			if (bTop && bLeft && bRight) return ToolBarBtnBorder.TopRound;
			if (bBottom && bLeft && bRight) return ToolBarBtnBorder.BottomRound;
			if (bLeft && bTop && bBottom) return ToolBarBtnBorder.LeftRound;
			if (bRight && bTop && bBottom) return ToolBarBtnBorder.RightRound;
			if (bTop && bLeft) return ToolBarBtnBorder.TopLeftRound;
			if (bTop && bRight) return ToolBarBtnBorder.TopRightRound;
			if (bBottom && bLeft) return ToolBarBtnBorder.BottomLeftRound;
			if (bBottom && bRight) return ToolBarBtnBorder.BottomRightRound;
			return ToolBarBtnBorder.Rectangle;
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			LayoutButtons();
		}

		/// <summary>
		/// The bounds of the button at the index, in the tool bar's coordinates; empty for an
		/// index out of range.
		/// </summary>
		public Rectangle GetRectOfButton(int nIndex)
		{
			if (nIndex < 0 || nIndex >= m_Buttons.Count)
				return Rectangle.Empty;
			return m_Buttons[nIndex].Bounds;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			using (Brush back = new SolidBrush(this.BackColor))
			{
				g.FillRectangle(back, this.ClientRectangle);
			}
			if (m_Buttons.Count == 0)
				return;
			// Shadow behind the block, three pixels to the bottom right; darker with DarkShadow.
			Rectangle rBlock = Rectangle.Empty;
			foreach (ToolBarBtn button in m_Buttons)
				rBlock = rBlock.IsEmpty ? button.Bounds : Rectangle.Union(rBlock, button.Bounds);
			rBlock.Offset(3, 3);
			g.SmoothingMode = SmoothingMode.AntiAlias;
			using (Brush shadow = new SolidBrush(Color.FromArgb(m_bDarkShadow ? 140 : 70, Color.Black)))
			using (GraphicsPath path = Regions.PathOfRoundedRect(rBlock, new Size(15, 15)))
			{
				g.FillPath(shadow, path);
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (e.Button == MouseButtons.Right && m_ContextMenu != null)
				m_ContextMenu.Show(this, new Point(e.X, e.Y));
		}
		#endregion

		#region Properties
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ToolBarBtnCollection Buttons
		{
			get { return m_Buttons; }
		}

		[Category("Layout"), DefaultValue(1)]
		public int Rows
		{
			get { return m_nRows; }
			set { m_nRows = Math.Max(1, value); LayoutButtons(); }
		}

		[Category("Layout"), DefaultValue(1)]
		public int Columns
		{
			get { return m_nColumns; }
			set { m_nColumns = Math.Max(1, value); LayoutButtons(); }
		}

		/// <summary>Most buttons in a row; 0 keeps Rows and Columns as set.</summary>
		[Category("Layout"), DefaultValue(0)]
		public int MaxColumnCount
		{
			get { return m_nMaxColumnCount; }
			set { m_nMaxColumnCount = Math.Max(0, value); LayoutButtons(); }
		}

		[Category("Appearance"), DefaultValue(false)]
		public bool DarkShadow
		{
			get { return m_bDarkShadow; }
			set { m_bDarkShadow = value; Invalidate(); }
		}

		/// <summary>The preset size of the buttons; setting it resizes every button held.</summary>
		[Category("Appearance")]
		public ToolBarBtnSize ButtonSize
		{
			get { return m_ButtonSize; }
			set
			{
				m_ButtonSize = value;
				foreach (ToolBarBtn button in m_Buttons)
					button.BtnSize = value;
				LayoutButtons();
			}
		}

		[Browsable(false), DefaultValue(null)]
		public RALVONOContextMenu LMSContextMenu
		{
			get { return m_ContextMenu; }
			set { m_ContextMenu = value; }
		}
		#endregion
	}
}
