using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using VelmeTro.Drawing;
using VelmeTro.General;

namespace VelmeTro.GUI
{
	/// <summary>
	/// An entry of a combo box or list: the shown name and the value it stands for.
	/// </summary>
	public class ComboItem
	{
		private string m_Name;
		private object m_ID;

		public ComboItem(string strName, object id)
		{
			m_Name = strName;
			m_ID = id;
		}

		/// <summary>The shown name.</summary>
		public string Name
		{
			get { return m_Name; }
			set { m_Name = value; }
		}

		/// <summary>The value the entry stands for.</summary>
		public object ID
		{
			get { return m_ID; }
			set { m_ID = value; }
		}

		/// <summary>Lists show the name.</summary>
		public override string ToString()
		{
			return m_Name;
		}
	}

	/// <summary>
	/// The preset sizes of a state info control.
	/// </summary>
	public enum StateInfoSize
	{
		/// <summary>Keeps the size set in the designer.</summary>
		Extended,
		Small,
		Medium,
		Large,
		Fix100,
		Fix135x35,
		// Other spellings of the presets above; the usual state button is 135x35.
		AUTOSIZE = Extended,
		WIDTH = Extended,
		SShutter = Small,
		Midi = Medium,
		middle = Medium,
		MediumSize = Medium,
		Big = Large,
		BIG = Large,
		Big1Button = Large,
		StateInfoSizeLarge = Large,
		eSizeLarge = Large,
		Fix2State = Fix100,
		Fix = Fix135x35,
		Button = Fix135x35,
		Normal = Fix135x35,
		Standard = Fix135x35
	}

	/// <summary>
	/// Shows a state as a button with a lamp: lit (CoralRed) while Checked, dark otherwise, the
	/// text beside the lamp. A click toggles the state like a check box.
	/// </summary>
	[ToolboxItem(true)]
	public class LMSStateInfoControl : CheckBox
	{
		#region Attributes
		private StateInfoSize		m_FixSize = StateInfoSize.Extended;
		private RALVONOContextMenu	m_ContextMenu = null;
		#endregion

		public LMSStateInfoControl()
		{
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw, true);
			this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			this.Appearance = Appearance.Button;
			this.Font = FontHelper.GetUnivers57Font(8, FontStyle.Regular);
		}

		#region Painting
		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			LMSColor colors = new LMSColor(this.Enabled);
			using (Brush back = new SolidBrush(this.BackColor))
			{
				g.FillRectangle(back, this.ClientRectangle);
			}
			g.SmoothingMode = SmoothingMode.AntiAlias;
			Rectangle r = new Rectangle(0, 0, this.Width - 3, this.Height - 3);
			Draw.OutlinedRoundedRectangle(g, colors.GetAgateGray(), colors.GetColor(LMSColor.DustyGray), r, new Size(8, 8));

			int nLamp = Math.Max(4, Math.Min(12, r.Height - 8));
			Rectangle rLamp = new Rectangle(r.Left + 5, r.Top + (r.Height - nLamp) / 2, nLamp, nLamp);
			using (Brush lamp = new SolidBrush(this.Checked ? colors.GetCoralRed() : colors.GetColor(LMSColor.DustyGray)))
			{
				g.FillEllipse(lamp, rLamp);
			}

