using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.Delegates;
using VelmeTro.General;

namespace VelmeTro.SubControls
{
	/// <summary>
	/// One icon of a RALVONOConfigItemContainer: a picture with its text below. The picture shows
	/// the state: Image_Active while the item is active, Image_Enable while enabled, Image_Disable
	/// while disabled. A click on an enabled item activates it; changes are reported through
	/// ChangedEvent, which the collection forwards to the container.
	/// </summary>
	[ToolboxItem(false)]
	public class ConfigItem : Control
	{
		#region Attributes
		private const int	m_nTextSpace = 4;
		private string		m_ID = string.Empty;
		private string		m_ItemText = string.Empty;
		private Image		m_ImageEnable = null;
		private Image		m_ImageDisable = null;
		private Image		m_ImageActive = null;
		private bool		m_bActive = false;
		#endregion

		#region Events
		/// <summary>
		/// Raised when the item's look (ConfigItemChanged) or its active state (ActivStateChanged)
		/// changes.
		/// </summary>
		public event ConfigItemChangedEventHandler ChangedEvent;
		#endregion

		#region Construction
		public ConfigItem()
		{
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
			this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			this.BackColor = Color.Transparent;
			this.Font = FontHelper.GetUnivers57Font(8, FontStyle.Regular);
			this.Cursor = Cursors.Hand;
			UpdateItem();
		}

		/// <summary>
		/// An item with the given ID.
		/// </summary>
		public ConfigItem(string strID) : this()
		{
			m_ID = strID;
		}
		#endregion

		#region Layout and painting
		/// <summary>
		/// Sizes the item to its picture and text and repaints it.
		/// </summary>
		public void UpdateItem()
		{
			Size sizeImage = GetImage() != null ? GetImage().Size : new Size(32, 32);
			Size sizeText = TextRenderer.MeasureText(m_ItemText.Length > 0 ? m_ItemText : " ", this.Font);
			this.Size = new Size(Math.Max(sizeImage.Width, sizeText.Width), sizeImage.Height + m_nTextSpace + sizeText.Height);
			this.Invalidate();
		}

		/// <summary>
		/// The picture for the current state.
		/// </summary>
		private Image GetImage()
		{
			if (!this.Enabled)
				return m_ImageDisable != null ? m_ImageDisable : m_ImageEnable;
			if (m_bActive && m_ImageActive != null)
				return m_ImageActive;
			return m_ImageEnable;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			Image image = GetImage();
			int nTextTop = 0;
			if (image != null)
			{
				g.DrawImage(image, (this.Width - image.Width) / 2, 0, image.Width, image.Height);
				nTextTop = image.Height + m_nTextSpace;
			}
			Color color = new LMSColor(this.Enabled).GetColor(m_bActive ? LMSColor.CoralRed : this.ForeColor);
			using (Brush brush = new SolidBrush(color))
			using (StringFormat sf = new StringFormat())
			{
				sf.Alignment = StringAlignment.Center;
				g.TextRenderingHint = ResourceObjects.Instance.TextRenderingHint;
				g.DrawString(m_ItemText, this.Font, brush, new RectangleF(0, nTextTop, this.Width, this.Height - nTextTop), sf);
			}
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			if (this.Enabled)
				Active = true;
		}

		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged(e);
			this.Invalidate();
		}

		private void FireChanged(HardwareConfigChangedTypes type)
		{
			if (ChangedEvent != null)
				ChangedEvent(this, new ConfigItemEventArgs(type, this));
		}
		#endregion

		#region Properties
		/// <summary>
		/// Identifies the item within its container.
		/// </summary>
		[Category("Data")]
		public string ID
		{
			get { return m_ID; }
			set { m_ID = value; }
		}

		/// <summary>
		/// The text below the picture.
		/// </summary>
		[Category("Appearance")]
		public string ItemText
		{
			get { return m_ItemText; }
			set
			{
				m_ItemText = value == null ? string.Empty : value;
				this.Text = m_ItemText;
				UpdateItem();
				FireChanged(HardwareConfigChangedTypes.ConfigItemChanged);
			}
		}

		[Category("Appearance")]
		public Image Image_Enable
		{
			get { return m_ImageEnable; }
			set
			{
				m_ImageEnable = value;
				UpdateItem();
			}
		}

		[Category("Appearance")]
		public Image Image_Disable
		{
			get { return m_ImageDisable; }
			set
			{
				m_ImageDisable = value;
				UpdateItem();
			}
		}

		[Category("Appearance")]
		public Image Image_Active
		{
			get { return m_ImageActive; }
			set
			{
				m_ImageActive = value;
				UpdateItem();
			}
		}

		/// <summary>
		/// Gets or sets whether the item is the active one; becoming active is reported as
		/// ActivStateChanged, upon which the container deactivates the other items.
		/// </summary>
		[Browsable(false)]
		public bool Active
		{
			get { return m_bActive; }
			set
			{
				if (m_bActive == value)
					return;
				m_bActive = value;
				this.Invalidate();
				if (m_bActive)
					FireChanged(HardwareConfigChangedTypes.ActivStateChanged);
			}
		}
		#endregion
	}
}
