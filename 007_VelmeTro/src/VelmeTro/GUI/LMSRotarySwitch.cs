/*
 * A square, owner-drawn rotary knob that selects one of a ring of child item controls spaced
 * evenly around it. setDimensions derives the knob and icon-circle rectangles from the control's
 * side and rebuilds an off-screen bitmap; OnPaint draws into that bitmap and then copies it to the
 * screen. Items are placed by angle, with index 0 at the right and later indexes clockwise, and
 * the reverse mapping turns a mouse position back into an index. Mouse drags, item clicks and
 * arrow keys all go through the SelectedIndex setter, which wraps the index, refuses items whose
 * State is false and raises ValueChanged on a real change.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using VelmeTro.General;
using VelmeTro.Collections;
using VelmeTro.Drawing;



namespace VelmeTro.GUI
{
    // --------------------------------------------------------------
    /// <summary>
    /// Summary description for LMSRotarySwitch.
    /// </summary>
    [ToolboxItem(true)]
    public class LMSRotarySwitch : System.Windows.Forms.Control
    {
        // private resource-variables
        private KnobDesign m_Design;
        /// <summary>
        /// The constructor subscribes to this collection's Inserted and Removing events, and the
        /// RotaryItems setter moves those subscriptions, so items added or removed later are placed
        /// and wired by the handlers below.
        /// </summary>
        private RotaryItemCollection m_Items;

        public int Test;
        public int Test1;

        /// <summary>
        /// Backing value for SelectedIndex; only that setter and m_Items_Removing change it.
        /// </summary>
        private int _SelectedIndex;
        /// <summary>
        /// Set while the left button is held after a press inside the knob rectangle, or while an
        /// arrow key is down; OnMouseMove tracks the pointer only while this is true.
        /// </summary>
        public bool isKnobRotating;
        /// <summary>
        /// The knob disc is inset by m_KnobPos on every side of the square, and the icon circle by
        /// m_IconPos; setDimensions rebuilds both.
        /// </summary>
        private Rectangle rKnob;
        private Rectangle rIconCircle;
        private Point pKnob;

        private Rectangle rScale;

        private RALVONOContextMenu m_ContextMenu;

        /// <summary>
        /// Off-screen buffer sized to the whole control. OnPaint draws everything here and then
        /// copies it in one call. setDimensions disposes and recreates it.
        /// </summary>
        private Image OffScreenImage;
        private Graphics gOffScreen;

        /// <summary>
        /// Occurs after the selected index of the rotaryswitch changes.
        /// </summary>
        public event ValueChangedEventHandler ValueChanged;

        /// <summary>
        /// Called by the SelectedIndex setter only after the index has actually changed and the
        /// control has been refreshed.
        /// </summary>
        protected virtual void OnSelectedIndexChanged(System.Object sender)
        {
            if (ValueChanged != null)
            {
                ValueChanged(sender);
            }
        }

        private string _sText = "";
        private Color _colArrow = System.Drawing.Color.Red;
        /// <summary>
        /// Default insets in pixels: with a 200 px side, the icon circle spans 160 px and the knob
        /// spans 120 px.
        /// </summary>
        private int m_IconPos = 20;
        private int m_KnobPos = 40;
		/// <summary>
		/// Constructor.
		/// </summary>
        public LMSRotarySwitch()
        {
            // for Flicker Prevention on Paint:
            this.ResizeRedraw = true;
            // Double buffering together with the empty OnPaintBackground lets each repaint replace
            // the control in one step, without a separate background erase.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            this.Font = FontHelper.GetUnivers57Font(10, FontStyle.Regular);

            m_Design = KnobDesign.Black;
            m_Items = new RotaryItemCollection();

            // If a new collection is assigned, the RotaryItems setter moves these handlers to it.
            m_Items.Inserted += new CollectionWithEvents.CollectionChange(m_Items_Inserted);
            m_Items.Removing += new CollectionWithEvents.CollectionChange(m_Items_Removing);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Frees the off-screen bitmap and its Graphics, which setDimensions created.
                if (this.gOffScreen != null) this.gOffScreen.Dispose();
                if (this.OffScreenImage != null) this.OffScreenImage.Dispose();
            }
            base.Dispose(disposing);
        }


        // -- Private Methods -----------------------------------------
        
        private void m_Items_Inserted(int index, object value)
        {
            // Icon is inserted.
            // Set parent and events:
            if (this.RotaryItems.Count > 0)
            {
                // Every item is re-placed, not just the new one, because one more item changes the
                // angle step for all of them. For example, going from 3 to 4 items moves index 1
                // from 120° to 90°.
                int i = 0;

                foreach (SubControls.RotaryItem item in this.m_Items)
                {
                    Point pIcon = getIconPosition(i);

                    // Offsets by half the item's size so that its centre, not its top-left corner,
                    // sits on the circle point.
                    item.Location = new Point(pIcon.X -(item.Width / 2), pIcon.Y - (item.Height / 2));
                    // Setting Parent makes the item a child control of the switch, so it draws
                    // over the knob and gets its own mouse events.
                    item.Parent = this;

                    item.MouseUp += new MouseEventHandler(item_MouseUp);
                    item.Resize += new EventHandler(item_Resize);

                    this.Invalidate();
                    this.Update();

                    i++;
                }
            }
        }

        private void item_MouseUp(object sender, MouseEventArgs e)
        {
            // Finds the clicked item's index by reference and selects it; the setter still ignores
            // the click when that item's State is false.
            SubControls.RotaryItem tmpRItem = (SubControls.RotaryItem) sender;

            if (this.RotaryItems.Count > 0)
            {
                int i = 0;
                foreach (SubControls.RotaryItem item in this.m_Items)
                {
                    if (item == tmpRItem)
                    {
                        this.SelectedIndex = i;
                        return;
                    }
                    i++;
                }
            }
        }
        private void item_Resize(object sender, EventArgs e)
        {
            // A size change of any item rebuilds the rectangles and the off-screen buffer; item
            // locations are not recomputed here.
            setDimensions();
        }

        private void m_Items_Removing(int index, object value)
        {
            // This runs before the item leaves the collection, so m_Items[index] is still the item
            // being removed.
            SubControls.RotaryItem tmpRotaryItem = this.m_Items[index];
            // Remove events:
            tmpRotaryItem.MouseUp -= new MouseEventHandler(item_MouseUp);
            tmpRotaryItem.Resize -= new EventHandler(item_Resize);
            // Detaches the item's handlers and removes it from the child controls so it no longer
            // draws or gets events.
            this.Controls.Remove(tmpRotaryItem);

            // The remaining items are placed on the slots for one item less.
            int count = this.m_Items.Count - 1;
            // Lays out the other items for count slots, with the same formula as getIconPosition.
            // When the removed item is the only one, the loop skips it, so count being 0 never
            // reaches the division.
            int i = 0;
            foreach (SubControls.RotaryItem item in this.m_Items)
            {
                if (item == tmpRotaryItem)
                {
                    continue;
                }
                double winkel = (360 * i) / count;
                winkel = winkel * Math.PI / 180;
                int pX = this.rIconCircle.X + (this.rIconCircle.Width / 2) + (int)(Math.Cos(winkel) * (this.rIconCircle.Width / 2));
                int pY = this.rIconCircle.Y + (this.rIconCircle.Height / 2) + (int)(Math.Sin(winkel) * (this.rIconCircle.Height / 2));
                item.Location = new Point(pX - (item.Width / 2), pY - (item.Height / 2));
                i++;
            }

            // Keeps the selection on the same item when an earlier item goes, and keeps it in
            // range when the last slot goes. Selected 3 of 4 with index 1 removed gives 2.
            // Selected 1 with index 1 removed stays 1, which is now the next item. Removing the
            // only item leaves 0.
            if (this._SelectedIndex > index || this._SelectedIndex >= count)
            {
                this._SelectedIndex = Math.Max(0, this._SelectedIndex - 1);
            }

            this.Invalidate();
        }

        // -- Overrides -----------------------------------------------

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);

            // Takes the parent's back colour, which OnPaint uses to clear the buffer, so the area
            // outside the disc matches the parent; OnParentBackColorChanged keeps it in step.
            if (this.Parent != null)
            {
                this.BackColor = Parent.BackColor;
            }
        }

        protected override void OnParentBackColorChanged(EventArgs e)
        {
            base.OnParentBackColorChanged(e);

            if (this.Parent != null)
            {
                this.BackColor = Parent.BackColor;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Draws a simple image:

            int x = 0;
            int y = 0;

            SolidBrush br = new SolidBrush(LMSColor.B05);

            Graphics formGraphics = e.Graphics;

            // Clear the background
            this.gOffScreen.Clear(this.BackColor);

            // Set the output to high quality.
            gOffScreen.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            Color colFill = LMSColor.B05;
            Color colBorder = LMSColor.B01;
            Color colObject = LMSColor.B04;
            Color colScale = LMSColor.B07;
            Color color5 = LMSColor.L_05;

            // A disabled control swaps these colours for the muted set that the design branches
            // below read.
            if (!this.Enabled)
            {
                colFill = LMSColor.B13;
                colBorder = LMSColor.B14;
                colObject = LMSColor.B12;
                colScale = LMSColor.L_11;
                color5 = LMSColor.L_06;
            }

            Rectangle knobAreaRect = this.rKnob;
            knobAreaRect.Inflate(new Size(1, 1));

            // Paint a colorful design:
            if (this.Design == KnobDesign.AgateGray)
            {
                // Paint Background:
                LinearGradientBrush br2 = new LinearGradientBrush(this.rKnob, Draw.getLightColor(LMSColor.White, 80),
                    Draw.getDarkColor(LMSColor.AgateGray, 20), System.Drawing.Drawing2D.LinearGradientMode.BackwardDiagonal);
                // Two opposed diagonal gradients are used. The full disc takes br2, and a disc
                // shrunk on each side by 3% of the knob width takes br3, so a thin ring at the
                // edge shows the opposite gradient.
                LinearGradientBrush br3 = new LinearGradientBrush(this.rKnob, Draw.getLightColor(LMSColor.White, 80),
                    Draw.getDarkColor(LMSColor.AgateGray, 20), System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal);

                gOffScreen.FillEllipse(br2, this.rKnob);

                System.Drawing.Rectangle RectTmp = this.rKnob;
                RectTmp.Inflate(-(int)(this.rKnob.Width * 0.03), -(int)(this.rKnob.Width * 0.03));

                gOffScreen.FillEllipse(br3, RectTmp);

                // Knob-Position:
                Point pointKnob = getKnobPosition();
                // Draws a 6x6 marker centred on the point that getKnobPosition returns for the
                // current selection.
                Draw.DrawInsetCircle(ref gOffScreen, new Rectangle(pointKnob.X - 3, pointKnob.Y - 3, 6, 6), new Pen(this.BackColor), colScale);
            }

            // The default Knob:
            if (this.Design == KnobDesign.Black)
            {                
                Brush br2 = new SolidBrush(colFill);
                Pen pen1 = new Pen(colBorder, 2f);
                Pen pen2 = new Pen(colObject);

                // Background
                gOffScreen.FillEllipse(br2, this.rKnob);
                gOffScreen.DrawEllipse(pen1, this.rKnob);

                Rectangle inner = this.rKnob;
                // The inner ring is inset on each side by 15% of the knob width; a 120 px knob
                // gives an 84 px ring.
                inner.Inflate(-(int)(this.rKnob.Width * 0.15), -(int)(this.rKnob.Width * 0.15));
                gOffScreen.DrawEllipse(pen2, inner);

                // Knob-Position:
                Point pointKnob = getKnobPosition();
                Draw.DrawInsetCircle(ref gOffScreen, new Rectangle(pointKnob.X - 3, pointKnob.Y - 3, 6, 6), new Pen(this.BackColor), colScale);
            }

            // Centres the text in rKnob from its measured size, shifted 1 px right and 1 px down.
            if (this.InnerText != "")
            {   
                this.gOffScreen.TextRenderingHint = ResourceObjects.Instance.TextRenderingHint;
                this.gOffScreen.TextContrast = ResourceObjects.Instance.TextContrast;

                SizeF size = this.gOffScreen.MeasureString(this.InnerText, this.Font);

                x = (int)(this.rKnob.Width - size.Width) / 2;
                y = (int)(this.rKnob.Height - size.Height) / 2;

                gOffScreen.DrawString(InnerText, this.Font, br, x + this.rKnob.Left + 1, y + this.rKnob.Top + 1);
            }

            if (this.RotaryItems.Count > 0)
            {
                // Forces each item control to repaint together with the knob.
                foreach (SubControls.RotaryItem item in this.m_Items)
                {
                    item.Invalidate();
                    item.Update();
                }
            }

            // Copies the finished frame in one call; nothing is drawn to e.Graphics before this.
            formGraphics.DrawImage(OffScreenImage, 0, 0);
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // Don't paint the background. 
            // For Flicker Prevention
        }
        
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                this.Focus();
                this.Refresh();
                // A left press takes focus, for the arrow keys, and starts a drag only when it
                // lands inside the knob rectangle; a press on the ring outside that rectangle
                // doesn't.
                if (Draw.isPointinRectangle(new Point(e.X, e.Y), this.rKnob))
                {
                    this.isKnobRotating = true;
                }
            }
        }
        
        /// <summary>
        /// Reports the arrow keys as input keys so that they reach OnKeyDown instead of moving
        /// focus to another control.
        /// </summary>
        protected override bool IsInputKey(Keys key)
        {
            switch (key)
            {
                case Keys.Left:
                case Keys.Up:
                case Keys.Right :
                case Keys.Down:
                    return true;
                default:
                    return base.IsInputKey (key);
            }
        }
        
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Ends any drag. A release inside the knob rectangle also selects the item at that
                // angle, so a plain click on the knob turns it.
                this.isKnobRotating = false;

                if (Draw.isPointinRectangle(new Point(e.X, e.Y), this.rKnob))
                {
                    this.SelectedIndex = getValueFromPosition(new Point(e.X, e.Y));
                }

                this.Cursor = Cursors.Default;
            }

            // A right click opens only this custom menu, since the inherited ContextMenu is hidden
            // and returns null.
            if (e.Button == MouseButtons.Right && this.m_ContextMenu != null)
            {
                this.m_ContextMenu.Show(this, new Point(e.X, e.Y));   
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (this.isKnobRotating == true)
            {
                this.Cursor = Cursors.Hand;

                // While dragging, each move selects the slot nearest the pointer's angle, even
                // after the pointer has left the knob.
                Point pCursor = new Point(e.X, e.Y);
                int value = getValueFromPosition(pCursor);
                this.SelectedIndex = value;
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            // Keep it always square:
            if (this.Size.Width < this.Size.Height || this.Size.Height < this.Size.Width)
            {
                this.Size = new Size(this.Size.Width, this.Size.Width);
            }
            if (this.Size.Height < this.Size.Width || this.Size.Height > this.Size.Width)
            {
                this.Size = new Size(this.Size.Height, this.Size.Height);
            }

            // Dimensions / Graphics path:
            this.setDimensions();

            // Item Positions:
            if (this.RotaryItems.Count > 0)
            {
                // Items are re-placed after setDimensions because their positions depend on the
                // new icon circle.
                int i = 0;

                foreach (SubControls.RotaryItem item in this.m_Items)
                {
                    Point pIcon = getIconPosition(i);

                    item.Location = new Point(pIcon.X -(item.Width / 2), pIcon.Y - (item.Height / 2));
                    
                    this.Invalidate();
                    this.Update();

                    i++;
                }
            }

            this.Refresh();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode== Keys.Up || e.KeyCode == Keys.Right)
            {
                this.isKnobRotating = true;
    
                // The setter wraps, so Up on the last item goes to index 0. A step onto an item
                // whose State is false leaves the selection where it is.
                this.SelectedIndex = this.SelectedIndex + 1;
                this.Refresh();
            }
            else if (e.KeyCode== Keys.Down || e.KeyCode == Keys.Left)
            {
                this.isKnobRotating = true;
                this.SelectedIndex = this.SelectedIndex - 1;
                this.Refresh();
            }    
            else
            {
                this.isKnobRotating = false;
            } 
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            // Any key release ends the rotating state that an arrow key press set.
            this.isKnobRotating = false;
        }

        // -- Routines ------------------------------------------------

        /// <summary>
        /// set the dimensions of the rectangles
        /// </summary>
        private void setDimensions()
        {

            // Uses the shorter side, so the rectangles fit even before OnResize has squared the
            // control. A zero side returns before anything changes and leaves the old buffer in
            // place.
            int wdth = this.Width;

            if (this.Width > this.Height)
            {
                wdth = this.Height;
            }

            if (wdth == 0) 
            {
                return;
            }

            // With a 200 px side and the default insets: rKnob is (40,40,120,120), rIconCircle is
            // (20,20,160,160), rScale is (2,2,198,198) and pKnob is (100,100).
            this.rKnob = new Rectangle(this.m_KnobPos, this.m_KnobPos, wdth - this.m_KnobPos*2, wdth - this.m_KnobPos*2);
            this.rIconCircle = new Rectangle(this.m_IconPos, this.m_IconPos, wdth - this.m_IconPos*2, wdth - this.m_IconPos*2);
            this.rScale = new Rectangle(2, 2, wdth - 2, wdth - 2);

            this.pKnob = new Point(this.rKnob.X + this.rKnob.Width / 2, this.rKnob.Y + this.rKnob.Height / 2);

            // The old buffer is disposed before it is replaced. The new bitmap takes the full
            // Width and Height, not just the square side.
            if (this.gOffScreen != null) this.gOffScreen.Dispose();
            if (this.OffScreenImage != null) this.OffScreenImage.Dispose();
            this.OffScreenImage = new Bitmap(this.Width, this.Height);
            this.gOffScreen = Graphics.FromImage(OffScreenImage);
        }

        /// <summary>
        /// calculates the position of the icon based on its index
        /// </summary>
        /// <param name="index">index in Iconlist</param>
        /// <returns>Returns a point</returns>
        private Point getIconPosition(int index)
        {
            // The angle is in degrees, 0 at the right and growing clockwise on screen because Y
            // points down. The integer division truncates first: with 7 items, index 1 sits at 51°
            // rather than 51.43°. Every caller checks that Count is above zero first.
            double winkel = (360 * index) / this.RotaryItems.Count ;
            winkel = winkel * Math.PI / 180;

            Point p = new Point(0,0);

            // Example with 4 items in the 160 px circle at (20,20): index 0 lands at (180,100) and
            // index 1 at (100,180).
            p.X = this.rIconCircle.X + (this.rIconCircle.Width / 2) + (int)(Math.Cos(winkel) * (this.rIconCircle.Width / 2));
            p.Y = this.rIconCircle.Y + (this.rIconCircle.Height / 2) + (int)(Math.Sin(winkel) * (this.rIconCircle.Height / 2));

            return p;
        }

        /// <summary>
        /// calculates the position of the knob
        /// </summary>
        /// <returns>Returns a point</returns>
        private Point getKnobPosition()
        {
            Point p = new Point(0,0);

            // With no items the method returns (0,0), so the marker is drawn around the top-left
            // corner.
            if (this.RotaryItems.Count != 0)
            {
                double winkel = (360 * this.SelectedIndex) / this.RotaryItems.Count ;
                winkel = winkel * Math.PI / 180;

                // The radius is half the knob width less 10% of the width: a 120 px knob gives 60
                // - 12 = 48 px from the centre.
                p.X = (int)(Math.Cos(winkel) * (this.rKnob.Width / 2 - (int)(this.rKnob.Width * 0.10)) + this.rKnob.X + this.rKnob.Width / 2);
                p.Y = (int)(Math.Sin(winkel) * (this.rKnob.Width / 2 - (int)(this.rKnob.Width * 0.10)) + this.rKnob.Y + this.rKnob.Height / 2);
            }

            return p;
        }

        /// <summary>
        /// Returns the index depend on the given point
        /// </summary>
        /// <param name="p">Point for the calculation (absolut position)</param>
        /// <returns>Returns index</returns>
        private int getValueFromPosition(Point p)
        {
            // Center:
            Point center = new Point(0,0);
            center.X = rKnob.X + rKnob.Width / 2;
            center.Y = rKnob.Y + rKnob.Height / 2;

            // translated point:
            Point tP = new Point(0,0);
            tP.X = p.X - center.X;
            tP.Y = p.Y - center.Y;

            // Because screen Y points down, Atan2 yields the same clockwise angles that
            // getIconPosition uses; negative results are mapped into 0..360.
            double angle = Math.Atan2(tP.Y, tP.X);
            angle = angle * 180 / Math.PI;

            if (angle < 0)
            {
                angle = 360 - Math.Abs(angle); 
            }

            // Get the Item:
            double index = angle * this.RotaryItems.Count/ 360;

            // Rounds to the nearest slot; Convert.ToInt32 rounds halves to even. With 4 items, 90°
            // gives 1, while 350° gives 3.89, which rounds to 4, and the SelectedIndex setter
            // wraps 4 to 0.
            return Convert.ToInt32(index);
        }

        // -- Public Properties ---------------------------------------

        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new System.Windows.Forms.ContextMenu ContextMenu
        {
            get
            {
                // Always null: the inherited menu is hidden so that only LMSContextMenu appears on
                // a right click.
                return null;
            }
        }

        /// <summary>
        /// Sets or Gets the RotaryItemCollection
        /// </summary>
        [Browsable(true), Category("Knob Properties")]
        [Description("Sets or gets the item collection of the rotaryswitch.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RotaryItemCollection RotaryItems
        {
            get
            {
                return m_Items;
            }
            set
            {
                // Moves the Inserted and Removing handlers from the old collection to the new one.
                // This setter does not place or wire items already in the new collection.
                if (this.m_Items != null)
                {
                    this.m_Items.Inserted -= new CollectionWithEvents.CollectionChange(m_Items_Inserted);
                    this.m_Items.Removing -= new CollectionWithEvents.CollectionChange(m_Items_Removing);
                }

                this.m_Items = value;

                if (this.m_Items != null)
                {
                    this.m_Items.Inserted += new CollectionWithEvents.CollectionChange(m_Items_Inserted);
                    this.m_Items.Removing += new CollectionWithEvents.CollectionChange(m_Items_Removing);
                }

                this.Invalidate();
                this.Update();
            }
        }
        
        /// <summary>
        /// Text to display inside the knob area.
        /// </summary>
        [Browsable(true), Category("Knob Properties")]
        [Description("Shows a text inside the Knob area.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string InnerText
        {
            set
            {
                // Repaints at once; OnPaint draws the text only when it is not empty.
                this._sText = value;
                this.Invalidate();
                this.Update();
            }
            get
            {
                return this._sText;
            }
        }

        /// <summary>
        /// Set or gets the position of the outer icon circle. Distance in pixel from top/left corner of the control.
        /// </summary>
        [Browsable(true), Category("Knob Properties")]
        [Description("Position of the outer icon circle. Distance in pixel from top/left corner of the control.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int IconPosition
        {
            set
            {
                // A new inset rebuilds the rectangles and re-places all items on the resized icon
                // circle.
                this.m_IconPos = value;
                this.setDimensions();

                // Item Positions:
                if (this.RotaryItems.Count > 0)
                {
                    int i = 0;

                    foreach (SubControls.RotaryItem item in this.m_Items)
                    {
                        Point pIcon = getIconPosition(i);

                        item.Location = new Point(pIcon.X -(item.Width / 2), pIcon.Y - (item.Height / 2));
                    
                        this.Invalidate();
                        this.Update();

                        i++;
                    }
                }

                this.Refresh();
            }
            get
            {
                return this.m_IconPos;
            }
        }

        /// <summary>
        /// Set or gets the position of the inner knob circle. Distance in pixel from top/left corner of the control.
        /// </summary>
        [Browsable(true), Category("Knob Properties")]
        [Description("Position of the inner knob circle. Distance in pixel from top/left corner of the control.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int KnobPosition
        {
            set
            {
                // Only the knob rectangle depends on this inset, so the items keep their places.
                this.m_KnobPos = value;
                this.setDimensions();
                this.Refresh();
            }
            get
            {
                return this.m_KnobPos;
            }
        }

        /// <summary>
        /// Selected Index of the rotary switch.
        /// </summary>
        [Browsable(true), Category("Knob Properties")]
        [Description("Selected Index of the rotary switch.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int SelectedIndex
        {
            set
            {
                // Ignored when there are no items.
                if (this.RotaryItems.Count != 0)
                {
                    int oldIndex = this._SelectedIndex;
                    // Wraps any value into 0..Count-1, negatives included: with 4 items, -1 gives
                    // 3 and 5 gives 1.
                    int newIndex = ((value % RotaryItems.Count) + RotaryItems.Count) % RotaryItems.Count;
                    SubControls.RotaryItem tmpRIcon = m_Items[newIndex];

                    // Nothing changes, repaints or fires when the index is unchanged or the target
                    // item's State is false.
                    if (oldIndex != newIndex && tmpRIcon.State == true)
                    {
                        this._SelectedIndex = newIndex;
                        
                        this.Refresh();
                        // The refresh happens before ValueChanged, so the knob already shows the
                        // new selection when handlers run.
                        this.OnSelectedIndexChanged(this);
                    }
                }
            }
            get
            {
                return this._SelectedIndex;
            }
        }

        /// <summary>
        /// The design of the control. AgateGray paints a gradient knob,
        /// Black paints the default knob.
        /// </summary>
        [Browsable(true), Category("Knob Properties")]
        [Description("Current Value of knob control.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public KnobDesign Design
        {
            get
            {
                return m_Design;
            }
            set
            {
                // OnPaint has drawing branches only for AgateGray and Black; for any other value
                // it draws no knob disc.
                m_Design = value;
                Refresh();
            }
        }

        /// <summary>
        /// Gets or sets the LMSContextMenu associated with the control.
        /// </summary>
        [Browsable(false),
        Category("Behavior"),
        DefaultValue(""),
        Description("Gets or sets the RALVONOContextMenu associated with the control.")]
        public RALVONOContextMenu LMSContextMenu
        {
            get
            {
                return this.m_ContextMenu;
            }
            set
            {
                // OnMouseUp shows this menu on a right click whenever it is not null.
                this.m_ContextMenu = value;
            }
        }

    }
    // --------------------------------------------------------------

}
