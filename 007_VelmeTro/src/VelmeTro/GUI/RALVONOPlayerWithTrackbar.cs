using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using VelmeTro.Drawing;
using VelmeTro.General;

namespace VelmeTro.GUI
{
    /// <summary>
    /// The RALVONOPlayerWithTrackbar that encapsulates all player buttons and the trackbar that update a caption.
    /// </summary>
    public class RALVONOPlayerWithTrackbar : LMSBufferedUserControl
    {
        /// <summary>
        /// Instance of RALVONOViewerTrackbarWithTextbox
        /// </summary>
        private RALVONOViewerTrackbarWithTextbox ralvonoViewerTrackbarWithTextbox;

        /// <summary>
        /// Instance of RALVONOPlayerButtons
        /// </summary>
        protected LMSPlayerButtons ralvonoPlayerButtons;

        /// <summary>
        /// Appearance of the custom control; determines whether the appearance will be set to vertical;
        /// horizontal or get it from config file (file containing the appearance settings)
        /// </summary>
        protected EnumAppearance m_eAppearance;

        /// <summary>
        /// Shows the current speed of the player buttons.
        /// </summary>
        protected LMSLabel mSpeedLabel = new LMSLabel();

        #region Events
        /// <summary>
        /// Event to be called when the value of the trackbar changes
        /// </summary>
        [Category("Action"), Description("Occurs when value of trackbar changes"), Browsable(true)]
        public event System.EventHandler TrackbarValueChangedEvent;

        /// <summary>
        /// Event to be called when scrolled through the trackbar
        /// </summary>
        [Browsable(true), Category("Action"), Description("Occurs when the trackbar is scrolled")]
        public event System.EventHandler TrackbarScrollEvent;
        #endregion

        /// <summary>
        /// Multi-threaded access on incrementing/decrementing the trackbar
        /// either by pressing the corresponding player button or by scrolling
        /// the trackbar synchronously.
        /// </summary>
        private System.Threading.Mutex m_Mutex = new System.Threading.Mutex();

        /// <summary>
        /// Height of this control defined at design time. Value of this control's height will always be maximum height
        /// </summary>
        private int m_nMaxHeight = 28;

        /// <summary>
        /// Width of this control defined at design time. Value of this control's width will always be maximum width
        /// </summary>
        private int m_nMaxWidth = 28;

        /// <summary>
        /// Constructor setting the styles of the control
        /// </summary>
        /// <param name="appearance">Appearance of this control</param>
        public RALVONOPlayerWithTrackbar(EnumAppearance appearance)
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            // Needs be called to create the necessary controls
            ralvonoPlayerButtons = new LMSPlayerButtons(appearance);
            ralvonoViewerTrackbarWithTextbox = new RALVONOViewerTrackbarWithTextbox();

            Name = "RALVONOPlayerWithTrackbar";

            InstallControls();

            // The Appearance setter has to run after InstallControls. It calls PositionControls,
            // which reads the Right and Bottom of the child controls and sizes the slider from
            // them.
            Appearance = appearance;

            #region Add Event Handling
            // Slider events are forwarded with this control as the sender, so subscribers never
            // see the inner slider.
            ralvonoViewerTrackbarWithTextbox.ImageSlider.ValueChanged += new System.EventHandler(ImageSlider_ValueChanged);
            ralvonoViewerTrackbarWithTextbox.ImageSlider.Scroll += new System.EventHandler(ImageSlider_Scroll);

            ralvonoPlayerButtons.Backward += new System.EventHandler(OnPlayerButtonsBackward);
            ralvonoPlayerButtons.First += new System.EventHandler(OnPlayerButtonsFirst);
            ralvonoPlayerButtons.Forward += new System.EventHandler(OnPlayerButtonsForward);            
            ralvonoPlayerButtons.Last += new System.EventHandler(OnPlayerButtonsLast);
            ralvonoPlayerButtons.Play += new System.EventHandler(OnPlayerButtonsPlay);
            ralvonoPlayerButtons.Paint += new System.Windows.Forms.PaintEventHandler(OnPlayerButtonsPaint);
            #endregion
        } // Constructor (RALVONOPlayerWithTrackbar)

