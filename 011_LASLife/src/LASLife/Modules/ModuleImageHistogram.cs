/*
 * Draws a line histogram per colour channel of the full-frame image data held by the
 * quantification logic. An observer registered on the histogram result's subject entry calls
 * CalculateHistogram on every update. That method reduces each red, green and blue graph to 256
 * averaged bins, stores them in the shared histogram list together with min/max label text, and
 * forces a repaint. OnPaint then calls UpdateHistogramChart to derive one vertical scale and one
 * horizontal step from the stored bins and the current control size, and draws one polyline per
 * stored channel.
 */
#region Using Directives
using CommonDataStructures;
using VelmeTro.General;
using TaldeVel;
using Quantification;
using SoftwarePatterns;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
#endregion

namespace LASLife.Modules
{
    public class ModuleImageHistogram : System.Windows.Forms.Control
    {
        #region Private fields
        /// <summary>
        /// Disposed together with the control; each of its updates recomputes the bins.
        /// </summary>
        private SoftwarePatterns.IObserver m_Observer;

        /// <summary>
        /// One 256-entry array per channel that had graph data, added in red, green, blue order;
        /// channels without data are skipped, so the list can hold fewer than three arrays.
        /// </summary>
        List<int[]> histogram = new List<int[]>();
        /// <summary>
        /// Largest bin value over all stored channels, recomputed on each paint so every curve
        /// shares one vertical scale; 0 means there is nothing to draw.
        /// </summary>
        private int max;
        /// <summary>
        /// Horizontal pixels between neighbouring bins, recomputed from the control width on each
        /// paint.
        /// </summary>
        private double lineWidth;
        /// <summary>
        /// Label text for the axis values of the last and first non-empty samples;
        /// CalculateHistogram overwrites both for each channel it processes.
        /// </summary>
        private string m_sMax;
        private string m_sMin;
        /// <summary>
        /// The false colour only picks the pen when the list does not hold exactly three channels.
        /// </summary>
        private bool applyFalseColour;
        private Color falseColourValue = Color.Empty;

        private ResultObject m_HistogramResult;
        #endregion

