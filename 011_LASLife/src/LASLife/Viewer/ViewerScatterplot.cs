/*
 * Draws a two-channel scatterplot in a child display, with a LUT colour bar and an axis scale for
 * each channel in margins to its left and below it. The child display renders through a private
 * ScatterplotFilter. That filter's channel pair follows the shared active channels, and its run
 * table follows the first colocalization ROI. A second filter supplied by the caller receives the
 * first scatterplot ROI as ScatTable, and its resulting matrix is published to the shared
 * multi-viewer subject. One observer watches the display subject, the scatterplot ROI set and the
 * frame index; a second observer watches only the colocalization ROI set. The natural size
 * reported upward is the child display's natural size plus both margins.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;

using VelmeTro.Drawing;



using ChartControl;
using VelmeTro.GUI;
using LASLife.Process;
using CommonDataStructures.ROIs;
using CommonDataStructures.LUTs;
using SoftwarePatterns;
using TaldeVel;
using ImageProcessing;
using LASLife.Viewer.Decorator;
using GUISubject;




namespace LASLife.Viewer

{
	/// <summary>
	/// Summary description for ViewerScatterplot.
	/// </summary>

    public class ViewerScatterplot : LMSBufferedUserControl, IViewerPositionable, IViewerDecoratable, IViewerSnapshootable
    {


        #region Variables
        
        // Left axis and the bottom axis
        private const int m_LeftSpace = 60;
        /// <summary>
        /// The left margin holds channel 1's bar and scale, and the bottom margin holds channel 0's
        /// bar and scale.
        /// </summary>
        private const int m_BottomSpace = 60;

        /// <summary>
        /// Until the child display reports a size, the natural size is just the margins, 60 by 60.
        /// </summary>
        protected System.Drawing.Size m_NaturalSize = new System.Drawing.Size(m_LeftSpace, m_BottomSpace);

        // Child display
        private ViewerDisplayObserverEnabled m_ChildDisplay;

        // Display subject
        private ViewerDisplay.SubjectNode m_DisplaySubject;

        // LUT scales
        private ChartControl.XAxis m_LUTScaleChannel0;
        /// <summary>
        /// Channel 0 runs along the horizontal axis and channel 1 along the vertical one. The LUTs,
        /// descriptions and picture boxes below use the same index pairing.
        /// </summary>
        private ChartControl.YAxis m_LUTScaleChannel1;

        // LUTs and channel descriptions
        private CommonDataStructures.LUTs.LUT m_LUTChannel0;
        private CommonDataStructures.LUTs.LUT m_LUTChannel1;

        /// <summary>
        /// These are set by the last successful UpdateLUTs call. UpdateLUTScales does nothing until
        /// both are non-null.
        /// </summary>
        private TaldeVel.DMChannelDescription m_ChannelDesc0;
        private TaldeVel.DMChannelDescription m_ChannelDesc1;

        // Picture boxes to show the LUTs
        private LMSPictureBox m_PictureBoxLUTChannel0;
        private LMSPictureBox m_PictureBoxLUTChannel1;

        // Initial rectangle shown in the display
        private CommonDataStructures.ROIs.ROISet m_ROISetColoc;

        // Scatterplot ROI
        private CommonDataStructures.ROIs.ROISet m_ROISetScatterplot;

        // Observers
        private IObserver m_Observer;
        /// <summary>
        /// Watches only the colocalization ROI set and drives OnUpdateROIObserver.
        /// </summary>
        private IObserver m_ROIObserver;

        // Scatterplot filter
        private ImageProcessing.ScatterplotFilter m_ScatterplotFilter;

        // Scatterplot filter used in the child display
        // This filter is used to select a specific ROI
        private ImageProcessing.ScatterplotFilter m_ScatterplotFilterForDisplay;
        
        // Decorator used to show crosshair of a specific position in the scatterplot
        private DecoratorColocParameters m_ColocParamsDecorator;

        #endregion

        /// <summary>
        /// The caller keeps the scatterplotFilter it passes in. This control listens to its
        /// parameter changes and reads its input image, output image, parameters and matrix, while
        /// the private filter feeds the child display.
        /// </summary>
        public ViewerScatterplot(ViewerDisplay.SubjectNode displaySubject, ViewerDisplayObserverEnabled childDisplay,
            ImageProcessing.ScatterplotFilter scatterplotFilter)
        {
            // Initialize colors, etc.
            this.BackColor = Color.Black;
            this.SetStyle(ControlStyles.Selectable, true);
            this.UpdateStyles();

            // Initialize variables
            m_ChildDisplay = childDisplay;
            m_DisplaySubject = displaySubject;
            m_ScatterplotFilter = scatterplotFilter;

			m_ScatterplotFilterForDisplay = new ImageProcessing.ScatterplotFilter();
			m_ColocParamsDecorator = new DecoratorColocParameters(m_ChildDisplay);

            // NOTE: ScatterplotFilter can crash if its parameters are separately updated
            //       it seems to only gracefully update with one batch update, so
            //       we commit it to updating the output in this method, and then
            //       supress any further updating of its output with the next call
            //       RefilterInputImage() below.
            ScatterplotFilter.ParameterSet p = m_ScatterplotFilter.Parameters;
            // The channel pair is copied only when it differs, so a private filter that already
            // matches is not reassigned.
            ScatterplotFilter.ParameterSet pForDisp = m_ScatterplotFilterForDisplay.Parameters;
            if (p.Channel0 != pForDisp.Channel0 || p.Channel1 != pForDisp.Channel1)
            {
                pForDisp.Channel0 = p.Channel0;
                pForDisp.Channel1 = p.Channel1;
				m_ScatterplotFilterForDisplay.Parameters = pForDisp;
            }

            // From here on, each parameter change of the caller's filter is forwarded to the
            // crosshair decorator, and the current set is handed over once right away.
            m_ScatterplotFilter.ParametersChanged += new ImageProcessing.Filter.__Delegate_ParametersChanged(OnScatterplotFilterParamsChanged);
            m_ColocParamsDecorator.FilterParams = m_ScatterplotFilter.Parameters;

            // Register child display notification
            m_ChildDisplay.NaturalSizeChanged += new NaturalSizeChangedHandler(OnChildNaturalSizeChanged);

            // Set the scatterplot filter to the child display
            m_ChildDisplay.ExternalFilter = m_ScatterplotFilterForDisplay;
            // Refiltering after ExternalFilter is assigned runs the child display's input through
            // the private filter immediately.
            m_ChildDisplay.RefilterInputImage();


            //
            // Register crosshair decorator
            //
            m_ChildDisplay.EventProxy.RegisterDecoratorWithEventSet(m_ColocParamsDecorator, EDecoratorEventSet.ePainting);
            

            // Retrieve the initial Rectangle
            m_ROISetScatterplot = ROIRepository.Instance.GetROISet(CommonDataStructures.ROIs.ROIRepository.ROISetID_Scatterplot);

            // Get ROIs from the ROIRepository
            m_ROISetColoc = ROIRepository.Instance.GetROISet(CommonDataStructures.ROIs.ROIRepository.ROISetID_Colocalization);

            // Register necessary subject entries for the observer 
            m_Observer = SubjectManager.CreateObserver("ViewerScatterplot");
            m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
            // Registering the whole display subject node means any of its entries can raise
            // OnUpdateObserver, which then tests the specific entries it cares about.
            m_Observer.Register(m_DisplaySubject);
            m_Observer.Register(m_ROISetScatterplot.SubjectEntry);
            m_Observer.Register(ViewerControlMultiple.SubjectNode.Instance.CurrentImageFrameIndex);

            // Observer for ROIs
            m_ROIObserver = SubjectManager.CreateObserver("ModuleQuantifyScatterplotParamsROI");
            m_ROIObserver.UpdateEvent += new ObserverUpdateHandler(OnUpdateROIObserver);
            m_ROIObserver.Register(m_ROISetColoc.SubjectEntry);

            // Initialize LUT scale
            m_LUTScaleChannel0 = new ChartControl.XAxis();
            m_LUTScaleChannel1 = new ChartControl.YAxis();
        
            // Initialize LUT box
            m_PictureBoxLUTChannel0 = new LMSPictureBox();
            m_PictureBoxLUTChannel0.BackColor = System.Drawing.Color.Transparent;
            m_PictureBoxLUTChannel0.SizeMode = PictureBoxSizeMode.Normal;
        
            m_PictureBoxLUTChannel1 = new LMSPictureBox();
            m_PictureBoxLUTChannel1.BackColor = System.Drawing.Color.Transparent;
            m_PictureBoxLUTChannel1.SizeMode = PictureBoxSizeMode.Normal;

            // Add controls
            this.Controls.Add(m_ChildDisplay);

            this.Controls.Add(m_PictureBoxLUTChannel0);
            this.Controls.Add(m_PictureBoxLUTChannel1);

            // Builds the LUTs and bitmaps once. The scales are laid out on the first resize.
            UpdateLUTs();

        }

		#region Cleanup

		/// <summary>
        /// Dispose resources used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Each block nulls its field so a repeated Dispose skips it. The caller's filter is
            // only unsubscribed, not disposed, and the child display is removed from Controls
            // before it is disposed.
            if (m_Observer != null)
            {
                m_Observer.Dispose();
                m_Observer = null;
            }
            if (m_ROIObserver != null)
            {
                m_ROIObserver.UpdateEvent -= new ObserverUpdateHandler(OnUpdateROIObserver);
                m_ROIObserver.Dispose();
                m_ROIObserver = null;
            }
            if (m_ScatterplotFilter != null)
            {
                m_ScatterplotFilter.ParametersChanged -= new ImageProcessing.Filter.__Delegate_ParametersChanged(this.OnScatterplotFilterParamsChanged);
                m_ScatterplotFilter = null;
            }

            if (m_ChildDisplay != null)
            {
                // Unregister child display notification
                m_ChildDisplay.NaturalSizeChanged -= new NaturalSizeChangedHandler(OnChildNaturalSizeChanged);
                this.Controls.Remove(m_ChildDisplay);
                m_ChildDisplay.Dispose();
                m_ChildDisplay = null;
            }

            // The event proxy is created lazily by the EventProxy property, so it may never have
            // been made.
            if (m_EventProxy != null)
            {
                m_EventProxy.Dispose();
                m_EventProxy = null;
            }

            base.Dispose(disposing);
        }
        #endregion

        #region Update methods

        /// <summary>
        /// Converts the first colocalization ROI into pixel runs over the caller filter's input
        /// image and sets them as the private filter's RunTable. An empty set yields an empty run
        /// table. On an exception the trace is written and the previous run table stays in place.
        /// </summary>
        private void OnUpdateROIObserver(object sender, EventArgs e)
        {
            // check if disposed (if user closes project while this method is executing, you would write to disposed object -> Exception)
            if (this.IsDisposed)
                return;

            try
            {
                // New ROI was selected
                PixelRun[] prNew = new PixelRun[0];
                // Only the ROI at index 0 is used; any further ROIs in the set are ignored.
                if (m_ROISetColoc.Count != 0)
                {
                    ROIPixelizer pixelizer = new ROIPixelizer();
                    pixelizer.InputImage = m_ScatterplotFilter.GetInputImage();
                    pixelizer.ROI = m_ROISetColoc[0] as ROI;
                    prNew = pixelizer.RunTable;
                }

                // The parameter set is read, changed and assigned back as a whole, as in the
                // constructor.
                ScatterplotFilter.ParameterSet p = m_ScatterplotFilterForDisplay.Parameters;
                p.RunTable = prNew;
                m_ScatterplotFilterForDisplay.Parameters = p;
            }
			catch (Exception exc)
			{
				DebugTracer trace = new DebugTracer();
				trace.Write(exc);
				trace.Trace();
			}
		}

        /// <summary>
        /// Two independent parts. A change of active channels, input image or LUT settings rebuilds
        /// the LUTs and repoints the private filter's channels. A change of the scatterplot ROI set
        /// toggles the crosshair and recomputes the scatter matrix.
        /// </summary>
        private void OnUpdateObserver(object sender, EventArgs e)
        {
            // Refresh LUTs
            if (m_Observer.HasEntryChanged(m_DisplaySubject.ActiveChannels) ||
                    m_Observer.HasEntryChanged(m_DisplaySubject.InputImageID) ||
                    m_Observer.HasEntryChanged(m_DisplaySubject.LUTSettingsStatus))
            {
                UpdateLUTs();

                // Update the scatterplot filter for display
                int[] chs = ViewerControl.ExtractBits(ViewerControlMultiple.SubjectNode.Instance.ActiveChannels.Get());
                if (chs.Length >= 2)
                {
                    ScatterplotFilter.ParameterSet p = m_ScatterplotFilterForDisplay.Parameters;
                    p.Channel0 = chs[0];
                    p.Channel1 = chs[1];
                    m_ScatterplotFilterForDisplay.Parameters = p;
                }
            }

            // Calculate scatterplot again
            if (m_Observer.HasEntryChanged(m_ROISetScatterplot.SubjectEntry))
            {
                // While the scatterplot ROI set has any ROI, the crosshair decorator is not
                // painted. Once the set is empty, it is registered for painting again.
                if (m_ROISetScatterplot.Count > 0)
                {
                    m_ChildDisplay.EventProxy.Unregister(m_ColocParamsDecorator);
                }
                else
                {
                    m_ChildDisplay.EventProxy.RegisterDecoratorWithEventSet(m_ColocParamsDecorator, EDecoratorEventSet.ePainting);
                }

                // Invalidate followed by Update repaints the child display at once, so the
                // crosshair change shows before the matrix is recomputed.
                m_ChildDisplay.Invalidate();
                m_ChildDisplay.Update();

                // check if disposed (if user closes project while this method is executing, you would write to disposed object -> Exception)
                if (this.IsDisposed)
                    return;

                try
                {
                    ROISet rs = ROIRepository.Instance.GetROISet(CommonDataStructures.ROIs.ROIRepository.ROISetID_Scatterplot);

                    // New ROI was selected
                    PixelRun[] prNew = new PixelRun[0];
                    if (m_ROISetScatterplot.Count != 0)
                    {
                        ROIPixelizer pixelizer = new ROIPixelizer();
                        // This ROI is pixelized against the caller filter's output image, whereas
                        // the colocalization ROI uses that filter's input image.
                        pixelizer.InputImage = m_ScatterplotFilter.OutputImage;
                        pixelizer.ROI = rs[0] as ROI;
                        prNew = pixelizer.RunTable;

                        ScatterplotFilter.ParameterSet p = m_ScatterplotFilter.Parameters;
                        p.ScatTable = prNew;
                        // Background and threshold for both channels are reset to 0 every time a
                        // scatterplot ROI is applied.
                        p.BackgroundChannel0 = 0.0f;
                        p.BackgroundChannel1 = 0.0f;
                        p.ThresholdChannel0 = 0.0f;
                        p.ThresholdChannel1 = 0.0f;
                        m_ScatterplotFilter.Parameters = p;
                        // The new matrix is stored in the shared subject, and
                        // SubjectManager.Update is called so its observers are notified now. With
                        // an empty ROI set, nothing is recomputed and the previous matrix stays.
                        ViewerControlMultiple.SubjectNode.Instance.ScatterplotMatrix.Set(m_ScatterplotFilter.Matrix);
                        SubjectManager.Update();
                    }
                }
				catch (Exception exc)
				{
					DebugTracer trace = new DebugTracer();
					trace.Write(exc);
					trace.Trace();
				}
            }
        }

        /// <summary>
        /// Method to adjust viewer upon resizing
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            // Returning when disposed keeps this handler from touching the child display that
            // Dispose has set to null.
            if (this.IsDisposed)
                return;

            base.OnResize(e);

            // Reset position of child display
            m_ChildDisplay.Location = new Point(m_LeftSpace, 0);
            m_ChildDisplay.Size = new Size(this.Width - m_LeftSpace, this.Height - m_BottomSpace);

            // Bitmaps come before scales because UpdateLUTScales takes its chart areas from the
            // picture boxes' new positions and sizes.
            UpdateLUTBitmaps();
            UpdateLUTScales();

        }

        /// <summary>
        /// Draw additional objects and show the buffered scatterplot image in the scatterplot display.
        /// </summary>
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            // Everything is drawn into the double buffer and then copied to the screen in one
            // call. Decorators draw after the scales, so their output lies on top.
            if (this.IsDisposed)
                return;

            base.OnPaint(e);

            //
            // Get buffered Graphics
            //
            Graphics g = m_DoubleBuffer.GetBufferGraphicsDevice(BackColor, ClientSize);

            //
            // Draw LUT scales
            //
            m_LUTScaleChannel0.Draw(g);
            m_LUTScaleChannel1.Draw(g);

            //
            // Call additional drawing mechanism
            //
            if (DecoratorPaint != null)
            {
                DecoratorPaint(this, g);
            }

            //
            // Display buffered image in control
            //
            m_DoubleBuffer.PaintBufferUnscaled(e.Graphics, 0, 0);
        }

        #endregion

        #region Local methods

        /// <summary>
        /// Update LUTs in corresponding to DisplayStyle
        /// </summary>
        private void UpdateLUTs()
        {
            // Get Channel Indices
            int[] chs = ViewerControl.ExtractBits(m_DisplaySubject.ActiveChannels.Get());

            // Calculate maximum and minimum of colocalization
            IImage imageInputData = DataManager.RetrieveImage(m_DisplaySubject.InputImageID.Get());
            // The LUTs change only when the input image exists and exactly two channels are
            // active. Otherwise the previous LUTs and descriptions are kept and only the bars are
            // laid out again.
            if ((imageInputData != null) && (chs.Length == 2))
            {
                try
                {
                    CommonDataStructures.LUTs.LUTSetting[] strDesc = CommonDataStructures.LUTs.LUTRepository.Instance.GetLUTSettings(m_DisplaySubject.InputImageID.Get());
                    m_ChannelDesc0 = imageInputData.GetImageDescription().GetChannelDescription((chs[0]));
                    m_LUTChannel0 = LUTRepository.Instance.GetLUT(m_ChannelDesc0.LUTName);

                    m_ChannelDesc1 = imageInputData.GetImageDescription().GetChannelDescription((chs[1]));
                    m_LUTChannel1 = LUTRepository.Instance.GetLUT(m_ChannelDesc1.LUTName);
                }
                catch (Exception exc)
                {
                    DebugTracer trace = new DebugTracer();
                    trace.WriteLine("Scatterplot: Could not retrieve channel description.");
					trace.Write(exc);
					trace.Trace();
                }
            }
            
            // Update LUT Scales
            UpdateLUTBitmaps();
        }

        /// <summary>
        /// Update LUT Bitmaps
        /// </summary>
        private void UpdateLUTBitmaps()
        {
            // With a 400 by 300 control, the channel 0 bar sits at (60, 245), 340 wide and 15
            // high, just below the child display. The channel 1 bar sits at (40, 0), 15 wide and
            // 240 high, to its left. A null LUT leaves the bar's previous image in place.
            m_PictureBoxLUTChannel0.Location = new Point(m_LeftSpace, this.Height - m_BottomSpace + 5);
            m_PictureBoxLUTChannel0.Size = new Size(this.Width - m_LeftSpace, 15);

            if (m_LUTChannel0 != null)
            {
                m_PictureBoxLUTChannel0.Image = m_LUTChannel0.GetBitmap(m_PictureBoxLUTChannel0.Size, false);
            }


            m_PictureBoxLUTChannel1.Location = new Point(m_LeftSpace - 20, 0);
            m_PictureBoxLUTChannel1.Size = new Size(15, this.Height - m_BottomSpace);

            if (m_LUTChannel1 != null)
            {
                m_PictureBoxLUTChannel1.Image = m_LUTChannel1.GetBitmap(m_PictureBoxLUTChannel1.Size, true);
            }

            // Invalidate followed by Update repaints immediately so the scales are redrawn with
            // the new layout.
            Invalidate();
            Update();
        }

        /// <summary>
        /// Update LUT scales according to the size of the transform area
        /// </summary>
        private void UpdateLUTScales()
        {
            // One transform serves both axes. Its origin is the child display's bottom-left
            // corner, X ends at its bottom-right corner and Y at its top-left corner. The world
            // ranges are channel 0's and channel 1's Min and Max.
            if (m_ChannelDesc0 != null && m_ChannelDesc1 != null)
            {
                // Calculate scaletransform;
                ChartControl.ScaleTransform st = new ChartControl.ScaleTransform();
                st.Origin = new PointF(m_ChildDisplay.Left, m_ChildDisplay.Bottom);
                st.EndPoint_X = new PointF(m_ChildDisplay.Right, m_ChildDisplay.Bottom);
                st.EndPoint_Y = new PointF(m_ChildDisplay.Left, m_ChildDisplay.Top);
                st.SetWorldCoordinates(m_ChannelDesc0.Min, m_ChannelDesc0.Max, m_ChannelDesc1.Min, m_ChannelDesc1.Max, 0.0, 1.0);

                m_LUTScaleChannel0.TheTransform = st;
                // Each scale draws within its LUT bar's rectangle. The vertical scale's area
                // starts one pixel left of the bar.
                m_LUTScaleChannel0.ChartArea = new RectangleF(m_PictureBoxLUTChannel0.Location, m_PictureBoxLUTChannel0.Size);
                m_LUTScaleChannel0.LineColor = Color.White;
                m_LUTScaleChannel0.TickColor = Color.White;
                m_LUTScaleChannel0.LabelTextColor = Color.White;
                m_LUTScaleChannel0.DescTextColor = Color.White;
                m_LUTScaleChannel0.UnitText = "";

                m_LUTScaleChannel1.TheTransform = st;
                m_LUTScaleChannel1.ChartArea = new RectangleF(new Point(m_PictureBoxLUTChannel1.Location.X - 1, m_PictureBoxLUTChannel1.Location.Y), m_PictureBoxLUTChannel1.Size);
                m_LUTScaleChannel1.LineColor = Color.White;
                m_LUTScaleChannel1.TickColor = Color.White;
                m_LUTScaleChannel1.LabelTextColor = Color.White;
                m_LUTScaleChannel1.DescTextColor = Color.White;
                m_LUTScaleChannel1.DescText = "";
            }
        }

        #endregion

        #region Children Handling (resizing) Methods

        // Notification to owning control that the natural size had changed
        public event NaturalSizeChangedHandler NaturalSizeChanged;
        public System.Drawing.Size NaturalSize
        {
            get { return m_NaturalSize; }
        }

        // Handler to resize the control (handles both for m_ChildDisplay)
        private void OnChildNaturalSizeChanged(Size newSize)
        {
            // For example, a child natural size of 256 by 256 becomes 316 by 316. The event is
            // raised only when that differs from the stored natural size.
            Size theNewSize = newSize;

			// Adjust sizes by adding axes' widths to it
		    theNewSize.Width += m_LeftSpace;
			theNewSize.Height += m_BottomSpace;

			// Only update and re-size the scatterplot when necessary
			if (theNewSize != m_NaturalSize)
			{
				m_NaturalSize = theNewSize;
				if (NaturalSizeChanged != null)
				{
					NaturalSizeChanged(theNewSize);
				}
			}

        }

        #endregion

        #region IViewerDecoratable

        public event DecoratorPaintHandler DecoratorPaint;

        #endregion


        #region IViewerSnapshootable

        protected ViewerEventProxy m_EventProxy;
        public ViewerEventProxy EventProxy
        {
            get
            {
                // Created on first access, so Dispose has something to release only if this getter
                // ran.
                if (m_EventProxy == null)
                    m_EventProxy = new ViewerEventProxy(this);
                return m_EventProxy;
            }
        }

        /// <summary>
        /// Draws the child display's snapshot and both LUT bar images onto the double buffer's
        /// bitmap, each at its on-screen location.
        /// </summary>
        public Bitmap Snapshot()
        {
            Bitmap bm = null;
            Graphics g = null;

            // draw a buffer-size image
            bm = m_DoubleBuffer.GetBufferBitmap(this.ClientSize);
            g = Graphics.FromImage(bm);

            g.DrawImageUnscaled(m_ChildDisplay.Snapshot(), m_ChildDisplay.Location);
            g.DrawImageUnscaled(m_PictureBoxLUTChannel0.Image, m_PictureBoxLUTChannel0.Location);
            g.DrawImageUnscaled(m_PictureBoxLUTChannel1.Image, m_PictureBoxLUTChannel1.Location);
            return bm;
        }

        #endregion


        #region DecoratorColocParams

        /// <summary>
        /// Keeps the crosshair decorator's copy of the filter parameters in step with the caller's
        /// filter. The null checks skip the update once either the decorator or the filter is gone.
        /// </summary>
        private void OnScatterplotFilterParamsChanged(object sender)
        {
            if (m_ColocParamsDecorator != null && m_ScatterplotFilter != null)
            {
                m_ColocParamsDecorator.FilterParams = m_ScatterplotFilter.Parameters;
            }
        }
        #endregion


    }// class ViewerScatterplot

} // namespace LASLife.Viewer