        /// <summary>
        /// Method for initializing the controls
        /// </summary>
        private void InstallControls()
        {
            SuspendLayout();

            // The speed label sits at the origin and is always the first block. In horizontal
            // layout it takes the leading 30 pixels, and in vertical layout the top 30 pixels.
            mSpeedLabel.Location = new System.Drawing.Point(0, 0);
            mSpeedLabel.Size = new System.Drawing.Size(30, 30);
            mSpeedLabel.Text = "";
            // The label font is sized at 10 points using the shared FontHelper face.
            mSpeedLabel.Font = new System.Drawing.Font(FontHelper.FontName, 10.0f);
            mSpeedLabel.ForeColor = System.Drawing.Color.White;
            mSpeedLabel.TextAlign = ContentAlignment.MiddleLeft;

            this.ralvonoPlayerButtons.Name = "ralvonoPlayerButtons";
            this.ralvonoPlayerButtons.TabIndex = 0;

            this.ralvonoViewerTrackbarWithTextbox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            // The slider background colour is reused by OnPlayerButtonsPaint for the corner fill,
            // so changing it here keeps both in step.
            this.ralvonoViewerTrackbarWithTextbox.BackColor = Color.FromArgb(87, 91, 94);
            this.ralvonoViewerTrackbarWithTextbox.Name = "ralvonoViewerTrackbarWithTextbox";
            this.ralvonoViewerTrackbarWithTextbox.TabIndex = 1;

            this.Controls.Add(mSpeedLabel);
            this.Controls.Add(ralvonoViewerTrackbarWithTextbox);
            this.Controls.Add(ralvonoPlayerButtons);

            ResumeLayout(false);
        } // Method (InstallControls)

        /// <summary>
        /// Positions the controls inside of this control.
        /// </summary>
        public void PositionControls()
        {
            if (Appearance == EnumAppearance.Horizontal)
            {
                // Horizontal layout runs label, then buttons, then the slider, which fills the
                // remaining width. For example, with a 500 px width, 30 px label and 100 px
                // buttons, the slider gets 500 - 130 = 370 px.
                ralvonoPlayerButtons.Location = new System.Drawing.Point(mSpeedLabel.Right, 0);
                ralvonoViewerTrackbarWithTextbox.Location = new System.Drawing.Point(ralvonoPlayerButtons.Right, 0);
                ralvonoViewerTrackbarWithTextbox.Size = new System.Drawing.Size(this.Width - ralvonoPlayerButtons.Right, this.Height);
            }
            else
            {
                // Vertical layout stacks the same order top to bottom, and the slider fills the
                // remaining height.
                ralvonoPlayerButtons.Location = new System.Drawing.Point(0, mSpeedLabel.Bottom);
                ralvonoViewerTrackbarWithTextbox.Location = new System.Drawing.Point(0, ralvonoPlayerButtons.Bottom);
                ralvonoViewerTrackbarWithTextbox.Size = new System.Drawing.Size(this.Width, this.Height - ralvonoPlayerButtons.Bottom);
            }
        } // Method (PositionControls)

        /// <summary>
        /// Method sets the standard (=horizontal) appearance and changes the orientation of the underlying controls
        /// and the size of this control.
        /// </summary>
        private void InititializeHorizontalView()
        {
            // SuspendLayout is paired here with no ResumeLayout, and the same holds for the
            // vertical setup below.
            SuspendLayout();
            // resets the height (if it has been changed by accident)
            if (Height != m_nMaxHeight) Height = m_nMaxHeight;
            // adapts the underlying controls to horizontal appearance
            ralvonoPlayerButtons.Appearance = EnumAppearance.Horizontal;
            // The anchor follows the orientation. Here the slider stretches with the width, while
            // in vertical mode it stretches with the height.
            ralvonoViewerTrackbarWithTextbox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            ralvonoViewerTrackbarWithTextbox.Appearance = EnumAppearance.Horizontal;
            Size = new Size(500, m_nMaxHeight);
        } // Method (InititializeHorizontalView)

        /// <summary>
        /// Method sets the vertical appearance and changes the orientation of the underlying controls
        /// and the size of this control.
        /// </summary>
        private void InititializeVerticalView()
        {
            SuspendLayout();
            // resets the width (if it has been changed by accident)
            if (Width != m_nMaxWidth) Width = m_nMaxWidth;
             // adapts the underlying controls to vertical appearance
            ralvonoPlayerButtons.Appearance = EnumAppearance.Vertical;
            ralvonoViewerTrackbarWithTextbox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            ralvonoViewerTrackbarWithTextbox.Appearance = EnumAppearance.Vertical;
            Size = new Size(m_nMaxWidth, 500);
        } // Method (InititializeVerticalView)

