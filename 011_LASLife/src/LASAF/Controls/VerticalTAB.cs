/*
 * A narrow clickable tab at the right edge of its parent that switches between white light laser
 * and conventional lasers. A click flips the shared IsWhiteLaserActive flag on the GUI subject
 * node and calls SubjectManager.Update. Painting and the tooltip both read that flag, so the text
 * names the mode a click switches to. Mouse move and leave set MouseOver, which repaints and
 * renews the tooltip only on a change. Each handler catches every exception and writes it to a
 * DebugTracer instead of letting it escape.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing;
using VelmeTro.General;
using VelmeTro.GUI;
using SoftwarePatterns;
using GUISubject;

namespace LASAF.Controls
{
    public class VerticalTAB : System.Windows.Forms.Control
    {
        private ToolTip _ToolTip;
        /// <summary>
        /// Read by OnPaint to draw the hover look.
        /// </summary>
        private bool _MouseOver = false;
        private bool _disposed = false;

        protected bool MouseOver
        {
            get { return _MouseOver; }
            set
            {
                bool bLastMouseOver;
                bLastMouseOver = _MouseOver;
                _MouseOver = value;
                // OnMouseMove sets true on every move, so this check keeps repeated moves from
                // repainting and touching the tooltip each time.
                if (bLastMouseOver != value)
                {
                    Invalidate();
                    UpdateToolTip();

                }
            }
        }

        /// <summary>
        /// Parent must not be null. The tab adds itself to Parent and widens Parent by its own
        /// width, so it takes a new strip at the right instead of covering what is there.
        /// </summary>
        public VerticalTAB(Control Parent) : base()
        {
            // VerticalTAB
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);

            Name = this.ToString();
            Parent.Controls.Add(this);
            
            // With only the right anchor set, the tab follows the parent's right edge but keeps
            // its height if the parent grows taller.
            Anchor = AnchorStyles.Right;
            UpdateToolTip();
            

            // Determine the size of the control.
            Width = 20;
            Height = Parent.Height;
            // Example: a parent 300 wide becomes 320 wide, and the tab is placed at x = 320 - 20 =
            // 300, filling the added strip.
            Parent.Width += Width;
            Location = new Point( Parent.Width - Width, 0);
            BringToFront();
        }

        /// <summary>
        /// Creates the tooltip on first call and then sets its text from the current laser flag.
        /// The text is written only when it differs from the text already shown.
        /// </summary>
        private void UpdateToolTip()
        {
            try
            {
                if (_ToolTip == null)
                {
                    _ToolTip = new ToolTip();
                    _ToolTip.InitialDelay = 500;
                    _ToolTip.ReshowDelay = 500;
                    _ToolTip.AutoPopDelay = 5000;
                    _ToolTip.AutomaticDelay = 500;
                    _ToolTip.ShowAlways = false;
                    _ToolTip.Hide(this);
                }

                // The "\n" breaks the tooltip over two lines; the painted text uses the same words
                // on one line.
                String sNewToolTip = GUISubjectNode.Instance.IsWhiteLaserActive.Value ? "Switch to\nConventional Lasers" : "Switch to\nWhite Light Laser";

                if ( sNewToolTip != _ToolTip.GetToolTip(this) )
                {
                     _ToolTip.SetToolTip(this, sNewToolTip);
                }
            }
            catch (Exception exception)
            {
                // catch and ignore all exceptions to ensure functionality of LAS AF
                DebugTracer debugTracer = new DebugTracer();
                debugTracer.Write(exception);
                debugTracer.Trace();
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            MouseOver = true;
        }

        protected override void OnMouseLeave(System.EventArgs e)
        {
            base.OnMouseLeave(e);
            MouseOver = false;
        }

        /// <summary>
        /// Keeps the tab flush with the parent's right edge, at x = Parent.Width - Width.
        /// </summary>
        protected override void OnResize(System.EventArgs e)
        {
            base.OnResize(e);
            Location = new Point(Parent.Width - Width, 0);
        }

        /// <summary>
        /// Any mouse button toggles, since e.Button is not checked. The repaint and tooltip update
        /// run after the observers are notified, so both show the new state.
        /// </summary>
        protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseDown(e);

            try
            {
                // Toggles the shared flag and then notifies observers; the tab then repaints its
                // text and renews its tooltip.
                GUISubjectNode.Instance.IsWhiteLaserActive.Value = !GUISubjectNode.Instance.IsWhiteLaserActive.Value;
                SubjectManager.Update();
                Invalidate();
                UpdateToolTip();
            }
            catch (System.Exception exception)
            {
                // catch and ignore all exceptions to ensure functionality of LAS AF
                DebugTracer debugTracer = new DebugTracer();
                debugTracer.Write(exception);
                debugTracer.Trace();
            }

        }


        /// <summary>
        /// In the new style GUIRender draws the tab with its hover state. Otherwise the rectangle
        /// is filled with LMSColor.B06 while hovered, or with the button colour for the current
        /// enabled state.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            Graphics g;
            LMSColor lmsColor;

            try
            {
                // create graphics object
                g = e.Graphics;
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

                lmsColor = new LMSColor(Enabled);

                if (GUIRender.NewStyle)
                {
                    GUIRender.LMSPaintTab(g, ClientRectangle, Enabled, _MouseOver, false);
                }
                else
                {
                    using (Brush sb = new SolidBrush(_MouseOver ? LMSColor.B06 : lmsColor.GetButtonColor()))
                    {
                        g.FillRectangle(sb, this.ClientRectangle);
                    }
                }

                // draw vertical text
                StringFormat stringFormat = new StringFormat();
                stringFormat.FormatFlags = StringFormatFlags.DirectionVertical;
                g.TextRenderingHint = ResourceObjects.Instance.TextRenderingHint;
                using (SolidBrush sbText = new SolidBrush(lmsColor.GetButtonTextColor()))
                {
                    String sText = GUISubjectNode.Instance.IsWhiteLaserActive.Value ? "Switch to Conventional Lasers" : "Switch to White Light Laser";
                    // NOTE: unbedingt mit FontHelper herstellen! 
                    g.DrawString(sText, FontHelper.GetUnivers57Font(9f, FontStyle.Bold), sbText, new PointF(ClientRectangle.Left + 1, ClientRectangle.Top + 1), stringFormat);
                }
            }
            catch (Exception exception)
            {
                // catch and ignore all exceptions to ensure functionality of LAS AF
                DebugTracer debugTracer = new DebugTracer();
                debugTracer.Write(exception);
                debugTracer.Trace();
            }
        }

        #region Dispose pattern

        /// <summary>
        /// The _disposed guard makes every call after the first do nothing, so the tooltip and
        /// base.Dispose are released only once.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( !_disposed )
            {
                if( disposing )
                {
                    // Free other state (managed objects)
                    DisposeManagedResources();
                }
                // Release your own unmanaged resources here
                DisposeUnmanagedResources();
                
                // Indicate that we have been disposed 
                _disposed = true;
                base.Dispose(disposing);
            }
        }

        protected virtual void DisposeManagedResources()
        {
            try
            {
                if ( _ToolTip != null )
                {
                    // Drops the tooltip's link to this control before the tooltip itself is
                    // disposed.
                    _ToolTip.RemoveAll();
                    _ToolTip.Dispose();
                }            
            }
            catch (Exception exception)
            {
                // catch and ignore all exceptions to ensure functionality of LAS AF
                DebugTracer debugTracer = new DebugTracer();
                debugTracer.Write(exception);
                debugTracer.Trace();
            }
        }

        protected virtual void DisposeUnmanagedResources()
        {
        }

        #endregion

    }
}
