using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

using VelmeTro;
using VelmeTro.General;
using VelmeTro.Win32;
using VelmeTro.Pattern;

namespace VelmeTro.GUI
{
	/// <summary>
	/// RALVONOMessageBox is a custom form box class that replaces the MFC message boxes.
	/// </summary>
	public class RALVONOMessageBox : LMSForm
	{
		//
		// private members
		//

		// transparent color
		protected Color m_MyTransparentColor;

		// Buttons
		protected LMSButton Button_Abort;
		protected LMSButton Button_Ignore;
		protected LMSButton Button_Retry;
		protected LMSButton Button_Cancel;
		protected LMSButton Button_Ok;
		protected LMSButton Button_No;
		protected LMSButton Button_Yes;
		

		// Property members
		public static bool IsAlertBox;

		// paddings
		protected int m_LeftBorderPadding;
		protected int m_TopBorderPadding;
		protected int m_SpaceBetweenButtons;
		protected Size sizeButton;
		protected int dySpaceBtn;

		protected bool m_bShowIcon;
		protected SizeF m_LabelSize;
		protected int m_yPosButtons;
		protected int m_nAllButtonWidth;
		protected int m_nButtonWidth = 100;
		protected Form MBOwner;
		
		// ContentAlignement
		private ContentAlignment m_ContentAlignement;
		
		//
		// Controls in message box:
		//

		// Message: Label
		protected LMSLabel MessageTextLabel; 
		// Picturebox for message typ icon
		protected PictureBox MessagePicBox;	
		// Message text
		private string m_Message;
		// Checkbox at the end of the dialog: optional
		protected bool m_bOptional;
		protected LMSCheckBox m_cbOptional;

		private System.Windows.Forms.Timer m_timer;

		private int m_WindowHandle;
		private int m_ButtonCount = 1;

		private TimeOut m_TimeOut;

		//
		// Properties for Message box style and icon style
		//
		// Button layout, count, default button return
		protected MessageBoxButtons m_eMessageBoxButtons;
		protected MessageBoxIcon m_eMessageBoxIcon;
		protected MessageBoxDefaultButton m_eMessageBoxDefaultButton;

		// ctor
		public RALVONOMessageBox()
		{
			// The top padding is the side padding plus the base caption height minus 5, so content
			// starts just below the caption bar.
			m_LeftBorderPadding = 20;
			m_SpaceBetweenButtons = 35;
			m_TopBorderPadding = m_LeftBorderPadding + CaptionRect.Height - 5;
			dySpaceBtn = 10;

			m_eMessageBoxButtons = MessageBoxButtons.OK;

			InitializeComponent();
			Font = FontHelper.GetUnivers57Font(8.0F, FontStyle.Regular);
			OnInitDialog();
			Size = new Size(375, 210);

			//
			// message box is a system dialog box
			//
			MinimizeButton	= false;
			MaximizeButton	= false;
			CloseButton		= false;
			ShowInTaskbar	= false;
			StartPosition	= FormStartPosition.CenterParent;

			// Initialize layout
			m_eMessageBoxButtons = MessageBoxButtons.OK;

			BackColor = LMSColor.GrayWhite;
			m_MyTransparentColor = Color.Transparent;

			// set the text
			this.Text		= ResourceObjects.Instance.GetString("MessageBox_Caption");

			// Create message label
			CreateLabel();
			// Create picture
			CreateMessagePicBox();
			// create optional checkbox
			CreateOptionalCheckbox();

			// Kept above other windows. The foreground timer in ShowDialog also brings it to the
			// front.
			TopMost = true;
			this.BringToFront();
		}

		// Cyclic timer to set window to foreground.	
		private void StartTimer(int nHandle, int nInterVal, EventHandler eventh)
		{
			m_TimeOut = new TimeOut(3000);
			m_WindowHandle = nHandle;
			m_timer = new Timer();
			m_timer.Interval = 100;
			m_timer.Start();
			m_timer.Tick += eventh;
		}

		/// <summary>
		/// Timer tick handler. It acts only while m_WindowHandle is non-zero. Every path through
		/// the try block calls StopTimer, so the window is pushed to the foreground at most once
		/// per show.
		/// </summary>
		public void CheckForegroundWindow(object sender, EventArgs eArgs)
		{
			// After a timeout StopTimer sets m_WindowHandle to 0, so the block below is skipped on
			// this same tick.
			if (m_TimeOut.IsTimedOut())
			{
				GUILibDebugTracer.Trace("Failed to set MessageBox to foreground.\n");
				StopTimer();
			}
			// Checking the sender keeps the handler tied to this instance's own timer.
			if (sender == m_timer && m_WindowHandle != 0)
			{
				try
				{
					int hWnd = WindowsAPI.GetForegroundWindow().ToInt32();
					
					// SetForegroundWindow is called only when another window holds the foreground.
					if (m_WindowHandle != hWnd)
					{	
						// No one other windows is in foreground
						WindowsAPI.SetForegroundWindow(new IntPtr(m_WindowHandle));
						GUILibDebugTracer.Trace("SetForegroundWindow");
						StopTimer();
						
					}
					else
					{
						StopTimer();
					}
				}
				catch (Exception e)
				{
					GUILibDebugTracer.Trace(e.ToString());
				}
			}
			
		}

		/// <summary>
		/// Clearing the handle first makes any tick that is already queued a no-op. The timer is
		/// disposed here, so a new show needs a new StartTimer.
		/// </summary>
		private void StopTimer()
		{
			m_WindowHandle = 0;
			m_timer.Stop();
			m_timer.Dispose();
		}
				
		/// <summary>
		/// Hides Form.ShowDialog. Reading Handle creates the window handle, so the timer gets a
		/// real HWND. The dialog's owner is the desktop window, not MBOwner; MBOwner is used only
		/// for centring in OnResize.
		/// </summary>
		public new DialogResult ShowDialog()
		{
			StartTimer(Handle.ToInt32(), 100, new EventHandler(CheckForegroundWindow));
			// Blocks until a button with a DialogResult closes the form.
			DialogResult res = base.ShowDialog((IWin32Window) new WindowWrapper(WindowsAPI.GetDesktopWindow()));
			string debug_msg = "MessageBox Result: " + res.ToString();
			GUILibDebugTracer.Trace(debug_msg);
			return res;		
		}