        /// <summary>
        /// OnResize event handler
        /// </summary>
        /// <param name="e">Event arguments</param>
        protected override void OnResize(System.EventArgs e)
        {
            // A resize along the fixed axis is undone here. Setting Height or Width raises
            // OnResize again, but the inner check then finds the value equal and stops the
            // recursion.
            base.OnResize(e);
            // resets the height or the width (if it has been changed by accident)
            if (Appearance == EnumAppearance.Horizontal)
            {
                if (Height != m_nMaxHeight) Height = m_nMaxHeight;
            }
            else
            {
                if (Width != m_nMaxWidth) Width = m_nMaxWidth;
            }           
            // The children are re-laid out after each resize, so the slider keeps filling the
            // leftover length.
            PositionControls();
        } // Method (OnResize)

        /// <summary>
        /// Gets or Sets the Text of the RALVONOViewerTrackbarWithTextbox
        /// </summary>
        public string Text
        {
            get 
            {
                return ralvonoViewerTrackbarWithTextbox.Text; 
            }
            set
            {
                ralvonoViewerTrackbarWithTextbox.Text = value;
            }
        } // Text

        /// <summary>
        /// Gets an instance of RALVONOViewerTrackbarWithTextbox
        /// </summary>
        public RALVONOViewerTrackbarWithTextbox TrackbarWithTextbox
        {
            get
            {
                return ralvonoViewerTrackbarWithTextbox;
            }
        } // TrackbarWithTextbox

        /// <summary>
        /// Property sets the appearance of the control regarding its orientation
        /// </summary>
        [Browsable(true)]
        public EnumAppearance Appearance
        {
            get
            {
                return m_eAppearance;
            }
            set
            {
                // The field is stored before the Initialize calls, because PositionControls and
                // OnResize, triggered by the size changes, read Appearance to choose the axis.
                m_eAppearance = value;
                if (value == EnumAppearance.Horizontal)
                {
                    InititializeHorizontalView();
                    PositionControls();
                }
                else 
                {
                    InititializeVerticalView();
                    PositionControls();
                }
                // Update forces an immediate repaint after the orientation switch, instead of
                // waiting for the next paint cycle.
                this.Invalidate();
                this.Update();
            }
        } // Appearance

        /// <summary>
        /// Method handling the ValueChanged event
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event arguments</param>
        private void ImageSlider_ValueChanged(object sender, System.EventArgs e)
        {
            if (TrackbarValueChangedEvent != null)
            {
                // Forward the value changed event to the parent control
                TrackbarValueChangedEvent(this, e);
            }
        } // ImageSlider_ValueChanged

        /// <summary>
        /// Method being called when scrolled through the trackbar
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event arguments</param>
        private void ImageSlider_Scroll(object sender, System.EventArgs e)
        {
            if (TrackbarScrollEvent != null)
            {
                TrackbarScrollEvent(this, e);
            }
        } // ImageSlider_Scroll

        /// <summary>
        /// Method to stop playing
        /// </summary>
        public void StopPlaying()
        {
            // StopPlaying may be called during construction or after disposal paths, so the null
            // guard keeps it harmless.
            if (ralvonoPlayerButtons != null)
            {
                ralvonoPlayerButtons.StopPlaying();
            }
        } // StopPlaying

        /// <summary>
        /// Player button 'Backward' event handler
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event arguments</param>
        private void OnPlayerButtonsBackward(Object sender, System.EventArgs e)
        {
            // Manual stepping only applies while Play is not checked, so a button press can't
            // fight the running playback over the slider value.
            if (!ralvonoPlayerButtons.BtnPlay.CheckState)
            {
                // The wait and the release must pair on every path. If the slider setter throws
                // between them, the mutex stays owned by this thread, and waits from other threads
                // block.
                m_Mutex.WaitOne();
                // The slider floor is taken as 0 and Value only drops while above it, so repeated
                // Backward presses stop at frame 0.
                if (ralvonoViewerTrackbarWithTextbox.ImageSlider.Value > 0)
                {
                    ralvonoViewerTrackbarWithTextbox.ImageSlider.Value--;
                }
                m_Mutex.ReleaseMutex();
            }
        } // OnPlayerButtonsBackward

