/*
 * A panel showing one image scaled to fit with its aspect ratio kept, a text description below it,
 * and a dotted selection border, all drawn into the base class's double buffer. SetBitMap replaces
 * the bitmap filter, records the image's natural size, computes the fitted rectangle, renders the
 * image, and then renders the description beneath it. Rescale repeats that layout for the current
 * client size with the stored filter, or clears the buffer when FrameNumber is -1. ClientSize is
 * clamped to minimums derived from the static margin. The description's measured height feeds into
 * the next layout.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

using TaldeVel;
using ImageProcessing;
using SoftwarePatterns;
using VelmeTro.General;
using VelmeTro.GUI;

namespace LASLife.Viewer
{

	/// <summary>
	/// Summary description for ThumbNailView.
	/// </summary>
	internal class ThumbNailView : RALVONOPanel
	{
        
		/// <summary>
		/// The margin is static, so setting Margin changes the layout of every thumbnail.
		/// </summary>
		private static int m_margin  = 5;
        /// <summary>
        /// The minimums are computed once per instance, at construction, from the margin at that
        /// time. With a margin of 5 they are 30 wide and 60 high.
        /// </summary>
        private  int m_minWidth  = m_margin*2 +20;
        private  int m_minHeight = m_margin*2 +50;
        private  int m_textRegionHeight = 20;
		private bool m_selected = false;
		private string m_description = string.Empty;
        private System.Drawing.Point m_descriptionOffset;
        /// <summary>
        /// This starts empty, so the first layout reserves no height for the text.
        /// RenderDescription updates it.
        /// </summary>
        private Size m_textSize = Size.Empty;
		private ImageProcessing.BitmapFilter m_BitmapFilter;
		private System.Drawing.Point m_imageOffset = new System.Drawing.Point(0,0);
        private Rectangle m_imageRectangle;
        private Size m_naturalSize = Size.Empty; // original image size
        /// <summary>
        /// This holds the last scale factor that GetScaledImageRectangle chose, not a
        /// width-to-height ratio.
        /// </summary>
        private double m_aspectRatio = 1.0;

		private int m_frameNumber = 0;

        private int m_imageID = 0;

        private ThumbNailView()
        {
          ClientSize = new Size(150,150);
          Init();
        }
		public ThumbNailView(Size controlSize, ViewerControl.SubjectNode viewerSubject)
		{
          // The assignment goes through the clamping ClientSize before Init runs, so the offsets
          // in Init use the clamped size.
          ClientSize = controlSize;
          Init();
		}

        private void Init()
        {
          SelectionColor = LMSColor.White;
          TextColor      = LMSColor.White;
          m_BitmapFilter = new BitmapFilter();

          m_imageOffset       = new System.Drawing.Point(m_margin, m_margin);
          // The initial description sits in a fixed 20-pixel strip at the bottom. Each render
          // overwrites this position with one placed just below the image.
          m_descriptionOffset = new System.Drawing.Point(m_margin, ClientSize.Height - m_textRegionHeight);
          m_imageRectangle    = new Rectangle(m_imageOffset.X, m_imageOffset.Y, ClientSize.Width-2*m_margin, ClientSize.Height - m_textRegionHeight);
        }
        
        public int ImageID
        {
          get { return m_imageID;}
          set
          {
            m_imageID = value;
          }
        }
        /// <summary>
        /// get/set margin of the thumbnail view around image
        /// </summary>
        public static int Margin
        {
          get { return m_margin;}
          set {m_margin = value;}
        }
        /// <summary>
        /// get/sets image name
        /// </summary>
        public string Description
        {
          get {return m_description; }
          set {m_description = value; }
        }
        /// <summary>
        /// get/sets the image frame number the thumbnail represents.
        /// </summary>
        public int FrameNumber
        {
            get { return m_frameNumber; }
            set { m_frameNumber = value; }
        }

        private Color m_ColorSelection;
        private Color SelectionColor
        {
          get { return m_ColorSelection; }
          set { m_ColorSelection = value; }
        }
          
		private Color m_ColorTextSelection;
		private Color TextColor
		{
			get { return m_ColorTextSelection; }
			set { m_ColorTextSelection = value; }
		}
		/// <summary>
		/// marks thumbnail selected
		/// </summary>
		public bool Selected
		{
			get { return m_selected; }
			set 
			{
				m_selected = value;
				// Deselecting redraws the same border in BackColor, which paints over the dotted
				// line left by an earlier selection.
				System.Drawing.Color borderColor = m_selected ? SelectionColor : BackColor;

                try
                {
                    using (System.Drawing.Graphics graphics = m_DoubleBuffer.GetBufferGraphicsDevice(this.BackColor, this.ClientSize, false))
                    {
                        using (Pen myPen = new Pen(borderColor, 1.0f))
                        {
                            myPen.DashStyle = DashStyle.Dot;
                            // The border is inset by half the margin on each side, using integer
                            // division. Example: margin 5 gives an offset of 2 and a size reduced
                            // by 5.
                            Rectangle r = new Rectangle(Margin / 2, Margin / 2, base.ClientRectangle.Width - Margin, base.ClientRectangle.Height - Margin);
                            graphics.DrawRectangle(myPen, r);
                        }

                    }
                }
                catch (System.InvalidOperationException invalid)
                {
                    // The exception is only traced, so m_selected keeps its new value even if the
                    // border could not be drawn.
                    DebugSystem.Trace(invalid.ToString());
                }
			}
		}

		#region overrides
        /// <summary>
        /// This property hides the base ClientSize instead of overriding it, so the clamp applies
        /// only to calls made through this type. If either dimension is too small, both are reset
        /// to the minimums. Example: with margin 5, 100x40 becomes 30x60, even though 100 alone was
        /// wide enough.
        /// </summary>
        public Size ClientSize
        {
          get { return base.ClientSize; }
          set
          {
            if ((value.Width < m_minWidth) || (value.Height < m_minHeight))
              base.ClientSize = new Size(m_minWidth,m_minHeight);
            else
              base.ClientSize = value;
          }
        }

		/// <summary>
		/// Cleans up the thumbnail view by cleareing its bitmap
		/// </summary>
		public void ClearBitmap()
		{
            // The graphics device is obtained and disposed without drawing anything, unlike
            // RenderDescription, which passes false.
            using (System.Drawing.Graphics graphics = m_DoubleBuffer.GetBufferGraphicsDevice(this.BackColor, this.Size, true))
            {
    		}
		}
		/// <summary>
		/// dispose resources
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(m_BitmapFilter != null)
			{
				m_BitmapFilter.Dispose();
			}
			base.Dispose (disposing);
		}
        /// <summary>
        /// recalculate the rendered bitmaps according to the client size.
        /// </summary>
        public void Rescale()
        {
          // This offset is kept only when the buffer is cleared; the render branch replaces it
          // with a position below the image.
          m_descriptionOffset = new System.Drawing.Point(m_margin, ClientSize.Height -m_textRegionHeight -Margin);

          // get unity size that fits without hole within new window size
          m_imageRectangle = GetScaledImageRectangle();
          if (FrameNumber != -1)
          {
            // This relies on m_naturalSize and the filter from the last SetBitMap call, with the
            // source taken from the origin.
            m_BitmapFilter.RenderBitmap(new Rectangle(new Point(0,0),m_naturalSize), m_DoubleBuffer.GetBufferBitmap(ClientSize), m_imageRectangle);
            m_descriptionOffset = new System.Drawing.Point(m_imageRectangle.Left,m_imageRectangle.Bottom +m_margin);
            RenderDescription();
          }
          else
            ClearBitmap();
        }

        /// <summary>
        /// Renders input image into control client rectangle
        /// </summary>
        /// <param name="image">Source image of the thumbnail</param>
		public void SetBitMap(IImage image)
        {
              // A fresh filter is made on every call, so settings from an earlier call, such as a
              // channel mask, do not carry over.
              m_BitmapFilter.Dispose();
              m_BitmapFilter = new BitmapFilter();
              m_BitmapFilter.InputImage = image;
              m_naturalSize = image.FrameRectangle.Size;

              // get unity size that fits without hole within new window size
              m_imageRectangle = GetScaledImageRectangle();
              m_BitmapFilter.RenderBitmap(image.FrameRectangle, m_DoubleBuffer.GetBufferBitmap(ClientSize), m_imageRectangle);
              m_descriptionOffset = new System.Drawing.Point(m_imageRectangle.Left,m_imageRectangle.Bottom +m_margin);
              RenderDescription();
        }
        public void SetBitMap(IImage image, uint channelBitMask)
        {
            m_BitmapFilter.Dispose();
            m_BitmapFilter = new BitmapFilter();
            m_BitmapFilter.InputImage = image;
            // The parameter set is read, given the channel mask, and assigned back to the filter
            // before any rendering.
            BitmapFilter.ParameterSet parameters = m_BitmapFilter.Parameters;
            parameters.ChannelBitMask = channelBitMask;
            m_BitmapFilter.Parameters = parameters;
            m_naturalSize = image.FrameRectangle.Size;

            // get unity size that fits without hole within new window size
            m_imageRectangle = GetScaledImageRectangle();
            m_BitmapFilter.RenderBitmap(image.FrameRectangle, m_DoubleBuffer.GetBufferBitmap(ClientSize), m_imageRectangle);
            m_descriptionOffset = new System.Drawing.Point(m_imageRectangle.Left, m_imageRectangle.Bottom + m_margin);
            RenderDescription();
        }

        public System.Drawing.Bitmap GetBitMap()
        {
            return m_DoubleBuffer.GetBufferBitmap(ClientSize);
        }

        /// <summary>
        /// determines the client rendering rectangle that keps the image ratio
        /// </summary>
        /// <returns>rectangle representing the client rectangle to be rendered</returns>
        private Rectangle GetScaledImageRectangle()
        {
            Rectangle ret;
            // Both scales are computed and the smaller one is kept, so the image fits the inner
            // area. Example: client 150x150, margin 5 and text height 13 leave 140x127. A 512x256
            // image gives scales 0.273 and 0.496, so the result is (5, 5, 140, 70).
            if (m_naturalSize.Width >= 1 && m_naturalSize.Height >= 1)
            {
              int innerWidth = ClientSize.Width - Margin*2;
              int innerHeight = ClientSize.Height - Margin*2 - m_textSize.Height;
              double widthScale  = ((double)innerWidth) / m_naturalSize.Width;
              double heightScale = ((double)innerHeight) / m_naturalSize.Height;
              m_aspectRatio = Math.Min(widthScale,heightScale);
              ret = new System.Drawing.Rectangle(Margin, Margin, (int)(m_naturalSize.Width*m_aspectRatio), (int) (m_naturalSize.Height*m_aspectRatio));
            }
            else
              ret = new System.Drawing.Rectangle(Margin, Margin, ClientSize.Width-Margin*2, ClientSize.Height-Margin*2 - m_textSize.Height);
            return ret;
        }
        

        /// <summary>
        /// renders the description underneath the thumbnail
        /// </summary>
        private void RenderDescription()
        {
          using (System.Drawing.Graphics graphics = m_DoubleBuffer.GetBufferGraphicsDevice(this.BackColor, this.Size, false))
          {
            graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            graphics.TextContrast = 0;
            // The text is measured only after the layout has run, so the layout that follows a
            // change to the description still uses the previous text height.
            m_textSize = graphics.MeasureString(m_description, this.Font).ToSize();
            using (System.Drawing.SolidBrush str = new System.Drawing.SolidBrush(this.TextColor))
            {
              graphics.DrawString(m_description, this.Font, str, m_descriptionOffset);
            }
          }
        }
		#endregion
	}
}