			Rectangle rText = new Rectangle(rLamp.Right + 4, r.Top, Math.Max(0, r.Right - rLamp.Right - 6), r.Height);
			using (Brush text = new SolidBrush(colors.GetColor(this.ForeColor)))
			using (StringFormat sf = new StringFormat())
			{
				sf.Alignment = StringHelpers.ConvertContentAlignmentToHorizontalStringAlignment(this.TextAlign);
				sf.LineAlignment = StringAlignment.Center;
				sf.Trimming = StringTrimming.EllipsisCharacter;
				g.TextRenderingHint = ResourceObjects.Instance.TextRenderingHint;
				g.DrawString(this.Text, this.Font, text, rText, sf);
			}
		}

		/// <summary>
		/// A preset size is fixed: the parent's layout (an anchor to the bottom) moves the control
		/// but leaves its height.
		/// </summary>
		protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
		{
			if (m_FixSize != StateInfoSize.Extended && specified == BoundsSpecified.None)
				height = this.Height;
			base.SetBoundsCore(x, y, width, height, specified);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (e.Button == MouseButtons.Right && m_ContextMenu != null)
				m_ContextMenu.Show(this, new Point(e.X, e.Y));
		}
		#endregion

		#region Properties
		/// <summary>
		/// Gets or sets the preset size; setting one sizes the control.
		/// </summary>
		[Category("Layout"), DefaultValue(StateInfoSize.Extended)]
		public StateInfoSize FixSize
		{
			get { return m_FixSize; }
			set
			{
				m_FixSize = value;
				switch (value)
				{
					case StateInfoSize.Small:		this.Size = new Size(80, 25); break;
					case StateInfoSize.Medium:		this.Size = new Size(110, 25); break;
					case StateInfoSize.Large:		this.Size = new Size(150, 30); break;
					case StateInfoSize.Fix100:		this.Size = new Size(100, 25); break;
					case StateInfoSize.Fix135x35:	this.Size = new Size(135, 35); break;
				}
			}
		}

		[Browsable(false), DefaultValue(null)]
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

	/// <summary>
	/// Tab page of a RALVONOTabControl; its background follows the scheme.
	/// </summary>
	[ToolboxItem(false)]
	public class RALVONOTabPage : TabPage
	{
		public RALVONOTabPage()
		{
			this.BackColor = LMSColor.B04;
			this.Font = FontHelper.GetUnivers57Font(8, FontStyle.Regular);
		}

		public RALVONOTabPage(string strText) : this()
		{
			this.Text = strText;
		}
	}

	/// <summary>
	/// Painting shared by controls that draw themselves in the scheme's style. NewStyle selects
	/// the newer, flatter look.
	/// </summary>
	public class GUIRender
	{
		private static bool s_bNewStyle = true;

		/// <summary>Whether controls paint in the newer, flatter look.</summary>
		public static bool NewStyle
		{
			get { return s_bNewStyle; }
			set { s_bNewStyle = value; }
		}

		/// <summary>
		/// The font a control draws with: the scheme font in the new look, else the given font.
		/// </summary>
		public static Font GetFont(Font baseFont)
		{
			if (!s_bNewStyle || baseFont == null)
				return baseFont;
			return FontHelper.GetUnivers57Font(baseFont.Size, baseFont.Style);
		}

		/// <summary>
		/// Paints a tab: raised while the mouse is over it, CoralRed while selected.
		/// </summary>
		public static void LMSPaintTab(Graphics g, Rectangle r, bool bEnabled, bool bMouseOver, bool bSelected)
		{
			LMSColor colors = new LMSColor(bEnabled);
			Color face = bSelected ? colors.GetCoralRed() : (bMouseOver ? colors.GetColor(LMSColor.B08) : colors.GetColor(LMSColor.B06));
			Draw.FillRoundedRectangle(g, face, new Rectangle(r.X, r.Y, r.Width - 1, r.Height - 1), new Size(8, 8));
		}

		/// <summary>
		/// Paints a panel; selected and hovered panels are lighter.
		/// </summary>
		public static void RALVONOPaintPanel(Graphics g, Rectangle r, bool bEnabled, bool bSelected, bool bMouseOver)
		{
			LMSColor colors = new LMSColor(bEnabled);
			Color face = bSelected ? colors.GetColor(LMSColor.B10) : (bMouseOver ? colors.GetColor(LMSColor.B07) : colors.GetColor(LMSColor.B05));
			Draw.OutlinedRoundedRectangle(g, face, colors.GetColor(LMSColor.L_07), new Rectangle(r.X, r.Y, r.Width - 1, r.Height - 1), new Size(8, 8));
		}

		/// <summary>
		/// Marks a hot (hovered) area with a CoralRed frame.
		/// </summary>
		public static void RALVONOPaintHot(Graphics g, Rectangle r)
		{
			using (Pen pen = new Pen(LMSColor.CoralRed, 2))
			{
				g.DrawRectangle(pen, r.X + 1, r.Y + 1, r.Width - 2, r.Height - 2);
			}
		}
	}
}
