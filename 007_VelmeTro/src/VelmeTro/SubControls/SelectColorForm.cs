/*
 * Runs a modal color-picker dialog that keeps a color wheel, two clickable palettes and six
 * numeric RGB and HSV boxes showing the same color. The constructor builds the controls in a fixed
 * order, then fills the boxes from the RGB and HSV fields. Mouse drags, box edits and palette
 * clicks each record which input changed in changeType and store that input. A synchronous repaint
 * then passes it to ColorWheel.Draw, and the boxes and preview swatch are refreshed from the
 * result. The isInUpdate flag stops the boxes' own ValueChanged events from feeding back into the
 * handlers while the code is writing to them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using VelmeTro.GUI;
using VelmeTro.Delegates;

namespace VelmeTro.SubControls
{
	/// <summary>
	/// Zusammenfassung für SelectColorForm.
	/// </summary>
	public class SelectColorForm : LMSForm
	{
		/// <summary>
		/// The DialogResult set on these buttons closes the form with OK or Cancel when either is
		/// clicked.
		/// </summary>
		private LMSButton m_OKButton;
		private LMSButton m_CancelButton;
		private ColorWheel m_ColorWheel;
		private RALVONOFrameLabel m_BasicFrameLabel;
		private ColorPickerTablet m_BasicTablet;
		private RALVONOFrameLabel m_CustomFrameLabel;
		private ColorPickerTablet m_CustomTablet;
		private RALVONOFrameLabel m_CurrentFrameLabel;
		private LMSLabel m_LabelRed;
		private LMSLabel m_LabelGreen;
		private LMSLabel m_LabelBlue;
		private LMSLabel m_LabelHue;
		private LMSLabel m_LabelSat;
		private LMSLabel m_LabelBright;
		private LMSNumericUpDown m_NumRed;
		private LMSNumericUpDown m_NumGreen;
		private LMSNumericUpDown m_NumBlue;
		private LMSNumericUpDown m_NumHue;
		private LMSNumericUpDown m_NumSat;
		private LMSNumericUpDown m_NumBright;
		private LMSButton m_ButtonAddCustom;
		private PictureBox m_PBCurColor;

		/// <summary>
		/// Tells OnPaint which stored input the wheel should draw from: the mouse point, the RGB
		/// field or the HSV field.
		/// </summary>
		private enum ChangeStyle { MouseMove, RGB, HSV, None };
		/// <summary>
		/// Starts as None, so the first paint uses the default branch and draws from selectedPoint.
		/// </summary>
		private ChangeStyle changeType = ChangeStyle.None;

		/// <summary>
		/// Last left-button mouse position in form coordinates; it stays in place after the button
		/// is released and is reused by later paints.
		/// </summary>
		private Point selectedPoint;
		/// <summary>
		/// Holds the color last entered as RGB, through the boxes or the Color setter; OnPaint
		/// draws from it while changeType is RGB.
		/// </summary>
		private ColorHandler.RGB RGB;
		private ColorHandler.HSV HSV;

		/// <summary>
		/// True only while SetRGB or SetHSV is writing into the numeric boxes, so that
		/// HandleRGBChange and HandleHSVChange ignore the ValueChanged events this raises.
		/// </summary>
		private bool isInUpdate;

		public SelectColorForm( string sHelpURL)
			: base()
		{
			

			LinkHelp( sHelpURL, "DLG_acquire_select_color.html" );

			// Repaints the whole form on resize, because the wheel is drawn directly on the form
			// surface in OnPaint.
			this.ResizeRedraw = true;

			// Double buffering draws each repaint off-screen first, which matters because every
			// mouse move during a drag forces a full repaint.
			SetStyle( ControlStyles.UserPaint | 
					  ControlStyles.AllPaintingInWmPaint | 
					  ControlStyles.DoubleBuffer, true);
			SetStyle( ControlStyles.SupportsTransparentBackColor, true);

			// Order matters: InitCurrentColorControls places its frame relative to the OK button
			// from InitDialog and reads m_ColorWheel.Color, so both must already exist.
			InitDialog();
			InitColorWheel();
			InitBasicColors();
			InitCustomColors();
			InitCurrentColorControls();

			// The boxes and the preview start from whatever RGB, HSV and wheel color hold before
			// any user input.
			SetRGB(RGB);
			SetHSV(HSV);
			m_PBCurColor.BackColor = m_ColorWheel.Color;
		}
		/// <summary>
		/// Set the initial Color
		/// </summary>
		public Color Color
		{
			get{ return m_ColorWheel.Color; }
			// Sets RGB as the active input and derives HSV from it, so all six boxes agree.
			// Callers that need the wheel redrawn call Invalidate themselves, as both tablet click
			// handlers do.
			set
			{
				changeType = ChangeStyle.RGB;
				RGB = new ColorHandler.RGB(value.R, value.G, value.B);
				HSV = ColorHandler.RGBtoHSV(RGB);

				SetRGB(RGB);
				SetHSV(HSV);
				m_PBCurColor.BackColor = value;
			}
		}
		/// <summary>
		/// Notify the ColorWheel to start changing the colors
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void HandleMouse(object sender, MouseEventArgs e)
		{
			// Hooked to both MouseDown and MouseMove, so holding the left button and dragging
			// keeps updating the selection. Other buttons and plain hovering are ignored.
			if(e.Button == MouseButtons.Left)
			{
				changeType = ChangeStyle.MouseMove;
				selectedPoint = new Point(e.X, e.Y);
				// Invalidate followed by Update forces OnPaint to run now instead of later, so the
				// wheel sees the new point at once.
				Invalidate();
				Update();
			}
		}

		/// <summary>
		/// Tell the ColorWheel to stop handling Mouse events
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void FrameMouseUp(object sender, MouseEventArgs e)
		{
			// Switching to None makes later paints take the default branch. That branch still
			// draws from the last selectedPoint, so the wheel keeps showing the released position.
			m_ColorWheel.SetMouseUp();
			changeType = ChangeStyle.None;
		}

		///<summary>
		/// Handle a color changed event from the colorwheel
		///</summary>
		///<param name="sender">The ColorWheel</param>
		///<param name="e">Event args of the color change. Contains a new color.</param>
		private void m_ColorWheel_ColorChanged(object sender, ColorChangedEventArgs e)
		{
			// Subscribed in InitColorWheel. The event carries both models, so the boxes are
			// refreshed without converting here. SetRGB and SetHSV set isInUpdate, so this does
			// not trigger HandleRGBChange or HandleHSVChange.
			SetRGB(e.RGB);
			SetHSV(e.HSV);
			m_PBCurColor.BackColor = m_ColorWheel.Color;
		}

		/// <summary>
		/// Handle changes of the RGB information
		/// </summary>
		private void HandleRGBChange(object sender, EventArgs e)
		{
			// Skips events raised by the code's own writes. Only a change the user makes in the
			// red, green or blue box gets past this check.
			if(!isInUpdate)
			{
				changeType = ChangeStyle.RGB;
				RGB = new ColorHandler.RGB((int)m_NumRed.Value,
					(int)m_NumGreen.Value, (int)m_NumBlue.Value);

				// Only the HSV boxes are refreshed here. The RGB boxes already hold the user's
				// values, and OnPaint draws from the RGB field because changeType is now RGB.
				SetHSV(ColorHandler.RGBtoHSV(RGB));
				Invalidate();
				Update();
				// Read after the synchronous repaint, so the swatch shows the color the wheel
				// holds after drawing from the new RGB values.
				m_PBCurColor.BackColor = m_ColorWheel.Color;
			}
		}

		/// <summary>
		/// Handle changes in the HSV information
		/// </summary>
		private void HandleHSVChange(object sender, EventArgs e)
		{
			// Same pattern as HandleRGBChange with the roles swapped: the HSV boxes are the input
			// and the RGB boxes are refreshed.
			if(!isInUpdate)
			{
				changeType = ChangeStyle.HSV;
				HSV = new ColorHandler.HSV((int)m_NumHue.Value,
					(int)m_NumSat.Value, (int)m_NumBright.Value);

				SetRGB(ColorHandler.HSVtoRGB(HSV));
				Invalidate();
				Update();
				m_PBCurColor.BackColor = m_ColorWheel.Color;
			}
		}

		/// <summary>
		/// Add the current color to the custom colors tablet
		/// </summary>
		private void m_ButtonAddCustom_Click(object sender, System.EventArgs e)
		{
			// this.Color returns the wheel's current color, so the custom palette receives
			// whatever the preview swatch shows.
			m_CustomTablet.AddColor(this.Color);
		}

		/// <summary>
		/// Grab the selected color from the basic colors tablet
		/// </summary>
		private void m_BasicTablet_Click(object sender, System.EventArgs e)
		{
			// Goes through the Color setter, which updates all six boxes and the swatch.
			// Invalidate then lets the wheel redraw from the new RGB value.
			Color = m_BasicTablet.Color;
			Invalidate();
		}
		
		/// <summary>
		/// Grab the selected color from the custom colors tablet
		/// </summary>
		private void m_CustomTablet_Click(object sender, System.EventArgs e)
		{
			Color = m_CustomTablet.Color;
			Invalidate();
		}

		/// <summary>
		/// Cause an update of the colorwheel so it knows where to draw
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);

			Graphics g = e.Graphics;

			g.SmoothingMode = SmoothingMode.AntiAlias;
			
			// Only the MouseMove branch draws from a screen position. The RGB and HSV branches
			// pass color values so the wheel can place its marker to match.
			switch(changeType)
			{
				case ChangeStyle.MouseMove:
					m_ColorWheel.Draw(e.Graphics, selectedPoint);
					break;
				case ChangeStyle.RGB:
					m_ColorWheel.Draw(e.Graphics, RGB);
					break;
				case ChangeStyle.HSV:
					m_ColorWheel.Draw(e.Graphics, HSV);
					break;
				default:
					m_ColorWheel.Draw(e.Graphics, selectedPoint);
					break;
			}
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
		}

		/// <summary>
		/// Initialize the dialog
		/// </summary>
		protected virtual void InitDialog()
		{
			// Fixed size with no maximize or minimize; the layout below uses hard-coded
			// coordinates that assume this size.
			this.Resizeable = false; 
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			StartPosition = FormStartPosition.CenterScreen;
			this.Size = new System.Drawing.Size(420, 378);
			this.Text = "Select Color";

			m_OKButton = new LMSButton();
			m_OKButton.DialogResult = DialogResult.OK;
			m_OKButton.FixButtonSize = ButtonSize.Standard;
			m_OKButton.Width = 100;
			m_OKButton.Text = General.ResourceObjects.Instance.GetString("OK");
			m_CancelButton = new LMSButton();
			m_CancelButton.DialogResult = DialogResult.Cancel;
			m_CancelButton.FixButtonSize = ButtonSize.Standard;			
			m_CancelButton.Width = 100;
			m_CancelButton.Text = General.ResourceObjects.Instance.GetString("Cancel");

			// position OK and Cancel buttons 
			Rectangle r = this.ClientRectangle;			
			// Centers the pair of buttons with a 15-pixel gap between them. For example, with a
			// client width of 404 and 100-pixel buttons, startX = (404 - 215) / 2 = 94, and Cancel
			// sits at 94 + 100 + 15 = 209.
			int startX = ( r.Width - (m_OKButton.Size.Width * 2  + 15 ) ) / 2;
			m_OKButton.Location = new Point( startX, r.Bottom - 30 );
			m_CancelButton.Location = new Point( 
				m_OKButton.Location.X + m_OKButton.Size.Width + 15, r.Bottom - 30 );

			this.Controls.Add( m_OKButton );
			this.Controls.Add( m_CancelButton );

			// The form handles its own mouse events, since the wheel is painted on the form
			// surface and is not a child control.
			MouseDown += new MouseEventHandler(HandleMouse);
			MouseUp += new MouseEventHandler(FrameMouseUp);
			MouseMove += new MouseEventHandler(HandleMouse);
		}

		/// <summary>
		/// Initialize the ColorWheel
		/// </summary>
		protected virtual void InitColorWheel()
		{
			// The wheel's drawing areas are given in form coordinates and lie to the right of the
			// palette frames, which end at x = 196.
			m_ColorWheel = new ColorWheel( new Rectangle(210, 45, 160, 160),
				new Rectangle(385, 45, 15, 160), new Rectangle(0, 0, 0, 0));
			// This subscription is the only path from the wheel back to the numeric boxes and the
			// swatch.
			m_ColorWheel.ColorChanged +=	new ColorWheel.ColorChangedEventHandler( m_ColorWheel_ColorChanged ); 	
		}

		/// <summary>
		/// Initialize the basic colors tablet
		/// </summary>
		protected virtual void InitBasicColors()
		{
			m_BasicFrameLabel = new RALVONOFrameLabel();
			m_BasicFrameLabel.Text = General.ResourceObjects.Instance.GetString("SelectColorForm_BasicColors");
			m_BasicFrameLabel.Location = new Point(10, 24);
			m_BasicFrameLabel.Size = new Size(186, 139);

			m_BasicTablet = new ColorPickerTablet();
			// A 6 by 8 grid, which matches the 48 AddColor calls below.
			m_BasicTablet.Rows = 6; m_BasicTablet.Columns = 8;
			m_BasicTablet.Location = new Point(5, 20);
			m_BasicTablet.Size = new Size(176, 114);
			m_BasicTablet.Click += new EventHandler(m_BasicTablet_Click);

			this.Controls.Add(m_BasicFrameLabel);
			// The tablet is a child of the frame label, so its Location (5, 20) is relative to the
			// frame, not the form.
			m_BasicFrameLabel.Controls.Add(m_BasicTablet);
			m_BasicTablet.UpdateBoxes();

			// Each group of eight is one hue: the pure color, darker shades at 64, 128 and 192,
			// lighter tints toward white, and one gray step. Across the six groups the gray steps
			// run 0, 32, 64, 128, 192, 255.
			m_BasicTablet.AddColor(Color.FromArgb(255, 0, 0));
			m_BasicTablet.AddColor(Color.FromArgb(64, 0, 0));
			m_BasicTablet.AddColor(Color.FromArgb(128, 0, 0));
			m_BasicTablet.AddColor(Color.FromArgb(192, 0, 0));
			m_BasicTablet.AddColor(Color.FromArgb(255, 64, 64));
			m_BasicTablet.AddColor(Color.FromArgb(255, 128, 128));
			m_BasicTablet.AddColor(Color.FromArgb(255, 192, 192));
			m_BasicTablet.AddColor(Color.FromArgb(0, 0, 0));

			m_BasicTablet.AddColor(Color.FromArgb(255, 255, 0));
			m_BasicTablet.AddColor(Color.FromArgb(64, 64, 0));
			m_BasicTablet.AddColor(Color.FromArgb(128, 128, 0));
			m_BasicTablet.AddColor(Color.FromArgb(192, 192, 0));
			m_BasicTablet.AddColor(Color.FromArgb(255, 255, 64));
			m_BasicTablet.AddColor(Color.FromArgb(255, 255, 128));
			m_BasicTablet.AddColor(Color.FromArgb(255, 255, 192));
			m_BasicTablet.AddColor(Color.FromArgb(32, 32, 32));

			m_BasicTablet.AddColor(Color.FromArgb(0, 255, 0));
			m_BasicTablet.AddColor(Color.FromArgb(0, 64, 0));
			m_BasicTablet.AddColor(Color.FromArgb(0, 128, 0));
			m_BasicTablet.AddColor(Color.FromArgb(0, 192, 0));
			m_BasicTablet.AddColor(Color.FromArgb(64, 255, 64));
			m_BasicTablet.AddColor(Color.FromArgb(128, 255, 128));
			m_BasicTablet.AddColor(Color.FromArgb(192, 255, 192));
			m_BasicTablet.AddColor(Color.FromArgb(64, 64, 64));

			m_BasicTablet.AddColor(Color.FromArgb(0, 255, 255));
			m_BasicTablet.AddColor(Color.FromArgb(0, 64, 64));
			m_BasicTablet.AddColor(Color.FromArgb(0, 128, 128));
			m_BasicTablet.AddColor(Color.FromArgb(0, 192, 192));
			m_BasicTablet.AddColor(Color.FromArgb(64, 255, 255));
			m_BasicTablet.AddColor(Color.FromArgb(128, 255, 255));
			m_BasicTablet.AddColor(Color.FromArgb(192, 255, 255));
			m_BasicTablet.AddColor(Color.FromArgb(128, 128, 128));

			m_BasicTablet.AddColor(Color.FromArgb(0, 0, 255));
			m_BasicTablet.AddColor(Color.FromArgb(0, 0, 64));
			m_BasicTablet.AddColor(Color.FromArgb(0, 0, 128));
			m_BasicTablet.AddColor(Color.FromArgb(0, 0, 192));
			m_BasicTablet.AddColor(Color.FromArgb(64, 64, 255));
			m_BasicTablet.AddColor(Color.FromArgb(128, 128, 255));
			m_BasicTablet.AddColor(Color.FromArgb(192, 192, 255));
			m_BasicTablet.AddColor(Color.FromArgb(192, 192, 192));

			m_BasicTablet.AddColor(Color.FromArgb(255, 0, 255));
			m_BasicTablet.AddColor(Color.FromArgb(64, 0, 64));
			m_BasicTablet.AddColor(Color.FromArgb(128, 0, 128));
			m_BasicTablet.AddColor(Color.FromArgb(192, 0, 192));
			m_BasicTablet.AddColor(Color.FromArgb(255, 64, 255));
			m_BasicTablet.AddColor(Color.FromArgb(255, 128, 255));
			m_BasicTablet.AddColor(Color.FromArgb(255, 192, 255));
			m_BasicTablet.AddColor(Color.FromArgb(255, 255, 255));
		}
		/// <summary>
		/// Initialize the custom colors tablet
		/// </summary>
		protected virtual void InitCustomColors()
		{
			m_CustomFrameLabel = new RALVONOFrameLabel();
			m_CustomFrameLabel.Text = General.ResourceObjects.Instance.GetString("SelectColorForm_CustomColors");
			m_CustomFrameLabel.Location = new Point(10, 165);
			m_CustomFrameLabel.Size = new Size(186, 65);

			m_CustomTablet = new ColorPickerTablet();
			// 2 rows by 8 columns. It starts with no colors added here and is filled only through
			// the Add to Custom button.
			m_CustomTablet.Rows = 2; m_CustomTablet.Columns = 8;
			m_CustomTablet.Location = new Point(5, 20);
			m_CustomTablet.Size = new Size(176, 38);
			m_CustomTablet.Click += new EventHandler(m_CustomTablet_Click);

			this.Controls.Add(m_CustomFrameLabel);
			m_CustomFrameLabel.Controls.Add(m_CustomTablet);
			m_CustomTablet.UpdateBoxes();
		}

		protected virtual void InitCurrentColorControls()
		{
			m_CurrentFrameLabel = new RALVONOFrameLabel();
			m_LabelRed = new LMSLabel();
			m_LabelGreen = new LMSLabel();
			m_LabelBlue = new LMSLabel();
			m_LabelHue = new LMSLabel();
			m_LabelSat = new LMSLabel();
			m_LabelBright = new LMSLabel();
			m_NumRed = new LMSNumericUpDown();
			m_NumGreen = new LMSNumericUpDown();
			m_NumBlue = new LMSNumericUpDown();
			m_NumHue = new LMSNumericUpDown();
			m_NumSat = new LMSNumericUpDown();
			m_NumBright = new LMSNumericUpDown();
			m_ButtonAddCustom = new LMSButton();
			m_PBCurColor = new PictureBox();

			// Main Frame
			m_CurrentFrameLabel.Text = General.ResourceObjects.Instance.GetString("SelectColorForm_CurrentColors");
			// Anchored to the buttons: it starts 115 pixels above the OK button and is 105 pixels
			// tall, leaving a 10-pixel gap above the buttons.
			m_CurrentFrameLabel.Location = new Point(10, this.m_OKButton.Location.Y - 115);
			// Starting at x = 10 and using the client width minus 20 leaves equal 10-pixel margins
			// on both sides.
			m_CurrentFrameLabel.Size = new Size(this.ClientRectangle.Width - 20, 105);

			// RGB
			m_LabelRed.Text = General.ResourceObjects.Instance.GetString("SelectColorForm_Red");
			m_LabelRed.TextAlign = ContentAlignment.MiddleRight;
			m_LabelRed.Location = new Point(3, 25);
			m_LabelRed.Size = new Size(40, 20);

			m_NumRed.Location = new Point(48, 24);
			m_NumRed.Size = new Size(55, 25);
			// Each RGB box is limited to 0–255 and wired to HandleRGBChange, so editing any one of
			// the three rebuilds the RGB field from all three.
			m_NumRed.Minimum = 0;
			m_NumRed.Maximum = 255;
			m_NumRed.ValueChanged += new EventHandler(HandleRGBChange);

			m_LabelGreen.Text = General.ResourceObjects.Instance.GetString("SelectColorForm_Green");
			m_LabelGreen.TextAlign = ContentAlignment.MiddleRight;
			m_LabelGreen.Location = new Point(3, 50);
			m_LabelGreen.Size = new Size(40, 20);

			m_NumGreen.Location = new Point(48, 49);
			m_NumGreen.Size = new Size(55, 25);
			m_NumGreen.Minimum = 0;
			m_NumGreen.Maximum = 255;
			m_NumGreen.ValueChanged += new EventHandler(HandleRGBChange);

			m_LabelBlue.Text = General.ResourceObjects.Instance.GetString("SelectColorForm_Blue");
			m_LabelBlue.TextAlign = ContentAlignment.MiddleRight;

			m_LabelBlue.Location = new Point(3, 75);
			m_LabelBlue.Size = new Size(40, 20);

			m_NumBlue.Location = new Point(48, 74);
			m_NumBlue.Size = new Size(55, 25);
			m_NumBlue.Minimum = 0;
			m_NumBlue.Maximum = 255;
			m_NumBlue.ValueChanged += new EventHandler(HandleRGBChange);

			// HSV
			m_LabelHue.Text = General.ResourceObjects.Instance.GetString("SelectColorForm_Hue");
			m_LabelHue.TextAlign = ContentAlignment.MiddleRight;

			m_LabelHue.Location = new Point(115, 25);
			m_LabelHue.Size = new Size(60, 20);

			m_NumHue.Location = new Point(180, 24);
			m_NumHue.Size = new Size(55, 25);
			// The hue box also uses 0–255, like saturation and brightness, so the HSV values from
			// ColorHandler are shown on that same scale.
			m_NumHue.Minimum = 0;
			m_NumHue.Maximum = 255;
			m_NumHue.ValueChanged += new EventHandler(HandleHSVChange);

			m_LabelSat.Text = General.ResourceObjects.Instance.GetString("SelectColorForm_Saturation");
			m_LabelSat.TextAlign = ContentAlignment.MiddleRight;
			m_LabelSat.Location = new Point(115, 50);
			m_LabelSat.Size = new Size(60, 20);

			m_NumSat.Location = new Point(180, 49);
			m_NumSat.Size = new Size(55, 25);
			m_NumSat.Minimum = 0;
			m_NumSat.Maximum = 255;
			m_NumSat.ValueChanged += new EventHandler(HandleHSVChange);

			m_LabelBright.Text = General.ResourceObjects.Instance.GetString("SelectColorForm_Brightness");
			m_LabelBright.TextAlign = ContentAlignment.MiddleRight;
			m_LabelBright.Location = new Point(115, 75);
			m_LabelBright.Size = new Size(60, 20);

			m_NumBright.Location = new Point(180, 74);
			m_NumBright.Size = new Size(55, 25);
			m_NumBright.Minimum = 0;
			m_NumBright.Maximum = 255;
			m_NumBright.ValueChanged += new EventHandler(HandleHSVChange);

			// Picturebox for current color
			m_PBCurColor.Location = new Point(255, 25);
			m_PBCurColor.Size = new Size(120, 40);
			// Set before the form shows so the swatch is not blank before the constructor's final
			// refresh.
			m_PBCurColor.BackColor = m_ColorWheel.Color;

			// Add button
			m_ButtonAddCustom.Text = General.ResourceObjects.Instance.GetString("SelectColorForm_AddToCustom");
			m_ButtonAddCustom.FixButtonSize = ButtonSize.Standard;
			m_ButtonAddCustom.Location = new Point(265, 71);
			m_ButtonAddCustom.Width = 100;
			m_ButtonAddCustom.Click += new EventHandler(m_ButtonAddCustom_Click);

			this.Controls.Add(m_CurrentFrameLabel);
			m_CurrentFrameLabel.Controls.Add(m_LabelRed);
			m_CurrentFrameLabel.Controls.Add(m_LabelGreen);
			m_CurrentFrameLabel.Controls.Add(m_LabelBlue);
			m_CurrentFrameLabel.Controls.Add(m_LabelHue);
			m_CurrentFrameLabel.Controls.Add(m_LabelSat);
			m_CurrentFrameLabel.Controls.Add(m_LabelBright);
			m_CurrentFrameLabel.Controls.Add(m_NumRed);
			m_CurrentFrameLabel.Controls.Add(m_NumGreen);
			m_CurrentFrameLabel.Controls.Add(m_NumBlue);
			m_CurrentFrameLabel.Controls.Add(m_NumHue);
			m_CurrentFrameLabel.Controls.Add(m_NumSat);
			m_CurrentFrameLabel.Controls.Add(m_NumBright);
			m_CurrentFrameLabel.Controls.Add(m_PBCurColor);
			m_CurrentFrameLabel.Controls.Add(m_ButtonAddCustom);
		}
		/// <summary>
		/// Update the RGB information
		/// </summary>
		/// <param name="RGB">The information to which to update</param>
		private void SetRGB(ColorHandler.RGB RGB)
		{
			// The flag must be cleared afterwards. If a RefreshValue call threw, it would stay set
			// and block all later box edits from the user.
			isInUpdate = true;
			RefreshValue(m_NumRed, RGB.Red);
			RefreshValue(m_NumGreen, RGB.Green);
			RefreshValue(m_NumBlue, RGB.Blue);
			isInUpdate = false;
		}
		/// <summary>
		/// Update the HSV information
		/// </summary>
		/// <param name="HSV">The information to which to update</param>
		private void SetHSV(ColorHandler.HSV HSV)
		{
			isInUpdate = true;
			RefreshValue(m_NumHue, HSV.Hue);
			RefreshValue(m_NumSat, HSV.Saturation);
			// Brightness is read from the HSV member named value.
			RefreshValue(m_NumBright, HSV.value);
			isInUpdate = false;
		}
		/// <summary>
		/// Actually set the value
		/// </summary>
		/// <param name="num">The RALVONONumericUpDown to which to update</param>
		/// <param name="value">The new value</param>
		private void RefreshValue(LMSNumericUpDown num, int value)
		{
			// Writing only when the value differs avoids raising ValueChanged and repainting the
			// box when nothing changed.
			if(num.Value != value)
			{
				num.Value = value;
				num.Refresh();
			}
		}
	}
}