        #region Constructor/destructor
        public ModuleImageHistogram()
        {
            // Fetched here so the observer below has a subject entry to register on;
            // CalculateHistogram fetches it again on every update.
            m_HistogramResult = QuanificationLogic.Instance.FullFrameHistogram.GraphResultObject;

            OperationRequiredClient_ControlManager helper = new OperationRequiredClient_ControlManager(QuanificationLogic.Instance.FullFrameHistogram.CreateOperationRequiredClient(), this);

            this.ResizeRedraw = true;
            // Double buffering with all painting done in WM_PAINT keeps the full redraw in OnPaint
            // from flickering, and ResizeRedraw repaints the whole control whenever its size
            // changes.
            this.SetStyle(ControlStyles.DoubleBuffer | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            this.Name = "ModuleImageHistogram";
            
            m_Observer = SubjectManager.CreateObserver("ModuleImageHistogram");

            // The handler is attached before registering, so an update raised as soon as the
            // registration happens is not missed.
            m_Observer.UpdateEvent += this.OnUpdateObserver;

            m_Observer.Register(m_HistogramResult.SubjectEntry);

            // Fills the bins once at construction, so the first paint has data before any update
            // arrives.
            CalculateHistogram();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && m_Observer != null)
            {
                m_Observer.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Observer Event Handling
        private void OnUpdateObserver(object sender, EventArgs e)
        {
            CalculateHistogram();
        }
        #endregion

        #region Public methods

        protected void CalculateHistogram()
        {
            try
            {
                m_HistogramResult = QuanificationLogic.Instance.FullFrameHistogram.GraphResultObject;

                m_sMax = "";
                m_sMin = "";

                Dictionary<EChannelTag, ResultObject> hist = QuanificationLogic.Instance.FullFrameHistogram.GetRGBGraphResultObjects;
                histogram.Clear();

                // Index 0, 1 and 2 map to red, green and blue. The dictionary indexer throws if a
                // tag is absent, and that lands in the catch below with the list only partly
                // filled.
                for (int chan = 0; chan < 3; chan++)
                {
                    IGraph g = null;
                    switch (chan)
                    {
                        case 0:
                            g = hist[EChannelTag.CHANNEL_TAG_RED].Object as IGraph;
                            break;
                        case 1:
                            g = hist[EChannelTag.CHANNEL_TAG_GREEN].Object as IGraph;
                            break;
                        case 2:
                            g = hist[EChannelTag.CHANNEL_TAG_BLUE].Object as IGraph;
                            break;
                    }
                    // no histogram data stored
                    if (g == null)
                        continue;

                    int count = (int)g.Count;
                    uint bins = 256;
                    // Integer division gives the number of samples per bin. For example, 1024
                    // samples give width 4, so samples 0 to 3 go to bin 0. Fewer than 256 samples
                    // give width 0, which skips the loop and leaves every bin at zero and both
                    // limits at 0.
                    int binWidth = (int)(count / bins);
                    int[] binned = new int[bins];

                    // to find out what the maximum and minimum values are
                    int high = 0;
                    // -1 marks that no positive sample has been seen yet. The first positive
                    // sample sets low, and every later one moves high forward, so the two end up
                    // as the axis values of the first and last non-empty samples.
                    int low = -1;
                    if (binWidth > 0)
                    {
                        for (int i = 0; i < count; i += 1)
                        {
                            // A count that is not a multiple of 256 makes i / binWidth go past 255
                            // for the last samples, e.g. 300 samples give width 1 and index 299;
                            // those samples are left out of the bins but still count for min and max.
                            if (i / binWidth < bins)
                                binned[i / binWidth] += (int)g[(uint)i].Value;
                            if ((int)g[(uint)i].Value > 0)
                            {
                                high = (int)g.Axis[(uint)i];
                                if (low == -1)
                                    low = (int)g.Axis[(uint)i];
                            }
                        }
                    }
                    // When no positive sample was found, or there were too few samples to bin,
                    // both limits are reported as 0.
                    if (low == -1)
                    {
                        low = 0;
                        high = 0;
                    }

                    // Turns each bin sum into an integer mean over its samples; for example, with
                    // width 4 a sum of 10 becomes 2. Width 1 needs no division.
                    if (binWidth > 1)
                    {
                        for (int i = 0; i < binned.Length; i++)
                        {
                            binned[i] /= binWidth;
                        }
                    }
                    // Overwritten for each channel, so the label shows the limits of the last
                    // channel that had data.
                    m_sMax = high.ToString();
                    m_sMin = low.ToString();
                    Color m_selectorColor = this.m_HistogramResult.GetSelectorColor("Channels");

                    // Stores the selector colour without repainting; the single repaint follows
                    // once all channels are done.
                    this.ApplyFalseColour(true, m_selectorColor, false);

                    histogram.Add(binned);
                }
                // Invalidate followed by Update paints at once instead of waiting for the message
                // queue.
                Invalidate();
                Update();
            }
            catch (Exception e)
            {
                // A failure is only traced; the list keeps whichever channels were added before
                // it.
                TraceHelper.WriteException(e);
            }
        }

        /// <summary>
        /// Paint your histogram
        /// </summary>
        /// <param name="pe"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // Update State Variables
            UpdateHistogramChart();

            // The call above has just recomputed max and lineWidth from the current bins and
            // width, before any coordinate below is derived from them.
            Graphics g = e.Graphics;
            g.Clear(Color.White);
            int start = 5;

            g.DrawRectangle(Pens.Black, 0, 0, this.Width - 1, this.Height - 1);

            // The bottom 22 pixels are kept free, and the baseline of every curve sits at height -
            // 2.
            int height = this.Height - 22; // for the textlabel
            double scaleFactor = 0.0;

            // With no bins, or with bins that are all zero, max is 0 and the scale below would
            // divide by zero, so the placeholder text is drawn instead.
            if (histogram.Count != 0 && max != 0)
            {
                Color[] ca = { Color.Red, Color.Green, Color.Blue };

                int count = 0;
                foreach (int[] fordrawing in histogram)
                {
                    // Both points start on the baseline at the 5-pixel left nudge, so the first
                    // segment rises from the baseline to bin 0.
                    Point startPoint = new Point(start, height - 2);
                    Point endPoint = new Point(start, height - 2);
                    Pen penHistogram = null;
                    // Exactly three arrays get red, green and blue by list position; any other
                    // count uses the false colour if one is set, and black otherwise.
                    if (histogram.Count == 3)
                    {
                        penHistogram = new Pen(ca[count], 2);
                    }
                    else
                    {
                        if (applyFalseColour && falseColourValue != Color.Empty)
                            penHistogram = new Pen(falseColourValue, 2);
                        else
                            penHistogram = new Pen(Color.Black, 2);
                    }
                    penHistogram.DashCap = DashCap.Round;

                    // The tallest bin reaches 80% of the drawing height. For example, height 100
                    // and max 1000 give 0.08, so a bin of 500 is 40 pixels high and its point sits
                    // at y = 98 - 40 = 58.
                    scaleFactor = (height / Convert.ToDouble(this.max)) * 0.8;
                    GraphicsPath drawPath = new GraphicsPath();
                    for (int i = 0; i < fordrawing.Length; i++)
                    {
                        // the total width of the control LOESS ten pixel border controlled by "linewidth" plus 5 start nudge
                        int h = Convert.ToInt32((fordrawing[i]) * scaleFactor);						// calculate height to 'between' 0 & ScaleFactor
                        // x starts at 5 and grows by lineWidth per bin; for example, a control 265
                        // pixels wide gives lineWidth 1 and puts bin 255 at x = 260.
                        int w = Convert.ToInt32(lineWidth * i + start);				// the width of the control - start nudge - end nudge

                        endPoint = new Point(w, height - 2 - h);

                        g.DrawLine(penHistogram, startPoint, endPoint);
                        // Each segment starts where the previous one ended, which forms one
                        // connected polyline per channel.
                        startPoint = endPoint;
                    }
                    count++;
                }

                // min / max line
                Pen penDashLine = new Pen(LMSColor.AgateGray, 1);
                // Separator line under the label text drawn at the top.
                g.DrawLine(penDashLine, 6, 16, this.Width - 6, 16);

                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                g.DrawString("Min = " + m_sMin + ", Max = " + m_sMax, VelmeTro.General.FontHelper.GetUnivers57Font(8, FontStyle.Regular), Brushes.Black, 10, 1);
            }
            else
            {
                Pen penDashLine = new Pen(LMSColor.AgateGray, 1);
                g.DrawLine(penDashLine, 6, 16, this.Width - 6, 16);

                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                g.DrawString("No histogram available.", VelmeTro.General.FontHelper.GetUnivers57Font(8, FontStyle.Regular), Brushes.Black, 10, 1);
            }
        }

        /// <summary>
        /// resize your histogram
        /// </summary>
        /// <param name="e"></param>
        protected override void OnResize(EventArgs e)
        {
            // Whole-control repaints on resize already come from ResizeRedraw, so nothing more is
            // done here.
            base.OnResize(e);
            // resize isn't really used
        }
        #endregion

        #region Misc private methods
        /// <summary>
        /// Update the values used when drawing (max and linewidth)
        /// </summary>
        protected void UpdateHistogramChart()
        {
            // Reset first so that an empty list leaves max at 0, which OnPaint treats as nothing
            // to draw; lineWidth then keeps its previous value.
            max = 0;

            // no histogram
            if (histogram.Count == 0)
                return;

            int min = 0;
            int maxValue = histogram[0].Length - 1;
            // CalculateHistogram always builds 256-entry arrays, so the width minus 10 pixels of
            // nudges is split into 255 gaps.
            lineWidth = (double)(this.Width - 10) / Convert.ToDouble(maxValue - min); // 5 is start nudge, 5 is end nudge
            foreach (int[] d in histogram)
            {
                for (int i = 0; i < d.Length; ++i)
                {
                    // Keeps the larger of the running maximum and this bin.
                    max = (d[i] < max ? max : d[i]);
                }
            }
        }

        public void ApplyFalseColour(bool apply, Color colour, bool refreshImmediately)
        {
            // Only stores the choice, which OnPaint uses when the list does not hold three
            // channels; the refresh flag decides whether that paint happens now or later.
            this.applyFalseColour = apply;
            this.falseColourValue = colour;
            if (refreshImmediately)
            {
                Invalidate();
                Update();
            }
        }
        #endregion
    }
}
