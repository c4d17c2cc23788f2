using System;
using System.Drawing;

namespace VelmeTro.General
{
	/// <summary>
	/// The colour scheme of the GUI library. The named colours are the RAL shades of the scheme;
	/// B01 is the white field of input boxes, B02..B15 are the background steps, T_01..T_12 the text
	/// steps and L_01..L_13 the line steps, each from dark to light.
	/// An instance is made with the Enabled state of the control that paints: its Get... methods
	/// give the colours for that state, and the constructor also stores the state for the static
	/// colours read after it, so a disabled control reads greyed colours.
	/// </summary>
	public class LMSColor
	{
		#region Attributes
		private static bool	s_bEnabled = true;
		private static int	s_nLighten = 0;
		private bool		m_bEnabled;
		#endregion

		#region Construction
		/// <summary>
		/// Colours for an enabled control.
		/// </summary>
		public LMSColor() : this(true)
		{
		}

		/// <summary>
		/// Colours for a control in the given Enabled state; the state also applies to the static
		/// colours until the next instance is made.
		/// </summary>
		public LMSColor(bool bEnabled)
		{
			m_bEnabled = bEnabled;
			s_bEnabled = bEnabled;
		}
		#endregion

		#region Helpers
		/// <summary>
		/// Greys a colour for the disabled state: each channel moves two thirds of the way to the
		/// colour's brightness, lifted towards light grey.
		/// </summary>
		private static Color Disabled(Color c)
		{
			int nGray = (c.R * 30 + c.G * 59 + c.B * 11) / 100;
			nGray = (nGray + 2 * 192) / 3;
			return Color.FromArgb(c.A, (c.R + 2 * nGray) / 3, (c.G + 2 * nGray) / 3, (c.B + 2 * nGray) / 3);
		}

		private static Color State(Color c, bool bEnabled)
		{
			return bEnabled ? c : Disabled(c);
		}

		private static Color Scheme(int r, int g, int b)
		{
			return State(Color.FromArgb(r, g, b), s_bEnabled);
		}

		/// <summary>
		/// Step nStep of nCount of a grey ramp from nFrom to nTo, moved by the lightening set with
		/// LightenUIColors.
		/// </summary>
		private static Color Ramp(int nStep, int nCount, int nFrom, int nTo)
		{
			int v = nFrom + (nTo - nFrom) * (nStep - 1) / (nCount - 1) + s_nLighten;
			v = Math.Max(0, Math.Min(255, v));
			return State(Color.FromArgb(v, v, v), s_bEnabled);
		}
		#endregion

		#region Named colours
		public static Color White		{ get { return Scheme(255, 255, 255); } }
		public static Color Black		{ get { return Scheme(0, 0, 0); } }
		public static Color Red			{ get { return Scheme(255, 0, 0); } }
		/// <summary>RAL 9002</summary>
		public static Color GrayWhite	{ get { return Scheme(231, 235, 218); } }
		/// <summary>RAL 7037</summary>
		public static Color DustyGray	{ get { return Scheme(125, 127, 125); } }
		/// <summary>RAL 3016</summary>
		public static Color CoralRed	{ get { return Scheme(179, 40, 33); } }
		/// <summary>RAL 7038</summary>
		public static Color AgateGray	{ get { return Scheme(181, 184, 177); } }
		/// <summary>RAL 5004</summary>
		public static Color BlackBlue	{ get { return Scheme(24, 23, 28); } }
		/// <summary>RAL 1002</summary>
		public static Color SandYellow	{ get { return Scheme(198, 166, 100); } }
		/// <summary>RAL 3011</summary>
		public static Color RedBrown	{ get { return Scheme(120, 31, 25); } }
		/// <summary>RAL 2002</summary>
		public static Color Vermillion	{ get { return Scheme(203, 40, 33); } }
		/// <summary>RAL 7004</summary>
		public static Color SignalGray	{ get { return Scheme(150, 153, 146); } }
		/// <summary>RAL 9004</summary>
		public static Color BlackGray	{ get { return Scheme(40, 40, 40); } }
		/// <summary>The text colour on the scheme's panels.</summary>
		public static Color TextColor	{ get { return T_12; } }
		/// <summary>The background of the main panels.</summary>
		public static Color MainPanel	{ get { return B04; } }
		#endregion

