using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.Drawing;
using VelmeTro.General;

namespace VelmeTro.GUI
{
	/// <summary>
	/// The image slider of a viewer with a text field beside it (Horizontal) or below it
	/// (Vertical); Text is the text shown in the field, typically the position of the slider.
	/// </summary>
	[ToolboxItem(true)]
	public class RALVONOViewerTrackbarWithTextbox : LMSBufferedUserControl
	{
		#region Attributes
		private const int				m_nTextWidth = 60;
		private const int				m_nTextHeight = 20;
		private RALVONOViewerTrackbar	m_ImageSlider;
		private LMSLabel				m_TextField;
		private EnumAppearance			m_eAppearance = EnumAppearance.Horizontal;
		#endregion

		public RALVONOViewerTrackbarWithTextbox()
		{
			m_ImageSlider = new RALVONOViewerTrackbar();
			m_TextField = new LMSLabel();
			m_TextField.TextAlign = ContentAlignment.MiddleCenter;
			m_TextField.BorderVisible = true;
			this.Controls.Add(m_ImageSlider);
			this.Controls.Add(m_TextField);
			LayoutParts();
		}

		/// <summary>
		/// Slider and text field side by side or one above the other.
		/// </summary>
		private void LayoutParts()
		{
			Size size = this.ClientSize;
			if (m_eAppearance == EnumAppearance.Horizontal)
			{
				m_ImageSlider.Bounds = new Rectangle(0, 0, Math.Max(0, size.Width - m_nTextWidth - 4), size.Height);
				m_TextField.Bounds = new Rectangle(Math.Max(0, size.Width - m_nTextWidth), (size.Height - m_nTextHeight) / 2, m_nTextWidth, m_nTextHeight);
			}
			else
			{
				m_ImageSlider.Bounds = new Rectangle(0, 0, size.Width, Math.Max(0, size.Height - m_nTextHeight - 4));
				m_TextField.Bounds = new Rectangle(0, Math.Max(0, size.Height - m_nTextHeight), size.Width, m_nTextHeight);
			}
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			LayoutParts();
		}

		/// <summary>The slider.</summary>
		[Browsable(false)]
		public RALVONOViewerTrackbar ImageSlider
		{
			get { return m_ImageSlider; }
		}

		/// <summary>Text field beside or below the slider.</summary>
		[Category("Appearance")]
		public EnumAppearance Appearance
		{
			get { return m_eAppearance; }
			set
			{
				m_eAppearance = value;
				LayoutParts();
			}
		}

		/// <summary>The text shown in the text field.</summary>
		[Browsable(true)]
		public override string Text
		{
			get { return m_TextField.Text; }
			set { m_TextField.Text = value; }
		}
	}
}
