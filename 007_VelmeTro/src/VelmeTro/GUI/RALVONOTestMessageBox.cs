/*
 * Shows a modal, borderless, rounded message box whose size follows its text, using the same
 * WinForms MessageBoxButtons, MessageBoxIcon and MessageBoxDefaultButton values as the standard
 * message box. Each static Show or ShowOptional overload builds a new instance, fills the public
 * fields for message, buttons, icon, default button and alignment, and then calls ShowDialog. Only
 * then does OnCreateControl measure the message, create the buttons and set Width and Height, so
 * every field must be set before ShowDialog. Those size changes drive OnResize, which rebuilds the
 * window region, lays out the button row through PositionButtons and, when an owner was accepted,
 * centers the box over it. ShowOptional adds a checkbox and hands its state back through a ref
 * parameter after the dialog closes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;



using VelmeTro.General;
using VelmeTro.Pattern;

namespace VelmeTro.GUI
{
    /// <summary>
    /// Flexible MessageBox
    /// Doesn´t show in Taskleiste and uses a borderless rounded form
    /// Show Methods should be used from developer
    /// </summary>
    public class RALVONOTestMessageBox : Form
    {
        #region member for transparent window

        protected Font m_Font;
        /// <summary>
        /// Hoehe der header 
        /// </summary>
        protected int m_CaptionHeight;
        /// <summary>
        /// Shape of the caption band. CreateWindowRegion rebuilds it from m_CaptionHeight and
        /// m_nRadius when the form loads and on every resize.
        /// </summary>
        protected Region CaptionRegion;
        /// <summary>
        /// Radius of gradient
        /// </summary>
        protected int m_nRadius;
        /// <summary>
        /// radius caption icon
        /// </summary>
        protected int cxSpace;
        protected StringFormat sf;
        protected Color m_TransparentColor;
        protected Rectangle RectCaptionText;
        /// <summary>
        /// A 15 by 15 pixel square in the bottom-right corner, recomputed in OnResize from the
        /// current Width and Height. For a 375 by 210 form it starts at (360, 195).
        /// </summary>
        protected Rectangle ResizeRect;
        /// <summary>
        /// Band across the full width at the top of the client area, 20 pixels high, recomputed in
        /// OnResize.
        /// </summary>
        protected Rectangle CaptionRect;
        protected bool DragState;
        protected bool ResizeState;
        protected bool ResizeCaptured;

        /// <summary>
        /// Member if resized or not
        /// </summary>
        protected bool m_bResize;
        /// <summary>
        /// Min width of the window
        /// </summary>
        protected int MinWidth;

        protected Color m_MyTransparentColor;



        /// <summary>
        /// Point of the mouseoffset
        /// </summary>
        protected System.Drawing.Point mouseOffset = new System.Drawing.Point(0, 0);

        #endregion

        #region other member

        /// <summary>
        /// Width of each button
        /// </summary>
        protected int m_nButtonWidth = 100;

        /// <summary>
        /// Applied to the message label's TextAlign in OnCreateControl and not reapplied
        /// afterwards, so the Show overloads set it before ShowDialog.
        /// </summary>
        public ContentAlignment m_ContentAlignement = ContentAlignment.MiddleLeft;
        /// <summary>
        /// Number of buttons in the row (1, 2 or 3), set by CreateButtons from m_eMessageBoxButtons
        /// and read by CalcWidthOfAllButtons. OnCreateControl calls CreateButtons before the width
        /// calculation so the count is already current.
        /// </summary>
        private int m_ButtonCount = 1;
        #endregion

        #region Buttons
        /// <summary>
        /// Only the buttons of the chosen MessageBoxButtons value are created and the rest stay
        /// null, which is why PositionButtons checks for null before placing any of them.
        /// </summary>
        protected LMSButton Button_Abort, Button_Ignore, Button_Retry;
        protected LMSButton Button_Cancel;
        protected LMSButton Button_Ok;
        protected LMSButton Button_No;
        protected LMSButton Button_Yes;
        #endregion

        #region constants

        /// <summary>
        /// Layout constants set in the constructor: 20 pixel left padding, 35 pixels between
        /// buttons, and a top padding of 20 + 45 = 65 pixels above the icon and message.
        /// </summary>
        protected int m_LeftBorderPadding;
        protected int m_TopBorderPadding;
        protected int m_SpaceBetweenButtons;
        /// <summary>
        /// Size of the button whose width sets the step between buttons in PositionButtons; it is
        /// overwritten on each call.
        /// </summary>
        protected Size sizeButton;
        protected int dySpaceBtn;
        /// <summary>
        /// Read by OnCreateControl to decide whether the icon picture box is shown and the label
        /// shifted to its right. Only the overloads that take a MessageBoxIcon set it to true.
        /// </summary>
        public bool m_bShowIcon;
        /// <summary>
        /// Size of the message as measured by Graphics.MeasureString within a 500 by 1000 area. The
        /// label and the checkbox are sized from it.
        /// </summary>
        protected SizeF m_LabelSize;
        /// <summary>
        /// Top edge of the button row. OnCreateControl computes it below the label, icon or
        /// checkbox, and PositionButtons reads it.
        /// </summary>
        protected int m_yPosButtons;
        /// <summary>
        /// Total width of the button row from CalcWidthOfAllButtons. It stays 0 until
        /// OnCreateControl runs.
        /// </summary>
        protected int m_nAllButtonWidth;

        /// <summary>
        /// Form the box is centered over in OnResize. The owner overloads set it only when the
        /// owner's Handle is non-zero; otherwise it stays null and no manual centering happens.
        /// </summary>
        protected Form MBOwner;

        /// <summary>
        /// Static, so one value is shared by every instance of the box; OnPaint reads it.
        /// </summary>
        public static bool IsAlertBox;
        #endregion

        #region other Control

        /// <summary>
        /// Label holding the message text. CreateLabel creates it once in the constructor, and
        /// OnCreateControl resizes it to the measured text.
        /// </summary>
        protected LMSLabel MessageTextLabel;

        protected PictureBox MessagePicBox;

        /// <summary>
        /// Message to show. The Show overloads leave it unassigned when given an empty string;
        /// OnCreateControl copies it into the label and measures it.
        /// </summary>
        public string m_Message;

        /// <summary>
        /// When true, OnCreateControl creates and shows the checkbox and moves the buttons below
        /// it. Only the ShowOptional overloads set it.
        /// </summary>
        protected bool m_bOptional = false;
        /// <summary>
        /// Created lazily by CreateOptionalCheckbox. ShowOptional reads its Checked state after
        /// ShowDialog returns.
        /// </summary>
        protected LMSCheckBox m_cbOptional;
        #endregion

     
        /// <summary>
        /// Chosen set of buttons, read by CreateButtons and PositionButtons. The constructor sets
        /// it to OK.
        /// </summary>
        public MessageBoxButtons m_eMessageBoxButtons;

        public MessageBoxIcon m_eMessageBoxIcon;

        /// <summary>
        /// Default button for the two- and three-button layouts. Most overloads never assign it, so
        /// it keeps the enum's zero value, Button1.
        /// </summary>
        public MessageBoxDefaultButton m_eMessageBoxDefaultButton;

        /// <summary>
        /// ctor
        /// </summary>
        public RALVONOTestMessageBox()
        {
            // init Member
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            // Without a border or title bar, the visible outline of the form is set by the rounded
            // Region built in CreateWindowRegion.
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            // Corner size in pixels, passed to the Regions helpers as both the width and the
            // height of the rounding.
            m_nRadius = 20;

            m_LeftBorderPadding = 20;
            m_SpaceBetweenButtons = 35;
            m_TopBorderPadding = m_LeftBorderPadding + 45;
            dySpaceBtn = 10;
           

            m_eMessageBoxButtons = MessageBoxButtons.OK;

            // init now the components etc...
            InitializeComponent();
            // Replaces the Arial font set in InitializeComponent.
            this.Font = FontHelper.GetUnivers57Font(8f, FontStyle.Regular);
            // OnInitDialog sets a window text that the caption resource replaces a few lines
            // below. The caption resource is therefore the Text a box keeps when no caption is
            // passed.
            OnInitDialog();

            // Setting the size can raise OnResize before any button exists. PositionButtons copes
            // with that through its null checks, and OnCreateControl later sets the real size.
            this.Size = new Size(375, 210);
            // The box gets no taskbar entry, and TopMost at the end of the constructor keeps it
            // above other windows.
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.m_eMessageBoxButtons = MessageBoxButtons.OK;

            //Style
            this.BackColor = LMSColor.GrayWhite;
            m_MyTransparentColor = Color.Transparent;

            // set resource
            this.Text = ResourceObjects.Instance.GetString(@"MessageBox_Caption");

            // The label and picture box are created here so that SetMessageBoxSystemIcons, which
            // the icon overloads call before ShowDialog, finds MessagePicBox already present.
            CreateLabel();
            CreateMessagePicBox();
            this.TopMost = true;
        }



        #region events-onMethods and others


        /// <summary>
        /// Sets a 375 by 210 client area, a font that the constructor replaces, and the form's
        /// Name.
        /// </summary>
        private void InitializeComponent()
        {
            this.ClientSize = new System.Drawing.Size(375, 210);
            this.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            Name = "RALVONOTestMessageBox";
        }


        /// <summary>
        /// Paints the message box.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            LMSColor colors = new LMSColor(this.Enabled);
            Graphics g = e.Graphics;

            if (IsAlertBox)
            {
                Color red = colors.GetCoralRed();
                SolidBrush sbRed = new SolidBrush(red);
 
                SolidBrush white = new SolidBrush(Color.White);
            }
        }
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
        }
        protected override void OnResize(EventArgs e)
        {
            // Recomputed on every resize so that the caption band and the resize square follow the
            // new size.
            CaptionRect = new System.Drawing.Rectangle(
                this.ClientRectangle.X,
                this.ClientRectangle.Y,
                this.ClientRectangle.Width, 20);

            // create a rectangle to represent the resize hotspot - located
            // on the bottom right corner of the dialog	
            ResizeRect = new Rectangle(this.Width - 15, this.Height - 15, 15, 15);
            // create/update the dialog window region
            CreateWindowRegion();


            // The buttons are laid out again after each resize because their horizontal start
            // depends on the current Width. Before OnCreateControl has created them, this call
            // places nothing.
            PositionButtons();
            // Centers the box over its owner by hand: half the difference in size is added to the
            // owner's Left and Top.
            if (MBOwner != null)
            {
                // Example: an 800 by 600 owner and a 410 by 150 box give xDifference = (800 - 410)
                // / 2 = 195 and yDifference = 225. The int cast drops any fraction. A box larger
                // than its owner gets negative differences and overhangs it equally on both sides.
                int xDifference = (int)((float)(MBOwner.Width - this.Width) / 2f);
                int yDifference = (int)((float)(MBOwner.Height - this.Height) / 2f);

                // Center the Messagebox over the owner. X/Y Offset
                this.Location = new Point(MBOwner.Left + xDifference, MBOwner.Top + yDifference);
            }


        }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);



            // Builds the rounded window region from the client rectangle as it is when the form
            // loads.
            CreateWindowRegion();
            
        }
        /// <summary>
        /// To Size the Windows according to size of text
        /// </summary>
        protected override void OnCreateControl()
        {
            // OnCreateControl runs when ShowDialog first creates the dialog, so every field the
            // Show overloads set before ShowDialog is already in place here.
            base.OnCreateControl();

            // A temporary Graphics is needed only to measure the text, and it is disposed right
            // after the measurement.
            Graphics g = this.CreateGraphics();
            int dyMax = 0;
            MessageTextLabel.TextAlign = m_ContentAlignement;
            MessageTextLabel.Text = m_Message;

            string s = "MessageBox: " + m_Message + "\r\nBtns:" + m_eMessageBoxButtons.ToString();
            GUILibDebugTracer.Trace(s);


            // set standard format for splitting message text
            StringFormat sf = new StringFormat();
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;
            // Measures the message in the label's 10 point font, wrapping within 500 pixels of
            // width and up to 1000 of height. CreateButtons must run before CalcWidthOfAllButtons
            // below because it sets m_ButtonCount.
            m_LabelSize = g.MeasureString(m_Message, MessageTextLabel.Font, new SizeF(500.0F, 1000.0F), sf);
            g.Dispose();
            // create the buttons for the Messagebox

            CreateButtons();

            // measure size of all buttons
            m_nAllButtonWidth = CalcWidthOfAllButtons(m_nButtonWidth);

            // Position the label, the buttons, the pictureBox
            if (m_bShowIcon)
            {
                // Set visibility of ICON
                MessagePicBox.Visible = true;
                // With an icon, the 48 by 48 picture box sits at (20, 65). The label starts at 48
                // + 2 * 20 = 88, one padding to the right of the icon.
                MessagePicBox.Location = new Point(m_LeftBorderPadding, m_TopBorderPadding);
                MessageTextLabel.Location = new Point(MessagePicBox.Width + 2 * m_LeftBorderPadding, m_TopBorderPadding);



                // The +1 makes up for the int cast dropping the fraction of the measured size. The
                // label is also made at least as tall as the 48 pixel icon.
                MessageTextLabel.Size = new Size((int)m_LabelSize.Width + 1, Math.Max((int)m_LabelSize.Height + 1, MessagePicBox.Height));
                // The button row starts 10 pixels below whichever of label and icon reaches lower.
                m_yPosButtons = Math.Max(MessageTextLabel.Bottom, MessagePicBox.Bottom) + 10;
                dyMax = Math.Max(MessagePicBox.Height, MessageTextLabel.Height);

                // Width is the larger of icon + label + three paddings and button row + two
                // paddings. Example: a 201 pixel label with two buttons gives max(48 + 201 + 60,
                // 235 + 40) = 309. Setting Width can raise OnResize, which places the buttons
                // using the m_yPosButtons assigned above.
                this.Width = Math.Max(MessagePicBox.Width + MessageTextLabel.Width + 3 * m_LeftBorderPadding,
                    m_nAllButtonWidth + 2 * m_LeftBorderPadding);
            }
            else
            {
                // no ICON available
                MessagePicBox.Visible = false;
                // Without an icon, the label starts at (20, 65) and its height comes from the
                // measured text alone.
                MessageTextLabel.Location = new Point(m_LeftBorderPadding, m_TopBorderPadding);
                MessageTextLabel.Size = new Size((int)m_LabelSize.Width + 1, (int)m_LabelSize.Height + 1);
                // Example: a label 31 pixels high at y 65 ends at 96, so the buttons start at 106.
                m_yPosButtons = Math.Max(MessageTextLabel.Bottom, 0) + 10;
                dyMax = Math.Max(0, MessageTextLabel.Height);

                // Example: a one-button box with a 201 pixel label gets max(201 + 40, 100 + 40) =
                // 241.
                this.Width = Math.Max(MessageTextLabel.Width + 2 * m_LeftBorderPadding,
                    m_nAllButtonWidth + 2 * m_LeftBorderPadding);
            }



            // The optional checkbox goes below the label and pushes the button row down. It
            // replaces the m_yPosButtons and dyMax set above, and dyMax is then computed from the
            // label and checkbox heights only.
            if (m_bOptional)
            {
                CreateOptionalCheckbox();
                m_cbOptional.Visible = true;
                // The checkbox sits at the left padding, 10 pixels below the label, and is made as
                // wide as the measured text.
                m_cbOptional.Location = new Point(m_LeftBorderPadding, MessageTextLabel.Bottom + 10);
                m_cbOptional.Size = new Size((int)m_LabelSize.Width + 1, m_cbOptional.Height + 1);
                m_yPosButtons = Math.Max(m_cbOptional.Bottom, 0) + 10;
                // Example: a label 31 high and a checkbox 20 high give dyMax = 31 + 20 + 10 = 61.
                dyMax = Math.Max(0, MessageTextLabel.Height + m_cbOptional.Height + 10);
            }

            // Height = 65 top padding + content height + the height of a freshly created LMSButton
            // + 20. The temporary button only supplies the default button height, which
            // CreateButtons also keeps for the real buttons.
            this.Height = m_TopBorderPadding + dyMax + (new LMSButton()).Height + 20;

            // A final explicit layout pass, because OnResize runs only when Width or Height
            // actually changed, and the button row must be placed in either case.
            this.PositionButtons();
        }

        private void CreateWindowRegion()
        {

            // Rebuilds the window outline from the current client rectangle. It is called on load
            // and on every resize so that the rounded shape matches the new size.
            CaptionRegion = new Region();
            Rectangle rc = this.ClientRectangle;

            // Assigning Region clips the form to the returned rounded rectangle, with corners of
            // m_nRadius by m_nRadius (20 by 20 by default). Outside that shape the form is neither
            // drawn nor hit by the mouse.
            this.Region = Regions.RegionOfRoundedRect(rc, new Size(m_nRadius, m_nRadius));
            // The caption rectangle is inset by one pixel at the left, top and right, is
            // m_CaptionHeight - 1 high, and is shaped with RoundedCorner.Top.
            Rectangle rcCap = new Rectangle(rc.X + 1,
                rc.Y + 1, rc.Width - 2, m_CaptionHeight - 1);
            CaptionRegion = Regions.RegionOfSpecialRoundedRect(rcCap,
                new Size(m_nRadius, m_nRadius), RoundedCorner.Top);
        }

        #endregion

        #region show methods


        /// <summary>
        /// Shows a message box with an OK button.
        /// </summary>
        /// <param name="text">text of the messageBox</param>
        /// <returns>clicked button</returns>

        public static DialogResult Show(string text)
        {
            // Unowned OK box: centered on the screen, no icon, message centered in the label. A
            // null text throws a NullReferenceException at text.Equals, and an empty text leaves
            // m_Message unassigned.
            DialogResult dr = DialogResult.None;
            RALVONOTestMessageBox mbx = new RALVONOTestMessageBox();
            mbx.StartPosition = FormStartPosition.CenterScreen;
            mbx.m_eMessageBoxButtons = MessageBoxButtons.OK;
            mbx.m_bShowIcon = false;
            if (!text.Equals(""))
            {
                mbx.m_Message = text;
            }

            mbx.m_ContentAlignement = ContentAlignment.MiddleCenter;

            // ShowDialog blocks until the box is closed and returns the DialogResult it was closed
            // with.
            dr = mbx.ShowDialog();
            return dr;
        }
        public static DialogResult Show(Form owner, string text)
        {
            DialogResult dr = DialogResult.None;
            RALVONOTestMessageBox mbx = new RALVONOTestMessageBox();
            // Reading owner.Handle creates the owner's window handle if it has none yet. A
            // non-zero handle makes the owner the centering reference for OnResize, and a null
            // owner throws a NullReferenceException here.
            if (owner.Handle != IntPtr.Zero)
            {
                mbx.MBOwner = owner;
                mbx.StartPosition = FormStartPosition.CenterParent;
            }
            mbx.m_eMessageBoxButtons = MessageBoxButtons.OK;
            mbx.m_bShowIcon = false;
            if (!text.Equals(""))
            {
                mbx.m_Message = text;
            }

            mbx.m_ContentAlignement = ContentAlignment.MiddleCenter;

            dr = mbx.ShowDialog();
            return dr;
        }

        /// <summary>
        /// Unowned OK box with a caption. Unlike Show(text), it left-aligns the message.
        /// </summary>
        public static DialogResult Show(string text, string caption)
        {
            DialogResult dr = DialogResult.None;
            RALVONOTestMessageBox mbx = new RALVONOTestMessageBox();
            mbx.StartPosition = FormStartPosition.CenterScreen;
            mbx.m_eMessageBoxButtons = MessageBoxButtons.OK;
            mbx.m_bShowIcon = false;
            if (!text.Equals(""))
            {
                mbx.m_Message = text;
            }

            mbx.Text = caption;
            mbx.m_ContentAlignement = ContentAlignment.MiddleLeft;

            dr = mbx.ShowDialog();
            return dr;

        }
        /// <summary>
        /// Owned OK box with a caption and centered text.
        /// </summary>
        public static DialogResult Show(Form owner,string text, string caption)
        {
            DialogResult dr = DialogResult.None;
            RALVONOTestMessageBox mbx = new RALVONOTestMessageBox();
            if (owner.Handle != IntPtr.Zero)
            {
                mbx.MBOwner = owner;
                mbx.StartPosition = FormStartPosition.CenterParent;
            }
            mbx.m_eMessageBoxButtons = MessageBoxButtons.OK;
            mbx.m_bShowIcon = false;
            if (!text.Equals(""))
            {
                mbx.m_Message = text;
            }

            mbx.Text = caption;
            mbx.m_ContentAlignement = ContentAlignment.MiddleCenter;

            dr = mbx.ShowDialog();
            return dr;

        }
        /// <summary>
        /// Buttons chosen by the caller, centered on the screen, centered text, no icon.
        /// </summary>
        public static DialogResult Show(string text, string caption, MessageBoxButtons MessageBoxButtonStyle)
        {
            DialogResult dr = DialogResult.None;
            RALVONOTestMessageBox mbx = new RALVONOTestMessageBox();
            mbx.StartPosition = FormStartPosition.CenterScreen;

            mbx.m_eMessageBoxButtons = MessageBoxButtonStyle;
            mbx.m_bShowIcon = false;

            if (!text.Equals(""))
            {
                mbx.m_Message = text;
            }

            mbx.Text = caption;
            mbx.m_ContentAlignement = ContentAlignment.MiddleCenter;

            dr = mbx.ShowDialog();
            return dr;
        }
        /// <summary>
        /// Owned variant with buttons chosen by the caller; this one left-aligns the text.
        /// </summary>
        public static DialogResult Show(Form owner,string text, string caption, MessageBoxButtons MessageBoxButtonStyle)
        {
            DialogResult dr = DialogResult.None;
            RALVONOTestMessageBox mbx = new RALVONOTestMessageBox();
            if (owner.Handle != IntPtr.Zero)
            {
                mbx.MBOwner = owner;
                mbx.StartPosition = FormStartPosition.CenterParent;
            }
            mbx.m_eMessageBoxButtons = MessageBoxButtonStyle;
            mbx.m_bShowIcon = false;

            if (!text.Equals(""))
            {
                mbx.m_Message = text;
            }

            mbx.Text = caption;
            mbx.m_ContentAlignement = ContentAlignment.MiddleLeft;

            dr = mbx.ShowDialog();
            return dr;
        }

        /// <summary>
        /// m_bShowIcon makes OnCreateControl reserve the 48 pixel icon column. The icon must be
        /// stored before SetMessageBoxSystemIcons, which reads it and loads the bitmap at once into
        /// the picture box the constructor created.
        /// </summary>
        public static DialogResult Show(string text, string caption, MessageBoxButtons MessageBoxButtonStyle,
            MessageBoxIcon MessageBoxIconStyle)
        {
            DialogResult dr = DialogResult.None;
            RALVONOTestMessageBox mbx = new RALVONOTestMessageBox();
            mbx.StartPosition = FormStartPosition.CenterScreen;


            mbx.m_eMessageBoxButtons = MessageBoxButtonStyle;

            mbx.m_bShowIcon = true;

            // set icon
            mbx.eMessageBoxIcon = MessageBoxIconStyle;
            mbx.SetMessageBoxSystemIcons();

            if (!text.Equals(""))
            {
                mbx.m_Message = text;
            }

            mbx.Text = caption;
            mbx.m_ContentAlignement = ContentAlignment.MiddleLeft;

            dr = mbx.ShowDialog();
            return dr;
        }
        /// <summary>
        /// Owned icon variant; apart from the owner handling it matches the unowned one above.
        /// </summary>
        public static DialogResult Show(Form owner, string text, string caption, MessageBoxButtons MessageBoxButtonStyle,
           MessageBoxIcon MessageBoxIconStyle)
        {
            DialogResult dr = DialogResult.None;
            RALVONOTestMessageBox mbx = new RALVONOTestMessageBox();
            if (owner.Handle != IntPtr.Zero)
            {
                mbx.MBOwner = owner;
                mbx.StartPosition = FormStartPosition.CenterParent;
            }
            
            mbx.m_eMessageBoxButtons = MessageBoxButtonStyle;

            mbx.m_bShowIcon = true;

            // set icon
            mbx.eMessageBoxIcon = MessageBoxIconStyle;
            mbx.SetMessageBoxSystemIcons();

            if (!text.Equals(""))
            {
                mbx.m_Message = text;
            }

            mbx.Text = caption;
            mbx.m_ContentAlignement = ContentAlignment.MiddleLeft;

            dr = mbx.ShowDialog();
            return dr;
        }

        /// <summary>
        /// Also takes the default button, which CreateButtons turns into TabIndex 0 on the matching
        /// button.
        /// </summary>
        public static DialogResult Show(string text, string caption, MessageBoxButtons MessageBoxButtonStyle,
            MessageBoxIcon MessageBoxIconStyle, MessageBoxDefaultButton MessageBoxDefaultButtonStyle)
        {
            DialogResult dr = DialogResult.None;
            RALVONOTestMessageBox mbx = new RALVONOTestMessageBox();
            mbx.StartPosition = FormStartPosition.CenterScreen;


            mbx.m_eMessageBoxButtons = MessageBoxButtonStyle;

            mbx.m_eMessageBoxDefaultButton = MessageBoxDefaultButtonStyle;
            mbx.m_bShowIcon = true;

            // set icon
            mbx.eMessageBoxIcon = MessageBoxIconStyle;
            mbx.SetMessageBoxSystemIcons();

            if (!text.Equals(""))
            {
                mbx.m_Message = text;
            }

            mbx.Text = caption;
            mbx.m_ContentAlignement = ContentAlignment.MiddleLeft;

            dr = mbx.ShowDialog();
            return dr;
        }
        public static DialogResult Show(Form owner, string text, string caption, MessageBoxButtons MessageBoxButtonStyle,
           MessageBoxIcon MessageBoxIconStyle, MessageBoxDefaultButton MessageBoxDefaultButtonStyle)
        {
            DialogResult dr = DialogResult.None;
            RALVONOTestMessageBox mbx = new RALVONOTestMessageBox();
            if (owner.Handle != IntPtr.Zero)
            {
                mbx.MBOwner = owner;
                mbx.StartPosition = FormStartPosition.CenterParent;
            }

            mbx.m_eMessageBoxButtons = MessageBoxButtonStyle;

            mbx.m_eMessageBoxDefaultButton = MessageBoxDefaultButtonStyle;
            mbx.m_bShowIcon = true;

            // set icon
            mbx.eMessageBoxIcon = MessageBoxIconStyle;
            mbx.SetMessageBoxSystemIcons();

            if (!text.Equals(""))
            {
                mbx.m_Message = text;
            }

            mbx.Text = caption;
            mbx.m_ContentAlignement = ContentAlignment.MiddleLeft;

            dr = mbx.ShowDialog();
            return dr;
        }

        #endregion

        #region show optional methods

        /// <summary>
        /// Same setup as Show(text), plus m_bOptional so that OnCreateControl adds the checkbox.
        /// The incoming value of the ref parameter is ignored; the method only writes the checkbox
        /// state to it after the dialog closes.
        /// </summary>
        public static DialogResult ShowOptional(string text, ref bool optional)
        {
            DialogResult dr = DialogResult.None;
            RALVONOTestMessageBox mbx = new RALVONOTestMessageBox();
            mbx.StartPosition = FormStartPosition.CenterScreen;
            mbx.m_eMessageBoxButtons = MessageBoxButtons.OK;
            mbx.m_bShowIcon = false;


            if (!text.Equals(""))
            {
                mbx.m_Message = text;
            }


            mbx.m_ContentAlignement = ContentAlignment.MiddleCenter;


            mbx.m_bOptional = true;
            dr = mbx.ShowDialog();
            // A form closed after ShowDialog is hidden rather than disposed, so the checkbox still
            // holds the user's choice here. It starts checked, so closing the box without touching
            // it yields true.
            optional = mbx.m_cbOptional.Checked;
            return dr;
        }
        /// <summary>
        /// Owned variant of the plain optional box; the owner is only used if its handle is
        /// non-zero.
        /// </summary>
        public static DialogResult ShowOptional(Form owner, string text, ref bool optional)
        {
            DialogResult dr = DialogResult.None;
            RALVONOTestMessageBox mbx = new RALVONOTestMessageBox();
            if (owner.Handle != IntPtr.Zero)
            {
                mbx.MBOwner = owner;
                mbx.StartPosition = FormStartPosition.CenterParent;
            }
            mbx.m_eMessageBoxButtons = MessageBoxButtons.OK;
            mbx.m_bShowIcon = false;


            if (!text.Equals(""))
            {
                mbx.m_Message = text;
            }


            mbx.m_ContentAlignement = ContentAlignment.MiddleCenter;


            mbx.m_bOptional = true;
            dr = mbx.ShowDialog();
            optional = mbx.m_cbOptional.Checked;
            return dr;
        }

        /// <summary>
        /// Optional box with a caption. The text is left-aligned, while the owned variant below
        /// centers it.
        /// </summary>
        public static DialogResult ShowOptional(string text, string caption, ref bool optional)
        {
            DialogResult dr = DialogResult.None;
            RALVONOTestMessageBox mbx = new RALVONOTestMessageBox();
            mbx.StartPosition = FormStartPosition.CenterScreen;
            mbx.m_eMessageBoxButtons = MessageBoxButtons.OK;
            mbx.m_bShowIcon = false;

            if (!text.Equals(""))
            {
                mbx.m_Message = text;
            }

            mbx.Text = caption;
            mbx.m_ContentAlignement = ContentAlignment.MiddleLeft;


            mbx.m_bOptional = true;
            dr = mbx.ShowDialog();
            optional = mbx.m_cbOptional.Checked;
            return dr;
        }
        public static DialogResult ShowOptional(Form owner, string text, string caption, ref bool optional)
        {
            DialogResult dr = DialogResult.None;
            RALVONOTestMessageBox mbx = new RALVONOTestMessageBox();
            if (owner.Handle != IntPtr.Zero)
            {
                mbx.MBOwner = owner;
                mbx.StartPosition = FormStartPosition.CenterParent;
            }
            mbx.m_eMessageBoxButtons = MessageBoxButtons.OK;
            mbx.m_bShowIcon = false;

            if (!text.Equals(""))
            {
                mbx.m_Message = text;
            }

            mbx.Text = caption;
            mbx.m_ContentAlignement = ContentAlignment.MiddleCenter;


            mbx.m_bOptional = true;
            dr = mbx.ShowDialog();
            optional = mbx.m_cbOptional.Checked;
            return dr;
        }

        /// <summary>
        /// Optional box with buttons chosen by the caller; the result is whichever button closed
        /// the dialog.
        /// </summary>
        public static DialogResult ShowOptional(string text, string caption, MessageBoxButtons MessageBoxButtonStyle,
            ref bool optional)
        {
            DialogResult dr = DialogResult.None;
            RALVONOTestMessageBox mbx = new RALVONOTestMessageBox();
            mbx.StartPosition = FormStartPosition.CenterScreen;

            mbx.m_eMessageBoxButtons = MessageBoxButtonStyle;
            mbx.m_bShowIcon = false;


            if (!text.Equals(""))
            {
                mbx.m_Message = text;
            }

            mbx.Text = caption;
            mbx.m_ContentAlignement = ContentAlignment.MiddleCenter;

            mbx.m_bOptional = true;
            dr = mbx.ShowDialog();
            optional = mbx.m_cbOptional.Checked;
            return dr;
        }
        public static DialogResult ShowOptional(Form owner,string text, string caption, MessageBoxButtons MessageBoxButtonStyle,
            ref bool optional)
        {
            DialogResult dr = DialogResult.None;
            RALVONOTestMessageBox mbx = new RALVONOTestMessageBox();
            if (owner.Handle != IntPtr.Zero)
            {
                mbx.MBOwner = owner;
                mbx.StartPosition = FormStartPosition.CenterParent;
            }

            mbx.m_eMessageBoxButtons = MessageBoxButtonStyle;
            mbx.m_bShowIcon = false;


            if (!text.Equals(""))
            {
                mbx.m_Message = text;
            }

            mbx.Text = caption;
            mbx.m_ContentAlignement = ContentAlignment.MiddleLeft;

            mbx.m_bOptional = true;
            dr = mbx.ShowDialog();
            optional = mbx.m_cbOptional.Checked;
            return dr;
        }

        /// <summary>
        /// Optional box with an icon. The icon is stored and loaded before ShowDialog, as in the
        /// matching Show overload.
        /// </summary>
        public static DialogResult ShowOptional(string text, string caption, MessageBoxButtons MessageBoxButtonStyle,
            MessageBoxIcon MessageBoxIconStyle, ref bool optional)
        {
            DialogResult dr = DialogResult.None;
            RALVONOTestMessageBox mbx = new RALVONOTestMessageBox();
            mbx.StartPosition = FormStartPosition.CenterScreen;


            mbx.m_eMessageBoxButtons = MessageBoxButtonStyle;

            mbx.m_bShowIcon = true;

            // set icon
            mbx.eMessageBoxIcon = MessageBoxIconStyle;
            mbx.SetMessageBoxSystemIcons();

            if (!text.Equals(""))
            {
                mbx.m_Message = text;
            }

            mbx.Text = caption;
            mbx.m_ContentAlignement = ContentAlignment.MiddleLeft;

            mbx.m_bOptional = true;
            dr = mbx.ShowDialog();
            optional = mbx.m_cbOptional.Checked;
            return dr;
        }

        public static DialogResult ShowOptional(Form owner, string text, string caption, MessageBoxButtons MessageBoxButtonStyle,
           MessageBoxIcon MessageBoxIconStyle, ref bool optional)
        {
            DialogResult dr = DialogResult.None;
            RALVONOTestMessageBox mbx = new RALVONOTestMessageBox();
            if (owner.Handle != IntPtr.Zero)
            {
                mbx.MBOwner = owner;
                mbx.StartPosition = FormStartPosition.CenterParent;
            }

            mbx.m_eMessageBoxButtons = MessageBoxButtonStyle;

            mbx.m_bShowIcon = true;

            // set icon
            mbx.eMessageBoxIcon = MessageBoxIconStyle;
            mbx.SetMessageBoxSystemIcons();

            if (!text.Equals(""))
            {
                mbx.m_Message = text;
            }

            mbx.Text = caption;
            mbx.m_ContentAlignement = ContentAlignment.MiddleLeft;

            mbx.m_bOptional = true;
            dr = mbx.ShowDialog();
            optional = mbx.m_cbOptional.Checked;
            return dr;
        }

        /// <summary>
        /// Most complete unowned optional variant: buttons, icon, default button and checkbox
        /// state.
        /// </summary>
        public static DialogResult ShowOptional(string text, string caption, MessageBoxButtons MessageBoxButtonStyle,
            MessageBoxIcon MessageBoxIconStyle, MessageBoxDefaultButton MessageBoxDefaultButtonStyle, ref bool optional)
        {
            DialogResult dr = DialogResult.None;
            RALVONOTestMessageBox mbx = new RALVONOTestMessageBox();
            mbx.StartPosition = FormStartPosition.CenterScreen;


            mbx.m_eMessageBoxButtons = MessageBoxButtonStyle;

            mbx.m_eMessageBoxDefaultButton = MessageBoxDefaultButtonStyle;
            mbx.m_bShowIcon = true;

            // set icon
            mbx.eMessageBoxIcon = MessageBoxIconStyle;
            mbx.SetMessageBoxSystemIcons();

            if (!text.Equals(""))
            {
                mbx.m_Message = text;
            }

            mbx.Text = caption;
            mbx.m_ContentAlignement = ContentAlignment.MiddleLeft;

            mbx.m_bOptional = true;
            dr = mbx.ShowDialog();
            optional = mbx.m_cbOptional.Checked;
            return dr;
        }

        /// <summary>
        /// Owned counterpart of the overload above.
        /// </summary>
        public static DialogResult ShowOptional(Form owner, string text, string caption, MessageBoxButtons MessageBoxButtonStyle,
           MessageBoxIcon MessageBoxIconStyle, MessageBoxDefaultButton MessageBoxDefaultButtonStyle, ref bool optional)
        {
            DialogResult dr = DialogResult.None;
            RALVONOTestMessageBox mbx = new RALVONOTestMessageBox();
            if (owner.Handle != IntPtr.Zero)
            {
                mbx.MBOwner = owner;
                mbx.StartPosition = FormStartPosition.CenterParent;
            }

            mbx.m_eMessageBoxButtons = MessageBoxButtonStyle;

            mbx.m_eMessageBoxDefaultButton = MessageBoxDefaultButtonStyle;
            mbx.m_bShowIcon = true;

            // set icon
            mbx.eMessageBoxIcon = MessageBoxIconStyle;
            mbx.SetMessageBoxSystemIcons();

            if (!text.Equals(""))
            {
                mbx.m_Message = text;
            }

            mbx.Text = caption;
            mbx.m_ContentAlignement = ContentAlignment.MiddleLeft;

            mbx.m_bOptional = true;
            dr = mbx.ShowDialog();
            optional = mbx.m_cbOptional.Checked;
            return dr;
        }



        #endregion

        #region reaction on some event
        #endregion

        #region additional methods

        /// <summary>
        /// Method to create a label
        /// </summary>
        protected void CreateLabel()
        {
            // Creates the message label only once. The placeholder text stays only until
            // OnCreateControl copies m_Message into the label, and the 10 point font set here is
            // the one the message is measured with.
            if (MessageTextLabel == null)
            {
                MessageTextLabel = new LMSLabel();
                MessageTextLabel.Font = FontHelper.GetUnivers57Font(10f, FontStyle.Regular);
                MessageTextLabel.Parent = this;
                MessageTextLabel.Name = "MessageTextLabel";
                MessageTextLabel.Size = new System.Drawing.Size(400, 112);
                MessageTextLabel.TabIndex = 8;
                MessageTextLabel.Text = "If you want to edit your own text message"
                    + " you have to use the Show(\"valid string\")"
                    + " method of this Message Box !";

                MessageTextLabel.BorderStyle = BorderStyle.None;

                Controls.Add(MessageTextLabel);
            }
        }

        /// <summary>
        /// Method to create the MessagePicBox
        /// </summary>
        protected void CreateMessagePicBox()
        {
            // Creates the icon box once, 48 by 48, with CenterImage so the icon is centered rather
            // than scaled. OnCreateControl decides whether it is visible.
            if (MessagePicBox == null)
            {
                MessagePicBox = new PictureBox();
                MessagePicBox.Location = new Point(m_LeftBorderPadding, m_TopBorderPadding);
                MessagePicBox.Parent = this;
                MessagePicBox.Name = "MessagePicBox";
                MessagePicBox.Size = new Size(48, 48);
                MessagePicBox.SizeMode = PictureBoxSizeMode.CenterImage;
                MessagePicBox.TabIndex = 9;
                MessagePicBox.TabStop = false;

                MessagePicBox.BorderStyle = BorderStyle.None;

                Controls.Add(MessagePicBox);
            }
        }

        /// <summary>
        /// Method to create the checkbox for the optional messagebox
        /// </summary>
        protected void CreateOptionalCheckbox()
        {
            // Created only for ShowOptional boxes. It stays hidden until OnCreateControl has
            // positioned it and made it visible.
            if (m_cbOptional == null)
            {
                m_cbOptional = new LMSCheckBox();
                m_cbOptional.Text = ResourceObjects.Instance.GetString(@"MessageBox_OptionalText");
                // Starts checked, so ShowOptional reports true unless the user clears the box.
                m_cbOptional.Checked = true;
                m_cbOptional.Visible = false;
                Controls.Add(m_cbOptional);
            }
        }

        /// <summary>
        /// Method to init. the dialog
        /// </summary>
        protected void OnInitDialog()
        {
            this.ControlBox = false;
            this.Name = @"RALVONOTestMessageBox";

            this.Text = ResourceObjects.Instance.GetString(@"MessageBox_OptionalText");
        }


        /// <summary>
        /// Handler for create messageBox buttons
        /// </summary>
        protected void CreateButtons()
        {


            // Creates only the buttons of the chosen set, each m_nButtonWidth wide and keeping the
            // default LMSButton height. It records their count for the width calculation and marks
            // the chosen default with TabIndex 0. Each button gets the DialogResult matching its
            // caption and joins the form by having its Parent set.
            switch (m_eMessageBoxButtons)
            {
                case MessageBoxButtons.AbortRetryIgnore:
                    // With the default width of 100 and spacing of 35, three buttons make a row of
                    // 3 * 100 + 2 * 35 = 370 pixels.
                    m_ButtonCount = 3;
                    // do abort button
                    Button_Abort = new LMSButton();
                    Button_Abort.Size = new Size(m_nButtonWidth, Button_Abort.Height);
                    // do retry button
                    Button_Retry = new LMSButton();
                    Button_Retry.Size = new Size(m_nButtonWidth, Button_Retry.Height);
                    // do ignore button
                    Button_Ignore = new LMSButton();
                    Button_Ignore.Size = new Size(m_nButtonWidth, Button_Ignore.Height);

                    // get the default button
                    switch (m_eMessageBoxDefaultButton)
                    {
                        // Button1 to Button3 map in order to Abort, Retry and Ignore; any other
                        // value falls back to Abort.
                        case MessageBoxDefaultButton.Button1:
                            Button_Abort.TabIndex = 0;
                            break;
                        case MessageBoxDefaultButton.Button2:
                            Button_Retry.TabIndex = 0;
                            break;
                        case MessageBoxDefaultButton.Button3:
                            Button_Ignore.TabIndex = 0;
                            break;
                        default:
                            Button_Abort.TabIndex = 0;
                            break;
                    }

                    // Abort button	
                    Button_Abort.Parent = this;
                    Button_Abort.Text = ResourceObjects.Instance.GetString(@"Abort");
                    Button_Abort.DialogResult = DialogResult.Abort;

                    // Retry button	
                    Button_Retry.Parent = this;
                    Button_Retry.Text = ResourceObjects.Instance.GetString(@"Retry");
                    Button_Retry.DialogResult = DialogResult.Retry;

                    // Ignore button
                    Button_Ignore.Parent = this;
                    Button_Ignore.Text = ResourceObjects.Instance.GetString(@"Ignore");
                    Button_Ignore.DialogResult = DialogResult.Ignore;

                    break;

                case MessageBoxButtons.YesNoCancel:
                    m_ButtonCount = 3;
                    // do yes button
                    Button_Yes = new LMSButton();
                    Button_Yes.Size = new Size(m_nButtonWidth, Button_Yes.Height);
                    // do no button
                    Button_No = new LMSButton();
                    Button_No.Size = new Size(m_nButtonWidth, Button_No.Height);
                    // do cancel button
                    Button_Cancel = new LMSButton();
                    Button_Cancel.Size = new Size(m_nButtonWidth, Button_Cancel.Height);

                    // get the default button
                    switch (m_eMessageBoxDefaultButton)
                    {
                        case MessageBoxDefaultButton.Button1:
                            Button_Yes.TabIndex = 0;
                            break;
                        case MessageBoxDefaultButton.Button2:
                            Button_No.TabIndex = 0;
                            break;
                        case MessageBoxDefaultButton.Button3:
                            Button_Cancel.TabIndex = 0;
                            break;
                        default:
                            Button_Yes.TabIndex = 0;
                            break;

                    }

                    // Yes button	
                    Button_Yes.Parent = this;
                    Button_Yes.Text = ResourceObjects.Instance.GetString(@"Yes");
                    Button_Yes.DialogResult = DialogResult.Yes;

                    // No button
                    Button_No.Parent = this;
                    Button_No.Text = ResourceObjects.Instance.GetString(@"No");
                    Button_No.DialogResult = DialogResult.No;

                    // Cancel button
                    Button_Cancel.Parent = this;
                    Button_Cancel.Text = ResourceObjects.Instance.GetString(@"Cancel");
                    Button_Cancel.DialogResult = DialogResult.Cancel;
                    // Cancel becomes the form's CancelButton, so the Escape key picks it.
                    // PositionButtons assigns it again.
                    this.CancelButton = (IButtonControl)Button_Cancel;
                    break;
                case MessageBoxButtons.OK:
                    m_ButtonCount = 1;
                    // do ok button
                    Button_Ok = new LMSButton();
                    Button_Ok.Size = new Size(m_nButtonWidth, Button_Ok.Height);
                    Button_Ok.Parent = this;
                    Button_Ok.Text = ResourceObjects.Instance.GetString(@"OK");
                    Button_Ok.DialogResult = DialogResult.OK;
                    // OK becomes the AcceptButton, so Enter picks it. With a single button there
                    // is no default-button choice to make.
                    this.AcceptButton = (IButtonControl)Button_Ok;
                    break;
                case MessageBoxButtons.OKCancel:
                    m_ButtonCount = 2;
                    // do ok button
                    Button_Ok = new LMSButton();
                    Button_Ok.Size = new Size(m_nButtonWidth, Button_Ok.Height);
                    // do cancel button
                    Button_Cancel = new LMSButton();
                    Button_Cancel.Size = new Size(m_nButtonWidth, Button_Cancel.Height);

                    // get the default button
                    switch (m_eMessageBoxDefaultButton)
                    {
                        // Only Button1 and Button2 exist for two buttons; Button3 or any other
                        // value falls to the default case and picks OK. The RetryCancel and YesNo
                        // cases below follow the same rule.
                        case MessageBoxDefaultButton.Button1:
                            Button_Ok.TabIndex = 0; break;
                        case MessageBoxDefaultButton.Button2:
                            Button_Cancel.TabIndex = 0; break;
                        default:
                            Button_Ok.TabIndex = 0; break;
                    }

                    // ok button	
                    Button_Ok.Parent = this;
                    Button_Ok.Text = ResourceObjects.Instance.GetString(@"OK");
                    Button_Ok.DialogResult = DialogResult.OK;
                    this.AcceptButton = (IButtonControl)Button_Ok;

                    // cancel button
                    Button_Cancel.Parent = this;
                    Button_Cancel.Text = ResourceObjects.Instance.GetString(@"Cancel");
                    Button_Cancel.DialogResult = DialogResult.Cancel;
                    break;
                case MessageBoxButtons.RetryCancel:
                    m_ButtonCount = 2;
                    // do retry button
                    Button_Retry = new LMSButton();
                    Button_Retry.Size = new Size(m_nButtonWidth, Button_Retry.Height);
                    // do cancel button
                    Button_Cancel = new LMSButton();
                    Button_Cancel.Size = new Size(m_nButtonWidth, Button_Cancel.Height);

                    // get the default button
                    switch (m_eMessageBoxDefaultButton)
                    {
                        case MessageBoxDefaultButton.Button1:
                            Button_Retry.TabIndex = 0; break;
                        case MessageBoxDefaultButton.Button2:
                            Button_Cancel.TabIndex = 0; break;
                        default:
                            Button_Retry.TabIndex = 0; break;
                    }

                    // retry button	
                    Button_Retry.Parent = this;
                    Button_Retry.Text = ResourceObjects.Instance.GetString(@"Retry");
                    Button_Retry.DialogResult = DialogResult.Retry;

                    // cancel button
                    Button_Cancel.Parent = this;
                    Button_Cancel.Text = ResourceObjects.Instance.GetString(@"Cancel");
                    Button_Cancel.DialogResult = DialogResult.Cancel;
                    break;
                case MessageBoxButtons.YesNo:
                    // Neither this case nor PositionButtons assigns AcceptButton or CancelButton
                    // for YesNo, so the form maps no key to either button.
                    m_ButtonCount = 2;
                    // beliegeung der Buttons ja und nein
                    // do yes button
                    Button_Yes = new LMSButton();
                    Button_Yes.Size = new Size(m_nButtonWidth, Button_Yes.Height);
                    // do no button
                    Button_No = new LMSButton();
                    Button_No.Size = new Size(m_nButtonWidth, Button_No.Height);

                    // get the default button
                    switch (m_eMessageBoxDefaultButton)
                    {
                        case MessageBoxDefaultButton.Button1:
                            Button_Yes.TabIndex = 0; break;
                        case MessageBoxDefaultButton.Button2:
                            Button_No.TabIndex = 0; break;
                        default:
                            Button_Yes.TabIndex = 0; break;
                    }

                    // Yes button	
                    Button_Yes.Parent = this;
                    Button_Yes.Text = ResourceObjects.Instance.GetString(@"Yes");
                    Button_Yes.DialogResult = DialogResult.Yes;

                    // No button
                    Button_No.Parent = this;
                    Button_No.Text = ResourceObjects.Instance.GetString(@"No");
                    Button_No.DialogResult = DialogResult.No;
                    break;
            }
        }

        /// <summary>
        /// Handler for Position messageBox buttons
        /// </summary>
        protected void PositionButtons()
        {

            // Lays out the created buttons from left to right, starting at (Width -
            // m_nAllButtonWidth) / 2 so the row is centered, and stepping by one button width plus
            // m_SpaceBetweenButtons. Each case checks for null because OnResize calls this before
            // OnCreateControl has created the buttons.
            switch (m_eMessageBoxButtons)
            {
                case MessageBoxButtons.AbortRetryIgnore:
                    if (Button_Abort != null && Button_Retry != null && Button_Ignore != null)
                    {
                        sizeButton = Button_Abort.Size;
                        // Example: a Width of 410 and a 370 pixel row give xPos 20. Retry then
                        // sits at 20 + 35 + 100 = 155 and Ignore at 290.
                        int xPos = (this.Width - m_nAllButtonWidth) / 2;
                        int yPos = m_yPosButtons;


                        Button_Abort.Location = new Point(xPos, yPos);

                        xPos += m_SpaceBetweenButtons + sizeButton.Width;
                        Button_Retry.Location = new Point(xPos, yPos);

                        xPos += m_SpaceBetweenButtons + sizeButton.Width;
                        Button_Ignore.Location = new Point(xPos, yPos);

                    }
                    break;
                case MessageBoxButtons.YesNoCancel:
                    if (Button_Yes != null && Button_No != null && Button_Cancel != null)
                    {
                        sizeButton = Button_Yes.Size;
                        int xPos = (this.Width - m_nAllButtonWidth) / 2;
                        int yPos = m_yPosButtons;


                        Button_Yes.Location = new Point(xPos, yPos);

                        xPos += m_SpaceBetweenButtons + sizeButton.Width;
                        Button_No.Location = new Point(xPos, yPos);

                        xPos += m_SpaceBetweenButtons + sizeButton.Width;
                        Button_Cancel.Location = new Point(xPos, yPos);

                        // Assigned again on every layout pass; CreateButtons already made the same
                        // button the CancelButton.
                        this.CancelButton = Button_Cancel;
                    }
                    break;
                case MessageBoxButtons.OK:
                    // one button only
                    if (Button_Ok != null)
                    {
                        sizeButton = Button_Ok.Size;
                        // Example: a Width of 241 and a 100 pixel row give (241 - 100) / 2 = 70,
                        // truncated from 70.5, so the lone button sits almost exactly centered.
                        int xPos = (this.Width - m_nAllButtonWidth) / 2;
                        int yPos = m_yPosButtons;

                        Button_Ok.Location = new Point(xPos, yPos);

                        this.AcceptButton = Button_Ok;
                    }
                    break;
                case MessageBoxButtons.OKCancel:
                    if (Button_Ok != null && Button_Cancel != null)
                    {
                        // The step width is taken from Cancel here, but every button of a set is
                        // m_nButtonWidth wide, so the step equals the one OK would give.
                        sizeButton = Button_Cancel.Size;
                        int xPos = (this.Width - m_nAllButtonWidth) / 2;
                        int yPos = m_yPosButtons;

                        Button_Ok.Location = new Point(xPos, yPos);
                        this.AcceptButton = Button_Ok;

                        xPos += m_SpaceBetweenButtons + sizeButton.Width;
                        Button_Cancel.Location = new Point(xPos, yPos);
                    }
                    break;
                case MessageBoxButtons.RetryCancel:
                    if (Button_Retry != null && Button_Cancel != null)
                    {
                        sizeButton = Button_Cancel.Size;
                        int xPos = (this.Width - m_nAllButtonWidth) / 2;
                        int yPos = m_yPosButtons;

                        Button_Retry.Location = new Point(xPos, yPos);
                        xPos += m_SpaceBetweenButtons + sizeButton.Width;
                        Button_Cancel.Location = new Point(xPos, yPos);
                    }
                    break;
                case MessageBoxButtons.YesNo:
                    if (Button_Yes != null && Button_No != null)
                    {
                        sizeButton = Button_No.Size;
                        int xPos = (this.Width - m_nAllButtonWidth) / 2;
                        int yPos = m_yPosButtons;

                        Button_Yes.Location = new Point(xPos, yPos);

                        xPos += m_SpaceBetweenButtons + sizeButton.Width;
                        Button_No.Location = new Point(xPos, yPos);
                    }
                    break;
            }

        }

        /// <summary>
        /// Row width = count * button width + (count - 1) * spacing, which gives 100, 235 or 370
        /// pixels for 1, 2 or 3 buttons at the defaults. m_ButtonCount keeps its initial 1 if
        /// CreateButtons matched no case.
        /// </summary>
        private int CalcWidthOfAllButtons(int nWidthButton)
        {
            int nAllWidthButtons = 0;
            nAllWidthButtons = (m_ButtonCount * nWidthButton + (m_ButtonCount - 1) * m_SpaceBetweenButtons);
            return nAllWidthButtons;
        }

        #region Icons
        /// <summary>
        /// Show the IconImage in the MessageBox
        /// </summary>
        public void SetMessageBoxSystemIcons()
        {
            LMSColor c = new LMSColor(this.Enabled);
            if (MessagePicBox != null)
            {
                // Copies the system icon for the chosen MessageBoxIcon into the picture box at
                // once. Error and Stop share the value of Hand, Warning that of Exclamation, and
                // Information that of Asterisk, so they land in those cases. None loads no image
                // and instead paints the box's background in the agate gray from LMSColor.
                switch (m_eMessageBoxIcon)
                {
                    case MessageBoxIcon.Asterisk:
                        MessagePicBox.Image =
                            SystemIcons.Asterisk.ToBitmap();
                        break;
                    case MessageBoxIcon.Exclamation:
                        MessagePicBox.Image =
                            SystemIcons.Exclamation.ToBitmap();
                        break;
                    case MessageBoxIcon.Hand:
                        MessagePicBox.Image =
                            SystemIcons.Hand.ToBitmap();
                        break;
                    case MessageBoxIcon.Question:
                        MessagePicBox.Image =
                            SystemIcons.Question.ToBitmap();
                        break;
                    case MessageBoxIcon.None:
                        MessagePicBox.BackColor = c.GetAgateGray();
                        break;
                }

            }
        }
        #endregion
        #endregion

        private void RALVONOTestMessageBox_Load(object sender, System.EventArgs e)
        {

        }






        #region properties

        /// <summary>
        /// Hidden from the designer's property grid; the getter and setter read and write
        /// m_eMessageBoxButtons directly.
        /// </summary>
        [Browsable(false)]
        public MessageBoxButtons eMessageBoxButtons
        {
            get { return m_eMessageBoxButtons; }
            set { m_eMessageBoxButtons = value; }
        }

        /// <summary>
        /// The icon overloads set the icon through this property before calling
        /// SetMessageBoxSystemIcons, which reads the backing field.
        /// </summary>
        [Browsable(false)]
        public MessageBoxIcon eMessageBoxIcon
        {
            get { return m_eMessageBoxIcon; }
            set { m_eMessageBoxIcon = value; }
        }


        #endregion
        #region Callbacks
        #endregion

    }
}