        /// <summary>
        /// Player button 'First' event handler
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event arguments</param>
        private void OnPlayerButtonsFirst(Object sender, System.EventArgs e)
        {
            // Like the other step buttons, First is ignored during playback. Jumps to frame 0 rely
            // on the slider minimum being 0.
            if (!ralvonoPlayerButtons.BtnPlay.CheckState)
            {
                m_Mutex.WaitOne();                
                ralvonoViewerTrackbarWithTextbox.ImageSlider.Value = 0;               
                m_Mutex.ReleaseMutex();
            }
        } // OnPlayerButtonsFirst

        /// <summary>
        /// Player button 'Forward' event handler
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event arguments</param>
        private void OnPlayerButtonsForward(Object sender, System.EventArgs e)
        {
            m_Mutex.WaitOne();
            // The bound check keeps Value within Maximum, so the increment never assigns an
            // out-of-range value to the slider.
            if (ralvonoViewerTrackbarWithTextbox.ImageSlider.Value < ralvonoViewerTrackbarWithTextbox.ImageSlider.Maximum)
            {
                ralvonoViewerTrackbarWithTextbox.ImageSlider.Value++;
            }
            else
            {
                // When Value already equals Maximum, playback is stopped instead of stepping.
                // The slider never goes past Maximum, and an end-of-sequence Forward ends
                // play.
                StopPlaying();
            }
            m_Mutex.ReleaseMutex();
        } // OnPlayerButtonsForward

        /// <summary>
        /// Player button 'Last' event handler
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event arguments</param>
        private void OnPlayerButtonsLast(Object sender, System.EventArgs e)
        {
            // Jumps to the slider Maximum only when not playing. That raises ValueChanged, which
            // is forwarded as TrackbarValueChangedEvent.
            if (!ralvonoPlayerButtons.BtnPlay.CheckState)
            {
                m_Mutex.WaitOne();
                ralvonoViewerTrackbarWithTextbox.ImageSlider.Value = ralvonoViewerTrackbarWithTextbox.ImageSlider.Maximum;
                m_Mutex.ReleaseMutex();
            }
        } // OnPlayerButtonsLast

        /// <summary>
        /// Player button 'Play' event handler
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event arguments</param>
        private void OnPlayerButtonsPlay(Object sender, System.EventArgs e)
        {
            // Rewinds to frame 0 when Play starts on the last frame, so playback restarts from the
            // beginning. The Forward handler stops playing once Value reaches Maximum, so without
            // this rewind Play would stop again on its first step.
            m_Mutex.WaitOne();
            if (ralvonoViewerTrackbarWithTextbox.ImageSlider.Value == ralvonoViewerTrackbarWithTextbox.ImageSlider.Maximum)
            {
                ralvonoViewerTrackbarWithTextbox.ImageSlider.Value = 0;
            }
            m_Mutex.ReleaseMutex();
        } // OnPlayerButtonsPlay

        /// <summary>
        /// Paint event of player button is overridden in order to fill the edge of the trackbar to avoid a white line.
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event arguments</param>
        private void OnPlayerButtonsPaint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // Paints a 2x2 square in the slider background colour at the corner where the buttons
            // meet the slider: the right edge in horizontal mode and the bottom edge in vertical
            // mode. The sender is cast to the button strip, so this handler must only be attached
            // to it.
            Graphics g = e.Graphics;
            LMSPlayerButtons button = (LMSPlayerButtons)sender;
            if (Appearance == EnumAppearance.Horizontal)
            {
                // A new SolidBrush is created on every paint and never disposed.
                g.FillRectangle(new SolidBrush(ralvonoViewerTrackbarWithTextbox.BackColor),
                    new Rectangle(button.Width - 2, 0, 2, 2));
            }
            else
            {
                g.FillRectangle(new SolidBrush(ralvonoViewerTrackbarWithTextbox.BackColor),
                    new Rectangle(0, button.Height - 2, 2, 2));
            }
        } // OnPlayerButtonsPaint
    } // class (RALVONOPlayerWithTrackbar)
} // Namespace (VelmeTro.GUI)
