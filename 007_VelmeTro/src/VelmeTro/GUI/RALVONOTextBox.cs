/*
 * A text box that paints its own border rings onto its window after each paint. While it has focus
 * and a selection, it lays a docked picture box over itself that shows a captured image of the
 * box, with the system highlight pixels repainted in SandYellow. WndProc drives this: paints,
 * double-clicks, left-button drags and Shift key presses call UpdateSelectionImage, which calls
 * GetBitmaps to capture and recolour and then hands a clone to the overlay. TextSubmitted is
 * raised by Enter, by m_Timer after a quiet spell when AutoSubmit is on, and on focus loss when
 * SubmitTextOnLostFocus is set; Enter also flashes SignalColor. The overlay posts most mouse
 * messages back to the box, so editing still works under it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using VelmeTro.General;
using VelmeTro.Win32;

namespace VelmeTro.GUI {
    [ToolboxBitmap(typeof(RALVONOTextBox), "RALVONOTextBox.bmp")]
    [ToolboxItem(true)]
    public class RALVONOTextBox : TextBox {
        /// <summary>
        /// Win32 message IDs handled by WndProc here and by the overlay's WndProc; MK_LBUTTON is
        /// the left-button flag in a WM_MOUSEMOVE wParam, and the two COLOR_ values are GetSysColor
        /// indexes.
        /// </summary>
        private const int WM_KEYDOWN = 0x0100;
        private const int WM_PAINT = 0x000F;
        private const int WM_MOUSEMOVE = 0x0200;
        private const int WM_LBUTTONDOWN = 0x0201;
        private const int WM_LBUTTONUP = 0x0202;
        private const int WM_LBUTTONDBLCLK = 0x0203;
        private const int WM_RBUTTONDOWN = 0x0204;
        private const int WM_RBUTTONUP = 0x0205;
        private const int WM_MOUSELEAVE = 0x02A3;
        private const int MK_LBUTTON = 0x0001;
        private const int COLOR_HIGHLIGHT = 13;
        private const int COLOR_HIGHLIGHTTEXT = 14;

        /// <summary>
        /// Colour of the outermost border ring, kept equal to the parent's BackColor so that ring
        /// blends into the parent.
        /// </summary>
        private Color m_cTransparent;
        /// <summary>
        /// Set by a double-click and cleared by a left click or key press; while true the
        /// background is SandYellow and m_OldBackColor holds the colour to restore.
        /// </summary>
        private bool m_bSelectAll;
        private uPictureBox m_PictureBox;
        /// <summary>
        /// Latest capture, replaced on each GetBitmaps call; the overlay gets a clone, so disposing
        /// either image leaves the other intact.
        /// </summary>
        private Bitmap m_Bitmap;
        private Color m_OldBackColor;
        /// <summary>
        /// One-shot auto-submit timer: OnTextChanged restarts it and timer_Tick stops it before
        /// submitting.
        /// </summary>
        private Timer m_Timer;
        private Color m_BorderColTop;
        private Color m_BorderColBottom;
        private bool m_bAutoSubmit;
        /// <summary>
        /// Back colour saved just before the submit flash, put back by m_TimerSignal_Tick.
        /// </summary>
        private Color m_bBackColor;
        private Timer m_TimerSignal;
        private RALVONOContextMenu m_ContextMenu;
        private bool m_bIsIntDigit = false;
        private bool m_bIsDoubleDigit = false;
        private bool m_bBorder = true;
        private bool m_bDoColorSignal = true;
        private Color m_cSignalColor = LMSColor.CoralRed;
        private bool m_SubmitTextOnLostFocus = true;

        [Description("Event fired when the text selction was changed.")]
        [Browsable(true)]
        [Category("Behavior")]
        public event EventHandler SelectionChanged;

        [Browsable(true)]
        [Description("Event fired after text was editted and return was pressed, or keys weren't pressed for a little time.")]
        [Category("Behavior")]
        public event EventHandler TextSubmitted;

        public RALVONOTextBox() {
            // The forms' designers give it the transparent back colour of its parent.
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            // The overlay is added before the rest of the setup and docked to fill the client
            // area, so forwarded mouse coordinates match the box's own.
            m_PictureBox = new uPictureBox();
            this.Controls.Add(m_PictureBox);
            m_PictureBox.BackColor = Color.Transparent;
            m_PictureBox.Dock = DockStyle.Fill;
            // Hidden until there is a selection to show: under X11 a child covering the whole box
            // keeps its paint messages away, so the first paint would never hide it and the
            // transparent overlay would show the background without the text.
            m_PictureBox.Visible = false;
            InitializeComponent();
            this.BorderStyle = BorderStyle.FixedSingle;
            this.Font = new Font("Arial", 8f, FontStyle.Regular);
            this.ForeColor = Color.Black;
            // The designers of the pages that hold it give it a transparent background.
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            // Until a parent is assigned the ring colour follows the box's own white;
            // OnParentChanged replaces it.
            this.BackColor = Color.White;
            m_cTransparent = this.BackColor;
            m_BorderColTop = LMSColor.BlackBlue;
            m_BorderColBottom = LMSColor.DustyGray;
            m_Bitmap = null;
            m_Timer = new Timer();
            // SubmitInterval writes m_Timer.Interval, so m_Timer must exist first; setting
            // AutoSubmit false next also sets m_Timer.Enabled to false.
            SubmitInterval = 2000;
            AutoSubmit = false;
            SubmitTextOnLostFocus = true;
            m_Timer.Tick += new EventHandler(timer_Tick);
            m_TimerSignal = new Timer();
            // The flash lasts 100 ms unless SignalInterval changes it.
            m_TimerSignal.Interval = 100;
            m_TimerSignal.Tick += new EventHandler(m_TimerSignal_Tick);
        }

        protected override void Dispose(bool disposing) {
            if (disposing) {
                // Detaches the submit handler when the control is disposed.
                m_Timer.Tick -= new EventHandler(timer_Tick);
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.Leave += new EventHandler(RALVONOTextBox_Leave);
            this.Enter += new EventHandler(RALVONOTextBox_Enter);
        }

        /// <summary>
        /// Repainting on Enter and Leave lets the WM_PAINT path swap between the CoralRed focus
        /// border and the unfocused border.
        /// </summary>
        private void RALVONOTextBox_Enter(object sender, EventArgs e) {
            this.Invalidate();
        }

        private void RALVONOTextBox_Leave(object sender, EventArgs e) {
            this.Invalidate();
        }

        private void timer_Tick(object sender, EventArgs e) {
            // Stopped first so one quiet spell gives one submit; with a 2000 ms interval and
            // keystrokes at 0 and 1500 ms, a single TextSubmitted fires at 3500 ms.
            m_Timer.Stop();
            SendTextSubmitted();
        }

        private void m_TimerSignal_Tick(object sender, EventArgs e) {
            m_TimerSignal.Stop();
            // If the box was disabled during the flash, the disabled colour B14 is used in place
            // of the saved one, matching OnEnabledChanged; Refresh repaints at once.
            if (this.Enabled) {
                this.BackColor = m_bBackColor;
            } else {
                this.BackColor = LMSColor.B14;
            }
            this.Refresh();
        }

        protected override void OnParentChanged(EventArgs e) {
            base.OnParentChanged(e);
            if (this.Parent != null) {
                // Keeps the outer ring colour in step when the box moves to another parent.
                m_cTransparent = this.Parent.BackColor;
            }
        }

        protected override void OnParentBackColorChanged(EventArgs e) {
            base.OnParentBackColorChanged(e);
            if (this.Parent != null) {
                // Keeps the outer ring colour in step when the parent's colour changes.
                m_cTransparent = this.Parent.BackColor;
            }
        }

        protected override void OnGotFocus(EventArgs e) {
            base.OnGotFocus(e);
            // If select-all is still set from an earlier double-click, the highlight background is
            // put back after saving the current colour.
            if (m_bSelectAll) {
                m_OldBackColor = this.BackColor;
                this.BackColor = LMSColor.SandYellow;
            }
            UpdateSelectionImage();
        }

        protected override void OnLostFocus(EventArgs e) {
            base.OnLostFocus(e);
            if (m_bSelectAll) {
                this.BackColor = m_OldBackColor;
            }
            // UpdateSelectionImage shows the overlay only while focused, so it is hidden here
            // directly.
            m_PictureBox.Visible = false;
            if (m_SubmitTextOnLostFocus) {
                // Cancels any pending auto-submit, so the edit is submitted here and not again
                // when the timer fires.
                m_Timer.Stop();
                SendTextSubmitted();
            }
        }

        public void ShowValidationMessage(string Text) {
            // Uses Application.ProductName as the caption.
            ShowValidationMessage(Text, Application.ProductName);
        }

        public void ShowValidationMessage(string Text, string Caption) {
            // The flag is cleared while the message box is up, so a focus loss in that time raises
            // no TextSubmitted; Focus then returns the caret. The flag is restored only if it was
            // set, so a false value stays false.
            bool submitOnLostFocus = m_SubmitTextOnLostFocus;
            m_SubmitTextOnLostFocus = false;
            RALVONOMessageBox.Show(Text, Caption);
            this.Focus();
            if (submitOnLostFocus) {
                m_SubmitTextOnLostFocus = true;
            }
        }

        protected override void OnEnabledChanged(EventArgs e) {
            base.OnEnabledChanged(e);
            // Read-only boxes keep the colours set by OnReadOnlyChanged.
            if (!this.ReadOnly) {
                if (this.Enabled) {
                    this.BackColor = LMSColor.B01;
                    this.ForeColor = LMSColor.T_01;
                } else {
                    this.BackColor = LMSColor.B14;
                    // Windows draws a disabled box's text in the grey text colour whatever its
                    // ForeColor; Mono draws it in ForeColor, which is close to the disabled back colour.
                    this.ForeColor = Type.GetType("Mono.Runtime") == null ? LMSColor.T_11 : SystemColors.GrayText;
                }
                // Invalidate followed by Update repaints at once, not on the next idle paint.
                this.Invalidate();
                this.Update();
            }
        }

        protected override void OnTextChanged(EventArgs e) {
            base.OnTextChanged(e);
            if (AutoSubmit) {
                // Stop then Start resets the countdown, so each keystroke pushes the submit back
                // by a full SubmitInterval.
                m_Timer.Stop();
                m_Timer.Start();
            }
        }

        protected override void OnReadOnlyChanged(EventArgs e) {
            base.OnReadOnlyChanged(e);
            if (this.ReadOnly) {
                this.BackColor = LMSColor.B14;
            } else {
                this.BackColor = LMSColor.B01;
            }
            // Updates the restore colour, so ending a select-all returns to the new read-only or
            // editable colour, not an older one.
            m_OldBackColor = this.BackColor;
            this.Invalidate();
            this.Update();
        }

        protected override void OnBackColorChanged(EventArgs e) {
            base.OnBackColorChanged(e);
        }

        private void SendSelectionChangedEvent(bool bSelectAll) {
            // The delegate is copied to a local before the null check, so a handler removed
            // between check and call cannot leave a null to invoke. Handlers cast e to
            // SelectionChangedArgs to read SelectedAll.
            EventHandler handler = SelectionChanged;
            if (handler != null) {
                SelectionChangedArgs args = new SelectionChangedArgs();
                args.SelectedAll = bSelectAll;
                handler(this, args);
            }
        }

        private void SendTextSubmitted() {
            EventHandler handler = TextSubmitted;
            if (handler != null) {
                handler(this, new EventArgs());
            }
        }

        private void SendTextSubmittedWithSignal() {
            EventHandler handler = TextSubmitted;
            if (handler != null) {
                // Stops the auto-submit countdown so the same text is not submitted a second time;
                // with no subscriber, nothing is stopped and there is no flash.
                m_Timer.Stop();
                handler(this, new EventArgs());
                if (m_bDoColorSignal) {
                    m_bBackColor = this.BackColor;
                    this.BackColor = m_cSignalColor;
                    m_TimerSignal.Start();
                }
            }
        }

        private void UpdateSelectionImage() {
            // The overlay appears only when something is selected and the box has focus. Each new
            // image disposes the overlay's previous one and raises SelectionChanged.
            if (this.SelectionLength != 0 && this.Focused) {
                m_PictureBox.Visible = true;
                GetBitmaps();
                if (m_PictureBox.Image != null) {
                    m_PictureBox.Image.Dispose();
                }
                m_PictureBox.Image = (Image)m_Bitmap.Clone();
                SendSelectionChangedEvent(m_bSelectAll);
            } else {
                m_PictureBox.Visible = false;
            }
        }

        private Rectangle GetTextBoxRect() {
            RECT windowRect = default(RECT);
            WindowsAPI.GetWindowRect(this.Handle, ref windowRect);
            // Size of the whole window, non-client border included, at origin 0,0, matching the
            // window DC used for painting; a window rect of left 10, right 110, top 20, bottom 42
            // gives 100 by 22.
            return new Rectangle(0, 0, windowRect.right - windowRect.left, windowRect.bottom - windowRect.top);
        }

        private void DrawRALVONOTextBox() {
            // LMSColor built with the enabled state maps the border colours through GetColor;
            // drawing goes into a buffer cleared to Color.Transparent and is then copied onto the
            // window DC.
            LMSColor colors = new LMSColor(this.Enabled);
            IntPtr hdc = WindowsAPI.GetWindowDC(this.Handle);
            Graphics windowGraphics = Graphics.FromHdc(hdc);
            VelmeTro.Drawing.DoubleBuffer buffer = new VelmeTro.Drawing.DoubleBuffer();
            Rectangle bounds = GetTextBoxRect();
            Graphics g = buffer.GetBufferGraphicsDevice(Color.Transparent, bounds.Size, true, PixelFormat.Format32bppArgb);
            // With Border off, only the empty buffer is painted.
            if (m_bBorder) {
                Pen outerPen = new Pen(m_cTransparent);
                Rectangle inner = bounds;
                // One is taken off each size because DrawRectangle covers width+1 by height+1
                // pixels; for 100 by 22 the ring runs over x 0..99 and y 0..21.
                inner.Width -= 1;
                inner.Height -= 1;
                g.DrawRectangle(outerPen, inner);
                // The second ring sits one pixel inside: 1,1 with size 97 by 19.
                inner.Inflate(-1, -1);
                if (this.Focused) {
                    Pen focusPen = new Pen(LMSColor.CoralRed);
                    Rectangle vertical = new Rectangle(0, 0, 0, 0);
                    Rectangle horizontal = new Rectangle(0, 0, 0, 0);
                    // Two overlapping CoralRed rectangles: x 0..99 by y 1..20, and x 1..98 by y
                    // 0..21. Together they cover both outer pixel rings except the four corner
                    // pixels, which keep the parent colour from the first ring.
                    vertical.X = bounds.X;
                    vertical.Y = bounds.Y + 1;
                    vertical.Width = bounds.Width - 1;
                    vertical.Height = bounds.Height - 3;
                    g.DrawRectangle(focusPen, vertical);
                    horizontal.X = bounds.X + 1;
                    horizontal.Y = bounds.Y;
                    horizontal.Width = bounds.Width - 3;
                    horizontal.Height = bounds.Height - 1;
                    g.DrawRectangle(focusPen, horizontal);
                } else {
                    Color topColor = colors.GetColor(m_BorderColTop);
                    Color bottomColor = colors.GetColor(m_BorderColBottom);
                    Pen bottomPen = new Pen(bottomColor);
                    Pen topPen = new Pen(topColor);
                    // The inner ring is drawn in BorderColorBottom, then its top and left edges
                    // are redrawn in BorderColorTop.
                    g.DrawRectangle(bottomPen, inner);
                    g.DrawLine(topPen, inner.Left, inner.Top, inner.Right, inner.Top);
                    g.DrawLine(topPen, inner.Left, inner.Top, inner.Left, inner.Bottom);
                }
            }
            buffer.PaintBuffer(windowGraphics, bounds.Left, bounds.Top);
            buffer.Dispose();
            windowGraphics.Dispose();
            // A fresh window DC is taken on each paint and released here after the buffer is
            // copied.
            WindowsAPI.ReleaseDC(this.Handle, hdc);
        }

        protected Rectangle GetSelectionRect() {
            IntPtr hdc = WindowsAPI.GetWindowDC(this.Handle);
            Graphics g = Graphics.FromHdc(hdc);
            // Measures the whole Text in the box's font, not only the selection; Convert.ToInt32
            // rounds to the nearest integer, with ties going to the even one.
            SizeF textSize = g.MeasureString(this.Text, this.Font);
            Rectangle rect = new Rectangle(0, 0, Convert.ToInt32(textSize.Width), Convert.ToInt32(textSize.Height));
            g.Dispose();
            WindowsAPI.ReleaseDC(this.Handle, hdc);
            return rect;
        }

        private double ColorDist(Color c1, Color c2) {
            double dr = c1.R - c2.R;
            double dg = c1.G - c2.G;
            double db = c1.B - c2.B;
            // Straight-line RGB distance with alpha ignored; black to white gives about 441.7.
            return Math.Sqrt(dr * dr + dg * dg + db * db);
        }

        private Color CalcColor(Color c1, Color c2, double factor) {
            double dr = c2.R - c1.R;
            double dg = c2.G - c1.G;
            double db = c2.B - c1.B;
            // Moves c1 toward c2 by factor; each part is cut toward zero and then clamped. With c1
            // (200,100,0), c2 (0,0,0) and factor 0.5, the result is (100,50,0); factor 1.5 gives r
            // = -100, clamped to 0.
            dr *= factor;
            dg *= factor;
            db *= factor;
            int r = c1.R + (int)dr;
            int g = c1.G + (int)dg;
            int b = c1.B + (int)db;
            if (r < 0) {
                r = 0;
            }
            if (g < 0) {
                g = 0;
            }
            if (b < 0) {
                b = 0;
            }
            if (r > 255) {
                r = 255;
            }
            if (g > 255) {
                g = 255;
            }
            if (b > 255) {
                b = 255;
            }
            // The alpha of c1 is kept.
            return Color.FromArgb(c1.A, r, g, b);
        }

        private void GetBitmaps() {
            if (m_Bitmap != null) {
                m_Bitmap.Dispose();
                m_Bitmap = null;
            }
            Rectangle bounds = GetTextBoxRect();
            // The capture is sized to the full window rect, so it includes the border rings.
            m_Bitmap = new Bitmap(bounds.Width, bounds.Height);
            Tools.CaptureWindow(this, ref m_Bitmap);
            Color highlight = ColorTranslator.FromWin32(WindowsAPI.GetSysColor(COLOR_HIGHLIGHT));
            Color highlightText = ColorTranslator.FromWin32(WindowsAPI.GetSysColor(COLOR_HIGHLIGHTTEXT));
            Point topLeft = new Point(0, 0);
            Point bottomRight = new Point(0, 0);
            // A multiline box keeps the plain capture with no recolouring.
            if (!this.Multiline) {
                GetSelectionRect();
                // Finds the highlight box in four scans: along the middle row from the left for
                // its left edge, down that column for its top, along the top row from the right
                // for its right edge, and up that column for its bottom. A scan that finds nothing
                // leaves 0.
                for (int x = 0; x < m_Bitmap.Width; x++) {
                    if (m_Bitmap.GetPixel(x, m_Bitmap.Height / 2).ToArgb() == highlight.ToArgb()) {
                        topLeft.X = x;
                        break;
                    }
                }
                for (int y = 0; y < m_Bitmap.Height; y++) {
                    if (m_Bitmap.GetPixel(topLeft.X, y).ToArgb() == highlight.ToArgb()) {
                        topLeft.Y = y;
                        break;
                    }
                }
                for (int x = m_Bitmap.Width - 1; x >= 0; x--) {
                    if (m_Bitmap.GetPixel(x, topLeft.Y).ToArgb() == highlight.ToArgb()) {
                        bottomRight.X = x;
                        break;
                    }
                }
                for (int y = m_Bitmap.Height - 1; y >= 0; y--) {
                    if (m_Bitmap.GetPixel(bottomRight.X, y).ToArgb() == highlight.ToArgb()) {
                        bottomRight.Y = y;
                        break;
                    }
                }
                bool inSelection = false;
                int lastHighlightX = 0;
                // Scale is chosen so a pixel as far from the highlight as the highlight text
                // colour gets factor 1.
                double highlightDistance = ColorDist(highlight, highlightText);
                double scale = 1d / highlightDistance;
                for (int x = 0; x < m_Bitmap.Width; x++) {
                    // Highlight pixels become SandYellow. x <= lastHighlightX holds only in a
                    // column where a highlight pixel was already met higher up, so text pixels
                    // below it are remapped: the exact highlight text colour becomes ForeColor,
                    // and smoothed edge pixels blend from SandYellow toward ForeColor. A pixel at
                    // half the highlight-to-text distance lands halfway.
                    for (int y = topLeft.Y; y <= bottomRight.Y; y++) {
                        Color pixel = m_Bitmap.GetPixel(x, y);
                        if (pixel.ToArgb() == highlight.ToArgb()) {
                            inSelection = true;
                            lastHighlightX = x;
                            pixel = LMSColor.SandYellow;
                        } else if (inSelection && x <= lastHighlightX) {
                            if (pixel.ToArgb() == highlightText.ToArgb()) {
                                pixel = this.ForeColor;
                            } else {
                                double factor = ColorDist(highlight, pixel) * scale;
                                pixel = CalcColor(LMSColor.SandYellow, this.ForeColor, factor);
                            }
                        }
                        m_Bitmap.SetPixel(x, y, pixel);
                    }
                }
            }
        }

        protected override void WndProc(ref Message m) {
            switch (m.Msg) {
            case WM_PAINT:
                // The native paint runs first, so the overlay image and border rings are drawn on
                // top of it.
                base.WndProc(ref m);
                UpdateSelectionImage();
                DrawRALVONOTextBox();
                return;
            case WM_LBUTTONDBLCLK:
                // The colour is saved before switching to SandYellow; the native handler then
                // processes the double-click before the overlay is rebuilt.
                m_OldBackColor = this.BackColor;
                this.BackColor = LMSColor.SandYellow;
                m_bSelectAll = true;
                base.WndProc(ref m);
                UpdateSelectionImage();
                return;
            case WM_LBUTTONDOWN:
                base.WndProc(ref m);
                // A single click ends select-all and reports SelectedAll as false.
                if (m_bSelectAll) {
                    this.BackColor = m_OldBackColor;
                }
                m_bSelectAll = false;
                SendSelectionChangedEvent(m_bSelectAll);
                return;
            case WM_RBUTTONUP:
                // Not passed to the base class. With a menu set, it opens at the client point
                // packed in lParam (low word x, high word y), and the I-beam cursor is then
                // restored.
                if (m_ContextMenu != null) {
                    this.Cursor = Cursors.Arrow;
                    m_ContextMenu.Show(this, new Point(Tools.LoWord(m.LParam.ToInt32()), Tools.HiWord(m.LParam.ToInt32())));
                }
                this.Cursor = Cursors.IBeam;
                return;
            case WM_MOUSEMOVE:
                base.WndProc(ref m);
                // Refreshes only while dragging with the left button and with no other button or
                // key flag set in wParam.
                if ((int)m.WParam == MK_LBUTTON) {
                    UpdateSelectionImage();
                }
                return;
            case WM_KEYDOWN:
                base.WndProc(ref m);
                if (m_bSelectAll) {
                    this.BackColor = m_OldBackColor;
                }
                m_bSelectAll = false;
                // Shift alone, or Ctrl with Shift, extends the selection, so the overlay is
                // rebuilt and Enter is not checked; any other key hides the overlay.
                if (Control.ModifierKeys == Keys.Shift || (Control.ModifierKeys & Keys.Control) == Keys.Control && (Control.ModifierKeys & Keys.Shift) == Keys.Shift) {
                    UpdateSelectionImage();
                    return;
                }
                m_PictureBox.Visible = false;
                if ((int)m.WParam == (int)Keys.Enter) {
                    SendTextSubmittedWithSignal();
                }
                return;
            default:
                base.WndProc(ref m);
                return;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public new ContextMenu ContextMenu {
            // Hides the inherited menu; the right-click path uses RALVONOContextMenu.
            get { return null; }
        }

        [Browsable(true)]
        [Category("Appearance")]
        [Description("Set a border to a stand alone textbox, or deselect the border for an embedded textbox")]
        public bool Border {
            get { return m_bBorder; }
            set {
                m_bBorder = value;
                if (m_bBorder) {
                    // Switches the native border style; when Border is on, DrawRALVONOTextBox also
                    // paints its own rings over it.
                    this.BorderStyle = BorderStyle.Fixed3D;
                } else {
                    this.BorderStyle = BorderStyle.None;
                }
                this.Invalidate();
            }
        }

        public Color BorderColorTop {
            get { return m_BorderColTop; }
            set {
                m_BorderColTop = value;
                // Repaints at once, so the new border colour shows without waiting for another
                // paint.
                this.Invalidate();
                this.Update();
            }
        }

        public Color BorderColorBottom {
            get { return m_BorderColBottom; }
            set {
                m_BorderColBottom = value;
                this.Invalidate();
                this.Update();
            }
        }

        public bool AutoSubmit {
            get { return m_bAutoSubmit; }
            set {
                m_bAutoSubmit = value;
                // Enabling starts the countdown at once, so one submit follows after
                // SubmitInterval even with no edit; disabling cancels a pending one.
                m_Timer.Enabled = m_bAutoSubmit;
            }
        }

        public bool SubmitTextOnLostFocus {
            get { return m_SubmitTextOnLostFocus; }
            set { m_SubmitTextOnLostFocus = value; }
        }

        public int SubmitInterval {
            get { return m_Timer.Interval; }
            // In milliseconds; a Windows Forms Timer throws ArgumentOutOfRangeException for values
            // below 1.
            set { m_Timer.Interval = value; }
        }

        public bool ColorSignalIfSubmitted {
            // Read by SendTextSubmittedWithSignal to decide whether Enter flashes SignalColor.
            get { return m_bDoColorSignal; }
            set { m_bDoColorSignal = value; }
        }

        public Color SignalColor {
            get { return m_cSignalColor; }
            set { m_cSignalColor = value; }
        }

        public int SignalInterval {
            // Flash length in milliseconds.
            get { return m_TimerSignal.Interval; }
            set { m_TimerSignal.Interval = value; }
        }

        [Category("Behavior")]
        [Browsable(false)]
        [Description("Gets or sets the RALVONOContextMenu associated with the control.")]
        [DefaultValue("")]
        public RALVONOContextMenu RALVONOContextMenu {
            // Shares m_ContextMenu with LMSContextMenu; setting either replaces the menu used by
            // the right-click path.
            get { return m_ContextMenu; }
            set { m_ContextMenu = value; }
        }

        /// <summary>
        /// The same menu as RALVONOContextMenu, under the library's second prefix.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public RALVONOContextMenu LMSContextMenu {
            get { return m_ContextMenu; }
            set { m_ContextMenu = value; }
        }

        /// <summary>
        /// Gets or sets whether only an integer can be typed: digits and a leading sign.
        /// </summary>
        [Category("Behavior")]
        [DefaultValue(false)]
        public bool IsIntDigit {
            get { return m_bIsIntDigit; }
            set { m_bIsIntDigit = value; }
        }

        /// <summary>
        /// Gets or sets whether only a decimal number can be typed: digits, a leading sign and the
        /// decimal separator of the current culture.
        /// </summary>
        [Category("Behavior")]
        [DefaultValue(false)]
        public bool IsDoubleDigit {
            get { return m_bIsDoubleDigit; }
            set { m_bIsDoubleDigit = value; }
        }

        /// <summary>
        /// Refuses the characters a number field does not take; control keys always pass.
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e) {
            // Digits and control characters always pass. A minus is taken only when the selection
            // starts at 0. In decimal mode, a character of the culture's separator is taken only
            // if Text does not yet hold it, so typing a second "." into "12.5" is refused. Handled
            // stops insertion, but base still raises KeyPress to handlers.
            if ((m_bIsIntDigit || m_bIsDoubleDigit) && !char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar)) {
                string strSeparator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
                bool bSign = e.KeyChar == '-' && this.SelectionStart == 0;
                bool bSeparator = m_bIsDoubleDigit && strSeparator.IndexOf(e.KeyChar) >= 0 && this.Text.IndexOf(strSeparator) < 0;
                if (!bSign && !bSeparator) {
                    e.Handled = true;
                }
            }
            base.OnKeyPress(e);
        }

        public class SelectionChangedArgs : EventArgs {
            /// <summary>
            /// Carries m_bSelectAll at the moment the event was raised.
            /// </summary>
            public bool SelectedAll;

            public SelectionChangedArgs() {
            }
        }

        /// <summary>
        /// Overlay that cannot take focus and paints double-buffered, so focus and keys stay with
        /// the text box.
        /// </summary>
        public class uPictureBox : PictureBox {
            public uPictureBox() {
                this.SetStyle(ControlStyles.Selectable, false);
                this.SetStyle(ControlStyles.UserPaint, true);
                this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
                this.SetStyle(ControlStyles.DoubleBuffer, true);
                this.Cursor = null;
                this.Enabled = true;
                SizeMode = PictureBoxSizeMode.Normal;
            }

            protected override void WndProc(ref Message m) {
                if (m.Msg == WM_LBUTTONDOWN || m.Msg == WM_RBUTTONDOWN || m.Msg == WM_LBUTTONDBLCLK || m.Msg == WM_MOUSELEAVE || m.Msg == WM_MOUSEMOVE) {
                    // Mouse messages are posted unchanged to the text box; with the overlay docked
                    // at the client origin, the coordinates in lParam still point to the same
                    // place.
                    WindowsAPI.PostMessage(this.Parent.Handle, m.Msg, m.WParam.ToInt32(), m.LParam.ToInt32());
                    return;
                }
                if (m.Msg == WM_LBUTTONUP) {
                    // Left-button up is not forwarded; the text box is made to repaint, and its
                    // WM_PAINT path rebuilds the overlay for the final selection.
                    this.Parent.Invalidate();
                    return;
                }
                base.WndProc(ref m);
            }
        }
    }
}