		#region Background, text and line steps
		/// <summary>The white field of input boxes.</summary>
		public static Color B01 { get { return Scheme(255, 255, 255); } }
		public static Color B02 { get { return Ramp(2, 15, 20, 230); } }
		public static Color B03 { get { return Ramp(3, 15, 20, 230); } }
		public static Color B04 { get { return Ramp(4, 15, 20, 230); } }
		public static Color B05 { get { return Ramp(5, 15, 20, 230); } }
		public static Color B06 { get { return Ramp(6, 15, 20, 230); } }
		public static Color B07 { get { return Ramp(7, 15, 20, 230); } }
		public static Color B08 { get { return Ramp(8, 15, 20, 230); } }
		public static Color B09 { get { return Ramp(9, 15, 20, 230); } }
		public static Color B10 { get { return Ramp(10, 15, 20, 230); } }
		public static Color B11 { get { return Ramp(11, 15, 20, 230); } }
		public static Color B12 { get { return Ramp(12, 15, 20, 230); } }
		public static Color B13 { get { return Ramp(13, 15, 20, 230); } }
		public static Color B14 { get { return Ramp(14, 15, 20, 230); } }
		public static Color B15 { get { return Ramp(15, 15, 20, 230); } }

		public static Color T_01 { get { return Ramp(1, 12, 0, 250); } }
		public static Color T_02 { get { return Ramp(2, 12, 0, 250); } }
		public static Color T_03 { get { return Ramp(3, 12, 0, 250); } }
		public static Color T_04 { get { return Ramp(4, 12, 0, 250); } }
		public static Color T_05 { get { return Ramp(5, 12, 0, 250); } }
		public static Color T_06 { get { return Ramp(6, 12, 0, 250); } }
		public static Color T_07 { get { return Ramp(7, 12, 0, 250); } }
		public static Color T_08 { get { return Ramp(8, 12, 0, 250); } }
		public static Color T_09 { get { return Ramp(9, 12, 0, 250); } }
		public static Color T_10 { get { return Ramp(10, 12, 0, 250); } }
		public static Color T_11 { get { return Ramp(11, 12, 0, 250); } }
		public static Color T_12 { get { return Ramp(12, 12, 0, 250); } }

		public static Color L_01 { get { return Ramp(1, 13, 10, 240); } }
		public static Color L_02 { get { return Ramp(2, 13, 10, 240); } }
		public static Color L_03 { get { return Ramp(3, 13, 10, 240); } }
		public static Color L_04 { get { return Ramp(4, 13, 10, 240); } }
		public static Color L_05 { get { return Ramp(5, 13, 10, 240); } }
		public static Color L_06 { get { return Ramp(6, 13, 10, 240); } }
		public static Color L_07 { get { return Ramp(7, 13, 10, 240); } }
		public static Color L_08 { get { return Ramp(8, 13, 10, 240); } }
		public static Color L_09 { get { return Ramp(9, 13, 10, 240); } }
		public static Color L_10 { get { return Ramp(10, 13, 10, 240); } }
		public static Color L_11 { get { return Ramp(11, 13, 10, 240); } }
		public static Color L_12 { get { return Ramp(12, 13, 10, 240); } }
		public static Color L_13 { get { return Ramp(13, 13, 10, 240); } }
		#endregion

		#region Colours for this instance's state
		/// <summary>
		/// The given colour as this instance's state shows it.
		/// </summary>
		public Color GetColor(Color color)		{ return State(color, m_bEnabled); }
		public Color GetWhite()					{ return GetColor(Color.FromArgb(255, 255, 255)); }
		public Color GetBlack()					{ return GetColor(Color.FromArgb(0, 0, 0)); }
		public Color GetGrayWhite()				{ return GetColor(Color.FromArgb(231, 235, 218)); }
		public Color GetDustyGray()				{ return GetColor(Color.FromArgb(125, 127, 125)); }
		public Color GetCoralRed()				{ return GetColor(Color.FromArgb(179, 40, 33)); }
		public Color GetAgateGray()				{ return GetColor(Color.FromArgb(181, 184, 177)); }
		public Color GetBlackBlue()				{ return GetColor(Color.FromArgb(24, 23, 28)); }
		public Color GetSignalGray()			{ return GetColor(Color.FromArgb(150, 153, 146)); }
		public Color GetBlackGray()				{ return GetColor(Color.FromArgb(40, 40, 40)); }
		/// <summary>The face of a button: the fifth background step.</summary>
		public Color GetButtonColor()			{ bool b = s_bEnabled; s_bEnabled = true; Color c = B05; s_bEnabled = b; return GetColor(c); }
		/// <summary>The text on a button face.</summary>
		public Color GetButtonTextColor()		{ bool b = s_bEnabled; s_bEnabled = true; Color c = T_12; s_bEnabled = b; return GetColor(c); }
		#endregion

		#region Scheme
		/// <summary>
		/// Lightens the step colours (B, T, L) by nSteps steps of 8 levels; a negative value darkens
		/// them.
		/// </summary>
		public void LightenUIColors(int nSteps)
		{
			s_nLighten += nSteps * 8;
		}
		#endregion
	}
}
