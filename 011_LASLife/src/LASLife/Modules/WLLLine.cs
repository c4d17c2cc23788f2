/*
 * Models one laser line on a spectrum display owned by a WhiteLaserControl, holding a wavelength
 * and an intensity percentage that are clamped whenever they are set. Draw turns the wavelength
 * into a pixel column through the container's WaveLengthX. It then paints the intensity label, bar
 * and slider, but only while the line's check box is checked, followed by the wavelength slider
 * and wavelength number. Each paint rewrites the hit rectangles of these elements, so they match
 * only the most recent Draw. The check box is added to the container in the constructor and its
 * changes are forwarded to the container.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;
using VelmeTro;
using VelmeTro.General;
using VelmeTro.GUI;

namespace LASLife.Modules
{		
	// ----------------------------------------------------------------------
	public class WLLLine
	{
		/// <summary>
		/// Pairs a hit rectangle with hover and press flags; Draw replaces Rect on every paint,
		/// while the flags are only read here to pick colours or to block updates.
		/// </summary>
		internal struct InteractiveRectangle
		{
			public Rectangle Rect;
			public bool MouseOver;
			public bool MouseDown;
		}

		internal InteractiveRectangle _IntensityLabel;
		internal InteractiveRectangle _IntensitySlider;
		internal InteractiveRectangle _WaveLengthSlider;
		internal InteractiveRectangle _WaveLengthLabel;
		internal Rectangle _IntensityBarRect;

		internal const int _IntensitySliderEdgeLength = 10;		// triangle edge lengths on intensity bar
		internal const int _WaveLengthSliderWidth = 14;

		internal LMSCheckBox _chkChecked = new LMSCheckBox ();
		bool _Visible;
		int _Number;
		double _Intensity;
		int _WaveLength;
		public bool WaveLengthChangeAllowed;		// the availability of change in wavelength, true is available
		public bool Selected;						// the type of color for drawing in Pressed state
		public bool SelectedAtMouseDown;			// for evaluation of mouse down
		public bool InsideRubberBand;				// flag that line of inside rubber band region
		public int WaveLengthOnMouseDown;			// for dragging wavelength slider		
		WhiteLaserControl _Container;
		Brush _brushDark = new SolidBrush (VelmeTro.General.LMSColor.BlackBlue);
		Brush _brushRedBrown = new SolidBrush (VelmeTro.General.LMSColor.RedBrown);

		// ------------------------------------------------------------------
		internal WLLLine (WhiteLaserControl Container)
		{
			_Container = Container;
			WaveLengthChangeAllowed = true;
			_chkChecked.CheckedChanged += new System.EventHandler (chkChecked_CheckedChanged);
			// Puts the check box 42 pixels below the spectrum, under the wavelength slider
			// (bottom+5 to +20) and the wavelength label (bottom+25 to +40); its Left is set
			// later, in each Draw.
			_chkChecked.Top = SpectrumRect.Bottom + 42;
			_chkChecked.Width = 25;
			_Container.Controls.Add (_chkChecked);

			Selected = false;
			SelectedAtMouseDown = false;
			InsideRubberBand = false;
		}

		Rectangle SpectrumRect {
			get {
				return _Container._rectSpectrum;
			}
		}

		void chkChecked_CheckedChanged (object sender, System.EventArgs e)
		{
			_Container.SendCheckedChanged (this);
		}

		// ------------------------------------------------------------------
		internal void Draw (Graphics g)
		{
			// Every element drawn here is positioned relative to this column.
			int x = _Container.WaveLengthX (_WaveLength);
			g.TextRenderingHint = ResourceObjects.Instance.TextRenderingHint;

			// draw line and intensity slider if the check box is checked
			if (_chkChecked.Checked) {
				_IntensityLabel.Rect = new Rectangle (x - 11, SpectrumRect.Top - 19, 28, 15);
				// Values strictly between 0 and 1 get two decimals, so 0.25 prints "0.25%" rather
				// than rounding to "0%"; 42.7 prints "43%", and 0 or 1 print as whole numbers.
				g.DrawString (_Intensity.ToString (0 < _Intensity && _Intensity < 1 ? "0.00" : "0") + "%", _Container._Font, Brushes.Black, _IntensityLabel.Rect, _Container._StringFormat);
				DrawIntensityBar (g);
				DrawIntensitySlider (g);
			}

			// draw wave length slider
			DrawWaveLengthSlider (g);

			// draw wavelength number
			LMSColor lms = new LMSColor (WaveLengthChangeAllowed);
			_WaveLengthLabel.Rect = new Rectangle (x - 9, SpectrumRect.Bottom + 25, 20, 15);
			g.DrawString (_WaveLength.ToString (), _Container._Font, new SolidBrush (lms.GetBlack ()), _WaveLengthLabel.Rect, _Container._StringFormat);

			// draw check box control 
			_chkChecked.Left = x - 11;
		}

		int IntensitySliderY ()
		{
			Rectangle r = SpectrumRect;
			// Maps 0 to 100 percent from the spectrum bottom up to its top: with Bottom 200 and
			// Height 100, intensity 25 gives 200 - 25 = 175, and 100 percent gives Top.
			return (int)Math.Round (r.Bottom - _Intensity / 100 * SpectrumRect.Height);
		}

		// --------------------------
		void DrawIntensityBar(Graphics g)
		{
			// A 6-pixel bar centred on the line's column spans the full spectrum height; the
			// rectangle is kept for hit testing.
			_IntensityBarRect = new Rectangle (_Container.WaveLengthX(_WaveLength) - 3, SpectrumRect.Y, 6, SpectrumRect.Height);
			if (!Selected) {
				g.DrawRectangle (Pens.Black, _IntensityBarRect);
				// Draws nine ticks at tenths of the height (i from 1 to 9, using integer
				// division), each 2 pixels long on the bar's left; the bar's top and bottom edges
				// need no tick.
				for (int i = 1; i < _IntensitySliderEdgeLength; i++)
					g.DrawLine (Pens.Black, _IntensityBarRect.X - 2, SpectrumRect.Y + i * SpectrumRect.Height / _IntensitySliderEdgeLength, _IntensityBarRect.X, SpectrumRect.Y + i * SpectrumRect.Height / _IntensitySliderEdgeLength);
			} else {
				// When selected, the bar is filled with translucent black at alpha 32 and has no
				// ticks.
				Brush brush = new SolidBrush (Color.FromArgb (32, Color.Black));
				g.FillRectangle (brush, _IntensityBarRect);
				g.DrawRectangle (Pens.Black, _IntensityBarRect);
			}
		}

		// --------------------------
		void DrawIntensitySlider (Graphics g)
		{
			// A 10 by 10 box is vertically centred on the intensity's Y (Y - 5) and starts at x -
			// 2, inside the bar, which spans x - 3 to x + 3.
			_IntensitySlider.Rect = new Rectangle (_Container.WaveLengthX(_WaveLength) - 2, IntensitySliderY() - 5, _IntensitySliderEdgeLength, _IntensitySliderEdgeLength);

			// The five points trace an arrow with a flat right edge and its tip at the left
			// middle, pointing at the bar.
			Point[] p = new Point[5];
			p[0] = new Point (_IntensitySlider.Rect.Right, _IntensitySlider.Rect.Top);
			p[1] = new Point (_IntensitySlider.Rect.Left + _IntensitySlider.Rect.Width / 2, _IntensitySlider.Rect.Top);
			p[2] = new Point (_IntensitySlider.Rect.Left, _IntensitySlider.Rect.Top + _IntensitySlider.Rect.Height / 2);
			p[3] = new Point (_IntensitySlider.Rect.Left + _IntensitySlider.Rect.Width / 2, _IntensitySlider.Rect.Bottom);
			p[4] = new Point (_IntensitySlider.Rect.Right, _IntensitySlider.Rect.Bottom);

			g.FillPolygon (_IntensitySlider.MouseDown ? Brushes.Brown : _IntensitySlider.MouseOver ? _brushRedBrown : _brushDark, p);
			g.DrawPolygon (Pens.White, p);

			if (_IntensitySlider.MouseDown) {
				// add dent to triangle to indicate depression
				p[0].X -= 1;
				p[1].X += 1;
				p[2].X += 1;
				p[3].X += 1;
				p[4].X -= 1;
				g.DrawLine (Pens.White, p [0], p [4]);
				g.DrawLine (Pens.White, p [1], p [2]);
				g.DrawLine (Pens.White, p [3], p [2]);
			}
			// Inflating after drawing grows only the hit area, by 2 pixels on each side (10 by 10
			// becomes 14 by 14), so the slider is easier to grab.
			_IntensitySlider.Rect.Inflate (2, 2);
		}

		// --------------------------
		void DrawWaveLengthSlider (Graphics g)
		{
			// The 14 by 15 box is centred on the line's column and sits 5 pixels below the
			// spectrum.
			_WaveLengthSlider.Rect = new Rectangle (_Container.WaveLengthX(_WaveLength) - _WaveLengthSliderWidth / 2, SpectrumRect.Bottom + 5, _WaveLengthSliderWidth, 15);
			g.TextRenderingHint = ResourceObjects.Instance.TextRenderingHint;
			Point[] p = new Point[5];
			// The points outline a house shape whose peak points up at the spectrum.
			p[0] = new Point (_WaveLengthSlider.Rect.Left, _WaveLengthSlider.Rect.Bottom);
			p[1] = new Point (_WaveLengthSlider.Rect.Left, _WaveLengthSlider.Rect.Top + _WaveLengthSlider.Rect.Height/2);
			p[2] = new Point (_WaveLengthSlider.Rect.Left + _WaveLengthSlider.Rect.Width/2, _WaveLengthSlider.Rect.Top);
			p[3] = new Point (_WaveLengthSlider.Rect.Right, _WaveLengthSlider.Rect.Top + _WaveLengthSlider.Rect.Height / 2);
			p[4] = new Point (_WaveLengthSlider.Rect.Right, _WaveLengthSlider.Rect.Bottom);

			// Change text colour depend of availability of color change
			LMSColor lms = new LMSColor(WaveLengthChangeAllowed);
			// Equals compares this line with the container's selected line: that line is filled
			// brown and others blue-black, with both colours taken through LMSColor built from
			// WaveLengthChangeAllowed.
			g.FillPolygon (Equals (_Container.SelectedWLLLine) ? new SolidBrush (lms.GetColor(Color.Brown)) : new SolidBrush (lms.GetBlackBlue()), p);
			g.DrawPolygon (Pens.White, p);
			// Drops the number's text box 2 pixels so it sits in the body below the peak.
			g.DrawString (_Number.ToString (), _Container._Font, new SolidBrush (lms.GetWhite()), new Rectangle(_WaveLengthSlider.Rect.X, _WaveLengthSlider.Rect.Y + 2, _WaveLengthSlider.Rect.Width, _WaveLengthSlider.Rect.Height - 2), _Container._StringFormat);
		}

		// ------------------------------------------------------------------
		public int X {
			get { return _Container.WaveLengthX (_WaveLength); }
		}

		// ------------------------------------------------------------------
		public bool Visible {
			get { return _Visible; }
			set 
			{
				_Visible = value;
				// Hiding the line also hides its check box.
				_chkChecked.Visible = _Visible;
			}
		}

		// ------------------------------------------------------------------
		public int Number {
			get { return _Number; }
			set { _Number = value; }
		}

		// ------------------------------------------------------------------
		public bool Checked {
			get { return _chkChecked.Checked; }
			set { _chkChecked.Checked = value; }
		}

		public void EnableLineCheck(bool bEnable)
		{
			_chkChecked.Enabled = bEnable;
		}

		public void EnableWaveLengthChange(bool bEnable)
		{
			WaveLengthChangeAllowed = bEnable;
		}

		// ------------------------------------------------------------------
		internal void SetWaveLength (int nValue)
		{
			// Clamps into the container's range: with 400 to 700, a value of 750 becomes 700 and
			// 350 becomes 400.
			_WaveLength = Math.Min (Math.Max (nValue, _Container.MinWaveLength), _Container.MaxWaveLength);
		}

		// ------------------------------------------------------------------
		public int WaveLength {
			get { return _WaveLength; }
			// While the wavelength slider is pressed, outside writes are ignored so they do not
			// fight a drag; SetWaveLength is not guarded this way.
			set
			{ 
				// don't update value while dragging wavelength slider
				if (!_WaveLengthSlider.MouseDown)
					SetWaveLength (value);
			}
		}

		// ------------------------------------------------------------------
		internal void SetIntensity (double nValue)
		{
			_Intensity = Math.Min (Math.Max (nValue, 0), 100);
		}

		// ------------------------------------------------------------------
		public double Intensity {
			get { return _Intensity; }
			set
			{ 
				// Unlike WaveLength, there is no drag guard, so writes always apply after clamping
				// to 0 to 100.
				SetIntensity (value);
			}
		}
	}
	// ----------------------------------------------------------------------
}
