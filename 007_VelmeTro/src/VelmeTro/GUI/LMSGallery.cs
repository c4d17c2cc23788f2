using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.Collections;

namespace VelmeTro.GUI
{
	/// <summary>
	/// A scrolling gallery of thumbnails: the thumbnails of Thumbnails are shown side by side,
	/// wrapping into rows (Appearance Horizontal) or one below the other (Vertical), each in
	/// SizeType (Sizable: as large as ImageWidth x ImageHeight). A click selects a thumbnail
	/// (one only, unless SelectionMode is MultiSelect; none with None) and raises
	/// SelectionChangedEventHandler; a double click raises DoubleClickEventHandler.
	/// </summary>
	[ToolboxItem(true)]
	public class LMSGallery : RALVONOPanel
	{
		#region Attributes
		private const int					Gap = 4;
		private ThumbnailCollection			m_Thumbnails = new ThumbnailCollection();
		private List<RALVONOThumbnail>		m_Shown = new List<RALVONOThumbnail>();
		private EnumAppearance				m_Appearance = EnumAppearance.Horizontal;
		private EnumGallerySelectionMode	m_SelectionMode = EnumGallerySelectionMode.SingleSelect;
		private ThumbnailSize				m_SizeType = ThumbnailSize.Normal;
		private int							m_nImageWidth = 100;
		private int							m_nImageHeight = 100;
		private int							m_nSelectedIndex = -1;
		#endregion

		#region Events
		/// <summary>Raised when the selection changed by a click or by SelectedIndex.</summary>
		public event EventHandler SelectionChangedEventHandler;
		/// <summary>Raised when a thumbnail is double clicked.</summary>
		public event EventHandler DoubleClickEventHandler;
		#endregion

		public LMSGallery()
		{
			this.AutoScroll = true;
			m_Thumbnails.AddedAtPositionEventHandler += new EventHandler(Thumbnails_Changed);
			m_Thumbnails.AddedRangeEventHandler += new EventHandler(Thumbnails_Changed);
			m_Thumbnails.RemovedAtPositionEventHandler += new EventHandler(Thumbnails_Changed);
			m_Thumbnails.RemovedRangeEventHandler += new EventHandler(Thumbnails_Changed);
			m_Thumbnails.Cleared += new CollectionWithEvents.CollectionClear(Thumbnails_Cleared);
		}

		#region Thumbnails
		private void Thumbnails_Changed(object sender, EventArgs e)
		{
			ShowThumbnails();
		}

		private void Thumbnails_Cleared()
		{
			ShowThumbnails();
		}

		/// <summary>
		/// Makes the shown thumbnails those of the collection, in its order, and lays them out.
		/// </summary>
		private void ShowThumbnails()
		{
			foreach (RALVONOThumbnail thumb in m_Shown.ToArray())
			{
				if (m_Thumbnails.IndexOf(thumb) < 0)
				{
					thumb.SelectItemEventHandler -= new EventHandler(Thumb_Select);
					thumb.UnSelectItemEventHandler -= new EventHandler(Thumb_Select);
					thumb.DoubleClick -= new EventHandler(Thumb_DoubleClick);
					this.Controls.Remove(thumb);
					m_Shown.Remove(thumb);
				}
			}
			for (int i = 0; i < m_Thumbnails.Count; i++)
			{
				RALVONOThumbnail thumb = m_Thumbnails[i];
				if (!m_Shown.Contains(thumb))
				{
					thumb.SelectItemEventHandler += new EventHandler(Thumb_Select);
					thumb.UnSelectItemEventHandler += new EventHandler(Thumb_Select);
					thumb.DoubleClick += new EventHandler(Thumb_DoubleClick);
					thumb.ThumbOwner = this;
					this.Controls.Add(thumb);
					m_Shown.Add(thumb);
				}
				thumb.Index = i;
				SizeThumbnail(thumb);
			}
			if (m_nSelectedIndex >= m_Thumbnails.Count)
				m_nSelectedIndex = -1;
			LayoutThumbnails();
		}

		private void SizeThumbnail(RALVONOThumbnail thumb)
		{
			thumb.SizeType = m_SizeType;
			if (m_SizeType == ThumbnailSize.Sizable)
			{
				thumb.ImageWidth = m_nImageWidth;
				thumb.ImageHeight = m_nImageHeight;
			}
		}

