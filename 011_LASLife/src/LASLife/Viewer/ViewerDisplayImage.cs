/*
 * Displays an image through a two-stage pipeline. The input image passes through a filter chain
 * made of a pixel-shift filter plus an optional external filter. The chain's output feeds a bitmap
 * filter, which renders it into a double buffer, scaled by the virtual size and clipped to the
 * visible rectangle. Decorators then paint over the buffer before it is copied to the screen.
 * Assigning the input image runs the chain, while channel masks, LUTs and scatterplot settings go
 * into the bitmap filter's parameter set. The virtual and visible rectangles, each raising its own
 * change event, define zoom and scroll position.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

using ImageProcessing;
using TaldeVel;
using SoftwarePatterns;
using HWServerConnection;
using CommonDataStructures;
using CommonDataStructures.LUTs;


namespace LASLife.Viewer
{
    public class ViewerDisplayImage : ViewerDisplay, IViewerSnapshootable
    {
        private static int m_DisplayCounter = 0;
        /// <summary>
        /// A shared counter gives each display a distinct debug ID in construction order: the first
        /// gets 0, the next 1, and so on.
        /// </summary>
        private int m_DisplayDebugID = m_DisplayCounter++;

        // member variables
        protected uint m_ChannelBitMask;
        /// <summary>
        /// Final stage that turns the filtered image into pixels, using the channel masks, LUT and
        /// scatterplot settings held in its parameter set.
        /// </summary>
        protected BitmapFilter m_BitmapFilter = new BitmapFilter();
        /// <summary>
        /// Image-to-image stage; its output becomes the bitmap filter's input and is also published
        /// through OutputImage.
        /// </summary>
        private ImageToImageFilterChain m_FilterChain;
        private ImageToImageFilter m_ExternalFilter;
        private IImage m_InputImage;
        /// <summary>
        /// The virtual rectangle spans the whole scaled image, and the visible rectangle is the
        /// part of it shown in the control, in the same coordinates.
        /// </summary>
        private Rectangle m_VirtualRectangle = Rectangle.Empty;
        private Rectangle m_VisibleRectangle = Rectangle.Empty;
        private DMImage m_OutputImage;
        private LUT m_ExternalLUT;
        protected EDisplayFlags m_DisplayFlags;
        
        public event VirtualRectChangedHandler VirtualRectChanged;
        public event VisibleRectChangedHandler VisibleRectChanged;

        private static bool m_bDeactivateUpdate = false;

        /// <summary>
        /// While set, no image display takes up new image data: each keeps the picture it shows
        /// until the flag is cleared and its next input image or frame arrives.
        /// </summary>
        public static bool DeactivateUpdate
        {
            get { return m_bDeactivateUpdate; }
            set { m_bDeactivateUpdate = value; }
        }


        public ViewerDisplayImage(EDisplayFlags displayFlags)
        {
            m_DisplayFlags = displayFlags;

            // The chain always starts with a PixelShiftFilter, and the ExternalFilter setter
            // appends any external filter after it. Any parameter change inside the chain
            // refilters and repaints through OnFilterParametersChanged.
            m_FilterChain = new ImageToImageFilterChain(new PixelShiftFilter());
            m_FilterChain.ParametersChanged += OnFilterParametersChanged;

            if ((m_DisplayFlags & EDisplayFlags.epGrayscale) != 0)
            {
                // Grayscale displays start with the repository's Gray LUT; a later ExternalLUT
                // assignment replaces it.
                ExternalLUT = LUTRepository.Instance.GetLUT("Gray");
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Unhooks the chain's event on both dispose paths, so parameter changes no longer
            // reach this control.
            m_FilterChain.ParametersChanged -= OnFilterParametersChanged;
            base.Dispose(disposing);
        }

        public int DisplayDebugID
        {
            get { return m_DisplayDebugID; }
        }

        public virtual uint ChannelBitMask
        {
            get { return m_ChannelBitMask; }
            set
            {
                m_ChannelBitMask = value;
                // Every bitmap-filter setting follows the same pattern: read the parameter set,
                // change one field, then assign the set back through Parameters so the filter
                // receives it. Unlike the scatterplot setters, this one does not repaint.
                BitmapFilter.ParameterSet p = m_BitmapFilter.Parameters;
                p.ChannelBitMask = m_ChannelBitMask;
                m_BitmapFilter.Parameters = p;
            }
        }

        public virtual uint ScatterplotChannelBitMask
        {
            set
            {
                BitmapFilter.ParameterSet p = m_BitmapFilter.Parameters;
                p.ScatterplotChannelBitMask = value;
                m_BitmapFilter.Parameters = p;
            }
        }

        public virtual IImage OutputImage
        {
            get { return m_OutputImage; }
            set
            {
                // A SubImage is unwrapped to its parent, so the stored output is always a DMImage
                // or null; any other IImage type is stored as null.
                if (value is SubImage)
                    m_OutputImage = (value as SubImage).Parent;
                else
                    m_OutputImage = value as DMImage;
            }
        }

        public ImageToImageFilter ExternalFilter
        {
            get { return m_ExternalFilter; }
            set
            {
                // Reassigning the same instance does nothing. Otherwise the old filter leaves the
                // chain before the new one joins, so the chain holds at most one external filter;
                // assigning null only removes the current one.
                if (m_ExternalFilter != value)
                {
                    if (m_ExternalFilter != null)
                    {
                        // remove old filter
                        m_FilterChain.RemoveFilter(m_ExternalFilter);
                        m_ExternalFilter = null;
                    }

                    // only if new filter is different from NULL
                    if (value != null)
                    {
                        m_ExternalFilter = value;
                        m_FilterChain.AddFilter(m_ExternalFilter);
                    }
                }
            }
        }

        public LUT ExternalLUT
        {
            get { return m_ExternalLUT; }
            set
            {
                // Only a different LUT touches the parameter set.
                if (m_ExternalLUT != value)
                {
                    m_ExternalLUT = value;
                    BitmapFilter.ParameterSet p = m_BitmapFilter.Parameters;
                    p.ExternalLUT = m_ExternalLUT;
                    m_BitmapFilter.Parameters = p;
                }
            }
        }

        public IImage InputImage
        {
            set
            {
                m_InputImage = value;
                // Every assignment refilters at once, even when the same image is assigned again;
                // in that case the chain only updates its existing output.
                RefilterInputImage();
            }
            get { return m_InputImage; }
        }

        public byte[,] ScatterplotMatrix
        {
            set
            {
                BitmapFilter.ParameterSet p = m_BitmapFilter.Parameters;
                p.ScatterplotMatrix = value;
                m_BitmapFilter.Parameters = p;

                // Invalidate followed by Update forces an immediate repaint, so the new matrix is
                // on screen before the setter returns.
                Invalidate();
                Update();
            }
        }

        public EScatterplotLookupMode ColocDisplayMode
        {
            set
            {
                BitmapFilter.ParameterSet p = m_BitmapFilter.Parameters;
                p.ScatterplotLookupMode = value;
                m_BitmapFilter.Parameters = p;
                Invalidate();
                Update();
            }
        }

        public EDisplayFlags DisplayFlags
        {
            get { return m_DisplayFlags; }
            set { m_DisplayFlags = value; }
        }

        public virtual void RefilterInputImage()
        {
            // While updates are deactivated the chain keeps its previous input and output, so the
            // displayed picture stays frozen.
            if (m_bDeactivateUpdate)
                return;
            try
            {
                if (m_InputImage != null)
                {
                    // A different image instance makes the chain regenerate its output from
                    // scratch, while the same instance, e.g. after its pixels changed, only
                    // updates the existing output.
                    if (m_FilterChain.InputImage != m_InputImage)
                    {
                        m_FilterChain.InputImage = m_InputImage;
                        m_FilterChain.GenerateOutputData();
                    }
                    else
                    {
                        m_FilterChain.UpdateOutputData();
                    }

                    m_BitmapFilter.InputImage = m_FilterChain.OutputImage;
                    // Goes through the virtual OutputImage setter, which derived displays override
                    // to publish the output.
                    OutputImage = m_FilterChain.OutputImage;

                    if (m_BitmapFilter.InputImage != null)
                    {
                        Size currSize = m_BitmapFilter.InputImage.FrameRectangle.Size;
                        // The natural-size event fires only when the frame size differs from the
                        // last one seen, e.g. 512x512 to 1024x1024, not on every new frame.
                        if (currSize != m_NaturalSize)
                        {
                            m_NaturalSize = currSize;
                            FireNaturalSizeChangedEvent(currSize);
                        }
                    }
                }
                else
                {
                    // Clearing the bitmap filter's input makes OnPaint clear the buffer and makes
                    // the render methods return early.
                    m_FilterChain.InputImage = null;
                    m_BitmapFilter.InputImage = null;
                }
            }
            catch (Exception e)
            {
                DebugTracer d = new DebugTracer();
                d.Write(e);
                d.Trace();
            }
        }


        public Rectangle VirtualRectangle
        {
            get { return m_VirtualRectangle; }
            set
            {
                // Only a real change raises VirtualRectChanged and repaints; assigning an equal
                // rectangle does nothing.
                if (m_VirtualRectangle != value)
                {
                    m_VirtualRectangle = value;

                    if (VirtualRectChanged != null)
                        VirtualRectChanged(this, m_VirtualRectangle);

                    Invalidate();
                    Update();
                }
            }
        }

        public Size VirtualSize
        {
            get { return m_VirtualRectangle.Size; }
            set
            {
                if (m_VirtualRectangle.Size != value)
                {
                    m_VirtualRectangle.Size = value;

                    if (VirtualRectChanged != null)
                        VirtualRectChanged(this, m_VirtualRectangle);

                    Invalidate();
                    Update();
                }
            }
        }

        public Rectangle VisibleRectangle
        {
            get { return m_VisibleRectangle; }
            set
            {
                if (m_VisibleRectangle != value)
                {
                    m_VisibleRectangle = value;

                    // The control is resized to the visible size, so the visible rectangle's size
                    // doubles as the control size while its position selects the scroll offset.
                    if (Size != m_VisibleRectangle.Size)
                        Size = m_VisibleRectangle.Size;

                    if (VisibleRectChanged != null)
                        VisibleRectChanged(this, m_VisibleRectangle);

                    Invalidate();
                    Update();
                }
            }
        }

        public Size VisibleSize
        {
            get { return m_VisibleRectangle.Size; }
            set
            {
                if (m_VisibleRectangle.Size != value)
                {
                    m_VisibleRectangle.Size = value;

                    if (Size != m_VisibleRectangle.Size)
                        Size = m_VisibleRectangle.Size;

                    if (VisibleRectChanged != null)
                        VisibleRectChanged(this, m_VisibleRectangle);

                    Invalidate();
                    Update();
                }
            }
        }

        /// <summary>
        /// Renders the whole frame of the current filtered image.
        /// </summary>
        public void RenderOutputImage(System.Drawing.Graphics grfx)
        {
            if (m_BitmapFilter.InputImage == null) return;
            RenderOutputImageRegion(m_BitmapFilter.InputImage.FrameRectangle, grfx);
        }

        /// <summary>
        /// Renders a band of rows into a Graphics created for this control. StartY only selects the
        /// path: when it is not below EndY, the full frame height is rendered first. After that,
        /// rows from 0 up to EndY are always rendered, with one row added when EndY is the frame's
        /// Bottom minus 1; e.g. a frame at Y 0 with height 512 and EndY 511 gives a height of 512.
        /// </summary>
        public void RenderOutputImageRegion(UInt32 StartY, UInt32 EndY)
        {
            if (m_BitmapFilter.InputImage == null) return;
            Graphics grfx = CreateGraphics();

            Rectangle imageRect = m_BitmapFilter.InputImage.FrameRectangle;
            int imageHeight = imageRect.Bottom;

            int start_y = (int)StartY;
            int end_y = (int)EndY;
            if (start_y >= end_y)
            {
                start_y = 0;
                imageRect.Y = 0;
                imageRect.Height = m_BitmapFilter.InputImage.FrameRectangle.Height - start_y;
                RenderOutputImageRegion(imageRect, grfx);
                start_y = 0;
            }

            imageRect.Y = 0;
            imageRect.Height = end_y;

            // for the last pixel row of the image, make sure to include the last pixel
            if (end_y == (imageHeight - 1))
                imageRect.Height += 1;

            RenderOutputImageRegion(imageRect, grfx);
            // The Graphics created above belongs to this method and is disposed after both passes.
            grfx.Dispose();
        }

        // transformation from output image to bitmap image
        public void RenderOutputImageRegion(Rectangle srcRectangle, Graphics grfx)
        {
            if (m_BitmapFilter.InputImage == null) return;

            try
            {
                Rectangle full_src_rect = m_BitmapFilter.InputImage.FrameRectangle;
                // Requests outside the frame are clipped to it, and an empty intersection renders
                // nothing.
                Rectangle src_rect = Rectangle.Intersect(srcRectangle, full_src_rect);

                if (src_rect.Height > 0 && src_rect.Width > 0)
                {
                    // scale from image to display
                    Rectangle dst_rect_full = ClientRectangle;
                    // Uniform scale from frame pixels to virtual pixels; taking the smaller axis
                    // ratio keeps the aspect ratio. E.g. a 512x512 frame with virtual size
                    // 1024x768 gives ratios 2 and 1.5, so 1.5 is used, and source (100,200,50,40)
                    // maps to destination X 150, Y 300, width (int)(75-1)=74 and height
                    // (int)(60-1)=59.
                    double scalef_x = (double)(VirtualSize.Width / (double)full_src_rect.Width);
                    double scalef_y = (double)(VirtualSize.Height / (double)full_src_rect.Height);
                    double scalef_xy = Math.Min(scalef_x, scalef_y);
                    double abs_x = scalef_xy * src_rect.X;
                    double abs_y = scalef_xy * src_rect.Y;
                    dst_rect_full.X = (int)(abs_x + 0.5);
                    dst_rect_full.Y = (int)(abs_y + 0.5);
                    dst_rect_full.Width = (int)(scalef_xy * src_rect.Width - 1);
                    dst_rect_full.Height = (int)(scalef_xy * src_rect.Height - 1);


                    // intersect against current visible rect
                    Rectangle bRectVisible = Rectangle.Intersect(dst_rect_full, VisibleRectangle);
                    // Only regions that overlap the visible part of the virtual image are
                    // rendered.
                    if (bRectVisible.Height > 0 && bRectVisible.Width > 0)
                    {

                        double OffsetX = 0.0;  // new src offset
                        double OffsetY = 0.0;  // new src offset

                        // When the region is only partly visible, or the control is shorter than
                        // the frame, the source is cut down to what the visible rectangle covers.
                        // The destination is then moved into visible-rectangle coordinates.
                        if (bRectVisible != dst_rect_full ||
                            ClientRectangle.Height < full_src_rect.Height)
                        {
                            // The visible rectangle is divided by the scale to get source pixels.
                            // With scale 1.5 and visible X 301, the source starts at 200.667,
                            // which gives integer X 200 and a sub-pixel OffsetX of 0.667 passed on
                            // to RenderBitmap.
                            Rectangle srcRectPartial = VisibleRectangle;

                            // (absolute-)pixel positions in src rectangle
                            double pixVisX = srcRectPartial.X / scalef_xy;
                            double pixVisY = srcRectPartial.Y / scalef_xy;
                            double pixVisW = srcRectPartial.Width / scalef_xy;
                            double pixVisH = srcRectPartial.Height / scalef_xy;

                            // clamp to source rectangle size
                            if (pixVisX + pixVisW > full_src_rect.Width)
                                pixVisW = full_src_rect.Width - pixVisX;
                            if (pixVisY + pixVisH > full_src_rect.Height)
                                pixVisH = full_src_rect.Height - pixVisY;

                            srcRectPartial.X = (int)pixVisX;
                            srcRectPartial.Y = (int)pixVisY;

                            // new src offset
                            OffsetX = pixVisX - srcRectPartial.X;
                            OffsetY = pixVisY - srcRectPartial.Y;

                            // Two extra source pixels cover the partial pixels lost when the
                            // origin and size are truncated; the intersection below trims any
                            // excess back to the requested region.
                            srcRectPartial.Width = (int)(pixVisW + 2);
                            srcRectPartial.Height = (int)(pixVisH + 2);

                            src_rect.Intersect(srcRectPartial);

                            // update visible rect
                            bRectVisible.X = bRectVisible.X - VisibleRectangle.X;
                            bRectVisible.Y = bRectVisible.Y - VisibleRectangle.Y;

                        }

                        if (src_rect.Width > 0 && src_rect.Height > 0)
                        {
                            // With an external filter present, the chain refreshes only this
                            // region before rendering.
                            if (m_ExternalFilter != null)
                                m_FilterChain.UpdateOutputDataRegion(src_rect);

                            // Re-links the bitmap filter if the chain's output object has changed
                            // since the last refilter.
                            if (m_BitmapFilter.InputImage != m_FilterChain.OutputImage)
                                m_BitmapFilter.InputImage = m_FilterChain.OutputImage;

                            // The buffer bitmap is sized to the visible rectangle. The inverse
                            // scale gives source pixels per display pixel, and the offsets shift
                            // sampling by the sub-pixel remainder.
                            m_BitmapFilter.RenderBitmap(src_rect, m_DoubleBuffer.GetBufferBitmap(VisibleRectangle.Size),
                                                        bRectVisible, 1.0 / scalef_xy, 1.0 / scalef_xy, OffsetX, OffsetY);
                            // Decorators draw onto the buffer after the image, so overlays such as
                            // ROI outlines appear on top; only then is the rectangle copied to the
                            // target Graphics.
                            FireDecoratorPaintEvent(m_DoubleBuffer.GetBufferGraphicsDevice(Color.Black, VisibleRectangle.Size, false));
                            m_DoubleBuffer.PaintBufferRect(grfx, bRectVisible);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                DebugTracer d = new DebugTracer();
                d.Write(e);
                d.Trace();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // redraw background
            base.OnPaint(e);

            try
            {
                System.Drawing.Graphics grfx = e.Graphics;

                if (m_BitmapFilter.InputImage != null)
                {
                    RenderOutputImage(grfx);
                }
                else
                {
                    // With no image, the buffer is cleared and painted without scaling.
                    m_DoubleBuffer.ClearBuffer();
                    m_DoubleBuffer.PaintBufferUnscaled(grfx, 0, 0);
                }

            }
            catch (Exception Ex)
            {
                DebugTracer dt = new DebugTracer();
                dt.Write(Ex);
                dt.Trace();
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            // Without zoom, the visible and virtual sizes follow the control size so the whole
            // image fits the control; with zoom enabled both are left unchanged here.
            if ((m_DisplayFlags & EDisplayFlags.eZoomEnabled) == 0)
            {
                VisibleSize = Size;
                VirtualSize = Size;
            }
        }

        /// <summary>
        /// A chain parameter change recomputes the output from the current input, then repaints at
        /// once.
        /// </summary>
        private void OnFilterParametersChanged(object sender)
        {
            RefilterInputImage();
            Invalidate();
            Update();
        }

        public System.Drawing.Bitmap Snapshot()
        {
            // Returns the double buffer's bitmap at the visible size, i.e. the last rendered image
            // together with its decorations.
            return m_DoubleBuffer.GetBufferBitmap(VisibleRectangle.Size);
        }

    }
}
