using System;
using System.Drawing;
using System.Windows.Forms;

namespace VelmeTro.Win32
{
	/// <summary>
	/// The icons of file types as the system shows them, in the small or the large size.
	/// </summary>
	public class SystemImageList : IDisposable
	{
		private ImageList m_ImageList;

		/// <summary>
		/// The list of small (16x16) or large (32x32) system icons.
		/// </summary>
		public SystemImageList(bool bLargeIcons)
		{
			m_ImageList = new ImageList();
			m_ImageList.ColorDepth = ColorDepth.Depth32Bit;
			m_ImageList.ImageSize = bLargeIcons ? SystemInformation.IconSize : SystemInformation.SmallIconSize;
		}

		/// <summary>The size of one icon.</summary>
		public Size Size
		{
			get { return m_ImageList.ImageSize; }
		}

		/// <summary>The icons as an ImageList.</summary>
		public ImageList ImageList
		{
			get { return m_ImageList; }
		}

		public void Dispose()
		{
			m_ImageList.Dispose();
		}
	}

	/// <summary>
	/// Window message numbers used when controls look at raw messages.
	/// </summary>
	public class RALVONOHelper
	{
		public const int WM_KEYDOWN = 0x0100;
	}
}