		private void LayoutThumbnails()
		{
			Point scroll = this.AutoScrollPosition;
			int x = Gap, y = Gap, nRowHeight = 0;
			foreach (RALVONOThumbnail thumb in m_Shown)
			{
				if (m_Appearance == EnumAppearance.Horizontal && x > Gap && x + thumb.Width > this.ClientSize.Width)
				{
					x = Gap;
					y += nRowHeight + Gap;
					nRowHeight = 0;
				}
				thumb.Location = new Point(x + scroll.X, y + scroll.Y);
				if (m_Appearance == EnumAppearance.Horizontal)
				{
					x += thumb.Width + Gap;
					nRowHeight = Math.Max(nRowHeight, thumb.Height);
				}
				else
				{
					y += thumb.Height + Gap;
				}
			}
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			LayoutThumbnails();
		}

		/// <summary>
		/// A thumbnail was clicked (it toggles itself): the selection follows SelectionMode.
		/// </summary>
		private void Thumb_Select(object sender, EventArgs e)
		{
			RALVONOThumbnail thumb = (RALVONOThumbnail)sender;
			if (m_SelectionMode == EnumGallerySelectionMode.None)
			{
				thumb.Selected = false;
				return;
			}
			if (thumb.Selected)
				Select(thumb.Index, m_SelectionMode == EnumGallerySelectionMode.MultiSelect);
			else if (thumb.Index == m_nSelectedIndex)
				m_nSelectedIndex = -1;
			if (SelectionChangedEventHandler != null)
				SelectionChangedEventHandler(this, EventArgs.Empty);
		}

		private void Thumb_DoubleClick(object sender, EventArgs e)
		{
			RALVONOThumbnail thumb = (RALVONOThumbnail)sender;
			// The double click keeps the thumbnail selected, though its first click toggles it.
			if (!thumb.Selected && m_SelectionMode != EnumGallerySelectionMode.None)
				Select(thumb.Index, m_SelectionMode == EnumGallerySelectionMode.MultiSelect);
			if (DoubleClickEventHandler != null)
				DoubleClickEventHandler(this, EventArgs.Empty);
		}

		/// <summary>Selects the thumbnail at the index; bKeepOthers keeps the others selected.</summary>
		private void Select(int nIndex, bool bKeepOthers)
		{
			for (int i = 0; i < m_Thumbnails.Count; i++)
			{
				if (i == nIndex)
					m_Thumbnails[i].Selected = true;
				else if (!bKeepOthers)
					m_Thumbnails[i].Selected = false;
			}
			m_nSelectedIndex = nIndex >= 0 && nIndex < m_Thumbnails.Count ? nIndex : -1;
		}
		#endregion

		#region Properties
		/// <summary>The thumbnails shown.</summary>
		[Browsable(false)]
		public ThumbnailCollection Thumbnails
		{
			get { return m_Thumbnails; }
		}

		/// <summary>The selected thumbnail (the last one clicked); -1 for none.</summary>
		[Category("Behavior"), DefaultValue(-1)]
		public int SelectedIndex
		{
			get { return m_nSelectedIndex; }
			set
			{
				Select(value, false);
				if (SelectionChangedEventHandler != null)
					SelectionChangedEventHandler(this, EventArgs.Empty);
			}
		}

		/// <summary>The selected thumbnail; null for none.</summary>
		[Browsable(false), DefaultValue(null)]
		public RALVONOThumbnail SelectedItem
		{
			get { return m_nSelectedIndex >= 0 ? m_Thumbnails[m_nSelectedIndex] : null; }
			set { SelectedIndex = value != null ? m_Thumbnails.IndexOf(value) : -1; }
		}

		[Category("Behavior")]
		public EnumGallerySelectionMode SelectionMode
		{
			get { return m_SelectionMode; }
			set { m_SelectionMode = value; }
		}

		/// <summary>Horizontal lays the thumbnails out in rows, Vertical in one column.</summary>
		[Category("Appearance")]
		public EnumAppearance Appearance
		{
			get { return m_Appearance; }
			set { m_Appearance = value; LayoutThumbnails(); }
		}

		/// <summary>The size of the thumbnails.</summary>
		[Category("Appearance")]
		public ThumbnailSize SizeType
		{
			get { return m_SizeType; }
			set { m_SizeType = value; ShowThumbnails(); }
		}

		/// <summary>The width of the images of Sizable thumbnails.</summary>
		[Category("Appearance"), DefaultValue(100)]
		public int ImageWidth
		{
			get { return m_nImageWidth; }
			set { m_nImageWidth = value; ShowThumbnails(); }
		}

		/// <summary>The height of the images of Sizable thumbnails.</summary>
		[Category("Appearance"), DefaultValue(100)]
		public int ImageHeight
		{
			get { return m_nImageHeight; }
			set { m_nImageHeight = value; ShowThumbnails(); }
		}
		#endregion
	}
}