		#region "DesignerStuff"
		// InitializeComponent
		private void InitializeComponent()
		{
			// rebuild captionBarBoxes
			
			MinimizeBtnBox.Location	= new System.Drawing.Point(433, 8);
			MinimizeBtnBox.Name		= "MinimizeBtnBox";

			MaximizeBtnBox.Location = new System.Drawing.Point(449, 8);
			MaximizeBtnBox.Name		= "MaximizeBtnBox";

			CloseBtnBox.Location	= new System.Drawing.Point(465, 8);
			CloseBtnBox.Name		= "CloseBtnBox";

			// initialise Form
			this.ClientSize = new System.Drawing.Size(375, 210);
			this.Font = new System.Drawing.Font("Arial", 9, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FontCaption = new System.Drawing.Font("Arial", 10.2f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Name = "RALVONOMessageBox";
			this.TopMost = true;
		}
		#endregion
		#region "Overrides"
		// overrides
		protected override void OnPaint(PaintEventArgs e)
		{
			// Paints the base caption first. An alert box then paints over it with a coral-red
			// caption region and the caption text in white.
			base.OnPaint(e);
			
			LMSColor MyRALVONOColor = new LMSColor(this.Enabled);

			Graphics g = e.Graphics;
			
			// IsAlertBox is static, so it affects every message box shown while it is set, not
			// just one instance.
			if(IsAlertBox == true)
			{
				// set the color, the brush and draw the rect
				Color border = MyRALVONOColor.GetCoralRed();
				Brush MyBrush = new SolidBrush(border);
				g.FillRegion(MyBrush, CaptionRegion);

				// set the color, the brush and draw the text in the title bar
				Brush TextBrush = new SolidBrush(Color.White);

				g.DrawString(this.Text, FontCaption, TextBrush, RectCaptionText, sf);
			}


		}
		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			
		}
		protected override void OnResize(EventArgs e)
		{
			// Buttons are re-centred on every resize because their x position depends on
			// this.Width.
			base.OnResize(e);
			PositionButtons();

			// Centres on the owner form. For example, an 800x600 owner and a 375x210 box give dx =
			// 212 and dy = 195, relative to the owner's top-left corner.
			if(MBOwner != null)
			{
				int dx = (int)((MBOwner.Width-this.Width) / 2.0F);
				int dy = (int)((MBOwner.Height-this.Height) / 2.0F);
				this.Location = new Point(MBOwner.Left+dx, MBOwner.Top+dy);
			}
		}
		/// <summary>
		/// Builds the final layout once the message, buttons, icon and optional flag have been set
		/// by a Show method. Everything here depends on those fields, so they must be assigned
		/// before the dialog is shown.
		/// </summary>
		protected override void OnCreateControl()
		{
			base.OnCreateControl();
			Graphics g = this.CreateGraphics();

			int nMaxHeight = 0;

			MessageTextLabel.TextAlign = this.m_ContentAlignement;

			MessageTextLabel.Text = this.m_Message ;

			string msg = "MessageBox: "+ this.m_Message + "\r\nBtns:" + m_eMessageBoxButtons;

			GUILibDebugTracer.Trace( msg );

			StringFormat sf1 = new StringFormat();
			sf1.Alignment = StringAlignment.Center;
			sf1.LineAlignment = StringAlignment.Center;
			
			// The message is measured within a 500x1000 area, so long text wraps at about 500 px
			// and the label grows in height instead of width.
			m_LabelSize = g.MeasureString(m_Message, MessageTextLabel.Font, new SizeF(500, 1000), sf1);
			g.Dispose();

			// button creation: create all buttons
			CreateButtons();
			m_nAllButtonWidth = CalcWidthOfAllButtons(m_nButtonWidth);
			 

			if(m_bShowIcon == true)
			{
				MessagePicBox.Visible = true;
				MessagePicBox.Location = new Point(m_LeftBorderPadding, m_TopBorderPadding);
				// The icon column takes one padding on its left and one between the icon and the
				// text. The width below adds a third padding on the right.
				MessageTextLabel.Location = new Point(MessagePicBox.Width + 2*m_LeftBorderPadding, m_TopBorderPadding);
				MessageTextLabel.Size = new Size((int)(m_LabelSize.Width + 1), Math.Max((int)(m_LabelSize.Height + 1), MessagePicBox.Height));
				// Buttons sit 20 px below whichever is lower, the text or the 60 px icon.
				m_yPosButtons = Math.Max(MessageTextLabel.Bottom, MessagePicBox.Bottom) + 20;
				nMaxHeight = Math.Max(MessagePicBox.Height, MessageTextLabel.Height);
				// The form is as wide as the wider of content and button row. For example, with no
				// icon and three buttons the row is 3*100 + 2*35 = 370, so the form is at least
				// 410 wide.
				this.Width = Math.Max(MessagePicBox.Width + MessageTextLabel.Width + 3 * m_LeftBorderPadding, m_nAllButtonWidth + 2 * m_LeftBorderPadding);
			}
			else
			{
				MessagePicBox.Visible = false;
				MessageTextLabel.Location = new Point(m_LeftBorderPadding, m_TopBorderPadding);
				MessageTextLabel.Size = new Size((int)(m_LabelSize.Width + 1), (int)(m_LabelSize.Height + 1));
				// Without an icon the gap above the buttons is 10 px, not 20.
				m_yPosButtons = Math.Max(MessageTextLabel.Bottom, 0) + 10;
				nMaxHeight = Math.Max(0, MessageTextLabel.Height);
				this.Width = Math.Max(MessageTextLabel.Width + 2 * m_LeftBorderPadding, m_nAllButtonWidth + 2 * m_LeftBorderPadding);
			}
		
			// The checkbox goes below the text and pushes the buttons down under it. It takes the
			// measured text width.
			if(m_bOptional == true)
			{
				
				m_cbOptional.Visible = true;
				m_cbOptional.Location = new Point(m_LeftBorderPadding, MessageTextLabel.Bottom + 10);
				m_cbOptional.Size = new Size((int)(m_LabelSize.Width + 1), m_cbOptional.Height + 1);
				m_yPosButtons = Math.Max(m_cbOptional.Bottom, 0) + 10;
				nMaxHeight = Math.Max(0, MessageTextLabel.Height + m_cbOptional.Height + 10);
			}

			// Height is the top padding plus the content height plus one button height plus 30 px.
			// A fresh RALVONOButton is created only to read its default height.
			this.Height = m_TopBorderPadding + nMaxHeight + new LMSButton().Height + 30;
				
			// set position
			PositionButtons();
		}

		// Public static methods to invoke message boxes.
		// Invocation with only text string passed.

		#region "MessageBoxStyle"

		//
		// Overload methods for all normal message boxes
		//

		// inforcement method, only a text message is indicated.
		public static DialogResult Show(String text)
		{
			DialogResult res = DialogResult.None;
			
			//
			// Create style dependent information objekct
			//

			RALVONOMessageBox MyRALVONOMessageBox = new RALVONOMessageBox();

			// all values will be linked to the flags in each show method
			MyRALVONOMessageBox.StartPosition = FormStartPosition.CenterScreen;
			MyRALVONOMessageBox.m_eMessageBoxButtons = MessageBoxButtons.OK;
			MyRALVONOMessageBox.m_bShowIcon = false;
			
			//
			// Checking of input values 
			//

			// set message
			if(!text.Equals("")){
				MyRALVONOMessageBox.m_Message = text;}

			// set alignment
			MyRALVONOMessageBox.m_ContentAlignement = ContentAlignment.MiddleCenter;

			res = MyRALVONOMessageBox.ShowDialog();

			return res;
		}

		// Public static methods to invoke message boxes.
		// Invocation with only text string and owner passed.
		public static DialogResult Show(Form owner, String text)
		{
			DialogResult res = DialogResult.None;
			
			//
			// Create style dependent information object
			//

			RALVONOMessageBox MyRALVONOMessageBox = new RALVONOMessageBox();
			
			// all values will be linked to the flags in each show method
			if (owner.Handle != IntPtr.Zero)
			{
				MyRALVONOMessageBox.MBOwner = owner;
				MyRALVONOMessageBox.StartPosition = FormStartPosition.CenterParent;
			}
			MyRALVONOMessageBox.m_eMessageBoxButtons = MessageBoxButtons.OK;
			MyRALVONOMessageBox.m_bShowIcon = false;
			
			//
			// Checking of input values 
			//

			// set message
			if(!text.Equals("")){
				MyRALVONOMessageBox.m_Message = text;}

			// set alignment
			MyRALVONOMessageBox.m_ContentAlignement = ContentAlignment.MiddleCenter;

			res = MyRALVONOMessageBox.ShowDialog();

			return res;
		}

		// Invocation with text and caption passed.
		public static DialogResult Show(String text, String caption)
		{
			DialogResult res = DialogResult.None;
			
			//
			// Create style dependent information objekct
			//

			RALVONOMessageBox MyRALVONOMessageBox = new RALVONOMessageBox();

			// all values will be linked to the flags in each show method
			MyRALVONOMessageBox.StartPosition = FormStartPosition.CenterScreen;
			MyRALVONOMessageBox.m_eMessageBoxButtons = MessageBoxButtons.OK;
			MyRALVONOMessageBox.m_bShowIcon = false;
			
			//
			// Checking of input values 
			//

			// set message
			if(!text.Equals("")){
				MyRALVONOMessageBox.m_Message = text;}

			// set alignment
			MyRALVONOMessageBox.Text = caption;
			MyRALVONOMessageBox.m_ContentAlignement = ContentAlignment.MiddleLeft;

			res = MyRALVONOMessageBox.ShowDialog();

			return res;
		}

		// Public static methods to invoke message boxes.
		// Invocation with owner, text string and caption passed.
		public static DialogResult Show(Form owner, String text, String caption)
		{
			DialogResult res = DialogResult.None;
			
			//
			// Create style dependent information object
			//

			RALVONOMessageBox MyRALVONOMessageBox = new RALVONOMessageBox();
			
			// all values will be linked to the flags in each show method
			if (owner.Handle != IntPtr.Zero)
			{
				MyRALVONOMessageBox.MBOwner = owner;
				MyRALVONOMessageBox.StartPosition = FormStartPosition.CenterParent;
			}
			MyRALVONOMessageBox.m_eMessageBoxButtons = MessageBoxButtons.OK;
			MyRALVONOMessageBox.m_bShowIcon = false;
			
			//
			// Checking of input values 
			//

			// set message
			if(!text.Equals("")){
				MyRALVONOMessageBox.m_Message = text;}

			// set alignment
			MyRALVONOMessageBox.Text = caption;
			MyRALVONOMessageBox.m_ContentAlignement = ContentAlignment.MiddleCenter;

			res = MyRALVONOMessageBox.ShowDialog();

			return res;
		}

		// Invocation with text, caption and Message Box Button Style passed.
		public static DialogResult Show(String text, String caption, MessageBoxButtons MessageBoxButtonStyle)
		{
			DialogResult res = DialogResult.None;
			
			//
			// Create style dependent information objekct
			//

			RALVONOMessageBox MyRALVONOMessageBox = new RALVONOMessageBox();

			// all values will be linked to the flags in each show method
			MyRALVONOMessageBox.StartPosition = FormStartPosition.CenterScreen;
			MyRALVONOMessageBox.m_eMessageBoxButtons = MessageBoxButtonStyle;
			MyRALVONOMessageBox.m_bShowIcon = false;
			
			//
			// Checking of input values 
			//

			// set message
			if(!text.Equals("")){
				MyRALVONOMessageBox.m_Message = text;}

			// set alignment
			MyRALVONOMessageBox.Text = caption;
			MyRALVONOMessageBox.m_ContentAlignement = ContentAlignment.MiddleCenter;
			
			res = MyRALVONOMessageBox.ShowDialog();

			return res;
		}

		// Invocation with owner, text, caption and Message Box Button Style passed.
		public static DialogResult Show(Form owner, String text, String caption, MessageBoxButtons MessageBoxButtonStyle)
		{
			DialogResult res = DialogResult.None;
			
			//
			// Create style dependent information object
			//

			RALVONOMessageBox MyRALVONOMessageBox = new RALVONOMessageBox();
			
			// all values will be linked to the flags in each show method
			if (owner.Handle != IntPtr.Zero)
			{
				MyRALVONOMessageBox.MBOwner = owner;
				MyRALVONOMessageBox.StartPosition = FormStartPosition.CenterParent;
			}
			MyRALVONOMessageBox.m_eMessageBoxButtons = MessageBoxButtonStyle;
			MyRALVONOMessageBox.m_bShowIcon = false;
			
			//
			// Checking of input values 
			//

			// set message
			if(!text.Equals("")){
				MyRALVONOMessageBox.m_Message = text;}

			// set alignment
			MyRALVONOMessageBox.Text = caption;
			MyRALVONOMessageBox.m_ContentAlignement = ContentAlignment.MiddleLeft;

			res = MyRALVONOMessageBox.ShowDialog();

			return res;
		}

		//
		// Overload methods for all icon message boxes
		//

		// Invocation with text, caption , MessageBoxStyle and MessageBoxIconStyle.
		public static DialogResult Show(String text, String caption, MessageBoxButtons MessageBoxButtonStyle, MessageBoxIcon MessageBoxIconStyle)
		{
			DialogResult res = DialogResult.None;
			
			//
			// Create style dependent information objekct
			//

			RALVONOMessageBox MyRALVONOMessageBox = new RALVONOMessageBox();

			// all values will be linked to the flags in each show method
			MyRALVONOMessageBox.StartPosition = FormStartPosition.CenterScreen;
			MyRALVONOMessageBox.m_eMessageBoxButtons = MessageBoxButtonStyle;
			MyRALVONOMessageBox.m_bShowIcon = true;
			// The icon must be assigned before SetMessageBoxSystemIcons, which reads
			// m_eMessageBoxIcon.
			MyRALVONOMessageBox.eMessageBoxIcon = MessageBoxIconStyle;
			MyRALVONOMessageBox.SetMessageBoxSystemIcons();
			
			//
			// Checking of input values 
			//

			// set message
			if(!text.Equals("")){
				MyRALVONOMessageBox.m_Message = text;}

			// set alignment
			MyRALVONOMessageBox.Text = caption;
			MyRALVONOMessageBox.m_ContentAlignement = ContentAlignment.MiddleLeft;

			res = MyRALVONOMessageBox.ShowDialog();

			return res;
		}

		// Invocation with owner, text, caption , MessageBoxStyle and MessageBoxIconStyle.
		public static DialogResult Show(Form owner, String text, String caption, MessageBoxButtons MessageBoxButtonStyle, MessageBoxIcon MessageBoxIconStyle)
		{
			DialogResult res = DialogResult.None;
			
			//
			// Create style dependent information object
			//

			RALVONOMessageBox MyRALVONOMessageBox = new RALVONOMessageBox();

			// all values will be linked to the flags in each show method
			if (owner.Handle != IntPtr.Zero)
			{
				MyRALVONOMessageBox.MBOwner = owner;
				MyRALVONOMessageBox.StartPosition = FormStartPosition.CenterParent;
			}
			MyRALVONOMessageBox.m_eMessageBoxButtons = MessageBoxButtonStyle;
			MyRALVONOMessageBox.m_bShowIcon = true;
			MyRALVONOMessageBox.eMessageBoxIcon = MessageBoxIconStyle;
			MyRALVONOMessageBox.SetMessageBoxSystemIcons();

			//
			// Checking of input values 
			//

			// set message
			if(!text.Equals("")){
				MyRALVONOMessageBox.m_Message = text;}

			// set alignment
			MyRALVONOMessageBox.Text = caption;
			MyRALVONOMessageBox.m_ContentAlignement = ContentAlignment.MiddleLeft;

			res = MyRALVONOMessageBox.ShowDialog();

			return res;
		}

		//
		// Overload methods for all default message boxes
		//
		// Invocation with text, caption, MessageBoxButtonStyle, MessageBoxIconStyle and MessageBoxDefaultButtonStyle.
		public static DialogResult Show(String text, String caption, MessageBoxButtons MessageBoxButtonStyle, MessageBoxIcon MessageBoxIconStyle, MessageBoxDefaultButton MessageBoxDefaultButtonStyle)
		{
			DialogResult res = DialogResult.None;
			
			//
			// Create style dependent information objekct
			//

			RALVONOMessageBox MyRALVONOMessageBox = new RALVONOMessageBox();

			// all values will be linked to the flags in each show method
			MyRALVONOMessageBox.StartPosition = FormStartPosition.CenterScreen;
			MyRALVONOMessageBox.m_eMessageBoxButtons = MessageBoxButtonStyle;
			// The default button only sets which button gets TabIndex 0; CreateButtons reads it.
			MyRALVONOMessageBox.m_eMessageBoxDefaultButton = MessageBoxDefaultButtonStyle;
			MyRALVONOMessageBox.m_bShowIcon = true;
			MyRALVONOMessageBox.eMessageBoxIcon = MessageBoxIconStyle;
			MyRALVONOMessageBox.SetMessageBoxSystemIcons();

			//
			// Checking of input values 
			//

			// set message
			if(!text.Equals("")){
				MyRALVONOMessageBox.m_Message = text;}

			// set alignment
			MyRALVONOMessageBox.Text = caption;
			MyRALVONOMessageBox.m_ContentAlignement = ContentAlignment.MiddleLeft;
			
			res = MyRALVONOMessageBox.ShowDialog();

			return res;
		}

		// Invocation with owner, text, caption, MessageBoxButtonStyle, MessageBoxIconStyle and MessageBoxDefaultButtonStyle.
		public static DialogResult Show(Form owner, String text, String caption, MessageBoxButtons MessageBoxButtonStyle, MessageBoxIcon MessageBoxIconStyle, MessageBoxDefaultButton MessageBoxDefaultButtonStyle)
		{
			DialogResult res = DialogResult.None;
			
			//
			// Create style dependent information object
			//

			RALVONOMessageBox MyRALVONOMessageBox = new RALVONOMessageBox();

			// all values will be linked to the flags in each show method
			if (owner.Handle != IntPtr.Zero)
			{
				MyRALVONOMessageBox.MBOwner = owner;
				MyRALVONOMessageBox.StartPosition = FormStartPosition.CenterParent;
			}
			MyRALVONOMessageBox.m_eMessageBoxButtons = MessageBoxButtonStyle;
			MyRALVONOMessageBox.m_eMessageBoxDefaultButton = MessageBoxDefaultButtonStyle;
			MyRALVONOMessageBox.m_bShowIcon = true;
			MyRALVONOMessageBox.eMessageBoxIcon = MessageBoxIconStyle;
			MyRALVONOMessageBox.SetMessageBoxSystemIcons();

			//
			// Checking of input values 
			//

			// set message
			if(!text.Equals("")){
				MyRALVONOMessageBox.m_Message = text;
			}

			// set alignment
			MyRALVONOMessageBox.Text = caption;
			MyRALVONOMessageBox.m_ContentAlignement = ContentAlignment.MiddleLeft;
		
			res = MyRALVONOMessageBox.ShowDialog();

			return res;
		}

		#endregion

		//
		#region "OptionalMessageBox"

		//
		// Overload methods for optional message boxes
		//

		// inforcement method, only a text message is indicated.
		public static DialogResult ShowOptional(String text, ref bool optional)
		{
			DialogResult res = DialogResult.None;
			
			//
			// Create style dependent information objekct
			//

			RALVONOMessageBox MyRALVONOMessageBox = new RALVONOMessageBox();

			// all values will be linked to the flags in each show method
			MyRALVONOMessageBox.StartPosition = FormStartPosition.CenterScreen;
			MyRALVONOMessageBox.m_eMessageBoxButtons = MessageBoxButtons.OK;
			MyRALVONOMessageBox.m_bShowIcon = false;
			
			//
			// Checking of input values 
			//

			// set message
			if(!text.Equals("")){
				MyRALVONOMessageBox.m_Message = text;}

			// set alignment
			MyRALVONOMessageBox.m_ContentAlignement = ContentAlignment.MiddleCenter;

			// set optional
			MyRALVONOMessageBox.m_bOptional = true;


			res = MyRALVONOMessageBox.ShowDialog();

			// Read after ShowDialog returns, while the form object is still reachable.
			optional = MyRALVONOMessageBox.m_cbOptional.Checked;

			return res;
		}

		// Inforcement method with only text message and owner indicated
		public static DialogResult ShowOptional(Form owner, String text, ref bool optional)
		{
			DialogResult res = DialogResult.None;
			
			//
			// Create style dependent information object
			//

			RALVONOMessageBox MyRALVONOMessageBox = new RALVONOMessageBox();
			
			// all values will be linked to the flags in each show method
			if (owner.Handle != IntPtr.Zero)
			{
				MyRALVONOMessageBox.MBOwner = owner;
				MyRALVONOMessageBox.StartPosition = FormStartPosition.CenterParent;
			}
			MyRALVONOMessageBox.m_eMessageBoxButtons = MessageBoxButtons.OK;
			MyRALVONOMessageBox.m_bShowIcon = false;
			
			//
			// Checking of input values 
			//

			// set message
			if(!text.Equals("")){
				MyRALVONOMessageBox.m_Message = text;}

			// set alignment
			MyRALVONOMessageBox.m_ContentAlignement = ContentAlignment.MiddleCenter;

			// set optional
			MyRALVONOMessageBox.m_bOptional = true;

			res = MyRALVONOMessageBox.ShowDialog();

			optional = MyRALVONOMessageBox.m_cbOptional.Checked;

			return res;
		}

		// Invocation with text and caption passed.
		public static DialogResult ShowOptional(String text, String caption, ref bool optional)
		{
			DialogResult res = DialogResult.None;
			
			//
			// Create style dependent information objekct
			//

			RALVONOMessageBox MyRALVONOMessageBox = new RALVONOMessageBox();

			// all values will be linked to the flags in each show method
			MyRALVONOMessageBox.StartPosition = FormStartPosition.CenterScreen;
			MyRALVONOMessageBox.m_eMessageBoxButtons = MessageBoxButtons.OK;
			MyRALVONOMessageBox.m_bShowIcon = false;
			
			//
			// Checking of input values 
			//

			// set message
			if(!text.Equals("")){
				MyRALVONOMessageBox.m_Message = text;}

			// set alignment
			MyRALVONOMessageBox.Text = caption;
			MyRALVONOMessageBox.m_ContentAlignement = ContentAlignment.MiddleLeft;

			// set optional
			MyRALVONOMessageBox.m_bOptional = true;

			res = MyRALVONOMessageBox.ShowDialog();

			optional = MyRALVONOMessageBox.m_cbOptional.Checked;

			return res;
		}

		// Public static methods to invoke message boxes.
		// Invocation with owner, text string and caption passed.
		public static DialogResult ShowOptional(Form owner, String text, String caption, ref bool optional)
		{
			DialogResult res = DialogResult.None;
			
			//
			// Create style dependent information object
			//

			RALVONOMessageBox MyRALVONOMessageBox = new RALVONOMessageBox();
			
			// all values will be linked to the flags in each show method
			if (owner.Handle != IntPtr.Zero)
			{
				MyRALVONOMessageBox.MBOwner = owner;
				MyRALVONOMessageBox.StartPosition = FormStartPosition.CenterParent;
			}
			MyRALVONOMessageBox.m_eMessageBoxButtons = MessageBoxButtons.OK;
			MyRALVONOMessageBox.m_bShowIcon = false;
			
			//
			// Checking of input values 
			//

			// set message
			if(!text.Equals("")){
				MyRALVONOMessageBox.m_Message = text;}

			// set alignment
			MyRALVONOMessageBox.Text = caption;
			MyRALVONOMessageBox.m_ContentAlignement = ContentAlignment.MiddleCenter;

			// set optional
			MyRALVONOMessageBox.m_bOptional = true;

			res = MyRALVONOMessageBox.ShowDialog();

			optional = MyRALVONOMessageBox.m_cbOptional.Checked;

			return res;
		}

		// Invocation with text, caption and Message Box Button Style passed.
		public static DialogResult ShowOptional(String text, String caption, MessageBoxButtons MessageBoxButtonStyle, ref bool optional)
		{
			DialogResult res = DialogResult.None;
			
			//
			// Create style dependent information objekct
			//

			RALVONOMessageBox MyRALVONOMessageBox = new RALVONOMessageBox();

			// all values will be linked to the flags in each show method
			MyRALVONOMessageBox.StartPosition = FormStartPosition.CenterScreen;
			MyRALVONOMessageBox.m_eMessageBoxButtons = MessageBoxButtonStyle;
			MyRALVONOMessageBox.m_bShowIcon = false;
			
			//
			// Checking of input values 
			//

			// set message
			if(!text.Equals("")){
				MyRALVONOMessageBox.m_Message = text;}

			// set alignment
			MyRALVONOMessageBox.Text = caption;
			MyRALVONOMessageBox.m_ContentAlignement = ContentAlignment.MiddleCenter;
			
			// set optional
			MyRALVONOMessageBox.m_bOptional = true;

			res = MyRALVONOMessageBox.ShowDialog();

			optional = MyRALVONOMessageBox.m_cbOptional.Checked;

			return res;
		}

		// Public static methods to invoke message boxes.
		// Invocation with owner, text, caption and Message Box Button Style passed.
		public static DialogResult ShowOptional(Form owner, String text, String caption, MessageBoxButtons MessageBoxButtonStyle, ref bool optional)
		{
			DialogResult res = DialogResult.None;
			
			//
			// Create style dependent information object
			//

			RALVONOMessageBox MyRALVONOMessageBox = new RALVONOMessageBox();
			
			// all values will be linked to the flags in each show method
			if (owner.Handle != IntPtr.Zero)
			{
				MyRALVONOMessageBox.MBOwner = owner;
				MyRALVONOMessageBox.StartPosition = FormStartPosition.CenterParent;
			}
			MyRALVONOMessageBox.m_eMessageBoxButtons = MessageBoxButtonStyle;
			MyRALVONOMessageBox.m_bShowIcon = false;
			
			//
			// Checking of input values 
			//

			// set message
			if(!text.Equals("")){
				MyRALVONOMessageBox.m_Message = text;}

			// set alignment
			MyRALVONOMessageBox.Text = caption;
			MyRALVONOMessageBox.m_ContentAlignement = ContentAlignment.MiddleLeft;

			// set optional
			MyRALVONOMessageBox.m_bOptional = true;

			res = MyRALVONOMessageBox.ShowDialog();

			optional = MyRALVONOMessageBox.m_cbOptional.Checked;

			return res;
		}

		// Invocation with text, caption , MessageBoxStyle and MessageBoxIconStyle.
		public static DialogResult ShowOptional(String text, String caption, MessageBoxButtons MessageBoxButtonStyle, MessageBoxIcon MessageBoxIconStyle, ref bool optional)
		{
			DialogResult res = DialogResult.None;
			
			//
			// Create style dependent information objekct
			//

			RALVONOMessageBox MyRALVONOMessageBox = new RALVONOMessageBox();

			// all values will be linked to the flags in each show method
			MyRALVONOMessageBox.StartPosition = FormStartPosition.CenterScreen;
			MyRALVONOMessageBox.m_eMessageBoxButtons = MessageBoxButtonStyle;
			MyRALVONOMessageBox.m_bShowIcon = true;
			MyRALVONOMessageBox.eMessageBoxIcon = MessageBoxIconStyle;
			MyRALVONOMessageBox.SetMessageBoxSystemIcons();
			
			//
			// Checking of input values 
			//

			// set message
			if(!text.Equals("")){
				MyRALVONOMessageBox.m_Message = text;}

			// set alignment
			MyRALVONOMessageBox.Text = caption;
			MyRALVONOMessageBox.m_ContentAlignement = ContentAlignment.MiddleLeft;

			// set optional
			MyRALVONOMessageBox.m_bOptional = true;

			res = MyRALVONOMessageBox.ShowDialog();

			optional = MyRALVONOMessageBox.m_cbOptional.Checked;

			return res;
		}

		// Public static methods to invoke message boxes.
		// Invocation with owner, text, caption , MessageBoxStyle and MessageBoxIconStyle.
		public static DialogResult ShowOptional(Form owner, String text, String caption, MessageBoxButtons MessageBoxButtonStyle, MessageBoxIcon MessageBoxIconStyle, ref bool optional)
		{
			DialogResult res = DialogResult.None;
			
			//
			// Create style dependent information object
			//

			RALVONOMessageBox MyRALVONOMessageBox = new RALVONOMessageBox();

			// all values will be linked to the flags in each show method
			if (owner.Handle != IntPtr.Zero)
			{
				MyRALVONOMessageBox.MBOwner = owner;
				MyRALVONOMessageBox.StartPosition = FormStartPosition.CenterParent;
			}
			MyRALVONOMessageBox.m_eMessageBoxButtons = MessageBoxButtonStyle;
			MyRALVONOMessageBox.m_bShowIcon = true;
			MyRALVONOMessageBox.eMessageBoxIcon = MessageBoxIconStyle;
			MyRALVONOMessageBox.SetMessageBoxSystemIcons();
			
			//
			// Checking of input values 
			//

			// set message
			if(!text.Equals("")){
				MyRALVONOMessageBox.m_Message = text;}

			// set alignment
			MyRALVONOMessageBox.Text = caption;
			MyRALVONOMessageBox.m_ContentAlignement = ContentAlignment.MiddleLeft;

			// set optional
			MyRALVONOMessageBox.m_bOptional = true;

			res = MyRALVONOMessageBox.ShowDialog();

			optional = MyRALVONOMessageBox.m_cbOptional.Checked;

			return res;
		}

		// Invocation with text, caption, MessageBoxButtonStyle, MessageBoxIconStyle and MessageBoxDefaultButtonStyle.
		public static DialogResult ShowOptional(String text, String caption, MessageBoxButtons MessageBoxButtonStyle, MessageBoxIcon MessageBoxIconStyle, MessageBoxDefaultButton MessageBoxDefaultButtonStyle, ref bool optional)
		{
			DialogResult res = DialogResult.None;
			
			//
			// Create style dependent information objekct
			//

			RALVONOMessageBox MyRALVONOMessageBox = new RALVONOMessageBox();

			// all values will be linked to the flags in each show method
			MyRALVONOMessageBox.StartPosition = FormStartPosition.CenterScreen;
			MyRALVONOMessageBox.m_eMessageBoxButtons = MessageBoxButtonStyle;
			MyRALVONOMessageBox.m_eMessageBoxDefaultButton = MessageBoxDefaultButtonStyle;
			MyRALVONOMessageBox.m_bShowIcon = true;
			MyRALVONOMessageBox.eMessageBoxIcon = MessageBoxIconStyle;
			MyRALVONOMessageBox.SetMessageBoxSystemIcons();

			//
			// Checking of input values 
			//

			// set message
			if(!text.Equals("")){
				MyRALVONOMessageBox.m_Message = text;}

			// set alignment
			MyRALVONOMessageBox.Text = caption;
			MyRALVONOMessageBox.m_ContentAlignement = ContentAlignment.MiddleLeft;

			// set optional
			MyRALVONOMessageBox.m_bOptional = true;

			res = MyRALVONOMessageBox.ShowDialog();

			optional = MyRALVONOMessageBox.m_cbOptional.Checked;

			return res;
		}

		// Invocation with owner, text, caption, MessageBoxButtonStyle, MessageBoxIconStyle and MessageBoxDefaultButtonStyle.
		public static DialogResult ShowOptional(Form owner, String text, String caption, MessageBoxButtons MessageBoxButtonStyle, MessageBoxIcon MessageBoxIconStyle, MessageBoxDefaultButton MessageBoxDefaultButtonStyle, ref bool optional)
		{
			DialogResult res = DialogResult.None;
			
			//
			// Create style dependent information object
			//

			RALVONOMessageBox MyRALVONOMessageBox = new RALVONOMessageBox();

			// all values will be linked to the flags in each show method
			if (owner.Handle != IntPtr.Zero)
			{
				MyRALVONOMessageBox.MBOwner = owner;
				MyRALVONOMessageBox.StartPosition = FormStartPosition.CenterParent;
			}
			MyRALVONOMessageBox.m_eMessageBoxButtons					= MessageBoxButtonStyle;
			MyRALVONOMessageBox.m_eMessageBoxDefaultButton	= MessageBoxDefaultButtonStyle;
			MyRALVONOMessageBox.m_bShowIcon = true;
			MyRALVONOMessageBox.eMessageBoxIcon = MessageBoxIconStyle;
			MyRALVONOMessageBox.SetMessageBoxSystemIcons();

			//
			// Checking of input values 
			//

			// set message
			if(!text.Equals("")){
				MyRALVONOMessageBox.m_Message = text;}

			// set alignment
			MyRALVONOMessageBox.Text = caption;
			MyRALVONOMessageBox.m_ContentAlignement = ContentAlignment.MiddleLeft;
		
			// set optional
			MyRALVONOMessageBox.m_bOptional = true;

			res = MyRALVONOMessageBox.ShowDialog();

			optional = MyRALVONOMessageBox.m_cbOptional.Checked;

			return res;
		}

		#endregion

		#endregion

		#region "RALVONO specific routines"
		//
		// RALVONO specific routines
		//
		protected void CreateLabel()
		{
			// dynamic create controls only if not exists
			if (MessageTextLabel == null)
			{
				MessageTextLabel = new LMSLabel();
				// use label for message text output
				// MyLabel Symbol Text Routines
				MessageTextLabel.Font = FontHelper.GetUnivers57Font(10.0F, FontStyle.Regular);
				MessageTextLabel.Parent = this;
				MessageTextLabel.Name = "MessageTextLabel";
				MessageTextLabel.Size = new Size(400, 112);
				MessageTextLabel.TabIndex = 8;
				// Placeholder text. OnCreateControl overwrites it with m_Message.
				MessageTextLabel.Text =  "If you want to edit your own text message you have to use the Show(\"valid string\") method of this Message Box !";
				MessageTextLabel.BorderStyle = BorderStyle.None;
				this.Controls.Add(MessageTextLabel);
			}
		}
		protected void CreateMessagePicBox()
		{
			// dynamic create controls only if not exists
			if (MessagePicBox == null)
			{
				MessagePicBox = new PictureBox();
				MessagePicBox.Location = new Point(m_LeftBorderPadding, m_TopBorderPadding);
				MessagePicBox.Parent = this;
				MessagePicBox.Name = "MessagePicBox";
				// 60x60 is also the minimum label height in the icon layout.
				MessagePicBox.Size = new Size(60, 60);
				MessagePicBox.SizeMode = PictureBoxSizeMode.CenterImage;
				MessagePicBox.TabIndex = 9;
				MessagePicBox.TabStop = false;
				MessagePicBox.BorderStyle = BorderStyle.None;
				MessagePicBox.SizeMode = PictureBoxSizeMode.CenterImage;
				MessagePicBox.BackColor = Color.FromArgb(229, 227, 220);
				this.Controls.Add(MessagePicBox);
			}
		}

		protected void CreateOptionalCheckbox()
		{
			if (m_cbOptional == null)
			{
				m_cbOptional = new LMSCheckBox();
				m_cbOptional.Text = ResourceObjects.Instance.GetString("MessageBox_OptionalText");
				// Checked by default, so the optional flag comes back true unless the user clears
				// it.
				m_cbOptional.Checked = true;
				// Hidden until OnCreateControl finds m_bOptional set.
				m_cbOptional.Visible = false;
				this.Controls.Add(m_cbOptional);
			}
		}

		protected void OnInitDialog()
		{
			ControlBox = false;
			this.Name = "RALVONOMessageBox";
			this.Resizeable = false;
			// The constructor overwrites this caption right after OnInitDialog returns.
			this.Text = ResourceObjects.Instance.GetString("MessageBox_OptionalText");
			this.Load += new System.EventHandler(this.RALVONOMessageBox_Load);
			CaptionTextStringAlignment = StringAlignment.Center;
			m_CaptionTextLineAlignment = StringAlignment.Center;
		}

		// create the buttons on the basis of eMessageBoxButtons
		protected void CreateButtons()
		{
			switch (this.m_eMessageBoxButtons)
			{
				// setup controls for all button layout
				// indicate OK button as default button
				// m_eMessageBoxButtons is always assigned by it's parental
				// routine like Show(). MessageBoxButton is set here
				default:
					break;
				case MessageBoxButtons.AbortRetryIgnore:
				{
					m_ButtonCount = 3;
					CloseButton = false;
					Button_Abort = new LMSButton();
					Button_Abort.Size = new Size(m_nButtonWidth, Button_Abort.Height);
					Button_Retry = new LMSButton();
					Button_Retry.Size = new Size(m_nButtonWidth, Button_Retry.Height);
					Button_Ignore = new LMSButton();
					Button_Ignore.Size = new Size(m_nButtonWidth, Button_Ignore.Height);

					switch (m_eMessageBoxDefaultButton)
					{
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

					Button_Abort.Parent = this;
					Button_Abort.Text = ResourceObjects.Instance.GetString("Abort");
					Button_Abort.DialogResult = DialogResult.Abort;

					Button_Retry.Parent = this;
					Button_Retry.Text = ResourceObjects.Instance.GetString("Retry");
					Button_Retry.DialogResult = System.Windows.Forms.DialogResult.Retry;

					Button_Ignore.Parent = this;
					Button_Ignore.Text = ResourceObjects.Instance.GetString("Ignore");
					Button_Ignore.DialogResult = DialogResult.Ignore;
					break;
				}
				case MessageBoxButtons.YesNoCancel:
				{
					m_ButtonCount = 3;
					CloseButton = false;
					Button_Yes = new LMSButton();
					Button_Yes.Size = new Size(m_nButtonWidth, Button_Yes.Height);
					Button_No = new LMSButton();
					Button_No.Size = new Size(m_nButtonWidth, Button_No.Height);
					Button_Cancel = new LMSButton();
					Button_Cancel.Size = new Size(m_nButtonWidth, Button_Cancel.Height);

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

					Button_Yes.Parent = this;
					Button_Yes.Text = ResourceObjects.Instance.GetString("Yes");
					Button_Yes.DialogResult = DialogResult.Yes;

					Button_No.Parent = this;
					Button_No.Text = ResourceObjects.Instance.GetString("No");
					Button_No.DialogResult = System.Windows.Forms.DialogResult.No;

					Button_Cancel.Parent = this;
					Button_Cancel.Text = ResourceObjects.Instance.GetString("Cancel");
					Button_Cancel.DialogResult = DialogResult.Cancel;
					// Abbruch = Cancel
					this.CancelButton = Button_Cancel;
					break;
				}
				case MessageBoxButtons.OK:
				{
					m_ButtonCount = 1;
					Button_Ok = new LMSButton();
					Button_Ok.Size = new Size(m_nButtonWidth, Button_Ok.Height);
					Button_Ok.Parent = this;
					Button_Ok.Text = ResourceObjects.Instance.GetString("OK");
					Button_Ok.DialogResult = DialogResult.OK;
					// Enter maps to OK.
					this.AcceptButton = Button_Ok;
					break;
				}
				case MessageBoxButtons.OKCancel:
				{
					m_ButtonCount = 2;
					CloseButton = false;
					Button_Ok = new LMSButton();
					Button_Ok.Size = new Size(m_nButtonWidth, Button_Ok.Height);
					Button_Cancel = new LMSButton();
					Button_Cancel.Size = new Size(m_nButtonWidth, Button_Cancel.Height);

					switch (m_eMessageBoxDefaultButton)
					{
						case MessageBoxDefaultButton.Button1:
							Button_Ok.TabIndex = 0;
							break;
						case MessageBoxDefaultButton.Button2:
							Button_Cancel.TabIndex = 0;
							break;
						default:
							Button_Ok.TabIndex = 0;
							break;
					}

					Button_Ok.Parent = this;
					Button_Ok.Text = ResourceObjects.Instance.GetString("OK");
					Button_Ok.DialogResult = DialogResult.OK;
					this.AcceptButton = Button_Ok;

					Button_Cancel.Parent = this;
					Button_Cancel.Text = ResourceObjects.Instance.GetString("Cancel");
					Button_Cancel.DialogResult = DialogResult.Cancel;
					break;
				}
				case MessageBoxButtons.RetryCancel:
				{
					m_ButtonCount = 2;
					CloseButton = false;
					Button_Retry = new LMSButton();
					Button_Retry.Size = new Size(m_nButtonWidth, Button_Retry.Height);
					Button_Cancel = new LMSButton();
					Button_Cancel.Size = new Size(m_nButtonWidth, Button_Cancel.Height);

					switch (m_eMessageBoxDefaultButton)
					{
						case MessageBoxDefaultButton.Button1:
							Button_Retry.TabIndex = 0;
							break;
						case MessageBoxDefaultButton.Button2:
							Button_Cancel.TabIndex = 0;
							break;
						default:
							Button_Retry.TabIndex = 0;
							break;
					}

					Button_Retry.Parent = this;
					Button_Retry.Text = ResourceObjects.Instance.GetString("Retry");
					Button_Retry.DialogResult = System.Windows.Forms.DialogResult.Retry;

					Button_Cancel.Parent = this;
					Button_Cancel.Text = ResourceObjects.Instance.GetString("Cancel");
					Button_Cancel.DialogResult = DialogResult.Cancel;
					break;
				}
				case MessageBoxButtons.YesNo:
				{
					m_ButtonCount = 2;
					CloseButton = false;
					Button_Yes = new LMSButton();
					Button_Yes.Size = new Size(m_nButtonWidth, Button_Yes.Height);
					Button_No = new LMSButton();
					Button_No.Size = new Size(m_nButtonWidth, Button_No.Height);

					switch (m_eMessageBoxDefaultButton)
					{
						case MessageBoxDefaultButton.Button1:
							Button_Yes.TabIndex = 0;
							break;
						case MessageBoxDefaultButton.Button2:
							Button_No.TabIndex = 0;
							break;
						default:
							Button_Yes.TabIndex = 0;
							break;
					}

					Button_Yes.Parent = this;
					Button_Yes.Text = ResourceObjects.Instance.GetString("Yes");
					Button_Yes.DialogResult = DialogResult.Yes;

					Button_No.Parent = this;
					Button_No.Text = ResourceObjects.Instance.GetString("No");
					Button_No.DialogResult = System.Windows.Forms.DialogResult.No;
					break;
				}
			}
		}

		// focus Buttons + set position
		protected void PositionButtons()
		{
			switch (this.m_eMessageBoxButtons)
			{
				case MessageBoxButtons.AbortRetryIgnore:
				{
					CloseButton = false;

					if (Button_Abort != null && Button_Retry != null && Button_Ignore != null)
					{
						sizeButton = Button_Abort.Size;
						// Position in the middle of the form, use m_nButtonWidth for all btns
						int	dx =  (this.Width - m_nAllButtonWidth) / 2;
						int dy = m_yPosButtons;


						Button_Abort.Location = new Point(dx, dy);
						dx += m_SpaceBetweenButtons + sizeButton.Width;
						Button_Retry.Location = new Point(dx, dy);
						dx += m_SpaceBetweenButtons + sizeButton.Width;
						Button_Ignore.Location = new Point(dx, dy);
					}
					break;
				}
				case MessageBoxButtons.YesNoCancel:
				{
					CloseButton = false;

					if (Button_Yes != null && Button_No != null && Button_Cancel != null)
					{
						sizeButton = Button_Yes.Size;
						// Position in the middle of the form, use m_nButtonWidth for all btns
						int	dx =  (this.Width - m_nAllButtonWidth) / 2;
						int dy = m_yPosButtons;

						Button_Yes.Location = new Point(dx, dy);
						dx += m_SpaceBetweenButtons + sizeButton.Width;
						Button_No.Location = new Point(dx, dy);
						dx += m_SpaceBetweenButtons + sizeButton.Width;
						Button_Cancel.Location = new Point(dx, dy);
						CancelButton = Button_Cancel;
					}
					break;
				}
				case MessageBoxButtons.OK:
				{
					if (Button_Ok != null)
					{
						sizeButton = Button_Ok.Size;
						// Position in the middle of the form, use m_nButtonWidth for all btns
						int	dx =  (this.Width - m_nAllButtonWidth) / 2;
						int dy = m_yPosButtons;

						Button_Ok.Location = new Point(dx, dy);
						this.AcceptButton = Button_Ok;

					}
					break;
				}
				case MessageBoxButtons.OKCancel:
				{
					CloseButton = false;

					if (Button_Ok != null && Button_Cancel != null)
					{
						sizeButton = Button_Cancel.Size;
						// Position in the middle of the form, use m_nButtonWidth for all btns
						int	dx =  (this.Width - m_nAllButtonWidth) / 2;
						int dy = m_yPosButtons;

						Button_Ok.Location = new Point(dx, dy);
						this.AcceptButton = Button_Ok;

						dx += m_SpaceBetweenButtons + sizeButton.Width;
						Button_Cancel.Location = new Point(dx, dy);
					}
					break;
				}
				case MessageBoxButtons.RetryCancel:
				{
					CloseButton = false;

					if (Button_Retry != null && Button_Cancel != null)
					{
						sizeButton = Button_Cancel.Size;
						// Position in the middle of the form, use m_nButtonWidth for all btns
						int	dx =  (this.Width - m_nAllButtonWidth) / 2;
						int dy = m_yPosButtons;

						Button_Retry.Location = new Point(dx, dy);
						dx += m_SpaceBetweenButtons + sizeButton.Width;
						Button_Cancel.Location = new Point(dx, dy);
					}
					break;
				}
				case MessageBoxButtons.YesNo:
				{
					CloseButton = false;

					if (Button_Yes != null && Button_No != null)
					{
						sizeButton = Button_No.Size;
						// Position in the middle of the form, use m_nButtonWidth for all btns
						int	dx =  (this.Width - m_nAllButtonWidth) / 2;
						int dy = m_yPosButtons;

						Button_Yes.Location = new Point(dx, dy);
						dx += m_SpaceBetweenButtons + sizeButton.Width;
						Button_No.Location = new Point(dx, dy);
					}
					break;
				}
			}
		}

		/// <summary>
		/// Width of the button row: count times width plus the gaps between buttons. For example, 2
		/// buttons of 100 px give 2*100 + 1*35 = 235.
		/// </summary>
		private int CalcWidthOfAllButtons(int nWidthButton)
		{
			int nResult = 0;
			nResult = m_ButtonCount * nWidthButton + (m_ButtonCount-1) * m_SpaceBetweenButtons;
			return nResult;
		}

		// setup message box icons, message takes on basis of the
		// parameter MessageBoxStyle the correct icon type
		protected void SetMessageBoxSystemIcons()
		{

			LMSColor MyRALVONOColor = new LMSColor(this.Enabled);

			if (MessagePicBox != null)
			{
				switch (m_eMessageBoxIcon)
				{
					case MessageBoxIcon.Asterisk:
						MessagePicBox.Image = ResourceObjects.Instance.GetBitmap("MessageBox_Info");
						break;
					case MessageBoxIcon.Exclamation:
						MessagePicBox.Image = ResourceObjects.Instance.GetBitmap("MessageBox_Warning");
						break;
					case MessageBoxIcon.Hand:
						MessagePicBox.Image = ResourceObjects.Instance.GetBitmap("MessageBox_Error");
						break;
					case MessageBoxIcon.Question:
						MessagePicBox.Image = ResourceObjects.Instance.GetBitmap("MessageBox_Help");
						break;
					case MessageBoxIcon.None:
					MessagePicBox.BackColor = Color.FromArgb(229, 227, 220);
						break;
				}
			}
		}
		#endregion
		#region "event handler"
		//
		// event handler
		//

		private void RALVONOMessageBox_Load(object sender, EventArgs e)
		{
			Resizeable = false;
		}

		#endregion

		#region "Properties"

		/// <summary> 
		/// Property as working members.
		/// </summary>
		/// 
		[Browsable(false)]
		protected MessageBoxButtons eMessageBoxButtons
		{
			get
			{
				return m_eMessageBoxButtons;
			}
			set
			{
				m_eMessageBoxButtons = value;
			}
		}
		[Browsable(false)]
		protected MessageBoxIcon eMessageBoxIcon
		{
			get
			{
				return m_eMessageBoxIcon;
			}
			set
			{
				m_eMessageBoxIcon = value;
			}
		}
		/// <summary>
		/// Always reports no border. The form has no setter, so the base style cannot be set
		/// through this type.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public new System.Windows.Forms.FormBorderStyle FormBorderStyle
		{
			// Messageform hat grundsätzlich keinen Rahmen
			get
			{
				return System.Windows.Forms.FormBorderStyle.None;
			}
		}

		#endregion properties
		#region "structs"

		/// <summary>
		/// Lets a raw HWND, here the desktop window, serve as the owner for ShowDialog.
		/// </summary>
		public class WindowWrapper : IWin32Window
		{
			private IntPtr _hwnd;
			
			public WindowWrapper(IntPtr handle)
			{
				_hwnd = handle;
			}
			public IntPtr Handle
			{
				get { return _hwnd; }
			}
		}

		/// <summary>
		/// Elapsed-time check based on Environment.TickCount.
		/// </summary>
		public class TimeOut
		{
			private int m_nTimeOutValue;
			private int m_nStartTime;

			public TimeOut(int nTime)
			{
				this.m_nTimeOutValue = nTime;
				this.m_nStartTime = System.Environment.TickCount;
			}

			public bool IsTimedOut()
			{
				// The int subtraction stays correct when TickCount wraps, as long as less than
				// about 24.8 days have passed.
				return ((System.Environment.TickCount - m_nStartTime) > m_nTimeOutValue);
			}
		}
		#endregion
	}
}
