/*
 * A player toolbar of seven ToolBarBtn children (first, backwards, play/pause, forwards, last,
 * repeat and ping-pong) laid out in a row or a column on a rounded, shadowed panel. Each button's
 * Click goes to OnButtonClicked, which dispatches on the button's Name to a handler that raises
 * the matching public event; the four navigation handlers stop playback first. While Play is
 * checked, a WinForms timer raises Forward on each tick. The buttons are positioned in OnPaint,
 * and the control sizes itself from the summed button sizes whenever the buttons, the appearance
 * or the size change.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using VelmeTro.SubControls;
using VelmeTro.Drawing;
using VelmeTro.General;

namespace VelmeTro.GUI
{
    /// <summary>
    /// Class to handle the preview of images and playing of series
    /// </summary>
    public class LMSPlayerButtons : LMSBufferedUserControl
    {
        #region Private/Protected/Internal Variables

        /// <summary>
        /// Tick interval in milliseconds. InitTimer writes it whenever UseTimer is true, so setting
        /// UseTimer to true resets any Interval set earlier to 200.
        /// </summary>
        private const int   DEFAULT_INTERVAL = 200;
        protected EnumAppearance m_eAppearance;
        private   System.Windows.Forms.Timer m_PlayTimer;
        /// <summary>
        /// The instances from these initializers are replaced by CreateButton results in
        /// Initialize.
        /// </summary>
        private	  ToolBarBtn BtnFirst = new ToolBarBtn();
        private	  ToolBarBtn BtnBackwards = new ToolBarBtn();
        public	  ToolBarBtn BtnPlay = new ToolBarBtn();
        private	  ToolBarBtn BtnForward = new ToolBarBtn();
        private	  ToolBarBtn BtnLast = new ToolBarBtn();
        public    ToolBarBtn BtnRepeat = new ToolBarBtn();
        public    ToolBarBtn BtnPingPong = new ToolBarBtn();
        
        /// <summary>
        /// Top-left point of the first button: OnPaint starts placing buttons here, and
        /// SetControlSize adds it to the summed button extent.
        /// </summary>
        private   Point  m_StartDrawPoint = new Point(1,1);
        /// <summary>
        /// Pixel gap between neighbouring buttons; AllButtonsHeight and AllButtonsWidth count it
        /// once for each button.
        /// </summary>
        private         const int nButtonDist = 1;
        /// <summary>
        /// Pixels reserved on the right and bottom edges for the drop shadow.
        /// </summary>
        private   const int nShadowWith = 2;
        private ToolBarBtnSize m_eButtonSize = ToolBarBtnSize.Middle;
        /// <summary>
        /// Buttons keyed by name. Hashtable.Add throws on a duplicate key, so Initialize can fill
        /// this table only once for each instance.
        /// </summary>
        private System.Collections.Hashtable m_ButtonTable = new System.Collections.Hashtable();
        /// <summary>
        /// When false, the tick handler is unhooked and StartTimer does nothing, so Play only
        /// switches its image and raises Play or Stop.
        /// </summary>
        private bool m_useTimer = true;
        #endregion
        #region Constructor, Dispose
        public LMSPlayerButtons() : this(EnumAppearance.Horizontal) {}

        public LMSPlayerButtons(EnumAppearance appearance)
        {
            // The appearance field is set before the buttons are created, so SetControlSize inside
            // Initialize sizes by the argument.
            this.m_eAppearance = appearance;
            Initialize(appearance);
            // Creates the timer; Interval, StartTimer and StopTimer all dereference it.
            InitTimer();
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // Stops the ticks so no Forward is raised once the control is disposed.
            StopTimer();
        }

        #endregion

        #region Event Definition
        /// <summary>
        /// Every event here is raised with null instead of EventArgs, so handlers must not read the
        /// args.
        /// </summary>
        public event System.EventHandler Play;
        public event System.EventHandler Stop;
        public event System.EventHandler Forward;
        public event System.EventHandler Backward;
        public event System.EventHandler First;
        public event System.EventHandler Last;
        #endregion

         #region public methodes

        public void StopPlaying()
        {
            // Play is reset to unchecked with its play image from the control's resources, and
            // Stop is raised even if nothing was playing.
            ResourceManager rm = new ResourceManager(typeof(LMSPlayerButtons));

            StopTimer();
            this.BtnPlay.CheckState = false;
            this.BtnPlay.Image = (Image)(rm.GetObject("BtnPlay.Image"));
            if (this.Stop != null) 
                Stop(this, null);         
        }

        public void StartPlaying()
        {
            // The state, the pause image, the Play event and the timer change as on a click.
            this.BtnPlay.CheckState = true;
            this.BtnPlay.Image = VelmeTro.General.ResourceObjects.Instance.GetBitmap("PLAYER_BUTTON_PAUSE");
            if (this.Play != null) 
                Play(this, null);
            this.StartTimer();
        }
        #endregion
        #region Properties

        /// <summary>
        /// Reads and writes the timer directly; a later UseTimer = true overwrites the value.
        /// </summary>
        [System.ComponentModel.DefaultValue(DEFAULT_INTERVAL)]
        public int Interval
        {
            get { return this.m_PlayTimer.Interval; }
            set {this.m_PlayTimer.Interval = value;}
        }

        [System.ComponentModel.DefaultValue(true)]
        [Browsable(false)]
        public bool UseTimer
        {
            get { return this.m_useTimer; }
            // Re-runs InitTimer so the tick subscription matches the new value.
            set {this.m_useTimer = value; InitTimer();}
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            // Keeps BackColor equal to the parent's, both here and when the parent's colour
            // changes.
            if ( this.Parent != null ) this.BackColor = this.Parent.BackColor;
        }

        protected override void OnParentBackColorChanged(EventArgs e)
        {
            base.OnParentBackColorChanged(e);
            if ( this.Parent != null ) this.BackColor = this.Parent.BackColor; 
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize (e);
            // Any outside resize is replaced by the size computed from the buttons, so the control
            // cannot be sized freely.
            SetControlSize(ToolBarBtn.GetSize(m_eButtonSize));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint (e);
            // Buttons are laid out at paint time. Each one is placed at the running point, and the
            // point then moves past it plus nButtonDist.
            int xPoint = this.m_StartDrawPoint.X;
            int yPoint= this.m_StartDrawPoint.Y;
            Graphics G = e.Graphics;
            //draw back
            LMSColor col = new LMSColor(this.Enabled);
            GraphicsPath myPath = new GraphicsPath();
            Pen DistPen = new Pen(col.GetAgateGray());
            DistPen.Width = 1.0f;

            ToolBarBtn CurBtn = null;
      
            if (this.Appearance == EnumAppearance.Vertical)
            {
                // The shadow path starts 4 px down, below the rounded top, and the body is drawn
                // one pixel inside the shadow margin. For example, Width 30 and Height 100 give a
                // shadow of (0,4,28,94) and a body of (0,0,27,97).
                myPath.AddRectangle(new Rectangle(0, 4 , this.Width - nShadowWith, this.Height - (4 + nShadowWith)));
                G.SmoothingMode = SmoothingMode.AntiAlias;

                VelmeTro.Drawing.Shadow Shadow = new VelmeTro.Drawing.Shadow(myPath,Shadow.ShadowStyle.BottomRight);
                Shadow.Enabled = this.Enabled;
                Shadow.Render(G);
	
                Draw.OutlinedSpecialRoundedRect(G, this.BackColor,col.GetAgateGray(), new Rectangle(0,0, this.Width - (nShadowWith + 1), this.Height - (nShadowWith + 1)), new Size(14, 14),RoundedCorner.Top);




                // Buttons are stacked top to bottom in Controls order.
                for (int i = 0;i <this.Controls.Count;i++)
                {
                    if (this.Controls[i] is ToolBarBtn)
                    {
                        CurBtn = (ToolBarBtn)this.Controls[i];
                        // A button is moved and refreshed only when its place changes: under Mono
                        // refreshing a button repaints this control too, which would come back here.
                        bool bMoved = CurBtn.Location != new Point(xPoint,yPoint);
                        CurBtn.Location = new Point(xPoint,yPoint);
                        yPoint= CurBtn.Bottom + nButtonDist;
                        // No separator is drawn after the last child control.
                        if (i != (this.Controls.Count -1)) G.DrawLine(DistPen,new Point(0,CurBtn.Bottom),new Point(this.Width - (nShadowWith + 1),CurBtn.Bottom));
                        if (bMoved) CurBtn.Refresh();
					
                    }
                }
            }
            else if (this.Appearance == EnumAppearance.Horizontal)
            {
                // Here the shadow starts 4 px to the right, past the rounded left end. For
                // example, Width 200 and Height 30 give a shadow of (4,0,194,28) and a body of
                // (0,0,197,27).
                myPath.AddRectangle(new Rectangle(4,0 , this.Width - (4+nShadowWith), this.Height - nShadowWith));
                G.SmoothingMode = SmoothingMode.AntiAlias;
                VelmeTro.Drawing.Shadow Shadow = new VelmeTro.Drawing.Shadow(myPath,Shadow.ShadowStyle.BottomRight);
                Shadow.Enabled = this.Enabled;
                Shadow.Render(G);
	
                Draw.OutlinedSpecialRoundedRect(G, this.BackColor,col.GetAgateGray(), new Rectangle(0,0, this.Width - (nShadowWith + 1), this.Height - (nShadowWith + 1)), new Size(14, 14),RoundedCorner.Left);

                for (int i = 0;i <this.Controls.Count;i++)
                {
                    if (this.Controls[i] is ToolBarBtn)
                    {
                        CurBtn = (ToolBarBtn)this.Controls[i];
                        // In this branch the buttons are moved without an explicit Refresh.
                        CurBtn.Location = new Point(xPoint,yPoint);
                        xPoint= CurBtn.Right + nButtonDist;
                        if (i != (this.Controls.Count -1)) G.DrawLine(DistPen,new Point(CurBtn.Right,0),new Point(CurBtn.Right,this.Height - (nShadowWith + 1)));
                    
                    }
                }
            }

            myPath.Dispose();

        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown (e);
        }
 
        #endregion
     
        /// <summary>
        /// Steps only while a Forward listener exists and the timer is running. The timer is
        /// stopped while Forward runs so a slow handler cannot let ticks pile up, and it restarts
        /// only if Play is still checked, so a handler that calls StopPlaying ends playback.
        /// </summary>
        private void PlayTimer_Elapsed(Object sender, EventArgs e)
        {
            if (this.Forward != null && this.m_PlayTimer.Enabled) 
            {
                this.m_PlayTimer.Stop();
                Forward(this, null);
                if (this.BtnPlay.CheckState) this.m_PlayTimer.Start();
            }
        }

      private void Initialize(EnumAppearance appearance)
      {
          ResourceManager rm = new ResourceManager(typeof(LMSPlayerButtons));
          // Horizontal mode rounds the left end of First and vertical mode rounds the top of Last,
          // matching the rounded corner OnPaint draws for each mode.
          if (appearance == EnumAppearance.Horizontal)
          {
              this.BtnFirst = CreateButton("First",ToolBarBtnBorder.LeftRound , ToolBarBtnStyle.ToggleButton);
              this.BtnBackwards = CreateButton("Backwards",ToolBarBtnBorder.Rectangle , ToolBarBtnStyle.ToggleButton);
              this.BtnPlay = CreateButton("Play",ToolBarBtnBorder.Rectangle , ToolBarBtnStyle.PushButton);
              this.BtnForward = CreateButton("Forwards",ToolBarBtnBorder.Rectangle , ToolBarBtnStyle.ToggleButton);
              this.BtnLast  = CreateButton("Last",ToolBarBtnBorder.Rectangle , ToolBarBtnStyle.ToggleButton);

              this.BtnFirst.Image = (Image)(rm.GetObject("BtnFirst.Image"));
              this.BtnBackwards.Image = (Image)(rm.GetObject("BtnBackwards.Image"));
              this.BtnPlay.Image = (Image)(rm.GetObject("BtnPlay.Image"));
              this.BtnForward.Image = (Image)(rm.GetObject("BtnForward.Image"));
              this.BtnLast.Image = (Image)(rm.GetObject("BtnLast.Image"));
              
              this.Controls.Add(this.BtnFirst);
              this.Controls.Add(this.BtnBackwards);
              this.Controls.Add(this.BtnPlay);
              this.Controls.Add(this.BtnForward);
              this.Controls.Add(this.BtnLast);

              m_ButtonTable.Add("First",this.BtnFirst);
              m_ButtonTable.Add("Backwards",this.BtnBackwards);
              m_ButtonTable.Add("Play",this.BtnPlay);
              m_ButtonTable.Add("Forwards",this.BtnForward);
              m_ButtonTable.Add("Last",this.BtnLast);

          }
          else
          {
              this.BtnFirst = CreateButton("First",ToolBarBtnBorder.Rectangle , ToolBarBtnStyle.ToggleButton);
              this.BtnBackwards = CreateButton("Backwards",ToolBarBtnBorder.Rectangle , ToolBarBtnStyle.ToggleButton);
              this.BtnPlay = CreateButton("Play",ToolBarBtnBorder.Rectangle , ToolBarBtnStyle.PushButton);
              this.BtnForward = CreateButton("Forwards",ToolBarBtnBorder.Rectangle , ToolBarBtnStyle.ToggleButton);
              this.BtnLast  = CreateButton("Last",ToolBarBtnBorder.TopRound , ToolBarBtnStyle.ToggleButton);

              // In vertical mode every button except Play takes an arrow bitmap from
              // ResourceObjects instead of the control's resource file.
              this.BtnFirst.Image = ResourceObjects.Instance.GetBitmap("PLAYER_BUTTON_BOTTOM");
              this.BtnBackwards.Image = ResourceObjects.Instance.GetBitmap("PLAYER_BUTTON_DOWN");
              this.BtnPlay.Image = (Image)(rm.GetObject("BtnPlay.Image"));
              this.BtnForward.Image = ResourceObjects.Instance.GetBitmap("PLAYER_BUTTON_UP");
              this.BtnLast.Image = ResourceObjects.Instance.GetBitmap("PLAYER_BUTTON_TOP");
              
              this.Controls.Add(this.BtnLast);
              this.Controls.Add(this.BtnForward);
              this.Controls.Add(this.BtnPlay);
              this.Controls.Add(this.BtnBackwards);
              this.Controls.Add(this.BtnFirst);

              m_ButtonTable.Add("Last",this.BtnLast);
              m_ButtonTable.Add("Forwards",this.BtnForward);
              m_ButtonTable.Add("Play",this.BtnPlay);
              m_ButtonTable.Add("Backwards",this.BtnBackwards);
              m_ButtonTable.Add("First",this.BtnFirst);

          }

          // Repeat and PingPong follow the five navigation buttons in both modes.
          BtnRepeat = CreateButton("Repeat",ToolBarBtnBorder.Rectangle , ToolBarBtnStyle.PushButton);
          BtnRepeat.Image = (Image)(rm.GetObject("BtnRepeat.Image"));
          this.Controls.Add(BtnRepeat);
          m_ButtonTable.Add("Repeat",this.BtnRepeat);

          BtnPingPong = CreateButton("PingPong",ToolBarBtnBorder.Rectangle , ToolBarBtnStyle.PushButton);
          BtnPingPong.Image = (Image)(rm.GetObject("BtnPing-pong.Image"));	
          BtnPingPong.DisabledImage = (Image)(rm.GetObject("BtnPing-pongDisabled.Image"));
          // PingPong starts disabled and is enabled only while Repeat is checked. It has no case
          // in OnButtonClicked, so its click raises no event here and callers read its CheckState
          // through the public field.
          BtnPingPong.Enabled = false;

          this.Controls.Add(BtnPingPong);
          m_ButtonTable.Add("PingPong",this.BtnPingPong);

          this.SuspendLayout();
          // Sizes the control once, after all seven buttons exist.
          SetControlSize(ToolBarBtn.GetSize(m_eButtonSize));

          this.Name            = "LMSPlayerButtons";

          this.ResumeLayout(false);
        }




        /// <summary>
        /// Builds a button wired to OnButtonClicked. The Name set here is the key that
        /// OnButtonClicked switches on, so it must match one of those case labels. Resizing after
        /// each creation grows the control as buttons are added.
        /// </summary>
        private ToolBarBtn CreateButton(string Name, ToolBarBtnBorder eBorderStyle ,ToolBarBtnStyle BtnStyle)
        {
            ToolBarBtn TempBtn = new ToolBarBtn();
            TempBtn.CheckState = false;
            TempBtn.Click += new System.EventHandler(OnButtonClicked);
            TempBtn.Parent = this;
            TempBtn.Index = this.Controls.Count;
            TempBtn.BtnSize = m_eButtonSize;
            TempBtn.Style = BtnStyle;
            TempBtn.SetButtonBorder(eBorderStyle);
          
            TempBtn.Name = Name;
            TempBtn.ForeColor = Color.Black;
            TempBtn.Font = FontHelper.DefaultFont;

            SetControlSize(TempBtn.Size);

            return TempBtn;
        }
        

        private void RemoveButton(ToolBarBtn Btn)
        {
            Btn.Click -= new System.EventHandler(OnButtonClicked);
            this.Controls.Remove(Btn);
            Btn.Dispose();
            SetControlSize(Btn.Size);
        }

        /// <summary>
        /// Each navigation handler first ends playback, which raises Stop, and then raises its own
        /// event, so a Backward subscriber always sees Stop first.
        /// </summary>
        private void BtnBackwards_Clicked()
        {
            this.StopPlaying();
            if (this.Backward != null)  
                Backward(this, null);  
        }

        private void BtnFirst_Clicked()
        {
            this.StopPlaying();
            if (this.First != null)  
                First(this, null);  
        }

        private void BtnForward_Clicked()
        {
            this.StopPlaying();
            if (this.Forward != null) 
                Forward(this, null);
        }

        private void BtnLast_Clicked()
        {
            this.StopPlaying();
            if (this.Last != null) 
                Last(this, null);
        }

        private void BtnPlay_Clicked()
        {
            ResourceManager rm = new ResourceManager(typeof(LMSPlayerButtons));

            // Checked is treated as playing: show the pause image, raise Play, start the timer.
            // Unchecked restores the play image, stops the timer and raises Stop.
            if (this.BtnPlay.CheckState )
            {
                this.BtnPlay.Image = VelmeTro.General.ResourceObjects.Instance.GetBitmap("PLAYER_BUTTON_PAUSE");
                if (this.Play != null) 
                    Play(this, null);
                this.StartTimer();
            }
            else
            {
                this.BtnPlay.Image = (Image)(rm.GetObject("BtnPlay.Image"));
                this.StopTimer();
                if (this.Stop != null) 
                    Stop(this, null);         
            }
        }

        private void BtnRepeat_Clicked()
        {
            // Turning Repeat off also unchecks PingPong, so PingPong is not left checked while
            // disabled.
            if (this.BtnRepeat.CheckState == true)this.BtnPingPong.Enabled = true;
            else 
            {
                this.BtnPingPong.Enabled = false;
                this.BtnPingPong.CheckState = false;
            }
        }

        private void OnButtonClicked(object sender,EventArgs e)
        {
            // Senders that are not buttons are ignored, and so are names with no case, such as
            // PingPong.
            if (!(sender is ToolBarBtn)) return;

            ToolBarBtn curBtn = (ToolBarBtn)sender;

            switch (curBtn.Name)
            {
                case "Play" :   this.BtnPlay_Clicked();break;
                case "First" :  this.BtnFirst_Clicked();break;
                case "Last" :   this.BtnLast_Clicked();break;
                case "Backwards" :  this.BtnBackwards_Clicked();break;
                case "Forwards" :  this.BtnForward_Clicked();break;
                case "Repeat" :  this.BtnRepeat_Clicked();break;
            }
        }

        [System.ComponentModel.Browsable(true)]
        public EnumAppearance Appearance
        {
            get
            {
                return m_eAppearance;
            }
            set
            {
                // Only the rounded ends change; the images and child order set by Initialize stay
                // those of the appearance passed to the constructor.
                this.m_eAppearance = value;
                if (this.BtnFirst != null) 
                {
                    if (value == EnumAppearance.Horizontal)
                    {
                        this.BtnFirst.SetButtonBorder(ToolBarBtnBorder.LeftRound);
                        this.BtnLast.SetButtonBorder(ToolBarBtnBorder.Rectangle);

                    }
                    else
                    {
                        this.BtnLast.SetButtonBorder(ToolBarBtnBorder.TopRound);
                        this.BtnFirst.SetButtonBorder(ToolBarBtnBorder.Rectangle);
                    }
                }

                // Resizes and repaints, so OnPaint lays the buttons out along the new axis.
                SetControlSize(ToolBarBtn.GetSize(this.m_eButtonSize));
                this.Refresh();
            }
        }

        [Browsable(false)]
        public int AllButtonsHeight
        {
            get
            {
                // Sums each button's extent plus one gap; for example, seven buttons of height 24
                // give 7 × 25 = 175.
                int sum =0;
                for (int i = 0; i<this.Controls.Count;i++)
                {
                    if (this.Controls[i] is ToolBarBtn)
                    {
                        ToolBarBtn CurBtn = (ToolBarBtn)this.Controls[i];
                        sum += CurBtn.Height + nButtonDist;
                    }
                }
                return sum;
            }
        }
        [Browsable(false)]
        public int AllButtonsWidth
        {
            get
            {
                int sum =0;
                for (int i = 0; i<this.Controls.Count;i++)
                {
                    if (this.Controls[i] is ToolBarBtn)
                    {
                        ToolBarBtn CurBtn = (ToolBarBtn)this.Controls[i];
                        sum += CurBtn.Width + nButtonDist;
                    }
                }
                return sum;
            }
        }

        private void SetControlSize(System.Drawing.Size ButtonSize)
        {
            // Vertical: height = start Y + summed heights and gaps + shadow, and width = button
            // width + shadow on both sides. For example, seven 24×24 buttons give a height of 1 +
            // 175 + 2 = 178 and a width of 24 + 4 = 28. Horizontal mode mirrors this on the other
            // axis, and ButtonSize supplies only the cross-axis extent.
            if (Appearance ==EnumAppearance.Vertical)
            {
                this.Height = m_StartDrawPoint.Y + this.AllButtonsHeight + nShadowWith; 
                this.Width = ButtonSize.Width + nShadowWith +nShadowWith;
            }
            if (Appearance ==EnumAppearance.Horizontal)
            {
                this.Width = m_StartDrawPoint.X + this.AllButtonsWidth + nShadowWith; 
                this.Height = ButtonSize.Height + nShadowWith +nShadowWith;
            }
            // The repaint is what places the buttons at their new positions.
            this.Refresh();

        }

        private void InitTimer()
        {
            // The timer is created only once; later calls only rewire it.
            if (this.m_PlayTimer == null) this.m_PlayTimer = new System.Windows.Forms.Timer();
            if (this.UseTimer)
            {
                this.m_PlayTimer.Interval = DEFAULT_INTERVAL;
                // Removing the handler before adding it keeps exactly one subscription, however
                // often InitTimer runs.
                this.m_PlayTimer.Tick -= new EventHandler(PlayTimer_Elapsed);
                this.m_PlayTimer.Tick += new EventHandler(PlayTimer_Elapsed);
            }
            else if (this.m_PlayTimer != null)
            {
                StopTimer();
                this.m_PlayTimer.Tick -= new EventHandler(PlayTimer_Elapsed);
            }
        }
        private void StartTimer()
        {
            // With UseTimer false the timer never starts, so no Forward ticks are raised.
            if (this.UseTimer)
            {
                this.m_PlayTimer.Start();
            }
        }

        private void StopTimer()
        {
            this.m_PlayTimer.Stop();
        }
        #region embedded classes

        public class PlayerEventArgs : EventArgs
		{
			public PlayerEventArgs()
			{
			}
		}

        #endregion
    }
}
